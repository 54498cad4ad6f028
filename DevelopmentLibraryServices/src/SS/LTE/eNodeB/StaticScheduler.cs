/*
 * Holds the static scheduler configuration in three forms. The first is a single traffic-type
 * setting with modulation and transport block size for two codewords. The second is an array of
 * TrafficTypeSet entries without block sizes, and the third an array of TrafficTypeTBSet entries
 * with them. Commit overloads assign through the properties and then hand over to the
 * parameterless Commit, and single-value setters throw when SwitchOnArraySettings selects an array
 * mode. Copy reads an XmlNode through BaseStep.AssignValue and, guided by the dirty flags, mirrors
 * single values into matching entries of both arrays or drops them in favour of a changed array.
 * ValidateRBAllocation checks the resource block range against the eNodeB bandwidth.
 */
using System;
using System.Xml;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class StaticScheduler : BaseConfigurationStep
    {
        /// <summary>
        /// Not carried through serialization, so it is null on a deserialized instance until
        /// reassigned; ValidateRBAllocation dereferences it.
        /// </summary>
        [NonSerialized]
        internal eNodeB eNodeBRef = null;

        /// <summary>
        /// Passed with each incoming array to ValidateArray, for both array properties.
        /// </summary>
        private const int MAX_TRAFFIC_TYPE_COUNT = 2;
        /// <summary>
        /// Initialized false and never reassigned in this class, so under either array mode every
        /// single-value setter throws.
        /// </summary>
        private bool bCommitArraySettings = false;

        #region Properties
        [Browsable(false)]
        public TrafficTypeEnum TrafficType
        {
            get { return m_TrafficType; }
            // The guard runs before the store, so in an array mode the exception comes before the
            // field changes.
            set 
            { 
                ValidateSingleSettings(bCommitArraySettings); 
                m_TrafficType = value;
                m_SchedulerSettings_IsDirty = true; 
            }
        }

        [Browsable(false)]
        public ModulationTypeEnum Modulation
        {
            // Modulation reads and writes the codeword 1 value.
            get { return m_ModulationTypeCodeword1; }
            set 
            { 
                ValidateSingleSettings(bCommitArraySettings);
                m_ModulationTypeCodeword1 = value;
                m_SchedulerSettings_IsDirty = true; 
            }
        }

        /// <summary>
        /// Codeword 2 modulation reaches the arrays only through TrafficTypeTBSet entries in Copy,
        /// because TrafficTypeSet has no field for it.
        /// </summary>
        [Browsable(false)]
        public ModulationTypeEnum ModulationTypeCodeword2
        {
            get { return m_ModulationTypeCodeword2; }
            set 
            {
                ValidateSingleSettings(bCommitArraySettings);
                m_ModulationTypeCodeword2 = value;
                m_SchedulerSettings_IsDirty = true;
            }
        }

        /// <summary>
        /// Start and count are stored unchecked here; ValidateRBAllocation holds the range rule.
        /// </summary>
        [Browsable(false)]
        public short StartingResourceBlock
        {
            get { return m_StartRB; }
            set 
            { 
                ValidateSingleSettings(bCommitArraySettings);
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
                ValidateSingleSettings(bCommitArraySettings);
                m_NumRB = value;
                m_SchedulerSettings_IsDirty = true; 
            }
        }

        /// <summary>
        /// Also raises m_TBSize_IsDirty, which is what lets Copy overwrite block sizes in matching
        /// TB entries; TBSizeCodeword2 does the same.
        /// </summary>
        [Browsable(false)]
        public int TBSize
        {
            get { return m_TBSizeCodeword1; }
            set 
            { 
                ValidateSingleSettings(bCommitArraySettings);
                m_TBSizeCodeword1 = value;
                m_SchedulerSettings_IsDirty = true;
                m_TBSize_IsDirty = true; 
            }
        }

        [Browsable(false)]
        public int TBSizeCodeword2
        {
            get { return m_TBSizeCodeword2; }
            set 
            {
                ValidateSingleSettings(bCommitArraySettings);
                m_TBSizeCodeword2 = value;
                m_SchedulerSettings_IsDirty = true;
                m_TBSize_IsDirty = true;
            }
        }

        public TrafficTypeSet[] TrafficTypeSets
        {
            get { return m_TrafficTypeSets; }
            // Unlike the single-value setters, the array setters make no ArraySettingsEnum check,
            // so they are accepted in any mode.
            set
            {
                ValidateArray(value, MAX_TRAFFIC_TYPE_COUNT); 
                m_TrafficTypeSets = value;
                m_TrafficTypeSets_IsDirty = true; 
            }
        }

        /// <summary>
        /// Using an array of TrafficTypeTBSet class, used for configuring a series of schedule StaticSchedulers
        /// </summary>
        public TrafficTypeTBSet[] TrafficTypeTBSets
        {
            get { return m_TrafficTypeTBSets; }
            set 
            { 
                // Raising this flag makes Copy discard pending single settings instead of
                // mirroring them.
                ValidateArray(value, MAX_TRAFFIC_TYPE_COUNT);
                m_TrafficTypeTBSets = value;
                m_TrafficTypeTBSets_IsDirty = true;
            }
        }

        [Browsable(false)]
        public ArraySettingsEnum SwitchOnArraySettings
        {
            get { return m_ArraySettings; }
            // Changing the mode marks nothing dirty; it only decides whether later single-value
            // setters throw, and the default NoArraySettings lets them through.
            set { m_ArraySettings = value; }
        }
        #endregion

        #region Ctor
        public StaticScheduler(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }
        #endregion

        #region InitializeVars
        /// <summary>
        /// Defaults are BCCH on RBs 0 to 3 with zero block sizes and no array mode. Each array gets
        /// a downlink entry with 50 RBs and an uplink entry with 20 RBs, and the TB array adds the
        /// listed sizes for both codewords. Everything is written directly, so no guard runs.
        /// </summary>
        protected override void InitializeVars()
        {
            m_TrafficType = TrafficTypeEnum.TrafficType_BCCH;
            m_ModulationTypeCodeword1 = ModulationTypeEnum.Modulation_QPSK;
            m_ModulationTypeCodeword2 = ModulationTypeEnum.Modulation_QPSK;
            m_StartRB = 0;
            m_NumRB = 4;
            m_TBSizeCodeword1 = 0;
            m_TBSizeCodeword2 = 0;
            m_ArraySettings = ArraySettingsEnum.NoArraySettings;

            // TrafficTypeSset Array
            m_TrafficTypeSets = new TrafficTypeSet[2];
            m_TrafficTypeTBSets = new TrafficTypeTBSet[2];
            for (int i = 0; i < 2; i++)
            {
                m_TrafficTypeSets[i] = new TrafficTypeSet();
            }
            for (int i = 0; i < 2; i++)
            {
                m_TrafficTypeTBSets[i] = new TrafficTypeTBSet();
            }

            m_TrafficTypeSets[0].TrafficType = TrafficTypeEnum.TrafficType_DL_CCCH_DCCH_DTCH;
            m_TrafficTypeSets[0].ModulationType = ModulationTypeEnum.Modulation_QPSK;
            m_TrafficTypeSets[0].NumRB = 50;
            m_TrafficTypeSets[0].StartRB = 0;
            m_TrafficTypeSets[1].TrafficType = TrafficTypeEnum.TrafficType_UL_CCCH_DCCH_DTCH;
            m_TrafficTypeSets[1].ModulationType = ModulationTypeEnum.Modulation_QPSK;
            m_TrafficTypeSets[1].NumRB = 20;
            m_TrafficTypeSets[1].StartRB = 0;

            m_TrafficTypeTBSets[0].TrafficType = TrafficTypeEnum.TrafficType_DL_CCCH_DCCH_DTCH;
            m_TrafficTypeTBSets[0].ModulationType = ModulationTypeEnum.Modulation_QPSK;
            m_TrafficTypeTBSets[0].ModulationTypeCodeword2 = ModulationTypeEnum.Modulation_QPSK;
            m_TrafficTypeTBSets[0].NumRB = 50;
            m_TrafficTypeTBSets[0].StartRB = 0;
            m_TrafficTypeTBSets[0].TBSize = 7992;
            m_TrafficTypeTBSets[0].TBSizeCodeword2 = 7992;
            m_TrafficTypeTBSets[1].TrafficType = TrafficTypeEnum.TrafficType_UL_CCCH_DCCH_DTCH;
            m_TrafficTypeTBSets[1].ModulationType = ModulationTypeEnum.Modulation_QPSK;
            m_TrafficTypeTBSets[1].ModulationTypeCodeword2 = ModulationTypeEnum.Modulation_QPSK;
            m_TrafficTypeTBSets[1].NumRB = 20;
            m_TrafficTypeTBSets[1].StartRB = 0;
            m_TrafficTypeTBSets[1].TBSize = 3496;
            m_TrafficTypeTBSets[1].TBSizeCodeword2 = 3496;

            // SetDirtyBits clears only the single and TB-size flags, so the two array flags are
            // cleared on their own.
            this.SetDirtyBits(false);
            m_TBSize_IsDirty = false;
            m_TrafficTypeTBSets_IsDirty = false;
            m_TrafficTypeSets_IsDirty = false;
        }
        #endregion

        #region Copy
        /// <summary>
        /// The first branch runs only when single settings changed and neither array did. Each
        /// entry in either array whose TrafficType equals m_TrafficType then takes the codeword 1
        /// modulation and the RB range. TB entries also take the codeword 2 modulation and, only if
        /// a size was set, both block sizes.
        /// </summary>
        public override void Copy(XmlNode val)
        {
            object self = this;
            BaseStep.AssignValue(ref self, val);

            if (m_SchedulerSettings_IsDirty && !m_TrafficTypeSets_IsDirty && !m_TrafficTypeTBSets_IsDirty)
            {
                for (int i = 0; i < m_TrafficTypeSets.Length; i++)
                {
                    // Example with the defaults: downlink traffic with m_NumRB 25 changes entry 0
                    // of both arrays to 25 RBs; BCCH matches no entry, so nothing changes.
                    if (m_TrafficTypeSets[i].TrafficType == m_TrafficType)
                    {
                        m_TrafficTypeSets[i].ModulationType = m_ModulationTypeCodeword1;
                        m_TrafficTypeSets[i].NumRB = m_NumRB;
                        m_TrafficTypeSets[i].StartRB = m_StartRB;
                    }
                }
                // This loop runs independently of the first, so a traffic type present in only one
                // array updates only that array.
                for (int i = 0; i < m_TrafficTypeTBSets.Length; i++)
                {
                    if (m_TrafficTypeTBSets[i].TrafficType == m_TrafficType)
                    {
                        m_TrafficTypeTBSets[i].ModulationType = m_ModulationTypeCodeword1;
                        m_TrafficTypeTBSets[i].ModulationTypeCodeword2 = m_ModulationTypeCodeword2;
                        m_TrafficTypeTBSets[i].NumRB = m_NumRB;
                        m_TrafficTypeTBSets[i].StartRB = m_StartRB;
                        // When only modulation and RBs were set, the entry keeps its existing
                        // sizes, such as the default 7992 for downlink.
                        if (m_TBSize_IsDirty)
                        {
                            m_TrafficTypeTBSets[i].TBSize = m_TBSizeCodeword1;
                            m_TrafficTypeTBSets[i].TBSizeCodeword2 = m_TBSizeCodeword2;
                        }
                    }
                }
            }
            else if (m_SchedulerSettings_IsDirty && (m_TrafficTypeSets_IsDirty || m_TrafficTypeTBSets_IsDirty))
            {
                // Any changed array takes precedence: the single flag is cleared and the arrays
                // are left as loaded.
                m_SchedulerSettings_IsDirty = false;
            }
        }
        #endregion

        #region SetDirtyBitState
        /// <summary>
        /// Raises or clears the single-settings and TB-size flags together; the array flags are
        /// untouched.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            this.m_SchedulerSettings_IsDirty = DirtyBitState;
            this.m_TBSize_IsDirty = DirtyBitState;
        }
        #endregion

        #region Commit

        /// <summary>
        /// Selectively set Enum settings, without TBSize control
        /// </summary>
        /// <param name="TrafficType"></param>
        /// <param name="ModulationTypeCodeword1"></param>
        /// <param name="StartRB"></param>
        /// <param name="NumRB"></param>
        public DLSResultEnum Commit(TrafficTypeEnum TrafficType, ModulationTypeEnum ModulationTypeCodeword1, short StartRB, short NumRB)
        {
            // Runs the guard four times through the properties; an exception from any of them
            // stops before Commit.
            this.TrafficType = TrafficType;
            this.Modulation = ModulationTypeCodeword1;
            this.StartingResourceBlock = StartRB;
            this.NumberOfResourceBlocks = NumRB;
            // Written straight to the field, so codeword 2 copies codeword 1 without a guard; the
            // TB-size flag is not raised, so the existing block sizes stay.
            this.m_ModulationTypeCodeword2 = ModulationTypeCodeword1;

            return this.Commit();
        }
        /// <summary>
        /// Array Settings without TBSize control
        /// </summary>
        /// <param name="TrafficTypeSets"></param>
        public DLSResultEnum Commit(TrafficTypeSet[] TrafficTypeSets)
        {
            // The array form without sizes; it leaves the TB array and its flag as they are.
            this.TrafficTypeSets = TrafficTypeSets;

            return this.Commit();
        }
        /// <summary>
        /// Selectively set Enum settings, with TBSize control
        /// </summary>
        /// <param name="TrafficType"></param>
        /// <param name="ModulationTypeCodeword1"></param>
        /// <param name="StartRB"></param>
        /// <param name="NumRB"></param>
        /// <param name="TBSize"></param>
        /// <param name="ModulationTypeCodeword2"></param>
        /// <param name="TBSizeCodeword2"></param>
        public DLSResultEnum Commit(TrafficTypeEnum TrafficType, ModulationTypeEnum ModulationTypeCodeword1, short StartRB, short NumRB, int TBSize, ModulationTypeEnum ModulationTypeCodeword2, int TBSizeCodeword2)
        {
            // Every value goes through its property, so the guard runs seven times and both the
            // single and TB-size flags are raised.
            this.TrafficType = TrafficType;
            this.Modulation = ModulationTypeCodeword1;
            this.ModulationTypeCodeword2 = ModulationTypeCodeword2;
            this.StartingResourceBlock = StartRB;
            this.NumberOfResourceBlocks = NumRB;
            this.TBSize = TBSize;
            this.TBSizeCodeword2 = TBSizeCodeword2;

            return this.Commit();
        }
        /// <summary>
        /// Selectively set Enum settings, with TBSize control, where only codeword 1 values will be set regardless.
        /// </summary>
        /// <param name="TrafficType"></param>
        /// <param name="Modulation"></param>
        /// <param name="StartRB"></param>
        /// <param name="NumRB"></param>
        /// <param name="TBSize"></param>
        public DLSResultEnum Commit(TrafficTypeEnum TrafficType, ModulationTypeEnum Modulation, short StartRB, short NumRB, int TBSize)
        {
            this.TrafficType = TrafficType;
            this.Modulation = Modulation;
            this.StartingResourceBlock = StartRB;
            this.NumberOfResourceBlocks = NumRB;
            this.TBSize = TBSize;
            // Codeword 2 mirrors codeword 1 for both modulation and block size through direct
            // field writes, e.g. TBSize 3496 gives TBSizeCodeword2 3496.
            this.m_ModulationTypeCodeword2 = Modulation;
            this.m_TBSizeCodeword2 = TBSize;

            return this.Commit();
        }
        /// <summary>
        /// Array Settings with TBSize control
        /// </summary>
        /// <param name="TrafficTypeTBSets"></param>
        public DLSResultEnum Commit(TrafficTypeTBSet[] TrafficTypeTBSets)
        {
            // Goes through the TB array setter, so ValidateArray runs before Commit.
            this.TrafficTypeTBSets = TrafficTypeTBSets;

            return this.Commit();
        }
        
        #endregion

        #region ValidateSingleSettings
		/// <summary>
		/// Ensures that single settings won't be used while Array settings are in effect.
		/// </summary>
		protected void ValidateSingleSettings(bool bCommitArraySettings)
		{
            // NoArraySettings, and any value outside the listed cases, falls through without
            // throwing.
            switch (m_ArraySettings)
            {
                case ArraySettingsEnum.ArraySettingsNoTBSize :
                case ArraySettingsEnum.ArraySettingsWithTBSize:
                    if (!bCommitArraySettings)
                        throw new Exception("Single setting is NOT supported with Array settings on.");
                    break;
            }

        }
        #endregion

        #region ValidateRBAllocation
        /// <summary>
        /// Uses the uplink bandwidth for uplink traffic and the downlink bandwidth otherwise, both
        /// read through eNodeBRef.PHY. It maps them to resource blocks: 1.4, 3, 5, 10, 15 and 20
        /// MHz give 6, 15, 25, 50, 75 and 100; any other value throws.
        /// </summary>
        private bool ValidateRBAllocation()
        {
            bool bRetVal = true;
            int BandwidthInResourceBlocks = 0;
            Bandwidth.BandwidthEnum tmpBw;

            if (this.m_TrafficType == TrafficTypeEnum.TrafficType_UL_CCCH_DCCH_DTCH)
                tmpBw = this.eNodeBRef.PHY.Bandwidth.UplinkBandWidth;
            else
                tmpBw = this.eNodeBRef.PHY.Bandwidth.DownlinkBandWidth;


            switch (tmpBw)
            {
                case Bandwidth.BandwidthEnum.Bandwidth_1_4_MHz:
                    BandwidthInResourceBlocks = 6;
                    break;
                case Bandwidth.BandwidthEnum.Bandwidth_3_MHZ:
                    BandwidthInResourceBlocks = 15;
                    break;
                case Bandwidth.BandwidthEnum.Bandwidth_5_MHZ:
                    BandwidthInResourceBlocks = 25;
                    break;
                case Bandwidth.BandwidthEnum.Bandwidth_10_MHZ:
                    BandwidthInResourceBlocks = 50;
                    break;
                case Bandwidth.BandwidthEnum.Bandwidth_15_MHZ:
                    BandwidthInResourceBlocks = 75;
                    break;
                case Bandwidth.BandwidthEnum.Bandwidth_20_MHZ:
                    BandwidthInResourceBlocks = 100;
                    break;
                default:
                    throw new Exception("Unsupported eNodeB.PHY Bandwidth selected");
            }

            // Valid only when the start lies from 0 to N minus 1, the count from 1 to N, and start
            // plus count stays at most N. Example at 10 MHz (N 50): start 0 with 50 passes, start
            // 10 with 45 gives 55 and fails, and a count of 0 fails.
            if ((this.m_StartRB + this.m_NumRB) > BandwidthInResourceBlocks || this.m_StartRB < 0 || this.m_StartRB > (BandwidthInResourceBlocks - 1) || this.m_NumRB < 1 || this.m_NumRB > BandwidthInResourceBlocks)
                bRetVal = false;

            return bRetVal;
        }
        #endregion

        #region Enums
        /// <summary>
        /// A nested type, distinct from AutonomousScheduler.TrafficTypeEnum even though the members
        /// match.
        /// </summary>
        public enum TrafficTypeEnum
        {
            TrafficType_BCCH,
            TrafficType_PCCH,
            TrafficType_DL_CCCH_DCCH_DTCH,
            TrafficType_UL_CCCH_DCCH_DTCH,
            TrafficType_RACH_Response,
            TrafficType_Msg3
        }

        public enum ModulationTypeEnum
        {
            Modulation_QPSK,
            Modulation_16QAM, 
            Modulation_64QAM
        }

        /// <summary>
        /// Chooses whether single settings are allowed (NoArraySettings) or blocked because an
        /// array form is in use, with or without block sizes.
        /// </summary>
        public enum ArraySettingsEnum
        {
            NoArraySettings,
            ArraySettingsNoTBSize,
            ArraySettingsWithTBSize
        }
        #endregion

        #region Members

        private TrafficTypeEnum m_TrafficType;
        private ModulationTypeEnum m_ModulationTypeCodeword1;
        private ModulationTypeEnum m_ModulationTypeCodeword2;
        private short m_StartRB;
        private short m_NumRB;
        /// <summary>
        /// Block size for codeword 1, exposed as TBSize; it is zero by default.
        /// </summary>
        private int m_TBSizeCodeword1;
        private int m_TBSizeCodeword2;
        private ArraySettingsEnum m_ArraySettings;
        private TrafficTypeSet[] m_TrafficTypeSets;
        private TrafficTypeTBSet[] m_TrafficTypeTBSets;
        private bool m_SchedulerSettings_IsDirty;
        private bool m_TrafficTypeSets_IsDirty;
        private bool m_TrafficTypeTBSets_IsDirty;
        /// <summary>
        /// Raised only by the two TBSize setters and SetDirtyBits(true); Copy checks it before
        /// pushing sizes into TB entries.
        /// </summary>
        private bool m_TBSize_IsDirty;




        #endregion

        #region TrafficTypeSet (Class)
        /// <summary>
        /// An array entry without block sizes and with plain setters, so unlike the autonomous
        /// entry it has no IMCS and no validation.
        /// </summary>
        [Serializable]
        public class TrafficTypeSet
        {
            private TrafficTypeEnum m_TrafficType;
            private ModulationTypeEnum m_ModulationCodeword1;
            private short m_NumRB;
            private short m_StartRB;

            #region Properties

            public short NumRB
            {
                get { return m_NumRB; }
                set { m_NumRB = value; }
            }

            public short StartRB
            {
                get { return m_StartRB; }
                set { m_StartRB = value; }
            }

            public TrafficTypeEnum TrafficType
            {
                get { return m_TrafficType; }
                set { m_TrafficType = value; }
            }

            public ModulationTypeEnum ModulationType
            {
                get { return m_ModulationCodeword1; }
                set { m_ModulationCodeword1 = value; }
            }
            #endregion

            #region Ctor's
            public TrafficTypeSet() { }
            /// <summary>
            /// Parameters come as type, start, count, then modulation, unlike the autonomous
            /// entry's type, modulation, start, count.
            /// </summary>
            public TrafficTypeSet(TrafficTypeEnum TrafficType, short StartRB, short NumRB, ModulationTypeEnum ModulationTypeCodeword1)
            {
                this.TrafficType = TrafficType;
                this.StartRB = StartRB;
                this.NumRB = NumRB;
                this.ModulationType = ModulationTypeCodeword1;
            }
            #endregion
        }

        #endregion

        #region TrafficTypeTBSet (Class)
        /// <summary>
        /// An array entry with modulation and block size for both codewords; its setters store
        /// values unchecked.
        /// </summary>
        [Serializable]
        public class TrafficTypeTBSet
        {
            private TrafficTypeEnum m_TrafficType;
            private ModulationTypeEnum m_ModulationCodeword1;
            private ModulationTypeEnum m_ModulationCodeword2;
            private short m_NumRB;
            private short m_StartRB;
            private int m_TBSizeCodeword1;
            private int m_TBSizeCodeword2;

            #region Properties
            public short NumRB
            {
                get { return m_NumRB; }
                set { m_NumRB = value; }
            }

            public short StartRB
            {
                get { return m_StartRB; }
                set { m_StartRB = value; }
            }

            public TrafficTypeEnum TrafficType
            {
                get { return m_TrafficType; }
                set { m_TrafficType = value; }
            }

            public ModulationTypeEnum ModulationType
            {
                get { return m_ModulationCodeword1; }
                set { m_ModulationCodeword1 = value; }
            }

            public ModulationTypeEnum ModulationTypeCodeword2
            {
                get { return m_ModulationCodeword2; }
                set { m_ModulationCodeword2 = value; }
            }

            public int TBSize
            {
                get { return m_TBSizeCodeword1; }
                set { m_TBSizeCodeword1 = value; }
            }

            public int TBSizeCodeword2
            {
                get { return m_TBSizeCodeword2; }
                set { m_TBSizeCodeword2 = value; }
            }
            #endregion

            #region Ctor's
            public TrafficTypeTBSet() { }
            /// <summary>
            /// The sizes for both codewords come before both modulations in this parameter list.
            /// </summary>
            public TrafficTypeTBSet(TrafficTypeEnum TrafficType, short StartRB, short NumRB, int TBSize,
                        int TBSizeCodeword2, ModulationTypeEnum ModulationTypeCodeword1, ModulationTypeEnum ModulationTypeCodeword2)
            {
                this.TrafficType = TrafficType;
                this.StartRB = StartRB;
                this.NumRB = NumRB;
                this.TBSize = TBSize;
                this.TBSizeCodeword2 = TBSizeCodeword2;
                this.ModulationType = ModulationTypeCodeword1;
                this.ModulationTypeCodeword2 = ModulationTypeCodeword2;


            }
            #endregion
        }
        #endregion

    }
    #region UI Only
    /// <summary>
    /// UI Only type object for the above StaticScheduler class, always visible and creatable by the UI DLScheduler infrastructure.
    /// </summary>
    [Serializable]
    [Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigureStaticScheduler : StaticScheduler
    {
        /// <summary>
        /// The base constructor has already stored the instance and run InitializeVars before this
        /// body runs.
        /// </summary>
        public ConfigureStaticScheduler(eNodeB instance)
            : base(instance)
        {
            eNodeBRef = instance;
        }
    }
    #endregion
}
