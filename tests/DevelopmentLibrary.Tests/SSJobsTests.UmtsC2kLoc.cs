/*
 * Drives job groups from the UMTS, C2K, location, channel emulation and UE utility trees the way
 * the test manager reaches them, then checks what the instrument objects recorded. Each test
 * builds its own DLSMain and fits instruments in one of three ways: through Bench, which makes
 * itself the selected platform and writes into its instrument table; through ConnectedSR5500 on a
 * B-series platform; or by setting DLSMain fields directly. The step is then fetched through a
 * DLSUtilities getter, DLSMain.SS or DLSMain.UEUtils. It is configured before Commit or Invoke,
 * and the assertions afterwards read the instruments' Calls lists and properties.
 */
using System;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using AirAccessHSLib;
using Miroria.AirAccessLib30;
using Miroria.Drivers.GPSSimulator;
using Miroria.WirelessChEmulator;
using eAirAccess.API;
using Xunit;
using CallProcessing = DevelopmentLibraryServices.SS.C2K.BSC.ConfigureCallProcessing;
using DOCallProcessing = DevelopmentLibraryServices.SS.C2K.eAN.CustomizeCallProcessing;
using IRATHandover = DevelopmentLibraryServices.SS.UMTS.WCDMA.Initiate3Gto2GInterRATHandover;
using PlayState = DevelopmentLibraryServices.SS.ChannelEmulator.EnablePlayState;
using CEChannel = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// The job groups of the UMTS, C2K and location, channel emulation and UE utility
    /// trees that no other test runs, taken as the test manager reaches them: through DLSUtilities'
    /// GetSys_* getters, DLSMain.SS and DLSMain.UEUtils, against the stand-ins.
    /// </summary>
    public class SSJobsTestsUmtsC2kLoc
    {
        /// <summary>
        /// The constructor makes the bench DLSMain's selected platform, which is where steps look
        /// up instruments. Add writes an instrument into the inherited m_Instruments table under
        /// its key, replacing any instrument already there.
        /// </summary>
        class Bench : CTestPlatform
        {
            public Bench(DLSMain dls) : base(dls) { dls.SelectedPlatform = this; }
            public void Add(DLSMain.SupportedInstruments key, IInstrument inst) { m_Instruments[key] = inst; }
        }

        [Fact]
        public void Handover3GTo2G_TheTestManagerMovesTheSR3420VoiceCallToTheTargetBTS()
        {
            var dls = new DLSMain();
            dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES;
            var sr3420 = new AirAccessHSAPIClass();
            dls.m_AAHSWrapper = new AAHSWrapper(sr3420) { m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.AAHS };
            var handover = (IRATHandover)new DLSUtilities(dls).GetSys_WCDMA_API_Object(DLSUtilities.WCDMAAPIObjectEnum.INITIATE3GTO2GINTERRATHANDOVER);

            // no call: no handover
            Assert.ThrowsAny<Exception>(() => handover.Invoke(IRATHandover.TARGET_GSM_CELL_ENUM.E1));

            // A connected 12.2 kbps call is the state the handover acts on; without it the same
            // Invoke threw just above.
            sr3420.CallState = AAHS_CALL_STATE_ENUM.AAHS_CALL_STATE_CONNECTED;
            sr3420.CallType = AAHS_CALL_TYPES_ENUM.AAHS_CALL_TYPES_12_2KBPS;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, handover.Invoke(IRATHandover.TARGET_GSM_CELL_ENUM.E1));

            // Target cell E1 shows up as one HandoverToCell call on BTS index 1 of the SR3420's
            // GERAN network element.
            Assert.Equal(new[] { "HandoverToCell()" }, sr3420.GERANNE.BSC.BTS[1].Calls);
        }

        [Fact]
        public void C2KCallProcessing_TheTestManagersCustomResponseReachesTheSR3452BSCAndTheE2010AccessNetwork()
        {
            // Q series: the SR3452
            var dls = new DLSMain();
            dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES;
            // The C2K instrument is fitted under the SR3452 key; its InstrumentInstance is the
            // AirAccessAPI object whose BSC records what the step sends.
            var c2k = new CAirAccessC2K(dls);
            new Bench(dls).Add(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR, c2k);
            var aa = (AirAccessAPI)c2k.InstrumentInstance;
            // BSC number 1 asked for here is the same index read back as aa.BSC[1] below.
            var cp = (CallProcessing)new DLSUtilities(dls).GetSys_C2K_BSC_LAYER3_API_Object(1, DLSUtilities.C2KBSCLAYER3APIObjectEnum.CONFIG_CALL_PROCESSING);
            cp.Mode = CallProcessing.CallProcessing.Customized_Mode;
            cp.CallProcessingEvent = CallProcessing.CallProcessingEventEnum.CallProcessingEvent_OnOrigination;
            cp.CustomResponse = CallProcessing.CustomResponseEnum.CustomResponse_Layer2AckOnly;
            cp.CDMAMessageType = CallProcessing.CDMAMessageEnum.CDMAMessage_Registration;
            // FieldSet(5, "REG_TYPE", 2) puts value 5 on REG_TYPE at index 2, which the message
            // stores under the key "REG_TYPE[2]".
            cp.FieldSets = new[] { new CallProcessing.FieldSet(5, "REG_TYPE", 2) };

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, cp.Commit());
            // the AirAccess enums hold the step's values: OnOrigination 0, Layer2AckOnly 1
            Assert.Equal(new[] { "CustomizeCallProcessing(0,1)" }, aa.BSC[1].Calls.ToArray());
            // the message is of the type asked for, and the field is set at its index
            var message = (CDMAMessage)aa.BSC[1].Customization.Messages.GetValue(0);
            // The message type is compared through int, so the step's CDMAMessageEnum value must
            // equal the message's numeric type.
            Assert.Equal((int)CallProcessing.CDMAMessageEnum.CDMAMessage_Registration, Convert.ToInt32(message.MessageType));
            Assert.Equal(5, message.Fields["REG_TYPE[2]"]);

            // B series: the E2010's CDMA side, an access network's customised call processing
            var e2010 = SSCoreNetworkTests.E2010(out dls);
            var docp = (DOCallProcessing)new DLSUtilities(dls).GetSys_C2K_eAN_LAYER3_API_Object(1, DLSUtilities.C2KANLAYER3APIObjectEnum.CUSTOMIZE_CALL_PROCESSING);
            docp.Mode = DOCallProcessing.CallProcessingModeEnum.Customized_Mode;
            docp.CallProcessingEvent = DOCallProcessing.DOCallProcessingEventEnum.DOCallProcessingEvent_OnATAcquired;
            docp.CustomResponse = DOCallProcessing.CustomResponseEnum.CustomResponse_SkipNegotiationPhase;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, docp.Commit());
            // OnATAcquired and SkipNegotiationPhase are recorded as 1 and 2 on access network 1 of
            // the E2010's CDMA side.
            Assert.Equal(new[] { "CustomizeCallProcessing(1,2)" }, e2010.CDMA.eAN[1].Calls.ToArray());
        }

        [Fact]
        public void GPSAssistanceData_TheReferenceLocationReachesTheSimulatorOnce()
        {
            var dls = new DLSMain();
            var sim = new GPSSimulator();
            // The GNSS instrument wraps sim and is fitted under the GNSS6700 SIMGEN key, where the
            // location steps find it.
            new Bench(dls).Add(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN, new GNSSInstrument(dls) { InstrumentInstance = sim });
            var assistance = dls.SS.Location.GNSS.ConfigureGPSAssistanceData;
            assistance.RefLatitude = 51.5;
            assistance.RefLongitude = -0.1;
            assistance.AdvanceAcquisitionAssistance = true;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, assistance.Commit());
            // This second Commit has nothing changed, so the simulator still holds a single
            // InitAssistanceData call.
            assistance.Commit();

            // The call carries the latitude and longitude as set; the two trailing values come
            // from settings this test leaves alone.
            Assert.Equal(new[] { "InitAssistanceData(51.5,-0.1,0,5)" }, sim.Calls);
            // Advance acquisition assistance reaches the simulator as a property of its own, not
            // as an argument of the call.
            Assert.True(sim.AdvanceAcquisitionAssistance);
        }

        /// <summary>A B-series platform with its SR5500 fitted and connected.</summary>
        static SR5500ChannelEmulator ConnectedSR5500(DLSMain dls, out C8100_BSeries platform)
        {
            platform = new C8100_BSeries(dls);
            dls.SelectedPlatform = platform;
            dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES;
            // SR5500 unit 1 is marked as fitted, and the emulator is then read from the platform's
            // instrument table under the SR5500 key.
            platform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.SR5500_1] = true;
            var sr5500 = (SR5500ChannelEmulator)platform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
            // Callers get the emulator already connected, ready to hand out its suite object.
            sr5500.Connect();
            return sr5500;
        }

        [Fact]
        public void ChannelEmulation_TheTestManagerStopsTheSR5500ThePlatformMappedToChannels2And3()
        {
            var dls = new DLSMain();
            C8100_BSeries platform;
            var sr5500 = ConnectedSR5500(dls, out platform);
            ((CDataClient)dls.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT]).Connect(); // as the platform's Connect does
            var suite = (SR5500Suite)sr5500.GetSuiteObject();
            // The suite is set playing first, so the STOPPED request has a running emulation to
            // stop.
            suite.SuiteEmulation.SuitePlay();
            platform.EnsureIdle();

            var play = (PlayState)new DLSUtilities(dls).GetSys_ChannelEmulator_API_Object(DLSUtilities.ChannelEmulatorAPIObjectEnum.ENABLE_PLAY_STATE);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, play.Invoke(PlayState.PlayStateEnum.STOPPED));

            // The stop reaches the same suite object the platform holds, which is read back
            // through its SuiteEmulationState.
            Assert.Equal(SuiteEmulationStateType.Stopped, suite.SuiteEmulation.SuiteEmulationState);
        }

        [Fact]
        public void ChannelEmulation_ADEECompileThatFailsEndsThePlaybackInAnError()
        {
            var dls = new DLSMain();
            C8100_BSeries platform;
            var sr5500 = ConnectedSR5500(dls, out platform);
            var suite = (SR5500Suite)sr5500.GetSuiteObject();
            // Unit 0's DEE reports a compile that stops at 40 percent with Failed status; this is
            // what the PLAYING request meets when it compiles the channel's DEE file.
            suite.get_Unit(0).DEE.CompileProgress = new DriverFunction.DEECompileProgressEventArgs { PercentComplete = 40, CompileStatus = DEECompileStatusType.Failed };
            var channel = dls.SS.ChannelEmulator.Channel[2];
            // Channel 2 is mapped to RF1 of SR3420 unit 1 and given a DEE file, so playing it
            // involves a compile.
            channel.SetInstrumentRFMapping = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF1;
            channel.ConfigureDEESettings.DEEFilePath = "fading.ssx";
            var play = (PlayState)new DLSUtilities(dls).GetSys_ChannelEmulator_API_Object(DLSUtilities.ChannelEmulatorAPIObjectEnum.ENABLE_PLAY_STATE);

            // Invoke runs on a pool thread and Record.Exception captures what it throws. The 5000
            // ms Wait fails the test if the failed compile leaves Invoke waiting instead of
            // throwing.
            var invoke = System.Threading.Tasks.Task.Run(() => Record.Exception(() => play.Invoke(PlayState.PlayStateEnum.PLAYING)));
            Assert.True(invoke.Wait(5000));
            Assert.Contains("DEE file compile failed", invoke.Result.Message);
            // After the failed compile, the suite must not have been started.
            Assert.NotEqual(SuiteEmulationStateType.Playing, suite.SuiteEmulation.SuiteEmulationState);
        }

        // A custom profile of three paths sets those paths on the SR5500 channel and turns the rest off.
        [Fact]
        public void ChannelEmulation_ACustomFadingProfileOfThreePathsTurnsTheSR5500ChannelsOtherPathsOff()
        {
            var dls = new DLSMain();
            C8100_BSeries platform;
            var sr5500 = ConnectedSR5500(dls, out platform);
            // The fader is channel 0 of unit 0 in the SR5500 suite, and the checks below read it
            // path by path.
            ChannelObj fader = ((SR5500Suite)sr5500.GetSuiteObject()).get_Unit(0).get_Channel(0);
            // Path 5 is switched on beforehand, so the test can see the commit turning off a path
            // outside the three given.
            fader.get_Path(5).IsEnabled = true;
            var channel = dls.SS.ChannelEmulator.Channel[2];
            channel.FadingProfile = CEChannel.FadingProfileEnum.CUSTOM;
            // The array entries map to fader paths by their index, so the Rician entry is checked
            // as path 2.
            channel.FadingPaths = new[]
            {
                new CEChannel.FadingPath { Enabled = true, ModulationType = CEChannel.FadingModulationEnum.RAYLEIGH, Delay = 0, Loss = 0 },
                new CEChannel.FadingPath { Enabled = true, ModulationType = CEChannel.FadingModulationEnum.RAYLEIGH, Delay = 1, Loss = 3 },
                new CEChannel.FadingPath { Enabled = true, ModulationType = CEChannel.FadingModulationEnum.RICIAN, RicianK = 6, Delay = 2.5, Loss = 6 },
            };

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, channel.Commit());

            Assert.True(fader.get_Path(2).IsEnabled);
            Assert.Equal(ModulationType.Rician, fader.get_Path(2).ModType);
            // Delay 2.5 on the step arrives as 2.5e-6 on the path, a scale of 1e-6, compared to 12
            // decimal places.
            Assert.Equal(2.5e-6, fader.get_Path(2).Delay, 12);
            Assert.Equal(6, fader.get_Path(2).RelPathLoss);
            Assert.False(fader.get_Path(5).IsEnabled);
        }

        [Fact]
        public void UEUtilities_ATCommandsReachTheUEThroughTheATInterfaceSetUp()
        {
            // The test reads back the port the service listens on through ue.Port instead of
            // fixing one.
            var ue = new ATSerialService.ATSerialService(0);
            try
            {
                var dls = new DLSMain();
                var utils = dls.UEUtils;
                // The AT interface is pointed at the loopback address and that port, and Commit
                // sets it up before any command is sent.
                utils.CustomizeATInterface.ClientIPAddress = "127.0.0.1";
                utils.CustomizeATInterface.Port = ue.Port;
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, utils.CustomizeATInterface.Commit());

                utils.ExecuteATCommand.ATCommand = "AT+CFUN=1";
                utils.ExecuteATCommand.SyncTimeOut = 5;
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, utils.ExecuteATCommand.Invoke());
                utils.ExecuteATCommand.ATCommand = "AT+CFUN?";
                // The query's reply, read through OKResponse and ResponseMessage, shows that the
                // earlier AT+CFUN=1 took effect.
                utils.ExecuteATCommand.Invoke();

                Assert.True(utils.ExecuteATCommand.OKResponse);
                Assert.Contains("+CFUN: 1", utils.ExecuteATCommand.ResponseMessage);
            }
            finally { ue.Stop(); }
        }

        [Fact]
        public void UEUtilities_ASemicolonInsideTheATCommandDoesNotDisconnect()
        {
            // ATStringConverter turns the string into an array of commands. Text inside {{ }}
            // becomes one command whose trailing semicolon stays in ATString without setting
            // bDisconnect.
            var cmds = new DLSMain().UEUtils.ExecuteATCommand.ATStringConverter("{{ATD5551234;}}");
            Assert.Equal("ATD5551234;", cmds[0].ATString);
            Assert.False(cmds[0].bDisconnect);
        }

        [Fact]
        public void UEUtilities_AnFTPDownloadOfTheChosenSizeStartsOnTheDataClient()
        {
            var dls = new DLSMain();
            var ftp = dls.UEUtils.StartFTPTransfer;
            ftp.Direction = DevelopmentLibraryServices.UEUtils.StartFTPTransfer.DirectionType.Download;
            // A download of the e100KB size is asked for.
            ftp.FileSize = DevelopmentLibraryServices.UEUtils.StartFTPTransfer.FileSizeType.e100KB;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, ftp.Invoke());

            // No instrument is fitted by this test; the data client is read from DLSMain's own
            // instrument handle.
            var client = (DataClientFrontPan.DataClient)dls.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT].InstrumentInstance;
            // The 100 KB size picks the file Rand100.bin for the download.
            Assert.Equal("Rand100.bin", client.DownloadFilePathname);
            Assert.Contains("DownloadTransfer()", client.Calls);
        }
    }
}
