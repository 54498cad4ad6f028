namespace DorteRa.Athena
{
    using System.IO;
    using DorteRa.Athena.Classes;
    using DorteRa.XmlUtilities;

    /// <summary>
    /// The public fields are what the XML file holds: the throughput test the configuration step
    /// made, and the ID of the server's action that runs it.
    /// </summary>
    public class AthenaTestSettingsData
    {
        public AthenaThroughputTestV1 ThroughputTest = new AthenaThroughputTestV1();
        public int                    ActionId;
    }

    /// <summary>
    /// Static wrapper around AthenaTestSettings.xml, shared by the Athena steps. The file is read
    /// on first use; ThroughputTest is written by SaveSettings, ActionId as soon as it is set.
    /// </summary>
    public class AthenaTestSettings
    {
        private static AthenaTestSettingsData   _settings       = new AthenaTestSettingsData();
        private static string                   _filename       = "AthenaTestSettings.xml";
        private static bool                     _settingsLoaded = false;

        public static AthenaThroughputTestV1 ThroughputTest
        {
            get { LoadSettings(); return _settings.ThroughputTest; }
            set { LoadSettings(); _settings.ThroughputTest = value; }
        }

        public static int ActionId
        {
            get { LoadSettings(); return _settings.ActionId; }
            set { LoadSettings(); _settings.ActionId = value; SaveSettings(); }
        }

        private static void LoadSettings()
        {
            string path = Path.Combine( AthenaInterfaceSettingsManager.Folder, _filename );
            if( !_settingsLoaded && File.Exists( path ) )
            {
                _settings = (AthenaTestSettingsData)XmlFileHandler.ReadFromFile( path, typeof( AthenaTestSettingsData ) );
            }
            _settingsLoaded = true;
        }

        public static void SaveSettings()
        {
            LoadSettings();
            Directory.CreateDirectory( AthenaInterfaceSettingsManager.Folder );
            XmlFileHandler.SaveToFile( Path.Combine( AthenaInterfaceSettingsManager.Folder, _filename ), _settings );
        }
    }
}
