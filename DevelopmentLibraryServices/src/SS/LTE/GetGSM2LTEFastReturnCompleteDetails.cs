/*
 * Looks up a GSM fast-return-to-LTE completion record in the network emulator's LTE event result
 * queue and exposes that record's details as properties. The constructor stores the LTE reference
 * and resets every field to its default. Query reaches the emulator through that reference, checks
 * that the common queue is started and configured for this result type, searches it according to
 * QueryType, and on a hit copies the timestamp, pass flag and delay into the fields. The read-only
 * properties return those fields, so they show defaults until a successful Query.
 */
using System;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Description of GetGSM2LTEFastReturnCompleteDetails.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class GetGSM2LTEFastReturnCompleteDetails : BaseQueryStep
    {
        /// <summary>
        /// The LTE reference is skipped during serialization, so a deserialized instance holds null
        /// here until it is reassigned.
        /// </summary>
        [NonSerialized]
        internal LTE LTERef;

        private string m_ResQSubscriber;
        private bool m_Passed;
        private string m_TimeStamp;
        private LTEDefinition.QueryTypeEnum m_QueryType;
        private LTEDefinition.Result m_ResultType;
        private int m_DeltaDelay;

        [Category("Options"),
        Description("Get/set the query type of the result Queue")]
        public LTEDefinition.QueryTypeEnum QueryType
        {
            get { return m_QueryType; }
            set { m_QueryType = value; }
        }

        [Category("Options"),
        Description("Get/set the subsciber of LTE DLS Result Queue")]
        public string ResQSubscriber
        {
            get { return m_ResQSubscriber; }
            set { m_ResQSubscriber = value; }
        }

        [Category("Misc"),
        Description("Indicates GSM call result after the query is over")]
        public LTEDefinition.Result Result
        {
            get { return m_ResultType; }
        }

        [Category("Misc"),
        Description("Indicates if the query returns error after it is over.")]
        public override bool Error
        {
            // Error is the inverse of Passed, so it reads true after construction and after any
            // query that did not set m_Passed to true.
            get
            {
                if ( m_Passed==false ) 
                {
                   return true;
                }
                else
                {
                   return false;
                }
            }
        }

        [Browsable(true), Category("Details"), Description("Indicates GSM fast return to LTE complete TAU time stamp")]
        public override string TimeStampAsString
        {
            get { return m_TimeStamp;}
        }

        [Category("Details"), Browsable(true),
        Description("Indicates GSM fast return to LTE complete TAU time delay versus timestamp")]
        public int DeltaDelay
        {
            get { return m_DeltaDelay; }
        }

        [Description("Indicates GSM fast return to LTE complete TAU time stamp"), Category("Details"), Browsable(true)]
        public override DateTime TimeStamp
        {
            get
            {
                // Parsing happens on every read and uses the current culture. The default
                // "01/01/1970 00:00:00" gives January 1 whether the culture puts the month or the
                // day first. A queue string that cannot be parsed throws FormatException here.
                return DateTime.Parse(m_TimeStamp);
            }
        }

        [Description("Indicates GSM fast return to LTE complete TAU success or fail"), Browsable(true), Category("Details")]
        public bool Passed
        {
            get { return m_Passed; }
        }
        
        public GetGSM2LTEFastReturnCompleteDetails(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }

        /// <summary>
        /// These defaults leave the object reading as failed until a query finds a record. Query
        /// reads the subscriber name and query type as they are set here unless callers change them
        /// first.
        /// </summary>
        protected override void InitializeVars()
        {
            m_Passed = false;
            m_ResQSubscriber = "Legacy";
            m_ResultType = LTEDefinition.Result.Fail;
            m_QueryType = LTEDefinition.QueryTypeEnum.FindFirstResult;
            m_TimeStamp = "01/01/1970 00:00:00";
            m_DeltaDelay = 50;
        }

        
        public override DLSResultEnum Query()
        {   
           // rc stays DLS_ERROR unless the search finds a record.
           DLSResultEnum rc = DLSResultEnum.DLS_ERROR;
           bool bResult = false;
           DevelopmentLibraryServices.Instruments.CeAirAccess instCeAirAccess;
           DevelopmentLibraryServices.Instruments.CLTEEventResultQueue cLTEEvtQueue;
           uint nQPosition = 0;
			 
           try
           {
              // Get Instrument Interface
              instCeAirAccess = (DevelopmentLibraryServices.Instruments.CeAirAccess)(LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
              DLSLogging.Trace("IsLTECommonQueueStarted is :" + instCeAirAccess.IsLTECommonQueueStarted);	
              // When the queue is not started, the else branch throws a DLSException. The catch
              // below then rewraps it with a query prefix.
              if(instCeAirAccess.IsLTECommonQueueStarted)
              {
                 cLTEEvtQueue = instCeAirAccess.LTEEventQueue;
                 // A queue not configured for this result type returns DLS_ERROR without throwing
                 // and leaves all fields unchanged.
                 if (cLTEEvtQueue.ResultTypeConfiged(m_ResQSubscriber, DevelopmentLibraryServices.Instruments.ResultEnum.Result_GSMFastReturnComplete)==false)
                 {
                    DLSLogging.Trace("Warning:Not configure Result_GSMFastReturnComplete type in the queue");
                    rc = DLSResultEnum.DLS_ERROR;
                    return rc; 
                 }

                  //Get query position...
			      nQPosition = 0;
			      // nQPosition is local and reset to 0 on every call. The next and previous
			      // searches therefore receive 0 rather than a position from an earlier Query, and
			      // the position they produce is not kept.
			      switch (m_QueryType)
			      {	
				   	 case LTEDefinition.QueryTypeEnum.FindFirstResult:
				     	bResult = cLTEEvtQueue.FindFirstResultFromQ(m_ResQSubscriber, DevelopmentLibraryServices.Instruments.ResultEnum.Result_GSMFastReturnComplete, out nQPosition);
		                break;
				     case LTEDefinition.QueryTypeEnum.FindNextResult:
					     bResult = cLTEEvtQueue.FindNextResultFromQ(m_ResQSubscriber, DevelopmentLibraryServices.Instruments.ResultEnum.Result_GSMFastReturnComplete, ref nQPosition);
		                break;
				     case LTEDefinition.QueryTypeEnum.FindPreviousResult:
					     bResult = cLTEEvtQueue.FindPreviousResultFromQ(m_ResQSubscriber, DevelopmentLibraryServices.Instruments.ResultEnum.Result_GSMFastReturnComplete, ref nQPosition);
		                break;	
				     case LTEDefinition.QueryTypeEnum.FindLastResult:
				        bResult = cLTEEvtQueue.FindLastResultFromQ(m_ResQSubscriber, DevelopmentLibraryServices.Instruments.ResultEnum.Result_GSMFastReturnComplete, out nQPosition);
		                break;			
				     // This DLSException is also caught below, so the caller sees it with the
				     // query prefix added.
				     default:
		                throw new DLSException("Error Query Type in GetGSM2LTEFastReturnDetails API.");
			      }

			      if(bResult) 
			      {
                    DLSLogging.Trace("GetGSM2LTEFastReturnCompleteDetailsFromQ");
					// The out arguments write straight into the fields. Result becomes Pass
					// because a record was found, while Passed carries the record's own success
					// flag, so Result can be Pass while Error is true.
					cLTEEvtQueue.GetGSM2LTEFastReturnCompleteDetailsFromQ(m_ResQSubscriber, out m_TimeStamp, out m_Passed, out m_DeltaDelay);
					m_ResultType = LTEDefinition.Result.Pass;
					rc = DLSResultEnum.DLS_SUCCESS;
				  }
				  else
				  {
					// A failed search only sets Result to Fail. The timestamp, pass flag and delay
					// keep their values from the last hit or from initialization.
					m_ResultType = LTEDefinition.Result.Fail;
					rc = DLSResultEnum.DLS_ERROR;
				  }
              }
			  else
			  {			
			     DLSLogging.Trace("Only DLS Result Queue is supported...");	
				 throw new DLSException("Only DLS Result Queue is supported, Please start LogLTEResultQueue first...");
			  }	   
           }
           catch(DLSException e)
           {
                DLSLogging.Trace("Exception = ", e.Message);
                // Only DLSException is caught, so other exceptions, such as a failed cast of the
                // instrument, pass through unchanged. The new exception carries only the original
                // message text.
                throw new DLSException("Exception during GetGSM2LTEFastReturnDetails query:" + (e.Message));
           }
           
           // This is reached only after a search, with DLS_SUCCESS for a found record and
           // DLS_ERROR otherwise.
           return rc;
        }    
    }
}
