/*
 * Exposes the RRC connection reject configuration step to COM clients and property editors as a
 * visible, serializable class. It adds no behaviour of its own: the constructor hands the eNodeB
 * to the base step, which sets up defaults, and then stores the same reference again.
 */
namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{

    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;


    /// <summary>
    /// DevLib Step for Customize RRC Connection Rejection configuration
    /// </summary>
 
	[ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
	[Browsable(true)]
	[EditorBrowsable(EditorBrowsableState.Always)]
	[Serializable]
	public class ConfigureRRCConnectionRejectConfiguration : CustomizeRRCConnectionRejectConfiguration
	{
        public ConfigureRRCConnectionRejectConfiguration(eNodeB instance)
            : base(instance)
        {
            this.eNodeBRef = instance;
        }
    }
}  // ConfigureRRCConnectionRejectConfiguration
