/*
 * Reads the newest Ethernet capture from the test's result folder and walks each packet down
 * through an outer UDP datagram, a GTP tunnel, an inner IPv4 or IPv6 packet, inner UDP and RTP to
 * an AMR or AMR-WB frame. Frames whose inner destination is DestinationIP are stored as uplink and
 * those whose inner source is DestinationIP as downlink, both in a VoiceLog. Query resets the
 * per-run state, then calls AnalyzePacketLog, which feeds DecodeAMRPacket. It then saves the log
 * to a numbered file and calls VerifyVoiceCodec, which checks the stored frames against the
 * "Expected Results" properties. The run-start sets are filled while decoding and read while
 * verifying intervals, so gaps across dropped silent frames are not measured.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Net;
using System.Xml.Serialization;
using DevelopmentLibraryServices;
using DLTestCase;
using DLTestCaseSteps.DTO;
using DLTestCaseSteps.AudioCodec;
using DLTestCaseSteps.TansportLayer;
using DLTestCaseSteps.Util;
using PacketDotNet;
using SharpPcap;
using static DevelopmentLibraryServices.SS.Network.RTPUtil.VoLTEUtility;
using PcapService = DevelopmentLibraryServices.SS.Network.RTPUtil.PcapService;
using VoLTEUtility = DevelopmentLibraryServices.SS.Network.RTPUtil.VoLTEUtility;
using static DevelopmentLibraryServices.SS.Network.RTPUtil.CaptureDeviceExtensions;

namespace DLTestCaseSteps.QuerySteps
{

    /// <summary>
    /// Query step that reports Passed only when a capture file exists and the stored frames for the
    /// chosen direction meet every expected value that is not set to -1 or Ignore. Error reflects
    /// the most recent Query call.
    /// </summary>
    public class QueryVoiceCodecInfo : CQuery
    {
        /// <summary>
        /// NonSilent and Silent are the two classes DecodeAMRPacket gives a frame. AllPackets is
        /// never given to a frame and is only used as a filter value and an existence target.
        /// </summary>
        public enum AudioPacketType
        {
            NonSilent = 0,
            Silent,
            AllPackets
        }
        /// <summary>
        /// Selects which of the two VoiceLog lists VerifyVoiceCodec checks; Bidirection checks both
        /// and fails if either fails.
        /// </summary>
        public enum TransferDirection
        {
            Uplink = 0,
            DownLink,
            Bidirection
        }
        /// <summary>
        /// Chooses the frame-type limit and the bitrate table used in DecodeAMRPacket: AMR_WB
        /// treats FT 0-8 as speech and AMR treats FT 0-7 as speech.
        /// </summary>
        public enum CodecType
        {
            AMR = 0,
            AMR_WB
        }
        /// <summary>
        /// Ignore skips the presence check; Exist and NotExist test whether the stored list holds
        /// frames of the class named by PacketType.
        /// </summary>
        public enum ExistenceType
        {
            Ignore = 0,
            Exist,
            NotExist
        }
        /// <summary>
        /// Capture files are looked for in this subfolder of TCRef.ResultFolder, and resultFileName
        /// is passed to Service.FindLatestEthernetPacketLog to pick one.
        /// </summary>
        private string resultDirectoryName = "EthernetPacketLog";
        private string resultFileName = "EthernetPacket";

        /// <summary>
        /// The decoded VoiceLog is written into this subfolder of the result folder under this base
        /// name plus a number.
        /// </summary>
        private string VoiceLogDirectoryName = "VoiceLog";
        private string VoiceLogFileName = "VoicePacket";

        /// <summary>
        /// Replaced by a new VoiceLog on each Query that finds a capture, so the lists only ever
        /// hold frames from the current capture; it stays null if no capture is found.
        /// </summary>
        private VoiceLog voiceLog = null;

        // Indexes of stored speech frames that follow a silent frame which was not stored.
        private HashSet<int> uplinkRunStarts = new HashSet<int>();
        /// <summary>
        /// Read only by the interval check in VerifySingleDirectionVoiceCodec, which skips the gap
        /// that ends at any index in these sets.
        /// </summary>
        private HashSet<int> downlinkRunStarts = new HashSet<int>();
        /// <summary>
        /// Set when a silent frame in that direction is decoded but not stored, and cleared by the
        /// next stored frame in that direction, which records its own index as a run start. Example
        /// with PacketType NonSilent and frames N, S, N: the first N is stored at 0, the S sets the
        /// flag, and the second N gets index 1, which is added to the run-start set.
        /// </summary>
        private bool uplinkSilenceSeen = false;
        private bool downlinkSilenceSeen = false;

        /// <summary>
        /// Indexed by the AMR frame type: nine AMR-WB rates for FT 0-8 and eight AMR rates for FT
        /// 0-7. For example, AMR-WB FT 2 gives "AMR-WB 12.65 kbit/s" and AMR FT 7 gives "AMR 12.2
        /// kbit/s".
        /// </summary>
        private string[] codecWBMap = new string[] { "AMR-WB 6.60 kbit/s", "AMR-WB 8.85 kbit/s", "AMR-WB 12.65 kbit/s", "AMR-WB 14.25 kbit/s", "AMR-WB 15.85 kbit/s", "AMR-WB 18.25 kbit/s", "AMR-WB 19.85 kbit/s", "AMR-WB 23.05 kbit/s", "AMR-WB 23.85 kbit/s" };
        private string[] codecNBMap = new string[] { "AMR 4.75 kbit/s", "AMR 5.15 kbit/s", "AMR 5.90 kbit/s", "AMR 6.70 kbit/s", "AMR 7.40 kbit/s", "AMR 7.95 kbit/s", "AMR 10.2 kbit/s", "AMR 12.2 kbit/s" };

        /// <summary>
        /// Default other-party address. An inner packet is matched to this value with
        /// IPAddress.Parse, so it must be a literal address, not a host name.
        /// </summary>
        private string destinationIP = "fd00:0:20:1:0:4543:484f:1";
        [Description("Other Party IP, Relative to DUT")]
        [Category("Conditions")]
        public string DestinationIP
        {
            get { return destinationIP; }
            set
            {
                // A value that fails Service.IsValideIP is ignored and the previous address is
                // kept without any message.
                if (Service.IsValideIP(value))
                {
                    destinationIP = value;
                }
            }
        }
        /// <summary>
        /// Either a single port such as "7000" or an inclusive range written "low-high", such as
        /// "7000-7010", which AnalyzePacketLog splits on '-'.
        /// </summary>
        private string destinationPort = "7000";
        [Category("Conditions")]
        [Description("Other Party Port, Relative to DUT")]
        public string DestinationPort
        {
            get { return destinationPort; }
            set
            {
                // As with DestinationIP, a rejected value leaves the previous port in place
                // without any message.
                if (Service.VerifyPort(value))
                {
                    destinationPort = value;
                }
            }
        }

        /// <summary>
        /// Chooses which stored list or lists VerifyVoiceCodec checks. Both directions are still
        /// decoded and saved whatever this is set to.
        /// </summary>
        private TransferDirection direction = TransferDirection.Uplink;
        [Category("Options")]
        public TransferDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        /// <summary>
        /// Sets the frame-type limit and the bitrate table used by DecodeAMRPacket. It also appears
        /// in the error messages.
        /// </summary>
        private CodecType codec = CodecType.AMR_WB;
        [Category("Options")]
        public CodecType Codec
        {
            get { return codec; }
            set { codec = value; }
        }
        /// <summary>
        /// Filter for storing frames: only frames whose class matches this value are stored, or all
        /// frames when it is AllPackets. It also chooses which presence flag the Existence check
        /// reads.
        /// </summary>
        private AudioPacketType packetType = AudioPacketType.NonSilent;
        [Category("Options")]
        public AudioPacketType PacketType
        {
            get { return packetType; }
            set { packetType = value; }
        }
        /// <summary>
        /// Passed to AMRPacket.parse to choose how the AMR payload header is laid out, so it must
        /// match the payload format in the capture or the CMR, F and FT values will be read
        /// wrongly.
        /// </summary>
        private bool isBandwidthEfficientMode = true;
        [Category("Options")]
        public bool IsBandwidthEfficientMode
        {
            get { return isBandwidthEfficientMode; }
            set { isBandwidthEfficientMode = value; }
        }
        /// <summary>
        /// Compared with the length of the whole RTP payload, which includes the AMR header bytes,
        /// not only the speech bits.
        /// </summary>
        private int packetSize = -1;
        [Category("Expected Results")]
        [Description("Size of codec packet (in bytes); -1 indicates Ignore")]
        public int PacketSize
        {
            get { return packetSize; }
            set { packetSize = value; }
        }
        /// <summary>
        /// Compared with the PT field of every stored frame; the first frame that differs fails the
        /// check.
        /// </summary>
        private int rtpPayloadType = -1;
        [Description("RTP Payload Type (PT) field of RTP header; -1 indicates Ignore")]
        [Category("Expected Results")]
        public int RTPPayloadType
        {
            get { return rtpPayloadType; }
            set { rtpPayloadType = value; }
        }
        /// <summary>
        /// Compared with the CMR value that AMRPacket.parse read from every stored frame.
        /// </summary>
        private int codecModeRequest = -1;
        [Description("Codec Mode Request (CMR) field of codec header; -1 indicates Ignore")]
        [Category("Expected Results")]
        public int CodecModeRequest
        {
            get { return codecModeRequest; }
            set { codecModeRequest = value; }
        }
        /// <summary>
        /// Compared with the F bit of every stored frame.
        /// </summary>
        private int frameField = -1;
        [Description("Frame (F) field of codec header; -1 indicates Ignore")]
        [Category("Expected Results")]
        public int FrameField
        {
            get { return frameField; }
            set { frameField = value; }
        }
        /// <summary>
        /// Compared with the FT of every stored frame. With PacketType NonSilent, only frames whose
        /// FT is within the codec's table are stored, so a value outside that range cannot match
        /// any stored frame.
        /// </summary>
        private int frameType = -1;
        [Description("Frame Type (FT) field of codec header; -1 indicates Ignore")]
        [Category("Expected Results")]
        public int FrameType
        {
            get { return frameType; }
            set { frameType = value; }
        }
        /// <summary>
        /// Checked after all per-frame field checks pass, and also for an empty list, where only
        /// Exist fails.
        /// </summary>
        private ExistenceType existence = ExistenceType.Ignore;
        [Category("Expected Results")]
        [Description("Check for the presence of the selected packet type; Ignore indicates don't check")]
        public ExistenceType Existence
        {
            get { return existence; }
            set { existence = value; }
        }
        /// <summary>
        /// Average gap, in ms, between consecutive stored non-silent frames. The check needs at
        /// least 100 such gaps, or it fails.
        /// </summary>
        private int interval = -1;
        [Description("Interval of speech frames (in msecs), excluding silent frames; -1 indicates Ignore")]
        [Category("Expected Results")]
        public int Interval
        {
            get { return interval; }
            set { interval = value; }
        }
        /// <summary>
        /// Passed with Interval to AboutEqual to decide whether the measured average is close
        /// enough.
        /// </summary>
        private int intervalTolerance = 0;
        [Description("Max tolerance for speech frame interval (in msecs); range is 0 or greater")]
        [Category("Expected Results")]
        public int IntervalTolerance
        {
            get { return intervalTolerance; }
            set { intervalTolerance = value; }
        }

        /// <summary>
        /// Set from each non-silent frame DecodeAMRPacket reads, in either direction and whatever
        /// the filter, so it holds the rate of the last such frame. Query does not reset it, so it
        /// keeps an earlier run's value when no speech frame is found.
        /// </summary>
        private string codecBitRate = null;
        [Description("Return the codec bitrate of the audio")]
        [Category("Query Result")]
        public string CodecBitRate
        {
            get { return codecBitRate; }
        }

        /// <summary>
        /// Set by Query on every return path: false only on Passed.
        /// </summary>
        private bool error = false;
        [XmlIgnore]
        [Browsable(false)]
        public override bool Error
        {
            get { return error; }
        }
        /// <summary>
        /// Starts true and is not changed by Query.
        /// </summary>
        private bool done = true;
        [XmlIgnore]
        [Browsable(false)]
        public override bool Done
        {
            get { return done; }
            set { done = value; }
        }

        /// <summary>
        /// Returns Failed with Error set for an invalid port or IP, a missing capture, or a failed
        /// verification. It returns Passed only when VerifyVoiceCodec returns true.
        /// </summary>
        public override DLSResultEnum Query()
        {
            // Checked again here because AnalyzePacketLog parses the port with ushort.Parse and
            // the address with IPAddress.Parse.
            if (!Service.VerifyPort(DestinationPort))
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Destination Port Setting is Invalid");
                return DLSResultEnum.Failed;
            }
            if (!Service.IsValideIP(DestinationIP))
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Destination IP Setting is Invalid");
                return DLSResultEnum.Failed;
            }
            string EthernetPacketLogDirectory = TCRef.ResultFolder + @"\" + this.resultDirectoryName;
            // An empty name from FindLatestEthernetPacketLog takes the else branch and fails the
            // step.
            string EthernetPacketLogFilename = Service.FindLatestEthernetPacketLog(EthernetPacketLogDirectory, resultFileName);
            if (!EthernetPacketLogFilename.Equals(""))
            {
                voiceLog = new VoiceLog();
                // The run-start sets and silence flags must be cleared before a new capture is
                // analysed. Otherwise indexes from an earlier capture would make the interval
                // check skip gaps in this one.
                uplinkRunStarts.Clear();
                downlinkRunStarts.Clear();
                uplinkSilenceSeen = false;
                downlinkSilenceSeen = false;
                // The device is opened, read to the end by AnalyzePacketLog, and then stopped
                // before the log is saved.
                ICaptureDevice device = PcapService.Service.StartToReadCaptureFile(EthernetPacketLogFilename, null);
                AnalyzePacketLog(device);
                PcapService.Service.StopReadingCaptureFile(device, null);
                // The log is saved before verification, so the file is written whether the checks
                // pass or fail.
                SaveVoiceLog();
                if (VerifyVoiceCodec())
                {
                    error = false;
                    return DLSResultEnum.Passed;
                }
            }
            else
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Ethernet Packet Log does not Exist, Verification Failed");
                return DLSResultEnum.Failed;
            }
            // Reached only when a capture was found but VerifyVoiceCodec returned false.
            error = true;
            return DLSResultEnum.Failed;
        }

        /// <summary>
        /// Creates the folder if needed and numbers the file by how many .amr files already exist
        /// at its top level. For example, with VoicePacket0.amr and VoicePacket1.amr present, the
        /// next name is VoicePacket2.amr.
        /// </summary>
        private string GetVoiceLogFileFullPath()
        {
            string VoiceLogDirectory = TCRef.ResultFolder + @"\" + this.VoiceLogDirectoryName;
            if (!System.IO.Directory.Exists(VoiceLogDirectory))
            {
                System.IO.Directory.CreateDirectory(VoiceLogDirectory);
            }
            string[] files = System.IO.Directory.GetFiles(VoiceLogDirectory, "*.amr", System.IO.SearchOption.TopDirectoryOnly);
            string fileName = this.VoiceLogFileName + files.Length.ToString() + ".amr";
            string VoiceLogFile = VoiceLogDirectory + @"\" + fileName;
            return VoiceLogFile;
        }
        /// <summary>
        /// Writes the whole VoiceLog with XmlSerializerService, so the .amr file holds the
        /// serialized lists, not raw audio.
        /// </summary>
        private void SaveVoiceLog()
        {
            string VoiceLogFile = GetVoiceLogFileFullPath();
            XmlSerializerService.Service.SerializeToFile(voiceLog, VoiceLogFile);
        }

        /// <summary>
        /// Reads packets until GetNextPacket returns null. Any packet that fails a step in the
        /// chain (Ethernet, UDP, GTP, IP version, address, UDP port, RTP parse) is skipped with no
        /// message.
        /// </summary>
        private void AnalyzePacketLog(ICaptureDevice device)
        {
            // Decided once from DestinationIP. Only inner packets with the matching IP version are
            // examined, so IPv4 inner traffic is ignored when DestinationIP is IPv6, and the other
            // way round.
            bool IsIPv6 = Service.IsIPv6Address(DestinationIP);
            RawCapture packet;
            while ((packet = device.GetNextPacket()) != null)
            {
                if (packet.LinkLayerType == LinkLayers.Ethernet)
                {
                    // Parse the packet in PackDotNet.
                    Packet pack = Packet.ParsePacket(packet.LinkLayerType, packet.Data);
                    // This outer UDP datagram carries the tunnel, and its ports are not checked;
                    // any UDP packet whose payload parses as GTP goes on.
                    UdpPacket udpPacket = pack.Extract<UdpPacket>();
                    if (udpPacket != null)
                    {
                        if (udpPacket.PayloadData != null)
                        {
                            // The GTP payload is treated as the inner user IP packet.
                            GTPPacket gtpPacket = GTPPacket.parse(udpPacket.PayloadData);
                            if (gtpPacket != null)
                            {
                                // Reads the top four bits of the inner packet's first byte, which
                                // by the IP standard hold the version: 4 or 6.
                                int version = BigEndianBitsConverter.BigEndianBitsToUInt4(gtpPacket.Payload, 0);
                                if (IsIPv6 == true && version == 6)
                                {
                                    IPv6Packet ueip = null;
                                    // Exceptions from the constructor are swallowed, so a
                                    // malformed inner packet leaves ueip null and is skipped.
                                    try
                                    {
                                        ueip = new IPv6Packet(new PacketDotNet.Utils.ByteArraySegment(gtpPacket.Payload));
                                    }
                                    catch
                                    {
                                    }
                                    if (ueip != null)
                                    {
                                        // Traffic addressed to the other party is treated as
                                        // uplink from the device, and its destination port is
                                        // matched.
                                        if (ueip.DestinationAddress.Equals(System.Net.IPAddress.Parse(DestinationIP)))
                                        {
                                            Packet pueip = ueip.PayloadPacket;
                                            if (pueip is UdpPacket)
                                            {
                                                ushort destPort = (pueip as UdpPacket).DestinationPort;

                                                // "7000-7010" splits into two parts and is checked
                                                // as an inclusive range, while "7000" gives one part
                                                // and needs an exact match. Extra parts after the
                                                // second are ignored.
                                                string[] ports = DestinationPort.Split('-');
                                                if (ports.Length > 1)
                                                {
                                                    if (ushort.Parse(ports[0]) <= destPort && destPort <= ushort.Parse(ports[1]))
                                                    {
                                                        // RTPPacket.parse returning null means the UDP
                                                        // payload was not taken as RTP, and the packet is
                                                        // dropped.
                                                        RTPPacket rtp = RTPPacket.parse(pueip.PayloadData);
                                                        if (rtp != null)
                                                        {
                                                            DecodeAMRPacket(packet, rtp, true);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (ushort.Parse(ports[0]) == destPort)
                                                    {
                                                        RTPPacket rtp = RTPPacket.parse(pueip.PayloadData);
                                                        if (rtp != null)
                                                        {
                                                            DecodeAMRPacket(packet, rtp, true);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (ueip.SourceAddress.Equals(System.Net.IPAddress.Parse(DestinationIP)))
                                        {
                                            // Traffic whose source is the other party is treated
                                            // as downlink to the device, so here the source port
                                            // is matched.
                                            Packet pueip = ueip.PayloadPacket;
                                            if (pueip is UdpPacket)
                                            {
                                                UInt16 srcPort = (pueip as UdpPacket).SourcePort;

                                                string[] ports = DestinationPort.Split('-');
                                                if (ports.Length > 1)
                                                {
                                                    if (ushort.Parse(ports[0]) <= srcPort && srcPort <= ushort.Parse(ports[1]))
                                                    {
                                                        RTPPacket rtp = RTPPacket.parse(pueip.PayloadData);
                                                        if (rtp != null)
                                                        {
                                                            DecodeAMRPacket(packet, rtp, false);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (ushort.Parse(ports[0]) == srcPort)
                                                    {
                                                        RTPPacket rtp = RTPPacket.parse(pueip.PayloadData);
                                                        if (rtp != null)
                                                        {
                                                            DecodeAMRPacket(packet, rtp, false);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else if (IsIPv6 == false && version == 4)
                                {
                                    // The IPv4 branch does the same as the IPv6 branch: a
                                    // destination match gives uplink and a source match gives
                                    // downlink.
                                    IPv4Packet ueip = null;
                                    try
                                    {
                                        ueip = new IPv4Packet(new PacketDotNet.Utils.ByteArraySegment(gtpPacket.Payload));
                                    }
                                    catch
                                    {
                                    }
                                    if (ueip != null)
                                    {
                                        // A packet whose destination and source both equal
                                        // DestinationIP takes only this uplink branch.
                                        if (ueip.DestinationAddress.Equals(System.Net.IPAddress.Parse(DestinationIP)))
                                        {
                                            Packet pueip = ueip.PayloadPacket;
                                            if (pueip is UdpPacket)
                                            {
                                                ushort destPort = (pueip as UdpPacket).DestinationPort;

                                                string[] ports = DestinationPort.Split('-');
                                                if (ports.Length > 1)
                                                {
                                                    if (ushort.Parse(ports[0]) <= destPort && destPort <= ushort.Parse(ports[1]))
                                                    {
                                                        RTPPacket rtp = RTPPacket.parse(pueip.PayloadData);
                                                        if (rtp != null)
                                                        {
                                                            DecodeAMRPacket(packet, rtp, true);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (ushort.Parse(ports[0]) == destPort)
                                                    {
                                                        RTPPacket rtp = RTPPacket.parse(pueip.PayloadData);
                                                        if (rtp != null)
                                                        {
                                                            DecodeAMRPacket(packet, rtp, true);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        else if (ueip.SourceAddress.Equals(System.Net.IPAddress.Parse(DestinationIP)))
                                        {
                                            Packet pueip = ueip.PayloadPacket;
                                            if (pueip is UdpPacket)
                                            {
                                                UInt16 srcPort = (pueip as UdpPacket).SourcePort;

                                                string[] ports = DestinationPort.Split('-');
                                                if (ports.Length > 1)
                                                {
                                                    if (ushort.Parse(ports[0]) <= srcPort && srcPort <= ushort.Parse(ports[1]))
                                                    {
                                                        RTPPacket rtp = RTPPacket.parse(pueip.PayloadData);
                                                        if (rtp != null)
                                                        {
                                                            DecodeAMRPacket(packet, rtp, false);
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    if (ushort.Parse(ports[0]) == srcPort)
                                                    {
                                                        RTPPacket rtp = RTPPacket.parse(pueip.PayloadData);
                                                        if (rtp != null)
                                                        {
                                                            DecodeAMRPacket(packet, rtp, false);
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
        /// Classifies one RTP payload as silent or non-silent and updates CodecBitRate for speech
        /// frames. It then stores the frame in the direction's list or, when a silent frame is
        /// filtered out, marks a break in that direction's run.
        /// </summary>
        private void DecodeAMRPacket(RawCapture packet, RTPPacket rtp, bool isUplink)
        {
            // A payload that AMRPacket.parse cannot read returns null and is ignored, without
            // setting a silence flag.
            AMRPacket amr = AMRPacket.parse(rtp.Payload, IsBandwidthEfficientMode);
            if (amr != null)
            {
                try
                {
                    // Starts as Silent and becomes NonSilent only when FT is below the codec's
                    // limit and the first payload byte is not zero. For example, AMR-WB FT 9 or
                    // above stays Silent whatever its payload, and FT 2 with a first byte of 0 is
                    // also Silent.
                    AudioPacketType packetType = AudioPacketType.Silent;
                    if (Codec.Equals(CodecType.AMR_WB))
                    {
                        // The AMR-WB limit of 9 matches the nine entries of codecWBMap.
                        if (amr.FrameType < 9)
                        {
                            if (amr.PayloadData.Length > 0 && amr.PayloadData[0] != 0)
                            {
                                packetType = AudioPacketType.NonSilent;
                                // The upper bound already holds from the check above, so this
                                // mainly guards against a negative FrameType.
                                if (amr.FrameType >= 0 && amr.FrameType < codecWBMap.Length)
                                {
                                    codecBitRate = codecWBMap[amr.FrameType].ToString();
                                }
                                else
                                {
                                    Trace.WriteLine("Frame Type is out of range");
                                }
                            }
                        }
                    }
                    else
                    {
                        // The AMR limit of 8 matches the eight entries of codecNBMap.
                        if (amr.FrameType < 8)
                        {
                            if (amr.PayloadData.Length > 0 && amr.PayloadData[0] != 0)
                            {
                                packetType = AudioPacketType.NonSilent;
                                if (amr.FrameType >= 0 && amr.FrameType < codecNBMap.Length)
                                {
                                    codecBitRate = codecNBMap[amr.FrameType].ToString();
                                }
                                else
                                {
                                    Trace.WriteLine("Frame Type is out of range");
                                }
                            }
                        }
                    }
                    // A frame is stored when its class equals PacketType or when PacketType is
                    // AllPackets.
                    if (PacketType.Equals(packetType) || PacketType.Equals(AudioPacketType.AllPackets))
                    {
                        bool isNonSilent = true;
                        if (packetType.Equals(AudioPacketType.Silent))
                        {
                            isNonSilent = false;
                        }
                        if (isUplink)
                        {
                            List<VoiceInfo> list = voiceLog.UplinkPacketList;
                            // list.Count is the index the new frame is about to get, so the run
                            // start points at this frame.
                            if (uplinkSilenceSeen)
                            {
                                uplinkRunStarts.Add(list.Count);
                                uplinkSilenceSeen = false;
                            }
                            VoiceInfo vi = new VoiceInfo();
                            // Uses the capture time of the outer packet, not the RTP timestamp.
                            // Intervals therefore measure arrival spacing at the capture point.
                            vi.TimeStamp = packet.Timeval.Date;
                            vi.IsNonSilent = isNonSilent;
                            // The full RTP payload length, including the AMR header, is what
                            // PacketSize is compared against.
                            vi.PacketSize = rtp.Payload.Length;
                            vi.RTPPayloadType = rtp.PayloadType;
                            vi.CodecModeRequest = amr.CodecModeRequest;
                            vi.FrameType = amr.FrameType;
                            vi.FrameField = amr.Fbit;
                            list.Add(vi);
                        }
                        else
                        {
                            List<VoiceInfo> list = voiceLog.DownlinkPacketList;
                            if (downlinkSilenceSeen)
                            {
                                downlinkRunStarts.Add(list.Count);
                                downlinkSilenceSeen = false;
                            }
                            VoiceInfo vi = new VoiceInfo();
                            vi.TimeStamp = packet.Timeval.Date;
                            vi.IsNonSilent = isNonSilent;
                            vi.PacketSize = rtp.Payload.Length;
                            vi.RTPPayloadType = rtp.PayloadType;
                            vi.CodecModeRequest = amr.CodecModeRequest;
                            vi.FrameType = amr.FrameType;
                            vi.FrameField = amr.Fbit;
                            list.Add(vi);
                        }
                    }
                    else if (packetType.Equals(AudioPacketType.Silent))
                    {
                        if (isUplink)
                        {
                            uplinkSilenceSeen = true;
                        }
                        else
                        {
                            downlinkSilenceSeen = true;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception while decoding is traced, and the frame is dropped without
                    // being stored or flagged.
                    Trace.WriteLine("DecodeAMRPacket Error: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Checks run in this order: per-frame fields, then existence, then the average interval.
        /// The method posts an error and returns false at the first failure. An empty list passes
        /// unless Existence is Exist, and the interval check is not run for it.
        /// </summary>
        private bool VerifySingleDirectionVoiceCodec(List<VoiceInfo> packetList)
        {
            if (packetList.Count > 0)
            {
                // These flags are gathered in the same loop as the field checks. A field mismatch
                // returns before the existence check is reached.
                bool existNonSilentVoice = false;
                bool existSilentVoice = false;
                for (int i = 0; i < packetList.Count; i++)
                {
                    if (packetList[i].IsNonSilent)
                    {
                        existNonSilentVoice = true;
                    }
                    else
                    {
                        existSilentVoice = true;
                    }

                    #region Verify Size
                    // Each expected field is skipped when set to -1; otherwise every stored frame
                    // must equal it.
                    if (!PacketSize.Equals(-1))
                    {
                        if (!packetList[i].PacketSize.Equals(PacketSize))
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "The Size of the " + Codec.ToString() + " Packet is not " + PacketSize.ToString());
                            return false;
                        }
                    }
                    #endregion

                    #region Verify RTP Payload Type
                    if (!RTPPayloadType.Equals(-1))
                    {
                        if (!packetList[i].RTPPayloadType.Equals(RTPPayloadType))
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "The RTP Payload Type is " + packetList[i].RTPPayloadType.ToString() + ", is not " + RTPPayloadType.ToString());
                            return false;
                        }
                    }
                    #endregion

                    #region Verify AMR Codec Mode
                    if (!CodecModeRequest.Equals(-1))
                    {
                        if (!packetList[i].CodecModeRequest.Equals(CodecModeRequest))
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "The Codec Mode Request (CMR) Field of the " + Codec.ToString() + " Packet is " + packetList[i].CodecModeRequest.ToString() + ", is not " + CodecModeRequest.ToString());
                            return false;
                        }
                    }
                    if (!FrameField.Equals(-1))
                    {
                        if (!packetList[i].FrameField.Equals(FrameField))
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "The Frame (F) Field of the " + Codec.ToString() + " Packet is " + packetList[i].FrameField.ToString() + ", is not " + FrameField.ToString());
                            return false;
                        }
                    }
                    if (!FrameType.Equals(-1))
                    {
                        if (!packetList[i].FrameType.Equals(FrameType))
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "The Frame Type (FT) Field of the " + Codec.ToString() + " Packet is " + packetList[i].FrameType.ToString() + ", is not " + FrameType.ToString());
                            return false;
                        }
                    }
                    #endregion
                }
                // Messages are posted for both outcomes, and only the outcome that breaks the
                // expectation returns false. Because the list holds only frames matching
                // PacketType, under Exist with a matching PacketType any non-empty list passes.
                if (!Existence.Equals(ExistenceType.Ignore))
                {
                    switch (Existence)
                    {
                        case ExistenceType.Exist:
                            switch (PacketType)
                            {
                                case AudioPacketType.NonSilent:
                                    if (existNonSilentVoice)
                                    {
                                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "NonSilent Audio Packets Exist");
                                    }
                                    else
                                    {
                                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "NonSilent Audio Packets do not Exist");
                                        return false;
                                    }
                                    break;
                                case AudioPacketType.Silent:
                                    if (existSilentVoice)
                                    {
                                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Silent Audio Packets Exist");
                                    }
                                    else
                                    {
                                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Silent Audio Packets do not Exist");
                                        return false;
                                    }
                                    break;
                                case AudioPacketType.AllPackets:
                                    if (existSilentVoice || existNonSilentVoice)
                                    {
                                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Audio Packets Exist");
                                    }
                                    else
                                    {
                                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Audio Packets do not Exist");
                                        return false;
                                    }
                                    break;
                            }
                            break;
                        case ExistenceType.NotExist:
                            switch (PacketType)
                            {
                                case AudioPacketType.NonSilent:
                                    if (existNonSilentVoice)
                                    {
                                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "NonSilent Audio Packets Exist");
                                        return false;
                                    }
                                    else
                                    {
                                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "NonSilent Audio Packets do not Exist");
                                    }
                                    break;
                                case AudioPacketType.Silent:
                                    if (existSilentVoice)
                                    {
                                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Silent Audio Packets Exist");
                                        return false;
                                    }
                                    else
                                    {
                                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Silent Audio Packets do not Exist");
                                    }
                                    break;
                                case AudioPacketType.AllPackets:
                                    if (existSilentVoice || existNonSilentVoice)
                                    {
                                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Audio Packets Exist");
                                        return false;
                                    }
                                    else
                                    {
                                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Audio Packets do not Exist");
                                    }
                                    break;
                            }
                            break;
                    }
                }
                #region Verify Interval Time
                // Measures the spacing between consecutive stored non-silent frames within one
                // run, and averages it over all such gaps.
                if (!Interval.Equals(-1))
                {
                    TimeSpan accumuNonSilentInterval = new TimeSpan(0);
                    // DateTime.MinValue means there is no earlier non-silent frame in the current
                    // run.
                    DateTime lastNonSilentTimestamp = DateTime.MinValue;
                    TimeSpan shortestNonSilentInterval = new TimeSpan(1000);
                    TimeSpan longestNonSilentInterval = new TimeSpan(0);
                    int countNonSilentInterval = 0;
                    // Picks the uplink run starts when this is the uplink list object itself; any
                    // other list uses the downlink set.
                    HashSet<int> runStarts = ReferenceEquals(packetList, voiceLog.UplinkPacketList) ? uplinkRunStarts : downlinkRunStarts;
                    for (int i = 0; i < packetList.Count; i++)
                    {
                        if (packetList[i].IsNonSilent)
                        {
                            // A gap is counted only when the previous stored frame was non-silent
                            // and this index does not start a new run after a dropped silent
                            // frame.
                            if (lastNonSilentTimestamp > DateTime.MinValue && !runStarts.Contains(i))
                            {
                                TimeSpan currNonSilentInterval = (packetList[i].TimeStamp - lastNonSilentTimestamp);
                                accumuNonSilentInterval += currNonSilentInterval;
                                if (currNonSilentInterval < shortestNonSilentInterval)
                                    shortestNonSilentInterval = currNonSilentInterval;
                                if (currNonSilentInterval > longestNonSilentInterval)
                                    longestNonSilentInterval = currNonSilentInterval;
                                countNonSilentInterval++;
                            }
                            lastNonSilentTimestamp = packetList[i].TimeStamp;
                        }
                        else
                        {
                            // A stored silent frame, under AllPackets or Silent, breaks the run.
                            // For example, frames N at 0 ms, N at 20, S, N at 60, N at 80 give two
                            // gaps of 20 ms, and the gap from 20 to 60 is not counted.
                            lastNonSilentTimestamp = DateTime.MinValue;
                        }
                    }
                    // At least 100 gaps are needed. For example, 100 gaps totalling 2000 ms
                    // average 20.00 ms, which is then compared with Interval within
                    // IntervalTolerance.
                    if (countNonSilentInterval >= 100)
                    {
                        // Only check intervals if 2 seconds (100 frames) of audio are available.
                        double timespanMSecs = (accumuNonSilentInterval.TotalMilliseconds / countNonSilentInterval);
                        if (!timespanMSecs.AboutEqual(Interval, IntervalTolerance))
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "The average frame interval of " + Codec.ToString() + " packets is " + timespanMSecs.ToString("0.00") + " ms, is not " + Interval.ToString() + " +/- " + IntervalTolerance.ToString() + " ms");
                            return false;
                        }
                    }
                    else if (countNonSilentInterval > 0)
                    {
                        // Between 1 and 99 gaps fail with the summed time of the gaps found.
                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Insufficient non-silent " + Codec.ToString() + " intervals found (at least 2 secs required), only found " + accumuNonSilentInterval.TotalSeconds.ToString("0.00") + " secs");
                        return false;
                    }
                    else
                    {
                        // No gaps at all, including a list with only isolated or silent frames,
                        // also fails.
                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "No non-silent " + Codec.ToString() + " intervals found (at least 2 secs required)");
                        return false;
                    }
                }
                #endregion
                return true;
            }
            else
            {
                // With no stored frames, only Exist fails. NotExist, Ignore and any Interval
                // setting pass.
                if (Existence.Equals(ExistenceType.Exist))
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "No " + Codec.ToString() + " Packet Found");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Maps Direction to one or both list checks and posts a summary message. It returns false
        /// when any checked direction fails.
        /// </summary>
        private bool VerifyVoiceCodec()
        {
            // Verify AMR
            if (Direction.Equals(TransferDirection.Uplink))
            {
                if (VerifySingleDirectionVoiceCodec(voiceLog.UplinkPacketList))
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Successfully Verified, the Voice Codec Info (Uplink) is Expected");
                }
                else
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "The Voice Codec Info (Uplink) is not Expected, Verification Failed");
                    return false;
                }
            }
            else if (Direction.Equals(TransferDirection.DownLink))
            {
                if (VerifySingleDirectionVoiceCodec(voiceLog.DownlinkPacketList))
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Successfully Verified, the Voice Codec Info (Downlink) is Expected");
                }
                else
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "The Voice Codec Info (Downlink) is not Expected, Verification Failed");
                    return false;
                }
            }
            else if (Direction.Equals(TransferDirection.Bidirection))
            {
                // Both directions are evaluated before the result is combined, so each one posts
                // its own detailed messages even when the other fails.
                bool rt1 = VerifySingleDirectionVoiceCodec(voiceLog.UplinkPacketList);
                bool rt2 = VerifySingleDirectionVoiceCodec(voiceLog.DownlinkPacketList);

                if (rt1 && rt2)
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Successfully Verified, the Voice Codec Info (Bidirection) is Expected");
                }
                else
                {
                    // True only when both directions failed; otherwise the branches below name the
                    // single direction that failed.
                    if (!(rt1 || rt2))
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "The Voice Codec Info (Bidirection) is not Expected, Verification Failed");
                    }
                    else if (!rt1)
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "The Voice Codec Info (Uplink) is not Expected, Verification Failed");
                    }
                    else if (!rt2)
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "The Voice Codec Info (Downlink) is not Expected, Verification Failed");
                    }
                    return false;
                }
            }
            // Also reached for a Direction value outside the three defined members, which then
            // passes without any check.
            return true;
        }
    }

}
