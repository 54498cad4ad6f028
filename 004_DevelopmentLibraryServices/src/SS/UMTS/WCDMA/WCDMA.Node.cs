using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// The WCDMA node of the UMTS tree (DLSMain.SS.UMTS.WCDMA): its cells and the steps that act
    /// on the UTRAN as a whole (calls, handovers, call state, RRC signalling).
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class WCDMA : BaseConfigurationStep
    {
        /// <summary>Two cells on each of the emulator's NodeBs.</summary>
        public const int MAX_WCDMA_CELLS = 4;

        [NonSerialized]
        internal UMTS UMTSRef;

        private Cell.Cell[] m_Cell;

        public WCDMA(UMTS instance)
        {
            UMTSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_Cell = new Cell.Cell[MAX_WCDMA_CELLS];
            for (int i = 0; i < MAX_WCDMA_CELLS; i++)
                m_Cell[i] = new Cell.Cell(this, i);
        }

        [Element(1)]
        public Cell.Cell[] Cell { get { return m_Cell; } }

        public int CellCount { get { return MAX_WCDMA_CELLS; } }
    }
}
