using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using DataClientFrontPan;

namespace DevelopmentLibraryServices.Instruments
{
    /// <summary>
    ///  This Class provides all external methods to the front pan instrument Miroria Data Client
    ///  Call these Methods to control the Miroria Data Client
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CDataClient : BaseInstrument
    {

        /// <summary>
        /// Types of Connections (Transports) that can be used to transfer data to/from the UE
        /// </summary>
        public enum ConnectionModes
        {
            /// <summary>
            /// Internet Dialup networking over Modem
            /// </summary>
            DIALUP_NETWORKING,

            /// <summary>
            /// Network Interface Card
            /// </summary>
            NETWORK_INTERFACE_CARD,

            /// <summary>
            /// Internet Connection Sharing device that has an Ethernet Port
            /// </summary>
            INTERNET_CONNECTION_SHARING,

            /// <summary>
            /// WIFI
            /// </summary>
            WIFI,
            
            /// <summary>
            /// Android
            /// </summary>
            ANDROID,
            
            /// <summary>
            /// Black Berry
            /// </summary>
            BLACKBERRY,

			/// <summary>
			/// IPHONE
			/// </summary>
			IPHONE,
			
			/// <summary>
			/// WM7
			/// </summary>
			WM7,
			
			/// <summary>
			/// NON_TETHERED
			/// </summary>
			NON_TETHERED
        };

        /// <summary>
        /// The integer value of each member is sent to the client as InterfaceIdentificationMethod,
        /// so the order must not change.
        /// </summary>
        public enum NetworkInterfaceIdentificationMethod
        {
            NETWORK_ASSIGNED_IP_ADDRESS,
            DEVICE_INTERFACE_NAME,
        }

        /// <summary>
        /// Transfer Protocols supported by DataClient Interface
        /// </summary>
        public enum TransferProtocol
        {
            /// <summary>
            /// TCP/IP File Transfer Protocol (FTP) 
            /// </summary>
            FTP,                
            
            /// <summary>
            /// TCP/IP HyperText Transfer Protocol (HTTP)
            /// </summary>
            HTTP,               
            
            /// <summary>
            /// UDP/IP Real-time Transport Protocol (RTP)
            /// </summary>
            UDP                 
        };

        /// <summary>
        /// Enum indicating the last data transfer direction 
        /// </summary>
        public enum LastTransferDirection
        {
            /// <summary>
            /// No data transfer information available
            /// </summary>
            NONE = -1,          

            /// <summary>
            /// Data transfer direction is downlink
            /// </summary>
            DOWNLOAD = 0,       

            /// <summary>
            /// Data transfer direction is uplink
            /// </summary>
            UPLOAD = 1,         

            /// <summary>
            /// Data transfer direction is downlink and uplink
            /// </summary>
            BIDIRECTIONAL = 2,  
        };


        /// <summary>
        /// Reference to DLS main application object.
        /// </summary>
        [NonSerialized()]
        private DLSMain DLSRef;
        
        /// <summary>
        /// The data client object privately owned by this class.
        /// </summary>
        [NonSerialized()]
        private DataClientFrontPan.DataClient m_DataClient = null;

        /// <summary>
        /// The data client manager object privately owned by this class.
        /// </summary>
        [NonSerialized()]
        private DataClientFrontPan.DataClientManager m_DataClientManager = null;

		/// <summary>
		/// IP Address of the Miroria Data Client's Application Server
		/// </summary>
        private string m_ServerIPAddress = null;

        /// <summary>
        /// IPv6 Address of the Miroria Data Client's Application Server
        /// </summary>
        private string m_ServerIPAddressv6 = null;

        /// <summary>
        /// IP Address of Miroria Data Client's Laptop PC
        /// </summary>
        private string m_ClientIPAddress = null;

        /// <summary>
        /// The network adapter name to which SDC is connected via NIC
        /// This will be set when connection mode is NIC and identification mode is device interface name.
        /// </summary>
        private string m_NICAdapterName = null;

        /// <summary>
        /// The network adapter name to which SDC is connected via Windows ICS
        /// This will be set when connection mode is ICS and identification mode is device interface name.
        /// </summary>
        private string m_ICSAdapterName = null;

        /// <summary>
        /// Enum (Boolean) indicating whether data client has been created
        /// </summary>
        internal bool m_IsConnected = false;

        /// <summary>
        /// Last transfer direction
        /// </summary>
        private LastTransferDirection m_LastTransferInfo = LastTransferDirection.NONE;

        /// <summary>
        /// Type of transport (connection) for data transfers 
        /// Examples: Dial-up networking over modem/RS232, Internet connection sharing over USB, Network Interface Card
        /// </summary>
        private ConnectionModes m_eConnectionMode = ConnectionModes.DIALUP_NETWORKING;

        /// <summary>
        /// This holds only what SetNetworkInterfaceIdentificationMethod last sent outside
        /// validation mode. It is not read back from the client.
        /// </summary>
        public NetworkInterfaceIdentificationMethod m_eNetworkInterfaceIdentificationMethod = NetworkInterfaceIdentificationMethod.DEVICE_INTERFACE_NAME;
        

		/// <summary>
        /// The IP address assigned to the UE while it is in a 1xEV-DO or 1xRTT data call.
		/// </summary>
		public string m_eUEIPAddress = "192.168.9.1";

		/// <summary>
		/// Gbool value for FTP Passive mode 
		/// </summary>
        private bool bFTPPassiveMode = false;

		/// <summary>
		/// This is the storage for DeviceInterfaceName in validation mode only. Outside it the name
		/// lives on the client.
		/// </summary>
		private string strDeviceInterfaceName = "";

		/// <summary>
		/// bDataCall is changed only in validation mode, by BeginDataCall and EndDataCall.
		/// </summary>
		internal bool bDataCall = false;
		/// <summary>
		/// Simulated transfer state: set on a simulated start and cleared by EndTransfer or by the
		/// 100-second cutoff in IsTransferInProgress.
		/// </summary>
		private bool bTransferStarted = false;
		private bool bTransferEnded = false;
        /// <summary>
        /// This is set by Connect and cleared only by a successful Disconnect. ConnectIfNeeded
        /// connects lazily only while it is true.
        /// </summary>
        internal bool m_bIsConnectedAttempt = false;
        /// <summary>
        /// This mirrors the no-data-transfer check only in validation mode.
        /// </summary>
        private bool m_bNoDataTransferCheck = true; 

		/// <summary>
		/// These names are returned and replaced only in validation mode. Outside it the values
		/// come from the client.
		/// </summary>
		private string m_sDeviceInterfaceNameForICS = "Windows Mobile-based Internet Sharing Device";
		private string m_sDialUpConnectionName = "TestDrive Data Connection";

		/// <summary>
		/// This is the start time of the last simulated transfer, used for elapsed seconds and the
		/// 100-second cutoff.
		/// </summary>
		private DateTime dtTransferStarted;

        /// <summary>
        /// True when the DLS main application runs in validation mode (no hardware access).
        /// </summary>
        private bool ValidationMode
        {
            get
            {
                // DLSRef is null when the parameterless constructor was used, so such an instance
                // never runs in validation mode and always goes to the hardware path.
                return DLSRef != null && DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE;
            }
        }

        /// <summary>
        /// Create instance of Miroria Data Client Object
        /// </summary>
        /// <param name="instance"></param>
        public CDataClient(DLSMain instance)
        {
            // Keeping the reference enables validation mode detection and the commit step after
            // connecting.
            DLSRef = instance;
            m_ServerIPAddress = "192.168.0.70";
            m_ClientIPAddress = "192.168.0.61";
            m_ServerIPAddressv6 = "FD00:0:20:1::4";
            // The instrument starts disabled and unconnected. Nothing remote is touched until
            // Connect and a first use.
            this.Enabled = false;
            m_IsConnected = false;
        }

        /// <summary>
        /// Create instance of Miroria Data Client Object
        /// </summary>
        public CDataClient()
        {
            // This constructor leaves DLSRef null, so validation mode is off and the commit step
            // in eConnect cannot run.
            m_ServerIPAddress = "192.168.0.70";
            m_ServerIPAddressv6 = "FD00:0:20:1::4";
            m_ClientIPAddress = "192.168.0.61";
            this.Enabled = false;
        }

        /// <summary>
        /// Free Miroria Data Client Object
        /// </summary>
        ~CDataClient()
        {
            // The finalizer runs on the finalizer thread and calls Disconnect. A DLSException
            // raised there when EndDataCall or DestroyDataClient fail is caught and not rethrown.
            if ((m_DataClient != null) || (m_DataClientManager != null))
            {
                try
                {
                    Disconnect();
                }
                catch (Exception)
                {
                }
            }

            m_DataClient = null;
            m_DataClientManager = null;
        }

		/// <summary>
		/// Attempts to connect to Miroria Data Client GUI Component, and starts an
		/// instance of ra::Agent.exe on this machine.
		/// </summary>
        /// <param name="ServerIPAddress"></param>
        /// <param name="ClientIPAddress"></param>
        public void Connect(string ServerIPAddress, string ClientIPAddress)
        {
            // Both addresses are stored before Connect marks the attempt, so the first lazy
            // connection uses them. The server setter may connect first if an attempt is already
            // pending.
            this.ServerIPAddress = ServerIPAddress;
            this.ClientIPAddress = ClientIPAddress;
            Connect();  
        }

		/// <summary>
		/// IP Address of the Miroria Data Client's Application Server
		/// </summary>
        public string ServerIPAddress
        {
            get 
            {
                // In validation mode the getter returns a fixed default rather than the stored
                // field, and the setter ignores the value.
                if (ValidationMode) return "192.168.0.70";
                ConnectIfNeeded();
                return m_ServerIPAddress;
            }
            set 
            {
                if (ValidationMode) return;
                // ConnectIfNeeded runs before the assignment. A first connection triggered by this
                // setter therefore pushes the previous address, not the new one.
                ConnectIfNeeded();
                m_ServerIPAddress = value;
            }
        }

        /// <summary>
        /// IPv6 Address of the Miroria Data Client's Application Server
        /// </summary>
        public string ServerIPAddressv6
        {
            get
            {
                if (ValidationMode) return "FD00:0:20:1::4";
                ConnectIfNeeded();
                return m_ServerIPAddressv6;
            }
            set
            {
                // Here the field is assigned before ConnectIfNeeded, so a first connection
                // triggered by this setter already pushes the new IPv6 address. The order differs
                // from ServerIPAddress.
                if (ValidationMode) return;
                DLSMain.InstrumentAPITrace("Configure IPv6 by accessor!");
                m_ServerIPAddressv6 = value;
                ConnectIfNeeded();
            }
        }

		/// <summary>
		/// IP Address of Miroria Data Client's Laptop PC
		/// </summary>
        public string ClientIPAddress
        {
            get
            {
                // This property neither connects nor checks validation mode. The value only takes
                // effect when eConnect next runs.
                return m_ClientIPAddress; 
            }
            set 
            {
                m_ClientIPAddress = value; 
            }
        }

        public string ConnectionVerificationType
        {
            get
            {
                if (ValidationMode) return "Ping";
                ConnectIfNeeded();
                return m_DataClient.ConnectionVerificationType;
            }
            set 
            {
                if (ValidationMode) return;
                ConnectIfNeeded();
                m_DataClient.ConnectionVerificationType = value;
            }
        }

		public int ConnectionVerificationDelay
		{
			get
			{
			    if (ValidationMode) return 5000;
				ConnectIfNeeded();
				return m_DataClient.ConnectionVerificationDelay;
			}
			set 
			{
			    if (ValidationMode) return;
				ConnectIfNeeded();
				m_DataClient.ConnectionVerificationDelay = value;
			}
		}

        public bool FTPPassiveMode
        {
            get 
            {
                // In validation mode the passive flag lives only in bFTPPassiveMode, so a value
                // set there is what later reads return.
                if (ValidationMode) return bFTPPassiveMode;
                ConnectIfNeeded();
                return m_DataClient.FTPPassiveMode;
            }
            set 
            { 
                if (ValidationMode) {
                    bFTPPassiveMode = value;
                    return;
                     }
                ConnectIfNeeded();
                m_DataClient.FTPPassiveMode = value;
            
            }
        }

		public string DeviceInterfaceName
		{
			get {
			    if (ValidationMode) return strDeviceInterfaceName;
				ConnectIfNeeded();
				// The interface name is routed by the client's current connection mode. For modes
				// other than NIC and ICS the getter returns an empty string and the setter
				// discards the value. Set the connection mode first.
				if (m_DataClient.ConnectionMode ==(int) ConnectionModes.NETWORK_INTERFACE_CARD)
					return m_DataClient.DeviceInterfaceNameForNIC;
                else if (m_DataClient.ConnectionMode == (int)ConnectionModes.INTERNET_CONNECTION_SHARING)
					return m_DataClient.DeviceInterfaceNameForICS;
				else
					return "";
			}
			set
			{
			    if (ValidationMode) {
			        strDeviceInterfaceName = value;
			        return;
			         }
				ConnectIfNeeded();
                if (m_DataClient.ConnectionMode == (int)ConnectionModes.NETWORK_INTERFACE_CARD)
					m_DataClient.DeviceInterfaceNameForNIC = value;
				else if (m_DataClient.ConnectionMode == (int) ConnectionModes.INTERNET_CONNECTION_SHARING)
					m_DataClient.DeviceInterfaceNameForICS = value;
			}
		}

        /// <summary>
        /// Last direction of data transfer (DOWNLOAD, UPLOAD, BIDIRECTIONAL)
        /// </summary>
        public int TransferDirection
        {
            get
            {
                // In validation mode the last recorded direction is returned as its integer value,
                // -1 when no transfer has been started.
                if (ValidationMode) return (int)m_LastTransferInfo;
                ConnectIfNeeded();
                int transferDirection = m_DataClient.TransferDirection;
                // When the client's direction differs from the last direction recorded by this
                // class, the recorded one wins and both are traced. The caller sees what this
                // class last started or set.
                if (transferDirection != (int)m_LastTransferInfo)
                {
                    DLSMain.InstrumentAPITrace("Get::SDC Last Transfer Direction:" , (LastTransferDirection)transferDirection);
                    DLSMain.InstrumentAPITrace("Get::Configured Transfer Direction:", m_LastTransferInfo);
                    return (int)m_LastTransferInfo;
                }
                else
                {
                    return transferDirection;
                }
            }
            set
            {
                if (ValidationMode) {
                    // The cast does not check the range. Any integer is stored, and later
                    // direction checks compare against it.
                    m_LastTransferInfo = (LastTransferDirection)value;
                    return;
                        }

                ConnectIfNeeded();
                m_DataClient.TransferDirection = value;
                // The recorded direction is updated only after the client accepted the value, so a
                // failed set leaves the old direction in place.
                m_LastTransferInfo = (LastTransferDirection)value;
            }
        }

        /// <summary>
        /// Number of seconds to attempt data transfer (positive integer in seconds)
        /// </summary>
        public Int32 TransferTime
        {
            get
            {
                ConnectIfNeeded();
                // Direction 0 (DOWNLOAD) uses the forward time. Every other value, including
                // upload and bidirectional, reads and writes the reverse time. This property has
                // no validation mode branch, so it needs a connected client.
                if(m_DataClient.TransferDirection == 0)
                    return m_DataClient.FwdTransferTime;
                else
                    return m_DataClient.RevTransferTime;
            }
            set
            {
                ConnectIfNeeded();
                if (m_DataClient.TransferDirection == 0)
                    m_DataClient.FwdTransferTime = value;
                else
                    m_DataClient.RevTransferTime = value;
            }
        }

		/// <summary>
		/// Attempts to connect to Miroria Data Client GUI Component, and starts an
		/// instance of ra::Agent.exe on this machine.
		/// </summary>
		public override void Connect()
		{
            // Connect only records that a connection is wanted. The data client objects are
            // created lazily by ConnectIfNeeded on the first member that needs them, so connection
            // errors show up at that first use and not here.
            m_bIsConnectedAttempt = true;
            DLSMain.InstrumentAPITrace("DataClient.Connect");
		}

        internal void ConnectIfNeeded()
        {
            // Until Connect has been called this does nothing, so m_DataClient stays null. Members
            // that then use it throw a NullReferenceException, which their catch blocks rethrow as
            // a DLSException.
            if (m_bIsConnectedAttempt)
                eConnect();
        }

        /// <summary>
		/// Attempts to connect to Miroria Data Client GUI Component, and starts an
		/// instance of ra::Agent.exe on this machine.
		/// </summary>
		internal void eConnect()
        {
            try
            {
                // Validation mode never creates the manager or client objects. Every member that
                // touches m_DataClient must check ValidationMode before calling ConnectIfNeeded.
                if (ValidationMode) return;
                // This makes eConnect idempotent. Once connected, repeated ConnectIfNeeded calls
                // from every accessor return here without touching the remote hosts.
                if (m_IsConnected) 
                    return;

                //Create an instance of the data client object	
                DLSMain.InstrumentAPITrace("Instantiating Data Client");

                DLSMain.InstrumentAPITrace("Create Data Client Manager");
                m_DataClientManager = new DataClientManager();
                DLSMain.InstrumentAPITrace("Create Data Client");
                m_DataClient = m_DataClientManager.CreateDataClient();

                
                //Set the IP Addresses

                DLSMain.InstrumentAPITrace("Set::DataClient.ServerIPAddress:" + m_ServerIPAddress);
                DLSMain.InstrumentAPITrace("Set::DataClient.ClientIPAddress:" + m_ClientIPAddress);
                // The stored addresses are pushed before InitializeDataClient, so initialization
                // uses them. Later changes to m_ServerIPAddress are not sent to an already
                // connected client. SetServerIPAddress writes to the live client instead.
                m_DataClient.ServerIPAddress = m_ServerIPAddress;
                m_DataClient.ServerIPAddressv6 = m_ServerIPAddressv6;
                m_DataClient.ClientIPAddress = m_ClientIPAddress;
                DLSMain.InstrumentAPITrace("DataClientManager.InitializeDataClient");
                m_DataClientManager.InitializeDataClient();


				DLSMain.InstrumentAPITrace("DataClient.GetDataClientVersionOnClient");
				string cliVersion = m_DataClient.GetDataClientVersionOnClient();

                DLSMain.InstrumentAPITrace("DataClient.GetDataClientVersionOnController");
                string ctlrVersion = m_DataClient.GetDataClientVersionOnController();
                
                DLSMain.InstrumentAPITrace("DataClient.GetDataClientVersionOnServer");
                string svrVersion = m_DataClient.GetDataClientVersionOnServer();

				// All three hosts must report the same version string. Any difference aborts the
				// connection with the three versions in the message. m_IsConnected stays false, so
				// the next ConnectIfNeeded retries the whole sequence.
				if(!svrVersion.Equals(ctlrVersion) || !ctlrVersion.Equals(cliVersion))
				{
					string error_msg = "Miroria Data Client version mismatches : Server(" + svrVersion +
						"), Controller(" + ctlrVersion +") ,Client(" + cliVersion + ")";
					throw new Exception(error_msg);
				}

                // The MTU check runs before m_IsConnected is set, so a failure here also leaves
                // the instance unconnected and causes a retry on the next use.
                DLSMain.InstrumentAPITrace("DataClient.CheckMTUSizeOnServer");
                m_DataClient.CheckMTUSizeOnServer();                
				// m_IsConnected is set before Commit. If Commit throws, the caller gets a
				// DLSException but the connection is kept and is not rebuilt on the next call.
				m_IsConnected = true;

                if (DLSRef != null)
                    DLSRef.UEUtils.CustomizeDataClient.Commit();
            }

            catch (Exception ex)
            {
                // Every failure in the connect sequence, including the version mismatch, reaches
                // the caller as a DLSException prefixed with "Data Client Connect: ".
                throw new DLSException("Data Client Connect: " + ex.Message, ex);
            }   
        }

		/// <summary>
		/// Attempts to disconnect from Miroria Data Client GUI Component, and terminates the
		/// instance of ra::Agent.exe on this machine.
		/// </summary>
		public override void Disconnect()
		{
			try{
				//Disconnect from data client if it is connected.
				if(m_DataClient != null && m_DataClientManager != null && m_IsConnected)
				{
					DLSMain.InstrumentAPITrace("DataClient.EndDataCall");
					m_DataClient.EndDataCall();
					DLSMain.InstrumentAPITrace("DataClientManager.DestroyDataClient");
					m_DataClientManager.DestroyDataClient();
					m_IsConnected = false;
                    // Clearing the attempt flag stops ConnectIfNeeded from reconnecting
                    // automatically. Connect must be called again before the hardware members
                    // work.
                    m_bIsConnectedAttempt = false;
				}
				else
				{
					DLSMain.InstrumentAPITrace("DataClient already disconnected!");
				}
			}

			catch(Exception ex)
			{
				throw new DLSException("Data Client Disconnect: " + ex.Message, ex);
			}
		}

        public override void EnsureIdle()
        {
            try
            {
                DLSLogging.Trace("Entering Data Client::EnsureIdle()");
                // Nothing is done when the client objects were never created, such as before the
                // first use or in validation mode.
                if ((m_DataClient != null) && (m_DataClientManager != null))
                {
                    m_DataClient.EnsureIdleState();
                }
            }
            catch
            {
                // Recovery is a full disconnect followed by a direct eConnect. It does not go
                // through ConnectIfNeeded, so it reconnects even though Disconnect cleared the
                // attempt flag.
                DLSMain.InstrumentAPITrace("Error when set Data Client to idle state, Re-connect SDC ");
                try
                {
                    this.Disconnect();
                    this.eConnect();
                }
                catch (Exception ex)
                {
                    DLSMain.InstrumentAPITrace("Unable to Set Data Client to idle state");
                    // Only a failed recovery reaches the caller. A failed EnsureIdleState followed
                    // by a successful reconnect is silent apart from the trace.
                    throw new DLSException(ex);
                }
            }

        }
		/// <summary>
		/// Returns the underlying Miroria Data Client object.
		/// </summary>
		public override object InstrumentInstance
		{
			get {return m_DataClient;}
		}

        /// <summary>
        /// Begins continuous pinging. Use DataClient.SinglePing to send a single ping.
        /// </summary>
        /// <param name="PingFrequency"></param>
        public void BeginContinuousPinging(int PingFrequency)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.PingFrequency", PingFrequency);
                m_DataClient.ContinuousPingFreq = PingFrequency;
                DLSMain.InstrumentAPITrace("Set::DataClient.ContinuousPing", true);
                m_DataClient.ContinuousPing = true;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Ends continuous pinging.
        /// </summary>
        public void EndContinuousPinging()
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.ContinuousPing", false);
                m_DataClient.ContinuousPing = false;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Pings the server and returns the number of milliseconds for round-trip-time (RTT).
        /// </summary>
        /// <param name="Delay"></param>
        /// <param name="DataLen"></param>
        /// <param name="RTT"></param>
        /// <returns></returns>
        public bool SinglePing(int Delay, int DataLen, ref int RTT)
        {
            // RTT reads -1 until the client writes a round-trip time into it. If the client call
            // throws, the DLSException propagates and no result is returned.
            RTT = -1;
            bool Result = false;
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("DataClient.SinglePing", Delay, DataLen);
                Result = m_DataClient.SinglePing(Delay, DataLen, ref RTT);
                return Result;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Ping the server and returns the number of milliseconds for round-trip-time (RTT)
        /// </summary>
        /// <param name="eDirection"></param>
        /// <param name="iDelay"></param>
        /// <param name="iDataLen"></param>
        /// <param name="iRTT"></param>
        /// <returns></returns>
        public bool SinglePingEx(eTransferDirection eDirection, int iDelay, int iDataLen, ref int iRTT)
        {
            iRTT = -1;
            bool bResult = false;
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("DataClient.SinglePingEx", iDelay, iDataLen);
                bResult = m_DataClient.SinglePingEx(eDirection, iDelay, iDataLen, ref iRTT);
                return bResult;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

          
        /// <summary>
        /// Thread-safe version of single ping. Can be used when multiple threads try to invoke multiple ping from multiple threads.
        /// </summary>
        /// <param name="eDirection"></param>
        /// <param name="iDelay"></param>
        /// <param name="iDataLen"></param>
        /// <param name="iRTT"></param>
        /// <returns></returns>
        public bool SinglePingThreadSafe(eTransferDirection eDirection, int iDelay, int iDataLen, ref int iRTT)
        {
            iRTT = -1;
            bool bResult = false;
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("DataClient.SinglePingThreadSafe", iDelay, iDataLen);
                bResult = m_DataClient.SinglePingThreadSafe(eDirection, iDelay, iDataLen, ref iRTT);
                return bResult;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Same as Single ping except that it can take an extra parameter which is IP address type used for ping.
        /// </summary>
        /// <param name="eDirection"></param>
        /// <param name="iDelay"></param>
        /// <param name="iDataLen"></param>
        /// <param name="iRTT"></param>
        /// <param name="IPAddressType"></param>
        /// <returns></returns>
        public bool SinglePingEx(eTransferDirection eDirection, int iDelay, int iDataLen, ref int iRTT, eIPAddressType IPAddressType)
        {
            iRTT = -1;
            bool bResult = false;
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("DataClient.SinglePingEx", iDelay, iDataLen);
                // The local eIPAddressType is cast by value to the client's type, so the member
                // order of eIPAddressType must match that type.
                bResult = m_DataClient.SinglePingEx(eDirection, iDelay, iDataLen, ref iRTT, (IMiroriaDataClient.IPAddressType)IPAddressType);
                return bResult;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Turns on dial-up networking if in DIALUP mode.
        /// </summary>
        /// <returns>
        /// True if successful, otherwise False if another data service option is being used.
        /// </returns>
        public bool BeginDataCall()
        {
            try
            {
                // In validation mode a data call only toggles bDataCall, and the call always
                // reports success.
                if (ValidationMode)
                {
                    bDataCall = true;
                    return true;
                }
                bool bResult = false;
                String ipAddress = null;
                ConnectIfNeeded();
                // The address returned through ipAddress is not kept or passed on.
                bResult = m_DataClient.BeginDataCall(ref ipAddress);
                return bResult;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Turns off dial-up networking.
        /// </summary>
        public void EndDataCall()
        {
            try
            {
                if (ValidationMode)
                {
                    bDataCall = false;
                    return;
                }
                ConnectIfNeeded();
                // The call is ended only when the client reports an active connection, so ending
                // twice is harmless.
                if (m_DataClient.IsConnectionActive())
                {
				 m_DataClient.EndDataCall();
                }
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }


        /// <summary>
        /// Starts communication with the UDP server for bidirectional transfer but doesn't actually start the stats collection immediately. 
        /// Stats collection begins when the waitbidirectionaldatacomplete is invoked.
        /// </summary>
        /// <param name="DownloadTime"></param>
        /// <param name="UploadTime"></param>
        /// <param name="DownloadDataRate"></param>
        /// <param name="UploadDataRate"></param>
        public void UDPBidirectionalTransfer(int DownloadTime = -1, int UploadTime = -1, int DownloadDataRate = -1, int UploadDataRate = -1)
        {
            try
            {
                if (ValidationMode)
                {
                    // Validation mode only simulates the transfer. It records the direction and a
                    // start time that IsTransferInProgress later uses to end the simulated
                    // transfer.
                    m_LastTransferInfo = LastTransferDirection.BIDIRECTIONAL;
                    bTransferStarted = true;
                    bTransferEnded = false;
                    dtTransferStarted = DateTime.Now;
                    return;
                }

                ConnectIfNeeded();
                // When called off the client's UI thread, the same method is re-invoked on that
                // thread through Control.Invoke with the same arguments. The second pass sees
                // InvokeRequired false and does the work. Invoke blocks until it finishes.
                if (m_DataClient.InvokeRequired)
                {
                    delUDPBidirectionalTransfer delTfr = new delUDPBidirectionalTransfer(UDPBidirectionalTransfer);
                    m_DataClient.Invoke(delTfr, new object[] { DownloadTime, UploadTime, DownloadDataRate, UploadDataRate});
                    return;
                }

                DLSMain.InstrumentAPITrace("Set::DataClient.FwdProtocol", TransferProtocol.UDP);
                m_DataClient.FwdProtocol = (int)TransferProtocol.UDP;
                DLSMain.InstrumentAPITrace("Set::DataClient.RevProtocol", TransferProtocol.UDP);
                m_DataClient.RevProtocol = (int)TransferProtocol.UDP;

                // A rate of -1 selects adaptive UDP. Both directions write the same IsUDPAdaptive
                // flag, so the upload branch decides its final value. For example,
                // DownloadDataRate -1 with UploadDataRate 8000 ends with the flag false.
                if (DownloadDataRate == -1)
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.IsUDPAdaptive:True");
                    m_DataClient.IsUDPAdaptive = true;
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.DownloadDataRate", DownloadDataRate);
                    m_DataClient.DownlinkRate = DownloadDataRate;
                    DLSMain.InstrumentAPITrace("Set::DataClient.IsUDPAdaptive:false");
                    m_DataClient.IsUDPAdaptive = false;
                }

                if (UploadDataRate == -1)
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.IsUDPAdaptive:True");
                    m_DataClient.IsUDPAdaptive = true;
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.UploadDataRate", UploadDataRate);
                    m_DataClient.UplinkRate = UploadDataRate;
                    DLSMain.InstrumentAPITrace("Set::DataClient.IsUDPAdaptive:True");
                    m_DataClient.IsUDPAdaptive = false;
                }


                // If either time is -1, both directions run continuously and the other time is
                // ignored. Only when both are given are the forward and reverse times set for a
                // timed transfer.
                if ((DownloadTime == -1) || (UploadTime == -1))
                {
                    DLSMain.InstrumentAPITrace("DataClient.BeginContinuousBiDirectionalTransfer");
                    m_DataClient.BeginContinuousBiDirectionalTransfer();
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.DownloadTime", DownloadTime);
                    m_DataClient.FwdTransferTime = DownloadTime;
                    DLSMain.InstrumentAPITrace("Set::DataClient.UploadTime", UploadTime);
                    m_DataClient.RevTransferTime = UploadTime;
                    DLSMain.InstrumentAPITrace("DataClient.BiDirectionalTransfer");
                    m_DataClient.BiDirectionalTransfer();
                }

                // The direction is recorded only after the transfer started without throwing. A
                // failed start leaves the previous direction, and the statistics getters check
                // against it.
                m_LastTransferInfo = LastTransferDirection.BIDIRECTIONAL;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Starts communication with the UDP server for bidirectional transfer but doesn't actually start the stats collection immediately. 
        /// Stats collection begins when the waitbidirectionaldatacomplete is invoked.
        /// </summary>
        /// <param name="DownloadTime"></param>
        /// <param name="UploadTime"></param>
        /// <param name="DownloadDataRate"></param>
        /// <param name="UploadDataRate"></param>
        public void UDPBidirectionalTransfer(int DownloadTime, int UploadTime, bool IsUDPAdaptive, int DownloadDataRate = 15000, int UploadDataRate = 8000)
        {
            try
            {
                if (ValidationMode)
                {
                    m_LastTransferInfo = LastTransferDirection.BIDIRECTIONAL;
                    bTransferStarted = true;
                    bTransferEnded = false;
                    dtTransferStarted = DateTime.Now;
                    return;
                }

                ConnectIfNeeded();
                if (m_DataClient.InvokeRequired)
                {
                    // The delegate type must match this overload's parameter list exactly.
                    // Otherwise the method group binds to the other UDPBidirectionalTransfer
                    // overload or fails to compile.
                    delOverloadUDPBidirectionalTransfer delTfr = new delOverloadUDPBidirectionalTransfer(UDPBidirectionalTransfer);
                    m_DataClient.Invoke(delTfr, new object[] { DownloadTime, UploadTime, IsUDPAdaptive, DownloadDataRate, UploadDataRate });
                    return;
                }

                DLSMain.InstrumentAPITrace("Set::DataClient.FwdProtocol", TransferProtocol.UDP);
                m_DataClient.FwdProtocol = (int)TransferProtocol.UDP;
                DLSMain.InstrumentAPITrace("Set::DataClient.RevProtocol", TransferProtocol.UDP);
                m_DataClient.RevProtocol = (int)TransferProtocol.UDP;

                // When adaptive, the rate arguments are not sent. The client keeps whatever rates
                // it had before.
                if (IsUDPAdaptive)
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.IsUDPAdaptive:True");
                    m_DataClient.IsUDPAdaptive = true;
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.DownloadDataRate&UploadDataRate", DownloadDataRate, UploadDataRate);
                    m_DataClient.DownlinkRate = DownloadDataRate;
                    m_DataClient.UplinkRate = UploadDataRate;
                    DLSMain.InstrumentAPITrace("Set::DataClient.IsUDPAdaptive:false");
                    m_DataClient.IsUDPAdaptive = false;
                }

                // As in the other overload, -1 in either time switches both directions to a
                // continuous transfer.
                if ((DownloadTime == -1) || (UploadTime == -1))
                {
                    DLSMain.InstrumentAPITrace("DataClient.BeginContinuousBiDirectionalTransfer");
                    m_DataClient.BeginContinuousBiDirectionalTransfer();
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.DownloadTime", DownloadTime);
                    m_DataClient.FwdTransferTime = DownloadTime;
                    DLSMain.InstrumentAPITrace("Set::DataClient.UploadTime", UploadTime);
                    m_DataClient.RevTransferTime = UploadTime;
                    DLSMain.InstrumentAPITrace("DataClient.BiDirectionalTransfer");
                    m_DataClient.BiDirectionalTransfer();
                }

                m_LastTransferInfo = LastTransferDirection.BIDIRECTIONAL;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Download only
        /// </summary>
        /// <param name="DownloadTime"></param>
        public void UDPDownloadTransfer(int DownloadTime, int DownloadDataRate = -1)
        {
            try
            {
                if (ValidationMode)
                {
                    m_LastTransferInfo = LastTransferDirection.DOWNLOAD;
                    bTransferStarted = true;
                    bTransferEnded = false;
                    dtTransferStarted = DateTime.Now;
                    return;
                }

                ConnectIfNeeded();
                if (m_DataClient.InvokeRequired)
                {
                    delUDPDownloadTransfer delTfr = new delUDPDownloadTransfer(UDPDownloadTransfer);
                    m_DataClient.Invoke(delTfr, new object[] { DownloadTime, DownloadDataRate });
                    return;
                }

                DLSMain.InstrumentAPITrace("Set::DataClient.FwdProtocol", TransferProtocol.UDP);
                m_DataClient.FwdProtocol = (int)TransferProtocol.UDP;

                // -1 means adaptive. Any other value is sent as the fixed downlink rate and turns
                // adaptive mode off.
                if (DownloadDataRate == -1)
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.IsUDPAdaptive:True");
                    m_DataClient.IsUDPAdaptive = true;
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.DownloadDataRate", DownloadDataRate);
                    m_DataClient.DownlinkRate = DownloadDataRate;
                    DLSMain.InstrumentAPITrace("Set::DataClient.IsUDPAdaptive:false");
                    m_DataClient.IsUDPAdaptive = false;
                }


                // -1 starts a continuous download that runs until an EndContinuous call. Any other
                // value is sent as the forward transfer time.
                if (DownloadTime == -1)
                {
                    DLSMain.InstrumentAPITrace("DataClient.BeginContinuousDownloadTransfer");
                    m_DataClient.BeginContinuousDownloadTransfer();
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.DownloadTime", DownloadTime);
                    m_DataClient.FwdTransferTime = DownloadTime;
                    DLSMain.InstrumentAPITrace("DataClient.DownloadTransfer");
                    m_DataClient.DownloadTransfer();
                }

                m_LastTransferInfo = LastTransferDirection.DOWNLOAD;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Download only
        /// </summary>
        /// <param name="DownloadTime"></param>
        public void UDPDownloadTransfer(int DownloadTime, bool IsUDPAdaptive, int DownloadDataRate = 15000)
        {
            try
            {
                if (ValidationMode)
                {
                    m_LastTransferInfo = LastTransferDirection.DOWNLOAD;
                    bTransferStarted = true;
                    bTransferEnded = false;
                    dtTransferStarted = DateTime.Now;
                    return;
                }
                ConnectIfNeeded();

                if (m_DataClient.InvokeRequired)
                {
                    delOverloadUDPDownloadTransfer delTfr = new delOverloadUDPDownloadTransfer(UDPDownloadTransfer);
                    m_DataClient.Invoke(delTfr, new object[] { DownloadTime, IsUDPAdaptive, DownloadDataRate });
                    return;
                }

                DLSMain.InstrumentAPITrace("Set::DataClient.FwdProtocol", TransferProtocol.UDP);
                m_DataClient.FwdProtocol = (int)TransferProtocol.UDP;

                // The default rate of 15000 is applied only when IsUDPAdaptive is false.
                if (IsUDPAdaptive)
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.IsUDPAdaptive:True");
                    m_DataClient.IsUDPAdaptive = true;
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.DownloadDataRate", DownloadDataRate);
                    m_DataClient.DownlinkRate = DownloadDataRate;
                    DLSMain.InstrumentAPITrace("Set::DataClient.IsUDPAdaptive:false");
                    m_DataClient.IsUDPAdaptive = false;
                }


                if (DownloadTime == -1)
                {
                    DLSMain.InstrumentAPITrace("DataClient.BeginContinuousDownloadTransfer");
                    m_DataClient.BeginContinuousDownloadTransfer();
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.DownloadTime", DownloadTime);
                    m_DataClient.FwdTransferTime = DownloadTime;
                    DLSMain.InstrumentAPITrace("DataClient.DownloadTransfer");
                    m_DataClient.DownloadTransfer();
                }

                m_LastTransferInfo = LastTransferDirection.DOWNLOAD;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Upload only
        /// </summary>
        /// <param name="UploadTime"></param>
        public void UDPUploadTransfer(int UploadTime, int UploadDataRate = -1)
        {
            try
            {
                if (ValidationMode)
                {
                    m_LastTransferInfo = LastTransferDirection.UPLOAD;
                    bTransferStarted = true;
                    bTransferEnded = false;
                    dtTransferStarted = DateTime.Now;
                    return;
                }
                ConnectIfNeeded();
                if (m_DataClient.InvokeRequired)
                {
                    delUDPUploadTransfer delTfr = new delUDPUploadTransfer(UDPUploadTransfer);
                    m_DataClient.Invoke(delTfr, new object[] { UploadTime, UploadDataRate });
                    return;
                }

                DLSMain.InstrumentAPITrace("Set::DataClient.RevProtocol", TransferProtocol.UDP);
                m_DataClient.RevProtocol = (int)TransferProtocol.UDP;

                // -1 means adaptive. Any other value becomes the fixed uplink rate and clears
                // adaptive mode.
                if (UploadDataRate == -1)
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.IsUDPAdaptive:True");
                    m_DataClient.IsUDPAdaptive = true;
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.UploadDataRate", UploadDataRate);
                    m_DataClient.UplinkRate = UploadDataRate;
                    DLSMain.InstrumentAPITrace("Set::DataClient.IsUDPAdaptive:false");
                    m_DataClient.IsUDPAdaptive = false;
                }

                // -1 starts a continuous upload. Any other value is sent as the reverse transfer
                // time.
                if (UploadTime == -1)
                {
                    DLSMain.InstrumentAPITrace("DataClient.BeginContinuousUploadTransfer");
                    m_DataClient.BeginContinuousUploadTransfer();
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.UploadTime", UploadTime);
                    m_DataClient.RevTransferTime = UploadTime;
                    DLSMain.InstrumentAPITrace("DataClient.UploadTransfer");
                    m_DataClient.UploadTransfer();
                }
                m_LastTransferInfo = LastTransferDirection.UPLOAD;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Upload only
        /// </summary>
        /// <param name="UploadTime"></param>
        public void UDPUploadTransfer(int UploadTime, bool IsUDPAdaptive, int UploadDataRate = 8000)
        {
            try
            {
                if (ValidationMode)
                {
                    m_LastTransferInfo = LastTransferDirection.UPLOAD;
                    bTransferStarted = true;
                    bTransferEnded = false;
                    dtTransferStarted = DateTime.Now;
                    return;
                }
                ConnectIfNeeded();
                if (m_DataClient.InvokeRequired)
                {
                    delOverloadUDPUploadTransfer delTfr = new delOverloadUDPUploadTransfer(UDPUploadTransfer);
                    m_DataClient.Invoke(delTfr, new object[] { UploadTime, IsUDPAdaptive, UploadDataRate });
                    return;
                }

                DLSMain.InstrumentAPITrace("Set::DataClient.RevProtocol", TransferProtocol.UDP);
                m_DataClient.RevProtocol = (int)TransferProtocol.UDP;

                // The default rate of 8000 is applied only when IsUDPAdaptive is false.
                if (IsUDPAdaptive)
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.IsUDPAdaptive:True");
                    m_DataClient.IsUDPAdaptive = true;
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.UploadDataRate", UploadDataRate);
                    m_DataClient.UplinkRate = UploadDataRate;
                    DLSMain.InstrumentAPITrace("Set::DataClient.IsUDPAdaptive:false");
                    m_DataClient.IsUDPAdaptive = false;
                }

                if (UploadTime == -1)
                {
                    DLSMain.InstrumentAPITrace("DataClient.BeginContinuousUploadTransfer");
                    m_DataClient.BeginContinuousUploadTransfer();
                }
                else
                {
                    DLSMain.InstrumentAPITrace("Set::DataClient.UploadTime", UploadTime);
                    m_DataClient.RevTransferTime = UploadTime;
                    DLSMain.InstrumentAPITrace("DataClient.UploadTransfer");
                    m_DataClient.UploadTransfer();
                }
                m_LastTransferInfo = LastTransferDirection.UPLOAD;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
        /// <summary>
        /// Verify that last data transfer completed successfully by checking for data loss or errors
        /// </summary>
        /// <returns>
        /// True if last transfer completed successfully, otherwise False.
        /// </returns>
        public bool ValidateLastTransfer()
        {
            bool bIsSuccess = false;
            try
            {
                if (ValidationMode)
                    return (!bTransferStarted && bTransferEnded);
                ConnectIfNeeded();
                // Validation is asked only when no transfer is running and some transfer has been
                // recorded. Otherwise the result is false without consulting the client.
                if ((!m_DataClient.IsTransferInProgress())
                    && (m_LastTransferInfo != LastTransferDirection.NONE))
                {
                    bIsSuccess = m_DataClient.ValidateLastTransfer();
                }
                return bIsSuccess;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// This is a parameterless delegate so DelegTest can re-invoke itself on the client's UI
        /// thread.
        /// </summary>
        delegate void SetProto();
        public void DelegTest()
        {
            try
            {
                ConnectIfNeeded();
                if (m_DataClient.InvokeRequired)
                {
                    SetProto proto = new SetProto(DelegTest);
                    m_DataClient.Invoke(proto);
                    return;
                }

                // The only effect is to set the forward protocol to UDP on the client's thread.
                m_DataClient.FwdProtocol = (int)TransferProtocol.UDP;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }

        }
        /// <summary>
        /// The delegate parameters mirror BeginContinuousUDPBiDirectionalTransfer(int, int) so
        /// Invoke can pass the two rates through.
        /// </summary>
        private delegate void delBeginContinuousUDPBiDirectionalTransfer(int DownlinkRate, int UplinkRate);

        /// <summary>
        /// Begin simultaneous download and upload data transfers using UDP protocol
        /// </summary>
        /// <param name="DownlinkRate"></param>
        /// <param name="UplinkRate"></param>
        public void BeginContinuousUDPBiDirectionalTransfer(int DownlinkRate, int UplinkRate)
        {
            try
            {
                if (ValidationMode)
                {
                    m_LastTransferInfo = LastTransferDirection.BIDIRECTIONAL;
                    bTransferStarted = true;
                    bTransferEnded = false;
                    dtTransferStarted = DateTime.Now;
                    return;
                }

                ConnectIfNeeded();
                if (m_DataClient.InvokeRequired)
                {
                    delBeginContinuousUDPBiDirectionalTransfer delAction = new delBeginContinuousUDPBiDirectionalTransfer(BeginContinuousUDPBiDirectionalTransfer);                   
                    m_DataClient.Invoke(delAction, new object[] { DownlinkRate,UplinkRate});
                    return;
                }

                DLSMain.InstrumentAPITrace("Set::DataClient.FwdProtocol", TransferProtocol.UDP);
                m_DataClient.FwdProtocol = (int)TransferProtocol.UDP;
                DLSMain.InstrumentAPITrace("Set::DataClient.RevProtocol", TransferProtocol.UDP);
                m_DataClient.RevProtocol = (int)TransferProtocol.UDP;
                DLSMain.InstrumentAPITrace("Set::DataClient.DownlinkRate", DownlinkRate);
                // Rates are sent as given and IsUDPAdaptive is not touched, so a previously set
                // adaptive flag stays in effect.
                m_DataClient.DownlinkRate = DownlinkRate;
                DLSMain.InstrumentAPITrace("Set::DataClient.UplinkRate", UplinkRate);
                m_DataClient.UplinkRate = UplinkRate;
                DLSMain.InstrumentAPITrace("DataClient.BeginContinuousBiDirectionalTransfer");
                m_DataClient.BeginContinuousBiDirectionalTransfer();

                m_LastTransferInfo = LastTransferDirection.BIDIRECTIONAL;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
        /// <summary>
        /// This parameterless delegate selects the no-argument overload when the method group is
        /// converted.
        /// </summary>
        private delegate void delBeginContinuousUDPBiDirectionalTransferEx();

        /// <summary>
        /// Begin simultaneous data uploads and downloads with no data rates configured.
        /// </summary>
        public void BeginContinuousUDPBiDirectionalTransfer()
        {
            try
            {
                if (ValidationMode)
                {
                    m_LastTransferInfo = LastTransferDirection.BIDIRECTIONAL;
                    bTransferStarted = true;
                    bTransferEnded = false;
                    dtTransferStarted = DateTime.Now;
                    return;
                }
                ConnectIfNeeded();
                if (m_DataClient.InvokeRequired)
                {
                    delBeginContinuousUDPBiDirectionalTransferEx delAction = new delBeginContinuousUDPBiDirectionalTransferEx(BeginContinuousUDPBiDirectionalTransfer);                   
                    m_DataClient.Invoke(delAction);
                    return;
                }

                DLSMain.InstrumentAPITrace("Set::DataClient.FwdProtocol", TransferProtocol.UDP);
                m_DataClient.FwdProtocol = (int)TransferProtocol.UDP;
                DLSMain.InstrumentAPITrace("Set::DataClient.RevProtocol", TransferProtocol.UDP);
                m_DataClient.RevProtocol = (int)TransferProtocol.UDP;
                // Adaptive mode is forced on because no rates are configured here.
                DLSMain.InstrumentAPITrace("Set::DataClient.setUDPAdapativeFlag", true);
                m_DataClient.IsUDPAdaptive = true;
                DLSMain.InstrumentAPITrace("DataClient.BeginContinuousBiDirectionalTransfer");
                m_DataClient.BeginContinuousBiDirectionalTransfer();
                
                m_LastTransferInfo = LastTransferDirection.BIDIRECTIONAL;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Begin data download for continuous duration
        /// </summary>
        /// <param name="DownlinkRate">Downlink data rate in units of bits/second</param>
        public void BeginContinuousUDPDownloadTransfer(int DownlinkRate)
        {
            try
            {
                if (ValidationMode)
                {
                    m_LastTransferInfo = LastTransferDirection.DOWNLOAD;
                    bTransferStarted = true;
                    bTransferEnded = false;
                    dtTransferStarted = DateTime.Now;
                    return;
                }
                // Unlike the bidirectional variants, this does not marshal to the client's thread.
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.FwdProtocol", TransferProtocol.UDP);
                m_DataClient.FwdProtocol = (int)TransferProtocol.UDP;
                DLSMain.InstrumentAPITrace("Set::DataClient.DownlinkRate", DownlinkRate);
                // The rate is sent as given and the adaptive flag is left unchanged.
                m_DataClient.DownlinkRate = DownlinkRate;
                DLSMain.InstrumentAPITrace("DataClient.BeginContinuousDownloadTransfer");
                m_DataClient.BeginContinuousDownloadTransfer();

                m_LastTransferInfo = LastTransferDirection.DOWNLOAD;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
        /// <summary>
        /// Begin data download for continuous duration with no data rate constraints.
        /// </summary>
        public void BeginContinuousUDPDownloadTransfer()
        {
            try
            {
                if (ValidationMode)
                {
                    m_LastTransferInfo = LastTransferDirection.DOWNLOAD;
                    bTransferStarted = true;
                    bTransferEnded = false;
                    dtTransferStarted = DateTime.Now;
                    return;
                }
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.FwdProtocol", TransferProtocol.UDP);
                m_DataClient.FwdProtocol = (int)TransferProtocol.UDP;
                DLSMain.InstrumentAPITrace("Set::DataClient.setUDPAdapativeFlag", true);
                // Adaptive mode is forced on because no rate is given.
                m_DataClient.IsUDPAdaptive = true;
                DLSMain.InstrumentAPITrace("DataClient.BeginContinuousDownloadTransfer");
                m_DataClient.BeginContinuousDownloadTransfer();

                m_LastTransferInfo = LastTransferDirection.DOWNLOAD;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Begin data upload for continuous duration
        /// </summary>
        /// <param name="UplinkRate">Uplink data rate in units of bits/second</param>
        public void BeginContinuousUDPUploadTransfer(int UplinkRate)
        {
            try
            {
                if (ValidationMode)
                {
                    m_LastTransferInfo = LastTransferDirection.UPLOAD;
                    bTransferStarted = true;
                    bTransferEnded = false;
                    dtTransferStarted = DateTime.Now;
                    return;
                }
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.RevProtocol", TransferProtocol.UDP);
                m_DataClient.RevProtocol = (int)TransferProtocol.UDP;
                DLSMain.InstrumentAPITrace("Set::DataClient.UplinkRate", UplinkRate);
                // The rate is sent as given and the adaptive flag is left unchanged.
                m_DataClient.UplinkRate = UplinkRate;
                DLSMain.InstrumentAPITrace("DataClient.BeginContinuousUploadTransfer");
                m_DataClient.BeginContinuousUploadTransfer();

                m_LastTransferInfo = LastTransferDirection.UPLOAD;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Begin data upload for continuous duration with no data rate constraint.
        /// </summary>
        public void BeginContinuousUDPUploadTransfer()
        {
            try
            {
                if (ValidationMode)
                {
                    m_LastTransferInfo = LastTransferDirection.UPLOAD;
                    bTransferStarted = true;
                    bTransferEnded = false;
                    dtTransferStarted = DateTime.Now;
                    return;
                }
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.RevProtocol", TransferProtocol.UDP);
                m_DataClient.RevProtocol = (int)TransferProtocol.UDP;
                DLSMain.InstrumentAPITrace("Set::DataClient.setUDPAdapativeFlag", true);
                // Adaptive mode is forced on because no rate is given.
                m_DataClient.IsUDPAdaptive = true;
                DLSMain.InstrumentAPITrace("DataClient.BeginContinuousUploadTransfer");
                m_DataClient.BeginContinuousUploadTransfer();

                m_LastTransferInfo = LastTransferDirection.UPLOAD;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
        private delegate void delEndContinuousUDPBidirectionalTransfer();

        /// <summary>
        /// End simultaneous data uploads and downloads
        /// Note: this method waits until data transfer completes, therefore is suitable to slow data speeds.
        /// </summary>
        public void EndContinuousUDPBidirectionalTransfer()
        {
            try
            {
                // This has no validation mode branch, so it needs a connected client.
                ConnectIfNeeded();
                if (m_DataClient.InvokeRequired)
                {
                    delEndContinuousUDPBidirectionalTransfer delAction = new delEndContinuousUDPBidirectionalTransfer(EndContinuousUDPBidirectionalTransfer);                   
                    m_DataClient.Invoke(delAction);
                    return;
                }

                DLSMain.InstrumentAPITrace("DataClient.EndContinuousTransfer");
                // The transfer is stopped first and adaptive mode is cleared afterwards. A later
                // fixed-rate transfer therefore does not inherit the adaptive flag from the
                // continuous one.
                m_DataClient.EndContinuousTransfer();
                DLSMain.InstrumentAPITrace("Set::DataClient.setUDPAdapativeFlag", false);
                // The recorded direction is kept, so statistics for the ended transfer can still
                // be read.
                m_DataClient.IsUDPAdaptive = false;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// End data download for continuous duration
        /// </summary>
        public void EndContinuousUDPDownloadTransferTransfer()
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("DataClient.EndContinuousTransfer");
                // Same sequence as the bidirectional end: stop the continuous transfer, then clear
                // adaptive mode. EndContinuousTransfer is not direction specific.
                m_DataClient.EndContinuousTransfer();
                DLSMain.InstrumentAPITrace("Set::DataClient.setUDPAdapativeFlag", false);
                m_DataClient.IsUDPAdaptive = false;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// End data upload for continuous duration
        /// </summary>
        public void EndContinuousUDPUploadTransferTransfer()
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("DataClient.EndContinuousTransfer");
                // Same sequence as the download end: stop, then clear adaptive mode.
                m_DataClient.EndContinuousTransfer();
                DLSMain.InstrumentAPITrace("Set::DataClient.setUDPAdapativeFlag", false);
                m_DataClient.IsUDPAdaptive = false;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Enable reporting of "No Data Transfer in X Seconds".  Generally only used for data call test scenarios, where data transfer is not needed.
        /// </summary>
        public void EnableNoDataTransferCheck()
        {
            try
            {
                if (ValidationMode)
                {
                    // In validation mode only the local flag changes, and nothing reads it back in
                    // this class.
                    m_bNoDataTransferCheck = true;
                    return;
                }
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.NoDataTransferCheck", true);
                m_DataClient.NoDataTransferCheck = true;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Disable reporting of "No Data Transfer in X Seconds".  Generally only used for data call test scenarios, where data transfer is not needed.
        /// </summary>
        public void DisableNoDataTransferCheck()
        {
            try
            {
                if (ValidationMode)
                {
                    m_bNoDataTransferCheck = false;
                    return;
                }
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.NoDataTransferCheck", false);
                m_DataClient.NoDataTransferCheck = false;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Enable logging of UDP traffic to PCAP files.
        /// </summary>
        /// <param name="DownloadLogFilePath"></param>
        /// <param name="UploadLogFilePath"></param>
        public void EnableTransferLogging(string DownloadLogFilePath, string UploadLogFilePath)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("DataClient.EnableTransferLogging");
                m_DataClient.EnableTransferLogging(DownloadLogFilePath, UploadLogFilePath);
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Disable logging of UDP traffic to PCAP files.
        /// </summary>
        public void DisableTransferLogging()
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("DataClient.DisableTransferLogging");
                m_DataClient.DisableTransferLogging();
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Immediately end the current data transfer
        /// </summary>
        public void EndTransfer()
        {
            try
            {
                DLSMain.InstrumentAPITrace("DataClient.EndTransfer");
                // The trace is written before the validation check, so the call is logged in both
                // modes.
                if (ValidationMode)
                { 
                    // Ending a simulated transfer makes ValidateLastTransfer return true and stops
                    // the simulated throughput.
                    bTransferStarted = false;
                    bTransferEnded = true;
                    return;
                }
                ConnectIfNeeded();
                m_DataClient.EndTransfer();
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Execute a Linux shell command on the Data Client Laptop PC
        /// </summary>
        /// <param name="ShellCommand"></param>
        /// <param name="Timeout"></param>
        public void ExecuteShellCommandOnClient(string ShellCommand, int Timeout)
        {
            try
            {
                DLSMain.InstrumentAPITrace("DataClient.ExecuteShellCommandOnClient", ShellCommand, Timeout);
                // Arguments are checked before the validation mode return, so invalid arguments
                // throw in both modes. A Timeout of 0 is accepted.
                if ((ShellCommand == null) || Timeout < 0)
                {
                    throw new Exception("Data Client::ExecuteShellCommandOnClient : Invalid Parameters");
                }
                // Validation mode returns without running the command.
                if (ValidationMode) return;
                ConnectIfNeeded();
                m_DataClient.ExecuteShellCommandOnClient(ShellCommand, Timeout);
            }


            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Execute a Linux shell command on the Data Client Laptop PC and return the response.
        /// </summary>
        /// <param name="ShellCommand"></param>
        /// <param name="Timeout"></param>
        /// <param name="Response"></param>
        public void ExecuteShellCommandOnClient(string ShellCommand, int Timeout, ref string[] Response)
        {

            try
            {
                DLSMain.InstrumentAPITrace("DataClient.ExecuteShellCommandOnClient with Response", ShellCommand, Timeout);
                if ((ShellCommand == null) || Timeout < 0)
                {
                    throw new Exception("Data Client::ExecuteShellCommandOnClient : Invalid Parameters");
                }
                // In validation mode Response is left as the caller passed it.
                if (ValidationMode) return;
                ConnectIfNeeded();
                m_DataClient.ExecuteShellCommandOnClient(ShellCommand, Timeout, ref Response);

            }


            catch (Exception ex)
            {
                throw new DLSException(ex);
            }

        }

        /// <summary>
        /// Execute a Linux shell command on the Data Client Application Server PC
        /// </summary>
        /// <param name="ShellCommand"></param>
        /// <param name="Timeout"></param>
        public void ExecuteShellCommandOnServer(string ShellCommand, int Timeout)
        {
            try
            {
                DLSMain.InstrumentAPITrace("DataClient.ExecuteShellCommandOnServer", ShellCommand, Timeout);
                // Here validation mode returns before the argument check, so invalid arguments are
                // accepted silently in that mode. The client-side variants check first.
                if (ValidationMode) return;
                if ((ShellCommand == null) || Timeout < 0)
                {
                    throw new Exception("Data Client::ExecuteShellCommandOnServer : Invalid Parameters");
                }
                ConnectIfNeeded();
                m_DataClient.ExecuteShellCommandOnServer(ShellCommand, Timeout);
            }


            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Execute a Linux shell command on the Data Client Application Server PC and return the response.
        /// </summary>
        /// <param name="ShellCommand"></param>
        /// <param name="Timeout"></param>
        /// <param name="Response"></param>
        public void ExecuteShellCommandOnServer(string ShellCommand, int Timeout, ref string[] Response)
        {
            try
            {
                DLSMain.InstrumentAPITrace("DataClient.ExecuteShellCommandOnServer with response", ShellCommand, Timeout);
                // As with the other server variant, validation mode skips the argument check and
                // leaves Response untouched.
                if (ValidationMode) return;
                if ((ShellCommand == null) || Timeout < 0)
                {
                    throw new Exception("Data Client::ExecuteShellCommandOnServer : Invalid Parameters");
                }
                ConnectIfNeeded();
                m_DataClient.ExecuteShellCommandOnServer(ShellCommand, Timeout, ref Response);
            }


            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Execute a Linux shell command on the Data Client Automation PC (this machine)
        /// </summary>
        /// <param name="ShellCommand"></param>
        /// <param name="Timeout"></param>
        public void ExecuteShellCommandOnController(string ShellCommand, int Timeout)
        {
            try
            {
                DLSMain.InstrumentAPITrace("DataClient.ExecuteShellCommandOnController", ShellCommand, Timeout);
                if (ValidationMode) return;
                if ((ShellCommand == null) || Timeout < 0)
                {
                    throw new Exception("Data Client::ExecuteShellCommandOnController : Invalid Parameters");
                }
                ConnectIfNeeded();
                // The controller variant uses the client's plain ExecuteShellCommand, not a
                // host-specific call.
                m_DataClient.ExecuteShellCommand(ShellCommand, Timeout);
            }


            catch (Exception ex)
            {
                throw new DLSException(ex);
            }

        }

        /// <summary>
        /// Execute a Linux shell command on the Data Client Automation PC (this machine) and return the response.
        /// </summary>
        /// <param name="ShellCommand"></param>
        /// <param name="Timeout"></param>
        /// <param name="Response"></param>
        public void ExecuteShellCommandOnController(string ShellCommand, int Timeout, ref string[] Response)
        {
            try
            {
                DLSMain.InstrumentAPITrace("DataClient.ExecuteShellCommandOnController with Response", ShellCommand, Timeout);
                if (ValidationMode) return;
                if ((ShellCommand == null) || Timeout < 0)
                {
                    throw new Exception("Data Client::ExecuteShellCommandOnController with Response : Invalid Parameters");
                }
                ConnectIfNeeded();
                // Response is filled only outside validation mode.
                m_DataClient.ExecuteShellCommand(ShellCommand, Timeout, ref Response);
            }


            catch (Exception ex)
            {
                throw new DLSException(ex);
            }

        }
        /// <summary>
        /// The delegate parameters mirror FTPBidirectionalTransfer so Invoke can pass both paths
        /// through.
        /// </summary>
        private delegate void delFTPBidirectionalTransfer(string DownloadFilePath, string UploadFilePath);

        /// <summary>
        ///  Start sending and receiving data simultaneously using  the File Transfer Protocol (FTP).
        /// </summary>
        /// <param name="DownloadFilePath"></param>
        /// <param name="UploadFilePath"></param>
        public void FTPBidirectionalTransfer(string DownloadFilePath, string UploadFilePath)
        {
            try
            {
                if (ValidationMode)
                {
                    m_LastTransferInfo = LastTransferDirection.BIDIRECTIONAL;
                    bTransferStarted = true;
                    bTransferEnded = false;
                    dtTransferStarted = DateTime.Now;
                    return;
                }
                ConnectIfNeeded();
                if (m_DataClient.InvokeRequired)
                {
                    delFTPBidirectionalTransfer delAction = new delFTPBidirectionalTransfer(FTPBidirectionalTransfer);
                    m_DataClient.Invoke(delAction, new object[] { DownloadFilePath, UploadFilePath });
                    return;
                }
                DLSMain.InstrumentAPITrace("Set::DataClient.FwdProtocol", TransferProtocol.FTP);
                m_DataClient.FwdProtocol = (int)TransferProtocol.FTP;
                DLSMain.InstrumentAPITrace("Set::DataClient.RevProtocol", TransferProtocol.FTP);
                m_DataClient.RevProtocol = (int)TransferProtocol.FTP;
                DLSMain.InstrumentAPITrace("Set::DataClient.DownloadFilePathname", DownloadFilePath);
                m_DataClient.DownloadFilePathname = DownloadFilePath;
                DLSMain.InstrumentAPITrace("Set::DataClient.UploadFilePathname", UploadFilePath);
                m_DataClient.UploadFilePathname = UploadFilePath;
                DLSMain.InstrumentAPITrace("DataClient.BeginContinuousBiDirectionalTransfer");
                // This starts a file-based bidirectional transfer, not a continuous one. Its
                // length is set by the files.
                m_DataClient.BiDirectionalTransfer();
                m_LastTransferInfo = LastTransferDirection.BIDIRECTIONAL;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
        /// <summary>
        /// This is the single-path delegate for marshalling FTPDownloadTransfer to the client's
        /// thread.
        /// </summary>
        private delegate void delFTPDownloadTransfer(string DownloadFilePath);

        /// <summary>
        /// Start receiving data using File Transfer Protocol (FTP).
        /// </summary>
        /// <param name="DownloadFilePath"></param>
        public void FTPDownloadTransfer(string DownloadFilePath)
        {
            try
            {
                if (ValidationMode)
                {
                    m_LastTransferInfo = LastTransferDirection.DOWNLOAD;
                    bTransferStarted = true;
                    bTransferEnded = false;
                    dtTransferStarted = DateTime.Now;
                    return;
                }
                ConnectIfNeeded();
                if (m_DataClient.InvokeRequired)
                {
                    delFTPDownloadTransfer delAction = new delFTPDownloadTransfer(FTPDownloadTransfer);
                    m_DataClient.Invoke(delAction, new object[] { DownloadFilePath });
                    return;
                }
                DLSMain.InstrumentAPITrace("Set::DataClient.FwdProtocol", TransferProtocol.FTP);
                m_DataClient.FwdProtocol = (int)TransferProtocol.FTP;
                DLSMain.InstrumentAPITrace("Set::DataClient.DownloadFilePathname", DownloadFilePath);
                // The file path is sent as given. An invalid path surfaces from the client as a
                // DLSException.
                m_DataClient.DownloadFilePathname = DownloadFilePath;
                DLSMain.InstrumentAPITrace("DataClient.DownloadTransfer");
                m_DataClient.DownloadTransfer();

                m_LastTransferInfo = LastTransferDirection.DOWNLOAD;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
        /// <summary>
        /// This is the single-path delegate for marshalling FTPUploadTransfer to the client's
        /// thread.
        /// </summary>
        private delegate void delFTPUploadTransfer(string UploadFilePath);

        /// <summary>
        /// Start transmitting data using File Transfer Protocol (FTP).
        /// </summary>
        /// <param name="UploadFilePath"></param>
        public void FTPUploadTransfer(string UploadFilePath)
        {
            try
            {
                if (ValidationMode)
                {
                    m_LastTransferInfo = LastTransferDirection.UPLOAD;
                    bTransferStarted = true;
                    bTransferEnded = false;
                    dtTransferStarted = DateTime.Now;
                    return;
                }
                ConnectIfNeeded();
                if (m_DataClient.InvokeRequired)
                {
                    delFTPUploadTransfer delAction = new delFTPUploadTransfer(FTPUploadTransfer);
                    m_DataClient.Invoke(delAction, new object[] { UploadFilePath });
                    return;
                }
                DLSMain.InstrumentAPITrace("Set::DataClient.RevProtocol", TransferProtocol.FTP);
                m_DataClient.RevProtocol = (int)TransferProtocol.FTP;
                DLSMain.InstrumentAPITrace("Set::DataClient.UploadFilePathname", UploadFilePath);
                m_DataClient.UploadFilePathname = UploadFilePath;
                DLSMain.InstrumentAPITrace("DataClient.UploadTransfer");
                m_DataClient.UploadTransfer();
                m_LastTransferInfo = LastTransferDirection.UPLOAD;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
        /// <summary>
        /// Returns the ConnectionMode (or transport) currently in use for data transfers
        /// </summary>
        /// <returns></returns>
        public ConnectionModes GetConnectionMode()
        {
            ConnectionModes eConnectionMode = ConnectionModes.DIALUP_NETWORKING;
            try
            {
                if (ValidationMode)
                {
                    // Validation mode returns the last mode set through SetConnectionMode, or
                    // dial-up networking if none was set.
                    return m_eConnectionMode;
                }
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Get::DataClient.ConnectionMode");
                // The client's integer is cast without a range check, so the ConnectionModes
                // member order must match the client's mode numbering.
                eConnectionMode = (ConnectionModes)m_DataClient.ConnectionMode;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return eConnectionMode;


        }

        /// <summary>
        /// Set ConnectionMode (or transport) that will be used for data transfers
        /// </summary>
        /// <param name="Mode"></param>
        public void SetConnectionMode(ConnectionModes Mode)
        {
            try
            {
                if (ValidationMode)
                {
                    m_eConnectionMode = Mode;
                    return;
                }
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.ConnectionMode", Mode);
                // The local copy is kept in step with the client so validation mode and later
                // reads agree. It is written before the client call, so a failed set still updates
                // it.
                m_eConnectionMode = Mode;
                m_DataClient.ConnectionMode = (int)Mode;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Returns size of maximum transmission unit (MTU) on the application server in bytes.
        /// UDP datagram (payload size) will not exceed this value.
        /// </summary>
        /// <returns></returns>
        public long GetServerMTUSize()
        {
            long lResult = -1;
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("DataClient.GetMTUSize");
                // A value of -1 is returned only if the client itself returns -1. Failures throw
                // instead.
                lResult = m_DataClient.GetMTUSize();
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return lResult;
        }

        /// <summary>
        /// Returns the calculated instantaneous downlink data transfer (throughput) rate in bits per second (bps)
        /// </summary>
        /// <returns></returns>
        public double GetDownloadInstantaneousThroughput()
        {
            double dThroughput = 0;
            try
            {
                if (ValidationMode)
                {
                    // The simulated throughput is a constant 10000 while a simulated transfer is
                    // running, and 0 otherwise.
                    if (bTransferStarted)
                        return 10000;
                    return 0;
                }
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("DataClient.GetFwdInstThroughput");
                dThroughput = m_DataClient.GetFwdInstThroughput();
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return dThroughput;
        }


        /// <summary>
        /// Returns the calculated instantaneous UDP uplink data transfer (throughput) rate in bits per second (bps)
        /// </summary>
        /// <returns></returns>
        public double GetUploadInstantaneousThroughput()
        {
            double dThroughput = 0;
            try
            {
                if (ValidationMode)
                {
                    if (bTransferStarted)
                        return 10000;
                    return 0;
                }
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("DataClient.GetRevInstThroughput");
                dThroughput = m_DataClient.GetRevInstThroughput();
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return dThroughput;
        }


        /// <summary>
        /// Returns bidirectional transfer statistics
        /// </summary>
        /// <param name="Download_Throughput"></param>
        /// <param name="Upload_Throughput"></param>
        /// <returns></returns>
        public bool GetFTPBidirectionalActiveTransferThroughput(ref double Download_Throughput, ref double Upload_Throughput)
        {
            Download_Throughput = 0;
            Upload_Throughput = 0;
            bool result = false;
            try
            {
                // The check runs before ConnectIfNeeded and also in validation mode. A
                // non-bidirectional last transfer throws even when no hardware is used.
                if (m_LastTransferInfo != LastTransferDirection.BIDIRECTIONAL)
                    throw new Exception
                        ("DataClient: Transfer Direction does not match GetFTPBidirectionalActiveTransferThroughput Statistics");

                ConnectIfNeeded();

                DLSMain.InstrumentAPITrace("DataClient.GetFTPBiDirectionalTransferThroughput");
                result = m_DataClient.GetFTPBiDirectionalTransferThroughput(ref Download_Throughput, ref Upload_Throughput);
                return result;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }

        }

        /// <summary>
        /// Returns downlink transfer statistics. 
        /// </summary>
        /// <param name="BytesRcvd"></param>
        /// <param name="BytesRem"></param>
        /// <param name="SecondsElapsed"></param>
        /// <param name="Throughput"></param>
        /// <returns></returns>
        public bool GetDownloadTransferStatistics(ref long BytesRcvd, ref long BytesRem, ref double SecondsElapsed, ref double Throughput)
        {
            BytesRcvd = 0;
            BytesRem = 0;
            SecondsElapsed = 0;
            Throughput = 0;
            bool result = false;
            try
            {
                // The direction check comes before the validation branch, so simulated statistics
                // are returned only after a simulated download was started.
                if (m_LastTransferInfo != LastTransferDirection.DOWNLOAD)
                    throw new Exception
                        ("DataClient: Transfer Direction does not match GetDownloadTransferStatistics ");

                if (ValidationMode)
                {
                    // The simulated byte counts and throughput are fixed values. Only the elapsed
                    // time is real. For example, 30 seconds after a simulated start,
                    // SecondsElapsed is about 30.
                    BytesRcvd = 10;
                    BytesRem = 10;
                    SecondsElapsed = (DateTime.Now - dtTransferStarted).TotalSeconds;
                    Throughput = 10000;
                    return true;
                }
                ConnectIfNeeded();

                DLSMain.InstrumentAPITrace("DataClient.GetDownloadTransferStatistics");
                result = m_DataClient.GetDownloadTransferStatistics(ref BytesRcvd, ref BytesRem, ref SecondsElapsed, ref Throughput);
                return result;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Returns detailed statistics about the last uplink (outgoing) data transfer
        /// </summary>
        /// <param name="BytesRcvd"></param>
        /// <param name="BytesRem"></param>
        /// <param name="SecondsElapsed"></param>
        /// <param name="Throughput"></param>
        /// <returns></returns>
        public bool GetUploadTransferStatistics(ref long BytesRcvd, ref long BytesRem, ref double SecondsElapsed, ref double Throughput)
        {
            BytesRcvd = 0;
            BytesRem = 0;
            SecondsElapsed = 0;
            Throughput = 0;
            bool result = false;
            try
            {
                // There is no validation mode branch. In that mode a recorded upload still leads
                // to ConnectIfNeeded, which does not create a client, so the client call fails.
                if (m_LastTransferInfo != LastTransferDirection.UPLOAD)
                    throw new Exception
                        ("DataClient: Transfer Direction does not match GetUploadTransferStatistics ");
                ConnectIfNeeded();

                DLSMain.InstrumentAPITrace("DataClient.GetUploadTransferStatistics");
                result = m_DataClient.GetUploadTransferStatistics(ref BytesRcvd, ref BytesRem, ref SecondsElapsed, ref Throughput);

                return result;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Returns the error or exception code and message if an error occurred during the last downlink data transfer.
        /// </summary>
        /// <param name="HResult"></param>
        /// <param name="ErrorString"></param>
        public void GetLastDownloadError(ref int HResult, ref string ErrorString)
        {
            try
            {
                ConnectIfNeeded();

                DLSMain.InstrumentAPITrace("DataClient.GetLastFwdError");
                // The client takes the message first and the code second, the reverse of this
                // method's parameter order.
                m_DataClient.GetLastFwdError(ref ErrorString, ref HResult);
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Returns the error or exception code and message if an error occurred during the last uplink data transfer.
        /// </summary>
        /// <param name="HResult"></param>
        /// <param name="ErrorString"></param>
        public void GetLastUploadError(ref int HResult, ref string ErrorString)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("DataClient.GetLastRevError");
                // The argument order is swapped for the client in the same way as in the downlink
                // variant.
                m_DataClient.GetLastRevError(ref ErrorString, ref HResult);
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
        /// <summary>
        /// Start downlink data download using Hyptertext Transfer Protocol (HTTP).
        /// </summary>
        /// <param name="DownloadFilePath"></param>
        public void HTTPDownloadTransfer(string DownloadFilePath)
        {
            try
            {
                // HTTP transfers have no validation mode branch and are not marshalled to the
                // client's thread.
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.FwdProtocol", TransferProtocol.HTTP);
                m_DataClient.FwdProtocol = (int)TransferProtocol.HTTP;
                DLSMain.InstrumentAPITrace("Set::DataClient.DownloadFilePathname", DownloadFilePath);
                m_DataClient.DownloadFilePathname = DownloadFilePath;
                DLSMain.InstrumentAPITrace("DataClient.DownloadTransfer");
                m_DataClient.DownloadTransfer();

                // The direction is recorded only after DownloadTransfer returned without throwing.
                m_LastTransferInfo = LastTransferDirection.DOWNLOAD;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Start uplink data upload using  Hyptertext Transfer Protocol (HTTP)
        /// </summary>
        /// <param name="UploadFilePath"></param>
        public void HTTPUploadTransfer(string UploadFilePath)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.RevProtocol", TransferProtocol.HTTP);
                m_DataClient.RevProtocol = (int)TransferProtocol.HTTP;
                DLSMain.InstrumentAPITrace("Set::DataClient.UploadFilePathname", UploadFilePath);
                m_DataClient.UploadFilePathname = UploadFilePath;
                DLSMain.InstrumentAPITrace("DataClient.UploadTransfer");
                m_DataClient.UploadTransfer();
                // The direction is recorded only after UploadTransfer returned without throwing.
                m_LastTransferInfo = LastTransferDirection.UPLOAD;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Returns true if downlink data transfer is in progress, otherwise false.
        /// </summary>
        /// <returns></returns>
        public bool IsDataDownloading()
        {
            bool IsDataDownContFlag = false;
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Get::DataClient.GetFwdTransferInProgress");
                IsDataDownContFlag = m_DataClient.GetFwdTransferInProgress();
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return IsDataDownContFlag;
        }

        /// <summary>
        /// Returns true if data call is connected for internet connection sharing or network interface card.
        /// Always returns the dialup connection status when dialup networking is enabled.
        /// </summary>
        /// <returns></returns>
        public bool IsConnectionActive()
        {
            bool data_call_active = false;
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Get::DataClient.IsConnectionActive");
                data_call_active = m_DataClient.IsConnectionActive();
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return data_call_active;
        }

        /// <summary>
        /// Returns true if uplink data transfer is in progress, otherwise false.
        /// </summary>
        /// <returns></returns>
        public bool IsDataUploading()
        {
            bool IsDataUpContFlag = false;
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Get::DataClient.GetRevTranferInProgress");
                IsDataUpContFlag = m_DataClient.GetRevTranferInProgress();
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return IsDataUpContFlag;
        }
        /// <summary>
        /// Returns true if data transfer (upload and/or download) is in progress, otherwise false.
        /// </summary>
        /// <returns></returns>
        public bool IsTransferInProgress()
        {
            bool IsTransferContFlag = false;
            try
            {
                if (ValidationMode)
                {
                    // A simulated transfer ends on its own 100 seconds after it started. The first
                    // check past that point marks it ended, so later validation reports success.
                    // For example, a check 120 seconds after start returns false and sets the
                    // ended state.
                    if ((DateTime.Now - dtTransferStarted).TotalSeconds >=100 && (bTransferStarted || !bTransferEnded))
                    {
                        bTransferStarted = false; bTransferEnded = true;
                        return false;
                    }
                    // Before the cutoff, a simulated transfer is in progress only when it was
                    // started and not yet ended.
                    return (bTransferStarted && !bTransferEnded);
                }
                ConnectIfNeeded();
                
                DLSMain.InstrumentAPITrace("Get::DataClient.IsTransferInProgress");
                IsTransferContFlag = m_DataClient.IsTransferInProgress();
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return IsTransferContFlag;
        }

        /// <summary>
        /// Load data client settings from a configuration file.
        /// </summary>
        /// <param name="ConfigurationFilePath"></param>
        public void LoadConfigurationFile(string ConfigurationFilePath)
        {
            try
            {
                if (ValidationMode) return;
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("DataClient.LoadConfigurationFile");
                m_DataClient.LoadConfigurationFile(ConfigurationFilePath);
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Takes a snapshot of the miroria.ra.agent.trace file and save it on the controller.
        /// </summary>
        /// <param name="LogFilePath"></param>
        public void SaveRemoteLog(string LogFilePath)
        {
            try
            {
                if (ValidationMode) return;
                ConnectIfNeeded();
                // This test runs after ConnectIfNeeded. Without a prior Connect call, no log is
                // saved and no error is raised.
                if (m_bIsConnectedAttempt)
                {
                    DLSMain.InstrumentAPITrace("DataClient.SaveRemoteLog");
                    m_DataClient.SaveRemoteLog(LogFilePath);
                }
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }

        }

        /// <summary>
        /// Set the downlink (download) data transfer rate in bits per second.
        /// </summary>
        /// <param name="DownlinkRate"></param>
        public void SetDLBlasterRate(int DownlinkRate)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.DownlinkRate", DownlinkRate);
                m_DataClient.DownlinkRate = DownlinkRate;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Set the uplink (upload) data transfer rate in bits per second.
        /// </summary>
        /// <param name="UplinkRate"></param>
        public void SetULBlasterRate(int UplinkRate)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.UplinkRate", UplinkRate);
                m_DataClient.UplinkRate = UplinkRate;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Enables or disables UDP data transfers based on network conditions. Generates a QoS Profile (exponential random variate with
        /// linear diminishing returns). Max values depends on sending and receiving buffer sizes. 
        /// Network bandwidth (RWP) simulation should be disabled when this is enabled.
        /// </summary>
        /// <param name="IsUDPAdaptive"></param>
        public void SetIsUDPAdaptive(bool IsUDPAdaptive)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.IsUDPAdaptive", IsUDPAdaptive);
                // Later transfer-start methods also write IsUDPAdaptive, so this value holds only
                // until the next one of them runs.
                m_DataClient.IsUDPAdaptive = IsUDPAdaptive;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Set subnet mask for UE-specific gateway route (for 1xEV or 1xRTT Data Call).
        /// Defaults are: 255.255.255.255 for 1xEV, 255.255.255.0 for 1xRTT.
        /// UE-specific gateway is replaced with the UE's assigned IP address by default.
        /// Set the IP address of the UE-specific gateway using the SetUEIPAddress DataClient method.
        /// </summary>
        /// <param name="NetworkMask"></param>
        public void SetNetworkMask(string NetworkMask)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.NetworkMask", NetworkMask);
                m_DataClient.NetworkMask = NetworkMask;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
        /// <summary>
        /// The trace uses the same label as the IPv4 mask, so both setters look alike in the log.
        /// </summary>
        public void SetNetworkMaskv6(string NetworkMask)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.NetworkMask", NetworkMask);
                m_DataClient.NetworkMaskv6 = NetworkMask;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Enables or disables UE-specific gateway route for 1xEv or 1xRTT networks.
        /// If enabled, traffic destined to the application server will flow through the UE-specific gateway
        /// If disabled, traffic destined to the application server will flow through the Ethernet adapter (Automatic).
        /// UseUEIPAsGateway is false by default.  The UE IP address is different during each data call attempt.
        /// Set the IP address of the UE-specific gateway using the SetUEIPAddress DataClient method.
        /// </summary>
        /// <param name="UseUEIPAsGateway"></param>
        public void SetUseUEIPAsGateway(bool UseUEIPAsGateway)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.UseUEIPAsGateway", UseUEIPAsGateway);
                m_DataClient.UseUEIPAsGateway = UseUEIPAsGateway;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets size of internal transfer data buffers in bytes
        /// </summary>
        /// <param name="InternalTransferBufferSize"></param>
        public void SetInternalTransferBufferSize(int InternalTransferBufferSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.InternalTransferBufferSize", InternalTransferBufferSize);
                m_DataClient.InternalTransferBufferSize = InternalTransferBufferSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets the socket buffer size in bytes.
        /// </summary>
        /// <param name="SocketBufferSize"></param>
        public void SetSocketBufferSize(int SocketBufferSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.SocketBufferSize", SocketBufferSize);
                m_DataClient.SocketBufferSize = SocketBufferSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets size of the packet (in bytes) for sending FTP data on client's socket.
        /// </summary>
        /// <param name="ClientLaptopFTPTxSocketBufferSize"></param>
        public void SetClientLaptopFTPTxSocketBufferSize(int ClientLaptopFTPTxSocketBufferSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.ClientLaptopFTPTxSocketBufferSize"
                    , ClientLaptopFTPTxSocketBufferSize);
                m_DataClient.ClientLaptopFTPTxSocketBufferSize = ClientLaptopFTPTxSocketBufferSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets size of the packet (in bytes) for sending FTP data on client's socket.
        /// </summary>
        /// <param name="ClientLaptopFTPRxSocketBufferSize"></param>
        public void  SetClientLaptopFTPRxSocketBufferSize(int ClientLaptopFTPRxSocketBufferSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.ClientLaptopFTPRxSocketBufferSize", ClientLaptopFTPRxSocketBufferSize);
                m_DataClient.ClientLaptopFTPRxSocketBufferSize = ClientLaptopFTPRxSocketBufferSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets size of the packet (in bytes) for sending FTP data on client's socket.
        /// </summary>
        /// <param name="ClientLaptopFTPTxPacketSize"></param>
        public void SetClientLaptopFTPTxPacketSize(int ClientLaptopFTPTxPacketSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.ClientLaptopFTPTxPacketSize"
                    , ClientLaptopFTPTxPacketSize);
                m_DataClient.ClientLaptopFTPTxPacketSize = ClientLaptopFTPTxPacketSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets size of the buffer in bytes for receiving FTP data on the data client laptop PC.
        /// </summary>
        /// <param name="ClientLaptopFTPRxPacketSize"></param>
        public void SetClientLaptopFTPRxPacketSize(int ClientLaptopFTPRxPacketSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.ClientLaptopFTPRxPacketSize"
                    , ClientLaptopFTPRxPacketSize);
                m_DataClient.ClientLaptopFTPRxPacketSize = ClientLaptopFTPRxPacketSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets the size of the packet (in bytes) for sending UDP data on the data client laptop PC
        /// </summary>
        /// <param name="ClientLaptopUDPTxSocketBufferSize"></param>
        public void SetClientLaptopUDPTxSocketBufferSize(int ClientLaptopUDPTxSocketBufferSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.ClientLaptopUDPTxSocketBufferSize"
                    , ClientLaptopUDPTxSocketBufferSize);
                m_DataClient.ClientLaptopUDPTxSocketBufferSize = ClientLaptopUDPTxSocketBufferSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets size of the packet (in bytes) for receiving UDP data from the data client laptop PC.
        /// </summary>
        /// <param name="ClientLaptopUDPRxSocketBufferSize"></param>
        public void  SetClientLaptopUDPRxSocketBufferSize(int ClientLaptopUDPRxSocketBufferSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.ClientLaptopUDPRxSocketBufferSize", ClientLaptopUDPRxSocketBufferSize);
                m_DataClient.ClientLaptopUDPRxSocketBufferSize = ClientLaptopUDPRxSocketBufferSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets size of packet (in bytes) for sending UDP data from Data Client Laptop PC.
        /// </summary>
        /// <param name="ClientLaptopUDPTxPacketSize"></param>
        public void SetClientLaptopUDPTxPacketSize(int ClientLaptopUDPTxPacketSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.ClientLaptopUDPTxPacketSize"
                    , ClientLaptopUDPTxPacketSize);
                m_DataClient.ClientLaptopUDPTxPacketSize = ClientLaptopUDPTxPacketSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets size of packet (in bytes) for receiving UDP data by Data Client Laptop PC.
        /// </summary>
        /// <param name="ClientLaptopUDPRxPacketSize"></param>
        public void SetClientLaptopUDPRxPacketSize(int ClientLaptopUDPRxPacketSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.ClientLaptopUDPRxPacketSize"
                    , ClientLaptopUDPRxPacketSize);
                m_DataClient.ClientLaptopUDPRxPacketSize = ClientLaptopUDPRxPacketSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets the size of the buffer in bytes for sending FTP data on the data client application server PC.
        /// </summary>
        /// <param name="AppServerFTPTxSocketBufferSize"></param>
        public void SetAppServerFTPTxSocketBufferSize(int AppServerFTPTxSocketBufferSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.AppServerFTPTxSocketBufferSize"
                    , AppServerFTPTxSocketBufferSize);
                m_DataClient.AppServerFTPTxSocketBufferSize = AppServerFTPTxSocketBufferSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
        
        /// <summary>
        /// Sets the size of the buffer in bytes for receiving FTP data on the data client application server PC.
        /// </summary>
        /// <param name="AppServerFTPRxSocketBufferSize"></param>
        public void  SetAppServerFTPRxSocketBufferSize(int AppServerFTPRxSocketBufferSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.AppServerFTPRxSocketBufferSize", AppServerFTPRxSocketBufferSize);
                m_DataClient.AppServerFTPRxSocketBufferSize = AppServerFTPRxSocketBufferSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
        
        /// <summary>
        /// Sets size of packet (in bytes) for sending FTP data by Data Client Application Server.
        /// </summary>
        /// <param name="AppServerFTPTxPacketSize"></param>
        public void SetAppServerFTPTxPacketSize(int AppServerFTPTxPacketSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.AppServerFTPTxPacketSize"
                    , AppServerFTPTxPacketSize);
                m_DataClient.AppServerFTPTxPacketSize = AppServerFTPTxPacketSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets size of packet (in bytes) for receiving FTP data by Data Client Application Server.
        /// </summary>
        /// <param name="AppServerFTPRxPacketSize"></param>
        public void SetAppServerFTPRxPacketSize(int AppServerFTPRxPacketSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.AppServerFTPRxPacketSize"
                    , AppServerFTPRxPacketSize);
                m_DataClient.AppServerFTPRxPacketSize = AppServerFTPRxPacketSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets size of the buffer in bytes for sending UDP data.
        /// </summary>
        /// <param name="AppServerUDPTxSocketBufferSize"></param>
        public void SetAppServerUDPTxSocketBufferSize(int AppServerUDPTxSocketBufferSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.AppServerUDPTxSocketBufferSize"
                    , AppServerUDPTxSocketBufferSize);
                m_DataClient.AppServerUDPTxSocketBufferSize = AppServerUDPTxSocketBufferSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets size of the buffer in bytes for receiving UDP data on the data client application server PC.
        /// </summary>
        /// <param name="AppServerUDPRxSocketBufferSize"></param>
        public void  SetAppServerUDPRxSocketBufferSize(int AppServerUDPRxSocketBufferSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.AppServerUDPRxSocketBufferSize"
                    , AppServerUDPRxSocketBufferSize);
                m_DataClient.AppServerUDPRxSocketBufferSize = AppServerUDPRxSocketBufferSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets the size of packet (in bytes) for sending UDP data from Data Client Application Server.
        /// </summary>
        /// <param name="AppServerUDPTxPacketSize"></param>
        public void SetAppServerUDPTxPacketSize(int AppServerUDPTxPacketSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.AppServerUDPTxPacketSize"
                    , AppServerUDPTxPacketSize);
                m_DataClient.AppServerUDPTxPacketSize = AppServerUDPTxPacketSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets size of packet (in bytes) for receiving UDP data by Data Client Application Server.
        /// </summary>
        /// <param name="AppServerUDPRxPacketSize"></param>
        public void SetAppServerUDPRxPacketSize(int AppServerUDPRxPacketSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.AppServerUDPRxPacketSize"
                    , AppServerUDPRxPacketSize);
                m_DataClient.AppServerUDPRxPacketSize = AppServerUDPRxPacketSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
        /// <summary>
        /// Sets window size in bytes for internal socket control to adjust throughput rate.
        /// </summary>
        /// <param name="SocketWindowSize"></param>
        public void SetSocketWindowSize(int SocketWindowSize)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.SocketWindowSize", SocketWindowSize);
                m_DataClient.SocketWindowSize = SocketWindowSize;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
        /// <summary>
        /// Set to True to enable verification of transfer files using checksums, or  False to disable.
        /// When set to True this parameter enables both HTTP and FTP file transfer verification.
        /// </summary>
        /// <param name="VerifyFile"></param>
        public void SetFileVerification(bool VerifyFile)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.FileVerification", VerifyFile);
                m_DataClient.FileVerification = VerifyFile;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
        /// <summary>
        /// Set to True to enable verification of HTTP transfer files using checksums, or  False to disable.  
        /// </summary>
        /// <param name="VerifyFile"></param>
        public void SetHTTPVerification(bool VerifyFile)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.HTTPVerification", VerifyFile);
                m_DataClient.HTTPTransferVerification = VerifyFile;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
        /// <summary>
        /// Set to True to enable verification of uploaded or downloaded FTP transfer files using checksums.
        /// </summary>
        /// <param name="VerifyFile"></param>
        public void SetFTPVerification(bool VerifyFile)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.FTPVerification", VerifyFile);
                m_DataClient.FTPTransferVerification = VerifyFile;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Set to True to enable verification of UDP transfer files using checksums.
        /// </summary>
        /// <param name="VerifyFile"></param>
        public void SetUDPVerification(bool VerifyFile)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.UDPTransferVerification", VerifyFile);
                m_DataClient.UDPTransferVerification = VerifyFile;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets frequency in seconds for periodically logging SDC throughput statistics.
        /// </summary>
        /// <param name="LogThroughputFreq"></param>
        public void SetLogThroughputFrequency(int LogThroughputFreq)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.LogThroughputFreq", LogThroughputFreq);
                m_DataClient.LogThroughputFreq = LogThroughputFreq;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
        /// <summary>
        /// IP Address of phone (not required by some connection modes).
        /// </summary>
        /// <param name="UEIPAddress"></param>
        public void SetUEIPAddress(string UEIPAddress)
        {
            try
            {
                // In validation mode m_eUEIPAddress keeps its previous value.
                if (ValidationMode) return;
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.UEIPAddress", UEIPAddress);
                // The public field is updated before the client call, so it changes even if the
                // client rejects the address.
                m_eUEIPAddress = UEIPAddress;
                m_DataClient.UEIPAddress = UEIPAddress;
            }


            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Set UE IPv6 Address
        /// </summary>
        /// <param name="UEIPAddressv6"></param>
        public void SetUEIPAddressv6(string UEIPAddressv6)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.UEIPAddressv6", UEIPAddressv6);
                m_DataClient.UEIPAddressv6 = UEIPAddressv6;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Set IP Address Type
        /// </summary>
        /// <param name="IPAddressType"></param>
        public void SetIPAddressType(string IPAddressType)
        {
            int iType = 0;
            try
            {
                // The match is case sensitive. Any other string, including "ipv6" in lower case,
                // leaves iType at 0, which is the IPv4 member.
                switch(IPAddressType)
                {
                    case "IPv4":
                        iType = (int)eIPAddressType.IPv4;
                        break;
                    case "IPv6":
                        iType = (int)eIPAddressType.IPv6;
                        break;
                }

                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.IPAddressType", iType);
                m_DataClient.IPAddressType = (int) iType;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Setter property for IP address type.
        /// IP address type is used to select an IP address from the device upon IP address based session binding.
        /// </summary>
        /// <param name="IPAddressType"></param>
        public void SetIPAddressType(eIPAddressType IPAddressType)
        {
            int iType = 0;
            // This check sits outside the try block. In validation mode the call returns before
            // connecting.
            if (ValidationMode) return; 
            try
            {
                // The switch only copies the enum's own value, so the result equals
                // (int)IPAddressType for both members.
                switch (IPAddressType)
                {
                    case eIPAddressType.IPv4:
                        iType = (int)eIPAddressType.IPv4;
                        break;
                    case eIPAddressType.IPv6:
                        iType = (int)eIPAddressType.IPv6;
                        break;
                }

                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("Set::DataClient.IPAddressType", iType);
                m_DataClient.IPAddressType = (int)iType;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets the ServerIP Address of the data client 
        /// </summary>
        /// <param name="serverIP"></param>
        public void SetServerIPAddress(string serverIP)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("DataClient.SetServerIPAddress");
                // This writes to the live client only. m_ServerIPAddress is not updated, so a
                // later reconnect through eConnect still uses the stored value.
                m_DataClient.ServerIPAddress = serverIP;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets the ServerIP Address of the data client 
        /// </summary>
        /// <param name="serverIP"></param>
        public void SetServerIPv6Address(string serverIP)
        {
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("DataClient.SetServerIPAddress");
                // The trace label is the IPv4 one. The value goes to ServerIPAddressv6 on the live
                // client only, not to m_ServerIPAddressv6.
                m_DataClient.ServerIPAddressv6 = serverIP;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
        /// <summary>
        /// Add a static route from the data client laptop PC to the application server.
        /// </summary>
        /// <returns></returns>
        public bool AddStaticRouteForAppServer()
        {
            bool bResult = false;
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("DataClient.AddStaticRouteForAppServer");
                bResult = m_DataClient.AddStaticRouteForAppServer();
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return bResult;
        }

        /// <summary>
        /// Delete a static route and clean up data called from the data client laptop PC to the application server.
        /// </summary>
        /// <returns></returns>
        public bool DeleteStaticRouteForAppServer()
        {
            bool bResult = false;
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("DataClient.DeleteStaticRouteForAppServer");
                bResult = m_DataClient.DeleteStaticRouteForAppServer();
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return bResult;
        }

        /// <summary>
        /// The result is always false, whether or not the name was accepted. Failures are reported
        /// only as a DLSException.
        /// </summary>
        public bool SetNICInterfaceName(string NICInterfaceName)
        {
            bool bResult = false;
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("set::DataClient.DeviceInterfaceNameForNIC", NICInterfaceName);
                m_DataClient.DeviceInterfaceNameForNIC = NICInterfaceName;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return bResult;        
        }

        /// <summary>
        /// The NIC name is read directly from the client, whatever connection mode is active.
        /// </summary>
        public string GetNICInterfaceName()
        {
            string result = null;
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("get::DataClient.DeviceInterfaceNameForNIC");
                result = m_DataClient.DeviceInterfaceNameForNIC;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return result;      
        }

        /// <summary>
        /// The result is always false. In validation mode nothing is stored, so the public field
        /// keeps its old value.
        /// </summary>
        public bool SetNetworkInterfaceIdentificationMethod
            ( NetworkInterfaceIdentificationMethod Method )
        {
            bool bResult = false;
            try
            {
                if (ValidationMode)
                    return false;
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("set::DataClient.InterfaceIdentificationMethod", (int)Method);
                // The public field is assigned before the client call, so it changes even if the
                // client rejects the method.
                m_eNetworkInterfaceIdentificationMethod = Method;
                m_DataClient.InterfaceIdentificationMethod = (int)Method;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return bResult;
        }

        /// <summary>
        /// There is no validation mode branch. The client's integer is cast to the enum without a
        /// range check.
        /// </summary>
        public NetworkInterfaceIdentificationMethod GetNetworkInterfaceIdentificationMethod()
        {
            NetworkInterfaceIdentificationMethod result =
                NetworkInterfaceIdentificationMethod.DEVICE_INTERFACE_NAME;
            try
            {
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("get::DataClient.InterfaceIdentificationMethod");
                result = (NetworkInterfaceIdentificationMethod)m_DataClient.InterfaceIdentificationMethod;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return result;
        }

        /// <summary>
        /// The result is always false. In validation mode the name is kept locally for
        /// GetDeviceInterfaceNameForICS.
        /// </summary>
        public bool SetDeviceInterfaceNameForICS(string strDeviceInterfaceNameForICS)
        {
            bool bResult = false;
            try
            {
                if (ValidationMode)
                {
                    m_sDeviceInterfaceNameForICS = strDeviceInterfaceNameForICS;
                    return false;
                }
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("set::DataClient.DeviceInterfaceNameForICS", strDeviceInterfaceNameForICS);
                m_DataClient.DeviceInterfaceNameForICS = strDeviceInterfaceNameForICS;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return bResult;
        }

        /// <summary>
        /// In validation mode this returns the locally kept name, which starts with the class
        /// default.
        /// </summary>
        public string GetDeviceInterfaceNameForICS()
        {
            string result = null;
            try
            {
                if (ValidationMode)
                    return m_sDeviceInterfaceNameForICS;
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("get::DataClient.DeviceInterfaceNameForICS");
                result = m_DataClient.DeviceInterfaceNameForICS;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return result;
        }
        
        /// <summary>
        /// The result is always false. In validation mode the name is kept locally for
        /// GetDialUpConnectionName.
        /// </summary>
        public bool SetDialUpConnectionName(string strDialUpConnectionName)
        {
            bool bResult = false;
            try
            {
                if (ValidationMode)
                {
                    m_sDialUpConnectionName = strDialUpConnectionName;
                    return false;
                }
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("set::DataClient.DialUpConnection", strDialUpConnectionName);
                m_DataClient.DialUpConnection = strDialUpConnectionName;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return bResult;
        }

        /// <summary>
        /// In validation mode this returns the locally kept name, which starts with the class
        /// default.
        /// </summary>
        public string GetDialUpConnectionName()
        {
            string result = null;
            try
            {
                if (ValidationMode)
                    return m_sDialUpConnectionName;
                ConnectIfNeeded();
                DLSMain.InstrumentAPITrace("get::DataClient.DialUpConnection");
                result = m_DataClient.DialUpConnection;
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return result;
        }

        /// <summary>
        /// Prints the route table to the Miroria Data Client log file. Do not use in network bandwidth and latency simulation test cases.
        /// </summary>
        public void PrintRouteTable()
        {
            try
            {
                // Validation mode returns before the trace, so the call is not logged there.
                if (ValidationMode) return;
                DLSMain.InstrumentAPITrace("DataClient.PrintRouteTable");
                ConnectIfNeeded();
                m_DataClient.PrintRouteTable();
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Checks if Miroria_DC_Agent process is active in Data Client Laptop PC.
        /// </summary>
        /// <returns></returns>
        public bool IsRemotingActive()
        {
            bool bResult = false;
            try
            {
                // In validation mode the agent is always reported as active.
                if (ValidationMode)
                    return true;
                DLSMain.InstrumentAPITrace("DataClient.IsRemotingActive");
                ConnectIfNeeded();
                bResult = m_DataClient.IsRemotingActive();
            }

            catch (Exception ex)
            {
                throw new DLSException(ex);
            }

            return bResult;
        }

        /// <summary>
        /// All outputs are zeroed first, so callers see zeros wherever the client does not write a
        /// value.
        /// </summary>
        public bool GetBiDirectionalTransferStatistics(ref long BytesSent, ref long BytesRcvd, ref long ldBytesRemaining,
            ref long upldBytesRemaining, ref double dldSecondsElapsed, ref double upldSecondsElapsed, ref double dldThroughput,
            ref double upldThroughput)
        {
            BytesSent = 0;
            BytesRcvd = 0;
            ldBytesRemaining = 0;
            upldBytesRemaining = 0;
            dldSecondsElapsed = 0;
            upldSecondsElapsed = 0;
            dldThroughput = 0;
            upldThroughput = 0;
            bool result = false;
            try
            {
                // Validation mode returns true with all zeros before the direction check, unlike
                // the single-direction statistics getters.
                if (ValidationMode)
                    return true;
                // Outside validation mode, statistics are read only when the last recorded
                // transfer was bidirectional. Otherwise this throws.
                if (m_LastTransferInfo != LastTransferDirection.BIDIRECTIONAL)
                    throw new Exception
                        ("DataClient: Transfer Direction does not match GetBiDirectionalTransferStatistics ");
                ConnectIfNeeded();

                DLSMain.InstrumentAPITrace("DataClient.GetUploadTransferStatistics");
                result = m_DataClient.GetBiDirectionalTransferStatistics(
                    ref BytesSent, ref BytesRcvd, ref ldBytesRemaining, ref upldBytesRemaining, 
                    ref dldSecondsElapsed, ref upldSecondsElapsed, ref dldThroughput,ref upldThroughput);

                return result;
            }

            catch (Exception ex)
            {
                // This is the only statistics getter that also traces the exception message before
                // wrapping it.
                DLSMain.InstrumentAPITrace("Exception: " + ex.Message);
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// The values are cast to int for the client and to the client's address type in
        /// SinglePingEx, so the member order is part of the interface.
        /// </summary>
        public enum eIPAddressType
        {
            IPv4,
            IPv6,
        }

        #region Delegates Defination
        /// <summary>
        /// Each delegate mirrors one UDP transfer overload exactly. That lets the method group
        /// conversion inside that overload bind back to it for Control.Invoke.
        /// </summary>
        private delegate void delUDPBidirectionalTransfer(int DownloadTime, int UploadTime, int DownloadDataRate, int UploadDataRate);
        private delegate void delOverloadUDPBidirectionalTransfer(int DownloadTime, int UploadTime, bool IsUDPAdaptive, int DownloadDataRate, int UploadDataRate);
        private delegate void delUDPDownloadTransfer(int DownloadTime, int DownloadDataRate);
        private delegate void delOverloadUDPDownloadTransfer(int DownloadTime, bool IsUDPAdaptive, int DownloadDataRate);
        private delegate void delUDPUploadTransfer(int UploadTime, int UploadDataRate);
        private delegate void delOverloadUDPUploadTransfer(int UploadTime, bool IsUDPAdaptive, int UploadDataRate);
        #endregion
        /// <summary>
        /// Transfer Direction
        /// </summary>
        public enum eTransferDirection
        {
            /// <summary>
            /// The values are passed through to the client's ping calls unchanged, so the order
            /// must match the client's direction numbering.
            /// </summary>
            DOWNLOAD,
            UPLOAD,
            BIDIRECTIONAL,
       }

    }

   

}
