/*
 * Works out RF path-loss values for the UMTS downlink, the UMTS receive-diversity path and the GPS
 * path on the B-series platform. It also adds or removes the GNSS, Wi-Fi simulator,
 * position-server and RPS instrument objects in the inherited m_Instruments collection. Each loss
 * lookup first checks m_bIgnoreCalFile, which switches to integer-keyed values in
 * m_htIgnoreCalFileValues. Otherwise it calls m_CalStore.GetLossFromTable with a table selector
 * chosen from instrument presence, NetworkConfiguration or m_TCUPath. UMTS values read from the
 * calibration table are negated before return. The PCSCF methods pass IPv6 addresses to the E2010
 * network-emulator entry held in m_Instruments.
 */
namespace DevelopmentLibraryServices.Platforms
{
    using DevelopmentLibraryServices.Instruments;
    using System;
    using System.Collections.Generic;

    public partial class C8100_BSeries : BasePlatform
    {
        /// <summary>
        /// Returns the UMTS receive-diversity loss with its sign flipped. In ignore-cal-file mode,
        /// iNodeBRef 1 reads override key 8 and iNodeBRef 2 reads key 13. Any other ref, or a
        /// missing key, leaves 0. When the cal file is used, iNodeBRef plays no part and table 0x2e
        /// is read at Frequency.
        /// </summary>
        internal double LookupUMTSRxDiversityLoss(int iNodeBRef, double Frequency)
        {
            double dLoss = 0.0;
            DLSMain.InstrumentAPITrace("LookupUMTSRxDiversityLoss:iNodeBRef Frequenncy IgnoreCalFile:", iNodeBRef, Frequency, this.m_bIgnoreCalFile);
            if (this.m_bIgnoreCalFile)
            {
                if ((1 == iNodeBRef) && this.m_htIgnoreCalFileValues.ContainsKey(8))
                {
                    dLoss = (double) this.m_htIgnoreCalFileValues[8];
                }
                else if ((2 == iNodeBRef) && this.m_htIgnoreCalFileValues.ContainsKey(13))
                {
                    dLoss = (double) this.m_htIgnoreCalFileValues[13];
                }
                // The override value is negated the same way as the table value below, so an
                // override of 3.5 returns -3.5.
                dLoss = -dLoss;
                DLSLogging.Trace("UMTS Rx Diversity path loss : frequency", SR8078CalibrationStepsEnum.CS8_WCDMA_DIVERSITY_5500_DL_CH2, Frequency);
                return dLoss;
            }
            // The cast truncates the frequency, so 2112.8 is looked up as 2112.
            dLoss = this.m_CalStore.GetLossFromTable(0x2e, (int) Frequency);
            dLoss = -dLoss;
            DLSLogging.Trace("UMTS Rx Diversity path loss : frequency", SR8078CalibrationStepsEnum.CS8_WCDMA_DIVERSITY_5500_DL_CH2, Frequency);
            return dLoss;
        }

        /// <summary>
        /// Picks a downlink loss in a fixed order. Ignore-cal-file overrides come first, then the
        /// 3420 DBB case, then the RF interconnect panel case, and finally a choice by m_TCUPath.
        /// The first branch that applies returns.
        /// </summary>
        private double LookupUMTSDownlinkLoss(int Frequency, bool IsDiversity, bool IsPrimaryCell)
        {
            double dLoss = 0.0;
            // These counts run from 0 to 2 for SR5500 and from 0 to 1 for VR5, and they steer the
            // override and RF panel branches below.
            int iNumberOfSR5500 = 0;
            int iNumberOfVR5 = 0;
            if (this.IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1])
            {
                iNumberOfSR5500++;
            }
            if (this.IsInstrumentPresent[AvailableInstrumentEnum.SR5500_2])
            {
                iNumberOfSR5500++;
            }
            if (this.IsInstrumentPresent[AvailableInstrumentEnum.VR5_1])
            {
                iNumberOfVR5++;
            }
            DLSMain.InstrumentAPITrace("LookupUMTSDownlinkLoss:m_bIgnoreCalFile:" + this.m_bIgnoreCalFile.ToString());
            DLSMain.InstrumentAPITrace("LookupUMTSDownlinkLoss:SR5500Count:" + iNumberOfSR5500.ToString());
            if (this.m_bIgnoreCalFile)
            {
                // The override table is used in only two cases: no SR5500 with the RF interconnect
                // panel present, or at least one SR5500 with neither the panel nor an SR8078.
                // Every other instrument mix returns 0.0 in ignore mode.
                if (((0 != iNumberOfSR5500) || !this.IsInstrumentPresent[AvailableInstrumentEnum.RF_Interconnect_Panel]) && ((1 > iNumberOfSR5500) || (this.IsInstrumentPresent[AvailableInstrumentEnum.RF_Interconnect_Panel] || this.IsInstrumentPresent[AvailableInstrumentEnum.SR8078])))
                {
                    return 0.0;
                }
                double Loss = 0.0;
                DLSMain.InstrumentAPITrace("LookupUMTSDownlinkLoss:IsPrimaryCell:" + IsPrimaryCell.ToString());
                DLSMain.InstrumentAPITrace("LookupUMTSDownlinkLoss:IsDiversity:" + IsDiversity.ToString());
                // The four cell and diversity combinations exclude each other and map to keys 7,
                // 8, 12 and 13. A missing key leaves 0. Unlike the table paths, this value is
                // returned without negation.
                if (((IsPrimaryCell && !IsDiversity) && this.m_htIgnoreCalFileValues.ContainsKey(7)))
                {
                    Loss = (double) this.m_htIgnoreCalFileValues[7];
                }
                if ((IsPrimaryCell && IsDiversity) && this.m_htIgnoreCalFileValues.ContainsKey(8))
                {
                    Loss = (double) this.m_htIgnoreCalFileValues[8];
                }
                if (((!IsPrimaryCell && !IsDiversity) && this.m_htIgnoreCalFileValues.ContainsKey(12)))
                {
                    Loss = (double) this.m_htIgnoreCalFileValues[12];
                }
                if ((!IsPrimaryCell && IsDiversity) && this.m_htIgnoreCalFileValues.ContainsKey(13))
                {
                    Loss = (double) this.m_htIgnoreCalFileValues[13];
                }
                DLSMain.InstrumentAPITrace("LookupUMTSDownlinkLoss:dLoss:" + Loss.ToString());
                return Loss;
            }
            // With a 3420 DBB present, only IsPrimaryCell picks the calibration step. IsDiversity
            // is not consulted in this branch.
            if (this.Is3420DBBPresent)
            {
                SR8078CalibrationStepsEnum CS8_Step = SR8078CalibrationStepsEnum.Spare32;
                if (IsPrimaryCell)
                {
                    CS8_Step = SR8078CalibrationStepsEnum.E2010_WITH_SR5500_P20_P10;
                }
                else
                {
                    CS8_Step = SR8078CalibrationStepsEnum.SR3452_WITH_SR5500_P21_P10;
                }
                if (CS8_Step == SR8078CalibrationStepsEnum.Spare32)
                {
                    DLSMain.InstrumentAPITrace("GetLossFromTable", 0, CS8_Step, Frequency);
                    return 0.0;
                }
                DLSMain.InstrumentAPITrace("GetLossFromTable", CS8_Step, Frequency);
                // The enum value of the chosen step, cast to int, is the table selector that
                // GetLossFromTable uses.
                dLoss = this.m_CalStore.GetLossFromTable((int) CS8_Step, (int) Frequency);
                dLoss = -dLoss;
                DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
                return dLoss;
            }
            // With the RF interconnect panel present, the table is read only when there is no
            // SR5500 and no VR5. With any SR5500, or with a VR5 and no SR5500, the loss is 0.0.
            if (this.IsInstrumentPresent[AvailableInstrumentEnum.RF_Interconnect_Panel])
            {
                bool LoopCondition;
                SR8078CalibrationStepsEnum CS8_Step = SR8078CalibrationStepsEnum.Spare32;
                DLSMain.InstrumentAPITrace("LookupUMTSDownlinkLoss:RF_Interconnect_Panel");
                DLSMain.InstrumentAPITrace("LookupUMTSDownlinkLoss:RF_Interconnect_Panel:NetworkConfig:" + this.NetworkConfiguration.ToString());
                switch (iNumberOfSR5500)
                {
                    case 2:
                    case 1:
                        LoopCondition = false;
                        break;

                    default:
                        LoopCondition = iNumberOfVR5 < 1;
                        break;
                }
                if (!LoopCondition)
                {
                    dLoss = 0.0;
                }
                else
                {
                    // Inside this branch both instrument counts are zero, so only the
                    // NetworkConfiguration lists decide the step. Both lists pick CS8_RFIP_P3_P1.
                    // Any other configuration keeps Spare32, and the table is read with that step.
                    if (((this.NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_2UTRAN) || (this.NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_1UTRAN) || (this.NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN) || (this.NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN) || (this.NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN) || (this.NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_6UTRAN_4GSM)) && (iNumberOfSR5500 == 0))
                    {
                        CS8_Step = SR8078CalibrationStepsEnum.CS8_RFIP_P3_P1;
                    }
                    else if ((((((this.NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_1eNB_1GERAN) || (this.NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN)) || ((this.NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN_1GERAN) || (this.NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN))) || (this.NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_1eNB_1GERAN)) && (iNumberOfSR5500 == 0)) && (iNumberOfVR5 == 0))
                    {
                        CS8_Step = SR8078CalibrationStepsEnum.CS8_RFIP_P3_P1;
                    }
                    DLSMain.InstrumentAPITrace("Fading Input Loss : GetLossFromTable", CS8_Step, Frequency);
                    dLoss = this.m_CalStore.GetLossFromTable((int) CS8_Step, (int) Frequency);
                    dLoss = -dLoss;
                }
                DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
                return dLoss;
            }
            // This is reached only when there is no 3420 DBB and no RF interconnect panel. In
            // STANDALONE_MODE, SR3420 plus SR5500_1 alone (no SR5500_2, no SR8078) reads table
            // 0x22. SR3420 with both SR5500 units reads 0x2c. Any other mix reads table 4.
            switch (this.m_TCUPath)
            {
                case TCUPathConfigEnum.STANDALONE_MODE:
                    if (this.IsInstrumentPresent[AvailableInstrumentEnum.SR3420] && this.IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1] && !this.IsInstrumentPresent[AvailableInstrumentEnum.SR5500_2] && !this.IsInstrumentPresent[AvailableInstrumentEnum.SR8078])
                    {
                        dLoss = this.m_CalStore.GetLossFromTable(0x22, (int) Frequency);
                    }
                    else if (this.IsInstrumentPresent[AvailableInstrumentEnum.SR3420] && this.IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1] && this.IsInstrumentPresent[AvailableInstrumentEnum.SR5500_2])
                    {
                        dLoss = this.m_CalStore.GetLossFromTable(0x2c, (int) Frequency);
                    }
                    else
                    {
                        dLoss = this.m_CalStore.GetLossFromTable(4, (int) Frequency);
                    }
                    break;

                case TCUPathConfigEnum.SR8078_LTE_DEDICATED_MODE:
                case TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE:
                    dLoss = this.m_CalStore.GetLossFromTable(0x15, (int) Frequency);
                    break;

                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_1:
                    DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_1xRTT_NON_DUPLEX_DIVERSITY_P3_P11, Frequency);
                    dLoss = this.m_CalStore.GetLossFromTable(0x11, (int) Frequency);
                    break;

                default:
                    // Any other path throws, including SR8068_B500C_LTE_WITHOUT_FILTER, which
                    // LookupGPSLoss does accept.
                    throw new DLSException("Invalid UMTS TCU Path:", this.m_TCUPath);
            }
            // The single negation here covers every m_TCUPath case that did not throw.
            dLoss = -dLoss;
            DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss, this.m_TCUPath, Frequency);
            return dLoss;
        }

        /// <summary>
        /// Only SR8068_B500C_LTE_WITHOUT_FILTER gives a GPS loss, read from table 30 and returned
        /// without negation, so its sign convention differs from the UMTS lookups. The three SR8078
        /// and standalone paths throw with their own message, and every other path throws a generic
        /// one.
        /// </summary>
        private double LookupGPSLoss(int Frequency)
        {
            double dLoss = 0.0;
            switch (this.m_TCUPath)
            {
                case TCUPathConfigEnum.STANDALONE_MODE:
                case TCUPathConfigEnum.SR8078_LTE_DEDICATED_MODE:
                case TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE:
                    throw new DLSException("GPS Loss not supported for the SR8078 Paths");

                case TCUPathConfigEnum.SR8068_B500C_LTE_WITHOUT_FILTER:
                    dLoss = this.m_CalStore.GetLossFromTable(30, (int) Frequency);
                    break;

                default:
                    throw new DLSException("Errror in LookupGPSLoss: Invalid TCU Path:", this.m_TCUPath);
            }
            DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
            return dLoss;
        }

        /// <summary>
        /// Builds a new WiFiInstument on each call and registers it under
        /// INSTRUMENT_WIFI_SIMULATOR. Any failure in construction or Add is wrapped in
        /// DLSException, so the method returns true or throws and never returns false.
        /// </summary>
        private bool Enable5700()
        {
            bool enabled = false;
            try
            {
                DLSMain.InstrumentAPITrace("Adding GNS5700 to B-Series Platform instrument configuration");
                Instruments.WiFiInstument objWiFiInstrument = new Instruments.WiFiInstument(this.m_DLSRef);
                base.m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR, objWiFiInstrument);
                enabled = true;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return enabled;
        }

        /// <summary>
        /// Removes the Wi-Fi simulator entry by key. Any exception is rethrown wrapped in
        /// DLSException.
        /// </summary>
        private void Disable5700()
        {
            try
            {
                DLSMain.InstrumentAPITrace("Deleting GNS5700 from B-Series Platform instrument configuration");
                base.m_Instruments.Remove(DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR);
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// In VALIDATION_MODE this returns false before touching m_Instruments. Otherwise the GNSS
        /// field is created only once and reused, so repeated enable and disable cycles register
        /// the same GNSSInstrument object.
        /// </summary>
        private bool EnableSimGEN()
        {
            bool enabled = false;
            try
            {
                DLSMain.InstrumentAPITrace("Adding GSS6700 to B-Series Platform instrument configuration");
                if (this.m_DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    DLSLogging.Trace("Not instantiating any HLTS objects if instrument software not present");
                    // This early return sits inside the try block, so it skips the Add and leaves
                    // the instrument collection unchanged.
                    return false;
                }
                if (this.GNSS == null)
                {
                    this.GNSS = new GNSSInstrument(this.m_DLSRef);
                }
                base.m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN, this.GNSS);
                enabled = true;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return enabled;
        }

        private void DisableSimGEN()
        {
            try
            {
                DLSMain.InstrumentAPITrace("Deleting GSS6700 from B-Series Platform instrument configuration");
                // Only the collection entry is removed. The GNSS field keeps its object, and the
                // next EnableSimGEN registers that object again.
                base.m_Instruments.Remove(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// Creates an SSEPositionServer held as a PositionServerInstrument and registers it under
        /// INSTRUMENT_POSITION_SERVER. It returns true or throws a wrapped DLSException.
        /// </summary>
        private bool EnablePOSSERVER()
        {
            bool enabled = false;
            try
            {
                DLSMain.InstrumentAPITrace("Adding Position Server to B-Series Platform instrument configuration");
                PositionServerInstrument objPOSSERVInstrument = new SSEPositionServer(this.m_DLSRef);
                base.m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_POSITION_SERVER, objPOSSERVInstrument);
                enabled = true;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return enabled;
        }

        private void DisablePOSSERVER()
        {
            try
            {
                DLSMain.InstrumentAPITrace("Deleting Position Server from B-Series Platform instrument configuration");
                base.m_Instruments.Remove(DLSMain.SupportedInstruments.INSTRUMENT_POSITION_SERVER);
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// Creates a new GSSRPSInstrument on each call and adds it under INSTRUMENT_GSSRPS.
        /// Failures come back as DLSException.
        /// </summary>
        private bool EnableRPS()
        {
            bool enabled = false;
            try
            {
                DLSMain.InstrumentAPITrace("Adding GSSRPS to B-Series Platform instrument configuration");
                GSSRPSInstrument objGSSRPSInstrument = new GSSRPSInstrument(this.m_DLSRef);
                base.m_Instruments.Add(DLSMain.SupportedInstruments.INSTRUMENT_GSSRPS, objGSSRPSInstrument);
                enabled = true;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return enabled;
        }

        /// <summary>
        /// Removes the INSTRUMENT_GSSRPS entry. Any exception is wrapped in DLSException.
        /// </summary>
        private void DisableRPS()
        {
            try
            {
                DLSMain.InstrumentAPITrace("Deleting GNS5700 from B-Series Platform instrument configuration");
                base.m_Instruments.Remove(DLSMain.SupportedInstruments.INSTRUMENT_GSSRPS);
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// The presence check reads the selected platform held by m_DLSRef, casting it to
        /// C8100_BSeries or C8100_BAndQSeries according to m_PlatformType. If E2010S_NE is absent
        /// there, the method logs a warning and returns true without sending anything. For any
        /// other platform type the check is skipped.
        /// </summary>
        public bool ConfigureCN_PCSCFAddresses(string PCSCF_IPv6Addr_1, string PCSCF_IPv6Addr_2, string PCSCF_IPv6Addr_3)
        {
            bool bResult = false;
            DLSMain.InstrumentAPITrace("UMTS_ONLY: Checking E2010S_NE presence");
            if (((((int)this.m_DLSRef.m_PlatformType == (int)DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                && !((C8100_BSeries)this.m_DLSRef.SelectedPlaform).IsInstrumentPresent[AvailableInstrumentEnum.E2010S_NE])
                || ((this.m_DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_COMBINED)
                    && !((C8100_BAndQSeries)this.m_DLSRef.SelectedPlaform).IsInstrumentPresent[AvailableInstrumentEnum.E2010S_NE])))
            {
                DLSMain.InstrumentAPITrace("UMTS_ONLY: Warning - Unable to configure PCSCF Addresses, Instrument not present");
                return true;
            }

           // If the entry is not a CeAirAccess, this explicit cast throws InvalidCastException.
           // The emulator's own result is then returned unchanged.
           CeAirAccess objE2010NE=(CeAirAccess)this.m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            bResult = objE2010NE.ConfigureCN_PCSCFAddresses(PCSCF_IPv6Addr_1, PCSCF_IPv6Addr_2, PCSCF_IPv6Addr_3);
            return bResult;
        }

        /// <summary>
        /// Performs no presence check, unlike the other overload. The address type is converted to
        /// eAAPCSCFAddressTypeEnum by its numeric value, so the two enums must share underlying
        /// values for the right type to arrive.
        /// </summary>
        public bool ConfigureCN_PCSCFAddresses(PCSCFAddressTypeEnum PCSCFAddressType, string PCSCF_IPv6Addr_1, string PCSCF_IPv6Addr_2, string PCSCF_IPv6Addr_3)
        {
            bool bResult = false;
            CeAirAccess objE2010NE = (CeAirAccess)this.m_Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            bResult = objE2010NE.ConfigureCN_PCSCFAddresses((eAirAccessInterfaces.eAAPCSCFAddressTypeEnum)PCSCFAddressType, PCSCF_IPv6Addr_1, PCSCF_IPv6Addr_2, PCSCF_IPv6Addr_3);
            return bResult;
        }
    }
}
