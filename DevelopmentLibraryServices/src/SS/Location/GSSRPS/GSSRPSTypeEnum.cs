namespace DevelopmentLibraryServices.SS.Location.GSSRPS
{
    /// <summary>
    /// GSSRPS channel rf input type. 
    /// <remarks>NOT USED</remarks>
    /// </summary>
    public enum GSSRPSTypeEnum
    {
        /// <summary>
        /// GSS6400 
        /// </summary>
        GSS6400,
        /// <summary>
        /// GSS6425 
        /// </summary>
        GSS6425
    }
}
