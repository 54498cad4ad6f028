using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices
{
    /// <summary>
    /// The cell a UE is registered on, one bit per cell: the WCDMA cells as
    /// UMTS_CELL_ID_BITMAP_ENUM, the GSM cells from bit 16 (GSM.ConvertCellIdToBitmapInteger).
    /// </summary>
    [Flags]
    public enum UMTS_CELL_MAP_ENUM
    {
        None = 0,
        WCDMA_CELL1 = 0x1,
        WCDMA_CELL2 = 0x2,
        WCDMA_CELL3 = 0x4,
        WCDMA_CELL4 = 0x8,
        GSM_CELL1 = 0x10000,
        GSM_CELL2 = 0x20000,
        GSM_CELL3 = 0x40000,
        GSM_CELL4 = 0x80000,
    }
}

namespace DevelopmentLibraryServices.SS.UMTS
{
    /// <summary>
    /// Whether and where the UE is registered (DLSMain.SS.UMTS.Registration): the cell of the UMTS
    /// active set, GSM cells first. Written from its callers (EstablishCSCall, CRegisterQuery,
    /// DLSUtilities): Error while no cell holds the UE, RegisteredCell the cell that does.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class Registration : BaseQueryStep
    {
        [NonSerialized]
        internal UMTS UMTSRef;

        private UMTS_CELL_MAP_ENUM m_RegisteredCell;

        public Registration(UMTS instance)
        {
            UMTSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_RegisteredCell = UMTS_CELL_MAP_ENUM.None;
        }

        public UMTS_CELL_MAP_ENUM RegisteredCell
        {
            get { return m_RegisteredCell; }
        }

        public override bool Error
        {
            get { return m_RegisteredCell == UMTS_CELL_MAP_ENUM.None; }
        }

        public override DLSResultEnum Query()
        {
            DLSResultEnum result = UMTSRef.ActiveSet.Query();
            m_RegisteredCell = UMTSRef.ActiveSet.Technology == UMTS.UMTS_TECHNOLOGIES_ENUM.UMTS_TECHNOLOGY_NONE
                ? UMTS_CELL_MAP_ENUM.None : (UMTS_CELL_MAP_ENUM)UMTSRef.ActiveSet.CurrentActiveSet;
            return result;
        }
    }
}
