/*
 * Holds the settings of one dedicated bearer under a PDN and writes them to the network emulator's
 * core network object model. Property setters store a value and raise a dirty flag for that
 * setting. Commit then walks the flags in a fixed order, writes each dirty value to
 * PGW[0].PDN[n].DedicatedBearer[m] on the emulator, and clears the flag. The Commit overloads
 * assign their arguments through the same setters and then run the parameterless Commit; the
 * packet filter array path calls one of them once per filter. The EPS bearer ID and the associated
 * DRB are never cached and are read from the emulator on every access.
 */
using System;
using System.Runtime.Serialization;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Xml.Serialization;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    [Serializable, ClassInterface(ClassInterfaceType.AutoDual)]
    public class DedicatedBearer : BaseConfigurationStep
    {
        #region constants

        /// <summary>
        /// Passed as the limit to ValidateArray in the PacketFilters setter.
        /// </summary>
        const int MAX_PACKETFILTER_COUNT = 1;

        #endregion constants

        #region variables

        /// <summary>
        /// Owning PDN, which supplies the PDN index and, through CoreNetworkRef, the path to the
        /// emulator instrument. Because it is NonSerialized, it is null in a copy rebuilt by binary
        /// deserialization.
        /// </summary>
        [NonSerialized] internal PDN PDNRef;

        /// <summary>
        /// Zero-based position of this bearer in the emulator's DedicatedBearer list for the PDN.
        /// Commit writes the scalar settings only when this is below that list's count.
        /// </summary>
        internal int m_DedBearerNdx;

        private ActivationOptionEnum m_ActivationOption;
        /// <summary>
        /// Each _IsDirty flag belongs to the field above it and means the value has not yet been
        /// handled by Commit. Uplink and downlink MBR share one flag, and so do uplink and downlink
        /// GBR, because each pair is written in a single call.
        /// </summary>
        private bool m_ActivationOption_IsDirty = false;
        private int m_UL_MBR;
        private int m_DL_MBR;
        private bool m_MBR_IsDirty = false;
        private int m_UL_GBR;
        private int m_DL_GBR;
        private bool m_GBR_IsDirty = false;
        private short m_QCI;
        private bool m_QCI_IsDirty = false;
        private MediaTypeEnum m_MediaType;
        private bool m_MediaType_IsDirty = false;
        private string m_Direction;
        private bool m_Direction_IsDirty = false;
        private string m_Precedence;
        private bool m_Precedence_IsDirty = false;
        private PocketFilterProtocol m_Protocol;
        private bool m_Protocol_IsDirty = false;
        private string m_RemoteIPAddress;
        private bool m_RemoteIPAddress_IsDirty = false;
        private string m_RemotePortHigh;
        private bool m_RemotePortHigh_IsDirty = false;
        private string m_RemotePortLow;
        private bool m_RemotePortLow_IsDirty = false;
        private bool m_IsRemotePortEnabled;
        private bool m_IsRemotePortEnabled_IsDirty = false;
        /// <summary>
        /// Filters committed as a batch. They are pushed only when the PacketFilters setter has
        /// raised their dirty flag and SwitchOnArraySettings is true.
        /// </summary>
        private PacketFilter[] m_PacketFilters;
        private bool m_PacketFilters_IsDirty = false;
        /// <summary>
        /// The Activate, Deactivate and Activated fields hold the same objects as the
        /// InitiateDedicatedBearerActivation, InitiateDedicatedBearerDeactivation and
        /// IsBearerActivationCompleted fields; the constructor assigns them as aliases.
        /// </summary>
        private ActivateDedicatedBearer m_ActivateDedBearer;
        private DeactivateDedicatedBearer m_DeactivateDedBearer;
        private BearerActivated m_BearerActivated;
        private InitiateDedicatedBearerActivation m_InitDedBearerAct;
        private InitiateDedicatedBearerDeactivation m_InitDedBearerDeAct;
        private IsBearerActivationCompleted m_IsBearerActCompleted;
        private InitateDedicatedBearerModification m_InitDedBearerModification;
        /// <summary>
        /// Gates the packet filter array branch of Commit and is also handed to
        /// ValidateArraySettings when the array is assigned.
        /// </summary>
        private bool m_SwitchOnArraySettings = true;
        /// <summary>
        /// One-based index of the emulator packet filter that the scalar filter settings target.
        /// Commit subtracts one, so the value 1 addresses the emulator's PacketFilter[0].
        /// </summary>
        private int m_PacketFilterIndex = 1;

        #endregion variables

        #region Properties

        /// <summary>
        /// Boolean value. If set true then array commit will happen
        /// otherwise it will not happen automatically. By default 
        /// it is turned on i.e. true. It is applicable only for array
        /// type properties.
        /// </summary>
        [Browsable(false)]
        public bool SwitchOnArraySettings
        {
            get { return m_SwitchOnArraySettings; }
            set { m_SwitchOnArraySettings = value; }
        } // end SwitchOnArraySettings
        /// <summary>
        /// Index of the controlled DedicatedBearer
        /// </summary>
        public int DedicatedBearerIndex { get { return this.m_DedBearerNdx; } }
        public ActivationOptionEnum ActivationOptions
        {
            get { return m_ActivationOption; }
            // Marks the setting dirty on every assignment, even when the value is unchanged, so a
            // repeated value is still rewritten on the next Commit.
            set { m_ActivationOption = value; m_ActivationOption_IsDirty = true; }
        }
        public int UplinkMBR
        {
            get { return m_UL_MBR; }
            // Setting either the uplink or the downlink value resends both, because Commit passes
            // them together to ConfigureMBR.
            set { m_UL_MBR = value; m_MBR_IsDirty = true; }
        }
        public int DownlinkMBR
        {
            get { return m_DL_MBR; }
            set { m_DL_MBR = value; m_MBR_IsDirty = true; }
        }
        public int UplinkGBR
        {
            get { return m_UL_GBR; }
            // As with MBR, one flag covers both directions, and Commit sends the pair in a single
            // ConfigureGBR call.
            set { m_UL_GBR = value; m_GBR_IsDirty = true; }
        }
        public int DownlinkGBR
        {
            get { return m_DL_GBR; }
            set { m_DL_GBR = value; m_GBR_IsDirty = true; }
        }
        /// <summary>
        /// Must be one of 1,2,3,4,5,6,7,8,9
        /// Must be 1 for Media Type Audio
        /// </summary>
        public short QCI
        {
            get { return m_QCI; }
            // Only a real change raises the dirty flag. For example, with QCI at 5, assigning 5
            // leaves the flag as it was, while assigning 1 stores 1 and marks it dirty.
            set { if (m_QCI != value) { m_QCI = value; m_QCI_IsDirty = true; } }
        }
        /// <summary>
        /// Valid from 5 to 15
        /// Cannot be set, only fetched as it's dynamic
        /// - it's assigned by the network emulator.
        /// Can only be fetched once the bearer is activated.
        /// </summary>
        public int EPSBearerID
        {
            // Queries the emulator on every read through GetEPSId. Nothing is cached, and errors
            // surface as DLSException.
            get { return GetEPSId(); }
        }
        /// <summary>
        /// Cannot be set, only fetched as it's dynamic.
        /// Can only be fetched once the bearer is activated.
        /// </summary>
        public DRBEnum AssociatedDRB
        {
            // Goes to the emulator on every access through GetDRB.
            get { return GetDRB(); }
        }
        public MediaTypeEnum MediaType
        {
            get { return m_MediaType; }
            set
            {
                m_MediaType = value;
                m_MediaType_IsDirty = true;
                // Must be QCI 1 for Audio
                if (m_MediaType == MediaTypeEnum.MediaType_Audio)
                {
                    DLSLogging.Trace("Coercing QCI to 1 (only valid value) ");
                    // This goes through QCI, so a change to 1 marks QCI dirty and the value 1
                    // reaches the instrument on the next commit.
                    QCI = 1;
                }
            }
        }
        [Category("PacketFilter"), Browsable(false), EditorBrowsable(EditorBrowsableState.Always)]
        public string Direction
        {
            get { return m_Direction; }
            // Direction and the other packet filter scalars below are written to the filter chosen
            // by PacketFilterIndex. They are separate from the entries of the PacketFilters array.
            set { m_Direction = value; m_Direction_IsDirty = true; }
        }
        [Category("PacketFilter"), Browsable(false), EditorBrowsable(EditorBrowsableState.Always)]
        public string Precedence
        {
            get { return m_Precedence; }
            set
            {
                // As with QCI, assigning the same value again does not mark Precedence dirty.
                if (m_Precedence != value)
                {
                    m_Precedence = value;
                    m_Precedence_IsDirty = true;
                }
            }
        }
        [Category("PacketFilter"), Browsable(false), EditorBrowsable(EditorBrowsableState.Always)]
        public PocketFilterProtocol Protocol
        {
            get { return m_Protocol; }
            set { m_Protocol = value; m_Protocol_IsDirty = true; }
        }
        [Category("PacketFilter"), Browsable(false), EditorBrowsable(EditorBrowsableState.Always)]
        public string RemoteIPAddress
        {
            get { return m_RemoteIPAddress; }
            set { m_RemoteIPAddress = value; m_RemoteIPAddress_IsDirty = true; }
        }
        [Category("PacketFilter"), Browsable(false), EditorBrowsable(EditorBrowsableState.Always)]
        public string RemotePortHigh
        {
            get { return m_RemotePortHigh; }
            set { m_RemotePortHigh = value; m_RemotePortHigh_IsDirty = true; }
        }
        [Category("PacketFilter"), Browsable(false), EditorBrowsable(EditorBrowsableState.Always)]
        public string RemotePortLow
        {
            get { return m_RemotePortLow; }
            set { m_RemotePortLow = value; m_RemotePortLow_IsDirty = true; }
        }
        [Category("PacketFilter"), Browsable(false), EditorBrowsable(EditorBrowsableState.Always)]
        public bool IsRemotePortEnabled
        {
            get { return m_IsRemotePortEnabled; }
            set { m_IsRemotePortEnabled = value; m_IsRemotePortEnabled_IsDirty = true; }
        }
        [Category("PacketFilter"), Browsable(false), EditorBrowsable(EditorBrowsableState.Always)]
        public int PacketFilterIndex
        {
            get { return m_PacketFilterIndex; }
            set
            {
                // Changing the index raises no dirty flag. It only changes where the next Commit
                // writes the filter scalars that are already dirty.
                m_PacketFilterIndex = value;
                DLSLogging.Trace("Set Packet Filter Index to :", m_PacketFilterIndex);
            }
        }
        #region Command objects

        /// <summary>
        /// Allows for the dedicated bearer to be activated
        /// </summary>
        [XmlIgnore]
        [ComVisible(false), IgnoreDataMember, EditorBrowsable(EditorBrowsableState.Never)]
        public ActivateDedicatedBearer Activate
        {
            // Returns the same object as InitiateDedicatedBearerActivation.
            get { return this.m_ActivateDedBearer; }
        }

        /// <summary>
        /// Allows for the dedicated bearer to be deactivated
        /// </summary>
        [XmlIgnore]
        [ComVisible(false), IgnoreDataMember, EditorBrowsable(EditorBrowsableState.Never)]
        public DeactivateDedicatedBearer Deactivate
        {
            // Returns the same object as InitiateDedicatedBearerDeactivation.
            get { return this.m_DeactivateDedBearer; }
        }

        /// <summary>
        /// Indicates if the dedicated bearer has been activated
        /// </summary>
        [XmlIgnore]
        [ComVisible(false), IgnoreDataMember, EditorBrowsable(EditorBrowsableState.Never)]
        public BearerActivated Activated
        {
            // Returns the same object as IsBearerActivationCompleted.
            get { return this.m_BearerActivated; }
        }

        /// <summary>
        /// Provides access to the off->on (deactivated->activated) edge detection. 
        /// </summary>
        public IsBearerActivationCompleted IsBearerActivationCompleted
        {
            get { return this.m_IsBearerActCompleted; }
        }

        /// <summary>
        /// Provides access to the off->on (deactivated->activated) edge detection. 
        /// </summary>
        public InitiateDedicatedBearerActivation InitiateDedicatedBearerActivation
        {
            get { return this.m_InitDedBearerAct; }
        }

        /// <summary>
        /// Provides access to the on -> off (activated -> deactivated) edge detection
        /// </summary>
        public InitiateDedicatedBearerDeactivation InitiateDedicatedBearerDeactivation
        {
            get { return this.m_InitDedBearerDeAct; }
        }

        public InitateDedicatedBearerModification InitiateDedicatedBearerModification
        {
            get { return this.m_InitDedBearerModification; }
        }

        #endregion command objects

        [Category("PacketFilter")]
        public PacketFilter[] PacketFilters
        {
            get { return m_PacketFilters; }
            set
            {
                // The switch is checked and the array validated before the field is replaced. If
                // either call throws, the previous array and its dirty flag stay as they were.
                ValidateArraySettings(m_SwitchOnArraySettings);
                ValidateArray(value, MAX_PACKETFILTER_COUNT);
                m_PacketFilters = value;
                // This setter is the only place that raises the array's dirty flag; SetDirtyBits
                // and InitializeVars leave it untouched.
                m_PacketFilters_IsDirty = true;
            }
        }

        #endregion Properties

        #region classes

        /// <summary>
        /// Plain data for one entry of the PacketFilters array. Commit copies each entry's values
        /// into the bearer's filter scalars and commits them. The local ports are stored but are
        /// not among the values Commit passes on.
        /// </summary>
        public class PacketFilter
        {
            private string m_Direction;
            private string m_Precedence;
            private PocketFilterProtocol m_Protocol;
            private string m_RemoteIPAddress;
            private string m_RemotePortHigh;
            private string m_RemotePortLow;
            private string m_LocalPortHigh;
            private string m_LocalPortLow;
            private bool m_IsRemotePortEnabled;
            private int m_PacketFilterIndex;

            public int PacketFilterIndex
            {
                get { return m_PacketFilterIndex; }
                set { m_PacketFilterIndex = value; }
            }

            public string RemoteIPAddress
            {
                get { return m_RemoteIPAddress; }
                set { m_RemoteIPAddress = value; }
            }
            public string RemotePortHigh
            {
                get { return m_RemotePortHigh; }
                set { m_RemotePortHigh = value; }
            }
            public string RemotePortLow
            {
                get { return m_RemotePortLow; }
                set { m_RemotePortLow = value; }
            }
            public bool IsRemotePortEnabled
            {
                get { return m_IsRemotePortEnabled; }
                set { m_IsRemotePortEnabled = value; }
            }
            public string LocalPortHigh
            {
                get { return m_LocalPortHigh; }
                set { m_LocalPortHigh = value; }
            }
            public string LocalPortLow
            {
                get { return m_LocalPortLow; }
                set { m_LocalPortLow = value; }
            }
            public string Direction
            {
                get { return m_Direction; }
                set { m_Direction = value; }
            }
            public string Precedence
            {
                get { return m_Precedence; }
                set { m_Precedence = value; }
            }
            public PocketFilterProtocol Protocol
            {
                get { return m_Protocol; }
                set { m_Protocol = value; }
            }

            public PacketFilter()
            {
                // These match the defaults InitializeVars gives the bearer's own filter scalars:
                // UDP, remote port range 5060 to 5060, an empty remote address, and precedence and
                // direction "1".
                this.m_RemotePortLow = "5060";
                this.m_RemotePortHigh = "5060";
                this.m_RemoteIPAddress = "";
                this.m_Protocol = PocketFilterProtocol.UDP;
                this.m_Precedence = "1";
                this.m_Direction = "1";
                m_IsRemotePortEnabled = true;
                m_PacketFilterIndex = 1;
            }

            /// <summary>
            /// Sets PacketFilterIndex to 1 as the default constructor does. The local ports are not
            /// set and keep null.
            /// </summary>
            public PacketFilter(string iDirection, bool iIsRemotePortEnabled,
                string iPrecedence, PocketFilterProtocol iProtocol,
                string iRemoteIPAddress, string iRemotePortHigh,
                string iRemotePortLow)
            {
                this.Direction = iDirection;
                this.IsRemotePortEnabled = iIsRemotePortEnabled;
                this.Precedence = iPrecedence;
                this.Protocol = iProtocol;
                this.RemoteIPAddress = iRemoteIPAddress;
                this.RemotePortHigh = iRemotePortHigh;
                this.RemotePortLow = iRemotePortLow;
                m_PacketFilterIndex = 1;
            }
        }
        /// <summary>
        /// Commit writes the chosen value unchanged to the emulator's ActivationOption.
        /// </summary>
        public enum ActivationOptionEnum
        {
            IMMEDIATEAFTER_ATTACH = 1,
            UPON_REQUEST = 2,
            ALONGWITH_DEFAULTBEARER = 3
        }
        /// <summary>
        /// Result type of GetDRB. GetDRB casts the emulator's integer without a range check, so a
        /// value outside 1 to 8 becomes an unnamed enum value.
        /// </summary>
        public enum DRBEnum
        {
            DRB_1 = 1,
            DRB_2 = 2,
            DRB_3 = 3,
            DRB_4 = 4,
            DRB_5 = 5,
            DRB_6 = 6,
            DRB_7 = 7,
            DRB_8 = 8
        }
        public enum MediaTypeEnum
        {
            MediaType_Any = 1,
            MediaType_Audio = 2,
            MediaType_Video = 3,
        }
        /// <summary>
        /// The values are the IP protocol numbers for TCP (6) and UDP (17). Commit sends them as
        /// decimal strings.
        /// </summary>
        public enum PocketFilterProtocol
        {
            TCP = 6,
            UDP = 17
        }
        #endregion classes

        #region constructor, destructor

        /// <summary>
        /// Builds the command objects around this bearer first and then aliases the Activate,
        /// Deactivate and Activated fields to them. It loads defaults last, so a new bearer starts
        /// with every scalar setting dirty.
        /// </summary>
        public DedicatedBearer(PDN instance, int DedBearerNdx)
        {
            PDNRef = instance;
            m_DedBearerNdx = DedBearerNdx;

            m_IsBearerActCompleted = new IsBearerActivationCompleted(this);
            m_InitDedBearerDeAct = new InitiateDedicatedBearerDeactivation(this);
            m_InitDedBearerAct = new InitiateDedicatedBearerActivation(this);
            m_InitDedBearerModification = new InitateDedicatedBearerModification(this);

            m_ActivateDedBearer = m_InitDedBearerAct;
            m_DeactivateDedBearer = m_InitDedBearerDeAct;
            m_BearerActivated = m_IsBearerActCompleted;
            InitializeVars();
        }

        ~DedicatedBearer() 
        { 
        }

        #endregion constructor, destructor

        #region Methods

        /// <summary>
        /// Sets or clears the dirty flags of all scalar settings at once. The PacketFilters flag is
        /// not included.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            this.m_ActivationOption_IsDirty =
            this.m_GBR_IsDirty =
            this.m_MBR_IsDirty =
            this.m_QCI_IsDirty =
            this.m_MediaType_IsDirty =
            this.m_Direction_IsDirty =
            this.m_Precedence_IsDirty =
            this.m_Protocol_IsDirty =
            this.m_RemoteIPAddress_IsDirty =
            this.m_RemotePortHigh_IsDirty =
            m_RemotePortLow_IsDirty =
            m_IsRemotePortEnabled_IsDirty =
            DirtyBitState;
        }

        /// <summary>
        /// Loads the defaults: MBR 384 and GBR 128 in both directions, QCI 5, activation right
        /// after attach, any media type, and one default filter. Dirty bits are set true so the
        /// first Commit writes every scalar. The array goes straight into the field, bypassing
        /// validation and its dirty flag.
        /// </summary>
        protected override void InitializeVars()
        {
            m_UL_MBR = 384;
            m_DL_MBR = 384;
            m_UL_GBR = 128;
            m_DL_GBR = 128;
            m_QCI = 5;
            m_ActivationOption = ActivationOptionEnum.IMMEDIATEAFTER_ATTACH;
            m_MediaType = MediaTypeEnum.MediaType_Any;
            m_RemotePortLow = "5060";
            m_RemotePortHigh = "5060";
            m_RemoteIPAddress = "";
            m_Protocol = PocketFilterProtocol.UDP;
            m_Precedence = "1";
            m_Direction = "1";
            m_IsRemotePortEnabled = true;
            SetDirtyBits(true);
            m_PacketFilters = new PacketFilter[] { new PacketFilter() };
        }

        /// <summary>
        /// write the changed dedicated bearer settings to the network emulator
        /// </summary>
        /// <returns>DLSResultEnum</returns>
        public override DLSResultEnum Commit()
        {
            // Stays DLS_ERROR only until the end of the try block. Any failure leaves through
            // DLSException instead, so callers see either DLS_SUCCESS or an exception.
            DLSResultEnum re = DLSResultEnum.DLS_ERROR;
            // Calls ResetError on the emulator API object before any write, then fetches the same
            // object again for the writes below.
            try
            {
                ((CeAirAccess)PDNRef.CoreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj.ResetError();

                eAirAccessAPI m_eAAObj = ((CeAirAccess)PDNRef.CoreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                // cnt stays 0 unless every link from the API object down to this PDN's bearer list
                // exists and the PDN index is in range. For example, with two PDNs and PDNIndex 2,
                // the range test fails, cnt is 0, and every scalar write below is skipped.
                int cnt = 0;
                if (m_eAAObj != null
                && m_eAAObj.CoreNetwork != null
                && m_eAAObj.CoreNetwork.PGW != null
                && m_eAAObj.CoreNetwork.PGW.Count > 0
                && m_eAAObj.CoreNetwork.PGW[0].PDN != null
                && m_eAAObj.CoreNetwork.PGW[0].PDN.Count > 0
                && PDNRef != null
                && PDNRef.PDNIndex < m_eAAObj.CoreNetwork.PGW[0].PDN.Count
                && m_eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].DedicatedBearer != null)
                    cnt = m_eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].DedicatedBearer.Count;

                // Most blocks clear their flag before the count check. A setting skipped because
                // the bearer index is out of range is therefore dropped rather than retried. QCI
                // below is the exception.
                if (m_ActivationOption_IsDirty)
                {
                    m_ActivationOption_IsDirty = false;
                    if (m_DedBearerNdx < cnt)
                    {
                        DLSMain.InstrumentAPITrace("Set::eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].DedicatedBearer[" + m_DedBearerNdx.ToString() + "].ActivationOption", this.m_ActivationOption);
                        m_eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].DedicatedBearer[m_DedBearerNdx].ActivationOption = this.m_ActivationOption;
                    }
                }
                if (m_MBR_IsDirty)
                {
                    m_MBR_IsDirty = false;
                    if (m_DedBearerNdx < cnt)
                    {
                        DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].DedicatedBearer[" + m_DedBearerNdx.ToString() + "].ConfigureMBR", this.m_UL_MBR, this.m_DL_MBR);
                        m_eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].DedicatedBearer[m_DedBearerNdx].ConfigureMBR(this.m_UL_MBR, this.m_DL_MBR);
                    }
                }
                if (m_GBR_IsDirty)
                {
                    m_GBR_IsDirty = false;
                    if (m_DedBearerNdx < cnt)
                    {
                        DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].DedicatedBearer[" + m_DedBearerNdx.ToString() + "].ConfigureGBR", this.m_UL_GBR, this.m_DL_GBR);
                        m_eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].DedicatedBearer[m_DedBearerNdx].ConfigureGBR(this.m_UL_GBR, this.m_DL_GBR);
                    }
                }
                // The QCI flag is cleared only after a successful write. If the bearer index is
                // out of range, the flag stays set and the write is tried again on the next
                // Commit.
                if (m_QCI_IsDirty)
                {
                    if (m_DedBearerNdx < cnt)
                    {
                        DLSMain.InstrumentAPITrace("Set::eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].DedicatedBearer[" + m_DedBearerNdx.ToString() + "].QCI", this.m_QCI);
                        m_eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].DedicatedBearer[m_DedBearerNdx].QCI = this.m_QCI;
                        m_QCI_IsDirty = false;
                    }
                }
                if (m_MediaType_IsDirty)
                {
                    m_MediaType_IsDirty = false;
                    if (m_DedBearerNdx < cnt)
                    {
                        DLSMain.InstrumentAPITrace("Set::eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].DedicatedBearer[" + m_DedBearerNdx.ToString() + "].MediaType", this.m_MediaType);
                        m_eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].DedicatedBearer[m_DedBearerNdx].MediaType = this.m_MediaType;
                    }
                }
                // The filter scalars go to the emulator's PacketFilter[PacketFilterIndex - 1];
                // with the default index of 1, that is entry 0.
                if (m_IsRemotePortEnabled_IsDirty)
                {
                    m_IsRemotePortEnabled_IsDirty = false;
                    if (m_DedBearerNdx < cnt)
                    {
                        DLSMain.InstrumentAPITrace("Set::eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].DedicatedBearer[" + m_DedBearerNdx.ToString() + "].PacketFilter[0].IsRemotePortEnabled ", this.m_IsRemotePortEnabled);
                        m_eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].DedicatedBearer[m_DedBearerNdx].PacketFilter[PacketFilterIndex - 1].IsRemotePortEnabled = this.m_IsRemotePortEnabled;
                    }
                }
                if (m_Direction_IsDirty)
                {
                    m_Direction_IsDirty = false;
                    if (m_DedBearerNdx < cnt)
                    {
                        DLSMain.InstrumentAPITrace("Set::eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].DedicatedBearer[" + m_DedBearerNdx.ToString() + "].PacketFilter[0].Direction ", this.m_Direction);
                        m_eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].DedicatedBearer[m_DedBearerNdx].PacketFilter[PacketFilterIndex - 1].Direction = this.m_Direction;
                    }
                }
                // Here the flag is cleared after the count check rather than before, with the same
                // result: it is cleared whether or not the write happened.
                if (m_Precedence_IsDirty)
                {
                    if (m_DedBearerNdx < cnt)
                    {
                        DLSMain.InstrumentAPITrace("Set::eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].DedicatedBearer[" + m_DedBearerNdx.ToString() + "].PacketFilter[0].Precedence ", this.m_Precedence);
                        m_eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].DedicatedBearer[m_DedBearerNdx].PacketFilter[PacketFilterIndex - 1].Precedence = this.m_Precedence;
                    }
                    m_Precedence_IsDirty = false;
                }
                if (m_Protocol_IsDirty)
                {
                    m_Protocol_IsDirty = false;
                    if (m_DedBearerNdx < cnt)
                    {
                        DLSMain.InstrumentAPITrace("Set::eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].DedicatedBearer[" + m_DedBearerNdx.ToString() + "].PacketFilter[0].Protocol ", this.m_Protocol);
                        // The enum is sent as its numeric string, for example "17" for UDP.
                        m_eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].DedicatedBearer[m_DedBearerNdx].PacketFilter[PacketFilterIndex - 1].Protocol = ((int)this.m_Protocol).ToString();
                    }
                }
                if (m_RemoteIPAddress_IsDirty)
                {
                    m_RemoteIPAddress_IsDirty = false;
                    if (m_DedBearerNdx < cnt)
                    {
                        DLSMain.InstrumentAPITrace("Set::eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].DedicatedBearer[" + m_DedBearerNdx.ToString() + "].PacketFilter[0].RemoteIPAddress ", this.m_RemoteIPAddress);
                        m_eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].DedicatedBearer[m_DedBearerNdx].PacketFilter[PacketFilterIndex - 1].RemoteIPAddress = this.m_RemoteIPAddress;
                    }
                }
                if (m_RemotePortHigh_IsDirty)
                {
                    m_RemotePortHigh_IsDirty = false;
                    if (m_DedBearerNdx < cnt)
                    {
                        DLSMain.InstrumentAPITrace("Set::eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].DedicatedBearer[" + m_DedBearerNdx.ToString() + "].PacketFilter[0].RemotePortHigh ", this.m_RemotePortHigh);
                        m_eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].DedicatedBearer[m_DedBearerNdx].PacketFilter[PacketFilterIndex - 1].RemotePortHigh = this.m_RemotePortHigh;
                    }
                }
                if (m_RemotePortLow_IsDirty)
                {
                    m_RemotePortLow_IsDirty = false;
                    if (m_DedBearerNdx < cnt)
                    {
                        DLSMain.InstrumentAPITrace("Set::eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].DedicatedBearer[" + m_DedBearerNdx.ToString() + "].PacketFilter[0].RemotePortLow ", this.m_RemotePortLow);
                        m_eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].DedicatedBearer[m_DedBearerNdx].PacketFilter[PacketFilterIndex - 1].RemotePortLow = this.m_RemotePortLow;
                    }
                }

                // The flag is cleared before the loop because each per-filter Commit call
                // re-enters this method. If the flag were still set, that nested call would reach
                // this branch again.
                if (m_PacketFilters_IsDirty && m_SwitchOnArraySettings)
                {
                    m_PacketFilters_IsDirty = false;
                    // The filter count is written first, without the cnt check used above, and
                    // then each filter is sent in array order.
                    m_eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].DedicatedBearer[m_DedBearerNdx].TFTPacketFilterCount = this.m_PacketFilters.Length;	
                    foreach (PacketFilter pkt in m_PacketFilters)
                    {
                        // Each call pushes one filter's values through the property setters and
                        // runs a nested Commit, which writes them to the slot given by that
                        // filter's PacketFilterIndex. ActivationOptions, MBR and GBR are marked
                        // dirty and rewritten for every filter; QCI and Precedence are rewritten
                        // only when they change. Afterwards, the last filter's values remain in
                        // the bearer's filter properties.
                        re = Commit(this.ActivationOptions, 
                            this.UplinkMBR,
                            this.DownlinkMBR,
                            this.UplinkGBR,
                            this.DownlinkGBR,
                            this.QCI,
                            pkt.Direction,
                            pkt.Precedence,
                            pkt.Protocol,
                            pkt.RemoteIPAddress,
                            pkt.RemotePortHigh,
                            pkt.RemotePortLow,
                            pkt.IsRemotePortEnabled,
                            pkt.PacketFilterIndex);
                    }
                }

                // Reached after all writes and replaces whatever the nested calls returned.
                re = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Any exception from the writes or from the nested commits is wrapped in
                // DLSException.
                throw new DLSException(ex);
            } // end catch

            return re;
        }

        /// <summary>
        /// Assigns the bearer-level settings through their setters and then commits.
        /// ActivationOptions, MBR and GBR always count as changed, while QCI counts only if it
        /// differs. Any filter settings that are already dirty go out in the same Commit.
        /// </summary>
        public DLSResultEnum Commit(ActivationOptionEnum ActivationOptions, int UplinkMBR, int DownlinkMBR, int UplinkGBR, int DownlinkGBR, short QCI)
        {
            this.ActivationOptions = ActivationOptions;
            this.UplinkMBR = UplinkMBR;
            this.DownlinkMBR = DownlinkMBR;
            this.UplinkGBR = UplinkGBR;
            this.DownlinkGBR = DownlinkGBR;
            this.QCI = QCI;
            return this.Commit();
        }

        /// <summary>
        /// Also assigns the packet filter scalars and commits them to the filter selected by the
        /// current PacketFilterIndex, which this overload leaves unchanged.
        /// </summary>
        public DLSResultEnum Commit(ActivationOptionEnum ActivationOptions,
            int UplinkMBR, 
            int DownlinkMBR, 
            int UplinkGBR, 
            int DownlinkGBR, 
            short QCI, 
            string Direction,
            string Precedence,
            PocketFilterProtocol Protocol,
            string RemoteIPAddress,
            string RemotePortHigh, 
            string RemotePortLow,
            bool IsRemotePortEnabled)
        {
            this.ActivationOptions = ActivationOptions;
            this.UplinkMBR = UplinkMBR;
            this.DownlinkMBR = DownlinkMBR;
            this.UplinkGBR = UplinkGBR;
            this.DownlinkGBR = DownlinkGBR;
            this.QCI = QCI;
            this.Direction = Direction;
            this.Precedence = Precedence;
            this.Protocol = Protocol;
            this.RemoteIPAddress = RemoteIPAddress;
            this.RemotePortHigh = RemotePortHigh;
            this.RemotePortLow = RemotePortLow;
            this.IsRemotePortEnabled = IsRemotePortEnabled;
            return this.Commit();
        }

        /// <summary>
        /// The array branch of Commit calls this once per filter. PacketFilterIndex is set last,
        /// just before committing, so the filter values land in that filter's slot.
        /// </summary>
        public DLSResultEnum Commit(ActivationOptionEnum ActivationOptions,
            int UplinkMBR,
            int DownlinkMBR,
            int UplinkGBR,
            int DownlinkGBR,
            short QCI,
            string Direction,
            string Precedence,
            PocketFilterProtocol Protocol,
            string RemoteIPAddress,
            string RemotePortHigh,
            string RemotePortLow,
            bool IsRemotePortEnabled,
            int PacketFilterIndex)
        {
            this.ActivationOptions = ActivationOptions;
            this.UplinkMBR = UplinkMBR;
            this.DownlinkMBR = DownlinkMBR;
            this.UplinkGBR = UplinkGBR;
            this.DownlinkGBR = DownlinkGBR;
            this.QCI = QCI;
            this.Direction = Direction;
            this.Precedence = Precedence;
            this.Protocol = Protocol;
            this.RemoteIPAddress = RemoteIPAddress;
            this.RemotePortHigh = RemotePortHigh;
            this.RemotePortLow = RemotePortLow;
            this.IsRemotePortEnabled = IsRemotePortEnabled;
            this.PacketFilterIndex = PacketFilterIndex;
            return this.Commit();
        }

        /// <summary>
        /// read the EPS ID from the emulator. Needs to be done once the bearer is activated.
        /// </summary>
        /// <returns>EPS ID for this bearer</returns>
        public int GetEPSId()
        {
            // The initial -1 is never returned, because a failed read throws DLSException instead.
            int re = -1;
            try
            {
                eAirAccessAPI m_eAAObj = ((CeAirAccess)PDNRef.CoreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                DLSMain.InstrumentAPITrace("Get::eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].DedicatedBearer[" + m_DedBearerNdx.ToString() + "].EPSBearerID");
                // Reads the emulator's live value on each call. Unlike Commit, no count check
                // guards the indexes, so any exception from the lookup is wrapped in DLSException.
                re = m_eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].DedicatedBearer[m_DedBearerNdx].EPSBearerID;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }

            return re;
        }

        /// <summary>
        /// read the associated DRB ID from the emulator. Needs to be done once the bearer is activated.
        /// </summary>
        /// <returns>Associated DRB ID for this bearer</returns>
        public DRBEnum GetDRB()
        {
            DRBEnum re = DRBEnum.DRB_1;

            try
            {
                DLSMain.InstrumentAPITrace("Get::eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].DedicatedBearer[" + m_DedBearerNdx.ToString() + "].AssociateDRB");
                // Fetches the instrument and reads AssociateDRB in one expression. The DRB_1
                // default above is never returned, because failures rethrow.
                re = (DRBEnum)((CeAirAccess)PDNRef.CoreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].DedicatedBearer[m_DedBearerNdx].AssociateDRB;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }

            return re;
        }
        #endregion Methods
    } // end class DedicatedBearer
}
