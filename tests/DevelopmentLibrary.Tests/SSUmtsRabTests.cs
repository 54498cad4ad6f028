using AirAccessHSLib;
using DevelopmentLibraryServices;
using eAirAccess.API;
using Xunit;
using WCell = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell;
using RRCQ = DevelopmentLibraryServices.SS.UMTS.WCDMA.RRCSignalingQueue;
using RBMode = DevelopmentLibraryServices.SS.UMTS.WCDMA.RadioBearerTestMode.RBModeEnum;

namespace DevelopmentLibrary.Tests
{
    /// <summary>The WCDMA cell's RRC bearer steps (RMC, SRB, CS RAB, peer message, data-rate reconfiguration), built as RRC builds them.</summary>
    public class SSUmtsRabTests
    {
        /// <summary>A DLS whose UMTS emulator is the SR3420 (Q series) or the E2010's UTRAN (B series); returns the RNC the steps reach.</summary>
        internal static DLSMain Connect(bool bSeries, out AirAccessHSRNCAPI rnc)
        {
            var dls = new DLSMain();
            if (bSeries)
            {
                var e2010 = new eAirAccessAPI();
                dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES;
                dls.m_AAHSWrapper = new AAHSWrapper(e2010) { m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.EAIRACCESS };
                // Bearer steps reach RNC 1 of the E2010's UTRAN.
                rnc = e2010.UTRAN.RNC[1];
            }
            else
            {
                var aahs = new AirAccessHSAPIClass();
                dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES;
                dls.m_AAHSWrapper = new AAHSWrapper(aahs) { m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.AAHS };
                // The core network is only reachable through the interface, and the RNC is cast to
                // the concrete class that records calls.
                rnc = (AirAccessHSRNCAPI)((IAirAccessHSAPI)aahs).CN.RNC[1];
            }
            return dls;
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TestModeRMC_RatesGoToRABEntry1(bool bSeries)
        {
            AirAccessHSRNCAPI rnc;
            var dls = Connect(bSeries, out rnc);
            // The RMC step only works in RMC mode; the next test shows the refusal.
            dls.SS.UMTS.WCDMA.RadioBearerTestMode.RBMode = RBMode.TEST_MODE_RMC;
            var rmc = new WCell.ConfigureTestModeRMCConfiguration(dls.SS.UMTS.WCDMA.Cell[0]);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, rmc.Commit(WCell.TestModeRMCConfiguration.UL_DATA_RATE_ENUM.UL_DATA_RATE_128K, WCell.TestModeRMCConfiguration.DL_DATA_RATE_ENUM.DL_DATA_RATE_384K));
            // Committing again with nothing changed must not add a call.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, rmc.Commit());

            // Both rates go out together as one call for RAB entry 1.
            Assert.Equal(new[] { "SetRABEntryParams(AAHS_RAB_ENTRY_1,AAHS_RAB_TYPE_MULTIPLE,AAHS_TRAFFIC_CLASS_BACKGROUND,AAHS_SSD_LOOPED_BACK,18,20)" }, rnc.Calls);
        }

        [Fact]
        public void TestModeRMC_RefusedOutsideRMCMode()
        {
            AirAccessHSRNCAPI rnc;
            var dls = Connect(false, out rnc);
            dls.SS.UMTS.WCDMA.RadioBearerTestMode.RBMode = RBMode.TEST_MODE_FRC;
            var rmc = new WCell.ConfigureTestModeRMCConfiguration(dls.SS.UMTS.WCDMA.Cell[0]);

            // Outside RMC mode even the property setter refuses, before any commit.
            Assert.Throws<DLSError>(() => rmc.ULDataRate = WCell.TestModeRMCConfiguration.UL_DATA_RATE_ENUM.UL_DATA_RATE_384K);
            Assert.Throws<DLSError>(() => rmc.Commit());
            Assert.Empty(rnc.Calls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SRBAndCSRAB_RatesReachTheRNCOnceEach(bool bSeries)
        {
            AirAccessHSRNCAPI rnc;
            var dls = Connect(bSeries, out rnc);
            var srb = new WCell.ConfigureSRBParameters(dls.SS.UMTS.WCDMA.Cell[0]);
            var cs = new WCell.ConfigureCSRABParameters(dls.SS.UMTS.WCDMA.Cell[0]);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, srb.Commit(WCell.SRBParameters.SRB_DATA_RATE_ENUM.SRB_DATA_RATE_13_6K));
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, cs.Commit(WCell.CSRABParameters.CS_DATA_RATE_ENUM.CS_DATA_RATE_64K));
            // Repeat commits send nothing, so each rate reaches the RNC once.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, srb.Commit());
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, cs.Commit());

            Assert.Equal(new[] { "SetSRBDataRate(2)", "SetCSRABDataRate(1)" }, rnc.Calls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PeerMessageAndDataRateReconfigurationReachTheRNC(bool bSeries)
        {
            AirAccessHSRNCAPI rnc;
            var dls = Connect(bSeries, out rnc);
            var peer = new WCell.InitiateSendPeerMessage(dls.SS.UMTS.WCDMA.Cell[0]);
            var reconfigure = new WCell.InitiateReconfigureDataRate(dls.SS.UMTS.WCDMA.Cell[0]);

            // Spaces and lowercase are accepted: "2A 0c01" is sent as the bytes 2A-0C-01.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, peer.Invoke(RRCQ.LogicalChannel.LOG_CHAN_DL_DCCH, "2A 0c01"));
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, reconfigure.Invoke(WCell.PSRABParameters.UL_DATA_RATE_ENUM.UL_DATA_RATE_HSUPA, WCell.PSRABParameters.DL_DATA_RATE_ENUM.DL_DATA_RATE_HSDPA));

            Assert.Equal(new[] { "SendPeerMessage(1,2A-0C-01)", "ReconfigureDataRate(22,21)" }, rnc.Calls);
        }

        [Fact]
        public void PeerMessage_MessageThatIsNotHexIsRefusedBeforeTheRNC()
        {
            AirAccessHSRNCAPI rnc;
            var dls = Connect(false, out rnc);
            var peer = new WCell.InitiateSendPeerMessage(dls.SS.UMTS.WCDMA.Cell[0]);

            // The text is checked before anything goes to the RNC.
            Assert.Throws<DLSError>(() => peer.Invoke(RRCQ.LogicalChannel.LOG_CHAN_DL_DCCH, "2X"));
            Assert.Empty(rnc.Calls);
        }
    }
}
