/*
 * Makes DPCHGains visible to COM and editor browsing through an auto-dual class interface and adds
 * no behaviour. The constructor hands the cell to the base, which loads the default gains and
 * marks them dirty.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AirAccessHSLib;
using DevelopmentLibraryServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ComVisible(true)]
    [System.ComponentModel.Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureDPCHGains : DPCHGains
    {
        public ConfigureDPCHGains(Cell instance)
            : base(instance)
        {
            base.CellRef = instance;
        }
    }
}
