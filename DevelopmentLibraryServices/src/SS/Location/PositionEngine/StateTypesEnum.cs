/*
 * Session states with explicit codes 0 to 7; Idle is 0, so it is also the default value of this
 * type.
 */
namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    public enum StateTypesEnum
    {
        Idle = 0,
        Start = 1,
        ConnectingToPCF = 2,
        WaitForMSConnect = 3,
        WaitForMSUserPlaneBegin = 4,
        LocationSession = 5,
        Done = 6,
        Cancelled = 7
    }

}
