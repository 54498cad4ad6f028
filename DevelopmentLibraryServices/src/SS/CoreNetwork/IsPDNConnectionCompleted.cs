/*
 * Exposes the PDNConnected check to COM clients and editors under the name
 * IsPDNConnectionCompleted, adding no behaviour of its own.
 */
using System;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    [
    System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
    System.Runtime.InteropServices.ComVisible(true),
    Serializable,
    System.ComponentModel.Browsable(true),
    System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)
    ]
    public class IsPDNConnectionCompleted : PDNConnected
    {
        #region Constructor
        public IsPDNConnectionCompleted(PDN instance)
            : base(instance)
        {
            // Stores the PDN this check reads, after the base constructor has run with the same
            // instance.
            PDNRef = instance;
        }
        #endregion
    }// Ends IsPDNConnectionCompleted

}// Ends DevelopmentLibraryServices.SS.CoreNetwork
