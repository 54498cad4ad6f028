/*
 * Keeps the access point's connection and radio settings in an XML file in the application folder.
 * APSettings holds the values and their defaults. AccessPointSettings exposes each value as a
 * static property that loads the file before reading or writing, and writes the whole object back
 * after each change. Each save clears the loaded flag, so the next access reads the file again.
 */
using System.IO;
using DorteRa;

namespace AccessPointController {
    public class APSettings {
        public AccessPointType Model;
        public int IP_Port = 23;
        public string IP_Address = "192.168.0.101";
        public string SubnetMask = "255.255.255.0";
        public string Username = "admin";
        public string Password = "<password>";
        public string Name = "3702e";
        /// <summary>
        /// Both read "NOT SET" until a value is assigned through ClientIP or ClientMAC.
        /// </summary>
        public string _clientIP = "NOT SET";
        public string _clientMAC = "NOT SET";
        /// <summary>
        /// Exposed as TxLevelBandA (5 GHz) and TxLevelBandB (2.4 GHz).
        /// </summary>
        public int TxLevel5_0GHz = 1;
        public int TxLevel2_4GHz = 2;

        public APSettings() {
        }
    }

    public class AccessPointSettings {
        /// <summary>
        /// The one shared copy of the settings; a file load replaces the whole object.
        /// </summary>
        private static APSettings _settings = new APSettings();
        private static string _filename = "APSettings.xml";
        /// <summary>
        /// Read once, when the type is first used.
        /// </summary>
        private static string _folder = UIString.ApplicationFolder;
        /// <summary>
        /// False after every save, so any get that follows a set reads the file again.
        /// </summary>
        private static bool _settingsLoaded = false;

        public static string ClientMAC {
            get {
                LoadSettings();
                return _settings._clientMAC;
            }
            // Setters load first, so a save keeps whatever else the file held.
            set {
                LoadSettings();
                _settings._clientMAC = value;
                SaveSettings();
            }
        }

        public static string ClientIP {
            get {
                LoadSettings();
                return _settings._clientIP;
            }
            set {
                LoadSettings();
                _settings._clientIP = value;
                SaveSettings();
            }
        }

        public static AccessPointType Model {
            get {
                LoadSettings();
                return _settings.Model;
            }
            set {
                LoadSettings();
                _settings.Model = value;
                SaveSettings();
            }
        }

        public static string Name {
            get {
                LoadSettings();
                return _settings.Name;
            }
            set {
                LoadSettings();
                _settings.Name = value;
                SaveSettings();
            }
        }

        public static string IP {
            get {
                LoadSettings();
                return _settings.IP_Address;
            }
            set {
                LoadSettings();
                _settings.IP_Address = value;
                SaveSettings();
            }
        }

        public static string SubnetMask {
            get {
                LoadSettings();
                return _settings.SubnetMask;
            }
            set {
                LoadSettings();
                _settings.SubnetMask = value;
                SaveSettings();
            }
        }

        public static int Port {
            get {
                LoadSettings();
                return _settings.IP_Port;
            }
            set {
                LoadSettings();
                _settings.IP_Port = value;
                SaveSettings();
            }
        }

        public static string Username {
            get {
                LoadSettings();
                return _settings.Username;
            }
            set {
                LoadSettings();
                _settings.Username = value;
                SaveSettings();
            }
        }

        public static string Password {
            get {
                LoadSettings();
                return _settings.Password;
            }
            set {
                LoadSettings();
                _settings.Password = value;
                SaveSettings();
            }
        }

        public static int TxLevelBandA {
            get {
                LoadSettings();
                return _settings.TxLevel5_0GHz;
            }
            set {
                LoadSettings();
                _settings.TxLevel5_0GHz = value;
                SaveSettings();
            }
        }

        public static int TxLevelBandB {
            get {
                LoadSettings();
                return _settings.TxLevel2_4GHz;
            }
            set {
                LoadSettings();
                _settings.TxLevel2_4GHz = value;
                SaveSettings();
            }
        }

        /// <summary>
        /// Reads the file only while the flag is false. A missing file is first written from the
        /// current values. That save clears the flag, and the line below sets it again, so the
        /// first access without a file does not read anything back.
        /// </summary>
        private static void LoadSettings() {
            if (!_settingsLoaded) {
                string path = Path.Combine(_folder, _filename);

                if (File.Exists(path)) {
                    // Replaces every value in memory with what the file holds.
                    _settings = (APSettings)DorteRa.XmlUtilities.XmlFileHandler.ReadFromFile(path, typeof(APSettings));                   
                } else {
                    SaveSettings();
                }

                _settingsLoaded = true;
            }
        }

        /// <summary>
        /// Writes the whole settings object, not just the changed value, and creates the folder
        /// first if it is missing.
        /// </summary>
        private static void SaveSettings() {
            string path = Path.Combine(_folder, _filename);
            
            //
            // Make sure directory structure is inplace
            //
            if (!Directory.Exists(_folder)){
                Directory.CreateDirectory(_folder);
            }

            //
            // Save settings
            //
            DorteRa.XmlUtilities.XmlFileHandler.SaveToFile(path, _settings );

            //
            // next time will load and store changes
            //
            _settingsLoaded = false;
        }
    }
}
