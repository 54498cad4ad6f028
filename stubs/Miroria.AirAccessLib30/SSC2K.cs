// Stand-in for the SR3452 network emulator's .NET API (Miroria.AirAccessLib30): the members the
// C2K steps (004 src/SS/C2K) use of it. Nodes keep what is written; actions record themselves.
using System;
using System.Collections.Generic;

namespace Miroria.AirAccessLib30
{
    public enum AAVSNCPResponseEnum { AAVSNCPResponse_Accept, AAVSNCPResponse_Reject, AAVSNCPResponse_Ignore }
}
