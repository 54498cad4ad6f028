using System;

using System.Net;
using System.Net.Sockets;



using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using MiroriaScriptCommandControl;

namespace DevelopmentLibraryServices.Instruments
{
    /// <summary>
    /// Client for the script command service on the handset side, reached over .NET Remoting via
    /// HTTP.
    /// </summary>
    public class CUEScriptInterface : BaseInstrument
    {

        private const string m_ServiceName = "MiroriaScriptCommandService";
        private string m_ClientIPAddress;
        private int m_Port;
        private string m_TimeCmdSentToUE = "";
        private long m_TicksCmdSentToUE;
        private long m_TicksOffset;
        private bool m_ConnectedFlag = false;

        private DLSMain DLSRef;


        //Constructors

        public CUEScriptInterface(DLSMain Instance)
        {
            this.DLSRef = Instance;
            InitializeVars();
        }

        public CUEScriptInterface()
        {
            InitializeVars();
        }

        //InitializeVars

        public void InitializeVars()
        {
            m_Port = 9003;
            m_ClientIPAddress = "192.168.0.61";
            m_ConnectedFlag = false;
        }


        /// <summary>
        /// Sets or gets the TCP or HTTP port where the Service is running.
        /// </summary>
        public string Port
        {
            set
            {
                // int.Parse throws on a non-numeric string, leaving the previous port in place.
                m_Port = int.Parse(value);
            }
            get
            {
                return m_Port.ToString();
            }
        }

        /// <summary>
        /// Sets or gets the IP address where the Service is running.
        /// </summary>
        public string IPAddress
        {
            set
            {
                m_ClientIPAddress = value;
            }
            get
            {
                return m_ClientIPAddress;
            }
        }

        /// <summary>
        /// Name of the service
        /// </summary>
        public string ServiceName
        {
            get
            {
                return m_ServiceName;
            }
        }

        /// <summary>
        /// returns the time that the command was sent to the UE
        /// This can only be used after Send Script Command is called.
        /// </summary>
        public string TimeCmdSentToUE
        {
            get
            {
                return m_TimeCmdSentToUE;
            }
        }

        /// <summary>
        /// returns the number of ticks since January 1, 0001 at 12:00 midnight that the command was sent to the UE.
        /// This can only be used after Send Script Command is called.
        /// </summary>
        public long TickCmdSentToUE
        {
            get
            {
                return m_TicksCmdSentToUE;
            }
        }


        /// <summary>
        /// returns the clocks offset in Ticks that the command was sent to the UE.
        /// This can only be used after Send Script Command is called.
        /// </summary>
        public long TicksOffset
        {
            get
            {
                return m_TicksOffset;
            }
        }


        public override void Connect()
        {
            try
            {
                @DLSMain.InstrumentAPITrace("CUEScriptInterface Connecting to the remote side IP: " + m_ClientIPAddress + "  Port: " + m_Port + "  Service Name: " + m_ServiceName);

                //Stopif started Already
                StopService();

                //Start the Service
                StartService();

                m_ConnectedFlag = true;
            }
            catch (Exception e)
            {

                throw new DLSException("UE script interface, can't connect to the remote service: " + e.ToString());
            }
        }


        public override void Disconnect()
        {
            try
            {
                if (!(m_ConnectedFlag))
                {
                    //nothing to stop
                    return;
                }
                @DLSMain.InstrumentAPITrace("CUEScriptInterface Disconnecting ...");

                StopService();

                // Clearing the proxy forces the next call to rebuild it from the current address
                // and port.
                m_ScriptCommandControl = null;
                m_ConnectedFlag = false;
            }
            catch (Exception e)
            {
                throw new DLSException(e.ToString());
            }
        }


        /// <summary>
        /// A delegation of the C# method SendScriptCommand in IMiroriaScriptCommandControlInterface.
        /// <para>command - command string, e.g. "DBService_Execute('AGPS','SyncMPCGPSTime','');". 
        /// </para><para>timeoutSeconds - timeout in seconds waiting for a response from the target. 
        /// </para><para>You can see the ten fields contained in the Response object after the return
        /// </para>
        /// </summary>


        public void SendScriptCommand(string command, int timeoutSeconds)
        {
            try
            {

                @DLSMain.InstrumentAPITrace("CUEScriptInterface SendScriptCommand  Command: " + command + "  Timeout: " + timeoutSeconds);

                if (m_ScriptCommandControl == null)
                {
                    m_ScriptCommandControl = GetScriptCommandService(m_ClientIPAddress, m_Port);

                }

                // Local time is taken just before the call; the remote tick difference is added to
                // it to estimate when the command reached the device.
                System.DateTime StartUTC = System.DateTime.Now;


                m_ScriptCommandControl.SendScriptCommand(command, timeoutSeconds);

                long tickReceived = m_ScriptCommandControl.ClientTicksCmdReceived;
                long tickSent = m_ScriptCommandControl.ClientTicksCmdSentToUE;

                // Offset is the remote time from receipt to sending to the handset; e.g. received
                // at 1000 and sent at 1500 ticks gives 500, i.e. 50 microseconds.
                m_TicksOffset = tickSent - tickReceived;

                m_TicksCmdSentToUE = StartUTC.Ticks + m_TicksOffset;

                // The hh pattern is the 12-hour clock with no AM/PM marker, so morning and
                // afternoon times print the same.
                m_TimeCmdSentToUE = StartUTC.AddTicks(m_TicksOffset).ToString("yyyy:MM:dd hh:mm:ss fff");

                @DLSMain.InstrumentAPITrace("CUEScriptInterface: Ticksoffset{0},TicksCmdSentToUE{1},TimeCmdSentToUE{2}", m_TicksOffset, m_TicksCmdSentToUE, m_TimeCmdSentToUE);
            }
            catch (Exception e)
            {

                throw new DLSException("Execute Script Command Failed: " + command + "  " + e.ToString());
            }
        }




        /// <summary>
        /// A delegation of the C# method AbortScriptCommand in IMiroriaScriptCommandControlInterface.
        /// </summary>

        public void AbortScriptCommand()
        {
            try
            {

                @DLSMain.InstrumentAPITrace("CUEScriptInterface AbortScriptCommand");

                if (m_ScriptCommandControl == null)
                {
                    m_ScriptCommandControl = GetScriptCommandService(m_ClientIPAddress, m_Port);

                }

                m_ScriptCommandControl.AbortScriptCommand();

            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }


        /// <summary>
        /// A delegation of the C# method StartService in IMiroriaScriptCommandControlInterface.
        /// </summary>
        private void StartService()
        {
            try
            {
                @DLSMain.InstrumentAPITrace("CUEScriptInterface StartService ...");

                if (m_ScriptCommandControl == null)
                {
                    m_ScriptCommandControl = GetScriptCommandService(m_ClientIPAddress, m_Port);

                }

                m_ScriptCommandControl.StartService(m_ServiceName);


            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }


        /// <summary>
        /// A delegation of the C# method StopService in IMiroriaScriptCommandControlInterface.
        /// </summary>
        private void StopService()
        {

            try
            {
                @DLSMain.InstrumentAPITrace("CUEScriptInterface StopService ...");

                if (m_ScriptCommandControl == null)
                {
                    m_ScriptCommandControl = GetScriptCommandService(m_ClientIPAddress, m_Port);

                }

                m_ScriptCommandControl.StopService(m_ServiceName);


            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        ~CUEScriptInterface()
        {
            // Clears this instance's proxy.
            m_ScriptCommandControl = null;
        }


        /// <summary>
        /// Held per instance; the address and port used to create it stay in effect
        /// until Disconnect clears it.
        /// </summary>
        private IMiroriaScriptCommandControlInterface m_ScriptCommandControl = null;

        private IMiroriaScriptCommandControlInterface GetScriptCommandService(string serviceIPAddress, int servicePort)
        {
            // Activator.GetObject only builds a proxy; an unreachable address fails on the first
            // remote call, not here.
            string strUrlHTTP = ("http://" + serviceIPAddress + ":" + servicePort.ToString() + "/MiroriaScriptCommandService");

            return (IMiroriaScriptCommandControlInterface)Activator.GetObject(typeof(IMiroriaScriptCommandControlInterface), strUrlHTTP);
        }


    }



}
