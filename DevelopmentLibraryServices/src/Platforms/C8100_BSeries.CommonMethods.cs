/*
 * Brings the platform's instruments to a known idle state and derives from NetworkConfiguration
 * how many eNodeBs, WCDMA cells and WCDMA full cells the rest of the library should use.
 * EnsureIdle drives everything else: it idles (and, once, resets) each enabled instrument, resets
 * the DLS network parameters, writes the three counts into the DLS SS state, binds the channel
 * emulator slots to whichever emulator units are present, pushes the network configuration to the
 * network emulator and refreshes the data client. Reset, SaveInstrumentLogs and
 * ClearInstrumentLogs walk the same instrument collection and touch only enabled instruments. In
 * validation mode each of these loops returns on its first iteration, before any instrument is
 * touched.
 */
using System;
using System.Diagnostics;
using DevelopmentLibraryServices.Instruments;
using ChannelEmulatorChannel = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel;


namespace DevelopmentLibraryServices.Platforms
{
    #region Common (all platform) methods

    public partial class C8100_BSeries : BasePlatform  
    {        
        /// <summary>
        /// Translates NetworkConfiguration into the number of eNodeBs through a fixed table. For
        /// example, NetworkConfig_2eNB_1UTRAN gives 2 and NetworkConfig_2UTRAN gives 0. Any enum
        /// value not listed here falls to the default branch and counts as 1. EnsureIdle stores the
        /// result in DLS.SS.LTE.eNodeBCount.
        /// </summary>
        private int GetConfiguredENodeBCount()
        {
            // Every branch of the switch overwrites this starting value, so the 0 is never
            // returned as is.
            int eNodeBCount = 0;
            switch (NetworkConfiguration)
            {
                case NetworkConfigurationEnum.NetworkConfig_None:
                    eNodeBCount = 0;
                    break;
                case NetworkConfigurationEnum.NetworkConfig_1eNB:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1GERAN:
                    eNodeBCount = 1;
                    break;
                case NetworkConfigurationEnum.NetworkConfig_2eNB:
                case NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_2eNB_1BSC_1eAN:
                    eNodeBCount = 2;
                    break;
                case NetworkConfigurationEnum.NetworkConfig_3eNB:
                    eNodeBCount = 3;
                    break;
                case NetworkConfigurationEnum.NetworkConfig_4eNB:
                    eNodeBCount = 4;
                    break;
                // These configurations carry no eNodeB, so they count 0. NetworkConfig_1eNB_2UTRAN
                // is not in this table, so it reaches the default and gets 1.
                case NetworkConfigurationEnum.NetworkConfig_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_2UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_6UTRAN_4GSM:
                    eNodeBCount = 0;
                    break;
                // The fallback for unlisted or newly added configurations is one eNodeB, not zero.
                // A new value with no eNodeB therefore has to be added to a zero case explicitly.
                default:
                    eNodeBCount = 1;
                    break;
            }
            // Logs the configuration together with the chosen count, so a wrong mapping can be
            // traced from the log.
            DLSLogging.Trace("NetworkConfiguration = " + NetworkConfiguration.ToString() + ", GetConfiguredENodeBCount = " + eNodeBCount.ToString());
            return eNodeBCount;
        }
        /// <summary>
        /// Returns the number of WCDMA cells implied by NetworkConfiguration. Fixed configurations
        /// come from the table. For NetworkConfig_6UTRAN_4GSM, the count is read from the SR3420
        /// instrument after it parses its RF mapping file. This table and the one in
        /// GetConfiguredWcdmaFullCellCount list the same values, so the two must be kept in step
        /// when configurations are added.
        /// </summary>
        internal int GetConfiguredWcdmaCellCount()
        {
            int wcdmaCellCount = 0;
            switch (NetworkConfiguration)
            {
                case NetworkConfigurationEnum.NetworkConfig_None:
                case NetworkConfigurationEnum.NetworkConfig_1eNB:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_2eNB:
                case NetworkConfigurationEnum.NetworkConfig_3eNB:
                case NetworkConfigurationEnum.NetworkConfig_4eNB:
                case NetworkConfigurationEnum.NetworkConfig_2eNB_1BSC_1eAN:
                    wcdmaCellCount = 0;
                    break;
                // Configurations that contain a single UTRAN cell. For example,
                // NetworkConfig_1eNB_1BSC_1UTRAN_1GERAN gives 1.
                case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1UTRAN:
                    wcdmaCellCount = 1;
                    break;
                // Configurations with two UTRAN cells give 2, regardless of how many eNodeBs they
                // also have.
                case NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_2UTRAN:
                    wcdmaCellCount = 2;
                    break;
                // The file is parsed on every call before WCDMACellCount is read, so the count
                // reflects the file's contents at call time. The cast requires the entry stored
                // under the SR3420 key to be a CAirAccessHS.
                case NetworkConfigurationEnum.NetworkConfig_6UTRAN_4GSM:
                    ((CAirAccessHS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]).ParseSR3420RFMappingConfigFile();
                    wcdmaCellCount = ((CAirAccessHS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]).WCDMACellCount;
                    break;
                // Unlisted configurations are assumed to have one WCDMA cell.
                default:
                    wcdmaCellCount = 1;
                    break;
            }
            DLSLogging.Trace("NetworkConfiguration = " + NetworkConfiguration.ToString() + ", GetConfiguredWcdmaCellBCount = " + wcdmaCellCount.ToString());
            return wcdmaCellCount;
        }

        /// <summary>
        /// Uses the same table as GetConfiguredWcdmaCellCount and differs only for
        /// NetworkConfig_6UTRAN_4GSM, where it reads WCDMAFullCellCount instead of WCDMACellCount.
        /// With that configuration the RF mapping file is parsed again here, so one EnsureIdle call
        /// parses it twice.
        /// </summary>
        internal int GetConfiguredWcdmaFullCellCount()
        {
            int wcdmaFullCellCount = 0;
            switch (NetworkConfiguration)
            {
                case NetworkConfigurationEnum.NetworkConfig_None:
                case NetworkConfigurationEnum.NetworkConfig_1eNB:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_2eNB:
                case NetworkConfigurationEnum.NetworkConfig_3eNB:
                case NetworkConfigurationEnum.NetworkConfig_4eNB:
                case NetworkConfigurationEnum.NetworkConfig_2eNB_1BSC_1eAN:
                    wcdmaFullCellCount = 0;
                    break;
                case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_2BSC_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN_1GERAN:
                case NetworkConfigurationEnum.NetworkConfig_1UTRAN:
                    wcdmaFullCellCount = 1;
                    break;
                case NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN:
                case NetworkConfigurationEnum.NetworkConfig_2UTRAN:
                    wcdmaFullCellCount = 2;
                    break;
                // The parse happens before the read, for the same reason as in the cell count
                // method.
                case NetworkConfigurationEnum.NetworkConfig_6UTRAN_4GSM:
                    ((CAirAccessHS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]).ParseSR3420RFMappingConfigFile();
                    wcdmaFullCellCount = ((CAirAccessHS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]).WCDMAFullCellCount;
                    break;
                default:
                    wcdmaFullCellCount = 1;
                    break;
            }
            DLSLogging.Trace("NetworkConfiguration = " + NetworkConfiguration.ToString() + ", GetConfiguredWcdmaFullCellCount = " + wcdmaFullCellCount.ToString());
            return wcdmaFullCellCount;
        }

        /// <summary>
        /// Each enabled instrument is reset (only while m_ResetInstrumentsInEnsureIdle is set) and
        /// then idled. Shared network state is then rebuilt from NetworkConfiguration. Any
        /// exception is logged and rethrown wrapped in a DLSException.
        /// </summary>
        public override void EnsureIdle()
        {
            try
            {                
                foreach (IInstrument instrument in m_Instruments.Values)
                {
                    // In validation mode, the first pass of the loop resets the network parameters
                    // and leaves the method. No instrument is idled, and the counts, channel
                    // mapping and data client steps are skipped. If m_Instruments is empty, the
                    // loop body never runs, so this check is not reached and the full path runs
                    // instead.
                    if (m_DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    {
                        DLS.ResetNetworkParameters();
                        return;
                    }
                    // Disabled instruments get neither a reset nor an EnsureIdle call.
                    if (instrument.Enabled == true)
                    {
                        // Each instrument is reset before its own EnsureIdle, so it is idled from
                        // a freshly reset state.
                        if (m_ResetInstrumentsInEnsureIdle == true)
                        {
                            DLSMain.InstrumentAPITrace("Setting Reset Flag to all instruments");
                            instrument.Reset();
                        }

                        Trace.WriteLine("Ensure Idle ()");
                        instrument.EnsureIdle();
                    }
                }
                // The flag is cleared only after the whole loop finishes, so the reset applies to
                // one EnsureIdle call. If an instrument throws midway, the flag stays set, and the
                // next call resets every enabled instrument again.
                if (m_ResetInstrumentsInEnsureIdle == true)
                {
                    m_ResetInstrumentsInEnsureIdle = false;
                }
                m_DLSRef.IsEventResultQueueUsed = false;

                // ResetNetworkParameters can change the LTE log filter level, so the level is
                // saved here and restored right after. A user-set filter therefore survives
                // EnsureIdle.
                int LogFilterLevelBeforeReset = DLS.SS.LTE.LogStatistics.LogFilterLevel;
                DLS.ResetNetworkParameters();
                DLS.SS.LTE.LogStatistics.LogFilterLevel = LogFilterLevelBeforeReset;

                // The counts are written after ResetNetworkParameters, so these derived values are
                // the ones left in place once EnsureIdle finishes.
                DLS.SS.LTE.eNodeBCount = GetConfiguredENodeBCount();
                DLSLogging.Trace("DLS.SS.LTE.eNodeBCount = " + DLS.SS.LTE.eNodeBCount.ToString());
                //Configure DLS WCDMA Cell Count
                m_DLSRef.SS.UMTS.WCDMA.FullCellCount = GetConfiguredWcdmaFullCellCount();
                DLSLogging.Trace("DLSRef.SS.UMTS.WCDMA.FullCellCount = " + m_DLSRef.SS.UMTS.WCDMA.FullCellCount.ToString());
                // FullCellCount is set before CellCount, and both are recomputed from
                // NetworkConfiguration on every EnsureIdle.
                m_DLSRef.SS.UMTS.WCDMA.CellCount = GetConfiguredWcdmaCellCount();
                DLSLogging.Trace("DLSRef.SS.UMTS.WCDMA.CellCount = " + m_DLSRef.SS.UMTS.WCDMA.CellCount.ToString());


                // The configuration is sent to the SR3420 only when it is flagged present and its
                // handle is non-null. A present flag alone does not guarantee a usable instance.
                if (IsInstrumentPresent[AvailableInstrumentEnum.SR3420])
                {
                    if (m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR] != null)
                        ((CAirAccessHS)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR]).SetNetworkConfiguration(m_NetworkConfig);
                }
                // The channel emulator slots are laid out in fixed ranges: 0–1 first E2010, 2–3
                // SR5500 unit 0, 4–5 SR5500 unit 1, 6–7 second E2010, 8–15 VR5. Here slots 0 and 1
                // use channel indices 0 and 1 on unit index 0, with the unit 1 cell 1 and cell 2
                // RF mappings.
                if (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.E2010S_CE])
                {
                    DLS.SS.ChannelEmulator.Channel[0].SetInstrumentType = ChannelEmulatorChannel.CEInstrumentType.E2010_CHANNEL_EMULATOR;
                    DLS.SS.ChannelEmulator.Channel[0].SetInstrumentChannelIndex = 0;
                    DLS.SS.ChannelEmulator.Channel[0].SetInstrumentRFMapping = ChannelEmulatorChannel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1;
                    DLS.SS.ChannelEmulator.Channel[0].SetUnitIndex = 0;

                    DLS.SS.ChannelEmulator.Channel[1].SetInstrumentType = ChannelEmulatorChannel.CEInstrumentType.E2010_CHANNEL_EMULATOR;
                    DLS.SS.ChannelEmulator.Channel[1].SetInstrumentChannelIndex = 1;
                    DLS.SS.ChannelEmulator.Channel[1].SetInstrumentRFMapping = ChannelEmulatorChannel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1;
                    DLS.SS.ChannelEmulator.Channel[1].SetUnitIndex = 0;
                }
                // The SR5500 slots get no RF mapping, only type, channel index and unit index.
                // ConfigureSR5500 is called after its slots are bound.
                if (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.SR5500_1])
                {
                    DLS.SS.ChannelEmulator.Channel[2].SetInstrumentType = ChannelEmulatorChannel.CEInstrumentType.SR5500_CHANNEL_EMULATOR;
                    DLS.SS.ChannelEmulator.Channel[2].SetInstrumentChannelIndex = 0;
                    DLS.SS.ChannelEmulator.Channel[2].SetUnitIndex = 0;

                    DLS.SS.ChannelEmulator.Channel[3].SetInstrumentType = ChannelEmulatorChannel.CEInstrumentType.SR5500_CHANNEL_EMULATOR;
                    DLS.SS.ChannelEmulator.Channel[3].SetInstrumentChannelIndex = 1;
                    DLS.SS.ChannelEmulator.Channel[3].SetUnitIndex = 0;
                    ConfigureSR5500(NetworkConfiguration);
                }
                // The second SR5500 reuses channel indices 0 and 1 but with unit index 1. If both
                // SR5500s are present, ConfigureSR5500 runs twice with the same configuration.
                if (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.SR5500_2])
                {
                    DLS.SS.ChannelEmulator.Channel[4].SetInstrumentType = ChannelEmulatorChannel.CEInstrumentType.SR5500_CHANNEL_EMULATOR;
                    DLS.SS.ChannelEmulator.Channel[4].SetInstrumentChannelIndex = 0;
                    DLS.SS.ChannelEmulator.Channel[4].SetUnitIndex = 1;

                    DLS.SS.ChannelEmulator.Channel[5].SetInstrumentType = ChannelEmulatorChannel.CEInstrumentType.SR5500_CHANNEL_EMULATOR;
                    DLS.SS.ChannelEmulator.Channel[5].SetInstrumentChannelIndex = 1;
                    DLS.SS.ChannelEmulator.Channel[5].SetUnitIndex = 1;
                    ConfigureSR5500(NetworkConfiguration);
                }
                // The eight VR5 slots map linearly to channel indices on unit 0: slot = 8 +
                // channel index. For example, slot 12 gets index 4. ConfigureVR5 runs once, after
                // all eight are bound.
                if (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.VR5_1])
                {
                    DLS.SS.ChannelEmulator.Channel[8].SetInstrumentType = ChannelEmulatorChannel.CEInstrumentType.VR5_HD_SPATIAL_CHANNEL_EMULATOR;
                    DLS.SS.ChannelEmulator.Channel[8].SetInstrumentChannelIndex = 0;
                    DLS.SS.ChannelEmulator.Channel[8].SetUnitIndex = 0;

                    DLS.SS.ChannelEmulator.Channel[9].SetInstrumentType = ChannelEmulatorChannel.CEInstrumentType.VR5_HD_SPATIAL_CHANNEL_EMULATOR;
                    DLS.SS.ChannelEmulator.Channel[9].SetInstrumentChannelIndex = 1;
                    DLS.SS.ChannelEmulator.Channel[9].SetUnitIndex = 0;

                    DLS.SS.ChannelEmulator.Channel[10].SetInstrumentType = ChannelEmulatorChannel.CEInstrumentType.VR5_HD_SPATIAL_CHANNEL_EMULATOR;
                    DLS.SS.ChannelEmulator.Channel[10].SetInstrumentChannelIndex = 2;
                    DLS.SS.ChannelEmulator.Channel[10].SetUnitIndex = 0;

                    DLS.SS.ChannelEmulator.Channel[11].SetInstrumentType = ChannelEmulatorChannel.CEInstrumentType.VR5_HD_SPATIAL_CHANNEL_EMULATOR;
                    DLS.SS.ChannelEmulator.Channel[11].SetInstrumentChannelIndex = 3;
                    DLS.SS.ChannelEmulator.Channel[11].SetUnitIndex = 0;

                    DLS.SS.ChannelEmulator.Channel[12].SetInstrumentType = ChannelEmulatorChannel.CEInstrumentType.VR5_HD_SPATIAL_CHANNEL_EMULATOR;
                    DLS.SS.ChannelEmulator.Channel[12].SetInstrumentChannelIndex = 4;
                    DLS.SS.ChannelEmulator.Channel[12].SetUnitIndex = 0;

                    DLS.SS.ChannelEmulator.Channel[13].SetInstrumentType = ChannelEmulatorChannel.CEInstrumentType.VR5_HD_SPATIAL_CHANNEL_EMULATOR;
                    DLS.SS.ChannelEmulator.Channel[13].SetInstrumentChannelIndex = 5;
                    DLS.SS.ChannelEmulator.Channel[13].SetUnitIndex = 0;

                    DLS.SS.ChannelEmulator.Channel[14].SetInstrumentType = ChannelEmulatorChannel.CEInstrumentType.VR5_HD_SPATIAL_CHANNEL_EMULATOR;
                    DLS.SS.ChannelEmulator.Channel[14].SetInstrumentChannelIndex = 6;
                    DLS.SS.ChannelEmulator.Channel[14].SetUnitIndex = 0;

                    DLS.SS.ChannelEmulator.Channel[15].SetInstrumentType = ChannelEmulatorChannel.CEInstrumentType.VR5_HD_SPATIAL_CHANNEL_EMULATOR;
                    DLS.SS.ChannelEmulator.Channel[15].SetInstrumentChannelIndex = 7;
                    DLS.SS.ChannelEmulator.Channel[15].SetUnitIndex = 0;
                    ConfigureVR5(NetworkConfiguration);
                }
                // The second E2010 fills slots 6 and 7 on unit index 1, with channel indices 6 and
                // 7 and the unit 2 RF mappings.
                if (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.E2010S_CE_2])
                {
                    DLS.SS.ChannelEmulator.Channel[6].SetInstrumentType = ChannelEmulatorChannel.CEInstrumentType.E2010_CHANNEL_EMULATOR;
                    DLS.SS.ChannelEmulator.Channel[6].SetInstrumentChannelIndex = 6;
                    DLS.SS.ChannelEmulator.Channel[6].SetInstrumentRFMapping = ChannelEmulatorChannel.InstrumentRFEnum.E2010_UNIT2_CELL1_RF1;
                    DLS.SS.ChannelEmulator.Channel[6].SetUnitIndex = 1;

                    DLS.SS.ChannelEmulator.Channel[7].SetInstrumentType = ChannelEmulatorChannel.CEInstrumentType.E2010_CHANNEL_EMULATOR;
                    DLS.SS.ChannelEmulator.Channel[7].SetInstrumentChannelIndex = 7;
                    DLS.SS.ChannelEmulator.Channel[7].SetInstrumentRFMapping = ChannelEmulatorChannel.InstrumentRFEnum.E2010_UNIT2_CELL2_RF1;
                    DLS.SS.ChannelEmulator.Channel[7].SetUnitIndex = 1;
                }
                // When any E2010 role is present, the network emulator takes the configuration if
                // present. Otherwise the protocol tester takes it, if present. With only E2010
                // channel emulators and no protocol tester, no configuration is pushed.
                if (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.E2010S_NE] || m_AvailableInstrumentsPresent[AvailableInstrumentEnum.E2010S_CE] || m_AvailableInstrumentsPresent[AvailableInstrumentEnum.E2010S_CE_2])
                {
                    if (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.E2010S_NE])
                        ((CeAirAccess)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).SetNetworkConfiguration(m_NetworkConfig);
                    else if (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.Protocol_Tester])
                        ((CProtocolTester)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER]).SetNetworkConfiguration(m_NetworkConfig);
                }

                // The data client is refreshed only when a handle exists. It is idled first, then
                // its IP type is initialized, each address is assigned its own current value so
                // the property setters run again, and the result is committed.
                if (m_DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT] != null)
                {
                    ((CDataClient)(m_DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT])).EnsureIdle();
                    m_DLSRef.UEUtils.CustomizeDataClient.InitializeIPType();
                    m_DLSRef.UEUtils.CustomizeDataClient.ClientIPAddress = m_DLSRef.UEUtils.CustomizeDataClient.ClientIPAddress;
                    m_DLSRef.UEUtils.CustomizeDataClient.ServerIPAddress = m_DLSRef.UEUtils.CustomizeDataClient.ServerIPAddress;
                    m_DLSRef.UEUtils.CustomizeDataClient.Commit();
                }
            }
            catch (Exception ex)
            {
                // The message, stack trace and full exception text are all logged before wrapping.
                // Callers see a DLSException built from the original exception.
                DLSLogging.Trace("EnsureIdle:" + ex.Message + ex.StackTrace + ex.ToString());
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Resets every enabled instrument. In validation mode the first iteration returns, so
        /// nothing is reset. An empty collection is a no-op.
        /// </summary>
        public override void Reset()
        {            
            foreach (IInstrument instrument in m_Instruments.Values)
            {
                if (m_DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return;
                if (instrument.Enabled == true)
                {
                    instrument.Reset();
                }
            }
        }
        /// <summary>
        /// The trace line is written even in validation mode, because it comes before the loop. In
        /// that mode no instrument saves anything. Each enabled instrument receives ResultPath
        /// unchanged.
        /// </summary>
        public override void SaveInstrumentLogs(string ResultPath)
        {
            DLSLogging.Trace("Saving Instrument Logs");
            foreach (IInstrument instrument in m_Instruments.Values)
            {
                if (m_DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return;
                if (instrument.Enabled == true)
                {
                    instrument.SaveInstrumentLogs(ResultPath);
                }
            }
        }

        /// <summary>
        /// Follows the same pattern as SaveInstrumentLogs. The trace is always written, validation
        /// mode returns on the first iteration, and only enabled instruments clear their logs.
        /// </summary>
        public override void ClearInstrumentLogs()
        {
            DLSLogging.Trace("Clearing Instrument Logs");
            foreach (IInstrument instrument in m_Instruments.Values)
            {
                if (m_DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return;
                if (instrument.Enabled == true)
                {
                    instrument.ClearInstrumentLogs();
                }
            }
        }
        #endregion
    }
}
