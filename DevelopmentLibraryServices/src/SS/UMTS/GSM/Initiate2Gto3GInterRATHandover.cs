namespace DevelopmentLibraryServices.SS.UMTS.GSM
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Hands the active GSM call over to a WCDMA cell (GSM.Initiate2Gto3GInterRATHandover): an
    /// inter-RAT handover through the WCDMA cell's PerformHandover, which requires the GSM call.
    /// The targets are the WCDMA cell indexes, as in Initiate3GHardHandover.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Initiate2Gto3GInterRATHandover : BaseActionStep
    {
        [NonSerialized]
        private GSM GSMRef;

        public enum TARGET_CELL_ENUM
        {
            NodeB1_Cell1 = 0,
            NodeB2_Cell1 = 2,
            NodeB3_Cell1 = 4
        }

        private TARGET_CELL_ENUM m_TargetCell = TARGET_CELL_ENUM.NodeB1_Cell1;

        public TARGET_CELL_ENUM TargetCell
        {
            set { m_TargetCell = value; }
            get { return m_TargetCell; }
        }

        public Initiate2Gto3GInterRATHandover(GSM instance)
        {
            GSMRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }

        public DLSResultEnum Invoke(TARGET_CELL_ENUM TargetCell)
        {
            m_TargetCell = TargetCell;
            return Invoke();
        }

        public override DLSResultEnum Invoke()
        {
            try
            {
                return GSMRef.UMTSRef.WCDMA.Cell[0].PerformHandover.Invoke((int)TargetCell,
                    WCDMA.Cell.PerformHandover.EHANDOVER_TYPE.AAHS_IRAT_HANDOVER);
            }
            catch (Exception ex)
            {
                throw new DLSError("Error occurred during Initiate2Gto3GInterRATHandover Invoke", ex);
            }
        }
    }
}
