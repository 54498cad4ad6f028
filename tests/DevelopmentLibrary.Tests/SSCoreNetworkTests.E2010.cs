using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.SS.CoreNetwork;
using DevelopmentLibraryServices.SS.Network;
using eAirAccess.API;
using Xunit;
using SIP = DevelopmentLibraryServices.SS.Network.SIPMessageDefinition;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// The core network and IMS network steps as a test case drives them (DLSMain.SS.CoreNetwork /
    /// .Network) against the E2010 stand-in. They wait, left out of the build, until CeAirAccess,
    /// C8100_BSeries and the UMTS WCDMA container (GetActiveSet) are in it.
    /// </summary>
    public partial class SSCoreNetworkTests
    {
        /// <summary>A B-series platform with the E2010 present, as the platform file sets it up.</summary>
        static eAirAccessAPI E2010(out DLSMain dls)
        {
            dls = new DLSMain();
            var platform = new C8100_BSeries(dls);
            dls.SelectedPlatform = platform;
            dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES;
            platform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.E2010S_NE] = true;
            var e2010 = (CeAirAccess)platform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            e2010.m_eAAObj = new eAirAccessAPI();
            return e2010.m_eAAObj;
        }

        [Fact]
        public void PGW_UEAddressPoolAndPCSCFAddressesReachTheE2010()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            var cn = dls.SS.CoreNetwork;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, cn.ConfigureUEIPAddressPool.Commit("10.0.0.2", "10.0.0.9", "FD00:0:0:2", "FD00:0:0:3"));
            PGWNode pgw = eAA.CoreNetwork.PGW[0];
            Assert.Equal("10.0.0.2", pgw.UEIPv4AddressStart);
            Assert.Equal("10.0.0.9", pgw.UEIPv4AddressEnd);
            Assert.Equal("FD00:0:0:3", pgw.UEIPv6PrefixEnd);
            // committed once: a second commit sends nothing again
            pgw.UEIPv4AddressStart = null;
            cn.ConfigureUEIPAddressPool.Commit();
            Assert.Null(pgw.UEIPv4AddressStart);
        }

        [Fact]
        public void PDN_ConnectionQueryReadsTheE2010AndDisconnectUsesTheESMCause()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            PDN pdn = dls.SS.CoreNetwork.PDN[0];
            PDNNode node = eAA.CoreNetwork.PGW[0].PDN[0];

            Assert.Equal(DLSResultEnum.DLS_ERROR, pdn.IsPDNConnectionCompleted.Query());
            Assert.True(pdn.IsPDNConnectionCompleted.Error);
            node.IsConnected = true;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, pdn.IsPDNConnectionCompleted.Query());
            Assert.False(pdn.IsPDNConnectionCompleted.Error);

            // cause 36 (regular deactivation) is a plain disconnect; any other goes with the cause
            pdn.DisconnectFromPDN.ESMCauseCode = 36;
            pdn.DisconnectFromPDN.Invoke();
            pdn.DisconnectFromPDN.ESMCauseCode = 26;
            pdn.DisconnectFromPDN.Invoke();
            Assert.Equal(new[] { "Disconnect()", "DisconnectWithESM(26)" }, node.Calls.ToArray());
        }

        [Fact]
        public void DedicatedBearer_ActivatesModifiesAndDeactivatesTheBearerOfItsPDN()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            DedicatedBearer bearer = dls.SS.CoreNetwork.PDN[0].DedicatedBearer[1];
            DedicatedBearerNode node = eAA.CoreNetwork.PGW[0].PDN[0].DedicatedBearer[1];

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, bearer.InitiateDedicatedBearerActivation.Invoke());
            Assert.Equal(DLSResultEnum.DLS_ERROR, bearer.IsBearerActivationCompleted.Query());
            node.IsActivated = true;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, bearer.IsBearerActivationCompleted.Query());
            bearer.InitiateDedicatedBearerModification.Invoke();
            bearer.InitiateDedicatedBearerDeactivation.Invoke();
            Assert.Equal(new[] { "Activate()", "Modify()", "Deactivate()" }, node.Calls.ToArray());
            Assert.Empty(eAA.CoreNetwork.PGW[0].PDN[0].DedicatedBearer[0].Calls);
        }

        [Fact]
        public void ePDG_IKEv2AndIPsecSettingsReachTheE2010()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            ConfigureePDGParameters epdg = dls.SS.CoreNetwork.ConfigureePDGParameters;
            epdg.IKEv2AuthMethod = ConfigureePDGParameters.IKEv2AuthMethodEnum.IKEv2AuthMethod_PreSharedKeys;
            epdg.IpSecIntegrity = ConfigureePDGParameters.IPSecIntegrityEnum.IPSecIntegrity_HMAC_SHA2_256_128;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, epdg.Commit());
            Assert.Equal(ConfigureePDGParameters.IKEv2AuthMethodEnum.IKEv2AuthMethod_PreSharedKeys, eAA.CoreNetwork.ePDG[0].IKEv2AuthMethod);
            Assert.Equal(ConfigureePDGParameters.IPSecIntegrityEnum.IPSecIntegrity_HMAC_SHA2_256_128, eAA.CoreNetwork.ePDG[0].IPSecIntegrity);
        }

        [Fact]
        public void IMSNetwork_ForwardTrafficStartsOnTheIMSServer()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            InitiateForwardTrafficStart start = dls.SS.Network.IMS[0].InitiateForwardTrafficStart;
            start.SoftclientAddress = "127.0.0.1";
            start.SoftclientPort = "5060";
            start.Protocol = "UDP";
            start.ForwardIPAddress = "127.0.0.2";
            start.ForwardPort = "5062";

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, start.Invoke());
            Assert.Equal(new[] { "StartForwardTraffic(127.0.0.1,5060,UDP,127.0.0.2,5062)" }, eAA.Network.IMSService[0].Calls.ToArray());
        }

        static void SIPArrives(eAirAccessAPI eAA, string time, int direction, string message)
        {
            eAA.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_SIPMessageAvailable, time, "", true,
                message.Length, direction, message.ToCharArray(), time, 0, 1);
        }

        const string Register = "REGISTER sip:ims.example SIP/2.0\r\nVia: SIP/2.0/UDP 127.0.0.1\r\n\r\n";
        const string Ok = "SIP/2.0 200 OK\r\nVia: SIP/2.0/UDP 127.0.0.1\r\n\r\n";

        [Fact]
        public void SIPQuery_FindsAMessagePairInTheE2010QueueAndReportsWhenItIsMissing()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            eAA.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_EPSAttach, "2026-12-14 10:00:00", "", true);
            SIPArrives(eAA, "2026-12-14 10:00:01", 0, Register);
            SIPArrives(eAA, "2026-12-14 10:00:03", 1, Ok);
            SIPArrives(eAA, "2026-12-14 10:00:04", 0, Register);

            GetSIPMessages query = dls.SS.Network.IMS[0].GetSIPMessages;
            query.MethodA = SIP.Method.REGISTER;
            query.DirectionA = SIP.MessageDirection.UpLink;
            query.MethodB = SIP.Method.RESPONSE_200_OK;
            query.DirectionB = SIP.MessageDirection.DownLink;
            query.DelayMax = 5;
            query.Timeout = 1;
            query.QueryPosition = 0;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, query.Query());
            Assert.False(query.Error);
            Assert.Equal(2, query.QueryPosition);

            // from there on: a REGISTER but no answer
            query.QueryPosition = 2;
            Assert.Equal(DLSResultEnum.DLS_ERROR, query.Query());
            Assert.True(query.Error);
        }
    }
}
