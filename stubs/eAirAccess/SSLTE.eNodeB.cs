// Stand-in for the E2010 network emulator's LTE node and eNodeBs (eAirAccess.API), the members
// the SS LTE steps use: settings keep what is written (the emulator takes them as VARIANTs, so
// enum settings are kept as the caller's enum), actions record themselves in Calls, SIB fields
// read back what was set, and the counters and logs hold only what a test gives them.
using System;
using System.Collections.Generic;
using eAirAccessInterfaces;

namespace eAirAccess.API
{
    public partial class LTEApi
    {
        public enum RedirectCauseEnum { RedirectCause_Normal, RedirectCause_CSFB, RedirectCause_Emergency }
        public enum T320Enum { T320_min5, T320_min10, T320_min20, T320_min30, T320_min60, T320_min120, T320_min180 }
        public enum TargetIDEnum { TargetID_NotApplicable, TargetID_UTRAN, TargetID_GERAN, TargetID_CDMA2000 }
        public enum SIB5Enum { SIB5_dl_CarrierFreq, SIB5_q_RxLevMin, SIB5_t_ReselectionEUTRA, SIB5_threshX_High, SIB5_threshX_Low, SIB5_allowedMeasBandwidth, SIB5_presenceAntennaPort1, SIB5_neighCellConfig, SIB5_cellReselectionPriority, SIB5_q_OffsetFreq, SIB5_physCellId, SIB5_q_OffsetCell }
    }

    public class E_INVALIDARG_Exception : Exception { public E_INVALIDARG_Exception(string m) : base(m) { } }

    public enum ePDCP_LTEASSecurityAlgorithmEnum { ePDCP_LTEASSecurityAlgorithm_EEA0, ePDCP_LTEASSecurityAlgorithm_EEA1, ePDCP_LTEASSecurityAlgorithm_EEA2 }
    public enum eRRCConnectionReestablishmentRequestResponse { eRRCConnectionReestablishmentRequestResponse_Default, eRRCConnectionReestablishmentRequestResponse_Reject, eRRCConnectionReestablishmentRequestResponse_Ignore }

    public partial class LTENode
    {
        public bool EnablePHRReport { get; set; }
        public bool EnableRachPreambleReport { get; set; }
        public Dictionary<Enum, string> LoggingFiles = new Dictionary<Enum, string>();

        public void AddSCell(int sCellNum, int[] sCellIdx) { Calls.Record("AddSCell", sCellNum, string.Join("/", sCellIdx)); }
        public void ActivateSCell(int sCellNum, int[] sCellIdx) { Calls.Record("ActivateSCell", sCellNum, string.Join("/", sCellIdx)); }
        public void DeactivateSCell(int sCellNum, int[] sCellIdx) { Calls.Record("DeactivateSCell", sCellNum, string.Join("/", sCellIdx)); }
        public void ReleaseSCell(int sCellNum, int[] sCellIdx) { Calls.Record("ReleaseSCell", sCellNum, string.Join("/", sCellIdx)); }
        public void CustomizeIkev2AuthEvent(Enum response, short delay, short repetition) { Calls.Record("CustomizeIkev2AuthEvent", response, delay, repetition); }
        public void CustomizeRRCConnectionReestablishmentEvent(eRRCConnectionReestablishmentRequestResponse response, int delay, short repetition) { Calls.Record("CustomizeRRCConnectionReestablishmentEvent", response, delay, repetition); }
        public void InsertSMSMessage(int length, string payload) { Calls.Record("InsertSMSMessage", length, payload); }
        public void InsertSMSMessage(int length, string payload, int messageType) { Calls.Record("InsertSMSMessage", length, payload, messageType); }
        public void SetLoggingFilterLevel(eAALoggingNetworkElementEnum element, Enum level, int mask) { Calls.Record("SetLoggingFilterLevel", element, level, mask); }
        public void StartLogging(Enum level, string filePath) { LoggingFiles[level] = filePath; Calls.Record("StartLogging", level, filePath); }
        public void StopLogging(Enum level) { LoggingFiles.Remove(level); Calls.Record("StopLogging", level); }
        public bool IsLoggingStarted(Enum level) { return LoggingFiles.ContainsKey(level); }
        public void LTEIntraFreqRedirection(LTEApi.RedirectCauseEnum cause, int targetPhyCellId) { Calls.Record("LTEIntraFreqRedirection", cause, targetPhyCellId); }
        public void LTEIntraFreqRedirection(LTEApi.RedirectCauseEnum cause, int targetPhyCellId, Dictionary<string, string> freqPriorityList, LTEApi.T320Enum t320) { Calls.Record("LTEIntraFreqRedirection", cause, targetPhyCellId, string.Join("/", freqPriorityList.Keys), t320); }
        public void LTEInterFreqRedirection(LTEApi.RedirectCauseEnum cause, int targetChannel) { Calls.Record("LTEInterFreqRedirection", cause, targetChannel); }
        public void LTEInterFreqRedirection(LTEApi.RedirectCauseEnum cause, int targetChannel, Dictionary<string, string> freqPriorityList, LTEApi.T320Enum t320) { Calls.Record("LTEInterFreqRedirection", cause, targetChannel, string.Join("/", freqPriorityList.Keys), t320); }
        public void ReleaseRRCConnection() { Calls.Record("ReleaseRRCConnection"); }
        public void ReleaseRRCConnection(Dictionary<string, string> freqPriorityList, LTEApi.T320Enum t320) { Calls.Record("ReleaseRRCConnection", string.Join("/", freqPriorityList.Keys), t320); }
        public void ReleaseRRCConnection(eAARadioTechnologyEnum technology, LTEApi.RedirectCauseEnum cause, int targetChannel, string extra) { Calls.Record("ReleaseRRCConnection", technology, cause, targetChannel, extra); }
        public void ReleaseRRCConnection(LTEApi.TargetIDEnum target, LTEApi.RedirectCauseEnum cause) { Calls.Record("ReleaseRRCConnection", target, cause); }
        public void SendDlNasGenericTransportMsgOnSFN(int systemFrameNo, int subFrameNo, int containerType, string msgContainer, string additionalInfo) { Calls.Record("SendDlNasGenericTransportMsgOnSFN", systemFrameNo, subFrameNo, containerType, msgContainer, additionalInfo); }
        public void TcResetUePositioningStoredInfo(int technology) { Calls.Record("TcResetUePositioningStoredInfo", technology); }
    }

    public partial class eNodeBNode
    {
        public eAACallLog Calls = new eAACallLog();

        // settings
        public bool AGCEnabled { get; set; }
        public bool TTIBundlingEnabled { get; set; }
        public Enum DLTransmissionMode { get; set; }
        public double pA { get; set; }
        public double pB { get; set; }
        public Enum AgcTargetChannelType { get; set; }
        public int CFI { get; set; }
        public Enum CQIAperiodicReportType { get; set; }
        public bool CQIEnabled { get; set; }
        public Enum CQIPeriodicReportType { get; set; }
        public Enum CQIReportingType { get; set; }
        public int C_RNTI { get; set; }
        public int CellTimingDelay { get; set; }
        public bool DLStaticCodeWord1Enabled { get; set; }
        public bool DLStaticCodeWord2Enabled { get; set; }
        public bool DRXEnabled { get; set; }
        public bool EnableImmediateRecfgforMeasurement { get; set; }
        public bool EnableL3SendRrcRecfg { get; set; }
        public bool MeasurementEnabled { get; set; }
        public bool Msg4Enabled { get; set; }
        public bool NoChangeFieldofRRCConnReconfigIncluded { get; set; }
        public bool PHREnabled { get; set; }
        public bool PHRReportL1MACEnabled { get; set; }
        public Enum PRSBandwidth { get; set; }
        public short PhysicalCellID { get; set; }
        public double RSTP { get; set; }
        public bool RachCfgDedicatedIncluded { get; set; }
        public bool RachRspEnabled { get; set; }
        public Enum RatConfig { get; set; }
        public short SrConfigIndex { get; set; }
        public Enum TDDAckNackFeedbackMode { get; set; }
        public eAATotalNumOfSoftChannelBitEnum TotalNumOfSoftChannelBit { get; set; }
        public Enum UECategoryForIMCS { get; set; }
        public bool WaitUlNasDuringHOReestablishEnabled { get; set; }
        public int semiPersistSchedC_RNTI { get; set; }
        public eAARRCStateEnum RRCState { get; set; }

        /// <summary>The frame the cell is at; a test sets it.</summary>
        public int SystemFrameNumber, SubFrameNumber;

        readonly Dictionary<string, string> sibFields = new Dictionary<string, string>();
        static string SibKey(object field, object occurrence) { return field.GetType().Name + "." + field + "#" + occurrence; }
        public void SetSIBFieldAsString(object field, object occurrence, string value) { sibFields[SibKey(field, occurrence)] = value; Calls.Record("SetSIBFieldAsString", field, occurrence, value); }
        public string GetSIBFieldAsString(object field, object occurrence) { string v; return sibFields.TryGetValue(SibKey(field, occurrence), out v) ? v : null; }
        public string GetSIBFieldAsString(object field) { return GetSIBFieldAsString(field, (short)1); }

        readonly Dictionary<string, string> cqiParameters = new Dictionary<string, string>();
        public void SetPeriodicCQIParameterAsString(eAAPeriodicCQIParamEnum parameter, short index, string value) { cqiParameters[parameter + "#" + index] = value; Calls.Record("SetPeriodicCQIParameterAsString", parameter, index, value); }

        public void GetCurrentSFN(ref int systemFrameNumber, ref int subFrameNumber) { systemFrameNumber = SystemFrameNumber; subFrameNumber = SubFrameNumber; }

        // actions
        public void ActivateSPS(Enum mode) { Calls.Record("ActivateSPS", mode); }
        public void DeactivateSPS() { Calls.Record("DeactivateSPS"); }
        public void EnableMACSchedule() { Calls.Record("EnableMACSchedule"); }
        public void DisableMACSchedule() { Calls.Record("DisableMACSchedule"); }
        public void EnableCQIReport() { Calls.Record("EnableCQIReport"); }
        public void SendAperiodicCQIrequest(int sfn) { Calls.Record("SendAperiodicCQIrequest", sfn); }
        public void ConfigureASSecurity(bool enabled, ePDCP_LTEASSecurityAlgorithmEnum ciphering, ePDCP_LTEASSecurityAlgorithmEnum integrity) { Calls.Record("ConfigureASSecurity", enabled, ciphering, integrity); }
        public void ConfigureAutomaticULPowerControl(Enum channelType, double ulPower) { Calls.Record("ConfigureAutomaticULPowerControl", channelType, ulPower); }
        public void ConfigureULPowerControlMode(Enum mode) { Calls.Record("ConfigureULPowerControlMode", mode); }
        public void ConfigureCellPowerOnSFN(double rstp, short systemFrameNumber, short subFrameNumber) { RSTP = rstp; Calls.Record("ConfigureCellPowerOnSFN", rstp, systemFrameNumber, subFrameNumber); }
        public void ConfigureCellPowerRange(double maxPower, double minPower, Enum rfio) { Calls.Record("ConfigureCellPowerRange", maxPower, minPower, rfio); }
        public void ConfigureDlDynamicSchedulerAllSubframeEnable(bool enabled) { Calls.Record("ConfigureDlDynamicSchedulerAllSubframeEnable", enabled); }
        public void ConfigureExtExplicitScheduler(CExtExplicitScheudlerSubframeConfig[] list) { Calls.Record("ConfigureExtExplicitScheduler", list.Length); }
        public void ConfigureUL_ExtExplicitSchedulerAtOneSubFrame(CExtExplicitScheudlerSubframeConfig config) { Calls.Record("ConfigureUL_ExtExplicitSchedulerAtOneSubFrame", config); }
        public void ConfigurePRS(bool enabled, int powerBoost, int iPRS, eAA_N_PRSEnum numPRSFrames, eAANumAntennasEnum numAntennas, eAAPRSMutingConfigEnum mutingConfig, string mutingSequence) { Calls.Record("ConfigurePRS", enabled, powerBoost, iPRS, numPRSFrames, numAntennas, mutingConfig, mutingSequence); }
        public void ConfigureRFChannel(short band, int dlEARFCN, int ulEARFCN) { Calls.Record("ConfigureRFChannel", band, dlEARFCN, ulEARFCN); }
        public void ConfigureRachDedicated(bool included, int preambleIndex, int prachMaskIndex) { Calls.Record("ConfigureRachDedicated", included, preambleIndex, prachMaskIndex); }
        public void ConfigureReestBitCtrl(bool srb1Included, bool srb2DrbIncluded) { Calls.Record("ConfigureReestBitCtrl", srb1Included, srb2DrbIncluded); }
        public void ConfigureSPSDLConfig(CSPSDLConfig config) { Calls.Record("ConfigureSPSDLConfig"); }
        public void ConfigureSPSULConfig(CSPSULConfig config) { Calls.Record("ConfigureSPSULConfig"); }
        public void ConfigureSemiPersistentExplicitScheduler(CSPSExplicitScheduler dl, CSPSExplicitScheduler ul) { Calls.Record("ConfigureSemiPersistentExplicitScheduler"); }
        public void ConfigureSchedulerMode(LTE_TrafficTypeEnum trafficType, LTE_SchedulerModeEnum mode) { Calls.Record("ConfigureSchedulerMode", trafficType, mode); }
        public void ConfigureTA(bool enabled, uint timingAdvance) { Calls.Record("ConfigureTA", enabled, timingAdvance); }
        public void ConfigureULStaticGrant(bool enabled) { Calls.Record("ConfigureULStaticGrant", enabled); }
        public void CustomizeRRCConnectionReestablishmentEvent(Enum response, int delay, short repetition) { Calls.Record("CustomizeRRCConnectionReestablishmentEvent", response, delay, repetition); }
        public void CustomizeRRCConnectionRequestEventConfigure(eAARRCConnectionRequestResponseConfig config) { Calls.Record("CustomizeRRCConnectionRequestEventConfigure"); }
        public void SetDRXTimers(eAADRXTimerDurationEnum onDuration, eAADRXTimerDurationEnum inactivity, eAADRXRexmitTimerDurationEnum rexmit, eAALongDRXCycleEnum longCycle, int longCycleOffset, bool shortDRXEnabled, eAAShortDRXCycleEnum shortCycle, int shortCycleTimer) { Calls.Record("SetDRXTimers", onDuration, inactivity, rexmit, longCycle, longCycleOffset, shortDRXEnabled, shortCycle, shortCycleTimer); }
        public void SetDelayBetweenDlPackets(short delay) { Calls.Record("SetDelayBetweenDlPackets", delay); }
        public void SetPHRParameters(object periodicTimer, object prohibitTimer, object dlPathlossChange) { Calls.Record("SetPHRParameters", periodicTimer, prohibitTimer, dlPathlossChange); }
        public void SetPktAccumulationCount(short count) { Calls.Record("SetPktAccumulationCount", count); }
        public void SetSIInfo(short numSIs, short[] siInfo) { Calls.Record("SetSIInfo", numSIs, string.Join("/", siInfo)); }
        public void setSRSDedicatedConfigure(eAASRSDedicatedFieldEnum field, string value) { Calls.Record("setSRSDedicatedConfigure", field, value); }
    }

    public partial class UTRANNode
    {
        public eAACallLog Calls = new eAACallLog();
        public void ReleaseRRCConnectionWithRedirectToLTE(int targetChannel) { Calls.Record("ReleaseRRCConnectionWithRedirectToLTE", targetChannel); }
    }
}
