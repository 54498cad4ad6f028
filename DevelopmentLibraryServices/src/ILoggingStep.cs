using System.Collections;

namespace DevelopmentLibraryServices
{
    /// <summary>
    /// A step that starts and stops logging
    /// </summary>
    public interface ILoggingStep : IStep
    {
        /// <summary>
        /// An untyped Hashtable, so keys and values are not checked at compile time.
        /// </summary>
        Hashtable Options
        {
            get;
            set;
        }

        DLSResultEnum StartLogging();
        DLSResultEnum StopLogging();
    }
}
