// Stand-in for the SR3420 network emulator's COM API (AirAccessHSLib interop): the UMTS nodes the
// SS UMTS steps reach (RNC -> NodeB -> Cell, UE, SR3420 root). The E2010 reaches the same nodes
// through eAirAccess.UTRAN. Each node keeps what it is told, in order, in Calls
// ("Name(arg,arg...)"); nothing is answered that a caller did not set.
using System;
using System.Collections.Generic;

namespace AirAccessHSLib
{
    /// <summary>What a node was told to do, in order.</summary>
    public class AAHSCallLog : List<string>
    {
        public void Record(string name, params object[] args) { Add(name + "(" + string.Join(",", args) + ")"); }
    }

    public partial class IAirAccessHSAPI
    {
        public AAHSCallLog UMTSCalls = new AAHSCallLog();
        public void SetInterferenceCellsStates(AAHS_CELL_ID_BITMAP_ENUM cells) { UMTSCalls.Record("SetInterferenceCellsStates", (int)cells); }
    }

    /// <summary>The coclass-side name of the RNC; the RNC items are reached under both names.</summary>
    public partial class AirAccessHSRNCAPI
    {
        public IAirAccessHSNodeBCollection NodeB { get { return ((IAirAccessHSRNCAPI)this).NodeB; } }
    }
    public partial class IAirAccessHSRNCAPI : AirAccessHSRNCAPI { }

    /// <summary>The NodeBs of an RNC, numbered from 1; a NodeB exists once it is reached.</summary>
    public partial class IAirAccessHSNodeBCollection
    {
        readonly Dictionary<int, IAirAccessHSNodeBAPI> items = new Dictionary<int, IAirAccessHSNodeBAPI>();
        public IAirAccessHSNodeBAPI this[int index]
        {
            get
            {
                IAirAccessHSNodeBAPI nodeB;
                if (!items.TryGetValue(index, out nodeB))
                    items[index] = nodeB = new IAirAccessHSNodeBAPI();
                return nodeB;
            }
        }
    }

    public partial class IAirAccessHSNodeBAPI
    {
        public AAHSCallLog Calls = new AAHSCallLog();
        public IAirAccessHSCellCollection Cell = new IAirAccessHSCellCollection();
        public void SetMAChsHARQTransmission(int maxTransmissions, int rv1, int rv2, int rv3, int rv4) { Calls.Record("SetMAChsHARQTransmission", maxTransmissions, rv1, rv2, rv3, rv4); }
    }

    /// <summary>The cells of a NodeB, numbered from 1.</summary>
    public partial class IAirAccessHSCellCollection
    {
        readonly Dictionary<int, IAirAccessHSCellAPI> items = new Dictionary<int, IAirAccessHSCellAPI>();
        public IAirAccessHSCellAPI this[int index]
        {
            get
            {
                IAirAccessHSCellAPI cell;
                if (!items.TryGetValue(index, out cell))
                    items[index] = cell = new IAirAccessHSCellAPI();
                return cell;
            }
        }
    }

    public partial class IAirAccessHSCellAPI
    {
        public AAHSCallLog Calls = new AAHSCallLog();
        public void SetDPCHGains(double min, double max, double initial, double current) { Calls.Record("SetDPCHGains", min, max, initial, current); }
        public void SetSIBIEContents(AAHS_SIB_TYPE sib, string field, int occurrence, int value) { Calls.Record("SetSIBIEContents", sib, field, occurrence, value); }
    }

    public partial class AirAccessHSUEAPI
    {
        public AAHSCallLog Calls = new AAHSCallLog();
        public void ClearUEInformation() { Calls.Record("ClearUEInformation"); }
        public void SetDefaultCapability(UECategory category, int value) { Calls.Record("SetDefaultCapability", category, value); }
    }

    public enum AAHS_CELL_ID_BITMAP_ENUM { }
    public enum AAHS_SIB_TYPE { SIB1 = 1, SIB3 = 3, SIB4 = 4, SIB5 = 5, SIB7 = 7, SIB11 = 11, SIB19 = 19 }
    public enum UECategory { HSDSCH_CATEGORY = 0, EDCH_CATEGORY = 1, FDPCH = 2 }
}
