using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using Miroria.AirAccessLib30;
using Xunit;
using CallAction = DevelopmentLibraryServices.SS.Common.Common.CallProcesssingAction;

namespace DevelopmentLibrary.Tests
{
    public partial class SSCoreNetworkTests
    {
        /// <summary>A test platform holding the instruments a test hands it.</summary>
        class Bench : CTestPlatform
        {
            public Bench(DLSMain dls) : base(dls) { dls.SelectedPlatform = this; }
            public void Add(DLSMain.SupportedInstruments key, IInstrument inst) { m_Instruments[key] = inst; }
        }

        [Fact]
        public void Common_StartsAndStopsTransmissionOnThePlatformOnlyWhenAsked()
        {
            var dls = new DLSMain();
            var c2k = new CAirAccessC2K(dls) { TechnologyMode = CAirAccessC2K.TechnologyModeEnum.TECHNOLOGY_CDMA_EVDO };
            new Bench(dls).Add(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR, c2k);
            var aa = (AirAccessAPI)c2k.InstrumentInstance;
            var common = dls.SS.Common;

            // nothing asked: nothing reaches the platform
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, common.Invoke());
            Assert.DoesNotContain("StartCallProcessing()", aa.Calls);

            // the emulator is not initialised: the platform throws and the step reports the error
            common.CallProcessingAction = CallAction.START;
            Assert.Equal(DLSResultEnum.DLS_ERROR, common.Invoke());
            Assert.False(aa.CallProcessing);

            // the action stays pending and is done once the emulator is up
            c2k.Connect();
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, common.Invoke());
            Assert.True(aa.CallProcessing);
            aa.Calls.Clear();
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, common.Invoke());
            Assert.Empty(aa.Calls);

            common.CallProcessingAction = CallAction.STOP;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, common.Invoke());
            Assert.False(aa.CallProcessing);
        }

    }
}
