// Stand-in for the E2010 network emulator's .NET API (eAirAccess.API): the UTRAN NAS node (TMSI
// reallocation, downlink SMS, IMS media gateway) and the GERAN timers and packet domain the SS UMTS NAS steps
// call. GERAN settings reach the same GERAN NE object as the SR3420 path (NEAPI), where they are
// kept. The gateway's registration is what a test sets.
using AirAccessHSLib;

namespace eAirAccess.API
{
    public partial class UTRANNASNode
    {
        public eAACallLog Calls = new eAACallLog();
        /// <summary>The gateway as the UE registered it; a test sets it (none until then).</summary>
        public AAHS_BOOL ImMgwRegistered = AAHS_BOOL.AAHS_FALSE;
        public AAHS_STRUCT_RTP_CONNECTION_INFO ImMgwInformation;
        public void SetMMTmsiReallocation() { Calls.Record("SetMMTmsiReallocation"); }
        public void InsertSMSMsg(int domain, AAHS_STRUCT_SMS_MSG message)
        {
            Calls.Record("InsertSMSMsg", domain, System.Text.Encoding.ASCII.GetString(message.byAddr, 0, message.nAddrLen), System.Text.Encoding.ASCII.GetString(message.byTxt, 0, message.nTxtLen));
        }
        public void OpenImMgw(AAHS_BOOL state) { Calls.Record("OpenImMgw", state); }
        public AAHS_STRUCT_RTP_CONNECTION_INFO GetImMgwInformation(ref AAHS_BOOL registered)
        {
            registered = ImMgwRegistered;
            return ImMgwInformation;
        }
    }

    public partial class GERANNode
    {
        public void SetTimer(GERAN_TIMER_ENUM timer, int value) { NEAPI.SetTimer(timer, value); }
        public void SetPacketDomainState(AAHS_BOOL_ENABLED_DISABLED state) { NEAPI.SetPacketDomainState(state); }
    }
}
