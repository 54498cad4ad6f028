using System;

namespace DevelopmentLibraryServices
{
    /// <summary>
    /// A step that queries results
    /// </summary>
    public interface IQueryStep : IStep, IElement
    {
        DLSResultEnum Query();

        /// <summary>
        /// In VSNCPDetails this stays true until a Query finds a VSNCP negotiation.
        /// </summary>
        bool Error
        {
            get;
        }

        DateTime TimeStamp
        {
            get;
        }

        string TimeStampAsString
        {
            get;
        }
    }
}
