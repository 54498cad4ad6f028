/*
 * Describes a call with a device, a number, a Duration that defaults to 60 and HangUpAfterDelay
 * off by default.
 */
using System;

namespace DorteRa.Athena.Classes {
    public class AthenaPlaceCallV1 {
        public Int32 DeviceId;
        public string Number = "";
        public int Duration = 60;
        public bool HangUpAfterDelay = false;
    }
}
