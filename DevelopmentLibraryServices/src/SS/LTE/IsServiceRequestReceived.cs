/*
 * COM-visible, browsable wrapper around ServiceRequested with no behaviour of its own; the
 * constructor passes the LTE instance to the base class and then stores it again.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevelopmentLibraryServices.SS.LTE
{
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true), System.Runtime.InteropServices.ComVisible(true), System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual), Serializable]
    public class IsServiceRequestReceived : ServiceRequested
    {
        public IsServiceRequestReceived(LTE instance)
            : base(instance)
        {
            LTERef = instance;
        }
    }
}
