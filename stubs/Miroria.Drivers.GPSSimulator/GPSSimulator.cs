// Stand-in for the GPS/GNSS simulator driver (Miroria.Drivers.GPSSimulator), which drives the
// SimGEN simulator: connection, simulation state and stop. It keeps the state it is given.
using SIMGENDRVLib;

namespace Miroria.Drivers.GPSSimulator
{
    public partial class GPSSimulator
    {
        public string IPAddress { get; private set; }
        public int Port { get; private set; }
        public ConnectionStatus ConnectionState { get; set; } = ConnectionStatus.NOT_CONNECTED;
        public SimStatusType Status { get; set; } = SimStatusType.INIT;

        public void Connect(string ipAddress, int port) { IPAddress = ipAddress; Port = port; ConnectionState = ConnectionStatus.CONNECTED; }
        public void GetConnectionStatus(ref ConnectionStatus status) { status = ConnectionState; }
        public void GetStatus(ref SimStatusType status) { status = Status; }
        public void Stop() { Status = SimStatusType.CW; }
    }
}
