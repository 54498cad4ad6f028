/*
 * Works out the RF path loss to apply for fader inputs and CDMA uplinks on this platform, from a
 * calibration table or from fixed override values. Each lookup first checks m_bIgnoreCalFile and,
 * when it is set, may return a value from m_htIgnoreCalFileValues, selected by integer key from
 * cell role, diversity and technology. Otherwise it chooses a calibration step or table index from
 * the instruments present, NetworkConfiguration, m_TCUPath or the duplex settings. It then reads
 * m_CalStore.GetLossFromTable at the given frequency and returns the negated result, while
 * override values come back as stored. When no step applies, the lookups return zero rather than
 * throwing, apart from the instrument-presence checks in the WCDMA and LTE lookups.
 */
using System;
using static DevelopmentLibraryServices.Instruments.CeAirAccess;
using System.IO;

namespace DevelopmentLibraryServices.Platforms
{
    public partial class C8100_BSeries : BasePlatform
    {
        #region Private Methods
        /// <summary>
        /// Returns the WCDMA fader input loss for a primary or secondary cell, on the main or
        /// diversity path. An override value wins when the cal file is ignored. Otherwise the loss
        /// is read from the calibration table, but only when an RF interconnect panel is present;
        /// without one the result is zero.
        /// </summary>
        private double LookupWCDMAFaderInputLossRFIP(int Frequency, bool IsDiversity, bool IsPrimaryCell)
        {
            double dLoss = 0.0;
            SR8078CalibrationStepsEnum enmCalibrationStep = SR8078CalibrationStepsEnum.Spare32;
            DLSMain.InstrumentAPITrace("LookupWCDMAFaderInputLossRFIP:m_bIgnoreCalFile:" + m_bIgnoreCalFile.ToString());

            // In override mode a stored value is used only if it is non-zero. A zero or missing
            // value falls through to the calibration-table path below, even though the flag is
            // set.
            if (m_bIgnoreCalFile == true)
            {
                dLoss = 0;
                DLSMain.InstrumentAPITrace("LookupWCDMAFaderInputLossRFIP:IsPrimaryCell:" + IsPrimaryCell.ToString());
                DLSMain.InstrumentAPITrace("LookupWCDMAFaderInputLossRFIP:IsDiversity:" + IsDiversity.ToString());


                int iCount = 0;
                // With VR5_1 present, override mode returns 0.0 before any stored value is
                // consulted, so keys 7, 8, 12 and 13 have no effect on that setup.
                if (IsInstrumentPresent[AvailableInstrumentEnum.VR5_1])
                {
                    iCount++;
                }
                if (iCount > 0)
                {
                    return 0.0;
                }

                // Keys 7 and 8 cover the primary cell without and with diversity. The two
                // conditions are exclusive, so at most one of them assigns.
                if (IsPrimaryCell == true && IsDiversity == false)
                    if (m_htIgnoreCalFileValues.ContainsKey(7))
                        dLoss = (double)m_htIgnoreCalFileValues[7];
                if ((IsPrimaryCell == true) && (IsDiversity == true))
                    if (m_htIgnoreCalFileValues.ContainsKey(8))
                        dLoss = (double)m_htIgnoreCalFileValues[8];

                // Key 12 applies to any secondary cell. Key 13 is checked afterwards for a
                // diversity secondary cell, so it replaces key 12 when both exist. For example,
                // with 12=2.0 and 13=3.5 a diversity secondary cell gets 3.5.
                if (IsPrimaryCell == false)
                    if (m_htIgnoreCalFileValues.ContainsKey(12))
                        dLoss = (double)m_htIgnoreCalFileValues[12];
                if ((IsPrimaryCell == false) && (IsDiversity == true))
                    if (m_htIgnoreCalFileValues.ContainsKey(13))
                        dLoss = (double)m_htIgnoreCalFileValues[13];

                // The override is returned as stored, without the sign flip that the table path
                // applies before returning.
                if (dLoss != 0)
                {
                    DLSMain.InstrumentAPITrace("LookupWCDMAFaderInputLossRFIP:dLoss:" + dLoss.ToString());
                    return dLoss;
                }

            }

            // The method throws only when SR5500_1 and VR5_1 are both absent. SR5500_2 alone does
            // not satisfy this check, although it is counted below.
            if (!IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1] && !IsInstrumentPresent[AvailableInstrumentEnum.VR5_1])
                throw new DLSException("both SR5500 and VR5 are not present.");
            
            // Without the interconnect panel, control reaches the final else, which returns dLoss.
            // At that point dLoss is still zero, because any non-zero override has already been
            // returned.
            if (IsInstrumentPresent[AvailableInstrumentEnum.RF_Interconnect_Panel])
            {                
                // SR5500_Count can be 0 to 2 and VR5_Count 0 or 1. These counts, together with
                // NetworkConfiguration, pick the branch below.
                int iSR5500_Count = 0, iVR5_Count = 0;
                if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1])
                {
                    iSR5500_Count++;
                }
                if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_2])
                {
                    iSR5500_Count++;
                }
                if (IsInstrumentPresent[AvailableInstrumentEnum.VR5_1])
                {
                    iVR5_Count++;
                }

                DLSMain.InstrumentAPITrace("LookupWCDMAFaderInputLoss:RF_Interconnect_Panel");
                DLSMain.InstrumentAPITrace("LookupWCDMAFaderInputLoss:RF_Interconnect_Panel:NetworkConfig:" + NetworkConfiguration.ToString());
                DLSMain.InstrumentAPITrace("LookupWCDMAFaderInputLoss:RF_Interconnect_Panel:Diversity:" + IsDiversity.ToString());
                DLSMain.InstrumentAPITrace("LookupWCDMAFaderInputLoss:RF_Interconnect_Panel:SR5500Count:" + iSR5500_Count.ToString());
                DLSMain.InstrumentAPITrace("LookupWCDMAFaderInputLoss:RF_Interconnect_Panel:VR5Count:" + iVR5_Count.ToString());
                DLSMain.InstrumentAPITrace("LookupWCDMAFaderInputLoss:RF_Interconnect_Panel:IsPrimaryCell:" + IsPrimaryCell.ToString());

                // The branches are tested in order and the first match wins. For example,
                // 1eNB_1UTRAN with only SR5500_1 gives a count of 1, so this branch, which needs
                // 2, fails; the generic SR5500 branch further down then picks CH1 or CH2 by cell
                // role.
                if (NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN && iSR5500_Count == 2 && iVR5_Count == 0)
                {
                    if (!IsDiversity)
                        enmCalibrationStep = SR8078CalibrationStepsEnum.CS8_RFIP_P3_P1_UMTS_5500_CH1_OUT;
                    else
                        enmCalibrationStep = SR8078CalibrationStepsEnum.CS8_RFIP_P7_P10;
                }
                else if (NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN && iSR5500_Count >= 1 && iVR5_Count == 0)
                {
                    // Only the cell role matters in the 2eNB_2UTRAN branch; IsDiversity does not
                    // change the step.
                    if (IsPrimaryCell)
                        enmCalibrationStep = SR8078CalibrationStepsEnum.CS8_RFIP_P3_P1_UMTS_5500_CH1_OUT;
                    else
                        enmCalibrationStep = SR8078CalibrationStepsEnum.CS8_RFIP_P3_P1_UMTS_5500_CH2_OUT;
                }
                else if (iVR5_Count > 0 &&
                            (NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN == NetworkConfiguration ||
                            NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN == NetworkConfiguration ||
                            NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN == NetworkConfiguration ||
                            NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN == NetworkConfiguration ||
                            NetworkConfigurationEnum.NetworkConfig_2UTRAN == NetworkConfiguration ||
                            NetworkConfigurationEnum.NetworkConfig_1UTRAN == NetworkConfiguration)
                        )
                {
                    // In the VR5 branch, cell role and diversity together pick one of four RFIP2
                    // steps. This branch is reached only when the network configuration is one of
                    // the six listed ones.
                    if (IsPrimaryCell)
                    {
                        // For the primary cell, the main path takes the RFIP2 P7 to RFIP1 P10 step
                        // and the diversity path takes the RFIP2 P3 to P1 step.
                        if (!IsDiversity)
                            enmCalibrationStep = SR8078CalibrationStepsEnum.CS8_RFIP2_P7_RFIP1_P10_CDMA;
                        else
                            enmCalibrationStep = SR8078CalibrationStepsEnum.CS8_RFIP2_P3_RFIP2_P1;
                    }
                    else
                    {
                        // For the secondary cell, the main path takes the RFIP2 P6 step and the
                        // diversity path takes the RFIP2 P2 step.
                        if (!IsDiversity)
                            enmCalibrationStep = SR8078CalibrationStepsEnum.CS8_RFIP2_P6_RFIP1_P10_CDMA;
                        else
                            enmCalibrationStep = SR8078CalibrationStepsEnum.CS8_RFIP2_P2_RFIP2_P1;
                    }
                }
                else if (iSR5500_Count >= 1 && iVR5_Count == 0)
                {
                    // This catch-all SR5500 branch applies to any configuration not matched above,
                    // provided no VR5 is counted.
                    if (IsPrimaryCell)
                        enmCalibrationStep = SR8078CalibrationStepsEnum.CS8_RFIP_P3_P1_UMTS_5500_CH1_OUT;
                    else
                        enmCalibrationStep = SR8078CalibrationStepsEnum.CS8_RFIP_P3_P1_UMTS_5500_CH2_OUT;
                }
                else if (iVR5_Count > 0 && NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_6UTRAN_4GSM && IsInstrumentPresent[AvailableInstrumentEnum.Agilent8960])
                {
                    // This step is chosen only for VR5 with 6UTRAN_4GSM and an Agilent8960
                    // present. Cell role and diversity are not considered here.
                    enmCalibrationStep = SR8078CalibrationStepsEnum.CS8_RFIP_P7_P10;
                }

                // Spare32 is the unset marker from the declaration. Any combination that no branch
                // matched returns zero loss here instead of raising an error.
                if (enmCalibrationStep == SR8078CalibrationStepsEnum.Spare32)
                {                    
                    DLSMain.InstrumentAPITrace("GetLossFromTable", 0, enmCalibrationStep, Frequency);
                    return 0.0;
                }
                else
                {                    
                    DLSMain.InstrumentAPITrace("GetLossFromTable", enmCalibrationStep, Frequency);
                    // The step enum is cast to an int to serve as the table index, and the
                    // frequency is passed through unchanged.
                    dLoss = m_CalStore.GetLossFromTable((int)enmCalibrationStep, Frequency);
                    // The table value is negated before it is returned. For example, a stored 4.2
                    // becomes -4.2.
                    dLoss = -dLoss;
                    DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
                    return (dLoss);
                }
            }
            else
            {
                // Reached only without an RF interconnect panel, where the result is 0.0.
                return dLoss;
            }
        }

        /// <summary>
        /// Returns the LTE fader input loss. Override mode uses keys 0, 1, 3 and 4. Otherwise the
        /// table step depends only on diversity, so primary and secondary cells read the same table
        /// entry.
        /// </summary>
        private double LookupLTEFaderInputLoss(int Frequency, bool IsDiversity, bool IsPrimaryCell)
        {
            double dLoss = 0.0;
            SR8078CalibrationStepsEnum enmCalibrationStep = SR8078CalibrationStepsEnum.Spare32;
            DLSMain.InstrumentAPITrace("LookupLTEFaderInputLoss:m_bIgnoreCalFile:" + m_bIgnoreCalFile.ToString());

            // As in the WCDMA lookup, a zero or missing override falls through to the table
            // lookup.
            if (m_bIgnoreCalFile == true)
            {
                dLoss = 0;
                DLSMain.InstrumentAPITrace("LookupLTEFaderInputLoss:IsPrimaryCell:" + IsPrimaryCell.ToString());
                DLSMain.InstrumentAPITrace("LookupLTEFaderInputLoss:IsDiversity:" + IsDiversity.ToString());

                // The four key checks cover the four cell-role and diversity combinations and are
                // mutually exclusive: primary uses 0 and 1, secondary uses 3 and 4.
                if (IsPrimaryCell == true && IsDiversity == false)
                    if (m_htIgnoreCalFileValues.ContainsKey(0))
                        dLoss = (double)m_htIgnoreCalFileValues[0];
                if (IsPrimaryCell == false && IsDiversity == false)
                    if (m_htIgnoreCalFileValues.ContainsKey(3))
                        dLoss = (double)m_htIgnoreCalFileValues[3];

                if ((IsPrimaryCell == true) && (IsDiversity == true))
                    if (m_htIgnoreCalFileValues.ContainsKey(1))
                        dLoss = (double)m_htIgnoreCalFileValues[1];
                if ((IsPrimaryCell == false) && (IsDiversity == true))
                    if (m_htIgnoreCalFileValues.ContainsKey(4))
                        dLoss = (double)m_htIgnoreCalFileValues[4];

                // A non-zero override is returned unnegated.
                if (dLoss != 0)
                {
                    DLSMain.InstrumentAPITrace("LookupLTEFaderInputLoss:dLoss:" + dLoss.ToString());
                    return dLoss;
                }

            }

            // SR5500_1 must be present before any table read; without it the method throws even
            // when override mode is set but has no usable value.
            if (!IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1])
                throw new DLSException("SR5500 is not present.");
                        
            // The main path reads the IRAT fader P24 to P10 step, and the diversity path reads the
            // dedicated TCU path P24 to P12 step.
            if (!IsDiversity)
                enmCalibrationStep = SR8078CalibrationStepsEnum.E2010_IRAT_MODE_WITH_FADER_P24_P10;
            else
                enmCalibrationStep = SR8078CalibrationStepsEnum.E2010_DEDICATED_TCU_PATH_MODE_WITH_FADER_P24_P12;

            if (enmCalibrationStep == SR8078CalibrationStepsEnum.Spare32)
            {
                DLSMain.InstrumentAPITrace("GetLossFromTable", 0, enmCalibrationStep, Frequency);
                return 0.0;
            }
            else
            {
                DLSMain.InstrumentAPITrace("Fading Input Loss : GetLossFromTable", enmCalibrationStep, Frequency);
                // The step enum value is cast to an int to give the table index.
                dLoss = m_CalStore.GetLossFromTable((int)enmCalibrationStep, Frequency);
                // The table value is returned negated, matching the other table-backed lookups.
                dLoss = -dLoss;
                DLSMain.InstrumentAPITrace("Input Path Loss found to be ", dLoss);
                return (dLoss);
            }            
        }

        /// <summary>
        /// Returns the fader input loss for the 8960 path. A table entry exists only for the main
        /// path; a diversity request returns an override value or zero. No instrument presence is
        /// checked here.
        /// </summary>
        public double Lookup8960FaderInputLoss(int Frequency, bool IsDiversity)
        {
            double dLoss = 0.0;
            SR8078CalibrationStepsEnum enmCalibrationStep = SR8078CalibrationStepsEnum.Spare32;
            DLSMain.InstrumentAPITrace("Lookup8960FaderInputLoss:m_bIgnoreCalFile:" + m_bIgnoreCalFile.ToString());

            // In override mode only diversity requests can pick up a value. A main-path request
            // always falls through to the table.
            if (m_bIgnoreCalFile == true)
            {
                dLoss = 0;
                DLSMain.InstrumentAPITrace("Lookup8960FaderInputLoss:IsDiversity:" + IsDiversity.ToString());

                // Keys 1 and 4 are both read for diversity, with key 4 checked last, so it wins
                // when both are present. For example, 1=2.5 and 4=3.0 return 3.0.
                if (IsDiversity == true)
                    if (m_htIgnoreCalFileValues.ContainsKey(1))
                        dLoss = (double)m_htIgnoreCalFileValues[1];
                if (IsDiversity == true)
                    if (m_htIgnoreCalFileValues.ContainsKey(4))
                        dLoss = (double)m_htIgnoreCalFileValues[4];
                
                // A zero or missing override falls through. For diversity, that leads to the
                // Spare32 case below and a result of zero.
                if (dLoss != 0)
                {
                    DLSMain.InstrumentAPITrace("Lookup8960FaderInputLoss:dLoss:" + dLoss.ToString());
                    return dLoss;
                }
            }            
            // The step is set only for the main path; a diversity request leaves it at Spare32.
            if (!IsDiversity)
                enmCalibrationStep = SR8078CalibrationStepsEnum.CS8_RFIP_P8_P10;

            // A diversity request reaches this case and returns 0.0 without a table read.
            if (enmCalibrationStep == SR8078CalibrationStepsEnum.Spare32)
            {
                DLSMain.InstrumentAPITrace("GetLossFromTable", 0, enmCalibrationStep, Frequency);
                return 0.0;
            }
            else
            {
                DLSMain.InstrumentAPITrace("Fading Input Loss : GetLossFromTable", enmCalibrationStep, Frequency);
                // The table value is read with the step cast to an index and then negated.
                dLoss = m_CalStore.GetLossFromTable((int)enmCalibrationStep, Frequency);
                dLoss = -dLoss;
                DLSMain.InstrumentAPITrace("Input Path Loss found to be ", dLoss);
                return (dLoss);
            }            
        }

        /// <summary>
        /// Returns the CDMA uplink loss for the current m_TCUPath, choosing the table by
        /// technology. IsDiversity and Frequency do not affect which entry is chosen, only the
        /// frequency read from it.
        /// </summary>
        internal double LookupCDMAUplinkLoss(PlatformTechnologyModeEnum Technology, int Frequency, bool IsDiversity, bool IsPrimaryCell)
        {
            double dLoss = 0.0;
            SR8078CalibrationStepsEnum enmCalibrationStep = SR8078CalibrationStepsEnum.Spare32;
            double dIgnoreLoss = 0;
            // In override mode, key 11 is used only for a primary EVDO cell. Every other case,
            // including a primary EVDO cell without key 11, tries key 16. A missing key falls
            // through to the table.
            if (m_bIgnoreCalFile == true)
            {
                // Unlike the fader lookups, a present override is returned even if its value is
                // zero.
                if (IsPrimaryCell == true && m_htIgnoreCalFileValues.ContainsKey(11) && Technology == PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_EVDO)
                {
                    if (m_htIgnoreCalFileValues.Contains(11))
                    {
                        dIgnoreLoss = (double)m_htIgnoreCalFileValues[11];
                        DLSMain.InstrumentAPITrace("First_DOUplink:m_bIgnoreCalFile:Loss for First_DOUplink Cell:" + dIgnoreLoss.ToString());
                        return dIgnoreLoss;
                    }
                }
                else
                {
                    // Key 16 is the shared uplink override for 1X, for secondary cells and for
                    // primary EVDO cells that lack key 11.
                    if (m_htIgnoreCalFileValues.ContainsKey(16))
                    {
                        dIgnoreLoss = (double)m_htIgnoreCalFileValues[16];
                        DLSMain.InstrumentAPITrace("First_DOUplink:m_bIgnoreCalFile:Loss for First_CDMAUplink Cell:" + dIgnoreLoss.ToString());
                        return dIgnoreLoss;
                    }
                }
            }

            // Paths not listed leave dLoss at 0.0, so the method returns zero (negated zero)
            // without reading the table.
            switch (m_TCUPath)
            {
                case TCUPathConfigEnum.SR8078_LTE_DEDICATED_MODE:
                case TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_1:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_2:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_4:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_5:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_6:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_7:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_8:
                    // 1X reads index 17 and any other technology reads index 18. The trace names a
                    // calibration step, but the lookup passes a literal integer, so the code does
                    // not tie the two together.
                    if (Technology == PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X)
                    {
                        DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_1xRTT_NON_DUPLEX_DIVERSITY_P3_P11, Frequency);
                        // The index is passed as a literal integer rather than as the enum value
                        // named in the trace.
                        dLoss = m_CalStore.GetLossFromTable(17, Frequency);
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_1xRTT_NON_DUPLEX_DIVERSITY_P3_P10, Frequency);
                        dLoss = m_CalStore.GetLossFromTable(18, Frequency);
                    }
                    break;
            }
            // Table values are returned negated; an unmatched path gives negated zero, which
            // compares equal to 0.
            dLoss = -dLoss;
            DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
            return (dLoss);
        }

        /// <summary>
        /// Overload that takes a fractional frequency and explicit CDMA and LTE duplex modes plus
        /// an SR5500 flag. For the combined-mode and SVDO_CONFIG_6 paths, these inputs decide
        /// between table indexes 18 and 19, or zero when the combination is not supported.
        /// </summary>
        internal double LookupCDMAUplinkLoss(PlatformTechnologyModeEnum Technology, double dFrequency,
                                            CDMADuplexOptionsEnum SR3452_DuplexMode, LTEDuplexOptionsEnum E2010_DuplexMode,
                                            bool SR5500_Enabled)
        {
            double dLoss = 0.0;
            double dIgnoreLoss = 0;
            // Convert.ToInt32 rounds to the nearest integer, with halves going to the even
            // neighbour. For example, 1932.5 gives 1932 and 1933.5 gives 1934, and that value
            // indexes the table.
            int iFrequency = Convert.ToInt32(dFrequency);
            // The override rules differ from the int overload: key 11 applies to any EVDO cell
            // regardless of cell role, and everything else uses key 16.
            if (m_bIgnoreCalFile == true)
            {
                // A present key 11 is returned as stored, even if it is zero.
                if (m_htIgnoreCalFileValues.ContainsKey(11) && Technology == PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_EVDO)
                {
                    if (m_htIgnoreCalFileValues.Contains(11))
                    {
                        dIgnoreLoss = (double)m_htIgnoreCalFileValues[11];
                        DLSMain.InstrumentAPITrace("First_DOUplink:m_bIgnoreCalFile:Loss for First_DOUplink Cell:" + dIgnoreLoss.ToString());
                        return dIgnoreLoss;
                    }
                }
                else
                {
                    // Key 16 covers 1X and EVDO requests that lack key 11.
                    if (m_htIgnoreCalFileValues.ContainsKey(16))
                    {
                        dIgnoreLoss = (double)m_htIgnoreCalFileValues[16];
                        DLSMain.InstrumentAPITrace("First_DOUplink:m_bIgnoreCalFile:Loss for First_CDMAUplink Cell:" + dIgnoreLoss.ToString());
                        return dIgnoreLoss;
                    }
                }
            }
            // Unsupported duplex combinations only write a trace message. dLoss stays zero, so the
            // caller gets zero loss, not an exception.
            switch (m_TCUPath)
            {
                // In combined mode the LTE duplex mode is checked first, then the CDMA duplex
                // mode, then the SR5500 flag and technology.
                case TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE:
                    // With LTE in duplex mode, CDMA non-duplex reads index 19. CDMA duplex reads
                    // index 18 only for 1X without SR5500.
                    if (E2010_DuplexMode == LTEDuplexOptionsEnum.DUPLEX)
                    {
                        // CDMA non-duplex reads index 19 here regardless of technology or the
                        // SR5500 flag.
                        if (SR3452_DuplexMode == CDMADuplexOptionsEnum.NON_DUPLEX)
                        {
                            DLSMain.InstrumentAPITrace("[SR8078_LTE_COMBINED_MODE] GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_TXRX_DUPLEX_P4_P10, iFrequency);
                            dLoss = m_CalStore.GetLossFromTable(19, iFrequency);
                        }
                        else if (SR3452_DuplexMode == CDMADuplexOptionsEnum.DUPLEX)
                        {
                            // When CDMA is in duplex mode, index 18 is used only for 1X with
                            // SR5500 disabled. Any other technology, or SR5500 enabled, falls to
                            // the unsupported trace.
                            if ((SR5500_Enabled == false) && (Technology == PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X))
                            {
                                DLSMain.InstrumentAPITrace("[SR8078_LTE_COMBINED_MODE] GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_1xRTT_NON_DUPLEX_DIVERSITY_P3_P10, iFrequency);
                                dLoss = m_CalStore.GetLossFromTable(18, iFrequency);
                            }
                            else
                            {
                                // This combination is logged and leaves the loss at zero.
                                DLSMain.InstrumentAPITrace("[SR8078_LTE_COMBINED_MODE] can't support E2010_DuplexMode=DUPLEX" +
                                    ", SR3452_DuplexMode=" + SR3452_DuplexMode.ToString() +
                                    ", SR5500_Enabled=" + SR5500_Enabled.ToString() +
                                    ", Technology=" + Technology.ToString()
                                    );
                            }
                        }
                    }
                    else if (E2010_DuplexMode == LTEDuplexOptionsEnum.NON_DUPLEX)
                    {
                        // With LTE non-duplex, SR5500 must be enabled. CDMA duplex then reads
                        // index 18 and CDMA non-duplex reads index 19; with SR5500 disabled the
                        // combination is unsupported.
                        if ((SR3452_DuplexMode == CDMADuplexOptionsEnum.DUPLEX) && (SR5500_Enabled == true))
                        {
                            DLSMain.InstrumentAPITrace("[SR8078_LTE_COMBINED_MODE] GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_1xRTT_NON_DUPLEX_DIVERSITY_P3_P10, iFrequency);
                            dLoss = m_CalStore.GetLossFromTable(18, iFrequency);
                        }
                        else if ((SR3452_DuplexMode == CDMADuplexOptionsEnum.NON_DUPLEX) && (SR5500_Enabled == true))
                        {
                            DLSMain.InstrumentAPITrace("[SR8078_LTE_COMBINED_MODE] GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_TXRX_DUPLEX_P4_P10, iFrequency);
                            dLoss = m_CalStore.GetLossFromTable(19, iFrequency);
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("[SR8078_LTE_COMBINED_MODE] can't support E2010_DuplexMode=NON_DUPLEX" +
                                ", SR3452_DuplexMode=" + SR3452_DuplexMode.ToString() +
                                ", SR5500_Enabled=" + SR5500_Enabled.ToString() +
                                ", Technology=" + Technology.ToString()
                                );
                        }
                    }
                    break;
                // SVDO_CONFIG_6 supports only LTE duplex. Unlike combined mode, the 1X,
                // CDMA-duplex, SR5500-disabled case reads index 19 here, not 18.
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_6:
                    if (E2010_DuplexMode == LTEDuplexOptionsEnum.DUPLEX)
                    {
                        // Either CDMA non-duplex, or CDMA duplex with 1X and SR5500 disabled,
                        // selects index 19. Anything else is logged as unsupported.
                        if (SR3452_DuplexMode == CDMADuplexOptionsEnum.NON_DUPLEX || (SR3452_DuplexMode == CDMADuplexOptionsEnum.DUPLEX && SR5500_Enabled == false && Technology == PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X))
                        {
                            DLSMain.InstrumentAPITrace("[SR8078_SVDO_CONFIG_6] GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_TXRX_DUPLEX_P4_P10, iFrequency);
                            dLoss = m_CalStore.GetLossFromTable(19, iFrequency);
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("[SR8078_SVDO_CONFIG_6] can't support E2010_DuplexMode=" + E2010_DuplexMode.ToString(),
                                                          ", SR3452_DuplexMode=" + SR3452_DuplexMode.ToString() +
                                                          ", SR5500_Enabled=" + SR5500_Enabled.ToString() +
                                                          ", Technology=" + Technology.ToString()
                                                          );
                        }
                    }
                    else if (E2010_DuplexMode == LTEDuplexOptionsEnum.NON_DUPLEX)
                    {
                        // LTE non-duplex on this path gives zero loss after the trace message.
                        DLSMain.InstrumentAPITrace("[SR8078_SVDO_CONFIG_6] can't support E2010_DuplexMode=NON_DUPLEX");
                    }
                    break;
                // The remaining listed paths ignore the duplex arguments and choose by technology
                // alone: 1X reads index 17 and the others read index 18.
                case TCUPathConfigEnum.SR8078_LTE_DEDICATED_MODE:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_1:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_2:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_4:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_5:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_7:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_8:
                    // The same choice as in the int overload, but applied to the rounded
                    // frequency.
                    if (Technology == PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X)
                    {
                        DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_1xRTT_NON_DUPLEX_DIVERSITY_P3_P11, iFrequency);
                        dLoss = m_CalStore.GetLossFromTable(17, iFrequency);
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_1xRTT_NON_DUPLEX_DIVERSITY_P3_P10, iFrequency);
                        dLoss = m_CalStore.GetLossFromTable(18, iFrequency);
                    }
                    break;
            }
            // The loss is negated as in the other lookups; unlisted paths and unsupported
            // combinations return zero.
            dLoss = -dLoss;
            DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
            return (dLoss);
        }

        /// <summary>
        /// Returns the CDMA fader loss for the current m_TCUPath. Override mode uses key 9 for a
        /// primary 1X cell and key 10 for secondary cells. The table choice depends on the path and
        /// the instance's CDMADuplexMode, not on the arguments.
        /// </summary>
        private double LookupCDMAFaderLoss(PlatformTechnologyModeEnum Technology, int Frequency, bool IsDiversity, bool IsPrimaryCell)
        {
            double dLoss = 0.0;
            SR8078CalibrationStepsEnum enmCalibrationStep = SR8078CalibrationStepsEnum.Spare32;
            DLSMain.InstrumentAPITrace("LookupCDMALoss:m_bIgnoreCalFile:" + m_bIgnoreCalFile.ToString());
            DLSMain.InstrumentAPITrace("LookupCDMALoss:Technology:" + Technology.ToString());
            DLSMain.InstrumentAPITrace("LookupCDMALoss:Frequency:" + Frequency.ToString());
            DLSMain.InstrumentAPITrace("LookupCDMALoss:IsDiversity:" + IsDiversity.ToString());
            DLSMain.InstrumentAPITrace("LookupCDMALoss:IsPrimaryCell:" + IsPrimaryCell.ToString());


            // A primary EVDO cell matches neither override key and always falls through to the
            // table path.
            if (m_bIgnoreCalFile == true)
            {
                dLoss = 0;

                // Key 9 is used only when all three conditions hold: primary cell, key present and
                // 1X technology. A present zero value is still returned.
                if (IsPrimaryCell == true && m_htIgnoreCalFileValues.ContainsKey(9) && Technology == PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X)
                {
                    dLoss = (double)m_htIgnoreCalFileValues[9];
                    DLSMain.InstrumentAPITrace("LookupCDMALoss:m_bIgnoreCalFile:Loss for 1xBTS Cell:" + dLoss.ToString());
                    return dLoss;
                }
                else if (m_htIgnoreCalFileValues.ContainsKey(10) && IsPrimaryCell == false)
                {
                    // Key 10 covers any secondary cell regardless of technology.
                    dLoss = (double)m_htIgnoreCalFileValues[10];
                    DLSMain.InstrumentAPITrace("LookupCDMALoss:m_bIgnoreCalFile:Loss for EVDO Cell:" + dLoss.ToString());
                    return dLoss;
                }
                else if (dLoss != 0)
                {
                    DLSMain.InstrumentAPITrace("LookupCDMALoss:dLoss:" + dLoss.ToString());
                    return dLoss;
                }
            }

            DLSMain.InstrumentAPITrace("LookupCDMAFaderLoss:m_bIgnoreCalFile:" + m_bIgnoreCalFile.ToString());
            // Paths not listed leave the loss at zero, and nothing is read from the table.
            switch (m_TCUPath)
            {
                case TCUPathConfigEnum.SR8078_LTE_DEDICATED_MODE:
                case TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_2:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_4:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_5:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_6:
                    // The choice here reads the CDMADuplexMode property rather than a parameter,
                    // so that property must be set before the call. Duplex reads index 19;
                    // anything else reads index 31.
                    if (this.CDMADuplexMode == CDMADuplexOptionsEnum.DUPLEX)
                    {
                        DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_TXRX_DUPLEX_P4_P10, Frequency);
                        dLoss = m_CalStore.GetLossFromTable(19, Frequency);
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_1xRTT_PRIMARY_P21_P10, Frequency);
                        dLoss = m_CalStore.GetLossFromTable(31, Frequency);
                    }
                    break;
                // These SVDO configurations read the IRAT fader P21 to P11 entry at index 24,
                // whatever the duplex mode or technology.
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_1:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_7:
                case TCUPathConfigEnum.SR8078_SVDO_CONFIG_8:
                    // The trace names the calibration step, while the lookup passes the literal
                    // index 24.
                    DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.E2010_SVDO_IRAT_WITH_FADER_P21_P11, Frequency);
                    dLoss = m_CalStore.GetLossFromTable(24, Frequency);
                    break;
            }
            // The table value is negated before it is returned, matching the sign convention of
            // the other table-backed lookups.
            dLoss = -dLoss;
            DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
            return (dLoss);
        }
        #endregion
    }
}
