/*
 * Works out the LTE path loss for the C8100 platform from a cell index, a diversity flag and a
 * frequency. LookupLTELoss first handles the ignore-calibration-file mode. Otherwise it picks a
 * calibration step from which instruments are present, the interconnect panel flags, m_TCUPath,
 * NetworkConfiguration and LTEDuplexMode, and reads that step's loss at the frequency from
 * m_CalStore. When only the first panel is present it hands the work to
 * LookupLTEFaderOutputLossRFIP, which has its own step rules for the same table. Table values are
 * negated before return, so a stored -2.5 comes back as 2.5, while ignore-mode values are returned
 * as stored.
 */
using static DevelopmentLibraryServices.Instruments.CeAirAccess;
using System.IO;
using System.Windows.Forms;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.Platforms
{
    /// <summary>
    /// This class represent the test platform with the following instrument:
    ///  C8100. This class is the concrete implementation of BasePlatform abstract class.
    /// </summary>
    public partial class C8100_BSeries : BasePlatform
    {
        /// <summary>
        /// Returns the loss for one LTE antenna path. CellNum 0 is the first cell. In the table
        /// branches any other value counts as the second cell, but the ignore-mode lookup only
        /// matches 0 and 1. The branches are checked in a fixed priority: ignore mode, then the
        /// 3420 DBB, then the panel flags, then the m_TCUPath switch. An unknown m_TCUPath in the
        /// last branch throws a DLSException instead of returning a value.
        /// </summary>
        private double LookupLTELoss(int CellNum, int Frequency, bool IsDiversity)
        {
            // Only the table branches assign this, each after a GetLossFromTable call.
            double dLoss = 0;

            // Get some Path configuration variables
            bool IsSR5500_1 = IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1];
            // IsSR5500_1 true together with IsSR3462_1 false is the test that selects the
            // fader-path steps in the dedicated, combined and most SVDO cases below.
            bool IsSR3462_1 = IsInstrumentPresent[AvailableInstrumentEnum.SR3462];
            // The two panel flags pick the branch. Panel 1 alone delegates to the RFIP method,
            // both panels use a fixed RFIP step set, and any other mix, including panel 2 alone,
            // falls through to the m_TCUPath switch.
            bool Is8821_Path1 = IsInstrumentPresent[AvailableInstrumentEnum.RF_Interconnect_Panel];
            bool Is8821_Path2 = IsInstrumentPresent[AvailableInstrumentEnum.RF_Interconnect_Panel_2];
            // Spare32 is the starting value and stands for no step chosen yet.
            SR8078CalibrationStepsEnum calStep = SR8078CalibrationStepsEnum.Spare32;

            //-------------------------------------
            // Get UTRAN and eNB counts
            //-------------------------------------
            int iSR5500Count = 0;
            // iSR5500Count runs from 0 to 2 and gates the ignore-mode lookup. iVR5Count is 0 or 1
            // and chooses between the two step sets used when both panels are present.
            int iVR5Count = 0;

            if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1])
                iSR5500Count++;
            if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_2])
                iSR5500Count++;
            if (IsInstrumentPresent[AvailableInstrumentEnum.VR5_1])
                iVR5Count++;

            DLSMain.InstrumentAPITrace("LookupLTELoss:m_bIgnoreCalFile:" + m_bIgnoreCalFile.ToString());
            DLSMain.InstrumentAPITrace("LookupLTELoss:SR5500Count:" + iSR5500Count.ToString());
            // In ignore mode the method always returns from inside this block, so neither the
            // calibration store nor the RFIP method is consulted.
            if (m_bIgnoreCalFile == true)
            {
                // With both SR5500 instruments present the override table is skipped entirely and
                // the result is 0.
                if (iSR5500Count != 2)
                {
                    double ExpectedLoss = 0;
                    // Each of the four tests matches a different CellNum and diversity pair, so at
                    // most one assigns. A missing key leaves ExpectedLoss at 0. For example,
                    // CellNum 1 without diversity reads only the PRIMARY_CELL_2 entry.
                    if ((CellNum == 0) && (IsDiversity == false) && m_htIgnoreCalFileValues.ContainsKey((int)SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_PRIMARY_CELL_1))
                    { ExpectedLoss = (double)m_htIgnoreCalFileValues[(int)SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_PRIMARY_CELL_1]; }

                    if ((CellNum == 1) && (IsDiversity == false) && m_htIgnoreCalFileValues.ContainsKey((int)SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_PRIMARY_CELL_2))
                    { ExpectedLoss = (double)m_htIgnoreCalFileValues[(int)SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_PRIMARY_CELL_2]; }

                    if ((CellNum == 0) && (IsDiversity == true) && m_htIgnoreCalFileValues.ContainsKey((int)SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_DIVERSITY_CELL_1))
                    { ExpectedLoss = (double)m_htIgnoreCalFileValues[(int)SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_DIVERSITY_CELL_1]; }

                    if ((CellNum == 1) && (IsDiversity == true) && m_htIgnoreCalFileValues.ContainsKey((int)SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_DIVERSITY_CELL_2))
                    { ExpectedLoss = (double)m_htIgnoreCalFileValues[(int)SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_DIVERSITY_CELL_2]; }
                    // A stored override of exactly 0 cannot be told apart from a missing key; both
                    // reach the return of 0 below. A found value is returned without the negation
                    // applied to table values.
                    if (ExpectedLoss != 0)
                    {
                        DLSMain.InstrumentAPITrace("LookupLTELoss:CellNum:" + CellNum.ToString() + " :IsDiversity:" + IsDiversity.ToString());
                        DLSMain.InstrumentAPITrace("LookupLTELoss:dLoss:" + ExpectedLoss.ToString());
                        return ExpectedLoss;
                    }
                }
                return 0; 
            }

            // When the 3420 DBB is present it takes priority over the panel flags and the TCU
            // path. The four steps depend only on whether CellNum is 0 and on the diversity flag.
            if (Is3420DBBPresent)
            {
                DLSMain.InstrumentAPITrace("LookupLTELoss:Is3420DBBPresent:");
                if (CellNum == 0)
                {
                    if (IsDiversity == false)
                        calStep = SR8078CalibrationStepsEnum.E2010_IRAT_P6_P10;
                    else
                        calStep = SR8078CalibrationStepsEnum.E2010_IRAT_P5_P11;
                }
                else
                {
                    if (IsDiversity == false)
                        calStep = SR8078CalibrationStepsEnum.E2010_IRAT_P7_P10_CELLB;
                    else
                        calStep = SR8078CalibrationStepsEnum.E2010_IRAT_P8_P11_CELLB;
                }

                if (calStep == SR8078CalibrationStepsEnum.Spare32)
                {
                    DLSMain.InstrumentAPITrace("GetLossFromTable", CellNum, calStep, Frequency);
                    return 0;
                }
                else
                {
                    DLSMain.InstrumentAPITrace("LTE:Is3420DBBPresent:GetLossFromTable", CellNum, calStep, Frequency);
                    // The calibration store is keyed by the step's integer value and the
                    // frequency. Negating a stored -1.8 gives a returned loss of 1.8.
                    dLoss = m_CalStore.GetLossFromTable((int)calStep, Frequency); // Negative Loss from CS - up to 3.4 GHz

                    // Need to negate the input loss from CS
                    dLoss = -dLoss;
                    DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
                    return dLoss;
                }
            }
            else
            {
                // Only CellNum 0 is treated as primary. Every other value, negatives included,
                // maps to the second cell from here on.
                bool bIsPrimaryCell = false;
                if (CellNum == 0)
                    bIsPrimaryCell = true;
                else
                    bIsPrimaryCell = false;

                //determine all path losses
                // CS8 Data

                if (Is8821_Path1 == true && Is8821_Path2 == false)
                {
                    // RF Interconnect Panel

                    DLSMain.InstrumentAPITrace("LookupLTELoss:RF_Interconnect_Panel");
                    DLSMain.InstrumentAPITrace("LookupLTELoss:RF_Interconnect_Panel:NetworkConfig:" + NetworkConfiguration.ToString());
                    DLSMain.InstrumentAPITrace("LookupLTELoss:RF_Interconnect_Panel:Diversity:" + IsDiversity.ToString());
                    DLSMain.InstrumentAPITrace("LookupLTELoss:RF_Interconnect_Panel:CellNum:" + CellNum.ToString());
                    DLSMain.InstrumentAPITrace("LookupLTELoss:RF_Interconnect_Panel:SR5500Count:" + iSR5500Count.ToString());
                    DLSMain.InstrumentAPITrace("LookupLTELoss:RF_Interconnect_Panel:VR5Count:" + iVR5Count.ToString());

                    // The RFIP method negates its own table value and returns 0 when it finds no
                    // step, so its result is passed on unchanged.
                    dLoss = LookupLTEFaderOutputLossRFIP(Frequency, IsDiversity, bIsPrimaryCell);
                    DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
                    return dLoss;
                }
                else if (Is8821_Path1 == true && Is8821_Path2 == true)
                {
                    // RF Interconnect Panel 2

                    DLSMain.InstrumentAPITrace("LookupLTELoss:RF_Interconnect_Panel2");
                    DLSMain.InstrumentAPITrace("LookupLTELoss:RF_Interconnect_Panel2:NetworkConfig:" + NetworkConfiguration.ToString());
                    DLSMain.InstrumentAPITrace("LookupLTELoss:RF_Interconnect_Panel2:Diversity:" + IsDiversity.ToString());
                    DLSMain.InstrumentAPITrace("LookupLTELoss:RF_Interconnect_Panel2:CellNum:" + CellNum.ToString());
                    DLSMain.InstrumentAPITrace("LookupLTELoss:RF_Interconnect_Panel:SR5500Count:" + iSR5500Count.ToString());
                    DLSMain.InstrumentAPITrace("LookupLTELoss:RF_Interconnect_Panel:VR5Count:" + iVR5Count.ToString());

                    // When a VR5 is present, steps are set only for the four mixed eNB/UTRAN
                    // network configurations listed below.
                    if (iVR5Count > 0)
                    {
                        if (
                            NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN == NetworkConfiguration
                            || NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN == NetworkConfiguration
                            || NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN == NetworkConfiguration
                            || NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN == NetworkConfiguration
                        )
                        {
                            // The primary non-diversity path uses the RFIP2 P9 to RFIP1 P10 step.
                            // The secondary cell uses the P8 variant, and the diversity paths use
                            // the same P5_P1 and P4_P1 steps as the branch without a VR5.
                            if (bIsPrimaryCell == true)
                            {
                                if (IsDiversity == false)
                                    calStep = SR8078CalibrationStepsEnum.CS8_RFIP2_P9_RFIP1_P10_CDMA;
                                else
                                    calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P5_P1;
                            }
                            // CellNum = 1
                            else
                            {
                                if (IsDiversity == false)
                                    calStep = SR8078CalibrationStepsEnum.CS8_RFIP2_P8_RFIP1_P10;
                                else
                                    calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P4_P1;
                            }
                        }
                    }
                    else
                    {
                        // Without a VR5 the network configuration is not checked, and the step
                        // depends only on cell and diversity. For example, CellNum 1 with
                        // diversity selects CS8_RFIP_P4_P1.
                        if (CellNum == 0)
                        {
                            if (IsDiversity == false)
                                calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P6_P10;
                            else
                                calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P5_P1;
                        }
                        else
                        {
                            if (IsDiversity == false)
                                calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P7_P10;
                            else
                                calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P4_P1;
                        }
                    }

                    DLSMain.InstrumentAPITrace("GetLossFromTable", CellNum, calStep, Frequency);
                    // This is the same keyed lookup and sign flip as in the other branches; a
                    // stored -3.0 is returned as 3.0.
                    dLoss = m_CalStore.GetLossFromTable((int)calStep, Frequency); // Negative Loss from CS - up to 3.4 GHz

                    // Need to negate the input loss from CS
                    dLoss = -dLoss;
                    DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
                    return dLoss;
                }
                else
                {
                    // Every listed case assigns calStep before the shared lookup below. The
                    // default case throws, so no lookup happens for an unlisted path.
                    switch (m_TCUPath)
                    {
                        case TCUPathConfigEnum.STANDALONE_MODE:
                            // The standalone tests run in order and the first match wins. This
                            // first test needs dual-cell mode with no SR3420, no SR5500 and no
                            // SR8078, and then picks the IRAT antenna step per cell and diversity.
                            if (IsE2010DualCellEnabled == true && IsInstrumentPresent[AvailableInstrumentEnum.SR3420] == false && IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1] == false && IsInstrumentPresent[AvailableInstrumentEnum.SR5500_2] == false && IsInstrumentPresent[AvailableInstrumentEnum.SR8078] == false)// seg468: for 2eNB without SR3420
                            {
                                if (CellNum == 0)
                                {
                                    if (IsDiversity == false)
                                        calStep = SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_PRIMARY_CELL_1;
                                    else //Diversity
                                        calStep = SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_DIVERSITY_CELL_1;
                                }
                                else
                                {
                                    if (IsDiversity == false)
                                        calStep = SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_PRIMARY_CELL_2;
                                    else //Diversity
                                        calStep = SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_DIVERSITY_CELL_2;
                                }
                            }
                            else if (IsInstrumentPresent[AvailableInstrumentEnum.SR3420] == true && IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1] == true && IsInstrumentPresent[AvailableInstrumentEnum.SR5500_2] == false && IsInstrumentPresent[AvailableInstrumentEnum.SR8078] == false)// seg468: for 1EnB with SR3420
                            {
                                // With the SR3420 and only SR5500_1, CellNum is ignored and the
                                // cell 1 steps are always used.
                                if (IsDiversity == false)
                                    calStep = SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_PRIMARY_CELL_1;
                                else //Diversity
                                    calStep = SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_DIVERSITY_CELL_1;
                            }
                            else if (IsInstrumentPresent[AvailableInstrumentEnum.SR3420] == true && IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1] == true && IsInstrumentPresent[AvailableInstrumentEnum.SR5500_2] == true)// seg468: dual UMTS with dual LTE
                            {
                                //For tdd concurrency(test for lte irat)path loss chan1 and chan 2 becomes different between  3420chan and fader due to filter type and must be compensated in vsim base power.
                                if (IsDiversity == false)
                                    calStep = SR8078CalibrationStepsEnum.CS8_LTE_UMTS_DUAL_FADE_LTE_PRIM_5500_CHAN_1_OUT;//for cs8p1 5500 chan1

                                else //Diversity
                                    calStep = SR8078CalibrationStepsEnum.CS8_LTE_UMTS_DUAL_FADE_LTE_SEC_5500_CHAN_2_OUT;
                            }
                            else if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1] == true && IsInstrumentPresent[AvailableInstrumentEnum.SR5500_2] == true)
                            {
                                // This is reached with both SR5500s but no SR3420, because the
                                // previous test already caught the SR3420 case. For example,
                                // CellNum 1 without diversity selects P48, and CellNum 1 with
                                // diversity selects P43.
                                if (IsDiversity == false)
                                    calStep = (CellNum == 0) ? (SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_P42) : (SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_P48);
                                else //Diversity
                                    calStep = (CellNum == 0) ? (SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_P49) : (SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_P43);
                            }

                            else // CS Port 24, Input LTE diversity
                            {
                                // Any other standalone instrument mix uses the two plain
                                // standalone antenna steps, whatever the cell number.
                                if (IsDiversity == false)
                                    calStep = SR8078CalibrationStepsEnum.E2010_STANDALONE_ANT_MAIN;
                                else //Diversity
                                    calStep = SR8078CalibrationStepsEnum.E2010_STANDALONE_ANT_DIVERSITY;
                            }
                            break;

                        // The dedicated mode uses the fader steps, which ignore CellNum, when
                        // SR5500_1 is present without the SR3462. Otherwise it uses one CS8_DD
                        // step per cell and antenna.
                        case TCUPathConfigEnum.SR8078_LTE_DEDICATED_MODE:
                            if (IsDiversity == false)
                            {
                                // The fader path has a single step per antenna, so both cells
                                // share the P24_P12 loss.
                                if ((IsSR5500_1 == true) && (IsSR3462_1 == false))
                                {
                                    calStep = SR8078CalibrationStepsEnum.E2010_DEDICATED_TCU_PATH_WITH_FADER_P24_P12;
                                }
                                else
                                {
                                    // A non-zero CellNum selects the CELL_B step.
                                    calStep = (CellNum == 0) ? SR8078CalibrationStepsEnum.CS8_DD : SR8078CalibrationStepsEnum.CS8_DD_CELL_B;
                                }
                            }
                            else //Diversity
                            {
                                // The diversity side mirrors the primary side, using the P25_P13
                                // fader step or the per-cell CS8_DD diversity steps.
                                if ((IsSR5500_1 == true) && (IsSR3462_1 == false))
                                {
                                    calStep = SR8078CalibrationStepsEnum.E2010_DEDICATED_TCU_PATH_WITH_FADER_P25_P13;
                                }
                                else
                                {
                                    calStep = (CellNum == 0) ? SR8078CalibrationStepsEnum.CS8_DD_DIVERSITY : SR8078CalibrationStepsEnum.CS8_DD_DIVERSITY_CELL_B;
                                }
                            }
                            break;

                        // The combined mode has the same structure as the dedicated mode, but uses
                        // the IRAT steps instead of the dedicated ones.
                        case TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE:
                            if (IsDiversity == false)
                            {
                                if ((IsSR5500_1 == true) && (IsSR3462_1 == false))
                                {
                                    // Fader path without the SR3462: one P24_P10 step, shared by
                                    // both cells.
                                    calStep = SR8078CalibrationStepsEnum.E2010_IRAT_WITH_FADER_P24_P10;
                                }
                                else
                                {
                                    // A non-zero CellNum selects the CELL_B IRAT step.
                                    calStep = (CellNum == 0) ? SR8078CalibrationStepsEnum.CS8_IRAT : SR8078CalibrationStepsEnum.CS8_IRAT_CELL_B;
                                }
                            }
                            else //Diversity
                            {
                                if ((IsSR5500_1 == true) && (IsSR3462_1 == false))
                                {
                                    // Fader path diversity: one P25_P11 step, shared by both
                                    // cells.
                                    calStep = SR8078CalibrationStepsEnum.E2010_IRAT_WITH_FADER_P25_P11;
                                }
                                else
                                {
                                    // A non-zero CellNum selects the CELL_B IRAT diversity step.
                                    calStep = (CellNum == 0) ? SR8078CalibrationStepsEnum.CS8_IRAT_DIVERSITY : SR8078CalibrationStepsEnum.CS8_IRAT_DIVERSITY_CELL_B;
                                }
                            }
                            break;
                        // This path always uses the standalone main antenna step, whatever the
                        // diversity flag and cell number.
                        case TCUPathConfigEnum.SR8068_B500C_LTE_WITHOUT_FILTER:
                            {
                                calStep = SR8078CalibrationStepsEnum.E2010_STANDALONE_ANT_MAIN;
                                break;
                            }
                        // These three SVDO configurations share one mapping. CellNum is not used,
                        // and the fader test picks between the SVDO steps and the IRAT steps.
                        case TCUPathConfigEnum.SR8078_SVDO_CONFIG_1:
                        case TCUPathConfigEnum.SR8078_SVDO_CONFIG_2:
                        case TCUPathConfigEnum.SR8078_SVDO_CONFIG_4:
                            {
                                if (IsDiversity == false)
                                    calStep = (IsSR5500_1 == true) && (IsSR3462_1 == false) ? SR8078CalibrationStepsEnum.CS8_SVDO_CAPE_2_2_8821_DITEK : SR8078CalibrationStepsEnum.CS8_IRAT;
                                else
                                    calStep = (IsSR5500_1 == true) && (IsSR3462_1 == false) ? SR8078CalibrationStepsEnum.CS8_SVDO_CAPE_2_2_8821_FADER_CAPE_RX : SR8078CalibrationStepsEnum.CS8_IRAT_DIVERSITY;
                                break;
                            }
                        // Config 7 uses the SVDO fader steps when the fader test holds; otherwise
                        // it uses CS8_DD for the primary antenna and the IRAT diversity step.
                        case TCUPathConfigEnum.SR8078_SVDO_CONFIG_7:
                            {
                                if (IsDiversity == false)
                                    calStep = (IsSR5500_1 == true) && (IsSR3462_1 == false) ? SR8078CalibrationStepsEnum.CS8_SVDO_CAPE_2_2_8821_FADER_TCU_FADER_NONE_CDMA : SR8078CalibrationStepsEnum.CS8_DD;
                                else
                                    calStep = (IsSR5500_1 == true) && (IsSR3462_1 == false) ? SR8078CalibrationStepsEnum.CS8_SVDO_CAPE_2_2_DITEK_DIVERSITY : SR8078CalibrationStepsEnum.CS8_IRAT_DIVERSITY;
                                break;
                            }
                        // Config 8 also depends on LTEDuplexMode. In DUPLEX mode the step is
                        // CS8_IRAT for the primary antenna and CS8_DD_DIVERSITY for diversity,
                        // whatever instruments are present.
                        case TCUPathConfigEnum.SR8078_SVDO_CONFIG_8:
                            {
                                if (IsDiversity == false)
                                {
                                    // In a non-DUPLEX mode with the fader test true, the primary
                                    // antenna uses the SVDO 8821 step instead.
                                    if (LTEDuplexMode == LTEDuplexOptionsEnum.DUPLEX)
                                        calStep = (IsSR5500_1 == true) && (IsSR3462_1 == false) ? SR8078CalibrationStepsEnum.CS8_IRAT : SR8078CalibrationStepsEnum.CS8_IRAT;
                                    else
                                        calStep = (IsSR5500_1 == true) && (IsSR3462_1 == false) ? SR8078CalibrationStepsEnum.CS8_SVDO_CAPE_2_2_8821_DITEK : SR8078CalibrationStepsEnum.CS8_IRAT;
                                }
                                else
                                {
                                    // In a non-DUPLEX mode with the fader test true, the diversity
                                    // antenna uses the SVDO CAPE receive step.
                                    if (LTEDuplexMode == LTEDuplexOptionsEnum.DUPLEX)
                                        calStep = (IsSR5500_1 == true) && (IsSR3462_1 == false) ? SR8078CalibrationStepsEnum.CS8_DD_DIVERSITY : SR8078CalibrationStepsEnum.CS8_DD_DIVERSITY;
                                    else
                                        calStep = (IsSR5500_1 == true) && (IsSR3462_1 == false) ? SR8078CalibrationStepsEnum.CS8_SVDO_CAPE_2_2_8821_FADER_TCU_FADER_CAPE_RX_CDMA : SR8078CalibrationStepsEnum.CS8_DD_DIVERSITY;
                                }
                                break;
                            }
                        // Config 5 chooses between the SVDO fader TCU steps and the CS8_DD pair.
                        case TCUPathConfigEnum.SR8078_SVDO_CONFIG_5:
                            {
                                if (IsDiversity == false)
                                    calStep = (IsSR5500_1 == true) && (IsSR3462_1 == false) ? SR8078CalibrationStepsEnum.CS8_SVDO_CAPE_2_2_8821_FADER_TCU_FADER_NONE_CDMA : SR8078CalibrationStepsEnum.CS8_DD;
                                else
                                    calStep = (IsSR5500_1 == true) && (IsSR3462_1 == false) ? SR8078CalibrationStepsEnum.CS8_SVDO_CAPE_2_2_8821_FADER_TCU_FADER_CAPE_RX_CDMA : SR8078CalibrationStepsEnum.CS8_DD_DIVERSITY;
                                break;
                            }
                        // Config 3 tests only SR5500_1 and does not look at the SR3462.
                        case TCUPathConfigEnum.SR8078_SVDO_CONFIG_3:
                            {
                                if (IsDiversity == false)
                                    calStep = (IsSR5500_1 == true) ? SR8078CalibrationStepsEnum.CS8_SVDO_CAPE_2_2_8821_FADER_TCU_FADER_NONE_CDMA : SR8078CalibrationStepsEnum.CS8_DD;
                                else
                                    calStep = (IsSR5500_1 == true) ? SR8078CalibrationStepsEnum.CS8_SVDO_CAPE_2_2_8821_FADER_CAPE_RX : SR8078CalibrationStepsEnum.CS8_IRAT_DIVERSITY;
                                break;
                            }
                        // Config 6 uses fixed E2010 IRAT steps, regardless of instruments and
                        // cell.
                        case TCUPathConfigEnum.SR8078_SVDO_CONFIG_6:
                            {
                                if (IsDiversity == false)
                                    calStep = SR8078CalibrationStepsEnum.E2010_IRAT_P5_P11;
                                else
                                    calStep = SR8078CalibrationStepsEnum.E2010_IRAT_P6_P10;
                                break;
                            }
                        default:
                            {
                                // An unhandled TCU path stops the lookup here, and the exception
                                // carries the offending m_TCUPath value.
                                throw new DLSException("Invalid LTE TCU Path:", m_TCUPath);
                            }
                    }
                    DLSMain.InstrumentAPITrace("GetLossFromTable", CellNum, calStep, Frequency);
                    // The lookup is keyed by the chosen step and the frequency, and the sign is
                    // flipped, so a stored -4.2 returns 4.2.
                    dLoss = m_CalStore.GetLossFromTable((int)calStep, Frequency); // Negative Loss from CS - up to 3.4 GHz

                    // Need to negate the input loss from CS
                    dLoss = -dLoss;
                    DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
                    return dLoss;
                }
            }

        }

        /// <summary>
        /// Returns the loss for the single RF interconnect panel setup. It chooses a step from
        /// NetworkConfiguration, the SR5500 and VR5 counts, the primary-cell flag and the diversity
        /// flag. It returns 0 when panel 1 is absent or no rule assigns a step.
        /// </summary>
        private double LookupLTEFaderOutputLossRFIP(int Frequency, bool IsDiversity, bool IsPrimaryCell)
        {
            // This stays 0 unless a table lookup runs, and that 0 is the result at the end of the
            // method.
            double dLoss = 0;

            // Calibration Indices from CS
            SR8078CalibrationStepsEnum calStep = SR8078CalibrationStepsEnum.Spare32;

            //-------------------------------------
            // Get UTRAN and eNB counts
            //-------------------------------------
            int iSR5500Count = 0;
            // iSR5500Count (0 to 2) and iVR5Count (0 or 1) feed the network-configuration rules
            // below.
            int iVR5Count = 0;

            if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1])
                iSR5500Count++;
            if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_2])
                iSR5500Count++;
            if (IsInstrumentPresent[AvailableInstrumentEnum.VR5_1])
                iVR5Count++;

            DLSMain.InstrumentAPITrace("LookupLTEFaderInputLossRFIP:m_bIgnoreCalFile:" + m_bIgnoreCalFile.ToString());
            // Unlike LookupLTELoss, this check does not test the SR5500 count and does not return
            // 0 on a miss. Without a non-zero override it falls through to the table rules. When
            // called from LookupLTELoss this block is never reached, because that method returns
            // earlier in ignore mode.
            if (m_bIgnoreCalFile == true)
            {
                double ExpectedLoss = 0;

                DLSMain.InstrumentAPITrace("LookupLTEFaderInputLossRFIP:IsPrimaryCell:" + IsPrimaryCell.ToString());
                DLSMain.InstrumentAPITrace("LookupLTEFaderInputLossRFIP:IsDiversity:" + IsDiversity.ToString());

                // At most one of the four tests matches, since each one needs a different primary
                // and diversity pair.
                if (IsPrimaryCell == true && IsDiversity == false && m_htIgnoreCalFileValues.ContainsKey((int)SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_PRIMARY_CELL_1))
                { ExpectedLoss = (double)m_htIgnoreCalFileValues[(int)SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_PRIMARY_CELL_1]; }

                if (IsPrimaryCell == false && IsDiversity == false && m_htIgnoreCalFileValues.ContainsKey((int)SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_PRIMARY_CELL_2))
                { ExpectedLoss = (double)m_htIgnoreCalFileValues[(int)SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_PRIMARY_CELL_2]; }

                if (IsPrimaryCell == true && IsDiversity == true && m_htIgnoreCalFileValues.ContainsKey((int)SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_DIVERSITY_CELL_1))
                { ExpectedLoss = (double)m_htIgnoreCalFileValues[(int)SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_DIVERSITY_CELL_1]; }

                if (IsPrimaryCell == false && IsDiversity == true && m_htIgnoreCalFileValues.ContainsKey((int)SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_DIVERSITY_CELL_2))
                { ExpectedLoss = (double)m_htIgnoreCalFileValues[(int)SR8078CalibrationStepsEnum.CS8_LTE_IRAT_ANT_DIVERSITY_CELL_2]; }

                // An override of 0 counts as absent, and a found value is returned without
                // negation.
                if (ExpectedLoss != 0)
                {
                    DLSMain.InstrumentAPITrace("LookupLTEFaderInputLossRFIP:dLoss:" + ExpectedLoss.ToString());
                    return ExpectedLoss;
                }
            }

            // Without panel 1 nothing is looked up, and the method returns the initial 0 at the
            // end.
            if (IsInstrumentPresent[AvailableInstrumentEnum.RF_Interconnect_Panel])
            {
                //determine all path losses
                // CS8 Data

                DLSMain.InstrumentAPITrace("LookupLTEFaderInputLoss:RF_Interconnect_Panel");
                DLSMain.InstrumentAPITrace("LookupLTEFaderInputLoss:RF_Interconnect_Panel:NetworkConfig:" + NetworkConfiguration.ToString());
                DLSMain.InstrumentAPITrace("LookupLTEFaderInputLoss:RF_Interconnect_Panel:Diversity:" + IsDiversity.ToString());
                DLSMain.InstrumentAPITrace("LookupLTEFaderInputLoss:RF_Interconnect_Panel:IsPrimaryCell:" + IsPrimaryCell.ToString());
                DLSMain.InstrumentAPITrace("LookupLTEFaderInputLoss:RF_Interconnect_Panel:SR5500Count:" + iSR5500Count.ToString());
                DLSMain.InstrumentAPITrace("LookupLTEFaderInputLoss:RF_Interconnect_Panel:VR5Count:" + iVR5Count.ToString());

                //SV-DO option
                if (NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN
                    && iSR5500Count == 2)
                {
                    // The rule blocks below are separate ifs, so a later match overwrites an
                    // earlier one and the order matters. For example, 1eNB_1UTRAN with two SR5500s
                    // and the primary antenna gets P2_P1 here, but the last block replaces it with
                    // P4_P1.
                    if (IsDiversity == false)
                        calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P2_P1;
                    else //Diversity
                        calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P6_P10;
                }

                //if only 1 eNB, test
                if (NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_1eNB)
                {
                    // With one eNB and a VR5, only the primary cell gets a step. A secondary cell
                    // matches no later block, because the UTRAN list excludes 1eNB and the last
                    // block needs no VR5. Its calStep stays Spare32, so the method returns 0.
                    if (iVR5Count >= 1)
                    {
                        if (IsPrimaryCell == true)
                        {
                            if (IsDiversity == false)
                                calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P9_P10;
                            else //Diversity
                                calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P5_P1;
                        }
                    }
                }

                //if 2 eNB, test
                if (NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_2eNB)
                {
                    // With two eNBs and a VR5, both cells get a step. For example, the second cell
                    // on diversity uses P4_P1.
                    if (iVR5Count >= 1)
                    {
                        if (IsPrimaryCell == true)
                        {
                            if (IsDiversity == false)
                                calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P9_P10;
                            else //Diversity
                                calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P5_P1;
                        }
                        else
                        {
                            if (IsDiversity == false)
                                calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P8_P10;
                            else //Diversity
                                calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P4_P1;
                        }
                    }
                    else
                    {
                        // The last block overwrites these steps when no SR5500 is present, so in
                        // effect this set applies only when at least one SR5500 is present.
                        if (IsPrimaryCell == true)
                        {
                            if (IsDiversity == false)
                                calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P3_P1;
                            else //Diversity
                                calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P7_P10;
                        }
                        else
                        {
                            if (IsDiversity == false)
                                calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P2_P1;
                            else //Diversity
                                calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P6_P10;
                        }
                    }
                }

                // For these UTRAN and GERAN mixes with at least one SR5500, the step depends only
                // on the cell. The diversity flag is ignored.
                if ((NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN
                    || NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN
                    || NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN_1GERAN
                    || NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN)
                    && iSR5500Count >= 1)
                {
                    // The primary cell uses P2_P1 and the second cell uses P4_P1, overwriting any
                    // earlier choice.
                    if (IsPrimaryCell == true)
                        calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P2_P1;
                    else
                        calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P4_P1;
                }

                // This last block runs for setups with no SR5500 and no VR5, or for 1eNB_1UTRAN,
                // and it overwrites every earlier assignment. For example, 2eNB with no SR5500 and
                // no VR5 on the primary antenna ends at P4_P1, not the P3_P1 set above.
                if ((iSR5500Count < 1 && iVR5Count == 0)
                    || NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN)
                {
                    if (IsDiversity == false)
                    {
                        if (IsPrimaryCell == true)
                            calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P4_P1;
                        else
                            calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P5_P1;
                    }
                    else //Diversity
                    {
                        if (IsPrimaryCell == true)
                            calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P9_P10;
                        else
                            calStep = SR8078CalibrationStepsEnum.CS8_RFIP_P8_P10;
                    }
                }

                // Spare32 here means no rule matched, and the result is 0 with no table access.
                if (calStep == SR8078CalibrationStepsEnum.Spare32)
                {
                    DLSMain.InstrumentAPITrace("GetLossFromTable", 0, calStep, Frequency);
                    return 0;
                }
                else
                {
                    DLSMain.InstrumentAPITrace("GetLossFromTable", calStep, Frequency);
                    // As in LookupLTELoss, the stored loss is negated, so -2.0 from the table is
                    // returned as 2.0.
                    dLoss = m_CalStore.GetLossFromTable((int)calStep, Frequency); // Negative Loss from CS - up to 3.4 GHz

                    // Need to negate the input loss from CS
                    dLoss = -dLoss;
                    DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
                    return dLoss;
                }
            }

            // This return is reached only when panel 1 is absent, and then dLoss is still 0.
            return dLoss;
        }
    }
}
