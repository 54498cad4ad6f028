using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// One WCDMA cell (DLSMain.SS.UMTS.WCDMA.Cell[i]) and its steps. The emulator numbers its
    /// NodeBs and their cells from 1, two cells to a NodeB: cell i is cell i%2+1 of NodeB i/2+1.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Cell : BaseConfigurationStep
    {
        [NonSerialized]
        internal WCDMA WCDMARef;

        internal int CellIndex;

        private PHY m_PHY;
        private DPCHGains m_DPCHGains;
        private ConfigureDPCHGains m_ConfigureDPCHGains;
        private ConfigureCommonPhysicalChannelGains m_ConfigureCommonPhysicalChannelGains;

        // RRC, MAC and RLC layers
        private RRC m_RRC;
        private MAC m_MAC;
        private RLC m_RLC;

        // NAS
        private NAS m_NAS;

        // handovers to this cell
        private PerformHandover m_PerformHandover;
        private PerformRemoveCellFromHandover m_PerformRemoveCellFromHandover;

        public Cell(WCDMA instance, int index)
        {
            WCDMARef = instance;
            CellIndex = index;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_ConfigureDPCHGains = new ConfigureDPCHGains(this);
            m_DPCHGains = m_ConfigureDPCHGains;
            m_ConfigureCommonPhysicalChannelGains = new ConfigureCommonPhysicalChannelGains(this);
            m_PHY = new PHY(this);

            // RRC, MAC and RLC layers
            m_RRC = new RRC(this);
            m_MAC = new MAC(this);
            m_RLC = new RLC(this);

            // NAS
            m_NAS = new NAS(this);

            // handovers to this cell
            m_PerformHandover = new PerformHandover(this);
            m_PerformRemoveCellFromHandover = new PerformRemoveCellFromHandover(this);
        }

        /// <summary>The system frame number counts 10 ms radio frames from 0 to 4095, then wraps.</summary>
        private const int SFN_CYCLE = 4096;
        private const uint FRAME_MS = 10;

        /// <summary>
        /// The system time of frame StartFN of this cell: tick is the start of the frame in ms
        /// within the SFN cycle, rollOver the number of whole SFN cycles before it. Uplink and
        /// downlink frames (MsgDirection) share the frame numbering.
        /// </summary>
        public void ConvertFNToSysTime(int cellNo, int StartFN, int MsgDirection, ref uint tick, ref uint rollOver)
        {
            tick = (uint)(StartFN % SFN_CYCLE) * FRAME_MS;
            rollOver = (uint)(StartFN / SFN_CYCLE);
        }

        internal int GetAANodeBIndex()
        {
            return CellIndex / 2 + 1;
        }

        internal int GetAACellIndex()
        {
            return CellIndex % 2 + 1;
        }

        [Element(1)]
        public ConfigureDPCHGains ConfigureDPCHGains { get { return m_ConfigureDPCHGains; } }

        public DPCHGains DPCHGains { get { return m_DPCHGains; } }

        [Element(2)]
        public ConfigureCommonPhysicalChannelGains ConfigureCommonPhysicalChannelGains { get { return m_ConfigureCommonPhysicalChannelGains; } }

        public CommonPhysicalChannelGain CommonPhysicalChannelGain { get { return m_ConfigureCommonPhysicalChannelGains; } }

        [Element(3)]
        public PHY PHY { get { return m_PHY; } }

        // RRC, MAC and RLC layers
        public RRC RRC { get { return m_RRC; } }

        [Element(4)]
        public MAC MAC { get { return m_MAC; } }

        [Element(5)]
        public RLC RLC { get { return m_RLC; } }

        // NAS
        public NAS NAS { get { return m_NAS; } }

        // handovers to this cell
        internal PerformHandover PerformHandover { get { return m_PerformHandover; } }
        internal PerformRemoveCellFromHandover PerformRemoveCellFromHandover { get { return m_PerformRemoveCellFromHandover; } }
    }
}
