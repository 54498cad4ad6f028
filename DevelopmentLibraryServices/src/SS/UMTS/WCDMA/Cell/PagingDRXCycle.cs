using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// The cell's PagingDRXCycle step (RRC.PagingDRXCycle): the paging DRX cycle is the CN domain
    /// DRX cycle length coefficient, broadcast in SIB1's CN domain information. WCDMA's
    /// ConfigureCNDRXCycleLength holds no parameter, so this step writes it as a SIB1 information
    /// element (SIBField, FieldValue, Occurrence), as SIB3 and SIB4 write theirs.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class PagingDRXCycle : SIBInformationElement
    {
        public PagingDRXCycle(Cell instance)
            : base(instance, AAHS_SIB_TYPE.SIB1)
        {
        }
    }

    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigurePagingDRXCycle : PagingDRXCycle
    {
        public ConfigurePagingDRXCycle(Cell instance)
            : base(instance)
        {
            base.CellRef = instance;
        }
    }
}
