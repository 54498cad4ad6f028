/*
 * Runs the UEMuxController and VR5Controller steps end to end over loopback TCP. Each test starts
 * a server or emulator on port 0 and points the controller at the port it was given, either
 * through the static UEMux Address and Port or by committing the VR5 ConfigInterface. It then runs
 * a step through its IQueryStep, ICommitStep or IActionStep interface and reads back the
 * emulator's recorded settings, command log and error queue. Controller endpoints and calibration
 * sit in static members, so each test sets them again before use. Failure cases use hand-built
 * TcpListener servers or stopped emulators, and run the blocking call on a thread or task bounded
 * at five seconds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AccessPointController;
using DevelopmentLibraryServices;
using UEMuxController;
using VR5Controller;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// UEMuxController and VR5Controller steps against their stand-ins (stubs/UEMuxServer,
    /// stubs/VR5Emulator), each started on a free 127.0.0.1 port.
    /// </summary>
    public class ControllersTests
    {
        /// <summary>Calibration and AP settings files go to a folder of this run, not the machine's shared one.</summary>
        static ControllersTests()
        {
            // The process id gives each test process its own temp folder, for example
            // ControllersTests-4120 followed by a separator, so calibration and settings files
            // saved by one run are not read by another.
            UIString.ApplicationFolder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ControllersTests-" + System.Diagnostics.Process.GetCurrentProcess().Id) + System.IO.Path.DirectorySeparatorChar;
        }

        // ---- UEMuxController ----

        [Fact]
        public void QueryInfo_ReadsTheMuxInformation()
        {
            // The four identity fields must come back from the step in this order: manufacturer,
            // model, version, serial number.
            var server = new UEMuxServer.UEMuxServer(0) { Manufacturer = "Flex", Model = "UM-4", Version = "2.1", SerialNumber = "0042" };
            server.Start();
            try
            {
                // Address and Port are assigned through the type, so every UEMux step created
                // after this talks to this server until another test reassigns them.
                global::UEMuxController.UEMuxController.Address = "127.0.0.1";
                global::UEMuxController.UEMuxController.Port = server.Port;
                IQueryStep step = new QueryInfo();

                Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Query());
                var info = (QueryInfo)step;
                Assert.False(info.Error);
                Assert.Equal(new[] { "Flex", "UM-4", "2.1", "0042" }, new[] { info.Manufacturer, info.Model, info.Version, info.SerialNumber });
            }
            finally { server.Stop(); }
        }

        [Fact]
        public void QueryInfo_FailsWhenTheMuxIsNotListening()
        {
            // Starting and then stopping the server yields a port that was just free and now has
            // no listener.
            var server = new UEMuxServer.UEMuxServer(0);
            server.Start();
            int port = server.Port;
            server.Stop();
            global::UEMuxController.UEMuxController.Address = "127.0.0.1";
            global::UEMuxController.UEMuxController.Port = port;
            var step = new QueryInfo();
            DLSResultEnum result = DLSResultEnum.DLS_SUCCESS;
            // Query runs on a background thread so a hang shows up as a failed five-second Join
            // instead of blocking the run; result starts as DLS_SUCCESS, so the NotEqual check
            // passes only if Query returned something else.
            var run = new System.Threading.Thread(() => result = ((IQueryStep)step).Query()) { IsBackground = true };
            run.Start();
            Assert.True(run.Join(5000));
            Assert.NotEqual(DLSResultEnum.DLS_SUCCESS, result);
            Assert.True(step.Error);
        }

        [Fact]
        public void ResponseInfo_TakesOnlyAFourLineReply()
        {
            // A four-line reply (echo, header, values, prompt) parses, while the three-line reply
            // without a header must throw exactly System.Exception, because Assert.Throws does not
            // accept derived exception types.
            ResponseInfo.Extract(new List<string> { "INFO?", "Manufacturer,Model,Version,Serial", "A,B,C,D", "UEMUX>" });
            Assert.Throws<Exception>(() => ResponseInfo.Extract(new List<string> { "INFO?", "X,Y,Z,W", "UEMUX>" }));
        }

        // ---- VR5Controller ----

        static VR5Emulator.VR5Emulator StartVR5()
        {
            // Commits ConfigInterface with the emulator's free port so later steps and VR5Control
            // instances use it; the caller owns the returned emulator and stops it in its own
            // finally block.
            var emu = new VR5Emulator.VR5Emulator(0);
            emu.Start();
            ICommitStep config = new VR5Controller.ConfigInterface { IPAddress = "127.0.0.1", Port = emu.Port };
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, config.Commit());
            return emu;
        }

        /// <summary>A fake emulator on the listener: it sends its banner, reads one command line, then answers as the test says.</summary>
        static System.Threading.Tasks.Task ServeOneCommand(System.Net.Sockets.TcpListener listener, Action<System.Net.Sockets.NetworkStream> answer)
        {
            return System.Threading.Tasks.Task.Run(() =>
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    // Five bytes are the three-letter banner plus CR LF.
                    stream.Write(System.Text.Encoding.ASCII.GetBytes("VR5\r\n"), 0, 5);
                    // Starting b at 0 enters the loop, which then discards bytes up to and
                    // including the first LF, or stops at end of stream when ReadByte returns -1.
                    for (int b = 0; b >= 0 && b != '\n'; b = stream.ReadByte()) { }
                    // When answer returns, disposing the client closes the connection, so an empty
                    // answer leaves the command with no reply.
                    answer(stream);
                }
            });
        }

        /// <summary>
        /// Returns null for a header the emulator never recorded, so an assertion on an unset
        /// header fails on a null value rather than with a KeyNotFoundException.
        /// </summary>
        static string Setting(VR5Emulator.VR5Emulator emu, string header)
        {
            string value;
            return emu.Settings.TryGetValue(header, out value) ? value : null;
        }

        [Fact]
        public void ConfigInterface_PointsTheControllerAtTheEmulator()
        {
            var emu = StartVR5();
            try
            {
                // Identity is set after StartVR5 has committed the interface; the next assertion
                // confirms that the commit stored the emulator's port in VR5Settings.
                emu.Identity = "VR5 stand-in,VR5,77,1.0";
                Assert.Equal(emu.Port, VR5Settings.Port);
                using (var vr5 = new VR5Control())
                    Assert.Equal("VR5 stand-in,VR5,77,1.0", vr5.GetIDN().Identity);

                // an emulator that sends no login banner still answers
                emu.Banner = "";
                // Runs inside a task with a five-second wait, since a controller that kept waiting
                // for the missing banner would otherwise block the test.
                var identity = System.Threading.Tasks.Task.Run(() => { using (var vr5 = new VR5Control()) return vr5.GetIDN().Identity; });
                Assert.True(identity.Wait(5000));
                Assert.Equal("VR5 stand-in,VR5,77,1.0", identity.Result);
            }
            finally { emu.Stop(); }
        }

        [Fact]
        public void ConfigPathloss_SetsTopologyChannelAndPorts_LeavingB2OutOf2x1()
        {
            var emu = StartVR5();
            try
            {
                // One antenna at 2412 MHz: the checks below expect the 2x1 topology, band B
                // reference levels, and no B2 or RLINK commands.
                var step = new ConfigPathloss { Antennas = 1, Frequency = 2412, DownlinkPathloss = 20, UplinkPathloss = 30 };
                var result = ((ICommitStep)step).Commit();
                Assert.Equal("NO ERROR", step.ErrorDescription);
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, result);

                Assert.Equal("2x1_BI_TDDe", emu.Topology);
                Assert.Equal("WLAN_TGn_B_NLOS", Setting(emu, "CHM1:LIB"));
                Assert.Equal("2412", Setting(emu, "PORT:A1:INFREQ"));
                Assert.Equal("BUTLER", Setting(emu, "CHM1:BYPTYPE"));
                Assert.Equal("OFF", Setting(emu, "CHM1:BYPASS"));
                // reference level minus pathloss, band B
                Assert.Equal((Calibration.UE_Ref_Tx_Level_Band_B - 30).ToString(), Setting(emu, "PORT:A1:OUTP"));
                Assert.Equal((Calibration.AP_Ref_Tx_Level_Band_B - 20).ToString(), Setting(emu, "PORT:B1:OUTP"));
                Assert.Equal("TRIG", Setting(emu, "PORT:A2:MEAS:ITYPE"));
                Assert.Equal("OFF", Setting(emu, "PORT:B1:INT:MODE"));
                // Any logged command that starts with PORT:B2 or RLINK fails the test, so the 2x1
                // setup must leave the second downlink port and the RLINK commands alone.
                Assert.DoesNotContain(emu.Log, c => c.StartsWith("PORT:B2") || c.StartsWith("RLINK"));
                Assert.Empty(emu.Errors);
                Assert.False(step.Error);
            }
            finally { emu.Stop(); }
        }

        [Fact]
        public void ConfigPathloss_UsesTheCalibrationOfTheBandAndTheClient()
        {
            var emu = StartVR5();
            try
            {
                // System calibration and per-client calibration are saved and the client is then
                // selected by MAC, so B-side cable losses are sums of both: B1 input 3 + 0.5 = 3.5
                // and B2 output 4 + 0.25 = 4.25, while the A ports keep the system values 1.5 and
                // 1.75.
                var cal = new CalibrationDataSet { AP_Tx_Level_Band_A = 10, AP_Ref_Tx_Level_Band_A = 20, UE_Tx_Level_Band_A = 12, UE_Ref_Tx_Level_Band_A = 18 };
                cal.Data.Add(new CalibrationDataPoint { Frequency = 5320, AP_Cable_A = 1.5, AP_Cable_B = 1.75, UE_Cable_1 = 3, UE_Cable_2 = 4 });
                Calibration.SaveSystemCal(cal);
                var ue = new CalibrationDataSetUE { MacAddress = "00:11:22:33:44:55" };
                ue.Data.Add(new CalibrationDataPointUE { Frequency = 5320, UE_Cable_1 = 0.5, UE_Cable_2 = 0.25 });
                var ues = new CalibrationDataUE();
                ues.UEs.Add(ue);
                Calibration.SaveUECal(ues);
                AccessPointSettings.ClientMAC = "00:11:22:33:44:55";

                // Band A values apply at 5500 MHz: A1 output is UE reference 18 minus uplink
                // pathloss 80 = -62, B2 output is AP reference 20 minus downlink pathloss 30 =
                // -10, and the input levels are AP 10 on A1 and UE 12 on B2.
                var step = new ConfigPathloss { Antennas = 2, Frequency = 5500, DownlinkPathloss = 30, UplinkPathloss = 80 };
                new ConfigPathloss { Antennas = 1 }; // a later step of one antenna does not change this one's topology
                var result = ((ICommitStep)step).Commit();
                Assert.Equal("NO ERROR", step.ErrorDescription);
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, result);

                // This 2x2 name uses an uppercase X, unlike 2x1_BI_TDDe in the one-antenna test.
                Assert.Equal("2X2_BI_TDDe", emu.Topology);
                Assert.Equal("1.5", Setting(emu, "PORT:A1:ICBL"));
                Assert.Equal("1.75", Setting(emu, "PORT:A2:OCBL"));
                Assert.Equal("3.5", Setting(emu, "PORT:B1:ICBL"));
                Assert.Equal("4.25", Setting(emu, "PORT:B2:OCBL"));
                Assert.Equal("10", Setting(emu, "PORT:A1:INP"));
                Assert.Equal("12", Setting(emu, "PORT:B2:INP"));
                Assert.Equal("-62", Setting(emu, "PORT:A1:OUTP"));
                Assert.Equal("-10", Setting(emu, "PORT:B2:OUTP"));
            }
            finally { emu.Stop(); }
        }

        [Fact]
        public void EmulationControl_SetsThePlayState()
        {
            var emu = StartVR5();
            try
            {
                // PLAYING must reach the emulator as the play state PLAY.
                IActionStep step = new EmulationControl { PlayState = EmulPlayState.PLAYING };
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Invoke());
                Assert.Equal("PLAY", emu.PlayState);
            }
            finally { emu.Stop(); }
        }

        [Fact]
        public void EmulationControl_FailsOnAReportedErrorAndClearsTheQueue()
        {
            var emu = StartVR5();
            try
            {
                // These two commands, run directly on the emulator, leave an error in its queue
                // before the step runs; the step must report it as DLS_ERROR with that
                // description, then send *CLS as its last command and leave the queue empty.
                emu.Execute("EMUL:REWIND");
                emu.Execute("PORT:A1:OUTP loud");
                var step = new EmulationControl { PlayState = EmulPlayState.STOPPED };
                Assert.Equal(DLSResultEnum.DLS_ERROR, ((IActionStep)step).Invoke());
                Assert.True(step.Error);
                Assert.Equal("Undefined header", step.ErrorDescription);
                Assert.Empty(emu.Errors);
                Assert.Equal("*CLS", emu.Log.Last());
            }
            finally { emu.Stop(); }
        }

        [Fact]
        public void WiFiSetOutputPower_SetsUplinkAndDownlinkPorts()
        {
            var emu = StartVR5();
            try
            {
                // The downlink value goes to B1 and the uplink value goes to A2.
                IActionStep step = new WiFiSetOutputPower { OutputPowerDL = -60, OutputPowerUL = -50 };
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Invoke());
                Assert.Equal("-50", Setting(emu, "PORT:A2:OUTP"));
                Assert.Equal("-60", Setting(emu, "PORT:B1:OUTP"));
            }
            finally { emu.Stop(); }
        }

        [Fact]
        public void WiFiRampOutputPower_RampsInTenSteps()
        {
            var emu = StartVR5();
            try
            {
                // Both directions start at -40 dB so the ramp has a known starting point.
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, ((IActionStep)new WiFiSetOutputPower { OutputPowerDL = -40, OutputPowerUL = -40 }).Invoke());
                IActionStep step = new WiFiRampOutputPower { OutputPowerDL = -60, OutputPowerUL = -50 };
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Invoke());

                // Skip(1) drops the first logged A1 output command, and Substring(13) strips the
                // 13-character PORT:A1:OUTP prefix with its space; going from -40 to -50 in ten
                // steps moves 1 dB per step, so the first value is -41 and the last is -50.
                var a1 = emu.Log.Where(c => c.StartsWith("PORT:A1:OUTP")).Skip(1).Select(c => double.Parse(c.Substring(13))).ToList();
                Assert.Equal(10, a1.Count);
                Assert.Equal(-41, a1[0], 6);
                Assert.Equal("-60", Setting(emu, "PORT:B1:OUTP"));
                Assert.Equal(-50, double.Parse(Setting(emu, "PORT:A1:OUTP")), 6);
            }
            finally { emu.Stop(); }
        }

        [Fact]
        public void WiFiRampOutputPathloss_SetsPowersFromPathlossAndCalibration()
        {
            var emu = StartVR5();
            try
            {
                // 2412 MHz on A1 selects the band B calibration that the expected values are built
                // from.
                VR5Settings.InputPorts.A1.Frequency = 2412;
                // Powers start at reference minus 70 (uplink) and minus 69 (downlink); pathlosses
                // of 71 and 70 put each 1 dB lower, at ul - 1 and dl - 1.
                double ul = Calibration.UE_Ref_Tx_Level_Band_B - 70, dl = Calibration.AP_Ref_Tx_Level_Band_B - 69;
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, ((IActionStep)new WiFiSetOutputPower { OutputPowerDL = dl, OutputPowerUL = ul }).Invoke());
                IActionStep step = new WiFiRampOutputPathloss { UplinkPathloss = 71, DownlinkPathloss = 70 };
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Invoke());
                Assert.Equal((ul - 1).ToString(), Setting(emu, "PORT:A2:OUTP"));
                Assert.Equal((dl - 1).ToString(), Setting(emu, "PORT:B1:OUTP"));
            }
            finally { emu.Stop(); }
        }

        [Fact]
        public void WiFiSetInterferer_SetsCtoNAndSwitchesNoise()
        {
            var emu = StartVR5();
            try
            {
                // A C/N of 12 must be set on B1 and the noise switched ON on A2.
                IActionStep step = new WiFiSetInterferer { InterfererMode = InterfererModes.CtoN, CtoNRatio = 12 };
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Invoke());
                Assert.Equal("12", Setting(emu, "PORT:B1:INT:CTON"));
                Assert.Equal("ON", Setting(emu, "PORT:A2:INT:MODE"));
            }
            finally { emu.Stop(); }
        }

        [Fact]
        public void ConfigureInputPort_SendsEachPortsOwnMeasurementType()
        {
            var emu = StartVR5();
            try
            {
                // A1 and A2 get different types, so each recorded setting shows which port's value
                // was sent.
                var ports = new InputPort();
                ports.A1.MeasType = InputMeasType.Triggered;
                ports.A2.MeasType = InputMeasType.Continuous;
                using (var vr5 = new VR5Control(VR5Settings.IP, VR5Settings.Port))
                    Assert.True(vr5.ConfigureInputPort(ports));
                Assert.Equal("TRIG", Setting(emu, "PORT:A1:MEAS:ITYPE"));
                Assert.Equal("CONT", Setting(emu, "PORT:A2:MEAS:ITYPE"));
            }
            finally { emu.Stop(); }
        }

        [Fact]
        public void MeasInputPower_ReadsTheMiddleLineAndKeepsTheLastValueOtherwise()
        {
            var emu = StartVR5();
            try
            {
                // Commands run directly on the emulator seed an A1 input power and a 2x1 library,
                // which has no B2 port.
                emu.Execute("PORT:A1:INP -23.5");
                emu.Execute("CON:LIB 2x1_BI_TDDe");
                using (var vr5 = new VR5Control(VR5Settings.IP, VR5Settings.Port))
                {
                    Assert.Equal(-23.5, vr5.MeasInputPower(VR5Controller.Port.A1).MeasPower);
                    // no B2 in this setup: the reply has no value line and the reading stays
                    Assert.Equal(-23.5, vr5.MeasInputPower(VR5Controller.Port.B2).MeasPower);
                    // The failed B2 query has left an error in the emulator's queue.
                    Assert.True(vr5.GetERROR().HasError);
                }
            }
            finally { emu.Stop(); }
        }

        [Fact]
        public void SetPlayState_FailsWhenTheEmulatorHasClosedTheConnection()
        {
            // an emulator that sends its banner and then drops the connection
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                // The listener was bound to port 0, so the real port is read back from
                // LocalEndpoint.
                int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
                // Accepts one client, writes only the banner, and closes the connection when the
                // client is disposed.
                var drop = System.Threading.Tasks.Task.Run(() =>
                {
                    using (var client = listener.AcceptTcpClient())
                        client.GetStream().Write(System.Text.Encoding.ASCII.GetBytes("VR5\r\n"), 0, 5);
                });
                var vr5 = new VR5Control("127.0.0.1", port);
                // Waiting for the drop, plus another 500 ms, lets the close reach the controller
                // before SetPlayState writes its command.
                Assert.True(drop.Wait(5000));
                System.Threading.Thread.Sleep(500);
                var play = System.Threading.Tasks.Task.Run(() => vr5.SetPlayState(EmulPlayState.PLAYING));
                // The wait goes through the IAsyncResult handle because Task.Wait would rethrow
                // the fault as an AggregateException; IsFaulted then shows that SetPlayState threw
                // rather than returned.
                Assert.True(((IAsyncResult)play).AsyncWaitHandle.WaitOne(5000));
                Assert.True(play.IsFaulted);

                // an emulator that takes the command and then drops the connection without a reply
                var dropDuring = ServeOneCommand(listener, stream => { });
                var during = System.Threading.Tasks.Task.Run(() => new VR5Control("127.0.0.1", port).SetPlayState(EmulPlayState.PLAYING));
                Assert.True(((IAsyncResult)during).AsyncWaitHandle.WaitOne(5000));
                Assert.True(during.IsFaulted);
                // The server task finishing shows that the command line was read before the
                // connection was dropped.
                Assert.True(dropDuring.Wait(5000));
            }
            finally { listener.Stop(); }
        }

        [Fact]
        public void SetPlayState_TakesAPromptSplitAcrossTwoReads()
        {
            // an emulator that sends the prompt after its reply in two writes
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            try
            {
                int port = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
                // Sends the reply and the first two prompt characters, pauses 200 ms, then sends
                // the rest, so the prompt arrives over two reads.
                var reply = ServeOneCommand(listener, stream =>
                {
                    stream.Write(System.Text.Encoding.ASCII.GetBytes("OK\r\nVR"), 0, 6);
                    stream.Flush();
                    System.Threading.Thread.Sleep(200);
                    stream.Write(System.Text.Encoding.ASCII.GetBytes("5>"), 0, 2);
                    // held open until the controller disconnects
                    stream.ReadByte();
                });
                var play = System.Threading.Tasks.Task.Run(() => { using (var vr5 = new VR5Control("127.0.0.1", port)) return vr5.SetPlayState(EmulPlayState.PLAYING); });
                Assert.True(((IAsyncResult)play).AsyncWaitHandle.WaitOne(5000));
                // True shows the controller joined the two pieces and recognised the prompt.
                Assert.True(play.Result);
                Assert.True(reply.Wait(5000));
            }
            finally { listener.Stop(); }
        }

        [Fact]
        public void EmulationControl_FailsWhenTheEmulatorIsNotListening()
        {
            // Starting and then stopping the emulator leaves StartVR5's configured port with no
            // listener.
            var emu = StartVR5();
            emu.Stop();
            var run = System.Threading.Tasks.Task.Run(() => ((IActionStep)new EmulationControl { PlayState = EmulPlayState.PLAYING }).Invoke());
            Assert.True(((IAsyncResult)run).AsyncWaitHandle.WaitOne(5000));
            Assert.True(run.IsFaulted);
            // Task.Exception is an AggregateException, so the connect message is read from its
            // InnerException.
            Assert.Contains("Unable to connect", run.Exception.InnerException.Message);
        }
    }
}
