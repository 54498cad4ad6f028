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

        /// <summary>
        /// The array always has MAX_WCDMA_CELLS entries, whatever CellCount says.
        /// </summary>
        private Cell.Cell[] m_Cell;
        internal MAChsPDUSizeProcessor MAChsPDUSizeProcessorRef;
        internal AlternatePSRAB AlternatePSRABRef;
        private RadioBearerTestMode m_RadioBearerTestMode;
        /// <summary>
        /// Each field holds the derived Initiate, Configure or Log type. One instance then serves
        /// both property names below.
        /// </summary>
        private InitiateEnableCompressedMode m_InitiateEnableCompressedMode;
        private ConfigureUTRANDRXCycleLength m_ConfigureUTRANDRXCycleLength;
        private LogRRCSignalingQueue m_LogRRCSignalingQueue;
        private LogMAChsStatistics m_LogMAChsStatistics;
        private GetActiveSet m_GetActiveSet;
        private GetCallState m_GetCallState;
        private InitiateAddCellToHandover m_InitiateAddCellToHandover;
        private Initiate3Gto2GInterRATHandover m_Initiate3Gto2GInterRATHandover;
        private DisableCompressedMode m_DisableCompressedMode;
        private RemoveCellfromSoftHandover m_RemoveCellfromSoftHandover;
        private ConfigureMeasurementControl m_MeasurementControl;
        private Initiate3GToLTEHandover m_Initiate3GToLTEHandover;
        private LogMACeStatistics m_LogMACeStatistics;
        private GetMultiCallState m_GetMultiCallState;
        private GetHandoverDetails m_GetHandoverDetails;
        private Initiate3GDataCallRelease m_Initiate3GDataCallRelease;
        private Initiate3GVoiceCallRelease m_Initiate3GVoiceCallRelease;
        private InitiateTestModeCallRelease m_InitiateTestModeCallRelease;
        private QueryQoSIndicationIE m_QueryQoSIndicationIE;
        private Initiate3GVoiceCallSetup m_Initiate3GVoiceCallSetup;
        private Initiate3GHardHandover m_Initiate3GHardHandover;
        private Initiate3GHSServingCellChange m_Initiate3GHSServingCellChange;
        private HspaCategory m_HspaCategory;
        private InitiateForceRegistration m_InitiateForceRegistration;
        private HspaActiveCell m_HspaActiveCell;
        private SetupDTXDRX m_SetupDTXDRX;
        private ConfigureSCRITransitionParameters m_ConfigureSCRITransitionParameters;
        private ConfigureCNDRXCycleLength m_ConfigureCNDRXCycleLength;

        // The core network settings the cells' NAS steps share; made before the cells, whose
        // steps write their defaults into them.
        internal CNDomainMgr CNDomainMgrRef;
        internal CNMobilityMgr CNMobilityMgrRef;
        internal CNModeMgr CNModeMgrRef;

        // The RRC ASN.1 encoder the measurement control steps configure.
        internal RrcAsn1EncoderDecoder RrcAsn1EncoderDecoder;

        public WCDMA(UMTS instance)
        {
            // UMTSRef must be set before InitializeVars, because several steps are built from
            // UMTSRef.DLSRef.
            UMTSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            CNDomainMgrRef = new CNDomainMgr(this);
            CNMobilityMgrRef = new CNMobilityMgr(this);
            CNModeMgrRef = new CNModeMgr(this);
            // The encoder is created before the measurement control step that configures it at
            // Invoke.
            RrcAsn1EncoderDecoder = new RrcAsn1EncoderDecoder();

            // Each cell gets its zero-based index, 0 to 3. The handover steps map that index to a
            // NodeB and a cell pair.
            m_Cell = new Cell.Cell[MAX_WCDMA_CELLS];
            for (int i = 0; i < MAX_WCDMA_CELLS; i++)
                m_Cell[i] = new Cell.Cell(this, i);
            // These are made after the cells. PSRABParameterMgrRef reads cell 0, so it needs
            // m_Cell filled.
            MAChsPDUSizeProcessorRef = new MAChsPDUSizeProcessor(this);
            AlternatePSRABRef = new AlternatePSRAB(this);
            // The cells are built before this. Their RMC configuration reads RadioBearerTestMode
            // only in its setters and Commit, never at construction, so this order is enough.
            m_RadioBearerTestMode = new RadioBearerTestMode(this);
            m_InitiateEnableCompressedMode = new InitiateEnableCompressedMode(this);
            m_ConfigureUTRANDRXCycleLength = new ConfigureUTRANDRXCycleLength(this);
            // Some steps take the DLS root rather than this node. These are the RRC queue, the LTE
            // handover and the two call releases.
            m_LogRRCSignalingQueue = new LogRRCSignalingQueue(UMTSRef.DLSRef);
            m_LogMAChsStatistics = new LogMAChsStatistics(this);
            m_GetActiveSet = new GetActiveSet(this);
            m_GetCallState = new GetCallState(this);
            m_InitiateAddCellToHandover = new InitiateAddCellToHandover(this);
            m_Initiate3Gto2GInterRATHandover = new Initiate3Gto2GInterRATHandover(this);
            m_DisableCompressedMode = new DisableCompressedMode(this);
            m_RemoveCellfromSoftHandover = new RemoveCellfromSoftHandover(this);
            // The field holds ConfigureMeasurementControl. It is exposed both under that name and
            // as MeasurementControl.
            m_MeasurementControl = new ConfigureMeasurementControl(this);
            m_Initiate3GToLTEHandover = new Initiate3GToLTEHandover(UMTSRef.DLSRef);
            m_LogMACeStatistics = new LogMACeStatistics(this);
            m_GetMultiCallState = new GetMultiCallState(this);
            m_GetHandoverDetails = new GetHandoverDetails(this);
            m_Initiate3GDataCallRelease = new Initiate3GDataCallRelease(UMTSRef.DLSRef);
            m_Initiate3GVoiceCallRelease = new Initiate3GVoiceCallRelease(UMTSRef.DLSRef);
            m_InitiateTestModeCallRelease = new InitiateTestModeCallRelease(this);
            m_QueryQoSIndicationIE = new QueryQoSIndicationIE(this);
            m_Initiate3GVoiceCallSetup = new Initiate3GVoiceCallSetup(this);
            m_Initiate3GHardHandover = new Initiate3GHardHandover(this);
            m_Initiate3GHSServingCellChange = new Initiate3GHSServingCellChange(this);
            m_HspaCategory = new HspaCategory(this);
            m_InitiateForceRegistration = new InitiateForceRegistration(this);
            m_HspaActiveCell = new HspaActiveCell(this);
            m_SetupDTXDRX = new SetupDTXDRX(this);
            m_ConfigureSCRITransitionParameters = new ConfigureSCRITransitionParameters(this);
            m_ConfigureCNDRXCycleLength = new ConfigureCNDRXCycleLength(this);
        }

        /// <summary>
        /// Cell and Cells return the same array, but only Cell carries the Element ordering.
        /// </summary>
        [Element(1)]
        public Cell.Cell[] Cell { get { return m_Cell; } }

        public Cell.Cell[] Cells { get { return m_Cell; } }

        /// <summary>The cells the emulator's cell mapping configures, and how many of them are full cells.</summary>
        public int CellCount { get; set; } = MAX_WCDMA_CELLS;
        /// <summary>
        /// FullCellCount stays 0 and IsCellPresent stays null until the cell mapping sets them.
        /// </summary>
        public int FullCellCount { get; set; }
        public bool[] IsCellPresent { get; set; }

        [Element(2)]
        public RadioBearerTestMode RadioBearerTestMode { get { return m_RadioBearerTestMode; } }

        [Element(3)]
        public ConfigureUTRANDRXCycleLength ConfigureUTRANDRXCycleLength { get { return m_ConfigureUTRANDRXCycleLength; } }

        /// <summary>The RRC signalling the UTS reports (one queue under both names).</summary>
        public LogRRCSignalingQueue LogRRCSignalingQueue { get { return m_LogRRCSignalingQueue; } }
        /// <summary>
        /// Both properties return the same object. State set through one name is seen through the
        /// other, and the same holds for each pair below.
        /// </summary>
        public RRCSignalingQueue RRCSignalingQueue { get { return m_LogRRCSignalingQueue; } }

        public LogMAChsStatistics LogMAChsStatistics { get { return m_LogMAChsStatistics; } }
        public MAChsStatistics MAChsStatistics { get { return m_LogMAChsStatistics; } }

        public GetActiveSet GetActiveSet { get { return m_GetActiveSet; } }
        public ActiveSet ActiveSet { get { return m_GetActiveSet; } }

        public GetCallState GetCallState { get { return m_GetCallState; } }
        public CallState CallState { get { return m_GetCallState; } }

        public InitiateAddCellToHandover InitiateAddCellToHandover { get { return m_InitiateAddCellToHandover; } }
        public AddCelltoSoftHandover AddCelltoSoftHandover { get { return m_InitiateAddCellToHandover; } }

        public RemoveCellfromSoftHandover RemoveCellfromSoftHandover { get { return m_RemoveCellfromSoftHandover; } }

        public Initiate3Gto2GInterRATHandover Initiate3Gto2GInterRATHandover { get { return m_Initiate3Gto2GInterRATHandover; } }

        public InitiateEnableCompressedMode InitiateEnableCompressedMode { get { return m_InitiateEnableCompressedMode; } }
        public EnableCompressedMode EnableCompressedMode { get { return m_InitiateEnableCompressedMode; } }

        public DisableCompressedMode DisableCompressedMode { get { return m_DisableCompressedMode; } }

        public ConfigureMeasurementControl ConfigureMeasurementControl { get { return m_MeasurementControl; } }
        public MeasurementControl MeasurementControl { get { return m_MeasurementControl; } }

        public Initiate3GToLTEHandover Initiate3GToLTEHandover { get { return m_Initiate3GToLTEHandover; } }

        public LogMACeStatistics LogMACeStatistics { get { return m_LogMACeStatistics; } }
        public MACeStatistics MACeStatistics { get { return m_LogMACeStatistics; } }

        public GetMultiCallState GetMultiCallState { get { return m_GetMultiCallState; } }

        public GetHandoverDetails GetHandoverDetails { get { return m_GetHandoverDetails; } }
        public HandoverDetails HandoverDetails { get { return m_GetHandoverDetails; } }

        public Initiate3GDataCallRelease Initiate3GDataCallRelease { get { return m_Initiate3GDataCallRelease; } }
        public Release3GDataCall Release3GDataCall { get { return m_Initiate3GDataCallRelease; } }

        public Initiate3GVoiceCallRelease Initiate3GVoiceCallRelease { get { return m_Initiate3GVoiceCallRelease; } }
        public Release3GVoiceCall Release3GVoiceCall { get { return m_Initiate3GVoiceCallRelease; } }

        public InitiateTestModeCallRelease InitiateTestModeCallRelease { get { return m_InitiateTestModeCallRelease; } }
        public ReleaseTestModeCall ReleaseTestModeCall { get { return m_InitiateTestModeCallRelease; } }

        public QueryQoSIndicationIE QueryQoSIndicationIE { get { return m_QueryQoSIndicationIE; } }

        public Initiate3GVoiceCallSetup Initiate3GVoiceCallSetup { get { return m_Initiate3GVoiceCallSetup; } }
        public EstablishCSCall EstablishCSCall { get { return m_Initiate3GVoiceCallSetup; } }

        public Initiate3GHardHandover Initiate3GHardHandover { get { return m_Initiate3GHardHandover; } }

        public Initiate3GHSServingCellChange Initiate3GHSServingCellChange { get { return m_Initiate3GHSServingCellChange; } }

        public HspaCategory HspaCategory { get { return m_HspaCategory; } }

        public InitiateForceRegistration InitiateForceRegistration { get { return m_InitiateForceRegistration; } }
        public ForceRegistration ForceRegistration { get { return m_InitiateForceRegistration; } }

        public HspaActiveCell HspaActiveCell { get { return m_HspaActiveCell; } }

        public SetupDTXDRX SetupDTXDRX { get { return m_SetupDTXDRX; } }

        public ConfigureSCRITransitionParameters ConfigureSCRITransitionParameters { get { return m_ConfigureSCRITransitionParameters; } }

        public ConfigureCNDRXCycleLength ConfigureCNDRXCycleLength { get { return m_ConfigureCNDRXCycleLength; } }

        /// <summary>The PS RAB parameters the RNC's RAB entry 1 is set from (those of the cells' RRC).</summary>
        internal Cell.PSRABParameters PSRABParameterMgrRef { get { return m_Cell[0].RRC.PSRABParameters; } }
    }
}
