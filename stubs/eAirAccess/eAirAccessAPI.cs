// Stand-in for the E2010 network emulator's .NET API (eAirAccess.API): the root object with its
// connection, initialisation, technology and network-configuration members, as the CeAirAccess
// wrapper calls them. Properties keep what is written; actions record themselves in Calls. The
// emulator "connects" at once: Connect and InitializeWithTestConfigurationFile set Initialized.
using System;
using System.Collections.Generic;
using eAirAccessInterfaces;

namespace eAirAccess.API
{
    /// <summary>Thrown by the emulator when it is busy / when an operation fails.</summary>
    public class E_BUSY_Exception : Exception { public E_BUSY_Exception(string m) : base(m) { } }
    public class E_FAIL_Exception : Exception { public E_FAIL_Exception(string m) : base(m) { } }

    /// <summary>What the emulator was told to do, in order (name and arguments).</summary>
    public class eAACallLog : List<string>
    {
        public void Record(string name, params object[] args) { Add(name + "(" + string.Join(",", args) + ")"); }
    }

    public partial class eAirAccessAPI
    {
        public eAACallLog Calls = new eAACallLog();
        public bool Initialized { get; set; }
        public bool Connected { get; set; }
        public eAANetworkConfigEnum NetworkConfiguration { get; set; }
        public bool ForceCloseEnable { get; set; }
        public bool IsTimeSyncRuleAsMaster { get; set; }
        public int MaximumConnectionTime { get; set; }
        public string LogPath { get; private set; }
        public LogLevel LogDisplayLevel { get; private set; }
        public string TestConfigurationFile { get; private set; }
        public bool CallProcessing { get; private set; }

        public event ConnectionLossEventHandler OnInstrumentConnectionLoss;
        public event SIPMessageAvailableEventHandler OnSIPMessageAvailable;
        public event TestResultEventHandler TestResultAvailable;

        public InstrumentsNode Instruments = new InstrumentsNode();
        public LTENode LTE = new LTENode();
        public CoreNetworkNode CoreNetwork = new CoreNetworkNode();
        public UTRANNode UTRAN = new UTRANNode();
        public GERANNode GERAN = new GERANNode();
        public UENode UE = new UENode();
        public CDMANode CDMA = new CDMANode();
        public ResultsQueue ResultsQ = new ResultsQueue();
        public MessageQueue MessageQ = new MessageQueue();

        public void InitInstance() { Calls.Record("InitInstance"); }
        public void SetLogDisplayLevel(LogLevel level) { LogDisplayLevel = level; }
        public void SetLogPath(string path) { LogPath = path; }
        public void Connect() { Calls.Record("Connect"); Connected = Initialized = true; }
        public void InitializeWithTestConfigurationFile(string file) { TestConfigurationFile = file; Calls.Record("InitializeWithTestConfigurationFile", file); Connected = Initialized = true; }
        public void RecallTestConfiguration(string file) { TestConfigurationFile = file; Calls.Record("RecallTestConfiguration", file); }
        public bool IsConnected() { return Connected; }
        public bool IsConnectionInProgress() { return false; }
        public void Disconnect() { Calls.Record("Disconnect"); Connected = Initialized = false; }
        public void Close() { Calls.Record("Close", ForceCloseEnable); Connected = Initialized = false; }
        public void StartCallProcessing() { CallProcessing = true; Calls.Record("StartCallProcessing"); }
        public void StopCallProcessing() { CallProcessing = false; Calls.Record("StopCallProcessing"); }
        public void setCDMASystemTime(int year, int month, int day, int hour, int minute, int second) { Calls.Record("setCDMASystemTime", year, month, day, hour, minute, second); }
        public void OpenTestDatabase(string file) { Calls.Record("OpenTestDatabase", file); }
        public void SaveTestConfiguration(string file) { Calls.Record("SaveTestConfiguration", file); }
        public void SaveTestDatabase(string file) { Calls.Record("SaveTestDatabase", file); }
        public void ClearTestDatabase() { Calls.Record("ClearTestDatabase"); }

        /// <summary>What the emulator raises; a test raises it through these.</summary>
        public void RaiseConnectionLoss(eAAInstrumentEnum instrument) { if (OnInstrumentConnectionLoss != null) OnInstrumentConnectionLoss(instrument); }
        public void RaiseSIPMessageAvailable(int server, int instance) { if (OnSIPMessageAvailable != null) OnSIPMessageAvailable(server, instance); }
        public void RaiseTestResult(eAAResultEnum type, string xml) { if (TestResultAvailable != null) TestResultAvailable(type, xml); }
    }

    public partial class InstrumentsNode
    {
        public E2010SCollection E2010S = new E2010SCollection();
        public SR3420Node SR3420 = new SR3420Node();
    }

    public partial class E2010SCollection : List<E2010SUnit>
    {
        public bool ForceFullReboot { get; set; }
        public E2010SCollection() { Add(new E2010SUnit()); Add(new E2010SUnit()); }
    }

    public partial class E2010SUnit
    {
        public eAARFIOConfigEnum ChannelA_RFIOConfiguration { get; set; }
        public eAARFIOConfigEnum ChannelB_RFIOConfiguration { get; set; }
    }

    public partial class SR3420Node : AirAccessHSLib.AirAccessHSSR3420API
    {
        public AirAccessHSLib.AAHS_RF_MODE_ENUM RFMode { get; private set; }
        public float RFLevel { get; private set; }
        public void SetRFMode(AirAccessHSLib.AAHS_RF_MODE_ENUM mode, float level) { RFMode = mode; RFLevel = level; }
    }

    /// <summary>The UTRAN side, reached through the SR3420 (AirAccessHSLib) interfaces.</summary>
    public partial class UTRANNode
    {
        public AirAccessHSLib.IAirAccessHSRNCCollection RNC = new AirAccessHSLib.IAirAccessHSRNCCollection();
        public UTRANNASNode NAS = new UTRANNASNode();
    }
    public partial class GERANNode
    {
        public AirAccessHSLib.GERANNEBSC BSC = new AirAccessHSLib.GERANNEBSC();
        public AirAccessHSLib.IGERANNEAPI NEAPI = new AirAccessHSLib.IGERANNEAPI();
    }
    public partial class UENode
    {
        public AirAccessHSLib.AirAccessHSUEAPI UTRANInfo = new AirAccessHSLib.AirAccessHSUEAPI();
    }
}
