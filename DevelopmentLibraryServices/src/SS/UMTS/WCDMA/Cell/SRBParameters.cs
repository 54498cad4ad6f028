using AirAccessHSLib;
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// The cell's signalling radio bearer rate (RRC.SRBParameters), sent to the RNC. Written from its
    /// callers (RRC commits it with the other RRC settings; DLSUtilities hands it out), in the shape
    /// of PSRABParameters; the rates are the standard DCCH SRB rates.
    /// </summary>
    [System.Serializable]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
    public class SRBParameters : BaseConfigurationStep
    {
        #region API Specific Definitions
        // The emulator's codes for these rates are not known here; the enum value is sent as it stands.
        public enum SRB_DATA_RATE_ENUM
        {
            /// <summary>
            /// Values follow declaration order: 1.7k is 0, 3.4k is 1 and 13.6k is 2. Reordering or
            /// inserting members changes what is sent.
            /// </summary>
            SRB_DATA_RATE_1_7K,
            SRB_DATA_RATE_3_4K,
            SRB_DATA_RATE_13_6K
        }
        private SRB_DATA_RATE_ENUM m_SRBDataRate;
        private bool m_SRBParameters_IsDirty;
        #endregion

        #region API Set Get Implementation
        public SRB_DATA_RATE_ENUM SRBDataRate
        {
            get { return m_SRBDataRate; }
            set
            {
                m_SRBDataRate = value;
                m_SRBParameters_IsDirty = true;
            }
        }
        protected override void InitializeVars()
        {
            // The 3.4k default is sent by the first Commit, because the constructor marks it
            // dirty.
            m_SRBDataRate = SRB_DATA_RATE_ENUM.SRB_DATA_RATE_3_4K;
        }
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_SRBParameters_IsDirty = DirtyBitState;
        }
        #endregion

        #region Implementation Specific Code
        /// <summary>
        /// CellRef is not serialized. After deserialization Commit raises a DLSError until CellRef
        /// is set again.
        /// </summary>
        [field: System.NonSerialized]
        internal Cell CellRef = null;
        public SRBParameters(Cell instance)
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
                AAHSWrapper wrap = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSRNCAPI AAHSRNC = (AirAccessHSRNCAPI)wrap.RNC;
                if (m_SRBParameters_IsDirty)
                {
                    // The flag is cleared before the call. If SetSRBDataRate throws, the rate is
                    // not resent until it is written again.
                    m_SRBParameters_IsDirty = false;
                    DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].SetSRBDataRate", m_SRBDataRate);
                    AAHSRNC.SetSRBDataRate(m_SRBDataRate);
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception ex)
            {
                // The type path and the inner message are joined with no separator.
                throw new DLSError("Error occurred during " + DLSNames.GetFullPathOfType("UMTS.WCDMA.Cell.SRBParameters") + ex.Message);
            }
            return result;
        }
        /// <summary>
        /// Setting SRBDataRate marks it dirty, so this overload always sends.
        /// </summary>
        public DLSResultEnum Commit(SRB_DATA_RATE_ENUM SRBDataRate)
        {
            this.SRBDataRate = SRBDataRate;
            return Commit();
        }
        #endregion
    }

    [System.Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class ConfigureSRBParameters : SRBParameters
    {
        public ConfigureSRBParameters(Cell instance)
            : base(instance)
        {
            // The base constructor already set CellRef; this repeats it.
            this.CellRef = instance;
        }
    }
}
