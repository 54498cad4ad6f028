using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.GSM
{
    /// <summary>The SIB types the GERAN NE takes in InsertSibFieldValue.</summary>
    public enum GERAN_SIB_TYPE
    {
        GERAN_SIB_1 = 1,
        GERAN_SIB2 = 2,
        Aeroflex_GERAN_SIB_TYPE_3 = 3,
        Aeroflex_GERAN_SIB_TYPE_4 = 4,
    }

    /// <summary>
    /// The GSM node of the UMTS tree (DLSMain.SS.UMTS.GSM): its cells (the GERAN NE's BTSs) and
    /// the steps that act on the GERAN as a whole.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class GSM : BaseConfigurationStep
    {
        public const int MAX_GSM_CELLS = 4;

        /// <summary>The GERAN NE's cell ids; NULL when no cell is active.</summary>
        public enum GERAN_CELLID_ENUM
        {
            GERAN_NULL_CELL_ID = 0,
            GERAN_CELL_ID_1,
            GERAN_CELL_ID_2,
            GERAN_CELL_ID_3,
            GERAN_CELL_ID_4,
        }

        [NonSerialized]
        internal UMTS UMTSRef;

        private Cell.Cell[] m_Cell;
        private GetActiveSet m_GetActiveSet;
        private Initiate2GDataCallRelease m_Initiate2GDataCallRelease;
        private LogRRSignalingQueue m_LogRRSignalingQueue;
        private CallState m_CallState;
        private LogRREventsQueue m_LogRREventsQueue;
        private Initiate2GHardHandover m_Initiate2GHardHandover;
        private Initiate2Gto3GInterRATHandover m_Initiate2Gto3GInterRATHandover;

        public GSM(UMTS instance)
        {
            UMTSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_Cell = new Cell.Cell[MAX_GSM_CELLS];
            for (int i = 0; i < MAX_GSM_CELLS; i++)
                m_Cell[i] = new Cell.Cell(this, i);
            m_GetActiveSet = new GetActiveSet(this);
            m_Initiate2GDataCallRelease = new Initiate2GDataCallRelease(UMTSRef.DLSRef);
            m_LogRRSignalingQueue = new LogRRSignalingQueue(UMTSRef.DLSRef);
            m_CallState = new CallState(this);
            m_LogRREventsQueue = new LogRREventsQueue(UMTSRef.DLSRef);
            m_Initiate2GHardHandover = new Initiate2GHardHandover(this);
            m_Initiate2Gto3GInterRATHandover = new Initiate2Gto3GInterRATHandover(this);
        }

        [Element(1)]
        public Cell.Cell[] Cell { get { return m_Cell; } }

        public int CellCount { get; set; } = MAX_GSM_CELLS;

        public GetActiveSet GetActiveSet { get { return m_GetActiveSet; } }
        public ActiveSet ActiveSet { get { return m_GetActiveSet; } }

        /// <summary>The GERAN RR signalling the UTS reports (one queue under both names).</summary>
        public LogRRSignalingQueue LogRRSignalingQueue { get { return m_LogRRSignalingQueue; } }
        public GeranRRQueue GeranRRQueue { get { return m_LogRRSignalingQueue; } }

        public CallState CallState { get { return m_CallState; } }

        public Initiate2GDataCallRelease Initiate2GDataCallRelease { get { return m_Initiate2GDataCallRelease; } }

        /// <summary>The GERAN RR handover events the UTS reports (one queue under both names).</summary>
        public LogRREventsQueue LogRREventsQueue { get { return m_LogRREventsQueue; } }
        public RREventsQueue RREventsQueue { get { return m_LogRREventsQueue; } }

        public Initiate2GHardHandover Initiate2GHardHandover { get { return m_Initiate2GHardHandover; } }

        public Initiate2Gto3GInterRATHandover Initiate2Gto3GInterRATHandover { get { return m_Initiate2Gto3GInterRATHandover; } }

        /// <summary>
        /// The bitmap form (UMTS_CELL_ID_BITMAP_ENUM) of a GERAN cell id: the GSM cells take the
        /// bits from 16 up (as the barred-cell list and the registered cell have them); no cell
        /// gives no bit.
        /// </summary>
        internal int ConvertCellIdToBitmapInteger(GERAN_CELLID_ENUM cellId)
        {
            if (cellId <= GERAN_CELLID_ENUM.GERAN_NULL_CELL_ID)
                return (int)UMTS.UMTS_CELL_ID_BITMAP_ENUM.NO_CELL;
            return 1 << (16 + (int)cellId - 1);
        }
    }
}
