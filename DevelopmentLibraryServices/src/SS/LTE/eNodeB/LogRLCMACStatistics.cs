/*
 * Collects RLC and MAC statistics for one eNodeB and turns the raw counters into HARQ totals,
 * per-bearer RLC records and kbit/s throughputs. StartLogging, StopLogging and Query each first
 * check whether the selected platform has a protocol tester. Without one they drive the network
 * emulator API object directly; with one they send SCPI text commands to the protocol tester
 * analyser and read counters from an RLCMACStatsLogger snapshot. StartLogging starts a CQI log and
 * the counters, starts the database logger when IsDatabaseOpen is set, and then calls Query for a
 * first reading, while LoggingState can turn the same call into a stop. On the emulator path with
 * ContinuousQuery set, a poll thread repeats the query about once a second until StopLogging sets
 * the shared stop flag and joins it, and QueryResult4IT and the logger callback share a lock on
 * the step object.
 */
using System;
using System.Collections.Generic;
namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    using System.ComponentModel;
    using System.Windows.Forms;
    using System.Xml.Serialization;
    using System.IO;

    using System.Threading;
    using DevelopmentLibraryServices.Instruments;
    using DevelopmentLibraryServices.Platforms;
    using Miroria.Logger;
   
    /// <summary>
    /// Class for handling RLC MAC Statistics , derived from the base class BaseLoggingStep. If your class needs 
    /// to be serialized, it should be declared Serializable. 
    /// If it has members that should not be serialized, declare,
    /// them as NonSerialized
    /// </summary>
    /// 
    [System.Serializable]
    [EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
    public class LogRLCMACStatistics : BaseLoggingStep, IQueryStep
    {

        #region Private Constants
       
        /// <summary>
        /// This placeholder marks a path that has not been resolved yet. It is compared by string
        /// value with ==, so any path set to exactly this text is treated as unset, and
        /// StartLogging replaces it with a folder derived from the test case folder.
        /// </summary>
        private const string DefaultDir = "Default Result Folder";

        #endregion Private Constants

        #region Private Vars
        /// <summary>
        /// Reference to the owner object TestScope
        /// </summary>
        [System.NonSerialized]
        private eNodeB m_eNBRef;
        /// <summary>
        /// This is the zero-based eNodeB position. It indexes eNodeB[...] on the emulator API,
        /// becomes "cell" + (index + 1) in SCPI commands, and picks the "CellN" file name suffix,
        /// so index 0 is cell1 and has no suffix.
        /// </summary>
        private int m_eNBIndex;
       

        /// <summary>
        /// Flag indicating status
        /// </summary>
        private Boolean m_Passed;

        /// <summary>
        /// These HARQ counters hold the values from the most recent successful query. Each query
        /// overwrites them rather than adding to them, and InitializeVars puts them back to zero.
        /// The emulator path copies them from the live instrument and the protocol tester path
        /// copies them from the logger snapshot.
        /// </summary>
        private uint m_HARQ_ACKs_reportedByRN;
        private uint m_HARQ_ACKs_reportedByUE;
        private uint m_HARQ_NACKs_reportedByRN;
        private uint m_HARQ_NACKs_reportedByUE;
        /// <summary>
        /// Only QueryResult4IT assigns this counter. On the protocol tester path it keeps zero or
        /// whatever an earlier emulator query left.
        /// </summary>
        private uint m_MACUnexpRetransmissions;
        private uint m_HARQ_RetransSentByUE;
        private uint m_HARQ_RetransSentByRN;
        /// <summary>
        /// The four throughputs are averages in kbit/s that use a divisor of 1024. Each query
        /// recomputes them over the whole span between the instrument's reset and query time
        /// stamps, so they are not values for the last interval alone.
        /// </summary>
        private double m_macDLThroughput;
        private double m_macULThroughput;
        private double m_rlcDLThroughput;
        private double m_rlcULThroughput;
        /// <summary>
        /// This is the folder handed to the database logger as ResultFolderPath. It starts as the
        /// DefaultDir placeholder, and StopLogging sets it back to that placeholder after each
        /// stop.
        /// </summary>
        private string m_L2StatsDir;
        private bool m_IsDatabaseOpen;
        /// <summary>
        /// Only the emulator query fills this interval, straight from the instrument. The protocol
        /// tester path does not touch it.
        /// </summary>
        private long m_MeasurementInterval;
        /// <summary>
        /// Both time stamps are kept as the instrument's strings and are only parsed when a
        /// throughput is computed. A null value, as left by InitializeVars, would make
        /// DateTime.Parse throw during the next computation.
        /// </summary>
        private string m_ResetTime;
        private string m_QueryTime;
        private int m_SRBCount;
        private int m_DRBCount;
        /// <summary>
        /// After a successful query each array's length equals the matching count field. Each query
        /// assigns a fresh array, so an array a caller took earlier keeps its old contents.
        /// </summary>
        private RLCStats[] m_RLCSRBStats;
        private RLCStats[] m_RLCDRBStats;
        /// <summary>
        /// The database logger is created on demand by StartLogging or StopLogging, and only when
        /// IsDatabaseOpen is true. The protocol tester branch of Query refuses to run while this is
        /// null.
        /// </summary>
        private RLCMACStatsLogger m_RLCMACStats;
        /// <summary>
        /// This ID is passed to the logger as (int)CurrentTransferID. In the default unchecked
        /// context, a value above int.MaxValue arrives as a negative number.
        /// </summary>
        private uint m_CurrentTransferID = 1;
        /// <summary>
        /// Get/Set Current Data Transfer ID
        /// </summary>
        [Description("ID of current data transfer")]
        public uint CurrentTransferID
        {
            get { return m_CurrentTransferID; }
            set { m_CurrentTransferID = value; }
        }

        #endregion Private Vars

        /// <summary>
        /// indicates whether call resulted in an error
        /// </summary>
        public Boolean Error
        {
            get
            {
                // Error is true until a Query completes successfully, including before any query
                // has been made.
                if (m_Passed == true)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// indicates time that step was called; if need to record, use .ToString()
        /// </summary>
        public string TimeStampAsString
        {
            get
            {
                // The call writes a trace and returns null, so a caller that formats this value
                // has to handle null.
                DevelopmentLibraryServices.DLSLogging.Trace("not supported");
                return null;
            }
        }

        /// <summary>
        ///  indicates time that step was called
        /// </summary>
        public System.DateTime TimeStamp
        {
            get
            {
                // This returns the default DateTime, which equals DateTime.MinValue, and not the
                // time the step was called.
                DevelopmentLibraryServices.DLSLogging.Trace("not supported");
                return new System.DateTime();
            }

        }

        /// <summary>
        /// default nstructor, sets vars
        /// </summary>
        public LogRLCMACStatistics(eNodeB instance)
        {
            // set ref to owner test step, if any

            m_eNBRef = instance;
            // The index is cached at construction. Later changes to the owner's eNodeBIndex do not
            // reach this step.
            m_eNBIndex = instance.eNodeBIndex;
            // initialize vars
            InitializeVars();
        }

        /// <summary>
        /// This flag is shared between StopLogging, which sets it, and the poll thread's loop,
        /// which reads it. Each start branch clears it, so a StopLogging after a new start does its
        /// work again instead of returning early.
        /// </summary>
        private bool m_bStopLogging;
       

        /// <summary>
        /// The constructor runs InitializeVars, which sets this flag to false. The flag therefore
        /// has to be set after construction and before StartLogging for the database logger to be
        /// used.
        /// </summary>
        [Description("Whether to open the data base to collect the RLC/MAC statistics data")]
        public bool IsDatabaseOpen
        {
            get { return m_IsDatabaseOpen; }
            set { m_IsDatabaseOpen = value; }
        }

        /// <summary>
        /// sets up initial parameters
        /// </summary>
        protected override void InitializeVars()
        {
            // The constructor calls this method, and it can be called again to reset the step. It
            // does not touch m_CurrentTransferID, m_ContinuousQuery's thread or the m_eNBRef owner
            // link, so a running poll thread is not stopped by a reset.
            m_Passed = false;
            
            m_HARQ_ACKs_reportedByRN = 0;
            m_HARQ_ACKs_reportedByUE = 0;
            m_HARQ_NACKs_reportedByRN = 0;
            m_HARQ_NACKs_reportedByUE = 0;
            m_HARQ_RetransSentByRN = 0;
            m_HARQ_RetransSentByUE = 0;
            m_MACUnexpRetransmissions = 0;
            m_macDLThroughput = 0;
            m_macULThroughput = 0;
            m_rlcDLThroughput = 0;
            m_rlcULThroughput = 0;
            
            

            // The database logger stays off until a caller sets IsDatabaseOpen again after the
            // reset.
            m_IsDatabaseOpen = false;
            // -1 means "not queried yet" for the counts and the interval. Zero would be a valid
            // reading.
            m_DRBCount = -1;
            m_SRBCount = -1;
            m_MeasurementInterval = -1;
            m_ResetTime = null;
            m_QueryTime = null;
            m_RLCDRBStats = null;
            m_RLCSRBStats = null;

            // This is the default base name for the CQI log. StartLogging adds the cell suffix and
            // extension.
            m_FileName = string.Format("DataTransfer1");
            // The default state is StartLogging, so the first StartLogging call starts logging.
            // Setting LoggingState to StopLogging makes the next StartLogging call stop instead.
            m_loggingstate = loggingState.StartLogging;
            // Both paths get the placeholder. m_FilePath is overwritten on every start, while
            // m_L2StatsDir is replaced only if it still holds the placeholder.
            m_FilePath = LogRLCMACStatistics.DefaultDir;
            m_L2StatsDir = LogRLCMACStatistics.DefaultDir;

            // The reference is cleared without calling Shutdown on the old logger. The next start
            // with IsDatabaseOpen set builds a new one.
            m_RLCMACStats = null;
            // With ContinuousQuery off, Query reads the counters once and starts no poll thread.
            ContinuousQuery = false;
           
            m_bStopLogging = false;
        }


        /// <summary>
        /// executes script
        /// </summary>
        /// <returns></returns>
        ///
       
        public override DLSResultEnum StartLogging()
        {
           
            // The result stays DLS_ERROR unless one of three things sets it. Those are the stop
            // branch through StopLogging, the protocol tester shortcut, or the closing Query.
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            // Every exception inside the try, including instrument casts and command failures,
            // leaves through the single catch below as a DLSException.
            try
            {
                
                // The absence of a protocol tester selects the emulator branch. The same test is
                // repeated in StopLogging, Query, the logger callback and the poll thread, so
                // every method picks the same instrument as long as the platform does not change
                // between calls.
                if (!m_eNBRef.LTERef.DLSRef.SelectedPlaform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.Protocol_Tester])
                {
                    DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("Sets eNodeB[" + m_eNBIndex + "] LogRLCMACStatisitc.Startlogging() : Logging State = " + m_loggingstate);
                    // The instrument registered under the network emulator key is cast to
                    // CeAirAccess. If it is another type, the cast throws InvalidCastException,
                    // which the catch wraps.
                    CeAirAccess deAirAccess = (CeAirAccess)m_eNBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    // m_eAA is a local variable despite its field-style name. It is fetched again
                    // in each method and not stored on the step.
                    eAirAccess.API.eAirAccessAPI m_eAA = deAirAccess.m_eAAObj;

                    DevelopmentLibraryServices.DLSLogging.Trace("Executing LogStatsCounters.Startlogging() : Logging State = " + m_loggingstate);
                    
                    if (m_loggingstate == loggingState.StartLogging)
                    {
                        m_bStopLogging = false;
                        // This trace shows m_FilePath before the next line rebuilds it, so on the
                        // first start it prints the DefaultDir placeholder.
                        DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[{0}].MAC_Log.StartLogging{1} {2}", m_eNBIndex, 0, m_FilePath);
                        // The CQI folder is recomputed on every start and ignores any earlier
                        // value. For example, a test case folder ending in "Case1" gives
                        // "Case1\CQI Stats\" with a trailing backslash, and the file name is
                        // appended directly to it.
                        m_FilePath = m_eNBRef.LTERef.DLSRef.TestCaseFolder + "\\CQI Stats\\";
                        if (m_FileName != "")
                        {
                            if (m_eNBIndex > 0)
                            {
                                // Cells after the first get a "CellN" suffix, where N is
                                // one-based. With index 1, "DataTransfer1" becomes
                                // "DataTransfer1Cell2.csv". The name is extended in place, so each
                                // new start appends to the previous result.
                                m_FileName = m_FileName + "Cell" + (m_eNBIndex + 1) + ".csv";
                            }
                            else
                            {
                                // The first cell gets only the extension, so the default name
                                // becomes "DataTransfer1.csv".
                                m_FileName = m_FileName + ".csv";
                            }

                            DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[{0}].MAC_Log.StartLogging {1}", m_eNBIndex, m_FilePath + m_FileName);
                        }
                        else
                        {
                            // An empty file name is rejected before anything is sent to an
                            // instrument. A null name would pass this check and fail later.
                            throw new DLSException("CQI FileName is null");
                        }

                        // The order is: start the MAC log at that file, start the counters, then
                        // reset them. Swapping the reset before StartCounters would leave the
                        // reset time stamp earlier than the counting, and the throughput window
                        // would be wrong.
                        m_eAA.LTE.eNodeB[m_eNBIndex].MAC_Log.StartLogging(0, m_FilePath + m_FileName);
                        // The counters are started with all mask bits set and then reset, so the
                        // reset time stamp marks the start of the throughput window.
                        m_eAA.LTE.eNodeB[m_eNBIndex].Stats.StartCounters(0XFFFF);
                        m_eAA.LTE.eNodeB[m_eNBIndex].Stats.Reset();
                    }
                    else
                    {
                        // In the stop state the result comes from StopLogging. Because
                        // m_loggingstate is not StartLogging, the Query at the end of this method
                        // is skipped.
                        result = StopLogging();
                    }
                }
                else //CS8_D2/C
                {
                    // As on the emulator branch, this trace prints m_FilePath before it is
                    // recomputed below.
                    DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("Sets eNodeB[" + m_eNBIndex + "] LogRLCMACStatisitc.Startlogging() : Logging State = " + m_loggingstate +
                        ",the logging path is " + this.m_FilePath);
                    // The cast works like the emulator one. A platform whose protocol tester entry
                    // is not a CProtocolTester throws here, and the catch wraps the error.
                    CProtocolTester protocol_tester = (CProtocolTester)m_eNBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER];
                    if (m_loggingstate == loggingState.StartLogging)
                    {
                        m_bStopLogging = false;

                       
                        // The protocol tester branch builds the same CQI folder as the emulator
                        // branch. The folder is later split off again for the analyser command.
                        m_FilePath = m_eNBRef.LTERef.DLSRef.TestCaseFolder + "\\CQI Stats\\";
                        if (m_FileName != "")
                        {
                            if (m_eNBIndex > 0)
                            {
                                // The protocol tester path adds no ".csv". Only the base name is
                                // sent, as ResultFile.
                                m_FileName = m_FileName + "Cell" + (m_eNBIndex + 1);
                            }
                            DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[{0}].MAC_Log.StartLogging {1}", m_eNBIndex, m_FilePath + m_FileName);
                        }
                        else
                        {
                            throw new DLSException("CQI FileName is null");
                        }

                        // Both strings are reused for the filter command and then for the start
                        // command.
                        string replyString;
                        string sendScpiCmd;
                        DownLinkTransmissionMode.DownLinkTransmissionModeEnum downLinkTransmissionMode = 
                          m_eNBRef.PHY.ConfigureDownLinkTransmissionMode.DLTransmissionMode;
                        // Mask 4 is the fallback used for any mode not matched below.
                        sendScpiCmd = "SetLogFilter:LogType 0x04;Mask 4";
                        // Transmission modes whose enum value is below 3 map to mask value + 1.
                        // The multi-layer closed-loop spatial multiplexing mode, and any
                        // unsupported mode, keep mask 4.
                        if ((int)downLinkTransmissionMode < 3)
                        {
                            // The mask is the enum's integer value plus one. Enum value 0 sends
                            // "Mask 1", 1 sends "Mask 2", and 2 sends "Mask 3".
                            sendScpiCmd = "SetLogFilter:LogType 0x04;Mask " + ((int)downLinkTransmissionMode + 1);
                        }
                        else if (downLinkTransmissionMode == DownLinkTransmissionMode.DownLinkTransmissionModeEnum.DownlinkTransmissionMode_MultiLayerCLSpatialMUX)
                        {
                            // This branch sends the same text as the default. It only makes the
                            // multi-layer mode an explicitly handled case, so no "only support"
                            // trace is written.
                            sendScpiCmd = "SetLogFilter:LogType 0x04;Mask 4";
                        }
                        else
                        {
                            // For an unhandled mode only a trace is written. The default "Mask 4"
                            // filter command is still sent.
                            DLSMain.InstrumentAPITrace("Only support TM1,2,3,4 so far.");
                        }
                        // The reply is checked with Contains. A null reply would throw
                        // NullReferenceException inside the try and come out as a DLSException.
                        replyString = protocol_tester.SendSCPICmdToPTAnalyser(sendScpiCmd);
                        // The start command is sent only when the analyser replies with "Status 0"
                        // to the filter command. Otherwise the CQI log is not started and only a
                        // trace is written.
                        if (replyString.Contains("Status 0"))
                        {
                            // The trailing backslash is removed because the analyser takes the
                            // folder and the file name as separate quoted arguments.
                            string resultFolder = m_FilePath.Remove(m_FilePath.LastIndexOf("\\"));
                            // This is the bare base name with any Cell suffix and no extension,
                            // because this branch never appends ".csv".
                            string resultFile = m_FileName;                                                    
                         
                            // For index 0 and the default name, the command reads
                            // cell1:Start:LogType 0x04;ResultFolder "<folder>";ResultFile
                            // "DataTransfer1", where <folder> has no trailing backslash.
                            sendScpiCmd = "cell" + (m_eNBIndex + 1) + ":Start:LogType 0x04" + ";ResultFolder \"" + resultFolder + "\";ResultFile \"" + resultFile + "\"";
                            // The reply to the start command is stored but not checked, so a
                            // refused start is not reported.
                            replyString = protocol_tester.SendSCPICmdToPTAnalyser(sendScpiCmd);
                                
                        }
                        else
                        {
                            // A failed filter leaves the method on its normal path. The database
                            // and Query steps below still run.
                            DLSMain.InstrumentAPITrace("Failed to set CQI log filter to PT.");
                        }
                    }
                    else 
                    {
                        // On this branch, as on the emulator branch, stopping goes through
                        // StopLogging so both the instrument and the database logger are stopped.
                        result = StopLogging();
                    }
                }

                // This block runs in both logging states. In the stop state, StopLogging has
                // already stopped the logger, so here only IsCS8ITBased is refreshed and nothing
                // is started.
                if (IsDatabaseOpen)
                {
                    if (m_RLCMACStats == null)
                    {
                        // The logger is given the eNodeB index and the LTE object and is kept for
                        // later starts, stops and Query calls.
                        m_RLCMACStats = new RLCMACStatsLogger(m_eNBIndex, m_eNBRef.LTERef);
                    }                   
                    if (!m_eNBRef.LTERef.DLSRef.SelectedPlaform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.Protocol_Tester])
                    {
                        // IsCS8ITBased is set from the same protocol tester check as every other
                        // branch. It decides below whether the logger receives the RLCMACStasQuery
                        // callback.
                        m_RLCMACStats.IsCS8ITBased = true;
                    }
                    else
                    {
                        m_RLCMACStats.IsCS8ITBased = false;
                    }
                    // Only the start state resolves the folder, subscribes the callback and starts
                    // the logger.
                    if (m_loggingstate == loggingState.StartLogging)
                    {
                        DLSMain.InstrumentAPITrace("eNodeB[{0}] Start RLC MAC Statistics Logging {1}", m_eNBIndex, m_L2StatsDir);

                        // The placeholder text marks "not set by the user". Only then is the test
                        // case folder used, with a trailing backslash so the logger can append
                        // file names.
                        if (LogRLCMACStatistics.DefaultDir == m_L2StatsDir)
                        {
                            // For example, a test case folder "…\Case1" becomes "…\Case1\". A
                            // folder that already ends in a backslash is used unchanged.
                            m_L2StatsDir = m_eNBRef.LTERef.DLSRef.TestCaseFolder;
                            if (!m_L2StatsDir.EndsWith("\\"))
                                m_L2StatsDir += "\\";
                        }

                        DLSMain.InstrumentAPITrace("eNodeB " + m_eNBIndex + " RLCMACStats results folder is " + m_L2StatsDir);

                        // The folder is passed before StartLogging so that the logger writes into
                        // the resolved folder and not the placeholder.
                        m_RLCMACStats.ResultFolderPath = m_L2StatsDir;
                       
                        if (m_RLCMACStats.IsCS8ITBased)
                        {
                            // Only the network emulator path feeds the logger through this
                            // callback. The protocol tester path is read with GetCurrentQueryStats
                            // in Query.
                            m_RLCMACStats.RLCMACStatsQueryEvent += new RLCMACStatsLogger.RLCMACStasQueryHandler(this.RLCMACStasQuery);
                        }
                        // RSTP and the current transfer ID are handed to the logger, so
                        // CurrentTransferID should be set before starting.
                        m_RLCMACStats.StartLogging(m_eNBRef.LTERef.eNodeB[m_eNBIndex].PHY.PowerLevel.RSTP,(int)CurrentTransferID);

                    }
                   
                }
                // An immediate Query after starting gives a first reading right after Stats.Reset,
                // unless the protocol tester path has no stats logger to read from yet.
                // On the emulator path it also starts the poll thread when ContinuousQuery is set.
                if (m_loggingstate == loggingState.StartLogging)
                {
                    // On the protocol tester path without a database logger, Query would throw
                    // because it has no snapshot to read. The start therefore reports success
                    // without a first reading.
                    if (m_RLCMACStats == null && m_eNBRef.LTERef.DLSRef.SelectedPlaform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.Protocol_Tester])
                        result = DLSResultEnum.DLS_SUCCESS;
                    else
                        result = Query();
                }

                
            }
            catch (Exception e)
            {
                // Any failure, including the DLSException above, is wrapped again in a
                // DLSException.
                throw new DLSException(e);
            }

            // The value is DLS_SUCCESS only if the stop, the shortcut or Query succeeded.
            return result;
        }
        /// <summary>
        /// This overload stores the name and runs the normal start, so the cell suffix is still
        /// added. With index 1, "Run" becomes "RunCell2.csv" on the emulator branch and "RunCell2"
        /// on the protocol tester branch.
        /// </summary>
        public DLSResultEnum StartLogging(string FileName)
        {
            CQIFileName = FileName;
            return StartLogging();
        }
        /// <summary>
        /// executes script
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum StopLogging()
        {
            // The value becomes DLS_SUCCESS only after every step in the try has finished. Any
            // failure is thrown instead of returned.
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            // StopLogging runs only once per start. A second call returns success at once, which
            // matters because StartLogging also calls it when LoggingState is StopLogging.
            if (m_bStopLogging == true) return DLSResultEnum.DLS_SUCCESS;
            // The flag is set before the instrument calls so that the poll thread's loop sees it
            // and exits, and the Join below can then complete.
            m_bStopLogging = true;
            // From here on, any exception is rethrown as a DLSException, and m_bStopLogging is
            // left true.
            try
            {
                
                // The same protocol tester check as StartLogging picks which instrument is
                // stopped.
                if (!m_eNBRef.LTERef.DLSRef.SelectedPlaform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.Protocol_Tester])
                {

                    CeAirAccess deAirAccess = (CeAirAccess)m_eNBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    eAirAccess.API.eAirAccessAPI m_eAA = deAirAccess.m_eAAObj;
                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[{0}].MAC_Log.StopLogging", m_eNBIndex);
                   
                    // The MAC log is stopped before the counters, which is the reverse of the
                    // start order. The counters are stopped but not reset.
                    m_eAA.LTE.eNodeB[m_eNBIndex].MAC_Log.StopLogging();
                    m_eAA.LTE.eNodeB[m_eNBIndex].Stats.StopCounters();                   
                }
                else //for CS8-D2/C
                {
                    CProtocolTester protocol_tester = (CProtocolTester)m_eNBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER];
                    string sendScpiCmd;
                    // For index 0 this sends "cell1:Stop:LogType 0x04".
                    sendScpiCmd = "cell" + (m_eNBIndex + 1) + ":Stop" + ":LogType 0x04";            
                    string reply = protocol_tester.SendSCPICmdToPTAnalyser(sendScpiCmd);
                    // A reply without "Status 0" only produces a trace. The method still goes on
                    // and returns DLS_SUCCESS.
                    if (!reply.Contains("Status 0"))
                    {
                       DLSMain.InstrumentAPITrace("Failed to stop CQI log.");
                    }
                                      
                }

                // The database part runs only while IsDatabaseOpen is true. If it was switched off
                // after a start, the logger is not stopped here.
                if (IsDatabaseOpen)
                {
                    if (m_RLCMACStats == null)
                    {
                        // If no logger exists yet, one is created so that StopLogging can be
                        // called on it.
                        m_RLCMACStats = new RLCMACStatsLogger(m_eNBIndex, m_eNBRef.LTERef);
                    }
                    DLSMain.InstrumentAPITrace("eNodeB[{0}] Stop RLC MAC Statistics Logging {1}", m_eNBIndex, m_L2StatsDir);
                    if (m_RLCMACStats.IsCS8ITBased)
                    {
                        // The handler is detached with a new delegate built from the same method
                        // and target, which removes the earlier subscription because delegates
                        // compare by target and method.
                        m_RLCMACStats.RLCMACStatsQueryEvent -= new RLCMACStatsLogger.RLCMACStasQueryHandler(this.RLCMACStasQuery);
                    }
                    // The callback is detached before the logger is stopped.
                    m_RLCMACStats.StopLogging();
                    // The directory goes back to the placeholder so that the next StartLogging
                    // derives it again from the current test case folder.
                    m_L2StatsDir = LogRLCMACStatistics.DefaultDir;                   
                }
                // The join and clear happen only while ContinuousQuery is still true. It has to
                // stay set until StopLogging runs for the poll thread to be waited for and
                // released.
                if (this.ContinuousQuery)
                {
                    // Join only when the thread is actually running. Joining an unstarted thread
                    // would throw, and joining a stopped one is unnecessary.
                    if (m_QueryThread != null && (m_QueryThread.ThreadState & (System.Threading.ThreadState.Unstarted | System.Threading.ThreadState.Stopped)) == 0)
                    {
                        // Join blocks until the thread's current cycle finishes. That can take one
                        // QueryResult4IT call plus up to one second of sleep.
                        m_QueryThread.Join();
                    }

                    if (m_QueryThread != null)
                    {
                        // Clearing the reference lets the next Query with ContinuousQuery set
                        // start a fresh thread.
                        m_QueryThread = null;
                    }
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception f)
            {
                // Because the stop flag was set before the try, a second StopLogging after this
                // failure returns DLS_SUCCESS without retrying.
                throw new DLSException(f);
            }

            // The result is returned only when every step succeeded.
            return result;
        }
        /// <summary>
        /// Indicate whether the logger will query RLC/MAC stats periodically
        /// </summary>
        private bool m_ContinuousQuery;

        /// <summary>
        /// Thread to query nodeb stats 
        /// </summary>
        private Thread m_QueryThread = null;
        /// <summary>
        /// Query results
        /// </summary>
        private void RLCMACStasQuery(ref StatsQuery stats)
        {

            // Any exception inside the lock is turned into a DLSException that carries only the
            // original message.
            try
            {
                // This takes the same monitor as QueryResult4IT, so the logger's callback and the
                // poll thread never read the emulator at the same time.
                lock (this)
                {
                    // With a protocol tester present this callback leaves stats untouched.
                    if (m_eNBRef.LTERef.DLSRef.SelectedPlaform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.Protocol_Tester])
                    {
                        //NA D2 from here
                    }
                    else
                    {
                        // The emulator object is fetched on each callback and not cached.
                        CeAirAccess deAirAccess = (CeAirAccess)m_eNBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                        eAirAccess.API.eAirAccessAPI m_eAA = deAirAccess.m_eAAObj;
                        // The DRB and SRB counts are read here only for the trace. The loops below
                        // read them again from the instrument.
                        DLSMain.InstrumentAPITrace("Query RLCMAC Stats one time. eNBIndex is {0}, DRBNumber is {1}, SRBNumber is {2}", m_eNBIndex,
                            m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB.Count, m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB.Count);


                        // This callback fills the logger's StatsQuery from the emulator's current
                        // counters. It does not call Stats.Query() itself, so the values are
                        // whatever the last query left.
                        stats.QueryTime = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.QueryTime;
                        // The time stamps are copied as the instrument's strings. They are not
                        // parsed here.
                        stats.ResetTime = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.ResetTime;
                        // The index lets the logger tell which cell a snapshot belongs to.
                        stats.eNodeBIndex = m_eNBIndex;

                        // The loop bound is read from the instrument on every pass, so the number
                        // of copied entries follows the count at each check.
                        for (int i = 0; i < m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB.Count; i++)
                        {
                            Miroria.Logger.RLCStats drbStats = new Miroria.Logger.RLCStats();
                            drbStats.ID = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].ID;
                            drbStats.DL_ControlHeaderBytes_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].DL_ControlHeaderBytes_sent;
                            drbStats.DL_NACKs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].DL_NACKs_sent;
                            drbStats.DL_NEW_DATA_PDUs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].DL_NEW_DATA_PDUs_sent;
                            drbStats.DL_PayloadBytes_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].DL_PayloadBytes_sent;
                            drbStats.DL_RETX_PDUs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].DL_RETX_PDUs_sent;
                            drbStats.DL_SDUs_dropped = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].DL_SDUs_dropped;
                            drbStats.DL_SDUs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].DL_SDUs_sent;
                            drbStats.DL_STATUS_PDUs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].DL_STATUS_PDUs_sent;
                            drbStats.UL_ControlHeaderBytes_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].UL_ControlHeaderBytes_received;
                            drbStats.UL_NACKs_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].UL_NACKs_received;
                            drbStats.UL_DATA_PDUs_outOfWindow = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].UL_DATA_PDUs_outOfWindow;
                            drbStats.UL_STATUS_PDUs_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].UL_STATUS_PDUs_received;
                            drbStats.UL_DATA_PDUs_discarded = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].UL_DATA_PDUs_discarded;
                            drbStats.UL_PayloadBytes_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].UL_PayloadBytes_received;
                            drbStats.UL_SDUs_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].UL_SDUs_received;
                            drbStats.UL_DATA_PDUs_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].UL_DATA_PDUs_received;
                            // Each DRB entry is appended to the list the logger supplied. This
                            // method does not clear that list, unlike the TBS lists below.
                            stats.RLCDRBStats.Add(drbStats);
                            DLSMain.InstrumentAPITrace("drbStats.DL_ControlHeaderBytes_sent", drbStats.DL_ControlHeaderBytes_sent);

                        }


                        // SRB entries are copied the same way as DRB entries, field by field, into
                        // the logger's own RLCStats type.
                        for (int i = 0; i < m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB.Count; i++)
                        {
                            Miroria.Logger.RLCStats srbStats = new Miroria.Logger.RLCStats();
                            srbStats.ID = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].ID;
                            srbStats.DL_ControlHeaderBytes_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].DL_ControlHeaderBytes_sent;
                            srbStats.DL_NACKs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].DL_NACKs_sent;
                            srbStats.DL_NEW_DATA_PDUs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].DL_NEW_DATA_PDUs_sent;
                            srbStats.DL_PayloadBytes_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].DL_PayloadBytes_sent;
                            srbStats.DL_RETX_PDUs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].DL_RETX_PDUs_sent;
                            srbStats.DL_SDUs_dropped = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].DL_SDUs_dropped;
                            srbStats.DL_SDUs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].DL_SDUs_sent;
                            srbStats.DL_STATUS_PDUs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].DL_STATUS_PDUs_sent;
                            srbStats.UL_ControlHeaderBytes_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].UL_ControlHeaderBytes_received;
                            srbStats.UL_DATA_PDUs_discarded = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].UL_DATA_PDUs_discarded;
                            srbStats.UL_DATA_PDUs_outOfWindow = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].UL_DATA_PDUs_outOfWindow;
                            srbStats.UL_STATUS_PDUs_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].UL_STATUS_PDUs_received;
                            srbStats.UL_NACKs_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].UL_NACKs_received;
                            srbStats.UL_PayloadBytes_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].UL_PayloadBytes_received;
                            srbStats.UL_SDUs_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].UL_SDUs_received;
                            srbStats.UL_DATA_PDUs_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].UL_DATA_PDUs_received;
                            // The SRB entries are appended in the same way as the DRB entries.
                            stats.RLCSRBStats.Add(srbStats);
                            DLSMain.InstrumentAPITrace("srbStats.DL_ControlHeaderBytes_sent", srbStats.DL_ControlHeaderBytes_sent);


                        }

                        // Only these six MAC counters go into the snapshot. The unexpected
                        // retransmission counter that QueryResult4IT reads is not included.
                        stats.MACStats.HARQ_ACKs_reportedByRN = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.HARQ_ACKs_reportedByRN;
                        stats.MACStats.HARQ_ACKs_reportedByUE = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.HARQ_ACKs_reportedByUE;
                        stats.MACStats.HARQ_NACKs_reportedByRN = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.HARQ_NACKs_reportedByRN;
                        stats.MACStats.HARQ_NACKs_reportedByUE = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.HARQ_NACKs_reportedByUE;
                        stats.MACStats.HARQ_retransmissions_sentByRN = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.HARQ_retransmissions_sentByRN;
                        stats.MACStats.HARQ_retransmissions_sentByUE = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.HARQ_retransmissions_sentByUE;

                        // The TBS lists are replaced on each call so that entries from an earlier
                        // snapshot are not carried over.
                        stats.MACStats.TBS_assignedInDL = new List<eNodeB_Stats_TBS>();
                        stats.MACStats.TBS_assignedInUL = new List<eNodeB_Stats_TBS>();
                        stats.MACStats.TBS_requestedByUE = new List<eNodeB_Stats_TBS>();

                        
                        
                        
                        // Each TBS entry is copied as a Count and Size pair. The protocol tester
                        // branch of Query later multiplies these to get bytes.
                        for (int i = 0; i < m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_assignedInDL.Count; i++)
                        {
                            Miroria.Logger.eNodeB_Stats_TBS temp2DLStats = new eNodeB_Stats_TBS();
                            temp2DLStats.Count = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_assignedInDL[i].Count;
                            temp2DLStats.Size = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_assignedInDL[i].Size;
                            stats.MACStats.TBS_assignedInDL.Add(temp2DLStats);
                        }

                        for (int i = 0; i < m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_assignedInUL.Count; i++)
                        {
                            Miroria.Logger.eNodeB_Stats_TBS tmpstats = new eNodeB_Stats_TBS();
                            tmpstats.Count = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_assignedInUL[i].Count;
                            tmpstats.Size = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_assignedInUL[i].Size;
                            stats.MACStats.TBS_assignedInUL.Add(tmpstats);

                        }

                        for (int i = 0; i < m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_requestedByUE.Count; i++)
                        {
                            Miroria.Logger.eNodeB_Stats_TBS tmpstats = new eNodeB_Stats_TBS();
                            tmpstats.Count = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_requestedByUE[i].Count;
                            tmpstats.Size = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_requestedByUE[i].Size;
                            stats.MACStats.TBS_requestedByUE.Add(tmpstats);
                        }

                        // The closing trace reads the bearer counts from the instrument again.
                        DLSMain.InstrumentAPITrace("Query RLCMAC Stats Results: eNBIndex is {0}, QueryTime is {1}, HARQ_ACKs_reportedByUE is {2}, drbCount is {3}, srbCount is {4}", m_eNBIndex, stats.QueryTime, stats.MACStats.HARQ_ACKs_reportedByUE,
                            m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB.Count, m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB.Count);
                    }
                }


            }
            catch (Exception ex)
            {
                // The wrapped message drops the original exception object and its stack.
                throw new DLSException("Exception during Query RLC/MAC stats from CS8 IT for data base writing,", ex.Message);
            }


        }
        /// <summary>
        /// This is the emulator query. It refreshes the instrument counters, copies them into the
        /// fields, and computes the four throughputs. Query calls it once, and the poll thread
        /// calls it on every cycle, so it must not start threads or change the logging state.
        /// </summary>
        private void QueryResult4IT()
        {
            // This locks on the step object, so a poll thread query cannot interleave with an
            // event-driven RLCMACStasQuery or a direct Query().
            lock (this)
            {
                // The instrument is fetched every call without a protocol tester check. Callers
                // only reach this method when no protocol tester is present.
                CeAirAccess deAirAccess = (CeAirAccess)m_eNBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI m_eAA = deAirAccess.m_eAAObj;

                DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[{0}].Stats.Query", m_eNBIndex);
                // Stats.Query() must run before any counter is read, because the fields that
                // follow are read after it.
                m_eAA.LTE.eNodeB[m_eNBIndex].Stats.Query();

                DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[{0}].Stats.HARQ_ACKs_reportedByRN", m_eNBIndex);
                // Each HARQ counter replaces the field's earlier value, as read just after
                // Stats.Query().
                m_HARQ_ACKs_reportedByRN = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.HARQ_ACKs_reportedByRN;

                DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[{0}].Stats.MAC.HARQ_ACKs_reportedByUE", m_eNBIndex);
                m_HARQ_ACKs_reportedByUE = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.HARQ_ACKs_reportedByUE;

                DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[{0}].Stats.MAC.HARQ_NACKs_reportedByRN", m_eNBIndex);
                m_HARQ_NACKs_reportedByRN = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.HARQ_NACKs_reportedByRN;

                DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[{0}].Stats.MAC.HARQ_NACKs_reportedByUE", m_eNBIndex);
                m_HARQ_NACKs_reportedByUE = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.HARQ_NACKs_reportedByUE;

                // Only this path fills the unexpected retransmission counter.
                m_MACUnexpRetransmissions = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.UnexpectedRetransmissions_sentByUE;

                m_HARQ_RetransSentByUE = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.HARQ_retransmissions_sentByUE;
                m_HARQ_RetransSentByRN = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.HARQ_retransmissions_sentByRN;

                DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[{0}].Stats.MeasurementInterval", m_eNBIndex);
                // The interval is stored as the instrument reports it. It is not used in the
                // throughput arithmetic below.
                m_MeasurementInterval = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MeasurementInterval;

                // QueryTime is read after Stats.Query(), so it stamps this reading. ResetTime
                // stays at the last Stats.Reset() from StartLogging.
                m_QueryTime = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.QueryTime;
                DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[{0}].Stats.QueryTime", m_eNBIndex, m_QueryTime);

                m_ResetTime = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.ResetTime;
                DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[{0}].Stats.ResetTime", m_eNBIndex, m_ResetTime);

                // The byte sums are doubles, so adding many TBS entries does not overflow the way
                // an integer sum could.
                double bytes = 0;
                double ulbytes = 0;
                // SecondsElapsed is the time between the instrument's reset and query stamps, and
                // it is floored at one second. With a floor, a query made straight after Reset()
                // cannot divide by zero or by a fraction. Both strings must parse with
                // DateTime.Parse or the whole query throws.
                double SecondsElapsed = (DateTime.Parse(m_QueryTime) - DateTime.Parse(m_ResetTime)).TotalSeconds;
                if (SecondsElapsed < 1)
                {
                    SecondsElapsed = 1;
                }
                // The DL sum runs over every TBS entry the instrument lists. An empty list gives 0
                // bytes and a throughput of 0.
                for (int i = 0; i < m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_assignedInDL.Count; i++)
                {
                    // Each TBS entry is a transport block size with the number of times it was
                    // used, so the total bytes are the sum of Size*Count over all entries.
                    bytes += m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_assignedInDL[i].Size * m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_assignedInDL[i].Count;
                    DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get LTE DL MAC TB Size, count and total bytes,", m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_assignedInDL[i].Size, m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_assignedInDL[i].Count, bytes);

                }
                // MAC throughput in kbit/s uses 1024, not 1000. For example, 10 TBs of 1500 bytes
                // over 60 s gives 15000*8/60 = 2000 bit/s, which is 2000/1024 ≈ 1.95 kbps.
                m_macDLThroughput = bytes * 8 / SecondsElapsed;
                m_macDLThroughput /= 1024;
                DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get LTE DL MAC data throughput stats,", m_macDLThroughput);
                // The UL sum uses the same Size*Count rule over the UL TBS list.
                for (int i = 0; i < m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_assignedInUL.Count; i++)
                {
                    ulbytes += m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_assignedInUL[i].Size * m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_assignedInUL[i].Count;
                    DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get LTE UL MAC TB Size, count and total bytes,", m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_assignedInUL[i].Size, m_eAA.LTE.eNodeB[m_eNBIndex].Stats.MAC.TBS_assignedInUL[i].Count, ulbytes);
                }
                // For example, 2 TBs of 750 bytes after 1 s give 1500*8/1 = 12000 bit/s, which is
                // 12000/1024 ≈ 11.7 kbps.
                m_macULThroughput = ulbytes * 8 / SecondsElapsed;
                m_macULThroughput /= 1024;
                DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get LTE UL MAC data throughput stats,kbps", m_macULThroughput);
                DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[{0}].Stats.RLC.SRB.Count", m_eNBIndex);
                // The arrays are rebuilt at the size the instrument reports on each query. A count
                // of zero gives an empty array, not null.
                m_SRBCount = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB.Count;
                // Setting the field to null and then to the new array leaves one assignment that
                // matters. Readers of RLCSRBStats see the old array until the new one is assigned.
                m_RLCSRBStats = null;
                m_RLCSRBStats = new RLCStats[m_SRBCount];
                for (int i = 0; i < m_SRBCount; i++)
                {

                    // Each slot gets its own RLCStats object before its fields are filled.
                    m_RLCSRBStats[i] = new RLCStats();

                    m_RLCSRBStats[i].DL_ControlHeaderBytes_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].DL_ControlHeaderBytes_sent;

                    m_RLCSRBStats[i].DL_NACKs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].DL_NACKs_sent;

                    m_RLCSRBStats[i].DL_NEW_DATA_PDUs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].DL_NEW_DATA_PDUs_sent;

                    m_RLCSRBStats[i].DL_PayloadBytes_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].DL_PayloadBytes_sent;

                    m_RLCSRBStats[i].DL_RETX_PDUs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].DL_RETX_PDUs_sent;

                    m_RLCSRBStats[i].DL_SDUs_dropped = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].DL_SDUs_dropped;

                    m_RLCSRBStats[i].DL_SDUs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].DL_SDUs_sent;
                    DevelopmentLibraryServices.DLSLogging.Trace("DL SDU Sent value rec'd by Query : " + "m_RLCSRBStats[" + i.ToString() + "].DL_SDUs_sent : " + m_RLCSRBStats[i].DL_SDUs_sent);

                    m_RLCSRBStats[i].DL_STATUS_PDUs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].DL_STATUS_PDUs_sent;

                    m_RLCSRBStats[i].ID = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].ID;

                    m_RLCSRBStats[i].UL_ControlHeaderBytes_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].UL_ControlHeaderBytes_received;

                    m_RLCSRBStats[i].UL_DATA_PDUs_discarded = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].UL_DATA_PDUs_discarded;

                    m_RLCSRBStats[i].UL_DATA_PDUs_outOfWindow = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].UL_DATA_PDUs_outOfWindow;

                    m_RLCSRBStats[i].UL_DATA_PDUs_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].UL_DATA_PDUs_received;

                    m_RLCSRBStats[i].UL_NACKs_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].UL_NACKs_received;

                    m_RLCSRBStats[i].UL_PayloadBytes_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].UL_PayloadBytes_received;

                    m_RLCSRBStats[i].UL_SDUs_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].UL_SDUs_received;

                    m_RLCSRBStats[i].UL_STATUS_PDUs_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.SRB[i].UL_STATUS_PDUs_received;
                }

                DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::eAA.LTE.eNodeB[{0}].Stats.RLC.DRB.Count", m_eNBIndex);
                // The DRB array is rebuilt the same way, at the count the instrument reports now.
                m_DRBCount = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB.Count;
                m_RLCDRBStats = null;
                m_RLCDRBStats = new RLCStats[m_DRBCount];

                // The payload totals restart at zero on each query. They are not carried over
                // between poll cycles.
                double DLBytes = 0;
                double ULBytes = 0;
                for (int i = 0; i < m_DRBCount; i++)
                {
                    m_RLCDRBStats[i] = new RLCStats();

                    m_RLCDRBStats[i].DL_ControlHeaderBytes_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].DL_ControlHeaderBytes_sent;

                    m_RLCDRBStats[i].DL_NACKs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].DL_NACKs_sent;

                    m_RLCDRBStats[i].DL_NEW_DATA_PDUs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].DL_NEW_DATA_PDUs_sent;

                    m_RLCDRBStats[i].DL_PayloadBytes_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].DL_PayloadBytes_sent;

                    m_RLCDRBStats[i].DL_RETX_PDUs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].DL_RETX_PDUs_sent;

                    m_RLCDRBStats[i].DL_SDUs_dropped = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].DL_SDUs_dropped;

                    m_RLCDRBStats[i].DL_SDUs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].DL_SDUs_sent;
                    DevelopmentLibraryServices.DLSLogging.Trace("DL SDU Sent value rec'd by Query : " + "m_RLCDRBStats[" + i.ToString() + "].DL_SDUs_sent : " + m_RLCDRBStats[i].DL_SDUs_sent);

                    m_RLCDRBStats[i].DL_STATUS_PDUs_sent = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].DL_STATUS_PDUs_sent;

                    m_RLCDRBStats[i].ID = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].ID;

                    m_RLCDRBStats[i].UL_ControlHeaderBytes_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].UL_ControlHeaderBytes_received;

                    m_RLCDRBStats[i].UL_DATA_PDUs_discarded = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].UL_DATA_PDUs_discarded;

                    m_RLCDRBStats[i].UL_DATA_PDUs_outOfWindow = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].UL_DATA_PDUs_outOfWindow;

                    m_RLCDRBStats[i].UL_DATA_PDUs_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].UL_DATA_PDUs_received;

                    m_RLCDRBStats[i].UL_NACKs_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].UL_NACKs_received;

                    m_RLCDRBStats[i].UL_PayloadBytes_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].UL_PayloadBytes_received;

                    m_RLCDRBStats[i].UL_SDUs_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].UL_SDUs_received;

                    m_RLCDRBStats[i].UL_STATUS_PDUs_received = m_eAA.LTE.eNodeB[m_eNBIndex].Stats.RLC.DRB[i].UL_STATUS_PDUs_received;

                    // DL uses the bytes sent and UL uses the bytes received, taken from the values
                    // just copied into the array.
                    DLBytes += m_RLCDRBStats[i].DL_PayloadBytes_sent;
                    ULBytes += m_RLCDRBStats[i].UL_PayloadBytes_received;

                    DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::TDD LTE RLC Payload byte Size, DL_PayloadBytes_sent,DLRLCTotalSize,UL_PayloadBytes_received,ULRLCTotalSize,SecondsElapsed",
                        m_RLCDRBStats[i].DL_PayloadBytes_sent, DLBytes, m_RLCDRBStats[i].UL_PayloadBytes_received, ULBytes, SecondsElapsed);
                }
                // RLC throughput counts only DRB payload bytes; SRB traffic is left out. For
                // example, 3 MB downlink over 30 s gives 3,000,000*8/30/1024 ≈ 781 kbps.
                m_rlcDLThroughput = DLBytes * 8 / SecondsElapsed;

                m_rlcDLThroughput /= 1024;

                // The UL RLC throughput uses the same formula and the same SecondsElapsed as DL,
                // so both describe the same window.
                m_rlcULThroughput = ULBytes * 8 / SecondsElapsed;
                m_rlcULThroughput /= 1024;

                DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::TDD LTE DL/UL RLC data throughput stats,", m_rlcDLThroughput, m_rlcULThroughput);
            }
        }
        /// <summary>
        /// Thread handler if
        /// </summary>
        private void ThreadHandler()
        {

            // The poll loop runs until StopLogging sets m_bStopLogging. StopLogging joins this
            // thread, so each cycle must end for the join to return.
            while (m_bStopLogging != true)
            {

                // A new stopwatch measures each cycle, including the time spent waiting for the
                // lock in QueryResult4IT.
                System.Diagnostics.Stopwatch cycleTime = new System.Diagnostics.Stopwatch();
                cycleTime.Start();
                try
                {
                    // Only the network emulator path is polled here. With a protocol tester
                    // present the loop just sleeps until stopped.
                    if (!m_eNBRef.LTERef.DLSRef.SelectedPlaform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.Protocol_Tester])
                    {
                        // This thread calls QueryResult4IT directly, not Query. Its cycles update
                        // the fields but never change m_Passed and never start another thread.
                        QueryResult4IT();
                    }
                }
                catch (Exception se)
                {
                    // A failing cycle is only traced. The loop keeps retrying about once a second
                    // until the stop flag is set.
                    DLSMain.InstrumentAPITrace(se.Message);
                }
                cycleTime.Stop();
                // The loop paces itself to about one query per second. When a query takes longer
                // than 1000 ms, the next cycle starts at once without sleeping.
                int waitTime = 1000 - (int)cycleTime.ElapsedMilliseconds;
                if (waitTime > 0)
                {
                    // A one-second cycle is kept by sleeping for what is left. For example, a
                    // query taking 300 ms is followed by a 700 ms sleep.
                    System.Threading.Thread.Sleep(waitTime);
                }
            }
        }
        /// <summary>
        /// This Query() shoud be called after StopLogging or During Test execution
        /// </summary>
        /// <returns></returns>
        public DLSResultEnum Query()
        {
            // The value becomes DLS_SUCCESS only after the chosen branch finishes. The protocol
            // tester branch returns DLS_ERROR early when no snapshot exists.
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            try
            {
                // Without a protocol tester the instrument is read directly. With one, the values
                // come from the database logger's snapshot.
                if (!m_eNBRef.LTERef.DLSRef.SelectedPlaform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.Protocol_Tester])
                {
                    DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("Query eNodeB[{0}] RLCMAC Stats once", m_eNBIndex);
                    // The one-off reading happens before the thread is started, so a failure here
                    // throws before any poll thread exists.
                    QueryResult4IT();
                    // The poll thread is created once. Later Query calls reuse it until
                    // StopLogging clears it.
                    if (this.ContinuousQuery)
                    {
                        // Only the first Query with ContinuousQuery set creates the thread. Later
                        // calls see the stored reference and start nothing.
                        if (m_QueryThread == null)
                        {
                            // A new Thread is a foreground thread by default, so it keeps the
                            // process alive until StopLogging ends its loop.
                            m_QueryThread = new System.Threading.Thread(this.ThreadHandler);
                            m_QueryThread.Start();
                        }
                    }                  
                }
                else //TDD query from CS8
                {
                    // This branch reads no instrument. It relies on the snapshot the logger has
                    // gathered.
                    DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::TDD LTE.eNodeB[{0}].Stats.Query ", m_eNBIndex);
                    if (m_RLCMACStats == null)
                    {
                        // The protocol tester path reads snapshots gathered by the logger, so a
                        // StartLogging with the database option enabled must come first.
                        throw new DLSException("StarLogging will be called first.");
                    }
                    DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::TDD LTE.eNodeB[{0}].Stats.MAC Stats query", m_eNBIndex);
                    // The snapshot's contents are whatever the logger holds at this moment. This
                    // method does not trigger a fresh instrument reading.
                    StatsQuery stats = m_RLCMACStats.GetCurrentQueryStats();
                    // A missing snapshot is reported as DLS_ERROR and a failed step, not as an
                    // exception.
                    if (stats == null)
                    {
                        DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("Can not receive any RLC or MAC messages from E2010");
                        result = DLSResultEnum.DLS_ERROR;
                        m_Passed = false;
                        return result;
                    }
                    // These six MAC counters are copied from the snapshot.
                    // m_MACUnexpRetransmissions keeps its earlier value.
                    m_HARQ_ACKs_reportedByRN = stats.MACStats.HARQ_ACKs_reportedByRN;
                    m_HARQ_ACKs_reportedByUE = stats.MACStats.HARQ_ACKs_reportedByUE;
                    m_HARQ_NACKs_reportedByRN = stats.MACStats.HARQ_NACKs_reportedByRN;
                    m_HARQ_NACKs_reportedByUE = stats.MACStats.HARQ_NACKs_reportedByUE;
                    m_HARQ_RetransSentByUE = stats.MACStats.HARQ_retransmissions_sentByUE;
                    m_HARQ_RetransSentByRN = stats.MACStats.HARQ_retransmissions_sentByRN;

                    // The snapshot's time stamps replace the fields and feed the elapsed-time
                    // calculation below.
                    m_QueryTime = stats.QueryTime;
                    m_ResetTime = stats.ResetTime;

                    // ToArray copies the lists, so the loops below work on fixed arrays even if
                    // the logger's lists change.
                    Miroria.Logger.eNodeB_Stats_TBS[] tempstatsDL = stats.MACStats.TBS_assignedInDL.ToArray();
                    Miroria.Logger.eNodeB_Stats_TBS[] tempstatsUL = stats.MACStats.TBS_assignedInUL.ToArray();

                    double bytes = 0;
                    double ulbytes = 0;
                    // This does the same elapsed-time floor as QueryResult4IT. The TDD path and
                    // the IT path must keep this arithmetic identical so their throughput figures
                    // compare.
                    double SecondsElapsed = (DateTime.Parse(m_QueryTime) - DateTime.Parse(m_ResetTime)).TotalSeconds;
                    if (SecondsElapsed < 1)
                    {
                        SecondsElapsed = 1;
                    }
                    DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::TDD LTE DL RLC/MAC Query time and reset time,", m_QueryTime,m_ResetTime);
                    for (int i = 0; i < tempstatsDL.Length; i++)
                    {
                        bytes += tempstatsDL[i].Size * tempstatsDL[i].Count;
                        DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::TDD LTE DL MAC TB Size, count and total bytes,", tempstatsDL[i].Size, tempstatsDL[i].Count, bytes);
                    }
                    // This has the same kbps formula as QueryResult4IT, applied to the TBS list
                    // from the logger snapshot and not to the live instrument.
                    m_macDLThroughput = bytes * 8 / SecondsElapsed;
                    m_macDLThroughput /= 1024;
                    DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::TDD LTE DL MAC data throughput stats,", m_macDLThroughput);
                    for (int i = 0; i < tempstatsUL.Length; i++)
                    {
                        ulbytes += tempstatsUL[i].Size * tempstatsUL[i].Count;
                        DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::TDD LTE UL MAC TB Size, count and total bytes,", tempstatsUL[i].Size,
                           tempstatsUL[i].Count, ulbytes);
                    }
                    m_macULThroughput = ulbytes * 8 / SecondsElapsed;
                    m_macULThroughput /= 1024;
                    DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::TDD LTE UL MAC data throughput stats,kbps", m_macULThroughput);


                    DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::TDD LTE.eNodeB[{0}].Stats.RLC.SRB.Count", m_eNBIndex);
                    // The SRB array is sized from the snapshot's list and filled by copying from
                    // the logger's type into the nested RLCStats type.
                    m_SRBCount = stats.RLCSRBStats.Count;
                    m_RLCSRBStats = null;
                    m_RLCSRBStats = new RLCStats[m_SRBCount];
                    for (int i = 0; i < m_SRBCount; i++)
                    {

                        m_RLCSRBStats[i] = new RLCStats();

                        m_RLCSRBStats[i].DL_ControlHeaderBytes_sent = stats.RLCSRBStats[i].DL_ControlHeaderBytes_sent;

                        m_RLCSRBStats[i].DL_NACKs_sent = stats.RLCSRBStats[i].DL_NACKs_sent;

                        m_RLCSRBStats[i].DL_NEW_DATA_PDUs_sent = stats.RLCSRBStats[i].DL_NEW_DATA_PDUs_sent;

                        m_RLCSRBStats[i].DL_PayloadBytes_sent = stats.RLCSRBStats[i].DL_PayloadBytes_sent;

                        m_RLCSRBStats[i].DL_RETX_PDUs_sent = stats.RLCSRBStats[i].DL_RETX_PDUs_sent;

                        m_RLCSRBStats[i].DL_SDUs_dropped = stats.RLCSRBStats[i].DL_SDUs_dropped;

                        m_RLCSRBStats[i].DL_SDUs_sent = stats.RLCSRBStats[i].DL_SDUs_sent;

                        m_RLCSRBStats[i].DL_STATUS_PDUs_sent = stats.RLCSRBStats[i].DL_STATUS_PDUs_sent;

                        m_RLCSRBStats[i].ID = stats.RLCSRBStats[i].ID;

                        m_RLCSRBStats[i].UL_ControlHeaderBytes_received = stats.RLCSRBStats[i].UL_ControlHeaderBytes_received;

                        m_RLCSRBStats[i].UL_DATA_PDUs_discarded = stats.RLCSRBStats[i].UL_DATA_PDUs_discarded;

                        m_RLCSRBStats[i].UL_DATA_PDUs_outOfWindow = stats.RLCSRBStats[i].UL_DATA_PDUs_outOfWindow;

                        m_RLCSRBStats[i].UL_DATA_PDUs_received = stats.RLCSRBStats[i].UL_DATA_PDUs_received;

                        m_RLCSRBStats[i].UL_NACKs_received = stats.RLCSRBStats[i].UL_NACKs_received;

                        m_RLCSRBStats[i].UL_PayloadBytes_received = stats.RLCSRBStats[i].UL_PayloadBytes_received;

                        m_RLCSRBStats[i].UL_SDUs_received = stats.RLCSRBStats[i].UL_SDUs_received;

                        m_RLCSRBStats[i].UL_STATUS_PDUs_received = stats.RLCSRBStats[i].UL_STATUS_PDUs_received;
                    }
                    DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::TDD LTE.eNodeB[0].Stats.RLC.DRB.Count");
                    // The DRB array is rebuilt from the snapshot in the same way, and its payload
                    // bytes feed the RLC throughput.
                    m_DRBCount = stats.RLCDRBStats.Count;
                    m_RLCDRBStats = null;
                    m_RLCDRBStats = new RLCStats[m_DRBCount];

                    double DLBytes = 0;
                    double ULBytes = 0;
                    for (int i = 0; i < m_DRBCount; i++)
                    {
                        m_RLCDRBStats[i] = new RLCStats();

                        m_RLCDRBStats[i].DL_ControlHeaderBytes_sent = stats.RLCDRBStats[i].DL_ControlHeaderBytes_sent;

                        m_RLCDRBStats[i].DL_NACKs_sent = stats.RLCDRBStats[i].DL_NACKs_sent;

                        m_RLCDRBStats[i].DL_NEW_DATA_PDUs_sent = stats.RLCDRBStats[i].DL_NEW_DATA_PDUs_sent;

                        m_RLCDRBStats[i].DL_PayloadBytes_sent = stats.RLCDRBStats[i].DL_PayloadBytes_sent;

                        m_RLCDRBStats[i].DL_RETX_PDUs_sent = stats.RLCDRBStats[i].DL_RETX_PDUs_sent;

                        m_RLCDRBStats[i].DL_SDUs_dropped = stats.RLCDRBStats[i].DL_SDUs_dropped;

                        m_RLCDRBStats[i].DL_SDUs_sent = stats.RLCDRBStats[i].DL_SDUs_sent;

                        m_RLCDRBStats[i].DL_STATUS_PDUs_sent = stats.RLCDRBStats[i].DL_STATUS_PDUs_sent;

                        m_RLCDRBStats[i].ID = stats.RLCDRBStats[i].ID;

                        m_RLCDRBStats[i].UL_ControlHeaderBytes_received = stats.RLCDRBStats[i].UL_ControlHeaderBytes_received;

                        m_RLCDRBStats[i].UL_DATA_PDUs_discarded = stats.RLCDRBStats[i].UL_DATA_PDUs_discarded;

                        m_RLCDRBStats[i].UL_DATA_PDUs_outOfWindow = stats.RLCDRBStats[i].UL_DATA_PDUs_outOfWindow;

                        m_RLCDRBStats[i].UL_DATA_PDUs_received = stats.RLCDRBStats[i].UL_DATA_PDUs_received;

                        m_RLCDRBStats[i].UL_NACKs_received = stats.RLCDRBStats[i].UL_NACKs_received;

                        m_RLCDRBStats[i].UL_PayloadBytes_received = stats.RLCDRBStats[i].UL_PayloadBytes_received;

                        m_RLCDRBStats[i].UL_SDUs_received = stats.RLCDRBStats[i].UL_SDUs_received;

                        m_RLCDRBStats[i].UL_STATUS_PDUs_received = stats.RLCDRBStats[i].UL_STATUS_PDUs_received;

                        // Only DRB payload bytes are summed, as on the emulator path.
                        DLBytes += m_RLCDRBStats[i].DL_PayloadBytes_sent;
                        ULBytes += m_RLCDRBStats[i].UL_PayloadBytes_received;

                        DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::TDD LTE RLC Payload byte Size, DL_PayloadBytes_sent,DLRLCTotalSize,UL_PayloadBytes_received,ULRLCTotalSize,SecondsElapsed",
                            m_RLCDRBStats[i].DL_PayloadBytes_sent, DLBytes, m_RLCDRBStats[i].UL_PayloadBytes_received, ULBytes, SecondsElapsed);
                    }
                    // The RLC throughput uses the same formula as QueryResult4IT, with the floored
                    // SecondsElapsed taken from the snapshot's time stamps.
                    m_rlcDLThroughput = DLBytes * 8 / SecondsElapsed;
                    m_rlcDLThroughput /= 1024;

                    m_rlcULThroughput = ULBytes * 8 / SecondsElapsed;
                    m_rlcULThroughput /= 1024;

                    DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("get::TDD LTE DL/UL RLC data throughput stats,", m_rlcDLThroughput, m_rlcULThroughput);
                }

                // Reaching this point means the chosen branch finished without throwing.
                result = DLSResultEnum.DLS_SUCCESS;
                // Setting m_Passed is what turns the Error property false. The early
                // snapshot-missing return sets it false instead.
                m_Passed = true;
            }
            catch (Exception e)
            {
                // On failure the poll thread is aborted and cleared so that it does not keep
                // querying after the error is raised.
                if (m_QueryThread != null)
                {
                    // Thread.Abort is used to end the poll thread at once instead of waiting on
                    // the stop flag. The thread reference is then dropped.
                    m_QueryThread.Abort();

                    m_QueryThread = null;
                }
                // m_Passed is not changed on this path, so Error keeps the value from the previous
                // Query.
                throw new DLSError("Error in Querying for LogStatsCounters property", e);
            }

            return result;

        }
        /// <summary>
        /// This releases only the database logger, and only if one was created. Instrument logging
        /// and any poll thread are left to StopLogging.
        /// </summary>
        public void ShutDown()
        {
            if (m_RLCMACStats != null)
            {
                m_RLCMACStats.Shutdown();
            }
        }
       
        /// <summary>
        /// The first member is set to 1, so the second takes 2.
        /// </summary>
        public enum LoggingLevelEnum
        {
            LoggingLevel_PHYandMAC = 1,
            LoggingLevel_RLC
        }

        /// <summary>
        /// StartLogging is 0, the default for the field, and StopLogging is 1.
        /// </summary>
        public enum loggingState
        {
            StartLogging, StopLogging
        }
      
        #region CQI DL Statistics
        /// <summary>
        /// Sat the Result File name of LTE CQI statistics
        /// </summary>
        private string m_FileName;
        /// <summary>
        /// This property is read-only. It returns the DefaultDir placeholder until a start, and
        /// afterwards the test case's CQI folder with a trailing backslash.
        /// </summary>
        [Description("The path of CQI statistics file")]
        public string FilePath
        {
            get
            {
                return m_FilePath;
            }
        }
          /// <summary>
          /// Setting the name before StartLogging replaces the default. The start adds a suffix to
          /// the value held here.
          /// </summary>
          [Description("The name of CQI statistics file")]
        public string CQIFileName
        {
            get
            {
                // After a start, this returns the name with the suffix already added, such as
                // "DataTransfer1.csv".
                return m_FileName;
            }
            set
            {
                m_FileName = value;
            }
        }
          /// <summary>
          /// StartLogging reads this to decide whether to start or to stop.
          /// </summary>
          private loggingState m_loggingstate;
          [Category("Logging Parameters")]
          [Browsable(true)]
          public loggingState LoggingState
          {
              // The value takes effect at the next StartLogging call. Setting it has no effect on
              // its own.
              get { return m_loggingstate; }
              set { m_loggingstate = value; }
          }
          

        #endregion

          [Category("Logging Parameters")]
          [Browsable(true)]
          public bool ContinuousQuery
          {
              get
              {
                  // This setting matters only on the emulator path. It must be true when Query
                  // runs for the poll thread to start, and still true when StopLogging runs for
                  // the thread to be joined.
                  return m_ContinuousQuery;
              }
              set
              {
                  m_ContinuousQuery = value;
              }
          }

        [Description("RLC/MAC Statistics information query time")]
        public string QueryTime
        {
            // A value set here is overwritten by the next query before it is parsed, so it has no
            // effect on the throughput results.
            get { return m_QueryTime; }
            set { m_QueryTime = value; }
        }

        [Description("RLC/MAC Statistics information reset time")]
        public string ResetTime
        {
            // As with QueryTime, the next query replaces any value written here.
            get { return m_ResetTime; }
            set { m_ResetTime = value; }
        }

        [Description("The directory of RLC/MAC Statistics file")]
        public string L2StatsFileDir
        {
            // A folder set here is passed to the logger as given, with no trailing backslash
            // added. Only the placeholder is replaced by the test case folder. StopLogging sets
            // the field back to the placeholder, so the value has to be set again before each
            // start.
            get { return m_L2StatsDir; }
            set { m_L2StatsDir = value; }
        }

        [Category("MAC Stats")]
        [Description("UL HARQ ACKs sent")]
        public uint HARQ_ACKs_reportedByRN
        {
            get
            {
                // The MAC counter properties return the last queried values, or zero before any
                // query or after InitializeVars.
                return m_HARQ_ACKs_reportedByRN;
            }
        }
        [Category("MAC Stats")]
        [Description("DL HARQ ACKs received")]
        public uint HARQ_ACKs_reportedByUE
        {
            get
            {
                return m_HARQ_ACKs_reportedByUE;
            }
        }
        [Category("MAC Stats")]
        [Description("UL HARQ NACKs sent")]
        public uint HARQ_NACKs_reportedByRN
        {
            get
            {
                return m_HARQ_NACKs_reportedByRN;
            }
        }

        [Category("MAC Stats")]
        [Description("DL HARQ NACKs received")]
        public uint HARQ_NACKs_reportedByUE
        {
            get
            {
                return m_HARQ_NACKs_reportedByUE;
            }
        }
        [Category("MAC Stats")]
        [Description("UL Unexpected RETX received")]
        public uint HARQ_UnexpectedRetransmissions
        {
            get
            {
                // This value changes only on the emulator path, because the protocol tester
                // snapshot does not supply it.
                return m_MACUnexpRetransmissions;
            }
        }
        [Category("MAC Stats")]
        [Description("UL HARQ RETX received")]
        public uint HARQ_RetransmissionsSentByUE
        {
            get
            {
                return m_HARQ_RetransSentByUE;
            }
        }
        [Category("MAC Stats")]
        [Description("DL HARQ RETX sent")]
        public uint HARQ_RetransmissionsSentByRN
        {
            get
            {
                return m_HARQ_RetransSentByRN;
            }
        }
        [Category("RLC Stats")]
        [Description("RLC DRB Count")]
        public int DRBCount
        {
            get
            {
                // This returns -1 until the first query and the DRB count of the last query after
                // that.
                return m_DRBCount;
            }
        }
        [Category("RLC Stats")]
        [Description("RLC SRB Count")]
        public int SRBCount
        {
            get
            {
                return m_SRBCount;
            }
        }
        [Category("RLC Stats")]
        [Description("RLC SRB Statistics information")]
        public RLCStats[] RLCSRBStats
        {
            get
            {
                // The array is null until the first successful query. After that it is the array
                // assigned by the most recent query.
                return m_RLCSRBStats;
            }
        }
        [Category("RLC Stats")]
        [Description("RLC DRB Statistics information")]
        public RLCStats[] RLCDRBStats
        {
            get
            {
                return m_RLCDRBStats;
            }
        }
        [Category("Throughput")]
        [Description("DL average throughput of MAC")]
        public double DL_averageMACThroughput
        {
            get
            {
                // Like the other throughputs, this is in kbit/s with a 1024 divisor, averaged from
                // the last Stats reset to the last query.
                return m_macDLThroughput;
            }
        }
        [Category("Throughput")]
        [Description("UL average throughput of MAC")]
        public double UL_averageMACThroughput
        {
            get
            {
                return m_macULThroughput;
            }
        }
        [Category("Throughput")]
        [Description("DL average throughput of RLC")]
        public double DL_averageRLCThroughput
        {
            get
            {
                return m_rlcDLThroughput;
            }
        }
        [Category("Throughput")]
        [Description("UL average throughput of RLC")]
        public double UL_averageRLCThroughput
        {
            get
            {
                return m_rlcULThroughput;
            }

        }
          /// <summary>
          /// This is a plain holder for one radio bearer's RLC counters, copied field by field from
          /// the instrument or from the logger snapshot. All counters are unsigned 32-bit values.
          /// </summary>
          public class RLCStats
        {
            /// <summary>
            /// Inside LogRLCMACStatistics, the unqualified name RLCStats binds to this nested
            /// class. That is why the logger callback writes Miroria.Logger.RLCStats for the
            /// logger's own type, and why Query copies field by field from that type into this one.
            /// </summary>
            public uint DL_ControlHeaderBytes_sent;
            public uint DL_NACKs_sent;
            public uint DL_NEW_DATA_PDUs_sent;
            public uint DL_PayloadBytes_sent;
            public uint DL_RETX_PDUs_sent;
            public uint DL_SDUs_dropped;
            public uint DL_SDUs_sent;
            public uint DL_STATUS_PDUs_sent;
            public uint ID;
            public uint UL_ControlHeaderBytes_received;
            public uint UL_DATA_PDUs_discarded;
            public uint UL_DATA_PDUs_outOfWindow;
            public uint UL_PayloadBytes_received;
            public uint UL_SDUs_received;
            public uint UL_DATA_PDUs_received;
            public uint UL_NACKs_received;
            public uint UL_STATUS_PDUs_received;
            
        }
         
    }


}
