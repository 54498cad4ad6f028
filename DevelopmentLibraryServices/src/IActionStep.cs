namespace DevelopmentLibraryServices
{
    /// <summary>
    /// A step that performs an action
    /// </summary>
    public interface IActionStep : IStep, IElement
    {
        /// <summary>
        /// Runs the action and reports its outcome through DLSResultEnum, where zero means success.
        /// </summary>
        DLSResultEnum Invoke();
    }
}
