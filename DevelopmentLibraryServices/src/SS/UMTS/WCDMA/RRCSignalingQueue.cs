using System;
using NationalInstruments;
using System.Collections.Generic;
using System.Text;
using Miroria.Interop.UTSInterface;
using System.ComponentModel;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using System.Diagnostics;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// This class can be used to monitor UE's RRC layer activity.<BR></BR>
    /// This class monitors UE's RRC protocol activity and stores, <BR></BR>
    /// returns RRC related data that has arrived since the last <BR></BR>
    /// time the data was read via the Query class API. RRCSignalingQueue<BR></BR>
    /// can be created by using handle provided by the DLS Module's CreateuMTSLayer3ResoucePool <BR></BR>
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class RRCSignalingQueue : BaseLoggingStep, IQueryStep, IStep, IElement
    {
        #region private variables

        private string m_RRCSubscriber = "";

        private string m_timestamp = "";
        private DateTime m_datetime = new DateTime();

        [NonSerialized]
        internal DLSMain DLSRef;

        [NonSerialized]
        private RRCSignalingProtocolEventQueue m_RRCSignalingProtocolEventQueue;

        private LogicalChannel m_logicalchannel; 
        private TransportChannel m_transportChannel; //  TransportChannel enumerator 
        private int m_messageType; 

        private bool m_error; // Indicates error occurred when performing query

        // Query Optional Parameters
        private NodeBIdEnum m_NodeBId;
        private CellIdEnum m_CellId;

        private int m_framenumber; // The RRC Frame number Read Only Parameter
        private int m_srbID; // The AM/UM radio bearer transporting the message Read Only Parameter

        private loggingState m_loggingstate;

        private static object messagelookup = new object();

        #endregion

        #region defined imports ...

        [DllImport("OTAMessageDecoder.dll", CharSet = CharSet.Ansi)]
        public static extern bool OTADecoderInit();

        [DllImport("OTAMessageDecoder.dll", CharSet = CharSet.Ansi)]
        public static extern bool OTADecoderDestroy();

        /// <summary>
        /// Perform a single value-lookup in XML formatted search-string
        /// </summary>
        /// <param name="message">the XML formatted character string</param>
        /// <param name="path">the XPath-lookup string for query</param>
        /// <param name="stringvalue">the extracted value string</param>
        [DllImport("OTAMessageDecoder.dll", CharSet = CharSet.Ansi)]
        public static extern int OTA_GetInformationElement(string message, string path, StringBuilder stringvalue, StringBuilder intvalue);

        /// <summary>
        /// Perform a single value-lookup in XML formatted search-string starting from 'Occurrence'
        /// </summary>
        /// <param name="message">the XML formatted character string</param>
        /// <param name="target">the XPath-lookup string for query</param>
        /// <param name="stringvalue">the extracted value string</param>

        [DllImport("OTAMessageDecoder.dll", CharSet = CharSet.Ansi)]
        public static extern int OTA_GetInformationElementviaSearch(
            string message,
            string target,
            int Occurrence,
            StringBuilder stringvalue,
            StringBuilder intvalue);

        #endregion


        /// <summary>
        /// Represents the logical channel the message is transported
        /// </summary>
        [Category("Query Mandatory Parameters")]
        [Browsable(true)]
        public LogicalChannel RRC_LogicalChannel
        {
            get { return m_logicalchannel; }
            set
            {
                m_logicalchannel = value;
                // Changing the channel resets the message type to -1 (any), because a number from
                // one channel's enum names a different message on another channel.
                m_messageType = -1;
            }
        }


        /// <summary>
        /// Represents the RRC message type on the DL DCCH logical channel
        /// </summary>
        [Category("Query Optional Parameters")]
        [ReadOnly(false)]
        [Browsable(true)]
        public DL_DCCH_Message RRC_DL_DCCH_Message
        {
            get
            {
                // The message type is stored as a plain int. It reads as a real value only while
                // the logical channel matches this property; on any other channel it reports
                // MessageType_Any.
                if (m_logicalchannel == LogicalChannel.LOG_CHAN_DL_DCCH)
                    return (DL_DCCH_Message)m_messageType;
                else
                    return DL_DCCH_Message.MessageType_Any;
            }
            set
            {
                // Writes are ignored unless the logical channel matches, so the channel must be
                // set before the message type.
                if (m_logicalchannel == LogicalChannel.LOG_CHAN_DL_DCCH)
                    m_messageType = (int)value;
            }
        }

        /// <summary>
        /// Represents the RRC message type on the UL DCCH logical channel
        /// </summary>
        [Category("Query Optional Parameters")]
        [Browsable(true)]
        public UL_DCCH_Message RRC_UL_DCCH_Message
        {
            get
            {
                if (m_logicalchannel == LogicalChannel.LOG_CHAN_UL_DCCH)
                    return (UL_DCCH_Message)m_messageType;
                else
                    return UL_DCCH_Message.MessageType_Any;
            }
            set
            {
                if (m_logicalchannel == LogicalChannel.LOG_CHAN_UL_DCCH)
                    m_messageType = (int)value;
            }
        }

        /// <summary>
        /// Represents the RRC message type on the DL CCCH logical channel
        /// </summary>
        [Category("Query Optional Parameters")]
        [Browsable(true)]
        public DL_CCCH_Message RRC_DL_CCCH_Message
        {
            get
            {
                if (m_logicalchannel == LogicalChannel.LOG_CHAN_DL_CCCH)
                {
                    return (DL_CCCH_Message)m_messageType;
                }
                else
                    return DL_CCCH_Message.MessageType_Any;
            }
            set
            {
                if (m_logicalchannel == LogicalChannel.LOG_CHAN_DL_CCCH)
                    m_messageType = (int)value;
            }
        }

        /// <summary>
        /// Represents the RRC message type on the UL CCCH logical channel
        /// </summary>
        [Category("Query Optional Parameters")]
        [Browsable(true)]
        public UL_CCCH_Message RRC_UL_CCCH_Message
        {
            get
            {
                if (m_logicalchannel == LogicalChannel.LOG_CHAN_UL_CCCH)
                    return (UL_CCCH_Message)m_messageType;
                else
                    return UL_CCCH_Message.MessageType_Any;
            }
            set
            {
                if (m_logicalchannel == LogicalChannel.LOG_CHAN_UL_CCCH)
                    m_messageType = (int)value;
            }
        }

        /// <summary>
        /// Represents the RRC message type on the DL PCCH logical channel
        /// </summary>
        [Category("Query Optional Parameters")]
        [Browsable(true)]
        public DL_PCCH_Message RRC_DL_PCCH_Message
        {
            get
            {
                if (m_logicalchannel == LogicalChannel.LOG_CHAN_DL_PCCH)
                    return (DL_PCCH_Message)m_messageType;
                else
                    return DL_PCCH_Message.MessageType_Any;
            }
            set
            {
                if (m_logicalchannel == LogicalChannel.LOG_CHAN_DL_PCCH)
                    m_messageType = (int)value;
            }
        }

        /// <summary>
        /// Represents the RRC message type on the BCCH BCH logical channel
        /// </summary>
        [Category("Query Optional Parameters")]
        [Browsable(true)]
        public BCCH_BCH_Message RRC_BCCH_BCH_Message
        {
            get
            {
                if (m_logicalchannel == LogicalChannel.LOG_CHAN_BCCH_BCH)
                    return (BCCH_BCH_Message)m_messageType;
                else
                    return BCCH_BCH_Message.MessageType_Any;
            }
            set
            {
                if (m_logicalchannel == LogicalChannel.LOG_CHAN_BCCH_BCH)
                    m_messageType = (int)value;
            }
        }



        /// <summary>
        /// RRCSubscriber - cannot be empty
        /// </summary>
        [Category("Common Parameters")]
        [Browsable(true)]
        public string Subscriber
        {
            get { return m_RRCSubscriber; }
            set { m_RRCSubscriber = value; }
        }

        /// <summary>
        /// Node Bid to query on.
        /// </summary>
        [Category("Query Optional Parameters")]
        [Browsable(true)]
        public NodeBIdEnum NodeBId
        {
            get { return m_NodeBId; }
            set
            {
                m_NodeBId = value;
            }
        }

        /// <summary>
        /// Cell ID to query on.
        /// </summary>
        [Category("Query Optional Parameters")]
        [Browsable(true)]
        public CellIdEnum CellId
        {
            get { return m_CellId; }
            set
            {
                m_CellId = value;
            }
        }

        /// <summary>
        /// The Transport Channel type
        /// </summary>
        [Category("Query Read Only Parameters")]
        [Browsable(true)]
        [ReadOnly(true)]
        public TransportChannel Transport_Channel
        {
            get { return m_transportChannel; }
            set { m_transportChannel = value; }
        }

        /// <summary>
        /// The Frame Number - Read Only Parameter
        /// </summary>
        [Category("Query Read Only Parameters")]
        [ReadOnly(true)]
        [Browsable(true)]
        public int FrameNumber
        {
            get { return m_framenumber; }
        }

        /// <summary>
        /// The Signaling Radio Bearer Id - Read Only Parameter
        /// </summary>
        [Category("Query Read Only Parameters")]
        [ReadOnly(true)]
        [Browsable(true)]
        public int SignallingRadioBearerID
        {
            get { return m_srbID; }
        }


        /// <summary>
        /// time stamp - Read Only Parameter
        /// </summary>
        [Category("Query Read Only Parameters")]
        [Browsable(false)]
        [ReadOnly(true)]
        public DateTime TimeStamp
        {
            get { return m_datetime; }
        }

        /// <summary>
        /// time stamp - Read Only Parameter
        /// </summary>
        [Category("Query Read Only Parameters")]
        [Browsable(true)]
        [ReadOnly(true)]
        public string TimeStampAsString
        {
            get { return m_timestamp; }
        }

        /// <summary>
        /// Indicates outcome of query
        /// </summary>
        [Category("Query Read Only Parameters")]
        [ReadOnly(true)]
        [Browsable(true)]
        [Description("Indicates the outcome of the query after query is completed.")]
        public bool Error
        {
            get { return m_error; }
        }

        /// <summary>
        /// use StartLogging and StopLogging for RRCSignallingQueue
        /// </summary>
        [Category("Logging Parameters")]
        [Browsable(true)]
        public loggingState LoggingState { set { m_loggingstate = value; } get { return m_loggingstate; } }

        
        /// <summary>
        /// Default Constructor
        /// </summary>
        public RRCSignalingQueue(DLSMain instance)
            : base()
        {
            DLSRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~RRCSignalingQueue()
        {
            m_RRCSignalingProtocolEventQueue = null;
        }


        /// <summary>
        /// Initialize all variables
        /// </summary>
        protected override void InitializeVars()
        {
            // Each instance owns its own queue, built around the shared DLSMain reference.
            m_RRCSignalingProtocolEventQueue = new RRCSignalingProtocolEventQueue(DLSRef);

            // Default subscriber name, used by Query and by the parameterless StartLogging.
            m_RRCSubscriber = "WCDMARRCSubscriber";


            m_logicalchannel = LogicalChannel.LOG_CHAN_Any;
            m_transportChannel = TransportChannel.TRCH_TYPE_DCH; 
            // Outputs from query
            m_messageType = -1;
            m_timestamp = "00:00:00:000";

            m_error = false;
            m_NodeBId = NodeBIdEnum.NodeB_Any;
            m_CellId = CellIdEnum.Cell_Any;

            m_framenumber = 0; // The RRC Frame number Read Only Parameter
            m_srbID = 0; // The AM/UM radio bearer transporting the message Read Only Parameter

            // With this default, the parameterless StartLogging starts logging unless LoggingState
            // is changed to StopLogging.
            m_loggingstate = loggingState.StartLogging;

            DLSLogging.Trace("InitializeVars - end");
        }


        /// <summary>
        /// This method clears the queue of any events 
        /// </summary>
        /// <param name="Subscriber">a unique ID identifying the caller</param>
        public DLSResultEnum Clear(String Subscriber)
        {
            DLSResultEnum dlsret = DLSResultEnum.DLS_ERROR;
            try
            {
                DLSLogging.Trace("Clearing RRCSignalingQueue for " + Subscriber);
                m_RRCSignalingProtocolEventQueue.Clear(Subscriber);

                dlsret = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception x)
            {
                throw new DLSException("Error clearing Queue for " + Subscriber, x);
            }
            return dlsret;
        }

        /// <summary>
        /// This method returns how many events are currently logged
        /// </summary>
        /// <param name="Subscriber">a unique ID identifying the caller</param>
        public int Count(String Subscriber)
        {
            int count = -1;
            try
            {
                DLSLogging.Trace("Getting RRCSignalingQueue count for " + Subscriber);
                count = m_RRCSignalingProtocolEventQueue.Count(Subscriber);
            }
            catch (Exception x)
            {
                throw new DLSException("Error retrieving Queue Count for " + Subscriber, x);
            }
            return count;
        }

        /// <summary>
        /// This returns the next event in the queue if events exists 
        /// and removes it from the queue.
        /// </summary>
        /// <remarks>If no events left in queue results will be inconsistent.</remarks>
        public RRCSignalingEvent Dequeue(String Subscriber)
        {
            // The fields are filled from the head entry. The RNC id is received into a local and
            // dropped, because the event struct has no field for it.
            RRCSignalingEvent rs = new RRCSignalingEvent();

            int lc = 0;

            m_RRCSignalingProtocolEventQueue.Dequeue(
                ref rs.messageTimeHour,
                ref rs.messageTimeMinute,
                ref rs.messageTimeSecond,
                ref rs.messageTimeMillisecond,
                ref rs.frameNumber,
                ref rs.messageType,
                ref rs.messageDirection,
                ref rs.transportChannel,
                ref rs.logicalChannel,
                ref lc,
                ref rs.nodeBId,
                ref rs.cellId,
                ref rs.srbId,
                ref rs.messageData,
                Subscriber);

            return rs;

        }
        
        /// <summary>
        /// This returns the next event in the queue if events exists 
        /// but does not remove it from the queue.
        /// </summary>
        /// <remarks>If no events left in queue results will be inconsistent.</remarks>
        public RRCSignalingEvent Peek(String Subscriber)
        {
            RRCSignalingEvent rs = new RRCSignalingEvent();
            int lc = 0;

            m_RRCSignalingProtocolEventQueue.Peek(
                ref rs.messageTimeHour,
                ref rs.messageTimeMinute,
                ref rs.messageTimeSecond,
                ref rs.messageTimeMillisecond,
                ref rs.frameNumber,
                ref rs.messageType,
                ref rs.messageDirection,
                ref rs.transportChannel,
                ref rs.logicalChannel,
                ref lc,
                ref rs.nodeBId, 
                ref rs.cellId,
                ref rs.srbId,
                ref rs.messageData, 
                Subscriber);

            return rs;

        }

        /// <summary>
        /// This returns the queue event that matches the 
        /// </summary>
        /// <param name="Subscriber">a unique ID identifying the caller</param>
        /// <param name="MessageType">the message type to look for</param>
        /// <param name="messageindex">the index of the queue element matching the parameters, -1 if not found</param>
        public RRCSignalingEvent FindMessage(string Subscriber, int MessageType, LogicalChannel logicalChannel, int NodebID, int CellId, out int messageindex)
        {
            RRCSignalingEvent rs = new RRCSignalingEvent();

            rs.messageType = MessageType;
            rs.logicalChannel = logicalChannel;
            rs.nodeBId = NodebID;
            rs.cellId = CellId;
            // The subscriber used for the search is also stored as this step's Subscriber, so it
            // carries over to later Query and logging calls.
            m_RRCSubscriber = Subscriber;
            try
            {
                int leftovers=0;

                // The RNC id comes back into the local leftovers and is not kept. The entry's
                // transport channel, frame number and SRB id are copied into rs.
                m_RRCSignalingProtocolEventQueue.FindMessage(
                    ref rs.messageTimeHour, ref rs.messageTimeMinute,
                    ref rs.messageTimeSecond, ref rs.messageTimeMillisecond,
                    ref rs.frameNumber,
                    ref rs.messageType, ref rs.messageDirection,
                    ref rs.transportChannel, ref rs.logicalChannel,
                    ref rs.nodeBId, ref leftovers, ref rs.cellId,
                    ref rs.srbId, ref rs.messageData, out messageindex, m_RRCSubscriber);
                DLSMain.InstrumentAPITrace("Find message : RRCSubscriber =" + m_RRCSubscriber + 
                    ", Message Type =" + rs.messageType + ", logical channel =" + rs.logicalChannel.ToString() +
                    ", RNCId = (unsupported), NodeBID = " + rs.nodeBId.ToString() + ", CellID = " + rs.cellId.ToString());

                return rs;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// This returns the queue event that matches the 
        /// </summary>
        /// <param name="value">return value (string) of this information element</param>
        /// <param name="path">a XPath expression identifying the IE required e.g. '//loggedMessage/outerLayerIeCategories/A' where A is the path of the IE </param>
        /// <param name="messageData">the raw data as captured in decoded message (so we don't have to search the queue again)</param>
        /// <param name="Occurrence">-1 the absolute XPath given in 'path', 0 first occurrence, 1 second occurrence etc</param>
        /// <param name="valueHEX">in case the string value refers to binary code (i.e. is bits), we provide the HEX-Value in separate string</param>

        internal bool GetIEByPath(ref string value, string path, byte[] messageData, bool UseAbsolutePath, int Occurrence, ref string valueHEX)
        {
            return m_RRCSignalingProtocolEventQueue.GetIEByPath(ref value, path, messageData, UseAbsolutePath, Occurrence, ref valueHEX);

        }




        /// <summary>
        /// Start capturing RRC events
        /// </summary>
        /// <param name="Subscriber">a unique ID identifying the caller</param>
        /// <remarks>To stop enabled and disabled must have same string</remarks>
        /// <exception name="DLSException">Thrown if unable to start logging.</exception>
        public DLSResultEnum StartLogging(String Subscriber)
        {
            DLSResultEnum dlsret = DLSResultEnum.DLS_ERROR;
            try
            {
                // The queue subscribes to device events only for the first subscriber. StopLogging
                // unsubscribes again after the last one leaves.
                if (m_RRCSignalingProtocolEventQueue.SubscriberCount == 0)
                {
                    m_RRCSignalingProtocolEventQueue.SubscribeToEvents();
                }
                // Enable must run before StartLogging so the subscriber exists in the base queue
                // when logging starts.
                m_RRCSignalingProtocolEventQueue.Enable(Subscriber);
                m_RRCSignalingProtocolEventQueue.StartLogging(Subscriber);

                dlsret = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception x)
            {
                throw new DLSException(x);
            }
            return dlsret;
        }
        /// <summary>
        /// Stop capturing RRC events
        /// </summary>
        /// <param name="Subscriber">a unique ID identifying the caller</param>
        /// <remarks>To stop enabled and disabled must have same string</remarks>
        /// <exception name="DLSException">Thrown if unable to stop logging.</exception>
        public DLSResultEnum StopLogging(String Subscriber)
        {
            DLSResultEnum dlsret = DLSResultEnum.DLS_ERROR;
            DLSLogging.Trace("In RRCSignallingQueue StopLogging"," subscriber is ",Subscriber);
            try
            {
                // Stopping with no subscribers throws, so a StopLogging call that has no
                // StartLogging call before it fails.
                if (m_RRCSignalingProtocolEventQueue.SubscriberCount == 0)
                    throw new DLSException("There are no subscribers currently logging");
                m_RRCSignalingProtocolEventQueue.StopLogging(Subscriber);
                m_RRCSignalingProtocolEventQueue.Disable(Subscriber);
                // The subscriber count is read again after Disable, so the event unsubscription
                // happens only when this call removed the last subscriber.
                if (m_RRCSignalingProtocolEventQueue.SubscriberCount == 0)
                {
                    m_RRCSignalingProtocolEventQueue.UnsubscribeToEvents();
                }

                dlsret = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception x)
            {
                throw new DLSException(x);
            }
            return dlsret;
        }

        /// <summary>
        /// Query from queue the first RRC sub event that matches the criteria specified 
        /// by the 'm_RRCSubscriber, m_message, m_NodeBID, m_CellID" parameters 
        /// and updates all query Out Parameters.
        /// </summary>
        /// <remarks>Indicates outcomes of the query grouped by Read Only Parameters</remarks>
        public DLSResultEnum Query()
        {
            DLSResultEnum DLSRet = DLSResultEnum.DLS_SUCCESS;
            // Error starts as true and is cleared only on a match, so an exception or a not-found
            // result leaves it true.
            m_error = true;
            RRCSignalingEvent rsEvent = new RRCSignalingEvent();
            int messageindex;

            DLSLogging.Trace("Inside DLS.RRCSignalingQueue.Query()");

            try
            {
                messageindex = 0;

                DLSLogging.Trace("RRCSubscriber =" + m_RRCSubscriber + ", m_message =" +
                    m_messageType.ToString() + ", message number =" + m_messageType + ", logical channel =" + m_logicalchannel.ToString()
                    + ", m_NodeBID = " + m_NodeBId + ", m_CellID = " + m_CellId);

                // Query RRC Events by RRCSubscriber, Message, NodeBId, CellId
                // Outputs from query :: messageindex
                DLSMain.InstrumentAPITrace("Query RRC Message : RRCSubscriber =" + m_RRCSubscriber
                   + ", Message =" + m_messageType.ToString()+ ", Message Type =" + m_messageType + ", logical channel =" + m_logicalchannel.ToString()
                   + ", NodeBID = " + m_NodeBId.ToString() + ", CellID = " + m_CellId.ToString());

                // The four-filter overload is used, so CellId takes part in the match. -1 in any
                // field means any.
                rsEvent = FindMessage(m_RRCSubscriber, m_messageType, m_logicalchannel,
                    (int)m_NodeBId, (int)m_CellId, out messageindex);

                DLSLogging.Trace("Messageindex = " + messageindex);
                // Check messageindex for errors 
                if (messageindex != -1)
                {


                    // Set Error Flag
                    m_error = false;

                    // Convert query result time to timestamps
                    m_timestamp = rsEvent.messageTimeHour + ":" + rsEvent.messageTimeMinute + ":" +
                        rsEvent.messageTimeSecond + ":" + rsEvent.messageTimeMillisecond;

                    // Only the time of day is kept. It is added to DateTime's default value, so
                    // 13:05:07.250 becomes 13:05:07.250 on 1 January of year 1.
                    m_datetime = new DateTime().AddHours(rsEvent.messageTimeHour);
                    m_datetime = m_datetime.AddMinutes(rsEvent.messageTimeMinute);
                    m_datetime = m_datetime.AddSeconds(rsEvent.messageTimeSecond);
                    m_datetime = m_datetime.AddMilliseconds(rsEvent.messageTimeMillisecond);

                    // Update Query Result Parameters
                    m_NodeBId = (NodeBIdEnum)rsEvent.nodeBId;
                    m_CellId = (CellIdEnum)rsEvent.cellId;
                    m_framenumber = rsEvent.frameNumber;
                    m_srbID = rsEvent.srbId;
                    m_transportChannel = rsEvent.transportChannel;

                    DLSLogging.Trace(
                        "Timestamp = " + m_timestamp +
                        ", m_RNCId = " + m_NodeBId + ", m_CellID = " + m_CellId +
                        ", m_framenumber = " + m_framenumber + ", srbId = " + m_srbID + ", transport channel = "
                        + m_transportChannel.ToString()
                        + ", Message = " + rsEvent.messageData.GetLength(0) + rsEvent.messageData.ToString());

                    DLSMain.InstrumentAPITrace(
                        "Query Result : Message Timestamp = " + m_timestamp +
                        ", NodeBID = " + m_NodeBId + ", CellID = " + m_CellId +
                        ", Frame Number = " + m_framenumber +
                        ", Signaling Radio Bearer Id = " + m_srbID + ", Transport Channel = " + m_transportChannel.ToString()
                        );
                }
                else
                {
                    m_error = true;
                    DLSRet = DLSResultEnum.DLS_ERROR;
                }
            }
            catch (Exception e)
            {
                DLSRet = DLSResultEnum.DLS_ERROR;
                throw new DLSError("Error Occured During RRCSignallingQueue.Query() : ", e);
            }
            return DLSRet;
        }

        /// <summary>
        /// This returns the queue event that matches the 
        /// </summary>
        /// <param name="Subscriber">a unique ID identifying the caller</param>
        /// <param name="MessageType"></param>
        /// <param name="logicalChannel"></param>
        /// <param name="NodebID"></param>
        /// <param name="messageindex">the index of the queue element matching the parameters, -1 if not found</param>
        /// <param name="SearchCriterion">Criterion used for querying the message. Could take values "FindFirst, FindLast, 				  UseCurrent, FindNext"</param>
        /// <param name="StartFromIndex">Start Index used for query</param>
        /// <returns>RRCSignalingEvent</returns>
        public RRCSignalingEvent FindMessage(string Subscriber, int MessageType, LogicalChannel logicalChannel, int NodebID, out int messageindex, SearchCriterionEnum SearchCriterion, int StartFromIndex)
        {
            // Matches on type, channel and NodeB only. The search direction comes from
            // SearchCriterion, and StartFromIndex applies to FindFirst and FindNext.
            RRCSignalingEvent rs = new RRCSignalingEvent();

            rs.messageType = MessageType;
            rs.logicalChannel = logicalChannel;
            rs.nodeBId = NodebID;
            try
            {
                m_RRCSignalingProtocolEventQueue.FindMessage(
                    ref rs.messageTimeHour, ref rs.messageTimeMinute,
                    ref rs.messageTimeSecond, ref rs.messageTimeMillisecond,
                    ref rs.frameNumber,
                    ref rs.messageType, ref rs.messageDirection,
                    ref rs.transportChannel, ref rs.logicalChannel,
                    ref rs.nodeBId, ref rs.cellId, ref rs.srbId, ref rs.messageData, out messageindex,
                    Subscriber, SearchCriterion, StartFromIndex);


                // messageData is filled only on a match, so its length is logged only then.
                if (messageindex != -1)
                    DLSLogging.Trace("FindMessage.messageData Length = " + rs.messageData.Length);

                return rs;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }


        // Start Logging Step


        /// <summary>
        /// This Method start the Logging for the RRC Signalling Queue
        /// The Logging to be enabled or disabled is recorded in the m_loggingstate.
        /// </summary>
        /// <returns>Result of start Logging execution.</returns>
        public override DLSResultEnum StartLogging()
        {
            DLSResultEnum DLSRet = DLSResultEnum.DLS_SUCCESS;


            DLSLogging.Trace("Executing RRCSignallingQueue.Startlogging() : Logging State = " + m_loggingstate.ToString());
            try
            {
                // This single step both starts and stops logging, depending on LoggingState, for
                // the subscriber held in Subscriber.
                if (loggingState.StartLogging == m_loggingstate)
                {

                    DLSLogging.Trace("RRCSignallingQueue.StartLogging(Subscriber) : Subscriber = " + m_RRCSubscriber);
                    StartLogging(m_RRCSubscriber);
                    DLSMain.InstrumentAPITrace("Start Logging successful for Subscriber : " + m_RRCSubscriber);
                }
                else
                {
                    DLSLogging.Trace("RRCSignallingQueue.StopLogging(Subscriber) : Subscriber = " + m_RRCSubscriber);
                    StopLogging(m_RRCSubscriber);
                    DLSMain.InstrumentAPITrace("Stop Logging successful for Subscriber : " + m_RRCSubscriber);
                }

            }
            catch (Exception e)
            {
                DLSRet = DLSResultEnum.DLS_ERROR;
                throw new DLSError("Error Occured during RRCSignallingQueue.Query() : ", e);
            }

            return DLSRet;

        }

        /// <summary>
        /// This is not Implemented
        /// </summary>
        /// <returns>Result of start Logging execution.</returns>
        public override DLSResultEnum StopLogging()
        {
            // No action is taken here; stopping goes through StartLogging with LoggingState set to
            // StopLogging.
            return DLSResultEnum.DLS_SUCCESS;
        }

        #region Enumerations
        /// <summary>
        /// Message direction
        /// </summary>
        public enum MessageDirection : int
        {
            /// <summary>
            /// Uplink direction
            /// </summary>
            DIRECTION_UPLINK = 0,

            /// <summary>
            /// Downlink direction
            /// </summary>
            DIRECTION_DOWNLINK = 1
        };

        /// <summary>
        /// RRC Cell enumerator.
        /// </summary>
        public enum CellIdEnum : int
        {
            /// <summary>
            /// Represents Any Cell to be queried
            /// </summary>
            Cell_Any = -1,
            /// <summary>
            /// Represents Cell number 1 
            /// </summary>
            Cell_1 = 1,
            /// <summary>
            /// Represents Cell number 2 
            /// </summary>
            Cell_2 = 2               // cell id allocated in the "call".
        }

        /// <summary>
        /// RRC NodeB id enumerator
        /// </summary>
        public enum NodeBIdEnum : int
        {
            /// <summary>
            /// Represents Any NodeB to be queried
            /// </summary>
            NodeB_Any = -1,

            /// <summary>
            /// Represents NodeB number 1 
            /// </summary>
            NodeB_1 = 1,
            /// <summary>
            /// Represents NodeB number 2 
            /// </summary>
            NodeB_2 = 2,
            /// <summary>
            /// Represents NodeB number 3 
            /// </summary>
            NodeB_3 = 3
        };

        /// <summary>
        /// RRC Logical Channel Enumerator
        /// </summary>
        public enum LogicalChannel : int
        {
            /// <summary>
            ///  Represents any logical channel
            /// </summary>
            LOG_CHAN_Any = -1,

            /// <summary>
            ///  Represents LOG_CHAN_NA_LCH
            /// </summary>
            LOG_CHAN_NA_LCH = 0,

            /// <summary>
            ///  Represents LOG_CHAN_DL_DCCH
            /// </summary>
            LOG_CHAN_DL_DCCH = 1,

            /// <summary>
            ///  Represents LOG_CHAN_UL_DCCH
            /// </summary>
            LOG_CHAN_UL_DCCH = 2,

            /// <summary>
            ///  Represents LOG_CHAN_DL_CCCH
            /// </summary>
            LOG_CHAN_DL_CCCH = 3,

            /// <summary>
            ///  Represents LOG_CHAN_UL_CCCH
            /// </summary>
            LOG_CHAN_UL_CCCH = 4,

            /// <summary>
            ///  Represents LOG_CHAN_DL_PCCH
            /// </summary>
            LOG_CHAN_DL_PCCH = 5,

            /// <summary>
            ///  Represents LOG_CHAN_DL_SHCCH
            /// </summary>
            LOG_CHAN_DL_SHCCH = 6,

            /// <summary>
            ///  Represents LOG_CHAN_UL_SHCCH
            /// </summary>
            LOG_CHAN_UL_SHCCH = 7,

            /// <summary>
            ///  Represents LOG_CHAN_BCCH_FACH
            /// </summary>
            LOG_CHAN_BCCH_FACH = 8,

            /// <summary>
            ///  Represents LOG_CHAN_BCCH_BCH
            /// </summary>
            LOG_CHAN_BCCH_BCH = 9,

            /// <summary>
            ///  Represents LOG_CHAN_GSM_RR_DCCH
            /// </summary>
            LOG_CHAN_GSM_RR_DCCH = 10,

            /// <summary>
            ///  Represents LOG_CHAN_GSM_RR_CCCH
            /// </summary>
            LOG_CHAN_GSM_RR_CCCH = 11,

            /// <summary>
            ///  Represents LOG_CHAN_GSM_RR_FACCH
            /// </summary>
            LOG_CHAN_GSM_RR_FACCH = 12,

            /// <summary>
            ///  Represents LOG_CHAN_GSM_RR_SACCH
            /// </summary>
            LOG_CHAN_GSM_RR_SACCH = 13,

            /// <summary>
            ///  Represents LOG_CHAN_GSM_RR_BCCH
            /// </summary>
            LOG_CHAN_GSM_RR_BCCH = 14,

            /// <summary>
            ///  Represents LOG_CHAN_GSM_RR_RACH
            /// </summary>
            LOG_CHAN_GSM_RR_RACH = 15,

            /// <summary>
            ///  Represents LOG_CHAN_DL_DTCH
            /// </summary>
            LOG_CHAN_DL_DTCH = 16,

            /// <summary>
            ///  Represents LOG_CHAN_UL_DTCH
            /// </summary>
            LOG_CHAN_UL_DTCH = 17,

            /// <summary>
            ///  Represents LOG_CHAN_MAX_LOGICAL_CH
            /// </summary>
            LOG_CHAN_MAX_LOGICAL_CH = 18
        }

        /// <summary>
        /// RRC Transport Channel Enumerator
        /// </summary>
        public enum TransportChannel : int
        {
            /// <summary>
            /// Represents Broadcast Channel
            /// </summary>
            TRCH_TYPE_BCH = 1,

            /// <summary>
            /// Represents Paging Channel
            /// </summary>
            TRCH_TYPE_PCH = 2,

            /// <summary>
            /// Represents Forward Access Channel
            /// </summary>
            TRCH_TYPE_FACH = 3,

            /// <summary>
            /// Represents Forward Access Channel PCH
            /// </summary>
            TRCH_TYPE_FACH_PCH = 4,

            /// <summary>
            /// Represents Random Access Channel
            /// </summary>
            TRCH_TYPE_RACH = 5,

            /// <summary>
            /// Represents Dedicated Channel
            /// </summary>
            TRCH_TYPE_DCH = 6,

            /// <summary>
            /// Represents Downlink Shared Channel
            /// </summary>
            TRCH_TYPE_DSCH = 7,

            /// <summary>
            /// Represents Common Packet Channel
            /// </summary>
            TRCH_TYPE_CPCH = 8,

            /// <summary>
            /// Represents High Speed Dedicated Channel
            /// </summary>
            TRCH_TYPE_HS_DSCH = 9,

            /// <summary>
            /// Represents Enhanced Dedicated Channel
            /// </summary>
            TRCH_TYPE_E_DCH = 10
        }
       
        /// <summary>
        /// RRC Message Type selections for the RRC_BCCH_BCH_Message parameter
        /// Once Logical Channel is set to LOG_CHAN_BCCH_BCH
		/// </summary>
        public enum BCCH_BCH_Message : int
        {
			/// <summary>
			/// Represents any message type
			/// </summary>
			MessageType_Any = -1,

            /// <summary>
            /// RRC Message BCH_SIB_NoSegment
            /// </summary>
            BCH_SIB_NoSegment = 0,

            /// <summary>
            /// RRC Message BCH_SIB_FirstSegment
            /// </summary>
            BCH_SIB_FirstSegment = 1,

            /// <summary>
            /// RRC Message BCH_SIB_SubsequentSegment
            /// </summary>
            BCH_SIB_SubsequentSegment = 2,

            /// <summary>
            /// RRC Message BCH_SIB_LastSegmentShort
            /// </summary>
            BCH_SIB_LastSegmentShort = 3,

            /// <summary>
            /// RRC Message BCH_SIB_LastAndFirst
            /// </summary>
            BCH_SIB_LastAndFirst = 4,

            /// <summary>
            /// RRC Message BCH_SIB_LastAndComplete
            /// </summary>
            BCH_SIB_LastAndComplete = 5,

            /// <summary>
            /// RRC Message BCH_SIB_LastAndCompleteAndFirst
            /// </summary>
            BCH_SIB_LastAndCompleteAndFirst = 6,

            /// <summary>
            /// RRC Message BCH_SIB_CompletSIBList
            /// </summary>
            BCH_SIB_CompletSIBList = 7,

            /// <summary>
            /// RRC Message BCH_SIB_CompleteAndFirst
            /// </summary>
            BCH_SIB_CompleteAndFirst = 8,

            /// <summary>
            /// RRC Message BCH_SIB_CompleteSIB
            /// </summary>
            BCH_SIB_CompleteSIB = 9,

            /// <summary>
            /// RRC Message BCH_SIB_LastSegment
            /// </summary>
            BCH_SIB_LastSegment = 10,

            /// <summary>
            /// RRC Message BCH_MasterInformationBlock
            /// </summary>
            BCH_MasterInformationBlock = 128, /* top bit set of no segmentation */

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType1
            /// </summary>
            BCH_SIB_SystemInfoType1 = 129,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType2
            /// </summary>
            BCH_SIB_SystemInfoType2 = 130,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType3
            /// </summary>
            BCH_SIB_SystemInfoType3 = 131,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType4
            /// </summary>
            BCH_SIB_SystemInfoType4 = 132,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType5
            /// </summary>
            BCH_SIB_SystemInfoType5 = 133,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType6
            /// </summary>
            BCH_SIB_SystemInfoType6 = 134,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType7
            /// </summary>
            BCH_SIB_SystemInfoType7 = 135,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType8
            /// </summary>
            BCH_SIB_SystemInfoType8 = 136,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType9
            /// </summary>
            BCH_SIB_SystemInfoType9 = 137,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType10
            /// </summary>
            BCH_SIB_SystemInfoType10 = 138,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType11
            /// </summary>
            BCH_SIB_SystemInfoType11 = 139,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType12
            /// </summary>
            BCH_SIB_SystemInfoType12 = 140,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType13
            /// </summary>
            BCH_SIB_SystemInfoType13 = 141,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType13_1
            /// </summary>
            BCH_SIB_SystemInfoType13_1 = 142,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType13_2
            /// </summary>
            BCH_SIB_SystemInfoType13_2 = 143,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType13_3
            /// </summary>
            BCH_SIB_SystemInfoType13_3 = 144,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType13_4
            /// </summary>
            BCH_SIB_SystemInfoType13_4 = 145,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType14
            /// </summary>
            BCH_SIB_SystemInfoType14 = 146,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType15
            /// </summary>
            BCH_SIB_SystemInfoType15 = 147,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType15_1
            /// </summary>
            BCH_SIB_SystemInfoType15_1 = 148,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType15_2
            /// </summary>
            BCH_SIB_SystemInfoType15_2 = 149,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType15_3
            /// </summary>
            BCH_SIB_SystemInfoType15_3 = 150,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType16
            /// </summary>
            BCH_SIB_SystemInfoType16 = 151,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType17
            /// </summary>
            BCH_SIB_SystemInfoType17 = 152,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType15_4
            /// </summary>
            BCH_SIB_SystemInfoType15_4 = 153,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType18
            /// </summary>
            BCH_SIB_SystemInfoType18 = 154,

            /// <summary>
            /// RRC Message BCH_SIB_SchedulingBlock1
            /// </summary>
            BCH_SIB_SchedulingBlock1 = 155,

            /// <summary>
            /// RRC Message BCH_SIB_SchedulingBlock2
            /// </summary>
            BCH_SIB_SchedulingBlock2 = 156,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType15_5
            /// </summary>
            BCH_SIB_SystemInfoType15_5 = 157,

            /// <summary>
            /// RRC Message BCH_SIB_SystemInfoType5_bis
            /// </summary>
            BCH_SIB_SystemInfoType5_bis = 158
        }

        /// <summary>
        /// RRC Message Type selections for the DL_DCCH_Message parameter
        /// Once Logical Channel is set to LOG_CHAN_DL_DCCH
		/// </summary>
        public enum DL_DCCH_Message : int
        {
			/// <summary>
			/// Represents any message type
			/// </summary>
			MessageType_Any = -1,

            /// <summary>
            /// RRC Message DL_DCCH_ActiveSetUpdate
            /// </summary>
            DL_DCCH_ActiveSetUpdate = 0,

            /// <summary>
            /// RRC Message DL_DCCH_AssistanceDataDelivery
            /// </summary>
            DL_DCCH_AssistanceDataDelivery = 1,

            /// <summary>
            /// RRC Message DL_DCCH_CellChangeOrderFromUTRAN
            /// </summary>
            DL_DCCH_CellChangeOrderFromUTRAN = 2,

            /// <summary>
            /// RRC Message DL_DCCH_CellUpdateConfirm
            /// </summary>
            DL_DCCH_CellUpdateConfirm = 3,

            /// <summary>
            /// RRC Message DL_DCCH_CounterCheck
            /// </summary>
            DL_DCCH_CounterCheck = 4,

            /// <summary>
            /// RRC Message DL_DCCH_DownlinkDirectTransfer
            /// </summary>
            DL_DCCH_DownlinkDirectTransfer = 5,

            /// <summary>
            /// RRC Message DL_DCCH_HandoverFromUTRANCommand_GSM
            /// </summary>
            DL_DCCH_HandoverFromUTRANCommand_GSM = 6,

            /// <summary>
            /// RRC Message DL_DCCH_HandoverFromUTRANCommand_CDMA2000
            /// </summary>
            DL_DCCH_HandoverFromUTRANCommand_CDMA2000 = 7,

            /// <summary>
            /// RRC Message DL_DCCH_MeasurementControl
            /// </summary>
            DL_DCCH_MeasurementControl = 8,

            /// <summary>
            /// RRC Message DL_DCCH_PagingType2
            /// </summary>
            DL_DCCH_PagingType2 = 9,

            /// <summary>
            /// RRC Message DL_DCCH_PhysicalChannelReconfiguration
            /// </summary>
            DL_DCCH_PhysicalChannelReconfiguration = 10,

            /// <summary>
            /// RRC Message DL_DCCH_PhysicalSharedChannelAllocation_DCCH
            /// </summary>
            DL_DCCH_PhysicalSharedChannelAllocation_DCCH = 11,

            /// <summary>
            /// RRC Message DL_DCCH_RadioBearerReconfiguration
            /// </summary>
            DL_DCCH_RadioBearerReconfiguration = 12,

            /// <summary>
            /// RRC Message DL_DCCH_RadioBearerRelease
            /// </summary>
            DL_DCCH_RadioBearerRelease = 13,

            /// <summary>
            /// RRC Message DL_DCCH_RadioBearerSetup
            /// </summary>
            DL_DCCH_RadioBearerSetup = 14,

            /// <summary>
            /// RRC Message DL_DCCH_RRCConnectionRelease
            /// </summary>
            DL_DCCH_RRCConnectionRelease = 15,

            /// <summary>
            /// RRC Message DL_DCCH_SecurityModeCommand
            /// </summary>
            DL_DCCH_SecurityModeCommand = 16,

            /// <summary>
            /// RRC Message DL_DCCH_SignallingConnectionRelease
            /// </summary>
            DL_DCCH_SignallingConnectionRelease = 17,

            /// <summary>
            /// RRC Message DL_DCCH_TransportChannelReconfiguration
            /// </summary>
            DL_DCCH_TransportChannelReconfiguration = 18,

            /// <summary>
            /// RRC Message DL_DCCH_TransportFormatCombinationControl
            /// </summary>
            DL_DCCH_TransportFormatCombinationControl = 19,

            /// <summary>
            /// RRC Message DL_DCCH_UECapabilityEnquiry
            /// </summary>
            DL_DCCH_UECapabilityEnquiry = 20,

            /// <summary>
            /// RRC Message DL_DCCH_UECapabilityInformationConfirm
            /// </summary>
            DL_DCCH_UECapabilityInformationConfirm = 21,

            /// <summary>
            /// RRC Message DL_DCCH_UplinkPhysicalChannelControl
            /// </summary>
            DL_DCCH_UplinkPhysicalChannelControl = 22,

            /// <summary>
            /// RRC Message DL_DCCH_URAUpdateConfirm
            /// </summary>
            DL_DCCH_URAUpdateConfirm = 23,

            /// <summary>
            /// RRC Message DL_DCCH_UTRANMobilityInformation
            /// </summary>
            DL_DCCH_UTRANMobilityInformation = 24
        }

        /// <summary>
        /// RRC Message Type selections for the UL_DCCH_Message parameter
        /// Once Logical Channel is set to LOG_CHAN_UL_DCCH
		/// </summary>
        public enum UL_DCCH_Message : int
        {
			/// <summary>
			/// Represents any message type
			/// </summary>
			MessageType_Any = -1,

            /// <summary>
            /// RRC Message UL_DCCH_ActiveSetUpdateComplete
            /// </summary>
            UL_DCCH_ActiveSetUpdateComplete = 0,

            /// <summary>
            /// RRC Message UL_DCCH_ActiveSetUpdateFailure
            /// </summary>
            UL_DCCH_ActiveSetUpdateFailure = 1,

            /// <summary>
            /// RRC Message UL_DCCH_CellChangeOrderFromUTRANFailure
            /// </summary>
            UL_DCCH_CellChangeOrderFromUTRANFailure = 2,

            /// <summary>
            /// RRC Message UL_DCCH_CounterCheckResponse
            /// </summary>
            UL_DCCH_CounterCheckResponse = 3,

            /// <summary>
            /// RRC Message UL_DCCH_HandoverToUTRANComplete
            /// </summary>
            UL_DCCH_HandoverToUTRANComplete = 4,

            /// <summary>
            /// RRC Message UL_DCCH_InitialDirectTransfer
            /// </summary>
            UL_DCCH_InitialDirectTransfer = 5,

            /// <summary>
            /// RRC Message UL_DCCH_HandoverFromUTRANFailure
            /// </summary>
            UL_DCCH_HandoverFromUTRANFailure = 6,

            /// <summary>
            /// RRC Message UL_DCCH_MeasurementControlFailure
            /// </summary>
            UL_DCCH_MeasurementControlFailure = 7,

            /// <summary>
            /// RRC Message UL_DCCH_MeasurementReport
            /// </summary>
            UL_DCCH_MeasurementReport = 8,

            /// <summary>
            /// RRC Message UL_DCCH_PhysicalChannelReconfigurationComplete
            /// </summary>
            UL_DCCH_PhysicalChannelReconfigurationComplete = 9,

            /// <summary>
            /// RRC Message UL_DCCH_PhysicalChannelReconfigurationFailure
            /// </summary>
            UL_DCCH_PhysicalChannelReconfigurationFailure = 10,

            /// <summary>
            /// RRC Message UL_DCCH_RadioBearerReconfigurationComplete
            /// </summary>
            UL_DCCH_RadioBearerReconfigurationComplete = 11,

            /// <summary>
            /// RRC Message UL_DCCH_RadioBearerReconfigurationFailure
            /// </summary>
            UL_DCCH_RadioBearerReconfigurationFailure = 12,

            /// <summary>
            /// RRC Message UL_DCCH_RadioBearerReleaseComplete
            /// </summary>
            UL_DCCH_RadioBearerReleaseComplete = 13,

            /// <summary>
            /// RRC Message UL_DCCH_RadioBearerReleaseFailure
            /// </summary>
            UL_DCCH_RadioBearerReleaseFailure = 14,

            /// <summary>
            /// RRC Message UL_DCCH_RadioBearerSetupComplete
            /// </summary>
            UL_DCCH_RadioBearerSetupComplete = 15,

            /// <summary>
            /// RRC Message UL_DCCH_RadioBearerSetupFailure
            /// </summary>
            UL_DCCH_RadioBearerSetupFailure = 16,

            /// <summary>
            /// RRC Message UL_DCCH_RRCConnectionReleaseComplete
            /// </summary>
            UL_DCCH_RRCConnectionReleaseComplete = 17,

            /// <summary>
            /// RRC Message UL_DCCH_RRCConnectionSetupComplete
            /// </summary>
            UL_DCCH_RRCConnectionSetupComplete = 18,

            /// <summary>
            /// RRC Message UL_DCCH_RRCStatus
            /// </summary>
            UL_DCCH_RRCStatus = 19,

            /// <summary>
            /// RRC Message UL_DCCH_SecurityModeComplete
            /// </summary>
            UL_DCCH_SecurityModeComplete = 20,

            /// <summary>
            /// RRC Message UL_DCCH_SecurityModeFailure
            /// </summary>
            UL_DCCH_SecurityModeFailure = 21,

            /// <summary>
            /// RRC Message UL_DCCH_SignallingConnectionReleaseRequest
            /// </summary>
            UL_DCCH_SignallingConnectionReleaseRequest = 22,

            /// <summary>
            /// RRC Message UL_DCCH_TransportChannelReconfigurationComplete
            /// </summary>
            UL_DCCH_TransportChannelReconfigurationComplete = 23,

            /// <summary>
            /// RRC Message UL_DCCH_TransportChannelReconfigurationFailure
            /// </summary>
            UL_DCCH_TransportChannelReconfigurationFailure = 24,

            /// <summary>
            /// RRC Message UL_DCCH_TransportFormatCombinationControlFailure
            /// </summary>
            UL_DCCH_TransportFormatCombinationControlFailure = 25,

            /// <summary>
            /// RRC Message UL_DCCH_UECapabilityInformation
            /// </summary>
            UL_DCCH_UECapabilityInformation = 26,

            /// <summary>
            /// RRC Message UL_DCCH_UplinkDirectTransfer
            /// </summary>
            UL_DCCH_UplinkDirectTransfer = 27,

            /// <summary>
            /// RRC Message UL_DCCH_UTRANMobilityInformationConfirm
            /// </summary>
            UL_DCCH_UTRANMobilityInformationConfirm = 28,

            /// <summary>
            /// RRC Message UL_DCCH_UTRANMobilityInformationFailure
            /// </summary>
            UL_DCCH_UTRANMobilityInformationFailure = 29
        }


        /// <summary>
        /// RRC Message Type selections for the DL_CCCH_Message parameter
        /// Once Logical Channel is set to LOG_CHAN_DL_CCCH
		/// </summary>
        public enum DL_CCCH_Message : int
        {
			/// <summary>
			/// Represents any message type
			/// </summary>
			MessageType_Any = -1,

            /// <summary>
            /// RRC Message DL_CCCH_CellUpdateConfirm_CCCH
            /// </summary>
            DL_CCCH_CellUpdateConfirm_CCCH = 0,

            /// <summary>
            /// RRC Message DL_CCCH_RRCConnectionReject
            /// </summary>
            DL_CCCH_RRCConnectionReject = 1,

            /// <summary>
            /// RRC Message DL_CCCH_RRCConnectionRelease_CCCH
            /// </summary>
            DL_CCCH_RRCConnectionRelease_CCCH = 2,

            /// <summary>
            /// RRC Message DL_CCCH_RRCConnectionSetup
            /// </summary>
            DL_CCCH_RRCConnectionSetup = 3,

            /// <summary>
            /// RRC Message DL_CCCH_URAUpdateConfirm_CCCH
            /// </summary>
            DL_CCCH_URAUpdateConfirm_CCCH = 4
        }

        /// <summary>
        /// RRC Message Type selections for the UL_CCCH_Message parameter
        /// Once Logical Channel is set to LOG_CHAN_UL_CCCH
		/// </summary>
        public enum UL_CCCH_Message : int
        {
			/// <summary>
			/// Represents any message type
			/// </summary>
			MessageType_Any = -1,

            /// <summary>
            /// RRC Message UL_CCCH_CellUpdate
            /// </summary>
            UL_CCCH_CellUpdate = 0,

            /// <summary>
            /// RRC Message UL_CCCH_RRCConnectionRequest
            /// </summary>
            UL_CCCH_RRCConnectionRequest = 1,

            /// <summary>
            /// RRC Message UL_CCCH_URAUpdate
            /// </summary>
            UL_CCCH_URAUpdate = 2
        }

        /// <summary>
        /// RRC Message Type selections for the DL_PCCH_Message parameter
        /// Once Logical Channel is set to LOG_CHAN_DL_PCCH
		/// </summary>
        public enum DL_PCCH_Message : int
        {
			/// <summary>
			/// Represents any message type
			/// </summary>
			MessageType_Any = -1,

            /// <summary>
            /// RRC Message DL_PCCH_PagingType1
            /// </summary>
            DL_PCCH_PagingType1 = 0,
        }

        /// <summary>
        /// Search Criterion Enumerator
        /// </summary>
        public enum SearchCriterionEnum : int
        {
            /// <summary>
            /// Represents Find First message meeting the required criterion
            /// </summary>
            FindFirst = 0,

            /// <summary>
            /// Represents Find Last message meeting the required criterion
            /// </summary>
            FindLast = 1,

            /// <summary>
            /// Represents Use Current message meeting the required criterion
            /// </summary>
            UseCurrent = 2,

            /// <summary>
            /// Represents Find Next message meeting the required criterion
            /// </summary>
            FindNext = 3
        };

        /// <summary>
        /// logging State Enumerator for RRCSignalingQueue
        /// </summary>
        /// 
        public enum loggingState : int
        {
            /// <summary>
            /// Denotes StartLogging
            /// </summary>
            StartLogging,
            /// <summary>
            /// Denotes StopLogging
            /// </summary>
            StopLogging

        };

        #endregion

        /// <summary>
        /// Value copy of one queued event handed to callers. messageData refers to the same byte
        /// array held in the queue entry.
        /// </summary>
        [Serializable]
        public struct RRCSignalingEvent
        {
            public int messageTimeHour;
            public int messageTimeMinute;
            public int messageTimeSecond;
            public int messageTimeMillisecond;
            public int frameNumber;
            public int messageType;
            public MessageDirection messageDirection;
            public TransportChannel transportChannel;
            public LogicalChannel logicalChannel;
            public int nodeBId;
            public int cellId;
            public int srbId;
            public byte[] messageData;          
        }

        // Internal class for managing RRC Event Queues
        class RRCSignalingProtocolEventQueue : EventQueue
        {
            private class RRCSignalingProtocolEventQueueData
            {
                public int messageTimeHour;
                public int messageTimeMinute;
                public int messageTimeSecond;
                public int messageTimeMillisecond;
                public int frameNumber;
                public int messageType;
                public MessageDirection messageDirection;
                public TransportChannel transportChannel;
                public LogicalChannel logicalChannel;
                public int rncId;
                public int nodeBId;
                public int cellId;
                public int srbId;
                public byte[] messageData;
            }

            object m_WCDMANEInst = null;
            DLSMain m_DLSRef = null;

            public RRCSignalingProtocolEventQueue(DLSMain DLSRef)
                : base()
            {
                m_DLSRef = DLSRef;
            }

            /// <summary>
            /// Connects to the UTS protocol event source and takes its messages; Enable then
            /// switches their reporting on.
            /// </summary>
            public void SubscribeToEvents()
            {
                WCDMANEInst inst = new WCDMANEInst();
                inst.WCDMANERRCSignalingProtocolEvent += wcdmaNEInst_WCDMANERRCSignalingProtocolEvent;
                m_WCDMANEInst = inst;
            }

            /// <summary>
            /// Lets go of the UTS protocol event source (after Disable switched the reporting off).
            /// </summary>
            public void UnsubscribeToEvents()
            {
                WCDMANEInst inst = m_WCDMANEInst as WCDMANEInst;
                if (inst != null)
                    inst.WCDMANERRCSignalingProtocolEvent -= wcdmaNEInst_WCDMANERRCSignalingProtocolEvent;
                m_WCDMANEInst = null;
            }

            /// <summary>
            /// The finalizer unsubscribes from device events only if an instance object is held and
            /// subscribers remain, then runs the base cleanup.
            /// </summary>
            ~RRCSignalingProtocolEventQueue()
            {
                if (m_WCDMANEInst != null && base.SubscriberCount() > 0)
                    UnsubscribeToEvents();

                Cleanup();
            }

            /// <summary>
            /// Event id passed to EnableWCDMANEInstEvent to turn RRC protocol reporting on, as the
            /// first argument, or off, as the second argument.
            /// </summary>
            private const int WCDMANE_INST_UTRAN_RRC_PROTOCOL_INFO = 32;

            /// <summary>
            /// Holds the message last selected by a search or given to GetIEByPath, which the
            /// decoder reads in place of a message argument.
            /// </summary>
            private struct OTAData
            {
                public int lastMessageType;
                public string lastMessage;
                public int messageToWait;
            }

            private OTAData OTAdatabase;

            /// <summary>
            /// This property hides the base method so callers can read the count as a property. It
            /// reads the same base value.
            /// </summary>
            public new int SubscriberCount
            {
                get { return base.SubscriberCount(); }
            }

            internal bool GetIEByPath(ref string value, string path, byte[] messageData, bool UseAbsolutePath, int Occurrence, ref string valueHEX)
            {
                if (messageData != null && messageData.Length != 0)
                {
                    // When the caller passes message bytes, they replace the stored message, so
                    // the decoder reads this message rather than the one last found by a search.
                    OTAdatabase.lastMessage = ASCIIEncoding.ASCII.GetString(messageData);
                    OTAdatabase.lastMessage = "";

                    // Each byte becomes two uppercase hex digits, so {0x0A, 0xFF} gives "0AFF".
                    // This hex text is what the native decoder receives.
                    for (int i = 0; i < messageData.Length; i++)
                        OTAdatabase.lastMessage += messageData[i].ToString("X2");

                }

                // With null or empty data, the decode runs on the message stored by the last
                // successful FindMessage call that takes a search criterion.
                return GetIEByPath(ref value, path, UseAbsolutePath, Occurrence, ref valueHEX);


            } // end FUNC GetIEByPath

            internal bool GetIEByPath(ref string value, string path, bool UseAbsolutePath, int Occurrence, ref string valueHEX)
            {
                if (OTAdatabase.lastMessage == null)
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetIEByPath: lastMessage not initialized, exit ..."); 
                    return false;
                }
                bool retval = false;

                DLSLogging.Trace("Decoding RRC message = " + OTAdatabase.lastMessage);

                // Both result buffers start with a capacity of 128 characters, and the native call
                // writes into them.
                StringBuilder retvalue = new StringBuilder(128);
                StringBuilder retHEXvalue = new StringBuilder(128);

                // The native lookup returns 0 on success. On any other result, value and valueHEX
                // keep whatever the caller passed in.
                if (OTA_GetInformationElementviaSearch(OTAdatabase.lastMessage, path, Occurrence, retvalue, retHEXvalue) == 0)
                {
                    Trace.WriteLine("Miroria.LTE.OTA.MessageListener: value = " + retvalue.ToString());
                    Trace.WriteLine("Miroria.LTE.OTA.MessageListener: value (HEX) = " + retHEXvalue.ToString());
                    value = retvalue.ToString();
                    valueHEX = retHEXvalue.ToString();
                    retval = true;
                }
                else
                {
                    Trace.WriteLine("Miroria.LTE.OTA.MessageListener: Error in decode of InformationElement");
                    retval = false;
                }

                return retval;

            } // end FUNC GetIEByPath

            /// <summary>
            /// Retrieve RRC Message Data based in FindMessage criterion
            /// </summary>
            /// <param name="messageTimeHour"></param>
            /// <param name="messageTimeMinute"></param>
            /// <param name="messageTimeSecond"></param>
            /// <param name="messageTimeMillisecond"></param>
            /// <param name="frameNumber"></param>
            /// <param name="messageType"></param>
            /// <param name="messageDirection"></param>
            /// <param name="transportChannel"></param>
            /// <param name="logicalChannel"></param>
            /// <param name="NodeBID"></param>
            /// <param name="cellId"></param>
            /// <param name="srbId"></param>
            /// <param name="messageData"></param>
            /// <param name="messageindex"></param>
            /// <param name="Subscriber"></param>
            /// <param name="SearchCriterion"></param>
            /// <param name="StartFromIndex"></param>
            public void FindMessage(
                ref int messageTimeHour, ref int messageTimeMinute,
                ref int messageTimeSecond, ref int messageTimeMillisecond,
                ref int frameNumber,
                ref int messageType, ref MessageDirection messageDirection,
                ref TransportChannel transportChannel, ref LogicalChannel logicalChannel,
                ref int NodeBID, ref int cellId, ref int srbId,
                ref byte[] messageData, out int messageindex,  
                String Subscriber, SearchCriterionEnum SearchCriterion, int StartFromIndex)
            {
                // All filters default to "any" until the incoming values are checked. messageindex
                // stays -1 unless a match is found.
                bool findAny = true, findAnyMsg = true, findAnyChan = true; //default to any
                messageindex = -1; //default to not found
                lock (messagelookup)
                {
                    // These checks throw, rather than report not found, for an empty or null
                    // subscriber, an unknown subscriber, or an empty queue. The public wrappers
                    // turn the throw into a DLSException.
                    if (Subscriber == "" || Subscriber == null)
                    {
                        throw new Exception("Subscriber string cannot be empty.");
                    }
                    if (!SubscriberExists(Subscriber))
                    {
                        throw new Exception("Subscriber does not exist : " + Subscriber);
                    }
                    if (base.Count(Subscriber) == 0)
                    {
                        throw new Exception("Queue is empty.");
                    }

                    // Get Event Queue array
                    object[] dataRet = null;
                    // The search runs over a snapshot array, so events enqueued during the search
                    // are not seen. The shared static lock serialises searches across all
                    // instances.
                    CopyToArray(Subscriber, out dataRet);

                    // -1 in NodeBID or messageType, or LOG_CHAN_Any in logicalChannel, switches
                    // that filter off. The cell id is not used as a filter in this overload.
                    if (NodeBID == -1)
                        findAny = true;
                    else
                        findAny = false;
                    if (logicalChannel == LogicalChannel.LOG_CHAN_Any)
                        findAnyChan = true;
                    else
                        findAnyChan = false;
                    if (messageType == -1)
                        findAnyMsg = true;
                    else
                        findAnyMsg = false;

                    int i = dataRet.GetLength(0);
                    // Loop through RRC Event Queues here
                    RRCSignalingProtocolEventQueueData data = new RRCSignalingProtocolEventQueueData();

                    // Search from the start index of the queue in case of Find First and Find Next.
                    if (SearchCriterion == SearchCriterionEnum.FindFirst || SearchCriterion == SearchCriterionEnum.FindNext)
                    {
                        // Initialize Start filter for Find Next.
                        DLSLogging.Trace("Start Index for Search is " + StartFromIndex);
                        // FindFirst and FindNext differ only in StartFromIndex. For FindNext the
                        // caller passes the index just after the previous match, and 0 gives a
                        // full search from the head.
                        for (i = StartFromIndex; i < dataRet.GetLength(0); i++)
                        {
                            data = (RRCSignalingProtocolEventQueueData)dataRet[i];
                            DLSLogging.Trace("MESSAGE FROM QUEUE : messagetype ="
                                + data.messageType + ", logicalChannel = " + data.logicalChannel
                                + " , eNodeBId = "
                                + data.nodeBId + ", time = " + data.messageTimeHour + ":" + data.messageTimeMinute + ":" + data.messageTimeSecond + ":" + data.messageTimeSecond + ":" + data.messageTimeMillisecond);

                            DLSLogging.Trace("data.messageData.Length =" + data.messageData.Length);

                            if ((data.messageType == messageType || findAnyMsg) &&
                                (data.logicalChannel == logicalChannel || findAnyChan) &&
                                (data.nodeBId == NodeBID || findAny))
                            {
                                DLSLogging.Trace("Extracting MessageType: " + data.messageType);

                                messageTimeHour = data.messageTimeHour;
                                messageTimeMinute = data.messageTimeMinute;
                                messageTimeSecond = data.messageTimeSecond;
                                messageTimeMillisecond = data.messageTimeMillisecond;

                                frameNumber = data.frameNumber;
                                messageType = data.messageType;
                                messageDirection = data.messageDirection;
                                transportChannel = data.transportChannel;
                                logicalChannel = data.logicalChannel;
                                NodeBID = data.nodeBId;
                                cellId = data.cellId;
                                srbId = data.srbId;
                                messageData = data.messageData;

                                DLSLogging.Trace("Extracted Message Data = ", messageData);

                                for (int k = 0; k < messageData.Length; k++)
                                    DLSLogging.Trace("Byte [" + k + "] : " + messageData[k]);


                                DLSLogging.Trace("Extracted Message Data len = ", messageData.Length);


                                messageindex = i;

                                // The matched message is remembered here so that a later
                                // GetIEByPath call without data decodes it.
                                OTAdatabase.lastMessageType = messageType;

                                OTAdatabase.lastMessage = ASCIIEncoding.ASCII.GetString(messageData);

                                break; // we found our message, let's proceed

                            }

                        } //for
                    } // FindFirst

                    // Search for last message in Queue
                    if (SearchCriterion == SearchCriterionEnum.FindLast)
                    {
                        if (dataRet.GetLength(0) > 0)
                        {
                            // FindLast walks from the newest entry back to the oldest and stops at
                            // the first match.
                            for (i = dataRet.GetLength(0) - 1; i >= 0; i--)
                            {
                                data = (RRCSignalingProtocolEventQueueData)dataRet[i];
                                DLSLogging.Trace("MESSAGE FROM QUEUE : messagetype ="
                                    + data.messageType + ", logicalChannel = " + data.logicalChannel
                                    + " , eNodeBId = "
                                    + data.nodeBId + ", time = " + data.messageTimeHour + ":" + data.messageTimeMinute + ":" + data.messageTimeSecond + ":" + data.messageTimeSecond + ":" + data.messageTimeMillisecond);

                                if ((data.messageType == messageType || findAnyMsg) &&
                                    (data.logicalChannel == logicalChannel || findAnyChan) &&
                                    (data.nodeBId == NodeBID || findAny))
                                {

                                    messageTimeHour = data.messageTimeHour;
                                    messageTimeMinute = data.messageTimeMinute;
                                    messageTimeSecond = data.messageTimeSecond;
                                    messageTimeMillisecond = data.messageTimeMillisecond;

                                    frameNumber = data.frameNumber;
                                    messageType = data.messageType;
                                    messageDirection = data.messageDirection;
                                    transportChannel = data.transportChannel;
                                    logicalChannel = data.logicalChannel;
                                    NodeBID = data.nodeBId;
                                    cellId = data.cellId;
                                    srbId = data.srbId;
                                    messageData = data.messageData;

                                    DLSLogging.Trace("Extracted Message Data = ", messageData);
                                    DLSLogging.Trace("Extracted Message Data len = ", messageData.Length);

                                    messageindex = i;

                                    OTAdatabase.lastMessageType = messageType;

                                    OTAdatabase.lastMessage = ASCIIEncoding.ASCII.GetString(messageData);


                                    break; // we found our message, let's proceed

                                }
                            } //for
                        }
                        else
                        {
                            messageindex = -1;
                            return;
                        }
                    } // FindLast

                    // Use Current performs no search and is reported as not found
                    if (SearchCriterion == SearchCriterionEnum.UseCurrent)
                    {
                        // UseCurrent performs no search: moving i past the end makes the check
                        // below report not found.
                        i = dataRet.GetLength(0);
                    }


                    // messageindex is already -1 unless a match set it. This check covers the
                    // forward search running off the end.
                    if (i >= dataRet.GetLength(0))
                    {
                        DLSLogging.Trace("Message not found!");
                        messageindex = -1;
                    }
                } // lock
            } // end FindMessage.

            private void wcdmaNEInst_WCDMANERRCSignalingProtocolEvent(DateTime TimeStamp, object RrcData)
            {
                try
                {
                    RRCSignalingProtocolEventQueueData data = new RRCSignalingProtocolEventQueueData();
                    DLSLogging.Trace("RRCSignallingProtocol Event received");
                    data.messageTimeHour = TimeStamp.Hour;
                    data.messageTimeMinute = TimeStamp.Minute;
                    data.messageTimeSecond = TimeStamp.Second;
                    data.messageTimeMillisecond = TimeStamp.Millisecond;
                    // The event payload is an object array in a fixed layout: 0 message type, 1
                    // direction, 2 RNC id, 3 NodeB id, 4 cell id, 5 SRB id, 6 transport channel, 7
                    // logical channel, 8 frame number, 9 an int, 10 the message bytes.
                    data.messageType = (int)(((object[])RrcData).GetValue(0));
                    data.messageDirection = (MessageDirection)(((object[])RrcData).GetValue(1));
                    data.rncId = (int)(((object[])RrcData).GetValue(2));
                    data.nodeBId = (int)(((object[])RrcData).GetValue(3));
                    data.cellId = (int)(((object[])RrcData).GetValue(4));
                    data.srbId = (int)(((object[])RrcData).GetValue(5));
                    data.transportChannel = (TransportChannel)(((object[])RrcData).GetValue(6));
                    data.logicalChannel = (LogicalChannel)(((object[])RrcData).GetValue(7));
                    data.frameNumber = (int)(((object[])RrcData).GetValue(8));
                    int l = ((int)(((object[])RrcData).GetValue(9)));
                    Byte[] rrcdatavalue = (Byte[])(((object[])RrcData).GetValue(10));
                    // Clone gives the queued entry its own byte array, separate from the array
                    // delivered with the event.
                    data.messageData = (Byte[])rrcdatavalue.Clone();
                    // If any cast above fails, the empty catch drops the event and nothing is
                    // enqueued or logged.
                    Enqueue(data);
                }
                catch
                {
                }
            }

            /// <summary>
            /// A subscriber that already exists is not added a second time. Device event collection
            /// is switched on only when this leaves exactly one subscriber, and only if an instance
            /// object is held.
            /// </summary>
            public override void Enable(String Subscriber)
            {
                if (!SubscriberExists(Subscriber))
                {
                    DLSLogging.Trace("Enabling Queue subscriber");
                    base.Enable(Subscriber);
                }
                if (base.SubscriberCount() == 1)
                {
                    DLSLogging.Trace("Base Subscriber count is 1");
                    try
                    {
                        if (m_WCDMANEInst != null)
                        {
                            ((IWCDMANEInst)m_WCDMANEInst).EnableWCDMANEInstEvent(0, WCDMANE_INST_UTRAN_RRC_PROTOCOL_INFO);
                            DLSLogging.Trace("Enabling Collection for WCDMANE_INST_UTRAN_RRC_PROTOCOL_INFO");
                        }
                    }
                    catch
                    {
                    }
                }
            }

            /// <summary>
            /// Device event collection is switched off once the last subscriber is removed. Errors
            /// from the device call are ignored in both directions.
            /// </summary>
            public override void Disable(String Subscriber)
            {
                base.Disable(Subscriber);
                if (base.SubscriberCount() == 0)
                {
                    try
                    {
                        if (m_WCDMANEInst != null)
                            ((IWCDMANEInst)m_WCDMANEInst).EnableWCDMANEInstEvent(WCDMANE_INST_UTRAN_RRC_PROTOCOL_INFO, 0);
                    }
                    catch
                    {
                    }
                }
            }

            public override void StartLogging(String Subscriber)
            {
                base.StartLogging(Subscriber);
            }

            public override void StopLogging(String Subscriber)
            {
                base.StopLogging(Subscriber);
            }

            public override int Count(String Subscriber)
            {
                return base.Count(Subscriber);
            }

            public override void ClearQueueForAllSubscribers()
            {
                base.ClearQueueForAllSubscribers();
            }

            public override void Clear(String Subscriber)
            {
                base.Clear(Subscriber);
            }

            /// <summary>
            /// Field values are copied straight from the dequeued entry. The cast assumes every
            /// queued item is this data type, which holds because only the event handler enqueues.
            /// </summary>
            public void Dequeue(ref int messageTimeHour, ref int messageTimeMinute,
                ref int messageTimeSecond, ref int messageTimeMillisecond,
                ref int frameNumber,
                ref int messageType, ref MessageDirection messageDirection,
                ref TransportChannel transportChannel, ref LogicalChannel logicalChannel,
                ref int rncId, ref int nodeBId, ref int cellId, ref int srbId, ref byte[] messageData,
                String Subscriber)
            {
                RRCSignalingProtocolEventQueueData data = (RRCSignalingProtocolEventQueueData)Dequeue(Subscriber);

                messageTimeHour = data.messageTimeHour;
                messageTimeMinute = data.messageTimeMinute;
                messageTimeSecond = data.messageTimeSecond;
                messageTimeMillisecond = data.messageTimeMillisecond;
                frameNumber = data.frameNumber;
                messageType = data.messageType;
                messageDirection = data.messageDirection;
                transportChannel = data.transportChannel;
                logicalChannel = data.logicalChannel;
                rncId = data.rncId;
                nodeBId = data.nodeBId;
                cellId = data.cellId;
                srbId = data.srbId;
                messageData = data.messageData;
            }

            public void Peek(ref int messageTimeHour, ref int messageTimeMinute,
                ref int messageTimeSecond, ref int messageTimeMillisecond,
                ref int frameNumber,
                ref int messageType, ref MessageDirection messageDirection,
                ref TransportChannel transportChannel, ref LogicalChannel logicalChannel,
                ref int rncId, ref int nodeBId, ref int cellId, ref int srbId, ref byte[] messageData,
                String Subscriber)
            {
                RRCSignalingProtocolEventQueueData data = (RRCSignalingProtocolEventQueueData)base.Peek(Subscriber);

                messageTimeHour = data.messageTimeHour;
                messageTimeMinute = data.messageTimeMinute;
                messageTimeSecond = data.messageTimeSecond;
                messageTimeMillisecond = data.messageTimeMillisecond;
                frameNumber = data.frameNumber;
                messageType = data.messageType;
                messageDirection = data.messageDirection;
                transportChannel = data.transportChannel;
                logicalChannel = data.logicalChannel;
                rncId = data.rncId;
                nodeBId = data.nodeBId;
                cellId = data.cellId;
                srbId = data.srbId;
                messageData = data.messageData;
            }

            public void FindMessage(
                ref int messageTimeHour, ref int messageTimeMinute,
                ref int messageTimeSecond, ref int messageTimeMillisecond,
                ref int frameNumber,
                ref int messageType, ref MessageDirection messageDirection,
                ref TransportChannel transportChannel, ref LogicalChannel logicalChannel,
                ref int NodeBId, ref int RNCId, ref int cellId, ref int srbId,
                ref byte[] messageData, out int messageindex,  String Subscriber)
            {
                messageindex = -1; //default to not found
                // This overload also filters on cell id, with -1 meaning any cell.
                bool findAny = true, findAnyCell = true, findAnyMsg = true, findAnyChan = true; //default to any
                lock (messagelookup)
                {
                    if (Subscriber == "" || Subscriber == null)
                    {
                        throw new Exception("Subscriber string cannot be empty.");
                    }
                    if (!SubscriberExists(Subscriber))
                    {
                        throw new Exception("Subscriber does not exist : " + Subscriber);
                    }
                    if (base.Count(Subscriber) == 0)
                    {
                        throw new Exception("Queue is empty.");
                    }

                    // Get event queue array.
                    object[] dataRet = null;
                    CopyToArray(Subscriber, out dataRet);
                    if (messageType == -1)
                        findAnyMsg = true;
                    else
                        findAnyMsg = false;
                    if (NodeBId == -1)
                        findAny = true;
                    else
                        findAny = false;
                    if (cellId == -1)
                        findAnyCell = true;
                    else
                        findAnyCell = false;
                    if (logicalChannel == LogicalChannel.LOG_CHAN_Any)
                        findAnyChan = true;
                    else
                        findAnyChan = false;

                    // Loop through RRC Event Queues here
                    RRCSignalingProtocolEventQueueData data = new RRCSignalingProtocolEventQueueData();
                    int i;
                    for (i = 0; i < dataRet.GetLength(0); i++)
                    {
                        data = (RRCSignalingProtocolEventQueueData)dataRet[i];
                        DLSLogging.Trace("MESSAGE FROM QUEUE : messagetype ="
                            + data.messageType + ", logicalChannel = " + data.logicalChannel
                            + ", m_RNCId = " + data.rncId + ", m_NodeBID = " + data.nodeBId + ", m_CellID = " + data.cellId + ", time = "
                            + data.messageTimeHour + ":" + data.messageTimeMinute + ":" + data.messageTimeSecond
                            + ":" + data.messageTimeSecond + ":" + data.messageTimeMillisecond);
                        // The first matching entry, counted from the head of the queue, wins. The
                        // ref arguments are overwritten only on a match, so when nothing matches
                        // they keep the filter values the caller passed in.
                        if ((data.messageType == messageType || findAnyMsg) &&
                            (data.logicalChannel == logicalChannel || findAnyChan) &&
                            (data.nodeBId == NodeBId || findAny) &&
                            (data.cellId == cellId || findAnyCell))
                        {
                            messageTimeHour = data.messageTimeHour;
                            messageTimeMinute = data.messageTimeMinute;
                            messageTimeSecond = data.messageTimeSecond;
                            messageTimeMillisecond = data.messageTimeMillisecond;
                            frameNumber = data.frameNumber;
                            messageType = data.messageType;
                            messageDirection = data.messageDirection;
                            transportChannel = data.transportChannel;
                            logicalChannel = data.logicalChannel;
                            NodeBId = data.nodeBId;
                            // The matched RNC id is returned through the RNCId slot. The
                            // four-filter wrapper passes a local there and discards it.
                            RNCId = data.rncId;
                            cellId = data.cellId;
                            srbId = data.srbId;
                            messageData = data.messageData;
                            messageindex = i;
                            break;
                        }
                    }
                    // The loop only reaches the end of the array when nothing matched.
                    if (i == dataRet.GetLength(0))
                        messageindex = -1;
                } // lock
            } // end FindMessage
        } // end class RRCSignalingProtocolEventQueue
    } // end class RRCSignalingQueue
} // end namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
