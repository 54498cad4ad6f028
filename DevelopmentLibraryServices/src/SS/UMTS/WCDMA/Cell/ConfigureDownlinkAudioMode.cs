using System;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// This class is used to set the audio mode of the cell on the emulator.
    /// en:|high|normal|group UMTS|Commands|interfaces|WCDMA|Cell;DLS3.SS.UMTS.WCDMA.Cell|ms-help://80/ms-help/environment/scripting/DTSL_UMTS_WCDMA_Cell_Downlink_Audio_Mode_Downlink_Audio_Mode_Class.htm;|Opens the Web page for the Downlink_Audio_Mode class.|1;
    /// </summary>//en
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    [Serializable]
    public class ConfigureDownlinkAudioMode : DownlinkAudioMode
    {
        /// <summary>
        /// a constructor which initializes the object state
        /// </summary>
        /// <param name="instance">holds the handle to the cell object</param>
        public ConfigureDownlinkAudioMode(Cell instance)
            : base(instance)
        {
            // The base constructor has already assigned CellRef, so this repeats that assignment.
            CellRef = instance;
        }
    }
}
