namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Enumeration of TCP socket server type.
    /// </summary>
    public enum PositionServerTypeEnum
    {
        /// <summary>
        /// "SSE" server
        /// </summary>
        SSE,
        /// <summary>
        /// "QPoint" server
        /// </summary>
        QPoint
    }
}
