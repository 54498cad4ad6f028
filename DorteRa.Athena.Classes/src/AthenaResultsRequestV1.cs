/*
 * Carries the ActionID whose results are requested; the empty constructor leaves it at 0.
 */
using System;

namespace DorteRa.Athena.Classes {
    public class AthenaResultsRequestV1 {
        public Int32 ActionID;
        public AthenaResultsRequestV1() { }
        public AthenaResultsRequestV1(int ActionId) {
            ActionID = ActionId;
        }
    }
}
