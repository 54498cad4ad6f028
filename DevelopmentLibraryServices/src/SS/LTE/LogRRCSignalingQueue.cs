#region Using directives

using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Threading;
using System.Linq;
using System.IO;
using System.Xml.Linq;
using System.ComponentModel;

using System.Collections;
using System.Net.Sockets;
using Miroria.LTE.OTA;
using static DevelopmentLibraryServices.Instruments.CeAirAccess;



#endregion

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary> 
    /// Provides logging of eNodeB RRC Signalling protocol events and allows waiting for specified events.
    /// </summary>
    [Serializable(),
    ClassInterface(ClassInterfaceType.AutoDual)]
    public class LogRRCSignalingQueue : BaseLoggingStep, IQueryStep
    {
        #region User declarations

        /// <summary>
        /// Defines the RRC messages
        /// </summary>
        public enum RRCMessageTypes
        {
            /// <summary>
            /// Any
            /// </summary>
            eAAMessageType_Any = -1,
            /// <summary>
            /// LTERRC_CounterCheck
            /// </summary>
            eAAMessageType_LTERRC_CounterCheck = 1,
            /// <summary>
            /// LTERRC_CounterCheckResponse
            /// </summary>
            eAAMessageType_LTERRC_CounterCheckResponse = 2,
            /// <summary>
            /// LTERRC_CSFBParametersRequestCDMA2000
            /// </summary>
            eAAMessageType_LTERRC_CSFBParametersRequestCDMA2000 = 3,
            /// <summary>
            /// LTERRC_CSFBParametersResponseCDMA2000
            /// </summary>
            eAAMessageType_LTERRC_CSFBParametersResponseCDMA2000 = 4,
            /// <summary>
            /// LTERRC_DLInformationTransfer
            /// </summary>
            eAAMessageType_LTERRC_DLInformationTransfer = 5,
            /// <summary>
            /// LTERRC_HandoverFromEUTRAPreparationRequest
            /// </summary>
            eAAMessageType_LTERRC_HandoverFromEUTRAPreparationRequest = 6,
            /// <summary>
            /// LTERRC_MasterInformationBlock
            /// </summary>
            eAAMessageType_LTERRC_MasterInformationBlock = 7,
            /// <summary>
            /// LTERRC_MeasurementReport
            /// </summary>
            eAAMessageType_LTERRC_MeasurementReport = 8,
            /// <summary>
            /// LTERRC_MobilityFromEUTRACommand
            /// </summary>
            eAAMessageType_LTERRC_MobilityFromEUTRACommand = 9,
            /// <summary>
            /// LTERRC_Paging
            /// </summary>
            eAAMessageType_LTERRC_Paging = 10,
            /// <summary>
            /// LTERRC_RRCConnectionReconfiguration
            /// </summary>
            eAAMessageType_LTERRC_RRCConnectionReconfiguration = 11,
            /// <summary>
            /// LTERRC_RRCConnectionReconfigurationComplete
            /// </summary>
            eAAMessageType_LTERRC_RRCConnectionReconfigurationComplete = 12,
            /// <summary>
            /// LTERRC_RRCConnectionReestablishment
            /// </summary>
            eAAMessageType_LTERRC_RRCConnectionReestablishment = 13,
            /// <summary>
            /// LTERRC_RRCConnectionReestablishmentComplete
            /// </summary>
            eAAMessageType_LTERRC_RRCConnectionReestablishmentComplete = 14,
            /// <summary>
            /// LTERRC_RRCConnectionReestablishmentReject
            /// </summary>
            eAAMessageType_LTERRC_RRCConnectionReestablishmentReject = 15,
            /// <summary>
            /// LTERRC_RRCConnectionReestablishmentRequest
            /// </summary>
            eAAMessageType_LTERRC_RRCConnectionReestablishmentRequest = 16,
            /// <summary>
            /// LTERRC_RRCConnectionReject
            /// </summary>
            eAAMessageType_LTERRC_RRCConnectionReject = 17,
            /// <summary>
            /// LTERRC_RRCConnectionRelease
            /// </summary>
            eAAMessageType_LTERRC_RRCConnectionRelease = 18,
            /// <summary>
            /// LTERRC_RRCConnectionRequest
            /// </summary>
            eAAMessageType_LTERRC_RRCConnectionRequest = 19,
            /// <summary>
            /// LTERRC_RRCConnectionSetup
            /// </summary>
            eAAMessageType_LTERRC_RRCConnectionSetup = 20,
            /// <summary>
            /// LTERRC_RRCConnectionSetupComplete
            /// </summary>
            eAAMessageType_LTERRC_RRCConnectionSetupComplete = 21,
            /// <summary>
            /// LTERRC_SecurityModeCommand
            /// </summary>
            eAAMessageType_LTERRC_SecurityModeCommand = 22,
            /// <summary>
            /// LTERRC_SecurityModeComplete
            /// </summary>
            eAAMessageType_LTERRC_SecurityModeComplete = 23,
            /// <summary>
            /// LTERRC_SecurityModeFailure
            /// </summary>
            eAAMessageType_LTERRC_SecurityModeFailure = 24,
            /// <summary>
            /// LTERRC_SystemInformation
            /// </summary>
            eAAMessageType_LTERRC_SystemInformation = 25,
            /// <summary>
            /// LTERRC_SystemInformationBlockType1
            /// </summary>
            eAAMessageType_LTERRC_SystemInformationBlockType1 = 26,
            /// <summary>
            /// LTERRC_UECapabilityEnquiry
            /// </summary>
            eAAMessageType_LTERRC_UECapabilityEnquiry = 27,
            /// <summary>
            /// LTERRC_UECapabilityInformation
            /// </summary>
            eAAMessageType_LTERRC_UECapabilityInformation = 28,
            /// <summary>
            /// LTERRC_ULHandoverPreparationTransfer
            /// </summary>
            eAAMessageType_LTERRC_ULHandoverPreparationTransfer = 29,
            /// <summary>
            /// LTERRC_ULInformationTransfer
            /// </summary>
            eAAMessageType_LTERRC_ULInformationTransfer = 30
        }

        /// <summary>
        /// Defines the eNodeB ID values
        /// </summary>
        public enum eNodeBIDEnum
        {
            /// <summary>
            /// Any B
            /// </summary>
            eNodeB_Any = -1,
            /// <summary>
            /// eNodeB 1
            /// </summary>
            eNodeB_1 = 0,
            /// <summary>
            /// eNodeB 2
            /// </summary>
            eNodeB_2 = 1,
            /// <summary>
            /// eNodeB 3
            /// </summary>
            eNodeB_3 = 2,
            /// <summary>
            /// eNodeB 4
            /// </summary>
            eNodeB_4 = 3
        }

        /// <summary>
        /// Defines the logging states
        /// </summary>
        public enum loggingState
        {
            /// <summary>
            /// Start logging
            /// </summary>
            StartLogging = 0,
            /// <summary>
            /// Stop logging
            /// </summary>
            StopLogging = 1
        }

        /// <summary>
        /// Search criterion enumeration
        /// </summary>
        public enum SearchCriterionEnum
        {
            /// <summary>
            /// FindFirst
            /// </summary>
            FindFirst = 0,
            /// <summary>
            /// FindLast
            /// </summary>
            FindLast = 1,
            /// <summary>
            /// UseCurrent
            /// </summary>
            UseCurrent = 2,
            /// <summary>
            /// FindNext
            /// </summary>
            FindNext = 3
        }

        /// <summary>
        /// Defines the logical channels
        /// </summary>
        public enum LogicalChannel
        {
            /// <summary>
            /// ANY
            /// </summary>
            Log_CHAN_ANY = -1,
            /// <summary>
            /// LOG_CHAN_ULCCCH
            /// </summary>
            LOG_CHAN_ULCCCH = 1,
            /// <summary>
            /// LOG_CHAN_ULDCCH
            /// </summary>
            LOG_CHAN_ULDCCH = 2,
            /// <summary>
            /// LOG_CHAN_DLCCCH
            /// </summary>
            LOG_CHAN_DLCCCH = 3,
            /// <summary>
            /// LOG_CHAN_DLDCCH
            /// </summary>
            LOG_CHAN_DLDCCH = 4,
            /// <summary>
            /// LOG_CHAN_PCCH
            /// </summary>
            LOG_CHAN_PCCH = 5,
            /// <summary>
            /// LOG_CHAN_BCCH_DL_SCH
            /// </summary>
            LOG_CHAN_BCCH_DL_SCH = 6,
            /// <summary>
            /// LOG_CHAN_BCCH_BCH
            /// </summary>
            LOG_CHAN_BCCH_BCH = 7,
            /// <summary>
            /// LOG_CHAN_AACodeChannel_F_SYNC,
            /// </summary>
            LOG_CHAN_AACodeChannel_F_SYNC = 10,
            /// <summary>
            /// LOG_CHAN_AACodeChannel_F_PCH
            /// </summary>
            LOG_CHAN_AACodeChannel_F_PCH = 11, 
            /// <summary>
            /// LOG_CHAN_AACodeChannel_F_FCH
            /// </summary>
            LOG_CHAN_AACodeChannel_F_FCH = 12,
            /// <summary>
            /// LOG_CHAN_AACodeChannel_R_ACH
            /// </summary>
            LOG_CHAN_AACodeChannel_R_ACH = 13,
            /// <summary>
            /// LOG_CHAN_AACodeChannel_R_FCH
            /// </summary>
            LOG_CHAN_AACodeChannel_R_FCH = 14

        }

        /// <summary>
        /// Defines the message directions
        /// </summary>
        public enum MessageDirection
        {
            /// <summary>
            /// Uplink from the UE perspective
            /// </summary>
            DIRECTION_UPLINK = 1,    
            /// <summary>
            /// Downlink from the UE perspective
            /// </summary>
            DIRECTION_DOWNLINK = 2
        }

        /// <summary>
        /// Defines the transport channels
        /// </summary>
        public enum TransportChannel
        {
            /// <summary>
            /// TRCH_TYPE_BCH
            /// </summary>
            TRCH_TYPE_BCH = 1,
            /// <summary>
            /// TRCH_TYPE_PCH
            /// </summary>
            TRCH_TYPE_PCH = 2,
            /// <summary>
            /// TRCH_TYPE_FACH
            /// </summary>
            TRCH_TYPE_FACH = 3,
            /// <summary>
            /// TRCH_TYPE_FACH_PCH
            /// </summary>
            TRCH_TYPE_FACH_PCH = 4,
            /// <summary>
            /// TRCH_TYPE_RACH
            /// </summary>
            TRCH_TYPE_RACH = 5,
            /// <summary>
            /// TRCH_TYPE_DCH
            /// </summary>
            TRCH_TYPE_DCH = 6,
            /// <summary>
            /// TRCH_TYPE_DSCH
            /// </summary>
            TRCH_TYPE_DSCH = 7,
            /// <summary>
            /// TRCH_TYPE_CPCH
            /// </summary>
            TRCH_TYPE_CPCH = 8,
            /// <summary>
            /// TRCH_TYPE_HS_DSCH
            /// </summary>
            TRCH_TYPE_HS_DSCH = 9,
            /// <summary>
            /// TRCH_TYPE_E_DCH
            /// </summary>
            TRCH_TYPE_E_DCH = 10
        }

        /// <summary>
        /// Information about the log RRC signal message
        /// </summary>
        public struct RRCSignalingEvent
        {
            // High-level event data
            /// <summary>
            /// The message time hour

            /// </summary>
            public int messageTimeHour;
            /// <summary>
            /// The message time minute

            /// </summary>
            public int messageTimeMinute;
            /// <summary>
            /// The message time second

            /// </summary>
            public int messageTimeSecond;
            /// <summary>
            /// The message time millisecond

            /// </summary>
            public int messageTimeMillisecond;
            /// <summary>
            /// The frame number

            /// </summary>
            public int frameNumber;
            /// <summary>
            /// The message type

            /// </summary>
            public int messageType;
            /// <summary>
            /// The message direction
            /// </summary>
            public MessageDirection messageDirection;
            /// <summary>
            /// The transport channel
            /// </summary>
            public TransportChannel transportChannel;
            /// <summary>
            /// The logical channel
            /// </summary>
            public LogicalChannel logicalChannel;
            /// <summary>
            /// The eNodeB ID
            /// </summary>
            public int eNodeBId;
            /// <summary>
            /// The cell ID
            /// </summary>
            public int cellId;
            /// <summary>
            /// The radio bearer ID
            /// </summary>
            public int srbId;
            /// <summary>
            /// The message contents
            /// </summary>
            public byte[] messageData;
        }

        /// <summary>
        /// Defines the search criteria properties
        /// </summary>
        [Serializable()]
        public struct PropertiesMapToSubscriber
        {
            private LogicalChannel m_RRCLogicalChannel;
            private RRCMessageTypes m_RRCMessage;
            private eNodeBIDEnum m_eNodeBID;
            private string m_Subscriber;

            /// <summary>
            /// Identifying a subscriber ID
            /// </summary>
            /// <param name="value">The subscriber ID</param>
            public string Subscriber
            {
                get { return m_Subscriber; }
                set { m_Subscriber = value; }
            }

            /// <summary>
            /// Identify a logical channel
            /// </summary>
            /// <param name="value">The logical channel identifier</param>
            public LogicalChannel RRCLogicalChannel
            {
                get { return m_RRCLogicalChannel; }
                set { m_RRCLogicalChannel = value; }
            }

            /// <summary>
            /// The RRC messages types
            /// </summary>
            public RRCMessageTypes RRCMessage
            {
                get { return m_RRCMessage; }
                set { m_RRCMessage = value; }
            }

            /// <summary>
            /// An identifying number of an eNodeB
            /// </summary>
            public eNodeBIDEnum eNodeBID
            {
                get { return m_eNodeBID; }
                set { m_eNodeBID = value; }
            }
        }

        /// <summary>
        /// Queued RRC Signalling event data
        /// </summary>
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
            public int eNodeBId;
            public int cellId;
            public int srbId;
            public byte[] messageData;

            public RRCSignalingProtocolEventQueueData()
            {
            }
        }

        /// <summary>
        /// RRC Signalling protocol event queue for events specified by the PropertiesMapToSubscriberList
        /// </summary>
        private class RRCSignalingProtocolEventQueue : EventQueue
        {
            private LogRRCSignalingQueue.RRCSignalingProtocolEventQueue.LTEOTAEventHandler m_RRCOTAEvent;

            /// <summary>
            /// Fired every time an OTA event is received from the LTE messaging interface
            /// </summary>
            public event LogRRCSignalingQueue.RRCSignalingProtocolEventQueue.LTEOTAEventHandler RRCOTAEvent
            {
                // The accessor combines handlers by compare-and-swap on the backing delegate
                // instead of taking a lock. If another thread replaced the delegate between the
                // read and the swap, CompareExchange returns a different instance and the loop
                // retries with that newer list.
                add
                {
                    LogRRCSignalingQueue.RRCSignalingProtocolEventQueue.LTEOTAEventHandler a = m_RRCOTAEvent;
                    LogRRCSignalingQueue.RRCSignalingProtocolEventQueue.LTEOTAEventHandler b;
                    do
                    {
                        b = a;
                        LogRRCSignalingQueue.RRCSignalingProtocolEventQueue.LTEOTAEventHandler c = (LogRRCSignalingQueue.RRCSignalingProtocolEventQueue.LTEOTAEventHandler)(object)System.Delegate.Combine((System.Delegate)b, (System.Delegate)value);
                        a = System.Threading.Interlocked.CompareExchange<LogRRCSignalingQueue.RRCSignalingProtocolEventQueue.LTEOTAEventHandler>(ref m_RRCOTAEvent, c, b);
                    }
                    while (!((object)a == (object)b));
                }
                // This works the same way as add. Delegate.Remove builds a new list, and the swap
                // only succeeds if the list was not changed in the meantime.
                remove
                {
                    LogRRCSignalingQueue.RRCSignalingProtocolEventQueue.LTEOTAEventHandler a = m_RRCOTAEvent;
                    LogRRCSignalingQueue.RRCSignalingProtocolEventQueue.LTEOTAEventHandler b;
                    do
                    {
                        b = a;
                        LogRRCSignalingQueue.RRCSignalingProtocolEventQueue.LTEOTAEventHandler c = (LogRRCSignalingQueue.RRCSignalingProtocolEventQueue.LTEOTAEventHandler)(object)System.Delegate.Remove((System.Delegate)b, (System.Delegate)value);
                        a = System.Threading.Interlocked.CompareExchange<LogRRCSignalingQueue.RRCSignalingProtocolEventQueue.LTEOTAEventHandler>(ref m_RRCOTAEvent, c, b);
                    }
                    while (!((object)a == (object)b));
                }
            }

            /// <summary>
            /// Subscriber count for logging eNodeB ID
            /// </summary>
            public int SubscriberCount
            {
                get { return base.SubscriberCount(); }
            }

            private object m_LTEMessages = null;
            private DLSMain m_DLSRef = null;

            private bool isOTAArrived;
            private RRCSignalingProtocolEventQueue.OTAData OTAdatabase;

            /// <summary>
            /// OTA event structure
            /// </summary>
            private struct OTAData
            {
                /// <summary>
                /// The automatic event for OTA event awaiting
                /// </summary>
                public AutoResetEvent autoEvent;
                /// <summary>
                /// The last message type
                /// </summary>
                public eAAMessageTypeEnum lastMessageType;
                /// <summary>
                /// The last message
                /// </summary>
                public string lastMessage;
                /// <summary>
                /// The message to wait for
                /// </summary>
                public eAAMessageTypeEnum messageToWait;
            }

            /// <summary>
            /// The function to be called every time an OTA event is received.
            /// </summary>
            public delegate void LTEOTAEventHandler(int messageType, byte[] messageData);

            /// <summary>
            /// Constructor for RRC Signalling Protocol Event Queue for validation mode
            /// </summary>
            /// <param name="DLSRef">Instance of the Development Library Services Module</param>
            public RRCSignalingProtocolEventQueue(DLSMain DLSRef)
            {
                m_DLSRef = DLSRef;
            }

            /// <summary>
            /// Destructor for RRC Signalling Protocol Event Queue
            /// </summary>
            ~RRCSignalingProtocolEventQueue()
            {
                // The finalizer detaches from the LTE event only if subscribers remain, then
                // cleans up the base queue.
                if (m_LTEMessages != null && base.SubscriberCount() > 0)
                    UnsubscribeToEvents();

                Cleanup();
            }

            /// <summary>
            /// Subscribe to protocol events for RRC Signalling Protocol Event Queue
            /// </summary>
            internal void SubscribeToEvents()
            {
                // The base queue is initialised before the handler is attached, so events arriving
                // immediately afterwards have a place to go.
                Initialize();

                DLSLogging.Trace("RRCSignalingProtocolEventQueue:Subscribing to Events");

                // Get the LTE Messages interface from the Platform Bridge
                m_LTEMessages = m_DLSRef.SS.LTE.GetLTEMessageInstFromPlatform();
                if (m_LTEMessages != null)
                {
                    DLSLogging.Trace("plugging in event handler");

                    // Plug in LTE Messages protocol event handler
                    ((LTEMessages)m_LTEMessages).RRCProtocolEvent += new LTEMessages.LTEMessageEventHandler(RRCSignalingProtocolEventHandler);
                }
                else
                {
                    // LTE messaging instance is not available from the platform bridge
                    // Not expecting this state unless validation mode is used
                    if (m_DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                        throw new DLSException("LTE messaging not initialized");
                }
            }

            /// <summary>
            /// Unsubscribe to protocol events for RRC Signalling Protocol Event Queue
            /// </summary>
            internal void UnsubscribeToEvents()
            {
                if (m_LTEMessages != null)
                {
                    // Remove LTE Messages protocol event handler
                    ((LTEMessages)m_LTEMessages).RRCProtocolEvent -= new LTEMessages.LTEMessageEventHandler(RRCSignalingProtocolEventHandler);
                }

                Cleanup();
            }

            /// <summary>
            /// RRC Signalling Protocol Event Queue Event dispatch entry point
            /// </summary>
            /// <param name="TimeStamp">RRC Signalling message timestamp</param>
            /// <param name="RrcData">RRC Signalling message instance</param>
            private void RRCSignalingProtocolEventHandler(System.DateTime TimeStamp, object RrcData)
            {
                int i;
                PropertiesMapToSubscriber propertyMapToSubscriber;
                RRCSignalingProtocolEventQueueData data;
                DLSLogging.Trace("DevelopmentLibraryServices.SS.LTE.eNodeB.LogRRCSignalingQueue.RRCSignalingProtocolEventHandler");
                try
                {
                    i = 0;
                    propertyMapToSubscriber = new PropertiesMapToSubscriber();
                    data = new RRCSignalingProtocolEventQueueData();

                    DLSLogging.Trace("RRCSignallingProtocol Event received");
                    data.messageTimeHour = TimeStamp.Hour;
                    data.messageTimeMinute = TimeStamp.Minute;
                    data.messageTimeSecond = TimeStamp.Second;
                    data.messageTimeMillisecond = TimeStamp.Millisecond;
                    // RrcData is an object array with fixed slots: 0 type, 1 direction, 3 station,
                    // 4 cell, 5 bearer, 6 transport, 7 logical channel, 8 frame, 10 payload. Slot
                    // 2 is not read, and a slot holding a different runtime type throws
                    // InvalidCastException, which is rethrown as DLSException.
                    data.messageType = (int)((object[])RrcData).GetValue(0);
                    data.messageDirection = (MessageDirection)((object[])RrcData).GetValue(1);
                    data.eNodeBId = (int)((object[])RrcData).GetValue(3);
                    data.cellId = (int)((object[])RrcData).GetValue(4);
                    data.srbId = (int)((object[])RrcData).GetValue(5);
                    data.transportChannel = (TransportChannel)((object[])RrcData).GetValue(6);
                    data.logicalChannel = (LogicalChannel)((object[])RrcData).GetValue(7);
                    data.frameNumber = (int)((object[])RrcData).GetValue(8);

                    int messageLength = (int)((object[])RrcData).GetValue(9);

                    byte[] messageData = (byte[])((object[])RrcData).GetValue(10);
                    // The payload is cloned so the queued entry owns its bytes. Later changes by
                    // the sender to its buffer do not reach queued messages.
                    data.messageData = (byte[])messageData.Clone();

                    DLSLogging.Trace("Enqueue RRC message:", (Miroria.LTE.OTA.OTADecoder.eAAMessageTypeEnum)data.messageType);
                    DLSLogging.Trace("Enqueue RRC message:m_eNodeB:", data.eNodeBId);

                    // Internal signalling of OTA event, if anyone is waiting for it
                    if (m_RRCOTAEvent != null)
                        m_RRCOTAEvent(data.messageType, data.messageData);


                    // Station numbers in the event start at 1 while the enum starts at 0, so 1 is
                    // subtracted before matching. For example, station 1 maps to eNodeB_1 (0) and
                    // station 4 to eNodeB_4 (3).
                    propertyMapToSubscriber.eNodeBID = (eNodeBIDEnum)(data.eNodeBId - 1);    // Need to fit the OTA enum.
                    propertyMapToSubscriber.RRCLogicalChannel = data.logicalChannel;
                    propertyMapToSubscriber.RRCMessage = (RRCMessageTypes)data.messageType;

                    // Entries are tested in the order they were enabled. The first entry that
                    // matches on station, channel and type gets the message, and the loop breaks,
                    // so a message is queued for at most one subscriber even when several entries
                    // would match.
                    for (i = 0; i < PropertiesMapToSubscriberList.Count; i++)
                    {
                        // eNodeB_Any (-1) in an entry accepts every station. Otherwise the
                        // adjusted station value must equal the entry's value exactly.
                        if (PropertiesMapToSubscriberList[i].eNodeBID == eNodeBIDEnum.eNodeB_Any ||
                            PropertiesMapToSubscriberList[i].eNodeBID == propertyMapToSubscriber.eNodeBID)
                        {
                            if (PropertiesMapToSubscriberList[i].RRCLogicalChannel == LogRRCSignalingQueue.LogicalChannel.Log_CHAN_ANY ||
                                PropertiesMapToSubscriberList[i].RRCLogicalChannel == propertyMapToSubscriber.RRCLogicalChannel)
                            {
                                // eAAMessageType_Any (-1) in an entry accepts every message type.
                                // Otherwise the numeric type must match.
                                if (PropertiesMapToSubscriberList[i].RRCMessage == propertyMapToSubscriber.RRCMessage ||
                                    PropertiesMapToSubscriberList[i].RRCMessage == LogRRCSignalingQueue.RRCMessageTypes.eAAMessageType_Any)
                                {
                                    DLSLogging.Trace("Enqueue RRC message: Subscriber:" + PropertiesMapToSubscriberList[i].Subscriber +
                                                                        ", eNodeBID = "+ propertyMapToSubscriber.eNodeBID +
                                                                        ", RRCLogicalChannel = "+ propertyMapToSubscriber.RRCLogicalChannel +
                                                                        ", RRCMessage = " + propertyMapToSubscriber.RRCMessage);
                                    Enqueue(data, PropertiesMapToSubscriberList[i].Subscriber);
                                    break;
                                }
                            }
                        }
                    }

                    // The loop reaches Count only when no entry matched, because a match breaks
                    // out early. An unmatched message is traced and dropped, not queued.
                    if (PropertiesMapToSubscriberList.Count == i)
                    {
                        DLSLogging.Trace("Cann't enqueue RRC message due to it can't find corresponding Subscriber, eNodeBID = " + propertyMapToSubscriber.eNodeBID +
                                                        ", RRCLogicalChannel = " + propertyMapToSubscriber.RRCLogicalChannel +
                                                        ", RRCMessage = " + propertyMapToSubscriber.RRCMessage);
                    }
                }
                catch (Exception exception)
                {
                    throw new DLSException(exception);
                }
            }

            /// <summary>
            /// Logging Enable
            /// </summary>
            /// <param name="Subscriber">Subscriber ID for the logging</param>
            /// <param name="eNodeBID">eNodeB instance ID</param>
            /// <param name="RRCLogicalChannel">Type of the logging channel</param>
            /// <param name="RRCMessage">Type of the logging message</param>
            public void Enable(String Subscriber, eNodeBIDEnum eNodeBID, LogicalChannel RRCLogicalChannel, RRCMessageTypes RRCMessage)
            {
                PropertiesMapToSubscriber propertyMapToSubscriber = new PropertiesMapToSubscriber();

                // The base queue for a subscriber is created only once. Further calls just add
                // routing entries for that subscriber.
                if (!SubscriberExists(Subscriber))
                {
                    DLSLogging.Trace("Enabling Queue Subscriber = " + Subscriber +
                                                    ", eNodeBID = " + eNodeBID +
                                                    ", RRCLogicalChannel = " + RRCLogicalChannel +
                                                    ", RRCMessage = " + RRCMessage);
                    Enable(Subscriber);
                }
                propertyMapToSubscriber.eNodeBID = eNodeBID;
                propertyMapToSubscriber.RRCLogicalChannel = RRCLogicalChannel;
                propertyMapToSubscriber.RRCMessage = RRCMessage;
                propertyMapToSubscriber.Subscriber = Subscriber;

                // Contains compares the struct value field by field, so a duplicate means the same
                // subscriber, station, channel and type. A duplicate is traced rather than added
                // twice.
                if (!PropertiesMapToSubscriberList.Contains(propertyMapToSubscriber))
                {
                    PropertiesMapToSubscriberList.Add(propertyMapToSubscriber);
                }
                else
                {
                    DLSLogging.Trace("Cann't enqueue due to Subscriber is already exist,  Subscriber = " + Subscriber +
                                                ", eNodeBID = " + eNodeBID +
                                                ", RRCLogicalChannel = " + RRCLogicalChannel +
                                                ", RRCMessage = " + RRCMessage);
                }

                // If this is the first Subscriber, enable collection
                if (base.SubscriberCount() == 1)
                {
                    try
                    {
                        if (m_LTEMessages != null)
                        {
                            DLSLogging.Trace("Enabling Collection for LTE_RRC_PROTOCOL_INFO");
                        }
                    }
                    catch (Exception exception)
                    {
                        throw new DLSException(exception);
                    }
                }
            }

            /// <summary>
            /// Logging Disable
            /// </summary>
            /// <param name="Subscriber">Subscriber ID for the logging</param>            
            /// <param name="eNodeBID">eNodeB instance ID</param>            
            /// <param name="RRCLogicalChannel">Type of the logging channel</param>            
            /// <param name="RRCMessage">Type of the logging message</param>            
            public void Disable(String Subscriber, eNodeBIDEnum eNodeBID, LogicalChannel RRCLogicalChannel, RRCMessageTypes RRCMessage)
            {
                PropertiesMapToSubscriber propertyMapToSubscriber = new PropertiesMapToSubscriber();
                // The whole subscriber is disabled first, even if it still has other routing
                // entries. Only the one entry matching the four arguments is removed.
                Disable(Subscriber);

                propertyMapToSubscriber.eNodeBID = eNodeBID;
                propertyMapToSubscriber.RRCLogicalChannel = RRCLogicalChannel;
                propertyMapToSubscriber.RRCMessage = RRCMessage;
                propertyMapToSubscriber.Subscriber = Subscriber;



                if (PropertiesMapToSubscriberList.Contains(propertyMapToSubscriber))
                {
                    PropertiesMapToSubscriberList.Remove(propertyMapToSubscriber);
                }
                else
                {
                    DLSLogging.Trace("Cann't dequeue due to Subscriber isn't exist, " +
                                                    "Subscriber = " + Subscriber +
                                                    ", eNodeBID = " + eNodeBID +
                                                    ", RRCLogicalChannel = " + RRCLogicalChannel +
                                                    ", RRCMessage = " + RRCMessage);
                }

                // If this is the last Subscriber, disable collection
                if (base.SubscriberCount() == 0)
                {
                    try
                    {
                        if (m_LTEMessages != null)
                        {
                            DLSLogging.Trace("Disabling Collection of LTE_RRC_PROTOCOL_INFO");
                        }
                    }
                    catch (Exception exception)
                    {
                        throw new DLSException(exception);
                    }
                }
            }

            /// <summary>
            /// Start logging for RRC Signalling Protocol Event Queue OTA library and subscriber
            /// </summary>
            /// <param name="Subscriber">Subscriber ID for start logging</param>
            public override void StartLogging(String Subscriber)
            {
                try
                {
                    // Initialize OTA on start
                    if (m_LTEMessages == null)
                    {
                        DLSLogging.Trace("[RRCSignalingProtocolEventQueue] LTE messaging not available, OTA initialization skipped");
                    }
                    else if (((LTEMessages)m_LTEMessages).OTAInit())
                    {
                        DLSLogging.Trace("[RRCSignalingProtocolEventQueue] OTA initialization success");
                    }
                    else
                    {
                        DLSLogging.Trace("[RRCSignalingProtocolEventQueue] OTA initialization failure");
                    }

                    base.StartLogging(Subscriber);

                }
                catch (Exception exception)
                {
                    DLSLogging.Trace("Exception in StartLogging : Ensure that you have VC++ components installed for VS2010");
                    throw new DLSException(exception);
                }
            }

            /// <summary>
            /// Stop logging for RRC Signalling Protocol Event Queue OTA library and subscriber
            /// </summary>
            /// <param name="Subscriber">Subscriber ID for stop logging</param>
            public override void StopLogging(String Subscriber)
            {
                // The OTA library is destroyed when any subscriber stops, not only the last one.
                if (m_LTEMessages != null && ((LTEMessages)m_LTEMessages).OTADestroy())
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] OTA destroy success");
                }
                else
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] OTA destroy failure");
                }

                base.StopLogging(Subscriber);
            }

            /// <summary>
            /// Retrieve RRC Signalling event Queue item count for a subscriber
            /// </summary>
            /// <param name="Subscriber">Subscriber ID</param>
            /// <returns> Count of events in the Queue specified.</returns>
            public override int Count(String Subscriber)
            {
                DLSLogging.Trace("DevelopmentLibraryServices.SS.LTE.eNodeB.LogRRCSignalingQueue.Count");
                return base.Count(Subscriber);
            }

            /// <summary>
            /// Clear the queue for all subscribers
            /// </summary>
            public override void ClearQueueForAllSubscribers()
            {
                base.ClearQueueForAllSubscribers();
            }

            /// <summary>
            /// Clear the queue for a specific subscriber
            /// </summary>
            /// <param name="Subscriber">Subscriber ID</param>
            public override void Clear(String Subscriber)
            {
                base.Clear(Subscriber);
            }

            /// <summary>
            /// Dequeue a RRC sigalling event for specified Subscriber
            /// </summary>
            /// <param name="messageTimeHour">An integer to return message hour value</param>
            /// <param name="messageTimeMinute">An integer to return message minute value</param>
            /// <param name="messageTimeSecond">An integer to return message second value</param>
            /// <param name="messageTimeMillisecond">An integer to return message millisecond value</param>
            /// <param name="frameNumber">An integer to return frame number value</param>
            /// <param name="messageType">An integer to return RRC message type value</param>
            /// <param name="messageDirection">Message direction</param>
            /// <param name="transportChannel">Type of the transport channel</param>
            /// <param name="logicalChannel">Type of the logical channel</param>
            /// <param name="eNodeBId">An integer to return geNodeB instande ID value</param>
            /// <param name="cellId">An integer to return cell instance ID value</param>
            /// <param name="srbId">An integer to return radio bearer ID value</param>
            /// <param name="messageData">An byte array to return message data byte array</param>
            /// <param name="Subscriber">Subscriber Id</param>
            public void Dequeue(ref int messageTimeHour, ref int messageTimeMinute, ref int messageTimeSecond, ref int messageTimeMillisecond, ref int frameNumber, ref int messageType, ref MessageDirection messageDirection, ref TransportChannel transportChannel, ref LogicalChannel logicalChannel, ref int eNodeBId, ref int cellId, ref int srbId, ref byte[] messageData, String Subscriber)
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
                eNodeBId = data.eNodeBId;
                cellId = data.cellId;
                srbId = data.srbId;
                messageData = data.messageData;
            }

            /// <summary>
            /// Retruns the oldest message in the specified subscribers queue.
            /// (Doesn't really extract the message from the queue)
            /// </summary>
            /// <param name="messageTimeHour">An integer to return message hour value</param>
            /// <param name="messageTimeMinute">An integer to return message minute value</param>
            /// <param name="messageTimeSecond">An integer to return message second value</param>
            /// <param name="messageTimeMillisecond">An integer to return message millisecond value</param>
            /// <param name="frameNumber">An integer to return frame number value</param>
            /// <param name="messageType">An integer to return RRC message type value</param>
            /// <param name="messageDirection">Message direction</param>
            /// <param name="transportChannel">Type of the transport channel</param>
            /// <param name="logicalChannel">Type of the logical channel</param>
            /// <param name="eNodeBId">An integer to return geNodeB instande ID value</param>
            /// <param name="cellId">An integer to return cell instance ID value</param>
            /// <param name="srbId">An integer to return radio bearer ID value</param>
            /// <param name="messageData">A byte array to return message data byte array</param>
            /// <param name="Subscriber">Subscriber Id</param>
            public void Peek(ref int messageTimeHour, ref int messageTimeMinute, ref int messageTimeSecond, ref int messageTimeMillisecond, ref int frameNumber, ref int messageType, ref MessageDirection messageDirection, ref TransportChannel transportChannel, ref LogicalChannel logicalChannel, ref int eNodeBId, ref int cellId, ref int srbId, ref byte[] messageData, String Subscriber)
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
                eNodeBId = data.eNodeBId;
                cellId = data.cellId;
                srbId = data.srbId;
                messageData = data.messageData;
            }

            /// <summary>
            /// Search for a message in RRC protocol queue
            /// </summary>
            /// <param name="messageTimeHour">message hour</param>
            /// <param name="messageTimeMinute">message minute</param>
            /// <param name="messageTimeSecond">message second</param>
            /// <param name="messageTimeMillisecond">message millisecond</param>
            /// <param name="frameNumber">frame number</param>
            /// <param name="messageType">message type</param>
            /// <param name="messageDirection">message direction</param>
            /// <param name="transportChannel">transport channel</param>
            /// <param name="logicalChannel">logical channel</param>
            /// <param name="eNodeBID">eNodeB instance ID</param>
            /// <param name="cellId">cell ID</param>
            /// <param name="srbId">signaling radio bearer ID</param>
            /// <param name="messageData">message contents</param>
            /// <param name="messageindex">An integer to store message index</param>
            /// <param name="Subscriber">Subscriber ID for searching the message</param>
            public void FindMessage(ref int messageTimeHour, ref int messageTimeMinute, ref int messageTimeSecond, ref int messageTimeMillisecond, ref int frameNumber, ref int messageType, ref MessageDirection messageDirection, ref TransportChannel transportChannel, ref LogicalChannel logicalChannel, ref int eNodeBID, ref int cellId, ref int srbId, ref byte[] messageData, out int messageindex, String Subscriber)
            {
                bool eNodeBFilter = true;
                bool messageFilter = true;
                bool logchannelFilter = true;
                messageindex = -1;

                lock (messagelookup)
                {
                    if (Subscriber == "" || Subscriber == null)
                    {
                        throw new Exception("Subscriber string cannot be empty.");
                    }

                    // An empty queue is an error only when the step's TimeOut is 0 and
                    // ReportEmptyQueueErrors is true. In every other case the search runs on the
                    // empty snapshot and reports index -1. Both settings are read from the outer
                    // step through m_DLSRef, not from this queue.
                    if (base.Count(Subscriber) == 0 && m_DLSRef.SS.LTE.LogRRCSignalingQueue.m_TimeOut == 0 && m_DLSRef.SS.LTE.LogRRCSignalingQueue.m_ReportEmptyQueueErrors == true)
                    {
                        throw new Exception("Queue is empty.");
                    }

                    Object[] Messages = null;
                    // The search runs on a snapshot array taken under the static lock. The
                    // returned index refers to the position in that snapshot, with 0 being the
                    // oldest message.
                    CopyToArray(Subscriber, out Messages);

                    // In every filter, -1 (or Log_CHAN_ANY) turns that criterion into a wildcard.
                    // For example, type -1 with channel LOG_CHAN_ULDCCH and station -1 matches any
                    // message on UL-DCCH.
                    if (eNodeBID == -1) eNodeBFilter = true;
                    else eNodeBFilter = false;

                    if (logicalChannel == LogRRCSignalingQueue.LogicalChannel.Log_CHAN_ANY) logchannelFilter = true;
                    else logchannelFilter = false;

                    if (messageType == -1) messageFilter = true;
                    else messageFilter = false;

                    RRCSignalingProtocolEventQueueData data = new RRCSignalingProtocolEventQueueData();
                    int i;
                    for (i = 0; i < Messages.GetLength(0); i++)
                    {
                        data = (RRCSignalingProtocolEventQueueData)Messages[i];
                        DLSLogging.Trace("MESSAGE FROM QUEUE : messagetype =" + data.messageType +
                                            ", logicalChannel = " + data.logicalChannel +
                                            " , eNodeBId = " + data.eNodeBId +
                                            ", time = " + data.messageTimeHour + ":" + data.messageTimeMinute +
                                            ":" + data.messageTimeSecond + ":" + data.messageTimeSecond +
                                            ":" + data.messageTimeMillisecond);

                        if ((data.messageType == messageType || messageFilter) &&
                            (data.logicalChannel == logicalChannel || logchannelFilter) &&
                            (!(data.eNodeBId != eNodeBID && !eNodeBFilter)))
                        {
                            messageTimeHour         = data.messageTimeHour;
                            messageTimeMinute       = data.messageTimeMinute;
                            messageTimeSecond       = data.messageTimeSecond;
                            messageTimeMillisecond  = data.messageTimeMillisecond;
                            frameNumber             = data.frameNumber;
                            messageType             = data.messageType;
                            messageDirection        = data.messageDirection;
                            transportChannel        = data.transportChannel;
                            logicalChannel          = data.logicalChannel;
                            eNodeBID                = data.eNodeBId;
                            cellId                  = data.cellId;
                            srbId                   = data.srbId;
                            messageData             = data.messageData;
                            messageindex            = i;
                            break;
                        }
                    }
                    // When the loop runs to the end without a match, the index stays -1 and the
                    // ref arguments keep the caller's search criteria.
                    if (i == Messages.GetLength(0)) messageindex = -1;
                }
            }

          
            /// <summary>
            /// Search for a message in RRC protocol queue based on Search criterion and Start From index.
            /// This function parses the entire queue until it finds a matching message or end of queue indicators are found
            /// </summary>
            /// <param name="messageTimeHour">An integer to return message hour value</param>
            /// <param name="messageTimeMinute"> An integer to return message minute value</param>
            /// <param name="messageTimeSecond">An integer to return message second value</param>
            /// <param name="messageTimeMillisecond">An integer to return message millisecond value</param>
            /// <param name="frameNumber">An integer to return frame number value</param>
            /// <param name="messageType">An integer to return RRC message type value</param>
            /// <param name="messageDirection">Message direction</param>
            /// <param name="transportChannel">Type of the transport channel</param>
            /// <param name="logicalChannel">Type of the logical channel</param>
            /// <param name="eNodeBID">An integer to return geNodeB instande ID value</param>
            /// <param name="cellId">An integer to return cell instance ID value</param>
            /// <param name="srbId">An integer to return radio bearer ID value</param>
            /// <param name="messageData">A byte array to return message data</param>
            /// <param name="messageindex">An integer to return message index</param>
            /// <param name="Subscriber">Subscriber Id</param>
            /// <param name="SearchCriterion">Indicates the search criterion to be used</param>
            /// <param name="StartFromIndex">Indicates the Start of the search when criterion is FindNext</param>
            public void FindMessage(ref int messageTimeHour, ref int messageTimeMinute, ref int messageTimeSecond, ref int messageTimeMillisecond, ref int frameNumber, ref int messageType, ref MessageDirection messageDirection, ref TransportChannel transportChannel, ref LogicalChannel logicalChannel, ref int eNodeBID, ref int cellId, ref int srbId, ref byte[] messageData, out int messageindex, String Subscriber, SearchCriterionEnum SearchCriterion, int StartFromIndex)
            {
                bool eNodeBFilter = true;
                bool messageFilter = true;
                bool logchannelFilter = true;
                messageindex = -1;

                lock (messagelookup)
                {
                    if (Subscriber == "" || Subscriber == null)
                    {
                        throw new Exception("Subscriber string cannot be empty.");
                    }
                    // Unlike the simpler overload, this overload rejects an unknown subscriber
                    // before looking at the queue.
                    if (SubscriberExists(Subscriber) == false)
                    {
                        throw new Exception("Subscriber does not exist : " + Subscriber);
                    }
                    if (base.Count(Subscriber) == 0 && m_DLSRef.SS.LTE.LogRRCSignalingQueue.m_TimeOut == 0 && m_DLSRef.SS.LTE.LogRRCSignalingQueue.m_ReportEmptyQueueErrors == true)
                    {
                        throw new Exception("Queue is empty.");
                    }

                    Object[] Messages = null;
                    CopyToArray(Subscriber, out Messages);

                    if (eNodeBID == -1) eNodeBFilter = true;
                    else eNodeBFilter = false;

                    if (logicalChannel == LogRRCSignalingQueue.LogicalChannel.Log_CHAN_ANY) logchannelFilter = true;
                    else logchannelFilter = false;

                    if (messageType == -1) messageFilter = true;
                    else messageFilter = false;

                    // i starts at the array length, so any branch that does not search falls
                    // through to the not-found check at the end.
                    int i = Messages.GetLength(0);
                    RRCSignalingProtocolEventQueueData data = new RRCSignalingProtocolEventQueueData();
                    // FindFirst and FindNext both scan forward from StartFromIndex. FindFirst
                    // therefore only starts at the head when the caller passes 0, and a
                    // StartFromIndex at or past the end yields not found.
                    if (SearchCriterion == SearchCriterionEnum.FindFirst || SearchCriterion == SearchCriterionEnum.FindNext)
                    {
                        DLSLogging.Trace("Start Index for Search is " + StartFromIndex);
                        for (i = StartFromIndex; i < Messages.GetLength(0); i++)
                        {
                            data = (RRCSignalingProtocolEventQueueData)Messages[i];
                            DLSLogging.Trace("MESSAGE FROM QUEUE : messagetype =" + data.messageType +
                                ", logicalChannel = " + data.logicalChannel +
                                " , eNodeBId = " + data.eNodeBId +
                                ", time = " + data.messageTimeHour + ":" + data.messageTimeMinute +
                                ":" + data.messageTimeSecond + ":" + data.messageTimeSecond +
                                ":" + data.messageTimeMillisecond);
                            
                            // This trace dereferences messageData, so every queued entry is
                            // expected to carry a payload array.
                            DLSLogging.Trace("data.messageData.Length =" + data.messageData.Length);

                            // An entry holds the station number, which starts at 1, and eNodeBID
                            // is the eNodeB's index, which starts at 0.
                            if ((data.messageType == messageType || messageFilter) &&
                                (data.logicalChannel == logicalChannel || logchannelFilter) &&
                                (!(!eNodeBFilter && data.eNodeBId != eNodeBID + 1)))
                            {
                                DLSLogging.Trace("Extracting MessageType: " + data.messageType);
                                messageTimeHour         = data.messageTimeHour;
                                messageTimeMinute       = data.messageTimeMinute;
                                messageTimeSecond       = data.messageTimeSecond;
                                messageTimeMillisecond  = data.messageTimeMillisecond;
                                frameNumber             = data.frameNumber;
                                messageType             = data.messageType;
                                messageDirection        = data.messageDirection;
                                transportChannel        = data.transportChannel;
                                logicalChannel          = data.logicalChannel;
                                eNodeBID                = data.eNodeBId;
                                cellId                  = data.cellId;
                                srbId                   = data.srbId;
                                messageData             = data.messageData;

                                DLSLogging.Trace("Extracted Message Data = ", messageData);
                                DLSLogging.Trace("Extracted Message Data len = ", messageData.Length);

                                messageindex = i;

                                // The match is also kept as the "last message" with each byte
                                // mapped to a character by ASCII. All the decode helpers below
                                // read that copy, so a successful search must come before calling
                                // them.
                                OTAdatabase.lastMessageType = (eAAMessageTypeEnum)messageType;
                                OTAdatabase.lastMessage = Encoding.ASCII.GetString(messageData, 0, messageData.Length);

                                break;
                            }
                        }
                    }
                    if (SearchCriterion == SearchCriterionEnum.FindLast)
                    {
                        // An empty snapshot returns at once with index -1 and leaves the ref
                        // arguments untouched.
                        if (Messages.GetLength(0) <= 0)
                        {
                            messageindex = -1;
                            return;
                        }
                        // FindLast scans backwards from the newest entry and ignores
                        // StartFromIndex. If nothing matches, i ends at -1, which the final check
                        // treats as not found.
                        for (i = Messages.GetLength(0) - 1; i >= 0; i--)
                        {
                            data = (RRCSignalingProtocolEventQueueData)Messages[i];
                            DLSLogging.Trace("MESSAGE FROM QUEUE : messagetype =" + data.messageType +
                                ", logicalChannel = " + data.logicalChannel +
                                " , eNodeBId = " + data.eNodeBId +
                                ", time = " + data.messageTimeHour + ":" + data.messageTimeMinute +
                                ":" + data.messageTimeSecond + ":" + data.messageTimeSecond +
                                ":" + data.messageTimeMillisecond);


                            if ((data.messageType == messageType || messageFilter) &&
                                (data.logicalChannel == logicalChannel || logchannelFilter) &&
                                (!(!eNodeBFilter && data.eNodeBId != eNodeBID + 1)))
                            {
                                messageTimeHour         = data.messageTimeHour;
                                messageTimeMinute       = data.messageTimeMinute;
                                messageTimeSecond       = data.messageTimeSecond;
                                messageTimeMillisecond  = data.messageTimeMillisecond;
                                frameNumber             = data.frameNumber;
                                messageType             = data.messageType;
                                messageDirection        = data.messageDirection;
                                transportChannel        = data.transportChannel;
                                logicalChannel          = data.logicalChannel;
                                eNodeBID                = data.eNodeBId;
                                cellId                  = data.cellId;
                                srbId                   = data.srbId;
                                messageData             = data.messageData;

                                DLSLogging.Trace("Extracted Message Data = ", messageData);
                                DLSLogging.Trace("Extracted Message Data len = ", messageData.Length);

                                messageindex = i;

                                OTAdatabase.lastMessageType = (eAAMessageTypeEnum)messageType;
                                OTAdatabase.lastMessage = Encoding.ASCII.GetString(messageData, 0, messageData.Length);

                                break;
                            }
                        }
                    }
                    // UseCurrent performs no search. Setting i to the length forces index -1 while
                    // the ref arguments and the last message stay as they were.
                    if (SearchCriterion == SearchCriterionEnum.UseCurrent)
                    {
                        i = Messages.GetLength(0);
                    }
                    // The -1 case comes from an exhausted FindLast loop. The length case comes
                    // from an exhausted forward loop or from UseCurrent.
                    if (i >= Messages.GetLength(0) || i == -1)
                    {
                        DLSLogging.Trace("Message not found!");
                        messageindex = -1;
                    }
                }
            }

            /// <summary>
            /// Called by the OTA timer, if timeout occurs.
            /// </summary>
            /// <param name="stateInfo"></param>
            internal void OTATimeout(Object stateInfo)
            {
                // This is called on a thread-pool thread when the one-shot timer fires. Setting
                // the event wakes GetMessage with isOTAArrived still false, and GetMessage reads
                // that as a timeout.
                AutoResetEvent autoEvent = (AutoResetEvent)stateInfo;
                DLSLogging.Trace("OTA Timer elapsed");
                autoEvent.Set();
            }

            /// <summary>
            /// Clean up OTA database for the next run.
            /// </summary>
            internal void OTACleanup()
            {
                // The reset makes the next GetMessage without a type accept any message, and it
                // leaves the decode helpers with no stored message.
                OTAdatabase.lastMessageType = eAAMessageTypeEnum.eAAMessageType_Any;
                OTAdatabase.lastMessage = null;
                OTAdatabase.messageToWait = eAAMessageTypeEnum.eAAMessageType_Any;
            }

            /// <summary>
            /// Gets a protocol event element based on an arbitrary path and value, when the message data is already available.
            /// </summary>
            /// <param name="value">A string to store the IE value</param>
            /// <param name="path">Path of the IE</param>
            /// <param name="UseAbsolutePath">Indicates whether the Search criterion should use Absolute path</param>
            /// <param name="Occurrence">Which occurrence to search</param>
            /// <param name="valueHEX">Value of the IE in HEX</param>
            /// <returns>Boolean depending on the Success or Failure of the Function</returns>
            internal bool GetIEByPath(ref string value, string path, bool UseAbsolutePath, int Occurrence, ref string valueHEX)
            {
                bool res;

                if (OTAdatabase.lastMessage == null)
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetIEByPath: lastMessage not initialized, exit ...");
                    return false;
                }

                res = false;
                // The decoder works on the ASCII string built from the last matched or awaited
                // message, not on the raw bytes.
                if (((LTEMessages)m_LTEMessages).GetOTAInformationElement(ref value, OTAdatabase.lastMessage, path, UseAbsolutePath, Occurrence, ref valueHEX))
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetIEByPath: Generic value = " + value);
                    res = true;
                }
                else
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetIEByPath: Error in messsage decode");
                    res = false;
                }

                return res;
            }

            /// <summary>
            /// Gets Establishment Cause described in RRCConnectionRequest message
            /// </summary>
            /// <param name="cause">Output string to hold the establishment cause</param>
            /// <returns>Boolean depending on the Success or Failure of the Function</returns>
            internal bool GetRRCConnectionRequest_establishmentCause(ref string cause)
            {
                bool res;

                DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetRRCConnectionRequest_establishmentCause: start ...");

                if (OTAdatabase.lastMessage == null)
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetRRCConnectionRequest_establishmentCause: lastMessage not initialized, exit ...");
                    return false;
                }

                res = false;
                if (((LTEMessages)m_LTEMessages).GetRRCConnectionRequest_EstablishmentCause(ref cause, OTAdatabase.lastMessage))
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetRRCConnectionRequest_establishmentCause: Establishment Cause = " + cause);
                    res = true;
                }
                else
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetRRCConnectionRequest_establishmentCause: Error in messsage decode");
                    res = false;
                }

                return res;
            }

            /// <summary>
            /// Gets a protocol event element based on an arbitrary path and value, when message data is going to be supplied.
            /// </summary>
            /// <param name="value">A string to return IE value</param>
            /// <param name="path">Path of the IE</param>
            /// <param name="messageData">A byte array that has the message data</param>
            /// <param name="UseAbsolutePath">Indicates whether the Search criterion should use Absolute path</param>
            /// <param name="Occurrence">Which occurrence to search</param>
            /// <param name="valueHEX">Value of the IE in HEX</param>
            /// <returns>Boolean depending on the Success or Failure of the Function</returns>
            internal bool GetIEByPath(ref string value, string path, byte[] messageData, bool UseAbsolutePath, int Occurrence, ref string valueHEX)
            {
                // Supplied bytes replace the stored message only when they are non-null and
                // non-empty. Otherwise the previously stored message is decoded.
                if ((messageData != null) && (messageData.Length != 0))
                {
                    OTAdatabase.lastMessage = Encoding.ASCII.GetString(messageData, 0, messageData.Length);
                }

                return GetIEByPath(ref value, path, UseAbsolutePath, Occurrence, ref valueHEX);
            }

            /// <summary>
            /// Gets FeatureGroupIndicator values from the OTA UECapabilityInformation, when the message data is already available.
            /// </summary>
            /// <param name="value">A byte variable to return whether the feature exists or not</param>
            /// <param name="indicator_number">The index of the indicator in the list</param>
            /// <returns>Boolean depending on the Success or Failure of the Function</returns>
            internal bool GetFeatureGroupIndicator_eutra(ref byte value, int indicator_number)
            {
                bool res;
                LTEMessages.ueCapabilityInformation_ts info;

                if (OTAdatabase.lastMessage == null)
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetFeatureGroupIndicator_eutra: lastMessage not initialized, exit ...");
                    return false;
                }

                res = false;
                info = null;
                // Each capability getter decodes the whole stored UECapabilityInformation again on
                // every call.
                if (((LTEMessages)m_LTEMessages).GetUECapabilityInformation(ref info, OTAdatabase.lastMessage))
                {
                    // These traces index element 0 of each array, so every array must have at
                    // least one entry when decoding succeeds.
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetFeatureGroupIndicator_eutra: supportedBands_eutra[0] = " + info.supportedBands_eutra[0]);
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetFeatureGroupIndicator_eutra: interFreqNeedForGaps_eutra[0] = " + info.interFreqNeedForGaps_eutra[0]);
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetFeatureGroupIndicator_eutra: interRAT_NeedForGaps_eutra[0] = " + info.interRAT_NeedForGaps_eutra[0]);
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetFeatureGroupIndicator_eutra: featureGroupIndicators_eutra[0] = " + info.featureGroupIndicators_eutra[0]);
                    
                    // indicator_number is 1-based. Indicator 1 reads element 0 and indicator 32
                    // reads element 31. The public wrapper rejects values outside 1..32 before
                    // this point.
                    value = info.featureGroupIndicators_eutra[indicator_number - 1];
                    res = true;
                }
                else
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetFeatureGroupIndicator_eutra: Error in messsage decode");
                    res = false;
                }

                return res;
            }

            /// <summary>
            /// Gets BandInfo values from the OTA UECapabilityInformation, when the message data is already available.
            /// </summary>
            /// <param name="numOfSupportedBands">A byte variable to hold the number of supported bands</param>
            /// <param name="supportedBands">A byte array of supported band</param>
            /// <param name="interFreqNeedForGaps">A byte array for interFreqNeedForGaps</param>
            /// <param name="interRAT_NeedForGaps">A byte array for interRAT_NeedForGaps</param>
            /// <returns>Boolean depending on the Success or Failure of the Function</returns>
            internal bool GetUECapabilityInformation_BandInfo_eutra(ref byte numOfSupportedBands, ref byte[] supportedBands, ref byte[] interFreqNeedForGaps, ref byte[] interRAT_NeedForGaps)
            {
                bool res;
                LTEMessages.ueCapabilityInformation_ts info;

                if (OTAdatabase.lastMessage == null)
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_BandInfo_eutra: lastMessage not initialized, exit ...");
                    return false;
                }

                res = false;
                info = null;
                if (((LTEMessages)m_LTEMessages).GetUECapabilityInformation(ref info, OTAdatabase.lastMessage))
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_BandInfo_eutra: supportedBands_eutra[0] = " + info.supportedBands_eutra[0]);
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_BandInfo_eutra: interFreqNeedForGaps_eutra[0] = " + info.interFreqNeedForGaps_eutra[0]);
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_BandInfo_eutra: interRAT_NeedForGaps_eutra[0] = " + info.interRAT_NeedForGaps_eutra[0]);
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_BandInfo_eutra: featureGroupIndicators_eutra[0] = " + info.featureGroupIndicators_eutra[0]);

                    numOfSupportedBands = info.supportedBands_count;
                    // The returned arrays are the ones the decoder produced. The count value says
                    // how many entries are meaningful.
                    supportedBands = info.supportedBands_eutra;
                    interFreqNeedForGaps = info.interFreqNeedForGaps_eutra;
                    interRAT_NeedForGaps = info.interRAT_NeedForGaps_eutra;
                    res = true;
                }
                else
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_BandInfo_eutra: Error in messsage decode");
                    res = false;
                }

                return res;
            }

            /// <summary>
            /// Gets GPSUMTSFDD values from the OTA UECapabilityInformation, when the message data is already available.
            /// </summary>
            /// <param name="numOfSupportedBands_UTRA_FDD">A variable to hold the supported bands for UTRA</param>
            /// <param name="supportedBandsUTRA_FDDExt">A byte array of supported band extensions</param>
            /// <param name="supportedBandsUTRA_FDD">A byte array of supported bands</param>
            /// <returns>Boolean depending on the Success or Failure of the Function</returns>
            internal bool GetUECapabilityInformation_SupportedBandListUtra_FDD_eutra(ref byte numOfSupportedBands_UTRA_FDD, ref byte[] supportedBandsUTRA_FDDExt, ref byte[] supportedBandsUTRA_FDD)
            {
                bool res;
                LTEMessages.ueCapabilityInformation_ts info;

                if (OTAdatabase.lastMessage == null)
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_SupportedBandListUtra_FDD_eutra: lastMessage not initialized, exit ...");
                    return false;
                }

                res = false;
                info = null;
                if (((LTEMessages)m_LTEMessages).GetUECapabilityInformation(ref info, OTAdatabase.lastMessage))
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_SupportedBandListUtra_FDD_eutra: supportedBandListUTRA_FDDCount = " + info.supportedBandListUTRA_FDDCount);
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_SupportedBandListUtra_FDD_eutra: supportedBandUTRA_FDDExt[0] = " + info.supportedBandUTRA_FDDExt[0]);
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_SupportedBandListUtra_FDD_eutra: supportedBandUTRA_FDD[0] = " + info.supportedBandUTRA_FDD[0]);

                    numOfSupportedBands_UTRA_FDD = info.supportedBandListUTRA_FDDCount;
                    supportedBandsUTRA_FDDExt = info.supportedBandUTRA_FDDExt;
                    supportedBandsUTRA_FDD = info.supportedBandUTRA_FDD;
                    res = true;
                }
                else
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_SupportedBandListUtra_FDD_eutra: Error in messsage decode");
                    res = false;
                }

                return res;
            }

            /// <summary>
            /// Gets DedicatedEPSBearerContextRequest_bearerIdentity [NAS MT message] from the OTA RRC Message
            /// </summary>
            /// <param name="bearerIdentity">A string to hold the bearer identity</param>
            /// <param name="timeout"></param>
            /// <returns>Boolean depending on the Success or Failure of the Function</returns>
            internal bool GetDedicatedEPSBearerContextRequest_bearerIdentity(ref string bearerIdentity, int timeout)
            {
                bool res;

                if (OTAdatabase.lastMessage == null)
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetDedicatedEPSBearerContextRequest_bearerIdentity: lastMessage not initialized, exit ...");
                    return false;
                }

                res = false;
                if (((LTEMessages)m_LTEMessages).GetDedicatedEPSBearerContextRequest_bearerIdentity(ref bearerIdentity, OTAdatabase.lastMessage))
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetDedicatedEPSBearerContextRequest_bearerIdentity: bearerIdentity = " + bearerIdentity);
                    res = true;
                }
                else
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetDedicatedEPSBearerContextRequest_bearerIdentity: Error in messsage decode");
                    res = false;
                }

                return res;
            }

            /// <summary>
            /// Gets SupportedBandListCDMA200 values from the OTA UECapabilityInformation, when the message data is already available.
            /// </summary>
            /// <param name="numOfSupportedBands_HRPD">A variable to hold the number of supported bands</param>
            /// <param name="supportedBandsHRPD_bandclassCDMA2000Ext">A band class CDMA extension</param>
            /// <param name="supportedBandsHRPD_bandclassCDMA2000">A band class CDMA 2000</param>
            /// <param name="numOfSupportedBands_1xRTT">A variable to hold the number of supported bands for 1XRTT</param>
            /// <param name="supportedBands1xRTT_bandclassCDMA2000Ext">A byte array of 1XRTT CDMA Extension</param>
            /// <param name="supportedBands1xRTT_bandclassCDMA2000">A byte array of 1XRTT</param>
            /// <returns>Boolean depending on the Success or Failure of the Function</returns>
            internal bool GetUECapabilityInformation_SupportedBandListCDMA200_eutra(ref byte numOfSupportedBands_HRPD, ref byte[] supportedBandsHRPD_bandclassCDMA2000Ext, ref byte[] supportedBandsHRPD_bandclassCDMA2000, ref byte numOfSupportedBands_1xRTT, ref byte[] supportedBands1xRTT_bandclassCDMA2000Ext, ref byte[] supportedBands1xRTT_bandclassCDMA2000)
            {
                bool res;
                LTEMessages.ueCapabilityInformation_ts info;

                if (OTAdatabase.lastMessage == null)
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_SupportedBandListCDMA200_eutra: lastMessage not initialized, exit ...");
                    return false;
                }

                res = false;
                info = null;
                if (((LTEMessages)m_LTEMessages).GetUECapabilityInformation(ref info, OTAdatabase.lastMessage))
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_SupportedBandListCDMA200_eutra: supportedBandListHRPDCount = " + info.supportedBandListHRPDCount);
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_SupportedBandListCDMA200_eutra: supportedBandListHRPD_bandclassCDMA2000Ext[0] = " + info.supportedBandListHRPD_bandclassCDMA2000Ext[0]);
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_SupportedBandListCDMA200_eutra: supportedBandListHRPD_bandclassCDMA2000[0] = " + info.supportedBandListHRPD_bandclassCDMA2000[0]);
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_SupportedBandListCDMA200_eutra: supportedBandList1XRTTCount = " + info.supportedBandList1XRTTCount);
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_SupportedBandListCDMA200_eutra: supportedBandList1XRTT_bandclassCDMA2000Ext[0] = " + info.supportedBandList1XRTT_bandclassCDMA2000Ext[0]);
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_SupportedBandListCDMA200_eutra: supportedBandList1XRTT_bandclassCDMA2000[0] = " + info.supportedBandList1XRTT_bandclassCDMA2000[0]);

                    numOfSupportedBands_HRPD = info.supportedBandListHRPDCount;
                    supportedBandsHRPD_bandclassCDMA2000Ext = info.supportedBandListHRPD_bandclassCDMA2000Ext;
                    supportedBandsHRPD_bandclassCDMA2000 = info.supportedBandListHRPD_bandclassCDMA2000;
                    numOfSupportedBands_1xRTT = info.supportedBandList1XRTTCount;
                    supportedBands1xRTT_bandclassCDMA2000Ext = info.supportedBandList1XRTT_bandclassCDMA2000Ext;
                    supportedBands1xRTT_bandclassCDMA2000 = info.supportedBandList1XRTT_bandclassCDMA2000;
                    res = true;
                }
                else
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_SupportedBandListCDMA200_eutra: Error in messsage decode");
                    res = false;
                }

                return res;
            }

            /// <summary>
            /// Gets NeedForGaps values from the OTA UECapabilityInformation, when the message data is already available.
            /// </summary>
            /// <param name="needForGaps">True if need for gaps</param>
            /// <param name="eutraBand"></param>
            /// <param name="cdmaBand"></param>
            /// <returns>Boolean depending on the Success or Failure of the Function</returns>
            internal bool GetUECapabilityInformation_InterRATNeedForGaps_CDMA(ref bool needForGaps, LTEMessages.OTA_EUTRA_BAND eutraBand, LTEMessages.OTA_CDMA_BAND cdmaBand)
            {
                bool res;

                if (OTAdatabase.lastMessage == null)
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_InterRATNeedForGaps_CDMA: lastMessage not initialized, exit ...");
                    return false;
                }

                res = false;
                if (((LTEMessages)m_LTEMessages).GetUECapabilityInformation_InterRATNeedForGaps_CDMA(ref needForGaps, OTAdatabase.lastMessage, eutraBand, cdmaBand))
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_InterRATNeedForGaps_CDMA: needForGaps = " + needForGaps);

                    res = true;
                }
                else
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetUECapabilityInformation_InterRATNeedForGaps_CDMA: Error in messsage decode");
                    res = false;
                }

                return res;
            }

            /// <summary>
            /// Gets AdditionalParameter from the PDN connectivity request [NAS MO message], when the message data is already available.
            /// </summary>
            /// <param name="container">An output parameter of the type PCO_AdditionalParametersContainer_ts</param>
            /// <param name="id">An input parameter of the type PCO_ADDITIONAL_PARAMETERS_CONTAINER_ID</param>
            /// <param name="messageData"></param>
            /// <param name="HostMessageType"></param>
            /// <returns>Boolean depending on the Success or Failure of the Function</returns>
            internal bool GetPDNConnectivityRequest_PCO_AdditionalParameter(ref LTEMessages.PCO_AdditionalParametersContainer_ts container, LTEMessages.PCO_ADDITIONAL_PARAMETERS_CONTAINER_ID id, byte[] messageData, LTEMessages.HostRRCMessageType HostMessageType)
            {
                // This follows the same rule as GetIEByPath: non-empty bytes replace the stored
                // message before decoding, and null or empty bytes keep the previous one.
                if ((messageData != null) && (messageData.Length != 0))
                {
                    OTAdatabase.lastMessage = Encoding.ASCII.GetString(messageData, 0, messageData.Length);
                }

                return GetPDNConnectivityRequest_PCO_AdditionalParameter(ref container, id, HostMessageType);
            }

            /// <summary>
            /// Gets AdditionalParameter from the PDN connectivity request, when the message data is already available.
            /// </summary>
            /// <param name="container">An output parameter of the type PCO_AdditionalParametersContainer_ts</param>
            /// <param name="id">An input parameter of the type PCO_ADDITIONAL_PARAMETERS_CONTAINER_ID</param>
            /// <param name="HostMessageType"></param>
            /// <returns>Boolean depending on the Success or Failure of the Function</returns>
            internal bool GetPDNConnectivityRequest_PCO_AdditionalParameter(ref LTEMessages.PCO_AdditionalParametersContainer_ts container, LTEMessages.PCO_ADDITIONAL_PARAMETERS_CONTAINER_ID id, LTEMessages.HostRRCMessageType HostMessageType)
            {
                bool res;

                if (OTAdatabase.lastMessage == null)
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetPDNConnectivityRequest_PCO_AdditionalParameter: lastMessage not initialized, exit ...");
                    return false;
                }

                res = false;
                if (((LTEMessages)m_LTEMessages).GetPDNConnectivityRequest_PCO_AdditionalParameter(ref container, OTAdatabase.lastMessage, id, HostMessageType))
                {
                    // This trace builds a string from container.contents, so contents must be
                    // non-null when the decoder reports a match.
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetPDNConnectivityRequest_PCO_AdditionalParameter: container found, id = " + container.id + ", length = " + container.length + ", contents = " + new string(container.contents));
                    res = true;
                }
                else
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetPDNConnectivityRequest_PCO_AdditionalParameter: container " + id + " not found");
                    res = false;
                }

                return res;
            }

            /// <summary>
            /// Wait for the OTA LTE RRC event
            /// </summary>
            /// <param name="timeout">time out value</param>
            /// <returns>Type of the message that arrived</returns>
            internal Miroria.LTE.OTA.OTADecoder.eAAMessageTypeEnum GetMessage(int timeout)
            {
                // The result stays 0 when no message arrives before the timeout.
                Miroria.LTE.OTA.OTADecoder.eAAMessageTypeEnum messageToWait = 0;

                // With messageToWait set to Any, the first message of any type satisfies the wait.
                OTAdatabase.messageToWait = eAAMessageTypeEnum.eAAMessageType_Any;

                // The flag is cleared before the handler is attached, so an arrival from an
                // earlier wait cannot be taken for this one.
                isOTAArrived = false;

                // Install event handler, OTA timer
                RRCOTAEvent += new RRCSignalingProtocolEventQueue.LTEOTAEventHandler(Generic_RRCOTAEvent);

                DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetMessage: OTA timer started");
                // A fresh non-signalled event is made for every wait. The handler and the timer
                // both signal the one stored in OTAdatabase.
                OTAdatabase.autoEvent = new AutoResetEvent(false);

                // Instantiate a Timer object to wait for OTA event.
                Timer stateTimer = new Timer(OTATimeout,
                           OTAdatabase.autoEvent, timeout, 0);

                // Wait for the auto event to be set.
                // Either by wait-for operation called or OTA timeout
                OTAdatabase.autoEvent.WaitOne();

                // Dispose the OTA timer.
                stateTimer.Dispose();

                // Look for OTA timeout first.
                if (isOTAArrived)
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetMessage: OTA event arrived");

                    messageToWait = (Miroria.LTE.OTA.OTADecoder.eAAMessageTypeEnum)OTAdatabase.lastMessageType;
                }
                else
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetMessage: OTA event not arrived");

                    // Clean up OTA database for the next run.
                    OTACleanup();
                }

                // Remove event handler
                RRCOTAEvent -= new RRCSignalingProtocolEventQueue.LTEOTAEventHandler(Generic_RRCOTAEvent);

                return messageToWait;
            }

            /// <summary>
            /// Wait for the OTA LTE RRC event
            /// </summary>
            /// <param name="messageToWait">Message to wait for</param>
            /// <param name="timeout">time out value</param>
            /// <returns>Boolean depending on the Success or Failure of the Function</returns>
            internal bool GetMessage(Miroria.LTE.OTA.OTADecoder.eAAMessageTypeEnum messageToWait, int timeout)
            {
                bool res = false;

                // Only a message whose numeric type equals this value ends the wait. Messages of
                // other types are ignored until the timer fires.
                OTAdatabase.messageToWait = (eAAMessageTypeEnum)messageToWait;

                isOTAArrived = false;

                // Install event handler, OTA timer
                RRCOTAEvent += new RRCSignalingProtocolEventQueue.LTEOTAEventHandler(Generic_RRCOTAEvent);

                DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetMessage: OTA timer started");
                OTAdatabase.autoEvent = new AutoResetEvent(false);

                // Instantiate a Timer object to wait for OTA event.
                Timer stateTimer = new Timer(OTATimeout,
                           OTAdatabase.autoEvent, timeout, 0);

                // Wait for the auto event to be set.
                // Either by wait-for operation called or OTA timeout
                OTAdatabase.autoEvent.WaitOne();

                // Dispose the OTA timer.
                stateTimer.Dispose();

                // Look for OTA timeout first.
                if (isOTAArrived)
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetMessage: OTA event arrived");

                    res = true;
                }
                else
                {
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] GetMessage: OTA event not arrived");

                    res = false;

                    // Clean up OTA database for the next run.
                    OTACleanup();
                }

                // Remove event handler
                RRCOTAEvent -= new RRCSignalingProtocolEventQueue.LTEOTAEventHandler(Generic_RRCOTAEvent);

                return res;
            }

            /// <summary>
            /// OTA event dispatcher for RRC event
            /// </summary>
            /// <param name="messageType">Type of the message</param>
            /// <param name="messageData">A byte array with the contents of the message</param>
            private void Generic_RRCOTAEvent(int messageType, byte[] messageData)
            {
                // A message that neither matches nor meets an Any wait leaves the flag false and
                // the event unset.
                if (OTAdatabase.messageToWait == eAAMessageTypeEnum.eAAMessageType_Any)
                {
                    isOTAArrived = true;

                    // Process the OTA event
                    OTAdatabase.lastMessageType = (eAAMessageTypeEnum)messageType;
                    // The payload is stored as an ASCII string for the decode helpers, replacing
                    // whatever an earlier search stored.
                    OTAdatabase.lastMessage = Encoding.ASCII.GetString(messageData, 0, messageData.Length);

                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] Generic_RRCOTAEvent: OTAdatabase.lastMessageType = " + OTAdatabase.lastMessageType);
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] Generic_RRCOTAEvent: OTAdatabase.lastMessage = " + OTAdatabase.lastMessage);

                    // Release the wait event. We are all done for OTA indication.
                    OTAdatabase.autoEvent.Set();
                }
                else if ((int)OTAdatabase.messageToWait == messageType)
                {
                    isOTAArrived = true;

                    // Process the OTA event
                    OTAdatabase.lastMessageType = (eAAMessageTypeEnum)messageType;
                    OTAdatabase.lastMessage = Encoding.ASCII.GetString(messageData, 0, messageData.Length);

                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] Generic_RRCOTAEvent: OTAdatabase.lastMessageType = " + OTAdatabase.lastMessageType);
                    DLSLogging.Trace("[RRCSignalingProtocolEventQueue] Generic_RRCOTAEvent: OTAdatabase.lastMessage = " + OTAdatabase.lastMessage);

                    // Release the wait event. We are all done for OTA indication.
                    OTAdatabase.autoEvent.Set();
                }
            }
        }
        #endregion namespace

        [NonSerialized]
        internal DLSMain DLSRef;
        [NonSerialized]
        private RRCSignalingProtocolEventQueue m_RRCSignalingProtocolEventQueue;
        private LogicalChannel m_logicalchannel;
        private RRCMessageTypes m_message;
        private bool m_error;
        private eNodeBIDEnum m_eNodeBID;
        private int m_framenumber;
        private int m_srbID;
        private loggingState m_loggingstate;
        /// <summary>
        /// The list is static, so all step instances share one routing table. Every constructor
        /// call runs InitializeVars, which creates it only when it does not exist yet.
        /// </summary>
        private static List<PropertiesMapToSubscriber> PropertiesMapToSubscriberList;
        private string m_RRCSubscriber = "";
        private string m_timestamp = "";
        private DateTime m_datetime = default(DateTime);
        private int m_TimeOut = 0;
        private bool m_ReportEmptyQueueErrors = true;
        /// <summary>
        /// The lock object is static, so searches in all instances run one at a time.
        /// </summary>
        private static object messagelookup = new object();

        /// <summary>
        /// The logical channel to log and query
        /// </summary>
        [Category("Query Parameters")]
        public LogicalChannel RRCLogicalChannel
        {
            get { return m_logicalchannel; }
            set { m_logicalchannel = value; }
        }

        /// <summary>
        /// The RRC message type to log and query
        /// </summary>
        [Category("Query Parameters"), Browsable(true)]
        public RRCMessageTypes RRCMessage
        {
            get { return m_message; }
            set { m_message = value; }
        }

        /// <summary>
        /// The subscriber ID used by the step
        /// </summary>
        [Category("Common Parameters"), Browsable(true)]
        public string Subscriber
        {
            get { return m_RRCSubscriber; }
            set { m_RRCSubscriber = value; }
        }

        /// <summary>
        /// The eNodeB to log and query
        /// </summary>
        [Browsable(true), Category("Query Parameters")]
        public eNodeBIDEnum eNodeBID
        {
            get { return m_eNodeBID; }
            set { m_eNodeBID = value; }
        }

        /// <summary>
        /// Whether querying an empty queue without timeout is reported as an error
        /// </summary>
        [Category("Query Parameters"), Browsable(true)]
        public bool ReportEmptyQueueErrors
        {
            get { return m_ReportEmptyQueueErrors; }
            set { m_ReportEmptyQueueErrors = value; }
        }

        /// <summary>
        /// Frame number of the queried message
        /// </summary>
        [ReadOnly(true), Browsable(true), Category("Query Read Only Parameters")]
        public int FrameNumber
        {
            get { return m_framenumber; }
        }

        /// <summary>
        /// Signalling radio bearer ID of the queried message
        /// </summary>
        [Category("Query Read Only Parameters"), Browsable(true), ReadOnly(true)]
        public int SignallingRadioBearerID
        {
            get { return m_srbID; }
        }

        /// <summary>
        /// Timestamp of the queried message as a string
        /// </summary>
        [Category("Query Read Only Parameters"), Browsable(true), ReadOnly(true)]
        public string TimeStampAsString
        {
            get { return m_timestamp; }
        }

        /// <summary>
        /// Timestamp of the queried message
        /// </summary>
        [Category("Query Read Only Parameters"), ReadOnly(true), Browsable(false)]
        public DateTime TimeStamp
        {
            get { return m_datetime; }
        }

        /// <summary>
        /// Outcome of the last query
        /// </summary>
        [Browsable(true), ReadOnly(true), Category("Query Read Only Parameters"),
        Description("Indicates the outcome of the query after query is completed.")]
        public bool Error
        {
            get { return m_error; }
        }

        /// <summary>
        /// Whether the step starts or stops logging
        /// </summary>
        [Category("Logging Parameters"), Browsable(true)]
        public loggingState LoggingState
        {
            get { return m_loggingstate; }
            set { m_loggingstate = value; }
        }

        /// <summary>
        /// Maximal time in seconds to wait for a message
        /// </summary>
        [Browsable(true), Category("Query Parameters"),
        Description("Max time to wait for message (in secs). If the value is 0, just query queue, no wait, for message.")]
        public int TimeOut
        {
            get { return m_TimeOut; }
            set { m_TimeOut = value; }
        }

        /// <summary>
        /// Constructor for LogRRCSignallingQueue
        /// </summary>
        /// <param name="instance">Instance of the Development Library Services Module</param>
        public LogRRCSignalingQueue(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Destructor for LogRRCSignallingQueue
        /// </summary>
        ~LogRRCSignalingQueue()
        {
            // Note: Queue should be Unsubscribed or Disabled before removing the reference.
            m_RRCSignalingProtocolEventQueue = null;
        }

        /// <summary>
        /// Initializes RRC Signalling Queue specific parameters
        /// </summary>
        protected override void InitializeVars()
        {
            m_RRCSignalingProtocolEventQueue = new RRCSignalingProtocolEventQueue(DLSRef);
            // This default subscriber name is used when the step's Subscriber is not set.
            m_RRCSubscriber = "LTERRCSubscriber";
            m_logicalchannel = LogRRCSignalingQueue.LogicalChannel.Log_CHAN_ANY;
            m_message = LogRRCSignalingQueue.RRCMessageTypes.eAAMessageType_Any;
            m_timestamp = "00:00:00.000";
            m_error = false;
            m_eNodeBID = LogRRCSignalingQueue.eNodeBIDEnum.eNodeB_Any; 
            m_framenumber = 0;
            m_srbID = 0;
            m_loggingstate = LogRRCSignalingQueue.loggingState.StartLogging; 
            m_TimeOut = 0;
            if (PropertiesMapToSubscriberList == null)
                PropertiesMapToSubscriberList = new List<PropertiesMapToSubscriber>();
        }

        /// <summary>
        /// Clear a subscriber queue
        /// </summary>
        /// <param name="Subscriber">Subscriber ID</param>
        /// <returns>Clearing of the Queue Successful/Unsuccessful</returns>
        public DLSResultEnum Clear(String Subscriber)
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            try
            {
                DLSLogging.Trace("Clearing RRC SignalingQueue for " + Subscriber);
                m_RRCSignalingProtocolEventQueue.Clear(Subscriber);
                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception exception)
            {
                throw new DLSException("Error clearing Queue for " + Subscriber, exception);
            }
            return retVal;
        }
    
        /// <summary>
        /// Clear a subscriber queue
        /// </summary>
        /// <param name="Subscriber">Subscriber IDs</param>
        /// <returns> A list of Enums specifying the Sucess or Failure of the function </returns>
        public DLSResultEnum[] Clear(String[] Subscriber)
        {
            // A failure on one subscriber throws out of the loop, so the subscribers after it are
            // not processed and no partial array is returned.
            DLSResultEnum[] retVal =new DLSResultEnum[Subscriber.Length];
            for (int i = 0; i < Subscriber.Length; i++)
            {
                 retVal[i] = Clear(Subscriber[i]);
            }
            return retVal;
        }

        /// <summary>
        /// Get count of items currently logged for a specified subscriber
        /// </summary>
        /// <param name="Subscriber">Subscriber ID</param>
        /// <returns>Count of logged events if successful; otherwise -1</returns>
        public Int32 Count(String Subscriber)
        {
            Int32 retVal = -1;
            try
            {
                DLSLogging.Trace("Getting RRC SignalingQueue count for " + Subscriber);
                retVal = m_RRCSignalingProtocolEventQueue.Count(Subscriber);
            }
            catch (Exception exception)
            {
                throw new DLSException ("Error retrieving Queue Count for " + Subscriber, exception);
            }
            return retVal;
        }
    
        /// <summary>
        /// Get count of items currently logged for a specified subscriber
        /// </summary>
        /// <param name="Subscriber">Subscriber IDs</param>
        /// <returns>A list of Counts of logged events if successful; otherwise -1</returns>
        public Int32[] Count(String[] Subscriber)
        {
            Int32 [] retVal = new Int32 [Subscriber.Length];
            for (int i = 0; i < Subscriber.Length; i++)
            {
                retVal[i] = Count(Subscriber[i]);
            }
            return retVal;
        }
    
        /// <summary>
        /// The base Dequeue result is cast straight to the queued data type. The behaviour on an
        /// empty queue is whatever the base class does, wrapped in DLSException.
        /// </summary>
        public RRCSignalingEvent Dequeue(String Subscriber)
        {
            RRCSignalingEvent retVal = new RRCSignalingEvent();
            try
            {
                  m_RRCSignalingProtocolEventQueue.Dequeue(ref retVal.messageTimeHour, ref retVal.messageTimeMinute, ref retVal.messageTimeSecond, ref retVal.messageTimeMillisecond, ref retVal.frameNumber, ref retVal.messageType, ref retVal.messageDirection, ref retVal.transportChannel, ref retVal.logicalChannel, ref retVal.eNodeBId, ref retVal.cellId, ref retVal.srbId, ref retVal.messageData, Subscriber);
            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
            return retVal;
        }

        /// <summary>
        /// Dequeue from multiple subscribers.
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <returns>array of rrcsignaling events in the same order as the subscribers are listed in the Subscriber[]</returns>
        public RRCSignalingEvent [] Dequeue(String[] Subscriber)
        {
            RRCSignalingEvent [] retVal = new RRCSignalingEvent[Subscriber.Length];
            for (int i = 0; i < Subscriber.Length; i++)
            {
                retVal[i] = Dequeue (Subscriber[i]);
            }
            return retVal;
        }
    
        /// <summary>
        /// Gets the oldest message in the specified subscribers queue.
        /// (Doesn't really extract the message from the queue)
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <returns></returns>
        public RRCSignalingEvent Peek(String Subscriber)
        {
            RRCSignalingEvent retVal = new RRCSignalingEvent();
            try
            {
                  m_RRCSignalingProtocolEventQueue.Peek(ref retVal.messageTimeHour, ref retVal.messageTimeMinute, ref retVal.messageTimeSecond, ref retVal.messageTimeMillisecond, ref retVal.frameNumber, ref retVal.messageType, ref retVal.messageDirection, ref retVal.transportChannel, ref retVal.logicalChannel, ref retVal.eNodeBId, ref retVal.cellId, ref retVal.srbId, ref retVal.messageData, Subscriber);
                  return retVal;
            }
            catch (Exception exception)
            {
                throw new DLSException (exception);
            }
        }

        /// <summary>
        /// Gets the oldest message in the specified subscribers queue.
        /// (Doesn't really extract the message from the queue)
        /// </summary>
        /// <param name="Subscriber"></param>
        /// <returns></returns>
        public RRCSignalingEvent[] Peek(String[] Subscriber)
        {
            RRCSignalingEvent [] retVal = new RRCSignalingEvent[Subscriber.Length];
            for (int i = 0; i < Subscriber.Length; i++)
            {
                 retVal[i] = Peek(Subscriber[i]);
            }
            return retVal;
        }
      
        /// <summary>
        /// Start logging RRC Signalling protocol events to a specific subscriber and wait for events to occur.
        /// </summary>
        /// <param name="Subscriber">Subscriber ID</param>
        public DLSResultEnum StartLogging(String Subscriber)
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            try
            {
                DLSLogging.Trace("DevelopmentLibraryServices.SS.LTE.eNodeB.LogRRCSignalingQueue.StartLogging for Subscriber:" + Subscriber);

                // The LTE event is attached only when the first subscriber starts, so several
                // subscribers share a single handler.
                if (m_RRCSignalingProtocolEventQueue.SubscriberCount == 0)
                {
                    DLSLogging.Trace("Subscribe to Events for first Subscriber :" + Subscriber);
                    m_RRCSignalingProtocolEventQueue.SubscribeToEvents();
                }
                DLSLogging.Trace("Enable Queue for Subscriber :" + Subscriber);
                m_RRCSignalingProtocolEventQueue.Enable(Subscriber, eNodeBID, RRCLogicalChannel, RRCMessage);

                DLSLogging.Trace("Start Logging for Subscriber :" + Subscriber);
                m_RRCSignalingProtocolEventQueue.StartLogging(Subscriber);

                // Listening is switched on only after the queue is ready, so messages that arrive
                // at once are routed.
                LTEMessages m_LTEMessages = DLSRef.SS.LTE.GetLTEMessageInstFromPlatform();
                if (m_LTEMessages != null && m_LTEMessages.Listen == false)
                    m_LTEMessages.Listen = true;

                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception exception)
            {
                DLSLogging.Trace("StartLogging(String) Exception " +
                    ":Message = " + exception.Message +
                    ", StackTrace " + exception.StackTrace +
                    ", TargetSite " + exception.TargetSite +
                    ", InnerException.Message " + (exception.InnerException != null ? exception.InnerException.Message : ""));
                throw new DLSException(exception);
            }
            return retVal;
        }
    
        /// <summary>
        /// Start logging RRC Signalling protocol events all the specified subscribers and wait for events to occur.
        /// </summary>
        /// <param name="Subscriber">Subscriber IDs</param>
        /// <returns>An array of list of success or failures of the function</returns>
        public DLSResultEnum[] StartLogging(String[] Subscriber)
        {
            DLSResultEnum[] retVal = new DLSResultEnum[Subscriber.Length];
            for (int i = 0; i < Subscriber.Length; i++)
            {
                retVal[i] = StartLogging(Subscriber[i]);
            }
            return retVal;
        }

        /// <summary>
        /// Stop logging RRC Signalling protocol events to a specific subscriber.
        /// </summary>
        /// <param name="Subscriber">Subscriber ID</param>        
        public DLSResultEnum StopLogging(String Subscriber)
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            try
            {
                DLSLogging.Trace("DevelopmentLibraryServices.SS.LTE.eNodeB.LogRRCSignalingQueue.StopLogging for Subscriber:" + Subscriber);

                // Stopping with no active subscribers is treated as an error.
                if (m_RRCSignalingProtocolEventQueue.SubscriberCount == 0)
                    throw new DLSException("There are no subscribers currently logging");

                DLSLogging.Trace("Stop Logging for Subscriber :" + Subscriber);
                m_RRCSignalingProtocolEventQueue.StopLogging(Subscriber);
                DLSLogging.Trace("DISABLE QUEUE for Subscriber :" + Subscriber);
                m_RRCSignalingProtocolEventQueue.Disable(Subscriber, eNodeBID, RRCLogicalChannel, RRCMessage);

                // The LTE event is detached once the last subscriber is disabled, which mirrors
                // the attach in StartLogging.
                if (m_RRCSignalingProtocolEventQueue.SubscriberCount == 0)
                {
                    DLSLogging.Trace("UNSubscribe TO EVENTS FOR FISRT SUBSCRIBER :" + Subscriber);
                    m_RRCSignalingProtocolEventQueue.UnsubscribeToEvents();
                }

                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
            return retVal;
        }

        /// <summary>
        /// Stop logging RRC Signalling protocol events to a all the specified subscriber and wait for events to occur.
        /// </summary>
        /// <param name="Subscriber">Subscriber IDs</param>        
        /// <returns>An array of list of success or failures of the function</returns>
        public DLSResultEnum[] StopLogging(String[] Subscriber)
        {
            DLSResultEnum[] retVal = new DLSResultEnum[Subscriber.Length];
            for (int i = 0; i < Subscriber.Length; i++)
            {
                retVal[i] = StopLogging(Subscriber[i]);
            }
            return retVal;
        }
      
        /// <summary>
        /// Query an RRC Signalling message from LTE RRC protocol queue according to the specified search criteria.
        /// </summary>
        /// <returns></returns>
        public DLSResultEnum Query()
        {
            DLSResultEnum success = DLSResultEnum.DLS_SUCCESS;
            RRCSignalingEvent tempValue = new RRCSignalingEvent();
            int messageindex;

            DLSLogging.Trace("Inside LogRRCSignalingQueue.Query()");
            
            try
            {
                DLSLogging.Trace("m_rrcsubscriber =" + m_RRCSubscriber +
                    ", m_message =" + m_message.ToString() +
                    ", message number =" + (int)m_message +
                    ", logical channel =" + m_logicalchannel.ToString() + 
                    ", eNodeBID = " + eNodeBID +
                    ", time out = " + m_TimeOut.ToString()
                    );

                DLSMain.InstrumentAPITrace("Query RRC Message : RRCSubscriber =" + m_RRCSubscriber +
                    ", Message =" + m_message.ToString() +
                    ", Message Type =" + (int)m_message +
                    ", logical channel =" + m_logicalchannel.ToString() +
                    ", eNodeBID = " + eNodeBID.ToString());

                messageindex = 0;

                // The search uses the step's properties. TimeOut is in seconds, and 0 means a
                // single non-blocking search.
                tempValue = FindMessage(m_RRCSubscriber, (int)m_message, m_logicalchannel, (int)m_eNodeBID, out messageindex, m_TimeOut);

                DLSLogging.Trace(DLSLogging.DLSFilter.USR_INFO, "Query RRC Message : RRCSubscriber =" + m_RRCSubscriber +
                    ", Message =" + m_message.ToString() +
                    ", Message Type =" + (int)m_message +
                    ", logical channel =" + m_logicalchannel.ToString() +
                    ", eNodeBID = " + eNodeBID.ToString());

                DLSLogging.Trace("Messageindex = " + messageindex);

                if (messageindex != -1)
                {
                    m_error = false;

					// The fields are not zero-padded. For example, 9 h 5 min 3 s 7 ms becomes
					// "9:5:3.7".
					m_timestamp = tempValue.messageTimeHour.ToString() + ":" + 
					              tempValue.messageTimeMinute.ToString() + ":" + 
                                  tempValue.messageTimeSecond.ToString() + "." + 
                                  tempValue.messageTimeMillisecond.ToString();
                    
                    // Only the time of day is meaningful. The date part stays at DateTime's
                    // minimum.
                    m_datetime = default(DateTime);
                    m_datetime = m_datetime.AddHours(tempValue.messageTimeHour);
                    m_datetime = m_datetime.AddMinutes(tempValue.messageTimeMinute);
                    m_datetime = m_datetime.AddSeconds(tempValue.messageTimeSecond);
                    m_datetime = m_datetime.AddMilliseconds(tempValue.messageTimeMillisecond);

                    // The stored station number is cast onto the enum after subtracting 1, and
                    // it replaces the step's eNodeBID property. A later Query filters with that
                    // value.
                    m_eNodeBID = (LogRRCSignalingQueue.eNodeBIDEnum)(tempValue.eNodeBId - 1);
                    m_framenumber = tempValue.frameNumber;
                    m_srbID = tempValue.srbId;

                    DLSLogging.Trace("Timestamp = " + m_timestamp + ", m_eNodeBID = " + m_eNodeBID +
                        ", m_framenumber = " + m_framenumber + ", srbId = " + m_srbID + ", Message = " + tempValue.messageData.GetLength(0) + tempValue.messageData.ToString());

                    DLSMain.InstrumentAPITrace("Query Result : Message Timestamp = " + m_timestamp +
                        ", eNodeBID = " + m_eNodeBID +
                        ", Frame Number = " + m_framenumber + 
                        ", Signaling Radio Bearer Id = " + m_srbID);
                    
                }
                else
                {
                    m_error = true;
                    success = DLSResultEnum.DLS_ERROR;
                }
            }
            catch (Exception e)
            {
                success = DLSResultEnum.DLS_ERROR;
                throw new DLSError("Error Occured During LogRRCSignallingQueue.Query() : ", e);
            }
            return success;
        }

        /// <summary>
        /// Start LTE RRC Signalling capturing (logging), for the subscriber specified in the step.
        /// </summary>
        /// <returns>Success or Failure of the function</returns>
        public override DLSResultEnum StartLogging()
        {
            DLSResultEnum success = DLSResultEnum.DLS_SUCCESS;
            DLSLogging.Trace("Executing LogRRCSignallingQueue.Startlogging() : Logging State = " + m_loggingstate.ToString());
            try
            {
                // This single entry point either starts or stops logging, depending on
                // LoggingState.
                if (loggingState.StartLogging == m_loggingstate)
                {
                    DLSLogging.Trace("LogRRCSignallingQueue.StartLogging(Subscriber) : Subscriber = " + m_RRCSubscriber);
                    StartLogging(m_RRCSubscriber);

                    DLSMain.InstrumentAPITrace("Start Logging successful for Subscriber : " + m_RRCSubscriber);
                }
                else
                {
                    DLSLogging.Trace("LogRRCSignallingQueue.StopLogging(Subscriber) : Subscriber = " + m_RRCSubscriber);
                    StopLogging(m_RRCSubscriber);

                    DLSMain.InstrumentAPITrace("Stop Logging successful for Subscriber : " + m_RRCSubscriber);
                }
                return success;
            }
            catch (Exception e)
            {
                success = DLSResultEnum.DLS_ERROR;
                throw new DLSError("Error Occured during LogRRCSignallingQueue.Startlogging() : ", e);
            }
        }

        /// <summary>
        /// Stop LTE RRC Signalling capturing
        /// </summary>
        /// <returns>Success of the function</returns>
        public override DLSResultEnum StopLogging()
        {
            // Stopping is done through StartLogging with LoggingState set to StopLogging. This
            // override only reports success.
            return DLSResultEnum.DLS_SUCCESS;
        }

        /// <summary>
        /// Gets Establishment Cause described in RRCConnectionRequest message
        /// </summary>
        /// <param name="cause">A string to store the establishment cause</param>
        /// <returns>Boolean depending on the Success or Failure of the Function</returns>
        public bool GetRRCConnectionRequest_establishmentCause(ref string cause)
        {
            return m_RRCSignalingProtocolEventQueue.GetRRCConnectionRequest_establishmentCause(ref cause);
        }

        /// <summary>
        /// Gets FeatureGroupIndicator values from the OTA UECapabilityInformation, when the message data is already available.
        /// </summary>
        /// <param name="value">A string to hold the feature group indicator value</param>
        /// <param name="indicator_number">The index of the indicator in the list</param>
        /// <returns>Boolean depending on the Success or Failure of the Function</returns>
        public bool GetFeatureGroupIndicator_eutra(ref byte value, int indicator_number)
        {
            // The indicator number must be between 1 and 32 inclusive, because the inner getter
            // indexes the array with indicator_number - 1.
            if (indicator_number <= 0 || indicator_number > 32)
            {
                throw new DLSException("Error: GetFeatureGroupIndicator has invalid argument - indicator_number should be between 1 and 32");
            }
            else
            {
                return m_RRCSignalingProtocolEventQueue.GetFeatureGroupIndicator_eutra(ref value, indicator_number);
            }
        }

        /// <summary>
        /// Gets BandInfo values from the OTA UECapabilityInformation, when the message data is already available.
        /// </summary>
        /// <param name="numOfSupportedBands">A string to  hold the number of Supported Bands</param>
        /// <param name="supportedBands">A string to hold the Supported Bands</param>
        /// <param name="interFreqNeedForGaps">A string to hold the interFreqNeedForGaps</param>
        /// <param name="interRAT_NeedForGaps"> A string to hold the interRAT_NeedForGaps</param>
        /// <returns>Boolean depending on the Success or Failure of the Function</returns>

        public bool GetUECapabilityInformation_BandInfo_eutra(ref byte numOfSupportedBands, ref byte[] supportedBands, ref byte[] interFreqNeedForGaps, ref byte[] interRAT_NeedForGaps)
        {
            return m_RRCSignalingProtocolEventQueue.GetUECapabilityInformation_BandInfo_eutra(ref numOfSupportedBands, ref supportedBands, ref interFreqNeedForGaps, ref interRAT_NeedForGaps);
        }

        /// <summary>
        /// Gets GPSUMTSFDD values from the OTA UECapabilityInformation, when the message data is already available.
        /// </summary>
        /// <param name="numOfSupportedBands_UTRA_FDD">A string to hold the number of Supported Bands in UTRA FDD</param>
        /// <param name="supportedBandsUTRA_FDDExt">A string to hold the supported Bands in UTRA FDD Extended</param>
        /// <param name="supportedBandsUTRA_FDD">A string to hold the supported Bands in UTRA FDD</param>
        /// <returns>Boolean depending on the Success or Failure of the Function</returns>
        public bool GetUECapabilityInformation_SupportedBandListUtra_FDD_eutra (ref byte numOfSupportedBands_UTRA_FDD, ref byte[] supportedBandsUTRA_FDDExt, ref byte[] supportedBandsUTRA_FDD)
        {
            return m_RRCSignalingProtocolEventQueue.GetUECapabilityInformation_SupportedBandListUtra_FDD_eutra(ref numOfSupportedBands_UTRA_FDD, ref supportedBandsUTRA_FDDExt, ref supportedBandsUTRA_FDD);
        }

        /// <summary>
        /// Gets SupportedBandListCDMA200 values from the OTA UECapabilityInformation, when the message data is already available.
        /// </summary>
        /// <param name="numOfSupportedBands_HRPD">A string to hold the number of Supported Bands for HRPD</param>
        /// <param name="supportedBandsHRPD_bandclassCDMA2000Ext">A string to hold the number of Supported Bands for HRPD bandClassCDMA 2000</param>
        /// <param name="supportedBandsHRPD_bandclassCDMA2000">A string to hold the number of Supported Bands for 1xRTT bandClassCDMA 2000</param>
        /// <param name="numOfSupportedBands_1xRTT">A string to hold the number of Supported Bands for 1xRTT</param>
        /// <param name="supportedBands1xRTT_bandclassCDMA2000Ext">A string to hold the number of Supported Bands for 1xRTT bandClassCDMA 2000 Extended</param>
        /// <param name="supportedBands1xRTT_bandclassCDMA2000">A string to hold the number of Supported Bands for 1xRTT bandClassCDMA 2000 </param>
        /// <returns>Boolean depending on the Success or Failure of the Function</returns>
        public bool GetUECapabilityInformation_SupportedBandListCDMA200_eutra(ref byte numOfSupportedBands_HRPD, ref byte[] supportedBandsHRPD_bandclassCDMA2000Ext, ref byte[] supportedBandsHRPD_bandclassCDMA2000, ref byte numOfSupportedBands_1xRTT, ref byte[] supportedBands1xRTT_bandclassCDMA2000Ext, ref byte[] supportedBands1xRTT_bandclassCDMA2000)
        {
            return m_RRCSignalingProtocolEventQueue.GetUECapabilityInformation_SupportedBandListCDMA200_eutra(ref numOfSupportedBands_HRPD, ref supportedBandsHRPD_bandclassCDMA2000Ext, ref supportedBandsHRPD_bandclassCDMA2000, ref numOfSupportedBands_1xRTT, ref supportedBands1xRTT_bandclassCDMA2000Ext, ref supportedBands1xRTT_bandclassCDMA2000);
        }

        /// <summary>
        /// Gets NeedForGaps values from the OTA UECapabilityInformation, when the message data is already available.
        /// </summary>
        /// <param name="needForGaps">True if need for Gaps</param>
        /// <param name="eutraBand">Selects the Eutra Band</param>
        /// <param name="cdmaBand">Selects the CDMA Band</param>
        /// <returns>Boolean depending on the Success or Failure of the Function</returns>
        public bool GetUECapabilityInformation_InterRATNeedForGaps_CDMA(ref bool needForGaps, LTEMessages.OTA_EUTRA_BAND eutraBand, LTEMessages.OTA_CDMA_BAND cdmaBand)
        {
            return m_RRCSignalingProtocolEventQueue.GetUECapabilityInformation_InterRATNeedForGaps_CDMA(ref needForGaps, eutraBand, cdmaBand);
        }

        /// <summary>
        /// Gets AdditionalParameter from the PDN connectivity request, when the message data is already available.
        /// </summary>
        /// <param name="container">An output parameter of the type PCO_AdditionalParametersContainer_ts</param>
        /// <param name="id">An input parameter of the type PCO_ADDITIONAL_PARAMETERS_CONTAINER_ID</param>
        /// <param name="HostMessageType">Input type of the host/eNodeB message under consideration</param>
        /// <returns>Boolean depending on the Success or Failure of the Function</returns>
        public bool GetPDNConnectivityRequest_PCO_AdditionalParameter(ref LTEMessages.PCO_AdditionalParametersContainer_ts container, LTEMessages.PCO_ADDITIONAL_PARAMETERS_CONTAINER_ID id, LTEMessages.HostRRCMessageType HostMessageType)
        {
            return m_RRCSignalingProtocolEventQueue.GetPDNConnectivityRequest_PCO_AdditionalParameter(ref container, id, HostMessageType);
        }

        /// <summary>
        /// Gets AdditionalParameter from the PDN connectivity request, when the message data is already available.
        /// </summary>
        /// <param name="container">An output parameter of the type PCO_AdditionalParametersContainer_ts</param>
        /// <param name="id">An input parameter of the type PCO_ADDITIONAL_PARAMETERS_CONTAINER_ID</param>
        /// <param name="MessageData">A byte array that will hold the message data</param>
        /// <param name="HostMessageType">Input type of the host/eNodeB message under consideration</param>
        /// <returns>Boolean depending on the Success or Failure of the Function</returns>
        public bool GetPDNConnectivityRequest_PCO_AdditionalParameter(ref LTEMessages.PCO_AdditionalParametersContainer_ts container, LTEMessages.PCO_ADDITIONAL_PARAMETERS_CONTAINER_ID id, byte[] MessageData, LTEMessages.HostRRCMessageType HostMessageType)
        {
            return m_RRCSignalingProtocolEventQueue.GetPDNConnectivityRequest_PCO_AdditionalParameter(ref container, id, MessageData, HostMessageType);
        }

        /// <summary>
        /// Search for a message in RRC protocol queue based on Search criterion and Start From index.
        /// </summary>
        /// <param name="Subscriber">Subscriber ID</param>
        /// <param name="MessageType">The Message Type to query for</param>
        /// <param name="logicalChannel">The logical channel to be queried</param>
        /// <param name="eNodebID">eNodeB ID</param>
        /// <param name="messageindex">An integer to return message index</param>
        /// <param name="timeOut">Timeout in seconds, to wait for the queue to get the message. If value is 0 - no wait</param>
        /// <returns></returns>
        public RRCSignalingEvent FindMessage(String Subscriber, int MessageType, LogicalChannel logicalChannel, int eNodebID, out int messageindex, int timeOut)
        {
            SearchCriterionEnum SearchCriterion = SearchCriterionEnum.FindFirst;
            int StartFromIndex = 0;
            return WaitMessage(Subscriber, MessageType, logicalChannel, eNodebID, out messageindex, SearchCriterion, StartFromIndex, timeOut);
        }   

        /// <summary>
        /// Wait for a message to be queued (in LTE RRC protocol queue) according to the specified search criteria and timeout.
        /// </summary>
        /// <param name="Subscriber">Subscriber ID</param>
        /// <param name="MessageType">The Message Type to query for</param>
        /// <param name="logicalChannel">The logical channel to be queried</param>
        /// <param name="eNodebID">eNodeB ID</param>
        /// <param name="messageindex">An integer to return message index</param>
        /// <param name="SearchCriterion">Search Criterion</param>
        /// <param name="StartFromIndex">Start from index to search the message</param>
        /// <param name="timeOut">Maximal amount of seconds to wait for the message if not found. Zero means non-blocking call</param>
        /// <returns></returns>
        public RRCSignalingEvent WaitMessage(string Subscriber, int MessageType, LogicalChannel logicalChannel, int eNodebID, out int messageindex, SearchCriterionEnum SearchCriterion, int StartFromIndex, int timeOut)
        {
            // A timeout of 0 does exactly one search and returns whatever it finds.
            if (timeOut == 0)
                return FindMessage(Subscriber, MessageType, logicalChannel, eNodebID, out messageindex, SearchCriterion, StartFromIndex);

            RRCSignalingEvent retVal = new RRCSignalingEvent();
            DateTime timeStart = DateTime.Now;
            // The search criteria travel in the same fields that receive the result. On a match
            // they are overwritten; if nothing matches, they come back as given.
            retVal.messageType = MessageType;
            retVal.logicalChannel = logicalChannel;
            retVal.eNodeBId = eNodebID;
            messageindex = -1;

            // The loop polls every 500 ms until timeOut seconds have passed. For example, with
            // timeOut 3 there are about six searches. After the time runs out, messageindex stays
            // -1.
            while ((DateTime.Now - timeStart) < TimeSpan.FromSeconds(timeOut))
            {
                try
                {
                    // Searching stops when messageIndex is found (!= -1).
                    m_RRCSignalingProtocolEventQueue.FindMessage(ref retVal.messageTimeHour, ref retVal.messageTimeMinute, ref retVal.messageTimeSecond, ref retVal.messageTimeMillisecond, ref retVal.frameNumber, ref retVal.messageType, ref retVal.messageDirection, ref retVal.transportChannel, ref retVal.logicalChannel, ref retVal.eNodeBId, ref retVal.cellId, ref retVal.srbId, ref retVal.messageData, out messageindex, Subscriber, SearchCriterion, StartFromIndex);
                    if (messageindex != -1)
                    {
                        DLSLogging.Trace("FindMessage.messageData Length = " + retVal.messageData.Length);
                        break;
                    }
                }
                catch (Exception exception)
                {
                    throw new DLSException(exception);
                }

                // Nothing was found in the queue - let someone add a message in background...
                Thread.Sleep(500);
            }            

            return retVal;
        }
        /// <summary>
        /// Search for a message in RRC protocol queue based on Search criterion and Start From index.
        /// </summary>
        /// <param name="Subscriber">Subscriber ID</param>
        /// <param name="MessageType">The Message Type to query for</param>
        /// <param name="logicalChannel">The logical channel to be queried</param>
        /// <param name="eNodebID">eNodeB ID</param>
        /// <param name="messageindex">An integer to return message index</param>
        /// <param name="SearchCriterion">Search Criterion</param>
        /// <param name="StartFromIndex">Start from index to search the message</param>
        /// <returns></returns>
        public RRCSignalingEvent FindMessage(String Subscriber, int MessageType, LogicalChannel logicalChannel, int eNodebID, out int messageindex, SearchCriterionEnum SearchCriterion, int StartFromIndex)
        {
            RRCSignalingEvent retVal = new RRCSignalingEvent();
            retVal.messageType = MessageType;
            retVal.logicalChannel = logicalChannel;
            retVal.eNodeBId = eNodebID;
            try
            {
                m_RRCSignalingProtocolEventQueue.FindMessage(ref retVal.messageTimeHour, ref retVal.messageTimeMinute, ref retVal.messageTimeSecond, ref retVal.messageTimeMillisecond, ref retVal.frameNumber, ref retVal.messageType, ref retVal.messageDirection, ref retVal.transportChannel, ref retVal.logicalChannel, ref retVal.eNodeBId, ref retVal.cellId, ref retVal.srbId, ref retVal.messageData, out messageindex, Subscriber, SearchCriterion, StartFromIndex);
                if (messageindex != -1)
                    DLSLogging.Trace("FindMessage.messageData Length = " + retVal.messageData.Length);
                return retVal;
            }
            catch (Exception exception)
            {
                throw new DLSException(exception);
            }
        }

        /// <summary>
        /// Gets a protocol event element based on an arbitrary path and value, when the message data is already available.
        /// </summary>
        /// <param name="value">A string to store value</param>
        /// <param name="path">Path of the IE element</param>
        /// <param name="valueHEX">Holds the value of the IE element in HEX</param>
        /// <returns>Boolean depending on the Success or Failure of the Function</returns>
        internal bool GetIEByPath(ref string value, string path, ref string valueHEX)
        {
            // This form always uses an absolute path and occurrence 0 on the stored message.
            return m_RRCSignalingProtocolEventQueue.GetIEByPath(ref value, path, true, 0, ref valueHEX);
        }

        /// <summary>
        /// Gets a protocol event element based on an arbitrary path and value, when message data is going to be supplied.
        /// </summary>
        /// <param name="value">A string to store value</param>
        /// <param name="path">Path of the IE element</param>
        /// <param name="messageData">A byte array with message information</param>
        /// <param name="UseAbsolutePath">Indicates whether the search should use the absolute path</param>
        /// <param name="Occurrence">Which occurrence to search</param>
        /// <param name="valueHEX">Holds the value of the IE element in HEX</param>
        /// <returns>Boolean depending on the Success or Failure of the Function</returns>
        internal bool GetIEByPath(ref string value, string path, byte[] messageData, bool UseAbsolutePath, int Occurrence, ref string valueHEX)
        {
            return m_RRCSignalingProtocolEventQueue.GetIEByPath(ref value, path, messageData, UseAbsolutePath, Occurrence, ref valueHEX);
        }

        /// <summary>
        /// Wait for LTE RRC specific message.
        /// </summary>
        /// <param name="timeout">Timeout value</param>
        public Miroria.LTE.OTA.OTADecoder.eAAMessageTypeEnum GetMessage(int timeout)
        {
            return m_RRCSignalingProtocolEventQueue.GetMessage(timeout);
        }

        /// <summary>
        /// Wait for LTE RRC specific message.
        /// </summary>
        /// <param name="messageType">Message type to wait for</param>
        /// <param name="timeout">Timeout value</param>
        public bool GetMessage(Miroria.LTE.OTA.OTADecoder.eAAMessageTypeEnum messageType, int timeout)
        {
            return m_RRCSignalingProtocolEventQueue.GetMessage(messageType, timeout);
        }
    }
}
