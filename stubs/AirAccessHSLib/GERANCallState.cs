// Stand-in for the SR3420 network emulator's COM API (AirAccessHSLib interop): the GERAN NE's
// call state that the SS UMTS GSM CallState step reads. A test sets it; nothing fills it on its own.
namespace AirAccessHSLib
{
    public enum GERAN_CALL_STATE_ENUM { GERAN_CALL_STATE_IDLE, GERAN_CALL_STATE_CS_CONNECTED, GERAN_CALL_STATE_PS_CONNECTED }

    public partial class GERANNEAPI
    {
        public GERAN_CALL_STATE_ENUM CallState = GERAN_CALL_STATE_ENUM.GERAN_CALL_STATE_IDLE;
        public GERAN_CALL_STATE_ENUM GetCallState() { return CallState; }
    }
}
