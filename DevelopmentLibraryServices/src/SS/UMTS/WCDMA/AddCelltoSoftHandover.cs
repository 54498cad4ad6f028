using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// DLS UMTS Action API: adds a WCDMA cell to the UE's active set (soft handover). The target
    /// cell is zero-based, two cells to a NodeB, as in the cell handover step.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class AddCelltoSoftHandover : BaseActionStep
    {
        [NonSerialized]
        internal WCDMA WCDMARef;

        private int m_TargetCell;

        public AddCelltoSoftHandover(WCDMA instance)
        {
            WCDMARef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // The default of 1 reaches NodeB 1, Cell 2.
            m_TargetCell = 1;
        }

        public int TargetCell
        {
            get { return m_TargetCell; }
            set { m_TargetCell = value; }
        }

        public DLSResultEnum Invoke(int TargetCell)
        {
            m_TargetCell = TargetCell;
            return Invoke();
        }

        public override DLSResultEnum Invoke()
        {
            // In validation mode nothing reaches the instrument, and the step reports success.
            if (WCDMARef.UMTSRef.DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                return DLSResultEnum.DLS_SUCCESS;
            try
            {
                AAHSWrapper AAHS = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                IAirAccessHSRNCAPI RNC = (IAirAccessHSRNCAPI)AAHS.RNC;
                // The target index maps to one-based RNC indexes: NodeB m_TargetCell / 2 + 1 and
                // Cell m_TargetCell % 2 + 1. For example, target 3 gives NodeB 2, Cell 2.
                DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].NodeB[" + (m_TargetCell / 2 + 1) + "].Cell[" + (m_TargetCell % 2 + 1) + "].AddCellToHandover", AAHS_HANDOVER_TYPE_ENUM.AAHS_SOFT_HANDOVER);
                RNC.NodeB[m_TargetCell / 2 + 1].Cell[m_TargetCell % 2 + 1].AddCellToHandover(AAHS_HANDOVER_TYPE_ENUM.AAHS_SOFT_HANDOVER);
            }
            catch (Exception e)
            {
                // Any failure, including the casts and indexing above, becomes a DLSError carrying
                // only the inner message.
                throw new DLSError("Adding cell to soft handover failed: " + e.Message);
            }
            return DLSResultEnum.DLS_SUCCESS;
        }
    }
}
