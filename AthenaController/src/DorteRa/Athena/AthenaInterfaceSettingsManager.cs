namespace DorteRa.Athena
{
    using System;
    using System.IO;
    using DorteRa.XmlUtilities;

    /// <summary>
    /// The public fields, with these defaults, are what the XML file holds: where the Athena
    /// server listens.
    /// </summary>
    public class AthenaInterfaceSettings
    {
        public string IPAddress  = "127.0.0.1";
        public int    ServerPort = 5050;
    }

    /// <summary>
    /// Static wrapper around AthenaInterfaceSettings.xml in the Athena settings folder. Getters
    /// return what the last LoadSettings read; setters write the whole file at once.
    /// </summary>
    public class AthenaInterfaceSettingsManager
    {
        /// <summary> Folder of the Athena settings files, created on the first save. </summary>
        public static readonly string Folder = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.CommonApplicationData ), Path.Combine( "DorteRa Solutions", "Athena" ) );

        private static AthenaInterfaceSettings  _settings = new AthenaInterfaceSettings();
        private static string                   _filename = "AthenaInterfaceSettings.xml";

        public static string IPAddress
        {
            get { return _settings.IPAddress; }
            set { _settings.IPAddress = value; SaveSettings(); }
        }

        public static int ServerPort
        {
            get { return _settings.ServerPort; }
            set { _settings.ServerPort = value; SaveSettings(); }
        }

        /// <summary>
        /// Reads the file; a missing file is created from the defaults.
        /// </summary>
        public static void LoadSettings()
        {
            string path = Path.Combine( Folder, _filename );
            if( File.Exists( path ) )
            {
                _settings = (AthenaInterfaceSettings)XmlFileHandler.ReadFromFile( path, typeof( AthenaInterfaceSettings ) );
            }
            else
            {
                SaveSettings();
            }
        }

        public static void SaveSettings()
        {
            Directory.CreateDirectory( Folder );
            XmlFileHandler.SaveToFile( Path.Combine( Folder, _filename ), _settings );
        }
    }
}
