using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Platforms;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    // The rest of the capture queries, the message-box query and the UE and AQ report writers,
    // run by the engine as a test case runs them, on captures and inputs written here.
    public partial class StepsTests
    {
        // An RTCP sender report (PT 200) and an RTCP-XR packet (PT 207) holding a VoIP metrics
        // block (BT 7).
        static readonly byte[] SenderReport = new byte[] { 0x80, 200, 0, 6, 0, 0, 0x12, 0x34 }.Concat(new byte[20]).ToArray();
        static readonly byte[] ExtendedReport = new byte[] { 0x80, 207, 0, 10, 0, 0, 0x12, 0x34, 7, 0, 0, 8 }.Concat(new byte[32]).ToArray();

        // A real-time text packet (RFC 4103, PT 112): the redundant blocks (oldest first, each
        // after an RFC 2198 header of PT 111) and then the primary block.
        static byte[] Text(ushort seq, bool marker, int blockType, params string[] blocks)
        {
            List<byte> payload = new List<byte>();
            for (int i = 0; i < blocks.Length - 1; i++)
                payload.AddRange(new byte[] { (byte)(0x80 | blockType), 0, 0, (byte)blocks[i].Length });
            payload.Add(111);
            foreach (string block in blocks)
                payload.AddRange(Encoding.ASCII.GetBytes(block));
            return Rtp(seq, payloadType: 112, marker: marker, payload: payload.ToArray());
        }

        // 1. Capture queries: SIP keep-alive pings (CRLF CRLF) from the UE in a GTP capture,
        // checked for their spacing; pings outside the size window are not counted.
        [Theory]
        [InlineData(20, -1, true, "All SIP ping packet intervals are within 2 msecs (expected)")]
        [InlineData(30, -1, false, "SIP ping packet interval 30 msecs exceeds 2 msecs (not expected)")]
        [InlineData(20, 2, false, "No matching Uplink SIP ping packets found (not expected)")]
        public void SipPacketPing_ChecksThePingSpacing(int ms, int maxSize, bool passes, string message)
        {
            byte[] ping = new byte[] { 13, 10, 13, 10 };
            Capture(ms, Gtp(Udp(Ue, Peer, 5060, 5060, ping)), Gtp(Udp(Ue, Peer, 5060, 5060, ping)), Gtp(Udp(Ue, Peer, 5060, 5060, ping)));
            Assert.Equal(passes ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED, Query("QuerySIPPacketPing",
                "<ReferenceIP>10.0.0.1</ReferenceIP><Interval>20</Interval><IntervalTolerance>2</IntervalTolerance><MaxPayloadSize>" + maxSize + "</MaxPayloadSize>"));
            Assert.True(Posted(message));
        }

        // With no spacing asked for, one ping is enough.
        [Fact]
        public void SipPacketPing_OnePingPassesWithNoInterval()
        {
            Capture(20, Gtp(Udp(Ue, Peer, 5060, 5060, new byte[] { 13, 10, 13, 10 })));
            Assert.Equal(DLSResultEnum.dlsSUCCESS, Query("QuerySIPPacketPing", "<ReferenceIP>10.0.0.1</ReferenceIP>"));
            Assert.True(Posted("Uplink SIP ping packets found (expected)"));
        }

        // 1. Capture queries: the IP and port checks on the packet inside the GTP tunnel.
        [Theory]
        [InlineData(Peer, true)]
        [InlineData("fd00::99", false)]
        public void EthernetPacketInfo_ChecksTheAddressesInsideTheTunnel(string destination, bool passes)
        {
            Capture(20, Gtp(Udp(Ue, Peer, 7000, 7001, Rtp(1))));
            Assert.Equal(passes ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED, Query("QueryEthernetPacketInfo",
                "<ReferenceIP>10.0.0.1</ReferenceIP><DestinationIPAddress>" + destination + "</DestinationIPAddress><DestinationPort>7001</DestinationPort>"));
            Assert.True(Posted(passes ? "All Destination IP Addresses match " + IPAddress.Parse(Peer)
                : "Destination IP Address " + IPAddress.Parse(Peer) + " does not match " + IPAddress.Parse(destination)));
        }

        // 1. Capture queries: real-time text to the peer, each text block sent once and then
        // twice again as redundancy (200 %); a missing redundant copy or a block of another
        // payload type fails.
        [Theory]
        [InlineData(3, 111, true, "RTP Text Packet received with 200% redundancy")]
        [InlineData(2, 111, false, "RTP Text Packet doesnt meet 200% redundancy")]
        [InlineData(3, 0, false, "Uplink RTP Text packet found with invalid Block Payload Type")]
        public void RtpTextPacketInfo_ChecksTheRedundancy(int copiesOfA, int blockType, bool passes, string message)
        {
            Capture(300,
                Gtp(Udp(Ue, Peer, 7000, 7000, Text(10, true, blockType, "", "", "a"))),
                Gtp(Udp(Ue, Peer, 7000, 7000, Text(11, false, blockType, "", "a", "b"))),
                Gtp(Udp(Ue, Peer, 7000, 7000, Text(12, false, blockType, copiesOfA == 3 ? "a" : "", "b", "c"))),
                Gtp(Udp(Ue, Peer, 7000, 7000, Text(13, false, blockType, "b", "c", "d"))));
            Assert.Equal(passes ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED, Query("QueryRTPTextPacketInfo",
                "<ReferenceIP>" + Peer + "</ReferenceIP><ReferencePort>7000</ReferencePort><VerifyType>VerifyBothHeaderAndData</VerifyType>"));
            Assert.True(Posted(message));
        }

        // A STUN binding request on the media port is no text packet: it is passed over.
        [Fact]
        public void RtpTextPacketInfo_PassesOverAPacketThatIsNotText()
        {
            byte[] stun = new byte[] { 0, 1, 0, 0, 0x21, 0x12, 0xA4, 0x42 }.Concat(new byte[12]).ToArray();
            Capture(300, Gtp(Udp(Ue, Peer, 7000, 7000, stun)),
                Gtp(Udp(Ue, Peer, 7000, 7000, Text(10, true, 111, "", "", "a"))), Gtp(Udp(Ue, Peer, 7000, 7000, Text(11, false, 111, "", "a", "b"))));
            Assert.Equal(DLSResultEnum.dlsSUCCESS, Query("QueryRTPTextPacketInfo", "<ReferenceIP>" + Peer + "</ReferenceIP><ReferencePort>7000</ReferencePort>"));
            Assert.True(Posted("Successfully Verified, Marker Bit and Payload Type[Uplink] Expected"));
        }

        // The packet that would carry the third copy of "a" is missing (sequence 12): "a" is
        // seen only twice, so the redundancy check fails.
        [Fact]
        public void RtpTextPacketInfo_AMissingPacketFailsTheRedundancy()
        {
            Capture(300,
                Gtp(Udp(Ue, Peer, 7000, 7000, Text(10, true, 111, "", "", "a"))),
                Gtp(Udp(Ue, Peer, 7000, 7000, Text(11, false, 111, "", "a", ""))),
                Gtp(Udp(Ue, Peer, 7000, 7000, Text(13, false, 111, "", "", "b"))));
            Assert.Equal(DLSResultEnum.dlsFAILED, Query("QueryRTPTextPacketInfo",
                "<ReferenceIP>" + Peer + "</ReferenceIP><ReferencePort>7000</ReferencePort><VerifyType>VerifyBothHeaderAndData</VerifyType>"));
            Assert.True(Posted(" doesnt meet 200% redundancy"));
        }

        // Text whose sequence numbers wrap from 65535 to 0, each block sent three times: no
        // packet is missing, and the redundancy check passes.
        [Fact]
        public void RtpTextPacketInfo_TheSequenceWrapPasses()
        {
            Capture(300,
                Gtp(Udp(Ue, Peer, 7000, 7000, Text(65534, true, 111, "", "", "a"))),
                Gtp(Udp(Ue, Peer, 7000, 7000, Text(65535, false, 111, "", "a", "b"))),
                Gtp(Udp(Ue, Peer, 7000, 7000, Text(0, false, 111, "a", "b", "c"))),
                Gtp(Udp(Ue, Peer, 7000, 7000, Text(1, false, 111, "b", "c", "d"))));
            Assert.Equal(DLSResultEnum.dlsSUCCESS, Query("QueryRTPTextPacketInfo",
                "<ReferenceIP>" + Peer + "</ReferenceIP><ReferencePort>7000</ReferencePort><VerifyType>VerifyBothHeaderAndData</VerifyType>"));
            Assert.True(Posted("RTP Text Packet received with 200% redundancy"));
        }

        // 1. Capture queries: the RTCP reports from the UE to the peer come every Interval
        // milliseconds, within the tolerance.
        [Theory]
        [InlineData(100, true)]
        [InlineData(150, false)]
        public void RtcpPacketInfo_ChecksTheReportInterval(int ms, bool passes)
        {
            Capture(ms, Gtp(Udp(Ue, Peer, 7001, 7001, SenderReport)), Gtp(Udp(Ue, Peer, 7001, 7001, SenderReport)), Gtp(Udp(Ue, Peer, 7001, 7001, SenderReport)));
            Assert.Equal(passes ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED, Query("QueryRTCPPacketInfo",
                "<ReferenceIP>" + Peer + "</ReferenceIP><ReferencePort>7001</ReferencePort><Interval>100</Interval><IntervalTolerance>10</IntervalTolerance>"));
            Assert.True(Posted(passes ? "All RTCP packet intervals are within 10 msecs (expected)" : "RTCP packet interval 150 msecs exceeds 10 msecs (not expected)"));
            Assert.True(File.Exists(Path.Combine(folder, "RTCPLog", "RTCPPacket0.rtcp")));
        }

        // With no capture in the result folder each capture query fails, and its Error says so.
        [Theory]
        [InlineData("QueryRTCPPacketInfo")]
        [InlineData("QueryRTCPXRPacketInfo")]
        [InlineData("QuerySIPPacketPing")]
        [InlineData("QueryPDNBearerRTPRelationship")]
        [InlineData("QueryRTPPacketInfo")]
        [InlineData("QueryRTPTextPacketInfo")]
        [InlineData("QueryRTPTransferInterval")]
        [InlineData("QueryTMMBRAndTMMBNBitRate")]
        [InlineData("QueryVOIPTrafficExistence")]
        [InlineData("QueryVoiceCodecInfo")]
        public void CaptureQueries_WithNoCaptureReportAnError(string cls)
        {
            DLTestCase.BaseDLTestCase tc = ctx.Load(folder, TestCaseTests.Par(Step("Query", "QuerySteps.", cls, "")), null);
            Assert.Equal(DLSResultEnum.dlsFAILED, tc.Engine.Execute());
            Assert.True(Posted("Ethernet Packet Log does not Exist, Verification Failed"));
            Assert.True(((IQueryStep)((DLTestCase.CCompositeStep)tc.Steps[1]).Steps[0]).Error);
        }

        // 1. Capture queries: the RTCP-XR reports come every Interval milliseconds; plain RTCP
        // reports are no XR reports.
        [Theory]
        [InlineData(100, true, true, "All RTCPXR packet intervals are within 10 msecs (expected)")]
        [InlineData(150, true, false, "RTCPXR packet interval 150 msecs exceeds 10 msecs (not expected)")]
        [InlineData(100, false, false, "No matching Uplink RTCPXR packets found (not expected)")]
        public void RtcpXrPacketInfo_ChecksTheReportInterval(int ms, bool xr, bool passes, string message)
        {
            byte[] report = xr ? ExtendedReport : SenderReport;
            Capture(ms, Gtp(Udp(Ue, Peer, 7001, 7001, report)), Gtp(Udp(Ue, Peer, 7001, 7001, report)), Gtp(Udp(Ue, Peer, 7001, 7001, report)));
            Assert.Equal(passes ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED, Query("QueryRTCPXRPacketInfo",
                "<ReferenceIP>" + Peer + "</ReferenceIP><ReferencePort>7001</ReferencePort><Interval>100</Interval><IntervalTolerance>10</IntervalTolerance>"));
            Assert.True(Posted(message));
        }

        // The statistics summary block (RFC 3611 4.6; L, D, J set, ToH IPv4) beside a VoIP
        // metrics block: its counts are reported. With ToH 0 its TTL/HL word, still in the
        // block, is passed over and the VoIP metrics block after it is read.
        [Theory]
        [InlineData(0xE8, "min_ttl_or_hl=60, max_ttl_or_hl=64")]
        [InlineData(0xE0, "min_ttl_or_hl=0, max_ttl_or_hl=0")]
        public void RtcpXrPacketInfo_ReportsTheStatisticsSummary(int flags, string ttl)
        {
            byte[] summary = new byte[] { 6, (byte)flags, 0, 9, 0, 0, 0x56, 0x78, 0, 1, 0, 50, 0, 0, 0, 3, 0, 0, 0, 1,
                0, 0, 0, 2, 0, 0, 0, 9, 0, 0, 0, 5, 0, 0, 0, 1, 60, 64, 62, 1 };
            byte[] report = new byte[] { 0x80, 207, 0, 20, 0, 0, 0x12, 0x34 }.Concat(summary).Concat(ExtendedReport.Skip(8)).ToArray();
            Capture(100, Gtp(Udp(Ue, Peer, 7001, 7001, report)), Gtp(Udp(Ue, Peer, 7001, 7001, report)));
            Assert.Equal(DLSResultEnum.dlsSUCCESS, Query("QueryRTCPXRPacketInfo",
                "<ReferenceIP>" + Peer + "</ReferenceIP><ReferencePort>7001</ReferencePort><Interval>100</Interval><IntervalTolerance>10</IntervalTolerance>"));
            Assert.Contains(ctx.Messages, m => m.Contains("lost_packets=3, dup_packets=1, min_jitter=2, max_jitter=9, mean_jitter=5, " + ttl));
        }

        // 1. Capture queries: the UE sends voice to the peer but receives none.
        [Theory]
        [InlineData("Uplink", "Exist", true, "Successfully Verified, Specified VOIP Traffic Exist")]
        [InlineData("Bidirection", "Exist", false, "Specified Downlink VOIP Traffic does not Exist, Verification Failed")]
        [InlineData("DownLink", "NotExist", true, "Successfully Verified, Specified VOIP Traffic does not Exist")]
        public void VoipTrafficExistence_ChecksEachDirection(string direction, string existence, bool passes, string message)
        {
            Capture(20, Gtp(Udp(Ue, Peer, 7000, 7000, Rtp(1))), Gtp(Udp(Ue, Peer, 7000, 7000, Rtp(2))));
            Assert.Equal(passes ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED, Query("QueryVOIPTrafficExistence",
                "<DestinationIP>" + Peer + "</DestinationIP><DestinationPort>7000</DestinationPort><Direction>" + direction + "</Direction><Existence>" + existence + "</Existence>"));
            Assert.True(Posted(message));
        }

        // 1. Capture queries: the uplink RTP goes over the default bearer whose TEIDs the E2010
        // reported (put in its result queue as the emulator would) for the IMS PDN; RTP on
        // another TEID fails.
        [Theory]
        [InlineData("0x1", true)]
        [InlineData("0x9", false)]
        public void PdnBearerRtpRelationship_ChecksTheTunnelOfTheDefaultBearer(string uplinkTeid, bool passes)
        {
            eAirAccess.API.eAirAccessAPI e2010;
            DLSMain main = E2010(out e2010);
            main.SS.CoreNetwork.PDN[0].APNNetworkIdentifier = "IMS";
            // the PDN connection (EPS bearer 5, APN ims), then its default bearer's TEIDs
            e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.PDNConnectRspResult, "2026-12-14 10:00:00", "", true, "5", "IPv4", "10.0.0.7", "", null, "ims");
            e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.CreateBearerRspSentResult, "2026-12-14 10:00:01", "", true, "5", uplinkTeid, "0x2");
            Capture(20, Gtp(Udp(Ue, Peer, 7000, 7000, Rtp(1))), Gtp(Udp(Ue, Peer, 7000, 7000, Rtp(2))));
            Assert.Equal(passes ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED, Run(Step("Query", "QuerySteps.", "QueryPDNBearerRTPRelationship",
                "<DestinationIP>" + Peer + "</DestinationIP><DestinationPort>7000</DestinationPort><Bearer>Default</Bearer><Direction>Uplink</Direction>"), main));
            Assert.True(Posted(passes ? "Successfully Verified, the Specified Uplink RTP Packets Go Over the Default Bearer" : "Packet 0 went over bearer with TEID 1 instead of 9"));
        }

        // 3. User queries: the operator picks the second item and presses OK (done here from
        // another thread on the dialog's own thread); closing the dialog instead fails. The step
        // pauses 2.5 s after the dialog, so its time-out is set above that.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MessageBox_GivesTheOperatorsChoice(bool ok)
        {
            using (System.Threading.Timer operatorHand = new System.Threading.Timer(_ =>
            {
                System.Windows.Forms.Form dialog = null;
                try
                {
                    foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms)
                        if (f.Name == "QueryMessageBoxDialog" && f.IsHandleCreated && f.Visible)
                            dialog = f;
                }
                catch (InvalidOperationException) { }
                if (dialog == null)
                    return;
                dialog.BeginInvoke((Action)(() =>
                {
                    if (!dialog.Visible)
                        return;
                    if (!ok)
                    {
                        dialog.Close();
                        return;
                    }
                    // the items' buttons stand twice (the label's setter lays them out again)
                    dialog.Controls.OfType<System.Windows.Forms.RadioButton>().Last(r => r.Text == "b").PerformClick();
                    dialog.Controls.OfType<System.Windows.Forms.Button>().Single().PerformClick();
                }));
            }, null, 200, 200))
            {
                Assert.Equal(ok ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED, Query("QueryMessageBox",
                    "<Header>Pick</Header><Items><string>a</string><string>b</string></Items><SelectedItem>0</SelectedItem><SyncTimeOut>3</SyncTimeOut>"));
            }
            Assert.Equal(ok, Posted("User Selected: b"));
        }

        // 4. Logging: the UE report keeps the static info while the iterations are added; a
        // failed KPI result turns a passed iteration to Fail.
        [Fact]
        public void LogUE_WritesTheUEReport()
        {
            Assert.Equal(DLSResultEnum.dlsSUCCESS, Run(
                Step("Logging", "LoggingSteps.", "LogUEStaticInfo", "<DLTput>50</DLTput><FailureCause>None</FailureCause>" +
                    "<KPIInfoList><UEKPIInfo><KPIDesc>Band</KPIDesc><KPIContent>4</KPIContent></UEKPIInfo></KPIInfoList>") +
                Step("Logging", "LoggingSteps.", "LogUEIterationResult", "<IterationNumber>1</IterationNumber><IterationType>Max</IterationType><Result>Pass</Result>" +
                    "<KPIName>Throughput</KPIName><KPIValue>50</KPIValue>") +
                Step("Logging", "LoggingSteps.", "LogUEIterationResult", "<IterationNumber>1</IterationNumber><Result>Fail</Result>" +
                    "<KPIName>Latency</KPIName><KPIValue>90</KPIValue><IsPass>false</IsPass>")));
            DLTestCaseSteps.DTO.UEReportData report = DLTestCaseSteps.Util.XmlSerializerService.Service
                .DeserializeFromFile<DLTestCaseSteps.DTO.UEReportData>(Path.Combine(folder, "UEReportData.xml"));
            Assert.Equal("50", report.DLTput);
            Assert.Equal("Band", report.KPIInfoList.Single().KPIDesc);
            DLTestCaseSteps.DTO.UEIterationResult iteration = report.IterationResultList.Single();
            Assert.Equal("Fail", iteration.Result);
            Assert.Equal("Max", iteration.IterationType);
            Assert.Equal(new[] { "Throughput", "Latency" }, iteration.KPIResultInfoList.Select(k => k.KPIName));
        }

        // 4. Logging: the AQ report gathers the KPIs per iteration, one at a time or (the second
        // writer) several at once.
        [Fact]
        public void LogAQ_WritesTheAQReport()
        {
            Assert.Equal(DLSResultEnum.dlsSUCCESS, Run(
                Step("Logging", "LoggingSteps.", "LogAQIterationResult", "<IterationNumber>1</IterationNumber><KPIName>MOS</KPIName><KPIValue>4.1</KPIValue>") +
                Step("Logging", "LoggingSteps.", "LogAQIterationResult", "<IterationNumber>1</IterationNumber><KPIName>Delay</KPIName><KPIValue>120</KPIValue>") +
                Step("Logging", "LoggingSteps.", "LogAQIterationResult_2", "<IterationNumber>2</IterationNumber><Count>2</Count>" +
                    "<KPIName><string>MOS</string><string>Delay</string></KPIName><KPIValue><string>2.0</string><string>400</string></KPIValue>" +
                    "<IsPass><boolean>true</boolean><boolean>false</boolean></IsPass>")));
            List<DLTestCaseSteps.DTO.AQReportData> reports = DLTestCaseSteps.Util.XmlSerializerService.Service
                .DeserializeFromFile<List<DLTestCaseSteps.DTO.AQReportData>>(Path.Combine(folder, "AQReportData.xml"));
            List<DLTestCaseSteps.DTO.AQIterationResult> iterations = reports.Single().IterationResultList;
            Assert.Equal(new[] { 1, 2 }, iterations.Select(i => i.IterationNumber));
            Assert.Equal(new[] { "MOS", "Delay" }, iterations[0].KPIResultInfoList.Select(k => k.KPIName));
            Assert.Equal(new[] { "2.0", "400" }, iterations[1].KPIResultInfoList.Select(k => k.KPIValue));
            Assert.Equal(new[] { true, false }, iterations[1].KPIResultInfoList.Select(k => k.IsPass));
        }
    }
}
