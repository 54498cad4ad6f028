using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevelopmentLibraryServices;
using DLTestCase;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    // The logging steps as the test-case editor shows and saves them.
    public partial class StepsTests
    {
        // The editor for logging steps, showing the step of the class named; its grid's items.
        static void EditLogging(string cls, Action<BaseDLTestCase, DLTestCaseSteps.LoggingSteps.LoggingStepWithEditorBase, List<GridItem>> act)
        {
            BaseDLTestCase editor = new BaseDLTestCase(new DLSMain(), "");
            editor.StepType = StepType.Logging;
            using (Form form = new Form())
            try
            {
                form.Controls.Add(editor);
                form.Show();
                TreeNode steps = editor.treeView1.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Text == "DLTestCaseSteps");
                TreeNode node = steps.Nodes.Cast<TreeNode>().Single(n => n.Text == cls);
                editor.treeView1.SelectedNode = node;
                GridItem root = editor.propertyGrid1.SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                var items = new List<GridItem>();
                Action<GridItem> add = null;
                add = g => { items.Add(g); foreach (GridItem c in g.GridItems) add(c); };
                add(root);
                act(editor, (DLTestCaseSteps.LoggingSteps.LoggingStepWithEditorBase)node.Tag, items);
            }
            // The editor's trace listener stays in Trace.Listeners after its form is gone.
            finally { while (System.Diagnostics.Trace.Listeners["DL2"] != null) System.Diagnostics.Trace.Listeners.Remove("DL2"); }
        }

        // 3. Under Mono the grid of a logging step lists its options (they were filed under the
        // step's Options property of the same name, where they never showed), and OK saves them.
        [Fact]
        public void Editor_TheGridOfALoggingStepListsItsOptionsAndOKSavesThem()
        {
            EditLogging("LogEthernetPacket", (editor, step, items) =>
            {
                GridItem options = items.Single(g => g.GridItemType == GridItemType.Category && g.Label == "Options");
                Assert.Equal(new[] { "LoggingEnabled", "Timeout" }, options.GridItems.Cast<GridItem>().Select(g => g.Label).OrderBy(l => l));
                options.GridItems["LoggingEnabled"].PropertyDescriptor.SetValue(step, true);
                options.GridItems["Timeout"].PropertyDescriptor.SetValue(step, 10);
                editor.Save();
                Assert.Contains("<LoggingEnabled>True</LoggingEnabled>", editor.XmlContent);
                Assert.Contains("<Timeout>10</Timeout>", editor.XmlContent);
            });
        }

        // 2. Layer-3 logging started and stopped by the steps the editor saves: the stop step waits
        // 5 s, then for the logger's collection pass (every 5 s), which the SyncTimeOut set in the
        // grid allows (the engine ends a step at SyncTimeOut + 2 s).
        [Fact]
        public void Layer3MessageLogging_TheStepsTheEditorSavesStartAndStopTheLogging()
        {
            var saved = new List<string>();
            EditLogging("Layer3MessageLogging", (editor, step, items) =>
            {
                Edit<DLTestCaseSteps.LoggingSteps.LoggingEditorForm>(step, step.LoggingEditor, f =>
                    ((Button)f.Controls.Find("btOK", true)[0]).PerformClick());
                items.Single(g => g.Label == "LoggingEnabled").PropertyDescriptor.SetValue(step, true);
                editor.Save();
                saved.Add(editor.XmlContent);
                items.Single(g => g.Label == "LoggingEnabled").PropertyDescriptor.SetValue(step, false);
                items.Single(g => g.Label == "SyncTimeOut").PropertyDescriptor.SetValue(step, 12);
                editor.Save();
                saved.Add(editor.XmlContent);
            });
            string envelope = Step("Logging", "LoggingSteps.", "Layer3MessageLogging", "");
            envelope = envelope.Substring(0, envelope.IndexOf("<Content>") + "<Content>".Length);

            Assert.Equal(DLSResultEnum.dlsSUCCESS, Run(string.Concat(saved.Select(x => envelope + x + "</Content></Step>"))));

            Assert.True(Posted("Stopping Layer 3 Message Logging..."));
        }
    }
}
