using System;
using System.Collections.Generic;
using AirAccessHSLib;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.LTE;

namespace DevelopmentLibraryServices.SS.Network
{
    /// <summary>
    /// <para>Gets the number of SIP messages found in the SIP message queue filtered by specified criteria</para>
    /// <para></para>
    /// <para>The current SIP message queue is searched using the filter criteria set in the properties of this class.</para>
    /// <para></para>
    /// <hr/>
    /// <para>The following parameters are defined on successful calling Query:</para>
    /// <para></para>
    /// <list type="bullet">
    /// <item>MessageCount</item>
    /// </list>
    /// <para></para>
    /// <example>
    /// <code lang="DSL">
    ///  Network.GetSIPMessageCount GetSIPMessageCountObj;
    ///  GetSIPMessageCountObj = new Network.GetSIPMessageCount(this);
    ///  GetSIPMessageCountObj .Method = Network.SIPMessageDefinition.Method.REGISTER;
    ///  GetSIPMessageCountObj .Direction = Network.SIPMessageDefinition.MessageDirection.DownLink;
    ///  GetSIPMessageCountObj .SyncTimeOut = 0;
    ///  GetSIPMessageCountObj .Query();
    /// </code>
    /// </example>
    /// </summary>
    /// <remarks> Testers::Access: Method exposed on Open QueryStep</remarks>
    [System.Serializable]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]

    public class GetSIPMessageCount 
        : BaseGetSIPMessage
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Default Constructor
        /// </summary>
        public GetSIPMessageCount()
        {
            // This constructor passes no queue or network to the base. MessageQueue and m_network
            // are whatever the base provides without them.
            InitializeVars();
        }
        /// <summary>
        /// The class instance constructor
        /// </summary>
        /// <param name="queue">The SIP message queue instance</param>
        public GetSIPMessageCount(ISIPMessageQueue queue) : base(queue) { InitializeVars(); }
        /// <summary>
        /// The class instance constructor that will create its own instance of the SIP show network
        /// </summary>
        /// <param name="instance">The Network Class Instance</param>
        public GetSIPMessageCount(Network instance) : base(instance) { InitializeVars(); }

        #endregion CONSTRUCTORS

        #region PRIVATE VARIABLES

        private bool m_timeOut_IsDirty;
        private int m_StratQueryPos;   //DLS10005203
        private int m_EndQueryPos;   //DLS10005203
        private bool m_StartQueryPos_IsDirty;
        
        private SIPMessageDefinition.Method m_Method;
        private SIPMessageDefinition.MessageDirection m_direction;
        private int m_MessageCount;
        private int m_Timeout;
        private string m_SipMessage;
        #endregion PRIVATE VARIABLES

        #region PROPERTIES
        /// <summary>
        /// <para>Set start query position of the result Queue. Default value is the start position of the Queue</para>
        /// <para></para>
        /// </summary>
        [System.ComponentModel.Category("Misc")]
        [System.ComponentModel.Description("Set start query position of the result Queue")]
        public int QueuePosition_From 
        {
            set
            {
                // Negative values are ignored and the previous start position is kept. The default
                // of -1 means no start position was chosen.
                if (value >= 0)
                {
                    // The dirty flag makes only the next Query use this position. After that,
                    // Query starts from 0 again unless this is set anew.
                    m_StratQueryPos = value; m_StartQueryPos_IsDirty = true;
                    DLSLogging.Trace("GetSIPMessageCount API set start position:", m_StratQueryPos);
                }
            }
            get { return m_StratQueryPos; }
        }  //DLS10005203
        /// <summary>
        /// <para>Set end query position of the result Queue, 0 means didn't set end position of queue. Default value is the end position of the Queue</para>
        /// <para></para>
        /// </summary>
            [System.ComponentModel.Description("Set end query position of the result Queue, 0 means didn't set end position of queue.")]
        [System.ComponentModel.Category("Misc")]
        public int QueuePosition_To 
        {
            set 
            {
                // Query skips the range check only while this is negative (default -1). Any value
                // from 0 up, including 0, is compared with QueryPosition as an inclusive end.
                if (value >= 0)
                {
                    m_EndQueryPos = value;
                    DLSLogging.Trace("GetSIPMessageCount API set end position:", m_EndQueryPos);
                }
            }
            get { return m_EndQueryPos; }
        }  //DLS10005203

        /// <summary>
        /// <para>Get total message count searched out from SIP message Queue filtered by specified criteria</para>
        /// <para></para>
        /// </summary>
        public int MessageCount
        {
            get { return m_MessageCount; }
        }

        /// <summary>
        /// <para>Gets or sets direction of the SIP message to be check</para>
        /// <para></para>
        /// </summary>
        public SIPMessageDefinition.MessageDirection Direction
        {
            get { return m_direction; }
            set { m_direction = value; }
        }

        /// <summary>
        /// <para>Get/set Timeout period for searching of search in seconds.Default is 60 seconds</para>
        /// <para></para>
        /// </summary>
        public int TimeOut
        {
            get { return m_Timeout; }
            set
            {
                // TimeOut and SyncTimeOut share m_Timeout and the dirty flag.
                m_Timeout = value;
                m_timeOut_IsDirty = true;
            }
        }
        /// <summary>
        /// This is referenced internally and is not public
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public int SyncTimeOut 
        {
            get { return m_Timeout; }
            set 
            {
                m_Timeout = value;
                m_timeOut_IsDirty = true;
            }
        }

        /// <summary>
        /// Method of the message to be checked
        /// </summary>
        public SIPMessageDefinition.Method Method
        {
            get { return m_Method; }
            set { m_Method = value; }
        }

        #endregion PROPERTIES

        #region METHODS
        protected override void InitializeVars()
        {
            // This clears m_timeOut_IsDirty. Query scans the queue whether or not TimeOut or
            // SyncTimeOut is assigned.
            this.SetDirtyBits(false);
            Synced = false;
            // The 60 seconds serve both as the wait passed to FindSIPMessage and as the wall-clock
            // limit on the whole scan.
            m_Timeout = 60;
            m_direction = SIPMessageDefinition.MessageDirection.UpLink;
            m_Method = SIPMessageDefinition.Method.REGISTER;
            m_MessageCount = 0;
            // -1 marks both range ends as unset. The setters never store a negative value.
            m_StratQueryPos = -1; //DLS10005203
            m_EndQueryPos = -1;  //DLS10005203
        }//End InitializeVars()/

        /// <summary>
        /// Set the dirty Bits
        /// </summary>
        /// <param name="DirtyBitState"></param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_timeOut_IsDirty = DirtyBitState;
            m_StartQueryPos_IsDirty = DirtyBitState;
        }//End SetDirtyBits()
        #endregion METHODS

        #region CALLABLE METHODS
        /// <summary>
        /// <para>Queries result based on the parameters specified</para>
        /// <para></para>
        /// </summary>
        /// <returns>DLS_SUCCESS once the queue has been searched</returns>
        public override DLSResultEnum Query()
        {
            DLSResultEnum aResult = DLSResultEnum.DLS_ERROR;

            string buffer = "";
            string timestamp = "";
            bool isFind = false;
            string TempStr = "";
            int TempMethod = 0;
            bool isTarget = false;
            int find_count = 0;
            string method_name = "";
            DateTime start_time = DateTime.Now;

            Synced = false;
            try
            {
                SIPQuery query_param = this.GetSIPQuery();
                ISIPMessageQueue message_queue = this.MessageQueue;

                // The selected platform must be a C8100_BSeries. Any other platform type throws
                // here, and the catch converts that to DLSException.
                DevelopmentLibraryServices.Platforms.C8100_BSeries platform = (DevelopmentLibraryServices.Platforms.C8100_BSeries)m_network.DLSRef.SelectedPlatform;

                //With a protocol tester, load the subscriber context to get the right query result
                if (platform.IsProtocolTesterAvailable == true)
                {
                    ((SIPQueryResult)message_queue).CurrentSubscriber = ResQSubscriber;
                }

                //DLS10005203
                if (m_StartQueryPos_IsDirty == true)
                {
                    // The start position is consumed by this Query. A following Query without a
                    // new QueuePosition_From starts at 0.
                    m_StartQueryPos_IsDirty = false;
                    // The uint cast is always non-negative here, because the flag is only set by
                    // the setter, which rejects negatives.
                    query_param.QueryPosition = (uint)m_StratQueryPos;
                }
                else
                {
                    query_param.QueryPosition = 0;
                }

                //find first SIP message
                message_queue.FindSIPMessage(m_Timeout, out buffer, out timestamp, out isFind);
                // The scan ends when no further message is found or when TimeOut seconds have
                // passed since Query began. With 60, a long queue is cut off after one minute, and
                // only the messages seen so far are counted.
                while (isFind == true && (DateTime.Now - start_time) < TimeSpan.FromSeconds(TimeOut))
                {
                    // TempMethod carries the direction code: 0 is uplink and anything else is
                    // downlink.
                    message_queue.GetMessage(out TempStr, out TempMethod);
                    //check message sip direction and sip method
                    if (TempStr.Length > 0 && m_direction == convert_sip_direction(TempMethod))
                    {
                        // The first line of the message text is treated as its start line and
                        // compared against the wanted method.
                        method_name = GetSipMethod(TempStr);
                        if (true == query_param.check_method(m_Method, method_name))
                        {
                            //Find target message and increase find counter
                            if (m_EndQueryPos < 0)
                            {
                                DLSLogging.Trace("Found one target SIP message!");
                                find_count++;
                                isTarget = true;
                                Synced = true;
                            }
                            else
                            {
                                //If an end position is set, check whether the message is inside the query range.
                                uint pos = query_param.QueryPosition;
                                // The end position is inclusive. The first match beyond it stops
                                // the whole scan, so later messages are not examined.
                                if ((pos < m_EndQueryPos) || (pos == m_EndQueryPos))
                                {
                                    DLSLogging.Trace("Found one target SIP message!");
                                    find_count++;
                                    isTarget = true;
                                    Synced = true;
                                }
                                else
                                {
                                    DLSLogging.Trace("Though find target message, the message out of the query range.");
                                    break;
                                } //end for check range
                            }
                        }//end for check method
                    }//end for check direction

                    // Cleared so the loop ends unless the next message is actually fetched below.
                    isFind = false;
                    if (message_queue.FindSIPMessage() == true)   //find next one SIP message
                    {
                        message_queue.GetMessage(out buffer, out timestamp, out isFind);
                    }//end for find next SIP message
                }//end while for check message one by one from the queue

                //set the counter;
                m_MessageCount = find_count;

                //Update the message in the class variable if target SIP message is found
                if (isTarget)
                {
                    m_SipMessage = buffer; //Copy the last buffer read from the queue
                }//end for target message is found
                                
                aResult = DLSResultEnum.DLS_SUCCESS;

                return aResult;
            }
            catch (Exception ex)
            {
                // Only the message text is carried over. The original exception and its stack are
                // not attached.
                throw new DLSException("Error occurred during GetSIPMessageCount query : " + ex.Message.ToString());
            }//End try                        
        }
        #endregion CALLABLE METHODS

        #region private helper method
        /// <summary>
        /// Direction integer type 0:UpLink, otherwise DownLink
        /// </summary>
        /// <param name="direction"></param>
        /// <returns></returns>
        private SIPMessageDefinition.MessageDirection convert_sip_direction(int direction)
        {
            // Every non-zero code, negative ones included, counts as downlink.
            if(direction==0)
                return SIPMessageDefinition.MessageDirection.UpLink;
            else
                return SIPMessageDefinition.MessageDirection.DownLink;
        }//End convert_sip_direction(int direction)

        private string GetSipMethod(string recString)
        {
            // Split with None always returns at least one element. The result is the first line,
            // or the whole string when it has no line break.
            string[] tempstr = recString.Split(new string[] {"\r\n", "\n"}, StringSplitOptions.None);
            if (tempstr.Length > 0)
                return tempstr[0];
            else
                return string.Empty;
        }
    #endregion private helper method
    }
}
