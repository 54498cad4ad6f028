// Stand-in for the Wi-Fi simulator's COM API (WiFiSimulatorLib interop): connection, control and
// model, as WiFiInstument calls them. Results are 0 for success, as DLSResultEnum.DLS_SUCCESS.
namespace WiFiSimulatorLib
{
    public partial class WiFiSimAPI
    {
        public string ModelNumber { get; private set; }
        public string IPAddress { get; private set; }
        public int Port { get; private set; }
        public bool Connected { get; private set; }
        public bool HasControl { get; private set; }
        public bool Running { get; set; }

        public void SetWiFiModelNumber(string model) { ModelNumber = model; }
        public int SetConnection(string ipAddress, int port) { IPAddress = ipAddress; Port = port; Connected = !string.IsNullOrEmpty(ipAddress); return Connected ? 0 : 1; }
        public int SetAcquireControl() { HasControl = Connected; return HasControl ? 0 : 1; }
        public int DisConnect() { Connected = HasControl = false; return 0; }
        public void StopSimulator() { Running = false; }
    }
}
