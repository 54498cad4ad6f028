/*
 * Models the CDMA2000 part of an emulator setup as a serializable, COM-visible configuration step.
 * It owns two BSC and two AN child configurations and a set of status-check, action and configure
 * objects, all created once in the constructor from the DLSMain reference or from this step.
 * Commit pushes each child's settings to whichever network emulator the current platform exposes,
 * then commits the 3GPP, HSGW, PDSN and AAA settings. Two static helpers turn text into hex digits
 * and map a band class and channel to a downlink frequency through a name-keyed table. Nested
 * views wrap the BSC and AN arrays for COM clients.
 */
namespace DevelopmentLibraryServices.SS.C2K
{
    using DevelopmentLibraryServices.Instruments;
    using DevelopmentLibraryServices.Platforms;
    using Miroria.AirAccessLib30;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;

    /// <summary>
    /// AutoDual exposes the class and its public members to COM through a dual interface.
    /// Serializable covers every field except DLSRef, so a deserialized step must have DLSRef set
    /// again before Commit runs.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class C2K : BaseConfigurationStep
    {
        /// <summary>
        /// The constructor, BSCCount and the BSC array size all use the literal 2 rather than this
        /// constant, so changing the limit means changing each of those places too.
        /// </summary>
        public const int MAX_C2K_AN_SUPPORTED = 2;
        public const int MAX_C2K_BSC_SUPPORTED = 2;
        /// <summary>
        /// Internal so that the nested CBSCs view and the child BSC objects can reach the array
        /// directly. Commit indexes it with the count the instrument reports.
        /// </summary>
        internal BSC.BSC[] m_BSC;
        /// <summary>
        /// Several of these m_ fields are set in the constructor to the very same objects as the
        /// matching lower-case fields below. For example, m_CallSetupCompleted and
        /// isCallSetupCompleted hold one instance, so CallSetupCompleted and IsCallSetupCompleted
        /// return the same object.
        /// </summary>
        private CallSetupCompleted m_CallSetupCompleted;
        private CallSetupInProgress m_CallSetupInProgress;
        private CallTerminated m_CallTerminated;
        private ClearUERegistration m_ClearUERegistration;
        private CloseSession m_CloseSession;
        private InitiateConnectionClose m_CloseConnection;
        private Configure3gppParameters m_Cfg3gppParameters;
        private ConfigureAAA_MN_AAA_Authentication m_ConfigureAAA_MN_AAA_Authentication;
        private ConfigureAAA_MN_HA_Authentication m_ConfigureAAA_MN_HA_Authentication;
        private ConfigureAAA_Um_PPP_Authentication m_ConfigureAAA_Um_PPP_Authentication;
        private ConfigurePDSNParameters m_CfgPDSNParameters;
        private ConfigureHSGWParameters m_CfgHSGWParameters;
        private ConfigureHSGWFailureScenario m_CfgHSGWFailureScenario;
        private ConfigureVSNCPResponseWithRepetition m_ConfigureVSNCPResponseWithRepetition;
        private ConfigureAPNVSNCPResponseWithRepetition m_ConfigureAPNVSNCPResponseWithRepetition;
        private ConfigureUnsoliciatedRouterAdvertisement m_ConfigureUnsoliciatedRouterAdvertisement;
        private ConfigureSimulateEAPAKAGeneralFailure m_ConfigureSimulateEAPAKAGeneralFailure;
        private DOSessionInitiated m_DOSessionInit;
        private EndCall m_EndCall;
        /// <summary>
        /// Holds the two access-node configurations, built in the constructor with indexes 0 and 1
        /// and read by the nested CeANs view.
        /// </summary>
        internal eAN.eAN[] m_eAN;
        private EnableRLPLogging m_EnableRLPLogging;
        private ForceRegistration m_ForceRegistration;
        /// <summary>
        /// Excluded from serialization, so it is null after deserialization until it is set again.
        /// Commit and the constructors that use it depend on it.
        /// </summary>
        [NonSerialized]
        internal DLSMain DLSRef;
        private HSGWState m_HSGWState;
        private UEState m_UEState;
        private InitiateCall m_InitiateCall;
        private InitiateMTCall m_InitiateMTCall;
        private MSOriginatedCall m_MSOriginatedCall;
        private InitiateSend1xSMS m_InitiateSend1xSMS;
        private InitiateFCHFrameStatisticsStart m_InitiateFCHFrameStatisticsStart;
        private InitiateFCHFrameStatisticsStop m_InitiateFCHFrameStatisticsStop;
        private PDSNState m_PDSNState;
        private Registration m_Registration;
        private StartTransmission m_StartTransmission;
        private StopTransmission m_StopTransmission;
        private VSNCPDetails m_VSNCPDetails;
        private AttachToPDNDetails m_AttachToPDNDetails;
        private TerminatePPP m_TerminatePPP;
         private GetFCHFrameStatisticsDetail m_GetFCHFrameStatisticsDetail;
         private GetCDMADANSMSDetails m_GetCDMADANSMSDetails;
         private GetCDMADANSMSContent m_GetCDMADANSMSContent;
        /// <summary>
        /// These null initializers are replaced by the constructor, so after construction every
        /// field in this group refers to a live object.
        /// </summary>
        private IsCallSetupCompleted isCallSetupCompleted = null;
        private IsCallSetupInProgress isCallSetupInProgress = null;
        private IsCallTerminated isCallTerminated = null;
        private IsCDMARegistrationCompleted isCDMARegistrationCompleted = null;
        private IsDOSessionInitiated isDOSessionInitiated = null;
        private IsMSCallOriginationCompleted isMSCallOriginationCompleted = null;
        private IsStateDormant isStateDormant = null;
        private GetPDSNState getPDSNState = null;
        private GetHSGWState getHSGWState = null;
        private GetUEState getUEState = null;
        private GetVSNCPDetails getVSNCPDetails = null;
        private GetUESessionCapability getUESessionCapability = null;
        private GetVSNCPConfigureRequest getVSNCPConfigureRequest = null;
        private GetAttachToPDNDetails getAttachToPDNDetails = null;
        private InitiateClearUERegistration initiateClearUERegistration = null;
        private InitiateSessionClose initiateSessionClose = null;
        private InitiateConnectionClose initiateConnectionClose = null;
        private InitiateEndCall initiateEndCall = null;
        private InitiateForceRegistration initiateForceRegistration = null;
        private InitiateStartTransmission initiateStartTransmission = null;
        private InitiateStopTransmission initiateStopTransmission = null;
        private InitiateTerminatePPP initiateTerminatePPP = null;
        private InitiateEnableRLPLogging initiateEnableRLPLogging = null;
        /// <summary>
        /// Downlink frequency table, one row per contiguous channel range: band enum name, first
        /// channel, last channel, frequency in MHz of the first channel, and MHz per channel step.
        /// A band may span several rows, and the ranges within a band must not overlap, because the
        /// lookup stops at the first row that contains the channel. The channel gaps left between
        /// rows (such as 800 and 1040 in the JTAC band) have no frequency and are rejected.
        /// </summary>
        private static string[,] CDMADLFrequencyTable = new string[14, 5]
        {
            { "AABandClass0_USCellular", "1", "799", "870.03", "0.030" },
            { "AABandClass0_USCellular", "991", "1023", "869.04", "0.030" },
            { "AABandClass0_USCellular", "1024", "1323", "860.04", "0.030" },
            { "AABandClass1_USPCS", "0", "1199", "1930", "0.050" },
            { "AABandClass3_JTAC", "1", "799", "860.0125", "0.0125" },
            { "AABandClass3_JTAC", "801", "1039", "843.0125", "0.0125" },
            { "AABandClass3_JTAC", "1041", "1199", "832.0125", "0.0125" },
            { "AABandClass3_JTAC", "1201", "1600", "838.0125", "0.0125" },
            { "AABandClass4_Korean", "0", "599", "1840", "0.050" },
            { "AABandClass6_IMT_2000", "0", "1199", "2110", "0.050" },
            { "AABandClass10_Secondary_800MHz", "0", "719", "851", "0.025" },
            { "AABandClass10_Secondary_800MHz", "720", "919", "935", "0.025" },
            { "AABandClass14_USPCS_1900", "0", "1299", "1930", "0.050" },
            { "AABandClass15_AWS", "0", "899", "2110", "0.050" }
        };

    /// <summary>
    /// Returns the live array itself, so a caller that writes an element replaces that BSC inside
    /// this step.
    /// </summary>
    [ComVisible(false), Browsable(false), Element(1)]
    public BSC.BSC[] BSC
        {
            get
            {
                return m_BSC;
            }
        }

    /// <summary>
    /// XmlIgnore and IgnoreDataMember keep this wrapper out of XML and data-contract output, so
    /// only the BSC array is written. Browsable and EditorBrowsable hide it from designers and
    /// IntelliSense.
    /// </summary>
    [Browsable(false), XmlIgnore, EditorBrowsable(EditorBrowsableState.Never), IgnoreDataMember]
    public CBSCs BSCs
        {
            get
            {
                return new CBSCs(this);
            }
        }

    /// <summary>
    /// Like the BSC property, this hands out the internal array itself.
    /// </summary>
    [Element(2), Browsable(false), ComVisible(false)]
    public eAN.eAN[] eAN
        {
            get
            {
                return m_eAN;
            }
        }

    /// <summary>
    /// Excluded from serialization for the same reason as BSCs. Each read builds a fresh CeANs over
    /// the same array.
    /// </summary>
    [XmlIgnore, EditorBrowsable(EditorBrowsableState.Never), IgnoreDataMember, Browsable(false)]
    public CeANs eANs
        {
            get
            {
                return new CeANs(this);
            }
        }

        /// <summary>
        /// Like every getter that follows, this has no setter, and no member of the class reassigns
        /// the backing field after the constructor, so the same instance is returned each time.
        /// </summary>
        public IsCallSetupCompleted IsCallSetupCompleted
        {
            get
            {
                return this.isCallSetupCompleted;
            }
        }

        public IsCallSetupInProgress IsCallSetupInProgress
        {
            get
            {
                return this.isCallSetupInProgress;
            }
        }

        public IsCallTerminated IsCallTerminated
        {
            get
            {
                return this.isCallTerminated;
            }
        }

        public IsCDMARegistrationCompleted IsCDMARegistrationCompleted
        {
            get
            {
                return this.isCDMARegistrationCompleted;
            }
        }

        public IsDOSessionInitiated IsDOSessionInitiated
        {
            get
            {
                return this.isDOSessionInitiated;
            }
        }

        public IsMSCallOriginationCompleted IsMSCallOriginationCompleted
        {
            get
            {
                return this.isMSCallOriginationCompleted;
            }
        }

        public IsStateDormant IsStateDormant
        {
            get
            {
                return this.isStateDormant;
            }
        }

        /// <summary>
        /// Returns the same object that the PDSNState property returns, because the constructor
        /// assigns one instance to both fields.
        /// </summary>
        public GetPDSNState GetPDSNState
        {
            get
            {
                return this.getPDSNState;
            }
        }

        public GetHSGWState GetHSGWState
        {
            get
            {
                return this.getHSGWState;
            }
        }

        public GetUEState GetUEState
        {
            get
            {
                return this.getUEState;
            }
        }

        public GetVSNCPDetails GetVSNCPDetails
        {
            get
            {
                return this.getVSNCPDetails;
            }
        }

        public GetUESessionCapability GetUESessionCapability
        {
            get
            {
                return this.getUESessionCapability;
            }
        }

        public GetVSNCPConfigureRequest GetVSNCPConfigureRequest
        {
            get
            {
                return this.getVSNCPConfigureRequest;
            }
        }

        public GetAttachToPDNDetails GetAttachToPDNDetails
        {
            get
            {
                return this.getAttachToPDNDetails;
            }
        }

        /// <summary>
        /// Shares its instance with ClearUERegistration. Likewise, InitiateSessionClose shares with
        /// CloseSession and InitiateEndCall with EndCall.
        /// </summary>
        public InitiateClearUERegistration InitiateClearUERegistration
        {
            get
            {
                return this.initiateClearUERegistration;
            }
        }

        public InitiateSessionClose InitiateSessionClose
        {
            get
            {
                return this.initiateSessionClose;
            }
        }

        public InitiateConnectionClose InitiateConnectionClose
        {
            get
            {
                return this.initiateConnectionClose;
            }
        }

        public InitiateEndCall InitiateEndCall
        {
            get
            {
                return this.initiateEndCall;
            }
        }

        public InitiateForceRegistration InitiateForceRegistration
        {
            get
            {
                return this.initiateForceRegistration;
            }
        }

        public InitiateStartTransmission InitiateStartTransmission
        {
            get
            {
                return this.initiateStartTransmission;
            }
        }

        public InitiateStopTransmission InitiateStopTransmission
        {
            get
            {
                return this.initiateStopTransmission;
            }
        }

        public InitiateTerminatePPP InitiateTerminatePPP
        {
            get
            {
                return this.initiateTerminatePPP;
            }
        }

        public InitiateEnableRLPLogging InitiateEnableRLPLogging
        {
            get
            {
                return this.initiateEnableRLPLogging;
            }
        }

        /// <summary>
        /// The FCH frame statistics and DAN SMS objects are each built from DLSRef and have no
        /// second alias field.
        /// </summary>
        public InitiateFCHFrameStatisticsStart InitiateFCHFrameStatisticsStart
        {
            get
            {
                return m_InitiateFCHFrameStatisticsStart;
            }
        }

        public InitiateFCHFrameStatisticsStop InitiateFCHFrameStatisticsStop
        {
            get
            {
                return m_InitiateFCHFrameStatisticsStop;
            }
        }

        public GetFCHFrameStatisticsDetail GetFCHFrameStatisticsDetail
        {
            get
            {
                return m_GetFCHFrameStatisticsDetail;
            }
        }

        public GetCDMADANSMSDetails GetCDMADANSMSDetails
        {
            get
            {
                return m_GetCDMADANSMSDetails;
            }
        }

        public GetCDMADANSMSContent GetCDMADANSMSContent
        {
            get
            {
                return m_GetCDMADANSMSContent;
            }
        }

        /// <summary>
        /// Built with this step rather than DLSRef, so it reaches the instrument through the step.
        /// </summary>
        public ConfigureVSNCPResponseWithRepetition ConfigureVSNCPResponseWithRepetition
        {
            get
            {
                return m_ConfigureVSNCPResponseWithRepetition;
            }
        }

        public ConfigureAPNVSNCPResponseWithRepetition ConfigureAPNVSNCPResponseWithRepetition
        {
            get
            {
                return m_ConfigureAPNVSNCPResponseWithRepetition;
            }
        }

        /// <summary>
        /// Unlike its neighbours, this configure object is built from DLSRef. The name keeps its
        /// spelling because callers bind to it.
        /// </summary>
        public ConfigureUnsoliciatedRouterAdvertisement ConfigureUnsoliciatedRouterAdvertisement
        {
            get
            {
                return m_ConfigureUnsoliciatedRouterAdvertisement;
            }
        }

        public ConfigureSimulateEAPAKAGeneralFailure ConfigureSimulateEAPAKAGeneralFailure
        {
            get
            {
                return m_ConfigureSimulateEAPAKAGeneralFailure;
            }
        }

        /// <summary>
        /// Alias of IsCallSetupCompleted. Both getters return one shared object.
        /// </summary>
        public CallSetupCompleted CallSetupCompleted
        {
            get
            {
                return m_CallSetupCompleted;
            }
        }

        public CallSetupInProgress CallSetupInProgress
        {
            get
            {
                return m_CallSetupInProgress;
            }
        }

        public CallTerminated CallTerminated
        {
            get
            {
                return m_CallTerminated;
            }
        }

        /// <summary>
        /// Returns the IsCDMARegistrationCompleted instance, stored under its base-typed field.
        /// </summary>
        public Registration Registration
        {
            get
            {
                return m_Registration;
            }
        }

        /// <summary>
        /// Returns the IsDOSessionInitiated instance. The MSOriginatedCall getter below likewise
        /// returns the IsMSCallOriginationCompleted instance.
        /// </summary>
        public DOSessionInitiated DOSessionInitiated
        {
            get
            {
                return m_DOSessionInit;
            }
        }

        public MSOriginatedCall MSOriginatedCall
        {
            get
            {
                return m_MSOriginatedCall;
            }
        }

        public PDSNState PDSNState
        {
            get
            {
                return m_PDSNState;
            }
        }

        public UEState UEState
        {
            get
            {
                return m_UEState;
            }
        }

        public HSGWState HSGWState
        {
            get
            {
                return m_HSGWState;
            }
        }

        public VSNCPDetails VSNCPDetails
        {
            get
            {
                return m_VSNCPDetails;
            }
        }

        public AttachToPDNDetails AttachToPDNDetails
        {
            get
            {
                return m_AttachToPDNDetails;
            }
        }

        public ClearUERegistration ClearUERegistration
        {
            get
            {
                return m_ClearUERegistration;
            }
        }

        public CloseSession CloseSession
        {
            get
            {
                return m_CloseSession;
            }
        }

        public EndCall EndCall
        {
            get
            {
                return m_EndCall;
            }
        }

        public ForceRegistration ForceRegistration
        {
            get
            {
                return m_ForceRegistration;
            }
        }

        /// <summary>
        /// The public name is StartTranmission as spelled, and COM and .NET callers bind to that
        /// exact name.
        /// </summary>
        public StartTransmission StartTranmission
        {
            get
            {
                return m_StartTransmission;
            }
        }

        public StopTransmission StopTransmission
        {
            get
            {
                return m_StopTransmission;
            }
        }

        public TerminatePPP TerminatePPP
        {
            get
            {
                return m_TerminatePPP;
            }
        }

        public EnableRLPLogging EnableRLPLogging
        {
            get
            {
                return m_EnableRLPLogging;
            }
        }

        /// <summary>
        /// InitiateCall, InitiateMTCall and InitiateSend1xSMS are created directly in the
        /// constructor and have no alias.
        /// </summary>
        public InitiateCall InitiateCall
        {
            get
            {
                return m_InitiateCall;
            }
        }

        public InitiateMTCall InitiateMTCall
        {
            get
            {
                return m_InitiateMTCall;
            }
        }

        public InitiateSend1xSMS InitiateSend1xSMS
        {
            get
            {
                return m_InitiateSend1xSMS;
            }
        }

        /// <summary>
        /// Committed near the end of C2K.Commit, after the BSCs and ANs, together with the HSGW,
        /// PDSN and three AAA configure objects.
        /// </summary>
        public Configure3gppParameters Configure3gppParameters
        {
            get
            {
                return m_Cfg3gppParameters;
            }
        }

        /// <summary>
        /// Commit does not call Commit on this object, so its settings go out only through whatever
        /// the object itself does.
        /// </summary>
        public ConfigureHSGWFailureScenario ConfigureHSGWFailureScenario
        {
            get
            {
                return m_CfgHSGWFailureScenario;
            }
        }

        /// <summary>
        /// Built with this step and committed by C2K.Commit after Configure3gppParameters.
        /// </summary>
        public ConfigureHSGWParameters ConfigureHSGWParameters
        {
            get
            {
                return m_CfgHSGWParameters;
            }
        }

        public ConfigurePDSNParameters ConfigurePDSNParameters
        {
            get
            {
                return m_CfgPDSNParameters;
            }
        }

        public ConfigureAAA_MN_AAA_Authentication ConfigureAAA_MN_AAA_Authentication
        {
            get
            {
                return m_ConfigureAAA_MN_AAA_Authentication;
            }
        }

        public ConfigureAAA_MN_HA_Authentication ConfigureAAA_MN_HA_Authentication
        {
            get
            {
                return m_ConfigureAAA_MN_HA_Authentication;
            }
        }

        public ConfigureAAA_Um_PPP_Authentication ConfigureAAA_Um_PPP_Authentication
        {
            get
            {
                return m_ConfigureAAA_Um_PPP_Authentication;
            }
        }

        /// <summary>
        /// Fixed at 2 to match the array built in the constructor, not read from the instrument.
        /// </summary>
        public int BSCCount
        {
            get
            {
                return 2;
            }
        }



        /// <summary>
        /// Builds exactly two BSCs and two ANs, matching the MAX_*_SUPPORTED constants, and passes
        /// each its index. It also creates every check and action object up front, so none of the
        /// public getters return null after construction.
        /// </summary>
        public C2K(DLSMain instance)
        {
            this.DLSRef = instance;
            // The array length here sets how many children exist. Each child gets its index i, 0
            // or 1, together with this step as its parent.
            this.m_BSC = new BSC.BSC[2];
            for (int i = 0; i < 2; i++)
            {
                this.m_BSC[i] = new BSC.BSC(this, i);
            }
            this.m_eAN = new eAN.eAN[2];
            for (int i = 0; i < 2; i++)
            {
                this.m_eAN[i] = new eAN.eAN(this, i);
            }

            // Check and action objects bound to the main instance talk to the instrument through
            // DLSRef. The configure objects created with 'this' reach it through this step
            // instead. DLSRef must therefore be assigned before this point.
            this.isCallSetupCompleted = new IsCallSetupCompleted(this.DLSRef);
            this.isCallSetupInProgress = new IsCallSetupInProgress(this.DLSRef);
            this.isCallTerminated = new IsCallTerminated(this.DLSRef);
            this.isCDMARegistrationCompleted = new IsCDMARegistrationCompleted(this.DLSRef);
            this.isDOSessionInitiated = new IsDOSessionInitiated(this.DLSRef);
            this.isMSCallOriginationCompleted = new IsMSCallOriginationCompleted(this.DLSRef);
            this.isStateDormant = new IsStateDormant(this.DLSRef);
            this.getHSGWState = new GetHSGWState(this.DLSRef);
            this.getUEState = new GetUEState(this.DLSRef);
            this.getPDSNState = new GetPDSNState(this.DLSRef);
            this.getVSNCPDetails = new GetVSNCPDetails(this.DLSRef);
            this.getUESessionCapability = new GetUESessionCapability(this.DLSRef);
            this.getVSNCPConfigureRequest = new GetVSNCPConfigureRequest(this.DLSRef);
            this.getAttachToPDNDetails = new GetAttachToPDNDetails(this.DLSRef);
            this.initiateSessionClose = new InitiateSessionClose(this.DLSRef);
            this.initiateConnectionClose = new InitiateConnectionClose(this.DLSRef);
            this.initiateClearUERegistration = new InitiateClearUERegistration(this.DLSRef);
            this.initiateForceRegistration = new InitiateForceRegistration(this.DLSRef);
            this.initiateEndCall = new InitiateEndCall(this.DLSRef);
            this.initiateStartTransmission = new InitiateStartTransmission(this.DLSRef);
            this.initiateStopTransmission = new InitiateStopTransmission(this.DLSRef);
            this.initiateTerminatePPP = new InitiateTerminatePPP(this.DLSRef);
            this.initiateEnableRLPLogging = new InitiateEnableRLPLogging(this.DLSRef);
            this.m_InitiateFCHFrameStatisticsStart = new InitiateFCHFrameStatisticsStart(this.DLSRef);
            this.m_InitiateFCHFrameStatisticsStop = new InitiateFCHFrameStatisticsStop(this.DLSRef);
            this.m_GetFCHFrameStatisticsDetail = new GetFCHFrameStatisticsDetail(this.DLSRef);
            this.m_GetCDMADANSMSDetails = new GetCDMADANSMSDetails(this.DLSRef);
            this.m_GetCDMADANSMSContent = new GetCDMADANSMSContent(this.DLSRef);
            // These two are built with this step, not DLSRef, and are not part of the commit
            // sequence below.
            this.m_ConfigureVSNCPResponseWithRepetition = new ConfigureVSNCPResponseWithRepetition(this);
            this.m_ConfigureAPNVSNCPResponseWithRepetition = new ConfigureAPNVSNCPResponseWithRepetition(this);
            this.m_ConfigureUnsoliciatedRouterAdvertisement = new ConfigureUnsoliciatedRouterAdvertisement(this.DLSRef);
            this.m_ConfigureSimulateEAPAKAGeneralFailure = new ConfigureSimulateEAPAKAGeneralFailure(this);

            // No new objects are created from here to the FCH block. Each m_ field takes the same
            // reference as its lower-case twin, so the two getters stay in step.
            this.m_CallSetupCompleted = this.isCallSetupCompleted;
            this.m_CallSetupInProgress = this.isCallSetupInProgress;
            this.m_CallTerminated = this.isCallTerminated;
            this.m_Registration = this.isCDMARegistrationCompleted;
            this.m_DOSessionInit = this.isDOSessionInitiated;
            this.m_MSOriginatedCall = this.isMSCallOriginationCompleted;
            this.m_HSGWState = this.getHSGWState;
            this.m_UEState = this.getUEState;
            this.m_PDSNState = this.getPDSNState;
            this.m_VSNCPDetails = this.getVSNCPDetails;
            this.m_AttachToPDNDetails = this.getAttachToPDNDetails;
            this.m_CloseSession = this.initiateSessionClose;
            this.m_CloseConnection = this.initiateConnectionClose;
            this.m_ClearUERegistration = this.initiateClearUERegistration;
            this.m_ForceRegistration = this.initiateForceRegistration;
            this.m_EndCall = this.initiateEndCall;
            this.m_StartTransmission = this.initiateStartTransmission;
            this.m_StopTransmission = this.initiateStopTransmission;
            this.m_TerminatePPP = this.initiateTerminatePPP;
            this.m_EnableRLPLogging = this.initiateEnableRLPLogging;
            // These action objects are created here instead of being aliased, so each exists only
            // once, under its m_ field.
            this.m_InitiateCall = new InitiateCall(this.DLSRef);
            this.m_InitiateMTCall = new InitiateMTCall(this.DLSRef);
            this.m_InitiateSend1xSMS = new InitiateSend1xSMS(this.DLSRef);
            // Configure objects that receive this step. Commit later calls Commit on all of them
            // except the HSGW failure scenario.
            this.m_Cfg3gppParameters = new Configure3gppParameters(this);
            this.m_CfgHSGWParameters = new ConfigureHSGWParameters(this);
            this.m_CfgPDSNParameters = new ConfigurePDSNParameters(this);
            this.m_CfgHSGWFailureScenario = new ConfigureHSGWFailureScenario(this); 
            this.m_ConfigureAAA_MN_AAA_Authentication = new ConfigureAAA_MN_AAA_Authentication(this);
            this.m_ConfigureAAA_MN_HA_Authentication = new ConfigureAAA_MN_HA_Authentication(this);
            this.m_ConfigureAAA_Um_PPP_Authentication = new ConfigureAAA_Um_PPP_Authentication(this);

        }

        /// <summary>
        /// Overrides the base hook with an empty body, so this step resets no fields when the base
        /// class calls it.
        /// </summary>
        protected override void InitializeVars()
        {
        }

        /// <summary>
        /// Marks every BSC and AN as changed or unchanged together. Null arrays are skipped.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            if (this.m_BSC != null)
            {
                foreach (BSC.BSC item in this.m_BSC)
                {
                    // The constructor fills both slots, so item is not null unless a caller
                    // replaced an element through the BSC property.
                    item.SetDirtyBits(DirtyBitState);
                }
            }
            if (this.m_eAN != null)
            {
                foreach (eAN.eAN an in this.m_eAN)
                {
                    an.SetDirtyBits(DirtyBitState);
                }
            }
        }


        /// <summary>
        /// Pushes the settings of every base station controller and access node to the attached
        /// network emulator, then commits the 3GPP, HSGW, PDSN and AAA authentication settings. The
        /// result is the last error returned by a BSC or AN commit, or success when none of them
        /// fails.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            // failure holds the latest non-success result and becomes the return value. For
            // example, BSC0 returning error X, BSC1 succeeding and AN0 returning error Y gives Y.
            // rtn only carries each step's result.
            DLSResultEnum rtn = DLSResultEnum.DLS_ERROR;
            DLSResultEnum failure = DLSResultEnum.DLS_SUCCESS;

            // One counter is shared by all four loops, and each loop resets it to 0.
            int I;
            
                // The two platforms expose their instruments differently. The Q-series platform
                // hands back a raw handle that is cast to the AirAccess API, while the other
                // platform keeps a wrapper object in its instrument list.
                if (this.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES)
                {
                    // The handle is typed as object and cast to the AirAccess API inside each loop
                    // condition. A handle of another type throws InvalidCastException, and a null
                    // handle fails at the first Count access.
                    object iAA = this.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                    if (this.m_BSC != null)
                    {
                        // The loop bound is the number of BSCs the instrument reports, not the
                        // local array length. m_BSC always holds 2 entries, so an instrument
                        // reporting more than 2 throws IndexOutOfRangeException here. The same
                        // applies to the AN loop below.
                        for (I = 0; I < ((Miroria.AirAccessLib30.IAABSCCollection)((Miroria.AirAccessLib30.IAirAccessAPI)(Miroria.AirAccessLib30.AirAccessAPI)iAA).BSC).Count; I++)
                        {
                           // An error from one BSC does not stop the loop, so the remaining BSCs
                           // and all ANs are still committed.
                           rtn = this.m_BSC[I].Commit();
                           if (rtn != DLSResultEnum.DLS_SUCCESS) failure = rtn;
                        }
                   }




                    if (this.m_eAN != null)
                    {
                        // The AN count is read again on every pass, as is the BSC count above,
                        // because it sits in the loop condition.
                        for (I = 0; I < ((Miroria.AirAccessLib30.IANCollection)((Miroria.AirAccessLib30.IAirAccessAPI)(Miroria.AirAccessLib30.AirAccessAPI)iAA).AN).Count; I++)
                        {
                            rtn = this.m_eAN[I].Commit();
                            if (rtn != DLSResultEnum.DLS_SUCCESS) failure = rtn;
                        }
                    }
                }
            

            else
            {

                // A platform instrument entry that is not a CeAirAccess throws
                // InvalidCastException here, before the null checks below can help.
                CeAirAccess airAccessInst = (CeAirAccess)this.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];

                // When the emulator or its inner object is absent, nothing is committed for BSCs
                // and ANs, but the configuration commits below still run.
                if (airAccessInst != null &&
                    airAccessInst.m_eAAObj != null)
                {
                    if (this.m_BSC != null)
                    {
                        // As in the other branch, the emulator's own BSC count sets how many local
                        // entries are committed.
                        for (I = 0; I < airAccessInst.m_eAAObj.CDMA.BSC.Count; I++)
                        {
                            rtn = this.m_BSC[I].Commit();
                            if (rtn != DLSResultEnum.DLS_SUCCESS) failure = rtn;
                        }
                    }

                    if (this.m_eAN != null)
                    {
                        for (I = 0; I < airAccessInst.m_eAAObj.CDMA.eAN.Count; I++)
                        {
                            rtn = this.m_eAN[I].Commit();
                            if (rtn != DLSResultEnum.DLS_SUCCESS) failure = rtn;
                        }
                    }
                }
            }
            
            // These run on both platform paths and after the BSC and AN commits. Their own results
            // are not checked.
            this.m_Cfg3gppParameters.Commit();
            // Called in a fixed order: 3GPP, HSGW, PDSN, then the three AAA settings.
            this.m_CfgHSGWParameters.Commit();
            this.m_CfgPDSNParameters.Commit();
            this.m_ConfigureAAA_MN_AAA_Authentication.Commit();
            this.m_ConfigureAAA_MN_HA_Authentication.Commit();
            this.m_ConfigureAAA_Um_PPP_Authentication.Commit();
            // Every path reaches this point, so the initial DLS_ERROR in rtn is never what the
            // method returns.
            rtn = failure;
            return rtn;
        }

         //Function to map ASC characters into hex expressions.
        internal static string Data_Asc_Hex(string Data)
        {
            // Returns an empty string for empty input. A null Data throws at Data.Length.
            string res = "";
            char myChar;
            int ch_ascii;
            string aux;

            for (int j = 0; j < Data.Length; j++)
            {
                myChar = Data[j];
                ch_ascii = (int)myChar;
                // Each char is written as its code in lowercase hex, at least two digits long, so
                // "AB" becomes "4142" and "\n" becomes "0a". A char above 255, such as U+0100,
                // gives "100", so the output is not always twice the input length.
                aux = string.Format("{0:x2}", System.Convert.ToUInt32(ch_ascii.ToString()));
                // Builds a new string on each pass, so the cost grows with the square of the input
                // length.
                res = res + aux;
            }
            return res;
        }

        /// <summary>
        /// Returns the downlink frequency in MHz as base + step * (channel - first channel of the
        /// matching row). For example, USPCS channel 25 gives 1930 + 0.050 * 25 = 1931.25, and US
        /// cellular channel 1000 gives 869.04 + 0.030 * (1000 - 991) = 869.31. Throws when no row
        /// covers the band and channel pair.
        /// </summary>
        internal static double CalculateDLFrequencyFromCDMAChannel(CDMABandClassEnum FrequencyBand, int CDMAChannel)
        {
            int Row = -1;
            double StepSize = 0;
            double DLFrequency = 0;
            double BaseFrequency = 0;
            double StartingCDMAChannel = 0;
            double EndingCDMAChannel = 0;
            bool Done = false;

            for (int I = CDMADLFrequencyTable.GetLength(0), ii = 0; ii < I; ii++)
            {
                // Rows are matched by the enum member's name, not its number, so the first column
                // must spell the enum member exactly. Bands with no row here, such as the Korean
                // P0/P1 variants and NMT 450, always throw.
                if (CDMADLFrequencyTable[ii, 0] == (FrequencyBand).ToString())
                {
                    StartingCDMAChannel = System.Convert.ToDouble(CDMADLFrequencyTable[ii, 1]);
                    EndingCDMAChannel = System.Convert.ToDouble(CDMADLFrequencyTable[ii, 2]);
                    // The bounds are inclusive on both ends. The last matching row's start channel
                    // stays in StartingCDMAChannel even when the channel is out of range, so the
                    // formula below must only be reached through Done.
                    if (CDMAChannel >= StartingCDMAChannel && CDMAChannel <= EndingCDMAChannel)
                    {
                        Row = ii;
                        Done = true;
                        // Base and step come from the matching row only. For example, JTAC channel
                        // 900 matches the 801 to 1039 row and gives 843.0125 + 0.0125 * 99 =
                        // 844.25 MHz.
                        BaseFrequency = System.Convert.ToDouble(CDMADLFrequencyTable[Row, 3]);
                        StepSize = System.Convert.ToDouble(CDMADLFrequencyTable[Row, 4]);
                        break;
                    }
                }
            }

            // Without this check the result would be 0 + 0 * (channel - start), a silent 0 MHz,
            // instead of an error.
            if (Done == false)
            {
                throw new System.Exception("illegal Band Class / CDMA Channel Number combination");
            }

            // Secondary 800 MHz channel 720 falls in the second row for that band and gives 935 +
            // 0.025 * 0 = 935 MHz. Channel 719 gives 851 + 0.025 * 719 = 868.975 MHz.
            DLFrequency = BaseFrequency + (StepSize * (CDMAChannel - StartingCDMAChannel));
            return DLFrequency;
        }


        /// <summary>
        /// Indexed view over the C2K's BSC array for COM clients. Each access to the BSCs property
        /// creates a new wrapper, which shares the same array rather than copying it. Indexing
        /// outside 0 to 1 throws.
        /// </summary>
        [ClassInterface(ClassInterfaceType.AutoDual)]
        public class CBSCs : IDictionary<int, BSC.BSC>
        {
            /// <summary>
            /// The view stores only the parent step, so it always reflects the parent's current
            /// array, even after elements are replaced.
            /// </summary>
            private C2K m_C2K;

            public CBSCs(C2K c2k)
            {
                this.m_C2K = c2k;
            }

            [DispId(0)]
            public BSC.BSC this[int index]
            {
                get
                {
                    // Reads the parent's array on each access, so an element replaced through the
                    // BSC property is seen at once.
                    return this.m_C2K.m_BSC[index];
                }
            }

            public int Count
            {
                get
                {
                    // Reported from the fixed BSCCount rather than the array length, so it stays 2
                    // even if the array were sized differently.
                    return this.m_C2K.BSCCount;
                }
                // Count is reported from C2K only, and any value assigned to it is discarded.
                set
                {
                }
            }

            public IEnumerator GetEnumerator()
            {
                // The enumerator is built over the parent's array, not over this wrapper.
                return new Enumerator<BSC.BSC>(this.m_C2K.m_BSC);
            }
        }

        /// <summary>
        /// Same view as CBSCs but for access nodes. Count here is taken from the array length
        /// rather than from a fixed property.
        /// </summary>
        [ClassInterface(ClassInterfaceType.AutoDual)]
        public class CeANs : IDictionary<int, eAN.eAN>
        {
            private C2K m_C2K;

            public CeANs(C2K c2k)
            {
                this.m_C2K = c2k;
            }

            [DispId(0)]
            public eAN.eAN this[int index]
            {
                get
                {
                    // No bounds check is made beyond the array's own, so indexes other than 0 and
                    // 1 throw IndexOutOfRangeException.
                    return this.m_C2K.m_eAN[index];
                }
            }

            public int Count
            {
                get
                {
                    // Follows the array length, currently 2, and the setter below discards any
                    // value assigned.
                    return this.m_C2K.m_eAN.Length;
                }
                set
                {
                }
            }

            public IEnumerator GetEnumerator()
            {
                // Enumerates the parent's live AN array, in index order.
                return new Enumerator<eAN.eAN>(this.m_C2K.m_eAN);
            }
        }

        /// <summary>
        /// The enum values are not contiguous: the Korean P0 and P1 variants use 16 and 17. The
        /// frequency table is keyed by name, so renaming a member breaks the lookup for that band.
        /// </summary>
        public enum CDMABandClassEnum
        {
            AABandClass0_USCellular = 0,
            AABandClass1_USPCS = 1,
            AABandClass10_Secondary_800MHz = 10,
            AABandClass14_USPCS_1900 = 14,
            AABandClass15_AWS = 15,
            AABandClass4_Korean_P0 = 16,
            AABandClass4_Korean_P1 = 17,
            AABandClass3_JTAC = 3,
            AABandClass4_Korean = 4,
            AABandClass5_NMT_450 = 5,
            AABandClass6_IMT_2000 = 6
        }

        /// <summary>
        /// The numeric values are explicit, so they do not change if the members are reordered.
        /// </summary>
        public enum CDMATypeEnum
        {
            onexRTT = 0,
            HRPD = 1,
            eHRPD = 2
        }

        public enum CallStateEnum
        {
            /// <summary>
            /// Each member has an explicit value from 0 to 7, so stored or compared numbers stay
            /// valid if the order of members changes.
            /// </summary>
            AACallState_Disabled = 0,
            AACallState_PagingChannelProcess = 1,
            AACallState_AccessChannelProcess = 2,
            AACallState_TrafficChannelInit = 3,
            AACallState_WaitForOrder = 4,
            AACallState_WaitForAnswer = 5,
            AACallState_Conversation = 6,
            AACallState_Release = 7
        }
    }
}
