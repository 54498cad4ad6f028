// Stand-in for the SR5500 channel emulator driver's real-time reporting (Miroria.WirelessChEmulator
// .RealTime): the reverse spooling manager that hands a unit's periodic reports (DEE state, loop,
// set and measured output power per channel) and PDP samples to the caller's delegates, as
// DEELogging uses it. A manager keeps what it is given; a unit reports only what a test's own
// call to SendPeriodicReport feeds it, to the managers reporting on it.
using System.Collections.Generic;

namespace Miroria.WirelessChEmulator.RealTime
{
    /// <summary>One power delay profile sample.</summary>
    public class PDPSampleObj
    {
    }

    /// <summary>One periodic report of a unit: DEE progress and the output power of channels 0 and 1.</summary>
    public class PeriodicReportingArgs
    {
        public int NumSamples { get; set; }
        public int DeeStateNum { get; set; }
        public int DeeLoopNum { get; set; }
        public double[] SetOutputPowers = new double[2];
        public double[] ChanOutputPowers = new double[2];
        public double get_SetOutputPower(int channel) { return SetOutputPowers[channel]; }
        public double get_ChanOutputPower(int channel) { return ChanOutputPowers[channel]; }
    }

    public class SR5500RevSpoolingManager
    {
        public delegate void PeriodicUpdateDelegate(PeriodicReportingArgs args);
        public delegate void PDPUpdateDelegate(int unitIndex, PDPSampleObj sample);
        public delegate void RealTimeStatusReportDelegate(string text, int index);

        public SR5500 Unit { get; private set; }
        public object Owner { get; private set; }
        public int UnitIndex { get; private set; }
        public PeriodicUpdateDelegate PeriodicUpdate { get; private set; }
        public PDPUpdateDelegate PDPUpdate { get; private set; }
        public RealTimeStatusReportDelegate StatusReport { get; private set; }
        public bool IAmActive { get; set; }
        public bool IsReporting { get; private set; }

        public SR5500RevSpoolingManager(SR5500 unit, object owner, int unitIndex, PeriodicUpdateDelegate periodicUpdate,
            PDPUpdateDelegate pdpUpdate, RealTimeStatusReportDelegate statusReport)
        {
            Unit = unit;
            Owner = owner;
            UnitIndex = unitIndex;
            PeriodicUpdate = periodicUpdate;
            PDPUpdate = pdpUpdate;
            StatusReport = statusReport;
        }

        public void StartReporting()
        {
            IsReporting = true;
            lock (Unit.Spoolers) Unit.Spoolers.Add(this);
        }

        public void StopReporting()
        {
            IsReporting = false;
            lock (Unit.Spoolers) Unit.Spoolers.Remove(this);
        }
    }
}

namespace Miroria.WirelessChEmulator
{
    public partial class SR5500
    {
        /// <summary>The spooling managers reporting on this unit.</summary>
        public readonly List<RealTime.SR5500RevSpoolingManager> Spoolers = new List<RealTime.SR5500RevSpoolingManager>();

        /// <summary>Hands one periodic report to the managers reporting on this unit.</summary>
        public void SendPeriodicReport(RealTime.PeriodicReportingArgs args)
        {
            RealTime.SR5500RevSpoolingManager[] spoolers;
            lock (Spoolers) spoolers = Spoolers.ToArray();
            foreach (RealTime.SR5500RevSpoolingManager s in spoolers)
                s.PeriodicUpdate(args);
        }
    }
}
