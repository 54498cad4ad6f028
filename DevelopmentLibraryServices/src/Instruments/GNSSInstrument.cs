/*
 * Controls a GNSS simulator through the GPSSimulator driver object held in m_SimGenObj, and
 * exposes it as the instrument instance. Connect opens the driver link unless validation mode is
 * active, reads the status in all modes, and marks the platform and simulator available on DLSRef.
 * EnsureIdle stops a running simulation. When an HSD file path is configured, it first sends a
 * stop text over local UDP and then calls the driver's Stop.
 */
using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using Miroria.Drivers.GPSSimulator;
using DevelopmentLibraryServices.SS.Location;
using System.Text;
using System.Linq;

namespace DevelopmentLibraryServices.Instruments
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class GNSSInstrument : BaseInstrument
    {
        /// <summary>
        /// Not serialized, so a deserialized instance has no driver object until InstrumentInstance
        /// is set.
        /// </summary>
        [NonSerialized]
        internal GPSSimulator m_SimGenObj = null;
        private int portNum;

        [NonSerialized]
        DLSMain DLSRef;

        public enum applicationTypes { SimGEN, SimReplayPlus }

        public GNSSInstrument(DLSMain DLSRef)
        {
            this.DLSRef = DLSRef;
            m_SimGenObj = new GPSSimulator();
        }

        /// <summary>
        /// Drops the driver reference when the instrument is finalized.
        /// </summary>
        ~GNSSInstrument()
        {
            this.m_SimGenObj = null;
        }

        public override void Connect()
        {
            SIMGENDRVLib.ConnectionStatus connStatus = new SIMGENDRVLib.ConnectionStatus();

            try
            {
                // In validation mode no link is opened, but the status query and flags below still
                // run.
                if (DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    m_SimGenObj.Connect(this.IPAddress, this.portNum);
                }

                m_SimGenObj.GetConnectionStatus(ref connStatus);

                // These flags are set only when both driver calls returned without throwing.
                DLSRef.m_PlatformConnectedFlag = true;
                DLSRef.IsSimGenAvailable = true;
            }
            catch (Exception ex)
            {
                if (m_SimGenObj != null)
                {
                    // After a failed Connect the driver reference is null, so EnsureIdle and
                    // InstrumentInstance see no simulator until a new object is assigned.
                    m_SimGenObj = null;
                }

                DLSMain.InstrumentAPITrace("GNSS Connect : Error While Connecting ... ");
                throw new DLSException("GNSS Connect Error: " + ex.Message, ex);
            }
        }

        public override void EnsureIdle()
        {
            try
            {
                SIMGENDRVLib.ConnectionStatus status = new SIMGENDRVLib.ConnectionStatus();
                m_SimGenObj.GetConnectionStatus(ref status);
                DLSMain.InstrumentAPITrace("GNSS Ensure Idle : the connecting status is: " + status);
                // A stop is attempted only for a connected simulator whose status is RUNNING; any
                // other state leaves it untouched.
                if (status == SIMGENDRVLib.ConnectionStatus.CONNECTED)
                {
                    SIMGENDRVLib.SimStatusType hrd = SIMGENDRVLib.SimStatusType.CW;
                    m_SimGenObj.GetStatus(ref hrd);

                    if (hrd == SIMGENDRVLib.SimStatusType.RUNNING)
                    {
                        string hsdpath = DLSRef.SS.Location.ConfigureHLTSParameters.HsdFilePath;

                        if (!string.IsNullOrEmpty(hsdpath))
                        {
                            BroadcastDataStruct broadcastData;
                            broadcastData.type = 3;
                            broadcastData.text = "STOP_SCENARIO";

                            // Type 3 is appended as text, which gives "STOP_SCENARIO3".
                            string stopEvent = broadcastData.text + broadcastData.type;

                            //Dump it out into the UDP port
                            int sendPort = 11000;
                            System.Net.IPAddress ipAddress = System.Net.IPAddress.Parse("127.0.0.1");
                            Socket sending_socket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                            IPEndPoint sending_end_point = new IPEndPoint(ipAddress, sendPort);

                            byte[] send_buffer = Encoding.ASCII.GetBytes(stopEvent);
                            // Sent as ASCII to port 11000 on the local loopback address; UDP does
                            // not confirm that anything received it.
                            sending_socket.SendTo(send_buffer, sending_end_point);

                            sending_socket.Close();
                        }

                        DLSMain.InstrumentAPITrace("Ensure Idle : Attempting to stop the Simulation ... ");
                        // The driver Stop runs whether or not the UDP message was sent.
                        m_SimGenObj.Stop();
                    }
                }
            }
            catch (Exception ex)
            {
                DLSMain.InstrumentAPITrace("GNSS Simulator Ensure Idle Exception");
                throw new DLSException("Simulation Still Running. Error: " + ex.Message, ex);
            }
        }

        public override void Reset()
        {
        }

        public override void StartCallProcessing()
        {

        }

        public override void StopCallProcessing()
        {

        }

        public override object InstrumentInstance
        {
            get
            {
                return this.m_SimGenObj;
            }

            // The value must be a GPSSimulator. Any other type throws InvalidCastException from
            // the cast.
            set
            {
                this.m_SimGenObj = (GPSSimulator)value;
            }
        }

        private void logEvents(string eventText)
        {
            DLSMain.InstrumentAPITrace("GNSS Simulator : " + eventText);
        }

        /// <summary>
        /// Case-sensitive substring test on process names: "Sim" matches any process whose name
        /// contains it.
        /// </summary>
        private bool IsProcessOpen(string name)
        {
            //here we're going to get a list of all running processes on
            //the computer
            Process[] arrProcesses = Process.GetProcesses();

            for (int i = 0; i < arrProcesses.Length; i++)
            {
                Process p = arrProcesses[i];
                if (p.ProcessName.Contains(name))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
