// Stand-in for the E2010 network emulator's per-eNodeB logs and counters (eAirAccess.API): the
// MAC log (throughput, SRS timing, TA measurement), the CQI log and the L1/L2 statistics. They hold
// only what a test gives them; starting, stopping and querying is recorded in Calls.
using System;
using System.Collections.Generic;

namespace eAirAccess.API
{
    public partial class eNodeBNode
    {
        public MACLogNode MAC_Log = new MACLogNode();
        public CQILogNode CQI_Log = new CQILogNode();
        public StatsNode Stats = new StatsNode();
        public void ConfigureDRB(int drbNumber) { Calls.Record("ConfigureDRB", drbNumber); }
    }

    public partial class MACLogNode
    {
        public eAACallLog Calls = new eAACallLog();
        public bool IsTAMeasurementSimulationEnabled { get; set; }
        public bool IsTAMeasurementEnabled { get; set; }
        /// <summary>What the emulator measured; a test sets them.</summary>
        public long DLMACThroughputinBytesPerSecond, ULMACThroughputinBytesPerSecond;
        public int SRSTimingMeasurement, NearBySRSTimingMeasurement;

        public void StartLogging(int level, string filePath) { Calls.Record("StartLogging", level, filePath); }
        public void StopLogging() { Calls.Record("StopLogging"); }
        public void StartMACThroughputLogging() { Calls.Record("StartMACThroughputLogging"); }
        public void StopMACThroughputLogging() { Calls.Record("StopMACThroughputLogging"); }
        public long GetDLMACThroughputinBytesPerSecond() { return DLMACThroughputinBytesPerSecond; }
        public long GetULMACThroughputinBytesPerSecond() { return ULMACThroughputinBytesPerSecond; }
        public void StartSRSTimingMeasurement(ushort frameNo, ushort subframeNo) { Calls.Record("StartSRSTimingMeasurement", frameNo, subframeNo); }
        public void GetSRSTimingMeasurement(ref ushort frameNo, ref ushort subframeNo, ref int value) { value = SRSTimingMeasurement; }
        public void GetNearBySRSTimingMeasurement(ref ushort frameNo, ref ushort subframeNo, ref int value) { value = NearBySRSTimingMeasurement; }
        public void TAMeasurementSimulation(bool enabled, int srsTiming) { IsTAMeasurementSimulationEnabled = enabled; Calls.Record("TAMeasurementSimulation", enabled, srsTiming); }
        public void TAMeasurementEnable(bool enabled, int reportingPeriod) { IsTAMeasurementEnabled = enabled; Calls.Record("TAMeasurementEnable", enabled, reportingPeriod); }
    }

    public partial class CQILogNode
    {
        public string FilePath { get; set; }
        public bool Enabled { get; set; }
    }

    public class RLCBearerStats
    {
        public uint ID;
        public uint DL_ControlHeaderBytes_sent, DL_NACKs_sent, DL_NEW_DATA_PDUs_sent, DL_PayloadBytes_sent, DL_RETX_PDUs_sent, DL_SDUs_dropped, DL_SDUs_sent, DL_STATUS_PDUs_sent;
        public uint UL_ControlHeaderBytes_received, UL_NACKs_received, UL_DATA_PDUs_outOfWindow, UL_STATUS_PDUs_received, UL_DATA_PDUs_discarded, UL_PayloadBytes_received, UL_SDUs_received, UL_DATA_PDUs_received;
    }

    public class TBSCount
    {
        public int Size;
        public uint Count;
    }

    public partial class RLCStatsNode
    {
        public List<RLCBearerStats> SRB = new List<RLCBearerStats>();
        public List<RLCBearerStats> DRB = new List<RLCBearerStats>();
    }

    public partial class MACStatsNode
    {
        public uint HARQ_ACKs_reportedByRN, HARQ_ACKs_reportedByUE, HARQ_NACKs_reportedByRN, HARQ_NACKs_reportedByUE;
        public uint HARQ_retransmissions_sentByUE, HARQ_retransmissions_sentByRN, UnexpectedRetransmissions_sentByUE;
        public List<TBSCount> TBS_assignedInUL = new List<TBSCount>();
        public List<TBSCount> TBS_assignedInDL = new List<TBSCount>();
        public List<TBSCount> TBS_requestedByUE = new List<TBSCount>();
    }

    /// <summary>The L1/L2 counters of one eNodeB; a test fills them.</summary>
    public partial class StatsNode
    {
        public eAACallLog Calls = new eAACallLog();
        public RLCStatsNode RLC = new RLCStatsNode();
        public MACStatsNode MAC = new MACStatsNode();
        public uint HARQ_ACKs_reportedByRN { get { return MAC.HARQ_ACKs_reportedByRN; } }
        public int MeasurementInterval { get; set; }
        public string QueryTime { get; set; }
        public string ResetTime { get; set; }

        public void StartCounters(uint mask) { Calls.Record("StartCounters", mask); }
        public void StopCounters() { Calls.Record("StopCounters"); }
        public void Reset() { Calls.Record("Reset"); }
        public void Query() { Calls.Record("Query"); }
    }
}
