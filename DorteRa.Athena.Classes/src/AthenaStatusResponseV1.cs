/*
 * Reports a StatusEnum for an ActionID. ErrorMsg starts as OK and neither constructor changes it,
 * so it reads OK unless assigned.
 */
using System;

namespace DorteRa.Athena.Classes {
    public class AthenaStatusResponseV1 {
        public Int32 ActionID;
        public StatusEnum Status;
        public String ErrorMsg = "OK";

        public AthenaStatusResponseV1() { }

        public AthenaStatusResponseV1(Int32 ActionId, StatusEnum Status) {
            ActionID = ActionId;
            this.Status = Status;
        }
    }
}
