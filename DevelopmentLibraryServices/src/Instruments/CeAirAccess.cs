/*
 * Wraps an eAirAccess API object as an instrument on the selected C8100 B-series platform. The
 * constructor sets defaults: duplex options, a single-eNB network configuration and empty P-CSCF
 * presets. The TechnologyMode setter turns a technology bitmask into a network configuration and
 * switches the live instrument when the platform is already connected. Connect creates the API
 * object on first use and attaches its helpers and logging. It then runs the technology switch,
 * applies duplex and RF settings and pushes any pending P-CSCF presets, in that order. A failed
 * Connect or a connection-loss event sets m_ResetInEnsureIdle to FULL_RESET.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.SS;
using DevelopmentLibraryServices.SS.CoreNetwork;
using Miroria.AirAccessLib30;
using eAirAccessInterfaces;
using Miroria.LTE.OTA;
using AirAccessHSLib;
namespace DevelopmentLibraryServices.Instruments {
  [Serializable]
  [ClassInterface(ClassInterfaceType.AutoDual)]

  public partial class CeAirAccess : BaseInstrument {

    #region variables
    /// <summary>
    /// Handle to the eAirAccess API, created only by the first Connect on an LTE technology mode.
    /// It stays null until then, and the finalizer drops it. Marked NonSerialized, so a
    /// deserialized instance has no handle until it connects again.
    /// </summary>
    [NonSerialized]
    internal eAirAccess.API.eAirAccessAPI m_eAAObj = null;

    /// <summary>
    /// Technology bitmask. It picks the network configuration in the TechnologyMode setter and
    /// decides whether Connect does any LTE work.
    /// </summary>
    internal TechnologyModeEnum m_TechnologyMode;

    private bool m_DBBEnabled = false;

    /// <summary>
    /// Pending reset option. NO_RESET after construction; E2010ResetRequired selects FAST_RESET,
    /// and a Connect failure or lost instrument connection selects FULL_RESET.
    /// </summary>
    ResetOptionsInEnsureIdleEnum m_ResetInEnsureIdle;
    bool m_closeeAAApplication;
    [NonSerialized]
    DLSMain DLSRef;

    /// <summary>
    /// Current network configuration, chosen from the technology mask. Its value decides whether
    /// Connect and ConnectAAC2KHelper apply CDMA RF settings.
    /// </summary>
    internal eAirAccessNetworkConfigurationEnum m_NetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB;
    internal eAirAccessNetworkConfigurationEnum m_PrevNetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB;
    /// <summary>
    /// Set true once Connect has completed its first technology switch; it is never cleared in this
    /// code.
    /// </summary>
    internal bool m_NetworkConfigFirstConnect = false;

    internal LTEOTAUtilities m_LTEOTAUtilities;
    internal AAHSUTSUtilities m_AAHSUTSUtilities;

    int m_EnsureIdleCount = 0;

    /// <summary>
    /// Returned by TransmissionState; false after construction.
    /// </summary>
    bool m_CallProcessingState;

    CDMADuplexOptionsEnum m_CDMADuplexOptions;
    LTEDuplexOptionsEnum m_LTEDuplexOptions;
    bool m_IsTimeSyncRuleAsMaster;
    /// <summary>
    /// When true at Connect time in a CDMA-combined configuration, the P-CSCF type and IPv6
    /// addresses below are pushed to the core network once, and then this flag is cleared.
    /// </summary>
    bool m_PresetPCSCFAddressesFlag;
    PCSCFAddressTypeEnum m_PCSCFAddressType;
    string m_PCSCF_IPv6Addr_1 = null;
    string m_PCSCF_IPv6Addr_2 = null;
    string m_PCSCF_IPv6Addr_3 = null;

    string m_TestConfigurationFile = null;

    string m_IPAddress2 = null;

    bool m_EnableL1L2Logging = false;

    bool m_bResultQFCleared_Flag = false;

    /// <summary>
    /// Critical status forces a full E2010S reboot on the next Connect. A Connect that gets through
    /// its main steps returns the status to Idle.
    /// </summary>
    E2010StatusEnum m_E2010Status = E2010StatusEnum.E2010StatusEnum_Idle;

    #endregion

    #region constructors / destructors

    public CeAirAccess(
      TechnologyModeEnum TechnologyMode, 
      DLSMain DLSRef
      ) {
      // The trace runs before any field is assigned, so it records the arguments against a not yet
      // configured instance.
      DLSLogging.FunctionTrace(TechnologyMode, DLSRef, DLSLogging.EOP, InstanceName);
      m_TechnologyMode = TechnologyMode;
      Enabled = true;
      this.DLSRef = DLSRef;
      m_ResetInEnsureIdle = ResetOptionsInEnsureIdleEnum.NO_RESET;
      m_closeeAAApplication = true;
      m_CallProcessingState = false;

      m_CDMADuplexOptions = CDMADuplexOptionsEnum.DUPLEX;
      DLSMain.InstrumentAPITrace("Default CDMA Duplex Mode Options set to " + m_CDMADuplexOptions);

      m_LTEDuplexOptions = LTEDuplexOptionsEnum.DUPLEX;
      DLSMain.InstrumentAPITrace("Default LTE Duplex Mode Options set to " + m_LTEDuplexOptions);

      DLSMain.InstrumentAPITrace("Default IsTimeSyncRuleAsMaster Status is false ");
      m_IsTimeSyncRuleAsMaster = false;

      m_NetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB;
      DLSMain.InstrumentAPITrace("Default Network Configuration  Mode set to ", m_NetworkConfigMode);

      m_PresetPCSCFAddressesFlag = false;
      m_PCSCF_IPv6Addr_1 = null;
      m_PCSCF_IPv6Addr_2 = null;
      m_PCSCF_IPv6Addr_3 = null;
      m_PCSCFAddressType = PCSCFAddressTypeEnum.PCSCFAddressType_IPv6;

      m_IPAddress2 = null;
      m_EnsureIdleCount = 0;

      m_EnableL1L2Logging = false;
      m_bResultQFCleared_Flag = false;
      AssertDefinition();
    }

    /// <summary>
    /// Finalizer: releases the API handle and helper references and clears the platform's shared
    /// AAHS wrapper, which a later Connect on another instance recreates.
    /// </summary>
    ~CeAirAccess() {
      Trace.WriteLine("~CeAirAccess Destructor called ");
      if (m_eAAObj != null) {
        DLSMain.InstrumentAPITrace("Tearing down eAA ...");
        // Resets the configuration to single eNB so a stale multi-RAT mode is not left on an
        // instance whose handle is gone.
        m_NetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB;
        m_eAAObj = null;
      }
      m_LTEOTAUtilities = null;
      m_AAHSUTSUtilities = null;
      DLSRef.m_AAHSWrapper = null;
      DLSMain.InstrumentAPITrace("Inside ~CeAirAccess");
      // Under Mono one X connection serves every thread: pumping it from the finalizer thread takes
      // the window events another thread waits for, so it pumps on Windows only.
      for (int i = 0; i < 150 && Environment.OSVersion.Platform == PlatformID.Win32NT; i++) {
        // Up to 150 passes with 100 ms sleeps, so the finalizer can block for roughly 15 seconds
        // while pending window messages are processed.
        Application.DoEvents();
        Thread.Sleep(100);
      }
    }

    #endregion

    #region Public Members

    #region LTE Result Queue

    /// <summary>
    /// Both LTE queue members read straight from DLSRef; this instance keeps no queue state of its
    /// own.
    /// </summary>
    internal CLTEEventResultQueue LTEEventQueue {
      get {
        return DLSRef.LTEEventResultQueue;
      }

    }
    internal bool IsLTECommonQueueStarted {
      get {
        return DLSRef.IsEventResultQueueUsed;
      }
    }

    #endregion

    public bool IsDBBEnabled {
      get {
        return m_DBBEnabled;
      }

    }

    public bool ResultQCleared {
      get {
        return m_bResultQFCleared_Flag;
      }
      set {
        m_bResultQFCleared_Flag = value;
      }
    }

    /// <summary>
    /// The setter recomputes path-loss attenuation only when the value actually changes, so
    /// assigning the current mode does nothing.
    /// </summary>
    public CDMADuplexOptionsEnum CDMADuplexMode {
      get {
        return m_CDMADuplexOptions;
      }
      set {
        if (m_CDMADuplexOptions != value) {
          m_CDMADuplexOptions = value;
          UpdatePathLossAttenuation();
        }
      }
    }

    /// <summary>
    /// Unlike CDMADuplexMode, this setter always reapplies the LTE duplex options, even when the
    /// value is unchanged.
    /// </summary>
    public LTEDuplexOptionsEnum LTEDuplexMode {
      get {
        return m_LTEDuplexOptions;
      }
      set {
        m_LTEDuplexOptions = value;
        SetLTEDuplexOptions();
      }
    }

    public bool IsTimeSyncRuleAsMaster {
      get {
        return m_IsTimeSyncRuleAsMaster;
      }
      set {
        m_IsTimeSyncRuleAsMaster = value;
      }
    }



    /// <summary>
    /// Maps the mask to a network configuration. LTE alone or with UMTS gives 1eNB; LTE with 1X
    /// gives 1eNB_2BSC; LTE with 1X and EVDO gives 1eNB_1BSC_1eAN. For example,
    /// LTE|CDMA_1X|UMTS_WCDMA gives 1eNB_2BSC. Any other mask, including any without LTE, throws a
    /// DLSException.
    /// </summary>
    public TechnologyModeEnum TechnologyMode {
      set {
        try {
          // The field is assigned before validation, so an unsupported mask stays stored even
          // after the setter throws.
          m_TechnologyMode = value;
          switch (m_TechnologyMode) {
            case TechnologyModeEnum.TECHNOLOGY_LTE:
            case TechnologyModeEnum.TECHNOLOGY_LTE | TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA:
            case TechnologyModeEnum.TECHNOLOGY_LTE | TechnologyModeEnum.TECHNOLOGY_UMTS_GSM:
            case TechnologyModeEnum.TECHNOLOGY_LTE | TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA | TechnologyModeEnum.TECHNOLOGY_UMTS_GSM:
              m_NetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB;
              break;
            case TechnologyModeEnum.TECHNOLOGY_LTE | TechnologyModeEnum.TECHNOLOGY_CDMA_1X:
            case TechnologyModeEnum.TECHNOLOGY_LTE | TechnologyModeEnum.TECHNOLOGY_CDMA_1X | TechnologyModeEnum.TECHNOLOGY_UMTS_GSM:
            case TechnologyModeEnum.TECHNOLOGY_LTE | TechnologyModeEnum.TECHNOLOGY_CDMA_1X | TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA:
            case TechnologyModeEnum.TECHNOLOGY_LTE | TechnologyModeEnum.TECHNOLOGY_CDMA_1X | TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA | TechnologyModeEnum.TECHNOLOGY_UMTS_GSM:
              m_NetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_2BSC;
              break;
            case TechnologyModeEnum.TECHNOLOGY_LTE | TechnologyModeEnum.TECHNOLOGY_CDMA_1X | TechnologyModeEnum.TECHNOLOGY_CDMA_EVDO:
            case TechnologyModeEnum.TECHNOLOGY_LTE | TechnologyModeEnum.TECHNOLOGY_CDMA_1X | TechnologyModeEnum.TECHNOLOGY_CDMA_EVDO | TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA:
            case TechnologyModeEnum.TECHNOLOGY_LTE | TechnologyModeEnum.TECHNOLOGY_CDMA_1X | TechnologyModeEnum.TECHNOLOGY_CDMA_EVDO | TechnologyModeEnum.TECHNOLOGY_UMTS_GSM:
            case TechnologyModeEnum.TECHNOLOGY_LTE | TechnologyModeEnum.TECHNOLOGY_CDMA_1X | TechnologyModeEnum.TECHNOLOGY_CDMA_EVDO | TechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA | TechnologyModeEnum.TECHNOLOGY_UMTS_GSM:
              m_NetworkConfigMode = eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC_1eAN;
              break;
            default:
              String msg = "Technology Mode " + m_TechnologyMode.ToString() + " not supported for eAA Instrument";
              throw new Exception(msg);
          } // Switch Network mode

          DLSMain.InstrumentAPITrace("Mapping Technology Mode mask : " + m_TechnologyMode + " to eAA Enum " + m_NetworkConfigMode);
          // If the platform is not yet connected, only the mapping is stored. Connect applies it
          // later through its own call to eAATechnologySwitch.
          if (DLSRef.m_PlatformConnectedFlag) {
            if ((m_TechnologyMode & (TechnologyModeEnum.TECHNOLOGY_LTE | TechnologyModeEnum.TECHNOLOGY_CDMA_1X | TechnologyModeEnum.TECHNOLOGY_CDMA_EVDO)) > 0) {
              eAATechnologySwitch();
            }
          }
        } catch (Exception ex) {
          throw new DLSException(ex);
        }
      }
    }

    /// <summary>
    /// Any assignment, true or false, selects FAST_RESET; the value is only traced.
    /// </summary>
    public bool E2010ResetRequired {
      set {
        DLSMain.InstrumentAPITrace("E2010 Reset Flag being set from the Test Case", value);
        m_ResetInEnsureIdle = ResetOptionsInEnsureIdleEnum.FAST_RESET;
      }
    }


    public ResetOptionsInEnsureIdleEnum ResetInEnsureIdle {
      set {
        DLSMain.InstrumentAPITrace("Reset Flag set in Instrument", value);
        m_ResetInEnsureIdle = value;
      }
    }

    public bool TransmissionState {
      get {
        return m_CallProcessingState;
      }
    }

    public bool CloseeAAApplication {
      set {
        m_closeeAAApplication = value;
      }
    }

    /// <summary>
    /// Recalls the file on the live instrument at once. Before Connect has created m_eAAObj, the
    /// call fails and is rethrown as a DLSException.
    /// </summary>
    public string TestConfigurationFile {
      set {
        m_TestConfigurationFile = value;
        try {
          DLSMain.InstrumentAPITrace("eAA.RecallTestConfiguration", m_TestConfigurationFile);
          m_eAAObj.RecallTestConfiguration(m_TestConfigurationFile);
        } catch (Exception ex) {
          throw new DLSException(ex);
        }
      }
    }


    public virtual string IPAddress2 {
      get {
        return m_IPAddress2;
      }
      set {
        m_IPAddress2 = value;
      }
    }

    /// <summary>
    /// Formats as [main instance, platform instance, instrument instance]. It needs DLSRef and its
    /// selected platform to be set.
    /// </summary>
    public override string ToString() {
      return "[" + DLSRef.InstanceName + ", " + DLSRef.SelectedPlaform.InstanceName + ", " + InstanceName + "]";
    }

    public event SIPMessageAvailableWrapperHandler OnSIPMessageAvailable;

    public bool EnableL1L2Logging {
      get {
        return m_EnableL1L2Logging;
      }
      set {
        m_EnableL1L2Logging = value;
      }
    }

    #endregion

    #region Instrument Methods


    /// <summary>InstrumentInstance - Needed for controlling the instrument</summary>
    public override object InstrumentInstance {
      get {
        return m_eAAObj;
      }
    }

    /// <summary>
    /// False both before Connect has created the API object and while the API reports itself not
    /// initialized.
    /// </summary>
    public bool InstrumentInitialized {
      get {
        return (m_eAAObj != null && m_eAAObj.Initialized);
      }
    }

    /// <summary>Connect</summary>
    public override void Connect() {
      // Connects without a test configuration file path.
      Connect(null);
    }

    /// <summary>
    /// Applies the CDMA RF port layout for the CDMA-combined configurations, as Connect does. It
    /// returns silently when the API has no CDMA object.
    /// </summary>
    internal void ConnectAAC2KHelper() {
      if (
        m_NetworkConfigMode == eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC ||
        m_NetworkConfigMode == eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC_1eAN ||
        m_NetworkConfigMode == eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_2BSC
        ) {
        if (m_eAAObj.CDMA == null) return;
        if (m_CDMADuplexOptions == CDMADuplexOptionsEnum.DUPLEX) {
          // Change RF connection mode
          DLSMain.InstrumentAPITrace("Set::eAA.CDMA.RFIOConfiguration", AAIOConfigEnum.aaOutputInput);
          m_eAAObj.CDMA.RFIOConfiguration = AAIOConfigEnum.aaOutputInput;
        } else {
          DLSMain.InstrumentAPITrace("Set::eAA.CDMA.RFIOConfiguration", AAIOConfigEnum.aaSeparateOutputInput);
          m_eAAObj.CDMA.RFIOConfiguration = AAIOConfigEnum.aaSeparateOutputInput;
        }
      }
    }

    /// <summary>
    /// Connects the instrument. For LTE modes it creates and initializes the API once, handles a
    /// forced full reboot, and connects the OTA and UTS helpers. It then sets logging, switches
    /// technology and applies the duplex, RF and P-CSCF settings.
    /// </summary>
    public void Connect(string TCFPath) {
      try {
        if ((m_TechnologyMode & TechnologyModeEnum.TECHNOLOGY_LTE) > 0) {
          Object oRegistryKeyValue;
          // The API object and its wrapper are built only once per instance. Later Connect calls
          // reuse them and skip InitInstance.
          if (m_eAAObj == null) {
            DLSMain.InstrumentAPITrace("Instantiating eAA");
            Trace.WriteLine("Instantiating eAA");
            m_eAAObj = new eAirAccess.API.eAirAccessAPI();
            oRegistryKeyValue = RegistryUtils.ReadKey("CS8ITINFO");
            // A nonzero CS8ITINFO registry value turns on debug log display. The value is cast to
            // Int32, so a non-integer value fails the whole Connect.
            if (oRegistryKeyValue != null && (Int32)oRegistryKeyValue != 0) {
              m_eAAObj.SetLogDisplayLevel(eAirAccessInterfaces.LogLevel.logDebug);
            }
            // The connection-loss handler is attached once, when the object is created, so
            // repeated Connect calls do not stack handlers.
            m_eAAObj.OnInstrumentConnectionLoss += new eAirAccessInterfaces.ConnectionLossEventHandler(m_eAAObj_OnInstrumentConnectionLoss);

            // We need to open the eAA application
            DLSMain.InstrumentAPITrace("eAA.InitInstance");
            m_eAAObj.InitInstance();
            DLSMain.InstrumentAPITrace("eAA.IsTimeSyncRuleAsMaster value is", m_IsTimeSyncRuleAsMaster);
            m_eAAObj.IsTimeSyncRuleAsMaster = m_IsTimeSyncRuleAsMaster;

            DLSMain.InstrumentAPITrace("subscribe event handler onto eAA TestResultAvailable"); 
            SubscribeITResult();
            String LogPath = "Instantiating eAA Log Path : ";
            DLSMain.InstrumentAPITrace(LogPath, DLSRef.ResultsFolder);
            // A failure to set the log path is only traced; Connect carries on without it.
            try {
              m_eAAObj.SetLogPath(DLSRef.ResultsFolder);
            } catch (Exception ex) {
              String msg = "This CS8 IT build has not supported : ";
              DLSMain.InstrumentAPITrace(msg, ex.Message);
            }
            // Replaces the platform's shared wrapper with one around this instance's API object.
            DLSRef.m_AAHSWrapper = new AAHSWrapper(m_eAAObj);
            DLSRef.m_AAHSWrapper.m_ControlApp = AAHSWrapper.AAHSControlApplicationEnum.EAIRACCESS;
          }


          //=========================================================
          // Simgen is attached in FULL FAT RESET Operation
          //=========================================================
          C8100_BSeries oC8100BSeries = null;
          // The platform must be a C8100_BSeries; any other platform throws here and the catch
          // turns that into a FULL_RESET request.
          oC8100BSeries = (C8100_BSeries)DLSRef.SelectedPlaform;

          // && binds tighter than ||, so this reads as (SimGen present and a 3eNB or 4eNB
          // configuration) or E2010 status Critical.
          if (
               ((C8100_BSeries)(DLSRef.SelectedPlaform)).IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.SimGen] &&
               (oC8100BSeries.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_3eNB ||
                 oC8100BSeries.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_4eNB)
            || m_E2010Status == E2010StatusEnum.E2010StatusEnum_Critical
            ) {


            DLSMain.InstrumentAPITrace("CeAirAccess Connect() : In 3eNB or 4eNB execute FULL Reset");
            // The reboot flag is set before the technology switch below, so the switch runs with a
            // full reboot.
            m_eAAObj.Instruments.E2010S.ForceFullReboot = true;
          }
          //===========================================================
          // OTA Code
          //===========================================================
          if (m_LTEOTAUtilities == null) {
            DLSMain.InstrumentAPITrace("Init OTA Utilities instance");
            // The OTA utilities come from a shared Instance() and are kept after first use, but
            // ConnectToLTE runs on every Connect.
            m_LTEOTAUtilities = LTEOTAUtilities.Instance();
          } else {
            DLSMain.InstrumentAPITrace("OTA Utilities instance exists");
          }
          m_LTEOTAUtilities.ConnectToLTE();
          //===========================================================


          //===========================================================
          // UTS AAHS Init and Connect
          //===========================================================
          if (((C8100_BSeries)(DLSRef.SelectedPlaform)).IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.SR3420]) {
            if (m_AAHSUTSUtilities == null) {
              m_AAHSUTSUtilities = new AAHSUTSUtilities();
            }
            m_AAHSUTSUtilities.ConnectToUTS();
          }
          //===========================================================


          //===========================================================
          // Enable Stats Logging
          //===========================================================
          if (DLSRef.SS.LTE.LogStatistics.LogFilterLevel != 0) {
            DLSMain.InstrumentAPITrace("eAA.LTE.SetLoggingFilterLevel to ", eAALoggingNetworkElementEnum.eAALoggingNetworkElement_ALL, eAALoggingLevelEnum.eAALoggingLevel_Debug, 2047);
            m_eAAObj.LTE.SetLoggingFilterLevel(
             eAALoggingNetworkElementEnum.eAALoggingNetworkElement_ALL,
             eAALoggingLevelEnum.eAALoggingLevel_Debug,
             2047
            );
            DLSRef.SS.LTE.LogStatistics.LogFilterLevel = 2047;
          }
          //===========================================================


          eAATechnologySwitch(TCFPath);
          m_NetworkConfigFirstConnect = true;

          // Duplex options are applied after the technology switch, which sets the network
          // configuration they apply to.
          SetLTEDuplexOptions();

          if (
              m_NetworkConfigMode == eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC ||
              m_NetworkConfigMode == eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_1BSC_1eAN ||
              m_NetworkConfigMode == eAirAccessNetworkConfigurationEnum.eAANetworkConfig_1eNB_2BSC
            ) {
            // Duplex uses a single combined RF port (aaOutputInput); any other option uses
            // separate output and input ports.
            if (m_CDMADuplexOptions == CDMADuplexOptionsEnum.DUPLEX) {
              // Change RF connection mode
              DLSMain.InstrumentAPITrace("Set::eAA.CDMA.RFIOConfiguration", AAIOConfigEnum.aaOutputInput);
              m_eAAObj.CDMA.RFIOConfiguration = AAIOConfigEnum.aaOutputInput;
            } else {
              DLSMain.InstrumentAPITrace("Set::eAA.CDMA.RFIOConfiguration", AAIOConfigEnum.aaSeparateOutputInput);
              m_eAAObj.CDMA.RFIOConfiguration = AAIOConfigEnum.aaSeparateOutputInput;
            }

            if (m_PresetPCSCFAddressesFlag) {
              // The flag is cleared before the values are applied, so the presets are used at most
              // once even if a later step throws.
              m_PresetPCSCFAddressesFlag = false;
              DLSMain.InstrumentAPITrace("Setting PCSCF Addresses type based on platform parameters");
              DLSRef.SS.CoreNetwork.PCSCFAddressType = (CoreNetwork.PCSCFAddressTypeEnum)m_PCSCFAddressType;
              // IPv6 addresses are written only for the IPv6 and IPv4v6 types. Null entries are
              // skipped, which leaves the core network's existing address for that slot.
              if ((m_PCSCFAddressType == PCSCFAddressTypeEnum.PCSCFAddressType_IPv6) || (m_PCSCFAddressType == PCSCFAddressTypeEnum.PCSCFAddressType_IPv4v6)) {
                DLSMain.InstrumentAPITrace("Setting PCSCF IPv6 Addresses based on platform parameters");
                // Assumption; at least one of the ipv6 address is passed
                if (m_PCSCF_IPv6Addr_1 != null)
                  DLSRef.SS.CoreNetwork.PCSCF_1_IPv6Addr = m_PCSCF_IPv6Addr_1;
                if (m_PCSCF_IPv6Addr_2 != null)
                  DLSRef.SS.CoreNetwork.PCSCF_2_IPv6Addr = m_PCSCF_IPv6Addr_2;
                if (m_PCSCF_IPv6Addr_3 != null)
                  DLSRef.SS.CoreNetwork.PCSCF_3_IPv6Addr = m_PCSCF_IPv6Addr_3;
              }
              DLSRef.SS.CoreNetwork.Commit();
            }


          }
        }


        // In validation mode this block is skipped: there is no initialization check, no path-loss
        // update, and the platform is not marked connected.
        if (DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE) {
          if ((m_TechnologyMode & TechnologyModeEnum.TECHNOLOGY_LTE) > 0) {
            DLSMain.InstrumentAPITrace("Get::eAA.Initialized");
            if (!m_eAAObj.Initialized) {
              throw new Exception("eAA not initialized");
            }
            UpdatePathLossAttenuation();
            DLSRef.m_PlatformConnectedFlag = true;
          }
        }

        // Enable for AMS Comms
        m_eAAObj.OnSIPMessageAvailable -= new eAirAccessInterfaces.SIPMessageAvailableEventHandler(HandleSIPMessageAvailable);
        m_eAAObj.OnSIPMessageAvailable += new eAirAccessInterfaces.SIPMessageAvailableEventHandler(HandleSIPMessageAvailable);

        // If this is a simgen 3eNB or 4eNB, and E2010 status, indicate reset not required for next try
        DLSMain.InstrumentAPITrace("CeAirAccess Connect() : will reset the FULL Reset flage to false");

        C8100_BSeries c8100_BSeries = (C8100_BSeries)DLSRef.SelectedPlaform;
        // The same condition as before the reboot. Here it clears the forced reboot and returns
        // the E2010 status to Idle, so the next Connect does not reboot again.
        if ( 
             ((C8100_BSeries)(DLSRef.SelectedPlaform)).IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.SimGen] && 
             (c8100_BSeries.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_3eNB ||
               c8100_BSeries.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_4eNB)
             ||
              m_E2010Status == E2010StatusEnum.E2010StatusEnum_Critical
           ){
          DLSMain.InstrumentAPITrace("CeAirAccess Connect() : FULL Reset = false");
            m_E2010Status = E2010StatusEnum.E2010StatusEnum_Idle;
            m_eAAObj.Instruments.E2010S.ForceFullReboot = false;
        }
      } catch (Exception ex) {
        // Any failure in Connect requests a full reset, then rethrows with an "eAA Connect Error"
        // prefix on the message.
        m_ResetInEnsureIdle = ResetOptionsInEnsureIdleEnum.FULL_RESET;
        throw new DLSException("eAA Connect Error: " + ex.Message, ex);
      }
    }

    /// <summary>
    /// Whichever emulator lost its connection, the handler requests a full reset.
    /// </summary>
    private void m_eAAObj_OnInstrumentConnectionLoss(eAirAccessInterfaces.eAAInstrumentEnum Emulator) {
      DLSMain.InstrumentAPITrace("Set::eAA.m_ResetInEnsureIdle to FULL_RESET");
      m_ResetInEnsureIdle = ResetOptionsInEnsureIdleEnum.FULL_RESET;
    }
    #endregion

    public event EventHandler On_eAAResultQCleared;
  }
}
