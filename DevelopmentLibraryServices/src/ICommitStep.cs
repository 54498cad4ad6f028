namespace DevelopmentLibraryServices
{
    /// <summary>
    /// A step that commits a configuration
    /// </summary>
    public interface ICommitStep : IStep, IElement
    {
        /// <summary>
        /// Implementations such as ConfigureHSGWFailureScenario write only settings changed since
        /// their last Commit.
        /// </summary>
        DLSResultEnum Commit();
    }
}
