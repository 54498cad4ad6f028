/*
 * Drives the instrument wrappers of DevelopmentLibraryServices through their public methods and
 * checks the state they leave on the driver objects behind them. CommonResultQueue and
 * CLTEEventResultQueue are tested for per-subscriber filtering, a search cursor and parsing of
 * entry XML; the other wrappers for connecting, setting parameters and turning error replies into
 * exceptions. Most tests hand the wrapper a fresh DLSMain and read the effect back from its
 * InstrumentInstance, its m_eAAObj, a unit looked up by address, or DLSMain's connected flag. The
 * protocol tester test answers on its own UDP socket and puts the bridge's static default port
 * back when it ends.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using Miroria.AirAccessLib30;
using Xunit;
using QData = DevelopmentLibraryServices.Instruments.CommonResultQueue.ResultQueueData;

namespace DevelopmentLibrary.Tests
{
    public class InstrumentsTests
    {
        /// <summary>
        /// Only the result type and the XML body are set, which is all the queue reads in these
        /// tests.
        /// </summary>
        static QData Result(ResultEnum type, string xml) { return new QData { eResultType = type, sXmlstring = xml }; }

        [Fact]
        public void CommonResultQueue_KeepsOnlyConfiguredTypesAndSearchesByPosition()
        {
            // A subscriber keeps nothing until it is enabled and given its list of types; from
            // then on an entry is kept for it only when its type is in that list.
            var q = new CommonResultQueue();
            q.Enable("steps");
            q.StartLogging("steps", new List<ResultEnum> { ResultEnum.Result_EPSAttach, ResultEnum.Result_EPSDetach });
            q.Enqueue(Result(ResultEnum.Result_EPSAttach, "<r><n>1</n></r>"));
            q.Enqueue(Result(ResultEnum.Result_RRCStateUpdate, "<r/>"));
            q.Enqueue(Result(ResultEnum.Result_EPSDetach, "<r/>"));
            q.Enqueue(Result(ResultEnum.Result_EPSAttach, "<r><n>2</n></r>"));
            // Four entries go in, but the RRC state update is not in the list, so 3 are kept:
            // attach, detach, attach.
            Assert.Equal(3, q.Count("steps"));

            QData found;
            // Positions count from 0 over the kept entries (attach 0, detach 1, attach 2):
            // FindFirst puts the cursor on 0 and FindNext moves it to the next attach, so the
            // position read back is 2.
            Assert.True(q.FindFirstResultFromQ("steps", ResultEnum.Result_EPSAttach, out found));
            Assert.True(q.FindNextResultFromQ("steps", ResultEnum.Result_EPSAttach));
            uint pos;
            Assert.True(q.GetCurrentPositionInResultQ("steps", out pos));
            Assert.Equal(2u, pos);
            // GetTestResult hands back the entry under the cursor when it has the asked type; here
            // the second attach, whose n element holds "2".
            Assert.True(q.GetTestResult("steps", ResultEnum.Result_EPSAttach, out found));
            string n;
            Assert.True(q.GetXMLElementValue(found.sXmlstring, "n", 0, out n));
            Assert.Equal("2", n);
            // no later attach: the position stays
            Assert.False(q.FindNextResultFromQ("steps", ResultEnum.Result_EPSAttach));
            // FindPrevious searches back from 2 and stops on the detach at 1; the cursor now sits
            // on a detach, so asking GetTestResult for an attach fails.
            Assert.True(q.FindPreviousResultFromQ("steps", ResultEnum.Result_EPSDetach));
            Assert.False(q.GetTestResult("steps", ResultEnum.Result_EPSAttach, out found));

            // Dequeue returns the head of the kept entries, the first attach, whatever the cursor
            // position.
            Assert.Equal(ResultEnum.Result_EPSAttach, q.Dequeue("steps").eResultType);
            q.Clear("steps");
            Assert.Equal(0, q.Count("steps"));
            Assert.False(q.FindFirstResultFromQ("steps", ResultEnum.Result_EPSAttach));
            // On the cleared queue Dequeue returns null rather than throwing.
            Assert.Null(q.Dequeue("steps"));
        }

        [Fact]
        public void CommonResultQueue_RefusesUnknownSubscribersAndUnconfiguredTypes()
        {
            var q = new CommonResultQueue();
            q.Enable("a");
            q.StartLogging("a", new List<ResultEnum> { ResultEnum.Result_EPSAttach });
            q.Enqueue(Result(ResultEnum.Result_EPSAttach, "<r/>"));
            // Detach is outside subscriber a's list, so a search for it fails.
            Assert.False(q.FindFirstResultFromQ("a", ResultEnum.Result_EPSDetach));
            Assert.False(q.FindFirstResultFromQ("b", ResultEnum.Result_EPSAttach));
            // A subscriber never enabled counts -1, which tells it apart from an enabled one with
            // an empty queue, counted 0.
            Assert.Equal(-1, q.Count("b"));
            // After logging stops, later entries are dropped but the one already kept stays, so
            // the count is still 1.
            q.StopLogging("a");
            q.Enqueue(Result(ResultEnum.Result_EPSAttach, "<r/>"));
            Assert.Equal(1, q.Count("a"));
        }
            [Fact]
        public void SR3452_ConnectsIn1xAndConfiguresTheBSCAndBTS()
        {
            // The wrapper already holds its AirAccessAPI as InstrumentInstance before Connect, so
            // the test takes it first and inspects what each call leaves on it.
            var dls = new DLSMain();
            var c2k = new CAirAccessC2K(dls) { TechnologyMode = CAirAccessC2K.TechnologyModeEnum.TECHNOLOGY_CDMA_1X };
            var aa = (AirAccessAPI)c2k.InstrumentInstance;
            // Connect in 1x mode initialises the API with the 1xRTT configuration and sets the
            // connected flag on the DLSMain given to the constructor.
            c2k.Connect();
            Assert.True(aa.Initialized);
            Assert.Equal(AANetworkConfigEnum.AANetworkConfig_1xRTT, aa.NetworkConfig);
            Assert.True(dls.m_PlatformConnectedFlag);

            // Values arrive as strings and are parsed into the API's types: "33" becomes service
            // option 33 on BSC 1, "4145" the SID of BTS 2, "-7" the pilot gain of BTS 1.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, c2k.SetBSCParameter(CAirAccessC2K.BSCParameterIndexEnum.SERVICE_OPTION, "33"));
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, c2k.SetBTSParameter(CAirAccessC2K.BTSParameterIndexEnum.SID_1XRTT, 2, "4145"));
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, c2k.SetBTSParameter(CAirAccessC2K.BTSParameterIndexEnum.PILOT_CHANNEL_GAIN, 1, "-7"));
            bool fwd = false; var option = AAServiceOptionEnum.AAServiceOption_Any; int rate = 0, tx = 0, rx = 0;
            aa.BSC[1].GetServiceConfiguration(AAServiceConfigEnum.AAServiceConfig_Traffic, ref fwd, ref option, ref rate, ref tx, ref rx);
            Assert.Equal(AAServiceOptionEnum.AAServiceOption_33, option);
            Assert.Equal(3, tx);
            Assert.Equal(4145, aa.BSC[1].BTS[2].SID);
            Assert.Equal(-7.0, aa.BSC[1].BTS[1].PilotChannelGain);

            // The PDSN state is set on the API directly, so this checks only how
            // GetPacketCallState maps it to the wrapper's own enum.
            aa.PDSN[1].State = AAPDSNStateEnum.AAPDSNState_Dormant;
            Assert.Equal(CAirAccessC2K.PacketCallStatusType.PACKET_CALL_STATUS_DORMANT, c2k.GetPacketCallState());
            c2k.Disconnect();
            Assert.False(aa.Initialized);
        }

        [Fact]
        public void SR3452_ARecoveryThatFailedIsRetriedByTheNextEnsureIdle()
        {
            var c2k = new CAirAccessC2K(new DLSMain()) { TechnologyMode = CAirAccessC2K.TechnologyModeEnum.TECHNOLOGY_CDMA_1X };
            var aa = (AirAccessAPI)c2k.InstrumentInstance;
            // Called before Connect, StartCallProcessing throws DLSException instead of returning
            // an error code.
            Assert.Throws<DLSException>(() => c2k.StartCallProcessing());
            c2k.InstrumentInstance = null;
            // With no instance EnsureIdle throws; once the instance is back, the next EnsureIdle
            // initialises it, so the earlier failure does not block a later attempt.
            Assert.ThrowsAny<System.Exception>(() => c2k.EnsureIdle());
            c2k.InstrumentInstance = aa;
            c2k.EnsureIdle();
            Assert.True(aa.Initialized);
        }

        [Fact]
        public void SR3452_RefusesOutOfRangeValuesAndUnknownBTS()
        {
            var c2k = new CAirAccessC2K(new DLSMain());
            var aa = (AirAccessAPI)c2k.InstrumentInstance;
            // A protocol of 9, a service option of 55 and BTS 3 are each refused with DLS_ERROR
            // rather than an exception.
            Assert.Equal(DLSResultEnum.DLS_ERROR, c2k.SetBSCParameter(CAirAccessC2K.BSCParameterIndexEnum.SELECT_PROTOCOL, "9"));
            Assert.Equal(DLSResultEnum.DLS_ERROR, c2k.SetBTSParameter(CAirAccessC2K.BTSParameterIndexEnum.SID_1XRTT, 3, "1"));
            Assert.Equal(DLSResultEnum.DLS_ERROR, c2k.SetBSCParameter(CAirAccessC2K.BSCParameterIndexEnum.SERVICE_OPTION, "55"));
            // GetOption seeds its ref argument with option 3, so reading Any shows the read
            // overwrote it and the refused 55 left the configuration as it was.
            Assert.Equal(AAServiceOptionEnum.AAServiceOption_Any, GetOption(aa));
            c2k.InstrumentInstance = null;
            Assert.Throws<DLSException>(() => c2k.ClearTestDatabase());
        }

        /// <summary>
        /// Reads the traffic service option of BSC 1; the other ref values are read but dropped.
        /// </summary>
        static AAServiceOptionEnum GetOption(AirAccessAPI aa)
        {
            bool fwd = false; var option = AAServiceOptionEnum.AAServiceOption_3; int rate = 0, tx = 0, rx = 0;
            aa.BSC[1].GetServiceConfiguration(AAServiceConfigEnum.AAServiceConfig_Traffic, ref fwd, ref option, ref rate, ref tx, ref rx);
            return option;
        }
            [Fact]
        public void WiFiSimulator_ConnectsAndAcquiresControl_AndRefusesAnUnreachableOne()
        {
            var dls = new DLSMain();
            var wifi = new WiFiInstument(dls) { IPAddress = "127.0.0.1" };
            wifi.Connect();
            var sim = (WiFiSimulatorLib.WiFiSimAPI)wifi.InstrumentInstance;
            Assert.True(sim.HasControl);
            Assert.True(dls.m_PlatformConnectedFlag);
            // An empty IPAddress makes Connect throw DLSException.
            Assert.Throws<DLSException>(() => new WiFiInstument(new DLSMain()) { IPAddress = "" }.Connect());
        }

        [Fact]
        public void GSSRPS_EnsureIdleStopsARunningUnit()
        {
            var rps = new GSSRPSInstrument(new DLSMain());
            // The driver is made already running and handed to the wrapper, so EnsureIdle has a
            // running unit to bring to idle.
            var driver = new GSSRPSDriver.GSSRPSDriverAPI("127.0.0.1", "5000") { Status = GSSRPSDriver.RPSStatusEnum.RPS_STATUS_RUNNING };
            rps.InstrumentInstance = driver;
            rps.EnsureIdle();
            Assert.Equal(GSSRPSDriver.RPSStatusEnum.RPS_STATUS_IDLE, driver.Status);
        }

        [Fact]
        public void SSEPositionServer_ConnectsAndSetsTheProtocolOfTheAirInterface()
        {
            var sse = new SSEPositionServer(new DLSMain());
            sse.Connect();
            Assert.Equal(PositionServerInstrument.ConnectionStatesEnum.Connected, sse.ConnectionState);
            sse.SetSMLCProtocol(PositionServerInstrument.AirInterfaceEnum.SMLCLTE);
            var smlc = (Miroria.Drivers.SMLCMgrClient.SMLCMgrClient)sse.MiroriaSMLCEmulator;
            // The SMLC client keeps each setting by name; the first value under SMLCProtocol must
            // be the EUTRAN protocol that SMLCLTE selects.
            Assert.Equal(Miroria.Drivers.SMLCMgrClient.SMLCMgrClient.SMLCProtocols.SMLC_ProtocolEUTRAN, smlc.Settings["SMLCProtocol"][0]);
        }

        [Fact]
        public void ATInterface_SendsCommandsToTheUE_AndAnErrorReplyThrows()
        {
            // The UE service is given 0 and the port it listens on is read back from Port; finally
            // stops it even when an assertion fails.
            var ue = new ATSerialService.ATSerialService(0);
            try
            {
                var at = new CATInterface(new DLSMain()) { IPAddress = "127.0.0.1", Port = ue.Port };
                at.Connect();
                bool ok = false, error = false;
                // ExecuteCommand reports through its ok and error arguments and leaves the reply
                // text in Response; setting CFUN to 1 first makes the query's reply contain
                // "+CFUN: 1".
                at.ExecuteCommand("AT+CFUN=1", true, 5, ref ok, ref error);
                at.ExecuteCommand("AT+CFUN?", true, 5, ref ok, ref error);
                Assert.True(ok);
                Assert.Contains("+CFUN: 1", at.Response);
                // The UE answers this query with an error, which ExecuteCommand turns into
                // DLSException.
                Assert.Throws<DLSException>(() => at.ExecuteCommand("AT+COPS?", true, 5, ref ok, ref error));
                at.Disconnect();
            }
            finally { ue.Stop(); }
        }

        [Fact]
        public void SR3420_WrapperReachesTheUTRANNodesOfEitherControlApplication()
        {
            // Set to EAIRACCESS, the wrapper takes the RAN state from the eAirAccessAPI's network
            // configuration, 2G giving GERAN enabled, and reaches NodeB through RNC 1 of its
            // UTRAN.
            var eAA = new eAirAccess.API.eAirAccessAPI();
            var viaE2010 = new AAHSWrapper(eAA) { m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.EAIRACCESS };
            eAA.NetworkConfiguration = eAirAccessInterfaces.eAANetworkConfigEnum.eOperatingIn2G;
            Assert.Equal(DevelopmentLibraryServices.SS.UMTS.UMTS.UMTS_RAN_STATE_ENUM.AAHS_GERAN_ENABLED, viaE2010.GetAAHSRANStateFromeAA());
            Assert.Same(eAA.UTRAN.RNC[1].NodeB, viaE2010.NodeB);

            // Built on AirAccessHSAPIClass, NodeB comes from RNC 1 of CN, the state reads UTRAN
            // enabled, and reading NAS throws DLSException.
            var sr3420 = new AirAccessHSLib.AirAccessHSAPIClass();
            var viaAAHS = new AAHSWrapper(sr3420);
            Assert.Same(sr3420.CN.RNC[1].NodeB, viaAAHS.NodeB);
            Assert.Equal(DevelopmentLibraryServices.SS.UMTS.UMTS.UMTS_RAN_STATE_ENUM.AAHS_UTRAN_ENABLED, viaAAHS.GetAAHSRANStateFromeAA());
            Assert.Throws<DLSException>(() => viaAAHS.NAS);
        }
        /// <summary>
        /// Builds an LTE CeAirAccess whose m_eAAObj is a new eAirAccessAPI, handed back through eAA
        /// so the test can fill its result queue or read the calls made on it.
        /// </summary>
        static CeAirAccess E2010(DLSMain dls, out eAirAccess.API.eAirAccessAPI eAA)
        {
            var e2010 = new CeAirAccess(CeAirAccess.TechnologyModeEnum.TECHNOLOGY_LTE, dls);
            e2010.m_eAAObj = eAA = new eAirAccess.API.eAirAccessAPI();
            System.GC.SuppressFinalize(e2010); // its finalizer pumps messages for 15 s; the tests' instances are dropped at exit
            return e2010;
        }

        [Fact]
        public void E2010_ResultQueue_FindsByTypeAndPosition_ReadsDetails_AndClears()
        {
            eAirAccess.API.eAirAccessAPI eAA;
            var e2010 = E2010(new DLSMain(), out eAA);
            // Positions here count from 1, so the SIP message, added second, is found at 2.
            eAA.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_EPSAttach, "t1", "attach", true);
            // The SIP entry also carries its length, 6, and its characters, which
            // GetSIPMessageDetails returns for that position.
            eAA.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_SIPMessageAvailable, "t2", "sip", true, 6, 1, "INVITE".ToCharArray());
            uint position;
            Assert.True(e2010.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable, out position));
            Assert.Equal(2u, position);
            int length = 0; char[] content = null;
            e2010.GetSIPMessageDetails(position, ref length, ref content);
            Assert.Equal("INVITE", new string(content));
            string timeStamp, description; bool passed;
            Assert.True(e2010.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_EPSAttach));
            // GetTestResultFromQ reads the entry the preceding FindFirstResultFromQ landed on;
            // only one attach exists, so FindNext then fails.
            e2010.GetTestResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_EPSAttach, out timeStamp, out description, out passed);
            Assert.Equal("attach", description);
            Assert.False(e2010.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_EPSAttach));

            bool cleared = false;
            // ClearResultsQ raises On_eAAResultQCleared within the call and returns DLS_SUCCESS;
            // afterwards no search finds anything.
            e2010.On_eAAResultQCleared += (o, a) => cleared = true;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, e2010.ClearResultsQ());
            Assert.True(cleared);
            Assert.False(e2010.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_EPSAttach, out position));
        }

        [Fact]
        public void E2010_NetworkConfigurationChange_SwitchesTheEmulatorTechnology()
        {
            var dls = new DLSMain();
            eAirAccess.API.eAirAccessAPI eAA;
            var e2010 = E2010(dls, out eAA);
            // With the API connected and the platform flagged connected, SetNetworkConfiguration
            // must record a Disconnect() call, set the new configuration and leave the API
            // initialised again.
            eAA.Connect();
            dls.m_PlatformConnectedFlag = true;
            e2010.SetNetworkConfiguration(DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN);
            // The two configuration enums are distinct types, so they are compared by integer
            // value.
            Assert.Equal((int)eAirAccessInterfaces.eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC_1eAN, (int)eAA.NetworkConfiguration);
            Assert.Contains("Disconnect()", eAA.Calls);
            Assert.True(eAA.Initialized);
            // One eNB, one BSC and one eAN give a mask of LTE, CDMA 1x and EVDO together.
            Assert.Equal(CeAirAccess.TechnologyModeEnum.TECHNOLOGY_LTE | CeAirAccess.TechnologyModeEnum.TECHNOLOGY_CDMA_1X | CeAirAccess.TechnologyModeEnum.TECHNOLOGY_CDMA_EVDO,
                e2010.GetTechnologyModeMaskFromSelectedMode());
        }
        [Fact]
        public void ProtocolTester_SendsSCPIAndXMLCommandsOverTheBridge_AndRefusesAnErrorReply()
        {
            // A UDP socket on a loopback port the system picks plays the protocol tester: a
            // background thread answers "1.0,OK" to BSE:CONFig commands, a Failure result to
            // anything containing "Bad", and Success otherwise.
            using (var tester = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                int port = ((IPEndPoint)tester.Client.LocalEndPoint).Port;
                var replies = new Thread(() =>
                {
                    try
                    {
                        // The loop has no exit of its own; closing the socket when using ends
                        // makes Receive throw, and the two catches end the thread quietly.
                        while (true)
                        {
                            var from = new IPEndPoint(IPAddress.Any, 0);
                            string cmd = System.Text.Encoding.ASCII.GetString(tester.Receive(ref from));
                            string reply = cmd.StartsWith("BSE:CONFig") ? "1.0,OK" : cmd.Contains("Bad") ? "<Result>Failure</Result>" : "<Result>Success</Result>";
                            byte[] b = System.Text.Encoding.ASCII.GetBytes(reply);
                            tester.Send(b, b.Length, from);
                        }
                    }
                    catch (SocketException) { }
                    catch (System.ObjectDisposedException) { }
                }) { IsBackground = true };
                replies.Start();
                int defaultPort = AT4wireless.E2010Driver.SocketUtilPTBridge.DefaultPort;
                // DefaultPort is static, so it is pointed at the test socket before the
                // CProtocolTester is made and set back in finally for whatever runs next.
                AT4wireless.E2010Driver.SocketUtilPTBridge.DefaultPort = port;
                try
                {
                    var pt = new CProtocolTester(CProtocolTester.TechnologyModeEnum.TECHNOLOGY_LTE, new DLSMain());
                    Assert.Equal("1.0,OK", pt.SendSCPICmdToPT("BSE:CONFig:RRC:STATe?"));
                    pt.SendXMLCommandToPT(new[] { "<Command><InvokeMethod><Name>Good</Name></InvokeMethod></Command>" });
                    // A Failure result in the XML reply becomes a DLSException.
                    Assert.Throws<DLSException>(() => pt.SendXMLCommandToPT(new[] { "<Command><InvokeMethod><Name>Bad</Name></InvokeMethod></Command>" }));
                }
                finally { AT4wireless.E2010Driver.SocketUtilPTBridge.DefaultPort = defaultPort; }
            }
        }
        [Fact]
        public void ProtocolTester_InsertionLossOfChannels3And4GoesToTheSecondE2010()
        {
            var pt = new CProtocolTester(CProtocolTester.TechnologyModeEnum.TECHNOLOGY_LTE, new DLSMain());
            // The call starting at channel 1 sets TxRx_A receive attenuation on the unit at
            // E2010A_IPADDR to its last value, 3; the one starting at channel 3 sets it on the
            // unit at E2010B_IPADDR, to 6.
            pt.ConfigureRFInsertionLoss(1, 1, 2, 3);
            pt.ConfigureRFInsertionLoss(3, 4, 5, 6);
            var second = AT4wireless.E2010Driver.E2010Unit.At(CProtocolTester.E2010B_IPADDR);
            Assert.Equal(6, second.RxAttenuation[AT4wireless.E2010Driver.Connector.TxRx_A]);
            Assert.Equal(3, AT4wireless.E2010Driver.E2010Unit.At(CProtocolTester.E2010A_IPADDR).RxAttenuation[AT4wireless.E2010Driver.Connector.TxRx_A]);
        }
        [Fact]
        public void LTEEventResultQueue_KeepsTheEventsOfEachSubscriber_AndParsesTheirDetails()
        {
            // The parameterless StartLogging starts the queue itself before any subscriber is
            // enabled; the parameterless StopLogging at the end stops it.
            var dls = new DLSMain { TestCaseFolder = Path.GetTempPath() };
            var q = new CLTEEventResultQueue(dls);
            q.StartLogging();
            q.Enable("step");
            q.StartLogging("step", new List<ResultEnum> { ResultEnum.Result_RRCStateUpdate });
            q.InsertLTEResultQEvent(ResultEnum.Result_EPSAttach, "<r><Description>attach</Description><Timestamp>t1</Timestamp><Passed>true</Passed></r>");
            q.InsertLTEResultQEvent(ResultEnum.Result_RRCStateUpdate, "<r><RRCState>RRCState_Connected</RRCState><PhysCellId>17</PhysCellId></r>");
            // Only the RRC update is in step's list, so it counts 1 although two events went in.
            Assert.Equal(1, q.Count("step"));
            Assert.True(q.FindFirstResultFromQ("step", ResultEnum.Result_RRCStateUpdate));
            CLTEEventResultQueue.RRCStateEnum state; int phyId;
            // RRCState is parsed into the enum and PhysCellId into an int, from the entry under
            // the cursor.
            Assert.True(q.GetRRCStateUpdateDetailsFromQ("step", out state, out phyId));
            Assert.Equal(CLTEEventResultQueue.RRCStateEnum.RRCState_Connected, state);
            Assert.Equal(17, phyId);
            string ts, description; bool passed;
            // GetResultFromQ takes no subscriber, so it finds the attach that step's list leaves
            // out, by type and index 0, and reads its description, timestamp and passed flag from
            // the XML.
            q.GetResultFromQ(ResultEnum.Result_EPSAttach, 0, out ts, out description, out passed);
            Assert.True(passed);
            Assert.Equal("attach", description);
            q.StopLogging();
        }
        [Fact]
        public void LTEEventResultQueue_MeasurementReport_GivesEachEUTRANeighbourItsOwnLevels()
        {
            var q = new CLTEEventResultQueue(new DLSMain { TestCaseFolder = Path.GetTempPath() });
            q.StartLogging();
            q.Enable("step");
            q.StartLogging("step", new List<ResultEnum> { ResultEnum.Result_MeasurementReport });
            // The serving cell has its own levels (50, 20); each measResultEUTRA neighbour carries
            // its own physCellId, rsrp and rsrq, which must come back per neighbour in document
            // order.
            q.InsertLTEResultQEvent(ResultEnum.Result_MeasurementReport, "<r><measId>1</measId><TriggerType>eAATriggerTypeEUTRA_EventA3</TriggerType>" +
                "<measResultServCell><rsrpResult>50</rsrpResult><rsrqResult>20</rsrqResult></measResultServCell><measResultNeighCells><measResultListEUTRA>" +
                "<measResultEUTRA><physCellId>11</physCellId><measResult><rsrpResult>40</rsrpResult><rsrqResult>15</rsrqResult></measResult></measResultEUTRA>" +
                "<measResultEUTRA><physCellId>12</physCellId><measResult><rsrpResult>30</rsrpResult><rsrqResult>10</rsrqResult></measResult></measResultEUTRA>" +
                "</measResultListEUTRA></measResultNeighCells></r>");
            Assert.True(q.FindFirstResultFromQ("step", ResultEnum.Result_MeasurementReport));
            CeAirAccess.MeasReportEventData report;
            // The report read is the one FindFirstResultFromQ put the cursor on.
            q.GetEUTRAMeasurementReportDetails("step", out report);
            Assert.Equal(2, report.NumNeighbor);
            Assert.Equal(new[] { 11, 12 }, new[] { report.PhyCellIds[0], report.PhyCellIds[1] });
            Assert.Equal(new[] { 40, 30 }, new[] { report.RSRP[0], report.RSRP[1] });
            Assert.Equal(new[] { 15, 10 }, new[] { report.RSRQ[0], report.RSRQ[1] });
            q.StopLogging();
        }
    }
}
