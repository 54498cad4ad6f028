/*
 * Selects IPv4 (0) or IPv6 (1) for an ESLP IP address.
 */
namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    public enum ESLPIPAddressTypesEnum
    {
        IPv4 = 0,
        IPv6 = 1
    }
}
