/*
 * Per-direction traffic settings. TrafficMode defaults to Maximum, while Interval, BurstDuration
 * and TrafficToPauseRatio start at 0, which is NotSet for the two enums.
 */
using System;

namespace DorteRa.Athena.Classes {
    public class AthenaThroughputSettingsV1 {
        public Int16 PacketSize = 1024;
        public Int16 Interval;
        public TrafficEnum TrafficMode = TrafficEnum.Maximum;
        public BurstEnum BurstDuration;
        public TrafficRationEnum TrafficToPauseRatio;
    }
}
