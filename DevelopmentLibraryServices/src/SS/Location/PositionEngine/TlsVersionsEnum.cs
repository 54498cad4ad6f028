namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Defines the supported TLS versions  
    /// </summary>
    public enum TlsVersionsEnum
    {
        /// <summary>
        /// VER_AUTO (2) picks no fixed version, unlike codes 0 and 1.
        /// </summary>
        VER_TLS1_0 = 0,
        VER_TLS1_1 = 1,
        VER_AUTO = 2
    }
}
