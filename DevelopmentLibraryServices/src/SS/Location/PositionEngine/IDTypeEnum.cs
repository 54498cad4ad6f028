/*
 * Identifier kinds with fixed codes 0 to 7, from logicalName through imsPublicIdentity.
 */
namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    public enum IDTypeEnum
    {
        logicalName = 0,
        emailAddr = 1,
        msisdn = 2,
        url = 3,
        sipURL = 4,
        min = 5,
        mdn = 6,
        imsPublicIdentity = 7
    }
}
