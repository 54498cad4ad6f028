using System;
using System.IO;
using System.Reflection;
using System.Text;
using AirAccessHSLib;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using Miroria.AirAccessLib30;
using Miroria.WirelessChEmulator;
using eAirAccess.API;
using Xunit;
using WCell = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell;
using GCell = DevelopmentLibraryServices.SS.UMTS.GSM.Cell;
using RFParameters = DevelopmentLibraryServices.SS.C2K.eAN.DOSector.RFParameters;
using CallProcessing = DevelopmentLibraryServices.SS.C2K.BSC.ConfigureCallProcessing;
using Fader = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// The configuration steps whose settings never reached the instrument (WCDMA and
    /// GSM cell RF channel, EV-DO sector RF parameters) or that reported failure after a good send
    /// (LTE connected-mode DRX, C2K call processing back to default), taken as the test manager
    /// reaches them: DLSUtilities' GetSys_* getters and DLSMain.SS, against the stand-ins.
    /// </summary>
    public class SSJobsTestsCommits
    {
        /// <summary>The SR5500 of a B-series platform, connected, with its fader channel 2 taking source.</summary>
        static SR5500Suite SR5500(DLSMain dls, Fader source)
        {
            var platform = (C8100_BSeries)dls.SelectedPlatform;
            platform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.SR5500_1] = true;
            var sr5500 = (SR5500ChannelEmulator)platform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
            sr5500.Connect();
            dls.SS.ChannelEmulator.Channel[2].SetInstrumentRFMapping = source;
            return (SR5500Suite)sr5500.GetSuiteObject();
        }

        /// <summary>The B-series platform's calibration table: every path 10 dB from 400 to 3000 MHz.</summary>
        static void Calibrate(DLSMain dls)
        {
            var xml = new StringBuilder("<Calibration>");
            for (int id = 0; id < 100; id++)
                xml.Append("<CalibrationStep><ID>" + id + "</ID><DataPoint><Frequency>400</Frequency><ActualPow>-30</ActualPow><PathLoss>-10</PathLoss></DataPoint>" +
                           "<DataPoint><Frequency>3000</Frequency><ActualPow>-30</ActualPow><PathLoss>-10</PathLoss></DataPoint></CalibrationStep>");
            string path = Path.GetTempFileName();
            File.WriteAllText(path, xml + "</Calibration>");
            var store = (CCalibration)typeof(C8100_BSeries).GetField("m_CalStore", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(dls.SelectedPlatform);
            store.LoadCalibrationFile(path);
            File.Delete(path);
        }

        // Region 2, UARFCN 9800 (UL 9400, 1960 MHz) on the B series' 3420 DBB.
        [Fact]
        public void WCDMARFChannel_TheNewUARFCNReachesTheDBBCellMapAndTheSR5500Carriers()
        {
            eAirAccessAPI e2010; IAirAccessHSAPI sr3420;
            DLSMain dls = SSUmtsNasTests.Connect(true, out e2010, out sr3420);
            // the SR5500 connects before the platform has the DBB: the stand-in's unit is no SR5500M
            SR5500Suite suite = SR5500(dls, Fader.SR3420_UNIT1_RF1);
            var platform = (C8100_BSeries)dls.SelectedPlatform;
            platform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.SR8078] = true;
            platform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.SR3420] = true;
            platform.NetworkConfiguration = BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN;
            Calibrate(dls);
            var rf = (WCell.RFChannel)new DLSUtilities(dls).GetSys_UMTS_WCDMA_Cell_PHY_API_Object(1, DLSUtilities.UMTSWCDMACELLPHYAPIObjectEnum.RF_CHANNEL);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, rf.Commit(WCell.RFChannel.UMTS_REGION_ENUM.UMTS_REGION_2, WCell.RFChannel.UMTS_RF_CHANNEL_ENUM.AAHS_RF_CHANNEL_1, 9800));

            // one NodeB: RF channels 2 (Tx) and 0 (Rx) carry the cell's region and UARFCNs
            object[] map = e2010.Instruments.SR3420.RFChannelCellMap;
            Assert.Equal((byte)2, map[1]);
            foreach (byte[] entry in (object[])map[2])
            {
                Assert.Equal(2, BitConverter.ToInt32(entry, 4));
                Assert.Equal(9800, BitConverter.ToInt32(entry, 8));
                Assert.Equal(9400, BitConverter.ToInt32(entry, 12));
            }
            Assert.Equal(1960e6, suite.get_Unit(0).get_Channel(0).CarrierFrequency);
            Assert.Equal(1960e6, suite.get_Unit(0).get_Channel(1).CarrierFrequency);

            // sent once: a second commit sends nothing again
            e2010.Instruments.SR3420.RFChannelCellMap = null;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, rf.Commit());
            Assert.Null(e2010.Instruments.SR3420.RFChannelCellMap);

            // Q series: no DBB (and no UARFCN call named for the SR3420); the cell gets its level and path loss
            dls = SSUmtsNasTests.Connect(false, out e2010, out sr3420);
            rf = (WCell.RFChannel)new DLSUtilities(dls).GetSys_UMTS_WCDMA_Cell_PHY_API_Object(1, DLSUtilities.UMTSWCDMACELLPHYAPIObjectEnum.RF_CHANNEL);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, rf.Commit(WCell.RFChannel.UMTS_REGION_ENUM.UMTS_REGION_2, WCell.RFChannel.UMTS_RF_CHANNEL_ENUM.AAHS_RF_CHANNEL_1, 9800));
            Assert.Equal(new[] { "SetPowerLevelParams(-60,0)" }, sr3420.CN.RNC[1].NodeB[1].Cell[1].Calls);
        }

        // Band 1800, ARFCN 600 (1822.8 MHz) on GERAN RF2, the one-GERAN layout's output.
        [Fact]
        public void GSMRFChannel_TheNewARFCNSetsTheBTSPathLossAndTheCarrierOfItsSR5500Channel()
        {
            eAirAccessAPI e2010; IAirAccessHSAPI sr3420;
            DLSMain dls = SSUmtsNasTests.Connect(true, out e2010, out sr3420);
            ((C8100_BSeries)dls.SelectedPlatform).IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.SR3420] = true;
            ((C8100_BSeries)dls.SelectedPlatform).NetworkConfiguration = BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN;
            dls.SS.UMTS.GSM.CellCount = 1;
            SR5500Suite suite = SR5500(dls, Fader.NONE);
            dls.SS.ChannelEmulator.Channel[3].SetInstrumentRFMapping = Fader.SR3420_UNIT1_RF2;
            Calibrate(dls);
            var rf = (GCell.Common)new DLSUtilities(dls).GetSys_UMTS_GSM_Cell_PHY_API_Object(1, DLSUtilities.UMTSGSMCELLPHYAPIObjectEnum.COMMON);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, rf.Commit(GCell.PHY.UMTS_GSM_FREQUENCY_BAND_ENUM.GERAN_FREQUENCY_BAND_1800, GCell.PHY.UMTS_GSM_RF_CHANNEL_ENUM.GERAN_RF_CHANNEL_1, 600, 600));

            Assert.Equal(new[] { "SetPowerLevelParams(-50,10,10)" }, e2010.GERAN.BSC.BTS[1].Calls);
            Assert.Equal(1822.8e6, suite.get_Unit(0).get_Channel(1).CarrierFrequency, 0);
            Assert.Equal(0, suite.get_Unit(0).get_Channel(0).CarrierFrequency);

            // The extended 900 band's lowest ARFCN, 955, is 876.2 MHz uplink, so 921.2 MHz downlink.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, rf.Commit(GCell.PHY.UMTS_GSM_FREQUENCY_BAND_ENUM.GERAN_FREQUENCY_BAND_900_EXTENDED, GCell.PHY.UMTS_GSM_RF_CHANNEL_ENUM.GERAN_RF_CHANNEL_1, 955, 955));
            Assert.Equal(921.2e6, suite.get_Unit(0).get_Channel(1).CarrierFrequency, 0);
        }

        // The sector's band class, channel and power reach the emulator of the platform.
        [Fact]
        public void EVDOSectorRF_BandClassAndChannelReachTheSR3452Sector()
        {
            DLSMain dls;
            AirAccessAPI aa = SSC2KTests.SR3452(out dls);
            var rf = (RFParameters)new DLSUtilities(dls).GetSys_C2K_SECTOR_PHY_API_Object(1, 1, DLSUtilities.C2KSECTORPHYAPIObjectEnum.RF_PARAMETERS);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, rf.Commit(DevelopmentLibraryServices.SS.C2K.C2K.CDMABandClassEnum.AABandClass1_USPCS, 600, -70));

            IAADOSector sector = aa.AN[1].DOSector[1];
            Assert.Equal(AABandClassEnum.AABandClass_1, sector.BandClass);
            Assert.Equal(600, sector.CDMAChannel);
            Assert.Equal(-70.0, sector.SectorPower);
        }

        // On the B series: the E2010 through its wrapper, whatever the SR3452 handle is there
        // (the E2010's CDMA node).
        [Fact]
        public void EVDOSectorRF_OnTheBSeriesTheE2010SectorAndTheSR5500PairedWithItFollow()
        {
            DLSMain dls;
            eAirAccessAPI e2010 = SSCoreNetworkTests.E2010(out dls);
            SR5500Suite suite = SR5500(dls, Fader.SR3452_UNIT2_RF1);
            var rf = (RFParameters)new DLSUtilities(dls).GetSys_C2K_SECTOR_PHY_API_Object(1, 1, DLSUtilities.C2KSECTORPHYAPIObjectEnum.RF_PARAMETERS);

            // band class 1, channel 600: 1930 + 0.05 * 600 = 1960 MHz
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, rf.Commit(DevelopmentLibraryServices.SS.C2K.C2K.CDMABandClassEnum.AABandClass1_USPCS, 600, -70));

            IAADOSector sector = e2010.CDMA.eAN[1].DOSector[1];
            Assert.Equal(AABandClassEnum.AABandClass_1, sector.BandClass);
            Assert.Equal(600, sector.CDMAChannel);
            Assert.Equal(-70.0, sector.SectorPower); // the TCU-less platform has no CDMA path loss
            Assert.Equal(1960e6, suite.get_Unit(0).get_Channel(0).CarrierFrequency);
        }

        // The E2010 path reports success when DRX is only switched off or on.
        [Fact]
        public void ConnectedModeDRX_SwitchingDRXOffOrOnAloneReportsSuccess()
        {
            DLSMain dls;
            eAirAccessAPI e2010 = SSCoreNetworkTests.E2010(out dls);
            var drx = dls.SS.LTE.eNodeB[0].MAC.ConfigureConnectedModeDRXParameters;
            drx.DRXEnable = true;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, drx.Commit());
            Assert.Single(e2010.LTE.eNodeB[0].Calls, c => c.StartsWith("SetDRXTimers("));

            drx.DRXEnable = false;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, drx.Commit());
            Assert.False(e2010.LTE.eNodeB[0].DRXEnabled);

            // on again with no timer change: DRXEnabled alone
            drx.DRXEnable = true;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, drx.Commit());
            Assert.True(e2010.LTE.eNodeB[0].DRXEnabled);
            Assert.Single(e2010.LTE.eNodeB[0].Calls, c => c.StartsWith("SetDRXTimers("));
        }

        [Fact]
        public void ConnectedModeDRX_TimersWhoseSendFailedAreSentByTheNextCommit()
        {
            DLSMain dls;
            eAirAccessAPI e2010 = SSCoreNetworkTests.E2010(out dls);
            var drx = dls.SS.LTE.eNodeB[0].MAC.ConfigureConnectedModeDRXParameters;
            drx.DRXEnable = true;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, SSLteTests.CommitAfterAFailedOne(dls, drx.Commit));
            Assert.Single(e2010.LTE.eNodeB[0].Calls, c => c.StartsWith("SetDRXTimers("));
        }

        // On a bench with the protocol tester, switching DRX off, or Short DRX on alone, reaches the tester.
        [Fact]
        public void ConnectedModeDRX_SwitchingDRXOffReachesTheProtocolTester()
        {
            SSJobsTestsLteCore.ProtocolTester(cmd => "0,OK", received =>
            {
                DLSMain dls;
                SSCoreNetworkTests.E2010(out dls);
                SSJobsTestsLteCore.AddProtocolTester(dls);
                var drx = dls.SS.LTE.eNodeB[0].MAC.ConfigureConnectedModeDRXParameters;
                drx.DRXEnable = true;
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, drx.Commit());
                drx.DRXEnable = false;
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, drx.Commit());
                Assert.StartsWith("cell1:SetDRX:LongCycleDRXEnable 0;", received[received.Count - 1]);

                // DRX switched on through the E2010, then the tester back: Short DRX switched on
                // alone reaches the tester
                var platform = (C8100_BSeries)dls.SelectedPlatform;
                platform.IsProtocolTesterAvailable = false;
                drx.DRXEnable = true;
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, drx.Commit());
                platform.IsProtocolTesterAvailable = true;
                drx.ShortDRXEnable = true;
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, drx.Commit());
                Assert.Contains(";ShortCycleDRXEnable 1;", received[received.Count - 1]);
            });
        }

        [Fact]
        public void ConnectedModeDRX_ALongCycleOffsetPastNineOrAShortCycleTimerPastSixteenIsRefused()
        {
            DLSMain dls;
            SSCoreNetworkTests.E2010(out dls);
            var drx = dls.SS.LTE.eNodeB[0].MAC.ConfigureConnectedModeDRXParameters;
            Assert.ThrowsAny<Exception>(() => drx.LongCycleOffset = 20);
            Assert.ThrowsAny<Exception>(() => drx.ShortCycleTimer = 17);
            Assert.Equal(1, drx.ShortCycleTimer);
        }

        // On a bench with the protocol tester, the refused RACH preamble report reaches the caller as a DLSException,
        // and the next Commit refuses it again instead of reporting it sent.
        [Fact]
        public void RachPreambleReport_OnTheProtocolTesterIsRefusedWithADLSException()
        {
            DLSMain dls;
            SSCoreNetworkTests.E2010(out dls);
            ((C8100_BSeries)dls.SelectedPlatform).IsProtocolTesterAvailable = true;
            var step = dls.SS.LTE.eNodeB[0].RRC.ConfigureRachPreambleReport;
            Assert.Throws<DLSException>(() => step.Commit(false));
            Assert.Throws<DLSException>(() => step.Commit());
        }

        // Back to default call processing on the SR3452 reports success.
        [Fact]
        public void C2KCallProcessing_BackToDefaultReportsSuccess()
        {
            DLSMain dls;
            AirAccessAPI aa = SSC2KTests.SR3452(out dls);
            var cp = (CallProcessing)new DLSUtilities(dls).GetSys_C2K_BSC_LAYER3_API_Object(1, DLSUtilities.C2KBSCLAYER3APIObjectEnum.CONFIG_CALL_PROCESSING);
            cp.Mode = CallProcessing.CallProcessing.Default_Mode;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, cp.Commit());
            Assert.Equal(new[] { "UseDefaultCallProcessing()" }, aa.BSC[1].Calls.ToArray());
        }
    }
}
