// Stand-in for the SR3420 network emulator's COM API (AirAccessHSLib interop): interfaces with
// their *Class coclasses as tlbimp shapes them.
using System;

namespace AirAccessHSLib
{
}
