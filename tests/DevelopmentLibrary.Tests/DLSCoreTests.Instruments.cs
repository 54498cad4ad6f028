using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using Miroria.Drivers.GPSSimulator;
using SIMGENDRVLib;

namespace DevelopmentLibrary.Tests
{
    // The instruments of a bench the test manager set up from a platform file and
    // connected, as a test case and the steps reach them.
    public partial class DLSCoreTests
    {
        // Runs a test case with no steps on the bench, as the test manager does; what it was posted.
        static List<string> RunTestCase(DLSUtilities dls)
        {
            string folder = Path.Combine(Path.GetTempPath(), "DL2 " + Path.GetRandomFileName());
            var ctx = new TestCaseTests.Context();
            try
            {
                Assert.Equal(DLSResultEnum.dlsSUCCESS, ctx.Load(folder, TestCaseTests.Par(""), dls.DLSMain).Engine.Execute());
                return ctx.Messages;
            }
            finally { Directory.Delete(folder, true); }
        }

        static string[] CallProcessing(IEnumerable<string> calls)
        {
            return calls.Where(c => c.EndsWith("CallProcessing()")).ToArray();
        }

        // 1. The test conditions run with call processing started on the E2010, and it is stopped after.
        [Fact]
        public void E2010_ATestCaseStartsCallProcessingAndStopsIt()
        {
            var dls = Select("8100-B Series");
            dls.Connect();
            IInstrument e2010 = dls.getSelectedPlatform().Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            GC.SuppressFinalize(e2010); // its finalizer pumps messages for 15 s
            var eAA = (eAirAccess.API.eAirAccessAPI)e2010.InstrumentInstance;
            try
            {
                List<string> messages = RunTestCase(dls);
                Assert.Equal(new[] { "StartCallProcessing()", "StopCallProcessing()" }, CallProcessing(eAA.Calls));
                Assert.DoesNotContain(messages, m => m.StartsWith("ERROR"));
            }
            finally { dls.Disconnect(); }
        }

        // 2. A C2K step on the B series writes through the E2010's CDMA node, handed out under the SR3452's name.
        [Fact]
        public void E2010_TheBTSPowerStepWritesThroughTheCDMANode()
        {
            var dls = Select("8100-B Series");
            dls.Connect();
            IInstrument e2010 = dls.getSelectedPlatform().Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            GC.SuppressFinalize(e2010);
            var eAA = (eAirAccess.API.eAirAccessAPI)e2010.InstrumentInstance;
            try
            {
                var power = (DevelopmentLibraryServices.SS.C2K.BSC.BTS.PowerLevel)dls.GetSys_C2K_BTS_PHY_API_Object(1, 1, DLSUtilities.C2KBTSPHYAPIObjectEnum.POWER_LEVEL);
                power.TxPowerLevel = -70;
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, power.Commit());
                Assert.Equal(-70, eAA.CDMA.BSC[1].BTS[1].Level);
            }
            finally { dls.Disconnect(); }
        }

        // 3. On a Q series bench with the SR3452 in 1x only, a test case stops the call processing it started.
        [Fact]
        public void SR3452_A1xOnlyTestCaseStopsCallProcessing()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
            File.WriteAllText(file, File.ReadAllText(ShippedPlatformFile("8100-Q Series"))
                .Replace("<QSeries_x0020_SR3452_x0020__x0023_1_x0020_Enabled>False", "<QSeries_x0020_SR3452_x0020__x0023_1_x0020_Enabled>True")
                .Replace("<QSeries_x0020_SR3420_x0020_Enabled>True", "<QSeries_x0020_SR3420_x0020_Enabled>False")
                .Replace(">1 - UTRAN<", ">1 - BSC<"));
            var dls = Select("8100-Q Series", file);
            dls.Connect();
            var sr3452 = (CAirAccessC2K)dls.getSelectedPlatform().Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR];
            var aa = (Miroria.AirAccessLib30.AirAccessAPI)sr3452.InstrumentInstance;
            try
            {
                Assert.Equal(CAirAccessC2K.TechnologyModeEnum.TECHNOLOGY_CDMA_1X, sr3452.TechnologyMode);
                List<string> messages = RunTestCase(dls);
                Assert.Equal(new[] { "StartCallProcessing()", "StopCallProcessing()" }, CallProcessing(aa.Calls));
                Assert.DoesNotContain(messages, m => m.StartsWith("ERROR"));
            }
            finally { dls.Disconnect(); File.Delete(file); }
        }

        // 5. A started scenario counts as running until the bench is made idle, and the GNSS
        // insertion loss is added to the level each satellite channel has.
        [Fact]
        public void GNSS_AStartedScenarioRunsWithTheInsertionLossOnEveryChannel()
        {
            var dls = Select("8100-B Series", BSeriesFileWith("<GNSS_x0020_Simulator_x0020_Enabled>False", "<GNSS_x0020_Simulator_x0020_Enabled>True"));
            dls.Connect();
            var sim = (GPSSimulator)dls.getSelectedPlatform().Instruments[DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN].InstrumentInstance;
            var location = dls.getSysObject().Location;
            try
            {
                location.GNSS.ConfigureSetAllSatellitePowerLevel.Commit(-120);
                location.ConfigureHLTSParameters.GNSSInsertionLoss = 3;
                location.GNSS.ConfigureScenarioLoadFile.Commit("drive.scn");
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, location.GNSS.InitiateStartScenario.Invoke());
                Assert.Contains("SetPowerLevelByChannel(" + VehicleType.GPS + ",1,-117)", sim.Calls);
                Assert.Contains("SetPowerLevelByChannel(" + VehicleType.GPS + ",24,-117)", sim.Calls);

                var running = location.GNSS.GetIsScenarioRunning;
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, running.Query());
                Assert.True(running.Result);
                // making the bench idle stops the running scenario
                dls.getSelectedPlatform().EnsureIdle();
                running.Query();
                Assert.False(running.Result);
            }
            finally { dls.Disconnect(); }
        }

        // 6. An offset that takes one satellite channel out of range shifts none of them.
        [Fact]
        public void GNSS_AnOffsetOutOfRangeOnOneChannelShiftsNoChannel()
        {
            var dls = Select("8100-B Series", BSeriesFileWith("<GNSS_x0020_Simulator_x0020_Enabled>False", "<GNSS_x0020_Simulator_x0020_Enabled>True"));
            dls.Connect();
            var sim = (GPSSimulator)dls.getSelectedPlatform().Instruments[DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN].InstrumentInstance;
            try
            {
                for (short channel = 1; channel < 25; channel++)
                    sim.SetPowerLevelByChannel(VehicleType.GPS, channel, channel == 5 ? -80 : -120);
                sim.Calls.Clear();
                Assert.Throws<DLSException>(() => dls.getSysObject().Location.GNSS.ConfigureSetAllSatellitePowerLevelOffset.Commit(10));
                Assert.DoesNotContain(sim.Calls, c => c.StartsWith("SetPowerLevelByChannel("));
            }
            finally { dls.Disconnect(); }
        }
    }
}
