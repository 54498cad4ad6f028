/*
 * Describes a test with a protocol, Direction (Downlink by default) and Duration 30. It holds
 * separate settings objects for each direction, created with the test so they are not null.
 */
using System;

namespace DorteRa.Athena.Classes {
    public class AthenaThroughputTestV1 {
        public ProtocolEnum Protocol;
        public DirectionEnum Direction = DirectionEnum.Downlink;
        public Int16 Duration = 30;
        public AthenaThroughputSettingsV1 Downlink = new AthenaThroughputSettingsV1();
        public AthenaThroughputSettingsV1 Uplink = new AthenaThroughputSettingsV1();
        public String ID = "";

        public AthenaThroughputTestV1() { }
    }
}
