/*
 * Runs the UMTS, WCDMA and GSM steps of DLSMain against either of two emulator API trees and
 * checks what reaches them. Connect wires a DLSMain to one API object chosen by bSeries. Each test
 * then commits, invokes or queries a step and asserts on the strings recorded in the Calls list of
 * the RNC, NodeB, cell, BTS, UE or GERAN object that should have received the call. Steps come
 * either from DLSMain's property tree or from Build, which deserializes a step from XML under a
 * parent node. The NodeB and BTS helpers walk the same index path on either API tree, so one
 * theory covers both platforms. CommitAfterAFailedOne forces a throwing commit before a retry, to
 * show that a failed attempt leaves no stray state behind.
 */
using System;
using System.Xml;
using AirAccessHSLib;
using DevelopmentLibraryServices;
using eAirAccess.API;
using Xunit;
using WCell = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell;
using CM = DevelopmentLibraryServices.SS.UMTS.WCDMA.EnableCompressedMode;
using RRCQ = DevelopmentLibraryServices.SS.UMTS.WCDMA.RRCSignalingQueue;
using Miroria.Interop.UTSInterface;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// Each test builds its own DLSMain and API objects, and the assertions rely on a fresh
    /// object's Calls list starting empty. An exact count therefore means exactly those calls were
    /// made during the test.
    /// </summary>
    public class SSUmtsTests
    {
        /// <summary>
        /// A DLS whose UMTS emulator is connected as CAirAccessHS (Q series, SR3420) or CeAirAccess
        /// (B series, the E2010's UTRAN) leave it: the wrapper the steps reach. Returns the cell
        /// collection of NodeB nodeB the steps' calls arrive at.
        /// </summary>
        static DLSMain Connect(bool bSeries, out IAirAccessHSAPI sr3420, out eAirAccessAPI e2010)
        {
            // A DLSMain with no wrapper assigned cannot reach any emulator;
            // Commit_WithNoEmulatorConnectedIsAnError relies on exactly this state.
            var dls = new DLSMain();
            // Both out values start as null so that the unused one stays null. Tests pick the tree
            // to inspect with sr3420 != null, so the B-series branch must leave sr3420 unset.
            sr3420 = null;
            e2010 = null;
            if (bSeries)
            {
                // The platform type and the wrapper's control application are set together so the
                // two settings agree.
                dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES;
                e2010 = new eAirAccessAPI();
                // The wrapper takes the eAirAccessAPI object, so every call a step makes lands in
                // e2010's tree.
                dls.m_AAHSWrapper = new AAHSWrapper(e2010) { m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.EAIRACCESS };
            }
            else
            {
                dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES;
                // The concrete class is kept in a local so it can be both handed to the wrapper
                // and returned through the interface-typed out parameter.
                var aahs = new AirAccessHSAPIClass();
                sr3420 = aahs;
                dls.m_AAHSWrapper = new AAHSWrapper(aahs) { m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.AAHS };
            }
            return dls;
        }

        /// <summary>
        /// Commits once with the emulator gone, so the commit throws, then again with it back: the
        /// retry a test case makes after a transient instrument error.
        /// </summary>
        static DLSResultEnum CommitAfterAFailedOne(DLSMain dls, Func<DLSResultEnum> commit)
        {
            // The wrapper is saved so it can be put back after the forced failure.
            var wrapper = dls.m_AAHSWrapper;
            // With no wrapper the first commit cannot reach the emulator and throws, leaving the
            // step partway through.
            dls.m_AAHSWrapper = null;
            // ThrowsAny accepts any exception type, because the test only needs the first attempt
            // to fail.
            Assert.ThrowsAny<Exception>(() => commit());
            // The wrapper must be restored before the second commit, or the retry would fail in
            // the same way.
            dls.m_AAHSWrapper = wrapper;
            return commit();
        }

        /// <summary>
        /// Both trees put the single RNC at index 1 and index their NodeBs from 1. For example, DLS
        /// WCDMA cell n lands on NodeB n/2+1, cell n%2+1: cell 0 goes to NodeB 1 cell 1, cell 1 to
        /// NodeB 1 cell 2, and cell 3 to NodeB 2 cell 2.
        /// </summary>
        static IAirAccessHSNodeBAPI NodeB(IAirAccessHSAPI sr3420, eAirAccessAPI e2010, int index)
        {
            return (sr3420 != null ? sr3420.CN.RNC[1] : e2010.UTRAN.RNC[1]).NodeB[index];
        }

        /// <summary>A step as the test case builds it: from its XML, under its parent node.</summary>
        static T Build<T>(object parent, string properties)
        {
            // The step's type and assembly go in z:Type and z:Assembly attributes of the S
            // element, and its properties go in as child elements. BaseStep.FromFactory reads this
            // from the document element.
            var doc = new XmlDocument();
            doc.LoadXml("<Steps xmlns:z='http://schemas.microsoft.com/2003/10/Serialization/'><Content><S z:Type='" + typeof(T).FullName +
                        "' z:Assembly='" + typeof(T).Assembly.FullName + "'>" + properties + "</S></Content></Steps>");
            object step = null;
            // FromFactory fills step through the ref parameter and attaches it to parent. If the
            // factory yields a different type, the cast below throws.
            BaseStep.FromFactory(ref step, doc.DocumentElement, typeof(BaseStep), parent);
            return (T)step;
        }

        /// <summary>
        /// Each theory runs once with true (B series, e2010) and once with false (Q series,
        /// sr3420).
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CellPower_DPCHGainsReachTheCellOfEitherEmulator(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);

            // cell 3 is the second cell of the second NodeB
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.Cell[3].ConfigureDPCHGains.Commit(-15, -5, -8));

            // The three gains arrive as four values with the third repeated, and they land on
            // NodeB 2 cell 2 by the cell mapping.
            Assert.Equal(new[] { "SetDPCHGains(-15,-5,-8,-8)" }, NodeB(sr3420, e2010, 2).Cell[2].Calls);
            // NodeB 1 cell 2, which is DLS cell 1, must stay untouched, showing the cell index is
            // not mixed up between NodeBs.
            Assert.Empty(NodeB(sr3420, e2010, 1).Cell[2].Calls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SystemInformation_SIB1FieldFromTheTestCaseReachesItsCell(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);
            // The field, value and occurrence come from the XML children, just as a test case
            // would supply them.
            var sib1 = Build<WCell.ConfigureSIB1>(dls.SS.UMTS.WCDMA.Cell[0], "<SIBField>t3212</SIBField><FieldValue>10</FieldValue><Occurrence>1</Occurrence>");

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, sib1.Commit());

            // The recorded argument order is SIB, field, occurrence, value, which differs from the
            // order of the XML children.
            Assert.Equal(new[] { "SetSIBIEContents(SIB1,t3212,1,10)" }, NodeB(sr3420, e2010, 1).Cell[1].Calls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MAChs_HARQRetransmissionsReachTheNodeBOfTheCell(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);
            // The enum member ending in _3 is expected to arrive as the number 3.
            var harq = Build<WCell.ConfigureMAChsHARQRetransmissions>(dls.SS.UMTS.WCDMA.Cell[2], "<MaxTransmissions>MACHS_HARQ_MAX_TRANSMISSIONS_3</MaxTransmissions>");

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, harq.Commit());

            // The call goes to the NodeB itself, not to one of its cells: DLS cell 2 belongs to
            // NodeB 2.
            Assert.Single(NodeB(sr3420, e2010, 2).Calls);
            // Only the first argument is pinned; StartsWith leaves the remaining arguments
            // unchecked.
            Assert.StartsWith("SetMAChsHARQTransmission(3,", NodeB(sr3420, e2010, 2).Calls[0]);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void NAS_UEDefaultCapabilityReachesTheUE(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);
            // This step comes from the property tree rather than from XML, and its fields are set
            // directly before the commit.
            var step = dls.SS.UMTS.ConfigureUEDefaultCapability;
            step.Category = DevelopmentLibraryServices.SS.UMTS.ConfigureUEDefaultCapability.CategoryEnum.DLS_UE_DEFAULT_CAPABILITY_EDCH_CATEGORY;
            step.CategoryValue = 6;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Commit());

            // The UE object sits at a different place in each tree: sr3420.UE on Q series and
            // e2010.UE.UTRANInfo on B series.
            var ue = sr3420 != null ? sr3420.UE : e2010.UE.UTRANInfo;
            // The enum member DLS_UE_DEFAULT_CAPABILITY_EDCH_CATEGORY is expected to arrive
            // shortened to EDCH_CATEGORY, with the value 6 passed through unchanged.
            Assert.Equal(new[] { "SetDefaultCapability(EDCH_CATEGORY,6)" }, ue.Calls);
        }

        static IGERANNEBTS BTS(IAirAccessHSAPI sr3420, eAirAccessAPI e2010, int index)
        {
            // The GSM side has one BSC per tree, reached through GERANNE on Q series and GERAN on
            // B series. BTS numbering starts at 1.
            return (sr3420 != null ? sr3420.GERANNE.BSC : e2010.GERAN.BSC).BTS[index];
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void GSMSystemInformation_SI1FieldReachesTheBTSOfTheCell(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);

            // The SI field name and value are passed straight into Commit rather than set through
            // properties.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.GSM.Cell[1].RR.ConfigureSIB1.Commit("RACH_CTRL", 3));

            // GSM cell 1 lands on BTS 2, so GSM cell n maps to BTS n+1. The leading 1 names system
            // information 1.
            Assert.Equal(new[] { "InsertSibFieldValue(1,RACH_CTRL,3)" }, BTS(sr3420, e2010, 2).Calls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void GSMBarring_BarsTheCellInEverySIAndInTheSR3420sBarredList(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);
            // Only CellBarredState is set; every SI write checked below follows from that one
            // flag.
            var barred = dls.SS.UMTS.GSM.Cell[0].ConfigureBarredState;
            barred.CellBarredState = true;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, barred.Commit());

            // In the calls checked, the first argument is the SI number, followed by the field and
            // its value.
            var calls = BTS(sr3420, e2010, 1).Calls;
            Assert.Contains("InsertSibFieldValue(1,CELL_BARR_ACCESS,1)", calls);
            Assert.Contains("InsertSibFieldValue(4,AC_C15,1)", calls);
            // The AC_C10 check shows that access-class bits are written selectively rather than
            // all set to 1.
            Assert.DoesNotContain("InsertSibFieldValue(1,AC_C10,1)", calls);
            // The exact count of 68 (4 + 4 * 15) pins down the whole set of SI writes, so any
            // extra or missing write fails the test.
            Assert.Equal(4 + 4 * 15, calls.Count);
            // the barred-cell bitmap (GSM cells from bit 16) is the SR3420's own setting
            if (!bSeries)
                Assert.Equal(new[] { "SetInterferenceCellsStates(65536)" }, sr3420.UMTSCalls);
        }

        [Fact]
        public void GSMBarring_ARetriedCommitBarsOnlyItsOwnCell()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            var barred = dls.SS.UMTS.GSM.Cell[0].ConfigureBarredState;
            barred.CellBarredState = true;

            // barred.Commit is passed as a method group, so both attempts reuse the same step and
            // its CellBarredState.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, CommitAfterAFailedOne(dls, barred.Commit));

            // bit 16 alone: GSM cell 0, not cell 1 (bit 17)
            Assert.Equal(new[] { "SetInterferenceCellsStates(65536)" }, sr3420.UMTSCalls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void GSMLocationUpdate_RejectOfTheLAURequestReachesTheBTS(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);
            // GSM cell 0, so the call is expected on BTS 1.
            var lau = dls.SS.UMTS.GSM.Cell[0].ConfigureLAURequest;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, lau.Commit(DevelopmentLibraryServices.SS.UMTS.GSM.Cell.CustomizeLAURequest.MMCustomizeRequestEnum.ADV_MSG_RSP_REJECT,
                                                               DevelopmentLibraryServices.SS.UMTS.GSM.Cell.CustomizeLAURequest.MMRejectCauseEnum.MM_MSG_ADV_CAUSE_NETWORK_FAILURE));

            // The request type and reject cause arrive packed into one hyphenated byte string, and
            // the exact bytes are pinned.
            Assert.Equal(new[] { "SetAdversarialModeParams(02-03-00-02-11)" }, BTS(sr3420, e2010, 1).Calls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void GSMAudio_AMRFileReachesTheGERANNE(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);
            var amr = dls.SS.UMTS.GSM.Cell[0].ConfigureGSMAMRFilePath;
            // A verbatim string, so the backslashes reach the emulator unchanged.
            amr.AMRFilePath = @"c:\temp\speech.amr";

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, amr.Commit());

            // The AMR path goes to the GERAN network element rather than a BTS: GERANNE on Q
            // series and GERAN.NEAPI on B series.
            var ne = sr3420 != null ? sr3420.GERANNE : e2010.GERAN.NEAPI;
            Assert.Equal(new[] { @"SetGSMAMRFilePath(c:\temp\speech.amr)" }, ne.Calls);
        }

        [Fact]
        public void GSMAudio_AVoiceRateWhoseCommitFailedIsSentByTheNextCommit()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            var audio = dls.SS.UMTS.GSM.Cell[0].ConfigureGSMAudioParameters;
            // The voice rate is set before the failed attempt, so the retry has to send it even
            // though the first commit already ran.
            audio.VoiceRate = DevelopmentLibraryServices.SS.UMTS.GSM.Cell.ConfigureGSMAudioParameters.GERANCSCallTypeEnum.GERAN_CS_CALL_EFR;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, CommitAfterAFailedOne(dls, audio.Commit));

            // Exactly one SetCSCallType call is expected: the failed attempt recorded nothing, and
            // the retry sent EFR as 1.
            Assert.Equal(new[] { "SetCSCallType(1)" }, sr3420.GERANNE.Calls);
        }

        [Fact]
        public void GSMActiveSet_ReadsTheCampedCellOnlyWhenTheGERANRuns()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(true, out sr3420, out e2010);
            // ActiveCell 2 should read back as bit 17 (1 << 17 = 131072). This matches the GSM bit
            // base of 16, with ActiveCell counted from 1.
            e2010.GERAN.NEAPI.ActiveCell = 2;
            var activeSet = dls.SS.UMTS.GSM.GetActiveSet;

            // UTRAN only: there is no GSM cell to read
            e2010.NetworkConfiguration = eAirAccessInterfaces.eAANetworkConfigEnum.eOperatingIn3G;
            // In 3G-only operation the query throws DLSError and also leaves the step's Error flag
            // set.
            Assert.Throws<DLSError>(() => activeSet.Query());
            Assert.True(activeSet.Error);

            // Switching the same emulator to 2G, with no new step, lets the same query succeed.
            e2010.NetworkConfiguration = eAirAccessInterfaces.eAANetworkConfigEnum.eOperatingIn2G;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, activeSet.Query());
            Assert.Equal(1 << 17, activeSet.CurrentActiveSet);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void RRCState_TheStateSetIsTheStateQueried(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);
            // Both steps hang under the same cell, so the query reads back what the initiate step
            // set.
            var set = Build<WCell.InitiateSetRRCState>(dls.SS.UMTS.WCDMA.Cell[0], "<TargetRRCState>RRC_STATE_CELL_PCH</TargetRRCState>");
            var get = Build<WCell.GetRRCState>(dls.SS.UMTS.WCDMA.Cell[0], "");

            // The set step runs through Invoke and the get step through Query, not Commit.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, set.Invoke());
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, get.Query());

            Assert.Equal(WCell.GetRRCState.RRC_STATE_ENUM.RRC_STATE_CELL_PCH, get.RRCState);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void PSRABParameters_RatesGoToRABEntry1(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);
            // The UL and DL rates come from the XML and end up as the last two arguments of the
            // RAB entry call.
            var rab = Build<WCell.ConfigurePSRABParameters>(dls.SS.UMTS.WCDMA.Cell[0], "<ULDataRate>UL_DATA_RATE_128K</ULDataRate><DLDataRate>DL_DATA_RATE_HSDPA</DLDataRate>");

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, rab.Commit());
            // The second commit changes nothing, so only one call is expected below, in line with
            // Commit_SendsOnlyWhatChangedSinceTheLastCommit.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, rab.Commit());

            // The cast gives both branches of the conditional one type that exposes Calls.
            var rnc = sr3420 != null ? (AirAccessHSRNCAPI)sr3420.CN.RNC[1] : e2010.UTRAN.RNC[1];
            // The rates appear as the numbers 18 and 21. The entry, type, traffic class and SSD
            // arguments are fixed by the step, not taken from the XML.
            Assert.Equal(new[] { "SetRABEntryParams(AAHS_RAB_ENTRY_1,AAHS_RAB_TYPE_MULTIPLE,AAHS_TRAFFIC_CLASS_BACKGROUND,AAHS_SSD_LOOPED_BACK,18,21)" }, rnc.Calls);
        }

        [Fact]
        public void MACe_HICHPatternIsActivatedOnlyDuringADPCHCall()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            // DLS cell 2 belongs to NodeB 2, which is fetched below.
            var hich = Build<WCell.ConfigureHICHCustomPattern>(dls.SS.UMTS.WCDMA.Cell[2], "");
            var nodeB = sr3420.CN.RNC[1].NodeB[2];

            // no call: the pattern is stored, not activated
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, hich.Commit(1, 2, new[] { "ACK", "NACK" }));
            Assert.Single(nodeB.Calls);
            Assert.StartsWith("SetHICHCustomPattern(1,", nodeB.Calls[0]);
            // The pattern's two entries arrive as bytes padded with zeros to sixteen; the exact
            // bytes are pinned.
            Assert.EndsWith(",01-03-00-00-00-00-00-00-00-00-00-00-00-00-00-00)", nodeB.Calls[0]);

            // A connected DPCH call is the condition for activation.
            sr3420.CallState = AAHS_CALL_STATE_ENUM.AAHS_CALL_STATE_CONNECTED;
            sr3420.CallType = AAHS_CALL_TYPES_ENUM.AAHS_CALL_TYPES_DPCH;
            // A Commit with no arguments reuses the stored pattern and now adds exactly one
            // activation call.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, hich.Commit());
            Assert.Equal(2, nodeB.Calls.Count);
            Assert.StartsWith("ActivateMACeCustomPattern(", nodeB.Calls[1]);
        }

        [Fact]
        public void MACe_HICHPatternIsTheSR3420sOwnSetting()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(true, out sr3420, out e2010);
            var hich = Build<WCell.ConfigureHICHCustomPattern>(dls.SS.UMTS.WCDMA.Cell[0], "");

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, hich.Commit(1, 2, new[] { "ACK", "NACK" }));

            // On B series, NodeB 1, which DLS cell 0 maps to, records nothing: the pattern is sent
            // only to the SR3420.
            Assert.Empty(e2010.UTRAN.RNC[1].NodeB[1].Calls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void NASAuthentication_RejectOfTheAuthenticationReachesTheCell(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);
            // DLS cell 1 maps to NodeB 1 cell 2.
            var auth = Build<WCell.ConfigureAuthResponse>(dls.SS.UMTS.WCDMA.Cell[1], "");

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, auth.Commit(WCell.CustomizeAuthResponse.MMCustomizeRequestEnum.RSP_REJECT,
                                                                WCell.CustomizeAuthResponse.MMRejectCauseEnum.MM_MSG_ADV_CAUSE_NETWORK_FAILURE));

            // The customize type and reject cause arrive as one hyphenated byte string.
            Assert.Equal(new[] { "SetAdversarialModeParams(02-02-01-02-11)" }, NodeB(sr3420, e2010, 1).Cell[2].Calls);
        }

        [Fact]
        public void CellPower_CommonChannelGainsReachTheCell()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);

            // Only a Q-series run; the two gains go to DLS cell 0, that is NodeB 1 cell 1.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.Cell[0].ConfigureCommonPhysicalChannelGains.Commit(-10.0, -14.0));

            // Contains rather than an exact list, so other calls on the cell don't fail the test.
            // -10.0 is recorded as -10.
            Assert.Contains("SetCommonChannelGain(AAHS_HS_PDSCH_COMMON_CHANNEL,-10)", sr3420.CN.RNC[1].NodeB[1].Cell[1].Calls);
            Assert.Contains("SetCommonChannelGain(AAHS_HS_SCCH_COMMON_CHANNEL,-14)", sr3420.CN.RNC[1].NodeB[1].Cell[1].Calls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CompressedMode_FDDGapsAreWrittenThenSwitchedOn(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);
            var cm = dls.SS.UMTS.WCDMA.InitiateEnableCompressedMode;
            // Commit stores the settings for the FDD purpose only; nothing is sent until Invoke.
            // The casts feed plain numbers in as enum values.
            cm.Commit(CM.WCDMA_COMP_MODE_MEASUREMENT_PURPOSE_ENUM.FDD, 5, CM.WCDMA_COMP_MODE_TGSN_ENUM.TGSN_4, (CM.WCDMA_COMP_MODE_TGL_ENUM)7, (CM.WCDMA_COMP_MODE_TGL_ENUM)7,
                      0, 1, (CM.WCDMA_COMP_MODE_FRAME_TYPE_ENUM)0, 0.0, 0.0, 0.0, 0.0, (CM.WCDMA_COMP_MODE_RPP_TYPE_ENUM)0, (CM.WCDMA_COMP_MODE_ITP_TYPE_ENUM)0);

            // Invoke with only the first flag true enables a single gap pattern.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, cm.Invoke(true, false, false));

            var rnc = sr3420 != null ? (AirAccessHSRNCAPI)sr3420.CN.RNC[1] : e2010.UTRAN.RNC[1];
            // One pattern gives four calls: its parameters, its power control settings, the
            // pattern count, and the on switch.
            Assert.Equal(4, rnc.Calls.Count);
            // The settings go to slot 1 in the order given to Commit: 5, TGSN_4 as 4, the two TGLs
            // of 7, then 0 and 1.
            Assert.Equal("SetTGPSParams(AAHS_TGPS_1,0,AAHS_COMP_TGMP_MEASURE_FDD,5,4,7,7,0,1)", rnc.Calls[0]);
            Assert.StartsWith("SetTGPSPowerControlParams(AAHS_TGPS_1,", rnc.Calls[1]);
            // SetNumTGPS takes one less than the number of patterns, so one pattern gives 0;
            // compare 2 for three patterns in
            // CompressedMode_ThreePurposesFillTheThreePatternSlots.
            Assert.Equal(new[] { "SetNumTGPS(0)", "SetTGPSState(AAHS_BOOL_ON_OFF_TRUE)" }, rnc.Calls.GetRange(2, 2));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CompressedMode_DisableSwitchesTheGapsOff(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);

            // Disabling needs no parameters and sends only the state switch.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.DisableCompressedMode.Invoke());

            var rnc = sr3420 != null ? (AirAccessHSRNCAPI)sr3420.CN.RNC[1] : e2010.UTRAN.RNC[1];
            Assert.Equal(new[] { "SetTGPSState(AAHS_BOOL_ON_OFF_FALSE)" }, rnc.Calls);
        }

        [Fact]
        public void CompressedMode_NeedsOneToThreeMeasurementPurposes()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            var cm = dls.SS.UMTS.WCDMA.InitiateEnableCompressedMode;

            // The four-flag overload with no purpose selected, and with all four selected, must
            // both throw DLSError.
            Assert.Throws<DLSError>(() => cm.Invoke(false, false, false, false));
            Assert.Throws<DLSError>(() => cm.Invoke(true, true, true, true));
            // Nothing is recorded, which shows both refusals happen before anything is sent.
            Assert.Empty(((AirAccessHSRNCAPI)sr3420.CN.RNC[1]).Calls);
        }

        [Fact]
        public void CompressedMode_ThreePurposesFillTheThreePatternSlots()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            var cm = dls.SS.UMTS.WCDMA.InitiateEnableCompressedMode;

            // Settings are stored for the GSM_BSIC purpose using default parameters.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, cm.Commit(CM.WCDMA_COMP_MODE_MEASUREMENT_PURPOSE_ENUM.GSM_BSIC, new CM.EnableCompressedModeParams()));
            // Three flags fill slots 1 to 3, each with a parameters call and a power control call,
            // so calls 0 to 5 are the patterns.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, cm.Invoke(true, true, true));

            var calls = ((AirAccessHSRNCAPI)sr3420.CN.RNC[1]).Calls;
            // Call 4 is the third pattern's parameters, in slot 3, carrying the GSM_BSIC purpose.
            Assert.StartsWith("SetTGPSParams(AAHS_TGPS_3,0,AAHS_COMP_TGMP_MEASURE_GSM_BSIC,", calls[4]);
            // Calls 6 and 7 follow the six pattern calls; three patterns give SetNumTGPS(2).
            Assert.Equal(new[] { "SetNumTGPS(2)", "SetTGPSState(AAHS_BOOL_ON_OFF_TRUE)" }, calls.GetRange(6, 2));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void DRXCycle_UTRANDRXCycleLengthReachesTheRNC(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);

            // The enum member UTRAN_DRX_LEN_8 is expected to map to AAHS_UTRAN_DRX_CYCLE_LEN_8 on
            // either tree.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.ConfigureUTRANDRXCycleLength.Commit(DevelopmentLibraryServices.SS.UMTS.WCDMA.ConfigureUTRANDRXCycleLength.UTRAN_DRX_CYCLE_LEN_ENUM.UTRAN_DRX_LEN_8));

            var rnc = sr3420 != null ? (AirAccessHSRNCAPI)sr3420.CN.RNC[1] : e2010.UTRAN.RNC[1];
            Assert.Equal(new[] { "SetUTRANDRXCycleLength(AAHS_UTRAN_DRX_CYCLE_LEN_8)" }, rnc.Calls);
        }

        [Fact]
        public void CallState_AGSMCallIsReportedBeforeTheWCDMACall()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(true, out sr3420, out e2010);
            // Dual mode means both networks run. The GERAN side is put in a connected CS call,
            // while the WCDMA side keeps its defaults.
            e2010.NetworkConfiguration = eAirAccessInterfaces.eAANetworkConfigEnum.eOperatingIn3G2GInDualMode;
            e2010.GERAN.NEAPI.CallState = GERAN_CALL_STATE_ENUM.GERAN_CALL_STATE_CS_CONNECTED;
            var state = dls.SS.UMTS.CallState;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, state.Query());

            // With a GSM CS call connected, the query reports GSM technology, taking precedence
            // over WCDMA.
            Assert.Equal(DevelopmentLibraryServices.SS.UMTS.UMTS.UMTS_TECHNOLOGIES_ENUM.UMTS_TECHNOLOGY_GSM, state.Technology);
            Assert.True(state.VoiceCallActive);
            Assert.False(state.DataCallActive);
        }

        [Fact]
        public void CallState_AConnectedSR3420VoiceCallIsAWCDMAVoiceCall()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            // A connected call of the 12.2 kbps type is expected to read as a WCDMA voice call.
            sr3420.CallState = AAHS_CALL_STATE_ENUM.AAHS_CALL_STATE_CONNECTED;
            sr3420.CallType = AAHS_CALL_TYPES_ENUM.AAHS_CALL_TYPES_12_2KBPS;
            var state = dls.SS.UMTS.CallState;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, state.Query());

            Assert.Equal(DevelopmentLibraryServices.SS.UMTS.UMTS.UMTS_TECHNOLOGIES_ENUM.UMTS_TECHNOLOGY_WCDMA, state.Technology);
            Assert.True(state.VoiceCallActive);
            // This test checks DataCallInactive, where the GSM test checks DataCallActive.
            Assert.True(state.DataCallInactive);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ClearUEInformation_ReachesTheUE(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);

            // Clearing takes no parameters and sends a single call to the UE object of whichever
            // tree is connected.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.ClearUEInformation.Invoke());

            var ue = sr3420 != null ? sr3420.UE : e2010.UE.UTRANInfo;
            Assert.Equal(new[] { "ClearUEInformation()" }, ue.Calls);
        }

        [Fact]
        public void SoftHandover_TheTargetCellIsAddedAndRemovedOnItsNodeB()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);

            // The step takes the DLS cell index, 3, and should land on NodeB 2 cell 2.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.AddCelltoSoftHandover.Invoke(3));

            Assert.Contains("AddCellToHandover(AAHS_SOFT_HANDOVER)", NodeB(sr3420, e2010, 2).Cell[2].Calls);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.RemoveCellfromSoftHandover.Invoke(3));

            // Removal is the second call recorded on that cell, right after the add.
            Assert.Equal("DeleteCellFromHandover(AAHS_SOFT_HANDOVER)", NodeB(sr3420, e2010, 2).Cell[2].Calls[1]);
        }

        [Fact]
        public void ValidationMode_SendsNothingToTheEmulator()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            // Validation mode still runs the steps but must keep every call from reaching the
            // emulator.
            dls.ControlMode = DLSMain.DLSControlModeEnum.VALIDATION_MODE;

            // The results of both calls are not checked here; only the absence of recorded calls
            // is.
            dls.SS.UMTS.WCDMA.ConfigureUTRANDRXCycleLength.Commit(DevelopmentLibraryServices.SS.UMTS.WCDMA.ConfigureUTRANDRXCycleLength.UTRAN_DRX_CYCLE_LEN_ENUM.UTRAN_DRX_LEN_8);
            dls.SS.UMTS.WCDMA.InitiateEnableCompressedMode.Invoke(true, false, false);

            Assert.Empty(((AirAccessHSRNCAPI)sr3420.CN.RNC[1]).Calls);
        }

        [Fact]
        public void TestModeCall_TheRadioBearerTestModeSwitchesTheSR3420sApplication()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);

            // FRC test mode switches the SR3420 application to test mode.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.RadioBearerTestMode.Commit(DevelopmentLibraryServices.SS.UMTS.WCDMA.RadioBearerTestMode.RBModeEnum.TEST_MODE_FRC));
            Assert.Equal(AAHS_APP_MODE_ENUM.AAHS_APP_MODE_TEST, sr3420.AppMode);

            // NORMAL_MODE switches the application back to normal.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.RadioBearerTestMode.Commit(DevelopmentLibraryServices.SS.UMTS.WCDMA.RadioBearerTestMode.RBModeEnum.NORMAL_MODE));
            Assert.Equal(AAHS_APP_MODE_ENUM.AAHS_APP_MODE_NORMAL, sr3420.AppMode);
        }

        [Fact]
        public void EmergencySMS_TheSMSTheUESentIsReadOnce()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            var query = dls.SS.UMTS.NAS.GetEmergencySMSDetails;
            // The text and address are encoded as UTF-8 bytes, and each length is given alongside
            // its byte array.
            var text = System.Text.Encoding.UTF8.GetBytes("help");
            // The SMS is enqueued on sr3420.ReceivedSMS as if the UE had sent it.
            sr3420.ReceivedSMS.Enqueue(new AAHS_STRUCT_SMS_MSG { byAddr = System.Text.Encoding.UTF8.GetBytes("112"), nAddrLen = 3, byTxt = text, nTxtLen = text.Length });

            // The query takes the queued SMS and decodes the address and the text.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, query.Query());
            Assert.True(query.IsSMSReceived);
            Assert.Equal("112", query.SourceAddress);
            Assert.Equal("help", query.MsgContent);

            // nothing more sent: the query finds no SMS
            Assert.Equal(DLSResultEnum.DLS_ERROR, query.Query());
            Assert.False(query.IsSMSReceived);
        }

        static object[] RrcMessage(int type, int nodeB, int cell)
        {
            // The message type goes at position 0, the NodeB id at 3, the cell at 4, and the
            // message bytes last. The other values stay fixed in every message.
            return new object[] { type, 0, 1, nodeB, cell, 2, 0, 0, 100, 3, new byte[] { 1, 2, 3 } };
        }

        [Fact]
        public void RRCSignalling_TheQueueKeepsWhatTheUTSReportsWhileLogging()
        {
            // No emulator is connected here; reports come in through the static
            // WCDMANEInst.Report.
            var dls = new DLSMain();
            var queue = dls.SS.UMTS.WCDMA.LogRRCSignalingQueue;
            int index;

            // not logging yet: nothing is kept
            WCDMANEInst.Report(WCDMANEInst.UTRAN_RRC_PROTOCOL_INFO, DateTime.Now, RrcMessage(5, 1, 1));
            // Logging is kept under the name "tc", which every later queue call has to use.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, queue.StartLogging("tc"));
            WCDMANEInst.Report(WCDMANEInst.UTRAN_RRC_PROTOCOL_INFO, DateTime.Now, RrcMessage(7, 1, 2));
            WCDMANEInst.Report(WCDMANEInst.UTRAN_RRC_PROTOCOL_INFO, DateTime.Now, RrcMessage(9, 2, 1));

            // Only the two messages reported after StartLogging are kept; the type 5 report from
            // before is dropped.
            Assert.Equal(2, queue.Count("tc"));
            // With LOG_CHAN_Any and -1, -1, the search matches the type 9 message sent on NodeB 2,
            // cell 1.
            var found = queue.FindMessage("tc", 9, RRCQ.LogicalChannel.LOG_CHAN_Any, -1, -1, out index);
            // index is zero-based, so 1 is the second kept message.
            Assert.Equal(1, index);
            Assert.Equal(2, found.nodeBId);
            Assert.Equal(new byte[] { 1, 2, 3 }, found.messageData);

            // a search that finds nothing says so by the index
            queue.FindMessage("tc", 5, RRCQ.LogicalChannel.LOG_CHAN_Any, -1, -1, out index);
            // Type 5 was reported before logging began, so it was never kept.
            Assert.Equal(-1, index);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, queue.StopLogging("tc"));
            // Stopping a queue that is already stopped throws DLSException, not DLSError.
            Assert.Throws<DLSException>(() => queue.StopLogging("tc"));
        }

        [Fact]
        public void MAChs_CustomCQIToTFRCTablesAreSentOnlyForTheCustomMapping()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            var cqi = Build<WCell.ConfigureCQItoTFRCMapping>(dls.SS.UMTS.WCDMA.Cell[0], "<CQIMappingType>CQIMappingType_Default</CQIMappingType>");
            var nodeB = sr3420.CN.RNC[1].NodeB[1];
            // The table is read and written back unchanged, so it passes the setter's checks. With
            // the default mapping the table is still not sent.
            cqi.UECat1to6_CustomCQI = cqi.UECat1to6_CustomCQI;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, cqi.Commit());
            // With the default mapping only the scheduler state, 0, is sent.
            Assert.Equal(new[] { "SetMAChsCustomSchedulerState(0)" }, nodeB.Calls);

            cqi.CQIMappingType = WCell.ConfigureCQItoTFRCMapping.CQIMappingTypeEnum.CQIMappingType_Custom;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, cqi.Commit());
            Assert.Equal("SetMAChsCustomSchedulerState(1)", nodeB.Calls[1]);
            // 30 CQI rows for each of the 7 category groups, the first for categories 1-6 (sent as 6)
            Assert.Equal(2 + 7 * 30, nodeB.Calls.Count);
            // The first row's leading bytes are pinned; the rest of the row is left unchecked.
            Assert.StartsWith("SetCQItoTFRCMapping(02-06-01-", nodeB.Calls[2]);
        }

        [Fact]
        public void MAChs_ARefusedCustomCQITableKeepsTheStoredOne()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            var cqi = Build<WCell.ConfigureCQItoTFRCMapping>(dls.SS.UMTS.WCDMA.Cell[0], "");
            var stored = cqi.UECat1to6_CustomCQI;
            var badRow = cqi.UECat1to6_CustomCQI;
            // Setting column 3 of the first row to 1 puts a power offset above the allowed 0.
            badRow[0, 3] = 1; // power offsets run from 0 down to -15

            // A 29 by 4 array has the wrong number of rows and is refused.
            Assert.Throws<DLSError>(() => cqi.UECat1to6_CustomCQI = new int[29, 4]);
            Assert.Throws<DLSError>(() => cqi.UECat1to6_CustomCQI = badRow);

            // After both refusals the getter still yields the table held before them.
            Assert.Equal(stored, cqi.UECat1to6_CustomCQI);

            // the category 7-8 and 9 tables are kept in the same way
            var stored7and8 = cqi.UECat7and8_CustomCQI;
            var stored9 = cqi.UECat9_CustomCQI;
            Assert.Throws<DLSError>(() => cqi.UECat7and8_CustomCQI = new int[29, 4]);
            Assert.Throws<DLSError>(() => cqi.UECat9_CustomCQI = new int[29, 4]);
            Assert.Equal(stored7and8, cqi.UECat7and8_CustomCQI);
            Assert.Equal(stored9, cqi.UECat9_CustomCQI);

            // and so are the category 10, 11-12, 13 and 14 tables
            Action<Func<int[,]>, Action<int[,]>> keeps = (get, set) => { var kept = get(); Assert.Throws<DLSError>(() => set(new int[29, 4])); Assert.Equal(kept, get()); };
            keeps(() => cqi.UECat10_CustomCQI, t => cqi.UECat10_CustomCQI = t);
            keeps(() => cqi.UECat11and12_CustomCQI, t => cqi.UECat11and12_CustomCQI = t);
            keeps(() => cqi.UECat13_CustomCQI, t => cqi.UECat13_CustomCQI = t);
            keeps(() => cqi.UECat14_CustomCQI, t => cqi.UECat14_CustomCQI = t);
        }

        [Fact]
        public void DTXDRX_UEDRXCycleFromTheTestCaseReachesTheNodeB()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            // DLS cell 3 maps to NodeB 2.
            var dtxdrx = Build<WCell.DTXDRXParameters>(dls.SS.UMTS.WCDMA.Cell[3], "<UE_DRX_Cycle>UE_DRX_CYCLE_SF_16</UE_DRX_Cycle>");

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dtxdrx.Commit());

            var nodeB = sr3420.CN.RNC[1].NodeB[2];
            // SetDRXParams is recorded with no arguments, so the cycle is checked through the
            // NodeB's DRXParams instead.
            Assert.Contains("SetDRXParams()", nodeB.Calls);
            // The XML member UE_DRX_CYCLE_SF_16 should end up as AAHS_UE_DRX_CYCLE_SF_16.
            Assert.Equal(AAHS_UE_DRX_CYCLE_ENUM.AAHS_UE_DRX_CYCLE_SF_16, nodeB.DRXParams.ue_drx_cycle);
        }

        [Fact]
        public void MAChsStatistics_TheAverageRateIsReadOnlyWhileCollecting()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            var stats = dls.SS.UMTS.WCDMA.LogMAChsStatistics;

            // The query refuses to run before StartLogging.
            Assert.Throws<DLSError>(() => stats.Query());

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, stats.StartLogging());
            // StartLogging turns on MAChs collection on the SR3420's statistics object.
            Assert.True(sr3420.Stats.MAChsCollecting);
            sr3420.Stats.MAChsAverageDataRate = 3.6e6;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, stats.Query());
            // PhysicalThroughput is the average data rate read back unchanged.
            Assert.Equal(3.6e6, stats.PhysicalThroughput);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, stats.StopLogging());
            // Stopping ends with a clear-data call, and after that the query is refused again.
            Assert.Equal("SetMAChsStatistics(AAHS_STATS_OPERATION_CLEAR_DATA,0)", sr3420.Stats.Calls[sr3420.Stats.Calls.Count - 1]);
            Assert.Throws<DLSError>(() => stats.Query());
        }

        [Fact]
        public void TestModeFRC_TheFRCRABIsSetOnlyInFRCTestMode()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            var rnc = (AirAccessHSRNCAPI)sr3420.CN.RNC[1];

            // normal mode: the FRC rates are refused
            Assert.ThrowsAny<Exception>(() => Build<WCell.ConfigureTestModeFRCConfiguration>(dls.SS.UMTS.WCDMA.Cell[0], "<ULDataRate>UL_DATA_RATE_HSUPA</ULDataRate>"));

            dls.SS.UMTS.WCDMA.RadioBearerTestMode.Commit(DevelopmentLibraryServices.SS.UMTS.WCDMA.RadioBearerTestMode.RBModeEnum.TEST_MODE_FRC);
            // After switching to FRC mode the same XML builds without error.
            var frc = Build<WCell.ConfigureTestModeFRCConfiguration>(dls.SS.UMTS.WCDMA.Cell[0], "<ULDataRate>UL_DATA_RATE_HSUPA</ULDataRate>");
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, frc.Commit());

            // The HSUPA UL rate appears as 22, the same slot where the PS RAB test had 18.
            Assert.Equal(new[] { "SetRABEntryParams(AAHS_RAB_ENTRY_1,AAHS_RAB_TYPE_MULTIPLE,AAHS_TRAFFIC_CLASS_BACKGROUND,AAHS_SSD_LOOPED_BACK,22,21)" }, rnc.Calls);
        }

        [Fact]
        public void TestModeFRC_ACommitRefusedBeforeFRCModeIsSentOnceFRCModeIsSet()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            var rnc = (AirAccessHSRNCAPI)sr3420.CN.RNC[1];
            // The step is built with no properties, so it commits its default rates.
            var frc = Build<WCell.ConfigureTestModeFRCConfiguration>(dls.SS.UMTS.WCDMA.Cell[0], "");

            // In normal mode the commit throws, and nothing is recorded.
            Assert.Throws<DLSError>(() => frc.Commit());
            dls.SS.UMTS.WCDMA.RadioBearerTestMode.Commit(DevelopmentLibraryServices.SS.UMTS.WCDMA.RadioBearerTestMode.RBModeEnum.TEST_MODE_FRC);
            // Once FRC mode is set, the same step object commits its values; the default UL rate
            // appears as 34.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, frc.Commit());

            Assert.Equal(new[] { "SetRABEntryParams(AAHS_RAB_ENTRY_1,AAHS_RAB_TYPE_MULTIPLE,AAHS_TRAFFIC_CLASS_BACKGROUND,AAHS_SSD_LOOPED_BACK,34,21)" }, rnc.Calls);
        }

        [Fact]
        public void Commit_SendsOnlyWhatChangedSinceTheLastCommit()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            var gains = dls.SS.UMTS.WCDMA.Cell[0].ConfigureDPCHGains;
            var cell = sr3420.CN.RNC[1].NodeB[1].Cell[1];

            // The first commit sends all three gains.
            gains.Commit(-15, -5, -8);
            // Nothing has changed, so this commit succeeds without a new call.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, gains.Commit());
            Assert.Single(cell.Calls);

            // DPCHMax is the second value in the call, so -5 becomes -6.
            gains.DPCHMax = -6;
            gains.Commit();
            Assert.Equal(2, cell.Calls.Count);
            // The whole gain set is sent again, not only the changed value.
            Assert.Equal("SetDPCHGains(-15,-6,-8,-8)", cell.Calls[1]);
        }

        [Fact]
        public void Commit_WithNoEmulatorConnectedIsAnError()
        {
            // Without Connect no wrapper exists, and the commit must throw DLSError rather than
            // succeed silently.
            var dls = new DLSMain();
            Assert.Throws<DLSError>(() => dls.SS.UMTS.WCDMA.Cell[0].ConfigureDPCHGains.Commit(-15, -5, -8));
        }
    }
}
