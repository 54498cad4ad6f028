using System;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// This class sets the individual gains for each of the common physical channels.
    /// en:|high|normal|group UMTS|Commands|interfaces|WCDMA|Cell;DLS3.SS.UMTS.WCDMA.Cell|ms-help://80/ms-help/environment/scripting/DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Class.htm;|Opens the Web page for the Common_Physical_Channel_Gains class.|1;DLS3.SS.UMTS.WCDMA.Cell.Configure|DLS3.SS.UMTS.WCDMA.ObsoletedByReceiveCommand;
    /// </summary>//en
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    [Serializable]

    public class ConfigureCommonPhysicalChannelGains: CommonPhysicalChannelGain
    {
        /// <summary>
        /// This is a constructor of class ConfigureCommonPhysicalChannelGains. This is used to create an instance of this class by the factory. Do not use this constructor in scripting.
        /// en:|high|normal|[Example]This is a constructor of class ConfigCellCommonPhysicalChannelGains. This is used to create an instance of this class by the factory. Do not use this constructor in scripting.;FILE:DTSL_UMTS_WCDMA_Cell_Common_Physical_Channel_Gains_Common_Physical_Channel_Gains_Constructors_and_Properties.htm|Opens the Web page for Common_Physical_Channel_Gains->Constructors_and_Properties.|1|en|normal
        /// </summary>//en
        /// <param name="instance">Refers to the Cell object.</param>//en
        public ConfigureCommonPhysicalChannelGains(Cell instance) : base(instance)
        {
            // The base constructor has already set CellRef, so this repeats that assignment.
            this.CellRef = instance;
        }//en
    }
}
