namespace DLTestCaseSteps.LoggingSteps
{
    partial class LoggingEditorForm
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
            this.tabControlMain = new System.Windows.Forms.TabControl();
            this.tpLTE = new System.Windows.Forms.TabPage();
            this.gbLTE = new System.Windows.Forms.GroupBox();
            this.panelLTE = new System.Windows.Forms.Panel();
            this.clbLTE = new System.Windows.Forms.CheckedListBox();
            this.tbLTEFilter = new System.Windows.Forms.TextBox();
            this.tpWCDMA = new System.Windows.Forms.TabPage();
            this.gb3G = new System.Windows.Forms.GroupBox();
            this.clbUMTS = new System.Windows.Forms.CheckedListBox();
            this.tbUMTSFilter = new System.Windows.Forms.TextBox();
            this.tpGSM = new System.Windows.Forms.TabPage();
            this.gbGSM = new System.Windows.Forms.GroupBox();
            this.clbGSM = new System.Windows.Forms.CheckedListBox();
            this.tbGSMFilter = new System.Windows.Forms.TextBox();
            this.btOK = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.tpCDMA = new System.Windows.Forms.TabPage();
            this.gbCDMA = new System.Windows.Forms.GroupBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.clbCDMA = new System.Windows.Forms.CheckedListBox();
            this.tbCDMA = new System.Windows.Forms.TextBox();
            this.tabControlMain.SuspendLayout();
            this.tpLTE.SuspendLayout();
            this.gbLTE.SuspendLayout();
            this.panelLTE.SuspendLayout();
            this.tpWCDMA.SuspendLayout();
            this.gb3G.SuspendLayout();
            this.tpGSM.SuspendLayout();
            this.gbGSM.SuspendLayout();
            this.tpCDMA.SuspendLayout();
            this.gbCDMA.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlMain
            // 
            this.tabControlMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControlMain.Controls.Add(this.tpLTE);
            this.tabControlMain.Controls.Add(this.tpWCDMA);
            this.tabControlMain.Controls.Add(this.tpGSM);
            this.tabControlMain.Controls.Add(this.tpCDMA);
            this.tabControlMain.Location = new System.Drawing.Point(-1, 1);
            this.tabControlMain.Name = "tabControlMain";
            this.tabControlMain.SelectedIndex = 0;
            this.tabControlMain.Size = new System.Drawing.Size(577, 479);
            this.tabControlMain.TabIndex = 0;
            // 
            // tpLTE
            // 
            this.tpLTE.Controls.Add(this.gbLTE);
            this.tpLTE.Location = new System.Drawing.Point(4, 22);
            this.tpLTE.Name = "tpLTE";
            this.tpLTE.Padding = new System.Windows.Forms.Padding(3);
            this.tpLTE.Size = new System.Drawing.Size(569, 453);
            this.tpLTE.TabIndex = 0;
            this.tpLTE.Text = "LTE";
            this.tpLTE.UseVisualStyleBackColor = true;
            // 
            // gbLTE
            // 
            this.gbLTE.Controls.Add(this.panelLTE);
            this.gbLTE.Controls.Add(this.tbLTEFilter);
            this.gbLTE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbLTE.Location = new System.Drawing.Point(3, 3);
            this.gbLTE.Name = "gbLTE";
            this.gbLTE.Size = new System.Drawing.Size(563, 447);
            this.gbLTE.TabIndex = 8;
            this.gbLTE.TabStop = false;
            this.gbLTE.Text = "LTE Message";
            // 
            // panelLTE
            // 
            this.panelLTE.Controls.Add(this.clbLTE);
            this.panelLTE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelLTE.Location = new System.Drawing.Point(3, 36);
            this.panelLTE.Name = "panelLTE";
            this.panelLTE.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.panelLTE.Size = new System.Drawing.Size(557, 408);
            this.panelLTE.TabIndex = 2;
            // 
            // clbLTE
            // 
            this.clbLTE.CheckOnClick = true;
            this.clbLTE.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbLTE.FormattingEnabled = true;
            this.clbLTE.Location = new System.Drawing.Point(0, 5);
            this.clbLTE.Name = "clbLTE";
            this.clbLTE.Size = new System.Drawing.Size(557, 403);
            this.clbLTE.TabIndex = 1;
            // 
            // tbLTEFilter
            // 
            this.tbLTEFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbLTEFilter.Location = new System.Drawing.Point(3, 16);
            this.tbLTEFilter.Name = "tbLTEFilter";
            this.tbLTEFilter.Size = new System.Drawing.Size(557, 20);
            this.tbLTEFilter.TabIndex = 1;
            this.tbLTEFilter.TextChanged += new System.EventHandler(this.tbLTEFilter_TextChanged);
            // 
            // tpWCDMA
            // 
            this.tpWCDMA.Controls.Add(this.gb3G);
            this.tpWCDMA.Location = new System.Drawing.Point(4, 22);
            this.tpWCDMA.Name = "tpWCDMA";
            this.tpWCDMA.Padding = new System.Windows.Forms.Padding(3);
            this.tpWCDMA.Size = new System.Drawing.Size(569, 453);
            this.tpWCDMA.TabIndex = 1;
            this.tpWCDMA.Text = "UMTS";
            this.tpWCDMA.UseVisualStyleBackColor = true;
            // 
            // gb3G
            // 
            this.gb3G.Controls.Add(this.clbUMTS);
            this.gb3G.Controls.Add(this.tbUMTSFilter);
            this.gb3G.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gb3G.Location = new System.Drawing.Point(3, 3);
            this.gb3G.Name = "gb3G";
            this.gb3G.Size = new System.Drawing.Size(563, 447);
            this.gb3G.TabIndex = 8;
            this.gb3G.TabStop = false;
            this.gb3G.Text = "UMTS Message";
            // 
            // clbUMTS
            // 
            this.clbUMTS.CheckOnClick = true;
            this.clbUMTS.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbUMTS.FormattingEnabled = true;
            this.clbUMTS.Location = new System.Drawing.Point(3, 36);
            this.clbUMTS.Name = "clbUMTS";
            this.clbUMTS.Size = new System.Drawing.Size(557, 408);
            this.clbUMTS.TabIndex = 0;
            // 
            // tbUMTSFilter
            // 
            this.tbUMTSFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbUMTSFilter.Location = new System.Drawing.Point(3, 16);
            this.tbUMTSFilter.Name = "tbUMTSFilter";
            this.tbUMTSFilter.Size = new System.Drawing.Size(557, 20);
            this.tbUMTSFilter.TabIndex = 2;
            this.tbUMTSFilter.TextChanged += new System.EventHandler(this.tbUMTSFilter_TextChanged);
            // 
            // tpGSM
            // 
            this.tpGSM.Controls.Add(this.gbGSM);
            this.tpGSM.Location = new System.Drawing.Point(4, 22);
            this.tpGSM.Name = "tpGSM";
            this.tpGSM.Padding = new System.Windows.Forms.Padding(3);
            this.tpGSM.Size = new System.Drawing.Size(569, 453);
            this.tpGSM.TabIndex = 2;
            this.tpGSM.Text = "GSM";
            this.tpGSM.UseVisualStyleBackColor = true;
            // 
            // gbGSM
            // 
            this.gbGSM.Controls.Add(this.clbGSM);
            this.gbGSM.Controls.Add(this.tbGSMFilter);
            this.gbGSM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbGSM.Location = new System.Drawing.Point(3, 3);
            this.gbGSM.Name = "gbGSM";
            this.gbGSM.Size = new System.Drawing.Size(563, 447);
            this.gbGSM.TabIndex = 10;
            this.gbGSM.TabStop = false;
            this.gbGSM.Text = "GSM Message";
            // 
            // clbGSM
            // 
            this.clbGSM.CheckOnClick = true;
            this.clbGSM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbGSM.FormattingEnabled = true;
            this.clbGSM.Location = new System.Drawing.Point(3, 36);
            this.clbGSM.Name = "clbGSM";
            this.clbGSM.Size = new System.Drawing.Size(557, 408);
            this.clbGSM.TabIndex = 0;
            // 
            // tbGSMFilter
            // 
            this.tbGSMFilter.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbGSMFilter.Location = new System.Drawing.Point(3, 16);
            this.tbGSMFilter.Name = "tbGSMFilter";
            this.tbGSMFilter.Size = new System.Drawing.Size(557, 20);
            this.tbGSMFilter.TabIndex = 3;
            this.tbGSMFilter.TextChanged += new System.EventHandler(this.tbGSMFilter_TextChanged);
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.Location = new System.Drawing.Point(381, 486);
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
            this.btCancel.Location = new System.Drawing.Point(476, 486);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // tpCDMA
            // 
            this.tpCDMA.Controls.Add(this.gbCDMA);
            this.tpCDMA.Location = new System.Drawing.Point(4, 22);
            this.tpCDMA.Name = "tpCDMA";
            this.tpCDMA.Padding = new System.Windows.Forms.Padding(3);
            this.tpCDMA.Size = new System.Drawing.Size(569, 453);
            this.tpCDMA.TabIndex = 3;
            this.tpCDMA.Text = "CDMA";
            this.tpCDMA.UseVisualStyleBackColor = true;
            // 
            // gbCDMA
            // 
            this.gbCDMA.Controls.Add(this.panel1);
            this.gbCDMA.Controls.Add(this.tbCDMA);
            this.gbCDMA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbCDMA.Location = new System.Drawing.Point(3, 3);
            this.gbCDMA.Name = "gbCDMA";
            this.gbCDMA.Size = new System.Drawing.Size(563, 447);
            this.gbCDMA.TabIndex = 9;
            this.gbCDMA.TabStop = false;
            this.gbCDMA.Text = "CDMA Message";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.clbCDMA);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 36);
            this.panel1.Name = "panel1";
            this.panel1.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.panel1.Size = new System.Drawing.Size(557, 408);
            this.panel1.TabIndex = 2;
            // 
            // clbCDMA
            // 
            this.clbCDMA.CheckOnClick = true;
            this.clbCDMA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clbCDMA.FormattingEnabled = true;
            this.clbCDMA.Location = new System.Drawing.Point(0, 5);
            this.clbCDMA.Name = "clbCDMA";
            this.clbCDMA.Size = new System.Drawing.Size(557, 403);
            this.clbCDMA.TabIndex = 1;
            // 
            // tbCDMA
            // 
            this.tbCDMA.Dock = System.Windows.Forms.DockStyle.Top;
            this.tbCDMA.Location = new System.Drawing.Point(3, 16);
            this.tbCDMA.Name = "tbCDMA";
            this.tbCDMA.Size = new System.Drawing.Size(557, 20);
            this.tbCDMA.TabIndex = 1;
            this.tbCDMA.TextChanged += new System.EventHandler(this.tbCDMA_TextChanged);
            // 
            // LoggingEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(578, 520);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Controls.Add(this.tabControlMain);
            this.Name = "LoggingEditorForm";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Logging Editor";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.LoggingEditorForm_Load);
            this.tabControlMain.ResumeLayout(false);
            this.tpLTE.ResumeLayout(false);
            this.gbLTE.ResumeLayout(false);
            this.gbLTE.PerformLayout();
            this.panelLTE.ResumeLayout(false);
            this.tpWCDMA.ResumeLayout(false);
            this.gb3G.ResumeLayout(false);
            this.gb3G.PerformLayout();
            this.tpGSM.ResumeLayout(false);
            this.gbGSM.ResumeLayout(false);
            this.gbGSM.PerformLayout();
            this.tpCDMA.ResumeLayout(false);
            this.gbCDMA.ResumeLayout(false);
            this.gbCDMA.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private System.Windows.Forms.TabControl tabControlMain;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.TabPage tpLTE;
        private System.Windows.Forms.TabPage tpWCDMA;
        private System.Windows.Forms.TabPage tpGSM;
        private System.Windows.Forms.GroupBox gb3G;
        private System.Windows.Forms.CheckedListBox clbUMTS;
        private System.Windows.Forms.TextBox tbUMTSFilter;
        private System.Windows.Forms.GroupBox gbGSM;
        private System.Windows.Forms.CheckedListBox clbGSM;
        private System.Windows.Forms.TextBox tbGSMFilter;
        private System.Windows.Forms.GroupBox gbLTE;
        private System.Windows.Forms.Panel panelLTE;
        private System.Windows.Forms.CheckedListBox clbLTE;
        private System.Windows.Forms.TextBox tbLTEFilter;
        private System.Windows.Forms.TabPage tpCDMA;
        private System.Windows.Forms.GroupBox gbCDMA;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckedListBox clbCDMA;
        private System.Windows.Forms.TextBox tbCDMA;
    }
}
