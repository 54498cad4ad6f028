/*
 * Models a multi-instrument test platform. It keeps a Hashtable of instrument objects keyed by
 * DLSMain.SupportedInstruments, and the nested CAvailableInstruments indexer fills and empties
 * that table as instruments are marked present or absent. Connect, Disconnect, transmission start
 * and stop, idle and reset calls are then fanned out to every stored instrument. Setting
 * NetworkConfiguration derives a TechnologyMode bit mask that is pushed to the CDMA and UMTS
 * emulator objects, while TCUPath picks a path file for the TCU from the TestConfiguration string.
 * Calibration XML is loaded into a CCalibration store at construction, and again in Connect when
 * the path has changed, and it feeds LookupLTELoss and GetLossFromTable.
 */
using System;
using System.Collections;
using System.IO;
using System.Diagnostics;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.Platforms
{
    /// <summary>
    /// Represents an instance of the 8100 Q-Series multi-controller platform
    /// </summary>
    [Serializable()]
    public class C8100_QSeries : BasePlatform
    {
        #region members
        /// <summary>
        /// List of allowable values for TCUMode
        /// </summary>
        public enum TCUModeEnum {
            TCU_ABSENT,
            TCU_8078_PRESENT
        }
        private double ActualRSTPSetForCalibration = 60.0;
        /// <summary>
        /// List of allowable values for TCUPath
        /// </summary>
        public enum TCUPathConfigEnum {
            /// <summary>
            /// Each member has an explicit integer value. Of these, only SR8078_LTE_COMBINED_MODE
            /// and SR8078_LTE_DEDICATED_MODE change behaviour in the TCUPath setter and in
            /// LookupLTELoss, and EnableTCU switches between STANDALONE_MODE and
            /// SR8078_LTE_COMBINED_MODE.
            /// </summary>
            STANDALONE_MODE = 0,
            SR8078_LTE_DEDICATED_MODE = 1,
            SR8078_LTE_COMBINED_MODE = 2,
            SR8068_B500C_LTE_WITHOUT_FILTER = 3,
            SR8078_SVDO_CONFIG_1 = 4,
            SR8078_SVDO_CONFIG_2 = 5,
            SR8078_SVDO_CONFIG_3 = 6,
            SR8078_SVDO_CONFIG_4 = 7,
            SR8078_SVDO_CONFIG_5 = 8,
            SR8078_SVDO_CONFIG_6 = 9,
            SR8078_SVDO_CONFIG_7 = 10,
            SR8078_SVDO_CONFIG_8 = 11,
            SR8078_CA_DT_CONFIG  = 12,
            INVALID = -1
        };
        /// <summary>
        /// Written by EnableTCU together with m_TCUPath, and starts as TCU_ABSENT in the
        /// constructor.
        /// </summary>
        private TCUModeEnum m_TCUMode;
        /// <summary>
        /// The UEInsertionLoss setter assigns main and diversity the same value, but its getter
        /// returns only this main field, which LookupLTELoss subtracts from the table loss.
        /// </summary>
        private double m_UEMainInsertionLoss;
        private double m_UEDiversityInsertionLoss;
        /// <summary>
        /// Written directly by EnableTCU, or through the TCUPath setter, which also picks a path
        /// file for the TCU.
        /// </summary>
        private TCUPathConfigEnum m_TCUPath;

        /// <summary>
        /// Path of the calibration XML. The constructor sets a default under the DLS data folder
        /// and loads it, and the property setter marks it for reload on the next Connect.
        /// </summary>
        private string m_WTSCalibrationFilePath;
        private bool m_CalibrationFilePath_IsDirty = false; //Dirty bit set when setting Calibration file path for first time
        /// <summary>
        /// Holds the loaded calibration tables. GetLossFromTable reads measured and actual power
        /// from it by calibration step and frequency.
        /// </summary>
        private CCalibration m_CalStore = null;

        /// <summary>
        /// Compared with ==, which is case-sensitive, against fixed configuration names in the
        /// TCUPath setter. Any other string leaves the TCU path file unchanged.
        /// </summary>
        private string m_TestConfiguration;
        private bool m_CDMADiversityEnabled;
        private string m_WTSIPAddress;
        /// <summary>
        /// Created in the constructor with a back-reference to this platform, so setting an entry
        /// through its indexer adds or removes instrument objects in m_Instruments.
        /// </summary>
        private readonly CAvailableInstruments m_AvailableInstrumentsPresent;
        /// <summary>
        /// Because of [NonSerialized], a deserialized copy holds null here, and methods that go
        /// through m_DLSRef on such a copy see no DLSMain instance.
        /// </summary>
        [NonSerialized]
        private readonly DLSMain m_DLSRef;
	#endregion
        #region Property Getters/Setters
        /// <summary>
        /// Returns the instruments available on the platform
        /// </summary>
        public CAvailableInstruments IsInstrumentPresentEx
        {
            // Typed as the nested CAvailableInstruments so callers need no cast.
            // IsInstrumentPresent returns the same instance through the base type.
            get { return this.m_AvailableInstrumentsPresent; }
        }
        /// <summary>
        /// Returns the instruments available on the platform
        /// </summary>
        public override CAvailableInstrumentsBase IsInstrumentPresent
        {
            get { return this.m_AvailableInstrumentsPresent; }
        }

        /// <summary>
        /// Returns a fixed count for each listed bandwidth, for example 50 for Bandwidth_10_MHZ and
        /// 6 for Bandwidth_1_4_MHz. Any other value throws a DLSException carrying the rejected
        /// value. GetLossFromTable uses the count to turn RSSI into RSTP.
        /// </summary>
        public int getDLRBs(DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum dlBW)
        {
            switch (dlBW)
            {
                case DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_1_4_MHz:
                    return 6;                   
                case DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_3_MHZ:
                    return 12;
                case DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_5_MHZ:
                    return 25;
                case DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_10_MHZ:
                    return 50;
                case DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_15_MHZ:
                    return 75;
                case DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum.Bandwidth_20_MHZ:
                    return 100;
                default:
                    throw new DLSException("Invalid DL Bandwidth selected", dlBW);             
            }
        }

        /// <summary>
        /// Returns/Sets the UE Main insertion Loss
        /// </summary>
        public double UEInsertionLoss
        {
            get
            {
                return m_UEMainInsertionLoss;
            }
            // Writes main and diversity together. The inequality test only skips a redundant
            // write, and the trace is logged either way. Example: setting 1.5 leaves both fields
            // at 1.5, and the getter then returns 1.5 from the main field.
            set
            {
                if (m_UEMainInsertionLoss != value || m_UEDiversityInsertionLoss != value)
                {
                    m_UEMainInsertionLoss = m_UEDiversityInsertionLoss = value;
                }
                DLSMain.InstrumentAPITrace("UE Insertion Loss (Main & Diversity) set to ", value);
            }
        }

        /// <summary>
        /// Used by the library and LTE Power Test module
        /// Method to set the path of the calibration file that is loaded on connect.
        /// </summary>
        public string WTSCalibrationFilePath
        {
            get { return m_WTSCalibrationFilePath; }
            // Only records the path and does not read the file. If m_Instruments has no TCU entry,
            // Connect never reaches the reload step.
            set {
                m_WTSCalibrationFilePath = value;
                // The flag makes Connect reload this path when it reaches the TCU entry.
                m_CalibrationFilePath_IsDirty = true;
                DLSMain.InstrumentAPITrace("Setting Calibration File Path", value);
                Trace.WriteLine("calibration file path in debug logs  " + m_WTSCalibrationFilePath);
            }
        }

        /// <summary>
        /// Used by the library and LTE Power Test module
        /// This is the configuration string which is a combination 
        /// of the type, number and placement of connections between the 8100 platform equipments
        /// </summary>
        public string TestConfiguration
        {
            get { return m_TestConfiguration; }
            // Only stored and traced. It takes effect the next time TCUPath is assigned, because
            // the path-file choice reads it there, so set this before TCUPath.
            set {
                m_TestConfiguration = value;
                DLSMain.InstrumentAPITrace("Setting Test Configuraiton", value);
            }
        }
        #endregion


        #region Constructors/Destructors
        /// <summary>
        /// 8100 Q-Series Multi Controller Platform Object
        /// </summary>
        /// <param name="DLSRef">A reference to the DLSMain object containing this</param>
        public C8100_QSeries(DLSMain DLSRef)
        {
            // Uses the DLSRef parameter, because m_DLSRef is not assigned until later in the
            // constructor.
            DLSLogging.FunctionTrace(DLSRef, DLSLogging.EOP, InstanceName);
            m_WTSIPAddress = "192.168.0.251";
            m_CalStore = new CCalibration();           
            m_TCUMode = TCUModeEnum.TCU_ABSENT;
            m_TCUPath = TCUPathConfigEnum.STANDALONE_MODE;
            DLSMain.InstrumentAPITrace("8078 TCU CDMA Diversity Mode set to default : ", m_CDMADiversityEnabled);
            m_CDMADiversityEnabled = false; // Make the deafault as not enabled
            // The data path is joined by plain string concatenation, so it must already end with a
            // backslash for these file names to resolve inside the Q-Series Platform Files folder.
            m_WTSCalibrationFilePath = DLSMain.GetDefaultDLSDataPath() + "Q-Series Platform Files\\QSeries-Calibration.xml";
            String CalibrationNominalFilePath = DLSMain.GetDefaultDLSDataPath() + "Q-Series Platform Files\\QSeries-Calibration-Nominal.xml";
            DLSMain.InstrumentAPITrace("Nominal Calibration Path set to ", CalibrationNominalFilePath);

            // The main calibration file is read at construction, and a later change to
            // WTSCalibrationFilePath replaces it only through Connect. The nominal file is loaded
            // here and nowhere else.
            m_CalStore.LoadCalibrationFile(m_WTSCalibrationFilePath);
            m_CalStore.LoadCalibrationNominalFile(CalibrationNominalFilePath);

            //Clear the dirty bit after performing a load so we don't try to reload in the future
            m_CalibrationFilePath_IsDirty = false;

            DLSMain.InstrumentAPITrace("Default UE Insertion Loss set to 0.0");
            // Assigned through the property rather than the field, so both the main and diversity
            // losses start at zero and the setting is traced.
            UEInsertionLoss = 0;

            // m_Instruments and m_DLSRef are set before CAvailableInstruments is built. Its
            // indexer calls back into the Enable methods, which add to this table and pass
            // m_DLSRef to new instrument objects.
            m_Instruments = new Hashtable();
            m_DLSRef = DLSRef;
            m_TransmissionActive = false;

            // One presence flag per AvailableInstrumentEnum member. The indexer uses
            // (Int32)Instrument as the array index, so each member's numeric value must be below
            // this count.
            Int32 size = Enum.GetValues(typeof(AvailableInstrumentEnum)).Length;
            m_AvailableInstrumentsPresent = new CAvailableInstruments(size, this);
        }
        /// <summary>
        /// Destructor
        /// </summary>
        ~C8100_QSeries()
        {
            // Drops the references to the calibration store and the instrument table. No
            // instrument is disconnected here.
            m_CalStore = null;
            m_Instruments = null;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Creates an instance of the 8935 UTS object
        /// </summary>
        /// <returns>The UTS Object</returns>
        private IInstrument CreateWTS()
        {
            // Creates a WTS object and stores it under INSTRUMENT_WTS122 through the indexer,
            // replacing any existing entry. Connect calls this when that key maps to null, and
            // construction failures are rethrown wrapped in DLSException.
            IInstrument UTS;
            try
            {
                UTS = new CWTS(m_DLSRef);
                m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_WTS122] = UTS;
            }
            catch (Exception e) { throw new DLSException(e); }
            return UTS;
        }

        private IInstrument Create3452()
        {
            // Same pattern as CreateWTS for the SR3452 emulator: the new object overwrites the
            // table entry and is returned to Connect for connecting.
            IInstrument C2K;
            try
            {
                DLSLogging.Trace("Create3452");
                C2K = new CAirAccessC2K(m_DLSRef);
                m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR] = C2K;
            }
            catch (Exception e) { throw new DLSException(e); }
            return C2K;
        }

        private IInstrument Create3420()
        {
            // Same pattern for the SR3420 emulator, stored under
            // INSTRUMENT_SR3420_NETWORK_EMULATOR.
            IInstrument T2K;
            try
            {
                DLSLogging.Trace("Create3420");
                T2K = new CAirAccessHS(m_DLSRef);
                m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR] = T2K;
            }
            catch (Exception e) { throw new DLSException(e); }
            return T2K;
        }

        private bool EnableWTS_1()
        {
            // Adds a WTS object only when the key is absent, so repeated calls keep the first
            // instance. Returns true on success and wraps any failure in DLSException.
            try
            {
                if (!m_Instruments.Contains(DLSMain.SupportedInstruments.INSTRUMENT_WTS122))
                {
                    CWTS UTS = new CWTS(m_DLSRef);
                    Trace.WriteLine("EnableWTS_1 method");
                    DLSMain.InstrumentAPITrace("EnableWTS_1 method");
                    m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_WTS122, UTS);
                }
                return true;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        private bool DisableWTS_1()
        {
            // Reads the WTS entry and then removes it. A missing key yields null from the
            // Hashtable indexer, and Remove on a missing key does nothing, so the call still
            // returns true.
            try
            {
                CWTS UTS = (CWTS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_WTS122];
                m_Instruments.Remove(DLSMain.SupportedInstruments.INSTRUMENT_WTS122);
                if (UTS != null)
                {
                    UTS = null;
                }
                return true;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        private bool Enable34521XEVDOInstruments()
        {
            // Hashtable.Add throws ArgumentException when the key is already present, so marking
            // SR3452_1 present twice ends in a DLSException.
            try
            {
                CAirAccessC2K SR3452 = new CAirAccessC2K(m_DLSRef);
                m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR, SR3452);
                return true;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        private void Disable34521XEVDOInstruments()
        {
            // The entry is read before it is removed so CloseAA can still be called on the removed
            // object. When there is no entry, the cast of null succeeds and only the Remove runs.
            CAirAccessC2K SR3452 = (CAirAccessC2K)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR];
            m_Instruments.Remove(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
            if (SR3452 != null)
            {
                SR3452.CloseAA();
                SR3452 = null;               
            }
        }

        public void ConnectToTCU()
        {
            IInstrument T;
            // Sends the stop command to the hypervisor before connecting, which is the same step
            // Connect performs before its loop. The TCU is connected only if its key is in
            // m_Instruments; otherwise the call only sends the command.
            SendSshToHypervisor(HypervisorIPAddress, "root", "<HYPERVISOR_PASSWORD>", "/etc/init.d/dnsmasq stop");
            //Try to get the TCU instrument        
            if (m_Instruments.Contains(DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU))
            {
                T = (IInstrument)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU];
                T.Connect();
            }

        }
        public void DisconnectToTCU()
        {
            IInstrument T;
            // Mirrors ConnectToTCU: the start command goes to the hypervisor first, and then the
            // TCU is disconnected if it is registered. Disconnect sends the same command before
            // disconnecting every instrument.
            SendSshToHypervisor(HypervisorIPAddress, "root", "<HYPERVISOR_PASSWORD>", "/etc/init.d/dnsmasq start");
            
            //Try to get the TCU instrument       
            if (m_Instruments.Contains(DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU))
            {
                T = (IInstrument)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU];
                T.Disconnect();
            }

        }

        private bool Enable3420Instruments()
        {
            // As with the SR3452 enable, Add throws for a duplicate key and the error is rethrown
            // as DLSException.
            try
            {
                DLSLogging.Trace("Enable3420Instruments");
                CAirAccessHS T2K = new CAirAccessHS(m_DLSRef);
                m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR, T2K);
                return true;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        private void Disable3420Instruments()
        {
            // The entry is read before removal. The removed SR3420 object is shut down with
            // Disconnect, whereas the SR3452 path uses CloseAA.
            CAirAccessHS T2K = (CAirAccessHS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR];
            m_Instruments.Remove(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
            if (T2K != null)
            {
                T2K.Disconnect();
                T2K = null;
            }
        }

        internal Int32 GetConfiguredWcdmaCellCount()
        {
            // Derives the WCDMA cell count from the current NetworkConfiguration. Configurations
            // without UTRAN give 0, those with one UTRAN give 1, and those with two give 2.
            // Example: NetworkConfig_2eNB_2UTRAN returns 2.
            Int32 WcdmaSector = 0;

            switch (NetworkConfiguration)
            {
                case NetworkConfigurationEnum.NetworkConfig_None:
                case NetworkConfigurationEnum.NetworkConfig_1eNB:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_2eNB:
                case NetworkConfigurationEnum.NetworkConfig_3eNB:
                case NetworkConfigurationEnum.NetworkConfig_4eNB:
                      WcdmaSector = 0;
                      break;
                case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1UTRAN:
                      WcdmaSector = 1;
                      break;
               case NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN:
               case NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN:
               case NetworkConfigurationEnum.NetworkConfig_2UTRAN:
                     WcdmaSector = 2;
                     break;
                // This configuration takes its count from the SR3420 object after that object
                // re-reads its RF mapping file. The SR3420 entry must therefore exist in
                // m_Instruments, and the parse must run before WCDMACellCount is read.
                case NetworkConfigurationEnum.NetworkConfig_6UTRAN_4GSM:
                    ((CAirAccessHS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]).ParseSR3420RFMappingConfigFile();
                    WcdmaSector = ((CAirAccessHS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]).WCDMACellCount;
                    break;
                default:
                    // Any configuration not named above counts as one cell, not zero.
                    WcdmaSector = 1; break;
            }
            DLSLogging.Trace("NetworkConfiguration = " + NetworkConfiguration + ", GetConfiguredWcdmaCellBCount = " + WcdmaSector);
            return WcdmaSector;
        }


        #endregion
        #region BasePlatform Overrides

        /// <summary>
        /// Set the current technology mode
        /// </summary>
        public override Int32 TechnologyMode
        {
            set
            {

                // Size is the number of PlatformTechnologyModeEnum members, and the accepted range
                // is 1 to 2^Size - 1. Example: with five members, 1 through 31 are accepted, while
                // 0 or 32 throws DLSException.
                Int32 Size = Enum.GetValues(typeof(PlatformTechnologyModeEnum)).Length;
                if (value >= 1 && value < (1 << Size))
                {
                    // Stored before the instrument updates, so the getter reports the new mask
                    // even if a later instrument update throws.
                    m_TechnologyMode = value;
                    if (IsInstrumentPresent[AvailableInstrumentEnum.SR3452_1] == true) // Check if cdma is present
                    {
                        // The EVDO bit is tested first, so a mask holding both the CDMA_1X and
                        // CDMA_EVDO bits sets the C2K object to TECHNOLOGY_CDMA_EVDO.
                        if ((m_TechnologyMode & (int)PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X) > 0 || (m_TechnologyMode & (int)PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_EVDO) > 0)
                        {
                            CAirAccessC2K AA = (CAirAccessC2K)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR];
                            if (AA != null)
                            {
                                if ((m_TechnologyMode & (int)PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_EVDO) > 0)
                                {
                                    AA.TechnologyMode = CAirAccessC2K.TechnologyModeEnum.TECHNOLOGY_CDMA_EVDO;
                                }
                                else if ((m_TechnologyMode & (int)PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X) > 0)
                                {
                                    AA.TechnologyMode = CAirAccessC2K.TechnologyModeEnum.TECHNOLOGY_CDMA_1X;
                                }
                                DLSLogging.InstrumentTrace("Setting C2K Technology mode : " + AA.TechnologyMode);
                            }
                        }
                    }
                    if (IsInstrumentPresent[AvailableInstrumentEnum.SR3420] == true) // Check if SR3420 is present
                    {
                        if ((m_TechnologyMode & (int)PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA) > 0 || (m_TechnologyMode & (int)PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_GSM) > 0)
                        {
                            CAirAccessHS AA = (CAirAccessHS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR];
                            if (AA != null)
                            {

                                // Integer division by 8 shifts the mask right three bits and drops
                                // any bits below 8. For example, 0x18 gives 3, and 0x1C also gives
                                // 3.
                                AA.TechnologyMode = (CAirAccessHS.TechnologyModeEnum)(m_TechnologyMode / 8); //WCDMA only is 0x08, GSM only is 0x10, combo is 0x18.

                                DLSLogging.Trace("AA.TechnologyMode" + AA.TechnologyMode);
                            }
                        }
                    }
                }
                else
                {
                    throw new DLSException("Invalid Technology Mode");
                }
            }
            get { return m_TechnologyMode; }
        }

        /// <summary>
        /// Returns/Sets the current TCU Path Configuration
        /// </summary>
        public TCUPathConfigEnum TCUPath
        {
            get { return m_TCUPath; }
            set
            {
                try
                {
                    // The new path is stored before any file lookup, so it stays set even when the
                    // TCU object is missing and the setter throws.
                    m_TCUPath = value;
                    DLSMain.SupportedInstruments key = DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU;
                    String PctFilename = null;
                    //Configuration 1 : 1x WTS + 1x SR8078TCU
                    if (m_TestConfiguration == "Config1_1xWTS_1xTCU")
                    {
                        if (m_TCUPath == TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE)
                            PctFilename = "Q-Series Platform Files\\1.xml";
                        else if (m_TCUPath == TCUPathConfigEnum.SR8078_LTE_DEDICATED_MODE)
                            PctFilename = "Q-Series Platform Files\\2.xml";
                    }
                    //Configuration 2 : 2x WTS + 1x SR8078TCU
                    else if (m_TestConfiguration == "Config2_2xWTS_1xTCU")
                    {
                    }
                    //Configuration 3 : 1x WTS + 1x SR8078TCU + 1x SR3452
                    else if (m_TestConfiguration == "Config3_1xWTS_1xTCU_1xSR3452")
                    {
                        if (m_TCUPath == TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE)
                            PctFilename = "Q-Series Platform Files\\3.xml";
                        else if (m_TCUPath == TCUPathConfigEnum.SR8078_LTE_DEDICATED_MODE)
                            PctFilename = "Q-Series Platform Files\\4.xml";
                    }
                    //Configuration 4 : 2x WTS + 1x SR8078TCU + 1x SR3452
                    else if (m_TestConfiguration == "Config4_2xWTS_1xTCU_1xSR3452")
                    {
                    }
                    //Configuration 5 : 1x WTS + 1x SR8078TCU + 2x SR3452
                    else if (m_TestConfiguration == "Config5_1xWTS_1xTCU_2xSR3452")
                    {
                        if (m_TCUPath == TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE)
                            PctFilename = "Q-Series Platform Files\\3.xml";
                        else if (m_TCUPath == TCUPathConfigEnum.SR8078_LTE_DEDICATED_MODE)
                            PctFilename = "Q-Series Platform Files\\4.xml";
                    }
                    //Configuration 6 : 2x WTS + 1x SR8078TCU + 2x SR3452
                    else if (m_TestConfiguration == "Config6_2xWTS_1xTCU_2xSR3452")
                    {
                    }
                    //Configuration 7 : 1x SR8078TCU + 1x SR3452
                    else if (m_TestConfiguration == "Config7_1xTCU_1xSR3452")
                    {
                    }
                    //Configuration 8 : 1x SR8078TCU + 2x SR3452
                    else if (m_TestConfiguration == "Config8_1xTCU_2xSR3452")
                    {
                    }

                    if (PctFilename != null)
                    {

                        // The chosen file is handed to the TCU as a full path under the default
                        // DLS data folder. A missing key reads as null and leads to the exception
                        // below.
                        C80x8TCU T = (C80x8TCU)m_Instruments[key];
                        if (T != null)
                            T.TCUPathConfigurationFile = DLSMain.GetDefaultDLSDataPath() + PctFilename;
                        else
                        {
                            // Substring(11) cuts the leading INSTRUMENT_ text from the key name,
                            // and underscores become spaces, so INSTRUMENT_SR8078_TCU reads as
                            // SR8078 TCU in the message.
                            String TCUExceptionStr = key.ToString().Substring(11).Replace('_', ' ');
                            throw new Exception("TCU object not created yet (Is " + TCUExceptionStr + " enabled as instrument?)");
                        }

                        DLSMain.InstrumentAPITrace("TCU Path: " + T.TCUPathConfigurationFile);

                    }
                }
                catch (Exception e) { throw new DLSException(e); }
            }
        }
        /// <summary>
        /// Property to set the TCU's IP Address
        /// </summary>
        public String TCUIPAddress
        {
            set
            {
                try
                {
                    // A null address is ignored without error. Any other value requires the TCU
                    // entry, and the inner exception is rethrown as DLSException.
                    if (value != null)
                    {
                        DLSMain.InstrumentAPITrace("Setting Platform 8078 TCU IP Address to ", value);
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU] != null)
                        {
                            ((C80x8TCU)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU]).IPAddress = value;
                        }
                        else
                            throw new Exception("TCU object not created yet (Is TCU enabled as instrument?)");
                    }
                }
                catch (Exception e) { throw new DLSException(e); }
            }
        }
        
        /// <summary>
        /// Property to set the Wts 122's IP Address
        /// </summary>
        public String WTSIPAddress
        {
            get { return m_WTSIPAddress; }
            set
            {
                // Only the stored field and the trace change. This setter does not pass the
                // address to any instrument object.
                m_WTSIPAddress = value;
                DLSMain.InstrumentAPITrace("Setting Platform WTS IP Address to ", m_WTSIPAddress);
            }
        }

        public override NetworkConfigurationEnum NetworkConfiguration
        {
            get
            {
                return m_NetworkConfig;
            }
            set
            {
                // Outside VALIDATION_MODE, the value is checked with ValidateInstruments before
                // anything changes. That method returns true for every value.
                DLSMain.InstrumentAPITrace("Setting Network Configuration to ", value);
                if (m_DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    if (!m_AvailableInstrumentsPresent.ValidateInstruments(value))
                    {
                        throw new DLSException("Selected Network Configuration Mode not supported with available instruments. Please verify your selection.");
                    }
                }
                // Setting the same value returns early, so TechnologyMode and the SR3420 network
                // setup are not applied again. To force a re-apply, a different value has to be
                // set first.
                if (m_NetworkConfig == value)
                {
                    DLSMain.InstrumentAPITrace("Warning: Network Configuration already set to ", value);
                    return;
                }
                m_NetworkConfig = value;
                DLSMain.InstrumentAPITrace("Configuring Network Configuration to ", m_NetworkConfig);
                // Each case sets TechnologyMode, whose setter checks the mask and pushes modes to
                // the CDMA and UMTS objects. The UTRAN and GERAN cases then hand the SR3420 a
                // configuration without the eNB part; for example, NetworkConfig_1eNB_2UTRAN
                // passes NetworkConfig_2UTRAN. Those cases need an SR3420 entry in m_Instruments.
                // Unlisted configurations change only the stored value.
                switch (m_NetworkConfig)
                {
                    case NetworkConfigurationEnum.NetworkConfig_1eNB:
                        TechnologyMode = (int)PlatformTechnologyModeEnum.TECHNOLOGY_LTE;
                        break;
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN:
                        TechnologyMode = (int)PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X + (int)PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_EVDO;
                        break;
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN:
                        TechnologyMode = (int)PlatformTechnologyModeEnum.TECHNOLOGY_LTE + (int)PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA;
                        ((CAirAccessHS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]).SetNetworkConfiguration(NetworkConfigurationEnum.NetworkConfig_1UTRAN);
                        break;
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN:
                        TechnologyMode = (int)PlatformTechnologyModeEnum.TECHNOLOGY_LTE + (int)PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA + (int)PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_GSM;
                        ((CAirAccessHS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]).SetNetworkConfiguration(NetworkConfigurationEnum.NetworkConfig_1UTRAN_1GSM);
                        break;
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1GERAN:
                        TechnologyMode = (int)PlatformTechnologyModeEnum.TECHNOLOGY_LTE + (int)PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_GSM;
                        ((CAirAccessHS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]).SetNetworkConfiguration(NetworkConfigurationEnum.NetworkConfig_1GSM);
                        break;
                    case NetworkConfigurationEnum.NetworkConfig_1BSC:
                        TechnologyMode = (int)PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X;
                        break;
                    case NetworkConfigurationEnum.NetworkConfig_1BSC_1eAN:
                        TechnologyMode = (int)PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X + (int)PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_EVDO;
                        break;
                    case NetworkConfigurationEnum.NetworkConfig_1UTRAN:
                    case NetworkConfigurationEnum.NetworkConfig_2UTRAN:
                        TechnologyMode = (int)PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA;
                        ((CAirAccessHS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]).SetNetworkConfiguration(m_NetworkConfig);
                        break;
                    case NetworkConfigurationEnum.NetworkConfig_6UTRAN_4GSM:
                        TechnologyMode = (int)PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA + (int)PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_GSM;
                        ((CAirAccessHS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]).SetNetworkConfiguration(m_NetworkConfig);
                        break;
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN:
                        TechnologyMode = (int)PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA + (int)PlatformTechnologyModeEnum.TECHNOLOGY_LTE;
                        ((CAirAccessHS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]).SetNetworkConfiguration(NetworkConfigurationEnum.NetworkConfig_2UTRAN);
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Connects to all instruments in an instrument list.
        /// </summary>
        public override void Connect()
        {
            // T is declared outside the try so the catch can attach the instrument being handled
            // to the DLSException.
            IInstrument T = null;
            try
            {
                DLSMain.InstrumentAPITrace("Connect Started");
                //Reset LTE Statistics Log Filter mask to allow logging of all events
                m_DLSRef.SS.LTE.LogStatistics.LogFilterLevel = 0x7FF;

                // The keys are copied first because the Create methods assign into m_Instruments
                // during the loop. Changing a Hashtable while enumerating its Keys throws
                // InvalidOperationException.
                DLSMain.SupportedInstruments[] m_InstrumentListCopy = new DLSMain.SupportedInstruments[m_Instruments.Count];
                m_Instruments.Keys.CopyTo(m_InstrumentListCopy, 0);
                // The stop command is sent to the hypervisor once, before any instrument connects.
                SendSshToHypervisor(HypervisorIPAddress, "root", "<HYPERVISOR_PASSWORD>", "/etc/init.d/dnsmasq stop");
                foreach (DLSMain.SupportedInstruments key in m_InstrumentListCopy)
                {
                    T = (IInstrument)m_Instruments[key];
                    DLSLogging.WriteLine(DLSLogging.DLSFilter.DLS_DBG, "Connecting to instruments - Instrument Type:" + key + "Instrument:" + T);
                    // A null entry gets a new object from the matching Create method. The TCU key
                    // enters the switch even when its object exists, so the calibration reload
                    // runs without replacing the TCU object.
                    if (T == null || key == DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU)
                    {
                        Trace.WriteLine("the value of the key in connect method is " + key);
                        switch (key)
                        {
                            case DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR:   T = Create3420();
                                break;
                            case DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR:   T = Create3452();
                                break;
                            case DLSMain.SupportedInstruments.INSTRUMENT_WTS122:                    T = CreateWTS();
                                break;
                            case DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU: 
                                {
                                    Trace.WriteLine("entering into connect method");
                                    // When the TCU entry is reached, a calibration path set after
                                    // construction is loaded at this point, exactly once, because
                                    // the dirty flag is cleared afterwards.
                                    if (m_CalibrationFilePath_IsDirty == true)
                                    {
                                        m_CalStore.LoadCalibrationFile(m_WTSCalibrationFilePath);
                                        Trace.WriteLine("the calibration file path in the case " + m_WTSCalibrationFilePath);
                                        //Clear the dirty bit after performing a load so we don't try to reload in the future
                                        m_CalibrationFilePath_IsDirty = false;                                      
                                    }                              
                                }
                                break;
                            case DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR:
                                break;
                        }
                    }

                    // On a platform started as PLATFORM_8100_COMBINED the TCU is skipped rather
                    // than connected. Other instruments are connected in the Hashtable's
                    // enumeration order, which is not sorted.
                    if (T is C80x8TCU && m_DLSRef.m_InitialPlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_COMBINED)
                    {
                        Trace.WriteLine("####Q-Series : TCU not connected");
                    }
                    else
                    {
                        T.Connect();
                    }
                }
                DLSMain.InstrumentAPITrace("Connect Success");     
                T = null;
            }
            catch (Exception e)
            {
                throw new DLSException("C8100_QSeries Platform Connect Error: " + e.Message, e, T);
            }
        }

        /// <summary>
        /// Disconnects from the platform instruments
        /// </summary>
        public override void Disconnect()
        {
            // Instruments are disconnected first, then the data client and UE script interface
            // held by DLSMain, and finally the assembly-resolve handlers are cleared. A throw from
            // any step skips everything after it and is rethrown with the current instrument
            // attached.
            IInstrument T = null;
            try
            {
                DLSMain.InstrumentAPITrace("Disconnect Started");
                DLSLogging.OutputAssemblyVersions();
                SendSshToHypervisor(HypervisorIPAddress, "root", "<HYPERVISOR_PASSWORD>", "/etc/init.d/dnsmasq start");
                foreach (Object o in m_Instruments.Values)
                {
                    T = (IInstrument)o;
                    if (T != null)
                        T.Disconnect();
                }
                T = null;
                // Cleared here so that a later StartTransmission calls StartCallProcessing again.
                m_TransmissionActive = false;

                if (m_DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT] != null)
                {
                    ((CDataClient)m_DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT]).Disconnect();
                }

                //Close worker thread and clean up the socket connection.
                if (m_DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_UE_SCRIPT_INTERFACE] != null)
                {
                    ((CUEScriptInterface)m_DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_UE_SCRIPT_INTERFACE]).Disconnect();
                }

                m_DLSRef.ClearAssemblyResolveHandlers();

                DLSMain.InstrumentAPITrace("Disconnect success");
            }
            catch (Exception e)
            {
                throw new DLSException("C8100_QSeries Platform Disconnect Error: " + e.Message, e, T);
            }

        }

        public override void ParseLTEOTANASMessages()
        {
            // The presence check uses this platform's table, but the flag is set on the WTS object
            // reached through DLSMain's SelectedPlaform, so both refer to the same object only
            // when SelectedPlaform is this instance.
            if (m_Instruments.Contains(DLSMain.SupportedInstruments.INSTRUMENT_WTS122))
            {
                DLSMain.InstrumentAPITrace("NAS Parsing enabled");
                ((CWTS)(BaseInstrument)m_DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_WTS122]).m_LTEOTAUtilities.LTEMessages.NasEnable = true;
            }
        }

        /// <summary>
        /// Starts the transmission on all the instruments
        /// </summary>
        public override void StartTransmission()
        {
            DLSMain.InstrumentAPITrace("Start Transmission Started");
            //Starting the worker thread used to monitor UE events;
            lock (DLSMain.EventResultQ_Lock)
            {
                // Logging is started under DLSMain.EventResultQ_Lock, and IsEventResultQStart is
                // set inside the same lock so StopTransmission knows whether to stop it.
                m_DLSRef.LTEEventResultQueue.StartLogging();
                m_DLSRef.IsEventResultQStart = true;
            }

            // Call processing starts only when transmission is not already active. A repeat call
            // while active only calls StartLogging again.
            if (m_TransmissionActive == false)
            {
                foreach (Object o in m_Instruments.Values)
                {
                    /* Used for dummy device. This part of code will shortcut the loop if a dummy device is in use instead
                     * of going through each instrument.
                     */
                    if (m_DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE) return;

                    // Only non-null entries whose Enabled flag is true are started. In
                    // VALIDATION_MODE the method returns at the first entry, before
                    // m_TransmissionActive is set and before the success trace.
                    if (o != null && ((IInstrument)o).Enabled == true)
                    {
                        ((IInstrument)o).StartCallProcessing();
                    }
                }
            }
            // Set even when the table is empty, so an empty platform counts as transmitting.
            m_TransmissionActive = true;
            DLSMain.InstrumentAPITrace("Start Transmission Success");          
        }

        /// <summary>
        /// Stops the transmission of the platform
        /// </summary>
        public override void StopTransmission()
        {
            // Event logging is stopped only if StartTransmission marked it as started, and it uses
            // the same lock.
            DLSMain.InstrumentAPITrace("Stop Transmission Started");
            //Stop the worker thread to monitor UE events;
            if (m_DLSRef.IsEventResultQStart)
            {
                lock (DLSMain.EventResultQ_Lock)
                {
                    m_DLSRef.LTEEventResultQueue.StopLogging();
                    m_DLSRef.IsEventResultQStart = false;
                }
            }
            // Mirrors StartTransmission: instruments are stopped only while active.
            // VALIDATION_MODE returns at the first entry, which leaves m_TransmissionActive true.
            if (m_TransmissionActive == true)
            {
                foreach (Object o in m_Instruments.Values)
                {
                    /* Used for dummy device. This part of code will shortcut the loop if a dummy device is in use instead
                     * of going through each instrument.
                     */
                    if (m_DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE) return;

                    if (o != null && ((IInstrument)o).Enabled == true)
                    {
                        ((IInstrument)o).StopCallProcessing();
                    }
                }
            }
            m_TransmissionActive = false;
            DLSMain.InstrumentAPITrace("Stop Transmission Success");            
        }

        /// <summary>
        /// Ensures that call processing is disconnected
        /// </summary>
        public override void EnsureIdle()
        {
            DLSMain.InstrumentAPITrace("Ensure Idle Started");
            // The VALIDATION_MODE test sits inside the loop, so an empty table skips it and still
            // reaches the ResetNetworkParameters call at the end. Network parameters are reset on
            // both paths.
            foreach (Object o in m_Instruments.Values)
            {
                /* Used for dummy device. This part of code will shortcut the loop if a dummy device is in use instead
                 * of going through each instrument.
                 */
                if (m_DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    m_DLSRef.ResetNetworkParameters();
                    return;
                }

                // Null and disabled entries are skipped. If an instrument's EnsureIdle throws, the
                // exception propagates and ResetNetworkParameters is not called.
                if (o != null && ((IInstrument)o).Enabled == true)
                {
                    ((IInstrument)o).EnsureIdle();
                }
            }

            m_DLSRef.ResetNetworkParameters();
            DLSMain.InstrumentAPITrace("Ensure Idle Finished");
        }
        #endregion

        /// <summary>
        /// Resets the instruments to a known default state
        /// </summary>
        public override void Reset()
        {
            DLSMain.InstrumentAPITrace("Reset Started");
            // Resets each enabled instrument in table order. VALIDATION_MODE returns at the first
            // entry without the finish trace, and an empty table only logs start and finish.
            foreach (Object o in m_Instruments.Values)
            {
                /* Used for dummy device. This part of code will shortcut the loop if a dummy device is in use instead
                 * of going through each instrument.
                 */
                if (m_DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE) return;

                if (o != null && ((IInstrument)o).Enabled == true)
                {
                    ((IInstrument)o).Reset();
                }
            }
            DLSMain.InstrumentAPITrace("Reset finished");
        }

        public void SetIPAddress(AvailableInstrumentEnum Instrument, String IPAddress)
        {
            DLSLogging.FunctionTrace(Instrument, IPAddress);
            try
            {
                // SR3452_1 and SR3452_2 both address the single SR3452 emulator object, writing
                // IPAddress and IPAddress2 respectively. A missing instrument or an unsupported
                // enum value throws, and the catch rethrows it as DLSError rather than the
                // DLSException used elsewhere.
                switch (Instrument)
                {
                    case AvailableInstrumentEnum.SR8078:
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU] != null)
                            ((C80x8TCU)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU]).IPAddress = IPAddress;
                        else
                            throw new Exception("SR8078 not created yet");
                        break;
                    case AvailableInstrumentEnum.SR3452_1:
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR] != null)
                            ((CAirAccessC2K)(m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR])).IPAddress = IPAddress;
                        else
                            throw new Exception("SR3452 #1 not created yet");
                        break;
                    case AvailableInstrumentEnum.SR3452_2:
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR] != null)
                            ((CAirAccessC2K)(m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR])).IPAddress2 = IPAddress;
                        else
                            throw new Exception("SR3452 #2 not created yet");
                        break;
                    case AvailableInstrumentEnum.SR3420:
                        if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR] != null)
                            ((CAirAccessHS)(m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR])).IPAddress = IPAddress;
                        else
                            throw new Exception("SR3420 not created yet");
                        break;
                    default:
                        throw new Exception("Cannot set the IP Address of " + Instrument);
                }
            }
            catch (Exception e) { throw new DLSError(e); }
        }

        internal bool EnableTCU(TCUModeEnum Mode)
        {
            // Returns true only for TCU_8078_PRESENT. That mode sets SR8078_LTE_COMBINED_MODE and
            // adds a TCU object if none is stored, keeping any existing one. TCU_ABSENT resets the
            // path to STANDALONE_MODE but does not remove the instrument; DisableTCU does the
            // removal.
            Boolean retVal = false;
            try
            {
                m_TCUMode = Mode;
                switch (Mode)
                {
                    case TCUModeEnum.TCU_ABSENT:
                        DLSMain.InstrumentAPITrace("DLS:Setting TCU Path to STANDALONE_MODE");
                        // Assigned to the field rather than to the TCUPath property, so no path
                        // file is sent to the TCU.
                        m_TCUPath = TCUPathConfigEnum.STANDALONE_MODE;
                        break;
                    case TCUModeEnum.TCU_8078_PRESENT:
                        DLSMain.InstrumentAPITrace("Adding 8078 TCU to the Q-Series instrument configuration");
                        DLSMain.InstrumentAPITrace("Setting TCU Path to SR8078_LTE_COMBINED_MODE");
                        m_TCUPath = TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE;
                        if(m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU] == null)
                        m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU, new C80x8TCU(m_DLSRef));
                        retVal = true;
                        break;

                }
            }
            catch (Exception e){ throw new DLSException(e);}
            return retVal;
        }

        public Boolean CheckTCUPresence()
        {
            // True when the TCU key maps to a non-null object. A missing key returns null from the
            // Hashtable indexer and gives false.
            Boolean retVal = false;
            try
            {
                if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU] != null) retVal = true;
            }
            catch (Exception e) { throw new DLSException(e); }
            return retVal;

        }

        /// <summary>
        /// Disables the TCU
        /// </summary>
        /// <param name="TCU">The instrument type for the TCU</param>
        internal void DisableTCU(DLSMain.SupportedInstruments TCU)
        {
            // Resets the mode and path before removing the entry. The removed object is not
            // disconnected here.
            EnableTCU(TCUModeEnum.TCU_ABSENT);
            m_Instruments.Remove(TCU);
        }

        /// <summary>
        /// Returns the path loss using a serach through the Calibration file - Definition 2
        /// </summary>
        /// <param name="CalStepID">CalibrationStep number in the Calibration file</param>
        /// <param name="Frequency">Frequency (in Mhz)</param>
        /// <returns>Path loss</returns>
        public double GetLossFromTable(Int32 CalStepID, Int32 Frequency, DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum dlBW)
        {
            // Measured and actual values come from the same calibration step and frequency. Each
            // is raised by 10*log10(RBs), and the two equal terms cancel in the difference, so the
            // result is measured minus actual. Example: measured -50 and actual -60 at 10 MHz (50,
            // +16.99) give -33.01 and -43.01, a loss of 10. An unlisted bandwidth still throws in
            // getDLRBs.
            double Loss;
            double DifferenceInMainActualVsMeasuredRssiDB;
            double MeasMainRssiDB = m_CalStore.GetActualPowerFromTable(CalStepID, Frequency, false /*Main Antenna*/);
            double ActMainRssiDB = m_CalStore.GetActualPowerFromTable(CalStepID, Frequency, true /*Actual Value*/);
            

            DLSMain.InstrumentAPITrace("Meas RSSI: " + MeasMainRssiDB + "Actual RSSI: " + ActMainRssiDB);

            Int32 RBs = getDLRBs(dlBW);
            double MeasRSTP;
            double ActRSTP;

            MeasRSTP = MeasMainRssiDB + 10 * Math.Log10(RBs);
            ActRSTP = ActMainRssiDB + 10 * Math.Log10(RBs);

            DLSMain.InstrumentAPITrace("Meas RSTP: " + MeasRSTP + "Actual RSTP: " + ActRSTP);

            DifferenceInMainActualVsMeasuredRssiDB = MeasRSTP - ActRSTP;

            Loss = DifferenceInMainActualVsMeasuredRssiDB;

            return Loss;
        }



        /// <summary>
        /// Returns the path loss using a serach through the Calibration file - Definition 2
        /// </summary>
        /// <param name="CalStepID">CalibrationStep number in the Calibration file</param>
        /// <param name="Frequency">Frequency</param>
        /// <returns>Path loss</returns>
        public double LookupLTELoss(int CellNum, Int32 Frequency, bool IsDiversity, DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum dlBW)
        {
            double Loss = 0;
            double ueInstertionLoss = 0;

            // The path is read from DLSMain's SelectedPlaform cast to C8100_QSeries, not from this
            // instance. The explicit cast throws InvalidCastException if another platform type is
            // selected.
            TCUPathConfigEnum path = ((C8100_QSeries)m_DLSRef.SelectedPlaform).TCUPath;
            // Step 41 (WTS1_A_P24_P10) is the default and is used for every path except
            // SR8078_LTE_DEDICATED_MODE, which uses 43 (WTS1_A_P25_P11).
            SR8078CaibrationStepEnum CalibrationStep = SR8078CaibrationStepEnum.WTS1_A_P24_P10;

            if (path == TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE)
                CalibrationStep = SR8078CaibrationStepEnum.WTS1_A_P24_P10;
            else if (path == TCUPathConfigEnum.SR8078_LTE_DEDICATED_MODE)
                CalibrationStep = SR8078CaibrationStepEnum.WTS1_A_P25_P11;


            DLSMain.InstrumentAPITrace("WTS-LTE:GetLossFromTable", CellNum, CalibrationStep, Frequency);
            Loss = GetLossFromTable((Int32)CalibrationStep, Frequency, dlBW);
            DLSMain.InstrumentAPITrace("Path Loss found to be " + Loss);

            // The UE insertion loss, also taken from SelectedPlaform, is subtracted from the table
            // loss. Example: a table loss of 10 and an insertion loss of 1.5 give 8.5.
            ueInstertionLoss = (-(((C8100_QSeries)m_DLSRef.SelectedPlaform).UEInsertionLoss));
            Loss = Loss + ueInstertionLoss;
            DLSMain.InstrumentAPITrace("UE Insertion Loss: " + ueInstertionLoss + " Total Loss: " + Loss);

            return Loss;
        }

        /*Old API*/
        public double LookupLTELoss(Int32 Frequency, bool IsDiversity, DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum dlBW)
        {
            // Keeps the older signature working by passing CellNum 0 to the newer overload.
            return this.LookupLTELoss(0, Frequency, IsDiversity, dlBW);

        }

	    #region member class

        /// <summary>
        /// Holds presence flags per AvailableInstrumentEnum member. Its setter also creates or
        /// removes the matching instrument objects in the owning platform.
        /// </summary>
        [Serializable()]
        public class CAvailableInstruments : CAvailableInstrumentsBase
        {
            /// <summary>
            /// [NonSerialized] leaves this null after deserialization, and the indexer setter calls
            /// into the platform through it.
            /// </summary>
            [NonSerialized]
            private readonly C8100_QSeries m_platformRef = null;
            /// <summary>
            /// The base class receives the flag-array size, and the platform reference lets the
            /// indexer add and remove instrument objects.
            /// </summary>
            public CAvailableInstruments(Int32 size, C8100_QSeries PlatformRef)
                : base(size)
            {
                m_platformRef = PlatformRef;
            }

            /// <summary>
            /// Sets if the instrument is present onthe platform
            /// </summary>
            /// <param name="Instrument"></param>
            public override Boolean this[AvailableInstrumentEnum Instrument]
            {
                get
                {
                    // Reads the flag array only. The result reflects what was last set, not
                    // whether an object exists in the platform's table.
                    Boolean retval = m_IsPresentArray[(Int32)Instrument];
                    return retval;
                }
                set
                {

                    // The flag is stored before the platform call, so it stays set even if
                    // enabling throws. WTS122_1 has no disable branch: setting it to false clears
                    // the flag but keeps the WTS object. Setting SR8078 to false goes through
                    // DisableTCU, which also resets the path to STANDALONE_MODE. Members without a
                    // case change only the flag.
                    m_IsPresentArray[(Int32)Instrument] = value;
                    DLSLogging.Trace("Instrument ", Instrument, "Presence:", value);
                    DLSMain.InstrumentAPITrace("Instrument : " + Instrument + " Presence : " + value);
                    switch (Instrument)
                    {
                        case AvailableInstrumentEnum.WTS122_1:
                            if (value == true)
                                m_platformRef.EnableWTS_1();
                            break;
                        case AvailableInstrumentEnum.SR3452_1:
                            if (value == true)
                                m_platformRef.Enable34521XEVDOInstruments();
                            else
                                m_platformRef.Disable34521XEVDOInstruments();
                            break;
                        case AvailableInstrumentEnum.SR3420:
                            if (value == true)
                                m_platformRef.Enable3420Instruments();
                            else
                                m_platformRef.Disable3420Instruments();
                            break;
                        case AvailableInstrumentEnum.SR8078:
                            if (value == true) m_platformRef.EnableTCU(TCUModeEnum.TCU_8078_PRESENT);
                            else m_platformRef.DisableTCU(DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU);
                            break;
                        default:
                            break;
                    }
                }
            }
            /// <summary>
            /// Ensures that the networkConfiguration is valid for the instruments connected
            /// </summary>
            /// <param name="networkConfiguration">The network configuration</param>
            /// <returns>True/false if connection is in valid state</returns>
            internal Boolean ValidateInstruments(NetworkConfigurationEnum networkConfiguration)
            {
                // Returns true for every configuration, including NetworkConfig_None.
                if(networkConfiguration == NetworkConfigurationEnum.NetworkConfig_None)
                    return true;
                
                return true;
            }

        }
        #endregion
        #region TCU Auto Calibration: Enumerations
        /// <summary>
        /// Values are the calibration step numbers passed to GetLossFromTable as CalStepID.
        /// LookupLTELoss uses 41 and 43.
        /// </summary>
        public enum SR8078CaibrationStepEnum
        {
            //RF connection from the UTS-1 to SR8078
            WTS1_A_P24_P10 = 41,

            //RF connection from the UTS-1 to SR8078 - CRF Path
            WTS1_A_P24_P12 = 42,

            //RF connection from the UTS-1 to SR8078
            WTS1_A_P25_P11 = 43,

            //RF connection from the UTS-1 to SR8078 - CRF Path
            WTS1_A_P25_P13 = 44,
        };
        #endregion
    }

}
