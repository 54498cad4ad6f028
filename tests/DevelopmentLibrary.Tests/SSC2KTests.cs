using System;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.SS.C2K;
using Miroria.AirAccessLib30;
using eAirAccess.API;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// The C2K steps as a test case drives them (DLSMain.SS.C2K) on both platform paths: the SR3452
    /// stand-in on the Q series, the E2010 stand-in on the B series.
    /// </summary>
    public class SSC2KTests
    {
        /// <summary>
        /// Constructing a Bench is enough to install it, because its constructor makes it the
        /// selected platform of the DLSMain it is given. Add writes an instrument into the
        /// inherited m_Instruments table under its key, and that table is where the steps look for
        /// their emulator.
        /// </summary>
        class Bench : CTestPlatform
        {
            public Bench(DLSMain dls) : base(dls) { dls.SelectedPlatform = this; }
            public void Add(DLSMain.SupportedInstruments key, IInstrument inst) { m_Instruments[key] = inst; }
        }

        /// <summary>A Q-series bench with the SR3452 present.</summary>
        internal static AirAccessAPI SR3452(out DLSMain dls)
        {
            dls = new DLSMain();
            dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES;
            var c2k = new CAirAccessC2K(dls);
            new Bench(dls).Add(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR, c2k);
            return (AirAccessAPI)c2k.InstrumentInstance;
        }

        static eAirAccessAPI E2010(out DLSMain dls)
        {
            // Both files share one B-series setup, so the E2010 here is built and initialized
            // exactly as in the core network tests.
            return SSCoreNetworkTests.E2010(out dls);
        }

        [Fact]
        public void Radio_BTSIdentityAndCellStateReachTheEmulatorOfThePlatform()
        {
            DLSMain dls;
            AirAccessAPI aa = SR3452(out dls);
            // Step index BSC[0].BTS[1] shows up one higher at each level on the SR3452, as
            // BSC[1].BTS[2]. The SID 4139 and NID 7 committed below are read back there.
            var bts = dls.SS.C2K.BSC[0].BTS[1];
            bts.LAYER3.ConfigureIdentity.Commit(4139, 7);
            bts.PHY.ConfigureCell.Commit(false);
            Assert.Equal(4139, aa.BSC[1].BTS[2].SID);
            Assert.Equal(7, aa.BSC[1].BTS[2].NID);
            Assert.False(aa.BSC[1].BTS[2].Enabled);

            eAirAccessAPI eAA = E2010(out dls);
            // The second DLSMain replaces the first, and on the E2010 the same cell setting lands
            // under CDMA with the same one-higher indexes.
            dls.SS.C2K.BSC[0].BTS[0].PHY.ConfigureCell.Commit(false);
            Assert.False(eAA.CDMA.BSC[1].BTS[1].Enabled);
        }

        [Fact]
        public void Radio_BaseStationParametersConfigureTheBSCRF()
        {
            DLSMain dls;
            AirAccessAPI aa = SR3452(out dls);
            // The arguments are, in order, the maximum RF power, the CDMA channel and the band
            // class. They arrive as MaxRFPower -60.0 and CDMAChannel 384 on the first BSC.
            dls.SS.C2K.BSC[0].PHY.ConfigureBaseStationParameters.Commit(-60, 384, C2K.CDMABandClassEnum.AABandClass1_USPCS);
            Assert.Equal(384, aa.BSC[1].CDMAChannel);
            Assert.Equal(-60.0, aa.BSC[1].MaxRFPower);
        }

        [Fact]
        public void CallProcessing_MessageInsertionAndCustomisationReachTheBSC()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            // With its default settings, one MessageInsertion invoke adds exactly one entry to the
            // BSC's InsertedMessages.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.C2K.BSC[0].LAYER3.MessageInsertion.Invoke());
            Assert.Single(eAA.CDMA.BSC[1].InsertedMessages);
        }

        [Fact]
        public void EVDO_SectorOverheadAndANSettingsOnBothPlatforms()
        {
            DLSMain dls;
            AirAccessAPI aa = SR3452(out dls);
            dls.SS.C2K.eAN[0].DOSector[0].LAYER3.ConfigureSectorParameters.Commit(96);
            // The value 96 committed for the sector is read back as the SubnetMask field of that
            // overhead message on AN[1].DOSector[1].
            Assert.Equal(96, aa.AN[1].DOSector[1].GetOverheadMessage(AADOOverheadMsgEnum.AADOOM_OVHD_LPSCPM).Fields["SubnetMask"]);
            var layer3 = dls.SS.C2K.eAN[0].LAYER3;
            // Each AN setting is set through its Enabled and Value members and is sent only by its
            // own Commit call.
            layer3.DormancyTimer.Enabled = true;
            layer3.DormancyTimer.Value = 5000;
            layer3.DormancyTimer.Commit();
            layer3.eHRPDEmulation.Enabled = true;
            layer3.eHRPDEmulation.Commit();
            Assert.True(aa.AN[1].DormancyTimerEnabled);
            Assert.Equal(5000, aa.AN[1].DormancyTimer);
            Assert.True(aa.AN[1].eHRPDCapable);

            eAirAccessAPI eAA = E2010(out dls);
            // The sector ID is passed as the same string, "0x00A1", in which it is set.
            dls.SS.C2K.eAN[0].DOSector[0].PHY.SectorIdentity.SectorID = "0x00A1";
            dls.SS.C2K.eAN[0].DOSector[0].PHY.SectorIdentity.Commit();
            Assert.Equal("0x00A1", eAA.CDMA.eAN[1].DOSector[1].SectorID);
        }

        [Fact]
        public void CallControl_CallsAndRegistrationGoToTheEmulatorOfThePlatform()
        {
            DLSMain dls;
            AirAccessAPI aa = SR3452(out dls);
            dls.SS.C2K.InitiateCall.Invoke();
            dls.SS.C2K.ForceRegistration.Invoke();
            Assert.Equal(new[] { "InitiateCall()", "ForceRegistration()" }, aa.Calls.ToArray());

            eAirAccessAPI eAA = E2010(out dls);
            dls.SS.C2K.InitiateCall.Invoke();
            dls.SS.C2K.EndCall.Invoke();
            Assert.Equal(new[] { "InitiateCall()", "EndCall()" }, eAA.CDMA.Calls.ToArray());
        }

        [Fact]
        public void StateQueries_CallSetupInProgressAndBSCCallStateReadTheEmulator()
        {
            DLSMain dls;
            AirAccessAPI aa = SR3452(out dls);
            // Until the emulator reports a call setup in progress, the query returns DLS_ERROR and
            // sets Error. Once the flag is true, it returns DLS_SUCCESS.
            Assert.Equal(DLSResultEnum.DLS_ERROR, dls.SS.C2K.IsCallSetupInProgress.Query());
            Assert.True(dls.SS.C2K.IsCallSetupInProgress.Error);
            aa.CallSetupInProgress = true;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.C2K.IsCallSetupInProgress.Query());

            eAirAccessAPI eAA = E2010(out dls);
            eAA.CDMA.BSC[1].CallState = AACallStateEnum.AACallState_Conversation;
            // Is1xRTTVoiceCallActive reads the BSC's call state. The Conversation state gives
            // DLS_SUCCESS with IsActive true.
            var voice = dls.SS.C2K.BSC[0].LAYER3.Is1xRTTVoiceCallActive;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, voice.Query());
            Assert.True(voice.IsActive);
        }

        [Fact]
        public void PacketCore_AAAAuthenticationSendsTheHexSecret()
        {
            DLSMain dls;
            AirAccessAPI aa = SR3452(out dls);
            var ha = dls.SS.C2K.ConfigureAAA_MN_HA_Authentication;
            ha.SPI = 300;
            ha.Password_ASCII = "abc";
            ha.Commit();
            Assert.Equal(300u, aa.HA.SPI);
            // The ASCII password is sent as hex of its bytes. For example, "abc" is 0x61, 0x62,
            // 0x63, which gives "616263". The SPI 300 arrives unchanged as an unsigned value.
            Assert.Equal("616263", aa.HA.SharedSecret);

            eAirAccessAPI eAA = E2010(out dls);
            // On the E2010 the AAA settings go to CoreNetwork.AAA, where the SPI is stored as a
            // long and the secret is hex-encoded in the same way.
            dls.SS.C2K.ConfigureAAA_MN_AAA_Authentication.Commit(5, true, "abc");
            Assert.Equal(5L, eAA.CoreNetwork.AAA.MNAAASPI);
            Assert.Equal("616263", eAA.CoreNetwork.AAA.MNAAASharedSecret);
        }

        [Fact]
        public void Rules_CommitSendsOnlyChangedFieldsAndNothingInValidationMode()
        {
            DLSMain dls;
            AirAccessAPI aa = SR3452(out dls);
            var identity = dls.SS.C2K.BSC[0].BTS[0].LAYER3.ConfigureIdentity;
            identity.Commit(1, 2);
            aa.BSC[1].BTS[1].SID = 0;
            // The emulator's SID was reset behind the step's back. A parameterless Commit with no
            // field changed since Commit(1, 2) sends nothing, so the SID stays 0.
            identity.Commit();
            Assert.Equal(0, aa.BSC[1].BTS[1].SID);

            dls.ControlMode = DLSMain.DLSControlModeEnum.VALIDATION_MODE;
            var cell = dls.SS.C2K.BSC[0].BTS[0].PHY.ConfigureCell;
            aa.BSC[1].BTS[1].Enabled = true;
            // In validation mode the commit still reports DLS_SUCCESS, but Enabled false never
            // reaches the emulator, which keeps true.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, cell.Commit(false));
            Assert.True(aa.BSC[1].BTS[1].Enabled);
        }

        [Fact]
        public void Rules_ACommitMadeBeforeTheE2010IsUpIsSentByTheNextCommit()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            var extended = dls.SS.C2K.BSC[0].BTS[0].LAYER3.ConfigureExtendedSystemParameters;
            var rf = dls.SS.C2K.BSC[0].PHY.ConfigureBaseStationParameters;
            var vsncp = dls.SS.C2K.ConfigureVSNCPResponseWithRepetition;
            extended.MCC = "310";
            rf.MaxRFPower = -60;
            rf.CDMAChannel = 384;
            // The helper from SSLteTests is given each step's Commit. The assertions below check
            // that the MCC, the RF channel and one HSGW call all reached the E2010 after it
            // returned.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, SSLteTests.CommitAfterAFailedOne(dls, extended.Commit));
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, SSLteTests.CommitAfterAFailedOne(dls, rf.Commit));
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, SSLteTests.CommitAfterAFailedOne(dls, vsncp.Commit));
            Assert.Equal(209, eAA.CDMA.BSC[1].BTS[1].GetOverheadMessage(AAOverheadMsgEnum.eAAOverheadMsg_ExtendedSystemParameters).Fields["MCC[1,1,1,1]"]);
            Assert.Equal(384, eAA.CDMA.BSC[1].CDMAChannel);
            Assert.Single(eAA.CoreNetwork.HSGW.Calls);
        }

        [Fact]
        public void StateQueries_AnHRPDRegistrationFoundEndsTheQuery()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            // Of two MOIP registration results, the first has passed set to true. That result is
            // enough for the HRPD query to succeed.
            eAA.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_MOIPRegistration, "2026-12-14 10:00:01", "", true);
            eAA.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_MOIPRegistration, "2026-12-14 10:00:02", "", false);
            var registration = dls.SS.C2K.IsCDMARegistrationCompleted;
            registration.CDMAType = C2K.CDMATypeEnum.HRPD;
            registration.TimeOut = 3;
            var watch = System.Diagnostics.Stopwatch.StartNew();
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, registration.Query());
            // The query ends as soon as it finds the registration, in less than its 3-second
            // TimeOut.
            Assert.True(watch.Elapsed.TotalSeconds < 3);
        }

        [Fact]
        public void Rules_AMissingEmulatorFailsTheStep()
        {
            var dls = new DLSMain();
            dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES;
            // The bench is installed but no C2K instrument is added, so both an invoke and a
            // commit throw instead of returning a result code.
            new Bench(dls);
            Assert.ThrowsAny<Exception>(() => dls.SS.C2K.InitiateCall.Invoke());
            Assert.ThrowsAny<Exception>(() => dls.SS.C2K.BSC[0].BTS[0].LAYER3.ConfigureIdentity.Commit(1, 2));
        }
    }
}
