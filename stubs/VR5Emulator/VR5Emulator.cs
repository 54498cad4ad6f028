// Stands in for the VR5 channel emulator (VR5Controller, DevelopmentLibraryServices' VR5ChannelEmulator, DLTestCaseSteps' DEELogging): a raw
// TCP text server on 127.0.0.1. It sends a short banner on accept, reads lines ended by CR, LF or CRLF, runs
// each ';'-separated command of a line and answers the line in one write: "\r\n", the replies of its queries
// (joined by ';') if it has any, then the prompt "VR5>". A header may start with SYSTem: and its keywords may
// be long or short (SYSTem:CONnection:LIBrary is CON:LIB). It keeps the topology (CON:LIB, VR5Controller's and DevelopmentLibraryServices'
// setups), channel models (CHMn:), links (RLINK:), per-port settings (PORT:p:, A1-A8 and B1-B8), DEE:STAT,
// the play state (EMUL:) and a SCPI error queue (ERR? or SYST:ERR?, answered "<code>, <message>"; *CLS).
// Each setting has a power-on value, read back until it is set and restored by *RST: topology 2X2_BI_TDDe,
// play state STOP, RPI:TCPE FALSE, DEE:STAT OFF, CON:DBIC FALSE, CHMn:LIB Default, CHMn:BYPTYPE SISO,
// CHMn:BYPAB/BYPBA/BYPASS OFF, RLINK ON, and per port INFREQ/OUTFREQ 2000, ICBL/OCBL 0, CFAC 10, INP -10,
// OUTP -50, MEAS:TTHR -20, MEAS:IAVG 10, INT:NBW/INT:RBW 10, INT:CTON 0, INBWM 40MHZ, MEAS:ITYPE CONT,
// INT:UNITS CTON, INT:MODE OFF. *OPT? reports RFChannels as "Number of RF Channels=8". A setting is read
// back, as set, by the same header followed by '?'; PORT:p:MEAS:ILEV? reports an A port's input level
// (INP) and a B port's output level (OUTP), PORT:p:MEAS:OLEV? the port's output level, both with three
// decimals (-50.000).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace VR5Emulator
{
    public class VR5Emulator
    {
        private const string PROMPT = "VR5>";
        private TcpListener _listener;
        private readonly object _lock = new object();

        /// <summary>Ports of each connection setup; a PORT: command for any other port is refused.</summary>
        public static readonly Dictionary<string, string[]> Topologies = new Dictionary<string, string[]>(StringComparer.OrdinalIgnoreCase)
        {
            { "2x1_BI_TDDe", new[] { "A1", "A2", "B1" } },
            { "2X2_BI_TDDe", new[] { "A1", "A2", "B1", "B2" } },
            { "QUAD_SISO_UNI", new[] { "A1", "A2", "A3", "A4", "B1", "B2", "B3", "B4" } },
            { "DUAL_2X2_UNI", new[] { "A1", "A2", "A3", "A4", "B1", "B2", "B3", "B4" } },
            { "OCTAL_SISO_UNI", new[] { "A1", "A2", "A3", "A4", "A5", "A6", "A7", "A8", "B1", "B2", "B3", "B4", "B5", "B6", "B7", "B8" } },
            { "QUAD_2X2_UNI", new[] { "A1", "A2", "A3", "A4", "A5", "A6", "A7", "A8", "B1", "B2", "B3", "B4", "B5", "B6", "B7", "B8" } },
        };

        // short forms of the long keywords DevelopmentLibraryServices and DLTestCaseSteps send: a keyword that starts with one is read as it
        private const string Keywords = "SYST|CON|LIB|EMUL|PAUS|STAT|INP|OUTP|INFREQ|OUTFREQ|INT|RBW|MEAS|IAVG|ILEV|OLEV|BAUT|TCPE";

        // header pattern (PORT: headers match after the port), the values it takes ("": none) and its power-on value
        private static readonly string[][] Headers =
        {
            new[] { @"RPI:TCPE", "TRUE|FALSE", "FALSE" },
            new[] { @"DEE:STAT", "ON|OFF", "OFF" },
            new[] { @"CON:DBIC", "TRUE|FALSE", "FALSE" },
            new[] { @"CHM[1-8]:LIB", "*", "Default" },
            new[] { @"CHM[1-8]:BYPTYPE", "SISO|BUTLER", "SISO" },
            new[] { @"CHM[1-8]:(BYPAB|BYPBA|BYPASS)", "ON|OFF", "OFF" },
            new[] { @"RLINK:(AB|BA)[1-8][1-8](:STAT)?", "ON|OFF", "ON" },
            new[] { @"PORT:(INFREQ|OUTFREQ)", "#", "2000" },
            new[] { @"PORT:(ICBL|OCBL|INT:CTON)", "#", "0" },
            new[] { @"PORT:(CFAC|MEAS:IAVG|INT:NBW|INT:RBW)", "#", "10" },
            new[] { @"PORT:INP", "#", "-10" },
            new[] { @"PORT:OUTP", "#", "-50" },
            new[] { @"PORT:MEAS:TTHR", "#", "-20" },
            new[] { @"PORT:INBWM", "40MHZ|100MHZ", "40MHZ" },
            new[] { @"PORT:MEAS:ITYPE", "TRIG|CONT", "CONT" },
            new[] { @"PORT:INT:UNITS", "CTON", "CTON" },
            new[] { @"PORT:INT:MODE", "ON|OFF", "OFF" },
            new[] { @"PORT:BAUT", "" },
            new[] { @"EMUL:(PLAY|PAUS|STOP)", "" },
        };

        public string Topology = "2X2_BI_TDDe";
        public string PlayState = "STOP";
        public string Identity = "VR5 stand-in,VR5,0,0";
        public string Banner = "VR5 Channel Emulator\r\n";
        /// <summary>RF channels *OPT? reports (DevelopmentLibraryServices connects a 2 eNodeB + 2 UTRAN bench only with 8).</summary>
        public int RFChannels = 8;
        /// <summary>Every stored setting by its upper-case header, e.g. "PORT:A1:OUTP" or "CHM1:LIB".</summary>
        public Dictionary<string, string> Settings = new Dictionary<string, string>();
        public Queue<string> Errors = new Queue<string>();
        /// <summary>Every command received, in order.</summary>
        public List<string> Log = new List<string>();

        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

        /// <summary>Port 0 takes a free port; Port tells which.</summary>
        public VR5Emulator(int port)
        {
            _listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            _listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            _listener.Stop();
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = _listener.AcceptTcpClient();
                    client.NoDelay = true;
                    // the client drains this banner right after connecting
                    byte[] banner = Encoding.ASCII.GetBytes(Banner);
                    client.GetStream().Write(banner, 0, banner.Length);
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                NetworkStream stream = client.GetStream();
                StringBuilder line = new StringBuilder();
                try
                {
                    int b, last = 0;
                    while ((b = stream.ReadByte()) >= 0)
                    {
                        // a line ends on CR or LF; the LF of a CRLF ends no second line
                        if (b == '\n' && last == '\r') { last = b; continue; }
                        last = b;
                        if (b != '\r' && b != '\n') { line.Append((char)b); continue; }

                        List<string> replies = new List<string>();
                        foreach (string command in line.ToString().Split(';'))
                        {
                            string answer = Execute(command.Trim());
                            if (answer != null)
                                replies.Add(answer);
                        }
                        string reply = replies.Count == 0 ? null : string.Join(";", replies);
                        byte[] data = Encoding.ASCII.GetBytes("\r\n" + (reply == null ? "" : reply + "\r\n") + PROMPT);
                        stream.Write(data, 0, data.Length);
                        line.Length = 0;
                    }
                }
                catch (Exception) { }
            }
        }

        /// <summary>Runs one command and returns the reply line of a query, or null.</summary>
        public string Execute(string command)
        {
            lock (_lock)
            {
                Log.Add(command);
                if (command.Length == 0)
                    return null;

                int space = command.IndexOf(' ');
                string header = (space < 0 ? command : command.Substring(0, space)).ToUpperInvariant();
                string value = space < 0 ? "" : command.Substring(space + 1).Trim();
                header = Regex.Replace(header, @"(?<=^|:)(" + Keywords + ")[A-Z]*", "$1");
                if (header.StartsWith("SYST:"))
                    header = header.Substring(5);

                switch (header)
                {
                    case "ERR?":
                        return Errors.Count > 0 ? Errors.Dequeue() : "0, No error";
                    case "*CLS":
                        Errors.Clear();
                        return null;
                    case "*RST":
                        Topology = "2X2_BI_TDDe";
                        PlayState = "STOP";
                        Settings.Clear();
                        return null;
                    case "*OPT?":
                        return "Number of RF Channels=" + RFChannels.ToString(CultureInfo.InvariantCulture);
                    case "*IDN?":
                        return Identity;
                    case "CON:LIB?":
                        return Topology;
                    case "EMUL?":
                        return PlayState;
                    case "CON:LIB":
                        if (!Topologies.ContainsKey(value))
                            return Error(-224, "Illegal parameter value");
                        Topology = value;
                        return null;
                }

                // PORT:p:... headers are checked without the port, which must be in the topology
                string pattern = header.TrimEnd('?');
                Match port = Regex.Match(pattern, @"^PORT:([AB][1-8]):");
                if (port.Success)
                {
                    if (Array.IndexOf(Topologies[Topology], port.Groups[1].Value) < 0)
                        return Error(-221, "Settings conflict");
                    pattern = "PORT:" + pattern.Substring(port.Length);
                }

                if (header.EndsWith("?"))
                {
                    string key = header.TrimEnd('?');
                    bool measure = port.Success && (pattern == "PORT:MEAS:ILEV" || pattern == "PORT:MEAS:OLEV");
                    if (measure)
                    {
                        pattern = pattern == "PORT:MEAS:ILEV" && port.Groups[1].Value[0] == 'A' ? "PORT:INP" : "PORT:OUTP";
                        key = "PORT:" + port.Groups[1].Value + pattern.Substring(4);
                    }
                    string stored;
                    if (!Settings.TryGetValue(key, out stored))
                    {
                        string[] row = Row(pattern);
                        stored = row != null && row.Length > 2 ? row[2] : null;
                    }
                    if (stored == null)
                        return Error(-113, "Undefined header");
                    return measure ? double.Parse(stored, NumberStyles.Float, CultureInfo.InvariantCulture).ToString("F3", CultureInfo.InvariantCulture) : stored;
                }

                string[] h = Row(pattern);
                if (h == null)
                    return Error(-113, "Undefined header");
                if (h[1] == "")
                {
                    if (value.Length > 0)
                        return Error(-108, "Parameter not allowed");
                    if (pattern.StartsWith("EMUL:"))
                        PlayState = pattern.Substring(5);
                    return null;
                }
                double number;
                bool ok = h[1] == "*" ? value.Length > 0
                    : h[1] == "#" ? double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number)
                    : Array.IndexOf(h[1].Split('|'), value.ToUpperInvariant()) >= 0;
                if (!ok)
                    return Error(-224, "Illegal parameter value");
                Settings[header] = value;
                return null;
            }
        }

        /// <summary>The Headers row whose pattern the header matches, or null.</summary>
        private static string[] Row(string pattern)
        {
            return Array.Find(Headers, h => Regex.IsMatch(pattern, "^" + h[0] + "$"));
        }

        private string Error(int code, string message)
        {
            Errors.Enqueue(code.ToString(CultureInfo.InvariantCulture) + ", " + message);
            return null;
        }

        /// <summary>VR5Emulator.exe [port]; stops on Enter or end of input.</summary>
        public static void Main(string[] args)
        {
            VR5Emulator server = new VR5Emulator(args.Length > 0 ? int.Parse(args[0]) : 3000);
            server.Start();
            Console.WriteLine("VR5 stand-in listening on 127.0.0.1:" + server.Port);
            Console.ReadLine();
            server.Stop();
        }
    }
}
