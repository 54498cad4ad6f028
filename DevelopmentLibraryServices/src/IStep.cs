using System;

namespace DevelopmentLibraryServices
{
    /// <summary>
    /// Common members of every DLS step
    /// </summary>
    public interface IStep
    {
        int SyncTimeOut
        {
            get;
            set;
        }

        /// <summary>
        /// Write-only. Failure details are read back through LastException instead.
        /// </summary>
        bool RaiseException
        {
            set;
        }

        Exception LastException
        {
            get;
        }
    }
}
