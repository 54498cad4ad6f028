namespace DevelopmentLibraryServices.SS.Location.GNSS.Channel
{
    /// <summary>
    /// Enumeration of GNSS channel rf input type. 
    /// </summary>
    public enum SatelliteSystemTypeEnum
    {
        /// <summary>
        /// GPS constellation
        /// </summary>
        GPS,
        /// <summary>
        /// WAAS constellation
        /// </summary>
        WAAS,
        /// <summary>
        /// EGNOS constellation
        /// </summary>
        EGNOS,
        /// <summary>
        /// MSAS constellation
        /// </summary>
        MSAS ,
        /// <summary>
        /// GLONASS constellation
        /// </summary>
        GLONASS,
        /// <summary>
        /// GALILEO constellation
        /// </summary>
        GALILEO,
        /// <summary>
        /// GROUND_TX source
        /// </summary>
        GROUND_TX
    }
}
