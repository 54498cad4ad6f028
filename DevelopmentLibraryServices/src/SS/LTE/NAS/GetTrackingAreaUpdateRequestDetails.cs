/*
 * Reads tracking area update request results from the emulator's shared LTE event queue for one
 * subscriber. Each Query moves a stored queue position first, last, next or previous according to
 * QueryType. On a hit it fetches the UE radio capability update detail into
 * UERadioCapUpdateNeeded. Success shows both in the returned DLSResultEnum and in the Error
 * property. The position survives between calls, so repeated FindNextResult queries walk forward
 * from the last match. A lock shared by every instance runs queries one at a time.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    public class GetTrackingAreaUpdateRequestDetails : BaseQueryStep
    {
        /// <summary>
        /// Set false at the start of every Query and true only on a hit. Before any query it is
        /// false, so Error reads true.
        /// </summary>
        private bool IsPassed;
        #region member variables
        [NonSerialized()]
        internal NAS NASRef = null;

        private bool m_IsPassed = false;
        private LTEDefinition.Result m_Result;
        /// <summary>
        /// Queue cursor kept across Query calls. It starts at 0, and FindNext and FindPrevious move
        /// from here.
        /// </summary>
        private uint m_ResultQPosition;
        private LTEDefinition.QueryTypeEnum m_ResultType;
        /// <summary>
        /// Identifies the reader passed to every queue call. The queue must have the TAU request
        /// result type configured for it, or Query returns an error.
        /// </summary>
        private string m_ResQSubscriber;
        /// <summary>
        /// Only a hit overwrites it. A later miss leaves the previous detail in place, so check
        /// Error before reading it.
        /// </summary>
        private string m_UERadioCapUpdateNeeded = "";
        #endregion member variables

        #region properties
        [Description("Get/set the subsciber of LTE DLS Result Queue"),
        Category("Options")]
        public string ResQSubscriber
        {
            get
            {
                return m_ResQSubscriber;
            }
            set
            {
                m_ResQSubscriber = value;
            }
        }

        [Description("Get/set the query type of the result Queue"),
        Category("Options")]
        public LTEDefinition.QueryTypeEnum QueryType
        {
            get
            {
                return this.m_ResultType;
            }
            set
            {
                m_ResultType = value;
            }
        }

        [Description("Returns the current RRC State upon executing the Query")]
        public string UERadioCapUpdateNeeded
        {
            get
            {
                return m_UERadioCapUpdateNeeded;
            }
        }

        /// <summary>
        /// Mirrors IsPassed. A missing result, an unconfigured type or a queue that has not started
        /// all leave Error true.
        /// </summary>
        [Description("Returns false if Query returned successfully")]
        public override bool Error
        {
            get
            {
                return !this.IsPassed;
            }
        }
        #endregion properties

        #region constructor
        public GetTrackingAreaUpdateRequestDetails(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }
        #endregion constructor

        #region public methods
        protected override void InitializeVars()
        {
            m_UERadioCapUpdateNeeded = "";
        }

        /// <summary>
        /// Static, so it is shared by every instance. Queries from any number of these objects
        /// touch the device queue one at a time.
        /// </summary>
        protected static object m_UERadioCapUpdateNeeded_Lock = new object();
        public override DLSResultEnum Query()
        {
            #region Attatch NAS event

            lock (m_UERadioCapUpdateNeeded_Lock)
            {
                #region initialize variables
                CeAirAccess e2010Device;
                // Runs outside the try, so a lookup or cast failure here reaches the caller
                // unwrapped.
                e2010Device = (CeAirAccess)NASRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];

                eAirAccessAPI eAA = e2010Device.m_eAAObj;
                DLSLogging.Trace("IsLTECommonQueueStarted is :" + e2010Device.IsLTECommonQueueStarted);
                DLSResultEnum returnResult = DLSResultEnum.DLS_ERROR;

                IsPassed = false;
                #endregion initialize variables

                bool bResultFound = false;
                try
                {                                    
                    // When the common queue has not started, the query only logs and returns
                    // DLS_ERROR, with IsPassed still false.
                    if (e2010Device.IsLTECommonQueueStarted)
                    {
                         // Works on a copy. FindNext and FindPrevious take it by ref, while
                         // FindFirst and FindLast overwrite it through out.
                         uint resultPos = m_ResultQPosition;
                         CLTEEventResultQueue EventQueue = e2010Device.LTEEventQueue;

                         // Returns DLS_ERROR before any search and leaves the stored position as
                         // it was.
                         if (! EventQueue.ResultTypeConfiged(m_ResQSubscriber, ResultEnum.Result_LTETAURequest))
                         {
                             DLSLogging.Trace("Warning:Not configure EPSTrackingAreaUpdate type in the queue");
                             returnResult = DLSResultEnum.DLS_ERROR;
                             return returnResult;
                         }

                         switch ( m_ResultType )
                         {
                             case LTEDefinition.QueryTypeEnum.FindFirstResult:
                             {
                                 DLSLogging.Trace("ResultQ.FindFirstResultFromQ:", ResultEnum.Result_LTETAURequest);
                                 bResultFound = EventQueue.FindFirstResultFromQ(m_ResQSubscriber, ResultEnum.Result_LTETAURequest, out resultPos);
                                 break;
                             }
                             case LTEDefinition.QueryTypeEnum.FindNextResult:
                             {
                                 DLSLogging.Trace("ResultQ.FindNextResultFromQ:", ResultEnum.Result_LTETAURequest, m_ResultQPosition);
                                 bResultFound = EventQueue.FindNextResultFromQ(m_ResQSubscriber, ResultEnum.Result_LTETAURequest, ref resultPos);
                                 break;
                             }
                             case LTEDefinition.QueryTypeEnum.FindPreviousResult:
                             {
                                 DLSLogging.Trace("ResultQ.FindPreviousResultFromQ:", ResultEnum.Result_LTETAURequest, m_ResultQPosition);
                                 bResultFound = EventQueue.FindPreviousResultFromQ(m_ResQSubscriber, ResultEnum.Result_LTETAURequest, ref resultPos);
                                 break;
                             }
                             case LTEDefinition.QueryTypeEnum.FindLastResult:
                             {
                                 DLSLogging.Trace("ResultQ.FindLastResultFromQ:", ResultEnum.Result_LTETAURequest);
                                 bResultFound = EventQueue.FindLastResultFromQ(m_ResQSubscriber, ResultEnum.Result_LTETAURequest, out resultPos);
                                 break;
                             }
                             // This DLSException is caught by the handler below and wrapped again,
                             // keeping only its message text.
                             default:
                             {
                                 throw new DLSException("Error Query Type in GetTrackingAreaUpdateRequestDetails API.");
                             }
                         }
                         // Stored even on a miss, taking whatever value the queue call left in
                         // resultPos.
                         m_ResultQPosition = resultPos;
                         if (bResultFound)
                         {
                             DLSLogging.Trace("GetTrackingAreaUpdateRequestDetails:", ResultEnum.Result_EPSTrackingAreaUpdate);
                             // Called without the position. The detail comes from the queue's view
                             // of this subscriber after the search.
                             EventQueue.GetTrackingAreaUpdateRequestDetail(m_ResQSubscriber, out m_UERadioCapUpdateNeeded); 
                             returnResult = DLSResultEnum.DLS_SUCCESS;
                             IsPassed = true;
                         }

                         else
                         {
                             DLSLogging.Trace("GetTrackingAreaUpdateRequestDetails, not find this message");
                         }
                    }
                    else
                    {                         
                       DLSLogging.Trace("Now the result of eAAResult_LTETAURequest is not supported for CS8 result queue...");
                    }       
                }
                catch (System.Exception ex)
               {
                    // Every failure inside the try, including an unknown query type, surfaces as a
                    // new DLSException built from the message text alone.
                    throw new DLSException("Exception during GetTrackingAreaUpdateRequestDetails query" + ex.Message);
               }
                return returnResult;
            }
            #endregion Attatch NAS event
        }
        #endregion public methods
    }
}
