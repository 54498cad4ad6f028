namespace DevelopmentLibraryServices.SS.Location.GNSS.Channel
{
    /// <summary>
    /// Enumeration of GNSS channel vehicle type. 
    /// </summary>
    public enum VehicleTypeEnum
    {
        /// <summary>
        /// VEHICLE_REFERENCE_RECEIVER
        /// </summary>
        VEHICLE_REFERENCE_RECEIVER,
        /// <summary>
        /// VEHICLE_MOBILE_STATION
        /// </summary>
        VEHICLE_MOBILE_STATION
    }
}
