using AirAccessHSLib;
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// The RMC test-mode bearer rates (RRC.TestModeRMCConfiguration), sent as RAB entry 1 on the RNC
    /// as TestModeFRCConfiguration does for FRC. Written from its callers (RRC commits it when the RB
    /// test mode is RMC; DLSUtilities hands it out); the rate codes are PSRABParameters' codes.
    /// </summary>
    [System.Serializable]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
    public class TestModeRMCConfiguration : BaseConfigurationStep
    {
        #region API Specific Definitions
        /// <summary>
        /// These codes are the same as PSRABParameters' rate codes. 128K follows 0x11 implicitly,
        /// so it is 0x12. No rate has the code 0x13.
        /// </summary>
        public enum UL_DATA_RATE_ENUM
        {
            UL_DATA_RATE_64K = 0x11,
            UL_DATA_RATE_128K,
            UL_DATA_RATE_384K = 0x14
        }
        public enum DL_DATA_RATE_ENUM
        {
            DL_DATA_RATE_64K = 0x11,
            DL_DATA_RATE_128K,
            DL_DATA_RATE_384K = 0x14
        }
        private UL_DATA_RATE_ENUM m_ULDataRate;
        private DL_DATA_RATE_ENUM m_DLDataRate;
        private bool m_TestModeRMCConfiguration_IsDirty;
        private const string NotRMC = "Trying to set RMC Test Mode parameters when the RB Test Mode is not set to RMC. Please use the RadioBearerTestMode API to set the appropriate mode first.";
        #endregion

        #region API Set Get Implementation
        public UL_DATA_RATE_ENUM ULDataRate
        {
            get { return m_ULDataRate; }
            set
            {
                // A rate can only be set once the RB test mode is RMC. On refusal the stored rate
                // and the dirty flag stay as they were.
                if (CellRef.WCDMARef.RadioBearerTestMode.RBMode != RadioBearerTestMode.RBModeEnum.TEST_MODE_RMC)
                    throw new DLSError(NotRMC);
                m_ULDataRate = value;
                m_TestModeRMCConfiguration_IsDirty = true;
            }
        }
        public DL_DATA_RATE_ENUM DLDataRate
        {
            get { return m_DLDataRate; }
            set
            {
                if (CellRef.WCDMARef.RadioBearerTestMode.RBMode != RadioBearerTestMode.RBModeEnum.TEST_MODE_RMC)
                    throw new DLSError(NotRMC);
                m_DLDataRate = value;
                m_TestModeRMCConfiguration_IsDirty = true;
            }
        }
        /// <summary>
        /// This leaves the dirty flag alone. The constructor is what marks a new instance dirty.
        /// </summary>
        protected override void InitializeVars()
        {
            m_ULDataRate = UL_DATA_RATE_ENUM.UL_DATA_RATE_64K;
            m_DLDataRate = DL_DATA_RATE_ENUM.DL_DATA_RATE_64K;
        }
        /// <summary>
        /// Callers can pass true to force the next Commit to resend unchanged rates, or false to
        /// suppress it.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_TestModeRMCConfiguration_IsDirty = DirtyBitState;
        }
        #endregion

        #region Implementation Specific Code
        [field: System.NonSerialized]
        internal Cell CellRef = null;
        public TestModeRMCConfiguration(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
            // The instance starts dirty so that the first Commit sends the default 64K/64K rates
            // even if no setter ran.
            SetDirtyBits(true);
        }
        #endregion

        #region API Implementation
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                AAHSWrapper wrap = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSRNCAPI AAHSRNC = (AirAccessHSRNCAPI)wrap.RNC;
                // The instrument handle is fetched even when nothing is dirty. A clean Commit
                // succeeds without calling the RNC.
                if (m_TestModeRMCConfiguration_IsDirty)
                {
                    // The flag is cleared before the mode check and the RNC call. If either one
                    // throws, the next Commit sends nothing until a setter or SetDirtyBits(true)
                    // marks the rates again.
                    m_TestModeRMCConfiguration_IsDirty = false;
                    if (CellRef.WCDMARef.RadioBearerTestMode.RBMode != RadioBearerTestMode.RBModeEnum.TEST_MODE_RMC)
                        throw new DLSError(NotRMC);
                    DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].SetRABEntryParams", AAHS_RAB_TYPE_ENUM.AAHS_RAB_TYPE_MULTIPLE, AAHS_TRAFFIC_CLASS_ENUM.AAHS_TRAFFIC_CLASS_BACKGROUND, AAHS_SSD_TYPE_ENUM.AAHS_SSD_LOOPED_BACK,
                       m_ULDataRate, m_DLDataRate);
                    // Only the two rates vary. The entry, the multiple RAB type, the background
                    // traffic class and the looped-back SSD are always the same.
                    AAHSRNC.SetRABEntryParams(AAHS_RAB_ENTRY_ENUM.AAHS_RAB_ENTRY_1, AAHS_RAB_TYPE_ENUM.AAHS_RAB_TYPE_MULTIPLE, AAHS_TRAFFIC_CLASS_ENUM.AAHS_TRAFFIC_CLASS_BACKGROUND,
                       AAHS_SSD_TYPE_ENUM.AAHS_SSD_LOOPED_BACK, m_ULDataRate, m_DLDataRate);
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception ex)
            {
                // NotRMC from the check above also leaves as DLSError, with the type's path in
                // front of it.
                throw new DLSError("Error occurred during " + DLSNames.GetFullPathOfType("UMTS.WCDMA.Cell.TestModeRMCConfiguration") + ex.Message);
            }
            return result;
        }
        /// <summary>
        /// UL is stored before DL. If the DL setter throws, the UL rate is already stored and
        /// marked dirty, and Commit is not reached.
        /// </summary>
        public DLSResultEnum Commit(UL_DATA_RATE_ENUM ULDataRate, DL_DATA_RATE_ENUM DLDataRate)
        {
            this.ULDataRate = ULDataRate;
            this.DLDataRate = DLDataRate;
            return Commit();
        }
        #endregion
    }

    [System.Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class ConfigureTestModeRMCConfiguration : TestModeRMCConfiguration
    {
        public ConfigureTestModeRMCConfiguration(Cell instance)
            : base(instance)
        {
            this.CellRef = instance;
        }
    }
}
