// Stand-in for the WTS adaptor (WTSAdaptor): the bridge to the WTS test system. Commands go to
// Host:Port over TCP, one line each, and the reply is the line that comes back; result logging
// is started and stopped there. TestResultEvent carries what the WTS reports; a test raises it
// through RaiseTestResult.
using System;
using System.IO;
using System.Net.Sockets;

namespace WTSAdaptor
{
    public partial class Connector
    {
        public enum EventType { ET_ONTESTRESULT, ET_UPDATESIPMESSAGE, ET_SENDEVENT, ET_UPDATECAPTURE }
        public delegate void TestResultHandler(EventType eventtype, string sXmlString, string timestamp);

        static Connector instance;
        public static Connector GetConnectorInstance() { return instance ?? (instance = new Connector()); }

        public string Host { get; set; }
        public int Port { get; set; }
        public string LoggedIMSI { get; private set; }
        public event TestResultHandler TestResultEvent;
        TcpClient client;
        StreamReader reader;
        StreamWriter writer;

        public bool IsBridgeCreated { get { return client != null; } }
        public void CreateBridge()
        {
            client = new TcpClient(Host, Port);
            reader = new StreamReader(client.GetStream());
            writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" };
        }
        public void DestroyBridge() { if (client != null) { client.Close(); client = null; } }
        public void StartResultLogging(string imsi) { LoggedIMSI = imsi; }
        public void StopResultLogging() { LoggedIMSI = null; }

        /// <summary>Sends one command; 0 when a reply came back, 1 otherwise.</summary>
        public int SendWTSCommand(string command, ref string response)
        {
            if (client == null) return 1;
            writer.WriteLine(command.Replace("\r", "").Replace("\n", ""));
            string line = reader.ReadLine();
            if (line == null) return 1;
            response = line;
            return 0;
        }

        public void RaiseTestResult(EventType type, string xml, string timestamp) { if (TestResultEvent != null) TestResultEvent(type, xml, timestamp); }
    }
}
