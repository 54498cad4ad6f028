/*
 * Keeps two sets of cable calibration values in memory: a system set and a set of entries keyed by
 * MAC address. Each set is loaded on first use from an XML file in the application folder and
 * written back through XmlFileHandler. When a file is missing, the load method builds default
 * points for 2462 and 5320, then saves them so the file exists on later runs. The lookup methods
 * snap any requested frequency to one of those two values and then search the loaded list. Every
 * public reader checks a loaded flag first, so callers need no explicit load call, and errors in
 * load and save are logged and swallowed rather than thrown.
 */
using System;
using System.IO;
using AccessPointController;
using DorteRa.XmlUtilities;

namespace VR5Controller
{
    public static class Calibration
    {
        
        /// <summary>
        /// These are the in-memory copies that the readers use. Load and save replace them, so an
        /// object a caller got earlier may no longer be the current one.
        /// </summary>
        static CalibrationDataSet _calibrationDataSystem = new CalibrationDataSet();
        static CalibrationDataUE _calibrationDataUE = new CalibrationDataUE();

        

        /// <summary>
        /// Both file names are combined with this folder, which is read once in the static
        /// initializer.
        /// </summary>
        static string _folder = UIString.ApplicationFolder;
        static string _filename = "CalibrationData.xml";
        static string _filenameUE = "CalibrationDataUE.xml";

        /// <summary>
        /// These flags are set only after a load finishes without an exception, so the next reader
        /// retries a failed load.
        /// </summary>
        static bool _loadedSystemCal = false;
        static bool _loadedUECal = false;



        /// <summary>
        /// Each band property below follows the same pattern: it loads on first access, then
        /// returns the matching field of the system set. If the load failed, the value is whatever
        /// the current in-memory set holds.
        /// </summary>
        public static double AP_Tx_Level_Band_A
        {
            get
            {
                if (!_loadedSystemCal)
                    LoadSystemCal();

                return _calibrationDataSystem.AP_Tx_Level_Band_A;
            }

        }
        public static double AP_Ref_Tx_Level_Band_A
        {
            get
            {
                if (!_loadedSystemCal)
                    LoadSystemCal();

                return _calibrationDataSystem.AP_Ref_Tx_Level_Band_A;
            }

        }
        //Calibration for UE Tx
        public static double UE_Tx_Level_Band_A
        {
            get
            {
                if (!_loadedSystemCal)
                    LoadSystemCal();

                return _calibrationDataSystem.UE_Tx_Level_Band_A;
            }

        }
        public static double UE_Ref_Tx_Level_Band_A
        {
            get
            {
                if (!_loadedSystemCal)
                    LoadSystemCal();

                return _calibrationDataSystem.UE_Ref_Tx_Level_Band_A;
            }

        }
        public static double AP_Tx_Level_Band_B
        {
            get
            {
                if (!_loadedSystemCal)
                    LoadSystemCal();

                return _calibrationDataSystem.AP_Tx_Level_Band_B;
            }

        }
        public static double AP_Ref_Tx_Level_Band_B
        {
            get
            {
                if (!_loadedSystemCal)
                    LoadSystemCal();

                return _calibrationDataSystem.AP_Ref_Tx_Level_Band_B;
            }

        }
        //Calibration for UE Tx
        public static double UE_Tx_Level_Band_B
        {
            get
            {
                if (!_loadedSystemCal)
                    LoadSystemCal();

                return _calibrationDataSystem.UE_Tx_Level_Band_B;
            }

        }
        public static double UE_Ref_Tx_Level_Band_B
        {
            get
            {
                if(!_loadedSystemCal)
                    LoadSystemCal();

                return _calibrationDataSystem.UE_Ref_Tx_Level_Band_B;
            }
            
        }

        /// <summary>
        /// Returns the current in-memory set, even when an exception was logged during the load.
        /// </summary>
        public static CalibrationDataSet LoadSystemCal()
        {
            try
            {
                Debug.WriteTrace("Calibration - Load()");
                string filename = System.IO.Path.Combine(_folder, _filename);

                if (File.Exists(filename))
                    _calibrationDataSystem = (CalibrationDataSet)XmlFileHandler.ReadFromFile(filename, typeof(CalibrationDataSet));


                else
                {
                    // The default points are appended to the Data list of the set already in
                    // memory. One is at 2462 with 2.0 on each AP cable and 3.8 on each UE cable.
                    // The other is at 5320 with 2.8 and 5.0.
                    CalibrationDataPoint cd5 = new CalibrationDataPoint();
                    cd5.Frequency = 2462;
                    cd5.AP_Cable_A = 2.0;
                    cd5.AP_Cable_B = 2.0;
                    cd5.AP_Cable_C = 2.0;
                    cd5.AP_Cable_D = 2.0;
                    cd5.UE_Cable_1 = 3.8;
                    cd5.UE_Cable_2 = 3.8;
                    cd5.UE_Cable_3 = 3.8;
                    cd5.UE_Cable_4 = 3.8;
                    _calibrationDataSystem.Data.Add(cd5);

                    CalibrationDataPoint cd24 = new CalibrationDataPoint();
                    cd24.Frequency = 5320;
                    cd24.AP_Cable_A = 2.8;
                    cd24.AP_Cable_B = 2.8;
                    cd24.AP_Cable_C = 2.8;
                    cd24.AP_Cable_D = 2.8;
                    cd24.UE_Cable_1 = 5.0;
                    cd24.UE_Cable_2 = 5.0;
                    cd24.UE_Cable_3 = 5.0;
                    cd24.UE_Cable_4 = 5.0;
                    _calibrationDataSystem.Data.Add(cd24);

                    // Saving here writes the file, so the next load takes the read branch instead
                    // of rebuilding the defaults.
                    SaveSystemCal(_calibrationDataSystem);


                }

                _loadedSystemCal = true;

            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "Calibration - Load()");

            }
            return _calibrationDataSystem;
        }

        /// <summary>
        /// Makes the given set current, creates the folder if it is missing, then writes the XML
        /// file. The loaded flag is not set here, so if nothing has loaded yet, the next reader
        /// still calls LoadSystemCal, which replaces this set with the file contents.
        /// </summary>
        public static void SaveSystemCal(CalibrationDataSet Calibration)
        {
            try
            {
                Debug.WriteTrace("Calibration - Save()");
                string filename = System.IO.Path.Combine(_folder, _filename);
                // This assignment comes before the write, so the in-memory set holds the argument
                // even if writing fails.
                _calibrationDataSystem = Calibration;

                string path = Path.GetDirectoryName(filename);
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                XmlFileHandler.SaveToFile(filename, Calibration);

            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "Calibration - Save()");

            }

        }


        //Get Calibration data for AP
        public static CalibrationDataPoint GetDataPoint(double Frequency)
        {
            //Check if we need to load calibration.
            if (!_loadedSystemCal)
                LoadSystemCal();

            // This point is returned unchanged when no stored point matches, so callers get an
            // empty point instead of null.
            CalibrationDataPoint calDataPoint = new CalibrationDataPoint();

            // Snaps to one of the two default frequencies: 2412 becomes 2462, while 5180 becomes
            // 5320, and exactly 5000 also goes to 5320.
            if (Frequency < 5000.0)
                Frequency = 2462;
            else
                Frequency = 5320.0;

            foreach (CalibrationDataPoint cd in _calibrationDataSystem.Data)
            {
                Debug.WriteInfo("Found Frequency in Calibration Data : " + Frequency.ToString());
                // This is an exact double comparison, so a stored point matches only if its
                // Frequency is exactly the snapped value. The loop does not stop at a match, so
                // when several points share a frequency, the last one wins.
                if (cd.Frequency == Frequency)
                {
                    Debug.WriteInfo("Found Frequency in Calibration Data : " + Frequency.ToString());
                    calDataPoint = cd;
                    
                }
            }
            return calDataPoint;
        }


        //Calibration Data for UE

        public static CalibrationDataUE LoadUECal()
        {

            // Follows the same flow as LoadSystemCal, using CalibrationDataUE.xml. The default it
            // builds is one entry whose manufacturer, model and MAC address are all "Default".
            // That entry has 1.0 on each UE cable at 2462 and 1.5 at 5320.
            try
            {
                Debug.WriteTrace("Calibration - LoadUECal()");
                string filename = System.IO.Path.Combine(_folder, _filenameUE);
                


                if (File.Exists(filename))
                    _calibrationDataUE = (CalibrationDataUE)XmlFileHandler.ReadFromFile(filename, typeof(CalibrationDataUE));
             

                else
                {
                    CalibrationDataSetUE cduedefault = new CalibrationDataSetUE();
                    cduedefault.Manufacturer = "Default";
                    cduedefault.Model = "Default";
                    cduedefault.MacAddress = "Default";
                    

                    CalibrationDataPointUE cdp5 = new CalibrationDataPointUE();
                    cdp5.Frequency = 2462;
                   
                    cdp5.UE_Cable_1 = 1.0;
                    cdp5.UE_Cable_2 = 1.0;
                    cdp5.UE_Cable_3 = 1.0;
                    cdp5.UE_Cable_4 = 1.0;
                    cduedefault.Data.Add(cdp5);

                    CalibrationDataPointUE cdp24 = new CalibrationDataPointUE();
                    cdp24.Frequency = 5320;
                    cdp24.UE_Cable_1 = 1.5;
                    cdp24.UE_Cable_2 = 1.5;
                    cdp24.UE_Cable_3 = 1.5;
                    cdp24.UE_Cable_4 = 1.5;
                    cduedefault.Data.Add(cdp24);

                    // The default entry is appended to the UEs list of the set already in memory.
                    _calibrationDataUE.UEs.Add(cduedefault);

                    SaveUECal(_calibrationDataUE);

                }

                // This flag is set only after a successful load, so the next GetDataPointUE call
                // retries a failed load.
                _loadedUECal = true;
            
            }
            catch(Exception ex)
            {
                Debug.WriteException(ex, "Calibration - LoadUECal()");
            }
            return _calibrationDataUE;

        }

        public static void SaveUECal(CalibrationDataUE Calibration)
        {
            try
            {
                Debug.WriteTrace("Calibration - SaveUECal()");
                string filename = System.IO.Path.Combine(_folder, _filenameUE);
                // As in SaveSystemCal, this set becomes current before the write, and the loaded
                // flag is left untouched.
                _calibrationDataUE = Calibration;

                string path = Path.GetDirectoryName(filename);
                if (!Directory.Exists(path))
                    Directory.CreateDirectory(path);

                XmlFileHandler.SaveToFile(filename, Calibration);

            }
            catch(Exception ex)
            {
                Debug.WriteException(ex, "Calibration - SaveUECal()");
            
            }
        }

        public static CalibrationDataPointUE GetDataPointUE(double Frequency)
        {
            //Check if we need to load the calibration
            if (!_loadedUECal)
                LoadUECal();

            // This point is returned when no entry or point matches.
            CalibrationDataPointUE calDataPoint = new CalibrationDataPointUE();

            // Uses the same snapping as GetDataPoint: values below 5000 become 2462, and all
            // others become 5320.
            if (Frequency < 5000.0)
                Frequency = 2462;
            else
                Frequency = 5320.0;

            foreach (CalibrationDataSetUE cdue in _calibrationDataUE.UEs)
            {
                // Only entries whose MacAddress text equals AccessPointSettings.ClientMAC are
                // searched. The comparison is exact and case sensitive, so the generated default
                // entry is found only when ClientMAC is "Default".
                if (cdue.MacAddress == AccessPointSettings.ClientMAC)
                {
                    
                    foreach (CalibrationDataPointUE cd in cdue.Data)
                    {
                        // If several matching entries or points share the snapped frequency, the
                        // last one found wins.
                        if (cd.Frequency == Frequency)
                        {
                            Debug.WriteInfo("Found Frequency in Calibration Data (UE) : " + Frequency.ToString());
                            calDataPoint = cd;
                        }
                    }
                }

            }

            return calDataPoint;
 
        }



    }



}
