using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// The RLC layer of one WCDMA cell (DLSMain.SS.UMTS.WCDMA.Cell[i].RLC): its acknowledged-mode
    /// parameters.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class RLC : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell CellRef;

        private AMParameters m_AMParameters;

        public RLC(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_AMParameters = new AMParameters(CellRef);
        }

        [Element(1)]
        public AMParameters AMParameters { get { return m_AMParameters; } }
    }

    /// <summary>
    /// The step for the acknowledged-mode parameters of the cell's RLC (RLC.AMParameters). No caller sets
    /// a value on it, so it holds none to send and Commit commits only its elements.
    /// </summary>
    [Serializable]
    [Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class AMParameters : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell CellRef = null;

        public AMParameters(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }
    }

}
