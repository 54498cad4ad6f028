/*
 * Stores the uplink and downlink data rates for FRC test mode on a WCDMA cell and sends them to
 * the network emulator's RNC as the parameters of RAB entry 1. The cell's RadioBearerTestMode must
 * already be TEST_MODE_FRC: both rate setters and Commit check this and throw DLSError otherwise.
 * Setting a rate marks the step dirty, and Commit sends both rates only while it is dirty.
 * Construction loads the defaults and marks the step dirty, so the first Commit in FRC mode sends
 * 0K uplink and HSDPA downlink.
 */
using AirAccessHSLib;
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    [System.Serializable]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
    public class TestModeFRCConfiguration : BaseConfigurationStep
    {
        #region API Specific Definitions
        /// <summary>
        /// Commit passes the numbers behind these members to SetRABEntryParams, so changing one
        /// changes what the RNC receives.
        /// </summary>
        public enum UL_DATA_RATE_ENUM
        {
            UL_DATA_RATE_0K = 34,
            UL_DATA_RATE_HSUPA = 22
        }
        public enum DL_DATA_RATE_ENUM
        {
            DL_DATA_RATE_HSDPA = 21
        }
        private UL_DATA_RATE_ENUM m_ULDataRate;
        private DL_DATA_RATE_ENUM m_DLDataRate;
        private bool m_TestModeFRCConfiguration_IsDirty;
        #endregion

        #region API Set Get Implementation
        public UL_DATA_RATE_ENUM ULDataRate
        {
            get
            {
                return m_ULDataRate;
            }
            set
            {
                // The mode is checked at set time. When the check fails, the stored rate and the
                // dirty flag stay as they were.
                if (CellRef.WCDMARef.RadioBearerTestMode.RBMode == RadioBearerTestMode.RBModeEnum.TEST_MODE_FRC)
                {
                    m_ULDataRate = value;
                    m_TestModeFRCConfiguration_IsDirty = true;
                }
                else
                    throw new DLSError("Trying to set FRC Test Mode parameters when the RB Test Mode is not set to FRC. Please use the RadioBearerTestMode API to set the appropriate mode first.");
            }
        }
        public DL_DATA_RATE_ENUM DLDataRate
        {
            get
            {
                return m_DLDataRate;
            }
            set
            {
                if (CellRef.WCDMARef.RadioBearerTestMode.RBMode == RadioBearerTestMode.RBModeEnum.TEST_MODE_FRC)
                {
                    m_DLDataRate = value;
                    m_TestModeFRCConfiguration_IsDirty = true;
                }
                else
                    throw new DLSError("Trying to set FRC Test Mode parameters when the RB Test Mode is not set to FRC. Please use the RadioBearerTestMode API to set the appropriate mode first.");
            }
        }
        /// <summary>
        /// Leaves the dirty flag alone; the constructor sets it after calling this.
        /// </summary>
        protected override void InitializeVars()
        {
            m_ULDataRate = UL_DATA_RATE_ENUM.UL_DATA_RATE_0K;
            m_DLDataRate = DL_DATA_RATE_ENUM.DL_DATA_RATE_HSDPA;
        }
        /// <summary>
        /// Commit sends only when this flag is set, and it is cleared only after the send, so a
        /// failed send is retried on the next Commit.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_TestModeFRCConfiguration_IsDirty = DirtyBitState;
        }
        #endregion

        #region Implementation Specific Code
        /// <summary>
        /// This field is not serialized, so a deserialized instance has a null cell reference until
        /// one is assigned. The setters and Commit all read through it.
        /// </summary>
        [field: System.NonSerialized]
        internal Cell CellRef = null;
        public TestModeFRCConfiguration(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
            SetDirtyBits(true);
        }
        #endregion

        #region API Implementation
        public override DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                // The handle is fetched before the dirty check, so a failing lookup or cast makes
                // Commit throw even when nothing would be sent.
                AAHSWrapper wrap = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSRNCAPI AAHSRNC = (AirAccessHSRNCAPI)wrap.RNC;
                if (m_TestModeFRCConfiguration_IsDirty)
                {
                    // Cleared only after the send, so if the mode check or the send fails, the
                    // next Commit tries again.
                    if (CellRef.WCDMARef.RadioBearerTestMode.RBMode == RadioBearerTestMode.RBModeEnum.TEST_MODE_FRC)
                    {
                        DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].SetRABEntryParams", AAHS_RAB_TYPE_ENUM.AAHS_RAB_TYPE_MULTIPLE, AAHS_TRAFFIC_CLASS_ENUM.AAHS_TRAFFIC_CLASS_BACKGROUND, AAHS_SSD_TYPE_ENUM.AAHS_SSD_LOOPED_BACK,
                           m_ULDataRate, m_DLDataRate);
                        // Only the two rates vary; the entry, RAB type, traffic class and SSD type
                        // are fixed.
                        AAHSRNC.SetRABEntryParams(AAHS_RAB_ENTRY_ENUM.AAHS_RAB_ENTRY_1, AAHS_RAB_TYPE_ENUM.AAHS_RAB_TYPE_MULTIPLE, AAHS_TRAFFIC_CLASS_ENUM.AAHS_TRAFFIC_CLASS_BACKGROUND,
                           AAHS_SSD_TYPE_ENUM.AAHS_SSD_LOOPED_BACK, m_ULDataRate, m_DLDataRate);
                        m_TestModeFRCConfiguration_IsDirty = false;
                    }
                    else
                    {
                        throw new DLSError("Attempt to set FRC Configuration when the RB Test Mode is not set to FRC. " +
                            "Please use the RadioBearerTestMode API to set the appropriate mode first.");
                    }
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception ex)
            {
                // Every failure, the mode error included, is rethrown as a new DLSError whose text
                // is the type path followed directly by the original message. The inner exception
                // is not attached, and Commit never returns DLS_ERROR.
                throw new DLSError("Error occurred during " + DLSNames.GetFullPathOfType("UMTS.WCDMA.Cell.TestModeFRCConfiguration") + ex.Message);
            }
            return result;
        }
        #endregion

        #region ConfigUI
        /// <summary>
        /// Both setters check the same mode, so either both rates are stored or the first setter
        /// throws and nothing changes. The stored rates stay even if the following Commit throws.
        /// </summary>
        public DLSResultEnum Commit(UL_DATA_RATE_ENUM ULDataRate, DL_DATA_RATE_ENUM DLDataRate)
        {
            this.ULDataRate = ULDataRate;
            this.DLDataRate = DLDataRate;
            return Commit();
        }
        #endregion
    }
}
