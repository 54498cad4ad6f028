using System;
using System.Net;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.UEUtils
{
    /// <summary>
    /// The data client settings (server/client addresses, connection mode, FTP mode, shell
    /// commands run around registration and calls). Setters store the value; Commit sends the
    /// changed ones to the data client.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class CustomizeDataClient : BaseConfigurationStep
    {
        /// <summary>
        /// Only Passive sets the data client's passive FTP flag on Commit; Active clears it.
        /// </summary>
        public enum FTPModeType { Active, Passive }

        /// <summary>
        /// The name the UE utility steps give the data client's connection modes.
        /// </summary>
        public static class ConnectionModeType
        {
            /// <summary>
            /// The only connection mode named here; the other modes are used through
            /// CDataClient.ConnectionModes directly.
            /// </summary>
            public const CDataClient.ConnectionModes NonTethered = CDataClient.ConnectionModes.NON_TETHERED;
        }

        /// <summary>
        /// Kept out of serialization. Only the constructor sets it.
        /// </summary>
        [NonSerialized]
        private DLSMain DLSRef;

        private bool m_Enabled = true;
        private string m_ServerIPAddress = "192.168.0.70";
        private string m_ClientIPAddress = "192.168.0.55";
        private string m_IPAddressType = "IPv4";
        private CDataClient.ConnectionModes m_ConnectionMode = CDataClient.ConnectionModes.DIALUP_NETWORKING;
        private CDataClient.NetworkInterfaceIdentificationMethod m_InterfaceIdentificationMethod = CDataClient.NetworkInterfaceIdentificationMethod.NETWORK_ASSIGNED_IP_ADDRESS;
        private string m_DeviceInterfaceName = "";
        /// <summary>
        /// While null, Commit sends only the delay and leaves the data client's verification type
        /// as it was.
        /// </summary>
        private Enum m_ConnectionVerifiction = null;
        private int m_ConnectionVerificationDelay = 5000;
        private FTPModeType m_FTPMode = FTPModeType.Active;

        /// <summary>
        /// Each flag is set by its setters, even when the value is unchanged. Commit clears it just
        /// before sending that group, so a group whose send throws is not sent again by a later
        /// Commit.
        /// </summary>
        private bool m_Address_IsDirty = false;
        private bool m_ConnectionMode_IsDirty = false;
        private bool m_InterfaceIdentification_IsDirty = false;
        private bool m_ConnectionVerification_IsDirty = false;
        private bool m_FTPMode_IsDirty = false;

        public bool Enabled { get { return m_Enabled; } set { m_Enabled = value; } }

        public string ServerIPAddress
        {
            get { return m_ServerIPAddress; }
            // Both address setters share one flag, so changing either one resends both addresses
            // and the address type.
            set { m_ServerIPAddress = value; SetAddressType(value); m_Address_IsDirty = true; }
        }

        public string ClientIPAddress
        {
            get { return m_ClientIPAddress; }
            set { m_ClientIPAddress = value; SetAddressType(value); m_Address_IsDirty = true; }
        }

        public CDataClient.ConnectionModes ConnectionMode
        {
            get { return m_ConnectionMode; }
            set { m_ConnectionMode = value; m_ConnectionMode_IsDirty = true; }
        }

        public CDataClient.NetworkInterfaceIdentificationMethod InterfaceIdentificationMethod
        {
            get { return m_InterfaceIdentificationMethod; }
            set { m_InterfaceIdentificationMethod = value; m_InterfaceIdentification_IsDirty = true; }
        }

        public string DeviceInterfaceName
        {
            get { return m_DeviceInterfaceName; }
            // Shares the flag with the identification method. Commit sends the name only while the
            // method is DEVICE_INTERFACE_NAME.
            set { m_DeviceInterfaceName = value; m_InterfaceIdentification_IsDirty = true; }
        }

        /// <summary>
        /// Ping or Delay, sent to the data client by name.
        /// </summary>
        public Enum ConnectionVerifiction
        {
            get { return m_ConnectionVerifiction; }
            set { m_ConnectionVerifiction = value; m_ConnectionVerification_IsDirty = true; }
        }

        public int ConnectionVerificationDelay
        {
            get { return m_ConnectionVerificationDelay; }
            set { m_ConnectionVerificationDelay = value; m_ConnectionVerification_IsDirty = true; }
        }

        public FTPModeType FTPMode
        {
            get { return m_FTPMode; }
            set { m_FTPMode = value; m_FTPMode_IsDirty = true; }
        }

        /// <summary>
        /// These six have no dirty flag, and Commit never sends them.
        /// </summary>
        public string PreRegistrationShellCommandString { get; set; }
        public int PreRegistrationShellCommandTimeout { get; set; }
        public string PreCallShellCommandString { get; set; }
        public int PreCallShellCommandTimeout { get; set; }
        public string PostCallShellCommandString { get; set; }
        public int PostCallShellCommandTimeout { get; set; }

        public CustomizeDataClient(DLSMain instance)
        {
            DLSRef = instance;
            // Only the shell command settings are reset here. The other settings keep their field
            // defaults with no flag set, so a Commit right after construction sends nothing.
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            PreRegistrationShellCommandString = PreCallShellCommandString = PostCallShellCommandString = "";
            PreRegistrationShellCommandTimeout = PreCallShellCommandTimeout = PostCallShellCommandTimeout = 60;
        }

        /// <summary>
        /// Starts the address type over at IPv4; the address setters turn it to IPv6 when given
        /// an IPv6 address.
        /// </summary>
        public void InitializeIPType()
        {
            m_IPAddressType = "IPv4";
        }

        private void SetAddressType(string address)
        {
            IPAddress ip;
            if (IPAddress.TryParse(address, out ip) && ip.AddressFamily == AddressFamily.InterNetworkV6)
                m_IPAddressType = "IPv6";
        }

        /// <summary>
        /// Sends the changed settings to the data client; nothing when there is none.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            try
            {
                // A handle of any other type throws InvalidCastException, which comes out as the
                // DLSException below.
                CDataClient DC = (CDataClient)DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT];
                // With no data client, Commit succeeds and no flags are cleared, so the changes go
                // out on a later Commit once the instrument exists.
                if (DC == null)
                    return DLSResultEnum.DLS_SUCCESS;

                // The addresses go first: the client address only takes effect when the data client
                // connects (nothing writes it to a connected client), and the server setter only
                // keeps the address for a reconnect; SetServerIPAddress writes it to the live client.
                if (m_Address_IsDirty)
                {
                    m_Address_IsDirty = false;
                    DC.ClientIPAddress = m_ClientIPAddress;
                    DC.ServerIPAddress = m_ServerIPAddress;
                    DC.SetIPAddressType(m_IPAddressType);
                    DC.SetServerIPAddress(m_ServerIPAddress);
                }
                if (m_ConnectionMode_IsDirty)
                {
                    m_ConnectionMode_IsDirty = false;
                    DC.SetConnectionMode(m_ConnectionMode);
                }
                if (m_InterfaceIdentification_IsDirty)
                {
                    m_InterfaceIdentification_IsDirty = false;
                    DC.SetNetworkInterfaceIdentificationMethod(m_InterfaceIdentificationMethod);
                    // Changing only the name while another method is selected clears the flag
                    // without sending anything.
                    if (m_InterfaceIdentificationMethod == CDataClient.NetworkInterfaceIdentificationMethod.DEVICE_INTERFACE_NAME)
                        DC.DeviceInterfaceName = m_DeviceInterfaceName;
                }
                if (m_ConnectionVerification_IsDirty)
                {
                    m_ConnectionVerification_IsDirty = false;
                    if (m_ConnectionVerifiction != null)
                        DC.ConnectionVerificationType = m_ConnectionVerifiction.ToString();
                    DC.ConnectionVerificationDelay = m_ConnectionVerificationDelay;
                }
                if (m_FTPMode_IsDirty)
                {
                    m_FTPMode_IsDirty = false;
                    DC.FTPPassiveMode = (m_FTPMode == FTPModeType.Passive);
                }
            }
            catch (Exception ex)
            {
                // Groups sent before the failure stay cleared; the failing group and later ones
                // are handled by the flag rules above.
                throw new DLSException("Error occurred during SS.UEUtils.CustomizeDataClient", ex);
            }
            return DLSResultEnum.DLS_SUCCESS;
        }
    }
}
