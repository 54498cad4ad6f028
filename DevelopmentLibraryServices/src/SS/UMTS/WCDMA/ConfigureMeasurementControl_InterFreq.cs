/*
 * Gives the inter-frequency measurement control a public, COM-visible and browsable type that adds
 * no members of its own. The constructor passes the WCDMA instance to the base class and then
 * stores it in WCDMARef again.
 */
#define Log
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    [Serializable, ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual), Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureMeasurementControl_InterFreq : MeasurementControl_InterFreq
    {
        public ConfigureMeasurementControl_InterFreq(WCDMA instance) : base(instance)
        {
            this.WCDMARef = instance;
        }
    }
}
