/*
 * Keeps NAS signaling messages from a UTS protocol event source in per-subscriber queues, and lets
 * test steps count, clear, peek, dequeue and search them and decode information elements from one
 * message. Starting logging for the first subscriber creates the event source and attaches a
 * handler. Enable then sets the log mask and switches NAS protocol reporting on, and each reported
 * event is unpacked into a record and enqueued. Query uses the property-grid settings (protocol
 * discriminator, per-protocol message type, radio access technology) as search filters, and on a
 * hit copies time, location, frame and bearer values into read-only properties. Stopping the last
 * subscriber switches reporting off before the handler is detached, because Disable needs the
 * event source that UnsubscribeToEvents releases.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using Miroria.Interop.UTSInterface;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Collections;

namespace DevelopmentLibraryServices.SS.UMTS.NAS
{
    /// <summary>
    /// Only the query settings and the last query results are serialized. DLSRef and the event
    /// queue are NonSerialized, so a deserialized instance has them null until InitializeVars
    /// creates a new queue.
    /// </summary>
    [Serializable]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]
    public class NASQueue : BaseLoggingStep, IQueryStep
    {
        /// <summary>
        /// Handed to the inner queue when InitializeVars builds it; the queue keeps its own copy of
        /// the reference.
        /// </summary>
        [NonSerialized]
        internal DLSMain DLSRef;
        
        #region OTA Decoder Interface

            [DllImport("OTAMessageDecoder.dll", EntryPoint = "OTADecoderInit", CharSet = CharSet.Ansi)]
            public static extern bool OTADecoderInit();

            [DllImport("OTAMessageDecoder.dll", EntryPoint = "OTADecoderDestroy", CharSet = CharSet.Ansi)]
            public static extern bool OTADecoderDestroy();

            /// <summary>
            /// GetIEByPath treats a return of 0 as success, then reads the decoded value as text
            /// from stringvalue and as hex from intvalue. The message argument is the hex string
            /// that GetIEByPath builds from the raw bytes.
            /// </summary>
            [DllImport("OTAMessageDecoder.dll", EntryPoint = "OTA_GetInformationElement", CharSet = CharSet.Ansi)]
            public static extern int OTA_GetInformationElement(
                string message,
                string path,
                System.Text.StringBuilder stringvalue,
                System.Text.StringBuilder intvalue);

            /// <summary>
            /// Search form of the decoder call: it looks for target anywhere in the message and
            /// takes the match picked by Occurrence, instead of following a full path. GetIEByPath
            /// calls it when UseAbsolutePath is false.
            /// </summary>
            [DllImport("OTAMessageDecoder.dll", EntryPoint = "OTA_GetInformationElementviaSearch", CharSet = CharSet.Ansi)]
            public static extern int OTA_GetInformationElementviaSearch(
                string message,
                string target,
                int Occurrence,
                System.Text.StringBuilder stringvalue,
                System.Text.StringBuilder intvalue);
        #endregion
        
        #region Internal Enumerations
        public enum EventType
        {
            WCDMANE_NAS_PROTOCOL_UTRAN = 1, 
            WCDMANE_NAS_PROTOCOL_GERAN = 2,
        };

        /// <summary>
        /// Used as a search filter. Any (-1) makes both FindMessage overloads skip the
        /// discriminator test. The Protocol_Discriminator property also decides which of the five
        /// per-protocol message-type properties can be set.
        /// </summary>
        public enum ProtocolDiscriminator
        {
            PROTOCOL_DISCRIMINATOR_Any = -1,
            PROTOCOL_DISCRIMINATOR_GROUP_CC = 0,
            PROTOCOL_DISCRIMINATOR_BROADCAST_CC = 1,
            PROTOCOL_DISCRIMINATOR_RESERVED = 2,
            PROTOCOL_DISCRIMINATOR_CC = 3,
            PROTOCOL_DISCRIMINATOR_GTTP = 4,
            PROTOCOL_DISCRIMINATOR_MM = 5,
            PROTOCOL_DISCRIMINATOR_RRM = 6,
            PROTOCOL_DISCRIMINATOR_GMM = 8,
            PROTOCOL_DISCRIMINATOR_SMS = 9,
            PROTOCOL_DISCRIMINATOR_SM = 10,
            PROTOCOL_DISCRIMINATOR_SS = 11,
            PROTOCOL_DISCRIMINATOR_LBS = 12,
            PROTOCOL_DISCRIMINATOR_RESERVED2 = 14,
            PROTOCOL_DISCRIMINATOR_TC = 15,
        };

        /// <summary>
        /// The ten-argument FindMessage compares direction exactly and has no wildcard value for
        /// it. The seven-argument overload that Query uses does not test direction at all.
        /// </summary>
        public enum MessageDirection
        {
            DIRECTION_UPLINK = 0,
            DIRECTION_DOWNLINK = 1
        };

        /// <summary>
        /// Stored from each event and printed in traces, but no search filters on it.
        /// </summary>
        public enum LogicalChannel
        {
            LOG_CHAN_NA_LCH = 0,
            LOG_CHAN_DL_DCCH = 1,
            LOG_CHAN_UL_DCCH = 2,
            LOG_CHAN_DL_CCCH = 3,
            LOG_CHAN_UL_CCCH = 4,
            LOG_CHAN_DL_PCCH = 5,
            LOG_CHAN_DL_SHCCH = 6,
            LOG_CHAN_UL_SHCCH = 7,
            LOG_CHAN_BCCH_FACH = 8,
            LOG_CHAN_BCCH_BCH = 9,
            LOG_CHAN_GSM_RR_DCCH = 10,
            LOG_CHAN_GSM_RR_CCCH = 11,
            LOG_CHAN_GSM_RR_FACCH = 12,
            LOG_CHAN_GSM_RR_SACCH = 13,
            LOG_CHAN_GSM_RR_BCCH = 14,
            LOG_CHAN_GSM_RR_RACH = 15,
            LOG_CHAN_DL_DTCH = 16,
            LOG_CHAN_UL_DTCH = 17,
            LOG_CHAN_MAX_LOGICAL_CH = 18
        };

        /// <summary>
        /// Call-control message-type codes. In this enum and the other per-protocol enums, Any (-1)
        /// is the wildcard that the searches skip. The chosen value is kept as a plain int in
        /// m_messageType.
        /// </summary>
        public enum NASCCMessages
        {
            NAS_CC_MsgType_Any = -1,
            NAS_CC_ALERTING = 0x01,
            NAS_CC_CALL_CONFIRMED = 0x8,
            NAS_CC_CALL_PROCEEDING = 2,
            NAS_CC_CONNECT = 7,
            NAS_CC_CONNECT_ACK = 15,
            NAS_CC_EMERGENCY_SETUP = 14,
            NAS_CC_PROGRESS = 3,
            NAS_CC_CC_ESTABLISHMENT = 4,
            NAS_CC_CC_ESTABLISHMENT_CNF = 6,
            NAS_CC_RECALL = 11,
            NAS_CC_START_CC = 9,
            NAS_CC_SETUP = 0x05,
            NAS_CC_MODIFY = 23,
            NAS_CC_MODIFY_COMPLETE = 31,
            NAS_CC_MODIFY_REJECT = 19,
            NAS_CC_USER_INFORMATION = 16,
            NAS_CC_HOLD = 24,
            NAS_CC_HOLD_ACK = 25,
            NAS_CC_HOLD_REJECT = 26,
            NAS_CC_RETRIEVE = 28,
            NAS_CC_RETRIEVE_ACK = 29,
            NAS_CC_RETRIEVE_REJECT = 30,
            NAS_CC_DISCONNECT = 37,
            NAS_CC_RELEASE = 45,
            NAS_CC_RELEASE_COMPLETE = 42,
            NAS_CC_CONGESTION_CONTROL = 57,
            NAS_CC_NOTIFY = 62,
            NAS_CC_STATUS = 61,
            NAS_CC_STATUS_ENQUIRY = 52,
            NAS_CC_START_DTMF = 53,
            NAS_CC_STOP_DTMF = 49,
            NAS_CC_STOP_DTMF_ACK = 50,
            NAS_CC_START_DTMF_ACK = 54,
            NAS_CC_START_DTMF_REJECT = 55,
            NAS_CC_FACILITY = 58
        }

        /// <summary>
        /// These codes overlap with the other enums (0x01 is both CC ALERTING and GMM ATTACH_REQ),
        /// so a type filter only picks a message kind together with the protocol discriminator
        /// filter.
        /// </summary>
        public enum NASGMMMessages
        {
            NAS_GMM_MsgType_Any = -1,
            NAS_GMM_ATTACH_REQ = 0x01,
            NAS_GMM_ATTACH_ACCEPT = 0x02,
            NAS_GMM_ATTACH_COMPLETE = 0x03,
            NAS_GMM_ATTACH_REJECT = 0x04,
            NAS_GMM_DETACH_REQ = 0x05,
            NAS_GMM_DETACH_ACCEPT = 0x06,
            NAS_GMM_ROUTING_AREA_UPDATE_REQ = 0x08,
            NAS_GMM_ROUTING_AREA_UPDATE_ACCEPT = 0x09,
            NAS_GMM_ROUTING_AREA_UPDATE_COMPLETE = 0x0a,
            NAS_GMM_ROUTING_AREA_UPDATE_REJECT = 0x0b,
            NAS_GMM_SERVICE_REQ = 0x0c,
            NAS_GMM_SERVICE_ACCEPT = 0x0d,
            NAS_GMM_SERVICE_REJECT = 0x0e,
            NAS_PTMSI_REALLOC_CMD = 0x10,
            NAS_PTMSI_REALLOC_COMPLETE = 0x11,
            NAS_AUTH_CIPHERING_REQ = 0x12,
            NAS_AUTH_CIPHERING_RSP = 0x13,
            NAS_AUTH_CIPHERING_REJ = 0x14,
            NAS_AUTH_CIPHERING_FAILURE = 28,
            NAS_IDENTITY_REQ = 21,
            NAS_IDENTITY_RSP = 22,
            NAS_GMM_STATUS = 32,
            NAS_GMM_INFO = 33
        }

        /// <summary>
        /// Read and written through NAS_GPRSMessageType only while the discriminator is
        /// PROTOCOL_DISCRIMINATOR_SM.
        /// </summary>
        public enum NASGPRSSMMessages
        {
            NAS_GPRS_MsgType_Any = -1,
            NAS_GSM_ACTIVATE_PDP_CTXT_REQ = 0x41,
            NAS_GSM_ACTIVATE_PDP_CTXT_ACCEPT = 0x42,
            NAS_GSM_ACTIVATE_PDP_CTXT_REJ = 0x43,
            NAS_GSM_REQ_PDP_CTXT_ACTIVATION = 0x44,
            NAS_GSM_REQ_PDP_CTXT_ACTIVATION_REJ = 0x45,
            NAS_GSM_DEACTIVATE_PDP_CTXT_REQ = 0x46,
            NAS_GSM_DEACTIVATE_PDP_CTXT_ACCEPT = 0x47,
            NAS_GSM_MODIFY_PDP_CTXT_REQ_DL = 0x48,
            NAS_GSM_MODIFY_PDP_CTXT_ACCEPT_UL = 0x49,
            NAS_GSM_MODIFY_PDP_CTXT_REQ_UL = 0x4a,
            NAS_GSM_MODIFY_PDP_CTXT_ACCEPT_DL = 0x4b,
            NAS_GSM_MODIFY_PDP_CTXT_REJECT = 0x4c,
            NAS_GSM_ACTIVATE_SEC_PDP_CTXT_REQ = 0x4d,
            NAS_GSM_ACTIVATE_SEC_PDP_CTXT_ACCEPT = 0x4e,
            NAS_GSM_ACTIVATE_SEC_PDP_CTXT_REJ = 0x4f,
            NAS_GSM_SM_STATUS = 0x55,
            NAS_GSM_MBMS_CONTEXT_REQ = 0x56,
            NAS_GSM_MBMS_CONTEXT_ACCEPT = 0x57,
            NAS_GSM_MBMS_CONTEXT_REJ = 0x58,
            NAS_GSM_MBMS_CONTEXT_ACTIVATION = 0x59,
            NAS_GSM_MBMS_CONTEXT_ACTIVATION_REJ = 0x5a,
            NAS_GSM_REQ_SEC_PDP_CTXT_ACTIVATION = 0x5b,
            NAS_GSM_REQ_SEC_PDP_CTXT_REJ = 0x5c
        }

        /// <summary>
        /// Mobility-management codes, active only while the discriminator is
        /// PROTOCOL_DISCRIMINATOR_MM. The values are stored unchanged as the int message-type
        /// filter.
        /// </summary>
        public enum NASMMMessages
        {
            NAS_MM_MsgType_Any = -1,
            NAS_IMSI_DETACH = 0x01,
            NAS_LOCATION_UPDATE_ACCEPT = 0x02,
            NAS_LOCATION_UPDATE_REJECT = 0x04,
            NAS_LOCATION_UPDATE_REQUEST = 0x08,
            NAS_AUTHENTICATION_REJECT = 0x11,
            NAS_AUTHENTICATION_REQUEST = 0x12,
            NAS_AUTHENTICATION_RESPONSE = 0x14,
            NAS_AUTHENTICATION_FAILURE = 28,
            NAS_IDENTITY_REQUEST = 0x18,
            NAS_IDENTITY_RESPONSE = 0x19,
            NAS_TMSI_REALLOCATION_COMMAND = 0x1a,
            NAS_TMSI_REALLOCATION_COMPLETE = 0x1b,
            NAS_CM_SERVICE_ACCEPT = 0x21,
            NAS_CM_SERVICE_REJECT = 0x22,
            NAS_CM_SERVICE_ABORT = 0x23,
            NAS_CM_SERVICE_REQUEST = 0x24,
            NAS_CM_SERVICE_PROMPT = 0x25,
            NAS_CM_RE_ESTABLISHMENT_REQUEST = 40,
            NAS_ABORT = 0x29,
            MM_NULL = 57,
            MM_STATUS = 49,
            MM_INFORMATION = 50
        }

        /// <summary>
        /// Active only while the discriminator is PROTOCOL_DISCRIMINATOR_SMS.
        /// </summary>
        public enum NASSMSMessages
        {
            NAS_SMS_Any = -1,
            NAS_SMS_CP_DATA = 0x01,
            NAS_SMS_CP_ACK = 0x04,
            NAS_SMS_CP_ERROR = 0x10
        }

        /// <summary>
        /// The numeric value itself becomes the RNC id filter. Query casts Tech_3G to -1 and
        /// Tech_2G to 3, so the searches compare against those numbers.
        /// </summary>
        public enum RANType
        {
            Tech_3G = - 1,
            Tech_2G = 3
        }

        /// <summary>
        /// -1 is the wildcard value in the ten-argument search. The seven-argument search compares
        /// it literally.
        /// </summary>
        public enum NodeBIdEnum
        {
            NodeB_Any = -1,
            NodeB_1 = 1,
            NodeB_2 = 2,
            NodeB_3 = 3
        }

        /// <summary>
        /// Same scheme as NodeBIdEnum: Cell_Any is -1, and the other members are the cell numbers
        /// compared against each event's cellId.
        /// </summary>
        public enum CellIdEnum
        {
            Cell_Any = -1,
            Cell_0 = 0,
            Cell_1 = 1,
            Cell_2 = 2
        }

        /// <summary>
        /// Selects what the parameterless StartLogging does: StartLogging starts the subscriber,
        /// and StopLogging stops it.
        /// </summary>
        public enum loggingState
        {
            StartLogging,
            StopLogging
        }

        /// <summary>
        /// FindFirst scans forward from index 0 and FindNext scans forward from a caller-given
        /// index. FindLast scans backward from the newest entry. UseCurrent runs no scan and always
        /// reports not found.
        /// </summary>
        public enum SearchCriterionEnum
        {
            FindFirst = 0,
            FindLast = 1,
            UseCurrent = 2,
            FindNext = 3
        }

        #endregion
        
        #region Internal Variables
        /// <summary>
        /// Created in InitializeVars; every queue operation in this class goes through it.
        /// </summary>
        [NonSerialized]
        private NASSignalingProtocolEventQueue m_NASSignalingProtocolEventQueue = null;

        /// <summary>
        /// Subscriber name used by the parameterless calls (Query and StartLogging()).
        /// InitializeVars sets it to a fixed default.
        /// </summary>
        private string m_NASSubscriber = "";

        
        
        /// <summary>
        /// Shown through RRC_LogicalChannel and in traces only; Query does not pass it to the
        /// search.
        /// </summary>
        private LogicalChannel m_logicalchannel = LogicalChannel.LOG_CHAN_UL_CCCH;
        private ProtocolDiscriminator m_protocolDisc = ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_Any;
        /// <summary>
        /// Int message-type filter. -1 means any type. The Protocol_Discriminator setter resets it
        /// to -1.
        /// </summary>
        private int m_messageType = -1;
        private string m_timestamp = "";
        /// <summary>
        /// Backs the Error property. Query sets it true on entry and false only after a hit.
        /// </summary>
        private bool m_error = false;

        /// <summary>
        /// Holds the radio access technology, and its int cast also serves as the RNC id filter in
        /// Query.
        /// </summary>
        private RANType m_RNCId = RANType.Tech_3G;
        private NodeBIdEnum m_NodeBId = NodeBIdEnum.NodeB_Any;
        private CellIdEnum m_CellId = CellIdEnum.Cell_Any;
        /// <summary>
        /// Frame number and signalling radio bearer id of the last message Query found; both stay 0
        /// until a hit.
        /// </summary>
        private int m_framenumber = 0;
        private int m_srbID = 0;

        /// <summary>
        /// Time of day of the last hit, added onto the default DateTime date.
        /// </summary>
        private DateTime m_datetime = new DateTime();
        #endregion

        /// <summary>
        /// Defaults to StartLogging, so a fresh step started with StartLogging() subscribes.
        /// </summary>
        private loggingState m_loggingstate = loggingState.StartLogging;

        /// <summary>
        /// Keeps the DLSMain reference before InitializeVars runs, because InitializeVars hands it
        /// to the new queue.
        /// </summary>
        public NASQueue(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Only drops the queue reference. Unsubscribing from the event source happens in the inner
        /// queue's own finalizer.
        /// </summary>
        ~NASQueue()
        {
            m_NASSignalingProtocolEventQueue = null;
        }

        #region Implementation of IDLSInstrumentationComponent
        /// <summary>
        /// Resets every filter and result to its default and replaces the queue with a new, empty
        /// one. Messages and subscriptions held by an earlier queue object are no longer reachable
        /// from this step.
        /// </summary>
        protected override void InitializeVars()
        {
            m_NASSignalingProtocolEventQueue = new NASSignalingProtocolEventQueue(DLSRef);
            m_NASSubscriber = "WCDMANASSubscriber";

            m_logicalchannel = LogicalChannel.LOG_CHAN_UL_CCCH;
            m_protocolDisc = ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_Any;
            m_messageType = -1;
            // Placeholder in the same field Query fills. Query does not zero-pad its output, so
            // real values can look like "9:5:3:7".
            m_timestamp = "00:00:00:000";
            m_error = false;

            m_RNCId = RANType.Tech_3G;
            m_NodeBId = NodeBIdEnum.NodeB_Any;
            m_CellId = CellIdEnum.Cell_Any;
            m_framenumber = 0;
            m_srbID = 0;

            m_loggingstate = loggingState.StartLogging;

            // Folder where the native decoder library named in the DllImports is expected. Every
            // call appends it to PATH again, so repeated construction lengthens PATH.
            string[] PathsToAdd = new string[] { @"C:\Program Files\Example Instruments\Development Library Services\bin" };
            AddEnvironmentPaths(PathsToAdd);
        }

        #endregion

        /// <summary>
        /// This methods adds the paths specified in PATHsToAdd to the Environment,
        /// So That .Net application can access the dlls/libraries in that path
        /// </summary>
        /// <param name="paths"></param>
        private static void AddEnvironmentPaths(string[] paths)
        {
            // A missing PATH is treated as empty. The new entries are appended after the existing
            // ones, so directories already on PATH are searched first. Example: PATH "A;B" with
            // paths {"C"} becomes "A;B;C".
            string path = Environment.GetEnvironmentVariable("PATH") ?? string.Empty;

            path += ";" + string.Join(";", paths);

            // This one-argument overload changes PATH for the current process only.
            Environment.SetEnvironmentVariable("PATH", path);
        }


        #region Implementation of INASSignalingQueue

        /// <summary>
        /// Returns DLS_SUCCESS or throws. Any failure from the queue is rethrown as DLSException
        /// with the subscriber name, so DLS_ERROR is never actually returned.
        /// </summary>
        public DLSResultEnum Clear(string Subscriber)
        {
            DLSResultEnum retvalue = DLSResultEnum.DLS_ERROR;
            try
            {
                DLSLogging.Trace("Clearing NAS SignalingQueue for " + Subscriber);
                m_NASSignalingProtocolEventQueue.Clear(Subscriber);
                retvalue = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception err)
            {
                throw new DLSException("Error clearing Queue for " + Subscriber, err);
            }

            return retvalue;
        }

        /// <summary>
        /// Returns the queue's count for Subscriber. Any exception is wrapped with the subscriber
        /// name, so the -1 initial value is never returned.
        /// </summary>
        public int Count(string Subscriber)
        {
            int retvalue = -1;
            try 
            {
                DLSLogging.Trace("Getting NAS SignalingQueue count for " + Subscriber);
                retvalue = m_NASSignalingProtocolEventQueue.Count(Subscriber);
            }
            catch (Exception err)
            {
                throw new DLSException("Error retrieving Queue Count for " + Subscriber, err);
            }

            return retvalue;
        }

        /// <summary>
        /// Public copy of a queued event handed back to callers. It mirrors
        /// NASSignalingProtocolEventQueueData field for field.
        /// </summary>
        [Serializable]
        public struct NASSignalingEvent
        {
            public int messageTimeHour;
            public int messageTimeMinute;
            public int messageTimeSecond;
            public int messageTimeMillisecond;
            public int messageType;
            public MessageDirection messageDirection;
            public int rncId;
            public int nodeBId;
            public int cellId;
            public int srbId;
            public ProtocolDiscriminator protocolDiscriminator;
            public LogicalChannel logicalChannel;
            public int frameNumber;
            public int messageLength;
            public byte[] messageData;

        }

        /// <summary>
        /// This class is used for to enqueue in the NAS Signaling Queue object
        /// </summary>
        private class NASSignalingProtocolEventQueueData
        {
            public int messageTimeHour;
            public int messageTimeMinute;
            public int messageTimeSecond;
            public int messageTimeMillisecond;
            public int messageType;
            public MessageDirection messageDirection;
            public int rncId;
            public int nodeBId;
            public int cellId;
            public int srbId;
            public ProtocolDiscriminator protocolDiscriminator;
            public LogicalChannel logicalChannel;
            public int frameNumber;
            public int messageLength;
            public byte[] messageData;

        }

        /// <summary>
        /// Removes the front entry for Subscriber and fills the struct from it through the ref
        /// arguments. Exceptions from the base queue are wrapped in DLSException.
        /// </summary>
        public NASSignalingEvent Dequeue(string Subscriber)
        {
            NASSignalingEvent ret = new NASSignalingEvent();

            try
            {
                m_NASSignalingProtocolEventQueue.Dequeue(
                    ref ret.messageTimeHour, 
                    ref ret.messageTimeMinute, 
                    ref ret.messageTimeSecond, 
                    ref ret.messageTimeMillisecond, 
                    ref ret.messageType, 
                    ref ret.messageDirection, 
                    ref ret.rncId, 
                    ref ret.nodeBId, 
                    ref ret.cellId, 
                    ref ret.srbId, 
                    ref ret.protocolDiscriminator, 
                    ref ret.logicalChannel, 
                    ref ret.frameNumber, 
                    ref ret.messageLength, 
                    ref ret.messageData, 
                    Subscriber);
            }
            catch (Exception err)
            {
                throw new DLSException(err);
            }

            return ret;
        }

        /// <summary>
        /// Like Dequeue, but leaves the entry in the queue.
        /// </summary>
        public NASSignalingEvent Peek(string Subscriber)
        {

            NASSignalingEvent ret = new NASSignalingEvent();
            try
            {
                m_NASSignalingProtocolEventQueue.Peek(
                    ref ret.messageTimeHour, 
                    ref ret.messageTimeMinute, 
                    ref ret.messageTimeSecond, 
                    ref ret.messageTimeMillisecond, 
                    ref ret.messageType, 
                    ref ret.messageDirection, 
                    ref ret.rncId, 
                    ref ret.nodeBId, 
                    ref ret.cellId, 
                    ref ret.srbId, 
                    ref ret.protocolDiscriminator, 
                    ref ret.logicalChannel, 
                    ref ret.frameNumber, 
                    ref ret.messageLength, 
                    ref ret.messageData, 
                    Subscriber);
                return ret;
            }
            catch (Exception err)
            {
                throw new DLSException(err);
            }
        }

    
        /// <summary>
        /// Seeds retVal with the filters, which go in by ref. On a hit they are overwritten with
        /// the found message's values. On a miss retVal still holds the filters with a zero time,
        /// so callers must check messageindex for -1. The inner overload it reaches compares RNC,
        /// NodeB and cell exactly, ignores direction, and never writes protocolDiscriminator or
        /// messageLength back.
        /// </summary>
        public NASSignalingEvent FindMessage(string Subscriber, int MessageType, ProtocolDiscriminator protocolDiscriminator, int RNCID, int NodebID, int CellId, out int messageindex)
        {
            NASSignalingEvent retVal = new NASSignalingEvent();
            retVal.messageType = MessageType;
            retVal.nodeBId = NodebID;
            retVal.cellId = CellId;
            retVal.rncId = RNCID;
            retVal.protocolDiscriminator = protocolDiscriminator;

            try
            {
                m_NASSignalingProtocolEventQueue.FindMessage(
                    ref retVal.messageTimeHour, 
                    ref retVal.messageTimeMinute, 
                    ref retVal.messageTimeSecond, 
                    ref retVal.messageTimeMillisecond, 
                    ref retVal.frameNumber, 
                    ref retVal.messageType, 
                    ref retVal.messageDirection, 
                    ref retVal.protocolDiscriminator, 
                    ref retVal.logicalChannel, 
                    ref retVal.nodeBId, 
                    ref retVal.rncId, 
                    ref retVal.cellId, 
                    ref retVal.srbId, 
                    ref retVal.messageLength, 
                    ref retVal.messageData,
                    out messageindex,  
                    Subscriber);

                // Logs what came back; after a miss these are the filter values, not a message's.
                DLSMain.InstrumentAPITrace("Find message : NASSubscriber =" + m_NASSubscriber + ", Message Type =" + retVal.messageType + ", logical channel =" + retVal.logicalChannel.ToString() + ", NodeBID = " + retVal.nodeBId.ToString() + ", CellID = " + retVal.cellId.ToString());
                return retVal;
            }
            catch (Exception err)
            {
                throw new DLSException(err);
            }
        }

        /// <summary>
        /// Registers and starts one subscriber. It returns DLS_SUCCESS or throws DLSException that
        /// carries the inner exception text in its message.
        /// </summary>
        public DLSResultEnum StartLogging(string Subscriber)
        {
            DLSResultEnum retvalue = DLSResultEnum.DLS_ERROR;

            try
            {
                DLSLogging.Trace("DevelopmentLibraryServices.SS.UMTS.NAS.NASQueue.StartLogging for Subscriber : " + Subscriber);

                // The event source must exist before Enable runs, because Enable only sends the
                // log mask and enable call when m_WCDMANEInst is non-null. Creating it only when
                // no subscriber is registered keeps a single source for all subscribers.
                if (m_NASSignalingProtocolEventQueue.SubscriberCount == 0 )
                {
                    m_NASSignalingProtocolEventQueue.SubscribeToEvents();
                }

                // Enable adds the subscriber if it is new. When this makes the count 1, it
                // switches reporting on.
                m_NASSignalingProtocolEventQueue.Enable(Subscriber);
                m_NASSignalingProtocolEventQueue.StartLogging(Subscriber);

                retvalue = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception err)
            {
                throw new DLSException("Exception occured during NASQueue.StartLogging() : " + err);
            }

            return retvalue;
        }

        /// <summary>
        /// Stops and unregisters one subscriber, then releases the event source when none are left.
        /// </summary>
        public DLSResultEnum StopLogging(string Subscriber)
        {
            DLSResultEnum retvalue = DLSResultEnum.DLS_ERROR;

            try
            {
                // Thrown inside the try, so the caller receives it wrapped in another
                // DLSException.
                if (m_NASSignalingProtocolEventQueue.SubscriberCount == 0)
                    throw new DLSException("There are no subscribers currently logging");

                // The subscriber is stopped before Disable removes it. Disable then switches
                // reporting off once the count reaches 0.
                m_NASSignalingProtocolEventQueue.StopLogging(Subscriber);
                m_NASSignalingProtocolEventQueue.Disable(Subscriber);

                // Unsubscribing comes last because it nulls m_WCDMANEInst, which Disable needs in
                // order to switch reporting off.
                if (m_NASSignalingProtocolEventQueue.SubscriberCount == 0)
                {
                    m_NASSignalingProtocolEventQueue.UnsubscribeToEvents();
                }

                retvalue = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception err)
            {
                throw new DLSException(err);
            }

            return retvalue;
        }

        /// <summary>
        /// Runs one search using the step's current settings and, on a hit, copies the message's
        /// time, location, frame and bearer values into the read-only properties.
        /// </summary>
        public DLSResultEnum Query()
        {
            DLSResultEnum result = DLSResultEnum.DLS_SUCCESS;
            NASSignalingEvent g_MessageData = new NASSignalingEvent();
            // Set before the try, so a thrown exception leaves Error true.
            m_error = true;

            int messageindex;
            DLSLogging.Trace("Inside DLS.NASSignalingQueue.Query()");

            try
            {
                messageindex = 0;
                DLSLogging.Trace("NASSubscriber =" + m_NASSubscriber + ", m_message =" + m_messageType.ToString() + ", message number =" + m_messageType + ", logical channel =" + m_logicalchannel.ToString() + ", m_RNCID = " + m_RNCId + ", m_NodeBID = " + m_NodeBId + ", m_CellID = " + m_CellId);
                DLSMain.InstrumentAPITrace("Query RRC Message : NASSubscriber =" + m_NASSubscriber + ", Message =" + m_messageType.ToString() + ", Message Type =" + m_messageType + ", logical channel =" + m_logicalchannel.ToString() + ", RNCID = " + m_RNCId + ", NodeBID = " + m_NodeBId.ToString() + ", CellID = " + m_CellId.ToString());


                // Sends RNC id -1 or 3, the NodeB number and the cell number as filters. The
                // seven-argument overload compares all three for equality, with no wildcard for
                // them. Example: Tech_2G gives 3, 1 and 0, so only messages with rncId 3, nodeBId
                // 1 and cellId 0 can match. An empty queue makes the search throw "Queue is
                // empty", which reaches the caller as DLSError rather than a DLS_ERROR result.
                g_MessageData = FindMessage(m_NASSubscriber, m_messageType, m_protocolDisc, (int)m_RNCId,  (int)m_NodeBId, (int)m_CellId,  out messageindex);
                DLSLogging.Trace("Messageindex = " + messageindex);

                // messageindex is -1 exactly when no queued message matched.
                if (!(messageindex == -1))
                {
                    m_error = false;
                    result = DLSResultEnum.DLS_SUCCESS;

                    // Builds the text form without zero padding. Example: 9 h, 5 min, 3 s and 7 ms
                    // give "9:5:3:7".
                    m_timestamp = g_MessageData.messageTimeHour.ToString() + ":" + g_MessageData.messageTimeMinute.ToString() + ":" + g_MessageData.messageTimeSecond.ToString() + ":" + g_MessageData.messageTimeMillisecond.ToString();
                    // Starts from DateTime's default date and adds each part. The same example
                    // yields 01/01/0001 09:05:03.007; only the time of day carries information.
                    m_datetime = new DateTime();
                    m_datetime = m_datetime.AddHours(g_MessageData.messageTimeHour);
                    m_datetime = m_datetime.AddMinutes(g_MessageData.messageTimeMinute);
                    m_datetime = m_datetime.AddSeconds(g_MessageData.messageTimeSecond);
                    m_datetime = m_datetime.AddMilliseconds(g_MessageData.messageTimeMillisecond);

                    // Overwrites the NodeB and cell settings with the found message's values, so
                    // the next Query filters on them. m_RNCId is not changed.
                    m_NodeBId = (NodeBIdEnum)g_MessageData.nodeBId;
                    m_CellId = (CellIdEnum)g_MessageData.cellId;
                    m_framenumber = g_MessageData.frameNumber;
                    m_srbID = g_MessageData.srbId;

                    DLSLogging.Trace("Timestamp = " + m_timestamp + ", m_RNCID = " + m_RNCId + ", m_NodeBID = " + m_NodeBId + ", m_CellID = " + m_CellId + ", m_framenumber = " + m_framenumber + ", srbId = " + m_srbID + ", Message = " + g_MessageData.messageData.GetLength(0) + g_MessageData.messageData.ToString());
                    DLSMain.InstrumentAPITrace("Query Result : Message Timestamp = " + m_timestamp + ", m_RNCID = " + m_RNCId + ", NodeBID = " + m_NodeBId + ", CellID = " + m_CellId + ", Frame Number = " + m_framenumber + ", Signaling Radio Bearer Id = " + m_srbID);
                }
                else
                {
                    // No match: Error becomes true and DLS_ERROR is returned. The read-only
                    // results keep the values from the previous hit.
                    m_error = true;
                    result = DLSResultEnum.DLS_ERROR;
                }
            }
            catch (Exception err)
            {
                result = DLSResultEnum.DLS_ERROR;
                // Any exception from the search arrives here already wrapped in DLSException, and
                // is wrapped again in DLSError.
                throw new DLSError("Error Occured During WCDMA NASQueue.Query() : ", err);
            }

            return result;
        }

        #endregion

        #region Implemation of IDLSInstrumentationComponent

        /// <summary>
        /// Starts or stops m_NASSubscriber depending on LoggingState. A step set to StopLogging
        /// therefore performs its stop when this method is called.
        /// </summary>
        public override DLSResultEnum StartLogging()
        {
            DLSResultEnum result = DLSResultEnum.DLS_SUCCESS;
            DLSLogging.Trace("Executing NASQueue.Startlogging() : Logging State = " + m_loggingstate.ToString());

            try
            {
                // Errors from either branch are wrapped in DLSError, so the DLS_ERROR assignment
                // in the catch is never returned.
                if (loggingState.StartLogging == m_loggingstate)
                {
                    DLSLogging.Trace("NASQueue.StartLogging(Subscriber) : Subscriber = " + m_NASSubscriber);
                    StartLogging(m_NASSubscriber);
                    DLSMain.InstrumentAPITrace("Start Logging successful for Subscriber : " + m_NASSubscriber);
                }
                else
                {
                    DLSLogging.Trace("NASQueue.StopLogging(Subscriber) : Subscriber = " + m_NASSubscriber);
                    StopLogging(m_NASSubscriber);
                    DLSMain.InstrumentAPITrace("Stop Logging successful for Subscriber : " + m_NASSubscriber);
                }
            }
            catch (Exception err )
            {
                result = DLSResultEnum.DLS_ERROR;
                throw new DLSError("Error Occured during NASQueue.Startlogging() : ", err);
            }

            return result;
        }

        /// <summary>
        /// Does nothing. Stopping happens through StartLogging() with LoggingState set to
        /// StopLogging.
        /// </summary>
        public override DLSResultEnum StopLogging()
        {
            return DLSResultEnum.DLS_SUCCESS;
        }

        #endregion

        #region Implementation of IQueryStep

        /// <summary>
        /// Read-only in the property grid. It reflects m_logicalchannel, which no search uses.
        /// </summary>
        [Category("Query Read Only Parameters")]
        [Browsable(true)]
        [ReadOnly(true)]
        public NASQueue.LogicalChannel RRC_LogicalChannel
        {
            get 
            {
                return m_logicalchannel;
            }
            set 
            {
                m_logicalchannel = value;
            }
        }

        /// <summary>
        /// Setting the discriminator resets the message type to Any. Set the discriminator first
        /// and the per-protocol message type second, or the type is lost.
        /// </summary>
        [Category("Query Mandatory Parameters")]
        [Browsable(true)]
        public ProtocolDiscriminator Protocol_Discriminator
        {
            get 
            {
                return m_protocolDisc;
            }
            set 
            {
                m_protocolDisc = value;
                m_messageType = -1;
            }
        }

        

        /// <summary>
        /// The setter only takes effect while the discriminator is CC, and the getter returns Any
        /// otherwise. Example: with the discriminator on MM, setting NAS_CC_SETUP leaves
        /// m_messageType at -1.
        /// </summary>
        [Category("Query Optional Parameters")]
        [Browsable(true)]
        [ReadOnly(false)]
        public NASCCMessages NAS_CCMessageType
        {
            get 
            {
                if(m_protocolDisc == ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_CC)
                    return (NASCCMessages)m_messageType;
                return NASCCMessages.NAS_CC_MsgType_Any;
            }
            set 
            {
                if(m_protocolDisc == ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_CC)
                    m_messageType = (int)value;
            }
        }

        /// <summary>
        /// Works only while the discriminator is GMM. Because all five properties share
        /// m_messageType, switching discriminators reinterprets nothing; the Protocol_Discriminator
        /// setter resets the type instead.
        /// </summary>
        [Browsable(true)]
        [Category("Query Optional Parameters")]
        public NASGMMMessages NAS_GMMMessageType
        {
            get 
            {
                if(m_protocolDisc == ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_GMM)
                    return (NASGMMMessages)m_messageType;
                return NASGMMMessages.NAS_GMM_MsgType_Any;
            }
            set 
            {
                if(m_protocolDisc == ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_GMM)
                    m_messageType = (int)value;
            }
        }

        /// <summary>
        /// Guarded by the SM discriminator, not GMM. Values 0x41 to 0x5c are stored unchanged.
        /// </summary>
        [Category("Query Optional Parameters")]
        [Browsable(true)]
        public NASGPRSSMMessages NAS_GPRSMessageType
        {
            get 
            {
                if(m_protocolDisc == ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_SM)
                    return (NASGPRSSMMessages)m_messageType;
                return NASGPRSSMMessages.NAS_GPRS_MsgType_Any;
            }
            set 
            {
                if(m_protocolDisc == ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_SM)
                    m_messageType = (int)value;
            }
        }

        /// <summary>
        /// Works only while the discriminator is MM. The value is stored as the same int that the
        /// CC and GMM properties use.
        /// </summary>
        [Category("Query Optional Parameters")]
        [Browsable(true)]
        [ReadOnly(false)]
        public NASMMMessages NAS_MMessageType
        {
            get 
            {
                if(m_protocolDisc == ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_MM)
                    return (NASMMMessages)m_messageType;
                return NASMMMessages.NAS_MM_MsgType_Any;            
            }
            set 
            {
                if(m_protocolDisc == ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_MM)
                    m_messageType = (int)value;
            }
        }

        /// <summary>
        /// Works only while the discriminator is SMS; otherwise the setter ignores the value and
        /// the getter returns NAS_SMS_Any.
        /// </summary>
        [Category("Query Optional Parameters")]
        [Browsable(true)]
        [ReadOnly(false)]
        public NASSMSMessages NAS_SMSMessageType
        {
            get 
            {
                if(m_protocolDisc == ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_SMS)
                    return (NASSMSMessages)m_messageType;
                return NASSMSMessages.NAS_SMS_Any; 
            }
            set 
            {
                if(m_protocolDisc == ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_SMS)
                    m_messageType = (int)value;

            }
        }

        #endregion

        /// <summary>
        /// Name used by Query and StartLogging(). Changing it after StartLogging means a later stop
        /// or search targets a different subscriber than the one started.
        /// </summary>
        [Category("Common Parameters")]
        [Browsable(true)]
        public string Subscriber
        {
            get
            {
                return this.m_NASSubscriber;
            }
            set
            {
                this.m_NASSubscriber = value;
            }
        }

        #region RRC query
        /// <summary>
        /// Setting it also resets the location filters. Tech_2G sets NodeB_1 and Cell_0, and
        /// Tech_3G sets NodeB_Any and Cell_Any. Any other numeric value leaves them unchanged.
        /// </summary>
        [Browsable(true)]
        [Category("Query Optional Parameters")]
        public RANType RadioAccessTechnology
        {
            get 
            {
                return m_RNCId;
            }
            set 
            {
                m_RNCId = value;
                if(m_RNCId== RANType.Tech_2G)
                {
                    m_NodeBId = NodeBIdEnum.NodeB_1;
                    m_CellId = CellIdEnum.Cell_0;
                }
                if(m_RNCId== RANType.Tech_3G)
                {
                    m_NodeBId = NodeBIdEnum.NodeB_Any;
                    m_CellId = CellIdEnum.Cell_Any;
                }
            }
        }

        /// <summary>
        /// No setter. It changes only through RadioAccessTechnology or a successful Query.
        /// </summary>
        [Category("Query Read Only Parameters")]
        [Browsable(true)]
        [ReadOnly(true)]
        public NodeBIdEnum NodeBId
        {
            get
            {
                return m_NodeBId;
            }
        }

        [Category("Query Read Only Parameters")]
        [Browsable(true)]
        [ReadOnly(true)]
        public CellIdEnum CellId
        {
            get
            {
                return m_CellId;
            }
        }
        /// <summary>
        /// Frame number of the last message Query found; 0 until then.
        /// </summary>
        [Category("Query Read Only Parameters")]
        [Browsable(true)]
        [ReadOnly(true)]
        public int FrameNumber
        {
            get
            {
                return m_framenumber;
            }
        }

        /// <summary>
        /// Bearer id of the last hit; 0 until then.
        /// </summary>
        [Category("Query Read Only Parameters")]
        [Browsable(true)]
        [ReadOnly(true)]
        public int SignallingRadioBearerID
        {
            get
            {
                return m_srbID;
            }
        }

        

        /// <summary>
        /// Hidden from the grid. The date part is always DateTime's default, and only the time of
        /// day comes from the message.
        /// </summary>
        [Category("Query Read Only Parameters")]
        [Browsable(false)]
        [ReadOnly(true)]
        public DateTime TimeStamp
        {
            get
            {
                return m_datetime;
            }
        }

        /// <summary>
        /// Unpadded H:M:S:ms text of the last hit, or "00:00:00:000" after InitializeVars.
        /// </summary>
        [Category("Query Read Only Parameters")]
        [Browsable(true)]
        [ReadOnly(true)]
        public string TimeStampAsString
        {
            get
            {
                return m_timestamp;
            }
        }

        /// <summary>
        /// True after a failed or thrown Query, false after a hit.
        /// </summary>
        [Category("Query Read Only Parameters")]
        [Browsable(true)]
        [ReadOnly(true)]
        [Description("Indicates the outcome of the query after query is completed.")]
        public bool Error
        {
            get
            {
                return m_error;
            }
        }
        #endregion

        /// <summary>
        /// Read by StartLogging() to decide whether to start or stop the subscriber.
        /// </summary>
        [Category("Logging Parameters")]
        [Browsable(true)]
        public loggingState LoggingState
        {
            get
            {
                return m_loggingstate;
            }
            set
            {
                m_loggingstate = value ;
            }
        }

        #region Internal Methods

        /// <summary>
        /// Search with direction and a scan mode. It reaches the second inner overload, where -1 is
        /// a wildcard for type, RNC, NodeB and cell, direction must match exactly, and SearchIndex
        /// matters only for FindNext. Misses leave retVal holding the filters, so check
        /// messageindex.
        /// </summary>
        public NASSignalingEvent FindMessage(
            string Subscriber, 
            int MessageType, 
            ProtocolDiscriminator protocolDiscriminator, 
            int RNCID, 
            int NodebID, 
            int CellId, 
            out int messageindex, 
            SearchCriterionEnum SearchCriterion, 
            int SearchIndex, 
            MessageDirection dir)
        {
            NASSignalingEvent retVal = new NASSignalingEvent();
            retVal.messageType = MessageType;
            retVal.nodeBId = NodebID;
            retVal.cellId = CellId;
            retVal.rncId = RNCID;
            retVal.messageDirection = dir;            
            retVal.protocolDiscriminator = protocolDiscriminator;

            try
            {
                m_NASSignalingProtocolEventQueue.FindMessage(
                    ref retVal.messageTimeHour, 
                    ref retVal.messageTimeMinute, 
                    ref retVal.messageTimeSecond, 
                    ref retVal.messageTimeMillisecond, 
                    ref retVal.frameNumber, 
                    ref retVal.messageType, 
                    ref retVal.messageDirection, 
                    ref retVal.protocolDiscriminator, 
                    ref retVal.logicalChannel, 
                    ref retVal.nodeBId,  
                    ref retVal.rncId, 
                    ref retVal.cellId, 
                    ref retVal.srbId, 
                    ref retVal.messageLength, 
                    ref retVal.messageData,
                    out messageindex, 
                    Subscriber, SearchCriterion, SearchIndex);

                DLSMain.InstrumentAPITrace("Find message : NASSubscriber =" + m_NASSubscriber + ", Message Type =" + retVal.messageType + ", logical channel =" + retVal.logicalChannel.ToString() + ", NodeBID = " + retVal.nodeBId.ToString() + ", CellID = " + retVal.cellId.ToString());
                return retVal;
            }
            catch (Exception err)
            {
                throw new DLSException(err);
            }
        }

        /// <summary>
        /// Passes through to the queue. A null or empty messageData makes the decoder reuse the
        /// last message converted by an earlier call.
        /// </summary>
        public bool GetIEByPath(ref string value, string path, byte[] messageData, bool UseAbsolutePath, int Occurrence, ref string valueHEX)
        {
            return m_NASSignalingProtocolEventQueue.GetIEByPath(ref value, path, messageData, UseAbsolutePath, Occurrence, ref valueHEX);
        }

        #endregion

        #region Code for DLL import and OTA decoder
        /// <summary>
        /// Per-queue decoder state. Only lastMessage is read or written in this class.
        /// </summary>
        private struct OTAData
        {
            public int lastMessageType;
            public string lastMessage;
            public int messageToWait;
        }

        /// <summary>
        /// Event queue that receives NAS events from the interop event source and searches them for
        /// the outer class.
        /// </summary>
        private class NASSignalingProtocolEventQueue : EventQueue
        {
            /// <summary>
            /// Used as the event id in Enable and Disable, and also as the initial capacity of the
            /// two decode StringBuilders.
            /// </summary>
            private const int WCDMANE_INST_NAS_PROTOCOL_INFO = 128;

            /// <summary>
            /// A struct field, so lastMessage persists on this queue between GetIEByPath calls.
            /// </summary>
            private OTAData OTAdatabase;            

            /// <summary>
            /// Typed as object and cast back with 'as' at each use; it is null while no subscriber
            /// is registered.
            /// </summary>
            private Object m_WCDMANEInst = null;

            private DLSMain m_DLSRef = null;

            /// <summary>
            /// Exposes the base method as a property so the start and stop paths can test it
            /// directly.
            /// </summary>
            public int SubscriberCount
            {
                get 
                {
                    return base.SubscriberCount();
                }
            }

            public NASSignalingProtocolEventQueue(DLSMain DLSRef)
            {
                m_DLSRef = DLSRef;
            }

            /// <summary>
            /// Connects to the UTS protocol event source and takes its messages; Enable then
            /// switches their reporting on.
            /// </summary>
            public void SubscribeToEvents()
            {
                // Creates a new source and attaches the handler. StartLogging calls this only when
                // the subscriber count is 0.
                WCDMANEInst inst = new WCDMANEInst();
                inst.WCDMANENASSignalingProtocolEvent += wcdmaNEInst_WCDMANENASSignalingProtocolEvent;
                m_WCDMANEInst = inst;
            }

            /// <summary>
            /// Lets go of the UTS protocol event source (after Disable switched the reporting off).
            /// </summary>
            public void UnsubscribeToEvents()
            {
                // The 'as' cast yields null when no source exists, so calling this twice is
                // harmless.
                WCDMANEInst inst = m_WCDMANEInst as WCDMANEInst;
                if (inst != null)
                    inst.WCDMANENASSignalingProtocolEvent -= wcdmaNEInst_WCDMANENASSignalingProtocolEvent;
                m_WCDMANEInst = null;
            }

            ~NASSignalingProtocolEventQueue()
            {
                // Releases the source only if one is held and subscribers remain. Runs on the
                // finalizer thread, before the base Cleanup.
                if (m_WCDMANEInst != null && SubscriberCount > 0)
                    UnsubscribeToEvents();

                Cleanup();
            }

            /// <summary>
            /// Unpacks one event into a queue record. The timestamp supplies the time of day, and
            /// the object array supplies the rest by position.
            /// </summary>
            private void wcdmaNEInst_WCDMANENASSignalingProtocolEvent(DateTime TimeStamp, object NasData)
            {
                try
                {
                    NASSignalingProtocolEventQueueData data = new NASSignalingProtocolEventQueueData();

                    data.messageTimeHour = TimeStamp.Hour;
                    data.messageTimeMinute = TimeStamp.Minute;
                    data.messageTimeSecond = TimeStamp.Second;
                    data.messageTimeMillisecond = TimeStamp.Millisecond;
                    // Reads array elements 1 to 11; element 0 is not read. Each element is unboxed
                    // as short, so an element boxed as another type throws, and the empty catch
                    // then drops the event without enqueuing it.
                    data.messageType = (short)((object[])NasData).GetValue(1);
                    data.messageDirection = (MessageDirection)(short)((object[])NasData).GetValue(2);
                    data.rncId = (short)((object[])NasData).GetValue(3);
                    data.nodeBId = (short)((object[])NasData).GetValue(4);
                    data.cellId = (short)((object[])NasData).GetValue(5);
                    data.srbId = (short)((object[])NasData).GetValue(6);
                    data.protocolDiscriminator = (ProtocolDiscriminator)(short)((object[])NasData).GetValue(7);
                    data.logicalChannel = (LogicalChannel)(short)((object[])NasData).GetValue(8);
                    data.frameNumber = (short)((object[])NasData).GetValue(9);
                    // Length comes from element 10, separately from the byte array's own length.
                    int tempMessageLength = (short)((object[])NasData).GetValue(10);
                    data.messageLength = tempMessageLength;
                    byte[] messageData = (byte[])((object[])NasData).GetValue(11);
                    // The clone gives the queued record its own buffer, separate from the array
                    // the event source passed in.
                    data.messageData = (byte[])messageData.Clone();

                    DLSLogging.Trace("Received NAS signaling event in NAS Queue");
                    DLSLogging.Trace("Protocol Disc., Message Type = ", data.protocolDiscriminator, data.messageType);
                    this.Enqueue(data);
                }
                catch
                {
                }
            }

            internal bool GetIEByPath(
                ref string value,
                string path,
                byte[] messageData,
                bool UseAbsolutePath,
                int Occurrence,
                ref string valueHEX)
            {
                // Converts only when bytes are present. Null or empty input keeps the previous
                // lastMessage, so the decode runs on the last message converted.
                if (messageData != null && messageData.Length != 0)
                {
                    OTAdatabase.lastMessage = System.Text.Encoding.ASCII.GetString(messageData, 0, messageData.Length);
                    // lastMessage is rebuilt from empty as two uppercase hex digits per byte.
                    // Example: {0x05, 0x41, 0x0A} becomes "05410A".
                    OTAdatabase.lastMessage = "";

                    for (int i = 0; i < messageData.Length; i++)
                        OTAdatabase.lastMessage += messageData[i].ToString("X2");
                }

                return GetIEByPath(ref value, path, UseAbsolutePath, Occurrence, ref valueHEX);
            }


            internal bool GetIEByPath(
                ref string value,
                string path,
                bool UseAbsolutePath,
                int Occurrence,
                ref string valueHEX)
            {
                // lastMessage stays null until a call passes non-empty message bytes; until then
                // every decode returns false.
                if ((object)OTAdatabase.lastMessage == null)
                {
                    DLSLogging.Trace("[NASSignalingProtocolEventQueue] GetIEByPath: lastMessage not initialized, exit ...");
                    return false;
                }

                bool error = false;

                DLSLogging.Trace("Decoding NAS message = " + OTAdatabase.lastMessage);
                // Both builders start with a capacity of 128 characters for the decoder to fill.
                System.Text.StringBuilder stringvalue = new System.Text.StringBuilder(WCDMANE_INST_NAS_PROTOCOL_INFO);
                System.Text.StringBuilder stringvalueHEX = new System.Text.StringBuilder(WCDMANE_INST_NAS_PROTOCOL_INFO);

                // UseAbsolutePath takes the absolute-path entry point, which has no Occurrence;
                // otherwise the search entry point is used. A return of 0 means success.
                if ((UseAbsolutePath ? DevelopmentLibraryServices.SS.UMTS.NAS.NASQueue.OTA_GetInformationElement(OTAdatabase.lastMessage, path, stringvalue, stringvalueHEX)
                                     : DevelopmentLibraryServices.SS.UMTS.NAS.NASQueue.OTA_GetInformationElementviaSearch(OTAdatabase.lastMessage, path, Occurrence, stringvalue, stringvalueHEX)) == 0)    // No error
                {
                    // Written to System.Diagnostics trace listeners, not to DLSLogging.
                    Trace.WriteLine("Miroria.LTE.OTA.MessageListener: value = " + stringvalue.ToString());
                    Trace.WriteLine("Miroria.LTE.OTA.MessageListener: value (HEX) = " + stringvalueHEX.ToString());
                    value = stringvalue.ToString();
                    valueHEX = stringvalueHEX.ToString();
                    return true;
                }
                else
                {
                    // On failure, value and valueHEX keep whatever the caller passed in.
                    Trace.WriteLine("Miroria.LTE.OTA.MessageListener: Error in decode of InformationElement");
                    return false;
                }
            }


            /// <summary>
            /// Registers the subscriber if it is new. Reporting is switched on only when the count
            /// is exactly 1.
            /// </summary>
            public override void Enable(string Subscriber)
            {
                if (!this.SubscriberExists(Subscriber))
                {
                    DLSLogging.Trace("Enabling Queue subscriber");
                    base.Enable(Subscriber);
                }

                // Example: the first subscriber brings the count to 1 and reporting is switched
                // on. A second subscriber brings it to 2 and nothing is sent. Re-enabling a sole
                // existing subscriber sends the calls again.
                if (SubscriberCount == 1)
                {
                    DLSLogging.Trace("Base Subscriber count is 1");

                    // Turn on event collection for this instance                
                    try
                    {
                        // Without a source, for example if SubscribeToEvents was skipped, nothing
                        // is switched on. Failures in the interop calls are swallowed by the empty
                        // catch.
                        if (null != m_WCDMANEInst)
                        {
                            // Turn on all logging
                            (m_WCDMANEInst as Miroria.Interop.UTSInterface.WCDMANEInst).set_WCDMANELogMaskParameter(Miroria.Interop.UTSInterface.EWCDMANE_INST_LOG_MASK_PARAMETER_TYPE.WCDMANE_LOG_MASK_PARAMETER_TYPE_ALL, 3);

                            // Enable logging for raw messages
                            (m_WCDMANEInst as Miroria.Interop.UTSInterface.WCDMANEInst).EnableWCDMANEInstEvent(0, WCDMANE_INST_NAS_PROTOCOL_INFO);
                            DLSLogging.Trace("Enabling Collection for WCDMANE_INST_NAS_PROTOCOL_INFO");

                        }
                    }
                    catch
                    {
                    }
                }
            }

            /// <summary>
            /// Removes the subscriber. Once the count is 0, reporting is switched off.
            /// </summary>
            public override void Disable(string Subscriber)
            {
                base.Disable(Subscriber);

                if (SubscriberCount == 0)
                {
                    // Turn off event collection for this instance
                    try
                    {
                        // Same call as in Enable with the two arguments swapped. Errors are
                        // swallowed.
                        if (null != m_WCDMANEInst)
                            (m_WCDMANEInst as Miroria.Interop.UTSInterface.WCDMANEInst).EnableWCDMANEInstEvent(WCDMANE_INST_NAS_PROTOCOL_INFO, 0);
                    }
                    catch
                    {
                    }
                }
            }


            /// <summary>
            /// Pass-through kept so the outer class calls one type for every queue operation.
            /// </summary>
            public override void StartLogging(string Subscriber)
            {
                base.StartLogging(Subscriber);
            }

            public override void StopLogging(string Subscriber)
            {
                base.StopLogging(Subscriber);
            }

            
            /// <summary>
            /// Returns the base count for Subscriber; the -1 initial value is always replaced.
            /// </summary>
            public override int Count(string Subscriber)
            {
                int count = -1;
                count = base.Count(Subscriber);                
                return count;
            }

            public override void ClearQueueForAllSubscribers()
            {
                base.ClearQueueForAllSubscribers();
            }

            public override void Clear(string Subscriber)
            {
                base.Clear(Subscriber);
            }

            /// <summary>
            /// Copies the dequeued record field by field into the caller's ref variables.
            /// </summary>
            public void Dequeue(
                ref int messageTimeHour, 
                ref int messageTimeMinute, 
                ref int messageTimeSecond, 
                ref int messageTimeMillisecond, 
                ref int messageType, 
                ref MessageDirection messageDirection, 
                ref int rncId, 
                ref int nodeBId, ref int cellId, 
                ref int srbId, 
                ref ProtocolDiscriminator protocolDiscriminator, 
                ref LogicalChannel logicalChannel, 
                ref int frameNumber, 
                ref int messageLength, 
                ref byte[] messageData, 
                string Subscriber)
            {
                NASSignalingProtocolEventQueueData ret = new NASSignalingProtocolEventQueueData();
                ret = (NASSignalingProtocolEventQueueData)base.Dequeue(Subscriber);
                messageTimeHour = ret.messageTimeHour;
                messageTimeMinute = ret.messageTimeMinute;
                messageTimeSecond = ret.messageTimeSecond;
                messageTimeMillisecond = ret.messageTimeMillisecond;
                messageType = ret.messageType;
                messageDirection = ret.messageDirection;
                rncId = ret.rncId;
                nodeBId = ret.nodeBId;
                cellId = ret.cellId;
                srbId = ret.srbId;
                protocolDiscriminator = ret.protocolDiscriminator;
                logicalChannel = ret.logicalChannel;
                frameNumber = ret.frameNumber;
                messageLength = ret.messageLength;
                // Hands out the record's byte array itself, not a copy.
                messageData = ret.messageData;
            }

            public void Peek(
                ref int messageTimeHour, 
                ref int messageTimeMinute, 
                ref int messageTimeSecond, 
                ref int messageTimeMillisecond, 
                ref int messageType, 
                ref MessageDirection messageDirection, 
                ref int rncId, 
                ref int nodeBId, 
                ref int cellId, 
                ref int srbId, 
                ref ProtocolDiscriminator protocolDiscriminator, 
                ref LogicalChannel logicalChannel, 
                ref int frameNumber, 
                ref int messageLength, 
                ref byte[] messageData, 
                string Subscriber)
            {
                // Peek counterpart of Dequeue; the base Peek leaves the record in place.
                NASSignalingProtocolEventQueueData ret = new NASSignalingProtocolEventQueueData();


                ret = (NASSignalingProtocolEventQueueData)base.Peek(Subscriber);
                
                messageTimeHour = ret.messageTimeHour;
                messageTimeMinute = ret.messageTimeMinute;
                messageTimeSecond = ret.messageTimeSecond;
                messageTimeMillisecond = ret.messageTimeMillisecond;
                messageType = ret.messageType;
                messageDirection = ret.messageDirection;
                rncId = ret.rncId;
                nodeBId = ret.nodeBId;
                cellId = ret.cellId;
                srbId = ret.srbId;
                protocolDiscriminator = ret.protocolDiscriminator;
                logicalChannel = ret.logicalChannel;
                frameNumber = ret.frameNumber;
                messageLength = ret.messageLength;
                messageData = ret.messageData;
            }

            /// <summary>
            /// Search used by Query. Type and discriminator can be wildcards, but NodeB, RNC and
            /// cell must be equal, and direction is not tested. The first match from the front
            /// wins.
            /// </summary>
            public void FindMessage(
                ref int messageTimeHour, 
                ref int messageTimeMinute, 
                ref int messageTimeSecond, 
                ref int messageTimeMillisecond, 
                ref int frameNumber, 
                ref int messageType, 
                ref MessageDirection messageDirection, 
                ref ProtocolDiscriminator protocolDiscriminator, 
                ref LogicalChannel logicalChannel, 
                ref int NodeBId, 
                ref int RNCId, 
                ref int cellId, 
                ref int srbId, 
                ref int messageLength, 
                ref byte[] messageData, 
                out int messageindex,
                string Subscriber
                )
            {
                //Assume initially that message Type can match any value
                bool ignoreNodeBIDCondition = true, ignoreCellIdCondition = true, 
                     ignoreMessageTypeCondition = true,
                     ignoreProtocolDiscCondition = true,
                     ignoreRNCIDCondition = true;

                // Stays -1 unless the loop finds a match.
                messageindex = -1;

                // Locks on the static object, so searches in every instance of this class run one
                // at a time.
                lock (messagelookup)
                {
                    // Checks run in this order, and each throws a plain Exception that the outer
                    // methods wrap. An empty queue is an error here, not a miss.
                    if (Subscriber == "" || Subscriber == null)
                    {
                        throw new Exception("Subscriber string cannot be empty.");
                    }
                    else if (!this.SubscriberExists(Subscriber))
                    {
                        throw new Exception("Subscriber does not exist : " + Subscriber);
                    }
                    else if (this.Count(Subscriber) == 0)
                    {
                        throw new Exception("Queue is empty.");
                    }

                    // Copy Data into local array
                    object[] arrayToSearch = null;
                    // The reported messageindex is a position in this array.
                    this.CopyToArray(Subscriber, out arrayToSearch);

                    // -1 is the wildcard for message type.
                    if (messageType == -1)
                        ignoreMessageTypeCondition = true;
                    else
                        ignoreMessageTypeCondition = false;

                    // Any (-1) is the wildcard for the discriminator.
                    if (protocolDiscriminator == ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_Any)
                        ignoreProtocolDiscCondition = true;
                    else
                        ignoreProtocolDiscCondition = false;

                    DLSLogging.Trace("Ignore_Messagetype = " + ignoreMessageTypeCondition + " Ignore_RNCID =" + ignoreRNCIDCondition + ", Ignore_NodeB = " + ignoreNodeBIDCondition + ", Ignore_CellId = " + ignoreCellIdCondition + ", Ignore_Protocol_Disc = " + ignoreProtocolDiscCondition);

                    NASSignalingProtocolEventQueueData q = new NASSignalingProtocolEventQueueData();
                    int i;
                    for (i = 0; i < arrayToSearch.GetLength(0); i++)
                    {
                        q = (NASSignalingProtocolEventQueueData)arrayToSearch[i];

                        // Example: type -1, discriminator CC (3), and location 3, 1, 0 match the
                        // first record with discriminator 3, rncId 3, nodeBId 1 and cellId 0,
                        // whatever its type.
                        if ((q.messageType == messageType || ignoreMessageTypeCondition)
                            && (q.protocolDiscriminator == protocolDiscriminator || ignoreProtocolDiscCondition)
                            && (q.nodeBId == NodeBId && q.cellId == cellId && q.rncId == RNCId))
                        {
                            messageTimeHour = q.messageTimeHour;
                            messageTimeMinute = q.messageTimeMinute;
                            messageTimeSecond = q.messageTimeSecond;
                            messageTimeMillisecond = q.messageTimeMillisecond;
                            frameNumber = q.frameNumber;
                            // protocolDiscriminator and messageLength are not written back, so
                            // they keep the caller's values.
                            messageType = q.messageType;
                            messageDirection = q.messageDirection;
                            logicalChannel = q.logicalChannel;
                            NodeBId = q.nodeBId;
                            RNCId = q.rncId;
                            cellId = q.cellId;
                            srbId = q.srbId;
                            messageData = q.messageData;
                            messageindex = i;
                            // The break keeps the earliest match.
                            break;

                        }
                        DLSLogging.Trace("MESSAGE FROM QUEUE : messagetype =" + q.messageType +", Protocol Disc = " + q.protocolDiscriminator + ", logicalChannel = " + q.logicalChannel + ", m_RNCId = " + q.rncId + ", m_NodeBID = " + q.nodeBId + ", m_CellID = " + q.cellId + ", time = " + q.messageTimeHour + ":" + q.messageTimeMinute + ":" + q.messageTimeSecond + ":" + q.messageTimeSecond + ":" + q.messageTimeMillisecond + ", framenumber = " + q.frameNumber + ",srb id = " + q.srbId + ", Message direction =" + q.messageDirection);
                    }
                    // Only a loop that ran to the end leaves i equal to the length; after a break,
                    // messageindex is already set.
                    if (i == arrayToSearch.GetLength(0)) // No message found
                        messageindex = -1;
                }
            }

            /// <summary>
            /// Search used by the ten-argument FindMessage. Here -1 is a wildcard for type, RNC,
            /// NodeB and cell, and direction must match exactly.
            /// </summary>
            public void FindMessage(
                ref int messageTimeHour, 
                ref int messageTimeMinute, 
                ref int messageTimeSecond, 
                ref int messageTimeMillisecond, 
                ref int frameNumber,
                ref int messageType, 
                ref MessageDirection messageDirection, 
                ref ProtocolDiscriminator protocolDiscriminator, 
                ref LogicalChannel logicalChannel,
                ref int NodeBId, 
                ref int RNCId, 
                ref int cellId, 
                ref int srbId, 
                ref int messageLength, 
                ref byte[] messageData, 
                out int messageindex, 
                string Subscriber, 
                SearchCriterionEnum SearchCriterion, 
                int StartFromIndex)
            {

                //Assume initially that message Type can match any value
                bool ignoreNodeBIDCondition = true, ignoreCellIdCondition = true, 
                    ignoreMessageTypeCondition = true,
                     ignoreProtocolDiscCondition = true,
                     ignoreRNCIDCondition = true;

                messageindex = -1;

                lock (messagelookup)
                {
                    if (Subscriber == "" || Subscriber == null)
                    {
                        throw new Exception("Subscriber string cannot be empty.");
                    }
                    else if (!this.SubscriberExists(Subscriber))
                    {
                        throw new Exception("Subscriber does not exist : " + Subscriber);
                    }
                    else if (this.Count(Subscriber) == 0)
                    {
                        throw new Exception("Queue is empty.");
                    }

                    // Copy Data into local array
                    object[] arrayToSearch = null;
                    this.CopyToArray(Subscriber, out arrayToSearch);

                    // Each of these checks makes -1 a wildcard for one field.
                    if (messageType == -1)
                        ignoreMessageTypeCondition = true;
                    else
                        ignoreMessageTypeCondition = false;

                    if (RNCId == -1)
                        ignoreRNCIDCondition = true;
                    else
                        ignoreRNCIDCondition = false;

                    if (NodeBId == -1)
                        ignoreNodeBIDCondition = true;
                    else
                        ignoreNodeBIDCondition = false;

                    if (cellId == -1)
                        ignoreCellIdCondition = true;
                    else
                        ignoreCellIdCondition = false;

                    if (protocolDiscriminator == ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_Any)
                        ignoreProtocolDiscCondition = true;
                    else
                        ignoreProtocolDiscCondition = false;

                    DLSLogging.Trace("Ignore_Messagetype = " + ignoreMessageTypeCondition + " Ignore_RNCID =" + ignoreRNCIDCondition + ", Ignore_NodeB = " + ignoreNodeBIDCondition + ", Ignore_CellId = " + ignoreCellIdCondition + ", Ignore_Protocol_Disc = " + ignoreProtocolDiscCondition);

                    // Starting at the length means that when no scan runs (UseCurrent), the
                    // not-found check below fires.
                    int i = arrayToSearch.GetLength(0);

                    NASSignalingProtocolEventQueueData q = new NASSignalingProtocolEventQueueData();

                    // FindFirst scans from the front; FindNext starts at StartFromIndex.
                    if (SearchCriterion == SearchCriterionEnum.FindFirst || SearchCriterion == SearchCriterionEnum.FindNext)
                    {
                        DLSLogging.Trace("FindMessage:FindFirst|FindNext :");
                        // FindNext includes the entry at StartFromIndex, so pass the previous
                        // hit's index plus one to move on. Example: with a hit at 4, FindNext from
                        // 4 returns 4 again, and from 5 it searches 5 onward. A negative start
                        // index makes the array access throw.
                        for (i = (SearchCriterion == SearchCriterionEnum.FindNext) ? StartFromIndex : 0; i < arrayToSearch.GetLength(0); i++)
                        {
                            q = (NASSignalingProtocolEventQueueData)arrayToSearch[i];

                            // The last clause is equivalent to the RNC ids being equal or the RNC
                            // wildcard being set.
                            if ((q.messageDirection == messageDirection)
                            && (q.messageType == messageType || ignoreMessageTypeCondition)
                            && (q.protocolDiscriminator == protocolDiscriminator || ignoreProtocolDiscCondition)
                            && (q.nodeBId == NodeBId || ignoreNodeBIDCondition)
                            && (q.cellId == cellId || ignoreCellIdCondition)
                            && !(q.rncId != RNCId && !ignoreRNCIDCondition))
                            {
                                messageTimeHour = q.messageTimeHour;
                                messageTimeMinute = q.messageTimeMinute;
                                messageTimeSecond = q.messageTimeSecond;
                                messageTimeMillisecond = q.messageTimeMillisecond;
                                frameNumber = q.frameNumber;
                                messageType = q.messageType;
                                messageDirection = q.messageDirection;
                                logicalChannel = q.logicalChannel;
                                NodeBId = q.nodeBId;
                                RNCId = q.rncId;
                                cellId = q.cellId;
                                srbId = q.srbId;
                                messageData = q.messageData;
                                messageindex = i;
                                break;

                            }
                            DLSLogging.Trace("MESSAGE FROM QUEUE : messagetype =" + q.messageType + ", Protocol Disc = " + q.protocolDiscriminator + ", logicalChannel = " + q.logicalChannel + ", m_RNCId = " + q.rncId + ", m_NodeBID = " + q.nodeBId + ", m_CellID = " + q.cellId + ", time = " + q.messageTimeHour + ":" + q.messageTimeMinute + ":" + q.messageTimeSecond + ":" + q.messageTimeSecond + ":" + q.messageTimeMillisecond + ", framenumber = " + q.frameNumber + ",srb id = " + q.srbId + ", Message direction =" + q.messageDirection);
                        }

                    }

                    // Scans newest to oldest, so the latest matching entry wins.
                    if (SearchCriterion == SearchCriterionEnum.FindLast)
                    {
                        DLSLogging.Trace("FindMessage:FindLast :");
                        if (arrayToSearch.GetLength(0) <= 0)
                        {
                            messageindex = -1;
                            return;
                        }

                        // A miss ends the loop with i at -1, not the length, so the check below
                        // does not fire. messageindex is still -1 from the start.
                        for (i = arrayToSearch.GetLength(0) - 1; i >= 0; i--)
                        {
                            q = (NASSignalingProtocolEventQueueData)arrayToSearch[i];

                            if ((q.messageDirection == messageDirection)
                            && (q.messageType == messageType || ignoreMessageTypeCondition)
                            && (q.protocolDiscriminator == protocolDiscriminator || ignoreProtocolDiscCondition)
                            && (q.nodeBId == NodeBId || ignoreNodeBIDCondition)
                            && (q.cellId == cellId || ignoreCellIdCondition)
                            && !(q.rncId != RNCId && !ignoreRNCIDCondition))
                            {
                                messageTimeHour = q.messageTimeHour;
                                messageTimeMinute = q.messageTimeMinute;
                                messageTimeSecond = q.messageTimeSecond;
                                messageTimeMillisecond = q.messageTimeMillisecond;
                                frameNumber = q.frameNumber;
                                messageType = q.messageType;
                                messageDirection = q.messageDirection;
                                logicalChannel = q.logicalChannel;
                                NodeBId = q.nodeBId;
                                RNCId = q.rncId;
                                cellId = q.cellId;
                                srbId = q.srbId;
                                messageData = q.messageData;
                                messageindex = i;
                                break;

                            }
                            DLSLogging.Trace("MESSAGE FROM QUEUE : messagetype =" + q.messageType + ", Protocol Disc = " + q.protocolDiscriminator + ", logicalChannel = " + q.logicalChannel + ", m_RNCId = " + q.rncId + ", m_NodeBID = " + q.nodeBId + ", m_CellID = " + q.cellId + ", time = " + q.messageTimeHour + ":" + q.messageTimeMinute + ":" + q.messageTimeSecond + ":" + q.messageTimeSecond + ":" + q.messageTimeMillisecond + ", framenumber = " + q.frameNumber + ",srb id = " + q.srbId + ", Message direction =" + q.messageDirection);
                        }
                    }
                    // UseCurrent runs no scan and always reports not found.
                    if (SearchCriterion == SearchCriterionEnum.UseCurrent)
                    {
                        i = arrayToSearch.GetLength(0);
                    }

                    // Catches a forward scan that ran off the end and the UseCurrent case.
                    if (i == arrayToSearch.GetLength(0)) // No message found
                    {
                        DLSLogging.Trace("Message not found");
                        messageindex = -1;
                    }
                }
            }

        }
        #endregion

        #region Internal Events
        /// <summary>
        /// Static, so a single lock object is shared by every instance of the class.
        /// </summary>
        private static object messagelookup = new object();

        #endregion

    }
}
