/*
 * Adds and removes instrument objects in the platform's m_Instruments collection and ties the
 * shared channel-emulator channel slots to them. Each Enable method adds its instrument only when
 * its key is missing, so repeated calls keep the existing object. The channel-emulator Enable
 * methods then bind each slot to an instrument type, a unit and a channel on that unit. Next they
 * call the matching Configure method with the current NetworkConfiguration, so binding always
 * comes before RF mapping. Disable methods undo the binding and the mapping, and failures inside
 * try blocks are rethrown wrapped in DLSException.
 */
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.ChannelEmulator;
using DevelopmentLibraryServices.SS.ChannelEmulator.Channel;
using System;
using System.Collections.Generic;

namespace DevelopmentLibraryServices.Platforms
{
    public partial class C8100_BSeries : BasePlatform
    {
        #region INTERNAL METHODS
        /// <summary>
        /// INTERNAL FUNCTION: Configures VR5 Port based on network mode
        /// </summary>
        internal void ConfigureVR5(NetworkConfigurationEnum _NetworkConfig)
        {
            #region VR5_1_PORTS
            //VR5-1 PORT A1 - A2 - A3 - A4
            m_DLSRef.SS.ChannelEmulator.Channel[8].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
            // Channels 8 to 15 are the eight slots that EnableVR5_1 binds to the VR5 unit; all of
            // them are reset to NONE before any new mapping is chosen.
            m_DLSRef.SS.ChannelEmulator.Channel[9].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
            m_DLSRef.SS.ChannelEmulator.Channel[10].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
            m_DLSRef.SS.ChannelEmulator.Channel[11].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;

            //VR5-1 PORT A5 - A6 - A7 - A8
            m_DLSRef.SS.ChannelEmulator.Channel[12].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
            m_DLSRef.SS.ChannelEmulator.Channel[13].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
            m_DLSRef.SS.ChannelEmulator.Channel[14].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
            m_DLSRef.SS.ChannelEmulator.Channel[15].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
            // The reset runs before this presence check. If VR5_1 is not present, all eight slots
            // stay NONE. Each case below sets only some slots, so without the reset a slot mapped
            // under an earlier network configuration would keep its stale mapping.
            if (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.VR5_1])
            {
                DLSLogging.Trace("ConfigureVR5:" + _NetworkConfig);
                // Any configuration not listed here maps nothing, so all eight slots stay NONE,
                // but the trace below still runs. Across the cases, E2010 cell RF pairs fill
                // consecutive slots from channel 8 upward, and SR3420 outputs only ever go to
                // channels 12 and 14.
                switch (_NetworkConfig)
                {
                    // With one eNB only the first E2010 cell is wired: channel 8 gets RF1 and
                    // channel 9 gets RF2, while channels 10 to 15 keep NONE from the reset.
                    case NetworkConfigurationEnum.NetworkConfig_1eNB:
                        {
                            m_DLSRef.SS.ChannelEmulator.Channel[8].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1;
                            m_DLSRef.SS.ChannelEmulator.Channel[9].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2;
                            break;
                        }
                    // Same eNB pair as above, plus the first SR3420 output on channel 12; channels
                    // 10, 11 and 13 to 15 stay NONE.
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN:
                        {
                            m_DLSRef.SS.ChannelEmulator.Channel[8].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1;
                            m_DLSRef.SS.ChannelEmulator.Channel[9].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2;
                            m_DLSRef.SS.ChannelEmulator.Channel[12].SetInstrumentRFMapping = Channel.InstrumentRFEnum.SR3420_UNIT1_RF1;
                            break;
                        }
                    // The second UTRAN output goes to channel 14, not 13, leaving channels 13 and
                    // 15 unmapped.
                    case NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN:
                        {
                            m_DLSRef.SS.ChannelEmulator.Channel[8].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1;
                            m_DLSRef.SS.ChannelEmulator.Channel[9].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2;
                            m_DLSRef.SS.ChannelEmulator.Channel[12].SetInstrumentRFMapping = Channel.InstrumentRFEnum.SR3420_UNIT1_RF1;
                            m_DLSRef.SS.ChannelEmulator.Channel[14].SetInstrumentRFMapping = Channel.InstrumentRFEnum.SR3420_UNIT1_RF2;
                            break;
                        }
                    // Two eNBs take channels 8 to 11 as two RF pairs of E2010 unit 1: cell 1 on 8
                    // and 9, cell 2 on 10 and 11.
                    case NetworkConfigurationEnum.NetworkConfig_2eNB:
                        {
                            m_DLSRef.SS.ChannelEmulator.Channel[8].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1;
                            m_DLSRef.SS.ChannelEmulator.Channel[9].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2;
                            m_DLSRef.SS.ChannelEmulator.Channel[10].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1;
                            m_DLSRef.SS.ChannelEmulator.Channel[11].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF2;
                            break;
                        }
                    // Example: the four eNB slots are as in the 2eNB case, channel 12 takes SR3420
                    // RF1, and channels 13 to 15 remain NONE.
                    case NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN:
                        {
                            m_DLSRef.SS.ChannelEmulator.Channel[8].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1;
                            m_DLSRef.SS.ChannelEmulator.Channel[9].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2;
                            m_DLSRef.SS.ChannelEmulator.Channel[10].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1;
                            m_DLSRef.SS.ChannelEmulator.Channel[11].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF2;
                            m_DLSRef.SS.ChannelEmulator.Channel[12].SetInstrumentRFMapping = Channel.InstrumentRFEnum.SR3420_UNIT1_RF1;
                            break;
                        }
                    case NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN:
                        {
                            m_DLSRef.SS.ChannelEmulator.Channel[8].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1;
                            m_DLSRef.SS.ChannelEmulator.Channel[9].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2;
                            m_DLSRef.SS.ChannelEmulator.Channel[10].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1;
                            m_DLSRef.SS.ChannelEmulator.Channel[11].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF2;
                            m_DLSRef.SS.ChannelEmulator.Channel[12].SetInstrumentRFMapping = Channel.InstrumentRFEnum.SR3420_UNIT1_RF1;
                            m_DLSRef.SS.ChannelEmulator.Channel[14].SetInstrumentRFMapping = Channel.InstrumentRFEnum.SR3420_UNIT1_RF2;
                            break;
                        }
                    // Four eNBs use all eight slots and a second E2010 unit: unit 1 cells on
                    // channels 8 to 11, unit 2 cells on channels 12 to 15. No SR3420 output is
                    // mapped in this case.
                    case NetworkConfigurationEnum.NetworkConfig_4eNB:
                        {
                            m_DLSRef.SS.ChannelEmulator.Channel[8].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1;
                            m_DLSRef.SS.ChannelEmulator.Channel[9].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2;
                            m_DLSRef.SS.ChannelEmulator.Channel[10].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1;
                            m_DLSRef.SS.ChannelEmulator.Channel[11].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF2;
                            m_DLSRef.SS.ChannelEmulator.Channel[12].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT2_CELL1_RF1;
                            m_DLSRef.SS.ChannelEmulator.Channel[13].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT2_CELL1_RF2;
                            m_DLSRef.SS.ChannelEmulator.Channel[14].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT2_CELL2_RF1;
                            m_DLSRef.SS.ChannelEmulator.Channel[15].SetInstrumentRFMapping = Channel.InstrumentRFEnum.E2010_UNIT2_CELL2_RF2;
                            break;
                        }
                    // UTRAN-only configurations leave channels 8 to 11 at NONE and use only the
                    // SR3420 slots.
                    case NetworkConfigurationEnum.NetworkConfig_1UTRAN:
                        {
                            m_DLSRef.SS.ChannelEmulator.Channel[12].SetInstrumentRFMapping = Channel.InstrumentRFEnum.SR3420_UNIT1_RF1;
                            break;
                        }
                    case NetworkConfigurationEnum.NetworkConfig_2UTRAN:
                        {
                            m_DLSRef.SS.ChannelEmulator.Channel[12].SetInstrumentRFMapping = Channel.InstrumentRFEnum.SR3420_UNIT1_RF1;
                            m_DLSRef.SS.ChannelEmulator.Channel[14].SetInstrumentRFMapping = Channel.InstrumentRFEnum.SR3420_UNIT1_RF2;
                            break;
                        }
                    // This case maps the two SR3420 outputs only when Agilent8960 is also marked
                    // present; otherwise every slot stays NONE.
                    case NetworkConfigurationEnum.NetworkConfig_6UTRAN_4GSM:
                        {
                            if (m_AvailableInstrumentsPresent[AvailableInstrumentEnum.Agilent8960])
                            {
                                m_DLSRef.SS.ChannelEmulator.Channel[12].SetInstrumentRFMapping = Channel.InstrumentRFEnum.SR3420_UNIT1_RF1;
                                m_DLSRef.SS.ChannelEmulator.Channel[14].SetInstrumentRFMapping = Channel.InstrumentRFEnum.SR3420_UNIT1_RF2;
                            }
                            break;
                        }
                }
                // These trace lines read the mapping back after the switch. Port An corresponds to
                // Channel[n + 7], so A1 is channel 8 and A8 is channel 15.
                DLSLogging.Trace("ConfigureVR5:VR5 1 PORT A1 Config:" + m_DLSRef.SS.ChannelEmulator.Channel[8].InstrumentRFMapping);
                DLSLogging.Trace("ConfigureVR5:VR5 1 PORT A2 Config:" + m_DLSRef.SS.ChannelEmulator.Channel[9].InstrumentRFMapping);
                DLSLogging.Trace("ConfigureVR5:VR5 1 PORT A3 Config:" + m_DLSRef.SS.ChannelEmulator.Channel[10].InstrumentRFMapping);
                DLSLogging.Trace("ConfigureVR5:VR5 1 PORT A4 Config:" + m_DLSRef.SS.ChannelEmulator.Channel[11].InstrumentRFMapping);
                DLSLogging.Trace("ConfigureVR5:VR5 1 PORT A5 Config:" + m_DLSRef.SS.ChannelEmulator.Channel[12].InstrumentRFMapping);
                DLSLogging.Trace("ConfigureVR5:VR5 1 PORT A6 Config:" + m_DLSRef.SS.ChannelEmulator.Channel[13].InstrumentRFMapping);
                DLSLogging.Trace("ConfigureVR5:VR5 1 PORT A7 Config:" + m_DLSRef.SS.ChannelEmulator.Channel[14].InstrumentRFMapping);
                DLSLogging.Trace("ConfigureVR5:VR5 1 PORT A8 Config:" + m_DLSRef.SS.ChannelEmulator.Channel[15].InstrumentRFMapping);
            }
            #endregion VR5_1_PORTS
        }
        /// <summary>
        /// Adds the SR5500 channel emulator and binds slots 2 and 3 to its first unit, then applies
        /// the RF mapping for the current network configuration. Any failure is rethrown as
        /// DLSException, so the method returns true whenever it returns.
        /// </summary>
        internal bool Enable5500()
        {
            bool bRetVal = false;
            try
            {
                DLSMain.InstrumentAPITrace("Adding SR5500 to the B-Series instrument configuration");
                // The existing SR5500 object is kept when the key is already present, so calling
                // this twice does not replace the instrument.
                if (!m_Instruments.Contains(DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR))
                    m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR, new DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator(m_DLSRef));

                // Slot 2 becomes channel 0 and slot 3 becomes channel 1 of unit 0. These bindings
                // must be in place before ConfigureSR5500 runs.
                DLS.SS.ChannelEmulator.Channel[2].SetInstrumentType = Channel.CEInstrumentType.SR5500_CHANNEL_EMULATOR;
                DLS.SS.ChannelEmulator.Channel[2].SetInstrumentChannelIndex = 0;
                DLS.SS.ChannelEmulator.Channel[2].SetUnitIndex = 0;

                DLS.SS.ChannelEmulator.Channel[3].SetInstrumentType = Channel.CEInstrumentType.SR5500_CHANNEL_EMULATOR;
                DLS.SS.ChannelEmulator.Channel[3].SetInstrumentChannelIndex = 1;
                DLS.SS.ChannelEmulator.Channel[3].SetUnitIndex = 0;

                //Configure Channel Mapping
                ConfigureSR5500(this.NetworkConfiguration);
                // The flag is set only after the mapping call has completed without throwing.
                bRetVal = true;
            }
            catch (Exception ex)
            {
                // Every exception in the block, including one from ConfigureSR5500, leaves the
                // method as a new DLSException wrapping the original.
                throw new DLSException(ex);
            }
            return bRetVal;
        }
        /// <summary>
        /// Undoes Enable5500. It removes the instrument entry, resets slots 2 and 3 to no
        /// instrument with -1 indexes, and clears their RF mapping. Slots 4 and 5 of a second unit
        /// are not touched here.
        /// </summary>
        internal void Disable5500()
        {
            m_Instruments.Remove(DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR);
            DLS.SS.ChannelEmulator.Channel[2].SetInstrumentType = Channel.CEInstrumentType.NONE;
            // -1 is the value these methods store for a slot that has no instrument channel or
            // unit.
            DLS.SS.ChannelEmulator.Channel[2].SetInstrumentChannelIndex = -1;
            DLS.SS.ChannelEmulator.Channel[2].SetUnitIndex = -1;

            DLS.SS.ChannelEmulator.Channel[3].SetInstrumentType = Channel.CEInstrumentType.NONE;
            DLS.SS.ChannelEmulator.Channel[3].SetInstrumentChannelIndex = -1;
            DLS.SS.ChannelEmulator.Channel[3].SetUnitIndex = -1;

            // The RF mapping is cleared after the binding, so no slot is left mapped to an RF
            // output while it has no instrument.
            DLS.SS.ChannelEmulator.Channel[2].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
            DLS.SS.ChannelEmulator.Channel[3].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
        }
        /// <summary>
        /// Extends the existing SR5500 instrument to a second unit and binds slots 4 and 5 to it,
        /// then reapplies the SR5500 mapping. Enable5500 must already have added SR5500_1, or the
        /// method throws.
        /// </summary>
        internal bool Enable5500_2()
        {
            bool bRetVal = false;
            try
            {
                // The DLSException thrown here is caught by the catch below and rethrown wrapped
                // inside another DLSException.
                if (!m_AvailableInstrumentsPresent[AvailableInstrumentEnum.SR5500_1])
                    throw new DLSException("Cannot Add 5500 #2 without adding 5500 #1 first!");

                // The next statement casts the SR5500 entry in the selected platform's instrument
                // collection and sets its NumberOfUnits to 2. A missing entry or a different type
                // makes it throw, which surfaces as DLSException.
                DLSMain.InstrumentAPITrace("Adding SR5500 #2 to the B-Series instrument configuration");
                ((DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator)DLS.SelectedPlatform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR]).NumberOfUnits = 2;

                // Unit 1 gets the same channel layout as unit 0: slot 4 is channel 0 and slot 5 is
                // channel 1.
                DLS.SS.ChannelEmulator.Channel[4].SetInstrumentType = Channel.CEInstrumentType.SR5500_CHANNEL_EMULATOR;
                DLS.SS.ChannelEmulator.Channel[4].SetInstrumentChannelIndex = 0;
                DLS.SS.ChannelEmulator.Channel[4].SetUnitIndex = 1;

                DLS.SS.ChannelEmulator.Channel[5].SetInstrumentType = Channel.CEInstrumentType.SR5500_CHANNEL_EMULATOR;
                DLS.SS.ChannelEmulator.Channel[5].SetInstrumentChannelIndex = 1;
                DLS.SS.ChannelEmulator.Channel[5].SetUnitIndex = 1;

                // Here the flag is set before ConfigureSR5500 runs. A failure in that call still
                // throws, so the caller never sees a true result from a failed mapping.
                bRetVal = true;
                
                //Configure Channel Mapping
                ConfigureSR5500(this.NetworkConfiguration);
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return bRetVal;
        }
        /// <summary>
        /// Undoes Enable5500_2 without removing the SR5500 instrument. It drops the unit count back
        /// to 1 and clears slots 4 and 5.
        /// </summary>
        internal void Disable5500_2()
        {
            // The unit count is changed only when the SR5500 key is present, so this can run after
            // Disable5500 has already removed the instrument.
            if (m_Instruments.Contains(DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR))
                ((DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator)DLS.SelectedPlatform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR]).NumberOfUnits = 1;

            DLS.SS.ChannelEmulator.Channel[4].SetInstrumentType = Channel.CEInstrumentType.NONE;
            DLS.SS.ChannelEmulator.Channel[4].SetInstrumentChannelIndex = -1;
            DLS.SS.ChannelEmulator.Channel[4].SetUnitIndex = -1;

            DLS.SS.ChannelEmulator.Channel[5].SetInstrumentType = Channel.CEInstrumentType.NONE;
            DLS.SS.ChannelEmulator.Channel[5].SetInstrumentChannelIndex = -1;
            DLS.SS.ChannelEmulator.Channel[5].SetUnitIndex = -1;

            // The RF mapping for slots 4 and 5 is cleared, and no Configure call is made
            // afterwards.
            DLS.SS.ChannelEmulator.Channel[4].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
            DLS.SS.ChannelEmulator.Channel[5].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
        }
        /// <summary>
        /// Adds the VR5 channel emulator and binds slots 8 to 15 to its eight channels on unit 0.
        /// It then calls ConfigureVR5, which also requires VR5_1 to be marked present before it
        /// maps anything.
        /// </summary>
        internal bool EnableVR5_1()
        {
            bool bRetVal = false;
            try
            {
                DLSMain.InstrumentAPITrace("Adding VR5_1 to the B-Series instrument configuration");
                if (!m_Instruments.Contains(DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR))
                    m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR, new DevelopmentLibraryServices.Instruments.VR5ChannelEmulator(m_DLSRef));

                // Each slot's instrument channel index is the slot number minus 8. For example,
                // Channel[13] becomes VR5 channel 5, and all eight slots use unit 0.
                DLS.SS.ChannelEmulator.Channel[8].SetInstrumentType = Channel.CEInstrumentType.VR5_HD_SPATIAL_CHANNEL_EMULATOR;
                DLS.SS.ChannelEmulator.Channel[8].SetInstrumentChannelIndex = 0;
                DLS.SS.ChannelEmulator.Channel[8].SetUnitIndex = 0;

                DLS.SS.ChannelEmulator.Channel[9].SetInstrumentType = Channel.CEInstrumentType.VR5_HD_SPATIAL_CHANNEL_EMULATOR;
                DLS.SS.ChannelEmulator.Channel[9].SetInstrumentChannelIndex = 1;
                DLS.SS.ChannelEmulator.Channel[9].SetUnitIndex = 0;

                DLS.SS.ChannelEmulator.Channel[10].SetInstrumentType = Channel.CEInstrumentType.VR5_HD_SPATIAL_CHANNEL_EMULATOR;
                DLS.SS.ChannelEmulator.Channel[10].SetInstrumentChannelIndex = 2;
                DLS.SS.ChannelEmulator.Channel[10].SetUnitIndex = 0;

                DLS.SS.ChannelEmulator.Channel[11].SetInstrumentType = Channel.CEInstrumentType.VR5_HD_SPATIAL_CHANNEL_EMULATOR;
                DLS.SS.ChannelEmulator.Channel[11].SetInstrumentChannelIndex = 3;
                DLS.SS.ChannelEmulator.Channel[11].SetUnitIndex = 0;

                DLS.SS.ChannelEmulator.Channel[12].SetInstrumentType = Channel.CEInstrumentType.VR5_HD_SPATIAL_CHANNEL_EMULATOR;
                DLS.SS.ChannelEmulator.Channel[12].SetInstrumentChannelIndex = 4;
                DLS.SS.ChannelEmulator.Channel[12].SetUnitIndex = 0;

                DLS.SS.ChannelEmulator.Channel[13].SetInstrumentType = Channel.CEInstrumentType.VR5_HD_SPATIAL_CHANNEL_EMULATOR;
                DLS.SS.ChannelEmulator.Channel[13].SetInstrumentChannelIndex = 5;
                DLS.SS.ChannelEmulator.Channel[13].SetUnitIndex = 0;

                DLS.SS.ChannelEmulator.Channel[14].SetInstrumentType = Channel.CEInstrumentType.VR5_HD_SPATIAL_CHANNEL_EMULATOR;
                DLS.SS.ChannelEmulator.Channel[14].SetInstrumentChannelIndex = 6;
                DLS.SS.ChannelEmulator.Channel[14].SetUnitIndex = 0;

                DLS.SS.ChannelEmulator.Channel[15].SetInstrumentType = Channel.CEInstrumentType.VR5_HD_SPATIAL_CHANNEL_EMULATOR;
                DLS.SS.ChannelEmulator.Channel[15].SetInstrumentChannelIndex = 7;
                DLS.SS.ChannelEmulator.Channel[15].SetUnitIndex = 0;
                
                //Configure Channel Mapping
                ConfigureVR5(this.NetworkConfiguration);
                
                // As in Enable5500, any exception is rethrown wrapped, so a returned value is
                // always true.
                bRetVal = true;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return bRetVal;
        }
        /// <summary>
        /// Undoes EnableVR5_1 for all eight slots, 8 to 15. It removes the VR5 entry, resets each
        /// slot's type and indexes, and then clears each RF mapping.
        /// </summary>
        internal void DisableVR5_1()
        {
            // This call is not inside a try block, so any exception from the removal reaches the
            // caller unwrapped.
            m_Instruments.Remove(DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR);

            DLS.SS.ChannelEmulator.Channel[8].SetInstrumentType = Channel.CEInstrumentType.NONE;
            DLS.SS.ChannelEmulator.Channel[8].SetInstrumentChannelIndex = -1;
            DLS.SS.ChannelEmulator.Channel[8].SetUnitIndex = -1;

            DLS.SS.ChannelEmulator.Channel[9].SetInstrumentType = Channel.CEInstrumentType.NONE;
            DLS.SS.ChannelEmulator.Channel[9].SetInstrumentChannelIndex = -1;
            DLS.SS.ChannelEmulator.Channel[9].SetUnitIndex = -1;

            DLS.SS.ChannelEmulator.Channel[10].SetInstrumentType = Channel.CEInstrumentType.NONE;
            DLS.SS.ChannelEmulator.Channel[10].SetInstrumentChannelIndex = -1;
            DLS.SS.ChannelEmulator.Channel[10].SetUnitIndex = -1;

            DLS.SS.ChannelEmulator.Channel[11].SetInstrumentType = Channel.CEInstrumentType.NONE;
            DLS.SS.ChannelEmulator.Channel[11].SetInstrumentChannelIndex = -1;
            DLS.SS.ChannelEmulator.Channel[11].SetUnitIndex = -1;

            DLS.SS.ChannelEmulator.Channel[12].SetInstrumentType = Channel.CEInstrumentType.NONE;
            DLS.SS.ChannelEmulator.Channel[12].SetInstrumentChannelIndex = -1;
            DLS.SS.ChannelEmulator.Channel[12].SetUnitIndex = -1;

            DLS.SS.ChannelEmulator.Channel[13].SetInstrumentType = Channel.CEInstrumentType.NONE;
            DLS.SS.ChannelEmulator.Channel[13].SetInstrumentChannelIndex = -1;
            DLS.SS.ChannelEmulator.Channel[13].SetUnitIndex = -1;

            DLS.SS.ChannelEmulator.Channel[14].SetInstrumentType = Channel.CEInstrumentType.NONE;
            DLS.SS.ChannelEmulator.Channel[14].SetInstrumentChannelIndex = -1;
            DLS.SS.ChannelEmulator.Channel[14].SetUnitIndex = -1;

            DLS.SS.ChannelEmulator.Channel[15].SetInstrumentType = Channel.CEInstrumentType.NONE;
            DLS.SS.ChannelEmulator.Channel[15].SetInstrumentChannelIndex = -1;
            DLS.SS.ChannelEmulator.Channel[15].SetUnitIndex = -1;

            // The mappings are cleared directly rather than by calling ConfigureVR5.
            DLS.SS.ChannelEmulator.Channel[8].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
            DLS.SS.ChannelEmulator.Channel[9].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
            DLS.SS.ChannelEmulator.Channel[10].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
            DLS.SS.ChannelEmulator.Channel[11].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
            DLS.SS.ChannelEmulator.Channel[12].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
            DLS.SS.ChannelEmulator.Channel[13].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
            DLS.SS.ChannelEmulator.Channel[14].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
            DLS.SS.ChannelEmulator.Channel[15].SetInstrumentRFMapping = Channel.InstrumentRFEnum.NONE;
        }
        /// <summary>
        /// Adds the SR3420 network emulator unless E2010 is already in the collection. In that case
        /// it returns true without adding anything.
        /// </summary>
        internal bool Enable3420()
        {
            bool bRetVal = false;
            // Call order matters: with E2010 enabled first, SR3420 is never added. EnableE2010_NE
            // does not check for SR3420, though, so enabling E2010 later leaves an existing SR3420
            // in place.
            if (m_Instruments.Contains(DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR))
            {
                DLSMain.InstrumentAPITrace("UMTS_ONLY: Skipping addition of SR3420 due to E2010 existence");
                bRetVal = true;
                return bRetVal;
            }

            try
            {
                DLSMain.InstrumentAPITrace("UMTS_ONLY: Adding SR3420 to the B-Series instrument configuration");
                // The object created for the SR3420 key is a CAirAccessHS, built with the shared
                // library reference.
                if (!m_Instruments.Contains(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR))
                    m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR, new DevelopmentLibraryServices.Instruments.CAirAccessHS(m_DLSRef));
                bRetVal = true;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return bRetVal;
        }
        /// <summary>
        /// Removes the SR3420 entry. Any exception from the removal is rethrown as DLSException.
        /// </summary>
        internal void Disable3420()
        {
            try
            {
                DLSMain.InstrumentAPITrace("Deleting SR3420 from B-Series Platform instrument configuration");
                m_Instruments.Remove(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }
        /// <summary>
        /// Adds E2010 as a CeAirAccess object in LTE technology mode, unless the key is already
        /// present. This does not affect SR3420, but it makes later Enable3420 calls skip.
        /// </summary>
        internal bool EnableE2010_NE()
        {
            bool bRetVal = false;
            try
            {
                DLSMain.InstrumentAPITrace("UMTS_ONLY: Adding E2010 to the B-Series instrument configuration");
                if (!m_Instruments.Contains(DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR))
                    m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR, new DevelopmentLibraryServices.Instruments.CeAirAccess(DevelopmentLibraryServices.Instruments.CeAirAccess.TechnologyModeEnum.TECHNOLOGY_LTE, m_DLSRef));
                bRetVal = true;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return bRetVal;
        }
        /// <summary>
        /// Removes the E2010 entry. Afterwards Enable3420 will add SR3420 again, since its skip
        /// check looks only for the E2010 key.
        /// </summary>
        internal bool DisableE2010_NE()
        {
            bool bRetVal = false;
            try
            {
                DLSMain.InstrumentAPITrace("Deleting E2010 NE from the B-Series instrument configuration");
                m_Instruments.Remove(DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR);
                bRetVal = true;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return bRetVal;
        }
        /// <summary>
        /// Adds the LTE protocol tester if it is absent, then stores that collection entry in
        /// m_PTRef. The reference is refreshed on every call, whether the object is new or already
        /// present.
        /// </summary>
        internal bool EnableProtocol_Tester()
        {
            bool bRetVal = false;
            try
            {
                DLSMain.InstrumentAPITrace("Adding Protocol Tester to the B-Series instrument configuration");
                if (!m_Instruments.Contains(DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER))
                    m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER, new DevelopmentLibraryServices.Instruments.CProtocolTester(DevelopmentLibraryServices.Instruments.CProtocolTester.TechnologyModeEnum.TECHNOLOGY_LTE, m_DLSRef));
                // The platform file is read before the tester is added: PTObject is the tester added here.
                m_PTRef = (DevelopmentLibraryServices.Instruments.CProtocolTester)m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER];
                bRetVal = true;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return bRetVal;
        }
        /// <summary>
        /// Removes the protocol tester entry when present and returns true; m_PTRef is not
        /// reassigned here.
        /// </summary>
        internal bool DisableProtocol_Tester()
        {
            bool bRetVal = false;
            try
            {
                DLSMain.InstrumentAPITrace("Removing Protocol Tester from the B-Series instrument configuration");
                // The Contains check makes the call a no-op when the tester was never added, so
                // repeated calls still return true.
                if (m_Instruments.Contains(DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER))
                    m_Instruments.Remove(DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER);
                bRetVal = true;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return bRetVal;
        }
        /// <summary>
        /// Adds the UE script interface object under its key if it is missing. No channel slots are
        /// bound for it, and the method returns true whenever it does not throw.
        /// </summary>
        internal bool EnableUEScriptInterface()
        {
            bool bRetVal = false;
            try
            {
                DLSMain.InstrumentAPITrace("Adding UE Script Interface to B-Series Platform instrument configuration");
                if (!m_Instruments.Contains(DLSMain.SupportedInstruments.INSTRUMENT_UE_SCRIPT_INTERFACE))
                    m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_UE_SCRIPT_INTERFACE, new DevelopmentLibraryServices.Instruments.CUEScriptInterface(m_DLSRef));
                bRetVal = true;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return bRetVal;
        }
        #endregion INTERNAL METHODS
    }
}
