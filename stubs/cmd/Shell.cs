// Stand-in for the Windows command shell (cmd.exe) that CADBInterface (DevelopmentLibraryServices) starts hidden and types
// into, with a winrs remote session to the phone PC and adb on that PC. Found on the PATH (Mono has no
// system directory, so the code's Path.Combine(Environment.SystemDirectory, "cmd.exe") is a bare
// "cmd.exe"). It reads the typed lines and answers from its own state:
//   winrm set winrm/config/client @{TrustedHosts="<host>"}  keeps the trusted host
//   winrs -r:http://<host>:5985 -u:<user> -p:<password> "cmd"  opens a remote shell when <host> is
//     trusted and is this machine (the phone PC stands here); lines then go to the remote shell
//   taskkill /IM <name> /F  finds no such process (each shell's winrs session is its own state)
//   adb ... (remote shell only; the phone PC has adb): shell am start, shell input, shell pm clear
//     and reboot, answered as adb does for them
//   exit; anything else is not recognized.
using System;
using System.Collections.Generic;
using System.Linq;

namespace WindowsShell
{
    public class Shell
    {
        readonly HashSet<string> trustedHosts = new HashSet<string>();
        string remoteUser;          // set while a winrs session is open

        public static void Main()
        {
            var shell = new Shell();
            string line;
            while (shell.Prompt() && (line = Console.ReadLine()) != null)
            {
                Console.WriteLine(line);
                if (!shell.Run(line.Trim()))
                    break;
            }
        }

        bool Prompt()
        {
            Console.Write(remoteUser != null ? "C:\\Users\\" + remoteUser + ">" : Environment.CurrentDirectory + ">");
            return true;
        }

        /// <summary>Runs one typed line; false when the shell exits.</summary>
        bool Run(string line)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                return true;
            string name = words[0].ToLowerInvariant();
            if (name == "exit")
            {
                if (remoteUser == null)
                    return false;
                remoteUser = null;
            }
            else if (remoteUser == null && name == "winrm" && line.Contains("TrustedHosts=\""))
            {
                int start = line.IndexOf("TrustedHosts=\"") + 14;
                string host = line.Substring(start, line.IndexOf('"', start) - start);
                trustedHosts.Add(host);
                Console.WriteLine("Client");
                Console.WriteLine("    TrustedHosts = " + host);
            }
            else if (remoteUser == null && name == "winrs")
                OpenSession(words);
            else if (remoteUser == null && name == "taskkill")
                Console.Error.WriteLine("ERROR: The process \"" + words.SkipWhile(w => w.ToUpperInvariant() != "/IM").Skip(1).FirstOrDefault() + "\" not found.");
            else if (remoteUser != null && name == "adb")
                Adb(words.Skip(1).ToArray());
            else
            {
                Console.Error.WriteLine("'" + words[0] + "' is not recognized as an internal or external command,");
                Console.Error.WriteLine("operable program or batch file.");
            }
            return true;
        }

        void OpenSession(string[] words)
        {
            string target = words.Where(w => w.StartsWith("-r:")).Select(w => w.Substring(3)).FirstOrDefault() ?? "";
            string user = words.Where(w => w.StartsWith("-u:")).Select(w => w.Substring(3)).FirstOrDefault();
            Uri uri;
            string host = Uri.TryCreate(target, UriKind.Absolute, out uri) ? uri.Host : target;
            if (!trustedHosts.Contains(host))
                Console.Error.WriteLine("Winrs error:The WinRM client cannot process the request. The destination computer (" + host + ") is not in the TrustedHosts list.");
            else if (host != "127.0.0.1" && host != "localhost")
                Console.Error.WriteLine("Winrs error:WinRM cannot complete the operation. Verify that the specified computer name is valid, that the computer is accessible over the network, and that a firewall exception for the WinRM service is enabled and allows access from this computer.");
            else
                remoteUser = user ?? Environment.UserName;
        }

        void Adb(string[] args)
        {
            if (args.Length == 1 && args[0] == "reboot")
                return;
            if (args.Length > 1 && args[0] == "shell")
                AdbShell(args.Skip(1).ToArray());
            else
                Console.Error.WriteLine("adb: unknown command " + (args.Length > 0 ? args[0] : ""));
        }

        void AdbShell(string[] args)
        {
            if (args[0] == "am" && args.Length > 1 && args[1] == "start")
            {
                string action = Option(args, "-a"), data = Option(args, "-d"), type = Option(args, "-t");
                // "am start -a ACTION URI": the data may follow the action without -d
                if (data == null && args[args.Length - 2] == action)
                    data = args[args.Length - 1];
                Console.WriteLine("Starting: Intent { act=" + action + (data != null ? " dat=" + data : "")
                    + (type != null ? " typ=" + type : "") + (args.Contains("-e") ? " (has extras)" : "") + " }");
            }
            else if (args[0] == "input" && args.Length > 2 && (args[1] == "keyevent" || args[1] == "tap"))
                return;
            else if (args[0] == "pm" && args.Length > 2 && args[1] == "clear")
                Console.WriteLine("Success");
            else
                Console.Error.WriteLine("/system/bin/sh: " + args[0] + ": inaccessible or not found");
        }

        static string Option(string[] args, string option)
        {
            int i = Array.IndexOf(args, option);
            return i >= 0 && i + 1 < args.Length ? args[i + 1] : null;
        }
    }
}
