/*
 * Applies primary and diversity downlink RF attenuation for one eNodeB on the 8100 B-series
 * platform and derives the matching uplink insertion loss. The property setters store values and
 * raise dirty flags. Commit reads the instrument RF mapping of channel emulator channels 2 to 5,
 * then 8 and 10, to decide whether downlink loss goes to the SR5500 cable loss, to the VR5 output
 * cable loss, or together with uplink loss straight to SetRFInsertionLoss. After either emulator
 * path it sends an uplink-only insertion loss. Every Commit overload and Query first rejects other
 * platforms, and a static lock serialises the insertion-loss sequences across all instances.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Threading;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices.SS.ChannelEmulator.Channel
{

    /// <summary>
    /// Implements the query contract with Error derived from m_Passed, while both time stamp
    /// members throw because this query records none.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    internal class Attenuation : BaseConfigurationStep, IQueryStep
    {

        #region "Enumerations"

        /// <summary>
        /// Selects which of the two attenuation values the connector-based Commit overloads
        /// replace.
        /// </summary>
        public enum ConnectorEnum
        {
            PRIMARY = 0,
            DIVERSITY = 1
        }

        /// <summary>
        /// Stored and traced by the RFAttenuationMode setter; Commit does not branch on it.
        /// </summary>
        public enum RFAttenuationModeEnum
        {
            CALIBRATION_PATHLOSS = 0,
            MANUAL_OVERRIDE = 1
        }

        #endregion

        #region "Members"

        /// <summary>
        /// Static, so one lock is shared by every Attenuation instance around the path-loss lookup
        /// and SetRFInsertionLoss calls on the shared platform.
        /// </summary>
        private static object m_Mutex = new object();
        /// <summary>
        /// Set by the constructor and by the five-argument Commit; E2010Connector maps connectors
        /// through it.
        /// </summary>
        private int m_ChannelIndex;
        /// <summary>
        /// Zero-based and 0 until an overload supplies it; it persists across calls and is sent
        /// one-based, so index 1 becomes cell 2 in SetRFInsertionLoss.
        /// </summary>
        private int m_eNodeBIndex;
        private RFAttenuationModeEnum m_RFAttenuationMode;
        private double m_PrimaryRFAttenuation;
        /// <summary>
        /// Either dirty flag makes Commit send both current values; both flags are cleared only
        /// after every instrument call succeeds.
        /// </summary>
        private bool m_PrimaryRFAttenuation_IsDirty;
        private double m_DiversityRFAttenuation;
        private bool m_DiversityRFAttenuation_IsDirty;
        /// <summary>
        /// Set only by Query, so Error reports true on a new object until Query runs.
        /// </summary>
        private bool m_Passed;

        [NonSerialized()] private DLSMain DLSRef = null;

        #endregion

        #region "Constructor"

        // Constructor
        public Attenuation(DLSMain instance, int ChannelNdx)
        {
            DLSRef = instance;
            m_ChannelIndex = ChannelNdx;
            // InitializeVars resets values, flags and m_Passed but leaves m_eNodeBIndex at its
            // default 0.
            InitializeVars();
        }

        #endregion

        #region "Properties"

        [CategoryAttribute("Common")]
        public RFAttenuationModeEnum RFAttenuationMode
        {
            get
            {
                return m_RFAttenuationMode;
            }
            set
            {
                m_RFAttenuationMode = value;
                DLSMain.InstrumentAPITrace("Channel.setRFAttenuationMode", value);
            }
        }

        [CategoryAttribute("Common")]
        public double PrimaryRFAttenuation
        {
            get
            {
                return m_PrimaryRFAttenuation;
            }
            set
            {
                m_PrimaryRFAttenuation = value;
                // Marked dirty even when the value is unchanged, so the next Commit resends it.
                m_PrimaryRFAttenuation_IsDirty = true;
            }
        }

        [CategoryAttribute("Common")]
        public double DiversityRFAttenuation
        {
            get
            {
                return m_DiversityRFAttenuation;
            }
            set
            {
                m_DiversityRFAttenuation = value;
                m_DiversityRFAttenuation_IsDirty = true;
            }
        }

        [CategoryAttribute("Common")]
        public bool Error
        {
            get
            {
                if ((m_Passed == true))
                    return false;
                else
                    return true;
            }
        }

        [CategoryAttribute("Common")]
        public DateTime TimeStamp
        {
            get
            {
                throw new Exception("Timestamp not supported in this Query");
            }
        }

        [CategoryAttribute("Common")]
        public string TimeStampAsString
        {
            get
            {
                throw new Exception("Timestamp not supported in this Query");
            }
        }

        #endregion

        #region IConfigurationStep

        protected override void InitializeVars()
        {
            m_RFAttenuationMode = RFAttenuationModeEnum.CALIBRATION_PATHLOSS;
            m_PrimaryRFAttenuation = 0;
            m_PrimaryRFAttenuation_IsDirty = false;
            m_DiversityRFAttenuation = 0;
            m_DiversityRFAttenuation_IsDirty = false;
            m_Passed = false;
        }

        /// <summary>
        /// Maps a connector to an E2010 RF port by channel: channel 0 gives _RF2 for primary and
        /// _RF1 for diversity, channel 1 gives _RF5 and _RF4, and any other channel falls back to
        /// _RF2.
        /// </summary>
        private E2010DriverV2Lib.e_connector E2010Connector(ConnectorEnum connector)
        {
            E2010DriverV2Lib.e_connector retVal = E2010DriverV2Lib.e_connector._RF2;

            switch (m_ChannelIndex)
            {
                case 0:
                    if (connector == ConnectorEnum.PRIMARY)
                        retVal = E2010DriverV2Lib.e_connector._RF2;
                    else if (connector == ConnectorEnum.DIVERSITY)
                        retVal = E2010DriverV2Lib.e_connector._RF1;
                    break;
                case 1:
                    if (connector == ConnectorEnum.PRIMARY)
                        retVal = E2010DriverV2Lib.e_connector._RF5;
                    else if (connector == ConnectorEnum.DIVERSITY)
                        retVal = E2010DriverV2Lib.e_connector._RF4;
                    break;
            }

            return retVal;
        }

        public override DLSResultEnum Commit()
        {
            // Records that the downlink loss went to an SR5500 or VR5 emulator, which triggers the
            // separate uplink-only step below.
            bool scpfiSucceeded = false;
            double uplinkLossForProtocolTesterRF2 = 0;
            if (!DLSRef.m_PlatformType.Equals(DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES))
                throw new Exception("Unsupported platform.");
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;

            // 0 when channel 2 maps to E2010_UNIT1_CELL1_RF1, otherwise 1; it selects between the
            // two uplink branches after an emulator path.
            int platformConfigurationSwitch = 0;

            if (DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1)
            {
                platformConfigurationSwitch = 0;
            }
            else
            {
                platformConfigurationSwitch = 1;
            }

            // Both values are traced on every Commit, even when nothing is dirty and nothing is
            // sent.
            DLSMain.InstrumentAPITrace("eAA.LTE.SetRFInsertionLoss:Attenuation:m_PrimaryRFAttenuation:" + m_PrimaryRFAttenuation.ToString());
            DLSMain.InstrumentAPITrace("eAA.LTE.SetRFInsertionLoss:Attenuation:m_DiversityRFAttenuation:" + m_DiversityRFAttenuation.ToString());

            try
            {
                // The SR5500 instrument is looked up on every Commit, before the dirty check.
                SR5500ChannelEmulator SS = (SR5500ChannelEmulator)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];

                // With neither flag set, no instrument is touched and Commit still returns
                // success.
                if (m_PrimaryRFAttenuation_IsDirty || m_DiversityRFAttenuation_IsDirty)
                {

                    // The SR5500 path is used when any of channels 2 to 5 carries an E2010 cell
                    // mapping.
                    if (DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
                        DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1 ||
                        DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
                        DLSRef.SS.ChannelEmulator.Channel[5].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
                    {
                        DLSMain.InstrumentAPITrace("eAA.LTE.SetRFInsertionLoss:Cell1::", m_eNodeBIndex + 1, m_PrimaryRFAttenuation, m_DiversityRFAttenuation);

                        // Example: eNodeB 0 with channel 2 on CELL1_RF1 writes primary to (0, 0)
                        // and diversity to (0, 1).
                        if ((m_eNodeBIndex == 0) && (DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1))
                        {
                            SS.SetChannelCableLoss(0, 0, m_PrimaryRFAttenuation);
                            SS.SetChannelCableLoss(0, 1, m_DiversityRFAttenuation);
                        }
                        else if ((m_eNodeBIndex == 1) && (DLSRef.SS.ChannelEmulator.Channel[5].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1))
                        {
                            // With channel 5 mapped for eNodeB 1, only the primary value is
                            // written to (1, 1), and diversity is not sent.
                            SS.SetChannelCableLoss(1, 1, m_PrimaryRFAttenuation);
                        }
                        else if ((m_eNodeBIndex == 1) && (DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1))
                        {
                            SS.SetChannelCableLoss(1, 0, m_PrimaryRFAttenuation);
                            SS.SetChannelCableLoss(1, 1, m_DiversityRFAttenuation);
                        }
                        else if ((m_eNodeBIndex == 0) && (DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1))
                        {
                            //For clarification: Not a typo, cell 2 is the first placed cell
                            SS.SetChannelCableLoss(1, 0, m_PrimaryRFAttenuation);
                            // A diversity value of 0 or less is not written, so the emulator keeps
                            // its previous diversity loss.
                            if (m_DiversityRFAttenuation > 0)
                                SS.SetChannelCableLoss(1, 1, m_DiversityRFAttenuation);
                        }
                        // Set even when none of the four branches matched, for example eNodeB 1
                        // with only channel 2 mapped, so the uplink step still runs.
                        scpfiSucceeded = true;
                    }
                    else if (DLSRef.SS.ChannelEmulator.Channel[8].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 ||
                             DLSRef.SS.ChannelEmulator.Channel[10].InstrumentRFMapping == Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
                    {
                        // The VR5 path applies when channel 8 or 10 carries an E2010 cell mapping:
                        // eNodeB 0 uses ports B1 and B2, eNodeB 1 uses B3 and B4, and any other
                        // index writes nothing.
                        VR5ChannelEmulator VR = (VR5ChannelEmulator)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR];
                        if (m_eNodeBIndex == 0)
                        {
                            VR.SetVR5DLOutputCableLoss(0, VR5ChannelEmulator.VR5PortEnum.PortB1, m_PrimaryRFAttenuation, true, false);
                            // The sleeps block the calling thread, so a Commit for eNodeB 0 on
                            // this path takes at least five seconds.
                            System.Threading.Thread.Sleep(5000);
                            VR.SetVR5DLOutputCableLoss(0, VR5ChannelEmulator.VR5PortEnum.PortB2, m_DiversityRFAttenuation, true, false);
                        }
                        else if (m_eNodeBIndex == 1)
                        {
                            VR.SetVR5DLOutputCableLoss(0, VR5ChannelEmulator.VR5PortEnum.PortB3, m_PrimaryRFAttenuation, true, false);
                            VR.SetVR5DLOutputCableLoss(0, VR5ChannelEmulator.VR5PortEnum.PortB4, m_DiversityRFAttenuation, true, false);
                            Thread.Sleep(1000);
                        }
                        scpfiSucceeded = true;
                    }
                    else
                    {
                        // With no emulator mapping, downlink and uplink losses go out together in
                        // one SetRFInsertionLoss call while holding the shared lock.
                        System.Threading.Monitor.Enter(m_Mutex);
                        try
                        {
                            C8100_BSeries cs8Platform = (C8100_BSeries)DLSRef.SelectedPlaform;
                            // A dirty platform UE uplink insertion loss replaces the computed path
                            // loss as RxLoss here; otherwise the path loss is computed from the
                            // eNodeB[0] UL frequency, whatever m_eNodeBIndex is.
                            if (cs8Platform.m_UEUplinkInsertionLossIsDirty)
                            {
                                SetRFInsertionLoss(m_eNodeBIndex + 1, m_PrimaryRFAttenuation, m_DiversityRFAttenuation, cs8Platform.UEUplinkInsertionLoss);
                            }
                            else
                            {
                                uplinkLossForProtocolTesterRF2 = cs8Platform.GetPathLoss(BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, DLSRef.SS.LTE.eNodeB[0].PHY.ConfigureRFChannel.ULFrequency,
                                    false, m_eNodeBIndex == 0, false);

                                DLSLogging.Trace("Setting LTE UL Loss for CS8 DUAL FADE platform");

                                SetRFInsertionLoss(m_eNodeBIndex + 1, m_PrimaryRFAttenuation, m_DiversityRFAttenuation, uplinkLossForProtocolTesterRF2);
                            }
                        }
                        finally
                        {
                            System.Threading.Monitor.Exit(m_Mutex);
                        }
                    }

                    // The emulator has already taken the downlink loss, so both Tx losses are sent
                    // as 0 and only RxLoss carries the uplink value.
                    if (scpfiSucceeded)
                    {
                        System.Threading.Monitor.Enter(m_Mutex);
                        try
                        {
                            // Both branches compute the same RxLoss and differ only in the trace
                            // call. Unlike the fallback, a dirty UE uplink insertion loss is added
                            // to the path loss here, for example 3.5 + 1.0 gives RxLoss 4.5.
                            if (platformConfigurationSwitch == 0)
                            {
                                C8100_BSeries cs8Platform = (C8100_BSeries)DLSRef.SelectedPlaform;
                                uplinkLossForProtocolTesterRF2 = cs8Platform.GetPathLoss(BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, DLSRef.SS.LTE.eNodeB[0].PHY.ConfigureRFChannel.ULFrequency,
                                    false, m_eNodeBIndex == 0, false);

                                if (cs8Platform.m_UEUplinkInsertionLossIsDirty)
                                    uplinkLossForProtocolTesterRF2 += cs8Platform.UEUplinkInsertionLoss;

                                DLSLogging.Trace("Setting LTE UL Loss for CS8 DUAL FADE platform for eNodeB:", m_eNodeBIndex + 1);

                                SetRFInsertionLoss(m_eNodeBIndex + 1, 0, 0, uplinkLossForProtocolTesterRF2);
                            }
                            else
                            {
                                C8100_BSeries cs8Platform = (C8100_BSeries)DLSRef.SelectedPlaform;
                                uplinkLossForProtocolTesterRF2 = cs8Platform.GetPathLoss(BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, DLSRef.SS.LTE.eNodeB[0].PHY.ConfigureRFChannel.ULFrequency,
                                    false, m_eNodeBIndex == 0, false);

                                if (cs8Platform.m_UEUplinkInsertionLossIsDirty)
                                    uplinkLossForProtocolTesterRF2 += cs8Platform.UEUplinkInsertionLoss;

                                DLSMain.InstrumentAPITrace("Setting LTE UL Loss for CS8 DUAL FADE platform:", m_eNodeBIndex + 1);

                                SetRFInsertionLoss(m_eNodeBIndex + 1, 0, 0, uplinkLossForProtocolTesterRF2);
                            }
                        }
                        finally
                        {
                            System.Threading.Monitor.Exit(m_Mutex);
                        }
                    }

                    // Clear our DIRTY Attributes
                    m_PrimaryRFAttenuation_IsDirty = false;
                    // Reached only when every call above succeeded; if one throws, both flags stay
                    // set and the next Commit sends both values again.
                    m_DiversityRFAttenuation_IsDirty = false;
                }

                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Any failure is wrapped in DLSException, so Commit either returns DLS_SUCCESS or
                // throws.
                throw new DLSException(ex);
            }
            finally
            {
                // Nop
            }

            return retVal;
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Sets both values and keeps the eNodeB index from an earlier call, or 0.
        /// </summary>
        public DLSResultEnum Commit(double PrimaryRFAnttenuation, double DiversityRFAttenuation)
        {
            if (!DLSRef.m_PlatformType.Equals(DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES))
                throw new Exception("Unsupported platform.");
            PrimaryRFAttenuation = PrimaryRFAnttenuation;
            this.DiversityRFAttenuation = DiversityRFAttenuation;
            return Commit();
        }

        public DLSResultEnum Commit(double PrimaryRFAnttenuation, double DiversityRFAttenuation, int eNodeBIndex)
        {
            if (!DLSRef.m_PlatformType.Equals(DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES))
                throw new Exception("Unsupported platform.");
            m_eNodeBIndex = eNodeBIndex;
            PrimaryRFAttenuation = PrimaryRFAnttenuation;
            this.DiversityRFAttenuation = DiversityRFAttenuation;
            return Commit();
        }

        /// <summary>
        /// Replaces only one value, but Commit sends both: after Commit(PRIMARY, 10) with diversity
        /// previously 6, primary 10 and diversity 6 are written.
        /// </summary>
        public DLSResultEnum Commit(Attenuation.ConnectorEnum Connector, double RFAttenuation)
        {
            if (!DLSRef.m_PlatformType.Equals(DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES))
                throw new Exception("Unsupported platform.");
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;

            switch (Connector)
            {
                case ConnectorEnum.PRIMARY:
                    {
                        PrimaryRFAttenuation = RFAttenuation;
                        retVal = Commit();
                        break;
                    }
                case ConnectorEnum.DIVERSITY:
                    {
                        DiversityRFAttenuation = RFAttenuation;
                        retVal = Commit();
                        break;
                    }
            }

            // An enum value outside the two cases commits nothing and returns DLS_ERROR.
            return retVal;
        }

        public DLSResultEnum Commit(Attenuation.ConnectorEnum Connector, double RFAttenuation, int eNodeBIndex)
        {
            if (!DLSRef.m_PlatformType.Equals(DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES))
                throw new Exception("Unsupported platform.");
            // The eNodeB index is stored before the value, so the Commit it triggers targets the
            // new eNodeB.
            m_eNodeBIndex = eNodeBIndex;
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;

            switch (Connector)
            {
                case ConnectorEnum.PRIMARY:
                    {
                        PrimaryRFAttenuation = RFAttenuation;
                        retVal = Commit();
                        break;
                    }
                case ConnectorEnum.DIVERSITY:
                    {
                        DiversityRFAttenuation = RFAttenuation;
                        retVal = Commit();
                        break;
                    }
            }

            return retVal;
        }

        /// <summary>
        /// Makes no instrument call; on the B-series platform it sets m_Passed true, so Error then
        /// reports false.
        /// </summary>
        public DLSResultEnum Query()
        {
            if (!DLSRef.m_PlatformType.Equals(DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES))
                throw new Exception("Unsupported platform.");
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;

            m_Passed = false;
            try
            {
                DLSMain.InstrumentAPITrace("Performing Query on DLS.SS.Channel.Attenuation Object");
                // Nop
                retVal = DLSResultEnum.DLS_SUCCESS;
                m_Passed = true;
            }
            catch (Exception ex)
            {
                m_Passed = false;
                DLSMain.InstrumentAPITrace("Exception in Query : " + ex.Message);
                throw new Exception(ex.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Also replaces the channel index and attenuation mode, and the mode is traced by its
        /// setter.
        /// </summary>
        public DLSResultEnum Commit(double PrimaryRFAnttenuation, double DiversityRFAttenuation,
            int eNodeBIndex, RFAttenuationModeEnum RFAttenuationMode, int ChannelIndex)
        {
            if (!DLSRef.m_PlatformType.Equals(DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES))
                throw new Exception("Unsupported platform.");
            m_eNodeBIndex = eNodeBIndex;
            m_ChannelIndex = ChannelIndex;
            PrimaryRFAttenuation = PrimaryRFAnttenuation;
            this.DiversityRFAttenuation = DiversityRFAttenuation;
            this.RFAttenuationMode = RFAttenuationMode;
            return Commit();
        }

        /// <summary>
        /// Sends all three losses to one cell, with channel_index one-based as Commit passes it.
        /// The E2010 eAA object is used when the platform reports no protocol tester; otherwise the
        /// protocol tester receives them. Unlike the Commit overloads, it does not check the
        /// platform type.
        /// </summary>
        public void SetRFInsertionLoss(int channel_index, double Tx1Loss, double Tx2Loss, double RxLoss)
        {
            if (!((C8100_BSeries)DLSRef.SelectedPlaform).IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.Protocol_Tester])
            {
                eAirAccess.API.eAirAccessAPI eAA = ((CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                DLSMain.InstrumentAPITrace("eAA.LTE.SetRFInsertionLoss", channel_index, Tx1Loss, Tx2Loss, RxLoss);
                eAA.LTE.SetRFInsertionLoss(channel_index, Tx1Loss, Tx2Loss, RxLoss);
            }
            else
            {
                DLSMain.InstrumentAPITrace("SetRFInsertionLoss via Protocol Tester", channel_index, Tx1Loss, Tx2Loss, RxLoss);
                CProtocolTester PT = (CProtocolTester)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER];
                PT.ConfigureRFInsertionLoss(channel_index, Tx1Loss, Tx2Loss, RxLoss);
            }
        }


        /// <summary>
        /// Acts only under the GartaTra_CA_DT_External_Internal_Setup configuration and creates a
        /// new RF driver object on each call; any other configuration is only traced, with no error
        /// raised.
        /// </summary>
        public void SetRFInsertionLossByConnectionMode(int channel_index, double Tx1Loss, double Tx2Loss, double RxLoss)
        {
            C8100_BSeries PlatformInstance = (C8100_BSeries)DLSRef.SelectedPlaform;
 
            try
            {
                AT4wireless.E2010Driver.IRF RF;
                //get SetupConnectionMode from PlatformInstance
                C8100_BSeries.PlatformConfigurationTypeEnum SetupConnectionConfig = PlatformInstance.PlatformConfiguration;
                switch (SetupConnectionConfig)
                {
                    case C8100_BSeries.PlatformConfigurationTypeEnum.GartaTra_CA_DT_External_Internal_Setup:
                        {
                            RF = new AT4wireless.E2010Driver.RF(@"192.168.0.180");

                            // Cell 1 drives Tx1 and Tx2 with Rx1, cell 2 drives Tx3 and Tx4, and
                            // any other index only traces an error.
                            if (1 == channel_index)
                            {
                                RF.SetTxAttenuation(AT4wireless.E2010Driver.Connector.eTx1, Tx1Loss);
                                RF.SetTxAttenuation(AT4wireless.E2010Driver.Connector.eTx2, Tx2Loss);
                                RF.SetRxAttenuation(AT4wireless.E2010Driver.Connector.eRx1, RxLoss);
                            }
                            else if (2 == channel_index)
                            {
                                RF.SetTxAttenuation(AT4wireless.E2010Driver.Connector.eTx3, Tx1Loss);
                                RF.SetTxAttenuation(AT4wireless.E2010Driver.Connector.eTx4, Tx2Loss);
                                RF.SetRxAttenuation(AT4wireless.E2010Driver.Connector.eTx3, RxLoss);
                            }
                            else
                            {
                                DLSMain.InstrumentAPITrace("error, GartaTra_CA_DT_External_Internal_Setup don't support the channel_index =" + channel_index);
                            }

                            // Traced whether or not the channel index was supported.
                            DLSMain.InstrumentAPITrace("Set E2010 InsertionLoss, Cell=" + channel_index
                                + ", Tx1Loss=" + Tx1Loss
                                + ", Tx2Loss=" + Tx2Loss
                                + ", RxLoss=" + RxLoss);

                            break;
                        }
                    default:
                        DLSMain.InstrumentAPITrace("error, Don't support the SetupConnectionMode = " + SetupConnectionConfig.ToString());
                        break;
                }
            }
            catch (Exception ex)
            {
                // Driver failures, including creating the RF object, surface as DLSException.
                throw new DLSException(ex);
            }
        }

        #endregion
    }

}
