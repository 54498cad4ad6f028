namespace DLTestCaseSteps.LoggingSteps
{
    partial class EthernetPacketLoggingEditor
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
            this.btCancel = new System.Windows.Forms.Button();
            this.btOK = new System.Windows.Forms.Button();
            this.tcMain = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.gbConfiguration = new System.Windows.Forms.GroupBox();
            this.btConnectRemote = new System.Windows.Forms.Button();
            this.lbInterfaceDes = new System.Windows.Forms.Label();
            this.tbPort = new System.Windows.Forms.TextBox();
            this.lbPort = new System.Windows.Forms.Label();
            this.tbIP = new System.Windows.Forms.TextBox();
            this.lbHost = new System.Windows.Forms.Label();
            this.cbRemoteCapture = new System.Windows.Forms.CheckBox();
            this.cbIP = new System.Windows.Forms.ComboBox();
            this.cbFilter = new System.Windows.Forms.ComboBox();
            this.lbFilter = new System.Windows.Forms.Label();
            this.chbPromiscuous = new System.Windows.Forms.CheckBox();
            this.lbIPAddresses = new System.Windows.Forms.Label();
            this.lbInterfaceLabel = new System.Windows.Forms.Label();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.gbTest = new System.Windows.Forms.GroupBox();
            this.btStop = new System.Windows.Forms.Button();
            this.btStart = new System.Windows.Forms.Button();
            this.btFileSelection = new System.Windows.Forms.Button();
            this.lbCaptureFile = new System.Windows.Forms.Label();
            this.tbFilePath = new System.Windows.Forms.TextBox();
            this.saveFileDialogMain = new System.Windows.Forms.SaveFileDialog();
            this.tcMain.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.gbConfiguration.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.gbTest.SuspendLayout();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.Location = new System.Drawing.Point(446, 234);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 18;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.btCancel_Click);
            // 
            // btOK
            // 
            this.btOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOK.Location = new System.Drawing.Point(353, 234);
            this.btOK.Name = "btOK";
            this.btOK.Size = new System.Drawing.Size(75, 23);
            this.btOK.TabIndex = 17;
            this.btOK.Text = "OK";
            this.btOK.UseVisualStyleBackColor = true;
            this.btOK.Click += new System.EventHandler(this.btOK_Click);
            // 
            // tcMain
            // 
            this.tcMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tcMain.Controls.Add(this.tabPage1);
            this.tcMain.Controls.Add(this.tabPage2);
            this.tcMain.Location = new System.Drawing.Point(2, 2);
            this.tcMain.Name = "tcMain";
            this.tcMain.SelectedIndex = 0;
            this.tcMain.Size = new System.Drawing.Size(555, 226);
            this.tcMain.TabIndex = 19;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.gbConfiguration);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(547, 200);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Capture Configuration";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // gbConfiguration
            // 
            this.gbConfiguration.Controls.Add(this.btConnectRemote);
            this.gbConfiguration.Controls.Add(this.lbInterfaceDes);
            this.gbConfiguration.Controls.Add(this.tbPort);
            this.gbConfiguration.Controls.Add(this.lbPort);
            this.gbConfiguration.Controls.Add(this.tbIP);
            this.gbConfiguration.Controls.Add(this.lbHost);
            this.gbConfiguration.Controls.Add(this.cbRemoteCapture);
            this.gbConfiguration.Controls.Add(this.cbIP);
            this.gbConfiguration.Controls.Add(this.cbFilter);
            this.gbConfiguration.Controls.Add(this.lbFilter);
            this.gbConfiguration.Controls.Add(this.chbPromiscuous);
            this.gbConfiguration.Controls.Add(this.lbIPAddresses);
            this.gbConfiguration.Controls.Add(this.lbInterfaceLabel);
            this.gbConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbConfiguration.Location = new System.Drawing.Point(3, 3);
            this.gbConfiguration.Name = "gbConfiguration";
            this.gbConfiguration.Size = new System.Drawing.Size(541, 194);
            this.gbConfiguration.TabIndex = 21;
            this.gbConfiguration.TabStop = false;
            // 
            // btConnectRemote
            // 
            this.btConnectRemote.Location = new System.Drawing.Point(412, 23);
            this.btConnectRemote.Name = "btConnectRemote";
            this.btConnectRemote.Size = new System.Drawing.Size(75, 23);
            this.btConnectRemote.TabIndex = 21;
            this.btConnectRemote.Text = "Connect";
            this.btConnectRemote.UseVisualStyleBackColor = true;
            this.btConnectRemote.Visible = false;
            this.btConnectRemote.Click += new System.EventHandler(this.btConnectRemote_Click);
            // 
            // lbInterfaceDes
            // 
            this.lbInterfaceDes.AutoSize = true;
            this.lbInterfaceDes.Location = new System.Drawing.Point(79, 99);
            this.lbInterfaceDes.Name = "lbInterfaceDes";
            this.lbInterfaceDes.Size = new System.Drawing.Size(148, 13);
            this.lbInterfaceDes.TabIndex = 20;
            this.lbInterfaceDes.Text = "Network Interface Description";
            // 
            // tbPort
            // 
            this.tbPort.Location = new System.Drawing.Point(352, 25);
            this.tbPort.Name = "tbPort";
            this.tbPort.Size = new System.Drawing.Size(45, 20);
            this.tbPort.TabIndex = 19;
            this.tbPort.Text = "2002";
            this.tbPort.Visible = false;
            // 
            // lbPort
            // 
            this.lbPort.AutoSize = true;
            this.lbPort.Location = new System.Drawing.Point(316, 28);
            this.lbPort.Name = "lbPort";
            this.lbPort.Size = new System.Drawing.Size(32, 13);
            this.lbPort.TabIndex = 18;
            this.lbPort.Text = "Port: ";
            this.lbPort.Visible = false;
            // 
            // tbIP
            // 
            this.tbIP.Location = new System.Drawing.Point(206, 25);
            this.tbIP.Name = "tbIP";
            this.tbIP.Size = new System.Drawing.Size(82, 20);
            this.tbIP.TabIndex = 17;
            this.tbIP.Text = "10.61.42.254";
            this.tbIP.Visible = false;
            // 
            // lbHost
            // 
            this.lbHost.AutoSize = true;
            this.lbHost.Location = new System.Drawing.Point(167, 28);
            this.lbHost.Name = "lbHost";
            this.lbHost.Size = new System.Drawing.Size(35, 13);
            this.lbHost.TabIndex = 16;
            this.lbHost.Text = "Host: ";
            this.lbHost.Visible = false;
            // 
            // cbRemoteCapture
            // 
            this.cbRemoteCapture.AutoSize = true;
            this.cbRemoteCapture.Location = new System.Drawing.Point(82, 28);
            this.cbRemoteCapture.Name = "cbRemoteCapture";
            this.cbRemoteCapture.Size = new System.Drawing.Size(63, 17);
            this.cbRemoteCapture.TabIndex = 15;
            this.cbRemoteCapture.Text = "Remote";
            this.cbRemoteCapture.UseVisualStyleBackColor = true;
            this.cbRemoteCapture.CheckedChanged += new System.EventHandler(this.cbRemoteCapture_CheckedChanged);
            // 
            // cbIP
            // 
            this.cbIP.FormattingEnabled = true;
            this.cbIP.Location = new System.Drawing.Point(82, 64);
            this.cbIP.Name = "cbIP";
            this.cbIP.Size = new System.Drawing.Size(206, 21);
            this.cbIP.TabIndex = 14;
            this.cbIP.TextChanged += new System.EventHandler(this.cbIP_TextChanged);
            // 
            // cbFilter
            // 
            this.cbFilter.FormattingEnabled = true;
            this.cbFilter.Items.AddRange(new object[] {
            "udp and src port 2152 and dst port 2152",
            "tcp",
            "udp",
            "port 80",
            "icmp",
            "ip host 192.168.0.1",
            "ip6 host fe80::1",
            "dst host 192.168.0.1",
            "src host 192.168.0.1",
            "dst port 5060 and udp",
            "arp"});
            this.cbFilter.Location = new System.Drawing.Point(81, 136);
            this.cbFilter.Name = "cbFilter";
            this.cbFilter.Size = new System.Drawing.Size(406, 21);
            this.cbFilter.TabIndex = 13;
            this.cbFilter.Text = "udp and src port 2152 and dst port 2152";
            this.cbFilter.Validating += new System.ComponentModel.CancelEventHandler(this.cbFilter_Validating);
            // 
            // lbFilter
            // 
            this.lbFilter.AutoSize = true;
            this.lbFilter.Location = new System.Drawing.Point(35, 139);
            this.lbFilter.Name = "lbFilter";
            this.lbFilter.Size = new System.Drawing.Size(32, 13);
            this.lbFilter.TabIndex = 12;
            this.lbFilter.Text = "Filter:";
            this.lbFilter.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // chbPromiscuous
            // 
            this.chbPromiscuous.AutoSize = true;
            this.chbPromiscuous.Checked = true;
            this.chbPromiscuous.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chbPromiscuous.Location = new System.Drawing.Point(319, 66);
            this.chbPromiscuous.Name = "chbPromiscuous";
            this.chbPromiscuous.Size = new System.Drawing.Size(206, 17);
            this.chbPromiscuous.TabIndex = 11;
            this.chbPromiscuous.Text = "Capture packets in promiscuous mode";
            this.chbPromiscuous.UseVisualStyleBackColor = true;
            // 
            // lbIPAddresses
            // 
            this.lbIPAddresses.AutoSize = true;
            this.lbIPAddresses.Location = new System.Drawing.Point(47, 64);
            this.lbIPAddresses.Name = "lbIPAddresses";
            this.lbIPAddresses.Size = new System.Drawing.Size(20, 13);
            this.lbIPAddresses.TabIndex = 3;
            this.lbIPAddresses.Text = "IP:";
            this.lbIPAddresses.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lbInterfaceLabel
            // 
            this.lbInterfaceLabel.AutoSize = true;
            this.lbInterfaceLabel.Location = new System.Drawing.Point(15, 99);
            this.lbInterfaceLabel.Name = "lbInterfaceLabel";
            this.lbInterfaceLabel.Size = new System.Drawing.Size(52, 13);
            this.lbInterfaceLabel.TabIndex = 1;
            this.lbInterfaceLabel.Text = "Interface:";
            this.lbInterfaceLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.gbTest);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(547, 200);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Test";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // gbTest
            // 
            this.gbTest.Controls.Add(this.btStop);
            this.gbTest.Controls.Add(this.btStart);
            this.gbTest.Controls.Add(this.btFileSelection);
            this.gbTest.Controls.Add(this.lbCaptureFile);
            this.gbTest.Controls.Add(this.tbFilePath);
            this.gbTest.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbTest.Location = new System.Drawing.Point(3, 3);
            this.gbTest.Name = "gbTest";
            this.gbTest.Size = new System.Drawing.Size(541, 194);
            this.gbTest.TabIndex = 23;
            this.gbTest.TabStop = false;
            this.gbTest.Text = "Test Current Configuration";
            // 
            // btStop
            // 
            this.btStop.Enabled = false;
            this.btStop.Location = new System.Drawing.Point(385, 79);
            this.btStop.Name = "btStop";
            this.btStop.Size = new System.Drawing.Size(75, 23);
            this.btStop.TabIndex = 19;
            this.btStop.Text = "Stop";
            this.btStop.UseVisualStyleBackColor = true;
            this.btStop.Click += new System.EventHandler(this.btStop_Click);
            // 
            // btStart
            // 
            this.btStart.Location = new System.Drawing.Point(274, 79);
            this.btStart.Name = "btStart";
            this.btStart.Size = new System.Drawing.Size(75, 23);
            this.btStart.TabIndex = 18;
            this.btStart.Text = "Start";
            this.btStart.UseVisualStyleBackColor = true;
            this.btStart.Click += new System.EventHandler(this.btStart_Click);
            // 
            // btFileSelection
            // 
            this.btFileSelection.Location = new System.Drawing.Point(466, 32);
            this.btFileSelection.Name = "btFileSelection";
            this.btFileSelection.Size = new System.Drawing.Size(25, 23);
            this.btFileSelection.TabIndex = 17;
            this.btFileSelection.Text = "...";
            this.btFileSelection.UseVisualStyleBackColor = true;
            this.btFileSelection.Click += new System.EventHandler(this.btFileSelection_Click);
            // 
            // lbCaptureFile
            // 
            this.lbCaptureFile.AutoSize = true;
            this.lbCaptureFile.Location = new System.Drawing.Point(49, 37);
            this.lbCaptureFile.Name = "lbCaptureFile";
            this.lbCaptureFile.Size = new System.Drawing.Size(54, 13);
            this.lbCaptureFile.TabIndex = 16;
            this.lbCaptureFile.Text = "Save File:";
            this.lbCaptureFile.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // tbFilePath
            // 
            this.tbFilePath.Location = new System.Drawing.Point(117, 35);
            this.tbFilePath.Name = "tbFilePath";
            this.tbFilePath.Size = new System.Drawing.Size(343, 20);
            this.tbFilePath.TabIndex = 15;
            // 
            // saveFileDialogMain
            // 
            this.saveFileDialogMain.FileName = "test";
            this.saveFileDialogMain.Filter = "pcap files (*.pcap)|*.pcap|All files (*.*)|*.*";
            // 
            // EthernetPacketLoggingEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(556, 270);
            this.Controls.Add(this.tcMain);
            this.Controls.Add(this.btCancel);
            this.Controls.Add(this.btOK);
            this.Name = "EthernetPacketLoggingEditor";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ethernet Packet Logging Editor";
            this.Load += new System.EventHandler(this.EthernetPacketLoggingEditor_Load);
            this.tcMain.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.gbConfiguration.ResumeLayout(false);
            this.gbConfiguration.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.gbTest.ResumeLayout(false);
            this.gbTest.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btCancel;
        private System.Windows.Forms.Button btOK;
        private System.Windows.Forms.TabControl tcMain;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox gbConfiguration;
        private System.Windows.Forms.ComboBox cbFilter;
        private System.Windows.Forms.Label lbFilter;
        private System.Windows.Forms.CheckBox chbPromiscuous;
        private System.Windows.Forms.Label lbIPAddresses;
        private System.Windows.Forms.Label lbInterfaceLabel;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.GroupBox gbTest;
        private System.Windows.Forms.Button btStop;
        private System.Windows.Forms.Button btStart;
        private System.Windows.Forms.Button btFileSelection;
        private System.Windows.Forms.Label lbCaptureFile;
        private System.Windows.Forms.TextBox tbFilePath;
        private System.Windows.Forms.ComboBox cbIP;
        private System.Windows.Forms.CheckBox cbRemoteCapture;
        private System.Windows.Forms.Label lbInterfaceDes;
        private System.Windows.Forms.TextBox tbPort;
        private System.Windows.Forms.Label lbPort;
        private System.Windows.Forms.TextBox tbIP;
        private System.Windows.Forms.Label lbHost;
        private System.Windows.Forms.Button btConnectRemote;
        private System.Windows.Forms.SaveFileDialog saveFileDialogMain;
    }
}
