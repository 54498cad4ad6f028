/*
 * Holds a single integer DeviceId, which stays 0 unless assigned.
 */
using System;

namespace DorteRa.Athena.Classes {
    public class AthenaCallStateV1 {
        public Int32 DeviceId;
    }
}
