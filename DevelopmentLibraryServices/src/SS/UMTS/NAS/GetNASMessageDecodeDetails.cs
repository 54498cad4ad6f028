/*
 * Finds one logged NAS signaling message for a subscriber and decodes a single field from it, as a
 * query step. The property setters fill the search filters. Query passes them to FindMessage on
 * NASRef.LogNASQueue, keeps the matched message and the queue position after it, then hands a
 * direction-prefixed copy of its bytes to GetIEByPath and tries to read the result as a decimal
 * int. DecodedIE, DecodedIE_Value, Error and the timestamp properties report the outcome of the
 * latest Query. Protocol_Discriminator must be set before the message-type property; FindNext
 * continues from where the previous query stopped, and UseCurrent reuses the kept message without
 * searching.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;


namespace DevelopmentLibraryServices.SS.UMTS.NAS
{
    [Serializable()]
    public class GetNASMessageDecodeDetails : BaseQueryStep
    {
        /// <summary>
        /// Supplies the log queue that Query searches and decodes with; being NonSerialized, it is
        /// null in a deserialized copy until assigned again.
        /// </summary>
        [NonSerialized]
        internal NAS NASRef;

        public enum SearchTypeEnum
        {
            Search_By_Field
        };
        /// <summary>
        /// Query casts this to NASQueue.SearchCriterionEnum by numeric value, so FindFirst,
        /// FindLast, UseCurrent and FindNext map by position, 0 to 3; reordering the members
        /// changes the criterion that is passed.
        /// </summary>
        public enum SearchCriterionEnum
        {
            FindFirst,
            FindLast,
            UseCurrent,
            FindNext
        };

        private string m_DecodedIE;
        /// <summary>
        /// Integer form of the decoded field, or -1 when the last decode gave no parseable value.
        /// </summary>
        private int m_DecodedIEHEX;
        private string m_ASN1SearchPath;
        private string m_GenericSearchField;
        /// <summary>
        /// Which match of SearchField GetIEByPath returns; starts at 1.
        /// </summary>
        private int m_GenericSearchOccurrence;
        /// <summary>
        /// Shared by all five message-type properties. InitializeVars does not set it, so it keeps
        /// the int default of 0 until Protocol_Discriminator resets it to -1 or a matching type
        /// setter writes it.
        /// </summary>
        private int m_messageType;

        [Category("Query Mandatory Parameters")]
        [Browsable(true)]
        public NASQueue.ProtocolDiscriminator Protocol_Discriminator
        {
            get { return m_protocolDisc; }
            set 
            { 
                m_protocolDisc = value;
                // Clearing the type here means it must be chosen after the protocol: setting
                // Protocol_Discriminator later discards an earlier NAS_*MessageType value, and
                // FindMessage then receives -1.
                m_messageType = -1;
            }
        }
        [Category("Query Mandatory Parameters")]
        [Browsable(true)]
        public NASQueue.MessageDirection MessageDirection
        {
            get { return m_MessageDirection; }
            set { m_MessageDirection = value; }
        }

        [Category("Search Parameters - Generic Search")]
        public string SearchField
        {
            get { return m_GenericSearchField; }
            set { m_GenericSearchField = value; }
        }

        [Category("Search Parameters - Generic Search")]
        public int Occurrence
        {
            get { return m_GenericSearchOccurrence; }
            set { m_GenericSearchOccurrence = value; }
        }

        /// <summary>
        /// Reads and writes m_messageType only while the protocol is CC; for any other protocol the
        /// getter reports NAS_CC_MsgType_Any and the setter does nothing. The GMM, SM, MM and SMS
        /// type properties below follow the same pattern for their own protocol.
        /// </summary>
        [Browsable(true)]
        [ReadOnly(false)]
        [Category("Query Optional Parameters")]
        public NASQueue.NASCCMessages NAS_CCMessageType
        {
            get 
            {
                if (m_protocolDisc == NASQueue.ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_CC)
                    return (NASQueue.NASCCMessages)m_messageType;
                return NASQueue.NASCCMessages.NAS_CC_MsgType_Any;
            }
            set 
            { 
                if (m_protocolDisc == NASQueue.ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_CC)
                    m_messageType = (int)value;
            }
        }
        
        [Browsable(true)]
        [Category("Query Optional Parameters")]
        public NASQueue.NASGMMMessages NAS_GMMMessageType
        {
            get 
            { 
                if(m_protocolDisc == NASQueue.ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_GMM)
                    return (NASQueue.NASGMMMessages)m_messageType;
                return NASQueue.NASGMMMessages.NAS_GMM_MsgType_Any;
            }
            set 
            { 
                if(m_protocolDisc == NASQueue.ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_GMM)
                    m_messageType = (int)value;
            }
        }

        [Browsable(true)]
        [Category("Query Optional Parameters")]
        public NASQueue.NASGPRSSMMessages NAS_GPRSMessageType
        {
            get 
            { 
                if(m_protocolDisc == NASQueue.ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_SM)
                    return (NASQueue.NASGPRSSMMessages)m_messageType;
                return NASQueue.NASGPRSSMMessages.NAS_GPRS_MsgType_Any;
            }
            set 
            { 
                if(m_protocolDisc == NASQueue.ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_SM)
                    m_messageType = (int)value;
            }
        }
        
        [ReadOnly(false)]
        [Category("Query Optional Parameters")]
        [Browsable(true)]
        public NASQueue.NASMMMessages NAS_MMessageType
        {
            get 
            {
                if(m_protocolDisc == NASQueue.ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_MM)
                    return (NASQueue.NASMMMessages)m_messageType;
                return NASQueue.NASMMMessages.NAS_MM_MsgType_Any;
            }
            set 
            {
                if(m_protocolDisc == NASQueue.ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_MM)
                    m_messageType = (int)value;
            }
        }

        [Browsable(true)]
        [ReadOnly(false)]
        [Category("Query Optional Parameters")]
        public NASQueue.NASSMSMessages NAS_SMSMessageType
        {
            get 
            {
                if (m_protocolDisc == NASQueue.ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_SMS)
                    return (NASQueue.NASSMSMessages)m_messageType;
                return NASQueue.NASSMSMessages.NAS_SMS_Any;
            }
            set 
            {
                if (m_protocolDisc == NASQueue.ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_SMS)
                    m_messageType = (int)value;
            }
        }
        

        [Browsable(true)]
        [Category("Query Optional Parameters")]
        public NASQueue.RANType RadioAccessTechnology
        {
            get
            {
                return m_RANType;
            }
            set
            {
                m_RANType = value;

                // Only 2G and 3G change the node and cell ids: 2G pins NodeB_1 and Cell_0, and 3G
                // sets both to Any. Any other value leaves them as they were.
                if (m_RANType == NASQueue.RANType.Tech_2G)
                {
                    m_NodeBId = NASQueue.NodeBIdEnum.NodeB_1;
                    m_CellId = NASQueue.CellIdEnum.Cell_0;
                }
                if (m_RANType == NASQueue.RANType.Tech_3G)
                {
                    m_NodeBId = NASQueue.NodeBIdEnum.NodeB_Any;
                    m_CellId = NASQueue.CellIdEnum.Cell_Any;
                }
            }
        }

        [Category("Output Properties")]
        public string DecodedIE
        {
            get { return m_DecodedIE; }
        }

        [Category("Output Properties")]
        public int DecodedIE_Value
        {
            get { return m_DecodedIEHEX; }
        }

        [Category("Search Parameters")]
        public string Subscriber
        {
            get { return m_SubscriberID; }
            set { m_SubscriberID = value; }
        }

        [Category("Search Parameters")]
        public SearchTypeEnum SearchType
        {
            get { return m_SearchType; }
            set { m_SearchType = value; }
        }

        [Category("Search Parameters")]
        public SearchCriterionEnum SearchCriterion
        {
            get { return m_Search; }
            set { m_Search = value; }
        }
        
        [Category("Output Properties")]
        public override bool Error
        {
            // Error is the inverse of m_query.Wait. It is true before any Query, after a search
            // that found nothing, and after a failed integer parse.
            get
            {
                if (m_query.Wait)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        [Browsable(true)]
        [Category("Output Properties")]
        public override DateTime TimeStamp
        {
            get
            {
                // Combines today's date with the stored message's hour, minute, second and
                // millisecond, so a message logged on an earlier day still reports the current
                // date. The DateTime constructor throws ArgumentOutOfRangeException if any of
                // those fields is out of range.
                return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, m_LastFoundNASMsg.messageTimeHour, m_LastFoundNASMsg.messageTimeMinute, m_LastFoundNASMsg.messageTimeSecond, m_LastFoundNASMsg.messageTimeMillisecond);
            }
        }

        [Browsable(true)]
        [Category("Output Properties")]
        public override string TimeStampAsString
        {
            get
            {
                // Holds the placeholder set at the start of each Query until a message is found
                // and passes the SearchField and length checks. The time is then written without
                // zero padding, for example 9:5:3.7.
                return m_TimeStamp;
            }
        }
        
        private string m_SubscriberID;
        /// <summary>Wait: the last query found and decoded its field.</summary>
        private struct QueryState { public bool Wait; }
        private QueryState m_query;
        private NASQueue.NASSignalingEvent m_LastFoundNASMsg;
        private SearchCriterionEnum m_Search;
        /// <summary>
        /// Queue position that FindNext resumes from; it survives between queries, and FindFirst
        /// and FindLast reset it to 0.
        /// </summary>
        private int m_SearchIndex = 0;
        private SearchTypeEnum m_SearchType = SearchTypeEnum.Search_By_Field;
        private NASQueue.ProtocolDiscriminator m_protocolDisc;
        private NASQueue.MessageDirection m_MessageDirection = NASQueue.MessageDirection.DIRECTION_UPLINK;
        private NASQueue.RANType m_RANType;
        private NASQueue.NodeBIdEnum m_NodeBId;
        private NASQueue.CellIdEnum m_CellId ;
        private string m_TimeStamp;

        public GetNASMessageDecodeDetails(NAS instance)
            : base()
        {
            NASRef = instance ;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_DecodedIE = "";
            m_ASN1SearchPath = "";
            m_Search = SearchCriterionEnum.FindFirst;
            // Default subscriber id searched when Subscriber is not set.
            m_SubscriberID = "WCDMANASSubscriber";
            m_query.Wait = false;
            m_LastFoundNASMsg = new NASQueue.NASSignalingEvent();
            m_GenericSearchField = "";
            m_GenericSearchOccurrence = 1;
            m_SearchType = SearchTypeEnum.Search_By_Field;
            m_DecodedIEHEX = -1;
            
            m_CellId = NASQueue.CellIdEnum.Cell_0;
            m_NodeBId = NASQueue.NodeBIdEnum.NodeB_1;
            // Assigned straight to the field, which bypasses the RadioAccessTechnology setter, so
            // the node and cell stay NodeB_1 and Cell_0 instead of becoming Any.
            m_RANType = NASQueue.RANType.Tech_3G;
            m_MessageDirection = NASQueue.MessageDirection.DIRECTION_UPLINK;
            m_protocolDisc = NASQueue.ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_Any;
            m_TimeStamp = "01/01/1970 00:00:00";
        }

        public override DLSResultEnum Query()
        {
            // Reset first so that a query finding nothing reports the placeholder rather than the
            // previous message's time.
            m_TimeStamp = "01/01/1970 00:00:00";
            DLSResultEnum res = DLSResultEnum.DLS_ERROR;
            try
            {
                bool bFoundMatchedMessage = false;
                int LastSearchedMessageRetrievedQueueIndex = -1;

                string StrReturnedIE = "";

                if (m_Search != SearchCriterionEnum.UseCurrent)
                {
                    //we take the queue index received from the last query, 
                    //and query for the next found message from that index forward
                    if (m_Search != SearchCriterionEnum.FindNext)
                        m_SearchIndex = 0;

                    // The RAN type is passed as its int value and the node and cell as -1.
                    // m_LastFoundNASMsg is overwritten even when nothing matches, so a later
                    // UseCurrent works on whatever FindMessage returned.
                    m_LastFoundNASMsg = NASRef.LogNASQueue.FindMessage(m_SubscriberID, 
                                                                                 m_messageType,
                                                                                 m_protocolDisc,
                                                                                 (int)m_RANType, -1, -1, //NodeB, Cell
                                                                                 out LastSearchedMessageRetrievedQueueIndex, 
                                                                                 (NASQueue.SearchCriterionEnum)m_Search,
                                                                                 m_SearchIndex,
                                                                                 m_MessageDirection);


                    DLSLogging.Trace("Retrieved Queue Index was found to be " + LastSearchedMessageRetrievedQueueIndex);

                    // FindMessage reports no match with index -1. On a match the next start is one
                    // past it: a match at index 4 makes the following FindNext begin at 5, so the
                    // same message is not returned twice.
                    if (LastSearchedMessageRetrievedQueueIndex != -1)
                    {
                        bFoundMatchedMessage = true;
                        m_SearchIndex = LastSearchedMessageRetrievedQueueIndex + 1;

                        DLSLogging.Trace("Incrementing Search-from Index to " + m_SearchIndex);
                    }
                }

                if (bFoundMatchedMessage || m_Search == SearchCriterionEnum.UseCurrent)
                {
                    // Set before decoding; the parse-failure branch below clears it again.
                    m_query.Wait = true;

                    // This throws a plain Exception, which the DLSException catch below does not
                    // handle, so it reaches the caller unwrapped. The braced block that follows is
                    // not an else; it runs whenever the field is non-empty.
                    if (m_GenericSearchField.Length < 1)
                        throw new Exception("Generic Search field cannot be empty!");
                    {
                        DLSLogging.Trace("Message Found, now decoding .... ");

                        if (m_LastFoundNASMsg.messageData.Length <= 0)
                            throw new DLSException("Decode failed, message length is zero!");

                        // Three prefix bytes go in front of the payload, so a 10-byte message
                        // becomes a 13-byte buffer with the payload at indices 3 to 12.
                        byte[] msgOnly = new byte[m_LastFoundNASMsg.messageData.Length + 3];

                        m_LastFoundNASMsg.messageData.CopyTo(msgOnly, 3);

                        msgOnly[0] = 2;
                        msgOnly[1] = 2;

                        // The third prefix byte comes from the configured MessageDirection filter,
                        // not from the message itself: 1 for downlink, 0 otherwise.
                        if (MessageDirection == NASQueue.MessageDirection.DIRECTION_DOWNLINK)
                            msgOnly[2] = 1;
                        else
                            msgOnly[2] = 0;

                        // The prefixed copy is decoded; the stored message keeps its original bytes.

                        m_TimeStamp = m_LastFoundNASMsg.messageTimeHour.ToString() + ":" +
                            m_LastFoundNASMsg.messageTimeMinute.ToString() + ":" +
                            m_LastFoundNASMsg.messageTimeSecond.ToString() + "." +
                            m_LastFoundNASMsg.messageTimeMillisecond.ToString();

                        // Dots in SearchField become slashes, so "a.b.c" is passed as the path
                        // "a/b/c". The decoded text lands in m_DecodedIE and the value text in
                        // StrReturnedIE.
                        NASRef.LogNASQueue.GetIEByPath( ref m_DecodedIE, 
                                                        m_GenericSearchField.Replace(".", "/"),
                                                        msgOnly, 
                                                        false, 
                                                        m_GenericSearchOccurrence, 
                                                        ref StrReturnedIE);

                        // Skips conversion for strings longer than int.MaxValue's 10 digits.
                        // Values that do not parse as a decimal int take the failure path.
                        int decodedValue;
                        if (StrReturnedIE != null &&
                            StrReturnedIE != string.Empty &&
                            StrReturnedIE.Length <= Convert.ToString(int.MaxValue).Length &&
                            int.TryParse(StrReturnedIE, out decodedValue))
                        {
                            DLSLogging.Trace("Decoded value is" + StrReturnedIE);
                            // For example "255" stores 255, while "0x1F" or the 11-character
                            // "12345678901" takes the branch below.
                            m_DecodedIEHEX = decodedValue;
                        }
                        else
                        {
                            DLSLogging.Trace("Could not decode IE inside target message!");
                            // A failed parse clears both outputs and sets Error, even though a
                            // message was found.
                            m_DecodedIEHEX = -1;
                            m_query.Wait = false;
                            m_DecodedIE = "";
                        }
                    }
                }
                else
                {
                    // When nothing matched, DecodedIE and DecodedIE_Value keep their values from
                    // the previous query; only Error signals the miss.
                    m_query.Wait = false;
                }

                // Success means the query ran, not that a field was found; callers check Error for
                // that.
                res = DLSResultEnum.DLS_SUCCESS;
            }
            catch (DLSException c)
            {
                // Only DLSException is wrapped here; any other exception leaves Query unchanged.
                throw new DLSException(c);
            }
            return res;
        }
        private byte[] GetBytes(string str)
        {
            // Encodes with ASCII, so each character outside that range becomes a '?' byte.
            byte[] bytes = Encoding.ASCII.GetBytes(str);
            return bytes;
        }
    }
    
}
