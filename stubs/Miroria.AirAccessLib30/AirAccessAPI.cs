// Stand-in for the SR3452 network emulator's .NET API (Miroria.AirAccessLib30).
using System;

namespace Miroria.AirAccessLib30
{
}
namespace Miroria.AirAccessLib30.AirAccessErrorCodes { }
