/*
 * Drives a channel emulator over a plain telnet text link by sending command strings joined with
 * ';' and reading back text replies. Connect opens the nested TelnetConnection, checks an option
 * query when the platform runs the 2eNB_2UTRAN network configuration, and then resets the unit. A
 * failing Connect, Disconnect or EnsureIdle sets m_ResetInEnsureIdle, and the next EnsureIdle then
 * disconnects and reconnects. Each port setter builds one command and either sends it at once or
 * parks it in m_CommandToVR5, a shared buffer that the next committing call sends ahead of its own
 * command. Queries go through SendQuery, which retries with growing waits and takes the line
 * before the trailing prompt as the answer, while TelnetConnection polls the socket for bytes and
 * answers telnet option negotiation.
 */
using System;
using System.Diagnostics;
using System.Text;
using System.Threading;
using System.ComponentModel;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices.Instruments
{
    /// Instrument - VR5ChannelEmulator class abstracts the VR5 channel emulator and serves all
    /// E2010MultiUnit commands
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class VR5ChannelEmulator : BaseInstrument
    {
        #region Default Constructor
        // Constructor
        public VR5ChannelEmulator(DLSMain instance)
        {
            // Keeps the main instance so that Connect and AutoSetVR5InputPort can reach its
            // SelectedPlaform. InitializeVars then sets the defaults and creates the
            // TelnetConnection, which stays unopened until Connect.
            DLSRef = instance;
            // Initialize all member variables
            InitializeVars();
        }
        
        // Destructor
        ~VR5ChannelEmulator()
        {
        }
        #endregion Default Constructor

        #region Constant Variables
        //Count definition: First 8 slots of Downlink cable loss are for port A 1-8, and the rest 8 slots for B1-8.
        private const int DLCableLossCount = 16; 
        public const int VR5_CHANNEL_0 = 0;

        /// <summary>
        /// The prompt the instrument prints after each reply. TrimReponse and SendQuery compare the
        /// last received line against it to decide whether a reply is complete.
        /// </summary>
        private const string VR5Prompt = @"VR5>";

        #endregion Constant Variables

        #region Member Variables

        // Reference to DLSMain
        [NonSerialized]
        private DLSMain                             DLSRef;
        /// <summary>
        /// Created once in InitializeVars and reused on every Connect. Open drops any earlier
        /// socket before it connects again.
        /// </summary>
        [NonSerialized]
        private TelnetConnection                    TelnetConn;

        /// <summary>
        /// Set to true by the catch blocks of Connect, Disconnect and EnsureIdle, and by a failed
        /// write in EnsureIdle. The next EnsureIdle reads it and runs a disconnect and reconnect
        /// only when it is true.
        /// </summary>
        private bool                                m_ResetInEnsureIdle; //variable to hold Reset state from C8100
        /// <summary>
        /// Becomes true only after Open reports the socket as open. Disconnect tears the link down
        /// only while it is true.
        /// </summary>
        private bool                                m_IsConnected;       // Variable to store connected state
        private int                                 m_CommPort;          // Variable to store communication port in integer
        private int                                 m_ReadTimeout;       // Variable to store Read time out

        //Cable loss for VR5, array index 0~7 for A1~8, 8~15 for B1~8.
        private double[]                          m_DLCableLoss; 
        /// <summary>
        /// SetVR5ConnectionSetup overwrites this after its verification polls, whether or not the
        /// instrument confirmed the new setup.
        /// </summary>
        private VR5ConnectionSetupEnum             m_ConnectionSetup; // Variable to store VR5 Connection setup, inclueds QUAD_SISO_UNI,QUAD_2X2_UNI,DUAL_2X2_UNI,OCTAL_SISO_UNI.
        private bool                               m_AutoSet;            // Variable to store whether VR5 measures the input power on input the ports.
        /// <summary>
        /// Sixteen flags with the same port indexing as m_DLCableLoss. Connect, Disconnect and
        /// EnsureIdle reset all of them to false.
        /// </summary>
        private bool[]                             m_AutosetStatus;         // Variable to store the autoset state on some port of VR5.
        /// <summary>
        /// Pending batch of commands joined with ';', filled by setter calls made with bCommitToVR5
        /// false. The next committing setter appends its own command and sends the whole string in
        /// one write. For example, SetVR5DLChannelPower(0, PortA1, -50, false) followed by
        /// SetVR5DLCarrierFrequency(0, PortA1, 2140) sends "SYSTem:PORT:A1:INPut
        /// -50;SYSTem:PORT:A1:INFREQuency 2140".
        /// </summary>
        private string                             m_CommandToVR5;           // Variable for VR5
        #endregion Member Variables

        #region Public Properties
        [Category("VR5 Only")]
        public bool ResetInEnsureIdle
        {
            // The property is write-only. EnsureIdle is the one place that reads the flag and acts
            // on it.
            set { DLSMain.InstrumentAPITrace("Reset Flag set in VR5 Instrument", value); m_ResetInEnsureIdle = value; }
        }

        //override Enabled property to VR5 specific work flow.
        [Category("Common")]
        public override bool Enabled
        {
            // Reads and writes the base field directly. Connect sets it to true once the socket
            // opens, and Disconnect leaves it as it is.
            get { return m_bEnabled; }
            set { m_bEnabled = value; }
        }

        /// Determines whether VR5 instrimunet is connected or not
        [Category("VR5 Only"), Description("")]
        public bool IsConnected
        {
            get { return m_IsConnected; }
        }

        /// VR5 instrimunet IPAddress
        [Category("VR5 Only"), Description("Primary VR5 IP address")]
        public string IPAddress
        {
            // Connect reads this base field each time it opens the socket, so a change takes
            // effect on the next Connect.
            get { return m_IPAddress; }
            set { m_IPAddress = value; }
        }

        /// RSM instrument Communication port
        [Category("VR5 Only"), Description("Communication Port settings for the VR5 RPI control.")]
        public int CommPort
        {
            // Used only when Connect opens the socket. Changing it while connected does not move
            // the live link.
            get { return m_CommPort; }
            set { m_CommPort = value; }
        }

        [Category("VR5 Only"), Description("Read Time out of the telnet connection for the VR5 RPI control.")]
        public int ReadTimeout
        {
            // Value in milliseconds that Connect copies into TelnetConn before Open. Open then
            // applies it to the new stream.
            get { return m_ReadTimeout; }
            set { m_ReadTimeout = value; }
        }

        //Cable loss account seperatly for A side and B side of VR5.
        [Category("VR5 Only"), Description("Get VR5 downlink input cable loss of A#(array index 0-7) and output cable loss of B#(array index 8-15).")]
        public double[] DLCableLoss
        {
            // Returns the live array rather than a copy, so callers see excess losses stored by
            // SetVR5DLOutputCableLoss. Slot 0 holds A1 and slot 8 holds B1.
            get { return m_DLCableLoss; }
        }

        [Category("VR5 Only"), Description("Set/get VR5 Connection setup")]
        public VR5ConnectionSetupEnum ConnectionSetup
        {
            // Setting this only records the value and sends nothing. SetVR5ConnectionSetup is the
            // path that both sends the setup and stores it.
            get { return m_ConnectionSetup; }
            set { m_ConnectionSetup = value; }
        }

        [Category("VR5 Only"), Description("Set/get whether VR5 input ports will autoset the input power level.")]
        public bool AutoSet
        {
            get { return m_AutoSet; }
            set { m_AutoSet = value; }
        }

        [Category("VR5 Only"), Description("Get autoset status of some port of VR5")]
        public bool[] AutosetStatus
        {
            // Returns the live array, so callers read the flags as they are cleared by the
            // connection methods.
            get { return m_AutosetStatus; }
        }

        [Category("VR5 Only"), Description("Get the state of telconnection with VR5")]
        public bool IsTelConnOpen
        {
            // Reports the socket state kept by TelnetConn, while IsConnected reports this class's
            // own flag.
            get { return TelnetConn.IsOpen; }
        }

        /// <summary>
        /// Internal access to the pending batch. Anything placed here goes ahead of the command
        /// sent by the next committing setter.
        /// </summary>
        internal string CommandToVR5
        {
            get { return m_CommandToVR5; }
            set { m_CommandToVR5 = value; }
        }

        #endregion Public Properties

        #region RPI Errors and RPI command list and RPI query list for extraction

        //Error responses of VR5.
        private string[] RPIErrors = { "0, No error",
                                       "-256, File name not found",
                                       "-100, Command error",
                                       "-200, Execution error",
                                       "-222, Data out of range",
                                       "-224, Parameter error",
                                       "-350, Queue Overflow"};

        //Command need be extracted and responded.
        private string[] RPICmdsExtracts = { "*RST", "*OPT?", "*CLS" };

        //Query need be extracted and responded.
        private string[] RPIQueryExtracts = { "*IDN?", "SYST:ERR?" };
        #endregion

        #region Class functions
        
        public enum ChanInputSourceTypes { RF1 = 0, RF2 = 1, IF1 = 16, IF2 = 17, DC1S1 = 32, DC1S2 = 33, DC1S3 = 34, DC1S4 = 35, DC1S5 = 36, DC1S6 = 37, DC2S1 = 64, DC2S2 = 65, DC2S3 = 66, DC2S4 = 67, DC2S5 = 68, SC2S6 = 69, DC3S1 = 96, DC3S2 = 97, DC3S3 = 98, DC3S4 = 99, DC3S5 = 100, DC3S6 = 101, MIMO_2X2 = 178, MIMO_4X4 = 180 };
        public enum ChanOutputSinkTypes { RF1 = 0, RF2 = 1, IF1 = 16, IF2 = 17, DOUT1S1 = 32, DOUT1S2 = 33, DOUT1S3 = 34, SOUT1S4 = 35, DOUT1S5 = 36, DOUT1S6 = 37, MIMO_2X2 = 178, MIMO_4X4 = 180 };
        internal enum FadingModels { NONE = -1, CASE1 = 0, CASE2 = 1, CASE3 = 2, CASE6 = 3, PA3 = 4, PB3 = 5, VA30 = 6, VA120 = 7, HT100 = 8, RA250 = 9, TU3 = 10, TU50 = 11, HIGH_SPEED_TRAIN = 12, MOVING_PROPAGATION = 13, BIRTH_DEATH_PROPAGATION = 14, TU1_5 = 15, RA130 = 16 };
        public enum MeasurementModeType { Continuous, Triggered };
        public enum ModulationTypes { None = 1, Rayleigh = 2, Rician = 3, Nakagami = 4, SOS = 5 };
        internal enum PlayStateEnum { STOPPED, PAUSED, PLAYING }

        //Connection setups, including quad-SISO channels for uploading, and overlapped frequencies
        public enum VR5ConnectionSetupEnum { QUAD_SISO_UNI = 0, DUAL_2X2_UNI = 1, OCTAL_SISO_UNI = 2 ,QUAD_2X2_UNI = 3};
        //Port enumerates for setting functions.
        public enum VR5PortEnum { PortA1 = 1, PortA2 = 2, PortA3= 3, PortA4 = 4, PortA5 = 5, PortA6 = 6, PortA7 = 7, PortA8 = 8, PortB1 = 9, PortB2 = 10, PortB3 = 11, PortB4 = 12, PortB5 = 13, PortB6= 14, PortB7= 15, PortB8 = 16};        
        /// <summary>
        /// The switch in SetVR5EmulatorState maps each member to the keyword that follows
        /// "SYSTem:EMULation:". Member names are never sent through ToString.
        /// </summary>
        public enum EmulatorState { PLAY, PAUSe, STOP };

        #endregion Class functions

        #region Public Methods
        /// Initialize all the variables
        internal void InitializeVars()
        {
            // The new connection is not opened here. Connect opens it with the address, port and
            // timeout set below.
            TelnetConn = new TelnetConnection();

            // Defaults stay in use until the properties change them. Connect reads them at call
            // time.
            m_IPAddress = "192.168.0.151"; // Default IP Address
            m_CommPort    = 6002; // Default Communication port for VR5 Telnet connection
            m_ReadTimeout = 1000; // Default time in ms

            m_IsConnected = false;

            // Both arrays hold sixteen slots: A1 to A8 first, then B1 to B8.
            m_AutosetStatus= new bool[DLCableLossCount];

            m_DLCableLoss  = new double[DLCableLossCount];

            // Only records the default setup. Nothing reaches the instrument until
            // SetVR5ConnectionSetup runs.
            m_ConnectionSetup = VR5ConnectionSetupEnum.QUAD_2X2_UNI;

            m_AutoSet = false;

            // An empty string means no pending batch, and every setter tests for exactly this
            // value.
            m_CommandToVR5 = "";
        }

        /// Connect() - Connect to VR5 instrument
        public override void Connect()
        {
            // Connect first opens the socket, then checks the channel option for one network
            // configuration, clears the autoset flags and finally resets the instrument.
            try
            {
                DLSMain.InstrumentAPITrace("Instantiating new VR5 Telnet connection.");
                // Must be set before Open, because Open copies ReadTimeout into the stream it
                // creates.
                TelnetConn.ReadTimeout = m_ReadTimeout;

                DLSMain.InstrumentAPITrace("Open the telnet connection to VR5 for the RPI control.", m_IPAddress, m_CommPort);
                // Open closes any link that is already open. It throws when the TcpClient cannot
                // connect, and the catch below then sets the reset flag.
                TelnetConn.Open(m_IPAddress, m_CommPort);
                if (TelnetConn.IsOpen)
                {
                    //Update connect/disconnect states with m_IsConnceted and m_bEnabled.
                    m_IsConnected = true;
                    // Marks the instance as enabled for control; Disconnect does not clear this
                    // flag again.
                    m_bEnabled = true; //This flag is used to check the VR5 instance is enabled for control.
                }
                else
                {
                    m_IsConnected = false;
                    // Thrown inside the try, so the catch below wraps it again and adds the
                    // Connect prefix to its message.
                    throw new DLSException("Error opening the telnet connection to VR5 for the RPI control.");
                }

                // Casts the selected platform to C8100_BSeries. If the platform is another type,
                // the InvalidCastException lands in the catch, which sets the reset flag. The
                // option check runs only for the 2eNB_2UTRAN configuration.
                if(BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN == ((C8100_BSeries)DLSRef.SelectedPlaform).NetworkConfiguration)
                {
                    string RPIResponse="";
                    // Sends "*OPT?" through SendQuery with its defaults of a 100 ms base wait and
                    // up to five attempts. If every attempt comes back empty, the reply is "" and
                    // the Contains test below throws.
                    SendQuery(RPICmdsExtracts[1], out RPIResponse);
                    if (!RPIResponse.Contains("Number of RF Channels=8"))
                    {
                        throw new DLSException("The VR5 Channel Emulator option does NOT support 8 RF channel,which is necessary for 2eNB_2UTRAN Network configuration.");
                    }
                }

                // A new session starts with no port marked as autoset.
                for (int i = 0; i < m_AutosetStatus.Length; i++)
                {
                    m_AutosetStatus[i] = false;
                }
                
                // Runs after m_IsConnected is already true. If Reset throws, the flag stays true
                // while the catch sets the reset flag for the next EnsureIdle.
                Reset(); //Erase the existing files in VR5 platforms. 
                
            }
            catch (Exception e)
            {
                // Any failure above, including a failed reset after a good open, asks the next
                // EnsureIdle to disconnect and reconnect.
                m_ResetInEnsureIdle = true;
                throw new DLSException("VR5ChannelEmulator.Connect Exception: " + e.Message, e);
            }

        }

        /// Disconnect() - Disconnect from VR5 instrument
        public override void Disconnect()
        {
            try
            {
                // Tears down only a link that this class opened. Otherwise it just traces and goes
                // on to clear the flags.
                if (TelnetConn !=null && m_IsConnected)
                {
                    // Stops emulation while the link is still open. SendCommand pauses 1000 ms
                    // after the write. If the write throws, control reaches the catch before
                    // Dispose, so the socket is not closed.
                    SetVR5EmulatorState(0, EmulatorState.STOP);

                    DLSMain.InstrumentAPITrace("Dispose VR5 Telnet connection.");
                    // Dispose closes the stream and the client. TelnetConn stays assigned, and the
                    // next Open reuses it.
                    TelnetConn.Dispose();

                    m_IsConnected = false;

                    // Forces a full blocking collection of every generation after the socket is
                    // released.
                    GC.Collect (GC.MaxGeneration, GCCollectionMode.Forced);
                }
                else
                {
                    DLSMain.InstrumentAPITrace("VR5 Telnet connection does not exist.");
                }

                // Runs whether or not a link existed, so the flags are always false after a
                // Disconnect that does not throw.
                for (int i = 0; i < m_AutosetStatus.Length; i++)
                {
                    m_AutosetStatus[i] = false;
                }
            }
            catch (Exception e)
            {
                // A failed disconnect leaves the object in an unknown state. The flag makes the
                // next EnsureIdle rebuild the link.
                m_ResetInEnsureIdle = true;
                throw new DLSException("VR5ChannelEmulator.Disconnect Exception: " + e.Message, e);
            }
        }


        /// EnsureIdle() - Ensure if VR5 is idle
        /// Ensure if VR5 is idle by stopping the emulation, and by disconnecting and reconnecting
        /// when a reset was requested
        public override void EnsureIdle()
        {
            // EnsureIdle sends the idle command line and clears the autoset flags. A full
            // disconnect and reconnect follows only when the reset flag is set, whether by an
            // earlier failure or by the send attempt here.
            try
            {
                DLSMain.InstrumentAPITrace("VR5:EnsureIdle()");

                // TelnetConn is created in InitializeVars, so this branch is the usual path. The
                // else branch covers an instance that has no connection object.
                if (TelnetConn != null)
                {
                    DLSLogging.Trace("Disable DEE...");
                    // One line disables DEE, stops emulation, clears the status queue and turns
                    // TCP echo off. If the link is not open, the write throws and the reset flag
                    // is set so the reconnect below runs.
                    try
                    {
                        SendCommand("SYSTem:DEE:STATe OFF;SYSTem:EMULation:STOP;*CLS;SYSTem:RPI:TCPEcho False");
                    }
                    catch (Exception)
                    {
                        m_ResetInEnsureIdle = true;
                    }

                    // Clears the flags even when the idle line failed to send.
                    for (int i = 0; i < m_AutosetStatus.Length; i++)
                    {
                        m_AutosetStatus[i] = false;
                    }                
                }
                else
                {
                    Connect();
                }

                // At this point the flag reflects both earlier failures and the send attempt just
                // above.
                if (m_ResetInEnsureIdle)
                {
                    DLSLogging.Trace("Resetting VR5 , proceeding to disconnect + reconnect");

                    // Cleared before Disconnect and Connect. A failing Disconnect on a dead link
                    // is ignored, a failing Connect sets it again through the catch, while
                    // success leaves it false.
                    m_ResetInEnsureIdle = false; //clear the reset flag.
                    try
                    {
                        Disconnect();
                    }
                    catch (Exception)
                    {
                        m_ResetInEnsureIdle = false;
                    }
                    // If Connect throws, its DLSException reaches the outer catch, which sets the
                    // flag again. The message is wrapped a second time and so carries both the
                    // EnsureIdle and the Connect prefixes.
                    Connect();
                }
                else
                {
                    // Without a pending reset, the only work done was the idle line and clearing
                    // the autoset flags.
                    return;
                }
            }
            catch (Exception e)
            {
                // Makes the next EnsureIdle try a full reconnect again.
                m_ResetInEnsureIdle = true;
                throw new DLSException("VR5ChannelEmulator.EnsureIdle Exception: " + e.Message, e);
            }
        }

        // call Reset to reset the VR5
        public override void Reset()
        {
            // A local that is fixed at 0, so the send below always runs.
            int nUnitNo = 0;

            try
            {
                //VR5 RST request
                DLSLogging.Trace("Reset VR5: Unit No", nUnitNo);
                
                string RPIResponse="";                

                {
                    if (nUnitNo == 0)
                    {
                        // Disables DEE, stops emulation, clears the status queue and issues *RST
                        // in one write. SendCommand then pauses 1000 ms. Unlike the EnsureIdle
                        // line, this one does not change TCP echo.
                        SendCommand("SYSTem:DEE:STATe OFF;SYSTem:EMULation:STOP;*CLS;*RST");
                    }
                }                
            }
            catch (Exception e)
            {
                // Wraps the cause through DLSException's exception constructor, with no method
                // prefix added to the message.
                throw new DLSException(e);
            }
        }
        /// <summary>
        /// Call this function to send RPI commands without waiting for response
        /// </summary>
        /// <param name="RPICommand">Command to be sent</param>
        public void SendCommand(string RPICommand)
        {
            // Forwards to the three-argument overload with a 1000 ms pause after the write and
            // unit 0.
            SendCommand(RPICommand, 1000, 0);
        }

        /// <summary>
        /// Writes one line and does not read a reply. Any echo or answer stays in the socket buffer
        /// until the next Read collects it.
        /// </summary>
        public void SendCommand(string RPICommand, int waittime=1000, uint UnitNo=0)
        {            
            try
            {
                // Trimming comes before the checks, so trailing whitespace cannot hide a trailing
                // error query.
                RPICommand = RPICommand.Trim();
                DLSMain.InstrumentAPITrace("Send RPI commands to VR5:", RPICommand);

                //not allowed to have '?' in Command API.
                if (!RPICommand.EndsWith(RPIQueryExtracts[1])) // error query of VR5
                {
                    // Any '?' is rejected unless the string ends with "SYST:ERR?". For example,
                    // "SYSTem:PORT:A1:INPut -50;SYST:ERR?" passes, while
                    // "SYSTem:CONnection:LIBrary?" throws.
                    if (RPICommand.IndexOf('?') >= 0)
                    {
                        throw new DLSException("Queries are not allowed in this API.");
                    }
                }

                // WriteLine adds the carriage-return terminator and flushes.
                TelnetConn.WriteLine(RPICommand);
                // A wait of 0 skips the pause. Some SetVR5ConnectionSetup branches pass 0 so that
                // several port settings go out without delay.
                if (waittime != 0) Thread.Sleep(waittime);   
            }
            catch (Exception e)
            {
                // Wraps both the query rejection and any socket failure with this method's prefix.
                throw new DLSException("VR5ChannelEmulator.SendCommand Exception: " + e.Message, e);
            }
        }

        /// <summary>
        /// Send RPICommand with queries
        /// </summary>
        /// <param name="RPICommands">commands needed</param>
        /// <param name="ErrorMsg">return the received VR5 error message</param>
        /// <param name="waittime">wait for process completed</param>
        /// <param name="UnitNo">used in childNode</param>
        public void SendCommand(string RPICommand, out string ErrorMsg, int waittime = 1000, uint UnitNo = 0)
        {            
            ErrorMsg = "";
            try
            {
                RPICommand = RPICommand.Trim();

                //Extract the response errors of commands. 
                RPICommand += ";";
                // Adds ";SYST:ERR?" so the instrument reports its error queue in reply to the same
                // write. For example, "SYSTem:PORT:B1:OCBL 20" becomes "SYSTem:PORT:B1:OCBL
                // 20;SYST:ERR?", which passes the '?' check because it ends with the error query.
                RPICommand += RPIQueryExtracts[1]; //Error query

                DLSMain.InstrumentAPITrace("Send RPI command to VR5:", RPICommand);
                // The two-argument call binds to the overload that writes and then sleeps
                // waittime, so the reply has time to arrive before the read.
                SendCommand(RPICommand, waittime);

                DLSMain.InstrumentAPITrace("Get the error message for the RPI commands:", RPICommand);
                // Read gathers whatever bytes have arrived, echo included, until the socket shows
                // no more data after a 100 ms pause.
                string rawresponse = TelnetConn.Read();

                DLSMain.InstrumentAPITrace("Trim the response message from VR5:", rawresponse);
                // The combined command contains '?', so TrimReponse keeps only the line just
                // before the trailing prompt.
                ErrorMsg = TrimReponse(rawresponse, RPICommand);

                // Success means the kept line ends with "0, No error", compared without case. An
                // empty line or "-222, Data out of range" fails and throws.
                if (ErrorMsg.ToLower().EndsWith(RPIErrors[0].ToLower()))  //start with no error!
                {
                    DLSMain.InstrumentAPITrace("Sent the RPI commands without errors", RPICommand, ErrorMsg);
                }
                else
                {
                    // Thrown inside the try, so the catch adds the method prefix in front of this
                    // message.
                    throw new DLSException("Sent the RPI commands with errors response:", ErrorMsg);
                }                
            }
            catch (Exception e)
            {
                throw new DLSException("VR5ChannelEmulator.SendCommand Exception: " + e.Message, e);
            }
        }        

        /// <summary>
        /// Trim the response by removing commands and the prompt.
        /// </summary>
        /// <param name="strRawResponse"> Raw response VR5</param>
        /// <param name="strCmd">the commands to send</param>
        /// <returns>trimmed reponse from VR5</returns>
        public string TrimReponse(string strRawResponse,string strCmd)
        {
            // Returns "" unless strCmd has a '?' after its first character. It also returns ""
            // when the reply does not end with the prompt as its last line.
            string strResponse = "";
            try
            {
                if (strCmd.IndexOf("?") > 0)
                {
                    // Splits on CRLF or LF. For example, "SYST:ERR?\r\n0, No error\r\n" followed
                    // by the prompt gives three parts, and the method returns "0, No error". A
                    // reply that ends with a newline after the prompt leaves an empty last part,
                    // so the result is "".
                    string[] strRspNotrim = strRawResponse.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
                    if ((strRspNotrim.Length > 1) && (strRspNotrim[strRspNotrim.Length - 1] == VR5Prompt))
                    {
                        strResponse = strRspNotrim[strRspNotrim.Length - 2];
                    }
                    else
                    {
                        strResponse = "";
                    }
                }
            }
            catch (Exception e)
            {
                throw new DLSException("VR5ChannelEmulator.TrimReponse Exception: " + e.Message, e);
            }

            return strResponse;
        }
        
        /// <summary>
        /// Send query and output the response without checking errors.
        /// </summary>
        /// <param name="RPIQuery"> Command for querying </param>
        /// <param name="RPIResponse"> Return response after the query</param> 
        public void SendQuery(string RPIQuery, int WaitTime, int MaxQueryCounts, out string RPIResponse)
        {
            // Forwards to the out-parameter overload with the caller's wait and attempt count and
            // unit 0.
            RPIResponse = "";
            SendQuery(RPIQuery, out RPIResponse, WaitTime, MaxQueryCounts);
        }

        public void SendQuery(string RPIQuery, out string RPIResponse, int WaitTime = 100, int MaxQueryCounts = 5, uint UnitNo = 0)
        {
            RPIResponse = "";
            try
            {
                RPIQuery = RPIQuery.Trim();
                DLSMain.InstrumentAPITrace("Send RPI query to VR5:", RPIQuery);
                // Only strings that contain '?' are accepted. Commands go through SendCommand
                // instead.
                if (RPIQuery.IndexOf("?") < 0) //No query character in the command.
                {
                    throw new DLSException("This API is ONLY for VR5 query.");
                }

                // Each attempt writes the query again, sleeps (i + 1) * WaitTime and then reads.
                // With the defaults of 100 and 5, the sleeps are 100, 200, 300, 400 and 500 ms, on
                // top of Read's own 100 ms polls.
                for (int i = 0; i < MaxQueryCounts; i++)
                {
                    TelnetConn.WriteLine(RPIQuery);

                    Thread.Sleep((i + 1) * WaitTime); //Wait some time and try more.
                    RPIResponse = TelnetConn.Read(); //The first command without '?'

                    DLSMain.InstrumentAPITrace("Trim the response message from VR5:", RPIResponse);
                    RPIResponse = TrimReponse(RPIResponse, RPIQuery);
                    if ((RPIResponse == "") || (RPIResponse == VR5Prompt)) //End with '?',first echoed the commands and then send back response.
                    {
                        // When the second attempt also comes back empty, TCP echo is switched off
                        // with a 100 ms pause. This happens once per call, and later attempts do
                        // not repeat it.
                        if (i == 1) SendCommand("SYSTem:RPI:TCPEcho False", 100, 0);
                    }
                    else
                    {
                        // Keeps the trimmed reply. If no attempt succeeds, the loop ends with ""
                        // or the prompt and the method returns without throwing, so callers must
                        // test the result.
                        break;
                    }
                }                                
                
                DLSMain.InstrumentAPITrace("Got response of RPI query to VR5:", RPIResponse); 
                return;
            }
            catch (Exception e)
            {
                throw new DLSException("VR5ChannelEmulator.SendQuery Exception: " + e.Message, e);
            }            
        }
       
        /// <summary>
        /// Runs the query once, then asks for the error queue in a second write and throws unless
        /// the queue reports no error.
        /// </summary>
        public void SendQuery(string RPIQuery, out string RPIResponse, out string ErrorMsg, int WaitTime = 100, uint UnitNo = 0)
        {            
            ErrorMsg = "";
            try
            {
                // A single attempt with a 300 ms wait, so there is no retry and no echo switch-off
                // step.
                SendQuery(RPIQuery, out RPIResponse, 300, 1, 0); //Query command without errors extraction.

                DLSMain.InstrumentAPITrace("Query the error state with the response of RPI query to VR5:", RPIResponse);

                // The error query goes out as its own line after the reply to the first query has
                // been read.
                TelnetConn.WriteLine(RPIQueryExtracts[1]);
                ErrorMsg = TelnetConn.Read();

                ErrorMsg = TrimReponse(ErrorMsg, RPIQueryExtracts[1]);
                // Requires the whole trimmed line to equal "0, No error", ignoring case. The
                // command overload accepts any line that ends with that text.
                if (ErrorMsg.ToLower() != RPIErrors[0].ToLower())  //not start with no error but Errors!
                {
                    throw new DLSException("VR5 Query responds with errors:", ErrorMsg);
                }

            }
            catch (Exception e)
            {
                throw new DLSException("VR5ChannelEmulator.SendQuery Exception: " + e.Message, e);
            }            
        }

        /// Sets VR5 Connection setup by sending the VR5ConnectionSetup and waiting for it to be applied
        public void SetVR5ConnectionSetup(int UnitNo, VR5ConnectionSetupEnum VR5ConnectionSetup,BasePlatform.NetworkConfigurationEnum NetworkConfiguration = BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB)
        {
            // Defaults to a 20 s wait before sending and a polling limit of 60 on the shared
            // counter.
            SetVR5ConnectionSetup(UnitNo, VR5ConnectionSetup, 20, 60,NetworkConfiguration);
        }
        public void SetVR5ConnectionSetup(int UnitNo, VR5ConnectionSetupEnum VR5ConnectionSetup, int TimeByConn, int TimeForConn, BasePlatform.NetworkConfigurationEnum NetworkConfiguration = BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB)
        {            
            try
            {
                string connsetup = "SYSTem:CONnection:LIBrary?"; // Query string for verification of connection setup.
                string RPIResponse = "";

                string RPICommand = "";
                
                DLSLogging.InstrumentTrace("Set VR5 Connection Setup: Unit No, VR5ConnectionSetup",UnitNo, VR5ConnectionSetup);

                RPICommand = "";
                // Only unit 0 is served. For any other value, the method returns without sending
                // or storing anything.
                if (UnitNo == 0)
                {
                    // Enum ToString gives the member name, for example "SYSTem:CONnection:LIBrary
                    // QUAD_2X2_UNI".
                    RPICommand = "SYSTem:CONnection:LIBrary " + VR5ConnectionSetup.ToString();

                    //Connection will not be esablished before timebyconn passed.
                    Thread.Sleep(TimeByConn*1000);

                    // The counter starts at 20 and doubles as the 20 s pause after the send. The
                    // loop then polls once a second while i < TimeForConn, so the defaults allow
                    // up to 40 polls, and a TimeForConn of 20 or less allows none.
                    int i=20;
                    SendCommand(RPICommand, i*1000, 0);
                    for (; i < TimeForConn; Thread.Sleep(1000), i++ )
                    {
                        // Each poll is a full SendQuery with its default retries. No setup name
                        // contains another, so Contains matches only the requested setup.
                        SendQuery(connsetup, out RPIResponse);
                        if (RPIResponse.Contains(VR5ConnectionSetup.ToString()))
                        {
                            DLSLogging.InstrumentTrace("Connection setup to VR5 success: Unit No, VR5ConnectionSetup,Delay", UnitNo, VR5ConnectionSetup, i);
                            break;
                        }
                    }

                    // Stored even when every poll failed to see the new name. A timeout produces
                    // no exception.
                    m_ConnectionSetup = VR5ConnectionSetup;

                    // Network configurations not listed here, and setups that no branch matches,
                    // get no follow-up port commands.
                    switch(NetworkConfiguration)
                    {
                        case BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB:
                            //for TL writer, we just need channels related to 2eNb connection,reset the A3, the rest B connections (1-8) are turned off.
                            if (VR5ConnectionSetupEnum.QUAD_SISO_UNI == VR5ConnectionSetup)
                            {
                                // Passing 0 and 0 sends with no pause. The OCTAL_SISO_UNI branches
                                // below use the one-argument overload and so pause 1000 ms.
                                SendCommand("SYSTem:PORT:A1:MEASure:IAVGexp 17;SYSTem:PORT:A3:MEASure:IAVGexp 17;SYSTem:RLINK:AB22:STATe OFF;SYSTem:RLINK:AB44:STATe OFF", 0, 0);
                            }
                            else if (VR5ConnectionSetupEnum.DUAL_2X2_UNI == VR5ConnectionSetup)
                            {
                                SendCommand("SYSTem:PORT:A1:MEASure:IAVGexp 17;SYSTem:PORT:A2:MEASure:IAVGexp 17;SYSTem:PORT:A3:MEASure:IAVGexp 17;SYSTem:PORT:A4:MEASure:IAVGexp 17", 0, 0);
                            }
                            break;

                        case BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN:
                            if (VR5ConnectionSetupEnum.OCTAL_SISO_UNI == VR5ConnectionSetup)
                            {
                                SendCommand("SYSTem:PORT:A1:MEASure:IAVGexp 17;SYSTem:PORT:A3:MEASure:IAVGexp 17;SYSTem:PORT:A5:MEASure:IAVGexp 17;SYSTem:PORT:A7:MEASure:IAVGexp 17;SYSTem:RLINK:AB22:STATe OFF;SYSTem:RLINK:AB44:STATe OFF;SYSTem:RLINK:AB66:STATe OFF;SYSTem:RLINK:AB88:STATe OFF");
                            }
                            else if (VR5ConnectionSetupEnum.QUAD_2X2_UNI == VR5ConnectionSetup)
                            {
                                SendCommand("SYSTem:PORT:A1:MEASure:IAVGexp 17;SYSTem:PORT:A2:MEASure:IAVGexp 17;SYSTem:PORT:A3:MEASure:IAVGexp 17;SYSTem:PORT:A4:MEASure:IAVGexp 17;SYSTem:PORT:A5:MEASure:IAVGexp 17;SYSTem:PORT:A7:MEASure:IAVGexp 17;SYSTem:RLINK:AB65:STATe OFF;SYSTem:RLINK:AB66:STATe OFF;SYSTem:RLINK:AB87:STATe OFF;SYSTem:RLINK:AB88:STATe OFF", 0, 0);
                            }
                            break;

                        // Sends the same two command strings as the 2eNB_2UTRAN case.
                        case BasePlatform.NetworkConfigurationEnum.NetworkConfig_6UTRAN_4GSM:
                            if (VR5ConnectionSetupEnum.OCTAL_SISO_UNI == VR5ConnectionSetup)
                            {
                                SendCommand("SYSTem:PORT:A1:MEASure:IAVGexp 17;SYSTem:PORT:A3:MEASure:IAVGexp 17;SYSTem:PORT:A5:MEASure:IAVGexp 17;SYSTem:PORT:A7:MEASure:IAVGexp 17;SYSTem:RLINK:AB22:STATe OFF;SYSTem:RLINK:AB44:STATe OFF;SYSTem:RLINK:AB66:STATe OFF;SYSTem:RLINK:AB88:STATe OFF");                               
                            }
                            else if (VR5ConnectionSetupEnum.QUAD_2X2_UNI == VR5ConnectionSetup)
                            {
                                SendCommand("SYSTem:PORT:A1:MEASure:IAVGexp 17;SYSTem:PORT:A2:MEASure:IAVGexp 17;SYSTem:PORT:A3:MEASure:IAVGexp 17;SYSTem:PORT:A4:MEASure:IAVGexp 17;SYSTem:PORT:A5:MEASure:IAVGexp 17;SYSTem:PORT:A7:MEASure:IAVGexp 17;SYSTem:RLINK:AB65:STATe OFF;SYSTem:RLINK:AB66:STATe OFF;SYSTem:RLINK:AB87:STATe OFF;SYSTem:RLINK:AB88:STATe OFF", 0, 0);
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// Sets VR5 emulator state (play, pause or stop)
        public void SetVR5EmulatorState(int UnitNo, EmulatorState ConfigureState,bool bCommitToVR5=true,bool bClearCommand=false)
        {       
            try
            {
                DLSLogging.InstrumentTrace("Set VR5 Emulator State: Unit No, State",UnitNo,ConfigureState);

                // The keyword appended below completes the command, for example
                // "SYSTem:EMULation:STOP".
                string RPICommand = "SYSTem:EMULation:";

                switch (ConfigureState)
                {
                    case EmulatorState.PLAY:
                        RPICommand += "PLAY";
                        break;

                    case EmulatorState.PAUSe:
                        RPICommand += "PAUSe";
                        break;

                    case EmulatorState.STOP:
                        RPICommand += "STOP";
                        break;

                    // An undefined enum value leaves the bare prefix as the command.
                    default:
                        break;
                }

                // Drops any pending batch before this command is added, so only this command goes
                // out or stays queued.
                if (bClearCommand)
                    m_CommandToVR5 = "";

                // For any unit other than 0, nothing is sent or queued, although a requested clear
                // has already happened.
                if (UnitNo == 0)
                {
                    if (bCommitToVR5)
                    {
                        // Sends the batch and this command in one write, for example
                        // "SYSTem:PORT:A1:INPut -50;SYSTem:EMULation:PLAY", followed by the 1000
                        // ms pause.
                        if (m_CommandToVR5 != "")
                        {
                            m_CommandToVR5 += ";";
                            m_CommandToVR5 += RPICommand;
                            SendCommand(m_CommandToVR5);
                        }
                        else
                            SendCommand(RPICommand);

                        // Reached only after the send succeeds. If SendCommand throws, the buffer
                        // still holds the combined string, this command included.
                        m_CommandToVR5 = "";
                    }
                    else
                    {
                        // Queues the command for a later committing call and inserts ';' only
                        // between entries.
                        if (m_CommandToVR5 != "")
                            m_CommandToVR5 += ";";

                        m_CommandToVR5 += RPICommand;
                    }
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// Sets the input level of an A port or the output level of a B port. The same commit and
        /// batch rules apply as in SetVR5EmulatorState.
        /// </summary>
        public void SetVR5DLChannelPower(int UnitNo, VR5PortEnum PortNo, double PowerLevel, bool bCommitToVR5 = true, bool bClearCommand = false)
        {           
            try
            {
                DLSLogging.InstrumentTrace("Set VR5 Downlink Channel Power: Unit No, PortNo, Power Level",UnitNo, PortNo, PowerLevel);

                string RPICommand = "";
                int iPortNo = (int)PortNo;

                // Ports 1 to 8 map to A1 to A8, and ports 9 to 16 map to B1 to B8 after
                // subtracting 8. For example, PortB3 (11) with -60 gives "SYSTem:PORT:B3:OUTPut
                // -60". double.ToString formats the number with the current culture.
                if (iPortNo < 9)
                {
                    RPICommand = "SYSTem:PORT:A" + iPortNo.ToString() + ":INPut " + PowerLevel.ToString();
                }
                else
                {                    
                    RPICommand = "SYSTem:PORT:B" + (iPortNo - 8).ToString() + ":OUTPut " + PowerLevel.ToString();
                }

                if (bClearCommand)
                {
                    // Pauses 1 s before the pending batch is dropped.
                    Thread.Sleep(1000);
                    m_CommandToVR5 = "";
                }

                if (UnitNo == 0)
                {
                    if (bCommitToVR5)
                    {
                        if (m_CommandToVR5 != "")
                        {
                            m_CommandToVR5 += ";";
                            m_CommandToVR5 += RPICommand;
                            SendCommand(m_CommandToVR5);
                        }
                        else
                            SendCommand(RPICommand);

                        m_CommandToVR5 = "";
                    }
                    else
                    {
                        if (m_CommandToVR5 != "")
                            m_CommandToVR5 += ";";

                        m_CommandToVR5 += RPICommand;
                    }
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// Reads the measured input level of a port and writes it back as that port's level. The
        /// caller receives the measured value through the ref argument.
        /// </summary>
        public void AutoSetVR5InputPort(int UnitNo, VR5PortEnum PortNo, ref double MeasInputPowerLevel, bool bCommitToVR5 = true, bool bClearCommand = false)
        {          
            try
            {
                DLSLogging.InstrumentTrace("AutoSet VR5 input port: Unit No, PortNo",UnitNo, PortNo);

                //The AutoSet of VR5 only works with data transmission happens
                if (((C8100_BSeries)DLSRef.SelectedPlaform).m_TransmissionActive == false)
                {
                    // Returns without changing MeasInputPowerLevel when the platform reports no
                    // active transmission.
                    DLSLogging.Trace("Autoset can NOT be done before call processing.");
                    return;
                }

                string RPICommand = "";
                string RPIQury = "";
                string RPIResponse = "";
                int iPortNo = (int)PortNo;

                // Builds the level query for An on ports 1 to 8, or for Bn on ports 9 to 16, where
                // n is the value minus 8.
                if (iPortNo < 9)
                {
                    RPICommand = "SYSTem:PORT:A" + iPortNo.ToString() + ":BAUToset";  //Baring ATSMeas autoset. 
                    RPIQury = "SYSTem:PORT:A" + iPortNo.ToString() + ":MEASure:ILEVel?"; 
                }
                else
                {                    
                    RPICommand = "SYSTem:PORT:B" + (iPortNo - 8).ToString() + ":OUTPut :BAUToset";  //Baring ATSMeas autoset. 
                    RPIQury = "SYSTem:PORT:B" + (iPortNo - 8).ToString() + ":MEASure:ILEVel?";
                }

                if (UnitNo == 0)
                {
                    SendQuery(RPIQury, out RPIResponse, 500);
                    MeasInputPowerLevel = System.Convert.ToDouble(RPIResponse);
                    // Passes the caller's commit and clear flags through, so the level can go out
                    // at once or join the pending batch.
                    SetVR5DLChannelPower(UnitNo, PortNo, MeasInputPowerLevel, bCommitToVR5, bClearCommand);
                }

            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        public void SetVR5DLCarrierFrequency(int UnitNo, VR5PortEnum PortNo, double DLFrequency, bool bCommitToVR5=true, bool bClearCommand = false)
        {           
            try
            {
                DLSLogging.InstrumentTrace("Set VR5 Downlink Frequency: Unit No, PortNo, DLFrequency",UnitNo, PortNo, DLFrequency);

                string RPICommand = "";
                int iPortNo = (int)PortNo;

                // A ports set their input frequency and B ports set their output frequency, using
                // the same port mapping as the power setter.
                if (iPortNo < 9)
                {
                    RPICommand = "SYSTem:PORT:A" + iPortNo.ToString() + ":INFREQuency " + DLFrequency.ToString();
                }
                else
                {
                    RPICommand = "SYSTem:PORT:B" + (iPortNo - 8).ToString() + ":OUTFREQuency " + DLFrequency.ToString();
                }

                if (bClearCommand)
                {
                    // The batch is dropped first, then the method pauses 1 s.
                    m_CommandToVR5 = "";
                    Thread.Sleep(1000);
                }

                if (UnitNo == 0)
                {
                    if (bCommitToVR5)
                    {
                        if (m_CommandToVR5 != "")
                        {
                            m_CommandToVR5 += ";";
                            m_CommandToVR5 += RPICommand;
                            SendCommand(m_CommandToVR5);
                        }
                        else
                            SendCommand(RPICommand);

                        m_CommandToVR5 = "";
                    }
                    else
                    {
                        if (m_CommandToVR5 != "")
                            m_CommandToVR5 += ";";

                        m_CommandToVR5 += RPICommand;
                    }
                }

            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }


        //Backup loss data in the VR5 instance and set to out limit of VR5 instrument.
        public void SetVR5DLOutputCableLoss(int UnitNo, VR5PortEnum PortNo, double cableloss, bool bCommitToVR5 = true, bool bClearCommand = false)
        {            
            try
            {
                DLSLogging.InstrumentTrace("Set VR5 Downlink Cable Loss: Unit No, PortNo, DLCableLoss",UnitNo, PortNo, cableloss);

                string RPICommand = "";
                int iPortNo = (int)PortNo;

                // Only B ports (values 9 to 16) carry an output cable loss, so any A port throws.
                if (iPortNo < 9)
                {
                    throw new DLSException("Error PortNo in SetVR5DLCableLoss:", PortNo);
                }

                //Change the cable loss range to (0-20) and backup the rest value in instance.
                if (cableloss > 20) 
                {
                    // The instrument accepts at most 20 here, so the excess is kept in the
                    // instance and only 20 is sent.
                    DLSLogging.Trace(DLSLogging.DLSFilter.USR_WARN, "VR5 Downlink output Cable Loss exceeds the range of VR5 settings(0-20.00) : Unit No, PortNo, DLCableLoss", UnitNo, PortNo, cableloss);
                    // Index iPortNo - 1 puts B1 (9) at slot 8, the start of the B half. For
                    // example, PortB2 with 27.5 stores 7.5 in slot 9 and sends 20. A loss of 20 or
                    // less is sent unchanged and leaves the array alone.
                    m_DLCableLoss[iPortNo - 1] = cableloss - 20; //Cable loss account seperatly for A side and B side of VR5.
                    cableloss = 20;//Set to upper limit of output cable loss instead of input cable loss of 49.99.
                }

                // Produces, for example, "SYSTem:PORT:B2:OCBL 20".
                RPICommand = "SYSTem:PORT:B" + (iPortNo - 8).ToString() + ":OCBL " + cableloss.ToString();



                if (bClearCommand)
                {
                    m_CommandToVR5 = "";
                    Thread.Sleep(1000);
                }

                if (UnitNo == 0)
                {
                    if (bCommitToVR5)
                    {
                        if (m_CommandToVR5 != "")
                        {
                            m_CommandToVR5 += ";";
                            m_CommandToVR5 += RPICommand;
                            SendCommand(m_CommandToVR5);
                        }
                        else
                            SendCommand(RPICommand);

                        m_CommandToVR5 = "";
                    }
                    else
                    {
                        if (m_CommandToVR5 != "")
                            m_CommandToVR5 += ";";

                        m_CommandToVR5 += RPICommand;
                    }
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        // Set Receiver Bandwidth in MHz
        public void SetVR5ReceiverBandwidth(int UnitNo, VR5PortEnum PortNo, double BandwidthMHz,bool bCommitToVR5=true, bool bClearCommand = false)
        {            
            try
            {
                DLSLogging.InstrumentTrace("Set VR5 Reciver Bandwidth: Unit No, PortNo, Bandwidth",UnitNo, PortNo, BandwidthMHz);

                string RPICommand = "";
                int iPortNo = (int)PortNo;

                // Both A and B ports accept the interferer receiver bandwidth, numbered as in the
                // other setters.
                if (iPortNo < 9)
                {
                    RPICommand = "SYSTem:PORT:A" + iPortNo.ToString() + ":INTerferer:RBWidth " + BandwidthMHz.ToString();
                }
                else
                {
                    RPICommand = "SYSTem:PORT:B" + (iPortNo - 8).ToString() + ":INTerferer:RBWidth " + BandwidthMHz.ToString();
                }

                if (bClearCommand)
                    m_CommandToVR5 = "";

                if (UnitNo == 0)
                {
                    if (bCommitToVR5)
                    {
                        if (m_CommandToVR5 != "")
                        {
                            m_CommandToVR5 += ";";
                            m_CommandToVR5 += RPICommand;
                            SendCommand(m_CommandToVR5);
                        }
                        else
                            SendCommand(RPICommand);

                        m_CommandToVR5 = "";
                    }
                    else
                    {
                        if (m_CommandToVR5 != "")
                            m_CommandToVR5 += ";";

                        m_CommandToVR5 += RPICommand;
                    }
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// Sets C/N ratio for channel
        public void SetVR5CNRatio(int UnitNo, VR5PortEnum PortNo, double CNRatio,bool bCommitToVR5=true, bool bClearCommand = false)
        {
            // The trace runs before the try, so a failure inside it is not wrapped.
            DLSLogging.InstrumentTrace("Set VR5 C/N Ratio for Channel", PortNo );
            try
            {
                string RPICommand = "";
                int iPortNo = (int)PortNo;

                // Sets the interferer carrier-to-noise value on an A port or a B port, with the
                // usual mapping.
                if (iPortNo < 9)
                {
                    RPICommand = "SYSTem:PORT:A" + iPortNo.ToString() + ":INTerferer:CTON " + CNRatio.ToString();
                }
                else
                {
                    RPICommand = "SYSTem:PORT:B" + (iPortNo - 8).ToString() + ":INTerferer:CTON " + CNRatio.ToString();
                }

                if (bClearCommand)
                    m_CommandToVR5 = "";

                if (UnitNo == 0)
                {
                    if (bCommitToVR5)
                    {
                        if (m_CommandToVR5 != "")
                        {
                            m_CommandToVR5 += ";";
                            m_CommandToVR5 += RPICommand;
                            SendCommand(m_CommandToVR5);
                        }
                        else
                            SendCommand(RPICommand);

                        m_CommandToVR5 = "";
                    }
                    else
                    {
                        if (m_CommandToVR5 != "")
                            m_CommandToVR5 += ";";

                        m_CommandToVR5 += RPICommand;
                    }
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// Gets C/N ratio for channel
        public double GetVR5CNRatio(int UnitNo, VR5PortEnum PortNo)
        {
            DLSLogging.InstrumentTrace("Get VR5 C/N Ratio for Channel ", PortNo );

            try
            {
                string RPIQury = "";
                string RPIResponse = "";
                int iPortNo = (int)PortNo;

                // Builds the matching CTON query for the port, mapped as in SetVR5CNRatio.
                if (iPortNo < 9)
                {
                    RPIQury = "SYSTem:PORT:A" + iPortNo.ToString() + ":INTerferer:CTON?";
                }
                else
                {
                    RPIQury = "SYSTem:PORT:B" + (iPortNo - 8).ToString() + ":INTerferer:CTON?";
                }

                if (UnitNo == 0)
                {
                    // For any unit other than 0, no query is sent and the reply stays "", so the
                    // check below throws.
                    SendQuery(RPIQury, out RPIResponse);
                }

                // An empty reply, including the one left after all retries fail, becomes a
                // DLSException that the catch wraps again.
                if (RPIResponse != "")
                    return (System.Convert.ToDouble(RPIResponse));
                else
                    throw new DLSException("Failed to get VR5 C/N ratio.");
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }            
        }       

        //get the downlink input port index for VR5 instrument,for measuring upload power of the base station.
        internal int GetVR5MappedChannelIndex(VR5PortEnum InputPortNo)
        {
            // Maps an A port to its B counterpart's slot in the sixteen-slot arrays. For example,
            // PortA3 gives 8 + 2 = 10, the slot for B3. B ports throw.
            int retChannelIdx=-1;
            try
            {
                if ((int)InputPortNo<9)
                {
                    retChannelIdx = 8 + ((int)InputPortNo - 1);
                }
                else
                {
                    throw new DLSException("Not supported for VR5 Instrument.");
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return retChannelIdx;
        }

        //get the output port corresponding to BTS.
        internal int GetVR5MappedOutputPort(VR5PortEnum InputPortNo)
        {
            // Maps an A port to the enum value of the matching B port. For example, PortA3 (3)
            // gives 9 + 2 = 11, which is PortB3.
            int OutputPortNo = -1;
            try
            {
                if ((int)InputPortNo < 9)
                {
                    OutputPortNo = 9 + ((int)InputPortNo - 1);                    
                }
                else
                {
                    throw new DLSException("Not supported for VR5 Instrument.");
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return OutputPortNo;
        }
        #endregion Public Methods

        #region Classes
        /// TelnetConnection class implements a simple telnet connection to the
        /// instrument for programmatic interaction
        public class TelnetConnection : IDisposable
        {
            #region Connection stuff

            /// <summary>
            /// Client and stream are replaced on each Open and stay null until the first Open.
            /// </summary>
            System.Net.Sockets.TcpClient m_Client = null;
            System.Net.Sockets.NetworkStream m_Stream = null;
            string m_Hostname = null;

            /// <summary>
            /// Opened and Closed are raised synchronously by Open and Close when handlers are
            /// attached.
            /// </summary>
            public delegate void ConnectionDelegate();
            public event ConnectionDelegate Opened;
            public event ConnectionDelegate Closed;

            /// <summary>
            /// Set by Open after the socket is created and cleared by Close. Every read and write
            /// checks it through CheckOpen.
            /// </summary>
            bool m_IsOpen = false;            
            int m_ReadTimeout = 1000;
            /// <summary>
            /// Pause between polls in Read. The socket must stay quiet for this long before a reply
            /// counts as finished.
            /// </summary>
            private const int TimeOutMs = 100;
            /// <summary>
            /// Lines end with a carriage return only, with no line feed.
            /// </summary>
            private const string TERMINATOR = "\r";

            public TelnetConnection()
            {
            }

            /// <summary>
            /// Connects to localhost on the default port as soon as it is constructed.
            /// </summary>
            public TelnetConnection(bool open)
                : this("localhost", 6002, true)
            {
            }

            /// <summary>
            /// Opens at once only when open is true, and otherwise waits for an explicit Open.
            /// </summary>
            public TelnetConnection(string host, int port, bool open)
            {
                if (open)
                    Open(host, port);
            }

            /// <summary>
            /// Every read and write starts here, so use before Open or after Close throws a plain
            /// Exception.
            /// </summary>
            protected void CheckOpen()
            {
                if (IsOpen == false)
                    throw new Exception("Connection not open.");
            }

            public bool IsOpen
            {
                get
                {
                    return m_IsOpen;
                }
            }

            public string Hostname
            {
                get
                {
                    return m_Hostname;
                }
            }

            public int ReadTimeout
            {
                get
                {
                    return m_ReadTimeout;
                }
                // Applies to the live stream only when open. Otherwise the value is kept, and the
                // next Open applies it.
                set
                {
                    m_ReadTimeout = value;
                    if (IsOpen)
                        m_Stream.ReadTimeout = value;
                }
            }

            /// <summary>
            /// Sends the text without the terminator and flushes. Encoding.ASCII turns any
            /// non-ASCII character into '?'.
            /// </summary>
            public void Write(string str)
            {
                CheckOpen();

                byte[] bytes = Encoding.ASCII.GetBytes(str);
                m_Stream.Write(bytes, 0, bytes.Length);
                m_Stream.Flush();
            }

            /// <summary>
            /// Writes the body first, then the terminator, which WriteTerminator flushes.
            /// </summary>
            public void WriteLine(string str)
            {
                CheckOpen();
                byte[] bytes = Encoding.ASCII.GetBytes(str);
                m_Stream.Write(bytes, 0, bytes.Length);                                                               
                WriteTerminator();
            }

            private void WriteTerminator()
            {
                byte[] bytes = Encoding.ASCII.GetBytes(TERMINATOR);
                m_Stream.Write(bytes, 0, bytes.Length);
                m_Stream.Flush();
            }

            /// <summary>
            /// Response Reception: Response terminates after a length determined by
            /// this.m_Client.Available (which is a heursitic and not deemed reliable).
            /// Note that to read the available data, this.m_Stream.ReadByte(...) is used.
            /// </summary>
            /// <returns></returns>
            public string Read()
            {
                // Always runs at least one parse pass and one 100 ms sleep. It keeps going while
                // new bytes arrived during the sleep, returns "" if nothing came, and does not
                // wait for the prompt.
                CheckOpen();
                StringBuilder sb = new StringBuilder();
                
                do
                {
                    ParseTelnet(sb);
                    Thread.Sleep(TimeOutMs);  // don't clog thread time on machine.
                }
                while (this.m_Client.Available > 0);

                return sb.ToString();
            }

            /// <summary>
            /// The read operation goes as follows:
            /// 1. Read while data till this.m_Client.Available is zero each time adding
            /// the received byte to string builder.
            /// 2. Wait for TimeOutMs milliseconds for any residual data and go to 1.
            /// 3. Repeat 1) and 2) till no new data is read.
            /// 
            /// NOTE: The loop exits once this.m_Client.Available has zero bytes after 
            /// reading, which is a heuristic and not fail safe.
            /// </summary>
            /// <param name="sb"></param>
            private void ParseTelnet(StringBuilder sb)
            {
                // Reads only as many bytes as the socket reports available, so a reply that
                // arrives in pieces is collected across the passes made by Read.
                while (this.m_Client.Available > 0)
                {
                    int input = this.m_Stream.ReadByte();
                    switch (input)
                    {
                        // End of stream. The break leaves only the switch, and the loop goes on
                        // while Available is above zero.
                        case -1:
                            break;
                        // A 255 byte starts a telnet command, and the next byte is its verb.
                        case (int)Verbs.IAC:
                            // interpret as command
                            int inputverb = this.m_Stream.ReadByte();
                            if (inputverb == -1)
                                break;
                            switch (inputverb)
                            {
                                // A doubled 255 is an escaped data byte, so one character 255 is
                                // appended.
                                case (int)Verbs.IAC:
                                    //literal IAC = 255 escaped, so append char 255 to string
                                    sb.Append((char)inputverb);
                                    break;
                                // Accepts suppress-go-ahead and refuses every other option. For
                                // example, IAC DO 1 gets IAC WONT 1, IAC WILL 1 gets IAC DONT 1,
                                // and IAC WILL 3 gets IAC DO 3. Verbs not listed here are dropped
                                // together with their IAC.
                                case (int)Verbs.DO:
                                case (int)Verbs.DONT:
                                case (int)Verbs.WILL:
                                case (int)Verbs.WONT:
                                    // reply to all options with "WONT", unless it is SGA (suppres go ahead)
                                    int inputoption = this.m_Stream.ReadByte();
                                    if (inputoption == -1)
                                        break;
                                    this.m_Stream.WriteByte((byte)Verbs.IAC);
                                    if (inputoption == (int)Options.SGA)
                                        this.m_Stream.WriteByte(inputverb == (int)Verbs.DO ? (byte)Verbs.WILL : (byte)Verbs.DO);
                                    else
                                        this.m_Stream.WriteByte(inputverb == (int)Verbs.DO ? (byte)Verbs.WONT : (byte)Verbs.DONT);
                                    this.m_Stream.WriteByte((byte)inputoption);
                                    break;
                            }
                            break;
                        // Each data byte becomes the char with the same code, so values above 127
                        // map to the matching Latin-1 code points.
                        default:
                            sb.Append((char)input);
                            break;
                    }
                }
            }

            private enum Options : int
            {
                SGA = 3
            }

            private enum Verbs : int
            {
                WILL = 251,
                WONT = 252,
                DO = 253,
                DONT = 254,
                IAC = 255
            }

            /// <summary>
            /// Closes any open link first. The TcpClient constructor connects synchronously and
            /// throws on failure, in which case m_IsOpen stays false and Opened is not raised.
            /// </summary>
            public void Open(string hostname, int port)
            {
                if (IsOpen)
                    Close();
                m_Hostname = hostname;
                m_Client = new System.Net.Sockets.TcpClient(hostname, port);
                m_Stream = m_Client.GetStream();
                // Copies the stored timeout into the new stream.
                m_Stream.ReadTimeout = ReadTimeout;
                m_IsOpen = true;
                if (Opened != null)
                    Opened();
            }

            /// <summary>
            /// Does nothing when the link is not open. Otherwise it closes the stream and then the
            /// client, and raises Closed.
            /// </summary>
            public void Close()
            {
                if (m_IsOpen == false)
                    return;
                m_Stream.Close();
                m_Client.Close();
                m_IsOpen = false;
                if (Closed != null)
                    Closed();
            }

            /// <summary>
            /// Goes through Close first, which raises Closed if the link was open, then disposes
            /// the stream and closes the client again.
            /// </summary>
            public void Dispose()
            {
                Close();
                m_Stream.Dispose();
                // IDisposable interface doesn't specify Dispose for Client...
                m_Client.Close();
            }
            #endregion
        }
        #endregion Classes
    }
}
