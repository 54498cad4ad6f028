/*
 * Makes CellTimingDelay a browsable, COM-visible step. The base constructor already stores the PHY
 * and initializes defaults, and this constructor then assigns PHYRef once more.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Configures Cell Timing Delay of eNodeB
    /// </summary>
    [Serializable]
    [Browsable(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureCellTimingDelay : CellTimingDelay
    {
        public ConfigureCellTimingDelay(PHY instance)
            : base(instance)
        {
            PHYRef = instance;
        }
    }
}
