namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Identifies the position protocol type
    /// </summary>
    public enum ProtocolTypes
    {
        /// <summary>
        /// TIA801
        /// </summary>
        TIA801 = 0,
        /// <summary>
        /// RRC
        /// </summary>
        RRC = 1,
        /// <summary>
        /// RRLP
        /// </summary>
        RRLP = 2,
        /// <summary>
        /// LPP
        /// </summary>
        LPP = 3
    }
}
