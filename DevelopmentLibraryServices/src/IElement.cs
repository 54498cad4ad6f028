namespace DevelopmentLibraryServices
{
    /// <summary>
    /// Exposes the elements held by a step
    /// </summary>
    public interface IElement
    {
        /// <summary>
        /// Typed as object[] so elements of any type share one accessor.
        /// </summary>
        object[] Elements
        {
            get;
        }
    }
}
