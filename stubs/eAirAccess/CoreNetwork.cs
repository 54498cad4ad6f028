// Stand-in for the E2010 network emulator's core network node (eAirAccess.API): PGWs and PDNs.
using System;
using System.Collections.Generic;

namespace eAirAccess.API
{
    public partial class CoreNetworkNode
    {
        public List<PGWNode> PGW = new List<PGWNode> { new PGWNode() };
        public Miroria.AirAccessLib30.AACollection<Miroria.AirAccessLib30.IAAPDSN> PDSN = new Miroria.AirAccessLib30.AACollection<Miroria.AirAccessLib30.IAAPDSN>(1);
    }

    public partial class PGWNode
    {
        public List<PDNNode> PDN = new List<PDNNode> { new PDNNode() };
        public void RemovePDN() { if (PDN.Count > 0) PDN.RemoveAt(PDN.Count - 1); }
    }

    public partial class PDNNode
    {
        public List<DedicatedBearerNode> DedicatedBearer = new List<DedicatedBearerNode> { new DedicatedBearerNode(), new DedicatedBearerNode() };
    }

    public partial class DedicatedBearerNode
    {
        public bool IsActivated { get; set; }
    }
}
