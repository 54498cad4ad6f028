// Stand-in for the SR3452 network emulator's .NET API (Miroria.AirAccessLib30): the root object
// with its BSC/BTS, AN/DO sector, PDSN, PGW and MSC nodes as CAirAccessC2K drives them. Nodes keep
// what is written to them; calls that configure or act record themselves in Calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Miroria.AirAccessLib30
{
    /// <summary>A 1-based collection of nodes, as the emulator numbers them.</summary>
    public partial class AACollection<T> : IEnumerable<T> where T : new()
    {
        readonly List<T> items = new List<T>();
        public AACollection(int count) { for (int i = 0; i < count; i++) items.Add(new T()); }
        public T this[int index] { get { return items[index - 1]; } }
        public int Count { get { return items.Count; } }
        public IEnumerator<T> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    /// <summary>What the emulator was told to do, in order (name and arguments).</summary>
    public class AACallLog : List<string>
    {
        public void Record(string name, params object[] args) { Add(name + "(" + string.Join(",", args) + ")"); }
    }

    /// <summary>The API object; AirAccessAPI is the class callers create.</summary>
    public partial class IAirAccessAPI
    {
        public AACallLog Calls = new AACallLog();
        public bool Initialized { get; set; }
        public AAIOConfigEnum RFIOConfiguration { get; set; }
        public bool EvenSecondEventEnabled { get; set; }
        public AANetworkConfigEnum NetworkConfig { get; private set; }
        public string TestConfigurationFile { get; private set; }
        public bool CallProcessing { get; private set; }
        public SR3620Control SR3620 = new SR3620Control();
        public AACollection<IAABSC> BSC = new AACollection<IAABSC>(1);
        public AACollection<IAN> AN = new AACollection<IAN>(1);
        public AACollection<IAAPDSN> PDSN = new AACollection<IAAPDSN>(1);
        public PGWCollection PGW = new PGWCollection();
        public AACollection<AAPersonality> Personality = new AACollection<AAPersonality>(1);
        public MSCNode MSC = new MSCNode();
        public MessageLog Messages = new MessageLog();
        public ResultLog Results = new ResultLog();

        public void Initialize(AANetworkConfigEnum config, Enum ioConfig) { NetworkConfig = config; Calls.Record("Initialize", config, ioConfig); Initialized = true; }
        public void InitializeWithTestConfigurationFile(string file) { TestConfigurationFile = file; Calls.Record("InitializeWithTestConfigurationFile", file); Initialized = true; }
        public bool WaitUntilInitializationDone(int timeout) { return Initialized; }
        public void Close() { Calls.Record("Close"); Initialized = false; }
        public void StartCallProcessing() { CallProcessing = true; Calls.Record("StartCallProcessing"); }
        public void StopCallProcessing() { CallProcessing = false; Calls.Record("StopCallProcessing"); }
        public void ClearTestDatabase() { Calls.Record("ClearTestDatabase"); }
        public void SaveTestDatabase(string file) { Calls.Record("SaveTestDatabase", file); }
        public void SetCDMASystemTime(int year, int month, int date, int hour, int minute, int second) { Calls.Record("SetCDMASystemTime", year, month, date, hour, minute, second); }
        public CDMAMessage CreateCDMAMessage(Enum messageType, Enum protocol, Enum logicalChannel) { return new CDMAMessage { MessageType = messageType, Protocol = protocol, LogicalChannel = logicalChannel }; }
        public bool DataCallSetupInProgress { get; set; }
        public bool IsDataCallSetupInProgress() { return DataCallSetupInProgress; }
        public bool WaitUntilDataCallSetupDone(int timeout) { return !DataCallSetupInProgress; }
        public void EndCall() { Calls.Record("EndCall"); }
        public void ForceRegistration() { Calls.Record("ForceRegistration"); }
        public bool WaitUntilRegistrationDone(int timeout) { return MSC.MS_Registered; }
    }

    public partial class AirAccessAPI : IAirAccessAPI { }

    public class SR3620Control { public int ControlMode { get; set; } }

    public partial class IAABSC
    {
        public AACallLog Calls = new AACallLog();
        public AABandClassEnum BandClass { get; set; }
        public int CDMAChannel { get; set; }
        public double MaxRFPower { get; set; }
        public int PagingChannelRetries { get; set; }
        public int TrafficChannelRetries { get; set; }
        public bool RFTransmissionEnabled { get; set; }
        public AAProtocolEnum Protocol { get; private set; }
        public AACollection<IAABTS> BTS = new AACollection<IAABTS>(2);
        AAServiceOptionEnum serviceOption = AAServiceOptionEnum.AAServiceOption_Any;
        bool fwdFromFile = true; int nominalRate, txSym, rxSym;

        public void SelectProtocol(AAProtocolEnum protocol) { Protocol = protocol; }
        public void ConfigureRF(AABandClassEnum bandClass, int channel, int maxPower) { BandClass = bandClass; CDMAChannel = channel; MaxRFPower = maxPower; }
        public void GetServiceConfiguration(AAServiceConfigEnum config, ref bool fwdConfigFromFile, ref AAServiceOptionEnum option, ref int rate, ref int tx, ref int rx)
        { fwdConfigFromFile = fwdFromFile; option = serviceOption; rate = nominalRate; tx = txSym; rx = rxSym; }
        public void ConfigureServiceConfiguration(AAServiceConfigEnum config, bool fwdConfigFromFile, AAServiceOptionEnum option, int rate, int tx, int rx)
        { fwdFromFile = fwdConfigFromFile; serviceOption = option; nominalRate = rate; txSym = tx; rxSym = rx; }
        public void ConfigureReverseLinkPowerControlTest(bool enabled, AAReversePC_BitPatternEnum pattern) { Calls.Record("ConfigureReverseLinkPowerControlTest", enabled, pattern); }
    }

    public partial class IAABTS
    {
        public bool Enabled { get; set; }
        public int PNOffset { get; set; }
        public int SID { get; set; }
        public int NID { get; set; }
        public double Level { get; set; }
        public int TransmitAdvanceTime { get; set; }
        public double PilotChannelGain { get; set; }
        public double SyncChannelGain { get; set; }
        public double PagingChannelGain { get; set; }
        public double QuickPagingChannelGain { get; set; }
        public double MinFCHGain { get; set; }
        public double MaxFCHGain { get; set; }
        public double InitialFCHGain { get; set; }
        public double SCH0Gain { get; set; }
        public void SetChannelGains(double pilot, double sync, double paging, int quickPaging, double minFCH, double maxFCH, double initialFCH, double sch0)
        {
            PilotChannelGain = pilot; SyncChannelGain = sync; PagingChannelGain = paging; QuickPagingChannelGain = quickPaging;
            MinFCHGain = minFCH; MaxFCHGain = maxFCH; InitialFCHGain = initialFCH; SCH0Gain = sch0;
        }
    }

    public partial class IAN
    {
        public bool eHRPDCapable { get; set; }
        public bool DormancyTimerEnabled { get; private set; }
        public int DormancyTimer { get; private set; }
        public AACollection<IAADOSector> DOSector = new AACollection<IAADOSector>(1);
        public void ConfigureDormancyTimer(bool enabled, int value) { DormancyTimerEnabled = enabled; DormancyTimer = value; }
    }

    public partial class IAADOSector
    {
        public AABandClassEnum BandClass { get; set; }
        public int CDMAChannel { get; set; }
        public double SectorPower { get; set; }
        public string SectorID { get; set; }
        public bool RFTransmissionEnabled { get; set; }
        public void ConfigureRF(AABandClassEnum bandClass, int channel, double power) { BandClass = bandClass; CDMAChannel = channel; SectorPower = power; }
    }

    public partial class IAAPDSN
    {
        public AACallLog Calls = new AACallLog();
        public bool VJCompressionEnabled { get; set; }
        public AAPDSNStateEnum State { get; set; } = AAPDSNStateEnum.AAPDSNState_Idle;
        public string MS_IPAddress { get; set; }
        public bool PPPTerminationInProgress { get; set; }
        public void ConfigurePacketCall(AAIPServiceTypeEnum service, AAUmPPPAuthModeEnum mode, ref AAPPPAuthProtocolEnum[] device1, ref AAPPPAuthProtocolEnum[] device2, int option)
        { Calls.Record("ConfigurePacketCall", service, mode, option); }
        public void ConfigureIPAddressForMobile(string from, string to) { Calls.Record("ConfigureIPAddressForMobile", from, to); }
        public bool IsPPPTerminationInProgress() { return PPPTerminationInProgress; }
        public void TerminatePPPSession() { Calls.Record("TerminatePPPSession"); State = AAPDSNStateEnum.AAPDSNState_Idle; }
        public bool WaitUntilPPPTerminationDone(int timeout) { return !PPPTerminationInProgress; }
    }

    public partial class IAAPGW
    {
        public AACallLog Calls = new AACallLog();
        public void ConfigureUEIPAddress(AAIPAddressTypeEnum type, string v4From, string v4To, string v6From, string v6To) { Calls.Record("ConfigureUEIPAddress", type, v4From, v4To, v6From, v6To); }
    }

    public partial class PGWCollection : AACollection<IAAPGW>
    {
        public string DefaultAPN { get; private set; }
        public string[][] APNLists { get; private set; }
        public PGWCollection() : base(3) { }
        public void ConfigureAPNList(string defaultAPN, ref string[] pgw1, ref string[] pgw2, ref string[] pgw3) { DefaultAPN = defaultAPN; APNLists = new[] { pgw1, pgw2, pgw3 }; }
    }

    public partial class AAPersonality
    {
        public AACallLog Calls = new AACallLog();
        public void ConfigureMACLayerProtocol(AAProtocolSubtypeEnum ccmac, AAProtocolSubtypeEnum acmac, AAProtocolSubtypeEnum ftcmac, AAProtocolSubtypeEnum rtcmac) { Calls.Record("ConfigureMACLayerProtocol", ccmac, acmac, ftcmac, rtcmac); }
        public void ConfigureForwardTrafficChannelMACProtocol(ref AA_FTCMACAttributeEnum[] names, ref string[] values) { Calls.Record("ConfigureForwardTrafficChannelMACProtocol", Pairs(names, values)); }
        public void ConfigureReverseTrafficChannelMACProtocol(ref AA_RTCMACAttributeEnum[] names, ref string[] values) { Calls.Record("ConfigureReverseTrafficChannelMACProtocol", Pairs(names, values)); }
        static string Pairs<T>(T[] names, string[] values) { var l = new List<string>(); for (int i = 0; i < names.Length; i++) l.Add(names[i] + "=" + values[i]); return string.Join("|", l); }
        public void ConfigureStreamProtocol(AAProtocolSubtypeEnum stream, ref AA_StreamAttributeEnum[] names, ref string[] values) { Calls.Record("ConfigureStreamProtocol", stream, string.Join("|", values)); }
    }

    public partial class MSCNode
    {
        public bool MS_Registered { get; set; }
        public SMSNode SMS = new SMSNode();
    }

    public partial class SMSNode
    {
        public List<CDMAMessage> Sent = new List<CDMAMessage>();
        public void SendMessage(bool ackRequired, CDMAMessage message) { message.AckRequired = ackRequired; Sent.Add(message); }
    }

    public partial class CDMAMessage
    {
        public Enum MessageType, Protocol, LogicalChannel;
        public bool AckRequired;
    }

    /// <summary>The message log; a test fills it through Add.</summary>
    public partial class MessageLog : List<CDMAMessage> { }

    public partial class ResultLog : List<string>
    {
        public void InsertComment(string comment, string details) { Add(comment + ": " + details); }
    }

    public enum AAIOConfigEnum { AAIOConfig_RFDuplex, AA_TX2_RX1, AA_TXRX, aaOutputInput, aaSeparateOutputInput }
    public enum AAProtocolEnum { AAProtocol_C2K_1XRTT, AAProtocol_IS2000 }
    public enum AAServiceConfigEnum { AAServiceConfig_Traffic }
    public enum AAReversePC_BitPatternEnum { AAReversePCBitPattern_RRI }
    public enum AAIPServiceTypeEnum { AAIPServiceType_SimpleIPOnly, eAAIPServiceType_NotApplicable }
    public enum AAUmPPPAuthModeEnum { AAUmPPPAuthMode_Default }
    public enum AAPPPAuthProtocolEnum { PPPAuthProtocol_CHAPMD5, PPPAuthProtocol_PAP }
    public enum AAProtocolSubtypeEnum { AAProtocolSubtype_EVDO_ACMAC_RevA, AAProtocolSubtype_EVDO_CCMAC_RevA, AAProtocolSubtype_EVDO_FTCMAC_MFPA, AAProtocolSubtype_EVDO_FTCMAC_RevA, AAProtocolSubtype_EVDO_RTCMAC_MFPA, AAProtocolSubtype_EVDO_RTCMAC_RevA, AAProtocolSubtype_Stream_EMPAStream }
    public enum AA_StreamAttributeEnum { AAAttribute_Stream_0_Application, AAAttribute_Stream_2_Application, AAAttribute_Stream_3_Application }
    public enum AAIPAddressTypeEnum { AAAll }
    public enum AANetworkConfigEnum { AANetworkConfig_1xEVDO, AANetworkConfig_1xRTT }
    public enum AAPDSNStateEnum { AAPDSNState_Idle = 0, AAPDSNState_Active = 1, AAPDSNState_Dormant = 2 }   // numbered as PDSNState (GL4MP_C2K.cs) reads them: 0 Null, 1 Active, 2 Dormant
public enum AACodeChannelEnum { AACodeChannel_F_FCH }
    public enum AABandClassEnum { AABandClass_0, AABandClass_1 }
    public enum AAServiceOptionEnum { AAServiceOption_Any = 0, AAServiceOption_3 = 3, AAServiceOption_33 = 33 }
    public enum AA_FTCMACAttributeEnum { AAAttribute_FTCMAC_activeChannelMACID, AAAttribute_FTCMAC_multiSlotPacketSize, AAAttribute_FTCMAC_numSoftHandoff0_MACID, AAAttribute_FTCMAC_queueSize }
    public enum AA_RTCMACAttributeEnum { AAAttribute_RTCMAC_QPSKPocketsOnly_MACID, AAAttribute_RTCMAC_UseRPCFields_MACID, AAAttribute_RTCMAC_activeChannelMACID, AAAttribute_RTCMAC_initialT2PInflow, AAAttribute_RTCMAC_maxPayloadSize, AAAttribute_RTCMAC_maximumT2POutflow, AAAttribute_RTCMAC_receivedQueueSize, AAAttribute_RTCMAC_t2pTransition, AAAttribute_RTCMAC_transmitQueueSize, AAAttribute_RTCMAC_tsStepDown }
    public enum AAPDNTypeEnum {  }
    public enum AASessionTransferResultEnum {  }
    public enum AASessionTransferReasonEnum {  }
    public enum AADataCallTypeEnum { eAADataCallType_Promote }
    public enum AACDMAMessageEnum { AACDMAMessage_Any, AA_CDMA_MESSAGE_SMS_SUBMIT_REQUEST }
}
