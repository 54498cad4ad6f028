/*
 * Reads a packet capture, finds RTCP feedback packets tunneled inside GTP over UDP, and reports
 * the TMMBR and TMMBN maximum bit rates they carry. Query drives a fixed sequence: it checks the
 * reference IP and port, picks a capture file, creates a fresh RTCPFBLog, and has AnalyzePacketLog
 * read every frame. AnalyzePacketLog unwraps outer UDP, then GTP, then the inner IPv4 or IPv6
 * packet and inner UDP, and passes payloads whose ports match ReferencePort to DecodeRTCPFBPacket.
 * DecodeRTCPFBPacket files FMT 3 (TMMBR) and FMT 4 (TMMBN) packets into uplink or downlink lists
 * of the shared rtcpFBLog. Query then writes that log to an .rtcp file, and
 * GetTMMBRAndTMMBNBitRate turns the list entries into bit rates and decides Pass or Fail.
 */
using System;
using System.ComponentModel;
using System.IO;
using DLTestCase;
using DevelopmentLibraryServices;

using System.Xml.Serialization;
using System.Net;

using SharpPcap;
using PacketDotNet;
using DLTestCaseSteps.TansportLayer;
using DLTestCaseSteps.Util;
using DLTestCaseSteps.DTO;
using PcapService = DevelopmentLibraryServices.SS.Network.RTPUtil.PcapService;
using VoLTEUtility = DevelopmentLibraryServices.SS.Network.RTPUtil.VoLTEUtility;
using static DevelopmentLibraryServices.SS.Network.RTPUtil.CaptureDeviceExtensions;

namespace DLTestCaseSteps.QuerySteps
{
    public class QueryTMMBRAndTMMBNBitRate : CQuery
    {
        /// <summary>
        /// When EthernetPacketLogFile is blank, these two names locate the newest capture, searched
        /// under TCRef.ResultFolder\EthernetPacketLog.
        /// </summary>
        private string resultDirectoryName = "EthernetPacketLog";
        private string resultFileName = "EthernetPacket";
        /// <summary>
        /// These two names build the output path: an RTCPLog subfolder holding files named
        /// RTCPFBPacket followed by a number and the .rtcp extension.
        /// </summary>
        private string RTCPLogDirectoryName = "RTCPLog";
        private string RTCPLogFileName = "RTCPFBPacket";

        /// <summary>
        /// Stays null until Query assigns a new RTCPFBLog on each run, so lists from an earlier run
        /// are never mixed with the current capture.
        /// </summary>
        RTCPFBLog rtcpFBLog = null;


        /// <summary>
        /// Also picks the inner IP version that AnalyzePacketLog looks at: an IPv6 reference
        /// address keeps only version-6 inner packets, otherwise only version-4 ones.
        /// DecodeRTCPFBPacket compares packet addresses against this value.
        /// </summary>
        private string referenceIP = "fd00:0:20:1:0:4543:484f:1";
        [Category("Conditions"), Description("Other Party IP, Relative to DUT")]
        public String ReferenceIP
        {
            get { return referenceIP; }
            // A value that IsValideIP rejects is dropped without notice, and the previous address
            // stays in effect.
            set
            {
                if (VoLTEUtility.Service.IsValideIP(value))
                {
                    referenceIP = value;
                }
            }
        }


        /// <summary>
        /// Holds either a single port or, judging by the Split('-') in AnalyzePacketLog, an
        /// inclusive range such as "7000-7003".
        /// </summary>
        private string referencePort = "7001";
        [Category("Conditions"), Description("Other Party Port, Relative to DUT")]
        public String ReferencePort
        {
            get { return referencePort; }
            // A value that VerifyPort rejects is dropped without notice, and the previous port
            // setting stays in effect.
            set
            {
                if (VoLTEUtility.Service.VerifyPort(value))
                {
                    referencePort = value;
                }
            }
        }

        
        /// <summary>
        /// Written only by GetTMMBRAndTMMBNBitRate. That method assigns it for each TMMBR entry in
        /// turn, so after a run it holds the value computed from the last entry.
        /// </summary>
        private int tmmbrMaxBitRate = 0;
        [Category("Expected Results"), Description("Temporary Max Bit Rate in TMMBR")]
        public int TMMBRMaxBitRate
        {
            get
            {
                return tmmbrMaxBitRate;
            }
        }

        

        /// <summary>
        /// Written only by GetTMMBRAndTMMBNBitRate. It holds the TMMBN paired by index with the
        /// last TMMBR entry, or 0 if the TMMBN list has no entry at that index.
        /// </summary>
        private int tmmbnMaxBitRate = 0;
        [Category("Expected Results"), Description("Temporary Max Bit Rate in TMMBN")]
        public int TMMBNMaxBitRate
        {
            get
            {
                return tmmbnMaxBitRate;
            }
        }

        /// <summary>
        /// Only Uplink selects the uplink branches. DownLink and Bidirectional both take the else
        /// and negated branches in DecodeRTCPFBPacket and GetTMMBRAndTMMBNBitRate, so both are
        /// handled as downlink.
        /// </summary>
        public enum TransferDirection
        {
            Uplink,
            DownLink,
            Bidirectional
        }

        TransferDirection direction = TransferDirection.Uplink;
        [Category("Options"), Description("Direction of data transfer packets to examine.")]
        public TransferDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        /// <summary>
        /// A non-empty value is used as given and bypasses the search for the latest capture in
        /// Query.
        /// </summary>
        private string ethernetPacketLogFile = "";
        [Category("Options"), Description("PCAP file for analysis. If left blank, the latest pcap file under folder \"Result folder\\EthernetPacketLog\\\" will be used")]
        public String EthernetPacketLogFile
        {
            get { return ethernetPacketLogFile; }
            set { ethernetPacketLogFile = value; }
        }

        /// <summary>
        /// If blank, the RTCPLog subfolder is placed under TCRef.ResultFolder. Otherwise it is
        /// combined under this folder.
        /// </summary>
        private string rtcpResultLogFolder = "";
        [Category("Options"), Description("Results path Folder for Logs")]
        public String RTCPResultLogFolder
        {
            get { return rtcpResultLogFolder; }
            set { rtcpResultLogFolder = value; }
        }

        /// <summary>
        /// Query sets this on each return path, so it reflects only the most recent run.
        /// </summary>
        private bool error = false;
        [Browsable(false), XmlIgnore()]
        public override bool Error
        {
            get { return error; }
        }

        /// <summary>
        /// Starts true, and Query never changes it.
        /// </summary>
        private bool done = true;
        [Browsable(false), XmlIgnore()]
        public override bool Done
        {
            get { return done; }
            set { done = value; }
        }

        //*************************************************************
        //  Name:       Query
        //  Inputs:
        //      void    
        //
        //  Returns:
        //      DLSResultEnum
        //      
        //  Description: Read the TMMBR and TMMBN max bit rates from the RTCP feedback packets in the capture
        //      
        //*************************************************************
        public override DLSResultEnum Query()
        {
            string ethernetPacketLogFilePath;
            string packetLogFolderPath;

            // Checked again here, before any file is opened, so the later ushort.Parse of the port
            // text and IPAddress.Parse of the address only run on values these checks have
            // accepted.
            bool referencePortOK = VoLTEUtility.Service.VerifyPort(ReferencePort);
            if (!referencePortOK)
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Destination Port Setting is Invalid");
                return DLSResultEnum.Fail;
            }
            bool validReferenceIP = VoLTEUtility.Service.IsValideIP(ReferenceIP);
            if (!validReferenceIP)
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Destination IP Setting is Invalid");
                return DLSResultEnum.Fail;
            }
            // An explicit file wins. A blank setting falls back to the newest EthernetPacket
            // capture under the result folder, and an empty string from that search counts as no
            // capture found.
            ethernetPacketLogFilePath = EthernetPacketLogFile;
            if (string.IsNullOrEmpty(ethernetPacketLogFilePath))
            {
                packetLogFolderPath = TCRef.ResultFolder + "\\" + resultDirectoryName;
                ethernetPacketLogFilePath = VoLTEUtility.Service.FindLatestEthernetPacketLog(packetLogFolderPath, resultFileName);
                if (ethernetPacketLogFilePath.Equals(""))
                {
                    error = true;
                    TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Ethernet Packet Log does not Exist, Verification Failed");
                    return DLSResultEnum.Fail;
                }
            }

            // Initialize rtcpFBLog
            rtcpFBLog = new RTCPFBLog();

            // AnalyzePacketLog reads the device until GetNextPacket returns null, so the device is
            // only stopped once every packet has been read.
            ICaptureDevice device = PcapService.Service.StartToReadCaptureFile(ethernetPacketLogFilePath, null);
            AnalyzePacketLog(device);
            PcapService.Service.StopReadingCaptureFile(device, null);

            // Save rtcpFBLog as an RTCPLog file
            SaveRTCPLog();

            // GetTMMBRAndTMMBNBitRate returns true only when both lists for the chosen direction
            // hold at least one entry. The bit-rate values themselves do not affect the result.
            bool verifyRTCP = GetTMMBRAndTMMBNBitRate();
            if (verifyRTCP)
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
        /// Builds the output path and creates the folder if it is missing. The number in the file
        /// name is the count of *.rtcp files already in that folder, so existing logs are not
        /// overwritten. For example, with two files present the new name is RTCPFBPacket2.rtcp. The
        /// count covers every .rtcp file in the folder, whatever its prefix.
        /// </summary>
        private string GetRTCPLogFileFullPath()
        {
            string resultPath;
            if (string.IsNullOrEmpty(RTCPResultLogFolder))
            {
                resultPath = TCRef.ResultFolder + "\\" + RTCPLogDirectoryName;
            }
            else
            {
                resultPath = Path.Combine(RTCPResultLogFolder, RTCPLogDirectoryName);
            }

            if (!Directory.Exists(resultPath))
            {
                Directory.CreateDirectory(resultPath);
            }

            string[] pathList = Directory.GetFiles(resultPath, "*.rtcp", SearchOption.TopDirectoryOnly);

            string resultFileNameString = RTCPLogFileName + pathList.Length.ToString() + ".rtcp";
            return resultPath + "\\" + resultFileNameString;
        }

        /// <summary>
        /// Writes the whole rtcpFBLog, including all four lists, through XmlSerializerService to
        /// the numbered path.
        /// </summary>
        private void SaveRTCPLog()
        {
            string rtcpLogFilePath = GetRTCPLogFileFullPath();
            XmlSerializerService.Service.SerializeToFile(rtcpFBLog, rtcpLogFilePath);
        }

        /// <summary>
        /// Works out the address family once, then handles frames in capture order. Any frame that
        /// is not Ethernet, has no UDP, does not parse as GTP, has the wrong inner IP version, or
        /// has no inner UDP is skipped without a message.
        /// </summary>
        private void AnalyzePacketLog(ICaptureDevice device)
        {
            bool isIPv6 = VoLTEUtility.Service.IsIPv6Address(ReferenceIP);

            RawCapture rawPacket;
            while ((rawPacket = device.GetNextPacket()) != null)
            {
                if (rawPacket.LinkLayerType == PacketDotNet.LinkLayers.Ethernet)
                {
                    var p = PacketDotNet.Packet.ParsePacket(rawPacket.LinkLayerType, rawPacket.Data);
                    // This is the outer UDP packet that carries the GTP tunnel. Its payload, not
                    // its ports, is what gets examined.
                    UdpPacket udpPacket = p.Extract<UdpPacket>();
                    if (udpPacket != null)
                    {
                        if (udpPacket.PayloadData != null)
                        {
                            // A null result means the UDP payload was not taken as GTP, and the
                            // frame is ignored.
                            GTPPacket gtpPacket = GTPPacket.parse(udpPacket.PayloadData);
                            if (gtpPacket != null)
                            {

                                // Read first 4 bits 
                                int ipVersion = BigEndianBitsConverter.BigEndianBitsToUInt4(gtpPacket.Payload, 0);

                                if (isIPv6)
                                {
                                    if (ipVersion == 6)
                                    {
                                        IPv6Packet ipv6Packet = null;
                                        // If building the packet throws, the exception is
                                        // swallowed and ipv6Packet stays null, so a malformed
                                        // inner packet only skips that frame.
                                        try
                                        {
                                            ipv6Packet = new IPv6Packet(new PacketDotNet.Utils.ByteArraySegment(gtpPacket.Payload));
                                        }
                                        catch
                                        {
                                           
                                        }

                                        if (ipv6Packet != null)
                                        {
                                            Packet ipPayloadPacket = ipv6Packet.PayloadPacket;
                                            if (ipPayloadPacket is UdpPacket)
                                            {
                                                ushort srcPort = (ipPayloadPacket as PacketDotNet.UdpPacket).SourcePort;
                                                ushort dstPort = (ipPayloadPacket as PacketDotNet.UdpPacket).DestinationPort;
                                                // With a range, the packet is kept if either the
                                                // source or destination port falls within it,
                                                // inclusive at both ends. For example, "7000-7003"
                                                // keeps a packet from 7002 to 50000. Without a dash,
                                                // either port must equal the value exactly. Checking
                                                // both ports catches RTCP in both directions of the
                                                // flow.
                                                string[] ports = ReferencePort.Split('-');
                                                if (ports.Length > 1)
                                                {
                                                    if ((ushort.Parse(ports[0]) <= dstPort && dstPort <= ushort.Parse(ports[1]))
                                                        || (ushort.Parse(ports[0]) <= srcPort && srcPort <= ushort.Parse(ports[1])))
                                                    {
                                                        DecodeRTCPFBPacket(rawPacket, ipv6Packet.SourceAddress, srcPort,
                                                            ipv6Packet.DestinationAddress, dstPort, ipPayloadPacket.PayloadData);
                                                    }
                                                }
                                                else
                                                {
                                                    if ((ushort.Parse(ports[0]) == dstPort) || (ushort.Parse(ports[0]) == srcPort))
                                                    {
                                                        DecodeRTCPFBPacket(rawPacket, ipv6Packet.SourceAddress, srcPort,
                                                            ipv6Packet.DestinationAddress, dstPort, ipPayloadPacket.PayloadData);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (ipVersion == 4)
                                    {
                                        // If building the packet throws, the exception is
                                        // swallowed and ipv4Packet stays null, so the frame is
                                        // skipped as in the IPv6 branch.
                                        IPv4Packet ipv4Packet = null;
                                        try
                                        {
                                            ipv4Packet = new IPv4Packet(new PacketDotNet.Utils.ByteArraySegment(gtpPacket.Payload));
                                        }
                                        catch
                                        {
                                           
                                        }

                                        if (ipv4Packet != null)
                                        {
                                            Packet ipPayloadPacket = ipv4Packet.PayloadPacket;
                                            if (ipPayloadPacket is UdpPacket)
                                            {
                                                ushort srcPort = (ipPayloadPacket as PacketDotNet.UdpPacket).SourcePort;
                                                ushort dstPort = (ipPayloadPacket as PacketDotNet.UdpPacket).DestinationPort;
                                                // Same port rule as the IPv6 branch: either port
                                                // inside an inclusive "a-b" range, or equal to a
                                                // single port.
                                                string[] ports = ReferencePort.Split('-');
                                                if (ports.Length > 1)
                                                {
                                                    if ((ushort.Parse(ports[0]) <= dstPort && dstPort <= ushort.Parse(ports[1]))
                                                        || (ushort.Parse(ports[0]) <= srcPort && srcPort <= ushort.Parse(ports[1])))
                                                    {
                                                        
                                                        DecodeRTCPFBPacket(rawPacket, ipv4Packet.SourceAddress, srcPort,
                                                            ipv4Packet.DestinationAddress, dstPort, ipPayloadPacket.PayloadData);
                                                    }
                                                }
                                                else
                                                {
                                                    if ((ushort.Parse(ports[0]) == dstPort) || (ushort.Parse(ports[0]) == srcPort))
                                                    {
                                                        DecodeRTCPFBPacket(rawPacket, ipv4Packet.SourceAddress, srcPort,
                                                            ipv4Packet.DestinationAddress, dstPort, ipPayloadPacket.PayloadData);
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
        /// RTCPFBPacket.parse returning null means the payload is not a feedback packet, and
        /// nothing is recorded. The lists are chosen as follows. In uplink mode, a TMMBR sent to
        /// ReferenceIP and a TMMBN sent from ReferenceIP are kept. In other modes, a TMMBR from
        /// ReferenceIP and a TMMBN to ReferenceIP are kept. Packets with other FMT values, or with
        /// non-matching addresses, are dropped.
        /// </summary>
        private void DecodeRTCPFBPacket(RawCapture packet, IPAddress srcAddr, int srcPort, IPAddress destAddr, int destPort, Byte[] payload)
        {
            RTCPFBPacket RTCPFBPacket = RTCPFBPacket.parse(payload);

            if (RTCPFBPacket != null)
            {
                if (Direction.Equals(TransferDirection.Uplink))
                {
                    if (RTCPFBPacket.FMT == 3)
                    {
                        // Addresses are compared as parsed IPAddress values rather than as text,
                        // so different spellings of the same IPv6 address still match.
                        if (destAddr.Equals(IPAddress.Parse(ReferenceIP)))
                        {
                            // Each entry copies the address and port pair, the packet type and
                            // FMT. Only the TMMBR part is set here, and TMMBN is left unset.
                            rtcpFBLog.UplinkTMMBRList.Add(new RTCPFBInfo()
                            {
                                SourceIPAddress = srcAddr.ToString(),
                                SourcePort = srcPort,
                                DestinationIPAddress = destAddr.ToString(),
                                DestinationPort = destPort,
                                PacketType = RTCPFBPacket.PacketType,
                                FMT = RTCPFBPacket.FMT,
                                TMMBR = RTCPFBPacket.TMMBR
                            });

                        }
                    }
                    if (RTCPFBPacket.FMT == 4)
                    {
                        if (srcAddr.Equals(IPAddress.Parse(ReferenceIP)))
                        {
                            // For TMMBN entries only the TMMBN part is filled in. The rate
                            // calculation reads TMMBN from this list and TMMBR only from the TMMBR
                            // list.
                            rtcpFBLog.UplinkTMMBNList.Add(new RTCPFBInfo()
                            {
                                SourceIPAddress = srcAddr.ToString(),
                                SourcePort = srcPort,
                                DestinationIPAddress = destAddr.ToString(),
                                DestinationPort = destPort,
                                PacketType = RTCPFBPacket.PacketType,
                                FMT = RTCPFBPacket.FMT,
                                TMMBN = RTCPFBPacket.TMMBN
                            });

                        }
                    }
                }
                else 
                {
                    // In downlink mode the roles are reversed: the other party sends the request,
                    // and the notification is addressed to it.
                    if (RTCPFBPacket.FMT == 3)
                    {
                        if (srcAddr.Equals(IPAddress.Parse(ReferenceIP)))
                        {
                            rtcpFBLog.DownlinkTMMBRList.Add(new RTCPFBInfo()
                            {
                                SourceIPAddress = srcAddr.ToString(),
                                SourcePort = srcPort,
                                DestinationIPAddress = destAddr.ToString(),
                                DestinationPort = destPort,
                                PacketType = RTCPFBPacket.PacketType,
                                FMT = RTCPFBPacket.FMT,
                                TMMBR = RTCPFBPacket.TMMBR
                            });

                        }
                    }
                    if (RTCPFBPacket.FMT == 4)
                    {
                        if (destAddr.Equals(IPAddress.Parse(ReferenceIP)))
                        {
                            rtcpFBLog.DownlinkTMMBNList.Add(new RTCPFBInfo()
                            {
                                SourceIPAddress = srcAddr.ToString(),
                                SourcePort = srcPort,
                                DestinationIPAddress = destAddr.ToString(),
                                DestinationPort = destPort,
                                PacketType = RTCPFBPacket.PacketType,
                                FMT = RTCPFBPacket.FMT,
                                TMMBN = RTCPFBPacket.TMMBN
                            });

                        }
                    }
                }
            }

        }

        /// <summary>
        /// Each rate is mantissa times two to the power of the exponent. For example, mantissa 1000
        /// and exponent 6 give 1000 * 64 = 64000. TMMBR and TMMBN entries are paired by list index.
        /// One information message is posted per TMMBR entry, and any extra TMMBN entries beyond
        /// the TMMBR count are never read.
        /// </summary>
        private bool GetTMMBRAndTMMBNBitRate()
        {
            if (Direction.Equals(TransferDirection.Uplink))
            {
                // Both lists must have entries. If either one is empty, the counts are reported
                // and the step fails before any rate is computed.
                if (rtcpFBLog.UplinkTMMBRList.Count > 0 && rtcpFBLog.UplinkTMMBNList.Count > 0)
                {
                    for (int i = 0; i < rtcpFBLog.UplinkTMMBRList.Count; i++)
                    {
                        RTCPFBInfo TMMBRInfo = rtcpFBLog.UplinkTMMBRList[i];
                        tmmbrMaxBitRate = TMMBRInfo.TMMBR.MaxTBRMantissa * (int)Math.Pow(2, TMMBRInfo.TMMBR.MaxTBRExp);

                        // A shorter TMMBN list is allowed. For an index it does not reach, the
                        // TMMBN rate is reported as 0.
                        if (rtcpFBLog.UplinkTMMBNList.Count > i)
                        {
                            RTCPFBInfo TMMBNInfo = rtcpFBLog.UplinkTMMBNList[i];
                            tmmbnMaxBitRate = TMMBNInfo.TMMBN.MaxTBRMantissa * (int)Math.Pow(2, TMMBNInfo.TMMBN.MaxTBRExp);
                        }
                        else
                        {
                            tmmbnMaxBitRate = 0;
                        }

                        TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "TMMBR MaxBitRate :" + tmmbrMaxBitRate + "TMMBN MaxBitRate" + tmmbnMaxBitRate);
                    }
                }
                else
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "TMMBR/TMMBN message not found, TMMBR Count : " + rtcpFBLog.UplinkTMMBRList.Count + "TMMBN Count : " + rtcpFBLog.UplinkTMMBNList.Count);
                    return false;
                }
            }

            // This is a separate if rather than an else. Exactly one of the two blocks runs,
            // because Direction either equals Uplink or it does not.
            if (!Direction.Equals(TransferDirection.Uplink))
            {
                // Same rule as the uplink block: both downlink lists must be non-empty, or the
                // counts are reported and the result is false.
                if (rtcpFBLog.DownlinkTMMBRList.Count > 0 && rtcpFBLog.DownlinkTMMBNList.Count > 0)
                {
                    for (int i = 0; i < rtcpFBLog.DownlinkTMMBRList.Count; i++)
                    {
                        RTCPFBInfo TMMBRInfo = rtcpFBLog.DownlinkTMMBRList[i];
                        tmmbrMaxBitRate = TMMBRInfo.TMMBR.MaxTBRMantissa * (int)Math.Pow(2, TMMBRInfo.TMMBR.MaxTBRExp);

                        if (rtcpFBLog.DownlinkTMMBNList.Count > i)
                        {
                            RTCPFBInfo TMMBNInfo = rtcpFBLog.DownlinkTMMBNList[i];
                            tmmbnMaxBitRate = TMMBNInfo.TMMBN.MaxTBRMantissa * (int)Math.Pow(2, TMMBNInfo.TMMBN.MaxTBRExp);
                        }
                        else
                        {
                            tmmbnMaxBitRate = 0;
                        }

                        TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "TMMBR MaxBitRate :" + TMMBRMaxBitRate + "TMMBN MaxBitRate" + TMMBNMaxBitRate);
                    }
                }
                else
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "TMMBR/TMMBN message not found, TMMBR Count : " + rtcpFBLog.DownlinkTMMBRList.Count + "TMMBN Count : " + rtcpFBLog.DownlinkTMMBNList.Count);
                    return false;
                }
            }

            // Reached only after the block for the chosen direction found both of its lists
            // non-empty.
            return true;
        }
    }
}
