#region Using Directives

using System;

#endregion

namespace DevelopmentLibraryServices.SS.UMTS
{
    #region Public Methods and Operators

    // <SUMMARY>
    // Indicates and sets barred cell in the emulator
    //
    // <DESCRIPTION>A list of cells can be barred, it depends on the number of cell enabled.
    // Cells are barred by a cell ID in a bit map, this is used for RRC connection and tracer.
    /// </DESCRIPTION>
    //
    //<USAGE>
    //  Usages
    //    Example@
    //    RF.BarredCellManager.BarredCellList = UMTS.UMTS_CELL_ID_BITMAP_ENUM.CELL2@
    //  Usages@
    //  Summary
    //  Defines values to bar cell
    //  Summary@
    //  Elements
    //  Elements@
    //  Attributes
    //  Available options:@
    //  UMTS.UMTS_CELL_ID_BITMAP_ENUM.CELL1
    //  UMTS.UMTS_CELL_ID_BITMAP_ENUM.CELL2
    //  UMTS.UMTS_CELL_ID_BITMAP_ENUM.CELL3
    //  UMTS.UMTS_CELL_ID_BITMAP_ENUM.CELL4
    //  UMTS.UMTS_CELL_ID_BITMAP_ENUM.CELL5
    //  UMTS.UMTS_CELL_ID_BITMAP_ENUM.CELL6
    //  UMTS.UMTS_CELL_ID_BITMAP_ENUM.CELL7
    //  UMTS.UMTS_CELL_ID_BITMAP_ENUM.CELL8
    //  UMTS.UMTS_CELL_ID_BITMAP_ENUM.CELL9
    //  UMTS.UMTS_CELL_ID_BITMAP_ENUM.NO_CELL
    //  UMTS.UMTS_CELL_ID_BITMAP_ENUM.ALL_CELLS
    //  Attributes@
    // 
    // (See section UMTS.)
    //</USAGE>
    #endregion
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    internal class BarredCellManager
    {
        #region Private Members

        [NonSerialized]
        internal UMTS UMTSRef;
        private UMTS.UMTS_CELL_ID_BITMAP_ENUM m_BarredCellList;
        private bool m_BarredCellList_IsDirty;

        #endregion

        #region Public Configurable Parameters

        /// <summary>
        /// A list of barred cell in a bit map. This is represented in HEX 
        /// </summary> 
        internal UMTS.UMTS_CELL_ID_BITMAP_ENUM BarredCellList
        {
            get
            {
                return this.m_BarredCellList;
            }
            set
            {
                // Assigning the current value again does not mark it dirty, so Commit sends
                // nothing for a repeated value.
                if (this.m_BarredCellList != value)
                {
                    this.m_BarredCellList = value;
                    this.m_BarredCellList_IsDirty = true;
                }
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="instance">Refrence to the UMTS Object</param>
        internal BarredCellManager(UMTS instance)
        {
            //<DLSCRIPT_STREAMING_CONSTRUCTOR_HEADER ID="RFLibrary_9_WCDMA_BarredCellManager_1">
            //</DLSCRIPT_STREAMING_CONSTRUCTOR_HEADER>
            this.UMTSRef = instance;
            this.InitializeVars();

            //<DLSCRIPT_STREAMING_CONSTRUCTOR_FOOTER>
            //</DLSCRIPT_STREAMING_CONSTRUCTOR_FOOTER>
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Initializes the variables declared in this class
        /// </summary>
        private void InitializeVars()
        {
            this.m_BarredCellList = UMTS.UMTS_CELL_ID_BITMAP_ENUM.NO_CELL;
            // Dirty from the start, so the first Commit sends NO_CELL to the emulator even if
            // nothing was set.
            this.m_BarredCellList_IsDirty = true;
        }
        #endregion

        #region Internal Method
        internal DLSResultEnum Commit()
        {
            DLSResultEnum status = DLSResultEnum.DLS_SUCCESS;
            try
            {
                AAHSWrapper WrapperObj = (AAHSWrapper)UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                if (WrapperObj.m_ControlApp != AAHSWrapper.AAHSControlApplicationEnum.AAHS)
                {
                    // When another control application is active, the call reports success without
                    // sending, and the dirty flag stays set.
                    return DLSResultEnum.DLS_SUCCESS;
                }
                AirAccessHSLib.AirAccessHSAPI AAHSAPI = (AirAccessHSLib.AirAccessHSAPI)WrapperObj.AAHS;
                if (m_BarredCellList_IsDirty)
                {
                    if (m_BarredCellList_IsDirty)
                    {
                        DLSMain.InstrumentAPITrace("AAHS.SetInterferenceCellsStates", (int)m_BarredCellList);
                        // The UMTS bitmap enum is cast straight to the instrument's enum, so both
                        // must keep the same bit values per cell.
                        AAHSAPI.SetInterferenceCellsStates((AirAccessHSLib.AAHS_CELL_ID_BITMAP_ENUM)m_BarredCellList);
                        m_BarredCellList_IsDirty = false;
                        // When nothing is dirty, nothing is sent and status stays DLS_SUCCESS.
                        status = DLSResultEnum.DLS_SUCCESS;
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message text is kept; the original exception is not attached.
                throw new DLSError("Error occurred during UMTS.BarredCellManager" + ex.Message);
            }

            return status;
        }
        internal DLSResultEnum Commit(UMTS.UMTS_CELL_ID_BITMAP_ENUM barredCells)
        {
            this.BarredCellList = barredCells;

            // Because the setter ignores an unchanged value, committing the current bitmap again
            // sends nothing and returns DLS_SUCCESS.
            return this.Commit();
        }
        #endregion


    }
}
