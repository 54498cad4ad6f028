namespace DevelopmentLibraryServices.SS.Location.PositionEngine
{
    /// <summary>
    /// Defines the service interaction method
    /// </summary>
    public enum ServiceInteractionTypesEnum
    {
        /// <summary>
        /// Service Interaction - None
        /// </summary>
        Interaction_None = 0,
        /// <summary>
        /// Service Interaction - IRAT
        /// </summary>
        Interaction_IRAT = 1,
        /// <summary>
        /// Service Interaction - UP to CP
        /// </summary>
        Interaction_UPtoCP = 2
    };
}
