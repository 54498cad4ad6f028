using System;
using System.ComponentModel;
using DevelopmentLibraryServices.SS.LTE;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.Network
{
    /// <summary>
    /// Defines the step: GetSIPMessage
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]

    public class GetSIPMessageList : BaseQueryStep
    {
        #region Controls
        /// <summary>
        /// Starts as an empty array, so with no entries the search has nothing to match and Query
        /// waits out the full timeout.
        /// </summary>
        private SIPMessage[] m_SIPMessageList;
        private SIPMessage m_SIPMessage;
        private DLSResultEnum m_ExistSIPMseeage;
        private DLSResultEnum m_ExistSIPMseeageHeader;
        private Network m_Network;

        private String m_TargetType;
        private String m_Method;
        private String m_direction;
        private int m_serverNum;
        private String m_Header;
        private String m_Value;

        private ISIPMessageQueue m_msgQueue;
        #endregion

        /// <summary>
        /// In seconds; zero or a negative value skips the wait loop, and Query then returns
        /// DLS_ERROR.
        /// </summary>
        private int m_timeOut;
        private SIPQuery sipQuery;

        private uint m_ResultQPosition;
        /// <summary>
        /// Get/set the query position of the result Queue.
        /// </summary>
        [Category("Misc")]
        [Description("Get/set the query position of the result Queue")]
        public uint QueryPosition
        {
            get { return m_ResultQPosition; }
        }

        /// <summary>
        /// Get/Set the indication of whether a configuration error occurred since the last commit
        /// </summary>
        [Category("Misc")]
        public override bool Error
        {
            // Error is the inverse of m_Pass, which Query sets true only when a message of the
            // list is found.
            get { return !m_Pass; }
        }

        #region Result
	
        /// <summary>
        /// Get/set server Number
        /// </summary>
        [Description("Server Num")]
        [Category("Query Result")]
        public int ServerNumResult
        {
            get { return m_serverNum; }
        }

        /// <summary>
        /// Get/set the direction for SIP message
        /// </summary>
        [Description("Direction for SIP message")]
        [Category("Query Result")]
        public String DirectionResult
        {
            get { return m_direction; }
        }

        /// <summary>
        /// Get/set the Query Target type
        /// </summary>
        [Category("Query Result")]
        [Description("Target Type")]
        public String TargetTypeResult
        {
            get { return m_TargetType; }
        }

        /// <summary>
        /// Get/set the method type of SIP message
        /// </summary>
        [Category("Query Result")]
        [Description("Method Type of SIP message")]
        public String MethodResult
        {
            get { return m_Method; }
        }

        /// <summary>
        /// Get/set the Header of SIP message
        /// </summary>
        [Description("Header of SIP message")]
        [Category("Query Result")]
        public String HeaderResult
        {
            get { return m_Header; }
        }

        /// <summary>
        /// Get/set the Value of SIP message
        /// </summary>
        [Description("Value of SIP message")]
        [Category("Query Result")]
        public String ValueResult
        {
            get { return m_Value; }
        }
        #endregion

        /// <summary>
        /// Get/set the SIP target which will be searched
        /// </summary>
        [Category("Select SIPMessages")]
        [Description("Select SIPMessages which you want to query")]
        public SIPMessage[] SIPMessageList
        {
            get { return m_SIPMessageList; }
            set
            {
                m_SIPMessageList = value;
            }
        }

        /// <summary>
        /// Get/set the maximum wait time for find any SIP message of SIPMessageList (in seconds)
        /// by default: default = 60
        /// </summary>
        [Description("Max time to wait for message (in secs)")]
        [Category("Misc")]
        public int TimeOut
        {
            get { return m_timeOut; }
            set
            {
                m_timeOut = value;
            }
        }

        /// <summary>
        /// Get/set the subscriber name of the customized result queue.
        /// </summary>
        [Browsable(true)]
        [Description("Specify the subscriber name of the customized result queue.")]
        [Category("Advanced")]
        public string ResQSubscriber
        {
            get { return m_resQSubscriber; }
            set { m_resQSubscriber = value; }
        }

        private SIPQuery GetSIPQuery(Network m_Network)
        {
            if (!m_Network.DLSRef.IsEventResultQueueUsed)
            {
                CeAirAccess m_eAirAccess = (CeAirAccess)m_Network.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                m_msgQueue = new eAASIPMessageQueue(m_eAirAccess);
            }
            else
            {
                DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, "Use DLS Result queue to get sip message");
                m_msgQueue = new SIPQueryResult(m_Network.DLSRef.LTEEventResultQueue);
                ((SIPQueryResult)m_msgQueue).CurrentSubscriber = ResQSubscriber;
            }

            return new SIPQuery(m_msgQueue);
        }

        private bool m_Pass = false;
        /// <summary>
        /// Replaced in InitializeVars by LTEDefinition.ResQSubscriber, so this initial value only
        /// lasts until then.
        /// </summary>
        private string m_resQSubscriber = "Legacy";

        /// <summary>
        /// The constructor for the GetSIPMessage control
        /// </summary>
        /// <param name="instance">The instance of the Network class for the step</param>
        public GetSIPMessageList(Network instance)
        {
            m_Network = instance;
            InitializeVars();
        }

        // Initialize the variables for the GetSIPMessageList control
        /// <summary>
        /// Initialization of the variables of GetSIPMessageList instance
        /// by default: SIPMessageList = new SIPMessage[0]
        /// </summary>
        protected override void InitializeVars()
        {
            m_SIPMessageList = new SIPMessage[0];
            m_SIPMessage = new SIPMessage();
            m_ExistSIPMseeage = DLSResultEnum.DLS_ERROR;
            m_ExistSIPMseeageHeader = DLSResultEnum.DLS_ERROR;

            m_TargetType = "";
            m_Method = "";
            m_direction = "";
            m_serverNum = 0;
            m_Header = "";
            m_Value = "";
            m_timeOut = 60;

            m_Pass = false;
            m_resQSubscriber = LTEDefinition.ResQSubscriber;
            m_ResultQPosition = 0;
        }

        /// <summary>
        /// Find any SIP message of SIPMessageList
        /// </summary>
        /// <returns>Succeeded if can find any SIP messsage of SIPMessageList, otherwise, failed</returns>
        public override DLSResultEnum Query()
        {
            sipQuery = GetSIPQuery(m_Network);
            sipQuery.SearchMethod = QueueSearchRules.QueueNavigationMethod.FindNext;
            // Searches move forward from the last match by FindNext and do not use the queue's own
            // pointer.
            sipQuery.UseInternalQueuePointer = false;
            m_ExistSIPMseeage = DLSResultEnum.DLS_ERROR;
            m_ExistSIPMseeageHeader = DLSResultEnum.DLS_ERROR;
            
            // let's wait for seconds until the response to be caught
            DateTime timeStamp = DateTime.Now;
            // Polls every 500 ms, so the default 60 s timeout allows about 120 attempts before
            // giving up.
            while (DateTime.Now - timeStamp < TimeSpan.FromSeconds(m_timeOut))
            {
                // On success m_SIPMessage is replaced by the list entry that matched, and its
                // criteria are copied into the result fields below.
                m_ExistSIPMseeage = sipQuery.FindAnySIPMessageOfListInQueue(m_SIPMessageList, ref m_SIPMessage);
                if (m_ExistSIPMseeage == DLSResultEnum.DLS_SUCCESS) break;
                System.Threading.Thread.Sleep(500);
            }
                        
            // Have Find a SIP message
            if (m_ExistSIPMseeage == DLSResultEnum.DLS_SUCCESS)
            {
                m_TargetType = m_SIPMessage.TargetType.ToString();
                m_Method = m_SIPMessage.Method.ToString();
                m_direction = m_SIPMessage.Direction.ToString();
                m_serverNum = m_SIPMessage.ServerNum;
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "Find a SIP message of SIPMessageList which first occur in eAA queue");
                DLSMain.InstrumentAPITrace("GetSIPMessageList() m_TargetType=" + m_TargetType + ", m_Method=" + m_Method + ", m_direction=" + m_direction + ", m_serverNum=" + m_serverNum);

                // Check this SIP message have or not the SIP message header we wanted
                m_ExistSIPMseeageHeader = m_SIPMessage.CheckSIPMessageHeader(m_Network, m_resQSubscriber);
                if (m_ExistSIPMseeageHeader == DLSResultEnum.DLS_SUCCESS)
                {
                    // Header and Value results are filled only when the header check passes, so
                    // after a failure they keep their earlier values.
                    m_Header = m_SIPMessage.Header;
                    m_Value = m_SIPMessage.Value;
                }

                else
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "Cannot find SIPMessageHeader of the SIP message which have been found");
                m_Pass = true;

                if (m_ExistSIPMseeage == DLSResultEnum.DLS_SUCCESS && m_Pass == true )
                {
                    DLSLogging.Trace("GetSIPMessageList API found and passed the target message, get result position is  :", sipQuery.QueryPosition);
                    // Recorded so a later query can continue from where this match was found.
                    m_ResultQPosition = sipQuery.QueryPosition;
                }
                return DLSResultEnum.DLS_SUCCESS;
            }
            // Cannot find any SIP message of SIPMessageList
            else
            {
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "Cannot find any SIP message of SIPMessageList");
                m_Pass = false;
                // Returns the search result, which is DLS_ERROR on timeout.
                return m_ExistSIPMseeage;
            }
        }
    }//class GetSIPMessageList
}
