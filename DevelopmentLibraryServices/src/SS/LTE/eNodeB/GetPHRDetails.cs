 using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;  
using System.Diagnostics;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Query step that reads one power headroom report (PHR) and its system frame and subframe
    /// numbers from the network emulator's LTE common result queue.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable()]
    public class GetPHRDetails : BaseQueryStep
    {
        /// <summary>
        /// Not serialized, so a deserialized copy has no emulator reference until one is assigned
        /// again.
        /// </summary>
        [NonSerialized()]
        private eNodeB eNodeBRef;
        #region Private Internal Variables
        private string m_Phr;
        private string m_SystemFramNo;
        private string m_SubFrameNo;
        private int m_ResultQPosition;
        private LTEDefinition.QueryTypeEnum m_ResultType;
        private string m_ResQSubscriber;
        private string m_TimeStamp;
        private string m_Description;
        #endregion
        #region Query Results
        /// <summary>
        /// Get/set the query position of the result Queue
        /// </summary>
        [Description("Get/set the query position of the result Queue")]
        public string PHR
        {
            get
            {
                return m_Phr;
            }
        }
        /// <summary>
        /// Get the SystemFramNo
        /// </summary>
        [Description("Get the SystemFramNo")]
        public string SystemFramNo
        {
            get
            {
                return m_SystemFramNo;
            }
        }
        /// <summary>
        /// Get the SystemFramNo
        /// </summary>
        [Description("Get the SystemFramNo")]
        public string SubFrameNo
        {
            get
            {
                return m_SubFrameNo;
            }
        }
    
        /// <summary>
        /// Indicates if the query returns error after it is over.
        /// </summary>
        [Description("Indicates if the query returns error after it is over.")]
        public override bool Error
        {
            get
            {
                // Error is simply the inverse of Synced; ResetVars sets Synced to false at the start of
                // every Query.
                if (Synced == true)
                    return false;
                else
                    return true;
            }

        }
        /// <summary>
        /// Get/set the query position of the result Queue
        /// </summary>
        [Category("Options"), Description("Get/set the query position of the result Queue")]
        public int QueryPosition
        {
            set
            {
                // Negative values are dropped without any message, so the -1 default can be read
                // back but never set through this property.
                if (value >= 0)
                {
                    m_ResultQPosition = value;
                    DLSLogging.Trace("GetCellReselectionDetails API set QueryPosition to :", m_ResultQPosition);
                }
            }
            get
            {
                return m_ResultQPosition;
            }
        }
        /// <summary>
        /// Get/set the query type of the result Queue
        /// </summary>
        [Category("Options"), Description("Get/set the query type of the result Queue")]
        public LTEDefinition.QueryTypeEnum QueryType
        {
            set
            {
                m_ResultType = value;
            }
            get
            {
                return m_ResultType;
            }
        }
        /// <summary>
        /// Get/set the subsciber of LTE DLS Result Queue
        /// </summary>
        [Category("Options"), Description("Get/set the subsciber of LTE DLS Result Queue")]
        public string ResQSubscriber
        {
            set
            {
                m_ResQSubscriber = value;
            }
            get
            {
                return m_ResQSubscriber;
            }
        }

        /// <summary>
        /// Returns a Date/Time stamp of the instant at which the 
        /// Query returned results in the 'Date time' format.
        /// </summary>
        [Browsable(true)]
        public override DateTime TimeStamp
        {
            
            get
            {          
                // Parses with the current culture; the default "01/01/1970 00:00:00" reads as 1
                // January 1970 under both day-first and month-first orders.
                return DateTime.Parse(m_TimeStamp);
            }
        }
        /// <summary>
        /// Returns a Date/Time stamp of the instant at which the 
        /// Query returned results in the 'string' format (YYYYMMDD HH:MM:SS).
        /// </summary>
        [Browsable(true)]
        public override string TimeStampAsString
        {
            get
            {
                return m_TimeStamp.ToString();
            }

        }    
        
        #endregion


        public GetPHRDetails(eNodeB instance)
        {
            eNodeBRef = instance;                             
            //Assign default values for all the variables  
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_Phr = "";
            m_SystemFramNo = "";
            m_SubFrameNo = "";
            m_ResultType = LTEDefinition.QueryTypeEnum.FindFirstResult;
            // -1 marks that no queue position has been read yet; Query overwrites it with the
            // index the queue returns.
            m_ResultQPosition = -1; //The default result Index Queue
            m_ResQSubscriber = LTEDefinition.ResQSubscriber; //The default subscriber
            m_TimeStamp = "01/01/1970 00:00:00"; //Set the timestamp to the default value
            m_Description = null; //Default description        
        }

        /// <summary>
        /// Called at the start of every Query, so the result and error state of an earlier call do
        /// not leak into the next one.
        /// </summary>
        protected void ResetVars()
        {

            Synced = false;
            m_TimeStamp = "01/01/1970 00:00:00"; //Set the timestamp to the default value


        }
        /// <summary>
        /// Queries the Instrument or Application or Database for Information.
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Query()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            // Leaves m_Phr and the frame numbers from any earlier successful query in place; they
            // are overwritten only when a new result is found.
            ResetVars();
            bool ResultOk = false;
            Instruments.CeAirAccess E2010Inst;
            Instruments.CLTEEventResultQueue LTEResultQueue;
            UInt32 m_Index;
            try
            {
                
                E2010Inst = (Instruments.CeAirAccess)this.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                // When the common queue is not started, nothing is read and DLS_ERROR is returned
                // without a message.
                if (E2010Inst.IsLTECommonQueueStarted)//If LTE Common queue is already started
                {
                    DLSLogging.Trace("DLS Result Queue: GetPhrDetails", Instruments.ResultEnum.Result_PHR.ToString());


                    LTEResultQueue = E2010Inst.LTEEventQueue;
                    // Returns early if the subscriber has not registered the Result_PHR type,
                    // because the Find calls below would have no such results to search.
                    if (!LTEResultQueue.ResultTypeConfiged(m_ResQSubscriber, Instruments.ResultEnum.Result_PHR))
                    {
                        DLSLogging.Trace("Warning:Not configure Result_PHR result type in the queue");
                        result = DLSResultEnum.DLS_ERROR;
                        return result;

                    }


                    // The Next and Previous searches take this value by ref as their starting
                    // point, so they always begin from index 0 here and not from the stored
                    // QueryPosition.
                    m_Index = (UInt32)0;
                    DLSLogging.Trace("GetPhrDetails. m_ResultType:", m_ResultType);
                    switch (m_ResultType)
                    {
                        case LTEDefinition.QueryTypeEnum.FindFirstResult:
                            ResultOk = LTEResultQueue.FindFirstResultFromQ(m_ResQSubscriber, Instruments.ResultEnum.Result_PHR, out m_Index);//Find the first result from Queue

                            break;
                        case LTEDefinition.QueryTypeEnum.FindNextResult:
                            ResultOk = LTEResultQueue.FindNextResultFromQ(m_ResQSubscriber, Instruments.ResultEnum.Result_PHR, ref m_Index);//Find the next result from Queue
                            break;
                        case LTEDefinition.QueryTypeEnum.FindLastResult:
                            ResultOk = LTEResultQueue.FindLastResultFromQ(m_ResQSubscriber, Instruments.ResultEnum.Result_PHR, out m_Index);//Find the last result from Queue
                            break;
                        case LTEDefinition.QueryTypeEnum.FindPreviousResult:
                            ResultOk = LTEResultQueue.FindPreviousResultFromQ(m_ResQSubscriber, Instruments.ResultEnum.Result_PHR, ref m_Index);//Find the Previous result from Queue
                            break;
                    }
                    // Stored even when the search fails, so QueryPosition then holds whatever
                    // index the queue returned.
                    m_ResultQPosition = (int)m_Index;
                    
                    // If no result is found, result stays DLS_ERROR and the PHR fields keep their
                    // earlier values.
                    if (ResultOk)
                    {
                        DLSLogging.Trace("GetPhrDetails. GetPhrDetailsFromQ. m_ResultQPosition is ", m_ResultQPosition);
                        LTEResultQueue.GetPhrDetailsFromQ(m_ResQSubscriber,ref m_Phr,ref m_SystemFramNo,ref m_SubFrameNo);//Get data from Queue
                        Synced = true;//Indicate get info from result queue successful
                        m_TimeStamp = DateTime.Now.ToString();
                        result = DLSResultEnum.DLS_SUCCESS;
                    }
                }
            }
            catch (DLSException Ex)
            {
                DLSLogging.Trace("Exception = ", Ex.Message);                
                // Only DLSException is caught and rethrown, and the new exception carries only the
                // message text; any other exception type passes through unchanged.
                throw new DLSException("Exception during GetCellReselectionDetails query" + Ex.Message);
            }

            return result;

        }


    }
}
