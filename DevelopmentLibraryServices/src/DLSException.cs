using System;
using System.Runtime.Serialization;

namespace DevelopmentLibraryServices
{
    /// <summary>
    /// Exception raised by DLS steps, platforms and instruments. Extra arguments after the
    /// message are appended to it, separated by commas.
    /// </summary>
    [Serializable]
    public class DLSException : Exception
    {
        public DLSException()
        {
        }

        public DLSException(string message)
            : base(message)
        {
        }

        public DLSException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        /// <summary>
        /// Args are appended after the message: ("Timeout", 5, "ms") gives "Timeout 5, ms". A
        /// single Exception argument binds to the (string, Exception) overload instead, so it
        /// becomes the inner exception and is not appended.
        /// </summary>
        public DLSException(string message, params object[] args)
            : base(Compose(message, args))
        {
        }

        /// <summary>
        /// A null inner exception gives a null message, for which Exception supplies its default
        /// text.
        /// </summary>
        public DLSException(Exception innerException)
            : base(innerException == null ? null : innerException.Message, innerException)
        {
        }

        public DLSException(Exception innerException, params object[] args)
            : base(Compose(innerException == null ? null : innerException.Message, args), innerException)
        {
        }

        /// <summary>
        /// Needed so the [Serializable] exception can be rebuilt when it crosses a serialization
        /// boundary.
        /// </summary>
        protected DLSException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        static string Compose(string message, object[] args)
        {
            // Null or empty args leave the message unchanged. Convert.ToString turns a null
            // element into an empty string, so "x" with args {null, 1} yields "x , 1".
            if (args == null || args.Length == 0)
                return message;
            string[] parts = new string[args.Length];
            for (int i = 0; i < args.Length; i++)
                parts[i] = Convert.ToString(args[i]);
            return message + " " + string.Join(", ", parts);
        }
    }

    /// <summary>
    /// An error reported by a step.
    /// </summary>
    [Serializable]
    public class DLSError : DLSException
    {
        public DLSError(string message) : base(message) { }
        public DLSError(string message, Exception innerException) : base(message, innerException) { }
        /// <summary>
        /// Formats the args the same way as Compose: ("Failed", ex, 3) gives "Failed 3" with ex as
        /// the inner exception; with no args the message is unchanged.
        /// </summary>
        public DLSError(string message, Exception innerException, params object[] args) : base(message + (args.Length > 0 ? " " + string.Join(", ", Array.ConvertAll(args, Convert.ToString)) : ""), innerException) { }
        public DLSError(string message, params object[] args) : base(message, args) { }
        public DLSError(Exception innerException) : base(innerException) { }
        protected DLSError(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }

    /// <summary>
    /// A warning reported by a step.
    /// </summary>
    [Serializable]
    public class DLSWarning : DLSException
    {
        public DLSWarning(string message) : base(message) { }
        public DLSWarning(string message, Exception innerException) : base(message, innerException) { }
        public DLSWarning(string message, params object[] args) : base(message, args) { }
        protected DLSWarning(SerializationInfo info, StreamingContext context) : base(info, context) { }
    }
}
