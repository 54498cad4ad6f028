/*
 * Drives the eAirAccess API object held in m_eAAObj through loading a test configuration file,
 * disconnecting, duplex and carrier-aggregation setup, and reading the test results queue, and
 * traces each API call through DLSMain.InstrumentAPITrace. Loading a configuration file
 * initializes the current object. On busy or fail errors it closes that object and builds a fresh
 * one, then waits for initialization. The setup methods read the platform, network configuration
 * and channel-emulator mapping from DLSRef and the mode fields, and push the matching RF and CA
 * settings to the E2010 units. Result retrieval polls the results queue in 500 ms steps, up to a
 * timeout given in seconds. The position-based Find helpers and ClearResultsQ take m_ResultQ_Lock
 * around queue access. Loading, LTE duplex and CA setup wrap failures in DLSException, while the
 * CDMA duplex setter and the disconnect only trace them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using eAirAccess.API;
using eAirAccessInterfaces;
using System.Windows.Forms;
using System.Threading;
using Miroria.AirAccessLib30;
namespace DevelopmentLibraryServices.Instruments
{
    public partial class CeAirAccess : BaseInstrument
    {
        /// <summary>
        /// Blocks until the ActionInProgress delegate returns false or Timeout seconds have passed,
        /// whichever comes first. It keeps the Windows message loop pumping so the UI stays
        /// responsive, and logs progress about every ten seconds. Afterwards it throws if the eAA
        /// object is not initialized, even when the action finished in time. Otherwise it only
        /// traces whether the action completed or timed out, so callers cannot tell the two apart
        /// from the return.
        /// </summary>
        private void WaitUntilActionCompletes(int Timeout, string ActionName, string ProgressMessage, ActionInProgress ActionInProgress)
        {
            DateTime Start = DateTime.Now;
            TimeSpan Duration = new TimeSpan(0);
            // Holds the last whole second that was logged, so the same ten-second mark is not
            // logged twice.
            int lastTimeElapsedInSeconds = 0;
            int timeLogIntervalInSeconds = 10;
            while (ActionInProgress() && (Duration.TotalSeconds < Timeout))
            {
                // Each pass waits about one second in ten 100 ms slices. Application.DoEvents runs
                // between slices so window messages are processed during the wait.
                for (int i = 0; i < 10; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(100);
                }
                Duration = DateTime.Now.Subtract(Start);
                int currentTimeElapsedInSeconds = (int)Duration.TotalSeconds;
                // Logs only when the whole elapsed seconds is a multiple of ten and differs from
                // the last logged value. For example, 20.4 s truncates to 20, 20 % 10 is 0, and 20
                // differs from 10, so one line is written.
                if (currentTimeElapsedInSeconds % timeLogIntervalInSeconds == 0)
                {
                    if (currentTimeElapsedInSeconds != lastTimeElapsedInSeconds)
                    {
                        DLSMain.InstrumentAPITrace(ProgressMessage + ", Time Elapsed = " + currentTimeElapsedInSeconds.ToString() + " seconds");
                        lastTimeElapsedInSeconds = currentTimeElapsedInSeconds;
                    }
                }
            }
            if (m_eAAObj.Initialized == false)
            {
                throw new DLSException("CS8 IT initialize failure, stop current case");
            }
            // Completion is judged by elapsed time alone. A delegate that turns false after the
            // deadline still gets the timeout message.
            if (Duration.TotalSeconds < Timeout)
            {
                DLSMain.InstrumentAPITrace(ActionName + " completed");
            }
            else
            {
                DLSMain.InstrumentAPITrace("Exceeded DLS Timeout for " + ActionName);
            }
        }

        /// <summary>
        /// Returns true only when the object reported Initialized and Disconnect returned without
        /// throwing. It returns false when nothing was connected and when Disconnect failed.
        /// </summary>
        private bool eAADisconnect()
        {
            bool retVal = false;
            try
            {
                DLSMain.InstrumentAPITrace("Get::eAA.Initialized");
                if (m_eAAObj.Initialized)
                {
                    DLSMain.InstrumentAPITrace("eAA.Disconnect");
                    m_eAAObj.Disconnect();
                    retVal = true;
                }
                else
                {
                    DLSMain.InstrumentAPITrace("eAA not initialized, so no need to disconnect");
                }
            }
            catch (Exception ex)
            {
                DLSMain.InstrumentAPITrace("Exception while calling eAA.Disconnect", ex.Message);
                DLSMain.InstrumentAPITrace("Exception of type : ", ex.ToString());
                // After a busy error it waits 4 * 60 * 2 = 480 slices of 250 ms, which is 120 s,
                // pumping messages throughout. It still returns false, so the caller must decide
                // whether to try again.
                if (ex is E_BUSY_Exception)
                {
                    DLSMain.InstrumentAPITrace("E_BUSY_Exception detected from eAirAccess, Sleeping for 2 minutes ... please wait");
                    for (int i = 0; i < 4 * 60 * 2; i++)
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(250);
                    }
                }
            }
            return retVal;
        }


        /// <summary>
        /// Loads a test configuration file and returns DLS_SUCCESS only when the object ends up
        /// initialized. Every failure path throws a DLSException instead of returning DLS_ERROR.
        /// Busy or fail errors from the first load trigger a full teardown and re-creation of the
        /// API object. Any other load exception is kept and rethrown only if initialization later
        /// turns out to have failed.
        /// </summary>
        private DLSResultEnum impLoadTestConfigurationFile(string TestConfigurationFile)
        {
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            Exception savex = null;
            Exception ex;
            try
            {
                DLSMain.InstrumentAPITrace("eAA.InitializeWithTestConfigurationFile", TestConfigurationFile);
                // With a pending FULL_RESET, the E2010 is told to reboot fully as part of this
                // load. The flag is cleared again once initialization succeeds.
                if (m_ResetInEnsureIdle == ResetOptionsInEnsureIdleEnum.FULL_RESET)
                {
                    DLSMain.InstrumentAPITrace("Set::eAA.Instruments.E2010S.ForceFullReboot", true);
                    m_eAAObj.Instruments.E2010S.ForceFullReboot = true;
                }
                m_eAAObj.InitializeWithTestConfigurationFile(TestConfigurationFile);

            }
            catch (Exception e)
            {
                ex = e;
                DLSMain.InstrumentAPITrace("Trace the ex:", ex.Message);
                // Only these two error types start the recovery. Other exceptions fall through to
                // savex and the wait below.
                if ((ex is E_FAIL_Exception) || (ex is E_BUSY_Exception))
                {
                    DLSMain.InstrumentAPITrace("Start recovery plan for load TCF file.");
                    // This Disconnect sits outside the inner try, so an exception from it leaves
                    // the method as thrown, without a DLSException wrapper.
                    m_eAAObj.Disconnect();
                    try
                    {
                        DLSMain.InstrumentAPITrace("Start recovery plan for load TCF file.");
                        DLSMain.InstrumentAPITrace("Start to call eAA.close(). setting ForceCloseEnable to false");
                        // The object is closed with ForceCloseEnable off, left alone for 30 s, and
                        // released with a forced collection. Only then is a new instance created
                        // and InitInstance called on it, before it is connected again with the
                        // same file.
                        m_eAAObj.ForceCloseEnable = false;
                        m_eAAObj.Close();                      
                        DLSMain.InstrumentAPITrace("Finsh  calling eAA.close().");
                        DLSMain.InstrumentAPITrace("Wait 30s...");
                        System.Threading.Thread.Sleep(30 * 1000);
                        m_eAAObj = null;
                        System.GC.Collect();
                        DLSMain.InstrumentAPITrace("Instantiating eAA...");
                        m_eAAObj = new eAirAccessAPI();
                        DLSMain.InstrumentAPITrace("eAA.InitInstance...");
                        m_eAAObj.InitInstance();
                        DLSMain.InstrumentAPITrace("eAA.TestConfigurationFile...");
                        eAAConnect(TestConfigurationFile);

                    }
                    catch (Exception exx)
                    {

                        throw new DLSException("Met the issue:The operation is not allowed on non-connected sockets, so Disconnecr eAA, however, when Connect eAA, found the exception:", exx.Message);
                    }
                }
                else
                {
                    savex = new DLSException("Exception while loading TCF", e);
                }
            }
            // Both the normal path and the recovery path continue here, waiting for the connection
            // and then reading Initialized to decide the outcome.
            try
            {
                DLSMain.InstrumentAPITrace("eAA.WaitUntilInitializationDone");
                WaitUntileAAConnects();
                System.Threading.Thread.Sleep(1000);
                DLSMain.InstrumentAPITrace("Get::eAA.Initialized");
                if (m_eAAObj.Initialized)
                {
                    Result = DLSResultEnum.DLS_SUCCESS;
                    if (m_ResetInEnsureIdle == ResetOptionsInEnsureIdleEnum.FULL_RESET)
                    {
                        DLSMain.InstrumentAPITrace("Set::eAA.Instruments.E2010S.ForceFullReboot", false);
                        m_eAAObj.Instruments.E2010S.ForceFullReboot = false;
                        // Resets the option after a successful full-reboot load, so later loads do
                        // not reboot the E2010 again until FULL_RESET is requested anew.
                        m_ResetInEnsureIdle = ResetOptionsInEnsureIdleEnum.NO_RESET;
                    }
                }
                else
                {
                    // A saved load exception takes precedence over the generic message. Either
                    // way, the catch below wraps it once more as the inner exception.
                    if (savex != null) throw savex;
                    throw new DLSException("eAA.Initialized reported failure");
                }
            }
            catch (Exception x)
            {
                ex = x;
                throw new DLSException("Exception in LoadTestConfigurationFile", ex);
            }
            return Result;
        }

        /// <summary>
        /// Maps the selected network configuration to a flag set of technologies. Every
        /// configuration includes LTE. The BSC configurations add CDMA 1X, the eAN one adds EVDO as
        /// well, and the UTRAN and GERAN configurations add UMTS WCDMA. For example,
        /// eAANetworkConfig_1eNB_1BSC_1eAN gives LTE | CDMA_1X | CDMA_EVDO.
        /// </summary>
        internal TechnologyModeEnum GetTechnologyModeMaskFromSelectedMode()
        {
            TechnologyModeEnum Mode = TechnologyModeEnum.TECHNOLOGY_LTE;
            try
            {
                switch (m_NetworkConfigMode)
                {
                    case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB:
                        Mode = TechnologyModeEnum.TECHNOLOGY_LTE;
                        break;
                    case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_2BSC:
                    case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC:
                        Mode = TechnologyModeEnum.TECHNOLOGY_LTE | TechnologyModeEnum.TECHNOLOGY_CDMA_1X;
                        break;
                    case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC_1eAN:
                        Mode = TechnologyModeEnum.TECHNOLOGY_LTE | TechnologyModeEnum.TECHNOLOGY_CDMA_1X | TechnologyModeEnum.TECHNOLOGY_CDMA_EVDO;
                        break;
                    case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1UTRAN:
                    case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1UTRAN_1GERAN:
                    case eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1GERAN:
                        Mode = TechnologyModeEnum.TECHNOLOGY_LTE | TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA;
                        break;
                    // Any other configuration throws here. The catch below turns it into a
                    // DLSException that carries this message as the inner exception.
                    default:
                        string err;
                        err = "eAA Mode " + m_NetworkConfigMode.ToString() + " not supported for Preconfig Easter Egg";
                        throw new System.Exception(err);
                }
            }
            catch (Exception e)
            {
                throw new DLSException("Exception encountered during GetTechModeMask (Easter Egg)", e);
            }
            return Mode;

        }

        /// <summary>
        /// Reapplies path-loss attenuation on each eNodeB's RF channel. It does nothing in
        /// validation mode or when the eAA object is absent or not initialized.
        /// </summary>
        private void UpdatePathLossAttenuation()
        {
            if (DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                if ((m_eAAObj != null) && m_eAAObj.Initialized)
                {
                    DevelopmentLibraryServices.SS.LTE.LTE LTE = DLSRef.SS.LTE;
                    for (int eNBIndex = 0; eNBIndex < DLSRef.SS.LTE.eNodeBCount; eNBIndex++)
                    {

                        LTE.eNodeB[eNBIndex].PHY.RFChannel.SetPathLossAttenuation();
                    }
                }
            }
        }
        /// <summary>
        /// Returns 0 when no eAA object exists, and otherwise the physical cell count the library
        /// reports. Any failure is rethrown as a DLSException.
        /// </summary>
        public int GetNumberOfLTECells()
        {
            try
            {
                int cellCount = 0;
                if (m_eAAObj != null)
                {
                    DLSMain.InstrumentAPITrace("get::eAA.LTE.NumOfPhysicalCellsAvailable");
                    cellCount = m_eAAObj.LTE.NumOfPhysicalCellsAvailable;
                }
                return cellCount;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }

        }

        /// <summary>
        /// Walks the eNodeBs in order and stops at the first Critical status, at the configured
        /// count, or at the first null eNodeB entry. It returns the status of the last unit it
        /// read, or Idle if none was read. For example, with three units where the second is
        /// Critical, the third is never queried.
        /// </summary>
        public E2010StatusEnum GetE2010PhysicalLayerStatus()
        {
            E2010StatusEnum status = E2010StatusEnum.E2010StatusEnum_Idle;
            for (int i = 0; (i < DLSRef.SS.LTE.eNodeBCount) && (m_eAAObj.LTE.eNodeB[i] != null); i++)
            {
                status = (E2010StatusEnum)m_eAAObj.LTE.eNodeB[i].GetE2010PhysicalLayerStatus();
                if (status == E2010StatusEnum.E2010StatusEnum_Critical)
                {
                    break;
                }
            }
            return status;
        }

        /// <summary>
        /// Acts only on the 8100 B-series platform, when an eAA object exists and the platform is
        /// not in the GartaTra CA external/internal setup. Under those conditions it sets E2010
        /// unit 0's RF I/O configuration from m_LTEDuplexOptions, and sets channel B as well only
        /// when exactly two LTE cells are reported.
        /// </summary>
        private void SetLTEDuplexOptions()
        {
            try
            {
                if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    Platforms.C8100_BSeries Platform = (Platforms.C8100_BSeries)DLSRef.SelectedPlaform;
                    if (m_eAAObj != null)
                    {
                        if (Platform.PlatformConfiguration != Platforms.C8100_BSeries.PlatformConfigurationTypeEnum.GartaTra_CA_DT_External_Internal_Setup)
                        {
                            // Channels 2 to 5 of the channel emulator are checked for a mapping to
                            // E2010 unit 1 cell 1 RF1. Any match overrides the duplex option.
                            if (
                                (DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1)
                                || (DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1)
                                || (DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1)
                                || (DLSRef.SS.ChannelEmulator.Channel[5].InstrumentRFMapping == SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1)
                               )
                            {
                                //We are Directly Paired to the E2010. Please Route only to the E2010
                                if (m_LTEDuplexOptions != LTEDuplexOptionsEnum.NON_DUPLEX)
                                {
                                    DLSMain.InstrumentAPITrace("Forcing Non-Duplex connection mode for E2010 as the 5500 is directly paired to it");
                                    // The override is written back to the field, so it stays in
                                    // effect for later calls until something sets the option
                                    // again.
                                    m_LTEDuplexOptions = LTEDuplexOptionsEnum.NON_DUPLEX;
                                }
                            }

                            // Only DUPLEX selects TXRX. NON_DUPLEX and any other value take the
                            // Tx2Rx1 branch.
                            if (m_LTEDuplexOptions == LTEDuplexOptionsEnum.DUPLEX)
                            {
                                DLSMain.InstrumentAPITrace("eAA.Instruments.E2010S[0].ChannelA_RFIOConfiguration", eAirAccessInterfaces.eAARFIOConfigEnum.eETRARFIOConfiguration_TXRX);
                                m_eAAObj.Instruments.E2010S[0].ChannelA_RFIOConfiguration = eAirAccessInterfaces.eAARFIOConfigEnum.eETRARFIOConfiguration_TXRX;

                                if (GetNumberOfLTECells() == 2)
                                {
                                    DLSMain.InstrumentAPITrace("eAA.Instruments.E2010S[0].ChannelB_RFIOConfiguration", eAirAccessInterfaces.eAARFIOConfigEnum.eETRARFIOConfiguration_TXRX);
                                    m_eAAObj.Instruments.E2010S[0].ChannelB_RFIOConfiguration = eAirAccessInterfaces.eAARFIOConfigEnum.eETRARFIOConfiguration_TXRX;
                                }
                            }
                            else
                            {
                                DLSMain.InstrumentAPITrace("eAA.Instruments.E2010S[0].ChannelA_RFIOConfiguration", eAirAccessInterfaces.eAARFIOConfigEnum.eETRARFIOConfiguration_Tx2Rx1);
                                m_eAAObj.Instruments.E2010S[0].ChannelA_RFIOConfiguration = eAirAccessInterfaces.eAARFIOConfigEnum.eETRARFIOConfiguration_Tx2Rx1;

                                if (GetNumberOfLTECells() == 2)
                                {
                                    DLSMain.InstrumentAPITrace("eAA.Instruments.E2010S[0].ChannelB_RFIOConfiguration", eAirAccessInterfaces.eAARFIOConfigEnum.eETRARFIOConfiguration_Tx2Rx1);
                                    m_eAAObj.Instruments.E2010S[0].ChannelB_RFIOConfiguration = eAirAccessInterfaces.eAARFIOConfigEnum.eETRARFIOConfiguration_Tx2Rx1;
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sets the CDMA RF I/O configuration only for the three configurations that include a BSC,
        /// using TXRX for DUPLEX and TX2_RX1 otherwise. Failures are traced and swallowed, so the
        /// caller continues even if the setting did not take.
        /// </summary>
        private void SetCDMADuplexOptions()
        {
            DLSMain.InstrumentAPITrace("SetCDMADuplexOptions:: m_NetworkConfigMode = ", m_NetworkConfigMode);
            try
            {
                if (m_NetworkConfigMode == eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC ||
                    m_NetworkConfigMode == eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC_1eAN ||
                    m_NetworkConfigMode == eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_2BSC)
                {
                    if (m_CDMADuplexOptions == CDMADuplexOptionsEnum.DUPLEX)
                    {
                        DLSMain.InstrumentAPITrace("Set::eAA.CDMA.RFIOConfiguration", AAIOConfigEnum.AA_TXRX);
                        m_eAAObj.CDMA.RFIOConfiguration = AAIOConfigEnum.AA_TXRX;
                    }
                    else
                    {

                        DLSMain.InstrumentAPITrace("Set::eAA.CDMA.RFIOConfiguration", AAIOConfigEnum.AA_TX2_RX1);
                        m_eAAObj.CDMA.RFIOConfiguration = AAIOConfigEnum.AA_TX2_RX1;
                    }
                }
            }
            catch (Exception ex)
            {
                DLSMain.InstrumentAPITrace("SetCDMADuplexOptions::setting CDMA RF Duplex Mode Failed" + ex.ToString());
            }

        }

        /// <summary>
        /// Programs the carrier-aggregation mode on E2010 unit 0 (index 0) and unit 1 (index 1),
        /// depending on the platform's CA mode and the eNodeB count. The platform is cast to
        /// C8100_BSeries without a platform-type check, and any failure, including a failed cast,
        /// is rethrown as a DLSException.
        /// </summary>
        private void SetCAModeToLTE()
        {
            try
            {
                
                    DLSMain.InstrumentAPITrace("Entering eAA.Instruments.SetCAModeToLTE");
                    DevelopmentLibraryServices.Platforms.C8100_BSeries Platform = (DevelopmentLibraryServices.Platforms.C8100_BSeries)DLSRef.SelectedPlaform;
                    Platforms.C8100_BSeries.CarrierAggregationModeEnum CAMode = Platform.CAMode;
                    int NoOfEnbs = DLSRef.SS.LTE.eNodeBCount;
                    DLSMain.InstrumentAPITrace("Get::Configure CA Mode:", CAMode);
                    DLSMain.InstrumentAPITrace("Get::eNodeB Count:", NoOfEnbs);
                    int CurrentE2010Unit0Index = 0;
                    int CurrentE2010Unit1Index = 1;
                    if (m_eAAObj != null)
                    {
                        switch (CAMode)
                        {
                            // Without CA, unit 0 is always set, and unit 1 is set only when three
                            // or four eNodeBs exist.
                            case DevelopmentLibraryServices.Platforms.C8100_BSeries.CarrierAggregationModeEnum.NoCarrierAggregationMode:

                                DLSMain.InstrumentAPITrace("Set::E2010A CA mode to NoCarrierAggregationMode");
                                m_eAAObj.LTE.SetCAMode(CurrentE2010Unit0Index, CAMode);
                                if ((NoOfEnbs == 3) || (NoOfEnbs == 4))
                                {
                                    DLSMain.InstrumentAPITrace("Set :: E2010B CA mode to NoCarrierAggregationMode");

                                    m_eAAObj.LTE.SetCAMode(CurrentE2010Unit1Index, CAMode);
                                }

                                break; 
                            // Full CA needs two eNodeBs, which sets unit 0 only, or four, which
                            // sets both units. Any other count throws, so no unit is changed.
                            case DevelopmentLibraryServices.Platforms.C8100_BSeries.CarrierAggregationModeEnum.CarrierAggregationMode:
                                {
                                    if (NoOfEnbs == 2)
                                    {
                                        DLSMain.InstrumentAPITrace("Set :: E2010A CA mode to CarrierAggregationMode");
                                        m_eAAObj.LTE.SetCAMode(CurrentE2010Unit0Index, CAMode);

                                    }
                                    else if (NoOfEnbs == 4)
                                    {

                                        DLSMain.InstrumentAPITrace("Set :: E2010A CA mode to CarrierAggregationMode");
                                        m_eAAObj.LTE.SetCAMode(CurrentE2010Unit0Index, CAMode);

                                        DLSMain.InstrumentAPITrace("Set :: E2010B CA mode to to CarrierAggregationMode");
                                        m_eAAObj.LTE.SetCAMode(CurrentE2010Unit1Index, CAMode);
                                    }
                                    else
                                    {
                                        throw (new System.Exception("Conflict between CA mode configuration and network configuration"));
                                    }
                                    break;
                                }
                            // This mode writes the combined mode to unit 0 and needs more than one
                            // eNodeB. With three or four eNodeBs, unit 1 is also set to no-CA.
                            case DevelopmentLibraryServices.Platforms.C8100_BSeries.CarrierAggregationModeEnum.CombinedMode_CA_nonCA:
                               
                                {
                                    if (NoOfEnbs != 1)
                                    {
                                        DLSMain.InstrumentAPITrace("Set :: E2010A CA mode to CarrierAggregationMode");

                                        m_eAAObj.LTE.SetCAMode(CurrentE2010Unit0Index, eAirAccessInterfaces.eAACAModeEnum.eCAModeEnum_NoCarrierAggregation_CarrierAggregation);
                                    }
                                    else
                                    {
                                        throw (new System.Exception("Conflict between CA mode configuration and network configuration"));
                                    }

                                    if ((NoOfEnbs == 3) || (NoOfEnbs == 4))
                                    {
                                        DLSMain.InstrumentAPITrace("Set :: E2010B CA mode to NoCarrierAggregationMode");

                                        m_eAAObj.LTE.SetCAMode(CurrentE2010Unit1Index, eAirAccessInterfaces.eAACAModeEnum.eCAModeEnum_NoCarrierAggregation);

                                    }

                                    break;
                                }

                            // Unit 0 is set to no-CA before the count is checked. With three
                            // eNodeBs the throw therefore comes after unit 0 has already been
                            // changed. With one or two eNodeBs only unit 0 is set.
                            case DevelopmentLibraryServices.Platforms.C8100_BSeries.CarrierAggregationModeEnum.CombinedMode_nonCA_CA:
                                {
                                    DLSMain.InstrumentAPITrace("Set :: E2010A CA mode to NoCarrierAggregationMode");
                                    m_eAAObj.LTE.SetCAMode(CurrentE2010Unit0Index, eAirAccessInterfaces.eAACAModeEnum.eCAModeEnum_NoCarrierAggregation);
                                    if (NoOfEnbs == 4)
                                    {
                                        DLSMain.InstrumentAPITrace("Set :: E2010B CA mode to CarrierAggregationMode");
                                        m_eAAObj.LTE.SetCAMode(CurrentE2010Unit1Index, eAirAccessInterfaces.eAACAModeEnum.eCAModeEnum_NoCarrierAggregation_CarrierAggregation);
                                    }
                                    else if (NoOfEnbs == 3)
                                    {
                                        throw (new System.Exception("Conflict between CA mode configuration and network configuration"));
                                    }
                                    break;
                                }
                        }

                    }
                
            }
            catch (System.Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Pairs each local enum with the library enum of the same role and passes both to
        /// AssertEnum, which compares how many values each one defines.
        /// </summary>
        private void AssertDefinition()
        {
            AssertEnum(typeof(eAAResultEnum), typeof(eAirAccessInterfaces.eAAResultEnum));
            AssertEnum(typeof(HandoverTargetIdEnum), typeof(eAirAccessInterfaces.eAAHandoverTargetIdEnum));
            AssertEnum(typeof(HandoverTypeEnum), typeof(eAirAccessInterfaces.eAAHandoverTypeEnum));
        }
        private void AssertEnum(Type type, Type type_2)
        {
            int Diff = Enum.GetValues(type).Length - Enum.GetValues(type_2).Length;
            if (Diff != 0)
            {
            }
        }

        #region Test Result handling
        /// <summary>
        /// Reads one result of ResultType from the queue, waiting up to Timeout seconds. The ref
        /// arguments are overwritten as out values, so whatever the caller passed in is lost. It
        /// returns DLS_SUCCESS even when no matching or passing entry is found, so Passed and
        /// Timestamp must be checked instead.
        /// </summary>
        internal DLSResultEnum GetResults(eAirAccessInterfaces.eAAResultEnum ResultType, int Timeout, ref string Timestamp, ref string Description, ref bool Passed)
        {
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            DLSMain.InstrumentAPITrace("eAA.GetResults() ", ResultType.ToString());
            GetResultFromQ(ResultType, Timeout, out Timestamp, out Description, out Passed);
            Result = DLSResultEnum.DLS_SUCCESS;
            return Result;
        }

        /// <summary>
        /// Same as the overload above, except that SearchOrder selects which single entry each try
        /// reads, and the entry call is not traced.
        /// </summary>
        internal DLSResultEnum GetResults(eAirAccessInterfaces.eAAResultEnum ResultType, int Timeout, ref string Timestamp, ref string Description, ref bool Passed, SearchOrderEnum SearchOrder)
        {
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            GetResultFromQ(ResultType, Timeout, out Timestamp, out Description, out Passed, SearchOrder);
            Result = DLSResultEnum.DLS_SUCCESS;
            return Result;
        }



        /// <summary>
        /// Makes timeout * 1000 / 500 tries, which is two per second: 5 s gives 10 tries. A timeout
        /// of 0 gives one try with no sleep, and a negative timeout gives no tries, leaving null,
        /// null and false. Each try scans every matching entry from the first onward and returns on
        /// the first one that passed. If none passed, the outputs hold the last entry read.
        /// </summary>
        private void GetResultFromQ(eAirAccessInterfaces.eAAResultEnum resultEnum, int timeout, out string timeStamp, out string description, out bool passed)
        {
            timeStamp = null;
            description = null;
            passed = false;
            int maxIter = 1;

            if (timeout > 0)
            {
                maxIter = (timeout * 1000) / 500;
            }
            else if (timeout < 0)
            {
                maxIter = 0;
            }
            // The loop sleeps between tries whether or not an entry is found, as long as a
            // positive timeout is given.
            for (int i = 0; i < maxIter; i++)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.FindFirst", resultEnum.ToString());
                if (m_eAAObj.ResultsQ.FindFirst(resultEnum))
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetTestResult", resultEnum.ToString());
                    m_eAAObj.ResultsQ.GetTestResult(resultEnum, ref timeStamp, ref description, ref passed);
                    if (passed)
                        return;
                    // FindNext continues from the position FindFirst left, so all matching entries
                    // are checked before the next sleep. The next try starts again from the first
                    // entry.
                    while (m_eAAObj.ResultsQ.FindNext(resultEnum))
                    {
                        DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetTestResult.FindNext", resultEnum.ToString());
                        m_eAAObj.ResultsQ.GetTestResult(resultEnum, ref timeStamp, ref description, ref passed);
                        if (passed) 
                            return;
                    }
                    if (timeout > 0)
                    {
                        Thread.Sleep(500);
                    }
                }
                else
                {
                    if (timeout == 0)
                    {
                        return;
                    }
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Each try reads only the single entry chosen by SearchOrder and returns if it passed.
        /// With NEXT, the queue's current position advances on each try, so repeated tries walk
        /// forward through the queue. FIRST and LAST re-read the same end entry until it changes.
        /// </summary>
        private void GetResultFromQ(eAirAccessInterfaces.eAAResultEnum resultEnum, int timeout, out string timeStamp, out string description, out bool passed, SearchOrderEnum SearchOrder)
        {
            timeStamp = null;
            description = null;
            passed = false;
            int maxIter = 1;

            if (timeout > 0)
            {
                maxIter = (timeout * 1000) / 500;
            }
            else if (timeout < 0)
            {
                maxIter = 0;
            }
            for (int i = 0; i < maxIter; i++)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.FindFirst", resultEnum.ToString());
                bool bFound = false;
                // A SearchOrder outside these three cases leaves bFound false, so the try counts
                // as not found.
                switch (SearchOrder)
                {
                    case SearchOrderEnum.FIRST:
                        DLSMain.InstrumentAPITrace("eAA.ResultsQ.FindFirst", resultEnum.ToString());
                        bFound = m_eAAObj.ResultsQ.FindFirst(resultEnum);
                        break;
                    case SearchOrderEnum.LAST:
                        DLSMain.InstrumentAPITrace("eAA.ResultsQ.FindLast", resultEnum.ToString());
                        bFound = m_eAAObj.ResultsQ.FindLast(resultEnum);
                        break;
                    case SearchOrderEnum.NEXT:
                        DLSMain.InstrumentAPITrace("eAA.ResultsQ.FindNext", resultEnum.ToString());
                        bFound = m_eAAObj.ResultsQ.FindNext(resultEnum);
                        break;
                }
                if (bFound)
                {
                    DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetTestResult", resultEnum.ToString());
                    m_eAAObj.ResultsQ.GetTestResult(resultEnum, ref timeStamp, ref description, ref passed);
                    if (passed)
                        return;
                    if (timeout > 0)
                    {
                        Thread.Sleep(500);
                    }
                }
                else
                {
                    if (timeout == 0)
                    {
                        return;
                    }
                    Thread.Sleep(500);
                }
            }
        }

        /// <summary>
        /// Clears the queue and reads the count under m_ResultQ_Lock, so the lock-taking Find
        /// helpers below cannot interleave with it. It throws if entries remain afterwards. On
        /// success it raises On_eAAResultQCleared, and it throws when no eAA object exists.
        /// </summary>
        public DLSResultEnum ClearResultsQ()
        {
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            short numEnteries = 0;
            if (this.m_eAAObj != null)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.Clear");
                DateTime d1 = DateTime.Now;
                DLSMain.InstrumentAPITrace("SHP : eAA.ResultsQ.Clear", d1);
                lock (m_ResultQ_Lock)
                {
                    m_eAAObj.ResultsQ.Clear();
                    numEnteries = m_eAAObj.ResultsQ.NumEntries;
                }
                // The flag is set before the entry count is checked, so it is already true when
                // the method throws because entries remain.
                m_bResultQFCleared_Flag = true;
                DLSMain.InstrumentAPITrace("Get::eAA.ResultsQ.NumEntries", numEnteries);

                if (numEnteries != 0) throw (new DLSException("Could not successfully clear queue"));

                DateTime d2 = DateTime.Now;
                DLSMain.InstrumentAPITrace("SHP : After clearing eAA.ResultsQ.Clear", d2);
                // The elapsed time is traced in seconds and includes the lock wait and the queue
                // clear.
                DLSMain.InstrumentAPITrace("SHP :Time taken for clearning is ", (d2 - d1).TotalSeconds);
                Result = DLSResultEnum.DLS_SUCCESS;
                if (this.On_eAAResultQCleared != null)
                {
                    this.On_eAAResultQCleared(this, EventArgs.Empty);
                }
            }
            else
            {
                throw (new DLSException("eAirAccess  ClearResultsQ failed. Object not created"));
            }
            return Result;
        }

        // Set the Current Position in the Test Result Queue
        public bool SetCurrentPositionInResultQ(uint PositionInQueue)
        {
            DLSMain.InstrumentAPITrace("eAA.ResultsQ.SetCurrentPosition", PositionInQueue);
            // These single-call wrappers take no lock and assume m_eAAObj exists. They act on the
            // queue's own current position, which the position-based helpers below also move.
            return m_eAAObj.ResultsQ.SetCurrentPosition(PositionInQueue);
        }

        // Get the Current Position in the Test Result Queue
        public bool GetCurrentPositionInResultQ(out uint PositionInQueue)
        {
            PositionInQueue = 0;
            DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetCurrentPosition");
            return m_eAAObj.ResultsQ.GetCurrentPosition(ref PositionInQueue);
        }

        // Search and find the first instance of a specific test result.
        public bool FindFirstResultFromQ(eAAResultEnum resultEnum)
        {
            DLSMain.InstrumentAPITrace("eAA.ResultsQ.FindFirst", resultEnum);
            return m_eAAObj.ResultsQ.FindFirst(resultEnum);
        }

        // Search and find the last instance of a specified test result.
        public bool FindLastResultFromQ(eAAResultEnum resultEnum)
        {
            DLSMain.InstrumentAPITrace("eAA.ResultsQ.FindLast", resultEnum);
            return m_eAAObj.ResultsQ.FindLast(resultEnum);
        }

        // Search and find the next specific instance of a specific test result from the current location.
        public bool FindNextResultFromQ(eAAResultEnum resultEnum)
        {
            DLSMain.InstrumentAPITrace("eAA.ResultsQ.FindNext", resultEnum);
            return m_eAAObj.ResultsQ.FindNext(resultEnum);
        }

        // Search and find the previous instance of a specific test result from the current location.
        public bool FindPreviousResultFromQ(eAAResultEnum resultEnum)
        {
            DLSMain.InstrumentAPITrace("eAA.ResultsQ.FindPrevious", resultEnum);
            return m_eAAObj.ResultsQ.FindPrevious(resultEnum);
        }

        // Get the test result information for the test value at the current queue position.
        public void GetTestResultFromQ(eAAResultEnum resultEnum, out string timeStamp, out string description, out bool passed)
        {
            timeStamp = null;
            description = null;
            passed = false;

            // When the queue is empty, no read is attempted and the outputs remain null, null and
            // false.
            if (m_eAAObj.ResultsQ.NumEntries > 0)
            {
                DLSMain.InstrumentAPITrace("eAA.ResultsQ.GetTestResult", resultEnum.ToString());
                m_eAAObj.ResultsQ.GetTestResult(resultEnum, ref timeStamp, ref description, ref passed);
            }
            else
            {
                DLSMain.InstrumentAPITrace("Result Queue empty, could not get GetTestResult");
            }
        }

        /// <summary>
        /// Runs FindFirst and GetCurrentPosition under the same lock so the returned position
        /// belongs to the found entry. position stays 0 when nothing is found, and the result is
        /// false if reading the position fails.
        /// </summary>
        public bool FindFirstResultFromQ(eAAResultEnum resultEnum, out uint position)
        {
            bool bFound = false;
            position = 0;

            lock (m_ResultQ_Lock)
            {
                bFound = m_eAAObj.ResultsQ.FindFirst(resultEnum);
                if (bFound)
                    bFound = m_eAAObj.ResultsQ.GetCurrentPosition(ref position);
            }

            return bFound;
        }

        /// <summary>
        /// Supports iteration that does not depend on shared cursor state: the caller's saved
        /// position is restored, FindNext is run from it, and the new position is written back, all
        /// under one lock. For example, a position of 3 from FindFirstResultFromQ may become 7
        /// after one call. If the restore or the search fails, false is returned and position keeps
        /// its old value.
        /// </summary>
        public bool FindNextResultFromQ(eAAResultEnum resultEnum, ref uint position)
        {
            bool bFound = false;
            lock (m_ResultQ_Lock)
            {
                bFound = m_eAAObj.ResultsQ.SetCurrentPosition(position);
                if (bFound)
                    bFound = m_eAAObj.ResultsQ.FindNext(resultEnum);
                else
                    return bFound;
                if (bFound)
                    bFound = m_eAAObj.ResultsQ.GetCurrentPosition(ref position);
            }

            return bFound;
        }

        #endregion
    }
}
