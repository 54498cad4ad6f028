using AirAccessHSLib;
using DevelopmentLibraryServices;
using eAirAccess.API;
using Miroria.AirAccessLib30;
using Xunit;
using C2K = DevelopmentLibraryServices.SS.C2K;
using WCell = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// The UMTS and C2K jobs as the test manager reaches them (DLSMain.SS, DLSUtilities'
    /// getters): steps nothing created or left empty, and queries and settings that reported the
    /// wrong outcome, against the E2010, SR3420 and SR3452 stand-ins.
    /// </summary>
    public class SSJobsTestsUmtsC2kSteps
    {
        // The UMTS node hands out ConfigureGGSN.
        [Fact]
        public void GGSN_TheUMTSNodesStepSendsTheUEAddressAndDNSToTheGGSN()
        {
            DLSMain dls;
            eAirAccessAPI e2010 = SSCoreNetworkTests.E2010(out dls);

            // The three strings go in Commit's order: UE address, then primary DNS, then secondary
            // DNS. Swapping the last two would swap the servers on the GGSN.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.ConfigureGGSN.Commit("10.1.2.3", "10.1.2.1", "10.1.2.2"));

            var ip = e2010.CoreNetwork.GGSN.IPParams;
            Assert.Equal("10.1.2.3", ip[AAHS_IP_ADDRESS_ENUM.AAHS_IPV4_UE_ADDR]);
            Assert.Equal("10.1.2.1", ip[AAHS_IP_ADDRESS_ENUM.AAHS_IPV4_UE_DNS_PRIM]);
            Assert.Equal("10.1.2.2", ip[AAHS_IP_ADDRESS_ENUM.AAHS_IPV4_UE_DNS_SEC]);
        }

        // The NAS node hands out the IMS media gateway steps.
        [Fact]
        public void IPMultimediaMGW_TheNASNodeOpensTheGatewayAndReadsWhereItReceives()
        {
            DLSMain dls;
            eAirAccessAPI e2010 = SSCoreNetworkTests.E2010(out dls);
            var nas = dls.SS.UMTS.NAS;
            // Invoke passes State through as it is, so the expected call carries the AAHS_TRUE set
            // here.
            nas.InitiateOpenIPMultimediaMGW.State = AAHS_BOOL.AAHS_TRUE;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, nas.InitiateOpenIPMultimediaMGW.Invoke());
            Assert.Equal(new[] { "OpenImMgw(AAHS_TRUE)" }, e2010.UTRAN.NAS.Calls);

            e2010.UTRAN.NAS.ImMgwRegistered = AAHS_BOOL.AAHS_TRUE;
            e2010.UTRAN.NAS.ImMgwInformation = new AAHS_STRUCT_RTP_CONNECTION_INFO { IsIpV4 = AAHS_BOOL.AAHS_TRUE, IpV4Addr = new byte[] { 10, 0, 0, 7 }, IpV6Addr = new byte[0], PORT = 5004 };
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, nas.GetIPMultimediaMGWInformation.Query());
            Assert.False(nas.GetIPMultimediaMGWInformation.Error);
            Assert.Equal("10.0.0.7", nas.GetIPMultimediaMGWInformation.IpV4Addr);
        }

        // The paging DRX cycle goes out as a SIB1 element, the reselection parameters as SIB3 elements.
        [Fact]
        public void PagingDRXCycleAndReselection_WhatTheUserSetsReachesTheCellsSystemInformation()
        {
            var dls = new DLSMain();
            dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES;
            var sr3420 = new AirAccessHSAPIClass();
            // Q series with the AAHS control application routes the cell steps to the SR3420
            // object built here, with no E2010 involved.
            dls.m_AAHSWrapper = new AAHSWrapper(sr3420) { m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.AAHS };
            var utilities = new DLSUtilities(dls);
            // Cell index 2 lands on RNC 1, NodeB 1, Cell 2 of the SR3420, as the expected calls
            // below show.
            var drx = (WCell.PagingDRXCycle)utilities.GetSys_UMTS_WCDMA_Cell_RRC_API_Object(2, DLSUtilities.UMTSWCDMACELLRRCAPIObjectEnum.PAGING_DRX_CYCLE);
            var reselection = (WCell.ReselectionParameters)utilities.GetSys_UMTS_WCDMA_Cell_RRC_API_Object(2, DLSUtilities.UMTSWCDMACELLRRCAPIObjectEnum.RESELECTION_PARAMS);
            drx.SIBField = "cn-DRX-CycleLengthCoeff";
            drx.FieldValue = 7;
            // Occurrence goes out as the third argument. The reselection step keeps its default
            // occurrence, which is sent as 1.
            drx.Occurrence = 2;
            reselection.SIBField = "q-Hyst-l-S";
            reselection.FieldValue = 4;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, drx.Commit());
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, reselection.Commit());

            // The calls follow the commit order: SIB1 for the DRX coefficient, then SIB3 for the
            // hysteresis.
            Assert.Equal(new[] { "SetSIBIEContents(SIB1,cn-DRX-CycleLengthCoeff,2,7)", "SetSIBIEContents(SIB3,q-Hyst-l-S,1,4)" },
                sr3420.CN.RNC[1].NodeB[1].Cell[2].Calls);
        }

        // A UE found dormant once is not reported dormant when it is active.
        [Fact]
        public void IsStateDormant_AnActiveUEIsAnErrorAfterADormantAnswer()
        {
            DLSMain dls;
            eAirAccessAPI e2010 = SSCoreNetworkTests.E2010(out dls);
            var dormant = dls.SS.C2K.IsStateDormant;
            // With a zero timeout each Query reads the HSGW state once, so the Active case is
            // answered at once.
            dormant.Timeout = 0;

            e2010.CoreNetwork.HSGW.State = (int)C2K.HSGWState.HSGWStateEnum.HSGWState_Dormant;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dormant.Query());
            Assert.False(dormant.Error);

            e2010.CoreNetwork.HSGW.State = (int)C2K.HSGWState.HSGWStateEnum.HSGWState_Active;
            // The earlier dormant answer is not kept. This query returns DLS_ERROR and sets Error.
            Assert.Equal(DLSResultEnum.DLS_ERROR, dormant.Query());
            Assert.True(dormant.Error);
        }

        // QueryType starts a search of the results queue; with no negotiation there, Error says so.
        [Fact]
        public void VSNCPDetails_FindFirstReadsTheNegotiationAndReportsAnEmptyQueue()
        {
            DLSMain dls;
            eAirAccessAPI e2010 = SSCoreNetworkTests.E2010(out dls);
            var vsncp = (C2K.VSNCPDetails)new DLSUtilities(dls).GetSys_C2K_API_Object(DLSUtilities.C2KAPIObjectEnum.VSNCP_DETAILS);

            vsncp.QueryType = C2K.VSNCPDetails.QueryTypeEnum.FindFirstResult;
            // On an empty results queue the search call itself succeeds, and only Error reports
            // that nothing was found.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, vsncp.Query());
            Assert.True(vsncp.Error);

            var details = new string[21];
            details[1] = "ims";
            // The attach entry comes first so the negotiation sits at queue position 2, which
            // QueryPosition must report.
            e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_EPSAttach, "2026-12-14 10:00:00", "", true);
            e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_VSNCPNegotiation, "2026-12-14 10:00:01", "", true);
            // The details are PDN type, a long, attach type, then a 21-element string array whose
            // index 1 is the APN proposed by the network. PDN type 2 reads back as IPv4v6.
            e2010.ResultsQ.VSNCPNegotiationDetails = new object[] { (AAPDNTypeEnum)2, 5L, (AAAttachTypeEnum)1, details };
            // QueryType is set again so the search starts over from the head of the queue.
            vsncp.QueryType = C2K.VSNCPDetails.QueryTypeEnum.FindFirstResult;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, vsncp.Query());
            Assert.False(vsncp.Error);
            Assert.Equal(2u, vsncp.QueryPosition);
            Assert.Equal("ims", vsncp.APNProposedByNetwork);
            Assert.Equal(C2K.VSNCPDetails.PDNTypeEnum.IPv4v6, vsncp.PDNType);
        }

        // The transmit cycle and signature go into the QuickConfig message with OtherRATAvailable.
        [Fact]
        public void QuickConfig_AllThreeOtherRATFieldsReachTheSectorOnBothPlatforms()
        {
            DLSMain dls;
            AirAccessAPI sr3452 = SSC2KTests.SR3452(out dls);
            var quickConfig = (C2K.eAN.DOSector.QuickConfigMessage)new DLSUtilities(dls).GetSys_C2K_SECTOR_LAYER3_API_Object(1, 1, DLSUtilities.C2KSECTORLAYER3APIObjectEnum.QUICK_CONFIG_MESSAGE);
            // On the SR3452 the sector indices 1,1 address AN[1].DOSector[1] directly.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, quickConfig.Commit(1, 5, 9));
            var fields = sr3452.AN[1].DOSector[1].GetOverheadMessage(AADOOverheadMsgEnum.AADOOverheadMsg_QuickConfig).Fields;
            Assert.Equal(5, fields["OtherRATTxCycle[1,1,1,1]"]);
            Assert.Equal(9, fields["OtherRATSignature[1,1,1,1]"]);

            eAirAccessAPI e2010 = SSCoreNetworkTests.E2010(out dls);
            // On the E2010 the node indices are zero-based, so eAN[0].DOSector[0] writes
            // eAN[1].DOSector[1].
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.C2K.eAN[0].DOSector[0].LAYER3.QuickConfigMessage.Commit(1, 6, 3));
            fields = e2010.CDMA.eAN[1].DOSector[1].GetOverheadMessage(AADOOverheadMsgEnum.AADOOverheadMsg_QuickConfig).Fields;
            // The three Commit arguments land in order: Available, TxCycle, Signature.
            Assert.Equal(new object[] { 1, 6, 3 }, new[] { fields["OtherRATAvailable[1,1,1,1]"], fields["OtherRATTxCycle[1,1,1,1]"], fields["OtherRATSignature[1,1,1,1]"] });
        }

        // A queue whose events lack the IE is a miss, however the events passed.
        [Fact]
        public void QoSIndicationIE_APassedEventWithoutTheIEIsAMiss()
        {
            DLSMain dls;
            eAirAccessAPI e2010 = SSCoreNetworkTests.E2010(out dls);
            var query = dls.SS.UMTS.WCDMA.QueryQoSIndicationIE;

            // This event passed, but its details lack the Signal Indication text, so Error stays
            // set.
            e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_AAHSTestEvent, "t1", "PDP context", true);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, query.Query());
            Assert.True(query.Error);

            e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_AAHSTestEvent, "t2", "IMS APN (Signal Indication = 1)", true);
            // The earlier event without the IE is passed over, and the matching one is reported
            // with its timestamp t2.
            query.Query();
            Assert.False(query.Error);
            Assert.Equal("t2", query.TimeStampAsString);
        }
    }
}
