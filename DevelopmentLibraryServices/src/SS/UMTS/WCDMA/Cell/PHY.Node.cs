using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// The physical layer of one WCDMA cell (DLSMain.SS.UMTS.WCDMA.Cell[i].PHY): its RF channel
    /// and its Tx/Rx power. Each step has one object, reached under its step name and its
    /// Configure name.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PHY : BaseConfigurationStep
    {
        [NonSerialized]
        internal Cell CellRef;

        private RFChannel m_RFChannel;
        private TxRxPower m_TxRxPower;

        private Common m_Common;
        private DummyHSDSCHUsers m_DummyHSDSCHUsers;
        private EnableCell m_EnableCell;
        private FDPCHGains m_FDPCHGains;
        private FDPCHChannelizationCodes m_FDPCHChannelizationCodes;
        private OCNSConfiguration m_OCNSConfiguration;
        private PowerControlParams m_PowerControlParams;
        private ConfigureHSPAChannelizationCodes m_HSPAChannelizationCodes;
        private DTXDRXParameters m_DTXDRXParameters;

        public PHY(Cell instance)
        {
            // CellRef must be set before InitializeVars, because every child step is built from
            // it.
            CellRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Each call builds new child steps. Anyone holding an earlier child keeps the old object,
        /// which no longer belongs to this PHY.
        /// </summary>
        protected override void InitializeVars()
        {
            m_RFChannel = new RFChannel(CellRef);
            m_TxRxPower = new TxRxPower(CellRef);

            m_Common = new Common(CellRef);
            m_DummyHSDSCHUsers = new DummyHSDSCHUsers(CellRef);
            m_EnableCell = new EnableCell(CellRef);
            m_FDPCHGains = new FDPCHGains(CellRef);
            m_FDPCHChannelizationCodes = new FDPCHChannelizationCodes(CellRef);
            m_OCNSConfiguration = new OCNSConfiguration(CellRef);
            m_PowerControlParams = new PowerControlParams(CellRef);
            m_HSPAChannelizationCodes = new ConfigureHSPAChannelizationCodes(CellRef);
            m_DTXDRXParameters = new DTXDRXParameters(CellRef);
        }

        /// <summary>
        /// RFChannel and ConfigureRFChannel return the same object, so settings made through either
        /// are shared.
        /// </summary>
        [Element(1)]
        public RFChannel RFChannel { get { return m_RFChannel; } }
        public RFChannel ConfigureRFChannel { get { return m_RFChannel; } }

        [Element(2)]
        public TxRxPower TxRxPower { get { return m_TxRxPower; } }
        public TxRxPower ConfigurePowerLevel { get { return m_TxRxPower; } }

        /// <summary>
        /// These two come from the Cell, not from PHY, so InitializeVars here does not replace
        /// them.
        /// </summary>
        public DPCHGains DPCHGains { get { return CellRef.DPCHGains; } }
        public CommonPhysicalChannelGain CommonPhysicalChannelGain { get { return CellRef.CommonPhysicalChannelGain; } }

        public Common Common { get { return m_Common; } }
        public DummyHSDSCHUsers DummyHSDSCHUsers { get { return m_DummyHSDSCHUsers; } }
        public EnableCell EnableCell { get { return m_EnableCell; } }
        public FDPCHGains FDPCHGains { get { return m_FDPCHGains; } }
        public FDPCHChannelizationCodes FDPCHChannelizationCodes { get { return m_FDPCHChannelizationCodes; } }
        public OCNSConfiguration OCNSConfiguration { get { return m_OCNSConfiguration; } }
        public PowerControlParams PowerControlParams { get { return m_PowerControlParams; } }
        /// <summary>
        /// One object serves both names, typed as the base class here and as the Configure class
        /// below.
        /// </summary>
        public HSPAChannelizationCodes HSPAChannelizationCodes { get { return m_HSPAChannelizationCodes; } }
        public ConfigureHSPAChannelizationCodes ConfigureHSPAChannelizationCodes { get { return m_HSPAChannelizationCodes; } }
        public DTXDRXParameters DTXDRXParameters { get { return m_DTXDRXParameters; } }
    }
}
