using System;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// The cell's RLC ciphering parameters step (RLC.CipheringParameters), hidden behind
    /// ConfigureCipheringParameters. Written from its callers, which only make it and reach it.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class CipheringParameters : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell CellRef = null;

        public CipheringParameters(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }
    }
}
