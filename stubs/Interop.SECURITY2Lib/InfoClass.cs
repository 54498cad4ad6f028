// Stand-in for SECURITY2Lib.InfoClass (Interop.SECURITY2Lib.dll, the COM library that reads the
// station's security key and decodes TestStand feature passwords). No key is attached here: the
// serial number stays 0 and no password is decoded, so the licence check refuses.
namespace SECURITY2Lib
{
    public interface Info
    {
        void GetSerialNum(ref uint serialNumber);
        void GetASAAppInfo2(string password, ref ushort vendorId, ref ushort passwordFid, ref ushort dateOfRelease, ref ushort featureId);
    }

    public class InfoClass : Info
    {
        /// <summary>No security key: the serial number is left as given (0).</summary>
        public void GetSerialNum(ref uint serialNumber)
        {
        }

        /// <summary>No key to decode with: the outputs are left as given.</summary>
        public void GetASAAppInfo2(string password, ref ushort vendorId, ref ushort passwordFid, ref ushort dateOfRelease, ref ushort featureId)
        {
        }
    }
}
