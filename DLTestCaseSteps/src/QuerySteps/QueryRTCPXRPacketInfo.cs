/*
 * Reads the newest Ethernet capture in the test's result folder and unwraps the GTP-tunnelled IP
 * packets inside each UDP datagram. It keeps UDP traffic that goes to or comes from the reference
 * address and port, or port range, and parses that traffic as RTCP XR. Each parsed packet sets
 * report-block flags and statistics-summary values, which the read-only properties expose, and
 * adds its timestamp and endpoints to an uplink or downlink list in rtcpxrLog. Query runs the
 * steps in a fixed order: validate settings, locate the capture, analyze it, save the log as XML,
 * then check packet spacing. The spacing check requires consecutive packets in the chosen
 * direction to be Interval milliseconds apart, within IntervalTolerance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using DevelopmentLibraryServices;
using SharpPcap;
using PacketDotNet;

using DLTestCaseSteps.Util;
using DLTestCase;
using DLTestCaseSteps.DTO ;

using System.Net;
using DLTestCaseSteps.TansportLayer;
using PcapService = DevelopmentLibraryServices.SS.Network.RTPUtil.PcapService;
using VoLTEUtility = DevelopmentLibraryServices.SS.Network.RTPUtil.VoLTEUtility;
using static DevelopmentLibraryServices.SS.Network.RTPUtil.CaptureDeviceExtensions;

namespace DLTestCaseSteps.QuerySteps
{
    /// <summary>
    /// A query step whose Query call returns Pass only when enough RTCP XR packets are found in the
    /// selected direction and every gap between them is within tolerance. Its Error property
    /// mirrors that outcome.
    /// </summary>
    public class QueryRTCPXRPacketInfo : CQuery
    {
        /// <summary>
        /// Chooses which list VerifyRTCPXRPacket checks. Uplink holds packets whose inner
        /// destination is the reference address, Downlink holds packets whose inner source is it,
        /// and BiDirectional requires both lists to pass.
        /// </summary>
        public enum Transferdirection
        {
            Uplink,
            Downlink,
            BiDirectional
        }
        #region CQuery Members

        #region Private Members

        /// <summary>
        /// Subfolder of TCRef.ResultFolder that Query searches for the capture file. resultfileName
        /// is the name prefix passed to the search helper.
        /// </summary>
        private string resultdirectoryName = "EthernetPacketLog";
        private string resultfileName = "EthernetPacket";
        /// <summary>
        /// Subfolder of TCRef.ResultFolder where each run's XR log is written. RTCPXRLogFileName is
        /// the prefix, and a running index is appended to it.
        /// </summary>
        private string RTCPXRLogDirectoryName = "RTCPXRLog";

        private string RTCPXRLogFileName = "RTCPXRPacket";
        /// <summary>
        /// Stays null until Query creates it, so AnalyzeXRPacketLog, DecodeRTCPXRPacket,
        /// SaveRTCPXRLog and VerifyRTCPXRPacket must only run after that point in Query.
        /// </summary>
        private RTCPLog rtcpxrLog = null;
        /// <summary>
        /// The address family of this value decides whether inner packets are parsed as IPv6 or as
        /// IPv4. Packets of the other family are ignored.
        /// </summary>
        private string referenceIp = "fd00:0:20:1:0:4543:484f:1";
        /// <summary>
        /// Holds either a single port such as "7001" or a range written as "low-high".
        /// AnalyzeXRPacketLog splits it on '-'.
        /// </summary>
        private string referenceport = "7001";
        /// <summary>
        /// Expected gap in milliseconds between consecutive XR packets in one direction. tolerance
        /// is the allowed absolute deviation from that gap.
        /// </summary>
        private int interval = 2000;
        private int tolerance = 200;
        private Transferdirection PDirection = Transferdirection.Uplink;
        /// <summary>
        /// These block-presence flags are set only to true, in DecodeRTCPXRPacket. Nothing in this
        /// class clears them, so once set they keep that value for the life of the object, across
        /// repeated Query calls.
        /// </summary>
        private bool m_verifyLossRLEReport = false;
        private bool m_verifyDuplicateRLEReport = false;
        private bool m_verifyPktRxTimeReport = false;
        private bool m_verifyStatSummaryReport = false;
        /// <summary>
        /// Statistics-summary values, overwritten by every parsed packet that carries a summary
        /// block. They therefore hold the values from the last such packet in capture order.
        /// </summary>
        private ulong m_lossPackets = 0;
        private ulong m_dupPackets = 0;
        private ulong m_minJitter = 0;
        private ulong m_maxJitter = 0;
        private ulong m_meanJitter = 0;
        private ulong m_devJitter = 0;
        private int m_minTTLorHL = 0;
        private int m_maxTTLorHL = 0;
        private int m_meanTTLorHL = 0;
        private int m_devTTLorHL = 0;
        private bool m_verifyVoipMetricReport = false;
        #endregion

        #region Public  Members

        #region Properties

        #region  Conditions
        [Category("Conditions")]
        [Description("Other Party IP, Relative to DUT")]
        public string ReferenceIP
        {
            get { return referenceIp; }
            set
            {

                // An address that fails validation is dropped without any message, and the
                // previous value is kept.
                if (VoLTEUtility.Service.IsValideIP(value))
                    referenceIp = value;

            }
        }
        [Category("Conditions")]
        [Description("Other Party Port, Relative to DUT")]
        public string ReferencePort
        {
            get { return referenceport; }
            set
            {

                // A port or range that fails validation is dropped without any message, and the
                // previous value is kept.
                if (VoLTEUtility.Service.VerifyPort(value))
                    referenceport = value;

            }
        }
        #endregion
        #region Expected Results
        [Category("Expected Results")]
        [Description("Interval (msecs) between RTCP packets")]
        public int Interval
        {
            get { return interval; }
            // No validation is done here. The value is used directly as the target gap in
            // VerifySingleDirectionXRPacketInfo.
            set { interval = value; }
        }
        [Category("Expected Results")]
        [Description("Tolerance between Intervals (msecs)")]
        public int IntervalTolerance
        {
            get { return tolerance; }
            set { tolerance = value; }
        }
        #endregion
        #region Options
        [Category("Options")]
        [Description("Direction of data transfer packets to examine.")]
        public Transferdirection Direction
        {
            get { return PDirection; }
            set { PDirection = value; }
        }
        #endregion

        #region Block 1, Loss RLE
        /// <summary>
        /// Read-only output filled in by the last analysis rather than a setting. It becomes true
        /// once any parsed packet reports block type 1.
        /// </summary>
        [Category("XRBlock 1")]
        [Description("Verify the Loss RLE Report Block is present in the RTCP XR packet")]
        public Boolean LossRLEReport
        {
            get { return m_verifyLossRLEReport; }
        }
        #endregion

        #region Block 2, Duplicate RLE
        [Category("XRBlock 2")]
        [Description("Verify the Duplicate RLE Report Block is present in the RTCP XR packet")]
        public Boolean DuplicateRLEReport
        {
            get { return m_verifyDuplicateRLEReport; }
        }
        #endregion

        #region Block 3, Packet Receipt Times
        [Category("XRBlock 3")]
        [Description("Verify the Packet Receipt Times Report Block is present in the RTCP XR packet")]
        public Boolean PktRxTimeReport
        {
            get { return m_verifyPktRxTimeReport; }
        }
        #endregion


        #region Block 6, Statistics Summary
        /// <summary>
        /// True once any parsed packet carries a statistics-summary block. The values below come
        /// from the last such packet.
        /// </summary>
        [Category("XRBlock 6")]
        [Description("Verify the Statistics summary Report Block is present in the RTCP XR packet")]
        public Boolean AStatSummaryReport
        {
            get { return m_verifyStatSummaryReport; }
        }
        [Category("XRBlock 6")]
        [Description("Number of Loss Packets in Statistics summary Report Block")]
        public ulong LossPackets
        {
            get { return m_lossPackets; }
        }
        [Category("XRBlock 6")]
        [Description("Number of Duplicate Packets in Statistics summary Report Block")]
        public ulong DuplicatePackets
        {
            get { return m_dupPackets; }
        }
        [Category("XRBlock 6")]
        [Description("Number of Minimum Jitter value in Statistics summary Report Block")]
        public ulong MinJitter
        {
            get { return m_minJitter; }
        }
        [Category("XRBlock 6")]
        [Description("Number of Maximum Jitter value in Statistics summary Report Block")]
        public ulong MaxJitter
        {
            get { return m_maxJitter; }
        }
        [Category("XRBlock 6")]
        [Description("Number of Mean Jitter value in Statistics summary Report Block")]
        public ulong MeanJitter
        {
            get { return m_meanJitter; }
        }
        [Category("XRBlock 6")]
        [Description("Number of Deviation Jitter value in Statistics summary Report Block")]
        public ulong DevJitter
        {
            get { return m_devJitter; }
        }
        [Category("XRBlock 6")]
        [Description("Number of minimum TTL or Hop Limit value of data packets in Statistics summary Report Block")]
        public int MinTTLorHL
        {
            get { return m_minTTLorHL; }
        }
        [Category("XRBlock 6")]
        [Description("Number of maximum TTL or Hop Limit value of data packets in Statistics summary Report Block")]
        public int MaxTTLorHL
        {
            get { return m_maxTTLorHL; }
        }
        [Category("XRBlock 6")]
        [Description("Number of mean TTL or Hop Limit value of data packets in Statistics summary Report Block")]
        public int MeanTTLorHL
        {
            get { return m_meanTTLorHL; }
        }
        [Category("XRBlock 6")]
        [Description("Number of Deviation TTL or Hop Limit value of data packets in Statistics summary Report Block")]
        public int DevTTLorHL
        {
            get { return m_devTTLorHL; }
        }
        #endregion

        #region Block 7, VoIP Metrics
        /// <summary>
        /// True once any parsed packet carries a VoIP metrics block.
        /// </summary>
        [Category("XRBlock 7")]
        [Description("Verify the VOIP Metric Report Block is present in the RTCP XR packet")]
        public Boolean VerifyVoipMetricReport
        {
            get { return m_verifyVoipMetricReport; }
        }
        #endregion


        #endregion
        #endregion

        /// <summary>
        /// Set by Query: true on any validation or verification failure, false on Pass.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public override bool Error
        {
            get { return error; }
        }

        bool error = false;

        /// <summary>
        /// Starts true, and nothing in this class changes it except the Done setter.
        /// </summary>
        bool done = true;

        [XmlIgnore]
        [Browsable(false)]
        public override bool Done
        {
            get { return done; }
            set { done = value; }
        }

        /// <summary>
        /// The order is fixed: validate the port and IP, find the capture, build a fresh log, read
        /// every packet, close the capture, save the log, then verify the intervals. Each early
        /// failure sets error, posts an ERROR message and returns Fail.
        /// </summary>
        public override DLSResultEnum Query()
        {
            string resultfolder;

            string ethernetpcap;

            ICaptureDevice device;

            Boolean ret;

            // The port is checked again here because field initializers do not go through the
            // property setters that validate it.
            ret = VoLTEUtility.Service.VerifyPort(referenceport);

            if (!ret)
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Destination Port Setting is Invalid");
                return DLSResultEnum.Fail;
            }

            ret = VoLTEUtility.Service.IsValideIP(referenceIp);

            if (!ret)
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Destination IP Setting is Invalid");
                return DLSResultEnum.Fail;
            }

            // Builds the capture folder path by joining with a backslash, so it assumes
            // Windows-style paths.
            resultfolder = string.Concat(TCRef.ResultFolder, "\\", resultdirectoryName);

            ethernetpcap = VoLTEUtility.Service.FindLatestEthernetPacketLog(resultfolder, resultfileName);

            // The search helper signals that no capture was found by returning an empty string.
            ret = (ethernetpcap.Equals("") == false);

            if (!ret)
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Ethernet Packet Log does not Exist, Verification Failed");
                return DLSResultEnum.Fail;
            }

            // A new log is created on each run, so the packet lists start empty. The block flags
            // and statistics fields are not reset here.
            rtcpxrLog = new RTCPLog();

            // Every packet is read inside AnalyzeXRPacketLog before the capture is closed. A null
            // second argument is passed to both the start and stop calls.
            device = PcapService.Service.StartToReadCaptureFile(ethernetpcap, null);

            AnalyzeXRPacketLog(device);

            PcapService.Service.StopReadingCaptureFile(device, null);

            // The log is saved before verification, so it is written whether the run passes or
            // fails.
            SaveRTCPXRLog();

            ret = VerifyRTCPXRPacket();

            if (ret)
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
        #endregion


        /// <summary>
        /// Creates the log folder if needed and names the new file after the number of .rtcp files
        /// already in it. For example, with three existing files the result is RTCPXRPacket3.rtcp.
        /// </summary>
        private string GetRTCPXRLogFileFullPath()
        {
            string TempFolder = "";

            string fullpath = "";

            string[] fileList;

            int index;

            TempFolder = string.Concat(TCRef.ResultFolder, "\\", RTCPXRLogDirectoryName);

            if (!Directory.Exists(TempFolder))
            {
                Directory.CreateDirectory(TempFolder);
            }

            fileList = Directory.GetFiles(TempFolder, "*.rtcp", SearchOption.TopDirectoryOnly);

            index = fileList.Length;

            fullpath = string.Concat(TempFolder, "\\", RTCPXRLogFileName, index.ToString(), ".rtcp");

            return fullpath;
        }

        /// <summary>
        /// Writes the current rtcpxrLog, with its uplink and downlink lists, as XML to the path
        /// chosen by GetRTCPXRLogFileFullPath.
        /// </summary>
        private void SaveRTCPXRLog()
        {
            string fullpath = GetRTCPXRLogFileFullPath();
            XmlSerializerService.Service.SerializeToFile(rtcpxrLog, fullpath);
        }

        /// <summary>
        /// Loops until GetNextPacket returns null. For each frame it keeps only Ethernet frames
        /// that contain UDP, parses the UDP payload as GTP, and reads the inner packet's IP
        /// version. It then passes matching inner UDP packets to DecodeRTCPXRPacket with the
        /// correct direction flag.
        /// </summary>
        private  void AnalyzeXRPacketLog(ICaptureDevice device)
        {
            RawCapture oldpacket;

            Packet packet;

            UdpPacket udp_packet;

            GTPPacket g_packet;

            int ipversion;

            Boolean isIPV6;

            // Computed once, before the loop. It fixes which inner IP version is accepted for the
            // whole capture.
            isIPV6 = VoLTEUtility.Service.IsIPv6Address(referenceIp);

            while ((oldpacket = device.GetNextPacket()) != null)
            {
                // Frames of any other link-layer type are skipped without being parsed.
                if (oldpacket.LinkLayerType == LinkLayers.Ethernet)
                {
                    packet = Packet.ParsePacket(oldpacket.LinkLayerType, oldpacket.Data);

                    udp_packet = packet.Extract<UdpPacket>();

                    if (udp_packet != null)
                    {
                        if (udp_packet.PayloadData != null)
                        {
                            // A null result means the UDP payload did not parse as GTP, and the
                            // frame is skipped.
                            g_packet = GTPPacket.parse(udp_packet.PayloadData);

                            if (g_packet != null)
                            {
                                // The top four bits of the first byte of an IP header hold the
                                // version, so a value of 6 or 4 selects the parser.
                                ipversion = BigEndianBitsConverter.BigEndianBitsToUInt4(g_packet.Payload, 0);

                                if (isIPV6)
                                {
                                    if (ipversion == 6) //IPV6
                                    {
                                        IPv6Packet new_packet = null;

                                        // If the inner bytes fail to parse, the exception is
                                        // swallowed and new_packet stays null, so the frame is
                                        // skipped.
                                        try
                                        {
                                            new_packet = new IPv6Packet(new PacketDotNet.Utils.ByteArraySegment(g_packet.Payload));
                                        }
                                        catch { }

                                        if (new_packet != null)
                                        {
                                            // An inner destination equal to the reference address
                                            // marks the packet as uplink (the last argument is
                                            // true), and the reference port is matched against the
                                            // destination port.
                                            if (new_packet.DestinationAddress.Equals(IPAddress.Parse(referenceIp)) == true)
                                            {
                                                var payload = new_packet.PayloadPacket;

                                                if (payload is UdpPacket)
                                                {
                                                    int src_port = (payload as UdpPacket).SourcePort;
                                                    int dest_port = (payload as UdpPacket).DestinationPort;

                                                    // With "7000-7010", a destination port of 7005
                                                    // matches because both bounds are inclusive. With
                                                    // "7001", only 7001 matches. Any text after a second
                                                    // '-' is ignored.
                                                    string[] range = referenceport.Split('-');

                                                    if (range.Length > 1)
                                                    {
                                                        if ((ushort.Parse(range[0]) <= dest_port) && (dest_port <= ushort.Parse(range[1])))
                                                        {
                                                            DecodeRTCPXRPacket(
                                                                oldpacket,
                                                                new_packet.SourceAddress,
                                                                src_port,
                                                                new_packet.DestinationAddress,
                                                                dest_port,
                                                                payload.PayloadData,
                                                                true);
                                                        }
                                                    }
                                                    else if (ushort.Parse(range[0]) == dest_port)
                                                    {
                                                        DecodeRTCPXRPacket(
                                                            oldpacket,
                                                            new_packet.SourceAddress,
                                                            src_port,
                                                            new_packet.DestinationAddress,
                                                            dest_port,
                                                            payload.PayloadData,
                                                            true);
                                                    }
                                                }
                                            }
                                            else if (new_packet.SourceAddress.Equals(IPAddress.Parse(referenceIp)) == true)
                                            {
                                                // An inner source equal to the reference address
                                                // marks the packet as downlink (the last argument is
                                                // false), and the reference port is matched against
                                                // the source port. This branch runs only when the
                                                // destination did not match.
                                                var payload = new_packet.PayloadPacket;

                                                if (payload is UdpPacket)
                                                {
                                                    int src_port = (payload as UdpPacket).SourcePort;
                                                    int dest_port = (payload as UdpPacket).DestinationPort;

                                                    string[] range = referenceport.Split('-');

                                                    if (range.Length > 1)
                                                    {
                                                        // Inclusive range check on the source port. For
                                                        // example, "7000-7010" accepts 7000 through 7010.
                                                        if ((ushort.Parse(range[0]) <= src_port) && (src_port <= ushort.Parse(range[1])))
                                                        {
                                                            DecodeRTCPXRPacket(
                                                                oldpacket,
                                                                new_packet.SourceAddress,
                                                                src_port,
                                                                new_packet.DestinationAddress,
                                                                dest_port,
                                                                payload.PayloadData, false);
                                                        }
                                                    }
                                                    else if (ushort.Parse(range[0]) == src_port)
                                                    {
                                                        DecodeRTCPXRPacket(
                                                            oldpacket,
                                                            new_packet.SourceAddress,
                                                            src_port,
                                                            new_packet.DestinationAddress,
                                                            dest_port,
                                                            payload.PayloadData,
                                                            false);
                                                    }
                                                }

                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // The IPv4 path mirrors the IPv6 one: the destination match
                                    // gives uplink, the source match gives downlink, and the same
                                    // port-range rules apply.
                                    if (ipversion == 4)//IPV4
                                    {
                                        IPv4Packet new_packet = null;

                                        try
                                        {
                                            // As in the IPv6 path, a parse failure leaves
                                            // new_packet null and the frame is skipped.
                                            new_packet = new IPv4Packet(new PacketDotNet.Utils.ByteArraySegment(g_packet.Payload));
                                        }
                                        catch { }

                                        if (new_packet != null)
                                        {
                                            // An inner IPv4 destination equal to the reference
                                            // address gives uplink, matched on the destination
                                            // port.
                                            if (new_packet.DestinationAddress.Equals(IPAddress.Parse(referenceIp)) == true)
                                            {
                                                var payload = new_packet.PayloadPacket;

                                                if (payload is UdpPacket)
                                                {
                                                    int src_port = (payload as UdpPacket).SourcePort;
                                                    int dest_port = (payload as UdpPacket).DestinationPort;

                                                    string[] range = referenceport.Split('-');

                                                    if (range.Length > 1)
                                                    {
                                                        if ((ushort.Parse(range[0]) <= dest_port) && (dest_port <= ushort.Parse(range[1])))
                                                        {
                                                            DecodeRTCPXRPacket(
                                                                oldpacket,
                                                                new_packet.SourceAddress,
                                                                src_port,
                                                                new_packet.DestinationAddress,
                                                                dest_port,
                                                                payload.PayloadData,
                                                                true);
                                                        }
                                                    }
                                                    else if (ushort.Parse(range[0]) == dest_port)
                                                    {
                                                        DecodeRTCPXRPacket(
                                                            oldpacket,
                                                            new_packet.SourceAddress,
                                                            src_port,
                                                            new_packet.DestinationAddress,
                                                            dest_port,
                                                            payload.PayloadData,
                                                            true);
                                                    }
                                                }
                                            }
                                            else if (new_packet.SourceAddress.Equals(IPAddress.Parse(referenceIp)) == true)
                                            {
                                                // An inner IPv4 source equal to the reference
                                                // address gives downlink, matched on the source
                                                // port.
                                                var payload = new_packet.PayloadPacket;

                                                if (payload is UdpPacket)
                                                {
                                                    int src_port = (payload as UdpPacket).SourcePort;
                                                    int dest_port = (payload as UdpPacket).DestinationPort;

                                                    string[] range = referenceport.Split('-');

                                                    if (range.Length > 1)
                                                    {
                                                        // Inclusive range test on the source port, using the
                                                        // same "low-high" form as the uplink case.
                                                        if ((ushort.Parse(range[0]) <= src_port) && (src_port <= ushort.Parse(range[1])))
                                                        {
                                                            DecodeRTCPXRPacket(
                                                                oldpacket,
                                                                new_packet.SourceAddress,
                                                                src_port,
                                                                new_packet.DestinationAddress,
                                                                dest_port,
                                                                payload.PayloadData, false);
                                                        }
                                                    }
                                                    else if (ushort.Parse(range[0]) == src_port)
                                                    {
                                                        DecodeRTCPXRPacket(
                                                            oldpacket,
                                                            new_packet.SourceAddress,
                                                            src_port,
                                                            new_packet.DestinationAddress,
                                                            dest_port,
                                                            payload.PayloadData,
                                                            false);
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
        /// Parses the inner UDP payload as RTCP XR. It updates the shared block flags and
        /// statistics fields, posts messages about the payload type, and appends a timestamped
        /// RTCPInfo entry to the uplink or downlink list. If parsing returns null, nothing at all
        /// is recorded.
        /// </summary>
        private void DecodeRTCPXRPacket(RawCapture packet, IPAddress srcAddr, int srcPort, IPAddress destAddr, int destPort, byte[] payload, bool isUplink)
        {
            RTCPXRPacket rtp = RTCPXRPacket.parse(payload);

            if (rtp != null)
            {
                // Block types 1, 2 and 3 are each checked against the single blocktype value, so
                // one packet can set at most one of these three flags.
                if (1 == rtp.blocktype)
                {
                    m_verifyLossRLEReport = true;
                }
                if (2 == rtp.blocktype)
                {
                    m_verifyDuplicateRLEReport = true;
                }
                if (3 == rtp.blocktype)
                {
                    m_verifyPktRxTimeReport = true;
                }
                // Each packet with a summary block overwrites all ten statistics fields. Earlier
                // values are not kept or combined.
                if (rtp.summarrystatblock)
                {
                    m_verifyStatSummaryReport = true;
                    m_lossPackets = rtp.lostpkts;
                    m_dupPackets = rtp.duppkts;
                    m_minJitter = rtp.minjitter;
                    m_maxJitter = rtp.maxjitter;
                    m_meanJitter = rtp.meanjitter;
                    m_devJitter = rtp.devjitter;
                    m_minTTLorHL = rtp.minttlorhl;
                    m_maxTTLorHL = rtp.maxttlorhl;
                    m_meanTTLorHL = rtp.meanttlorhl;
                    m_devTTLorHL = rtp.devttlorhl;
                }
                if (rtp.voipmetricblock)
                {
                    m_verifyVoipMetricReport = true;
                }

                // 207 is the RTCP packet type for Extended Reports. An INFORMATION message is
                // posted only when both blocks are present and the type is 207. Any other type
                // posts an ERROR. A type-207 packet that lacks either block posts nothing.
                if ((rtp.voipmetricblock) && (rtp.summarrystatblock) && (207 == rtp.payloadType))
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "RTCP-XR Packet found with Payload type: " + rtp.payloadType + " Includes 'Statistics Summary Report Block' and 'VoIP Metrics Report Block' ");
                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "RTCP-XRs Statistics Summary Report Block has fields: lost_packets=" + rtp.lostpkts + ", dup_packets=" + rtp.duppkts + ", min_jitter=" + rtp.minjitter + ", max_jitter=" + rtp.maxjitter + ", mean_jitter=" + rtp.meanjitter + ", min_ttl_or_hl=" + rtp.minttlorhl + ", max_ttl_or_hl=" + rtp.maxttlorhl + ", mean_ttl_or_hl=" + rtp.meanttlorhl + " and dev_ttl_or_hl " + rtp.devttlorhl);
                }
                else if (207 != rtp.payloadType)
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "RTCP-XR Packet found with incorrect Payload type: " + rtp.payloadType);
                }
            }

            // The packet is listed for interval checking whenever it parses, even if its payload
            // type was reported as incorrect above.
            if (rtp != null)
            {
                if (isUplink)
                {
                    RTCPInfo item = new RTCPInfo();

                    // The capture timestamp stored here is what VerifySingleDirectionXRPacketInfo
                    // uses to measure the gaps between packets.
                    item.TimeStamp = packet.Timeval.Date;
                    item.SourceIPAddress = srcAddr.ToString();
                    item.SourcePort = srcPort;
                    item.DestinationIPAddress = destAddr.ToString();
                    item.DestinationPort = destPort;

                    rtcpxrLog.UplinkPacketList.Add(item);
                }
                else
                {
                    RTCPInfo item = new RTCPInfo();

                    item.TimeStamp = packet.Timeval.Date;
                    item.SourceIPAddress = srcAddr.ToString();
                    item.SourcePort = srcPort;
                    item.DestinationIPAddress = destAddr.ToString();
                    item.DestinationPort = destPort;

                    rtcpxrLog.DownlinkPacketList.Add(item);
                }
            }
        }

        /// <summary>
        /// Needs at least two packets, otherwise it returns false. It walks the list in capture
        /// order and compares each gap with Interval. For example, with Interval 2000 and tolerance
        /// 200, a 2150 ms gap passes (deviation 150) and a 2250 ms gap fails (deviation 250). The
        /// first failing gap ends the check.
        /// </summary>
        private Boolean VerifySingleDirectionXRPacketInfo(List<RTCPInfo> packetList, Transferdirection direction)
        {
            if (packetList.Count == 0)
            {
                TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "No matching " + direction.ToString() + " RTCPXR packets found (not expected)");
                return false;
            }
            else if (packetList.Count == 1)
            {
                TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "Only 1 matching " + direction.ToString() + " RTCPXR packet found (not expected)");
                return false;
            }

            // The first entry is the starting point and is not compared with anything itself.
            RTCPInfo rtcpBaseInfo = packetList[0];

            System.DateTime previousTimeStamp = rtcpBaseInfo.TimeStamp;

            foreach (RTCPInfo info in packetList)
            {
                // Skips the starting entry so that its gap with itself is not measured.
                if (info == rtcpBaseInfo)
                {
                    continue;
                }

                // The gap is truncated to whole milliseconds before comparing. Because the
                // absolute deviation is used, gaps that are too short fail just like gaps that are
                // too long.
                TimeSpan ts = info.TimeStamp - previousTimeStamp;

                if (Math.Abs((int)ts.TotalMilliseconds - Interval) > IntervalTolerance)
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "RTCPXR packet interval " + (int)ts.TotalMilliseconds + " msecs exceeds " + IntervalTolerance + " msecs (not expected)");
                    return false;
                }

                // Each gap is measured from the entry just before it, not from the first entry, so
                // small deviations do not add up across the list.
                previousTimeStamp = info.TimeStamp;
            }

            TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "All RTCPXR packet intervals are within " + IntervalTolerance + " msecs (expected)");
            return true;
        }

        #region VerifyRTCPXRPacket
        /// <summary>
        /// Checks the list or lists chosen by PDirection. Uplink or Downlink checks one list, and
        /// BiDirectional requires both to pass. Each outcome posts a DEBUG message, and true is
        /// returned only if every required list passed.
        /// </summary>
        private Boolean VerifyRTCPXRPacket()
        {
            Boolean UplinkVerified;

            Boolean DownlinkVerified;

            if (PDirection.Equals(Transferdirection.Uplink))
            {
                // PDirection is passed only so the helper's messages can name the direction being
                // checked.
                if (VerifySingleDirectionXRPacketInfo(rtcpxrLog.UplinkPacketList, PDirection))
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "Successfully Verified, the RTCPXR Info (Uplink) is Expected");
                }
                else
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "The RTCPXR Info (Uplink) is not Expected, Verification Failed");
                    return false;
                }
            }
            else if (PDirection.Equals(Transferdirection.Downlink))
            {
                if (VerifySingleDirectionXRPacketInfo(rtcpxrLog.DownlinkPacketList, PDirection))
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "Successfully Verified, the RTCPXR Info (Downlink) is Expected");
                }
                else
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "The RTCPXR Info (Downlink) is not Expected, Verification Failed");
                    return false;
                }
            }
            else if (PDirection.Equals(Transferdirection.BiDirectional))
            {
                // Both directions are evaluated before the result is tested, so each list posts
                // its own DEBUG messages even when the other fails.
                UplinkVerified = VerifySingleDirectionXRPacketInfo(rtcpxrLog.UplinkPacketList, Transferdirection.Uplink);
                DownlinkVerified = VerifySingleDirectionXRPacketInfo(rtcpxrLog.DownlinkPacketList, Transferdirection.Downlink);

                if (UplinkVerified && DownlinkVerified)
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "Successfully Verified, the RTCPXR Info (Bidirectional) is Expected");
                }
                else
                {
                    // When both lists fail, a single bidirectional message is posted. Otherwise
                    // the message names the one direction that failed.
                    if (!UplinkVerified && !DownlinkVerified)
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "The RTCPXR Info (Bidirectional) is not Expected, Verification Failed");
                    }
                    else
                        if (!UplinkVerified)
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "The RTCPXR Info (Uplink) is not Expected, Verification Failed");
                        }
                        else if (!DownlinkVerified)
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "The RTCPXR Info (Downlink) is not Expected, Verification Failed");
                        }

                    return false;
                }
            }

            // Reached only when the required list or lists passed.
            return true;
        }
        #endregion

    }
}
