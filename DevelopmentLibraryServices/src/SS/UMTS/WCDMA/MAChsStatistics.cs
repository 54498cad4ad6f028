/*
 * Controls MAChs statistics collection on the network emulator's stats interface and reads back
 * the average data rate. LoggingState decides what StartLogging does. In StartLogging state it
 * stops collection, optionally points the MAChs log at FilePath and enables it, then starts
 * collection; in StopLogging state it hands over to StopLogging. StopLogging disables file logging
 * if it was enabled and clears the collected data. Query needs an active session and fills
 * PhysicalThroughput, and Error reports whether the last Query got a value. m_IsLogging and
 * m_FilePath come from the base class and carry the session state between these calls.
 */
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    [System.Serializable]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
    public class MAChsStatistics : BaseLoggingStep, IQueryStep
    {
        /// <summary>
        /// This field is not serialized, and every instrument call reaches the emulator handle
        /// through it, so it has to be assigned again after deserialization.
        /// </summary>
        [System.NonSerialized]
        internal WCDMA WCDMARef;
        #region API-Generation
        /// <summary>
        /// True only while a session started with a non-null FilePath is running. StopLogging uses
        /// it to decide whether to disable file logging first.
        /// </summary>
        private bool m_IsLoggingToFile;
        private double m_PhysicalThroughput;
        /// <summary>
        /// Set only by a successful Query. InitializeVars does not touch it, so Error is true until
        /// the first successful Query.
        /// </summary>
        private bool m_Passed;
        public enum loggingState
        {
            StartLogging = 0,
            StopLogging
        }
        private loggingState m_loggingstate;

        #region API-Specific Properties
        /// <summary>
        /// Null means no log file. The value outlives StopLogging, so the next start writes to the
        /// same path unless it is changed.
        /// </summary>
        public string FilePath
        {
            set
            {
                m_FilePath = value;
            }
            get
            {
                return m_FilePath;
            }
        }
        #endregion
        #endregion
        #region API-Initialization

        public MAChsStatistics(WCDMA instance)
        {
            WCDMARef = instance;
            InitializeVars();
        }
        protected override void InitializeVars()
        {
            m_FilePath = null;
            m_IsLogging = false;
            m_IsLoggingToFile = false;
            m_PhysicalThroughput = 0;
            m_loggingstate = loggingState.StartLogging;
        }

        public double PhysicalThroughput
        {
            get
            {
                return m_PhysicalThroughput;
            }
        }
        #endregion

        #region API Query Specific Implementation
        public bool IsLogging()
        {
            return m_IsLogging;
        }
        #endregion

        #region API Specific Implementation
        /// <summary>
        /// The inverse of m_Passed, so it reflects only the most recent Query.
        /// </summary>
        public bool Error
        {
            get
            {
                if (m_Passed)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        #endregion

        #region API Specific Implementation for BaseTimeStampedQuery
        /// <summary>
        /// Both timestamp properties always throw DLSWarning, because this query keeps no time.
        /// </summary>
        public System.DateTime TimeStamp
        {
            get
            {
                throw new DLSWarning("Timestamp not supported in this Query");
            }
        }
        public string TimeStampAsString
        {
            get
            {
                throw new DLSWarning("Timestamp not supported in this Query");
            }

        }
        #endregion

        #region API-Common Implementation
        public bool IsLoggingToFile()
        {
            return m_IsLoggingToFile;
        }

        #region API-Common Properties

        /// <summary>
        /// Defaults to StartLogging. Set it to StopLogging to make a StartLogging call end the
        /// session instead of starting one.
        /// </summary>
        [System.ComponentModel.Category("Logging Parameters"), System.ComponentModel.Browsable(true)]
        public loggingState LoggingState
        {
            get
            {
                return m_loggingstate;
            }
            set
            {
                m_loggingstate = value;
            }
        }
        #endregion

        public override DLSResultEnum StartLogging()
        {
            DLSLogging.Trace("Executing MAChsStatistics.Startlogging() : Logging State = " + m_loggingstate.ToString());
            // The already-started guard applies only in StartLogging state. In StopLogging state
            // the call goes to StopLogging, which throws its own warning when nothing is running.
            if (m_loggingstate == loggingState.StartLogging && IsLogging())
            {
                throw new DLSWarning("MAChsStats Logging is already started.");
            }
            else
            {
                DLSResultEnum result = DLSResultEnum.DLS_ERROR;
                try
                {
                    if (m_loggingstate == loggingState.StartLogging)
                    {
                        AAHSWrapper wrap = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                        AirAccessHSLib.AirAccessStats AAHSStats = (AirAccessHSLib.AirAccessStats)wrap.Stats;
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS.Stats.SetMAChsStatistics", AirAccessHSLib.AAHS_STATS_OPERATION_ENUM.AAHS_STATS_OPERATION_STOP, 0);
                        // Collection is stopped before the file settings are applied and is
                        // started again at the end of this branch.
                        AAHSStats.SetMAChsStatistics(AirAccessHSLib.AAHS_STATS_OPERATION_ENUM.AAHS_STATS_OPERATION_STOP, 0);
                        if (null != m_FilePath)
                        {
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS.Stats.SetStatsLoggingFileName", AirAccessHSLib.AAHS_LOGGING_TYPE_ENUM.AAHS_LOGGING_TYPE_MACHS, m_FilePath);
                            AAHSStats.SetStatsLoggingFileName(AirAccessHSLib.AAHS_LOGGING_TYPE_ENUM.AAHS_LOGGING_TYPE_MACHS, m_FilePath);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS.Stats.SetStatsLoggingState", AirAccessHSLib.AAHS_LOGGING_TYPE_ENUM.AAHS_LOGGING_TYPE_MACHS, AirAccessHSLib.AAHS_BOOL_ENABLED_DISABLED.AAHS_BOOL_ENABLED_DISABLED_ENABLED);
                            AAHSStats.SetStatsLoggingState(AirAccessHSLib.AAHS_LOGGING_TYPE_ENUM.AAHS_LOGGING_TYPE_MACHS, AirAccessHSLib.AAHS_BOOL_ENABLED_DISABLED.AAHS_BOOL_ENABLED_DISABLED_ENABLED);
                            // Set before START is sent. If START throws, the catch block clears
                            // this flag again together with m_IsLogging.
                            m_IsLoggingToFile = true;
                        }
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS.Stats.SetMAChsStatistics", AirAccessHSLib.AAHS_STATS_OPERATION_ENUM.AAHS_STATS_OPERATION_START, 0);
                        AAHSStats.SetMAChsStatistics(AirAccessHSLib.AAHS_STATS_OPERATION_ENUM.AAHS_STATS_OPERATION_START, 0);
                        result = DLSResultEnum.DLS_SUCCESS;
                        // The step is marked as logging only after START has succeeded.
                        m_IsLogging = true;
                    }
                    else
                    {
                        result = StopLogging();
                    }
                }
                catch (System.Exception ex)
                {
                    // Any failure, including one from StopLogging in the else branch, leaves both
                    // flags cleared and is rethrown as a DLSError about starting, with the
                    // original as inner exception.
                    m_IsLogging = false;
                    m_IsLoggingToFile = false;
                    throw new DLSError("Error occurred in starting MAChs Statistics", ex);
                }
                return result;
            }
        }
        /// <summary>
        /// The name is stored before starting, so passing null switches file logging off for this
        /// session and for later ones.
        /// </summary>
        public DLSResultEnum StartLogging(string logFileName)
        {
            m_FilePath = logFileName;
            return StartLogging();
        }
        public override DLSResultEnum StopLogging()
        {
            // Thrown directly, outside the try, so it reaches the caller as a DLSWarning rather
            // than a wrapped DLSError.
            if (IsLogging() == false)
            {
                throw new DLSWarning("MAChsStats Logging is already stopped or it is not started.");
            }
            else
            {
                DLSResultEnum result = DLSResultEnum.DLS_ERROR;
                try
                {
                    AAHSWrapper wrap = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                    AirAccessHSLib.AirAccessStats AAHSStats = (AirAccessHSLib.AirAccessStats)wrap.Stats;
                    if (IsLoggingToFile() == true)
                    {
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS.Stats.SetStatsLoggingState", AirAccessHSLib.AAHS_LOGGING_TYPE_ENUM.AAHS_LOGGING_TYPE_MACHS, AirAccessHSLib.AAHS_BOOL_ENABLED_DISABLED.AAHS_BOOL_ENABLED_DISABLED_DISABLED);
                        AAHSStats.SetStatsLoggingState(AirAccessHSLib.AAHS_LOGGING_TYPE_ENUM.AAHS_LOGGING_TYPE_MACHS, AirAccessHSLib.AAHS_BOOL_ENABLED_DISABLED.AAHS_BOOL_ENABLED_DISABLED_DISABLED);
                    }
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS.Stats.SetMAChsStatistics", AirAccessHSLib.AAHS_STATS_OPERATION_ENUM.AAHS_STATS_OPERATION_CLEAR_DATA, 0);
                    // The flags are cleared only after this call returns. A failed stop therefore
                    // leaves the step marked as logging, and StopLogging can be called again.
                    AAHSStats.SetMAChsStatistics(AirAccessHSLib.AAHS_STATS_OPERATION_ENUM.AAHS_STATS_OPERATION_CLEAR_DATA, 0);
                    result = DLSResultEnum.DLS_SUCCESS;
                    m_IsLogging = false;
                    m_IsLoggingToFile = false;
                }
                catch (System.Exception ex)
                {
                    throw new DLSError("Error occurred in stopping MAChs Statistics", ex);
                }
                return result;
            }
        }
        /// <summary>
        /// m_Passed and the throughput are reset before anything else, so a failed Query leaves
        /// Error true. Without an active session, the DLSError thrown inside is caught and wrapped
        /// in a second DLSError. The method returns DLS_SUCCESS or throws.
        /// </summary>
        public DLSResultEnum Query()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            m_Passed = false;
            m_PhysicalThroughput = 0;
            try
            {
                if (IsLogging())
                {
                    AAHSWrapper wrap = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                    AirAccessHSLib.AirAccessStats AAHSStats = (AirAccessHSLib.AirAccessStats)wrap.Stats;
                    DLSMain.InstrumentAPITrace("AAHS.Stats.GetMACHsAverageDataRate");
                    // The stats interface writes the average rate straight into the backing field
                    // through the ref argument.
                    AAHSStats.GetMACHsAverageDataRate(ref m_PhysicalThroughput);
                    m_Passed = true;
                    result = DLSResultEnum.DLS_SUCCESS;
                }
                else
                {
                    throw new DLSError("Cannot get valid data rate if MAChs Statistics logging is not started");
                }
            }
            catch (System.Exception ex)
            {
                throw new DLSError("Error in getting MAChs Average Data Rate", ex);
            }
            return result;
        }
        #endregion
    }
}
