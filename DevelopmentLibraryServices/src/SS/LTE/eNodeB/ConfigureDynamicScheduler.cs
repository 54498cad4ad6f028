/*
 * Holds dynamic scheduler settings for an eNodeB and checks whether a resource-block allocation
 * fits that eNodeB's bandwidth. Every public setter stores its value and raises one shared change
 * flag, so any edit marks the whole scheduler group as changed; InitializeVars sets defaults and
 * clears the flag. The Commit overload assigns eight settings through their properties and hands
 * off to the parameterless Commit. ValidateRBAllocation reads the uplink or downlink bandwidth
 * from eNodeBRef.PHY to find how many resource blocks exist.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.LTE.eNodeB;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    [Serializable]
    [ComVisible(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public partial class ConfigureDynamicScheduler : BaseConfigurationStep
    {
        [NonSerialized]
        internal eNodeB eNodeBRef = null;

        /// <summary>
        /// Equals the six members of TrafficTypeEnum.
        /// </summary>
        private const int MAX_TRAFFIC_TYPE_COUNT = 6;
        /// <summary>
        /// Length of the default CQI-to-IMCS table built in InitializeVars.
        /// </summary>
        private const int MAX_CQI_TABLE_COUNT = 16;
        #region Internal vars used to support public properties
        internal TrafficTypeEnum m_TrafficType;
        internal PMISelectionTypeEnum m_PMISelectionType;

        internal short m_StartRB;
        internal short m_NumRB;
        /// <summary>
        /// One flag shared by every property below, raised by any setter and cleared by
        /// SetDirtyBits(false).
        /// </summary>
        private bool m_SchedulerSettings_IsDirty;

        internal DefaultIMCSTypeEnum m_DefaultIMCSCodeWord1;
        internal DefaultIMCSTypeEnum m_DefaultIMCSCodeWord2;
        internal short[] m_CQItoIMCSMappingTable;
        internal bool m_Subframe5Enabled;
        internal bool m_bSubframe0Enabled;
        /// <summary>
        /// Set to true by the DefaultIMCSCodeWord2 setter, even when the value is unchanged, and
        /// reset to false only by InitializeVars.
        /// </summary>
        internal bool m_CW2Enabled;
        #endregion
        #region Public API properties
        public TrafficTypeEnum TrafficType
        {
            get { return m_TrafficType; }
            set { m_TrafficType = value; m_SchedulerSettings_IsDirty = true; }
        }
        public PMISelectionTypeEnum PMISelectionType
        {
            get { return m_PMISelectionType; }
            set { m_PMISelectionType = value; m_SchedulerSettings_IsDirty = true; }
        }
        public short StartingResourceBlock
        {
            get { return m_StartRB; }
            set { m_StartRB = value; m_SchedulerSettings_IsDirty = true; }
        }
        public short NumberOfResourceBlocks
        {
            get { return m_NumRB; }
            set { m_NumRB = value; m_SchedulerSettings_IsDirty = true; }
        }
        public DefaultIMCSTypeEnum DefaultIMCSCodeWord1
        {
            get { return m_DefaultIMCSCodeWord1; }
            set { m_DefaultIMCSCodeWord1 = value; m_SchedulerSettings_IsDirty = true; }
        }
        public DefaultIMCSTypeEnum DefaultIMCSCodeWord2
        {
            get { return m_DefaultIMCSCodeWord2; }
            set { m_DefaultIMCSCodeWord2 = value; m_SchedulerSettings_IsDirty = true; m_CW2Enabled = true; }
        }
        /// <summary>
        /// Stores the caller's array reference, so later edits to that array change the stored
        /// table without raising the change flag.
        /// </summary>
        public short[] CQItoIMCSMappingTable
        {
            get { return m_CQItoIMCSMappingTable; }
            set { m_CQItoIMCSMappingTable = value; m_SchedulerSettings_IsDirty = true; }
        }
        public bool Subframe5Enabled
        {
            get { return m_Subframe5Enabled; }
            set { m_Subframe5Enabled = value; m_SchedulerSettings_IsDirty = true; }
        }
        /// <summary>
        ///  Enables or disables subframe 0.
        /// </summary>
        public bool Subframe0Enabled
        {
            get { return m_bSubframe0Enabled; }
            set { m_bSubframe0Enabled = value; m_SchedulerSettings_IsDirty = true; }
        }

        #endregion


        #region Constructor
        public ConfigureDynamicScheduler(eNodeB instance)
        {
            this.eNodeBRef = instance;
            InitializeVars();
        }
        #endregion

        #region Override for BaseConfigurationStep
        /// <summary>
        /// The defaults give 50 blocks from block 0, which exactly fills the 50-block count the
        /// validation uses for 10 MHz. Codeword 2 starts disabled even though its IMCS is set,
        /// because the field is assigned directly rather than through the property.
        /// </summary>
        protected override void InitializeVars()
        {
            m_TrafficType = TrafficTypeEnum.TrafficType_DL_CCCH_DCCH_DTCH;
            m_StartRB = 0;
            m_NumRB = 50;
            m_DefaultIMCSCodeWord1 = DefaultIMCSTypeEnum.IMCS_28;
            m_DefaultIMCSCodeWord2 = DefaultIMCSTypeEnum.IMCS_28;
            m_CW2Enabled = false;
            m_PMISelectionType = PMISelectionTypeEnum.UsePMIAsConfiguration;
            // Sixteen entries; the first is -1, the numeric value of DefaultIMCSTypeEnum.IMCS_DTX,
            // and the rest rise from 0 to 27.
            m_CQItoIMCSMappingTable = new short[MAX_CQI_TABLE_COUNT] { -1, 0, 0, 2, 4, 
                                                                         6, 8, 11, 13, 15, 
                                                                         18, 20, 22, 24, 26, 27 };
            m_Subframe5Enabled = true;
            m_bSubframe0Enabled = true;
            SetDirtyBits(false);
        }

        #endregion            
        
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_SchedulerSettings_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// Only UL_CCCH_DCCH_DTCH traffic is checked against the uplink bandwidth; every other
        /// traffic type uses the downlink bandwidth. The allocation passes when StartRB is at least
        /// 0, NumRB is at least 1 and StartRB + NumRB does not exceed the block count. At 10 MHz
        /// (50 blocks), start 0 with 50 blocks passes, while start 10 with 50 blocks reaches 60 and
        /// fails.
        /// </summary>
        private bool ValidateRBAllocation()
        {
            /* The specifed RB allocation for each UE must be compatible with the eNB channel bandwidth. */
            bool RBValidationStatus = true;
            int iNumRB = 0;
			
			Bandwidth.BandwidthEnum bandWidth;
            if(this.m_TrafficType == TrafficTypeEnum.TrafficType_UL_CCCH_DCCH_DTCH)
            {
				bandWidth = eNodeBRef.PHY.Bandwidth.UplinkBandWidth;
			}
			else
			{
				bandWidth = eNodeBRef.PHY.Bandwidth.DownlinkBandWidth;
			}
			switch (bandWidth)
			{
				case Bandwidth.BandwidthEnum.Bandwidth_1_4_MHz:				
					iNumRB = 6; 
					break;
				case Bandwidth.BandwidthEnum.Bandwidth_3_MHZ:
					iNumRB = 15; 
					break;
				case Bandwidth.BandwidthEnum.Bandwidth_5_MHZ:
					iNumRB = 25; 
					break;
				case Bandwidth.BandwidthEnum.Bandwidth_10_MHZ:
					iNumRB = 50; 
					break;
				case Bandwidth.BandwidthEnum.Bandwidth_15_MHZ:
					iNumRB = 75; 
					break;
				case Bandwidth.BandwidthEnum.Bandwidth_20_MHZ:
					iNumRB = 100; 
					break;
				// A bandwidth outside the six listed throws instead of making the method return
				// false.
				default:
					throw new Exception("Unsupported eNodeB.PHY Bandwidth selected");                    
			}
            
            if ((0 > m_StartRB) || (0 > m_NumRB) ||  
                (m_StartRB + m_NumRB > iNumRB) || (m_StartRB > iNumRB - 1) ||
                (1 > m_NumRB) || (m_NumRB > iNumRB)
                )
                RBValidationStatus =false;
            return RBValidationStatus;
        }

        /// <summary>
        /// Subframe0Enabled is not a parameter, so its current value is kept. DefaultIMCSCodeWord2
        /// is always assigned here, so every call through this overload enables codeword 2.
        /// </summary>
        public DLSResultEnum Commit(TrafficTypeEnum TrafficType, PMISelectionTypeEnum PMISelectionType, short StartingResourceBlock, 
        short NumberOfResourceBlocks, DefaultIMCSTypeEnum DefaultIMCSCodeWord1, DefaultIMCSTypeEnum DefaultIMCSCodeWord2, 
        short[] CQItoIMCSMappingTable, bool Subframe5Enabled)
        {
            this.TrafficType = TrafficType;
            this.PMISelectionType = PMISelectionType;
            this.StartingResourceBlock = StartingResourceBlock;
            this.NumberOfResourceBlocks = NumberOfResourceBlocks;
            this.DefaultIMCSCodeWord1 = DefaultIMCSCodeWord1;
            this.DefaultIMCSCodeWord2 = DefaultIMCSCodeWord2;
            this.CQItoIMCSMappingTable = CQItoIMCSMappingTable;
            this.Subframe5Enabled = Subframe5Enabled;
            return Commit();
        }

        #region Enums
        public enum TrafficTypeEnum
        {
            TrafficType_BCCH = 0,
            TrafficType_PCCH,
            TrafficType_DL_CCCH_DCCH_DTCH,
            TrafficType_UL_CCCH_DCCH_DTCH,
            TrafficType_RACH_Response,
            TrafficType_Msg3
        }

        public enum PMISelectionTypeEnum
        {
            UsePMIAsConfiguration = 0,
            UseRandomPMI = 1
        }

        public enum DefaultIMCSTypeEnum
        {
            /// <summary>
            /// IMCS_DTX is -1, so IMCS_0 through IMCS_28 keep the numeric values 0 to 28.
            /// </summary>
            IMCS_DTX = -1,
            IMCS_0 = 0,
            IMCS_1,
            IMCS_2,
            IMCS_3,
            IMCS_4,
            IMCS_5,
            IMCS_6,
            IMCS_7,
            IMCS_8,
            IMCS_9,
            IMCS_10,
            IMCS_11,
            IMCS_12,
            IMCS_13,
            IMCS_14,
            IMCS_15,
            IMCS_16,
            IMCS_17,
            IMCS_18,
            IMCS_19,
            IMCS_20,
            IMCS_21,
            IMCS_22,
            IMCS_23,
            IMCS_24,
            IMCS_25,
            IMCS_26,
            IMCS_27,
            IMCS_28,
        }

        #endregion
    }
}
