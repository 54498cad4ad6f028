/*
 * Checks RTP streams in a saved Ethernet capture for consistency as a test step. Query validates
 * the reference IP and port, then picks the configured pcap file or the newest one under the
 * result folder. AnalyzePacketLogFile walks every captured frame and unwraps UDP payloads through
 * GTPPacket.parse. It keeps the inner UDP packets whose address and port match the reference,
 * sorting them into uplink (toward the reference) or downlink (from it) lists of the shared
 * rtpLog. That log is written to an .rtp XML file, and VerifyRTPPacket then checks the list or
 * lists chosen by Direction against the enabled Verify flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using SharpPcap;
using DLTestCase;
using DevelopmentLibraryServices;
using DLTestCaseSteps.DTO;
using DLTestCaseSteps.Util;
using PcapService = DevelopmentLibraryServices.SS.Network.RTPUtil.PcapService;
using VoLTEUtility = DevelopmentLibraryServices.SS.Network.RTPUtil.VoLTEUtility;
using static DevelopmentLibraryServices.SS.Network.RTPUtil.CaptureDeviceExtensions;

namespace DLTestCaseSteps.QuerySteps
{
    /// <summary>
    /// Query step that returns Pass only when the matched RTP packets in the selected direction
    /// meet every enabled check. Invalid settings, a missing capture or a failed check all yield
    /// UserError.
    /// </summary>
    public class QueryRTPPacketInfo : CQuery
    {
        #region Constructors

        public QueryRTPPacketInfo() { }

        #endregion Constructors

        #region Enum

        /// <summary>
        /// Selects which list is verified: Uplink holds packets sent to ReferenceIP, DownLink holds
        /// packets sent from it, and Bidirectional requires both lists to pass.
        /// </summary>
        public enum TransferDirection
        {
            Uplink,
            DownLink,
            Bidirectional
        }

        #endregion Enum

        #region private variable

        /// <summary>
        /// Folder under the test result folder and file name prefix used to look up the newest
        /// capture when EthernetPacketLogFile is blank.
        /// </summary>
        private string resultDirectoryName = "EthernetPacketLog";
        private string resultFileName = "EthernetPacket";
        /// <summary>
        /// Folder and prefix for the XML log of decoded packets written after each analysis;
        /// GetRTPLogFileFullPath adds a numeric index to the prefix.
        /// </summary>
        private string RTPLogDirectoryName = "RTPLog";
        private string RTPLogFileName = "RTPPacket";

        /// <summary>
        /// Created by AnalyzePacketLogFile and read by VerifyRTPPacket; it stays null until the
        /// first analysis, so verification must come after analysis.
        /// </summary>
        private RTPLog rtpLog = null;

		/// <summary>
		/// Default peer address; whether it is IPv4 or IPv6 decides which inner IP version
		/// AnalyzePacketLog accepts.
		/// </summary>
		private string referenceIP = "fd00:0:20:1:0:4543:484f:1";
		/// <summary>
		/// Either a single port such as "7000" or an inclusive range written "low-high", which is
		/// split on '-' during analysis.
		/// </summary>
		private string referencePort = "7000";
		/// <summary>
		/// Each flag enables one consistency check in VerifySingleDirectionPacketInfo; all are off
		/// by default, so an unchanged step only requires that matching packets exist.
		/// </summary>
		private bool m_verifySrcIPAddr = false;
		private bool m_verifySrcPort = false;
		private bool m_verifyDestIPAddr = false;
		private bool m_verifyDestPort = false;
		private bool m_verifySSRC = false;
		private bool m_verifySeqNum = false;
        private TransferDirection direction = TransferDirection.Uplink;

        //Everything below here is hidden stuff needed by the system
        private bool saveLogFile = false;
        private string ethernetPacketLogFile = "";
		private string resultLogFolder = "";
        /// <summary>
        /// Holds the outcome of the last Query call and is exposed through the Error property.
        /// </summary>
        private bool error = false;
        /// <summary>
        /// Starts true and changes only through the Done setter in the code here.
        /// </summary>
        private bool done = true;

        #endregion private variable

        #region Properties

        [Category("Conditions"),
        Description("Other Party IP, Relative to DUT")]
        public string ReferenceIP
        {
            get { return referenceIP; }
            set
            {
                // An invalid address is ignored and the previous value kept, with no message;
                // Query still validates again before analysing.
                if (VoLTEUtility.Service.IsValideIP(value))
                {
                    referenceIP = value;
                }
            }
        }

        [Category("Conditions"),
        Description("Other Party Port, Relative to DUT")]
        public string ReferencePort
        {
            get { return referencePort; }
            set
            {
                // A rejected value leaves the previous port or range in place, with no message
                // posted.
                if (VoLTEUtility.Service.VerifyPort(value))
                {
                    referencePort = value;
                }
            }
        }

		[Category("Expected Results"),
		Description("Verify the Source IP address is the same in all RTP packets.")]
		public bool VerifySourceIPAddress
		{
			get { return m_verifySrcIPAddr; }
			set { m_verifySrcIPAddr = value; }
		}

		[Category("Expected Results"),
		Description("Verify the Source port number is the same in all RTP packets.")]
		public bool VerifySourcePort
		{
			get { return m_verifySrcPort; }
			set { m_verifySrcPort = value; }
		}

		[Category("Expected Results"),
		Description("Verify the Destination IP address is the same in all RTP packets.")]
		public bool VerifyDestinationIPAddress
		{
			get { return m_verifyDestIPAddr; }
			set { m_verifyDestIPAddr = value; }
		}

		[Category("Expected Results"),
		Description("Verify the Destination port number is the same in all RTP packets.")]
		public bool VerifyDestinationPort
		{
			get { return m_verifyDestPort; }
			set { m_verifyDestPort = value; }
		}

		[Category("Expected Results"),
		Description("Verify the Synchronization Source (SSRC) is the same in all RTP packets.")]
		public bool VerifySSRC
		{
			get { return m_verifySSRC; }
			set { m_verifySSRC = value; }
		}

		[Category("Expected Results"),
		Description("Verify the Sequence Number is incremented by 1 for each packet.")]
		public bool VerifySequenceNumber
		{
			get { return m_verifySeqNum; }
			set { m_verifySeqNum = value; }
		}

        [Category("Options"),
        Description("Direction of data transfer packets to examine.")]
        public TransferDirection Direction
        {
            get { return direction; }
            set { direction = value; }
        }

        [Category("Options"),
        Description("Save the packet info to a debug log file, if set true.")]
        public virtual bool SaveLogFile
        {
            get { return saveLogFile; }
            set { saveLogFile = value; }
        }

        /// <summary>
        /// A blank value makes Query fall back to FindLatestEthernetPacketLog over the
        /// EthernetPacketLog folder under TCRef.ResultFolder.
        /// </summary>
        [Category("Options"),
        Description("PCAP file for analysis. If left blank, the latest pcap file under folder \"Result folder\\EthernetPacketLog\\\" will be used")]
        public string EthernetPacketLogFile
        {
            get { return ethernetPacketLogFile; }
            set { ethernetPacketLogFile = value; }
        } 

        /// <summary>
        /// When blank, the RTP log goes under TCRef.ResultFolder; otherwise it goes under this
        /// folder. In both cases it is placed inside an RTPLog subfolder.
        /// </summary>
        [Category("Options"),
        Description("Results path Folder for Logs")]
        public string ResultLogFolder
        {
            get { return resultLogFolder; }
            set { resultLogFolder = value; }
        } 

        /// <summary>
        /// XmlIgnore keeps these runtime flags out of the serialized step settings, and
        /// Browsable(false) hides them from the property grid.
        /// </summary>
        [XmlIgnore()]
        [Browsable(false)]
        public override bool Error
        {
            get { return error; }
        }

        [XmlIgnore()]
        [Browsable(false)]
        public override bool Done
        {
            get { return done; }
            set { done = value; }
        }

        #endregion Properties

        #region method

        /// <summary>
        /// Runs validation, capture selection, analysis and verification in that order and returns
        /// UserError at the first failed stage. It returns Pass only when verification succeeds,
        /// and sets error on every return path so Error matches the returned result.
        /// </summary>
        public override DLSResultEnum Query()
        {
            //Verify Port
            if (!VoLTEUtility.Service.VerifyPort(ReferencePort))
            {
                // The port is validated first, so when both settings are invalid only the port
                // error is reported.
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Destination Port Setting is Invalid");
                return DLSResultEnum.UserError;
            }
            //Verify IP Address
            if (!VoLTEUtility.Service.IsValideIP(ReferenceIP))
            {
                error = true;
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Destination IP Setting is Invalid");
                return DLSResultEnum.UserError;
            }

            // A configured path takes priority; only a blank one triggers the search below.
            string resultEthernetPacketLogFile = EthernetPacketLogFile;

            if (String.IsNullOrEmpty(resultEthernetPacketLogFile))
            {
                // Built with a literal backslash separator rather than Path.Combine.
                string resultEthernetPacketLogDirectory = TCRef.ResultFolder + "\\" + resultDirectoryName;
                // Receives the folder and the EthernetPacket prefix; an empty result is handled
                // just below.
                resultEthernetPacketLogFile = VoLTEUtility.Service.FindLatestEthernetPacketLog(resultEthernetPacketLogDirectory, resultFileName);

                // When no capture is found, the step sets the error flag and returns UserError.
                if (String.IsNullOrEmpty(resultEthernetPacketLogFile))
                {
                    error = true;
                    TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Ethernet Packet Log does not Exist, Verification Failed");
                    return DLSResultEnum.UserError;
                }
            }

            // Also writes the .rtp log and replaces rtpLog, so packets from an earlier Query call
            // never carry over into this verification.
            AnalyzePacketLogFile(resultEthernetPacketLogFile);

            //Verify RTP packet
            if (VerifyRTPPacket())
            {
                // Clears any error left by an earlier run of this step instance.
                error = false;
                return DLSResultEnum.Pass;
            }
            else
            {
                error = true;
                return DLSResultEnum.UserError;
            }
        }

        /// <summary>
        /// The number appended to the prefix is the count of .rtp files already in the folder. For
        /// example, with RTPPacket0.rtp and RTPPacket1.rtp present, the next name is
        /// RTPPacket2.rtp.
        /// </summary>
        private string GetRTPLogFileFullPath()
        {
            string folderName;

            // Re-define the selected folder.
            if (String.IsNullOrEmpty(ResultLogFolder))
                folderName = TCRef.ResultFolder + "\\" + RTPLogDirectoryName;
            else
                folderName = Path.Combine(ResultLogFolder, RTPLogDirectoryName);

            // Created up front so that Directory.GetFiles does not throw on a first run and the
            // serializer has a folder to write into.
            if (!Directory.Exists(folderName))
            {
                Directory.CreateDirectory(folderName);
            }

            // Only the top level is counted; .rtp files in subfolders do not change the index.
            string[] fileNames = Directory.GetFiles(folderName, "*.rtp", SearchOption.TopDirectoryOnly);
            
            string filename = RTPLogFileName + fileNames.Length.ToString() + ".rtp";

            return folderName + "\\" + filename;
        }
        
        /// <summary>
        /// Serializes the whole rtpLog, with both direction lists, to XML and posts the chosen path
        /// as an information message.
        /// </summary>
        private void SaveRTPLog()
        {
            string filename = GetRTPLogFileFullPath();
            TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "File Path @ SaveRTPLog: " + filename);
            XmlSerializerService.Service.SerializeToFile(rtpLog, filename);
        }

        /// <summary>
        /// Opens the capture, scans every frame, stops the reader and then saves the log. The new
        /// RTPLog must exist before AnalyzePacketLog starts adding entries to it.
        /// </summary>
        private void AnalyzePacketLogFile(string filename)
        {
            rtpLog = new RTPLog();
            ICaptureDevice device = PcapService.Service.StartToReadCaptureFile(filename);
            AnalyzePacketLog(device);
            // Per-frame exceptions are caught inside the scan loop, so a malformed frame does not
            // keep this stop call from being reached.
            PcapService.Service.StopReadingCaptureFile(device);

            SaveRTPLog();
        }

        #region Analyze RTP Packet

        /// <summary>
        /// Filters frames down to RTP candidates through nested checks. Each frame needs an
        /// Ethernet link layer, an outer UDP packet with payload, a successful GTPPacket.parse of
        /// that payload, an inner IP packet of the reference's version, and an inner UDP packet
        /// whose address and port match the reference. Matches go to DecodeRTPPacket with isUplink
        /// true when the reference is the destination and false when it is the source.
        /// </summary>
        private void AnalyzePacketLog(ICaptureDevice device)
        {
            // Computed once; inner packets of the other IP version produce no matches at all.
            bool isIPv6Addr = VoLTEUtility.Service.IsIPv6Address(ReferenceIP);

            RawCapture packet = null;
            // GetNextPacket returning null marks the end of the capture file.
            while ((packet = device.GetNextPacket()) != null)
            {
                // Any exception while handling one frame, for example a parse failure, drops just
                // that frame, and the loop continues with the next one.
                try
                {
                    if (packet.LinkLayerType == PacketDotNet.LinkLayers.Ethernet)
                    {
                        // Parses the outer frame; Extract then looks for a UDP layer inside it and
                        // yields null when there is none.
                        PacketDotNet.Packet gtpPacket = PacketDotNet.Packet.ParsePacket(packet.LinkLayerType, packet.Data);
                        PacketDotNet.UdpPacket udpPacket = gtpPacket.Extract<PacketDotNet.UdpPacket>();
                        if (udpPacket != null)
                        {
                            if (udpPacket.PayloadData != null)
                            {
                                // Treats the outer UDP payload as a tunnel frame. A null result
                                // skips the frame; otherwise data.Payload carries the inner IP
                                // packet.
                                var data = DLTestCaseSteps.TansportLayer.GTPPacket.parse(udpPacket.PayloadData);

                                if (data != null)
                                {
                                    // The leading 4-bit value of the inner packet is compared with
                                    // 6 or 4 as the IP version, so only the version matching the
                                    // reference address is parsed further.
                                    int version = BigEndianBitsConverter.BigEndianBitsToUInt4(data.Payload, 0);

                                    if (isIPv6Addr)
                                    {
                                        if (version == 6)
                                        {
                                            PacketDotNet.IPv6Packet ipv6Packet = null;
                                            // A construction failure leaves ipv6Packet null, and
                                            // the frame is skipped by the null check below rather
                                            // than by the outer catch.
                                            try
                                            {
                                                ipv6Packet = new PacketDotNet.IPv6Packet(new PacketDotNet.Utils.ByteArraySegment(data.Payload));
                                            }
                                            catch
                                            {
                                            }

                                            if (ipv6Packet != null)
                                            {
                                                // Traffic addressed to the reference counts as
                                                // uplink, and the port rule is applied to the
                                                // destination port. ReferenceIP is parsed again for
                                                // each comparison.
                                                if (ipv6Packet.DestinationAddress.Equals(System.Net.IPAddress.Parse(ReferenceIP)))
                                                {
                                                    PacketDotNet.Packet payloadUdpPacket = ipv6Packet.PayloadPacket;

                                                    if (payloadUdpPacket is PacketDotNet.UdpPacket)
                                                    {
                                                        UInt16 sourcePort = (payloadUdpPacket as PacketDotNet.UdpPacket).SourcePort;
                                                        UInt16 destinationPort = (payloadUdpPacket as PacketDotNet.UdpPacket).DestinationPort;

                                                        // Example: "7000-7010" splits into two parts and
                                                        // accepts destination ports 7000 through 7010
                                                        // inclusive, while "7000" yields one part and
                                                        // accepts only 7000. Any parts after the second are
                                                        // ignored.
                                                        string[] portRange = (ReferencePort).Split('-');
                                                        if (portRange.Length > 1)
                                                        {
                                                            if (UInt16.Parse(portRange[0]) <= destinationPort && destinationPort <= UInt16.Parse(portRange[1]))
                                                            {
                                                                DecodeRTPPacket(packet,
                                                                                ipv6Packet.SourceAddress,
                                                                                sourcePort,
                                                                                ipv6Packet.DestinationAddress,
                                                                                destinationPort,
                                                                                payloadUdpPacket.PayloadData, true);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // Single-port form: the destination port must equal
                                                            // the configured value exactly.
                                                            if (UInt16.Parse(portRange[0]) == destinationPort)
                                                            {
                                                                DecodeRTPPacket(packet,
                                                                                ipv6Packet.SourceAddress,
                                                                                sourcePort,
                                                                                ipv6Packet.DestinationAddress,
                                                                                destinationPort,
                                                                                payloadUdpPacket.PayloadData, true);
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (ipv6Packet.SourceAddress.Equals(System.Net.IPAddress.Parse(ReferenceIP)))
                                                {
                                                    // Reached only when the destination did not match,
                                                    // so a packet with the reference as both source and
                                                    // destination is recorded once, as uplink. Traffic
                                                    // from the reference is downlink, and the port rule
                                                    // moves to the source port.
                                                    PacketDotNet.Packet payloadUdpPacket = ipv6Packet.PayloadPacket;
                                                    if (payloadUdpPacket is PacketDotNet.UdpPacket)
                                                    {
                                                        UInt16 sourcePort = (payloadUdpPacket as PacketDotNet.UdpPacket).SourcePort;
                                                        UInt16 destinationPort = (payloadUdpPacket as PacketDotNet.UdpPacket).DestinationPort;

                                                        string[] portRange = (ReferencePort).Split('-');
                                                        if (portRange.Length > 1)
                                                        {
                                                            if (UInt16.Parse(portRange[0]) <= sourcePort && sourcePort <= UInt16.Parse(portRange[1]))
                                                            {
                                                                DecodeRTPPacket(packet,
                                                                                ipv6Packet.SourceAddress,
                                                                                sourcePort,
                                                                                ipv6Packet.DestinationAddress,
                                                                                destinationPort,
                                                                                payloadUdpPacket.PayloadData, false);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (UInt16.Parse(portRange[0]) == sourcePort)
                                                            {
                                                                DecodeRTPPacket(packet,
                                                                                ipv6Packet.SourceAddress,
                                                                                sourcePort,
                                                                                ipv6Packet.DestinationAddress,
                                                                                destinationPort,
                                                                                payloadUdpPacket.PayloadData, false);
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Same matching as the IPv6 branch, applied to IPv4 inner
                                        // packets when ReferenceIP is an IPv4 address.
                                        if (version == 4)
                                        {
                                            PacketDotNet.IPv4Packet ipv4Packet = null;
                                            try
                                            {
                                                ipv4Packet = new PacketDotNet.IPv4Packet(new PacketDotNet.Utils.ByteArraySegment(data.Payload));
                                            }
                                            catch
                                            {
                                            }

                                            if (ipv4Packet != null)
                                            {
                                                // A destination match means uplink, judged on the
                                                // destination port.
                                                if (ipv4Packet.DestinationAddress.Equals(System.Net.IPAddress.Parse(ReferenceIP)))
                                                {
                                                    PacketDotNet.Packet payloadUdpPacket = ipv4Packet.PayloadPacket;

                                                    if (payloadUdpPacket is PacketDotNet.UdpPacket)
                                                    {
                                                        UInt16 sourcePort = (payloadUdpPacket as PacketDotNet.UdpPacket).SourcePort;
                                                        UInt16 destinationPort = (payloadUdpPacket as PacketDotNet.UdpPacket).DestinationPort;

                                                        string[] portRange = (ReferencePort).Split('-');
                                                        if (portRange.Length > 1)
                                                        {
                                                            if (UInt16.Parse(portRange[0]) <= destinationPort && destinationPort <= UInt16.Parse(portRange[1]))
                                                            {
                                                                DecodeRTPPacket(packet,
                                                                                ipv4Packet.SourceAddress,
                                                                                sourcePort,
                                                                                ipv4Packet.DestinationAddress,
                                                                                destinationPort,
                                                                                payloadUdpPacket.PayloadData, true);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (UInt16.Parse(portRange[0]) == destinationPort)
                                                            {
                                                                DecodeRTPPacket(packet,
                                                                                ipv4Packet.SourceAddress,
                                                                                sourcePort,
                                                                                ipv4Packet.DestinationAddress,
                                                                                destinationPort,
                                                                                payloadUdpPacket.PayloadData, true);
                                                            }
                                                        }
                                                    }
                                                }
                                                else if (ipv4Packet.SourceAddress.Equals(System.Net.IPAddress.Parse(ReferenceIP)))
                                                {
                                                    // A source match means downlink, judged on the
                                                    // source port.
                                                    PacketDotNet.Packet payloadUdpPacket = ipv4Packet.PayloadPacket;
                                                    if (payloadUdpPacket is PacketDotNet.UdpPacket)
                                                    {
                                                        UInt16 sourcePort = (payloadUdpPacket as PacketDotNet.UdpPacket).SourcePort;
                                                        UInt16 destinationPort = (payloadUdpPacket as PacketDotNet.UdpPacket).DestinationPort;

                                                        string[] portRange = (ReferencePort).Split('-');
                                                        if (portRange.Length > 1)
                                                        {
                                                            // Range form, inclusive at both ends, applied to the
                                                            // source port for downlink traffic.
                                                            if (UInt16.Parse(portRange[0]) <= sourcePort && sourcePort <= UInt16.Parse(portRange[1]))
                                                            {
                                                                DecodeRTPPacket(packet,
                                                                                ipv4Packet.SourceAddress,
                                                                                sourcePort,
                                                                                ipv4Packet.DestinationAddress,
                                                                                destinationPort,
                                                                                payloadUdpPacket.PayloadData, false);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (UInt16.Parse(portRange[0]) == sourcePort)
                                                            {
                                                                DecodeRTPPacket(packet,
                                                                                ipv4Packet.SourceAddress,
                                                                                sourcePort,
                                                                                ipv4Packet.DestinationAddress,
                                                                                destinationPort,
                                                                                payloadUdpPacket.PayloadData, false);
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
                catch
                {
                }
            }
        }

        /// <summary>
        /// Parses the inner UDP payload as RTP and records one RTPInfo with the capture time, both
        /// endpoints, the SSRC and the sequence number. Payloads for which RTPPacket.parse returns
        /// null are dropped. Addresses are stored as strings, so later checks compare their text
        /// form.
        /// </summary>
        private void DecodeRTPPacket(RawCapture packet, System.Net.IPAddress srcAddr, int srcPort, System.Net.IPAddress destAddr, int destPort, byte[] payload, bool isUplink)
        {
            var data = DLTestCaseSteps.TansportLayer.RTPPacket.parse(payload);

            if (data != null)
            {
                if (isUplink)
                {
                    // Entries are appended in capture order, which the sequence-number check
                    // relies on.
                    rtpLog.UplinkPacketList.Add(new RTPInfo()
                    {
                        TimeStamp = packet.Timeval.Date,
                        SourceIPAddress = srcAddr.ToString(),
                        SourcePort = srcPort,
                        DestinationIPAddress = destAddr.ToString(),
                        DestinationPort = destPort,
                        SSRC = data.SynchronizationSource,
                        SequenceNumber = data.SequenceNumber 
                    });
                }
                else
                {
                    // Downlink entries are packets whose source matched the reference.
                    rtpLog.DownlinkPacketList.Add(new RTPInfo()
                    {
                        TimeStamp = packet.Timeval.Date,
                        SourceIPAddress = srcAddr.ToString(),
                        SourcePort = srcPort,
                        DestinationIPAddress = destAddr.ToString(),
                        DestinationPort = destPort,
                        SSRC = data.SynchronizationSource,
                        SequenceNumber = data.SequenceNumber
                    });
                }
            }
        }

		/// <summary>
		/// Compares every packet with the first one for each enabled field, in the fixed order
		/// source IP, source port, destination IP, destination port, SSRC, then sequence number. It
		/// returns false at the first mismatch, so later checks are neither run nor reported. An
		/// empty list fails regardless of flags, while a non-empty list with no flags set passes.
		/// The direction argument is used only in the empty-list message.
		/// </summary>
		private bool VerifySingleDirectionPacketInfo(List<RTPInfo> packetList, TransferDirection direction)
		{
			if (packetList.Count > 0)
			{
                RTPInfo first = packetList[0];

				// The first packet is also compared with itself, which always matches, so a
				// single-packet list passes every equality check.
				if (VerifySourceIPAddress)
				{
					foreach (RTPInfo info in packetList)
					{
						if (info.SourceIPAddress != first.SourceIPAddress)
						{
                            TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, "Source IP Address " + info.SourceIPAddress + " does not match " + first.SourceIPAddress);
							return false;
						}
					}
                    TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, "Source IP addresses all match " + first.SourceIPAddress);
				}

				if (VerifySourcePort)
				{
					foreach (RTPInfo info in packetList)
					{
						if (info.SourcePort != first.SourcePort)
						{
                            TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, "Source Port " + info.SourcePort + " does not match " + first.SourcePort);
							return false;
						}
					}
                    TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, "Source ports all match " + first.SourcePort);
				}

				if (VerifyDestinationIPAddress)
				{
					foreach (RTPInfo info in packetList)
					{
						if (info.DestinationIPAddress != first.DestinationIPAddress)
						{
                            TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, "Destination IP Address " + info.DestinationIPAddress + " does not match " + first.DestinationIPAddress);
							return false;
						}
					}
                    TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, "Destination IP addresses all match " + first.DestinationIPAddress);
				}

				if (VerifyDestinationPort)
				{
					foreach (RTPInfo info in packetList)
					{
						if (info.DestinationPort != first.DestinationPort)
						{
                            TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, "Destination Port " + info.DestinationPort + " does not match " + first.DestinationPort);
							return false;
						}
					}
                    TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, "Destination ports all match " + first.DestinationPort);
				}

				if (VerifySSRC)
				{
					foreach (RTPInfo info in packetList)
					{
						if (info.SSRC != first.SSRC)
						{
                            TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, "Synchronization Source " + info.SSRC + " does not match " + first.SSRC);
							return false;
						}
					}
                    TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, "Synchronization Sources all match " + first.SSRC);
				}

				if (VerifySequenceNumber)
				{
                    // The first packet has no predecessor and only seeds prev, so a one-packet
                    // list passes this check.
                    RTPInfo prev = null;
					foreach (RTPInfo info in packetList)
					{
                        if (prev != null)
                        {
                            // Each packet must carry exactly the previous sequence number plus
                            // one (modulo 65536), in capture order. For example, 100, 101, 102 passes, while 100,
                            // 102 fails at 102.
                            if (info.SequenceNumber != ((prev.SequenceNumber + 1) & 0xFFFF))
                            {
                                TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, "Sequence number " + info.SequenceNumber + " is not incremented by 1 from the previous packet (" + prev.SequenceNumber + ")");
                                return false;
                            }
                        }

                        prev = info;
					}
					TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, "Sequence numbers are all sequentially numbered");
				}

				return true;
			}
			else
			{
                TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, "No matching " + direction.ToString() + " RTP packets found");
				return false;
			}
		}

        /// <summary>
        /// Chooses the list or lists for Direction, posts a summary message, and returns false if
        /// any checked direction failed.
        /// </summary>
        private bool VerifyRTPPacket()
        {
			if (Direction.Equals(TransferDirection.Uplink))
			{
				if (VerifySingleDirectionPacketInfo(rtpLog.UplinkPacketList, Direction))
				{
					TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Successfully Verified, the Voice Codec Info (Uplink) is Expected");
				}
				else
				{
					TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "The Voice Codec Info (Uplink) is not Expected, Verification Failed");
					return false;
				}
			}
            else if (Direction.Equals(TransferDirection.DownLink))
            {
                if (VerifySingleDirectionPacketInfo(rtpLog.DownlinkPacketList, Direction))
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Successfully Verified, the Voice Codec Info (Downlink) is Expected");
                }
                else
                {
					TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "The Voice Codec Info (Downlink) is not Expected, Verification Failed");
					return false;
                }
            }
        	else if (Direction.Equals(TransferDirection.Bidirectional))
			{
				// Both results are stored before they are combined, so the downlink check and its
				// messages run even when the uplink check has already failed.
				bool first = VerifySingleDirectionPacketInfo(rtpLog.UplinkPacketList, TransferDirection.Uplink);
				bool second = VerifySingleDirectionPacketInfo(rtpLog.DownlinkPacketList, TransferDirection.DownLink);

				// Combines the two results; the branches below name the direction that failed, or
				// both.
				if (first && second)
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Successfully Verified, the Voice Codec Info (Bidirectional) is Expected");
                }
                else if (!first && !second)
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "The Voice Codec Info (Bidirectional) is not Expected, Verification Failed");
					return false;
                }
                else if (first)
                {
					// The uplink passed here, so downlink is the direction that failed.
					TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "The Voice Codec Info (Downlink) is not Expected, Verification Failed");
					return false;
                }
                else
                {
					// Only the uplink failed here, since both-failed and both-passed were handled
					// above.
					TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "The Voice Codec Info (Uplink) is not Expected, Verification Failed");
					return false;
                }
			}
            
            // Reached after a successful check in any of the three modes.
            return true;

        }

        #endregion Analyze RTP Packet

        #endregion method
    }
}
