/*
 * Collects version strings, license validity, memory and disk sizes, a CPU serial number, option
 * flags, a status and error text.
 */
using System;

namespace DorteRa.Athena.Classes {
    public class AthenaSystemInfoResponseV1 {
        public string AthenaServerVersion = "";
        public string AthenaUtilsVersion = "";
        public string AthenaClassesVersion = "";
        public string AthenaCommonVersion = "";
        /// <summary>
        /// Null until assigned, so readers must check it before reading the option flags.
        /// </summary>
        public AthenaSystemOptionsV1 Options = null;
        public string ErrorMsg = "OK";
        public bool LicenseKeyValid = false;
        public int MemorySize = 0;
        public int HardDiskFreeSpace = 0;
        public int HardDiskSize = 0;
        public StatusEnum Status;
        public String CPU_SerialNumber = "";
    }
}
