/*
 * Captures GERAN RR signaling messages reported by the network emulator and serves them to script
 * steps through per-subscriber queues. GeranRRQueue wraps a private
 * GeranRRSignalingProtocolEventQueue built on EventQueue. Its event handler unpacks each report
 * into a GeranRRSignalingProtocolEventQueueData record and enqueues it, and Dequeue and Peek copy
 * a record's fields into the public GERANRRSignalingEvent struct. StartLogging(subscriber)
 * subscribes to instrument events when there are no subscribers yet, then enables and starts that
 * subscriber. StopLogging(subscriber) reverses those steps and unsubscribes once the count reaches
 * zero. The parameterless StartLogging runs one of the two for the configured Subscriber,
 * depending on LoggingState.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using DevelopmentLibraryServices.Instruments;
using Miroria.Interop.UTSInterface;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.GSM
{
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public partial class GeranRRQueue : BaseLoggingStep
    {
        /// <summary>
        /// Not serialized. It is handed to the inner queue when InitializeVars runs.
        /// </summary>
        [NonSerialized]
        internal DLSMain DLSRef;

        #region PRIVATE DATA_MEMBERS
        /// <summary>
        /// Not serialized, so after deserialization this is null. Every queue method below then
        /// fails with a NullReferenceException until InitializeVars runs again.
        /// </summary>
        [NonSerialized]
        private GeranRRSignalingProtocolEventQueue m_GeranRRSignalingProtocolEventQueue;

        /// <summary>
        /// Selects what the parameterless StartLogging does; InitializeVars sets it to
        /// StartLogging.
        /// </summary>
        private loggingState m_loggingstate;

        /// <summary>
        /// Subscriber name used only by the parameterless StartLogging. The per-call methods take
        /// their own name, and InitializeVars defaults this one to "GeranRRQueue".
        /// </summary>
        private string m_Subscriber;
        #endregion PRIVATE DATA_MEMBERS

        /// <summary>
        /// Constructor for GeranRRQueue Class
        /// </summary>
        /// <param name="instance"></param>
        public GeranRRQueue(DLSMain instance)
        {
            // DLSRef must be set before InitializeVars, because the inner queue is built from it.
            DLSRef = instance;
            InitializeVars();
        }
        /// <summary>
        /// Destructor for GeranRRQueue class
        /// </summary>
        ~GeranRRQueue()
        {
            // Only drops the reference. It does not stop logging or unsubscribe; that is left to
            // the inner queue's finalizer.
            m_GeranRRSignalingProtocolEventQueue = null;
        }
        #region PRIVATE METHODS
        protected override void InitializeVars()
        {
            try
            {
                m_GeranRRSignalingProtocolEventQueue = new GeranRRSignalingProtocolEventQueue(DLSRef);

                m_loggingstate = loggingState.StartLogging;

                m_Subscriber = "GeranRRQueue";
               
            }
            catch
            {
                // Rethrowing with a bare throw keeps the original stack trace, so a failure
                // building the inner queue fails this constructor.
                throw;
            }
        }
        #endregion
        #region PUBLIC METHODS AND PROPERTIES
        // BEGIN Queue Methods

        public DLSResultEnum Clear(string Subscriber)   //Clear Queue
        {
            DLSResultEnum _Result = DLSResultEnum.DLS_ERROR;
            try
            {
                DLSLogging.Trace("Clearing GERANRRSignalingQueue for " + Subscriber);
                this.m_GeranRRSignalingProtocolEventQueue.Clear(Subscriber);
                _Result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception _exp)
            {
                throw new DLSException("Error clearing Queue for " + Subscriber, _exp);
            }
            return _Result;
        }

        public int Count(string Subscriber) //Get Queue Count
        {

            // -1 is only the starting value. A failure throws, so the caller always gets the count
            // reported by the inner queue.
            int QueueCount = -1;
            try
            {
                DLSLogging.Trace("Getting RR SignalingQueue count for " + Subscriber);
                QueueCount = this.m_GeranRRSignalingProtocolEventQueue.Count(Subscriber);
               
            }
            catch (Exception _exp)
            {
                throw new DLSException("Error retrieving Queue Count for " + Subscriber, _exp);
            }
            
            return QueueCount;
        }

        public GERANRRSignalingEvent Dequeue(string Subscriber) //Dequeue
        {
            // Unlike Clear and Count, there is no try here, so whatever the inner Dequeue throws
            // reaches the caller unwrapped. The struct is filled field by field through ref
            // arguments.
            GERANRRSignalingEvent geranrrSignalingEvent = new GERANRRSignalingEvent();
            this.m_GeranRRSignalingProtocolEventQueue.Dequeue(ref geranrrSignalingEvent.messageType,
                                                              ref geranrrSignalingEvent.messageDirection,
                                                              ref geranrrSignalingEvent.bscId,
                                                              ref geranrrSignalingEvent.btsId,
                                                              ref geranrrSignalingEvent.transportChannel,
                                                              ref geranrrSignalingEvent.l2PseudoLengthIncluded,
                                                              ref geranrrSignalingEvent.rrShortPd,
                                                              ref geranrrSignalingEvent.frameNumber,
                                                              ref geranrrSignalingEvent.messageLength,
                                                              ref geranrrSignalingEvent.messageData,
                                                              Subscriber);

            return geranrrSignalingEvent;
        }

        public GERANRRSignalingEvent Peek(string Subscriber)  //Peek
        {
            // Same copy as Dequeue, with the same lack of wrapping. messageData is the stored
            // array itself, not a copy, so changing it alters what a later Peek or Dequeue
            // returns.
            GERANRRSignalingEvent geranrrSignalingEvent = new GERANRRSignalingEvent();
            m_GeranRRSignalingProtocolEventQueue.Peek(ref geranrrSignalingEvent.messageType,
                                                              ref geranrrSignalingEvent.messageDirection,
                                                              ref geranrrSignalingEvent.bscId,
                                                              ref geranrrSignalingEvent.btsId,
                                                              ref geranrrSignalingEvent.transportChannel,
                                                              ref geranrrSignalingEvent.l2PseudoLengthIncluded,
                                                              ref geranrrSignalingEvent.rrShortPd,
                                                              ref geranrrSignalingEvent.frameNumber,
                                                              ref geranrrSignalingEvent.messageLength,
                                                              ref geranrrSignalingEvent.messageData,
                                                              Subscriber);

            return geranrrSignalingEvent;      
         }
        // END Queue Methods

        public DLSResultEnum StartLogging(string Subscriber)  //Start Queue
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                // Event subscription happens only for the first subscriber, and the count is read
                // before Enable runs. For example, starting A on an empty queue subscribes;
                // starting B afterwards finds a nonzero count and skips the subscription.
                if (m_GeranRRSignalingProtocolEventQueue.SubscriberCount == 0)
                {
                    m_GeranRRSignalingProtocolEventQueue.SubscribeToEvents();
                }
                // Enable comes before StartLogging. If the count then reads 1, Enable also
                // switches on the instrument's RR event flag.
                this.m_GeranRRSignalingProtocolEventQueue.Enable(Subscriber);
                this.m_GeranRRSignalingProtocolEventQueue.StartLogging(Subscriber);
                 result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return result;
        }

        public DLSResultEnum StopLogging(string Subscriber)
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                // This DLSException is caught below and wrapped in a second DLSException.
                if (m_GeranRRSignalingProtocolEventQueue.SubscriberCount == 0)
                    throw new DLSException("There are no subscribers currently logging");

                // Stop and Disable run before the count check, so the unsubscribe fires only when
                // this subscriber was the last one. In that case Disable has already cleared the
                // instrument flag.
                this.m_GeranRRSignalingProtocolEventQueue.StopLogging(Subscriber);
                this.m_GeranRRSignalingProtocolEventQueue.Disable(Subscriber);
                if (m_GeranRRSignalingProtocolEventQueue.SubscriberCount == 0)
                {
                    m_GeranRRSignalingProtocolEventQueue.UnsubscribeToEvents();
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return result;
        }
        #endregion
        #region PROPERTIES
        [Browsable(true)]
        [Category("Logging Parameters")]
        public loggingState LoggingState
        {
            get
            {
                return m_loggingstate;
            }
            set
            {
                m_loggingstate = value;
            }
        }

        [Browsable(true)]
        [Category("Common Parameters")]
        public string Subscriber //Queue
        {
            get
            {
                return m_Subscriber;
            }
            set
            {
                m_Subscriber = value;
            }
        }
        #endregion
        #region EXECUTABLE METHODS
        /// <summary>
        /// Despite its name, this is the entry point for both directions: when LoggingState is
        /// StopLogging, it calls StopLogging(Subscriber).
        /// </summary>
        public DLSResultEnum StartLogging()
        {
            DLSResultEnum _result = DLSResultEnum.DLS_ERROR;

            DLSLogging.Trace("Executing GeranRRQueue.Startlogging() : Logging State = " + m_loggingstate.ToString());

            try
            {
                if (m_loggingstate == loggingState.StartLogging)//Start queue
                {
                    DLSLogging.Trace("GeranRRQueue.StartLogging(Subscriber) : Subscriber = " + this.m_Subscriber);
                    StartLogging(this.m_Subscriber);

                    DLSMain.InstrumentAPITrace("Start Logging successful for Subscriber : " + this.m_Subscriber);
                }
                else // Stop queue
                {
                    DLSLogging.Trace("GeranRRQueue.StopLogging(Subscriber) : Subscriber = " + this.m_Subscriber);
                    StopLogging(this.m_Subscriber);

                    DLSMain.InstrumentAPITrace("Stop Logging successful for Subscriber : " + this.m_Subscriber);
                }
                _result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                _result = DLSResultEnum.DLS_ERROR;
                // Any failure, including the wrapped DLSException from the per-subscriber methods,
                // leaves as a DLSError. The method either returns DLS_SUCCESS or throws.
                throw new DLSError("Error Occured during GeranRRQueue.Startlogging() : ", e);
            }
            return _result;
        }

        /// <summary>
        /// Does nothing and reports success. Stopping is done by setting LoggingState to
        /// StopLogging and then calling StartLogging().
        /// </summary>
        public override DLSResultEnum StopLogging()
        {
            return DLSResultEnum.DLS_SUCCESS;
        }

        #endregion
        #region ADDITIONALDECLARATIONS

        /// <summary>
        /// Internal record held in the queue. It mirrors GERANRRSignalingEvent field for field, so
        /// Dequeue and Peek can copy it across.
        /// </summary>
        private class GeranRRSignalingProtocolEventQueueData
        {
            public int messageType;
            public MessageDirection messageDirection;
            public int bscId;
            public int btsId;
            public int transportChannel;
            public int l2PseudoLengthIncluded;
            public int rrShortPd;
            public int frameNumber;
            public int messageLength;
            public byte[] messageData;
        }

        private partial class GeranRRSignalingProtocolEventQueue : EventQueue
        {
            /// <summary>
            ///  Event flag for GERAN RR protocol information
            /// </summary>
            private const int WCDMANE_INST_GERAN_RR_PROTOCOL_INFO = 0x00008000;

            // object that must have been instantiated outside of this class
            private Object m_WCDMANEInst = null;    //both AirAccess & TCU.

            private DLSMain m_DLSRef = null;

            /// <param name="DLSRef"></param>
            public GeranRRSignalingProtocolEventQueue(DLSMain DLSRef)
            {
                // Only the DLS reference is stored; m_WCDMANEInst keeps its null initializer here.
                // Enable, Disable and the finalizer skip every instrument call while it is null.
                m_DLSRef = DLSRef;
            }

            ~GeranRRSignalingProtocolEventQueue()
            {
                // On collection, a queue that still has an instrument and subscribers unsubscribes
                // from events before Cleanup runs.
                if (m_WCDMANEInst != null && base.SubscriberCount() > 0)
                    UnsubscribeToEvents();

                Cleanup();

            }

            /// <param name="TimeStamp"></param>
            /// <param name="RrData"></param>
            private void wcdmaNEInst_GERANRRSignalingProtocolEvent(DateTime TimeStamp, object RrData)
            {
                // RrData must be an object[] of at least ten items in fixed order, with items 0 to
                // 8 as boxed ints and item 9 as a byte array. A wrong type, a short array or a
                // null item throws inside the try, and the event is silently dropped.
                try
                {
                    GeranRRSignalingProtocolEventQueueData geranrrSignalingProtocolEventQueueData = new GeranRRSignalingProtocolEventQueueData();

                    // Obtain the parameters
                    geranrrSignalingProtocolEventQueueData.messageType             = (int)((object[])(RrData))[0];
                    // Item 1 carries the message direction; the frame number comes from item 7.
                    geranrrSignalingProtocolEventQueueData.messageDirection        = (MessageDirection)(int)((object[])(RrData))[1];
                    geranrrSignalingProtocolEventQueueData.bscId                   = (int)((object[])(RrData))[2];
                    geranrrSignalingProtocolEventQueueData.btsId                   = (int)((object[])(RrData))[3];
                    geranrrSignalingProtocolEventQueueData.transportChannel        = (int)((object[])(RrData))[4];
                    geranrrSignalingProtocolEventQueueData.l2PseudoLengthIncluded  = (int)((object[])(RrData))[5];
                    geranrrSignalingProtocolEventQueueData.rrShortPd               = (int)((object[])(RrData))[6];
                    geranrrSignalingProtocolEventQueueData.frameNumber             = (int)((object[])(RrData))[7];
                    // messageLength is copied as reported and is not checked against the array's
                    // length.
                    geranrrSignalingProtocolEventQueueData.messageLength           = (int)((object[])(RrData))[8];
                    byte[] rrDataTemp = (byte[])((object[])(RrData))[9];
                    // Cloning decouples the queued record from the payload array. If the sender
                    // later reuses or changes that buffer, the stored message is unaffected.
                    geranrrSignalingProtocolEventQueueData.messageData = (byte[])rrDataTemp.Clone();

                    Enqueue(geranrrSignalingProtocolEventQueueData);

                }
                catch
                {
                }
            }

            /// <param name="Subscriber"></param>
            public override void Enable(String Subscriber)
            {
                // A subscriber already present is not added again, but the count check below still
                // runs. If that subscriber is the only one, the instrument enable call is sent
                // again.
                if (!SubscriberExists(Subscriber))
                {
                    DLSLogging.Trace("Enabling Queue subscriber");
                    base.Enable(Subscriber);
                }

                // If this is the first subscriber enable the flags to start collecting data
                if (base.SubscriberCount() == 1)
                {
                    // Instrument errors are swallowed, so enabling the subscriber succeeds even
                    // when event collection could not be switched on.
                    try
                    {
                        if (m_WCDMANEInst != null)
                        {
                            ((WCDMANEInst)m_WCDMANEInst).EnableWCDMANEInstEvent(0, WCDMANE_INST_GERAN_RR_PROTOCOL_INFO);
                            DLSLogging.Trace("Enabling Collection for WCDMANE_INST_GERAN_RR_PROTOCOL_INFO");
                        }
                    }
                    catch
                    {
                    }
                }

            } 
            
            /// <param name="Subscriber"></param>
            public override void Disable(String Subscriber)
            {
                // The subscriber is removed first, so the count below reflects the remaining
                // subscribers. With none left, the flag goes as the first argument and 0 as the
                // second, the reverse of Enable's call.
                base.Disable(Subscriber);

                //no one subscribes GERAN RR Protocol Information, let's disable the event generator
                if (base.SubscriberCount() == 0)
                {
                    // As in Enable, a failure to switch off collection is ignored.
                    try
                    {
                        if (m_WCDMANEInst != null)
                            ((WCDMANEInst)m_WCDMANEInst).EnableWCDMANEInstEvent(WCDMANE_INST_GERAN_RR_PROTOCOL_INFO, 0);
                    }
                    catch
                    {
                    }
                }
            }

            /// <param name="Subscriber"></param>
            public override void StartLogging(String Subscriber)
            {
                // Forwards to EventQueue unchanged, as do StopLogging, Count,
                // ClearQueueForAllSubscribers and Clear below.
                base.StartLogging(Subscriber);

            }

            /// <param name="Subscriber"></param>
            public override void StopLogging(String Subscriber)
            {
                base.StopLogging(Subscriber);
            }

            /// <param name="Subscriber"></param>
            /// <returns></returns>
            public override int Count(String Subscriber)
            {
                int QueueCount = base.Count(Subscriber);

                return QueueCount;
            }

            public override void ClearQueueForAllSubscribers()
            {
                base.ClearQueueForAllSubscribers();
            }

            /// <param name="Subscriber"></param>
            public override void Clear(String Subscriber)
            {
                base.Clear(Subscriber);
            }

            /// <param name="messageType">Message Type</param>
            /// <param name="messageDirection">Message Direction</param>
            /// <param name="bscId">BSC ID</param>
            /// <param name="btsId">BTS ID</param>
            /// <param name="transportChannel">Transport Channel</param>
            /// <param name="l2PseudoLengthIncluded">L2 Pseudo Length</param>
            /// <param name="rrShortPd">RR Short PD</param>
            /// <param name="frameNumber">Frame Number</param>
            /// <param name="messageLength">Message Length</param>
            /// <param name="messageData">Message Data</param>
            /// <param name="Subscriber">Subscriber</param>
            public void Dequeue(ref int messageType, 
                                ref MessageDirection messageDirection,
                                ref int bscId, 
                                ref int btsId, 
                                ref int transportChannel,
                                ref int l2PseudoLengthIncluded,
                                ref int rrShortPd,
                                ref int frameNumber,
                                ref int messageLength,
                                ref byte[] messageData,
                                String Subscriber)
            {
                // If the base Dequeue returns null, the cast yields null and the first field read
                // throws a NullReferenceException. A record of another type makes the cast throw
                // an InvalidCastException.
                GeranRRSignalingProtocolEventQueueData geranRRQueueData = (GeranRRSignalingProtocolEventQueueData)(Dequeue(Subscriber));

                messageType = geranRRQueueData.messageType;
                messageDirection = geranRRQueueData.messageDirection;
                bscId = geranRRQueueData.bscId;
                btsId = geranRRQueueData.btsId;
                transportChannel = geranRRQueueData.transportChannel;
                l2PseudoLengthIncluded = geranRRQueueData.l2PseudoLengthIncluded;
                rrShortPd = geranRRQueueData.rrShortPd;
                frameNumber = geranRRQueueData.frameNumber;
                messageLength = geranRRQueueData.messageLength;
                // Only the array reference is copied, so the caller receives the same array that
                // the record held.
                messageData = geranRRQueueData.messageData;

            }

            /// <param name="messageType">Message Type</param>
            /// <param name="messageDirection">Message Direction</param>
            /// <param name="bscId">BSC ID</param>
            /// <param name="btsId">BTS ID</param>            
            /// <param name="transportChannel">Transport Channel</param>
            /// <param name="l2PseudoLengthIncluded">L2 Pseudo Length Included</param>
            /// <param name="rrShortPd">RR Short PD</param>
            /// <param name="frameNumber">Frame Number</param>
            /// <param name="messageLength">Message Length</param>
            /// <param name="messageData">Message Data</param>            
            /// <param name="Subscriber"></param>
            public void Peek(ref int messageType, 
                             ref MessageDirection messageDirection,
                             ref int bscId, 
                             ref int btsId, 
                             ref int transportChannel,
                             ref int l2PseudoLengthIncluded,
                             ref int rrShortPd,
                             ref int frameNumber,
                             ref int messageLength,
                             ref byte[] messageData,
                             String Subscriber)
            {
                // Same null and cast behavior as Dequeue, through the base Peek.
                GeranRRSignalingProtocolEventQueueData geranRRQueueData = (GeranRRSignalingProtocolEventQueueData)(base.Peek(Subscriber));

                messageType = geranRRQueueData.messageType;
                messageDirection = geranRRQueueData.messageDirection;
                bscId = geranRRQueueData.bscId;
                btsId = geranRRQueueData.btsId;
                transportChannel = geranRRQueueData.transportChannel;
                l2PseudoLengthIncluded = geranRRQueueData.l2PseudoLengthIncluded;
                rrShortPd = geranRRQueueData.rrShortPd;
                frameNumber = geranRRQueueData.frameNumber;
                messageLength = geranRRQueueData.messageLength;
                messageData = geranRRQueueData.messageData;

            }

            /// <summary>
            /// Exposes the base SubscriberCount() method as a property; the outer class's
            /// StartLogging and StopLogging read this property.
            /// </summary>
            public int SubscriberCount
            {
                get
                {
                    return base.SubscriberCount();
                }
            }
        }// end GeranRRSignalingProtocolEventQueue Class

        /// <summary>
        /// Public copy of a queued record. It is a value type, but messageData is still a shared
        /// reference to the array from the queue record.
        /// </summary>
        [Serializable]
        public struct GERANRRSignalingEvent        
        {
            public int messageType;
            public MessageDirection messageDirection;
            public int bscId;
            public int btsId;
            public int transportChannel;
            public int l2PseudoLengthIncluded;
            public int rrShortPd;
            public int frameNumber;
            public int messageLength;
            public byte[] messageData;
        }

        /// <summary>
        /// Read only by the parameterless StartLogging. Its first member is also the enum's default
        /// value, matching what InitializeVars sets.
        /// </summary>
        public enum loggingState
        {
            StartLogging,
            StopLogging
        }

        /// <summary>
        /// Payload direction values map by declaration order: 0 is DIRECTION_UPLINK and 1 is
        /// DIRECTION_DOWNLINK. Other integers are stored unchecked as undeclared enum values.
        /// </summary>
        public enum MessageDirection
        {
            DIRECTION_UPLINK,
            DIRECTION_DOWNLINK
        }

        /// <summary>
        /// These enums name messageType values grouped by procedure, and the trailing comments give
        /// each hex value in decimal. No value appears in more than one of them, so a messageType
        /// matches at most one entry.
        /// </summary>
        public enum GeranRRProtocolChannelEstablishmentMessageTypes
        {
            CHAN_EST_RR_INITIALISATION_REQUEST   = 0x3c,//60
            CHAN_EST_ADDITIONAL_ASSIGNMENT       = 0x3b,//59
            CHAN_EST_IMMEDIATE_aSSIGNMENT        = 0x3F,//63
            CHAN_EST_IMMEDIATE_ASSIGNMENT_EXTENDED = 0x39,//57
            CHAN_EST_IMMEDIATE_ASSIGNMENT_REJECT   = 0x3A,//58
            CHAN_EST_DTM_ASSIGNMENT_FAILURE      = 0x48,//72
            CHAN_EST_DTM_REJECT                  = 0x49,//73
            CHAN_EST_DTM_REQUEST                 = 0x4a,//74
            CHAN_EST_PACKET_ASSIGNMENT           = 0x4b,//75
        }

        public enum GeranRRProtocolChannelReleaseMessageTypes
        {
            CHAN_REL_CHANNEL_RELEASE             = 0x0d,//13
            CHAN_REL_PARTIAL_RELEASE             = 0x0a,//10
            CHAN_REL_PARTIAL_RELEASE_COMPLETE    = 0x0f,//15
        }

        public enum GeranRRProtocolCipheringMessageTypes
        {
            CIPH_CIPHERING_MODE_COMMAND          = 0x35,//53
            CIPH_CIPHERING_MODE_COMPLETE         = 0x32,//50
        }

        public enum GeranRRProtocolConfigurationChangeMessageTypes
        {
            CONF_CHANGE_CONFIGURATION_CHANGE_COMMAND = 0x30,//48
            CONF_CHANGE_CONFIGURATION_CHANGE_ACK     = 0x31,//49
            CONF_CHANGE_CONFIGURATION_CHANGE_REJECT  = 0x33,//51
        }

        public enum GeranRRProtocolHandoverMessageTypes
        {
            HANDOVER_ASSIGNMENT_COMMAND          = 0x2e,//46
            HANDOVER_ASSIGNMENT_COMPLETE         = 0x29,//41
            HANDOVER_ASSIGNMENT_FAILURE          = 0x2f,//47
            HANDOVER_HANDOVER_COMMAND            = 0x2b,//43
            HANDOVER_HANDOVER_COMPLETE           = 0x2c,//44
            HANDOVER_HANDOVER_FAILURE            = 0x28,//40
            HANDOVER_PHYSICAL_INFORMATION        = 0x2d,//45
            HANDOVER_DTM_ASSIGNMENT_COMMAND      = 0x4c,//76
            HANDOVER_RR_CELL_CHANGE_ORDER        = 0x08,//08
            HANDOVER_PDCH_ASSIGNMENT_COMMAND     = 0x23,//35
        }

        public enum GeranRRProtocolMiscellaneousMessageTypes
        {
            MISC_CHANNEL_MODE_MODIFY             = 0x10,//16
            MISC_RR_STATUS                       = 0x12,//18
            MISC_CHANNEL_MODE_MODIFY_ASKNOWLEDGE = 0x17,//23
            MISC_FREQUENCY_REDEFINITION          = 0x14,//20
            MISC_MEASUREMENT_REPORT              = 0x15,//21
            MISC_CLASSMARK_CHANGE                = 0x16,//22
            MISC_CLASSMARK_ENQUIRY               = 0x13,//19
            MISC_EXTENDED_MEASUREMENT_REPORT     = 0x36,//54
            MISC_EXTENDED_MEASUREMENT_ORDER      = 0x37,//55
            MISC_GPRS_SUSPENSION_REQUEST         = 0x34,//52
            MISC_DTM_INFORMATION                 = 0x4d,//77
        }

        public enum GeranRRProtocolPagingAndNotificationMessageTypes
        {
            PAG_NOTIF_PAGING_REQUEST_1                            = 0x21,//33
            PAG_NOTIF_PAGING_REQUEST_2                            = 0x22,//34
            PAG_NOTIF_PAGING_REQUEST_3                            = 0x24,//36
            PAG_NOTIF_PAGING_RESPONSE                             = 0x27,//39
            PAG_NOTIF_NOTIFICATION_NCH                            = 0x20,//32
            PAG_NOTIF_NOTIFICATION_RESPONSE                       = 0x26,//38
            PAG_NOTIF_PACKET_NOTIFICATION                         = 0x4e,//78
            PAG_NOTIF_UTRAN_CLASSMARK_CHANGE                      = 0x60,//96
            PAG_NOTIF_CDMA2000_CLASSMARK_CHANGE                   = 0x62,//98
            PAG_NOTIF_INTER_SYSTEM_TO_UTRAN_HANDOVER_COMMAND      = 0x63,//99
            PAG_NOTIF_INTER_SYSTEM_TO_CDMA2000_HANDOVER_COMMAND   = 0x64,//100
        }

        /// <summary>
        /// SYSINFO_SYSTEM_INFORMATION_TYPE_13 is 0, so the messageType of a default
        /// GERANRRSignalingEvent reads as this message type.
        /// </summary>
        public enum GeranRRProtocolSystemInformationMessageTypes
        {
            SYSINFO_SYSTEM_INFORMATION_TYPE_8         = 0x18,//24
            SYSINFO_SYSTEM_INFORMATION_TYPE_1         = 0x19,//25
            SYSINFO_SYSTEM_INFORMATION_TYPE_2         = 0x1a,//26
            SYSINFO_SYSTEM_INFORMATION_TYPE_3         = 0x1b,//27
            SYSINFO_SYSTEM_INFORMATION_TYPE_4         = 0x1c,//28
            SYSINFO_SYSTEM_INFORMATION_TYPE_5         = 0x1d,//29
            SYSINFO_SYSTEM_INFORMATION_TYPE_6         = 0x1e,//30
            SYSINFO_SYSTEM_INFORMATION_TYPE_7         = 0x1f,//31
            SYSINFO_SYSTEM_INFORMATION_TYPE_2BIS      = 0x02,//02
            SYSINFO_SYSTEM_INFORMATION_TYPE_2TER      = 0x03,//03
            SYSINFO_SYSTEM_INFORMATION_TYPE_2QUATER   = 0x07,//07
            SYSINFO_SYSTEM_INFORMATION_TYPE_5BIS      = 0x05,//05
            SYSINFO_SYSTEM_INFORMATION_TYPE_5TER      = 0x06,//06
            SYSINFO_SYSTEM_INFORMATION_TYPE_9         = 0x04,//04
            SYSINFO_SYSTEM_INFORMATION_TYPE_13        = 0x00,//00
            SYSINFO_SYSTEM_INFORMATION_TYPE_16        = 0x3d,//61
            SYSINFO_SYSTEM_INFORMATION_TYPE_17        = 0x3e,//62
            SYSINFO_SYSTEM_INFORMATION_TYPE_18        = 0x40,//64
            SYSINFO_SYSTEM_INFORMATION_TYPE_19        = 0x41,//65
            SYSINFO_SYSTEM_INFORMATION_TYPE_20        = 0x42,//66
        }

        public enum GeranRRProtocolVgcsUplinkControlMessageTypes
        {
            VGCS_UPL_CTRL_VGCS_UPLINK_GRANT          = 0x09,//09
            VGCS_UPL_CTRL_UPLINK_RELEASE             = 0x0e,//14
            VGCS_UPL_CTRL_UPLINK_BUSY                = 0x2a,//42
            VGCS_UPL_CTRL_TALKER_INDICATION          = 0x11,//17
        }        

        public enum GeranRRProtocolApplicationMessageTypes
        {
            APPL_APPLICATION_INFORMATION         = 0x38,//56
        }
        #endregion
    } // end GeranRRQueue Class

    /// <summary>
    /// Exposed to COM with an automatically generated dual class interface and shown in designers,
    /// unlike the hidden GeranRRQueue it inherits from. Its constructor's DLSRef assignment repeats
    /// what the base constructor already did.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Serializable]
    public class LogRRSignalingQueue : GeranRRQueue
    {
        /// <summary>
        ///  constructor
        /// </summary>
        /// <param name="instance">DLS object</param>
        public LogRRSignalingQueue(DLSMain instance)
            : base(instance)
        {
            DLSRef = instance;
        }
    }
}
