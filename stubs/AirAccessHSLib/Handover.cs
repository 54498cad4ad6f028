// Stand-in for the SR3420 network emulator's COM API (AirAccessHSLib interop): the soft-handover
// requests on a cell that the SS UMTS WCDMA AddCelltoSoftHandover/RemoveCellfromSoftHandover steps make. The cell records the
// call in Calls.
namespace AirAccessHSLib
{
    public enum AAHS_HANDOVER_TYPE_ENUM { AAHS_SOFTER_HANDOVER, AAHS_SOFT_HANDOVER, AAHS_HARD_HANDOVER, AAHS_HSDPA_HANDOVER_ASU, AAHS_HSDPA_HANDOVER_PCR, AAHS_IRAT_HANDOVER, AAHS_HARD_HANDOVER_ALT_PS_RAB, AAHS_HARD_HANDOVER_RLC_REESTABLISHMENT }

    public partial class IAirAccessHSCellAPI
    {
        public void AddCellToHandover(AAHS_HANDOVER_TYPE_ENUM type) { Calls.Record("AddCellToHandover", type); }
        public void DeleteCellFromHandover(AAHS_HANDOVER_TYPE_ENUM type) { Calls.Record("DeleteCellFromHandover", type); }
    }
}
