/*
 * Filters captured packets for RTP streams that may be carried in IPSec ESP or GTP, then checks
 * the accepted list against the selected expectations. AnalyzePacket starts from the base class's
 * own result for each capture. When that result carries an ESP packet, it reads from that packet
 * instead of the capture, finds the UDP payload and records the RTP sequence number and SSRC. A
 * GTP payload is passed through ModifyPayload and analysed again, with the current result as
 * parent. VerifyPackets later receives the accepted results for one direction and runs each
 * enabled check in a fixed order, stopping at the first failure.
 */
using System.Collections.Generic;
using SharpPcap;
using DevelopmentLibraryServices;
using DLTestCase;
using System.ComponentModel;
using PacketDotNet;
using DLTestCaseSteps.TansportLayer;

namespace DLTestCaseSteps.QuerySteps
{
    public class QueryRTPPacketInfoIPSec : QueryPacketLogIPSec<DTO.RTPESPInfo>
    {
        /// <summary>
        /// Each Verify flag below is false unless set, so a non-empty list with no flags set passes
        /// VerifyPackets without any check running.
        /// </summary>
        bool m_verifySrcIPAddr = false;
        [Category("Expected Results"),
        Description("Verify the Source IP address is the same in all RTP packets. Verify Exists not applicable.")]
        public bool VerifySourceIPAddress { get { return m_verifySrcIPAddr; } set { m_verifySrcIPAddr = value; } }

        bool m_verifySrcPort = false;
        [Category("Expected Results"),
        Description("Verify the Source port number is the same in all RTP packets. Verify Exists not applicable.")]
        public bool VerifySourcePort { get { return m_verifySrcPort; } set { m_verifySrcPort = value; } }

        bool m_verifyDestIPAddr = false;
        [Category("Expected Results"),
        Description("Verify the Destination IP address is the same in all RTP packets. Verify Exists not applicable.")]
        public bool VerifyDestinationIPAddress { get { return m_verifyDestIPAddr; } set { m_verifyDestIPAddr = value; } }

        bool m_verifyDestPort = false;
        [Category("Expected Results"),
        Description("Verify the Destination port number is the same in all RTP packets. Verify Exists not applicable.")]
        public bool VerifyDestinationPort { get { return m_verifyDestPort; } set { m_verifyDestPort = value; } }


        bool m_verifySSRC = false;
        [Category("Expected Results"),
        Description("Verify the Synchronization Source (SSRC) is the same in all RTP packets. Verify Exists not applicable.")]
        public bool VerifySSRC { get { return m_verifySSRC; } set { m_verifySSRC = value; } }

        bool m_verifySeqNum = false;
        [Category("Expected Results"),
        Description("Verify the Sequence Number is incremented by 1 for each packet. Verify Exists not applicable.")]
        public bool VerifySequenceNumber { get { return m_verifySeqNum; } set { m_verifySeqNum = value; } }


        /// <summary>
        /// Unlike the other flags, this check reads VerifyExists: with Exists every packet must
        /// carry an ESP packet, otherwise none may.
        /// </summary>
        bool m_verifyESP = false;
        [Category("Expected Results"),
        Description("Verify all RTP packets are encapsulated in ESP packets.")]
        public bool VerifyEncapsulated { get { return m_verifyESP; } set { m_verifyESP = value; } }


        /// <summary>
        /// Returns null to reject the capture, or the base result with RTP fields filled in. On the
        /// GTP path the method calls itself with its own result as parent, so nested GTP layers are
        /// peeled one per call until RTP is found or the payload matches neither format.
        /// </summary>
        protected override DTO.RTPESPInfo AnalyzePacket(RawCapture rawPacket, DTO.RTPESPInfo parent = null)
        {
            DTO.RTPESPInfo rtpInfo = base.AnalyzePacket(rawPacket, parent);

            if (rtpInfo != null)
            {
                // When the base result carries an ESP packet, the UDP search runs on that packet
                // rather than on the outer capture; the replaced rawPacket is also what a GTP
                // payload is rebuilt from.
                if (rtpInfo.espPacket != null) rawPacket = rtpInfo.espPacket;

                // Get the Udp packet that contains it
                Packet packet = Packet.ParsePacket(rawPacket.LinkLayerType, rawPacket.Data);
                // Extract searches the parsed layers for a UDP packet; null here means there is no
                // UDP layer, and the capture is rejected below.
                UdpPacket udpPacket = packet.Extract<UdpPacket>();

                // Udp packet with embedded payload?
                if (udpPacket != null && udpPacket.PayloadData != null)
                {
                    // contains valid RTP Packet?
                    RTPPacket rtpBean = RTPPacket.parse(udpPacket.PayloadData);

                    // RTP is tried first, so a payload that parses as both RTP and GTP is treated
                    // as RTP.
                    if (rtpBean != null)
                    {
                        // Only these two fields come from the RTP header; addresses and ports on
                        // the result are not touched here.
                        rtpInfo.RTPSequenceNumber = rtpBean.SequenceNumber;
                        rtpInfo.SSRC = rtpBean.SynchronizationSource;
                    }
                    else
                    {
                        // nope
                        // contains a valid GTP Packet?
                        GTPPacket gtpBean = GTPPacket.parse(udpPacket.PayloadData);

                        if (gtpBean != null)
                        {
                            // The GTP message type and inner payload are handed to ModifyPayload,
                            // and the capture it returns replaces rawPacket for the recursive
                            // call.
                            rawPacket = ModifyPayload(rawPacket, (int)gtpBean.MessageType, gtpBean.Payload);

                            // The recursive result replaces rtpInfo, so if the inner payload holds
                            // neither RTP nor GTP the whole capture is rejected with null.
                            rtpInfo = AnalyzePacket(rawPacket, rtpInfo);
                        }
                        else
                        {
                            // no
                            rtpInfo = null;
                        }
                    }
                }
                else
                {
                    // no
                    rtpInfo = null;
                }
            }

            return rtpInfo;
        }

        /// <summary>
        /// Returns false at the first mismatch after posting an INFORMATION message naming the
        /// offending value, so later checks do not run; each passing check posts a summary. Every
        /// comparison except the sequence check is made against the first packet, e.g. SSRC values
        /// 7, 7, 9 fail on the third packet, with 9 reported against 7.
        /// </summary>
        protected override bool VerifyPackets(List<DTO.RTPESPInfo> packetList, TransferDirectionType direction)
        {
            if(packetList.Count > 0)
            {
                DTO.RTPESPInfo rtpCurrent;
                DTO.RTPESPInfo rtpPrev;

                // The first packet is the baseline for all equality checks, and its values are the
                // ones reported as matching.
                DTO.RTPESPInfo rtpFirst = packetList[0];

                if(VerifySourceIPAddress)
                {
                    foreach(DTO.RTPESPInfo rtp in packetList)
                    {
                        if(rtp.SourceIPAddress != rtpFirst.SourceIPAddress)
                        {
                            ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Source IP Address " + rtp.SourceIPAddress + " does not match " + rtpFirst.SourceIPAddress);
                            return false;
                        }
                    }
                    ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Source IP addresses all match " + rtpFirst.SourceIPAddress);
                }

                if(VerifySourcePort)
                {
                    foreach (DTO.RTPESPInfo rtp in packetList)
                    {
                        if (rtp.SourcePort != rtpFirst.SourcePort)
                        {
                            ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Source port " + rtp.SourcePort + " does not match " + rtpFirst.SourcePort);
                            return false;
                        }
                    }
                    ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Source ports all match " + rtpFirst.SourcePort);
                }

                if(VerifyDestinationIPAddress)
                {
                    foreach(DTO.RTPESPInfo rtp in packetList)
                    {
                        if(rtp.DestinationIPAddress != rtpFirst.DestinationIPAddress)
                        {
                            ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Destination IP Address " + rtp.DestinationIPAddress + " does not match " + rtpFirst.DestinationIPAddress);
                            return false;
                        }
                    }
                    ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Destination IP addresses all match " + rtpFirst.DestinationIPAddress);
                }

                if(VerifyDestinationPort)
                {
                    foreach (DTO.RTPESPInfo rtp in packetList)
                    {
                        if (rtp.DestinationPort != rtpFirst.DestinationPort)
                        {
                            ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Destination Port " + rtp.DestinationPort + " does not match " + rtpFirst.DestinationPort);
                            return false;
                        }
                    }
                    ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Destination ports all match " + rtpFirst.DestinationPort);
                }

                if(VerifySSRC)
                {
                    foreach (DTO.RTPESPInfo rtp in packetList)
                    {
                        if (rtp.SSRC != rtpFirst.SSRC)
                        {
                            ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Synchronization Source " + rtp.SSRC + " does not match " + rtpFirst.SSRC);
                            return false;
                        }
                    }
                    ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Synchronization Sources all match " + rtpFirst.SSRC);
                }

                if(VerifySequenceNumber)
                {
                    // Null, so the first packet only sets the baseline and is not compared.
                    rtpPrev = null;

                    foreach (DTO.RTPESPInfo rtp in packetList)
                    {
                        if (rtpPrev != null)
                        {
                            // The comparison wraps at 65535 (65535 then 0 passes); a lost or
                            // reordered packet fails, e.g. 10 then 12.
                            if (rtp.RTPSequenceNumber != ((rtpPrev.RTPSequenceNumber + 1) & 0xFFFF))
                            {
                                ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Sequence number " + rtp.RTPSequenceNumber + " is not incremented by 1 from the previous packet (" + rtpPrev.RTPSequenceNumber + ")");
                                return false;
                            }
                        }
                        // Advancing after the comparison means each packet is checked only against
                        // its immediate predecessor, e.g. 5, 6, 7 passes while 5, 6, 6 fails on
                        // the third packet.
                        rtpPrev = rtp;
                    }
                    ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Sequence numbers are all sequentially numbered");
                }

                if(VerifyEncapsulated)
                {
                    if(VerifyExists == VerifyExistsType.Exists)
                    {
                        foreach (DTO.RTPESPInfo rtp in packetList)
                        {
                            // ESP presence is judged only by whether espPacket is set on each
                            // result.
                            if (rtp.espPacket == null)
                            {
                                ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "RTP Packet was not encapsulated in ESP Packet");
                                return false;
                            }
                        }
                        ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "All RTP Packets are encapsulated in ESP Packets");
                    }
                    else
                    {
                        // When VerifyExists is not Exists the expectation is inverted, and a
                        // single ESP-carried packet fails the step.
                        foreach (DTO.RTPESPInfo rtp in packetList)
                        {
                            if (rtp.espPacket != null)
                            {
                                ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "RTP Packet was encapsulated in ESP Packet (not expected)");
                                return false;
                            }
                        }
                        ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "No RTP Packets are encapsulated in ESP Packets (expected)");
                    }
                }

                // Reached only when every enabled check passed, or when none was enabled.
                return true;
            }
            else
            {
                // An empty list fails only when packets were expected to exist; otherwise their
                // absence is the expected outcome and the step passes. None of the Verify flags
                // are consulted on this path.
                if(VerifyExists == VerifyExistsType.Exists)
                {
                    ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "No matching " + direction.ToString() + " RTP packets found");
                    return false;
                }
                else
                {
                    ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "No matching " + direction.ToString() + " RTP packets found (expected)");
                    return true;
                }
            }
            
        }
    }
}
