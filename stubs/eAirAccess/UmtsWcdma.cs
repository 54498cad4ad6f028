// Stand-in for the E2010 network emulator's .NET API (eAirAccess.API): the UTRAN call control
// (establish/release a call of a type, the call state of a NAS domain and call mark) and the
// inter-RAT handover request the SS UMTS WCDMA call, registration and handover steps make. The requests are
// recorded in CallLog / Calls; the call state is only what a test sets.
namespace eAirAccess.API
{
    public partial class UTRANNode
    {
        public eAACallLog CallLog = new eAACallLog();
        public void EstablishCall(AirAccessHSLib.AAHS_CALL_TYPE_ENUM callType) { CallLog.Record("EstablishCall", callType); }
        public void ReleaseCall(AirAccessHSLib.AAHS_CALL_TYPE_ENUM callType) { CallLog.Record("ReleaseCall", callType); }
        public void ForceRegistration() { CallLog.Record("ForceRegistration"); }
        public AirAccessHSLib.AAHS_CALL_STATE_ENUM GetCallStateSpecified(object nasDomain, object callMark) { return CallState; }
    }

    public partial class eAirAccessAPI
    {
        public void InitiateIRATHandover(eAirAccessInterfaces.eAAHandoverTypeEnum type, int targetId) { Calls.Record("InitiateIRATHandover", type, targetId); }
    }
}
