// Stand-in for the UE-side AT serial-control service that ATSerialControlClient talks to: a
// console program on 127.0.0.1 (`mono bin/ATSerialService.exe [port [COM ports...]]`, default
// 9001). It plays the UE's AT port from its own state: "AT" answers OK, "AT+X=v" keeps v and
// answers OK, "AT+X?" answers "+X: v" and OK (ERROR when X was never set); anything else is
// ERROR. Requests, one line each: CONNECT <settings>, SEND <command>, DISCONNECT, PORTS,
// FTPLOGS <path> (writes the commands it received to path).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ATSerialService
{
    public class ATSerialService
    {
        readonly TcpListener listener;
        readonly string[] ports;
        public readonly Dictionary<string, string> Settings = new Dictionary<string, string>();
        public readonly List<string> Commands = new List<string>();
        public string OpenPort { get; private set; }
        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public ATSerialService(int port, params string[] comPorts)
        {
            ports = comPorts.Length > 0 ? comPorts : new[] { "COM1" };
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Accept) { IsBackground = true }.Start();
        }

        public void Stop() { listener.Stop(); }

        void Accept()
        {
            try { while (true) { TcpClient c = listener.AcceptTcpClient(); new Thread(() => Serve(c)) { IsBackground = true }.Start(); } }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void Serve(TcpClient client)
        {
            using (client)
            using (StreamReader r = new StreamReader(client.GetStream()))
            using (StreamWriter w = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\n" })
            {
                string line;
                while ((line = r.ReadLine()) != null)
                {
                    int sp = line.IndexOf(' ');
                    string verb = sp < 0 ? line : line.Substring(0, sp), arg = sp < 0 ? "" : line.Substring(sp + 1);
                    lock (Settings)
                    {
                        if (verb == "CONNECT") { OpenPort = arg.Split(',')[0]; w.WriteLine("OK"); }
                        else if (verb == "DISCONNECT") { OpenPort = null; w.WriteLine("OK"); }
                        else if (verb == "PORTS") w.WriteLine(string.Join(",", ports));
                        else if (verb == "FTPLOGS") { File.WriteAllLines(arg, Commands.ToArray()); w.WriteLine("OK"); }
                        else if (verb == "SEND") foreach (string reply in Answer(arg)) w.WriteLine(reply);
                        else w.WriteLine("ERROR");
                    }
                }
            }
        }

        IEnumerable<string> Answer(string command)
        {
            Commands.Add(command);
            string c = command.Trim();
            if (OpenPort == null) return new[] { "ERROR" };
            if (c.Equals("AT", StringComparison.OrdinalIgnoreCase)) return new[] { "OK" };
            if (c.StartsWith("AT+", StringComparison.OrdinalIgnoreCase))
            {
                string body = c.Substring(3);
                int eq = body.IndexOf('=');
                if (eq > 0) { Settings[body.Substring(0, eq).ToUpper()] = body.Substring(eq + 1); return new[] { "OK" }; }
                if (body.EndsWith("?"))
                {
                    string name = body.TrimEnd('?').ToUpper(), value;
                    if (Settings.TryGetValue(name, out value)) return new[] { "+" + name + ": " + value, "OK" };
                }
            }
            return new[] { "ERROR" };
        }

        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 9001;
            string[] comPorts = new string[Math.Max(0, args.Length - 1)];
            Array.Copy(args, 1, comPorts, 0, comPorts.Length);
            ATSerialService s = new ATSerialService(port, comPorts);
            Console.WriteLine("ATSerialService on 127.0.0.1:" + s.Port);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
