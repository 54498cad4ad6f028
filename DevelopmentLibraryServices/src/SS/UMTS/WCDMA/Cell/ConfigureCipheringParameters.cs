using System;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Class for Configure the Parameters that are used for Ciphering the Data
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ConfigureCipheringParameters : CipheringParameters
    {
        /// <summary>
        /// Constructor for the ConfigureCipheringParameters
        /// </summary>
        /// <param name="instance">Reference Pointer to the cell object<see cref="Cell"/></param>
        public ConfigureCipheringParameters(Cell instance) : base(instance)
        {
            // CellRef is assigned again after the base constructor has received the same cell, so
            // this subclass adds only the COM and designer attributes over CipheringParameters.
            CellRef = instance;
        }
    }
}
