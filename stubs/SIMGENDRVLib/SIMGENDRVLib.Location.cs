// Stand-in for the SimGEN simulator's COM driver library (SIMGENDRVLib interop): the vehicle,
// satellite system, file object and file option enums the SS.Location.GNSS steps name.
namespace SIMGENDRVLib
{
    public enum VehicleType { STATIONARY = 0, STATIC_TYPE = 0, MOBILE = 1, VEHICLE_MOBILE_STATION = 1, GPS = 1 }
    public enum SatSystemType { GPS, GLONASS }
    public enum ObjectType { Scenario, Sce, Aiding, OtBbSimulator }
    public enum Option { Disable, OpOff = Disable, Immediate, CompleteLoad, CompleteUnload }
}
