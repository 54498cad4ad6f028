/*
 * Has the same layout as the V1 test, but each direction uses AthenaThroughputSettingsV2, which
 * adds client and server transmit and receive buffer sizes.
 */
using System;

namespace DorteRa.Athena.Classes {
    public class AthenaThroughputTestV2 {
        public ProtocolEnum Protocol;
        public DirectionEnum Direction = DirectionEnum.Downlink;
        public Int16 Duration = 30;
        public AthenaThroughputSettingsV2 Downlink = new AthenaThroughputSettingsV2();
        public AthenaThroughputSettingsV2 Uplink = new AthenaThroughputSettingsV2();
        public String ID = "";

        public AthenaThroughputTestV2() { }
    }

    public class AthenaThroughputSettingsV2 {
        public Int16 Interval;
        public BurstEnum BurstDuration;
        public TrafficEnum TrafficMode = TrafficEnum.Maximum;
        public TrafficRationEnum TrafficToPauseRatio;
        public Int16 PacketSize = 1024;
        /// <summary>
        /// Each buffer size defaults to 4 * 1024 = 4096. The buffer sizes are Int32, whereas
        /// PacketSize is Int16 and cannot exceed 32767.
        /// </summary>
        public Int32 ClientTxBufferSize = 4 * 1024;
        public Int32 ClientRxBufferSize = 4 * 1024;
        public Int32 ServerTxBufferSize = 4 * 1024;
        public Int32 ServerRxBufferSize = 4 * 1024;
    }
}
