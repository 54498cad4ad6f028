namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Defines the supported TLS Cipher Suites. For more information on these cipher suites, 
    /// refer to 3GPP TS 36.508 
    /// </summary>
    public enum TlsCipherSuitesEnum
    {
        /// <summary>
        /// Codes 0 to 4 name single suites; SUITE_ANY_ABOVE (5) and SUITE_ANY (6) are wildcards
        /// rather than suites, so code that maps values to single suites must treat them
        /// separately.
        /// </summary>
        SUITE_TLS_RSA_WITH_AES_128_CBC_SHA = 0,
        SUITE_TLS_RSA_WITH_3DES_EDE_CBC_SHA = 1,
        SUITE_TLS_RSA_WITH_NULL_SHA = 2,
        SUITE_TLS_PSK_WITH_AES_128_CBC_SHA = 3,
        SUITE_TLS_PSK_WITH_3DES_EDE_CBC_SHA = 4,
        SUITE_ANY_ABOVE = 5,
        SUITE_ANY = 6
    }
}
