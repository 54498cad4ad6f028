/*
 * Three tests drive the test-case editor. Each builds a BaseDLTestCase on a DLSMain, sets its
 * StepType and hosts it in a shown Form. Each then reads or selects nodes of treeView1 gathered
 * through TreeNodes, matching a node to a step by comparing its Tag with the step's reference. The
 * first test collects the nodes of four step types. The second saves an eNodeB RRC step and runs
 * the saved XML on an E2010 setup. The third saves code for several steps and counts the variables
 * it declares.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.SS.LTE.eNodeB;
using DLTestCase;
using eAirAccess.API;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    // The editor's tree holds the steps that DLSMain's nodes hold as public properties
    // (not only their [Element] members), and a step picked from it saves and runs.
    public partial class TestCaseTests
    {
        [Fact]
        public void EditorTree_ListsTheStepsTheNodesHoldOnceUnderEachParent()
        {
            DLSMain dls = new DLSMain();
            // One step from each subtree. Tags are compared by reference, so these must be the
            // very instances read from the same dls the editors are built on.
            object[] picked = { dls.SS.LTE.eNodeB[1].RRC.ConfigureIdentifiers, dls.SS.LTE.NAS.ConfigureAttachRequestResponse, dls.SS.CoreNetwork.PDN[0].ConfigureIMSAddresses,
                dls.SS.C2K.BSC[0].BTS[0].PHY.PowerLevel, dls.SS.UMTS.WCDMA.Cell[0].RRC.SIB3, dls.SS.Location.GNSS.ConfigureSetLocation, dls.UEUtils.StartPing };
            var listed = new List<TreeNode>();
            // A fresh editor for each step type, since the tree it shows depends on StepType. The
            // nodes under the root child tagged with dls are gathered across all four types.
            foreach (StepType type in new[] { StepType.Configuration, StepType.Action, StepType.Query, StepType.Logging })
            {
                BaseDLTestCase editor = new BaseDLTestCase(dls, "");
                editor.StepType = type;
                using (Form form = new Form())
                {
                    form.Controls.Add(editor);
                    form.Show();
                    listed.AddRange(TreeNodes(editor.treeView1.Nodes[0].Nodes.Cast<TreeNode>().Single(n => n.Tag == dls)));
                }
            }
            foreach (object step in picked)
                Assert.Contains(listed, n => n.Tag == step);
            // Properties that alias one step (RRC's ConfigureSIB1 and SIB1, ...) give one node.
            foreach (TreeNode node in listed)
                Assert.Equal(node.Nodes.Count, node.Nodes.Cast<TreeNode>().Select(n => n.Tag).Distinct().Count());
        }

        [Fact]
        public void EditorTree_AnENodeBRRCStepTheEditorSavesRunsOnTheBSeries()
        {
            DLSMain design = new DLSMain();
            BaseDLTestCase editor = new BaseDLTestCase(design, "");
            editor.StepType = StepType.Configuration;
            using (Form form = new Form())
            {
                form.Controls.Add(editor);
                form.Show();
                // CRNTI is set on the same instance the selected node's Tag holds. The run below
                // expects 4321, so Save has to serialize this object.
                ConfigureIdentifiers picked = design.SS.LTE.eNodeB[0].RRC.ConfigureIdentifiers;
                editor.treeView1.SelectedNode = TreeNodes(editor.treeView1.Nodes[0]).First(n => n.Tag == picked);
                picked.CRNTI = 4321;
                editor.Save();
            }
            const string xpath = "DLSMain.SS.LTE.eNodeB[0].RRC.ConfigureIdentifiers";
            // The saved XML must name the step by its path, the z:XPath that the run resolves on
            // the live DLSMain.
            Assert.StartsWith("<ConfigureIdentifiers z:XPath=\"" + xpath + "\"", editor.XmlContent);

            DLSMain dls;
            eAirAccessAPI eAA = SSCoreNetworkTests.E2010(out dls);
            eAA.Connect();
            string step = TreeStep("Configuration", xpath, typeof(ConfigureIdentifiers), "");
            // The TreeStep envelope is cut just after <Content> and the editor's own XML is put in
            // its place, so the step that runs is exactly what the editor wrote.
            BaseDLTestCase tc = ctx.Load(folder, Par(step.Substring(0, step.IndexOf("<Content>") + "<Content>".Length) + editor.XmlContent + "</Content></Step>"), dls);

            Assert.Equal(DLSResultEnum.dlsSUCCESS, tc.Engine.Execute());
            Assert.Equal(4321, eAA.LTE.eNodeB[0].C_RNTI);
        }

        // Steps saved one after another while code is generated (as interactive steps are, into
        // one method): steps of one type at two paths, and of two types of one name, each get
        // their own local variable.
        [Fact]
        public void EditorTree_CodeOfStepsOfOneTypeNameDeclaresEachVariableOnce()
        {
            BaseDLTestCase editor = new BaseDLTestCase(new DLSMain(), "");
            editor.StepType = StepType.Configuration;
            string code = "";
            using (Form form = new Form())
            {
                form.Controls.Add(editor);
                form.Show();
                foreach (TreeNode node in TreeNodes(editor.treeView1.Nodes[0]).Where(n => n.Tag is DLSCoreTests.CellStep || (n.Tag != null && n.Tag.GetType().Name == "ConfigInterface")))
                {
                    editor.treeView1.SelectedNode = node;
                    // Cleared before each Save so that code gets only the text this node's save
                    // produced.
                    editor.m_CodeContent = "";
                    editor.Save();
                    code += editor.m_CodeContent;
                }
            }
            // Captures the variable name of each line of the form "Type name = new ...". For
            // example, "A.B+C x = new A.B+C();" yields x, since the type part allows dots and plus
            // signs.
            var declared = System.Text.RegularExpressions.Regex.Matches(code, @"^[\w.+]+ (\w+) = new ", System.Text.RegularExpressions.RegexOptions.Multiline)
                .Cast<System.Text.RegularExpressions.Match>().Select(m => m.Groups[1].Value).ToList();
            Assert.Equal(4, declared.Count);
            // Fails if two of the four declarations reuse one variable name.
            Assert.Equal(declared.Count, declared.Distinct().Count());
        }
    }
}
