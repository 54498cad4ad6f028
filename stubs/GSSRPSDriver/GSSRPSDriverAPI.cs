// Stand-in for the GSS record/playback system driver (GSSRPSDriver): the unit's address, status
// and stop, as GSSRPSInstrument calls them.
namespace GSSRPSDriver
{
    public partial class GSSRPSDriverAPI
    {
        public string IPAddress { get; private set; }
        public string Port { get; private set; }
        public RPSStatusEnum Status { get; set; } = RPSStatusEnum.RPS_STATUS_IDLE;
        public GSSRPSDriverAPI(string ipAddress, string port) { IPAddress = ipAddress; Port = port; }
        public RPSStatusEnum GetStatus() { return Status; }
        public void Stop() { Status = RPSStatusEnum.RPS_STATUS_IDLE; }
    }
    public enum RPSStatusEnum { RPS_STATUS_IDLE, RPS_STATUS_RUNNING }
}
