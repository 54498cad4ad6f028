namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Values are sparse (1, 4, 7), so a cast from an arbitrary int may not match any member.
    /// </summary>
    public enum PositioningMethodEnum
    {
        /// <summary>
        /// GPS Only
        /// </summary>
        GPS = 1,
        /// <summary>
        /// GPS &amp; GLONASS
        /// </summary>
        GPSAndGLONASS = 4,

        /// <summary>
        /// GPS &amp; BDS
        /// </summary>
        GPSAndBDS = 7,
    }
}
