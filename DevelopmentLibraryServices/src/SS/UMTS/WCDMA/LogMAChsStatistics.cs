/*
 * Exposes the MAChs statistics logging step as a public, browsable, COM-visible class. Its
 * constructor defers to the base constructor and then stores the WCDMA reference again.
 */
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    [System.Serializable]
    [System.Runtime.InteropServices.ComVisible(true), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always), System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual), System.ComponentModel.Browsable(true)]
    public class LogMAChsStatistics : MAChsStatistics
    {
        public LogMAChsStatistics(WCDMA instance) : base(instance) { WCDMARef = instance; }
    }
}
