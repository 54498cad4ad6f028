/*
 * Declares an internal, hidden logging step that adds nothing beyond a parameterless constructor.
 */
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    using System;
    using System.ComponentModel;

    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    internal class RRCStateChangeQueue : BaseLoggingStep
    {
        public RRCStateChangeQueue()
        {
        }
    }
}
