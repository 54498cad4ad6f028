/*
 * Holds the semi-persistent scheduling settings of one eNodeB and pushes them to test hardware
 * when Commit runs. Each property setter stores its value and raises a matching dirty flag, and
 * InitializeVars resets the values to defaults (resource-block counts sized for 10 MHz) and marks
 * everything dirty. Commit takes one of two routes, chosen by the selected platform. Without a
 * protocol tester, it drives the network emulator's eAirAccess object through separate calls for
 * the RNTI, DL config, UL config, explicit scheduler and activation, and clears only the flags it
 * sends. With a protocol tester, it builds one SCPI SetSPS text command that carries every
 * parameter and checks the returned code.
 */
namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    using System;
    using System.ComponentModel;
    using eAirAccessInterfaces;
    using DevelopmentLibraryServices;
    using System.Collections.Generic;
    using DevelopmentLibraryServices.Instruments;
    using eAirAccess.API;
    using System.Threading;
    using DevelopmentLibraryServices.Platforms;

    /// <summary>
    /// This class configures parameters to eNodeB component
    /// </summary>
    [Serializable]
    public class ConfigureSemipersistentScheduler : BaseConfigurationStep
    {
        /// <summary>
        /// Supplies both the platform (through LTERef.DLSRef) and the eNodeB index that Commit
        /// uses. Because it is NonSerialized, it is null after deserialization until something
        /// assigns it again, and Commit dereferences it before anything else.
        /// </summary>
        [NonSerialized]
        internal eNodeB eNodeBRef = null;

        /// <summary>
        /// To avoid multiple functions to send the same commands to PT, we use dirty bit to check if we need to send. 
        /// </summary>
        bool m_SPSMode_IsDirty;
        /// <summary>
        /// Each flag pairs with the value field of the same stem below. Setters raise it and Commit
        /// lowers it once the value has been sent. m_SPSMode_IsDirty is shared by SPSMode and
        /// SPSModeEnable and gates the whole emulator route.
        /// </summary>
        bool m_SemiPersistSchedC_RTNI_IsDirty;
        bool m_SemiPersistSchedIntervalDL_IsDirty;
        bool m_SemiPersistSchedIntervalUL_IsDirty;
        bool m_NumberOfConfSPS_Processes_IsDirty;
        bool m_ImplicitReleaseAfter_IsDirty;
        bool m_NominalPUSCH_Persistent_IsDirty;
        bool m_DL_SPS_StartRB_IsDirty;
        bool m_DL_SPS_NumRB_IsDirty;
        bool m_DL_SPS_TBSize_IsDirty;
        bool m_UL_SPS_StartRB_IsDirty;
        bool m_UL_SPS_NumRB_IsDirty;
        bool m_UL_SPS_TBSize_IsDirty;
        bool m_DL_SPS_Modulation_IsDirty;
        bool m_UL_SPS_Modulation_IsDirty;

        /// <summary>
        /// These initializers are overwritten by InitializeVars, which the constructor calls. Both
        /// NumRB fields start at 0 here but end up as 50 there.
        /// </summary>
        SPSModeEnum m_SPSMode = SPSModeEnum.eAASPSDirection_None;
        bool m_SPSMode_Enable = false;
        /// <summary>
        /// Kept as hex text without a prefix. The emulator route parses it in base 16 ("0002" gives
        /// 2), while the tester route sends the text exactly as stored.
        /// </summary>
        string m_SemiPersistSchedC_RTNI = "0002";
        SPSIntervalEnum m_SemiPersistSchedIntervalDL = SPSIntervalEnum.eAASPSInterval_sf32;
        SPSIntervalEnum m_SemiPersistSchedIntervalUL = SPSIntervalEnum.eAASPSInterval_sf32;
        short m_NumberOfConfSPS_Processes = 1;
        ImplicitReleaseAfterEnum m_ImplicitReleaseAfter = ImplicitReleaseAfterEnum.eAASPSimpicitReleaseAfter_e8;
        short m_NominalPUSCH_Persistent = -85;
        short m_DL_SPS_StartRB = 0;
        short m_DL_SPS_NumRB = 0;
        int m_DL_SPS_TBSize = 7992;
        short m_UL_SPS_StartRB = 0;
        short m_UL_SPS_NumRB = 0;
        int m_UL_SPS_TBSize = 7992;
        ModulationTypeEnum m_DL_SPS_Modulation = ModulationTypeEnum.Modulation_QPSK;
        ModulationTypeEnum m_UL_SPS_Modulation = ModulationTypeEnum.Modulation_QPSK;
        
        /// <summary>
        /// Has no dirty flag, so changing it alone never causes a send. Its value only travels when
        /// a UL config or a tester command goes out for another reason.
        /// </summary>
        private bool m_TwoIntvalCfgEnable;

        /// <summary>
        /// Constructor for this class which passes the eNodeB instance to it.
        /// </summary>
        /// <param name="instance">Instance of <see cref="DevelopmentLibraryServices.SS.LTE.eNodeB"/> class</param>
        public ConfigureSemipersistentScheduler(eNodeB instance)
        {
            eNodeBRef = instance;
            // InitializeVars sets defaults and raises every dirty flag, so the first Commit sends
            // all parameters.
            InitializeVars();
        }

        /// <summary>
        /// Initializes member variables with default values
        /// </summary>
        protected override void InitializeVars()
        {
            // The bandwidth is fixed at 10 MHz here, so both NumRB defaults become
            // GetMaxOfNumRB(10 MHz) = 50. This method reads no other bandwidth setting.
            Bandwidth.BandwidthEnum bandWidth = Bandwidth.BandwidthEnum.Bandwidth_10_MHZ;
            m_SPSMode = SPSModeEnum.eAASPSDirection_None;
            m_SPSMode_Enable = false;
            m_SemiPersistSchedC_RTNI = "0002";
            m_SemiPersistSchedIntervalDL = SPSIntervalEnum.eAASPSInterval_sf32;
            m_SemiPersistSchedIntervalUL = SPSIntervalEnum.eAASPSInterval_sf32;
            m_NumberOfConfSPS_Processes = 1;
            m_ImplicitReleaseAfter = ImplicitReleaseAfterEnum.eAASPSimpicitReleaseAfter_e8;
            m_NominalPUSCH_Persistent = -85;
            m_DL_SPS_StartRB = 0;
            m_DL_SPS_NumRB = GetMaxOfNumRB(bandWidth);
            m_DL_SPS_TBSize = 7992;
            m_DL_SPS_Modulation = ModulationTypeEnum.Modulation_QPSK;
            m_UL_SPS_StartRB = 0;
            m_UL_SPS_NumRB = GetMaxOfNumRB(bandWidth);
            m_UL_SPS_TBSize = 7992;
            m_UL_SPS_Modulation = ModulationTypeEnum.Modulation_QPSK;
            m_TwoIntvalCfgEnable = false;
            // Marks every parameter as pending, including the SPS mode flag, which the emulator
            // route needs raised before it sends anything.
            SetDirtyBits(true);

            // A new dictionary is created on each call, so running InitializeVars again cannot
            // throw on a duplicate Add. All ten SPSIntervalEnum values are mapped, so Commit's
            // lookups cannot miss for a defined value.
            m_SPSIntervalDic = new Dictionary<SPSIntervalEnum, string>();
            m_SPSIntervalDic.Add(SPSIntervalEnum.eAASPSInterval_sf10,"sf10");
            m_SPSIntervalDic.Add(SPSIntervalEnum.eAASPSInterval_sf20,"sf20");
            m_SPSIntervalDic.Add(SPSIntervalEnum.eAASPSInterval_sf32,"sf32");
            m_SPSIntervalDic.Add(SPSIntervalEnum.eAASPSInterval_sf40,"sf40");
            m_SPSIntervalDic.Add(SPSIntervalEnum.eAASPSInterval_sf64,"sf64");
            m_SPSIntervalDic.Add(SPSIntervalEnum.eAASPSInterval_sf80,"sf80");
            m_SPSIntervalDic.Add(SPSIntervalEnum.eAASPSInterval_sf128,"sf128");
            m_SPSIntervalDic.Add(SPSIntervalEnum.eAASPSInterval_sf160,"sf160");
            m_SPSIntervalDic.Add(SPSIntervalEnum.eAASPSInterval_sf320,"sf320");
            m_SPSIntervalDic.Add(SPSIntervalEnum.eAASPSInterval_sf640,"sf640");
        }

        /// <summary>
        /// Sets All the dirty bits for the semi-persistent scheduler configuration step in eNodeB component
        /// </summary>
        /// <remarks>
        /// Setting all the dirty bits to true result eAirAccessLibrary to setup all indidvidual parameters for 
        /// eNodeB.
        /// </remarks>
        /// <param name="DirtyBitState">State of dirty bit for all the parameters in eNodeB component</param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            // Passing true forces a full resend on the next Commit, and passing false marks the
            // current values as already applied. TwoIntvalCfgEnable has no flag and is not
            // touched.
            m_SPSMode_IsDirty = DirtyBitState;
            m_SemiPersistSchedC_RTNI_IsDirty = DirtyBitState;
            m_SemiPersistSchedIntervalDL_IsDirty = DirtyBitState;
            m_SemiPersistSchedIntervalUL_IsDirty = DirtyBitState;
            m_NumberOfConfSPS_Processes_IsDirty = DirtyBitState;
            m_ImplicitReleaseAfter_IsDirty = DirtyBitState;
            m_NominalPUSCH_Persistent_IsDirty = DirtyBitState;
            m_DL_SPS_StartRB_IsDirty = DirtyBitState;
            m_DL_SPS_NumRB_IsDirty = DirtyBitState;
            m_DL_SPS_TBSize_IsDirty = DirtyBitState;
            m_UL_SPS_StartRB_IsDirty = DirtyBitState;
            m_UL_SPS_NumRB_IsDirty = DirtyBitState;
            m_UL_SPS_TBSize_IsDirty = DirtyBitState;
            m_UL_SPS_Modulation_IsDirty = DirtyBitState;
            m_DL_SPS_Modulation_IsDirty = DirtyBitState;

        }

        /// <summary>
        /// If only DL direction, DL parameter should be active;
        /// If only UL direction, UL parameter should be active;
        /// if none of them, only SPSC_RTNI should be active. 
        /// </summary>
        [Description("Set SPS Mode. ")]
        [Category("Enable SPS")]
        public SPSModeEnum SPSMode
        {
            get
            {
                return m_SPSMode;
            }
            set
            {
                // This flag is shared with SPSModeEnable. On the emulator route it must be raised
                // for any pending parameter to be sent at all.
                m_SPSMode_IsDirty = true;
                m_SPSMode = value;
            }
        }

        [Category("Enable SPS")]
        [Description("Enable SPSMode. ")]
        public bool SPSModeEnable
        {
            get
            {
                return m_SPSMode_Enable;
            }
            set
            {
                // Setting false, even to the value already held, makes the next emulator Commit
                // call DeactivateSPS and return before it sends anything else.
                m_SPSMode_IsDirty = true;
                m_SPSMode_Enable = value;
            }
        }
       
        /// <summary>
        /// HexaDecimal string format: "0002".
        /// </summary>
        public string SPSC_RTNI
        {
            get
            {
                return m_SemiPersistSchedC_RTNI;
            }
            set
            {
                // The format is not checked here. A non-hex value only fails at Commit on the
                // emulator route, where it is rethrown as DLSException.
                m_SemiPersistSchedC_RTNI_IsDirty = true;
                m_SemiPersistSchedC_RTNI = value;
            }
        }

        public SPSIntervalEnum DLSPSInterval
        {
            get
            {
                return m_SemiPersistSchedIntervalDL;
            }
            set
            {
                // The DL interval and the number of processes travel together in one DL config
                // object, so changing either one resends both.
                m_SemiPersistSchedIntervalDL_IsDirty = true;
                m_SemiPersistSchedIntervalDL = value;
            }
        }

        public SPSIntervalEnum ULSPSInterval
        {
            get
            {
                return m_SemiPersistSchedIntervalUL;
            }
            set
            {
                // The UL interval, nominal PUSCH power and implicit release share one UL config
                // call. Changing any of the three resends all three, together with
                // TwoIntvalCfgEnable.
                m_SemiPersistSchedIntervalUL_IsDirty = true;
                m_SemiPersistSchedIntervalUL = value;
            }
        }

        /// <summary>
        /// Int format: 1.
        /// </summary>
        public short NumberOfConfSPSProcesses
        {
            get
            {
                return m_NumberOfConfSPS_Processes;
            }
            set
            {
                // There is no range check. The emulator route passes the value as is, and the
                // tester command prints it in decimal.
                m_NumberOfConfSPS_Processes_IsDirty = true;
                m_NumberOfConfSPS_Processes = value;
            }
        }

        public ImplicitReleaseAfterEnum ImplicitReleaseAfter
        {
            get
            {
                return m_ImplicitReleaseAfter;
            }
            set
            {
                // On the tester route, any value other than e2, e3 or e4 is sent as e8.
                m_ImplicitReleaseAfter_IsDirty = true;
                m_ImplicitReleaseAfter = value;
            }
        }

       /// <summary>
       /// Integer format: -85.
       /// </summary>
        public short NominalPUSCH_Persistent
        {
            get
            {
                return m_NominalPUSCH_Persistent;
            }
            set
            {
                // The tester route always sends this value together with a fixed
                // p0-PersistentEnable of 1.
                m_NominalPUSCH_Persistent_IsDirty = true;
                m_NominalPUSCH_Persistent = value;
            }
        }

       /// <summary>
       /// Integer format: 0.
       /// </summary>
        public short DLStartingResourceBlock
        {
            get
            {
                return m_DL_SPS_StartRB;
            }
            set
            {
                // Start RB, RB count, TB size and modulation for both directions go out in one
                // explicit-scheduler call, so any change here resends the DL and UL values
                // together.
                m_DL_SPS_StartRB_IsDirty = true;
                m_DL_SPS_StartRB = value;
            }
        }

        /// <summary>
        /// Format: 50.
        /// </summary>
        public short DLNumberOfResourceBlocks
        {
            get
            {
                return m_DL_SPS_NumRB;
            }
            set
            {
                // The default of 50 comes only from InitializeVars assuming 10 MHz. The setter
                // does not check the value against any bandwidth.
                m_DL_SPS_NumRB_IsDirty = true;
                m_DL_SPS_NumRB = value;
            }
        }

        /// <summary>
        /// Format: 7992.
        /// </summary>
        public int DLTBSize
        {
            get
            {
                return m_DL_SPS_TBSize;
            }
            set
            {
                // Unlike the RB fields this is an int, and its default of 7992 is set without
                // regard to bandwidth.
                m_DL_SPS_TBSize_IsDirty = true;
                m_DL_SPS_TBSize = value;
            }
        }

        /// <summary>
        /// Format: 0.
        /// </summary>
        public short ULStartingResourceBlock
        {
            get
            {
                return m_UL_SPS_StartRB;
            }
            set
            {
                m_UL_SPS_StartRB_IsDirty = true;
                m_UL_SPS_StartRB = value;
            }
        }

        /// <summary>
        /// Format: 50.
        /// </summary>
        public short ULNumberOfResourceBlocks
        {
            get
            {
                return m_UL_SPS_NumRB;
            }
            set
            {
                m_UL_SPS_NumRB_IsDirty = true;
                m_UL_SPS_NumRB = value;
            }
        }

        /// <summary>
        /// Format: 7992.
        /// </summary>
        public int ULTBSize
        {
            get
            {
                return m_UL_SPS_TBSize;
            }
            set
            {
                m_UL_SPS_TBSize_IsDirty = true;
                m_UL_SPS_TBSize = value;
            }
        }

        /// <summary>
        /// Format: QPSK.
        /// </summary>
        public ModulationTypeEnum DLSPSModulation
        {
            get
            {
                return m_DL_SPS_Modulation;
            }
            set
            {
                // On the tester route, any value other than QPSK or 16QAM is sent as 64QAM.
                m_DL_SPS_Modulation_IsDirty = true;
                m_DL_SPS_Modulation = value;
            }
        }

        /// <summary>
        /// Format: QPSK.
        /// </summary>
        public ModulationTypeEnum ULSPSModulation
        {
            get
            {
                return m_UL_SPS_Modulation;
            }
            set
            {
                m_UL_SPS_Modulation_IsDirty = true;
                m_UL_SPS_Modulation = value;
            }
        }


        /// <summary>
        /// add for TDD CS8 PT feature
        /// </summary>
        [Description("The property used only for TDD CS8 PT feature")]
        public bool TwoIntvalCfgEnable
        {
            get
            {
                return m_TwoIntvalCfgEnable;
            }
            set
            {
                // Unlike every other setter in this class, this one raises no dirty flag.
                m_TwoIntvalCfgEnable = value;
            }
        }

        /// <summary>
        /// According to the eAirAccess API manual, the number of RBs will vary according 
        /// to the bandwidth used.
        /// If an unsupported bandwidth value is passed an exception is thrown
        /// </summary>
        /// <param name="BandWidth">Enum value of type <see cref="DevelopmentLibraryServices.Bandwidth.BandwidthEnum"/></param>
        /// <returns>Number of Resource blocks for the specific frequency</returns>
        short GetMaxOfNumRB(Bandwidth.BandwidthEnum BandWidth)
        {
            // For example, Bandwidth_5_MHZ returns 25 and Bandwidth_20_MHZ returns 100. Any other
            // value throws before the return, so the initial 0 is never handed back.
            short ReturnValue=0;
            switch(BandWidth)
            {
                case Bandwidth.BandwidthEnum.Bandwidth_1_4_MHz:
                    {
                        ReturnValue = 6;
                        break;
                    }
                case Bandwidth.BandwidthEnum.Bandwidth_3_MHZ:
                    {
                        ReturnValue = 15;
                        break;
                    }
                case Bandwidth.BandwidthEnum.Bandwidth_5_MHZ:
                    {
                        ReturnValue = 25;
                        break;
                    }
                case Bandwidth.BandwidthEnum.Bandwidth_10_MHZ:
                    {
                        ReturnValue = 50;
                        break;
                    }
                case Bandwidth.BandwidthEnum.Bandwidth_15_MHZ:
                    {
                        ReturnValue = 75;
                        break;
                    }
                case Bandwidth.BandwidthEnum.Bandwidth_20_MHZ:
                    {
                        ReturnValue = 100;
                        break;
                    }
                default:
                    {
                        throw new Exception("Unsupported eNodeB.PHY Bandwidth selected");
                    }
            }
            return ReturnValue;
        }

        /// <summary>
        /// Converts a hexadecimal string to an int value
        /// </summary>
        /// <param name="str">String to be converted</param>
        /// <param name="val">Reference to store the converted value in int</param>
        private void ConvertString2Int(string str, ref int val)
        {
            try
            {
                // A null string leaves val unchanged, so the caller's prior value (0 in Commit) is
                // used. For example, "0002" gives 2 and "1F" gives 31.
                if (null != str)
                {
                    val = Convert.ToInt32(str, 16);
                }
            }
            catch (Exception ex)
            {
                // Convert.ToInt32 in base 16 throws on non-hex characters and on more than eight
                // digits. Either failure is logged and replaced with a DLSException asking for hex
                // without 0x.
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, ex.ToString());
                throw new DLSException("Please check your input value, we need an hex format string without 0x");
            }
        }

        /// <summary>
        /// Commits the semi-persistent scheduler configuration for eNodeB, either through the network emulator
        /// or by sending a command to the protocol tester
        /// </summary>
        /// <returns>Returns DLS_SUCCESS if sucessful else returns an exception</returns>
        public override DLSResultEnum Commit()
        {
            // Never returned as DLS_ERROR: every path either returns DLS_SUCCESS or throws.
            DLSResultEnum eRet = DLSResultEnum.DLS_ERROR;
            // The cast sits outside the try, so a platform that is not a C8100_BSeries raises
            // InvalidCastException without the DLSException wrapping below.
            C8100_BSeries pl = (C8100_BSeries)eNodeBRef.LTERef.DLSRef.SelectedPlaform;
            try
            {
                // With no protocol tester, everything is configured through the network emulator's
                // eAirAccess object, indexed by this eNodeB's eNodeBIndex.
                if (!pl.IsProtocolTesterAvailable)
                {
                    eAirAccessAPI eAAObj = ((CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.
                    Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                    // Receives the parsed C-RNTI and stays 0 if the RNTI string is null.
                    int intVal = 0;

                    #region SPSMode config

                    // Every step of this route is nested under the SPS mode flag. Parameter
                    // changes made without also setting SPSMode or SPSModeEnable stay pending and
                    // are not sent.
                    if (m_SPSMode_IsDirty)
                    {
                        m_SPSMode_IsDirty = false;
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "SPSMode Enable = " + m_SPSMode_Enable);
                        if (!m_SPSMode_Enable)
                        {
                            // Disabling returns at once and leaves every other dirty flag raised,
                            // so those values are sent on a later Commit after SPS is enabled
                            // again.
                            eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].DeactivateSPS();
                            return DLSResultEnum.DLS_SUCCESS;
                        }

                        #region SPSC_RTNI config

                        if (m_SemiPersistSchedC_RTNI_IsDirty)
                        {
                            // The flag is cleared before conversion, so if conversion throws, the
                            // value is not retried until the setter runs again.
                            m_SemiPersistSchedC_RTNI_IsDirty = false;

                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Configure SPSC_RTNI = " + m_SemiPersistSchedC_RTNI);
                            ConvertString2Int(m_SemiPersistSchedC_RTNI, ref intVal);
                            // The RNTI is written as a property on the emulator's eNodeB object
                            // rather than through a configure call.
                            eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].semiPersistSchedC_RNTI = intVal;

                        }
                        #endregion

                        #region DLSchedulerConfig
                        if (m_SemiPersistSchedIntervalDL_IsDirty || m_NumberOfConfSPS_Processes_IsDirty)
                        {
                            m_SemiPersistSchedIntervalDL_IsDirty = false;
                            m_NumberOfConfSPS_Processes_IsDirty = false;

                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Configure CSPSDL::DLInterval = " + m_SemiPersistSchedIntervalDL);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Configure CSPSDL::numofConfSPS_Processes = " + m_NumberOfConfSPS_Processes);

                            CSPSDLConfig spsDLCfgObj = new CSPSDLConfig();
                            spsDLCfgObj.DLInterval = m_SemiPersistSchedIntervalDL;
                            spsDLCfgObj.numofConfSPS_Processes = m_NumberOfConfSPS_Processes;
                            // An empty N1_PUCCH_AN_PersistentList is sent every time, because no
                            // property of this class fills it.
                            spsDLCfgObj.N1_PUCCH_AN_PersistentList = new Int16[0];
                            eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].ConfigureSPSDLConfig(spsDLCfgObj); 
                        }
                        #endregion

                        #region ULSchedulerConfig
                        if (m_SemiPersistSchedIntervalUL_IsDirty || m_NominalPUSCH_Persistent_IsDirty || m_ImplicitReleaseAfter_IsDirty)
                        {
                            m_SemiPersistSchedIntervalUL_IsDirty = false;
                            m_NominalPUSCH_Persistent_IsDirty = false;
                            m_ImplicitReleaseAfter_IsDirty = false;

                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Configure CSPSUL::ULInterval = " + m_SemiPersistSchedIntervalUL);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Configure CSPSUL::NominalPUSCH_Peristent = " + m_NominalPUSCH_Persistent);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Configure CSPSUL::impicitReleaseAfter = " + m_ImplicitReleaseAfter);

                            CSPSULConfig spsULCfgObj = new CSPSULConfig();
                            spsULCfgObj.ULInterval = m_SemiPersistSchedIntervalUL;
                            spsULCfgObj.NominalPUSCH_Peristent = m_NominalPUSCH_Persistent;
                            spsULCfgObj.impicitReleaseAfter = m_ImplicitReleaseAfter;

                            // TwoIntvalCfgEnable is only sent here when one of the three UL flags
                            // above was raised.
                            spsULCfgObj.twoIntervalsConfig_Included = m_TwoIntvalCfgEnable;
                            eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].ConfigureSPSULConfig(spsULCfgObj);
                        }
                        #endregion

                        #region ExplicitSchedulerConfig
                        // One call carries both the DL and UL explicit scheduler objects, so any
                        // of these eight flags resends all eight values.
                        if (m_DL_SPS_StartRB_IsDirty || m_DL_SPS_NumRB_IsDirty || m_DL_SPS_TBSize_IsDirty ||
                           m_UL_SPS_StartRB_IsDirty || m_UL_SPS_NumRB_IsDirty || m_UL_SPS_TBSize_IsDirty || m_UL_SPS_Modulation_IsDirty || m_DL_SPS_Modulation_IsDirty)
                        {
                            // The code waits 2.5 s here and again after the call, so this block
                            // alone adds five seconds to Commit.
                            Thread.Sleep(2500);
                            m_DL_SPS_StartRB_IsDirty = false;
                            m_DL_SPS_NumRB_IsDirty = false;
                            m_DL_SPS_TBSize_IsDirty = false;
                            m_UL_SPS_StartRB_IsDirty = false;
                            m_UL_SPS_NumRB_IsDirty = false;
                            m_UL_SPS_TBSize_IsDirty = false;
                            m_UL_SPS_Modulation_IsDirty = false;
                            m_DL_SPS_Modulation_IsDirty = false;

                            CSPSExplicitScheduler DLSchedulerCfgObj = new CSPSExplicitScheduler();
                            CSPSExplicitScheduler ULSchedulerCfgObj = new CSPSExplicitScheduler();

                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Configure DLScheduler::StartRB = " + m_DL_SPS_StartRB);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Configure DLScheduler::NumRB = " + m_DL_SPS_NumRB);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Configure DLScheduler::TBSize = " + m_DL_SPS_TBSize);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Configure DLScheduler::Modulation = " + m_DL_SPS_Modulation);

                            DLSchedulerCfgObj.StartRB = m_DL_SPS_StartRB;
                            DLSchedulerCfgObj.NumRB = m_DL_SPS_NumRB;
                            DLSchedulerCfgObj.TBSize = m_DL_SPS_TBSize;
                            DLSchedulerCfgObj.Modulation = m_DL_SPS_Modulation;


                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Configure ULScheduler::StartRB = " + m_UL_SPS_StartRB);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Configure ULScheduler::NumRB = " + m_UL_SPS_NumRB);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Configure ULScheduler::TBSize = " + m_UL_SPS_TBSize);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Configure ULScheduler::Modulation = " + m_UL_SPS_Modulation);

                            ULSchedulerCfgObj.StartRB = m_UL_SPS_StartRB;
                            ULSchedulerCfgObj.NumRB = m_UL_SPS_NumRB;
                            ULSchedulerCfgObj.TBSize = m_UL_SPS_TBSize;
                            ULSchedulerCfgObj.Modulation = m_UL_SPS_Modulation;
                            eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].ConfigureSemiPersistentExplicitScheduler
                               (DLSchedulerCfgObj, ULSchedulerCfgObj);
                            Thread.Sleep(2500);

                        }
                        #endregion

                        #region ActivateSPS
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "SPSMode Enable = " + m_SPSMode_Enable);
                        // Activation runs on every Commit that gets this far with the mode flag
                        // raised, even if no other parameter changed. The chosen direction,
                        // including None, is passed to ActivateSPS.
                        if (m_SPSMode_Enable)
                        {
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Configure SPSMode = " + m_SPSMode);
                            eAAObj.LTE.eNodeB[eNodeBRef.eNodeBIndex].ActivateSPS(m_SPSMode);
                            if (m_SPSMode == SPSModeEnum.eAASPSDirection_None)
                                return DLSResultEnum.DLS_SUCCESS;
                        }


                        #endregion


                    }

                    #endregion
                }
                else
                {
                    #region PT eNodeB SPS config
                    // The exception thrown for a missing tester object is caught below and
                    // rethrown as DLSException.
                    if (null == pl.PTObject)
                    {
                        throw new Exception("PT object is null.");
                    }

                    // Any pending parameter triggers a single SetSPS command that carries every
                    // parameter, because the tester takes them all in one command.
                    if (m_DL_SPS_Modulation_IsDirty||m_DL_SPS_NumRB_IsDirty || m_DL_SPS_StartRB_IsDirty || m_DL_SPS_TBSize_IsDirty || m_ImplicitReleaseAfter_IsDirty || m_NominalPUSCH_Persistent_IsDirty || m_NumberOfConfSPS_Processes_IsDirty || m_SemiPersistSchedC_RTNI_IsDirty ||
                        m_SemiPersistSchedIntervalDL_IsDirty || m_SemiPersistSchedIntervalUL_IsDirty || m_UL_SPS_Modulation_IsDirty || m_UL_SPS_NumRB_IsDirty ||
                        m_UL_SPS_StartRB_IsDirty || m_UL_SPS_TBSize_IsDirty)
                    {
                        SetDirtyBits(true);

                        // Any mode other than None, DL only or UL only, which here means
                        // DL_and_UL, is sent as DLandUL.
                        string strDirection = "None";
                        if (m_SPSMode == SPSModeEnum.eAASPSDirection_None)
                            strDirection = "None";
                        else if (m_SPSMode == SPSModeEnum.eAASPSDirection_DL_Only)
                            strDirection = "DL";
                        else if (m_SPSMode == SPSModeEnum.eAASPSDirection_UL_Only)
                            strDirection = "UL";
                        else
                            strDirection = "DLandUL";

                        //Need to convert the numerical value to the correct strings of each commands. Refer to SPS spec.
                        string strDLSPSInterval = m_SPSIntervalDic[m_SemiPersistSchedIntervalDL];
                        string strDLSPSModulation = "QPSK";
                        if (m_DL_SPS_Modulation == ModulationTypeEnum.Modulation_QPSK)
                            strDLSPSModulation = "QPSK";
                        else if (m_DL_SPS_Modulation == ModulationTypeEnum.Modulation_16QAM)
                            strDLSPSModulation = "16QAM";
                        else
                            strDLSPSModulation = "64QAM";

                        // The lookup depends on the dictionary built in InitializeVars. An
                        // undefined value cast into the enum would throw KeyNotFoundException
                        // here.
                        string strULSPSInterval = m_SPSIntervalDic[m_SemiPersistSchedIntervalUL];
                        string strULSPSImplicitRelease = "e2";
                        if (m_ImplicitReleaseAfter == ImplicitReleaseAfterEnum.eAASPSimpicitReleaseAfter_e2)
                            strULSPSImplicitRelease = "e2";
                        else if (m_ImplicitReleaseAfter == ImplicitReleaseAfterEnum.eAASPSimpicitReleaseAfter_e3)
                            strULSPSImplicitRelease = "e3";
                        else if (m_ImplicitReleaseAfter == ImplicitReleaseAfterEnum.eAASPSimpicitReleaseAfter_e4)
                            strULSPSImplicitRelease = "e4";
                        else
                            strULSPSImplicitRelease = "e8";

                        string strULSPSModulation = "QPSK";
                        if (m_UL_SPS_Modulation == ModulationTypeEnum.Modulation_QPSK)
                            strULSPSModulation = "QPSK";
                        else if (m_UL_SPS_Modulation == ModulationTypeEnum.Modulation_16QAM)
                            strULSPSModulation = "16QAM";
                        else
                            strULSPSModulation = "64QAM";

                        // p0-PersistentEnable is always sent as 1, and the two-interval flag
                        // becomes "1" or "0".
                        string strULSPSP0108PersistentEnable = "1";
                        string strTwoIntvalCfgEnable = m_TwoIntvalCfgEnable ? "1" : "0";

                        // Cells are numbered from 1 in the command, so with defaults, eNodeBIndex
                        // 0 gives "cell 1: SetSPS:SPSMode None;SPSCRNTI 0002;DLSPSIntervalDL
                        // sf32;...". Fields are separated by semicolons and the last one has no
                        // trailing semicolon.
                        string cmd = "cell " + (eNodeBRef.eNodeBIndex + 1).ToString() + ": SetSPS:" +
                              "SPSMode " + strDirection + ";" +
                              "SPSCRNTI " + m_SemiPersistSchedC_RTNI + ";" +
                              "DLSPSIntervalDL " + strDLSPSInterval + ";" +
                              "DLSPSNumberOfConfSPSProcess " + m_NumberOfConfSPS_Processes + ";" +
                              "DLSPSStartRB " + m_DL_SPS_StartRB + ";" +
                              "DLSPSRBCount " + m_DL_SPS_NumRB + ";" +
                              "DLSPSModulation " + strDLSPSModulation+";"+
                              "DLSPSTBSize " + m_DL_SPS_TBSize + ";" +
                              "ULSPSIntervalUL " + strULSPSInterval + ";" +
                              "ULSPSImplicitReleaseAfter " + strULSPSImplicitRelease + ";" +
                              "ULSPSStartRB " + m_UL_SPS_StartRB + ";" +
                              "ULSPSRBCount " + m_UL_SPS_NumRB + ";" +
                              "ULSPSModulation " + strULSPSModulation + ";" +
                              "ULSPSTBSize " + m_UL_SPS_TBSize + ";" +
                              "ULSPSp0-PersistentEnable " + strULSPSP0108PersistentEnable + ";" +
                              "ULSPSp0NominalPUSCHPersistent " + m_NominalPUSCH_Persistent + ";" +
                              "TwoIntervalsConfig " + strTwoIntvalCfgEnable;

                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "PTObj.SetSPS Cmd:" + cmd);
                        string strResp = pl.PTObject.SendSCPICmdToPT(cmd);
                        string resVal = null;   //resVal: the command return value 
                        string pDescrip = null;   //pDescrip: the return command's meaning 
                        // Splits the tester reply into a result code and a description. Only the
                        // code "0" counts as success; anything else, null included, throws with
                        // both parts in the message.
                        LTEDefinition.GetResultAndDescriptionFromPTSCPICmdResp(strResp, out resVal, out pDescrip);

                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "PTObj.ConfigureStaticScheduler Cmd Resp resVal:" + resVal + "resDespription: " + pDescrip);

                        if (resVal == "0")
                        {
                            DLSLogging.Trace("SetSPS Command sent successfully!");

                        }
                        else
                        {
                            throw new Exception("SetSPS Command HL API's return value:" + resVal + ",Descrpition:" + pDescrip);
                        }
                    }
                    #endregion

                }
            }
            catch (Exception ex)
            {
                // Every failure on either route, including a DLSException from ConvertString2Int,
                // is logged and rethrown as a new DLSException whose message is the full text of
                // the original exception.
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, ex.ToString());
                throw new DLSException(ex.ToString());
            }
            eRet = DLSResultEnum.DLS_SUCCESS;
            return eRet;
        }

        /// <summary>
        /// Maps each SPS interval to the token the tester command expects. It is built in
        /// InitializeVars rather than here, so it only exists after that method has run.
        /// </summary>
        private Dictionary<SPSIntervalEnum, string> m_SPSIntervalDic;

        #region Enum

        /// <summary>
        /// enum that specifies the SPS implicit release after
        /// </summary>
        public enum ImplicitReleaseAfterEnum
        {
            /// <summary>
            /// The tester route spells out e2, e3 and e4 and treats every other value as e8.
            /// </summary>
            eAASPSimpicitReleaseAfter_e2 = 0,
            eAASPSimpicitReleaseAfter_e3 = 1,
            eAASPSimpicitReleaseAfter_e4 = 2,
            eAASPSimpicitReleaseAfter_e8 = 3,
        }

        /// <summary>
        /// Modulation for the SPS transport blocks. The tester route turns these values into the
        /// text QPSK, 16QAM or 64QAM.
        /// </summary>
        public enum ModulationTypeEnum
        {
            Modulation_QPSK = 0,
            Modulation_16QAM = 1,
            Modulation_64QAM = 2,
        }

        /// <summary>
        /// enum that specifies the SPS interval in subframes
        /// </summary>
        public enum SPSIntervalEnum
        {
            /// <summary>
            /// Each name carries its period in subframes, and m_SPSIntervalDic turns these into the
            /// tokens "sf10" to "sf640" for the tester route.
            /// </summary>
            eAASPSInterval_sf10 = 0,
            eAASPSInterval_sf20 = 1,
            eAASPSInterval_sf32 = 2,
            eAASPSInterval_sf40 = 3,
            eAASPSInterval_sf64 = 4,
            eAASPSInterval_sf80 = 5,
            eAASPSInterval_sf128 = 6,
            eAASPSInterval_sf160 = 7,
            eAASPSInterval_sf320 = 8,
            eAASPSInterval_sf640 = 9,
        }

        /// <summary>
        /// enum that specifies the SPS direction
        /// </summary>
        public enum SPSModeEnum
        {
            /// <summary>
            /// UL_Only is 0, so default(SPSModeEnum) is UL_Only rather than None. None is only the
            /// default because InitializeVars sets it.
            /// </summary>
            eAASPSDirection_UL_Only = 0,
            eAASPSDirection_DL_Only = 1,
            eAASPSDirection_DL_and_UL = 2,
            eAASPSDirection_None = 3,
        }

        #endregion

    }
}
