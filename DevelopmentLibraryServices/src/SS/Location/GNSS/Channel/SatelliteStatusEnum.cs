namespace DevelopmentLibraryServices.SS.Location.GNSS.Channel
{
    /// <summary>
    /// Enumeration of GNSS channel constellation status. 
    /// </summary>
    public enum SatelliteStatusEnum
    {
        /// <summary>
        /// Satellite Constellation Status = off
        /// </summary>
        OFF,
        /// <summary>
        /// Satellite Constellation Status = on
        /// </summary>
        ON
    }
}
