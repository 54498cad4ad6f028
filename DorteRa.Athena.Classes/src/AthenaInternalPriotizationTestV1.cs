/*
 * Test settings with defaults: Protocol is UDP as the enum's zero value, Direction Downlink,
 * Duration 30 and PacketSize 1024. The constant-rate flag is off, and both per-direction rates are
 * 0.
 */
using System;

namespace DorteRa.Athena.Classes {
    public class AthenaInternalPriotizationTestV1 {
        public ProtocolEnum Protocol;
        public DirectionEnum Direction = DirectionEnum.Downlink;
        public Int32 Duration = 30;
        public Int32 PacketSize = 1024;
        public bool ConstantDataRate = false;
        public float ConstantDataRateDL = 0.0F;
        public float ConstantDataRateUL = 0.0F;
    }
}
