using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using AccessPointController;
using DevelopmentLibraryServices;
using WlanController;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// AccessPointController's steps against the WLAN controller stand-in (stubs/WlanController) on a free 127.0.0.1
    /// port, reached through ConfigInterface as a test case configures it.
    /// </summary>
    public class AccessPointTests : IDisposable
    {
        /// <summary>
        /// The client MAC committed as the device under test; tests associate it to stand for the
        /// UE and associate other MACs as bystanders.
        /// </summary>
        const string UeMac = "12:6e:11:a7:3d:7e";
        /// <summary>
        /// These credentials match the ones the constructor commits through ConfigInterface, so the
        /// steps' logins to this server succeed.
        /// </summary>
        readonly WlcServer _wlc = new WlcServer(0) { Username = "admin", Password = "cisco123" };

        /// <summary>APSettings.xml goes to a folder of this run, not the machine's shared one.</summary>
        static AccessPointTests()
        {
            // Runs once per process, before any instance exists. The process id keeps concurrent
            // or earlier runs from sharing one settings file.
            UIString.ApplicationFolder = Path.Combine(Path.GetTempPath(), "AccessPointTests-" + System.Diagnostics.Process.GetCurrentProcess().Id) + Path.DirectorySeparatorChar;
        }

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with a fresh server
        /// holding exactly one AP. That AP's name and model match those committed here, which is
        /// what GetAPSummary checks.
        /// </summary>
        public AccessPointTests()
        {
            _wlc.AddAp("3702e", "AIR-CAP3702E-A-K9", "2c:97:11:92:e8:ec", "192.168.3.10");
            var iface = new ConfigInterface { IPAddress = "127.0.0.1", Port = _wlc.Port, Username = "admin", Password = "cisco123", Model = AccessPointType.AIR_CAP3702E_A_K9, Name = "3702e" };
            // The two commits are checked against different members, SUCCESS and DLS_SUCCESS, each
            // as its own step returns it.
            Assert.Equal(DLSResultEnum.SUCCESS, iface.Commit());
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, new ConfigClientMAC { ClientMAC = UeMac }.Commit());
        }

        /// <summary>
        /// xUnit calls this after each test, stopping that test's server.
        /// </summary>
        public void Dispose() { _wlc.Dispose(); }

        /// <summary>A step as the test case builds it: by type name, non-public constructor allowed.</summary>
        static BaseActionStep Step(string name, params object[] properties)
        {
            // With throwOnError set to true, a misspelt step name throws TypeLoadException here
            // instead of giving a null type.
            Type t = typeof(ConfigAP).Assembly.GetType("AccessPointController." + name, true);
            // Passing true as nonPublic lets a step with a non-public parameterless constructor be
            // created too.
            var step = (BaseActionStep)Activator.CreateInstance(t, true);
            // properties is read as name/value pairs, so Step("Wait", "DelayPeriod", 1) sets
            // DelayPeriod to 1. The count must be even. Each value must already have the
            // property's exact type, because reflection's SetValue does not convert an int into a
            // float.
            for (int i = 0; i < properties.Length; i += 2)
                t.GetProperty((string)properties[i]).SetValue(step, properties[i + 1]);
            return step;
        }

        /// <summary>
        /// Reads a result property by name that the static type BaseActionStep does not expose.
        /// </summary>
        static object Get(object step, string property) { return step.GetType().GetProperty(property).GetValue(step); }

        /// <summary>Runs a step that shows dialogs, answering each one as it appears.</summary>
        static DLSResultEnum Driven(BaseActionStep step, Action<Form> answer)
        {
            // This is a Windows Forms timer, so it ticks on the test thread only while a message
            // loop runs, such as the loop a modal dialog pumps inside step.Invoke. Answers
            // therefore reach each form on its own thread.
            var timer = new Timer { Interval = 300 };
            // ToList copies the open forms first, because answering can close a form and change
            // Application.OpenForms during enumeration. A form still visible at the next tick, 300
            // ms later, is answered again.
            timer.Tick += delegate { foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList()) answer(f); };
            timer.Start();
            // The finally block stops the timer even when Invoke throws, so a leftover timer
            // cannot tick into a later test.
            try { return step.Invoke(); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        /// <summary>
        /// Looks up the button by control name. On a form without btnNext the lookup gives null,
        /// and PerformClick then throws.
        /// </summary>
        static void Next(Form f) { ((Button)f.Controls["btnNext"]).PerformClick(); }

        [Fact]
        public void ConfigInterfaceAndClientMAC_AreKeptInAPSettingsXml()
        {
            // Every read after a save comes back through APSettings.xml.
            Assert.Equal("127.0.0.1", AccessPointSettings.IP);
            Assert.Equal(_wlc.Port, AccessPointSettings.Port);
            Assert.Equal("cisco123", AccessPointSettings.Password);
            Assert.Equal(UeMac, AccessPointSettings.ClientMAC);
        }

        [Fact]
        public void ConfigAP_PushesTheRadioConfigurationToTheController()
        {
            // With 802.11ac chosen, the assertions expect the 802.11a band to carry network, ac
            // and n, and 802.11b to be off. A-MSDU aggregation is expected to leave A-MPDU off.
            // Only MCS 15 is disabled, so MCS 14 must stay on.
            var cfg = new ConfigAP { RadioFrequency = AP_RF_Technology.WiFi_802_11ac, ChannelBandwidth = ChannelWidthType._80MHz, ChannelA = WiFi_802_11a_Channel.Channel_149,
                Encryption = EncryptionType.WEP, WMM = WmmType.Disabled, FragmentationThreshold = 1500, Rate_54 = DataRateType.Mandatory, Rate_1 = DataRateType.Disabled,
                MCS_15 = McsType.Disabled, PacketAggregation = PacketAggregationType.A_MSDU };
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, cfg.Commit());
            Band a = _wlc.Bands["802.11a"], b = _wlc.Bands["802.11b"];
            AccessPoint ap = _wlc.Aps[0];
            Assert.True(a.Network && a.Ac && a.N);
            Assert.False(b.Network);
            Assert.False(a.Ampdu);
            Assert.Equal(1500, a.Fragmentation);
            Assert.Equal("mandatory", a.Rates["54"]);
            Assert.Equal("disable", a.Rates["1"]);
            Assert.False(a.Mcs[15]);
            Assert.True(a.Mcs[14]);
            Assert.Equal(new[] { false, true, false }, _wlc.Wlans.Select(w => w.Enabled));
            Assert.Equal("disable", _wlc.Wlans[1].Wmm);
            Assert.Equal(149, ap.Channel[1]);
            Assert.Equal(80, ap.ChannelWidth[1]);
            // The power pushed for the 5 GHz slot is whatever AccessPointSettings holds, compared
            // as text.
            Assert.Equal(AccessPointSettings.TxLevelBandA.ToString(), ap.TxPower[1]);
            Assert.Equal(new[] { true, true }, ap.SlotEnabled);
        }

        [Fact]
        public void WaitForUeAssociation_LearnsTheClientIP_ThenPingDeviceReachesIt()
        {
            _wlc.Associate(UeMac, "127.0.0.2", -44, 62);
            var wait = Step("WaitForUeAssociation", "Timeout", 10);
            Assert.Equal(DLSResultEnum.Pass, wait.Invoke());
            Assert.Equal("127.0.0.2", AccessPointSettings.ClientIP);
            // Timeout is given as 5f because this property is a float and SetValue would reject an
            // int.
            var ping = Step("PingDevice", "Timeout", 5f);
            Assert.Equal(DLSResultEnum.Pass, ping.Invoke());
            Assert.True((bool)Get(ping, "Status"));
        }

        [Fact]
        public void WaitForUeAssociation_TimesOutWhenTheClientNeverAssociates()
        {
            // No client is associated, so the step can only time out; a one-second timeout keeps
            // the test short.
            var wait = Step("WaitForUeAssociation", "Timeout", 1);
            Assert.Equal(DLSResultEnum.Fail, wait.Invoke());
            Assert.StartsWith("TIMED OUT WAITING FOR UE", (string)Get(wait, "ErrorDescription"));
        }

        [Fact]
        public void DeassociateUE_DeauthenticatesTheClientOnTheController()
        {
            _wlc.Associate(UeMac, "127.0.0.2", -44, 62);
            // The bystander client shows that the step deauthenticates only the committed MAC and
            // leaves the other client associated.
            _wlc.Associate("aa:bb:cc:dd:ee:ff", "127.0.0.3", -50, 40);
            var deassociate = Step("DeassociateUE");
            Assert.Equal(DLSResultEnum.Pass, deassociate.Invoke());
            Assert.False((bool)Get(deassociate, "Error"));
            Assert.Equal(new[] { "aa:bb:cc:dd:ee:ff" }, _wlc.Clients.Select(c => c.Mac));
        }

        [Fact]
        public void ConnectionSwitchOnTest_DeassociatesTheUeBetweenTheOperatorsOffAndOn()
        {
            _wlc.Associate(UeMac, "127.0.0.2", -44, 62);
            var headers = new List<string>();
            // Every form that appears is cast to frmConnectionSwitchOn, so any other form fails
            // the test. The headers are collected in the order the two prompts appear.
            var result = Driven(Step("ConnectionSwitchOnTest"), f => { headers.Add(((frmConnectionSwitchOn)f).Header); Next(f); });
            Assert.Equal(DLSResultEnum.Pass, result);
            Assert.Equal(new[] { "Disable WiFI.", "Enable WiFI." }, headers);
            Assert.Empty(_wlc.Clients);
        }

        [Fact]
        public void RTPPrioritizationTest_TakesTheOperatorsResults()
        {
            var rtp = Step("RTPPrioritizationTest");
            var result = Driven(rtp, f =>
            {
                // Only the result entry form is filled, txtResult0 to txtResult6 taking 10.5 to
                // 16.5. Every form, filled or not, then gets Next.
                for (int i = 0; f is frmRTPResultEntry && i < 7; i++) f.Controls["txtResult" + i].Text = (10.5 + i).ToString();
                Next(f);
            });
            Assert.Equal(DLSResultEnum.Pass, result);
            Assert.Equal(new[] { 10.5, 11.5, 12.5, 13.5, 14.5, 15.5, 16.5 }, (double[])Get(rtp, "QoSResults"));
            Assert.Equal(15.5, (double)Get(rtp, "PercentChange"));
        }

        [Fact]
        public void MessageWindow_ShowsTheMessageUntilTheOperatorClosesIt()
        {
            var shown = new List<string>();
            // The window is closed directly rather than through a button, and its title is
            // recorded.
            var result = Driven(Step("MessageWindow", "Title", "Check the DUT", "Message", "Plug in the DUT."), f => { shown.Add(f.Text); f.Close(); });
            Assert.Equal(DLSResultEnum.Pass, result);
            Assert.Equal(new[] { "Check the DUT" }, shown);
        }

        [Fact]
        public void Wait_ClosesItsWindowWhenThePeriodHasRunOut()
        {
            var started = DateTime.Now;
            Assert.Equal(DLSResultEnum.Pass, Step("Wait", "DelayPeriod", 1).Invoke());
            // The bounds allow for timer and clock granularity below one second and for a slow
            // machine above it.
            Assert.InRange((DateTime.Now - started).TotalSeconds, 0.9, 10);
        }

        [Fact]
        public void GetSystemInfo_ReadsTheControllersIdentity()
        {
            // Only the version is set here. The product name and fan speed asserted below are what
            // the server reports without being set.
            _wlc.Version = "8.5.140.0";
            var q = new GetSystemInfo();
            Assert.Equal(DLSResultEnum.Pass, q.Query());
            Assert.Equal("Cisco Controller", q.ProductName);
            Assert.Equal("8.5.140.0", q.WLANVersion);
            Assert.Equal("4050 rpm", q.FanSpeed);
        }

        [Fact]
        public void GetAPSummary_PassesOnlyForOneAPOfTheExpectedModel()
        {
            var q = new GetAPSummary();
            Assert.Equal(DLSResultEnum.Pass, q.Query());
            Assert.Equal("3702e", q.Name);
            Assert.Equal("192.168.3.10", q.Address);
            // A model mismatch makes the next query fail with both models in the error. A second
            // AP of the right model also fails it, with the count reported as 2.
            _wlc.Aps[0].Model = "AIR-CAP3702I-E-K9";
            Assert.Equal(DLSResultEnum.Fail, q.Query());
            Assert.Equal("ACCESS POINT MODEL DOES NOT MATCH - EXPECTED: AIR-CAP3702E-A-K9, DETECTED: AIR-CAP3702I-E-K9", q.ErrorDescription);
            _wlc.AddAp("3702e-2", "AIR-CAP3702E-A-K9", "2c:97:11:92:e8:ee", "192.168.3.11");
            Assert.Equal(DLSResultEnum.Fail, q.Query());
            Assert.Equal(2, q.NumberOfAPs);
        }

        [Fact]
        public void GetClientSummary_CountsTheAssociatedClients()
        {
            _wlc.Associate(UeMac, "127.0.0.2", -44, 62);
            _wlc.Associate("aa:bb:cc:dd:ee:ff", "127.0.0.3", -50, 40);
            var q = new GetClientSummary();
            Assert.Equal(DLSResultEnum.Pass, q.Query());
            Assert.Equal(2, q.NumberOfClients);
        }

        [Fact]
        public void GetClientDetail_ReadsTheUesLinkAsTheControllerIsConfigured()
        {
            // The rate and protocol asserted below follow from this setup: an 802.11a radio with
            // MCS 14 and 15 disabled is expected to give m13 and 802.11n(5GHz).
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, new ConfigAP { RadioFrequency = AP_RF_Technology.WiFi_802_11a, Encryption = EncryptionType.None, WMM = WmmType.Disabled, MCS_15 = McsType.Disabled, MCS_14 = McsType.Disabled }.Commit());
            _wlc.Associate(UeMac, "127.0.0.2", -44, 62);
            var q = new GetClientDetail();
            Assert.Equal(DLSResultEnum.Pass, q.Query());
            Assert.Equal(-44, q.RSSI);
            Assert.Equal(62, q.SNR);
            Assert.Equal("127.0.0.2", q.IP);
            Assert.Equal(3, q.WLAN);
            Assert.Equal("Disabled", q.WMM);
            Assert.Equal("m13", q.CurrentRate);
            Assert.Equal("802.11n(5GHz)", q.Protocol);
        }

        [Fact]
        public void GetClientDetail_FailsWhenTheUeIsNotAssociated()
        {
            _wlc.Associate("aa:bb:cc:dd:ee:ff", "127.0.0.3", -50, 40);
            var q = new GetClientDetail();
            Assert.Equal(DLSResultEnum.Fail, q.Query());
            // The expected message is matched in full, including the double space after EXPECTED:.
            Assert.Equal("COULD NOT DETECTED DEVICE UNDER TEST ON ACCESS POINT : EXPECTED:  - " + UeMac, q.ErrorDescription);
        }

        [Fact]
        public void GetClientDetailQuick_ReadsTheUesDetailOnly()
        {
            _wlc.Associate(UeMac, "127.0.0.2", -61, 23);
            var q = new GetClientDetailQuick();
            Assert.Equal(DLSResultEnum.Pass, q.Query());
            Assert.Equal(-61, q.RSSI);
            Assert.Equal(23, q.SNR);
        }

        [Fact]
        public void ApSummary_ReadsTheRowsAfterTheLastDashedLine()
        {
            // Lines end in \r as they would in a controller reply. The short dashed line comes
            // before the column headings and the long one after them, so only the two AP rows
            // after the last dashed line are read. The closing prompt line is not taken as an AP.
            var rsp = ResponseApSummary.Extract(new List<string> {
                "Number of APs.................................... 2\r", "\r", "Global AP User Name.............................. Not Configured\r",
                "-----------------\r", "AP Name               Slot  AP Model                 Ethernet MAC        Location                 Country  IP Address        Clients\r",
                "-------------------------------------------------------------------------------------------------------------------------------------\r",
                "AP-ONE                2     AIR-CAP3702E-A-K9        2c:97:11:92:e8:ec   default location         US       192.168.3.10      1\r",
                "AP-TWO                2     AIR-CAP3702I-E-K9        2c:97:11:92:e8:ed   lab                      DE       192.168.3.11      0\r",
                "(Cisco Controller) >" });
            Assert.Equal(2, rsp.NumberOfAPs);
            Assert.Equal(new[] { "AP-ONE", "AP-TWO" }, rsp.SummaryInfo.Select(i => i.Name));
            // "default location" comes back whole even though it contains a space.
            Assert.Equal("default location", rsp.SummaryInfo[0].Location);
            Assert.Equal("192.168.3.11", rsp.SummaryInfo[1].IP);
            Assert.Equal(1, rsp.SummaryInfo[0].Clients);
        }

        [Fact]
        public void ClientSummary_TakesAsManyRowsAsTheCountSays()
        {
            // The count line says 1 while two rows follow, so only the first row is taken.
            var rsp = ResponseClientSummary.Extract(new List<string> {
                "Number of Clients................................ 1\r", "MAC Address       AP Name  Slot Status     WLAN  Auth Protocol\r",
                "----------------- -------- ---- ---------- ----- ---- --------\r",
                UeMac + " 3702e    1    Associated 2     Yes  802.11ac\r", "aa:bb:cc:dd:ee:ff 3702e    1    Associated 2     Yes  802.11ac\r" });
            Assert.Equal(1, rsp.NumberOfClients);
            Assert.Equal(UeMac, rsp.SummaryInfo.Single().MacAddr);
            Assert.Equal(2, rsp.SummaryInfo[0].WLAN);
        }

        [Fact]
        public void APController_FollowsARepliesPagesToTheEnd()
        {
            // With two lines per page, the sysinfo reply spans several pages, and the fan line is
            // reached only by following them to the end.
            _wlc.PageLines = 2;
            _wlc.FanStatus = "3900 rpm";
            // Construction connects and logs in; the using block disposes the controller after the
            // query.
            using (var ctl = new APController("admin", "cisco123", "127.0.0.1", _wlc.Port))
            {
                ResponseSysinfo info = ctl.GetSysinfo();
                Assert.Equal("Cisco Systems Inc.", info.Manufacturer);
                Assert.Equal("3900 rpm", info.FanStatus);
            }
        }

        [Fact]
        public void APController_FailsWhenTheControllerClosesOrRefusesTheConnection()
        {
            // a controller that logs in, then drops the connection on the first command
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
                // Sends the user, password and command prompts in turn and reads the line each
                // prompt draws. After the third prompt that line is the first command, and
                // disposing the client then closes the connection.
                var drop = System.Threading.Tasks.Task.Run(() =>
                {
                    using (var client = listener.AcceptTcpClient())
                    {
                        var stream = client.GetStream();
                        foreach (string prompt in new[] { "User:", "Password:", "\r\n(Cisco Controller) >" })
                        {
                            // The prompts are ASCII, so their character count equals the byte
                            // count written.
                            stream.Write(System.Text.Encoding.ASCII.GetBytes(prompt), 0, prompt.Length);
                            // Reads byte by byte up to a newline, or until ReadByte returns -1 at
                            // end of stream, so a client that closes early cannot hang this loop.
                            for (int b = 0; b >= 0 && b != '\n'; b = stream.ReadByte()) { }
                        }
                    }
                });
                Exception during = null, after = null;
                // Both calls run off the test thread so the waits below can bound them.
                // Record.Exception catches the failure from the dropped connection and the failure
                // from the next command sent on it.
                var run = System.Threading.Tasks.Task.Run(() =>
                {
                    using (var ctl = new APController("admin", "cisco123", "127.0.0.1", port))
                    {
                        during = Record.Exception(() => ctl.GetSysinfo());
                        // the next command goes out on the closed connection
                        after = Record.Exception(() => ctl.GetSysinfo());
                    }
                });
                // A five-second bound fails the test instead of hanging it if connecting or
                // reading blocks.
                Assert.True(((IAsyncResult)run).AsyncWaitHandle.WaitOne(5000));
                // The task has no exception only if construction and Dispose did not throw; the
                // two query failures were already captured in during and after.
                Assert.Null(run.Exception);
                Assert.True(((IAsyncResult)drop).AsyncWaitHandle.WaitOne(5000));
                Assert.NotNull(during);
                Assert.NotNull(after);

                // a controller that is not listening
                listener.Stop();
                // With the listener stopped, nothing accepts on the port, so the constructor's
                // connect is refused and the task ends faulted.
                var refused = System.Threading.Tasks.Task.Run(() => new APController("admin", "cisco123", "127.0.0.1", port));
                Assert.True(((IAsyncResult)refused).AsyncWaitHandle.WaitOne(5000));
                Assert.True(refused.IsFaulted);
            }
            finally { listener.Stop(); }
        }
    }
}
