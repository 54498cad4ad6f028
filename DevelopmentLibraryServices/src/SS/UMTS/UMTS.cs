using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS
{
    /// <summary>
    /// The UMTS node of the SS tree (DLSMain.SS.UMTS): the WCDMA, GSM and NAS subtrees and the
    /// steps that span both radio access networks (call state, active set, barred cells).
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class UMTS : BaseConfigurationStep
    {
        /// <summary>The radio access networks the SR3420 (or the E2010's UTRAN/GERAN) runs.</summary>
        public enum UMTS_RAN_STATE_ENUM
        {
            AAHS_UTRAN_ENABLED,
            AAHS_GERAN_ENABLED,
            AAHS_UTRAN_GERAN_ENABLED,
            /// <summary>
            /// Alias with the same value as AAHS_UTRAN_ENABLED, so the two compare equal and either
            /// name may print.
            /// </summary>
            AAHS_WCDMA_ENABLED = AAHS_UTRAN_ENABLED,
        }

        public enum UMTS_TECHNOLOGIES_ENUM
        {
            UMTS_TECHNOLOGY_NONE,
            UMTS_TECHNOLOGY_WCDMA,
            UMTS_TECHNOLOGY_GSM,
            /// <summary>
            /// Same value as UMTS_TECHNOLOGY_NONE, so the two compare equal.
            /// </summary>
            None = UMTS_TECHNOLOGY_NONE,
        }

        /// <summary>One bit per cell, as the emulator's AAHS_CELL_ID_BITMAP_ENUM.</summary>
        [Flags]
        public enum UMTS_CELL_ID_BITMAP_ENUM
        {
            /// <summary>
            /// Zero flag: HasFlag(NO_CELL) is true for every value, so test for no cell with
            /// equality.
            /// </summary>
            NO_CELL = 0x000,
            CELL1 = 0x001,
            CELL2 = 0x002,
            CELL3 = 0x004,
            CELL4 = 0x008,
            CELL5 = 0x010,
            CELL6 = 0x020,
            CELL7 = 0x040,
            CELL8 = 0x080,
            CELL9 = 0x100,
            /// <summary>
            /// The bits of CELL1 through CELL9 ORed together: 0x001 | 0x002 | ... | 0x100 = 0x1FF.
            /// </summary>
            ALL_CELLS = 0x1FF,
        }

        public enum UMTS_NAS_DOMAIN_ENUM
        {
            AAHS_NAS_DOMAIN_CS,
            AAHS_NAS_DOMAIN_PS,
        }

        public enum UMTS_CALL_MARK_ENUM
        {
            AAHS_CALL_DEFAULT,
        }

        [NonSerialized]
        internal DLSMain DLSRef;

        private WCDMA.WCDMA m_WCDMA;
        private GSM.GSM m_GSM;
        private NAS.NAS m_NAS;
        private StartTransmission m_StartTransmission;
        private StopTransmission m_StopTransmission;
        private ConfigureUEDefaultCapability m_ConfigureUEDefaultCapability;
        private ConfigureGGSN m_ConfigureGGSN;
        private GetCallState m_GetCallState;
        private GetActiveSet m_GetActiveSet;
        private InitiateClearUERegistration m_InitiateClearUERegistration;
        internal BarredCellManager BarredCellManager;

        private Registration m_Registration;

        public UMTS(DLSMain instance)
        {
            // Set first, because the NAS node's InitializeVars reads UMTSRef.DLSRef and the action
            // steps take DLSRef directly.
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_WCDMA = new WCDMA.WCDMA(this);
            m_GSM = new GSM.GSM(this);
            m_NAS = new NAS.NAS(this);
            m_StartTransmission = new StartTransmission(DLSRef);
            m_StopTransmission = new StopTransmission(DLSRef);
            m_ConfigureUEDefaultCapability = new ConfigureUEDefaultCapability(DLSRef);
            m_ConfigureGGSN = new ConfigureGGSN(DLSRef);
            m_GetCallState = new GetCallState(this);
            m_GetActiveSet = new GetActiveSet(this);
            m_InitiateClearUERegistration = new InitiateClearUERegistration(DLSRef);
            BarredCellManager = new BarredCellManager(this);

            m_Registration = new Registration(this);
        }

        [Element(1)]
        public WCDMA.WCDMA WCDMA { get { return m_WCDMA; } }

        [Element(2)]
        public GSM.GSM GSM { get { return m_GSM; } }

        [Element(3)]
        public NAS.NAS NAS { get { return m_NAS; } }

        public StartTransmission StartTransmission { get { return m_StartTransmission; } }

        public StopTransmission StopTransmission { get { return m_StopTransmission; } }


        public ConfigureUEDefaultCapability ConfigureUEDefaultCapability { get { return m_ConfigureUEDefaultCapability; } }

        public ConfigureGGSN ConfigureGGSN { get { return m_ConfigureGGSN; } }

        public GetCallState GetCallState { get { return m_GetCallState; } }
        public CallState CallState { get { return m_GetCallState; } }

        public GetActiveSet GetActiveSet { get { return m_GetActiveSet; } }
        public ActiveSet ActiveSet { get { return m_GetActiveSet; } }

        public InitiateClearUERegistration InitiateClearUERegistration { get { return m_InitiateClearUERegistration; } }
        public ClearUEInformation ClearUEInformation { get { return m_InitiateClearUERegistration; } }

        public Registration Registration { get { return m_Registration; } }

        /// <summary>
        /// The radio access networks in use, as the emulator reports them (UTRAN in validation
        /// mode and before any emulator is connected).
        /// </summary>
        internal UMTS_RAN_STATE_ENUM GetUMTSRANState()
        {
            // Validation mode answers without looking up an instrument.
            if (DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                return UMTS_RAN_STATE_ENUM.AAHS_UTRAN_ENABLED;
            AAHSWrapper wrapper = (AAHSWrapper)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
            // A missing emulator handle also falls back to UTRAN. A handle of another type fails
            // the cast above with InvalidCastException.
            return wrapper == null ? UMTS_RAN_STATE_ENUM.AAHS_UTRAN_ENABLED : wrapper.GetAAHSRANStateFromeAA();
        }
    }
}
