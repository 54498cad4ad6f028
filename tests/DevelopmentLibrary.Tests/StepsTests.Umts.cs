using System;
using System.IO;
using System.Linq;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.SS.UMTS.NAS;
using DLTestCaseSteps.DTO;
using Miroria.Interop.UTSInterface;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    // The layer-3 message steps as a test case runs them: the UTS reports RRC and NAS messages
    // (as the test hands them to the stand-in) while the logging step has the message-queue
    // logger collect them into the result folder, for the layer-3 query and the timeline chart;
    // the layer-3 editors from the property grid.
    public partial class StepsTests
    {
        // Layer-3 logging on, a wait while the UTS reports, logging off; more steps after that. The
        // logger collects when it starts and every 5 s; logging off waits 5 s before it stops the
        // logger, so a 2 s wait lets the 5 s collection take the reports.
        string Layer3Logging(MonitoredMessages mm, string before = "", string after = "")
        {
            string content = System.Security.SecurityElement.Escape(DLTestCaseSteps.Util.XmlSerializerService.Service.Serialize(mm));
            DLSResultEnum result;
            using (new System.Threading.Timer(_ => ReportUts(), null, 500, 1000))
                result = Run(before +
                    Step("Logging", "LoggingSteps.", "Layer3MessageLogging", "<LoggingEnabled>true</LoggingEnabled><StepContent>" + content + "</StepContent>") +
                    "<Step><Description>Wait</Description><Type>FlowControl</Type><Subtype>Wait</Subtype><RunMode>Normal</RunMode><ErrorHandling>Fail</ErrorHandling>" +
                    "<NumberOfRetries>0</NumberOfRetries><Delay>0</Delay><ErrorDescription /><Params /><Content><Wait z:Type=\"DLTestCase.Wait\" z:Assembly=\"DLTestCase\" " + Z +
                    "><SyncTimeOut>2</SyncTimeOut></Wait></Content></Step>" +
                    Step("Logging", "LoggingSteps.", "Layer3MessageLogging", "<LoggingEnabled>false</LoggingEnabled><SyncTimeOut>12</SyncTimeOut>") + after);
            Assert.Equal(DLSResultEnum.dlsSUCCESS, result);
            return File.ReadAllText(Path.Combine(folder, "MessageQLoggerResult.xml"));
        }

        // An RRC connection request (UL-CCCH, type 1) and a GMM attach request from RNC 1; a GMM
        // attach request from RNC 3 (the GSM side) and a GERAN RR application information (56).
        static void ReportUts()
        {
            WCDMANEInst.Report(WCDMANEInst.UTRAN_RRC_PROTOCOL_INFO, DateTime.Now, new object[] { 1, 0, 1, 1, 1, 0, 0, 4, 100, 2, new byte[] { 1, 2 } });
            foreach (short rnc in new short[] { 1, 3 })
                WCDMANEInst.Report(WCDMANEInst.NAS_PROTOCOL_INFO, DateTime.Now, new object[] { (short)0, (short)1, (short)0, rnc, (short)1, (short)1, (short)0,
                    (short)NASQueue.ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_GMM, (short)4, (short)0, (short)2, new byte[] { 8, 1 } });
            WCDMANEInst.Report(WCDMANEInst.GERAN_RR_PROTOCOL_INFO, DateTime.Now, new object[] { 56, 0, 1, 1, 0, 0, 6, 200, 2, new byte[] { 6, 56 } });
        }

        // 4. Logging: the layer-3 messages the step monitors are logged from the UMTS RRC and NAS
        // queues, each under its technology; those it does not monitor are dropped.
        [Fact]
        public void Layer3MessageLogging_LogsTheUmtsQueues()
        {
            MonitoredMessages mm = new MonitoredMessages();
            mm.UMTSRRCMessage.Add(WCDMARRCMessageConvertor.WCDMARRCMessageType.UL_CCCH_RRCConnectionRequest);
            mm.UMTSNASMessage.Add(NASQueue.NASGMMMessages.NAS_GMM_ATTACH_REQ);
            var log = DLTestCaseSteps.Util.XmlSerializerService.Service.Deserialize<System.Collections.Generic.List<InternalMessage>>(Layer3Logging(mm));
            Assert.Equal("START_LOGGING_REFERENCE_PONIT", log[0].MessageType);
            Assert.Contains(log, m => m.MessageType == "UL_CCCH_RRCConnectionRequest" && m.Technology == "UMTS");
            Assert.Contains(log, m => m.MessageType == "NAS_GMM_ATTACH_REQ" && m.Technology == "UMTS");
            Assert.DoesNotContain(log, m => m.Technology == "GSM");
        }

        // 5. The timeline chart: configured before the logging, it charts each monitored message
        // the logger writes (the RRC connection request here, not the NAS attach) in ChartData.xml.
        [Fact]
        public void Layer3MessageTimelineChart_ChartsTheLoggedMessages()
        {
            MonitoredMessages charted = new MonitoredMessages();
            charted.UMTSRRCMessage.Add(WCDMARRCMessageConvertor.WCDMARRCMessageType.UL_CCCH_RRCConnectionRequest);
            MonitoredMessages mm = new MonitoredMessages();
            mm.UMTSRRCMessage.Add(WCDMARRCMessageConvertor.WCDMARRCMessageType.UL_CCCH_RRCConnectionRequest);
            mm.UMTSNASMessage.Add(NASQueue.NASGMMMessages.NAS_GMM_ATTACH_REQ);
            Layer3Logging(mm, Step("Configuration", "ConfigurationSteps.", "ConfigureLayer3MessageTimelineChart", "<StepContent>" +
                System.Security.SecurityElement.Escape(DLTestCaseSteps.Util.XmlSerializerService.Service.Serialize(charted)) + "</StepContent>"));
            ChartResult chart = DLTestCaseSteps.Util.XmlSerializerService.Service.DeserializeFromFile<ChartResult>(Path.Combine(folder, "ChartData.xml"));
            Assert.Equal("UMTS", chart.MessageList.Single().MessageName);
            Assert.Equal("UMTS_UL_CCCH_RRCConnectionRequest", chart.RetryCountList.Single().MessageName);
            Assert.True(chart.RetryCountList[0].Count > 0);
            Assert.Equal(chart.RetryCountList[0].Count, chart.RegistrationMessageList.Count);
        }

        // 4. Logging: the message-queue logger merges the GERAN RR queue and the NAS messages of
        // the GSM side (RNC 3) into one time-ordered log, which the layer-3 query counts.
        [Fact]
        public void MessageQLogger_MergesTheGsmQueuesForTheLayer3Query()
        {
            MonitoredMessages mm = new MonitoredMessages();
            mm.GSMOTAMessage.Add(GSMOTAMessageConvertor.GSMOTAMessageType.APPL_APPLICATION_INFORMATION);
            mm.GSMNASMessage.Add(NASQueue.NASGMMMessages.NAS_GMM_ATTACH_REQ);
            QueryConfiguration query = new QueryConfiguration();
            foreach (string message in new[] { "APPL_APPLICATION_INFORMATION", "NAS_GMM_ATTACH_REQ" })
                query.CounterList.Add(new CounterRow { TechType = DLTestCaseSteps.QuerySteps.TechType.GSM, Message = message, InstancesMin = 1, InstancesMax = 100 });
            query.CounterList.Add(new CounterRow { TechType = DLTestCaseSteps.QuerySteps.TechType.UMTS, Message = "NAS_GMM_ATTACH_REQ", InstancesMin = 0, InstancesMax = 0 });
            var log = DLTestCaseSteps.Util.XmlSerializerService.Service.Deserialize<System.Collections.Generic.List<InternalMessage>>(Layer3Logging(mm, after:
                Step("Query", "QuerySteps.", "QueryLayer3MessageLogging", "<StepContent>" +
                System.Security.SecurityElement.Escape(DLTestCaseSteps.Util.XmlSerializerService.Service.Serialize(query)) + "</StepContent>")));
            Assert.True(Posted("Query Pattern Verification Passed"));
            Assert.Equal(log.Select(m => m.Timestamp).OrderBy(t => t), log.Select(m => m.Timestamp));
            Assert.All(log.Skip(1), m => Assert.Equal("GSM", m.Technology));
        }

        // 6. Editors: the layer-3 logging step's editor, opened from the property grid, checks the
        // monitored messages of the step's content; OK gives those still checked back, each in its
        // technology's list.
        [Fact]
        public void LoggingEditorForm_EditsTheMonitoredMessages()
        {
            MonitoredMessages mm = new MonitoredMessages();
            mm.UMTSRRCMessage.Add(WCDMARRCMessageConvertor.WCDMARRCMessageType.UL_CCCH_RRCConnectionRequest);
            mm.UMTSNASMessage.Add(NASQueue.NASGMMMessages.NAS_GMM_ATTACH_REQ);
            mm.GSMNASMessage.Add(NASQueue.NASGMMMessages.NAS_GMM_ATTACH_REQ);
            mm.GSMOTAMessage.Add(GSMOTAMessageConvertor.GSMOTAMessageType.APPL_APPLICATION_INFORMATION);
            DLTestCaseSteps.LoggingSteps.Layer3MessageLogging step = new DLTestCaseSteps.LoggingSteps.Layer3MessageLogging();
            step.StepContent = DLTestCaseSteps.Util.XmlSerializerService.Service.Serialize(mm);
            Edit<DLTestCaseSteps.LoggingSteps.LoggingEditorForm>(step, step.LoggingEditor, f =>
            {
                var gsm = (System.Windows.Forms.CheckedListBox)f.Controls.Find("clbGSM", true)[0];
                gsm.SetItemChecked(gsm.Items.IndexOf("APPL_APPLICATION_INFORMATION"), false);
                ((System.Windows.Forms.Button)f.Controls.Find("btOK", true)[0]).PerformClick();
            });
            MonitoredMessages edited = DLTestCaseSteps.Util.XmlSerializerService.Service.Deserialize<MonitoredMessages>(step.StepContent);
            Assert.Equal(mm.UMTSRRCMessage, edited.UMTSRRCMessage);
            Assert.Equal(mm.UMTSNASMessage, edited.UMTSNASMessage);
            Assert.Equal(mm.GSMNASMessage, edited.GSMNASMessage);
            Assert.Empty(edited.GSMOTAMessage);
            Assert.Empty(edited.LTEMessages);
        }

        // 6. Editors: the layer-3 query's editor, opened from the property grid, adds a counter of
        // the chosen technology's message, and OK gives the step the query with it.
        [Fact]
        public void QueryEditorForm_AddsACounterToTheQuery()
        {
            DLTestCaseSteps.QuerySteps.QueryLayer3MessageLogging step = new DLTestCaseSteps.QuerySteps.QueryLayer3MessageLogging();
            Edit<DLTestCaseSteps.QuerySteps.QueryEditorForm>(step, step.QueryEditor, f =>
            {
                var tech = (System.Windows.Forms.ComboBox)f.Controls.Find("cbCounterTech", true)[0];
                tech.Text = "GSM";
                var message = (System.Windows.Forms.ComboBox)f.Controls.Find("cbCounterMessage", true)[0];
                message.Text = "APPL_APPLICATION_INFORMATION";
                ((System.Windows.Forms.NumericUpDown)f.Controls.Find("nudInstanceMax", true)[0]).Value = 3;
                System.Windows.Forms.Control add = f.Controls.Find("btCounterAdd", true)[0], page = add;
                while (!(page is System.Windows.Forms.TabPage))
                    page = page.Parent;
                ((System.Windows.Forms.TabControl)page.Parent).SelectedTab = (System.Windows.Forms.TabPage)page;
                ((System.Windows.Forms.Button)add).PerformClick();
                ((System.Windows.Forms.Button)f.Controls.Find("btOK", true)[0]).PerformClick();
            });
            CounterRow counter = DLTestCaseSteps.Util.XmlSerializerService.Service.Deserialize<QueryConfiguration>(step.StepContent).CounterList.Single();
            Assert.Equal(DLTestCaseSteps.QuerySteps.TechType.GSM, counter.TechType);
            Assert.Equal("APPL_APPLICATION_INFORMATION", counter.Message);
            Assert.Equal(3, counter.InstancesMax);
        }

        // 6. Editors: a sub-query edited from the layer-3 query's editor, by its button or by a
        // double-click on the row, and then cancelled leaves the row's sub-query as it was.
        [Fact]
        public void QueryEditorForm_ACancelledSubQueryLeavesTheRowAsItWas()
        {
            QueryConfiguration query = new QueryConfiguration();
            query.MessagePatternRowList.Add(new MessagePatternRow { ID = 1, TimingEnabled = true, SubQueryConfig = new QueryConfiguration() });
            query.MessagePatternRowList[0].SubQueryConfig.CounterList.Add(new CounterRow { ID = 1, TechType = DLTestCaseSteps.QuerySteps.TechType.GSM, Message = "NAS_GMM_ATTACH_REQ" });
            query.MessagePatternRowList.Add(new MessagePatternRow { ID = 2 });
            DLTestCaseSteps.QuerySteps.QueryLayer3MessageLogging step = new DLTestCaseSteps.QuerySteps.QueryLayer3MessageLogging();
            step.StepContent = DLTestCaseSteps.Util.XmlSerializerService.Service.Serialize(query);
            Edit<DLTestCaseSteps.QuerySteps.QueryEditorForm>(step, step.QueryEditor, f =>
            {
                var grid = (System.Windows.Forms.DataGridView)f.Controls.Find("dataGridViewMsgSeq", true)[0];
                foreach (int row in new[] { 0, 1 })
                {
                    grid.CurrentCell = grid.Rows[row].Cells[0];
                    System.Windows.Forms.Timer cancel = new System.Windows.Forms.Timer { Interval = 50 };
                    cancel.Tick += (o, e) =>
                    {
                        foreach (System.Windows.Forms.Form sub in System.Windows.Forms.Application.OpenForms)
                            if (sub != f && sub is DLTestCaseSteps.QuerySteps.QueryEditorForm)
                            {
                                cancel.Stop();
                                ((System.Windows.Forms.ComboBox)sub.Controls.Find("cbCounterTech", true)[0]).Text = "GSM";
                                ((System.Windows.Forms.ComboBox)sub.Controls.Find("cbCounterMessage", true)[0]).Text = "APPL_APPLICATION_INFORMATION";
                                System.Windows.Forms.Control add = sub.Controls.Find("btCounterAdd", true)[0], page = add;
                                while (!(page is System.Windows.Forms.TabPage))
                                    page = page.Parent;
                                ((System.Windows.Forms.TabControl)page.Parent).SelectedTab = (System.Windows.Forms.TabPage)page;
                                ((System.Windows.Forms.Button)add).PerformClick();
                                ((System.Windows.Forms.Button)sub.Controls.Find("btCancel", true)[0]).PerformClick();
                                return;
                            }
                    };
                    cancel.Start();
                    if (row == 0)
                        ((System.Windows.Forms.Button)f.Controls.Find("btEditSubQuery", true)[0]).PerformClick();
                    else
                        typeof(DLTestCaseSteps.QuerySteps.QueryEditorForm).GetMethod("dataGridViewMsgSeq_CellMouseDoubleClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                            .Invoke(f, new object[] { grid, null });
                }
                ((System.Windows.Forms.Button)f.Controls.Find("btOK", true)[0]).PerformClick();
            });
            QueryConfiguration edited = DLTestCaseSteps.Util.XmlSerializerService.Service.Deserialize<QueryConfiguration>(step.StepContent);
            Assert.Equal("NAS_GMM_ATTACH_REQ", edited.MessagePatternRowList[0].SubQueryConfig.CounterList.Single().Message);
            Assert.Null(edited.MessagePatternRowList[1].SubQueryConfig);
        }
    }
}
