/*
 * Holds a LicenseKey string, empty by default, and a small InfoItems enum whose default is NotSet.
 */
using System;

namespace DorteRa.Athena.Classes {
    public class AthenaSystemInfoRequestV1 {
        public String LicenseKey = "";
    }

    public enum InfoItems {
        NotSet,
        System
    }
}
