// Stand-in for the E2010 network emulator's interface types (eAirAccessInterfaces) that the LTE
// steps use: NAS response enums and the detail records they pass in and out.
using System;

namespace eAirAccessInterfaces
{
    public enum eAAAttachRequestResponseEnum { eAAAttachDefaultSignaling, eAAAttachRejectEvent }
    public enum eAAAuthenticationResponseResponseEnum { eAAEPSAuthentication_DefaultSignaling, eAAEPSAuthentication_AuthenticationReject }

    /// <summary>One APN whose PDN connectivity request the MME rejects, with the cause it gives.</summary>
    public class CRejectAPNNameandCauseCode
    {
        public string RejectAPNName;
        public short CauseCode;
    }

    /// <summary>An MO SMS the MME received over SGs, as the result queue reports it.</summary>
    public class CMOSmsOverSGsReceivedDetail
    {
        public string iRpOrigAddrType, iRpDestAddrType, iSmMsgCnt, iSmRefNum, iSmSeqNum;
        public string strFailCause, strRpOrigAddr, strRpDestAddr, strSm, strSmType;
    }
}

namespace eAirAccessInterfaces
{
    // Enums the steps reach by value (casts from their own enums) or by the members named here.
    public enum eAATotalNumOfSoftChannelBitEnum { eAATotalNumOfSoftChannelBitEnum_N250368, eAATotalNumOfSoftChannelBitEnum_N1237248, eAATotalNumOfSoftChannelBitEnum_N1827072, eAATotalNumOfSoftChannelBitEnum_N3667200 }
    public enum eAARRCStateEnum { eAARRCState_Idle, eAARRCState_Connected }
    public enum eAAPeriodicCQIParamEnum { ePeriodicCQI_IndexI, ePeriodicCQI_RIEnabled, ePeriodicCQI_RIIndexConfig, ePeriodicCQI_SimulAckNackCQI }
    public enum eAA_N_PRSEnum { }
    public enum eAANumAntennasEnum { }
    public enum eAAPRSMutingConfigEnum { }
    public enum LTE_TrafficTypeEnum { }
    public enum LTE_SchedulerModeEnum { }
    public enum eAADRXTimerDurationEnum { }
    public enum eAADRXRexmitTimerDurationEnum { }
    public enum eAALongDRXCycleEnum { }
    public enum eAAShortDRXCycleEnum { }
    public enum eAASRVCCTypeEnum { }
    public enum eAATDDAckNackFeedbackModeEnum { }
    public enum eAASRSDedicatedFieldEnum { RmSRS_Enable, RmSetup, RmBandwidth, RmHoppingBandwidth, RmFreqDomainPos, RmDuration, RmConfigrationIndex, RmTransmissionComb, RmCyclictShift }
    public enum eAAReportParamEnum { eAAReportParamEUTRA_A1_Threshold_RSRP, eAAReportParamEUTRA_A1_Threshold_RSRQ, eAAReportParamEUTRA_A2_Threshold_RSRP, eAAReportParamEUTRA_A2_Threshold_RSRQ, eAAReportParamEUTRA_A3_Offset, eAAReportParamEUTRA_A3_ReportOnLeave, eAAReportParamEUTRA_A4_Threshold_RSRP, eAAReportParamEUTRA_A4_Threshold_RSRQ, eAAReportParamEUTRA_A5_Threshold1_RSRP, eAAReportParamEUTRA_A5_Threshold1_RSRQ, eAAReportParamEUTRA_A5_Threshold2_RSRP, eAAReportParamEUTRA_A5_Threshold2_RSRQ, eAAReportParamIRAT_B1_Threshold_CDMA, eAAReportParamIRAT_B1_Threshold_GERAN, eAAReportParamIRAT_B1_Threshold_UTRA_EcN0, eAAReportParamIRAT_B1_Threshold_UTRA_RSCP, eAAReportParamIRAT_B2_Threshold1_RSRP, eAAReportParamIRAT_B2_Threshold1_RSRQ, eAAReportParamIRAT_B2_Threshold2_CDMA, eAAReportParamIRAT_B2_Threshold2_GERAN, eAAReportParamIRAT_B2_Threshold2_UTRA_EcN0, eAAReportParamIRAT_B2_Threshold2_UTRA_RSCP }
    public enum MeasObjEUTRAParamEnum { MeasObjEUTRA_carrierFreq, MeasObjEUTRA_allowedMeasBandwidth, MeasObjEUTRA_presenceAntennaPort1, MeasObjEUTRA_neighCellConfig, MeasObjEUTRA_offsetFreq, MeasObjEUTRA_nNeighborCells, MeasObjEUTRA_cellIndex, MeasObjEUTRA_physCellId, MeasObjEUTRA_cellIndvOffset, MeasObjEUTRA_cellForWhichToReportCGI }
    public enum MeasObjUTRAParamEnum { MeasObjUTRA_carrierFreq, MeasObjUTRA_offsetFreq, MeasObjUTRA_nNeighborCells, MeasObjUTRA_cellIndex, MeasObjUTRA_physCellId, MeasObjUTRAA_cellForWhichToReportCGI_FDD }
    public enum MeasObjGERANParamEnum { MeasObjGERAN_startingAFRCN, MeasObjGERAN_bandIndicator, MeasObjGERAN_offsetFreq, MeasObjGERAN_nccPermitted, MeasObjGERAN_networkColourCode, MeasObjGERAN_baseStationColourCode }
    public enum MeasObjCDMAParamEnum { MeasObjCDMA_cdma2000_Type, MeasObjCDMA_bandClass, MeasObjCDMA_bandClassExt, MeasObjCDMA_arfcn, MeasObjCDMA_searchWindowSize, MeasObjCDMA_offsetFreq, MeasObjCDMA_nNeighborCells, MeasObjCDMA_cellIndex, MeasObjCDMA_physCellId, MeasObjCDMA_cellForWhichToReportCGI }
    public enum eAAMeasQuantityEUTRAEnum { eAAMeasQuantityEUTRA_RSRP, eAAMeasQuantityEUTRA_RSRQ, eAAMeasQuantityEUTRA_RSRP_RSRQ }
    public enum eAASIB1FieldEnum { SIB1_FIELD_PLMN_IdentityList_mcc, SIB1_FIELD_PLMN_IdentityList_mnc }
    public enum eAAMIBFieldEnum { eAA_MIBBandWidth }
    public enum eAAPDNConnectivityRequestResponseEnum { PDNCDefault, PDNCReject }
    public enum eAARRCConnectionRequestResponseEnum { eARACRR_Default, eARACRR_Rejected }

    // Configuration records the steps fill and hand to the emulator.
    public class CExtExplicitScheudlerSubframeConfig { public bool TransferEnabled; public int SFN, StartRB, NumofRB, TBsize; public Enum Modulation; }
    public class CSPSDLConfig { public object DLInterval, numofConfSPS_Processes, N1_PUCCH_AN_PersistentList; }
    public class CSPSULConfig { public object ULInterval, NominalPUSCH_Peristent, impicitReleaseAfter, twoIntervalsConfig_Included; }
    public class CSPSExplicitScheduler { public int StartRB, NumRB, TBSize; public Enum Modulation; }
    public class eAARRCConnectionRequestResponseConfig { public eAARRCConnectionRequestResponseEnum Response; public int ResponseNum; public eAARRCConnectionResponsePerCfg[] RRCConnectionRespPerCfg; }
    public class eAARRCConnectionResponsePerCfg { public int ConnRespPreDelay, ConnRespRejWaitTime, ConnRespRepetition; }
    public class CNetworkFeaturePerTACConfig { public int TACNum; public CNetworkFeaturePerTAC[] NWFeaturePerTACArray; }
    public class CNetworkFeaturePerTAC { public bool VOPSEnabled, EMC_BSEnabled; public int TrackingAreaCode; }
}
