using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Diagnostics;
using System.Drawing.Design;
using System.Threading;


namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Query step that reads a subscriber's RRC signalling queue until the selected message type
    /// arrives or the timeout passes, and reports the E-UTRA FDD/TDD support flags it carries.
    /// </summary>
    [Serializable()]
    [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    public class GetEUTRACapabilityInformation : BaseQueryStep
    {
        [NonSerialized()]
        internal Cell CellRef = null;

        private const int MAX_SYNC_TIMEOUT = 600;
        private int m_Timeout;
        private string m_Subscriber;

        private bool m_RRCConnectionRequestFound;

        private bool m_EUTRAInfoPresent;
        private bool m_EUTRA_FDDSupportInSetup;
        private bool m_EUTRA_TDDSupportInSetup;
        
       

        /// <summary>
        /// Selects which message Query waits for; any value other than the request or the attach
        /// choice is handled as Setup Complete.
        /// </summary>
        private RRCConnectionType m_RRCConnectionType = RRCConnectionType.RRCConnectionRequest;
        private bool m_RRCConnectionSetupCompleteFound;


        private bool m_AttachRequestFound;

        private bool m_EUTRA_FDDSupportInAttach;
        private bool m_EUTRA_TDDSupportInAttach;

        private bool m_EUTRA_FDDSupportInComplete;
        private bool m_EUTRA_FDDSupportInterRATHOInComplete;

        /// <summary>
        /// enumerations
        /// </summary>
        /// 
        public enum RRCConnectionType
        {
            RRCConnectionRequest,
            RRCConnectionSetupComplete,
            RRCInitialDirectTransfer_AttachRequest,
        }
        
        // Time out
        public int Timeout
        {
            get { return m_Timeout; }
            set
            {
                // MAX_SYNC_TIMEOUT bounds the value in seconds; the message reports the old value,
                // not the rejected one.
                if ((value < 0) || (value > MAX_SYNC_TIMEOUT))
                    throw new DLSError("Invalid Time out value (Value should be in the range 0 - 600 seconds). Current value is " + m_Timeout.ToString());

                m_Timeout = value;
            }
        }
        /// <summary>
        /// Property Subscriber.
        /// </summary>
        public string Subscriber
        {
            set { m_Subscriber = value; }
            get { return m_Subscriber; }
        }

       
        /// <summary>
        ///Indicates whether RRC Connection Request was Found is the RRC signaling queue
        /// </summary>
        [System.ComponentModel.Category("RRCConnectionRequest")]
        public bool RRCConnectionRequestFound
        {
            get { return m_RRCConnectionRequestFound; }
        }

        /// <summary>
        /// Indicates whether EUTRA Info is present or not
        /// </summary>        
        public bool EUTRAInfoPresent
        {
            get { return m_EUTRAInfoPresent; }
        }
      
        /// <summary>
        /// Indicates whether EUTRA_FDDSupport Present is The RRC Connection Request Message
        /// </summary>        
        [System.ComponentModel.Category("RRCConnectionRequest")]
        public bool EUTRA_FDDSupportInSetup
        { 
            get {return m_EUTRA_FDDSupportInSetup;}
        }
       /// <summary>
        /// Indicates whether EUTRA_TDDSupport Present is The RRC Connection Request Message
        /// </summary>        
        [System.ComponentModel.Category("RRCConnectionRequest")]
        public bool EUTRA_TDDSupportInSetup
        {
            get { return m_EUTRA_TDDSupportInSetup; }
        }

        /// <summary>
        /// Indicates whether EUTRA_FDDSupport Present is The RRC Initial Direct Transfer Attach Request Message
        /// </summary>        
        ///  
        [System.ComponentModel.Category("RRCInitialDirectTransfer:AttachRequest")]
        public bool EUTRA_FDDSupportInAttach
        {
            get { return m_EUTRA_FDDSupportInAttach; }
        }
       /// <summary>
        /// Indicates whether EUTRA_TDDSupport Present is The RRC Initial Direct Transfer Attach Request Message
        /// </summary>
       [System.ComponentModel.Category("RRCInitialDirectTransfer:AttachRequest")]
        public bool EUTRA_TDDSupportInAttach
        {
            get { return m_EUTRA_TDDSupportInAttach; }
        }

        /// <summary>
        /// Indicates whether The RRC Initial Direct Transfer Attach Request Message was Found 
        /// </summary>        
        /// 
        [System.ComponentModel.Category("RRCInitialDirectTransfer:AttachRequest")]
        public bool RRCInitialDirectTransfer_AttachRequestFound
        {
            get { return m_AttachRequestFound; }
        }
       /// <summary>
        /// Property Error.
        /// </summary>
        [System.ComponentModel.Description("Indicates if the query returns error after it is over.")]
        public override bool Error
        {
            get
            {
                // Error is just the inverse of Synced, so it reads true before Query runs and
                // while it is running.
                if (Synced == true)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// The RRC Message Type 
        /// </summary>        
        public RRCConnectionType TypeOfRRCConnection
        {
            get { return m_RRCConnectionType; }
            set { m_RRCConnectionType = value; }
        }

        /// <summary>
        /// Indicates whether The RRC Connection Setup Complete Message was Found 
        /// </summary>        
        [System.ComponentModel.Category("RRCConnectionSetupComplete")]
        public bool RRCConnectionSetupCompleteFound
        {
            get { return m_RRCConnectionSetupCompleteFound; }
        }
       /// <summary>
        /// Indicates whether EUTRA_FDDSupport Present is The RRC Connection Setup Complete Message
        /// </summary>     
        [System.ComponentModel.Category("RRCConnectionSetupComplete")]
        public bool EUTRA_FDDSupportInComplete
        {
            get { return m_EUTRA_FDDSupportInComplete; }
        }

       /// <summary>
        /// Indicates whether EUTRA_FDDSupportInterRATHO Present is The RRC Connection Setup Complete Message
        /// </summary>     
        [System.ComponentModel.Category("RRCConnectionSetupComplete")]
        public bool EUTRA_FDDSupportInterRATHOInComplete
        {
            get { return m_EUTRA_FDDSupportInterRATHOInComplete; }
        }


        /// <summary>
        /// Reset all local variables
        /// </summary>
        protected override void InitializeVars()
        {
            // Sixty-second default wait; "WCDMARRCSubscriber" is the queue subscriber name used
            // unless set.
            m_Timeout = 60;
            m_Subscriber = "WCDMARRCSubscriber";
            m_RRCConnectionRequestFound = false;
            m_RRCConnectionSetupCompleteFound = false;
            
            m_AttachRequestFound = false;         

            m_EUTRAInfoPresent = false;
            m_EUTRA_FDDSupportInSetup = false;
            m_EUTRA_TDDSupportInSetup = false;
            
            m_EUTRA_FDDSupportInAttach = false;
            m_EUTRA_TDDSupportInAttach = false;
            
        }

        /// <summary>
        /// Internal constructor
        /// </summary>
        /// <param name="instance"></param>
        public GetEUTRACapabilityInformation(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        public override DLSResultEnum Query()
        {
            // Declare a local variable to store query result and access RRC Sginaling Queue
            DLSResultEnum dlsResult = DLSResultEnum.DLS_ERROR;
            // Only the found flags are reset here; capability flags keep values from an earlier
            // run unless a matching message with decodable data overwrites them.
            Synced = false;

            // Reset all the embedded Query result parameters.
            m_RRCConnectionRequestFound = false;
            m_RRCConnectionSetupCompleteFound = false;
            
            m_AttachRequestFound = false;

            
            // Prepare to Decode the RRC Connection Request Message
            MessageReader MsgReader = new MessageReader();
            bool SignalingMessageAvailable = false;
            
            // Calculate Time Out
            TimeSpan TimeOut = TimeSpan.FromSeconds(m_Timeout);
            // The timeout is measured from here, so a long queue of unrelated messages uses up the
            // same budget.
            Stopwatch watch = Stopwatch.StartNew();
            
            try
            {
                // Read the messages in the Queue until the expected message is retrieved 
                // or until the time-out expires
                RRCSignalingQueue.RRCSignalingEvent RRCSignalingReadEvent;
                // Count is logged before the loop to show how many messages were queued for the
                // subscriber at the start.
                DLSLogging.Trace("RRC Queue for Subscriber " + this.m_Subscriber.ToString() + "contains a Count of " + this.CellRef.WCDMARef.LogRRCSignalingQueue.Count(m_Subscriber));
                // Stops when time runs out or once any found flag is set; when the queue is empty
                // the loop spins without waiting until the timeout.
                while ((watch.Elapsed < TimeOut) & ((m_RRCConnectionRequestFound == false) & (!(m_RRCConnectionSetupCompleteFound | m_AttachRequestFound))))
                {
                    if (CellRef.WCDMARef.LogRRCSignalingQueue.Count(m_Subscriber) > 0)
                    {
                        // Peek then Dequeue: the head is always removed after inspection, so
                        // non-matching messages are thrown away, not left for other readers.
                        RRCSignalingReadEvent = CellRef.WCDMARef.LogRRCSignalingQueue.Peek(m_Subscriber);
                        if(this.m_RRCConnectionType ==GetEUTRACapabilityInformation.RRCConnectionType.RRCConnectionRequest)
                        {
                            // If the logical channel equals LOG_CHAN_UL_CCCH and 
                            // message type equals the RRC Connection Request
                            if ((RRCSignalingReadEvent.logicalChannel == RRCSignalingQueue.LogicalChannel.LOG_CHAN_UL_CCCH) & (RRCSignalingReadEvent.messageType == (int)MessageReader.RRCULCCCHMessage.rrcConnectionRequest))
                            {
                                DLSLogging.Trace("RRC Conn. request Message found, now decoding ... ");                                
                                // Decoding can fail; the message still counts as found, leaving
                                // the capability flags at their previous values.
                                MsgReader.DecodeULCCCHMessageType(RRCSignalingReadEvent.messageData, ref RRCSignalingReadEvent.messageType, ref SignalingMessageAvailable);

                                // Get EUTRA capability info
                                if (SignalingMessageAvailable == true)
                                {                                    
                                  // Writes presence plus FDD/TDD support from the connection
                                  // request into the "InSetup" fields.
                                  MsgReader.GetEUTRACapabilityInfo(out m_EUTRAInfoPresent,out m_EUTRA_FDDSupportInSetup,out m_EUTRA_TDDSupportInSetup);
                                }
                                
                                // Set the flag to indicate message was found
                                m_RRCConnectionRequestFound = true;
                                
                            }
                            // Dequeue happens after decoding so the peeked event is not lost if
                            // decoding throws.
                            CellRef.WCDMARef.LogRRCSignalingQueue.Dequeue(m_Subscriber);
                            
                            // Break out of the while loop if a result is found.
                            if (m_RRCConnectionRequestFound == true)
                                break;
                        }
                            
                        else if(this.m_RRCConnectionType ==GetEUTRACapabilityInformation.RRCConnectionType.RRCInitialDirectTransfer_AttachRequest){
                            
                            
                             // If the logical channel equals LOG_CHAN_UL_DCCH 
                             // message type equals the RRC Initial Direct Transfer Attach Request
                            if ((RRCSignalingReadEvent.logicalChannel == RRCSignalingQueue.LogicalChannel.LOG_CHAN_UL_DCCH) & (RRCSignalingReadEvent.messageType == (int)MessageReader.RRCULMessage.rrcInitialDirectTransfer))
                            {
                                DLSLogging.Trace("RRC Initial Direct Transfer Message found, now decoding ... ");
                                // Direct Transfer is decoded from UL-DCCH; the NAS attach content
                                // is then extracted before capabilities are read.
                                MsgReader.DecodeULMessageType(RRCSignalingReadEvent.messageData, ref RRCSignalingReadEvent.messageType, ref SignalingMessageAvailable);                                
                            
                                                            
                                // Get Info
                                if (SignalingMessageAvailable == true)
                                {
                                   
                                    // Decode the Message
                                    MsgReader.GetULDirectTransferInfo();                                    
                                  // Attach results go to the "InAttach" fields; presence is shared
                                  // with the other message types.
                                  MsgReader.GetEUTRACapabilityInfo(out m_EUTRAInfoPresent,out m_EUTRA_FDDSupportInAttach,out m_EUTRA_TDDSupportInAttach);
                                }

                                // Set the flag to indicate message was found
                                m_AttachRequestFound = true;
                            }
                            CellRef.WCDMARef.LogRRCSignalingQueue.Dequeue(m_Subscriber);

                            // Break out of the while loop if a result is found.
                            if (m_AttachRequestFound == true)
                                break;
                        
                        }
                        
                        else{
                            // Default branch: waits for RRC Connection Setup Complete on UL-DCCH.
                            if ((RRCSignalingReadEvent.logicalChannel == RRCSignalingQueue.LogicalChannel.LOG_CHAN_UL_DCCH) & (RRCSignalingReadEvent.messageType == (int)MessageReader.RRCULMessage.rrcConnectionSetupComplete))
                            { 

                            DLSLogging.Trace("RRC Conn. Setup Complete Message found, now decoding ... ");
                                
                            // Set Message Type
                            MsgReader.DecodeULMessageType(RRCSignalingReadEvent.messageData, ref RRCSignalingReadEvent.messageType, ref SignalingMessageAvailable);
                            
                            // Get Info
                            if (SignalingMessageAvailable == true)
                            {
                                 // Setup Complete reports FDD support and FDD inter-RAT handover
                                 // support, not TDD.
                                 MsgReader.GetRRCConnectionSetupCompleteInfo(out m_EUTRAInfoPresent,out m_EUTRA_FDDSupportInComplete,out m_EUTRA_FDDSupportInterRATHOInComplete);
                            }

                            
                                // Set the flag to indicate message was found
                                m_RRCConnectionSetupCompleteFound = true;
                            }
                            CellRef.WCDMARef.LogRRCSignalingQueue.Dequeue(m_Subscriber);
                            // Break out of the while loop if a result is found.
                            if (m_RRCConnectionSetupCompleteFound == true)
                                break;
                            }
                        
                    }
                }

                // Log
                if (m_RRCConnectionType == GetEUTRACapabilityInformation.RRCConnectionType.RRCConnectionRequest)
                {
                    // Logging checks the setup flags for the request type; both other types are
                    // logged as Setup Complete, so an attach run reports "not found" even when the
                    // attach request was found.
                    if (m_RRCConnectionRequestFound == true && m_EUTRAInfoPresent)
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "Updating EUTRA Capability Information: RRCConnectionRequestFound : " + m_RRCConnectionRequestFound + ", Pre_Redirection Info bits found : "+m_EUTRAInfoPresent+
                            ", EUTRA_FDDSupportInSetup : " + m_EUTRA_FDDSupportInSetup + ", EUTRA_TDDSupportInSetup : "+m_EUTRA_TDDSupportInSetup);
                    else if(m_RRCConnectionRequestFound==false)
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "The RRC Connection Request Message is not found in the queue.");
                    else if(m_EUTRAInfoPresent==false)
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "The Pre_ReDirection info bits is not included in the message");
                }
                else
                {
                    if (m_RRCConnectionSetupCompleteFound == true && m_EUTRAInfoPresent)
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "Updating EUTRA Capability Information: RRCConnectionSetupCompleteFound : " + m_RRCConnectionSetupCompleteFound + ", Pre_Redirection Info bits found : "+m_EUTRAInfoPresent+
                            ", EUTRA_FDDSupportInComplete : " + m_EUTRA_FDDSupportInComplete + ", FDDSupportInterRATHOInComplete : " +m_EUTRA_FDDSupportInterRATHOInComplete);
                    else if (m_RRCConnectionSetupCompleteFound == false)
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "The RRC Connection Setup Complete Message is not found in the queue.");
                        else if(m_EUTRAInfoPresent==false)
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "The Pre_ReDirection info bits is not included in the message");
                    
                }
                    // Success
                    Synced = true;
                    // Success means the wait ended, not that the message was found; callers must
                    // check the found flags.
                    dlsResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (DLSException exp)
            {
                // Only DLSException is caught and rewrapped; other exceptions pass through
                // unchanged.
                DLSLogging.Trace("Exception = ", exp.Message);
                throw new DLSException("Exception during GetEUTRACapabilityInformation query" + exp.Message);
            }

            return dlsResult;
        }

    }
}
