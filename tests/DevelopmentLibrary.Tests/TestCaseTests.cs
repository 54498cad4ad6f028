using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Platforms;
using DLTestCase;
using Miroria.TestManager;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    // The test case as the test manager drives it: given a context (the platform instrument and
    // the .par file), it loads; Validate and Main end in the licence check's refusal, and behind
    // that check the tests run the engine (Engine.Execute).
    public partial class TestCaseTests : IDisposable
    {
        /// <summary>
        /// The data-contract serialization namespace, needed by the z:Type, z:Assembly and z:XPath
        /// attributes in step XML.
        /// </summary>
        const string Z = "xmlns:z=\"http://schemas.microsoft.com/2003/10/Serialization/\"";

        /// <summary>The test manager's side of a test case: what it is posted (the test classes that run test cases share it).</summary>
        internal class Context : ITestCaseContext
        {
            public List<string> Messages = new List<string>();
            public List<string> Summaries = new List<string>();
            public List<int> FinalStatus = new List<int>();
            public Action<string> OnMessage = m => { };
            public IInstrument[] Instruments { get; set; }
            public FileInfo ParameterFile { get; set; }
            /// <summary>
            /// Run, watchdog and sampling threads post while the test reads, hence the lock.
            /// OnMessage lets a test react to each message as it arrives.
            /// </summary>
            public void PostMessage(TestManagerEventType type, string message) { lock (Messages) Messages.Add(type + ": " + message); OnMessage(type + ": " + message); }
            public void PostSummaryResultMessage(string name, string description, string value) { lock (Summaries) Summaries.Add(name + "|" + description + "|" + value); }
            public void PostFinalStatus(int status) { FinalStatus.Add(status); }

            /// <summary>Gives a new test case this context, whose parameter file is the .par written in folder and
            /// whose instrument is the DLSUtilities of main (by default on the test platform).</summary>
            internal BaseDLTestCase Load(string folder, string par, DLSMain main = null)
            {
                Directory.CreateDirectory(folder);
                // The .par always goes under the template's name, and ParameterFile then points at
                // it.
                File.WriteAllText(Path.Combine(folder, "CS8 Developer Template.par"), par);
                ParameterFile = new FileInfo(Path.Combine(folder, "CS8 Developer Template.par"));
                if (main == null)
                {
                    main = new DLSMain();
                    // Only a DLSMain made here gets the test platform; a main passed in keeps its
                    // own.
                    main.SelectedPlatform = new CTestPlatform(main);
                }
                Instruments = new IInstrument[] { new DLSUtilities(main) };
                // Context is given last, after ParameterFile and Instruments are in place. This is
                // the way the test manager hands a test case its context.
                BaseDLTestCase tc = new BaseDLTestCase();
                tc.Context = this;
                return tc;
            }
        }

        /// <summary>
        /// xUnit makes a new class instance for each test, so every test gets its own random folder
        /// and .par.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "DL2 " + Path.GetRandomFileName());
        readonly Context ctx = new Context();

        // What earlier tests left is finalized before this test shows an editor: the editor's trace
        // listener writes a finalizer's trace line into its text box from the finalizer thread
        // while the box has no handle (WinForms and libgdiplus are not thread-safe).
        public TestCaseTests() { GC.Collect(); GC.WaitForPendingFinalizers(); }

        public void Dispose()
        {
            // A file still held open leaves the folder behind rather than failing a test that
            // already passed.
            try { Directory.Delete(folder, true); } catch (IOException) { }
            // The editor's trace listener stays in Trace.Listeners after its form is gone.
            while (System.Diagnostics.Trace.Listeners["DL2"] != null) System.Diagnostics.Trace.Listeners.Remove("DL2");
        }

        /// <summary>
        /// cls is both the Subtype and the DLTestCase class named in z:Type, so it must name a
        /// class in that assembly. Delay is always 0.
        /// </summary>
        static string Step(string type, string cls, string content = "", string errorHandling = "Fail", string prms = "", int retries = 0, string runMode = "Normal")
        {
            return "<Step><Description>" + cls + "</Description><Type>" + type + "</Type><Subtype>" + cls + "</Subtype><RunMode>" + runMode + "</RunMode>" +
                "<ErrorHandling>" + errorHandling + "</ErrorHandling><NumberOfRetries>" + retries + "</NumberOfRetries><Delay>0</Delay><ErrorDescription />" +
                "<Params>" + prms + "</Params><Content><" + cls + " z:Type=\"DLTestCase." + cls + "\" z:Assembly=\"DLTestCase\" " + Z + ">" + content + "</" + cls + "></Content></Step>";
        }

        static string Flow(string cls, string content = "", string errorHandling = "Fail", string prms = "", int retries = 0)
        {
            return Step("FlowControl", cls, content, errorHandling, prms, retries);
        }

        static string Trace(string text, string prms = "")
        {
            return Flow("TRACE", "<MessageText>" + text + "</MessageText>", "Fail", prms);
        }

        static string Fails(string errorHandling = "Fail", int retries = 0)
        {
            // A Return with ReturnValue false makes the step fail, which drives the error-handling
            // tests.
            return Flow("Return", "<ReturnValue>false</ReturnValue>", errorHandling, "", retries);
        }

        static string Param(string name, string value, string type = null)
        {
            // Type is left out when null. The tests pass "In" or "Out" for the variable's
            // direction.
            return "<Param><Name>" + name + "</Name><Value>" + value + "</Value>" + (type == null ? "" : "<Type>" + type + "</Type>") + "</Param>";
        }

        /// <summary>
        /// Builds a whole .par on the B-Series platform, with the given steps in Test Conditions,
        /// other phases empty, and one iteration. _x0020_ is the XML name encoding of a space.
        /// </summary>
        internal static string Par(string test, string functions = "", string generalParams = "", string testParams = "")
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><TestCase><General><PlatformType>B-Series</PlatformType><Params>" + generalParams + "</Params></General>" +
                "<Setup><NetworkConfiguration>Default</NetworkConfiguration></Setup>" +
                "<Initial_x0020_Conditions><Steps /></Initial_x0020_Conditions>" +
                "<Test_x0020_Conditions><Params>" + testParams + "</Params><Steps>" + test + "</Steps></Test_x0020_Conditions>" +
                "<Cleanup_x0020_Conditions><Steps /></Cleanup_x0020_Conditions>" +
                "<Test_x0020_Functions><Functions>" + functions + "</Functions></Test_x0020_Functions>" +
                "<Test_x0020_Criteria><ErrorHandling>Default</ErrorHandling><ExecutionLimit>Iterations</ExecutionLimit><Iterations>1</Iterations>" +
                "<MaxFailurePercentage>10</MaxFailurePercentage><EarlyTerminationEnabled>true</EarlyTerminationEnabled></Test_x0020_Criteria></TestCase>";
        }

        // Gives a new test case its context as the test manager does; the .par is read from the
        // parameter file's folder.
        BaseDLTestCase Load(string par)
        {
            return ctx.Load(folder, par);
        }

        List<string> Info()
        {
            // Keeps only the INFORMATION lines that traces post, dropping the engine's own lines:
            // those with " - ", phase names with "Conditions", and "Call Processing".
            // Substring(13) cuts the 13 characters of "INFORMATION: ".
            return ctx.Messages.Where(m => m.StartsWith("INFORMATION: ") && !m.Contains(" - ") && !m.Contains("Conditions") && !m.Contains("Call Processing")).Select(m => m.Substring(13)).ToList();
        }

        [Fact]
        public void ValidateAndMain_AreRefusedByTheLicenceCheck()
        {
            BaseDLTestCase tc = Load(File.ReadAllText("CS8 Developer Template.par"));
            Exception e = Assert.Throws<Exception>(() => tc.Validate());
            Assert.Equal("License does not support feature ID - 59 (Feature ID not found). Required feature IDs are: 59.", e.Message);
            Assert.Equal(e.Message, Assert.Throws<Exception>(() => tc.Main()).Message);
            Assert.Empty(ctx.FinalStatus);
        }

        [Fact]
        public void Template_LoadsAndRunsItsStepsWithTheGeneralParams()
        {
            BaseDLTestCase tc = Load(File.ReadAllText("CS8 Developer Template.par"));
            Assert.Equal(DLSResultEnum.dlsSUCCESS, tc.Engine.Execute());
            Assert.Equal(new[] { "CS8 Developer Template" }, Info());
            Assert.Contains("Step Status|DLTestCase.TRACE|Pass", ctx.Summaries);
            Assert.Equal("B-Series", tc.DLSRef.PlatformTypeInTC);
        }

        [Fact]
        public void Validation_FindsAnIfWithoutEnd()
        {
            BaseDLTestCase tc = Load(Par(Flow("IfThen", "<Condition>true</Condition>") + Trace("\"x\"")));
            // Steps[1] is the Test Conditions phase, after Initial Conditions at index 0. Its
            // validity is checked when Valid is read.
            Exception e = Assert.Throws<Exception>(() => ((CCompositeStep)tc.Steps[1]).Valid);
            Assert.Equal("IfThen (Else) End step mismatch.", e.Message);
        }

        [Fact]
        public void FlowControl_IfElseForBreakCallFunctionReturn()
        {
            string function = "<Function><Name>F</Name><Steps>" + Trace("\"in F\"") + Flow("Return") + Trace("\"never\"") + "</Steps></Function>";
            BaseDLTestCase tc = Load(Par(
                Flow("IfThen", "<Condition>1 &gt; 2</Condition>") + Trace("\"then\"") + Flow("Else") + Trace("\"else\"") + Flow("End") +
                Flow("For", "<Iterations>5</Iterations>") + Trace("\"loop\"") + Flow("Break") + Flow("End") +
                Flow("CallFunction", "<FunctionName>F</FunctionName>") + Trace("\"end\""), function));
            Assert.Equal(DLSResultEnum.dlsSUCCESS, tc.Engine.Execute());
            // Steps are numbered from 1: IfThen 1, trace 2, Else 3, trace 4, End 5, For 6. Break
            // ends the For after its first pass, and Return leaves F before "never".
            Assert.Equal(new[] { "else", "For (Step 6) iteration index 0", "loop", "in F", "end" }, Info());
        }

        [Fact]
        public void FlowControl_AnEarlierBreakAlsoLeavesTheFor()
        {
            BaseDLTestCase tc = Load(Par(
                Flow("For", "<Iterations>3</Iterations>") + Flow("Break") + Trace("\"never\"") + Flow("Break") + Flow("End") + Trace("\"after\"")));
            Assert.Equal(DLSResultEnum.dlsSUCCESS, tc.Engine.Execute());
            // The For is step 1. The first Break ends it in pass 0, so the trace and the second
            // Break never run.
            Assert.Equal(new[] { "For (Step 1) iteration index 0", "after" }, Info());
        }

        [Theory]
        [InlineData("Fail", false, DLSResultEnum.dlsFAILED)]
        [InlineData("Continue", true, DLSResultEnum.dlsSUCCESS)]
        [InlineData("ContinueButFail", true, DLSResultEnum.dlsFAILED)]
        public void ErrorHandling_DecidesWhetherTheSequenceGoesOnAndTheResult(string errorHandling, bool goesOn, DLSResultEnum result)
        {
            BaseDLTestCase tc = Load(Par(Fails(errorHandling) + Trace("\"after\"")));
            Assert.Equal(result, tc.Engine.Execute());
            Assert.Equal(goesOn, Info().Contains("after"));
        }

        [Fact]
        public void ErrorHandling_RetryRunsTheStepAgainThenFails()
        {
            BaseDLTestCase tc = Load(Par(Fails("Retry", 2) + Trace("\"after\"")));
            Assert.Equal(DLSResultEnum.dlsFAILED, tc.Engine.Execute());
            // Retry with 2 retries runs the Return 1 + 2 = 3 times, each posting a Current Step
            // summary, and then fails.
            Assert.Equal(3, ctx.Summaries.Count(s => s == "Current Step|DLTestCase.Return|Test 1"));
            Assert.DoesNotContain("after", Info());
        }

        [Fact]
        public void TryCatch_RetriesTheBodyThenRunsTheCatch()
        {
            BaseDLTestCase tc = Load(Par(Flow("Try", "", "Fail", "", 2) + Fails() + Trace("\"not reached\"") + Flow("Catch") + Trace("\"caught\"") + Flow("End") + Trace("\"after\"")));
            Assert.Equal(DLSResultEnum.dlsSUCCESS, tc.Engine.Execute());
            // With the Try's NumberOfRetries of 2, the failing body runs twice in all before the
            // Catch. The run still succeeds because the failure is caught.
            Assert.Equal(2, ctx.Summaries.Count(s => s == "Current Step|DLTestCase.Return|Test 2"));
            Assert.Equal(new[] { "caught", "after" }, Info());
        }

        [Fact]
        public void Variables_PassInAndOutOfSteps()
        {
            BaseDLTestCase tc = Load(Par(
                Flow("For", "<Iterations>3</Iterations>", "Fail", Param("Iteration", "N", "Out")) + Flow("End") +
                Trace("\"\"", Param("MessageText", "N * 10 + X", "In")), "", Param("X", "5"), Param("N", "0")));
            Assert.Equal(DLSResultEnum.dlsSUCCESS, tc.Engine.Execute());
            // The For's Iteration goes out to N. 3 * 10 + 5 = 35 shows N holds 3 after three
            // passes.
            Assert.Equal("35", Info().Last());
        }

        [Fact]
        public void PauseHoldsTheRunUntilResume()
        {
            BaseDLTestCase tc = Load(Par(Trace("\"ran\"")));
            // The pause is set before the run starts. The Resume in finally keeps a failed
            // assertion from leaving the run thread held.
            tc.Pause();
            try
            {
                Thread run = new Thread(() => tc.Engine.Execute());
                run.Start();
                // No trace after 1.5 s shows the pause holds the run before its first step.
                Thread.Sleep(1500);
                Assert.Empty(Info());
                tc.Resume();
                Assert.True(run.Join(30000));
                Assert.Equal(new[] { "ran" }, Info());
            }
            finally { tc.Resume(); }
        }

        [Fact]
        public void SingleStepFile_LoadsIntoTheFirstPhase_AndValidationRefuses()
        {
            // A file with only an Initial Conditions phase and no General part still runs.
            // Validation refuses it.
            BaseDLTestCase tc = Load("<TestCase><Initial_x0020_Conditions><Steps>" + Trace("\"single\"") + "</Steps></Initial_x0020_Conditions></TestCase>");
            Assert.Equal(DLSResultEnum.dlsSUCCESS, tc.Engine.Execute());
            Assert.Equal(new[] { "single" }, Info());
            Assert.Equal("Security Validation Failed.", Assert.Throws<Exception>(() => tc.Validate()).Message);
        }

        [Fact]
        public void LoggingQuery_ChartsAStepPropertyUnderTheResultFolder()
        {
            string series = "<StepPropertyNames><DataSeries><Name>DL2.Test_Criteria.Iterations</Name><Label>Iterations</Label></DataSeries></StepPropertyNames>";
            BaseDLTestCase tc = Load(Par(Step("Logging", "LoggingQuery", "<SamplingPeriod>1</SamplingPeriod>" + series)));
            LoggingQuery lq = (LoggingQuery)((CCompositeStep)tc.Steps[1]).Steps[0];
            try
            {
                Assert.Equal(DLSResultEnum.dlsSUCCESS, tc.Engine.Execute());
                // The run's end stops the sampling thread.
                Assert.True(SpinWait.SpinUntil(() => LoggingQuery.m_LoggingThread == null, 5000));
            }
            finally { lq.Tag = "Abort"; while (LoggingQuery.m_LoggingThread != null) Thread.Sleep(50); }
            string chart = File.ReadAllText(Path.Combine(folder, "CoolGraphData.xml"));
            Assert.Contains("<Series_Label>Iterations</Series_Label>", chart);
            // The Par criteria set Iterations to 1, so that is the sampled value.
            Assert.Contains("<Y_Axis_Value>1</Y_Axis_Value>", chart);
        }

        [Fact]
        public void Editor_ListsTheStepsAndSavesTheSelectedOne()
        {
            BaseDLTestCase editor = new BaseDLTestCase(new DLSMain(), "");
            editor.StepType = StepType.FlowControl;
            using (Form form = new Form())
            {
                form.Controls.Add(editor);
                form.Show();
                TreeNode flow = editor.treeView1.Nodes.Cast<TreeNode>().Single();
                Assert.Equal("FlowControl", flow.Text);
                TreeNode trace = TreeNodes(flow).First(n => n.Tag is TRACE);
                editor.treeView1.SelectedNode = trace;
                // The grid shows the step object itself, so edits made to the object are what Save
                // writes.
                Assert.Same(trace.Tag, editor.propertyGrid1.SelectedObject);
                ((TRACE)trace.Tag).MessageText = "saved text";
                editor.Save();
                Assert.Contains("<MessageText>saved text</MessageText>", editor.XmlContent);
            }
        }

        [Fact]
        public void Editor_CodeTabCompilesAndRunsTheSnippet()
        {
            BaseDLTestCase editor = new BaseDLTestCase(new DLSMain(), "");
            editor.StepType = StepType.Composite;
            using (Form form = new Form())
            {
                form.Controls.Add(editor);
                form.Show();
                ((TabControl)editor.Controls.Find("tabControl1", true)[0]).SelectedIndex = 1;
                ((Button)editor.Controls.Find("btnExecute2", true)[0]).PerformClick();
                Assert.Contains("ExternalStep executed", editor.Controls.Find("textBox1", true)[0].Text);
            }
        }

        /// <summary>
        /// Pre-order walk over a node and all its descendants.
        /// </summary>
        static IEnumerable<TreeNode> TreeNodes(TreeNode node)
        {
            yield return node;
            foreach (TreeNode child in node.Nodes)
                foreach (TreeNode n in TreeNodes(child))
                    yield return n;
        }
    }
}
