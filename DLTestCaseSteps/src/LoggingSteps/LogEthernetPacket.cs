/*
 * Drives a packet capture that writes to a pcap file through the shared PcapService instance, as a
 * logging step of a test case. StartLogging either starts the capture, after loading the step's
 * XML content into an EthernetPacketLoggingConfiguration and matching a capture device by IP
 * address, or stops it when logging is disabled. Devices come from the local interface list or,
 * for remote capture, from a worker thread that queries a remote capture server. Setting Done
 * stops any capture still running, and each new capture file gets a numbered name in the test
 * case's result folder.
 */
using System;
using System.Net;
using System.ComponentModel;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Windows.Forms.Design;
using System.IO;
using DLTestCase;
using DLTestCaseSteps.DTO;
using DLTestCaseSteps;
using DLTestCaseSteps.Util;
using DevelopmentLibraryServices;
using DLTestCaseSteps.Interfaces;
using SharpPcap;
using SharpPcap.LibPcap;
using PacketDotNet;
using System.Threading;
using PcapService = DevelopmentLibraryServices.SS.Network.RTPUtil.PcapService;

namespace DLTestCaseSteps.LoggingSteps
{
    public class LogEthernetPacket : LoggingStepWithEditorBase
    {
        private string resultDirectoryName = "EthernetPacketLog";
        private string resultFileName = "EthernetPacket";
        /// <summary>
        /// Filled by GetCurrentDevice, either directly from the local interface list or by
        /// ConnectToRemotePcapServer replacing it on a worker thread; it is cleared at the start of
        /// each lookup.
        /// </summary>
        List<LibPcapLiveDevice> deviceList = new List<LibPcapLiveDevice>();

        private EthernetPacketLoggingConfiguration loggingConfig = null;
        /// <summary>
        /// Capture timeout in seconds, handed unchanged to StartCaptureToFile.
        /// </summary>
        private int timeout = 30;
        /// <summary>
        /// Chooses the branch taken by StartLogging: true starts a capture, false stops one.
        /// </summary>
        private bool loggingEnabled = false;
        private bool done = false;

        /// <summary>
        /// Gets or sets Ethernet Packet Logging Configuration
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public EthernetPacketLoggingConfiguration LoggingConfig { get => loggingConfig; set => loggingConfig = value; }

        /// <summary>
        /// Set Os Ethernet Packet Logging Time out (in Seconds)
        /// </summary>
        [Description("In Seconds")]
        [Category("Options")]
        public int Timeout { get => timeout; set => timeout = value; }

        /// <summary>
        /// Enable or Disable Ethernet Packet Logging
        /// </summary>
        [Category("Options")]
        public bool LoggingEnabled { get => loggingEnabled; set => loggingEnabled = value; }

        public override IEditorForm CreateEditorForm()
        {
            IEditorForm editor = new EthernetPacketLoggingEditor();

            return editor;
        }
       

        //should stop Logging when TC Terminates
        private void OnTestCaseTerminating()
        {
            // The service is shared, so stopping is skipped when no capture is running;
            // StartLogging uses the same flag to avoid starting a second capture.
            if (!PcapService.Service.IsLoggingStopped)
            {
                TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Stopping Ethernet Packet Logging...");
                PcapService.Service.StopCaptureToFile();
            }
        }

        /// <summary>
        /// The getter always reports true and the stored value is never read back; assigning any
        /// value, true or false, stops a running capture.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public override bool Done
        {
            get
            {
                return true;
            }
            set
            {
                done = value;

                //Terminate Ethernet Packet Logging
                OnTestCaseTerminating();
            }
        }

        

        //starts or stops Ethernet Logging for this Ethernet Packet Log step
        public override DLSResultEnum StartLogging()
        {
            try
            {
                if (loggingEnabled)
                {
                    // A capture already in progress on the shared service counts as success, and
                    // the configuration is not reloaded in that case.
                    if (!PcapService.Service.IsLoggingStopped)
                    {
                        //logging has been started, no need to start it again
                        return DLSResultEnum.Pass;
                    }

                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Starting Ethernet Packet Logging...");

                    //Load the ethernet configuration
                    if (!StepContent.Equals(""))
                    {
                        // Non-empty step content replaces LoggingConfig; with empty content the
                        // value already set through the property is kept, and the null check below
                        // catches the case where neither exists.
                        LoggingConfig = XmlSerializerService.Service.Deserialize<EthernetPacketLoggingConfiguration>(StepContent);
                    }

                    if (LoggingConfig == null)
                    {
                        TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "LoggingConfig Object is NULL");
                        return DLSResultEnum.Fail;
                    }


                    LibPcapLiveDevice device = GetCurrentDevice();
                    if (device != null)
                    {
                        // Both NoCapture flags are always set; Promiscuous is added only when the
                        // configuration asks for it.
                        DeviceModes flag = DeviceModes.NoCaptureRemote | DeviceModes.NoCaptureLocal;

                        if (this.LoggingConfig.IsPromiscuousMode) { flag |= DeviceModes.Promiscuous; }
                        string filepath = GetLogFileFullPath();
                        PcapService.Service.StartCaptureToFile(device, filepath, Timeout, flag, LoggingConfig.Filter);
                    }
                    else
                    {
                        // A missing device only posts a warning; the method still falls through to
                        // return Pass.
                        TCRef.PostMessage(BaseTestCase.eEvents.WARNING, "Unable to find ethernet capture device ("+ LoggingConfig.IPAddress + "). Ethernet logging failed to start.");
                    }
                }
                else
                {
                    // Errors while stopping are swallowed, so disabling logging passes even when
                    // nothing was being captured.
                    TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Stopping Ethernet Packet Logging...");
                    try
                    {
                        PcapService.Service.StopCaptureToFile();
                    }
                    catch
                    {
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from loading the configuration, finding the device, creating the
                // result folder or starting the capture ends the step as Fail, with the full
                // exception text posted.
                TCRef.PostMessage(BaseTestCase.eEvents.ERROR, ex.ToString());
                return DLSResultEnum.Fail;
            }
            return DLSResultEnum.Pass;
        }

        //Get the capture device based on the configurations
        private LibPcapLiveDevice GetCurrentDevice()
        {
            LibPcapLiveDevice device = null;
            deviceList.Clear();
            // Local capture lists this machine's interfaces; every other capture type asks the
            // remote server.
            if (LoggingConfig.CaptureType == CaptureType.Local)
            {
                CaptureDeviceList devices = PcapService.Service.GetInterfaceDevices();

                if (devices != null)
                {
                    foreach(LibPcapLiveDevice dev in devices)
                    {
                        deviceList.Add(dev);
                    }
                }
            }
            else
            {
                // The remote query runs on its own thread so that a server which does not answer
                // holds up the step for no longer than the 3000 ms join.
                Thread t = new Thread(new ThreadStart(ConnectToRemotePcapServer));
                t.Start();
                t.Join(3000);

                // The error is posted only when the list is still empty and the thread has not
                // finished, meaning the wait ran out; a query that finished with no devices, or
                // threw and was swallowed, falls through to the lookup and yields null.
                if (deviceList.Count.Equals(0) && (t.ThreadState != ThreadState.Stopped))
                {
                    TCRef.PostMessage(BaseTestCase.eEvents.ERROR, "Make Sure the WinPcap Remote Packet Capture Service has been Configured and Started on the Target Host");
                }
                
            }


            // In both local and remote modes the device is chosen by matching the configured IP
            // address.
            device = GetDeviceByIP(deviceList, LoggingConfig.IPAddress);


            return device;
        }

        private void ConnectToRemotePcapServer()
        {
            try
            {
                // The port string must parse as a short; a parse error or a failed query is
                // swallowed and leaves the list as GetCurrentDevice cleared it, empty.
                deviceList = PcapService.Service.GetRemoteInterfaceDevices(LoggingConfig.RemoteConfig.RemoteIP, short.Parse(LoggingConfig.RemoteConfig.RemotePort));
            }
            catch
            {
                
            }
        }

        /// <summary>
        /// Returns the first device with an address whose text form equals ip, skipping entries
        /// without an IP address and IPv6 link-local addresses; an empty list or no match gives
        /// null. The parameter hides the deviceList field of the same name.
        /// </summary>
        private LibPcapLiveDevice GetDeviceByIP(List<LibPcapLiveDevice> deviceList, String ip)
        {
            if (deviceList.Count != 0)
            {
                foreach (LibPcapLiveDevice device in deviceList)
                {
                    if (!device.Addresses.Count.Equals(0))
                    {
                        foreach (PcapAddress address in device.Addresses)
                        {
                            if (address.Addr.ipAddress != null && !address.Addr.ipAddress.IsIPv6LinkLocal)
                            {
                                // Matching is on the exact string form, so the configured value
                                // must be written the way IPAddress.ToString() formats it.
                                if (address.Addr.ipAddress.ToString().Equals(ip))
                                {
                                    return device;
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

        //Get the end result report file name
        private String GetLogFileFullPath()
        {
            String resultDirectory = TCRef.ResultFolder + "\\" + resultDirectoryName;
            if (!Directory.Exists(resultDirectory))
            {
                Directory.CreateDirectory(resultDirectory);
            }

            // The file number is the count of .pcap files already in the folder, top level only:
            // with two present, the new file is EthernetPacket2.pcap.
            String[] fileList = Directory.GetFiles(resultDirectory, "*.pcap", SearchOption.TopDirectoryOnly);
            String resultFile = resultFileName + fileList.Length.ToString() + ".pcap";


            return resultDirectory + "\\" + resultFile;
        }
    }
}
