/*
 * Holds the core-network settings for a network emulator and sends them to the instrument on
 * Commit: the PDN count, the P-CSCF address type and addresses, and optional UMTS IPv6 DNS/P-CSCF
 * addresses. Each setter raises a dirty bit, and on the 8100 B-series platform Commit sends only
 * the values whose bit is set, then clears it. On that platform Commit first brings the
 * instrument's PDN count in line by adding or removing PDNs one at a time. It then writes the
 * P-CSCF fields to PGW[0] and commits each active PDN and five helper objects. On other platforms
 * Commit instead pushes the APN list, PDN types, DNS addresses, the UE address pool and PDN[0]'s
 * P-CSCF through the AirAccessAPI handle. The setters enforce an order: choose the address type
 * first, then set a slot's Configured flag, then its address.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;

using eAirAccess.API;
using AirAccessHSLib;

using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.SS;
using DevelopmentLibraryServices.SS.CoreNetwork;


using DevelopmentLibraryServices;


namespace DevelopmentLibraryServices.SS.CoreNetwork
{
	/// <summary>
	/// Summary description for CoreNetwork 
	/// </summary>
	[System.Serializable()]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class CoreNetwork : BaseConfigurationStep
	{
		/// <summary>
		/// Size of the PDN array built in the constructor and the upper bound that the PDNCount
		/// setter accepts (0 to 6).
		/// </summary>
		public const int MAX_PDN_SUPPORTED = 6;

        /// <summary>
        /// Excluded from serialization. It supplies the platform type, the control mode and the
        /// instrument handles that Commit uses.
        /// </summary>
        [NonSerialized]
        internal DLSMain DLSRef;

        /// <summary>
        /// Always holds six PDN objects. Only the first m_PDNCount of them are committed.
        /// </summary>
        private PDN [] m_PDN;
        private GGSN m_GGSN;

        /// <summary>
        /// m_PDNCount is the requested count. m_ActualCount is the count last read from, or driven
        /// onto, the instrument by AddOrDeletePDNs.
        /// </summary>
        private int m_PDNCount;
        private int m_ActualCount;
        private bool m_PDNCount_IsDirty;

        //IPv6 Addressing ...
        private PCSCFAddressTypeEnum m_PCSCFAddressType;

        //IPv6 IP Addresses and DNS
        private string m_PCSCF_1_IPv6Addr = null;
        private string m_PCSCF_2_IPv6Addr = null;
        private string m_PCSCF_3_IPv6Addr = null;

        //IPv4 IP Addresses and DNS
        private string m_PCSCF_1_IPv4Addr = null;
        
        //Configured
        private bool m_PCSCF_1_IPv4Addr_Configured;
        /// <summary>
        /// The Configured flags gate the matching address setters: an address can only be assigned
        /// while its flag is true.
        /// </summary>
        private bool m_PCSCF_1_IPv6Addr_Configured;
        private bool m_PCSCF_2_IPv6Addr_Configured;
        private bool m_PCSCF_3_IPv6Addr_Configured;

        //UMTS IPv6 Addresses for PCSCF/DNS
        private string m_WCDMAIpv6_Primary;
        private string m_WCDMAIpv6_Secondary;
        private string m_GSMIpv6_Primary;
        private string m_GSMIpv6_Secondary;

        /* State Match ~ set cache to true */
        private bool m_PCSCF_1_IPv6Addr_IsDirty;            
        /// <summary>
        /// A set bit means the value still has to be written to the instrument. Commit clears each
        /// bit as it sends that value.
        /// </summary>
        private bool m_PCSCF_2_IPv6Addr_IsDirty;
        private bool m_PCSCF_3_IPv6Addr_IsDirty;
        private bool m_PCSCF_1_IPv4Addr_IsDirty;                
        private bool m_PCSCFAddressType_IsDirty;
        private bool m_PCSCF_1_IPv4Addr_Configured_IsDirty;
        private bool m_PCSCF_1_IPv6Addr_Configured_IsDirty;
        private bool m_PCSCF_2_IPv6Addr_Configured_IsDirty;
        private bool m_PCSCF_3_IPv6Addr_Configured_IsDirty;

        /// <summary>
        /// These four bits are not part of SetDirtyBits. They are set only by their own setters, so
        /// the empty defaults are never sent unless a caller assigns a value.
        /// </summary>
        private bool m_WCDMAIpv6_Primary_IsDirty = false;
        private bool m_WCDMAIpv6_Secondary_IsDirty = false;
        private bool m_GSMIpv6_Primary_IsDirty = false;
        private bool m_GSMIpv6_Secondary_IsDirty = false;

        private IMSRegistration m_IMSRegistration;
        private IMSSMS m_IMSSMS;
        private IMSMessages m_IMSMessages;

        private GetIMSMessages m_getIMSMsgs;
        private GetIMSRegistrationMessage m_getIMSRegMsg;
        private GetIMSSMSMessages m_getIMSSMSMsg;
        private ConfigureUEIPAddressPool m_CfgUEIPAddressPool;
        private ConfigureDifferentUEIPaddress m_ConfigureDifferentUEIPaddress;
        private ConfigureStaticSessionBinding m_ConfigureStaticSessionBinding;
        private ConfigureInitReqForRegisteredPDN m_ConfigureInitReqForRegisteredPDN;
        private ConfigureePDGPDNResourceReleaseTimer m_ConfigureePDGPDNResourceReleaseTimer;
        private GetIkev2PayloadDetails m_GetIkev2PayloadDetails;
        private ConfigureFixedIPMode m_CfgFixedIPMode;
        private ConfigureePDGParameters m_ConfigureePDGParameters;
        private GetServingCellID m_getServingCellID;
        private GetPDNConnectDetails m_getPDNConnDetails;
        private GetEPSPDNDisconnectDetail m_GetEPSPDNDisconnectDetail;
        private GetIPSecWiresharkKeysDetail m_GetIPSecWiresharkKeysDetail;
        private ConfigurePGWIMSAddressEnable m_CfgPGWIMSEnable;
        private ConfigureTftAutoControlEnabled m_ConfigureTftAutoControlEnabled;
        private ConfigureAPNAcceptanceBehavior m_CfgAPNAcceptanceBehavior;
        private ConfigureCDMA1xRTTNoPreRegistrationEnabled m_ConfigureCDMA1xRTTNoPreRegistrationEnabled;
        private GetePDGPDNConnectDetails m_ePDGConnectDetails;
        private GetePDGPDNDisconnectDetails m_ePDGDisconnectDetails;
        private GetEPSPDNListDetails m_EPSPDNListDetails;
        private Configure6thPDNFlagForE911 m_Configure6thPDNFlagForE911;
        
        /// <summary>
        /// Builds the six PDNs, each given this object and its index 0 to 5. It also builds the
        /// GGSN and the helper objects, each holding a reference back to this CoreNetwork, then
        /// loads the defaults through InitializeVars.
        /// </summary>
        public CoreNetwork(DLSMain instance)
        {
            DLSRef = instance;

            // Create the max allowed array ONCE !
            m_PDN = new PDN [MAX_PDN_SUPPORTED];
            for(int i=0; i<MAX_PDN_SUPPORTED; i++)
                m_PDN[i] = new PDN(this,i);

            // Create the Core Network Level Managers... for IMS
            m_GGSN = new GGSN(instance);
            m_getIMSMsgs = new GetIMSMessages(this);
            m_getIMSRegMsg = new GetIMSRegistrationMessage(this);
            m_getIMSSMSMsg = new GetIMSSMSMessages(this);
            m_CfgUEIPAddressPool = new ConfigureUEIPAddressPool(this);
            m_ConfigureDifferentUEIPaddress = new ConfigureDifferentUEIPaddress(this);
            m_ConfigureStaticSessionBinding = new ConfigureStaticSessionBinding(this);
            m_ConfigureInitReqForRegisteredPDN = new ConfigureInitReqForRegisteredPDN(this);
            m_ConfigureePDGPDNResourceReleaseTimer = new ConfigureePDGPDNResourceReleaseTimer(this);
            m_GetIkev2PayloadDetails = new GetIkev2PayloadDetails(this);
            m_CfgFixedIPMode = new ConfigureFixedIPMode(this);
            m_ConfigureePDGParameters = new ConfigureePDGParameters(this);
            m_getServingCellID = new GetServingCellID(this);
            m_getPDNConnDetails = new GetPDNConnectDetails(this);
            m_GetEPSPDNDisconnectDetail = new GetEPSPDNDisconnectDetail(this);
            m_GetIPSecWiresharkKeysDetail = new GetIPSecWiresharkKeysDetail(this);
            m_CfgPGWIMSEnable = new ConfigurePGWIMSAddressEnable(this);
            m_ConfigureTftAutoControlEnabled = new ConfigureTftAutoControlEnabled(this);
            m_ConfigureCDMA1xRTTNoPreRegistrationEnabled = new ConfigureCDMA1xRTTNoPreRegistrationEnabled(this);
            m_CfgAPNAcceptanceBehavior = new ConfigureAPNAcceptanceBehavior(this);
            m_ePDGConnectDetails = new GetePDGPDNConnectDetails(this);
            m_ePDGDisconnectDetails = new GetePDGPDNDisconnectDetails(this);
            m_EPSPDNListDetails = new GetEPSPDNListDetails(this);
            m_Configure6thPDNFlagForE911 = new Configure6thPDNFlagForE911(this);
            
            // Set these after both have been instantiated        
            m_IMSRegistration = m_getIMSRegMsg;
            // The IMS interface fields point at the same objects that the GetIMS* properties
            // return, so both views share one instance.
            m_IMSSMS = m_getIMSSMSMsg;
            m_IMSMessages = m_getIMSMsgs;
            

            InitializeVars();
        }

        ~CoreNetwork()
        {
            m_PDN = null;
        }

        /// <summary>
        /// Make sure dirty bits are set for all params that are
        /// cached as part of Validation Mode Failsafe. We are 
        /// interested in only caching for state match if this is
        /// getting cached for the first time after Prime/InitToDefaults
        /// </summary>
        internal void SetDirtyBits( bool DirtyBitState )
        {
            // Covers the PDN count and the nine P-CSCF bits (type, three IPv6 addresses, one IPv4
            // address, four Configured flags). The four UMTS IPv6 bits are left unchanged.
            m_PDNCount_IsDirty = DirtyBitState;

            m_PCSCF_1_IPv6Addr_IsDirty = DirtyBitState;
            m_PCSCF_2_IPv6Addr_IsDirty = DirtyBitState;
            m_PCSCF_3_IPv6Addr_IsDirty = DirtyBitState;

            m_PCSCF_1_IPv4Addr_IsDirty = DirtyBitState;

            m_PCSCFAddressType_IsDirty = DirtyBitState;

            m_PCSCF_1_IPv4Addr_Configured_IsDirty = DirtyBitState;
            m_PCSCF_1_IPv6Addr_Configured_IsDirty = DirtyBitState;
            m_PCSCF_2_IPv6Addr_Configured_IsDirty = DirtyBitState;
            m_PCSCF_3_IPv6Addr_Configured_IsDirty = DirtyBitState;
  
        }

        protected override void InitializeVars()
        {
            // Default is one PDN. The instrument count is assumed to be one until AddOrDeletePDNs
            // reads the real value.
            m_PDNCount = 1;
            m_ActualCount = 1;

            m_PCSCF_1_IPv6Addr = "0::1";
            m_PCSCF_2_IPv6Addr = "0::1";
            m_PCSCF_3_IPv6Addr = "0::1";

            m_PCSCF_1_IPv4Addr = "192.168.253.4";

            // The default type IPv6, with only IPv6 slot 1 configured, matches the rules the
            // setters enforce. Slots 2 and 3 must have their flags set before their addresses can
            // be assigned.
            m_PCSCFAddressType = PCSCFAddressTypeEnum.IPv6;
            m_PCSCF_1_IPv4Addr_Configured = false;
            m_PCSCF_1_IPv6Addr_Configured = true;
            m_PCSCF_2_IPv6Addr_Configured = false;
            m_PCSCF_3_IPv6Addr_Configured = false;

            m_WCDMAIpv6_Primary = "";
            m_WCDMAIpv6_Secondary = "";
            m_GSMIpv6_Primary = "";
            m_GSMIpv6_Secondary = "";

            m_WCDMAIpv6_Primary_IsDirty = false;
            m_WCDMAIpv6_Secondary_IsDirty = false;
            m_GSMIpv6_Primary_IsDirty = false;
            m_GSMIpv6_Secondary_IsDirty = false;

            // Marks every defaulted PDN and P-CSCF value dirty, so the first Commit after
            // initialisation writes all of them.
            SetDirtyBits(true);
        }

        /// <summary>
        /// Returns a new CPDNs wrapper on each call. Every wrapper reads and writes this object's
        /// array and count directly.
        /// </summary>
        [XmlIgnore]
        [System.Runtime.Serialization.IgnoreDataMember]
	    [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public CPDNs PDNs
        {  get { return new CPDNs(this);} }

        /// <summary>
        /// Returns the internal array itself, so changes made through it change the PDNs that
        /// Commit uses.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [FixedSize(MAX_PDN_SUPPORTED)]
        public PDN[]  PDN { get { return m_PDN;}  }

        public GGSN GGSN        { get { return m_GGSN; }   }

        /// <summary>
        /// Accepts any value without checks. The Configured and address setters test against the
        /// type current at the moment they run, so set the type first. Changing the type later does
        /// not reset Configured flags that are already true.
        /// </summary>
        public PCSCFAddressTypeEnum PCSCFAddressType
        { 
            get { return m_PCSCFAddressType; }  
            set { m_PCSCFAddressType = value; m_PCSCFAddressType_IsDirty = true; }
        }

        public int PDNCount
        {
            get { return m_PDNCount; }
            set
            {
                // Example: 6 is stored and marked dirty. 7 or -1 throws a DLSException outside
                // validation mode.
                if (value >= 0 && value <= MAX_PDN_SUPPORTED)
                {
                    m_PDNCount = value;
                    m_PDNCount_IsDirty = true;
                }
                else
                {
                    // In validation mode an out-of-range value is dropped silently and the
                    // previous count stays in place. The trace logs that old count.
                    if (DLSRef.m_ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    {
                        DLSLogging.Trace("m_PDNCount:" + m_PDNCount);
                        throw new DLSException("Cannot exceed Max Count for PDN [0..." + MAX_PDN_SUPPORTED.ToString() + "]");
                    }
                }
            }
        }

        [ System.ComponentModel.Category( "IPv6" ) ]
        public bool PCSCF_1_IPv6Addr_Configured
        {
            get { return m_PCSCF_1_IPv6Addr_Configured; }
            set
            {
                // Clearing the flag is always allowed. Only setting it to true is refused while
                // the type is IPv4.
                if ((m_PCSCFAddressType == PCSCFAddressTypeEnum.IPv4) && (value == true))
                {
                    throw new DLSException("PCSCFAddressType is IPv4, not IPv6 or IPv4v6.");
                }
                else 
                {
                    m_PCSCF_1_IPv6Addr_Configured = value;
                    m_PCSCF_1_IPv6Addr_Configured_IsDirty = true;
                }
            }
        }

        [ System.ComponentModel.Category( "IPv6" ) ]
        public bool PCSCF_2_IPv6Addr_Configured
        {
            get { return m_PCSCF_2_IPv6Addr_Configured; }
            set
            {
                if ((m_PCSCFAddressType == PCSCFAddressTypeEnum.IPv4) && (value == true))
                {
                    throw new DLSException("PCSCFAddressType is IPv4, not IPv6 or IPv4v6.");
                }
                else 
                {
                    m_PCSCF_2_IPv6Addr_Configured = value;
                    m_PCSCF_2_IPv6Addr_Configured_IsDirty = true;
                }
            }
        }

        [ System.ComponentModel.Category( "IPv6" ) ]
        public bool PCSCF_3_IPv6Addr_Configured
        {
            get { return m_PCSCF_3_IPv6Addr_Configured; }
            set
            {
                if ((m_PCSCFAddressType == PCSCFAddressTypeEnum.IPv4) && (value == true))
                {
                    throw new DLSException("PCSCFAddressType is IPv4, not IPv6 or IPv4v6.");
                }
                else 
                {
                    m_PCSCF_3_IPv6Addr_Configured = value;
                    m_PCSCF_3_IPv6Addr_Configured_IsDirty = true;
                }
            }
        }

        [ System.ComponentModel.Category( "IPv6" ) ]
        public string PCSCF_1_IPv6Addr
        {
            get { return m_PCSCF_1_IPv6Addr; }
            set
            {
                // Two gates in order: the type must not be IPv4, and slot 1 must already be marked
                // configured. A refused value leaves both the stored address and its dirty bit
                // unchanged.
                if (m_PCSCFAddressType == PCSCFAddressTypeEnum.IPv4)
                {
                    throw new DLSException("PCSCFAddressType is IPv4, not IPv6 or IPv4v6.");
                }
                else if (m_PCSCF_1_IPv6Addr_Configured == false)
                {
                    throw new DLSException("PCSCF_1_IPv6Addr_Configured is false.");
                }
                else
                {
                    m_PCSCF_1_IPv6Addr = value;
                    m_PCSCF_1_IPv6Addr_IsDirty = true;
                }
            }
        }

        [ System.ComponentModel.Category( "IPv6" ) ]
        public string PCSCF_2_IPv6Addr
        {
            get { return m_PCSCF_2_IPv6Addr; }
            set
            {
                if (m_PCSCFAddressType == PCSCFAddressTypeEnum.IPv4)
                {
                    throw new DLSException("PCSCFAddressType is IPv4, not IPv6 or IPv4v6.");
                }
                else if (m_PCSCF_2_IPv6Addr_Configured == false)
                {
                    throw new DLSException("PCSCF_2_IPv6Addr_Configured is false.");
                }
                else
                {
                    m_PCSCF_2_IPv6Addr = value;
                    m_PCSCF_2_IPv6Addr_IsDirty = true;
                }
            }
        }

        [ System.ComponentModel.Category( "IPv6" ) ]
        public string PCSCF_3_IPv6Addr
        {
            get { return m_PCSCF_3_IPv6Addr; }
            set
            {
                if (m_PCSCFAddressType == PCSCFAddressTypeEnum.IPv4)
                {
                    throw new DLSException("PCSCFAddressType is IPv4, not IPv6 or IPv4v6.");
                }
                else if (m_PCSCF_3_IPv6Addr_Configured == false)
                {
                    throw new DLSException("PCSCF_3_IPv6Addr_Configured is false.");
                }
                else
                {
                    m_PCSCF_3_IPv6Addr = value;
                    m_PCSCF_3_IPv6Addr_IsDirty = true;
                }
            }
        }

        [ System.ComponentModel.Category( "IPv4" ) ]
        public bool PCSCF_1_IPv4Addr_Configured
        {
            get { return m_PCSCF_1_IPv4Addr_Configured; }
            set
            {
                // Setting the flag to true is refused while the type is IPv6. IPv4 and IPv4v6 both
                // allow it.
                if ((m_PCSCFAddressType == PCSCFAddressTypeEnum.IPv6) && (value == true) )
                {
                    throw new DLSException("PCSCFAddressType is not IPv4 or IPv4v6.");
                }
                else 
                {
                    m_PCSCF_1_IPv4Addr_Configured = value;
                    m_PCSCF_1_IPv4Addr_Configured_IsDirty = true;
                }
            }
        }

        [ System.ComponentModel.Category( "IPv4" ) ]
        public string PCSCF_1_IPv4Addr
        {
            get { return m_PCSCF_1_IPv4Addr; }
            set
            {
                // Same two gates as the IPv6 addresses, mirrored: the type must not be IPv6, and
                // the IPv4 Configured flag must be true.
                if (m_PCSCFAddressType == PCSCFAddressTypeEnum.IPv6)
                {
                    throw new DLSException("PCSCFAddressType is not IPv4 or IPv4v6.");
                }
                else if (m_PCSCF_1_IPv4Addr_Configured == false)
                {
                    throw new DLSException("PCSCF_1_IPv4Addr_Configured is false.");
                }
                else
                {
                    m_PCSCF_1_IPv4Addr = value;
                    m_PCSCF_1_IPv4Addr_IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Some networks require an ipv6 address when communicating with the PCSCF.  DO NOT use this unless you explicitly need it.  Default value: ""
        /// </summary>
        [System.ComponentModel.Category("Optional Parameters: UMTS IPv6 Addressing")]
        [System.ComponentModel.Description("Do not use unless you explicitly need IPv6 addressing for a PCSCF on UMTS")]
        public string WCDMA_PrimaryIPv6Address
        {
            get { return m_WCDMAIpv6_Primary; }
            // Commit sends this value to the GGSN as the primary DNS IPv6 address, and the
            // secondary one as the secondary DNS IPv6 address. The GSM primary goes to GERAN as
            // the GPRS P-CSCF IPv6 address, and the GSM secondary goes to GERAN as the GPRS DNS
            // IPv6 address.
            set { m_WCDMAIpv6_Primary = value; m_WCDMAIpv6_Primary_IsDirty = true; }
        }

        /// <summary>
        /// Some networks require an ipv6 address when communicating with the PCSCF.  DO NOT use this unless you explicitly need it.  Default value: ""
        /// </summary>
        [System.ComponentModel.Category("Optional Parameters: UMTS IPv6 Addressing")]
        [System.ComponentModel.Description("Do not use unless you explicitly need IPv6 addressing for a PCSCF on UMTS")]
        public string WCDMA_SecondaryIPv6Address
        {
            get { return m_WCDMAIpv6_Secondary; }
            set { m_WCDMAIpv6_Secondary = value; m_WCDMAIpv6_Secondary_IsDirty = true; }
        }

        /// <summary>
        /// Some networks require an ipv6 address when communicating with the PCSCF.  DO NOT use this unless you explicitly need it.  Default value: ""
        /// </summary>
        [System.ComponentModel.Category("Optional Parameters: UMTS IPv6 Addressing")]
        [System.ComponentModel.Description("Do not use unless you explicitly need IPv6 addressing for a PCSCF on UMTS")]
        public string GSM_PrimaryIPv6Address
        {
            get { return m_GSMIpv6_Primary; }
            set { m_GSMIpv6_Primary = value; m_GSMIpv6_Primary_IsDirty = true; }
        }

        /// <summary>
        /// Some networks require an ipv6 address when communicating with the PCSCF.  DO NOT use this unless you explicitly need it.  Default value: ""
        /// </summary>
        [System.ComponentModel.Category("Optional Parameters: UMTS IPv6 Addressing")]
        [System.ComponentModel.Description("Do not use unless you explicitly need IPv6 addressing for a PCSCF on UMTS")]
        public string GSM_SecondaryIPv6Address
        {
            get { return m_GSMIpv6_Secondary; }
            set { m_GSMIpv6_Secondary = value; m_GSMIpv6_Secondary_IsDirty = true; }
        }

        [ XmlIgnore ]
        [System.Runtime.Serialization.IgnoreDataMember]
        [ComVisible(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]        
        public IMSRegistration IMSRegistration
        {
            // Same object as GetIMSRegistrationMessage. It is hidden from XML, data-contract and
            // COM exposure.
            get { return m_IMSRegistration; }
        }

        [ XmlIgnore ]
        [System.Runtime.Serialization.IgnoreDataMember]
        [ComVisible(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public IMSSMS IMSSMS
        {
           get { return m_IMSSMS; }
        }

        [ XmlIgnore ]
        [System.Runtime.Serialization.IgnoreDataMember]
        [ComVisible(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public IMSMessages IMSMessages
        {
            get { return m_IMSMessages; }
        }

        /// <summary>
        /// These helper objects are created once in the constructor and returned as-is. Commit
        /// calls Commit on five of them on the 8100 B-series path, and reads the UE address pool
        /// values on the other path.
        /// </summary>
        public ConfigureFixedIPMode ConfigureFixedIPMode
        {
            get { return m_CfgFixedIPMode; }
        }

        public ConfigureePDGParameters ConfigureePDGParameters
        {
            get { return m_ConfigureePDGParameters; }
        }

        public ConfigureUEIPAddressPool ConfigureUEIPAddressPool
        {
            get { return m_CfgUEIPAddressPool; }
        }

        public ConfigureDifferentUEIPaddress ConfigureDifferentUEIPaddress
        {
            get { return m_ConfigureDifferentUEIPaddress; }
        }

        public ConfigureStaticSessionBinding ConfigureStaticSessionBinding
        {
            get { return m_ConfigureStaticSessionBinding; }
        }

        public ConfigureInitReqForRegisteredPDN ConfigureInitReqForRegisteredPDN
        {
            get { return m_ConfigureInitReqForRegisteredPDN; }
        }

        public ConfigureePDGPDNResourceReleaseTimer ConfigureePDGPDNResourceReleaseTimer
        {
            get { return m_ConfigureePDGPDNResourceReleaseTimer; }
        }

        public GetIkev2PayloadDetails GetIkev2PayloadDetails
        {
            get { return m_GetIkev2PayloadDetails; }
        }

        public ConfigureAPNAcceptanceBehavior ConfigureAPNAcceptanceBehavior
        {
            get { return m_CfgAPNAcceptanceBehavior; }
        }

        public GetIMSSMSMessages GetIMSSMSMessages
        {
            get { return m_getIMSSMSMsg; }
        }

        public GetIMSRegistrationMessage GetIMSRegistrationMessage
        {
            get { return m_getIMSRegMsg; }
        }

        public GetIMSMessages GetIMSMessages
        {
            get { return m_getIMSMsgs; }
        }

        public GetServingCellID GetServingCellID
        {
            get { return m_getServingCellID; }
        }

        public GetEPSPDNDisconnectDetail GetEPSPDNDisconnectDetail
        {

            get { return m_GetEPSPDNDisconnectDetail; }
        }

        public GetIPSecWiresharkKeysDetail GetIPSecWiresharkKeysDetail
        {
            get { return m_GetIPSecWiresharkKeysDetail; }
        }

        public GetPDNConnectDetails GetPDNConnectDetails
        {
            get { return m_getPDNConnDetails; }
        }

        public ConfigurePGWIMSAddressEnable ConfigurePGWIMSAddressEnable
        {
            get { return m_CfgPGWIMSEnable; }
        }

        public ConfigureTftAutoControlEnabled ConfigureTFTAutoControlEnabled
        {
            get { return m_ConfigureTftAutoControlEnabled;}
        }

        public ConfigureCDMA1xRTTNoPreRegistrationEnabled ConfigureCDMA1xRTTNoPreRegistrationEnable
        {
            get { return m_ConfigureCDMA1xRTTNoPreRegistrationEnabled; }
        }

        public GetEPSPDNListDetails GetEPSPDNListDetails
        {
            get { return m_EPSPDNListDetails; }
        }
        public GetePDGPDNConnectDetails GetePDGPDNConnectDetails
        {
            get { return m_ePDGConnectDetails; }
        }
        public GetePDGPDNDisconnectDetails GetePDGPDNDisconnectDetails
        {
            get { return m_ePDGDisconnectDetails; }
        }

		public Configure6thPDNFlagForE911 Configure6thPDNFlagForE911
		{
			get { return m_Configure6thPDNFlagForE911; }
		}


		#region Commit
		/// <summary>
		/// Returns DLS_SUCCESS when the work is done or skipped. It returns DLS_ERROR only when the
		/// instrument library lacks a member, and wraps any other exception in a DLSException.
		/// </summary>
		public override DLSResultEnum Commit()
		{
		    // Stays DLS_ERROR unless the try block runs to the end.
		    DLSResultEnum status = DLSResultEnum.DLS_ERROR;
            eAirAccessAPI eAPI;

		    try
		    {

                /* UMTS_ONLY BUILD */
                if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    // Platform check for the 8100 B-series (UMTS-only build): all dirty-bit
                    // handling below applies only to this branch.
                    DLSMain.InstrumentAPITrace("UMTS_ONLY: Checking E2010S_NE presence");
                    // If the network emulator instrument is absent, the commit is skipped but
                    // reported as success. Every dirty bit stays set for a later Commit.
                    if (!((C8100_BSeries)DLSRef.SelectedPlaform).IsInstrumentPresent[ BasePlatform.AvailableInstrumentEnum.E2010S_NE] )
                    {
                        DLSMain.InstrumentAPITrace("UMTS_ONLY: Warning - Unable to configure Core Network, Instrument not present");
                        return DLSResultEnum.DLS_SUCCESS;
                    }

                    eAPI = ((CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                    // The PDN count is applied first, so the instrument holds the right number of
                    // PDNs before PDN[x].Commit runs further down. The bit is cleared before the
                    // call, so a failure here is not retried automatically.
                    if (m_PDNCount_IsDirty == true)
                    {
                        m_PDNCount_IsDirty = false;
                        DLSMain.InstrumentAPITrace("Setting Num PDNs to " + m_PDNCount);
                        if (!AddOrDeletePDNs())
                            throw new DLSException("Error Adding/Removing PDNs");
                    }

                    // In validation mode the P-CSCF and UMTS values are not sent and their dirty
                    // bits are kept. The PDN count, the per-PDN commits and the helper commits
                    // still run.
                    if (DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    {
                        if (m_PCSCFAddressType_IsDirty == true)
                        {
                            m_PCSCFAddressType_IsDirty = false;
                            // Casting relies on PCSCFAddressTypeEnum having the same numeric
                            // values as the instrument's enum (1, 2, 3).
                            DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PCSCFAddressType", m_PCSCFAddressType);
                            eAPI.CoreNetwork.PGW[0].PCSCFAddressType = (eAirAccessInterfaces.eAAPCSCFAddressTypeEnum)m_PCSCFAddressType;
                        }

                        // Each Configured flag is written just before its address, the same order
                        // the setters require locally.
                        if (m_PCSCF_1_IPv6Addr_Configured_IsDirty == true)
                        {
                            m_PCSCF_1_IPv6Addr_Configured_IsDirty = false;
                            DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PCSCF_1_IPv6Addr_Configured", m_PCSCF_1_IPv6Addr_Configured);
                            eAPI.CoreNetwork.PGW[0].PCSCFIPv6Address_1_Configured = m_PCSCF_1_IPv6Addr_Configured;
                        }

                        if (m_PCSCF_1_IPv6Addr_IsDirty == true)
                        {
                            m_PCSCF_1_IPv6Addr_IsDirty = false;
                            DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PCSCFIPv6Address_1", m_PCSCF_1_IPv6Addr);
                            eAPI.CoreNetwork.PGW[0].PCSCFIPv6Address_1 = m_PCSCF_1_IPv6Addr;
                        }

                        if (m_PCSCF_2_IPv6Addr_Configured_IsDirty == true)
                        {
                            m_PCSCF_2_IPv6Addr_Configured_IsDirty = false;
                            DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PCSCF_2_IPv6Addr_Configured", m_PCSCF_2_IPv6Addr_Configured);
                            eAPI.CoreNetwork.PGW[0].PCSCFIPv6Address_2_Configured = m_PCSCF_2_IPv6Addr_Configured;
                        }

                        if (m_PCSCF_2_IPv6Addr_IsDirty == true)
                        {
                            m_PCSCF_2_IPv6Addr_IsDirty = false;
                            DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PCSCFIPv6Address_2", m_PCSCF_2_IPv6Addr);
                            eAPI.CoreNetwork.PGW[0].PCSCFIPv6Address_2 = m_PCSCF_2_IPv6Addr;
                        }

                        if (m_PCSCF_3_IPv6Addr_Configured_IsDirty == true)
                        {
                            m_PCSCF_3_IPv6Addr_Configured_IsDirty = false;
                            DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PCSCF_3_IPv6Addr_Configured", m_PCSCF_3_IPv6Addr_Configured);
                            eAPI.CoreNetwork.PGW[0].PCSCFIPv6Address_3_Configured = m_PCSCF_3_IPv6Addr_Configured;
                        }

                        if (m_PCSCF_3_IPv6Addr_IsDirty == true)
                        {
                            m_PCSCF_3_IPv6Addr_IsDirty = false;
                            DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PCSCFIPv6Address_3", m_PCSCF_3_IPv6Addr);
                            eAPI.CoreNetwork.PGW[0].PCSCFIPv6Address_3 = m_PCSCF_3_IPv6Addr;
                        }

                        if (m_PCSCF_1_IPv4Addr_Configured_IsDirty == true)
                        {
                            m_PCSCF_1_IPv4Addr_Configured_IsDirty = false;
                            DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PCSCF_1_IPv4Addr_Configured", m_PCSCF_1_IPv4Addr_Configured);
                            eAPI.CoreNetwork.PGW[0].PCSCFIPv4Address_1_Configured = m_PCSCF_1_IPv4Addr_Configured;
                        }

                        if (m_PCSCF_1_IPv4Addr_IsDirty == true)
                        {
                            m_PCSCF_1_IPv4Addr_IsDirty = false;
                            DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PCSCFIPv4Address_1", m_PCSCF_1_IPv4Addr);
                            eAPI.CoreNetwork.PGW[0].PCSCFIPv4Address_1 = m_PCSCF_1_IPv4Addr;
                        }

                        // Unlike the PGW fields above, these four bits are cleared only after the
                        // call returns. If SetIPParam or SetGsmIPParams throws, the value stays
                        // dirty for the next Commit.
                        if (m_WCDMAIpv6_Primary_IsDirty == true)
                        {
                            DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.GGSN.SetIPParam", AAHS_IP_ADDRESS_ENUM.AAHS_IP_GGSN_PRIMARY_DNS_IPV6_ADDR, m_WCDMAIpv6_Primary);
                            eAPI.CoreNetwork.GGSN.SetIPParam(AAHS_IP_ADDRESS_ENUM.AAHS_IP_GGSN_PRIMARY_DNS_IPV6_ADDR, m_WCDMAIpv6_Primary);
                            m_WCDMAIpv6_Primary_IsDirty = false;
                        }

                        if (m_WCDMAIpv6_Secondary_IsDirty == true)
                        {
                            DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.GGSN.SetIPParam", AAHS_IP_ADDRESS_ENUM.AAHS_IP_GGSN_SECONDARY_DNS_IPV6_ADDR, m_WCDMAIpv6_Secondary);
                            eAPI.CoreNetwork.GGSN.SetIPParam(AAHS_IP_ADDRESS_ENUM.AAHS_IP_GGSN_SECONDARY_DNS_IPV6_ADDR, m_WCDMAIpv6_Secondary);
                            m_WCDMAIpv6_Secondary_IsDirty = false;
                        }

                        if (m_GSMIpv6_Primary_IsDirty == true)
                        {
                            DLSMain.InstrumentAPITrace("eAAObj.GERAN.SetGsmIPParams", GERAN_IP_ADDRESS_ENUM.GERAN_IP_GPRS_PCSCF_IPV6_ADDR, m_GSMIpv6_Primary);
                            eAPI.GERAN.SetGsmIPParams(GERAN_IP_ADDRESS_ENUM.GERAN_IP_GPRS_PCSCF_IPV6_ADDR, m_GSMIpv6_Primary);
                            m_GSMIpv6_Primary_IsDirty = false;
                        }

                        if (m_GSMIpv6_Secondary_IsDirty == true)
                        {
                            DLSMain.InstrumentAPITrace("eAAObj.GERAN.SetGsmIPParams", GERAN_IP_ADDRESS_ENUM.GERAN_IP_GPRS_DNS_IPV6_ADDR, m_GSMIpv6_Secondary);
                            eAPI.GERAN.SetGsmIPParams(GERAN_IP_ADDRESS_ENUM.GERAN_IP_GPRS_DNS_IPV6_ADDR, m_GSMIpv6_Secondary);
                            m_GSMIpv6_Secondary_IsDirty = false;
                        }
                    }

                    // Commits only PDN[0] to PDN[PDNCount-1]. With a count of 0 no PDN is
                    // committed.
                    for (int x = 0; x < PDNCount; x++)
                       this.PDN[x].Commit();

                    // The helper commits run last, after the PDN count and PGW settings are in
                    // place.
                    this.ConfigureUEIPAddressPool.Commit();
                    this.ConfigureAPNAcceptanceBehavior.Commit();
                    this.ConfigureFixedIPMode.Commit();
                    this.ConfigureePDGParameters.Commit();
                    this.ConfigurePGWIMSAddressEnable.Commit();
                }
                else
                {
                    // This path ignores the dirty bits and resends the full configuration on every
                    // Commit.
                    DLSLogging.Trace("Core network commiting for C2K platform only");
                    // With a count of 0 this path sends nothing and still reports success.
                    if (m_PDNCount > 0)
                    {
                        Miroria.AirAccessLib30.AirAccessAPI eAAObj = (Miroria.AirAccessLib30.AirAccessAPI)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);

                        // Collects each active PDN's APN identifier. Example: with a count of 2,
                        // PDN[0] and PDN[1] fill a two-entry list.
                        string[] test_apn = new string[m_PDNCount];

                        // A null handle means no emulator is available, and the commit is skipped
                        // as a success.
                        if (eAAObj == null)
                            return DLSResultEnum.DLS_SUCCESS;

                        // Collects each active PDN's APN identifier. Example: with a count of 2,
                        // PDN[0] and PDN[1] fill a two-entry list.
                        for (int x = 0; x < m_PDNCount; x++)
                        {
                            DLSLogging.Trace("strPDNNames[" + x + "] = " + PDN[x].APNNetworkIdentifier);
                            test_apn[x] = PDN[x].APNNetworkIdentifier;
                        }

                        string[] apnList = test_apn;
                        string[] extraArg1 = null;
                        string[] extraArg2 = null;
                        // The first APN is passed on its own along with the whole list. The list
                        // and the two extra arrays are passed by reference, so the call may
                        // replace them.
                        eAAObj.PGW.ConfigureAPNList(test_apn[0], ref apnList, ref extraArg1, ref extraArg2);
                        
                        // PDN type and DNS addresses are set per APN, by name, after the APN list
                        // exists on the instrument.
                        for (int x = 0; x < m_PDNCount; x++)
                        {
                            DLSLogging.Trace("Setting PDN Type and DNS Address for PDN " + test_apn[x]);
                            // Example: a PDNType whose integer value is 2 is sent as instrument
                            // value 1.
                            eAAObj.PGW.ConfigurePDNType(test_apn[x], (Miroria.AirAccessLib30.AAPDNTypeEnum)((int)PDN[x].PDNType - 1));
                            // Not same as E2010 values, so we need to -1
                            eAAObj.PGW.ConfigurePDNDNSAddress(test_apn[x],
                                                                PDN[x].PrimaryIPv4DNSAddress,
                                                                PDN[x].SecondaryIPv4DNSAddress,
                                                                PDN[x].PrimaryIPv6DNSAddress,
                                                                PDN[x].SecondaryIPv6DNSAddress);

                        }

                        // The address pool is read straight from the UE address pool helper and
                        // applied to PGW[1] for all address types.
                        eAAObj.PGW[1].ConfigureUEIPAddress(Miroria.AirAccessLib30.AAIPAddressTypeEnum.AAAll, m_CfgUEIPAddressPool.IPv4AddressStart, m_CfgUEIPAddressPool.IPv4AddressEnd,
                                                           m_CfgUEIPAddressPool.IPv6PrefixStart, m_CfgUEIPAddressPool.IPv6PrefixEnd);

                        // The P-CSCF comes from PDN[0]'s IMS address settings, not from this
                        // class's own P-CSCF fields. A slot whose Configured flag is false is not
                        // sent.
                        switch (this.PDN[0].ConfigureIMSAddresses.PCSCFAddressType)
                        {
                            case DevelopmentLibraryServices.SS.CoreNetwork.ConfigureIMSAddresses.PCSCFAddressTypeEnum.PCSCFAddressType_IPv4 :
                                if(this.PDN[0].ConfigureIMSAddresses.PCSCF_1_IPv4Addr_Configured == true)
                                    eAAObj.HSGW.PCSCFIPv6Address = this.PDN[0].ConfigureIMSAddresses.PCSCF_1_IPv4Addr;
                                break;
                            case DevelopmentLibraryServices.SS.CoreNetwork.ConfigureIMSAddresses.PCSCFAddressTypeEnum.PCSCFAddressType_IPv6 :
                                if(this.PDN[0].ConfigureIMSAddresses.PCSCF_1_IPv6Addr_Configured == true)
                                    eAAObj.HSGW.PCSCFIPv6Address = this.PDN[0].ConfigureIMSAddresses.PCSCF_1_IPv6Addr;
                                break;
                            // When both slots are configured, both values are written to the same
                            // HSGW property, and the IPv6 address, written second, is the one that
                            // remains.
                            case DevelopmentLibraryServices.SS.CoreNetwork.ConfigureIMSAddresses.PCSCFAddressTypeEnum.PCSCFAddressType_IPv4v6 :
                                if(this.PDN[0].ConfigureIMSAddresses.PCSCF_1_IPv4Addr_Configured == true)
                                    eAAObj.HSGW.PCSCFIPv6Address = this.PDN[0].ConfigureIMSAddresses.PCSCF_1_IPv4Addr;
                                if(this.PDN[0].ConfigureIMSAddresses.PCSCF_1_IPv6Addr_Configured == true)
                                    eAAObj.HSGW.PCSCFIPv6Address = this.PDN[0].ConfigureIMSAddresses.PCSCF_1_IPv6Addr;
                                break;	
                        }
                    }
                }
                // Reached only when no exception escaped and no early return was taken.
                status = DLSResultEnum.DLS_SUCCESS;
		    }
		    catch(Exception exp)
            {
                // A missing field, member or method means the installed instrument library lacks
                // this call. It is logged and reported as DLS_ERROR, since the settings, PDNs and
                // helper steps after the call were not sent; they keep their dirty bits for the
                // next Commit.
                if (exp is MissingFieldException || exp is MissingMemberException || exp is MissingMethodException)
                {
                    DLSLogging.Trace("API not supported in this CS8IT version, ignoring exception");
                    return DLSResultEnum.DLS_ERROR;
                }

			    // Every other failure, including a DLSException from AddOrDeletePDNs, is wrapped
			    // and rethrown.
			    throw new DLSException(exp);
            }
		
		    return status;
		}

        /// <summary>
        /// The count is validated by the setter. Outside validation mode an out-of-range count
        /// throws before anything is sent.
        /// </summary>
        public DLSResultEnum Commit(int PDNCount)
        {
            this.PDNCount = PDNCount;
            return this.Commit();
        }
		
		/// <summary>
		/// Under the defaults this throws at PCSCF_2_IPv6Addr, because slots 2 and 3 are not
		/// configured. The count and the first address are already stored and dirty when that
		/// happens.
		/// </summary>
		public DLSResultEnum Commit(int PDNCount, string PCSCF_1_IPv6Addr, string PCSCF_2_IPv6Addr, string PCSCF_3_IPv6Addr)
		{
			this.PDNCount = PDNCount;
            this.PCSCF_1_IPv6Addr = PCSCF_1_IPv6Addr;
            this.PCSCF_2_IPv6Addr = PCSCF_2_IPv6Addr;
            this.PCSCF_3_IPv6Addr = PCSCF_3_IPv6Addr;
            
            return this.Commit();
		}

        /// <summary>
        /// Each address must pass its setter's type and Configured checks. An earlier address stays
        /// stored if a later one is refused.
        /// </summary>
        public DLSResultEnum Commit(string PCSCF_1_IPv6Addr, string PCSCF_2_IPv6Addr, string PCSCF_3_IPv6Addr)
		{
            this.PCSCF_1_IPv6Addr = PCSCF_1_IPv6Addr;
            this.PCSCF_2_IPv6Addr = PCSCF_2_IPv6Addr;
            this.PCSCF_3_IPv6Addr = PCSCF_3_IPv6Addr;
            
            return this.Commit();
		}
		
		/// <summary>
		/// The type is assigned before the addresses, so the address checks test against the new
		/// type.
		/// </summary>
		public DLSResultEnum Commit(int PDNCount, PCSCFAddressTypeEnum PCSCFAddressType, 
            string PCSCF_1_IPv6Addr, string PCSCF_2_IPv6Addr, string PCSCF_3_IPv6Addr)
		{
        	this.PDNCount = PDNCount;
        	this.PCSCFAddressType = PCSCFAddressType;
			this.PCSCF_1_IPv6Addr = PCSCF_1_IPv6Addr;
            this.PCSCF_2_IPv6Addr = PCSCF_2_IPv6Addr;
            this.PCSCF_3_IPv6Addr = PCSCF_3_IPv6Addr;
			
			return this.Commit();
		}
		
		public DLSResultEnum Commit(PCSCFAddressTypeEnum PCSCFAddressType, 
            string PCSCF_1_IPv6Addr, string PCSCF_2_IPv6Addr, string PCSCF_3_IPv6Addr)
		{
			this.PCSCFAddressType = PCSCFAddressType;
			this.PCSCF_1_IPv6Addr = PCSCF_1_IPv6Addr;
            this.PCSCF_2_IPv6Addr = PCSCF_2_IPv6Addr;
            this.PCSCF_3_IPv6Addr = PCSCF_3_IPv6Addr;
			
			return this.Commit();
		}

        /// <summary>
        /// Each Configured flag is set before its address, which lets a slot be enabled and filled
        /// in one call. The type must not be IPv4, or the first true flag throws.
        /// </summary>
        public DLSResultEnum Commit(PCSCFAddressTypeEnum PCSCFAddressType,
            bool PCSCF_1_IPv6Addr_Configured, string PCSCF_1_IPv6Addr,
            bool PCSCF_2_IPv6Addr_Configured, string PCSCF_2_IPv6Addr,
            bool PCSCF_3_IPv6Addr_Configured, string PCSCF_3_IPv6Addr)
		{
			this.PCSCFAddressType = PCSCFAddressType;
            this.PCSCF_1_IPv6Addr_Configured = PCSCF_1_IPv6Addr_Configured;
            this.PCSCF_1_IPv6Addr = PCSCF_1_IPv6Addr;
            this.PCSCF_2_IPv6Addr_Configured = PCSCF_2_IPv6Addr_Configured;
            this.PCSCF_2_IPv6Addr = PCSCF_2_IPv6Addr;
            this.PCSCF_3_IPv6Addr_Configured = PCSCF_3_IPv6Addr_Configured;
            this.PCSCF_3_IPv6Addr = PCSCF_3_IPv6Addr;

			return this.Commit();
		}
		
		/// <summary>
		/// Sets type, then flag, then address, the order the IPv4 setters need. Passing type IPv6
		/// with a true flag throws.
		/// </summary>
		public DLSResultEnum Commit(PCSCFAddressTypeEnum PCSCFAddressType, 
            bool PCSCF_1_IPv4Addr_Configured, string PCSCF_1_IPv4Addr)
		{
			this.PCSCFAddressType = PCSCFAddressType;
            this.PCSCF_1_IPv4Addr_Configured = PCSCF_1_IPv4Addr_Configured;
            this.PCSCF_1_IPv4Addr = PCSCF_1_IPv4Addr;

			return this.Commit();
		}
		
		
		public DLSResultEnum Commit(int PDNCount, PCSCFAddressTypeEnum PCSCFAddressType, 
            bool PCSCF_1_IPv4Addr_Configured, string PCSCF_1_IPv4Addr)
		{
			this.PDNCount = PDNCount;
			
        	this.PCSCFAddressType = PCSCFAddressType;
            this.PCSCF_1_IPv4Addr_Configured = PCSCF_1_IPv4Addr_Configured;
            this.PCSCF_1_IPv4Addr = PCSCF_1_IPv4Addr;

			return this.Commit();
		}				


		/// <summary>
		/// No address is passed, so Commit sends the stored IPv4 address only if its own dirty bit
		/// is still set.
		/// </summary>
		public DLSResultEnum Commit(int PDNCount, PCSCFAddressTypeEnum PCSCFAddressType, 
            bool PCSCF_1_IPv4Addr_Configured )
		{
			this.PDNCount = PDNCount;
			
        	this.PCSCFAddressType = PCSCFAddressType;
            this.PCSCF_1_IPv4Addr_Configured = PCSCF_1_IPv4Addr_Configured;

			return this.Commit();
		}				

		/// <summary>
		/// Same as the overload above without the PDN count. The count is left as it is.
		/// </summary>
		public DLSResultEnum Commit(PCSCFAddressTypeEnum PCSCFAddressType, 
            bool PCSCF_1_IPv4Addr_Configured )
		{
        	this.PCSCFAddressType = PCSCFAddressType;
            this.PCSCF_1_IPv4Addr_Configured = PCSCF_1_IPv4Addr_Configured;

			return this.Commit();
		}				
		
		#endregion
				
		/// <summary>
		/// Dictionary-style view over the PDN array, keyed by index.
		/// </summary>
		[ClassInterface(ClassInterfaceType.AutoDual)]
		public class CPDNs : IDictionary<int, PDN>
		{
			private CoreNetwork m_CN;
            
            /// <summary>
            /// Keeps a reference to the owning CoreNetwork, so the indexer and Count always see its
            /// current array and count.
            /// </summary>
            public CPDNs (CoreNetwork cn)
			{
                m_CN = cn;
			}
			
			[System.Runtime.InteropServices.DispIdAttribute(0)]
			public PDN this[int index]
			{
            	// Reads the array directly. Any index from 0 to 5 works regardless of Count, and
            	// anything outside that range throws.
            	get { return m_CN.m_PDN[index]; }
			}

			public int Count
			{
				get { return m_CN.m_PDNCount; }
				// Writes the count field directly. This skips the PDNCount range check and does
				// not raise its dirty bit, so the 8100 B-series Commit does not resize the
				// instrument's PDN list because of this change.
				set { m_CN.m_PDNCount = value; }
			}
            
            public IEnumerator GetEnumerator()
            {
                // Enumerates over the whole six-entry array, not just the first Count entries.
                return new Enumerator<PDN>(m_CN.m_PDN);
            }
		}

        /// <summary>
        /// Values are cast directly onto the instrument's address-type enum in Commit, so the
        /// numbers must not change.
        /// </summary>
        public enum PCSCFAddressTypeEnum
        {
            IPv4 = 1,
            IPv6 = 2,
            IPv4v6 = 3,
        }

        /// <summary>
        /// Reads the instrument's PDN count from PGW[0], then adds or removes one PDN per step
        /// until it matches m_PDNCount.
        /// </summary>
        private bool AddOrDeletePDNs()
        {
            bool status = false;
            int temp_counter = 0;

            eAirAccessAPI eAPI = ((CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                        
            // The real count is read from the instrument each time, so PDNs added or removed by
            // other means are taken into account.
            m_ActualCount = eAPI.CoreNetwork.PGW[0].PDN.Count;

            if (m_PDNCount != m_ActualCount)
            {
               temp_counter = m_ActualCount;

                // Example: the instrument reports 4 and the request is 2, so RemovePDN runs twice
                // and the loop ends at 2. A request of 6 from 4 runs AddPDN twice.
                while (temp_counter != m_PDNCount)
                {
                    if (m_PDNCount > temp_counter)
                    {
                        DLSMain.InstrumentAPITrace("eAA.CoreNetwork.PGW[0].AddPDN");
                        eAPI.CoreNetwork.PGW[0].AddPDN();
                        // Waits one second after each add or remove, so changing the count by n
                        // takes about n seconds.
                        System.Threading.Thread.Sleep(1000);
                        temp_counter++;
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("eAA.CoreNetwork.PGW[0].RemovePDN");
						eAPI.CoreNetwork.PGW[0].RemovePDN();
                        System.Threading.Thread.Sleep(1000);
                        temp_counter--;
                    }
                }
                // Records the count now on the instrument, so m_ActualCount equals the request
                // after a resize.
                m_ActualCount = m_PDNCount;
            }
            else
            {
                // The counts already match, so nothing is added or removed. The message is only
                // traced.
                DLSMain.InstrumentAPITrace("Actual PDN count returned = ", m_ActualCount);
                DLSMain.InstrumentAPITrace("Cannot add/remove any more PDNs");
            }
            // Any failure in the instrument calls surfaces as an exception. When the method
            // returns normally, the result is true.
            status = true;
            return status;
        }
	}

}
