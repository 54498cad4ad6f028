// Stand-in for the GPS/GNSS simulator driver (Miroria.Drivers.GPSSimulator): the scenario,
// file, power level, satellite status, location and run members the SS.Location.GNSS steps
// call. Each call is recorded in Calls; power levels are kept per vehicle and channel (the
// by-channel calls without a system are the GPS system's), as set, in dBm.
using System;
using System.Collections.Generic;
using SIMGENDRVLib;

namespace Miroria.Drivers.GPSSimulator
{
    public partial class GPSSimulator
    {
        public List<string> Calls = new List<string>();
        public Dictionary<string, float> PowerLevels = new Dictionary<string, float>();
        public Dictionary<string, bool> EnabledFiles = new Dictionary<string, bool>();
        public bool AdvanceAcquisitionAssistance { get; set; }
        public bool GPBEnabled { get; private set; }
        public float RFOffset { get; set; }
        public float VehicleSpeed { get; set; }
        public int TriggerMode { get; private set; }

        private void Record(string name, params object[] args) { Calls.Add(name + "(" + string.Join(",", args) + ")"); }

        public void LoadScenario(string file) { Status = SimStatusType.scenarioInMemory; Record("LoadScenario", file); }
        public void LoadUmtFile(string type, string file) { Record("LoadUmtFile", type, file); }
        public void LoadImuFile(string file, string objId, short aidingIndex) { Record("LoadImuFile", file, objId, aidingIndex); }
        public void LoadYumaFile(string file, short rollOverWeek, string network) { Record("LoadYumaFile", file, rollOverWeek, network); }
        public void EnableFile(Option option, string file, ObjectType type, short index) { EnabledFiles[type + ":" + file] = option == Option.Immediate || option == Option.CompleteLoad; Record("EnableFile", option, file, type, index); }
        public void IsFileEnabled(string file, ObjectType type, short index, ref string enabled) { bool on; enabled = EnabledFiles.TryGetValue(type + ":" + file, out on) && on ? "yes" : "no"; }
        public void SetSystemTimeDuration(string date, string time, string duration) { Record("SetSystemTimeDuration", date, time, duration); }
        public void SetPowerLevelByChannel(VehicleType vehicle, short channel, float level) { PowerLevels[vehicle + ":" + SatSystemType.GPS + ":" + channel] = level; Record("SetPowerLevelByChannel", vehicle, channel, level); }
        /// <summary>The channel's level relative to -130 dBm (as ConfigureSetAllSatellitePowerLevelOffset reads it).</summary>
        public void GetPowerLevelByChannel(VehicleType vehicle, short channel, ref float level, ref short active)
        {
            active = (short)(PowerLevels.TryGetValue(vehicle + ":" + SatSystemType.GPS + ":" + channel, out level) ? 1 : 0);
            if (active == 1) level += 130;
        }
        public void SetPowerLevelByChannelEx(VehicleType vehicle, short channel, float level, SatSystemType system) { PowerLevels[vehicle + ":" + system + ":" + channel] = level; Record("SetPowerLevelByChannelEx", vehicle, channel, level, system); }
        public void SetPowerLevelEx(VehicleType vehicle, short satellite, float level, SatSystemType system) { PowerLevels[vehicle + ":" + system + ":sat" + satellite] = level; Record("SetPowerLevelEx", vehicle, satellite, level, system); }
        public void GetPowerLevelEx(VehicleType vehicle, short satellite, out float level, SatSystemType system) { PowerLevels.TryGetValue(vehicle + ":" + system + ":sat" + satellite, out level); }
        public void SetSatelliteStatusByChannelEx(VehicleType vehicle, short channel, short status, short multipath, SatSystemType system) { Record("SetSatelliteStatusByChannelEx", vehicle, channel, status, multipath, system); }
        public void SetSatelliteStatusEx(VehicleType vehicle, short satellite, short status, short multipath, SatSystemType system) { Record("SetSatelliteStatusEx", vehicle, satellite, status, multipath, system); }
        public void SetLocation(VehicleType vehicle, double latitude, double longitude, double altitude) { Record("SetLocation", vehicle, latitude, longitude, altitude); }
        public void GetVehicleSpeed(VehicleType vehicle, ref float speed) { speed = VehicleSpeed; }
        public void InitAssistanceData(double latitude, double longitude, double altitude, double uncertainty) { Record("InitAssistanceData", latitude, longitude, altitude, uncertainty); }
        public void EnableGPB() { GPBEnabled = true; Record("EnableGPB"); }
        public void DisableGPB() { GPBEnabled = false; Record("DisableGPB"); }
        public void UpdUserSettings(string settings) { Record("UpdUserSettings", settings); }
        public void GetRFOffset(out float offset) { offset = RFOffset; }
        public void Trigger(int mode) { TriggerMode = mode; Record("Trigger", mode); }
        public void Run() { Status = SimStatusType.scenarioRunning; Record("Run"); }
        public void Run(SimStatusType status, bool wait) { Status = status; Record("Run", status, wait); }
    }
}
