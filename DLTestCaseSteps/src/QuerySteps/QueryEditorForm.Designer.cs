namespace DLTestCaseSteps.QuerySteps
{
    partial class QueryEditorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.tabMain = new System.Windows.Forms.TabControl();
            this.tpMessage = new System.Windows.Forms.TabPage();
            this.gbMessagePattern = new System.Windows.Forms.GroupBox();
            this.splitContainerBottom = new System.Windows.Forms.SplitContainer();
            this.btRemove = new System.Windows.Forms.Button();
            this.btInsert = new System.Windows.Forms.Button();
            this.dataGridViewMsgSeq = new System.Windows.Forms.DataGridView();
            this.gbTimingParameters = new System.Windows.Forms.GroupBox();
            this.nudStartTime = new System.Windows.Forms.NumericUpDown();
            this.lbStartTime = new System.Windows.Forms.Label();
            this.rbAbsolute = new System.Windows.Forms.RadioButton();
            this.rbRelative = new System.Windows.Forms.RadioButton();
            this.btEditSubQuery = new System.Windows.Forms.Button();
            this.nudDuration = new System.Windows.Forms.NumericUpDown();
            this.lbToleranceDown = new System.Windows.Forms.Label();
            this.nudToleranceDown = new System.Windows.Forms.NumericUpDown();
            this.nudToleranceUp = new System.Windows.Forms.NumericUpDown();
            this.lbToleranceUp = new System.Windows.Forms.Label();
            this.lbDuration = new System.Windows.Forms.Label();
            this.gbMessageParameters = new System.Windows.Forms.GroupBox();
            this.cbTimingEnabled = new System.Windows.Forms.CheckBox();
            this.lbInstanceMaxMsg = new System.Windows.Forms.Label();
            this.lbInstanceMinMsg = new System.Windows.Forms.Label();
            this.nudInstanceMaxMsg = new System.Windows.Forms.NumericUpDown();
            this.nudInstanceMinMsg = new System.Windows.Forms.NumericUpDown();
            this.cbMessage = new System.Windows.Forms.ComboBox();
            this.lbMessage = new System.Windows.Forms.Label();
            this.lbTechType = new System.Windows.Forms.Label();
            this.cbTechType = new System.Windows.Forms.ComboBox();
            this.tpCounter = new System.Windows.Forms.TabPage();
            this.gbCounter = new System.Windows.Forms.GroupBox();
            this.splitContainerTop = new System.Windows.Forms.SplitContainer();
            this.btCounterRemove = new System.Windows.Forms.Button();
            this.dataGridViewCounter = new System.Windows.Forms.DataGridView();
            this.btCounterAdd = new System.Windows.Forms.Button();
            this.gbCounterParameters = new System.Windows.Forms.GroupBox();
            this.cbCounterMessage = new System.Windows.Forms.ComboBox();
            this.lbCounterMessage = new System.Windows.Forms.Label();
            this.lbCounterTech = new System.Windows.Forms.Label();
            this.cbCounterTech = new System.Windows.Forms.ComboBox();
            this.lbInstanceMax = new System.Windows.Forms.Label();
            this.lbInstanceMin = new System.Windows.Forms.Label();
            this.nudInstanceMax = new System.Windows.Forms.NumericUpDown();
            this.nudInstanceMin = new System.Windows.Forms.NumericUpDown();
            this.tpAdvanced = new System.Windows.Forms.TabPage();
            this.tabMain.SuspendLayout();
            this.tpMessage.SuspendLayout();
            this.gbMessagePattern.SuspendLayout();
            this.splitContainerBottom.Panel1.SuspendLayout();
            this.splitContainerBottom.Panel2.SuspendLayout();
            this.splitContainerBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMsgSeq)).BeginInit();
            this.gbTimingParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDuration)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudToleranceDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudToleranceUp)).BeginInit();
            this.gbMessageParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInstanceMaxMsg)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInstanceMinMsg)).BeginInit();
            this.tpCounter.SuspendLayout();
            this.gbCounter.SuspendLayout();
            this.splitContainerTop.Panel1.SuspendLayout();
            this.splitContainerTop.Panel2.SuspendLayout();
            this.splitContainerTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCounter)).BeginInit();
            this.gbCounterParameters.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInstanceMax)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInstanceMin)).BeginInit();
            this.SuspendLayout();
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.Location = new System.Drawing.Point(614, 565);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 1;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.Location = new System.Drawing.Point(705, 565);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // tabMain
            // 
            this.tabMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabMain.Controls.Add(this.tpMessage);
            this.tabMain.Controls.Add(this.tpCounter);
            this.tabMain.Controls.Add(this.tpAdvanced);
            this.tabMain.Location = new System.Drawing.Point(1, 0);
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new System.Drawing.Size(821, 559);
            this.tabMain.TabIndex = 7;
            // 
            // tpMessage
            // 
            this.tpMessage.Controls.Add(this.gbMessagePattern);
            this.tpMessage.Location = new System.Drawing.Point(4, 22);
            this.tpMessage.Name = "tpMessage";
            this.tpMessage.Padding = new System.Windows.Forms.Padding(3);
            this.tpMessage.Size = new System.Drawing.Size(813, 533);
            this.tpMessage.TabIndex = 0;
            this.tpMessage.Text = "Message";
            this.tpMessage.UseVisualStyleBackColor = true;
            // 
            // gbMessagePattern
            // 
            this.gbMessagePattern.Controls.Add(this.splitContainerBottom);
            this.gbMessagePattern.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbMessagePattern.Location = new System.Drawing.Point(3, 3);
            this.gbMessagePattern.Name = "gbMessagePattern";
            this.gbMessagePattern.Size = new System.Drawing.Size(807, 527);
            this.gbMessagePattern.TabIndex = 1;
            this.gbMessagePattern.TabStop = false;
            this.gbMessagePattern.Text = "Message Pattern";
            // 
            // splitContainerBottom
            // 
            this.splitContainerBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerBottom.Location = new System.Drawing.Point(3, 16);
            this.splitContainerBottom.Name = "splitContainerBottom";
            // 
            // splitContainerBottom.Panel1
            // 
            this.splitContainerBottom.Panel1.Controls.Add(this.btRemove);
            this.splitContainerBottom.Panel1.Controls.Add(this.btInsert);
            this.splitContainerBottom.Panel1.Controls.Add(this.dataGridViewMsgSeq);
            // 
            // splitContainerBottom.Panel2
            // 
            this.splitContainerBottom.Panel2.Controls.Add(this.gbTimingParameters);
            this.splitContainerBottom.Panel2.Controls.Add(this.gbMessageParameters);
            this.splitContainerBottom.Size = new System.Drawing.Size(801, 508);
            this.splitContainerBottom.SplitterDistance = 500;
            this.splitContainerBottom.TabIndex = 8;
            // 
            // btRemove
            // 
            this.btRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btRemove.Location = new System.Drawing.Point(390, 482);
            this.btRemove.Name = "btRemove";
            this.btRemove.Size = new System.Drawing.Size(75, 23);
            this.btRemove.TabIndex = 4;
            this.btRemove.Text = "Remove";
            this.btRemove.UseVisualStyleBackColor = true;
            this.btRemove.Click += new System.EventHandler(this.btRemove_Click);
            // 
            // btInsert
            // 
            this.btInsert.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btInsert.Location = new System.Drawing.Point(32, 482);
            this.btInsert.Name = "btInsert";
            this.btInsert.Size = new System.Drawing.Size(75, 23);
            this.btInsert.TabIndex = 3;
            this.btInsert.Text = "Insert";
            this.btInsert.UseVisualStyleBackColor = true;
            this.btInsert.Click += new System.EventHandler(this.btInsert_Click);
            // 
            // dataGridViewMsgSeq
            // 
            this.dataGridViewMsgSeq.AllowUserToAddRows = false;
            this.dataGridViewMsgSeq.AllowUserToDeleteRows = false;
            this.dataGridViewMsgSeq.AllowUserToResizeRows = false;
            this.dataGridViewMsgSeq.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewMsgSeq.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewMsgSeq.CausesValidation = false;
            this.dataGridViewMsgSeq.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMsgSeq.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewMsgSeq.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewMsgSeq.MultiSelect = false;
            this.dataGridViewMsgSeq.Name = "dataGridViewMsgSeq";
            this.dataGridViewMsgSeq.RowHeadersVisible = false;
            this.dataGridViewMsgSeq.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewMsgSeq.Size = new System.Drawing.Size(494, 475);
            this.dataGridViewMsgSeq.TabIndex = 7;
            this.dataGridViewMsgSeq.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dataGridViewMsgSeq_CellMouseDoubleClick);
            this.dataGridViewMsgSeq.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewMsgSeq_CurrentCellDirtyStateChanged);
            this.dataGridViewMsgSeq.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridViewMsgSeq_EditingControlShowing);
            this.dataGridViewMsgSeq.SelectionChanged += new System.EventHandler(this.dataGridViewMsgSeq_SelectionChanged);
            // 
            // gbTimingParameters
            // 
            this.gbTimingParameters.Controls.Add(this.nudStartTime);
            this.gbTimingParameters.Controls.Add(this.lbStartTime);
            this.gbTimingParameters.Controls.Add(this.rbAbsolute);
            this.gbTimingParameters.Controls.Add(this.rbRelative);
            this.gbTimingParameters.Controls.Add(this.btEditSubQuery);
            this.gbTimingParameters.Controls.Add(this.nudDuration);
            this.gbTimingParameters.Controls.Add(this.lbToleranceDown);
            this.gbTimingParameters.Controls.Add(this.nudToleranceDown);
            this.gbTimingParameters.Controls.Add(this.nudToleranceUp);
            this.gbTimingParameters.Controls.Add(this.lbToleranceUp);
            this.gbTimingParameters.Controls.Add(this.lbDuration);
            this.gbTimingParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbTimingParameters.Enabled = false;
            this.gbTimingParameters.Location = new System.Drawing.Point(0, 213);
            this.gbTimingParameters.Name = "gbTimingParameters";
            this.gbTimingParameters.Padding = new System.Windows.Forms.Padding(5);
            this.gbTimingParameters.Size = new System.Drawing.Size(297, 295);
            this.gbTimingParameters.TabIndex = 17;
            this.gbTimingParameters.TabStop = false;
            this.gbTimingParameters.Text = "Timing Parameters";
            // 
            // nudStartTime
            // 
            this.nudStartTime.Enabled = false;
            this.nudStartTime.Location = new System.Drawing.Point(117, 69);
            this.nudStartTime.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudStartTime.Name = "nudStartTime";
            this.nudStartTime.Size = new System.Drawing.Size(89, 20);
            this.nudStartTime.TabIndex = 12;
            // 
            // lbStartTime
            // 
            this.lbStartTime.AutoSize = true;
            this.lbStartTime.Location = new System.Drawing.Point(35, 71);
            this.lbStartTime.Name = "lbStartTime";
            this.lbStartTime.Size = new System.Drawing.Size(69, 13);
            this.lbStartTime.TabIndex = 11;
            this.lbStartTime.Text = "Start Time (s)";
            // 
            // rbAbsolute
            // 
            this.rbAbsolute.AutoSize = true;
            this.rbAbsolute.Location = new System.Drawing.Point(140, 34);
            this.rbAbsolute.Name = "rbAbsolute";
            this.rbAbsolute.Size = new System.Drawing.Size(66, 17);
            this.rbAbsolute.TabIndex = 10;
            this.rbAbsolute.Text = "Absolute";
            this.rbAbsolute.UseVisualStyleBackColor = true;
            this.rbAbsolute.CheckedChanged += new System.EventHandler(this.rbAbsolute_CheckedChanged);
            // 
            // rbRelative
            // 
            this.rbRelative.AutoSize = true;
            this.rbRelative.Checked = true;
            this.rbRelative.Location = new System.Drawing.Point(43, 34);
            this.rbRelative.Name = "rbRelative";
            this.rbRelative.Size = new System.Drawing.Size(64, 17);
            this.rbRelative.TabIndex = 9;
            this.rbRelative.TabStop = true;
            this.rbRelative.Text = "Relative";
            this.rbRelative.UseVisualStyleBackColor = true;
            this.rbRelative.CheckedChanged += new System.EventHandler(this.rbRelative_CheckedChanged);
            // 
            // btEditSubQuery
            // 
            this.btEditSubQuery.Location = new System.Drawing.Point(32, 213);
            this.btEditSubQuery.Name = "btEditSubQuery";
            this.btEditSubQuery.Size = new System.Drawing.Size(174, 23);
            this.btEditSubQuery.TabIndex = 5;
            this.btEditSubQuery.Text = "Edit SubQuery";
            this.btEditSubQuery.UseVisualStyleBackColor = true;
            this.btEditSubQuery.Click += new System.EventHandler(this.btEditSubQuery_Click);
            // 
            // nudDuration
            // 
            this.nudDuration.Location = new System.Drawing.Point(116, 100);
            this.nudDuration.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudDuration.Name = "nudDuration";
            this.nudDuration.Size = new System.Drawing.Size(90, 20);
            this.nudDuration.TabIndex = 8;
            // 
            // lbToleranceDown
            // 
            this.lbToleranceDown.AutoSize = true;
            this.lbToleranceDown.Location = new System.Drawing.Point(32, 161);
            this.lbToleranceDown.Name = "lbToleranceDown";
            this.lbToleranceDown.Size = new System.Drawing.Size(72, 13);
            this.lbToleranceDown.TabIndex = 7;
            this.lbToleranceDown.Text = "Tolerance (-s)";
            // 
            // nudToleranceDown
            // 
            this.nudToleranceDown.Location = new System.Drawing.Point(117, 162);
            this.nudToleranceDown.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudToleranceDown.Name = "nudToleranceDown";
            this.nudToleranceDown.Size = new System.Drawing.Size(89, 20);
            this.nudToleranceDown.TabIndex = 6;
            // 
            // nudToleranceUp
            // 
            this.nudToleranceUp.Location = new System.Drawing.Point(117, 131);
            this.nudToleranceUp.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudToleranceUp.Name = "nudToleranceUp";
            this.nudToleranceUp.Size = new System.Drawing.Size(89, 20);
            this.nudToleranceUp.TabIndex = 5;
            // 
            // lbToleranceUp
            // 
            this.lbToleranceUp.AutoSize = true;
            this.lbToleranceUp.Location = new System.Drawing.Point(29, 131);
            this.lbToleranceUp.Name = "lbToleranceUp";
            this.lbToleranceUp.Size = new System.Drawing.Size(75, 13);
            this.lbToleranceUp.TabIndex = 4;
            this.lbToleranceUp.Text = "Tolerance (+s)";
            // 
            // lbDuration
            // 
            this.lbDuration.AutoSize = true;
            this.lbDuration.Location = new System.Drawing.Point(43, 101);
            this.lbDuration.Name = "lbDuration";
            this.lbDuration.Size = new System.Drawing.Size(61, 13);
            this.lbDuration.TabIndex = 1;
            this.lbDuration.Text = "Duration (s)";
            // 
            // gbMessageParameters
            // 
            this.gbMessageParameters.Controls.Add(this.cbTimingEnabled);
            this.gbMessageParameters.Controls.Add(this.lbInstanceMaxMsg);
            this.gbMessageParameters.Controls.Add(this.lbInstanceMinMsg);
            this.gbMessageParameters.Controls.Add(this.nudInstanceMaxMsg);
            this.gbMessageParameters.Controls.Add(this.nudInstanceMinMsg);
            this.gbMessageParameters.Controls.Add(this.cbMessage);
            this.gbMessageParameters.Controls.Add(this.lbMessage);
            this.gbMessageParameters.Controls.Add(this.lbTechType);
            this.gbMessageParameters.Controls.Add(this.cbTechType);
            this.gbMessageParameters.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbMessageParameters.Location = new System.Drawing.Point(0, 0);
            this.gbMessageParameters.Name = "gbMessageParameters";
            this.gbMessageParameters.Padding = new System.Windows.Forms.Padding(5);
            this.gbMessageParameters.Size = new System.Drawing.Size(297, 213);
            this.gbMessageParameters.TabIndex = 16;
            this.gbMessageParameters.TabStop = false;
            this.gbMessageParameters.Text = "Message Parameters";
            // 
            // cbTimingEnabled
            // 
            this.cbTimingEnabled.AutoSize = true;
            this.cbTimingEnabled.Location = new System.Drawing.Point(116, 174);
            this.cbTimingEnabled.Name = "cbTimingEnabled";
            this.cbTimingEnabled.Size = new System.Drawing.Size(149, 17);
            this.cbTimingEnabled.TabIndex = 20;
            this.cbTimingEnabled.Text = "Enable Timing Parameters";
            this.cbTimingEnabled.UseVisualStyleBackColor = true;
            this.cbTimingEnabled.CheckedChanged += new System.EventHandler(this.cbTimingEnabled_CheckedChanged);
            // 
            // lbInstanceMaxMsg
            // 
            this.lbInstanceMaxMsg.AutoSize = true;
            this.lbInstanceMaxMsg.Location = new System.Drawing.Point(31, 102);
            this.lbInstanceMaxMsg.Name = "lbInstanceMaxMsg";
            this.lbInstanceMaxMsg.Size = new System.Drawing.Size(76, 13);
            this.lbInstanceMaxMsg.TabIndex = 19;
            this.lbInstanceMaxMsg.Text = "Instances Max";
            // 
            // lbInstanceMinMsg
            // 
            this.lbInstanceMinMsg.AutoSize = true;
            this.lbInstanceMinMsg.Location = new System.Drawing.Point(34, 138);
            this.lbInstanceMinMsg.Name = "lbInstanceMinMsg";
            this.lbInstanceMinMsg.Size = new System.Drawing.Size(73, 13);
            this.lbInstanceMinMsg.TabIndex = 16;
            this.lbInstanceMinMsg.Text = "Instances Min";
            // 
            // nudInstanceMaxMsg
            // 
            this.nudInstanceMaxMsg.Enabled = false;
            this.nudInstanceMaxMsg.Location = new System.Drawing.Point(116, 102);
            this.nudInstanceMaxMsg.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudInstanceMaxMsg.Name = "nudInstanceMaxMsg";
            this.nudInstanceMaxMsg.Size = new System.Drawing.Size(88, 20);
            this.nudInstanceMaxMsg.TabIndex = 18;
            this.nudInstanceMaxMsg.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudInstanceMaxMsg.ValueChanged += new System.EventHandler(this.nudInstanceMaxMsg_ValueChanged);
            // 
            // nudInstanceMinMsg
            // 
            this.nudInstanceMinMsg.Enabled = false;
            this.nudInstanceMinMsg.Location = new System.Drawing.Point(116, 138);
            this.nudInstanceMinMsg.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudInstanceMinMsg.Name = "nudInstanceMinMsg";
            this.nudInstanceMinMsg.Size = new System.Drawing.Size(88, 20);
            this.nudInstanceMinMsg.TabIndex = 17;
            this.nudInstanceMinMsg.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudInstanceMinMsg.ValueChanged += new System.EventHandler(this.nudInstanceMinMsg_ValueChanged);
            // 
            // cbMessage
            // 
            this.cbMessage.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbMessage.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbMessage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbMessage.DropDownWidth = 222;
            this.cbMessage.FormattingEnabled = true;
            this.cbMessage.Location = new System.Drawing.Point(116, 65);
            this.cbMessage.Name = "cbMessage";
            this.cbMessage.Size = new System.Drawing.Size(149, 21);
            this.cbMessage.TabIndex = 3;
            this.cbMessage.DropDown += new System.EventHandler(this.cbMessage_DropDown);
            this.cbMessage.SelectedIndexChanged += new System.EventHandler(this.cbMessage_SelectedIndexChanged);
            // 
            // lbMessage
            // 
            this.lbMessage.AutoSize = true;
            this.lbMessage.Location = new System.Drawing.Point(57, 67);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new System.Drawing.Size(50, 13);
            this.lbMessage.TabIndex = 2;
            this.lbMessage.Text = "Message";
            // 
            // lbTechType
            // 
            this.lbTechType.AutoSize = true;
            this.lbTechType.Location = new System.Drawing.Point(44, 31);
            this.lbTechType.Name = "lbTechType";
            this.lbTechType.Size = new System.Drawing.Size(63, 13);
            this.lbTechType.TabIndex = 1;
            this.lbTechType.Text = "Technology";
            // 
            // cbTechType
            // 
            this.cbTechType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTechType.FormattingEnabled = true;
            this.cbTechType.Location = new System.Drawing.Point(116, 28);
            this.cbTechType.Name = "cbTechType";
            this.cbTechType.Size = new System.Drawing.Size(88, 21);
            this.cbTechType.TabIndex = 0;
            this.cbTechType.SelectedIndexChanged += new System.EventHandler(this.cbTechType_SelectedIndexChanged);
            // 
            // tpCounter
            // 
            this.tpCounter.Controls.Add(this.gbCounter);
            this.tpCounter.Location = new System.Drawing.Point(4, 22);
            this.tpCounter.Name = "tpCounter";
            this.tpCounter.Padding = new System.Windows.Forms.Padding(3);
            this.tpCounter.Size = new System.Drawing.Size(813, 533);
            this.tpCounter.TabIndex = 1;
            this.tpCounter.Text = "Counter";
            this.tpCounter.UseVisualStyleBackColor = true;
            // 
            // gbCounter
            // 
            this.gbCounter.Controls.Add(this.splitContainerTop);
            this.gbCounter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbCounter.Location = new System.Drawing.Point(3, 3);
            this.gbCounter.Name = "gbCounter";
            this.gbCounter.Size = new System.Drawing.Size(807, 527);
            this.gbCounter.TabIndex = 1;
            this.gbCounter.TabStop = false;
            this.gbCounter.Text = "Counter Pattern";
            // 
            // splitContainerTop
            // 
            this.splitContainerTop.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTop.Location = new System.Drawing.Point(3, 16);
            this.splitContainerTop.Name = "splitContainerTop";
            // 
            // splitContainerTop.Panel1
            // 
            this.splitContainerTop.Panel1.Controls.Add(this.btCounterRemove);
            this.splitContainerTop.Panel1.Controls.Add(this.dataGridViewCounter);
            this.splitContainerTop.Panel1.Controls.Add(this.btCounterAdd);
            // 
            // splitContainerTop.Panel2
            // 
            this.splitContainerTop.Panel2.Controls.Add(this.gbCounterParameters);
            this.splitContainerTop.Size = new System.Drawing.Size(801, 508);
            this.splitContainerTop.SplitterDistance = 499;
            this.splitContainerTop.TabIndex = 1;
            // 
            // btCounterRemove
            // 
            this.btCounterRemove.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCounterRemove.Location = new System.Drawing.Point(390, 482);
            this.btCounterRemove.Name = "btCounterRemove";
            this.btCounterRemove.Size = new System.Drawing.Size(76, 23);
            this.btCounterRemove.TabIndex = 21;
            this.btCounterRemove.Text = "Remove";
            this.btCounterRemove.UseVisualStyleBackColor = true;
            this.btCounterRemove.Click += new System.EventHandler(this.btCounterRemove_Click);
            // 
            // dataGridViewCounter
            // 
            this.dataGridViewCounter.AllowUserToAddRows = false;
            this.dataGridViewCounter.AllowUserToDeleteRows = false;
            this.dataGridViewCounter.AllowUserToResizeRows = false;
            this.dataGridViewCounter.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridViewCounter.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dataGridViewCounter.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCounter.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewCounter.Location = new System.Drawing.Point(3, 3);
            this.dataGridViewCounter.MultiSelect = false;
            this.dataGridViewCounter.Name = "dataGridViewCounter";
            this.dataGridViewCounter.RowHeadersVisible = false;
            this.dataGridViewCounter.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewCounter.Size = new System.Drawing.Size(494, 475);
            this.dataGridViewCounter.TabIndex = 1;
            this.dataGridViewCounter.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCounter_CellValueChanged);
            // 
            // btCounterAdd
            // 
            this.btCounterAdd.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btCounterAdd.Location = new System.Drawing.Point(32, 482);
            this.btCounterAdd.Name = "btCounterAdd";
            this.btCounterAdd.Size = new System.Drawing.Size(76, 23);
            this.btCounterAdd.TabIndex = 20;
            this.btCounterAdd.Text = "Add";
            this.btCounterAdd.UseVisualStyleBackColor = true;
            this.btCounterAdd.Click += new System.EventHandler(this.btCounterAdd_Click);
            // 
            // gbCounterParameters
            // 
            this.gbCounterParameters.Controls.Add(this.cbCounterMessage);
            this.gbCounterParameters.Controls.Add(this.lbCounterMessage);
            this.gbCounterParameters.Controls.Add(this.lbCounterTech);
            this.gbCounterParameters.Controls.Add(this.cbCounterTech);
            this.gbCounterParameters.Controls.Add(this.lbInstanceMax);
            this.gbCounterParameters.Controls.Add(this.lbInstanceMin);
            this.gbCounterParameters.Controls.Add(this.nudInstanceMax);
            this.gbCounterParameters.Controls.Add(this.nudInstanceMin);
            this.gbCounterParameters.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbCounterParameters.Location = new System.Drawing.Point(0, 0);
            this.gbCounterParameters.Name = "gbCounterParameters";
            this.gbCounterParameters.Size = new System.Drawing.Size(298, 508);
            this.gbCounterParameters.TabIndex = 0;
            this.gbCounterParameters.TabStop = false;
            this.gbCounterParameters.Text = "Counter Parameters";
            // 
            // cbCounterMessage
            // 
            this.cbCounterMessage.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cbCounterMessage.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cbCounterMessage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCounterMessage.DropDownWidth = 222;
            this.cbCounterMessage.FormattingEnabled = true;
            this.cbCounterMessage.Location = new System.Drawing.Point(116, 65);
            this.cbCounterMessage.Name = "cbCounterMessage";
            this.cbCounterMessage.Size = new System.Drawing.Size(149, 21);
            this.cbCounterMessage.TabIndex = 19;
            this.cbCounterMessage.DropDown += new System.EventHandler(this.cbCounterMessage_DropDown);
            this.cbCounterMessage.SelectedIndexChanged += new System.EventHandler(this.cbCounterMessage_SelectedIndexChanged);
            // 
            // lbCounterMessage
            // 
            this.lbCounterMessage.AutoSize = true;
            this.lbCounterMessage.Location = new System.Drawing.Point(57, 67);
            this.lbCounterMessage.Name = "lbCounterMessage";
            this.lbCounterMessage.Size = new System.Drawing.Size(50, 13);
            this.lbCounterMessage.TabIndex = 18;
            this.lbCounterMessage.Text = "Message";
            // 
            // lbCounterTech
            // 
            this.lbCounterTech.AutoSize = true;
            this.lbCounterTech.Location = new System.Drawing.Point(44, 31);
            this.lbCounterTech.Name = "lbCounterTech";
            this.lbCounterTech.Size = new System.Drawing.Size(63, 13);
            this.lbCounterTech.TabIndex = 17;
            this.lbCounterTech.Text = "Technology";
            // 
            // cbCounterTech
            // 
            this.cbCounterTech.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbCounterTech.FormattingEnabled = true;
            this.cbCounterTech.Location = new System.Drawing.Point(116, 28);
            this.cbCounterTech.Name = "cbCounterTech";
            this.cbCounterTech.Size = new System.Drawing.Size(88, 21);
            this.cbCounterTech.TabIndex = 16;
            this.cbCounterTech.SelectedIndexChanged += new System.EventHandler(this.cbCounterTech_SelectedIndexChanged);
            // 
            // lbInstanceMax
            // 
            this.lbInstanceMax.AutoSize = true;
            this.lbInstanceMax.Location = new System.Drawing.Point(31, 102);
            this.lbInstanceMax.Name = "lbInstanceMax";
            this.lbInstanceMax.Size = new System.Drawing.Size(76, 13);
            this.lbInstanceMax.TabIndex = 15;
            this.lbInstanceMax.Text = "Instances Max";
            // 
            // lbInstanceMin
            // 
            this.lbInstanceMin.AutoSize = true;
            this.lbInstanceMin.Location = new System.Drawing.Point(34, 138);
            this.lbInstanceMin.Name = "lbInstanceMin";
            this.lbInstanceMin.Size = new System.Drawing.Size(73, 13);
            this.lbInstanceMin.TabIndex = 12;
            this.lbInstanceMin.Text = "Instances Min";
            // 
            // nudInstanceMax
            // 
            this.nudInstanceMax.Location = new System.Drawing.Point(116, 102);
            this.nudInstanceMax.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudInstanceMax.Name = "nudInstanceMax";
            this.nudInstanceMax.Size = new System.Drawing.Size(88, 20);
            this.nudInstanceMax.TabIndex = 14;
            this.nudInstanceMax.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudInstanceMax.ValueChanged += new System.EventHandler(this.nudInstanceMax_ValueChanged);
            // 
            // nudInstanceMin
            // 
            this.nudInstanceMin.Location = new System.Drawing.Point(116, 138);
            this.nudInstanceMin.Maximum = new decimal(new int[] {
            10000,
            0,
            0,
            0});
            this.nudInstanceMin.Name = "nudInstanceMin";
            this.nudInstanceMin.Size = new System.Drawing.Size(88, 20);
            this.nudInstanceMin.TabIndex = 13;
            this.nudInstanceMin.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudInstanceMin.ValueChanged += new System.EventHandler(this.nudInstanceMin_ValueChanged);
            // 
            // tpAdvanced
            // 
            this.tpAdvanced.Location = new System.Drawing.Point(4, 22);
            this.tpAdvanced.Name = "tpAdvanced";
            this.tpAdvanced.Padding = new System.Windows.Forms.Padding(3);
            this.tpAdvanced.Size = new System.Drawing.Size(813, 533);
            this.tpAdvanced.TabIndex = 2;
            this.tpAdvanced.Text = "Advanced";
            this.tpAdvanced.UseVisualStyleBackColor = true;
            // 
            // QueryEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(810, 600);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Name = "QueryEditorForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Query Editor";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.QueryEditorForm_Load);
            this.tabMain.ResumeLayout(false);
            this.tpMessage.ResumeLayout(false);
            this.gbMessagePattern.ResumeLayout(false);
            this.splitContainerBottom.Panel1.ResumeLayout(false);
            this.splitContainerBottom.Panel2.ResumeLayout(false);
            this.splitContainerBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMsgSeq)).EndInit();
            this.gbTimingParameters.ResumeLayout(false);
            this.gbTimingParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudStartTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDuration)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudToleranceDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudToleranceUp)).EndInit();
            this.gbMessageParameters.ResumeLayout(false);
            this.gbMessageParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInstanceMaxMsg)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInstanceMinMsg)).EndInit();
            this.tpCounter.ResumeLayout(false);
            this.gbCounter.ResumeLayout(false);
            this.splitContainerTop.Panel1.ResumeLayout(false);
            this.splitContainerTop.Panel2.ResumeLayout(false);
            this.splitContainerTop.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCounter)).EndInit();
            this.gbCounterParameters.ResumeLayout(false);
            this.gbCounterParameters.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudInstanceMax)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudInstanceMin)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.TabControl tabMain;
        private System.Windows.Forms.TabPage tpMessage;
        private System.Windows.Forms.GroupBox gbMessagePattern;
        private System.Windows.Forms.SplitContainer splitContainerBottom;
        private System.Windows.Forms.Button btRemove;
        private System.Windows.Forms.Button btInsert;
        private System.Windows.Forms.DataGridView dataGridViewMsgSeq;
        private System.Windows.Forms.TabPage tpCounter;
        private System.Windows.Forms.GroupBox gbCounter;
        private System.Windows.Forms.SplitContainer splitContainerTop;
        private System.Windows.Forms.DataGridView dataGridViewCounter;
        private System.Windows.Forms.GroupBox gbCounterParameters;
        private System.Windows.Forms.Button btCounterRemove;
        private System.Windows.Forms.Button btCounterAdd;
        private System.Windows.Forms.ComboBox cbCounterMessage;
        private System.Windows.Forms.Label lbCounterMessage;
        private System.Windows.Forms.Label lbCounterTech;
        private System.Windows.Forms.ComboBox cbCounterTech;
        private System.Windows.Forms.Label lbInstanceMax;
        private System.Windows.Forms.Label lbInstanceMin;
        private System.Windows.Forms.NumericUpDown nudInstanceMax;
        private System.Windows.Forms.NumericUpDown nudInstanceMin;
        private System.Windows.Forms.TabPage tpAdvanced;
        private System.Windows.Forms.GroupBox gbTimingParameters;
        private System.Windows.Forms.Button btEditSubQuery;
        private System.Windows.Forms.NumericUpDown nudDuration;
        private System.Windows.Forms.Label lbToleranceDown;
        private System.Windows.Forms.NumericUpDown nudToleranceDown;
        private System.Windows.Forms.NumericUpDown nudToleranceUp;
        private System.Windows.Forms.Label lbToleranceUp;
        private System.Windows.Forms.Label lbDuration;
        private System.Windows.Forms.GroupBox gbMessageParameters;
        private System.Windows.Forms.CheckBox cbTimingEnabled;
        private System.Windows.Forms.Label lbInstanceMaxMsg;
        private System.Windows.Forms.Label lbInstanceMinMsg;
        private System.Windows.Forms.NumericUpDown nudInstanceMaxMsg;
        private System.Windows.Forms.NumericUpDown nudInstanceMinMsg;
        private System.Windows.Forms.ComboBox cbMessage;
        private System.Windows.Forms.Label lbMessage;
        private System.Windows.Forms.Label lbTechType;
        private System.Windows.Forms.ComboBox cbTechType;
        private System.Windows.Forms.RadioButton rbAbsolute;
        private System.Windows.Forms.RadioButton rbRelative;
        private System.Windows.Forms.NumericUpDown nudStartTime;
        private System.Windows.Forms.Label lbStartTime;
    }
}
