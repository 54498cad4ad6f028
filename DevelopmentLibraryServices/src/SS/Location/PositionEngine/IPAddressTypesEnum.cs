namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Identifies if the address is an IPv4 or IPv6 address
    /// </summary>
    public enum IPAddressTypesEnum
    {
        /// <summary>
        /// IP v4
        /// </summary>
        IPv4 = 0,
        /// <summary>
        /// IP v6
        /// </summary>
        IPv6 = 1
    }
}
