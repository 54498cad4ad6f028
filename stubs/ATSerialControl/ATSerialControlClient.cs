// Stand-in for the client of the UE-side AT serial-control service (ATSerialControl). It talks
// to the service over TCP, one line per request, and the service answers from the UE's serial
// port: "CONNECT <port settings>", "SEND <command>" (reply lines up to OK or ERROR),
// "DISCONNECT", "PORTS" (comma-separated names), "FTPLOGS <path>".
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace ATSerialControl
{
    public partial class ATSerialControlClient
    {
        readonly string host;
        readonly int port;
        TcpClient client;
        StreamReader reader;
        StreamWriter writer;
        public string Response { get; private set; } = "";

        public ATSerialControlClient(string ipAddress, int port) { host = ipAddress; this.port = port; }

        string Request(string line, bool untilFinal)
        {
            if (client == null)
            {
                client = new TcpClient(host, port);
                NetworkStream s = client.GetStream();
                reader = new StreamReader(s, Encoding.ASCII);
                writer = new StreamWriter(s, Encoding.ASCII) { AutoFlush = true, NewLine = "\n" };
            }
            writer.WriteLine(line.Replace("\r", "").Replace("\n", ""));
            StringBuilder sb = new StringBuilder();
            string l;
            while ((l = reader.ReadLine()) != null)
            {
                sb.Append(l).Append("\r\n");
                if (!untilFinal || l == "OK" || l.StartsWith("ERROR") || l.StartsWith("+CME ERROR")) break;
            }
            return sb.ToString();
        }

        public void Connect(string ipAddress, int port, string portName, int bitsPerSecond, System.IO.Ports.Parity parity, int dataBits,
            System.IO.Ports.StopBits stopBits, System.IO.Ports.Handshake flowControl, bool dtrEnable, bool rtsEnable, string newLine)
        {
            Request("CONNECT " + string.Join(",", portName, bitsPerSecond, parity, dataBits, stopBits, flowControl, dtrEnable, rtsEnable), false);
        }
        public void Disconnect()
        {
            if (client == null) return;
            try { Request("DISCONNECT", false); } finally { client.Close(); client = null; }
        }
        public void SendCommand(string command, string timeSent) { Response = Request("SEND " + command, true); }
        public void SendCommand(string command, string timeSent, out string timeReceived, out string timeSentToUE, out long ticksReceived, out long ticksSentToUE)
        {
            ticksReceived = DateTime.Now.Ticks; timeReceived = new DateTime(ticksReceived).ToString();
            SendCommand(command, timeSent);
            ticksSentToUE = ticksReceived; timeSentToUE = timeReceived;
        }
        public bool IsOKResponseAvailable() { return Response.Contains("OK\r\n"); }
        public bool IsERRORResponseAvailable() { return Response.Contains("ERROR"); }
        public void PerformFtpOfATLogs(string filePath) { Request("FTPLOGS " + filePath, false); }
        public object GetAvailableCOMPorts() { return Request("PORTS", false).Trim().Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries); }
        public bool IsCOMPortAvailable(string portName) { return Array.IndexOf((string[])GetAvailableCOMPorts(), portName) >= 0; }
    }
}
