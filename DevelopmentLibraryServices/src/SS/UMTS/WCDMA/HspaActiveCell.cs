using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// The cells serving the UE's HSDPA (HS-DSCH) and HSUPA (E-DCH) channels (WCDMA.HspaActiveCell),
    /// as cell bits like the active set. Written from its caller, DLSUtilities.GetHspaActiveCells:
    /// Query reads them from the emulator's UE.
    /// </summary>
    [Serializable]
    [ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    public class HspaActiveCell : BaseQueryStep
    {
        [NonSerialized]
        internal WCDMA WCDMARef;

        private UMTS.UMTS_CELL_ID_BITMAP_ENUM m_HsdpaActiveCell;
        private UMTS.UMTS_CELL_ID_BITMAP_ENUM m_HsupaActiveCell;

        public HspaActiveCell(WCDMA instance)
        {
            WCDMARef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Error reports true until a Query succeeds, and both cells read NO_CELL until then.
            Synced = false;
            m_HsdpaActiveCell = UMTS.UMTS_CELL_ID_BITMAP_ENUM.NO_CELL;
            m_HsupaActiveCell = UMTS.UMTS_CELL_ID_BITMAP_ENUM.NO_CELL;
        }

        public UMTS.UMTS_CELL_ID_BITMAP_ENUM HsdpaActiveCell { get { return m_HsdpaActiveCell; } }
        public UMTS.UMTS_CELL_ID_BITMAP_ENUM HsupaActiveCell { get { return m_HsupaActiveCell; } }

        public override bool Error { get { return !Synced; } }

        public override DLSResultEnum Query()
        {
            // This is cleared first so that a Query that throws leaves Error true. The previous
            // cell values are then kept, because they are only overwritten after the instrument
            // call returns.
            Synced = false;
            try
            {
                AAHSWrapper wrap = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSUEAPI ue = (AirAccessHSUEAPI)wrap.UE;
                int hsdpa = 0, hsupa = 0;
                DLSMain.InstrumentAPITrace("AAHS.UE.GetHspaActiveCells");
                ue.GetHspaActiveCells(ref hsdpa, ref hsupa);
                // The raw ints are cast without a check. Bit patterns that the enum does not name
                // pass through as their numeric value.
                m_HsdpaActiveCell = (UMTS.UMTS_CELL_ID_BITMAP_ENUM)hsdpa;
                m_HsupaActiveCell = (UMTS.UMTS_CELL_ID_BITMAP_ENUM)hsupa;
                Synced = true;
            }
            catch (Exception ex)
            {
                // The instrument's exception is kept as the inner exception.
                throw new DLSError("Error occurred during HspaActiveCell Query", ex);
            }
            return DLSResultEnum.DLS_SUCCESS;
        }
    }
}
