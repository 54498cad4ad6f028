using System;
using System.Collections;
using System.Reflection;
using AirAccessHSLib;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using eAirAccess.API;
using Xunit;
using WCell = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell;

namespace DevelopmentLibrary.Tests
{
    /// <summary>The WCDMA cell's MAC steps as DLSMain.SS.UMTS.WCDMA.Cell[i].MAC hands them out.</summary>
    public class SSUmtsMacTests
    {
        /// <summary>A DLS whose UMTS emulator is the E2010's UTRAN (B series) or the SR3420 (Q series); returns NodeB nodeB.</summary>
        static DLSMain Connect(bool bSeries, int nodeB, out IAirAccessHSNodeBAPI node, out IAirAccessHSAPI sr3420)
        {
            var dls = new DLSMain();
            var platform = new CTestPlatform(dls);
            dls.SelectedPlatform = platform;
            // Only the Q series sets sr3420, so tests that use it connect with bSeries false.
            sr3420 = null;
            if (bSeries)
            {
                var e2010 = new eAirAccessAPI();
                var eAA = new CeAirAccess(CeAirAccess.TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA, dls) { m_eAAObj = e2010 };
                GC.SuppressFinalize(eAA); // its finalizer pumps messages for 15 s
                var instruments = (Hashtable)typeof(BasePlatform).GetField("m_Instruments", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(platform);
                instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR] = eAA;
                dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES;
                // The B series drives UMTS through the E2010 with the EAIRACCESS control
                // application. The Q series uses the SR3420 with AAHS.
                dls.m_AAHSWrapper = new AAHSWrapper(e2010) { m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.EAIRACCESS };
                node = e2010.UTRAN.RNC[1].NodeB[nodeB];
            }
            else
            {
                var aahs = new AirAccessHSAPIClass();
                sr3420 = aahs;
                dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES;
                dls.m_AAHSWrapper = new AAHSWrapper(aahs) { m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.AAHS };
                node = sr3420.CN.RNC[1].NodeB[nodeB];
            }
            return dls;
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MACeScheduler_UEParametersReachTheNodeBAsOnePackedStructure(bool bSeries)
        {
            IAirAccessHSNodeBAPI nodeB; IAirAccessHSAPI sr3420;
            var dls = Connect(bSeries, 2, out nodeB, out sr3420);
            var mace = dls.SS.UMTS.WCDMA.Cell[3].MAC.ConfigureMACeScheduler;
            mace.Commit();
            // The first commit sends the defaults. The calls are cleared so only the second commit
            // is compared.
            nodeB.Calls.Clear();

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, mace.Commit(2, 3, WCell.ConfigureMACeScheduler.PunctureLimitEnum.PUNCTURE_LIMIT_0P48,
                                                                 WCell.ConfigureMACeScheduler.PeriodicitySIEnum.SI_10_MS));

            // The four Commit arguments go out in one call, packed as four 32-bit little-endian
            // fields: 2, 3, then the two enum values.
            Assert.Equal(new[] { "SetMACeParams(1,02-00-00-00-03-00-00-00-02-00-00-00-02-00-00-00)" }, nodeB.Calls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MAChsScheduler_ParametersThenModeReachTheNodeB(bool bSeries)
        {
            IAirAccessHSNodeBAPI nodeB; IAirAccessHSAPI sr3420;
            var dls = Connect(bSeries, 1, out nodeB, out sr3420);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.Cell[1].MAC.MAChsScheduler.Commit(WCell.MAChsScheduler.MAChsSchedulerModeEnum.MACHS_SCHED_ALGO_RIGID));

            // Parameters are sent before the mode, and the rigid algorithm goes out as mode 1.
            Assert.Equal(new[] { "SetMAChsSchedulerParams(0,1,6)", "SetMAChsSchedulerMode(1)" }, nodeB.Calls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MACehs_EntityReachesTheNodeBOfTheCell(bool bSeries)
        {
            IAirAccessHSNodeBAPI nodeB; IAirAccessHSAPI sr3420;
            var dls = Connect(bSeries, 2, out nodeB, out sr3420);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.Cell[2].MAC.ConfigureMACehsBehavior.Commit(WCell.MACehsConfiguration.MACehsConfigEnum.MACEHS_CONFIG_MACEHS_64QAM));

            Assert.Equal(new[] { "SetMACehsConfiguration(3)" }, nodeB.Calls);
        }

        [Fact]
        public void MACehs_RefusedWhileAVoiceCallIsUp()
        {
            IAirAccessHSNodeBAPI nodeB; IAirAccessHSAPI sr3420;
            var dls = Connect(false, 1, out nodeB, out sr3420);
            sr3420.CallState = AAHS_CALL_STATE_ENUM.AAHS_CALL_STATE_CONNECTED;
            // A connected 12.2 kbps call is the voice call that blocks MAC-ehs changes.
            sr3420.CallType = AAHS_CALL_TYPES_ENUM.AAHS_CALL_TYPES_12_2KBPS;

            // The refusal is thrown as DLSError rather than returned, and no call reaches the
            // NodeB.
            Assert.Throws<DLSError>(() => dls.SS.UMTS.WCDMA.Cell[0].MAC.MACehsConfiguration.Commit());

            Assert.Empty(nodeB.Calls);
        }

        [Fact]
        public void FrameNumber_PastTheFrameCycleRollsOverIntoSystemTime()
        {
            IAirAccessHSNodeBAPI nodeB; IAirAccessHSAPI sr3420;
            var dls = Connect(false, 1, out nodeB, out sr3420);
            uint tick = 0, rollOver = 0;

            // WCDMA frames are 10 ms and the frame number wraps at 4096. So 4096 + 7 gives one
            // rollover and 7 × 10 = 70 ms.
            dls.SS.UMTS.WCDMA.Cell[0].ConvertFNToSysTime(0, 4096 + 7, 0, ref tick, ref rollOver);

            Assert.Equal(70u, tick);
            Assert.Equal(1u, rollOver);

            // GSM: 26 TDMA frames take 120 ms; the hyperframe holds 2715648 frames
            dls.SS.UMTS.GSM.Cell[0].ConvertFNToSysTime(0, 2715648 + 26, 0, ref tick, ref rollOver);

            // 2715648 + 26 is one hyperframe rollover plus 26 frames, which is 120 ms.
            Assert.Equal(120u, tick);
            Assert.Equal(1u, rollOver);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void HSPACodes_ChannelisationCodesReachTheCell(bool bSeries)
        {
            IAirAccessHSNodeBAPI nodeB; IAirAccessHSAPI sr3420;
            var dls = Connect(bSeries, 1, out nodeB, out sr3420);

            // The last two values are the codes for physical channels 15 and 16.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.Cell[1].PHY.ConfigureHSPAChannelizationCodes.Commit(5, 2, new uint[] { 4, 5 }, null, 101, 203));

            var calls = nodeB.Cell[2].Calls;
            Assert.Equal(11, calls.Count);
            Assert.Equal(new[] { "SetHSDSCHChannelParams(5,1)", "SetHSSCCHChannelParams(2,4,5,6,7)", "SetPhysicalChannelChannelizationCode(8,3)" }, calls.GetRange(0, 3));
            // The middle calls are not compared, only the first three and the last two.
            Assert.Equal(new[] { "SetPhysicalChannelChannelizationCode(15,101)", "SetPhysicalChannelChannelizationCode(16,203)" }, calls.GetRange(9, 2));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void BarredState_BarsTheCellInSIB3AndSIB4(bool bSeries)
        {
            IAirAccessHSNodeBAPI nodeB; IAirAccessHSAPI sr3420;
            var dls = Connect(bSeries, 2, out nodeB, out sr3420);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.Cell[2].RRC.BarredState.Commit(true));

            var calls = nodeB.Cell[1].Calls;
            // 18 calls: cellBarredChoice in SIB3 and SIB4 first, then 16 accessClassBarred
            // entries, the last being occurrence 16.
            Assert.Equal(18, calls.Count);
            Assert.Equal(new[] { "SetSIBIEContents(SIB3,cellBarredChoice,1,0)", "SetSIBIEContents(SIB4,cellBarredChoice,1,0)" }, calls.GetRange(0, 2));
            Assert.Equal("SetSIBIEContents(SIB3,accessClassBarred,16,0)", calls[17]);
            // the barred-cell bitmap (NodeB 2 cell 1 is bit 2) is the SR3420's own setting
            if (!bSeries)
                Assert.Equal(new[] { "SetInterferenceCellsStates(4)" }, sr3420.UMTSCalls);
        }

        [Fact]
        public void RRCRelease_RefusedWhenTheUEIsIdle()
        {
            IAirAccessHSNodeBAPI nodeB; IAirAccessHSAPI sr3420;
            var dls = Connect(false, 1, out nodeB, out sr3420);
            var rnc = (AirAccessHSRNCAPI)sr3420.CN.RNC[1];
            // Setting IDLE is itself recorded, so the single expected call shows the release sent
            // nothing to the RNC.
            rnc.SetRRCState(AAHS_RRC_STATE_ENUM.AAHS_RRC_STATE_IDLE);

            Assert.Equal(DLSResultEnum.DLS_ERROR, dls.SS.UMTS.WCDMA.Cell[0].RRC.InitiateRRCConnectionRelease.Invoke());

            Assert.Equal(new[] { "SetRRCState(4)" }, rnc.Calls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AttachIntegrity_RejectOfTheAttachReachesTheCell(bool bSeries)
        {
            IAirAccessHSNodeBAPI nodeB; IAirAccessHSAPI sr3420;
            var dls = Connect(bSeries, 1, out nodeB, out sr3420);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.Cell[1].NAS.ConfigureAttachRequestIntegrityProtection.Commit(
                WCell.NAS.GMMCustomizeRequestResponseEnum.RSP_REJECT, WCell.NAS.GMMCustomizeRejectCauseEnum.ILLEGAL_MS));

            // The reject response and cause reach NodeB 1 cell 2 as one adversarial-mode byte
            // string.
            Assert.Equal(new[] { "SetAdversarialModeParams(02-03-05-02-03)" }, nodeB.Cell[2].Calls);
        }
    }
}
