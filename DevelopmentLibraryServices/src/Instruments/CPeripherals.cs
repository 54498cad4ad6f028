using System;
using System.Collections;

using System.IO;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.Instruments
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class CPeripherals : Platforms.BasePlatform
    {
        [NonSerialized]
        private DLSMain DLSRef;

        /// <summary>
        /// The AT and ADB steps throw when their folders are absent, so the constructor fails
        /// without either; the Data Client step only skips. The ST interface is not added here.
        /// </summary>
        public CPeripherals(DLSMain instance)
        {
            DLSRef = instance;
            // A fresh table on each construction, so each Add below runs at most once per instance
            // and cannot hit a duplicate key.
            m_Instruments = new Hashtable();
                
            // Add information about Data Client to the instrument ID list
            AddDataClientToPeripheralInstrumentList();

            // Add information about AT Interface to the instrument ID list
            AddATInterfaceToPeripheralInstrumentList();

            // Add information about ADB Interface to the instrument ID list
            AddADBInterfaceToPeripheralInstrumentList();
        }

        ~CPeripherals()
        {
            m_Instruments = null;
        }

        //
        // Method: AddDataClientToPeripheralInstrumentList
        //
        // Detail: Add information about Data Client to the instrument ID list. Data Client is typically always installed
        //
        internal void AddDataClientToPeripheralInstrumentList()
        {
            //
            // We need to put a check here to make sure that the Data Client is installed on the system.It always has to be installed when
            // DLS starts... we do not need another installer for it. 
            //
            // The data client's front panel (DataClientFrontPan) installed beside the libraries counts as installed too.
            if (System.IO.File.Exists(Path.Combine(Path.GetDirectoryName(typeof(CPeripherals).Assembly.Location), "DataClientFrontPan.dll")) ||
                System.IO.File.Exists("C:\\Program Files\\Miroria Communications\\Miroria Data Client\\Miroria Data Client.exe") ||
                System.IO.File.Exists("C:\\Program Files (x86)\\Miroria Communications\\Miroria Data Client\\Miroria Data Client.exe"))
            {
                DLSMain.InstrumentAPITrace("Adding Data Client to peripheral list");

                CDataClient dataClient = new CDataClient(this.DLSRef);

                // Added only when the executable exists under one of the two Program Files roots;
                // otherwise this interface is simply absent, with no error.
                m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT, dataClient);
            }
        }

        //
        // Method: AddATInterfaceToPeripheralInstrumentList
        //
        // Detail: Add information about AT Interface to the instrument ID list. Check to add it only if It is already installed 
        // AT Interface component is in Test Manager
        //
        internal void AddATInterfaceToPeripheralInstrumentList()
        {
            //
            // We need to put a check here to make sure that the tm3 is installed on the system. Whether the drivers are installed ... 
            //

            // The Test Manager folder is the one the libraries run from (they are installed beside it).
            if ((Directory.Exists(AppDomain.CurrentDomain.BaseDirectory) ||
                Directory.Exists("C:\\Program Files (x86)\\Miroria Communications\\Test Manager")) ||

                (Directory.Exists("C:\\Program Files\\Miroria Communications\\UE AT Interface") ||
                Directory.Exists("C:\\Program Files (x86)\\Miroria Communications\\UE AT Interface")))
            {
                    DLSMain.InstrumentAPITrace("Adding AT Interface Instrument to peripheral list");

                    CATInterface atInterface = new CATInterface(this.DLSRef);

                    m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_AT_INTERFACE, atInterface);
            }
            else
                throw new Exception("You do not have AT Interface drivers installed (either via Test Manager or through the Standalone UE AT Interface installer");
        }


        //
        // Method: AddSTInterfaceToPeripheralInstrumentList
        //
        // Detail: Add information about ST Interface to the instrument ID list. Check to add it only if It is already installed 
        // ST Interface component is in Test Manager
        //
        internal void AddSTInterfaceToPeripheralInstrumentList()
        {
            //
            // We need to put a check here to make sure that the TM3 is installed on the system. Whether the drivers are installed ... 
            //
            if ((Directory.Exists(AppDomain.CurrentDomain.BaseDirectory) ||
                Directory.Exists("C:\\Program Files (x86)\\Miroria Communications\\Test Manager")) &&

                (Directory.Exists("C:\\Program Files\\Miroria Communications\\Miroria Script Control") ||
                Directory.Exists("C:\\Program Files (x86)\\Miroria Communications\\Miroria Script Control")))
            {
                    DLSMain.InstrumentAPITrace("Adding UE Script Interface Instrument to peripheral list");

                    CUEScriptInterface uescript = new CUEScriptInterface(this.DLSRef);

                    m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_UE_SCRIPT_INTERFACE, uescript);
            }
        }
        
        //
        // Method: AddADBNterfaceToPeripheralInstrumentList
        //
        // Detail: Add information about ADB Interface to the instrument ID list. Check to add it only if It is already installed 
        // ADB Interface component is in Test Manager or installed separately
        //
        internal void AddADBInterfaceToPeripheralInstrumentList()
        {
            //
            // We need to put a check here to make sure that the tm3 is installed on the system. Whether the drivers are installed ... 
            //

            if ((Directory.Exists(AppDomain.CurrentDomain.BaseDirectory) ||
                Directory.Exists("C:\\Program Files (x86)\\Miroria Communications\\Test Manager")) ||

                (Directory.Exists("C:\\Program Files\\Miroria Communications\\UE ADB Interface") ||
                Directory.Exists("C:\\Program Files (x86)\\Miroria Communications\\UE ADB Interface")))
            {
                    DLSMain.InstrumentAPITrace("Adding ADB Interface Instrument to peripheral list");

                    CADBInterface adbInterface = new CADBInterface(this.DLSRef);

                    m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_ADB_INTERFACE, adbInterface);
            }
            else
                throw new Exception("You do not have ADB Interface drivers installed (either via Test Manager or through the Standalone UE ADB Interface installer");
        }
    }
}
