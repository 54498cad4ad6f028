using System;
using System.Xml;
using AirAccessHSLib;
using DevelopmentLibraryServices;
using eAirAccess.API;
using Xunit;
using WCell = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell;

namespace DevelopmentLibrary.Tests
{
    public class SSUmtsTests
    {
        /// <summary>
        /// A DLS whose UMTS emulator is connected as CAirAccessHS (Q series, SR3420) or CeAirAccess
        /// (B series, the E2010's UTRAN) leave it: the wrapper the steps reach. Returns the cell
        /// collection of NodeB nodeB the steps' calls arrive at.
        /// </summary>
        static DLSMain Connect(bool bSeries, out IAirAccessHSAPI sr3420, out eAirAccessAPI e2010)
        {
            var dls = new DLSMain();
            sr3420 = null;
            e2010 = null;
            if (bSeries)
            {
                dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES;
                e2010 = new eAirAccessAPI();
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

        static IAirAccessHSNodeBAPI NodeB(IAirAccessHSAPI sr3420, eAirAccessAPI e2010, int index)
        {
            return (sr3420 != null ? sr3420.CN.RNC[1] : e2010.UTRAN.RNC[1]).NodeB[index];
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
        public void CellPower_DPCHGainsReachTheCellOfEitherEmulator(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);

            // cell 3 is the second cell of the second NodeB
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.Cell[3].ConfigureDPCHGains.Commit(-15, -5, -8));

            Assert.Equal(new[] { "SetDPCHGains(-15,-5,-8,-8)" }, NodeB(sr3420, e2010, 2).Cell[2].Calls);
            Assert.Empty(NodeB(sr3420, e2010, 1).Cell[2].Calls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SystemInformation_SIB1FieldFromTheTestCaseReachesItsCell(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);
            var sib1 = Build<WCell.ConfigureSIB1>(dls.SS.UMTS.WCDMA.Cell[0], "<SIBField>t3212</SIBField><FieldValue>10</FieldValue><Occurrence>1</Occurrence>");

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, sib1.Commit());

            Assert.Equal(new[] { "SetSIBIEContents(SIB1,t3212,1,10)" }, NodeB(sr3420, e2010, 1).Cell[1].Calls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MAChs_HARQRetransmissionsReachTheNodeBOfTheCell(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);
            var harq = Build<WCell.ConfigureMAChsHARQRetransmissions>(dls.SS.UMTS.WCDMA.Cell[2], "<MaxTransmissions>MACHS_HARQ_MAX_TRANSMISSIONS_3</MaxTransmissions>");

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, harq.Commit());

            Assert.Single(NodeB(sr3420, e2010, 2).Calls);
            Assert.StartsWith("SetMAChsHARQTransmission(3,", NodeB(sr3420, e2010, 2).Calls[0]);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void NAS_UEDefaultCapabilityReachesTheUE(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);
            var step = dls.SS.UMTS.ConfigureUEDefaultCapability;
            step.Category = DevelopmentLibraryServices.SS.UMTS.ConfigureUEDefaultCapability.CategoryEnum.DLS_UE_DEFAULT_CAPABILITY_EDCH_CATEGORY;
            step.CategoryValue = 6;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Commit());

            var ue = sr3420 != null ? sr3420.UE : e2010.UE.UTRANInfo;
            Assert.Equal(new[] { "SetDefaultCapability(EDCH_CATEGORY,6)" }, ue.Calls);
        }

        [Fact]
        public void Commit_SendsOnlyWhatChangedSinceTheLastCommit()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            var gains = dls.SS.UMTS.WCDMA.Cell[0].ConfigureDPCHGains;
            var cell = sr3420.CN.RNC[1].NodeB[1].Cell[1];

            gains.Commit(-15, -5, -8);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, gains.Commit());
            Assert.Single(cell.Calls);

            gains.DPCHMax = -6;
            gains.Commit();
            Assert.Equal(2, cell.Calls.Count);
            Assert.Equal("SetDPCHGains(-15,-6,-8,-8)", cell.Calls[1]);
        }

        [Fact]
        public void Commit_WithNoEmulatorConnectedIsAnError()
        {
            var dls = new DLSMain();
            Assert.Throws<DLSError>(() => dls.SS.UMTS.WCDMA.Cell[0].ConfigureDPCHGains.Commit(-15, -5, -8));
        }
    }
}
