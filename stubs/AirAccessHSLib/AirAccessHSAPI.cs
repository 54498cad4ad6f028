// Stand-in for the SR3420 network emulator's COM API (AirAccessHSLib interop). The tlbimp shape is
// kept by name: AirAccessHSAPIClass is the coclass, AirAccessHSAPI and IAirAccessHSAPI the
// interfaces it is reached through (here one class chain, so every cast the callers write holds).
// Nodes keep what is written to them.
using System;
using System.Collections.Generic;

namespace AirAccessHSLib
{
    public partial class IAirAccessHSAPI
    {
        public IAirAccessHSCNAPI CN = new IAirAccessHSCNAPI();
        public AirAccessHSUEAPI UE = new AirAccessHSUEAPI();
        public AirAccessHSSR3420API SR3420 = new AirAccessHSSR3420API();
        public AirAccessStats Stats = new AirAccessStats();
        public IGERANNEAPI GERANNE = new IGERANNEAPI();
        public List<string> Calls = new List<string>();
        public AAHS_INITIALIZATION_STATE_ENUM InitializationState = AAHS_INITIALIZATION_STATE_ENUM.AAHSINITIALIZATIONSTATE_ENUM_UNINITIALIZED_READY;
        public AAHS_RAN_STATES_ENUM RANStates = AAHS_RAN_STATES_ENUM.AAHSTERMINALENUM_STATE_NOT_STARTED;
        public bool CallProcessing;

        public AAHS_INITIALIZATION_STATE_ENUM GetInitializationState() { return InitializationState; }
        public void Initialize() { Calls.Add("Initialize"); InitializationState = AAHS_INITIALIZATION_STATE_ENUM.AAHSINITIALIZATIONSTATE_ENUM_INITIALIZED; }
        public void Terminate() { Calls.Add("Terminate"); InitializationState = AAHS_INITIALIZATION_STATE_ENUM.AAHSINITIALIZATIONSTATE_ENUM_UNINITIALIZED_READY; }
        public void WaitUntilOperationDone(AAHS_OPERATION_ENUM operation, int timeout) { }
        public void StartCallProcessing() { CallProcessing = true; Calls.Add("StartCallProcessing"); }
        public void StopCallProcessing() { CallProcessing = false; Calls.Add("StopCallProcessing"); }
        public AAHS_RAN_STATES_ENUM GetRadioAccessNetworkStates() { return RANStates; }
        public void SetRadioAccessNetworkStates(AAHS_RAN_STATES_ENUM states) { RANStates = states; }
        public void ResetNetworkParams() { Calls.Add("ResetNetworkParams"); }
        public void SaveMessageDatabase(string file) { Calls.Add("SaveMessageDatabase(" + file + ")"); }
        public void SaveTestConfiguration(string file) { Calls.Add("SaveTestConfiguration(" + file + ")"); }
        public void ClearMessageDatabase() { Calls.Add("ClearMessageDatabase"); }
        public AAHS_BOOL_ENABLED_DISABLED SAPITraceState;
        public void SetSAPITraceState(AAHS_BOOL_ENABLED_DISABLED state) { SAPITraceState = state; }
        public AAHS_DEBUG_FILTER_LOG_LEVEL_ENUM DebugLogFilterLevel;
        public void SetDebugLogFilterLevel(AAHS_DEBUG_FILTER_LOG_LEVEL_ENUM level) { DebugLogFilterLevel = level; }
    }
    public partial class AirAccessHSAPI : IAirAccessHSAPI { }
    public partial class AirAccessHSAPIClass : AirAccessHSAPI { }

    public partial class IAirAccessHSCNAPI
    {
        public IAirAccessHSRNCCollection RNC = new IAirAccessHSRNCCollection();
        public AAHS_BOOL_ENABLED_DISABLED GGSNState;
        public void SetGGSNState(AAHS_BOOL_ENABLED_DISABLED state) { GGSNState = state; }
    }

    /// <summary>The RNCs, numbered from 1.</summary>
    public partial class IAirAccessHSRNCCollection
    {
        readonly List<IAirAccessHSRNCAPI> items = new List<IAirAccessHSRNCAPI> { new AirAccessHSRNCAPIClass() };
        public IAirAccessHSRNCAPI this[int index] { get { return items[index - 1]; } }
        public int Count { get { return items.Count; } }
    }

    public partial class IAirAccessHSRNCAPI
    {
        public IAirAccessHSNodeBCollection NodeB = new IAirAccessHSNodeBCollection();
    }
    public partial class IAirAccessHSNodeBCollection { }
    public partial class AirAccessHSUEAPI { }
    public partial class AirAccessHSSR3420API { }
    public partial class AirAccessStats { }

    public partial class IGERANNEAPI
    {
        public GERANNEBSC BSC = new GERANNEBSC();
        public GERAN_CONNECTION_STATE_ENUM ConnectionState = GERAN_CONNECTION_STATE_ENUM.GERAN_CONNECTION_STATE_DISCONNECTED;
        public GERAN_CALL_PROC_STATES CallProcessingState = GERAN_CALL_PROC_STATES.GERAN_CALLPROCESSING_STATE_DISABLED;
        public void Connect() { ConnectionState = GERAN_CONNECTION_STATE_ENUM.GERAN_CONNECTION_STATE_CONNECTED; }
        public void Disconnect() { ConnectionState = GERAN_CONNECTION_STATE_ENUM.GERAN_CONNECTION_STATE_DISCONNECTED; }
        public void StartCallProcessing() { CallProcessingState = GERAN_CALL_PROC_STATES.GERAN_CALLPROCESSING_STATE_ENABLED; }
        public void StopCallProcessing() { CallProcessingState = GERAN_CALL_PROC_STATES.GERAN_CALLPROCESSING_STATE_DISABLED; }
    }
    public partial class GERANNEBSC { }

    /// <summary>The link to the UTS the SR3420 works with.</summary>
    public partial class AAHSUTSUtilities
    {
        public bool Connected { get; private set; }
        public void ConnectToUTS() { Connected = true; }
        public void DisconnectFromUTS() { Connected = false; }
    }

    public enum AAHS_RF_MODE_ENUM { AAHS_RF_MODE_Undefined, AAHS_RF_MODE_DBB }
    public enum AAHS_BOOL_ENABLED_DISABLED { AAHSBOOLENABLEDDISABLED_AAHS_DISABLED, AAHSBOOLENABLEDDISABLED_AAHS_ENABLED, AAHS_BOOL_ENABLED_DISABLED_DISABLED, AAHS_BOOL_ENABLED_DISABLED_ENABLED, AAHS_DISABLED, AAHS_ENABLED, DISABLED, ENABLED }
    public enum AAHS_INITIALIZATION_STATE_ENUM { AAHSINITIALIZATIONSTATE_ENUM_INITIALIZED, AAHSINITIALIZATIONSTATE_ENUM_INITIALIZING, AAHSINITIALIZATIONSTATE_ENUM_UNINITIALIZED_READY }
    public enum GERAN_CONNECTION_STATE_ENUM { GERAN_CONNECTION_STATE_CONNECTED, GERAN_CONNECTION_STATE_DISCONNECTED }
    public enum AAHS_OPERATION_ENUM { AAHSOPERATIONENUM_INITIALIZE, AAHSOPERATIONENUM_STARTCALLPROCESSING, AAHSOPERATIONENUM_STOPCALLPROCESSING, AAHSOPERATIONENUM_TERMINATE }
    public enum GERAN_CALL_PROC_STATES { GERAN_CALLPROCESSING_STATE_BUSY, GERAN_CALLPROCESSING_STATE_DISABLED, GERAN_CALLPROCESSING_STATE_ENABLED, GERAN_CALLPROCESSING_STATE_UNKNOWN }
    public enum AAHS_DEBUG_FILTER_LOG_LEVEL_ENUM { AAHS_DEBUG_FILTER_LOG_LEVEL_TRACE }
    public enum AAHS_RAN_STATES_ENUM { AAHSTERMINALENUM_STATE_BOTH_ENABLED, AAHSTERMINALENUM_STATE_ENABLED, AAHSTERMINALENUM_STATE_NOT_STARTED }
}
