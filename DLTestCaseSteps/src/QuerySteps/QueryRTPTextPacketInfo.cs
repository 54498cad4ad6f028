/*
 * Checks the RTP text traffic found in the newest Ethernet capture of a test run. Query validates
 * the reference address and port, locates the capture, and has AnalyzePacketLog walk every frame:
 * it unwraps outer UDP and GTP to the inner IP packet and passes traffic to or from the reference
 * address and port to DecodeRTPTextPacket. That method keeps RTP packets of payload type 111 or
 * 112 in the uplink or downlink list of a fresh RTPTextLog. SaveRTPLog writes the log to a
 * numbered XML file before VerifyRTPPacket checks the chosen direction or directions through
 * VerifySingleDirectionPacketInfo. The result is returned from Query and mirrored in Error, and
 * some failure reasons are left in ErrorString.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Net;
using SharpPcap;
using PacketDotNet;

using DevelopmentLibraryServices;

using DLTestCase;
using DLTestCaseSteps;
using DLTestCaseSteps.Util;
using DLTestCaseSteps.DTO;
using DLTestCaseSteps.TansportLayer;
using PcapService = DevelopmentLibraryServices.SS.Network.RTPUtil.PcapService;
using VoLTEUtility = DevelopmentLibraryServices.SS.Network.RTPUtil.VoLTEUtility;
using static DevelopmentLibraryServices.SS.Network.RTPUtil.CaptureDeviceExtensions;


namespace DLTestCaseSteps.QuerySteps
{
    /// <summary>
    /// Query is the entry point. TCRef supplies the result folder and receives every status
    /// message. Error and Done are the base-class flags this step reports through.
    /// </summary>
    public class QueryRTPTextPacketInfo : DLTestCase.CQuery
    {
        /// <summary>
        /// Datatype to specify Transfer Direction.
        /// </summary>
        public enum TransferDirection
        {
            /// <summary>
            /// Uplink selects packets whose inner destination address is ReferenceIP, filtered on
            /// the destination port. DownLink selects packets whose source address is ReferenceIP,
            /// filtered on the source port. Bidirectional checks both lists separately.
            /// </summary>
            Uplink = 0x0000,
            DownLink,
            Bidirectional
        };

        /// <summary>
        /// Datatype to specify Verification Type.
        /// </summary>
        public enum VerificationType
        {
            /// <summary>
            /// Header checks cover the marker bit and payload types. Data checks cover the
            /// three-fold repetition of each text block. With both selected, each packet gets its
            /// header check before its data check.
            /// </summary>
            VerifyHeaderOnly = 0x0000,
            VerifyDataOnly,
            VerifyBothHeaderAndData
        };

        /// <summary>
        /// Datatype declearing the Payload Types.
        /// </summary>
        public enum ePayloadType
        {
            /// <summary>
            /// Only RTP packets with one of these two payload types are logged at all. In the
            /// header check, 111 is accepted only with the marker bit set, and 112 only when every
            /// block header inside it carries 111.
            /// </summary>
            RTP_PAYLOAD_TYPE_111 = 111, 
            RTP_PAYLOAD_TYPE_112 = 112
        }

        /// <summary>
        /// Subfolder of the test result folder and file-name prefix used to locate the newest
        /// Ethernet capture.
        /// </summary>
        private string resultDirectoryName = "EthernetPacketLog";
        private string resultFileName = "EthernetPacket";

        /// <summary>
        /// Subfolder and file-name prefix for the XML log written by SaveRTPLog. The folder is
        /// created the first time a log is saved.
        /// </summary>
        private string RTPLogDirectoryName = "RTPLog";
        private string RTPLogFileName = "RTPPacket";

        /// <summary>
        /// Null until a Query finds a capture. Each such Query replaces it with a new log, fills it
        /// during analysis, then saves and verifies it.
        /// </summary>
        private RTPTextLog rtpTextLog = null;

        /// <summary>
        /// The default is an IPv6 address, so unless this is changed only inner IPv6 packets are
        /// examined.
        /// </summary>
        private string referenceIP ="fd00:0:20:1:0:4543:484f:1";

        [Description("API For verifying Marker Bit and Payload Type in RTP Text Packet Info \n" +
            "Parameter Description : Other Party IP, Relative to DUT")]
        [Category("Conditions")]
        public string ReferenceIP
        {
            get { return referenceIP; }
            set
            {
                // An address that fails validation is ignored without any message, and the
                // previous value stays in place.
                if (VoLTEUtility.Service.IsValideIP(value))
                    referenceIP = value;
            }
        }

        /// <summary>
        /// Holds either a single port such as "7000" or an inclusive range such as "7000-7010".
        /// AnalyzePacketLog splits on '-' to tell the two forms apart.
        /// </summary>
        private string referencePort = "7000";

        [Description("API For verifying Marker Bit and Payload Type in RTP Text Packet Info \n" +
            "Parameter Description : Other Party Port, Relative to DUT")]
        [Category("Conditions")]
        public string ReferencePort
        {
            get { return referencePort; }
            set
            {
                // As with ReferenceIP, an invalid value is dropped silently and the old port is
                // kept.
                if (VoLTEUtility.Service.VerifyPort(value))
                    referencePort = value;
            }
        }

        private TransferDirection direction = TransferDirection.Uplink;

        [Description("API For verifying Marker Bit and Payload Type in RTP Text Packet Info \n" +
            "Parameter Description : Direction of data transfer packets to examine.")]
        [Category("Options")]
        public TransferDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        private VerificationType verifyType = VerificationType.VerifyHeaderOnly;
        /// <summary>
        /// Sets Type of Verification(Header or Data or both) to be performed Query step
        /// </summary>
        [Category("Options")]
        [Description("API For verify Data and RTP Header in RTP Text Packet Info \n" +
            " Parameter Description : Option to verify RTP Header only (or) Option to verify Data Only (or) Option to verify both RTP Header and Data.")]
        public VerificationType VerifyType
        {
            get { return verifyType; }
            set { verifyType = value; }
        }

        /// <summary>
        /// Written only by VerifySingleDirectionPacketInfo, for an empty list, a marker-bit failure
        /// and payload-type failures. It is not cleared at the start of Query.
        /// </summary>
        private string errorString = "";

        [Description("API For verifying Marker Bit and Payload Type in RTP Text Packet Info \n" +
            "Parameter Description : Reason for failure in case of Error.")]
        [Category("Misc")]
        public string ErrorString
        {
            get{ return errorString; }
        }

        /// <summary>
        /// Every return path of Query sets this flag, and it is true whenever Query returns Error.
        /// </summary>
        private bool error = false;

        [Browsable(false)]
        [XmlIgnore()]
        public override bool Error
        {
            get
            {
                return error;
            }
        }

        /// <summary>
        /// Starts true, and Query itself does not change it.
        /// </summary>
        private bool done = true;

        [Browsable(false)]
        [XmlIgnore()]
        public override bool Done
        {
            get { return done; }
            set { done = value; }
        }

        /// <summary>
        /// Returns Pass only when a capture is found and VerifyRTPPacket succeeds. Every other
        /// outcome sets error, posts an ERROR message and returns Error.
        /// </summary>
        public override DLSResultEnum Query()
        {
            // Setters already drop invalid values, but the stored defaults are checked again here
            // before any file work starts.
            if (false == VoLTEUtility.Service.VerifyPort(ReferencePort))
            {
                // Not Default Condition : Destination Port Setting is Invalid.
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Destination Port Setting is Invalid");
                return DLSResultEnum.Error;
            }
            else if (false == VoLTEUtility.Service.IsValideIP(ReferenceIP))
            {
                // Not Default Condition : Destination IP Setting is Invalid.
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Destination IP Setting is Invalid");
                return DLSResultEnum.Error;
            }
            else
            {
                // The capture search is limited to the EthernetPacketLog subfolder of this test's
                // result folder.
                string resultFolder = TCRef.ResultFolder + @"\" + resultDirectoryName;
                string ethernetPacketLogFile = VoLTEUtility.Service.FindLatestEthernetPacketLog(resultFolder, resultFileName);

                // An empty path means no capture was found. That branch sets error and returns
                // Error.
                if (false == ethernetPacketLogFile.Equals(""))
                {
                    // A fresh log for each run, so packets decoded by an earlier Query are not
                    // mixed into this verification.
                    rtpTextLog = new RTPTextLog();
                    // Analyze Packet Log.
                    ICaptureDevice device = PcapService.Service.StartToReadCaptureFile(ethernetPacketLogFile);
                    AnalyzePacketLog(device);
                    PcapService.Service.StopReadingCaptureFile(device);

                    // Saved before verification, so the decoded packets are on disk whether the
                    // check passes or fails.
                    SaveRTPLog();

                    if (true == VerifyRTPPacket())
                    {
                        error = false;
                        return DLSResultEnum.Pass;
                    }
                    else
                    {
                        error = true;
                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Ethernet Packet Log does not Exist, Verification Failed");
                        return DLSResultEnum.Error;
                    }

                }
                else
                {
                    error = true;
                    TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Ethernet Packet Log does not Exist, Verification Failed");
                    return DLSResultEnum.Error;
                }

                
            }
        }

        /// <summary>
        /// Picks the next numbered output path by counting the .rtp files already in the RTPLog
        /// folder. With RTPPacket0.rtp and RTPPacket1.rtp present, it returns
        /// ...\RTPLog\RTPPacket2.rtp. Only the top level is counted and file names are not read, so
        /// the index equals the file count.
        /// </summary>
        private string GetRTPLogFileFullPath()
        {
            string resultFolder = TCRef.ResultFolder + @"\" + RTPLogDirectoryName;

            // Creating the folder first means GetFiles below always has a directory to read, and
            // the first log in a new folder gets index 0.
            if (!Directory.Exists(resultFolder))
            {
                Directory.CreateDirectory(resultFolder);
            }

            string[] files = Directory.GetFiles(resultFolder, "*.rtp", SearchOption.TopDirectoryOnly);
            string fileName = RTPLogFileName + files.Length.ToString() + ".rtp";


            string fullPath = resultFolder + @"\" + fileName;

            return fullPath;
        }

        /// <summary>
        /// Writes the whole rtpTextLog, with both direction lists, as XML to the next numbered
        /// file.
        /// </summary>
        private void SaveRTPLog()
        {
            string filePath = GetRTPLogFileFullPath();

            XmlSerializerService.Service.SerializeToFile(rtpTextLog, filePath);
        }

        /// <summary>
        /// Analyzes the Packet Log to Extract the RTP Text Packets
        /// Separates based on Source/Destination Address and RTP body.
        /// </summary>
        /// <param name="device"></param>
        private void AnalyzePacketLog(ICaptureDevice device)
        {
            // The address family of ReferenceIP decides which inner IP version is parsed.
            // Tunnelled packets of the other version are skipped entirely.
            bool bIsIPv6 = VoLTEUtility.Service.IsIPv6Address(ReferenceIP);
        
            RawCapture capturedPacket = null;

            // Reads until GetNextPacket returns null at the end of the capture. Each frame is
            // handled once in capture order, and the direction lists keep that order.
            while (null != (capturedPacket = device.GetNextPacket()))
            {
                // Frames of any other link layer are skipped without being parsed.
                if (LinkLayers.Ethernet == capturedPacket.LinkLayerType)
                {
                    Packet ethernetPacket = Packet.ParsePacket(capturedPacket.LinkLayerType, capturedPacket.Data);
                    // The outer UDP packet carries the tunnel. Its payload is tried as GTP, and a
                    // null result from either step skips the frame.
                    UdpPacket udpPacket = ethernetPacket.Extract<PacketDotNet.UdpPacket>();
                    if (null != udpPacket)
                    {
                        if (null != udpPacket.PayloadData)
                        {
                            GTPPacket gtpPacket = GTPPacket.parse(udpPacket.PayloadData);
                            if (null != gtpPacket)
                            {
                                // Reads the first four bits of the tunnelled payload. In an IP
                                // header these bits are the version field, 4 or 6.
                                int ipPtVersion = BigEndianBitsConverter.BigEndianBitsToUInt4(gtpPacket.Payload, 0);

                                if (bIsIPv6)
                                {
                                    if (6 == ipPtVersion)
                                    {
                                        // A malformed inner packet leaves pkt6 null, so that one
                                        // frame is dropped instead of the exception ending the
                                        // whole scan.
                                        IPv6Packet pkt6 = null;
                                        /// Incorrectly Formed RTP packet may throw exception, so catch without 
                                        /// exception messages.
                                        try
                                        { pkt6 = new IPv6Packet(new PacketDotNet.Utils.ByteArraySegment(gtpPacket.Payload)); }
                                        catch { }

                                        if (null != pkt6)
                                        {
                                            // Traffic addressed to the reference is treated as
                                            // uplink and filtered on its destination port. Because
                                            // of the else-if, a packet that is both from and to
                                            // the reference counts only as uplink.
                                            if (pkt6.DestinationAddress.Equals(IPAddress.Parse(ReferenceIP)))
                                            {
                                                Packet pkt = pkt6.PayloadPacket;
                                                if (pkt as UdpPacket != null)
                                                {
                                                    ushort srcPort = (pkt as UdpPacket).SourcePort;
                                                    ushort destPort = (pkt as UdpPacket).DestinationPort;

                                                    // "7000-7010" splits into two parts, and any
                                                    // destination port from 7000 to 7010 inclusive
                                                    // passes. "7000" gives one part and needs an exact
                                                    // match.
                                                    string[] portNos = ReferencePort.Split(new char[] { '-' });

                                                    if(portNos.Length > 1)
                                                    {
                                                        if (ushort.Parse(portNos[0]) <= destPort && destPort <= ushort.Parse(portNos[1]))
                                                        {
                                                            DecodeRTPTextPacket(capturedPacket, pkt6.SourceAddress, srcPort,
                                                                    pkt6.DestinationAddress, destPort, pkt.PayloadData, true);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (ushort.Parse(portNos[0]) == destPort)
                                                        {
                                                            DecodeRTPTextPacket(capturedPacket, pkt6.SourceAddress, srcPort,
                                                                    pkt6.DestinationAddress, destPort, pkt.PayloadData, true);
                                                        }
                                                    }

                                                }
                                            }
                                            else if (pkt6.SourceAddress.Equals(IPAddress.Parse(ReferenceIP)))
                                            {
                                                // Traffic sent from the reference is downlink. Here
                                                // the reference's own port is the source port, so
                                                // the port test moves to srcPort and isUplink is
                                                // false.
                                                Packet pkt = pkt6.PayloadPacket;
                                                if (pkt as UdpPacket != null)
                                                {
                                                    ushort srcPort = (pkt as UdpPacket).SourcePort;
                                                    ushort destPort = (pkt as UdpPacket).DestinationPort;

                                                    string[] portNos = ReferencePort.Split(new char[] { '-' });

                                                    if(portNos.Length > 1)
                                                    {
                                                        if (ushort.Parse(portNos[0]) <= srcPort && srcPort <= ushort.Parse(portNos[1]))
                                                        {
                                                            DecodeRTPTextPacket(capturedPacket, pkt6.SourceAddress, srcPort,
                                                               pkt6.DestinationAddress, destPort, pkt.PayloadData, false);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (ushort.Parse(portNos[0]) == srcPort)
                                                        {
                                                            DecodeRTPTextPacket(capturedPacket, pkt6.SourceAddress, srcPort,
                                                               pkt6.DestinationAddress, destPort, pkt.PayloadData, false);
                                                        }
                                                    }
                                                }


                                            }
                                        }
                                    }

                                }
                                else
                                {
                                    // The IPv4 branch repeats the IPv6 filtering with IPv4Packet,
                                    // using the same direction and port rules.
                                    if (4 == ipPtVersion)
                                    {
                                        IPv4Packet pkt4 = null;
                                        /// Incorrectly Formed RTP packet may throw exception, so catch without 
                                        /// exception messages.
                                        try
                                        { pkt4 = new IPv4Packet(new PacketDotNet.Utils.ByteArraySegment(gtpPacket.Payload)); }
                                        catch { }
                                        
                                        // As in the IPv6 branch, a frame whose inner packet failed
                                        // to parse is skipped.
                                        if (null != pkt4)
                                        {
                                            // A destination match again means uplink, filtered on
                                            // destPort. A source match means downlink, filtered on
                                            // srcPort.
                                            if (pkt4.DestinationAddress.Equals(IPAddress.Parse(ReferenceIP)))
                                            {
                                                Packet pkt = pkt4.PayloadPacket;
                                                if (pkt as UdpPacket != null)
                                                {
                                                    ushort srcPort = (pkt as UdpPacket).SourcePort;
                                                    ushort destPort = (pkt as UdpPacket).DestinationPort;

                                                    string[] portNos = ReferencePort.Split(new char[] { '-' });

                                                    if(portNos.Length > 1)
                                                    {
                                                        if (ushort.Parse(portNos[0]) <= destPort && destPort <= ushort.Parse(portNos[1]))
                                                        {
                                                            DecodeRTPTextPacket(capturedPacket, pkt4.SourceAddress, srcPort,
                                                                    pkt4.DestinationAddress, destPort, pkt.PayloadData, true);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (ushort.Parse(portNos[0]) == destPort)
                                                        {
                                                            DecodeRTPTextPacket(capturedPacket, pkt4.SourceAddress, srcPort,
                                                                    pkt4.DestinationAddress, destPort, pkt.PayloadData, true);
                                                        }
                                                    }

                                                }
                                            }
                                            else if (pkt4.SourceAddress.Equals(IPAddress.Parse(ReferenceIP)))
                                            {
                                                Packet pkt = pkt4.PayloadPacket;
                                                if (pkt as UdpPacket != null)
                                                {
                                                    ushort srcPort = (pkt as UdpPacket).SourcePort;
                                                    ushort destPort = (pkt as UdpPacket).DestinationPort;

                                                    // Splitting is redone for every matching packet, so
                                                    // ReferencePort is read as it stands while the scan
                                                    // runs.
                                                    string[] portNos = ReferencePort.Split(new char[] { '-' });

                                                    if(portNos.Length > 1)
                                                    {
                                                        if (ushort.Parse(portNos[0]) <= srcPort && srcPort <= ushort.Parse(portNos[1]))
                                                        {
                                                            DecodeRTPTextPacket(capturedPacket, pkt4.SourceAddress, srcPort,
                                                               pkt4.DestinationAddress, destPort, pkt.PayloadData, false);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (ushort.Parse(portNos[0]) == srcPort)
                                                        {
                                                            DecodeRTPTextPacket(capturedPacket, pkt4.SourceAddress, srcPort,
                                                               pkt4.DestinationAddress, destPort, pkt.PayloadData, false);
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
        /// Decodes RTP Text packets to verify Marker Bit and Payload Type.
        /// </summary>
        private void DecodeRTPTextPacket(RawCapture packet, IPAddress srcAddr, int srcPort, IPAddress destAddr, int destPort, byte[] payload, bool isUplink)
        {
            // A payload that does not parse as an RTP text packet gives null and is ignored. The
            // block header list is taken by reference from the parsed packet.
            RTPTextPacket rtpTextPacket = RTPTextPacket.parse(payload);
            List<RTPBlockHdrWithPayload> rtpBlockHdrInfoList = null != rtpTextPacket ? rtpTextPacket.RTPBlockHeader : null;

            if (null != rtpTextPacket)
            {
                // Payload types other than 111 and 112 are dropped here, so the header check later
                // sees only these two.
                if (((int)ePayloadType.RTP_PAYLOAD_TYPE_111 == rtpTextPacket.PayloadType) ||
                    ((int)ePayloadType.RTP_PAYLOAD_TYPE_112 == rtpTextPacket.PayloadType))
                {
                    // Both branches fill the same fields and differ only in the list they append
                    // to. Entries keep capture order, which the sequence-number checks depend on.
                    if (isUplink)
                    {
                        List<RTPTextInfo> packetList = rtpTextLog.UplinkPacketList;
                        RTPTextInfo packetInfo = new RTPTextInfo();

                        // Stores the capture time of the frame, not a time field from the RTP
                        // header.
                        packetInfo.TimeStamp = packet.Timeval.Date;
                        packetInfo.SourceIPAddress = srcAddr.ToString();
                        packetInfo.SourcePort = srcPort;
                        packetInfo.DestinationIPAddress = destAddr.ToString();
                        packetInfo.DestinationPort = destPort;

                        packetInfo.SequenceNo = rtpTextPacket.SequenceNumber;
                        packetInfo.MarkerBit = rtpTextPacket.Marker;
                        packetInfo.PayloadType = rtpTextPacket.PayloadType;
                        packetInfo.RtpBlockHdrInfoList = rtpBlockHdrInfoList;

                        packetList.Add(packetInfo);
                    }
                    else
                    {
                        List<RTPTextInfo> packetList = rtpTextLog.DownlinkPacketList;
                        RTPTextInfo packetInfo = new RTPTextInfo();

                        packetInfo.TimeStamp = packet.Timeval.Date;
                        packetInfo.SourceIPAddress = srcAddr.ToString();
                        packetInfo.SourcePort = srcPort;
                        packetInfo.DestinationIPAddress = destAddr.ToString();
                        packetInfo.DestinationPort = destPort;

                        packetInfo.SequenceNo = rtpTextPacket.SequenceNumber;
                        packetInfo.MarkerBit = rtpTextPacket.Marker;
                        packetInfo.PayloadType = rtpTextPacket.PayloadType;
                        packetInfo.RtpBlockHdrInfoList = rtpBlockHdrInfoList;

                        packetList.Add(packetInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Verifies that RTP Text Packets for a single direction are received with proper headers.
        /// </summary>
        private bool VerifySingleDirectionPacketInfo(List<RTPTextInfo> packetList, TransferDirection direction, VerificationType verifytype)
        {
            // -1 marks that the data check has not yet taken a packet. After that, curBlockNumber
            // holds the expected sequence number and grows by one per packet.
            int curBlockNumber = -1;

            int i = 0;
            int j = 0;
            int blockSearchCnt = 0;
            // Counts packets handled by the data check. The completion check starts only from the
            // third packet, the earliest point at which a block could have been seen three times.
            int processedBlockCnt = 0;

            // Despite its name, this flag is set true when a repeated block differs from the
            // stored copy, in length or in any byte.
            bool dataMatch = false;

            // Three slots, one for each sequence number modulo 3. Each holds the latest text
            // block, its length and how many times it has been seen. Because each block is
            // expected three times, a slot is reused three numbers later.
            RTPTextPacketInfo[] curRTPBlkInfo = new RTPTextPacketInfo[3];

            // Filled up front so that every slot index used below already refers to an object.
            while (blockSearchCnt < 3)
            {
                RTPTextPacketInfo pkInfo = new RTPTextPacketInfo();
                curRTPBlkInfo[blockSearchCnt] = pkInfo;
                blockSearchCnt++;
            }

            // From here on, blockSearchCnt is reused as the index of the current slot.
            blockSearchCnt = 0;

            // An empty list fails the direction with "No matching RTP Packets found".
            if (0 < packetList.Count)
            {
                for (i = 0; i < packetList.Count; i++)
                {
                    RTPTextInfo packetInfo = packetList[i];

                    // Header checks follow the VerifyType property and run on every packet before
                    // that packet's data check.
                    if (VerifyType.Equals(VerificationType.VerifyHeaderOnly) ||
                        VerifyType.Equals(VerificationType.VerifyBothHeaderAndData))
                    {
                        // Only the first packet in the list must carry the marker bit. A first
                        // packet without it fails at once, whatever its payload type.
                        if (0 == i && false == packetInfo.MarkerBit)
                        {
                            TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, direction.ToString() + " RTP Text packet found with invalid Marker Bit");
                            errorString = "Marker Bit not set for first packet";
                            return false;
                        }
                        else if (true == packetInfo.MarkerBit && (int)ePayloadType.RTP_PAYLOAD_TYPE_111 == packetInfo.PayloadType)
                        {
                            // Payload type 111 is accepted only on packets carrying the Marker Bit.
                        }
                        else if ((int)ePayloadType.RTP_PAYLOAD_TYPE_112 == packetInfo.PayloadType)
                        {
                            // A 112 packet passes only if every block header inside it names
                            // payload type 111. The first other type ends the check.
                            foreach (RTPBlockHdrWithPayload rtpBlkInfo in packetInfo.RtpBlockHdrInfoList)
                            {
                                if (rtpBlkInfo.BlockPayloadType != (int)ePayloadType.RTP_PAYLOAD_TYPE_111)
                                {
                                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, direction.ToString() + " RTP Text packet found with invalid Block Payload Type");
                                    errorString = "Invalid Payload Type in Block PT Header";
                                    return false;
                                }
                            }
                        }
                        else
                        {
                            // Reached by any packet that is neither type 112 nor a marked 111, for
                            // example an unmarked 111 after the first packet.
                            TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, direction.ToString() + " RTP Text packet found with invalid Payload Type in RTP Header");
                            errorString = "Invalid Payload Type in RTP Header";
                            return false;
                        }
                    }

                    // The data check expects each text block three times: once as new text and
                    // twice as a repeat in later packets.
                    if (VerifyType.Equals(VerificationType.VerifyDataOnly) ||
                        VerifyType.Equals(VerificationType.VerifyBothHeaderAndData))
                    {

                        // The first packet seeds the expected sequence number and its slot. For
                        // example, sequence 10 uses slot 10 % 3 = 1.
                        if (-1 == curBlockNumber)
                        {
                            curBlockNumber = packetInfo.SequenceNo;
                            blockSearchCnt = curBlockNumber % 3;

                            // A 111 packet carries one block, which is read from index 0.
                            if ((int)ePayloadType.RTP_PAYLOAD_TYPE_111 == packetInfo.PayloadType)
                            {
                                RTPBlockHdrWithPayload rtpBlkInfo = packetInfo.RtpBlockHdrInfoList[0];

                                curRTPBlkInfo[blockSearchCnt].RTPTextBlock = new byte[rtpBlkInfo.BlockLength];
                                Array.Copy(rtpBlkInfo.Payload, 0, curRTPBlkInfo[blockSearchCnt].RTPTextBlock, 0, rtpBlkInfo.BlockLength);

                                curRTPBlkInfo[blockSearchCnt].BlockLength = rtpBlkInfo.BlockLength;
                                curRTPBlkInfo[blockSearchCnt].RTPTextTxnCnt += 1;
                            }
                            else
                            {
                                // For other packets, each non-empty block is written to this one
                                // slot, so the last non-empty block is kept and the count rises
                                // once per stored block.
                                for (j = 0; j < packetInfo.RtpBlockHdrInfoList.Count; j++)
                                {
                                    RTPBlockHdrWithPayload rtpBlkInfo = packetInfo.RtpBlockHdrInfoList[j];
                                    if (0 < rtpBlkInfo.BlockLength)
                                    {
                                        curRTPBlkInfo[blockSearchCnt].RTPTextBlock = new byte[rtpBlkInfo.BlockLength];
                                        Array.Copy(rtpBlkInfo.Payload, 0, curRTPBlkInfo[blockSearchCnt].RTPTextBlock, 0, rtpBlkInfo.BlockLength);

                                        curRTPBlkInfo[blockSearchCnt].BlockLength = rtpBlkInfo.BlockLength;
                                        curRTPBlkInfo[blockSearchCnt].RTPTextTxnCnt += 1;
                                    }
                                }
                            }
                            // Counted whether or not any block was stored.
                            processedBlockCnt++;
                        }
                        else
                        {
                            // On a sequence gap the loop below steps the expected number up to the
                            // received one. Each missing packet would have carried the third copy
                            // of the block two before it, so that block fails unless it was already
                            // seen three times. The expected number keeps counting past 65535, so
                            // it is compared by its low 16 bits, as the sequence number wraps to 0.
                            if ((curBlockNumber & 0xFFFF) != packetInfo.SequenceNo)
                            {
                                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, direction.ToString() + "RTP Text Pack Missing for Sequence No : " + (curBlockNumber & 0xFFFF));

                                while ((curBlockNumber & 0xFFFF) != packetInfo.SequenceNo)
                                {
                                    // Worked example: 10 is expected but 12 arrives. For 10 the
                                    // slot is |10-2| % 3 = 2 (block 8), and for 11 it is 9 % 3 = 0
                                    // (block 9). After both pass, curBlockNumber reaches 12 and
                                    // the loop ends.
                                    blockSearchCnt = Math.Abs(curBlockNumber - 2) % 3;

                                    // The first incomplete block resets its slot and fails the
                                    // direction. errorString is left unchanged on this path.
                                    if (3 > curRTPBlkInfo[blockSearchCnt].RTPTextTxnCnt)
                                    {
                                        TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "RTP Text Packet " + curRTPBlkInfo[blockSearchCnt].RTPTextBlock +
                                            " doesnt meet 200% redundancy");

                                        curRTPBlkInfo[blockSearchCnt].RTPTextTxnCnt = 0;
                                        curRTPBlkInfo[blockSearchCnt].BlockLength = 0;
                                        return false;
                                    }
                                    curBlockNumber++;
                                }
                            }

                            if ((int)ePayloadType.RTP_PAYLOAD_TYPE_111 == packetInfo.PayloadType)
                            {
                                // After any gap the expected number equals this packet's sequence
                                // number, so a 111 packet's single block goes to the slot for
                                // curBlockNumber.
                                blockSearchCnt = curBlockNumber % 3;

                                RTPBlockHdrWithPayload rtpBlkInfo = packetInfo.RtpBlockHdrInfoList[0];

                                curRTPBlkInfo[blockSearchCnt].RTPTextBlock = new byte[rtpBlkInfo.BlockLength];
                                Array.Copy(rtpBlkInfo.Payload, 0, curRTPBlkInfo[blockSearchCnt].RTPTextBlock, 0, rtpBlkInfo.BlockLength);
                                curRTPBlkInfo[blockSearchCnt].BlockLength = rtpBlkInfo.BlockLength;
                                curRTPBlkInfo[blockSearchCnt].RTPTextTxnCnt += 1;
                            }
                            else
                            {
                                for (j = 0; j < packetInfo.RtpBlockHdrInfoList.Count; j++)
                                {
                                    RTPBlockHdrWithPayload rtpBlkInfo = packetInfo.RtpBlockHdrInfoList[j];
                                    // The formula maps block 0 to the oldest number and the last
                                    // block to the current one. For example, sequence 12 with
                                    // three blocks uses slots 10%3=1, 11%3=2 and 12%3=0.
                                    blockSearchCnt = (curBlockNumber - (packetInfo.RtpBlockHdrInfoList.Count - 1) + j) % 3;

                                    // A block with Follow set is checked as a repeat of the stored
                                    // block. An empty repeat is skipped and not counted.
                                    if (true == rtpBlkInfo.Follow)
                                    {
                                        dataMatch = false;

                                        if (0 < rtpBlkInfo.BlockLength)
                                        {
                                            // Equal lengths are compared byte by byte, stopping at
                                            // the first difference. Differing lengths count as a
                                            // mismatch straight away.
                                            if (rtpBlkInfo.BlockLength == curRTPBlkInfo[blockSearchCnt].BlockLength)
                                            {
                                                for (int k = 0; k < rtpBlkInfo.BlockLength; k++)
                                                {
                                                    if (rtpBlkInfo.Payload[k] != curRTPBlkInfo[blockSearchCnt].RTPTextBlock[k])
                                                    {
                                                        dataMatch = true;
                                                        break;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                dataMatch = true;
                                            }

                                            // A mismatch fails the direction without resetting the
                                            // slot or setting errorString.
                                            if (dataMatch)
                                            {
                                                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Redundant RTP Text Packet doesnt match with Original Packet");
                                                return false;
                                            }

                                            // A matching repeat raises the count. The completion
                                            // check below requires exactly three sightings in
                                            // total.
                                            curRTPBlkInfo[blockSearchCnt].RTPTextTxnCnt += 1;
                                        }
                                    }
                                    else
                                    {
                                        // A block with Follow clear is new text: it overwrites the
                                        // slot and adds one to the count. The count reads 1 only
                                        // if the completion check zeroed this slot when its
                                        // previous block was released.
                                        if (0 < rtpBlkInfo.BlockLength)
                                        {
                                            curRTPBlkInfo[blockSearchCnt].RTPTextBlock = new byte[rtpBlkInfo.BlockLength];
                                            Array.Copy(rtpBlkInfo.Payload, 0, curRTPBlkInfo[blockSearchCnt].RTPTextBlock, 0, rtpBlkInfo.BlockLength);

                                            curRTPBlkInfo[blockSearchCnt].BlockLength = rtpBlkInfo.BlockLength;
                                            curRTPBlkInfo[blockSearchCnt].RTPTextTxnCnt += 1;

                                        }
                                    }
                                }
                            }

                            // Counts this packet toward the three needed before the completion
                            // check runs.
                            processedBlockCnt++;
                        }

                        // From the third packet on, the oldest block in this packet must have been
                        // seen exactly three times. For sequence 12 with three blocks, that is
                        // block 10 in slot 1: stored new at 10 and repeated at 11 and 12.
                        if (3 <= processedBlockCnt)
                        {
                            // For a one-block packet such as type 111, Count - 1 is 0, so this is
                            // the slot of the current number.
                            int blockNo = (curBlockNumber - (packetInfo.RtpBlockHdrInfoList.Count - 1)) % 3;

                            // A slot with no length or no count is passed over. Otherwise the slot
                            // is released, with count and length zeroed, on both pass and fail.
                            if ((0 < curRTPBlkInfo[blockNo].BlockLength) &&
                                (0 < curRTPBlkInfo[blockNo].RTPTextTxnCnt))
                            {
                                if (3 == curRTPBlkInfo[blockNo].RTPTextTxnCnt)
                                {
                                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "RTP Text Packet received with 200% redundancy");

                                    curRTPBlkInfo[blockNo].RTPTextTxnCnt = 0;
                                    curRTPBlkInfo[blockNo].BlockLength = 0;
                                }
                                else
                                {
                                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "RTP Text Packet doesnt meet 200% redundancy");

                                    curRTPBlkInfo[blockNo].RTPTextTxnCnt = 0;
                                    curRTPBlkInfo[blockNo].BlockLength = 0;
                                    return false;
                                }
                            }

                        }

                        // Advanced once per packet, so the next list entry is expected to carry
                        // the next sequence number. Slot indices come from this unmasked value.
                        curBlockNumber++;
                    }
                }

                // Reached only when every packet in the list passed the selected checks.
                TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, direction.ToString() + "RTP Text Packets found with Proper Payload Type and Marker Bit");
                return true;
            }

            TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "No matching " + direction.ToString() + " RTP packets found");
            errorString = "No matching RTP Packets found";
            return false;
        }

        /// <summary>
        /// Verifies the RTP Text packets received for all Transfer Directions
        /// </summary>
        private bool VerifyRTPPacket()
        {
            // Uplink and DownLink each check one list, and only a failure returns false. The
            // Uplink failure is posted as ERROR, while DownLink posts INFORMATION.
            if (TransferDirection.Uplink.Equals(Direction))
            {
                if (VerifySingleDirectionPacketInfo(rtpTextLog.UplinkPacketList, Direction, VerifyType))
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "Successfully Verified, Marker Bit and Payload Type[Uplink] Expected");
                }
                else
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "The Marker Bit and Payload Types[Uplink] are not as Expected, Verification Failed");
                    return false;
                }
            }
            else if (TransferDirection.DownLink.Equals(Direction))
            {
                if (VerifySingleDirectionPacketInfo(rtpTextLog.DownlinkPacketList, Direction, VerifyType))
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Successfully Verified, Marker Bit and Payload Type[Downlink] Expected");
                }
                else
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "The Marker Bit and Payload Types[Downlink] are not as Expected, Verification Failed");
                    return false;
                }

            }
            else if (TransferDirection.Bidirectional.Equals(Direction))
            {
                // Both directions are always verified, with no short-circuit, so both post their
                // messages. If both runs set errorString, the downlink text remains because it
                // runs second.
                bool bIsUplinkSuccess = VerifySingleDirectionPacketInfo(rtpTextLog.UplinkPacketList, TransferDirection.Uplink, VerifyType);
                bool bIsDownlinkSuccess = VerifySingleDirectionPacketInfo(rtpTextLog.DownlinkPacketList, TransferDirection.DownLink, VerifyType);

                // Passing requires both lists to pass. Any failure returns false after a message
                // naming the failed side or sides.
                if (bIsUplinkSuccess && bIsDownlinkSuccess)
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Successfully Verified, Marker Bit and Payload Type[Bi-Directional] Expected");
                }
                else if (!bIsUplinkSuccess && !bIsDownlinkSuccess)
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "The Marker Bit and Payload Types[Bi-Directional] are not as Expected, Verification Failed");
                    return false;
                }
                else
                {
                    // Exactly one direction failed here, and the message names the one that did
                    // not pass.
                    if (bIsUplinkSuccess)
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "The Marker Bit and Payload Types[Downlink] are not as Expected, Verification Failed");
                    }
                    else if (bIsDownlinkSuccess)
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "The Marker Bit and Payload Types[Uplink] are not as Expected, Verification Failed");
                    }
                    return false;
                }
            }
            // Reached after a pass, and also for any Direction value outside the three named ones,
            // since no branch above handles it.
            return true;
        }
    }
}
