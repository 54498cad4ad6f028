/*
 * Picks one object out of the m_DLSRef.SS tree from a one-based unit index and an enum selector,
 * and returns it as plain object, so callers choose a configuration or action object by value
 * instead of by property path. Each indexed accessor range-checks its index first (eNodeB 1 to 4,
 * measurement report 1 to 4, WCDMA cell 1 to 6, GSM cell 1 to 4). It then subtracts one to get the
 * zero-based subscript, and a switch reads one property of that unit. Selector values with no case
 * throw. The accessors keep no state of their own beyond reading m_DLSRef, and callers must cast
 * the result to the type they expect.
 */
using System;


using Miroria.TestManager;



namespace DevelopmentLibraryServices
{
  public partial class DLSUtilities : Miroria.TestManager.IInstrument
  {
    // function to return LTE_eNodeB_RLC class API object
    public object GetSys_LTE_eNodeB_RLC_API_Object(int eNodeBNdx, LTEeNODEBRLCAPIObjectEnum APIEnum)
    {
      // Every path either assigns obj in a matching case or throws, so a null return can only come
      // from the selected property itself being null.
      object obj = null;

      // verify eNodeB index is valid
      if (eNodeBNdx < 1 || 4 < eNodeBNdx)
        throw new Exception("Invalid eNodeB Index for GetSys_LTE_eNodeB_RLC_API_Object()[1...MAX_E_NODEB]");

      // Only DEDICATED_RB is mapped here; any other LTEeNODEBRLCAPIObjectEnum value, including an
      // integer cast to the enum, falls to the default and throws.
      switch(APIEnum)
      {
        case LTEeNODEBRLCAPIObjectEnum.DEDICATED_RB:
          // The caller's index is one-based and the eNodeB collection is read zero-based, so
          // eNodeBNdx 1 reads eNodeB[0] and eNodeBNdx 4 reads eNodeB[3]; the check above keeps the
          // subscript within 0 to 3.
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].RLC.DedicatedRB;
          break;
        default:
          throw new Exception("Invalid LTEeNODEBRLCAPIObjectEnum specified for GetSys_LTE_eNodeB_RLC_API_Object");
      }; // switch(APIEnum)

      // The result is typed object, so the caller casts it to the RLC type it expects; a wrong
      // cast fails at the caller, not here.
      return (obj);
    } // public object GetSys_LTE_eNodeB_RLC_API_Object(int eNodeBNdx, LTEeNODEBRLCAPIObjectEnum APIEnum)


    // function to return LTE_eNodeB_PHY class API object
    public object GetSys_LTE_eNodeB_PHY_API_Object(int eNodeBNdx, LTEeNODEBPHYAPIObjectEnum APIEnum)
    {
      // Same shape as the RLC accessor: validate the one-based eNodeB index, pick one PHY property
      // by enum, return it untyped.
      object obj = null;

      // verify eNodeB index is valid
      if (eNodeBNdx < 1 || 4 < eNodeBNdx)
        throw new Exception("Invalid eNodeB Index for GetSys_LTE_eNodeB_PHY_API_Object()[1...MAX_E_NODEB]");

      // Fifteen PHY members are selectable; each case reads the property through m_DLSRef at call
      // time, and this method keeps no copy between calls.
      switch(APIEnum)
      {
        case LTEeNODEBPHYAPIObjectEnum.BANDWIDTH:
          // Example: eNodeBNdx 2 with BANDWIDTH returns m_DLSRef.SS.LTE.eNodeB[1].PHY.Bandwidth.
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].PHY.Bandwidth;
          break;
        case LTEeNODEBPHYAPIObjectEnum.CYC_PREFIX:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].PHY.CyclicPrefix;
          break;
        case LTEeNODEBPHYAPIObjectEnum.DL_TX_MODE:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].PHY.DownLinkTransmissionMode;
          break;
        case LTEeNODEBPHYAPIObjectEnum.CELL_IDENTITY:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].PHY.CellIdentity;
          break;
        case LTEeNODEBPHYAPIObjectEnum.PHY_CHAN_POWER:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].PHY.PhysicalChannelPower;
          break;
        case LTEeNODEBPHYAPIObjectEnum.POWER_LEVEL:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].PHY.PowerLevel;
          break;
        case LTEeNODEBPHYAPIObjectEnum.RF_CHANNEL:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].PHY.RFChannel;
          break;
        case LTEeNODEBPHYAPIObjectEnum.UL_POWER_CONTROL:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].PHY.ULPowerControl;
          break;
        case LTEeNODEBPHYAPIObjectEnum.CELL_TIMING_DELAY:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].PHY.CellTimingDelay;
          break;
        case LTEeNODEBPHYAPIObjectEnum.POS_REF_SIGNAL:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].PHY.PositioningReferenceSignal;
          break;
        // Enum names and property names differ in this group (CFG_GET_FN reads GetFrameNumbers,
        // SR_CFG_IDX reads ConfigureSRConfigIndex), so find a mapping in this switch rather than
        // by matching spellings.
        case LTEeNODEBPHYAPIObjectEnum.CFG_CFI:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].PHY.ConfigureCFI;
          break;
        case LTEeNODEBPHYAPIObjectEnum.CFG_CQI_REPORT:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].PHY.ConfigureCQIReporting;
          break;
        case LTEeNODEBPHYAPIObjectEnum.CFG_UE_SPEC_SEARCH:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].PHY.ConfigureUESpecificSearchSpace;
          break;
        case LTEeNODEBPHYAPIObjectEnum.CFG_GET_FN:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].PHY.GetFrameNumbers;
          break;
        case LTEeNODEBPHYAPIObjectEnum.SR_CFG_IDX:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].PHY.ConfigureSRConfigIndex;
          break;
        default:
          // Reached for any selector not listed above; the message names the enum type but not the
          // offending value.
          throw new Exception("Invalid LTEeNODEBPHYAPIObjectEnum specified for GetSys_LTE_eNodeB_PHY_API_Object");
      }; // switch(APIEnum)

      return (obj);
    } // public object GetSys_LTE_eNodeB_PHY_API_Object(int eNodeBNdx, LTEeNODEBPHYAPIObjectEnum APIEnum)


    // get LTE Meas Report 1 - 4 API Object
    public object GetSys_LTE_MeasurementReport_Object(int ReportNdx)
    {
      // Unlike the other accessors there is no enum selector; the index alone picks the object.
      object obj = null;

      // verify report index is valid
      if (ReportNdx < 1 || 4 < ReportNdx)
        throw new Exception("Invalid Report Ndx (must be 1 - 4)");

      // The reports are not tied to an eNodeB; they sit under the LTE-wide
      // ConfigureMeasurementControl, and ReportNdx 1 to 4 maps to subscripts 0 to 3, e.g.
      // ReportNdx 4 reads ConfigureMeasurementReport[3].
      obj = m_DLSRef.SS.LTE.ConfigureMeasurementControl.ConfigureMeasurementReport[ReportNdx - 1];

      return (obj);
    } // public object GetSys_LTE_MeasurementReport_Object(int ReportNdx)


    // function to return LTE_eNodeB_MAC class API object
    public object GetSys_LTE_eNodeB_MAC_API_Object(int eNodeBNdx, LTEeNODEBMACAPIObjectEnum APIEnum)
    {
      // MAC counterpart of the RLC and PHY accessors, with the same 1 to 4 eNodeB bound.
      object obj = null;

      // verify eNodeB index is valid
      if (eNodeBNdx < 1 || 4 < eNodeBNdx)
        throw new Exception("Invalid eNodeB Index for GetSys_LTE_eNodeB_MAC_API_Object()[1...MAX_E_NODEB]");

      // Six MAC members are mapped; the enum names are shorter than the properties they read, as
      // the cases below show.
      switch(APIEnum)
      {
        case LTEeNODEBMACAPIObjectEnum.STATIC_SCHEDULER:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].MAC.StaticScheduler;
          break;
        case LTEeNODEBMACAPIObjectEnum.SCHEDULER_MODE:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].MAC.SchedulerMode;
          break;
        case LTEeNODEBMACAPIObjectEnum.AUTO_SCHEDULER:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].MAC.AutonomousScheduler;
          break;
        case LTEeNODEBMACAPIObjectEnum.DYNAMIC_SCHEDULER:
          // DYNAMIC_SCHEDULER reads ConfigureDynamicScheduler, and AUTO_SCHEDULER above reads
          // AutonomousScheduler.
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].MAC.ConfigureDynamicScheduler;
          break;
        case LTEeNODEBMACAPIObjectEnum.EXPLICIT_DL:
          // EXPLICIT_DL reads ConfigureExplicitScheduler and EXPLICIT_UL reads
          // ConfigureULExplicitScheduler, so only the uplink property carries a direction in its
          // name.
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].MAC.ConfigureExplicitScheduler;
          break;
        case LTEeNODEBMACAPIObjectEnum.EXPLICIT_UL:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].MAC.ConfigureULExplicitScheduler;
          break;
        default:
          throw new Exception("Invalid LTEeNODEBMACAPIObjectEnum specified for GetSys_LTE_eNodeB_MAC_API_Object");
      }; // switch(APIEnum)

      return (obj);
    } // public object GetSys_LTE_eNodeB_MAC_API_Object(int eNodeBNdx, LTEeNODEBMACAPIObjectEnum APIEnum)


    // function to return LTE_eNodeB_RRC class API object
    public object GetSys_LTE_eNodeB_RRC_API_Object(int eNodeBNdx, LTEeNODEBRRCAPIObjectEnum APIEnum)
    {
      // RRC counterpart, same 1 to 4 eNodeB bound and zero-based subscript.
      object obj = null;

      // verify eNodeB index is valid
      if (eNodeBNdx < 1 || 4 < eNodeBNdx)
        throw new Exception("Invalid eNodeB Index for GetSys_LTE_eNodeB_RRC_API_Object()[1...MAX_E_NODEB]");

      // Eleven RRC members are mapped; SIB1, SIB3, SIB6 and SIB8 are read from properties named
      // SIBn, while CONFIGURE_SIB2 reads ConfigureSIB2 and CONFIGURE_SI_SCHEDULER_INFO reads
      // ConfigureSIInfo, so the property names do not follow one pattern.
      switch(APIEnum)
      {
        case LTEeNODEBRRCAPIObjectEnum.CUSTOMIZE_RRC_CONNECTION_REQUEST:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].RRC.CustomizeRRCConnectionRequest;
          break;
        case LTEeNODEBRRCAPIObjectEnum.CONFIGURE_SIB1:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].RRC.SIB1;
          break;
        case LTEeNODEBRRCAPIObjectEnum.CONFIGURE_SIB3:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].RRC.SIB3;
          break;
        case LTEeNODEBRRCAPIObjectEnum.CONFIGURE_SIB6:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].RRC.SIB6;
          break;
        case LTEeNODEBRRCAPIObjectEnum.CONFIGURE_SIB8:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].RRC.SIB8;
          break;
        case LTEeNODEBRRCAPIObjectEnum.IDENTIFIERS:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].RRC.Identifiers;
          break;
        case LTEeNODEBRRCAPIObjectEnum.RRC_STATE_UPDATED:
          // RRC_STATE_UPDATED is fetched the same way as the configuration objects; this switch
          // does not distinguish between settings and status objects.
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].RRC.RRCStateUpdated;
          break;
        case LTEeNODEBRRCAPIObjectEnum.AS_SECURITY:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].RRC.ASSecurity;
          break;
        case LTEeNODEBRRCAPIObjectEnum.RELEASE_RRC_CONNECTION:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].RRC.ReleaseRRCConnection;
          break;
        case LTEeNODEBRRCAPIObjectEnum.CONFIGURE_SIB2:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].RRC.ConfigureSIB2;
          break;
        case LTEeNODEBRRCAPIObjectEnum.CONFIGURE_SI_SCHEDULER_INFO:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].RRC.ConfigureSIInfo;
          break;
        default:
          throw new Exception("Invalid LTEeNODEBRRCAPIObjectEnum specified for GetSys_LTE_eNodeB_RRC_API_Object");
      }; // switch(APIEnum)

      return (obj);
    } // public object GetSys_LTE_eNodeB_RRC_API_Object(int eNodeBNdx, LTEeNODEBRRCAPIObjectEnum APIEnum)


    // function to return LTE_eNodeB_NAS class API object
    public object GetSys_LTE_eNodeB_NAS_API_Object(int eNodeBNdx, LTEeNODEBNASPIObjectEnum APIEnum)
    {
      // NAS counterpart, same 1 to 4 eNodeB bound.
      object obj = null;

      // verify eNodeB index is valid
      if (eNodeBNdx < 1 || 4 < eNodeBNdx)
        throw new Exception("Invalid eNodeB Index for GetSys_LTE_eNodeB_RRC_API_Object()[1...MAX_E_NODEB]");

      // Only MOBILITY_MGMT is mapped, reading the NAS branch of the chosen eNodeB; every other
      // value throws.
      switch(APIEnum)
      {
        case LTEeNODEBNASPIObjectEnum.MOBILITY_MGMT:
          obj = m_DLSRef.SS.LTE.eNodeB[eNodeBNdx - 1].NAS.MobilityMgmt;
          break;
        default:
          throw new Exception("Invalid LTEeNODEBNASPIObjectEnum specified for GetSys_LTE_eNodeB_NAS_API_Object");
      }; // switch(APIEnum)

      return (obj);
    } // public object GetSys_LTE_eNodeB_NAS_API_Object(int eNodeBNdx, LTEeNODEBNASPIObjectEnum APIEnum)


    // function to return UMTS class API object
    public object GetSys_UMTS_API_Object(UMTSAPIObjectEnum APIEnum)
    {
      // UMTS-wide objects take no index because they sit directly under m_DLSRef.SS.UMTS rather
      // than under a per-cell collection.
      object obj = null;

      // Six UMTS-level members, covering UE information, registration, transmission start and
      // stop, call state and the active set.
      switch(APIEnum)
      {
        case UMTSAPIObjectEnum.CLEAR_UE_INFORMATION:
          obj = m_DLSRef.SS.UMTS.ClearUEInformation;
          break;
       case UMTSAPIObjectEnum.REGISTRATION:
          obj = m_DLSRef.SS.UMTS.Registration;
          break;
        case UMTSAPIObjectEnum.START_TRANSMISSION:
          obj = m_DLSRef.SS.UMTS.StartTransmission;
          break;
        case UMTSAPIObjectEnum.STOP_TRANSMISSION:
          obj = m_DLSRef.SS.UMTS.StopTransmission;
          break;
        case UMTSAPIObjectEnum.CALL_STATE:
          obj = m_DLSRef.SS.UMTS.CallState;
          break;
        case UMTSAPIObjectEnum.ACTIVESET:
          obj = m_DLSRef.SS.UMTS.ActiveSet;
          break;
        default:
          // This default throws DLSError rather than Exception, so a caller that catches DLSError
          // specifically catches a bad selector here but not in the other accessors in this file.
          throw new DLSError("Invalid UMTSAPIObjectEnum specified for GetSys_UMTS_API_Object");
      }; // switch(APIEnum)

      return (obj);
    } // public object GetSys_UMTS_API_Object(UMTSAPIObjectEnum APIEnum)


    // function to return UMTS_WCDMA class API object
    public object GetSys_UMTS_WCDMA_API_Object(UMTSWCDMAAPIObjectEnum APIEnum)
    {
      // WCDMA-wide objects, again without an index; they sit under m_DLSRef.SS.UMTS.WCDMA itself
      // rather than under one of its cells.
      object obj = null;

      // Two members only: the radio bearer test mode object and the CS call establishment object.
      switch(APIEnum)
      {
        case UMTSWCDMAAPIObjectEnum.RADIO_BEARER_TEST_MODE:
          obj = m_DLSRef.SS.UMTS.WCDMA.RadioBearerTestMode;
          break;
        case UMTSWCDMAAPIObjectEnum.ESTABLISH_CS_CALL:
          obj = m_DLSRef.SS.UMTS.WCDMA.EstablishCSCall;
          break;
        default:
          // Reached for any selector other than the two above.
          throw new Exception("Invalid UMTSWCDMAAPIObjectEnum specified for GetSys_UMTS_WCDMA_API_Object");
      }; // switch(APIEnum)

      return (obj);
    } // public object GetSys_UMTS_WCDMA_API_Object(UMTSWCDMAAPIObjectEnum APIEnum)


    // get UMTS WCDMA Cell PHY API object
    public object GetSys_UMTS_WCDMA_Cell_PHY_API_Object(int CellNdx, UMTSWCDMACELLPHYAPIObjectEnum APIEnum)
    {
      object obj = null;

      // Only this accessor records a call trace, and it does so before validating, so a call with
      // a bad CellNdx or selector is still traced with its raw arguments before it throws.
      DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("GetSys_UMTS_WCDMA_Cell_PHY_API_Object", new object[] {CellNdx, APIEnum});

      // verify index is valid
      if (CellNdx < 1 || CellNdx > 6)
        throw new Exception("Invalid CellNdxfor UMTS GetSys_UMTS_WCDMA_Cell_PHY_Object()[1...MAX_WCDMA_CELLS]");

      // Thirteen PHY members are mapped; DUMMY_HSPDSCH_USERS reads DummyHSDSCHUsers and
      // ENABLE_CELLS reads EnableCell, so enum and property spellings do not match one to one.
      switch (APIEnum)
      {
        case UMTSWCDMACELLPHYAPIObjectEnum.COMMON:
          // WCDMA cells allow one-based indices 1 to 6, read as Cell[0] to Cell[5]; e.g. CellNdx 6
          // with COMMON reads Cell[5].PHY.Common.
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].PHY.Common;
          break;
        case UMTSWCDMACELLPHYAPIObjectEnum.DUMMY_HSPDSCH_USERS:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].PHY.DummyHSDSCHUsers;
          break;
        case UMTSWCDMACELLPHYAPIObjectEnum.ENABLE_CELLS:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].PHY.EnableCell;
          break;
	case UMTSWCDMACELLPHYAPIObjectEnum.FDPCH_CHAN_CODES:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].PHY.FDPCHChannelizationCodes;
          break;
        case UMTSWCDMACELLPHYAPIObjectEnum.FDPCH_GAINS:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].PHY.FDPCHGains;
          break;
        case UMTSWCDMACELLPHYAPIObjectEnum.RF_CHANNEL:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].PHY.RFChannel;
          break;
        case UMTSWCDMACELLPHYAPIObjectEnum.TX_RX_POWER:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].PHY.TxRxPower;
          break;
        case UMTSWCDMACELLPHYAPIObjectEnum.OCNS_CONFIGURATION:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].PHY.OCNSConfiguration;
          break;
        case UMTSWCDMACELLPHYAPIObjectEnum.COMMON_PHYSICAL_CHANNEL_GAINS:
          // COMMON_PHYSICAL_CHANNEL_GAINS reads CommonPhysicalChannelGain (singular), while
          // DPCH_CHANNEL_GAINS below reads DPCHGains.
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].PHY.CommonPhysicalChannelGain;
          break;
        case UMTSWCDMACELLPHYAPIObjectEnum.DPCH_CHANNEL_GAINS:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].PHY.DPCHGains;
          break;
        case UMTSWCDMACELLPHYAPIObjectEnum.HSPA_CHAN_CODES:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].PHY.HSPAChannelizationCodes;
          break;
        case UMTSWCDMACELLPHYAPIObjectEnum.POWER_CONTROL_PARAMS:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].PHY.PowerControlParams;
          break;
        case UMTSWCDMACELLPHYAPIObjectEnum.DTX_DRX_PARAMETERS:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].PHY.DTXDRXParameters;
          break;

        default:
          throw new Exception("Invalid UMTSWCDMACellPHYAPIObjectEnum specified for GetSys_UMTS_WCDMA_Cell_PHY_Object ");
      }; // switch(APIEnum)

      return (obj);
    } // public object GetSys_UMTS_WCDMA_Cell_PHY_API_Object(int CellNdx, UMTSWCDMACELLPHYAPIObjectEnum APIEnum)


    // get UMTS WCDMA Cell NAS API object
    public object GetSys_UMTS_WCDMA_Cell_NAS_API_Object(int CellNdx, UMTSWCDMACELLNASAPIObjectEnum APIEnum)
    {
      // Same 1 to 6 cell bound as the WCDMA PHY accessor, but this one records no trace before
      // validating.
      object obj = null;

      // verify index is valid
      if (CellNdx < 1 || CellNdx > 6)
        throw new Exception("Invalid CellNdxfor UMTS GetSys_UMTS_WCDMA_Cell_NAS_Object()[1...MAX_WCDMA_CELLS]");

      // Eleven NAS members are mapped for the chosen WCDMA cell.
      switch(APIEnum)
      {
        case UMTSWCDMACELLNASAPIObjectEnum.MOBILITY_MGMT:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].NAS.MobilityMgmt;
          break;
        case UMTSWCDMACELLNASAPIObjectEnum.CUST_ATTACH_REQ:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].NAS.CustomizeAttachRequest;
          break;
        case UMTSWCDMACELLNASAPIObjectEnum.CUST_AUTH_CIPHERING_RSP:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].NAS.CustomizeAuthCipheringResponse;
          break;
        case UMTSWCDMACELLNASAPIObjectEnum.CUST_AUTH_RSP:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].NAS.CustomizeAuthResponse;
          break;
        case UMTSWCDMACELLNASAPIObjectEnum.CUST_LAU_REQ:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].NAS.CustomizeLAURequest;
          break;
        case UMTSWCDMACELLNASAPIObjectEnum.CUST_PDP_CONTEXT_ACT_REQ:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].NAS.CustomizePDPContextActRequest;
          break;
        case UMTSWCDMACELLNASAPIObjectEnum.CUST_RAU_REQ:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].NAS.CustomizeRAURequest;
          break;
        case UMTSWCDMACELLNASAPIObjectEnum.DL_AUDIO_MODE:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].NAS.DownlinkAudioMode;
          break;
        case UMTSWCDMACELLNASAPIObjectEnum.NETWORK_OPERATION_MODE:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].NAS.NetworkOperationMode;
          break;
        case UMTSWCDMACELLNASAPIObjectEnum.DOMAIN:
          // DOMAIN reads ConfigurePacketDomain; the enum name gives no hint of the packet-domain
          // property.
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].NAS.ConfigurePacketDomain;
          break;
        case UMTSWCDMACELLNASAPIObjectEnum.SESSION_MANAGEMENT:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].NAS.SessionManagement;
          break;

        default:
          throw new Exception("Invalid UMTSWCDMACellNASAPIObjectEnum specified for GetSys_UMTS_WCDMA_Cell_NAS_Object ");
      }; // switch(APIEnum)

      return (obj);
    } // public object GetSys_UMTS_WCDMA_Cell_NAS_API_Object(int CellNdx, UMTSWCDMACELLNASAPIObjectEnum APIEnum)

    // get UMTS WCDMA Cell RRC API object
    public object GetSys_UMTS_WCDMA_Cell_RRC_API_Object(int CellNdx, UMTSWCDMACELLRRCAPIObjectEnum APIEnum)
    {
      // Same 1 to 6 WCDMA cell bound; e.g. CellNdx 3 reads Cell[2].RRC.
      object obj = null;

      // verify index is valid
      if (CellNdx < 1 || CellNdx > 6)
        throw new Exception("Invalid CellNdxfor UMTS GetSys_UMTS_WCDMA_Cell_RRC_API_Object()[1...MAX_WCDMA_CELLS]");

      // Nineteen RRC members are mapped, the largest switch in this file; adding a member means
      // adding a case here, otherwise the new enum value falls to the default and throws.
      switch (APIEnum)
      {
        case UMTSWCDMACELLRRCAPIObjectEnum.CUST_RRC_CONN_REQ:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.CustomizeRRCConnRequest;
          break;
        case UMTSWCDMACELLRRCAPIObjectEnum.CONFIGURE_SIB_1:
          // CONFIGURE_SIB_n cases read properties named SIBn, while CONFIGURE_SIB_CONTENTS further
          // down reads ConfigureSIBContents; both go through the same cell's RRC branch.
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.SIB1;
          break;
        case UMTSWCDMACELLRRCAPIObjectEnum.CONFIGURE_SIB_3:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.SIB3;
          break;
        case UMTSWCDMACELLRRCAPIObjectEnum.CONFIGURE_SIB_4:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.SIB4;
          break;
        case UMTSWCDMACELLRRCAPIObjectEnum.CONFIGURE_SIB_19:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.SIB19;
          break;
        case UMTSWCDMACELLRRCAPIObjectEnum.NUM_PAGES:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.NumPages;
          break;
        case UMTSWCDMACELLRRCAPIObjectEnum.PS_RAB_PARAMS:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.PSRABParameters;
          break;

        case UMTSWCDMACELLRRCAPIObjectEnum.TEST_MODE_RMC_CONFIG:
          // The two test-mode configurations are separate objects: TEST_MODE_RMC_CONFIG and
          // TEST_MODE_FRC_CONFIG each read their own property.
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.TestModeRMCConfiguration;
          break;
        case UMTSWCDMACELLRRCAPIObjectEnum.TEST_MODE_FRC_CONFIG:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.TestModeFRCConfiguration;
          break;
        case UMTSWCDMACELLRRCAPIObjectEnum.SRB_PARAMS:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.SRBParameters;
          break;

        case UMTSWCDMACELLRRCAPIObjectEnum.RESELECTION_PARAMS:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.ReselectionParameters;
          break;
        case UMTSWCDMACELLRRCAPIObjectEnum.PAGING_DRX_CYCLE:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.PagingDRXCycle;
          break;
        case UMTSWCDMACELLRRCAPIObjectEnum.BARRED_STATE:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.BarredState;
          break;
        case UMTSWCDMACELLRRCAPIObjectEnum.RECONFIGURE_DATA_RATE:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.ReconfigureDataRate;
          break;
        case UMTSWCDMACELLRRCAPIObjectEnum.CS_RAB_PARAMS:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.CSRABParameters;
          break;

        case UMTSWCDMACELLRRCAPIObjectEnum.SEND_PEER_MESSAGE:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.SendPeerMessage;
          break;
        case UMTSWCDMACELLRRCAPIObjectEnum.CONFIGURE_SIB_CONTENTS:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.ConfigureSIBContents;
          break;

        case UMTSWCDMACELLRRCAPIObjectEnum.CONFIGURE_AICH_TEST_MODE_PARAMS:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.ConfigureAICHTestModeParams;
          break;

        case UMTSWCDMACELLRRCAPIObjectEnum.CONFIGURE_RRC_TIMER:
          obj = m_DLSRef.SS.UMTS.WCDMA.Cell[CellNdx - 1].RRC.ConfigureRRCTimer;
          break;

        default:
          throw new Exception("Invalid UMTSWCDMACELLRRCAPIObjectEnum specified for GetSys_UMTS_WCDMA_Cell_RRC_API_Object ");
      }; // switch (APIEnum)

      return (obj);
    } // public object GetSys_UMTS_WCDMA_Cell_RRC_API_Object(int CellNdx, UMTSWCDMACELLRRCAPIObjectEnum APIEnum)


    // get UMTS GSM Cell PHY API object
    public object GetSys_UMTS_GSM_Cell_PHY_API_Object(int CellNdx, UMTSGSMCELLPHYAPIObjectEnum APIEnum)
    {
      // GSM cells use a narrower bound than WCDMA cells.
      object obj = null;

      // verify index is valid
      if (CellNdx < 1 || CellNdx > 4)
        throw new Exception("Invalid CellNdxfor UMTS GetSys_UMTS_GSM_Cell_PHY_Object()[1...MAX_UMTS_BTS_SUPPORTED]");

      switch(APIEnum)
      {
        case UMTSGSMCELLPHYAPIObjectEnum.COMMON:
          // GSM PHY exposes three members, against thirteen for WCDMA.
          obj = m_DLSRef.SS.UMTS.GSM.Cell[CellNdx - 1].PHY.Common;
          break;
        case UMTSGSMCELLPHYAPIObjectEnum.ENABLE_CELL:
          obj = m_DLSRef.SS.UMTS.GSM.Cell[CellNdx - 1].PHY.EnableCell;
          break;
        case UMTSGSMCELLPHYAPIObjectEnum.TX_RX_POWER:
          obj = m_DLSRef.SS.UMTS.GSM.Cell[CellNdx - 1].PHY.TxRxPower;
          break;

        default:
          throw new Exception("Invalid UMTSGSMCELLPHYAPIObjectEnum specified for GetSys_UMTS_GSM_Cell_PHY_Object");
      }; // switch(APIEnum)

      return (obj);
    } // public object GetSys_UMTS_GSM_Cell_PHY_API_Object(int CellNdx, UMTSGSMCELLPHYAPIObjectEnum APIEnum)


    // get UMTS GSM Cell NAS API object
    public object GetSys_UMTS_GSM_Cell_NAS_API_Object(int CellNdx, UMTSGSMCELLNASAPIObjectEnum APIEnum)
    {
      object obj = null;

      // verify index is valid
      if (CellNdx < 1 || CellNdx > 4)
        throw new Exception("Invalid CellNdxfor UMTS GetSys_UMTS_GSM_Cell_NAS_API_Object()[1...MAX_UMTS_BTS_SUPPORTED]");

      // Four NAS members for the chosen GSM cell, a subset of the WCDMA cell NAS selectors under a
      // different enum type.
      switch(APIEnum)
      {
        case UMTSGSMCELLNASAPIObjectEnum.MOBILITY_MGMT:
          obj = m_DLSRef.SS.UMTS.GSM.Cell[CellNdx - 1].NAS.MobilityMgmt;
          break;
        case UMTSGSMCELLNASAPIObjectEnum.CUST_ATTACH_REQ:
          obj = m_DLSRef.SS.UMTS.GSM.Cell[CellNdx - 1].NAS.CustomizeAttachRequest;
          break;
        case UMTSGSMCELLNASAPIObjectEnum.CUST_LAU_REQ:
          obj = m_DLSRef.SS.UMTS.GSM.Cell[CellNdx - 1].NAS.CustomizeLAURequest;
          break;
        case UMTSGSMCELLNASAPIObjectEnum.CUST_PDP_CONTEXT_ACT_REQ:
          obj = m_DLSRef.SS.UMTS.GSM.Cell[CellNdx - 1].NAS.CustomizePDPContextActRequest;
          break;

        default:
          throw new Exception("Invalid UMTSGSMCELLNASAPIObjectEnum specified for GetSys_UMTS_GSM_Cell_NAS_Object ");
      }; // switch(APIEnum)

      return (obj);
    } // public object GetSys_UMTS_GSM_Cell_NAS_API_Object(int CellNdx, UMTSGSMCELLNASAPIObjectEnum APIEnum)


    // get UMTS GSM Cell RR API object
    public object GetSys_UMTS_GSM_Cell_RR_API_Object(int CellNdx, UMTSGSMCELLRRAPIObjectEnum APIEnum)
    {
      object obj = null;

      // verify index is valid
      if (CellNdx < 1 || CellNdx > 4)
        throw new Exception("Invalid CellNdxfor UMTS GetSys_UMTS_GSM_Cell_RR_Object()[1...MAX_UMTS_BTS_SUPPORTED]");

      // Five RR members: the barred state and the SI1 to SI4 objects, which CONFIGURE_SI_n reads
      // from properties named SIn.
      switch(APIEnum)
      {
        case UMTSGSMCELLRRAPIObjectEnum.BARRED_STATE:
          obj = m_DLSRef.SS.UMTS.GSM.Cell[CellNdx - 1].RR.BarredState;
          break;
        case UMTSGSMCELLRRAPIObjectEnum.CONFIGURE_SI_1:
          obj = m_DLSRef.SS.UMTS.GSM.Cell[CellNdx - 1].RR.SI1;
          break;
        case UMTSGSMCELLRRAPIObjectEnum.CONFIGURE_SI_2:
          obj = m_DLSRef.SS.UMTS.GSM.Cell[CellNdx - 1].RR.SI2;
          break;
        case UMTSGSMCELLRRAPIObjectEnum.CONFIGURE_SI_3:
          obj = m_DLSRef.SS.UMTS.GSM.Cell[CellNdx - 1].RR.SI3;
          break;
        case UMTSGSMCELLRRAPIObjectEnum.CONFIGURE_SI_4:
          obj = m_DLSRef.SS.UMTS.GSM.Cell[CellNdx - 1].RR.SI4;
          break;

        default:
          throw new Exception("Invalid UMTSGSMCELLRRAPIObjectEnum specified for GetSys_UMTS_GSM_Cell_RR_Object");
      }; // switch(APIEnum)
      // Reached only through a matching case, since the default throws before any return.
      return (obj);
    } // public object GetSys_UMTS_GSM_Cell_RR_API_Object(int CellNdx, UMTSGSMCELLRRAPIObjectEnum APIEnum)

  } // public class DLSUtilities : Miroria.TestManager.IInstrument

} // namespace DevelopmentLibraryServices
