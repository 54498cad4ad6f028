/*
 * Builds an explicit schedule of per-subframe settings (modulation, resource blocks, transport
 * block size, transfer on or off) and sends it to one eNodeB of the network emulator. The
 * configuration is an array of ExplicitSchedulerSubframeList entries, one per subframe by default.
 * Assigning the array through its property marks it dirty. Commit then converts the non-null
 * entries to the emulator's config type and makes a single ConfigureExtExplicitScheduler call for
 * the eNodeB reference's index. A freshly built step is clean, so Commit sends nothing until a
 * list is assigned.
 */
using System;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    [Serializable]
    public class ConfigureExplicitScheduler : BaseConfigurationStep
    {
        public enum ModulationTypeEnum
        {
            Modulation_QPSK,
            Modulation_16QAM,
            Modulation_64QAM
        };
        public enum SubFrameNumberEnum
        {
            Subframe_0, //Subframe #0
            Subframe_1, //Subframe #1
            Subframe_2, //Subframe #2
            Subframe_3, //Subframe #3
            Subframe_4, //Subframe #4
            Subframe_5, //Subframe #5
            Subframe_6, //Subframe #6
            Subframe_7, //Subframe #7
            Subframe_8, //Subframe #8
            Subframe_9  //Subframe #9
        }
        /// <summary>
        /// Size of the default array, and the limit passed to ValidateArray when a new list is
        /// assigned.
        /// </summary>
        public const int MAX_EXP_SCHEDULER_CONFIG_LIST_COUNT = 10;

        /// <summary>
        /// Plain data holder for one subframe; any field that is not set keeps its type default, so
        /// StartRB is 0 unless it is given.
        /// </summary>
        [Serializable]
        public class ExplicitSchedulerSubframeList
        {
            public SubFrameNumberEnum m_SFN;
            public bool m_TransferEnabled;
            ModulationTypeEnum m_Modulation;
            short m_NumRB; //Number of RBs configured in a subframe
            short m_StartRB;
            int m_TBSize;
            public short NumRB { get { return m_NumRB; } set { m_NumRB = value; } }
            public short StartRB { get { return m_StartRB; } set { m_StartRB = value; } }
            public ModulationTypeEnum ModulationType { get { return m_Modulation; } set { m_Modulation = value; } }
            public int TBSize { get { return m_TBSize; } set { m_TBSize = value; } }
            public SubFrameNumberEnum SFN { get { return m_SFN; } set { m_SFN = value; } }
            public bool TransferEnabled { get { return m_TransferEnabled; } set { m_TransferEnabled = value; } }

            public ExplicitSchedulerSubframeList()
            {
            }
            /// <summary>
            /// SFN is taken as a short and cast straight to SubFrameNumberEnum: values 0 to 9 map
            /// to Subframe_0 through Subframe_9, and the cast itself accepts any other number as
            /// well.
            /// </summary>
            public ExplicitSchedulerSubframeList(ModulationTypeEnum Modulation, short StartRB, short NumRB, int TBSize, short SFN, bool TransferEnabled)
            {
                this.ModulationType = Modulation;
                this.StartRB = StartRB;
                this.NumRB = NumRB;
                this.TBSize = TBSize;
                this.SFN = (SubFrameNumberEnum)SFN;
                this.TransferEnabled = TransferEnabled;
            }
        };

        ExplicitSchedulerSubframeList[] m_SubframeConfigurationArray;
        bool m_SubframeConfigurationArray_IsDirty = false;
        [NonSerialized]
        internal eNodeB eNodeBRef = null;

        public ConfigureExplicitScheduler(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }
        protected override void InitializeVars()
        {
            // Entry i gets SFN i, so the default list covers subframes 0 to 9 with identical
            // settings: 50 RBs from StartRB 0, TB size 7992, QPSK and transfer on.
            m_SubframeConfigurationArray = new ExplicitSchedulerSubframeList[MAX_EXP_SCHEDULER_CONFIG_LIST_COUNT];
            for (int i = 0; i < MAX_EXP_SCHEDULER_CONFIG_LIST_COUNT; i++)
            {
                m_SubframeConfigurationArray[i] = new ExplicitSchedulerSubframeList();
                m_SubframeConfigurationArray[i].SFN = (SubFrameNumberEnum)i; //SFN indicates the subframe index, first subf. SFN=0.
                m_SubframeConfigurationArray[i].NumRB = 50;
                m_SubframeConfigurationArray[i].TransferEnabled = true;
                m_SubframeConfigurationArray[i].TBSize = 7992;
                m_SubframeConfigurationArray[i].ModulationType = ModulationTypeEnum.Modulation_QPSK;
            }
            SetDirtyBits(false);
        }
        internal void SetDirtyBits(Boolean DirtyBitState)
        {
            m_SubframeConfigurationArray_IsDirty = DirtyBitState;
        }

        public ExplicitSchedulerSubframeList[] SubframeConfigurationList
        {
            // Returns the live array; changing its elements through it does not set the dirty
            // flag, so such edits reach the emulator only if the array is assigned again through
            // the setter.
            get { return m_SubframeConfigurationArray; }
            set
            {
                ValidateArray(value, MAX_EXP_SCHEDULER_CONFIG_LIST_COUNT);
                m_SubframeConfigurationArray = value;
                m_SubframeConfigurationArray_IsDirty = true;
            }
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum tmp = DLSResultEnum.DLS_ERROR;
            eAirAccess.API.eAirAccessAPI eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            if (m_SubframeConfigurationArray_IsDirty)
            {
                // Cleared before the list is built and sent, so if the emulator call throws, the
                // flag is already false and a later Commit sends nothing until the list is
                // assigned again.
                m_SubframeConfigurationArray_IsDirty = false;
                // The emulator array is sized from the current list without its null entries, so a
                // shorter list sends fewer subframe entries.
                ExplicitSchedulerSubframeList[] lists = Array.FindAll(m_SubframeConfigurationArray, x => x != null);
                // Example: if two of the ten entries are null, lists has 8 items and the emulator
                // receives 8 configs, in the same order as the array.
                eAirAccessInterfaces.CExtExplicitScheudlerSubframeConfig[] lst = new eAirAccessInterfaces.CExtExplicitScheudlerSubframeConfig[lists.Length];
                for (int i = 0; i < lst.Length; i++)//Initialize every element of array to a new CExtExplicitScheudlerSubframeConfig object
                    lst[i] = new eAirAccessInterfaces.CExtExplicitScheudlerSubframeConfig();
                int nCount = 0;
                foreach(ExplicitSchedulerSubframeList d in lists)
                {
                    lst[nCount].SFN = (short)d.SFN;
                    lst[nCount].Modulation = d.ModulationType;
                    lst[nCount].NumofRB = d.NumRB;
                    lst[nCount].StartRB = d.StartRB;
                    lst[nCount].TBsize = d.TBSize;
                    lst[nCount].TransferEnabled = d.TransferEnabled;
                    nCount++;
                }

                DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex + "].ConfigureExtExplicitScheduler");
                // Indexes the emulator's eNodeB collection with this step's eNodeB index, so the
                // schedule is applied only to that eNodeB's entry.
                eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].ConfigureExtExplicitScheduler(lst);
            }
            // Success is returned whether or not anything was sent; exceptions from the instrument
            // lookup or the emulator call propagate unwrapped.
            tmp = DLSResultEnum.DLS_SUCCESS;
            return tmp;
        }

        /// <summary>
        /// Goes through the property setter, so the array is validated and marked dirty, which
        /// makes the following Commit always send it.
        /// </summary>
        public DLSResultEnum Commit(ExplicitSchedulerSubframeList[] SubframeConfigurationList)
        {
            this.SubframeConfigurationList = SubframeConfigurationList;
            return Commit();
        }
    }
}
