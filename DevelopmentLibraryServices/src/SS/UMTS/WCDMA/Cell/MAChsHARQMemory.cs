using System;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// The cell's MAC-hs HARQ memory partitioning step (Cell.MAC.MAChsHARQMemory, shown as
    /// ConfigureMAChsHARQMemory). No caller sets a partitioning value, so it has none to send and
    /// Commit commits only its elements.
    /// </summary>
    [Serializable()]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class MAChsHARQMemory : BaseConfigurationStep
    {
        [NonSerialized()]
        internal Cell CellRef = null;

        public MAChsHARQMemory(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }
    }
}
