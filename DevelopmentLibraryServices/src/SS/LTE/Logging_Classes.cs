using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>This class encapsulates the LTE LogStatsCounters object. This provides access to the various counters present in LTE.
    /// \nThe name used for the instance in Configuration Sequencing is Config[Counters]
    /// \n
    /// \nSee \ref LTE_LogStatsCounters for more information about Logging.
    /// </summary>
    [Serializable()]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class LogStatsCounters : BaseLoggingStep, IQueryStep
    {
        /// <summary>
        /// Class for holding RLC statistics
        /// </summary>
        public class RLCStats
        {
            /// <summary>ID</summary>
            public uint ID;
            /// <summary>DL_ControlHeaderBytes_sent</summary>
            public uint DL_ControlHeaderBytes_sent;
            /// <summary>DL_NACKs_sent</summary>
            public uint DL_NACKs_sent;
            /// <summary>DL_NEW_DATA_PDUs_sent</summary>
            public uint DL_NEW_DATA_PDUs_sent;
            /// <summary>DL_PayloadBytes_sent</summary>
            public uint DL_PayloadBytes_sent;
            /// <summary>DL_RETX_PDUs_sent</summary>
            public uint DL_RETX_PDUs_sent;
            /// <summary>DL_SDUs_dropped</summary>
            public uint DL_SDUs_dropped;
            /// <summary>DL_SDUs_sent</summary>
            public uint DL_SDUs_sent;
            /// <summary>DL_STATUS_PDUs_sent</summary>
            public uint DL_STATUS_PDUs_sent;
            /// <summary>UL_ControlHeaderBytes_received</summary>
            public uint UL_ControlHeaderBytes_received;
            /// <summary>UL_DATA_PDUs_discarded</summary>
            public uint UL_DATA_PDUs_discarded;
            /// <summary>UL_DATA_PDUs_outOfWindow</summary>
            public uint UL_DATA_PDUs_outOfWindow;
            /// <summary>UL_DATA_PDUs_received</summary>
            public uint UL_DATA_PDUs_received;
            /// <summary>UL_NACKs_received</summary>
            public uint UL_NACKs_received;
            /// <summary>UL_PayloadBytes_received</summary>
            public uint UL_PayloadBytes_received;
            /// <summary>UL_SDUs_received</summary>
            public uint UL_SDUs_received;
            /// <summary>UL_STATUS_PDUs_received</summary>
            public uint UL_STATUS_PDUs_received;
        };

        /// <summary>
        /// Reference to the LTE object. Done to propagate DLS functions to LTE via the protocol instrument api
        /// </summary>
        [NonSerialized()]
        internal LTE LTERef;
        /// <summary>
        /// Flag to denote if all return values from the instrument are valid.
        /// </summary>
        private bool m_Passed = false;
        /// <summary>
        /// ACKs received by MAC from RN for HARQ
        /// </summary>
        private uint m_HARQ_ACKs_reportedByRN = 0;
        /// <summary>
        /// ACKs received by MAC from UE for HARQ
        /// </summary>
        private uint m_HARQ_ACKs_reportedByUE = 0;
        /// <summary>
        /// NACKs received by MAC from RN for HARQ
        /// </summary>
        private uint m_HARQ_NACKs_reportedByRN = 0;
        /// <summary>
        /// NACKs received by MAC from UE for HARQ
        /// </summary>
        private uint m_HARQ_NACKs_reportedByUE = 0;
        /// <summary>
        /// MAC Unexpected Retransmissions
        /// </summary>
        private uint m_MACUnexpRetransmissions = 0;
        /// <summary>
        /// MAC HARQRetransmissions Sent by UE
        /// </summary>
        private uint m_HARQ_RetransSentByUE = 0;
        /// <summary>
        /// MAC HARQRetransmissions Sent by RN
        /// </summary>
        private uint m_HARQ_RetransSentByRN = 0;
        /// <summary>
        /// MAC MeasuremenrInterval
        /// </summary>
        private long m_MeasurementInterval = -1;
        /// <summary>
        /// ResetTime in Milliseconds
        /// </summary>
        private string m_ResetTime = null;
        /// <summary>
        /// Query Time in milliseconds
        /// </summary>
        private string m_QueryTime = null;
        /// <summary>
        /// Number of SRBs
        /// </summary>
        private int m_SRBCount = -1;
        /// <summary>
        /// Number of DRBs
        /// </summary>
        private int m_DRBCount = -1;
        /// <summary>
        /// RLC SRB Stats Array
        /// </summary>
        private RLCStats[] m_RLCSRBStats = null;
        /// <summary>
        /// RLC DRB Stats Array
        /// </summary>
        private RLCStats[] m_RLCDRBStats = null;

        /// <summary>
        /// Indicates the status on Logging
        /// </summary>
        private loggingState m_loggingstate;

        /// <summary>
        /// Flag to indicate success/failure
        /// </summary>
        public bool Error
        {
            get
            {
                // Error is true until a Query completes every read. InitializeVars clears m_Passed
                // again.
                if (this.m_Passed == true)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>Timestamp as string (Not applicable)</summary>
        public string TimeStampAsString
        {
            get
            {
                // These members throw instead of returning a value. Callers that enumerate
                // properties, such as a property grid, must expect DLSException.
                throw new DLSException("not supported");
            }
        }

        /// <summary>Timestamp as DateTime (Not applicable)</summary>
        public DateTime TimeStamp
        {
            get
            {
                throw new DLSException("not supported");
            }
        }

        /// <summary>
        /// Time when query was issued
        /// </summary>
        public string QueryTime
        {
            get
            {
                return this.m_QueryTime;
            }
            set
            {
                this.m_QueryTime = value;
            }
        }

        /// <summary>
        /// Time when reset was issued.
        /// </summary>
        public string ResetTime
        {
            get
            {
                return this.m_ResetTime;
            }
            set
            {
                this.m_ResetTime = value;
            }
        }

        /// <summary>
        /// File path with file name where the logging information will be stored
        /// </summary>
        public string FilePath
        {
            get
            {
                return this.m_FilePath;
            }
            set
            {
                this.m_FilePath = value;
            }
        }

        /// <summary>
        /// ACKs received by MAC from RN for HARQ
        /// </summary>
        public uint HARQ_ACKs_reportedByRN
        {
            get
            {
                return this.m_HARQ_ACKs_reportedByRN;
            }
        }

        /// <summary>
        /// ACKs received by MAC from UE for HARQ
        /// </summary>
        public uint HARQ_ACKs_reportedByUE
        {
            get
            {
                return this.m_HARQ_ACKs_reportedByUE;
            }
        }

        /// <summary>
        /// NACKs received by MAC from RN for HARQ
        /// </summary>
        public uint HARQ_NACKs_reportedByRN
        {
            get
            {
                return this.m_HARQ_NACKs_reportedByRN;
            }
        }

        /// <summary>
        /// NACKs received by MAC from UE for HARQ
        /// </summary>
        public uint HARQ_NACKs_reportedByUE
        {
            get
            {
                return this.m_HARQ_NACKs_reportedByUE;
            }
        }

        /// <summary>
        /// MAC Unexpected Retransmissions
        /// </summary>
        public uint HARQ_UnexpectedRetransmissions
        {
            get
            {
                return this.m_MACUnexpRetransmissions;
            }
        }


        /// <summary>
        /// MAC HARQ Retransmissions sent by the UE
        /// </summary>
        public uint HARQ_RetransmissionsSentByUE
        {
            get
            {
                return this.m_HARQ_RetransSentByUE;
            }
        }


        /// <summary>
        /// MAC HARQ Retransmissions sent by the RN
        /// </summary>
        public uint HARQ_RetransmissionsSentByRN
        {
            get
            {
                return this.m_HARQ_RetransSentByRN;
            }
        }

        /// <summary>
        /// Number of DRBs
        /// </summary>
        public int DRBCount
        {
            get
            {
                return this.m_DRBCount;
            }
        }

        /// <summary>
        /// Number of SRBs
        /// </summary>
        public int SRBCount
        {
            get
            {
                return this.m_SRBCount;
            }
        }


        /// <summary>
        /// RLC SRB Stats Array
        /// </summary>
        public RLCStats[] RLCSRBStats
        {
            get
            {
                return this.m_RLCSRBStats;
            }
        }

        /// <summary>
        /// RLC DRB Stats Array
        /// </summary>
        public RLCStats[] RLCDRBStats
        {
            get
            {
                return this.m_RLCDRBStats;
            }
        }

        /// <summary>Constructor</summary>
        /// <param name="instance">LTE object instance</param>
        public LogStatsCounters(LTE instance)
        {
            this.LTERef = instance;
            this.InitializeVars();
        }

        /// <summary>
        /// Enums for logging levels.
        /// \nLoggingLevel_PHYandMAC : Log all the PSS, SSS, PBCH and PDCCH Contents and MAC PDU Contents
        /// \nLoggingLevel_RLC : Log Layer 2 statistics
        /// </summary>
        public enum LoggingLevelEnum
        {
            /// <summary>LoggingLevel_PHYandMAC</summary>
            LoggingLevel_PHYandMAC = 1,
            /// <summary>LoggingLevel_RLC</summary>
            LoggingLevel_RLC = 2
        };

        /// <summary>
        /// Enum to decide on starting and stopping logging
        /// </summary>
        public enum loggingState
        {
            /// <summary>Start Logging</summary>
            StartLogging = 0,
            /// <summary>Stop Logging</summary>
            StopLogging
        }

        /// <summary>
        /// Selection to start or stop logging
        /// </summary>
        [Category("Logging Parameters")]
        [Browsable(true)]
        public loggingState LoggingState
        {
            get
            {
                // Only StartLogging consults this value. It decides whether that call starts or
                // stops the log.
                return this.m_loggingstate; ;
            }
            set
            {
                this.m_loggingstate = value;
            }
        }

        /// <summary>
        /// Initializes the default values for LogStatsCounters object
        /// </summary>
        protected override void InitializeVars()
        {
            this.m_Passed = false;
            this.m_HARQ_ACKs_reportedByRN = 0;
            this.m_HARQ_ACKs_reportedByUE = 0;
            this.m_HARQ_NACKs_reportedByRN = 0;
            this.m_HARQ_NACKs_reportedByUE = 0;
            this.m_HARQ_RetransSentByRN = 0;
            this.m_HARQ_RetransSentByUE = 0;
            this.m_MACUnexpRetransmissions = 0;
            // -1 marks counts that have not been queried. The RLC arrays stay null until Query
            // succeeds.
            this.m_DRBCount = -1;
            this.m_SRBCount = -1;
            this.m_MeasurementInterval = -1;
            this.m_ResetTime = null;
            this.m_QueryTime = null;
            this.m_RLCDRBStats = null;
            this.m_RLCSRBStats = null;
            // The default state is StartLogging, so calling StartLogging without setting a state
            // starts logging.
            this.m_loggingstate = loggingState.StartLogging;

            // This is set to "Default Result Folder" so that the values are never empty as we are permitting an empty string to be typed in this field
            this.m_FilePath = "Default Result Folder";
        }

        /// <summary>Starts or stops the MAC logging depending on LoggingState.
        /// \nWhen starting, the log is written to FilePath; if FilePath is "Default Result Folder", the file
        /// "CQI Stats\DataTransfer1.csv" in the test case folder is used.
        /// </summary>
        /// <returns>Operation DLSResultEnum</returns>
        public override DLSResultEnum StartLogging()
        {
            DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;

            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess l_Instrument = ((DevelopmentLibraryServices.Instruments.CeAirAccess)(this.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]));
                eAirAccess.API.eAirAccessAPI l_eAAObj = l_Instrument.m_eAAObj;

                DLSLogging.Trace("Executing LogStatsCounters.Startlogging() : Logging State = " + m_loggingstate.ToString());

                // In the StopLogging state this entry point delegates to StopLogging, so one call
                // serves both directions.
                if (this.m_loggingstate == loggingState.StartLogging)
                {
                    // This trace records FilePath before the default sentinel is resolved.
                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[0].MAC_Log.StartLogging", 0, this.m_FilePath);
                    // The comparison is exact and case-sensitive. The resolved path is written
                    // back into FilePath, so later calls use it instead of the sentinel. For
                    // example, a TestCaseFolder of C:\Run gives C:\Run\CQI
                    // Stats\DataTransfer1.csv.
                    if (this.m_FilePath == "Default Result Folder")
                    {
                        this.m_FilePath = this.LTERef.DLSRef.TestCaseFolder + "\\CQI Stats\\DataTransfer1.csv";
                        DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[0].MAC_Log.StartLogging", this.m_FilePath);
                    }
                    // Logging always targets eNodeB[0], whatever eNodeB the caller has in mind.
                    l_eAAObj.LTE.eNodeB[0].MAC_Log.StartLogging(0, this.m_FilePath);                       
                }
                else
                {
                    StopLogging();
                }   
                DLSResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception Excep)
            {
                // Exceptions from the instrument lookup, the cast or the start call are all
                // rethrown as DLSException, so callers see an exception rather than DLS_ERROR.
                throw new DLSException(Excep);
            }
            return DLSResult;
        }

        /// <summary>The settings are committed to the instrument</summary>
        /// <param name="FilePath">File path where the logging information will be stored.
        /// </param>
        /// <returns>Operation DLSResultEnum</returns>
        public DLSResultEnum StartLogging(string FilePath)
        {
            // FilePath is set first so that the default-folder check in StartLogging applies to
            // the new value. Passing "Default Result Folder" still selects the test case folder.
            this.FilePath = FilePath;
            return StartLogging();
        }

        /// <summary>Interface to stop the MAC logging.</summary>
        /// <returns>Operation DLSResultEnum</returns>
        public override DLSResultEnum StopLogging()
        {
            DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;

            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess l_Instrument = ((DevelopmentLibraryServices.Instruments.CeAirAccess)(this.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]));
                eAirAccess.API.eAirAccessAPI l_eAAObj = l_Instrument.m_eAAObj;

                DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[0].MAC_Log.StopLogging");
                l_eAAObj.LTE.eNodeB[0].MAC_Log.StopLogging();

                DLSResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception Excep)
            {
                throw new DLSException(Excep);
            }
            return DLSResult;
        }

        /// <summary>Interface to start the counters.</summary>
        /// <param name="Mask">Mask to select different layer2 statistics counters.
        /// </param>
        /// <returns>Operation DLSResultEnum</returns>
        public DLSResultEnum StartCounters(UInt32 Mask)
        {
            DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;

            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess l_Instrument = ((DevelopmentLibraryServices.Instruments.CeAirAccess)(this.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]));
                eAirAccess.API.eAirAccessAPI l_eAAObj = l_Instrument.m_eAAObj;

                DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[0].StartCounters", Mask);
                // Mask is passed through unchanged. The counters started are only those on
                // eNodeB[0].
                l_eAAObj.LTE.eNodeB[0].Stats.StartCounters(Mask);

                DLSResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception Excep)
            {
                throw new DLSException(Excep);
            }
            return DLSResult;
        }

        /// <summary>Interface to stop the counters.</summary>
        /// <returns>Operation DLSResultEnum</returns>
        public DLSResultEnum StopCounters()
        {
            DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;

            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess l_Instrument = ((DevelopmentLibraryServices.Instruments.CeAirAccess)(this.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]));
                eAirAccess.API.eAirAccessAPI l_eAAObj = l_Instrument.m_eAAObj;

                DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[0].StopCounters");
                l_eAAObj.LTE.eNodeB[0].Stats.StopCounters();

                DLSResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception Excep)
            {
                throw new DLSException(Excep);
            }
            return DLSResult;
        }

        /// <summary>Interface to reset the counters.</summary>
        /// <returns>Operation DLSResultEnum</returns>
        public DLSResultEnum ResetCounters()
        {
            DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;

            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess l_Instrument = ((DevelopmentLibraryServices.Instruments.CeAirAccess)(this.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]));
                eAirAccess.API.eAirAccessAPI l_eAAObj = l_Instrument.m_eAAObj;

                DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[0].Stats.Reset()");
                // Resetting affects only eNodeB[0]. The values cached in this object keep their
                // last queried contents until Query runs again.
                l_eAAObj.LTE.eNodeB[0].Stats.Reset();

                DLSResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception Excep)
            {
                throw new DLSException(Excep);
            }
            return DLSResult;
        }

        /// <summary>Interface to get the counters.</summary>
        /// <returns>Operation DLSResultEnum</returns>
        public DLSResultEnum Query()
        {
            DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;

            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess l_Instrument = ((DevelopmentLibraryServices.Instruments.CeAirAccess)(this.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]));
                eAirAccess.API.eAirAccessAPI l_eAAObj = l_Instrument.m_eAAObj;

                DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[0].Stats.Query");
                // The instrument Query call comes before the reads below, so they report the
                // values gathered by this call.
                l_eAAObj.LTE.eNodeB[0].Stats.Query();

                DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[0].Stats.HARQ_ACKs_reportedByRN");
                this.m_HARQ_ACKs_reportedByRN = l_eAAObj.LTE.eNodeB[0].Stats.MAC.HARQ_ACKs_reportedByRN;

                DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[0].Stats.MAC.HARQ_ACKs_reportedByUE");
                this.m_HARQ_ACKs_reportedByUE = l_eAAObj.LTE.eNodeB[0].Stats.MAC.HARQ_ACKs_reportedByUE;
                
                DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[0].Stats.MAC.HARQ_NACKs_reportedByRN");
                this.m_HARQ_NACKs_reportedByRN = l_eAAObj.LTE.eNodeB[0].Stats.MAC.HARQ_NACKs_reportedByRN;
                
                DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[0].Stats.MAC.HARQ_NACKs_reportedByUE");
                this.m_HARQ_NACKs_reportedByUE = l_eAAObj.LTE.eNodeB[0].Stats.MAC.HARQ_NACKs_reportedByUE;

                // These three reads are not traced, unlike the reads around them.
                this.m_MACUnexpRetransmissions = l_eAAObj.LTE.eNodeB[0].Stats.MAC.UnexpectedRetransmissions_sentByUE;

                this.m_HARQ_RetransSentByUE = l_eAAObj.LTE.eNodeB[0].Stats.MAC.HARQ_retransmissions_sentByUE;
                this.m_HARQ_RetransSentByRN = l_eAAObj.LTE.eNodeB[0].Stats.MAC.HARQ_retransmissions_sentByRN;

                DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[0].Stats.MeasurementInterval");
                // m_MeasurementInterval is stored, but this class exposes no property for it.
                this.m_MeasurementInterval = l_eAAObj.LTE.eNodeB[0].Stats.MeasurementInterval;

                DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[0].Stats.QueryTime");
                this.m_QueryTime = l_eAAObj.LTE.eNodeB[0].Stats.QueryTime;

                DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[0].Stats.ResetTime");
                this.m_ResetTime = l_eAAObj.LTE.eNodeB[0].Stats.ResetTime;

                DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[0].Stats.RLC.SRB.Count");
                this.m_SRBCount = l_eAAObj.LTE.eNodeB[0].Stats.RLC.SRB.Count;

                // Each Query builds a new array. An array returned earlier by RLCSRBStats keeps
                // its old values. A count of 0 yields an empty array, and a negative count throws
                // OverflowException, which is wrapped below.
                this.m_RLCSRBStats = null;
                // The array length equals the reported count. With SRB.Count 2 there are entries 0
                // and 1, each read from SRB[iIndex].
                this.m_RLCSRBStats = new RLCStats[this.m_SRBCount];
                for (int iIndex = 0; iIndex < this.m_SRBCount; iIndex++)
                {
                    this.m_RLCSRBStats[iIndex] = new RLCStats();
                    this.m_RLCSRBStats[iIndex].DL_ControlHeaderBytes_sent = l_eAAObj.LTE.eNodeB[0].Stats.RLC.SRB[iIndex].DL_ControlHeaderBytes_sent;
                    this.m_RLCSRBStats[iIndex].DL_NACKs_sent = l_eAAObj.LTE.eNodeB[0].Stats.RLC.SRB[iIndex].DL_NACKs_sent;
                    this.m_RLCSRBStats[iIndex].DL_NEW_DATA_PDUs_sent = l_eAAObj.LTE.eNodeB[0].Stats.RLC.SRB[iIndex].DL_NEW_DATA_PDUs_sent;
                    this.m_RLCSRBStats[iIndex].DL_PayloadBytes_sent = l_eAAObj.LTE.eNodeB[0].Stats.RLC.SRB[iIndex].DL_PayloadBytes_sent;
                    this.m_RLCSRBStats[iIndex].DL_RETX_PDUs_sent = l_eAAObj.LTE.eNodeB[0].Stats.RLC.SRB[iIndex].DL_RETX_PDUs_sent;
                    this.m_RLCSRBStats[iIndex].DL_SDUs_dropped = l_eAAObj.LTE.eNodeB[0].Stats.RLC.SRB[iIndex].DL_SDUs_dropped;
                    this.m_RLCSRBStats[iIndex].DL_SDUs_sent = l_eAAObj.LTE.eNodeB[0].Stats.RLC.SRB[iIndex].DL_SDUs_sent;
                    DLSLogging.Trace(new object [] { "DL SDU Sent value rec'd by Query : m_RLCSRBStats[" + iIndex.ToString() + "].DL_SDUs_sent : " + this.m_RLCSRBStats[iIndex].DL_SDUs_sent });
                    this.m_RLCSRBStats[iIndex].DL_STATUS_PDUs_sent = l_eAAObj.LTE.eNodeB[0].Stats.RLC.SRB[iIndex].DL_STATUS_PDUs_sent;
                    // ID is read from the instrument and is not derived from iIndex.
                    this.m_RLCSRBStats[iIndex].ID = l_eAAObj.LTE.eNodeB[0].Stats.RLC.SRB[iIndex].ID;
                    this.m_RLCSRBStats[iIndex].UL_ControlHeaderBytes_received = l_eAAObj.LTE.eNodeB[0].Stats.RLC.SRB[iIndex].UL_ControlHeaderBytes_received;
                    this.m_RLCSRBStats[iIndex].UL_DATA_PDUs_discarded = l_eAAObj.LTE.eNodeB[0].Stats.RLC.SRB[iIndex].UL_DATA_PDUs_discarded;
                    this.m_RLCSRBStats[iIndex].UL_DATA_PDUs_outOfWindow = l_eAAObj.LTE.eNodeB[0].Stats.RLC.SRB[iIndex].UL_DATA_PDUs_outOfWindow;
                    this.m_RLCSRBStats[iIndex].UL_DATA_PDUs_received = l_eAAObj.LTE.eNodeB[0].Stats.RLC.SRB[iIndex].UL_DATA_PDUs_received;
                    this.m_RLCSRBStats[iIndex].UL_NACKs_received = l_eAAObj.LTE.eNodeB[0].Stats.RLC.SRB[iIndex].UL_NACKs_received;
                    this.m_RLCSRBStats[iIndex].UL_PayloadBytes_received = l_eAAObj.LTE.eNodeB[0].Stats.RLC.SRB[iIndex].UL_PayloadBytes_received;
                    this.m_RLCSRBStats[iIndex].UL_SDUs_received = l_eAAObj.LTE.eNodeB[0].Stats.RLC.SRB[iIndex].UL_SDUs_received;
                    this.m_RLCSRBStats[iIndex].UL_STATUS_PDUs_received = l_eAAObj.LTE.eNodeB[0].Stats.RLC.SRB[iIndex].UL_STATUS_PDUs_received;
                }

                DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[0].Stats.RLC.DRB.Count");
                this.m_DRBCount = l_eAAObj.LTE.eNodeB[0].Stats.RLC.DRB.Count;

                // The DRB array is rebuilt the same way as the SRB array, with the same handling
                // of zero and negative counts.
                this.m_RLCDRBStats = null;
                this.m_RLCDRBStats = new RLCStats[this.m_DRBCount];
                for (int iIndex = 0; iIndex < this.m_DRBCount; iIndex++)
                {
                    this.m_RLCDRBStats[iIndex] = new RLCStats();
                    this.m_RLCDRBStats[iIndex].DL_ControlHeaderBytes_sent = l_eAAObj.LTE.eNodeB[0].Stats.RLC.DRB[iIndex].DL_ControlHeaderBytes_sent;
                    this.m_RLCDRBStats[iIndex].DL_NACKs_sent = l_eAAObj.LTE.eNodeB[0].Stats.RLC.DRB[iIndex].DL_NACKs_sent;
                    this.m_RLCDRBStats[iIndex].DL_NEW_DATA_PDUs_sent = l_eAAObj.LTE.eNodeB[0].Stats.RLC.DRB[iIndex].DL_NEW_DATA_PDUs_sent;
                    this.m_RLCDRBStats[iIndex].DL_PayloadBytes_sent = l_eAAObj.LTE.eNodeB[0].Stats.RLC.DRB[iIndex].DL_PayloadBytes_sent;
                    this.m_RLCDRBStats[iIndex].DL_RETX_PDUs_sent = l_eAAObj.LTE.eNodeB[0].Stats.RLC.DRB[iIndex].DL_RETX_PDUs_sent;
                    this.m_RLCDRBStats[iIndex].DL_SDUs_dropped = l_eAAObj.LTE.eNodeB[0].Stats.RLC.DRB[iIndex].DL_SDUs_dropped;
                    this.m_RLCDRBStats[iIndex].DL_SDUs_sent = l_eAAObj.LTE.eNodeB[0].Stats.RLC.DRB[iIndex].DL_SDUs_sent;
                    DLSLogging.Trace("DL SDU Sent value rec'd by Query : m_RLCDRBStats[" + iIndex.ToString() + "].DL_SDUs_sent : " + this.m_RLCDRBStats[iIndex].DL_SDUs_sent);
                    this.m_RLCDRBStats[iIndex].DL_STATUS_PDUs_sent = l_eAAObj.LTE.eNodeB[0].Stats.RLC.DRB[iIndex].DL_STATUS_PDUs_sent;
                    this.m_RLCDRBStats[iIndex].ID = l_eAAObj.LTE.eNodeB[0].Stats.RLC.DRB[iIndex].ID;
                    this.m_RLCDRBStats[iIndex].UL_ControlHeaderBytes_received = l_eAAObj.LTE.eNodeB[0].Stats.RLC.DRB[iIndex].UL_ControlHeaderBytes_received;
                    this.m_RLCDRBStats[iIndex].UL_DATA_PDUs_discarded = l_eAAObj.LTE.eNodeB[0].Stats.RLC.DRB[iIndex].UL_DATA_PDUs_discarded;
                    this.m_RLCDRBStats[iIndex].UL_DATA_PDUs_outOfWindow = l_eAAObj.LTE.eNodeB[0].Stats.RLC.DRB[iIndex].UL_DATA_PDUs_outOfWindow;
                    this.m_RLCDRBStats[iIndex].UL_DATA_PDUs_received = l_eAAObj.LTE.eNodeB[0].Stats.RLC.DRB[iIndex].UL_DATA_PDUs_received;
                    this.m_RLCDRBStats[iIndex].UL_NACKs_received = l_eAAObj.LTE.eNodeB[0].Stats.RLC.DRB[iIndex].UL_NACKs_received;
                    this.m_RLCDRBStats[iIndex].UL_PayloadBytes_received = l_eAAObj.LTE.eNodeB[0].Stats.RLC.DRB[iIndex].UL_PayloadBytes_received;
                    this.m_RLCDRBStats[iIndex].UL_SDUs_received = l_eAAObj.LTE.eNodeB[0].Stats.RLC.DRB[iIndex].UL_SDUs_received;
                    this.m_RLCDRBStats[iIndex].UL_STATUS_PDUs_received = l_eAAObj.LTE.eNodeB[0].Stats.RLC.DRB[iIndex].UL_STATUS_PDUs_received;
                }

                DLSResult = DLSResultEnum.DLS_SUCCESS;
                // m_Passed is set only after every read succeeds. A failure partway leaves the
                // fields read so far updated from this query and the rest from earlier, with Error
                // unchanged.
                this.m_Passed = true;
            }
            catch (System.Exception Excep)
            {
                // Query reports failure as DLSError, while the other methods here throw
                // DLSException.
                throw new DLSError("Error in Querying for LogStatsCounters property", Excep);
            }
            return DLSResult;
        }
    }


    /// <summary>Class to extend LogStatsCounters class to support Config[Layer2Logging] in ConfigSequencing.
    /// </summary>
    [ComVisible(true)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)] //Want configure sequencing panel to show this class
    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class LogLayer2Statistics : LogStatsCounters
    {
        /// <summary>Constructor</summary>
        /// <param name="instance">LTE object instance</param>
        public LogLayer2Statistics(LTE instance)
            : base(instance)
        {

            // The base constructor has already stored instance in LTERef. This assignment repeats
            // it.
            this.LTERef = instance;
        }
    }

}
