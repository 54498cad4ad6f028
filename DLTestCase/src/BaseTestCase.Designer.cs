using System;
using System.Drawing;
using System.Windows.Forms;

namespace DLTestCase
{
    public partial class BaseTestCase
    {
        /// <summary>
        /// Builds the editor: the step tree beside the property grid (tab "Steps") and the code
        /// tab above the trace box, with Execute, OK and Cancel below.
        /// </summary>
        protected virtual void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.splitContainer0 = new SplitContainer();
            this.tabControl1 = new TabControl();
            this.tabPage1 = new TabPage();
            this.splitContainer1 = new SplitContainer();
            this.treeView1 = new TreeView();
            this.propertyGrid1 = new PropertyGridEx();
            this.tabPage2 = new TabPage();
            this.splitContainer2 = new SplitContainer();
            this.richTextBox1 = new RichTextBox();
            this.btnExecute2 = new Button();
            this.checkSave = new CheckBox();
            this.textBox1 = new TextBox();
            this.btnExecute1 = new Button();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.clearAllToolStripMenuItem = new ToolStripMenuItem("Clear All");
            this.copyAllToolStripMenuItem = new ToolStripMenuItem("Copy All");
            this.contextMenuStrip2 = new ContextMenuStrip(this.components);
            this.expandAllToolStripMenuItem = new ToolStripMenuItem("Expand All");
            this.collapseAllToolStripMenuItem = new ToolStripMenuItem("Collapse All");
            this.searchToolStripMenuItem = new ToolStripMenuItem("Search");
            this.contextMenuStrip3 = new ContextMenuStrip(this.components);
            this.undoToolStripMenuItem = new ToolStripMenuItem("Undo");
            this.SuspendLayout();

            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] { this.clearAllToolStripMenuItem, this.copyAllToolStripMenuItem });
            this.clearAllToolStripMenuItem.Click += new EventHandler(this.clearAllToolStripMenuItem_Click);
            this.copyAllToolStripMenuItem.Click += new EventHandler(this.copyAllToolStripMenuItem_Click);
            this.contextMenuStrip2.Items.AddRange(new ToolStripItem[] { this.expandAllToolStripMenuItem, this.collapseAllToolStripMenuItem, this.searchToolStripMenuItem });
            this.expandAllToolStripMenuItem.Click += new EventHandler(this.expandAllToolStripMenuItem_Click);
            this.collapseAllToolStripMenuItem.Click += new EventHandler(this.collapseAllToolStripMenuItem_Click);
            this.searchToolStripMenuItem.Click += new EventHandler(this.searchToolStripMenuItem_Click);
            this.contextMenuStrip3.Items.AddRange(new ToolStripItem[] { this.undoToolStripMenuItem });
            this.undoToolStripMenuItem.Click += new EventHandler(this.undoToolStripMenuItem_Click);

            this.treeView1.Dock = DockStyle.Fill;
            this.treeView1.Name = "treeView1";
            this.treeView1.HideSelection = false;
            this.treeView1.ContextMenuStrip = this.contextMenuStrip2;
            this.treeView1.AfterExpand += new TreeViewEventHandler(this.treeView1_AfterExpand);
            this.treeView1.BeforeSelect += new TreeViewCancelEventHandler(this.treeView1_BeforeSelect);
            this.treeView1.AfterSelect += new TreeViewEventHandler(this.treeView1_AfterSelect);

            this.propertyGrid1.Dock = DockStyle.Fill;
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.ContextMenuStrip = this.contextMenuStrip3;
            this.propertyGrid1.PropertyValueChanged += new PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            this.propertyGrid1.SelectedGridItemChanged += new SelectedGridItemChangedEventHandler(this.propertyGrid1_SelectedGridItemChanged);

            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.SplitterDistance = 250;
            this.splitContainer1.Panel1.Controls.Add(this.treeView1);
            this.splitContainer1.Panel2.Controls.Add(this.propertyGrid1);

            this.tabPage1.Text = "Steps";
            this.tabPage1.Controls.Add(this.splitContainer1);

            this.richTextBox1.Dock = DockStyle.Fill;
            this.richTextBox1.AcceptsTab = true;
            this.richTextBox1.Font = new Font(FontFamily.GenericMonospace, 9F);
            this.btnExecute2.Name = "btnExecute2";
            this.btnExecute2.Text = "Compile && Run";
            this.btnExecute2.SetBounds(4, 4, 110, 24);
            this.btnExecute2.Click += new EventHandler(this.btnExecute2_Click);
            this.checkSave.Text = "Save";
            this.checkSave.SetBounds(120, 6, 80, 20);
            this.splitContainer2.Dock = DockStyle.Fill;
            this.splitContainer2.Orientation = Orientation.Horizontal;
            this.splitContainer2.FixedPanel = FixedPanel.Panel2;
            this.splitContainer2.Panel1.Controls.Add(this.richTextBox1);
            this.splitContainer2.Panel2.Controls.Add(this.btnExecute2);
            this.splitContainer2.Panel2.Controls.Add(this.checkSave);
            this.tabPage2.Text = "Code";
            this.tabPage2.Controls.Add(this.splitContainer2);

            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Dock = DockStyle.Fill;
            this.tabControl1.TabPages.Add(this.tabPage1);
            this.tabControl1.TabPages.Add(this.tabPage2);

            this.textBox1.Name = "textBox1";
            this.textBox1.Dock = DockStyle.Fill;
            this.textBox1.Multiline = true;
            this.textBox1.ReadOnly = true;
            this.textBox1.ScrollBars = ScrollBars.Both;
            this.textBox1.ContextMenuStrip = this.contextMenuStrip1;

            this.splitContainer0.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.splitContainer0.SetBounds(0, 0, 770, 680);
            this.splitContainer0.Orientation = Orientation.Horizontal;
            this.splitContainer0.SplitterDistance = 500;
            this.splitContainer0.Panel1.Controls.Add(this.tabControl1);
            this.splitContainer0.Panel2.Controls.Add(this.textBox1);

            this.btnExecute1.Text = "Execute";
            this.btnExecute1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnExecute1.SetBounds(520, 688, 75, 24);
            this.btnExecute1.Click += new EventHandler(this.btnExecute1_Click);
            this.btnOK.Text = "OK";
            this.btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnOK.SetBounds(605, 688, 75, 24);
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.btnCancel.SetBounds(688, 688, 75, 24);
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);

            this.Controls.Add(this.splitContainer0);
            this.Controls.Add(this.btnExecute1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.Name = "BaseTestCase";
            this.Size = new Size(770, 718);
            this.ResumeLayout(false);
        }
    }
}
