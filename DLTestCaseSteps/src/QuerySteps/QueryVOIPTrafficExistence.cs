/*
 * Checks a saved Ethernet capture for voice traffic carried inside GTP to or from one peer address
 * and port. Query first rejects bad port or IP settings, then finds the newest capture log under
 * the result folder and opens it. AnalyzePacketLog reads packets in order and sets an uplink flag
 * and a downlink flag. The device is then stopped, and VerifyTrafficExistence compares the two
 * flags with Direction and Existence to give Pass or Fail. The error field records the outcome of
 * the latest Query and is exposed through Error.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using DLTestCase;
using DevelopmentLibraryServices;
using SharpPcap;
using DLTestCaseSteps.Util;
using PacketDotNet;
using System.Net;
using DLTestCaseSteps.TansportLayer;
using PcapService = DevelopmentLibraryServices.SS.Network.RTPUtil.PcapService;
using VoLTEUtility = DevelopmentLibraryServices.SS.Network.RTPUtil.VoLTEUtility;
using static DevelopmentLibraryServices.SS.Network.RTPUtil.CaptureDeviceExtensions;

namespace DLTestCaseSteps.QuerySteps
{
    /// <summary>
    /// Step of verifying whether specified VOIP traffic exist
    /// </summary>
    public class QueryVOIPTrafficExistence : CQuery
    {
        #region Inner Enum Type
        /// <summary>
        /// Transfer Direction Enum
        /// </summary>
        public enum TransferDirection
        {
            /// <summary>
            /// Uplink means packets sent to the peer, DownLink means packets sent from the peer,
            /// and Bidirection needs both.
            /// </summary>
            Uplink,
            DownLink,
            Bidirection 
        }

        /// <summary>
        /// Existence Type
        /// </summary>
        public enum ExistenceType
        {
            /// <summary>
            /// Exist expects the chosen traffic to be found; NotExist reverses every check, so the
            /// step passes only when the traffic is absent.
            /// </summary>
            Exist,
            NotExist
        }
        #endregion

        #region Fields
        /// <summary>
        /// Name of the folder under the test case's result folder that holds the capture logs
        /// searched by Query.
        /// </summary>
        private string resultDirectoryName = "EthernetPacketLog";
        /// <summary>
        /// Base name passed to the lookup that picks the newest capture log in that folder.
        /// </summary>
        private string resultFileName = "EthernetPacket";
        private string destinationIP = "fd00:0:20:1:0:4543:484f:1";
        /// <summary>
        /// The port is a string so it can be one port such as "7000" or an inclusive range such as
        /// "7000-7010"; the analysis splits it on '-'.
        /// </summary>
        private string destinationPort = "7000";
        private TransferDirection direction = TransferDirection.Uplink;
        private ExistenceType existence = ExistenceType.Exist;
        private bool error = false;
        /// <summary>
        /// Done starts true and nothing in this class changes it, so the query is seen as finished
        /// unless something outside sets it.
        /// </summary>
        private bool done = true;
        #endregion

        #region Properties
        /// <summary>
        /// The peer IP addrese, relative to DUT
        /// </summary>
        [Category("Conditions"), Description("Other Party IP, Relative to DUT")]
        public String DestinationIP
        {
            get { return destinationIP; }
            set
            {
                // An invalid address is ignored without notice and the old value stays, so the
                // property always holds a value that passed this check.
                if (VoLTEUtility.Service.IsValideIP(value))
                    destinationIP = value;
            }
        }

        /// <summary>
        /// The peer port, relative to DUT
        /// </summary>
        [Category("Conditions"), Description("Other Party Port, Relative to DUT")]
        public string DestinationPort
        {
            get { return destinationPort; }
            // As with the IP, a port string that fails the check is dropped and the previous one
            // is kept.
            set { if (VoLTEUtility.Service.VerifyPort(value)) destinationPort = value; }
        }

        /// <summary>
        /// Indicate the traffic transfer direction
        /// </summary>
        [Category("Options")]
        public TransferDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        /// <summary>
        /// The Existence setting
        /// </summary>
        [Category("Expected Results")]
        public ExistenceType Existence
        {
            get { return existence; }
            set { existence = value; }
        }

        /// <summary>
        /// Overwrite Query.Error
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public override bool Error
        {
            // True after a bad setting, a missing capture or a failed verification; reset to
            // false only when verification passes.
            get { return error; }
        }

        /// <summary>
        /// Overwrite CQuery.Done
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public override bool Done
        {
            get { return done; }
            set { done = value; }
        }
        #endregion

        #region methods
        /// <summary>
        /// Override Query.Query
        /// </summary>
        /// <returns>Pass means existence satisfy expectations, others Fail</returns>
        public override DLSResultEnum Query()
        {
            // The settings are checked again here, so a bad value stops the step before any file
            // is opened.
            if (!VoLTEUtility.Service.VerifyPort(DestinationPort))
            {
                error = true;
                ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.ERROR, "Destination Port Setting is Invalid");
                return DLSResultEnum.Fail;
            }
            if (!VoLTEUtility.Service.IsValideIP(DestinationIP))
            {
                error = true;
                ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.ERROR, "Destination IP Setting is Invalid");
                return DLSResultEnum.Fail;
            }
            // The log folder is built from the result folder and the fixed folder name with a
            // backslash, as a Windows path.
            string logDirectory = ((BaseTestCase)TCRef).ResultFolder + "\\" + resultDirectoryName;
            
            // The lookup returns an empty string when no matching log is found, which the next
            // check treats as a failure.
            string logFile = VoLTEUtility.Service.FindLatestEthernetPacketLog(logDirectory, resultFileName);
            if (logFile.Equals(String.Empty))
            {
                error = true;
                ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.ERROR, 
                    "Ethernet Packet Log does not Exist, Verification Failed");
                return DLSResultEnum.Fail;
            }
            
            // The capture file is opened as a device whose packets are read one at a time by
            // AnalyzePacketLog.
            ICaptureDevice device = PcapService.Service.StartToReadCaptureFile(logFile, null);

            bool uplinkTrafficeExists, downlinkTrafficeExists;
            // Both flags come back from the scan and are the only input the verification below
            // uses.
            AnalyzePacketLog(device, out uplinkTrafficeExists, out downlinkTrafficeExists);

            // The device is stopped before verifying, so the file is released whatever the result.
            PcapService.Service.StopReadingCaptureFile(device, null);

            // Error is set on every path and cleared only when verification passes.
            if (VerifyTrafficExistence(uplinkTrafficeExists, downlinkTrafficeExists))
            {
                error = false;
                return DLSResultEnum.Pass;
            }
            else
            {
                error = true;
                return DLSResultEnum.Fail;
            }
            
        }

        /// <summary>
        /// Analyze packet log
        /// </summary>
        /// <param name="device">dump log ICaptureDevice</param>
        /// <param name="uplinkTrafficeExists">true means uplink VOIP Traffice exists</param>
        /// <param name="downlinkTrafficeExists">true means downlink VOIP Traffice exists</param>
        private void AnalyzePacketLog(ICaptureDevice device, out bool uplinkTrafficeExists, out bool downlinkTrafficeExists)
        {
            // The peer address decides which inner IP version is looked at: an IPv6 peer means
            // only IPv6 packets inside GTP are checked, an IPv4 peer only IPv4.
            bool ipv6 = VoLTEUtility.Service.IsIPv6Address(DestinationIP);
            uplinkTrafficeExists = false;
            downlinkTrafficeExists = false;

            // Packets are read until the device returns null at the end of the file, or until the
            // check below sees that enough is known.
            for (RawCapture capture = device.GetNextPacket();
                capture != null;
                capture = device.GetNextPacket())
            {
                // The scan stops early when the chosen direction has been found, or when both have
                // been. With Direction Uplink the first matching uplink packet ends the loop; with
                // Bidirection it runs until both flags are true or the file ends.
                if ((Direction == TransferDirection.Uplink && uplinkTrafficeExists) ||
                    (Direction == TransferDirection.DownLink && downlinkTrafficeExists) ||
                    (uplinkTrafficeExists && downlinkTrafficeExists))
                { break; }

                // Only Ethernet frames are parsed; any other link layer is skipped.
                if (capture.LinkLayerType == LinkLayers.Ethernet)
                {
                    Packet packet = PacketDotNet.Packet.ParsePacket(capture.LinkLayerType, capture.Data);
                    // GTP is looked for only in the UDP payload of the outer packet; frames with
                    // no UDP layer or no payload are skipped.
                    UdpPacket udpPacket = packet.Extract<UdpPacket>();
                    if (udpPacket != null && udpPacket.PayloadData != null)
                    {
                        // The parse returns null for payloads it does not treat as GTP, and those
                        // packets are skipped.
                        GTPPacket gtpPacket = GTPPacket.parse(udpPacket.PayloadData);
                        if (gtpPacket != null)
                        {
                            // The top four bits of the first byte of the tunnelled payload are the
                            // IP version, so 6 or 4 selects the parser below.
                            int ipVersion = BigEndianBitsConverter.BigEndianBitsToUInt4(gtpPacket.Payload, 0);
                            if (ipv6)
                            {
                                if (ipVersion == 6)
                                {
                                    IPv6Packet ipv6Packet = null;
                                    try
                                    {
                                        // Parse errors are caught and leave the packet null, so a
                                        // broken inner packet is skipped instead of ending the
                                        // scan.
                                        ipv6Packet = new IPv6Packet(new PacketDotNet.Utils.ByteArraySegment(gtpPacket.Payload));
                                    }
                                    catch {}
                                    if (ipv6Packet != null)
                                    {
                                        // The destination address is compared first, so a packet
                                        // whose source and destination are both the peer counts
                                        // only as uplink.
                                        if (ipv6Packet.DestinationAddress.Equals(IPAddress.Parse(DestinationIP)))
                                        {
                                            Packet payloadPacket = ipv6Packet.PayloadPacket;
                                            if (payloadPacket is UdpPacket)
                                            {
                                                ushort packetDestinationPort = (payloadPacket as UdpPacket).DestinationPort;
                                                // Splitting "7000-7010" gives two parts and a range
                                                // test; splitting "7000" gives one part and an exact
                                                // match.
                                                string[] destPort = DestinationPort.Split('-');
                                                if (destPort.Length > 1)
                                                {
                                                    // Both range ends are inclusive. For example, with
                                                    // "7000-7010" a destination port of 7010 matches but
                                                    // 7011 does not.
                                                    if (ushort.Parse(destPort[0]) <= packetDestinationPort &&
                                                        packetDestinationPort <= ushort.Parse(destPort[1]))
                                                    {
                                                        // Once set, a flag stays true for the rest of the
                                                        // scan; continue moves on to the next packet.
                                                        uplinkTrafficeExists = true;
                                                        continue;
                                                    }
                                                }
                                                else if (ushort.Parse(destPort[0]) == packetDestinationPort)
                                                {
                                                    uplinkTrafficeExists = true;
                                                    continue;
                                                }
                                            }
                                            else if (payloadPacket is TcpPacket)
                                            {
                                                // In the IPv6 branch TCP is matched the same way as
                                                // UDP, using the destination port for uplink.
                                                ushort packetDestinationPort = (payloadPacket as TcpPacket).DestinationPort;
                                                string[] destPort = DestinationPort.Split('-');
                                                if (destPort.Length > 1)
                                                {
                                                    if (ushort.Parse(destPort[0]) <= packetDestinationPort &&
                                                        packetDestinationPort <= ushort.Parse(destPort[1]))
                                                    {
                                                        uplinkTrafficeExists = true;
                                                        continue;
                                                    }
                                                }
                                                else if (ushort.Parse(destPort[0]) == packetDestinationPort)
                                                {
                                                    uplinkTrafficeExists = true;
                                                    continue;
                                                }
                                            }
                                        }
                                        else if (ipv6Packet.SourceAddress.Equals(IPAddress.Parse(DestinationIP)))
                                        {
                                            Packet payloadPacket = ipv6Packet.PayloadPacket;
                                            if (payloadPacket is UdpPacket)
                                            {
                                                // The configured port range is applied to the source
                                                // port here. For example, with "7000" a packet from
                                                // the peer's port 7000 sets the downlink flag.
                                                ushort packetSourcePort = (payloadPacket as UdpPacket).SourcePort;
                                                string[] destPort = DestinationPort.Split('-');
                                                if (destPort.Length > 1)
                                                {
                                                    if (ushort.Parse(destPort[0]) <= packetSourcePort &&
                                                        packetSourcePort <= ushort.Parse(destPort[1]))
                                                    {
                                                        downlinkTrafficeExists = true;
                                                        continue;
                                                    }
                                                }
                                                else if (ushort.Parse(destPort[0]) == packetSourcePort)
                                                {
                                                    downlinkTrafficeExists = true;
                                                    continue;
                                                }
                                            }
                                            else if (payloadPacket is TcpPacket)
                                            {
                                                // TCP packets from the peer are also counted as
                                                // downlink in the IPv6 branch.
                                                ushort packetSourcePort = (payloadPacket as TcpPacket).SourcePort;
                                                string[] destPort = DestinationPort.Split('-');
                                                if (destPort.Length > 1)
                                                {
                                                    if (ushort.Parse(destPort[0]) <= packetSourcePort &&
                                                        packetSourcePort <= ushort.Parse(destPort[1]))
                                                    {
                                                        downlinkTrafficeExists = true;
                                                        continue;
                                                    }
                                                }
                                                else if (ushort.Parse(destPort[0]) == packetSourcePort)
                                                {
                                                    downlinkTrafficeExists = true;
                                                    continue;
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                            else //IPv4
                            {
                                // The IPv4 branch checks only UDP payloads; a TCP packet to or
                                // from an IPv4 peer leaves both flags unchanged.
                                if (ipVersion == 4)
                                {
                                    IPv4Packet ipv4Packet = null;
                                    try
                                    {
                                        ipv4Packet = new IPv4Packet(new PacketDotNet.Utils.ByteArraySegment(gtpPacket.Payload));
                                    }
                                    catch { }
                                    if (ipv4Packet != null)
                                    {
                                        // Same rule as for IPv6: a packet sent to the peer is
                                        // uplink and matched on its destination port.
                                        if (ipv4Packet.DestinationAddress.Equals(IPAddress.Parse(DestinationIP)))
                                        {
                                            Packet payloadPacket = ipv4Packet.PayloadPacket;
                                            if (payloadPacket is UdpPacket)
                                            {
                                                ushort packetDestinationPort = (payloadPacket as UdpPacket).DestinationPort;
                                                string[] destPort = DestinationPort.Split('-');
                                                if (destPort.Length > 1)
                                                {
                                                    // Inclusive range test on the destination port, as
                                                    // in the IPv6 branch.
                                                    if (ushort.Parse(destPort[0]) <= packetDestinationPort &&
                                                        packetDestinationPort <= ushort.Parse(destPort[1]))
                                                    {
                                                        uplinkTrafficeExists = true;
                                                        continue;
                                                    }
                                                }
                                                else if (ushort.Parse(destPort[0]) == packetDestinationPort)
                                                {
                                                    uplinkTrafficeExists = true;
                                                    continue;
                                                }
                                            }
                                        }
                                        else if (ipv4Packet.SourceAddress.Equals(IPAddress.Parse(DestinationIP)))
                                        {
                                            Packet payloadPacket = ipv4Packet.PayloadPacket;
                                            if (payloadPacket is UdpPacket)
                                            {
                                                ushort packetSourcePort = (payloadPacket as UdpPacket).SourcePort;
                                                string[] destPort = DestinationPort.Split('-');
                                                if (destPort.Length > 1)
                                                {
                                                    // Inclusive range test on the source port for IPv4
                                                    // downlink traffic.
                                                    if (ushort.Parse(destPort[0]) <= packetSourcePort &&
                                                        packetSourcePort <= ushort.Parse(destPort[1]))
                                                    {
                                                        downlinkTrafficeExists = true;
                                                        continue;
                                                    }
                                                }
                                                else if (ushort.Parse(destPort[0]) == packetSourcePort)
                                                {
                                                    downlinkTrafficeExists = true;
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Verify whether traffic exists
        /// </summary>
        /// <param name="uplinkTrafficeExists">true means uplink VOIP Traffice exists</param>
        /// <param name="downlinkTrafficeExists">true means downlink VOIP Traffice exists</param>
        /// <returns>true means pass</returns>
        private bool VerifyTrafficExistence(bool uplinkTrafficeExists, bool downlinkTrafficeExists)
        {
            // With Exist the checked flags must be true: Uplink needs the uplink flag, DownLink
            // the downlink flag, Bidirection both.
            if (Existence == ExistenceType.Exist)
            {
                if (Direction == TransferDirection.Uplink)
                {
                    if (uplinkTrafficeExists)
                    { ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Successfully Verified, Specified VOIP Traffic Exist"); }
                    else
                    {
                        ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.ERROR, "Specified VOIP Traffic does not Exist, Verification Failed");
                        return false;
                    }
                }
                else if (Direction == TransferDirection.DownLink)
                {
                    if (downlinkTrafficeExists)
                    { ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Successfully Verified, Specified VOIP Traffic Exist"); }
                    else
                    {
                        ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.ERROR, "Specified VOIP Traffic does not Exist, Verification Failed");
                        return false;
                    }
                }
                else if (Direction == TransferDirection.Bidirection)
                {
                    // For Bidirection with Exist, finding only uplink traffic fails with the
                    // downlink message, and finding neither direction fails with the bidirection
                    // message.
                    if (uplinkTrafficeExists && downlinkTrafficeExists)
                    { ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Successfully Verified, Specified VOIP Traffic Exist"); }
                    else
                    {
                        if (!uplinkTrafficeExists && !downlinkTrafficeExists)
                        {
                            ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.ERROR, "Specified Bidirection VOIP Traffic does not Exist, Verification Failed");
                        }
                        else if (!uplinkTrafficeExists)
                        {
                            ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.ERROR, "Specified Uplink VOIP Traffic does not Exist, Verification Failed");
                        }
                        else if (!downlinkTrafficeExists)
                        {
                            ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.ERROR, "Specified Downlink VOIP Traffic does not Exist, Verification Failed");
                        }
                        return false;
                    }
                }
            }
            else
            {
                // With NotExist the rule is reversed: the checked flags must be false, and for
                // Bidirection any traffic in either direction fails.
                if (Direction == TransferDirection.Uplink)
                {
                    if (!uplinkTrafficeExists)
                    { ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Successfully Verified, Specified VOIP Traffic does not Exist"); }
                    else
                    {
                        ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.ERROR, "Specified VOIP Traffic Exist, Verification Failed");
                        return false;
                    }
                }
                else if (Direction == TransferDirection.DownLink)
                {
                    if (!downlinkTrafficeExists)
                    { ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Successfully Verified, Specified VOIP Traffic does not Exist"); }
                    else
                    {
                        ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.ERROR, "Specified VOIP Traffic Exist, Verification Failed");
                        return false;
                    }
                }
                else if (Direction == TransferDirection.Bidirection)
                {
                    if (!uplinkTrafficeExists && !downlinkTrafficeExists)
                    { ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Successfully Verified, Specified VOIP Traffic does not Exist"); }
                    else
                    {
                        // The message names which direction was found. For example, finding only
                        // downlink traffic fails with the downlink message.
                        if (uplinkTrafficeExists && downlinkTrafficeExists)
                        {
                            ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.ERROR, "Specified Bidirection VOIP Traffic Exist, Verification Failed");
                        }
                        else if (uplinkTrafficeExists)
                        {
                            ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.ERROR, "Specified Uplink VOIP Traffic Exist, Verification Failed");
                        }
                        else if (downlinkTrafficeExists)
                        {
                            ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.ERROR, "Specified Downlink VOIP Traffic Exist, Verification Failed");
                        }
                        return false;
                    }
                }
            }
            // Reached only when no branch returned false, after the matching success message has
            // been posted.
            return true;
        }
        #endregion

    }
}
