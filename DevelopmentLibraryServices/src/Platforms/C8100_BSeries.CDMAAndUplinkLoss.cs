/*
 * Works out the RF path loss for CDMA, LTE uplink and UMTS uplink signals on this platform. It
 * picks a calibration step and reads that step's loss at the requested frequency from m_CalStore.
 * Each lookup checks its sources in a fixed order. The override table used when the calibration
 * file is ignored comes first. Instrument-presence conditions, such as the 3420 DBB flag or the RF
 * interconnect panels, come next. The configured TCU path setting comes last. Table values are
 * negated before they are returned, but override values are returned as stored. An unlisted TCU
 * path setting raises DLSException.
 */
using System;
using DevelopmentLibraryServices.SS.ChannelEmulator.Channel;
using static DevelopmentLibraryServices.Instruments.CeAirAccess;
using DevelopmentLibraryServices.SS.ChannelEmulator;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Diagnostics;
using System.Reflection;
using System.IO;
using System.Windows.Forms;
using System.Linq;

namespace DevelopmentLibraryServices.Platforms
{
    /// <summary>
    /// Instrument API Abstraction layer that provides Test cases/Test steps with instrument independent interface to the Instruments including the SIM Module
    /// </summary>
    public partial class C8100_BSeries : BasePlatform
    {
        /// <summary>
        /// Look-up the TCU path loss based on system configuration
        /// </summary>
        /// <returns></returns>
        private double LookupCDMALoss(PlatformTechnologyModeEnum Technology, Int32 Frequency, bool IsDiversity, bool IsPrimaryCell)
        {
            // Starts at zero so that a branch that reads no table, such as standalone mode, still
            // returns a zero loss.
            double dLoss = 0;
            // Spare32 is only a starting value for this method's TCUPath. The two-panel branch
            // replaces it before the one table read that uses it.
            SR8078CalibrationStepsEnum TCUPath = SR8078CalibrationStepsEnum.Spare32;
            // Whether SR5500_1 is present decides the secondary cell's path in SVDO configurations
            // 1, 2 and 4.
            bool SR5500Present = IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1];
            bool SR3462Present = IsInstrumentPresent[AvailableInstrumentEnum.SR3462];

            // Determine if Interconnect Panel is present
            bool RFICPresent1 = IsInstrumentPresent[AvailableInstrumentEnum.RF_Interconnect_Panel];
            bool RFICPresent2 = IsInstrumentPresent[AvailableInstrumentEnum.RF_Interconnect_Panel_2];

            // Each input is traced, so the log shows which of the branches below produced the
            // loss.
            DLSMain.InstrumentAPITrace("LookupCDMALoss:m_bIgnoreCalFile:" + m_bIgnoreCalFile.ToString());
            DLSMain.InstrumentAPITrace("LookupCDMALoss:Technology:" + Technology.ToString());
            DLSMain.InstrumentAPITrace("LookupCDMALoss:Frequency:" + Frequency.ToString());
            DLSMain.InstrumentAPITrace("LookupCDMALoss:IsDiversity:" + IsDiversity.ToString());
            DLSMain.InstrumentAPITrace("LookupCDMALoss:IsPrimaryCell:" + IsPrimaryCell.ToString());
            // When calibration data is ignored, key 9 covers a primary cell on CDMA 1x and key 10
            // covers any non-primary cell. A primary cell on another technology, or a missing key,
            // does not return here. Such a call falls through to the normal table lookup below
            // rather than returning zero.
            if (m_bIgnoreCalFile)
            {
                dLoss = 0;
                if (IsPrimaryCell && m_htIgnoreCalFileValues.ContainsKey(9) == true && Technology == PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X)
                {
                    // Override values skip the negation applied to table values. For example, if
                    // key 9 holds 2.5, the method returns 2.5, whereas a table value of 2.5 would
                    // come back as -2.5.
                    dLoss = (double)m_htIgnoreCalFileValues[9];
                    DLSMain.InstrumentAPITrace("LookupCDMALoss:m_bIgnoreCalFile:Loss for 1xBTS Cell:" + dLoss.ToString());
                    return dLoss;
                }
                else if (m_htIgnoreCalFileValues.ContainsKey(10) == true && IsPrimaryCell == false)
                {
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
            // Two interconnect panels take priority over the TCU path setting. Only the cell role
            // then chooses between the two RFIP2 calibration steps. Network configuration and
            // diversity are traced but do not change the path.
            if (RFICPresent1 && RFICPresent2)
            {
                DLSMain.InstrumentAPITrace("LookupCDMALoss:RF_Interconnect_Panel2");
                DLSMain.InstrumentAPITrace("LookupCDMALoss:RF_Interconnect_Panel2:NetworkConfig:" + NetworkConfiguration.ToString());
                DLSMain.InstrumentAPITrace("LookupCDMALoss:RF_Interconnect_Panel2:IsPrimaryCell:" + IsPrimaryCell.ToString());
                DLSMain.InstrumentAPITrace("LookupCDMALoss:RF_Interconnect_Panel2:Diversity:" + IsDiversity.ToString());
                if (IsPrimaryCell)
                {
                    TCUPath = SR8078CalibrationStepsEnum.CS8_RFIP2_P6_RFIP1_P10_CDMA;
                }
                else
                {
                    TCUPath = SR8078CalibrationStepsEnum.CS8_RFIP2_P7_RFIP1_P10_CDMA;
                }

                // The step and frequency are traced before the read, so a failing table lookup can
                // be matched to its inputs in the log.
                DLSMain.InstrumentAPITrace("GetLossFromTable", TCUPath, Frequency);
                // For example, a table loss of 4.2 at this frequency leaves the method as -4.2
                // after the negation below.
                dLoss = m_CalStore.GetLossFromTable((Int32)TCUPath, Frequency);

                //Hardcoded Fade (-)
                dLoss = -dLoss;
                DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
                return dLoss;

            }

            // Without both panels, the configured TCU path setting selects the calibration step.
            // The branches differ in which of duplex mode, cell role, SR5500 presence or channel
            // emulator mapping they consult.
            switch (m_TCUPath)
                {
                    case TCUPathConfigEnum.STANDALONE_MODE:
                        // No table is read here, so the method returns zero. The trace records
                        // that the missing TCU path is tolerated rather than raised.
                        DLSMain.InstrumentAPITrace("Standalone Mode only error being suppressed for demo/non-TCU purposes");
                        break;
                    //Other configurations
                    case TCUPathConfigEnum.SR8078_SVDO_CONFIG_3:					
						// Configuration 3 uses one fixed step for every cell role and duplex mode.
						DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_1xRTT_NON_DUPLEX_DIVERSITY_P3_P11, Frequency);
                        dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.CDMA_1xRTT_NON_DUPLEX_DIVERSITY_P3_P11, Frequency);
                        break;
                    //special case checks ; also one can expect that if config 
                    //needs special care, we know exactly which MS cell is in which freq band ; so no need for case checks.
                    case TCUPathConfigEnum.SR8078_SVDO_CONFIG_7:
                        {
                            // In duplex mode both cells read the same IRAT-with-fader step.
                            // Otherwise the primary cell keeps that step, and the secondary cell's
                            // step depends on what channel 2 of the channel emulator is mapped to.
                            if (this.CDMADuplexMode == CDMADuplexOptionsEnum.DUPLEX)
                            {                               
                                DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.E2010_SVDO_IRAT_WITH_FADER_P21_P11, Frequency);
                                dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.E2010_SVDO_IRAT_WITH_FADER_P21_P11, Frequency);
                            }
                            else
                            {
                                if (IsPrimaryCell == true)  // Primary-CELL 1x
                                {	                                    	
									DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.E2010_SVDO_IRAT_WITH_FADER_P21_P11, Frequency);
                                    dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.E2010_SVDO_IRAT_WITH_FADER_P21_P11, Frequency);
                                }
                                else // Primary2-CELL EVDO
                                {
                                    // A channel 2 mapping of SR3452_UNIT2_RF1 selects
                                    // E2010_WITH_SR5500_P20_P10. Any other mapping selects
                                    // CDMA_DO_P2_P10.
                                    if (m_DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == Channel.InstrumentRFEnum.SR3452_UNIT2_RF1)
                                    {									
										DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.E2010_WITH_SR5500_P20_P10, Frequency);
                                        dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.E2010_WITH_SR5500_P20_P10, Frequency);
                                    }
                                    else
                                    {                                        
										DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_DO_P2_P10, Frequency);
                                        dLoss = m_CalStore.GetLossFromTable((int) SR8078CalibrationStepsEnum.CDMA_DO_P2_P10, Frequency);
                                    }
                                }
                            }
                        }
                        break;
                    // Configuration 8 repeats the decision tree of configuration 7 step for step.
                    // The two blocks are separate, so each has to be edited on its own.
                    case TCUPathConfigEnum.SR8078_SVDO_CONFIG_8:
                    {
                        if (this.CDMADuplexMode == CDMADuplexOptionsEnum.DUPLEX)
                        {                            
							DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.E2010_SVDO_IRAT_WITH_FADER_P21_P11, Frequency);
                            dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.E2010_SVDO_IRAT_WITH_FADER_P21_P11, Frequency);
                        }
                        else
                        {
                            if (IsPrimaryCell == true)  // Primary-CELL 1x
                            {								
								DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.E2010_SVDO_IRAT_WITH_FADER_P21_P11, Frequency);
                                dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.E2010_SVDO_IRAT_WITH_FADER_P21_P11, Frequency);
                            }
                            else // Primary2-CELL EVDO
                            {
                                // This is the same channel 2 mapping test as in configuration 7,
                                // with the same two outcomes.
                                if (m_DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == Channel.InstrumentRFEnum.SR3452_UNIT2_RF1)
                                {									
									DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.E2010_WITH_SR5500_P20_P10, Frequency);
                                    dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.E2010_WITH_SR5500_P20_P10, Frequency);
                                }
                                else
                                {									
									DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_DO_P2_P10, Frequency);
                                    dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.CDMA_DO_P2_P10, Frequency);
                                }
                            }
                         }
                        break;
                    }
                    // These four settings share one tree, but their paths differ from
                    // configurations 7 and 8. Duplex mode reads the P4-P10 duplex step, and a
                    // non-duplex primary cell reads the non-diversity P3-P10 step.
                    case TCUPathConfigEnum.SR8078_LTE_DEDICATED_MODE:
                    case TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE:
                    case TCUPathConfigEnum.SR8078_SVDO_CONFIG_5:
                    case TCUPathConfigEnum.SR8078_SVDO_CONFIG_6:
                        if (this.CDMADuplexMode == CDMADuplexOptionsEnum.DUPLEX)
                        {							
							DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_TXRX_DUPLEX_P4_P10, Frequency);
                            dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.CDMA_TXRX_DUPLEX_P4_P10, Frequency);
                        }
                        else
                        {
                            if (IsPrimaryCell == true)		// Primary-CELL 1x
                            {								
								DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_1xRTT_NON_DUPLEX_NON_DIVERSITY_P3_P10, Frequency);
                                dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.CDMA_1xRTT_NON_DUPLEX_NON_DIVERSITY_P3_P10, Frequency);
                            }
                            else // Primary2-CELL
                            {
                                // The secondary cell again chooses by channel 2 mapping. For
                                // example, channel 2 on SR3452_UNIT2_RF1 in non-duplex SVDO
                                // configuration 5 reads E2010_WITH_SR5500_P20_P10.
                                if (m_DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == Channel.InstrumentRFEnum.SR3452_UNIT2_RF1)
                                {									
									DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.E2010_WITH_SR5500_P20_P10, Frequency);
                                    dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.E2010_WITH_SR5500_P20_P10, Frequency);
                                }
                                else
                                {									
									DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_DO_P2_P10, Frequency);
                                    dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.CDMA_DO_P2_P10, Frequency);
                                }
                            }
                        }
                        break;

                    // Configuration 1 does not look at duplex mode. Its secondary cell chooses by
                    // SR5500_1 presence rather than by the channel emulator mapping.
                    case TCUPathConfigEnum.SR8078_SVDO_CONFIG_1:
                        if (IsPrimaryCell == true)		// Primary-CELL 1x
                        {							
							DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.E2010_SVDO_IRAT_WITH_FADER_P21_P11, Frequency);
                            dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.E2010_SVDO_IRAT_WITH_FADER_P21_P11, Frequency);
                           
                        }
                        else // Primary2-CELL
                        {
                            if (SR5500Present)
                            {
								DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.E2010_WITH_SR5500_P20_P10, Frequency);
                                dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.E2010_WITH_SR5500_P20_P10, Frequency);
                            }
                            else
                            {
								DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_DO_P2_P10, Frequency);
                                dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.CDMA_DO_P2_P10, Frequency);
                            }
                        }
                            break;
                    // Configurations 2 and 4 differ from configuration 1 only in the primary
                    // cell's step, which is the P21-P10 1xRTT primary step.
                    case TCUPathConfigEnum.SR8078_SVDO_CONFIG_2:
                    case TCUPathConfigEnum.SR8078_SVDO_CONFIG_4:
                        if (IsPrimaryCell == true)		// Primary-CELL 1x
                        {							
							DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_1xRTT_PRIMARY_P21_P10, Frequency);
                            dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.CDMA_1xRTT_PRIMARY_P21_P10, Frequency);
                        }
                        else // Primary2-CELL
                        {
                            if (SR5500Present)
                            {
								DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.E2010_WITH_SR5500_P20_P10, Frequency);
                                dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.E2010_WITH_SR5500_P20_P10, Frequency);
                            }
                            else
                            {
								DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_DO_P2_P10, Frequency);
                                dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.CDMA_DO_P2_P10, Frequency);
                            }
                        }
                        break;
                    default:
                            // Any TCU path setting not listed above throws DLSException carrying
                            // the setting, and no loss is returned.
                            throw new DLSException("Invalid CDMA TCU Path:", m_TCUPath);
                }
           	
            //Hardcoded Fade (-)
            dLoss = -dLoss;
            DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
            return dLoss;
        }

        /// <summary>
        /// Based on current system configurtion return the LTE Uplink Path Loss
        /// </summary>
        /// <returns></returns>
        private double LookupLTEUplinkLoss(bool IsPrimaryCell, int Frequency)
        {
            double dLoss = 0.0;
            // SR5500 units are counted so that the single-panel branch can require two of them for
            // the 2eNB-2UTRAN layout.
            int SR5500Count = 0;
            // Here Spare32 marks that no path was found. If the single-panel rules leave it
            // unchanged, the method returns zero without reading a table.
            SR8078CalibrationStepsEnum TCUPath = SR8078CalibrationStepsEnum.Spare32;

            if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1])
                SR5500Count += 1;
            if (IsInstrumentPresent[AvailableInstrumentEnum.SR5500_2])
                SR5500Count += 1;

            DLSMain.InstrumentAPITrace("LookupLTEUplinkLoss:m_bIgnoreCalFile:" + m_bIgnoreCalFile.ToString());
            // Ignoring calibration data returns at once, with key 2 for the primary cell and key 5
            // otherwise. A missing key gives zero. Unlike the CDMA lookup, this block never falls
            // through to table reads, and the values it returns are not negated.
            if (m_bIgnoreCalFile)
            {
                dLoss = 0;
                DLSMain.InstrumentAPITrace("LookupLTEUplinkLoss:IsPrimaryCell:" + IsPrimaryCell.ToString());
                if (IsPrimaryCell && m_htIgnoreCalFileValues.ContainsKey(2) == true)
                    dLoss = (double)m_htIgnoreCalFileValues[2];
                if (IsPrimaryCell == false && m_htIgnoreCalFileValues.ContainsKey(5) == true)
                    dLoss = (double)m_htIgnoreCalFileValues[5];

                DLSMain.InstrumentAPITrace("LookupLTEUplinkLoss:dLoss:" + dLoss.ToString());
                return dLoss;
            }

            // Because the DBB flag is tested first, it wins over the panel and TCU path checks.
            // For example, with the flag set and both panels present, a secondary cell still reads
            // E2010_IRAT_P8_P11_CELLB.
            if (Is3420DBBPresent)
            {
                if (IsPrimaryCell)
                {
                    TCUPath = SR8078CalibrationStepsEnum.E2010_IRAT_P6_P10;
                }
                else
                {
                    TCUPath = SR8078CalibrationStepsEnum.E2010_IRAT_P8_P11_CELLB;
                }                            

                //This check needs to happen before the case checks.
                DLSMain.InstrumentAPITrace("Is3420DBBPresent:GetLossFromTable", TCUPath, Frequency);
                // For example, a table value of 3.0 for this step at this frequency is returned as
                // -3.0.
                dLoss = m_CalStore.GetLossFromTable((int)TCUPath, Frequency);

                //Hardcoded Fade (-)
                dLoss = -dLoss;
                DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
                return dLoss;
            }
            else if (IsInstrumentPresent[AvailableInstrumentEnum.RF_Interconnect_Panel]
                && IsInstrumentPresent[AvailableInstrumentEnum.RF_Interconnect_Panel_2] == false)
            {
                DLSMain.InstrumentAPITrace("LookupLTEUplinkLoss:RF_Interconnect_Panel");
                DLSMain.InstrumentAPITrace("LookupLTEUplinkLoss:RF_Interconnect_Panel:NetworkConfig:" + NetworkConfiguration.ToString());
                DLSMain.InstrumentAPITrace("LookupLTEUplinkLoss:RF_Interconnect_Panel:IsPrimaryCell:" + IsPrimaryCell.ToString());
                DLSMain.InstrumentAPITrace("LookupLTEUplinkLoss:RF_Interconnect_Panel:SR5500Count:" + SR5500Count.ToString());
                // With only the first panel present, the network configuration and cell role
                // choose the step. The ifs test one value, so at most one of them matches. For
                // example, a secondary cell in 1eNB-1UTRAN matches no rule, leaves Spare32 in
                // place and returns zero.
                if (NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN)
                {
                    //1eNB-1UTRAN
                    if (IsPrimaryCell)
                        TCUPath = SR8078CalibrationStepsEnum.CS8_RFIP_P4_P1;
                }
                if (NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_2eNB)
                {
                    //2eNB
                    if (IsPrimaryCell)
                        TCUPath = SR8078CalibrationStepsEnum.CS8_RFIP_P4_P1;
                    else
                        TCUPath = SR8078CalibrationStepsEnum.CS8_RFIP_P5_P1;
                }
                // Both SR5500 units are required. With SR5500Count at 0 or 1, a 2eNB-2UTRAN setup
                // sets no path and returns zero.
                if (NetworkConfiguration == NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN
                    && SR5500Count == 2)
                {
                    //2eNB-2UTRAN (2 SR5500s)
                    if (IsPrimaryCell)
                        TCUPath = SR8078CalibrationStepsEnum.CS8_RFIP_P8_P1;
                    else
                        TCUPath = SR8078CalibrationStepsEnum.CS8_RFIP_P9_P1;
                }

                if (TCUPath == SR8078CalibrationStepsEnum.Spare32)
                {//dont know the path, just return 0
                    DLSMain.InstrumentAPITrace("GetLossFromTable", 0, TCUPath, Frequency);
                    return 0;
                }
                else//We found the path, try to get its loss.
                {
                    DLSMain.InstrumentAPITrace("GetLossFromTable", TCUPath, Frequency);
                    // The negated table value is returned directly, so the TCU path setting below
                    // is never consulted when the first panel is present on its own.
                    dLoss = m_CalStore.GetLossFromTable((int)TCUPath, Frequency);

                    //Hardcoded Fade (-)
                    dLoss = -dLoss;
                    DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
                    return dLoss;
                }
            }
            else if (IsInstrumentPresent[AvailableInstrumentEnum.RF_Interconnect_Panel]
                && IsInstrumentPresent[AvailableInstrumentEnum.RF_Interconnect_Panel_2])
            {

                DLSMain.InstrumentAPITrace("LookupLTEUplinkLoss:RF_Interconnect_Panel2");
                DLSMain.InstrumentAPITrace("LookupLTEUplinkLoss:RF_Interconnect_Panel2:NetworkConfig:" + NetworkConfiguration.ToString());
                DLSMain.InstrumentAPITrace("LookupLTEUplinkLoss:RF_Interconnect_Panel2:IsPrimaryCell:" + IsPrimaryCell.ToString());
                DLSMain.InstrumentAPITrace("LookupLTEUplinkLoss:RF_Interconnect_Panel2:SR5500Count:" + SR5500Count.ToString());
                // With both panels present, only the cell role matters. Network configuration and
                // SR5500 count are traced but do not change the step, so the Spare32 test that
                // follows never matches here.
                if (IsPrimaryCell)
                {
                        TCUPath = SR8078CalibrationStepsEnum.CS8_RFIP_P6_P10;
                }
                else
                {
                        TCUPath = SR8078CalibrationStepsEnum.CS8_RFIP_P7_P10;
                }

                if (TCUPath == SR8078CalibrationStepsEnum.Spare32)
                {//dont know the path, just return 0
                    DLSMain.InstrumentAPITrace("GetLossFromTable", 0, TCUPath, Frequency);
                    return 0;
                }
                else//We found the path, try to get its loss.
                {
                    DLSMain.InstrumentAPITrace("GetLossFromTable", TCUPath, Frequency);
                    dLoss = m_CalStore.GetLossFromTable((int)TCUPath, Frequency);

                    //Hardcoded Fade (-)
                    dLoss = -dLoss;
                    DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
                    return dLoss;
                }
            }

            // The TCU path setting is reached only with no DBB flag and no first panel.
            switch (m_TCUPath)
                {
                    case TCUPathConfigEnum.STANDALONE_MODE:
                        // Standalone mode reads the dual-fade uplink step only when SR3420 and
                        // both SR5500 units are present. Otherwise dLoss stays zero and the method
                        // returns zero. This read is not traced before it happens.
                        if (IsInstrumentPresent[AvailableInstrumentEnum.SR3420]
                            && IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1]
                            && IsInstrumentPresent[AvailableInstrumentEnum.SR5500_2])
                        {
                            dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.CS8_LTE_DUAL_FADE_UL, Frequency);
                        }
                        break;
                    // Dedicated mode and SVDO configurations 5 and 7 read the dedicated P6-P12
                    // step for either cell role.
                    case TCUPathConfigEnum.SR8078_LTE_DEDICATED_MODE:    // Note that SR3500 seems to work without controlling the SR5500
                    case TCUPathConfigEnum.SR8078_SVDO_CONFIG_5:
                    case TCUPathConfigEnum.SR8078_SVDO_CONFIG_7:
						{						
							DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.E2010_DEDICATED_TCU_PATH_P6_P12.ToString(), Frequency);
                            dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.E2010_DEDICATED_TCU_PATH_P6_P12, Frequency);
                        }
                        break;

                    // Combined mode reads the same IRAT P6-P10 step as SVDO configurations 1, 2,
                    // 3, 4 and 8. The two are kept as separate case blocks.
                    case TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE:
                        {						
							DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.E2010_IRAT_P6_P10.ToString(), Frequency);
                            dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.E2010_IRAT_P6_P10, Frequency);
                        }
                        break;
                    case TCUPathConfigEnum.SR8078_SVDO_CONFIG_1:
                    case TCUPathConfigEnum.SR8078_SVDO_CONFIG_2:
                    case TCUPathConfigEnum.SR8078_SVDO_CONFIG_3:
                    case TCUPathConfigEnum.SR8078_SVDO_CONFIG_4:
                    case TCUPathConfigEnum.SR8078_SVDO_CONFIG_8:
                        {						
							DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.E2010_IRAT_P6_P10.ToString(), Frequency);
                            dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.E2010_IRAT_P6_P10, Frequency);
                        }
                        break;
                    // Configuration 6 is the only setting in this switch where the cell role
                    // changes the step. The primary cell reads P5-P11 and the secondary cell reads
                    // P8-P11 CELLB.
                    case TCUPathConfigEnum.SR8078_SVDO_CONFIG_6:
                        if (IsPrimaryCell == true)		// Primary-CELL 1x
                        {
                            DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.E2010_IRAT_P5_P11.ToString(), Frequency);
                            dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.E2010_IRAT_P5_P11, Frequency);
                        }
                        else // Primary2-CELL
                        {							
							DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.E2010_IRAT_P8_P11_CELLB.ToString(), Frequency);
                            dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.E2010_IRAT_P8_P11_CELLB, Frequency);
                        }
                        break;
                    default:
                            // Any TCU path setting not listed throws DLSException carrying the
                            // setting.
                            throw new DLSException("Invalid LTE UL Path:", m_TCUPath);
                }
            
            //Hardcoded Fade (-)
            dLoss = -dLoss;
            DLSMain.InstrumentAPITrace("UL Path Loss found to be ", dLoss);
            return dLoss;
        }

        /// <summary>
        /// Based on current system configurtion return the WCDMA Uplink Path Loss
        /// </summary>
        /// <returns></returns>
        private double LookupUMTSUplinkLoss(int Frequency)
        {
            double dLoss = 0;

            DLSMain.InstrumentAPITrace("LookupUMTSUplinkLoss:m_bIgnoreCalFile:" + m_bIgnoreCalFile.ToString());
            // Only key 15 is consulted, with zero when it is absent, and the value is returned at
            // once without negation. The method has no cell-role parameter, so one override serves
            // every call.
            if (m_bIgnoreCalFile)
            {
                dLoss = 0;

                if (m_htIgnoreCalFileValues.ContainsKey(15) == true)
                    dLoss = (double)m_htIgnoreCalFileValues[15];

                DLSMain.InstrumentAPITrace("LookupUMTSUplinkLoss:dLoss:" + dLoss.ToString());
                return dLoss;
            }



            // The DBB flag takes priority, and every call here reads the SR3420 P22-P10 step. The
            // LTE dedicated and combined modes below read this same step.
            if (Is3420DBBPresent)
            {                
                SR8078CalibrationStepsEnum TCUPath = SR8078CalibrationStepsEnum.Spare32;
                TCUPath = SR8078CalibrationStepsEnum.SR3420_TCU_PATH_P22_P10;

                //This check needs to happen before the case checks.

                DLSMain.InstrumentAPITrace("Is3420DBBPresent:GetLossFromTable", TCUPath, Frequency);
                dLoss = m_CalStore.GetLossFromTable((int)TCUPath, Frequency);

                //Hardcoded Fade (-)
                dLoss = -dLoss;
                DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
                return dLoss;
            }
            else if (IsInstrumentPresent[AvailableInstrumentEnum.RF_Interconnect_Panel])
            {
                DLSMain.InstrumentAPITrace("LookupUMTSUplinkLoss:RF_Interconnect_Panel");
                DLSMain.InstrumentAPITrace("LookupUMTSUplinkLoss:RF_Interconnect_Panel:NetworkConfig:" + NetworkConfiguration.ToString());
                // Unlike the LTE lookup, this branch runs whenever the first panel is present,
                // whatever the state of the second panel. Only VR5_1 is counted, so VR5Count is
                // either 0 or 1.
                int VR5Count = 0;
                if (IsInstrumentPresent[AvailableInstrumentEnum.VR5_1])
                    VR5Count += 1;
                DLSMain.InstrumentAPITrace("LookupUMTSUplinkLoss:RF_Interconnect_Panel:VR5Count:" + VR5Count.ToString());
                // This is the default step. For example, with VR5_1 present in 1eNB-2UTRAN the
                // step becomes CS8_RFIP_P9_P10. With no VR5_1, or in a network configuration
                // outside the four listed, it stays CS8_RFIP_P3_P1.
                var TCUPath = SR8078CalibrationStepsEnum.CS8_RFIP_P3_P1;
                if (VR5Count > 0
                    && (NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN == NetworkConfiguration
                    || NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN == NetworkConfiguration
                    || NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN == NetworkConfiguration
                    || NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN == NetworkConfiguration))
                {
                    //2eNB-2UTRAN
                    //Second VR satus not required since in this case both VR will be used
                    TCUPath = SR8078CalibrationStepsEnum.CS8_RFIP_P9_P10;
                }
                DLSMain.InstrumentAPITrace("GetLossFromTable", TCUPath, Frequency);
                // A table value of 1.8 at this frequency comes back as -1.8, and the TCU path
                // setting below is not consulted.
                dLoss = m_CalStore.GetLossFromTable((int)TCUPath, Frequency);

                //Hardcoded Fade (-)
                dLoss = -dLoss;
                DLSMain.InstrumentAPITrace("Path Loss found to be ", dLoss);
                return dLoss;
            }

            // This switch is reached only with no DBB flag and no first panel, and it selects by
            // the TCU path setting alone.
            switch (m_TCUPath)
            {
                    case TCUPathConfigEnum.STANDALONE_MODE:
                        
                            // Standalone mode picks among three steps by the instruments present.
                            // SR3420 with SR5500_1 only and no SR8078 reads CS8_WCDMA_5500_UL.
                            // SR3420 with both SR5500 units reads the dual-fade UMTS step. Any
                            // other set reads the standalone main antenna step. For example,
                            // SR3420 and SR5500_1 together with an SR8078 fall to that last case.
                            if (IsInstrumentPresent[AvailableInstrumentEnum.SR3420] 
                            && IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1] 
                            && !IsInstrumentPresent[AvailableInstrumentEnum.SR5500_2]
                            && !IsInstrumentPresent[AvailableInstrumentEnum.SR8078])
                        {
                            // These standalone and LTE-mode reads trace through DLSLogging.Trace
                            // rather than the DLSMain.InstrumentAPITrace used by the other
                            // branches.
                            DLSLogging.Trace("Getting Path loss from (path : frequency)", SR8078CalibrationStepsEnum.CS8_WCDMA_5500_UL, Frequency);
                            dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.CS8_WCDMA_5500_UL, Frequency);
                        }
                        else if(IsInstrumentPresent[AvailableInstrumentEnum.SR3420] 
                            && IsInstrumentPresent[AvailableInstrumentEnum.SR5500_1] 
                            && IsInstrumentPresent[AvailableInstrumentEnum.SR5500_2])
                        {
                            DLSLogging.Trace("Getting Path loss from (path : frequency) ", SR8078CalibrationStepsEnum.CS8_LTE_UMTS_DUAL_FADE_UMTS_UL, Frequency);
                            dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.CS8_LTE_UMTS_DUAL_FADE_UMTS_UL, Frequency);
                        }
                        else
                        {
                            DLSLogging.Trace("Getting Path loss from (path : frequency) ", SR8078CalibrationStepsEnum.E2010_STANDALONE_ANT_MAIN, Frequency);
                            dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.E2010_STANDALONE_ANT_MAIN, Frequency);
                        }
                            
                        break;
                    // Both LTE modes read the same SR3420 P22-P10 step that the DBB branch uses.
                    case TCUPathConfigEnum.SR8078_LTE_DEDICATED_MODE:
                    case TCUPathConfigEnum.SR8078_LTE_COMBINED_MODE:
                        DLSLogging.Trace("Getting Path loss from (path : frequency)", SR8078CalibrationStepsEnum.SR3420_TCU_PATH_P22_P10, Frequency);
                        dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.SR3420_TCU_PATH_P22_P10, Frequency);
                        break;

                    case TCUPathConfigEnum.SR8078_SVDO_CONFIG_1:   // UMTS not possible
                        DLSMain.InstrumentAPITrace("GetLossFromTable", SR8078CalibrationStepsEnum.CDMA_1xRTT_NON_DUPLEX_DIVERSITY_P3_P11, Frequency);
                        dLoss = m_CalStore.GetLossFromTable((int)SR8078CalibrationStepsEnum.CDMA_1xRTT_NON_DUPLEX_DIVERSITY_P3_P11, Frequency);
                        break;

                     default:
                            // SVDO configurations 2 to 8 and any other unlisted setting throw
                            // DLSException carrying the setting.
                            throw new DLSException("Invalid UMTS TCU Path:", m_TCUPath);
            }           
            
            //Hardcoded Fade (-)
            dLoss = -dLoss;
            DLSMain.InstrumentAPITrace("UL Path Loss found to be ", dLoss);
            return dLoss;
        }
    }
}
