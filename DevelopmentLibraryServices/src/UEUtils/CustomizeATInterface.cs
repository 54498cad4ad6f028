using System;
using System.IO.Ports;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.UEUtils
{
    /// <summary>
    /// Class for providiing an AT command interface to the UE.
    /// </summary>
    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CustomizeATInterface : BaseConfigurationStep
    {
        #region Local Vars
        /// <summary>
        /// These references are not serialized, so a deserialized copy holds null here until they
        /// are assigned again. Commit needs DLSRef set.
        /// </summary>
        [NonSerialized] private DLSMain DLSRef = null;
        [NonSerialized] private CATInterface ATC = null;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="instance"></param>
        public CustomizeATInterface(DLSMain instance)
        {
            DLSRef = instance;
            // This is the handle as it stands at construction. Commit looks it up again rather
            // than relying on this one.
            ATC = (CATInterface)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_AT_INTERFACE];
            InitializeVars();
        }

        #region Local Vars
        /// <summary>
        /// The IP to connect to if using the TestCaseEngineV2 AT Command Server.
        /// </summary>
        private string m_ClientIPAddress = "192.168.0.61";

        /// <summary>
        /// The Port to connect to if using the TestCaseEngineV2 AT Command Server.
        /// </summary>
        private int m_Port = 9001;

        /// <summary>
        /// Specifies the port for communication with the external device.
        /// </summary>
        private string m_PortName = "COM1";

        /// <summary>
        /// Specifies the communication baud rate of the external device.
        /// </summary>
        private int m_BitsPerSecond = 19200;

        /// <summary>
        /// Specifies the standard length of data bits per byte.
        /// </summary>
        private int m_Data_Bits = 8;

        /// <summary>
        /// Specifies the parity-checking protocol. Enables error-checking between the ATInterface and the external device.
        /// </summary>
        private Parity m_Parity = Parity.None;

        /// <summary>
        /// Specifies the standard number of stopbits per byte.
        /// </summary>
        private StopBits m_StopBits = StopBits.One;

        /// <summary>
        /// Specifies the standard handshaking protocol for serial port transmission of data.
        /// </summary>
        private Handshake m_FlowControl = Handshake.None;

        /// <summary>
        /// Enables the Data Terminal Ready (DTR) signal during serial communication.
        /// </summary>
        private bool m_EnableDTR = false;

        /// <summary>
        /// Enables the Request to Send(RTS) signal during serial communication.
        /// </summary>
        private bool m_EnableRTS = false;

        /// <summary>
        /// Gets or sets the value used to interpret the end of a call to the WriteLine() and ReadLine() methods.
        /// </summary>
        private string m_NewLine = "\r\n";

        private bool m_Enabled = false;

        /// <summary>
        /// manual overridse the saved values
        /// </summary>
        private bool m_ManualOverride = false;
        #endregion

        #region Read/Write Properties
        /// <summary>
        /// Set to true to manually configure the AT commands in the next step.
        /// </summary>
        internal bool ManualOverride
        {
            // Internal, so only code in this assembly can switch the override. When true, Commit
            // leaves the interface settings untouched.
            get { return m_ManualOverride; }
            set { m_ManualOverride = value; }
        }

        /// <summary>
        /// Enabled
        /// </summary>
        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        /// <summary>
        /// Gets or sets the port.
        /// </summary>
        /// <value>The port.</value>
        public int Port
        {
            get { return m_Port; }
            set { m_Port = value; }
        }

        /// <summary>
        /// IP that the AT interface will connect to if the TCP Port is open.
        /// </summary>
        public string ClientIPAddress
        {
            get { return m_ClientIPAddress; }
            set { m_ClientIPAddress = value; }
        }

        /// <summary>
        /// Specifies the port for communication with the external device.
        /// </summary>
        public string PortName
        {
            get { return m_PortName; }
            set { m_PortName = value; }
        }

        /// <summary>
        /// Specifies the parity-checking protocol. Enables error-checking between the ATInterface and the external device.
        /// </summary>
        public Parity Parity
        {
            get { return m_Parity; }
            set { m_Parity = value; }
        }

        /// <summary>
        /// Specifies the standard handshaking protocol for serial port transmission of data.
        /// </summary>
        public Handshake FlowControl
        {
            get { return m_FlowControl; }
            set { m_FlowControl = value; }
        }

        /// <summary>
        /// Specifies the communication baud rate of the external device.
        /// </summary>
        public int BitsPerSecond
        {
            get { return m_BitsPerSecond; }
            set { m_BitsPerSecond = value; }
        }

        /// <summary>
        /// Specifies the standard length of data bits per byte.
        /// </summary>
        public int DataBits
        {
            get { return m_Data_Bits; }
            set { m_Data_Bits = value; }
        }

        /// <summary>
        /// Specifies the standard number of stopbits per byte.
        /// </summary>
        public StopBits StopBits
        {
            get { return m_StopBits; }
            set { m_StopBits = value; }
        }

        /// <summary>
        /// Enables the Data Terminal Ready (DTR) signal during serial communication.
        /// </summary>
        public bool DTR_Enable
        {
            get { return m_EnableDTR; }
            set { m_EnableDTR = value; }
        }

        /// <summary>
        /// Enables the Request to Send (RTS) signal during serial communication.
        /// </summary>
        public bool RTS_Enable
        {
            get { return m_EnableRTS; }
            set { m_EnableRTS = value; }
        }

        /// <summary>
        /// Gets or sets the value used to interpret the end of a call to the WriteLine() and ReadLine() methods.
        /// </summary>
        public string NewLine
        {
            get { return m_NewLine; }
            set { m_NewLine = value; }
        }
        #endregion

        /// <summary>
        /// Commands
        /// </summary>
        public CommandsType[] Commands = null;
        
        /// <summary>
        /// Command Types and Strings
        /// </summary>
        public class CommandsType
        {
            /// <summary>
            /// Command Names
            /// </summary>
            public enum CommandNameType
            {
                /// <summary>
                /// Each value is numbered explicitly, so reordering the members does not change
                /// their numbers. Keep existing numbers when adding commands.
                /// </summary>
                EnsureIdle = 0,
                OriginateVoiceCall = 1,
                AnswerVoiceCall = 2,
                EndVoiceCall = 3,
                Reset = 4,
                ClearMRUTable = 5,
                WriteMRUTable = 6,
                EnableIMSClient = 7,
                DisableIMSClient = 8,
                SendSMS = 9,
                AttachToInternetPDN = 10,
                DetachFromInternetPDN = 11,
                AttachToIMSPDN = 12,
                DetachFromIMSPDN = 13,
                InitiatePositionSession = 14,
                InitiateServiceRequest = 15,
                InitiatePacketSession = 16,
                InitiatePDPContext = 17,
                RetrieveHandsetLocation = 18,
                AbortPositionSession = 19,
                RejectVoiceCall = 20,
                SwapVoiceCalls = 21,
                ReleaseActiveVoiceCallResumeOther = 22,
                JoinVoiceCall = 23,
                OriginateVoiceCall2 = 24,
                HoldVoiceCall = 25,
                RetrieveSMS = 26,
                DropCaller1 = 27,
                DropCaller2 = 28
            };

            /// <summary>
            /// Primary or Hidden
            /// </summary>
            public string Port_Type = "Primary Port";

            /// <summary>
            /// CommandNameType
            /// </summary>
            public CommandNameType Name = CommandNameType.EnsureIdle;

            /// <summary>
            /// Api String
            /// </summary>
            public string AT_String = "AT";
        }

        #region Public Member Functions
        /// <summary>
        /// InitializeVars
        /// </summary>
        protected override void InitializeVars()
        {
        }

        /// <summary>
        /// Update the Ue state to what is specified
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Commit()
        {
            // Every path that returns passes the success assignment below. Failures reach the
            // caller as the wrapped exception, never as DLS_ERROR.
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            try
            {
                // A fresh helper is created on each commit. It keeps no state between calls that
                // this method relies on.
                UEUtilities obj = new UEUtilities();
                obj.InstantiateATIfNeeded(DLSRef);
                // Look the interface up again instead of reusing the handle taken in the
                // constructor. The call above runs first, so this lookup sees whatever instance it
                // leaves in place.
                ATC = (CATInterface)DLSRef.GetInstrumentHandle.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_AT_INTERFACE];

                // With ManualOverride set, none of the stored settings reach the interface, yet
                // Commit still reports success. Whatever settings the interface already holds stay
                // in force.
                if (!ManualOverride)
                {
                    /// primary port
                    ATC.IPAddress = m_ClientIPAddress;
                    ATC.Port = m_Port;

                    ATC.COMPortSettings.PortName = m_PortName;
                    ATC.COMPortSettings.PortName = m_PortName;
                    ATC.COMPortSettings.BitsPerSecond = m_BitsPerSecond;
                    ATC.COMPortSettings.Parity = m_Parity;
                    ATC.COMPortSettings.DataBits = m_Data_Bits;
                    ATC.COMPortSettings.StopBits = m_StopBits;
                    ATC.COMPortSettings.FlowControl = m_FlowControl;
                    ATC.COMPortSettings.DTR_Enable = m_EnableDTR;
                    ATC.COMPortSettings.RTS_Enable = m_EnableRTS;
                    ATC.COMPortSettings.NewLine = m_NewLine;
                }

                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception exp)
            {
                // The original exception is kept as the inner exception, so its type and stack
                // survive the wrap.
                throw new Exception("Error occurred during SS.UEUtils.CustomizeATInterface", exp);
            }

            return result;
        }

        /// <summary>
        /// Update the Ue state to what is specified
        /// </summary>
        /// <returns></returns>
        public DLSResultEnum Commit(
            bool Enabled,
            int Port,
            string ClientIPAddress,
            string PortName,
            Parity Parity,
            Handshake FlowControl,
            int BitsPerSecond,
            int DataBits,
            StopBits StopBits,
            bool DTR_Enable,
            bool RTS_Enable,
            string NewLine
            )
        {
            // Enabled is only stored here. Commit() does not pass it to the interface.
            this.Enabled = Enabled;
            this.Port = Port;
            this.ClientIPAddress = ClientIPAddress;
            this.PortName = PortName;
            this.Parity = Parity;
            this.FlowControl = FlowControl;
            this.BitsPerSecond = BitsPerSecond;
            this.DataBits = DataBits;
            this.StopBits = StopBits;
            this.DTR_Enable = DTR_Enable;
            this.RTS_Enable = RTS_Enable;
            this.NewLine = NewLine;

            // The arguments are stored on this step before Commit runs. They stay stored even when
            // ManualOverride makes Commit skip applying them.
            return Commit();
        }
        #endregion
    }
}
