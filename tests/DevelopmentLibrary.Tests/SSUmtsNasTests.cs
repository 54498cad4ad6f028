using System;
using System.Collections;
using System.Reflection;
using System.Xml;
using AirAccessHSLib;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using eAirAccess.API;
using Xunit;
using WCell = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell;
using GCell = DevelopmentLibraryServices.SS.UMTS.GSM.Cell;
using UNAS = DevelopmentLibraryServices.SS.UMTS.NAS;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// The UMTS NAS and core network steps (cell NAS, UMTS NAS, registration, GGSN, GSM cell
    /// timers and packet domain) as a test case builds them, against the E2010 (B series) and the
    /// SR3420 (Q series) stand-ins.
    /// </summary>
    public class SSUmtsNasTests
    {
        /// <summary>
        /// A DLS on a B-series platform with the E2010 present, or on a Q-series platform with the
        /// SR3420 present, connected as the platform does it. Returns the emulator's API object.
        /// </summary>
        internal static DLSMain Connect(bool bSeries, out eAirAccessAPI e2010, out IAirAccessHSAPI sr3420)
        {
            var dls = new DLSMain();
            e2010 = null;
            sr3420 = null;
            if (bSeries)
            {
                var platform = new C8100_BSeries(dls);
                dls.SelectedPlatform = platform;
                dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES;
                // Instruments are only handed out for platforms that report them present.
                platform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.E2010S_NE] = true;
                var eaa = (CeAirAccess)platform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                e2010 = eaa.m_eAAObj = new eAirAccessAPI();
                GC.SuppressFinalize(eaa); // its finalizer pumps messages for 15 s; the tests' instances are dropped at exit
                // The wrapper must name eAirAccess as the control application for B-series calls
                // to go through the E2010.
                dls.m_AAHSWrapper = new AAHSWrapper(e2010) { m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.EAIRACCESS };
            }
            else
            {
                var platform = new C8100_QSeries(dls);
                dls.SelectedPlatform = platform;
                dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES;
                platform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.SR3420] = true;
                var aahs = new CAirAccessHS(dls);
                // The instrument table is a non-public field, reached by reflection; if it is
                // renamed, GetField returns null and GetValue throws.
                var instruments = (Hashtable)typeof(BasePlatform).GetField("m_Instruments", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(platform);
                instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR] = aahs;
                var api = new AirAccessHSAPIClass();
                // The step code reaches the SR3420 through this instance, so it must be set before
                // any step runs.
                aahs.InstrumentInstance = api;
                sr3420 = api;
            }
            return dls;
        }

        static AirAccessHSRNCAPI RNC(eAirAccessAPI e2010, IAirAccessHSAPI sr3420)
        {
            // The Q series reaches RNC 1 through its core network, the B series through the UTRAN.
            return sr3420 != null ? sr3420.CN.RNC[1] : e2010.UTRAN.RNC[1];
        }

        static GERANNEAPI GERANNE(eAirAccessAPI e2010, IAirAccessHSAPI sr3420)
        {
            // The GERAN network emulator lives at a different path on each series.
            return sr3420 != null ? sr3420.GERANNE : e2010.GERAN.NEAPI;
        }

        /// <summary>A step as the test case builds it: from its XML, under its parent node.</summary>
        static T Build<T>(object parent, string properties)
        {
            var doc = new XmlDocument();
            // The properties are pasted into the XML as they are, so they must be well-formed or
            // LoadXml throws.
            doc.LoadXml("<Steps xmlns:z='http://schemas.microsoft.com/2003/10/Serialization/'><Content><S z:Type='" + typeof(T).FullName +
                        "' z:Assembly='" + typeof(T).Assembly.FullName + "'>" + properties + "</S></Content></Steps>");
            object step = null;
            // The type and assembly attributes select the class; the parent places the step under
            // that node.
            BaseStep.FromFactory(ref step, doc.DocumentElement, typeof(BaseStep), parent);
            return (T)step;
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MobilityManagement_PLMNAreaCodesAndUpdateTimersReachTheEmulatorOnce(bool bSeries)
        {
            eAirAccessAPI e2010; IAirAccessHSAPI sr3420;
            var dls = Connect(bSeries, out e2010, out sr3420);
            // Cell 2's settings are expected on NodeB 2 below.
            var mm = Build<WCell.ConfigureMobilityManagement>(dls.SS.UMTS.WCDMA.Cell[2],
                "<MCC>310</MCC><MNC>410</MNC><LAC>7</LAC><RoutingUpdateTimer>12</RoutingUpdateTimer>");

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, mm.Commit());

            var nodeB = RNC(e2010, sr3420).NodeB[2];
            // RAC 2 and, on the RNC, T3212 6 were not in the XML; they are defaults still sent on
            // the first commit.
            Assert.Equal(new[] { "SetPLMNParams(310,410)", "SetAreaCode(AAHS_LAC,7)", "SetAreaCode(AAHS_RAC,2)" }, nodeB.Calls);
            Assert.Equal(new[] { "SetCNTimer(AAHS_CN_T3212,6)", "SetCNTimer(AAHS_CN_T3312,12)" }, RNC(e2010, sr3420).Calls);

            // what was sent is not sent again
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, mm.Commit());
            // Counts unchanged after a second commit: values already sent are not resent.
            Assert.Equal(3, nodeB.Calls.Count);
            Assert.Equal(2, RNC(e2010, sr3420).Calls.Count);
        }

        [Fact]
        public void NetworkOperationMode_ModeReachesTheCoreNetwork()
        {
            eAirAccessAPI e2010; IAirAccessHSAPI sr3420;
            var dls = Connect(true, out e2010, out sr3420);
            var nmo = Build<WCell.ConfigureNetworkOperationMode>(dls.SS.UMTS.WCDMA.Cell[0], "<NetworkMode>0</NetworkMode>");

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, nmo.Commit());

            Assert.Equal(new[] { "SetNetworkOperationMode(0)" }, e2010.UTRAN.RNC[1].Calls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AuthCipheringResponse_ARejectWithItsCauseReachesTheCell(bool bSeries)
        {
            eAirAccessAPI e2010; IAirAccessHSAPI sr3420;
            var dls = Connect(bSeries, out e2010, out sr3420);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.Cell[1].NAS.ConfigureAuthCipheringResponse.Commit(
                WCell.NAS.GMMCustomizeRequestResponseEnum.RSP_REJECT, WCell.NAS.GMMCustomizeRejectCauseEnum.MAC_FAILURE));

            // WCDMA cell 1's answer is expected on NodeB 1, cell 2.
            Assert.Equal(new[] { "SetAdversarialModeParams(02-03-02-02-14)" }, RNC(e2010, sr3420).NodeB[1].Cell[2].Calls);
        }

        [Fact]
        public void NASRequests_AttachAndPDPActivationAnswersReachTheCellAsCustomizeViewsOfOneStep()
        {
            eAirAccessAPI e2010; IAirAccessHSAPI sr3420;
            var dls = Connect(false, out e2010, out sr3420);
            var nas = dls.SS.UMTS.WCDMA.Cell[0].NAS;
            nas.CustomizeAttachRequest.Customization = WCell.NAS.GMMCustomizeRequestResponseEnum.RSP_IGNORE;

            // Customize and Configure are views of one step, so a value set through one reads back
            // through the other.
            Assert.Equal(WCell.NAS.GMMCustomizeRequestResponseEnum.RSP_IGNORE, nas.ConfigureAttachRequest.Customization);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, nas.ConfigureAttachRequest.Commit());
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, nas.ConfigurePDPContextActRequest.Commit(WCell.NAS.GMMCustomizeRequestResponseEnum.RSP_REJECT, WCell.NAS.GMMCustomizeRejectCauseEnum.NET_FAILURE));
            // Unchanged since its first commit, this attach commit sends nothing, leaving two
            // calls in all.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, nas.ConfigureAttachRequest.Commit());

            // WCDMA cell 0 is expected on NodeB 1, cell 1.
            Assert.Equal(new[] { "SetAdversarialModeParams(02-03-00-01-16)", "SetAdversarialModeParams(02-04-00-02-11)" }, sr3420.CN.RNC[1].NodeB[1].Cell[1].Calls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void GSMNASRequests_TheAttachAnswerReachesTheBTSOfTheCell(bool bSeries)
        {
            eAirAccessAPI e2010; IAirAccessHSAPI sr3420;
            var dls = Connect(bSeries, out e2010, out sr3420);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.GSM.Cell[1].NAS.ConfigureAttachRequest.Commit(
                WCell.NAS.GMMCustomizeRequestResponseEnum.RSP_REJECT, WCell.NAS.GMMCustomizeRejectCauseEnum.GPRS_SERVICE_NOT_ALLOWED));

            var bsc = bSeries ? e2010.GERAN.BSC : sr3420.GERANNE.BSC;
            // GSM cell 1 is expected on BTS 2, and BTS 1 stays untouched.
            Assert.Equal(new[] { "SetAdversarialModeParams(02-03-01-02-07)" }, bsc.BTS[2].Calls);
            Assert.Empty(bsc.BTS[1].Calls);
        }

        [Fact]
        public void PacketDomain_TheCellsDomainSettingReachesTheCoreNetwork()
        {
            eAirAccessAPI e2010; IAirAccessHSAPI sr3420;
            var dls = Connect(true, out e2010, out sr3420);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.Cell[0].NAS.ConfigurePacketDomain.Commit(false));

            Assert.Equal(new[] { "SetPacketDomainState(AAHS_DISABLED)" }, e2010.UTRAN.RNC[1].Calls);
        }

        [Fact]
        public void TMSIReallocation_IsStartedOnTheE2010sUTRANNAS()
        {
            eAirAccessAPI e2010; IAirAccessHSAPI sr3420;
            var dls = Connect(true, out e2010, out sr3420);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, Build<WCell.InitiateTMSIReallocation>(dls.SS.UMTS.WCDMA.Cell[0], "").Invoke());

            // TMSI reallocation goes to the UTRAN NAS, not to the RNC.
            Assert.Equal(new[] { "SetMMTmsiReallocation()" }, e2010.UTRAN.NAS.Calls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void GGSN_UEAddressAndDNSReachTheGGSN(bool bSeries)
        {
            eAirAccessAPI e2010; IAirAccessHSAPI sr3420;
            var dls = Connect(bSeries, out e2010, out sr3420);
            // The GGSN step hangs directly off the DLS, not off a cell.
            var ggsn = Build<DevelopmentLibraryServices.SS.UMTS.ConfigureGGSN>(dls, "<UEIPAddress>10.1.2.3</UEIPAddress><PrimaryDNS>10.1.2.1</PrimaryDNS>");

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, ggsn.Commit());

            // The B series keeps the IP parameters under its GGSN, the Q series directly under its
            // core network.
            var ip = bSeries ? e2010.CoreNetwork.GGSN.IPParams : sr3420.CN.IPParams;
            Assert.Equal("10.1.2.3", ip[AAHS_IP_ADDRESS_ENUM.AAHS_IPV4_UE_ADDR]);
            Assert.Equal("10.1.2.1", ip[AAHS_IP_ADDRESS_ENUM.AAHS_IPV4_UE_DNS_PRIM]);
            // The secondary DNS was not given, so no entry is written for it.
            Assert.False(ip.ContainsKey(AAHS_IP_ADDRESS_ENUM.AAHS_IPV4_UE_DNS_SEC));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void GSMMobilityTimers_ReachTheGERANNE(bool bSeries)
        {
            eAirAccessAPI e2010; IAirAccessHSAPI sr3420;
            var dls = Connect(bSeries, out e2010, out sr3420);
            var timers = Build<GCell.ConfigureMobilityTimers>(dls.SS.UMTS.GSM.Cell[0], "<GPRSAttachTimer>12</GPRSAttachTimer><RoutingAreaUpdateTimer>30</RoutingAreaUpdateTimer>");

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, timers.Commit());

            // The hold timer's 6 was not given; it is a default sent between the two given timers,
            // in this order.
            Assert.Equal(new[] { "SetTimer(GMM_WAITING_GPRS_ATTACH,12)", "SetTimer(MM_WAITING_TIMER_HOLD,6)", "SetTimer(GMM_WAITING_GPRS_RESUME_COMPLETE,30)" },
                GERANNE(e2010, sr3420).Calls);
        }

        [Fact]
        public void GSMMobilityTimers_AnUpdateTimerOffTheSixMinuteGridIsRefused()
        {
            eAirAccessAPI e2010; IAirAccessHSAPI sr3420;
            var dls = Connect(true, out e2010, out sr3420);

            // The setter itself refuses 31, so no commit is needed to see the error.
            Assert.Throws<DLSError>(() => Build<GCell.ConfigureMobilityTimers>(dls.SS.UMTS.GSM.Cell[0], "").LocationAreaUpdateTimer = 31);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void GSMPacketDomain_StateReachesTheGERANNE(bool bSeries)
        {
            eAirAccessAPI e2010; IAirAccessHSAPI sr3420;
            var dls = Connect(bSeries, out e2010, out sr3420);
            var domain = Build<GCell.ConfigurePacketDomain>(dls.SS.UMTS.GSM.Cell[1], "");

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, domain.Commit(true));

            Assert.Equal(new[] { "SetPacketDomainState(AAHS_ENABLED)" }, GERANNE(e2010, sr3420).Calls);
        }

        [Fact]
        public void Registration_ReportsTheWCDMACellOfTheActiveSetAndAnErrorWithoutOne()
        {
            eAirAccessAPI e2010; IAirAccessHSAPI sr3420;
            var dls = Connect(false, out e2010, out sr3420);
            var registration = dls.SS.UMTS.Registration;

            // With no active set the query flags an error and reports no cell; its return value is
            // not checked.
            registration.Query();
            Assert.True(registration.Error);
            Assert.Equal(UMTS_CELL_MAP_ENUM.None, registration.RegisteredCell);

            // An active set of 4 must read back as WCDMA cell 3.
            sr3420.UE.ActiveSet = 4;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, registration.Query());
            Assert.False(registration.Error);
            Assert.Equal(UMTS_CELL_MAP_ENUM.WCDMA_CELL3, registration.RegisteredCell);
        }

        [Fact]
        public void Registration_AGSMCellIsReportedFromBit16()
        {
            eAirAccessAPI e2010; IAirAccessHSAPI sr3420;
            var dls = Connect(true, out e2010, out sr3420);
            // Operating in 2G makes the registration read the GERAN's active cell instead of the
            // UTRAN's.
            e2010.NetworkConfiguration = eAirAccessInterfaces.eAANetworkConfigEnum.eOperatingIn2G;
            e2010.GERAN.NEAPI.ActiveCell = 2;

            dls.SS.UMTS.Registration.Query();

            Assert.Equal(UMTS_CELL_MAP_ENUM.GSM_CELL2, dls.SS.UMTS.Registration.RegisteredCell);
            // GSM cells are reported from 65536 (bit 16) up, above every WCDMA cell.
            Assert.True((int)dls.SS.UMTS.Registration.RegisteredCell >= 65536);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SMS_TheTextMessageReachesTheEmulatorWithItsDomainAndSender(bool bSeries)
        {
            eAirAccessAPI e2010; IAirAccessHSAPI sr3420;
            var dls = Connect(bSeries, out e2010, out sr3420);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.NAS.InsertSMSMessage.Invoke(UNAS.InitiateInsertSMSTextMessage.AAHS_DOMAIN_ENUM.PS, "hello", "2222"));

            // The PS domain reaches the emulator as 2; the B series records it on the UTRAN NAS,
            // the Q series on its top-level UMTS calls.
            Assert.Equal(new[] { "InsertSMSMsg(2,2222,hello)" }, bSeries ? (System.Collections.Generic.List<string>)e2010.UTRAN.NAS.Calls : sr3420.UMTSCalls);
        }

        [Fact]
        public void IPMultimediaMGW_OpensTheGatewayAndReadsWhereItReceives()
        {
            eAirAccessAPI e2010; IAirAccessHSAPI sr3420;
            var dls = Connect(true, out e2010, out sr3420);
            var open = Build<UNAS.InitiateOpenIPMultimediaMGW>(dls.SS.UMTS.NAS, "<State>AAHS_TRUE</State>");
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, open.Invoke());
            Assert.Equal(new[] { "OpenImMgw(AAHS_TRUE)" }, e2010.UTRAN.NAS.Calls);

            var info = Build<UNAS.GetIPMultimediaMGWInformation>(dls.SS.UMTS.NAS, "");
            info.Query();
            // Before the gateway registers, the query reports an error.
            Assert.True(info.Error);

            e2010.UTRAN.NAS.ImMgwRegistered = AAHS_BOOL.AAHS_TRUE;
            e2010.UTRAN.NAS.ImMgwInformation = new AAHS_STRUCT_RTP_CONNECTION_INFO { IsIpV4 = AAHS_BOOL.AAHS_TRUE, IpV4Addr = new byte[] { 10, 0, 0, 7 }, IpV6Addr = new byte[] { 0xfe, 0x80 }, PORT = 5004, SSRC = 99 };
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, info.Query());
            Assert.False(info.Error);
            Assert.Equal("10.0.0.7", info.IpV4Addr);
            // IPv6 bytes come out as uppercase hex joined by colons: { 0xfe, 0x80 } becomes
            // "FE:80".
            Assert.Equal("FE:80", info.IpV6Addr);
            Assert.Equal(5004, info.Port);
            Assert.Equal(99u, info.SSRC);
        }
    }
}
