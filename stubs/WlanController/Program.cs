// Stands in for the Cisco WLAN controller (see WlcServer.cs): runs it as a console program on
// 127.0.0.1 and takes the radio environment from standard input.
using System;

namespace WlanController
{
    public static class Program
    {
        /// <summary>
        /// Arguments: [port] [username] [password]. Input lines: "ap NAME MODEL MAC IP" adds an access
        /// point, "associate MAC IP RSSI SNR" lets a client associate, "quit" stops.
        /// </summary>
        public static int Main(string[] args)
        {
            using (var server = new WlcServer(args.Length > 0 ? int.Parse(args[0]) : 2323))
            {
                if (args.Length > 1) server.Username = args[1];
                if (args.Length > 2) server.Password = args[2];
                Console.WriteLine("WLAN controller stand-in on 127.0.0.1:" + server.Port);
                string line;
                while ((line = Console.ReadLine()) != null && line != "quit")
                {
                    string[] t = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    if (t.Length == 5 && t[0] == "ap")
                        server.AddAp(t[1], t[2], t[3], t[4]);
                    else if (t.Length == 5 && t[0] == "associate")
                        Console.WriteLine(server.Associate(t[1], t[2], int.Parse(t[3]), int.Parse(t[4])) != null ? "associated" : "no radio or WLAN up");
                    else
                        Console.WriteLine("usage: ap NAME MODEL MAC IP | associate MAC IP RSSI SNR | quit");
                }
            }
            return 0;
        }
    }
}
