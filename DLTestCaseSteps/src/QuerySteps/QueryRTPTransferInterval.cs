/*
 * Query checks the configured peer address and port, finds the newest capture under the result
 * folder, and replays it frame by frame through AnalyzePacketLog. AnalyzePacketLog unwraps each
 * outer UDP payload and files matching inner packets into rtpLog as uplink or downlink, by whether
 * the peer is their destination or their source. The rtpLog field is the state the steps share:
 * Query replaces it, AnalyzePacketLog fills it, SaveRTPLog writes it to the next numbered file,
 * and VerifyRTPTransferInterval reads it. These helpers therefore only work in that order, after
 * Query has created the log. The verdict judges pairwise or mean spacing according to Verification
 * and one or both lists according to Direction, and Error mirrors the last completed verdict.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ComponentModel;
using System.Xml.Serialization;
using DevelopmentLibraryServices;
using DLTestCase;
using DLTestCaseSteps.Util;
using DLTestCaseSteps.DTO;
using DLTestCaseSteps.TansportLayer;
using System.Net;
using PcapService = DevelopmentLibraryServices.SS.Network.RTPUtil.PcapService;
using VoLTEUtility = DevelopmentLibraryServices.SS.Network.RTPUtil.VoLTEUtility;
using static DevelopmentLibraryServices.SS.Network.RTPUtil.CaptureDeviceExtensions;


namespace DLTestCaseSteps.QuerySteps
{
    /// <summary>
    /// Test step that reads the latest Ethernet capture, collects tunneled voice packets per
    /// direction, saves their capture times and checks their spacing against Interval within the
    /// tolerances.
    /// </summary>
    public class QueryRTPTransferInterval : CQuery
    {

        /// <summary>
        /// Query joins this folder name to TCRef.ResultFolder and passes it, with the file name
        /// below, to FindLatestEthernetPacketLog. An empty path coming back is treated as no
        /// capture, and the run fails.
        /// </summary>
        string resultDirectoryName = "EthernetPacketLog";
        string resultFileName = "EthernetPacket";

         // The Definition of RTP Transfer Interval
        #region RTP Transfer Interval

        [Category("Expected Results")]
        [Description("Expected Interval, In Millisecond")]
        public Int32 Interval
        {
            // Interval is in milliseconds and is the centre of the pass window in both
            // VerifyEachTwoInterval and VerifyAverageInterval. The setter takes any Int32 with no
            // range check, and the value is compared with gaps measured as double
            // TotalMilliseconds.
            get { return interval; }
            set { interval = value; }
        }

        /// <summary>
        /// Added to Interval to form the inclusive upper bound, so Interval 20 with ToleranceUpper
        /// 3 allows gaps up to 23 ms. The setter accepts negatives too: ToleranceUpper -3 gives an
        /// upper bound of 17, below the default lower bound of 18, and then no gap or average can
        /// pass.
        /// </summary>
        [Category("Options")]
        [Description("Interval Tolerance, In Millisecond")]
        public Int32 ToleranceUpper
        {
            get { return toleranceUpper; }
            set { toleranceUpper = value; }
        }

        /// <summary>
        /// Subtracted from Interval to form the inclusive lower bound, so Interval 20 with
        /// ToleranceLower 5 accepts gaps from 15 ms. The two tolerances are set separately, so the
        /// window need not be centred on Interval.
        /// </summary>
        [Category("Options")]
        [Description("Interval Tolerance, In Millisecond")]
        public Int32 ToleranceLower
        {
            get { return toleranceLower; }
            set { toleranceLower = value; }
        }

        /// <summary>
        /// Read only inside VerifyRTPTransferInterval after collection is finished. It changes how
        /// the lists are judged, never which packets AnalyzePacketLog collects.
        /// </summary>
        [Category("Options")]
        public VerificationType Verification
        {
            get { return verification; }
            set { verification = value; }         
        }
      

        #endregion
       
        /// <summary>
        /// Folder under TCRef.ResultFolder that receives the serialized logs. GetRTPLogFileFullPath
        /// creates it on first use and names each file RTPLogFileName, then a count, then .rtp.
        /// </summary>
        string RTPLogDirectoryName = "RTPLog";
        string RTPLogFileName = "RTPPacket";

        /// <summary>
        /// Stays null until a Query gets past all three input checks. After that it holds the
        /// packets of the most recent run, and a failed check leaves the previous run's log in
        /// place.
        /// </summary>
        RTPLog rtpLog = null;

        // Interval Default Value
        private Int32 interval = 20;
        private Int32 toleranceUpper = 2;
        private Int32 toleranceLower = 2; 
        private VerificationType verification = VerificationType.Average;
        /// <summary>
        /// With the default Average and Uplink settings, only the mean spacing of the uplink list
        /// decides the verdict. AnalyzePacketLog still fills the downlink list, and SaveRTPLog
        /// writes it to the file.
        /// </summary>
        private TransferDirection direction = TransferDirection.Uplink;

        /// <summary>
        /// EachTwo fails on the first consecutive gap outside the window. Average only tests the
        /// mean gap, so uneven spacing can still pass.
        /// </summary>
        public enum VerificationType
        {
            EachTwo,
            Average,
        }

        /// <summary>
        /// Chooses which of rtpLog's lists VerifyRTPTransferInterval checks, and Bidirection needs
        /// both lists to pass. Packet collection ignores this value and always fills both lists.
        /// </summary>
        public enum TransferDirection
        {
            Uplink,
            DownLink,
            Bidirection,
        }

        [Category("Options")]
        public TransferDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }
                
        /// <summary>
        /// Its address family is tested once per run with IsIPv6Address and decides whether
        /// AnalyzePacketLog parses inner packets as IPv6 or IPv4. Inner source and destination
        /// addresses are matched against it through IPAddress.Parse.
        /// </summary>
        private string destinationIP = "fd00:0:20:1:0:4543:484f:1";
        /// <summary>
        /// Held as text so it can be a single port such as "7000" or a dash-separated range such as
        /// "7000-7010". AnalyzePacketLog splits it on '-' again for every address-matched packet.
        /// </summary>
        private string destinationPort = "7000";

        [Category("Conditions")]
        [Description("Other Party IP, Relative to DUT")]
        public string DestinationIP
        {
            get { return destinationIP; }
            // An address that IsValideIP rejects is dropped silently: the previous value stays,
            // and no exception or message is raised.
            set
            {
                // Verify IP Segment           
                if (VoLTEUtility.Service.IsValideIP(value))
                {
                    destinationIP = value;
                }
            }
        }
        [Category("Conditions")]
        [Description("Other Party Port, Relative to DUT")]
        public string DestinationPort
        {
            get { return destinationPort; }
            // As with the address, a value that VerifyPort rejects leaves the old port text in
            // place without any report. Query runs VerifyPort again before it reads the capture.
            set
            {
                // Verify Port Segment            
                if (VoLTEUtility.Service.VerifyPort(value))
                {
                    destinationPort = value;
                }
            }
        }

        /// <summary>
        /// error starts false and is only changed by Query; the early return for a missing log
        /// leaves it as it was.
        /// </summary>
        bool error = false;
        /// <summary>
        /// Starts true and changes only through the Done setter; Query itself never assigns it.
        /// </summary>
        bool done = true;
        /// <summary>
        /// Browsable(false) keeps Error out of the property grid, and XmlIgnore keeps it out of
        /// XmlSerializer output, so it is never stored with the step's settings.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public override bool Error
        {
            get
            {
                return this.error;
            }
        }
        /// <summary>
        /// Done carries the same attributes, so it is neither shown nor serialized, though other
        /// code can still set it.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public override bool Done
        {
            get
            {
                return this.done;
            }
            set
            {
                done = value;
            }
        }
        /// <summary>
        /// Each input check runs before any file is touched, and each failure sets error, posts one
        /// ERROR and returns Failed. On success the order is: fresh log, read the capture, close
        /// the device, save, then verify. The log file is therefore written before the verdict and
        /// exists for failing runs too.
        /// </summary>
        public override DLSResultEnum Query()
        {          
            // Verify Destination Port
            if (!VoLTEUtility.Service.VerifyPort(DestinationPort))
            {
                error = true;
                TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, String.Format("Destination Port Setting is Invalid"));
                // Returning here, and at the two later early returns, leaves rtpLog as the
                // previous run left it, and no RTP log file is written.
                return DLSResultEnum.Failed;
            }            
            // Verify Destination IP
            if (!VoLTEUtility.Service.IsValideIP(DestinationIP))
            {
                error = true;
                TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, String.Format("Destination IP Setting is Invalid"));
                return DLSResultEnum.Failed;
            }            
            // File Path of EthernetPacketLog Directory
            string resultDirectory = TCRef.ResultFolder + "\\" + resultDirectoryName;
            
            // Find the File Path of Latest Ethernet Packet Log File
            string fileFullPath = VoLTEUtility.Service.FindLatestEthernetPacketLog(resultDirectory, resultFileName);

            // If EthernetPacketLog did not Exist, Test Failed
            if (fileFullPath.Equals(""))
            {
                error = true;
                TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, String.Format("Ethernet Packet Log does not Exist, Verification Failed"));
                return DLSResultEnum.Failed;
            }

            // A new log is created on each Query so that packets from an earlier run are not
            // counted again.
            rtpLog = new RTPLog();
               
            // Start to Read Pcap File
            var device = PcapService.Service.StartToReadCaptureFile(fileFullPath);           

            // Analyze Packet Captured
            AnalyzePacketLog(device);

            // Stop to Read Pcap File
            PcapService.Service.StopReadingCaptureFile(device);

            // Serialize the RTP Log to File
            SaveRTPLog();

            // Verify the RTP Transfer Interval
            if (VerifyRTPTransferInterval())
            {
                // error is reset on every completed verification, so a failure from an earlier
                // Query does not stick once a later run passes.
                error = false;
                return DLSResultEnum.Pass;
            }
            else
            {
                error = true;
                return DLSResultEnum.Failed;
            }
        }

        /// <summary>
        /// Paths are joined with a literal backslash. The count from GetFiles includes every .rtp
        /// file in the folder, whatever its name, so any such file also advances the index.
        /// </summary>
        private string GetRTPLogFileFullPath()
        {
            // File Path of RTPPacketLog Directory
            string resultDirectory = TCRef.ResultFolder + "\\" + RTPLogDirectoryName;
            // CreateDirectory is needed before GetFiles, which throws on a missing directory.
            if (!Directory.Exists(resultDirectory))
            {
                Directory.CreateDirectory(resultDirectory);
            }

            // Find Bin Log File Next Index
            string[] files = Directory.GetFiles(resultDirectory, "*.rtp", SearchOption.TopDirectoryOnly);
            // The next file index is the number of existing .rtp files, so RTPPacket0.rtp, then
            // RTPPacket1.rtp and so on; if a file has been deleted, a later name can collide with
            // one already there.
            string nextBinLogFileName = RTPLogFileName + files.Length + ".rtp";

            // File Name Result
            string resultFileFullPath = resultDirectory + "\\" + nextBinLogFileName;

            return resultFileFullPath;
        }

        /// <summary>
        /// Writes the whole rtpLog, both direction lists, whatever Direction is set to. It must run
        /// after AnalyzePacketLog, since it only serializes what is already in the log.
        /// </summary>
        private void SaveRTPLog()
        {
            string resultFileFullPath = GetRTPLogFileFullPath();

            // Serialize the RTP Log Data Structure to File
            XmlSerializerService.Service.SerializeToFile(rtpLog, resultFileFullPath);
        }

        /// <summary>
        /// For each frame it walks Ethernet, outer UDP, tunnel payload, inner IP, inner UDP and
        /// RTP, and skips the frame at the first layer that does not match. A frame adds at most
        /// one RTPInfo, to one list, and entries go in the order the file yields them, which the
        /// interval checks rely on.
        /// </summary>
        private void AnalyzePacketLog(SharpPcap.ICaptureDevice device)
        {
            // Check If IP Address is IPv6 Address
            bool isIPv6 = VoLTEUtility.Service.IsIPv6Address(DestinationIP);
                       
            SharpPcap.RawCapture rawPacket = null;
            // A null from GetNextPacket ends the loop. The device is opened and closed by Query,
            // not here.
            while ((rawPacket = device.GetNextPacket()) != null)
            {
                // Frames with any other link layer are passed over without parsing.
                if (rawPacket.LinkLayerType == PacketDotNet.LinkLayers.Ethernet)
                {
                    // Analyze IP Header
                    PacketDotNet.Packet packet = PacketDotNet.Packet.ParsePacket(rawPacket.LinkLayerType, rawPacket.Data);
                    // Only an outer UDP layer is examined, so frames whose outer transport is TCP,
                    // or that have none, are skipped.
                    PacketDotNet.UdpPacket udpPacket = packet.Extract<PacketDotNet.UdpPacket>();
                    if (udpPacket != null)
                    {
                        if (udpPacket.PayloadData != null)
                        {
                            // Extract Payload From UDP
                            GTPPacket gtp = GTPPacket.parse(udpPacket.PayloadData);

                            // GTPPacket.parse is given every outer UDP payload, whatever its
                            // ports. A null result skips the frame, but anything the parse throws
                            // is not caught in this loop or by Query.
                            if(gtp != null)
                            {
                                // Get IP Version
                                int ipVersion = BigEndianBitsConverter.BigEndianBitsToUInt4(gtp.Payload, 0);

                                // The value compared with 6 and 4 below is the IP version read
                                // from the start of the tunnel payload. Because isIPv6 is fixed by
                                // DestinationIP, a run only looks at one family: with an IPv6 peer
                                // every IPv4 inner packet is skipped, and the other way round.
                                if (isIPv6)
                                {
                                    // IPv6
                                    if (ipVersion == 6)
                                    {                                        
                                        PacketDotNet.IPv6Packet ipv6Packet = null;
                                        try
                                        {
                                            // A payload that PacketDotNet cannot parse as IPv6 is
                                            // dropped here, and the loop goes on to the next
                                            // packet.
                                            ipv6Packet = new PacketDotNet.IPv6Packet(new PacketDotNet.Utils.ByteArraySegment(gtp.Payload));
                                        }
                                        catch  // Payload Length Wrong, Drop
                                        { }
                                        if(ipv6Packet != null)
                                        {                                            
                                            // If Destination IP Equal to Verification IP, Source IP is Uplink
                                            if (ipv6Packet.DestinationAddress.Equals(IPAddress.Parse(DestinationIP)))
                                            {
                                                PacketDotNet.Packet uplinkPayloadPacket = ipv6Packet.PayloadPacket;
                                                // An inner packet carried over anything but UDP,
                                                // such as TCP, is not counted in either direction.
                                                if (uplinkPayloadPacket is PacketDotNet.UdpPacket)
                                                {                                                    
                                                    // Uplink traffic is matched on the inner destination
                                                    // port, because the configured port belongs to the
                                                    // other party that receives it.
                                                    UInt16 uplinkDestPort = (uplinkPayloadPacket as PacketDotNet.UdpPacket).DestinationPort;
                                                    // DestinationPort is either a single port or an
                                                    // inclusive "low-high" range; parts after the second
                                                    // dash are ignored.
                                                    string[] destinationPortShells = DestinationPort.Split(new char[] { '-' });
                                                    if (destinationPortShells.Length > 1)
                                                    {
                                                        // A range end outside 0 to 65535 or not numeric
                                                        // makes UInt16.Parse throw here, which this loop
                                                        // does not catch.
                                                        if (UInt16.Parse(destinationPortShells[0]) <= uplinkDestPort && uplinkDestPort <= UInt16.Parse(destinationPortShells[1]))
                                                        {
                                                            // Analyze RTP Payload
                                                            RTPPacket rtpPacket = RTPPacket.parse(uplinkPayloadPacket.PayloadData);
                                                            // A null from RTPPacket.parse means the payload was
                                                            // not taken as RTP, and the frame is dropped even
                                                            // though address and port matched. The parsed packet
                                                            // serves only as this test; none of its fields are
                                                            // stored.
                                                            if (rtpPacket != null)
                                                            {
                                                                // The capture timestamp is stored, not the RTP
                                                                // header time, so spacing includes any delay up to
                                                                // the capture point.
                                                                rtpLog.UplinkPacketList.Add(new RTPInfo() { TimeStamp = rawPacket.Timeval.Date });
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                            // With no dash, the whole text must parse to exactly
                                                            // the port, so "7000" matches 7000 only. A range
                                                            // such as "7000-7010" matches 7000, 7005 and 7010
                                                            // but not 7011.
                                                            if (UInt16.Parse(destinationPortShells[0]) == uplinkDestPort)
                                                            {
                                                                // Analyze RTP Payload
                                                                RTPPacket rtpPacket = RTPPacket.parse(uplinkPayloadPacket.PayloadData);
                                                                if (rtpPacket != null)
                                                                {
                                                                    rtpLog.UplinkPacketList.Add(
                                                                        new RTPInfo()
                                                                        {
                                                                            TimeStamp = rawPacket.Timeval.Date
                                                                        }
                                                                        );

                                                                }
                                                            }
                                                    }
                                                }
                                            }
                                            else if (ipv6Packet.SourceAddress.Equals(IPAddress.Parse(DestinationIP)))  // Downlink Packet
                                            {                                               
                                                // Downlink is the mirror case: the other party is
                                                // the inner source, so the port is compared with the
                                                // inner UDP source port rather than the destination
                                                // port.
                                                PacketDotNet.Packet downlinkPayloadPacket = ipv6Packet.PayloadPacket;
                                                if (downlinkPayloadPacket is PacketDotNet.UdpPacket)
                                                {                                                    
                                                    UInt16 downlinkSourcePort = (downlinkPayloadPacket as PacketDotNet.UdpPacket).SourcePort;
                                                    string[] destinationPortShells = DestinationPort.Split(new char[] { '-' });
                                                    if (destinationPortShells.Length > 1)
                                                    {
                                                        // A reversed range such as "7010-7000" can never
                                                        // satisfy both comparisons, so it matches no packet
                                                        // here, and the same holds on the uplink side.
                                                        if (UInt16.Parse(destinationPortShells[0]) <= downlinkSourcePort && downlinkSourcePort <= UInt16.Parse(destinationPortShells[1]))
                                                        {
                                                            // Analyze RTP Payload
                                                            RTPPacket rtpPacket = RTPPacket.parse(downlinkPayloadPacket.PayloadData);
                                                            if (rtpPacket != null)
                                                            {
                                                                rtpLog.DownlinkPacketList.Add(new RTPInfo() { TimeStamp = rawPacket.Timeval.Date });
                                                            }
                                                        }                                                        
                                                    }
                                                    else
                                                    {
                                                            if (UInt16.Parse(destinationPortShells[0]) == downlinkSourcePort)
                                                            {
                                                                // Analyze RTP Payload
                                                                RTPPacket rtpPacket = RTPPacket.parse(downlinkPayloadPacket.PayloadData);
                                                                if (rtpPacket != null)
                                                                {
                                                                    rtpLog.DownlinkPacketList.Add(
                                                                        new RTPInfo()
                                                                        {
                                                                            TimeStamp = rawPacket.Timeval.Date
                                                                        }
                                                                        );
                                                                }
                                                            }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // IPv4
                                    if (ipVersion == 4)
                                    {
                                        // IPv4 handling repeats the IPv6 branch step for step: the
                                        // same uplink-first address test, port matching and RTP
                                        // check, with only the header type different.
                                        PacketDotNet.IPv4Packet ipv4Packet = null;
                                        try
                                        {
                                            // A malformed IPv4 payload is dropped here in the same
                                            // way as an IPv6 one.
                                            ipv4Packet = new PacketDotNet.IPv4Packet(new PacketDotNet.Utils.ByteArraySegment(gtp.Payload));
                                        }
                                        catch { }  // Payload Length Wrong, Drop
                                        if(ipv4Packet != null)
                                        {
                                            // Uplink
                                            if (ipv4Packet.DestinationAddress.Equals(IPAddress.Parse(DestinationIP)))
                                            {
                                                PacketDotNet.Packet uplinkPayloadPacket = ipv4Packet.PayloadPacket;
                                                if (uplinkPayloadPacket is PacketDotNet.UdpPacket)
                                                {
                                                    UInt16 uplinkDestPort = (uplinkPayloadPacket as PacketDotNet.UdpPacket).DestinationPort;
                                                    string[] destinationPortShells = DestinationPort.Split(new char[] { '-' });
                                                    if (destinationPortShells.Length > 1)
                                                    {
                                                        if (UInt16.Parse(destinationPortShells[0]) <= uplinkDestPort && uplinkDestPort <= UInt16.Parse(destinationPortShells[1]))
                                                        {
                                                            // Analyze RTP Payload
                                                            RTPPacket rtpPacket = RTPPacket.parse(uplinkPayloadPacket.PayloadData);
                                                            if (rtpPacket != null)
                                                            {
                                                                rtpLog.UplinkPacketList.Add(new RTPInfo() { TimeStamp = rawPacket.Timeval.Date });
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                            if (UInt16.Parse(destinationPortShells[0]) == uplinkDestPort)
                                                            {
                                                                // Analyze RTP Payload
                                                                RTPPacket rtpPacket = RTPPacket.parse(uplinkPayloadPacket.PayloadData);
                                                                if (rtpPacket != null)
                                                                {
                                                                    rtpLog.UplinkPacketList.Add(
                                                                        new RTPInfo()
                                                                        {
                                                                            TimeStamp = rawPacket.Timeval.Date
                                                                        }
                                                                        );

                                                                }
                                                            }
                                                    }
                                                }
                                            }
                                            else if (ipv4Packet.SourceAddress.Equals(IPAddress.Parse(DestinationIP)))  // Downlink Packet
                                            {
                                                // IPv4 downlink is matched when the inner source is
                                                // DestinationIP, then on the inner UDP source port.
                                                PacketDotNet.Packet downlinkPayloadPacket = ipv4Packet.PayloadPacket;
                                                if (downlinkPayloadPacket is PacketDotNet.UdpPacket)
                                                {
                                                    UInt16 downlinkSourcePort = (downlinkPayloadPacket as PacketDotNet.UdpPacket).SourcePort;
                                                    string[] destinationPortShells = DestinationPort.Split(new char[] { '-' });
                                                    if (destinationPortShells.Length > 1)
                                                    {
                                                        if (UInt16.Parse(destinationPortShells[0]) <= downlinkSourcePort && downlinkSourcePort <= UInt16.Parse(destinationPortShells[1]))
                                                        {
                                                            // Analyze RTP Payload
                                                            RTPPacket rtpPacket = RTPPacket.parse(downlinkPayloadPacket.PayloadData);
                                                            if (rtpPacket != null)
                                                            {
                                                                rtpLog.DownlinkPacketList.Add(new RTPInfo() { TimeStamp = rawPacket.Timeval.Date });
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                            if (UInt16.Parse(destinationPortShells[0]) == downlinkSourcePort)
                                                            {
                                                                // Analyze RTP Payload
                                                                RTPPacket rtpPacket = RTPPacket.parse(downlinkPayloadPacket.PayloadData);
                                                                if (rtpPacket != null)
                                                                {
                                                                    rtpLog.DownlinkPacketList.Add(
                                                                        new RTPInfo()
                                                                        {
                                                                            TimeStamp = rawPacket.Timeval.Date
                                                                        }
                                                                        );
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
        }

        /// <summary>
        /// Example with the defaults: capture times 0, 20, 41 and 65 ms give gaps of 20 and 21,
        /// which pass, then 24, which is posted and returns false. Entries out of time order give a
        /// negative gap, which fails any window whose lower bound is above it.
        /// </summary>
        bool VerifyEachTwoInterval(List<RTPInfo> packetList, bool isUplink)
        {
            RTPInfo formerPacket = null;
            // A single packet has no gaps, so the loop never runs and the check passes; only an
            // empty list warns and fails.
            if (packetList.Count > 0)
            {                
                formerPacket = packetList[0];
                // Starting at index 1 gives Count - 1 comparisons, so four packets give three
                // gaps.
                for (int i = 1; i < packetList.Count; i++)
                {
                    // TotalMilliseconds keeps fractions, so with the defaults a gap of 22.4 ms
                    // fails while exactly 22 ms passes.
                    double interval = (packetList[i].TimeStamp - formerPacket.TimeStamp).TotalMilliseconds;
                    // The pass window is [Interval - ToleranceLower, Interval + ToleranceUpper],
                    // inclusive at both ends: with the defaults 20, 2 and 2 that is 18 to 22 ms.
                    if (Interval - ToleranceLower <= interval && interval <= Interval + ToleranceUpper)
                    {
                        // The reference only moves on when a gap passes, and the first gap outside
                        // the window stops the check with false, so only the first offending gap
                        // is reported.
                        formerPacket = packetList[i];
                    }
                    else
                    {
                        // isUplink only chooses the message text; the check is the same for both
                        // lists.
                        if (isUplink)
                        {
                            TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, String.Format("The Time Interval between Two RTP Packets (Uplink) is {0} Milliseconds", interval));    
                        }
                        else
                        {
                            TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, String.Format("The Time Interval between Two RTP Packets (Downlink) is {0} Milliseconds", interval));    
                        }
                        return false;
                    }
                }
                // Reached only when every gap was inside the window.
                return true;
            }
            else
            {
                // The caller posts its own ERROR after this WARNING, so an empty list produces two
                // messages.
                TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.WARNING, String.Format("No RTP Packet Found"));
                return false; 
            }                        
        }

        /// <summary>
        /// Example with the defaults: packets at 0, 5 and 45 ms span 45 ms over 2 gaps, an average
        /// of 22.5, which fails. Packets at 0, 5 and 40 average exactly 20 and pass, despite gaps
        /// of 5 and 35. A failure here gives no per-gap detail, only the INFORMATION line with the
        /// average.
        /// </summary>
        bool VerifyAverageInterval(List<RTPInfo> packetList, bool isUplink)
        {
            RTPInfo formerPacket = null;
            // At least two packets are needed to form one gap; with zero or one this returns false
            // and posts no message, unlike the pairwise check.
            if (packetList.Count > 1)
            {
                formerPacket = packetList[0];

                double totalInterval = 0;
                // The span is taken from the first and last entries, so it depends on capture
                // order; if the last entry is earlier than the first, the span and the average
                // come out negative.
                totalInterval = (packetList[packetList.Count - 1].TimeStamp - packetList[0].TimeStamp).TotalMilliseconds;
                
                // Mean spacing is first-to-last span over the gap count, so only the end
                // timestamps matter: 11 packets spanning 200 ms give 200 / 10 = 20 ms, however
                // uneven the gaps between them.
                double averageInterval = totalInterval / (packetList.Count - 1);

                // The average is posted as INFORMATION before the window test, so it is reported
                // whether the check passes or fails.
                if (isUplink)
                {
                    TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, String.Format("The Average Time Interval between RTP Packets (Uplink) is {0} Milliseconds", averageInterval));
                }
                else
                {
                    TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, String.Format("The Average Time Interval between RTP Packets (Downlink) is {0} Milliseconds", averageInterval));
                }

                // The same inclusive window as the pairwise check, applied once to the mean.
                if (Interval - ToleranceLower <= averageInterval && averageInterval <= Interval + ToleranceUpper)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Branches first on Verification, then on Direction. Each failing branch returns false
        /// right after its ERROR, and each passing branch posts a RESULT and falls through to the
        /// final return.
        /// </summary>
        bool VerifyRTPTransferInterval()
        {
            // Each Two Packet
            if (Verification.Equals(VerificationType.EachTwo))
            {
                if (Direction.Equals(TransferDirection.Uplink))
                {
                    if (VerifyEachTwoInterval(rtpLog.UplinkPacketList, true))
                    {
                        TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.RESULT, String.Format("Successfully Verified, the Time Interval between Two Uplink RTP Packets is Expected ({0})", Interval));
                    }
                    else
                    {
                        // By this point VerifyEachTwoInterval has already posted the offending gap
                        // or a missing-packet warning; this ERROR gives the overall verdict.
                        TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, String.Format("The Time Interval between Two Uplink RTP Packets is Unexpected, Verification Failed"));
                        return false;
                    }
                }
                else if (Direction.Equals(TransferDirection.DownLink))
                {
                    if (VerifyEachTwoInterval(rtpLog.DownlinkPacketList, false))
                    {
                        TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.RESULT, String.Format("Successfully Verified, the Time Interval between Two Downlink RTP Packets is Expected ({0})", Interval));
                    }
                    else
                    {
                        TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, String.Format("The Time Interval between Two Downlink RTP Packets is Unexpected, Verification Failed"));
                        return false;
                    }
                }
                else if (Direction.Equals(TransferDirection.Bidirection))
                {
                    // Both directions are always checked, with no short-circuit, so each one posts
                    // its own FAIL or WARNING message before the combined verdict.
                    bool uplinkResult = VerifyEachTwoInterval(rtpLog.UplinkPacketList, true);
                    bool downlinkResult = VerifyEachTwoInterval(rtpLog.DownlinkPacketList, false);
                    if (uplinkResult && downlinkResult)
                    {
                        TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.RESULT, String.Format("Successfully Verified, the Time Interval between Two RTP Packets is Expected ({0}) for Bidirection", Interval));
                    }
                    else
                    {
                        // The message names the side that failed: both, only downlink when
                        // uplinkResult is true, otherwise only uplink.
                        if (!uplinkResult && !downlinkResult)
                        {
                            TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, String.Format("The Time Interval between Two RTP Packets is Unexpected for Bidirection, Verification Failed"));
                        }
                        else if (uplinkResult)
                        {
                            TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, String.Format("The Time Interval between Two Downlink RTP Packets is Unexpected, Verification Failed"));
                        }
                        else
                        {
                            TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, String.Format("The Time Interval between Two Uplink RTP Packets is Unexpected, Verification Failed"));
                        }
                        return false;
                    }
                }
            }
            else // Average Packet
            {
                // Reached for Average and for any other Verification value that is not EachTwo.
                if (Direction.Equals(TransferDirection.Uplink))
                {
                    if (VerifyAverageInterval(rtpLog.UplinkPacketList, true))
                    {
                        TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.RESULT, String.Format("Successfully Verified, the Average Time Interval between Two Uplink RTP Packets is Expected ({0})", Interval));
                    }
                    else
                    {
                        // With fewer than two packets, VerifyAverageInterval returns false without
                        // a message, so this ERROR is then the only sign of an empty or one-packet
                        // list.
                        TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, String.Format("The Average Time Interval between Two Uplink RTP Packets is Unexpected, Verification Failed"));
                        return false;
                    }
                }
                else if (Direction.Equals(TransferDirection.DownLink))
                {
                    if (VerifyAverageInterval(rtpLog.DownlinkPacketList, false))
                    {
                        TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.RESULT, String.Format("Successfully Verified, the Average Time Interval between Two Downlink RTP Packets is Expected ({0})", Interval));
                    }
                    else
                    {
                        TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, String.Format("The Average Time Interval between Two Downlink RTP Packets is Unexpected, Verification Failed"));
                        return false;
                    }
                }
                else if (Direction.Equals(TransferDirection.Bidirection))
                {
                    // Both averages are computed, each posting its INFORMATION line, before the
                    // combined result is judged.
                    bool uplinkResult = VerifyAverageInterval(rtpLog.UplinkPacketList, true);
                    bool downlinkResult = VerifyAverageInterval(rtpLog.DownlinkPacketList, false);
                    if (uplinkResult && downlinkResult)
                    {
                        TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.RESULT, String.Format("Successfully Verified, the Average Time Interval between Two RTP Packets is Expected ({0}) for Bidirection", Interval));
                    }
                    else
                    {
                        // Message selection mirrors the pairwise branch: both sides, downlink
                        // only, or uplink only.
                        if (!uplinkResult && !downlinkResult)
                        {
                            TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, String.Format("The Average Time Interval between Two RTP Packets is Unexpected for Bidirection, Verification Failed"));
                        }
                        else if (uplinkResult)
                        {
                            TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, String.Format("The Average Time Interval between Two Downlink RTP Packets is Unexpected, Verification Failed"));
                        }
                        else
                        {
                            TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, String.Format("The Average Time Interval between Two Uplink RTP Packets is Unexpected, Verification Failed"));
                        }
                        // Any failing direction fails the whole step, and Query then sets error
                        // and returns Failed.
                        return false;
                    }
                }
            }
            // A step with no matching direction branch reaches this and passes without any check.
            return true;
        }
    }
}
