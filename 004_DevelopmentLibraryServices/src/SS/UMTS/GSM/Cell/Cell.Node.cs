using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    /// <summary>
    /// One GSM cell (DLSMain.SS.UMTS.GSM.Cell[i]), the GERAN NE's BTS i+1, and its steps.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Cell : BaseConfigurationStep
    {
        [NonSerialized]
        internal GSM GSMRef;

        internal int BTSIndex;

        public Cell(GSM instance, int index)
        {
            GSMRef = instance;
            BTSIndex = index;
            InitializeVars();
        }

        /// <summary>A full cell carries traffic; the other cells only broadcast.</summary>
        public bool IsFullCell
        {
            get { return BTSIndex < 2; }
        }
    }
}
