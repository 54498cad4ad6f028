// Stand-in for the SR3452 network emulator's .NET API (Miroria.AirAccessLib30): the members the
// C2K steps (DevelopmentLibraryServices/src/SS/C2K) use of it; the E2010's CDMA node (eAirAccess.API) holds the same node
// types. Nodes keep what is written; actions record themselves in Calls; overhead messages are
// kept per node and handed back as they were set.
using System;
using System.Collections.Generic;

namespace Miroria.AirAccessLib30
{
    public partial class AACollection<T>
    {
        /// <summary>A node by its instance name ("INSTANCE_1" is the first).</summary>
        public T this[string name] { get { return items[int.Parse(name.Substring(name.LastIndexOf('_') + 1)) - 1]; } }
    }

    /// <summary>Typed views of the node collections, as the COM interop names them.</summary>
    public class AATypedCollection<T> where T : new()
    {
        readonly AACollection<T> nodes;
        protected AATypedCollection(AACollection<T> nodes) { this.nodes = nodes; }
        public T this[int index] { get { return nodes[index]; } }
        public int Count { get { return nodes.Count; } }
    }
    public class IAABSCCollection : AATypedCollection<IAABSC> { IAABSCCollection(AACollection<IAABSC> c) : base(c) { } public static explicit operator IAABSCCollection(AACollection<IAABSC> c) { return new IAABSCCollection(c); } }
    public class IAABTSCollection : AATypedCollection<IAABTS> { IAABTSCollection(AACollection<IAABTS> c) : base(c) { } public static explicit operator IAABTSCollection(AACollection<IAABTS> c) { return new IAABTSCollection(c); } }
    public class IANCollection : AATypedCollection<IAN> { IANCollection(AACollection<IAN> c) : base(c) { } public static explicit operator IANCollection(AACollection<IAN> c) { return new IANCollection(c); } }
    public class IAADOSectorCollection : AATypedCollection<IAADOSector> { IAADOSectorCollection(AACollection<IAADOSector> c) : base(c) { } public static explicit operator IAADOSectorCollection(AACollection<IAADOSector> c) { return new IAADOSectorCollection(c); } }
    public class IAAPDSNCollection : AATypedCollection<IAAPDSN> { IAAPDSNCollection(AACollection<IAAPDSN> c) : base(c) { } public static explicit operator IAAPDSNCollection(AACollection<IAAPDSN> c) { return new IAAPDSNCollection(c); } }

    /// <summary>A node that keeps overhead messages by type.</summary>
    public class OverheadMessages
    {
        readonly Dictionary<string, CDMAMessage> messages = new Dictionary<string, CDMAMessage>();
        public CDMAMessage Get(Enum type) { CDMAMessage m; if (!messages.TryGetValue(type.ToString(), out m)) messages[type.ToString()] = m = new CDMAMessage { MessageType = type }; return m; }
        public void Set(Enum type, CDMAMessage message) { messages[type.ToString()] = message; }
    }

    public partial class CDMAMessage
    {
        /// <summary>Field values by path and occurrence indices ("NAME" or "NAME[2,1,1,1]").</summary>
        public Dictionary<string, object> Fields = new Dictionary<string, object>();
        static string Key(string name, object[] idx) { return idx.Length == 0 ? name : name + "[" + string.Join(",", idx) + "]"; }
        public void SetField(object value, string name, params object[] indices) { Fields[Key(name, indices)] = value; }
        public void SetNumberOfOccurrences(int count, string name, params object[] indices) { Fields["#" + Key(name, indices)] = count; }
    }

    public class CallProcessingCustomization
    {
        public Array Events, Responses, Messages, Repetitions; public int[] Delays;
    }

    public partial class IAirAccessAPI
    {
        public AAAuthNode AAAuth = new AAAuthNode();
        public HANode HA = new HANode();
        public bool CallSetupInProgress { get; set; }
        public string UESessionCapability { get; set; }
        public bool IsCallSetupInProgress() { return CallSetupInProgress; }
        public string GetUESessionCapability() { return UESessionCapability; }
        public void InitiateCall() { Calls.Record("InitiateCall"); }
        public void InitiateMTCall(int timeInterval, int repeatTimes) { Calls.Record("InitiateMTCall", timeInterval, repeatTimes); }
    }

    public partial class IAABSC
    {
        public bool RFReceptionEnabled { get; set; }
        public AACallStateEnum CallState { get; set; }
        public bool StrictPriorityEnabled { get; set; }
        public CallProcessingCustomization Customization;
        public void UseDefaultCallProcessing() { Customization = null; Calls.Record("UseDefaultCallProcessing"); }
        public void CustomizeCallProcessing(ref AACallProcessingEventEnum[] events, ref AACustomResponseEnum[] responses, ref CDMAMessage[] messages, ref int[] delays, ref AARepetitionEnum[] repetitions)
        { Customization = new CallProcessingCustomization { Events = events, Responses = responses, Messages = messages, Delays = delays, Repetitions = repetitions }; Calls.Record("CustomizeCallProcessing", events[0], responses[0]); }
        public void ConfigureServiceConfiguration(Enum config, bool fwdConfigFromFile, object option, int rate, int tx, int rx)
        { ConfigureServiceConfiguration((AAServiceConfigEnum)Convert.ToInt32(config), fwdConfigFromFile, (AAServiceOptionEnum)Convert.ToInt32(option), rate, tx, rx); }
        public void ConfigureReverseLinkPowerControlTest(bool enabled, AAReversePCModeEnum mode) { Calls.Record("ConfigureReverseLinkPowerControlTest", enabled, mode); }
        public bool AdjustRxDigitGainForMSPreamble { get; private set; }
        public void EnableAdjustRxDigitGainForMSPreamble(bool enable) { AdjustRxDigitGainForMSPreamble = enable; }
        public void ConfigureSCH(BSCSCHEnum3 config, AASCHEnum sch, int symmetricRCDuration, bool enableFSCH, int fschRadioConfig, AASCHMuxOptionEnum3 fschMux, AASCHCodingEnum fschCoding, bool enableRSCH, int rschRadioConfig, AASCHMuxOptionEnum3 rschMux, AASCHCodingEnum rschCoding)
        { Calls.Record("ConfigureSCH", config, sch, symmetricRCDuration, enableFSCH, fschRadioConfig, fschMux, fschCoding, enableRSCH, rschRadioConfig, rschMux, rschCoding); }
        public List<CDMAMessage> InsertedMessages = new List<CDMAMessage>();
        public void InsertMessage(Enum logicalChannel, CDMAMessage message) { message.LogicalChannel = logicalChannel; InsertedMessages.Add(message); }
    }

    public partial class IAABTS
    {
        public bool InFCHOnlyMode { get; set; }
        readonly OverheadMessages overhead = new OverheadMessages();
        public CDMAMessage GetOverheadMessage(AAOverheadMsgEnum type) { return overhead.Get(type); }
        public void SetOverheadMessage(AAOverheadMsgEnum type, CDMAMessage message) { overhead.Set(type, message); }
    }

    public partial class IAN
    {
        public AACallLog Calls = new AACallLog();
        public AAANSessionStateEnum SessionState { get; set; }
        public CallProcessingCustomization Customization;
        public void CloseSession() { Calls.Record("CloseSession"); SessionState = AAANSessionStateEnum.AAAN_SS_CLOSED; }
        public void CloseConnection() { Calls.Record("CloseConnection"); }
        public void UseDefaultCallProcessing() { Customization = null; Calls.Record("UseDefaultCallProcessing"); }
        public void CustomizeCallProcessing(ref AADOCallProcessingEventEnum[] events, ref AACustomResponseEnum[] responses, ref CDMAMessage[] messages, ref int[] delays, ref AARepetitionEnum[] repetitions)
        { Customization = new CallProcessingCustomization { Events = events, Responses = responses, Messages = messages, Delays = delays, Repetitions = repetitions }; Calls.Record("CustomizeCallProcessing", events[0], responses[0]); }
    }

    public partial class IAADOSector
    {
        readonly OverheadMessages overhead = new OverheadMessages();
        public bool RFReceptionEnabled { get; set; }
        public double RFInputAttenuation { get; set; }
        public CDMAMessage GetOverheadMessage(AADOOverheadMsgEnum type) { return overhead.Get(type); }
        public void SetOverheadMessage(AADOOverheadMsgEnum type, CDMAMessage message) { overhead.Set(type, message); }
        public void ConfigureRF(Enum bandClass, int channel, double power) { ConfigureRF((AABandClassEnum)Convert.ToInt32(bandClass), channel, power); }
    }

    public partial class IAAPDSN
    {
        public double PPPInactivityTimer { get; set; }
    }

    public partial class PGWCollection
    {
        public string[] VSNCPForbiddenAPNList { get; private set; }
        public void ConfigureVSNCPForbiddenAPNList(int count, ref string[] apns) { VSNCPForbiddenAPNList = apns; }
    }

    public partial class AAPersonality
    {
        public void ConfigureIdleStateProtocol(Enum protocol, ref AA_IdleStateAttributeEnum[] names, ref string[] values) { Calls.Record("ConfigureIdleStateProtocol", protocol, string.Join("|", values)); }
        public void ConfigureApplicationProtocol(int stream, ref AA_AppAttributeEnum[] names, ref string[] values) { Calls.Record("ConfigureApplicationProtocol", stream, string.Join("|", values)); }
    }

    /// <summary>The HSGW as the C2K steps drive it (both emulators).</summary>
    public interface IAAHSGW
    {
        int State { get; set; }
        void SimulateFailure(int failure);
        void ClearFailures();
    }

    public partial class HSGWNode : IAAHSGW
    {
        public AACallLog Calls = new AACallLog();
        public int State { get; set; }
        public string PPPInactivityTimer { get; set; }
        public string ContextMaintenanceTimer { get; set; }
        public int Failure { get; private set; }
        public void SimulateFailure(int failure) { Failure = failure; Calls.Record("SimulateFailure", failure); }
        public void ClearFailures() { Failure = 0; Calls.Record("ClearFailures"); }
        public void TerminatePPPSession() { Calls.Record("TerminatePPPSession"); }
        public void ConfigureVSNCPResponseWithRepetition(AAVSNCPResponseEnum response, int responseCode, int repeatTimes) { Calls.Record("ConfigureVSNCPResponseWithRepetition", response, responseCode, repeatTimes); }
    }

    /// <summary>The AAA server's authentication settings (SR3452 AAAuth, E2010 CoreNetwork.AAA).</summary>
    public class AAAuthNode
    {
        public AACallLog Calls = new AACallLog();
        public string UmPPPAuthenticationUserName { get; set; }
        public string UmPPPAuthenticationAlternateUserName { get; set; }
        public string UmPPPAuthenticationSecret { get; set; }
        public long MNAAASPI { get; set; }
        public string MNAAASharedSecret { get; set; }
        public string AKAPrimeSecret { get; set; }
        public string EAPAKAPrimeOperatorVariant { get; set; }
        public string AKAPrimeInitialSequence { get; set; }
        public AAEAPAKAAlgorithmEnum EAPAKAAlgorithm { get; set; }
        public string[] EAPNAI { get; private set; }
        public void ConfigureEAPNAI(string mcc, string mnc, string msin) { EAPNAI = new[] { mcc, mnc, msin }; }
        public void SimulateEAPAKAGeneralFailure(bool enable, int errorCode) { Calls.Record("SimulateEAPAKAGeneralFailure", enable, errorCode); }
    }

    /// <summary>The home agent's MN-HA authentication on the SR3452.</summary>
    public class HANode
    {
        public uint SPI { get; set; }
        public MoIPAuthAlgorithmEnum AuthenticationAlgorithm { get; set; }
        public MoIPAuthCalcModeEnum AuthenticationCalculationMode { get; set; }
        public string SharedSecret { get; set; }
    }

    public enum AAVSNCPResponseEnum { AAVSNCPResponse_Accept, AAVSNCPResponse_Reject, AAVSNCPResponse_Ignore }
    public enum AACallStateEnum { AACallState_Disabled, AACallState_PagingChannelProcess, AACallState_AccessChannelProcess, AACallState_TrafficChannelInit, AACallState_WaitForOrder, AACallState_WaitForAnswer, AACallState_Conversation, AACallState_Release }
    public enum AAANSessionStateEnum { AAAN_SS_CLOSED, AAAN_SS_OPEN }
    public enum AADOOverheadMsgEnum { AADOOM_OVHD_LPSCPM, AADOOverheadMsg_QuickConfig, aadDOOverheadMsgOtherRATNeighborList }
    public enum AAOverheadMsgEnum { ACCESS_PARAMETERS, eAAOverheadMsg_ExtendedSystemParameters, eAAOverheadMsg_Sync80, eSystemParameters }
    public enum AAEAPAKAAlgorithmEnum { AAEAPAKAAlgoMilenage, AAEAPAKAAlgoTest }
    public enum AALogicalChannelEnum { AALogicalChannel_FORWARD_TRAFFIC }
    public enum _AALogicalChannelEnum { AALogicalChannel_FORWARD_TRAFFIC }
    public enum _AAProtocolEnum { AAProtocol_IS2000 }
    public enum AARepetitionEnum { AARepetitionEnum_Repetition, aaRepetition_Cyclic }
    public enum AA_AppAttributeEnum { AA_AppAttr_RANHandoff }
    public enum AA_IdleStateAttributeEnum { AA_IdleState_AccessHashingClassMask, AA_IdleState_SmallSlotCycleAllowed, AA_IdleState_SlotCycle1, AA_IdleState_SlotCycle2, AA_IdleState_SlotCycle3, AA_IdleState_WakeCount1, AA_IdleState_WakeCount2 }
    public enum AAAttachTypeEnum { }
    public enum AACallProcessingEventEnum { }
    public enum AADOCallProcessingEventEnum { }
    public enum AACustomResponseEnum { }
    public enum AAReversePCModeEnum { }
    public enum AASCHCodingEnum { }
    public enum AASCHEnum { AASCHEnum_Both }
    public enum AASCHMuxOptionEnum3 { }
    public enum BSCSCHEnum3 { }
    public enum MoIPAuthAlgorithmEnum { MoIPAuthAlgorithm_MD5SuffixPrefix, MoIPAuthAlgorithm_MD5HMAC, MoIPAuthAlgorithm_MD5CHAP }
    public enum MoIPAuthCalcModeEnum { MoIPAuthCalcMode_RFC2002 = 1, MoIPAuthCalcMode_RFC2002bis = 2 }
}
