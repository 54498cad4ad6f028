/*
 * Text encoding choice with fixed codes: UCS2 is 0, GSMDefault 1 and UTF8 2.
 */
namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    public enum EncodingTypesEnum
    {
        UCS2 = 0,
        GSMDefault = 1,
        UTF8 = 2
    }
}
