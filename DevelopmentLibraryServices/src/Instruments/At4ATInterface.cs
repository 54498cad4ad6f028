/*
 * Wraps a remote AT-command serial client behind the instrument base class. It holds the
 * connection settings: host, port and COM-port parameters. Connect creates the client and opens
 * the remote serial port, and the command methods send AT strings and poll the client about once a
 * second for an OK or ERROR reply. ExecuteCommand, ExecuteCommandReset and SaveOffATLogs use
 * m_ATClient directly, so Connect must run first; the port-query methods create the client
 * themselves when it is null. In validation mode the connect and command calls return before
 * touching the client. When timing is requested, SendCmdAndCalcTime works out when the command
 * reached the device on this machine's clock.
 */
namespace DevelopmentLibraryServices.Instruments
{
    using System;
    using System.IO.Ports;
    using ATSerialControl;
    using System.Runtime.InteropServices;
    using System.Threading;
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CATInterface : BaseInstrument
    {
        /// <summary>
        /// Number of bare "AT" sync attempts made after each reconnect in ExecuteCommandReset; each
        /// attempt is followed by a 5 second wait.
        /// </summary>
        private const int m_iRetry = 5;
        
        /// <summary>
        /// COM-port parameters handed to the remote client on Connect; InitializeVars replaces this
        /// with a fresh default instance.
        /// </summary>
        private CATInterfaceCOMPortSettings m_COMPortSettings;
        private string m_ClientIPAddress;
        private int m_Port;
        /// <summary>
        /// The client is not serialized, so after deserialization it is null until Connect or a
        /// port query creates it again.
        /// </summary>
        [NonSerialized]
        private ATSerialControlClient m_ATClient = null;
        /// <summary>
        /// Read for its control mode by every connect and command call; only the DLSMain
        /// constructor sets it.
        /// </summary>
        [NonSerialized]
        private DLSMain DLSRef;
        /// <summary>
        /// Reply text copied from the client by the command methods; ExecuteCommand clears it
        /// before sending, ExecuteCommandReset does not.
        /// </summary>
        private string m_Response = "";
        /// <summary>
        /// When true, every send goes through SendCmdAndCalcTime, so the three timing fields below
        /// are refreshed on each command.
        /// </summary>
        private bool m_IsTimeATArrvialNeeded = false;
        /// <summary>
        /// Results of the last SendCmdAndCalcTime call; plain sends leave them at their previous
        /// values.
        /// </summary>
        private long m_TicksATSentToUE = 0;
        private string m_TimeATSentToUE = "";
        private long m_TicksOffset = 0;

        public int Port
        {
            get
            {
                return m_Port;
            }
            set
            {
                m_Port = value;
            }
        }

        public string IPAddress
        {
            get
            {
                return m_ClientIPAddress;
            }
            set
            {
                m_ClientIPAddress = value;
            }
        }

        public CATInterfaceCOMPortSettings COMPortSettings
        {
            get
            {
                return m_COMPortSettings;
            }
        }

        public string Response
        {
            get
            {
                return m_Response;
            }
        }

        public bool IsTimeATArrvialNeeded
        {
            get
            {
                return m_IsTimeATArrvialNeeded;
            }
            set 
            {
                m_IsTimeATArrvialNeeded = value;
            }
        }

        public string TimeATSentToUE
        {
            get
            {
                return m_TimeATSentToUE;
            }
        }

        public long TickATSentToUE
        {
            get
            {
                return m_TicksATSentToUE;
            }
        }

        public long TicksOffset
        {
            get
            {
                return m_TicksOffset;
            }
        }
        /// <summary>
        /// Only this constructor stores the DLSMain reference that the connect and command methods
        /// read for the control mode.
        /// </summary>
        public CATInterface(DLSMain Instance)
        {
            DLSRef = Instance;
            InitializeVars();
        }
        public CATInterface()
        {
            InitializeVars();
        }
        /// <summary>
        /// Restores connection defaults and clears the reply and timing state; both constructors
        /// call it, and it leaves m_ATClient as it is.
        /// </summary>
        public void InitializeVars()
        {
            //Defaults
            m_Port = 9001;
            m_ClientIPAddress = "192.168.0.61";
            m_COMPortSettings = new CATInterfaceCOMPortSettings();
            m_Response = "";
            m_IsTimeATArrvialNeeded = false;
            m_TicksATSentToUE = 0;
            m_TimeATSentToUE = "";
            m_TicksOffset = 0;
        }

        #region Instrumentation Calls
        /// <summary>
        /// Builds a new client for the configured host and port, then asks it to open the remote
        /// COM port with the current settings. Settings changed later take effect only on the next
        /// Connect. Any failure is rethrown as a DLSException whose message starts with the method
        /// context.
        /// </summary>
        public override void Connect()
        {
            try
            {
                if (DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return;

                //just instantiate the COM server object
                m_ATClient = null;
                DLSMain.InstrumentAPITrace("ATSerialControlClient Instantiation" );
                m_ATClient = new ATSerialControlClient(m_ClientIPAddress,m_Port);
                DLSMain.InstrumentAPITrace("ATSerialControlClient.Connect", m_ClientIPAddress,m_Port, m_COMPortSettings.PortName, m_COMPortSettings.BitsPerSecond, m_COMPortSettings.Parity, m_COMPortSettings.DataBits, m_COMPortSettings.StopBits, m_COMPortSettings.FlowControl, m_COMPortSettings.DTR_Enable, m_COMPortSettings.RTS_Enable, m_COMPortSettings.NewLine );
                m_ATClient.Connect(m_ClientIPAddress, m_Port, m_COMPortSettings.PortName, m_COMPortSettings.BitsPerSecond, m_COMPortSettings.Parity, m_COMPortSettings.DataBits, m_COMPortSettings.StopBits, m_COMPortSettings.FlowControl, m_COMPortSettings.DTR_Enable, m_COMPortSettings.RTS_Enable, m_COMPortSettings.NewLine);
            }
            catch (Exception exp)
            {
                throw new DLSException("AT Interface Client Connect: " + exp.Message, exp );
            }

        }

        /// <summary>
        /// Closes the remote link and drops the client reference, so later command calls need a new
        /// Connect first.
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                if (DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return;
            
                DLSMain.InstrumentAPITrace("ATSerialControlClient.Disconnect" );
                m_ATClient.Disconnect();
                DLSMain.InstrumentAPITrace("cleaning up / deleting AT Interface Object" );
                m_ATClient = null;
            }
            catch (Exception exp)
            {
                throw new DLSException("AT Interface Client Disconnect: " + exp.Message, exp );
            }
        }

        /// <summary>
        /// Reconnects, which replaces the client object on each call.
        /// </summary>
        public override void EnsureIdle()
        {
            Connect();
        }

        /// <summary>
        /// Raw client object; null before Connect and after Disconnect.
        /// </summary>
        public override object InstrumentInstance
        {
            get { return m_ATClient;  }
        }

        /// <summary>
        /// Sends one AT string and, if CheckForResponse is set, polls until the client reports OK
        /// or ERROR. Timeout counts polls with a one second sleep after each failed one, so Timeout
        /// 3 with no reply means three polls and three sleeps. An ERROR reply throws a DLSException
        /// naming the command. No reply only writes a trace, and the method returns with both flags
        /// false. With CheckForResponse false the ref flags keep whatever the caller passed in.
        /// </summary>
        public void ExecuteCommand(string ATString, bool CheckForResponse, int Timeout, ref bool OKResponseRecd, ref bool ErrorResponseRecd)
        {
            bool bOK = false, bError = false;
            m_Response = "";
            try
            {
                if (DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    if (CheckForResponse)
                    {
                        OKResponseRecd = true;
                        ErrorResponseRecd = false;
                    }
                    return;
                }

                // Timestamp passed with a plain send; the timed path takes its own timestamp
                // inside SendCmdAndCalcTime.
                DateTime timeATSendToUE = DateTime.Now;
                DLSMain.InstrumentAPITrace("ATSerialControlClient.SendCommand", ATString, timeATSendToUE );
                if (!m_IsTimeATArrvialNeeded)
                     m_ATClient.SendCommand(ATString,timeATSendToUE.ToString());
                else
                     SendCmdAndCalcTime(ATString);

                if (CheckForResponse)
                {
                    // A Timeout of 0 or less skips polling entirely, so both flags come back false
                    // and only the trace is written.
                    for (int i = 0; i < Timeout; i++)
                    {
                        DLSMain.InstrumentAPITrace("Get::ATSerialControlClient.IsOKResponseAvailable" );
                        bOK = m_ATClient.IsOKResponseAvailable();
                        DLSMain.InstrumentAPITrace("Get::ATSerialControlClient.IsERRORResponseAvailable" );
                        bError = m_ATClient.IsERRORResponseAvailable();

                        if (bOK || bError) 
                        {
                            break;
                        }
                        Thread.Sleep(1000);
                    }
                    // The reply is read once after the loop, whatever the outcome.
                    m_Response = m_ATClient.Response;
                    OKResponseRecd = bOK;
                    ErrorResponseRecd = bError;
                    if (ErrorResponseRecd)
                    {
                        throw new DLSException("The UE responded with an ERROR status for the AT command " + ATString );
                    }
                    else if (!OKResponseRecd && !ErrorResponseRecd)
                    {
                        DLSLogging.Trace("AT Interface: OK/ERROR response was not received from the UE" );
                    }
                }
            }
            catch (Exception exp)
            {
                // Every failure, including the ERROR exception thrown above, is wrapped again in
                // another DLSException.
                throw new DLSException(exp );
            }
        }

        /// <summary>
        /// Like ExecuteCommand, but each poll that finds neither OK nor ERROR triggers a reconnect
        /// cycle. The cycle disconnects, waits 9 seconds and reconnects. It then sends a bare "AT"
        /// up to m_iRetry times, 5 seconds apart, and searches the reply text for OK or ERROR. A
        /// sync reply found this way sets the result flags and ends the loop.
        /// </summary>
        internal void ExecuteCommandReset(string ATString, bool CheckForResponse, int Timeout, ref bool OKResponseRecd, ref bool ErrorResponseRecd)
        {
            bool bOK = false, bError = false;
            int index = 0;
            try
            {
                if (DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    if (CheckForResponse)
                    {
                        OKResponseRecd = true;
                        ErrorResponseRecd = false;
                    }
                    return;
                }

                DateTime timeATSendToUE = DateTime.Now;
                DLSMain.InstrumentAPITrace("ATSerialControlClient.SendCommand", ATString, timeATSendToUE );
                if (!m_IsTimeATArrvialNeeded)
                    m_ATClient.SendCommand(ATString, timeATSendToUE.ToString());
                else
                {
                   SendCmdAndCalcTime(ATString);
                }


                if (CheckForResponse)
                {
                    for (int i = 0; i < Timeout; i++)
                    {
                        DLSMain.InstrumentAPITrace("Get::ATSerialControlClient.IsOKResponseAvailable" );
                        bOK = m_ATClient.IsOKResponseAvailable();
                        DLSMain.InstrumentAPITrace("Get::ATSerialControlClient.IsERRORResponseAvailable" );
                        bError = m_ATClient.IsERRORResponseAvailable();
                        // Unlike ExecuteCommand, the reply is captured on every poll rather than
                        // once after the loop.
                        m_Response = m_ATClient.Response;

                        if (bOK || bError)
                        {
                            break;
                        }
                        else
                        {
                            try
                            {
                                Thread.Sleep(1000);
                                
                                // disconnect from device and wait for battery to power off
                                m_ATClient.Disconnect();
                                Thread.Sleep(9000);

                                // re-connect to dev and wait for battery to power on
                                Connect();

                                // One timestamp is taken for all the sync attempts of this cycle.
                                timeATSendToUE = DateTime.Now;
                                // synch the AT interface before sending the command
                                for (index = 0; index < m_iRetry; ++index)
                                {
                                    DLSMain.InstrumentAPITrace("ATSerialControlClient.SendCommand", "AT", timeATSendToUE );
                                    if (!m_IsTimeATArrvialNeeded)
                                          m_ATClient.SendCommand("AT" + m_COMPortSettings.NewLine, timeATSendToUE.ToString());
                                    else
                                         SendCmdAndCalcTime("AT" + m_COMPortSettings.NewLine);

                                    Thread.Sleep(5 * 1000);

                                    // The reply buffer is searched as plain text, and "OK" is
                                    // tested before "ERROR", so a buffer holding both counts as
                                    // OK.
                                    string Response = m_ATClient.Response;
                                    DLSMain.InstrumentAPITrace("ATSerialControlClient.Response", Response, timeATSendToUE );
                                    if (Response.Contains("OK"))
                                    {
                                        bOK = true;
                                        break;
                                    }
                                    else if (Response.Contains("ERROR"))
                                    {
                                        bError = true;
                                        break;
                                    }
                                }
                                // exit the loop if a response came before all retries were used, otherwise advance i
                                if (index < m_iRetry)
                                {
                                    break;
                                }
                                // A failed cycle sleeps 1 + 9 + 5×5 = 35 seconds and uses up 16
                                // rounds of Timeout: these 15 plus the loop's own increment. For
                                // example, Timeout 20 allows two cycles, since i goes 0, 16, then
                                // 32.
                                i = i + 15;
                            }
                            catch (Exception) { }
                        }
                    }
                    // The flags come either from the last poll or from the sync attempt that ended
                    // the loop.
                    OKResponseRecd = bOK;
                    ErrorResponseRecd = bError;
                    if (ErrorResponseRecd)
                    {
                        throw new DLSException("The UE responded with an ERROR status for the AT command " + ATString );
                    }
                    else if (!OKResponseRecd && !ErrorResponseRecd)
                    {
                        DLSLogging.Trace("AT Interface: OK/ERROR response was not received from the UE" );
                    }
                }
            }
            catch (Exception exp)
            {
                throw new DLSException(exp );
            }
        }

        /// <summary>
        /// Asks the client to transfer its AT logs to FilePath. This needs a prior Connect, and it
        /// does not check the validation mode.
        /// </summary>
        public void SaveOffATLogs(string FilePath)
        {
            try
            {
                DLSMain.InstrumentAPITrace("Get::ATSerialControlClient.PerformFtpOfATLogs", FilePath);
                // FtpFile as per the 'Save Filename'
                m_ATClient.PerformFtpOfATLogs(FilePath);
            }
            catch (Exception exp)
            {
                throw new DLSException(exp);
            }
        }

        /// <summary>
        /// If the client is null, creates it without calling its Connect, then asks it whether
        /// PortName is available.
        /// </summary>
        public bool IsCOMPortAvailable(string PortName)
        {
            try
            {
                bool available = false;
                if (m_ATClient == null)
                {
                    DLSMain.InstrumentAPITrace("ATSerialControlClient object set to null, so attempting to re-create it" );
                    DLSMain.InstrumentAPITrace("ATSerialControlClient Instantiation" );
                    m_ATClient = new ATSerialControlClient(m_ClientIPAddress, m_Port);
                }

                DLSMain.InstrumentAPITrace("Get::ATSerialControlClient.IsCOMPortAvailable", PortName);
                available = m_ATClient.IsCOMPortAvailable(PortName);

                return (available);
            }
            catch (Exception exp)
            {
                throw new DLSException(exp );
            }
        }

        /// <summary>
        /// Fills AvailPortsArray with a copy of the client's port list and returns true. On an
        /// empty list the caller's array is left unchanged, but true is still returned; failures
        /// throw rather than returning false.
        /// </summary>
        public bool GetAvailableCOMPorts(ref string[] AvailPortsArray)
        {
            bool bAvail = false;
            try
            {
                string[] AvailPorts = null;
                if (m_ATClient == null)
                {
                    DLSMain.InstrumentAPITrace("ATSerialControlClient object set to null, so attempting to re-create it" );
                    DLSMain.InstrumentAPITrace("ATSerialControlClient Instantiation" );
                    m_ATClient = new ATSerialControlClient(m_ClientIPAddress, m_Port);
                }
                DLSMain.InstrumentAPITrace("Get::ATSerialControlClient.GetAvailableCOMPorts" );
                AvailPorts = (string[])m_ATClient.GetAvailableCOMPorts();

                if (AvailPorts.Length > 0)
                {
                    AvailPortsArray = new string[AvailPorts.Length];
                    AvailPorts.CopyTo(AvailPortsArray, 0);
                }
                //Clean up
                AvailPorts = null;

                bAvail = true;
            }
            catch (Exception exp)
            {
                throw new DLSException(exp );
            }
            return bAvail;
        }

        /// <summary>
        /// Sends through the client overload that also returns the remote side's receive and send
        /// ticks, then shifts the local send time by the remote delay. For example, receive at tick
        /// 1000 and send at tick 3500 give an offset of 2500 ticks (0.25 ms), added to the local
        /// send time. Only the difference of the remote ticks is used, so the two clocks need not
        /// agree. Does nothing when the client is null.
        /// </summary>
        internal void SendCmdAndCalcTime(string ATString)
        {
            if(m_ATClient!=null)
            {
                string ClientSideTimeSent = "";
                string ClientSideTimeReceived = "";
                long ClientTicksATSent = 0;
                long ClientTicksATReceived = 0;
                DateTime TimeSent = DateTime.Now;
                m_ATClient.SendCommand(ATString, TimeSent.ToString(),out ClientSideTimeReceived,out ClientSideTimeSent,
                    out ClientTicksATReceived,out ClientTicksATSent);
                DLSMain.InstrumentAPITrace("Send AT cmd:{0} at present datetime:{1} with response of clientTimeATReceived{2}, clientTimeATSentToUE{3}, clientTicksATReceived{4}, clientTicksATSentToUE{5}",
                    ATString, TimeSent.ToString(), 
                    ClientSideTimeReceived, ClientSideTimeSent, ClientTicksATReceived, ClientTicksATSent );

                DateTime TimeSentToUE = TimeSent.AddTicks(ClientTicksATSent - ClientTicksATReceived);
                // The "hh" specifier gives a 12-hour clock without an AM/PM marker.
                m_TimeATSentToUE = TimeSentToUE.ToString("yyyy:MM:dd hh:mm:ss fff");
                // Same instant as TimeSentToUE, stored as ticks.
                m_TicksATSentToUE = TimeSent.Ticks + ClientTicksATSent - ClientTicksATReceived;
                m_TicksOffset = ClientTicksATSent - ClientTicksATReceived;
                DLSMain.InstrumentAPITrace("TimeATSentToUE:{0},TicksATSentToUE{1},TicksOffset{2}", m_TimeATSentToUE, m_TicksATSentToUE, m_TicksOffset );

                
            }
        }
        #endregion

    };// end of class CATInterface

    /// <summary>
    /// Serial-line parameters passed to the remote client in Connect. Defaults are 19200 baud, 8
    /// data bits, no parity, one stop bit, no flow control, DTR and RTS off, and a CRLF line
    /// ending.
    /// </summary>
    [Serializable]
    public class CATInterfaceCOMPortSettings
    {
        private String m_PortName = "COM1";
        private int m_BitsPerSecond = 19200;
        private int m_Data_Bits = 8;
        private Parity m_Parity = Parity.None;
        private StopBits m_StopBits = StopBits.One;
        private Handshake m_FlowControl = Handshake.None;
        private bool m_EnableDTR = false;
        private bool m_EnableRTS = false;
        /// <summary>
        /// Passed to the remote client in Connect and appended by ExecuteCommandReset to its "AT"
        /// sync command.
        /// </summary>
        private string m_NewLine = "\r\n";
        public CATInterfaceCOMPortSettings()
       {

       }
        public String PortName
        {
            get
            {
                return m_PortName;
            }
            set
            {
                m_PortName = value;
            }
        }

        public Parity Parity
        {
            get
            {
                return m_Parity;
            }
            set
            {
                m_Parity = value;
            }
        }


        public Handshake FlowControl
        {
            get
            {
                return m_FlowControl;
            }
            set
            {
                m_FlowControl = value;
            }
        }

        public int BitsPerSecond
        {
            get
            {
                return m_BitsPerSecond;
            }
            set
            {
                m_BitsPerSecond = value;
            }
        }

        public int DataBits
        {
            get
            {
                return m_Data_Bits;
            }
            set
            {
                m_Data_Bits = value;
            }
        }

        public StopBits StopBits
        {
            get
            {
                return m_StopBits;
            }
            set
            {
                m_StopBits = value;
            }
        }

        public bool DTR_Enable
        {
            get
            {
                return m_EnableDTR;
            }
            set
            {
                m_EnableDTR = value;
            }
        }

        public bool RTS_Enable
        {
            get
            {
                return m_EnableRTS;
            }
            set
            {
                m_EnableRTS = value;
            }
        }
        public string NewLine
        {
            get
            {
                return m_NewLine;
            }
            set
            {
                m_NewLine = value;
            }
        }
    }
}
