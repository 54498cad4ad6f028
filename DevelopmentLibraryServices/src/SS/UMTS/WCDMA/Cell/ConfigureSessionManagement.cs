#region Using Directives
using System;
using DevelopmentLibraryServices;
using System.ComponentModel;
#endregion
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Used to Configure the Session Management Method. 
    /// This can be called as early as before the cal file the load. 
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    #region Public Methods and Operators
    //<DLSCRIPT_CLASS_ATTRIBUTES>
    [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always)]
    [global::System.ComponentModel.Browsable(true)]
    [global::System.Runtime.InteropServices.ComVisible(true)]
    //</DLSCRIPT_CLASS_ATTRIBUTES>
    //<DLSCRIPT_CLASS_METHODS>
    //</DLSCRIPT_CLASS_METHODS>
    #endregion
    public class ConfigureSessionManagement : SessionManagement
    {
        /// <summary>
        /// Passes the cell to the base and also stores it in CellRef, so code in this class can
        /// reach the cell without going through the base.
        /// </summary>
        public ConfigureSessionManagement(Cell instance):base(instance)
        {
            //<DLSCRIPT_STREAMING_CONSTRUCTOR_HEADER ID="RFLibrary_9_WCDMA_ConfigureSessionManagement_1">
            //</DLSCRIPT_STREAMING_CONSTRUCTOR_HEADER>
            this.CellRef=instance;
            //<DLSCRIPT_STREAMING_CONSTRUCTOR_FOOTER>
            //</DLSCRIPT_STREAMING_CONSTRUCTOR_FOOTER>
      }

        //<DLSCRIPT_STREAMING_PVT_ATTRIBS>

            //</DLSCRIPT_STREAMING_PVT_ATTRIBS>
            //<DLSCRIPT_STREAMING_PVT_OPERATIONS>

            //</DLSCRIPT_STREAMING_PVT_OPERATIONS>
            //<DLSCRIPT_STREAMING_PROPERTY_OPERATIONS>


                //</DLSCRIPT_STREAMING_PROPERTY_OPERATIONS>
    }
}
