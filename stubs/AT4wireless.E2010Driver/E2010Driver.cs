// Stand-in for the E2010 protocol tester and channel emulator driver (AT4wireless.E2010Driver).
using System;

namespace AT4wireless.E2010Driver
{
}
namespace E2010ManagerClass { }
