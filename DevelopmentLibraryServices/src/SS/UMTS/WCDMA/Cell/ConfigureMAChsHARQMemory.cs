using System;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Class for Configure the Memory Partitioning Scheme for Multiplexing of Logical Channels
    /// </summary>
    [Serializable]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ConfigureMAChsHARQMemory : MAChsHARQMemory
    {
        /// <summary>
        /// Constructor for the ConfigureMAChsHARQMemory
        /// </summary>
        /// <param name="instance">Reference Pointer to the cell object<see cref="Cell"/></param>
        public ConfigureMAChsHARQMemory(Cell instance) : base(instance) 
        {
            // CellRef is assigned again after the base constructor has received the same cell; the
            // class exists to expose MAChsHARQMemory through COM with dual interface.
            CellRef = instance;
        }
    }
}
