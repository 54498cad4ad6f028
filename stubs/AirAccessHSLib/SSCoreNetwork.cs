// Stand-in for the SR3420 API's IP address parameter names (AirAccessHSLib) that the SS core
// network sets on the E2010's GGSN.
namespace AirAccessHSLib
{
    public enum AAHS_IP_ADDRESS_ENUM { AAHS_IPV4_UE_ADDR, AAHS_IPV4_UE_DNS_PRIM, AAHS_IPV4_UE_DNS_SEC, AAHS_IP_GGSN_PRIMARY_DNS_IPV6_ADDR, AAHS_IP_GGSN_SECONDARY_DNS_IPV6_ADDR }
}
