using AirAccessHSLib;
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// The cell's circuit-switched RAB rate (RRC.CSRABParameters), sent to the RNC. Written from its
    /// callers (RRC commits it with the other RRC settings; DLSUtilities hands it out), in the shape
    /// of PSRABParameters; the rates are the AMR voice and CS data rates.
    /// </summary>
    [System.Serializable]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
    public class CSRABParameters : BaseConfigurationStep
    {
        #region API Specific Definitions
        // The emulator's codes for these rates are not known here; the enum value is sent as it stands.
        public enum CS_DATA_RATE_ENUM
        {
            /// <summary>
            /// Values follow declaration order: 12.2k is 0 and 64k is 1. Reordering or inserting
            /// members changes what is sent.
            /// </summary>
            CS_DATA_RATE_12_2K,
            CS_DATA_RATE_64K
        }
        private CS_DATA_RATE_ENUM m_CSDataRate;
        private bool m_CSRABParameters_IsDirty;
        #endregion

        #region API Set Get Implementation
        public CS_DATA_RATE_ENUM CSDataRate
        {
            get { return m_CSDataRate; }
            set
            {
                m_CSDataRate = value;
                m_CSRABParameters_IsDirty = true;
            }
        }
        protected override void InitializeVars()
        {
            m_CSDataRate = CS_DATA_RATE_ENUM.CS_DATA_RATE_12_2K;
        }
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_CSRABParameters_IsDirty = DirtyBitState;
        }
        #endregion

        #region Implementation Specific Code
        /// <summary>
        /// CellRef is not serialized. After deserialization Commit raises a DLSError until CellRef
        /// is set again.
        /// </summary>
        [field: System.NonSerialized]
        internal Cell CellRef = null;
        public CSRABParameters(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
            // Starting dirty makes the first Commit send the 12.2k default even if CSDataRate was
            // never written.
            SetDirtyBits(true);
        }
        #endregion

        #region API Implementation
        public override DLSResultEnum Commit()
        {
            // Failures throw rather than return, so DLS_ERROR never leaves this method.
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                AAHSWrapper wrap = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSRNCAPI AAHSRNC = (AirAccessHSRNCAPI)wrap.RNC;
                if (m_CSRABParameters_IsDirty)
                {
                    // The flag is cleared before the call. If SetCSRABDataRate throws, the rate is
                    // not resent until it is written again.
                    m_CSRABParameters_IsDirty = false;
                    DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].SetCSRABDataRate", m_CSDataRate);
                    AAHSRNC.SetCSRABDataRate(m_CSDataRate);
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception ex)
            {
                // The type path and the inner message are joined with no separator.
                throw new DLSError("Error occurred during " + DLSNames.GetFullPathOfType("UMTS.WCDMA.Cell.CSRABParameters") + ex.Message);
            }
            return result;
        }
        /// <summary>
        /// Setting CSDataRate marks it dirty, so this overload always sends.
        /// </summary>
        public DLSResultEnum Commit(CS_DATA_RATE_ENUM CSDataRate)
        {
            this.CSDataRate = CSDataRate;
            return Commit();
        }
        #endregion
    }

    /// <summary>
    /// This is the COM-visible, browsable form of the step.
    /// </summary>
    [System.Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class ConfigureCSRABParameters : CSRABParameters
    {
        public ConfigureCSRABParameters(Cell instance)
            : base(instance)
        {
            // The base constructor already set CellRef; this repeats it.
            this.CellRef = instance;
        }
    }
}
