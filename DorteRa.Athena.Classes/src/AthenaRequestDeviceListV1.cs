/*
 * Has no fields or members, so an instance carries no data beyond its type.
 */
namespace DorteRa.Athena.Classes {
    public class AthenaRequestDeviceListV1 {
    }
}
