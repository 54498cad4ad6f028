/*
 * Holds the autonomous scheduler configuration in one of two forms and hands either form to the
 * parameterless Commit. The first form is a single traffic-type setting: traffic type, modulation,
 * starting resource block, resource block count and IMCS. The second is an array of TrafficTypeSet
 * entries. The single-value setters and the array setter each raise their own dirty flag. Copy
 * loads values from an XmlNode through BaseStep.AssignValue, then uses those flags to decide
 * whether the single values are mirrored into matching array entries or dropped. For uplink
 * traffic, setting the type or modulation forces IMCS to 10 for QPSK or 28 for 16QAM, both on the
 * scheduler and on each TrafficTypeSet.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public partial class AutonomousScheduler : BaseConfigurationStep
    {
        /// <summary>
        /// Not carried through serialization, so a deserialized instance holds null here until it
        /// is assigned again; the constructor sets it.
        /// </summary>
        [NonSerialized]
        internal eNodeB eNodeBRef = null;

        /// <summary>
        /// Passed with each incoming array to ValidateArray; it equals the count of TrafficTypeEnum
        /// members.
        /// </summary>
        private const int MAX_TRAFFIC_TYPE_COUNT = 6;
        /// <summary>
        /// Initialized false and passed to ValidateSingleSettings by every single-value setter;
        /// nothing in this file assigns it another value.
        /// </summary>
        private bool bCommitArraySettings = false;

        #region Properties

        [Browsable(false)]
        public TrafficTypeEnum TrafficType
        {
            get { return m_TrafficType; }
            // ValidateSingleSettings runs before the store, so an exception there leaves the old
            // value in place; after the store, ValidateULIMCS may overwrite m_IMCS, e.g. switching
            // to uplink while 16QAM is set makes MaxIMCS read 28.
            set 
            {
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_TrafficType = value;
                m_SchedulerSettings_IsDirty = true;
                ValidateULIMCS();
            }
        }

        [Browsable(false)]
        public ModulationTypeEnum Modulation
        {
            get { return m_ModulationType; }
            // Same guard and IMCS rule as TrafficType; choosing 64QAM leaves m_IMCS as it was,
            // because ValidateULIMCS only handles QPSK and 16QAM.
            set 
            { 
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_ModulationType = value;
                m_SchedulerSettings_IsDirty = true;
                ValidateULIMCS();
            }
        }

        /// <summary>
        /// The resource block properties store values without a range check and only mark the
        /// single settings dirty.
        /// </summary>
        [Browsable(false)]
        public short StartingResourceBlock
        {
            get { return m_StartRB; }
            set 
            { 
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_StartRB = value;
                m_SchedulerSettings_IsDirty = true; 
            }
        }

        [Browsable(false)]
        public short NumberOfResourceBlocks
        {
            get { return m_NumRB; }
            set 
            { 
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_NumRB = value;
                m_SchedulerSettings_IsDirty = true; 
            }
        }

        [Browsable(false)]
        public short MaxIMCS
        {
            get { return m_IMCS; }
            // This setter does not call ValidateULIMCS, so a value set after Modulation or
            // TrafficType is kept; that is why the five-argument Commit sets it last.
            set 
            { 
                ValidateSingleSettings(m_SwitchOnArraySettings, bCommitArraySettings);
                m_IMCS = value;
                m_SchedulerSettings_IsDirty = true;
            }
        }

        public TrafficTypeSet[] TrafficTypeSets
        {
            get { return m_TrafficTypeSets; }
            // Checks the mode with ValidateArraySettings and the array with ValidateArray before
            // storing; the array reference itself is kept, so later edits to the caller's entries
            // change this configuration.
            set 
            {
                ValidateArraySettings(m_SwitchOnArraySettings);
                ValidateArray(value, MAX_TRAFFIC_TYPE_COUNT); 
                m_TrafficTypeSets = value;
                m_TrafficTypeSets_IsDirty = true; 
            }
        }

        [Browsable(false)]
        public bool SwitchOnArraySettings
        {
            get { return m_SwitchOnArraySettings; }
            // Plain field write that raises no dirty flag; the value is handed to the validators
            // on every later set.
            set { m_SwitchOnArraySettings = value; }
        }
        #endregion

        #region Ctor
        public AutonomousScheduler(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }
        #endregion

        #region InitializeVars
        /// <summary>
        /// Resets to a downlink single setting and two array entries: downlink with 50 RBs and
        /// uplink with 20 RBs, both starting at RB 0. Fields are written directly, so neither the
        /// validators nor the scheduler's ValidateULIMCS run, and both dirty flags end up false.
        /// </summary>
        protected override void InitializeVars()
        {
            m_TrafficType = TrafficTypeEnum.TrafficType_DL_CCCH_DCCH_DTCH;
            m_ModulationType = ModulationTypeEnum.Modulation_QPSK;
            m_StartRB = 0;
            m_NumRB = 50;
            m_IMCS = 10;
            m_SwitchOnArraySettings = true;

            // TrafficTypeSset Array
            m_TrafficTypeSets = new TrafficTypeSet[2];
            for (int i = 0; i < 2; i++)
            {
                m_TrafficTypeSets[i] = new TrafficTypeSet();
            }

            m_TrafficTypeSets[0].TrafficType = TrafficTypeEnum.TrafficType_DL_CCCH_DCCH_DTCH;
            m_TrafficTypeSets[0].ModulationType = ModulationTypeEnum.Modulation_QPSK;
            m_TrafficTypeSets[0].NumRB = 50;
            m_TrafficTypeSets[0].StartRB = 0;
            // Setting uplink and then QPSK on the entry triggers its own IMCS rule and already
            // gives 10, which the explicit IMCS line repeats; entry 0 keeps the initializer's 10.
            m_TrafficTypeSets[1].TrafficType = TrafficTypeEnum.TrafficType_UL_CCCH_DCCH_DTCH;
            m_TrafficTypeSets[1].ModulationType = ModulationTypeEnum.Modulation_QPSK;
            m_TrafficTypeSets[1].NumRB = 20;
            m_TrafficTypeSets[1].StartRB = 0;
            m_TrafficTypeSets[1].IMCS = 10;

            m_TrafficTypeSets_IsDirty = false;

            this.SetDirtyBits(false);
        }
        #endregion

        #region SetDirtyBitState
        /// <summary>
        /// Touches only the single-settings flag; the array flag is cleared separately in
        /// InitializeVars and raised by the array setter.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            this.m_SchedulerSettings_IsDirty = DirtyBitState;
        }
        #endregion
        
        #region Copy
        /// <summary>
        /// The flag checks below read the state left after AssignValue. If only the single settings
        /// are dirty, they are copied into every array entry whose TrafficType equals m_TrafficType
        /// (none, one or several). If both are dirty, the array wins and the single flag is
        /// cleared.
        /// </summary>
        public override void Copy(XmlNode val)
        {
            object self = this;
            BaseStep.AssignValue(ref self, val);

            // Example: after InitializeVars, m_TrafficType set to uplink with m_NumRB 30 updates
            // entry 1 to 30 RBs and leaves the downlink entry 0 unchanged.
            if (m_SchedulerSettings_IsDirty && !m_TrafficTypeSets_IsDirty) // AUTONOMOUS No TBSize Set
            {
                for (int i = 0; i < m_TrafficTypeSets.Length; i++)
                {
                    if (m_TrafficTypeSets[i].TrafficType == m_TrafficType)
                    {
                        m_TrafficTypeSets[i].NumRB = m_NumRB;
                        m_TrafficTypeSets[i].StartRB = m_StartRB;
                        // Modulation is written before IMCS because the entry's ModulationType
                        // setter can reset IMCS for uplink; writing IMCS afterwards keeps the
                        // scheduler's value.
                        m_TrafficTypeSets[i].ModulationType = m_ModulationType;
                        m_TrafficTypeSets[i].IMCS = m_IMCS;
                    }
                }
            }
            else if (m_SchedulerSettings_IsDirty && m_TrafficTypeSets_IsDirty) // AUTONOMOUS NO TBSize SET
            {
                // Neither branch runs while the single flag is false, so an array-only change
                // leaves both flags as they are.
                m_SchedulerSettings_IsDirty = false;
            }
        }
        #endregion

        #region Commit

        /// <summary>
        /// Selectively set Enum settings, without TBSize control
        /// </summary>
        /// <param name="TrafficType"></param>
        /// <param name="Modulation"></param>
        /// <param name="StartRB"></param>
        /// <param name="NumRB"></param>
        public DLSResultEnum Commit(TrafficTypeEnum TrafficType, ModulationTypeEnum Modulation, short StartRB, short NumRB)
        {
            // Each assignment runs ValidateSingleSettings, so an exception from the first one
            // stops before any value is stored or Commit is reached.
            this.TrafficType = TrafficType;
            this.Modulation = Modulation;
            this.StartingResourceBlock = StartRB;
            this.NumberOfResourceBlocks = NumRB;

            return this.Commit();
        }

        /// <summary>
        /// Selectively set Enum settings, without TBSize control
        /// </summary>
        /// <param name="TrafficType"></param>
        /// <param name="Modulation"></param>
        /// <param name="StartRB"></param>
        /// <param name="NumRB"></param>
        /// <param name="IMCS"></param>
        public DLSResultEnum Commit(TrafficTypeEnum TrafficType, ModulationTypeEnum Modulation, short StartRB, short NumRB, short IMCS)
        {
            this.TrafficType = TrafficType;
            this.Modulation = Modulation;
            this.StartingResourceBlock = StartRB;
            this.NumberOfResourceBlocks = NumRB;
            // Set after TrafficType and Modulation so that the caller's IMCS replaces the value
            // ValidateULIMCS has just forced.
            this.MaxIMCS = IMCS;

            return this.Commit();
        }
        /// <summary>
        /// Array Settings without TBSize control
        /// </summary>
        /// <param name="TrafficTypeSets"></param>
        public DLSResultEnum Commit(TrafficTypeSet[] TrafficTypeSets)
        {
            // Goes through the array setter so that both validators run before the parameterless
            // Commit.
            this.TrafficTypeSets = TrafficTypeSets;

            return this.Commit();
        }
        #endregion

        #region ValidateULIMCS
        /// <summary>
        /// Only uplink traffic is affected: QPSK gives 10 and 16QAM gives 28, while 64QAM and every
        /// other traffic type keep the current m_IMCS.
        /// </summary>
        private void ValidateULIMCS()
        {
            if (TrafficType == TrafficTypeEnum.TrafficType_UL_CCCH_DCCH_DTCH)
            {
                if (Modulation == ModulationTypeEnum.Modulation_QPSK)
                {
                    m_IMCS = 10;
                }
                else if (Modulation == ModulationTypeEnum.Modulation_16QAM)
                {
                    m_IMCS = 28;
                }
            }
        }
        #endregion

        #region Enums
        /// <summary>
        /// A nested type, so it is distinct from StaticScheduler.TrafficTypeEnum even though the
        /// members match.
        /// </summary>
        public enum TrafficTypeEnum
        {
            TrafficType_BCCH,
            TrafficType_PCCH,
            TrafficType_DL_CCCH_DCCH_DTCH,
            TrafficType_UL_CCCH_DCCH_DTCH,
            TrafficType_RACH_Response,
            TrafficType_Msg3,
        }

        public enum ModulationTypeEnum
        {
            Modulation_QPSK,
            Modulation_16QAM, 
            Modulation_64QAM
        }

        #endregion

        #region Members
        private TrafficTypeEnum m_TrafficType;
        private ModulationTypeEnum m_ModulationType;
        private short m_StartRB;
        private short m_NumRB;
        private short m_IMCS;
        private bool m_SwitchOnArraySettings;  
        private TrafficTypeSet[] m_TrafficTypeSets;
        private bool m_SchedulerSettings_IsDirty;
        private bool m_TrafficTypeSets_IsDirty;
        #endregion

        #region TrafficTypeSet (Class)
        /// <summary>
        /// A single array entry; IMCS starts at 10 from its initializer and follows the same uplink
        /// rule as the scheduler whenever TrafficType or ModulationType is set.
        /// </summary>
        [Serializable]
        public class TrafficTypeSet
        {
            private TrafficTypeEnum m_TrafficType;
            private ModulationTypeEnum m_Modulation;
            private short m_IMCS = 10;
            private short m_NumRB;
            private short m_StartRB;

            #region Properties
            [Category("Common Config")]
            public short NumRB
            {
                get { return m_NumRB; }
                set { m_NumRB = value; }
            }
            [Category("Common Config")]
            public short StartRB
            {
                get { return m_StartRB; }
                set { m_StartRB = value; }
            }
            [Category("Channel Type")]
            public TrafficTypeEnum TrafficType
            {
                get { return m_TrafficType; }
                set 
                { 
                    m_TrafficType = value;
                    ValidateULIMCS();            
                }
            }
            [Category("Common Config")]
            public ModulationTypeEnum ModulationType
            {
                get { return m_Modulation; }
                set 
                { 
                    m_Modulation = value;
                    ValidateULIMCS();
                }
            }
            [Category("UL Channel Only")]
            public short IMCS
            {
                get { return m_IMCS; }
                set { m_IMCS = value; }
            }
            #endregion

            #region Ctor's
            public TrafficTypeSet() { }
            /// <summary>
            /// IMCS stays at 10 unless the rule sets it to 28 for uplink 16QAM.
            /// </summary>
            public TrafficTypeSet(TrafficTypeEnum TrafficType, ModulationTypeEnum Modulation, short StartRB, short NumRB)
            {
                this.TrafficType = TrafficType;
                this.ModulationType = Modulation;
                this.StartRB = StartRB;
                this.NumRB = NumRB;
             }
            /// <summary>
            /// TrafficType and ModulationType apply the IMCS rule first, and IMCS is assigned last,
            /// so the given value stands.
            /// </summary>
            public TrafficTypeSet(TrafficTypeEnum TrafficType, ModulationTypeEnum Modulation, short StartRB, short NumRB, short IMCS)
            {
                this.TrafficType = TrafficType;
                this.ModulationType = Modulation;
                this.StartRB = StartRB;
                this.NumRB = NumRB;
                this.IMCS = IMCS;
            }
            #endregion

            #region ValidateULIMCS
            private void ValidateULIMCS()
            {
                if (this.TrafficType == TrafficTypeEnum.TrafficType_UL_CCCH_DCCH_DTCH)
                {
                    if (this.ModulationType == ModulationTypeEnum.Modulation_QPSK)
                    {
                        m_IMCS = 10;
                    }
                    else if (this.ModulationType == ModulationTypeEnum.Modulation_16QAM)
                    {
                        m_IMCS = 28;
                    }
                }
            }
            #endregion
        }
        #endregion

    }
    #region UI Only
    /// <summary>
    /// UI Only type object for the above AutonomousScheduler class, always visible and creatable by the UI DLScheduler infrastructure.
    /// </summary>
    [Serializable]
    [Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureAutonomousScheduler : AutonomousScheduler
    {
        /// <summary>
        /// The base constructor has already stored the instance and run InitializeVars before this
        /// body runs.
        /// </summary>
        public ConfigureAutonomousScheduler(eNodeB instance)
            : base(instance)
        {
            eNodeBRef = instance;
        }
    }
    #endregion
}
