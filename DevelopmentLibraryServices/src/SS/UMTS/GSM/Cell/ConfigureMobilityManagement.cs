/*
 * Exposes a GSM cell's mobility-management settings as a public, COM-visible class. Its
 * constructor hands the cell to the base class, which sets defaults and marks every field dirty.
 */
using System;
using AirAccessHSLib;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]

    public class ConfigureMobilityManagement : MobilityManagement
    {
        public ConfigureMobilityManagement(Cell instance) : base (instance)
        {
            BTSRef = instance; 
        }
    }
}
