namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Defines the thread-safe supported Tls library providers  
    /// </summary>
    public enum TlsLibraryEnum
    {
        /// <summary>
        /// GnuTls
        /// </summary>
        GnuTls = 0,
        /// <summary>
        /// mentalis.org
        /// </summary>
        OrgMentalis = 1
    }
}
