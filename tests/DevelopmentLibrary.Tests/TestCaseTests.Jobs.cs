using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DevelopmentLibraryServices;
using DLTestCase;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    // The jobs TestCaseTests.cs does not run: run modes, the per-step watchdog, abort,
    // the flow-control steps left (Continue, Wait, WaitForStepComplete, AbortStep), chart
    // annotations, and the editor: the DevelopmentLibraryServices steps and those of the step
    // assemblies in its folder, a configuration step saved, Execute, expand, search, help, undo.
    public partial class TestCaseTests
    {
        [Fact]
        public void RunMode_SkipLeavesTheStepOut()
        {
            BaseDLTestCase tc = Load(Par(Step("FlowControl", "TRACE", "<MessageText>\"skipped\"</MessageText>", runMode: "Skip") + Trace("\"ran\"")));
            Assert.Equal(DLSResultEnum.dlsSUCCESS, tc.Engine.Execute());
            Assert.Equal(new[] { "ran" }, Info());
        }

        [Fact]
        public void FlowControl_ContinueWaitAbortStepAndWaitForStepComplete()
        {
            string function = "<Function><Name>F</Name><Steps>" + Trace("\"in F\"") + "</Steps></Function>";
            BaseDLTestCase tc = Load(Par(
                Flow("CallFunction", "<FunctionName>F</FunctionName>") + Flow("WaitForStepComplete", "<ListOfSteps>1</ListOfSteps><SyncTimeOut>10</SyncTimeOut>") +
                Flow("For", "<Iterations>2</Iterations>") + Flow("Continue") + Trace("\"never\"") + Flow("End") +
                Flow("Wait", "<SyncTimeOut>1</SyncTimeOut>") + Flow("AbortStep", "<StepIndex>1</StepIndex>") + Trace("\"end\""), function));
            Stopwatch sw = Stopwatch.StartNew();
            Assert.Equal(DLSResultEnum.dlsSUCCESS, tc.Engine.Execute());
            // The one-second lower bound comes from the Wait step with SyncTimeOut 1.
            Assert.True(sw.Elapsed.TotalSeconds >= 1);
            // Continue skips the "never" trace in both passes, so only the For's own iteration
            // lines appear.
            Assert.Equal(new[] { "in F", "For (Step 3) iteration index 0", "For (Step 3) iteration index 1", "end" }, Info());
        }

        [Fact]
        public void Watchdog_StopsAStepPastItsSyncTimeOut()
        {
            // The message text is an expression that blocks for 20 s, far past the 1 s
            // SyncTimeOut. Only the watchdog can end this step early.
            BaseDLTestCase tc = Load(Par(Flow("TRACE", "<MessageText>new System.Threading.ManualResetEvent(false).WaitOne(20000)</MessageText><SyncTimeOut>1</SyncTimeOut>") + Trace("\"after\"")));
            DLSResultEnum result = DLSResultEnum.dlsSUCCESS;
            Stopwatch sw = Stopwatch.StartNew();
            Thread run = new Thread(() => result = tc.Engine.Execute());
            run.Start();
            // The 15 s bound is under the 20 s block, so a join in time shows the watchdog cut the
            // step short. It also keeps a stuck run from hanging the test.
            Assert.True(run.Join(15000));
            Assert.Equal(DLSResultEnum.dlsFAILED, result);
            // For a 1 s SyncTimeOut the run takes at least 3 s to fail, not 1.
            Assert.True(sw.Elapsed.TotalSeconds >= 3);
            // The step's error goes out as ERRORBOXSHOW, which PostMessage does not pass on.
            Assert.Contains(ctx.Messages, m => m.EndsWith(": Exception 1 watchdog.bIsThrown:True"));
            Assert.DoesNotContain("after", Info());
        }

        [Fact]
        public void Abort_StopsTheRunAtTheRunningStep()
        {
            BaseDLTestCase tc = Load(Par(Flow("Wait", "<SyncTimeOut>30</SyncTimeOut>") + Trace("\"after\"")));
            Thread run = new Thread(() => tc.Engine.Execute());
            Thread abort = new Thread(() => tc.Abort());
            try
            {
                run.Start();
                // The sleep lets the run reach the 30 s Wait before the abort is asked for.
                Thread.Sleep(1000);
                abort.Start();
                Assert.True(run.Join(10000));
                Assert.DoesNotContain("after", Info());
            }
            finally
            {
                // What Main does: its end tells Abort the run is over and clears the request,
                // the next run's start clears the aborted flag.
                BaseTestCase.m_bIsAborted = true;
                abort.Join(5000);
                // These flags are static and shared by every test case in the process. Left set,
                // they would stop or hold the next run.
                BaseTestCase.m_bToAbort = false;
                BaseTestCase.m_bIsAborted = false;
            }
        }

        [Fact]
        public void Editor_OfALoadedTestCase_ListsTheStepAssembliesOfItsFolderAndExecutesTheSelectedStep()
        {
            BaseDLTestCase tc = Load(Par(Trace("\"x\"")));
            using (Form form = new Form())
            {
                form.Controls.Add(tc);
                form.Show();
                TreeNode action = tc.treeView1.Nodes.Cast<TreeNode>().Single(n => n.Text == "Action");
                TreeNode library = action.Nodes.Cast<TreeNode>().Single(n => n.Text == "AccessPointController");
                // The step is matched by its type's full name, because the node text of a
                // step-assembly class is not fixed here.
                TreeNode wait = library.Nodes.Cast<TreeNode>().Single(n => n.Tag.GetType().FullName == "AccessPointController.Wait");
                tc.treeView1.SelectedNode = wait;
                Stopwatch sw = Stopwatch.StartNew();
                tc.btnExecute1.PerformClick();
                // PerformClick returns only after the Wait step has run, which takes at least one
                // second. The button is enabled again afterwards.
                Assert.True(sw.Elapsed.TotalSeconds >= 1);
                Assert.True(tc.btnExecute1.Enabled);
            }
        }
        [Fact]
        public void Editor_ExpandSearchHelpTextAndUndo()
        {
            BaseDLTestCase editor = new BaseDLTestCase(new DLSMain(), "");
            editor.StepType = StepType.FlowControl;
            using (Form form = new Form())
            {
                form.Controls.Add(editor);
                form.Show();
                Menu(editor, "expandAllToolStripMenuItem").PerformClick();
                TreeNode flow = editor.treeView1.Nodes[0];
                Assert.True(flow.IsExpanded && flow.Nodes[0].IsExpanded);

                editor.treeView1.SelectedNode = flow;
                Menu(editor, "searchToolStripMenuItem").PerformClick();
                SearchForm search = Application.OpenForms.OfType<SearchForm>().Single();
                // The lowercase "trace" must still find the TRACE step.
                search.textBoxSearch.Text = "trace";
                ((Button)search.AcceptButton).PerformClick();
                search.Close();
                TRACE trace = Assert.IsType<TRACE>(editor.treeView1.SelectedNode.Tag);

                trace.MessageText = "before";
                // The refresh lets the grid take up "before". Undo, after the direct change to
                // "after", then has that value to go back to.
                editor.propertyGrid1.Refresh();
                GridItem root = editor.propertyGrid1.SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                GridItem text = Items(root).First(g => g.Label == "MessageText");
                editor.propertyGrid1.SelectedGridItem = text;
                Assert.Contains("Reference: ((TRACE)DL2.Step[#]).MessageText", text.PropertyDescriptor.Description);
                trace.MessageText = "after";
                Menu(editor, "undoToolStripMenuItem").PerformClick();
                Assert.Equal("before", trace.MessageText);
            }
        }

        [Fact]
        public void RunMode_BreakStopsAtTheStepRunsWhatTheUserPicksUntilTheWindowCloses()
        {
            // The Wait takes no time (SyncTimeOut 0), so the only holdup is the Break run mode.
            BaseDLTestCase tc = Load(Par(Step("FlowControl", "Wait", "<SyncTimeOut>0</SyncTimeOut>", runMode: "Break") + Trace("\"after\"")));
            using (Form form = new Form())
            {
                form.Controls.Add(tc);
                form.Show();
                TreeNode action = tc.treeView1.Nodes.Cast<TreeNode>().Single(n => n.Text == "Action");
                TreeNode wait = action.Nodes.Cast<TreeNode>().Single(n => n.Text == "AccessPointController").Nodes.Cast<TreeNode>().Single(n => n.Tag.GetType().FullName == "AccessPointController.Wait");
                DLSResultEnum result = DLSResultEnum.dlsFAILED;
                Thread run = new Thread(() => result = tc.Engine.Execute());
                run.Start();
                // The engine runs on another thread while the form lives on this one. Messages
                // must be pumped here for the break to be reached and shown.
                WaitForBreak();
                tc.treeView1.SelectedNode = wait;
                tc.btnExecute1.PerformClick();
                // The break stays on the step, to run it again, until its window closes.
                WaitForBreak();
                Assert.Contains("Current Step|AccessPointController.Wait|Test 1", ctx.Summaries);
                Assert.DoesNotContain("after", Info());
                // Closing the form ends the break, and the run goes on to the "after" trace.
                form.Close();
                Assert.True(run.Join(20000));
                Assert.Equal(DLSResultEnum.dlsSUCCESS, result);
                Assert.Equal(new[] { "after" }, Info());
            }
        }

        [Fact]
        public void LoggingQuery_AnnotatesTheChartWithTheMatchingDLSTraceMessage()
        {
            string series = "<StepPropertyNames><DataSeries><Name>DL2.Test_Criteria.Iterations</Name><Label>Iterations</Label></DataSeries></StepPropertyNames>" +
                "<MessageAnnotations><DataSeries><Name>PowerLevel</Name><Label>Events</Label></DataSeries></MessageAnnotations>";
            BaseDLTestCase tc = Load(Par(Step("Logging", "LoggingQuery", "<SamplingPeriod>1</SamplingPeriod>" + series) + Flow("Wait", "<SyncTimeOut>2</SyncTimeOut>")));
            LoggingQuery lq = (LoggingQuery)((CCompositeStep)tc.Steps[1]).Steps[0];
            Thread run = new Thread(() => tc.Engine.Execute());
            try
            {
                run.Start();
                // The sleep lets sampling start. The DEBUG line is then written while the run sits
                // in the 2 s Wait, so a sample can pick it up.
                Thread.Sleep(1000);
                DLSLogging.WriteLine(DLSLogging.DLSFilter.DEBUG, "PowerLevel -70");
                Assert.True(run.Join(20000));
            }
            // The sampling thread writes the chart once a second until it sees the abort.
            finally { lq.Tag = "Abort"; while (LoggingQuery.m_LoggingThread != null) Thread.Sleep(50); }
            string chart = File.ReadAllText(Path.Combine(folder, "CoolGraphData.xml"));
            Assert.Contains("PowerLevel -70</Annotation_Label>", chart);
        }

        [Fact]
        public void Editor_ListsTheDevelopmentLibraryServicesStepsAndSavesAConfigurationStep()
        {
            DLSMain dls = new DLSMain();
            BaseDLTestCase editor = new BaseDLTestCase(dls, "");
            editor.StepType = StepType.Configuration;
            using (Form form = new Form())
            {
                form.Controls.Add(editor);
                form.Show();
                TreeNode main = editor.treeView1.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Tag == dls);
                // Single also asserts that each of these nodes appears only once under its parent.
                TreeNode ueUtils = main.Nodes.Cast<TreeNode>().Single(n => n.Tag == dls.UEUtils);
                TreeNode umts = main.Nodes.Cast<TreeNode>().Single(n => n.Tag == dls.SS).Nodes.Cast<TreeNode>().Single(n => n.Tag == dls.SS.UMTS);
                Assert.Contains(umts.Nodes.Cast<TreeNode>(), n => n.Tag == dls.SS.UMTS.WCDMA);
                TreeNode dataClient = ueUtils.Nodes.Cast<TreeNode>().Single(n => n.Tag == dls.UEUtils.CustomizeDataClient);
                editor.treeView1.SelectedNode = dataClient;
                dls.UEUtils.CustomizeDataClient.ServerIPAddress = "127.0.0.2";
                editor.Save();
                Assert.StartsWith("<CustomizeDataClient z:XPath=\"DLSMain.UEUtils.CustomizeDataClient\"", editor.XmlContent);
                Assert.Contains("<ServerIPAddress>127.0.0.2</ServerIPAddress>", editor.XmlContent);
            }
        }

        static void WaitForBreak()
        {
            Stopwatch sw = Stopwatch.StartNew();
            // The 20 s cap turns a break that never comes into a failed assertion instead of a
            // hang.
            while (!BaseTestCase.m_bToBreak && sw.Elapsed.TotalSeconds < 20)
                Application.DoEvents();
            Assert.True(BaseTestCase.m_bToBreak);
        }

        static ToolStripMenuItem Menu(BaseTestCase editor, string name)
        {
            // The menu items are private fields of BaseTestCase, read by name through reflection.
            // A renamed field makes GetField return null, and GetValue then throws.
            return (ToolStripMenuItem)typeof(BaseTestCase).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(editor);
        }

        /// <summary>
        /// Pre-order walk over an item and all its descendants.
        /// </summary>
        static IEnumerable<GridItem> Items(GridItem item)
        {
            yield return item;
            foreach (GridItem child in item.GridItems)
                foreach (GridItem g in Items(child))
                    yield return g;
        }
    }
}
