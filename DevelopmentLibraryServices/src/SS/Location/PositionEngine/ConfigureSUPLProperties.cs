/*
 * Holds the settings for a SUPL location server session: TLS session settings, SUPL message
 * parameters, the SLP address and port, the SUPL timers and the UDP destination. Values live in
 * private fields split into four groups, and each group has its own dirty flag. Every public
 * setter stores its value and raises its group's flag, whether or not the value changed. The
 * constructor loads a full default set with all four flags raised. The long Commit overload
 * overwrites all thirty-nine fields at once and raises all four flags, and the DirtyStat
 * properties let callers read or lower each flag without touching any value.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    ///  Sets SLP address properties for A-GPS and UE-based operation.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureSUPLProperties : BaseConfigurationStep
    {
        /// <summary>
        /// One port value is the default for three separate settings: SUPLSMSDestPort, SLPPortNum
        /// and UDPDestPort. Changing it shifts all three defaults together, though each can still
        /// be overridden on its own through its setter or Commit.
        /// </summary>
        private const Int32 PORT_NUM = 7275;
        /// <summary>
        /// Default timer values loaded by InitializeVars: the three UT timers start at zero, and
        /// ST1 and ST2 start at ten and thirty. Nothing here converts or range-checks the timers,
        /// so any Int32 a caller supplies is stored as given.
        /// </summary>
        private const Int32 Default_UT1Timer = 0;
        private const Int32 Default_UT2Timer = 0;
        private const Int32 Default_UT3Timer = 0;
        private const Int32 Default_ST1Timer = 10;
        private const Int32 Default_ST2Timer = 30;
        /// <summary>
        /// NonSerialized, so a deserialized instance has a null DLSRef; this class only stores it
        /// in the constructor.
        /// </summary>
        [NonSerialized]
        internal DLSMain DLSRef = null;

        /// <summary>
        /// The ten TLS session settings, whose setters raise m_TLSProp_IsDirty.
        /// </summary>
        private String m_TLSRootCertLocation;
        private Boolean m_TurnSecureSession;
        private TlsVersionsEnum m_TlsVersion;
        private TlsVerHMACHashEnum m_TlsVerHMACHash;
        private TlsCipherSuitesEnum m_TlsCipherSuite;
        private TlsLibraryEnum m_TlsLibrary;
        private String m_TLSCertificateLoc;
        private String m_TLSPrivKeyLoc;
        private String m_TLSCertDestination;
        private String m_TLSPassword;

        /// <summary>
        /// These seven message and SMS settings are declared apart from the TLS fields, yet their
        /// setters also raise m_TLSProp_IsDirty, so a change to any of them is reported under the
        /// TLS group.
        /// </summary>
        private String m_ContentType;
        private String m_ApplicationID;
        private Int64 m_SessionID_StartValue;
        private String m_SUPL_ProtocolVersion;
        private ServiceCenterTimestampEnum m_ServiceCenterTimestampType;
        private String m_SMSPID;
        private String m_SMSTimeZoneValue;
        /// <summary>
        /// The eight SUPL initiation, notification and identity settings, whose setters raise
        /// m_SUPLProp_IsDirty.
        /// </summary>
        private TriggerChiocesEnum m_SUPLInitiationMethod;
        private Int32 m_SUPLSMSDestPort;
        private NotifAndPrivacyTypesEnum m_SUPLNotificationType;
        private EncodingTypesEnum m_SUPLEncodingType;
        private String m_SUPLRequestorID;
        private IDTypeEnum m_SUPLRequestorIDType;
        private String m_SUPLClientName;
        private IDTypeEnum m_SUPLClientNameType;

        /// <summary>
        /// The first five fields here form the SLP group and raise m_SLPProp_IsDirty. The UT and ST
        /// timers declared alongside them raise m_SUPLProp_IsDirty instead.
        /// </summary>
        private SLPAddressTypesEnum m_SLPAddressChoice;
        private IPAddressTypesEnum m_SLPIPAddressType;
        private String m_SLPIPAddress;
        private String m_SLPFQDN;
        private Int32 m_SLPPortNum;
        private Int32 m_UT1Timer;
        private Int32 m_UT2Timer;
        private Int32 m_UT3Timer;
        private Int32 m_ST1Timer;
        private Int32 m_ST2Timer;

        /// <summary>
        /// One flag per group. Each flag starts raised and is raised again by every setter in its
        /// group and by Commit. It is lowered only through the matching DirtyStat setter.
        /// </summary>
        private Boolean m_TLSProp_IsDirty;
        private Boolean m_SLPProp_IsDirty;
        private Boolean m_SUPLProp_IsDirty;
        private Boolean m_SUPLUDP_IsDirty;

        /// <summary>
        /// The four UDP destination settings, tracked by m_SUPLUDP_IsDirty. Both an IPv4 and an
        /// IPv6 address string are kept; SetIPAddressType only records which kind is selected, and
        /// neither string is cleared when it changes.
        /// </summary>
        private Int32 m_SUPLUDPDestPort;
        private IPAddressTypesEnum m_SetIPAddressType;
        private String m_SetIPv4Address;
        private String m_SetIPv6Address;

        /// <summary>
        /// InitializeVars must run here because every field, including the four dirty flags, is
        /// given its starting value only there.
        /// </summary>
        public ConfigureSUPLProperties(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        
        
        /// <summary>
        /// Resets all thirty-nine values to their defaults and raises all four dirty flags, so a
        /// fresh instance reports its full default set as pending. Calling it again discards any
        /// values set since.
        /// </summary>
        protected override void InitializeVars()
        {
             // The three file locations default to absolute paths; they are stored as strings
             // only, and no file is opened or checked here.
             m_TLSRootCertLocation = "C:\\Program Files\\Test Vendor\\TestDrive ULTS\\SERVERCERTIFICATES\\vendorroot.cer";
             m_TurnSecureSession = true;
             m_TlsVersion = TlsVersionsEnum.VER_AUTO;
             m_TlsVerHMACHash = TlsVerHMACHashEnum.SHA1;
             m_TlsCipherSuite = TlsCipherSuitesEnum.SUITE_TLS_RSA_WITH_AES_128_CBC_SHA;
             m_TlsLibrary = TlsLibraryEnum.GnuTls;
             m_TLSCertificateLoc = "C:\\Program Files\\Test Vendor\\TestDrive ULTS\\SERVERCERTIFICATES\\vendor-lcs.cer";
             m_TLSPrivKeyLoc = "C:\\Program Files\\Test Vendor\\TestDrive ULTS\\PRIVATEKEYS\\vendorkey.pem";
             m_TLSCertDestination = "www.slp-server.example";
             m_TLSPassword = "<TLS_PASSWORD>";

             // The protocol strings and the two SMS header values are held as text exactly as
             // written, and none of them is parsed or validated in this class.
             m_ContentType = "application/vnd.omaloc-supl-init";
             m_ApplicationID = "x-oma-application:ulp.ua";
             // The session ID start value is an Int64 that starts at 1; this class only stores it
             // and never increments it.
             m_SessionID_StartValue = 1;
             m_SUPL_ProtocolVersion = "1.0.0";
             m_ServiceCenterTimestampType = ServiceCenterTimestampEnum.GPSTime;
             m_SMSPID = "7D";
             m_SMSTimeZoneValue = "2B";
             m_SUPLInitiationMethod = TriggerChiocesEnum.WAP_PUSH;
             // Reuses PORT_NUM, as m_SLPPortNum and m_SUPLUDPDestPort do below.
             m_SUPLSMSDestPort = PORT_NUM;
             m_SUPLNotificationType = NotifAndPrivacyTypesEnum.NoNotifNoVerif;
             m_SUPLEncodingType = EncodingTypesEnum.UCS2;
             m_SUPLRequestorID = "";
             m_SUPLRequestorIDType = IDTypeEnum.logicalName;
             m_SUPLClientName = "";
             m_SUPLClientNameType = IDTypeEnum.logicalName;
             // Both an SLP IP address and an SLP FQDN receive defaults, so whichever form
             // SLPAddressChoice selects already has a value. The IP type set next describes
             // m_SLPIPAddress.
             m_SLPAddressChoice = SLPAddressTypesEnum.IPAddress;
             m_SLPIPAddressType = IPAddressTypesEnum.IPv4;
             m_SLPIPAddress = "192.168.0.35";
             m_SLPFQDN = "www.slp-server.example";
             m_SLPPortNum = PORT_NUM;
             m_UT1Timer = Default_UT1Timer;
             m_UT2Timer = Default_UT2Timer;
             m_UT3Timer = Default_UT3Timer;
             m_ST1Timer = Default_ST1Timer;
             m_ST2Timer = Default_ST2Timer;

             m_SUPLUDPDestPort = PORT_NUM;
             // IPv4 is selected while an IPv6 default is also filled in, so switching
             // SetIPAddressType alone still leaves an address of the chosen kind.
             m_SetIPAddressType = IPAddressTypesEnum.IPv4;
             m_SetIPv4Address = "192.168.9.1";
             m_SetIPv6Address = "0:0:0:0:0:ffff:c0a8:0023";

             // All four groups start dirty, so the defaults count as changes not yet applied.
             m_SUPLUDP_IsDirty = true;
             m_TLSProp_IsDirty = true;
             m_SLPProp_IsDirty = true;
             m_SUPLProp_IsDirty = true;
        }
        
        /// <summary>
        /// Each property from here to TLSPassword writes its field and raises m_TLSProp_IsDirty
        /// unconditionally; for example, setting TlsVersion to its current value still raises the
        /// flag.
        /// </summary>
        public String TLSRootCertLocation
        {
            get
            {
                return m_TLSRootCertLocation;
            }
            set
            {
                m_TLSRootCertLocation = value;
                m_TLSProp_IsDirty = true;
            }
        }
        public Boolean TurnSecureSession
        {
            get
            {
                return m_TurnSecureSession;
            }
            set
            {
                m_TurnSecureSession = value;
                m_TLSProp_IsDirty = true;
            }
        }
        public TlsVersionsEnum TlsVersion
        {
            get
            {
                return m_TlsVersion;
            }
            set
            {
                m_TlsVersion = value;
                m_TLSProp_IsDirty = true;
            }
        }
        public TlsVerHMACHashEnum TlsVerHMACHash
        {
            get
            {
                return m_TlsVerHMACHash;
            }
            set
            {
                m_TlsVerHMACHash = value;
                m_TLSProp_IsDirty = true;
            }
        }
        public TlsCipherSuitesEnum TlsCipherSuite
        {
            get
            {
                return m_TlsCipherSuite;
            }
            set
            {
                m_TlsCipherSuite = value;
                m_TLSProp_IsDirty = true;
            }
        }
        public TlsLibraryEnum TlsLibrary
        {
            get
            {
                return m_TlsLibrary;
            }
            set
            {
                m_TlsLibrary= value;
                m_TLSProp_IsDirty = true;
            }
        }
        public String TLSCertificateLoc
        {
            get
            {
                return m_TLSCertificateLoc;
            }
            set
            {
                m_TLSCertificateLoc = value;
                m_TLSProp_IsDirty = true;
            }
        }
        public String TLSPrivKeyLoc
        {
            get
            {
                return m_TLSPrivKeyLoc;
            }
            set
            {
                m_TLSPrivKeyLoc = value;
                m_TLSProp_IsDirty = true;
            }
        }
        public String TLSCertDestination
        {
            get
            {
                return m_TLSCertDestination;
            }
            set
            {
                m_TLSCertDestination = value;
                m_TLSProp_IsDirty = true;
            }
        }
        public String TLSPassword
        {
            get
            {
                return m_TLSPassword;
            }
            set
            {
                m_TLSPassword = value;
                m_TLSProp_IsDirty = true;
            }
        }

        /// <summary>
        /// ContentType through SMS_TimeZoneValue also raise the TLS flag rather than the SUPL flag,
        /// so lowering TLSPropDirtyStat also clears the pending mark for these seven settings.
        /// </summary>
        public String ContentType
        {
            get
            {
                return m_ContentType;
            }
            set
            {
                m_ContentType = value;
                m_TLSProp_IsDirty = true;
            }
        }
        public String ApplicationID
        {
            get
            {
                return m_ApplicationID;
            }
            set
            {
                m_ApplicationID = value;
                m_TLSProp_IsDirty = true;
            }
        }
        public Int64 SessionID_StartValue
        {
            get
            {
                return m_SessionID_StartValue;
            }
            set
            {
                m_SessionID_StartValue = value;
                m_TLSProp_IsDirty = true;
            }
        }
        public String SUPL_ProtocolVersion
        {
            get
            {
                return m_SUPL_ProtocolVersion;
            }
            set
            {
                m_SUPL_ProtocolVersion = value;
                m_TLSProp_IsDirty = true;
            }
        }
        public ServiceCenterTimestampEnum ServiceCenterTimestampType
        {
            get
            {
                return m_ServiceCenterTimestampType;
            }
            set
            {
                m_ServiceCenterTimestampType = value;
                m_TLSProp_IsDirty = true;
            }
        }
        /// <summary>
        /// The public name differs from its field m_SMSPID, and the value is kept as text.
        /// </summary>
        public String SMS_PID
        {
            get
            {
                return m_SMSPID;
            }
            set
            {
                m_SMSPID = value;
                m_TLSProp_IsDirty = true;
            }
        }
        public String SMS_TimeZoneValue
        {
            get
            {
                return m_SMSTimeZoneValue;
            }
            set
            {
                m_SMSTimeZoneValue = value;
                m_TLSProp_IsDirty = true;
            }
        }

        /// <summary>
        /// SUPLInitiationMethod through SUPLClientNameType raise m_SUPLProp_IsDirty. No setter
        /// checks an ID string against its chosen IDTypeEnum, so an empty requestor ID or client
        /// name is accepted as it is.
        /// </summary>
        public TriggerChiocesEnum SUPLInitiationMethod
        {
            get
            {
                return m_SUPLInitiationMethod;
            }
            set
            {
                m_SUPLInitiationMethod = value;
                m_SUPLProp_IsDirty = true;
            }
        }
        public Int32 SUPLSMSDestPort
        {
            get
            {
                return m_SUPLSMSDestPort;
            }
            set
            {
                m_SUPLSMSDestPort = value;
                m_SUPLProp_IsDirty = true;
            }
        }
        public NotifAndPrivacyTypesEnum SUPLNotificationType
        {
            get
            {
                return m_SUPLNotificationType;
            }
            set
            {
                m_SUPLNotificationType = value;
                m_SUPLProp_IsDirty = true;
            }
        }
        public EncodingTypesEnum SUPLEncodingType
        {
            get
            {
                return m_SUPLEncodingType;
            }
            set
            {
                m_SUPLEncodingType = value;
                m_SUPLProp_IsDirty = true;
            }
        }
        public String SUPLRequestorID
        {
            get
            {
                return m_SUPLRequestorID;
            }
            set
            {
                m_SUPLRequestorID = value;
                m_SUPLProp_IsDirty = true;
            }
        }
        public IDTypeEnum SUPLRequestorIDType
        {
            get
            {
                return m_SUPLRequestorIDType;
            }
            set
            {
                m_SUPLRequestorIDType = value;
                m_SUPLProp_IsDirty = true;
            }
        }
        public String SUPLClientName
        {
            get
            {
                return m_SUPLClientName;
            }
            set
            {
                m_SUPLClientName = value;
                m_SUPLProp_IsDirty = true;
            }
        }
        public IDTypeEnum SUPLClientNameType
        {
            get
            {
                return m_SUPLClientNameType;
            }
            set
            {
                m_SUPLClientNameType = value;
                m_SUPLProp_IsDirty = true;
            }
        }

        /// <summary>
        /// SLPAddressChoice through SLPPortNum raise m_SLPProp_IsDirty. SLPIPAddressType and
        /// SLPIPAddress are stored independently, and no check ties the address text to the chosen
        /// type.
        /// </summary>
        public SLPAddressTypesEnum SLPAddressChoice
        {
            get
            {
                return m_SLPAddressChoice;
            }
            set
            {
                m_SLPAddressChoice = value;
                m_SLPProp_IsDirty = true;
            }
        }

        public IPAddressTypesEnum SLPIPAddressType
        {
            get
            {
                return m_SLPIPAddressType;
            }
            set
            {
                m_SLPIPAddressType = value;
                m_SLPProp_IsDirty = true;
            }
        }

        public String SLPIPAddress
        {
            get
            {
                return m_SLPIPAddress;
            }
            set
            {
                m_SLPIPAddress = value;
                m_SLPProp_IsDirty = true;
            }
        }
        public String SLPFQDN
        {
            get
            {
                return m_SLPFQDN;
            }
            set
            {
                m_SLPFQDN = value;
                m_SLPProp_IsDirty = true;
            }
        }
        /// <summary>
        /// The default comes from PORT_NUM, but changing it leaves the SMS and UDP ports untouched.
        /// </summary>
        public Int32 SLPPortNum
        {
            get
            {
                return m_SLPPortNum;
            }
            set
            {
                m_SLPPortNum = value;
                m_SLPProp_IsDirty = true;
            }
        }
        /// <summary>
        /// The five timer setters raise m_SUPLProp_IsDirty rather than the SLP flag, and each
        /// accepts any Int32, including negative values.
        /// </summary>
        public Int32 UT1Timer
        {
            get
            {
                return m_UT1Timer;
            }
            set
            {
                m_UT1Timer = value;
                m_SUPLProp_IsDirty = true;
            }
        }
        public Int32 UT2Timer
        {
            get
            {
                return m_UT2Timer;
            }
            set
            {
                m_UT2Timer = value;
                m_SUPLProp_IsDirty = true;
            }
        }
        public Int32 UT3Timer
        {
            get
            {
                return m_UT3Timer;
            }
            set
            {
                m_UT3Timer = value;
                m_SUPLProp_IsDirty = true;
            }
        }
        public Int32 ST1Timer
        {
            get
            {
                return m_ST1Timer;
            }
            set
            {
                m_ST1Timer = value;
                m_SUPLProp_IsDirty = true;
            }
        }
        public Int32 ST2Timer
        {
            get
            {
                return m_ST2Timer;
            }
            set
            {
                m_ST2Timer = value;
                m_SUPLProp_IsDirty = true;
            }
        }

        /// <summary>
        /// Each DirtyStat property reads or writes one group flag directly, and its setter never
        /// touches the settings themselves. Writing false marks the group's current values as
        /// applied, and writing true marks them as pending again.
        /// </summary>
        [Browsable(false)]
        public Boolean TLSPropDirtyStat
        {
            get
            {
                return m_TLSProp_IsDirty;
            }
            set
            {
                m_TLSProp_IsDirty = value;
            }
        }
        /// <summary>
        /// Covers changes from the SUPL identity setters and from the five timer setters alike.
        /// </summary>
        [Browsable(false)]
        public Boolean SUPLPropDirtyStat
        {
            get
            {
                return m_SUPLProp_IsDirty;
            }
            set
            {
                m_SUPLProp_IsDirty = value;
            }
        }
        /// <summary>
        /// Covers only the five SLP address and port settings.
        /// </summary>
        [Browsable(false)]
        public Boolean SLPPropDirtyStat
        {
            get
            {
                return m_SLPProp_IsDirty;
            }
            set
            {
                m_SLPProp_IsDirty = value;
            }
        }
        /// <summary>
        /// Reports the flag raised by the four UDP setters below and by Commit.
        /// </summary>
        [Browsable(false)]
        public Boolean SUPLUDPDirtyStat
        {
            get
            {
                return m_SUPLUDP_IsDirty;
            }
            set
            {
                m_SUPLUDP_IsDirty = value;
            }
        }

        /// <summary>
        /// UDPDestPort is the public name for m_SUPLUDPDestPort. It starts at PORT_NUM and, like
        /// the other three UDP setters, raises m_SUPLUDP_IsDirty.
        /// </summary>
        public Int32 UDPDestPort
        {
            get
            {
                return m_SUPLUDPDestPort;
            }
            set
            {
                m_SUPLUDPDestPort = value;
                m_SUPLUDP_IsDirty = true;
            }
        }
        public IPAddressTypesEnum SetIPAddressType
        {
            get
            {
                return m_SetIPAddressType;
            }
            set
            {
                m_SetIPAddressType = value;
                m_SUPLUDP_IsDirty = true;
            }
        }
        /// <summary>
        /// The IPv4 and IPv6 setters store text as given, and neither changes SetIPAddressType, so
        /// setting an IPv6 address while IPv4 is selected only changes the stored string.
        /// </summary>
        public String SetIPv4Address
        {
            get
            {
                return m_SetIPv4Address;
            }
            set
            {
                m_SetIPv4Address = value;
                m_SUPLUDP_IsDirty = true;
            }
        }
        public String SetIPv6Address
        {
            get
            {
                return m_SetIPv6Address;
            }
            set
            {
                m_SetIPv6Address = value;
                m_SUPLUDP_IsDirty = true;
            }
        }

        /// <summary>
        /// This method commits the properties to the card.
        /// </summary>
        /// <param name="l_TLSRootCertLocation"> Location of the TLS Root Certificate</param>
        /// <param name="l_TurnSecureSession"> Secure Session. True or False</param>
        /// <param name="l_TlsVersion"> TLS Version number</param>
        /// <param name="l_TlsVerHMACHash"> Hash Algorithm</param>
        /// <param name="l_TlsCipherSuite"> TLS Cipher Suite</param>
        /// <param name="l_TlsLibrary"> TLS Library</param>
        /// <param name="l_TLSCertificateLoc"> TLS Certificate Location</param>
        /// <param name="l_TLSPrivKeyLoc"> TLS Private Key Location</param>
        /// <param name="l_TLSCertDestination"> TLS Certificate destination</param>
        /// <param name="l_TLSPassword"> TLS password</param>
        /// <param name="l_ContentType"> UPL content Type. Fixed property.</param>
        /// <param name="l_ApplicationID"> Application ID. Fixed property.</param>
        /// <param name="l_SessionID_StartValue"> Session ID</param>
        /// <param name="l_SUPL_ProtocolVersion"> Applied Protocol version. Fixed property.</param>
        /// <param name="l_ServiceCenterTimestampType"> Wall time</param>
        /// <param name="l_SMSPID"> Protocol ID (PID)</param>
        /// <param name="l_SMSTimeZoneValue"> GSM City Code</param>
        /// <param name="l_SUPLInitiationMethod"> Initiation method, "UDP" or "WAP Push" => "UDP" for testing OMA-conformance. Apply "WAP Push" when commercial phone has
        /// to be tested. See section 10.3 and 10.4 in OMA document "OMA-ETS-ULP-V2_0_2-20121211-D.pdf" concerning the SETUP message see chapter 4.13 and 6.5.7 in 
        /// the OMA document "OMA-TS-ULP-V2_0-20120612-C.pdf"</param>
        /// <param name="l_SUPLSMSDestPort"> The default UDP port to which the SLP will be sending on the network side. In theory random but for OMA conformance this value has to match the default value of the DUT's UDP port.  </param>
        /// <param name="l_SUPLNotificationType"> Release service request condition. Apply NoNotifNoVerif for OMA-conformance testing. Do not change the default values if nothing else is requried.</param>
        /// <param name="l_SUPLEncodingType"> Encoding Type</param>
        /// <param name="l_SUPLRequestorID"> User specified Requestor</param>
        /// <param name="l_SUPLRequestorIDType"> RequestorID type i.e. "logicalName and/or MSISDN" or "email address" or "URL/URI address" or "IP"</param>
        /// <param name="l_SUPLClientName"> ClientName</param>
        /// <param name="l_SUPLClientNameType"> Clinet ID TYpe i.e. "logicalName and/or MSISDN" or "email address" or "URL/URI address" or "IP"</param>
        /// <param name="l_SLPAddressChoice"> SLP IP Address type i.e. "IP Address" or "FQDN"</param>
        /// <param name="l_SLPIPAddressType"> IP Address value</param>
        /// <param name="l_SLPIPAddress"> SLP IP Address</param>
        /// <param name="l_SLPFQDN"> SLP FQDN </param>
        /// <param name="l_SLPPortNum"> The default TCP port to which the SLP will be sending on the network side. In theory random but for OMA conformance this value has to match the default value of the DUT's TCP port.</param>
        /// <param name="l_UT1Timer"> OBSERVE that the timer semantics differ between the DUT and the test system (a.k.a. SLP). For further information see descriptions in the OMA document (see section above). </param>
        /// <param name="l_UT2Timer"></param>
        /// <param name="l_UT3Timer"></param>
        /// <param name="l_ST1Timer"></param>
        /// <param name="l_ST2Timer"></param>
        /// <param name="l_SUPLUDPDestPort"> UDP destination port</param>
        /// <param name="l_SetIPAddressType"> IP Address Type</param>
        /// <param name="l_SetIPv4Address"> Simulator Network Address (IPv4 or IPv6)</param>
        /// <param name="l_SetIPv6Address"> Simulator Network Address (IPv4 or IPv6)</param>
        /// <returns></returns>
        public DLSResultEnum Commit(String l_TLSRootCertLocation, Boolean l_TurnSecureSession, TlsVersionsEnum l_TlsVersion, TlsVerHMACHashEnum l_TlsVerHMACHash,
                                        TlsCipherSuitesEnum l_TlsCipherSuite,
                                        TlsLibraryEnum l_TlsLibrary, String l_TLSCertificateLoc, String l_TLSPrivKeyLoc, String l_TLSCertDestination, String l_TLSPassword, String l_ContentType,
                                        String l_ApplicationID, Int64 l_SessionID_StartValue, String l_SUPL_ProtocolVersion, ServiceCenterTimestampEnum l_ServiceCenterTimestampType, String l_SMSPID,
                                        String l_SMSTimeZoneValue, TriggerChiocesEnum l_SUPLInitiationMethod, Int32 l_SUPLSMSDestPort, NotifAndPrivacyTypesEnum l_SUPLNotificationType,
                                        EncodingTypesEnum l_SUPLEncodingType, String l_SUPLRequestorID, IDTypeEnum l_SUPLRequestorIDType, String l_SUPLClientName, IDTypeEnum l_SUPLClientNameType,
                                        SLPAddressTypesEnum l_SLPAddressChoice, IPAddressTypesEnum l_SLPIPAddressType, String l_SLPIPAddress, String l_SLPFQDN, Int32 l_SLPPortNum, Int32 l_UT1Timer,
                                        Int32 l_UT2Timer, Int32 l_UT3Timer, Int32 l_ST1Timer, Int32 l_ST2Timer, Int32 l_SUPLUDPDestPort, IPAddressTypesEnum l_SetIPAddressType, String l_SetIPv4Address,
                                        String l_SetIPv6Address)
        {
            // Overwrites every field in one call and takes each argument as given with no
            // validation, so null strings are stored as null. Nothing here contacts an instrument.
            m_TLSRootCertLocation = l_TLSRootCertLocation;
            m_TurnSecureSession = l_TurnSecureSession;
            m_TlsVersion = l_TlsVersion;
            m_TlsVerHMACHash = l_TlsVerHMACHash;
            m_TlsCipherSuite =  l_TlsCipherSuite;
            m_TlsLibrary = l_TlsLibrary;
            m_TLSCertificateLoc = l_TLSCertificateLoc;
            m_TLSPrivKeyLoc = l_TLSPrivKeyLoc;
            m_TLSCertDestination = l_TLSCertDestination;
            m_TLSPassword = l_TLSPassword;
            m_ContentType = l_ContentType;
            m_ApplicationID = l_ApplicationID;
            m_SessionID_StartValue = l_SessionID_StartValue;
            m_SUPL_ProtocolVersion = l_SUPL_ProtocolVersion;
            m_ServiceCenterTimestampType = l_ServiceCenterTimestampType;
            m_SMSPID = l_SMSPID;
            m_SMSTimeZoneValue = l_SMSTimeZoneValue;
            m_SUPLInitiationMethod = l_SUPLInitiationMethod;
            m_SUPLSMSDestPort = l_SUPLSMSDestPort;
            m_SUPLNotificationType = l_SUPLNotificationType;
            m_SUPLEncodingType = l_SUPLEncodingType;
            m_SUPLRequestorID = l_SUPLRequestorID;
            m_SUPLRequestorIDType = l_SUPLRequestorIDType;
            m_SUPLClientName = l_SUPLClientName;
            m_SUPLClientNameType = l_SUPLClientNameType;
            // The timers are assigned before the SLP fields, unlike the parameter order; since
            // these are plain field stores, the order has no effect.
            m_UT1Timer = l_UT1Timer;
            m_UT2Timer = l_UT2Timer;
            m_UT3Timer = l_UT3Timer;
            m_ST1Timer = l_ST1Timer;
            m_ST2Timer = l_ST2Timer;
            m_SLPAddressChoice = l_SLPAddressChoice;
            m_SLPIPAddressType = l_SLPIPAddressType;
            m_SLPIPAddress = l_SLPIPAddress;
            m_SLPFQDN = l_SLPFQDN;
            m_SLPPortNum = l_SLPPortNum;
            m_SUPLUDPDestPort = l_SUPLUDPDestPort;
            m_SetIPAddressType = l_SetIPAddressType;
            m_SetIPv4Address = l_SetIPv4Address;
            m_SetIPv6Address = l_SetIPv6Address;

            // All four flags are raised even for values that match what was stored before, because
            // the fields are written directly without any comparison.
            m_SUPLUDP_IsDirty = true;
            m_TLSProp_IsDirty = true;
            m_SLPProp_IsDirty = true;
            m_SUPLProp_IsDirty = true;
            // Always returns DLS_SUCCESS, because this overload has no failing path.
            return DLSResultEnum.DLS_SUCCESS;
        }
    }
}
