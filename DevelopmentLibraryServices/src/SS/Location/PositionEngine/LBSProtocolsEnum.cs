/*
 * Protocol choices numbered implicitly 0 to 9 by member order, with NONE last at 9.
 */
namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    public enum LBSProtocolsEnum
    {
        RRLP_CP,
        RRC_CP,
        RRLP_SUPLV1,
        RRC_SUPLV1,
        RRLP_SUPLV2,
        RRC_SUPLV2,
        LPP_CP,
        LPP_SUPLV1,
        LPP_SUPLV2,
        NONE
    }
}
