using System;
using System.IO;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using eAirAccess.API;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    // The instrument queries and actions of DLTestCaseSteps as a test case runs them, against the
    // E2010 stand-in (its UTRAN reached through the wrapper, as the UMTS steps do) and the data
    // client stand-in; what the emulator would report is put there by the test.
    public partial class StepsTests
    {
        // The B-series platform with the E2010 present.
        internal static DLSMain E2010(out eAirAccessAPI e2010)
        {
            DLSMain main;
            e2010 = SSCoreNetworkTests.E2010(out main);
            main.m_AAHSWrapper = new AAHSWrapper(e2010) { m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.EAIRACCESS };
            return main;
        }

        // The UTRAN side alone (the wrapper over the E2010 stand-in) on the test platform.
        static DLSMain Utran(out eAirAccessAPI e2010)
        {
            DLSMain main = new DLSMain();
            main.SelectedPlatform = new CTestPlatform(main);
            e2010 = new eAirAccessAPI();
            main.m_AAHSWrapper = new AAHSWrapper(e2010) { m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.EAIRACCESS };
            return main;
        }

        DLSResultEnum RunQuery(string cls, string properties, DLSMain main)
        {
            return Run(Step("Query", "", cls, properties), main);
        }

        // 2. Instrument queries: the UMTS active set the UE reports through the emulator against
        // the one expected; an empty active set fails.
        [Theory]
        [InlineData(1, true)]
        [InlineData(0, false)]
        public void ActiveSet_ChecksTheUEActiveSet(int activeSet, bool passes)
        {
            eAirAccessAPI e2010;
            DLSMain main = Utran(out e2010);
            e2010.UE.UTRANInfo.ActiveSet = activeSet;
            Assert.Equal(passes ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED,
                RunQuery("CActiveSetQuery", "<SetCurrentActiveSet>1</SetCurrentActiveSet><SyncTimeOut>0</SyncTimeOut>", main));
            Assert.True(Posted(passes ? "UMTS Active Set Query: Pass (Active Set has at least one active cell.)" : "UMTS Active Set Query: Fail (Active Set does not have any active cell.)"));
        }

        // The query waits (a second a try, up to its time-out) for the UE to camp on a cell.
        [Fact]
        public void ActiveSet_WaitsForTheUEToCamp()
        {
            eAirAccessAPI e2010;
            DLSMain main = Utran(out e2010);
            using (new System.Threading.Timer(_ => e2010.UE.UTRANInfo.ActiveSet = 1, null, 2500, System.Threading.Timeout.Infinite))
                Assert.Equal(DLSResultEnum.dlsSUCCESS, RunQuery("CActiveSetQuery", "<SetCurrentActiveSet>1</SetCurrentActiveSet><SyncTimeOut>4</SyncTimeOut>", main));
        }

        // 2. Instrument queries: the LTE RRC state the emulator reported (its RRC state result
        // and eNodeB state) against the one expected; with no result the state stays idle and
        // the query fails after its time-out.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void RRState_ChecksTheLteRrcState(bool reported)
        {
            eAirAccessAPI e2010;
            DLSMain main = E2010(out e2010);
            if (reported)
            {
                e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_RRCStateUpdate, "2026-12-14 10:00:00", "RRC state", true);
                e2010.LTE.eNodeB[0].RRCState = eAirAccessInterfaces.eAARRCStateEnum.eAARRCState_Connected;
            }
            Assert.Equal(reported ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED,
                RunQuery("CRRStateQuery", "<SetRRCState>RRCState_Connected</SetRRCState><SyncTimeOut>1</SyncTimeOut>", main));
            Assert.True(Posted(reported ? "LTE RRC State Query: Pass (RRC State = Connected)" : "LTE RRC State Query: Fail (RRC State = Idle)"));
        }

        // 2. Instrument queries: registration waits (a second a try, SyncTimeOut tries) for the UE
        // to register on the RAN named: a UMTS cell in the active set, LTE RRC connected, or a 1x
        // registration result, or an open EVDO session; a UMTS UE with no active cell times out.
        [Theory]
        [InlineData("Cell 1", true, "UE is registered on Cell 1")]
        [InlineData("Cell 1", false, "Timeout waiting for UE to register")]
        [InlineData("eCell 1", true, "UE is registered on LTE Cell 1")]
        [InlineData("cdmaCell 1", true, "UE is registered on CDMA 1X Cell 1")]
        [InlineData("evdoCell 1", true, "UE negotiated session on EVDO Cell 1")]
        public void Registration_WaitsForTheUEToRegister(string ran, bool registered, string message)
        {
            eAirAccessAPI e2010;
            DLSMain main = ran == "Cell 1" ? Utran(out e2010) : E2010(out e2010);
            if (registered)
            {
                e2010.UE.UTRANInfo.ActiveSet = 1;
                e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_RRCStateUpdate, "2026-12-14 10:00:00", "RRC state", true);
                e2010.LTE.eNodeB[0].RRCState = eAirAccessInterfaces.eAARRCStateEnum.eAARRCState_Connected;
                e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_CDMARegistration, "2026-12-14 10:00:00", "registered", true);
                e2010.CDMA.eAN[1].SessionState = Miroria.AirAccessLib30.AAANSessionStateEnum.AAAN_SS_OPEN;
            }
            Assert.Equal(registered ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED,
                RunQuery("CRegisterQuery", "<RAN_Name>" + ran + "</RAN_Name><SyncTimeOut>1</SyncTimeOut>", main));
            Assert.True(Posted(message));
        }

        // 2. Instrument queries: a transfer counts as active while the data client reports
        // throughput in the direction it last started, for three one-second samples in a row (or
        // as many as the time-out allows); none fails.
        [Theory]
        [InlineData(5000.0, 5, true)]
        [InlineData(0.0, 1, false)]
        public void Transfer_ChecksTheDataClientThroughput(double throughput, int timeout, bool passes)
        {
            eAirAccessAPI e2010;
            DLSMain main = Utran(out e2010);
            CDataClient client = (CDataClient)main.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];
            client.Connect();
            client.TransferDirection = (int)CDataClient.LastTransferDirection.DOWNLOAD;
            var frontPanel = (DataClientFrontPan.DataClient)typeof(CDataClient).GetField("m_DataClient", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(client);
            frontPanel.Results["FwdThroughput"] = throughput;
            Assert.Equal(passes ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED, RunQuery("CTransferQuery", "<SyncTimeOut>" + timeout + "</SyncTimeOut>", main));
            Assert.True(Posted("Instantaneous Download Throughput = " + throughput.ToString("F2") + " Kbps"));
            Assert.True(Posted(passes ? "Transfer Active Query: Pass" : "Transfer Active Query: Fail, TransferActive=False, TransferActiveNum=0"));
        }

        // 2. Instrument queries: the cell reselection the emulator reported (LTE cell 1 to LTE
        // cell 2) against the cells expected; another destination cell fails, naming it.
        [Theory]
        [InlineData("2", true)]
        [InlineData("3", false)]
        public void CellReselection_ChecksTheReportedCells(string destination, bool passes)
        {
            eAirAccessAPI e2010;
            DLSMain main = E2010(out e2010);
            e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_CellReselectionResult, "2026-12-14 10:00:00", "Reselection from LTE cell 1 to LTE cell 2", true);
            Assert.Equal(passes ? DLSResultEnum.dlsSUCCESS : DLSResultEnum.dlsFAILED, Run(Step("Query", "QuerySteps.", "QueryCellReselection",
                "<SourceCellID>1</SourceCellID><DestCellID>" + destination + "</DestCellID><IsExpected>true</IsExpected>"), main));
            Assert.True(Posted(passes ? "Reselection From LTE Cell 1 To LTE Cell 2" : "DestCellID Does Not Match! 3 != 2"));
        }

        // Where no reselection is expected, one in the emulator's results fails the query.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CellReselection_NoneExpected(bool reselected)
        {
            eAirAccessAPI e2010;
            DLSMain main = E2010(out e2010);
            if (reselected)
                e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_CellReselectionResult, "2026-12-14 10:00:00", "Reselection from LTE cell 1 to LTE cell 2", true);
            Assert.Equal(reselected ? DLSResultEnum.dlsFAILED : DLSResultEnum.dlsSUCCESS, Run(Step("Query", "QuerySteps.", "QueryCellReselection",
                "<IsExpected>false</IsExpected>"), main));
            Assert.True(Posted(reselected ? "Unexpected Reselection Happened. From LTE Cell 1 To LTE Cell 2" : "No Reselection Until Now "));
        }

        // The emulator's results for one PDN connection (EPS PDN connect, then UE attached to
        // the PDN) with the address given.
        static void PdnConnected(eAirAccessAPI e2010, string address)
        {
            e2010.ResultsQ.Clear();
            e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_EPSPDNConnect, "2026-12-14 10:00:00", "PDN connect", true,
                "5", "IPv4", address, "", 1, "ims", "ims", "", "IPv4");
            e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_UEAttachedToPDN, "2026-12-14 10:00:01", "attached", true, "IPv4", address, "");
        }

        // IP continuity on LTE alone: a test case stores the PDN addresses of its phase
        // (PDNPhaselist.xml in the result folder); a later one that finds a new address for the
        // APN fails.
        [Fact]
        public void IPContinuity_ANewAddressForTheApnFails()
        {
            eAirAccessAPI e2010;
            DLSMain main = E2010(out e2010);
            main.SS.CoreNetwork.PDNCount = 1;
            PdnConnected(e2010, "10.1.1.1");
            Assert.Equal(DLSResultEnum.dlsSUCCESS, Run(Step("Query", "QuerySteps.", "QueryIPContinuity", "<IPOperation>StoreIP</IPOperation>"), main));
            Assert.True(File.Exists(Path.Combine(folder, "PDNPhaselist.xml")));
            PdnConnected(e2010, "10.1.1.2");
            Assert.Equal(DLSResultEnum.dlsFAILED, Run(Step("Query", "QuerySteps.", "QueryIPContinuity", "<IPOperation>VerifyIP</IPOperation>"), main));
            Assert.True(Posted("IP Address Assigned By PDN in LTE Different With Previous Phase"));
        }

        // 2. Instrument queries: IP continuity across a move from LTE to eHRPD: the LTE phase
        // stores the address its PDN connection gave the APN; on eHRPD the address comes from the
        // VSNCP negotiation and the CDMA attach-to-PDN result, and is checked against it.
        [Fact]
        public void IPContinuity_ChecksTheStoredLteAddressOnEhrpd()
        {
            eAirAccessAPI e2010;
            DLSMain main = E2010(out e2010);
            main.SS.CoreNetwork.PDNCount = 1;
            PdnConnected(e2010, "10.1.1.1");
            string[] vsncp = new string[21];
            vsncp[1] = "ims";
            vsncp[7] = "10.1.1.1";
            e2010.ResultsQ.VSNCPNegotiationDetails = new object[] { (Miroria.AirAccessLib30.AAPDNTypeEnum)0, 0L, (Miroria.AirAccessLib30.AAAttachTypeEnum)0, vsncp };
            e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_VSNCPNegotiation, "2026-12-14 10:01:00", "VSNCP", true);
            e2010.ResultsQ.Add(eAirAccessInterfaces.eAAResultEnum.eAAResult_CDMAUEAttachedToPDN, "2026-12-14 10:01:01", "attached", true,
                1, new[] { (Miroria.AirAccessLib30.AAPDNTypeEnum)0 }, new[] { 0 }, new[] { "10.1.1.1" });
            Assert.Equal(DLSResultEnum.dlsSUCCESS, Run(Step("Query", "QuerySteps.", "QueryIPContinuity", "<IPOperation>StoreIP</IPOperation>") +
                Step("Query", "QuerySteps.", "QueryIPContinuity", "<RANType>eHRPD</RANType><IPOperation>VerifyIP</IPOperation>"), main));
            Assert.True(Posted("IP Address Assigned By PDN in eHRPD Same With Previous Phase"));
        }

        // 2. Instrument actions: the power ramp steps the LTE cell's RSTP from the starting power
        // by the step size on the emulator, held at the cell's lower bound (-142 dBm).
        [Theory]
        [InlineData(-60, -66)]
        [InlineData(-138, -142)]
        public void PowerRamp_StepsTheLteCellPower(double start, double end)
        {
            eAirAccessAPI e2010;
            DLSMain main = E2010(out e2010);
            Assert.Equal(DLSResultEnum.dlsSUCCESS, Run(Step("Action", "", "CPowerRampAction", "<Starting_Power>" + start +
                "</Starting_Power><Step_Size>-2</Step_Size><Step_Delay>0.01</Step_Delay><Total_Steps>3</Total_Steps><RAN_Name>eCell 1</RAN_Name>"), main));
            Assert.Equal(end, e2010.LTE.eNodeB[0].RSTP);
            Assert.True(Posted("Complete Power Ramp of LTE Cell 1 from " + start.ToString("F2") + " to " + (start - 6).ToString("F2") + " dBm"));
        }

        // A UMTS cell named by its NodeB ("NodeB2 Cell1") is ramped as the cell it numbers
        // (Cell 3, two cells a NodeB), on the emulator's UTRAN.
        [Fact]
        public void PowerRamp_RampsTheUmtsCellTheNodeBNameNumbers()
        {
            eAirAccessAPI e2010;
            DLSMain main = E2010(out e2010);
            Assert.Equal(DLSResultEnum.dlsSUCCESS, Run(Step("Action", "", "CPowerRampAction",
                "<Starting_Power>-60</Starting_Power><Step_Size>-2</Step_Size><Step_Delay>0.01</Step_Delay><Total_Steps>2</Total_Steps><RAN_Name>NodeB2 Cell1</RAN_Name>"), main));
            Assert.Equal(-64, e2010.UTRAN.RNC[1].NodeB[2].Cell[1].PowerLevel);
            Assert.True(Posted("Complete Power Ramp of UMTS Cell 3 from -60.00 to -64.00 dBm"));
        }

        // Under Fail handling, a cell power write that fails (the UTRAN-only platform has no LTE
        // cell) ends the ramp at that write and fails the step.
        [Fact]
        public void PowerRamp_AFailedWriteEndsTheRampAndFailsTheStep()
        {
            eAirAccessAPI e2010;
            DLSMain main = Utran(out e2010);
            Assert.Equal(DLSResultEnum.dlsFAILED, Run(Step("Action", "", "CPowerRampAction",
                "<Starting_Power>-60</Starting_Power><Step_Size>-2</Step_Size><Step_Delay>0.01</Step_Delay><Total_Steps>2</Total_Steps><RAN_Name>eCell 1</RAN_Name>"), main));
            Assert.True(Posted("Invalid Power Level: -60"));
            Assert.False(Posted("Set LTE Cell 1 Power to -62.00 dBm"));
        }
    }
}
