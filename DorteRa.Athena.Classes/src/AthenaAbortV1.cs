/*
 * Carries the ActionID of an action to abort; the parameterless constructor leaves ActionID at 0.
 */
using System;

namespace DorteRa.Athena.Classes {
    public class AthenaAbortV1 {
        public Int32 ActionID;

        public AthenaAbortV1(Int32 ActionId) {
            ActionID = ActionId;
        }

        public AthenaAbortV1() {
            
        }
    }
}
