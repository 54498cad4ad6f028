/*
 * Searches the logged RRC signalling queue of an LTE instance for an uplink message that carries a
 * NAS PDN connectivity request for a given access point name, and decodes one protocol
 * configuration options container from that message. The properties set the subscriber, the RRC
 * message type, the container ID and the APN. Query then walks the queue forward one hit at a time
 * until a message yields the container or the queue returns -1. Results are left in DecodedIE,
 * DecodedIELength and Error, and InitializeVars resets all three, so a step that finds nothing
 * reports it through Error rather than through Query's return value.
 */
using System;
using static Miroria.LTE.OTA.LTEMessages;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE
{
    [Serializable]
#pragma warning disable 0618     // Disable "CS0618 - obsolete API" warning
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
#pragma warning restore 0618     // Restore "CS0618 - obsolete API" warning
    public class GetPDNConnReqDecodeDetailsWithAPN : BaseQueryStep
    {
        /// <summary>
        /// Set only when a PDN connectivity request for the target APN yields the target container.
        /// Error is its negation, so Error reads true both before Query runs and after a search
        /// that found nothing.
        /// </summary>
        private bool m_AllowedTypeFound;
        /// <summary>
        /// Query casts this by integer value to the queue's own search criterion enum, so FindFirst
        /// is passed on as that enum's member with the same value.
        /// </summary>
        public enum SearchCriterionEnum
        {
            FindFirst,
        };
        /// <summary>
        /// Chooses which RRC code Query searches for, where any value other than
        /// RRC_CONN_SETUP_COMPLETE maps to the uplink information transfer code. It is also cast by
        /// value to the decoder's HostRRCMessageType.
        /// </summary>
        public enum HostRRCMessageType
        {
            RRC_CONN_SETUP_COMPLETE,   // Typical setting
            UL_INFORMATION_TRANSFER,
        };

        /// <summary>
        /// Values are cast straight to PCO_ADDITIONAL_PARAMETERS_CONTAINER_ID when decoding, so
        /// each number here is the ID handed to the decoder.
        /// </summary>
        public enum ContainerIDEnum: int
        {
            P_CSCF_IPv6_Address_Request = 0x0001,
            DNS_Server_IPv6_Address_Request = 0x0003,
            Not_Supported = 0x0004,
            MS_Support_of_Network_Requested_Bearer_Control_indicator = 0x0005,
            Reserved = 0x0006,
            DSMIPv6_Home_Agent_Address_Request = 0x0007,
            DSMIPv6_Home_Network_Prefix_Request = 0x0008,
            DSMIPv6_IPv4_Home_Agent_Address_Request = 0x0009,
            IP_address_allocation_via_NAS_signalling = 0x000A,
            IPv4_address_allocation_via_DHCPv4 = 0x000B,
            P_CSCF_IPv4_Address_Request = 0x000C,
            DNS_Server_IPv4_Address_Request = 0x000D,
            MSISDN_Request = 0x000E,
            IFOM_Support_Request = 0x000F,
            IPv4_Link_MTU_Request = 0x0010,
            MS_support_of_Local_address_in_TFT_indicator = 0x0011,
        }
        [NonSerialized]
        internal LTE LTERef;

         private SearchCriterionEnum m_Search;
        private string m_TargetAPNName;
        private ContainerIDEnum m_ContainerID;
        /// <summary>
        /// Length as reported by the decoder, which can exceed the number of characters actually
        /// copied into m_MessageContents.
        /// </summary>
        private int m_MessageLength;

        string m_MessageContents = "";
        private string m_SubscriberID;
        /// <summary>
        /// Replaced on every loop pass, so after a search that finds nothing it holds whatever
        /// FindMessage returned last.
        /// </summary>
        private LogRRCSignalingQueue.RRCSignalingEvent m_LastFoundRRCMsg;
        private HostRRCMessageType m_TargetMessage;

        #region Properties

        [Category("Search Parameters")]
        public ContainerIDEnum TargetContainerID
        {
            set { m_ContainerID = value; }
            get { return m_ContainerID; }
        }

  
        [Category("Output Properties")]
        public string DecodedIE
        {
            get { return m_MessageContents; }
        }

        [Category("Output Properties")]
        public int DecodedIELength
        {
            get { return m_MessageLength; }
        }

        [Category("Search Parameters")]
        public SearchCriterionEnum SearchCriterion { get { return m_Search; } }

        [Category("Search Parameters")]
        public string SubscriberID
        {
            set { m_SubscriberID = value; }
            get { return m_SubscriberID; }
        }

        [Category("Output Properties")]
        public override bool Error { get { if (m_AllowedTypeFound) { return false; } else { return true; } } }

        [Category("Search Parameters")]
        public HostRRCMessageType TargetRRCMessageType
        {
            set { m_TargetMessage = value; }
            get { return m_TargetMessage; }
        }

        [Category("Search Parameters")]
        public string TargetAPNName
        {
            set { m_TargetAPNName = value; }
            get { return m_TargetAPNName; }
        }
        #endregion

        public GetPDNConnReqDecodeDetailsWithAPN(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Initialize all the variables to their default value
        /// </summary>
        protected override void InitializeVars()
        {
            m_MessageContents = "";
            m_MessageLength = 0;

            // Defaults are to find the first result of type "Rx'ed PDN request"
            m_ContainerID = ContainerIDEnum.P_CSCF_IPv4_Address_Request;
            m_Search = SearchCriterionEnum.FindFirst;
            // Default subscriber name that FindMessage filters on; set SubscriberID when the
            // logged subscriber differs.
            m_SubscriberID = "LTERRCSubscriber";
            m_AllowedTypeFound = false;
            // Gives the field a fresh empty event until Query replaces it with a queue hit.
            m_LastFoundRRCMsg = new LogRRCSignalingQueue.RRCSignalingEvent();

            m_TargetMessage = HostRRCMessageType.RRC_CONN_SETUP_COMPLETE;
        }


        /// <summary>
        /// Find the next PDN connectivity request for the target APN on the RRC Signalling Queue
        /// and decode the target PCO container from it
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Query()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            // A single decode buffer reused across loop passes; it is only read after a successful
            // decode.
            PCO_AdditionalParametersContainer_ts m_decodedValue = new PCO_AdditionalParametersContainer_ts();
            int iRRC_Code = 0; // Code for decoding.

            try
            {
                bool bFoundOne = false;
                int iQueueIndex = 0;
                // Reset so that a Query following an earlier success searches again instead of
                // skipping the loop.
                m_AllowedTypeFound = false;
                int startIndex = 0;

                // What is the corresponding RRC code type for this RRC message type?
                if (m_TargetMessage == HostRRCMessageType.RRC_CONN_SETUP_COMPLETE)
                    iRRC_Code = (int)LogRRCSignalingEncoding.RRCCodeID_e.RRC_CONN_SETUP_COMPLETE;
                else
                    iRRC_Code = (int)LogRRCSignalingEncoding.RRCCodeID_e.RRC_UL_INFO_TRANSFER;

                // Ends when a message yields the target container or when FindMessage returns -1
                // because nothing remains at or after startIndex.
                while ((iQueueIndex != -1) && (m_AllowedTypeFound == false))
                {
                    bFoundOne = false;

                    // Find the first occurrence of the target RRC Message Type
                    m_LastFoundRRCMsg = LTERef.LogRRCSignalingQueue.FindMessage(m_SubscriberID, iRRC_Code,                                                        
                        LogRRCSignalingQueue.LogicalChannel.Log_CHAN_ANY,        // Any channel
                                                    -1,                                                    // Any CellID
                                                    out iQueueIndex,
                                                    (LogRRCSignalingQueue.SearchCriterionEnum)m_Search,
                                                    startIndex);

                    // Moves the next search past this hit even when the hit is rejected below. For
                    // example, a hit at index 5 that is not a PDN request makes the next search
                    // start at 6. When iQueueIndex is -1 this gives 0, but the loop then ends.
                    startIndex = iQueueIndex + 1; // Search forward a step ASAP

                    DLSLogging.Trace("Retrieved Queue Index for " + m_TargetMessage.ToString() + " was found to be " + iQueueIndex.ToString());

                    // Did we find something?
                    if (iQueueIndex != -1)
                        bFoundOne = true;

                    if (bFoundOne)
                    {
                        // Got something, attempt to decode it
                        DLSLogging.Trace("Message Found, now decoding .... ");
                        // Interprets the raw bytes as ASCII only for the trace line; all decoding
                        // below works on messageData itself.
                        string strMessageString = System.Text.Encoding.ASCII.GetString(m_LastFoundRRCMsg.messageData);
                        DLSLogging.Trace("Message String =" + strMessageString);

                        // Make sure the message has a length in it.
                        if (m_LastFoundRRCMsg.messageData.Length > 0)
                        {

                            // Dots are turned into slashes before the call, so the decoder
                            // receives "NAS Message/Message type".
                            string strSearchIEpath = "NAS Message.Message type";

                            string strIEvalue = "";
                            string decodeStatus = "";

                            // Find the IE tag that contains the message type for the NAS message
                            LTERef.LogRRCSignalingQueue.GetIEByPath(ref strIEvalue, strSearchIEpath.Replace(".", "/"), m_LastFoundRRCMsg.messageData, false, 1, ref decodeStatus);
 
                            DLSLogging.Trace("Decoded value is :" + strIEvalue);

                            // If not a PDN NAS Message then go no further
                            string strNASMsgType = "PDN connectivity request";
                            // Ordinal, case-insensitive match, so only text that differs from the
                            // expected type in letter case alone passes.
                            if (string.Compare(strIEvalue, strNASMsgType, StringComparison.OrdinalIgnoreCase) == 0)
                            {

                                /// Additional check ///
                                strSearchIEpath = "G/Data/Non-Access Stratum Pdu/Access Point Name";
                                // The APN to find the message from should be specified
                                string strAPN = string.IsNullOrEmpty(m_TargetAPNName) ? "vzwinternet" : m_TargetAPNName;
                                // Reuses strIEvalue, overwriting the NAS message type read above.
                                LTERef.LogRRCSignalingQueue.GetIEByPath(ref strIEvalue, strSearchIEpath.Replace(".", "/"), m_LastFoundRRCMsg.messageData, false, 1, ref decodeStatus);
                                if (string.Compare(strIEvalue, strAPN, StringComparison.OrdinalIgnoreCase) == 0)
                                {

                                    // Get the DECODE for PCO parameters
                                    if (LTERef.LogRRCSignalingQueue.GetPDNConnectivityRequest_PCO_AdditionalParameter
                                                    (ref m_decodedValue,
                                                     (PCO_ADDITIONAL_PARAMETERS_CONTAINER_ID)m_ContainerID, m_LastFoundRRCMsg.messageData, (Miroria.LTE.OTA.LTEMessages.HostRRCMessageType)m_TargetMessage))
                                    {

                                        m_AllowedTypeFound = true;
                                        DLSLogging.Trace("Decode successfully found the target Container ID in this RRC message");
                                        // Math.Min keeps the copy inside the contents array. For
                                        // example, a length of 10 with an 8-character array gives
                                        // 8 characters, while DecodedIELength still reads 10.
                                        m_MessageLength = m_decodedValue.length;
                                        // Output is the container's character contents up to
                                        // the length reported by the decoder.
                                        m_MessageContents = new string(m_decodedValue.contents, 0, Math.Min(m_decodedValue.length, m_decodedValue.contents.Length));
                                    }
                                }
                            }
                        }
                    }
                }

                // Success means only that the search ran to completion; callers check Error to
                // learn whether a container was decoded.
                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (DLSException ex)
            {
                // Only DLSException is caught and rewrapped; any other exception type leaves Query
                // unwrapped.
                throw new DLSException(ex);
            }
            return retVal;
        }
    }
}
