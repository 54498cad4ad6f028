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
    /// Exposed by IMS.GetSIPTransportSizeDetails: the E2010's result of the SIP message transport
    /// checking InitiateSIPMessageTransportChecking starts (FindFirst, then FindNext on each query).
    /// The E2010's own results queue gives only the result's pass flag and time stamp (the code
    /// names no reader of its details there); the LTE common queue gives the details too.
    /// </summary>
    [Serializable]
    public class GetSIPTransportCheckingDetails : BaseQueryStep
    {
        [NonSerialized]
        internal Network NetworkRef;

        private string m_TimeStamp = null;
        private bool m_ResultPassed = false;
        private string m_TransportType = "";
        private string m_MTUSize = "";
        private string m_SIPContent = "";
        /// <summary>
        /// Zero means no result has been read yet, and the next Query starts with FindFirst. Any
        /// other value makes Query continue with FindNext from that position. The same position is
        /// used on both queue paths.
        /// </summary>
        private uint m_ResultQPosition = 0;
        /// <summary>
        /// Only used on the LTE common queue path.
        /// </summary>
        private string m_ResQSubscriber = DevelopmentLibraryServices.SS.LTE.LTEDefinition.ResQSubscriber;

        public GetSIPTransportCheckingDetails(Network instance)
        {
            NetworkRef = instance;
            InitializeVars();
        }

        public override bool Error
        {
            get { return !Synced; }
        }

        /// <summary>
        /// m_TimeStamp is set only when the E2010 results queue path finds a result. Before that it
        /// is null, and DateTime.Parse throws.
        /// </summary>
        public override DateTime TimeStamp { get { return DateTime.Parse(m_TimeStamp); } }
        public override string TimeStampAsString { get { return m_TimeStamp; } }
        public bool ResultPassed { get { return m_ResultPassed; } }
        public string TransportType { get { return m_TransportType; } }
        public string MTUSize { get { return m_MTUSize; } }
        public string SIPContent { get { return m_SIPContent; } }
        public string ResQSubscriber { get { return m_ResQSubscriber; } set { m_ResQSubscriber = value; } }

        public override DLSResultEnum Query()
        {
            bool found = false;
            string description;
            Instruments.CeAirAccess.eAAResultEnum eAAResultEnum_TransSize = Instruments.CeAirAccess.eAAResultEnum.eAAResult_IPTransportSizeCheckingResult;
            // Cleared first, so any return without a found result leaves Error true.
            this.Synced = false;
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            DLSMain.InstrumentAPITrace("GetSIPTransportCheckingDetails.Query()");
            try
            {
                Instruments.CeAirAccess eAADLSObject = (Instruments.CeAirAccess)NetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                // The E2010's own results queue is used only while the LTE common queue is not
                // started.
                if (!eAADLSObject.IsLTECommonQueueStarted)
                {
                    if (m_ResultQPosition == 0)
                    {
                        DLSLogging.Trace("eAADLSObject.FindFirstResultFromQ:", eAAResultEnum_TransSize);
                        found = eAADLSObject.FindFirstResultFromQ(eAAResultEnum_TransSize, out this.m_ResultQPosition);
                    }
                    else
                    {
                        DLSLogging.Trace("eAADLSObject.FindNextResultFromQ:", eAAResultEnum_TransSize, m_ResultQPosition);
                        found = eAADLSObject.FindNextResultFromQ(eAAResultEnum_TransSize, ref this.m_ResultQPosition);
                    }
                    if (found)
                        eAADLSObject.GetTestResultFromQ(eAAResultEnum_TransSize, out m_TimeStamp, out description, out m_ResultPassed);
                }
                else
                {
                    Instruments.CLTEEventResultQueue queueResult = eAADLSObject.LTEEventQueue;
                    // A result type the subscriber has not configured returns DLS_ERROR at once,
                    // leaving the position unchanged.
                    if (!queueResult.ResultTypeConfiged(m_ResQSubscriber, Instruments.ResultEnum.Result_IPTransportSizeCheckingResult))
                    {
                        DLSLogging.Trace("Warning:Not configure GetSIPTransportCheckingDetails result type in the queue");
                        return Result;
                    }
                    if (m_ResultQPosition == 0)
                        found = queueResult.FindFirstResultFromQ(m_ResQSubscriber, Instruments.ResultEnum.Result_IPTransportSizeCheckingResult, out m_ResultQPosition);
                    else
                        found = queueResult.FindNextResultFromQ(m_ResQSubscriber, Instruments.ResultEnum.Result_IPTransportSizeCheckingResult, ref m_ResultQPosition);
                    if (found)
                        queueResult.GetSIPTransSizeCheckingResultDetailsFromQ(m_ResQSubscriber, out m_ResultPassed, out m_TransportType, out m_MTUSize, out m_SIPContent);
                }
                // A missing result returns DLS_ERROR without throwing.
                if (found)
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetSIPTransportCheckingDetails.ResultPassed: ", m_ResultPassed);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetSIPTransportCheckingDetails.TransportType: ", m_TransportType);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetSIPTransportCheckingDetails.MTUSize: ", m_MTUSize);
                    this.Synced = true;
                    Result = DLSResultEnum.DLS_SUCCESS;
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return Result;
        }
    }

    /// <summary>
    /// Waits up to TimeOut seconds (or, with DelayMax set, between DelayMin and DelayMax seconds) for
    /// one SIP message of Method in Direction from server ServerNum, then checks what TargetType names
    /// (header, header value, request URI, body, SDP, XML) as SIPMessage does; KeepSearching goes on to
    /// the next such message while the check fails.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class GetSIPMessage : BaseGetSIPMessage
    {
        private SIPMessageDefinition.Method m_Method;
        private SIPMessageDefinition.MessageDirection m_Direction;
        private SIPMessage.tagTargetType m_TargetType;
        private string m_Header;
        private string m_Value;
        private string m_MessageBuffer;
        private int m_ServerNum;
        private int m_TimeOut;
        private int m_DelayMin;
        private int m_DelayMax;
        private bool m_KeepSearching;
        private int m_InstanceId;

        /// <summary>
        /// Leaves the base without a Network instance.
        /// </summary>
        public GetSIPMessage()
        {
            InitializeVars();
        }

        public GetSIPMessage(Network instance)
            : base(instance)
        {
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            Synced = false;
            m_Method = SIPMessageDefinition.Method.REGISTER;
            m_Direction = SIPMessageDefinition.MessageDirection.UpLink;
            m_TargetType = SIPMessage.tagTargetType.METHOD_WITHIN_MSG;
            m_Header = "";
            m_Value = "";
            m_MessageBuffer = "";
            // Server 1, and up to 60 seconds to wait when DelayMax is not set.
            m_ServerNum = 1;
            m_TimeOut = 60;
            m_DelayMin = 0;
            // With DelayMax at zero or below, Query waits by TimeOut and ignores DelayMin.
            m_DelayMax = 0;
            m_KeepSearching = false;
            m_InstanceId = 0;
        }

        public SIPMessageDefinition.Method Method { get { return m_Method; } set { m_Method = value; } }
        public SIPMessageDefinition.MessageDirection Direction { get { return m_Direction; } set { m_Direction = value; } }
        public SIPMessage.tagTargetType TargetType { get { return m_TargetType; } set { m_TargetType = value; } }
        public string Header { get { return m_Header; } set { m_Header = value; } }
        public string Value { get { return m_Value; } set { m_Value = value; } }
        public int ServerNum { get { return m_ServerNum; } set { m_ServerNum = value; } }
        public int TimeOut { get { return m_TimeOut; } set { m_TimeOut = value; } }
        public int DelayMin { get { return m_DelayMin; } set { m_DelayMin = value; } }
        public int DelayMax { get { return m_DelayMax; } set { m_DelayMax = value; } }
        public bool KeepSearching { get { return m_KeepSearching; } set { m_KeepSearching = value; } }
        public string MessageBuffer { get { return m_MessageBuffer; } }
        public int InstanceID { get { return m_InstanceId; } }

        /// <summary>
        /// What the found message must also hold, by TargetType.
        /// </summary>
        internal virtual bool CheckContent(SIPQuery sipQuery)
        {
            // The default target, METHOD_WITHIN_MSG, falls to the default case. Finding a message
            // of Method is then enough.
            switch (m_TargetType)
            {
                case SIPMessage.tagTargetType.HEADER_VALUE_WITHIN_MSG:
                    // The header checks fill m_MessageBuffer through ref; SDP, XML and body checks
                    // leave it as it is.
                    return sipQuery.CheckSIPMessageHeaderValue(m_Header, m_Value, ref m_MessageBuffer);
                case SIPMessage.tagTargetType.HEADER_NO_VALUE_WITHIN_MSG:
                    return sipQuery.CheckNoSIPMessageHeaderValue(m_Header, m_Value, ref m_MessageBuffer);
                case SIPMessage.tagTargetType.HEADER_WITHIN_MSG:
                    return sipQuery.CheckSIPHeader(m_Header, ref m_MessageBuffer);
                case SIPMessage.tagTargetType.NO_HEADER_WITHIN_MSG:
                    return sipQuery.CheckNoSIPHeader(m_Header, ref m_MessageBuffer);
                case SIPMessage.tagTargetType.SDP_WITHIN_MSG:
                    return sipQuery.CheckSDP();
                case SIPMessage.tagTargetType.XML_WITHIN_MSG:
                    return sipQuery.CheckXML();
                case SIPMessage.tagTargetType.BODY_WITHIN_MSG:
                    return sipQuery.CheckBody();
                case SIPMessage.tagTargetType.NO_BODY_WITHIN_MSG:
                    // Passes only when the message has no body.
                    return !sipQuery.CheckBody();
                case SIPMessage.tagTargetType.REQUEST_URI_WITHIN_MSG:
                    // Compares Value with the message's first line; Header is not used.
                    return sipQuery.CheckSIPMessageFirstLineValue(m_Value, ref m_MessageBuffer);
                default:
                    return true;
            }
        }

        public override DLSResultEnum Query()
        {
            Synced = false;
            // Cleared so a failed Query never shows the previous message.
            m_MessageBuffer = "";
            try
            {
                SIPQuery sipQuery = GetSIPQuery();
                bool found;
                // Each pass reads the next matching message from the same SIPQuery. The loop ends
                // on no message found, a passed check, KeepSearching off, or EndOfData.
                do
                {
                    found = m_DelayMax > 0
                        ? sipQuery.QuerySIPMessage(m_Method, m_Direction, m_ServerNum, m_DelayMin, m_DelayMax, ref m_MessageTimeStamp, ref m_InstanceId)
                        : sipQuery.QuerySIPMessage(m_Method, m_Direction, m_ServerNum, m_TimeOut, ref m_MessageTimeStamp, ref m_InstanceId);
                    // CheckContent runs only for a found message.
                    Synced = found && CheckContent(sipQuery);
                }
                while (found && !Synced && m_KeepSearching && !sipQuery.EndOfData);
                // A message not found, or a failed check, returns DLS_ERROR rather than throwing.
                return Synced ? DLSResultEnum.DLS_SUCCESS : DLSResultEnum.DLS_ERROR;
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

        /// <summary>
        /// Ignores TargetType, Header and Value, and leaves MessageBuffer empty.
        /// </summary>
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
            // Capture starts on the first interface holding the configured address and on no
            // other.
            foreach (LibPcapLiveDevice device in LibPcapLiveDeviceList.Instance)
            {
                foreach (PcapAddress address in device.Addresses)
                {
                    // Compared as text, so IPAddress must be written as ToString formats it.
                    // Addresses without an IP address are skipped.
                    if (address.Addr != null && address.Addr.ipAddress != null && address.Addr.ipAddress.ToString() == m_Configuration.IPAddress)
                    {
                        SharpPcap.DeviceModes flags = SharpPcap.DeviceModes.NoCaptureRemote | SharpPcap.DeviceModes.NoCaptureLocal;
                        // Promiscuous mode is added only when the configuration asks for it.
                        if (m_Configuration.IsPromiscuousMode) flags |= SharpPcap.DeviceModes.Promiscuous;
                        PcapService.Service.StartCaptureToFile(device, m_FilePath, -1, flags, m_Configuration.Filter);
                        return DLSResultEnum.DLS_SUCCESS;
                    }
                }
            }
            // No capture is started when no interface matches.
            DLSLogging.Trace("LogEthernetPacket: no interface holds " + m_Configuration.IPAddress);
            return DLSResultEnum.DLS_ERROR;
        }

        public override DLSResultEnum StopLogging()
        {
            // Returns success whether or not a capture was running.
            PcapService.Service.StopCaptureToFile();
            return DLSResultEnum.DLS_SUCCESS;
        }
    }
}
