/*
 * Names four search directions with fixed codes 0 to 3; the enum is internal by default.
 */
namespace DevelopmentLibraryServices.Instruments
{
    enum SearchOrderEnum
    {
        FIRST = 0,
        LAST = 1,
        NEXT = 2,
        PREVIOUS = 3
    }
}
