namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Defines the transport type
    /// </summary>
    public enum TransportTypeEnum
    {
        /// <summary>
        /// Explicit codes 0 and 1 keep each transport type fixed.
        /// </summary>
        USERPLANE = 0,
        CONTROLPLANE = 1
    }
}
