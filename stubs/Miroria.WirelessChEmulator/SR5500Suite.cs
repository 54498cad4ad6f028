// Stand-in for the SR5500 wireless channel emulator driver (Miroria.WirelessChEmulator): the
// suite of units, their channels and paths, DEE and emulation state, as SR5500ChannelEmulator
// drives them. Every object keeps what is written to it; AutoSet sets the output level to the
// input level, as the real unit levels its channel.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Miroria.WirelessChEmulator
{
    public enum ModulationType { None, Rayleigh, Rician }
    public enum FadingSpectrumShapeType { Rayleigh, Flat }
    public enum DelayModeType { Fixed, Sinusoidal, ExponentialDist }
    public enum FreqShiftModeType { None, HST }
    public enum InterfererModeType { None, AWGN }
    public enum ChannelConfigurationType { Single, Dual }
    public enum ChanInputSourceType { RF_IN, RF_IN2, U_DIG, U_DIG2 }
    public enum ChanOutputSinkType { RF_OUT, RF_OUT2, U_DIG, U_DIG2 }
    public enum ClockRateType { Rate1, Rate2_61_44MHz }
    public enum PortType { Inactive, RF_IN_RF, RF_IN2_RF, RF_OUT_RF, RF_OUT2_RF, U_DIG, U_DIG2 }
    public enum SuiteConnectionStateType { Disconnected, Connected }
    public enum SuiteEmulationStateType { SuiteEmulationStateIdle, Playing, Paused, Stopped }
    public enum DEETriggerModeType { SUITE_DEE_TRIGGER_MODE_IMMEDIATE, DEETriggerEveryFrame }
    public enum MeasurementModeType { Continuous, Triggered }

    public partial class DriverFunction
    {
        public partial class DEECompileProgressEventArgs : EventArgs { public int PercentComplete; }
        public class AutosetProgressEventArgs : EventArgs { public string Message; public double PercentComplete; }
    }
    public delegate void DEECompileProgressChangeHandler(object sender, DriverFunction.DEECompileProgressEventArgs e);
    public delegate void AutosetProgressChangeHandler(object sender, DriverFunction.AutosetProgressEventArgs e);

    public partial class SR5500Suite
    {
        readonly List<SR5500> units = new List<SR5500>();
        public int NumUnits { get { return units.Count; } }
        public SuiteConnectionStateType SuiteConnectionState { get; private set; }
        public SuiteDEEObj SuiteDEE = new SuiteDEEObj();
        public SuiteEmulationObj SuiteEmulation = new SuiteEmulationObj();
        public bool Synced { get; private set; }

        public void AddUnit() { units.Add(new SR5500()); }
        public void ClearUnits() { units.Clear(); }
        public SR5500 get_Unit(int index) { return units[index]; }
        public void Sync() { Synced = true; }
        public void SuiteConnect() { SuiteConnectionState = SuiteConnectionStateType.Connected; foreach (SR5500 u in units) u.Comm.IsConnected = true; }
        public void SuiteDisconnect() { SuiteConnectionState = SuiteConnectionStateType.Disconnected; foreach (SR5500 u in units) u.Comm.IsConnected = false; }
    }

    public partial class SuiteDEEObj
    {
        public DEETriggerModeType TriggerMode { get; private set; }
        public bool Enabled { get; private set; }
        public void SetSuiteDEETriggerMode(DEETriggerModeType mode) { TriggerMode = mode; }
        public void SuiteEnableDEE() { Enabled = true; }
        public void SuiteDisableDEE() { Enabled = false; }
    }

    public partial class SuiteEmulationObj
    {
        public SuiteEmulationStateType SuiteEmulationState { get; set; } = SuiteEmulationStateType.SuiteEmulationStateIdle;
        public void SuitePlay() { SuiteEmulationState = SuiteEmulationStateType.Playing; }
        public void SuitePause() { SuiteEmulationState = SuiteEmulationStateType.Paused; }
        public void SuiteStop() { SuiteEmulationState = SuiteEmulationStateType.Stopped; }
    }

    /// <summary>One SR5500 unit.</summary>
    public partial class SR5500
    {
        readonly List<ChannelObj> channels = new List<ChannelObj>();
        public ChannelConfigurationType ChannelConfiguration { get; set; }
        public ChannelConfigurationAndRoutingStruct ChannelConfigurationAndRouting { get; set; }
        public ClockRateType ClockRate { get; set; }
        public CommObj Comm = new CommObj();
        public DriverDEE DEE = new DriverDEE();
        public OperationObj Operation = new OperationObj();
        public bool ShouldConnectOnError { get; set; }
        public event AutosetProgressChangeHandler OnAutosetProgressChange;
        public string FrontPanel { get; private set; }

        public SR5500() { ClearChannels(); }
        public void ClearChannels()
        {
            channels.Clear();
            int n = ChannelConfiguration == ChannelConfigurationType.Dual ? 2 : 1;
            for (int i = 0; i < n; i++) channels.Add(new ChannelObj());
        }
        public void AddChannel(ChanInputSourceType input, ChanOutputSinkType output, int paths) { channels.Add(new ChannelObj(paths)); }
        public ChannelObj get_Channel(int index)
        {
            while (channels.Count <= index) channels.Add(new ChannelObj());
            return channels[index];
        }
        public void LaunchAPIFrontPanel(string name) { FrontPanel = name; }
        public InstrOptionsObj InstrOptions = new InstrOptionsObj();
        public List<string> SentCommands = new List<string>();
        /// <summary>Sends a raw command to the unit; the reply is the command echoed back.</summary>
        public string EnqueueAndSendCmd(string command) { SentCommands.Add(command); return command; }
    }

    public partial class InstrOptionsObj
    {
        public bool IsUDIGAvailable { get; set; }
    }

    public partial class CommObj
    {
        public string IPAddress { get; set; }
        public bool IsCommTraceEnabled { get; set; }
        public bool IsConnected { get; set; }
        public TraceListener Listener { get; set; }
    }

    public partial class OperationObj
    {
        public bool IsDriverTraceEnabled { get; set; }
        public bool IsOverloadTraceEnabled { get; set; }
        public Framework.MiroriaTraceListener Listener { get; set; }
    }

    public partial class DriverDEE
    {
        public bool IsEnabled { get; set; }
        public bool NeedsCompilation { get; set; }
        public string SSXFile { get; set; }
        public event DEECompileProgressChangeHandler OnDEECompileProgressChange;
        public void StartCompile(bool wait) { NeedsCompilation = false; if (OnDEECompileProgressChange != null) OnDEECompileProgressChange(this, CompileProgress); }
    }

    public partial class ChannelConfigurationAndRoutingStruct
    {
        public ChannelConfigurationType channelConfig { get; set; }
        public PortType CH0Input { get; set; }
        public PortType CH1Input { get; set; }
        public PortType CH0Output { get; set; }
        public PortType CH1Output { get; set; }
        public PortType CH0ExtCrossPathInput { get; set; }
        public PortType CH1ExtCrossPathInput { get; set; }
        public PortType CH0LoopbackInput { get; set; }
        public PortType CH1LoopbackInput { get; set; }
        public PortType CH0LoopbackOutput { get; set; }
        public PortType CH1LoopbackOutput { get; set; }
    }

    public partial class ChannelObj
    {
        readonly List<PathObj> paths = new List<PathObj>();
        readonly Dictionary<int, double> mimoH = new Dictionary<int, double>();
        readonly Dictionary<int, bool> mimoHEnabled = new Dictionary<int, bool>();
        public ChannelObj() : this(24) { }
        public ChannelObj(int pathCount) { for (int i = 0; i < pathCount; i++) paths.Add(new PathObj()); }

        public double CarrierFrequency { get; set; }
        public double ChanCrestFactor { get; set; }
        public double ChanInputLevel { get; set; }
        public double ChanOutputLevel { get; set; }
        public double CurrMeasInputLevel { get { return ChanInputLevel; } }
        public double CurrMeasOutputLevel { get { return ChanOutputLevel; } }
        public DriverInterferer Interferer = new DriverInterferer();
        public bool IsByPassed { get; set; }
        public bool IsOutputEnabled { get; set; }
        public MeasurementModeType MeasMode { get; set; }
        public int MeasNumAveragesExponent { get; set; }
        public double MeasTrigThreshold { get; set; }
        public double OutputLevelOffset { get; set; }
        public double ReceiverBandwidth { get; set; }
        public bool AutoSetInProgress { get; private set; }

        public PathObj get_Path(int index) { return paths[index]; }
        public double get_MIMO_h(int index) { double v; mimoH.TryGetValue(index, out v); return v; }
        public void set_MIMO_h(int index, double value) { mimoH[index] = value; }
        public void set_MIMO_hEnabled(int index, bool enabled) { mimoHEnabled[index] = enabled; }
        public void AutoSet() { ChanOutputLevel = ChanInputLevel; }
        public void BeginAutoSet() { AutoSetInProgress = true; ChanOutputLevel = ChanInputLevel; }
        public void CancelAutoSet() { AutoSetInProgress = false; }
    }

    public partial class DriverInterferer
    {
        public double Bandwidth { get; set; }
        public double CToIRatio { get; set; }
        public InterfererModeType Mode { get; set; }
    }

    public partial class PathObj
    {
        public double Delay { get; set; }
        public DelayModeType DelayMode { get; set; }
        public double DelayOscAmpl { get; set; }
        public double DelayOscFreq { get; set; }
        public double FadingDoppVelocity { get; set; }
        public double FadingFreqShift { get; set; }
        public double FadingLOSAOA { get; set; }
        public double FadingPhaseShift { get; set; }
        public double FadingRicianK { get; set; }
        public FadingSpectrumShapeType FadingSpectrumShape { get; set; }
        public FreqShiftModeType FreqShiftMode { get; set; }
        public double HSTDmin { get; set; }
        public double HSTDs { get; set; }
        public double HSTVelocity { get; set; }
        public double HSTfd { get; set; }
        public bool IsEnabled { get; set; }
        public bool IsLNEnabled { get; set; }
        public double LNRate { get; set; }
        public double LNStdDev { get; set; }
        public ModulationType ModType { get; set; }
        public double RelPathLoss { get; set; }
    }
}

namespace Miroria.WirelessChEmulator.Framework
{
    /// <summary>The driver's trace listener (file, time stamps, console echo).</summary>
    public class MiroriaTraceListener : TextWriterTraceListener
    {
        public bool ReportTime { get; set; }
        public bool ReportToConsole { get; set; }
        public TraceLevel Level { get; private set; }
        public MiroriaTraceListener(string name, System.IO.TextWriter writer, TraceLevel level) : base(writer, name) { Level = level; }
    }
}
