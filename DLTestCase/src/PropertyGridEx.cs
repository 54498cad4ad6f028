namespace DLTestCase
{
    /// <summary>
    /// The editor's property grid. It derives directly from PropertyGrid: the editor reaches
    /// PropertyGrid's own grid view through GetType().BaseType.
    /// </summary>
    public class PropertyGridEx : System.Windows.Forms.PropertyGrid
    {
    }
}
