/*
 * Checks a packet capture for GTP-tunnelled RTP voice traffic exchanged with a configured
 * far-party IP and port, and verifies that every recorded AMR or AMR-WB packet of the chosen
 * speech or silence class has the expected size. Query validates the settings, opens the file
 * through PcapService and lets AnalyzePacketLog walk each frame. Matching RTP packets go to
 * DecodeAMRPacket, which files them into a VoiceLog as uplink or downlink entries.
 * VerifyVoiceCodec then checks the list or lists that Direction selects and stores the outcome in
 * Synced. The VoiceLog is replaced at each Query and must exist before the private methods run.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using SharpPcap;
using PacketDotNet;
using PacketDotNet.Utils;
using System.IO;
using DevelopmentLibraryServices.SS.Network.RTPUtil;
using System.Runtime.InteropServices;
using System.Net;

namespace DevelopmentLibraryServices.SS.Network
{
    /// <summary>
    /// Verify whether voice codec data is as expected
    /// </summary>
    [Browsable(true)]
    [Serializable]
    [EditorBrowsableAttribute(EditorBrowsableState.Always)]
    public class GetVoiceCodecInfo : BaseQueryStep
    {
        /// <summary>
        /// Codec decides the frame-type limit used in DecodeAMRPacket to tell speech from silence.
        /// </summary>
        public enum CodecType
        {
            AMR,
            AMR_WB,
        };

        /// <summary>
        /// Uplink verifies packets sent to DestinationIP, DownLink verifies packets sent from it,
        /// and Bidirection requires both lists to be non-empty and to pass on their own.
        /// </summary>
        public enum TransferDirection
        {
            Uplink,
            DownLink,
            Bidirection,
        };

        #region Private Variables Area
        /// <summary>
        /// Ethernet packet log file, 
        /// </summary>
        private string m_FilePath;
        #endregion

        #region Public Properties Area
        /// <summary>
        /// Ethernet packet log file full path and name
        /// </summary>
        [DescriptionAttribute("Full Path And Name For The Ethernet Packet Log File")]
        [CategoryAttribute("Conditions")]
        public string FilePath
        {
            get { return m_FilePath; }
            set { m_FilePath = value; }
        }
        /// <summary>
        /// Source IP of Server (on the other party)
        /// </summary>
        [DescriptionAttribute("Other Party IP, Relative to DUT")]
        [CategoryAttribute("Conditions")]
        public string DestinationIP
        {
            get { return m_destinationIP; }
            set 
            {
                // Values that fail validation are dropped silently and the previous value stays.
                if (VoLTEUtility.Service.IsValideIP(value))
                {
                    this.m_destinationIP = value;
                }
            }
        }
        /// <summary>
        /// Server Port (on the other party), act as as destination port of a packet, e.g. 1000 or 1000-2000
        /// </summary>
        [DescriptionAttribute("Other Party Port, Relative to DUT")]
        [CategoryAttribute("Conditions")]
        public string DestinationPort
        {
            get { return m_destinationPort; }
            set 
            {
                // As with the IP, port text that VerifyPort rejects is ignored, so reading the
                // property back shows whether an assignment took effect.
                if (VoLTEUtility.Service.VerifyPort(value))
                {
                    this.m_destinationPort = value;
                }
            }
        }
        /// <summary>
        /// Transfer Direction of voice codec data (Uplink/Downlink)
        /// </summary>
        [CategoryAttribute("Options")]
        public TransferDirection Direction
        {
            get { return m_direction; }
            set { m_direction = value; }
        }
        /// <summary>
        /// Only AMR or AMR-WB is valid
        /// </summary>
        [CategoryAttribute("Options")]
        public CodecType Codec
        {
            get { return m_codec; }
            set { m_codec = value; }
        }
        /// <summary>
        /// Whether only to count non-silent voice data packet
        /// </summary>
        [CategoryAttribute("Options")]
        public bool NonSilent
        {
            // True verifies speech frames and false verifies silent frames; the filter is applied
            // while packets are recorded, not during the size check.
            get { return m_nonSilent; }
            set{ m_nonSilent = value;}
        }
        /// <summary>
        /// In byte
        /// </summary>
        [DescriptionAttribute("In Bytes")]
        [CategoryAttribute("Options")]
        public int PacketSize
        {
            // Compared for exact equality with every recorded packet; with the default 32, only
            // packets whose AMR payload is 31 bytes pass.
            get { return m_packetSize; }
            set { m_packetSize = value; }
        }
        /// <summary>
        /// Error is the inverse of the verification outcome, so it stays true until a Query
        /// verifies successfully.
        /// </summary>
        public override bool Error
        {
            get { return !Synced; }
        }
        /// <summary>
        /// Query writes the stamp as local-culture text before any validation, so even a query that
        /// returns an error or throws updates it.
        /// </summary>
        public override DateTime TimeStamp
        {
            // Throws if no timestamp has been recorded, since null is passed to DateTime.Parse.
            get { return DateTime.Parse(m_TimeStamp); }
        }
        /// <summary>
        /// Null before the first Query on this instance.
        /// </summary>
        public override string TimeStampAsString
        {
            get { return m_TimeStamp; }
        }
        #endregion

        #region Private Variables Area..
        /// <summary>
        /// Null until Query creates it; AnalyzePacketLog, DecodeAMRPacket and VerifyVoiceCodec all
        /// read it without a null check, so they rely on Query having assigned it first.
        /// </summary>
        VoiceLog voiceLog = null;
        private string m_destinationIP = "";
        /// <summary>
        /// A port is a single number or a low-high range such as 1000-2000; AnalyzePacketLog splits
        /// it on '-'.
        /// </summary>
        private string m_destinationPort = "10002";

        /// <summary>
        /// With the default AMR codec, silence starts at frame type 8 unless Codec is changed.
        /// </summary>
        private CodecType m_codec = CodecType.AMR;
        private TransferDirection m_direction = TransferDirection.Uplink;
        private bool m_nonSilent = true;
        /// <summary>
        /// Expected size in bytes, counted as AMR payload length plus one, as DecodeAMRPacket
        /// records it.
        /// </summary>
        private int m_packetSize = 32;


        private string m_TimeStamp = null;
        #endregion

        #region Constructors Area..
        /// <summary>
        /// Initializes a new instance of GetVoiceCodecInfo class with default values.
        /// </summary>
        public GetVoiceCodecInfo()
        {
            InitializeVars();
        }
        #endregion

        #region Public Methods Area..

        /// <summary>
        /// Resets every setting to the same values the field initializers give and clears Synced,
        /// so Error reads true until a query verifies. The voice log and the timestamp are left as
        /// they are.
        /// </summary>
        protected override void InitializeVars()
        {
            this.m_FilePath = "";
            this.m_destinationIP = "";
            this.m_destinationPort = "10002";
            this.Synced = false;

            this.m_codec = CodecType.AMR;
            this.m_direction = TransferDirection.Uplink;
            this.m_nonSilent = true;
            this.m_packetSize = 32;
        }
        /// <summary>
        /// To perform the GetVoiceCodecInfo 
        /// </summary>
        public override DLSResultEnum Query()
        {
            // Failures leave through the early returns or the rethrow, so the final return is
            // reached only after the value has been set to success.
            DLSResultEnum dlsResult = DLSResultEnum.DLS_ERROR;
            m_TimeStamp = DateTime.Now.ToString();
            try
            {
                // Port and IP are checked again because their initial values never passed the
                // setters; the default empty IP is expected to fail here.
                if (!VoLTEUtility.Service.VerifyPort(this.DestinationPort))
                {
                    // This and the other early error returns leave Synced unchanged, so Error
                    // still reflects whatever the previous Query verified.
                    DLSLogging.Trace("Destination Port Setting is Invalid");
                    return DLSResultEnum.DLS_ERROR;
                }
                if (!VoLTEUtility.Service.IsValideIP(this.DestinationIP))
                {
                    DLSLogging.Trace("Destination IP Setting is Invalid");
                    return DLSResultEnum.DLS_ERROR;
                }

                string filepath = this.FilePath;
                // Only an empty path is rejected here; a null path throws and is rewrapped by the
                // catch below.
                if (filepath.Equals(""))
                {
                    DLSLogging.Trace("Ethernet Packet Log does not Exist, Verification Failed");
                    return DLSResultEnum.DLS_ERROR;
                }
                // A fresh log per query keeps packets from an earlier file out of this result.
                voiceLog = new VoiceLog();
            
                // The capture file is opened as a device that AnalyzePacketLog reads to its end
                // before the device is stopped.
                ICaptureDevice device = PcapService.Service.StartToReadCaptureFile(filepath, null);
                AnalyzePacketLog(device);
                PcapService.Service.StopReadingCaptureFile(device, null);
                // DLS_SUCCESS means the file was read; whether the codec matched is reported
                // through Error.
                Synced = VerifyVoiceCodec();

                dlsResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                string errorMsg = "Error occurred during  GetVoiceCodecInfo query : " + e.Message.ToString();
                // Rethrown as a plain Exception carrying only the message; the original stack
                // trace and type are lost.
                throw new Exception(errorMsg);
            }
            return dlsResult;
        }

        #endregion

        #region Private Methods Area..

        /// <summary>
        /// Walks every frame: Ethernet, outer UDP, GTP, inner IP of the configured family, then UDP
        /// and RTP. Packets to DestinationIP count as uplink and packets from it as downlink, so
        /// DestinationIP is the far party.
        /// </summary>
        private void AnalyzePacketLog(ICaptureDevice device)
        {
            // Only inner packets of the same IP family as DestinationIP are examined; the other
            // family is skipped entirely.
            bool isDestionIPv6 = VoLTEUtility.Service.IsIPv6Address(DestinationIP);

            RawCapture packet;
            // GetNextPacket returns null at the end of the file, which ends the walk; every skip
            // below uses continue to move on to the next frame.
            while ((packet = device.GetNextPacket()) != null)
            {
                // Frames with any other link layer are skipped without being parsed.
                if (packet.LinkLayerType == LinkLayers.Ethernet)
                {
                    Packet pkt = Packet.ParsePacket(packet.LinkLayerType, packet.Data);

                    // The first UDP layer found is the outer tunnel transport; its payload goes to
                    // the GTP parser, not to the voice UDP layer inside it.
                    UdpPacket gtpPacket = pkt.Extract<UdpPacket>();

                    if (gtpPacket == null)
                    {
                       
                        continue;
                    }

                    // A UDP layer with no payload cannot carry a GTP header, so the frame is
                    // skipped.
                    if (gtpPacket.PayloadData == null)
                    {
                       
                        continue;
                    }

                    // A null result means the payload was not accepted as GTP and the frame is
                    // skipped; otherwise gtp.Payload holds the tunnelled IP packet.
                    GTPPacket gtp = GTPPacket.parse(gtpPacket.PayloadData);

                    if (gtp == null)
                    {
                        
                        continue;
                    }

                    // High four bits of the first inner byte are the IP version field, 4 or 6.
                    int IPVersion = BigEndianBitsConverter.BigEndianBitsToUInt4(gtp.Payload, 0);

                    // The IPv6 and IPv4 halves below run the same address, port and RTP steps on
                    // different packet classes. Any change to the matching rules must be repeated
                    // in both halves, which contain eight DecodeAMRPacket call sites in all.
                    if(isDestionIPv6)
                    {
                        if (IPVersion == 6)
                        {
                            // The GTP payload is parsed as a complete IPv6 packet, and its
                            // PayloadPacket gives the transport layer checked below.
                            IPv6Packet IPv6 = new IPv6Packet(new ByteArraySegment(gtp.Payload));

                            if (IPv6 == null)
                            {
                                
                                continue;
                            }

                            // The destination test runs first, so a packet both to and from
                            // DestinationIP is counted once, as uplink. DestinationIP is parsed
                            // again for every frame.
                            if (IPv6.DestinationAddress.Equals(IPAddress.Parse(DestinationIP)))
                            {
                                // Only a UDP payload can carry the RTP looked for here; any other
                                // inner protocol causes the frame to be skipped.
                                Packet payload = IPv6.PayloadPacket;

                                if (payload is UdpPacket)
                                {
                                    // Uplink packets are matched on their UDP destination port and
                                    // downlink packets on their source port, so DestinationPort
                                    // always names the far party's port.
                                    ushort destport = (payload as UdpPacket).DestinationPort;
                                    // A port text with no '-' gives one element and is matched
                                    // exactly; with a range both ends are inclusive. Example:
                                    // "1000-2000" accepts 1000 and 2000.
                                    string[] ppp = DestinationPort.Split(new char[] { '-' });
                                    if (ppp.Length > 1)
                                    {
                                        // Range ends are parsed again for each packet; text that
                                        // ushort.Parse rejects throws and surfaces through Query's
                                        // catch. A reversed range such as 2000-1000 matches no
                                        // port, and any parts after a second '-' are ignored.
                                        if (ushort.Parse(ppp[0]) <= destport && destport <= ushort.Parse(ppp[1]))
                                        {
                                            // RTP is parsed from the inner UDP payload; a null
                                            // result means the bytes were not accepted as RTP and
                                            // the frame is skipped.
                                            RTPPacket rtp = RTPPacket.parse(payload.PayloadData);

                                            if (rtp == null)
                                                continue;

                                            // True files the packet under uplink.
                                            DecodeAMRPacket(packet, rtp, true);
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        // Without a range, the single number must equal the port
                                        // exactly; with "10002", only port 10002 passes.
                                        if (ushort.Parse(ppp[0]) == destport)
                                        {
                                            RTPPacket rtp = RTPPacket.parse(payload.PayloadData);

                                            if (rtp == null)
                                                continue;

                                            DecodeAMRPacket(packet, rtp, true);
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                   
                                    continue;
                                }
                            }
                            else if (IPv6.SourceAddress.Equals(IPAddress.Parse(DestinationIP)))
                            {
                                Packet payload = IPv6.PayloadPacket;

                                if (payload is UdpPacket)
                                {
                                    ushort sourceport = (payload as UdpPacket).SourcePort;
                                    string[] ppp = DestinationPort.Split(new char[] { '-' });
                                    if (ppp.Length > 1)
                                    {
                                        if (ushort.Parse(ppp[0]) <= sourceport && sourceport <= ushort.Parse(ppp[1]))
                                        {
                                            RTPPacket rtp = RTPPacket.parse(payload.PayloadData);

                                            if (rtp == null)
                                                continue;

                                            // False files the packet under downlink.
                                            DecodeAMRPacket(packet, rtp, false);
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        if (ushort.Parse(ppp[0]) == sourceport)
                                        {
                                            RTPPacket rtp = RTPPacket.parse(payload.PayloadData);

                                            if (rtp == null)
                                                continue;

                                            DecodeAMRPacket(packet, rtp, false);
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                   
                                    continue;
                                }
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            
                            continue;
                        }
                    }
                    else
                    {
                        // Same steps as the IPv6 branch above, applied with IPv4Packet; the
                        // direction and port rules are identical.
                        if (IPVersion == 4)
                        {
                            IPv4Packet IPv4 = new IPv4Packet(new ByteArraySegment(gtp.Payload));

                            if (IPv4 == null)
                            {
                                
                                continue;
                            }

                            // As above, a destination match means uplink and is tested before the
                            // source.
                            if (IPv4.DestinationAddress.Equals(IPAddress.Parse(DestinationIP)))
                            {
                                Packet payload = IPv4.PayloadPacket;

                                if (payload is UdpPacket)
                                {
                                    ushort destport = (payload as UdpPacket).DestinationPort;
                                    string[] ppp = DestinationPort.Split(new char[] { '-' });
                                    if (ppp.Length > 1)
                                    {
                                        if (ushort.Parse(ppp[0]) <= destport && destport <= ushort.Parse(ppp[1]))
                                        {
                                            RTPPacket rtp = RTPPacket.parse(payload.PayloadData);

                                            if (rtp == null)
                                                continue;

                                            DecodeAMRPacket(packet, rtp, true);
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        if (ushort.Parse(ppp[0]) == destport)
                                        {
                                            RTPPacket rtp = RTPPacket.parse(payload.PayloadData);

                                            if (rtp == null)
                                                continue;

                                            DecodeAMRPacket(packet, rtp, true);
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                    
                                    continue;
                                }
                            }
                            else if (IPv4.SourceAddress.Equals(IPAddress.Parse(DestinationIP)))
                            {
                                Packet payload = IPv4.PayloadPacket;

                                if (payload is UdpPacket)
                                {
                                    // The source port is used for downlink, as in the IPv6 branch.
                                    ushort sourceport = (payload as UdpPacket).SourcePort;
                                    string[] ppp = DestinationPort.Split(new char[] { '-' });
                                    if (ppp.Length > 1)
                                    {
                                        if (ushort.Parse(ppp[0]) <= sourceport && sourceport <= ushort.Parse(ppp[1]))
                                        {
                                            RTPPacket rtp = RTPPacket.parse(payload.PayloadData);

                                            if (rtp == null)
                                                continue;

                                            DecodeAMRPacket(packet, rtp, false);
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        if (ushort.Parse(ppp[0]) == sourceport)
                                        {
                                            RTPPacket rtp = RTPPacket.parse(payload.PayloadData);

                                            if (rtp == null)
                                                continue;

                                            DecodeAMRPacket(packet, rtp, false);
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                   
                                    continue;
                                }
                            }
                            else
                            {
                                continue;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                }
                else
                {
                    continue;
                }
            }
        }

        /// <summary>
        /// Records one packet of the requested silence class; packets of the other class are
        /// dropped, so the verify step sees only the selected kind.
        /// </summary>
        private void DecodeAMRPacket(RawCapture packet, RTPPacket rtp, bool isUplink)
        {
            // AMR is parsed from the RTP payload; a null result means nothing is recorded for this
            // packet.
            AMRPacket amr = AMRPacket.parse(rtp.Payload);

            if (amr == null)
                return;

            // Starts as silent, so any frame type at or above the codec's limit stays silent.
            bool isNonSilent = false;

            if(Codec.Equals(CodecType.AMR_WB)){
                // AMR-WB frame types 0 to 8 are speech modes, AMR 0 to 7; higher types such as
                // comfort noise count as silent.
                if (amr.FrameType < 9)
                {
                    isNonSilent = true;
                }
            }
            else
            {
                if (amr.FrameType < 8)
                {
                    isNonSilent = true;
                }
            }

            // Example with NonSilent true and Codec AMR: frame type 7 gives isNonSilent true and
            // is recorded, while frame type 8 gives false and is dropped. With AMR_WB, frame type
            // 8 is recorded.
            if (NonSilent == isNonSilent)
            {
                
                if (isUplink)
                {
                    // Size is payload length plus one, so it lines up with PacketSize as
                    // configured.
                    voiceLog.UplinkPacketList.Add(new VoiceInfo { TimeStamp = packet.Timeval.Date, IsNonSilent = isNonSilent, PacketSize = amr.PayloadData.Length + 1 });
                }
                else
                {
                    // Downlink entries are built the same way; the timestamp is the capture time
                    // of the frame, not the time of analysis.
                    voiceLog.DownlinkPacketList.Add(new VoiceInfo { TimeStamp = packet.Timeval.Date, IsNonSilent = isNonSilent, PacketSize = amr.PayloadData.Length + 1 });
                }
            }
        }

        /// <summary>
        /// Returns true only when the list has entries and every size equals PacketSize. Example
        /// with PacketSize 32 and sizes 32, 32, 33: two matching traces are written, then the
        /// mismatch trace, and the result is false.
        /// </summary>
        private bool VerifySingleDirectionVoiceCodec(List<VoiceInfo> packetList)
        {
            // An empty list fails verification, so a capture with no matching packets never
            // passes.
            if (packetList.Count > 0)
            {
                // Each packet checked writes a trace line, so a long capture that passes produces
                // one line per recorded packet.
                for (int i = 0; i < packetList.Count; i++)
                {
                    // Stops at the first packet of another size; every earlier matching packet
                    // writes its own trace line.
                    if (!packetList[i].PacketSize.Equals(this.PacketSize))
                    {
                        DLSLogging.Trace("The Size of the " + Codec.ToString() + " Packet is not " + this.PacketSize.ToString());
                        return false; 
                    }
                    else
                    {
                        DLSLogging.Trace("The Size of the " + Codec.ToString() + " Packet is " + this.PacketSize.ToString());
                    }
                }
                return true;
            }
            else
            {               
                DLSLogging.Trace("No " + Codec.ToString() + " Packet Found");
                return false;
            }
        }

        /// <summary>
        /// Only the lists that Direction selects are checked; packets recorded for the other
        /// direction do not affect the result. Any failing case returns false at once.
        /// </summary>
        private bool VerifyVoiceCodec()
        {
            switch (Direction)
            {
                case TransferDirection.Uplink:
                    if (VerifySingleDirectionVoiceCodec(voiceLog.UplinkPacketList))
                    {                        
                        DLSLogging.Trace("Successfully Verified, the Voice Codec Info (Uplink) is Expected");
                    }
                    else
                    {                        
                        DLSLogging.Trace("The Voice Codec Info (Uplink) is not Expected, Verification Failed");
                        return false;
                    }
                    break;
                case TransferDirection.DownLink:
                    if (VerifySingleDirectionVoiceCodec(voiceLog.DownlinkPacketList))
                    {                        
                        DLSLogging.Trace("Successfully Verified, the Voice Codec Info (Downlink) is Expected");
                    }
                    else
                    {                        
                        DLSLogging.Trace("The Voice Codec Info (Downlink) is not Expected, Verification Failed");
                        return false;
                    }
                    break;
                case TransferDirection.Bidirection:
                    // Both directions are checked before the outcome so the trace can name which
                    // side failed.
                    bool uplinkResult = VerifySingleDirectionVoiceCodec(voiceLog.UplinkPacketList);
                    bool downlinkResult = VerifySingleDirectionVoiceCodec(voiceLog.DownlinkPacketList);
                    if (uplinkResult && downlinkResult)
                    {                        
                        DLSLogging.Trace("Successfully Verified, the Voice Codec Info (Bidirection) is Expected");
                    }
                    else
                    {
                        // Exactly one trace names the failing side: both directions, downlink
                        // only, or uplink only.
                        if (!uplinkResult && !downlinkResult)
                        {
                            
                            DLSLogging.Trace("The Voice Codec Info (Bidirection) is not Expected, Verification Failed");
                        }
                        else if(uplinkResult)
                        {
                            
                            DLSLogging.Trace("The Voice Codec Info (Downlink) is not Expected, Verification Failed");
                        }
                        else if (downlinkResult)
                        {                            
                            DLSLogging.Trace("The Voice Codec Info (Uplink) is not Expected, Verification Failed");
                        }
                        return false;
                    }
                    break;
            }
            // Reached after a passing case breaks out of the switch.
            return true;
        }
        #endregion
    }
}
