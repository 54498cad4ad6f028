/*
 * Defines a server action enum and a request that carries the action, a Name and a Timeout.
 */
using System;

namespace DorteRa.Athena.Classes {
    /// <summary>
    /// Unknown is 0, so a request built with the empty constructor carries Unknown until Status is
    /// set.
    /// </summary>
    public enum AthenaServerStatus {
        Unknown,
        Start,
        Stop,
        Restart,
        RequestStatus
    }

    public class AthenaStatusServiceRequestV1 {
        public AthenaServerStatus Status;
        public string Name = "";
        /// <summary>
        /// Defaults to 5000 with the empty constructor; the three-argument constructor overwrites
        /// it.
        /// </summary>
        public Int32 Timeout = 5000;

        public AthenaStatusServiceRequestV1() {
        }

        public AthenaStatusServiceRequestV1(AthenaServerStatus Status, string Name, int Timeout) {
            this.Status = Status;
            this.Name = Name;
            this.Timeout = Timeout;
        }
    }
}
