using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// The RLC layer of one WCDMA cell (DLSMain.SS.UMTS.WCDMA.Cell[i].RLC): its acknowledged-mode
    /// and ciphering parameters.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class RLC : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell CellRef;

        private AMParameters m_AMParameters;
        private ConfigureCipheringParameters m_ConfigureCipheringParameters;

        public RLC(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_AMParameters = new AMParameters(CellRef);
            m_ConfigureCipheringParameters = new ConfigureCipheringParameters(CellRef);
        }

        [Element(1)]
        public AMParameters AMParameters { get { return m_AMParameters; } }

        [Element(2)]
        public ConfigureCipheringParameters ConfigureCipheringParameters { get { return m_ConfigureCipheringParameters; } }
        public CipheringParameters CipheringParameters { get { return m_ConfigureCipheringParameters; } }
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
