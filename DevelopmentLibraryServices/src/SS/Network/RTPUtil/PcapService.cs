using System;
using System.Collections.Generic;
using System.Linq;
using SharpPcap;
using SharpPcap.LibPcap;
using System.Threading;
using System.Net;
using System.IO;

namespace DevelopmentLibraryServices.SS.Network.RTPUtil
{
    /// <summary>
    /// Service class encapsulate all the SharpPcap library's internal class.
    /// Ported to SharpPcap 6: live devices are
    /// LibPcapLiveDevice, open flags are DeviceModes, remote devices come from an rpcap source.
    /// libpcap opens files by the path as given, so a Windows separator becomes this system's.
    /// </summary>
    internal sealed class PcapService
    {
	    /// <summary>
	    /// The constructor is private so the only instance is the one handed out by Service.
	    /// </summary>
	    private PcapService()
        {
        }

        internal static PcapService Service
        {
            get
            {
                // Every caller shares this one instance, so the capture state below is
                // process-wide and one capture at a time is tracked.
                return SingletonProvider<PcapService>.Instance;
            }
        }

        /// <summary>
        /// Null when capturing without a file; packets are then received but not written anywhere.
        /// </summary>
        private CaptureFileWriterDevice captureFileWriter = null;
        /// <summary>
        /// Starts true so a stop request before any capture does nothing.
        /// </summary>
        private bool isLoggingStopped = true;
        internal bool IsLoggingStopped
        {
            get
            {
                return isLoggingStopped;
            }
            set
            {
                isLoggingStopped = value;
            }
        }

        /// <summary>
        /// Counts the captures started, so a timed stop knows whether its capture is still current.
        /// </summary>
        private int captureNumber = 0;

        private LibPcapLiveDevice currentDevice = null;
        internal LibPcapLiveDevice CurrentDevice
        {
            get
            {
                return currentDevice;
            }
            set
            {
                currentDevice = value;
            }
        }

        internal CaptureDeviceList GetInterfaceDevices()
        {
            return CaptureDeviceList.Instance;
        }

        /// <summary>
        /// IPAddress.Parse throws FormatException on a malformed address and ArgumentNullException
        /// on null, before any remote lookup is made.
        /// </summary>
        internal List<LibPcapLiveDevice> GetRemoteInterfaceDevices(string remoteIP, short remotePort = 2002)
        {
            IPAddress ip = IPAddress.Parse(remoteIP);

            return PcapInterface.GetAllPcapInterfaces(new IPEndPoint(ip, remotePort), null).Select(i => new LibPcapLiveDevice(i)).ToList();
        }

        /// <summary>
        /// Start to capture the packets and write files
        /// </summary>
        internal void StartCaptureToFile(LibPcapLiveDevice device, string filePath = "", int durationInSeconds = -1,
            DeviceModes flags = DeviceModes.Promiscuous | DeviceModes.NoCaptureRemote | DeviceModes.NoCaptureLocal,
            string filter = "", int readTimeout = 1000)
        {
            if (null == device)
            {
                return;
            }

            // The handler is attached before Open and StartCapture so no packet arriving after
            // capture begins is missed. Close drops it, but a start that threw (a bad filter or
            // file) left it attached, so it is removed first to write each packet once.
            device.OnPacketArrival -= new PacketArrivalEventHandler(device_OnPacketArrival);
            device.OnPacketArrival += new PacketArrivalEventHandler(device_OnPacketArrival);

            // NoCaptureLocal and NoCaptureRemote are WinPcap/Npcap open flags that libpcap does
            // not offer; elsewhere the device opens without them.
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                flags &= ~(DeviceModes.NoCaptureLocal | DeviceModes.NoCaptureRemote);
            device.Open(flags, readTimeout);

            // An empty filter string is passed through as is, and the device's filter is set from
            // it.
            device.Filter = filter;

            // filePath must not be null: Equals on a null reference throws NullReferenceException
            // here.
            if (!filePath.Equals(""))
            {
                // The writer is created after Open because it is built from the opened device.
                captureFileWriter = new CaptureFileWriterDevice(filePath.Replace('\\', Path.DirectorySeparatorChar));
                captureFileWriter.Open(device);
            }
            else
            {
                captureFileWriter = null;
            }
            device.StartCapture();

            // CurrentDevice and the stopped flag are set only after capture starts, so a failed
            // Open or StartCapture leaves the previous state untouched.
            CurrentDevice = device;
            IsLoggingStopped = false;
            captureNumber++;

            // Zero or a negative duration means capture runs until StopCaptureToFile is called.
            if (durationInSeconds > 0)
            {
                ParameterizedThreadStart threadStar = new ParameterizedThreadStart(WaitForTimeout);
                // A foreground thread is used, so the process stays alive until the timed stop
                // runs.
                Thread waitThread = new Thread(threadStar);
                waitThread.Start(new int[] { durationInSeconds, captureNumber });
            }
        }

        private void WaitForTimeout(object durationAndCapture)
        {
            int[] timer = (int[])durationAndCapture;
            // The product of seconds and 1000 overflows int above about 2147483 seconds, roughly
            // 24.8 days.
            Thread.Sleep(timer[0] * 1000);
            // Stops the capture only while it is still the one that started the timer; one
            // stopped by hand and followed by a new capture leaves the new one running.
            if (timer[1] == captureNumber)
            {
                StopCaptureToFile(CurrentDevice);
            }
        }

        private void device_OnPacketArrival(object sender, PacketCapture e)
        {
            if (null != captureFileWriter)
            {
                // Write the packet to the file
                captureFileWriter.Write(e.GetPacket());
            }
        }

        /// <summary>
        /// Stop current caturing and close the file.
        /// </summary>
        internal void StopCaptureToFile(LibPcapLiveDevice device = null)
        {
            // Serialises the timer-thread stop against an explicit stop, so the device and file
            // are closed only once.
            lock (this)
            {
                // A second stop call finds the flag already set and returns without closing
                // anything.
                if (!IsLoggingStopped)
                {
                    try
                    {
                        // Close the pcap device
                        if (device != null)
                        {
                            device.Close();
                        }
                        else
                        {
                            if (null != CurrentDevice)
                            {
                                CurrentDevice.Close();
                            }
                        }

                        if (null != captureFileWriter)
                        {
                            captureFileWriter.Close();
                        }
                    }
                    catch { }
                    finally
                    {
                        // Runs even if a Close throws, so the state is always reset and a later
                        // capture can start.
                        IsLoggingStopped = true;
                        captureFileWriter = null;
                        CurrentDevice = null;
                    }
                }
            }
        }

        /// <summary>
        /// Start to cap reading file and register the handler for reading event.
        /// </summary>
        internal ICaptureDevice StartToReadCaptureFile(string filePath, PacketArrivalEventHandler handler = null)
        {
            // The file is opened for reading whether or not a handler is given; the caller must
            // close the returned device.
            ICaptureDevice device = new CaptureFileReaderDevice(filePath.Replace('\\', Path.DirectorySeparatorChar));

            device.Open();

            if (null != handler)
            {
                device.OnPacketArrival += handler;

                // With a handler, Capture blocks and delivers every packet in the file before this
                // method returns.
                device.Capture();
            }

            return device;
        }

        /// <summary>
        /// Stop reading the file and release the handler and device.
        /// </summary>
        internal void StopReadingCaptureFile(ICaptureDevice device, PacketArrivalEventHandler handler = null)
        {
            if (null != handler)
            {
                // The handler is removed before Close so it no longer fires for this device.
                device.OnPacketArrival -= handler;
            }

            device.Close();
        }
    }

    /// <summary>
    /// The SharpPcap 4 form of GetNextPacket that the capture queries read files with: the next
    /// packet, or null at the end of the file.
    /// </summary>
    internal static class CaptureDeviceExtensions
    {
        internal static RawCapture GetNextPacket(this ICaptureDevice device)
        {
            PacketCapture e;
            return device.GetNextPacket(out e) == GetPacketStatus.PacketRead ? e.GetPacket() : null;
        }
    }
}
