/*
 * Carries the ActionID whose status is asked for; the empty constructor leaves it at 0.
 */
using System;

namespace DorteRa.Athena.Classes {
    public class AthenaStatusRequestV1 {
        public Int32 ActionID;
        public AthenaStatusRequestV1() { }
        public AthenaStatusRequestV1(Int32 ActionId) {
            ActionID = ActionId;
        }
    }
}
