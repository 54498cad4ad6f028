using System;
using DevelopmentLibraryServices;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// This class is used to invoke an explicit air interface action on the cell.
    /// ><Undocumented/>
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    internal class PerformRemoveCellFromHandover : BaseActionStep
    {
        /// <summary>
        /// Values are 0 and 1 to match the handover type the emulator expects. The value is passed
        /// to DeleteCellFromHandover as is.
        /// </summary>
        internal enum HANDOVER_TYPE_ENUM
        {
            AAHS_SOFTER_HANDOVER = 0,
            AAHS_SOFT_HANDOVER
        }

        [NonSerialized()]
            private Cell CellRef;

        private int m_TargetCell;
        private HANDOVER_TYPE_ENUM m_HandOverType;

        internal int TargetCellNum
        {
            get
            {
                return m_TargetCell;
            }
            set
            {
                m_TargetCell = value;
            }
        }

        internal HANDOVER_TYPE_ENUM HandOverType
        {
            private get
            {
                return m_HandOverType;
            }

            set
            {
                m_HandOverType = value;
            }
        }

        /// <summary>
        /// This method is used to construct the class PerformRemoveCellFromHandover.
        /// </summary>
        /// <param name="instance">Pointer to the CELL</param>//en
        public PerformRemoveCellFromHandover(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// There is no state to reset. The target and handover type are supplied on each Invoke
        /// call.
        /// </summary>
        protected override void InitializeVars()
        {}

        internal void SetDirtyBits(bool DirtyBitState)
        {}

        public DLSResultEnum Invoke(Int32 TargetCell, HANDOVER_TYPE_ENUM HandOverType)
        {
            // This stores the target and handover type, which stay set for later calls to the
            // parameterless Invoke.
            TargetCellNum = TargetCell;
            this.HandOverType = HandOverType;
            return Invoke();
        }

        /// <summary>
        /// This method is used to invoke an air interface action on the specified cell. This will
        /// perform the specified action <br/>on the cell. The actual function to be called will be known only when
        /// Invoke method is called. <br/>For e.g: DeleteCell(int Cell). If the cell object was created as
        /// Cell(1), all future actions will always invoke the method DeleteCell in the context of Cell(1)
        /// en:|high|normal|Method to invoke air interface action on the cell;FILE:DTSL_UMTS_WCDMA_Cell_PerformRemoveCellFromHandover_Invoke();|Opens the Web page for the PerformRemoveCellFromHandover.Invoke() method.|1|en|normal
        /// </summary>
        ///<remarks>
        /// this method triggers the remove cell from handover a cell
        /// </remarks>
        /// <returns><see cref="DevelopmentLibraryServices.DLSResultEnum"/>Returns <b>DLSResultEnum.DLS_SUCCESS</b> for a successful operation</returns>//en
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum RetStatus = DLSResultEnum.DLS_ERROR;
            try
            {

                AirAccessHSLib.AirAccessHSCellAPIClass xCell;

                AAHSWrapper xAAHS = (AAHSWrapper) (this.CellRef.WCDMARef.UMTSRef.DLSRef.
                                                         GetInstrumentHandleFromPlatform(
                                                                                         DLSMain.SupportedInstruments.
                                                                                             INSTRUMENT_SR3420_NETWORK_EMULATOR));
                // convert target cell number to NodeB number and cell number on that node B
                // this code is written to support unlimited number of cells configuration in HSObj model
                AirAccessHSNodeBCollectionClass xRNC = (AirAccessHSNodeBCollectionClass) xAAHS.NodeB;
                // The target number is zero-based, and each NodeB holds two cells. For example,
                // target 3 maps to NodeB 2, cell 2, and target 0 maps to NodeB 1, cell 1.
                int xNodeB = (m_TargetCell/2) + 1;
                AirAccessHSNodeBAPIClass xhNodeB = (AirAccessHSNodeBAPIClass) xRNC[xNodeB];
                // A target cell on a NodeB with fewer than two cells, or beyond the NodeB count,
                // fails here and is reported as a handover error.
                xCell = (AirAccessHSCellAPIClass) xhNodeB.Cell[(m_TargetCell%2) + 1];
                DLSLogging.Trace("AirAccessHSLib.AirAccessHSCellAPIClass.DeleteCellFromHandover", "HandOver type is " + m_HandOverType, "Target Cell is " + m_TargetCell);
                xCell.DeleteCellFromHandover((AAHS_HANDOVER_TYPE_ENUM)m_HandOverType);
                RetStatus = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception e)
            {
                // Any failure, including indexing or cast errors, is rethrown as DLSError with the
                // message appended without a separator.
                throw new DLSError("Deleting cell from Handover failed" + e.Message);
            }
            return RetStatus;
        }//en
    }
}
