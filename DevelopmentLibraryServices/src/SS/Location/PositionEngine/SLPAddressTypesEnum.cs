namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Identifies the address type
    /// </summary>
    public enum SLPAddressTypesEnum
    {
        /// <summary>
        /// IP Address
        /// </summary>
        IPAddress = 0,
        /// <summary>
        /// Fully Qualified Domain Name
        /// </summary>
        FQDN = 1
    }
}
