using System;
using System.Xml;
using AirAccessHSLib;
using DevelopmentLibraryServices;
using eAirAccess.API;
using Xunit;
using Miroria.Interop.UTSInterface;
using WCell = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell;

namespace DevelopmentLibrary.Tests
{
    /// <summary>The WCDMA cell's RRC node and its system information steps, on either emulator.</summary>
    public class SSUmtsRrcTests
    {
        /// <summary>A DLS on the B series (E2010's UTRAN) or the Q series (SR3420); returns the cell the steps reach.</summary>
        static IAirAccessHSCellAPI Connect(bool bSeries, out DLSMain dls, int nodeB, int cell)
        {
            dls = new DLSMain();
            IAirAccessHSRNCAPI rnc;
            if (bSeries)
            {
                dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES;
                var e2010 = new eAirAccessAPI();
                dls.m_AAHSWrapper = new AAHSWrapper(e2010) { m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.EAIRACCESS };
                rnc = e2010.UTRAN.RNC[1];
            }
            else
            {
                dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES;
                var aahs = new AirAccessHSAPIClass();
                dls.m_AAHSWrapper = new AAHSWrapper(aahs) { m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.AAHS };
                rnc = aahs.CN.RNC[1];
            }
            // The node and cell indices are the emulator's own, passed straight through.
            return rnc.NodeB[nodeB].Cell[cell];
        }

        /// <summary>A step as the test case builds it: from its XML, under its parent node.</summary>
        static T Build<T>(object parent, string properties)
        {
            var doc = new XmlDocument();
            doc.LoadXml("<Steps xmlns:z='http://schemas.microsoft.com/2003/10/Serialization/'><Content><S z:Type='" + typeof(T).FullName +
                        "' z:Assembly='" + typeof(T).Assembly.FullName + "'>" + properties + "</S></Content></Steps>");
            object step = null;
            BaseStep.FromFactory(ref step, doc.DocumentElement, typeof(BaseStep), parent);
            return (T)step;
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SystemInformation_SIB5bisSchedulingThroughTheCellsRRCNode(bool bSeries)
        {
            DLSMain dls;
            // The step on DLS cell 0 is expected on NodeB 1, cell 1.
            var cell = Connect(bSeries, out dls, 1, 1);
            // as DLSUtilities.EnableSIB5_bis drives it
            var contents = dls.SS.UMTS.WCDMA.Cell[0].RRC.ConfigureSIBContents;
            contents.SIB5_bis_Enabled = true;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, contents.Commit());

            Assert.Equal(new[] { "SetSIBScheduling(30,ENABLED)" }, cell.Calls);
        }
    
        [Fact]
        public void EUTRACapability_TheRRCConnectionRequestsPreRedirectionInfoIsReadFromTheQueue()
        {
            var dls = new DLSMain();
            var query = Build<WCell.GetEUTRACapabilityInformation>(dls.SS.UMTS.WCDMA.Cell[0], "<Timeout>5</Timeout>");
            var request = new byte[] { 0x5A, 0x01, 0xE7 };
            // The reader is keyed by BitConverter's hyphenated text of the bytes, here "5A-01-E7";
            // the entry stays after the test.
            MessageReader.Messages[BitConverter.ToString(request)] = new MessageReader.Message { MessageType = 1, EUTRAInfoPresent = true, EUTRA_FDDSupport = true };
            // Logging has to start before the reports arrive, or they are not queued for this
            // subscriber.
            dls.SS.UMTS.WCDMA.LogRRCSignalingQueue.StartLogging(query.Subscriber);
            try
            {
                // a cell update on the same channel comes first and is passed over
                WCDMANEInst.Report(WCDMANEInst.UTRAN_RRC_PROTOCOL_INFO, DateTime.Now, new object[] { 0, 1, 1, 1, 1, 0, 0, 4, 100, 2, new byte[] { 1, 2 } });
                // Only this second report carries the request bytes the reader knows.
                WCDMANEInst.Report(WCDMANEInst.UTRAN_RRC_PROTOCOL_INFO, DateTime.Now, new object[] { 1, 1, 1, 1, 1, 0, 0, 4, 101, 3, request });

                Assert.Equal(DLSResultEnum.DLS_SUCCESS, query.Query());

                Assert.False(query.Error);
                Assert.True(query.RRCConnectionRequestFound);
                Assert.True(query.EUTRAInfoPresent);
                Assert.True(query.EUTRA_FDDSupportInSetup);
                Assert.False(query.EUTRA_TDDSupportInSetup);
                // The query takes both entries off the queue, the passed-over one included.
                Assert.Equal(0, dls.SS.UMTS.WCDMA.LogRRCSignalingQueue.Count(query.Subscriber));
            }
            finally
            {
                // Stopping in finally ends the subscription even when an assertion fails.
                dls.SS.UMTS.WCDMA.LogRRCSignalingQueue.StopLogging(query.Subscriber);
            }
        }
    }
}
