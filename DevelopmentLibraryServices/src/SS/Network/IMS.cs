using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime.InteropServices;
using eAirAccessInterfaces;
using eAirAccess;
using eAirAccess.API;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;


namespace DevelopmentLibraryServices.SS.Network
{
    /// <summary>
    /// Configuration parameters for IMS Network System
    /// 2008.07.10 add
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), Serializable]
    public class IMS : BaseConfigurationStep
    {
        /// <summary>
        /// The network reference is excluded from serialization, as in every sub-step it is passed
        /// to.
        /// </summary>
        [NonSerialized]
        internal Network NetworkRef;
        #region private variable

        /// <summary>
        /// 2008.07.11 add
        /// indicates which IMS server is configure/action operated on
        /// </summary>
        internal int m_IMSIndex;
        ////////////////////////////////////////////
        // Sub-Object
        /// <summary>
        /// connfigure the TCL and call UA paths
        /// </summary>
        private ConfigureTCLInitialization m_ConfigureTCLInitialization;
        private ConfigureNetworkFeatures m_CfgCNFeatures;
        private ConfigureIMSMsgFlowFile m_CfgIMSMsgFlowFile;
        private ConfigureSignalingCompression m_CfgSigComp;

        private InitiateSendUserEventToNetworkHost m_InitSendUserEvent;
        private GetSIPMessage m_GetSIPMsg;
        private GetSIPMessageDetails m_GetSIPMessageDetails;
        private GetSIPMessageList m_GetSIPMessageList;
		private InitiateForwardTrafficStart m_InitiateForwardTrafficStart;
		private InitiateForwardTrafficImpairmentStart m_InitiateForwardTrafficImpairmentStart;
		private InitiateForwardTrafficAppending m_InitiateForwardTrafficAppending;
		private InitiateForwardTrafficStop m_InitiateForwardTrafficStop;
		private InitiateLoopbackTrafficStart m_InitiateLoopbackTrafficStart;
		private InitiateLoopbackTrafficStop m_InitiateLoopbackTrafficStop;
        private GetSIPMessages m_GetSIPMsgs;
        private GetSIPMessageWithSDP m_GetSIPMsgWithSDP;
        private GetSIPMessageWithXML m_GetSIPMsgWithXML;
        private GetSIPMessageCount m_GetSIPMsgCount;

        private InitiateMTVoLTECall m_InitiateMTVoLTECall;

        private LogEthernetPacket m_LogEthernetPacket;
        private GetVoiceCodecInfo m_GetVoiceCodecInfo;
        private GetVOIPTrafficExistence m_GetVOIPTrafficExistence;
        private GetRTPTransferInterval m_GetRTPTransferInterval;
        private ConfigureIMSSecurity m_ConfigureIMSSecurity;
        private InitiateIMSMessageFlowRestart m_InitiateIMSMessageFlowRestart;
        private GetUserEventInfoFromIMSMsgFlow m_GetUserEventInfoFromIMSMsgFlow;
        private GetSIPTransportCheckingDetails m_GetSIPTransportSizeDetails;
        private InitiateSIPMessageTransportChecking m_InitSIPMsgTransportChecking;
        private ConfigureSIPTransportCheckExculding m_ConfigureSIPTransportCheckExculding;
        private ConfigureSIPTransportCheckExcluding m_ConfigureSIPTransportCheckExcluding;
        private LogProlabResults m_LogProlabResults;
        private GetXCAPMessage m_GetXCAPMessage;
        #endregion private variable

        #region private function

        /// <summary>
        /// IMS configuration class constructor.
        /// </summary>
        public IMS( Network instance, int IMSNdx)
        {
            // NetworkRef must be assigned before the sub-steps below, because each one is given
            // this reference.
            NetworkRef = instance;
         
            m_IMSIndex = IMSNdx;
            m_ConfigureTCLInitialization = new ConfigureTCLInitialization(NetworkRef);
            m_CfgCNFeatures = new ConfigureNetworkFeatures(NetworkRef);
            m_CfgIMSMsgFlowFile = new ConfigureIMSMsgFlowFile(NetworkRef);
            m_CfgSigComp = new ConfigureSignalingCompression(NetworkRef);

            m_InitSendUserEvent = new InitiateSendUserEventToNetworkHost(NetworkRef);
            m_GetSIPMsg = new GetSIPMessage(NetworkRef);
            m_GetSIPMessageDetails = new GetSIPMessageDetails(NetworkRef);
            m_GetSIPMessageList = new GetSIPMessageList(NetworkRef);
			m_InitiateForwardTrafficStart = new InitiateForwardTrafficStart( NetworkRef);
			m_InitiateForwardTrafficImpairmentStart = new InitiateForwardTrafficImpairmentStart( NetworkRef);
			m_InitiateForwardTrafficAppending = new InitiateForwardTrafficAppending(NetworkRef);
			m_InitiateForwardTrafficStop = new InitiateForwardTrafficStop(NetworkRef);
			m_InitiateLoopbackTrafficStart = new InitiateLoopbackTrafficStart(NetworkRef);
			m_InitiateLoopbackTrafficStop = new InitiateLoopbackTrafficStop(NetworkRef);

            m_GetSIPMsgs = new GetSIPMessages(NetworkRef);
            m_GetSIPMsgWithSDP = new GetSIPMessageWithSDP(NetworkRef); 
            m_GetSIPMsgWithXML = new GetSIPMessageWithXML(NetworkRef);
            m_GetSIPMsgCount = new GetSIPMessageCount(NetworkRef);

            m_InitiateMTVoLTECall = new InitiateMTVoLTECall(NetworkRef);
            m_ConfigureIMSSecurity = new ConfigureIMSSecurity(NetworkRef);
            m_InitiateIMSMessageFlowRestart = new InitiateIMSMessageFlowRestart(NetworkRef);
            m_GetUserEventInfoFromIMSMsgFlow = new GetUserEventInfoFromIMSMsgFlow(NetworkRef);

            // These four sub-steps are built without the network reference, unlike the rest.
            m_GetVoiceCodecInfo = new GetVoiceCodecInfo();
            m_GetVOIPTrafficExistence = new GetVOIPTrafficExistence();
            m_GetRTPTransferInterval = new GetRTPTransferInterval();
            m_LogEthernetPacket = new LogEthernetPacket();
            m_GetSIPTransportSizeDetails = new GetSIPTransportCheckingDetails(NetworkRef);
            m_InitSIPMsgTransportChecking = new InitiateSIPMessageTransportChecking(NetworkRef);
            // Both the Exculding and the Excluding step are created and exposed, each through a
            // property of its own name.
            m_ConfigureSIPTransportCheckExculding = new ConfigureSIPTransportCheckExculding(NetworkRef);
            m_ConfigureSIPTransportCheckExcluding = new ConfigureSIPTransportCheckExcluding(NetworkRef);
            m_LogProlabResults = new LogProlabResults(NetworkRef);
            m_GetXCAPMessage = new GetXCAPMessage(NetworkRef);

 
            // Runs after every sub-step exists, so InitializeVars may use any of them.
            InitializeVars();
         }
        
        #endregion private function

        #region internal function

        /// <summary>
        /// 2008.07.10 add
        /// Only used inside the component.
        /// </summary>
        internal void SetDirtyBits(Boolean DirtyBitState)
        {
        }
        #endregion internal function

        #region underscore protected functions

        /// <summary>
        /// initialize the class member with default value
        /// </summary>
        protected override void InitializeVars()
        {
            // Has no effect, because SetDirtyBits does nothing.
            SetDirtyBits(true);
        }
        #endregion underscore protected functions

        #region public properties
        /// <summary>
        /// To get the IMS index
        /// </summary>
        public int IMSIndex
        {
            get { return m_IMSIndex; }
        }

        /// <summary>
        /// 2008.07.10 add
        /// To Configure TCL(endUser) and callUA(Domain Proxy) for a corresponding IMS server.
        /// </summary>
        public ConfigureTCLInitialization ConfigureTCLInitializations
        {
            get { return m_ConfigureTCLInitialization; }
        }
        
        /// <summary>
        /// 2008.07.10 add
        /// To configure network features for a corresponding IMS server.
        /// </summary>
        public ConfigureNetworkFeatures ConfigureNetworkFeatures
        {
            get { return m_CfgCNFeatures; }
        }
        /// <summary>
        /// 2008.07.10 add
        /// To configure IMS message flow file for a corresponding IMS server.
        /// </summary>
        public ConfigureIMSMsgFlowFile ConfigureIMSMsgFlowFile
        {
            get { return m_CfgIMSMsgFlowFile; }
        }
       
        /// <summary>
        /// 2008.07.24 add
        /// To configure SIGCOMP for IMS server whose index is the specified IMSNdx
        /// </summary>
        public ConfigureSignalingCompression ConfigureSignalingCompression
        {
            get { return m_CfgSigComp; }
        }

        /// <summary>
        /// 2008.07.11 add
        /// message SendPlatformEvent would be called to send message to the specified IMS server.
        /// </summary>
        public InitiateSendUserEventToNetworkHost InitiateSendUserEventToNetworkHost
        {
            get { return m_InitSendUserEvent; }
        }

        /// <summary>
        /// 2008.07.11 add
        /// It calls the API getSIPMessage to get a SIP message. 
        /// </summary>
        public GetSIPMessage GetSIPMessage
        {
            get { return m_GetSIPMsg; }
        }

        /// <summary>
        /// Get Requested SIP Message information from IMS
        /// </summary>
        public GetSIPMessageDetails GetSIPMessageDetails
        {
            get { return m_GetSIPMessageDetails; }
        }

        /// <summary>
        /// 2008.08.29 add
        /// get series SIP message 
        /// </summary>
        public GetSIPMessages GetSIPMessages
        {
            get { return m_GetSIPMsgs; }
        }

        /// <summary>
        /// 2008.08.29 add
        /// get a list of SIP message names.
        /// </summary>
        public GetSIPMessageList GetSIPMessageList
        {
            get { return m_GetSIPMessageList; }
        }

        /// <summary>
        /// 2008.07.11 add
        /// called to return one SIP message containing SDP based on the time stamp.
        /// </summary>
        public GetSIPMessageWithSDP GetSIPMessageWithSDP
        {
            get { return m_GetSIPMsgWithSDP; }
        }

        /// <summary>
        /// 2008.07.11 add
        /// called to return one SIP message containing XML based on the time stamp.
        /// </summary>
        public GetSIPMessageWithXML GetSIPMessageWithXML
        {
            get { return m_GetSIPMsgWithXML; }
        }
        /// <summary>
        /// 2008.07.11 add
        /// called to start forwarding traffic.
        /// For E2010L V5.3 and later.
        /// </summary>
        public InitiateForwardTrafficStart InitiateForwardTrafficStart
        {
            get { return m_InitiateForwardTrafficStart; }
        }
        
        /// <summary>
        /// 2008.07.11 add
        /// called to start forwarding traffic with traffic impairment. 
        /// For E2010L V5.3 and later.
        /// </summary>
        public InitiateForwardTrafficImpairmentStart InitiateForwardTrafficImpairStart
        {
            get { return m_InitiateForwardTrafficImpairmentStart; }
        }

        /// <summary>
        /// 2008.07.11 add
        /// called to append a forwarding server to the running traffic forwarding. 
        /// For E2010L V5.3 and later.
        /// </summary>
        public InitiateForwardTrafficAppending InitiateForwardTrafficAppending
        {
            get { return m_InitiateForwardTrafficAppending; }
        }
        
        /// <summary>
        /// 2008.07.11 add
        /// called to stop forwarding traffic. 
        /// For E2010L V5.3 and later.
        /// </summary>
        public InitiateForwardTrafficStop InitiateForwardTrafficStop
        {
            get { return m_InitiateForwardTrafficStop; }
        }
        
        /// <summary>
        /// 2008.07.11 add
        /// called to start traffic loopback action.
        /// For E2010L V5.3 and later.
        /// </summary>
        public InitiateLoopbackTrafficStart InitiateloopbackTrafficStart
        {
            get { return m_InitiateLoopbackTrafficStart; }
        }

        /// <summary>
        /// 2008.07.11 add
        /// called to stop traffic loopback action.
        /// For E2010L V5.3 and later.
        /// </summary>
        public InitiateLoopbackTrafficStop InitiateloopbackTrafficStop
        {
            get { return m_InitiateLoopbackTrafficStop; }
        }

        /// <summary>
        /// 2008.07.11 add
        /// called to get the count number of SIP messages
        /// </summary>
        public GetSIPMessageCount GetSIPMessageCount
        {
            get { return m_GetSIPMsgCount; }
        }

        public InitiateMTVoLTECall InitiateMTVoLTECall
        {
            get { return m_InitiateMTVoLTECall; }
        }

        public LogEthernetPacket LogEthernetPacket
        {
            get { return m_LogEthernetPacket; }
        }

        public GetVoiceCodecInfo GetVoiceCodecInfo
        {
            get { return m_GetVoiceCodecInfo; }
        }

        public GetVOIPTrafficExistence GetVOIPTrafficExistence
        {
            get { return m_GetVOIPTrafficExistence; }
        }

        public GetRTPTransferInterval GetRTPTransferInterval
        {
            get { return m_GetRTPTransferInterval; }
        }
        #endregion public properties

        /// <summary>
        /// 2008.07.11 add, it is the class API user should
        /// call at the end, it commits the IMS configuration sub-steps.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            // The sub-steps are committed one after another; if one throws, those after it are not
            // committed and the ones before it stay committed.
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                // The eAA object is fetched but not used; fetching it still throws, and so fails
                // the commit, when the emulator entry is not a CeAirAccess.
                eAirAccessAPI eAA = ((DevelopmentLibraryServices.Instruments.CeAirAccess)NetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                // Only these four configuration sub-steps are committed; the action steps run only
                // when their own Invoke is called.
                this.ConfigureNetworkFeatures.Commit();
                this.ConfigureIMSMsgFlowFile.Commit();
                this.ConfigureSignalingCompression.Commit();
                // ConfigureIMSSecurity is reached through a property declared after Commit, which
                // C# permits.
                this.ConfigureIMSSecurity.Commit();

                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception theEx)
            {
                // Any failure, including one from a sub-step commit, reaches the caller as a
                // DLSException.
                throw new DLSException(theEx);
            }
            return result;
        }

        public ConfigureIMSSecurity ConfigureIMSSecurity
        {
            get { return m_ConfigureIMSSecurity; }
        }

        public InitiateIMSMessageFlowRestart InitiateIMSMessageFlowRestart
        {
            get { return m_InitiateIMSMessageFlowRestart; }
        }

        public GetUserEventInfoFromIMSMsgFlow GetUserEventInfoFromIMSMsgFlow
        {
            get { return m_GetUserEventInfoFromIMSMsgFlow;  }
        }

        /// <summary>
        /// The property name says size while its type and field are the transport-checking details
        /// step.
        /// </summary>
        public GetSIPTransportCheckingDetails GetSIPTransportSizeDetails
        {
            get { return m_GetSIPTransportSizeDetails; }
        }

        public LogProlabResults LogProlabResults
        {
            get { return m_LogProlabResults; }
        }

        public InitiateSIPMessageTransportChecking InitiateSIPMessageTransportChecking
        {
            get { return m_InitSIPMsgTransportChecking; }
        }

        /// <summary>
        /// Misspelled counterpart of the property below; the two return separate instances.
        /// </summary>
        public ConfigureSIPTransportCheckExculding ConfigureSIPTransportCheckExculding
        {
            get { return m_ConfigureSIPTransportCheckExculding; }
        }

        public ConfigureSIPTransportCheckExcluding ConfigureSIPTransportCheckExcluding
        {
            get { return m_ConfigureSIPTransportCheckExcluding; }
        }

        public GetXCAPMessage GetXCAPMessage
        {
            get { return m_GetXCAPMessage; }
        }
        
    }
}
