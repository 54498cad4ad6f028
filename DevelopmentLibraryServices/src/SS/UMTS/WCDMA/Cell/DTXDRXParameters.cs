/*
 * Holds one cell's DTX, DRX and DTX/DRX timing settings and sends them to a NodeB on the network
 * emulator. The values live in three private structs, and each struct has a dirty flag that its
 * property setters raise. Commit gets the NodeB index and instrument handle through the cell
 * reference. For each dirty group it converts the struct with its map method, traces it, calls the
 * matching NodeB setter and clears that flag only after the call returns. The map methods throw
 * DLSError on any value they reject, and Commit rewraps every exception as DLSException. The
 * defaults from InitializeVars pass every check, so outside validation mode the first Commit sends
 * all three groups.
 */
using System;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Browsable(false) and EditorBrowsable(Never) only hide the class from property grids and
    /// editor completion lists. Serializable makes the value structs and the dirty flags travel
    /// together, so a deserialized instance keeps any groups that were still pending.
    /// </summary>
    [Serializable]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class DTXDRXParameters : BaseConfigurationStep
    {
        #region Internal Variables

        /// <summary>
        /// The cell reference is not serialized, so a deserialized instance has null here and
        /// Commit fails until it is set again.
        /// </summary>
        [NonSerialized]
        internal Cell CellRef = null;
        #endregion

        #region ENUMs
        /// <summary>
        /// The TTI choice decides which cycle values are valid and which index each one is sent as.
        /// </summary>
        public enum E_DCH_TTI_length_ENUM
        {
            /// <summary>
            /// The 2 ms member is zero, so a STRUCT_DTX_PARAMS created with new or default has a 2
            /// ms TTI.
            /// </summary>
            EDCH_TTI_length_2ms = 0,
            EDCH_TTI_length_10ms
        }

        /// <summary>
        /// The member order is the index sent when the TTI is 2 ms, so inserting or reordering
        /// members changes what is sent.
        /// </summary>
        public enum UE_DTX_CYCLE_1_ENUM
        {
            /// <summary>
            /// SF_1 is the only member sent as the same index under both TTIs: 0 with 2 ms and 0
            /// with 10 ms.
            /// </summary>
            UE_DTX_CYCLE_1_SF_1 = 0,
            UE_DTX_CYCLE_1_SF_4,
            UE_DTX_CYCLE_1_SF_5,
            UE_DTX_CYCLE_1_SF_8,
            UE_DTX_CYCLE_1_SF_10,
            UE_DTX_CYCLE_1_SF_16,
            UE_DTX_CYCLE_1_SF_20
        }

        /// <summary>
        /// The member order is the index sent when the TTI is 2 ms. With a 10 ms TTI only multiples
        /// of 5 are valid.
        /// </summary>
        public enum UE_DTX_CYCLE_2_ENUM
        {
            /// <summary>
            /// No member keeps its index across TTIs. For example, SF_5 is sent as 1 with 2 ms and
            /// as 0 with 10 ms, and SF_160 as 11 and 5.
            /// </summary>
            UE_DTX_CYCLE_2_SF_4 = 0,
            UE_DTX_CYCLE_2_SF_5,
            UE_DTX_CYCLE_2_SF_8,
            UE_DTX_CYCLE_2_SF_10,
            UE_DTX_CYCLE_2_SF_16,
            UE_DTX_CYCLE_2_SF_20,
            UE_DTX_CYCLE_2_SF_32,
            UE_DTX_CYCLE_2_SF_40,
            UE_DTX_CYCLE_2_SF_64,
            UE_DTX_CYCLE_2_SF_80,
            UE_DTX_CYCLE_2_SF_128,
            UE_DTX_CYCLE_2_SF_160
        }

        /// <summary>
        /// The member order is the index sent when the TTI is 2 ms. With a 10 ms TTI only SF_5,
        /// SF_10 and SF_20 are valid.
        /// </summary>
        public enum MAC_DTX_CYCLE_ENUM
        {
            MAC_DTX_CYCLE_SF_1 = 0,
            MAC_DTX_CYCLE_SF_4,
            MAC_DTX_CYCLE_SF_5,
            MAC_DTX_CYCLE_SF_8,
            MAC_DTX_CYCLE_SF_10,
            MAC_DTX_CYCLE_SF_16,
            MAC_DTX_CYCLE_SF_20
        }

        /// <summary>
        /// mapInactThrUEDtxCycle2 maps each member by name to an emulator enum member, so this
        /// numeric value is never sent and the TTI plays no part. Unlike the cycle enums,
        /// reordering these members would not change what reaches the NodeB.
        /// </summary>
        public enum INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM
        {
            INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_1 = 0,
            INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_4,
            INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_8,
            INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_16,
            INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_32,
            INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_64,
            INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_128,
            INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_256
        }

        /// <summary>
        /// InitializeVars picks LEN_15, the last member, not the zero member LEN_2. A fresh
        /// instance and a zeroed struct therefore differ in this field.
        /// </summary>
        public enum UE_DTX_LONG_PREAMBLE_LEN_ENUM
        {
            UE_DTX_LONG_PREAMBLE_LEN_2 = 0,
            UE_DTX_LONG_PREAMBLE_LEN_4,
            UE_DTX_LONG_PREAMBLE_LEN_15
        }

        /// <summary>
        /// TTIS_INF is an ordinary member here and maps by name to the emulator's INF member.
        /// InitializeVars uses TTIS_4.
        /// </summary>
        public enum MAC_INACTIVITY_THR_ENUM
        {
            MAC_INACTIVITY_THR_TTIS_1 = 0,
            MAC_INACTIVITY_THR_TTIS_2,
            MAC_INACTIVITY_THR_TTIS_4,
            MAC_INACTIVITY_THR_TTIS_8,
            MAC_INACTIVITY_THR_TTIS_16,
            MAC_INACTIVITY_THR_TTIS_32,
            MAC_INACTIVITY_THR_TTIS_64,
            MAC_INACTIVITY_THR_TTIS_128,
            MAC_INACTIVITY_THR_TTIS_256,
            MAC_INACTIVITY_THR_TTIS_512,
            MAC_INACTIVITY_THR_TTIS_INF
        }

        /// <summary>
        /// There are twelve members, SF_0 through SF_INF, and mapCqiDtxTmr maps each one by name.
        /// SF_0 is both the zero value and the InitializeVars default.
        /// </summary>
        public enum CQI_DTX_TMR_ENUM
        {
            CQI_DTX_TMR_SF_0 = 0,
            CQI_DTX_TMR_SF_1,
            CQI_DTX_TMR_SF_2,
            CQI_DTX_TMR_SF_4,
            CQI_DTX_TMR_SF_8,
            CQI_DTX_TMR_SF_16,
            CQI_DTX_TMR_SF_32,
            CQI_DTX_TMR_SF_64,
            CQI_DTX_TMR_SF_128,
            CQI_DTX_TMR_SF_256,
            CQI_DTX_TMR_SF_512,
            CQI_DTX_TMR_SF_INF
        }

        /// <summary>
        /// Burst 1 and burst 2 are separate enum types with the same member suffixes. A value of
        /// one cannot be assigned to the other without an explicit cast.
        /// </summary>
        public enum UE_DPCCH_BURST_1_ENUM
        {
            UE_DPCCH_BURST_1_SF_1 = 0,
            UE_DPCCH_BURST_1_SF_2,
            UE_DPCCH_BURST_1_SF_5
        }

        public enum UE_DPCCH_BURST_2_ENUM
        {
            UE_DPCCH_BURST_2_SF_1 = 0,
            UE_DPCCH_BURST_2_SF_2,
            UE_DPCCH_BURST_2_SF_5
        }

        /// <summary>
        /// Only one slot format is defined, so every other value fails in mapUlDtxSlotFormat.
        /// </summary>
        public enum UL_DTX_DPCCH_SLOT_FORMAT_ENUM
        {
            UL_DTX_DPCCH_SLOT_FORMAT_1 = 0,
        }

        /// <summary>
        /// mapUEDrxCycle maps these members by name. InitializeVars uses SF_5, not the zero member
        /// SF_4.
        /// </summary>
        public enum UE_DRX_CYCLE_ENUM
        {
            UE_DRX_CYCLE_SF_4 = 0,
            UE_DRX_CYCLE_SF_5,
            /// <summary>
            /// The name here lacks the U prefix used by its neighbors. It still maps to the
            /// emulator's SF_8 value.
            /// </summary>
            E_DRX_CYCLE_SF_8,
            UE_DRX_CYCLE_SF_10,
            UE_DRX_CYCLE_SF_16,
            UE_DRX_CYCLE_SF_20
        }

        /// <summary>
        /// There are eleven members, SF_0 through SF_512. mapInactThrUEDrxCycle maps each to the
        /// emulator member with the same suffix.
        /// </summary>
        public enum INACTIVITY_THR_UE_DRX_ENUM
        {
            INACTIVITY_THR_UE_DRX_SF_0 = 0,
            INACTIVITY_THR_UE_DRX_SF_1,
            INACTIVITY_THR_UE_DRX_SF_2,
            INACTIVITY_THR_UE_DRX_SF_4,
            INACTIVITY_THR_UE_DRX_SF_8,
            INACTIVITY_THR_UE_DRX_SF_16,
            INACTIVITY_THR_UE_DRX_SF_32,
            INACTIVITY_THR_UE_DRX_SF_64,
            INACTIVITY_THR_UE_DRX_SF_128,
            INACTIVITY_THR_UE_DRX_SF_256,
            INACTIVITY_THR_UE_DRX_SF_512
        }

        /// <summary>
        /// This threshold list starts at TTIS_0 and ends at TTIS_256, ten members in all, with no
        /// INF member like the MAC threshold has.
        /// </summary>
        public enum INACTIVITY_THR_UE_GRNT_MNTR_ENUM
        {
            INACTIVITY_THR_UE_GRNT_MNTR_TTIS_0 = 0,
            INACTIVITY_THR_UE_GRNT_MNTR_TTIS_1,
            INACTIVITY_THR_UE_GRNT_MNTR_TTIS_2,
            INACTIVITY_THR_UE_GRNT_MNTR_TTIS_4,
            INACTIVITY_THR_UE_GRNT_MNTR_TTIS_8,
            INACTIVITY_THR_UE_GRNT_MNTR_TTIS_16,
            INACTIVITY_THR_UE_GRNT_MNTR_TTIS_32,
            INACTIVITY_THR_UE_GRNT_MNTR_TTIS_64,
            INACTIVITY_THR_UE_GRNT_MNTR_TTIS_128,
            INACTIVITY_THR_UE_GRNT_MNTR_TTIS_256
        }

        /// <summary>
        /// There are nine members, FRAMES_0 to FRAMES_128, and mapEnableDelay maps each by name.
        /// This value and the offset are always sent together in one call.
        /// </summary>
        public enum ENABLING_DELAY_ENUM
        {
            ENABLING_DELAY_FRAMES_0 = 0,
            ENABLING_DELAY_FRAMES_1,
            ENABLING_DELAY_FRAMES_2,
            ENABLING_DELAY_FRAMES_4,
            ENABLING_DELAY_FRAMES_8,
            ENABLING_DELAY_FRAMES_16,
            ENABLING_DELAY_FRAMES_32,
            ENABLING_DELAY_FRAMES_64,
            ENABLING_DELAY_FRAMES_128
        }

        public enum Timing_ENUM
        {
            CONTINUE = 0,
            NEW_TIMING
        }
        #endregion ENUMs

        #region Struct

        /// <summary>
        /// The values in this struct are converted by mapDtxStruct. The three cycle fields are
        /// valid only together with E_DCH_TTI_length.
        /// </summary>
        public struct STRUCT_DTX_PARAMS
        {
            /// <summary>
            /// A new STRUCT_DTX_PARAMS starts with every field at zero, which is the first member
            /// of each enum and a 2 ms TTI. Assigned through DTX_Params, it commits without error,
            /// because the 2 ms tables accept every member and a Default_SG_DTX_Cycle_2 of 0 is in
            /// range.
            /// </summary>
            public E_DCH_TTI_length_ENUM E_DCH_TTI_length;
            public UE_DTX_CYCLE_1_ENUM UE_DTX_CYCLE_1;
            public UE_DTX_CYCLE_2_ENUM UE_DTX_CYCLE_2;
            public MAC_DTX_CYCLE_ENUM MAC_DTX_cycle;
            public INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM Inactivity_Thr_UE_DTX_cycle_2;
            /// <summary>
            /// Any int can be stored here. The -1 to 38 range is checked only when
            /// mapDefSGDtxCycle2 runs during Commit.
            /// </summary>
            public int Default_SG_DTX_Cycle_2;
            public UE_DTX_LONG_PREAMBLE_LEN_ENUM UE_DTX_long_preamble_length;
            public MAC_INACTIVITY_THR_ENUM MAC_Inactivity_Thr;
            public CQI_DTX_TMR_ENUM CQI_DTX_Timer;
            public UE_DPCCH_BURST_1_ENUM UE_DPCCH_Burst_1;
            public UE_DPCCH_BURST_2_ENUM UE_DPCCH_Burst_2;
            public UL_DTX_DPCCH_SLOT_FORMAT_ENUM Uplink_DPCCH_Slot_Format_Info;
        }

        /// <summary>
        /// These values are converted by mapDrxStruct and sent with SetDRXParams.
        /// </summary>
        public struct STRUCT_DRX_PARAMS
        {
            /// <summary>
            /// A zeroed STRUCT_DRX_PARAMS maps without error, because SF_4, SF_0, TTIS_0 and false
            /// are each accepted.
            /// </summary>
            public UE_DRX_CYCLE_ENUM UE_DRX_Cycle;
            public INACTIVITY_THR_UE_DRX_ENUM Inactivity_Thr_UE_DRX_cycle;
            public INACTIVITY_THR_UE_GRNT_MNTR_ENUM Inactivity_Thr_UE_Grant_Monitoring;
            /// <summary>
            /// mapUEDrxGrntMntr sends this as the emulator's AAHS_BOOL YES or NO member.
            /// </summary>
            public bool UE_DRX_Grant_Monitoring;
        }

        /// <summary>
        /// The two timing values are sent together. UE_DTX_DRX_Offset must be between 0 and 159.
        /// </summary>
        public struct STRUCT_DTXDRX_Timing_Information
        {
            public ENABLING_DELAY_ENUM Enabling_Delay;
            /// <summary>
            /// The struct and its setter accept any int. An offset outside 0 to 159 fails only
            /// later, in mapDtxDrxOffset during Commit.
            /// </summary>
            public int UE_DTX_DRX_Offset;
        }
        #endregion

        #region Private Variables
        /// <summary>
        /// The per-field setters write into these fields in place. Commit reads each one only when
        /// its group's flag is set.
        /// </summary>
        private STRUCT_DTX_PARAMS m_DTX_Params;
        private STRUCT_DRX_PARAMS m_DRX_Params;
        private STRUCT_DTXDRX_Timing_Information m_DTXDRX_Timing_Params;

        /// <summary>
        /// Each flag marks one group as changed since its last successful send.
        /// </summary>
        private bool m_SetDtxParam_IsDirty;
        private bool m_SetDrxParam_IsDirty;
        /// <summary>
        /// The timing flag is independent of the other two. Changing only the offset makes the next
        /// Commit call just SetDtxDrxTimingInfoParams.
        /// </summary>
        private bool m_SetDtxDrxTimingParam_IsDirty;
        #endregion

        #region Properties

        /// <summary>
        /// Setting a whole struct marks its group dirty, but changing a field on a copy returned by
        /// the getter does not. Because the struct is a value type, such a change never reaches
        /// this object.
        /// </summary>
        public STRUCT_DTX_PARAMS DTX_Params
        {
            get { return m_DTX_Params; }
            // Assigning a whole struct raises the flag even when every field equals the stored
            // value, so the group is sent again.
            set { m_DTX_Params = value; m_SetDtxParam_IsDirty = true; }
        }
        /// <summary>
        /// Assigning a whole DRX struct raises only the DRX flag, and the DTX and timing flags keep
        /// their state.
        /// </summary>
        public STRUCT_DRX_PARAMS DRX_Params
        {
            get { return m_DRX_Params; }
            set { m_DRX_Params = value; m_SetDrxParam_IsDirty = true; }
        }
        /// <summary>
        /// Because both timing fields go out in one call, replacing this struct sends
        /// Enabling_Delay and the offset together on the next Commit.
        /// </summary>
        public STRUCT_DTXDRX_Timing_Information DTXDRX_Timing_Params
        {
            get { return m_DTXDRX_Timing_Params; }
            set { m_DTXDRX_Timing_Params = value; m_SetDtxDrxTimingParam_IsDirty = true; }
        }

        /// <summary>
        /// Each per-field setter writes straight into m_DTX_Params, so unlike editing a copy taken
        /// from DTX_Params, it marks the DTX group dirty. An equal value still raises the flag.
        /// </summary>
        public E_DCH_TTI_length_ENUM E_DCH_TTI_length
        {
            get { return m_DTX_Params.E_DCH_TTI_length; }
            // The setter does not check the three cycle values against the new TTI. A mismatch is
            // found only when mapDtxStruct runs inside Commit.
            set { m_DTX_Params.E_DCH_TTI_length = value; m_SetDtxParam_IsDirty = true; }
        }
        public UE_DTX_CYCLE_1_ENUM UE_DTX_CYCLE_1
        {
            get { return m_DTX_Params.UE_DTX_CYCLE_1; }
            set { m_DTX_Params.UE_DTX_CYCLE_1 = value; m_SetDtxParam_IsDirty = true; }
        }
        public UE_DTX_CYCLE_2_ENUM UE_DTX_CYCLE_2
        {
            get { return m_DTX_Params.UE_DTX_CYCLE_2; }
            set { m_DTX_Params.UE_DTX_CYCLE_2 = value; m_SetDtxParam_IsDirty = true; }
        }
        public MAC_DTX_CYCLE_ENUM MAC_DTX_cycle
        {
            get { return m_DTX_Params.MAC_DTX_cycle; }
            set { m_DTX_Params.MAC_DTX_cycle = value; m_SetDtxParam_IsDirty = true; }
        }
        public INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM Inactivity_Thr_UE_DTX_cycle_2
        {
            get { return m_DTX_Params.Inactivity_Thr_UE_DTX_cycle_2; }
            set { m_DTX_Params.Inactivity_Thr_UE_DTX_cycle_2 = value; m_SetDtxParam_IsDirty = true; }
        }
        /// <summary>
        /// Any int is stored. A value of 39, for example, is accepted here and surfaces later as a
        /// DLSException from Commit.
        /// </summary>
        public int Default_SG_DTX_Cycle_2
        {
            get { return m_DTX_Params.Default_SG_DTX_Cycle_2; }
            set { m_DTX_Params.Default_SG_DTX_Cycle_2 = value; m_SetDtxParam_IsDirty = true; }
        }
        public UE_DTX_LONG_PREAMBLE_LEN_ENUM UE_DTX_long_preamble_length
        {
            get { return m_DTX_Params.UE_DTX_long_preamble_length; }
            set { m_DTX_Params.UE_DTX_long_preamble_length = value; m_SetDtxParam_IsDirty = true; }
        }
        public MAC_INACTIVITY_THR_ENUM MAC_Inactivity_Thr
        {
            get { return m_DTX_Params.MAC_Inactivity_Thr; }
            set { m_DTX_Params.MAC_Inactivity_Thr = value; m_SetDtxParam_IsDirty = true; }
        }
        public CQI_DTX_TMR_ENUM CQI_DTX_Timer
        {
            get { return m_DTX_Params.CQI_DTX_Timer; }
            set { m_DTX_Params.CQI_DTX_Timer = value; m_SetDtxParam_IsDirty = true; }
        }
        public UE_DPCCH_BURST_1_ENUM UE_DPCCH_Burst_1
        {
            get { return m_DTX_Params.UE_DPCCH_Burst_1; }
            set { m_DTX_Params.UE_DPCCH_Burst_1 = value; m_SetDtxParam_IsDirty = true; }
        }
        public UE_DPCCH_BURST_2_ENUM UE_DPCCH_Burst_2
        {
            get { return m_DTX_Params.UE_DPCCH_Burst_2; }
            set { m_DTX_Params.UE_DPCCH_Burst_2 = value; m_SetDtxParam_IsDirty = true; }
        }
        public UL_DTX_DPCCH_SLOT_FORMAT_ENUM Uplink_DPCCH_Slot_Format_Info
        {
            get { return m_DTX_Params.Uplink_DPCCH_Slot_Format_Info; }
            set { m_DTX_Params.Uplink_DPCCH_Slot_Format_Info = value; m_SetDtxParam_IsDirty = true; }
        }

        /// <summary>
        /// This setter and the next three raise only m_SetDrxParam_IsDirty.
        /// </summary>
        public UE_DRX_CYCLE_ENUM UE_DRX_Cycle
        {
            get { return m_DRX_Params.UE_DRX_Cycle; }
            set { m_DRX_Params.UE_DRX_Cycle = value; m_SetDrxParam_IsDirty = true; }
        }
        public INACTIVITY_THR_UE_DRX_ENUM Inactivity_Thr_UE_DRX_cycle
        {
            get { return m_DRX_Params.Inactivity_Thr_UE_DRX_cycle; }
            set { m_DRX_Params.Inactivity_Thr_UE_DRX_cycle = value; m_SetDrxParam_IsDirty = true; }
        }
        public INACTIVITY_THR_UE_GRNT_MNTR_ENUM Inactivity_Thr_UE_Grant_Monitoring
        {
            get { return m_DRX_Params.Inactivity_Thr_UE_Grant_Monitoring; }
            set { m_DRX_Params.Inactivity_Thr_UE_Grant_Monitoring = value; m_SetDrxParam_IsDirty = true; }
        }
        public bool UE_DRX_Grant_Monitoring
        {
            get { return m_DRX_Params.UE_DRX_Grant_Monitoring; }
            set { m_DRX_Params.UE_DRX_Grant_Monitoring = value; m_SetDrxParam_IsDirty = true; }
        }

        /// <summary>
        /// This setter and the next one raise only the timing flag.
        /// </summary>
        public ENABLING_DELAY_ENUM Enabling_Delay
        {
            get { return m_DTXDRX_Timing_Params.Enabling_Delay; }
            set { m_DTXDRX_Timing_Params.Enabling_Delay = value; m_SetDtxDrxTimingParam_IsDirty = true; }
        }
        /// <summary>
        /// For example, 160 is stored without complaint and fails at Commit, while 159 passes.
        /// </summary>
        public int UE_DTX_DRX_Offset
        {
            get { return m_DTXDRX_Timing_Params.UE_DTX_DRX_Offset; }
            set { m_DTXDRX_Timing_Params.UE_DTX_DRX_Offset = value; m_SetDtxDrxTimingParam_IsDirty = true; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// The cell is required, because Commit reaches the emulator handle and the NodeB index
        /// through it.
        /// </summary>
        public DTXDRXParameters(Cell instance)
        {
            // The cell is stored without a null check. It is first used when Commit calls
            // CellRef.GetAANodeBIndex.
            CellRef = instance;
            // The defaults are loaded after CellRef is set, but InitializeVars does not read
            // CellRef.
            InitializeVars();
        }
        #endregion

        #region Method

        /// <summary>
        /// All three flags are set here, and each property setter sets its flag again, so the first
        /// Commit sends every group. Assigning through the properties, not the fields, is what
        /// keeps the flags consistent.
        /// </summary>
        protected override void InitializeVars()
        {
            SetDirtyBits(true);
            // The order of these assignments does not matter, because no value is checked against
            // another until Commit maps the structs.
            E_DCH_TTI_length = E_DCH_TTI_length_ENUM.EDCH_TTI_length_2ms;
            UE_DTX_CYCLE_1 = UE_DTX_CYCLE_1_ENUM.UE_DTX_CYCLE_1_SF_10;
            UE_DTX_CYCLE_2 = UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_20;
            MAC_DTX_cycle = MAC_DTX_CYCLE_ENUM.MAC_DTX_CYCLE_SF_10;
            Inactivity_Thr_UE_DTX_cycle_2 = INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM.INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_1;
            // 0 lies inside the -1 to 38 range that mapDefSGDtxCycle2 accepts.
            Default_SG_DTX_Cycle_2 = 0;
            UE_DTX_long_preamble_length = UE_DTX_LONG_PREAMBLE_LEN_ENUM.UE_DTX_LONG_PREAMBLE_LEN_15;
            MAC_Inactivity_Thr = MAC_INACTIVITY_THR_ENUM.MAC_INACTIVITY_THR_TTIS_4;
            CQI_DTX_Timer = CQI_DTX_TMR_ENUM.CQI_DTX_TMR_SF_0;
            UE_DPCCH_Burst_1 = UE_DPCCH_BURST_1_ENUM.UE_DPCCH_BURST_1_SF_1;
            UE_DPCCH_Burst_2 = UE_DPCCH_BURST_2_ENUM.UE_DPCCH_BURST_2_SF_1;
            Uplink_DPCCH_Slot_Format_Info = UL_DTX_DPCCH_SLOT_FORMAT_ENUM.UL_DTX_DPCCH_SLOT_FORMAT_1;

            UE_DRX_Cycle = UE_DRX_CYCLE_ENUM.UE_DRX_CYCLE_SF_5;
            Inactivity_Thr_UE_DRX_cycle = INACTIVITY_THR_UE_DRX_ENUM.INACTIVITY_THR_UE_DRX_SF_0;
            Inactivity_Thr_UE_Grant_Monitoring = INACTIVITY_THR_UE_GRNT_MNTR_ENUM.INACTIVITY_THR_UE_GRNT_MNTR_TTIS_0;
            UE_DRX_Grant_Monitoring = false;

            Enabling_Delay = ENABLING_DELAY_ENUM.ENABLING_DELAY_FRAMES_0;
            // 0 is the lowest offset that mapDtxDrxOffset accepts.
            UE_DTX_DRX_Offset = 0;
        }
        /// <summary>
        /// Method to set the Dirty bits to same value
        /// </summary>
        /// <param name="DirtyBitState">True is set, False is reset</param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            // Passing false marks every group clean, so a following Commit makes no NodeB call and
            // still returns DLS_SUCCESS outside validation mode. Passing true forces all three
            // groups to be sent again.
            m_SetDtxParam_IsDirty = DirtyBitState;
            m_SetDrxParam_IsDirty = DirtyBitState;
            m_SetDtxDrxTimingParam_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// This sends only the groups whose dirty flag is set, in the fixed order DTX, then DRX,
        /// then timing, to the NodeB at the cell's index.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            int RNC_Index;

            // This index is taken before the try block, so a failure here escapes without the
            // DLSException wrapping used below.
            RNC_Index = CellRef.GetAANodeBIndex();

            // The result starts as DLS_ERROR and becomes DLS_SUCCESS only after every dirty group
            // has been sent. A thrown exception never returns a result, because the catch throws
            // again.
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            try
            {
                AAHSWrapper instHandleAARNC;
                AirAccessHSLib.AirAccessHSRNCAPI AirAccessRNC;

                // The handle is cast to the wrapper type, so any other instrument object throws
                // here and is wrapped below.
                instHandleAARNC = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                // The handle and RNC are fetched and cast before the control mode is checked. A
                // mismatched instrument therefore ends in DLSException even in validation mode,
                // instead of the DLS_ERROR return.
                AirAccessRNC = (AirAccessHSLib.AirAccessHSRNCAPI)instHandleAARNC.RNC;
                // In validation mode nothing is sent, the dirty flags are kept and the result is
                // DLS_ERROR, so callers see an error even though no exception is thrown.
                if (CellRef.WCDMARef.UMTSRef.DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    // Each block is skipped when its flag is clear. For example, after only
                    // UE_DRX_Cycle has been set, the DTX and timing blocks are skipped and only
                    // SetDRXParams is called.
                    if (m_SetDtxParam_IsDirty)
                    {

                        // If the mapping throws, the dirty flag stays set. The next Commit
                        // therefore retries this group.
                        AAHS_STRUCT_DTX_PARAMS_V1 DTX_Structure = mapDtxStruct(m_DTX_Params);
                        // The trace runs before the NodeB call, so it still happens when that call
                        // throws. The NodeB collection is indexed by the cell's RNC_Index, and the
                        // element is cast to IAirAccessHSNodeBAPI for the call.
                        DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].NodeB[" + RNC_Index.ToString() + "].SetDTXParams", DTX_Structure);
                        ((IAirAccessHSNodeBAPI)((IAirAccessHSNodeBCollection)AirAccessRNC.NodeB)[RNC_Index]).SetDTXParams(DTX_Structure);
                        // The flag is cleared only after SetDTXParams returns without throwing. A
                        // failure on a later group still leaves this one marked clean, because it
                        // was already sent.
                        m_SetDtxParam_IsDirty = false;
                    }
                    // If mapping or sending throws here, this flag and the timing flag stay set.
                    // The next Commit then sends DRX and timing but does not send DTX again.
                    if (m_SetDrxParam_IsDirty)
                    {
                        // mapDrxStruct throws only for values cast outside the declared members,
                        // because every DRX field is an enum or a bool.
                        AAHS_STRUCT_DRX_PARAMS_V1 DRX_Structure = mapDrxStruct(m_DRX_Params);
                        DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].NodeB[" + RNC_Index.ToString() + "].SetDRXParams", DRX_Structure);
                        ((IAirAccessHSNodeBAPI)((IAirAccessHSNodeBCollection)AirAccessRNC.NodeB)[RNC_Index]).SetDRXParams(DRX_Structure);
                        m_SetDrxParam_IsDirty = false;
                    }
                    // This block comes last, so a timing group is sent only after any dirty DTX
                    // and DRX groups in the same call have succeeded.
                    if (m_SetDtxDrxTimingParam_IsDirty)
                    {
                        // An offset outside 0 to 159 throws here, before the trace and the NodeB
                        // call, and leaves the timing flag set.
                        AAHS_STRUCT_DTX_DRX_TIMING_INFO_PARAMS_V1 DtxDrxTiming_Structure = mapDtxDrxTimingStruct(m_DTXDRX_Timing_Params);
                        DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].NodeB[" + RNC_Index.ToString() + "].SetDtxDrxTimingInfoParams", DtxDrxTiming_Structure);
                        ((IAirAccessHSNodeBAPI)((IAirAccessHSNodeBCollection)AirAccessRNC.NodeB)[RNC_Index]).SetDtxDrxTimingInfoParams(DtxDrxTiming_Structure);
                        m_SetDtxDrxTimingParam_IsDirty = false;
                    }
                    // This is reached only after every dirty block has completed. With no flag
                    // set, it is reached without any NodeB call.
                    Result = DLSResultEnum.DLS_SUCCESS;
                }
                else
                {
                    // On this path the flags are untouched, so a later Commit in another mode
                    // sends the groups that were pending here.
                    DLSMain.InstrumentAPITrace("Hardware not Present, Skipping SetDRXParams() ");
                    Result = DLSResultEnum.DLS_ERROR;
                }
            }
            catch (Exception ex)
            {
                // Every exception, including a DLSError from a map method, becomes a DLSException
                // whose message is this fixed prefix followed by the original message.
                throw new DLSException(
                    "Error occurred during UMTS.WCDMA.RNC.NodeB.DTXDRXParameters.Commit() :" + ex.Message);
            }
            return Result;
        }

        /// <summary>
        /// This assigns every field through the properties, which marks all three groups dirty, so
        /// a full Commit always sends all three groups.
        /// </summary>
        public DLSResultEnum Commit(E_DCH_TTI_length_ENUM E_DCH_TTI_length,
                        UE_DTX_CYCLE_1_ENUM UE_DTX_CYCLE_1,
                        UE_DTX_CYCLE_2_ENUM UE_DTX_CYCLE_2,
                        MAC_DTX_CYCLE_ENUM MAC_DTX_cycle,
                        INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM Inactivity_Thr_UE_DTX_cycle_2,
                        int Default_SG_DTX_Cycle_2,
                        UE_DTX_LONG_PREAMBLE_LEN_ENUM UE_DTX_long_preamble_length,
                        MAC_INACTIVITY_THR_ENUM MAC_Inactivity_Thr,
                        CQI_DTX_TMR_ENUM CQI_DTX_Timer,
                        UE_DPCCH_BURST_1_ENUM UE_DPCCH_Burst_1,
                        UE_DPCCH_BURST_2_ENUM UE_DPCCH_Burst_2,
                        UL_DTX_DPCCH_SLOT_FORMAT_ENUM Uplink_DPCCH_Slot_Format_Info,
                        UE_DRX_CYCLE_ENUM UE_DRX_Cycle,
                        INACTIVITY_THR_UE_DRX_ENUM Inactivity_Thr_UE_DRX_cycle,
                        INACTIVITY_THR_UE_GRNT_MNTR_ENUM Inactivity_Thr_UE_Grant_Monitoring,
                        bool UE_DRX_Grant_Monitoring,
                        ENABLING_DELAY_ENUM Enabling_Delay,
                        int UE_DTX_DRX_Offset)
        {

            // Each parameter has the same name as a property, so the this. prefix is what selects
            // the property. Without it the parameter would be assigned to itself and no flag would
            // be raised.
            this.E_DCH_TTI_length = E_DCH_TTI_length;
            this.UE_DTX_CYCLE_1 = UE_DTX_CYCLE_1;
            this.UE_DTX_CYCLE_2 = UE_DTX_CYCLE_2;
            this.MAC_DTX_cycle = MAC_DTX_cycle;
            this.Inactivity_Thr_UE_DTX_cycle_2 = Inactivity_Thr_UE_DTX_cycle_2;
            this.Default_SG_DTX_Cycle_2 = Default_SG_DTX_Cycle_2;
            this.UE_DTX_long_preamble_length = UE_DTX_long_preamble_length;
            this.MAC_Inactivity_Thr = MAC_Inactivity_Thr;
            this.CQI_DTX_Timer = CQI_DTX_Timer;
            this.UE_DPCCH_Burst_1 = UE_DPCCH_Burst_1;
            this.UE_DPCCH_Burst_2 = UE_DPCCH_Burst_2;
            this.Uplink_DPCCH_Slot_Format_Info = Uplink_DPCCH_Slot_Format_Info;
            this.UE_DRX_Cycle = UE_DRX_Cycle;
            this.Inactivity_Thr_UE_DRX_cycle = Inactivity_Thr_UE_DRX_cycle;
            this.Inactivity_Thr_UE_Grant_Monitoring = Inactivity_Thr_UE_Grant_Monitoring;
            this.UE_DRX_Grant_Monitoring = UE_DRX_Grant_Monitoring;
            this.Enabling_Delay = Enabling_Delay;
            this.UE_DTX_DRX_Offset = UE_DTX_DRX_Offset;

            // The trace records the argument values before any range or TTI checks run in Commit.
            DLSMain.InstrumentAPITrace("Inside DLS DTXDRX : "
                                    + E_DCH_TTI_length.ToString() + ", " 
                                    + UE_DTX_CYCLE_1.ToString() + ", "
                                    + UE_DTX_CYCLE_2.ToString() + ", "
                                    + MAC_DTX_cycle.ToString() + ", "
                                    + Inactivity_Thr_UE_DTX_cycle_2.ToString() + ", "
                                    + Default_SG_DTX_Cycle_2.ToString() + ", "
                                    + UE_DTX_long_preamble_length.ToString() + ", "
                                    + MAC_Inactivity_Thr.ToString() + ", "
                                    + CQI_DTX_Timer.ToString() + ", "
                                    + UE_DPCCH_Burst_1.ToString() + ", "
                                    + UE_DPCCH_Burst_2.ToString() + ", "
                                    + Uplink_DPCCH_Slot_Format_Info.ToString() + ", "
                                    + UE_DRX_Cycle.ToString() + ", "
                                    + Inactivity_Thr_UE_DRX_cycle.ToString() + ", "
                                    + Inactivity_Thr_UE_Grant_Monitoring.ToString() + ", "
                                    + UE_DRX_Grant_Monitoring.ToString() + ", "
                                    + Enabling_Delay.ToString() + ", "
                                    + UE_DTX_DRX_Offset.ToString());
            // The parameterless Commit now finds all three flags set. If it throws, the new values
            // stay stored and any groups not yet sent stay dirty.
            return Commit();
        }


        /// <summary>
        /// This builds the emulator's DTX struct. The first invalid field throws DLSError, which
        /// Commit rewraps, so nothing is sent for that group.
        /// </summary>
        private AAHS_STRUCT_DTX_PARAMS_V1 mapDtxStruct(STRUCT_DTX_PARAMS dtxparams)
        {
            // Because obj is declared without new, C# accepts the return only after each of its
            // fields has been assigned.
            AAHS_STRUCT_DTX_PARAMS_V1 obj;
            
            // The TTI is mapped first, so an undefined TTI throws here, before the cycle mappings.
            // Their non-2 ms branch would otherwise treat any such value as 10 ms.
            obj.dtx_edch_tti = mapEDCHTTILen(dtxparams.E_DCH_TTI_length);
            // The three cycle mappings read the TTI from the same struct, because the index they
            // send depends on it. Setting a cycle and the TTI separately can leave a pair that
            // throws only when Commit runs.
            obj.ue_dtx_cycle_1 = mapUEDtxCycle1(dtxparams.UE_DTX_CYCLE_1, dtxparams.E_DCH_TTI_length);
            obj.ue_dtx_cycle_2 = mapUEDtxCycle2(dtxparams.UE_DTX_CYCLE_2, dtxparams.E_DCH_TTI_length);
            obj.mac_dtx_cycle = mapMacDtxCycle(dtxparams.MAC_DTX_cycle, dtxparams.E_DCH_TTI_length);
            obj.thr_ue_dtx_cycle_2 = mapInactThrUEDtxCycle2(dtxparams.Inactivity_Thr_UE_DTX_cycle_2);
            // This mapping and mapDtxDrxOffset are the only ones that check an int range. The
            // others check only that the value is a declared enum member or a bool.
            obj.def_sg_dtx_cycle_2 = mapDefSGDtxCycle2(dtxparams.Default_SG_DTX_Cycle_2);
            obj.dtx_long_pream_len = mapUEDtxLongPreambleLen(dtxparams.UE_DTX_long_preamble_length);
            obj.mac_inactivity_thr = mapMacInactThr(dtxparams.MAC_Inactivity_Thr);
            obj.cqi_dtx_tmr = mapCqiDtxTmr(dtxparams.CQI_DTX_Timer);
            obj.dpcch_burst_1 = mapUEDPPCHBurst1(dtxparams.UE_DPCCH_Burst_1);
            obj.dpcch_burst_2 = mapUEDPPCHBurst2(dtxparams.UE_DPCCH_Burst_2);
            obj.ul_dtx_slot_format = mapUlDtxSlotFormat(dtxparams.Uplink_DPCCH_Slot_Format_Info);

            return obj;
        }

        /// <summary>
        /// None of these four mappings depends on another field, unlike the DTX cycles, so each DRX
        /// value is checked on its own.
        /// </summary>
        private AAHS_STRUCT_DRX_PARAMS_V1 mapDrxStruct(STRUCT_DRX_PARAMS drxparams)
        {
            AAHS_STRUCT_DRX_PARAMS_V1 obj;

            obj.ue_drx_cycle = mapUEDrxCycle(drxparams.UE_DRX_Cycle);
            obj.inact_thr_ue_drx = mapInactThrUEDrxCycle(drxparams.Inactivity_Thr_UE_DRX_cycle);
            obj.inact_thr_ue_grnt_mntr = mapInactThrUEGrntMntrng(drxparams.Inactivity_Thr_UE_Grant_Monitoring);
            obj.ue_drx_grnt_mntr = mapUEDrxGrntMntr(drxparams.UE_DRX_Grant_Monitoring);

            return obj;
        }

        /// <summary>
        /// The two timing fields are checked independently. The offset range is enforced here, not
        /// in its setter.
        /// </summary>
        private AAHS_STRUCT_DTX_DRX_TIMING_INFO_PARAMS_V1 mapDtxDrxTimingStruct(STRUCT_DTXDRX_Timing_Information dtxdrxtiminginfo)
        {
            AAHS_STRUCT_DTX_DRX_TIMING_INFO_PARAMS_V1 obj;

            obj.enab_delay = mapEnableDelay(dtxdrxtiminginfo.Enabling_Delay);
            obj.dtx_drx_offset = mapDtxDrxOffset(dtxdrxtiminginfo.UE_DTX_DRX_Offset);

            return obj;
        }

        private AAHS_EDCH_TTI mapEDCHTTILen(E_DCH_TTI_length_ENUM EDCHTTIlen)
        {
            switch (EDCHTTIlen)
            {
                case E_DCH_TTI_length_ENUM.EDCH_TTI_length_2ms:
                    return AAHS_EDCH_TTI.AAHS_EDCH_TTI_2MS;
                case E_DCH_TTI_length_ENUM.EDCH_TTI_length_10ms:
                    return AAHS_EDCH_TTI.AAHS_EDCH_TTI_10MS;
            }
            // Values outside the two declared members, for example cast integers, reach this
            // throw.
            throw new DLSError("Invalid E_DCH_TTI_length value : " + EDCHTTIlen.ToString()); 
        }

        /// <summary>
        /// The result is an int index chosen from one of two tables, not an emulator enum member,
        /// so the enum's own numeric value is never sent.
        /// </summary>
        private int mapUEDtxCycle1(UE_DTX_CYCLE_1_ENUM UEDtxcycle1, E_DCH_TTI_length_ENUM EDCHTTIlen)
        {
            // With a 2 ms TTI every enum member is accepted and sent as its declaration position,
            // 0 to 6. For example, SF_10 is sent as 4.
            if (EDCHTTIlen == E_DCH_TTI_length_ENUM.EDCH_TTI_length_2ms)
            {
                switch (UEDtxcycle1)
                {
                    case UE_DTX_CYCLE_1_ENUM.UE_DTX_CYCLE_1_SF_1:
                        return 0;
                    case UE_DTX_CYCLE_1_ENUM.UE_DTX_CYCLE_1_SF_4:
                        return 1;
                    case UE_DTX_CYCLE_1_ENUM.UE_DTX_CYCLE_1_SF_5:
                        return 2;
                    case UE_DTX_CYCLE_1_ENUM.UE_DTX_CYCLE_1_SF_8:
                        return 3;
                    case UE_DTX_CYCLE_1_ENUM.UE_DTX_CYCLE_1_SF_10:
                        return 4;
                    case UE_DTX_CYCLE_1_ENUM.UE_DTX_CYCLE_1_SF_16:
                        return 5;
                    case UE_DTX_CYCLE_1_ENUM.UE_DTX_CYCLE_1_SF_20:
                        return 6;
                }
                // Only a cycle 1 value cast from an int outside 0 to 6 reaches this throw.
                throw new DLSError("Invalid UE_DTX_CYCLE_1 value for 2ms E-DCH TTI Length: " + UEDtxcycle1.ToString());
            }
            // With a 10 ms TTI only SF_1, SF_5, SF_10 and SF_20 are accepted, and they are
            // renumbered 0 to 3. The same name therefore sends a different index, so SF_10 is sent
            // as 2 here and as 4 with a 2 ms TTI.
            switch (UEDtxcycle1)
            {
                case UE_DTX_CYCLE_1_ENUM.UE_DTX_CYCLE_1_SF_1:
                    return 0;
                case UE_DTX_CYCLE_1_ENUM.UE_DTX_CYCLE_1_SF_5:
                    return 1;
                case UE_DTX_CYCLE_1_ENUM.UE_DTX_CYCLE_1_SF_10:
                    return 2;
                case UE_DTX_CYCLE_1_ENUM.UE_DTX_CYCLE_1_SF_20:
                    return 3;
            }
            // SF_4, SF_8 and SF_16 reach this throw when the TTI is 10 ms. The defaults set in
            // InitializeVars are SF_10 for cycle 1, SF_20 for cycle 2 and SF_10 for the MAC cycle,
            // so changing only the TTI to 10 ms still commits without error.
            throw new DLSError("Invalid UE_DTX_CYCLE_1 value for 10ms E-DCH TTI Length: " + UEDtxcycle1.ToString());
        }

        /// <summary>
        /// With a 10 ms TTI, SF_4, SF_8, SF_16, SF_32, SF_64 and SF_128 all throw, and the default
        /// SF_20 is sent as 2.
        /// </summary>
        private int mapUEDtxCycle2(UE_DTX_CYCLE_2_ENUM UEDtxcycle2, E_DCH_TTI_length_ENUM EDCHTTIlen)
        {
            // With a 2 ms TTI all twelve values are accepted and sent as 0 to 11 in declaration
            // order.
            if (EDCHTTIlen == E_DCH_TTI_length_ENUM.EDCH_TTI_length_2ms)
            {
                switch (UEDtxcycle2)
                {
                    case UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_4:
                        return 0;
                    case UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_5:
                        return 1;
                    case UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_8:
                        return 2;
                    case UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_10:
                        return 3;
                    case UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_16:
                        return 4;
                    case UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_20:
                        return 5;
                    case UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_32:
                        return 6;
                    case UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_40:
                        return 7;
                    case UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_64:
                        return 8;
                    case UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_80:
                        return 9;
                    case UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_128:
                        return 10;
                    case UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_160:
                        return 11;
                }
                // Only a value cast from an int outside 0 to 11 reaches this throw.
                throw new DLSError("Invalid UE_DTX_CYCLE_2 value for 2ms E-DCH TTI Length: " + UEDtxcycle2.ToString());
            }
            // With a 10 ms TTI only the six members that are multiples of 5 are accepted,
            // renumbered 0 to 5. For example, SF_40 is sent as 3 here and as 7 with a 2 ms TTI.
            switch (UEDtxcycle2)
            {
                case UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_5:
                    return 0;
                case UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_10:
                    return 1;
                case UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_20:
                    return 2;
                case UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_40:
                    return 3;
                case UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_80:
                    return 4;
                case UE_DTX_CYCLE_2_ENUM.UE_DTX_CYCLE_2_SF_160:
                    return 5;
            }
            throw new DLSError("Invalid UE_DTX_CYCLE_2 value for 10ms E-DCH TTI Length: " + UEDtxcycle2.ToString());
        }

        /// <summary>
        /// The InitializeVars default SF_10 is sent as 4 with a 2 ms TTI and as 1 with a 10 ms TTI.
        /// </summary>
        private int mapMacDtxCycle(MAC_DTX_CYCLE_ENUM MACDtxcycle, E_DCH_TTI_length_ENUM EDCHTTIlen)
        {
            // This follows the same two-table rule as cycle 1. A 2 ms TTI sends 0 to 6, and a 10
            // ms TTI accepts only SF_5, SF_10 and SF_20, sent as 0 to 2.
            if (EDCHTTIlen == E_DCH_TTI_length_ENUM.EDCH_TTI_length_2ms)
            {
                switch (MACDtxcycle)
                {
                    case MAC_DTX_CYCLE_ENUM.MAC_DTX_CYCLE_SF_1:
                        return 0;
                    case MAC_DTX_CYCLE_ENUM.MAC_DTX_CYCLE_SF_4:
                        return 1;
                    case MAC_DTX_CYCLE_ENUM.MAC_DTX_CYCLE_SF_5:
                        return 2;
                    case MAC_DTX_CYCLE_ENUM.MAC_DTX_CYCLE_SF_8:
                        return 3;
                    case MAC_DTX_CYCLE_ENUM.MAC_DTX_CYCLE_SF_10:
                        return 4;
                    case MAC_DTX_CYCLE_ENUM.MAC_DTX_CYCLE_SF_16:
                        return 5;
                    case MAC_DTX_CYCLE_ENUM.MAC_DTX_CYCLE_SF_20:
                        return 6;
                }
                throw new DLSError("Invalid MAC_DTX_CYCLE value for 2ms E-DCH TTI Length: " + MACDtxcycle.ToString());
            }
            // SF_1 is not accepted here, unlike the 10 ms table for UE cycle 1.
            switch (MACDtxcycle)
            {
                case MAC_DTX_CYCLE_ENUM.MAC_DTX_CYCLE_SF_5:
                    return 0;
                case MAC_DTX_CYCLE_ENUM.MAC_DTX_CYCLE_SF_10:
                    return 1;
                case MAC_DTX_CYCLE_ENUM.MAC_DTX_CYCLE_SF_20:
                    return 2;
            }
            throw new DLSError("Invalid MAC_DTX_CYCLE value for 10ms E-DCH TTI Length: " + MACDtxcycle.ToString());
        }

        private AAHS_INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM mapInactThrUEDtxCycle2(INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM InactThrUEDtxcycle2)
        {
            switch (InactThrUEDtxcycle2)
            {
                case INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM.INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_1:
                    return AAHS_INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM.AAHS_INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_1;
                case INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM.INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_4:
                    return AAHS_INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM.AAHS_INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_4;
                case INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM.INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_8:
                    return AAHS_INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM.AAHS_INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_8;
                case INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM.INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_16:
                    return AAHS_INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM.AAHS_INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_16;
                case INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM.INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_32:
                    return AAHS_INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM.AAHS_INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_32;
                case INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM.INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_64:
                    return AAHS_INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM.AAHS_INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_64;
                case INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM.INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_128:
                    return AAHS_INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM.AAHS_INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_128;
                case INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM.INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_256:
                    return AAHS_INACTIVITY_THR_UE_DTX_CYCLE_2_ENUM.AAHS_INACTIVITY_THR_UE_DTX_CYCLE_2_TTIS_256;
            }
            // Only a value cast from an int outside 0 to 7 reaches this throw, because all eight
            // members are handled above.
            throw new DLSError("Invalid Inactivity_Thr_UE_DTX_cycle_2 value : " + InactThrUEDtxcycle2.ToString());
        }

        /// <summary>
        /// The accepted range is -1 to 38 inclusive, and the value is passed through unchanged.
        /// </summary>
        private int mapDefSGDtxCycle2(int DefSGDtxCycle2)
        {
            // For example, -1 and 38 pass, while -2 and 39 throw.
            if ((DefSGDtxCycle2 < -1) || (DefSGDtxCycle2 > 38))
                throw new DLSError("Invalid Default_SG_DTX_Cycle_2 value : " + DefSGDtxCycle2.ToString());
            return DefSGDtxCycle2;
        }

        private AAHS_UE_DTX_LONG_PREAMBLE_LEN_ENUM mapUEDtxLongPreambleLen(UE_DTX_LONG_PREAMBLE_LEN_ENUM UEDtxlongpreamblelength)
        {
            switch (UEDtxlongpreamblelength)
            {
                case UE_DTX_LONG_PREAMBLE_LEN_ENUM.UE_DTX_LONG_PREAMBLE_LEN_2:
                    return AAHS_UE_DTX_LONG_PREAMBLE_LEN_ENUM.AAHS_UE_DTX_LONG_PREAMBLE_LEN_2;
                case UE_DTX_LONG_PREAMBLE_LEN_ENUM.UE_DTX_LONG_PREAMBLE_LEN_4:
                    return AAHS_UE_DTX_LONG_PREAMBLE_LEN_ENUM.AAHS_UE_DTX_LONG_PREAMBLE_LEN_4;
                case UE_DTX_LONG_PREAMBLE_LEN_ENUM.UE_DTX_LONG_PREAMBLE_LEN_15:
                    return AAHS_UE_DTX_LONG_PREAMBLE_LEN_ENUM.AAHS_UE_DTX_LONG_PREAMBLE_LEN_15;
            }
            // Only a value cast from an int outside 0 to 2 reaches this throw.
            throw new DLSError("Invalid UE_DTX_long_preamble_length value : " + UEDtxlongpreamblelength.ToString());
        }

        private AAHS_MAC_INACTIVITY_THR_ENUM mapMacInactThr(MAC_INACTIVITY_THR_ENUM MACInactThr)
        {
            switch (MACInactThr)
            {
                case MAC_INACTIVITY_THR_ENUM.MAC_INACTIVITY_THR_TTIS_1:
                    return AAHS_MAC_INACTIVITY_THR_ENUM.AAHS_MAC_INACTIVITY_THR_TTIS_1;
                case MAC_INACTIVITY_THR_ENUM.MAC_INACTIVITY_THR_TTIS_2:
                    return AAHS_MAC_INACTIVITY_THR_ENUM.AAHS_MAC_INACTIVITY_THR_TTIS_2;
                case MAC_INACTIVITY_THR_ENUM.MAC_INACTIVITY_THR_TTIS_4:
                    return AAHS_MAC_INACTIVITY_THR_ENUM.AAHS_MAC_INACTIVITY_THR_TTIS_4;
                case MAC_INACTIVITY_THR_ENUM.MAC_INACTIVITY_THR_TTIS_8:
                    return AAHS_MAC_INACTIVITY_THR_ENUM.AAHS_MAC_INACTIVITY_THR_TTIS_8;
                case MAC_INACTIVITY_THR_ENUM.MAC_INACTIVITY_THR_TTIS_16:
                    return AAHS_MAC_INACTIVITY_THR_ENUM.AAHS_MAC_INACTIVITY_THR_TTIS_16;
                case MAC_INACTIVITY_THR_ENUM.MAC_INACTIVITY_THR_TTIS_32:
                    return AAHS_MAC_INACTIVITY_THR_ENUM.AAHS_MAC_INACTIVITY_THR_TTIS_32;
                case MAC_INACTIVITY_THR_ENUM.MAC_INACTIVITY_THR_TTIS_64:
                    return AAHS_MAC_INACTIVITY_THR_ENUM.AAHS_MAC_INACTIVITY_THR_TTIS_64;
                case MAC_INACTIVITY_THR_ENUM.MAC_INACTIVITY_THR_TTIS_128:
                    return AAHS_MAC_INACTIVITY_THR_ENUM.AAHS_MAC_INACTIVITY_THR_TTIS_128;
                case MAC_INACTIVITY_THR_ENUM.MAC_INACTIVITY_THR_TTIS_256:
                    return AAHS_MAC_INACTIVITY_THR_ENUM.AAHS_MAC_INACTIVITY_THR_TTIS_256;
                case MAC_INACTIVITY_THR_ENUM.MAC_INACTIVITY_THR_TTIS_512:
                    return AAHS_MAC_INACTIVITY_THR_ENUM.AAHS_MAC_INACTIVITY_THR_TTIS_512;
                case MAC_INACTIVITY_THR_ENUM.MAC_INACTIVITY_THR_TTIS_INF:
                    return AAHS_MAC_INACTIVITY_THR_ENUM.AAHS_MAC_INACTIVITY_THR_TTIS_INF;
            }
            // All eleven members are handled above, so only a value cast from outside 0 to 10
            // reaches this throw.
            throw new DLSError("Invalid MAC_Inactivity_Thr value : " + MACInactThr.ToString());
        }

        private AAHS_CQI_DTX_TMR_ENUM mapCqiDtxTmr(CQI_DTX_TMR_ENUM CQIDtxTmr)
        {
            switch (CQIDtxTmr)
            {
                case CQI_DTX_TMR_ENUM.CQI_DTX_TMR_SF_0:
                    return AAHS_CQI_DTX_TMR_ENUM.AAHS_CQI_DTX_TMR_SF_0;
                case CQI_DTX_TMR_ENUM.CQI_DTX_TMR_SF_1:
                    return AAHS_CQI_DTX_TMR_ENUM.AAHS_CQI_DTX_TMR_SF_1;
                case CQI_DTX_TMR_ENUM.CQI_DTX_TMR_SF_2:
                    return AAHS_CQI_DTX_TMR_ENUM.AAHS_CQI_DTX_TMR_SF_2;
                case CQI_DTX_TMR_ENUM.CQI_DTX_TMR_SF_4:
                    return AAHS_CQI_DTX_TMR_ENUM.AAHS_CQI_DTX_TMR_SF_4;
                case CQI_DTX_TMR_ENUM.CQI_DTX_TMR_SF_8:
                    return AAHS_CQI_DTX_TMR_ENUM.AAHS_CQI_DTX_TMR_SF_8;
                case CQI_DTX_TMR_ENUM.CQI_DTX_TMR_SF_16:
                    return AAHS_CQI_DTX_TMR_ENUM.AAHS_CQI_DTX_TMR_SF_16;
                case CQI_DTX_TMR_ENUM.CQI_DTX_TMR_SF_32:
                    return AAHS_CQI_DTX_TMR_ENUM.AAHS_CQI_DTX_TMR_SF_32;
                case CQI_DTX_TMR_ENUM.CQI_DTX_TMR_SF_64:
                    return AAHS_CQI_DTX_TMR_ENUM.AAHS_CQI_DTX_TMR_SF_64;
                case CQI_DTX_TMR_ENUM.CQI_DTX_TMR_SF_128:
                    return AAHS_CQI_DTX_TMR_ENUM.AAHS_CQI_DTX_TMR_SF_128;
                case CQI_DTX_TMR_ENUM.CQI_DTX_TMR_SF_256:
                    return AAHS_CQI_DTX_TMR_ENUM.AAHS_CQI_DTX_TMR_SF_256;
                case CQI_DTX_TMR_ENUM.CQI_DTX_TMR_SF_512:
                    return AAHS_CQI_DTX_TMR_ENUM.AAHS_CQI_DTX_TMR_SF_512;
                case CQI_DTX_TMR_ENUM.CQI_DTX_TMR_SF_INF:
                    return AAHS_CQI_DTX_TMR_ENUM.AAHS_CQI_DTX_TMR_SF_INF;
            }
            // All twelve members are handled above, so only a value cast from outside 0 to 11
            // throws here.
            throw new DLSError("Invalid CQI_DTX_Timer value : " + CQIDtxTmr.ToString());
        }

        /// <summary>
        /// Each of the three members maps by name to the emulator's burst 1 member with the same
        /// suffix.
        /// </summary>
        private AAHS_UE_DPCCH_BURST_1_ENUM mapUEDPPCHBurst1(UE_DPCCH_BURST_1_ENUM UEDPCCHBurst1)
        {
            switch (UEDPCCHBurst1)
            {
                case UE_DPCCH_BURST_1_ENUM.UE_DPCCH_BURST_1_SF_1:
                    return AAHS_UE_DPCCH_BURST_1_ENUM.AAHS_UE_DPCCH_BURST_1_SF_1;
                case UE_DPCCH_BURST_1_ENUM.UE_DPCCH_BURST_1_SF_2:
                    return AAHS_UE_DPCCH_BURST_1_ENUM.AAHS_UE_DPCCH_BURST_1_SF_2;
                case UE_DPCCH_BURST_1_ENUM.UE_DPCCH_BURST_1_SF_5:
                    return AAHS_UE_DPCCH_BURST_1_ENUM.AAHS_UE_DPCCH_BURST_1_SF_5;
            }
            throw new DLSError("Invalid UE_DPCCH_Burst_1 value : " + UEDPCCHBurst1.ToString()); 
        }

        /// <summary>
        /// This follows the same three-member mapping as burst 1, but uses the burst 2 types on
        /// both sides.
        /// </summary>
        private AAHS_UE_DPCCH_BURST_2_ENUM mapUEDPPCHBurst2(UE_DPCCH_BURST_2_ENUM UEDPCCHBurst2)
        {
            switch (UEDPCCHBurst2)
            {
                case UE_DPCCH_BURST_2_ENUM.UE_DPCCH_BURST_2_SF_1:
                    return AAHS_UE_DPCCH_BURST_2_ENUM.AAHS_UE_DPCCH_BURST_2_SF_1;
                case UE_DPCCH_BURST_2_ENUM.UE_DPCCH_BURST_2_SF_2:
                    return AAHS_UE_DPCCH_BURST_2_ENUM.AAHS_UE_DPCCH_BURST_2_SF_2;
                case UE_DPCCH_BURST_2_ENUM.UE_DPCCH_BURST_2_SF_5:
                    return AAHS_UE_DPCCH_BURST_2_ENUM.AAHS_UE_DPCCH_BURST_2_SF_5;
            }
            throw new DLSError("Invalid UE_DPCCH_Burst_2 value : " + UEDPCCHBurst2.ToString());
        }

        private AAHS_UL_DTX_DPCCH_SLOT_FORMAT_ENUM mapUlDtxSlotFormat(UL_DTX_DPCCH_SLOT_FORMAT_ENUM UlDPCCHSlotFormatInfo)
        {
            switch (UlDPCCHSlotFormatInfo)
            {
                case UL_DTX_DPCCH_SLOT_FORMAT_ENUM.UL_DTX_DPCCH_SLOT_FORMAT_1:
                    return AAHS_UL_DTX_DPCCH_SLOT_FORMAT_ENUM.AAHS_UL_DTX_DPCCH_SLOT_FORMAT_1;
            }
            // Any value other than 0 reaches this throw, because only one member exists.
            throw new DLSError("Invalid Uplink_DPCCH_Slot_Format_Info value : " + UlDPCCHSlotFormatInfo.ToString());
        }

        private AAHS_UE_DRX_CYCLE_ENUM mapUEDrxCycle(UE_DRX_CYCLE_ENUM UEDrxCycle)
        {
            switch (UEDrxCycle)
            {
                case UE_DRX_CYCLE_ENUM.UE_DRX_CYCLE_SF_4:
                    return AAHS_UE_DRX_CYCLE_ENUM.AAHS_UE_DRX_CYCLE_SF_4;
                case UE_DRX_CYCLE_ENUM.UE_DRX_CYCLE_SF_5:
                    return AAHS_UE_DRX_CYCLE_ENUM.AAHS_UE_DRX_CYCLE_SF_5;
                case UE_DRX_CYCLE_ENUM.E_DRX_CYCLE_SF_8:
                    return AAHS_UE_DRX_CYCLE_ENUM.AAHS_UE_DRX_CYCLE_SF_8;
                case UE_DRX_CYCLE_ENUM.UE_DRX_CYCLE_SF_10:
                    return AAHS_UE_DRX_CYCLE_ENUM.AAHS_UE_DRX_CYCLE_SF_10;
                case UE_DRX_CYCLE_ENUM.UE_DRX_CYCLE_SF_16:
                    return AAHS_UE_DRX_CYCLE_ENUM.AAHS_UE_DRX_CYCLE_SF_16;
                case UE_DRX_CYCLE_ENUM.UE_DRX_CYCLE_SF_20:
                    return AAHS_UE_DRX_CYCLE_ENUM.AAHS_UE_DRX_CYCLE_SF_20;
            }
            // Only a value cast from an int outside 0 to 5 reaches this throw.
            throw new DLSError("Invalid UE_DRX_Cycle value : " + UEDrxCycle.ToString());
        }

        private AAHS_INACTIVITY_THR_UE_DRX_ENUM mapInactThrUEDrxCycle(INACTIVITY_THR_UE_DRX_ENUM InactThrUEDrxcycle)
        {
            switch (InactThrUEDrxcycle)
            {
                case INACTIVITY_THR_UE_DRX_ENUM.INACTIVITY_THR_UE_DRX_SF_0:
                    return AAHS_INACTIVITY_THR_UE_DRX_ENUM.AAHS_INACTIVITY_THR_UE_DRX_SF_0;
                case INACTIVITY_THR_UE_DRX_ENUM.INACTIVITY_THR_UE_DRX_SF_1:
                    return AAHS_INACTIVITY_THR_UE_DRX_ENUM.AAHS_INACTIVITY_THR_UE_DRX_SF_1;
                case INACTIVITY_THR_UE_DRX_ENUM.INACTIVITY_THR_UE_DRX_SF_2:
                    return AAHS_INACTIVITY_THR_UE_DRX_ENUM.AAHS_INACTIVITY_THR_UE_DRX_SF_2;
                case INACTIVITY_THR_UE_DRX_ENUM.INACTIVITY_THR_UE_DRX_SF_4:
                    return AAHS_INACTIVITY_THR_UE_DRX_ENUM.AAHS_INACTIVITY_THR_UE_DRX_SF_4;
                case INACTIVITY_THR_UE_DRX_ENUM.INACTIVITY_THR_UE_DRX_SF_8:
                    return AAHS_INACTIVITY_THR_UE_DRX_ENUM.AAHS_INACTIVITY_THR_UE_DRX_SF_8;
                case INACTIVITY_THR_UE_DRX_ENUM.INACTIVITY_THR_UE_DRX_SF_16:
                    return AAHS_INACTIVITY_THR_UE_DRX_ENUM.AAHS_INACTIVITY_THR_UE_DRX_SF_16;
                case INACTIVITY_THR_UE_DRX_ENUM.INACTIVITY_THR_UE_DRX_SF_32:
                    return AAHS_INACTIVITY_THR_UE_DRX_ENUM.AAHS_INACTIVITY_THR_UE_DRX_SF_32;
                case INACTIVITY_THR_UE_DRX_ENUM.INACTIVITY_THR_UE_DRX_SF_64:
                    return AAHS_INACTIVITY_THR_UE_DRX_ENUM.AAHS_INACTIVITY_THR_UE_DRX_SF_64;
                case INACTIVITY_THR_UE_DRX_ENUM.INACTIVITY_THR_UE_DRX_SF_128:
                    return AAHS_INACTIVITY_THR_UE_DRX_ENUM.AAHS_INACTIVITY_THR_UE_DRX_SF_128;
                case INACTIVITY_THR_UE_DRX_ENUM.INACTIVITY_THR_UE_DRX_SF_256:
                    return AAHS_INACTIVITY_THR_UE_DRX_ENUM.AAHS_INACTIVITY_THR_UE_DRX_SF_256;
                case INACTIVITY_THR_UE_DRX_ENUM.INACTIVITY_THR_UE_DRX_SF_512:
                    return AAHS_INACTIVITY_THR_UE_DRX_ENUM.AAHS_INACTIVITY_THR_UE_DRX_SF_512;
            }
            // Only a value cast from an int outside 0 to 10 reaches this throw.
            throw new DLSError("Invalid Inactivity_Thr_UE_DRX_cycle value : " + InactThrUEDrxcycle.ToString());
        }

        private AAHS_INACTIVITY_THR_UE_GRNT_MNTR_ENUM mapInactThrUEGrntMntrng(INACTIVITY_THR_UE_GRNT_MNTR_ENUM InactThrUEGrantMntrng)
        {
            switch (InactThrUEGrantMntrng)
            {
                case INACTIVITY_THR_UE_GRNT_MNTR_ENUM.INACTIVITY_THR_UE_GRNT_MNTR_TTIS_0:
                    return AAHS_INACTIVITY_THR_UE_GRNT_MNTR_ENUM.AAHS_INACTIVITY_THR_UE_GRNT_MNTR_TTIS_0;
                case INACTIVITY_THR_UE_GRNT_MNTR_ENUM.INACTIVITY_THR_UE_GRNT_MNTR_TTIS_1:
                    return AAHS_INACTIVITY_THR_UE_GRNT_MNTR_ENUM.AAHS_INACTIVITY_THR_UE_GRNT_MNTR_TTIS_1;
                case INACTIVITY_THR_UE_GRNT_MNTR_ENUM.INACTIVITY_THR_UE_GRNT_MNTR_TTIS_2:
                    return AAHS_INACTIVITY_THR_UE_GRNT_MNTR_ENUM.AAHS_INACTIVITY_THR_UE_GRNT_MNTR_TTIS_2;
                case INACTIVITY_THR_UE_GRNT_MNTR_ENUM.INACTIVITY_THR_UE_GRNT_MNTR_TTIS_4:
                    return AAHS_INACTIVITY_THR_UE_GRNT_MNTR_ENUM.AAHS_INACTIVITY_THR_UE_GRNT_MNTR_TTIS_4;
                case INACTIVITY_THR_UE_GRNT_MNTR_ENUM.INACTIVITY_THR_UE_GRNT_MNTR_TTIS_8:
                    return AAHS_INACTIVITY_THR_UE_GRNT_MNTR_ENUM.AAHS_INACTIVITY_THR_UE_GRNT_MNTR_TTIS_8;
                case INACTIVITY_THR_UE_GRNT_MNTR_ENUM.INACTIVITY_THR_UE_GRNT_MNTR_TTIS_16:
                    return AAHS_INACTIVITY_THR_UE_GRNT_MNTR_ENUM.AAHS_INACTIVITY_THR_UE_GRNT_MNTR_TTIS_16;
                case INACTIVITY_THR_UE_GRNT_MNTR_ENUM.INACTIVITY_THR_UE_GRNT_MNTR_TTIS_32:
                    return AAHS_INACTIVITY_THR_UE_GRNT_MNTR_ENUM.AAHS_INACTIVITY_THR_UE_GRNT_MNTR_TTIS_32;
                case INACTIVITY_THR_UE_GRNT_MNTR_ENUM.INACTIVITY_THR_UE_GRNT_MNTR_TTIS_64:
                    return AAHS_INACTIVITY_THR_UE_GRNT_MNTR_ENUM.AAHS_INACTIVITY_THR_UE_GRNT_MNTR_TTIS_64;
                case INACTIVITY_THR_UE_GRNT_MNTR_ENUM.INACTIVITY_THR_UE_GRNT_MNTR_TTIS_128:
                    return AAHS_INACTIVITY_THR_UE_GRNT_MNTR_ENUM.AAHS_INACTIVITY_THR_UE_GRNT_MNTR_TTIS_128;
                case INACTIVITY_THR_UE_GRNT_MNTR_ENUM.INACTIVITY_THR_UE_GRNT_MNTR_TTIS_256:
                    return AAHS_INACTIVITY_THR_UE_GRNT_MNTR_ENUM.AAHS_INACTIVITY_THR_UE_GRNT_MNTR_TTIS_256;
            }
            // All ten members are handled above, so only a value cast from outside 0 to 9 throws
            // here.
            throw new DLSError("Invalid Inactivity_Thr_UE_Grant_Monitoring value : " + InactThrUEGrantMntrng.ToString());
        }

        /// <summary>
        /// false maps to AAHS_BOOL_NO and true maps to AAHS_BOOL_YES.
        /// </summary>
        private AAHS_BOOL mapUEDrxGrntMntr(bool UEDrxGrntMntrng)
        {
            bool GRNT_MNTR_ENABLED = true;
            // A bool only has two values, so the throw below cannot be reached.
            if (UEDrxGrntMntrng == false)
                return AAHS_BOOL.AAHS_BOOL_NO;
            else if (UEDrxGrntMntrng == GRNT_MNTR_ENABLED)
                return AAHS_BOOL.AAHS_BOOL_YES;
            throw new DLSError("Invalid UE_DRX_Grant_Monitoring value : " + UEDrxGrntMntrng.ToString());
        }

        private AAHS_ENABLING_DELAY_ENUM mapEnableDelay(ENABLING_DELAY_ENUM EnablingDelay)
        {
            switch (EnablingDelay)
            {
                case ENABLING_DELAY_ENUM.ENABLING_DELAY_FRAMES_0:
                    return AAHS_ENABLING_DELAY_ENUM.AAHS_ENABLING_DELAY_FRAMES_0;
                case ENABLING_DELAY_ENUM.ENABLING_DELAY_FRAMES_1:
                    return AAHS_ENABLING_DELAY_ENUM.AAHS_ENABLING_DELAY_FRAMES_1;
                case ENABLING_DELAY_ENUM.ENABLING_DELAY_FRAMES_2:
                    return AAHS_ENABLING_DELAY_ENUM.AAHS_ENABLING_DELAY_FRAMES_2;
                case ENABLING_DELAY_ENUM.ENABLING_DELAY_FRAMES_4:
                    return AAHS_ENABLING_DELAY_ENUM.AAHS_ENABLING_DELAY_FRAMES_4;
                case ENABLING_DELAY_ENUM.ENABLING_DELAY_FRAMES_8:
                    return AAHS_ENABLING_DELAY_ENUM.AAHS_ENABLING_DELAY_FRAMES_8;
                case ENABLING_DELAY_ENUM.ENABLING_DELAY_FRAMES_16:
                    return AAHS_ENABLING_DELAY_ENUM.AAHS_ENABLING_DELAY_FRAMES_16;
                case ENABLING_DELAY_ENUM.ENABLING_DELAY_FRAMES_32:
                    return AAHS_ENABLING_DELAY_ENUM.AAHS_ENABLING_DELAY_FRAMES_32;
                case ENABLING_DELAY_ENUM.ENABLING_DELAY_FRAMES_64:
                    return AAHS_ENABLING_DELAY_ENUM.AAHS_ENABLING_DELAY_FRAMES_64;
                case ENABLING_DELAY_ENUM.ENABLING_DELAY_FRAMES_128:
                    return AAHS_ENABLING_DELAY_ENUM.AAHS_ENABLING_DELAY_FRAMES_128;
            }
            // All nine members are handled above, so only a value cast from outside 0 to 8 reaches
            // this throw.
            throw new DLSError("Invalid Enable_Delay value : " + EnablingDelay.ToString());
        }

        /// <summary>
        /// The accepted range is 0 to 159 inclusive, and the value is passed through unchanged.
        /// </summary>
        private int mapDtxDrxOffset(int UEDtxDrxOffset)
        {
            // For example, 0 and 159 pass, while -1 and 160 throw and leave the timing flag set.
            if ((UEDtxDrxOffset < 0) || (UEDtxDrxOffset > 159))
                throw new DLSError("Invalid UE_DTX_DRX_Offset value : " + UEDtxDrxOffset.ToString());
            return UEDtxDrxOffset;
        }
        #endregion
    }
}
