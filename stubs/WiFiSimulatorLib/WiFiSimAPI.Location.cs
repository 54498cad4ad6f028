// Stand-in for the Wi-Fi simulator's COM API (WiFiSimulatorLib interop): the mode, file, access
// point and power members the SS.Location.WiFi steps call. Each call is recorded in Calls and
// the values are kept per access point.
using System;
using System.Collections.Generic;

namespace WiFiSimulatorLib
{
    public enum WIFIOperModeTypeEnum { WIFI_Replay, WIFIOperModeType_Simulation }

    public partial class WiFiSimAPI
    {
        public List<string> Calls = new List<string>();
        public WIFIOperModeTypeEnum Mode { get; private set; }
        public string LoadedFile { get; private set; }
        public Dictionary<uint, Dictionary<string, object>> AccessPoints = new Dictionary<uint, Dictionary<string, object>>();

        private void Record(string name, params object[] args) { Calls.Add(name + "(" + string.Join(",", args) + ")"); }
        private void SetAP(uint ap, string name, object value)
        {
            if (!AccessPoints.ContainsKey(ap)) AccessPoints[ap] = new Dictionary<string, object>();
            AccessPoints[ap][name] = value;
            Record(name, ap, value);
        }

        public void SetWiFiMode(WIFIOperModeTypeEnum mode) { Mode = mode; Record("SetWiFiMode", mode); }
        public void TransferReplayFile(string file) { Record("TransferReplayFile", file); }
        public void LoadReplayFile(string file) { LoadedFile = file; Record("LoadReplayFile", file); }
        public void TransferSimulationFile(string file) { Record("TransferSimulationFile", file); }
        public void LoadSimulationFile(string file) { LoadedFile = file; Record("LoadSimulationFile", file); }
        public void StartSimulator() { Running = true; Record("StartSimulator"); }
        public void SetMACAdd(uint ap, string mac) { SetAP(ap, "SetMACAdd", mac); }
        public void SetSSID(uint ap, string ssid) { SetAP(ap, "SetSSID", ssid); }
        public void SetWiFiStandard(uint ap, Enum standard) { SetAP(ap, "SetWiFiStandard", standard); }
        public void SetChannelId(uint ap, uint channel) { SetAP(ap, "SetChannelId", channel); }
        public void SetSecurity(uint ap, Enum security) { SetAP(ap, "SetSecurity", security); }
        public void SetEnableAccessPoint(uint ap) { SetAP(ap, "Enabled", true); }
        public void SetDisableAccessPoint(uint ap) { SetAP(ap, "Enabled", false); }
        public void SetTransmitpower(uint ap, uint power) { SetAP(ap, "SetTransmitpower", power); }
        public void SetPathLoss(uint ap, float loss) { SetAP(ap, "SetPathLoss", loss); }
        public void SetReceiverPower(uint ap, float power) { SetAP(ap, "SetReceiverPower", power); }
    }
}
