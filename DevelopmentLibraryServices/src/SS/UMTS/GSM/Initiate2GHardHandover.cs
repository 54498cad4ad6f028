namespace DevelopmentLibraryServices.SS.UMTS.GSM
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Hands the active call over to another GSM cell (GSM.Initiate2GHardHandover), through the
    /// GSM cell's PerformHandOver as Initiate3Gto2GInterRATHandover does; the target's integer
    /// value is the target index.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Initiate2GHardHandover : BaseActionStep
    {
        [NonSerialized]
        private GSM GSMRef;

        public enum TARGET_GSM_CELL_ENUM
        {
            /// <summary>
            /// Ordinals 0 to 3 are passed as the handover target index.
            /// </summary>
            E1,
            E2,
            E3,
            E4
        }

        private TARGET_GSM_CELL_ENUM m_TargetCell = TARGET_GSM_CELL_ENUM.E1;

        public TARGET_GSM_CELL_ENUM TargetCell
        {
            set { m_TargetCell = value; }
            get { return m_TargetCell; }
        }

        public Initiate2GHardHandover(GSM instance)
        {
            GSMRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }

        public DLSResultEnum Invoke(TARGET_GSM_CELL_ENUM TargetCell)
        {
            // Stored, so a later Invoke() reuses this target.
            m_TargetCell = TargetCell;
            return Invoke();
        }

        public override DLSResultEnum Invoke()
        {
            try
            {
                // Always issued through cell 0's PerformHandOver, whichever target is chosen.
                GSMRef.Cell[0].PerformHandOver.Invoke((int)TargetCell);
                return DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                throw new DLSError("Error occurred during Initiate2GHardHandover Invoke", ex);
            }
        }
    }
}
