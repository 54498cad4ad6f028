using System;
using System.Linq;
using AirAccessHSLib;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.SS.C2K.BSC.BTS;
using DevelopmentLibraryServices.SS.CoreNetwork;
using DevelopmentLibraryServices.SS.LTE.eNodeB;
using DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell;
using DevelopmentLibraryServices.UEUtils;
using DLTestCase;
using eAirAccess.API;
using Miroria.AirAccessLib30;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    // The steps of DLSMain's tree (SS, UEUtils), saved by the editor under their path
    // (z:XPath), run from a .par on the live objects of the test case's DLSMain.
    public partial class TestCaseTests
    {
        // A step as the editor saves it from the DLSMain tree (SerializeObject): named by its path.
        static string TreeStep(string type, string xpath, Type cls, string properties)
        {
            return "<Step><Description>" + xpath + "</Description><Type>" + type + "</Type><Subtype>" + cls.Name + "</Subtype><RunMode>Normal</RunMode>" +
                "<ErrorHandling>Fail</ErrorHandling><NumberOfRetries>0</NumberOfRetries><Delay>0</Delay><ErrorDescription /><Params />" +
                "<Content><" + cls.Name + " z:XPath=\"" + xpath + "\" z:Type=\"" + cls.FullName + "\" z:Assembly=\"" + cls.Assembly.FullName + "\" " + Z + ">" +
                properties + "</" + cls.Name + "></Content></Step>";
        }

        [Fact]
        public void TreeSteps_OfSeveralSubtreesRunOnTheBSeriesLiveObjects()
        {
            DLSMain dls;
            eAirAccessAPI eAA = SSCoreNetworkTests.E2010(out dls);
            eAA.Connect();
            BaseDLTestCase tc = ctx.Load(folder, Par(
                TreeStep("Action", "DLSMain.SS.Common", typeof(DevelopmentLibraryServices.SS.Common.Common), "<CallProcessingAction>START</CallProcessingAction><SyncTimeOut>0</SyncTimeOut>") +
                TreeStep("Configuration", "DLSMain.SS.LTE.eNodeB[0].PHY.ConfigureCFI", typeof(ConfigureCFI), "<CFI>3</CFI>") +
                TreeStep("Configuration", "DLSMain.SS.CoreNetwork.PDN[0]", typeof(PDN), "<APNNetworkIdentifier>ims</APNNetworkIdentifier>") +
                TreeStep("Configuration", "DLSMain.UEUtils.ConfigureUEInsertionLoss", typeof(ConfigureUEInsertionLoss), "<MainAntennaLoss>2.5</MainAntennaLoss>")), dls);
            Assert.Same(dls.SS.Common, ((CCompositeStep)tc.Steps[1]).Steps[0]);

            Assert.Equal(DLSResultEnum.dlsSUCCESS, tc.Engine.Execute());
            Assert.Equal(4, ctx.Summaries.Count(s => s.StartsWith("Step Status|DevelopmentLibraryServices.") && s.EndsWith("|Pass")));
            Assert.Equal(3, eAA.LTE.eNodeB[0].CFI);
            Assert.Equal("ims", eAA.CoreNetwork.PGW[0].PDN[0].APNNetworkIdentifier);
            Assert.Equal(2.5, ((C8100_BSeries)dls.SelectedPlaform).UEMainInsertionLoss);
            // The engine starts call processing before the test steps and stops it after them; the
            // step starts it in between (CeAirAccess knows the E2010's technologies).
            Assert.Equal(new[] { "StartCallProcessing()", "StartCallProcessing()", "StopCallProcessing()" }, eAA.Calls.Where(c => c.Contains("CallProcessing")));
        }

        [Fact]
        public void TreeSteps_UmtsAndC2KRunOnTheQSeriesLiveObjects()
        {
            DLSMain dls = new DLSMain();
            C8100_QSeries platform = new C8100_QSeries(dls);
            dls.SelectedPlatform = platform;
            dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES;
            platform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.SR3420] = true;
            platform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.SR3452_1] = true;
            IAirAccessHSAPI sr3420 = new AirAccessHSAPIClass();
            ((CAirAccessHS)platform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]).InstrumentInstance = sr3420;
            AirAccessAPI sr3452 = (AirAccessAPI)platform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR].InstrumentInstance;
            sr3452.Initialized = true; // as the emulator is once connected: the engine starts its call processing
            BaseDLTestCase tc = ctx.Load(folder, Par(
                TreeStep("Configuration", "DLSMain.SS.UMTS.WCDMA.Cell[3].ConfigureDPCHGains", typeof(ConfigureDPCHGains), "<DPCHMin>-15</DPCHMin><DPCHMax>-5</DPCHMax><DPCHInitial>-8</DPCHInitial>") +
                TreeStep("Configuration", "DLSMain.SS.C2K.BSC[0].BTS[1].LAYER3.ConfigureIdentity", typeof(ConfigureIdentity), "<SID>4139</SID><NID>7</NID>")), dls);

            Assert.Equal(DLSResultEnum.dlsSUCCESS, tc.Engine.Execute());
            // cell 3 is the second cell of the second NodeB; BTS 1 of BSC 0 is the emulator's BTS 2 of BSC 1
            Assert.Equal(new[] { "SetDPCHGains(-15,-5,-8,-8)" }, sr3420.CN.RNC[1].NodeB[2].Cell[2].Calls);
            Assert.Equal(4139, sr3452.BSC[1].BTS[2].SID);
            Assert.Equal(7, sr3452.BSC[1].BTS[2].NID);
        }
    }
}
