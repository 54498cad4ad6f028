using System;
using AirAccessHSLib;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.SS.UMTS.WCDMA;
using eAirAccess.API;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// The WCDMA-level call, handover and statistics steps as DLSMain.SS.UMTS.WCDMA hands them
    /// out, against the SR3420 (Q series) or the E2010 of a B-series platform.
    /// </summary>
    public class SSUmtsWcdmaTests
    {
        /// <summary>
        /// A DLS whose UMTS emulator is the SR3420 (Q series) or the E2010 of a B-series platform,
        /// present on the platform and wrapped for the UTRAN steps.
        /// </summary>
        static DLSMain Connect(bool bSeries, out IAirAccessHSAPI sr3420, out eAirAccessAPI e2010)
        {
            var dls = new DLSMain();
            sr3420 = null;
            e2010 = null;
            if (bSeries)
            {
                var platform = new C8100_BSeries(dls);
                dls.SelectedPlatform = platform;
                dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES;
                platform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.E2010S_NE] = true;
                var e2010Inst = (CeAirAccess)platform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                e2010 = e2010Inst.m_eAAObj = new eAirAccessAPI();
                GC.SuppressFinalize(e2010Inst); // its finalizer pumps messages for 15 s
                dls.m_AAHSWrapper = new AAHSWrapper(e2010) { m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.EAIRACCESS };
            }
            else
            {
                dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES;
                var aahs = new AirAccessHSAPIClass();
                sr3420 = aahs;
                dls.m_AAHSWrapper = new AAHSWrapper(aahs) { m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.AAHS };
            }
            return dls;
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CallRelease_TheVoiceCallIsReleasedOnTheEmulatorOfThePlatform(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.Initiate3GVoiceCallRelease.Invoke());

            Assert.Equal(new[] { "ReleaseCall(AAHS_CALL_TYPE_MT)" }, bSeries ? (System.Collections.Generic.List<string>)e2010.UTRAN.CallLog : sr3420.UMTSCalls);
        }

        [Fact]
        public void CallRelease_TheDataCallIsReleasedOnlyOnTheBSeries()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(true, out sr3420, out e2010);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.Initiate3GDataCallRelease.Invoke());
            Assert.Equal(new[] { "ReleaseCall(AAHS_CALL_TYPE_NONE)" }, e2010.UTRAN.CallLog);

            dls = Connect(false, out sr3420, out e2010);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.Initiate3GDataCallRelease.Invoke());
            Assert.Empty(sr3420.UMTSCalls);
        }

        [Fact]
        public void TestModeCall_AConnectedFRCCallIsReleasedAsFRC()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            var release = dls.SS.UMTS.WCDMA.InitiateTestModeCallRelease;

            // no call: nothing to release
            Assert.Equal(DLSResultEnum.DLS_ERROR, release.Invoke());

            sr3420.CallState = AAHS_CALL_STATE_ENUM.AAHS_CALL_STATE_CONNECTED;
            dls.SS.UMTS.WCDMA.RadioBearerTestMode.RBMode = RadioBearerTestMode.RBModeEnum.TEST_MODE_FRC;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, release.Invoke());

            Assert.Equal(new[] { "ReleaseCall(AAHS_CALL_TYPE_FRC)" }, sr3420.UMTSCalls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MultiCallState_AConnectedVoiceAndDataCallIsBothActive(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);
            if (bSeries)
            {
                e2010.UTRAN.CallState = AAHS_CALL_STATE_ENUM.AAHS_CALL_STATE_CONNECTED;
                e2010.UTRAN.CallType = (AAHS_CALL_TYPES_ENUM)CallState.WCDMA_CALL_TYPE_ENUM.VOICE_AND_DATA_CALLS_ACTIVE;
            }
            else
            {
                sr3420.CallState = AAHS_CALL_STATE_ENUM.AAHS_CALL_STATE_CONNECTED;
                sr3420.CallType = (AAHS_CALL_TYPES_ENUM)CallState.WCDMA_CALL_TYPE_ENUM.VOICE_AND_DATA_CALLS_ACTIVE;
            }
            var state = dls.SS.UMTS.WCDMA.GetMultiCallState;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, state.Query());

            Assert.True(state.VoiceCallActive);
            Assert.True(state.DataCallActive);
            Assert.False(state.DataCallInactive);
        }

        [Fact]
        public void MACeStatistics_TheRateIsReadOnlyWhileLoggingToTheFileGiven()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            var stats = dls.SS.UMTS.WCDMA.MACeStatistics;
            sr3420.Stats.MACeAverageDataRate = 5.76;

            Assert.Throws<DLSError>(() => stats.Query());

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, stats.StartLogging("mace.log"));
            Assert.True(sr3420.Stats.MACeCollecting);
            Assert.Contains("SetStatsLoggingFileName(AAHS_CELL_LOGGING_TYPE,mace.log)", sr3420.Stats.Calls);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, stats.Query());
            Assert.Equal(5.76, stats.PhysicalThroughput);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, stats.StopLogging());
            Assert.False(sr3420.Stats.MACeCollecting);
            Assert.Throws<DLSWarning>(() => stats.StopLogging());
        }

        [Fact]
        public void Handover3GToLTE_TheTargetReachesTheE2010()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(true, out sr3420, out e2010);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.Initiate3GToLTEHandover.Invoke(Initiate3GToLTEHandover.HandoverTargetIdEnum.Target_UTRAN_NodeB2_Cell1));

            Assert.Equal(new[] { "InitiateIRATHandover(eAA_HANDOVER_TYPE_3G_TO_LTE,5)" }, e2010.Calls);
        }

        [Fact]
        public void QoSIndicationIE_IsFoundOnlyInAnAAHSTestEventThatCarriesIt()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(true, out sr3420, out e2010);
            var query = dls.SS.UMTS.WCDMA.QueryQoSIndicationIE;
            // the step takes queue position 0 for "none found yet"; the stand-in counts from 0
            e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_EPSAttach, "t0", "attach", true);
            e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_AAHSTestEvent, "t1", "PDP context", false);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, query.Query());
            Assert.Equal("PDP context", query.Description);
            Assert.True(query.Error);

            e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_AAHSTestEvent, "t2", "IMS APN (Signal Indication = 1)", true);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, query.Query());
            Assert.False(query.Error);
            Assert.Equal("t2", query.TimeStampAsString);
        }
    }
}
