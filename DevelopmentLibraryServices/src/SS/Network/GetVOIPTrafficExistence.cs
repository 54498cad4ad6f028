/*
 * Checks a saved packet capture for UDP traffic carried inside GTP that involves a configured peer
 * address and port, and turns the result into a pass or fail verdict. Query validates the
 * settings, opens the capture through PcapService and lets AnalyzePacketLog set one flag for
 * uplink and one for downlink. It then closes the file and hands the flags to
 * VerifyTrafficExistence, whose result is stored in Synced. Error reads that stored verdict, so it
 * only reflects the capture after a Query has completed. DestinationIP, DestinationPort, Direction
 * and Existence are all read again by the helpers during each Query.
 */
using System;
using System.ComponentModel;
using System.IO;
using SharpPcap;
using PacketDotNet;
using System.Net;
using DevelopmentLibraryServices.SS.Network.RTPUtil;
namespace DevelopmentLibraryServices.SS.Network
{
    /// <summary>
    /// Query step that scans a saved Ethernet capture for UDP inside GTP to or from DestinationIP
    /// on DestinationPort. It then checks whether traffic is present or absent for the chosen
    /// direction.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)] // Display this step to IntelliSense
    [Browsable(true)] // Display this Class on Library Browser.
    public class GetVOIPTrafficExistence : BaseQueryStep
    {
        /// <summary>
        /// Path of the capture file read by Query. It starts empty, which makes Query return
        /// DLS_ERROR until a path is set, and the setter stores any string it is given.
        /// </summary>
        private string m_FilePath;

        /// <summary>
        /// Besides being the address that packets are matched against, its address family decides
        /// whether AnalyzePacketLog looks at inner IPv4 or inner IPv6 packets.
        /// </summary>
        private string m_destinationIP     = "";

        /// <summary>
        /// A port can be a single value such as "10002" or an inclusive range such as
        /// "10000-10010". The ends of a range are compared as ushort.
        /// </summary>
        private string m_destinationPort   = "10002";

        /// <summary>
        /// Decides which flag or flags AnalyzePacketLog waits for before it stops early, and which
        /// flags VerifyTrafficExistence judges.
        /// </summary>
        TransferDirection m_direction      = TransferDirection.Uplink;

        /// <summary>
        /// Selecting NotExist inverts the meaning of the two flags in VerifyTrafficExistence.
        /// </summary>
        ExistenceType m_existence          = ExistenceType.Exist;

        /// <summary>
        /// Uplink is traffic sent to DestinationIP and DownLink is traffic coming from it.
        /// Bidirection requires both directions to be judged together.
        /// </summary>
        public enum TransferDirection
        { 
            Uplink,
            DownLink,
            Bidirection
        }
        /// <summary>
        /// Chooses whether the verdict passes on the presence or on the absence of the matched
        /// traffic.
        /// </summary>
        public enum ExistenceType
        {
            Exist,
            NotExist
        }

        /// <summary>
        /// Error is the inverse of the last verdict, so it reads true before any Query has run.
        /// </summary>
        public override bool Error
        {
            get
            {
                // Get the error state of the validation step
                return !Synced;
            }
        }

        /// <summary>
        /// Read once per Query. An empty string ends the query with DLS_ERROR before any file is
        /// opened.
        /// </summary>
        [Description("Full Path And Name For The Ethernet Packet Log File")]
        [Category("Conditions")]
        public string FilePath
        {
            get
            {
                return m_FilePath;
            }
            set
            {
                m_FilePath = value;
            }
        }

        /// <summary>
        /// Only this peer address is compared against packets. The device's own address is never
        /// checked, so any endpoint talking to this peer counts.
        /// </summary>
        [Category("Conditions"), Description("Other Party IP, Relative to DUT")]
        public string DestinationIP
        {
            get
            {
                return m_destinationIP;
            }
            set
            {

                // Invalid addresses are silently ignored and the previous value is kept. The same
                // applies to the port setter below.
                if (VoLTEUtility.Service.IsValideIP(value))
                {
                    m_destinationIP = value;
                }

            }

        }
        /// <summary>
        /// The stored text is split again for every candidate packet in AnalyzePacketLog, so a
        /// change takes effect on the next Query.
        /// </summary>
        [Description("Other Party Port, Relative to DUT"), Category("Conditions")]
        public string DestinationPort
        {
            get
            {
                return m_destinationPort;
            }
            set
            {

                if (VoLTEUtility.Service.VerifyPort(value))
                {
                    m_destinationPort = value;
                }
            }

        }

        /// <summary>
        /// Read both while scanning, to decide when to stop, and while judging the flags.
        /// </summary>
        [Category("Options")]
        public TransferDirection Direction
        {
            get
            {
                return m_direction;
            }
            set
            {
                m_direction = value;
            }
        }

        /// <summary>
        /// Read only by VerifyTrafficExistence. It has no effect on how the capture is scanned.
        /// </summary>
        [Category("Options")]
        public ExistenceType Existence
        {
            get
            {
                return m_existence;
            }
            set
            {
                m_existence = value;
            }
        }
        /// <summary>
        /// Defaults come from InitializeVars, so a new step targets port 10002, Uplink and Exist,
        /// with no IP address and no file path.
        /// </summary>
        public GetVOIPTrafficExistence()
        {
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_FilePath         = "";
            m_destinationIP    = "";
            m_destinationPort  = "10002";
            // Resetting Synced here also discards any verdict left over from an earlier Query.
            Synced                 = false;
            m_direction        = TransferDirection.Uplink;
            m_existence        = ExistenceType.Exist;
        }

        /// <summary>
        /// Returns DLS_ERROR for invalid settings or an empty path, and DLS_SUCCESS once a verdict
        /// has been stored. Failures raised while opening, reading or analysing the capture are
        /// thrown as a plain Exception instead of being returned.
        /// </summary>
        public override DLSResultEnum Query()
        {
            DLSResultEnum retCode = DLSResultEnum.DLS_ERROR;
            try
            {
                // These are checked again because the defaults (an empty IP) never passed the
                // setters. An invalid setting returns DLS_ERROR without changing the verdict.
                if (!VoLTEUtility.Service.VerifyPort(DestinationPort))
                {
                    DLSLogging.Trace("Destination Port Setting is Invalid");
                    return DLSResultEnum.DLS_ERROR;
                }
                if (!VoLTEUtility.Service.IsValideIP(DestinationIP))
                {
                    DLSLogging.Trace("Destination IP Setting is Invalid");
                    return DLSResultEnum.DLS_ERROR;
                }
                // The value is read once, so the path checked for emptiness is the same one that
                // is opened.
                string fileName = FilePath;
                // A null FilePath throws here and surfaces as the wrapped exception below.
                if (fileName.Equals(String.Empty))
                {
                    DLSLogging.Trace("Ethernet Packet Log does not Exist, Verification Failed");
                    return DLSResultEnum.DLS_ERROR;
                }
                // The device returned here is read packet by packet in AnalyzePacketLog and is
                // then handed back to StopReadingCaptureFile.
                ICaptureDevice device = PcapService.Service.StartToReadCaptureFile(fileName, null);
                bool uplinkTrafficeExists;
                bool downlinkTrafficeExists;
                AnalyzePacketLog(device, out uplinkTrafficeExists, out downlinkTrafficeExists);
                // If analysis throws, this is skipped and the capture file stays open.
                PcapService.Service.StopReadingCaptureFile(device, null);
                // DLS_SUCCESS means only that the query ran. The pass or fail result is held in
                // the verdict.
                Synced = VerifyTrafficExistence(uplinkTrafficeExists, downlinkTrafficeExists);
                retCode = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception er)
            {
                // The exception is rewrapped with only its message, so the original stack trace is
                // lost.
                string msg = "Error occurred during  GetVOIPTrafficExistence query : " + er.Message.ToString();
                throw new Exception(msg);

            }
            return retCode;
        }

        /// <summary>
        /// Both flags only ever change from false to true, so a single matching packet anywhere in
        /// the capture is enough to set one. Each packet passes through these stages: Ethernet
        /// frame, outer UDP, GTP, inner IP of the version matching DestinationIP, inner UDP, then
        /// the port test.
        /// </summary>
        private void AnalyzePacketLog(ICaptureDevice device, out bool uplinkTrafficeExists, out bool downlinkTrafficeExists)
        {
            // The address family of DestinationIP decides which inner IP version is examined. IPv4
            // packets are ignored when the target is IPv6, and IPv6 packets are ignored when it is
            // IPv4.
            bool IsIpv6   = VoLTEUtility.Service.IsIPv6Address(DestinationIP);
            // Both outputs are set before reading, so a capture with no packets, or with none that
            // match, reports no traffic in either direction.
            uplinkTrafficeExists   = false;
            downlinkTrafficeExists = false;
            RawCapture capture ;
            // The scan stops early once the flags needed for the chosen direction are set.
            // Otherwise it reads to the end of the file.
            while ((capture = device.GetNextPacket()) != null)
            {
               // This test runs after GetNextPacket has already returned the next capture, so the
               // packet read on the last pass is dropped unexamined. It cannot change the answer,
               // because the flag that is needed is already true.
               if (Direction == TransferDirection.Uplink)
               {
                   if (uplinkTrafficeExists)
                   {
                       break;
                   }
               }
               else if (Direction == TransferDirection.DownLink)
               {
                   if (downlinkTrafficeExists)
                   {
                       break;
                   }
               }
               else
               {
                   // Bidirection, and any value other than Uplink and DownLink, keeps scanning
                   // until both flags are true. A capture with traffic in only one direction is
                   // therefore read to the end.
                   if (uplinkTrafficeExists && downlinkTrafficeExists)
                   {
                       break;
                   }
               }
                // Only Ethernet frames are parsed, and other link types are skipped.
                if (capture.LinkLayerType == LinkLayers.Ethernet)
                {
                    // The frame is parsed from its raw bytes using its recorded link type. Extract
                    // then returns the first UDP layer it finds, which is the outer UDP that
                    // carries GTP, not the inner voice stream.
                    Packet packet  = Packet.ParsePacket(capture.LinkLayerType, capture.Data);
                    UdpPacket udp  = packet.Extract<UdpPacket>();
                    if (udp != null)
                    {
                        if ((udp.PayloadData != null))
                        {
                            // The outer UDP payload is handed to GTPPacket.parse. A null result
                            // skips the packet, so UDP that is not accepted as GTP never reaches
                            // the inner checks.
                            GTPPacket gtpPacket  = GTPPacket.parse(udp.PayloadData);
                            if (gtpPacket != null)
                            {
                                // Reads the top 4 bits of the GTP payload, which hold the inner IP
                                // version number.
                                int ipVer = (int)BigEndianBitsConverter.BigEndianBitsToUInt4(gtpPacket.Payload, 0);
                                if (IsIpv6)
                                {
                                    // A version mismatch skips the packet. For example, with an
                                    // IPv6 DestinationIP, an inner packet whose first nibble reads
                                    // 4 is ignored.
                                    if (ipVer == 6)
                                    { 
                                        // The inner IPv6 header is read starting at the first byte
                                        // of the GTP payload.
                                        IPv6Packet v6Packet = new IPv6Packet(new PacketDotNet.Utils.ByteArraySegment(gtpPacket.Payload));
                                        if (v6Packet != null)
                                        {
                                            // Uplink means the device sent to DestinationIP, so
                                            // the inner UDP destination port is matched. Downlink
                                            // matches the source port of packets from
                                            // DestinationIP.
                                            if (v6Packet.DestinationAddress.Equals(IPAddress.Parse(DestinationIP)))
                                            {//uplink
                                                // A null or non-UDP payload, such as TCP, fails the
                                                // type test and leaves the flag unchanged. The
                                                // source test is reached only when the destination
                                                // does not match, so a packet both to and from
                                                // DestinationIP counts only as uplink.
                                                Packet payload  = v6Packet.PayloadPacket;
                                                if (payload is UdpPacket)
                                                {
                                                    //uplink
                                                    ushort port = (payload as UdpPacket).DestinationPort;
                                                    // A range like "a-b" is inclusive on both ends. A
                                                    // value without a dash must match exactly.
                                                    string[] portlimt  = this.DestinationPort.Split('-');
                                                    if (portlimt.Length > 1)
                                                    {
                                                        // For example, DestinationPort "10000-10010" splits
                                                        // into "10000" and "10010", so port 10005 sets the
                                                        // flag while 10011 does not. Parts after a second
                                                        // dash are ignored. A part that ushort.Parse cannot
                                                        // read throws, and Query rewraps the exception.
                                                        if (ushort.Parse(portlimt[0]) <= port && port <= ushort.Parse(portlimt[1]))
                                                        {
                                                            uplinkTrafficeExists = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // With the default "10002", Split returns a single
                                                        // element, so only port 10002 matches.
                                                        if (ushort.Parse(portlimt[0]) == port)
                                                        {
                                                            uplinkTrafficeExists = true;
                                                        }
                                                    }
                                                }
                                            }
                                            else if (v6Packet.SourceAddress.Equals(IPAddress.Parse(DestinationIP)))
                                            {//downlink
                                                // Mirrors the uplink branch above, but sets the
                                                // downlink flag.
                                                Packet payload  = v6Packet.PayloadPacket;
                                                if (payload is UdpPacket)
                                                {
                                                    // The source port is used, not the destination port,
                                                    // because in this direction the peer at
                                                    // DestinationIP is the sender.
                                                    ushort port = (payload as UdpPacket).SourcePort;
                                                    string[] portlimt     = this.DestinationPort.Split('-');
                                                    if (portlimt.Length > 1)
                                                    {
                                                        if (ushort.Parse(portlimt[0]) <= port && port <= ushort.Parse(portlimt[1]))
                                                        {
                                                            downlinkTrafficeExists = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (ushort.Parse(portlimt[0]) == port)
                                                        {
                                                            downlinkTrafficeExists = true;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Used for every DestinationIP that IsIPv6Address does not
                                    // report as IPv6. It repeats the IPv6 logic with IPv4Packet.
                                    if (ipVer == 4)
                                    {
                                        // The whole GTP payload is wrapped, so the inner IPv4
                                        // header must begin at its first byte.
                                        IPv4Packet v4Packet = new IPv4Packet(new PacketDotNet.Utils.ByteArraySegment(gtpPacket.Payload));
                                        if (v4Packet != null)
                                        {
                                            // IPAddress.Parse runs again for every packet. Equals
                                            // compares the parsed address values, not their text
                                            // forms.
                                            if (v4Packet.DestinationAddress.Equals(IPAddress.Parse(DestinationIP)))
                                            {//uplink
                                                Packet payload = v4Packet.PayloadPacket;
                                                if (payload is UdpPacket)
                                                {
                                                    //uplink
                                                    ushort port = (payload as UdpPacket).DestinationPort;
                                                    string[] portlimt = this.DestinationPort.Split('-');
                                                    if (portlimt.Length > 1)
                                                    {
                                                        if (ushort.Parse(portlimt[0]) <= port && port <= ushort.Parse(portlimt[1]))
                                                        {
                                                            uplinkTrafficeExists = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (ushort.Parse(portlimt[0]) == port)
                                                        {
                                                            uplinkTrafficeExists = true;
                                                        }
                                                    }
                                                }
                                            }
                                            else if (v4Packet.SourceAddress.Equals(IPAddress.Parse(DestinationIP)))
                                            {//downlink
                                                Packet payload = v4Packet.PayloadPacket;
                                                if (payload is UdpPacket)
                                                {
                                                    // As in the IPv6 branch, downlink matches the
                                                    // sender's port, because the peer is the source
                                                    // here.
                                                    ushort port = (payload as UdpPacket).SourcePort;
                                                    string[] portlimt = this.DestinationPort.Split('-');
                                                    if (portlimt.Length > 1)
                                                    {
                                                        if (ushort.Parse(portlimt[0]) <= port && port <= ushort.Parse(portlimt[1]))
                                                        {
                                                            downlinkTrafficeExists = true;
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (ushort.Parse(portlimt[0]) == port)
                                                        {
                                                            downlinkTrafficeExists = true;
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
            }
        }

        /// <summary>
        /// Maps the two flags to a verdict. Exist needs the selected direction or directions
        /// present, and Bidirection needs both. NotExist needs them absent, and Bidirection needs
        /// both absent. Each outcome is logged.
        /// </summary>
        private bool VerifyTrafficExistence(bool uplinkTrafficeExists, bool downlinkTrafficeExists)
        {
            // Each branch either logs success and falls through to the final return true, or logs
            // the failure and returns false at once.
            if (Existence == ExistenceType.Exist)
            {
                if (Direction == TransferDirection.Uplink)
                {
                    if (uplinkTrafficeExists)
                    {
                        DLSLogging.Trace("Successfully Verified, Specified VOIP Traffic Exist");
                    }
                    else
                    {
                        DLSLogging.Trace("Specified VOIP Traffic does not Exist, Verification Failed");
                        return false;
                    }
                }
                else if (Direction == TransferDirection.DownLink)
                {
                    if (downlinkTrafficeExists)
                    {
                        DLSLogging.Trace("Successfully Verified, Specified VOIP Traffic Exist");
                    }
                    else
                    {
                        DLSLogging.Trace("Specified VOIP Traffic does not Exist, Verification Failed");
                        return false;
                    }
                }
                else if (Direction == TransferDirection.Bidirection)
                {
                    if (uplinkTrafficeExists && downlinkTrafficeExists)
                    {
                        DLSLogging.Trace("Successfully Verified, Specified VOIP Traffic Exist");
                    }
                    else
                    {
                        // On failure, the log names the missing direction. If both are missing,
                        // the log says so.
                        if (uplinkTrafficeExists == false && downlinkTrafficeExists == false)
                        {
                            DLSLogging.Trace("Specified Bidirection VOIP Traffic does not Exist, Verification Failed");
                        }
                        else if (uplinkTrafficeExists == false)
                        {
                            DLSLogging.Trace("Specified Uplink VOIP Traffic does not Exist, Verification Failed");
                        }
                        else if (downlinkTrafficeExists == false)
                        {
                            DLSLogging.Trace("Specified Downlink VOIP Traffic does not Exist, Verification Failed");
                        }
                        return false;
                    }
                }
            }
            else
            {
                // These are the same direction cases with the tests inverted. For example, under
                // Bidirection, uplink true and downlink false fails and logs the uplink message.
                if (Direction == TransferDirection.Uplink)
                {
                    if (uplinkTrafficeExists == false)
                    {
                        DLSLogging.Trace("Successfully Verified, Specified VOIP Traffic does not Exist");
                    }
                    else
                    {
                        DLSLogging.Trace("Specified VOIP Traffic Exist, Verification Failed");
                        return false;
                    }
                }
                else if (Direction == TransferDirection.DownLink)
                {
                    if (downlinkTrafficeExists == false)
                    {
                        DLSLogging.Trace("Successfully Verified, Specified VOIP Traffic does not Exist");
                    }
                    else
                    {
                        DLSLogging.Trace("Specified VOIP Traffic Exist, Verification Failed");
                        return false;
                    }
                }
                else if (Direction == TransferDirection.Bidirection)
                {
                    if (uplinkTrafficeExists == false && downlinkTrafficeExists == false)
                    {
                        DLSLogging.Trace("Successfully Verified, Specified VOIP Traffic does not Exist");
                    }
                    else
                    {
                        if (uplinkTrafficeExists == true && downlinkTrafficeExists == true)
                        {
                            DLSLogging.Trace("Specified Bidirection VOIP Traffic Exist, Verification Failed");
                        }
                        else if (uplinkTrafficeExists == true)
                        {
                            DLSLogging.Trace("Specified Uplink VOIP Traffic Exist, Verification Failed");
                        }
                        else if (downlinkTrafficeExists == true)
                        {
                            DLSLogging.Trace("Specified Downlink VOIP Traffic Exist, Verification Failed");
                        }
                        return false;
                    }
                }
            }

            // Reached after a logged success, or when Direction matches none of the three cases.
            return true;
        }
    }
}
