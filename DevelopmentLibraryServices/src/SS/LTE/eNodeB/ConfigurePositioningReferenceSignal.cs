/*
 * Publishes the positioning reference signal step to COM and editors under a visible name, with
 * all of its behaviour inherited from PositioningReferenceSignal.
 */
using System;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices;
using System.ComponentModel;
using DevelopmentLibraryServices.SS.LTE.eNodeB;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{     
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [ComVisible(true)]
    [Serializable]
    public class ConfigurePositioningReferenceSignal  : PositioningReferenceSignal
    {
        public ConfigurePositioningReferenceSignal(PHY instance) :base(instance)
        {
            // The base constructor has already stored this PHY and reset the defaults, so this
            // assignment sets PHYRef to the same instance.
            PHYRef = instance;
        }        
    };
}
