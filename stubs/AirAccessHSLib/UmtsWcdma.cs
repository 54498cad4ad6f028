// Stand-in for the SR3420 network emulator's COM API (AirAccessHSLib interop): the call control
// (establish/release a call of a type, the call state of a NAS domain and call mark) and the RMC
// and MAC-e statistics the SS UMTS WCDMA call, handover and statistics steps use, and the UE's HSPA
// categories and serving cells the HSPA queries read. Each call is recorded in the node's log; the
// call state, the MAC-e rate and the HSPA serving cells are only what a test sets.
using System;

namespace AirAccessHSLib
{
    public enum AAHS_CALL_TYPE_ENUM { AAHS_CALL_TYPE_NONE, AAHS_CALL_TYPE_MT, AAHS_CALL_TYPE_FRC, AAHS_CALL_TYPE_RMC }

    public partial class IAirAccessHSAPI
    {
        public void EstablishCall(AAHS_CALL_TYPE_ENUM callType) { UMTSCalls.Record("EstablishCall", callType); }
        public void ReleaseCall(AAHS_CALL_TYPE_ENUM callType) { UMTSCalls.Record("ReleaseCall", callType); }
        public void ForceRegistration() { UMTSCalls.Record("ForceRegistration"); }
        /// <summary>The state of the call of a NAS domain and call mark (VARIANTs): the call state as set.</summary>
        public AAHS_CALL_STATE_ENUM GetCallStateSpecified(object nasDomain, object callMark) { return CallState; }
    }

    public partial class AirAccessStats
    {
        public bool MACeCollecting;
        public double MACeAverageDataRate;
        public void SetRMCStatistics(AAHS_STATS_OPERATION_ENUM operation, int value) { Calls.Record("SetRMCStatistics", operation, value); }
        public void SetMACeStatistics(AAHS_STATS_OPERATION_ENUM operation, int value)
        {
            if (operation == AAHS_STATS_OPERATION_ENUM.AAHS_RESET_THEN_START_STATS_LOGGING || operation == AAHS_STATS_OPERATION_ENUM.AAHS_START_STATS_LOGGING) MACeCollecting = true;
            if (operation == AAHS_STATS_OPERATION_ENUM.AAHS_STOP_STATS_LOGGING) MACeCollecting = false;
            Calls.Record("SetMACeStatistics", operation, value);
        }
        public void GetMACeAverageDataRate(ref double rate) { rate = MACeAverageDataRate; }
    }

    /// <summary>
    /// The coclass-side names of the NodeB collection, a NodeB and a cell: the interface-side
    /// objects are reached under both names (as AirAccessHSRNCAPI is for the RNC).
    /// </summary>
    public partial class AirAccessHSNodeBCollectionClass
    {
        public IAirAccessHSNodeBAPI this[object index] { get { return ((IAirAccessHSNodeBCollection)this)[index]; } }
    }
    public partial class IAirAccessHSNodeBCollection : AirAccessHSNodeBCollectionClass { }

    public partial class AirAccessHSNodeBAPIClass
    {
        public IAirAccessHSCellCollection Cell { get { return ((IAirAccessHSNodeBAPI)this).Cell; } }
    }
    public partial class IAirAccessHSNodeBAPI : AirAccessHSNodeBAPIClass { }

    public partial class AirAccessHSCellAPIClass
    {
        public void AddCellToHandover(AAHS_HANDOVER_TYPE_ENUM type) { ((IAirAccessHSCellAPI)this).AddCellToHandover(type); }
        public void DeleteCellFromHandover(AAHS_HANDOVER_TYPE_ENUM type) { ((IAirAccessHSCellAPI)this).DeleteCellFromHandover(type); }
    }
    public partial class IAirAccessHSCellAPI : AirAccessHSCellAPIClass { }

    /// <summary>
    /// The UE's default HSPA capabilities (kept as set; 0 until set), and the cells (cell bits)
    /// serving its HSDPA and HSUPA channels, which only a test sets (none until then).
    /// </summary>
    public partial class AirAccessHSUEAPI
    {
        public System.Collections.Generic.Dictionary<UECategory, int> DefaultCapability = new System.Collections.Generic.Dictionary<UECategory, int>();
        public int GetDefaultCapability(UECategory category) { int value; DefaultCapability.TryGetValue(category, out value); return value; }
        public int HsdpaActiveCell, HsupaActiveCell;
        public void GetHspaActiveCells(ref int hsdpa, ref int hsupa) { hsdpa = HsdpaActiveCell; hsupa = HsupaActiveCell; }
    }
}
