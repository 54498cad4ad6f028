using System;
using eAirAccess;
using eAirAccess.API;
using eAirAccessInterfaces;
using DevelopmentLibraryServices.Instruments;
using System.ComponentModel;
using System.Runtime.Remoting.Messaging;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Starts/stops logging and queries for status of logging
    /// <para>This implementation is only available for LTE systems.</para>
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class LogStatistics : BaseLoggingStep , IQueryStep
    {

        #region Instance Variables

        /// <summary>
        /// Network element for which the logging filter level is set
        /// </summary>
        private const eAALoggingNetworkElementEnum LoggingNetworkElement = (eAALoggingNetworkElementEnum)1;

        /// <summary>
        /// The emulator reference is not serialized, so a deserialized step has no LTE link until
        /// it is set again.
        /// </summary>
        [NonSerialized]
        internal LTE LTERef;

        private LoggingLevelEnum m_LoggingLevel;
        private int m_LogFilterValue;
        private bool m_LogFilterValue_IsDirty;
        private bool m_IsLoggingStarted;
        /// <summary>
        /// These two fields record a start or stop that was requested while disconnected, so Commit
        /// can replay it later.
        /// </summary>
        private bool m_StartLogging;
        private bool m_StartLogging_IsDirty;

        /// <summary>
        /// This is false until a Query succeeds, so Error reports true before the first successful
        /// query.
        /// </summary>
        bool m_Passed;
        private loggingState m_loggingstate;
           
        #endregion

        #region Properties

        /// <summary>
        /// Specifies the logging file path.</summary>
        /// <remarks>This property gets and sets the value of logging file path of the instrument</remarks>
        public string FilePath
        {
            get
            {
                return m_FilePath;
            }
            set
            {
                m_FilePath = value;
            }
        }

        /// <summary>
        /// Specifies LTE Logging Level.<para>Default value: LoggingLevel_PHYandMAC</para>
        /// <para>Set to LoggingLevel_PHYandMAC to indicate PHY and MAC level logging.
        /// This provides information including messages transmitted and received,
        /// HARQ, BCH and DCI decode statistics</para>
        /// <para>Set to LoggingLevel_RLC to indicate RLC level information including
        /// acknowledgement, data exchange and retransmit count during RLC AM mode.
        /// This can only be done when eNodeB is in DATA CONNECTED state(i.e after call is started)</para>
        /// </summary>
        public LoggingLevelEnum LogLevel
        {
            get { return m_LoggingLevel; }
            set { m_LoggingLevel = value; }
        }

        /// <summary>
        /// Used to filter the logged content.<para>Default value: 2047</para>
        /// </summary>
        public int LogFilterLevel
        {
            get { return m_LogFilterValue; }
            set
            {
                // The new filter is only sent on the next StartLogging, and only while this flag
                // stays set.
                m_LogFilterValue = value;
                DLSLogging.Trace("L1L2 Log Filter value set to ", value);
                m_LogFilterValue_IsDirty = true;
            }
        }


        /// <summary>
        /// Indicates if logging of LTE messages have started and if file write is in progress. It a readonly property
        /// </summary>
        public bool IsLoggingStarted
        {
            get { return m_IsLoggingStarted; }
        }
        #endregion

        #region Ctor

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="instance">LTE instance</param>
        public LogStatistics(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }

        #endregion



        /// <summary>
        /// Error Indicator
        /// </summary>
        /// <returns>true if error; false if success</returns>
        public bool Error
        {
            get
            {
                // This reflects only the most recent Query; starting or stopping logging does not
                // change it.
                if (m_Passed)
                    return false;
                else
                    return true;
            }
        }


        /// <summary>
        /// Query step timestamp in string format. Not supported by this step.
        /// </summary>
        public string TimeStampAsString
        {
            // Callers that enumerate IQueryStep members will get an exception from these
            // timestamps.
            get { throw new DLSException("not supported"); }
        }

        /// <summary>
        /// Query step timestamp. Not supported by this step.
        /// </summary>
        public DateTime TimeStamp
        {
            get { throw new DLSException("not supported"); }
        }

        [Category("Logging Parameters")]
        [Browsable(true)]
        public loggingState LoggingState
        {
            get { return m_loggingstate; }
            set { m_loggingstate = value; } 
        }

       
        protected override void InitializeVars()
        {
            m_IsLogging = false;
            m_FilePath = null;
            m_LoggingLevel = LoggingLevelEnum.LoggingLevel_PHYandMAC;

            // The default filter of 2047 is marked dirty so the first StartLogging with a
            // connection sends it to the instrument.
            m_LogFilterValue = 2047;
            m_LogFilterValue_IsDirty = true;

            m_IsLoggingStarted = false;
            m_StartLogging = false;
            m_StartLogging_IsDirty = false;
            // The default state means a plain StartLogging call starts logging; set StopLogging to
            // make the same call stop it instead.
            m_loggingstate = loggingState.StartLogging;
        }

        /// <summary>
        /// Initiate logging and commits the configuration to the instrument.
        /// It uses FilePath and LogLevel to start L2 logging.
        /// </summary>
        /// <returns>DLSResultEnum.DLS_SUCCESS/DLSResultEnum.Error</returns>
        public override DLSResultEnum StartLogging()
        {
            DLSResultEnum lResult = DLSResultEnum.DLS_ERROR;
            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess AAInstr =
                   (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI eAAObj = AAInstr.m_eAAObj;

                DLSLogging.Trace("Executing LogStatistics.Startlogging() : Logging State = " + m_loggingstate.ToString());

                if (eAAObj != null)
                {
                    // The filter level must be applied before StartLogging so the new log session
                    // uses it.
                    if (m_LogFilterValue_IsDirty)
                    {
                        DLSMain.InstrumentAPITrace("eAA.LTE.SetLoggingFilterLevel", LoggingNetworkElement, m_LoggingLevel, m_LogFilterValue);
                        eAAObj.LTE.SetLoggingFilterLevel(LoggingNetworkElement, m_LoggingLevel, m_LogFilterValue);
                        m_LogFilterValue_IsDirty = false;
                    }

                    // LoggingState, not the method name, decides the action, so StartLogging can
                    // end up stopping logging.
                    if (m_loggingstate == loggingState.StartLogging)
                    {
                        DLSMain.InstrumentAPITrace("eAA.LTE.StartLogging", m_LoggingLevel, m_FilePath);
                        eAAObj.LTE.StartLogging(m_LoggingLevel, m_FilePath);
                        // m_StartLogging is not cleared here, so a pending request recorded
                        // earlier stays in that field.
                        m_StartLogging_IsDirty = false;
                    }
                    else
                    {
                        StopLogging();
                    }
                }
                else
                {
                    // When there is no connection, the start is deferred for Commit to replay, but
                    // the result still reports success.
                    m_StartLogging = true;
                    m_StartLogging_IsDirty = true;
                }

                lResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return lResult;
        }


        /// <summary>
        /// Initiate logging and commits the configuration to the instrument.
        /// </summary>
        /// <returns>DLSResultEnum.DLS_SUCCESS/DLSResultEnum.Error</returns>
        public DLSResultEnum StartLogging(LoggingLevelEnum LogLevel, string FilePath)
        {
            this.FilePath = FilePath;
            this.LogLevel = LogLevel;
            return StartLogging();
        }


        /// <summary>
        /// Initiates logging with a specified log filter level and commits the configuration to the instrument.
        /// </summary>
        /// <returns>DLSResultEnum.DLS_SUCCESS/DLSResultEnum.Error</returns>
        public DLSResultEnum StartLogging(LoggingLevelEnum LogLevel, string FilePath, int LogFilterLevel)
        {
            this.FilePath = FilePath;
            this.LogLevel = LogLevel;
            this.LogFilterLevel = LogFilterLevel;
            return StartLogging();
        }

        /// <summary>
        /// Stops logging.
        /// It uses LogLevel to stop L2 logging.
        /// </summary>
        /// <returns>DLSResultEnum.DLS_SUCCESS/DLSResultEnum.Error</returns>
        public override DLSResultEnum StopLogging()
        {
            DLSResultEnum lResult = DLSResultEnum.DLS_ERROR;
            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess AAInstr =
                   (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                // If the instrument lookup itself fails, the exception is wrapped here instead of
                // the stop being deferred.
                eAirAccessAPI eAAObj = AAInstr.m_eAAObj;

                if (eAAObj != null)
                {
                    DLSMain.InstrumentAPITrace("eAA.LTE.StopLogging", m_LoggingLevel);
                    eAAObj.LTE.StopLogging(m_LoggingLevel);
                    m_StartLogging_IsDirty = false;
                }
                else
                {
                    // When there is no connection, the stop is deferred in the same way as a
                    // start.
                    m_StartLogging = false;
                    m_StartLogging_IsDirty = true;
                }

                lResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }

            return lResult;
        }


        /// <summary>
        /// Stops the Logging.
        /// </summary>
        /// <returns>DLSResultEnum.DLS_SUCCESS/DLSResultEnum.Error</returns>
        public DLSResultEnum StopLogging(LoggingLevelEnum LogLevel)
        {
            this.LogLevel = LogLevel;
            return StopLogging();
        }

        /// <summary>
        /// Commits the configuration to the instrument.
        /// </summary>
        /// <returns>DLSResultEnum.DLS_SUCCESS/DLSResultEnum.Error</returns>
        public DLSResultEnum Commit()
        {
            DLSResultEnum lResult = DLSResultEnum.DLS_SUCCESS;

            //Execute start/stop logging
            if (m_StartLogging_IsDirty)
            {
                // Commit replays only a request that was deferred; the returned value is the
                // result of that replayed call.
                if (m_StartLogging) lResult = StartLogging(); else lResult = StopLogging();
            }

            return lResult;
        }

        /// <summary>
        /// queries the logging status of LTE messages. Updates the IsLoginStarted Property
        /// after a successfull query
        /// </summary>
        public DLSResultEnum Query()
        {

            DLSResultEnum lResult = DLSResultEnum.DLS_ERROR;

            m_Passed = false;
            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess AAInstr =
                   (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI eAAObj = AAInstr.m_eAAObj;

                if (eAAObj != null)
                {
                    DLSMain.InstrumentAPITrace("get::eAA.LTE.IsLoggingStarted", m_LoggingLevel);
                    // The status is per logging level, so querying PHY/MAC says nothing about RLC
                    // logging.
                    m_IsLoggingStarted = eAAObj.LTE.IsLoggingStarted(m_LoggingLevel);
                    m_Passed = true;
                    lResult = DLSResultEnum.DLS_SUCCESS;
                }
                else
                {
                    // A missing connection is treated as a query failure here, whereas start and
                    // stop defer instead.
                    throw new Exception("Not connected to eAirAccess");
                }

            }
            catch (Exception e)
            {
                DLSError dlsError = new DLSError("Error in Querying for IsLoggingStarted property", e);
                throw dlsError;

            }
            return lResult;
        }

        /// <summary>
        /// Queries for the LTE Logging Status with respect to LogLevelEnum
        /// </summary>
        /// <param name="LogLevel">LogLevelEnum argument for logging status</param>
        /// <returns></returns>
        public DLSResultEnum Query(LoggingLevelEnum LogLevel)
        {
            this.LogLevel = LogLevel;
            return Query();
        }

        public enum LoggingLevelEnum
        {
            LoggingLevel_PHYandMAC = 1,
            LoggingLevel_RLC = 2

        };
        public enum loggingState
        {
            StartLogging = 0,
            StopLogging = 1
        } 
    }//class LogStatistics
}
