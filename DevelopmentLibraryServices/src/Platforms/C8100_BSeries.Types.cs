/*
 * Declares the enumerations and helper classes that the C8100_BSeries platform uses for modes,
 * calibration steps and path-loss settings, and the code that checks which instruments are fitted.
 * CAvailableInstruments holds one presence flag per AvailableInstrumentEnum value. Setting a flag
 * calls the matching enable or disable method on the owning platform and clears the cached
 * validation result. ValidateInstruments compares the flags with each InstrumentConfiguration in
 * ValidInstrumentConfigurations that has the requested network configuration, and stops at the
 * first one that passes. Each InstrumentConfiguration is a list of instrument groups, and each
 * group bounds how many of its members may be present.
 */
namespace DevelopmentLibraryServices.Platforms
{
    using System;
    using System.Collections;
    using System.Runtime.InteropServices;

    public partial class C8100_BSeries : BasePlatform
    {
        public enum CarrierAggregationModeEnum
        {
            NoCarrierAggregationMode = 0,
            CarrierAggregationMode = 1,
            CombinedMode_CA_nonCA = 2,
            CombinedMode_nonCA_CA = 3
        }

        public enum GNSSModeTypeEnum
        {
            GNSSMode_6700 = 0,
            GNSSMode_6300 = 1
        }

        /// <summary>
        /// Members take implicit values counting up from 0 in declared order, ending at
        /// First_CDMAUplink = 16, so inserting a member renumbers every later one.
        /// </summary>
        public enum IgnoreCalFileEntries
        {
            First_eNodeB_Main = 0,
            First_eNodeB_Div,
            First_eNodeB_Uplink,
            Second_eNodeB_Main,
            Second_eNodeB_Div,
            Second_eNodeB_Uplink,
            eNodeB_Uplink,
            First_UMTS,
            First_UMTS_Div,
            First_BTS,
            First_DOSector,
            First_DOUplink,
            Second_UMTS,
            Second_UMTS_Div,
            Second_GERAN,
            UMTS_Uplink,
            First_CDMAUplink
        }

        /// <summary>
        /// There is no member with value 0, so default(PCSCFAddressTypeEnum) is an unnamed value.
        /// </summary>
        public enum PCSCFAddressTypeEnum
        {
            IPv4 = 1,
            IPv6 = 2,
            IPv4v6 = 3
        }

        public enum PlatformConfigurationTypeEnum
        {
            NULL = 0,
            GartaTra_CA_DT_External_Internal_Setup = 100
        }

        public enum ProtocolTesterDuplexSchemeEnum
        {
            FDD,
            TDD
        }

        public enum RF_Interconnect_Panel_ModeEnum
        {
            InterConnect_ABSENT = 0,
            InterConnect_PRESENT = 1
        }

        /// <summary>
        /// These values overlap SR8078CalibrationStepsEnum numerically; for example, 10 here is
        /// E2010_STANDALONE_ANT_MAIN but E2010_IRAT_P6_P10 there. The two enums are separate types,
        /// so they only collide when cast to int.
        /// </summary>
        private enum SR8068CalibrationStepsEnum
        {
            E2010_STANDALONE_ANT_MAIN = 10,
            GPS_DEDICATED_PATH = 30,
            GPS_COMBINED_PATH = 31,
            GPS_CAL_OUT_TO_POWER_METER = 32
        }

        /// <summary>
        /// Numbering starts at 3 and each later member adds one: E2010_STANDALONE_ANT_MAIN is 4,
        /// E2010_DEDICATED_TCU_PATH_P6_P12 is 6 and E2010_IRAT_P8_P11_CELLB is 13. Removing or
        /// inserting a member shifts every value after it.
        /// </summary>
        public enum SR8078CalibrationStepsEnum
        {
            E2010_POWER_METER_REFERENCE = 3,
            E2010_STANDALONE_ANT_MAIN,
            E2010_STANDALONE_ANT_DIVERSITY,
            E2010_DEDICATED_TCU_PATH_P6_P12,
            E2010_DEDICATED_TCU_PATH_P5_P13,
            E2010_DEDICATED_TCU_PATH_P7_P12_CELLB,
            E2010_DEDICATED_TCU_PATH_P8_P13_CELLB,
            E2010_IRAT_P6_P10,
            E2010_IRAT_P5_P11,
            E2010_IRAT_P7_P10_CELLB,
            E2010_IRAT_P8_P11_CELLB,
            SR3452_POWER_METER_REFERENCE,
            CDMA_DO_P2_P10,
            CDMA_1xRTT_NON_DUPLEX_NON_DIVERSITY_P3_P10,
            CDMA_1xRTT_NON_DUPLEX_DIVERSITY_P3_P11,
            CDMA_1xRTT_NON_DUPLEX_DIVERSITY_P3_P10,
            CDMA_TXRX_DUPLEX_P4_P10,
            SR3420_POWER_METER_REFERENCE,
            SR3420_TCU_PATH_P22_P10,
            E2010_WITH_SR5500_P20_P10,
            E2010_SVDO_DEDICATED_TCU_PATH_WITH_FADER_P20_P12,
            E2010_SVDO_IRAT_WITH_FADER_P21_P11,
            E2010_SVDO_DEDICATED_TCU_PATH_WITH_FADER_P21_P13,
            E2010_IRAT_WITH_FADER_P24_P10,
            E2010_DEDICATED_TCU_PATH_WITH_FADER_P24_P12,
            E2010_IRAT_WITH_FADER_P25_P11,
            E2010_DEDICATED_TCU_PATH_WITH_FADER_P25_P13,
            SR3452_WITH_SR5500_P21_P10,
            CDMA_1xRTT_PRIMARY_P21_P10,
            /// <summary>
            /// Counting from 3 gives this member the value 32, which matches its name and confirms
            /// that the members above it are unbroken.
            /// </summary>
            Spare32,
            /// <summary>
            /// The count continues from 33 here and reaches 90 at CS8_RFIP_P7_P10_15DB.
            /// </summary>
            CS8_WCDMA_5500_UL,
            CS8_WCDMA_5500_DL_CH1,
            CS8_LTE_IRAT_ANT_DIVERSITY_CELL_1,
            CS8_LTE_IRAT_ANT_PRIMARY_CELL_1,
            E2010_IRAT_MODE_WITH_FADER_P24_P10,
            E2010_DEDICATED_TCU_PATH_MODE_WITH_FADER_P24_P12,
            E2010_IRAT_MODE_WITH_FADER_P25_P11,
            E2010_DEDICATED_TCU_PATH_MODE_WITH_FADER_P25_P13,
            CS8_LTE_UMTS_DUAL_FADE_LTE_PRIM_UL,
            CS8_LTE_UMTS_DUAL_FADE_LTE_PRIM_5500_CHAN_1_OUT,
            CS8_LTE_UMTS_DUAL_FADE_LTE_SEC_5500_CHAN_2_OUT,
            CS8_LTE_UMTS_DUAL_FADE_UMTS_5500_CHAN_1_OUT,
            CS8_LTE_UMTS_DUAL_FADE_UMTS_UL,
            CS8_WCDMA_DIVERSITY_5500_DL_CH2,
            CS8_LTE_UMTS_DUAL_FADE_LTE_SEC_UL_CELL_B,
            CS8_LTE_UMTS_DUAL_FADE_LTE_SEC_5500_CHAN_1_OUT,
            CS8_LTE_UMTS_DUAL_FADE_LTE_PRIM_5500_CHAN_2_OUT,
            CS8_RFIP_P2_P1,
            CS8_RFIP_P3_P1,
            CS8_RFIP_P4_P1,
            CS8_RFIP_P5_P1,
            CS8_RFIP_P6_P10,
            CS8_RFIP_P7_P10,
            CS8_RFIP_P8_P10,
            CS8_RFIP_P9_P10,
            CS8_RFIP_P8_P1,
            CS8_RFIP_P9_P1,
            CS8_LTE_IRAT_ANT_DIVERSITY_CELL_2,
            CS8_LTE_IRAT_ANT_PRIMARY_CELL_2,
            CS8_RFIP_P3_P1_UMTS_5500_CH1_OUT,
            CS8_RFIP_P3_P1_UMTS_5500_CH2_OUT,
            CS8_RFIP2_P1_RFIP1_P1_CDMA,
            CS8_RFIP2_P2_RFIP1_P1_CDMA,
            CS8_RFIP2_P3_RFIP1_P1_CDMA,
            CS8_RFIP2_P4_RFIP1_P1_CDMA,
            CS8_RFIP2_P5_RFIP1_P1_CDMA,
            CS8_RFIP2_P6_RFIP1_P1_CDMA,
            CS8_RFIP2_P7_RFIP1_P1_CDMA,
            CS8_RFIP2_P8_RFIP1_P1,
            CS8_RFIP2_P9_RFIP1_P1_CDMA,
            CS8_RFIP2_P10_RFIP1_P1_CDMA,
            CS8_RFIP2_P1_RFIP1_P10_CDMA,
            CS8_RFIP2_P2_RFIP1_P10_CDMA,
            CS8_RFIP2_P3_RFIP1_P10_CDMA,
            CS8_RFIP2_P4_RFIP1_P10_CDMA,
            CS8_RFIP2_P5_RFIP1_P10_CDMA,
            CS8_RFIP2_P6_RFIP1_P10_CDMA,
            CS8_RFIP2_P7_RFIP1_P10_CDMA,
            CS8_RFIP2_P8_RFIP1_P10,
            CS8_RFIP2_P9_RFIP1_P10_CDMA,
            CS8_RFIP2_P10_RFIP1_P10_CDMA,
            CS8_RFIP2_P2_RFIP2_P1,
            CS8_RFIP2_P3_RFIP2_P1,
            CS8_RFIP2_P10_RFIP2_P1_CDMA,
            CS8_RFIP2_P6_RFIP2_P10,
            CS8_RFIP2_P7_RFIP2_P10,
            CS8_RFIP2_P8_RFIP2_P10,
            CS8_RFIP_P7_P10_15DB,

            // Other names the loss lookups use for the E2010 TCU paths above.
            CS8_DD = E2010_DEDICATED_TCU_PATH_P6_P12,
            /// <summary>
            /// Values 6 through 13 each carry two names. Enum.ToString on such a value may return
            /// either the path name or the alias, so compare these steps by value, not by name.
            /// </summary>
            CS8_DD_DIVERSITY = E2010_DEDICATED_TCU_PATH_P5_P13,
            CS8_DD_CELL_B = E2010_DEDICATED_TCU_PATH_P7_P12_CELLB,
            CS8_DD_DIVERSITY_CELL_B = E2010_DEDICATED_TCU_PATH_P8_P13_CELLB,
            CS8_IRAT = E2010_IRAT_P6_P10,
            CS8_IRAT_DIVERSITY = E2010_IRAT_P5_P11,
            CS8_IRAT_CELL_B = E2010_IRAT_P7_P10_CELLB,
            CS8_IRAT_DIVERSITY_CELL_B = E2010_IRAT_P8_P11_CELLB,

            // Steps the loss lookups use that have no step of their own above; a calibration
            // file carries them under these numbers.
            CS8_LTE_IRAT_ANT_P42 = CS8_RFIP_P7_P10_15DB + 1,
            /// <summary>
            /// CS8_LTE_IRAT_ANT_P42 is 91, one past CS8_RFIP_P7_P10_15DB at 90, so this member is
            /// 92 and the list ends at 100. A step added before these members changes all of their
            /// numbers.
            /// </summary>
            CS8_LTE_IRAT_ANT_P43,
            CS8_LTE_IRAT_ANT_P48,
            CS8_LTE_IRAT_ANT_P49,
            CS8_LTE_DUAL_FADE_UL,
            CS8_SVDO_CAPE_2_2_8821_DITEK,
            CS8_SVDO_CAPE_2_2_DITEK_DIVERSITY,
            CS8_SVDO_CAPE_2_2_8821_FADER_CAPE_RX,
            CS8_SVDO_CAPE_2_2_8821_FADER_TCU_FADER_NONE_CDMA,
            CS8_SVDO_CAPE_2_2_8821_FADER_TCU_FADER_CAPE_RX_CDMA
        }

        /// <summary>
        /// TCU_8078_AND_8068_PRESENT is 3, which is the bitwise OR of the single-unit values 1 and
        /// 2.
        /// </summary>
        public enum TCUModeEnum
        {
            TCU_ABSENT = 0,
            TCU_8078_PRESENT = 1,
            TCU_8068_PRESENT = 2,
            TCU_8078_AND_8068_PRESENT = 3
        }

        /// <summary>
        /// Implicit values run from STANDALONE_MODE = 0 to SR8078_CA_DT_CONFIG = 12.
        /// </summary>
        public enum TCUPathConfigEnum
        {
            STANDALONE_MODE = 0,
            SR8078_LTE_DEDICATED_MODE,
            SR8078_LTE_COMBINED_MODE,
            SR8068_B500C_LTE_WITHOUT_FILTER,
            SR8078_SVDO_CONFIG_1,
            SR8078_SVDO_CONFIG_2,
            SR8078_SVDO_CONFIG_3,
            SR8078_SVDO_CONFIG_4,
            SR8078_SVDO_CONFIG_5,
            SR8078_SVDO_CONFIG_6,
            SR8078_SVDO_CONFIG_7,
            SR8078_SVDO_CONFIG_8,
            SR8078_CA_DT_CONFIG
        }

        /// <summary>
        /// Pairs a technology mode with a cell index. Neither setter checks its value, so any int,
        /// including negatives, is stored as given.
        /// </summary>
        public class CellIdxforPathLoss
        {
            private PlatformTechnologyModeEnum m_TechnologyMode;
            private int m_CellIndex;

            public PlatformTechnologyModeEnum TechnologyMode
            {
                get { return m_TechnologyMode; }
                set { m_TechnologyMode = value; }
            }

            public int CellIndex
            {
                get { return m_CellIndex; }
                set { m_CellIndex = value; }
            }

            /// <summary>
            /// Starts at LTE with a cell index of -1, which stays in place until a caller assigns
            /// an index.
            /// </summary>
            public CellIdxforPathLoss()
            {
                m_TechnologyMode = PlatformTechnologyModeEnum.TECHNOLOGY_LTE;
                m_CellIndex = -1;
            }

            public CellIdxforPathLoss(PlatformTechnologyModeEnum TechMode, int CellIdx)
            {
                m_TechnologyMode = TechMode;
                m_CellIndex = CellIdx;
            }
        }
        #region public types

        /// <summary>
        /// Pairs a technology mode and cell index with an insertion loss. Only the loss is
        /// range-checked.
        /// </summary>
        public class PlatformUEInsertionLoss
        {
            private PlatformTechnologyModeEnum m_TechnologyMode;
            private int m_CellIndex;
            private double m_UEInsertionLoss;

            public PlatformTechnologyModeEnum TechnologyMode
            {
                get { return m_TechnologyMode; }
                set { m_TechnologyMode = value; }
            }

            public int CellIndex
            {
                get { return m_CellIndex; }
                set { m_CellIndex = value; }
            }

            public double UEInsertionLoss
            {
                get { return m_UEInsertionLoss; }
                set
                {
                    // The check uses the magnitude, so any value from -30 to +30 inclusive is
                    // kept. For example, 30.0 is stored, while 30.5 or -31 throws DLSException and
                    // leaves the old value unchanged.
                    if (Math.Abs(value) > 30)
                        throw new DLSException("Main must be in range +-30");
                    else
                        m_UEInsertionLoss = value;
                }
            }

            /// <summary>
            /// Writes the fields directly instead of going through the properties. The 0 loss lies
            /// within the allowed range anyway.
            /// </summary>
            public PlatformUEInsertionLoss()
            {
                m_TechnologyMode = PlatformTechnologyModeEnum.TECHNOLOGY_LTE;
                m_CellIndex = -1;
                m_UEInsertionLoss = 0;
            }

            /// <summary>
            /// Assigns through the properties, so an out-of-range loss makes the constructor itself
            /// throw DLSException.
            /// </summary>
            public PlatformUEInsertionLoss(PlatformTechnologyModeEnum TechMode, int CellIdx, double Insertionloss)
            {
                TechnologyMode = TechMode;
                CellIndex = CellIdx;
                UEInsertionLoss = Insertionloss;
            }
        }

        /// <summary>
        /// AutoDual exposes the class to COM clients through both late-bound dispatch and a
        /// generated dual interface.
        /// </summary>
        [Serializable, ClassInterface(ClassInterfaceType.AutoDual)]
        public class CAvailableInstruments : CAvailableInstrumentsBase
        {
            private const NetworkConfigurationEnum NetworkConfig_ANY = NetworkConfigurationEnum.NetworkConfig_None;

            [NonSerialized] //Since not implmenting ISerializable, mark it to be skipped
            private C8100_BSeries PlatformRef = null;

            /// <summary>
            /// m_ValidConfig holds the last result computed for a specific network configuration.
            /// m_Validated marks that result as current, and the indexer setter clears it on every
            /// change.
            /// </summary>
            private bool m_ValidConfig = false;
            private bool m_Validated = false;

            /// <summary>
            /// The flag array gets one false entry per index. size must exceed the integer value of
            /// every AvailableInstrumentEnum the indexer receives, or that access throws
            /// IndexOutOfRangeException.
            /// </summary>
            public CAvailableInstruments(int size, C8100_BSeries PlatformRef) : base(size)
            {
                m_IsPresentArray = new bool[size];
                this.PlatformRef = PlatformRef;
            }

            /// <summary>
            /// DispId 0 makes the indexer the default member for COM callers.
            /// </summary>
            [DispId(0)]
            public override bool this[AvailableInstrumentEnum Instrument]
            {
                get
                {
                    // Reads the flag at the enum's integer value. This is only the recorded
                    // presence, not a query of the hardware.
                    bool StatusFound = m_IsPresentArray[(int)Instrument];
                    return StatusFound;
                }
                set
                {
                    // The flag is stored and the cache cleared before the platform call. If an
                    // enable or disable method throws, the new flag value stays recorded.
                    m_IsPresentArray[(int)Instrument] = value;
                    m_Validated = false;
                    DLSMain.InstrumentAPITrace("Instrument ", Instrument, "Presence:", value);

                    // Instruments with no case below only have their flag recorded and traced; no
                    // platform method is called for them.
                    switch (Instrument)
                    {
                        case AvailableInstrumentEnum.E2010S_NE:
                            if (value)
                            {
                                PlatformRef.EnableE2010_NE();
                            }
                            else
                            {
                                PlatformRef.DisableE2010_NE();
                            }
                            break;

                        // Enabling passes the single-unit mode TCU_8078_PRESENT, while disabling
                        // identifies the unit through DLSMain.SupportedInstruments. The SR8068
                        // case follows the same pattern with its own values.
                        case AvailableInstrumentEnum.SR8078:
                            if (value)
                                PlatformRef.EnableTCU(TCUModeEnum.TCU_8078_PRESENT);
                            else
                                PlatformRef.DisableTCU(DLSMain.SupportedInstruments.INSTRUMENT_SR8078_TCU);
                            break;

                        case AvailableInstrumentEnum.SR8068:
                            if (value) PlatformRef.EnableTCU(TCUModeEnum.TCU_8068_PRESENT);
                            else PlatformRef.DisableTCU(DLSMain.SupportedInstruments.INSTRUMENT_SR8068_TCU);
                            break;

                        case AvailableInstrumentEnum.SR5500_1:
                            if (value)
                                PlatformRef.Enable5500();
                            else
                                PlatformRef.Disable5500();
                            break;

                        case AvailableInstrumentEnum.E2010S_CE:
                            if (value)
                                PlatformRef.EnableE2010CE();
                            else
                                PlatformRef.DisableE2010CE();
                            break;

                        case AvailableInstrumentEnum.E2010S_NE_2:
                            if (value)
                                PlatformRef.EnableE2010_NE_2();
                            else
                                PlatformRef.DisableE2010_NE_2();
                            break;

                        case AvailableInstrumentEnum.SR5500_2:
                            if (value)
                                PlatformRef.Enable5500_2();
                            else
                                PlatformRef.Disable5500_2();
                            break;

                        case AvailableInstrumentEnum.E2010S_CE_2:
                            if (value)
                                PlatformRef.EnableE2010CE2();
                            else
                                PlatformRef.DisableE2010CE2();
                            break;

                        case AvailableInstrumentEnum.RF_Interconnect_Panel:
                            if (value)
                                PlatformRef.Enable_RF_Interconnect_Panel(RF_Interconnect_Panel_ModeEnum.InterConnect_PRESENT);
                            else
                                PlatformRef.DisableRF_Interconnect_Panel();
                            break;

                        case AvailableInstrumentEnum.RF_Interconnect_Panel_2:
                            if (value)
                                PlatformRef.Enable_RF_Interconnect_Panel_2(RF_Interconnect_Panel_ModeEnum.InterConnect_PRESENT);
                            else
                                PlatformRef.DisableRF_Interconnect_Panel_2();
                            break;

                        case AvailableInstrumentEnum.SR3420:
                            if (value)
                                PlatformRef.Enable3420();
                            else
                                PlatformRef.Disable3420();
                            break;

                        case AvailableInstrumentEnum.WiFi:
                            if (value)
                                PlatformRef.Enable5700();
                            else
                                PlatformRef.Disable5700();
                            break;

                        // Add GSS GPS BLOCK
                        case AvailableInstrumentEnum.SimGen:
                            if (value)
                                PlatformRef.EnableSimGEN();
                            else
                                PlatformRef.DisableSimGEN();
                            break;

                        case AvailableInstrumentEnum.PosServer:
                            if (value)
                                PlatformRef.EnablePOSSERVER();
                            else
                                PlatformRef.DisablePOSSERVER();
                            break;

                        case AvailableInstrumentEnum.GSSRPS:
                            if (value)
                                PlatformRef.EnableRPS();
                            else
                                PlatformRef.DisableRPS();
                            break;

                        case AvailableInstrumentEnum.VR5_1:
                            if (value)
                                PlatformRef.EnableVR5_1();
                            else
                                PlatformRef.DisableVR5_1();
                            break;
                        //End GSS GPS BLOCK
                        case AvailableInstrumentEnum.Protocol_Tester:
                            // Unlike the other cases, this one writes an extra trace line before
                            // calling the platform.
                            if (value)
                            {
                                DLSMain.InstrumentAPITrace("UMTS_ONLY: CAvailableInstruments: AvailableInstrumentEnum.Protocol Tester is enabled");
                                PlatformRef.EnableProtocol_Tester();
                            }
                            else
                            {
                                DLSMain.InstrumentAPITrace("UMTS_ONLY: CAvailableInstruments: AvailableInstrumentEnum.Protocol Tester is disabled");
                                PlatformRef.DisableProtocol_Tester();
                            }
                            break;
                    }
                } // property set
            } // property end

            /// <summary>
            /// Returns the cached result if the flags have not changed since a check against a
            /// specific configuration. Otherwise it asks the overload with NetworkConfig_None,
            /// which returns true at once and does not fill the cache.
            /// </summary>
            internal bool ValidateInstruments()
            {
                if (!m_Validated)
                    return ValidateInstruments(NetworkConfigurationEnum.NetworkConfig_None);
                else
                    return m_ValidConfig;
            }

            /// <summary>
            /// Checks the present flags against every ValidInstrumentConfigurations entry for the
            /// requested network configuration, in list order. The first entry that passes decides
            /// success, and the result is cached. On failure, each rejected entry's reasons are
            /// written to the trace.
            /// </summary>
            internal bool ValidateInstruments(NetworkConfigurationEnum networkConfiguration)
            {
                bool valid = false;
                ArrayList reasons = null;
                int count = 0;

                // Returns before the loop, so m_ValidConfig and m_Validated stay as they were.
                if (networkConfiguration == NetworkConfigurationEnum.NetworkConfig_None)
                {
                    return true;
                }

                // count records how many entries had the requested configuration. If none did, the
                // failure is traced as an unsupported configuration instead of as rejected
                // entries.
                foreach (InstrumentConfiguration cfg in ValidInstrumentConfigurations)
                {
                    bool candidate = false;
                    string reason = string.Empty;

                    if (cfg.Configuration == networkConfiguration || networkConfiguration == NetworkConfigurationEnum.NetworkConfig_None)
                    {
                        candidate = true;
                        count++;
                        // Every flag index is cast back to AvailableInstrumentEnum, so the array
                        // order must match the enum's values.
                        for (int i = 0; i < m_IsPresentArray.Length; i++)
                        {
                            AvailableInstrumentEnum inst = (AvailableInstrumentEnum)i;
                            // Each failing instrument adds one phrase to the reason. If the
                            // instrument is present, the phrase says there were too many in its
                            // group or that it is not allowed. If it is absent, the phrase says
                            // there were not enough in its group or that it is required.
                            if (!cfg.IsValid(inst, m_IsPresentArray))
                            {
                                candidate = false;
                                string name = inst.ToString();
                                // The Contains check also removes repeats within a group. For
                                // example, with an entry holding OptionalInstruments(1, SR5500_1,
                                // SR5500_2) and both units present, SR5500_1 adds "too many of
                                // (SR5500_1|SR5500_2)". SR5500_2 is then skipped because its name
                                // already appears in that text.
                                if (!reason.Contains(name))
                                {
                                    if (reason.Length > 0) reason += ", ";
                                    if (m_IsPresentArray[i])
                                    {
                                        if (cfg.TooMany(inst, m_IsPresentArray))
                                            reason += "too many of " + cfg.ToString(inst);
                                        else
                                            reason += name + " is present and not allowed";
                                    }
                                    else
                                    {
                                        if (cfg.NotEnough(inst, m_IsPresentArray))
                                            reason += "not enough of " + cfg.ToString(inst);
                                        else
                                            reason += name + " is required and not present";
                                    }
                                }
                            }
                        }
                    }
                    // The first passing entry ends the search, so later entries for the same
                    // configuration are never examined.
                    if (candidate)
                    {
                        valid = true;
                        if (networkConfiguration == NetworkConfigurationEnum.NetworkConfig_None)
                            networkConfiguration = cfg.Configuration;
                        break;
                    }
                    else
                    {
                        // Reasons are kept only for entries with the requested configuration, so
                        // unrelated entries never appear in the trace.
                        if (cfg.Configuration == networkConfiguration || networkConfiguration == NetworkConfigurationEnum.NetworkConfig_None)
                        {
                            if (reasons == null) reasons = new ArrayList();
                            reasons.Add("Validate Instruments: Instrument configuration " + cfg.ToString() + " rejected, because " + reason);
                        }
                    }
                }
                // The result is cached for the parameterless overload until the indexer setter
                // next changes a flag.
                m_ValidConfig = valid;
                m_Validated = true;

                if (valid)
                {
                    DLSMain.InstrumentAPITrace("Validate Instruments: Instrument configuration is valid for ", networkConfiguration);
                }
                else if (count == 0)
                {
                    // Reached when no entry had the requested configuration, so nothing was
                    // checked and false is returned.
                    if (networkConfiguration != NetworkConfigurationEnum.NetworkConfig_None)
                    {
                        DLSMain.InstrumentAPITrace("Validate Instruments:", networkConfiguration, " is not currently supported");
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("Validate Instruments: Validation failed because no valid configurations found");
                    }
                }
                else
                {
                    // Reached when at least one entry had the configuration but every such entry
                    // failed. The collected reasons follow this line in the trace.
                    if (networkConfiguration != NetworkConfigurationEnum.NetworkConfig_None)
                    {
                        DLSMain.InstrumentAPITrace("Validate Instruments: Validation failed for ", networkConfiguration);
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("Validate Instruments: Validation failed");
                    }
                    if (reasons != null)
                    {
                        foreach (string r in reasons)
                            DLSMain.InstrumentAPITrace(r);
                    }
                }

                return valid;
            }
        } // end CAvailableInstruments class

        #endregion public types

        #region private configuration / network descriptions

        /// <summary>
        /// A group of instruments with a minimum and maximum for how many of them may be present,
        /// where -1 means that limit is not set. The derived properties classify the group.
        /// Required needs both limits nonzero, so the unbounded -1/-1 counts. Optional needs a
        /// minimum of 0 and any nonzero maximum. NotAllowed needs a maximum of 0.
        /// </summary>
        private class CInstrumentConfigurationItem
        {
            private AvailableInstrumentEnum[] m_instruments;
            private int minNumber;
            private int maxNumber;

            public int MinItems { get { return minNumber; } }

            public int MaxItems { get { return maxNumber; } }

            public bool Required { get { return (minNumber != 0 && maxNumber != 0); } }

            public bool Optional { get { return (minNumber == 0 && maxNumber != 0); } }

            public bool NotAllowed { get { return (maxNumber == 0); } }

            /// <summary>
            /// OnlyOne and Multiple look only at the maximum, so an unbounded group (maximum -1) is
            /// neither.
            /// </summary>
            public bool OnlyOne { get { return (maxNumber == 1); } }

            public bool Multiple { get { return (maxNumber > 1); } }

            public AvailableInstrumentEnum[] Items
            {
                get { return m_instruments; }
            }

            public AvailableInstrumentEnum this[int i]
            {
                get { return m_instruments[i]; }
            }

            /// <summary>
            /// The params array is stored by reference, not copied. An explicit array passed by a
            /// caller and changed later changes the group too.
            /// </summary>
            public CInstrumentConfigurationItem(params AvailableInstrumentEnum[] instruments)
            {
                m_instruments = instruments;
                minNumber = -1;
                maxNumber = -1;
            }

            public CInstrumentConfigurationItem(int minimum, params AvailableInstrumentEnum[] instruments)
            {
                m_instruments = instruments;
                minNumber = minimum;
                maxNumber = -1;
            }

            public CInstrumentConfigurationItem(int minimum, int maximum, params AvailableInstrumentEnum[] instruments)
            {
                m_instruments = instruments;
                minNumber = minimum;
                maxNumber = maximum;
            }

            /// <summary>
            /// Builds the text used in rejection reasons. A 1/2 group of X,Y gives "{X,Y}", an
            /// optional group with maximum 1 gives "(X|Y)", a not-allowed group gives "!X,!Y", and
            /// an unbounded required group gives plain "X,Y".
            /// </summary>
            public override string ToString()
            {
                string s = string.Empty;
                char c = (OnlyOne) ? '|' : ',';
                foreach (AvailableInstrumentEnum i in m_instruments)
                {
                    if (s.Length > 0) s += c;
                    if (NotAllowed) s += "!";
                    s += i.ToString();
                }
                if (Multiple) s = '{' + s + '}'; else if (Optional) s = '(' + s + ')';
                return s;
            }

            /// <summary>
            /// Reports whether the instrument is a member of this group, not whether it is fitted.
            /// The Is* methods below combine this membership with the group's classification.
            /// </summary>
            public bool IsPresent(AvailableInstrumentEnum instrument)
            {
                if (Array.IndexOf(m_instruments, instrument) >= 0) return true;
                return false;
            }

            public bool IsRequired(AvailableInstrumentEnum instrument)
            {
                if (Required && IsPresent(instrument)) return true;
                return false;
            }

            public bool IsOptional(AvailableInstrumentEnum instrument)
            {
                if (Optional && IsPresent(instrument)) return true;
                return false;
            }

            public bool IsNotAllowed(AvailableInstrumentEnum instrument)
            {
                if (NotAllowed && IsPresent(instrument)) return true;
                return false;
            }

            /// <summary>
            /// True only when both limits are set (0 or more) and the instrument is a member.
            /// Bounded groups are judged by counting present members, while all other groups are
            /// judged instrument by instrument.
            /// </summary>
            public bool IsBounded(AvailableInstrumentEnum instrument)
            {
                if (maxNumber >= 0 && minNumber >= 0 && IsPresent(instrument)) return true;
                return false;
            }
        }

        /// <summary>
        /// Without a count, every listed instrument must be present on its own (-1/-1). With a
        /// count, the group is bounded from 1 to that count. For example, RequiredInstruments(2, A,
        /// B, C) accepts one or two of the three.
        /// </summary>
        private class RequiredInstruments : CInstrumentConfigurationItem
        {
            public RequiredInstruments(params AvailableInstrumentEnum[] instruments)
                : base(instruments)
            { }

            public RequiredInstruments(int maxNumber, params AvailableInstrumentEnum[] instruments)
                : base(1, maxNumber, instruments)
            { }
        }

        /// <summary>
        /// Without a count, the group has a minimum of 0 and no maximum, so it never fails. With a
        /// count, it is bounded from 0 to that count, so more than that many present fails.
        /// </summary>
        private class OptionalInstruments : CInstrumentConfigurationItem
        {
            public OptionalInstruments(params AvailableInstrumentEnum[] instruments)
                : base(0, instruments)
            { }

            public OptionalInstruments(int maxNumber, params AvailableInstrumentEnum[] instruments)
                : base(0, maxNumber, instruments)
            { }
        }

        /// <summary>
        /// Minimum -1 and maximum 0 make the group NotAllowed but not bounded, so each listed
        /// instrument simply has to be absent.
        /// </summary>
        private class InstrumentsNotAllowed : CInstrumentConfigurationItem
        {
            public InstrumentsNotAllowed(params AvailableInstrumentEnum[] instruments)
                : base(-1, 0, instruments)
            { }
        }

        /// <summary>
        /// One acceptable set of instruments for a network configuration, given as an ordered list
        /// of groups. The first group that lists an instrument decides how that instrument is
        /// judged.
        /// </summary>
        private class InstrumentConfiguration
        {
            private NetworkConfigurationEnum m_configuration;
            private CInstrumentConfigurationItem[] m_instruments;

            public NetworkConfigurationEnum Configuration
            {
                get { return m_configuration; }
            }

            public InstrumentConfiguration(NetworkConfigurationEnum networkConfiguration, params CInstrumentConfigurationItem[] instruments)
            {
                m_configuration = networkConfiguration;
                m_instruments = instruments;
            }

            /// <summary>
            /// Joins the group texts inside brackets; for example, a required A with an optional B
            /// gives "[A,(B)]".
            /// </summary>
            public override string ToString()
            {
                string s = string.Empty;
                foreach (CInstrumentConfigurationItem c in m_instruments)
                {
                    if (s.Length > 0) s += ',';
                    s += c.ToString();
                }
                return '[' + s + ']';
            }

            /// <summary>
            /// Returns the text of the first group listing the instrument, or an empty string if no
            /// group lists it.
            /// </summary>
            public string ToString(AvailableInstrumentEnum instrument)
            {
                foreach (CInstrumentConfigurationItem c in m_instruments)
                {
                    if (c.IsPresent(instrument)) return c.ToString();
                }
                return string.Empty;
            }

            public bool IsRequired(AvailableInstrumentEnum instrument)
            {
                foreach (CInstrumentConfigurationItem c in m_instruments)
                {
                    if (c.IsRequired(instrument)) return true;
                }
                return false;
            }

            public bool IsOptional(AvailableInstrumentEnum instrument)
            {
                foreach (CInstrumentConfigurationItem c in m_instruments)
                {
                    if (c.IsOptional(instrument)) return true;
                }
                return false;
            }

            public bool IsNotAllowed(AvailableInstrumentEnum instrument)
            {
                foreach (CInstrumentConfigurationItem c in m_instruments)
                {
                    if (c.IsNotAllowed(instrument)) return true;
                }
                return false;
            }

            /// <summary>
            /// Returns at the first group that lists the instrument, because every member falls
            /// into one of the four branches. An instrument that no group lists is valid. A bounded
            /// group is judged as a whole: with RequiredInstruments(2, A, B, C) and none present,
            /// the count 0 is below the minimum 1, so A, B and C are each invalid.
            /// </summary>
            public bool IsValid(AvailableInstrumentEnum instrument, bool[] present)
            {
                foreach (CInstrumentConfigurationItem c in m_instruments)
                {
                    if (c.IsBounded(instrument))
                    {
                        int count = 0;
                        foreach (AvailableInstrumentEnum i in c.Items)
                        {
                            if (present[(int)i]) count++;
                        }
                        bool result = true;
                        if (c.MinItems >= 0) if (count < c.MinItems) result = false;
                        if (c.MaxItems >= 0) if (count > c.MaxItems) result = false;
                        return result;
                    }
                    if (c.IsRequired(instrument)) return present[(int)instrument];
                    if (c.IsOptional(instrument)) return true;
                    if (c.IsNotAllowed(instrument)) return !present[(int)instrument];
                }
                return true;
            }

            /// <summary>
            /// Unlike IsValid, this search skips past unbounded groups to later bounded ones. It
            /// returns false when the instrument is in no bounded group, and ValidateInstruments
            /// then uses the "is required and not present" wording instead.
            /// </summary>
            public bool NotEnough(AvailableInstrumentEnum instrument, bool[] present)
            {
                foreach (CInstrumentConfigurationItem c in m_instruments)
                {
                    if (c.IsBounded(instrument))
                    {
                        int count = 0;
                        foreach (AvailableInstrumentEnum i in c.Items)
                        {
                            if (present[(int)i]) count++;
                        }
                        if (count < c.MinItems) return true;
                        return false;
                    }
                }
                return false;
            }

            /// <summary>
            /// Mirrors NotEnough for the upper limit. A false result makes ValidateInstruments
            /// report "is present and not allowed" instead.
            /// </summary>
            public bool TooMany(AvailableInstrumentEnum instrument, bool[] present)
            {
                foreach (CInstrumentConfigurationItem c in m_instruments)
                {
                    if (c.IsBounded(instrument))
                    {
                        int count = 0;
                        foreach (AvailableInstrumentEnum i in c.Items)
                        {
                            if (present[(int)i]) count++;
                        }
                        if (count > c.MaxItems) return true;
                        return false;
                    }
                }
                return false;
            }
        }

        #endregion private configuration / network descriptions
    } // end C8100_BSeries class
} // end DevelopmentLibraryServices namespace
