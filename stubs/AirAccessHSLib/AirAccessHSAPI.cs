// Stand-in for the SR3420 network emulator's COM API (AirAccessHSLib interop). The tlbimp shape is
// kept by name: AirAccessHSAPIClass is the coclass, AirAccessHSAPI and IAirAccessHSAPI the
// interfaces it is reached through (here one class chain, so every cast the callers write holds).
// Nodes keep what is written to them.
using System;
using System.Collections.Generic;

namespace AirAccessHSLib
{
    public partial class IAirAccessHSAPI
    {
        public IAirAccessHSCNAPI CN = new IAirAccessHSCNAPI();
        public AirAccessHSUEAPI UE = new AirAccessHSUEAPI();
        public AirAccessHSSR3420API SR3420 = new AirAccessHSSR3420API();
        public AirAccessStats Stats = new AirAccessStats();
        public IGERANNEAPI GERANNE = new IGERANNEAPI();
    }
    public partial class AirAccessHSAPI : IAirAccessHSAPI { }
    public partial class AirAccessHSAPIClass : AirAccessHSAPI { }

    public partial class IAirAccessHSCNAPI
    {
        public IAirAccessHSRNCCollection RNC = new IAirAccessHSRNCCollection();
    }

    /// <summary>The RNCs, numbered from 1.</summary>
    public partial class IAirAccessHSRNCCollection
    {
        readonly List<IAirAccessHSRNCAPI> items = new List<IAirAccessHSRNCAPI> { new IAirAccessHSRNCAPI() };
        public IAirAccessHSRNCAPI this[int index] { get { return items[index - 1]; } }
        public int Count { get { return items.Count; } }
    }

    public partial class IAirAccessHSRNCAPI
    {
        public IAirAccessHSNodeBCollection NodeB = new IAirAccessHSNodeBCollection();
    }
    public partial class IAirAccessHSNodeBCollection { }
    public partial class AirAccessHSUEAPI { }
    public partial class AirAccessHSSR3420API { }
    public partial class AirAccessStats { }

    public partial class IGERANNEAPI
    {
        public GERANNEBSC BSC = new GERANNEBSC();
    }
    public partial class GERANNEBSC { }

    /// <summary>The link to the UTS the SR3420 works with.</summary>
    public partial class AAHSUTSUtilities
    {
        public bool Connected { get; private set; }
        public void ConnectToUTS() { Connected = true; }
        public void DisconnectFromUTS() { Connected = false; }
    }

    public enum AAHS_RF_MODE_ENUM { AAHS_RF_MODE_Undefined, AAHS_RF_MODE_DBB }
}
