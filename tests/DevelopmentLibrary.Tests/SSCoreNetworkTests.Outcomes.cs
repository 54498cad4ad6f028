/*
 * Tests that core network and IMS jobs reached through a DLSMain report success or error as the
 * eAirAccessAPI state behind them changes. Each test gets both objects from E2010, reads a job
 * from dls, changes instrument state or queues results on eAA, then checks the job's result code,
 * its Error flag and its output properties. The last test also logs the LTE common event queue, so
 * a job built with a subscriber name reads its details from that queue.
 */
using System.Collections.Generic;
using System.IO;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.Network;
using eAirAccess.API;
using Xunit;
using SIP = DevelopmentLibraryServices.SS.Network.SIPMessageDefinition;

namespace DevelopmentLibrary.Tests
{
    /// <summary>The outcomes the core network and IMS jobs report.</summary>
    public partial class SSCoreNetworkTests
    {
        // A serving cell found is a success.
        [Fact]
        public void ServingCellID_AConnectedENodeBIsFoundAndNoneIsAnError()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            var query = dls.SS.CoreNetwork.GetServingCellID;

            // With no eNodeB connected yet, the query finds no serving cell and returns DLS_ERROR
            // with Error set.
            Assert.Equal(DLSResultEnum.DLS_ERROR, query.Query());
            Assert.True(query.Error);

            // Connecting eNodeB[0] makes it the serving cell, which is reported as
            // Target_LTE_eNodeB1, so index 0 maps to the first target.
            eAA.LTE.eNodeB[0].RRCState = eAirAccessInterfaces.eAARRCStateEnum.eAARRCState_Connected;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, query.Query());
            Assert.False(query.Error);
            Assert.Equal(new[] { DevelopmentLibraryServices.SS.LTE.LTEDefinition.HandoverTargetIdEnum.Target_LTE_eNodeB1 }, query.ServingCellIDSet);
        }

        // The binding given to Commit is sent.
        [Fact]
        public void StaticSessionBinding_TheValueGivenToCommitReachesThePGW()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            var binding = dls.SS.CoreNetwork.ConfigureStaticSessionBinding;
            // A Commit with no argument leaves 1 on PGW[0], and an explicit 0 then replaces it, so
            // the given value is sent as it stands.
            binding.Commit();
            Assert.Equal(1, eAA.CoreNetwork.PGW[0].ConfigureStaticSessionBinding);

            Assert.Equal(DLSResultEnum.DLS_SUCCESS, binding.Commit(0));
            Assert.Equal(0, eAA.CoreNetwork.PGW[0].ConfigureStaticSessionBinding);
        }

        // A Commit with nothing changed sends nothing and succeeds, as the sibling steps do.
        [Fact]
        public void CDMA1xRTTNoPreRegistration_ACommitWithNothingChangedSucceeds()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            var step = dls.SS.CoreNetwork.ConfigureCDMA1xRTTNoPreRegistrationEnable;
            step.EnabledCDMA1xRTTNoPreRegistration = true;
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Commit());
            // The second Commit has nothing new to send, yet it still succeeds and the MME keeps
            // the enabled setting.
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, step.Commit());
            Assert.True(eAA.CoreNetwork.MME[0].CDMA1xRTTNoPreRegistration);
        }

        // Nothing of the list in the queue is an error.
        [Fact]
        public void SIPMessageList_AMessageOfTheListIsFoundAndNoneIsAnError()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            SIPArrives(eAA, "2026-12-14 10:00:01", 0, Register);
            var list = dls.SS.Network.IMS[0].GetSIPMessageList;
            // A timeout of 1 bounds the wait for the INVITE search below, which finds nothing.
            list.TimeOut = 1;
            list.SIPMessageList = new[] { new SIPMessage { Method = SIP.Method.INVITE, Direction = SIP.MessageDirection.UpLink, ServerNum = 1 } };

            // Only a REGISTER has arrived, so a list asking for an uplink INVITE matches nothing
            // and the query fails.
            Assert.Equal(DLSResultEnum.DLS_ERROR, list.Query());
            Assert.True(list.Error);

            // A message matches on method, direction and server number together, and MethodResult
            // gives the found method as text.
            list.SIPMessageList = new[] { new SIPMessage { Method = SIP.Method.REGISTER, Direction = SIP.MessageDirection.UpLink, ServerNum = 1 } };
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, list.Query());
            Assert.False(list.Error);
            Assert.Equal("REGISTER", list.MethodResult);
        }

        // The transport checking result, from the E2010's queue and from the LTE common queue.
        [Fact]
        public void SIPTransportCheckingDetails_ReadsTheCheckingResultAndReportsAMissingOne()
        {
            DLSMain dls;
            eAirAccessAPI eAA = E2010(out dls);
            GetSIPTransportCheckingDetails details = dls.SS.Network.IMS[0].GetSIPTransportSizeDetails;

            Assert.Equal(DLSResultEnum.DLS_ERROR, details.Query());
            Assert.True(details.Error);

            // The SIP message result is queued first and skipped, so the timestamp read is that of
            // the checking result, 10:00:02.
            eAA.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_SIPMessageAvailable, "2026-12-14 10:00:01", "", true);
            eAA.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_IPTransportSizeCheckingResult, "2026-12-14 10:00:02", "", true);
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, details.Query());
            Assert.False(details.Error);
            Assert.True(details.ResultPassed);
            Assert.Equal("2026-12-14 10:00:02", details.TimeStampAsString);

            // with the LTE common queue logging, its details come too
            dls.TestCaseFolder = Path.GetTempPath();
            CLTEEventResultQueue queue = dls.LTEEventResultQueue;
            // The subscriber "steps" is enabled and logs only IP transport size checking results,
            // so the event inserted below is the one it holds.
            queue.StartLogging();
            queue.Enable("steps");
            queue.StartLogging("steps", new List<ResultEnum> { ResultEnum.Result_IPTransportSizeCheckingResult });
            dls.IsEventResultQueueUsed = true;
            // The XML fields Passed, TransportType and MTUsize fill ResultPassed, TransportType
            // and MTUSize, and MTUSize stays the string "1428".
            queue.InsertLTEResultQEvent(ResultEnum.Result_IPTransportSizeCheckingResult,
                "<r><Passed>false</Passed><TransportType>tcp</TransportType><MTUsize>1428</MTUsize><SIPContent>INVITE</SIPContent></r>");
            // A new job is built with ResQSubscriber set to "steps", so it reads that subscriber's
            // logged event, not the E2010's queue.
            details = new GetSIPTransportCheckingDetails(dls.SS.Network) { ResQSubscriber = "steps" };
            Assert.Equal(DLSResultEnum.DLS_SUCCESS, details.Query());
            Assert.False(details.ResultPassed);
            Assert.Equal("tcp", details.TransportType);
            Assert.Equal("1428", details.MTUSize);
            queue.StopLogging();
        }
    }
}
