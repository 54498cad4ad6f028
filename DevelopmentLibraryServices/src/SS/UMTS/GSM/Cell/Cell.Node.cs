using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    /// <summary>
    /// One GSM cell (DLSMain.SS.UMTS.GSM.Cell[i]), the GERAN NE's BTS i+1, and its steps. Each
    /// step has one object, reached under its step name and its Configure name.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class Cell : BaseConfigurationStep
    {
        [NonSerialized]
        internal GSM GSMRef;

        /// <summary>
        /// Zero-based. The GERAN NE numbers its BTSs from 1, so instrument calls use BTSIndex + 1.
        /// </summary>
        internal int BTSIndex;

        private PHY m_PHY;
        private RR m_RR;
        private ConfigureCellTRXMode m_ConfigureCellTRXMode;
        private ConfigureBarredState m_ConfigureBarredState;
        private ConfigureLAURequest m_ConfigureLAURequest;
        private ConfigureMobilityManagement m_ConfigureMobilityManagement;
        private ConfigureFastReturnfromGERAN m_ConfigureFastReturnfromGERAN;
        private ConfigureCSCallType m_ConfigureCSCallType;
        private ConfigureGSMAudioParameters m_ConfigureGSMAudioParameters;
        private ConfigureGSMAudioPlaybackStartStopParams m_ConfigureGSMAudioPlaybackStartStopParams;
        private ConfigureGSMAMRFilePath m_ConfigureGSMAMRFilePath;
        private PerformHandOver m_PerformHandOver;

        // NAS
        private NAS m_NAS;

        public Cell(GSM instance, int index)
        {
            // GSMRef and BTSIndex are set before InitializeVars because every step built there
            // holds this cell and reaches the instrument and its BTS through them.
            GSMRef = instance;
            BTSIndex = index;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_RR = new RR(this);
            m_PHY = new PHY(this);
            m_ConfigureCellTRXMode = new ConfigureCellTRXMode(this);
            m_ConfigureBarredState = new ConfigureBarredState(this);
            m_ConfigureLAURequest = new ConfigureLAURequest(this);
            m_ConfigureMobilityManagement = new ConfigureMobilityManagement(this);
            m_ConfigureFastReturnfromGERAN = new ConfigureFastReturnfromGERAN(this);
            m_ConfigureCSCallType = new ConfigureCSCallType(this);
            m_ConfigureGSMAudioParameters = new ConfigureGSMAudioParameters(this);
            m_ConfigureGSMAudioPlaybackStartStopParams = new ConfigureGSMAudioPlaybackStartStopParams(this);
            m_ConfigureGSMAMRFilePath = new ConfigureGSMAMRFilePath(this);
            m_PerformHandOver = new PerformHandOver(this);

            // NAS
            m_NAS = new NAS(this);
        }

        /// <summary>A full cell carries traffic; the other cells only broadcast.</summary>
        public bool IsFullCell
        {
            // Null means never set, and then cells 0 and 1 count as full and the rest as broadcast
            // only. Any explicit set overrides this for good.
            get { return m_IsFullCell ?? BTSIndex < 2; }
            set { m_IsFullCell = value; }
        }
        private bool? m_IsFullCell;

        /// <summary>The TDMA frame number counts 120/26 ms frames through a hyperframe of 2715648, then wraps.</summary>
        private const int HYPERFRAME = 2715648;

        /// <summary>
        /// The system time of frame StartFN of this cell: tick is the start of the frame in ms
        /// within the hyperframe, rollOver the number of whole hyperframes before it. Uplink and
        /// downlink frames (MsgDirection) share the frame numbering.
        /// </summary>
        public void ConvertFNToSysTime(int cellNo, int StartFN, int MsgDirection, ref uint tick, ref uint rollOver)
        {
            // Integer arithmetic truncates. For example, StartFN 2715650 gives remainder 2, tick
            // 240/26 = 9 and rollOver 1. The largest tick is 2715647 * 120 / 26 = 12533755 ms.
            tick = (uint)((long)(StartFN % HYPERFRAME) * 120 / 26);
            rollOver = (uint)(StartFN / HYPERFRAME);
        }

        [Element(1)]
        public RR RR { get { return m_RR; } }

        /// <summary>
        /// Internal: Initiate2GHardHandover reaches it through cell 0.
        /// </summary>
        internal PerformHandOver PerformHandOver { get { return m_PerformHandOver; } }

        [Element(2)]
        public ConfigureCellTRXMode ConfigureCellTRXMode { get { return m_ConfigureCellTRXMode; } }
        /// <summary>
        /// Each alias property returns the same object as its Configure property, so a change
        /// through either name changes one step's state.
        /// </summary>
        public EnableCell EnableCell { get { return m_ConfigureCellTRXMode; } }

        [Element(3)]
        public ConfigureBarredState ConfigureBarredState { get { return m_ConfigureBarredState; } }
        public BarredState BarredState { get { return m_ConfigureBarredState; } }

        [Element(4)]
        public ConfigureLAURequest ConfigureLAURequest { get { return m_ConfigureLAURequest; } }
        public CustomizeLAURequest CustomizeLAURequest { get { return m_ConfigureLAURequest; } }

        [Element(5)]
        public ConfigureMobilityManagement ConfigureMobilityManagement { get { return m_ConfigureMobilityManagement; } }
        public MobilityManagement MobilityManagement { get { return m_ConfigureMobilityManagement; } }

        [Element(6)]
        public ConfigureFastReturnfromGERAN ConfigureFastReturnfromGERAN { get { return m_ConfigureFastReturnfromGERAN; } }
        public FastReturnfromGERAN FastReturnfromGERAN { get { return m_ConfigureFastReturnfromGERAN; } }

        [Element(7)]
        public ConfigureGSMAudioParameters ConfigureGSMAudioParameters { get { return m_ConfigureGSMAudioParameters; } }

        [Element(8)]
        public ConfigureGSMAudioPlaybackStartStopParams ConfigureGSMAudioPlaybackStartStopParams { get { return m_ConfigureGSMAudioPlaybackStartStopParams; } }

        [Element(9)]
        public ConfigureGSMAMRFilePath ConfigureGSMAMRFilePath { get { return m_ConfigureGSMAMRFilePath; } }

        public ConfigureCSCallType ConfigureCSCallType { get { return m_ConfigureCSCallType; } }

        [Element(10)]
        public PHY PHY { get { return m_PHY; } }

        // NAS
        public NAS NAS { get { return m_NAS; } }
    }
}
