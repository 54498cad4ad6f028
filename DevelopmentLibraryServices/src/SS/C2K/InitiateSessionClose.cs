using System;
using Miroria.AirAccessLib30;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.C2K
{
    /// <summary>
    /// Closes all active sessions on the specified Access Network (eAN). 
    /// An eAN is identified by its index which can be between 1 and 2. 
    /// </summary>
    [System.Serializable, ClassInterface(ClassInterfaceType.AutoDual), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always), System.ComponentModel.Browsable(true), ComVisible(true)]
    public class InitiateSessionClose : CloseSession
    {
        /// <summary>
        /// Visible, COM-exposed name for CloseSession; behaviour is inherited unchanged.
        /// </summary>
        public InitiateSessionClose(DLSMain instance) : base(instance) { }
    }
}
