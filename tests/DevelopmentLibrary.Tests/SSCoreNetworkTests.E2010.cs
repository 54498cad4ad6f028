using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.SS.CoreNetwork;
using DevelopmentLibraryServices.SS.Network;
using DevelopmentLibraryServices.SS.Network.RTPUtil;
using eAirAccess.API;
using Xunit;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Threading;
using PacketDotNet;
using SharpPcap;
using SharpPcap.LibPcap;
using SIP = DevelopmentLibraryServices.SS.Network.SIPMessageDefinition;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// The core network and IMS network steps as a test case drives them (DLSMain.SS.CoreNetwork /
    /// .Network) against the E2010 stand-in.
    /// </summary>
    public partial class SSCoreNetworkTests
    {
        /// <summary>A B-series platform with the E2010 present, as the platform file sets it up, and up
        /// (initialized), as the test manager's Connect leaves it before a test case starts call processing.</summary>
        internal static eAirAccessAPI E2010(out DLSMain dls)
        {
            // The platform is created on the new DLSMain and made its selected platform before the
            // platform type and the E2010's presence are set. The E2010 is then looked up in the
            // platform's own instrument table.
            dls = new DLSMain();
            var platform = new C8100_BSeries(dls);
            dls.SelectedPlatform = platform;
            dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES;
            platform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.E2010S_NE] = true;
            var e2010 = (CeAirAccess)platform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            e2010.m_eAAObj = new eAirAccessAPI { Initialized = true };
            GC.SuppressFinalize(e2010); // its finalizer pumps messages for 15 s; the tests' instances are dropped at exit
            return e2010.m_eAAObj;
        }

        [Fact]
        public void PGW_UEAddressPoolFromTheTestCaseReachesTheE2010()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            var doc = new System.Xml.XmlDocument();
            // The step arrives as the XML a test case file would carry. The z:Type and z:Assembly
            // names are taken from the running type, so the factory resolves the
            // ConfigureUEIPAddressPool class from this build.
            doc.LoadXml("<Steps xmlns:z='http://schemas.microsoft.com/2003/10/Serialization/'><Type>Configuration</Type><Content>" +
                        "<ConfigureUEIPAddressPool z:Type='" + typeof(ConfigureUEIPAddressPool).FullName + "' z:Assembly='" + typeof(ConfigureUEIPAddressPool).Assembly.FullName + "'>" +
                        "<IPv4AddressStart>10.0.0.2</IPv4AddressStart><IPv4AddressEnd>10.0.0.9</IPv4AddressEnd></ConfigureUEIPAddressPool></Content></Steps>");
            object step = null;
            // FromFactory fills step from the element and gives it the core network as its parent.
            // The commit then depends on that parent to reach the E2010.
            BaseStep.FromFactory(ref step, doc.DocumentElement, typeof(BaseStep), dls.SS.CoreNetwork);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, ((ConfigureUEIPAddressPool)step).Commit());
            PGWNode pgw = eAA.CoreNetwork.PGW[0];
            Assert.Equal("10.0.0.2", pgw.UEIPv4AddressStart);
            Assert.Equal("10.0.0.9", pgw.UEIPv4AddressEnd);
            // Only the IPv4 range was given in the XML, so the IPv6 prefix is never sent and stays
            // null.
            Assert.Null(pgw.UEIPv6PrefixStart);
            // committed once: a second commit sends nothing again
            pgw.UEIPv4AddressStart = null;
            ((ConfigureUEIPAddressPool)step).Commit();
            Assert.Null(pgw.UEIPv4AddressStart);
        }

        [Fact]
        public void PDN_ConnectionQueryReadsTheE2010AndDisconnectUsesTheESMCause()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            PDN pdn = dls.SS.CoreNetwork.PDN[0];
            PDNNode node = eAA.CoreNetwork.PGW[0].PDN[0];

            // Before the PGW's PDN reports a connection, the query returns DLS_ERROR and sets
            // Error. Both turn back once IsConnected is true.
            Assert.Equal(DLSResultEnum.DLS_ERROR, pdn.IsPDNConnectionCompleted.Query());
            Assert.True(pdn.IsPDNConnectionCompleted.Error);
            node.IsConnected = true;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, pdn.IsPDNConnectionCompleted.Query());
            Assert.False(pdn.IsPDNConnectionCompleted.Error);

            // cause 36 (regular deactivation) is a plain disconnect; any other goes with the cause
            pdn.DisconnectFromPDN.ESMCauseCode = 36;
            pdn.DisconnectFromPDN.Invoke();
            pdn.DisconnectFromPDN.ESMCauseCode = 26;
            pdn.DisconnectFromPDN.Invoke();
            // Only the cause 26 disconnect carries its cause in the call string.
            Assert.Equal(new[] { "Disconnect()", "DisconnectWithESM(26)" }, node.Calls.ToArray());
        }

        [Fact]
        public void DedicatedBearer_ActivatesModifiesAndDeactivatesTheBearerOfItsPDN()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            DedicatedBearer bearer = dls.SS.CoreNetwork.PDN[0].DedicatedBearer[1];
            DedicatedBearerNode node = eAA.CoreNetwork.PGW[0].PDN[0].DedicatedBearer[1];

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, bearer.InitiateDedicatedBearerActivation.Invoke());
            Assert.Equal(DLSResultEnum.DLS_ERROR, bearer.IsBearerActivationCompleted.Query());
            node.IsActivated = true;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, bearer.IsBearerActivationCompleted.Query());
            bearer.InitiateDedicatedBearerModification.Invoke();
            bearer.InitiateDedicatedBearerDeactivation.Invoke();
            Assert.Equal(new[] { "Activate()", "Modify()", "Deactivate()" }, node.Calls.ToArray());
            // Step bearer index 1 drives only PGW bearer 1, so bearer 0 receives no calls.
            Assert.Empty(eAA.CoreNetwork.PGW[0].PDN[0].DedicatedBearer[0].Calls);
        }

        [Fact]
        public void ePDG_IKEv2AndIPsecSettingsReachTheE2010()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            ConfigureePDGParameters epdg = dls.SS.CoreNetwork.ConfigureePDGParameters;
            epdg.IKEv2AuthMethod = ConfigureePDGParameters.IKEv2AuthMethodEnum.IKEv2AuthMethod_PreSharedKeys;
            epdg.IpSecIntegrity = ConfigureePDGParameters.IPSecIntegrityEnum.IPSecIntegrity_HMAC_SHA2_256_128;
            epdg.IKEv2PresharedKey = "ePDGkey";

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, epdg.Commit());
            Assert.Equal("ePDGkey", eAA.CoreNetwork.ePDG[0].IKEv2PresharedKey);
            Assert.Equal(ConfigureePDGParameters.IKEv2AuthMethodEnum.IKEv2AuthMethod_PreSharedKeys, eAA.CoreNetwork.ePDG[0].IKEv2AuthMethod);
            Assert.Equal(ConfigureePDGParameters.IPSecIntegrityEnum.IPSecIntegrity_HMAC_SHA2_256_128, eAA.CoreNetwork.ePDG[0].IPSecIntegrity);
        }

        [Fact]
        public void IMSNetwork_ForwardTrafficStartsOnTheIMSServer()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            InitiateForwardTrafficStart start = dls.SS.Network.IMS[0].InitiateForwardTrafficStart;
            start.SoftclientAddress = "127.0.0.1";
            start.SoftclientPort = "5060";
            start.Protocol = "UDP";
            start.ForwardIPAddress = "127.0.0.2";
            start.ForwardPort = "5062";

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, start.Invoke());
            // The five strings are passed unchanged and in this order: softclient address, port,
            // protocol, forward address, forward port.
            Assert.Equal(new[] { "StartForwardTraffic(127.0.0.1,5060,UDP,127.0.0.2,5062)" }, eAA.Network.IMSService[0].Calls.ToArray());
        }

        [Fact]
        public void Rules_AForwardingStartOrAppendThatFailedIsSentByTheNextInvoke()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            IMS ims = dls.SS.Network.IMS[0];
            InitiateForwardTrafficImpairmentStart start = ims.InitiateForwardTrafficImpairStart;
            start.TargetAddress = "127.0.0.1";
            start.TargetPort = "5060";
            start.Protocol = "UDP";
            start.ForwardIPAddress = "127.0.0.2";
            start.ForwardPort = "5062";
            InitiateForwardTrafficAppending append = ims.InitiateForwardTrafficAppending;
            append.TargetAddress = "127.0.0.1";
            append.TargetPort = "8080";
            append.Protocol = "TCP";
            append.ForwardIPAddress = "127.0.0.3";
            append.ForwardPort = "8082";

            // The same helper as in the C2K tests takes each Invoke. Afterwards exactly one call
            // per step must be on the IMS service, in step order.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, SSLteTests.CommitAfterAFailedOne(dls, start.Invoke));
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, SSLteTests.CommitAfterAFailedOne(dls, append.Invoke));
            Assert.Equal(2, eAA.Network.IMSService[0].Calls.Count);
            // Only the five given fields are pinned. The arguments after them are matched by
            // prefix alone.
            Assert.StartsWith("StartForwardTraffic(127.0.0.1,5060,UDP,127.0.0.2,5062,", eAA.Network.IMSService[0].Calls[0]);
            Assert.StartsWith("AddForwardServer(127.0.0.1,8080,TCP,127.0.0.3,8082,", eAA.Network.IMSService[0].Calls[1]);
        }

        /// <summary>
        /// Queues a SIP-message result carrying the text as characters, with its length and
        /// direction. The tests use direction 0 for UE-sent messages and 1 for network-sent ones.
        /// </summary>
        static void SIPArrives(eAirAccessAPI eAA, string time, int direction, string message)
        {
            eAA.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_SIPMessageAvailable, time, "", true,
                message.Length, direction, message.ToCharArray(), time, 0, 1);
        }

        const string Register = "REGISTER sip:ims.example SIP/2.0\r\nVia: SIP/2.0/UDP 127.0.0.1\r\n\r\n";
        const string Ok = "SIP/2.0 200 OK\r\nVia: SIP/2.0/UDP 127.0.0.1\r\n\r\n";

        [Fact]
        public void SIPQuery_FindsAMessagePairInTheE2010QueueAndReportsWhenItIsMissing()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            eAA.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_EPSAttach, "2026-12-14 10:00:00", "", true);
            // The queue holds an attach result followed by REGISTER (UE), 200 OK (network) and
            // REGISTER (UE). The first pair comes two seconds apart.
            SIPArrives(eAA, "2026-12-14 10:00:01", 0, Register);
            SIPArrives(eAA, "2026-12-14 10:00:03", 1, Ok);
            SIPArrives(eAA, "2026-12-14 10:00:04", 0, Register);

            GetSIPMessages query = dls.SS.Network.IMS[0].GetSIPMessages;
            query.MethodA = SIP.Method.REGISTER;
            query.DirectionA = SIP.MessageDirection.UpLink;
            query.MethodB = SIP.Method.RESPONSE_200_OK;
            query.DirectionB = SIP.MessageDirection.DownLink;
            // DelayMax 5 allows the two-second gap between REGISTER and 200 OK, and Timeout 1
            // bounds how long a missing pair is waited for.
            query.DelayMax = 5;
            query.Timeout = 1;
            query.QueryPosition = 0;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, query.Query());
            Assert.False(query.Error);
            // After the match, QueryPosition is left at 3. The next query in the test starts there
            // and sees only the second REGISTER.
            Assert.Equal(3, query.QueryPosition);

            // from there on: a REGISTER but no answer
            query.QueryPosition = 3;
            // That REGISTER has no downlink 200 OK after it, so the query returns DLS_ERROR and
            // sets Error.
            Assert.Equal(DLSResultEnum.DLS_ERROR, query.Query());
            Assert.True(query.Error);

            // a request that holds "200" is no 200 OK
            SIPArrives(eAA, "2026-12-14 10:00:05", 1, "NOTIFY sip:+15552001@ims.example SIP/2.0\r\n\r\n");
            query.QueryPosition = 3;
            Assert.Equal(DLSResultEnum.DLS_ERROR, query.Query());
        }

        [Fact]
        public void IMSRegistration_GivesTheRegisterTheNetworkAnsweredWith200OK()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            // The 100 Trying answers CSeq 1, not the REGISTER with CSeq 2, so it does not count as
            // an answer to it.
            SIPArrives(eAA, "2026-12-14 10:00:01", 1, "SIP/2.0 100 Trying\r\nCSeq: 1 REGISTER\r\n\r\n");
            SIPArrives(eAA, "2026-12-14 10:00:02", 0, "REGISTER sip:ims.example SIP/2.0\r\nCSeq: 2 REGISTER\r\n\r\n");
            GetIMSRegistrationMessage registration = dls.SS.CoreNetwork.GetIMSRegistrationMessage;
            registration.SyncTimeOut = 1;

            // no answer yet
            Assert.Equal(DLSResultEnum.DLS_ERROR, registration.Query());

            // The 200 OK carries the same CSeq, 2 REGISTER, as the waiting REGISTER. After it
            // arrives, the query succeeds and returns the REGISTER text itself.
            SIPArrives(eAA, "2026-12-14 10:00:03", 1, "SIP/2.0 200 OK\r\nCSeq: 2 REGISTER\r\n\r\n");
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, registration.Query());
            Assert.StartsWith("REGISTER sip:ims.example", registration.RegistrationMessage);
        }

        [Fact]
        public void PDNConnectDetails_ReadsEachPDNConnectResultInTurn()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            // The positional values are bearer ID, PDN type, IPv4 address, an empty field, then
            // further fields, with APN "internet" among them. The second PDN connect also fills
            // the IPv6 and P-CSCF IPv6 fields.
            eAA.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_EPSPDNConnect, "2026-12-14 10:00:01", "", true,
                "5", "IPv4", "192.168.9.1", "", 1, "internet", "internet", "mnc001.mcc001.gprs", "IPv4", "", "1400");
            eAA.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_EPSAttach, "2026-12-14 10:00:02", "", true);
            eAA.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_EPSPDNConnect, "2026-12-14 10:00:03", "", true,
                "6", "IPv4v6", "192.168.9.2", "0:0:0:1", 1, "ims", "ims", "mnc001.mcc001.gprs", "IPv4v6", "FD00::1", "1400");
            GetPDNConnectDetails details = dls.SS.CoreNetwork.GetPDNConnectDetails;

            // With the default query type, the first PDN connect result is read: bearer 5 on APN
            // "internet".
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, details.Query());
            Assert.Equal("5", details.EPSBearerID);
            Assert.Equal("internet", details.APNAssigned);
            // FindNextResult moves to the following PDN connect result and skips the attach result
            // between them.
            details.QueryType = GetPDNConnectDetails.QueryTypeEnum.FindNextResult;
            details.Query();
            Assert.False(details.Error);
            Assert.Equal("192.168.9.2", details.IPAddress);
            Assert.Equal("FD00::1", details.PCSCFIPv6Assigned);
            // no third PDN connection
            details.Query();
            // A third find-next has no PDN connect left and sets Error.
            Assert.True(details.Error);
        }

        /// <summary>An Ethernet frame carrying, over GTP-U, a UE's UDP datagram (an RTP packet).</summary>
        static byte[] GtpFrame(string source, string destination, ushort sourcePort, ushort destinationPort)
        {
            // The RTP bytes are a fixed payload, and only the addresses and ports vary between
            // calls.
            var rtp = new UdpPacket(sourcePort, destinationPort) { PayloadData = new byte[] { 0x80, 0x61, 0, 1, 0, 0, 0, 160, 0, 0, 0, 7, 0xF0, 0x44 } };
            var inner = new IPv4Packet(IPAddress.Parse(source), IPAddress.Parse(destination)) { PayloadPacket = rtp };
            // Lengths and checksums are computed inner packet first, so the inner IPv4 bytes are
            // final before they are copied into the tunnel payload.
            rtp.UpdateCalculatedValues();
            inner.UpdateCalculatedValues();
            byte[] ip = inner.Bytes;
            byte[] gtp = new byte[8 + ip.Length];
            // The 8-byte tunnel header stores the inner packet's length big-endian in bytes 2 and
            // 3. For example, a 42-byte inner packet gives 0x00 and 0x2A.
            gtp[0] = 0x30; gtp[1] = 0xFF; gtp[2] = (byte)(ip.Length >> 8); gtp[3] = (byte)ip.Length;
            Array.Copy(ip, 0, gtp, 8, ip.Length);
            // The outer datagram uses port 2152 on both ends, the GTP-U port, and the outer
            // addresses are loopback.
            var udp = new UdpPacket(2152, 2152) { PayloadData = gtp };
            var outer = new IPv4Packet(IPAddress.Parse("127.0.0.10"), IPAddress.Parse("127.0.0.11")) { PayloadPacket = udp };
            var eth = new EthernetPacket(PhysicalAddress.Parse("000000000001"), PhysicalAddress.Parse("000000000002"), EthernetType.IPv4) { PayloadPacket = outer };
            // The outer UDP and IPv4 values are updated after the whole chain is built, so their
            // lengths include the tunnel header and the inner packet.
            udp.UpdateCalculatedValues();
            outer.UpdateCalculatedValues();
            return eth.Bytes;
        }

        /// <summary>A libpcap capture file (Ethernet link) holding the frames, one a second.</summary>
        static string Capture(params byte[][] frames)
        {
            // Frame i is stamped at 1000 × i ms, so three frames sit at 0, 1000 and 2000 ms.
            int[] ms = new int[frames.Length];
            for (int i = 0; i < ms.Length; i++) ms[i] = 1000 * i;
            return Capture(ms, frames);
        }

        /// <summary>A libpcap capture file holding the frames at the given milliseconds.</summary>
        static string Capture(int[] ms, params byte[][] frames)
        {
            // A new GUID in the name keeps parallel tests from sharing a file. Callers delete the
            // file when they are done.
            string path = Path.Combine(Path.GetTempPath(), "sscore-" + Guid.NewGuid().ToString("N") + ".pcap");
            using (var w = new BinaryWriter(File.Create(path)))
            {
                // The libpcap global header: magic number, version 2.4, zero time zone and
                // accuracy, snapshot length 65535 and link type 1 (Ethernet).
                w.Write(0xa1b2c3d4); w.Write((ushort)2); w.Write((ushort)4); w.Write(0); w.Write(0); w.Write(65535); w.Write(1);
                for (int i = 0; i < frames.Length; i++)
                {
                    // Each record header holds seconds, microseconds, captured length and original
                    // length. For example, 41 ms gives the base second plus 0 and 41000 µs, and
                    // 1000 ms gives the base second plus 1 and 0 µs.
                    w.Write(1765000000 + ms[i] / 1000); w.Write(ms[i] % 1000 * 1000); w.Write(frames[i].Length); w.Write(frames[i].Length); w.Write(frames[i]);
                }
            }
            return path;
        }

        [Fact]
        public void VoIPTraffic_IsFoundInTheCaptureByDirectionAddressAndPortRange()
        {
            DLSMain dls;
            E2010(out dls);
            GetVOIPTrafficExistence traffic = dls.SS.Network.IMS[0].GetVOIPTrafficExistence;
            traffic.FilePath = Capture(GtpFrame("192.168.9.1", "10.0.0.9", 40000, 5004), GtpFrame("192.168.9.1", "10.0.0.7", 40000, 5004));
            traffic.DestinationIP = "10.0.0.9";
            try
            {
                traffic.DestinationPort = "5000-5010";
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, traffic.Query());
                Assert.False(traffic.Error);

                // nothing came back from the far end
                traffic.Direction = GetVOIPTrafficExistence.TransferDirection.DownLink;
                traffic.Query();
                Assert.True(traffic.Error);
                // NotExist reverses the check, so the same absence of downlink traffic now passes.
                traffic.Existence = GetVOIPTrafficExistence.ExistenceType.NotExist;
                traffic.Query();
                Assert.False(traffic.Error);

                // a port outside the range is not the call
                traffic.Direction = GetVOIPTrafficExistence.TransferDirection.Uplink;
                traffic.Existence = GetVOIPTrafficExistence.ExistenceType.Exist;
                // A single port of 6000 excludes the frame's 5004, so uplink traffic is no longer
                // found.
                traffic.DestinationPort = "6000";
                traffic.Query();
                Assert.True(traffic.Error);
            }
            finally
            {
                File.Delete(traffic.FilePath);
            }
        }

        [Fact]
        public void PacketCapture_AStartAfterOneThatFailedWritesEachPacketOnce()
        {
            // Exactly one packet must be in the file. An earlier start that threw must not leave a
            // second writer that stores the packet twice.
            Assert.Equal(1, PacketsCaptured(9997, (loopback, path) =>
            {
                // a filter mistyped, then put right
                Assert.ThrowsAny<Exception>(() => PcapService.Service.StartCaptureToFile(loopback, path, -1, DeviceModes.None, "udp port", 100));
                // The failed start with "udp port" and no number throws. This start repeats it
                // with the filter completed.
                PcapService.Service.StartCaptureToFile(loopback, path, -1, DeviceModes.None, "udp port 9997", 100);
            }));
        }

        [Fact]
        public void PacketCapture_ATimedCaptureStoppedByHandLeavesTheNextCaptureRunning()
        {
            Assert.Equal(1, PacketsCaptured(9996, (loopback, path) =>
            {
                // a one-second capture stopped early, then a capture with no time limit
                PcapService.Service.StartCaptureToFile(loopback, "", 1, DeviceModes.None, "udp port 9996", 100);
                PcapService.Service.StopCaptureToFile(loopback);
                PcapService.Service.StartCaptureToFile(loopback, path, -1, DeviceModes.None, "udp port 9996", 100);
                // The 1.5 s sleep outlasts the stopped capture's one-second limit before the
                // packet is sent, so a count of 1 shows that limit did not end this capture.
                Thread.Sleep(1500);
            }));
        }

        // start begins a capture into the file at path on the loopback device; then one UDP packet
        // goes to port, the capture is stopped, and the packets in the file are counted.
        static int PacketsCaptured(int port, Action<LibPcapLiveDevice, string> start)
        {
            // The loopback device is the libpcap device holding 127.0.0.1. If none is found, First
            // throws.
            LibPcapLiveDevice loopback = PcapService.Service.GetInterfaceDevices().OfType<LibPcapLiveDevice>()
                .First(d => d.Addresses.Any(a => a.Addr != null && IPAddress.Loopback.Equals(a.Addr.ipAddress)));
            string path = Path.Combine(Path.GetTempPath(), "sscore-" + Guid.NewGuid().ToString("N") + ".pcap");
            int arrived = 0;
            // Packets arrive on the capture thread, so the count is raised with Interlocked.
            PacketArrivalEventHandler count = (o, e) => Interlocked.Increment(ref arrived);
            loopback.OnPacketArrival += count;
            try
            {
                start(loopback, path);
                using (UdpClient udp = new UdpClient())
                    udp.Send(new byte[] { 1, 2, 3, 4 }, 4, "127.0.0.1", port);
                // The wait polls every 20 ms and gives up after 100 rounds, about 2 s, if no
                // packet arrives.
                for (int i = 0; i < 100 && arrived == 0; i++)
                    Thread.Sleep(20);
                PcapService.Service.StopCaptureToFile(loopback);

                // The file is reopened for reading only after the capture stops, and every packet
                // in it is counted.
                ICaptureDevice file = PcapService.Service.StartToReadCaptureFile(path);
                int packets = 0;
                while (file.GetNextPacket() != null)
                    packets++;
                PcapService.Service.StopReadingCaptureFile(file);
                return packets;
            }
            finally
            {
                // The finally block stops the capture again, so an assertion that fails inside
                // start still leaves no capture running, and the temp file is removed.
                PcapService.Service.StopCaptureToFile(loopback);
                loopback.OnPacketArrival -= count;
                File.Delete(path);
            }
        }

        [Fact]
        public void CoreNetwork_PCSCFWaitsOutValidationModeAndThePDNCountStaysInRange()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            CoreNetwork cn = dls.SS.CoreNetwork;
            PGWNode pgw = eAA.CoreNetwork.PGW[0];
            cn.PCSCF_1_IPv6Addr = "FD00::5";
            // In normal mode a PDN count above MAX_PDN_SUPPORTED throws DLSException.
            Assert.Throws<DLSException>(() => cn.PDNCount = CoreNetwork.MAX_PDN_SUPPORTED + 1);
            cn.PDNCount = 2;

            dls.ControlMode = DLSMain.DLSControlModeEnum.VALIDATION_MODE;
            // In validation mode the out-of-range value is dropped without an exception, and the
            // count stays 2.
            cn.PDNCount = CoreNetwork.MAX_PDN_SUPPORTED + 1;
            Assert.Equal(2, cn.PDNCount);
            // The commit reports success in validation mode but sends nothing, so the P-CSCF
            // address is still null on the PGW.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, cn.Commit());
            Assert.Equal(2, pgw.PDN.Count);
            Assert.Null(pgw.PCSCFIPv6Address_1);

            dls.ControlMode = DLSMain.DLSControlModeEnum.NORMAL_MODE;
            // Back in normal mode, the same commit sends the P-CSCF address together with the IPv6
            // address type.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, cn.Commit());
            Assert.Equal("FD00::5", pgw.PCSCFIPv6Address_1);
            Assert.Equal(eAirAccessInterfaces.eAAPCSCFAddressTypeEnum.eAAPCSCFAddressType_IPv6, pgw.PCSCFAddressType);

            // an instrument library without GGSN.SetIPParam fails the commit, and the PDNs go with the next one
            cn.WCDMA_PrimaryIPv6Address = "FD00::53";
            cn.PDN[1].APNNetworkIdentifier = "ims";
            eAA.CoreNetwork.GGSN.NoSetIPParam = true;
            Assert.Equal(DLSResultEnum.DLS_ERROR, cn.Commit());
            Assert.Equal("", pgw.PDN[1].APNNetworkIdentifier);
            eAA.CoreNetwork.GGSN.NoSetIPParam = false;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, cn.Commit());
            Assert.Equal("ims", pgw.PDN[1].APNNetworkIdentifier);
            // The WCDMA primary IPv6 DNS address goes to the GGSN as its primary IPv6 DNS IP
            // parameter.
            Assert.Equal("FD00::53", eAA.CoreNetwork.GGSN.IPParams[AirAccessHSLib.AAHS_IP_ADDRESS_ENUM.AAHS_IP_GGSN_PRIMARY_DNS_IPV6_ADDR]);

            // an IPv4 P-CSCF takes no IPv6 address
            cn.PCSCFAddressType = CoreNetwork.PCSCFAddressTypeEnum.IPv4;
            Assert.Throws<DLSException>(() => cn.PCSCF_1_IPv6Addr = "FD00::6");
        }

        [Fact]
        public void IMSUserEvents_GoToTheNetworkHostAndComeBackFromTheMessageFlow()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            IMS ims = dls.SS.Network.IMS[0];
            InitiateSendUserEventToNetworkHost send = ims.InitiateSendUserEventToNetworkHost;
            send.EventIndex = InitiateSendUserEventToNetworkHost.Event.USERDEFINED_EVENT_2;
            send.Parameters = new[] { "a", "", "c" };
            send.ServerNumber = 1;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, send.Invoke());
            // The empty middle parameter is left out of the call. The kept ones are listed by
            // position as 0|2 and by value as a|c, followed by the server number 1.
            Assert.Equal(new[] { "SendUserEventPasteBufAsciiToNetworkHost(29,2,0|2,a|c,1)" }, eAA.Network.IMSService[0].Calls.ToArray());

            GetUserEventInfoFromIMSMsgFlow info = ims.GetUserEventInfoFromIMSMsgFlow;
            // TimeStamp holds DateTime.MinValue until a query has found an event.
            Assert.Equal(DateTime.MinValue, info.TimeStamp);
            info.Query();
            Assert.True(info.Error);
            // A user-event result with event index 3, one name "callId" and value "42". The query
            // reads these fields and parses TimeStamp from the result's time string.
            eAA.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_IMSMsgFlowUserEvent, "2026-12-14 10:00:05", "", true,
                3, 1, new[] { "callId" }, new[] { "42" }, 0, 1);
            info.Query();
            Assert.False(info.Error);
            Assert.Equal(3, info.EventIndex);
            Assert.Equal("42", info.ValueList[0]);
            Assert.Equal(new DateTime(2026, 12, 14, 10, 0, 5), info.TimeStamp);
        }

        [Fact]
        public void IMSUserEvents_FindNextOnTheLTECommonQueueGoesOnToTheNextEvent()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            // The common queue is enabled for the subscriber "steps" and logs attach and
            // user-event results. IsEventResultQueueUsed makes the step read that queue.
            CLTEEventResultQueue queue = dls.LTEEventResultQueue;
            queue.Enable("steps");
            queue.StartLogging("steps", new List<ResultEnum> { ResultEnum.Result_EPSAttach, ResultEnum.Result_IMSMsgFlowUserEvent });
            dls.IsEventResultQueueUsed = true;
            // each result reaches the E2010's queue and the LTE common queue
            eAA.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_EPSAttach, "2026-12-14 10:00:01", "", true);
            queue.InsertLTEResultQEvent(ResultEnum.Result_EPSAttach, "<r><Passed>true</Passed></r>");
            foreach (int index in new[] { 3, 4 })
            {
                eAA.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_IMSMsgFlowUserEvent, "2026-12-14 10:00:0" + index, "", true,
                    index, 1, new[] { "callId" }, new[] { "4" + index }, 0, 1);
                queue.InsertLTEResultQEvent(ResultEnum.Result_IMSMsgFlowUserEvent, "<r><Timestamp>2026-12-14 10:00:0" + index + "</Timestamp><Passed>true</Passed><EventIndex>" + index +
                    "</EventIndex><NameNum>1</NameNum><Name>callId</Name><Value>4" + index + "</Value><InstanceID>0</InstanceID><ServerNum>1</ServerNum></r>");
            }
            // The step is built directly on the network object and told to read as the "steps"
            // subscriber.
            GetUserEventInfoFromIMSMsgFlow info = new GetUserEventInfoFromIMSMsgFlow(dls.SS.Network) { ResQSubscriber = "steps" };

            info.Query();
            Assert.Equal(3, info.EventIndex);
            // Two queries in a row return event 3 and then event 4, so each query moves past the
            // event it returned. The attach result is skipped.
            info.Query();
            Assert.False(info.Error);
            Assert.Equal(4, info.EventIndex);
            Assert.Equal("44", info.ValueList[0]);
            Assert.Equal(new DateTime(2026, 12, 14, 10, 0, 4), info.TimeStamp);
        }

        [Fact]
        public void IMSServer_NetworkCommitConfiguresFeaturesAndSignallingCompression()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            IMS ims = dls.SS.Network.IMS[0];
            ims.ConfigureNetworkFeatures.FeatureBits = 0x05;
            ims.ConfigureSignalingCompression.CompressionEnabled = true;

            // One network commit sends both settings. The feature bits 0x05 reach the MME as
            // ConfigureNetworkFeature(5), and compression is turned on at the IMS service.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.Network.Commit());
            Assert.True(eAA.Network.IMSService[0].SigCompEnabled);
            Assert.Equal(new[] { "ConfigureNetworkFeature(5)" }, eAA.CoreNetwork.MME[0].Calls.ToArray());

            // with no IMS committed nothing more is sent
            eAA.CoreNetwork.MME[0].Calls.Clear();
            ims.ConfigureNetworkFeatures.FeatureBits = 0x07;
            // Commit(0) returns success even though the feature bits were changed to 0x07.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.Network.Commit(0));
            Assert.Empty(eAA.CoreNetwork.MME[0].Calls);
        }

        [Fact]
        public void CoreNetwork_OnACDMAOnlyPlatformConfiguresThePDNsOfTheSR3452()
        {
            // Unlike the SR3452 helper, the bench and instrument are set up before the platform
            // type is set to C2K-only.
            var dls = new DLSMain();
            var c2k = new CAirAccessC2K(dls);
            new Bench(dls).Add(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR, c2k);
            dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_C2K_Only;
            var aa = (Miroria.AirAccessLib30.AirAccessAPI)c2k.InstrumentInstance;
            CoreNetwork cn = dls.SS.CoreNetwork;
            cn.PDNCount = 2;
            cn.PDN[0].APNNetworkIdentifier = "internet";
            cn.PDN[0].PrimaryIPv4DNSAddress = "192.168.9.250";
            cn.PDN[1].APNNetworkIdentifier = "ims";
            cn.PDN[1].PDNType = PDN.PDNTypeEnum.PDNType_IPv6;
            cn.PDN[0].ConfigureIMSAddresses.PCSCF_1_IPv6Addr = "FD00::9";

            // On this platform the core network commit configures the SR3452's PGW and HSGW
            // instead of an E2010.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, cn.Commit());
            Assert.Equal("internet", aa.PGW.DefaultAPN);
            // The first PDN's APN becomes the default APN, and the APN list keeps PDN order.
            Assert.Equal(new[] { "internet", "ims" }, aa.PGW.APNLists[0]);
            Assert.Equal((Miroria.AirAccessLib30.AAPDNTypeEnum)1, aa.PGW.PDNTypes["ims"]);
            Assert.Equal("192.168.9.250", aa.PGW.PDNDNSAddresses["internet"][0]);
            // The P-CSCF IPv6 address set on PDN 0's IMS addresses is sent to the HSGW.
            Assert.Equal("FD00::9", aa.HSGW.PCSCFIPv6Address);
            Assert.Single(aa.PGW[1].Calls);
        }

        [Fact]
        public void ePDGPDNConnectDetails_ReportTheHandoverToTheEPDG()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            GetePDGPDNConnectDetails details = dls.SS.CoreNetwork.GetePDGPDNConnectDetails;
            // With no ePDG result queued, the query itself returns DLS_SUCCESS and reports the
            // absence only through Error. This differs from IsPDNConnectionCompleted, which
            // returns DLS_ERROR.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, details.Query());
            Assert.True(details.Error);

            eAA.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_ePDGPDNConnect, "2026-12-14 10:00:01", "", true,
                "IPv4v6", "IPv4v6", "192.168.9.3", "0:0:0:3", "ims", "ims", "mnc001.mcc001.gprs", 1, "192.168.9.250", "FD00::250", "FD00::9");
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, details.Query());
            Assert.False(details.Error);
            Assert.Equal(GetePDGPDNConnectDetails.ePDGAttachTypeEnum.ePDGAttachType_HandoverToEPDG, details.AttachType);
            Assert.Equal("192.168.9.3", details.IPAddress);
            Assert.Equal("FD00::9", details.PCSCFIPv6Assigned);
        }

        [Fact]
        public void RTPTransferInterval_ChecksEachGapAgainstTheIntervalAndTolerance()
        {
            DLSMain dls;
            E2010(out dls);
            GetRTPTransferInterval interval = dls.SS.Network.IMS[0].GetRTPTransferInterval;
            byte[] up = GtpFrame("192.168.9.1", "10.0.0.9", 40000, 5004);
            interval.DestinationIP = "10.0.0.9";
            interval.DestinationPort = "5004";
            // With an interval of 20 ms and tolerances of 2, each gap between frames has to fall
            // between 18 and 22 ms.
            interval.Interval = 20;
            interval.ToleranceLower = 2;
            interval.ToleranceUpper = 2;
            // The steady capture has gaps of 20 and 21 ms and passes. The late one has gaps of 20
            // and 40 ms, and the 40 ms gap fails the check.
            string steady = Capture(new[] { 0, 20, 41 }, up, up, up);
            string late = Capture(new[] { 0, 20, 60 }, up, up, up);
            try
            {
                interval.FilePath = steady;
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, interval.Query());
                Assert.False(interval.Error);
                interval.FilePath = late;
                interval.Query();
                Assert.True(interval.Error);
            }
            finally
            {
                File.Delete(steady);
                File.Delete(late);
            }
        }

        [Fact]
        public void DedicatedBearer_QCIWaitsForTheBearerOnTheE2010WhileOtherSettingsDoNot()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            PDNNode pdn = eAA.CoreNetwork.PGW[0].PDN[0];
            pdn.RemoveDedicatedBearer();
            DedicatedBearer bearer = dls.SS.CoreNetwork.PDN[0].DedicatedBearer[1];
            bearer.QCI = 1;
            bearer.UplinkMBR = 64;

            // The commit succeeds without the bearer. The QCI is held back, while the uplink MBR
            // is sent with this commit and not kept.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, bearer.Commit());
            pdn.AddDedicatedBearer();
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, bearer.Commit());
            Assert.Equal(1, pdn.DedicatedBearer[1].QCI);
            // After the bearer is added, the second commit sets QCI 1, but ULMBR stays 0 because
            // the MBR is not resent.
            Assert.Equal(0, pdn.DedicatedBearer[1].ULMBR);

            bearer.PacketFilters = new[] { new DedicatedBearer.PacketFilter("1", true, "2", DedicatedBearer.PocketFilterProtocol.UDP, "10.0.0.1", "6000", "6000") };
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, bearer.Commit());
            Assert.Equal("10.0.0.1", pdn.DedicatedBearer[1].PacketFilter[0].RemoteIPAddress);
        }

        [Fact]
        public void Rules_ACommitMadeBeforeTheE2010IsUpIsSentByTheNextCommit()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            var sip = dls.SS.Network.IMS[0].ConfigureSIPTransportCheckExcluding;
            var noPreRegistration = dls.SS.CoreNetwork.ConfigureCDMA1xRTTNoPreRegistrationEnable;
            sip.EnableSIPMessageCheckExcluding = true;
            noPreRegistration.EnabledCDMA1xRTTNoPreRegistration = true;
            var imsAddress = dls.SS.CoreNetwork.ConfigurePGWIMSAddressEnable;
            imsAddress.PCSCFAddressingOption = ConfigurePGWIMSAddressEnable.PCSCFAddressingOptionsEnum.ENABLE_PCSCF_ADDRESSES_PER_PGW;
            // The helper is applied to three steps on different objects. The E2010 must afterwards
            // hold each of their settings.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, SSLteTests.CommitAfterAFailedOne(dls, sip.Commit));
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, SSLteTests.CommitAfterAFailedOne(dls, noPreRegistration.Commit));
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, SSLteTests.CommitAfterAFailedOne(dls, imsAddress.Commit));
            Assert.Contains("EnableSIPMessageTransportExcludeChecking(True)", eAA.LTE.Calls);
            Assert.True(eAA.CoreNetwork.MME[0].CDMA1xRTTNoPreRegistration);
            Assert.True(eAA.CoreNetwork.PGW[0].PGWBasedPCSPCFAddressEnabled);
        }

        [Fact]
        public void CDMA1xRTTNoPreRegistration_TheSettingOfASerializedStepReachesTheMME()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            var step = dls.SS.CoreNetwork.ConfigureCDMA1xRTTNoPreRegistrationEnable;
            step.EnabledCDMA1xRTTNoPreRegistration = true;
            // The step is round-tripped through BinaryFormatter, and the copy must keep
            // EnabledCDMA1xRTTNoPreRegistration true.
            var formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            var stream = new MemoryStream();
            formatter.Serialize(stream, step);
            stream.Position = 0;
            var copy = (ConfigureCDMA1xRTTNoPreRegistrationEnabled)formatter.Deserialize(stream);
            // The copy is pointed at the live core network before its commit, which then sets the
            // flag on the MME.
            copy.coreNetworkRef = dls.SS.CoreNetwork;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, copy.Commit());
            Assert.True(eAA.CoreNetwork.MME[0].CDMA1xRTTNoPreRegistration);
        }
    }
}
