using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// One SIB4 information element of one emulated cell (RRC.SIB4); see SIBInformationElement.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class SIB4 : SIBInformationElement
    {
        /// <summary>
        /// The base does all the work; this class only fixes the SIB type to SIB4.
        /// </summary>
        public SIB4(Cell instance)
            : base(instance, AAHS_SIB_TYPE.SIB4)
        {
        }
    }

    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureSIB4 : SIB4
    {
        public ConfigureSIB4(Cell instance)
            : base(instance)
        {
            // The base constructor already received the instance; this repeats it.
            base.CellRef = instance;
        }
    }
}
