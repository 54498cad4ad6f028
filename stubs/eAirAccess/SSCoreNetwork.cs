// Stand-in for the E2010 network emulator's core network and IMS network nodes (eAirAccess.API),
// the members the SS CoreNetwork and Network steps use: P-GW and its PDNs and dedicated bearers,
// ePDG, GGSN, the IMS service and the result readers they add. Settings keep what is written;
// actions record themselves in Calls; a PDN or bearer is connected or active only when a test sets it.
using System;
using System.Collections.Generic;
using eAirAccessInterfaces;

namespace eAirAccess.API
{
    public enum PDNTypeEnum { PDNType_IPv4, PDNType_IPv6, PDNType_IPv4v6 }
    public enum GERAN_IP_ADDRESS_ENUM { GERAN_IP_GPRS_PCSCF_IPV6_ADDR, GERAN_IP_GPRS_DNS_IPV6_ADDR }

    public partial class eAirAccessAPI
    {
        public NetworkNode Network = new NetworkNode();
        public bool E911_6PDNflag { get; set; }
        public void ResetError() { Calls.Record("ResetError"); }
    }

    public partial class CoreNetworkNode
    {
        public eAACallLog Calls = new eAACallLog();
        public List<ePDGNode> ePDG = new List<ePDGNode> { new ePDGNode() };
        public GGSNNode GGSN = new GGSNNode();
    }

    public partial class PGWNode
    {
        public eAACallLog Calls = new eAACallLog();
        public bool APNBlindAcceptEnabled { get; set; }
        public Enum UEIPAddressAllocationMode { get; set; }
        public bool PgwAcceptInitReqForRegisteredPDN { get; set; }
        public bool PGWBasedPCSPCFAddressEnabled { get; set; }
        public int ConfigureStaticSessionBinding { get; set; }
        public eAAPCSCFAddressTypeEnum PCSCFAddressType { get; set; }
        public bool PCSCFIPv4Address_1_Configured { get; set; }
        public string PCSCFIPv4Address_1 { get; set; }
        public bool PCSCFIPv6Address_1_Configured { get; set; }
        public string PCSCFIPv6Address_1 { get; set; }
        public bool PCSCFIPv6Address_2_Configured { get; set; }
        public string PCSCFIPv6Address_2 { get; set; }
        public bool PCSCFIPv6Address_3_Configured { get; set; }
        public string PCSCFIPv6Address_3 { get; set; }
        public string UEIPv4AddressStart, UEIPv4AddressEnd, UEIPv6PrefixStart, UEIPv6PrefixEnd;

        public void ConfigureUEIPv4Address(string start, string end) { UEIPv4AddressStart = start; UEIPv4AddressEnd = end; Calls.Record("ConfigureUEIPv4Address", start, end); }
        public void ConfigureUEIPv6Prefix(string start, string end) { UEIPv6PrefixStart = start; UEIPv6PrefixEnd = end; Calls.Record("ConfigureUEIPv6Prefix", start, end); }
        public void AddPDN() { PDN.Add(new PDNNode()); }
    }

    public partial class PDNNode
    {
        public eAACallLog Calls = new eAACallLog();
        public string UEIPv4Address { get; set; }
        public string UEIPv6Prefix { get; set; }
        public bool SupportEmergencyRequest { get; set; }
        public Enum PCSCFAddressType { get; set; }
        public bool PCSCFIPv4Address_1_Configured { get; set; }
        public string PCSCFIPv4Address_1 { get; set; }
        public bool PCSCFIPv4Address_2_Configured { get; set; }
        public string PCSCFIPv4Address_2 { get; set; }
        public bool PCSCFIPv6Address_1_Configured { get; set; }
        public string PCSCFIPv6Address_1 { get; set; }
        public bool PCSCFIPv6Address_2_Configured { get; set; }
        public string PCSCFIPv6Address_2 { get; set; }
        public bool PCSCFIPv6Address_3_Configured { get; set; }
        public string PCSCFIPv6Address_3 { get; set; }
        public bool IsPCOIncluded { get; set; }
        public string ContainerId_1 { get; set; }
        public string ContainerId_2 { get; set; }
        public string ContainerId_3 { get; set; }
        public string ContainerContent_1 { get; set; }
        public string ContainerContent_2 { get; set; }
        public string ContainerContent_3 { get; set; }
        public string APNNetworkIdentifier { get; set; }
        public PDNTypeEnum PDNType { get; set; }
        public string PrimaryIPv4DNSAddress { get; set; }
        public string SecondaryIPv4DNSAddress { get; set; }
        public string PrimaryIPv6DNSAddress { get; set; }
        public string SecondaryIPv6DNSAddress { get; set; }
        public short DefaultBearQCI { get; set; }
        public bool IPv4MTUEnabled { get; set; }
        public bool IPv4MTUDependenceOnUE { get; set; }
        public string IPv4MTUSize { get; set; }
        public bool APNAMBREnabled;
        public int ULAPNAMBR, DLAPNAMBR;
        /// <summary>Whether the UE holds this PDN, on LTE or through the ePDG; a test sets it.</summary>
        public bool IsConnected { get; set; }
        public bool IsConnectedOnLTE { get; set; }
        public bool IsConnectedOnePDG { get; set; }

        public void ConfigureAPNAMBR(bool enabled, int ul, int dl) { APNAMBREnabled = enabled; ULAPNAMBR = ul; DLAPNAMBR = dl; Calls.Record("ConfigureAPNAMBR", enabled, ul, dl); }
        public void AddDedicatedBearer() { DedicatedBearer.Add(new DedicatedBearerNode()); }
        public void RemoveDedicatedBearer() { if (DedicatedBearer.Count > 0) DedicatedBearer.RemoveAt(DedicatedBearer.Count - 1); }
        public void Disconnect() { Calls.Record("Disconnect"); }
        public void DisconnectWithESM(int esmCause) { Calls.Record("DisconnectWithESM", esmCause); }
    }

    public partial class DedicatedBearerNode
    {
        public eAACallLog Calls = new eAACallLog();
        public Enum ActivationOption { get; set; }
        public short QCI { get; set; }
        public Enum MediaType { get; set; }
        public int ULMBR, DLMBR, ULGBR, DLGBR;
        public List<PacketFilterNode> PacketFilter = new List<PacketFilterNode> { new PacketFilterNode(), new PacketFilterNode(), new PacketFilterNode(), new PacketFilterNode() };
        public int TFTPacketFilterCount { get; set; }
        /// <summary>The EPS bearer id and DRB the emulator gave the bearer; a test sets them.</summary>
        public int EPSBearerID { get; set; }
        public int AssociateDRB { get; set; }

        public void ConfigureMBR(int ul, int dl) { ULMBR = ul; DLMBR = dl; }
        public void ConfigureGBR(int ul, int dl) { ULGBR = ul; DLGBR = dl; }
        public void Activate() { Calls.Record("Activate"); }
        public void Deactivate() { Calls.Record("Deactivate"); }
        public void Modify() { Calls.Record("Modify"); }
    }

    public class PacketFilterNode
    {
        public bool IsRemotePortEnabled { get; set; }
        public string Direction { get; set; }
        public string Precedence { get; set; }
        public string Protocol { get; set; }
        public string RemoteIPAddress { get; set; }
        public string RemotePortHigh { get; set; }
        public string RemotePortLow { get; set; }
    }

    public class ePDGNode
    {
        public eAACallLog Calls = new eAACallLog();
        public Enum IKEv2AuthMethod { get; set; }
        public string IKEv2PresharedKey { get; set; }
        public Enum IKEv2Integrity { get; set; }
        public Enum IKEv2Encryption { get; set; }
        public Enum IKEv2DHGroup { get; set; }
        public Enum IKEv2PseudoRandomFunction { get; set; }
        public int EAPAlgorithm { get; set; }
        public Enum IPSecIntegrity { get; set; }
        public Enum IPSecEncryption { get; set; }
        public Enum IPSecDHGroup { get; set; }
        public void ePdgPdnResourceReleaseTimer(byte node, int timer) { Calls.Record("ePdgPdnResourceReleaseTimer", node, timer); }
    }

    public class GGSNNode
    {
        public Dictionary<AirAccessHSLib.AAHS_IP_ADDRESS_ENUM, string> IPParams = new Dictionary<AirAccessHSLib.AAHS_IP_ADDRESS_ENUM, string>();
        /// <summary>An older instrument library, without SetIPParam; a test sets it.</summary>
        public bool NoSetIPParam;
        public void SetIPParam(AirAccessHSLib.AAHS_IP_ADDRESS_ENUM param, string value) { if (NoSetIPParam) throw new MissingMethodException("GGSNNode", "SetIPParam"); IPParams[param] = value; }
    }

    public partial class GERANNode
    {
        public Dictionary<GERAN_IP_ADDRESS_ENUM, string> GsmIPParams = new Dictionary<GERAN_IP_ADDRESS_ENUM, string>();
        public void SetGsmIPParams(GERAN_IP_ADDRESS_ENUM param, string value) { GsmIPParams[param] = value; }
    }

    public partial class MMENode
    {
        public bool CDMA1xRTTNoPreRegistration { get; set; }
        public void ConfigureNetworkFeature(byte featureBits) { Calls.Record("ConfigureNetworkFeature", featureBits); }
    }

    public partial class SGWNode
    {
        public bool TftAutoControlEnabled { get; set; }
    }

    public partial class LTENode
    {
        public void EnableSIPMessageTransportExcludeChecking(bool enable) { Calls.Record("EnableSIPMessageTransportExcludeChecking", enable); }
        public void setSIPMessageTransportChecking(bool enable, Enum transportType, int mtuSize) { Calls.Record("setSIPMessageTransportChecking", enable, transportType, mtuSize); }
    }

    public class NetworkNode
    {
        public List<IMSServiceNode> IMSService = new List<IMSServiceNode> { new IMSServiceNode() };
    }

    public class IMSServiceNode
    {
        public eAACallLog Calls = new eAACallLog();
        public bool SigCompEnabled { get; set; }
        public void ConfigureTCLInitialization(int commandGen, string script, int serverNum) { Calls.Record("ConfigureTCLInitialization", commandGen, script, serverNum); }
        public void RestartIMSMsgFlowFile() { Calls.Record("RestartIMSMsgFlowFile"); }
        public void StartForwardTraffic(string address, string port, string protocol, string forwardAddress, string forwardPort) { Calls.Record("StartForwardTraffic", address, port, protocol, forwardAddress, forwardPort); }
        public void StartForwardTraffic(string address, string port, string protocol, string forwardAddress, string forwardPort, CImpairConfig impair) { Calls.Record("StartForwardTraffic", address, port, protocol, forwardAddress, forwardPort, Impair(impair)); }
        public void AddForwardServer(string address, string port, string protocol, string forwardAddress, string forwardPort, CImpairConfig impair) { Calls.Record("AddForwardServer", address, port, protocol, forwardAddress, forwardPort, Impair(impair)); }
        public void StopForwardTraffic(string address, string port, string protocol) { Calls.Record("StopForwardTraffic", address, port, protocol); }
        public void StartLoopbackTraffic(string address, string port, string protocol) { Calls.Record("StartLoopbackTraffic", address, port, protocol); }
        public void StopLoopbackTraffic(string address, string port, string protocol) { Calls.Record("StopLoopbackTraffic", address, port, protocol); }
        public void SendUserEventToNetworkHost(int commandGen, int eventIndex, int[] pasteBufIdx, string[] pasteBuf, int serverNum) { Calls.Record("SendUserEventToNetworkHost", commandGen, eventIndex, string.Join("|", pasteBufIdx ?? new int[0]), string.Join("|", pasteBuf ?? new string[0]), serverNum); }
        public void SendUserEventPasteBufAsciiToNetworkHost(int instanceId, int eventIndex, int[] pasteBufIdx, string[] pasteBuf, int serverNum) { Calls.Record("SendUserEventPasteBufAsciiToNetworkHost", instanceId, eventIndex, string.Join("|", pasteBufIdx ?? new int[0]), string.Join("|", pasteBuf ?? new string[0]), serverNum); }
        static string Impair(CImpairConfig i) { return i == null ? "" : string.Format("delay {0} {1}-{2} jitter {3} {4} loss {5} {6} error {7} {8} seed {9}", i.DelayEnabled, i.MinDelay, i.MaxDelay, i.JitterEnabled, i.MaxJitter, i.FrameLossRateEnabled, i.FrameLossRate, i.FrameErrorRateEnabled, i.FrameErrorRate, i.Seed); }
    }

    public partial class ResultsQueue
    {
        public void GetEPSPDNDisconnectDetail<T1>(ref T1 a1) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); }
        public void GetEPDGApnRequestDetail<T1, T2, T3, T4, T5, T6, T7>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4, ref T5 a5, ref T6 a6, ref T7 a7) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); a5 = Values.At<T5>(d, 4); a6 = Values.At<T6>(d, 5); a7 = Values.At<T7>(d, 6); }
        public void GetIMSMsgFlowUserEventDetails<T1, T2, T3, T4, T5, T6>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4, ref T5 a5, ref T6 a6) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); a5 = Values.At<T5>(d, 4); a6 = Values.At<T6>(d, 5); }
        public void GetSIPMessageDetails<T1, T2, T3, T4, T5, T6, T7, T8, T9, T10, T11>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4, ref T5 a5, ref T6 a6, ref T7 a7, ref T8 a8, ref T9 a9, ref T10 a10, ref T11 a11) { object[] d = CurrentDetails(); a1 = Values.At<T1>(d, 0); a2 = Values.At<T2>(d, 1); a3 = Values.At<T3>(d, 2); a4 = Values.At<T4>(d, 3); a5 = Values.At<T5>(d, 4); a6 = Values.At<T6>(d, 5); a7 = Values.At<T7>(d, 6); a8 = Values.At<T8>(d, 7); a9 = Values.At<T9>(d, 8); a10 = Values.At<T10>(d, 9); a11 = Values.At<T11>(d, 10); }
    }
}
