// Stand-in for the SR3420 network emulator's COM API (AirAccessHSLib interop): the RF and power
// calls the SS UMTS cell PHY nodes (WCDMA RFChannel/TxRxPower, GSM Common/TxRxPower) make, and the
// SR3420 root's RF channel to cell map, and the UE's active set (set by a test). Each node records
// the call in Calls and keeps the last values.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace AirAccessHSLib
{
    public enum AAHS_RF_CHANNEL_ENUM { AAHS_RF_CHANNEL_1, AAHS_RF_CHANNEL_2, AAHS_RF_CHANNEL_3, AAHS_RF_CHANNEL_4, AAHS_RF_CHANNEL_5, AAHS_RF_CHANNEL_6 }
    public enum AAHS_UMTS_REGION_ENUM { AAHS_UMTS_REGION_1 = 1, AAHS_UMTS_REGION_2, AAHS_UMTS_REGION_3, AAHS_UMTS_REGION_4, AAHS_UMTS_REGION_5, AAHS_UMTS_REGION_6, AAHS_UMTS_REGION_7, AAHS_UMTS_REGION_8, AAHS_UMTS_REGION_9, AAHS_UMTS_REGION_10, AAHS_UMTS_REGION_11 }

    /// <summary>One entry of the SR3420's RF channel to cell map.</summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct AAHS_STRUCT_RF_CELL_CONFIG
    {
        public AAHS_RF_CHANNEL_ENUM rfChannel;
        public AAHS_UMTS_REGION_ENUM Region;
        public int TxUARFCN;
        public int RxUARFCN;
        public int TxCellMap;
        public int RxCellMap;
    }

    /// <summary>The interface-side name of the SR3420 root.</summary>
    public partial class IAirAccessHSSR3420API
    {
        public AAHSCallLog RFCalls = new AAHSCallLog();
        /// <summary>The map last given: cell count, configured count, one byte array per entry.</summary>
        public object[] RFChannelCellMap;
        public void SetRFChannelCellMap(object[] parameters)
        {
            RFChannelCellMap = parameters;
            RFCalls.Record("SetRFChannelCellMap", parameters[0], parameters[1]);
        }
        /// <summary>The cell powers last set for several cells at once, by cell id.</summary>
        public Dictionary<uint, double> CellPowerLevels = new Dictionary<uint, double>();
        public void SetPowerLevelParams(int numCells, uint[] cellIDs, double[] powerLevels, double[] loss, int transmitSFN)
        {
            for (int i = 0; i < numCells; i++)
                CellPowerLevels[cellIDs[i]] = powerLevels[i];
            RFCalls.Record("SetPowerLevelParams", numCells, string.Join("/", cellIDs), string.Join("/", powerLevels), transmitSFN);
        }
    }
    public partial class AirAccessHSSR3420API : IAirAccessHSSR3420API { }

    public partial class AirAccessHSRNCAPI
    {
        public void SetUETxPowerParamsEx(double maxPower, double dlLoss, double ulLoss) { Calls.Record("SetUETxPowerParamsEx", maxPower, dlLoss, ulLoss); }
    }

    public partial class IAirAccessHSCellAPI
    {
        public double PowerLevel, Loss;
        public void SetPowerLevelParams(double powerLevel, double loss) { PowerLevel = powerLevel; Loss = loss; Calls.Record("SetPowerLevelParams", powerLevel, loss); }
    }

    public partial class AirAccessHSUEAPI
    {
        /// <summary>The UE's active set as a cell bitmap (bit 0 = cell 1); only a test sets it.</summary>
        public int ActiveSet;
        public int GetActiveSet() { return ActiveSet; }
    }

    public partial class IGERANNEBTS
    {
        public double PowerLevel, DownlinkLoss, UplinkLoss;
        public void SetPowerLevelParams(double powerLevel, double dlLoss, double ulLoss)
        {
            PowerLevel = powerLevel; DownlinkLoss = dlLoss; UplinkLoss = ulLoss;
            Calls.Record("SetPowerLevelParams", powerLevel, dlLoss, ulLoss);
        }
    }
}
