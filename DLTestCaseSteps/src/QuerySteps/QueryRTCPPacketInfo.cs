/*
 * Reads a packet capture file, picks out RTCP packets carried inside GTP over UDP that go to or
 * come from a reference IP and port, and checks that they arrive at a steady interval. Query
 * drives the whole run: it validates the settings, chooses the capture file, creates a fresh
 * RTCPLog, and lets AnalyzePacketLog walk every packet. AnalyzePacketLog hands each match to
 * DecodeRTCPPacket, which adds a record to the uplink or downlink list of the shared rtcpLog
 * field. The log is then saved with XmlSerializerService. Finally VerifyRTCPPacket checks the gaps
 * between consecutive records for the configured Direction against Interval and IntervalTolerance.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;

using SharpPcap;
using PacketDotNet;

using DevelopmentLibraryServices;
using DLTestCase;
using DLTestCaseSteps.Util;
using System.ComponentModel;
using DLTestCaseSteps.DTO;
using DLTestCaseSteps.TansportLayer;
using PcapService = DevelopmentLibraryServices.SS.Network.RTPUtil.PcapService;
using VoLTEUtility = DevelopmentLibraryServices.SS.Network.RTPUtil.VoLTEUtility;
using static DevelopmentLibraryServices.SS.Network.RTPUtil.CaptureDeviceExtensions;

namespace DLTestCaseSteps.QuerySteps
{
    /// <summary>
    /// This test case is to open the ethernet pcap file, playback and exam the captured packet.
    /// </summary>
    public class QueryRTCPPacketInfo : CQuery
    {
        /// <summary>
        /// Picks which recorded list is verified. Uplink packets are those whose inner destination
        /// address is ReferenceIP. DownLink packets are those whose inner source address is
        /// ReferenceIP. Bidirectional requires both lists to pass.
        /// </summary>
        public enum TransferDirection
        {
            Uplink,
            DownLink,
            Bidirectional
        }

        /// <summary>
        /// Subfolder of TCRef.ResultFolder that is searched for the newest capture when
        /// EthernetPacketLogFile is left blank.
        /// </summary>
        private String resultDirectoryName = "EthernetPacketLog";
        /// <summary>
        /// File name prefix passed to FindLatestEthernetPacketLog together with
        /// resultDirectoryName.
        /// </summary>
        private String resultFileName = "EthernetPacket"; //Ethernet Packet Log file with extension of pcap and name Ethernet_[0-9]...[0-9].pcap created by Packet Log in TCL Shell
        /// <summary>
        /// Subfolder that receives the saved RTCP log, under RTCPResultLogFolder or, when that is
        /// blank, under TCRef.ResultFolder.
        /// </summary>
        private String RTCPLogDirectoryName = "RTCPLog";
        /// <summary>
        /// Prefix of the saved log; GetRTCPLogFileFullPath appends a counter and the .rtcp
        /// extension to it.
        /// </summary>
        private String RTCPLogFileName = "RTCPPacket"; //RTCP Log file with extension of rtcp and name RTCPPacket_[0-9]...[0-9].rtcp created by Script
        /// <summary>
        /// Stays null until Query creates it; DecodeRTCPPacket, SaveRTCPLog and VerifyRTCPPacket
        /// all depend on Query having set it first.
        /// </summary>
        private RTCPLog rtcpLog = null;

        #region Properties

        private string referenceIP = "fd00:0:20:1:0:4543:484f:1";
        [Category("Conditions"), Description("Other Party IP, Relative to DUT")]
        public string ReferenceIP
        {
            get { return referenceIP; }
            set
            {
                // A value that IsValideIP rejects is silently dropped and the previous address is
                // kept. No error reaches the caller here; Query checks the address again before it
                // uses it.
                if (VoLTEUtility.Service.IsValideIP(value))
                {
                    referenceIP = value;
                }
            }
        }

        /// <summary>
        /// Holds either a single port such as "7001" or an inclusive range such as "7000-7010".
        /// AnalyzePacketLog splits this text on '-' to tell the two forms apart.
        /// </summary>
        private string referencePort = "7001";
        [Category("Conditions"), Description("Other Party Port, Relative to DUT")]
        public string ReferencePort
        {
            get { return referencePort; }
            set
            {
                // As with ReferenceIP, a value that VerifyPort rejects leaves the previous port
                // string unchanged.
                if (VoLTEUtility.Service.VerifyPort(value))
                {
                    referencePort = value;
                }
            }
        }

        /// <summary>
        /// Expected gap in milliseconds between consecutive RTCP packets in one direction.
        /// </summary>
        private int interval = 2000;
        [Category("Expected Results"), Description("Interval (msecs) between RTCP packets")]
        public int Interval
        {
            get { return interval; }
            set { interval = value; }
        }

        /// <summary>
        /// Largest allowed absolute deviation from Interval. With 2000 and 200, gaps from 1800 to
        /// 2200 ms pass.
        /// </summary>
        private int tolerance = 200;
        [Category("Expected Results"), Description("Tolerance between Intervals (msecs)")]
        public int IntervalTolerance
        {
            get { return tolerance; }
            set { tolerance = value; }
        }

        private TransferDirection direction = TransferDirection.Uplink;
        [Category("Options"), Description("Direction of data transfer packets to examine.")]
        public TransferDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        /// <summary>
        /// When this is null or empty, Query searches for the newest capture on its own instead of
        /// using this path.
        /// </summary>
        private string ethernetPacketLogFile = "";
        [Category("Options"), Description("PCAP file for analysis. If left blank, the latest pcap file under folder \"Result folder\\EthernetPacketLog\\\" will be used")]
        public string EthernetPacketLogFile
        {
            get { return ethernetPacketLogFile; }
            set
            {
                ethernetPacketLogFile = value;
            }
        }

        /// <summary>
        /// When this is empty, the log goes under TCRef.ResultFolder; in both cases the RTCPLog
        /// subfolder is added.
        /// </summary>
        private string rtcpResultLogFolder = "";
        [Category("Options"), Description("Results path Folder for Logs")]
        public string RTCPResultLogFolder
        {
            get { return rtcpResultLogFolder; }
            set
            {
                rtcpResultLogFolder = value;
            }
        }

        /// <summary>
        /// Set by Query on every exit path; callers can only read it.
        /// </summary>
        private bool error = false;
        [System.Xml.Serialization.XmlIgnore]
        [Browsable(false)]
        public override bool Error
        {
            get { return error; }
        }

        /// <summary>
        /// Starts as true, and nothing in this class sets it to false, so the query counts as
        /// finished after a single Query call.
        /// </summary>
        private bool done = true;
        [System.Xml.Serialization.XmlIgnore]
        [Browsable(false)]
        public override bool Done
        {
            get { return done; }
            set { done = value; }
        }
        #endregion

        public override DLSResultEnum Query()
        {
            // The settings are checked again here, because a bad value can reach this point
            // without passing the setters. Any failure returns DLS_ERROR with Error set, before
            // any file is touched.
            if (!VoLTEUtility.Service.VerifyPort(ReferencePort))
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Destination Port Setting is Invalid");
                return DLSResultEnum.DLS_ERROR;
            }

            if (!VoLTEUtility.Service.IsValideIP(ReferenceIP))
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Destination IP Setting is Invalid");
                return DLSResultEnum.DLS_ERROR;
            }

            //Determine Ethernet Packet Log (pcap) file
            String capFile = EthernetPacketLogFile;

            // A blank path means the newest capture under the result folder is used. An empty
            // string from FindLatestEthernetPacketLog means no capture exists, and the run ends
            // with DLS_ERROR.
            if (String.IsNullOrEmpty(capFile))
            {
                //The detailed log file is not specified. By default, $resultfolder/EthernetPacketLog
                String resultFolder = TCRef.ResultFolder + "\\" + resultDirectoryName;
                capFile = VoLTEUtility.Service.FindLatestEthernetPacketLog(resultFolder, resultFileName);
                if (capFile.Equals(""))
                {
                    error = true;
                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Ethernet Packet Log does not Exist, Verification Failed");
                    return DLSResultEnum.DLS_ERROR;
                }
            }

            // A new log for every run keeps packets from an earlier Query call out of this
            // verification.
            rtcpLog = new RTCPLog();
            // The device must be opened before AnalyzePacketLog, which reads until the file runs
            // out, and it is stopped only after the whole file has been read.
            ICaptureDevice device = PcapService.Service.StartToReadCaptureFile(capFile, null);
            AnalyzePacketLog(device);
            PcapService.Service.StopReadingCaptureFile(device, null);

            //Save RTCP log
            SaveRTCPLog();

            // The log was already saved above, so it is written whether verification passes or
            // fails.
            if (VerifyRTCPPacket())
            {
                error = false;
                return DLSResultEnum.DLS_PASS;
            }
            else
            {
                error = true;
                return DLSResultEnum.DLS_ERROR;
            }
        }

        #region Save Log to Output File

        /// <summary>
        /// Builds the output path by numbering files by how many .rtcp files already exist. For
        /// example, with RTCPPacket0.rtcp to RTCPPacket2.rtcp present, the count is 3 and the new
        /// file is RTCPPacket3.rtcp. An empty folder gives RTCPPacket0.rtcp.
        /// </summary>
        private String GetRTCPLogFileFullPath()
        {
            String logFolder;
            if (String.IsNullOrEmpty(RTCPResultLogFolder))
            {
                logFolder = TCRef.ResultFolder + "\\" + RTCPLogDirectoryName;
            }
            else
            {
                logFolder = Path.Combine(RTCPResultLogFolder, RTCPLogDirectoryName);
            }

            // The folder is created first, because Directory.GetFiles throws on a missing
            // directory and the serializer needs a place to write.
            if (!Directory.Exists(logFolder))
            {
                Directory.CreateDirectory(logFolder);
            }

            //Check how many old RTCP log files in logFolder so far, then use the same counter for the newly created
            String[] allRTCPFiles = Directory.GetFiles(logFolder, "*.rtcp", SearchOption.TopDirectoryOnly);
            String desiredLogFileName = RTCPLogFileName + allRTCPFiles.Length.ToString() + ".rtcp";
            return logFolder + "\\" + desiredLogFileName;
        }

        /// <summary>
        /// Writes both the uplink and the downlink lists, whatever Direction is set to, so the
        /// saved file shows all matched traffic.
        /// </summary>
        private void SaveRTCPLog()
        {
            String rtcpLogFileFullPath = GetRTCPLogFileFullPath();
            Util.XmlSerializerService.Service.SerializeToFile(rtcpLog, rtcpLogFileFullPath);
        }
        #endregion

        #region Analyze Packets
        /// <summary>
        /// Step through each packet to decode the contents
        /// </summary>
        /// <param name="device">capture device</param>
        private void AnalyzePacketLog(ICaptureDevice device)
        {
            // The address family of ReferenceIP decides which inner packets are considered at all.
            // An IPv6 reference ignores every version 4 inner packet, and an IPv4 reference
            // ignores every version 6 one.
            bool isIPv6 = VoLTEUtility.Service.IsIPv6Address(ReferenceIP);
            RawCapture packet;

            // GetNextPacket returns null at the end of the capture, which ends the loop. Packets
            // are handled in file order, so each list is filled in capture order.
            while ((packet = device.GetNextPacket()) != null)
            {
                //Make sure link layer type is right for converting raw data to packet
                if (packet.LinkLayerType == LinkLayers.Ethernet)
                {
                    //Parse ethernet packet to get encapsulated udp packet
                    Packet pkt = PacketDotNet.Packet.ParsePacket(packet.LinkLayerType, packet.Data);
                    // Extract returns null when the frame holds no UDP layer, and such frames are
                    // skipped.
                    UdpPacket udpPkt = pkt.Extract<UdpPacket>();

                    if (udpPkt != null)
                    {
                        //Parse udp payload to get encapsulated GTP packet
                        if (udpPkt.PayloadData != null)
                        {
                            // The outer UDP payload is parsed as GTP, and frames that do not parse
                            // as GTP are skipped. The GTP payload is the inner IP packet sent by
                            // the device.
                            GTPPacket gtpPkt = GTPPacket.parse(udpPkt.PayloadData);
                            if (gtpPkt != null)
                            {
                                // The top four bits of the first byte of an IP header hold the
                                // version number, so this reads 4 or 6 without parsing the whole
                                // header.
                                int ipVersion = BigEndianBitsConverter.BigEndianBitsToUInt4(gtpPkt.Payload, 0);

                                if (isIPv6)
                                {
                                    if (ipVersion == 6)
                                    {
                                        IPv6Packet ipv6Pkt = null;
                                        // A malformed inner packet can make the constructor throw.
                                        // The exception is swallowed and ipv6Pkt stays null, so
                                        // that frame is skipped instead of ending the analysis.
                                        try
                                        {
                                            ipv6Pkt = new IPv6Packet(new PacketDotNet.Utils.ByteArraySegment(gtpPkt.Payload));
                                        }
                                        catch { }

                                        if (ipv6Pkt != null)
                                        {
                                            // Traffic addressed to the reference party is uplink,
                                            // so its destination port is compared with
                                            // ReferencePort. IPAddress.Parse cannot fail here,
                                            // because Query has already checked ReferenceIP.
                                            if (ipv6Pkt.DestinationAddress.Equals(IPAddress.Parse(ReferenceIP)))
                                            {
                                                Packet transPkt = ipv6Pkt.PayloadPacket;
                                                if (transPkt is UdpPacket)
                                                {
                                                    ushort srcPort = (transPkt as UdpPacket).SourcePort;
                                                    ushort destPort = (transPkt as UdpPacket).DestinationPort;

                                                    // For "7000-7010" the split gives two parts, and any
                                                    // destination port from 7000 to 7010 inclusive
                                                    // matches. For "7001" there is one part, and only an
                                                    // exact match counts.
                                                    string[] portRange = ReferencePort.Split('-');
                                                    if (portRange.Length > 1)
                                                    {
                                                        //Port range string
                                                        if (ushort.Parse(portRange[0]) <= destPort && destPort <= ushort.Parse(portRange[1]))
                                                        {
                                                            //RTCP Packet
                                                            DecodeRTCPPacket(packet, ipv6Pkt.SourceAddress, srcPort, ipv6Pkt.DestinationAddress, destPort, transPkt.PayloadData, true);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        //Fixed port string
                                                        if (ushort.Parse(portRange[0]) == destPort)
                                                        {
                                                            //RTCP Packet
                                                            DecodeRTCPPacket(packet, ipv6Pkt.SourceAddress, srcPort, ipv6Pkt.DestinationAddress, destPort, transPkt.PayloadData, true);
                                                        }
                                                    }
                                                }
                                            }
                                            else if (ipv6Pkt.SourceAddress.Equals(IPAddress.Parse(ReferenceIP)))
                                            {
                                                // Traffic sent by the reference party is downlink,
                                                // so here the source port, not the destination port,
                                                // is compared with ReferencePort. The recorded
                                                // fields keep their real source and destination
                                                // roles.
                                                Packet transPkt = ipv6Pkt.PayloadPacket;
                                                if (transPkt is UdpPacket)
                                                {
                                                    ushort srcPort = (transPkt as UdpPacket).SourcePort;
                                                    ushort destPort = (transPkt as UdpPacket).DestinationPort;

                                                    // Same single port or range rule as the uplink
                                                    // branch, applied to srcPort.
                                                    string[] portRange = ReferencePort.Split('-');
                                                    if (portRange.Length > 1)
                                                    {
                                                        //Port range string
                                                        if (ushort.Parse(portRange[0]) <= srcPort && srcPort <= ushort.Parse(portRange[1]))
                                                        {
                                                            //RTCP Packet
                                                            DecodeRTCPPacket(packet, ipv6Pkt.SourceAddress, srcPort, ipv6Pkt.DestinationAddress, destPort, transPkt.PayloadData, false);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        //Fixed port string
                                                        if (ushort.Parse(portRange[0]) == srcPort)
                                                        {
                                                            //RTCP Packet
                                                            DecodeRTCPPacket(packet, ipv6Pkt.SourceAddress, srcPort, ipv6Pkt.DestinationAddress, destPort, transPkt.PayloadData, false);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // IPv4 path, which mirrors the IPv6 branch: version check,
                                    // guarded parse, then address and port matching in each
                                    // direction.
                                    if (ipVersion == 4)
                                    {
                                        IPv4Packet ipv4Pkt = null;
                                        try
                                        {
                                            // As in the IPv6 branch, a parse failure leaves
                                            // ipv4Pkt null and the frame is skipped.
                                            ipv4Pkt = new IPv4Packet(new PacketDotNet.Utils.ByteArraySegment(gtpPkt.Payload));
                                        }
                                        catch { }

                                        if (ipv4Pkt != null)
                                        {
                                            // A destination equal to ReferenceIP marks uplink, and
                                            // the destination port is matched.
                                            if (ipv4Pkt.DestinationAddress.Equals(IPAddress.Parse(ReferenceIP)))
                                            {
                                                Packet transPkt = ipv4Pkt.PayloadPacket;
                                                if (transPkt is UdpPacket)
                                                {
                                                    ushort srcPort = (transPkt as UdpPacket).SourcePort;
                                                    ushort destPort = (transPkt as UdpPacket).DestinationPort;

                                                    // "lo-hi" gives an inclusive range on destPort, and
                                                    // a single number needs an exact match.
                                                    string[] portRange = ReferencePort.Split('-');
                                                    if (portRange.Length > 1)
                                                    {
                                                        //Port range string
                                                        if (ushort.Parse(portRange[0]) <= destPort && destPort <= ushort.Parse(portRange[1]))
                                                        {
                                                            //RTCP Packet
                                                            DecodeRTCPPacket(packet, ipv4Pkt.SourceAddress, srcPort, ipv4Pkt.DestinationAddress, destPort, transPkt.PayloadData, true);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        //Fixed port string
                                                        if (ushort.Parse(portRange[0]) == destPort)
                                                        {
                                                            //RTCP Packet
                                                            DecodeRTCPPacket(packet, ipv4Pkt.SourceAddress, srcPort, ipv4Pkt.DestinationAddress, destPort, transPkt.PayloadData, true);
                                                        }
                                                    }
                                                }
                                            }
                                            else if (ipv4Pkt.SourceAddress.Equals(IPAddress.Parse(ReferenceIP)))
                                            {
                                                // A source equal to ReferenceIP marks downlink, and
                                                // the source port is matched.
                                                Packet transPkt = ipv4Pkt.PayloadPacket;
                                                if (transPkt is UdpPacket)
                                                {
                                                    ushort srcPort = (transPkt as UdpPacket).SourcePort;
                                                    ushort destPort = (transPkt as UdpPacket).DestinationPort;

                                                    // Same range or exact port rule, applied to srcPort
                                                    // for downlink.
                                                    string[] portRange = ReferencePort.Split('-');
                                                    if (portRange.Length > 1)
                                                    {
                                                        //Port range string
                                                        if (ushort.Parse(portRange[0]) <= srcPort && srcPort <= ushort.Parse(portRange[1]))
                                                        {
                                                            //RTCP Packet
                                                            DecodeRTCPPacket(packet, ipv4Pkt.SourceAddress, srcPort, ipv4Pkt.DestinationAddress, destPort, transPkt.PayloadData, false);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        //Fixed port string
                                                        if (ushort.Parse(portRange[0]) == srcPort)
                                                        {
                                                            //RTCP Packet
                                                            DecodeRTCPPacket(packet, ipv4Pkt.SourceAddress, srcPort, ipv4Pkt.DestinationAddress, destPort, transPkt.PayloadData, false);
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
        /// Records a matched packet only when RTCPPacket.parse accepts its UDP payload, so other
        /// traffic on the same ports is dropped. The capture time from Timeval, the addresses as
        /// text and both ports are stored. isUplink chooses the list. Records are appended in the
        /// order they are found, which the interval check depends on.
        /// </summary>
        private void DecodeRTCPPacket(RawCapture packet, IPAddress srcAddr, int srcPort, IPAddress destAddr, int destPort, byte[] payload, bool isUplink)
        {
            RTCPPacket rtcpPacket = RTCPPacket.parse(payload);

            if (rtcpPacket != null)
            {
                // The flag comes from which address matched ReferenceIP in AnalyzePacketLog:
                // destination for uplink, source for downlink.
                if (isUplink)
                {
                    //See RTCP capture in uplink direction
                    rtcpLog.UplinkPacketList.Add(new RTCPInfo()
                    {
                        TimeStamp = packet.Timeval.Date,
                        SourceIPAddress = srcAddr.ToString(),
                        SourcePort = srcPort,
                        DestinationIPAddress = destAddr.ToString(),
                        DestinationPort = destPort
                    });
                }
                else
                {
                    //See RTCP capture in downlink direction
                    rtcpLog.DownlinkPacketList.Add(new RTCPInfo()
                    {
                        TimeStamp = packet.Timeval.Date,
                        SourceIPAddress = srcAddr.ToString(),
                        SourcePort = srcPort,
                        DestinationIPAddress = destAddr.ToString(),
                        DestinationPort = destPort
                    });
                }
            }
        }
        #endregion

        #region Verifications
        /// <summary>
        /// Needs at least two packets, because at least one gap is needed; zero or one packet fails
        /// with a message. Each packet's time is compared with the time of the packet before it.
        /// For example, with times of 0, 2100 and 4350 ms, Interval 2000 and tolerance 200, the
        /// first gap of 2100 is off by 100 and passes, while the second gap of 2250 is off by 250
        /// and fails. Checking stops at the first failing gap.
        /// </summary>
        private bool VerifySingleDirectionPacketInfo(List<RTCPInfo> packetList, TransferDirection direction)
        {
            if (packetList.Count == 0)
            {
                //No data found
                TCRef.PostMessage(BaseTestCase.eEvents.RESULT, "No matching " + direction.ToString() + " RTCP packets found (not expected)");
                return false;
            }
            else if (packetList.Count == 1)
            {
                //Only one data packet
                TCRef.PostMessage(BaseTestCase.eEvents.RESULT, "Only 1 matching " + direction.ToString() + " RTCP packet found (not expected)");
                return false;
            }
            else
            {
                RTCPInfo rtcpPacketInfo1 = packetList[0];
                DateTime lastPacketStamp = rtcpPacketInfo1.TimeStamp;

                foreach (RTCPInfo rtcpPacketInfo in packetList)
                {
                    // The element taken at index 0 only sets the starting time, so it is skipped
                    // here; every later element is checked against its predecessor.
                    if (rtcpPacketInfo == rtcpPacketInfo1)
                    {
                        //Skip to check the first packet
                        continue;
                    }
                    else
                    {
                        //For following packets, always check the interval between current packer and previous packet
                        TimeSpan interval = rtcpPacketInfo.TimeStamp - lastPacketStamp;

                        // The gap is cast to int, which drops fractions of a millisecond before it
                        // is compared with Interval.
                        if (Math.Abs((int)interval.TotalMilliseconds - Interval) > IntervalTolerance)
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.RESULT, "RTCP packet interval " + (int)interval.TotalMilliseconds + " msecs exceeds " + IntervalTolerance + " msecs (not expected)");
                            return false;
                        }

                        // The reference time moves forward only after a passing gap. A failing gap
                        // returns at once, so it never becomes the baseline.
                        lastPacketStamp = rtcpPacketInfo.TimeStamp;
                    }
                }

                TCRef.PostMessage(BaseTestCase.eEvents.RESULT, "All RTCP packet intervals are within " + IntervalTolerance + " msecs (expected)");
                return true;
            }
        }

        /// <summary>
        /// Checks only the list or lists that Direction selects. It returns false when a selected
        /// check fails and true otherwise, posting a summary message either way.
        /// </summary>
        private bool VerifyRTCPPacket()
        {
            if (Direction.Equals(TransferDirection.Uplink))
            {
                if (VerifySingleDirectionPacketInfo(rtcpLog.UplinkPacketList, TransferDirection.Uplink))
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.RESULT, "Successfully Verified, the RTCP Info (Uplink) is Expected");
                }
                else
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.RESULT, "The RTCP Info (Uplink) is not Expected, Verification Failed");
                    return false;
                }
            }
            else if (Direction.Equals(TransferDirection.DownLink))
            {
                if (VerifySingleDirectionPacketInfo(rtcpLog.DownlinkPacketList, TransferDirection.DownLink))
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.RESULT, "Successfully Verified, the RTCP Info (Downlink) is Expected");
                }
                else
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.RESULT, "The RTCP Info (Downlink) is not Expected, Verification Failed");
                    return false;
                }
            }
            else if (Direction.Equals(TransferDirection.Bidirectional))
            {
                // Both directions are checked before the results are combined, so each one posts
                // its own detail messages even when the other fails.
                bool resultUplink = VerifySingleDirectionPacketInfo(rtcpLog.UplinkPacketList, TransferDirection.Uplink);
                bool resultDownlink = VerifySingleDirectionPacketInfo(rtcpLog.DownlinkPacketList, TransferDirection.DownLink);

                if (resultUplink && resultDownlink)
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.RESULT, "Successfully Verified, the RTCP Info (Bidirectional) is Expected");
                }
                else
                {
                    // The summary names the failing side: both sides, only downlink, or only
                    // uplink.
                    if (!resultUplink && !resultDownlink)
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.RESULT, "The RTCP Info (Bidirectional) is not Expected, Verification Failed");
                    }
                    else
                    {
                        if (resultUplink)
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.RESULT, "The RTCP Info (Downlink) is not Expected, Verification Failed");
                        }
                        else if (resultDownlink)
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.RESULT, "The RTCP Info (Uplink) is not Expected, Verification Failed");
                        }
                    }
                    return false;
                }
            }
            // Reached only after the selected direction or directions have passed.
            return true;
        }
        #endregion
    }
}
