using System;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices.SS.Network
{
    /// <summary>
    /// Get SIP messages from the instrument eAA results queue between the methods specified
    /// </summary>
    [Serializable]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]             
    public class GetSIPMessages : BaseGetSIPMessage
    { 
        #region Variables
        /// <summary>
        /// Zero until a successful Query fills it through the ref argument; callers read it back
        /// through InstanceID.
        /// </summary>
        private int m_instanceId = 0;
        private int m_serverNum = 1;

        /// <summary>
        /// SIP Method A description, reserved
        /// </summary>
        private DevelopmentLibraryServices.SS.Network.SIPMessageDefinition.Method m_MethodA = SIPMessageDefinition.Method.REGISTER;
        /// <summary>
        /// SIP Method B description,reserved
        /// </summary>
        private DevelopmentLibraryServices.SS.Network.SIPMessageDefinition.Method m_MethodB = SIPMessageDefinition.Method.RESPONSE_200_OK;
        /// <summary>
        /// SIP Direction A description,reserved
        /// </summary>
        private DevelopmentLibraryServices.SS.Network.SIPMessageDefinition.MessageDirection m_directionA = SIPMessageDefinition.MessageDirection.DownLink;
        /// <summary>
        /// SIP Direction B description,reserved
        /// </summary>
        private DevelopmentLibraryServices.SS.Network.SIPMessageDefinition.MessageDirection m_directionB = SIPMessageDefinition.MessageDirection.UpLink;
        /// <summary>
        /// Never reset by InitializeVars, so these keep their default of zero unless set through
        /// the properties.
        /// </summary>
        int m_DelayMin;
        int m_DelayMax;
        //Timeout should be longer than the signal delay,because some of those signal delay actions are embedded in the data call scenario.
        private int m_timeout = 60;

        #region Result Queue Position
        /// <summary>
        /// -1 means no position has been set or found yet; the setter never stores a negative
        /// value.
        /// </summary>
        private Int32 m_ResultQPosition = -1;
        /// <summary>
        /// Set only by the QueryPosition setter, so a position just read back from Query is not
        /// pushed into the next query unless it is assigned again.
        /// </summary>
        private Boolean m_ResultQPosition_IsDirty = false; 
        #endregion

        /// <summary>
        /// Get/set result queue position.
        /// This can be used to locate a message that is not the first message in the result queue.
        /// Set the value to be the result of a previous query to allow calling Query a 
        /// second time and locating the next SIP message that matches the search arguments.
        /// </summary>
        [System.ComponentModel.Description("Get/set the query position of the result Queue")]
        [System.ComponentModel.Category("Misc")]        
        public int QueryPosition
        {
            get
            {
                return m_ResultQPosition;
            }
            set
            {
                // Negative values are ignored without error, so -1 cannot be written back to clear
                // the position.
                if (value >= 0)
                {
                    m_ResultQPosition = value;
                    m_ResultQPosition_IsDirty = true;
                    DLSLogging.Trace("GetSIPMessages API set QueryPosition to :", m_ResultQPosition);
                }
            }
        }

        #endregion

        #region Exposed Properties

        public DevelopmentLibraryServices.SS.Network.SIPMessageDefinition.MessageDirection DirectionA
        {
            get { return m_directionA; }
            set { m_directionA = value; }                
        }


        public DevelopmentLibraryServices.SS.Network.SIPMessageDefinition.MessageDirection DirectionB
        {
            get { return m_directionB; }
            set { m_directionB = value; }
        }
        public DevelopmentLibraryServices.SS.Network.SIPMessageDefinition.Method MethodA
        {
            get { return m_MethodA; }
            set { m_MethodA = value; }
        }
        public DevelopmentLibraryServices.SS.Network.SIPMessageDefinition.Method MethodB
        {
            get { return m_MethodB; }
            set { m_MethodB = value; }
        }
        /// <summary>
        /// Get/set the predefined time interval. Expected message should be found during this interval
        /// </summary>
        public int Timeout
        {
            get { return m_timeout; }
            set { m_timeout = value; }
        }
        public int DelayMin
        {
            get { return m_DelayMin; }
            set { m_DelayMin = value; }
        }
        public int DelayMax
        {
            get { return m_DelayMax; }
            set { m_DelayMax = value; }
        }
        /// <summary>
        /// Get SIP Message Instance Id
        /// </summary>
        public int InstanceID
        {
            get { return m_instanceId; }
        }
        /// <summary>
        /// Get/Set Server Number
        /// </summary>
        public int ServerNum
        {
            get { return m_serverNum; }
            set { m_serverNum = value; }
        }

        #endregion

        public GetSIPMessages()
        {
            InitializeVars();
        }
        public GetSIPMessages(ISIPMessageQueue queue)
            : base(queue)
        {
            InitializeVars();
        }
        public GetSIPMessages(Network instance)
            : base(instance)
        {
            InitializeVars();
        }
        /// <summary>
        /// Restores every default, including the query position and its dirty flag, so a reused
        /// step starts its search from the queue's own position.
        /// </summary>
        protected override void InitializeVars()
        {
            Synced = false;
            m_MethodA = SIPMessageDefinition.Method.REGISTER;
            m_MethodB = SIPMessageDefinition.Method.RESPONSE_200_OK;
            m_directionA = SIPMessageDefinition.MessageDirection.DownLink;
            m_directionB = SIPMessageDefinition.MessageDirection.UpLink;
            m_timeout = 60;
            m_instanceId = 0;
            m_serverNum = 1;
            m_ResultQPosition = -1;
            m_ResultQPosition_IsDirty = false;
        }

        public override DLSResultEnum Query()
        {
            // Cleared first so a thrown exception or a failed search never leaves an earlier pass
            // visible.
            Synced = false;
            try
            {
                SIPQuery sipQuery = GetSIPQuery();

                // Only a position set by the caller is forwarded; for example, setting 5 makes the
                // next Query resume at 5, and the flag is cleared so the query after that does not
                // reuse it.
                if (m_ResultQPosition_IsDirty)
                {
                    DLSLogging.Trace("GetSIPMessages API Query(), change sipQuery position to  :", m_ResultQPosition);
                    // Safe to cast to uint because the setter accepts only values of zero or more.
                    sipQuery.QueryPosition = (uint)m_ResultQPosition;
                    m_ResultQPosition_IsDirty = false;
                }

                // Throws an invalid cast exception, wrapped below, when the selected platform is
                // not a C8100_BSeries.
                C8100_BSeries platform = (C8100_BSeries)m_network.DLSRef.SelectedPlatform;     
                if (platform.IsProtocolTesterAvailable)
                {
                    ((SIPQueryResult)m_msgQueue).CurrentSubscriber = ResQSubscriber;
                }

                Synced = sipQuery.QuerySIPMessages(m_MethodA, m_directionA, m_MethodB, m_directionB, m_serverNum, m_DelayMin, m_DelayMax, m_timeout, ref m_MessageTimeStamp, ref m_instanceId);
                
                if (Synced == true)
                {
                    DLSLogging.Trace("GetSIPMessages API found and passed the target message, get result position is  :", sipQuery.QueryPosition);
                    // Kept so a caller can read QueryPosition and assign it back to find the next
                    // matching message.
                    m_ResultQPosition = (int)sipQuery.QueryPosition;

                    return DLSResultEnum.DLS_SUCCESS;
                }
                else
                    return DLSResultEnum.DLS_ERROR;
                
            }
            catch(Exception ex)
            {
                // Only the message text is kept; the inner exception and stack trace are lost.
                throw new DLSException("Error occurred during GetSIPMessages query : " + ex.Message.ToString());
            }
        }
    }
}
