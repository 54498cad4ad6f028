/*
 * Holds the settings for one PDN of the core network and pushes them to the instrument API. Each
 * public setter stores its value and raises a matching dirty flag. InitializeVars loads defaults
 * and raises every flag, so the first Commit sends everything. On the 8100 B-series platform,
 * Commit sends each dirty setting to PGW[0].PDN[index], clearing its flag first, brings the
 * dedicated bearer count in line step by step, and then runs the base class commit. The overloaded
 * Commit methods set a group of properties and call it, and the helper step objects built in the
 * constructor are exposed read-only.
 */
using System ;
using System.Collections;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.ComponentModel ;
using System.Diagnostics ;



namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable] 
	public class PDN:BaseConfigurationStep
	{
		/// <summary>
		/// Sizes the dedicated bearer array built in the constructor and is the upper bound the
		/// DedicatedBearerCount setter accepts, so the count ranges 0..2 while array indices range
		/// 0..1.
		/// </summary>
		public const int MAX_DEDICATED_BEARERS_SUPPORTED = 2;

        /// <summary>
        /// Not carried through serialization, so after deserialization this reference is null until
        /// set again; Commit and the DedicatedBearerCount range check both dereference it.
        /// </summary>
        [NonSerialized]
		internal CoreNetwork CoreNetworkRef;

        /// <summary>
        /// Position of this PDN on the instrument; set once by the constructor and used as the
        /// PDN[...] index in every API call. Index 0 also gets a default APN name in
        /// InitializeVars.
        /// </summary>
        private int m_PDNIndex;
        /// <summary>
        /// Starts empty; only PDN 0 gets a default name from InitializeVars, so other PDNs send an
        /// empty identifier on their first Commit unless one is set.
        /// </summary>
        private string m_APNNetworkIdentifier = "";


        #region PDN Type Enum
        /// <summary>
        /// Commit casts these numeric values straight to the API's PDN type enum, so they must keep
        /// matching that enum's numbering.
        /// </summary>
        public enum PDNTypeEnum
        {
            PDNType_IPv4 = 1,
            PDNType_IPv6 = 2,
            PDNType_IPv4v6 = 3
        };

        #endregion

        #region PDN Type
        private PDNTypeEnum m_PDNType;
        //These are the IP Stack Addresses that will be assigned by the PDN, when the UE attaches.
        private string m_PrimaryIPv4DNS=null;
        private string m_SecondaryIPv4DNS=null;
        private string m_PrimaryIPv6DNS=null;
        private string m_SecondaryIPv6DNS=null;
        #endregion

        #region dirty bits  and Private variables
        /// <summary>
        /// Each flag marks a setting changed since its last send; Commit sends only flagged
        /// settings and clears each flag before making its API call.
        /// </summary>
        private bool m_APNNetworkIdentifier_IsDirty;
        private bool m_PDNType_IsDirty;
        private bool m_PrimaryIPv4DNS_IsDirty;
        private bool m_PrimaryIPv6DNS_IsDirty;
        private bool m_SecondaryIPv4DNS_IsDirty;
        private bool m_SecondaryIPv6DNS_IsDirty;
        #endregion


        #region QCI
        /// <summary>
        /// Passed to the API as a short with no range check on this side.
        /// </summary>
        private short m_DefBearerQCI;
        private bool m_DefBearerQCI_IsDirty;

        #region ConfigureAPNAMBR
        /// <summary>
        /// The enable flag and both rates go to the instrument in one ConfigureAPNAMBR call, so all
        /// three setters share m_APN_AMBR_Enabled_IsDirty.
        /// </summary>
        private bool m_APN_AMBR_Enabled;
        private int m_UL_APN_AMBR;
        private int m_DL_APN_AMBR;
        private bool m_APN_AMBR_Enabled_IsDirty;
        #endregion
        #endregion

        #region Dedicated bearer
        /// <summary>
        /// Fixed array of MAX_DEDICATED_BEARERS_SUPPORTED objects, created once. The requested
        /// count never resizes it; the count only controls how many bearers the instrument is asked
        /// to hold.
        /// </summary>
        private DedicatedBearer[] m_DedBearer ;
        private int m_DedicatedBearerCount ;// This can have values 0,1 or 2
        /// <summary>
        /// Bearer count last read from the instrument by AddOrDeleteDedBearers; it is the starting
        /// point when stepping toward m_DedicatedBearerCount.
        /// </summary>
        private int m_ActualCount;
        private bool m_DedicatedBearerCount_IsDirty;
        #endregion

        #region IPv4MTU

        /// <summary>
        /// The three MTU settings share one dirty flag because Commit chooses what to send from the
        /// enabled state alone.
        /// </summary>
        private bool m_IPv4MTUEnabled;
        private bool m_IPv4MTUDependenceOnUE; 
        /// <summary>
        /// Kept as text and handed to the API unchanged, with no parsing or range check here.
        /// </summary>
        private string m_IPv4MTUSize; 
        private bool m_IPv4MTURelated_IsDirty;
  
       
        #endregion


        #region    GetIndex
        public int PDNIndex
        {
            get
            {
                return m_PDNIndex;
            }
        }

        #endregion

        #region DedicatedBearerCount
        public int DedicatedBearerCount
        {        
            set
            {
                // Accepts 0..MAX_DEDICATED_BEARERS_SUPPORTED. Out-of-range values throw, except in
                // validation mode, where they are dropped and the previous count and dirty flag
                // stay unchanged. Example: setting 3 outside validation mode throws; setting 2
                // stores 2 and queues it for the next Commit.
                if( value >=0 && value <= MAX_DEDICATED_BEARERS_SUPPORTED )
                {
                    m_DedicatedBearerCount = value;
                    m_DedicatedBearerCount_IsDirty = true;
                }
                else
                {
                    if( CoreNetworkRef.DLSRef.m_ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE )
                        throw new Exception("Cannot exceed Max Count for Dedicated Bearers [0...MAX_DEDICATED_BEARERS_SUPPORTED]");
                }
            }
            get
            {
                return m_DedicatedBearerCount;
            }
            
        }
        /// <summary>
        /// Each get builds a new wrapper over this PDN's own array and count, so the wrapper holds
        /// no state of its own.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Runtime.Serialization.IgnoreDataMember]
        public CDedicatedBearers DedicatedBearers {get {return new CDedicatedBearers(this);} }

        /// <summary>
        /// Indexed, countable view of one PDN's dedicated bearers, exposed to COM clients.
        /// </summary>
        [ClassInterface(ClassInterfaceType.AutoDual)]
        public class CDedicatedBearers : Platforms.IDictionary<int, DedicatedBearer>
        {
            private PDN m_PDN;
            public CDedicatedBearers(PDN pdn)
            {
                m_PDN = pdn;
            }

            [System.Runtime.InteropServices.DispId(0)]
            public DedicatedBearer this[int index]
            {
                get
                {
                    // Indexes the fixed array directly, so valid indices are 0..1 whatever the
                    // configured count; any other index throws IndexOutOfRangeException.
                    return m_PDN.m_DedBearer[index];
                }
            }
            public int Count
            {
                get
                {
                    return m_PDN.m_DedicatedBearerCount;
                }
                // Writes the stored count directly. Unlike the DedicatedBearerCount setter, it
                // neither checks the 0..2 range nor raises the dirty flag, so Commit does not act
                // on a value set only here.
                set
                {
                    m_PDN.m_DedicatedBearerCount = value;    
                }
            }

            public System.Collections.IEnumerator GetEnumerator()
            {
                // Hands over the whole fixed array, not just the first Count entries.
                return new Platforms.Enumerator<DedicatedBearer>(m_PDN.m_DedBearer); 
            }
        }

        /// <summary>
        /// Returns the live internal array rather than a copy, so changes to its elements act on
        /// this PDN's bearers directly.
        /// </summary>
        [Element(1)]
		[FixedSize(2)]
		[System.Runtime.InteropServices.ComVisible(false)]
        [Browsable(false)]
        public DedicatedBearer[] DedicatedBearer
        {
            get
            {
                return m_DedBearer;
            }
        }

        
        #endregion

        #region APNNetworkIdentifier
        public string APNNetworkIdentifier
        {
            set
            {
                
                m_APNNetworkIdentifier = value;
                m_APNNetworkIdentifier_IsDirty = true;
            }
            get
            {
                return m_APNNetworkIdentifier;
            }
            
        }
        #endregion

        #region PDNType
        public PDNTypeEnum PDNType
        {
            set
            {
                m_PDNType = value;
                m_PDNType_IsDirty = true;
            }
            get
            {
                return m_PDNType;
            }
            
        }
        #endregion

        #region PrimaryIPv4DNSAddress
        public string PrimaryIPv4DNSAddress
        {
            set
            {
                m_PrimaryIPv4DNS = value;
                m_PrimaryIPv4DNS_IsDirty = true;
            }
            get
            {
                return m_PrimaryIPv4DNS;
            }
            
        }
        #endregion

        #region SecondaryIPv4DNSAddress
        public string SecondaryIPv4DNSAddress
        {
            set
            {
                m_SecondaryIPv4DNS = value;
                m_SecondaryIPv4DNS_IsDirty = true;
            }
            get
            {
                return m_SecondaryIPv4DNS;
            }
            
        }
        #endregion

        #region PrimaryIPv6DNSAddress
        public string PrimaryIPv6DNSAddress
        {
            set
            {
                m_PrimaryIPv6DNS = value;
                m_PrimaryIPv6DNS_IsDirty = true;
            }
            get
            {
                return m_PrimaryIPv6DNS;
            }
            
        }
        #endregion

        #region SecondaryIPv6DNSAddress
        public string SecondaryIPv6DNSAddress
        {
            set
            {
                m_SecondaryIPv6DNS = value;
                m_SecondaryIPv6DNS_IsDirty = true;
            }
            get
            {
                return m_SecondaryIPv6DNS;
            }
            
        }
        #endregion

        #region DefaultBearerQCI
        public short DefaultBearerQCI
        {
            set
            {
                m_DefBearerQCI = value;
                m_DefBearerQCI_IsDirty = true;
            }
            get
            {
                return m_DefBearerQCI;
            }
            
        }

        public bool APN_AMBR_Enabled
        {
            get
            {
                return m_APN_AMBR_Enabled;
            }
            set
            {
                m_APN_AMBR_Enabled = value;
                m_APN_AMBR_Enabled_IsDirty = true;
            }
        }

        public int Uplink_APN_AMBR
        {
            get
            {
                return m_UL_APN_AMBR;
            }
            // Changing either rate raises the shared AMBR flag, so Commit resends the enable state
            // and both rates together.
            set
            {
                m_UL_APN_AMBR = value;
                m_APN_AMBR_Enabled_IsDirty = true;
            }
        }

        public int Downlink_APN_AMBR
        {
            get
            {
                return m_DL_APN_AMBR;
            }
            set
            {
                m_DL_APN_AMBR = value;
                m_APN_AMBR_Enabled_IsDirty = true;
            }
        }
        #endregion

        #region IPv4MTU
        public bool IPv4MTUEnabled
        {
            set 
            {
                m_IPv4MTUEnabled = value;
                m_IPv4MTURelated_IsDirty = true;
            }
            get
            {
                return m_IPv4MTUEnabled; 
            }
        }
        public bool IPv4MTUDependenceOnUE
        {
            set
            {
                m_IPv4MTUDependenceOnUE = value;
                m_IPv4MTURelated_IsDirty = true;
            }
            get
            {
                return m_IPv4MTUDependenceOnUE;
            }
        }
        public string IPv4MTUSize
        {
            set
            {
                m_IPv4MTUSize = value;
                m_IPv4MTURelated_IsDirty = true;
            }
            get
            {
                return m_IPv4MTUSize;
            }
        }

        #endregion




        #region #region PDN Connection Sequence

        #region PDNConnected
        // Only one of the two PDN Connection sequences can exist
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Runtime.Serialization.IgnoreDataMember]
        [System.Xml.Serialization.XmlIgnore]
        public PDNConnected PDNConnected
        {
            get
            {
                // The constructor assigns the IsPDNConnectionCompleted object here, so both
                // properties return the same instance.
                return m_PDNConnected;
            }
        }
        #endregion

        #region DisconnectFromPDN
        [System.Xml.Serialization.XmlIgnore]
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        [System.Runtime.InteropServices.ComVisible(false)]
        [System.Runtime.Serialization.IgnoreDataMember]
        public DisconnectFromPDN DisconnectFromPDN
        {
            get
            {
                // The same instance InitiatePDNDisconnect returns, assigned in the constructor.
                return m_DissFromPDN;
            }
        }
        #endregion

        #region InitiatePDNDisconnect
        public InitiatePDNDisconnect InitiatePDNDisconnect
        {
            get
            {
                return m_InitPDNDisconnect;
            }
        }
        #endregion

        #region IsPDNConnectionCompleted
        public IsPDNConnectionCompleted IsPDNConnectionCompleted
        {
            get
            {
                return m_IsPDNConnComplete ;
            }
        }
        #endregion

        #region GetPDNConnRequestType
        public GetPDNConnRequestType GetPDNConnRequestType
        {
            get
            {
                return m_getPDNConnRequestType;
            }
        }
        #endregion

        #region ConfigureFixedUEIPaddress
        public ConfigureFixedUEIPaddress ConfigureFixedUEIPaddress
        {
            get
            {
                return m_ConfigureFixedUEIPaddress;
            }
        }
        #endregion

        #region GetPDNConnectState
        public GetPDNConnectState GetPDNConnectState
        {
            get
            {
                return m_GetPDNConnectState;
            }
        }
        #endregion

        #region ConfigureIMSAddresses
        public ConfigureIMSAddresses ConfigureIMSAddresses
        {
            get
            {
                return m_ConfigureIMSAddr;
            }
        }
        #endregion

        #region ConfigurePCOContainer
        public ConfigurePCOContainer ConfigurePCOContainer
        {
            get
            {
                return m_ConfigurePCOContainer;
            }
        }
        #endregion

        /// <summary>
        /// Created once per PDN in the constructor and never reassigned, so each getter keeps
        /// returning the same instance.
        /// </summary>
        private PDNConnected m_PDNConnected;
        private DisconnectFromPDN m_DissFromPDN;
        private IsPDNConnectionCompleted m_IsPDNConnComplete;
        private GetPDNConnRequestType m_getPDNConnRequestType;
        private InitiatePDNDisconnect m_InitPDNDisconnect;
        private ConfigureFixedUEIPaddress m_ConfigureFixedUEIPaddress;
        private GetPDNConnectState m_GetPDNConnectState;
        private ConfigureIMSAddresses m_ConfigureIMSAddr;
        private ConfigurePCOContainer m_ConfigurePCOContainer;
        #endregion

        #region Constructor/Destructor
        public PDN(CoreNetwork instance,int PDNNdx)
		{
			CoreNetworkRef = instance;
            // The index must be stored before InitializeVars runs, because InitializeVars reads it
            // to decide whether to set the default APN name.
            m_PDNIndex = PDNNdx;
            m_ConfigureFixedUEIPaddress = new ConfigureFixedUEIPaddress(instance,this);
            m_GetPDNConnectState = new GetPDNConnectState(instance,this);
            m_ConfigureIMSAddr = new ConfigureIMSAddresses(instance,this);
            m_ConfigurePCOContainer = new ConfigurePCOContainer(instance,this);
            
            // Fills each slot with a DedicatedBearer that is given its own slot number, so the
            // indexer never returns a null entry.
            m_DedBearer = new DedicatedBearer[MAX_DEDICATED_BEARERS_SUPPORTED];
            for(int Ndx = 0; Ndx < MAX_DEDICATED_BEARERS_SUPPORTED; Ndx ++)
            {
                m_DedBearer[Ndx] = new DedicatedBearer(this,Ndx);
            }
            m_IsPDNConnComplete = new IsPDNConnectionCompleted(this);
            m_getPDNConnRequestType = new GetPDNConnRequestType(this);
            m_InitPDNDisconnect = new InitiatePDNDisconnect(this);
            // These two fields alias objects built just above rather than creating new ones, which
            // ties each pair of properties to one shared instance.
            m_PDNConnected = m_IsPDNConnComplete;
            m_DissFromPDN = m_InitPDNDisconnect;
            // Runs last, after every helper exists, to load defaults and raise every dirty flag.
            InitializeVars();    
		}

		~PDN()
		{
            m_DedBearer = null;
		}
        #endregion
    
        /// <summary>
        /// Passing true queues every setting for the next Commit; passing false drops pending
        /// changes without sending them. The bearer count flag is included, so true also makes
        /// Commit bring the instrument's bearer count in line.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_APNNetworkIdentifier_IsDirty = DirtyBitState;
            m_PDNType_IsDirty = DirtyBitState;
            m_PrimaryIPv4DNS_IsDirty=DirtyBitState;
            m_PrimaryIPv6DNS_IsDirty=DirtyBitState;
            m_SecondaryIPv4DNS_IsDirty=DirtyBitState;
            m_SecondaryIPv6DNS_IsDirty = DirtyBitState;
            m_DefBearerQCI_IsDirty = DirtyBitState;
            m_APN_AMBR_Enabled_IsDirty = DirtyBitState;
            m_DedicatedBearerCount_IsDirty = DirtyBitState;
            m_IPv4MTURelated_IsDirty = DirtyBitState;
        }
        
        #region Initialize Vars
        /// <summary>
        /// Loads defaults and then raises every dirty flag, so a Commit right after construction or
        /// a reset sends the full default set to the instrument.
        /// </summary>
        protected override void InitializeVars()
        {
            #region Set initial values of class members
            // Only PDN 0 gets a default APN name; other PDNs keep whatever identifier they already
            // hold, including across a reset.
            if(m_PDNIndex == 0)
                m_APNNetworkIdentifier = "INTERNETPDN" ;
            
            m_PDNType = PDNTypeEnum.PDNType_IPv4v6;
            m_PrimaryIPv4DNS = "0.0.0.0";
            m_SecondaryIPv4DNS = "0.0.0.0";
            m_PrimaryIPv6DNS = "0::0";
            m_SecondaryIPv6DNS = "0::0";
            m_DefBearerQCI = 9;
            m_APN_AMBR_Enabled = false;
            m_UL_APN_AMBR = 65280000;
            m_DL_APN_AMBR = 65280000;
            // Resets to zero bearers. Because the count flag is raised too, the next Commit
            // removes any bearers the instrument still reports.
            m_DedicatedBearerCount = 0; 
            m_ActualCount = 0;
            m_IPv4MTUEnabled = false;
            m_IPv4MTUDependenceOnUE = false;
            m_IPv4MTUSize = "1400";
            SetDirtyBits(true);
            #endregion
        }
        #endregion

        
        #region Commit Functions
        public override DLSResultEnum Commit()
        {
            // Stays DLS_ERROR unless one of the platform branches below assigns a result.
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                
                // Only the 8100 B-series platform sends settings from here. On any other platform
                // the values and dirty flags are left as they are and the call reports success.
                if(CoreNetworkRef.DLSRef.m_PlatformType==DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    eAirAccess.API.eAirAccessAPI l_eAirAccessAPI;
                    // The emulator instrument entry must be a CeAirAccess; otherwise the cast
                    // throws and the catch below rethrows it as a DLSException.
                    l_eAirAccessAPI = ((Instruments.CeAirAccess)CoreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                    if(m_APNNetworkIdentifier_IsDirty)
                    {
                        // Clearing the flag before the API call means a setting whose call throws
                        // is not retried on the next Commit unless it is set again.
                        m_APNNetworkIdentifier_IsDirty = false;
                        DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PDN["+m_PDNIndex.ToString()+"].APNNetworkIdentifier" , m_APNNetworkIdentifier);
                        l_eAirAccessAPI.CoreNetwork.PGW[0].PDN[m_PDNIndex].APNNetworkIdentifier = m_APNNetworkIdentifier;
                    }
                    if(m_PDNType_IsDirty)
                    {
                        m_PDNType_IsDirty = false;
                        DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PDN["+m_PDNIndex.ToString()+"].PDNType" , m_PDNType);
                        // The cast depends on PDNTypeEnum using the same numbering as the API
                        // enum, for example 3 for IPv4v6.
                        l_eAirAccessAPI.CoreNetwork.PGW[0].PDN[m_PDNIndex].PDNType = (eAirAccess.API.PDNTypeEnum)m_PDNType;
                    }
                    if(m_PrimaryIPv4DNS_IsDirty)
                    {
                        m_PrimaryIPv4DNS_IsDirty = false;
                        DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PDN["+m_PDNIndex.ToString()+"].PrimaryIPv4DNSAddress" , m_PrimaryIPv4DNS);
                        l_eAirAccessAPI.CoreNetwork.PGW[0].PDN[m_PDNIndex].PrimaryIPv4DNSAddress = m_PrimaryIPv4DNS;
                    }
                    if(m_SecondaryIPv4DNS_IsDirty)
                    {
                        m_SecondaryIPv4DNS_IsDirty = false;
                        DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PDN["+m_PDNIndex.ToString()+"].SecondaryIPv4DNSAddress" , m_SecondaryIPv4DNS);
                        l_eAirAccessAPI.CoreNetwork.PGW[0].PDN[m_PDNIndex].SecondaryIPv4DNSAddress = m_SecondaryIPv4DNS;
                    }
                    if(m_PrimaryIPv6DNS_IsDirty)
                    {
                        m_PrimaryIPv6DNS_IsDirty = false;
                        DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PDN["+m_PDNIndex.ToString()+"].PrimaryIPv6DNSAddress" , m_PrimaryIPv6DNS);
                        l_eAirAccessAPI.CoreNetwork.PGW[0].PDN[m_PDNIndex].PrimaryIPv6DNSAddress = m_PrimaryIPv6DNS;
                    }
                    if(m_SecondaryIPv6DNS_IsDirty)
                    {
                        m_SecondaryIPv6DNS_IsDirty = false;
                        DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PDN["+m_PDNIndex.ToString()+"].SecondaryIPv6DNSAddress" , m_SecondaryIPv6DNS);
                        l_eAirAccessAPI.CoreNetwork.PGW[0].PDN[m_PDNIndex].SecondaryIPv6DNSAddress = m_SecondaryIPv6DNS;
                    }
                    if(m_DefBearerQCI_IsDirty)
                    {
                        m_DefBearerQCI_IsDirty = false;
                        DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PDN["+m_PDNIndex.ToString()+"].DefaultBearQCI" , m_DefBearerQCI);
                        l_eAirAccessAPI.CoreNetwork.PGW[0].PDN[m_PDNIndex].DefaultBearQCI = m_DefBearerQCI;
                    }
                    if(m_APN_AMBR_Enabled_IsDirty)
                    {
                        m_APN_AMBR_Enabled_IsDirty = false;
                        // Enable flag and both rates go in one call, uplink before downlink.
                        DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PDN["+m_PDNIndex.ToString()+"].ConfigureAPNAMBR" , m_APN_AMBR_Enabled,m_UL_APN_AMBR,m_DL_APN_AMBR);
                        l_eAirAccessAPI.CoreNetwork.PGW[0].PDN[m_PDNIndex].ConfigureAPNAMBR(m_APN_AMBR_Enabled,m_UL_APN_AMBR,m_DL_APN_AMBR);
                    }
                    if(m_DedicatedBearerCount_IsDirty)
                    {
                        m_DedicatedBearerCount_IsDirty = false;
                        DLSMain.InstrumentAPITrace("Setting Num Dedicated Bearers to " + m_DedicatedBearerCount );
                        // Brings the instrument's bearer count to the requested one, which can
                        // take about one second per bearer added or removed.
                        if(!AddOrDeleteDedBearers()) throw new Exception("Error Adding/Removing DedicatedBearers");
                    }
                    if(m_IPv4MTURelated_IsDirty)
                    {
                        m_IPv4MTURelated_IsDirty = false;
                        // When enabled, all three MTU settings are sent. When disabled, only the
                        // enabled flag is sent; the dependence and size values stay local even
                        // though their shared flag has been cleared.
                        if (m_IPv4MTUEnabled == true)
                        {
                            DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PDN[" + m_PDNIndex.ToString() + "].IPv4MTUEnabled", m_IPv4MTUEnabled.ToString());
                            l_eAirAccessAPI.CoreNetwork.PGW[0].PDN[m_PDNIndex].IPv4MTUEnabled = m_IPv4MTUEnabled;
                            DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PDN[" + m_PDNIndex.ToString() + "].IPv4MTUDependenceOnUE", m_IPv4MTUDependenceOnUE.ToString());
                            l_eAirAccessAPI.CoreNetwork.PGW[0].PDN[m_PDNIndex].IPv4MTUDependenceOnUE = m_IPv4MTUDependenceOnUE;
                            DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PDN[" + m_PDNIndex.ToString() + "].IPv4MTUSize", m_IPv4MTUSize);
                            l_eAirAccessAPI.CoreNetwork.PGW[0].PDN[m_PDNIndex].IPv4MTUSize = m_IPv4MTUSize;
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PDN[" + m_PDNIndex.ToString() + "].IPv4MTUEnabled", m_IPv4MTUEnabled.ToString());
                            l_eAirAccessAPI.CoreNetwork.PGW[0].PDN[m_PDNIndex].IPv4MTUEnabled = m_IPv4MTUEnabled;
                        }
                    }

                    // The base commit runs only after this PDN's own settings are sent, and its
                    // result becomes the return value.
                    result = base.Commit();
                }
                else
                {
                    DLSLogging.Trace("DLSMain.SupportedPlatforms.PLATFORM_C2K_Only commit done from Core Network class only");
                    result = DLSResultEnum.DLS_SUCCESS;
                }
                                
            }
            catch(MissingMethodException)
            {
                // The settings after the missing call and the PDN's own steps were not sent.
                DLSLogging.Trace("Method not found, ignoring ...");
                return DLSResultEnum.DLS_ERROR;

            }
            catch(Exception Ex)
            {
                // Any other failure, such as a wrong instrument type, an out-of-range PDN index or
                // an API error, reaches the caller as a DLSException.
                throw new DLSException(Ex);
            }
            return result;
        }
        #endregion
        #region Commit APNNetworkIdentifier,PDNType,DefaultBearerQCI
        public DLSResultEnum Commit( string APNNetworkIdentifier , PDNTypeEnum PDNType , short DefaultBearerQCI )
        {
            // Sets the values through the properties so each is flagged dirty; any other settings
            // already dirty are sent in the same Commit.
            this.APNNetworkIdentifier = APNNetworkIdentifier;
            this.PDNType = PDNType;
            this.DefaultBearerQCI = DefaultBearerQCI;
            return this.Commit();
        }
        #endregion

        #region IP Stack Address Properties
        //These are the IP Stack Addresses that will be assigned by the PDN, when the UE attaches.

        #region Commit PrimaryIPv4DNS, SecondaryIPv4DNS, PrimaryIPv6DNS,SecondaryIPv6DNS
        public DLSResultEnum Commit( string PrimaryIPv4DNS , string SecondaryIPv4DNS , string PrimaryIPv6DNS , string SecondaryIPv6DNS)
        {
            // Going through the properties flags each address dirty; the strings, null included,
            // are not checked here before Commit hands them to the API.
            this.PrimaryIPv4DNSAddress = PrimaryIPv4DNS;
            this.SecondaryIPv4DNSAddress = SecondaryIPv4DNS;

            this.PrimaryIPv6DNSAddress = PrimaryIPv6DNS;
            this.SecondaryIPv6DNSAddress = SecondaryIPv6DNS;
            return this.Commit();
        }
        #endregion
        #endregion

        #region Commit APN AMBR
        public DLSResultEnum Commit( bool APN_AMBR_Enabled, int DL_APN_AMBR, int UL_APN_AMBR)
        {
            // The parameters arrive downlink first and uplink second, the reverse of the order
            // Commit passes the rates to ConfigureAPNAMBR, so callers must keep this order.
            this.APN_AMBR_Enabled = APN_AMBR_Enabled;
            this.Downlink_APN_AMBR = DL_APN_AMBR;
            this.Uplink_APN_AMBR = UL_APN_AMBR;

            return this.Commit();
        }
        #endregion

        #region Commit Dedicated Bearer
        public DLSResultEnum Commit(int DedicatedBearerCount)
        {
            // The property setter runs the 0..2 check first, so outside validation mode an
            // out-of-range count throws before anything is committed. In validation mode the value
            // is ignored and Commit still sends any other dirty settings.
            this.DedicatedBearerCount = DedicatedBearerCount;
            return this.Commit();
        }
        /// <summary>
        /// Reads the instrument's current bearer count and steps toward the requested count one add
        /// or remove at a time, pausing one second after each call. Example: actual 0 and requested
        /// 2 gives two AddDedicatedBearer calls; actual 2 and requested 0 gives two
        /// RemoveDedicatedBearer calls, about two seconds either way. When the counts already match
        /// it only writes traces. It always addresses PGW[0].
        /// </summary>
        private bool AddOrDeleteDedBearers()
        {
            bool LResult = false;
            int Ndx = 0;
            eAirAccess.API.eAirAccessAPI l_eAirAccessAPI;

            l_eAirAccessAPI = ((Instruments.CeAirAccess)CoreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            DLSMain.InstrumentAPITrace("Get::eAA.CoreNetwork.PGW[0].PDN[" + m_PDNIndex.ToString() + "].DedicatedBearer.Count");

            m_ActualCount = l_eAirAccessAPI.CoreNetwork.PGW[0].PDN[PDNIndex].DedicatedBearer.Count;

            if(m_DedicatedBearerCount != m_ActualCount)
            {
                /* We need to perform calculations in case we have to remove the dedicated bearers or add them */
                Ndx = m_ActualCount;

                // Ndx moves one step toward the target on each pass, so the loop stops exactly on
                // it; the DedicatedBearerCount setter keeps that target within 0..2.
                while(Ndx != m_DedicatedBearerCount)
                {
                    if(m_DedicatedBearerCount > Ndx)
                    {
                        DLSMain.InstrumentAPITrace("eAA.CoreNetwork.PGW[0].PDN[" + m_PDNIndex.ToString() + "].AddDedicatedBearer");
                        l_eAirAccessAPI.CoreNetwork.PGW[0].PDN[PDNIndex].AddDedicatedBearer();
                        System.Threading.Thread.Sleep(1000);
                        ++Ndx;
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("eAA.CoreNetwork.PGW[0].PDN[" + m_PDNIndex.ToString() + "].RemoveDedicatedBearer");
                        l_eAirAccessAPI.CoreNetwork.PGW[0].PDN[PDNIndex].RemoveDedicatedBearer();
                        System.Threading.Thread.Sleep(1000);
                        --Ndx;
                    }
                }
                // Records the new count locally instead of reading it back from the instrument.
                m_ActualCount = m_DedicatedBearerCount;
            }
            else
            {
                DLSMain.InstrumentAPITrace("Actual Dedicated Bearer count returned = " , m_ActualCount);
                DLSMain.InstrumentAPITrace("Cannot add/remove any more Dedicated Bearers");
            }
            LResult = true;
            return LResult;
        }
         
        
        #endregion


        







    }

}
