/*
 * Holds a status, the test parameters and one counter object per direction. Both counter objects
 * are created with the result, so neither is null unless replaced.
 */
using System;

namespace DorteRa.Athena.Classes {
    public class AthenaThroughputTestResultV1 {
        public StatusEnum Status;
        public ProtocolEnum Protocol;
        public DirectionEnum Direction = DirectionEnum.Downlink;
        public Int16 Duration = 30;
        public Int16 PacketSize = 1024;
        public AthenaChannelThrouputResultsV1 Downlink = new AthenaChannelThrouputResultsV1();
        public AthenaChannelThrouputResultsV1 Uplink = new AthenaChannelThrouputResultsV1();
        public String ErrorMessage = "";

    }

    /// <summary>
    /// Packet counts are 64-bit integers starting at 0, and AvgThroughput is a float starting at 0.
    /// </summary>
    public class AthenaChannelThrouputResultsV1 {
        public Int64 PacketsSent;
        public Int64 PacketsRecieved;
        public float AvgThroughput = 0.0F;

    }
}
