/*
 * A distinct Exception subclass whose three constructors pass any message and inner exception to
 * the base class, so callers can catch it apart from other exceptions.
 */
using System;

namespace DorteRa.Athena.Exceptions {
    public class AthenaServerException : Exception {

        public AthenaServerException() {}

        public AthenaServerException(string message) : base(message) {}

        public AthenaServerException(string message, Exception inner) : base(message, inner) {}
    }
}
