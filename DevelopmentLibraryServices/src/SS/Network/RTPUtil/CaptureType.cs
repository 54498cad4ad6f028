using System;

namespace DevelopmentLibraryServices.SS.Network.RTPUtil
{
    /// <summary>
    /// Type of capture enumeration  
    /// </summary>
    public enum CaptureType
    {
        /// <summary>
        /// Local capture 
        /// </summary>
        Local = 0,
        /// <summary>
        /// Remote capture (using RemoteRTPUtil)
        /// </summary>
        Remote = 1
    }
}
