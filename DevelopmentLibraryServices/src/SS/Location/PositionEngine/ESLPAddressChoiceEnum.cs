/*
 * Selects the IP address form (0) or FQDN form (1) for an ESLP address.
 */
namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    public enum ESLPAddressChoiceEnum
    {
        IPAddress = 0,
        FQDN = 1
    }
}
