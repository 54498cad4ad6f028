/*
 * Maps the platform's network layout onto the eAirAccess instrument and reconnects the instrument
 * when the two disagree. SetNetworkConfiguration first calls SetNetworkConfigurationHelper, which
 * writes the wanted eNodeB, WCDMA and GSM counts into the shared DLSRef.SS state, raises
 * DLSRef.m_bAddeNodeBPending or m_bAddNodeBHSPending when a count changes, and picks
 * m_NetworkConfigMode. When the platform is connected, the result is compared with m_eAAObj; on
 * any difference eAATechnologySwitch disconnects, writes the mode, reconnects through eAAConnect
 * and clears both flags. eAAConnect blocks in WaitUntileAAConnects and retries once after a
 * two-minute wait on E_BUSY_Exception.
 */
#region ************ Using Directives **************
using System;
using eAirAccess.API;
using eAirAccessInterfaces;
using DevelopmentLibraryServices.Platforms;
#endregion Using Directives

namespace DevelopmentLibraryServices.Instruments
{
    #region ************CeAirAccess********************

    public partial class CeAirAccess: BaseInstrument
    {
        #region ********** Function Prototypes **************


        #region *************Configuration Functions ****************
        /// <summary>
        /// Translates the platform enum into stored state without touching the instrument. Each
        /// named case sets DLSRef.SS.LTE.eNodeBCount and, where UTRAN or GERAN is named, the WCDMA
        /// and GSM counts. A pending flag is raised only when a stored count differs from the
        /// wanted one, so a second call with the same value raises nothing new. This method never
        /// clears a flag; eAATechnologySwitch does. Its whole result is m_NetworkConfigMode plus
        /// the DLSRef fields, which SetNetworkConfiguration reads straight afterwards.
        /// </summary>
        internal void SetNetworkConfigurationHelper( DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum WrappedNetworkConfiguration )
        {
            // Every exception raised in the switch is rethrown wrapped in a DLSException, so
            // callers handle a single exception type.
            try
            {
                // In every multi-eNodeB case named below, the chosen eAA mode names one eNodeB.
                // The number of eNodeBs travels separately in DLSRef.SS.LTE.eNodeBCount, which
                // SetNetworkConfiguration compares against m_eAAObj.LTE.eNodeB.Count.
                switch( WrappedNetworkConfiguration )
                {
                        // OTA_V3 added the following two Network Cases @ 08-12-2008
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB :
                        {
                            DLSMain.InstrumentAPITrace("Platform indicates single-NodeB");
                            // The old count is logged before it is changed, so the trace shows
                            // both the previous value and the value written below.
                            DLSMain.InstrumentAPITrace("Last DLSRef.SS.LTE.eNodeBCount=" + DLSRef.SS.LTE.eNodeBCount);
                            // Example: a stored count of 3 becomes 1 and m_bAddeNodeBPending turns
                            // true. A stored count of 1 is left as it is, and the flag keeps
                            // whatever value an earlier call gave it.
                            if (DLSRef.SS.LTE.eNodeBCount != 1)
                            {
                                DLSRef.SS.LTE.eNodeBCount = 1;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.LTE.eNodeBCount=1, m_bAddeNodeBPending=true");
                                DLSRef.m_bAddeNodeBPending = true;
                            }
                            DLSMain.InstrumentAPITrace("m_NetworkConfigMode=eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB");                            
                            // Pure LTE mode with no UTRAN, GERAN or BSC part.
                            m_NetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB;
                        }
                        break;
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB:
                        {
                            DLSMain.InstrumentAPITrace("Platform indicates dual-eNodeB configuration!");
                            DLSMain.InstrumentAPITrace("Last DLSRef.SS.LTE.eNodeBCount=" + DLSRef.SS.LTE.eNodeBCount);
                            // Example: moving from a one-eNodeB setup, the count 1 becomes 2 and
                            // the flag is raised. SetNetworkConfiguration then reconnects because
                            // of the flag, even though the eAA mode written below is unchanged.
                            if (DLSRef.SS.LTE.eNodeBCount != 2)
                            {
                                DLSRef.SS.LTE.eNodeBCount = 2;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.LTE.eNodeBCount=2, m_bAddeNodeBPending=true");
                                DLSRef.m_bAddeNodeBPending = true;
                            }
                            DLSMain.InstrumentAPITrace("m_NetworkConfigMode=eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB");
                            // This is the same eAA mode as the single-eNodeB case; only the count
                            // set above tells the two apart.
                            m_NetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB;
                        }
                        break;
                        // OTA_V3 Added the following two cases for 3-eNodeB and 4-eNodeB
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_3eNB:
                        {
                            DLSMain.InstrumentAPITrace("Platform indicates three-eNodeB configuration!");
                            DLSMain.InstrumentAPITrace("Last DLSRef.SS.LTE.eNodeBCount=" + DLSRef.SS.LTE.eNodeBCount);
                            // A stored count of 3 leaves both the count and the flag unchanged.
                            if (DLSRef.SS.LTE.eNodeBCount != 3)
                            {
                                DLSRef.SS.LTE.eNodeBCount = 3;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.LTE.eNodeBCount=3, m_bAddeNodeBPending=true");
                                DLSRef.m_bAddeNodeBPending = true;
                            }
                            DLSMain.InstrumentAPITrace("m_NetworkConfigMode=eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB");
                            // The three-eNodeB layout still maps to the single-eNodeB eAA mode;
                            // the count of 3 carries the difference.
                            m_NetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB;
                        }
                        break;
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_4eNB:
                        {
                            DLSMain.InstrumentAPITrace("Platform indicates four-eNodeB configuration!");
                            DLSMain.InstrumentAPITrace("Last DLSRef.SS.LTE.eNodeBCount=" + DLSRef.SS.LTE.eNodeBCount);
                            // Example: a stored count of 2 becomes 4 and raises
                            // m_bAddeNodeBPending.
                            if (DLSRef.SS.LTE.eNodeBCount != 4)
                            {
                                DLSRef.SS.LTE.eNodeBCount = 4;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.LTE.eNodeBCount=4, m_bAddeNodeBPending=true");
                                DLSRef.m_bAddeNodeBPending = true;
                            }
                            DLSMain.InstrumentAPITrace("m_NetworkConfigMode=eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB");
                            // The four-eNodeB layout also maps to the single-eNodeB eAA mode, with
                            // the difference carried by the count of 4.
                            m_NetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB;
                        }
                        break;
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN:
                        {
                            DLSMain.InstrumentAPITrace("Platform indicates single-NodeB single-UTRAN configuration!");
                            DLSMain.InstrumentAPITrace("Last DLSRef.SS.LTE.eNodeBCount=" + DLSRef.SS.LTE.eNodeBCount);
                            if (DLSRef.SS.LTE.eNodeBCount != 1)
                            {
                                DLSRef.SS.LTE.eNodeBCount = 1;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.LTE.eNodeBCount=1, m_bAddeNodeBPending=true");
                                DLSRef.m_bAddeNodeBPending = true;
                            }
                            DLSMain.InstrumentAPITrace("Last WCDMA.FullCellCount =" + DLSRef.SS.UMTS.WCDMA.FullCellCount + ", WCDMA.CellCount=" + DLSRef.SS.UMTS.WCDMA.CellCount
                                                                                    + ", GSM.CellCount=" + DLSRef.SS.UMTS.GSM.CellCount);
                            // All three counts are tested together. If any one differs, all three
                            // are rewritten and m_bAddNodeBHSPending is raised. Example: WCDMA
                            // counts of 1 and 1 with a GSM count of 0 lead to all three being set
                            // to 1 and the flag turning true.
                            if (DLSRef.SS.UMTS.WCDMA.FullCellCount != 1 || DLSRef.SS.UMTS.WCDMA.CellCount != 1 || DLSRef.SS.UMTS.GSM.CellCount != 1)
                            {
                                DLSMain.InstrumentAPITrace("DLSRef.SS.UMTS.WCDMA.FullCellCount = 1");
                                DLSRef.SS.UMTS.WCDMA.FullCellCount = 1;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.UMTS.WCDMA.CellCount = 1");
                                DLSRef.SS.UMTS.WCDMA.CellCount = 1;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.UMTS.GSM.CellCount = 1");
                                DLSRef.SS.UMTS.GSM.CellCount = 1;
                                DLSMain.InstrumentAPITrace("DLSRef.m_bAddNodeBHSPending = true");
                                DLSRef.m_bAddNodeBHSPending = true;
                                // The six-entry presence array marks only index 0, one WCDMA cell
                                // in the first slot. A new array is assigned only inside this
                                // branch, so the existing array is kept when the counts already
                                // match.
                                DLSRef.SS.UMTS.WCDMA.IsCellPresent = new bool[] { true, false, false, false, false, false };
                            }

                            DLSMain.InstrumentAPITrace("m_NetworkConfigMode=eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1UTRAN_1GERAN");
                            m_NetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1UTRAN_1GERAN;
                        }
                        break;
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN:
                        {
                            
                            DLSMain.InstrumentAPITrace("Platform indicates single-NodeB single-UTRAN configuration!");
                            DLSMain.InstrumentAPITrace("Last DLSRef.SS.LTE.eNodeBCount=" + DLSRef.SS.LTE.eNodeBCount);
                            // The same eNodeB check as the LTE-only cases runs first,
                            // independently of the UMTS check below.
                            if (DLSRef.SS.LTE.eNodeBCount != 1)
                            {
                                DLSRef.SS.LTE.eNodeBCount = 1;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.LTE.eNodeBCount=1, m_bAddeNodeBPending=true");
                                DLSRef.m_bAddeNodeBPending = true;
                            }
                            DLSMain.InstrumentAPITrace("Last WCDMA.FullCellCount =" + DLSRef.SS.UMTS.WCDMA.FullCellCount + ", WCDMA.CellCount=" + DLSRef.SS.UMTS.WCDMA.CellCount);
                            // The GSM count is neither tested nor changed here, so a GSM count
                            // left by an earlier GERAN layout stays as it was.
                            if (DLSRef.SS.UMTS.WCDMA.FullCellCount != 1 || DLSRef.SS.UMTS.WCDMA.CellCount != 1)
                            {
                                DLSMain.InstrumentAPITrace("DLSRef.SS.UMTS.WCDMA.FullCellCount = 1");
                                DLSRef.SS.UMTS.WCDMA.FullCellCount = 1;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.UMTS.WCDMA.CellCount = 1");
                                DLSRef.SS.UMTS.WCDMA.CellCount = 1;
                                DLSMain.InstrumentAPITrace("DLSRef.m_bAddNodeBHSPending = true");
                                DLSRef.m_bAddNodeBHSPending = true;

                                // One WCDMA cell, at index 0 of the six slots.
                                DLSRef.SS.UMTS.WCDMA.IsCellPresent = new bool[] { true, false, false, false, false, false };
                            }
                            DLSMain.InstrumentAPITrace("m_NetworkConfigMode=eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1UTRAN");
                            // Selects the single-UTRAN eAA mode that has no GERAN part.
                            m_NetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1UTRAN;
                            
                        }
                        break;
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN:
                        {
                            DLSMain.InstrumentAPITrace("Platform indicates single-NodeB dual-UTRAN configuration!");
                            DLSMain.InstrumentAPITrace("Last DLSRef.SS.LTE.eNodeBCount=" + DLSRef.SS.LTE.eNodeBCount);
                            // The LTE side of this layout is the same as in the single-eNodeB
                            // cases.
                            if (DLSRef.SS.LTE.eNodeBCount != 1)
                            {
                                DLSRef.SS.LTE.eNodeBCount = 1;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.LTE.eNodeBCount=1, m_bAddeNodeBPending=true");
                                DLSRef.m_bAddeNodeBPending = true;
                            }
                            DLSMain.InstrumentAPITrace("Last WCDMA.FullCellCount =" + DLSRef.SS.UMTS.WCDMA.FullCellCount + ", WCDMA.CellCount=" + DLSRef.SS.UMTS.WCDMA.CellCount);
                            // Example: counts of 1 and 1 left by a single-UTRAN layout fail this
                            // test, so both counts are set to 2 and the flag is raised.
                            if (DLSRef.SS.UMTS.WCDMA.FullCellCount != 2 || DLSRef.SS.UMTS.WCDMA.CellCount != 2)
                            {
                                DLSMain.InstrumentAPITrace("DLSRef.SS.UMTS.WCDMA.FullCellCount = 2");
                                DLSRef.SS.UMTS.WCDMA.FullCellCount = 2;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.UMTS.WCDMA.CellCount = 2");
                                DLSRef.SS.UMTS.WCDMA.CellCount = 2;
                                
                                // Two WCDMA cells are marked present at indexes 0 and 2; indexes
                                // 1, 3, 4 and 5 stay false.
                                DLSRef.SS.UMTS.WCDMA.IsCellPresent = new bool[] { true, false, true, false, false, false };
                                DLSMain.InstrumentAPITrace("DLSRef.m_bAddNodeBHSPending = true");
                                DLSRef.m_bAddNodeBHSPending = true;
                            }
                            DLSMain.InstrumentAPITrace("m_NetworkConfigMode=eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1UTRAN");
                            // The mode names one UTRAN even though two WCDMA cells are stored. The
                            // second cell reaches the instrument only through
                            // m_bAddNodeBHSPending, because the comparison in
                            // SetNetworkConfiguration does not look at WCDMA counts.
                            m_NetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1UTRAN;
                        }
                        break;
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN:
                        {
                            DLSMain.InstrumentAPITrace("Platform indicates dual-eNodeB single-UTRAN configuration!");
                            DLSMain.InstrumentAPITrace("Last DLSRef.SS.LTE.eNodeBCount=" + DLSRef.SS.LTE.eNodeBCount);
                            // Two eNodeBs plus one UTRAN; the eNodeB and WCDMA checks are
                            // separate, so either one alone can raise its own flag.
                            if (DLSRef.SS.LTE.eNodeBCount != 2)
                            {
                                DLSRef.SS.LTE.eNodeBCount = 2;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.LTE.eNodeBCount=2, m_bAddeNodeBPending=true");
                                DLSRef.m_bAddeNodeBPending = true;
                            }
                            DLSMain.InstrumentAPITrace("Last WCDMA.FullCellCount =" + DLSRef.SS.UMTS.WCDMA.FullCellCount + ", WCDMA.CellCount=" + DLSRef.SS.UMTS.WCDMA.CellCount);
                            // Example: WCDMA counts of 2 and 2 left by a dual-UTRAN layout become
                            // 1 and 1, and m_bAddNodeBHSPending is raised.
                            if (DLSRef.SS.UMTS.WCDMA.FullCellCount != 1 || DLSRef.SS.UMTS.WCDMA.CellCount != 1)
                            {
                                DLSMain.InstrumentAPITrace("DLSRef.SS.UMTS.WCDMA.FullCellCount = 1");
                                DLSRef.SS.UMTS.WCDMA.FullCellCount = 1;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.UMTS.WCDMA.CellCount = 1");
                                DLSRef.SS.UMTS.WCDMA.CellCount = 1;
                                DLSMain.InstrumentAPITrace("DLSRef.m_bAddNodeBHSPending = true");
                                DLSRef.m_bAddNodeBHSPending = true;
                                DLSRef.SS.UMTS.WCDMA.IsCellPresent = new bool[] { true, false, false, false, false, false };
                            }
                            DLSMain.InstrumentAPITrace("m_NetworkConfigMode=eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1UTRAN");
                            // Same eAA mode as the single-eNodeB single-UTRAN case; the eNodeB
                            // count of 2 carries the difference.
                            m_NetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1UTRAN;
                        }
                        break;
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN_1GERAN:
                        {
                            DLSMain.InstrumentAPITrace("Platform indicates dual-eNodeB single-UTRAN configuration!");
                            DLSMain.InstrumentAPITrace("Last DLSRef.SS.LTE.eNodeBCount=" + DLSRef.SS.LTE.eNodeBCount);
                            // The trace text above matches the single-UTRAN case, but this case
                            // also checks the GSM count below.
                            if (DLSRef.SS.LTE.eNodeBCount != 2)
                            {
                                DLSRef.SS.LTE.eNodeBCount = 2;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.LTE.eNodeBCount=2, m_bAddeNodeBPending=true");
                                DLSRef.m_bAddeNodeBPending = true;
                            }
                            DLSMain.InstrumentAPITrace("Last WCDMA.FullCellCount =" + DLSRef.SS.UMTS.WCDMA.FullCellCount + ", WCDMA.CellCount=" + DLSRef.SS.UMTS.WCDMA.CellCount
                                                                                     + ", GSM.CellCount=" + DLSRef.SS.UMTS.GSM.CellCount);
                            // As in the single-eNodeB GERAN case, any one of the three counts
                            // being off causes all three to be rewritten.
                            if (DLSRef.SS.UMTS.WCDMA.FullCellCount != 1 || DLSRef.SS.UMTS.WCDMA.CellCount != 1 || DLSRef.SS.UMTS.GSM.CellCount != 1)
                            {
                                DLSMain.InstrumentAPITrace("DLSRef.SS.UMTS.WCDMA.FullCellCount = 1");
                                DLSRef.SS.UMTS.WCDMA.FullCellCount = 1;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.UMTS.WCDMA.CellCount = 1");
                                DLSRef.SS.UMTS.WCDMA.CellCount = 1;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.UMTS.GSM.CellCount = 1");
                                DLSRef.SS.UMTS.GSM.CellCount = 1;
                                DLSMain.InstrumentAPITrace("DLSRef.m_bAddNodeBHSPending = true");
                                DLSRef.m_bAddNodeBHSPending = true;
                                DLSRef.SS.UMTS.WCDMA.IsCellPresent = new bool[] { true, false, false, false, false, false };
                            }
                            DLSMain.InstrumentAPITrace("m_NetworkConfigMode=eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1UTRAN_1GERAN");
                            // The GERAN-capable single-eNodeB mode; the eNodeB count of 2 set
                            // above tells it apart.
                            m_NetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1UTRAN_1GERAN;
                        }
                        break;
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN:
                        {
                            DLSMain.InstrumentAPITrace("Platform indicates dual-eNodeB dual-UTRAN configuration!");
                            DLSMain.InstrumentAPITrace("Last DLSRef.SS.LTE.eNodeBCount=" + DLSRef.SS.LTE.eNodeBCount);
                            // Two eNodeBs with two UTRAN cells combine both the dual-eNodeB and
                            // the dual-UTRAN rules.
                            if (DLSRef.SS.LTE.eNodeBCount != 2)
                            {
                                DLSRef.SS.LTE.eNodeBCount = 2;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.LTE.eNodeBCount=2, m_bAddeNodeBPending=true");
                                DLSRef.m_bAddeNodeBPending = true;
                            }
                            DLSMain.InstrumentAPITrace("Last WCDMA.FullCellCount =" + DLSRef.SS.UMTS.WCDMA.FullCellCount + ", WCDMA.CellCount=" + DLSRef.SS.UMTS.WCDMA.CellCount);
                            // The GSM count is not checked here, as in the other layouts without
                            // GERAN.
                            if (DLSRef.SS.UMTS.WCDMA.FullCellCount != 2 || DLSRef.SS.UMTS.WCDMA.CellCount != 2)
                            {
                                DLSMain.InstrumentAPITrace("DLSRef.SS.UMTS.WCDMA.FullCellCount = 2");
                                DLSRef.SS.UMTS.WCDMA.FullCellCount = 2;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.UMTS.WCDMA.CellCount = 2");
                                DLSRef.SS.UMTS.WCDMA.CellCount = 2;
                                // Cells at indexes 0 and 2 are marked present, matching the
                                // single-eNodeB dual-UTRAN case.
                                DLSRef.SS.UMTS.WCDMA.IsCellPresent = new bool[] { true, false, true, false, false, false };
                                DLSMain.InstrumentAPITrace("DLSRef.m_bAddNodeBHSPending = true");
                                DLSRef.m_bAddNodeBHSPending = true;
                            }
                            DLSMain.InstrumentAPITrace("m_NetworkConfigMode=eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1UTRAN");
                            // The eNodeB count and the WCDMA counts carry the two-plus-two layout;
                            // the mode itself names one eNodeB and one UTRAN.
                            m_NetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1UTRAN;
                        }
                        break;
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_1BSC_1eAN:
                        {
                            DLSMain.InstrumentAPITrace("Platform indicates dual-eNodeB 1BSC 1eAN configuration!");
                            DLSMain.InstrumentAPITrace("Last DLSRef.SS.LTE.eNodeBCount=" + DLSRef.SS.LTE.eNodeBCount);
                            // Only the eNodeB count is managed for the BSC/eAN layouts; WCDMA and
                            // GSM counts are left untouched.
                            if (DLSRef.SS.LTE.eNodeBCount != 2)
                            {
                                DLSRef.SS.LTE.eNodeBCount = 2;
                                // The trace text here omits the new count, unlike the other cases,
                                // although the count is still set to 2 above.
                                DLSMain.InstrumentAPITrace("m_bAddeNodeBPending=true");
                                DLSRef.m_bAddeNodeBPending = true;
                            }
                            DLSMain.InstrumentAPITrace("m_NetworkConfigMode=eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC_1eAN");
                            // The eAA mode names one eNodeB; the count of 2 carries the
                            // difference.
                            m_NetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC_1eAN;
                        }
                        break;
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1BSC_1eAN:
                        {
                            DLSMain.InstrumentAPITrace("Platform indicates single-NodeB 1BSC 1eAN configuration!");
                            DLSMain.InstrumentAPITrace("Last DLSRef.SS.LTE.eNodeBCount=" + DLSRef.SS.LTE.eNodeBCount);
                            // The LTE side is handled as in the other single-eNodeB cases; no UMTS
                            // counts are touched.
                            if (DLSRef.SS.LTE.eNodeBCount != 1)
                            {
                                DLSRef.SS.LTE.eNodeBCount = 1;
                                DLSMain.InstrumentAPITrace("DLSRef.SS.LTE.eNodeBCount=1, m_bAddeNodeBPending=true");
                                DLSRef.m_bAddeNodeBPending = true;
                            }
                            DLSMain.InstrumentAPITrace("m_NetworkConfigMode=eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC_1eAN");
                            // The same eAA mode as the dual-eNodeB BSC/eAN case; only the eNodeB
                            // count differs.
                            m_NetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC_1eAN;
                        }
                        break;

                    // Platform values without a case of their own pass straight through, with no
                    // counts or flags changed.
                    default:
                        {

                            // The cast keeps the underlying integer value of the platform enum.
                            // Because nothing else changes, a later reconnect for such a value
                            // happens only if this mode differs from m_eAAObj.NetworkConfiguration
                            // or a flag was already pending.
                            m_NetworkConfigMode = (eAirAccessNetworkConfigurationEnum)WrappedNetworkConfiguration;
                        }
                        break;
                }

            }
            catch (System.Exception e)
            {
                // Wraps the failure so that the original exception is still available to the
                // caller inside the DLSException.
                throw new DLSException(e);
            }
        }
        #endregion
        
        #region ************SetNetworkConfiguration ********
        /// <summary>
        /// The helper always runs, even while the platform is disconnected, so the counts, flags
        /// and mode are stored either way. The instrument itself is reconfigured only while
        /// DLSRef.m_PlatformConnectedFlag is true. Flags raised while disconnected stay set, so a
        /// later call made while connected sees them and performs the switch.
        /// </summary>
        internal void SetNetworkConfiguration(DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum WrappedNetworkConfiguration)
        {
            try
            {
                // The same text goes both to DLSLogging and to System.Diagnostics.Trace, so it
                // appears in the library log and in any attached trace listener.
                DLSLogging.InstrumentTrace("SetNetworkConfiguration:" + WrappedNetworkConfiguration.ToString()
                    + " : DLSRef.m_PlatformConnectedFlag:" + DLSRef.m_PlatformConnectedFlag);
                System.Diagnostics.Trace.WriteLine("SetNetworkConfiguration:" + WrappedNetworkConfiguration.ToString() + " : DLSRef.m_PlatformConnectedFlag:" + DLSRef.m_PlatformConnectedFlag);

                // This call must run before the comparison below, because it refreshes
                // m_NetworkConfigMode, the counts and the pending flags that the comparison reads.
                SetNetworkConfigurationHelper(WrappedNetworkConfiguration);

                if (DLSRef.m_PlatformConnectedFlag == true)
                {
                    // Logs both sides of the comparison so the trace shows why a reconnect did or
                    // did not happen.
                    DLSLogging.InstrumentTrace("SetNetworkConfiguration() m_NetworkConfigMode=" + m_NetworkConfigMode
                        + ", m_eAAObj.NetworkConfiguration=" + m_eAAObj.NetworkConfiguration + ", eNodeBCount=" + DLSRef.SS.LTE.eNodeBCount
                        + ", eAA eNodeB.Count=" + m_eAAObj.LTE.eNodeB.Count);
                    System.Diagnostics.Trace.WriteLine("SetNetworkConfiguration() m_NetworkConfigMode=" + m_NetworkConfigMode
                        + ", m_eAAObj.NetworkConfiguration=" + m_eAAObj.NetworkConfiguration + ", eNodeBCount=" + DLSRef.SS.LTE.eNodeBCount
                        + ", eAA eNodeB.Count=" + m_eAAObj.LTE.eNodeB.Count);

                    // All four conditions must hold to skip the reconnect; the two enums are
                    // compared as integers because they are different types. Example: the
                    // instrument is in 1eNB_1UTRAN with two eNodeBs, and the platform asks for
                    // NetworkConfig_2eNB_1UTRAN with WCDMA counts already at 1. The modes are
                    // equal, the count of 2 matches and neither flag is set, so no reconnect
                    // happens.
                    if ((int)m_eAAObj.NetworkConfiguration == (int)m_NetworkConfigMode && !DLSRef.m_bAddeNodeBPending &&
                        !DLSRef.m_bAddNodeBHSPending && DLSRef.SS.LTE.eNodeBCount == m_eAAObj.LTE.eNodeB.Count)
                    {
                        DLSLogging.Trace("No need to reset Network configuration, eAA and DLS match");
                    }
                    else
                    {
                        // Any mismatch, or any pending flag, leads to a full disconnect and
                        // reconnect without a test configuration file.
                        eAATechnologySwitch();
                    }
                }
            }
            catch (System.Exception e)
            {
                // Failures from logging, the helper or the switch all reach the caller as a
                // DLSException.
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// Switches eAA Network technology configuration
        /// </summary>
        private void eAATechnologySwitch()
        {
            // A null path makes eAAConnect call m_eAAObj.Connect() rather than load a test
            // configuration file.
            eAATechnologySwitch(null);
        }

        /// <summary>
        /// Disconnects eAA, gives it the network configuration chosen from the platform and
        /// connects it again, with the TCF when one is given. The pending eNodeB flags are
        /// consumed here.
        /// </summary>
        private void eAATechnologySwitch(string TCFPath)
        {
            // In VALIDATION_MODE the instrument is neither disconnected nor given a new
            // configuration, and eAAConnect also does nothing in that mode, so only the
            // bookkeeping at the end runs.
            if (DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                // The new configuration is written in the gap between this disconnect and the
                // connect below.
                eAADisconnect();
                DLSMain.InstrumentAPITrace("Set::eAA.NetworkConfiguration", m_NetworkConfigMode);
                // The cast carries the numeric value from the library's mode enum over to the eAA
                // API enum.
                m_eAAObj.NetworkConfiguration = (eAANetworkConfigEnum)m_NetworkConfigMode;
            }
            // If this call throws, the lines below are skipped. The flags then stay raised and
            // m_PrevNetworkConfigMode keeps its old value, so the next SetNetworkConfiguration
            // made while connected attempts the switch again.
            eAAConnect(TCFPath);
            // Records the mode that was just applied.
            m_PrevNetworkConfigMode = m_NetworkConfigMode;
            // Clearing both flags only after a successful connect is what lets the next
            // SetNetworkConfiguration skip the reconnect when nothing has changed.
            DLSRef.m_bAddeNodeBPending = false;
            DLSRef.m_bAddNodeBHSPending = false;
        }

        /// <summary>
        /// Returns true if  _NetworkConfigMode has UMTS present
        /// </summary>
        /// <param name="_NetworkConfigMode"></param>
        /// <returns></returns>
        private bool IsUMTS_In_NetworkMode(eAirAccessNetworkConfigurationEnum _NetworkConfigMode)
        {
            // Returns true for the twelve listed modes, each of which names a UTRAN or a GERAN
            // part. Any other value, including pure LTE modes and BSC/eAN modes without UTRAN or
            // GERAN, falls through to false.
            switch (_NetworkConfigMode)
            {
                case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_2BSC_1UTRAN:
                case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_2BSC_1UTRAN_1GERAN:
                case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_2BSC_1GERAN:
                case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC_1eAN_1UTRAN:
                case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC_1eAN_1UTRAN_1GERAN:
                case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC_1eAN_1GERAN:
                case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1UTRAN:
                case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1UTRAN_1GERAN:
                case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1GERAN:
                case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC_1UTRAN:
                case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC_1UTRAN_1GERAN:
                case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC_1GERAN:
                    return true;

                default:
                    return false;
            }
        }


        /// <summary>
        /// Connect to eAA using test configuration file
        /// </summary>
        /// <param name="TCFPath"></param>
        private void eAAConnect(String TCFPath)
        {
            // In VALIDATION_MODE nothing is called, and the method returns at once without error.
            if (DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                try
                {
                    // A non-empty path selects InitializeWithTestConfigurationFile, while null or
                    // "" selects a plain Connect. Both branches then block in
                    // WaitUntileAAConnects, so an exception thrown while waiting is also caught
                    // below.
                    if (!String.IsNullOrEmpty(TCFPath))
                    {
                        DLSMain.InstrumentAPITrace("eAA.InitializeWithTestConfigurationFile", TCFPath);
                        // Loads the given test configuration file in place of a plain connect.
                        m_eAAObj.InitializeWithTestConfigurationFile(TCFPath);
                        WaitUntileAAConnects();
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("eAA.Connect");
                        // Plain connect with no test configuration file.
                        m_eAAObj.Connect();
                        WaitUntileAAConnects();
                    }

                   
                }
                catch (System.Exception e)
                {  
                    // The full exception text is logged before its type decides between a retry
                    // and a rethrow.
                    DLSMain.InstrumentAPITrace("Exception of type : ", e.ToString());
                    // Only E_BUSY_Exception gets the delayed retry; any other exception is wrapped
                    // in a DLSException straight away.
                    if (e is E_BUSY_Exception)
                    {
                        DLSMain.InstrumentAPITrace("E_BUSY_Exception detected from eAirAccess, Sleeping for 2 minutes ... please wait");
                        // The loop runs 480 times at 250 ms each, which gives a 120 second wait.
                        // DoEvents keeps the Windows Forms message loop running so the UI does not
                        // freeze. After the wait the same call is made once more, and any failure
                        // of that second attempt is wrapped in a DLSException.
                        for (int i = 0; i < 480; i++)
                        {
                            System.Windows.Forms.Application.DoEvents();
                            System.Threading.Thread.Sleep(250);
                        }
                        try
                        {
                            // The retry makes the same branch choice as the first attempt, so it
                            // repeats the call that failed.
                            if (!String.IsNullOrEmpty(TCFPath))
                                m_eAAObj.InitializeWithTestConfigurationFile(TCFPath);
                            else
                                m_eAAObj.Connect();
                            // The retry waits for the connection in the same way as the first
                            // attempt.
                            WaitUntileAAConnects();
                        }
                        catch (System.Exception retryEx)
                        {
                            // No third attempt is made; a second failure ends the connect.
                            throw new DLSException(retryEx);
                        }
                    }
                    else
                        throw new DLSException(e);
                }

            }
            
        }


        /// <summary>
        /// Returns true while eAirAccess is not yet connected
        /// and its connection is still in progress
        /// </summary>
        /// <returns></returns>
        private bool IsEAAConnectionInProgress()
        {
            // True only while the instrument is both not connected and still in progress. Example:
            // once connected, it returns false even if in-progress still reports true. When the
            // instrument is neither connected nor in progress, it also returns false, so a wait on
            // this predicate ends without a connection.
            return !(m_eAAObj.IsConnected()) && m_eAAObj.IsConnectionInProgress();
        }
        /// <summary>
        /// Passes a timeout, the label "Connection", the predicate's name as text and the
        /// IsEAAConnectionInProgress delegate to WaitUntilActionCompletes.
        /// </summary>
        private void WaitUntileAAConnects()
        {
            // Example: a MaximumConnectionTime of 120 gives a timeout of 180 seconds.
            int timeoutInSeconds = m_eAAObj.MaximumConnectionTime + 60;//add one minute
            DLSMain.InstrumentAPITrace("Adjusted eAA conn. Timeout set to ", timeoutInSeconds);
            WaitUntilActionCompletes(timeoutInSeconds, "Connection", "IsEAAConnectionInProgress()",
                new ActionInProgress(IsEAAConnectionInProgress));
        }
        /// <summary>
        /// Waits for eAA to Get Initialized
        /// </summary>
        private void WaitForeAAInitialization()
        {
            // Uses the same timeout and the same predicate as WaitUntileAAConnects; only the label
            // "Initialization" differs, so initialization counts as finished once the connection
            // is no longer in progress.
            int timeoutInSeconds = m_eAAObj.MaximumConnectionTime + 60;//add one minute
            DLSMain.InstrumentAPITrace("Adjusted eAA conn. Timeout set to ", timeoutInSeconds);
            WaitUntilActionCompletes(timeoutInSeconds, "Initialization", "IsEAAConnectionInProgress()",
                new ActionInProgress(IsEAAConnectionInProgress));
        }

        
        #endregion
           #endregion ************End Function Prototypes ***********
    }
    #endregion CeAirAccess
}
