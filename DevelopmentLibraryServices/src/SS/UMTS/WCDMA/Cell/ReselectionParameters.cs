using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// The cell's ReselectionParameters step (RRC.ReselectionParameters): the cell selection and
    /// reselection information elements of SIB3, written one per commit as SIB3 writes them.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class ReselectionParameters : SIB3
    {
        public ReselectionParameters(Cell instance)
            : base(instance)
        {
        }
    }

    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureReselectionParameters : ReselectionParameters
    {
        public ConfigureReselectionParameters(Cell instance)
            : base(instance)
        {
            base.CellRef = instance;
        }
    }
}
