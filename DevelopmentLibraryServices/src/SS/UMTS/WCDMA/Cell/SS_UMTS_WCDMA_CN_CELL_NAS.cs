/*
 * Groups the NAS-layer configuration steps of one WCDMA cell under a single object. The
 * constructor builds each Configure step with the owning Cell. It then assigns each hidden
 * Customize field from its matching Configure field, so both sets of accessors lead to the
 * configuration built here. Commit adds nothing of its own and returns whatever the base step's
 * Commit returns. ConfigureAttachRequest is a Customize attach request that also keeps the Cell
 * reference.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Runtime.Serialization;


namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    #region Nested NAS Class
    /// <summary>
    /// Marked Serializable for binary formatting, and AutoDual gives COM clients a dual class
    /// interface built from the public members; the Customize accessors below opt out of that with
    /// ComVisible(false).
    /// </summary>
    [Serializable, ClassInterface(ClassInterfaceType.AutoDual)]
    public class NAS : BaseConfigurationStep
    {
        #region Public Enums
        /// <summary>
        /// RSP_ACCEPT is set to 0 and the others count up implicitly, so RSP_IGNORE is 1 and
        /// RSP_REJECT is 2; inserting a member in the middle renumbers every member after it.
        /// </summary>
        public enum GMMCustomizeRequestResponseEnum
        {
            RSP_ACCEPT = 0,
            RSP_IGNORE,
            RSP_REJECT,
        }

        /// <summary>
        /// The values are explicit and have gaps, for example 0x03 followed by 0x06, so each number
        /// is fixed by its initializer. A member added without one takes the previous value plus
        /// one: added after MAC_FAILURE (0x14) it would get 0x15 and duplicate SYNCH_FAILURE.
        /// </summary>
        public enum GMMCustomizeRejectCauseEnum
        {
            UNKNOWN_IMSI = 0x02,
            ILLEGAL_MS = 0x03,
            ILLEGAL_ME = 0x06,
            GPRS_SERVICE_NOT_ALLOWED = 0x07,
            GPRS_NON_GPRS_SERVICE_NOT_ALLOWED = 0x08,
            UNKNOWN_MS_IDENTITY = 0x09,
            IMPLICITLY_DETACHED = 0x0A,
            PLMN_NOT_ALLOWED = 0x0B,
            LOC_AREA_NOT_ALLOWED = 0x0C,
            ROAMING_AREA_NOT_ALLOWED = 0x0D,
            GPRS_SERVICE_NOT_ALLOWED_IN_THIS_PLMN = 0x0E,
            NO_SUITABLE_CELLS_IN_LOC_AREA = 0x0F,
            MSC_NOT_REACHABLE = 0x10,
            NET_FAILURE = 0x11,
            MAC_FAILURE = 0x14,
            SYNCH_FAILURE = 0x15,
            CONGESTION = 0x16,
            GSM_AUTH_UNACCEPTABLE = 0x17,
            NO_PDP_CNTEXT_ACTIVATED = 0x28,
            SEMANTICALLY_INCORRECT_MSG = 0x5F,
            INVALID_MOBILITY_MGMNT_INFO = 0x60,
            MSG_TYPE_NOT_IMPLEMENTED = 0x61,
            MSG_TYPE_NOT_COMPATIBLE_WITH_PROTO_STATE = 0x62,
            INFO_ELEMENT_NOT_IMPLEMENTED = 0x63,
            CONDITIONAL_MOBILITY_MGMNT_INFO_ELEMENT_ERROR = 0x64,
            MSG_NOT_COMPATIBLE_WITH_PROTO_STATE = 0x65,
            PROTO_ERROR_UNSPECIFIED = 0x6F
        }
        #endregion
        #region Public Functions
        /// <summary>
        /// Each Customize accessor is skipped by XML and data-contract serialization, hidden from
        /// IntelliSense and withheld from COM. Each returns the object the constructor took from
        /// the matching Configure field.
        /// </summary>
        [XmlIgnore,  EditorBrowsable(EditorBrowsableState.Never)]
        [IgnoreDataMember]
        [ComVisible(false)]
        public MobilityManagement MobilityMgmt
        {
            get { return m_MMgmt; }
        }

        [XmlIgnore,  EditorBrowsable(EditorBrowsableState.Never)]
        [IgnoreDataMember]
        [ComVisible(false)]
        public CustomizeAttachRequest CustomizeAttachRequest
        {
            get { return m_CustAttachReq; }
        }

        [XmlIgnore,  EditorBrowsable(EditorBrowsableState.Never)]
        [IgnoreDataMember]
        [ComVisible(false)]
        public CustomizeAuthCipheringResponse CustomizeAuthCipheringResponse
        {
            get { return m_CustAuthCipherResponse; }
        }

        [XmlIgnore,  EditorBrowsable(EditorBrowsableState.Never)]
        [IgnoreDataMember]
        [ComVisible(false)]
        public CustomizeAuthResponse CustomizeAuthResponse
        {
            get { return m_CustAuthResponse; }
        }

        [XmlIgnore,  EditorBrowsable(EditorBrowsableState.Never)]
        [IgnoreDataMember]
        [ComVisible(false)]
        public CustomizeRAURequest CustomizeRAURequest
        {
            get { return m_CustRAURequest; }
        }
        [XmlIgnore,  EditorBrowsable(EditorBrowsableState.Never)]
        [IgnoreDataMember]
        [ComVisible(false)]
        public CustomizeLAURequest CustomizeLAURequest
        {
            get { return m_CustLAURequest; }
        }
        [XmlIgnore,  EditorBrowsable(EditorBrowsableState.Never)]
        [IgnoreDataMember]
        [ComVisible(false)]
        public CustomizePDPContextActRequest CustomizePDPContextActRequest
        {
            get { return m_CustPDPContAct; }
        }
        [XmlIgnore,  EditorBrowsable(EditorBrowsableState.Never)]
        [IgnoreDataMember]
        [ComVisible(false)]
        public NetworkOperationMode NetworkOperationMode
        {
            get { return m_NetworkOperationMode; }
        }
        [XmlIgnore,  EditorBrowsable(EditorBrowsableState.Never)]
        [IgnoreDataMember]
        [ComVisible(false)]
        public SessionManagement SessionManagement
        {
            get { return m_SessionManagement; }
        }

        [XmlIgnore,  EditorBrowsable(EditorBrowsableState.Never)]
        [IgnoreDataMember]
        [ComVisible(false)]
        public DownlinkAudioMode DownlinkAudioMode
        {
            get { return m_dlAudioMode; }
        }

        /// <summary>
        /// The Configure accessors carry none of those attributes, so they stay visible to editors
        /// and COM. Each returns the instance created once in the constructor and never reassigned
        /// in this class, so repeated reads give the same object.
        /// </summary>
        public ConfigureMobilityManagement ConfigureMobilityManagement
        {
            get { return m_CfgMMgmt; }
        }
        public ConfigureAttachRequest ConfigureAttachRequest
        {
            get { return m_CfgAttachReq; }
        }
        /// <summary>
        /// Attach-request integrity protection has no Customize counterpart and can be reached only
        /// through this property.
        /// </summary>
        public ConfigureAttachRequestIntegrityProtection ConfigureAttachRequestIntegrityProtection
        {
            get { return m_ConfigureAttachRequestIntegrityProtection; }
        }
        public ConfigureAuthCipheringResponse ConfigureAuthCipheringResponse
        {
            get { return m_CfgAuthCipherResponse; }
        }

        public ConfigureAuthResponse ConfigureAuthResponse
        {
            get { return m_CfgAuthResponse; }
        }
        public ConfigureRAURequest ConfigureRAURequest
        {
            get { return m_CfgRAURequest; }
        }
        public ConfigureLAURequest ConfigureLAURequest
        {
            get { return m_CfgLAURequest; }
        }
        public ConfigurePDPContextActRequest ConfigurePDPContextActRequest
        {
            get { return m_CCfgPDPContAct; }
        }
        public ConfigureNetworkOperationMode ConfigureNetworkOperationMode
        {
            get { return m_CfgNetworkOperationMode; }
        }
        public ConfigureSessionManagement ConfigureSessionManagement
        {
            get { return m_CfgSessionManagement; }
        }
        public ConfigureDownlinkAudioMode ConfigureDownlinkAudioMode
        {
            get { return m_CfgdlAudioMode; }
        }
        /// <summary>
        /// ConfigurePacketDomain, like InitiateTMSIReallocation below, exists only under its
        /// Configure name.
        /// </summary>
        public ConfigurePacketDomain ConfigurePacketDomain
        {
            get { return m_CfgPacketDomain; }
        }
	public InitiateTMSIReallocation InitiateTMSIReallocation
	{
	    get { return m_InitiateTMSIReallocation;}
	}
        #endregion
        #region(Private members)

        /// <summary>
        /// The Customize fields hold no objects of their own; the constructor fills them from the
        /// Configure fields below.
        /// </summary>
        private MobilityManagement m_MMgmt;
        private CustomizeAttachRequest m_CustAttachReq;
        private CustomizeAuthCipheringResponse m_CustAuthCipherResponse;
        private CustomizeAuthResponse m_CustAuthResponse;
        private CustomizeRAURequest m_CustRAURequest;
        private CustomizeLAURequest m_CustLAURequest;
        private CustomizePDPContextActRequest m_CustPDPContAct;
        private NetworkOperationMode m_NetworkOperationMode;
        private SessionManagement m_SessionManagement;
        private DownlinkAudioMode m_dlAudioMode;

        /// <summary>
        /// The Configure fields hold the step objects, each built in the constructor with the same
        /// Cell.
        /// </summary>
        private ConfigureMobilityManagement m_CfgMMgmt;
        private ConfigureAttachRequest m_CfgAttachReq;
        private ConfigureAttachRequestIntegrityProtection m_ConfigureAttachRequestIntegrityProtection;
        private ConfigureAuthCipheringResponse m_CfgAuthCipherResponse;
        private ConfigureAuthResponse m_CfgAuthResponse;
        private ConfigureRAURequest m_CfgRAURequest;
        private ConfigureLAURequest m_CfgLAURequest;
        private ConfigurePDPContextActRequest m_CCfgPDPContAct;
        private ConfigureNetworkOperationMode m_CfgNetworkOperationMode;
        private ConfigureSessionManagement m_CfgSessionManagement;
        private ConfigureDownlinkAudioMode m_CfgdlAudioMode;
        private ConfigurePacketDomain m_CfgPacketDomain;
	private InitiateTMSIReallocation m_InitiateTMSIReallocation;
        #endregion
        #region(Constructor)
        /// <summary>
        /// Binary serialization skips this Cell back-reference, so a deserialized NAS has CellRef
        /// set to null.
        /// </summary>
        [NonSerialized]
        internal Cell CellRef = null;
        public NAS(Cell instance)
        {
            CellRef = instance;
            // Every step receives the same Cell instance, so all of them configure the cell passed
            // to this constructor.
            m_CfgMMgmt = new ConfigureMobilityManagement(instance);
            m_CfgAttachReq = new ConfigureAttachRequest(instance);
            m_ConfigureAttachRequestIntegrityProtection = new ConfigureAttachRequestIntegrityProtection(instance);
            m_CfgAuthCipherResponse = new ConfigureAuthCipheringResponse(instance);
            m_CfgAuthResponse = new ConfigureAuthResponse(instance);
            m_CfgRAURequest = new ConfigureRAURequest(instance);
            m_CfgLAURequest = new ConfigureLAURequest(instance);
            m_CCfgPDPContAct = new ConfigurePDPContextActRequest(instance);
            m_CfgNetworkOperationMode = new ConfigureNetworkOperationMode(instance);
            m_CfgSessionManagement = new ConfigureSessionManagement(instance);
            m_CfgdlAudioMode = new ConfigureDownlinkAudioMode(instance);
            m_CfgPacketDomain = new ConfigurePacketDomain(instance);
            m_InitiateTMSIReallocation = new InitiateTMSIReallocation(instance);

            // These assignments must follow the constructions above; placed earlier, they would
            // copy null references. CustomizeAttachRequest, for example, ends up as the same
            // object as ConfigureAttachRequest, because that class derives from
            // CustomizeAttachRequest.
            m_MMgmt = m_CfgMMgmt;
            m_CustAttachReq = m_CfgAttachReq;
            m_CustAuthCipherResponse = m_CfgAuthCipherResponse;
            m_CustRAURequest = m_CfgRAURequest;
            m_CustLAURequest = m_CfgLAURequest;
            m_CustPDPContAct = m_CCfgPDPContAct;
            m_CustAuthResponse = m_CfgAuthResponse;
            m_NetworkOperationMode = m_CfgNetworkOperationMode;
            m_SessionManagement = m_CfgSessionManagement;
            m_dlAudioMode = m_CfgdlAudioMode;

            // InitializeVars is overridden with an empty body here, so this call sets nothing;
            // every field has already been filled above.
            InitializeVars();
        }
        #endregion

        #region Overriden Methods
        protected override void InitializeVars()
        {

        }
        /// <summary>
        /// The body is empty, so passing either true or false changes no state in this class.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
        }
        /// <summary>
        /// Commit All the NAS Parameter Configurations
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Commit()
        {
            // The initial DLS_SUCCESS is overwritten at once, so the result is exactly what
            // BaseConfigurationStep.Commit returns. This method itself calls Commit on none of the
            // step objects held here.
            DLSResultEnum retVal = DLSResultEnum.DLS_SUCCESS;
            retVal = base.Commit();
            return retVal;
        }
        #endregion
    }

    /// <summary>
    /// A public, browsable and COM-visible class that exposes the attach-request customization
    /// under a Configure name; it adds no members beyond its constructor.
    /// </summary>
    [Serializable, Browsable(true), EditorBrowsable(EditorBrowsableState.Always), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class ConfigureAttachRequest : CustomizeAttachRequest
    {
        #region (Constructor)

        public ConfigureAttachRequest(Cell instance) : base(instance)
        {
            // CellRef is assigned again after the base constructor has run with the same instance,
            // so the reference points to this Cell whatever the base does with its argument.
            CellRef = instance;

        }

        #endregion

    }//END class

    #endregion

}
