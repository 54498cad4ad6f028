namespace DevelopmentLibraryServices.SS.Location
{
    /// <summary>
    /// AirInterface enumeration
    /// </summary>
    public enum AirInterfaceEnum
    {
        /// <summary>
        /// GSM air interface
        /// </summary>
        SMLCGSM = 1,
        /// <summary>
        /// WCDMA air interface
        /// </summary>
        SMLCWCDMA = 2,
        /// <summary>
        /// LTE air interface
        /// </summary>
        SMLCLTE = 3,
        /// <summary>
        /// Wifi Protocol
        /// </summary>
        WIFIPROTOCOL = 4,
        /// <summary>
        /// Cellular Protocol
        /// </summary>
        CELLULARPROTOCOL = 5,
        /// <summary>
        /// Custom
        /// </summary>
        CUSTOM = 6
    }
}
