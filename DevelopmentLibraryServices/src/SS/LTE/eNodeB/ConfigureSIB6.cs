/*
 * Exposes SIB6 configuration under a browsable, COM-visible name. Its constructor defers to SIB6
 * and then stores the same eNodeB reference the base already set.
 */
using System;

using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

using eAirAccess;
using eAirAccess.API;


namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    [Serializable()]
    public class ConfigureSIB6 : SIB6
    {
       

        public ConfigureSIB6(eNodeB instance)
            : base(instance)
        {
            eNodeBRef = instance;
        }
    }
}
