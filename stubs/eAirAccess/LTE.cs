// Stand-in for the E2010 network emulator's LTE node (eAirAccess.API): eNodeBs, carrier
// aggregation and LTE logging, as CeAirAccess drives them.
using System;
using System.Collections.Generic;
using eAirAccessInterfaces;

namespace eAirAccess.API
{
    public partial class LTENode
    {
        public eAACallLog Calls = new eAACallLog();
        public List<eNodeBNode> eNodeB = new List<eNodeBNode> { new eNodeBNode() };
        public int NumOfPhysicalCellsAvailable { get; set; } = 2;
        public Dictionary<int, Enum> CAMode = new Dictionary<int, Enum>();

        public void SetCAMode(int unit, Enum mode) { CAMode[unit] = mode; }
        public void SetLoggingFilterLevel(eAALoggingNetworkElementEnum element, eAALoggingLevelEnum level, int mask) { Calls.Record("SetLoggingFilterLevel", element, level, mask); }
        public void SetExtTimeSyncValueOnFrame(DateTime time, int systemFrame, int subFrame) { Calls.Record("SetExtTimeSyncValueOnFrame", time, systemFrame, subFrame); }
        public void ConvertLoggingFiles(Enum level, string logFile, string outputFile) { Calls.Record("ConvertLoggingFiles", level, logFile, outputFile); }
        public void ConfigureL3LogParameters(int mtuBufferSize) { Calls.Record("ConfigureL3LogParameters", mtuBufferSize); }
    }

    public partial class eNodeBNode
    {
        public eAAE2010StatusEnum PhysicalLayerStatus { get; set; } = eAAE2010StatusEnum.E2010StatusEnum_Idle;
        public eAAE2010StatusEnum GetE2010PhysicalLayerStatus() { return PhysicalLayerStatus; }
    }
}
