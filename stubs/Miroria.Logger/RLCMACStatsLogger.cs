// Stand-in for the RLC/MAC statistics logger (Miroria.Logger) that the eNodeB's LogRLCMACStatistics
// step drives: it keeps its settings, records starting and stopping, and takes each statistics
// snapshot by asking its subscriber (the step) to fill one; it measures nothing itself.
using System;
using System.Collections.Generic;

namespace Miroria.Logger
{
    public class RLCStats
    {
        public uint ID { get; set; }
        public uint DL_ControlHeaderBytes_sent { get; set; }
        public uint DL_NACKs_sent { get; set; }
        public uint DL_NEW_DATA_PDUs_sent { get; set; }
        public uint DL_PayloadBytes_sent { get; set; }
        public uint DL_RETX_PDUs_sent { get; set; }
        public uint DL_SDUs_dropped { get; set; }
        public uint DL_SDUs_sent { get; set; }
        public uint DL_STATUS_PDUs_sent { get; set; }
        public uint UL_ControlHeaderBytes_received { get; set; }
        public uint UL_DATA_PDUs_discarded { get; set; }
        public uint UL_DATA_PDUs_outOfWindow { get; set; }
        public uint UL_DATA_PDUs_received { get; set; }
        public uint UL_NACKs_received { get; set; }
        public uint UL_PayloadBytes_received { get; set; }
        public uint UL_SDUs_received { get; set; }
        public uint UL_STATUS_PDUs_received { get; set; }
    }

    public class eNodeB_Stats_TBS
    {
        public int Size { get; set; }
        public uint Count { get; set; }
    }

    public class MACStatsSnapshot
    {
        public uint HARQ_ACKs_reportedByRN, HARQ_ACKs_reportedByUE, HARQ_NACKs_reportedByRN, HARQ_NACKs_reportedByUE;
        public uint HARQ_retransmissions_sentByRN, HARQ_retransmissions_sentByUE;
        public List<eNodeB_Stats_TBS> TBS_assignedInDL = new List<eNodeB_Stats_TBS>();
        public List<eNodeB_Stats_TBS> TBS_assignedInUL = new List<eNodeB_Stats_TBS>();
        public List<eNodeB_Stats_TBS> TBS_requestedByUE = new List<eNodeB_Stats_TBS>();
    }

    /// <summary>One statistics snapshot of an eNodeB.</summary>
    public class StatsQuery
    {
        public int eNodeBIndex { get; set; }
        public string QueryTime { get; set; }
        public string ResetTime { get; set; }
        public MACStatsSnapshot MACStats = new MACStatsSnapshot();
        public List<RLCStats> RLCDRBStats = new List<RLCStats>();
        public List<RLCStats> RLCSRBStats = new List<RLCStats>();
    }

    public class RLCMACStatsLogger
    {
        public delegate void RLCMACStasQueryHandler(ref StatsQuery stats);
        public event RLCMACStasQueryHandler RLCMACStatsQueryEvent;

        public int eNodeBIndex { get; private set; }
        public object Owner { get; private set; }
        public bool IsCS8ITBased { get; set; }
        public string ResultFolderPath { get; set; }
        public bool Logging { get; private set; }
        public double PowerLevel { get; private set; }
        public int TransferID { get; private set; }

        public RLCMACStatsLogger(int eNodeBIndex, object owner)
        {
            this.eNodeBIndex = eNodeBIndex;
            Owner = owner;
        }

        public void StartLogging(double powerLevel, int transferID) { PowerLevel = powerLevel; TransferID = transferID; Logging = true; }
        public void StopLogging() { Logging = false; }
        public void Shutdown() { Logging = false; RLCMACStatsQueryEvent = null; }

        /// <summary>A snapshot filled by the subscriber, as of now.</summary>
        public StatsQuery GetCurrentQueryStats()
        {
            StatsQuery stats = new StatsQuery { eNodeBIndex = eNodeBIndex, QueryTime = DateTime.Now.ToString("HH:mm:ss.fff") };
            if (RLCMACStatsQueryEvent != null)
                RLCMACStatsQueryEvent(ref stats);
            return stats;
        }
    }
}
