using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Windows.Forms;
using AccessPointController;
using AthenaController;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Platforms;
using DLTestCase;
using DorteRa.Athena;
using DorteRa.Athena.Classes;
using Miroria.TestManager;
using VR5Controller;
using WlanController;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    // The controller steps of AccessPointController, UEMuxController/VR5Controller and AthenaController as a test case runs them: a .par holding the
    // steps, their settings pointing at the stand-ins on free 127.0.0.1 ports, loaded through the
    // test manager's context and run by the engine behind the licence check; and the
    // editor listing them from the step assemblies in its folder and saving one.
    public class InTestCaseTests : IDisposable
    {
        /// <summary>
        /// The data-contract serialization namespace; its z:Type and z:Assembly name each step
        /// class.
        /// </summary>
        const string Z = "xmlns:z=\"http://schemas.microsoft.com/2003/10/Serialization/\"";
        const string UeMac = "12:6e:11:a7:3d:7e";

        /// <summary>Settings and calibration files go to a folder of this run, not the machine's shared one.</summary>
        static InTestCaseTests()
        {
            // The process ID keeps concurrent runs out of each other's folder.
            UIString.ApplicationFolder = Path.Combine(Path.GetTempPath(), "InTestCaseTests-" + System.Diagnostics.Process.GetCurrentProcess().Id) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own folder.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "DL2 intc " + Path.GetRandomFileName());
        readonly TestCaseTests.Context ctx = new TestCaseTests.Context();

        // What earlier tests left is finalized before this test shows an editor: the editor's trace
        // listener writes a finalizer's trace line into its text box from the finalizer thread
        // while the box has no handle (WinForms and libgdiplus are not thread-safe).
        public InTestCaseTests() { GC.Collect(); GC.WaitForPendingFinalizers(); }

        public void Dispose()
        {
            // A test that never loaded a case leaves no folder; DirectoryNotFoundException is an
            // IOException, so cleanup never fails the test.
            try { Directory.Delete(folder, true); } catch (IOException) { }
            // The editor's trace listener stays in Trace.Listeners after its form is gone.
            while (System.Diagnostics.Trace.Listeners["DL2"] != null) System.Diagnostics.Trace.Listeners.Remove("DL2");
        }

        // A step of the named assembly (its namespace too), its properties as XML elements, its
        // In/Out variables as Params.
        static string Step(string type, string asm, string cls, string properties = "", string prms = "")
        {
            // RunMode Normal, ErrorHandling Fail and no retries make any failing step fail
            // Execute. The class's namespace is the assembly name.
            return "<Step><Description>" + cls + "</Description><Type>" + type + "</Type><Subtype>" + cls + "</Subtype><RunMode>Normal</RunMode>" +
                "<ErrorHandling>Fail</ErrorHandling><NumberOfRetries>0</NumberOfRetries><Delay>0</Delay><ErrorDescription />" +
                "<Params>" + prms + "</Params><Content><" + cls + " z:Type=\"" + asm + "." + cls + "\" z:Assembly=\"" + asm + "\" " + Z + ">" +
                properties + "</" + cls + "></Content></Step>";
        }

        static string Param(string name, string value, string type = null)
        {
            // Type is written only when given.
            return "<Param><Name>" + name + "</Name><Value>" + value + "</Value>" + (type == null ? "" : "<Type>" + type + "</Type>") + "</Param>";
        }

        // Loads the steps as a test case's test conditions, as the test manager gives it its context.
        BaseDLTestCase Load(string steps, string generalParams = "")
        {
            return ctx.Load(folder, TestCaseTests.Par(steps, "", generalParams));
        }

        static T Ran<T>(BaseDLTestCase tc)
        {
            // Steps[1] holds the test conditions. Single needs each queried step type to appear
            // once there.
            return ((CCompositeStep)tc.Steps[1]).Steps.OfType<T>().Single();
        }

        [Fact]
        public void AccessPointSteps_RunInATestCase_AgainstTheController()
        {
            const string ap = "AccessPointController";
            using (var wlc = new WlcServer(0) { Username = "admin", Password = "cisco123" })
            {
                // The AP name and model match ConfigInterface's Name and Model.
                wlc.AddAp("3702e", "AIR-CAP3702E-A-K9", "2c:97:11:92:e8:ec", "192.168.3.10");
                // The UE associates while the test case waits for it.
                ctx.OnMessage = m => { if (m.EndsWith("Steps[currIndx] isAccessPointController.WaitForUeAssociation")) wlc.Associate(UeMac, "127.0.0.2", -44, 62); };
                // The operator's answers to the dialogs the guided steps open.
                var timer = new Timer { Interval = 200 };
                timer.Tick += delegate
                {
                    // ToList first, since closing a form changes Application.OpenForms; the wait
                    // window is left to the engine.
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && !(f is frmWaitWindow)).ToList())
                    {
                        // The seven result boxes txtResult0 to txtResult6 get 10.5 to 16.5.
                        for (int i = 0; f is frmRTPResultEntry && i < 7; i++) f.Controls["txtResult" + i].Text = (10.5 + i).ToString();
                        var next = f.Controls["btnNext"] as Button;
                        if (next != null) next.PerformClick(); else f.Close();
                    }
                };
                // N starts at 0. GetClientSummary writes the client count into N, so one
                // associated client gives N * 100f = 100, the "Successful (%)||100" summary.
                BaseDLTestCase tc = Load(
                    Step("Configuration", ap, "ConfigInterface", "<IPAddress>127.0.0.1</IPAddress><Port>" + wlc.Port + "</Port><Username>admin</Username>" +
                        "<Password>cisco123</Password><Model>AIR_CAP3702E_A_K9</Model><Name>3702e</Name>") +
                    Step("Configuration", ap, "ConfigClientMAC", "<ClientMAC>" + UeMac + "</ClientMAC>") +
                    Step("Configuration", ap, "ConfigAP", "<RadioFrequency>WiFi_802_11a</RadioFrequency><ChannelA>Channel_149</ChannelA><Encryption>WEP</Encryption>" +
                        "<FragmentationThreshold>1500</FragmentationThreshold><Rate_54>Mandatory</Rate_54><MCS_15>Disabled</MCS_15>") +
                    Step("Query", ap, "GetSystemInfo") + Step("Query", ap, "GetAPSummary") +
                    // holds 13 s after the UE associates: its SyncTimeOut keeps the watchdog off it
                    Step("Action", ap, "WaitForUeAssociation", "<Timeout>10</Timeout><SyncTimeOut>20</SyncTimeOut>") +
                    Step("Query", ap, "GetClientSummary", "", Param("NumberOfClients", "N", "Out")) +
                    Step("Query", ap, "GetClientDetail") + Step("Query", ap, "GetClientDetailQuick") +
                    Step("Action", ap, "PingDevice", "<Timeout>5</Timeout><SyncTimeOut>7</SyncTimeOut>") +
                    Step("Action", ap, "DeassociateUE") +
                    Step("Action", ap, "MessageWindow", "<Title>Check the DUT</Title><Message>Plug in the DUT.</Message><SyncTimeOut>10</SyncTimeOut>") +
                    Step("Action", ap, "Wait", "<DelayPeriod>1</DelayPeriod><SyncTimeOut>5</SyncTimeOut>") +
                    Step("Action", ap, "ConnectionSwitchOnTest", "<SyncTimeOut>10</SyncTimeOut>") +
                    Step("Action", ap, "RTPPrioritizationTest", "<SyncTimeOut>20</SyncTimeOut>") +
                    Step("Logging", ap, "LogConnectionTestResults", "", Param("PercentageAssociated", "N * 100f", "In")),
                    Param("N", "0"));
                // Stopped in finally so its ticks cannot reach forms of later tests.
                timer.Start();
                try { Assert.Equal(DLSResultEnum.dlsSUCCESS, tc.Engine.Execute()); }
                finally { timer.Stop(); timer.Dispose(); }

                Assert.Equal(wlc.Port, AccessPointSettings.Port);
                // ConfigAP set the 802.11a band, with the MCS rate settings turning on its N mode,
                // and left 802.11b off.
                Assert.True(wlc.Bands["802.11a"].Network && wlc.Bands["802.11a"].N);
                Assert.False(wlc.Bands["802.11b"].Network);
                Assert.Equal(1500, wlc.Bands["802.11a"].Fragmentation);
                Assert.Equal(149, wlc.Aps[0].Channel[1]);
                Assert.Equal("Cisco Controller", Ran<GetSystemInfo>(tc).ProductName);
                Assert.Equal("192.168.3.10", Ran<GetAPSummary>(tc).Address);
                Assert.Equal(-44, Ran<GetClientDetail>(tc).RSSI);
                Assert.Equal(62, Ran<GetClientDetailQuick>(tc).SNR);
                Assert.Equal("127.0.0.2", AccessPointSettings.ClientIP);
                Assert.True(Ran<PingDevice>(tc).Status);
                // DeassociateUE leaves no client on the controller.
                Assert.Empty(wlc.Clients);
                Assert.Equal(15.5, Ran<RTPPrioritizationTest>(tc).PercentChange);
                Assert.Contains("Successful (%)||100", ctx.Summaries);
            }
        }

        [Fact]
        public void VR5AndUEMuxSteps_RunInATestCase_AgainstTheEmulatorAndTheMux()
        {
            const string v = "VR5Controller";
            var emu = new VR5Emulator.VR5Emulator(0);
            var mux = new UEMuxServer.UEMuxServer(0) { Manufacturer = "Flex", Model = "UM-4", Version = "2.1", SerialNumber = "0042" };
            emu.Start();
            mux.Start();
            try
            {
                // The mux address is static and must be set before the steps run.
                global::UEMuxController.UEMuxController.Address = "127.0.0.1";
                global::UEMuxController.UEMuxController.Port = mux.Port;
                // Each exchange with the VR5 holds 400 ms (the setup 6 s more): the steps' SyncTimeOut keeps the watchdog off them.
                // The ramps move less than 3 dB, so they set the ports at once (their 5 s ramps are ControllersTests').
                BaseDLTestCase tc = Load(
                    Step("Configuration", v, "ConfigInterface", "<IPAddress>127.0.0.1</IPAddress><Port>" + emu.Port + "</Port>") +
                    Step("Configuration", v, "ConfigPathloss", "<Antennas>1</Antennas><Frequency>2412</Frequency><DownlinkPathloss>20</DownlinkPathloss><UplinkPathloss>30</UplinkPathloss><SyncTimeOut>60</SyncTimeOut>") +
                    Step("Action", v, "EmulationControl", "<PlayState>PLAYING</PlayState><SyncTimeOut>10</SyncTimeOut>") +
                    Step("Action", v, "WiFiSetOutputPower", "<OutputPowerDL>-40</OutputPowerDL><OutputPowerUL>-40</OutputPowerUL><SyncTimeOut>10</SyncTimeOut>") +
                    Step("Action", v, "WiFiRampOutputPower", "<OutputPowerDL>-42</OutputPowerDL><OutputPowerUL>-41</OutputPowerUL><SyncTimeOut>10</SyncTimeOut>") +
                    Step("Action", v, "WiFiRampOutputPathloss", "<DownlinkPathloss>" + (Calibration.AP_Ref_Tx_Level_Band_B + 43) + "</DownlinkPathloss><UplinkPathloss>" + (Calibration.UE_Ref_Tx_Level_Band_B + 42) + "</UplinkPathloss><SyncTimeOut>10</SyncTimeOut>") +
                    Step("Action", v, "WiFiSetInterferer", "<InterfererMode>CtoN</InterfererMode><CtoNRatio>12</CtoNRatio><SyncTimeOut>10</SyncTimeOut>") +
                    Step("Query", "UEMuxController", "QueryInfo"));
                // Ports follow the reference level minus the pathloss: 43 dB down gives B1 -43 and
                // 42 dB up gives A2 -42.
                Assert.Equal(DLSResultEnum.dlsSUCCESS, tc.Engine.Execute());

                Assert.Equal("2x1_BI_TDDe", emu.Topology);
                Assert.Equal("WLAN_TGn_B_NLOS", emu.Settings["CHM1:LIB"]);
                Assert.Equal("PLAY", emu.PlayState);
                // The log keeps B1 at -42 from the power ramp, before the pathloss ramp set -43.
                Assert.Contains("PORT:B1:OUTP -42", emu.Log);
                Assert.Equal("-42", emu.Settings["PORT:A2:OUTP"]);
                Assert.Equal("-43", emu.Settings["PORT:B1:OUTP"]);
                Assert.Equal("12", emu.Settings["PORT:B1:INT:CTON"]);
                Assert.Empty(emu.Errors);
                var info = Ran<global::UEMuxController.QueryInfo>(tc);
                Assert.Equal(new[] { "Flex", "UM-4", "2.1", "0042" }, new[] { info.Manufacturer, info.Model, info.Version, info.SerialNumber });
            }
            finally { emu.Stop(); mux.Stop(); }
        }

        [Fact]
        public void AthenaSteps_RunInATestCase_AgainstTheServer()
        {
            const string a = "AthenaController";
            var server = new AthenaServer.AthenaTestServer(0);
            try
            {
                AthenaInterfaceSettingsManager.IPAddress = "127.0.0.1";
                // Static settings point the library's Athena client at this server.
                AthenaInterfaceSettingsManager.ServerPort = server.Port;
                // When the test case says so, the operator's Athena client starts the configured
                // test (nothing in the library sends it) and keeps its action ID for the steps.
                ctx.OnMessage = m =>
                {
                    // TRACE posts its text after "INFORMATION: " without the quotes given in
                    // MessageText.
                    if (m != "INFORMATION: start the throughput test") return;
                    using (var client = new TcpClient("127.0.0.1", server.Port))
                    {
                        AthenaMessage.Write(client.GetStream(), AthenaTestSettings.ThroughputTest);
                        // The action ID lets GetTestStatus and GetThroughputResults query the test
                        // started here.
                        AthenaTestSettings.ActionId = ((AthenaAckV1)AthenaMessage.Read(client.GetStream())).ActionID;
                    }
                };
                BaseDLTestCase tc = Load(
                    Step("Configuration", a, "ConfigureTest", "<Direction>Downlink</Direction><Duration>1</Duration><DownlinkTraffic>Fixed</DownlinkTraffic>" +
                        "<DownlinkFixedModeInterval>10</DownlinkFixedModeInterval><DownlinkPacketSize>1000</DownlinkPacketSize>") +
                    Step("FlowControl", "DLTestCase", "TRACE", "<MessageText>\"start the throughput test\"</MessageText>") +
                    Step("FlowControl", "DLTestCase", "Wait", "<SyncTimeOut>6</SyncTimeOut>") +
                    Step("Query", a, "GetTestStatus") + Step("Query", a, "GetThroughputResults"));
                Assert.Equal(DLSResultEnum.dlsSUCCESS, tc.Engine.Execute());

                Assert.Equal("Complete", Ran<GetTestStatus>(tc).teststatus);
                var results = Ran<GetThroughputResults>(tc);
                // 1 s at one packet per 10 ms is about 100 packets; the range allows for loss and
                // timing.
                Assert.InRange(results.PacketsReceivedDownlink, 10, 101);
                // 1000-byte packets over 1 s give 8 kbit/s each: 100 packets make 800.
                Assert.Equal(results.PacketsReceivedDownlink * 8.0, results.AverageThroughPutDownlink, 1);
            }
            finally { server.Stop(); }
        }

        [Theory]
        [InlineData(StepType.Action, "AccessPointController", "PingDevice", "IP", "127.0.0.2",
            "ConnectionSwitchOnTest DeassociateUE MessageWindow PingDevice RTPPrioritizationTest Wait WaitForUeAssociation")]
        [InlineData(StepType.Logging, "AccessPointController", "WriteToFile", "TextStr", "first",
            "DeleteFile LogBiDirectionalTestResults LogConnectionPathlossTestResults LogConnectionSwitchOnTestResults LogConnectionTestResults " +
            "LogPrioritizationTestResults LogSNRTestResults LogThroughputTestResults LogThroughputVsRangeTestResults LogTxState WriteToFile")]
        [InlineData(StepType.Action, "VR5Controller", "WiFiSetInterferer", "CtoNRatio", "12",
            "EmulationControl WiFiRampOutputPathloss WiFiRampOutputPower WiFiSetInterferer WiFiSetOutputPower")]
        [InlineData(StepType.Query, "UEMuxController", "QueryInfo", null, null, "QueryInfo")]
        [InlineData(StepType.Configuration, "AthenaController", "ConfigureTest", "Duration", "7", "ConfigureTest")]
        [InlineData(StepType.Query, "AthenaController", "GetThroughputResults", null, null, "GetTestStatus GetThroughputResults")]
        public void Editor_ListsTheControllerSteps_AndSavesOne(StepType type, string asm, string cls, string property, string value, string listed)
        {
            BaseDLTestCase editor = new BaseDLTestCase(new DLSMain(), "");
            editor.StepType = type;
            using (Form form = new Form())
            {
                form.Controls.Add(editor);
                form.Show();
                // Under a single top node, each step assembly has a node named after it.
                TreeNode node = editor.treeView1.Nodes.Cast<TreeNode>().Single().Nodes.Cast<TreeNode>().Single(n => n.Text == asm);
                // Ordinal order makes the list independent of tree order and culture.
                Assert.Equal(listed.Split(' '), node.Nodes.Cast<TreeNode>().Select(n => n.Text).OrderBy(n => n, StringComparer.Ordinal));
                TreeNode step = node.Nodes.Cast<TreeNode>().Single(n => n.Text == cls);
                editor.treeView1.SelectedNode = step;
                // Selecting a node puts the step in its Tag into the property grid.
                Assert.Same(step.Tag, editor.propertyGrid1.SelectedObject);
                if (property != null)
                {
                    var pi = step.Tag.GetType().GetProperty(property);
                    // Convert.ChangeType turns the text into the property's type, such as "7" into
                    // an int.
                    pi.SetValue(step.Tag, Convert.ChangeType(value, pi.PropertyType));
                }
                editor.Save();
                // The saved XML names the class as assembly.class, the form Step builds.
                Assert.Contains("z:Type=\"" + asm + "." + cls + "\"", editor.XmlContent);
                if (property != null)
                    Assert.Contains("<" + property + ">" + value + "</" + property + ">", editor.XmlContent);
            }
        }
    }
}
