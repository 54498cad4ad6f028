// Stand-in for the E2010 network emulator's RRC measurement configuration of an eNodeB
// (eAirAccess.API): the list of measurement reports with their report and measurement-object
// parameters, the gap and quantity settings. Everything written is kept, to be read back.
using System;
using System.Collections.Generic;
using eAirAccessInterfaces;

namespace eAirAccess.API
{
    public partial class eNodeBNode
    {
        public MeasurementReportList MeasurementReport = new MeasurementReportList();
    }

    public partial class MeasurementReportItem
    {
        public Enum Technology, Trigger;
        public object TriggerType;
        public int MeasObjectIndex;
        public object RadioAccessTechnology, ReportQuantity, ReportAmount, ReportInterval, Hysteresis, TimeToTrigger;
        /// <summary>Every parameter set, by "enum member#occurrence".</summary>
        public Dictionary<string, string> Parameters = new Dictionary<string, string>();

        public void SetReportParam(Enum param, object value) { Parameters[param.ToString()] = Convert.ToString(value); }
        public void SetEUTRAMeasurementParam(Enum param, int occurrence, object value) { Parameters[param + "#" + occurrence] = Convert.ToString(value); }
        public void SetUTRAMeasurementParam(Enum param, int occurrence, object value) { Parameters[param + "#" + occurrence] = Convert.ToString(value); }
        public void SetGERANMeasurementParam(Enum param, int occurrence, object value) { Parameters[param + "#" + occurrence] = Convert.ToString(value); }
        public void SetCDMAMeasurementParam(Enum param, int occurrence, object value) { Parameters[param + "#" + occurrence] = Convert.ToString(value); }
    }

    public partial class MeasurementReportList : List<MeasurementReportItem>
    {
        public eAACallLog Calls = new eAACallLog();
        public bool Enabled { get; set; }
        public bool CustomizedMeasConfigEnabled { get; set; }
        public string PERString { get; set; }
        public object MeasurementGapPattern { get; set; }
        public object GapOffset { get; set; }
        public object QuantityConfigEUTRA { get; set; }

        public void Add(Enum technology, Enum trigger) { Add(new MeasurementReportItem { Technology = technology, Trigger = trigger }); }
        public void RemoveAll() { Clear(); }
        public void RemoveLast() { if (Count > 0) RemoveAt(Count - 1); }
        public void ApplyMeasurementConfig() { Calls.Record("ApplyMeasurementConfig", Count); }
        public void SetMeasQuantityParamEUTRA(object quantity, object filterCoefficientRSRP, object filterCoefficientRSRQ) { QuantityConfigEUTRA = quantity; Calls.Record("SetMeasQuantityParamEUTRA", quantity, filterCoefficientRSRP, filterCoefficientRSRQ); }
        public void SetMeasGapConfiguration(bool a, bool b, bool c, object gapPattern, object gapOffset) { MeasurementGapPattern = gapPattern; GapOffset = gapOffset; Calls.Record("SetMeasGapConfiguration", a, b, c, gapPattern, gapOffset); }
    }
}
