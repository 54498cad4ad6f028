// Stands in for the Cisco wireless LAN controller ("(Cisco Controller) >" CLI) that
// AccessPointController's APController drives over telnet: a TCP server on 127.0.0.1 that
// asks User: on connect and logs in, pages long replies, asks (y/n) for the commands that ask, and answers every show
// command from its own state (radios, rates, MCS, slots, WLANs, the APs and clients it is given).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WlanController
{
    public class Band
    {
        public bool Network = true, N = true, Ac = true, G = true, Ampdu = true;
        public int Fragmentation = 2346;
        public Dictionary<string, string> Rates = new Dictionary<string, string>();
        public bool[] Mcs = Enumerable.Repeat(true, 16).ToArray();
    }

    public class AccessPoint
    {
        public string Name, Model, Mac, Ip, Location = "default location", Country = "US";
        public bool[] SlotEnabled = { true, true };
        public int[] Channel = { 1, 36 }, ChannelWidth = { 20, 20 };
        public string[] TxPower = { "auto", "auto" };
        public HashSet<string> DisabledAntennas = new HashSet<string>();
    }

    public class Wlan
    {
        public bool Enabled;
        public string Wmm = "allow";
    }

    public class Client
    {
        public string Mac, ApName, Protocol, Ip, Wmm, Rate;
        public int Slot, Wlan, Rssi, Snr;
    }

    public class WlcServer : IDisposable
    {
        const string Prompt = "(Cisco Controller) >";
        const string More = "--More-- or (q)uit";
        public string Username = "admin", Password = "admin";
        public string Manufacturer = "Cisco Systems Inc.", ProductName = "Cisco Controller", Version = "7.6.100.0";
        public string TempInternal = "+30 C", TempExternal = "+30 C", FanStatus = "4050 rpm";
        public int PageLines = 20;
        public Dictionary<string, Band> Bands = new Dictionary<string, Band> { { "802.11a", new Band() }, { "802.11b", new Band() } };
        public List<AccessPoint> Aps = new List<AccessPoint>();
        public Wlan[] Wlans = { new Wlan { Enabled = true }, new Wlan(), new Wlan() };
        public List<Client> Clients = new List<Client>();
        public readonly object Sync = new object();
        TcpListener _listener;

        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

        public WlcServer(int port)
        {
            foreach (string r in new[] { "1", "2", "5.5", "11", "6", "9", "12", "18", "24", "36", "48", "54" })
            {
                Bands["802.11a"].Rates[r] = "supported";
                Bands["802.11b"].Rates[r] = "supported";
            }
            _listener = new TcpListener(IPAddress.Loopback, port);
            _listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Dispose() { _listener.Stop(); }

        public AccessPoint AddAp(string name, string model, string mac, string ip)
        {
            var ap = new AccessPoint { Name = name, Model = model, Mac = mac, Ip = ip };
            lock (Sync) Aps.Add(ap);
            return ap;
        }

        /// <summary>A client associates on the first AP's 5 GHz slot if that radio is up, else on 2.4 GHz,
        /// with the enabled WLAN; without a radio or WLAN up it cannot associate (null).</summary>
        public Client Associate(string mac, string ip, int rssi, int snr)
        {
            lock (Sync)
            {
                AccessPoint ap = Aps.FirstOrDefault();
                int wlan = Array.FindIndex(Wlans, w => w.Enabled) + 1;
                int slot = ap == null ? -1 : (Bands["802.11a"].Network && ap.SlotEnabled[1]) ? 1 : (Bands["802.11b"].Network && ap.SlotEnabled[0]) ? 0 : -1;
                if (slot < 0 || wlan == 0) return null;
                Band b = Bands[slot == 1 ? "802.11a" : "802.11b"];
                int mcs = b.N ? Array.LastIndexOf(b.Mcs, true) : -1;
                string rate = b.Rates.Where(r => r.Value != "disable").Select(r => double.Parse(r.Key, System.Globalization.CultureInfo.InvariantCulture)).DefaultIfEmpty(0).Max().ToString("0.0", System.Globalization.CultureInfo.InvariantCulture);
                var c = new Client
                {
                    Mac = mac, ApName = ap.Name, Slot = slot, Wlan = wlan, Ip = ip, Rssi = rssi, Snr = snr,
                    Protocol = slot == 1 ? (b.Ac ? "802.11ac" : b.N ? "802.11n(5GHz)" : "802.11a") : (b.N ? "802.11n(2.4GHz)" : b.G ? "802.11g" : "802.11b"),
                    Wmm = Wlans[wlan - 1].Wmm == "disable" ? "Disabled" : "Enabled",
                    Rate = mcs >= 0 ? "m" + mcs : rate
                };
                Clients.RemoveAll(x => x.Mac == mac);
                Clients.Add(c);
                return c;
            }
        }

        void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    Socket s = _listener.AcceptSocket();
                    new Thread(() => Session(s)) { IsBackground = true }.Start();
                }
            }
            catch (Exception) { }
        }

        void Session(Socket s)
        {
            var reader = new LineReader(s);
            try
            {
                Write(s, "User:");
                string user = reader.ReadLine();
                if (user == null) return;
                Write(s, "Password:");
                string pw = reader.ReadLine();
                while (user != Username || pw != Password)
                {
                    Write(s, "\r\nUser:");
                    if ((user = reader.ReadLine()) == null) return;
                    Write(s, "Password:");
                    if ((pw = reader.ReadLine()) == null) return;
                }
                Write(s, "\r\n" + Prompt);
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    List<string> output = new List<string>();
                    Action confirm = null;
                    lock (Sync) Execute(line.Trim(), output, ref confirm);
                    if (confirm != null)
                    {
                        Write(s, "\r\n" + string.Join("\r\n", output) + "\r\n\r\nAre you sure you want to continue? (y/n) ");
                        string answer = reader.ReadLine();
                        if (answer == null) return;
                        if (answer.Trim() == "y") lock (Sync) confirm();
                        Write(s, "\r\n\r\n" + Prompt);
                        continue;
                    }
                    int at = 0;
                    while (output.Count - at > PageLines)
                    {
                        Write(s, "\r\n" + string.Join("\r\n", output.Skip(at).Take(PageLines)) + "\r\n" + More);
                        at += PageLines;
                        string key = reader.ReadLine();
                        if (key == null) return;
                        if (key.StartsWith("q")) { output.Clear(); at = 0; break; }
                    }
                    Write(s, "\r\n" + string.Join("\r\n", output.Skip(at)) + "\r\n\r\n" + Prompt);
                }
            }
            catch (Exception) { }
            finally { s.Close(); }
        }

        static void Write(Socket s, string text) { s.Send(Encoding.ASCII.GetBytes(text)); }

        static string Field(string label, object value) { return label.PadRight(49, '.') + " " + value; }

        AccessPoint FindAp(string name, List<string> output)
        {
            AccessPoint ap = Aps.FirstOrDefault(a => a.Name == name);
            if (ap == null) output.Add("Cisco AP " + name + " does not exist.");
            return ap;
        }

        void Execute(string line, List<string> o, ref Action confirm)
        {
            string[] t = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            string cmd = string.Join(" ", t);
            int n = t.Length;
            Band band = n > 1 && Bands.ContainsKey(t[1]) ? Bands[t[1]] : null;
            int slotOfBand = n > 1 && t[1] == "802.11a" ? 1 : 0;
            int num;
            if (cmd == "show sysinfo")
            {
                o.Add(Field("Manufacturer's Name", Manufacturer));
                o.Add(Field("Product Name", ProductName));
                o.Add(Field("Product Version", Version));
                o.Add(Field("Internal Temperature", TempInternal));
                o.Add(Field("External Temperature", TempExternal));
                o.Add(Field("Fan Status", FanStatus));
            }
            else if (cmd == "show ap summary")
            {
                o.Add(Field("Number of APs", Aps.Count));
                o.Add("");
                o.Add("AP Name               Slot  AP Model                 Ethernet MAC        Location                 Country  IP Address        Clients");
                o.Add(new string('-', 133));
                foreach (AccessPoint a in Aps)
                    o.Add(string.Format("{0,-21} {1,-5} {2,-24} {3,-19} {4,-24} {5,-8} {6,-17} {7}", a.Name, 2, a.Model, a.Mac, a.Location, a.Country, a.Ip, Clients.Count(c => c.ApName == a.Name)));
            }
            else if (cmd == "show client summary")
            {
                o.Add(Field("Number of Clients", Clients.Count));
                o.Add("");
                o.Add("MAC Address       AP Name                        Slot Status        WLAN  Auth Protocol         Port Wired Role");
                o.Add("----------------- ------------------------------ ---- ------------- ----- ---- ---------------- ---- ----- ----------");
                foreach (Client c in Clients)
                    o.Add(string.Format("{0,-17} {1,-30} {2,-4} {3,-13} {4,-5} {5,-4} {6,-16} {7,-4} {8,-5} {9}", c.Mac, c.ApName, c.Slot, "Associated", c.Wlan, "Yes", c.Protocol, 1, "No", "Local"));
            }
            else if (n == 4 && cmd.StartsWith("show client detail "))
            {
                Client c = Clients.FirstOrDefault(x => x.Mac == t[3]);
                if (c == null) { o.Add("No such client: " + t[3]); return; }
                AccessPoint a = Aps.First(x => x.Name == c.ApName);
                Band b = Bands[c.Slot == 1 ? "802.11a" : "802.11b"];
                o.Add(Field("Client MAC Address", c.Mac));
                o.Add(Field("Client IP Address", c.Ip));
                o.Add(Field("AP MAC Address", a.Mac));
                o.Add(Field("AP Name", a.Name));
                o.Add(Field("Client State", "Associated"));
                o.Add(Field("Wireless LAN Id", c.Wlan));
                o.Add(Field("Channel", a.Channel[c.Slot]));
                o.Add(Field("IP Address", c.Ip));
                o.Add(Field("WMM Support", c.Wmm));
                o.Add(Field("Current Rate", c.Rate));
                o.Add(Field("Supported Rates", string.Join(",", b.Rates.Where(r => r.Value != "disable").Select(r => r.Key))));
                o.Add(Field("802.11n MCS Rates", string.Join(",", Enumerable.Range(0, 16).Where(i => b.Mcs[i]))));
                o.Add(Field("Protocol", c.Protocol));
                o.Add("");
                o.Add(Field("Radio Signal Strength Indicator", c.Rssi + " dBm"));
                o.Add(Field("Signal to Noise Ratio", c.Snr + " dB"));
                o.Add("Nearby AP Statistics:");
                o.Add("    " + a.Name + "(slot " + c.Slot + ")");
                o.Add("      antenna0: " + c.Rssi + " dBm");
                o.Add("      antenna1: " + c.Rssi + " dBm");
                o.Add(Field("Channel Width", a.ChannelWidth[c.Slot] + " MHz"));
                o.Add(Field("Transmit Power", a.TxPower[c.Slot]));
            }
            else if (n == 4 && cmd.StartsWith("config client deauthenticate "))
            {
                if (Clients.RemoveAll(c => c.Mac == t[3]) == 0) o.Add("Unknown MAC address " + t[3] + ".");
            }
            else if (band != null && n == 4 && t[3] == "network" && (t[2] == "enable" || t[2] == "disable"))
            {
                Action a = () => band.Network = t[2] == "enable";
                if (cmd == "config 802.11a disable network") { o.Add("Disabling the 802.11a network may strand mesh APs."); confirm = a; }
                else a();
            }
            else if (band != null && n == 5 && t[2] == "rate" && new[] { "disable", "mandatory", "supported" }.Contains(t[3]) && band.Rates.ContainsKey(t[4]))
                band.Rates[t[4]] = t[3];
            else if (band != null && n == 7 && t[2] == "11nSupport" && t[3] == "mcs" && t[4] == "tx" && int.TryParse(t[5], out num) && num >= 0 && num < 16 && (t[6] == "enable" || t[6] == "disable"))
                band.Mcs[num] = t[6] == "enable";
            else if (band != null && n == 4 && t[2] == "11nSupport" && (t[3] == "enable" || t[3] == "disable"))
            {
                o.Add("Changing 11n support will reset the radios of every AP on " + t[1] + ".");
                confirm = () => band.N = t[3] == "enable";
            }
            else if (band != null && n == 8 && cmd.StartsWith("config " + t[1] + " 11nSupport a-mpdu tx priority all ") && (t[7] == "enable" || t[7] == "disable"))
                band.Ampdu = t[7] == "enable";
            else if (n == 4 && t[1] == "802.11a" && t[2] == "11acSupport" && (t[3] == "enable" || t[3] == "disable"))
                band.Ac = t[3] == "enable";
            else if (n == 4 && t[1] == "802.11b" && t[2] == "11gSupport" && (t[3] == "enable" || t[3] == "disable"))
            {
                o.Add("Changing 11g support will reset the 802.11b radios.");
                confirm = () => band.G = t[3] == "enable";
            }
            else if (band != null && n == 4 && t[2] == "fragmentation" && int.TryParse(t[3], out num) && num >= 256 && num <= 2346)
                band.Fragmentation = num;
            else if (n == 5 && t[0] == "config" && t[1] == "slot" && (t[2] == "0" || t[2] == "1") && (t[3] == "enable" || t[3] == "disable"))
            {
                AccessPoint a = FindAp(t[4], o);
                if (a != null) a.SlotEnabled[int.Parse(t[2])] = t[3] == "enable";
            }
            else if (band != null && n == 6 && t[2] == "channel" && t[3] == "ap" && int.TryParse(t[5], out num))
            {
                AccessPoint a = FindAp(t[4], o);
                if (a != null && num > 0) a.Channel[slotOfBand] = num;
                else if (a != null) o.Add("Invalid channel " + t[5] + ".");
            }
            else if (band != null && n == 6 && t[2] == "txpower" && t[3] == "ap" && (t[5] == "auto" || (int.TryParse(t[5], out num) && num >= 1 && num <= 8)))
            {
                AccessPoint a = FindAp(t[4], o);
                if (a != null) a.TxPower[slotOfBand] = t[5];
            }
            else if (band != null && n == 7 && t[2].ToLower() == "11nsupport" && t[3] == "antenna" && (t[5] == "C" || t[5] == "D") && t[6] == "disable")
            {
                AccessPoint a = FindAp(t[4], o);
                if (a != null) a.DisabledAntennas.Add(t[1] + " " + t[5]);
            }
            else if (band != null && n == 5 && t[2] == "chan_width" && (t[4] == "20" || t[4] == "40" || t[4] == "80"))
            {
                AccessPoint a = FindAp(t[3], o);
                if (a != null) a.ChannelWidth[slotOfBand] = int.Parse(t[4]);
            }
            else if (n == 4 && t[0] == "config" && t[1] == "wlan" && (t[2] == "enable" || t[2] == "disable") && int.TryParse(t[3], out num) && num >= 1 && num <= Wlans.Length)
                Wlans[num - 1].Enabled = t[2] == "enable";
            else if (n == 5 && t[0] == "config" && t[1] == "wlan" && t[2] == "wmm" && new[] { "allow", "disable", "require" }.Contains(t[3]) && int.TryParse(t[4], out num) && num >= 1 && num <= Wlans.Length)
                Wlans[num - 1].Wmm = t[3];
            else if (n > 0)
                o.Add("Incorrect usage. Use the '?' or <TAB> key to list commands.");
        }

        /// <summary>Reads the client's lines, dropping telnet commands (IAC verb option).</summary>
        class LineReader
        {
            readonly Socket _s;
            readonly byte[] _buf = new byte[512];
            int _len, _pos;
            public LineReader(Socket s) { _s = s; }

            int Next()
            {
                if (_pos == _len)
                {
                    _len = _s.Receive(_buf);
                    _pos = 0;
                    if (_len <= 0) return -1;
                }
                return _buf[_pos++];
            }

            public string ReadLine()
            {
                var sb = new StringBuilder();
                int b;
                while ((b = Next()) >= 0)
                {
                    if (b == 255) { Next(); Next(); continue; }
                    if (b == '\n') return sb.ToString();
                    if (b != '\r') sb.Append((char)b);
                }
                return null;
            }
        }
    }
}
