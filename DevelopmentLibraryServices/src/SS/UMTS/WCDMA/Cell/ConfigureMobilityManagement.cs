/*
 * Exposes the cell's mobility settings (PLMN codes, area codes, update timers) as a COM-visible,
 * browsable class; defaults and committing to the instrument come entirely from the base class.
 */
using System;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Mobility Management class.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Browsable(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class ConfigureMobilityManagement : MobilityManagement
    {
        /// <summary>
        /// Constructor for new instantiation
        /// </summary>
        /// <param name="instance"></param>
        public ConfigureMobilityManagement(Cell instance)
            : base(instance)
        {
            // The base constructor has already set this same field before running InitializeVars,
            // which reads it.
            CellRef = instance;
        }
    }
}
