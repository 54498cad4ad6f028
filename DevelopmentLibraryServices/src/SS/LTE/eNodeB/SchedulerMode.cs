/*
 * Holds an eNodeB MAC scheduler mode setting, either as one traffic type and mode pair or as an
 * array of such pairs, and applies it to the instrument. Copy loads values from a test case XML
 * node, then folds a changed single pair into the matching array entry. Commit sends the single
 * pair when it is dirty. It goes through the eAirAccess API when no protocol tester is available
 * and through the eNodeB's MAC scheduler objects otherwise. Commit then commits each dirty array
 * entry by re-entering itself. The dirty flags and bCommitArraySettings are shared by the setters,
 * Copy and Commit.
 */
using System;
using System.Xml;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.Instruments;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Class representation of LTE eNodeB Scheduler Indication   
    /// </summary>   
    [Serializable()]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class SchedulerMode : BaseConfigurationStep
    {
        /// <summary>
        /// This sets both the length of the default array built in InitializeVars and the limit
        /// passed to ValidateArray when a caller assigns TrafficTypeSets.
        /// </summary>
        private const Int32 MAX_TRAFFIC_TYPE_COUNT = 2;

        /// <summary>
        /// Commit casts this enum to eAirAccessInterfaces.LTE_TrafficTypeEnum by underlying integer
        /// value. Reordering or inserting members changes which traffic type the instrument
        /// receives.
        /// </summary>
        public enum TrafficTypeEnum : int
        {
            TrafficType_BCCH,
            TrafficType_PCCH,
            TrafficType_DL_CCCH_DCCH_DTCH,
            TrafficType_UL_CCCH_DCCH_DTCH,
            TrafficType_RACH_Response,
            TrafficType_Msg3,
        }

        /// <summary>
        /// This enum is also cast by integer value, to eAirAccessInterfaces.LTE_SchedulerModeEnum,
        /// so member order must stay as it is.
        /// </summary>
        public enum SchedulerModeEnum : int
        {
            SchedulingMode_Autonomous,
            SchedulingMode_Static,
            SchedulingMode_Dynamic,
            SchedulingMode_Explicit
        }

        /// <summary>
        /// A plain pair with no checks of its own. An unsupported traffic type is only rejected
        /// when Commit replays the pair through the TrafficType setter.
        /// </summary>
        [Serializable]
        public class TrafficTypeSet
        {
            private SchedulerMode.TrafficTypeEnum m_TrafficType;
            private SchedulerMode.SchedulerModeEnum m_SchedulerMode;

            //constructor
            public TrafficTypeSet()
            {
            }

            public TrafficTypeSet(TrafficTypeEnum TrafficType, SchedulerModeEnum SchedulerMode)
            {
                this.TrafficType = TrafficType;
                this.SchedulerMode = SchedulerMode;
            }

            public TrafficTypeEnum TrafficType
            {
                get { return m_TrafficType; }
                set { m_TrafficType = value; }
            }

            public SchedulerModeEnum SchedulerMode
            {
                get { return m_SchedulerMode; }
                set { m_SchedulerMode = value; }
            }
        }

        /// <summary>
        /// These hold the single pair that the first part of Commit sends. After an array commit
        /// they hold the values of the last array entry.
        /// </summary>
        private SchedulerMode.TrafficTypeEnum m_TrafficType;
        private SchedulerMode.SchedulerModeEnum m_SchedMode;
        
        /// <summary>
        /// This is true after InitializeVars. The validators read it, and an array commit runs only
        /// while it is true.
        /// </summary>
        private bool m_SwitchOnArraySettings;
        /// <summary>
        /// This array always holds two entries after InitializeVars, DL then UL. An assigned array
        /// replaces it after ValidateArray passes.
        /// </summary>
        private TrafficTypeSet[] m_TrafficTypeSets;

        /// <summary>
        /// The reference is excluded from serialization, so a deserialized instance has a null
        /// eNodeBRef until one is assigned; Commit dereferences it.
        /// </summary>
        [NonSerialized()]
        internal eNodeB eNodeBRef = null;
        /// <summary>
        /// Set by the TrafficType and Mode setters and by SetDirtyBits. Copy clears it when the
        /// array is also dirty, and Commit clears it just before sending the single pair.
        /// </summary>
        private bool m_SchedulerMode_IsDirty = false;
        private bool m_TrafficTypeSets_IsDirty = false;
        /// <summary>
        /// This stays true only while Commit loops over the array. It is passed to
        /// ValidateSingleSettings, so the single-pair setters can tell an array replay from a
        /// direct call.
        /// </summary>
        private bool bCommitArraySettings = false;

        /// <summary>
        /// Set the Traffic type for the LTE Access (Uplink or Downlink traffic type).
        /// This parameter configures the MAC scheduler enums that Set for the eNode B
        /// to use, during closed loop testing of the DUT
        /// </summary> 
        [System.ComponentModel.Browsable(false)]
        public TrafficTypeEnum TrafficType
        {
            get { return m_TrafficType; }
            set
            {
                // Only the two CCCH_DCCH_DTCH types are accepted. Any other value throws before
                // the field or the dirty flag changes.
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                if (value != SchedulerMode.TrafficTypeEnum.TrafficType_DL_CCCH_DCCH_DTCH && value != SchedulerMode.TrafficTypeEnum.TrafficType_UL_CCCH_DCCH_DTCH)
                {
                    throw new Exception("Invalid Traffic Type set, must be DL or UL CCCH_DCCH_DTCH only");
                }
                else
                {
                    m_TrafficType = value;
                }

                m_SchedulerMode_IsDirty = true;
            }
        }
        /// <summary>
        /// This parameter configures the Scheduler enums that set for the eNode B
        /// to use, during closed loop testing of the DUT. Only these scheduler modes are the 
        /// ones that are currently supported in the L2/L1 unit of the eNode B. Selects the MAC/PHY
        /// scheduling mode that is to be used for the UE
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public SchedulerModeEnum Mode
        {
            get { return m_SchedMode; }
            set
            {
                // Unlike TrafficType, every SchedulerModeEnum value is accepted here. The protocol
                // tester path of Commit later limits Dynamic and Explicit to downlink.
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_SchedMode = value;

                m_SchedulerMode_IsDirty = true;
            }
        }


        /// <summary>
        /// LTE eNodeB Scheduler overloaded constructor .  
        /// </summary>   
        /// <param name="instance">Instance of eNodeB</param> 
        public SchedulerMode(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Set the Traffic type sets for the LTE Access (Uplink or Downlink traffic type).
        /// This parameter configures the MAC scheduler enums that Set for the eNode B
        /// to use, during closed loop testing of the DUT
        /// </summary> 
        public TrafficTypeSet[] TrafficTypeSets
        {
            get { return m_TrafficTypeSets; }
            set
            {
                // The array is validated against array mode and a maximum of
                // MAX_TRAFFIC_TYPE_COUNT entries before it replaces the current array and is
                // marked dirty.
                ValidateArraySettings(m_SwitchOnArraySettings);
                ValidateArray(value, MAX_TRAFFIC_TYPE_COUNT);
                m_TrafficTypeSets = value;
                m_TrafficTypeSets_IsDirty = true;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool SwitchOnArraySettings
        {
            get { return m_SwitchOnArraySettings; }
            set { m_SwitchOnArraySettings = value; }
        }

        protected override void InitializeVars()
        {
            // The defaults are DL traffic in Static mode for the single pair, and a two-entry
            // array with DL Static and UL Static.
            m_TrafficType = SchedulerMode.TrafficTypeEnum.TrafficType_DL_CCCH_DCCH_DTCH;
            m_SchedMode = SchedulerMode.SchedulerModeEnum.SchedulingMode_Static;

            m_SwitchOnArraySettings = true;
            m_TrafficTypeSets = new TrafficTypeSet[MAX_TRAFFIC_TYPE_COUNT];
            for (Int32 i = 0; i < MAX_TRAFFIC_TYPE_COUNT; i++)
            {
                m_TrafficTypeSets[i] = new TrafficTypeSet();
            }
            m_TrafficTypeSets[0].TrafficType = SchedulerMode.TrafficTypeEnum.TrafficType_DL_CCCH_DCCH_DTCH;
            m_TrafficTypeSets[0].SchedulerMode = SchedulerMode.SchedulerModeEnum.SchedulingMode_Static;
            m_TrafficTypeSets[1].TrafficType = SchedulerMode.TrafficTypeEnum.TrafficType_UL_CCCH_DCCH_DTCH;
            m_TrafficTypeSets[1].SchedulerMode = SchedulerMode.SchedulerModeEnum.SchedulingMode_Static;

            // SetDirtyBits(true) marks the single pair dirty while the array stays clean. A fresh
            // instance therefore sends DL Static on its first Commit, and Copy will treat the
            // single pair as changed.
            m_TrafficTypeSets_IsDirty = false;
            SetDirtyBits(true);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            // This only touches the single-pair flag; the array flag is managed separately by the
            // TrafficTypeSets setter, Copy and Commit.
            m_SchedulerMode_IsDirty = DirtyBitState;
        }
        
        /// <summary>
        /// Copy method to copy this instance to a given TestCase instance
        /// </summary> 
        /// <param name="val">Xml Type value of the eNodeB under which LTE SchedulerMode present 
        /// within Test Case</param>    
        public override void Copy(XmlNode val)
        {
            Object objBaseStepRef = this;
            // AssignValue fills this instance from the XML node. The flags read below reflect
            // whatever it set, plus the state left from construction or earlier calls.
            AssignValue(ref objBaseStepRef, val);
            // If the single pair is dirty but the array is not, each array entry with the same
            // traffic type takes the single mode. For example, with m_TrafficType DL and
            // m_SchedMode Dynamic, entry 0 (DL) becomes Dynamic, entry 1 keeps its mode, and the
            // array is marked dirty.
            if (m_SchedulerMode_IsDirty && !m_TrafficTypeSets_IsDirty)
            {
                for (Int32 i = 0; i < m_TrafficTypeSets.Length; i++)
                {
                    if (m_TrafficTypeSets[i].TrafficType == m_TrafficType)
                    {
                        m_TrafficTypeSets[i].SchedulerMode = m_SchedMode;
                        m_TrafficTypeSets_IsDirty = true;
                    }
                }
            }
            else if (m_SchedulerMode_IsDirty && m_TrafficTypeSets_IsDirty)
            {
                // If both are dirty, the array takes precedence: the single-pair flag is cleared
                // so that Commit sends only the array entries.
                m_SchedulerMode_IsDirty = false;
            }
        }

        /// <summary>   
        /// This method is used to ConfigureSchedulerMode on the eNodeB.  
        /// </summary>   
        /// <returns>DLS Result</returns> 
        /// 
        public override DLSResultEnum Commit()
        {
            DLSResultEnum funcResult = DLSResultEnum.DLS_ERROR;
            try
            {
                // The selected platform is cast to C8100_BSeries. Any other platform type throws,
                // and the catch below turns that into a DLSException.
                C8100_BSeries enodeb_C8100BInstance = (C8100_BSeries)eNodeBRef.LTERef.DLSRef.SelectedPlaform;
                if (m_SchedulerMode_IsDirty)
                {
                    // The flag is cleared before the send, so an entry replayed by the array loop
                    // is sent once per call and a thrown send is not retried by the next Commit.
                    m_SchedulerMode_IsDirty = false;
                    if (!enodeb_C8100BInstance.IsProtocolTesterAvailable)
                    {
                        // Without a protocol tester, the pair goes straight to the emulator's
                        // ConfigureSchedulerMode for this eNodeB index. The enums are converted by
                        // integer value.
                        CeAirAccess eAAInstance = ((CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
                        eAirAccessAPI eAAObj = eAAInstance.m_eAAObj;
                        DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].ConfigureSchedulerMode", m_TrafficType, m_SchedMode);
                        eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].ConfigureSchedulerMode((eAirAccessInterfaces.LTE_TrafficTypeEnum)m_TrafficType, (eAirAccessInterfaces.LTE_SchedulerModeEnum)m_SchedMode);

                    }
                    else
                    {
                        // With a protocol tester, only the two CCCH_DCCH_DTCH traffic types are
                        // handled, and each mode is applied by committing the matching MAC
                        // scheduler object.
                        if (m_TrafficType == TrafficTypeEnum.TrafficType_DL_CCCH_DCCH_DTCH || m_TrafficType == TrafficTypeEnum.TrafficType_UL_CCCH_DCCH_DTCH)
                        {
                            switch (m_SchedMode)
                            {
                                case SchedulerModeEnum.SchedulingMode_Static:
                                    // Each static scheduler set, both the plain sets and the TB
                                    // sets at indexes 0 and 1, is assigned its own current value
                                    // before that scheduler is committed.
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeSets[0].ModulationType 
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeSets[0].ModulationType;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeSets[0].NumRB 
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeSets[0].NumRB;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeSets[0].StartRB
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeSets[0].StartRB;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeSets[0].TrafficType
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeSets[0].TrafficType;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeSets[1].ModulationType
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeSets[1].ModulationType;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeSets[1].NumRB
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeSets[1].NumRB;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeSets[1].StartRB
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeSets[1].StartRB;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeSets[1].TrafficType
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeSets[1].TrafficType;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[0].ModulationType
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[0].ModulationType;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[0].ModulationTypeCodeword2
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[0].ModulationTypeCodeword2;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[0].NumRB
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[0].NumRB;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[0].StartRB
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[0].StartRB;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[0].TBSize
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[0].TBSize;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[0].TBSizeCodeword2
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[0].TBSizeCodeword2;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[0].TrafficType
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[0].TrafficType;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[1].ModulationType
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[1].ModulationType;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[1].ModulationTypeCodeword2
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[1].ModulationTypeCodeword2;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[1].NumRB
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[1].NumRB;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[1].StartRB
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[1].StartRB;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[1].TBSize
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[1].TBSize;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[1].TBSizeCodeword2
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[1].TBSizeCodeword2;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[1].TrafficType
                                        = eNodeBRef.MAC.ConfigureStaticScheduler.TrafficTypeTBSets[1].TrafficType;
                                    eNodeBRef.MAC.ConfigureStaticScheduler.Commit();
                                    break;
                                case SchedulerModeEnum.SchedulingMode_Autonomous:
                                    // The autonomous configuration is filled from the
                                    // AutonomousScheduler object's current sets. Index 0 is pinned
                                    // to DL traffic and index 1 to UL, whatever types that object
                                    // holds.
                                    eNodeBRef.MAC.ConfigureAutonomousScheduler.TrafficTypeSets[0].TrafficType =
                                        AutonomousScheduler.TrafficTypeEnum.TrafficType_DL_CCCH_DCCH_DTCH;
                                    eNodeBRef.MAC.ConfigureAutonomousScheduler.TrafficTypeSets[0].ModulationType =
                                        eNodeBRef.MAC.AutonomousScheduler.TrafficTypeSets[0].ModulationType;
                                    eNodeBRef.MAC.ConfigureAutonomousScheduler.TrafficTypeSets[0].StartRB =
                                        eNodeBRef.MAC.AutonomousScheduler.TrafficTypeSets[0].StartRB;
                                    eNodeBRef.MAC.ConfigureAutonomousScheduler.TrafficTypeSets[0].NumRB =
                                        eNodeBRef.MAC.AutonomousScheduler.TrafficTypeSets[0].NumRB;
                                    eNodeBRef.MAC.ConfigureAutonomousScheduler.TrafficTypeSets[1].TrafficType =
                                        AutonomousScheduler.TrafficTypeEnum.TrafficType_UL_CCCH_DCCH_DTCH;
                                    eNodeBRef.MAC.ConfigureAutonomousScheduler.TrafficTypeSets[1].ModulationType = eNodeBRef.MAC.AutonomousScheduler.TrafficTypeSets[1].ModulationType;
                                    eNodeBRef.MAC.ConfigureAutonomousScheduler.TrafficTypeSets[1].StartRB =
                                        eNodeBRef.MAC.AutonomousScheduler.TrafficTypeSets[1].StartRB;
                                    eNodeBRef.MAC.ConfigureAutonomousScheduler.TrafficTypeSets[1].NumRB =
                                        eNodeBRef.MAC.AutonomousScheduler.TrafficTypeSets[1].NumRB;
                                    eNodeBRef.MAC.ConfigureAutonomousScheduler.TrafficTypeSets[0].IMCS =
                                        eNodeBRef.MAC.AutonomousScheduler.TrafficTypeSets[0].IMCS;
                                    eNodeBRef.MAC.ConfigureAutonomousScheduler.TrafficTypeSets[1].IMCS =
                                        eNodeBRef.MAC.AutonomousScheduler.TrafficTypeSets[1].IMCS;
                                    eNodeBRef.MAC.ConfigureAutonomousScheduler.Commit();
                                    break;
                                case SchedulerModeEnum.SchedulingMode_Dynamic:
                                    // Dynamic mode is applied only for downlink. An uplink request
                                    // logs a trace and returns DLS_ERROR without touching the MAC
                                    // scheduler.
                                    if (m_TrafficType == TrafficTypeEnum.TrafficType_DL_CCCH_DCCH_DTCH)
                                    {
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[0] = eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[0];
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[1] = eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[1];
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[2] = eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[2];
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[3] = eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[3];
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[4] = eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[4];
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[5] = eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[5];
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[6] = eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[6];
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[7] = eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[7];
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[8] = eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[8];
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[9] = eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[9];
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[10] = eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[10];
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[11] = eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[11];
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[12] = eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[12];
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[13] = eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[13];
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[14] = eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[14];
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[15] = eNodeBRef.MAC.ConfigureDynamicScheduler.CQItoIMCSMappingTable[15];
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.DefaultIMCSCodeWord1 = eNodeBRef.MAC.ConfigureDynamicScheduler.DefaultIMCSCodeWord1;
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.DefaultIMCSCodeWord2 = eNodeBRef.MAC.ConfigureDynamicScheduler.DefaultIMCSCodeWord2;
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.NumberOfResourceBlocks = eNodeBRef.MAC.ConfigureDynamicScheduler.NumberOfResourceBlocks;
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.PMISelectionType = eNodeBRef.MAC.ConfigureDynamicScheduler.PMISelectionType;
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.StartingResourceBlock = eNodeBRef.MAC.ConfigureDynamicScheduler.StartingResourceBlock;
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.Subframe0Enabled = eNodeBRef.MAC.ConfigureDynamicScheduler.Subframe0Enabled;
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.Subframe5Enabled = eNodeBRef.MAC.ConfigureDynamicScheduler.Subframe5Enabled;
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.TrafficType = eNodeBRef.MAC.ConfigureDynamicScheduler.TrafficType;
                                        eNodeBRef.MAC.ConfigureDynamicScheduler.Commit();
                                    }
                                    else
                                    {
                                        DLSLogging.Trace("CS8 PT can't support uplink channel scheduler mode except autonomous and static");
                                        return funcResult;
                                    }
                                    break;
                                case SchedulerModeEnum.SchedulingMode_Explicit:
                                    // Explicit mode follows the same downlink-only rule, and
                                    // commits the explicit scheduler with whatever values it
                                    // already holds.
                                    if (m_TrafficType == TrafficTypeEnum.TrafficType_DL_CCCH_DCCH_DTCH)
                                    {
                                        eNodeBRef.MAC.ConfigureExplicitScheduler.Commit();
                                    }
                                    else
                                    {
                                        DLSLogging.Trace("CS8 PT can't support uplink channel scheduler mode except autonomous and static");
                                        return funcResult;
                                    }
                                    break;
                                // Any other mode value sends nothing and the call still ends with
                                // DLS_SUCCESS.
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // This branch is reached when m_TrafficType holds a value the
                            // TrafficType setter would reject, for example one set through Copy.
                            DLSLogging.Trace("Now CS8 PT doesn't support other Channels to configure MAC scheduler mode...");
                            funcResult = DLSResultEnum.DLS_ERROR;
                            return funcResult;
                        }
                    }

                }
                // The array flag is cleared before the loop. Each entry re-enters Commit, and the
                // inner call then sees a clean array and sends only its single pair instead of
                // looping again.
                if (m_TrafficTypeSets_IsDirty && m_SwitchOnArraySettings)
                {
                    m_TrafficTypeSets_IsDirty = false;
                    // Holding this flag true during the loop lets each replayed pair pass
                    // ValidateSingleSettings, which the two-argument overload triggers through the
                    // property setters.
                    bCommitArraySettings = true;
                    DLSResultEnum arrayResult = DLSResultEnum.DLS_SUCCESS;
                    foreach (TrafficTypeSet childSet in m_TrafficTypeSets)
                    {
                        // Any set that does not succeed makes the whole array commit report its
                        // result once all sets have been tried.
                        funcResult = Commit(childSet.TrafficType, childSet.SchedulerMode);
                        // A failed entry does not stop the loop. For example, with DL Static and
                        // UL Dynamic on the protocol tester path, the UL entry returns DLS_ERROR,
                        // both are tried, and the call returns DLS_ERROR.
                        if (funcResult != DLSResultEnum.DLS_SUCCESS)
                        {
                            arrayResult = funcResult;
                        }
                    }
                    bCommitArraySettings = false;
                    if (arrayResult != DLSResultEnum.DLS_SUCCESS)
                    {
                        return arrayResult;
                    }
                }
            }
            catch (System.Exception TraceException)
            {
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, TraceException.ToString());
                // Every exception, including a rejected traffic type from a replayed entry, is
                // traced at DLS_ALL and rethrown as a DLSException carrying the full text.
                throw new DLSException(TraceException.ToString());
            }
            // Reaching here means nothing returned early, so the call reports success even when
            // neither flag was dirty and nothing was sent.
            funcResult = DLSResultEnum.DLS_SUCCESS;
            return funcResult;

        }

        /// <summary>   
        /// This method is used to ConfigureSchedulerMode on the eNodeB instance.  
        /// </summary>  
        /// <param name="TrafficType">Traffic type for the LTE Access</param> 
        /// <param name="SchedulerMode">Scheduler type for the LTE Access</param> 
        /// <returns>DLS Result</returns> 
        public DLSResultEnum Commit(TrafficTypeEnum TrafficType, SchedulerModeEnum SchedulerMode)
        {
            // The pair goes through the property setters, so it is validated and marks the single
            // pair dirty, which makes the Commit below send it.
            this.TrafficType = TrafficType;
            this.Mode = SchedulerMode;
            return Commit();
        }
  
        /// <summary>   
        /// This method is used to ConfigureSchedulerMode on the eNodeB.  
        /// </summary>   
        /// <param name="TrafficTypeSets">Array of TrafficType and SchedulerMode config for the LTE Access</param> 
        /// <returns>DLS Result</returns> 
        public DLSResultEnum Commit(TrafficTypeSet[] TrafficTypeSets)
        {
            // The array is validated and marked dirty by the setter. Commit then sends any pending
            // single pair first and the array entries after it.
            this.TrafficTypeSets = TrafficTypeSets;
            return Commit();
        }
    }
}
