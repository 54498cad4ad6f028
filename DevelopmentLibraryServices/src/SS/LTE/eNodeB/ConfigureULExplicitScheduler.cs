using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using eAirAccessInterfaces;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// This class sets the span settings for Extended SubFrame Configuration List
    /// e.g: DLSRef.LTE.eNodeB[eNodeBIndex].ConfigureULExplicitScheduler.ULSubframeConfigurationList = new DLSRef.LTE.eNodeB[eNodeBIndex].ConfigureULExplicitScheduler.ExplicitULSchedulerSubframeList[3]
    /// DLSRef.LTE.eNodeB[eNodeBIndex].ConfigureULExplicitScheduler.ULSubframeConfigurationList[0].ModulationType = 1;
    /// DLSRef.LTE.eNodeB[eNodeBIndex].ConfigureULExplicitScheduler.ULSubframeConfigurationList[0].NumRB = 9;
    /// DLSRef.LTE.eNodeB[eNodeBIndex].ConfigureULExplicitScheduler.ULSubframeConfigurationList[0].StartRB = 0;
    /// DLSRef.LTE.eNodeB[eNodeBIndex].ConfigureULExplicitScheduler.ULSubframeConfigurationList[0].TBSize = 3496;
    /// DLSRef.LTE.eNodeB[eNodeBIndex].ConfigureULExplicitScheduler.ULSubframeConfigurationList[0].SFN = 3;
    /// DLSRef.LTE.eNodeB[eNodeBIndex].ConfigureULExplicitScheduler.ULSubframeConfigurationList[0].TransferEnabled = true;
    /// 
    /// To configure UL scheduler, we use the following code snippet : 
    /// DLSRef.LTE.eNodeB[eNodeBIndex].ConfigureULExplicitScheduler.Commit(ULSubframeConfigurationList = new 
    /// DLSRef.LTE.eNodeB[eNodeBIndex].ConfigureULExplicitScheduler.ExplicitULSchedulerSubframeList[3]);
    /// </summary>
    [Serializable]
    public class ConfigureULExplicitScheduler : BaseConfigurationStep
    {
        #region Numeric type holders
        /// <summary>
        /// This sets the default list length and the largest array the setter accepts; the defaults
        /// give SFN 0 to 9, one entry per subframe.
        /// </summary>
        public const int MAX_EXP_SCHEDULER_CONFIG_LIST_COUNT = 10;
        #endregion

        #region Enumeration type holders

        /// <summary>
        /// Defines sub frame number which is assigned to the configuration entry.
        /// </summary>
        /// <remarks>
        /// ex: This value, start_RB, num_RB and tbsize are set when Explit scheduler reads next configuration entry.
        /// In explicit scheduler, the configuration entry is applied after at least 5 subframes later from the current subframe is passed.
        /// 1. 10 subframes are enough gap from read by explicit scheduler to use.
        /// 2. No data is necessary to be set. When the scheduler read DCI assigned from this configuration entry again, minimum data to fulfill the assigned space in TBB is set.
        /// </remarks>
        public enum SubFrameNumberEnum
        {
            /// <summary>
            /// Assigns sub frame number to 0
            /// </summary>
            Subframe_0 = 0,

            /// <summary>
            /// Assigns sub frame number to 1
            /// </summary>
            Subframe_1 = 1,

            /// <summary>
            /// Assigns sub frame number to 2
            /// </summary>
            Subframe_2 = 2,

            /// <summary>
            /// Assigns sub frame number to 3
            /// </summary>
            Subframe_3 = 3,

            /// <summary>
            /// Assigns sub frame number to 4
            /// </summary>
            Subframe_4 = 4,

            /// <summary>
            /// Assigns sub frame number to 5
            /// </summary>
            Subframe_5 = 5,

            /// <summary>
            /// Assigns sub frame number to 6
            /// </summary>
            Subframe_6 = 6,

            /// <summary>
            /// Assigns sub frame number to 7
            /// </summary>
            Subframe_7 = 7,

            /// <summary>
            /// Assigns sub frame number to 8
            /// </summary>
            Subframe_8 = 8,

            /// <summary>
            /// Assigns sub frame number to 9
            /// </summary>
            Subframe_9 = 9
        }

        /// <summary>
        /// Defines the type of modulation required.
        /// </summary>
        /// <remarks>
        /// Set value when modulation is different from normal modulation table.
        /// </remarks>
        public enum ModulationTypeEnum
        {
            /// <summary>
            /// Assigns 1 time Quadrature Phase Shift Keying
            /// </summary>
            Modulation_QPSK = 0,

            /// <summary>
            /// Assigns 2 time Quadrature Amplitude Shift Keying
            /// </summary>
            Modulation_16QAM = 1
        }

        /// <summary>
        /// Defines the type of traffic for the corresponding allocation
        /// </summary>
        public enum TrafficTypeEnum
        {
            /// <summary>
            /// This configuration is for sending message to UE.
            /// </summary>
            TrafficType_DL_CCCH_DCCH_DTCH = 0,

            /// <summary>
            /// This configuration is for recieving message to UE.
            /// </summary>
            TrafficType_UL_CCCH_DCCH_DTCH = 1
        }
        #endregion


        #region Class type holders
   
        /// <summary>
        /// This class holds the scheduler subframe configuration list for uplink.
        /// </summary>
        [Serializable]
        public class ExplicitULSchedulerSubframeList
        {
            #region Class members

            /// <summary>
            /// Sub frame Number
            /// </summary>
            public SubFrameNumberEnum m_SFN;

            /// <summary>
            /// Specifies nothing is transfered when the scheduler reads a configuration.
            /// </summary>
            /// <remarks>
            /// This flag is used to distribute the load because explicit scheduler consumes much time compare to normal scheduler.
            /// Each subframe, the number of configuration entries which is indicated with this flag discribe below is handled.
            /// Choose that enough gap of frames which aggregates possibility of the DCI collision.
            /// The peformance of explicit scheduler decreases if the erudition of settings is failed.
            /// This performance decreasing was evaluated because the specific performance decreasing was found at the case that 5 line of gap could not be kept while 10 entries in configuration were handled each 1 ticks.
            /// The 10 entries is necessary to operate easy for customer, so it is not optioan.
            /// 10 lines of space with at least 5 lines set False is recommended in customer configuration.
            /// In more size of configuration lists, set more explicit gaps.
            /// Not used for receive configuration.
            /// </remarks>
            public bool m_TransferEnabled;

            /// <summary>
            /// Modulation type required
            /// </summary>
            private ModulationTypeEnum m_Modulation;

            /// <summary>
            /// Number of valid RB configured
            /// </summary>
            private short m_NumRB;
 
            /// <summary>
            /// Start RB assigned by this configuration
            /// </summary>
            private short m_StartRB;

            /// <summary>
            /// Maximum TB size at the assignment configured by this configuration.
            /// </summary>
            private int m_TBSize;
       
            /// <summary>
            /// Traffic Type
            /// </summary>
            private TrafficTypeEnum m_TrafficType;
            #endregion


            /// <summary>
            /// This attribute holds the number of valid Resource Blocks (RB) configured.
            /// This value and start_RB discribes the number of used resource blocks(RBs) of LTE.
            /// Minimum value is 6. Maximum value is 100.
            /// This value must be same as num_RB_UL specified as BLTE_ENotify_ConnectedInfo structure.
            /// The explicit scheduler does not confirm validation of configuration.
            /// </summary>
            public short NumRB
            {
                get
                {
                    return m_NumRB;
                }
                set
                {
                    m_NumRB = value;
                }
            }
            
            /// <summary>
            /// This attribute holds the start resource block(RB) assigned by this configuration.
            /// Start_RB+ NumRB <= 100. This is the restriction for 20MHz bandwidth, so it can be changed at other bandwidthes.
            /// The explicit scheduler does not confirm validation of configuration.
            /// </summary>
            public short StartRB
            {
                get
                {
                    return m_StartRB;
                }
                set
                {
                    m_StartRB = value;
                }

            } 

            /// <summary>
            /// Gets or sets the modulation type required
            /// </summary>
            public ModulationTypeEnum ModulationType
            {
                get
                {
                    return m_Modulation;
                }
                set
                {
                    m_Modulation = value;
                }
            }

            /// <summary>
            /// Gets or sets the maximum TB size at the assignment configured by this configuration.
            /// </summary>
            public int TBSize
            {
                get
                {
                    return m_TBSize;
                }
                set
                {
                    m_TBSize = value;
                }
            }

            /// <summary>
            /// Gets or sets the sub frame number which is assigned to the configuration entry.
            /// </summary>
            public SubFrameNumberEnum SFN
            {
                get
                {
                    return m_SFN;
                }
                set
                {
                    m_SFN = value;
                }
            }

            /// <summary>
            /// Gets or sets specifies whether to transfer the entries or not when scheduler reads a configuration.
            /// </summary>
            public bool TransferEnabled
            {
                get
                {
                    return m_TransferEnabled;
                }
                set
                {
                    m_TransferEnabled = value;
                }
            }

            /// <summary>
            /// Initializes a new instance of the ExplicitULSchedulerSubframeList class
            /// </summary>
            public ExplicitULSchedulerSubframeList()
            { }

            /// <summary>
            /// Initializes a new instance of the ExplicitULSchedulerSubframeList class
            /// </summary>
            public ExplicitULSchedulerSubframeList(ModulationTypeEnum Modulation, short StartRB, short NumRB, int TBSize, short SFN, bool TransferEnabled)
            {
                this.ModulationType = Modulation;
                this.StartRB = StartRB;
                this.NumRB = NumRB;
                this.TBSize = TBSize;
                // A short outside 0 to 9 is still cast, producing an enum value that has no name;
                // it is not checked here.
                this.SFN = (SubFrameNumberEnum)SFN;
                this.TransferEnabled = TransferEnabled;
            }
        }
        #endregion

        #region private member declaration
        #endregion

        #region internal classes holders
        [NonSerialized]
        internal eNodeB eNodeBRef = null;
        #endregion

        #region private attribute holders
        /// <summary>
        /// The field initializer is replaced at once by InitializeVars, which also fills every
        /// slot.
        /// </summary>
        private ExplicitULSchedulerSubframeList[] m_ULSubframeConfigurationArray = new ExplicitULSchedulerSubframeList[MAX_EXP_SCHEDULER_CONFIG_LIST_COUNT];
        #endregion

        #region private dirty bit holders
        private bool m_ULSubframeConfigurationArray_IsDirty = false;
        #endregion

        #region public attribute holders 

        /// <summary>
        /// Holds the number of entries in configuration list for uplink.
        /// Scheduling processing is handled for all entries of configuration list every subframe.
        /// This is important setting because UL scheduling is through excusion of the necessary amount of PRB and TB size in granted uplink data.
        /// </summary>
        public ExplicitULSchedulerSubframeList[] ULSubframeConfigurationList
        {
            set
            {
                // Replacing the array keeps the caller's reference, so later edits to its elements
                // change what the next Commit sends.
                ValidateArray(value, MAX_EXP_SCHEDULER_CONFIG_LIST_COUNT);
                m_ULSubframeConfigurationArray = value;
                m_ULSubframeConfigurationArray_IsDirty = true;
            }
            get
            {
                return m_ULSubframeConfigurationArray;
            }
        }
     
        #endregion
        
        /// <summary>
        /// This method initializes the new instance of the ConfigureULExplicitScheduler class and assigns eNodeB instance to reference.
        /// </summary>
        public ConfigureULExplicitScheduler(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// This method initializes the variables.
        /// </summary>
        protected override void InitializeVars()
        {
            m_ULSubframeConfigurationArray = new ExplicitULSchedulerSubframeList[MAX_EXP_SCHEDULER_CONFIG_LIST_COUNT];
            for (int i = 0; i < MAX_EXP_SCHEDULER_CONFIG_LIST_COUNT; i++)
            {
                // Every slot gets an object, so Commit can loop over the array without a null
                // check. An array given by the caller may still contain nulls.
                m_ULSubframeConfigurationArray[i] = new ExplicitULSchedulerSubframeList();
                // Default entry i targets subframe i; for example, entry 3 uses Subframe_3 with 20
                // RBs, StartRB 0, TBSize 3496 and QPSK.
                m_ULSubframeConfigurationArray[i].SFN = (SubFrameNumberEnum)i;
                m_ULSubframeConfigurationArray[i].NumRB = 20;
                m_ULSubframeConfigurationArray[i].TransferEnabled = true;
                m_ULSubframeConfigurationArray[i].TBSize = 3496;
                m_ULSubframeConfigurationArray[i].ModulationType = ModulationTypeEnum.Modulation_QPSK;
            }

            // Defaults are not dirty, so a Commit straight after construction sends nothing to the
            // instrument.
            SetDirtyBits(false);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_ULSubframeConfigurationArray_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// This method commits the Uplink Scheduler settings.
        /// </summary>
        /// <returns>
        /// Returns the result if all the parameters are configured fine, otherwise an exception is thrown.
        /// </returns>
        public override DLSResultEnum Commit()
        {
            // The handle is fetched before the dirty check, so Commit fails when no emulator is
            // attached even when there is nothing to send.
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            // get the instrument handle
            eAirAccess.API.eAirAccessAPI instrumentHandle = (eAirAccess.API.eAirAccessAPI)((DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            
            if (m_ULSubframeConfigurationArray_IsDirty)
            {
                // The flag is cleared before sending, so if one subframe call throws partway
                // through, the remaining entries are not sent again on the next Commit.
                m_ULSubframeConfigurationArray_IsDirty = false;
                
                // One config object is reused for every entry, which depends on each call
                // consuming its fields before the next iteration overwrites them.
                CExtExplicitScheudlerSubframeConfig extSchedSubframeConfig = new CExtExplicitScheudlerSubframeConfig();
                int i = 0;
                foreach (ExplicitULSchedulerSubframeList SchedulerInstance in m_ULSubframeConfigurationArray)
                {
                    if (SchedulerInstance == null)
                        continue;
                    extSchedSubframeConfig.SFN = (short)SchedulerInstance.SFN;
                    extSchedSubframeConfig.Modulation = SchedulerInstance.ModulationType;
                    extSchedSubframeConfig.NumofRB = SchedulerInstance.NumRB;
                    extSchedSubframeConfig.StartRB = SchedulerInstance.StartRB;
                    extSchedSubframeConfig.TBsize = SchedulerInstance.TBSize;
                    extSchedSubframeConfig.TransferEnabled = SchedulerInstance.TransferEnabled;
                    DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex.ToString() + "].ConfigureUL_ExtExplicitSchedulerAtOneSubFrame");
                    // Entries are sent one subframe at a time in array order, one instrument call
                    // per non-null element.
                    instrumentHandle.LTE.eNodeB[eNodeBRef.eNodeBIndex].ConfigureUL_ExtExplicitSchedulerAtOneSubFrame(extSchedSubframeConfig);
                    i++;
                }
            }

            // Success is returned whether or not anything was sent, and exceptions from the
            // instrument are not caught here.
            result = DLSResultEnum.DLS_SUCCESS;

            return result;
        }

        /// <summary>
        /// This method commits the UL list which configures the settings for SubframeConfigurationList.
        /// </summary>
        public DLSResultEnum Commit(ExplicitULSchedulerSubframeList[] ULSubframeConfigurationList)
        {
            this.ULSubframeConfigurationList = ULSubframeConfigurationList;
            return this.Commit();
        }
    }
}
