/*
 * The string constructor sets ServiceStatus, not the Status enum, which stays Unknown. ErrorMsg
 * starts as OK and ServiceStatus as Unknown.
 */
namespace DorteRa.Athena.Classes {
    public class AthenaStatusServiceResponseV1 {
        public StatusEnum Status;
        public string ServiceStatus = "Unknown";
        public string ErrorMsg = "OK";

        public AthenaStatusServiceResponseV1() {
        }

        public AthenaStatusServiceResponseV1(string Status) {
            ServiceStatus = Status;
        }
    }
}
