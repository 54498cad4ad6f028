using System;

namespace DevelopmentLibraryServices.SS.C2K {
    /// <summary>
    /// Returns the result of a previous DLS.SS.C2K.AttachToPDN step.
    /// </summary>
    [System.Serializable, System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always), System.ComponentModel.Browsable(true), System.Runtime.InteropServices.ComVisible(true)]
    public class GetAttachToPDNDetails : AttachToPDNDetails
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="instance"></param>
        public GetAttachToPDNDetails(DLSMain instance) : base(instance) { }
    }
}
