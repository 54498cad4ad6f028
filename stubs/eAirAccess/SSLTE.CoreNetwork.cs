// Stand-in for the E2010 network emulator's MME and SGW (eAirAccess.API), the members the SS LTE
// steps use: settings keep what is written, actions and NAS customisations record themselves in
// Calls.
using System;
using System.Collections.Generic;
using eAirAccessInterfaces;

namespace eAirAccessInterfaces.LTE
{
    public enum HandoverTargetIdEnum { }
}

namespace eAirAccess.eS1Structures
{
    public enum UETestLoopModeType { }
}

namespace eAirAccess.API
{
    public enum SRVCCTypes { }

    public partial class eAirAccessAPI
    {
        public class CONFIGURATION_CONSTANTS
        {
            public enum SecurityAlgorithmEnum { }
        }
    }

    public partial class CoreNetworkNode
    {
        public List<MMENode> MME = new List<MMENode> { new MMENode() };
        public List<SGWNode> SGW = new List<SGWNode> { new SGWNode() };
    }

    public partial class MMENode
    {
        public eAACallLog Calls = new eAACallLog();

        public short KeepUeActiveAfterTau { get; set; }
        public bool MACInversionEnabled { get; set; }
        public short MaxNASAuthenticationResyncs { get; set; }
        public short NumofRejectAPNList { get; set; }
        public bool RejectPDNRequestPerAPNNameEnabled { get; set; }
        public bool RunningInSRVCCScenario { get; set; }
        public bool SRVCCSupportEnabled { get; set; }
        public SRVCCTypes SRVCCType { get; set; }
        public bool UESecurityCapabilityInversionEnabled { get; set; }
        public CRejectAPNNameandCauseCode[] RejectAPNNameandCauseCodeList { get; private set; }
        public bool PagingWhenSIBChangedEnabled { get; set; }
        /// <summary>The UE's ECM state (0 idle, 1 connected) as the MME holds it; a test sets it.</summary>
        public int ECMState { get; set; }
        public CNetworkFeaturePerTAC[] NetworkFeaturePerTAC { get; private set; }

        public void InitiateUEContextRelease() { Calls.Record("InitiateUEContextRelease"); }
        public void ConfigureEPSNetworkFeatureEnabled(bool included) { Calls.Record("ConfigureEPSNetworkFeatureEnabled", included); }
        public void ConfigureEPSNetworkFeaturePerTACEnabled(bool enabled) { Calls.Record("ConfigureEPSNetworkFeaturePerTACEnabled", enabled); }
        public void ConfigureNetworkFeaturePerTAC(CNetworkFeaturePerTACConfig config) { NetworkFeaturePerTAC = config.NWFeaturePerTACArray; Calls.Record("ConfigureNetworkFeaturePerTAC", config.TACNum); }
        public void ConfigurePaging(object numOfPaging, object pagingInterval) { Calls.Record("ConfigurePaging", numOfPaging, pagingInterval); }
        public void ConfigureNASSecurity(bool enabled, eAirAccessAPI.CONFIGURATION_CONSTANTS.SecurityAlgorithmEnum ciphering, eAirAccessAPI.CONFIGURATION_CONSTANTS.SecurityAlgorithmEnum integrity) { Calls.Record("ConfigureNASSecurity", enabled, ciphering, integrity); }

        public void ActivateUETestModeDuringAttach(bool activate, Enum testLoopMode) { Calls.Record("ActivateUETestModeDuringAttach", activate, testLoopMode); }
        public void ConfigPerformNASAuthSecurity4EmgAttach(bool authenticate, bool security) { Calls.Record("ConfigPerformNASAuthSecurity4EmgAttach", authenticate, security); }
        public void ConfigRejEmgAttach4NASAuthFail(bool reject) { Calls.Record("ConfigRejEmgAttach4NASAuthFail", reject); }
        public void ConfigureCSFBProcedure(bool supportPSHO, int uarfcnForRedirect, eAirAccessInterfaces.LTE.HandoverTargetIdEnum utranCellIdForHO) { Calls.Record("ConfigureCSFBProcedure", supportPSHO, uarfcnForRedirect, utranCellIdForHO); }
        public void ConfigureRejectAPNNameandCauseCodeList(short count, CRejectAPNNameandCauseCode[] list) { RejectAPNNameandCauseCodeList = list; Calls.Record("ConfigureRejectAPNNameandCauseCodeList", count); }
        public void ConfigureT3402Timer(bool enabled, Enum unit, object timer) { Calls.Record("ConfigureT3402Timer", enabled, unit, timer); }
        public void ConfigureT3442Timer(Enum unit, object timer) { Calls.Record("ConfigureT3442Timer", unit, timer); }
        public void ConfigureTAUTimer(bool enabled, Enum unit, object timer) { Calls.Record("ConfigureTAUTimer", enabled, unit, timer); }
        public void CustomizeAdditionalPDNConnectivityEvent(eAAPDNConnectivityRequestResponseEnum response, int delay, short repetition, short rejectCause) { Calls.Record("CustomizeAdditionalPDNConnectivityEvent", response, delay, repetition, rejectCause); }
        public void CustomizeAttachRequestEvent(Enum response, int delay, short repetition, short rejectCause, short esmCause) { Calls.Record("CustomizeAttachRequestEvent", response, delay, repetition, rejectCause, esmCause); }
        public void CustomizeAttachRequestEvent(Enum response, int delay, int damDelay, short repetition, short rejectCause, short esmCause) { Calls.Record("CustomizeAttachRequestEvent", response, delay, damDelay, repetition, rejectCause, esmCause); }
        public void CustomizeAuthenticationResponseEvent(Enum response, int delay, short repetition) { Calls.Record("CustomizeAuthenticationResponseEvent", response, delay, repetition); }
        public void CustomizeExtendedServiceRequestEvent(Enum response, int delay, short repetition, short rejectCause) { Calls.Record("CustomizeExtendedServiceRequestEvent", response, delay, repetition, rejectCause); }
        public void CustomizeTrackingAreaUpdateRequestEvent(Enum response, int delay, short repetition, short rejectCause) { Calls.Record("CustomizeTrackingAreaUpdateRequestEvent", response, delay, repetition, rejectCause); }
        public void InitMtCsfbCall() { Calls.Record("InitMtCsfbCall"); }
        public void InitiateDetach() { Calls.Record("InitiateDetach"); }
        public void InitiateImplicitDetach() { Calls.Record("InitiateImplicitDetach"); }
        public void InitiatePaging() { Calls.Record("InitiatePaging"); }
        public void InsertESMNotificationforIMSReEstablishmentMessage() { Calls.Record("InsertESMNotificationforIMSReEstablishmentMessage"); }
        public void SendDLNASUETestModeMsg(Enum messageType, string container) { Calls.Record("SendDLNASUETestModeMsg", messageType, container); }
    }

    public partial class SGWNode
    {
        public eAACallLog Calls = new eAACallLog();
        public void ConfigureIPInactiveTimer(bool enabled, short timer, bool inactiveProcedure) { Calls.Record("ConfigureIPInactiveTimer", enabled, timer, inactiveProcedure); }
    }
}
