using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// The data client's settings as the test manager commits them through DLSMain.UEUtils.
    /// </summary>
    public class UEUtilsTestsDataClient
    {
        // The connection mode set with the addresses connects the client: the addresses committed are
        // still the ones the data client (the stand-in) then holds.
        [Fact]
        public void CustomizeDataClient_TheCommittedAddressesAreTheDataClients()
        {
            var dls = new DLSMain();
            var client = (CDataClient)dls.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];
            client.Connect(); // as the platform's Connect does
            var settings = dls.UEUtils.CustomizeDataClient;
            settings.ConnectionMode = CDataClient.ConnectionModes.NON_TETHERED;
            settings.ServerIPAddress = "127.0.0.1";
            settings.ClientIPAddress = "127.0.0.2";

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, settings.Commit());

            var frontPanel = (DataClientFrontPan.DataClient)client.InstrumentInstance;
            Assert.Equal("127.0.0.1", frontPanel.ServerIPAddress);
            Assert.Equal("127.0.0.2", frontPanel.ClientIPAddress);
            Assert.Equal((int)CDataClient.ConnectionModes.NON_TETHERED, frontPanel.ConnectionMode);
        }
    }
}
