using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;
using Miroria.AirAccessLib30;

namespace DevelopmentLibraryServices.SS.C2K.eAN
{
    /// <summary>
    /// The eAN's session node (eAN[i].Session); session management is the session close step.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Serializable()]
    public class Session : BaseConfigurationStep
    {
        [NonSerialized()]
        private eAN eANRef;
        private InitiateSessionClose m_SessionManagement;
        public InitiateSessionClose SessionManagement { get { return m_SessionManagement; } }

        public Session(eAN instance)
        {
            eANRef = instance;
            // Built from the DLSMain only, not this eAN, so the session close step carries no eAN
            // index of its own.
            m_SessionManagement = new InitiateSessionClose(instance.C2KRef.DLSRef);
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }
    }

    /// <summary>
    /// The eAN's layer 3 node (eAN[i].LAYER3): call processing, dormancy timer, eHRPD emulation.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Serializable()]
    public class LAYER3 : BaseConfigurationStep
    {
        [NonSerialized()]
        private eAN eANRef;
        private CustomizeCallProcessing m_CustomizeCallProcessing;
        private DormancyTimer m_DormancyTimer;
        private eHRPDEmulation m_eHRPDEmulation;
        public CustomizeCallProcessing CustomizeCallProcessing { get { return m_CustomizeCallProcessing; } }
        public DormancyTimer DormancyTimer { get { return m_DormancyTimer; } }
        public eHRPDEmulation eHRPDEmulation { get { return m_eHRPDEmulation; } }

        public LAYER3(eAN instance)
        {
            eANRef = instance;
            // The field is declared as CustomizeCallProcessing but holds the derived
            // ConfigureCallProcessing step.
            m_CustomizeCallProcessing = new ConfigureCallProcessing(instance);
            m_DormancyTimer = new DormancyTimer(instance);
            m_eHRPDEmulation = new eHRPDEmulation(instance);
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }
    }

    /// <summary>
    /// The eAN's MAC node (eAN[i].MAC): the EV-DO MAC personality.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Serializable()]
    public class MAC : BaseConfigurationStep
    {
        [NonSerialized()]
        private eAN eANRef;
        private EVDOMACPersonality m_EVDOMACPersonality;
        public EVDOMACPersonality EVDOMACPersonality { get { return m_EVDOMACPersonality; } }

        public MAC(eAN instance)
        {
            eANRef = instance;
            m_EVDOMACPersonality = new EVDOMACPersonality(instance);
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }
    }

    /// <summary>
    /// EV-DO dormancy timer of the access network (enable, value in ms).
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Serializable()]
    public class DormancyTimer : BaseConfigurationStep
    {
        [NonSerialized()]
        private eAN eANRef;
        private bool m_Enabled;
        private int m_Value;
        private bool m_IsDirty;
        public bool Enabled { get { return m_Enabled; } set { m_Enabled = value; m_IsDirty = true; } }
        public int Value { get { return m_Value; } set { m_Value = value; m_IsDirty = true; } }

        public DormancyTimer(eAN instance)
        {
            eANRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_Enabled = false;
            // 10000 ms is 10 s; not dirty, so nothing is sent until Enabled or Value is set.
            m_Value = 10000;
            m_IsDirty = false;
        }

        public override DLSResultEnum Commit()
        {
            // Validation mode leaves the flag set, so the change is sent on the first Commit
            // outside it.
            if (m_IsDirty && eANRef.C2KRef.DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                DLSMain.InstrumentAPITrace("CDMA.eAN[" + (eANRef.eANIndex + 1) + "].ConfigureDormancyTimer", m_Enabled, m_Value);
                // One flag covers both fields: changing either resends both in one call.
                eANRef.GetAN().ConfigureDormancyTimer(m_Enabled, m_Value);
                m_IsDirty = false;
            }
            return DLSResultEnum.DLS_SUCCESS;
        }
    }

    /// <summary>
    /// Whether the access network emulates eHRPD.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Serializable()]
    public class eHRPDEmulation : BaseConfigurationStep
    {
        [NonSerialized()]
        private eAN eANRef;
        private bool m_Enabled;
        private bool m_IsDirty;
        public bool Enabled { get { return m_Enabled; } set { m_Enabled = value; m_IsDirty = true; } }

        public eHRPDEmulation(eAN instance)
        {
            eANRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_Enabled = false;
            m_IsDirty = false;
        }

        public override DLSResultEnum Commit()
        {
            if (m_IsDirty && eANRef.C2KRef.DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                DLSMain.InstrumentAPITrace("Set::CDMA.eAN[" + (eANRef.eANIndex + 1) + "].eHRPDCapable", m_Enabled);
                eANRef.GetAN().eHRPDCapable = m_Enabled;
                m_IsDirty = false;
            }
            return DLSResultEnum.DLS_SUCCESS;
        }
    }

    /// <summary>
    /// EV-DO MAC layer protocols of the personality (control, access, forward and reverse
    /// traffic channel MAC subtypes).
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual), Serializable()]
    public class EVDOMACPersonality : BaseConfigurationStep
    {
        [NonSerialized()]
        private eAN eANRef;
        /// <summary>
        /// All four subtypes go out together in one call.
        /// </summary>
        private AAProtocolSubtypeEnum m_CCMAC, m_ACMAC, m_FTCMAC, m_RTCMAC;
        private bool m_IsDirty;
        public AAProtocolSubtypeEnum CCMAC { get { return m_CCMAC; } set { m_CCMAC = value; m_IsDirty = true; } }
        public AAProtocolSubtypeEnum ACMAC { get { return m_ACMAC; } set { m_ACMAC = value; m_IsDirty = true; } }
        public AAProtocolSubtypeEnum FTCMAC { get { return m_FTCMAC; } set { m_FTCMAC = value; m_IsDirty = true; } }
        public AAProtocolSubtypeEnum RTCMAC { get { return m_RTCMAC; } set { m_RTCMAC = value; m_IsDirty = true; } }

        public EVDOMACPersonality(eAN instance)
        {
            eANRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_CCMAC = AAProtocolSubtypeEnum.AAProtocolSubtype_EVDO_CCMAC_RevA;
            m_ACMAC = AAProtocolSubtypeEnum.AAProtocolSubtype_EVDO_ACMAC_RevA;
            m_FTCMAC = AAProtocolSubtypeEnum.AAProtocolSubtype_EVDO_FTCMAC_RevA;
            m_RTCMAC = AAProtocolSubtypeEnum.AAProtocolSubtype_EVDO_RTCMAC_RevA;
            // The RevA defaults are not dirty, so they are not written; Commit sends nothing until
            // a subtype is set, and then sends all four.
            m_IsDirty = false;
        }

        public override DLSResultEnum Commit()
        {
            if (m_IsDirty && eANRef.C2KRef.DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                DLSMain.InstrumentAPITrace("eAA.EVDOPersonality[1].ConfigureMACLayerProtocol", m_CCMAC, m_ACMAC, m_FTCMAC, m_RTCMAC);
                // GetPersonality selects INSTANCE_1, matching the [1] in the trace text.
                eANRef.GetPersonality().ConfigureMACLayerProtocol(m_CCMAC, m_ACMAC, m_FTCMAC, m_RTCMAC);
                m_IsDirty = false;
            }
            return DLSResultEnum.DLS_SUCCESS;
        }
    }

    /// <summary>
    /// EV-DO stream protocol of the personality: the application bound to streams 0, 2 and 3.
    /// </summary>
    [Serializable()]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class EVDOStreamPersonality : BaseConfigurationStep
    {
        [NonSerialized()]
        private eAN eANRef;
        /// <summary>
        /// Kept as strings because they pass straight into the string array the instrument call
        /// takes.
        /// </summary>
        private string m_Stream0Application, m_Stream2Application, m_Stream3Application;
        private bool m_IsDirty;
        public string Stream0Application { get { return m_Stream0Application; } set { m_Stream0Application = value; m_IsDirty = true; } }
        public string Stream2Application { get { return m_Stream2Application; } set { m_Stream2Application = value; m_IsDirty = true; } }
        public string Stream3Application { get { return m_Stream3Application; } set { m_Stream3Application = value; m_IsDirty = true; } }

        public EVDOStreamPersonality(eAN instance)
        {
            eANRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_Stream0Application = "0";
            m_Stream2Application = "0";
            m_Stream3Application = "0";
            m_IsDirty = false;
        }

        public override DLSResultEnum Commit()
        {
            if (m_IsDirty && eANRef.C2KRef.DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                // names[i] pairs with values[i], so both arrays must keep the same order; stream 1
                // is not configured by this step.
                AA_StreamAttributeEnum[] names = { AA_StreamAttributeEnum.AAAttribute_Stream_0_Application, AA_StreamAttributeEnum.AAAttribute_Stream_2_Application, AA_StreamAttributeEnum.AAAttribute_Stream_3_Application };
                string[] values = { m_Stream0Application, m_Stream2Application, m_Stream3Application };
                DLSMain.InstrumentAPITrace("eAA.EVDOPersonality[1].ConfigureStreamProtocol", names, values);
                // Passed by ref, so the call may replace the local arrays; they are rebuilt from
                // the fields on every Commit, so the fields are unaffected.
                eANRef.GetPersonality().ConfigureStreamProtocol(AAProtocolSubtypeEnum.AAProtocolSubtype_Stream_EMPAStream, ref names, ref values);
                m_IsDirty = false;
            }
            return DLSResultEnum.DLS_SUCCESS;
        }
    }

    /// <summary>
    /// The public, COM-visible name of EVDOStreamPersonality, which is itself hidden from the
    /// designer and IntelliSense.
    /// </summary>
    [Serializable()]
    [ComVisible(true)]
    [Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureEVDOStreamPersonality : EVDOStreamPersonality
    {
        public ConfigureEVDOStreamPersonality(eAN instance) : base(instance) { }
    }

    public partial class eAN
    {
        /// <summary>
        /// This AN on the emulator of the platform: the E2010's CDMA node on the B series, the SR3452 otherwise.
        /// </summary>
        internal IAN GetAN()
        {
            DLSMain DLSRef = C2KRef.DLSRef;
            // Only PLATFORM_8100_BSERIES uses the E2010's CDMA.eAN collection, and every other
            // platform type uses the SR3452 AN collection; both are one-based, so eAN index 0 is
            // entry 1.
            if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                return (IAN)((CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj.CDMA.eAN[m_eANIndex + 1];
            return (IAN)((IAirAccessAPI)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR)).AN[m_eANIndex + 1];
        }

        /// <summary>
        /// The EV-DO personality the personality steps configure (INSTANCE_1), on either platform.
        /// </summary>
        internal AAPersonality GetPersonality()
        {
            DLSMain DLSRef = C2KRef.DLSRef;
            // Only PLATFORM_8100_QSERIES reads the SR3452 personality; any other platform type
            // reads the E2010 one.
            if (DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES == DLSRef.m_PlatformType)
                return ((IAirAccessAPI)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR)).Personality["INSTANCE_1"];
            // Both personality steps here configure the personality under the INSTANCE_1 key.
            return ((CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj.CDMA.EVDOPersonality["INSTANCE_1"];
        }
    }
}
