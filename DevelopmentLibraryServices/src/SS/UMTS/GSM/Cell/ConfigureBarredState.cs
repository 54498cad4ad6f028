using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    /// <summary>
    /// COM-visible, browsable form of BarredState for scripts. All behaviour is inherited.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Always)] // Display this method to IntelliSense
    [Browsable(true)] // Display this Class on Library Browser.
    public class ConfigureBarredState:BarredState
    {
        /// <constructor>
        /// Constructor. Instantiates an instance of the class. 
        /// </constructor>
        public ConfigureBarredState(Cell instance)
            : base(instance)
        {
            // This repeats the assignment the base constructor has already made.
            BTSRef = instance;
        }
    }
}
