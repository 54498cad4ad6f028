/*
 * Exposes the FRC test-mode configuration step as a public, browsable, COM-visible class. Its
 * constructor runs the base constructor, which loads the defaults and marks the step dirty, and
 * then stores the cell again.
 */
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    [System.Serializable]
    [System.Runtime.InteropServices.ComVisible(true), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always), System.ComponentModel.Browsable(true), System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ConfigureTestModeFRCConfiguration : TestModeFRCConfiguration
    {
        public ConfigureTestModeFRCConfiguration(Cell instance) : base(instance)
        {
            CellRef = instance;
        }
    }
}
