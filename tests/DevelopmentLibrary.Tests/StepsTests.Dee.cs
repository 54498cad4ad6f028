using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Platforms;
using DLTestCase;
using Miroria.TestManager;
using Miroria.WirelessChEmulator;
using Miroria.WirelessChEmulator.RealTime;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    // The test-case steps on the channel emulator and the CDMA2000 side of the E2010, as a test
    // case runs them: a .par holding the steps, loaded through the test manager's context and run
    // by the engine behind the licence check.
    public class StepsDeeTests : IDisposable
    {
        const string Z = "xmlns:z=\"http://schemas.microsoft.com/2003/10/Serialization/\"";

        // The B-series platform with the E2010 present, which the test case starts call
        // processing on.
        static DLSMain B2010()
        {
            eAirAccess.API.eAirAccessAPI e2010;
            return StepsTests.E2010(out e2010);
        }

        readonly string folder = Path.Combine(Path.GetTempPath(), "DL2 steps " + Path.GetRandomFileName());
        readonly TestCaseTests.Context ctx = new TestCaseTests.Context();

        public void Dispose()
        {
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        static string Step(string type, string cls, string properties)
        {
            return "<Step><Description>" + cls.Split('.').Last() + "</Description><Type>" + type + "</Type><Subtype>" + cls.Split('.').Last() + "</Subtype><RunMode>Normal</RunMode>" +
                "<ErrorHandling>Fail</ErrorHandling><NumberOfRetries>0</NumberOfRetries><Delay>0</Delay><ErrorDescription /><Params />" +
                "<Content><" + cls.Split('.').Last() + " z:Type=\"" + cls + "\" z:Assembly=\"" + cls.Split('.')[0] + "\" " + Z + ">" + properties + "</" + cls.Split('.').Last() + "></Content></Step>";
        }

        DLSResultEnum Run(string steps, DLSMain main)
        {
            return ctx.Load(folder, TestCaseTests.Par(steps), main).Engine.Execute();
        }

        // 2. Instrument actions: DEE logging on the SR5500 takes the unit's periodic reports (DEE
        // state, loop, set and measured output power) while the test conditions run, and stops
        // taking them when they end.
        [Fact]
        public void DeeLogging_TakesTheSR5500ReportsWhileTheTestRuns()
        {
            DLSMain main = B2010();
            var platform = (C8100_BSeries)main.SelectedPlatform;
            platform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.SR5500_1] = true;
            var sr5500 = (DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator)platform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
            sr5500.Connect();
            SR5500 unit = ((SR5500Suite)sr5500.GetSuiteObject()).get_Unit(0);
            var report = new PeriodicReportingArgs { NumSamples = 40, DeeStateNum = 7, DeeLoopNum = 2, SetOutputPowers = new[] { -60.5, -61.5 }, ChanOutputPowers = new[] { -60.25, -61.75 } };
            using (new System.Threading.Timer(_ => unit.SendPeriodicReport(report), null, 0, 100))
            {
                Assert.Equal(DLSResultEnum.dlsSUCCESS, Run(Step("Logging", "DLTestCaseSteps.DEELogging", "<DEEInstrumentType>SR5500</DEEInstrumentType>") +
                    Step("FlowControl", "DLTestCase.Wait", "<SyncTimeOut>1</SyncTimeOut>"), main));
            }
            Assert.Empty(unit.Spoolers);
            var dee = new DLTestCaseSteps.DEELogging(null);
            Assert.Equal(new[] { 7, 40, 2 }, new[] { dee.StateNum, dee.NumStates, dee.LoopNum });
            Assert.Equal(new[] { -60.5, -61.5 }, dee.OutputPower.Take(2));
            Assert.Equal(new[] { -60.25, -61.75 }, dee.ChannelPower.Take(2));
        }

        // 2. Instrument queries: the 1x call state judged from the FCH frame statistics result and
        // the received frame counts per rate the E2010 gives: frames at the lower rates mean an
        // active call, full-rate frames alone do not.
        [Theory]
        [InlineData(new[] { 0, 3, 0, 0 }, true)]
        [InlineData(new[] { 5, 0, 0, 0 }, false)]
        public void FchFrameStatistics_JudgesTheCallStateFromTheRxCounts(int[] rxCounts, bool active)
        {
            DLSMain main = B2010();
            var e2010 = (DevelopmentLibraryServices.Instruments.CeAirAccess)main.SelectedPlatform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            e2010.m_eAAObj.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_FCHFrameStatistics, "2026-12-14 10:00:00", "FCH frame statistics", true);
            e2010.m_eAAObj.CDMA.FCHFrameRXCounts[0] = rxCounts;
            Assert.Equal(active ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED,
                Run(Step("Query", "DLTestCaseSteps.QuerySteps.QueryFCHFrameStatistics", "<CallState>Active</CallState>"), main));
            Assert.Contains("INFORMATION: RX Count[1]:" + rxCounts[1], ctx.Messages);
        }

        [Fact]
        public void FchFrameStatistics_HalfRateFramesAreNotDisconnected()
        {
            DLSMain main = B2010();
            var e2010 = (DevelopmentLibraryServices.Instruments.CeAirAccess)main.SelectedPlatform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            e2010.m_eAAObj.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_FCHFrameStatistics, "2026-12-14 10:00:00", "FCH frame statistics", true);
            e2010.m_eAAObj.CDMA.FCHFrameRXCounts[0] = new[] { 0, 3, 0, 0 };
            Assert.Equal(DLSResultEnum.dlsFAILED, Run(Step("Query", "DLTestCaseSteps.QuerySteps.QueryFCHFrameStatistics", "<CallState>Disconnected</CallState>"), main));
        }
    }
}
