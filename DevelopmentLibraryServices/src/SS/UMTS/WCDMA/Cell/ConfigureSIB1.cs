/*
 * Makes SIB1 visible to COM and editor browsing through an auto-dual class interface. The
 * constructor hands the cell to the base, which loads the default edit without marking anything
 * dirty.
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
    [Browsable(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureSIB1 : SIB1
    {
        public ConfigureSIB1(Cell instance)
            : base(instance)
        {
            base.CellRef = instance;
        }
    }
}
