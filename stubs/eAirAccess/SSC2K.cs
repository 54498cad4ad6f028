// Stand-in for the E2010 network emulator's CDMA2000 side (eAirAccess.API): the BSCs/BTSs, eANs/DO
// sectors, EV-DO personalities, PDSN, MSC and call actions of its CDMA node, the HSGW, AAA and HA of
// its core network, and the CDMA result readers, as the C2K steps (DevelopmentLibraryServices/src/SS/C2K) use them. The
// nodes are the SR3452 stand-in's node types. Settings keep what is written; actions record
// themselves in Calls; result details hold only what a test gives.
using System;
using System.Collections.Generic;
using Miroria.AirAccessLib30;

namespace eAirAccess.API
{
    public partial class CDMANode
    {
        public AACallLog Calls = new AACallLog();
        readonly AACollection<IAABSC> bsc = new AACollection<IAABSC>(1);
        public AACollection<IAABSC> BSC { get { return bsc; } }
        public AACollection<IAN> eAN = new AACollection<IAN>(1);
        public AACollection<AAPersonality> EVDOPersonality = new AACollection<AAPersonality>(1);
        public AACollection<IAAPDSN> PDSN = new AACollection<IAAPDSN>(1);
        public MSCNode MSC = new MSCNode();
        public bool UnSolicitedIPv6RouterAdvertisementEnabled { get; set; }
        public bool RLPDataLoggingEnabled { get; set; }
        public double Channel1RxInsertionLoss { get; set; }
        public double Channel3RxInsertionLoss { get; set; }
        public bool CallSetupInProgress { get; set; }
        public string UESessionCapability { get; set; }
        public string[] VSNCPForbiddenAPNList { get; private set; }
        /// <summary>FCH frame counts per BSC, as a test gives them (total, errors).</summary>
        public Dictionary<int, int[]> FCHFrameStatistics = new Dictionary<int, int[]>();

        public CDMAMessage CreateCDMAMessage(Enum messageType, Enum protocol, Enum logicalChannel) { return new CDMAMessage { MessageType = messageType, Protocol = protocol, LogicalChannel = logicalChannel }; }
        public bool WaitUntilCallSetupDone(int timeout) { return !CallSetupInProgress; }
        public bool IsCallSetupInProgress() { return CallSetupInProgress; }
        public string GetUESessionCapability() { return UESessionCapability; }
        public void InitiateCall() { Calls.Record("InitiateCall"); }
        public void InitiateMTCall(int timeInterval, int repeatTimes) { Calls.Record("InitiateMTCall", timeInterval, repeatTimes); }
        public void EndCall() { Calls.Record("EndCall"); }
        public void ForceRegistration() { Calls.Record("ForceRegistration"); }
        public void StartFCHFrameStatistics(int bscId) { Calls.Record("StartFCHFrameStatistics", bscId); }
        public void StopFCHFrameStatistics(int bscId) { Calls.Record("StopFCHFrameStatistics", bscId); }
        public void GetFCHFrameStatistics(int bscId, ref int totalFrames, ref int errorFrames)
        { int[] s; if (FCHFrameStatistics.TryGetValue(bscId, out s)) { totalFrames = s[0]; errorFrames = s[1]; } else { totalFrames = 0; errorFrames = 0; } }
        public void ConfigureVSNCPForbiddenAPNList(ref string[] apns) { VSNCPForbiddenAPNList = apns; }
    }

    public partial class CoreNetworkNode
    {
        public HSGWNode HSGW = new HSGWNode();
        public AAAuthNode AAA = new AAAuthNode();
        public HANode HA = new HANode();
    }

    /// <summary>The home agent's MN-HA authentication on the E2010.</summary>
    public class HANode
    {
        public int SPI { get; set; }
        public eAirAccess.MoIPAuthAlgorithmEnum AuthenticationAlgorithm { get; set; }
        public eAirAccess.MoIPAuthCalcModeEnum AuthenticationCalculationMode { get; set; }
        public string SharedSecret { get; set; }
    }

    public partial class ResultsQueue
    {
        /// <summary>CDMA result details, as a test gives them.</summary>
        public string[] RegistrationInfo = new string[9];
        public string[] DANSMSContent = new string[4];
        public object[] VSNCPNegotiationDetails;

        public void GetRegistrationInfo(ref string esn, ref string imsiClass, ref string imsi, ref string imsiS, ref string imsi1112, ref string mcc, ref string msPRev, ref string preferredSCI, ref string registeredPN)
        {
            string[] r = RegistrationInfo;
            esn = r[0]; imsiClass = r[1]; imsi = r[2]; imsiS = r[3]; imsi1112 = r[4]; mcc = r[5]; msPRev = r[6]; preferredSCI = r[7]; registeredPN = r[8];
        }
        public void GetCDMADANSMSContent(ref string teleserviceID, ref string domainStatus, ref string dstAddress, ref string userData)
        {
            teleserviceID = DANSMSContent[0]; domainStatus = DANSMSContent[1]; dstAddress = DANSMSContent[2]; userData = DANSMSContent[3];
        }
        public void GetVSNCPNegotiationDetails(ref AAPDNTypeEnum pdnType, ref long apnAmbr, ref AAAttachTypeEnum attachType, ref string[] details)
        {
            if (VSNCPNegotiationDetails == null) return;
            pdnType = (AAPDNTypeEnum)VSNCPNegotiationDetails[0]; apnAmbr = (long)VSNCPNegotiationDetails[1]; attachType = (AAAttachTypeEnum)VSNCPNegotiationDetails[2]; details = (string[])VSNCPNegotiationDetails[3];
        }
    }
}

namespace eAirAccess
{
    public enum MoIPAuthAlgorithmEnum { MoIPAuthAlgorithm_MD5SuffixPrefix, MoIPAuthAlgorithm_MD5HMAC, MoIPAuthAlgorithm_MD5CHAP }
    public enum MoIPAuthCalcModeEnum { MoIPAuthCalcMode_RFC2002 = 1, MoIPAuthCalcMode_RFC2002bis = 2 }
}

namespace eAirAccessInterfaces
{
    /// <summary>The E2010's CDMA interface (the CDMA node's RX insertion losses).</summary>
    public interface ICDMA
    {
        AACollection<IAABSC> BSC { get; }
        double Channel1RxInsertionLoss { get; set; }
        double Channel3RxInsertionLoss { get; set; }
    }
}

namespace eAirAccess.API
{
    public partial class CDMANode : eAirAccessInterfaces.ICDMA { }
}
