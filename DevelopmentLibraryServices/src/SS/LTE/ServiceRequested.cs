/*
 * Queries the network emulator for whether an EPS service request was received, storing the
 * reported time stamp and description, and whether a result came back, in Synced. Query picks one
 * of two sources. When the emulator's LTE common queue is not started it calls GetResults
 * directly; otherwise it reads the shared event queue for the configured subscriber. Error,
 * TimeStamp and Description then expose the last query's outcome, so Query must run before they
 * mean anything.
 */
using System;
using System.ComponentModel;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE
{
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), Serializable]
    public class ServiceRequested : BaseQueryStep
    {
        private string m_Description;
        [NonSerialized()]
        internal LTE LTERef;
        /// <summary>
        /// Name under which this step reads from the shared result queue; starts as
        /// LTEDefinition.ResQSubscriber.
        /// </summary>
        private string m_ResQSubscriber;
        private string m_TimeStamp;
        
        public ServiceRequested(LTE instance)
        {
            this.LTERef = instance;
            this.InitializeVars();
        }

        public string Description
        {
            get
            {
                return this.m_Description;
            }
        }

        [Category("Options"), Description("Get/set the subscriber of LTE DLS Result Queue")]
        public string ResQSubscriber
        {
            get
            {
                return this.m_ResQSubscriber;
            }
            set
            {
                this.m_ResQSubscriber = value;
            }
        }

        /// <summary>
        /// Error is simply the inverse of Synced, so it is true before any query and after a query
        /// that found nothing.
        /// </summary>
        public override bool Error
        {
            get
            {
                if (this.Synced)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Parses the stored text on every call; before a query has filled it the text is null and
        /// DateTime.Parse throws ArgumentNullException.
        /// </summary>
        public override DateTime TimeStamp
        {
            get
            {
                return DateTime.Parse(this.m_TimeStamp);
            }
        }

        public override string TimeStampAsString
        {
            get
            {
                return this.m_TimeStamp;
            }
        }

        protected override void InitializeVars()
        {
            this.Synced = false;
            this.m_TimeStamp = null;
            this.m_Description = null;
            // This zero timeout is what the direct GetResults path receives.
            this.m_SyncTimeOut = 0;
            this.m_ResQSubscriber = LTEDefinition.ResQSubscriber;
        }

        public override DLSResultEnum Query()
        {
            // Stays DLS_ERROR unless a result is actually synced.
            DLSResultEnum resultEnum = DLSResultEnum.DLS_ERROR;
            CeAirAccess softwareKit = (CeAirAccess)this.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            if (!(softwareKit.IsLTECommonQueueStarted))
            {
                // The ref arguments let GetResults overwrite the time stamp, description and
                // Synced in place.
                softwareKit.GetResults(eAirAccessInterfaces.eAAResultEnum.eAAResult_EPSServiceRequested, this.m_SyncTimeOut,ref this.m_TimeStamp,ref this.m_Description,ref this.Synced);
                if (this.Synced)
                {
                    resultEnum = DLSResultEnum.DLS_SUCCESS;
                }
            }
            else
            {
                DevelopmentLibraryServices.Instruments.CLTEEventResultQueue resultQueue;
                DLSLogging.Trace("DLS Result Queue: GetResults", DevelopmentLibraryServices.Instruments.ResultEnum.Result_EPSServiceRequested.ToString());
                resultQueue = softwareKit.LTEEventQueue;
                // The queue is read only if this subscriber was configured for the
                // service-requested result type; otherwise the step reports an error and leaves
                // Synced as it was.
                if (resultQueue.ResultTypeConfiged(m_ResQSubscriber, DevelopmentLibraryServices.Instruments.ResultEnum.Result_EPSServiceRequested))
                {
                    DLSLogging.Trace("Find ServiceRequest," + DevelopmentLibraryServices.Instruments.ResultEnum.Result_EPSServiceRequested);
                // Fixed at 0 here, independent of m_SyncTimeOut.
                int Timeout = 0;
                // Success needs both the call's return value and Synced; the out parameters
                // overwrite the stored time stamp and description even when the call returns
                // false.
                if (resultQueue.GetResultFromQ(this.m_ResQSubscriber, DevelopmentLibraryServices.Instruments.ResultEnum.Result_EPSServiceRequested, Timeout, out this.m_TimeStamp, out this.m_Description, out this.Synced, DevelopmentLibraryServices.Instruments.SearchOrderEnum.FIRST) && this.Synced)
                    {
                        resultEnum = DLSResultEnum.DLS_SUCCESS;
                        DLSLogging.Trace("Get ServiceRequest success");
                    }
                }
                else
                {
                    DLSLogging.Trace("Warning:Not configure Result_EPSServiceRequested result type in the queue");
                    resultEnum = DLSResultEnum.DLS_ERROR;
                }

            }
            return resultEnum;
        }

    }
}
