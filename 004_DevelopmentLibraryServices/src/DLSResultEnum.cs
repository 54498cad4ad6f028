namespace DevelopmentLibraryServices
{
    /// <summary>
    /// Result of a DLS step
    /// </summary>
    public enum DLSResultEnum
    {
        /// <summary>
        /// Zero is success. Steps start at DLS_ERROR and switch to success only on completion.
        /// </summary>
        DLS_SUCCESS = 0,
        DLS_ERROR = 1,
    }
}
