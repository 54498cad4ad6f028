// Stand-in for the SR3420 network emulator's COM API (AirAccessHSLib interop): the members the SS
// UMTS NAS steps call (cell PLMN and area codes, the core network's packet domain, mode of
// operation and periodic update timers, GGSN addresses, the SMS the network sends, GERAN NE timers and packet domain). Each
// call is kept in its node's Calls, a setting in its field; nothing is answered that was not set.
using System;
using System.Collections.Generic;

namespace AirAccessHSLib
{
    public partial class IAirAccessHSNodeBAPI
    {
        public void SetPLMNParams(string mcc, string mnc) { Calls.Record("SetPLMNParams", mcc, mnc); }
        public void SetAreaCode(AAHS_AREA_CODE_ENUM area, int code) { Calls.Record("SetAreaCode", area, code); }
    }

    /// <summary>The UTRAN core network as the RNC reaches it (one per emulator).</summary>
    public partial class AirAccessHSRNCAPI
    {
        public void SetPacketDomainState(AAHS_BOOL_ENABLED_DISABLED state) { Calls.Record("SetPacketDomainState", state); }
        public void SetNetworkOperationMode(int mode) { Calls.Record("SetNetworkOperationMode", mode); }
        public void SetCNTimer(AAHS_CN_TIMER_ENUM timer, int minutes) { Calls.Record("SetCNTimer", timer, minutes); }
    }

    public partial class IAirAccessHSCNAPI
    {
        public Dictionary<AAHS_IP_ADDRESS_ENUM, string> IPParams = new Dictionary<AAHS_IP_ADDRESS_ENUM, string>();
        public void SetIPParam(AAHS_IP_ADDRESS_ENUM param, string value) { IPParams[param] = value; }
    }

    public partial class GERANNEAPI
    {
        public void SetTimer(GERAN_TIMER_ENUM timer, int value) { Calls.Record("SetTimer", timer, value); }
        public void SetPacketDomainState(AAHS_BOOL_ENABLED_DISABLED state) { Calls.Record("SetPacketDomainState", state); }
    }

    public partial class IAirAccessHSAPI
    {
        /// <summary>The SMS the network sent the UE, as "InsertSMSMsg(domain,address,text)".</summary>
        public void InsertSMSMsg(int domain, AAHS_STRUCT_SMS_MSG message)
        {
            UMTSCalls.Record("InsertSMSMsg", domain, System.Text.Encoding.ASCII.GetString(message.byAddr, 0, message.nAddrLen), System.Text.Encoding.ASCII.GetString(message.byTxt, 0, message.nTxtLen));
        }
    }

    public enum AAHS_AREA_CODE_ENUM { AAHS_LAC, AAHS_RAC }
    public enum AAHS_CN_TIMER_ENUM { AAHS_CN_T3212, AAHS_CN_T3312 }
    public enum GERAN_TIMER_ENUM { MM_WAITING_TIMER_HOLD, GMM_WAITING_GPRS_ATTACH, GMM_WAITING_GPRS_RESUME_COMPLETE }

    /// <summary>Where the IMS media gateway receives RTP.</summary>
    public struct AAHS_STRUCT_RTP_CONNECTION_INFO
    {
        public AAHS_BOOL IsIpV4;
        public byte[] IpV4Addr;
        public byte[] IpV6Addr;
        public ushort PORT;
        public uint SSRC;
    }
}
