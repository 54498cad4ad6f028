namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Defines the TLS version of the HMAC Hash  
    /// </summary>
    public enum TlsVerHMACHashEnum
    {
        /// <summary>
        /// Explicit codes 0 and 1 keep each hash choice fixed.
        /// </summary>
        SHA1 = 0,
        SHA256 = 1
    }
}
