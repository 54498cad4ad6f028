using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Query step that finds a captured RRC message in a subscriber's signalling queue and decodes
    /// one PCO additional parameter container of the PDN connectivity request inside it.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class GetPDNConnReqMessageDecodeDetails : BaseQueryStep
    {
        [NonSerialized]
        internal LTE LTERef;
        string m_MessageContents = "";

        SearchCriterionEnum m_Search = SearchCriterionEnum.FindFirst;

        [Category("Search Parameters")]
        public GetPDNConnReqMessageDecodeDetails.SearchCriterionEnum SearchCriterion
        {
            get { return m_Search; }
            set { m_Search = value; }
        }

        public enum SearchCriterionEnum
        {
            FindFirst,
            FindLast,
            UseCurrent
        }

        
        ContainerIDEnum m_ContainerID;
        /// <summary>
        /// Sets and Gets the Container Message Type that is to be decoded and searched for
        /// </summary>
        [Category("Search Parameters")]
        public GetPDNConnReqMessageDecodeDetails.ContainerIDEnum TargetContainerID
        {
            get { return m_ContainerID; }
            set { m_ContainerID = value; }
        }

        /// <summary>
        /// Gets the decoded IE string
        /// </summary>
        [Category("Output Properties")]
        public string DecodedIE
        {
            get { return m_MessageContents; }
        }

        int m_MessageLength;

        /// <summary>
        /// Gets the length of the decode buffer IE contents
        /// </summary>
        [Category("Output Properties")]
        public int DecodedIELength
        {
            get { return m_MessageLength; }
        }

        string m_SubscriberID;

        /// <summary>
        /// Sets and Gets subscriber ID that will identify the RRC message queue to search from
        /// </summary>
        [Category("Search Parameters")]
        public string SubscriberID
        {
            get { return m_SubscriberID; }
            set { m_SubscriberID = value; }
        }

        /// <summary>
        /// Holds the last message found. In UseCurrent mode the search is skipped and this message
        /// is decoded again.
        /// </summary>
        LogRRCSignalingQueue.RRCSignalingEvent m_LastFoundRRCMsg;

        /// <summary>
        /// Gets whether an error occurred while attempting to retrieve the target RRC message
        /// </summary>
        [Category("Output Properties")]
        public override bool Error
        {
            get
            {
                // The field Synced is true once the target container has been decoded, so Error
                // reports true whenever the last Query found nothing.
                if (Synced == true)
                    return false;
                else
                    return true;
            }
        }

     
        HostRRCMessageType m_TargetMessage = HostRRCMessageType.RRC_CONN_SETUP_COMPLETE;
        /// <summary>
        /// Gets or sets the target HostRRCMessageType that is to be searched for and decoded
        /// </summary>
         [Category("Search Parameters")]
        public HostRRCMessageType TargetRRCMessageType
        {
            get { return m_TargetMessage; }
            set { m_TargetMessage = value; }
        }

        
        /// <summary>
        /// The parent class constructor.
        /// </summary>
        /// <param name="instance">An instance of the current DLS class.</param>
        public GetPDNConnReqMessageDecodeDetails(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }
        /// <summary>
        /// Initializes all of the class's variables.
        /// </summary>
        protected override void InitializeVars()
        {
            m_MessageContents = "";
            m_MessageLength = 0;
            m_ContainerID = ContainerIDEnum.P_CSCF_IPv4_Address_Request;
            m_Search = SearchCriterionEnum.FindFirst;
            // The default queue name assumes a single RRC subscriber.
            m_SubscriberID = "LTERRCSubscriber";    //Default assumes a single LTERRc subscriber
            
            Synced = false;
            m_LastFoundRRCMsg = new LogRRCSignalingQueue.RRCSignalingEvent();
            m_TargetMessage = HostRRCMessageType.RRC_CONN_SETUP_COMPLETE;    //Default assumes the RRC connection setup complete message
        }

        /// <summary>
        /// Action to retrieve the target RRC message and decode parameters within
        /// </summary>
        /// <returns>DLSResultEnum value in regards to the success of the search procedure in the message queue</returns>
        public override DLSResultEnum Query()
        {           
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            Miroria.LTE.OTA.LTEMessages.PCO_AdditionalParametersContainer_ts lstruct = new Miroria.LTE.OTA.LTEMessages.PCO_AdditionalParametersContainer_ts();


             try
             {
                 Boolean foundMessage = false;
                 int queueIndex = 0; //stores the hit index within the queue found
                 Synced = false;
                 int startSearchIndex = 0;
                 int messageType = 0;
                // Any target other than connection setup complete is treated as uplink information
                // transfer.
                if (m_TargetMessage == HostRRCMessageType.RRC_CONN_SETUP_COMPLETE)
                {
                    messageType = 21;   // logRRCMessageType = CellularRRCMessage_rrc_conn_setup_complete
                }
                else
                {
                    //Target message == UL_INFORMATION_TRANSFER
                    messageType = 30;   // logRRCMessageType = CellularRRCMessage_ul_info_transfer_r8
                }

                // The loop walks through matching messages until the target container is decoded
                // or the search returns -1. Each pass starts one past the last hit, for example a
                // hit at 4 starts the next search at 5.
                while ((queueIndex != -1) && (Synced == false))
                {
                    //Search target message respective queue for the target message type, search functionality depends on target search mode
                    foundMessage = false;
                    string dbg_msg;
                    if (m_Search != SearchCriterionEnum.UseCurrent)
                    {
                        // The local search mode is cast straight to the queue's enum, so the order
                        // of FindFirst, FindLast and UseCurrent must stay the same in both enums.
                        m_LastFoundRRCMsg = (LTERef.LogRRCSignalingQueue.FindMessage(m_SubscriberID, messageType, LogRRCSignalingQueue.LogicalChannel.Log_CHAN_ANY, -1, out queueIndex, (LogRRCSignalingQueue.SearchCriterionEnum)m_Search, startSearchIndex));
                        startSearchIndex = queueIndex + 1; //increase start index for next search
                        dbg_msg = "Retrieved Queue Index for " + m_TargetMessage.ToString() + " was found to be " + queueIndex.ToString();
                        DLSLogging.Trace(dbg_msg);
                        if (queueIndex != -1)
                            foundMessage = true;
                    }

                    if ((foundMessage == true) || (m_Search == SearchCriterionEnum.UseCurrent))
                    {
                        //A new RRC message was identified, now to decode it !
                        dbg_msg = "Message Found, now decoding .... ";
                        DLSLogging.Trace(dbg_msg);
                        string messageContents = System.Text.Encoding.ASCII.GetString(m_LastFoundRRCMsg.messageData);
                        dbg_msg = "Message String =" + messageContents;
                        DLSLogging.Trace(dbg_msg);

                        //Now attempt to decode the data buffer for the message length and contents;  
                        if (m_LastFoundRRCMsg.messageData.Length > 0)
                            if (LTERef.LogRRCSignalingQueue.GetPDNConnectivityRequest_PCO_AdditionalParameter(ref lstruct, (Miroria.LTE.OTA.LTEMessages.PCO_ADDITIONAL_PARAMETERS_CONTAINER_ID)m_ContainerID, m_LastFoundRRCMsg.messageData, (Miroria.LTE.OTA.LTEMessages.HostRRCMessageType)m_TargetMessage))
                            {
                                Synced = true; //upon finding the target PCO AdditionalParameter this will exit the loop; default behaviour
                                dbg_msg = "Decode successfully found the target Container ID in this RRC message";
                                DLSLogging.Trace(dbg_msg);

                                m_MessageLength = lstruct.length;
                                // The text is built from the contents array up to the length field.
                                m_MessageContents = new string(lstruct.contents, 0, Math.Min(lstruct.length, lstruct.contents.Length));
                            }
                            else
                            {
                                dbg_msg = "GetPDNConnectivityRequest_PCO_AdditionalParameter Decode failed to find in this RRC message";
                                DLSLogging.Trace(dbg_msg);
                            }

                        // In UseCurrent mode there is no search to advance, so setting the index
                        // to -1 stops the loop after a single attempt.
                        if ((m_Search == SearchCriterionEnum.UseCurrent) && (Synced == false))
                            queueIndex = -1; //only the current message is examined
                    }
                    else
                    {
                        Synced = false;// Nothing found from the query; false flag for no more RRC messages found OR NO matching messages found
                    }
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (DLSException ex)
            {
                // Only DLSException is caught here; any other exception propagates unwrapped.
                throw new DLSException(ex);
            }

             return result;
        }

        /// <summary>
        /// Each of these enumerations refer to the contents of the IE field within the PDN Connectivity Request message
        /// </summary>
        public enum ContainerIDEnum : int
        {
            P_CSCF_IPv6_Address_Request  = 1,
            DNS_Server_IPv6_Address_Request = 3,
            Not_Supported = 4,
            MS_Support_of_Network_Requested_Bearer_Control_indicator = 5,
            Reserved = 6,
            DSMIPv6_Home_Agent_Address_Request = 7,
            DSMIPv6_Home_Network_Prefix_Request = 8,
            DSMIPv6_IPv4_Home_Agent_Address_Request = 9,
            IP_address_allocation_via_NAS_signalling = 10,
            IPv4_address_allocation_via_DHCPv4 = 11,
            P_CSCF_IPv4_Address_Request = 12,
            DNS_Server_IPv4_Address_Request = 13,
            MSISDN_Request = 14,
            IFOM_Support_Request = 15,
            IPv4_Link_MTU_Request = 16,
            MS_support_of_Local_address_in_TFT_indicator = 17,
        }

        public enum HostRRCMessageType
        {
            RRC_CONN_SETUP_COMPLETE = 0,
            UL_INFORMATION_TRANSFER = 1
        }
    }
}
