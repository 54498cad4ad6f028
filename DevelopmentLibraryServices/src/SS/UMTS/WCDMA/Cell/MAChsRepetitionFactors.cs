using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// The cell's MAC-hs repetition factors step (Cell.MAC.MAChsRepetitionFactors, shown as
    /// ConfigureMAChsRepetitionFactors). No caller sets a factor, so it has none to send and
    /// Commit commits only its elements.
    /// </summary>
    [Serializable()]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class MAChsRepetitionFactors : BaseConfigurationStep
    {
        [NonSerialized()]
        internal Cell CellRef = null;

        public MAChsRepetitionFactors(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }
    }

    [Serializable]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureMAChsRepetitionFactors : MAChsRepetitionFactors
    {
        public ConfigureMAChsRepetitionFactors(Cell instance) : base(instance) { CellRef = instance; }
    }
}
