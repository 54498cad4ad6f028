/*
 * Position fix result codes, each with an explicit value from 0 to 8, so reordering members keeps
 * their codes. LocationAvailable is 0, the value of an unset field of this type.
 */
namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Identifies the position fix result codes
    /// </summary>
    public enum PositionFixResultsEnum
    {
        LocationAvailable = 0,
        CodePhaseMeasurementsAvailable = 1,
        SessionCompleted = 2,
        Timeout = 3,
        NotEnoughSatellites = 4,
        ProtocolError = 5,
        InProgress = 6,
        UnknownError = 7,
        NoClientConnection = 8
    }
}
