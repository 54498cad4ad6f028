/*
 * Pairs an ActionID with a StatusEnum result; the empty constructor leaves ActionID at 0 and
 * Status at Unknown, the enum's zero value.
 */
using System;

namespace DorteRa.Athena.Classes {
    public class AthenaAckV1 {
        public Int32 ActionID;
        public StatusEnum Status;

        public AthenaAckV1() {
        }

        public AthenaAckV1(Int32 ActionId, StatusEnum Status) {
            ActionID = ActionId;
            this.Status = Status;
        }
    }
}
