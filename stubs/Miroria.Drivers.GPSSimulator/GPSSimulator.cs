// Stand-in for the GPS/GNSS simulator driver (Miroria.Drivers.GPSSimulator), which drives the
// SimGEN simulator.
namespace Miroria.Drivers.GPSSimulator
{
    public partial class GPSSimulator
    {
    }
}
