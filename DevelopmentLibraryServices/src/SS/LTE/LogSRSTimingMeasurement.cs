using System;
using System.ComponentModel;
using eAirAccess.API;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Records the internally measured values by the Network Emulator by DLS has to call Query() to retrieve the stored information.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class LogSRSTimingMeasurement : BaseLoggingStep, IQueryStep
    {
        #region enum
        /// <summary>
        /// Picks what StartLogging does: StartLogging begins a measurement, and StopLogging makes
        /// StartLogging call StopLogging.
        /// </summary>
        public enum loggingState : int
        {
            StartLogging = 0,
            StopLogging = 1,
        };
        #endregion

        private ushort m_FrameNo;
        private ushort m_SubframeNo;
        private int m_SRSTimingMeasValue;
        private bool m_Passed;
        private loggingState m_loggingstate;

        #region Component Properties

        /// <summary>
        /// Frame Number
        /// </summary>
        public ushort FrameNumber
        {
            get { return m_FrameNo; }
            set { m_FrameNo = value; }
        }

        /// <summary>
        /// Sub Frame Number
        /// </summary>
        public ushort SubframeNumber
        {
            get { return m_SubframeNo; }
            set { m_SubframeNo = value; }
        }

        /// <summary>
        /// SRS Timing value
        /// </summary>
        public int SRSTimingMeasurementValue
        {
            get { return m_SRSTimingMeasValue; }
        }

        /// <summary>
        /// Gets any error associated with the test.  
        /// </summary>
        public bool Error
        {
            // m_Passed is set only by a successful Query, so Error is true before any query has
            // run.
            get { if (m_Passed == true) return false; else return true; }
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        public string TimeStampAsString
        {
            get
            {
                throw new DLSException("not supported");
            }
        }

        /// <summary>
        /// Not supported.
        /// </summary>
        public DateTime TimeStamp
        {
            get
            {
                throw new DLSException("not supported");
            }
        }

        [Browsable(true)]
        [Category("Logging Parameters")]
        public loggingState LoggingState
        {
            get { return m_loggingstate; }
            set { m_loggingstate = value; }
        }
        #endregion

        [NonSerialized()]
        internal LTE LTERef;

        /// <summary>
        /// Parameterized Constructor
        /// </summary>
        /// <param name="instance"></param>
        public LogSRSTimingMeasurement(LTE instance)
            : base()
        {
            LTERef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Initializes variables and default values
        /// </summary>
        protected override void InitializeVars()
        {
            // Variables
            m_FrameNo = 0;
            m_SubframeNo = 0;
            m_SRSTimingMeasValue = 0;
            m_loggingstate = loggingState.StartLogging;
        }

        /// <summary>
        /// Starts logging.
        /// </summary>
        public override DLSResultEnum StartLogging()
        {
            DLSResultEnum DLSResult;
            try
            {
                // The instrument lookup and cast throw if the emulator is missing or of another
                // type; that exception is wrapped in a DLSException.
                DevelopmentLibraryServices.Instruments.CeAirAccess EWIN7Platform =
                    (DevelopmentLibraryServices.Instruments.CeAirAccess)this.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI EAA = EWIN7Platform.m_eAAObj;
                DLSLogging.Trace("Executing LogSRSTimingMeasurement.Startlogging() : Logging State = " + m_loggingstate.ToString());
                // With no eAirAccess object, nothing is sent but success is still returned.
                if (EAA != null)
                {
                    if (m_loggingstate == loggingState.StartLogging)
                    {
                        DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[0].MAC_Log.StartSRSTimingMeasurement", m_FrameNo, m_SubframeNo);
                        // Always goes to eNodeB 0, whatever the LTE instance has configured.
                        EAA.LTE.eNodeB[0].MAC_Log.StartSRSTimingMeasurement(m_FrameNo, m_SubframeNo);
                    }
                    else
                    {
                        this.StopLogging();
                    }
                }
                DLSResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception err)
            {
                throw new DLSException(err);
            }
            return DLSResult;
        }
        /// <summary>
        /// Starts logging.
        /// </summary>
        public DLSResultEnum StartLogging(ushort FrameNumber, ushort SubframeNumber)
        {
            this.FrameNumber = FrameNumber;
            this.SubframeNumber = SubframeNumber;
            return StartLogging();
        }

        /// <summary>
        /// Stops logging.
        /// </summary>
        public override DLSResultEnum StopLogging()
        {
            DLSResultEnum DLSResult;
            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess EWIN7Platform =
                    (DevelopmentLibraryServices.Instruments.CeAirAccess)this.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI EAA = EWIN7Platform.m_eAAObj;
                // Stopping is not passed on to the instrument; the method only confirms the
                // emulator lookup and then reports success.
                if (EAA != null)
                {
                    //Not Supported
                }
                DLSResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception err)
            {
                throw new DLSException(err);
            }
            return DLSResult;
        }

        /// <summary>
        /// Queries the SRS timing measurement for the specified frame and subframe.
        /// </summary>
        /// <returns>DLS_SUCCESS on succesfull query, DLS_ERROR otherwise the DLSException class will have the error message.</returns>
        public DLSResultEnum Query()
        {
            DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;
            // Cleared first so that Error reads true if this query fails.
            m_Passed = false;
            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess EWIN7Platform =
                    (DevelopmentLibraryServices.Instruments.CeAirAccess)this.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI EAA = EWIN7Platform.m_eAAObj;

                if (EAA != null)
                {
                    // This call does a blocking wait on the Frame Num and Sub Frame Num specified until one of the two return events happen:
                    // a) A set of SRS measurements returned for specific Frame/Subframe specified
                    // b) MAX_DURATION milli second timeout happens.  (this is not controlled and specified by DLS, it is under Airaccess@eNB runtime control)
                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[0].MAC_Log.StartSRSTimingMeasurement", this.m_FrameNo, this.m_SubframeNo);
                    // The frame, subframe and measurement fields are passed by ref and replaced
                    // with what the instrument returns, so FrameNumber and SubframeNumber may
                    // change after a query.
                    EAA.LTE.eNodeB[0].MAC_Log.GetSRSTimingMeasurement(ref m_FrameNo, ref m_SubframeNo, ref m_SRSTimingMeasValue);   
                    m_Passed = true;
                    DLSResult = DLSResultEnum.DLS_SUCCESS;
                }
                else
                {
                    throw new Exception("Not connected to eAirAccess");
                }
            }
            catch (Exception e)
            {
                // Every failure, including the missing-connection case above, is rethrown as a
                // DLSError with this message.
                throw new DLSError("Error in Querying for IsLoggingStarted property", e);
            }
            return DLSResult; //Return DLSResultEnum.DLS_SUCCESS indicating success
        }

        /// <summary>
        /// Queries the SRS timing measurement for the given frame and subframe.
        /// </summary>
        /// <param name="FrameNumber">Frame number to query.</param>
        /// <param name="SubFrameNumber">Subframe number to query.</param>
        /// <returns>DLS_SUCCESS on succesfull query, DLS_ERROR otherwise the DLSException class will have the error message.</returns>
        public DLSResultEnum Query(ushort FrameNumber, ushort SubFrameNumber)
        {
            this.FrameNumber = FrameNumber;
            this.SubframeNumber = SubFrameNumber;
            return Query();
        }
    }
}
