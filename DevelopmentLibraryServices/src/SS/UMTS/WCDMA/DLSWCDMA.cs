/*
 * Two instrument steps drive network emulators. Initiate3GToLTEHandover takes the E2010 emulator
 * from the selected platform and asks it to start a 3G-to-LTE inter-RAT handover to the chosen
 * target, with a static lock keeping calls one at a time. MACeStatistics starts, stops and queries
 * MAC-e statistics logging on the SR3420 emulator's stats object. It keeps m_IsLogging and
 * m_IsLoggingToFile in step with the commands it has sent. StartLogging must come before
 * StopLogging or Query, and each of those throws otherwise. LogMACeStatistics offers the same
 * behaviour as a browsable, COM-visible class.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using AT4wireless.E2010Driver;
using eAirAccess.API;
using eAirAccessInterfaces;
using DevelopmentLibraryServices.SS.UMTS.WCDMA;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    #region --- Initiate3GToLTEHandover ---
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class Initiate3GToLTEHandover : BaseActionStep
    {
        /// <summary>
        /// List of valid HandoverTarget Ids for Initiate3GToLTEHandover.
        /// </summary>
        public enum HandoverTargetIdEnum
        {
            /// <summary>
            /// Each value is cast to int and passed unchanged as the handover target id, so
            /// changing a number changes which target the emulator is asked to use.
            /// </summary>
            Target_LTE_cell1 = 1,
            Target_UTRAN_NodeB1_Cell1 = 3,
            Target_UTRAN_NodeB1_Cell2 = 4,
            Target_UTRAN_NodeB2_Cell1 = 5,
            Target_UTRAN_NodeB2_Cell2 = 6,
            Target_UTRAN_NodeB3_Cell1 = 7,
            Target_UTRAN_NodeB3_Cell2 = 8,
            Target_eHRPD_sector1 = 11,
            Target_eHRPD_sector2 = 12,
            Target_1XRTT_bts1 = 13,
            Target_1XRTT_bts2 = 14
        }

        /// <summary>
        /// Static, so every instance shares this one lock and Invoke calls across all instances run
        /// one at a time.
        /// </summary>
        [NonSerialized]
        protected static object m_Iniate3GToLTEHandover_Lock = new object();

        /// <summary>
        /// Not serialized, so it holds a value only when the constructor set it; Invoke reaches the
        /// E2010 emulator through it.
        /// </summary>
        [NonSerialized]
        internal DLSMain DLSRef;

        private HandoverTargetIdEnum m_HandoverTargetId;

        public HandoverTargetIdEnum TargetId
        {
            get { return m_HandoverTargetId; }
            set { m_HandoverTargetId = value; }
        }

        protected override void InitializeVars()
        {
            // The default target is LTE cell 1, value 1, which Invoke uses when TargetId was never
            // set.
            m_HandoverTargetId = HandoverTargetIdEnum.Target_LTE_cell1;
        }

        public Initiate3GToLTEHandover(DLSMain instance)
        {
            // Set top-level pointer
            this.DLSRef = instance;

            // Reset member variables
            InitializeVars();
        }

        public override DLSResultEnum Invoke()
        {
            lock (m_Iniate3GToLTEHandover_Lock)
            {
                // Any failure in the try block is rethrown, so this method either returns
                // DLS_SUCCESS or throws; DLS_ERROR is never returned.
                DLSResultEnum rtnVal = DLSResultEnum.DLS_ERROR;
               
                try
                {   

                    // The cast throws if a different wrapper is registered under the E2010 key,
                    // and that lands in the catch below.
                    CeAirAccess eAAWrap = (CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    eAirAccessAPI eAAObj = eAAWrap.m_eAAObj;
                    // The trace runs before the instrument call, so the log records the request
                    // even when the call fails.
                    DLSMain.InstrumentAPITrace("eAA.InitiateIRATHandover", eAAHandoverTypeEnum.eAA_HANDOVER_TYPE_3G_TO_LTE, this.m_HandoverTargetId);
                    eAAObj.InitiateIRATHandover(eAAHandoverTypeEnum.eAA_HANDOVER_TYPE_3G_TO_LTE,(int) this.m_HandoverTargetId);
                  
                    rtnVal = DLSResultEnum.DLS_SUCCESS;
                }
                catch (Exception e)
                {
                    // Only the message of the caught exception is kept; its type and stack are not
                    // carried into the new exception.
                    throw new Exception("Error occurred during InitiateIRATHandover : " + e.Message);
                }
                return rtnVal;
            }
        }

        /// <summary>
        /// invokes step and initiates handover transfer.
        /// </summary>
        /// <param name="TargetId">Target to Transfer</param>
        /// <returns>Result of the handover request</returns>
        public DLSResultEnum Invoke(HandoverTargetIdEnum TargetId)
        {
            // The target is stored on the instance, so later parameterless Invoke calls reuse it.
            this.TargetId = TargetId;
            return this.Invoke();
        }
    }
    #endregion

    #region --- MACeStatistics ---
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class MACeStatistics : BaseLoggingStep,IQueryStep
    {
        /// <summary>
        /// Chooses what StartLogging does: StartLogging configures and starts collection,
        /// StopLogging sends it to StopLogging instead.
        /// </summary>
        public enum loggingState
        {
            StartLogging,
            StopLogging
        }

        /// <summary>
        /// The route to the SR3420 emulator handle, through UMTSRef and DLSRef.
        /// </summary>
        [NonSerialized]
        internal WCDMA WCDMARef;
               
        //State Variables for MACeStatistics Test 
        private bool m_IsLoggingToFile;
        /// <summary>
        /// Filled by Query through a ref argument and reset to 0 when each Query begins, so a
        /// failed query leaves 0.
        /// </summary>
        private double m_PhysicalThroughput;        
        /// <summary>
        /// Set to true only after a rate was read; Error reports the inverse, so Error is true
        /// before the first successful Query.
        /// </summary>
        private bool m_Passed;
        private loggingState m_loggingstate;

        //Public property to set file path
        public string FilePath
        {
            get
            {
                return m_FilePath;
            }
            set
            {
                this.m_FilePath = value;
            }
        }

        public double PhysicalThroughput
        {
            get
            {
                return this.m_PhysicalThroughput;
            }
        }

        public bool Error
        {
            get
            {
                if (m_Passed)
                    return false;
                else
                    return (true);
            }
        }

        /// <summary>
        /// Neither timestamp property is supported; both always throw DLSWarning.
        /// </summary>
        public DateTime TimeStamp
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

        public MACeStatistics(WCDMA instance)
        {
            WCDMARef = instance;
            InitializeVars();
        }

        /// <summary>
        /// A null m_FilePath means statistics are not written to a file. m_Passed is not reset
        /// here.
        /// </summary>
        protected override void InitializeVars()
        {
            this.m_FilePath = null;
            this.m_IsLogging = false;
            this.m_IsLoggingToFile = false;
            this.m_PhysicalThroughput = 0;
            this.m_loggingstate = loggingState.StartLogging;
        }

        public bool IsLogging()
        {
            return m_IsLogging;
        }

        public bool IsLoggingToFile()
        {
            return m_IsLoggingToFile;
        }


        [Browsable(true)]
        [Category("Logging Parameters")]
        public loggingState LoggingState
        {
            get
            {
                return this.m_loggingstate;
            }
            set
            {
                this.m_loggingstate = value;
            }
        }

        public override DLSResultEnum StartLogging()
        {
            DLSLogging.Trace("Executing MACeStatistics.Startlogging() : Logging State = " + m_loggingstate.ToString());
            // This guard runs before the state check. With LoggingState set to StopLogging while
            // logging is active, the call throws this warning instead of stopping. When not
            // logging, StopLogging's own warning is caught below and rethrown as DLSError.
            if (IsLogging())
            {
                throw new DLSWarning("MACeStats Logging is already started.");
            }
            DLSResultEnum result =  DLSResultEnum.DLS_ERROR;
            try
            {
                if (m_loggingstate == loggingState.StartLogging)
                {
                    AAHSWrapper NE = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);

                    AirAccessHSLib.AirAccessStats eAAObj = (AirAccessHSLib.AirAccessStats)NE.Stats;
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS.Stats.SetMACeStatistics", AirAccessHSLib.AAHS_STATS_OPERATION_ENUM.AAHS_RESET_THEN_START_STATS_LOGGING, 0);
                    // Resetting before starting clears counts from any earlier run. The file name
                    // is then set before file logging is enabled, and a plain start follows.
                    eAAObj.SetMACeStatistics(AirAccessHSLib.AAHS_STATS_OPERATION_ENUM.AAHS_RESET_THEN_START_STATS_LOGGING, 0);
                    if (m_FilePath != null)
                    {
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS.Stats.SetStatsLoggingFileName", AirAccessHSLib.AAHS_LOGGING_TYPE_ENUM.AAHS_CELL_LOGGING_TYPE, m_FilePath);
                        eAAObj.SetStatsLoggingFileName(AirAccessHSLib.AAHS_LOGGING_TYPE_ENUM.AAHS_CELL_LOGGING_TYPE, m_FilePath);
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS.Stats.SetStatsLoggingState", AirAccessHSLib.AAHS_LOGGING_TYPE_ENUM.AAHS_CELL_LOGGING_TYPE, AirAccessHSLib.AAHS_BOOL_ENABLED_DISABLED.AAHS_ENABLED);
                        eAAObj.SetStatsLoggingState(AirAccessHSLib.AAHS_LOGGING_TYPE_ENUM.AAHS_CELL_LOGGING_TYPE, AirAccessHSLib.AAHS_BOOL_ENABLED_DISABLED.AAHS_ENABLED);
                        // Records that file logging was enabled, so StopLogging knows to disable
                        // it.
                        m_IsLoggingToFile = true;
                    }
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS.Stats.SetMACeStatistics", AirAccessHSLib.AAHS_STATS_OPERATION_ENUM.AAHS_START_STATS_LOGGING, 0);
                    eAAObj.SetMACeStatistics(AirAccessHSLib.AAHS_STATS_OPERATION_ENUM.AAHS_START_STATS_LOGGING, 0);
                    result = DLSResultEnum.DLS_SUCCESS;
                    m_IsLogging = true;
                }
                else
                {
                   result = StopLogging();
                }
            }
            catch (Exception e)
            {
                // The flags are cleared so a retry passes the guard, even though earlier
                // instrument calls may already have taken effect.
                m_IsLogging = false;
                m_IsLoggingToFile = false;
                throw new DLSError("Error occurred in starting MACe Statistics", e);
            }
            return result;
        }

        /// <summary>
        /// The path stays in m_FilePath for later StartLogging calls; passing null turns off file
        /// logging for this start.
        /// </summary>
        public DLSResultEnum StartLogging( string logFileName)
        {
            m_FilePath = logFileName;
            return StartLogging(); 
        }

        public override DLSResultEnum StopLogging()
        {
            if (!IsLogging())
            {
                throw new DLSWarning("MACeStats Logging is already stopped or it is not started.");
            }
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                AAHSWrapper NE = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSLib.AirAccessStats eAAObj = (AirAccessHSLib.AirAccessStats)NE.Stats;
                // File logging is disabled before statistics stop, and only when StartLogging
                // enabled it.
                if (IsLoggingToFile())
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS.Stats.SetStatsLoggingState", AirAccessHSLib.AAHS_LOGGING_TYPE_ENUM.AAHS_CELL_LOGGING_TYPE, AirAccessHSLib.AAHS_BOOL_ENABLED_DISABLED.AAHS_DISABLED);
                    eAAObj.SetStatsLoggingState(AirAccessHSLib.AAHS_LOGGING_TYPE_ENUM.AAHS_CELL_LOGGING_TYPE, AirAccessHSLib.AAHS_BOOL_ENABLED_DISABLED.AAHS_DISABLED);
                }
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS.Stats.SetMACeStatistics", AirAccessHSLib.AAHS_STATS_OPERATION_ENUM .AAHS_STOP_STATS_LOGGING, 0);
                eAAObj.SetMACeStatistics(AirAccessHSLib.AAHS_STATS_OPERATION_ENUM.AAHS_STOP_STATS_LOGGING, 0);
                result = DLSResultEnum.DLS_SUCCESS;
                // The flags are cleared only after both instrument calls succeed; if either fails
                // they stay true, so StopLogging can be called again.
                m_IsLogging = false;
                m_IsLoggingToFile = false;
            }
            catch (Exception e)
            {
                throw new DLSError("Error occurred in stopping MACe Statistics",e);
            }

            return result;
        }
        /// <summary>
        /// Reads the average MAC-e data rate into PhysicalThroughput. It needs logging to be
        /// active, and success sets Error to false.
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
                    AAHSWrapper NE = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                    AirAccessHSLib.AirAccessStats eAAObj = (AirAccessHSLib.AirAccessStats)NE.Stats;
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS.Stats.GetMACeAverageDataRate");
                    // The instrument writes the rate straight into m_PhysicalThroughput through
                    // the ref argument.
                    eAAObj.GetMACeAverageDataRate(ref this.m_PhysicalThroughput);
                    m_Passed = true;
                    result = DLSResultEnum.DLS_SUCCESS;
                }
                else
                    throw new DLSError("Cannot get valid data rate if MACe Statistics logging is not started");
            }
            catch (Exception e)
            {

                // This also wraps the not-started error thrown inside the try, so callers get a
                // DLSError whose inner exception is that DLSError.
                throw new DLSError("Error in getting MACe Average Data Rate", e);

            }
            return result;

        }
    }

    /// <summary>
    /// The public, COM-visible form of MACeStatistics; the base class is hidden from browsers and
    /// editors.
    /// </summary>
    [Serializable]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class LogMACeStatistics : MACeStatistics
    {
        public LogMACeStatistics(WCDMA instance)
            : base(instance)
        {
            // The base constructor already assigned the same instance, so this assignment changes
            // nothing.
            WCDMARef = instance;
        }
    }

    #endregion
}
