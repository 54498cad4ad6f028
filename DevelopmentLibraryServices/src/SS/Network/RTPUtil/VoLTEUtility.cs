/*
 * Static-style helpers for VoLTE and RTP settings: they check port and range strings, check IP
 * address text, and find the newest packet capture file in a results folder. Callers reach them
 * through Service, because the constructor is private.
 */
using System;
using System.Net;
using System.IO;
namespace DevelopmentLibraryServices.SS.Network.RTPUtil
{
    class VoLTEUtility
    {
        private VoLTEUtility() { }
        internal static VoLTEUtility Service { get { return SingletonProvider<VoLTEUtility>.Instance; } }

        /// <summary>
        /// Takes one port or a "start-end" range. For a range, both ends must fit in UInt16 and end
        /// must be above start: "5000-6000" passes, while "6000-5000" and "5000-5000" fail.
        /// </summary>
        internal bool VerifyPort(string portString)
        {
            string[] ports = portString.Split('-');
            if (ports.Length == 1)
            {
                UInt16 temp;
                if (UInt16.TryParse(ports[0], out temp))
                    return true;
                else
                    return false;
            }
            else
            {
                UInt16 startPort;
                UInt16 endPort;
                if (UInt16.TryParse(ports[0], out startPort) && UInt16.TryParse(ports[1], out endPort))
                {
                    if (endPort > startPort)
                        return true;
                    else
                        return false;
                }
                else
                    return false;
            }
        }

        internal bool IsValideIP(string ipString)
        {
            IPAddress ip;
            if (IPAddress.TryParse(ipString, out ip))
                return true;
            else
                return false;
        }

        internal bool IsIPv6Address(string ipString)
        {
            if (ipString.Contains(":"))
                return true;
            else
                return false;
        }

        /// <summary>
        /// Builds the expected name from the count of .pcap files. With three captures and prefix
        /// "cap", it looks for "cap2.pcap". It returns an empty string when the folder is missing,
        /// has no .pcap files, or lacks that exact file.
        /// </summary>
        internal string FindLatestEthernetPacketLog(string resultDirectoryPath, string resultFileNamePrefix)
        {
            if (!Directory.Exists(resultDirectoryPath))
                return "";
            string[] files = Directory.GetFiles(resultDirectoryPath, "*.pcap", SearchOption.TopDirectoryOnly);
            if (files.Length == 0)
                return "";

            string resultFileName = resultFileNamePrefix + (files.Length - 1).ToString() + ".pcap";
            string resultFilePath = resultDirectoryPath + "\\" + resultFileName;
            if (!File.Exists(resultFilePath))
                return "";

            return resultFilePath;
        }
    }
}
