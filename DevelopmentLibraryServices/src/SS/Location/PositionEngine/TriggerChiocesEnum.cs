/*
 * Trigger choices with fixed codes: WAP_PUSH is 0, SMS 1, NO_WRAPPER 2 and UDP_PUSH 3.
 */
namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    public enum TriggerChiocesEnum
    {
        WAP_PUSH = 0,
        SMS = 1,
        NO_WRAPPER = 2,
        UDP_PUSH = 3
    };
}
