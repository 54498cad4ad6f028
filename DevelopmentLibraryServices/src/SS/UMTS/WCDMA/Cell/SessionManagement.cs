using System;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// The cell's session management step (NAS.SessionManagement), hidden behind
    /// ConfigureSessionManagement. Written from its callers, which only make it and reach it.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class SessionManagement : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell CellRef = null;

        public SessionManagement(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }
    }
}
