// Stands in for the UE FLEX Mux Controller (UEMuxController): a telnet-style command server on
// 127.0.0.1. It ignores telnet negotiation, reads CRLF-ended commands and answers each with the
// echoed command, the reply lines and the prompt "UEMUX>". INFO? reports the manufacturer, model,
// version and serial number it holds.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace UEMuxServer
{
    public class UEMuxServer
    {
        private const string PROMPT = "UEMUX>";
        private TcpListener _listener;

        public string Manufacturer = "";
        public string Model = "";
        public string Version = "";
        public string SerialNumber = "";

        public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

        /// <summary>Port 0 takes a free port; Port tells which.</summary>
        public UEMuxServer(int port)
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
                int skip = 0;
                try
                {
                    int b;
                    while ((b = stream.ReadByte()) >= 0)
                    {
                        // IAC and its two option bytes are negotiation, not text
                        if (skip > 0) { skip--; continue; }
                        if (b == 255) { skip = 2; continue; }
                        if (b == '\r') continue;
                        if (b != '\n') { line.Append((char)b); continue; }

                        byte[] reply = Encoding.ASCII.GetBytes(Answer(line.ToString().Trim()));
                        stream.Write(reply, 0, reply.Length);
                        line.Length = 0;
                    }
                }
                catch (Exception) { }
            }
        }

        public string Answer(string command)
        {
            string body;
            if (command.ToUpperInvariant() == "INFO?")
                body = "Manufacturer,Model,Version,Serial\r\n" + string.Join(",", Manufacturer, Model, Version, SerialNumber) + "\r\n";
            else
                body = "ERROR unknown command\r\n";
            return command + "\r\n" + body + PROMPT;
        }

        /// <summary>UEMuxServer.exe [port [manufacturer model version serial]]; stops on Enter or end of input.</summary>
        public static void Main(string[] args)
        {
            UEMuxServer server = new UEMuxServer(args.Length > 0 ? int.Parse(args[0]) : 23);
            if (args.Length > 4)
            {
                server.Manufacturer = args[1];
                server.Model = args[2];
                server.Version = args[3];
                server.SerialNumber = args[4];
            }
            server.Start();
            Console.WriteLine("UE mux stand-in listening on 127.0.0.1:" + server.Port);
            Console.ReadLine();
            server.Stop();
        }
    }
}
