/*
 * Checks how DLSUtilities selects a platform from a platform file, builds its instrument wrappers,
 * and then connects, resets and disconnects them the way the test manager does. Most tests start
 * from Select, which sets the Platform, PlatformFile and ResultFolder keys and a context that
 * posts nothing. getSelectedPlatform returns the platform with its wrappers. After Connect, each
 * wrapper's InstrumentInstance holds the emulator API, which the tests cast to read the calls it
 * recorded. Tests that call Connect also end with Disconnect. Recorder takes the place of the
 * silent context where a test must see what reaches the test manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Xunit;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using Miroria.TestManager;

namespace DevelopmentLibrary.Tests
{
    // The jobs of the framework and of the instruments as the test manager reaches them: a platform
    // chosen by name through DLSUtilities, its shipped platform file, then Connect, the getters,
    // Reset and Disconnect, against the stand-ins.
    public partial class DLSCoreTests
    {
        /// <summary>
        /// Test-manager context that keeps each posted message as the event type, a space, then the
        /// text, so a test can look for one exact entry. The lock serializes adds from whichever
        /// thread posts.
        /// </summary>
        class Recorder : IInstrumentContext
        {
            public readonly List<string> Messages = new List<string>();
            public void PostMessage(TestManagerEventType type, string message) { lock (Messages) Messages.Add(type + " " + message); }
        }

        /// <summary>
        /// Sets the keys in the order the test manager does, then the context. When file is null,
        /// the shipped file of the same platform name is used.
        /// </summary>
        static DLSUtilities Select(string platform, string file = null)
        {
            var dls = new DLSUtilities();
            dls["Platform"] = platform;
            dls["PlatformFile"] = file ?? ShippedPlatformFile(platform);
            dls["ResultFolder"] = Path.GetTempPath();
            dls.Context = new Context();
            return dls;
        }

        /// <summary>
        /// The shipped Q-series file names the SR3420 bench in the one-UTRAN layout, so the
        /// platform type, presence flag, wrapper type and layout must all agree.
        /// </summary>
        [Fact]
        public void PlatformFile_QSeries_SetsTheSR3420Bench()
        {
            IPlatform platform = Select("8100-Q Series").getSelectedPlatform();
            Assert.IsType<C8100_QSeries>(platform);
            Assert.True(platform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.SR3420]);
            Assert.IsType<CAirAccessHS>(platform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]);
            Assert.Equal(BasePlatform.NetworkConfigurationEnum.NetworkConfig_1UTRAN, platform.NetworkConfiguration);
        }

        /// <summary>
        /// One combined file yields a platform holding a B-series and a Q-series sub-platform, each
        /// with its own instrument wrappers.
        /// </summary>
        [Fact]
        public void PlatformFile_Combined_SetsTheBAndQBenchesFromOneFile()
        {
            var platform = (C8100_BAndQSeries)Select("8100-Combined Platforms").getSelectedPlatform();
            Assert.IsType<CeAirAccess>(platform.GetBSeriesObject.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
            Assert.IsType<CAirAccessHS>(platform.GetQSeriesObject.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]);
        }

        /// <summary>
        /// Runs once for the Q bench alone and once for the combined platform, whose Q half is
        /// reached through GetQSeriesObject.
        /// </summary>
        [Theory]
        [InlineData("8100-Q Series")]
        [InlineData("8100-Combined Platforms")]
        public void Connect_BringsUpTheSR3420OfTheQBench_AndDisconnectReleasesIt(string name)
        {
            var dls = Select(name);
            IPlatform platform = dls.getSelectedPlatform();
            // The as cast yields null for the combined platform, so the ?? falls back to its Q
            // half.
            var q = platform as C8100_QSeries ?? ((C8100_BAndQSeries)platform).GetQSeriesObject;
            // The wrapper is taken before Connect, so the check after Disconnect reads the same
            // wrapper object.
            var sr3420 = (CAirAccessHS)q.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR];
            dls.Connect();
            var aahs = (AirAccessHSLib.IAirAccessHSAPI)sr3420.InstrumentInstance;
            Assert.Equal(AirAccessHSLib.AAHS_INITIALIZATION_STATE_ENUM.AAHSINITIALIZATIONSTATE_ENUM_INITIALIZED, aahs.GetInitializationState());
            // Connect must keep the platform it was given rather than build a new one.
            Assert.Same(platform, dls.getSelectedPlatform());
            dls.Reset();
            dls.Disconnect();
            // Disconnect releases the instrument by clearing the wrapper's InstrumentInstance.
            Assert.Null(sr3420.InstrumentInstance);
        }

        /// <summary>
        /// An API object left initialized with its RAN enabled is planted on the wrapper before
        /// Connect, as an earlier session would leave it, and Connect must send it Terminate.
        /// </summary>
        [Fact]
        public void Connect_TerminatesAnSR3420StillInitializedFromAnEarlierSession()
        {
            var dls = Select("8100-Q Series");
            var sr3420 = (CAirAccessHS)dls.getSelectedPlatform().Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR];
            var aahs = new AirAccessHSLib.AirAccessHSAPIClass();
            aahs.Initialize();
            aahs.SetRadioAccessNetworkStates(AirAccessHSLib.AAHS_RAN_STATES_ENUM.AAHSTERMINALENUM_STATE_ENABLED);
            sr3420.InstrumentInstance = aahs;
            // Connect runs on a task so that a hang fails the test after 60 s instead of blocking
            // it.
            Assert.True(System.Threading.Tasks.Task.Run(() => dls.Connect()).Wait(TimeSpan.FromSeconds(60)));
            Assert.Contains("Terminate", aahs.Calls);
            dls.Disconnect();
        }

        [Fact]
        public void Reset_MakesTheNextEnsureIdleResetTheE2010()
        {
            var dls = Select("8100-B Series");
            IPlatform platform = dls.getSelectedPlatform();
            dls.Connect();
            var eAA = (eAirAccess.API.eAirAccessAPI)platform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR].InstrumentInstance;
            // The first EnsureIdle may call the emulator. After the calls are cleared, a second
            // EnsureIdle on an idle bench must make no call at all.
            platform.EnsureIdle();
            eAA.Calls.Clear();
            platform.EnsureIdle();
            Assert.Empty(eAA.Calls);
            // Reset marks the bench so that the next EnsureIdle disconnects and reconnects the
            // emulator, in that order.
            dls.Reset();
            platform.EnsureIdle();
            Assert.Equal(new[] { "Disconnect()", "Connect()" }, eAA.Calls);
            dls.Disconnect();
        }

        [Fact]
        public void Getters_HandOutTheSystemObjectsAndInstrumentsOfTheBench()
        {
            var dls = Select("8100-B Series");
            var sys = dls.getSysObject();
            Assert.Same(dls.getSelectedPlatform().Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR],
                dls.getInstrument(DLSUtilities.DLSSupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR));
            // Getters take 1-based indexes into 0-based arrays, so eNodeB 1 is eNodeB[0] and
            // channel 1 is Channel[0].
            Assert.Same(sys.LTE.eNodeB[0], dls.GetSys_LTE_eNodeB_Object(1));
            Assert.Same(sys.ChannelEmulator.Channel[0], dls.getSys_ChannelObject(1));
            // The enum index for the primary RF out of cell 1 maps to the interferer of
            // Channel[2].
            Assert.Same(sys.ChannelEmulator.Channel[2].Interferer, dls.getSys_Channel_InterfererObject(DLSUtilities.ChannelIndexEnum.E2010S_CE_CELL1_PRIMARY_RF_OUT));
            // Channel 2 is refused by index, although Channel[2] is reached through the enum
            // getter above.
            Assert.ThrowsAny<Exception>(() => dls.getSys_ChannelObject(2));

            // Every API getter hands out a step for each name it has a case for.
            var missing = new List<string>();
            // Calls each public GetSys_ method once for every value of its first enum parameter,
            // or once with null if it has none. Each failure is collected with the method name and
            // value, so one assertion reports them all.
            foreach (MethodInfo m in typeof(DLSUtilities).GetMethods().Where(x => x.Name.StartsWith("GetSys_")))
            {
                ParameterInfo[] ps = m.GetParameters();
                // Only the first enum parameter type supplies the values; v is passed to every
                // enum parameter.
                Type names = ps.Select(p => p.ParameterType).FirstOrDefault(t => t.IsEnum);
                foreach (object v in names == null ? new object[] { null } : Enum.GetValues(names).Cast<object>())
                {
                    try
                    {
                        // Every non-enum parameter gets the integer 1, so each getter asks for the
                        // first object of its kind; a null result counts as missing.
                        if (m.Invoke(dls, ps.Select(p => p.ParameterType.IsEnum ? v : (object)1).ToArray()) == null)
                            missing.Add(m.Name + " " + v);
                    }
                    catch (TargetInvocationException e)
                    {
                        // Reflection wraps what the getter throws. A message starting with Invalid
                        // marks a name the getter refuses on purpose and is not counted; any other
                        // exception is recorded with its message.
                        if (!e.InnerException.Message.StartsWith("Invalid")) missing.Add(m.Name + " " + v + ": " + e.InnerException.Message);
                    }
                }
            }
            Assert.Empty(missing);
        }

        [Fact]
        public void PathLoss_ComesFromTheCalibrationFile_AndIsAppliedToTheCellWithTheUEInsertionLoss()
        {
            var dls = Select("8100-B Series");
            // The 12 dB expected at 1700 MHz lies on the straight line between the two calibration
            // points: 1700 is halfway from 700 to 2700, so 10 + (14 − 10) × 0.5 = 12.
            var platform = (C8100_BSeries)dls.getSelectedPlatform();
            // the calibration table holds the loss negated: 10 dB at 700 MHz, 14 dB at 2700 MHz
            Assert.Equal(12.0, platform.GetPathLoss(BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, 1700, false, true, true), 3);
            dls.Connect();
            var sys = dls.getSysObject();
            // The expected attenuation is the calibrated loss at the first eNodeB's downlink
            // frequency plus the 2 dB UE insertion loss set next.
            double expected = platform.GetPathLoss(BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, sys.LTE.eNodeB[0].PHY.RFChannel.DLFrequency, false, true) + 2;
            // Setting the insertion loss after Connect must reach the channel emulator's primary
            // attenuation, which is compared to three decimal places.
            platform.UEInsertionLoss = 2;
            Assert.Equal(expected, sys.ChannelEmulator.Channel[0].Attenuation.PrimaryRFAttenuation, 3);
            dls.Disconnect();
        }

        [Fact]
        public void SessionFile_SetsTheTraceFilterAndFile_AndTracesReachTheTestManager()
        {
            string dir = Path.Combine(Path.GetTempPath(), "dls" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string session = Path.Combine(dir, "session.xml");
            // The session file turns comm logging on with the USR_INFO filter and turns LTE L1/L2
            // logging on.
            File.WriteAllText(session,
                "<Session xsi:schemaLocation=\"uuid:5e55c0de-0000-4000-8000-000000000001 file:///C:/Program%20Files/Test%20Manager/Manager/Sessions/CommLogging.xsd\" " +
                "e:schemaLocation=\"uuid:5e55c0de-0000-4000-8000-000000000002 file:///C:/Program%20Files/Test%20Manager/Manager/Sessions/eAirAccess.xsd\" " +
                "xmlns:c=\"uuid:5e55c0de-0000-4000-8000-000000000001\" xmlns:e=\"uuid:5e55c0de-0000-4000-8000-000000000002\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">" +
                "<c:Comm_x0020_Logging_x0020_Parameters><c:Comm_x0020_Logging_x0020_Enabled>True</c:Comm_x0020_Logging_x0020_Enabled>" +
                "<c:Comm_x0020_Logging_x0020_Filter>USR_INFO</c:Comm_x0020_Logging_x0020_Filter></c:Comm_x0020_Logging_x0020_Parameters>" +
                "<e:Logging_x0020_Options><e:LTE_x0020_L1_x002F_L2_x0020_Logging_x0020_Enabled>True</e:LTE_x0020_L1_x002F_L2_x0020_Logging_x0020_Enabled></e:Logging_x0020_Options></Session>");
            var dls = new DLSUtilities();
            var tm = new Recorder();
            // Recorder takes the place of the silent Context so the test can read what reaches the
            // test manager.
            dls.Context = tm;
            dls["Platform"] = "8100-B Series";
            dls["PlatformFile"] = ShippedPlatformFile("8100-B Series");
            dls["ResultFolder"] = dir;
            try
            {
                // Setting SessionFile applies the logging options, so USR_INFO lines pass and
                // USR_WARN lines are dropped, both in the log file and in the posts to the test
                // manager.
                dls["SessionFile"] = session;
                DLSLogging.WriteLine(DLSLogging.DLSFilter.USR_INFO, "cell is up");
                DLSLogging.WriteLine(DLSLogging.DLSFilter.USR_WARN, "filtered out");
                Assert.Equal(2047, dls.getSysObject().LTE.LogStatistics.LogFilterLevel);
            }
            finally
            {
                // DLSLogging is static, so the filter, log path and enabled flag are put back even
                // when an assertion fails. Otherwise later tests would log with this session's
                // settings.
                DLSLogging.Filter = DLSLogging.DLSFilter.DLS_ALL;
                DLSLogging.LogPath = "";
                DLSLogging.Enabled = false;
            }
            string status = TestManagerEventType.Status + " cell is up";
            // The status line may arrive after WriteLine returns, so the test polls up to 50 × 100
            // ms = 5 s before asserting.
            for (int i = 0; i < 50 && !tm.Messages.Contains(status); i++) Thread.Sleep(100);
            Assert.Contains(status, tm.Messages);
            Assert.DoesNotContain(tm.Messages, m => m.Contains("filtered out"));
            // Single requires exactly one DLS_*.log file in the result folder, the file the
            // session turned on.
            string text = File.ReadAllText(Directory.GetFiles(dir, "DLS_*.log").Single());
            Assert.Contains("cell is up", text);
            Assert.DoesNotContain("filtered out", text);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void E2010_SIPMessagesTheEmulatorReportsReachTheSubscribersOfThePlatformsInstrument()
        {
            var dls = Select("8100-B Series");
            dls.Connect();
            var e2010 = (CeAirAccess)dls.getInstrument(DLSUtilities.DLSSupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR);
            string got = null;
            // The handler is attached to the platform's wrapper, while the event is raised on the
            // emulator API beneath it. A result of "1/7" shows the wrapper forwards server and
            // instance in that order.
            e2010.OnSIPMessageAvailable += (server, instance) => got = server + "/" + instance;
            ((eAirAccess.API.eAirAccessAPI)e2010.InstrumentInstance).RaiseSIPMessageAvailable(1, 7);
            Assert.Equal("1/7", got);
            dls.Disconnect();
        }
        // The instruments as the platform file brings them onto the bench: the platform
        // builds the wrapper, Connect connects it with the bench and Disconnect releases it.
        [Theory]
        [InlineData("8100-B Series", "E2010S_x0020_CE", DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR, typeof(CE2010ChannelEmulator))]
        [InlineData("8100-B Series", "GNSS_x0020_Simulator", DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN, typeof(GNSSInstrument))]
        [InlineData("8100-B Series", "PosServer", DLSMain.SupportedInstruments.INSTRUMENT_PosServer, typeof(SSEPositionServer))]
        [InlineData("8100-B Series", "GSSRPS", DLSMain.SupportedInstruments.INSTRUMENT_GSSRPS, typeof(GSSRPSInstrument))]
        [InlineData("8100-B Series", "SR5500_x0020__x0023_1", DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR, typeof(SR5500ChannelEmulator))]
        [InlineData("8100-Q Series", "QSeries_x0020_SR3452_x0020__x0023_1", DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR, typeof(CAirAccessC2K), ">1 - UTRAN<", ">1 - BSC<")]
        public void PlatformFile_BringsTheInstrumentOntoTheBench_AndConnectConnectsIt(string name, string element, DLSMain.SupportedInstruments key, Type wrapper, params string[] changes)
        {
            // Each row enables its instrument in a copy of the shipped file by flipping its
            // Enabled element. Extra arguments are old and new text in pairs, applied in order;
            // the SR3452 row uses one to switch the layout from one UTRAN to one BSC.
            string text = File.ReadAllText(ShippedPlatformFile(name)).Replace("<" + element + "_x0020_Enabled>False", "<" + element + "_x0020_Enabled>True");
            for (int i = 0; i < changes.Length; i += 2)
                text = text.Replace(changes[i], changes[i + 1]);
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(file, text);
            var dls = Select(name, file);
            DevelopmentLibraryServices.Instruments.IInstrument instrument = dls.getSelectedPlatform().Instruments[key];
            // IsType needs the exact wrapper type, not a subtype.
            Assert.IsType(wrapper, instrument);
            // Connect and Disconnect need only finish without throwing; nothing else is checked.
            dls.Connect();
            dls.Disconnect();
        }
    }
}
