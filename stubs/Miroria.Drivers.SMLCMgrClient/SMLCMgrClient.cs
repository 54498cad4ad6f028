// Stand-in for the SMLC position server client (Miroria.Drivers.SMLCMgrClient): connection,
// the SMLC's versions and the positioning settings. Every Set... call records its value(s) in
// Settings under its name; the getters read what the stand-in holds.
using System;
using System.Collections.Generic;

namespace Miroria.Drivers.SMLCMgrClient
{
    public partial class SMLCMgrClient
    {
        public enum SMLCTypes { Internal, External }
        public enum SMLCProtocols { SMLC_ProtocolGSM, SMLC_ProtocolWCDMA, SMLC_ProtocolEUTRAN }
        public enum MethodTypes { MS_Assisted, MS_Based, MS_AssistedPref, MS_BasedPref }
        public enum GPSDataAcquireMode { GPS_AcquireState_Dynamic, GPS_SimGenBinaryFile }
        /// <summary>Same numbering as PositionServerInstrument.ConnectionStatesEnum.</summary>
        public enum ConnectionStates { Disconnected, Connecting, Connected }

        public SMLCTypes Type { get; private set; }
        public Dictionary<string, object[]> Settings = new Dictionary<string, object[]>();
        public List<object[]> BSAlmanac = new List<object[]>();
        public ConnectionStates ConnectionState { get; private set; }
        public string SMLCIPAddress { get; set; } = "127.0.0.1";
        public string SMLCVersion { get; set; } = "1.0";
        public int ShapeType { get; set; }
        public int CoarseTimeOffsetInMs { get; set; }
        public int RRLPReleaseVersion { get; set; } = 7;
        public int RRCReleaseVersion { get; set; } = 7;
        public int LPPReleaseVersion { get; set; } = 9;
        public bool Started { get; private set; }

        public SMLCMgrClient(SMLCTypes type) { Type = type; }
        public void Connect(bool restart) { ConnectionState = ConnectionStates.Connected; Settings["Connect"] = new object[] { restart }; }
        public void Disconnect() { ConnectionState = ConnectionStates.Disconnected; }
        public string GetSMLCVersion() { return SMLCVersion; }
        public int GetShapeType() { return ShapeType; }
        public int GetCoarseTimeOffsetInMs() { return CoarseTimeOffsetInMs; }
        public int GetRRLPReleaseVersion() { return RRLPReleaseVersion; }
        public int GetRRCReleaseVersion() { return RRCReleaseVersion; }
        public int GetLPPReleaseVersion() { return LPPReleaseVersion; }
        public void InitializeStateMachine() { Settings["InitializeStateMachine"] = new object[0]; }
        public void LoadSSEConfigFile(string file) { Settings["LoadSSEConfigFile"] = new object[] { file }; }
        public void StartSMLC() { Started = true; }
        public void StopSMLC() { Started = false; }
        public void SyncSMLC<T>(T gpsTow) { Settings["SyncSMLC"] = new object[] { gpsTow }; }
        public void AddBSAlmanac(params object[] almanac) { BSAlmanac.Add(almanac); }
        public void SetGPSDataAcquireMode(GPSDataAcquireMode mode, string file) { Settings["GPSDataAcquireMode"] = new object[] { mode, file }; }
        public void SetRefReceiverAntennaPosition<T1, T2, T3>(T1 latitude, T2 longitude, T3 altitude) { Settings["RefReceiverAntennaPosition"] = new object[] { latitude, longitude, altitude }; }
        public void SetAccuracy<T>(T value) { Settings["Accuracy"] = new object[] { value }; }
        public void SetAdditionalInfoBit<T>(T value) { Settings["AdditionalInfoBit"] = new object[] { value }; }
        public void SetAdditionalResponseTime<T>(T value) { Settings["AdditionalResponseTime"] = new object[] { value }; }
        public void SetAmountOfPeriodicReportingRRC<T>(T value) { Settings["AmountOfPeriodicReportingRRC"] = new object[] { value }; }
        public void SetBCCHCarrier<T>(T value) { Settings["BCCHCarrier"] = new object[] { value }; }
        public void SetBSIC<T>(T value) { Settings["BSIC"] = new object[] { value }; }
        public void SetDataTransRate<T>(T value) { Settings["DataTransRate"] = new object[] { value }; }
        public void SetFineTimePseudoRandomSeedValue<T>(T value) { Settings["FineTimePseudoRandomSeedValue"] = new object[] { value }; }
        public void SetGPSReferenceTimeInChips<T>(T value) { Settings["GPSReferenceTimeInChips"] = new object[] { value }; }
        public void SetImprovedRefTimeAccuracy<T>(T value) { Settings["ImprovedRefTimeAccuracy"] = new object[] { value }; }
        public void SetIsHLTSClient<T>(T value) { Settings["IsHLTSClient"] = new object[] { value }; }
        public void SetMethodType<T>(T value) { Settings["MethodType"] = new object[] { value }; }
        public void SetNetworkLatency<T>(T value) { Settings["NetworkLatency"] = new object[] { value }; }
        public void SetPositioningMethod<T>(T value) { Settings["PositioningMethod"] = new object[] { value }; }
        public void SetPrimaryScramblingCode<T>(T value) { Settings["PrimaryScramblingCode"] = new object[] { value }; }
        public void SetPseudoRandomSeedValue<T>(T value) { Settings["PseudoRandomSeedValue"] = new object[] { value }; }
        public void SetResponseTime<T>(T value) { Settings["ResponseTime"] = new object[] { value }; }
        public void SetSFNReferenceFrame<T>(T value) { Settings["SFNReferenceFrame"] = new object[] { value }; }
        public void SetSMLCProtocol<T>(T value) { Settings["SMLCProtocol"] = new object[] { value }; }
        public void SetSoftwareLatency<T>(T value) { Settings["SoftwareLatency"] = new object[] { value }; }
        public void SetVerAccuracy<T>(T value) { Settings["VerAccuracy"] = new object[] { value }; }
    }
}
