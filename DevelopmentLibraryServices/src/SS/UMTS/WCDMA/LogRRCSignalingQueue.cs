/*
 * Exposes the RRC signaling queue as a public, browsable, COM-visible class. Its constructor
 * passes the DLSMain instance to the base class and then also assigns it to DLSRef.
 */
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    [System.Serializable]
    [System.Runtime.InteropServices.ComVisible(true), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always), System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual), System.ComponentModel.Browsable(true)]
    public class LogRRCSignalingQueue : RRCSignalingQueue
    {
        public LogRRCSignalingQueue(DLSMain instance)
            : base(instance)
        {
            DLSRef = instance;
        }
    }
}
