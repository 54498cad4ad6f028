using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Platforms;
using DLTestCase;
using Miroria.TestManager;
using PacketDotNet;
using SharpPcap;
using SharpPcap.LibPcap;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    // The test-case steps as a test case runs them: a .par holding the step, loaded through the
    // test manager's context and run by the engine behind the licence check. Each test
    // writes the capture the step reads (result folder\EthernetPacketLog\EthernetPacket0.pcap)
    // with SharpPcap and PacketDotNet, as the Ethernet packet logging step would have.
    public partial class StepsTests : IDisposable
    {
        /// <summary>
        /// The steps' Content is data-contract XML. Each step element names its .NET type and
        /// assembly through this z namespace.
        /// </summary>
        const string Z = "xmlns:z=\"http://schemas.microsoft.com/2003/10/Serialization/\"";
        const string Ue = "fd00::10", Peer = "fd00:0:20:1:0:4543:484f:1";

        // The result folder (where the .par is) sits in a run folder, which holds the session
        // context files.
        readonly string folder = Path.Combine(Path.GetTempPath(), "DL2 steps " + Path.GetRandomFileName(), "Result");
        readonly TestCaseTests.Context ctx = new TestCaseTests.Context();

        public void Dispose()
        {
            // An IOException, for instance from a capture file still open, leaves the folder
            // behind instead of failing the test.
            try { Directory.Delete(Path.GetDirectoryName(folder), true); } catch (IOException) { }
        }

        // A step of DLTestCaseSteps (type Query, Logging, ...; class in its namespace), its
        // properties given as XML elements.
        static string Step(string type, string ns, string cls, string properties)
        {
            // ns must end with "." or be empty, because it is joined straight to cls to form the
            // type name, for example DLTestCaseSteps.QuerySteps.QueryRTPPacketInfo.
            return "<Step><Description>" + cls + "</Description><Type>" + type + "</Type><Subtype>" + cls + "</Subtype><RunMode>Normal</RunMode>" +
                "<ErrorHandling>Fail</ErrorHandling><NumberOfRetries>0</NumberOfRetries><Delay>0</Delay><ErrorDescription /><Params />" +
                "<Content><" + cls + " z:Type=\"DLTestCaseSteps." + ns + cls + "\" z:Assembly=\"DLTestCaseSteps\" " + Z + ">" + properties + "</" + cls + "></Content></Step>";
        }

        DLSResultEnum Query(string cls, string properties)
        {
            return Run(Step("Query", "QuerySteps.", cls, properties));
        }

        // Runs the steps as a test case's test conditions (on the test platform unless given one).
        DLSResultEnum Run(string steps, DLSMain main = null)
        {
            // With main null the context supplies the test platform. Execute returns the result of
            // all the test conditions.
            return ctx.Load(folder, TestCaseTests.Par(steps), main).Engine.Execute();
        }

        // Frames are written 'ms' milliseconds apart.
        void Capture(int ms, params byte[][] frames)
        {
            // This path and file name are where the queries read the capture, so neither may
            // change.
            string path = Path.Combine(folder, "EthernetPacketLog", "EthernetPacket0.pcap");
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            CaptureFileWriterDevice writer = new CaptureFileWriterDevice(path);
            writer.Open(new DeviceConfiguration { LinkLayerType = LinkLayers.Ethernet });
            // A fixed UTC start makes the frame gaps exactly ms apart, whatever the clock at run
            // time. With 20 the stamps are 0, 20 and 40 ms.
            DateTime time = new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            foreach (byte[] frame in frames)
            {
                writer.Write(new RawCapture(LinkLayers.Ethernet, new PosixTimeval(time), frame));
                time = time.AddMilliseconds(ms);
            }
            writer.Close();
        }

        static byte[] Rtp(ushort seq, int ssrc = 0x1234, int payloadType = 8, bool marker = false, byte[] payload = null)
        {
            payload = payload ?? new byte[] { 1, 2, 3, 4 };
            byte[] b = new byte[12 + payload.Length];
            // 0x80 is version 2 with no padding, extension or CSRC, so the header is exactly 12
            // bytes.
            b[0] = 0x80;
            // The marker flag is the top bit of byte 1, and the payload type takes the low 7 bits.
            b[1] = (byte)((marker ? 0x80 : 0) | payloadType);
            // The sequence number is big-endian in bytes 2 and 3. The timestamp in bytes 4 to 7
            // stays zero, and the SSRC fills bytes 8 to 11.
            b[2] = (byte)(seq >> 8);
            b[3] = (byte)seq;
            b[8] = (byte)(ssrc >> 24);
            b[9] = (byte)(ssrc >> 16);
            b[10] = (byte)(ssrc >> 8);
            b[11] = (byte)ssrc;
            Array.Copy(payload, 0, b, 12, payload.Length);
            return b;
        }

        static IPPacket Ip(string source, string destination, Packet payload)
        {
            IPAddress s = IPAddress.Parse(source), d = IPAddress.Parse(destination);
            IPPacket ip = s.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 ? (IPPacket)new IPv6Packet(s, d) : new IPv4Packet(s, d);
            // The payload is attached before the updates so that the UDP length and checksum can
            // use their IP parent. The IP header's length is computed after them.
            ip.PayloadPacket = payload;
            payload.UpdateCalculatedValues();
            ip.UpdateCalculatedValues();
            return ip;
        }

        static IPPacket Udp(string source, string destination, ushort sourcePort, ushort destinationPort, byte[] data)
        {
            return Ip(source, destination, new UdpPacket(sourcePort, destinationPort) { PayloadData = data });
        }

        static byte[] Frame(IPPacket ip)
        {
            // Both MAC addresses are locally administered unicast ones. Only the EtherType must
            // follow the IP version.
            EthernetPacket eth = new EthernetPacket(PhysicalAddress.Parse("020000000001"), PhysicalAddress.Parse("020000000002"),
                ip is IPv6Packet ? EthernetType.IPv6 : EthernetType.IPv4);
            eth.PayloadPacket = ip;
            return eth.Bytes;
        }

        // The inner packet in a GTP-U G-PDU between eNodeB 10.0.0.1 and the gateway 10.0.0.2.
        static byte[] Gtp(IPPacket inner)
        {
            byte[] i = inner.Bytes;
            byte[] b = new byte[8 + i.Length];
            // 0x30 is GTP version 1, protocol type GTP, with no optional fields, so the header is
            // the 8 mandatory bytes. 0xFF is a G-PDU.
            b[0] = 0x30;
            b[1] = 0xFF;
            // The GTP length counts only the bytes after the 8-byte header, which is the whole
            // inner packet here. TEID is 1.
            b[2] = (byte)(i.Length >> 8);
            b[3] = (byte)i.Length;
            b[7] = 1;
            Array.Copy(i, 0, b, 8, i.Length);
            return Frame(Udp("10.0.0.1", "10.0.0.2", 2152, 2152, b));
        }

        // An ESP packet (RFC 4303, tunnel mode) with a 96-bit ICV; alg null is NULL encryption.
        static byte[] Esp(IPPacket inner, SymmetricAlgorithm alg, byte[] key)
        {
            byte[] i = inner.Bytes;
            // NULL encryption still aligns the trailer to 4 bytes. A cipher aligns it to its block
            // size: 16 for AES, 8 for DES and Triple DES.
            int block = alg == null ? 4 : alg.BlockSize / 8;
            // Payload, padding and the 2 trailer bytes must fill whole blocks. An IPv4 UDP packet
            // with 4 data bytes is 32 bytes long: AES gives (16 - 34 % 16) % 16 = 14 padding bytes
            // and 48 in all, DES gives 6 and 40.
            int pad = (block - (i.Length + 2) % block) % block;
            byte[] plain = new byte[i.Length + pad + 2];
            Array.Copy(i, plain, i.Length);
            for (int k = 0; k < pad; k++)
                plain[i.Length + k] = (byte)(k + 1);
            plain[plain.Length - 2] = (byte)pad;
            // The next header is 4, IPv4, because the inner packet is carried whole in tunnel
            // mode.
            plain[plain.Length - 1] = 4;
            byte[] body = plain;
            if (alg != null)
            {
                alg.Key = key;
                alg.Mode = CipherMode.CBC;
                // No cipher padding, since the ESP padding already fills the blocks. A padding
                // mode would append another block and break the trailer.
                alg.Padding = PaddingMode.None;
                byte[] cipher = alg.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length);
                // The random IV of CBC goes in clear ahead of the ciphertext.
                body = alg.IV.Concat(cipher).ToArray();
            }
            // The ESP header is SPI 0x00001001 (given to the queries as 1001) and sequence number
            // 1. The 12 zero bytes at the end take the place of the 96-bit ICV.
            byte[] esp = new byte[] { 0, 0, 0x10, 0x01, 0, 0, 0, 1 }.Concat(body).Concat(new byte[12]).ToArray();
            IPv4Packet outer = new IPv4Packet(IPAddress.Parse("10.0.0.1"), IPAddress.Parse("10.0.0.2"))
            {
                Protocol = ProtocolType.IPSecEncapsulatingSecurityPayload,
                PayloadData = esp
            };
            outer.UpdateCalculatedValues();
            return Frame(outer);
        }

        static byte[] Hex(string hex)
        {
            // Every two hex characters make one byte, and an odd trailing character is dropped.
            // "00" is one zero byte.
            return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(2 * i, 2), 16)).ToArray();
        }

        bool Posted(string message)
        {
            // Messages are compared by their ending, so any prefix the context adds to a message
            // doesn't matter.
            return ctx.Messages.Any(m => m.EndsWith(message));
        }

        // 4. Logging: the iteration report gathers each iteration's KPIs; a failed KPI result
        // turns a passed iteration to Fail.
        [Fact]
        public void LogIterationResult_WritesTheIterationReport()
        {
            Assert.Equal(DLSResultEnum.dlsSUCCESS, Run(
                Step("Logging", "LoggingSteps.", "LogIterationResult", "<IterationNumber>1</IterationNumber><Result>Pass</Result><KPIName>Throughput</KPIName><KPIValue>10</KPIValue>") +
                Step("Logging", "LoggingSteps.", "LogIterationResult", "<IterationNumber>1</IterationNumber><Result>Fail</Result><KPIName>Latency</KPIName><KPIValue>90</KPIValue><IsPass>false</IsPass>")));
            DLTestCaseSteps.DTO.IterationReportData report = DLTestCaseSteps.Util.XmlSerializerService.Service
                .DeserializeFromFile<DLTestCaseSteps.DTO.IterationReportData>(Path.Combine(folder, "IterationReportData.xml"));
            Assert.Equal("Fail", report.IterationResultList.Single().Result);
            Assert.Equal(new[] { "Throughput", "Latency" }, report.IterationResultList[0].KPIResultInfoList.Select(k => k.KPIName));
        }

        // 4. Logging: the Ethernet packet log is captured on the device with the configured
        // address (here the loopback one) until logging is switched off, and the queries read it.
        [Fact]
        public void LogEthernetPacket_CapturesForTheQueries()
        {
            string config = System.Security.SecurityElement.Escape("<EthernetPacketLoggingConfiguration><IPAddress>127.0.0.1</IPAddress>" +
                "<IsPromiscuousMode>false</IsPromiscuousMode><Filter>udp port 9999</Filter></EthernetPacketLoggingConfiguration>");
            using (System.Net.Sockets.UdpClient udp = new System.Net.Sockets.UdpClient())
            using (System.Threading.Timer sender = new System.Threading.Timer(_ => udp.Send(new byte[] { 1, 2, 3, 4 }, 4, "127.0.0.1", 9999), null, 0, 100))
            {
                Assert.Equal(DLSResultEnum.dlsSUCCESS, Run(
                    Step("Logging", "LoggingSteps.", "LogEthernetPacket", "<LoggingEnabled>true</LoggingEnabled><Timeout>0</Timeout><StepContent>" + config + "</StepContent>") +
                    "<Step><Description>Wait</Description><Type>FlowControl</Type><Subtype>Wait</Subtype><RunMode>Normal</RunMode><ErrorHandling>Fail</ErrorHandling>" +
                    "<NumberOfRetries>0</NumberOfRetries><Delay>0</Delay><ErrorDescription /><Params /><Content><Wait z:Type=\"DLTestCase.Wait\" z:Assembly=\"DLTestCase\" " + Z +
                    "><SyncTimeOut>1</SyncTimeOut></Wait></Content></Step>" +
                    Step("Logging", "LoggingSteps.", "LogEthernetPacket", "<LoggingEnabled>false</LoggingEnabled>") +
                    Step("Query", "QuerySteps.", "QueryEthernetPacketInfo", "<ReferenceIP>127.0.0.1</ReferenceIP><DestinationPort>9999</DestinationPort>")));
            }
            // Contains needs the whole message to match, unlike Posted, which matches only the
            // ending.
            Assert.True(ctx.Messages.Contains("RESULT: All Destination Portes match 9999"));
        }

        // 6. Editors: the Ethernet logging step's editor, opened from the property grid, shows
        // the step's configuration and OK gives it back from the form.
        // Opens the step's editor from the property grid, as the grid does; once the editor's form
        // is shown, act works it.
        static void Edit<TForm>(object step, object value, Action<TForm> act) where TForm : System.Windows.Forms.Form
        {
            // The grid is both the type descriptor context and the editor service the editor asks
            // for.
            Grid grid = new Grid { Instance = step };
            // EditValue blocks in a modal dialog. This WinForms timer still ticks on the same
            // thread through the dialog's message loop, and that is how act reaches the form.
            System.Windows.Forms.Timer ok = new System.Windows.Forms.Timer { Interval = 200 };
            ok.Tick += (o, e) =>
            {
                foreach (System.Windows.Forms.Form f in System.Windows.Forms.Application.OpenForms)
                    if (f is TForm)
                    {
                        // The timer stops before act, so act runs only once even if the form stays
                        // open.
                        ok.Stop();
                        act((TForm)f);
                        return;
                    }
            };
            ok.Start();
            new DLTestCaseSteps.Util.StepTypeEditor().EditValue(grid, grid, value);
        }

        class Grid : System.ComponentModel.ITypeDescriptorContext, IServiceProvider, System.Windows.Forms.Design.IWindowsFormsEditorService
        {
            public object Instance { get; set; }
            public System.ComponentModel.IContainer Container { get { return null; } }
            public System.ComponentModel.PropertyDescriptor PropertyDescriptor { get { return null; } }
            public void OnComponentChanged() { }
            public bool OnComponentChanging() { return true; }
            /// <summary>
            /// Only the Windows Forms editor service is offered. Any other service request gets
            /// null.
            /// </summary>
            public object GetService(Type serviceType) { return serviceType == typeof(System.Windows.Forms.Design.IWindowsFormsEditorService) ? this : null; }
            public void CloseDropDown() { }
            public void DropDownControl(System.Windows.Forms.Control control) { }
            /// <summary>
            /// The dialog is shown modally, as a real property grid would show it.
            /// </summary>
            public System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.Form dialog) { return dialog.ShowDialog(); }
        }

        [Fact]
        public void EthernetPacketLoggingEditor_EditsTheStepConfiguration()
        {
            DLTestCaseSteps.LoggingSteps.LogEthernetPacket step = new DLTestCaseSteps.LoggingSteps.LogEthernetPacket();
            step.StepContent = "<EthernetPacketLoggingConfiguration><IPAddress>127.0.0.1</IPAddress><IsPromiscuousMode>false</IsPromiscuousMode>" +
                "<Filter>udp port 9999</Filter></EthernetPacketLoggingConfiguration>";
            Edit<DLTestCaseSteps.LoggingSteps.EthernetPacketLoggingEditor>(step, step.LoggingEditor, f =>
            {
                ((System.Windows.Forms.Button)f.Controls.Find("btOK", true)[0]).PerformClick();
            });
            DLTestCaseSteps.DTO.EthernetPacketLoggingConfiguration config = DLTestCaseSteps.Util.XmlSerializerService.Service
                .Deserialize<DLTestCaseSteps.DTO.EthernetPacketLoggingConfiguration>(step.StepContent);
            Assert.Equal("127.0.0.1", config.IPAddress);
            Assert.Equal("udp port 9999", config.Filter);
            Assert.False(config.IsPromiscuousMode);
        }

        // 3. File queries: a parameter of the session's UE file, found by its dotted path.
        [Theory]
        [InlineData("UE.Tab.Radio.Band", true)]
        [InlineData("UE.Tab.Radio.Channel", false)]
        public void SessionContextParameter_ReadsTheUEFileByPath(string parameter, bool found)
        {
            // The session context sits beside Result in the run folder, not inside it.
            string session = Path.Combine(Path.GetDirectoryName(folder), "Session Context");
            Directory.CreateDirectory(session);
            File.WriteAllText(Path.Combine(session, "UE.ue"), "<UE_x0020_Parameter_x0020_Sections xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" " +
                "xsi:schemaLocation=\"uuid:5d3c file:///C:/Program%20Files/Test%20Manager/Modules/UE/Tab.xsd\" Version=\"1\">" +
                "<Tab xmlns=\"uuid:5d3c\"><Radio><Band>4</Band></Radio></Tab></UE_x0020_Parameter_x0020_Sections>");
            // The UE file has Band but no Channel, so only the Band path is found.
            Assert.Equal(found ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED,
                Query("QuerySessionContextParameter", "<QueryParameter>" + parameter + "</QueryParameter>"));
        }

        // 1. Capture queries: an RTP stream in a GTP capture, uplink to the peer.
        [Fact]
        public void RtpPacketInfo_ChecksTheStreamInAGtpCapture()
        {
            Capture(20, Gtp(Udp(Ue, Peer, 7000, 7001, Rtp(1))), Gtp(Udp(Ue, Peer, 7000, 7001, Rtp(2))), Gtp(Udp(Ue, Peer, 7000, 7001, Rtp(3))));
            Assert.Equal(DLSResultEnum.dlsSUCCESS, Query("QueryRTPPacketInfo",
                "<ReferenceIP>" + Peer + "</ReferenceIP><ReferencePort>7001</ReferencePort><VerifySSRC>true</VerifySSRC><VerifySequenceNumber>true</VerifySequenceNumber>"));
            Assert.True(Posted("Sequence numbers are all sequentially numbered"));
            Assert.True(File.Exists(Path.Combine(folder, "RTPLog", "RTPPacket0.rtp")));
        }

        [Fact]
        public void RtpPacketInfo_ASequenceGapFails()
        {
            Capture(20, Gtp(Udp(Ue, Peer, 7000, 7001, Rtp(1))), Gtp(Udp(Ue, Peer, 7000, 7001, Rtp(2))), Gtp(Udp(Ue, Peer, 7000, 7001, Rtp(4))));
            Assert.Equal(DLSResultEnum.dlsFAILED, Query("QueryRTPPacketInfo",
                "<ReferenceIP>" + Peer + "</ReferenceIP><ReferencePort>7001</ReferencePort><VerifySequenceNumber>true</VerifySequenceNumber>"));
        }

        [Fact]
        public void RtpPacketInfo_TheSequenceWrapPasses()
        {
            // The sequence 65534, 65535, 0 counts as consecutive because the 16-bit number wraps.
            Capture(20, Gtp(Udp(Ue, Peer, 7000, 7001, Rtp(65534))), Gtp(Udp(Ue, Peer, 7000, 7001, Rtp(65535))), Gtp(Udp(Ue, Peer, 7000, 7001, Rtp(0))));
            Assert.Equal(DLSResultEnum.dlsSUCCESS, Query("QueryRTPPacketInfo",
                "<ReferenceIP>" + Peer + "</ReferenceIP><ReferencePort>7001</ReferencePort><VerifySequenceNumber>true</VerifySequenceNumber>"));
        }

        [Theory]
        [InlineData(20, true)]
        [InlineData(30, false)]
        public void RtpTransferInterval_EachGapWithinTolerance(int ms, bool passes)
        {
            Capture(ms, Gtp(Udp(Ue, Peer, 7000, 7000, Rtp(1))), Gtp(Udp(Ue, Peer, 7000, 7000, Rtp(2))), Gtp(Udp(Ue, Peer, 7000, 7000, Rtp(3))));
            // With 20 ± 2 ms, 20 ms gaps pass and 30 ms gaps fail.
            Assert.Equal(passes ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED, Query("QueryRTPTransferInterval",
                "<Interval>20</Interval><ToleranceUpper>2</ToleranceUpper><ToleranceLower>2</ToleranceLower><Verification>EachTwo</Verification>"));
            Assert.Equal(!passes, Posted("The Time Interval between Two RTP Packets (Uplink) is 30 Milliseconds"));
        }

        [Fact]
        public void EthernetPacketInfo_ACaptureWithNoMatchingPacketFails()
        {
            Capture(20, Frame(Udp("10.0.0.1", "10.0.0.2", 5060, 5060, new byte[] { 13, 10, 13, 10 })));
            Assert.Equal(DLSResultEnum.dlsFAILED, Query("QueryEthernetPacketInfo", "<ReferenceIP>10.0.0.9</ReferenceIP>"));
            Assert.True(Posted("No matching Uplink Ethernet packets found"));
        }

        [Theory]
        [InlineData("PlainText", "00")]
        [InlineData("AES_CBC", "000102030405060708090a0b0c0d0e0f")]
        [InlineData("DES_CBC", "0001020304050607")]
        [InlineData("TripleDES_CBC", "000102030405060708090a0b0c0d0e0f1011121314151617")]
        public void EspPacketInfo_DecodesEachEncryption(string encryption, string key)
        {
            // Any other name, here PlainText, means NULL encryption.
            SymmetricAlgorithm alg = encryption == "AES_CBC" ? Aes.Create() : encryption == "DES_CBC" ? DES.Create()
                : encryption == "TripleDES_CBC" ? (SymmetricAlgorithm)TripleDES.Create() : null;
            Capture(20, Esp(Udp("192.168.1.10", "192.168.1.20", 5060, 5060, new byte[] { 13, 10, 13, 10 }), alg, Hex(key)));
            // The reference IP is the outer ESP source. The inner address and port are checked
            // after decryption.
            Assert.Equal(DLSResultEnum.dlsSUCCESS, Query("QueryESPPacketInfo",
                "<ReferenceIP>10.0.0.1</ReferenceIP><SPI>1001</SPI><EncryptionAlgorithm>" + encryption + "</EncryptionAlgorithm><EncryptionKey>" + key +
                "</EncryptionKey><AuthenticationAlgorithm>Any96bits</AuthenticationAlgorithm><InnerDestinationIPAddress>192.168.1.20</InnerDestinationIPAddress>" +
                "<InnerDestinationPort>5060</InnerDestinationPort>"));
            Assert.True(Posted("All ESP Inner Destination IP Addresses match 192.168.1.20"));
        }

        // 1. Capture queries: a SIP message in the decrypted ESP capture, found by method and
        // checked by a header value.
        [Theory]
        [InlineData("sip:bob@ims.test", true)]
        [InlineData("sip:carol@ims.test", false)]
        public void SipMessageIPSec_FindsTheMessageInTheDecryptedCapture(string to, bool passes)
        {
            string key = "000102030405060708090a0b0c0d0e0f";
            byte[] invite = System.Text.Encoding.ASCII.GetBytes("INVITE sip:bob@ims.test SIP/2.0\r\nTo: <sip:bob@ims.test>\r\nFrom: <sip:alice@ims.test>\r\nCall-ID: 1\r\n\r\n");
            Capture(20, Esp(Udp("192.168.1.10", "192.168.1.20", 5060, 5060, invite), Aes.Create(), Hex(key)));
            Assert.Equal(passes ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED, Query("GetSIPMessageIPSec",
                "<ReferenceIP>10.0.0.1</ReferenceIP><SPI>1001</SPI><EncryptionAlgorithm>AES_CBC</EncryptionAlgorithm><EncryptionKey>" + key +
                "</EncryptionKey><AuthenticationAlgorithm>Any96bits</AuthenticationAlgorithm><Method>INVITE</Method><TimeOut>1</TimeOut>" +
                "<TargetType>HEADER_VALUE_WITHIN_MSG</TargetType><Header>To</Header><Value>" + to + "</Value>"));
        }

        // 1. Capture queries: AMR voice frames (octet-aligned, 12.2 kbit/s speech) in a GTP
        // capture, checked by their frame type.
        [Theory]
        [InlineData(7, true)]
        [InlineData(6, false)]
        public void VoiceCodecInfo_ChecksTheAmrFrames(int frameType, bool passes)
        {
            // 0xF0 is the octet-aligned CMR byte. 7 << 3 | 4 is 0x3C: frame type 7 and Q set. 31
            // bytes hold the 244 bits of a 12.2 kbit/s frame (30.5 bytes rounded up).
            byte[] amr = new byte[] { 0xF0, 7 << 3 | 4 }.Concat(Enumerable.Repeat((byte)0x5A, 31)).ToArray();
            Capture(20, Gtp(Udp(Ue, Peer, 7000, 7001, Rtp(1, payloadType: 97, payload: amr))), Gtp(Udp(Ue, Peer, 7000, 7001, Rtp(2, payloadType: 97, payload: amr))));
            Assert.Equal(passes ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED, Query("QueryVoiceCodecInfo",
                "<DestinationIP>" + Peer + "</DestinationIP><DestinationPort>7001</DestinationPort><Codec>AMR</Codec><IsBandwidthEfficientMode>false</IsBandwidthEfficientMode>" +
                "<FrameType>" + frameType + "</FrameType><Existence>Exist</Existence>"));
            Assert.Equal(!passes, Posted("The Frame Type (FT) Field of the AMR Packet is 7, is not 6"));
        }

        // 2. Instrument queries: a result in the E2010's result queue (put there as the network
        // emulator would), found by type; one that never comes fails after the time-out.
        [Theory]
        [InlineData("eAAResult_EPSAttach", true)]
        [InlineData("eAAResult_EPSDetach", false)]
        public void LteResultQueue_FindsTheResultTheEmulatorQueued(string resultType, bool found)
        {
            eAirAccess.API.eAirAccessAPI e2010;
            // The E2010's result queue is filled directly. Its time stamp is data only and plays
            // no part in the match.
            DLSMain main = E2010(out e2010);
            e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_EPSAttach, "2026-12-14 10:00:00", "attached", true);
            Assert.Equal(found ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED, Run(Step("Query", "QuerySteps.", "QueryLTEResultQueue",
                "<ResultType>" + resultType + "</ResultType><QueryType>FindFirstResult</QueryType><TimeOut>1</TimeOut>"), main));
            Assert.Equal(found, Posted("LTE Result " + resultType + " Found"));
        }

        // 3. File queries: the layer-3 messages the logging step wrote (MessageQLoggerResult.xml)
        // are counted against the query's counter row; a count outside its range fails.
        [Theory]
        [InlineData(2, true)]
        [InlineData(3, false)]
        public void Layer3MessageQuery_CountsTheLoggedMessages(int min, bool passes)
        {
            Directory.CreateDirectory(folder);
            // Two of the three logged messages are RRCConnectionRequest, so a minimum of 2 passes
            // and a minimum of 3 fails.
            DLTestCaseSteps.Util.XmlSerializerService.Service.SerializeToFile(new List<DLTestCaseSteps.DTO.InternalMessage>
            {
                new DLTestCaseSteps.DTO.InternalMessage("2026-12-14 10:00:00", "RRCConnectionRequest", "LTE", "Uplink", ""),
                new DLTestCaseSteps.DTO.InternalMessage("2026-12-14 10:00:01", "RRCConnectionSetup", "LTE", "Downlink", ""),
                new DLTestCaseSteps.DTO.InternalMessage("2026-12-14 10:00:05", "RRCConnectionRequest", "LTE", "Uplink", "")
            }, Path.Combine(folder, "MessageQLoggerResult.xml"));
            var config = new DLTestCaseSteps.DTO.QueryConfiguration();
            config.CounterList.Add(new DLTestCaseSteps.DTO.CounterRow { TechType = DLTestCaseSteps.QuerySteps.TechType.LTE, Message = "RRCConnectionRequest", InstancesMin = min, InstancesMax = 3 });
            Assert.Equal(passes ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED, Query("QueryLayer3MessageLogging",
                "<StepContent>" + System.Security.SecurityElement.Escape(DLTestCaseSteps.Util.XmlSerializerService.Service.Serialize(config)) + "</StepContent>"));
            Assert.Equal(!passes, Posted("The Number of the Message (RRCConnectionRequest) is not between 3 and 3"));
        }

        // 1. Capture queries: the UE's TMMBR to the peer and the peer's TMMBN (RTCP-FB, PT 205)
        // give the negotiated maximum bit rate (mantissa 125, exponent 10: 128000); without the
        // TMMBN the query fails.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TmmbrAndTmmbn_GiveTheBitRate(bool answered)
        {
            // The RTCP-FB header is V=2 with the FMT, PT 205 and length 4 (5 words minus one). It
            // is followed by the sender SSRC 0x1234, a zero media SSRC, then one FCI entry for
            // SSRC 0x5678.
            Func<int, byte[]> fb = fmt => new byte[] { (byte)(0x80 | fmt), 205, 0, 4, 0, 0, 0x12, 0x34, 0, 0, 0, 0, 0, 0, 0x56, 0x78, 0x28, 0x00, 0xFA, 0x28 };
            // FMT 3 is TMMBR from the UE; FMT 4 is TMMBN from the peer.
            byte[] tmmbr = Gtp(Udp(Ue, Peer, 7001, 7001, fb(3))), tmmbn = Gtp(Udp(Peer, Ue, 7001, 7001, fb(4)));
            // The entry word 0x2800FA28 has exponent 10 in its top 6 bits, mantissa 125 in the
            // next 17, and overhead 40 in the last 9. The rate is 125 × 2^10 = 128000.
            if (answered)
                Capture(20, tmmbr, tmmbn);
            else
                Capture(20, tmmbr);
            Assert.Equal(answered ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED, Query("QueryTMMBRAndTMMBNBitRate",
                "<ReferenceIP>" + Peer + "</ReferenceIP><ReferencePort>7001</ReferencePort>"));
            Assert.Equal(answered, Posted("TMMBR MaxBitRate :128000TMMBN MaxBitRate128000"));
        }
    }
}
