/*
 * Edits an Ethernet packet capture configuration and stores it as XML in Content. On Load, a
 * non-empty Content is deserialized and the form restores local or remote mode; otherwise local
 * interfaces are listed. deviceList holds the capture devices found locally or on a remote server.
 * Both the IP combo box and GetDeviceByIP read from it, so an interface is chosen by the text of
 * one of its IP addresses. The Test tab starts and stops a capture to a file, and testStarted lets
 * OK and Cancel stop a running capture before closing. OK builds a fresh configuration from the
 * controls and serializes it into Content.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DLTestCaseSteps.Interfaces;
using PcapService = DevelopmentLibraryServices.SS.Network.RTPUtil.PcapService;

namespace DLTestCaseSteps.LoggingSteps
{
    public partial class EthernetPacketLoggingEditor : Form, IEditorForm
    {
        #region Private Fields
        /// <summary>
        /// Cleared by both initializers and replaced outright when a remote server answers, so code
        /// that holds a reference to the old list will not see new devices.
        /// </summary>
        List<SharpPcap.LibPcap.LibPcapLiveDevice> deviceList = new List<SharpPcap.LibPcap.LibPcapLiveDevice>();

        // Whether the test has been started.
        private bool testStarted = false;

        private DTO.EthernetPacketLoggingConfiguration loggingConfig = new DTO.EthernetPacketLoggingConfiguration();

        /// <summary>
        /// An empty string means there is no saved configuration, and the Load handler tests for
        /// exactly that.
        /// </summary>
        private string content = "";
        #endregion
        #region Public Fields
        public DTO.EthernetPacketLoggingConfiguration LoggingConfig 
        {
            get { return loggingConfig; }
            set { loggingConfig = value; }
        }
        #endregion
        #region Public Methods
        public EthernetPacketLoggingEditor()
        {
            InitializeComponent();
        }

        public string Content
        {
            get
            {
                return this.content;
            }
            set
            {
                this.content = value;
            }
        }
        #endregion
        #region Private Methods
        private void ChangeRemoteVisibility(bool visible)
        {
            lbHost.Visible = visible;
            tbIP.Visible = visible;
            lbPort.Visible = visible;
            tbPort.Visible = visible;
            btConnectRemote.Visible = visible;
        }

        /// <summary>
        /// Resets only the controls. deviceList is left as it is, so GetDeviceByIP can still match
        /// the old devices until a list is rebuilt.
        /// </summary>
        private void Initialize()
        {
            cbIP.Items.Clear();
            cbIP.Text = "";
            lbInterfaceDes.Text = "";
        }

        private void InitializeLocal()
        {
            deviceList.Clear();
            SharpPcap.CaptureDeviceList devices = PcapService.Service.GetInterfaceDevices();
            // Refresh re-enumerates the interfaces before they are copied, so the list reflects
            // the adapters present now.
            devices.Refresh();
            if (devices != null)
            {
                foreach (SharpPcap.LibPcap.LibPcapLiveDevice dev in devices)
                {
                    deviceList.Add(dev);
                }
            }
            ShowIPList();
        }
        /// <summary>
        /// The connection runs on its own thread with a 3000 ms wait, so a host that does not
        /// respond cannot block the form for longer. The message appears only when no devices
        /// arrived and the thread is still running. A thread that finished with no devices shows
        /// nothing. A thread still running after the wait can still replace deviceList later.
        /// </summary>
        private void InitializeRemote()
        {
            deviceList.Clear();
            try
            {
                Thread thread = new Thread(new ThreadStart(ConnectToRemotePcapServer));
                thread.Start();
                thread.Join(3000);
                if (deviceList.Count.Equals(0) && thread.ThreadState != ThreadState.Stopped)
                {
                    MessageBox.Show("Make Sure the WinPcap Remote Packet Capture Service has been Configured and Started on the Target Host", "Error", MessageBoxButtons.OK);
                }
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message);
            }

            if (deviceList != null)
            {
                ShowIPList();
            }
        }
        private void ConnectToRemotePcapServer()
        {
            try
            {
                // Any failure, such as non-numeric port text or a port above 32767 for
                // Int16.Parse, is swallowed and leaves deviceList as the list that was just
                // cleared.
                deviceList = PcapService.Service.GetRemoteInterfaceDevices(tbIP.Text, Int16.Parse(tbPort.Text));
            }
            catch
            { 
            }
        }
        /// <summary>
        /// Applies the same address filter as ShowIPList, so every listed entry resolves to its
        /// device. The match is an exact string comparison, so text with extra spaces or an address
        /// no device has returns null.
        /// </summary>
        private SharpPcap.LibPcap.LibPcapLiveDevice GetDeviceByIP(string ip)
        {
            if (deviceList.Count != 0)
            {
                foreach (SharpPcap.LibPcap.LibPcapLiveDevice dev in deviceList)
                {
                    if (dev.Addresses.Count > 0)
                    {
                        foreach (SharpPcap.LibPcap.PcapAddress pa in dev.Addresses)
                        {
                            if (pa.Addr.ipAddress != null && !pa.Addr.ipAddress.IsIPv6LinkLocal)
                            {
                                if (pa.Addr.ipAddress.ToString().Equals(ip))
                                {
                                    return dev;
                                }
                            }
                        }
                    }
                }
                return null;
            }
            else
            {
                return null;
            }
        }
        /// <summary>
        /// With no devices the combo box is left untouched. Selecting index 0 raises TextChanged,
        /// which fills in the interface description.
        /// </summary>
        private void ShowIPList()
        {
            if (deviceList.Count > 0)
            {
                cbIP.Items.Clear();

                foreach (SharpPcap.LibPcap.LibPcapLiveDevice dev in deviceList)
                {
                    if (dev.Addresses.Count > 0)
                    {
                        foreach (SharpPcap.LibPcap.PcapAddress pa in dev.Addresses)
                        {
                            if (pa.Addr.ipAddress != null && !pa.Addr.ipAddress.IsIPv6LinkLocal)
                            {
                                cbIP.Items.Add(pa.Addr.ipAddress.ToString());
                            }
                        }
                    }
                }

                if (cbIP.Items.Count > 0)
                {
                    cbIP.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Passing true sets the idle state and false the capturing state. Stop is always enabled
        /// opposite to every other control, so only one of Start and Stop can be used.
        /// </summary>
        private void ChangeControlStatus(bool enabeled)
        {
            btStart.Enabled = enabeled;

            cbRemoteCapture.Enabled = enabeled;
            cbIP.Enabled = enabeled;
            cbFilter.Enabled = enabeled;
            chbPromiscuous.Enabled = enabeled;
            btFileSelection.Enabled = enabeled;
            tbFilePath.Enabled = enabeled;
            btStop.Enabled = !enabeled;

            tbIP.Enabled = enabeled;
            tbPort.Enabled = enabeled;
            btConnectRemote.Enabled = enabeled;
        }

        /// <summary>
        /// The device is found again from the current IP text, which cannot change during a capture
        /// because the combo box is disabled. If no device matches, testStarted stays true and the
        /// controls stay locked.
        /// </summary>
        private void StopTest()
        {
            SharpPcap.LibPcap.LibPcapLiveDevice dev = GetDeviceByIP(cbIP.Text);
            if (dev != null)
            {
                PcapService.Service.StopCaptureToFile(dev);
                testStarted = false;
                ChangeControlStatus(true);
            }
        }

        private void EthernetPacketLoggingEditor_Load(object sender, EventArgs e)
        {
            Initialize();

            if (!Content.Equals(""))
            {
                LoggingConfig = Util.XmlSerializerService.Service.Deserialize<DTO.EthernetPacketLoggingConfiguration>(Content);
                // The order matters. In each branch the device list is filled before cbIP.Text is
                // set, so TextChanged can find the device and show its description. In the remote
                // branch, tbIP and tbPort are set before InitializeRemote, which reads them.
                if (LoggingConfig.CaptureType == DTO.CaptureType.Local)
                {
                    // The box starts unchecked, so setting it false raises no CheckedChanged
                    // event; InitializeLocal is therefore called explicitly.
                    cbRemoteCapture.Checked = false;
                    InitializeLocal();
                    cbIP.Text = LoggingConfig.IPAddress;
                }
                else
                {
                    cbRemoteCapture.Checked = true;
                    tbIP.Text = LoggingConfig.RemoteConfig.RemoteIP;
                    tbPort.Text = LoggingConfig.RemoteConfig.RemotePort;
                    InitializeRemote();
                    cbIP.Text = LoggingConfig.IPAddress;
                }

                chbPromiscuous.Checked = LoggingConfig.IsPromiscuousMode;
                cbFilter.Text = LoggingConfig.Filter;
            }
            else
            {
                InitializeLocal();
            }
        }

        private void btOK_Click(object sender, EventArgs e)
        {
            // A new object is used so that remote settings from a loaded configuration do not
            // carry over into a Local one.
            LoggingConfig = new DTO.EthernetPacketLoggingConfiguration();
            if (!cbRemoteCapture.Checked)
            {
                LoggingConfig.CaptureType = DTO.CaptureType.Local;
            }
            else
            {
                LoggingConfig.CaptureType = DTO.CaptureType.Remote;
                LoggingConfig.RemoteConfig.RemoteIP = this.tbIP.Text;
                LoggingConfig.RemoteConfig.RemotePort = this.tbPort.Text;
            }

            LoggingConfig.IPAddress = cbIP.Text;

            LoggingConfig.Filter = cbFilter.Text;

            LoggingConfig.IsPromiscuousMode = chbPromiscuous.Checked;

            // Content is written before any running test is stopped, so a stop that fails cannot
            // keep the settings from being saved.
            Content = Util.XmlSerializerService.Service.Serialize(LoggingConfig);
            if (testStarted)
            {
                StopTest();
            }
            this.Close();
        }

        private void btCancel_Click(object sender, EventArgs e)
        {
            if (testStarted)
            {
                StopTest();
            }
            this.Close();
        }
        #endregion
        #region Event Handlers
        /// <summary>
        /// Unchecking reloads the local interfaces at once. Checking only shows the host and port
        /// fields, and the remote list loads when Connect is clicked.
        /// </summary>
        private void cbRemoteCapture_CheckedChanged(object sender, EventArgs e)
        {
            if (cbRemoteCapture.Checked)
            {
                ChangeRemoteVisibility(true);
            }
            else
            {
                ChangeRemoteVisibility(false);
                InitializeLocal();
            }
        }

        private void btConnectRemote_Click(object sender, EventArgs e)
        {
            Initialize();
            InitializeRemote();
        }

        private void cbIP_TextChanged(object sender, EventArgs e)
        {
            // Clearing the text leaves the previous description shown.
            if (!cbIP.Text.Equals(""))
            {
                SharpPcap.LibPcap.LibPcapLiveDevice dev = GetDeviceByIP(cbIP.Text);
                if (dev != null)
                {
                    lbInterfaceDes.Text = dev.Description;
                }
                else
                {
                    lbInterfaceDes.Text = "";
                }
            }
        }

        private void btFileSelection_Click(object sender, EventArgs e)
        {
            if (saveFileDialogMain.ShowDialog() == DialogResult.OK)
            {
                tbFilePath.Text = saveFileDialogMain.FileName;
            }
        }

        /// <summary>
        /// The IP is checked first and then the file path, each with its own message. If no device
        /// matches the IP text, nothing happens and no message is shown.
        /// </summary>
        private void btStart_Click(object sender, EventArgs e)
        {
            if (cbIP.Text.Equals(""))
            {
                MessageBox.Show("Please Choose Network Interface by IP Address Before Started Testing");
            }
            else
            {
                if (tbFilePath.Text.Equals(""))
                {
                    MessageBox.Show("Please Specify the Path to Save the Captured File");
                }
                else
                {
                    SharpPcap.LibPcap.LibPcapLiveDevice dev = GetDeviceByIP(cbIP.Text);
                    if (dev != null)
                    {
                        // Both NoCapture flags are always set, and Promiscuous is added only when
                        // the check box is ticked. If StartCaptureToFile throws, testStarted stays
                        // false and the controls stay enabled.
                        SharpPcap.DeviceModes flag = SharpPcap.DeviceModes.NoCaptureRemote | SharpPcap.DeviceModes.NoCaptureLocal;
                        if (chbPromiscuous.Checked)
                        {
                            flag = flag | SharpPcap.DeviceModes.Promiscuous;
                        }
                        try
                        {
                            PcapService.Service.StartCaptureToFile(dev, tbFilePath.Text, -1, flag, cbFilter.Text, 1000);
                            testStarted = true;
                            ChangeControlStatus(false);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(ex.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
        }

        private void btStop_Click(object sender, EventArgs e)
        {
            StopTest();
        }

        private void cbFilter_Validating(object sender, CancelEventArgs e)
        {
            string error;
            // CheckFilter reports a problem through error. A non-null error cancels validation,
            // which keeps focus in the filter box until the text is valid.
            SharpPcap.LibPcap.PcapDevice.CheckFilter(cbFilter.Text, out error);
            if (error != null)
            {
                MessageBox.Show(error, "Filter Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }
        #endregion
    }
}
