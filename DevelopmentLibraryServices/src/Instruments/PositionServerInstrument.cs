using System;

namespace DevelopmentLibraryServices.Instruments
{
    /// <summary>
    /// Summary description for PositioningEngine.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class PositionServerInstrument : BaseInstrument
    {
        #region Enums

        /// <summary>
        /// Position Engine Method Type enum for SR3431 SureFix Position Engine
        /// </summary>
        public enum MethodTypesEnum
        {
            /// <summary>
            /// Numeric values are part of the contract with derived instrument classes; keep them
            /// when adding members.
            /// </summary>
            MS_Based = 0, //position calculated by the SR3431 instrument
            MS_Assisted = 1,//position calculated by the target device using data from GPS Emulator
            StandAlone = 2,//position calculated by the target device using GPS Emulator radio frequency signals without SR3431 assistance
            MS_BasedPref = 3,//If this method type is used, and the GPS satellites are visible to the target device, the target device will perform autonomous GPS calculations and use the resulting position estimate.If the GPS satellites are not visible to the target device, the SR3431 instrument will calculate the position of the target device using its GPS simulator outputs as if MS-Based was selected.
            MS_AssistedPref = 4,//If this method type is used, and the GPS satellites are visible to the target device, the target device will perform GPS calculations using SURF IV navigation processes and the resulting position estimate.If the GPS satellites are not visible to the target device, the SR3431 instrument will calculate the position of the target device using its GPS simulator outputs as if MSAssisted was selected.
            eCID = 5,
            NoPosition = 6,
            GNSS_SET_Assisted = 7, // Network-based position calculation assisted by the target device. PDE will perform the position calculation using the data provided by the target device
            GNSS_SET_Based = 8,// Network-based position calculation. PDE will perform the position calculation using the SET GNSS Pseudo Range Measurement data
            CellID = 9,// PDE will perform the position calculation using serving Cell ID data.
        }

        /// <summary>
        /// Connection states of SR3431 instrument
        /// </summary>
        public enum ConnectionStatesEnum
        {
            Disconnected = 0,
            Connecting = 1,
            Connected = 2,
        }

        public enum GPSScenarioTypes
        {
            TS_3GPP_Scenario1,
            TS_3GPP_Scenario2,
            TS_3GPP_Scenario3,
            Tokyo_Scenario,
            Custom,
            Min_Perform,
        }

        /// <summary>
        /// This enum defines various sensor protocols for defining the BS Almanac list for AD validations
        /// </summary>
        public enum SensorProtocolsEnum
        {
            LS_GS = 0,
            Loc8 = 1,
            gpsOne = 2,
            MMGPS = 3,
            GSM = 4,
            /// <summary>
            /// Values jump from 4 to 8; 5 to 7 are unassigned.
            /// </summary>
            WCDMA = 8,
        }
        // the Air interface
        public enum AirInterfaceEnum
        {
            SMLCGSM = 1,
            SMLCWCDMA = 2,
            SMLCLTE = 3,
            WIFIPROTOCOL = 4,
            CELLULARPROTOCOL = 5,
            CUSTOM = 6,
        }

        // Assistance data delivery configuration
        public enum AmountOfReportingRRCEnum
        {
            /// <summary>
            /// Each member is the power-of-two reporting amount in its name, indexed from 0; ra16
            /// is 4, raInfinity is 7.
            /// </summary>
            ra1 = 0,
            ra2 = 1,
            ra4 = 2,
            ra8 = 3,
            ra16 = 4,
            ra32 = 5,
            ra64 = 6,
            raInfinity = 7,
        }

        // WCDMA Positioning Method Type IE
        public enum PositioningMethodEnum
        {
            OTDOA = 0,
            GPS = 1,
            OTDOAOrGPS = 2,
            CellID = 3,
            GPSAndGLONASS = 4,
            GLONASS = 5,
            ECELLID = 6,
            GPSAndBDS = 7,
            GPSPlusOTDOA = 8,
        }
        #endregion

        // This is the reference to DLS object..
        [NonSerialized]
        private DLSMain DLSRef;

        /// <summary>
        /// Derived classes keep this state; this base class never changes it, so it reads
        /// Disconnected unless a subclass sets it.
        /// </summary>
        protected ConnectionStatesEnum m_ConnectionState;

        protected MethodTypesEnum m_PositionEngineMethod;

        protected string m_SMLCIPAddress;
        protected int m_PSNetworkLatency;
        protected int m_PSHorAccuracy;
        protected int m_PSVerAccuracy;
        protected double m_BTSLatitude;
        protected double m_BTSLongitude;
        protected double m_BTSAltitude;

        protected string m_SMLCConfigurationFile;
        protected GPSScenarioTypes m_GPSScenarioType;
        /// <summary>
        /// Exposed read-only; set only by subclasses.
        /// </summary>
        protected object m_MiroriaSMLCEmulator;

        #region constructors
        /// <summary>
        /// constructor takes instance from DLS Main class
        /// </summary>
        /// <param name="DLSRef"></param>
        public PositionServerInstrument(DLSMain DLSRef)
        {
            this.DLSRef = DLSRef;
        }

        /// <summary>
        /// Leaves DLSRef null; for subclasses or callers that do not need the DLS object.
        /// </summary>
        public PositionServerInstrument()
        {
        }
        #endregion

        #region properties
        /// <summary>
        /// Get/Set Position Engine Method 
        /// </summary>
        public virtual MethodTypesEnum PositionEngineMethod
        {
            get { return m_PositionEngineMethod; }
            set { m_PositionEngineMethod = value; }
        }

        public virtual ConnectionStatesEnum ConnectionState
        {
            get { return m_ConnectionState; }
        }


        public virtual string SMLCIPAddress
        {
            get { return m_SMLCIPAddress; }
        }

        public virtual int PSHorAccuracy
        {
            get { return m_PSHorAccuracy; }
            set { m_PSHorAccuracy = value; }
        }

        public virtual int PSVerAccuracy
        {
            get { return m_PSVerAccuracy; }
            set { m_PSVerAccuracy = value; }
        }

        public virtual int PSNetworkLatency
        {
            get { return m_PSNetworkLatency; }
            set { m_PSNetworkLatency = value; }
        }

        public virtual double BTSLatitude
        {
            get { return m_BTSLatitude; }
            set { m_BTSLatitude = value; }
        }

        public virtual double BTSLongitude
        {
            get { return m_BTSLongitude; }
            set { m_BTSLongitude = value; }
        }

        public virtual double BTSAltitude
        {
            get { return m_BTSAltitude; }
            set { m_BTSAltitude = value; }
        }

        /// <summary>
        /// Property to set SMLC configuration file
        /// </summary>
        public virtual string SMLCConfigurationFile
        {
            get { return m_SMLCConfigurationFile; }
            set { m_SMLCConfigurationFile = value; }
        }

        //Fix Demo Enhancements -1. GPS Scenario selection..
        public virtual GPSScenarioTypes GPSScenarioType
        {
            get { return m_GPSScenarioType; }
            set { m_GPSScenarioType = value; }
        }

        public virtual object MiroriaSMLCEmulator
        {
            get { return m_MiroriaSMLCEmulator; }
        }

        #endregion


        /// <summary>
        /// Every method from here down is a no-op or returns 0 in this base class; derived
        /// instrument classes override the ones their hardware supports, so calling one on the base
        /// type silently does nothing.
        /// </summary>
        public virtual void SetSMLCProtocol(AirInterfaceEnum airinterface)
        {

        }

        /// <summary>
        /// Methods associated with SR5378 SMLC emulator interface
        /// </summary>
        public virtual void  InitializeStateMachine()
        {

        }

        public virtual void  SetResponseTime(int responsetime)
        {

        }
        public virtual void  SetMethodType()
        {

        }
        public virtual void  LoadSSEConfigFile()
        {

        }
        /// <summary>
        /// Returns 0 unless overridden; 0 is also a real value of some enums here, so callers
        /// cannot tell an unsupported call from a real result.
        /// </summary>
        public virtual int  GetShapeType()
        {
            int methodtype = 0;

            return (methodtype);
        }
        public virtual void  SetNetworkLatency()
        {

        }

        public virtual void  SetSoftwareLatency(double softlatency)
        {

        }

        public virtual void  StartSMLC()
        {
        }

        public virtual void  StopSMLC()
        {
        }

        public virtual void  SetRefReceiverAntennaPosition()
        {

        }

        public virtual void  SetAccuracy()
        {

        }
        public virtual void  SetVerAccuracy()
        {
        }
        public virtual void  SetAdditionalInfoBit(int additionalbit)
        {

        }

        public virtual void  SetAmountOfPeriodicReportingRRC(AmountOfReportingRRCEnum amtofrrc)
        {

        }

        public virtual void  SetAdditionalResponseTime(double additionaltime)
        {

        }

        public virtual void SetPositioningMethod(PositioningMethodEnum method)
        {

        }


        public virtual void  SetDataTransRate(long srbrate)
        {

        }

        public virtual void  SetPseudoRandomSeedValue(double seedvalue)
        {

        }

        public virtual void  SetFineTimePseudoRandomSeedValue(double seedvalue)
        {

        }

        public virtual int  GetCoarseTimeOffsetInMs()
        {
            int coarseoffset = 0;
            return (coarseoffset);
        }

        public virtual void  SetPrimaryScramblingCode(int value)
        {

        }

        // SureFix version 10.07
        public virtual int GetRRLPReleaseVersion()
        {
            // 0 means no version reported by this base class.
            return 0;
        }

        public virtual int GetRRCReleaseVersion()
        {
            return 0;
        }

        public virtual int GetLPPReleaseVersion()
        {
            return 0;
        }

        public virtual void AddBSAlmanac(SensorProtocolsEnum protocol, string MCC, string MNC,
            int LAC, int CI, int antHEPE, int maxAntRange, byte MARRefPwrLevel)
        {
        }

        public virtual void SetBCCHCarrier(int carrier)
        {
        }

        public virtual void SetBSIC(int bsic)
        {
        }

        public virtual void SyncSMLC(int GPSTow)
        {
        }

        public virtual void SetGPSReferenceTimeInChips(long GPSTiming)
        {
        }

        public virtual void SetSFNReferenceFrame(int StartFramenumber)
        {
        }

        public virtual void SetImprovedRefTimeAccuracy(bool isImprovedRefTime)
        {
        }

        public virtual void SetIsHLTSClient(bool isHLTSClient)
        {
        }
    }
}
