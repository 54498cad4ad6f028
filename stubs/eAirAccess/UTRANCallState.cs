// Stand-in for the E2010 network emulator's .NET API (eAirAccess.API): the UTRAN call state and
// type the SS UMTS WCDMA CallState step reads, as the SR3420 interfaces it re-exposes report them.
// A test sets them; nothing fills them on its own.
namespace eAirAccess.API
{
    public partial class UTRANNode
    {
        public AirAccessHSLib.AAHS_CALL_STATE_ENUM CallState = AirAccessHSLib.AAHS_CALL_STATE_ENUM.AAHS_CALL_STATE_IDLE;
        public AirAccessHSLib.AAHS_CALL_TYPES_ENUM CallType = AirAccessHSLib.AAHS_CALL_TYPES_ENUM.AAHS_CALL_NONE;
        public AirAccessHSLib.AAHS_CALL_STATE_ENUM GetCallState() { return CallState; }
        public AirAccessHSLib.AAHS_CALL_TYPES_ENUM GetCallType() { return CallType; }
    }
}
