using System;
using AirAccessHSLib;
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Reconfigures the running call's PS bearer to new uplink and downlink rates on the RNC
    /// (RRC.ReconfigureDataRate). Written from its callers (RRC builds it, DLSUtilities hands it
    /// out); the rates are PSRABParameters' rate codes.
    /// </summary>
    [Serializable]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
    public class ReconfigureDataRate : BaseActionStep
    {
        /// <summary>
        /// As an action step it has no dirty flag, and every Invoke sends.
        /// </summary>
        [NonSerialized]
        internal Cell CellRef = null;
        private PSRABParameters.UL_DATA_RATE_ENUM m_ULDataRate;
        private PSRABParameters.DL_DATA_RATE_ENUM m_DLDataRate;

        /// <summary>
        /// Setting a rate sends nothing; only Invoke reaches the RNC.
        /// </summary>
        public PSRABParameters.UL_DATA_RATE_ENUM ULDataRate
        {
            get { return m_ULDataRate; }
            set { m_ULDataRate = value; }
        }
        public PSRABParameters.DL_DATA_RATE_ENUM DLDataRate
        {
            get { return m_DLDataRate; }
            set { m_DLDataRate = value; }
        }

        public ReconfigureDataRate(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // The defaults match PSRABParameters but are held apart. Invoking here does not change
            // what PSRABParameters sends for RAB entry 1.
            m_ULDataRate = PSRABParameters.UL_DATA_RATE_ENUM.UL_DATA_RATE_64K;
            m_DLDataRate = PSRABParameters.DL_DATA_RATE_ENUM.DL_DATA_RATE_384K;
        }

        public DLSResultEnum Invoke(PSRABParameters.UL_DATA_RATE_ENUM ULDataRate, PSRABParameters.DL_DATA_RATE_ENUM DLDataRate)
        {
            this.ULDataRate = ULDataRate;
            this.DLDataRate = DLDataRate;
            return Invoke();
        }

        /// <summary>
        /// This step has no validation-mode return, so it calls the instrument in every control
        /// mode.
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            try
            {
                AAHSWrapper wrap = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSRNCAPI AAHSRNC = (AirAccessHSRNCAPI)wrap.RNC;
                DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].ReconfigureDataRate", m_ULDataRate, m_DLDataRate);
                // The PSRABParameters codes are passed through unchanged, for example 0x11 for
                // 64k.
                AAHSRNC.ReconfigureDataRate(m_ULDataRate, m_DLDataRate);
            }
            catch (Exception ex)
            {
                // The type path and the inner message are joined with no separator.
                throw new DLSError("Error occurred during " + DLSNames.GetFullPathOfType("UMTS.WCDMA.Cell.ReconfigureDataRate") + ex.Message);
            }
            return DLSResultEnum.DLS_SUCCESS;
        }
    }

    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class InitiateReconfigureDataRate : ReconfigureDataRate
    {
        public InitiateReconfigureDataRate(Cell instance)
            : base(instance)
        {
            // The base constructor already set CellRef; this repeats it.
            this.CellRef = instance;
        }
    }
}
