/*
 * Drives the WCDMA and GSM steps that DLSMain exposes under SS.UMTS against emulator API objects,
 * then checks each step's result and the call strings those objects logged. Connect builds either
 * a B-series setup (a platform with the network emulator marked present and an eAirAccess wrapper)
 * or a Q-series setup (an AirAccessHS wrapper). It hands both emulator objects back through out
 * parameters, leaving the unused one null. ConnectedCall and WCell test that null to write call
 * state or find a cell on the live object, so one test body serves both platforms. The RR-event
 * and handover-detail tests feed reports through the static UTS interface instead of emulator
 * state.
 */
using System;
using AirAccessHSLib;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.SS.UMTS.WCDMA;
using eAirAccess.API;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// The WCDMA-level call, handover and statistics steps as DLSMain.SS.UMTS.WCDMA hands them
    /// out, against the SR3420 (Q series) or the E2010 of a B-series platform.
    /// </summary>
    public class SSUmtsWcdmaTests
    {
        /// <summary>
        /// A DLS whose UMTS emulator is the SR3420 (Q series) or the E2010 of a B-series platform,
        /// present on the platform and wrapped for the UTRAN steps.
        /// </summary>
        static DLSMain Connect(bool bSeries, out IAirAccessHSAPI sr3420, out eAirAccessAPI e2010)
        {
            // Both out parameters start null so the branch not taken leaves its emulator null;
            // ConnectedCall and WCell rely on exactly one of them being set.
            var dls = new DLSMain();
            sr3420 = null;
            e2010 = null;
            if (bSeries)
            {
                var platform = new C8100_BSeries(dls);
                dls.SelectedPlatform = platform;
                // Set alongside SelectedPlatform; the Q-series branch below sets only the type and
                // the wrapper, with no platform object.
                dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES;
                // Flagged present before the instrument is fetched; the cast on the next line
                // expects a CeAirAccess under that key and throws InvalidCastException otherwise.
                platform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.E2010S_NE] = true;
                var e2010Inst = (CeAirAccess)platform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                // The same eAirAccessAPI object is installed on the instrument and returned
                // through e2010, so assertions read the logs of the object the steps drive.
                e2010 = e2010Inst.m_eAAObj = new eAirAccessAPI();
                GC.SuppressFinalize(e2010Inst); // its finalizer pumps messages for 15 s
                // m_ControlApp is set to match the API object passed in: EAIRACCESS here, AAHS in
                // the Q-series branch.
                dls.m_AAHSWrapper = new AAHSWrapper(e2010) { m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.EAIRACCESS };
            }
            else
            {
                dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES;
                var aahs = new AirAccessHSAPIClass();
                // Kept as IAirAccessHSAPI so tests reach UMTSCalls, Stats, UE and CN through the
                // interface.
                sr3420 = aahs;
                dls.m_AAHSWrapper = new AAHSWrapper(aahs) { m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.AAHS };
            }
            return dls;
        }

        /// <summary>
        /// Each InlineData runs the body once, true for the B series and false for the Q series.
        /// </summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void CallRelease_TheVoiceCallIsReleasedOnTheEmulatorOfThePlatform(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.Initiate3GVoiceCallRelease.Invoke());

            // The two emulators log in different places, UTRAN.CallLog and UMTSCalls; the cast
            // gives both arms of the conditional the List<string> type so one expected array fits
            // either. The voice release is logged with the MT call type on both.
            Assert.Equal(new[] { "ReleaseCall(AAHS_CALL_TYPE_MT)" }, bSeries ? (System.Collections.Generic.List<string>)e2010.UTRAN.CallLog : sr3420.UMTSCalls);
        }

        [Fact]
        public void CallRelease_TheDataCallIsReleasedOnlyOnTheBSeries()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(true, out sr3420, out e2010);
            // On the B series the data release is logged with the NONE call type.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.Initiate3GDataCallRelease.Invoke());
            Assert.Equal(new[] { "ReleaseCall(AAHS_CALL_TYPE_NONE)" }, e2010.UTRAN.CallLog);

            // Reconnecting rebuilds DLSMain and reassigns both out variables, so sr3420 is now set
            // and e2010 is null.
            dls = Connect(false, out sr3420, out e2010);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.Initiate3GDataCallRelease.Invoke());
            // The Q series still returns DLS_SUCCESS but logs no release at all.
            Assert.Empty(sr3420.UMTSCalls);
        }

        [Fact]
        public void TestModeCall_AConnectedFRCCallIsReleasedAsFRC()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            var release = dls.SS.UMTS.WCDMA.InitiateTestModeCallRelease;

            // no call: nothing to release
            Assert.Equal(DLSResultEnum.DLS_ERROR, release.Invoke());

            // With a connected call and RBMode set to FRC the release succeeds, and the logged
            // call type follows RBMode: FRC in, AAHS_CALL_TYPE_FRC out.
            sr3420.CallState = AAHS_CALL_STATE_ENUM.AAHS_CALL_STATE_CONNECTED;
            dls.SS.UMTS.WCDMA.RadioBearerTestMode.RBMode = RadioBearerTestMode.RBModeEnum.TEST_MODE_FRC;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, release.Invoke());

            Assert.Equal(new[] { "ReleaseCall(AAHS_CALL_TYPE_FRC)" }, sr3420.UMTSCalls);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void MultiCallState_AConnectedVoiceAndDataCallIsBothActive(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);
            if (bSeries)
            {
                e2010.UTRAN.CallState = AAHS_CALL_STATE_ENUM.AAHS_CALL_STATE_CONNECTED;
                // VOICE_AND_DATA_CALLS_ACTIVE is cast across enums, so it reaches the emulator's
                // call type by its numeric value; the query then reads that value back as both
                // calls active.
                e2010.UTRAN.CallType = (AAHS_CALL_TYPES_ENUM)CallState.WCDMA_CALL_TYPE_ENUM.VOICE_AND_DATA_CALLS_ACTIVE;
            }
            else
            {
                sr3420.CallState = AAHS_CALL_STATE_ENUM.AAHS_CALL_STATE_CONNECTED;
                sr3420.CallType = (AAHS_CALL_TYPES_ENUM)CallState.WCDMA_CALL_TYPE_ENUM.VOICE_AND_DATA_CALLS_ACTIVE;
            }
            // VoiceCallActive, DataCallActive and DataCallInactive hold the outcome of the latest
            // Query, so they are read only after it.
            var state = dls.SS.UMTS.WCDMA.GetMultiCallState;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, state.Query());

            Assert.True(state.VoiceCallActive);
            Assert.True(state.DataCallActive);
            Assert.False(state.DataCallInactive);
        }

        [Fact]
        public void MACeStatistics_TheRateIsReadOnlyWhileLoggingToTheFileGiven()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            var stats = dls.SS.UMTS.WCDMA.MACeStatistics;
            // The rate is already set, yet Query throws DLSError while logging has not started.
            sr3420.Stats.MACeAverageDataRate = 5.76;

            Assert.Throws<DLSError>(() => stats.Query());

            // StartLogging turns on MACe collection and names the log file through
            // SetStatsLoggingFileName with the cell logging type; after it Query returns the rate
            // unchanged, 5.76 in and 5.76 out as PhysicalThroughput.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, stats.StartLogging("mace.log"));
            Assert.True(sr3420.Stats.MACeCollecting);
            Assert.Contains("SetStatsLoggingFileName(AAHS_CELL_LOGGING_TYPE,mace.log)", sr3420.Stats.Calls);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, stats.Query());
            Assert.Equal(5.76, stats.PhysicalThroughput);

            // StopLogging clears collection; a second StopLogging with logging already off throws
            // DLSWarning rather than DLSError.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, stats.StopLogging());
            Assert.False(sr3420.Stats.MACeCollecting);
            Assert.Throws<DLSWarning>(() => stats.StopLogging());
        }

        [Fact]
        public void Handover3GToLTE_TheTargetReachesTheE2010()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(true, out sr3420, out e2010);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.Initiate3GToLTEHandover.Invoke(Initiate3GToLTEHandover.HandoverTargetIdEnum.Target_UTRAN_NodeB2_Cell1));

            // The target enum member reaches InitiateIRATHandover as the number 5, paired with the
            // 3G-to-LTE handover type.
            Assert.Equal(new[] { "InitiateIRATHandover(eAA_HANDOVER_TYPE_3G_TO_LTE,5)" }, e2010.Calls);
        }

        [Fact]
        public void QoSIndicationIE_IsFoundOnlyInAnAAHSTestEventThatCarriesIt()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(true, out sr3420, out e2010);
            var query = dls.SS.UMTS.WCDMA.QueryQoSIndicationIE;
            // Add takes result type, timestamp, description and pass flag; this description lacks
            // the QoS IE, so Query still succeeds but sets Error and exposes the description it
            // read.
            e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_AAHSTestEvent, "t1", "PDP context", false);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, query.Query());
            Assert.Equal("PDP context", query.Description);
            Assert.True(query.Error);

            // A later event whose description carries the IE clears Error, and its timestamp t2 is
            // reported.
            e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_AAHSTestEvent, "t2", "IMS APN (Signal Indication = 1)", true);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, query.Query());
            Assert.False(query.Error);
            Assert.Equal("t2", query.TimeStampAsString);

            // the IE is found whatever the event's own pass flag, on the E2010 queue and on the LTE common queue
            e2010.ResultsQ.Clear();
            e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_AAHSTestEvent, "t3", "IMS APN (Signal Indication = 1)", false);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, query.Query());
            Assert.False(query.Error);

            // The LTE common queue is enabled and set to log AAHS test events for this query's own
            // subscriber, and IsEventResultQueueUsed is switched on, so the query reads this
            // queue; the event arrives as XML, and although Passed is false, Error stays false and
            // t4 comes from the Timestamp element.
            dls.LTEEventResultQueue.Enable(query.ResQSubscriber);
            dls.LTEEventResultQueue.StartLogging(query.ResQSubscriber, new System.Collections.Generic.List<ResultEnum> { ResultEnum.Result_AAHSTestEvent });
            dls.IsEventResultQueueUsed = true;
            dls.LTEEventResultQueue.InsertLTEResultQEvent(ResultEnum.Result_AAHSTestEvent, "<r><Passed>false</Passed><Timestamp>t4</Timestamp><Description>IMS APN (Signal Indication = 1)</Description></r>");
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, query.Query());
            Assert.False(query.Error);
            Assert.Equal("t4", query.TimeStampAsString);
        }

        [Fact]
        public void GSMHandover_TheCallGoesToTheTargetBTS()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(true, out sr3420, out e2010);
            var handover = dls.SS.UMTS.GSM.Initiate2GHardHandover;

            // no call: no handover
            Assert.Throws<DLSError>(() => handover.Invoke(DevelopmentLibraryServices.SS.UMTS.GSM.Initiate2GHardHandover.TARGET_GSM_CELL_ENUM.E2));

            // Dual 3G/2G mode and a CS-connected GERAN call are what the retry needs; target E2
            // lands as HandoverToCell on BTS index 2.
            e2010.NetworkConfiguration = eAirAccessInterfaces.eAANetworkConfigEnum.eOperatingIn3G2GInDualMode;
            e2010.GERAN.NEAPI.CallState = GERAN_CALL_STATE_ENUM.GERAN_CALL_STATE_CS_CONNECTED;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, handover.Invoke(DevelopmentLibraryServices.SS.UMTS.GSM.Initiate2GHardHandover.TARGET_GSM_CELL_ENUM.E2));

            Assert.Equal(new[] { "HandoverToCell()" }, e2010.GERAN.NEAPI.BSC.BTS[2].Calls);
        }

        [Fact]
        public void RREvents_TheHandoverEventsTheUTSReportsAreQueuedWhileLogging()
        {
            // A bare DLSMain with no emulator: the RR events queue is fed only through the static
            // UTS report entry point.
            var dls = new DLSMain();
            var queue = dls.SS.UMTS.GSM.RREventsQueue;
            var handoverToUtran = new byte[] { 0, 0, 1, 0, 0x10, 0x27, 0, 0 }; // type 1, frame 10000
            var report = Miroria.Interop.UTSInterface.WCDMANEInst.GERAN_RR_PROTOCOL_INFO;

            // Reported before StartLogging, so this first handover event is not queued; with the
            // RR message also skipped, only the third report counts, giving Count 1 for subscriber
            // tc.
            Miroria.Interop.UTSInterface.WCDMANEInst.Report(report, DateTime.Now, handoverToUtran);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, queue.StartLogging("tc"));
            Miroria.Interop.UTSInterface.WCDMANEInst.Report(report, DateTime.Now, new object[] { 7, 1 }); // an RR message, not an RR event
            Miroria.Interop.UTSInterface.WCDMANEInst.Report(report, DateTime.Now, handoverToUtran);

            Assert.Equal(1, queue.Count("tc"));
            // Dequeue removes the event and returns its parsed type and frame number.
            var e = queue.Dequeue("tc");
            Assert.Equal(DevelopmentLibraryServices.SS.UMTS.GSM.RREventsQueue.MessageType.HANDOVER_TO_UTRAN, e.messageType);
            Assert.Equal(10000u, e.frameNumber);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, queue.StopLogging("tc"));
        }
    
        /// <summary>
        /// Marks a connected call of the given WCDMA type on whichever emulator Connect created;
        /// the type crosses to AAHS_CALL_TYPES_ENUM by numeric value.
        /// </summary>
        static void ConnectedCall(IAirAccessHSAPI sr3420, eAirAccessAPI e2010, CallState.WCDMA_CALL_TYPE_ENUM type)
        {
            if (e2010 != null)
            {
                e2010.UTRAN.CallState = AAHS_CALL_STATE_ENUM.AAHS_CALL_STATE_CONNECTED;
                e2010.UTRAN.CallType = (AAHS_CALL_TYPES_ENUM)type;
            }
            else
            {
                sr3420.CallState = AAHS_CALL_STATE_ENUM.AAHS_CALL_STATE_CONNECTED;
                sr3420.CallType = (AAHS_CALL_TYPES_ENUM)type;
            }
        }

        /// <summary>
        /// Returns the cell at the given NodeB and cell index under RNC 1 of the live emulator,
        /// where handover tests read the logged AddCellToHandover calls.
        /// </summary>
        static IAirAccessHSCellAPI WCell(IAirAccessHSAPI sr3420, eAirAccessAPI e2010, int nodeB, int cell)
        {
            return (sr3420 != null ? sr3420.CN.RNC[1] : e2010.UTRAN.RNC[1]).NodeB[nodeB].Cell[cell];
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void HardHandover_TheTargetCellTakesTheActiveCall(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);
            var handover = dls.SS.UMTS.WCDMA.Initiate3GHardHandover;
            // Target NodeB2_Cell1 is checked below as WCell(..., 2, 1).
            handover.TargetCellNum = Initiate3GHardHandover.TARGET_CELL_ENUM.NodeB2_Cell1;

            // no call: no handover
            Assert.Throws<DLSError>(() => handover.Invoke());

            ConnectedCall(sr3420, e2010, CallState.WCDMA_CALL_TYPE_ENUM.VOICE_CALL_ACTIVE);
            // With RLCReset true the hard handover is logged with the RLC re-establishment type.
            handover.RLCReset = true;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, handover.Invoke());

            Assert.Equal(new[] { "AddCellToHandover(AAHS_HARD_HANDOVER_RLC_REESTABLISHMENT)" }, WCell(sr3420, e2010, 2, 1).Calls);
        }

        [Fact]
        public void HSServingCellChange_TheBearerReconfigurationSwitchesToTheAlternatePSRAB()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            ConnectedCall(sr3420, e2010, CallState.WCDMA_CALL_TYPE_ENUM.DATA_CALL_ACTIVE);
            var change = dls.SS.UMTS.WCDMA.Initiate3GHSServingCellChange;
            // At 128K the HSDPA-to-R99 change to Cell4 writes RAB entry 2 and hands over on NodeB
            // 2 cell 2; the reverse procedure to Cell1 writes RAB entry 1 and hands over on NodeB
            // 1 cell 1. The two RAB writes differ only in entry and last value, and both handovers
            // use the alternate PS RAB type.
            change.DataRate = Initiate3GHSServingCellChange.DATARATE_ENUM.DATA_RATE_128K;

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, change.Invoke(Initiate3GHSServingCellChange.TARGET_CELL_ENUM.Cell4, Initiate3GHSServingCellChange.PROCEDURE_ENUM.HSDPA_R99_Data_Radio_Bearer_Reconfig));
            // back to HSDPA on the RAB entry now free
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, change.Invoke(Initiate3GHSServingCellChange.TARGET_CELL_ENUM.Cell1, Initiate3GHSServingCellChange.PROCEDURE_ENUM.R99_Data_HSDPA_Radio_Bearer_Reconfig));

            Assert.Equal(new[] { "SetRABEntryParams(AAHS_RAB_ENTRY_2,AAHS_RAB_TYPE_MULTIPLE,AAHS_TRAFFIC_CLASS_BACKGROUND,AAHS_SSD_LOOPED_BACK,17,18)",
                                 "SetRABEntryParams(AAHS_RAB_ENTRY_1,AAHS_RAB_TYPE_MULTIPLE,AAHS_TRAFFIC_CLASS_BACKGROUND,AAHS_SSD_LOOPED_BACK,17,21)" },
                         ((AirAccessHSRNCAPI)sr3420.CN.RNC[1]).Calls);
            Assert.Equal(new[] { "AddCellToHandover(AAHS_HARD_HANDOVER_ALT_PS_RAB)" }, WCell(sr3420, e2010, 2, 2).Calls);
            Assert.Equal(new[] { "AddCellToHandover(AAHS_HARD_HANDOVER_ALT_PS_RAB)" }, WCell(sr3420, e2010, 1, 1).Calls);
        }

        [Fact]
        public void InterRATHandover_TheGSMCallGoesToTheWCDMACell()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(true, out sr3420, out e2010);
            e2010.NetworkConfiguration = eAirAccessInterfaces.eAANetworkConfigEnum.eOperatingIn3G2GInDualMode;
            e2010.GERAN.NEAPI.CallState = GERAN_CALL_STATE_ENUM.GERAN_CALL_STATE_CS_CONNECTED;

            // Target NodeB3_Cell1 maps to WCell(..., 3, 1), where the handover is logged with the
            // IRAT type.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.GSM.Initiate2Gto3GInterRATHandover.Invoke(DevelopmentLibraryServices.SS.UMTS.GSM.Initiate2Gto3GInterRATHandover.TARGET_CELL_ENUM.NodeB3_Cell1));

            Assert.Equal(new[] { "AddCellToHandover(AAHS_IRAT_HANDOVER)" }, WCell(sr3420, e2010, 3, 1).Calls);
        }

        [Fact]
        public void VoiceCallSetup_AnMTCallIsSetUpOnlyForAUERegisteredOnAWCDMACell()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            var setup = dls.SS.UMTS.WCDMA.Initiate3GVoiceCallSetup;

            // Before UE.ActiveSet is given a value the setup returns DLS_ERROR, not an exception;
            // with ActiveSet 1 the MT call is established.
            Assert.Equal(DLSResultEnum.DLS_ERROR, setup.Invoke(EstablishCSCall.CALL_TYPE_ENUM.MT, DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.DownlinkAudioMode.AudioModeEnum.SILENCE_FRAMES));

            sr3420.UE.ActiveSet = 1;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, setup.Invoke(EstablishCSCall.CALL_TYPE_ENUM.MT, DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.DownlinkAudioMode.AudioModeEnum.SILENCE_FRAMES));

            Assert.Equal(new[] { "EstablishCall(AAHS_CALL_TYPE_MT)" }, sr3420.UMTSCalls);
        }
    
        [Fact]
        public void HandoverDetails_AReconfigurationCompleteWithTheCellsInTheActiveSetIsASuccess()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            ConnectedCall(sr3420, e2010, CallState.WCDMA_CALL_TYPE_ENUM.VOICE_CALL_ACTIVE);
            sr3420.UE.ActiveSet = 4;
            var details = dls.SS.UMTS.WCDMA.GetHandoverDetails;
            // The active set the step expects holds NodeB2_Cell1, while the UE's ActiveSet is 4.
            details.ActiveSetCells = new[] { HandoverDetails.WCDMA_Cells.NodeB2_Cell1 };

            // the UE answers on the UL DCCH while the step waits for it
            var ue = new System.Threading.Thread(() =>
            {
                // The 300 ms delay lets Query start before the report arrives; the array leads
                // with the Physical Channel Reconfiguration Complete id and names UL DCCH as the
                // logical channel.
                System.Threading.Thread.Sleep(300);
                Miroria.Interop.UTSInterface.WCDMANEInst.Report(Miroria.Interop.UTSInterface.WCDMANEInst.UTRAN_RRC_PROTOCOL_INFO, DateTime.Now,
                    new object[] { (int)RRCSignalingQueue.UL_DCCH_Message.UL_DCCH_PhysicalChannelReconfigurationComplete, 0, 1, 2, 1, 2, 0, (int)RRCSignalingQueue.LogicalChannel.LOG_CHAN_UL_DCCH, 100, 3, new byte[] { 1, 2, 3 } });
            });
            ue.Start();

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, details.Query());
            // Joining after Query ensures the reporting thread has ended before the asserts.
            ue.Join();

            Assert.Equal(HandoverDetails.HOResult.HOResult_Success, details.HandoverResult);
            Assert.False(details.Error);
        }
    
        [Fact]
        public void HSPA_TheTestManagerReadsTheCategoriesSetAndTheServingCellsOfTheUE()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);
            var utilities = new DLSUtilities(dls);
            var capability = dls.SS.UMTS.ConfigureUEDefaultCapability;
            capability.Category = DevelopmentLibraryServices.SS.UMTS.ConfigureUEDefaultCapability.CategoryEnum.DLS_UE_DEFAULT_CAPABILITY_HSDSCH_CATEGORY;
            capability.CategoryValue = 10;
            // Only the HS-DSCH category is committed, 10, so GetHspaCategories yields hsdpa 10 and
            // hsupa 0.
            capability.Commit();
            sr3420.UE.HsdpaActiveCell = 4;
            sr3420.UE.HsupaActiveCell = 1;
            int hsdpa, hsupa;

            utilities.GetHspaCategories(out hsdpa, out hsupa);
            Assert.Equal(10, hsdpa);
            Assert.Equal(0, hsupa);

            // The active cells come straight from the UE fields set above: 4 for HSDPA, 1 for
            // HSUPA.
            utilities.GetHspaActiveCells(out hsdpa, out hsupa);
            Assert.Equal(4, hsdpa);
            Assert.Equal(1, hsupa);
        }

        [Fact]
        public void InactiveRAB_TheTestManagerCopiesTheRatesInUseToTheOtherRABEntry()
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(false, out sr3420, out e2010);

            // This helper reports Pass rather than DLS_SUCCESS, and writes a single
            // SetRABEntryParams for RAB entry 2.
            Assert.Equal(DLSResultEnum.Pass, new DLSUtilities(dls).ConfigureInactiveRAB());

            Assert.Equal(new[] { "SetRABEntryParams(AAHS_RAB_ENTRY_2,AAHS_RAB_TYPE_MULTIPLE,AAHS_TRAFFIC_CLASS_BACKGROUND,AAHS_SSD_LOOPED_BACK,17,20)" },
                         ((AirAccessHSRNCAPI)sr3420.CN.RNC[1]).Calls);
        }
    
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void ForceRegistration_ReachesTheEmulatorOfThePlatform(bool bSeries)
        {
            IAirAccessHSAPI sr3420; eAirAccessAPI e2010;
            var dls = Connect(bSeries, out sr3420, out e2010);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.UMTS.WCDMA.InitiateForceRegistration.Invoke());

            // Force registration is logged as ForceRegistration() on both platforms, each in its
            // own log.
            Assert.Equal(new[] { "ForceRegistration()" }, bSeries ? (System.Collections.Generic.List<string>)e2010.UTRAN.CallLog : sr3420.UMTSCalls);
        }
    }
}
