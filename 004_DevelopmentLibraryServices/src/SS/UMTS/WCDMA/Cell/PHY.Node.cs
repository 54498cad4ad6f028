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

        public PHY(Cell instance)
        {
            CellRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_RFChannel = new RFChannel(CellRef);
            m_TxRxPower = new TxRxPower(CellRef);
        }

        [Element(1)]
        public RFChannel RFChannel { get { return m_RFChannel; } }
        public RFChannel ConfigureRFChannel { get { return m_RFChannel; } }

        [Element(2)]
        public TxRxPower TxRxPower { get { return m_TxRxPower; } }
        public TxRxPower ConfigurePowerLevel { get { return m_TxRxPower; } }

        public DPCHGains DPCHGains { get { return CellRef.DPCHGains; } }
        public CommonPhysicalChannelGain CommonPhysicalChannelGain { get { return CellRef.CommonPhysicalChannelGain; } }
    }
}
