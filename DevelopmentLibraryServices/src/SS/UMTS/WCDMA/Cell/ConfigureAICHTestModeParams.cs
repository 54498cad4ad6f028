using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// The cell's AICH test-mode step (RRC.ConfigureAICHTestModeParams). Written from its callers,
    /// RRC and DLSUtilities' RRC object getter, which build it, hand it out and commit it; none of
    /// them sets a parameter of it, so it holds none and its Commit has nothing to send.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureAICHTestModeParams : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell CellRef = null;

        public ConfigureAICHTestModeParams(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }

        public override DLSResultEnum Commit()
        {
            return DLSResultEnum.DLS_SUCCESS;
        }
    }
}
