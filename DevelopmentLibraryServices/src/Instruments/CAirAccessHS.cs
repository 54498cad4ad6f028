/*
 * Wraps a COM-based signalling-test API behind the BaseInstrument contract and drives it through
 * connect, technology switch, network setup, call processing and disconnect. Connect creates the
 * API object if none was supplied, then runs UMTSTechnologySwitch, which terminates any running
 * session, on one platform reads an XML RF cell map, selects the radio access network state,
 * pushes cell settings into DLSRef.SS and reconnects. State is shared with DLSMain through DLSRef:
 * the connected flag, the reset flag set when call processing fails, and the wrapper object.
 * EnsureIdle replays the switch and network setup when that reset flag is set, so call-processing
 * failures are recovered before the next call.
 */
using System;
using System.Xml;
using System.Linq;
using System.Collections.Generic;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Platforms;
using System.Runtime.InteropServices;
using System.IO;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.Instruments
{
    /// <summary>
    /// This is a warpper class for the AAHS.
    /// </summary>
    [Serializable, ClassInterface(ClassInterfaceType.AutoDual)]
    public class CAirAccessHS : BaseInstrument
    {
        // used to supply SPID info to UTS side
        internal AAHSUTSUtilities m_AAHSUTSUtilities;

        // stores RF mapping info for the cell
        private System.Collections.Generic.List<bool> lstCellEnabled;
        /// <summary>
        /// Parallel lists keyed by cell position from the RF map file: indices 0 to 5 come from the
        /// six WCDMA cell elements and 6 to 9 from the four GSM ones. ConfigureSR3420RFMapping
        /// reads them by the same index, so each cell element is expected to supply each field
        /// exactly once.
        /// </summary>
        private System.Collections.Generic.List<string> lstCellFreqBand;
        private System.Collections.Generic.List<int> lstCellFreqNum;
        private System.Collections.Generic.List<string> lstCellDLRFNum;
        private System.Collections.Generic.List<string> lstCellULRFNum;
        private System.Collections.Generic.List<bool> lstIsFullCell;

        /// <summary>
        /// Cell 0 is always counted, so both counts are at least 1. Only
        /// ParseSR3420RFMappingConfigFile recomputes them. ConfigureSR3420RFMapping derives its own
        /// counts for DLSRef.SS and does not write these fields.
        /// </summary>
        private int m_nWCDMACellCount;
        private int m_nWCDMAFullCellCount;

        /// <summary>
        /// This is an enumeration list used to AAHS technology mode
        /// </summary>
        /// <remarks></remarks>
        [Flags()]
        public enum TechnologyModeEnum : int
        {
            /// <summary>
            /// This is the option needed for UMTS
            /// </summary>
            /// <remarks></remarks>
            TECHNOLOGY_UMTS_WCDMA = 0x1,

            /// <summary>
            /// This is the option needed for GSM
            /// </summary>
            /// <remarks></remarks>
            TECHNOLOGY_UMTS_GSM = 0x2
        }

        /// <summary>
        /// This is the member variable to store the old dls main object.
        /// </summary>
        /// <remarks></remarks>
        [NonSerialized()]
        DLSMain DLSRef;

        /// <summary>
        /// COM API object. It stays null until Connect creates it or InstrumentInstance is
        /// assigned, and Disconnect sets it back to null. Most methods below dereference it without
        /// a check, so they need a prior Connect.
        /// </summary>
        [NonSerialized()]
        internal AirAccessHSLib.AirAccessHSAPI m_AAObj = null;
        /// <summary>
        /// Flag combination; the value 3 means both WCDMA and GSM. ParseSR3420RFMappingConfigFile
        /// overwrites it from the RF map, so on that platform a value set through TechnologyMode is
        /// replaced during the next technology switch.
        /// </summary>
        internal TechnologyModeEnum m_TechnologyMode = TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA;
        /// <summary>
        /// Last configuration passed to SetNetworkConfiguration. EnsureIdle reapplies it after
        /// recovering from a call-processing failure.
        /// </summary>
        private BasePlatform.NetworkConfigurationEnum m_WrappedNetworkConfiguration = BasePlatform.NetworkConfigurationEnum.NetworkConfig_1UTRAN;


         /// <summary>
        /// This is the constructor of the AAHS wrapper class takes the old DLSMain as a paremter.
        /// </summary>
        /// <param name="DLSRef"></param>
        /// <remarks></remarks>
        public CAirAccessHS(DLSMain DLSRef)
        {
            // DLSRef is the shared DLSMain; this class reads its control mode, platform and SS
            // objects through it and writes its connection and reset flags.
            this.DLSRef = DLSRef;
            m_TechnologyMode = TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA;
            m_AAHSUTSUtilities = new AAHSUTSUtilities();

            // Capacity 10 matches the ten cell elements the RF map can hold.
            lstCellEnabled = new System.Collections.Generic.List<bool>(10);
            lstCellFreqBand = new System.Collections.Generic.List<string>(10);
            lstCellFreqNum = new System.Collections.Generic.List<int>(10);
            lstCellDLRFNum = new System.Collections.Generic.List<string>(10);
            lstCellULRFNum = new System.Collections.Generic.List<string>(10);
            lstIsFullCell = new System.Collections.Generic.List<bool>(10);

            // Defaults for a single cell, used until an RF map file is parsed.
            m_nWCDMACellCount = 1;
            m_nWCDMAFullCellCount = 1;
        }


        ~CAirAccessHS()
        {
            m_AAHSUTSUtilities = null;
        }


        /// <summary>
        /// A new mode takes effect only at the next UMTSTechnologySwitch, which runs from Connect
        /// or from EnsureIdle recovery.
        /// </summary>
        public TechnologyModeEnum TechnologyMode
        {
            get { return m_TechnologyMode; }
            set { m_TechnologyMode = value; }
        }

        /// <summary>
        /// Values come from the last ParseSR3420RFMappingConfigFile run, or the constructor
        /// defaults of 1.
        /// </summary>
        public int WCDMAFullCellCount
        {
            get { return m_nWCDMAFullCellCount; }
        }
        public int WCDMACellCount
        {
            get { return m_nWCDMACellCount; }
        }

        /// <summary>
        /// This function is used to get or set the aahs object.
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public override object InstrumentInstance
        {
            get { return m_AAObj; }
            set
            {
                // The cast throws InvalidCastException for any other type. Assigning here skips
                // the API object creation and GGSN disable that Connect performs for a fresh
                // object, but it still replaces DLSRef's wrapper so that both refer to the same
                // object.
                m_AAObj = (AirAccessHSLib.AirAccessHSAPI)value;
                DLSRef.m_AAHSWrapper = new AAHSWrapper(m_AAObj);
                DLSRef.m_AAHSWrapper.m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.AAHS;
            }
        }

        /// <summary>
        /// This function will connect to the AAHS and SigTest-HS
        /// </summary>
        /// <remarks></remarks>
        public override void Connect()
        {
            try
            {
                // A new object is built only when none exists, so a second Connect reuses the
                // current instance and does not create another.
                if ((object)m_AAObj == null)
                {
                    m_AAObj = new AirAccessHSLib.AirAccessHSAPIClass();
                    DLSRef.m_AAHSWrapper = new AAHSWrapper(m_AAObj);
                    DLSRef.m_AAHSWrapper.m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.AAHS;
                    DLSMain.InstrumentAPITrace("Instantiating AAHS");
                    DLSMain.InstrumentAPITrace("UMTS_ONLY: SetGGSNState to AAHS_DISABLED");
                    ((AirAccessHSLib.IAirAccessHSCNAPI)((AirAccessHSLib.IAirAccessHSAPI)m_AAObj).CN).SetGGSNState(AirAccessHSLib.AAHS_BOOL_ENABLED_DISABLED.AAHSBOOLENABLEDDISABLED_AAHS_DISABLED);
                }

                // The UTS side is connected only with hardware present and on platforms other than
                // the 8100 Q series.
                if ((DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE) && (DLSRef.m_PlatformType != DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES))
                    m_AAHSUTSUtilities.ConnectToUTS();

                // Runs even in validation mode. The disconnect and connect steps inside it are
                // skipped in that mode, but cell configuration and commits still happen.
                UMTSTechnologySwitch();

                if (DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {

                    // With both flags set, only the WCDMA initialization state is checked; the
                    // GERAN connection is checked only in GSM-only mode.
                    if (((int)m_TechnologyMode &
                        (int)TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA) > 0)
                    {

                        DLSMain.InstrumentAPITrace("Get::AAHS.GetInitializationState");
                        if (((IAirAccessHSAPI)m_AAObj).GetInitializationState() != AAHS_INITIALIZATION_STATE_ENUM.AAHSINITIALIZATIONSTATE_ENUM_INITIALIZED)
                            throw (new System.Exception("AAHS WCDMA not initialized"));
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("Get::AAHS.GERANNE.ConnectionState");
                        if (((IAirAccessHSAPI)m_AAObj).GERANNE.ConnectionState !=
                            GERAN_CONNECTION_STATE_ENUM.GERAN_CONNECTION_STATE_CONNECTED)
                            throw (new System.Exception("AAHS GSM/GPRS not initialized"));
                    }
                }
                // This is set only after every check passes. UMTSDisconnect tests this flag, and
                // the instrument's initialization state, to decide whether to terminate.
                DLSRef.m_PlatformConnectedFlag = true;
            }
            catch (System.Exception e)
            {
                // Any failure, including those from UMTSTechnologySwitch, leaves
                // m_PlatformConnectedFlag unchanged and reaches the caller as a DLSException that
                // keeps the inner exception.
                throw new DLSException("AAHS Connect Error: " + e.Message, e);
            }
        }

        /// <summary>
        /// This function will disconnect the AAHS and SigTest-HS.
        /// </summary>
        /// <remarks></remarks>
        public override void Disconnect()
        {
            try
            {
                // If UMTSDisconnect throws, the catch below runs before the object and flag are
                // reset, so both keep their old values.
                if ((object)m_AAObj != null)
                    UMTSDisconnect();

                m_AAObj = null;
                DLSRef.m_PlatformConnectedFlag = false;
            }
            catch (System.Exception e)
            {
                throw new DLSException("AAHS Disconnect Error: " + e.Message, e);
            }
        }

        /// <summary>
        /// This function will start the call processing
        /// </summary>
        /// <remarks></remarks>
        public override void StartCallProcessing()
        {
            try
            {
                // Validation mode has no hardware, so any start request fails here. The catch
                // below also sets the reset flag for this case.
                if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    throw new DLSException("Hardware present registry flag is set to 0. Delete it or set it to 1");
                }
                else
                {
                    // WCDMA takes priority: when both flags are set, only the WCDMA start path
                    // runs.
                    if (((int)m_TechnologyMode &
                        (int)TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA) > 0)
                    {
                        DLSMain.InstrumentAPITrace("AAHS.StartCallProcessing");
                        m_AAObj.StartCallProcessing();
                        // Blocks until the start operation reports completion or its 180-second
                        // limit passes.
                        DLSMain.InstrumentAPITrace("WaitUntilOperationDone", AAHS_OPERATION_ENUM.AAHSOPERATIONENUM_STARTCALLPROCESSING, 180);
                        m_AAObj.WaitUntilOperationDone(AAHS_OPERATION_ENUM.AAHSOPERATIONENUM_STARTCALLPROCESSING, 180);
                    }
                    else
                    {
                        int retries;
                        GERAN_CALL_PROC_STATES CallState = GERAN_CALL_PROC_STATES.GERAN_CALLPROCESSING_STATE_UNKNOWN;

                        // check if call processing is proceed.
                        DLSMain.InstrumentAPITrace("get::AAHS.GERANNE.CallProcessingState");
                        CallState = m_AAObj.GERANNE.CallProcessingState;
                        // Waits while GERAN reports BUSY, checking every 5 seconds up to 18 times
                        // (at most 90 seconds). The loop always sleeps before each check, so even
                        // an idle network costs at least 5 seconds.
                        for (int poll = 0; poll < 18; poll++)
                        {
                            System.Threading.Thread.Sleep(5000);
                            DLSMain.InstrumentAPITrace("get::AAHS.GERANNE.CallProcessingState");
                            CallState = m_AAObj.GERANNE.CallProcessingState;
                            if (CallState != GERAN_CALL_PROC_STATES.GERAN_CALLPROCESSING_STATE_BUSY)
                                break;
                        }

                        // start call processing now.
                        DLSMain.InstrumentAPITrace("get::AAHS.GERANNE.CallProcessingState");
                        // State is read again after the wait. Only DISABLED permits a start, so a
                        // network still BUSY after 90 seconds, or already ENABLED, ends in the
                        // exception below.
                        CallState = m_AAObj.GERANNE.CallProcessingState;
                        if (CallState == GERAN_CALL_PROC_STATES.GERAN_CALLPROCESSING_STATE_DISABLED)
                        {
                            DLSMain.InstrumentAPITrace("AAHS.GERANNE.StartCallProcessing");
                            m_AAObj.GERANNE.StartCallProcessing();
                            // The post-decrement allows 17 five-second sleeps (about 85 seconds)
                            // for the state to reach ENABLED. The loop also ends at that limit,
                            // and the method then returns without re-reading the state.
                            retries = 17;
                            while ((m_AAObj.GERANNE.CallProcessingState != GERAN_CALL_PROC_STATES.GERAN_CALLPROCESSING_STATE_ENABLED) && ((retries--) > 0))
                            {
                                DLSMain.InstrumentAPITrace("get::AAHS.GERANNE.CallProcessingState");
                                System.Threading.Thread.Sleep(5000);
                            }
                        }
                        else
                        {
                            throw new DLSException("Could not start GSM Start Call Processing. Not in disabled state");
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                // The flag makes the next EnsureIdle rebuild the instrument setup before another
                // test case runs.
                DLSRef.m_bReset3420 = true;
                DLSMain.InstrumentAPITrace("Critical UMTS Exception, The SR3420 will be reset prior to the next test case");
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// This function will stop call processing.
        /// </summary>
        /// <remarks></remarks>
        public override void StopCallProcessing()
        {
            // Only the GSM path uses this counter.
            int retries = 0;
            if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                throw new DLSException("Hardware present registry flag is set to 0. Delete it or set it to 1");
            }
            else
            {
                try
                {

                    // With neither flag set nothing is stopped and the method returns normally.
                    if (((int)m_TechnologyMode &
                        ((int)TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA | (int)TechnologyModeEnum.TECHNOLOGY_UMTS_GSM))
                        > 0)
                    {
                        if (((int)m_TechnologyMode &
                            (int)TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA) > 0)
                        {
                            DLSMain.InstrumentAPITrace("AAHS.StopCallProcessing");
                            ((IAirAccessHSAPI)m_AAObj).StopCallProcessing();
                            DLSMain.InstrumentAPITrace("WaitUntilOperationDone", AAHS_OPERATION_ENUM.AAHSOPERATIONENUM_STOPCALLPROCESSING, 180);
                            ((IAirAccessHSAPI)m_AAObj).WaitUntilOperationDone(AAHS_OPERATION_ENUM.AAHSOPERATIONENUM_STOPCALLPROCESSING, 180);
                        }
                        else
                        {
                            // As in StartCallProcessing, this polls up to 18 times at 5-second
                            // intervals while the state is BUSY, then requires ENABLED before
                            // stopping.
                            GERAN_CALL_PROC_STATES CallState = GERAN_CALL_PROC_STATES.GERAN_CALLPROCESSING_STATE_UNKNOWN;

                            // check if call processing is proceed.
                            for (int poll = 0; poll < 18; poll++)
                            {
                                System.Threading.Thread.Sleep(5000);
                                DLSMain.InstrumentAPITrace("get::AAHS.GERANNE.CallProcessingState");
                                CallState = ((IAirAccessHSAPI)m_AAObj).GERANNE.CallProcessingState;
                                if (CallState != GERAN_CALL_PROC_STATES.GERAN_CALLPROCESSING_STATE_BUSY)
                                    break;
                            }

                            // stop call processing now.
                            CallState = ((IAirAccessHSAPI)m_AAObj).GERANNE.CallProcessingState;
                            if (CallState == GERAN_CALL_PROC_STATES.GERAN_CALLPROCESSING_STATE_ENABLED)
                            {
                                DLSMain.InstrumentAPITrace("AAHS.GERANNE.StopCallProcessing");
                                ((IAirAccessHSAPI)m_AAObj).GERANNE.StopCallProcessing();
                                // One fixed 5-second sleep, then up to 18 more while the state is
                                // not DISABLED, so the wait is at most about 95 seconds.
                                retries = 18;

                                System.Threading.Thread.Sleep(5000);
                                while ((((IAirAccessHSAPI)m_AAObj).GERANNE.CallProcessingState != GERAN_CALL_PROC_STATES.GERAN_CALLPROCESSING_STATE_DISABLED) && ((retries--) > 0))
                                {
                                    DLSMain.InstrumentAPITrace("get::AAHS.GERANNE.CallProcessingState");
                                    System.Threading.Thread.Sleep(5000);
                                }
                            }
                            else
                            {
                                throw new DLSException("Could not Stop GSM Start Call Processing. Not in enabled state");
                            }
                        }
                    }
                }
                catch (System.Exception e)
                {
                    // Same recovery signal as in StartCallProcessing; EnsureIdle acts on it.
                    DLSRef.m_bReset3420 = true;
                    DLSMain.InstrumentAPITrace("Critical UMTS Exception, The SR3420 will be reset prior to the next test case");
                    throw new DLSException(e);
                }
            }
        }

        /// <summary>
        /// This function will ensure what the software is ensure the phone is still idle.
        /// </summary>
        /// <remarks></remarks>
        public override void EnsureIdle()
        {
            // Does nothing unless an earlier call-processing failure set the flag. The flag is
            // cleared first, so a failure during recovery does not make every later EnsureIdle
            // retry.
            if (DLSRef.m_bReset3420)
            {
                DLSRef.m_bReset3420 = false;
                DLSMain.InstrumentAPITrace("Ensure Idle : Attempting to recover the 3420 ... ");

                // UMTSTechnologySwitch already stores the platform's configuration in
                // m_WrappedNetworkConfiguration. The argument on the next line is read after it
                // returns, so that same configuration is applied a second time.
                UMTSTechnologySwitch();
                SetNetworkConfiguration(m_WrappedNetworkConfiguration);

                DLSRef.SS.UMTS.Commit();
            }
        }

        /// <summary>
        /// This function will save the message database and the test configuration
        /// </summary>
        /// <param name="FilePath"></param>
        /// <remarks></remarks>
        public override void SaveInstrumentLogs(string FilePath)
        {
            // Example: "D:\logs\run1.txt" gives "D:\logs\run1_HS.mdb" and "D:\logs\run1_HS.tcf";
            // the original extension is dropped.
            string filenamewithoutexts = Path.GetFileNameWithoutExtension(FilePath);
            string location = Path.GetDirectoryName(FilePath);

            string newFilename = filenamewithoutexts + "_HS.mdb";
            string newTestconfigFilename = filenamewithoutexts + "_HS.tcf";
            string messageDBPath = Path.Combine(location, newFilename);
            string testConfigPath = Path.Combine(location, newTestconfigFilename);

            try
            {
                // The read-only attribute is cleared so the delete succeeds. Only the message
                // database is deleted beforehand; the configuration file is written over without
                // that step.
                if (File.Exists(messageDBPath))
                {
                    File.SetAttributes(messageDBPath, FileAttributes.Normal);
                    File.Delete(messageDBPath);
                }
            }
            catch (System.Exception e)
            {
                throw new DLSException(e);
            }

            // These calls run outside the try, so their failures reach the caller unwrapped.
            DLSLogging.Trace(new object[] { "AAHS.SaveMessageDatabase", messageDBPath });
            m_AAObj.SaveMessageDatabase(messageDBPath);
            DLSLogging.Trace(new object[] { "AAHS.SaveTestConfiguration", testConfigPath });
            m_AAObj.SaveTestConfiguration(testConfigPath);
        }

        /// <summary>
        /// This function will clear the NAS trace log.
        /// </summary>
        /// <remarks></remarks>
        public override void ClearInstrumentLogs()
        {
            DLSMain.InstrumentAPITrace("AAHS.ClearMessageDatabase");
            // Needs a connected API object; m_AAObj is not null-checked.
            m_AAObj.ClearMessageDatabase();
        }

        /// <summary>
        /// This function is called by connect or EnsureReady. Performs the proper setup (both in AAHS and SS) for 
        /// specified network configuration
        /// </summary>
        /// <param name="WrappedNetworkConfiguration"></param>
        /// <remarks></remarks>
        internal void SetNetworkConfiguration(BasePlatform.NetworkConfigurationEnum WrappedNetworkConfiguration)
        {
            // Stored before any work, so EnsureIdle will reapply this value even if the
            // configuration below throws.
            m_WrappedNetworkConfiguration = WrappedNetworkConfiguration;
            try
            {
                bool[] CellPresent;

                // Each UTRAN case sets full-cell and total-cell counts, marks which of the six
                // WCDMA slots exist, and sets DLSMain's pending-add flag. Values not listed here
                // change nothing.
                switch (WrappedNetworkConfiguration)
                {
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_1UTRAN:
                        DLSLogging.Trace(new object[] { "Platform indicates single-UTRAN configuration!" });
                        DLSLogging.Trace(new object[] { "DLSRef.SS.UMTS.WCDMA.FullCellCount = 1" });
                        DLSRef.SS.UMTS.WCDMA.FullCellCount = 1;
                        DLSLogging.Trace(new object[] { "DLSRef.SS.UMTS.WCDMA.CellCount = 1" });
                        DLSRef.SS.UMTS.WCDMA.CellCount = 1;
                        DLSLogging.Trace(new object[] { "DLSRef.m_bAddNodeBHSPending = true" });
                        DLSRef.m_bAddNodeBHSPending = true;
                        // Six slots, one per WCDMA cell; only slot 0 is present.
                        CellPresent = new bool[6] { true, false, false, false, false, false };
                        DLSRef.SS.UMTS.WCDMA.IsCellPresent = CellPresent;
                        break;
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_2UTRAN:
                        DLSLogging.Trace(new object[] { "Platform indicates dual-UTRAN configuration!" });
                        DLSLogging.Trace(new object[] { "DLSRef.SS.UMTS.WCDMA.FullCellCount = 2" });
                        DLSRef.SS.UMTS.WCDMA.FullCellCount = 2;
                        DLSLogging.Trace(new object[] { "DLSRef.SS.UMTS.WCDMA.CellCount = 2" });
                        DLSRef.SS.UMTS.WCDMA.CellCount = 2;
                        DLSLogging.Trace(new object[] { "DLSRef.m_bAddNodeBHSPending = true" });
                        DLSRef.m_bAddNodeBHSPending = true;
                        // Two cells in slots 0 and 2, matching FullCellCount = 2.
                        CellPresent = new bool[6] { true, false, true, false, false, false };
                        DLSRef.SS.UMTS.WCDMA.IsCellPresent = CellPresent;
                        break;
                    // GSM-only and 1 UTRAN plus 1 GSM configurations change nothing here.
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_1GSM:
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_1UTRAN_1GSM:
                        break;
                    case BasePlatform.NetworkConfigurationEnum.NetworkConfig_6UTRAN_4GSM:
                        DLSLogging.Trace(new object[] { "Platform indicates 6-UTRAN 4-GSM configuration!" });
                        DLSLogging.Trace(new object[] { "ConfigureSR3420RFMappingWizardInterface configure the SR3420 RF mapping" });
                        // Uses the lists and m_TechnologyMode filled by
                        // ParseSR3420RFMappingConfigFile earlier in UMTSTechnologySwitch.
                        ConfigureSR3420RFMapping();
                        break;
                }
            }
            catch (System.Exception e)
            {
                throw new DLSException(e);
            }
        }
        #region "Private functions"


        /// <summary>
        /// Order matters. Terminate the running session, re-read the RF map, set the RAN state
        /// while the instrument is uninitialized, configure and commit cells, then initialize
        /// again. SetUMTSTechnologyMode waits for the uninitialized state, so skipping the
        /// disconnect on a live instrument would leave it waiting.
        /// </summary>
        private void UMTSTechnologySwitch()
        {
            if (DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                UMTSDisconnect();
            }

            // The RF map file is read only on the 8100 B series in the 6 UTRAN plus 4 GSM
            // configuration. Elsewhere the lists and technology mode keep their current values.
            if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                if (((DevelopmentLibraryServices.Platforms.C8100_BSeries)DLSRef.SelectedPlatform).NetworkConfiguration ==
                    BasePlatform.NetworkConfigurationEnum.NetworkConfig_6UTRAN_4GSM)
                    ParseSR3420RFMappingConfigFile();

            // Runs in validation mode too, where it needs m_AAObj to report the
            // uninitialized-ready state.
            SetUMTSTechnologyMode();
            DLSMain.InstrumentAPITrace("SetNetworkConfiguration after re-create the UMTS object!");
            SetNetworkConfiguration(DLSRef.SelectedPlatform.NetworkConfiguration);
            // GSM settings are committed only when the GSM flag is set; WCDMA settings are always
            // committed.
            DLSRef.SS.UMTS.WCDMA.Commit();
            if (((int)m_TechnologyMode & (int)TechnologyModeEnum.TECHNOLOGY_UMTS_GSM) > 0)
                DLSRef.SS.UMTS.GSM.Commit();

            if (DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                UMTSConnect();
            }
        }

        /// <summary>
        /// Tracing and debug logging are turned on first, then the session is brought up according
        /// to the technology flags.
        /// </summary>
        private void UMTSConnect()
        {
            m_AAObj.SetSAPITraceState(AAHS_BOOL_ENABLED_DISABLED.AAHSBOOLENABLEDDISABLED_AAHS_ENABLED);
            m_AAObj.SetDebugLogFilterLevel(AAHS_DEBUG_FILTER_LOG_LEVEL_ENUM.AAHS_DEBUG_FILTER_LOG_LEVEL_TRACE);

            // 24 polls at 5-second intervals, so up to 120 seconds waiting for the
            // uninitialized-ready state.
            int retries = 24;
            if ((object)m_AAObj != null)
            {
                
                // Masking with both flags selects the path: WCDMA alone or WCDMA with GSM uses
                // initialization; GSM alone uses the GERAN connect. A mode of 0 matches no case
                // and does nothing.
                switch ((int)m_TechnologyMode &
                    ((int)TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA | (int)TechnologyModeEnum.TECHNOLOGY_UMTS_GSM))
                {
                    case (int)TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA:
                    case ((int)TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA | (int)TechnologyModeEnum.TECHNOLOGY_UMTS_GSM):
                        {

                            DLSMain.InstrumentAPITrace("get::AAHS.GetInitializationState");
                            AAHS_INITIALIZATION_STATE_ENUM state = m_AAObj.GetInitializationState();
                            // If the ready state never appears, Initialize is still called after
                            // the 120 seconds.
                            while ((retries > 0) && (state != AAHS_INITIALIZATION_STATE_ENUM.AAHSINITIALIZATIONSTATE_ENUM_UNINITIALIZED_READY))
                            {
                                DLSMain.InstrumentAPITrace("UMTSConnect in polling loop:");
                                System.Threading.Thread.Sleep(5000);
                                DLSMain.InstrumentAPITrace("get::AAHS.GetInitializationState");
                                state = m_AAObj.GetInitializationState();
                                retries--;
                            }

                            DLSMain.InstrumentAPITrace("AAHS.Initialize");
                            m_AAObj.Initialize();
                            DLSMain.InstrumentAPITrace("AAHS.WaitUntilOperationDone", AAHS_OPERATION_ENUM.AAHSOPERATIONENUM_INITIALIZE);
                            // Blocks until initialization finishes or 120 seconds pass.
                            m_AAObj.WaitUntilOperationDone(AAHS_OPERATION_ENUM.AAHSOPERATIONENUM_INITIALIZE, 120);
                            break;
                        }
                    case (int)TechnologyModeEnum.TECHNOLOGY_UMTS_GSM:
                        {
                            
                            DLSMain.InstrumentAPITrace("AAHS.GERANNE.Connect()");
                            m_AAObj.GERANNE.Connect();

                            // The post-decrement gives 30 checks, each followed by a 5-second
                            // sleep, so up to 150 seconds. The final check below turns a timeout
                            // into an exception.
                            retries = 30;
                            while ((m_AAObj.GERANNE.ConnectionState != GERAN_CONNECTION_STATE_ENUM.GERAN_CONNECTION_STATE_CONNECTED) && ((retries--) > 0))
                            {
                                DLSMain.InstrumentAPITrace("get::AAHS.GERANNE.ConnectionState");
                                System.Threading.Thread.Sleep(5000);
                            }

                            if (m_AAObj.GERANNE.ConnectionState != GERAN_CONNECTION_STATE_ENUM.GERAN_CONNECTION_STATE_CONNECTED)
                            {
                                throw new DLSException("Exception: Could not connect to GSM");
                            }
                            break;
                        }
                }
            }
        }

        private void UMTSDisconnect()
        {
            if ((object)m_AAObj != null) 
            {
                // Nothing is terminated unless the platform has been marked as connected or the
                // instrument is still initialized (left so by an earlier session or a failed
                // Connect), which SetUMTSTechnologyMode would otherwise wait on for ever.
                if (DLSRef.m_PlatformConnectedFlag || m_AAObj.GetInitializationState() == AAHS_INITIALIZATION_STATE_ENUM.AAHSINITIALIZATIONSTATE_ENUM_INITIALIZED)
                {
                    // This initial value is always overwritten by the query on the next executed
                    // line.
                    AAHS_RAN_STATES_ENUM state = AAHS_RAN_STATES_ENUM.AAHSTERMINALENUM_STATE_ENABLED;
                    DLSMain.InstrumentAPITrace("AAHS.GetRadioAccessNetworkStates");
                    state = m_AAObj.GetRadioAccessNetworkStates();
                    // The RAN state picks the shutdown path. Both-enabled gets a 120-second
                    // terminate wait and WCDMA-only gets 60 seconds. Not-started means GSM-only,
                    // which has no session to terminate, so GERAN is disconnected instead. Any
                    // other state throws.
                    switch (state)
                    {
                        case AAHS_RAN_STATES_ENUM.AAHSTERMINALENUM_STATE_BOTH_ENABLED:
                            DLSMain.InstrumentAPITrace("AAHS.Terminate");
                            m_AAObj.Terminate();
                            DLSMain.InstrumentAPITrace("WaitUntilOperationDone", AAHS_OPERATION_ENUM.AAHSOPERATIONENUM_TERMINATE, 120);
                            m_AAObj.WaitUntilOperationDone(AAHS_OPERATION_ENUM.AAHSOPERATIONENUM_TERMINATE, 120);
                            break;
                        case AAHS_RAN_STATES_ENUM.AAHSTERMINALENUM_STATE_ENABLED:
                            DLSMain.InstrumentAPITrace("AAHS.Terminate");
                            m_AAObj.Terminate();
                            DLSMain.InstrumentAPITrace("WaitUntilOperationDone", AAHS_OPERATION_ENUM.AAHSOPERATIONENUM_TERMINATE, 60);
                            m_AAObj.WaitUntilOperationDone(AAHS_OPERATION_ENUM.AAHSOPERATIONENUM_TERMINATE, 60);
                            break;
                        case AAHS_RAN_STATES_ENUM.AAHSTERMINALENUM_STATE_NOT_STARTED:
                            DLSMain.InstrumentAPITrace("AAHS.GERANNE.Disconnect");
                            m_AAObj.GERANNE.Disconnect();

                            // Same 30-check, 5-second budget (up to 150 seconds) as the GERAN
                            // connect in UMTSConnect.
                            int retries = 30;
                            while ((m_AAObj.GERANNE.ConnectionState != GERAN_CONNECTION_STATE_ENUM.GERAN_CONNECTION_STATE_DISCONNECTED) && ((retries--) > 0))
                            {
                                DLSMain.InstrumentAPITrace("get::AAHS.GERANNE.ConnectionState");
                                System.Threading.Thread.Sleep(5000);
                            }

                            if (m_AAObj.GERANNE.ConnectionState != GERAN_CONNECTION_STATE_ENUM.GERAN_CONNECTION_STATE_DISCONNECTED)
                            {
                                throw new DLSException("Exception: Could not disconnect from GSM");
                            }
                            break;
                        default:
                            throw (new DLSException("Illegal RAN State for UMTS Disconnect"));
                    }
                }
            }
        }

        private void SetUMTSTechnologyMode()
        {
            // Don't set if the AAHS is initializing
            AAHS_INITIALIZATION_STATE_ENUM initState = AAHS_INITIALIZATION_STATE_ENUM.AAHSINITIALIZATIONSTATE_ENUM_INITIALIZING;
            // Polls with no retry limit until the instrument reports uninitialized-ready. The
            // sleep follows every read, including the one that succeeds, so this step always takes
            // at least 5 seconds.
            while (initState != AAHS_INITIALIZATION_STATE_ENUM.AAHSINITIALIZATIONSTATE_ENUM_UNINITIALIZED_READY)
            {
                DLSMain.InstrumentAPITrace("AAHS.GetInitializationState");
                initState = m_AAObj.GetInitializationState();
                System.Threading.Thread.Sleep(5000);
            }

            // After getting this info from the 3420, the SignalTester3420 inherited developer
            // stated that we need to wait a second or two before proceeding to allow box time
            // to transition properly.
            System.Threading.Thread.Sleep(2000);

            // UMTS == WCDMA & GSM
            switch (m_TechnologyMode &
                (TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA | TechnologyModeEnum.TECHNOLOGY_UMTS_GSM))
            {
                // Each mode maps to one RAN state, then both the instrument's and DLSMain's
                // network parameters are reset, so earlier cell settings are discarded before
                // SetNetworkConfiguration runs.
                case TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA:
                    DLSMain.InstrumentAPITrace("AAHS.SetRadioAccessNetworkStates", AAHS_RAN_STATES_ENUM.AAHSTERMINALENUM_STATE_ENABLED);
                    m_AAObj.SetRadioAccessNetworkStates(AAHS_RAN_STATES_ENUM.AAHSTERMINALENUM_STATE_ENABLED);
                    DLSMain.InstrumentAPITrace("AAHS.ResetNetworkParams");
                    m_AAObj.ResetNetworkParams();
                    DLSRef.ResetUMTSNetworkParameters();
                    break;
                case TechnologyModeEnum.TECHNOLOGY_UMTS_GSM:
                    DLSMain.InstrumentAPITrace("AAHS.SetRadioAccessNetworkStates", AAHS_RAN_STATES_ENUM.AAHSTERMINALENUM_STATE_NOT_STARTED);
                    m_AAObj.SetRadioAccessNetworkStates(AAHS_RAN_STATES_ENUM.AAHSTERMINALENUM_STATE_NOT_STARTED);
                    DLSMain.InstrumentAPITrace("AAHS.ResetNetworkParams");
                    m_AAObj.ResetNetworkParams();
                    DLSRef.ResetUMTSNetworkParameters();
                    break;
                case TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA | TechnologyModeEnum.TECHNOLOGY_UMTS_GSM:
                    DLSMain.InstrumentAPITrace("AAHS.SetRadioAccessNetworkStates", AAHS_RAN_STATES_ENUM.AAHSTERMINALENUM_STATE_BOTH_ENABLED);
                    m_AAObj.SetRadioAccessNetworkStates(AAHS_RAN_STATES_ENUM.AAHSTERMINALENUM_STATE_BOTH_ENABLED);
                    DLSMain.InstrumentAPITrace("AAHS.ResetNetworkParams");
                    m_AAObj.ResetNetworkParams();
                    DLSRef.ResetUMTSNetworkParameters();
                    break;
                // Reached when neither technology flag is set.
                default:
                    throw new DLSException("Illegal UMTS RAN State");
            }

            System.Threading.Thread.Sleep(2000);
        }

        /// <summary>
        /// Rebuilds the cell lists and the technology mode from a fixed-path XML file. A missing
        /// file gives one default WCDMA cell, and so does a parse failure. The counts set here are
        /// later matched by ConfigureSR3420RFMapping.
        /// </summary>
        public void ParseSR3420RFMappingConfigFile()
        {
             string strFilePath = @"C:\users\public\documents\Example Test Systems\Test Manager\Manager\Platforms\8100-B Series\SR3420RFMapping.xml";
             string tempStr = "";
             int idx = 0;
             System.Xml.XmlElement rootNode, elementNode, gnode;
             System.Xml.XmlNodeList nodeList, nodeList2;

             // Cell elements must appear in this order. idx moves to the next name only when a
             // match is found.
             string[] topTagName = new string[] { 
                "WCDMACell1", 
                "WCDMACell2", 
                "WCDMACell3", 
                "WCDMACell4", 
                "WCDMACell5", 
                "WCDMACell6", 
                "GSMCell1", 
                "GSMCell2", 
                "GSMCell3", 
                "GSMCell4" 
             };
             string[] RFNum = new string[] { "RF 1", "RF 2" };
            
            // Clearing first stops cells from an earlier run from shifting the indices used by
            // ConfigureSR3420RFMapping.
            ClearCellLists();

            try
            {
                System.IO.FileInfo info = new System.IO.FileInfo(strFilePath);
                // WCDMA-only is assumed unless the file enables the first GSM cell.
                m_TechnologyMode = TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA;
                if (info.Exists)
                {
                    System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                    // With no resolver, the loader fetches no external DTDs or entities referenced
                    // by the file.
                    doc.XmlResolver = null;
                    doc.Load(strFilePath);
                    // A file without an RFCellMap root makes SelectSingleNode return null. The
                    // resulting exception lands in the catch, which installs the default cell.
                    System.Xml.XmlNodeList childNodeList = doc.SelectSingleNode("RFCellMap").ChildNodes;
                    foreach (System.Xml.XmlNode node in childNodeList)
                    {
                        // A non-element child, such as an XML comment, fails this cast and sends
                        // control to the catch.
                        rootNode = (System.Xml.XmlElement)node;
                        
                        // An element out of order is skipped, and later elements are compared with
                        // the same expected name. Example: WCDMACell1 then WCDMACell3 skips Cell3
                        // and any later element not named WCDMACell2. A file with more than ten
                        // matching elements would run idx past the array, which also ends in the
                        // catch.
                        if (rootNode.Name == topTagName[idx])  
                        {
                            nodeList = rootNode.ChildNodes;
                            foreach (System.Xml.XmlNode node1 in nodeList)
                            {
                                elementNode = (System.Xml.XmlElement)node1;
                                nodeList2 = elementNode.ChildNodes;
                                if (elementNode.Name == "CellTopology")
                                {
                                    foreach (System.Xml.XmlNode node2 in nodeList2)
                                    {
                                        gnode = (System.Xml.XmlElement)node2;
                                        // A non-empty string other than "true" in any letter case
                                        // is stored as false.
                                        if (gnode.InnerText == null) continue;

                                        // set cell enabled.
                                        if (gnode.Name == "cellEnabled")
                                        {
                                            tempStr = gnode.InnerText;
                                            tempStr = tempStr.ToLower();
                                            if (tempStr == "true")
                                                lstCellEnabled.Add(true);
                                            else
                                                lstCellEnabled.Add(false);
                                        }
                                        // cell frequency band
                                        if (gnode.Name == "freqBand")
                                        {
                                            lstCellFreqBand.Add(gnode.InnerText);
                                        }

                                        // cell frequency
                                        if (gnode.Name == "freqChanNumber")
                                        {
                                            // A channel number that is not an integer makes
                                            // int.Parse throw, and the whole file is replaced by
                                            // the default cell.
                                            lstCellFreqNum.Add(int.Parse(gnode.InnerText));
                                        }

                                        // is Full cell
                                        if (gnode.Name == "isFullCell")
                                        {
                                            tempStr = gnode.InnerText;
                                            tempStr = tempStr.ToLower();

                                            if (tempStr == "true")
                                                lstIsFullCell.Add(true);
                                            else
                                                lstIsFullCell.Add(false);
                                        }
                                    }

                                }
                                else if (elementNode.Name == "RFMap")
                                {
                                     foreach (System.Xml.XmlNode node2 in nodeList2)
                                     {
                                         gnode = (System.Xml.XmlElement)node2;
                                         if (gnode.InnerText == null) continue;

                                         // down link RF channel number
                                         if (gnode.Name == "downlinkRFChanNum")
                                         {
                                             lstCellDLRFNum.Add(gnode.InnerText);
                                         }
                                         // up link RF channel number
                                         if (gnode.Name == "uplinkRFChanNum")
                                         {
                                             lstCellULRFNum.Add(gnode.InnerText);
                                         }
                                     }
                                }
                            }
                            // idx counts matched cell elements only, so list positions line up
                            // with topTagName positions.
                            idx++;
                        }
                    }
                    doc.Save(strFilePath);
                    doc = null;

                    // determine tech mode
                    if (lstCellEnabled.Count > 6)  // check the WCDMA 6 cells
                    {
                        if (lstCellEnabled[6] == true) // has GSM config
                        {
                            m_TechnologyMode = TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA | TechnologyModeEnum.TECHNOLOGY_UMTS_GSM;
                        }
                    }

                    m_nWCDMACellCount = 1;
                    m_nWCDMAFullCellCount = 1;
                    // Counting starts from 1 because cell 0 is always assumed present. Only cells
                    // 2 and 4 add to the full count. Example: enabled flags true, true, true,
                    // false, true, false give a cell count of 4 (cells 0, 1, 2, 4) and a full
                    // count of 3 (cells 0, 2, 4).
                    int iCount = (lstCellEnabled.Count >= 6) ? 6 : lstCellEnabled.Count;
                    for (idx = 1; idx < iCount; idx++)
                    {
                        if (lstCellEnabled[idx] == true)
                        {
                            if (idx == 2 || idx == 4)
                            {
                                m_nWCDMAFullCellCount ++;
                            }
                           m_nWCDMACellCount ++;
                        }
                    }
                }
                else
                {			
                    // Used when the file does not exist: one enabled full WCDMA cell on band "1"
                    // with fixed channel values.
                    lstCellEnabled.Add(true);
                    lstCellFreqBand.Add("1");
                    lstCellFreqNum.Add(10700);
                    lstCellDLRFNum.Add("RF 1");
                    lstCellULRFNum.Add("RF 1");
                    lstIsFullCell.Add(true);
                    m_nWCDMACellCount = 1;
                    m_nWCDMAFullCellCount = 1;
                }
            }
            catch (System.Exception exc)
            {
                DLSLogging.Trace(new object[] { "There is an exception when we parse the configuration file", exc.ToString() });
                // On failure any partial entries are discarded, so the lists hold only the default
                // cell and stay aligned with the cell indices.
                ClearCellLists();
                // The same default cell as for a missing file, so later indexing at 0 always finds
                // an entry.
                lstCellEnabled.Add(true);
                lstCellFreqBand.Add("1");
                lstCellFreqNum.Add(10700);
                lstCellDLRFNum.Add("RF 1");
                lstCellULRFNum.Add("RF 1");
                lstIsFullCell.Add(true);
                m_nWCDMACellCount = 1;
                m_nWCDMAFullCellCount = 1;
            }
        }

        private void ClearCellLists()
        {
            lstCellEnabled.Clear();
            lstCellFreqBand.Clear();
            lstCellFreqNum.Clear();
            lstCellDLRFNum.Clear();
            lstCellULRFNum.Clear();
            lstIsFullCell.Clear();
        }

        /// <summary>
        /// This routine will configure the 3420 RF map based on the inforamtion
        /// we parsed from the configuration file.
        /// </summary>
        private void ConfigureSR3420RFMapping()
        {
           // Pushes the parsed lists into DLSRef.SS. WCDMA cells are configured only when the
           // WCDMA flag is set and GSM cells only when the GSM flag is set. Counts are computed
           // with the same rule as ParseSR3420RFMappingConfigFile.
           int iEnabledCellCount = 0;
           int iUMTSCellCount = 0;
           int iGSMCellCount = 0;
           string[] RF_Chan_Num_Lst = new string[] { "RF 1", "RF 2" };
           int iNewConfigureCellcount = 0;
           // Slot 0 is always present; the other slots are marked from the enabled flags below.
           bool[] CellPresent = new bool[6] { true, false, false, false, false, false };

           iUMTSCellCount = 1;
           iEnabledCellCount = 1;

            DLSLogging.Trace(new object[] {"Platform indicates 6-UTRAN 4-GSM configuration!!!"});
            
            // check if the WCDMA is enabled.
            if ((((int)m_TechnologyMode & (int)TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA) > 0))
            {
               // At most six entries are WCDMA cells. A shorter list limits both loops, so a
               // default single-cell list configures cell 0 only.
               iNewConfigureCellcount = (lstCellEnabled.Count >= 6) ? 6 : lstCellEnabled.Count;
               for (int idx = 1; idx < iNewConfigureCellcount; idx++)
                {
                    if (lstCellEnabled[idx] == true)
                    {
                        // Cells 2 and 4 count as full cells, matching the m_nWCDMAFullCellCount
                        // rule in the parser.
                        if (idx == 2 || idx == 4)
                        {
                            iUMTSCellCount++;
                        }
                        CellPresent[idx] = true;
                        iEnabledCellCount++;
                    }
                }

                DLSLogging.Trace(new object[] { "DLSRef.SS.UMTS.WCDMA.FullCellCount = ", iUMTSCellCount });
                DLSLogging.Trace(new object[] { "DLSRef.SS.UMTS.WCDMA.CellCount = ", iEnabledCellCount });
                DLSRef.SS.UMTS.WCDMA.FullCellCount = iUMTSCellCount;
                DLSRef.SS.UMTS.WCDMA.CellCount = iEnabledCellCount;
                DLSRef.SS.UMTS.WCDMA.IsCellPresent = CellPresent;
                DLSLogging.Trace(new object[] { "DLSRef.m_bAddNodeBHSPending = true" });
                DLSRef.m_bAddNodeBHSPending = true;

                // configurewcdma enabled cell parameters
                for (int idx = 0; idx < iNewConfigureCellcount; idx++)
                {
                    // Cell 0 is configured only if its flag is true, even though it is always
                    // counted as present.
                    if (lstCellEnabled[idx] == true)
                    {
                        string str = lstCellFreqBand[idx];

                        // Band strings not listed here leave the cell's Region unchanged.
                        switch (str)
                        {
                            case "1":
                                DLSRef.SS.UMTS.WCDMA.Cells[idx].PHY.ConfigureRFChannel.Region = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.RFChannel.UMTS_REGION_ENUM.UMTS_REGION_1;
                                break;
                            case "2":
                                DLSRef.SS.UMTS.WCDMA.Cells[idx].PHY.ConfigureRFChannel.Region = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.RFChannel.UMTS_REGION_ENUM.UMTS_REGION_2;
                                break;
                            case "3":
                                DLSRef.SS.UMTS.WCDMA.Cells[idx].PHY.ConfigureRFChannel.Region = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.RFChannel.UMTS_REGION_ENUM.UMTS_REGION_3;
                                break;
                            case "4":
                                DLSRef.SS.UMTS.WCDMA.Cells[idx].PHY.ConfigureRFChannel.Region = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.RFChannel.UMTS_REGION_ENUM.UMTS_REGION_4;
                                break;
                            case "5":
                                DLSRef.SS.UMTS.WCDMA.Cells[idx].PHY.ConfigureRFChannel.Region = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.RFChannel.UMTS_REGION_ENUM.UMTS_REGION_5;
                                break;
                            case "6":
                                DLSRef.SS.UMTS.WCDMA.Cells[idx].PHY.ConfigureRFChannel.Region = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.RFChannel.UMTS_REGION_ENUM.UMTS_REGION_6;
                                break;
                            case "8":
                                DLSRef.SS.UMTS.WCDMA.Cells[idx].PHY.ConfigureRFChannel.Region = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.RFChannel.UMTS_REGION_ENUM.UMTS_REGION_8;
                                break;
                            case "9":
                                DLSRef.SS.UMTS.WCDMA.Cells[idx].PHY.ConfigureRFChannel.Region = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.RFChannel.UMTS_REGION_ENUM.UMTS_REGION_9;
                                break;
                            case "11":
                                DLSRef.SS.UMTS.WCDMA.Cells[idx].PHY.ConfigureRFChannel.Region = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.RFChannel.UMTS_REGION_ENUM.UMTS_REGION_11;
                                break;
                            default:
                                break;
                        }

                        // The channel number from the file becomes the downlink channel. Any RF
                        // value other than exactly "RF 1", including "rf 1" or a blank, selects
                        // channel 2.
                        DLSRef.SS.UMTS.WCDMA.Cells[idx].PHY.ConfigureRFChannel.DLUARFCN = lstCellFreqNum[idx];
                        if (lstCellDLRFNum[idx] == RF_Chan_Num_Lst[0])
                        {
                            DLSRef.SS.UMTS.WCDMA.Cells[idx].PHY.ConfigureRFChannel.RFChannelNumber = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.RFChannel.UMTS_RF_CHANNEL_ENUM.AAHS_RF_CHANNEL_1;
                        }
                        else
                        {
                            DLSRef.SS.UMTS.WCDMA.Cells[idx].PHY.ConfigureRFChannel.RFChannelNumber = DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.RFChannel.UMTS_RF_CHANNEL_ENUM.AAHS_RF_CHANNEL_2;
                        }

                    }
                }
            }

            // configure the GSM/GPRS
            if ((((int)m_TechnologyMode & (int)TechnologyModeEnum.TECHNOLOGY_UMTS_GSM) > 0))
            {
                iNewConfigureCellcount=0;
                // GSM entries start at index 6, so a list of six or fewer entries skips the loop
                // and leaves GSM cell settings unchanged.
                iNewConfigureCellcount = (lstCellEnabled.Count <= 6)? 0 : lstCellEnabled.Count  ;

                // idx2 is always idx minus 6, so GSM cell slots follow file positions and a
                // disabled cell leaves its slot untouched. iGSMCellCount counts only enabled
                // cells.
                for (int idx = 6, idx2 =0; idx < iNewConfigureCellcount; idx++, idx2++)
                {
                    if (lstCellEnabled[idx] == true)
                    {
                        string str = lstCellFreqBand[idx];

                        switch (str)
                        {
                            case "GSM 850":
                                DLSRef.SS.UMTS.GSM.Cell[idx2].PHY.ConfigureRFChannel.FrequencyBand = DevelopmentLibraryServices.SS.UMTS.GSM.Cell.PHY.UMTS_GSM_FREQUENCY_BAND_ENUM.GERAN_FREQUENCY_BAND_850;
                                // Each band sets fixed broadcast and traffic channel numbers.
                                // Unlisted band strings leave band and channels unchanged, but the
                                // cell still gets its RF channel and is counted.
                                DLSRef.SS.UMTS.GSM.Cell[idx2].PHY.ConfigureRFChannel.BCH_ARFCN = 189;
                                DLSRef.SS.UMTS.GSM.Cell[idx2].PHY.ConfigureRFChannel.TCH_ARFCN = 189;
                                break;
                            case "GSM 900":
                                DLSRef.SS.UMTS.GSM.Cell[idx2].PHY.ConfigureRFChannel.FrequencyBand = DevelopmentLibraryServices.SS.UMTS.GSM.Cell.PHY.UMTS_GSM_FREQUENCY_BAND_ENUM.GERAN_FREQUENCY_BAND_900;
                                DLSRef.SS.UMTS.GSM.Cell[idx2].PHY.ConfigureRFChannel.BCH_ARFCN = 62;
                                DLSRef.SS.UMTS.GSM.Cell[idx2].PHY.ConfigureRFChannel.TCH_ARFCN = 62;
                                break;
                            case "GSM 1800":
                                DLSRef.SS.UMTS.GSM.Cell[idx2].PHY.ConfigureRFChannel.FrequencyBand = DevelopmentLibraryServices.SS.UMTS.GSM.Cell.PHY.UMTS_GSM_FREQUENCY_BAND_ENUM.GERAN_FREQUENCY_BAND_1800;
                                DLSRef.SS.UMTS.GSM.Cell[idx2].PHY.ConfigureRFChannel.BCH_ARFCN = 698;
                                DLSRef.SS.UMTS.GSM.Cell[idx2].PHY.ConfigureRFChannel.TCH_ARFCN = 698;
                                break;
                            case "GSM 1900":
                                DLSRef.SS.UMTS.GSM.Cell[idx2].PHY.ConfigureRFChannel.FrequencyBand = DevelopmentLibraryServices.SS.UMTS.GSM.Cell.PHY.UMTS_GSM_FREQUENCY_BAND_ENUM.GERAN_FREQUENCY_BAND_1900;
                                DLSRef.SS.UMTS.GSM.Cell[idx2].PHY.ConfigureRFChannel.BCH_ARFCN = 661;
                                DLSRef.SS.UMTS.GSM.Cell[idx2].PHY.ConfigureRFChannel.TCH_ARFCN = 661;
                                break;
                            default:
                                break;
                        }

                        // Same RF selection rule as for WCDMA: anything other than "RF 1" gives
                        // channel 2.
                        if (lstCellDLRFNum[idx] == RF_Chan_Num_Lst[0])
                        {
                            DLSRef.SS.UMTS.GSM.Cell[idx2].PHY.ConfigureRFChannel.RFChannelNumber = DevelopmentLibraryServices.SS.UMTS.GSM.Cell.PHY.UMTS_GSM_RF_CHANNEL_ENUM.GERAN_RF_CHANNEL_1;
                        }
                        else
                        {
                            DLSRef.SS.UMTS.GSM.Cell[idx2].PHY.ConfigureRFChannel.RFChannelNumber = DevelopmentLibraryServices.SS.UMTS.GSM.Cell.PHY.UMTS_GSM_RF_CHANNEL_ENUM.GERAN_RF_CHANNEL_2;
                        }

                        // collect the total enabled GSM cell number.
                        iGSMCellCount++;
                    }
                }

                // With no enabled GSM cell, the SS GSM cell count and full-cell flags are left
                // unchanged.
                if (iGSMCellCount > 0)
                {
                    DLSRef.SS.UMTS.GSM.CellCount = iGSMCellCount;
                    switch (iGSMCellCount)
                    {
                        case 1:
                            DLSRef.SS.UMTS.GSM.Cell[0].IsFullCell = true;
                            break;
                        case 2:
                            DLSRef.SS.UMTS.GSM.Cell[0].IsFullCell = true;
                            // Index 7 is the second GSM element's isFullCell entry. The first GSM
                            // cell is always full, and with three or four cells only the first is
                            // full.
                            DLSRef.SS.UMTS.GSM.Cell[1].IsFullCell = lstIsFullCell[7];
                            break;
                        case 3:
                            DLSRef.SS.UMTS.GSM.Cell[0].IsFullCell = true;
                            DLSRef.SS.UMTS.GSM.Cell[1].IsFullCell = false;
                            DLSRef.SS.UMTS.GSM.Cell[2].IsFullCell = false;
                            break;
                        case 4:
                            DLSRef.SS.UMTS.GSM.Cell[0].IsFullCell = true;
                            DLSRef.SS.UMTS.GSM.Cell[1].IsFullCell = false;
                            DLSRef.SS.UMTS.GSM.Cell[2].IsFullCell = false;
                            DLSRef.SS.UMTS.GSM.Cell[3].IsFullCell = false;
                            break;
                        default:
                            break;
                    }
                }

            }
        }
        #endregion
    }
}
