/*
 * Controls the lifecycle of an eAA-driven E2010 instrument: tearing the connection down, starting
 * and stopping call processing, recovering to a known idle state, and passing database, logging
 * and configuration requests through to the eAA object held in m_eAAObj. Failures in Disconnect,
 * StartCallProcessing and StopCallProcessing, and failed checks inside EnsureIdle, set
 * m_ResetInEnsureIdle to FULL_RESET. Reset only sets that flag. The next EnsureIdle reads the
 * flag, calls ResetE2010, and clears the flag back to NO_RESET only when the reset succeeds.
 * EnsureIdle may also call Disconnect and Connect to rebuild the eAA object, and finally reapplies
 * the platform's network configuration.
 */
using System;
using eAirAccess.API;
using System.Diagnostics;
using System.Windows.Forms;
using AirAccessHSLib;
using System.Runtime.CompilerServices;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Platforms;
using eAirAccessInterfaces;

namespace DevelopmentLibraryServices.Instruments
{
    public partial class CeAirAccess : BaseInstrument
    {
        /// <summary>
        /// Takes one of two teardown paths, chosen by m_closeeAAApplication. When it is false, the
        /// eAA object is kept, and only the platform flag and OTA utilities are released before an
        /// early return. When it is true, the events are unsubscribed, eAA is force-closed,
        /// leftover processes are killed and m_eAAObj is dropped. Any exception sets FULL_RESET, so
        /// the next EnsureIdle performs a full recovery, and is then rethrown wrapped in a
        /// DLSException.
        /// </summary>
        public override void Disconnect()
        {
            try
            {
                // This goes ahead if the technology mode holds any of the E2010's technologies, or
                // if an eAA object still exists whatever the mode. If neither holds, only the
                // platform-connected flag is cleared.
                if ((m_TechnologyMode & TechnologyModeEnum.TECHNOLOGY_E2010) > TechnologyModeEnum.TECHNOLOGY_UNKNOWN || m_eAAObj != null)
                {
                    if (m_eAAObj != null)
                    {
                        // Only the network-config reset and the wait on Initialized depend on
                        // eAADisconnect returning true. The steps after this block run whatever it
                        // returns.
                        if (eAADisconnect())
                        {
                            DLSMain.InstrumentAPITrace("Close eAA Application Flag:", m_closeeAAApplication);
                            if (m_closeeAAApplication)
                            {
                                DLSMain.InstrumentAPITrace("Set::eAA.NetworkConfiguration", eAANetworkConfigEnum.eAANetworkConfigEnum_UNKNOWN);
                                this.m_eAAObj.NetworkConfiguration = eAANetworkConfigEnum.eAANetworkConfigEnum_UNKNOWN;
                            }
                            DLSMain.InstrumentAPITrace("Get::eAA.Initialized");
                            // Polls every 500 ms until eAA reports it is no longer initialized.
                            // Call processing is marked stopped only after that point.
                            while (this.m_eAAObj.Initialized)
                            {
                                System.Threading.Thread.Sleep(500);
                                DLSMain.InstrumentAPITrace("Waiting to Disconnect ...");
                            }
                            this.m_CallProcessingState = false;
                        }
                        // Soft path: the eAA object and its event subscriptions stay in place, so
                        // a later Connect can reuse them.
                        if (!m_closeeAAApplication)
                        {
                            DLSRef.m_PlatformConnectedFlag = false;
                            DLSMain.InstrumentAPITrace("DLS Control Mode:", DLSRef.ControlMode);
                            if (this.m_LTEOTAUtilities != null)
                            {
                                DLSMain.InstrumentAPITrace("OTAUtilities is destroyed");
                                m_LTEOTAUtilities.DisconnectFromLTE();
                                m_LTEOTAUtilities.Shutdown();
                                m_LTEOTAUtilities = null;
                            }
                            return;
                        }
                        // Event handlers are removed before Close, so no callbacks reach this
                        // instance while eAA is shutting down.
                        this.m_eAAObj.OnInstrumentConnectionLoss -= new eAirAccessInterfaces.ConnectionLossEventHandler(this.m_eAAObj_OnInstrumentConnectionLoss);
                        this.m_eAAObj.OnSIPMessageAvailable -= new eAirAccessInterfaces.SIPMessageAvailableEventHandler(this.HandleSIPMessageAvailable);
                        DLSMain.InstrumentAPITrace("Unsubscribe event handler onto eAA TestResultAvailable");
                        this.UnsubscribeITResult();
                        DLSMain.InstrumentAPITrace("eAA.Force Close setting flag ForceCloseEnable to true");
                        this.m_eAAObj.ForceCloseEnable = true;
                        this.m_eAAObj.Close();
                        // Kills every process returned for that name that has not already exited.
                        // This runs after Close has been requested.
                        Process[] processesByName = Process.GetProcessesByName("eAirAccess.exe");
                        for (int i = 0; i < processesByName.Length; i++)
                        {
                            Process process = processesByName[i];
                            if (!process.HasExited)
                            {
                                process.Kill();
                            }
                        }
                        // In validation mode there is no hardware, so the OTA and UTS utilities
                        // are not torn down.
                        if (DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                        {
                            if (this.m_LTEOTAUtilities != null)
                            {
                                m_LTEOTAUtilities.DisconnectFromLTE();
                                m_LTEOTAUtilities.Shutdown();
                                m_LTEOTAUtilities = null;
                            }
                            // The cast requires the selected platform to be a C8100_BSeries. Any
                            // other platform throws here, and the catch below turns that into a
                            // DLSException with FULL_RESET set.
                            if (((C8100_BSeries)DLSRef.SelectedPlaform).IsInstrumentPresent[DevelopmentLibraryServices.Platforms.BasePlatform.AvailableInstrumentEnum.SR3420])
                            {
                                m_AAHSUTSUtilities.DisconnectFromUTS();
                            }
                        }
                        DLSMain.InstrumentAPITrace("Destroying eAA");
                        this.m_eAAObj = null;
                        // Forces a full blocking collection across all generations right after the
                        // last reference held here is cleared.
                        GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
                    }
                }
                // Reached both when nothing needed disconnecting and after the full close path.
                // The soft path cleared this flag itself before returning.
                DLSRef.m_PlatformConnectedFlag = false;
            }
            catch (Exception ex)
            {
                m_ResetInEnsureIdle = CeAirAccess.ResetOptionsInEnsureIdleEnum.FULL_RESET;
                throw new DLSException("eAA Disconnect Error: " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Starts call processing only if the eAA object exists and reports Initialized, and then
        /// records m_CallProcessingState = true. StopCallProcessing later checks that flag.
        /// </summary>
        public override void StartCallProcessing()
        {
            try
            {
                // Validation mode runs without hardware. This throw is caught below, so even this
                // case leaves FULL_RESET set for the next EnsureIdle.
                if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    throw new Exception("Hardware present registry flag is set to 0. Delete it or set it to 1");
                }
                // Call processing is started when the mode holds any of the E2010's technologies.
                // With none (TECHNOLOGY_UNKNOWN) the method does nothing.
                if ((m_TechnologyMode & TechnologyModeEnum.TECHNOLOGY_E2010) > TechnologyModeEnum.TECHNOLOGY_UNKNOWN)
                {
                    DLSMain.InstrumentAPITrace("Get::eAA.Initialized");
                    if (this.m_eAAObj != null && this.m_eAAObj.Initialized)
                    {
                        DLSMain.InstrumentAPITrace("eAA.StartCallProcessing");
                        this.m_eAAObj.StartCallProcessing();
                        this.m_CallProcessingState = true;
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("eAA.StartCallProcessing:Not Allowed for:m_eAAObj:m_eAAObj.Initialized:", new string[]
					    {
						    m_eAAObj != null ? m_eAAObj.ToString() : "null",
						    m_eAAObj != null ? m_eAAObj.Initialized.ToString() : false.ToString()
					    });
                        // A missing or uninitialized eAA object is treated like any other failure:
                        // the catch sets FULL_RESET and wraps the exception.
                        throw new Exception("Failed to Start Call Processing");
                    }
                }
            }
            catch (Exception ex)
            {
                m_ResetInEnsureIdle = CeAirAccess.ResetOptionsInEnsureIdleEnum.FULL_RESET;
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Performs the reset by calling eAATechnologySwitch. For a full reset, ForceFullReboot is
        /// raised before that call and lowered after it. Success means eAA reports Initialized
        /// afterwards, in which case the platform is marked connected. Every failure is rethrown as
        /// a DLSException, so callers see either true or an exception.
        /// </summary>
        private bool ResetE2010(bool IsFullReset)
        {
            bool result = false;
            try
            {
                DLSMain.InstrumentAPITrace("Performing eAA Disconnect + Connect ");
                if (IsFullReset)
                {
                    DLSMain.InstrumentAPITrace("Set::eAA.Instruments.E2010S.ForceFullReboot", true);
                    this.m_eAAObj.Instruments.E2010S.ForceFullReboot = true;
                }
                this.eAATechnologySwitch();
                if (IsFullReset)
                {
                    DLSMain.InstrumentAPITrace("Set::eAA.Instruments.E2010S.ForceFullReboot", false);
                    this.m_eAAObj.Instruments.E2010S.ForceFullReboot = false;
                }
                DLSMain.InstrumentAPITrace("get::eAA.Initialized");
                // Initialized is the only success test after the switch. If it is still false, the
                // reset is reported as failed.
                if (!this.m_eAAObj.Initialized)
                {
                    DLSMain.InstrumentAPITrace("Failed to initialize eAA");
                    throw new Exception("Error reconnecting to E2010. Failed to initialize");
                }
                if (!this.DLSRef.m_PlatformConnectedFlag)
                {
                    this.DLSRef.m_PlatformConnectedFlag = true;
                }
                result = true;
            }
            catch (Exception ex)
            {
                throw new DLSException("Failure performing E2010 reset/recovery", ex);
            }
            return result;
        }

        /// <summary>
        /// Unlike StartCallProcessing, the validation-mode throw and the not-allowed throw here
        /// happen outside any try block. They reach the caller directly, and neither of them sets
        /// FULL_RESET.
        /// </summary>
        public override void StopCallProcessing()
        {
            if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                throw new DLSException("Hardware present registry flag is set to 0. Delete it or set it to 1");
            }
            DLSMain.InstrumentAPITrace("Get::eAA.Initialized");
            // All three conditions must hold. For example, calling Stop twice in a row fails on
            // the second call, because the first successful stop cleared m_CallProcessingState.
            if (this.m_eAAObj != null && this.m_eAAObj.Initialized && this.m_CallProcessingState)
            {
                DLSMain.InstrumentAPITrace("eAA.StopCallProcessing");
                try
                {
                    this.m_eAAObj.StopCallProcessing();
                    this.m_CallProcessingState = false;
                    return;
                }
                catch (Exception ex)
                {
                    // Only a failure inside eAA's own StopCallProcessing schedules a full reset.
                    m_ResetInEnsureIdle = CeAirAccess.ResetOptionsInEnsureIdleEnum.FULL_RESET;
                    throw new DLSException(ex);
                }
            }
            DLSMain.InstrumentAPITrace("eAA.StopCallProcessing:Not Allowed for:m_eAAObj:m_eAAObj.Initialized:", new string[]
			{
				m_eAAObj != null ? m_eAAObj.ToString() : "null",
				m_eAAObj != null ? m_eAAObj.Initialized.ToString() : false.ToString(),
				m_CallProcessingState.ToString()
			});
            throw new Exception("Failed to Stop Call Processing:" + m_CallProcessingState.ToString());
        }

        /// <summary>
        /// Runs in three phases. First, unless a full reset is already pending, it counts the call,
        /// clears eAA's queues and extra PDNs, and reads the physical-layer status to choose FULL,
        /// FAST or no reset. Second, it performs the chosen reset, retrying once with a full reset
        /// if that fails. Third, it rebuilds eAA when it is not initialized or missing, then
        /// reapplies the network configuration and the AAC2K connection.
        /// </summary>
        public override void EnsureIdle()
        {
            DLSMain.InstrumentAPITrace("Entering DLS::eAirAccess::EnsureIdle()");
            C8100_BSeries instance = (C8100_BSeries)DLSRef.SelectedPlaform;
            // When FULL_RESET is already pending, the counting, queue clearing and status check
            // are all skipped, and the counter is not incremented.
            if (m_ResetInEnsureIdle != CeAirAccess.ResetOptionsInEnsureIdleEnum.FULL_RESET)
            {
                try
                {
                    this.m_EnsureIdleCount++;
                    // With this check, every 50th counted call forces a full reset. For example,
                    // the count going from 49 to 50 gives 50 % 50 == 0, which triggers FULL_RESET.
                    // The count > 0 test keeps zero or negative counts from triggering it.
                    if (this.m_EnsureIdleCount > 0 && this.m_EnsureIdleCount % 50 == 0)
                    {
                        DLSMain.InstrumentAPITrace("Forcing full reset after every 50 EnsureIdle iterations");
                        m_ResetInEnsureIdle = CeAirAccess.ResetOptionsInEnsureIdleEnum.FULL_RESET;
                    }
                    if (m_eAAObj != null)
                    {
                        this.m_eAAObj.MessageQ.Clear();
                        this.m_eAAObj.ResultsQ.Clear();
                        // Removes PDNs until only the first one is left. For example, a Count of 3
                        // leads to two RemovePDN calls, while a Count of 0 or 1 leads to none.
                        // Count is read once, when the loop starts.
                        for (int i = this.m_eAAObj.CoreNetwork.PGW[0].PDN.Count; i > 1; i--)
                            this.m_eAAObj.CoreNetwork.PGW[0].RemovePDN();
                    }
                }
                catch (Exception ex)
                {
                    DLSMain.InstrumentAPITrace("CeAirAccess Ensure Idle : failed", ex.Message);
                    m_ResetInEnsureIdle = CeAirAccess.ResetOptionsInEnsureIdleEnum.FULL_RESET;
                    DLSMain.InstrumentAPITrace("CeAirAccess Ensure Idle : Set Reset flag to FULL_RESET");
                }
                try
                {
                    DLSMain.InstrumentAPITrace("Check E2010PhysicalLayerStatus");
                    // Status is preset to Idle. If the query below throws, for example because
                    // m_eAAObj is null, the field keeps Idle and the catch schedules a full reset.
                    this.m_E2010Status = CeAirAccess.E2010StatusEnum.E2010StatusEnum_Idle;
                    m_E2010Status = (E2010StatusEnum)m_eAAObj.LTE.eNodeB[0].GetE2010PhysicalLayerStatus();
                    DLSMain.InstrumentAPITrace("Get::eAA.GetE2010PhysicalLayerStatus : ", new object[]
			        {
				        m_E2010Status
			        });
                    // Idle, and any value not listed here, leaves the reset choice unchanged.
                    switch (this.m_E2010Status)
                    {
                        case CeAirAccess.E2010StatusEnum.E2010StatusEnum_Inactive:
                        case CeAirAccess.E2010StatusEnum.E2010StatusEnum_Pending:
                        case CeAirAccess.E2010StatusEnum.E2010StatusEnum_Error:
                        case CeAirAccess.E2010StatusEnum.E2010StatusEnum_Critical:
                            m_ResetInEnsureIdle = CeAirAccess.ResetOptionsInEnsureIdleEnum.FULL_RESET;
                            break;
                        case CeAirAccess.E2010StatusEnum.E2010StatusEnum_Busy:
                            m_ResetInEnsureIdle = CeAirAccess.ResetOptionsInEnsureIdleEnum.FAST_RESET;
                            break;
                        // Booting gets up to three 10-second retries, about 30 seconds at most,
                        // and stops as soon as Idle is reported. If the status is still not Idle
                        // after the last retry, a full reset is scheduled.
                        case CeAirAccess.E2010StatusEnum.E2010StatusEnum_Booting:
                            for (uint i = 0u; i < 3u; i++)
                            {
                                System.Threading.Thread.Sleep(10000);
                                m_E2010Status = (E2010StatusEnum)m_eAAObj.LTE.eNodeB[0].GetE2010PhysicalLayerStatus();
                                DLSMain.InstrumentAPITrace("Retry to get::eAA.GetE2010PhysicalLayerStatus : ", new object[]
					        {
						        m_E2010Status
					        });
                                if (m_E2010Status == CeAirAccess.E2010StatusEnum.E2010StatusEnum_Idle)
                                {
                                    break;
                                }
                            }
                            if (m_E2010Status != CeAirAccess.E2010StatusEnum.E2010StatusEnum_Idle)
                            {
                                m_ResetInEnsureIdle = CeAirAccess.ResetOptionsInEnsureIdleEnum.FULL_RESET;
                            }
                            break;
                        case CeAirAccess.E2010StatusEnum.E2010StatusEnum_NoLicense:
                            // This throw sits inside the surrounding try. Its catch logs it and
                            // sets FULL_RESET, so the exception does not reach the caller of
                            // EnsureIdle.
                            throw new DLSException("E2010 reports NOLicense error.");
                    }
                }
                catch (Exception ex)
                {
                    DLSMain.InstrumentAPITrace("CeAirAccess Ensure Idle  : failed in detect E2010 state . ", new string[]
			        {
				        ex.Message
			        });
                    m_ResetInEnsureIdle = CeAirAccess.ResetOptionsInEnsureIdleEnum.FULL_RESET;
                    DLSMain.InstrumentAPITrace("CeAirAccess Ensure Idle : Set Reset flag to FULL_RESET");
                }
            }
            bool resetFailed = false;
            try
            {
                // With no eAA object there is nothing to reset. The pending flag stays as it is,
                // and the Connect call further down handles this case.
                if (m_eAAObj != null)
                {
                    if (m_ResetInEnsureIdle == CeAirAccess.ResetOptionsInEnsureIdleEnum.FULL_RESET)
                    {
                        DLSMain.InstrumentAPITrace("E2010 Full Reset flag detected, attempting eAA Recovery");
                        ResetE2010(true);
                        // The flag is cleared only after ResetE2010 returns. If the reset throws,
                        // the flag stays set and resetFailed drives the single retry below.
                        m_ResetInEnsureIdle = CeAirAccess.ResetOptionsInEnsureIdleEnum.NO_RESET;
                    }
                    else if (m_ResetInEnsureIdle == CeAirAccess.ResetOptionsInEnsureIdleEnum.FAST_RESET)
                    {
                        DLSMain.InstrumentAPITrace("Performing Fast Reset");
                        ResetE2010(false);
                        m_ResetInEnsureIdle = CeAirAccess.ResetOptionsInEnsureIdleEnum.NO_RESET;
                    }
                }
            }
            catch (Exception ex)
            {
                DLSMain.InstrumentAPITrace("CeAirAccess Ensure Idle : Reset failed", ex.Message);
                resetFailed = true;
            }
            try
            {
                if (resetFailed)
                {
                    DLSMain.InstrumentAPITrace("attempting Ensure Idle : Retry with Full Reset ");
                    // One full-reset retry is made whatever kind of reset failed first. If this
                    // retry also fails, the failure is only logged, and the Initialized check that
                    // follows decides whether eAA gets rebuilt.
                    ResetE2010(true);
                    m_ResetInEnsureIdle = CeAirAccess.ResetOptionsInEnsureIdleEnum.NO_RESET;
                }
            }
            catch (Exception ex)
            {
                DLSMain.InstrumentAPITrace("CeAirAccess Ensure Idle : Retry with Full Reset failed ", ex.Message);
            }
            try
            {
                DLSMain.InstrumentAPITrace("Get::eAA.Initialized");
                if (m_eAAObj != null)
                {
                    if (!this.m_eAAObj.Initialized)
                    {
                        DLSMain.InstrumentAPITrace("eAA not initialized in EnsureIdle() state");
                        DLSMain.InstrumentAPITrace("Preparing to disconnect eAA and tear down eAA object");
                        // Rebuilds eAA when it is not initialized. The rebuild is Disconnect, then
                        // a wait of 240 × 250 ms = 60 s, then Connect. DoEvents keeps the UI
                        // message loop responsive during the wait. Whether Disconnect drops the
                        // object depends on m_closeeAAApplication.
                        Disconnect();
                        for (int i = 0; i < 60 * 4; i++)
                        {
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(250);
                        }
                        DLSMain.InstrumentAPITrace("Re-instantiating and connecting to eAA");
                        Connect();
                    }
                }
            }
            catch (Exception error)
            {
                // Only failures in this rebuild step reach the caller. Failures in earlier phases
                // were logged or turned into reset flags.
                throw new DLSException(error);
            }
            // Covers an object that was dropped by Disconnect above or was never created.
            if (this.m_eAAObj == null)
            {
                DLSMain.InstrumentAPITrace("eAA not initialized, initializing ...");
                Connect();
            }
            // Runs on every call, so the platform's current network configuration and the AAC2K
            // connection are reapplied even when no reset happened.
            SetNetworkConfigurationHelper(instance.NetworkConfiguration);
            ConnectAAC2KHelper();
        }

        /// <summary>
        /// Performs no work itself. It only schedules a full reset, which the next EnsureIdle
        /// carries out through ResetE2010(true).
        /// </summary>
        public override void Reset()
        {
            m_ResetInEnsureIdle = CeAirAccess.ResetOptionsInEnsureIdleEnum.FULL_RESET;
        }

        /// <summary>
        /// Saves the OTA database, followed by the test configuration, to the given path.
        /// </summary>
        public override void SaveInstrumentLogs(String ResultPath)
        {
            SaveOTADatabase(ResultPath);
        }

        public override void ClearInstrumentLogs()
        {
            ClearOTADatabase();
        }

        /// <summary>
        /// Forwards the time fields unchanged. Range checks, if any, are left to eAA.
        /// </summary>
        public void SetCDMASystemTime(int year, int month, int day, int hour, int minute, int second)
        {
            DLSMain.InstrumentAPITrace("eAA.SetCDMASystemTime", new object[]
			{
				year,
				month,
				day,
				hour,
				minute,
				second
			});
            this.m_eAAObj.setCDMASystemTime(year, month, day, hour, minute, second);
        }

        public void SetExternalTimeSyncValueOnFrame(DateTime Time, int SystemFrameNo, int SubFrameNo)
        {
            DLSMain.InstrumentAPITrace("eAA.LTE.SetExtTimeSyncValueOnFrame", new object[]
			{
				Time,
				SystemFrameNo,
				SubFrameNo
			});
            this.m_eAAObj.LTE.SetExtTimeSyncValueOnFrame(Time, SystemFrameNo, SubFrameNo);
        }

        /// <summary>
        /// Every one of these pass-through methods returns DLS_SUCCESS whenever the eAA call
        /// returns. A failure reaches the caller as the eAA exception, not as a result code.
        /// </summary>
        public DLSResultEnum OpenOTADatabase(string DatabaseFilePath)
        {
            DLSMain.InstrumentAPITrace("eAA.OpenOTADatabase", new object[]
			{
				DatabaseFilePath
			});
            this.m_eAAObj.OpenTestDatabase(DatabaseFilePath);
            return DLSResultEnum.DLS_SUCCESS;
        }

        public DLSResultEnum SaveTestConfiguration(string TCFFilePath)
        {
            DLSMain.InstrumentAPITrace("eAA.SaveTestConfiguration", new object[]
			{
				TCFFilePath
			});
            this.m_eAAObj.SaveTestConfiguration(TCFFilePath);
            return DLSResultEnum.DLS_SUCCESS;
        }

        /// <summary>
        /// Writes the test database and then the test configuration to the same path, in that
        /// order. If the first save throws, the second is not attempted.
        /// </summary>
        public DLSResultEnum SaveOTADatabase(string DatabaseFilePath)
        {
            DLSMain.InstrumentAPITrace("eAA.SaveTestDatabase", new object[]
			{
				DatabaseFilePath
			});
            this.m_eAAObj.SaveTestDatabase(DatabaseFilePath);
            SaveTestConfiguration(DatabaseFilePath);
            return DLSResultEnum.DLS_SUCCESS;
        }

        public DLSResultEnum ClearOTADatabase()
        {
            DLSMain.InstrumentAPITrace("eAA.ClearTestDatabase");
            this.m_eAAObj.ClearTestDatabase();
            return DLSResultEnum.DLS_SUCCESS;
        }

        /// <summary>
        /// Only the log level is traced. Both file paths go straight to eAA's LTE converter.
        /// Failures are wrapped in a DLSException.
        /// </summary>
        public DLSResultEnum ConvertLoggingFiles(CeAirAccess.StatsLoggingLevelEnum LogLevel, string LogFilePath, string OutputFilePath)
        {
            try
            {
                DLSMain.InstrumentAPITrace("eAA.LTE.ConvertLoggingFiles", new object[]
				{
					LogLevel
				});
                this.m_eAAObj.LTE.ConvertLoggingFiles(LogLevel, LogFilePath, OutputFilePath);
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return DLSResultEnum.DLS_SUCCESS;
        }

        /// <summary>
        /// The 12-element array is created before the call and passed by ref, so the caller gets a
        /// non-null array even when eAA leaves some entries unset.
        /// </summary>
        public void GetLTEUECapabilityDetails(out string[] UECapabilityInfo)
        {
            UECapabilityInfo = new string[12];
            try
            {
                this.m_eAAObj.ResultsQ.GetLTEUECapabilityDetails(ref UECapabilityInfo);
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Dirty bits on DLSRef are cleared before the file is loaded, whatever the outcome of the
        /// load.
        /// </summary>
        public DLSResultEnum LoadTestConfigurationFile(string TestConfigurationFile)
        {
            DLSRef.SetDirtyBits(false);
            return this.impLoadTestConfigurationFile(TestConfigurationFile);
        }

        /// <summary>
        /// m_DBBEnabled is set only after SetRFMode succeeds. If SetRFMode throws, the flag keeps
        /// its previous value.
        /// </summary>
        public void Enable3420DBBMode()
        {
            try
            {
                m_eAAObj.Instruments.SR3420.SetRFMode(AAHS_RF_MODE_ENUM.AAHS_RF_MODE_DBB, -20f);
                m_DBBEnabled = true;
                DLSLogging.WriteLine(DLSLogging.DLSFilter.DETAILED, new object[]
				{
					"Enabled DBB Mode in 3420"
				});
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Switches the SR3420 back to the undefined RF mode and clears m_DBBEnabled, but only
        /// after that call succeeds.
        /// </summary>
        public void Disable3420DBBMode()
        {
            try
            {
                m_eAAObj.Instruments.SR3420.SetRFMode(AAHS_RF_MODE_ENUM.AAHS_RF_MODE_Undefined, -20f);
                m_DBBEnabled = false;
                DLSLogging.WriteLine(DLSLogging.DLSFilter.DETAILED, new object[]
				{
					"Disabled DBB Mode in 3420"
				});
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Passes the buffer size to eAA's LTE layer unchanged, and wraps any failure in a
        /// DLSException.
        /// </summary>
        public void ConfigureL3LogParameters(short MTUBufferSize)
        {
            try
            {
                DLSMain.InstrumentAPITrace("ConfigureL3LogParameters: MTUBufferSize =  " + MTUBufferSize);
                this.m_eAAObj.LTE.ConfigureL3LogParameters(MTUBufferSize);
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        public void DisableOTAmsgDisplayOnIDM(bool DisableFlag)
        {
            try
            {
                DLSMain.InstrumentAPITrace("DisableOTAmsgSendToIDM (" + DisableFlag + ")");
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Only the first call takes effect. It sets m_PresetPCSCFAddressesFlag, so every later
        /// call to either overload changes nothing yet still returns true. Null or empty arguments
        /// keep the stored address for that slot.
        /// </summary>
        internal bool ConfigureCN_PCSCFAddresses(string PCSCF_IPv6Addr_1, string PCSCF_IPv6Addr_2, string PCSCF_IPv6Addr_3)
        {
            bool result = false;
            try
            {
                if (!this.m_PresetPCSCFAddressesFlag)
                {
                    this.m_PresetPCSCFAddressesFlag = true;
                    if (PCSCF_IPv6Addr_1 != null && PCSCF_IPv6Addr_1.Length > 0)
                    {
                        this.m_PCSCF_IPv6Addr_1 = PCSCF_IPv6Addr_1;
                    }
                    if (PCSCF_IPv6Addr_2 != null && PCSCF_IPv6Addr_2.Length > 0)
                    {
                        this.m_PCSCF_IPv6Addr_2 = PCSCF_IPv6Addr_2;
                    }
                    if (PCSCF_IPv6Addr_3 != null && PCSCF_IPv6Addr_3.Length > 0)
                    {
                        this.m_PCSCF_IPv6Addr_3 = PCSCF_IPv6Addr_3;
                    }
                }
                result = true;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return result;
        }

        /// <summary>
        /// The type is cast directly to CeAirAccess.PCSCFAddressTypeEnum, so both enums must use
        /// the same underlying values. Addresses are stored only for IPv6 or IPv4v6. For any other
        /// type, the preset flag and type are still recorded, which blocks later calls.
        /// </summary>
        internal bool ConfigureCN_PCSCFAddresses(eAAPCSCFAddressTypeEnum PCSCFAddressType, string PCSCF_IPv6Addr_1, string PCSCF_IPv6Addr_2, string PCSCF_IPv6Addr_3)
        {
            bool result = false;
            try
            {
                if (!this.m_PresetPCSCFAddressesFlag)
                {
                    this.m_PresetPCSCFAddressesFlag = true;
                    this.m_PCSCFAddressType = (CeAirAccess.PCSCFAddressTypeEnum)PCSCFAddressType;
                    if (this.m_PCSCFAddressType == PCSCFAddressTypeEnum.PCSCFAddressType_IPv6 || this.m_PCSCFAddressType == PCSCFAddressTypeEnum.PCSCFAddressType_IPv4v6)
                    {
                        if (PCSCF_IPv6Addr_1 != null && PCSCF_IPv6Addr_1.Length > 0)
                        {
                            this.m_PCSCF_IPv6Addr_1 = PCSCF_IPv6Addr_1;
                        }
                        if (PCSCF_IPv6Addr_2 != null && PCSCF_IPv6Addr_2.Length > 0)
                        {
                            this.m_PCSCF_IPv6Addr_2 = PCSCF_IPv6Addr_2;
                        }
                        if (PCSCF_IPv6Addr_3 != null && PCSCF_IPv6Addr_3.Length > 0)
                        {
                            this.m_PCSCF_IPv6Addr_3 = PCSCF_IPv6Addr_3;
                        }
                    }
                }
                result = true;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return result;
        }
    }
}
