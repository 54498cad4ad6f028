// Stand-in for the SR3452 API's PDN settings per APN and its HSGW (Miroria.AirAccessLib30), as the
// SS core network sets them on a CDMA-only platform. Settings keep what is written.
using System.Collections.Generic;

namespace Miroria.AirAccessLib30
{
    public partial class PGWCollection
    {
        public Dictionary<string, AAPDNTypeEnum> PDNTypes = new Dictionary<string, AAPDNTypeEnum>();
        public Dictionary<string, string[]> PDNDNSAddresses = new Dictionary<string, string[]>();
        public void ConfigurePDNType(string apn, AAPDNTypeEnum type) { PDNTypes[apn] = type; }
        public void ConfigurePDNDNSAddress(string apn, string v4Primary, string v4Secondary, string v6Primary, string v6Secondary) { PDNDNSAddresses[apn] = new[] { v4Primary, v4Secondary, v6Primary, v6Secondary }; }
    }

    public partial class IAirAccessAPI
    {
        public HSGWNode HSGW = new HSGWNode();
    }

    public partial class HSGWNode
    {
        public string PCSCFIPv6Address { get; set; }
    }
}
