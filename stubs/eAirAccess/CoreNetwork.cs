// Stand-in for the E2010 network emulator's core network node (eAirAccess.API): PGWs and PDNs.
using System;
using System.Collections.Generic;

namespace eAirAccess.API
{
    public partial class CoreNetworkNode
    {
        public List<PGWNode> PGW = new List<PGWNode> { new PGWNode() };
    }

    public partial class PGWNode
    {
        public List<object> PDN = new List<object> { new object() };
        public void RemovePDN() { if (PDN.Count > 0) PDN.RemoveAt(PDN.Count - 1); }
    }
}
