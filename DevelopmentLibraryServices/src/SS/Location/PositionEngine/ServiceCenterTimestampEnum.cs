/*
 * Selects GPS time (0) or PC time (1) as the service center timestamp.
 */
namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    public enum ServiceCenterTimestampEnum
    {
        GPSTime = 0,
        PCTime = 1
    }
}
