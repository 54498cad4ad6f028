/*
 * Wraps a list of devices that starts empty rather than null.
 */
using System.Collections.Generic;

namespace DorteRa.Athena.Classes {
    public class AthenaDeviceListV1 {

        public List<AthenaDeviceV1> Devices = new List<AthenaDeviceV1>();
    }
}
