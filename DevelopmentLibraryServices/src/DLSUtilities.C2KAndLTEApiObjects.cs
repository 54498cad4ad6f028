/*
 * Looks up one member of the object graph under m_DLSRef.SS from an enum value and returns it
 * boxed as object. The graph has IMS network, channel emulator, C2K (BSC/BTS, eAN, sector) and
 * LTE/NAS branches. Every method takes the same path: check any 1-based index arguments against
 * fixed bounds, switch on the enum, read one member at call time and return it. An enum value with
 * no case falls to a default that throws System.Exception. No state is kept between calls, but
 * every method dereferences m_DLSRef, so it must be set before any call, and callers must cast the
 * result to the member's real type.
 */
using System;

using System.IO;





namespace DevelopmentLibraryServices
{
    public partial class DLSUtilities : Miroria.TestManager.IInstrument
    {
        // The API object enums (IMSAPIObjectEnum ... LTENASAPIObjectEnum) are declared once, in DLSUtilities.ConfigTypes.cs.

        //
        //  SS(stateSecure) Network
        //
        public object GetSys_Network_IMS_API_Object( int IMSNdx, DLSUtilities.IMSAPIObjectEnum APIObject)
        {
            // Only IMSNdx 1 passes the check below, because both bounds are 1, and it becomes the
            // 0-based IMS[0]. The null initializer is never returned by itself: every case assigns
            // returnObject before its break, and the default throws.
            object returnObject = null;

            // Example: IMSNdx 0 or 2 throws here, before the switch runs, so a bad index is
            // reported even when APIObject is also invalid.
            if ((IMSNdx < 1) || (IMSNdx > 1))
                throw new System.Exception("Invalid IMS Index [1...MAX_IMS_SUPPORTED]");
            
            // Enum labels do not always match the member names they read. For example,
            // CONFIGURE_CORENETWORK_FEATURE reads ConfigureNetworkFeatures, so search by member
            // name when tracing a call into the IMS object.
            switch (APIObject)
            {
                case IMSAPIObjectEnum.CONFIGURE_CORENETWORK_FEATURE:
                    // IMSNdx - 1 turns the checked 1-based index into the collection offset; with
                    // IMSNdx 1, every case in this switch reads IMS[0].
                    returnObject = m_DLSRef.SS.Network.IMS[IMSNdx-1].ConfigureNetworkFeatures;
                    break;
                case IMSAPIObjectEnum.CONFIGURE_IMS_MSG_FLOW_FILE:
                    returnObject = m_DLSRef.SS.Network.IMS[IMSNdx - 1].ConfigureIMSMsgFlowFile;
                    break;
                case IMSAPIObjectEnum.CONFIGURE_SIGNALING_COMPRESSION:
                    returnObject = m_DLSRef.SS.Network.IMS[IMSNdx - 1].ConfigureSignalingCompression;
                    break;
                case IMSAPIObjectEnum.GET_RTP_TRANSFER_INTERVAL:
                    returnObject = m_DLSRef.SS.Network.IMS[IMSNdx - 1].GetRTPTransferInterval;
                    break;
                case IMSAPIObjectEnum.GET_SIP_MESSAGE:
                    returnObject = m_DLSRef.SS.Network.IMS[IMSNdx-1].GetSIPMessage;
                    break;
                case IMSAPIObjectEnum.GET_SIP_MESSAGE_WITH_SDP:
                    returnObject = m_DLSRef.SS.Network.IMS[IMSNdx - 1].GetSIPMessageWithSDP;
                    break;
                case IMSAPIObjectEnum.GET_SIP_MESSAGE_COUNT:
                    returnObject = m_DLSRef.SS.Network.IMS[IMSNdx - 1].GetSIPMessageCount;
                    break;
                case IMSAPIObjectEnum.GET_SIP_MESSAGES:
                    returnObject = m_DLSRef.SS.Network.IMS[IMSNdx - 1].GetSIPMessages;
                    break;
                case IMSAPIObjectEnum.GET_VOICE_CODEC_INFO:
                    returnObject = m_DLSRef.SS.Network.IMS[IMSNdx - 1].GetVoiceCodecInfo;
                    break;
                case IMSAPIObjectEnum.GET_VOIP_TRAFFIC_EXISTENCE:
                    returnObject = m_DLSRef.SS.Network.IMS[IMSNdx - 1].GetVOIPTrafficExistence;
                    break;
                
                case IMSAPIObjectEnum.INITIATE_FORWARD_TRAFFIC_START:
                    returnObject = m_DLSRef.SS.Network.IMS[IMSNdx - 1].InitiateForwardTrafficStart;
                    break;
                case IMSAPIObjectEnum.INITIATE_FORWARD_TRAFFIC_STOP:
                    returnObject = m_DLSRef.SS.Network.IMS[IMSNdx - 1].InitiateForwardTrafficStop;
                    break;
                // The two loopback cases read members spelled Initiateloopback... with a
                // lower-case l; renaming them on the IMS type means changing these lines to match.
                case IMSAPIObjectEnum.INITIATE_LOOPBACK_TRAFFIC_START:
                    returnObject = m_DLSRef.SS.Network.IMS[IMSNdx - 1].InitiateloopbackTrafficStart;
                    break;                
                case IMSAPIObjectEnum.INITIATE_LOOPBACK_TRAFFIC_STOP:
                    returnObject = m_DLSRef.SS.Network.IMS[IMSNdx - 1].InitiateloopbackTrafficStop;
                    break;
                case IMSAPIObjectEnum.INITIATE_MT_VOLTE_CALL:
                    returnObject = m_DLSRef.SS.Network.IMS[IMSNdx - 1].InitiateMTVoLTECall;
                    break;
                case IMSAPIObjectEnum.INITIATE_SEND_USER_EVENT_TO_NETWORK_HOST:
                    returnObject = m_DLSRef.SS.Network.IMS[IMSNdx - 1].InitiateSendUserEventToNetworkHost;
                    break;
                case IMSAPIObjectEnum.LOG_ETHERNET_PACKET:
                    returnObject = m_DLSRef.SS.Network.IMS[IMSNdx - 1].LogEthernetPacket;
                    break;
                // Any value without a case lands here, including an integer cast to
                // IMSAPIObjectEnum that names no member. It throws the general System.Exception,
                // so callers must catch Exception rather than an argument-specific type.
                default:
                    throw new System.Exception("Invalid IMSAPIObjectEnum");
            }
            return returnObject;
        }

        //
        //  SS(stateSecure) ChannelEmulator
        //
        public object GetSys_ChannelEmulator_API_Object(DLSUtilities.ChannelEmulatorAPIObjectEnum APIObject)
        {
            // There is a single case, ENABLE_PLAY_STATE, and no index parameter, since
            // SS.ChannelEmulator is reached directly rather than through an indexed collection.
            object returnObject = null;

            switch (APIObject)
            {
                case ChannelEmulatorAPIObjectEnum.ENABLE_PLAY_STATE:
                    returnObject = m_DLSRef.SS.ChannelEmulator.EnablePlayState;
                    break;
                // A new ChannelEmulatorAPIObjectEnum value reaches this throw until a case is
                // added for it above.
                default:
                    throw new System.Exception("Invalid ChannelEmulatorAPIObjectEnum");
            }
            return returnObject;
        }
        
        //
        //  SS(stateSecure) C2K
        //
        public object GetSys_C2K_API_Object(DLSUtilities.C2KAPIObjectEnum APIEnum)
        {
            // Reads members directly on SS.C2K with no index, so unlike the BSC, BTS, eAN and
            // sector lookups below there is no range check; the switch is the only validation.
            object returnObject = null;

            switch (APIEnum)
            {
                case C2KAPIObjectEnum.CLEAR_UE_REGISTRATION:                    
                    returnObject = m_DLSRef.SS.C2K.ClearUERegistration;
                    break;
                case C2KAPIObjectEnum.CLOSE_SESSION:                    
                    returnObject = m_DLSRef.SS.C2K.CloseSession;
                    break;
                case C2KAPIObjectEnum.DO_SESSION_INITIATED:                    
                    returnObject = m_DLSRef.SS.C2K.DOSessionInitiated;
                    break;
                // REGISTRATION and FORCE_REGISTRATION map to two separate members, Registration
                // and ForceRegistration; they are not aliases.
                case C2KAPIObjectEnum.REGISTRATION:                    
                    returnObject = m_DLSRef.SS.C2K.Registration;
                    break;
                case C2KAPIObjectEnum.FORCE_REGISTRATION:
                    returnObject = m_DLSRef.SS.C2K.ForceRegistration;
                    break;
                case C2KAPIObjectEnum.INITIATE_CALL:                    
                    returnObject = m_DLSRef.SS.C2K.InitiateCall;
                    break;
                case C2KAPIObjectEnum.END_CALL:                    
                    returnObject = m_DLSRef.SS.C2K.EndCall;
                    break;
                case C2KAPIObjectEnum.CALL_SETUP_COMPLETED:                    
                    returnObject = m_DLSRef.SS.C2K.CallSetupCompleted;
                    break;
                case C2KAPIObjectEnum.CALL_SETUP_IN_PROGRESS:                    
                    returnObject = m_DLSRef.SS.C2K.CallSetupInProgress;
                    break;
                case C2KAPIObjectEnum.CALL_TERMINATED:                    
                    returnObject = m_DLSRef.SS.C2K.CallTerminated;
                    break;
                case C2KAPIObjectEnum.MS_ORIGINATED_CALL:
                    returnObject = m_DLSRef.SS.C2K.MSOriginatedCall;
                    break;
                // The *_STATE cases return the HSGW and PDSN state members, while the
                // CONFIG_*_PARAMS cases below return the separate Configure*Parameters members for
                // the same nodes.
                case C2KAPIObjectEnum.HSGW_STATE:                    
                    returnObject = m_DLSRef.SS.C2K.HSGWState;
                    break;
                case C2KAPIObjectEnum.PDSN_STATE:                    
                    returnObject = m_DLSRef.SS.C2K.PDSNState;
                    break;                         
                case C2KAPIObjectEnum.CONFIG_3GPP_PARAMS:                    
                    returnObject = m_DLSRef.SS.C2K.Configure3gppParameters;
                    break;
                case C2KAPIObjectEnum.CONFIG_HSGW_PARAMS:                    
                    returnObject = m_DLSRef.SS.C2K.ConfigureHSGWParameters;
                    break;
                case C2KAPIObjectEnum.CONFIG_PDSN_PARAMS:                    
                    returnObject = m_DLSRef.SS.C2K.ConfigurePDSNParameters;
                    break;
                // UE_ATTACH_TO_PDN_DETAILS reads AttachToPDNDetails, without the UE prefix used by
                // the enum label.
                case C2KAPIObjectEnum.UE_ATTACH_TO_PDN_DETAILS:                    
                    returnObject = m_DLSRef.SS.C2K.AttachToPDNDetails;
                    break;
                case C2KAPIObjectEnum.VSNCP_DETAILS:
                    returnObject = m_DLSRef.SS.C2K.VSNCPDetails;
                    break;
                case C2KAPIObjectEnum.CONFIG_AAA_MN_AAA_AUTH:
                    returnObject = m_DLSRef.SS.C2K.ConfigureAAA_MN_AAA_Authentication;
                    break;
                case C2KAPIObjectEnum.CONFIG_AAA_MN_HA_AUTH:
                    returnObject = m_DLSRef.SS.C2K.ConfigureAAA_MN_HA_Authentication;
                    break;
                case C2KAPIObjectEnum.CONFIG_AAA_UM_PPP_AUTH:
                    returnObject = m_DLSRef.SS.C2K.ConfigureAAA_Um_PPP_Authentication;
                    break;
                case C2KAPIObjectEnum.TERMINATE_PPP:
                    returnObject = m_DLSRef.SS.C2K.TerminatePPP;
                    break;
                case C2KAPIObjectEnum.ENABLE_RLP_LOGGING:
                    returnObject = m_DLSRef.SS.C2K.EnableRLPLogging;
                    break;
                // CLOSE_CONNECTION reads InitiateConnectionClose, a different member from the
                // CloseSession returned for CLOSE_SESSION above.
                case C2KAPIObjectEnum.CLOSE_CONNECTION:
                    returnObject = m_DLSRef.SS.C2K.InitiateConnectionClose;
                    break;
                // Reached for any C2KAPIObjectEnum value without a case; the throw leaves
                // returnObject unused.
                default:
                    throw new System.Exception("Invalid C2KAPIObjectEnumspecified for Get CDMA API Object");
            }
            return returnObject;
        }
        /// <summary>
        /// Walks two indexed levels, BSC then BTS, each accepting 1 or 2 and shifted to 0-based
        /// before use. Example: BSCNdx 2 with BTSNdx 1 reads BSC[1].BTS[0].PHY. The BSC check runs
        /// first, so BSCNdx 3 with BTSNdx 0 reports the BSC error.
        /// </summary>
        public object GetSys_C2K_BTS_PHY_API_Object(int BSCNdx, int BTSNdx, DLSUtilities.C2KBTSPHYAPIObjectEnum APIEnum)
        {
            object returnObject = null;

            // BSC indices 1 and 2 are accepted; 0, negatives and anything above 2 throw before any
            // member is touched.
            if ((BSCNdx < 1) || (BSCNdx > 2))
                throw new System.Exception("Invalid BSC Index for GetSys_C2K_BTS_PHY_API_Object()");
            // The same bound of 2 applies whichever BSC was chosen; the BTS index is not checked
            // against the selected BSC's own entries.
            if ((BTSNdx < 1) || (BTSNdx > 2))
                throw new System.Exception("Invalid BTS Index for GetSys_C2K_BTS_PHY_API_Object()[1...MAX_BTS]");

            switch (APIEnum)
            {
                case C2KBTSPHYAPIObjectEnum.POWER_LEVEL:                    
                    // Both offsets are recomputed in every case, so a change to the accepted index
                    // ranges above must keep the "- 1" shift in each line.
                    returnObject = m_DLSRef.SS.C2K.BSC[BSCNdx - 1].BTS[BTSNdx-1].PHY.PowerLevel;
                    break;
                case C2KBTSPHYAPIObjectEnum.ENABLE_CELL:                    
                    returnObject = m_DLSRef.SS.C2K.BSC[BSCNdx - 1].BTS[BTSNdx - 1].PHY.EnableCell;
                    break;
                case C2KBTSPHYAPIObjectEnum.CHANNELS:
                    returnObject = m_DLSRef.SS.C2K.BSC[BSCNdx - 1].BTS[BTSNdx - 1].PHY.Channels;
                    break;
                default:
                    throw new System.Exception("Invalid C2KBTSPHYAPIObjectEnum for GetSys_C2K_BTS_PHY_API_Object ");
            }
            return returnObject;
        }
        /// <summary>
        /// Uses the same BSC range check as the BTS lookups but stops one level higher, because
        /// these PHY members live on the BSC itself. Example: BSCNdx 1 with CONFIG_SCH reads
        /// BSC[0].PHY.ConfigureSCH.
        /// </summary>
        public object GetSys_C2K_BSC_PHY_API_Object(int BSCNdx, DLSUtilities.C2KBSCPHYAPIObjectEnum APIEnum)
        {
            object returnObject = null;

            if ((BSCNdx < 1) || (BSCNdx > 2))
                throw new System.Exception("Invalid BSC Index for GetSys_C2K_BTS_PHY_API_Object()");
            
            switch (APIEnum)
            {
                case C2KBSCPHYAPIObjectEnum.BASE_STATION_PARAMETERS:                    
                    returnObject = m_DLSRef.SS.C2K.BSC[BSCNdx - 1].PHY.BaseStationParameters;
                    break;
                case C2KBSCPHYAPIObjectEnum.REV_LINK_POWER_CONTROL:
                    returnObject = m_DLSRef.SS.C2K.BSC[BSCNdx - 1].PHY.ReverseLinkPowerControl;
                    break;
                case C2KBSCPHYAPIObjectEnum.CONFIG_SCH:
                    returnObject = m_DLSRef.SS.C2K.BSC[BSCNdx - 1].PHY.ConfigureSCH;
                    break;
                case C2KBSCPHYAPIObjectEnum.ENABLE_TRANSMITTER_RECEIVER:
                    returnObject = m_DLSRef.SS.C2K.BSC[BSCNdx - 1].PHY.EnableTransmitterReceiver;
                    break;
                default:
                    // Reached for any C2KBSCPHYAPIObjectEnum value without a case; only four
                    // values are handled.
                    throw new System.Exception("Invalid C2KBSCPHYAPIObjectEnm for GetSys_C2K_BSC_PHY_API_Object ");
            }
            return returnObject;
        }
        /// <summary>
        /// Reads the BSC's LAYER3 rather than its PHY, so one BSCNdx reaches both through the same
        /// BSC[BSCNdx - 1] entry. QUERY_CALL_STATE returns the member named CallState.
        /// </summary>
        public object GetSys_C2K_BSC_LAYER3_API_Object(int BSCNdx, DLSUtilities.C2KBSCLAYER3APIObjectEnum APIEnum)
        {
            object returnObject = null;

            if ((BSCNdx < 1) || (BSCNdx > 2))
                throw new System.Exception("Invalid BSC Index for GetSys_C2K_BSC_LAYER3_API_Object()");
            
            switch (APIEnum)
            {
                case C2KBSCLAYER3APIObjectEnum.QUERY_CALL_STATE:
                    returnObject = m_DLSRef.SS.C2K.BSC[BSCNdx - 1].LAYER3.CallState;
                    break;
                case C2KBSCLAYER3APIObjectEnum.CONFIG_SERVICE_NEGOTIATION:
                    returnObject = m_DLSRef.SS.C2K.BSC[BSCNdx - 1].LAYER3.ConfigureServiceNegotiation;
                    break;
                case C2KBSCLAYER3APIObjectEnum.CONFIG_CALL_PROCESSING:
                    returnObject = m_DLSRef.SS.C2K.BSC[BSCNdx - 1].LAYER3.ConfigureCallProcessing;
                    break;
                default:
                    throw new System.Exception("Invalid C2KBSCLAYER3APIObjectEnum for GetSys_C2K_BSC_LAYER3_API_Object ");
            }
            return returnObject;
        }
        /// <summary>
        /// Repeats the two range checks of GetSys_C2K_BTS_PHY_API_Object but ends at the BTS
        /// LAYER3. SYSTEM_PARAMS and EXT_SYSTEM_PARAMS read two different members, SystemParameters
        /// and ConfigureExtendedSystemParameters.
        /// </summary>
        public object GetSys_C2K_BTS_LAYER3_API_Object(int BSCNdx, int BTSNdx, DLSUtilities.C2KBTSLAYER3APIObjectEnum APIEnum)
        {
            object returnObject = null;
            if ((BSCNdx < 1) || (BSCNdx > 2))
                throw new System.Exception("Invalid BSC Index for GetSys_C2K_BTS_LAYER3_API_Object()");
            if ((BTSNdx < 1) || (BTSNdx > 2))
                throw new System.Exception("Invalid BTS Index for GetSys_C2K_BTS_LAYER3_API_Object()[1...MAX_BTS]");
            // Both indices are already known to be 1 or 2 here, so every case reads one of the
            // four BSC[0..1].BTS[0..1] entries.
            switch (APIEnum)
            {
                case C2KBTSLAYER3APIObjectEnum.ACCESS_PARAMS:
                    returnObject = m_DLSRef.SS.C2K.BSC[BSCNdx - 1].BTS[BTSNdx - 1].LAYER3.AccessParameters;
                    break;
                case C2KBTSLAYER3APIObjectEnum.IDENTITY:
                    returnObject = m_DLSRef.SS.C2K.BSC[BSCNdx - 1].BTS[BTSNdx - 1].LAYER3.Identity;
                    break;
                case C2KBTSLAYER3APIObjectEnum.SYSTEM_PARAMS:
                    returnObject = m_DLSRef.SS.C2K.BSC[BSCNdx - 1].BTS[BTSNdx - 1].LAYER3.SystemParameters;
                    break;
                case C2KBTSLAYER3APIObjectEnum.EXT_SYSTEM_PARAMS:
                    returnObject = m_DLSRef.SS.C2K.BSC[BSCNdx - 1].BTS[BTSNdx - 1].LAYER3.ConfigureExtendedSystemParameters;
                    break;
                default:
                    throw new System.Exception("Invalid C2KBTSLAYER3APIObjectEnum for GetSys_C2K_BTS_LAYER3_API_Object ");
            }
            return returnObject;
        }
        /// <summary>
        /// eAN indices accept 1 or 2 and map to eAN[0] or eAN[1]. This method and the next three
        /// each handle exactly one enum value, so any other value throws.
        /// </summary>
        public object GetSys_C2K_eAN_SESSION_API_Object(int ANNdx, DLSUtilities.C2KANSESSIONAPIObjectEnum APIEnum)
        {
            object returnObject = null;
            if ((ANNdx < 1) || (ANNdx > 2))
                throw new System.Exception("Invalid eAN Index for GetSys_C2K_AN_SESSION_API_Object()");            
            switch (APIEnum)
            {
                case C2KANSESSIONAPIObjectEnum.SESSION_MGMT:
                    // Example: ANNdx 1 with SESSION_MGMT reads eAN[0].Session.SessionManagement.
                    returnObject = m_DLSRef.SS.C2K.eAN[ANNdx - 1].Session.SessionManagement;
                    break;
                default:
                    throw new System.Exception("Invalid C2KANSESSIONAPIObjectEnum for GetSys_C2K_AN_SESSION_API_Object ");
            }
            return returnObject;
        }

        /// <summary>
        /// Example: ANNdx 2 with EVDO_STREAM_PERSONALITY reads eAN[1].Stream.EVDOStreamPersonality,
        /// while ANNdx 0 throws before the enum is looked at.
        /// </summary>
        public object GetSys_C2K_eAN_STREAM_API_Object(int ANNdx, DLSUtilities.C2KANSTREAMAPIObjectEnum APIEnum)
        {
            object returnObject = null;

            if ((ANNdx < 1) || (ANNdx > 2))
                throw new System.Exception("Invalid eAN Index for GetSys_C2K_eAN_STREAM_API_Object()");

            switch (APIEnum)
            {
                case C2KANSTREAMAPIObjectEnum.EVDO_STREAM_PERSONALITY:
                    returnObject = m_DLSRef.SS.C2K.eAN[ANNdx - 1].Stream.EVDOStreamPersonality;
                    break;
                default:
                    throw new System.Exception("Invalid C2KANSTREAMAPIObjectEnum for GetSys_C2K_eAN_STREAM_API_Object ");
            }
            return returnObject;
        }

        /// <summary>
        /// Same shape as the stream lookup, ending at eAN[ANNdx - 1].MAC. A new
        /// C2KANMACAPIObjectEnum value needs its own case here or it reaches the default and
        /// throws.
        /// </summary>
        public object GetSys_C2K_eAN_MAC_API_Object(int ANNdx, DLSUtilities.C2KANMACAPIObjectEnum APIEnum)
        {
            object returnObject = null;

            if ((ANNdx < 1) || (ANNdx > 2))
                throw new System.Exception("Invalid eAN Index for GetSys_C2K_eAN_MAC_API_Object()");

            switch (APIEnum)
            {
                case C2KANMACAPIObjectEnum.EVDO_MAC_PERSONALITY:
                    returnObject = m_DLSRef.SS.C2K.eAN[ANNdx - 1].MAC.EVDOMACPersonality;
                    break;
                default:
                    throw new System.Exception("Invalid C2KANMACAPIObjectEnum for GetSys_C2K_eAN_MAC_API_Object ");
            }
            return returnObject;
        }

        /// <summary>
        /// Returns the application-level personality member of the chosen eAN. The index rule and
        /// the need to cast match the other eAN lookups.
        /// </summary>
        public object GetSys_C2K_eAN_APPLICATION_API_Object(int ANNdx, DLSUtilities.C2KANAPPLICATIONAPIObjectEnum APIEnum)
        {
            object returnObject = null;

            if ((ANNdx < 1) || (ANNdx > 2))
                throw new System.Exception("Invalid eAN Index for GetSys_C2K_eAN_APPLICATION_API_Object()");

            switch (APIEnum)
            {
                case C2KANAPPLICATIONAPIObjectEnum.EVDO_APP_PERSONALITY:
                    returnObject = m_DLSRef.SS.C2K.eAN[ANNdx - 1].Application.EVDOAppPersonality;
                    break;
                default:
                    throw new System.Exception("Invalid C2KANAPPLICATIONAPIObjectEnum for GetSys_C2K_eAN_APPLICATION_API_Object ");
            }
            return returnObject;
        }

        /// <summary>
        /// This is the only eAN lookup with more than one case; all three read from the same
        /// eAN[ANNdx - 1].LAYER3 entry.
        /// </summary>
        public object GetSys_C2K_eAN_LAYER3_API_Object(int ANNdx, DLSUtilities.C2KANLAYER3APIObjectEnum APIEnum)
        {
            object returnObject = null;

            if ((ANNdx < 1) || (ANNdx > 2))
                throw new System.Exception("Invalid eAN Index for GetSys_C2K_eAN_LAYER3_API_Object()");

            switch (APIEnum)
            {
                case C2KANLAYER3APIObjectEnum.CUSTOMIZE_CALL_PROCESSING:
                    returnObject = m_DLSRef.SS.C2K.eAN[ANNdx - 1].LAYER3.CustomizeCallProcessing;
                    break;
                case C2KANLAYER3APIObjectEnum.DORMANCY_TIMER:
                    returnObject = m_DLSRef.SS.C2K.eAN[ANNdx - 1].LAYER3.DormancyTimer;
                    break;
                case C2KANLAYER3APIObjectEnum.EHRPD_EMULATION:
                    // The member is spelled eHRPDEmulation, with a lower-case e, unlike the
                    // upper-case enum label.
                    returnObject = m_DLSRef.SS.C2K.eAN[ANNdx - 1].LAYER3.eHRPDEmulation;
                    break;
                default:
                    throw new System.Exception("Invalid C2KANLAYER3APIObjectEnum for GetSys_C2K_eAN_LAYER3_API_Object ");
            }
            return returnObject;
        }
        /// <summary>
        /// Indexes an eAN and then its DOSector collection, so both checks must pass: ANIndex 1 or
        /// 2, and SectorNdx only 1. Example: ANIndex 2 with SectorNdx 1 reads
        /// eAN[1].DOSector[0].PHY.
        /// </summary>
        public object GetSys_C2K_SECTOR_PHY_API_Object(int ANIndex, int SectorNdx, DLSUtilities.C2KSECTORPHYAPIObjectEnum APIEnum)
        {
            object returnObject = null;

            if ((ANIndex < 1) || (ANIndex > 2))
                throw new System.Exception("Invalid AN Index for GetSys_C2K_SECTOR_PHY_API_Object()[1...MAX_AN]");
            // Both sector bounds are 1, so SectorNdx 2 throws here even though the AN index allows
            // two entries.
            if ((SectorNdx < 1) || (SectorNdx > 1))
                throw new System.Exception("Invalid Sector Index for GetSys_C2K_SECTOR_PHY_API_Object()[1...MAX_SECTOR]");

            switch (APIEnum)
            {
                case C2KSECTORPHYAPIObjectEnum.ENABLE_SECTOR:
                    returnObject = m_DLSRef.SS.C2K.eAN[ANIndex - 1].DOSector[SectorNdx - 1].PHY.EnableSector;
                    break;
                case C2KSECTORPHYAPIObjectEnum.RF_PARAMETERS:
                    returnObject = m_DLSRef.SS.C2K.eAN[ANIndex - 1].DOSector[SectorNdx - 1].PHY.RFParameters;
                    break;
                case C2KSECTORPHYAPIObjectEnum.SECTOR_IDENTITY:
                    returnObject = m_DLSRef.SS.C2K.eAN[ANIndex - 1].DOSector[SectorNdx - 1].PHY.SectorIdentity;
                    break;
                case C2KSECTORPHYAPIObjectEnum.CONFIGURE_POWERLEVEL:
                    returnObject = m_DLSRef.SS.C2K.eAN[ANIndex - 1].DOSector[SectorNdx - 1].PHY.ConfigurePowerLevel;
                    break;
                default:
                    throw new System.Exception("Invalid C2KSECTORPHYAPIObjectEnum for GetSys_C2K_SECTOR_PHY_API_Object ");
            }
            return returnObject;
        }
        /// <summary>
        /// Uses the same two checks as the sector PHY lookup, so the only reachable sector is
        /// DOSector[0] of eAN[0] or eAN[1]. The three cases read parameter and message members from
        /// that sector's LAYER3.
        /// </summary>
        public object GetSys_C2K_SECTOR_LAYER3_API_Object(int ANIndex, int SectorNdx, DLSUtilities.C2KSECTORLAYER3APIObjectEnum APIEnum)
        {
            object returnObject = null;

            if ((ANIndex < 1) || (ANIndex > 2))
                throw new System.Exception("Invalid AN Index for GetSys_C2K_SECTOR_LAYER3_API_Object()[1...MAX_AN]");
            if ((SectorNdx < 1) || (SectorNdx > 1))
                throw new System.Exception("Invalid Sector Index for GetSys_C2K_SECTOR_LAYER3_API_Object()[1...MAX_SECTOR]");

            switch (APIEnum)
            {
                case C2KSECTORLAYER3APIObjectEnum.SECTOR_PARAMETERS:
                    returnObject = m_DLSRef.SS.C2K.eAN[ANIndex - 1].DOSector[SectorNdx - 1].LAYER3.SectorParameters;
                    break;
                case C2KSECTORLAYER3APIObjectEnum.QUICK_CONFIG_MESSAGE:
                    returnObject = m_DLSRef.SS.C2K.eAN[ANIndex - 1].DOSector[SectorNdx - 1].LAYER3.QuickConfigMessage;
                    break;
                // OTHER_RAT_NEIGHBORLIST_MESSAGE reads OtherRATNeighborListMessage; the enum label
                // and the member differ only in casing and underscores.
                case C2KSECTORLAYER3APIObjectEnum.OTHER_RAT_NEIGHBORLIST_MESSAGE:
                    returnObject = m_DLSRef.SS.C2K.eAN[ANIndex - 1].DOSector[SectorNdx - 1].LAYER3.OtherRATNeighborListMessage;
                    break;
                default:
                    throw new System.Exception("Invalid C2KSECTORLAYER3APIObjectEnum for GetSys_C2K_SECTOR_LAYER3_API_Object ");
            }
            return returnObject;
        }
        
        //
        //  SS(stateSecure) LTE
        //
        public object GetSys_LTE_API_Object(DLSUtilities.LTEAPIObjectEnum APIEnum)
        {
            // Takes no index and reads SS.LTE directly.
            object returnObject = null;
            // This trace runs before the switch, so an invalid APIEnum is still traced before the
            // default throws.
            DLSLogging.Trace("Getting SS.LTE.API object ...",APIEnum);
            switch (APIEnum)
            {
                case LTEAPIObjectEnum.INITIATE_DETACH:                    
                    returnObject = m_DLSRef.SS.LTE.InitiateDetach;
                    break;
                case LTEAPIObjectEnum.PDP_CONTEXT_ESTABLISHED:                    
                    returnObject = m_DLSRef.SS.LTE.PDPContextEstablished;
                    break;
                case LTEAPIObjectEnum.REGISTRATION:                    
                    returnObject = m_DLSRef.SS.LTE.Registration;
                    break;
                case LTEAPIObjectEnum.RELEASE_UE_CONTEXT:                    
                    returnObject = m_DLSRef.SS.LTE.ReleaseUEContext;
                    break;
                case LTEAPIObjectEnum.SERVICE_REQUESTED:                    
                    returnObject = m_DLSRef.SS.LTE.ServiceRequested;
                    break;
                case LTEAPIObjectEnum.CLEAR_UE_REGISTRATION:                    
                    returnObject = m_DLSRef.SS.LTE.ClearUERegistration;
                    break;
                case LTEAPIObjectEnum.AUTH_COMPLETED:                    
                    returnObject = m_DLSRef.SS.LTE.AuthenticationCompleted;
                    break;
                case LTEAPIObjectEnum.SNR_POWER_RAMP:                    
                    returnObject = m_DLSRef.SS.LTE.SNRPowerRamp;
                    break;
                // From LOG_STATISTICS onward, each case makes a second trace call naming the
                // member it reads. The eight cases above make only the entry trace call.
                case LTEAPIObjectEnum.LOG_STATISTICS:
                    DLSLogging.Trace("Getting SS.LTE.LogStatistics");                    
                    returnObject = m_DLSRef.SS.LTE.LogStatistics;
                    break;
                // LOG_STAT_COUNTERS reads LogStatsCounters, with an extra s compared with the enum
                // label.
                case LTEAPIObjectEnum.LOG_STAT_COUNTERS:
                    DLSLogging.Trace("Getting SS.LTE.LogStatsCounters");                    
                    returnObject = m_DLSRef.SS.LTE.LogStatsCounters;
                    break;
                case LTEAPIObjectEnum.CFG_MEASUREMENT_CONTROL:
                    DLSLogging.Trace("Getting SS.LTE.ConfigureMeasurementControl");
                    returnObject = m_DLSRef.SS.LTE.ConfigureMeasurementControl;
                    break;
                case LTEAPIObjectEnum.GET_MEASUREMENT_DETAILS:
                    DLSLogging.Trace("Getting SS.LTE.GetMeasurementReportDetails");
                    returnObject = m_DLSRef.SS.LTE.GetMeasurementReportDetails;
                    break;
                case LTEAPIObjectEnum.CFG_COMBINED_ATTACH_PROC:
                    DLSLogging.Trace("Getting SS.LTE.ConfigureCombinedAttachProcedure");
                    returnObject = m_DLSRef.SS.LTE.ConfigureCombinedAttachProcedure;
                    break;
                case LTEAPIObjectEnum.CFG_CSFB_PROC:
                    DLSLogging.Trace("Getting SS.LTE.ConfigureCSFBProcedure");
                    returnObject = m_DLSRef.SS.LTE.ConfigureCSFBProcedure;
                    break;
                case LTEAPIObjectEnum.LOG_RRC_SIGNALING_QUEUE:
                    DLSLogging.Trace("Getting SS.LTE.LogRRCSignalingQueue");
                    returnObject = m_DLSRef.SS.LTE.LogRRCSignalingQueue;
                    break;
                // The three decode-detail cases return three separate members;
                // GET_PDN_CONNECTIVITY_REQ_DETAILS and its _WITH_APN variant do not share an
                // object.
                case LTEAPIObjectEnum.GET_PDN_CONNECTIVITY_REQ_DETAILS:
                    DLSLogging.Trace("Getting SS.LTE.GetPDNConnReqMessageDecodeDetails");
                    returnObject = m_DLSRef.SS.LTE.GetPDNConnReqMessageDecodeDetails;
                    break;
                case LTEAPIObjectEnum.GET_RRC_MESG_DECODE_DETAILS:
                    DLSLogging.Trace("Getting SS.LTE.GetRRCMessageDecodeDetails");
                    returnObject = m_DLSRef.SS.LTE.GetRRCMessageDecodeDetails;
                    break;
                case LTEAPIObjectEnum.GET_PDN_CONNECTIVITY_REQ_DETAILS_WITH_APN:
                    DLSLogging.Trace("Getting SS.LTE.GetPDNConnReqDecodeDetailsWithAPN");
                    returnObject = m_DLSRef.SS.LTE.GetPDNConnReqDecodeDetailsWithAPN;
                    break;
                // The default throws after the entry trace, so the log shows the attempted lookup
                // without a matching member trace.
                default:
                    throw new System.Exception("Invalid LTEAPIObjectEnum specified for GetSys_LTE_API_Object");
            }
            return returnObject;
        }

        /// <summary>
        /// Reads through SS.LTE.NAS with no trace calls, unlike GetSys_LTE_API_Object, so a failed
        /// lookup here writes no trace before it throws.
        /// </summary>
        public object GetSys_LTE_NAS_API_Object(DLSUtilities.LTENASAPIObjectEnum APIEnum)
        {
            object returnObject = null;

            switch (APIEnum)
            {
                case LTENASAPIObjectEnum.SECURITY:                    
                    returnObject = m_DLSRef.SS.LTE.NAS.Security;
                    break;
                case LTENASAPIObjectEnum.CONFIGURE_DETACH:                    
                    returnObject = m_DLSRef.SS.LTE.NAS.ConfigureDetach;
                    break;
                case LTENASAPIObjectEnum.CUSTOMIZE_ADDITIONAL_PDN_CONNECTIVITY:                    
                    returnObject = m_DLSRef.SS.LTE.NAS.CustomizeAdditionalPDNConnectivity;
                    break;
                // CUSTOMIZE_UE_ATTACH and CUSTOMIZE_UE_AUTHENTICATION read CustomizeAttachRequest
                // and CustomizeAuthenticationResponse. The response member is distinct from the
                // CustomizeAuthenticationRequest returned for CUSTOMIZE_AUTHENTICATION_REQUEST
                // further down.
                case LTENASAPIObjectEnum.CUSTOMIZE_UE_ATTACH:                    
                    returnObject = m_DLSRef.SS.LTE.NAS.CustomizeAttachRequest;
                    break;
                case LTENASAPIObjectEnum.CUSTOMIZE_UE_AUTHENTICATION:                    
                    returnObject = m_DLSRef.SS.LTE.NAS.CustomizeAuthenticationResponse;
                    break;
                case LTENASAPIObjectEnum.CUSTOMIZE_IPV6_ROUTER_SOLICITATION:                    
                    returnObject = m_DLSRef.SS.LTE.NAS.CustomizeIPv6RouterSolicitation;
                    break;
                // The enum label leaves out the Router that appears in the member name
                // ConfigureICMPv6UnsolicitedRouterAdvertisement.
                case LTENASAPIObjectEnum.CONFIGURE_ICMPV6_UNSOLICITED_ADVERTISEMENT:
                    returnObject = m_DLSRef.SS.LTE.NAS.ConfigureICMPv6UnsolicitedRouterAdvertisement;
                    break;
                // ENABLE_AUTHENTICATION and the SECURITY case above read different NAS members,
                // EnableAuthentication and Security.
                case LTENASAPIObjectEnum.ENABLE_AUTHENTICATION:                    
                    returnObject = m_DLSRef.SS.LTE.NAS.EnableAuthentication;
                    break;
                case LTENASAPIObjectEnum.HSS_PARAMETERS:                    
                    returnObject = m_DLSRef.SS.LTE.NAS.HSSParameters;
                    break;
                case LTENASAPIObjectEnum.CUSTOMIZE_SERVICE_REQUEST:                    
                    returnObject = m_DLSRef.SS.LTE.NAS.CustomizeServiceRequest;
                    break;
                case LTENASAPIObjectEnum.UE_SECURITY_CAPABILITY:                    
                    returnObject = m_DLSRef.SS.LTE.NAS.UESecurityCapability;
                    break;
                case LTENASAPIObjectEnum.CUSTOMIZE_AUTHENTICATION_REQUEST:                    
                    returnObject = m_DLSRef.SS.LTE.NAS.CustomizeAuthenticationRequest;
                    break;
                case LTENASAPIObjectEnum.CONFIGURE_PAGING:                    
                    returnObject = m_DLSRef.SS.LTE.NAS.ConfigurePaging;
                    break;
                case LTENASAPIObjectEnum.MME_IDENTIFIERS:                    
                    returnObject = m_DLSRef.SS.LTE.NAS.MMEIdentifiers;
                    break;
                // Reached for any LTENASAPIObjectEnum value without a case, including integers
                // cast to the enum that name no member.
                default:
                    throw new System.Exception("Invalid LTENASAPIObjectEnum specified for GetSys_LTE_NAS_API_Object");
            }
            return returnObject;
        }

    }
}
