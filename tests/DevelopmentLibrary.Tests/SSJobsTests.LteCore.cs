/*
 * Drives LTE, core network, IMS and C2K steps of DLSMain.SS against emulator objects, either
 * through a DLSUtilities bench connected from the B-series platform file or through a DLSMain
 * built by hand. TestManager connects that bench and returns the E2010's eAirAccessAPI, so a test
 * can push results into its queues and read them back through the steps. ProtocolTester runs a
 * loopback UDP listener and points the E2010 driver's protocol tester bridge at its port while a
 * callback runs. AddProtocolTester then gives the platform a CProtocolTester, so LTE steps go
 * there. The SIPArrives overloads feed SIP messages either to a CLTEEventResultQueue as XML or to
 * the E2010 results queue as raw characters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.SS.CoreNetwork;
using DevelopmentLibraryServices.SS.LTE;
using DevelopmentLibraryServices.SS.LTE.NAS;
using eAirAccess.API;
using Miroria.AirAccessLib30;
using Xunit;
using CallAction = DevelopmentLibraryServices.SS.Common.Common.CallProcesssingAction;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// The SS LTE, core network and IMS jobs the other SS tests leave untried: as the test manager
    /// reaches them (DLSUtilities' GetSys_* getters on a bench connected from the shipped platform
    /// file) and through the E2010's event result queue.
    /// </summary>
    public class SSJobsTestsLteCore
    {
        /// <summary>
        /// Test manager context whose PostMessage discards every message, so Connect can post
        /// events with no host listening.
        /// </summary>
        class Context : Miroria.TestManager.IInstrumentContext
        {
            public void PostMessage(Miroria.TestManager.TestManagerEventType type, string message) { }
        }

        /// <summary>The B-series bench of the shipped platform file, connected by the test manager.</summary>
        static DLSUtilities TestManager(out eAirAccessAPI eAA)
        {
            var utilities = new DLSUtilities();
            utilities["Platform"] = "8100-B Series";
            // The platform file is found beside the assembly that holds DLSMain, so the Platforms
            // folder has to be deployed next to it.
            utilities["PlatformFile"] = Path.Combine(Path.GetDirectoryName(typeof(DLSMain).Assembly.Location), "Platforms", "8100-B Series.xml");
            utilities["ResultFolder"] = Path.GetTempPath();
            utilities.Context = new Context();
            utilities.Connect();
            // The cast needs the platform file to produce a C8100_BSeries, or an
            // InvalidCastException is thrown.
            var e2010 = ((C8100_BSeries)utilities.getSelectedPlatform()).Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            GC.SuppressFinalize(e2010); // its finalizer pumps messages for 15 s
            eAA = (eAirAccessAPI)e2010.InstrumentInstance;
            return utilities;
        }

        // The attach the E2010 reports reaches the step's event queue.
        [Fact]
        public void LteAttach_TheTestManagerReadsTheAttachTheE2010ReportsToTheEventQueue()
        {
            eAirAccessAPI eAA;
            DLSUtilities utilities = TestManager(out eAA);
            // Disconnect sits in finally so the connected bench is released even when an assertion
            // fails.
            try
            {
                // the test case starts transmission, then logs the LTE results
                var lte = (LTE)utilities.GetSys_LTE_Object();
                // Call processing is started through the Common step before logging begins, as a
                // test case does.
                lte.DLSRef.SS.Common.CallProcessingAction = CallAction.START;
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, lte.DLSRef.SS.Common.Invoke());
                var log = lte.LogLTEResultQueue;
                // Only EPS attach results are tracked, so any other result raised into the queue
                // is not logged.
                log.TrackingResults = new List<ResultEnum> { ResultEnum.Result_EPSAttach };
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, log.StartLogging("steps"));
                var registration = (Registration)utilities.GetSys_LTE_API_Object(DLSUtilities.LTEAPIObjectEnum.REGISTRATION);
                // The registration step reads the subscriber that StartLogging opened, so both
                // must use the same name, here "steps".
                registration.ResQSubscriber = "steps";

                // no attach yet
                Assert.Equal(DLSResultEnum.DLS_ERROR, registration.Query());
                Assert.True(registration.Error);

                // the E2010 reports the attach
                eAA.RaiseTestResult(eAirAccessInterfaces.eAAResultEnum.eAAResult_EPSAttach,
                    "<r><Description>attached</Description><Timestamp>2026-12-14 10:00:00</Timestamp><Passed>true</Passed></r>");

                Assert.Equal(DLSResultEnum.DLS_SUCCESS, registration.Query());
                Assert.False(registration.Error);
                Assert.Equal("attached", registration.Description);
                log.StopLogging("steps");
            }
            finally { utilities.Disconnect(); }
        }

        // A field of a NAS message the decoder reported, read from the NAS queue.
        [Fact]
        public void NASDecode_ReadsAFieldOfTheLoggedAttachRequest()
        {
            var dls = new DLSMain();
            // A plain CTestPlatform is enough here, because NAS messages come from the
            // LTEOTAUtilities singleton and not from an instrument.
            dls.SelectedPlatform = new CTestPlatform(dls);
            var log = dls.SS.LTE.NAS.LogNASSignalingQueue;
            // The Any values on message type, eNodeB and logical channel let every NAS message
            // into the queue.
            log.NASMessage = DevelopmentLibraryServices.SS.LTE.NAS.LogNASSignalingQueue.NASMessageTypes.eAAMessageType_Any;
            log.eNodeBID = DevelopmentLibraryServices.SS.LTE.NAS.LogNASSignalingQueue.eNodeBIDEnum.eNodeB_Any;
            log.Logical_Channel = DevelopmentLibraryServices.SS.LTE.NAS.LogNASSignalingQueue.LogicalChannel.LOG_CHAN_ANY;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, log.StartLogging("LTENASSubscriber"));
            var decode = dls.SS.LTE.NAS.GetNASMessageDecodeDetails;
            // The search path has to match the key of the InformationElements entry set below, or
            // nothing is decoded.
            decode.ASNSearchPath = "attachRequest/epsAttachType";
            try
            {
                // LTEOTAUtilities.Instance() is one shared object, so the entry added here stays
                // visible to later code in the same process.
                var messages = Miroria.LTE.OTA.LTEOTAUtilities.Instance().LTEMessages;
                // The entry is keyed by the same text that is sent as the payload bytes in the
                // event below.
                messages.InformationElements["attach"] = new Dictionary<string, string> { { "attachRequest/epsAttachType", "2" } };
                // The event's data is a positional object array: message type, direction, three
                // ones, logical channel, 20, then the payload, and its order has to be kept.
                messages.OTADecoder.RaiseNASProtocolEvent(DateTime.Now, new object[] {
                    (int)DevelopmentLibraryServices.SS.LTE.NAS.LogNASSignalingQueue.NASMessageTypes.eAAMessageType_LTENAS_AttachRequest,
                    DevelopmentLibraryServices.SS.LTE.NAS.LogNASSignalingQueue.MessageDirection.DIRECTION_UPLINK, 1, 1, 1,
                    DevelopmentLibraryServices.SS.LTE.NAS.LogNASSignalingQueue.LogicalChannel.LOG_CHAN_ULDCCH, 20, System.Text.Encoding.ASCII.GetBytes("attach") });

                // no detach request was logged
                decode.TargetMessageType = DevelopmentLibraryServices.SS.LTE.NAS.GetNASMessageDecodeDetails.MessageTypeEnum.MessageType_LTENAS_DetachRequest;
                // When no message of the target type is logged, Query still returns DLS_SUCCESS
                // and reports the miss only through Error, unlike the registration step.
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, decode.Query());
                Assert.True(decode.Error);

                decode.TargetMessageType = DevelopmentLibraryServices.SS.LTE.NAS.GetNASMessageDecodeDetails.MessageTypeEnum.MessageType_LTENAS_AttachRequest;
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, decode.Query());
                Assert.False(decode.Error);
                Assert.Equal("2", decode.DecodedIE);

                // asked for eNodeB 1, the queue finds its attach whatever the physical cell id of that eNodeB
                dls.SS.LTE.eNodeB[0].PHY.CellIdentity.PhyCellId = 5;
                // Filtering on eNodeB_1 after PhyCellId is changed to 5 checks that the queue
                // matches on the eNodeB and not on its physical cell id.
                log.eNodeBID = DevelopmentLibraryServices.SS.LTE.NAS.LogNASSignalingQueue.eNodeBIDEnum.eNodeB_1;
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, log.Query());
                Assert.False(log.Error);
            }
            finally { log.StopLogging("LTENASSubscriber"); }
        }

        // On a bench with the protocol tester: TTI bundling goes to it as an SCPI command.
        [Fact]
        public void TTIBundling_GoesToTheProtocolTesterWhenTheBenchHasOne()
        {
            // Commands ending in "Enable1" get "0,OK"; every other command gets code 5 and a
            // quoted reason, so Commit(true) is accepted and Commit(false) is refused.
            ProtocolTester(cmd => cmd.EndsWith("Enable1") ? "0,OK" : "5,\"cell busy\"", received =>
            {
                var dls = new DLSMain();
                var platform = new C8100_BSeries(dls);
                dls.SelectedPlatform = platform;
                // m_PlatformType is set by hand so the steps take the B-series path.
                dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES;
                AddProtocolTester(dls);
                // eNodeB index 1 is the second eNodeB, which is why the command below names cell2.
                var step = dls.SS.LTE.eNodeB[1].MAC.ConfigureTTIBundling;

                Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Commit(true));
                // Exactly one command reaches the tester for one Commit.
                Assert.Equal(new[] { "cell2:SetTTIBundling:Enable1" }, received.ToArray());

                // the tester refuses: the step reports its answer
                var refused = Assert.Throws<DLSException>(() => { step.Commit(false); });
                // The tester's quoted reason is carried into the DLSException message.
                Assert.Contains("cell busy", refused.Message);
            });
        }

        // A protocol tester on this machine while run runs: the bench's protocol tester sends its
        // commands here; each is kept in the list run is given and answered with answer(command).
        internal static void ProtocolTester(Func<string, string> answer, Action<List<string>> run)
        {
            // Port 0 lets the system choose a free loopback port, which is then read back from
            // LocalEndPoint.
            using (var tester = new System.Net.Sockets.UdpClient(new System.Net.IPEndPoint(System.Net.IPAddress.Loopback, 0)))
            {
                var received = new List<string>();
                // A background thread does not keep the test process alive. Its loop ends when the
                // using block disposes the client: the blocked Receive then throws SocketException
                // or ObjectDisposedException, and both are swallowed.
                var replies = new System.Threading.Thread(() =>
                {
                    try
                    {
                        while (true)
                        {
                            var from = new System.Net.IPEndPoint(System.Net.IPAddress.Any, 0);
                            string cmd = System.Text.Encoding.ASCII.GetString(tester.Receive(ref from));
                            // received is locked because this thread adds to it while run reads it
                            // on the test thread.
                            lock (received) received.Add(cmd);
                            byte[] b = System.Text.Encoding.ASCII.GetBytes(answer(cmd));
                            // The answer goes back to the endpoint Receive filled in, which is the
                            // bridge that sent the command.
                            tester.Send(b, b.Length, from);
                        }
                    }
                    catch (System.Net.Sockets.SocketException) { }
                    catch (ObjectDisposedException) { }
                }) { IsBackground = true };
                replies.Start();
                // DefaultPort is static, so it is saved here and restored in finally, leaving
                // later code on the usual port.
                int defaultPort = AT4wireless.E2010Driver.SocketUtilPTBridge.DefaultPort;
                AT4wireless.E2010Driver.SocketUtilPTBridge.DefaultPort = ((System.Net.IPEndPoint)tester.Client.LocalEndPoint).Port;
                try { run(received); }
                finally { AT4wireless.E2010Driver.SocketUtilPTBridge.DefaultPort = defaultPort; }
            }
        }

        // Gives the bench's B-series platform an LTE protocol tester.
        internal static CProtocolTester AddProtocolTester(DLSMain dls)
        {
            var platform = (C8100_BSeries)dls.SelectedPlatform;
            platform.IsProtocolTesterAvailable = true;
            // The tester is created in LTE mode, and the platform's steps reach it through
            // PTObject once IsProtocolTesterAvailable is true.
            platform.PTObject = new CProtocolTester(CProtocolTester.TechnologyModeEnum.TECHNOLOGY_LTE, dls);
            // Its finalizer is suppressed, as is done for the E2010 in TestManager.
            GC.SuppressFinalize(platform.PTObject);
            return platform.PTObject;
        }

        // The MME answers the next attach request with the reject the test case asks for.
        [Fact]
        public void AttachRequestResponse_TheMMERejectsTheAttachWithTheCauseAsked()
        {
            DLSMain dls;
            var e2010 = SSCoreNetworkTests.E2010(out dls);

            var response = dls.SS.LTE.NAS.ConfigureAttachRequestResponse;
            // This Commit takes its values as arguments. Setting DAMDelay and calling Commit with
            // no arguments sends the stored values again, this time with the delay.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, response.Commit(CustomizeAttachRequest.AttachRequestResponseEnum.AttachReject, 100, 2, 15));
            response.DAMDelay = 30;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, response.Commit());

            // The MME records its calls in order. In the second call, 30 is added after 100, while
            // the first call carries no delay.
            Assert.Equal(new[] { "CustomizeAttachRequestEvent(AttachReject,100,2,15,0)", "CustomizeAttachRequestEvent(AttachReject,100,30,2,15,0)" },
                         e2010.CoreNetwork.MME[0].Calls.ToArray());
        }

        // The IMS SMS the UE sent and the network's 200 OK, from the E2010's queue.
        [Fact]
        public void IMSSMS_TheTestManagerFindsTheMessageTheUESentAndItsAnswer()
        {
            eAirAccessAPI eAA;
            DLSUtilities utilities = TestManager(out eAA);
            try
            {
                var sms = (IMSSMS)utilities.GetSys_CoreNetwork_API_Object(DLSUtilities.CoreNetworkAPIObjectEnum.IMS_SMS);
                // The timeout is set low before the Query that has no answer to find.
                sms.SyncTimeOut = 1;
                // Direction 0 marks the message the UE sent and 1 marks the network's answer. The
                // shared "CSeq: 7 MESSAGE" pairs the two.
                SIPArrives(eAA, "2026-12-14 10:00:01", 0, "MESSAGE sip:+15551234@ims.example SIP/2.0\r\nCSeq: 7 MESSAGE\r\n\r\nhello");

                // no answer yet
                Assert.Equal(DLSResultEnum.DLS_ERROR, sms.Query(IMSSMS.IMSSMSTypeEnum.eMobileOriginated));

                SIPArrives(eAA, "2026-12-14 10:00:02", 1, "SIP/2.0 200 OK\r\nCSeq: 7 MESSAGE\r\n\r\n");
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, sms.Query(IMSSMS.IMSSMSTypeEnum.eMobileOriginated));
                Assert.StartsWith("MESSAGE sip:+15551234", sms.SMSMessage);
                Assert.StartsWith("SIP/2.0 200 OK", sms.SMS200OKMessage);
            }
            finally { utilities.Disconnect(); }
        }

        // With a protocol tester the IMS SMS and its answer come from the tester's result queue.
        [Fact]
        public void IMSSMS_WithAProtocolTesterFindsTheMessageTheUESentAndItsAnswer()
        {
            var dls = new DLSMain { TestCaseFolder = Path.GetTempPath() };
            var platform = new C8100_BSeries(dls);
            dls.SelectedPlatform = platform;
            dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES;
            // With a protocol tester, results come from its LTEResultQ and not from the E2010.
            CLTEEventResultQueue queue = AddProtocolTester(dls).LTEResultQ;
            queue.StartLogging();
            try
            {
                // LTEDefinition.ResQSubscriber is enabled and logged here, and GetIMSSMSMessages
                // reads that subscriber.
                queue.Enable(LTEDefinition.ResQSubscriber);
                queue.StartLogging(LTEDefinition.ResQSubscriber, new List<ResultEnum> { ResultEnum.Result_SIPMessageAvailable });
                SIPArrives(queue, "2026-12-14 10:00:01", 0, "MESSAGE sip:+15551234@ims.example SIP/2.0\r\nCSeq: 7 MESSAGE\r\n\r\nhello");
                SIPArrives(queue, "2026-12-14 10:00:02", 1, "SIP/2.0 200 OK\r\nCSeq: 7 MESSAGE\r\n\r\n");

                // The step is reached through dls.SS.CoreNetwork and not through DLSUtilities;
                // Query finds the message and its 200 OK, inserted above.
                var sms = dls.SS.CoreNetwork.GetIMSSMSMessages;
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, sms.Query(IMSSMS.IMSSMSTypeEnum.eMobileOriginated));
                Assert.StartsWith("MESSAGE sip:+15551234", sms.SMSMessage);
                Assert.StartsWith("SIP/2.0 200 OK", sms.SMS200OKMessage);
            }
            finally { queue.StopLogging(); }
        }

        // ProLab's SIP and XCAP results go into the event result queue.
        [Fact]
        public void ProlabResults_QueueTheSIPAndXCAPMessagesProLabReports()
        {
            eAirAccessAPI eAA;
            DLSUtilities utilities = TestManager(out eAA);
            // ProLabSIPQueue is a singleton, so its logging has to be stopped in finally.
            var prolab = Miroria.ProLabServices.Queues.Queues.ProLabSIPQueue.Instance();
            var lte = (LTE)utilities.GetSys_LTE_Object();
            var ims = lte.DLSRef.SS.Network.IMS[0];
            try
            {
                lte.DLSRef.SS.Common.CallProcessingAction = CallAction.START;
                // The Invoke result is not asserted here; it only starts transmission before
                // logging.
                lte.DLSRef.SS.Common.Invoke();
                var log = lte.LogLTEResultQueue;
                log.TrackingResults = new List<ResultEnum> { ResultEnum.Result_SIPMessageAvailable, ResultEnum.Result_XCAPMessageAvailable };
                log.StartLogging("sip");

                // not logging yet
                prolab.Arrive("SIPMessageArrived", "<r><Description>REGISTER</Description></r>");
                Assert.Equal(0, log.Count("sip"));

                Assert.Equal(DLSResultEnum.DLS_SUCCESS, ims.LogProlabResults.StartLogging());
                prolab.Arrive("SIPMessageArrived", "<r><Description>REGISTER</Description></r>");
                prolab.Arrive("XCAPMessageArrived", "<r><Description>GET</Description></r>");
                prolab.Arrive("SomethingElse", "<r />");
                // The SIP and XCAP arrivals are counted; "SomethingElse" is dropped, which gives
                // 2.
                Assert.Equal(2, log.Count("sip"));
                log.StopLogging("sip");
            }
            finally
            {
                // ProLab logging is stopped before the bench is disconnected, even when an
                // assertion fails.
                ims.LogProlabResults.StopLogging();
                utilities.Disconnect();
            }
        }

        /// <summary>
        /// Queues a SIP message on a protocol tester queue as result XML, with its text as hex.
        /// </summary>
        static void SIPArrives(CLTEEventResultQueue queue, string time, int direction, string message)
        {
            // MsgContent is the ASCII bytes as hex with BitConverter's dashes removed: "hi"
            // becomes "6869", with Length 2.
            queue.InsertLTEResultQEvent(ResultEnum.Result_SIPMessageAvailable, "<r><Timestamp>" + time + "</Timestamp><Passed>true</Passed><Direction>" +
                direction + "</Direction><Length>" + message.Length + "</Length><MsgContent>" +
                BitConverter.ToString(System.Text.Encoding.ASCII.GetBytes(message)).Replace("-", "") + "</MsgContent></r>");
        }

        /// <summary>
        /// Queues a SIP message on the E2010 results queue as raw characters, with the time passed
        /// twice.
        /// </summary>
        static void SIPArrives(eAirAccessAPI eAA, string time, int direction, string message)
        {
            eAA.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_SIPMessageAvailable, time, "", true,
                message.Length, direction, message.ToCharArray(), time, 0, 1);
        }

        // UMERPA-SS.cs's access parameters reach the BTS's overhead message.
        [Fact]
        public void C2KAccessParameters_SetTheFieldsOfTheBTSAccessParametersMessage()
        {
            var dls = new DLSMain();
            // The platform type is set to Q series before the C2K instrument is built on this
            // bench.
            dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES;
            var c2k = new CAirAccessC2K(dls);
            var bench = new Bench(dls);
            bench.Add(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR, c2k);
            var aa = (AirAccessAPI)c2k.InstrumentInstance;

            // BSC[0].BTS[1] in DLS indexing reaches aa.BSC[1].BTS[2] on the emulator, which counts
            // from 1.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.C2K.BSC[0].BTS[1].LAYER3.ConfigureAccessParameters.Commit(-50, 3, 4, 5));

            // Each overhead message field name carries a "[1,1,1,1]" index suffix.
            var fields = aa.BSC[1].BTS[2].GetOverheadMessage(AAOverheadMsgEnum.ACCESS_PARAMETERS).Fields;
            Assert.Equal(-50, fields["INIT_PWR[1,1,1,1]"]);
            Assert.Equal(3, fields["PWR_STEP[1,1,1,1]"]);
            Assert.Equal(4, fields["NUM_STEP[1,1,1,1]"]);
            Assert.Equal(5, fields["MAX_REQ_SEQ[1,1,1,1]"]);
        }

        /// <summary>
        /// Test platform that registers itself as SelectedPlatform when built. Add writes
        /// m_Instruments directly, so a second Add under the same key replaces the first
        /// instrument.
        /// </summary>
        class Bench : CTestPlatform
        {
            public Bench(DLSMain dls) : base(dls) { dls.SelectedPlatform = this; }
            public void Add(DLSMain.SupportedInstruments key, IInstrument inst) { m_Instruments[key] = inst; }
        }
    }
}
