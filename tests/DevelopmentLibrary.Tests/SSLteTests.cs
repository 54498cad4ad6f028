/*
 * Drives the SS LTE steps through DLSMain.SS.LTE against an eAirAccessAPI object held by a
 * CeAirAccess E2010 instrument, then checks the calls and properties recorded on it. E2010 builds
 * a DLSMain and platform for each test. CommitAfterAFailedOne takes the API object away for one
 * commit and then puts it back, showing that a commit which threw still sends its pending values
 * on the next commit. Configure steps send only what changed on Commit, and query steps read
 * results queues and return DLS_ERROR when nothing matches.
 */
using System.Collections;
using System.Reflection;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.SS.LTE;
using DevelopmentLibraryServices.SS.LTE.eNodeB;
using eAirAccess.API;
using eAirAccessInterfaces;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// The SS LTE steps as a test case drives them (DLSMain.SS.LTE...), against the E2010 stand-in.
    /// </summary>
    public class SSLteTests
    {
        /// <summary>A DLSMain whose platform holds an E2010 network emulator; returns its API object.</summary>
        static eAirAccessAPI E2010(out DLSMain dls)
        {
            dls = new DLSMain();
            var platform = new CTestPlatform(dls);
            // The E2010 is created in LTE technology mode, and its API object is assigned
            // directly.
            var e2010 = new CeAirAccess(CeAirAccess.TechnologyModeEnum.TECHNOLOGY_LTE, dls);
            e2010.m_eAAObj = new eAirAccessAPI();
            System.GC.SuppressFinalize(e2010); // its finalizer pumps messages for 15 s; the tests' instances are dropped at exit
            // The platform's instrument table is BasePlatform's private m_Instruments field,
            // reached by reflection as a Hashtable; the E2010 goes in under the network emulator
            // key.
            var instruments = (Hashtable)typeof(BasePlatform).GetField("m_Instruments", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(platform);
            instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR] = e2010;
            dls.SelectedPlatform = platform;
            dls.m_PlatformType = DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES;
            // The API object is returned so tests can read what the steps sent to it.
            return e2010.m_eAAObj;
        }

        /// <summary>Commits while the E2010 has no API object yet, which throws, then again once it has it back.</summary>
        internal static DLSResultEnum CommitAfterAFailedOne(DLSMain dls, System.Func<DLSResultEnum> commit)
        {
            var e2010 = (CeAirAccess)dls.SelectedPlatform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            eAirAccessAPI api = e2010.m_eAAObj;
            // With m_eAAObj cleared, the commit throws, and the values it would have sent stay
            // pending on the step.
            e2010.m_eAAObj = null;
            Assert.ThrowsAny<System.Exception>(() => commit());
            // The same API object is restored, so the second commit's calls land where the caller
            // checks them.
            e2010.m_eAAObj = api;
            return commit();
        }

        // 1. eNodeB RF and power
        [Fact]
        public void TDDFDDMode_CommitsTheDuplexModeToTheENodeB()
        {
            DLSMain dls;
            eAirAccessAPI eaa = E2010(out dls);
            var step = dls.SS.LTE.eNodeB[0].ConfigureTDDFDDMode;
            step.RATConfig = ConfigureTDDFDDMode.eAARatConfigEnum.eAARat_TDD;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Commit());
            Assert.Equal(ConfigureTDDFDDMode.eAARatConfigEnum.eAARat_TDD, eaa.LTE.eNodeB[0].RatConfig);
        }

        // 2. eNodeB identity and broadcast
        [Fact]
        public void SIInfo_CommitsTheSchedulingOfTheSystemInformation()
        {
            DLSMain dls;
            eAirAccessAPI eaa = E2010(out dls);
            // The number of SIs comes first, then the short array joined by '/': 2 and
            // {3,16,0,4,32,1} give "SetSIInfo(2,3/16/0/4/32/1/…", and only this prefix is checked.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.LTE.eNodeB[0].RRC.ConfigureSIInfo.Commit(2, new short[] { 3, 16, 0, 4, 32, 1 }));
            Assert.StartsWith("SetSIInfo(2,3/16/0/4/32/1/", eaa.LTE.eNodeB[0].Calls[0]);
            dls.SS.LTE.eNodeB[0].RRC.ConfigureSIInfo.NumSIs = 1;
            // A Commit without arguments reuses the values held from the last one, now with NumSIs
            // 1, giving "SetSIInfo(1,3/16/0/…".
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.LTE.eNodeB[0].RRC.ConfigureSIInfo.Commit());
            Assert.StartsWith("SetSIInfo(1,3/16/0/", eaa.LTE.eNodeB[0].Calls[1]);
        }

        [Fact]
        public void SIB4_ReadsBackTheOccurrenceThatWasSet()
        {
            DLSMain dls;
            E2010(out dls);
            var step = dls.SS.LTE.eNodeB[0].RRC.ConfigureSIB4;
            // Commit takes the field, occurrence 2 and the value, and Value then reads back "dB3".
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Commit(ConfigureSIB4.SIB4FieldEnum.eAASIB4Field_q_OffsetCell, 2, "dB3"));
            Assert.Equal("dB3", step.Value);
        }

        // 3. eNodeB layer 1
        [Fact]
        public void CFI_CommitsTheControlFormatIndicator()
        {
            DLSMain dls;
            eAirAccessAPI eaa = E2010(out dls);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.LTE.eNodeB[0].PHY.ConfigureCFI.Commit(3));
            Assert.Equal(3, eaa.LTE.eNodeB[0].CFI);
        }

        // 4. eNodeB MAC
        [Fact]
        public void UECategory_CommitsTheCategoryTheSchedulerUses()
        {
            DLSMain dls;
            eAirAccessAPI eaa = E2010(out dls);
            var step = dls.SS.LTE.eNodeB[0].MAC.ConfigureUECategory;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Commit(ConfigureUECategory.UECategoryForIMCSEnum.Category3));
            Assert.Equal(ConfigureUECategory.UECategoryForIMCSEnum.Category3, eaa.LTE.eNodeB[0].UECategoryForIMCS);
        }

        [Fact]
        public void UECategory_ACategoryWhoseSendFailedIsSentByTheNextCommit()
        {
            DLSMain dls;
            eAirAccessAPI eaa = E2010(out dls);
            var step = dls.SS.LTE.eNodeB[0].MAC.ConfigureUECategory;
            step.UECategoryForIMCS = ConfigureUECategory.UECategoryForIMCSEnum.Category3;
            // The category set on the step survives the commit that threw, and it reaches the
            // eNodeB on the second one.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, CommitAfterAFailedOne(dls, step.Commit));
            Assert.Equal(ConfigureUECategory.UECategoryForIMCSEnum.Category3, eaa.LTE.eNodeB[0].UECategoryForIMCS);
        }

        // 5. eNodeB RRC
        [Fact]
        public void RachConfigDedicatedInHandover_ACommitWithNothingChangedSucceeds()
        {
            DLSMain dls;
            eAirAccessAPI eaa = E2010(out dls);
            var step = dls.SS.LTE.eNodeB[0].RRC.ConfigureRachConfigDedicatedInHandover;
            step.RachDedicatedIncluded = true;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Commit());
            // The second commit has nothing changed; it still returns success and makes no second
            // ConfigureRachDedicated call.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Commit());
            Assert.Single(eaa.LTE.eNodeB[0].Calls, c => c.StartsWith("ConfigureRachDedicated("));
        }

        [Fact]
        public void DLNASGenericTransport_SendsTheMessageOnTheGivenFrame()
        {
            DLSMain dls;
            eAirAccessAPI eaa = E2010(out dls);
            var step = dls.SS.LTE.eNodeB[0].RRC.InitiateSendDLNASGenericTransportMessage;
            // 100 and 5 pass through unchanged, the LPP container type is sent as 1, and the call
            // is recorded on eaa.LTE rather than on eNodeB 0.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Invoke(100, 5, InitiateSendDLNASGenericTransportMessage.ContainerTypeEnum.LPP, "0A0B", "01"));
            Assert.Contains("SendDlNasGenericTransportMsgOnSFN(100,5,1,0A0B,01)", eaa.LTE.Calls);
        }

        // 6. LTE NAS responses
        [Fact]
        public void NASPaging_CommitsTheNumberAndIntervalOfPages()
        {
            DLSMain dls;
            eAirAccessAPI eaa = E2010(out dls);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.LTE.NAS.ConfigurePaging.Commit(4, 2));
            Assert.Contains("ConfigurePaging(4,2)", eaa.CoreNetwork.MME[0].Calls);
        }

        [Fact]
        public void NASPaging_ACommitWithNothingChangedSucceeds()
        {
            DLSMain dls;
            E2010(out dls);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.LTE.NAS.ConfigurePaging.Commit(4, 2));
            // A Commit without arguments after the same values returns success with nothing new to
            // send.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.LTE.NAS.ConfigurePaging.Commit());
        }

        [Fact]
        public void NASPaging_PagingWhoseSendFailedIsSentByTheNextCommit()
        {
            DLSMain dls;
            eAirAccessAPI eaa = E2010(out dls);
            dls.SS.LTE.NAS.ConfigurePaging.NumberOfPages = 4;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, CommitAfterAFailedOne(dls, dls.SS.LTE.NAS.ConfigurePaging.Commit));
            // Only NumberOfPages was set; the 6 is the interval the step already held.
            Assert.Contains("ConfigurePaging(4,6)", eaa.CoreNetwork.MME[0].Calls);
        }

        [Fact]
        public void EPSMMTimers_ATimerWhoseSendFailedIsSentByTheNextCommit()
        {
            DLSMain dls;
            eAirAccessAPI eaa = E2010(out dls);
            dls.SS.LTE.ConfigureEPSMMTimers.T3402TimerValue = 5;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, CommitAfterAFailedOne(dls, dls.SS.LTE.ConfigureEPSMMTimers.Commit));
            // Only the T3402 value is checked, as the call's last argument.
            Assert.Contains(eaa.CoreNetwork.MME[0].Calls, c => c.StartsWith("ConfigureT3402Timer(") && c.EndsWith(",5)"));
        }

        [Fact]
        public void SecurityMode_AnInversionWhoseSendFailedIsSentByTheNextCommit()
        {
            DLSMain dls;
            eAirAccessAPI eaa = E2010(out dls);
            dls.SS.LTE.NAS.ConfigureSecurityModeCommand.InversionEnabled = true;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, CommitAfterAFailedOne(dls, dls.SS.LTE.NAS.ConfigureSecurityModeCommand.Commit));
            Assert.True(eaa.CoreNetwork.MME[0].UESecurityCapabilityInversionEnabled);
        }

        // 7. LTE procedures
        [Fact]
        public void Paging_IsInitiatedByTheMME()
        {
            DLSMain dls;
            eAirAccessAPI eaa = E2010(out dls);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, dls.SS.LTE.InitiatePaging.Invoke());
            Assert.Contains("InitiatePaging()", eaa.CoreNetwork.MME[0].Calls);
        }

        [Fact]
        public void UEContextModificationWithCSFB_TimeStampBeforeAnyResultIsMinValue()
        {
            DLSMain dls;
            E2010(out dls);
            // Before any result arrives, TimeStamp is DateTime.MinValue.
            Assert.Equal(System.DateTime.MinValue, dls.SS.LTE.IsUEContextModificationWithCSFBCompleted.TimeStamp);
        }

        // 8. Decoding and logging
        [Fact]
        public void MACThroughput_StartsTheLogAndReportsTheMeasuredThroughputInMbps()
        {
            DLSMain dls;
            eAirAccessAPI eaa = E2010(out dls);
            var step = dls.SS.LTE.eNodeB[0].LogMACThroughput;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.StartLogging());
            Assert.Contains("StartMACThroughputLogging()", eaa.LTE.eNodeB[0].MAC_Log.Calls);
            eaa.LTE.eNodeB[0].MAC_Log.DLMACThroughputinBytesPerSecond = 1048576;
            eaa.LTE.eNodeB[0].MAC_Log.ULMACThroughputinBytesPerSecond = 131072;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Query());
            // Bytes per second become Mbps with 2^20 bits per megabit: 1048576 B/s × 8 / 1048576 =
            // 8.0, and 131072 × 8 / 1048576 = 1.0.
            Assert.Equal(8.0, step.DLAverageThroughput);
            Assert.Equal(1.0, step.ULAverageThroughput);
        }

        // 8. Decoding and logging: the RRC signalling queue
        [Fact]
        public void RRCSignalingQueue_QueuesTheRRCMessagesTheDecoderReports()
        {
            DLSMain dls;
            E2010(out dls);
            var queue = dls.SS.LTE.LogRRCSignalingQueue;
            // Logging is started for subscriber "steps", whose queue begins empty.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, queue.StartLogging("steps"));
            Assert.Equal(0, queue.Count("steps"));
            // The RRC event is raised on the LTEOTAUtilities instance, and the started queue picks
            // it up.
            Miroria.LTE.OTA.LTEOTAUtilities.Instance().LTEMessages.RaiseRRCProtocolEvent(System.DateTime.Now, new object[] {
                (int)LogRRCSignalingQueue.RRCMessageTypes.eAAMessageType_LTERRC_CounterCheck, LogRRCSignalingQueue.MessageDirection.DIRECTION_DOWNLINK, 0, 1, 1, 1,
                LogRRCSignalingQueue.TransportChannel.TRCH_TYPE_BCH, LogRRCSignalingQueue.LogicalChannel.LOG_CHAN_ULDCCH, 20, 2, new byte[] { 0x0A, 0x0B } });
            Assert.Equal(1, queue.Count("steps"));
            // the message came from station 1
            queue.Subscriber = "steps";
            // Query reads the queued message for the subscriber set on the line before.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, queue.Query());
            Assert.Equal(LogRRCSignalingQueue.eNodeBIDEnum.eNodeB_1, queue.eNodeBID);
            // asked for eNodeB 1, it is found whatever the physical cell id of that eNodeB
            dls.SS.LTE.eNodeB[0].PHY.CellIdentity.PhyCellId = 5;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, queue.Query());
            queue.StopLogging("steps");
        }

        // Rules: a commit sends only what changed since the last one.
        [Fact]
        public void Commit_SendsOnlyFieldsChangedSinceTheLastCommit()
        {
            DLSMain dls;
            eAirAccessAPI eaa = E2010(out dls);
            var step = dls.SS.LTE.eNodeB[0].PHY.ConfigureCFI;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Commit());
            // The first commit sends the step's default CFI, 2.
            Assert.Equal(2, eaa.LTE.eNodeB[0].CFI);
            eaa.LTE.eNodeB[0].CFI = 0;
            // The CFI changed only on the instrument side, so the step has nothing new to send and
            // the 0 stays.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Commit());
            Assert.Equal(0, eaa.LTE.eNodeB[0].CFI);
            step.CFI = 1;
            step.Commit();
            // A new value set on the step is sent.
            Assert.Equal(1, eaa.LTE.eNodeB[0].CFI);
        }

        // A commit that fails before the E2010 is connected is resent by the next commit.
        [Fact]
        public void PerformanceOptimizationTarget_ACommitThatFailedIsSentByTheNextCommit()
        {
            DLSMain dls;
            eAirAccessAPI eaa = E2010(out dls);
            var e2010 = (CeAirAccess)dls.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            // Without the API object, the commit throws DLSException.
            e2010.m_eAAObj = null;
            var step = dls.SS.LTE.ConfigurePerformanceOptimizationTarget;
            step.Protocol = ConfigurePerformanceOptimizationTarget.ProtocolType.TCP;
            Assert.Throws<DLSException>(() => step.Commit());
            e2010.m_eAAObj = eaa;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Commit());
            // The second commit succeeds and sends SetDelayBetweenDlPackets(60), a value this test
            // never sets.
            Assert.Contains("SetDelayBetweenDlPackets(60)", eaa.LTE.eNodeB[0].Calls);
        }

        // Rules: in validation mode the step answers from what it holds, without an instrument.
        [Fact]
        public void ValidationMode_CellTimingDelayAnswersWithoutTheInstrument()
        {
            var dls = new DLSMain();
            // In validation mode the step is built with no platform or E2010 fitted, and Delay
            // reads back the value that was set.
            dls.ControlMode = DLSMain.DLSControlModeEnum.VALIDATION_MODE;
            var step = dls.SS.LTE.eNodeB[0].PHY.ConfigureCellTimingDelay;
            step.Delay = 12;
            Assert.Equal(12, step.Delay);
        }

        // Rules: a query finds only what the emulator reported.
        [Fact]
        public void ULNASGenericTransportQuery_FindsNothingInAnEmptyQueue_ThenReadsTheReportedMessage()
        {
            DLSMain dls;
            eAirAccessAPI eaa = E2010(out dls);
            var step = dls.SS.LTE.eNodeB[0].RRC.GetULNASGenericTransportMessageDetails;
            // The results queue is empty, so the query returns DLS_ERROR and sets Error.
            Assert.Equal(DLSResultEnum.DLS_ERROR, step.Query());
            Assert.True(step.Error);

            // A UL NAS generic transport result carrying container "0C0D" is added, and FindFirst
            // then picks it.
            eaa.ResultsQ.Add(eAAResultEnum.eAAResult_UlNasGenericTransportMsg, "12:00:00", "UL NAS", true, 300, 4, 1, "0C0D", "02");
            step.SearchCriterion = GetULNASGenericTransportMessageDetails.SearchCriterionEnum.FindFirst;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Query());
            Assert.False(step.Error);
            Assert.Equal("0C0D", step.MsgContainer);
        }

        [Fact]
        public void MeasurementReportQuery_AQueueWithoutAReportIsAnError_ThenReadsTheReport()
        {
            DLSMain dls;
            eAirAccessAPI eaa = E2010(out dls);
            var step = dls.SS.LTE.GetMeasurementReportDetails;
            // A queue holding only an attach result still has no measurement report to find.
            eaa.ResultsQ.Add(eAAResultEnum.eAAResult_EPSAttach, "12:00:00", "attach", true);
            Assert.Equal(DLSResultEnum.DLS_ERROR, step.Query());

            eaa.ResultsQ.Add(eAAResultEnum.eAAResult_MeasurementReport, "12:00:01", "report", true,
                eAARadioTechnologyEnum.eAARadioTechnology_eutra, 3, eAATriggerTypeEnum.eAATriggerTypeEUTRA_EventA3, -90, -10, 1, new[] { 17 });
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Query());
            Assert.Equal(3, step.MeasurementId);
        }

        [Fact]
        public void RRCStateQuery_AResultOfAnotherCellIsAnError()
        {
            DLSMain dls;
            SSCoreNetworkTests.E2010(out dls);
            // TestCaseFolder is set to the temp folder before the event result queue is taken from
            // dls.
            dls.TestCaseFolder = System.IO.Path.GetTempPath();
            CLTEEventResultQueue queue = dls.LTEEventResultQueue;
            queue.StartLogging();
            queue.Enable("steps");
            // The queue is started, "steps" is enabled and then logged for RRC state updates only,
            // and the queue is marked as used before the result is inserted.
            queue.StartLogging("steps", new System.Collections.Generic.List<ResultEnum> { ResultEnum.Result_RRCStateUpdate });
            dls.IsEventResultQueueUsed = true;
            // The inserted result passed but carries PhysCellId 17, which eNodeB 0's step treats
            // as another cell's result, so its query fails.
            queue.InsertLTEResultQEvent(ResultEnum.Result_RRCStateUpdate, "<r><Passed>true</Passed><RRCState>RRCState_Connected</RRCState><PhysCellId>17</PhysCellId></r>");
            var step = dls.SS.LTE.eNodeB[0].RRC.IsRRCStateUpdateCompleted;
            step.ResQSubscriber = "steps";
            Assert.Equal(DLSResultEnum.DLS_ERROR, step.Query());
            Assert.True(step.Error);
            queue.StopLogging();
        }

        [Fact]
        public void PHRQuery_WithoutTheResultQueueIsAnError()
        {
            DLSMain dls;
            E2010(out dls);
            var step = dls.SS.LTE.eNodeB[0].GetPHRDetails;
            // No results queue has been set up, so the PHR query returns DLS_ERROR and sets Error.
            Assert.Equal(DLSResultEnum.DLS_ERROR, step.Query());
            Assert.True(step.Error);
        }
    }
}
