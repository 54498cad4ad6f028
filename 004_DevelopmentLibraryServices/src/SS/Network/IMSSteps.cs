using System;
using System.Collections;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.SS.Network.RTPUtil;
using SharpPcap.LibPcap;

namespace DevelopmentLibraryServices.SS.Network
{
    /// <summary>
    /// Exposed by IMS.ConfigureIMSMsgFlowFile and committed by IMS.Commit; nothing sets members on it.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureIMSMsgFlowFile : BaseConfigurationStep
    {
        [NonSerialized]
        internal Network NetworkRef;

        public ConfigureIMSMsgFlowFile(Network instance)
        {
            NetworkRef = instance;
            InitializeVars();
        }
    }

    /// <summary>
    /// The IMS AKA settings DLSUtilities takes from the UE capabilities file; committed by IMS.Commit.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureIMSSecurity : BaseConfigurationStep
    {
        public enum IMSAuthenticationAlgorithmEnum { Milenage, Test }
        public enum IMSAKAResLengthEnum { RES32Bits, RES64Bits, RES128Bits }

        [NonSerialized]
        internal Network NetworkRef;

        public ConfigureIMSSecurity(Network instance)
        {
            NetworkRef = instance;
            InitializeVars();
        }

        public string AMF { get; set; }
        public bool SQNAutoConfigured { get; set; }
        public string SQN { get; set; }
        public IMSAuthenticationAlgorithmEnum IMSAuthenticationAlgorithm { get; set; }
        public IMSAKAResLengthEnum IMSAKAResLength { get; set; }
    }

    /// <summary>
    /// Exposed by IMS.GetSIPTransportSizeDetails; nothing reads members from it.
    /// </summary>
    [Serializable]
    public class GetSIPTransportCheckingDetails : BaseQueryStep
    {
        [NonSerialized]
        internal Network NetworkRef;

        public GetSIPTransportCheckingDetails(Network instance)
        {
            NetworkRef = instance;
            InitializeVars();
        }

        public override bool Error
        {
            get { return !aw; }
        }
    }

    /// <summary>
    /// Waits up to Timeout seconds for one SIP message of Method in Direction from server ServerNum.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class GetSIPMessage : BaseGetSIPMessage
    {
        private SIPMessageDefinition.Method m_Method;
        private SIPMessageDefinition.MessageDirection m_Direction;
        private int m_ServerNum;
        private int m_Timeout;
        private int m_InstanceId;

        public GetSIPMessage(Network instance)
            : base(instance)
        {
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            aw = false;
            m_Method = SIPMessageDefinition.Method.REGISTER;
            m_Direction = SIPMessageDefinition.MessageDirection.UpLink;
            m_ServerNum = 1;
            m_Timeout = 60;
            m_InstanceId = 0;
        }

        public SIPMessageDefinition.Method Method { get { return m_Method; } set { m_Method = value; } }
        public SIPMessageDefinition.MessageDirection Direction { get { return m_Direction; } set { m_Direction = value; } }
        public int ServerNum { get { return m_ServerNum; } set { m_ServerNum = value; } }
        public int Timeout { get { return m_Timeout; } set { m_Timeout = value; } }
        public int InstanceID { get { return m_InstanceId; } }

        /// <summary>
        /// What the found message must also hold; the plain query asks nothing more.
        /// </summary>
        internal virtual bool CheckContent(SIPQuery sipQuery)
        {
            return true;
        }

        public override DLSResultEnum Query()
        {
            aw = false;
            try
            {
                SIPQuery sipQuery = GetSIPQuery();
                aw = sipQuery.QuerySIPMessage(m_Method, m_Direction, m_ServerNum, m_Timeout, ref bb, ref m_InstanceId)
                    && CheckContent(sipQuery);
                return aw ? DLSResultEnum.DLS_SUCCESS : DLSResultEnum.DLS_ERROR;
            }
            catch (Exception ex)
            {
                throw new DLSException("Error occurred during GetSIPMessage query : " + ex.Message);
            }
        }
    }

    /// <summary>
    /// GetSIPMessage whose message must carry an SDP body.
    /// </summary>
    [Serializable]
    public class GetSIPMessageWithSDP : GetSIPMessage
    {
        public GetSIPMessageWithSDP(Network instance) : base(instance) { }

        internal override bool CheckContent(SIPQuery sipQuery)
        {
            return sipQuery.CheckSDP();
        }
    }

    /// <summary>
    /// GetSIPMessage whose message must carry an XML body.
    /// </summary>
    [Serializable]
    public class GetSIPMessageWithXML : GetSIPMessage
    {
        public GetSIPMessageWithXML(Network instance) : base(instance) { }

        internal override bool CheckContent(SIPQuery sipQuery)
        {
            return sipQuery.CheckXML();
        }
    }

    /// <summary>
    /// Captures the Ethernet traffic of the interface Configuration names (by its IP address) into
    /// FilePath, which the RTP queries then read.
    /// </summary>
    [Serializable]
    public class LogEthernetPacket : BaseLoggingStep
    {
        private EthernetPacketLoggingConfiguration m_Configuration = new EthernetPacketLoggingConfiguration();
        private string m_FilePath = "";

        public EthernetPacketLoggingConfiguration Configuration { get { return m_Configuration; } set { m_Configuration = value; } }
        public string FilePath { get { return m_FilePath; } set { m_FilePath = value; } }

        public override DLSResultEnum StartLogging()
        {
            foreach (LibPcapLiveDevice device in LibPcapLiveDeviceList.Instance)
            {
                foreach (PcapAddress address in device.Addresses)
                {
                    if (address.Addr != null && address.Addr.ipAddress != null && address.Addr.ipAddress.ToString() == m_Configuration.IPAddress)
                    {
                        SharpPcap.DeviceModes flags = SharpPcap.DeviceModes.NoCaptureRemote | SharpPcap.DeviceModes.NoCaptureLocal;
                        if (m_Configuration.IsPromiscuousMode) flags |= SharpPcap.DeviceModes.Promiscuous;
                        PcapService.Service.StartCaptureToFile(device, m_FilePath, -1, flags, m_Configuration.Filter);
                        return DLSResultEnum.DLS_SUCCESS;
                    }
                }
            }
            DLSLogging.Trace("LogEthernetPacket: no interface holds " + m_Configuration.IPAddress);
            return DLSResultEnum.DLS_ERROR;
        }

        public override DLSResultEnum StopLogging()
        {
            PcapService.Service.StopCaptureToFile();
            return DLSResultEnum.DLS_SUCCESS;
        }
    }
}
