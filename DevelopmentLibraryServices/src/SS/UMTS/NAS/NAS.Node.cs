using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.NAS
{
    /// <summary>
    /// The NAS node of the UMTS tree (DLSMain.SS.UMTS.NAS): SMS, IMS media gateway and NAS
    /// signalling steps.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class NAS : BaseConfigurationStep
    {
        [NonSerialized]
        internal UMTS UMTSRef;

        private GetEmergencySMSDetails m_GetEmergencySMSDetails;
        private NASQueue m_NASQueue;
        private GetNASMessageDecodeDetails m_GetNASMessageDecodeDetails;
        private InitiateInsertSMSTextMessage m_InitiateInsertSMSTextMessage;
        private InitiateOpenIPMultimediaMGW m_InitiateOpenIPMultimediaMGW;
        private GetIPMultimediaMGWInformation m_GetIPMultimediaMGWInformation;

        public NAS(UMTS instance)
        {
            // Must be set before InitializeVars, which reads UMTSRef.DLSRef for the queue. A null
            // instance throws there.
            UMTSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_GetEmergencySMSDetails = new GetEmergencySMSDetails(this);
            // The queue is built from DLSMain rather than from this node, while the other steps
            // get this node.
            m_NASQueue = new NASQueue(UMTSRef.DLSRef);
            m_GetNASMessageDecodeDetails = new GetNASMessageDecodeDetails(this);
            m_InitiateInsertSMSTextMessage = new InitiateInsertSMSTextMessage(this);
            m_InitiateOpenIPMultimediaMGW = new InitiateOpenIPMultimediaMGW(this);
            m_GetIPMultimediaMGWInformation = new GetIPMultimediaMGWInformation(this);
        }

        public GetEmergencySMSDetails GetEmergencySMSDetails { get { return m_GetEmergencySMSDetails; } }

        /// <summary>The NAS signalling the UTS reports (one queue, also named LogNASQueue).</summary>
        public NASQueue NASQueue { get { return m_NASQueue; } }
        public NASQueue LogNASQueue { get { return m_NASQueue; } }

        public GetNASMessageDecodeDetails GetNASMessageDecodeDetails { get { return m_GetNASMessageDecodeDetails; } }

        /// <summary>The downlink SMS step, the one NAS message the network inserts (under both names).</summary>
        public InitiateInsertSMSTextMessage InsertSMSMessage { get { return m_InitiateInsertSMSTextMessage; } }
        public InitiateInsertSMSTextMessage InsertNASMessage { get { return m_InitiateInsertSMSTextMessage; } }

        public InitiateOpenIPMultimediaMGW InitiateOpenIPMultimediaMGW { get { return m_InitiateOpenIPMultimediaMGW; } }

        public GetIPMultimediaMGWInformation GetIPMultimediaMGWInformation { get { return m_GetIPMultimediaMGWInformation; } }
    }
}
