/*
 * Reads the newest Ethernet capture file in the test case's result folder, turns each raw frame
 * into a packet record of type T, keeps those that match the reference IP and port, and then
 * checks the uplink and downlink records against the expected result. Both Query overloads set the
 * shared packetLog and then run DoQuery, which validates the settings, finds the file, fills the
 * log through AnalyzePacketLog and AnalyzePacket, and judges it through VerifyPackets and
 * VerifyPacket. Subclasses change the filtering and checks by overriding those virtual methods.
 * QuerySIPPacketPing strips GTP encapsulation and checks ping counts and timing.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using DLTestCase;
using DevelopmentLibraryServices;
using DLTestCaseSteps.Util;
using SharpPcap;
using SharpPcap.LibPcap;
using PacketDotNet;
using DLTestCaseSteps.TansportLayer;
using System.Net;
using System.IO;
using DLTestCaseSteps.DTO;
using PcapService = DevelopmentLibraryServices.SS.Network.RTPUtil.PcapService;
using VoLTEUtility = DevelopmentLibraryServices.SS.Network.RTPUtil.VoLTEUtility;
using static DevelopmentLibraryServices.SS.Network.RTPUtil.CaptureDeviceExtensions;

namespace DLTestCaseSteps.QuerySteps
{
    /// <summary>
    /// Generic query step. T needs a parameterless constructor because new instances are created
    /// for each parsed frame and for reading PacketInfoName.
    /// </summary>
    public class QueryPacketLog<T> : CQuery where T:class,IPacketInfo,new()
    {
        /// <summary>
        /// Tells which side of the traffic ReferenceIP belongs to. This drives the uplink/downlink
        /// decision in AnalyzePacket.
        /// </summary>
        public enum ReferenceDeviceType
        {
            DUT,
            Other,
        }


        /// <summary>
        /// Bidirectional checks both lists, and both must pass.
        /// </summary>
        public enum TransferDirectionType
        {
            Uplink,
            DownLink,
            Bidirectional
        }


        /// <summary>
        /// Exists requires every record to pass VerifyPacket. NotExists requires that none does.
        /// </summary>
        public enum VerifyExistsType
        {
            Exists,
            NotExists,
        }

        /// <summary>
        /// Together with resultFileName, this locates the capture under the test case's result
        /// folder.
        /// </summary>
        private string resultDirectoryName = "EthernetPacketLog";
        private string resultFileName = "EthernetPacket";

        /// <summary>
        /// Assigned by Query before DoQuery runs. AnalyzePacketLog appends to it and VerifyPackets
        /// reads its uplink and downlink lists.
        /// </summary>
        protected PacketLog<T> packetLog = null;

        private string referenceIP = "";
        [Category("Conditions"), Description("IP Address used to filter packets (source or destination).")]
        public string ReferenceIP
        {
            get { return referenceIP; }
            set
            {
                // An invalid address is ignored without notice and the previous value stays. An
                // empty string clears the IP filter.
                if (value.Length == 0 || VoLTEUtility.Service.IsValideIP(value))
                {
                    referenceIP = value;
                }
            }
        }


        private string referencePort = "";
        [Category("Conditions"), Description("Port number used to filter packets (optional), either single value or range (eg, 1000-1002). Ignored if blank.\nIf encapsulated (ESP), then filter on the inner port.")]
        public string ReferencePort
        {
            get { return referencePort; }
            set
            {
                // Like ReferenceIP, an invalid port or range is ignored and the previous value
                // stays. An empty string disables port filtering.
                if (value.Length == 0 || VoLTEUtility.Service.VerifyPort(value))
                {
                    referencePort = value;
                }
            }
        }


        /// <summary>
        /// With DUT, a packet sent from ReferenceIP counts as uplink. With Other, a packet sent to
        /// ReferenceIP counts as uplink.
        /// </summary>
        private ReferenceDeviceType referenceDevice = ReferenceDeviceType.DUT;
        [Category("Conditions"), Description("Device of the Reference IP. Used to determine packet uplink/downlink direction.")]
        public ReferenceDeviceType ReferenceDevice
        {
            get { return referenceDevice; }
            set
            {
                referenceDevice = value;
            }
        }


        /// <summary>
        /// Picks which of the log's lists VerifyPackets examines.
        /// </summary>
        private TransferDirectionType direction = TransferDirectionType.Uplink;
        [Category("Options"), Description("Direction of data transfer packets to examine.")]
        public virtual TransferDirectionType Direction
        {
            get { return direction; }
            set
            {
                direction = value;
            }
        }


        private VerifyExistsType verifyExists = VerifyExistsType.Exists;
        [Category("Options"), Description("Verify that packets exist/don't exist with the expected results.")]
        public virtual VerifyExistsType VerifyExists
        {
            get { return verifyExists; }
            set
            {
                verifyExists = value;
            }
        }

        private bool saveLogFile = false;
        [Category("Options"), Description("Save the packet info to a debug log file, if set true.")]
        public virtual bool SaveLogFile
        {
            get { return saveLogFile; }
            set { saveLogFile = value; }
        }


        /// <summary>
        /// Holds the outcome of the last DoQuery: true on any failure, false only when verification
        /// passed.
        /// </summary>
        protected bool error = false;
        [XmlIgnore(), Browsable(false)]
        public override bool Error
        {
            get { return error; }
        }

        /// <summary>
        /// Starts true. Nothing in this class changes it apart from the setter.
        /// </summary>
        protected bool done = true;
        [XmlIgnore(), Browsable(false)]
        public override bool Done
        {
            get { return done; }
            set { done = value; }
        }

        public override DLSResultEnum Query()
        {
            // Each call starts a new, empty log in the result folder, so packets from earlier
            // queries are not carried over.
            packetLog = new PacketLog<T>(this.TCRef.ResultFolder, null);
            return DoQuery();
        }


        public virtual DLSResultEnum Query(PacketLog<T> log)
        {
            // Uses the caller's log, so any records it already holds are verified together with
            // the new ones.
            packetLog = log; 
            return DoQuery();
        }


        /// <summary>
        /// Runs validation, loading and verification in order. Any setup failure sets error, posts
        /// an ERROR message and returns Fail before the capture is opened.
        /// </summary>
        private DLSResultEnum DoQuery()
        {
            // The settings are checked again here even though the setters filter input, so a bad
            // value found at run time fails the step at once rather than during parsing.
            if (referencePort.Length != 0 && !VoLTEUtility.Service.VerifyPort(ReferencePort))
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Destination Port Setting is Invalid");
                return DLSResultEnum.Fail;
            }
            if (ReferenceIP.Length != 0 && !VoLTEUtility.Service.IsValideIP(ReferenceIP))
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Destination IP Setting is Invalid");
                return DLSResultEnum.Fail;
            }

            string resultDir = Path.Combine(TCRef.ResultFolder, this.resultDirectoryName);
            // A null or empty result means no matching capture exists in the directory.
            string filename = VoLTEUtility.Service.FindLatestEthernetPacketLog(resultDir, this.resultFileName);
            if (string.IsNullOrEmpty(filename))
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Ethernet Packet Log does not Exist, Verification Failed");
                return DLSResultEnum.Fail;
            }
            // AnalyzePacketLog posts read errors but does not rethrow them. The records added
            // before a failure are still verified, and an empty list fails in the base
            // VerifyPackets.
            AnalyzePacketLog(filename);
            if (VerifyPackets())
            {
                error = false;
                return DLSResultEnum.Pass;
            }
            error = true;
            return DLSResultEnum.Fail;
        }


        /// <summary>
        /// Reads the capture frame by frame until GetNextPacket returns null, and adds every
        /// non-null record from AnalyzePacket to packetLog. Any exception ends the loop and is
        /// reported as an ERROR message instead of being thrown.
        /// </summary>
        protected virtual void AnalyzePacketLog(string filename)
        {
            ICaptureDevice capDev = null;

            try
            {
                capDev = PcapService.Service.StartToReadCaptureFile(filename);

                RawCapture rawPacket;
                while (null != (rawPacket = capDev.GetNextPacket()))
                {
                    T packet = AnalyzePacket(rawPacket);
                    if (packet != null)
                        this.packetLog.Add(packet);
                }

                if (SaveLogFile)
                {
                    packetLog.Save();
                }
            }
            catch (Exception ex)
            {
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Error Loading Ethernet Packet Log, Verification Failed. " + ex.Message);
            }
            finally
            {
                // Runs whether or not reading failed, so the capture file is always released once
                // it has been opened.
                if (null != capDev)
                    PcapService.Service.StopReadingCaptureFile(capDev);
            }
        }


        /// <summary>
        /// Returns a record for a frame that passes the filters, or null to drop it. A non-null
        /// parent means the frame is an inner, decapsulated copy. Its direction is then taken from
        /// the parent and the ReferenceIP filter is skipped.
        /// </summary>
        protected virtual T AnalyzePacket(
            RawCapture rawPacket,
            T parent = default(T))
        {
            // IPAddress.None acts as the "no IP filter" marker. The reference comparison below
            // holds only while this exact instance was never replaced by a parsed address.
            IPAddress referenceIP = System.Net.IPAddress.None;
            if (ReferenceIP.Length > 0)
            {
                // Parse throws on a malformed string. AnalyzePacketLog catches that, which ends
                // reading of the file.
                referenceIP = IPAddress.Parse(ReferenceIP);
            }

            T info = new T();
            info.TimeStamp = rawPacket.Timeval.Date;

            // Only Ethernet and Linux cooked (SLL) frames are parsed. Frames with any other link
            // type are dropped.
            if (rawPacket.LinkLayerType == PacketDotNet.LinkLayers.Ethernet
                || rawPacket.LinkLayerType == PacketDotNet.LinkLayers.LinuxSll)
            {
                Packet fullPkt = Packet.ParsePacket(rawPacket.LinkLayerType, rawPacket.Data);
                // On SLL captures, frames that the capturing host sent itself are dropped.
                if ((rawPacket.LinkLayerType == PacketDotNet.LinkLayers.LinuxSll
                     && ((LinuxSllPacket)fullPkt).Type == LinuxSllType.PacketSentByUs))
                {
                    return default(T);
                }

                IPPacket ip = fullPkt.Extract<IPPacket>();

                // Accepts the frame when it is an inner frame, when there is no IP filter, or when
                // ReferenceIP is either the source or the destination address.
                if (null != ip
                    && (parent != null || referenceIP == System.Net.IPAddress.None || ip.DestinationAddress.Equals(referenceIP) || ip.SourceAddress.Equals(referenceIP)))
                {
                    if (parent != null)
                        info.IsUplink = parent.IsUplink;
                    else if (ReferenceDevice == ReferenceDeviceType.DUT)
                        info.IsUplink = ip.SourceAddress.Equals(referenceIP);
                    else
                        info.IsUplink = ip.DestinationAddress.Equals(referenceIP);

                    // Only EthernetInfo-typed records store the addresses. Other T types get the
                    // direction and timestamp only.
                    if (info is EthernetInfo)
                    {
                        (info as EthernetInfo).SourceIPAddress = ip.SourceAddress.ToString();
                        (info as EthernetInfo).DestinationIPAddress = ip.DestinationAddress.ToString();
                    }

                    if (ip.PayloadPacket != null)
                    {
                        // Stays 0 for transports other than UDP or TCP. Under a ReferencePort
                        // filter, such frames then match only a value or range that includes 0.
                        ushort port = 0;

                        Packet payload = ip.PayloadPacket;
                        // Drops transport segments that carry no inner packet and no data, such as
                        // bare TCP acknowledgements.
                        if (payload.PayloadPacket == null
                            && (payload.PayloadData == null || payload.PayloadData.Length == 0))
                        {
                            return default(T);
                        }

                        if (payload is UdpPacket)
                        {
                            UdpPacket udp = payload as UdpPacket;

                            // The ternaries always pick the port on the reference device's side.
                            // For DUT, uplink uses the source port and downlink the destination
                            // port. Other reverses this, because its uplink is toward ReferenceIP.
                            if (ReferenceDevice == ReferenceDeviceType.DUT)
                                port = info.IsUplink ? udp.SourcePort : udp.DestinationPort;
                            else
                                port = info.IsUplink ? udp.DestinationPort : udp.SourcePort;

                            if (info is EthernetInfo)
                            {
                                (info as EthernetInfo).SourcePort = udp.SourcePort;
                                (info as EthernetInfo).DestinationPort = udp.DestinationPort;
                            }
                        }
                        else if (payload is TcpPacket)
                        {
                            TcpPacket tcp = payload as TcpPacket;

                            // Same selection as the UDP branch, so TCP and UDP are filtered alike.
                            if (ReferenceDevice == ReferenceDeviceType.DUT)
                                port = info.IsUplink ? tcp.SourcePort : tcp.DestinationPort;
                            else
                                port = info.IsUplink ? tcp.DestinationPort : tcp.SourcePort;

                            if (info is EthernetInfo)
                            {
                                (info as EthernetInfo).SourcePort = tcp.SourcePort;
                                (info as EthernetInfo).DestinationPort = tcp.DestinationPort;
                            }
                        }

                        // The port filter applies to top-level frames and to children of ESPInfo
                        // parents. Any other inner frame passes without a port check. Example:
                        // "1000-1002" accepts 1000, 1001 or 1002, and "5060" accepts 5060 only.
                        if (ReferencePort.Length > 0 && (parent == null || parent is ESPInfo))
                        {
                            // Only the first two parts of a split are used. A part that is not a
                            // valid ushort throws and stops reading of the file.
                            string[] ports = ReferencePort.Split('-');
                            if (ports.Length > 1)
                            {
                                if (ushort.Parse(ports[0]) <= port && port <= ushort.Parse(ports[1]))
                                {
                                    return info;
                                }
                            }
                            else if (ushort.Parse(ports[0]) == port)
                            {
                                return info;
                            }
                        }
                        else
                        {
                            return info;
                        }
                    }
                    else if (ip.PayloadData != null
                             && ip.PayloadData.Length > 0)
                    {
                        // An IP payload that was not parsed into a packet is accepted only at top
                        // level. Inner frames of that kind are dropped.
                        if (parent == null)
                        {
                            return info;
                        }
                    }
                }
            }

            // With T constrained to a class, default(T) is null, which marks the frame as dropped.
            return default(T);
        }


        /// <summary>
        /// Dispatches on Direction, posts one RESULT message that names the direction checked, and
        /// returns the combined verdict. A null packetLog returns false without any message. The
        /// new T is created only to read PacketInfoName.
        /// </summary>
        protected virtual bool VerifyPackets()
        {
            T packetType = new T();

            if (null != packetLog)
            {
                if (Direction.Equals(TransferDirectionType.Uplink))
                {
                    if (VerifyPackets(packetLog.UplinkPacketList, Direction))
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.RESULT,
                                                    "Successfully Verified, the " + packetType.PacketInfoName + " Info (Uplink) is as Expected");
                    }
                    else
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.RESULT,
                                                    "The " + packetType.PacketInfoName + " Info (Uplink) is not as Expected, Verification Failed");
                        return false;
                    }
                }
                else if (Direction.Equals(TransferDirectionType.DownLink))
                {
                    if (VerifyPackets(packetLog.DownlinkPacketList, Direction))
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.RESULT,
                                                    "Successfully Verified, the " + packetType.PacketInfoName + " Info (Downlink) is as Expected");
                    }
                    else
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.RESULT,
                                                    "The " + packetType.PacketInfoName + " Info (Downlink) is not as Expected, Verification Failed");
                        return false;
                    }
                }
                else if (Direction.Equals(TransferDirectionType.Bidirectional))
                {
                    // Both lists are checked before the result is tested, so each list posts its
                    // own messages even when the other one fails.
                    bool upOK = VerifyPackets(packetLog.UplinkPacketList, TransferDirectionType.Uplink);
                    bool downOK = VerifyPackets(packetLog.DownlinkPacketList, TransferDirectionType.DownLink);
                    if (upOK && downOK)
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.RESULT,
                                                    "Successfully Verified, the " + packetType.PacketInfoName + " Info (Bidirectional) is as Expected");
                    }
                    else
                    {
                        // The message names the direction that failed, or reports both when
                        // neither passed.
                        if (!upOK && !downOK)
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.RESULT,
                                                        "The " + packetType.PacketInfoName + " Info (Bidirectional) is not as Expected, Verification Failed");
                        }
                        else
                        {
                            if (upOK)
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.RESULT,
                                                            "The " + packetType.PacketInfoName + " Info (Downlink) is not as Expected, Verification Failed");
                            }
                            else if (downOK)
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.RESULT,
                                                            "The " + packetType.PacketInfoName + " Info (Uplink) is not as Expected, Verification Failed");
                            }
                        }
                        return false;
                    }
                }
                return true;
            }

            return false;
        }


        /// <summary>
        /// An empty list always fails and posts a message, whatever VerifyExists says. Otherwise
        /// the first record that contradicts VerifyExists ends the loop with false. With the base
        /// VerifyPacket, Exists passes on any record and NotExists fails on any record.
        /// </summary>
        protected virtual bool VerifyPackets(List<T> packets, TransferDirectionType direction)
        {
            if (packets.Count > 0)
            {
                foreach (T packet in packets)
                {
                    bool match = VerifyPacket(packet, direction);
                    if (verifyExists == VerifyExistsType.Exists)
                    {
                        if (!match)
                            return false;
                    }
                    else
                    {
                        if (match)
                            return false;
                    }
                }
                return true;
            }
            else
            {
                T packetType = new T();
                TCRef.PostMessage(BaseTestCase.eEvents.RESULT,
                    "No matching " + direction + " " + packetType.PacketInfoName + " packets found");
                return false;
            }
        }


        /// <summary>
        /// Per-record check that subclasses can override. The base version accepts every record.
        /// </summary>
        protected virtual bool VerifyPacket(T packet, TransferDirectionType direction)
        {
            return true;
        }


        /// <summary>
        /// Passing no IP header replaces everything after the link-layer header with the payload.
        /// </summary>
        internal RawCapture ModifyPayload(RawCapture rawCapture, int payloadType, byte[] payload)
        {
            return ModifyPayload(rawCapture, null, payloadType, payload);
        }
        /// <summary>
        /// Builds a new frame from the original link-layer header, plus the IP header when ip is
        /// given, followed by payload. It keeps the original timestamp and rewrites the protocol
        /// type field to match payloadType. Example: an Ethernet frame (14-byte header) with a
        /// 40-byte payload gives a 54-byte frame. Link types other than Ethernet and SLL throw.
        /// </summary>
        internal RawCapture ModifyPayload(RawCapture rawCapture, IPPacket ip, int payloadType, byte[] payload)
        {
            int headerSize = 0;
            if (rawCapture.LinkLayerType == PacketDotNet.LinkLayers.Ethernet) headerSize = EthernetFields.HeaderLength;
            else if (rawCapture.LinkLayerType == PacketDotNet.LinkLayers.LinuxSll) headerSize = LinuxSllFields.SLLHeaderLength;
            else throw new Exception("ReplacePayload: Unexpected LinkLayerType=" + rawCapture.LinkLayerType);

            if (ip != null)
            {
                headerSize += ip.HeaderLength;
            }

            byte[] newBytes = new byte[headerSize + payload.Length];
            Array.Copy(rawCapture.Data, newBytes, headerSize);
            Array.Copy(payload, 0, newBytes, headerSize, payload.Length);

            // The type field must match the new payload so that PacketDotNet parses the rebuilt
            // frame as IPv4 or IPv6.
            if (rawCapture.LinkLayerType == PacketDotNet.LinkLayers.Ethernet) BigEndianBitsConverter.BigEndianCopyUInt16(newBytes, EthernetFields.TypePosition, LinkLayerPacketType(payloadType, payload));
            else if (rawCapture.LinkLayerType == PacketDotNet.LinkLayers.LinuxSll) BigEndianBitsConverter.BigEndianCopyUInt16(newBytes, LinuxSllFields.EthernetProtocolTypePosition, LinkLayerPacketType(payloadType, payload));

            return new RawCapture(rawCapture.LinkLayerType, rawCapture.Timeval, newBytes);
        }


        /// <summary>
        /// Maps an IP protocol number, truncated to one byte, to an EtherType. IPv6-family values
        /// map to IPv6 and ICMP/IPv4 map to IPv4. Any other value gives 0, which will not parse as
        /// IP.
        /// </summary>
        private ushort LinkLayerPacketType(int protocol, byte[] payload)
        {
            switch ((ProtocolType)(byte)protocol)
            {
                case ProtocolType.Icmp:
                case ProtocolType.IPv4:
                    return 0x0800; // Internet Protocol
                case ProtocolType.IPv6HopByHopOptions:
                case ProtocolType.IPv6:
                case ProtocolType.IPv6RoutingHeader:
                case ProtocolType.IPv6FragmentHeader:
                case ProtocolType.IcmpV6:
                case ProtocolType.IPv6NoNextHeader:
                case ProtocolType.IPv6DestinationOptions:
                    return 0x86DD; // Internet Protocol Version 6
                case ProtocolType.Raw:
                    // For Raw, the IP version is read from the high 4 bits of the first byte. For
                    // example, 0x45 gives 4 and 0x60 gives 6.
                    int version = BigEndianBitsConverter.BigEndianBitsToUInt4(payload, 0);
                    if (version == 6)
                        return 0x86DD; // Internet Protocol Version 6
                    else
                        return 0x0800; // Internet Protocol
                default:
                    return 0x0000;
            }
        }
    }


    /// <summary>
    /// Selects UDP packets that carry GTP encapsulation, decapsulates each one, and keeps it only
    /// when the inner packet has a source address and port and its UDP payload size is within
    /// range. It then checks the number of packets and the spacing between them.
    /// </summary>
    public class QuerySIPPacketPing : QueryPacketLog<EthernetInfo>
    {
        /// <summary>
        /// Only positive values enable the interval check. -1 or any value up to 0 disables it.
        /// </summary>
        private int interval = -1;
        [Category("Expected Results"), Description("Interval (msecs) between UDP Ping packets. Ignored if -1.")]
        public int Interval
        {
            get { return interval; }
            set
            {
                interval = value;
            }
        }


        /// <summary>
        /// Allowed deviation, in milliseconds, from Interval. A deviation equal to the tolerance
        /// still passes.
        /// </summary>
        private int tolerance = 0;
        [Category("Expected Results"), Description("Tolerance between Intervals (msecs)")]
        public int IntervalTolerance
        {
            get { return tolerance; }
            set
            {
                tolerance = value;
            }
        }

        /// <summary>
        /// Negative values disable this bound. It is compared against the inner (decapsulated) UDP
        /// payload length.
        /// </summary>
        private int minPayloadSize = -1;
        [Category("Options"), Description("Minimum size of ping packets to select. Ignored if -1.")]
        public virtual int MinPayloadSize
        {
            get { return minPayloadSize; }
            set
            {
                minPayloadSize = value;
            }
        }


        /// <summary>
        /// Negative values disable this bound, as with MinPayloadSize.
        /// </summary>
        private int maxPayloadSize = -1;
        [Category("Options"), Description("Maximum size of ping packets to select. Ignored if -1.")]
        public virtual int MaxPayloadSize
        {
            get { return maxPayloadSize; }
            set
            {
                maxPayloadSize = value;
            }
        }


        /// <summary>
        /// The base call first applies the IP and port filters to the outer frame. A frame that
        /// passes must be UDP carrying a GTP payload. The inner packet is then re-analysed with the
        /// outer record as parent, so it keeps the outer direction and skips the IP filter. Every
        /// non-GTP or incomplete frame returns null.
        /// </summary>
        protected override EthernetInfo AnalyzePacket(
            RawCapture rawPacket,
            EthernetInfo parent = default(EthernetInfo))
        {
            EthernetInfo ethernetInfo = base.AnalyzePacket(rawPacket, parent);

            if (ethernetInfo != null)
            {
                Packet fullPkt = Packet.ParsePacket(rawPacket.LinkLayerType, rawPacket.Data);

                UdpPacket udp = fullPkt.Extract<UdpPacket>();
                if (udp != null && udp.PayloadData != null)
                {
                    // Check for encapsulation
                    GTPPacket gtp = GTPPacket.parse(udp.PayloadData);
                    if (gtp != null)
                    {
                        // Strip off the GTP encapsulation and reparse
                        rawPacket = ModifyPayload(rawPacket, (int)gtp.MessageType, gtp.Payload);

                        // Parse inner dest/source IP and port
                        EthernetInfo innerPacket = base.AnalyzePacket(rawPacket, ethernetInfo);
                        if (null != innerPacket
                            && innerPacket.SourceIPAddress.Length > 0
                            && innerPacket.SourcePort != 0)
                        {
                            // Take updated Direction and IP Ports
                            ethernetInfo = innerPacket;

                            // The frame is parsed again because rawPacket now holds the rebuilt
                            // inner frame, and the size limits apply to the inner UDP payload.
                            fullPkt = Packet.ParsePacket(rawPacket.LinkLayerType, rawPacket.Data);
                            udp = fullPkt.Extract<UdpPacket>();
                            if (udp != null && udp.PayloadData != null)
                            {
                                // Example: with Min 20 and Max 100, an inner payload of 12 bytes
                                // is dropped and one of 64 bytes is kept.
                                if ((MinPayloadSize >= 0) && (udp.PayloadData.Length < MinPayloadSize))
                                    ethernetInfo = null;
                                if ((MaxPayloadSize >= 0) && (udp.PayloadData.Length > MaxPayloadSize))
                                    ethernetInfo = null;
                            }
                            else
                            {
                                ethernetInfo = null;
                            }
                        }
                        else
                        {
                            ethernetInfo = null;
                        }
                    }
                    else
                    {
                        ethernetInfo = null;
                    }
                }
                else
                {
                    ethernetInfo = null;
                }
            }
            return ethernetInfo;
        }


        /// <summary>
        /// Judges by packet count and timing only and never calls VerifyPacket. Under NotExists,
        /// only an empty list passes.
        /// </summary>
        protected override bool VerifyPackets(List<EthernetInfo> packetList, TransferDirectionType direction)
        {
            if (VerifyExists == VerifyExistsType.Exists)
            {
                switch (packetList.Count)
                {
                    case 0:
                        TCRef.PostMessage(BaseTestCase.eEvents.RESULT,
                            "No matching " + direction + " SIP ping packets found (not expected)");
                        return false;
                    // A single packet fails under Exists only when an interval is required.
                    case 1:
                        if (Interval > 0)
                            TCRef.PostMessage(BaseTestCase.eEvents.RESULT,
                                "Only 1 matching " + direction + " SIP ping packet found (not expected)");
                        else
                            TCRef.PostMessage(BaseTestCase.eEvents.RESULT,
                                direction + " SIP ping packets found (expected)");
                        // A single packet passes only when no interval check is requested, because
                        // an interval needs two timestamps.
                        return Interval <= 0;
                    default:
                        // Check interval if interval is specified
                        if (Interval > 0)
                        {
                            // Each gap between neighbouring packets, in list order, is checked
                            // against Interval. Example: Interval 1000, tolerance 50 and times 0,
                            // 1030, 2100 ms pass the first gap (off by 30) and fail the second
                            // (1070, off by 70). Milliseconds are truncated to whole numbers.
                            EthernetInfo prev = packetList[0];
                            DateTime previousTime = prev.TimeStamp;

                            foreach (EthernetInfo packet in packetList)
                            {
                                // This skips the first element by reference, so it serves only as
                                // the starting timestamp.
                                if (packet == prev)
                                    continue;

                                TimeSpan msecs = (packet.TimeStamp - previousTime);
                                if (Math.Abs((int)msecs.TotalMilliseconds - Interval) > IntervalTolerance)
                                {
                                    TCRef.PostMessage(BaseTestCase.eEvents.RESULT,
                                        "SIP ping packet interval " + (int)msecs.TotalMilliseconds + " msecs exceeds " + IntervalTolerance + " msecs (not expected)");
                                    return false;
                                }
                                previousTime = packet.TimeStamp;
                            }
                            TCRef.PostMessage(BaseTestCase.eEvents.RESULT,
                                "All SIP ping packet intervals are within " + IntervalTolerance + " msecs (expected)");
                        }
                        else
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.RESULT,
                                direction + " SIP ping packets found (expected)");
                        }
                        break;
                }
            }
            else
            {
                if (packetList.Count == 0)
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.RESULT,
                        "No matching " + direction + " SIP ping packets found (expected)");
                    return true;
                }
                else
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.RESULT,
                        direction + " SIP ping packets found (not expected)");
                    return false;
                }
            }
            return true;
        }
    }
}
