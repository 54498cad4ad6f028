/*
 * Describes one device: its network endpoint, identity strings, capability flags, MAC addresses
 * and supported commands. Strings start empty and lists start empty, so none is null unless
 * replaced.
 */
using System;
using System.Collections.Generic;

namespace DorteRa.Athena.Classes {
    public class AthenaDeviceV1 {

        public string IP_Address = "";
        public int Port;
        /// <summary>
        /// Set to the local-time tick count, in 100-nanosecond units, when the object is
        /// constructed, not when it is later used.
        /// </summary>
        public long LastAccessTick = DateTime.Now.Ticks;

        public string Name = "";
        public string Make = "";
        public string Model = "";
        public string OS_NAME = "";
        public string OS_Version = "";
        public string OS_SDK = "";
        public string ClientVersion = "";
        public string PhoneNumber = "";
        public bool Busy;
        public bool SupportsWiFI;
        public bool SupportsPhone;
        public bool IsResource;
        public List<string> MAC_AddressList = new List<string>();
        public string IMEI = "";
        public string IMSI = "";
        public string SerialNumber = "";
        public List<AthenaCommands> SupportedCommands = new List<AthenaCommands>();
    }
}
