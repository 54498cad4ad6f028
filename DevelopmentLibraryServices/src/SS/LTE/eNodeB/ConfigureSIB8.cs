/*
 * COM-visible, browsable wrapper around SIB8 with no behaviour of its own; the constructor passes
 * the eNodeB to the base class and stores it again.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
     [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true), EditorBrowsable(EditorBrowsableState.Always), Browsable(true), Serializable()]
    public class ConfigureSIB8 : SIB8
    {
        public ConfigureSIB8(eNodeB instance)
            : base(instance)
        {
            eNodeBRef = instance;
        }
    }
}
