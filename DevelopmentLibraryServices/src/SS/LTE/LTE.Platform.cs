using System;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// The LTE-wide steps that also reach the protocol tester through the B-series platform.
    /// </summary>
    public partial class LTE
    {
        /// <summary>
        /// Built on first read and then kept, so settings made on it stay for the next caller. This
        /// one is built from DLSRef rather than from the LTE object.
        /// </summary>
        private LogRRCSignalingQueue m_LogRRCSignalingQueue;
        public LogRRCSignalingQueue LogRRCSignalingQueue
        {
            get
            {
                if (m_LogRRCSignalingQueue == null)
                    m_LogRRCSignalingQueue = new LogRRCSignalingQueue(DLSRef);
                return m_LogRRCSignalingQueue;
            }
        }

        /// <summary>
        /// Built once per LTE object with this LTE as owner. Nothing here clears the cached
        /// instance, so its inputs and results persist between uses.
        /// </summary>
        private GetRRCMessageDecodeDetails m_GetRRCMessageDecodeDetails;
        public GetRRCMessageDecodeDetails GetRRCMessageDecodeDetails
        {
            get
            {
                if (m_GetRRCMessageDecodeDetails == null)
                    m_GetRRCMessageDecodeDetails = new GetRRCMessageDecodeDetails(this);
                return m_GetRRCMessageDecodeDetails;
            }
        }

        private GetPDNConnReqMessageDecodeDetails m_GetPDNConnReqMessageDecodeDetails;
        public GetPDNConnReqMessageDecodeDetails GetPDNConnReqMessageDecodeDetails
        {
            get
            {
                if (m_GetPDNConnReqMessageDecodeDetails == null)
                    m_GetPDNConnReqMessageDecodeDetails = new GetPDNConnReqMessageDecodeDetails(this);
                return m_GetPDNConnReqMessageDecodeDetails;
            }
        }

        private GetPDNConnReqDecodeDetailsWithAPN m_GetPDNConnReqDecodeDetailsWithAPN;
        public GetPDNConnReqDecodeDetailsWithAPN GetPDNConnReqDecodeDetailsWithAPN
        {
            get
            {
                if (m_GetPDNConnReqDecodeDetailsWithAPN == null)
                    m_GetPDNConnReqDecodeDetailsWithAPN = new GetPDNConnReqDecodeDetailsWithAPN(this);
                return m_GetPDNConnReqDecodeDetailsWithAPN;
            }
        }

        private IsAttachRequestReceived m_IsAttachRequestReceived;
        public IsAttachRequestReceived IsAttachRequestReceived
        {
            get
            {
                if (m_IsAttachRequestReceived == null)
                    m_IsAttachRequestReceived = new IsAttachRequestReceived(this);
                return m_IsAttachRequestReceived;
            }
        }

        /// <summary>
        /// Reading the older name also builds IsAttachRequestReceived on first use. The value comes
        /// back as the older AttachRequested type.
        /// </summary>
        public AttachRequested AttachRequested
        {
            get { return IsAttachRequestReceived; }
        }

        private IsAuthenticationCompleted m_IsAuthenticationCompleted;
        public IsAuthenticationCompleted IsAuthenticationCompleted
        {
            get
            {
                if (m_IsAuthenticationCompleted == null)
                    m_IsAuthenticationCompleted = new IsAuthenticationCompleted(this);
                return m_IsAuthenticationCompleted;
            }
        }

        /// <summary>
        /// The older name AuthenticationCompleted hands back IsAuthenticationCompleted and builds
        /// it if needed.
        /// </summary>
        public AuthenticationCompleted AuthenticationCompleted
        {
            get { return IsAuthenticationCompleted; }
        }

        private IsSMSSent m_IsSMSSent;
        public IsSMSSent IsSMSSent
        {
            get
            {
                if (m_IsSMSSent == null)
                    m_IsSMSSent = new IsSMSSent(this);
                return m_IsSMSSent;
            }
        }

        private ConfigureCAEnable m_ConfigureCAEnable;
        public ConfigureCAEnable ConfigureCAEnable
        {
            get
            {
                if (m_ConfigureCAEnable == null)
                    m_ConfigureCAEnable = new ConfigureCAEnable(this);
                return m_ConfigureCAEnable;
            }
        }

        /// <summary>
        /// Like LogRRCSignalingQueue, this step is built from DLSRef instead of this LTE object.
        /// </summary>
        private LogLTEResultQueue m_LogLTEResultQueue;
        public LogLTEResultQueue LogLTEResultQueue
        {
            get
            {
                if (m_LogLTEResultQueue == null)
                    m_LogLTEResultQueue = new LogLTEResultQueue(DLSRef);
                return m_LogLTEResultQueue;
            }
        }
    }
}
