// Stand-in for the data client front panel (DataClientFrontPan): the control that runs data
// calls, pings, transfers and shell commands between the UE laptop and the application server.
// It keeps every setting written to it and records what it is asked to do in Calls; a data call
// is active between BeginDataCall and EndDataCall, and a continuous transfer between its Begin
// and End calls. Results the network would produce (throughput, ping times, errors) are what a
// test puts into Results.
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DataClientFrontPan
{
    public class IMiroriaDataClient
    {
        public enum IPAddressType { IPv4, IPv6 }
    }

    public partial class DataClientManager
    {
        public DataClient Client { get; private set; }
        public DataClient CreateDataClient() { return Client = new DataClient(); }
        public void InitializeDataClient() { if (Client != null) Client.Initialized = true; }
        public void DestroyDataClient() { if (Client != null) { Client.Dispose(); Client = null; } }
    }

    public partial class DataClient : Control
    {
        public List<string> Calls = new List<string>();
        public Dictionary<string, object> Results = new Dictionary<string, object>();
        public bool Initialized { get; set; }
        bool callActive, transferActive;

        T Result<T>(string name) { object v; return Results.TryGetValue(name, out v) ? (T)v : default(T); }
        void Record(string name, params object[] args) { Calls.Add(name + "(" + string.Join(",", args) + ")"); }

        public string ConnectionVerificationType { get; set; }
        public int ConnectionVerificationDelay { get; set; }
        public bool FTPPassiveMode { get; set; }
        public int ConnectionMode { get; set; }
        public string DeviceInterfaceNameForNIC { get; set; }
        public string DeviceInterfaceNameForICS { get; set; }
        public int TransferDirection { get; set; }
        public int FwdTransferTime { get; set; }
        public int RevTransferTime { get; set; }
        public int FwdProtocol { get; set; }
        public int RevProtocol { get; set; }
        public bool IsUDPAdaptive { get; set; }
        public object DownlinkRate { get; set; }
        public object UplinkRate { get; set; }
        public string ServerIPAddress { get; set; }
        public string ServerIPAddressv6 { get; set; }
        public string ClientIPAddress { get; set; }
        public object ContinuousPingFreq { get; set; }
        public bool ContinuousPing { get; set; }
        public bool NoDataTransferCheck { get; set; }
        public string DownloadFilePathname { get; set; }
        public object NetworkMask { get; set; }
        public object NetworkMaskv6 { get; set; }
        public object UseUEIPAsGateway { get; set; }
        public object InternalTransferBufferSize { get; set; }
        public object SocketBufferSize { get; set; }
        public object ClientLaptopFTPTxSocketBufferSize { get; set; }
        public object ClientLaptopFTPRxSocketBufferSize { get; set; }
        public object ClientLaptopFTPTxPacketSize { get; set; }
        public object ClientLaptopFTPRxPacketSize { get; set; }
        public object ClientLaptopUDPTxSocketBufferSize { get; set; }
        public object ClientLaptopUDPRxSocketBufferSize { get; set; }
        public object ClientLaptopUDPTxPacketSize { get; set; }
        public object ClientLaptopUDPRxPacketSize { get; set; }
        public object AppServerFTPTxSocketBufferSize { get; set; }
        public object AppServerFTPRxSocketBufferSize { get; set; }
        public object AppServerFTPTxPacketSize { get; set; }
        public object AppServerFTPRxPacketSize { get; set; }
        public object AppServerUDPTxSocketBufferSize { get; set; }
        public object AppServerUDPRxSocketBufferSize { get; set; }
        public object AppServerUDPTxPacketSize { get; set; }
        public object AppServerUDPRxPacketSize { get; set; }
        public object SocketWindowSize { get; set; }
        public object FileVerification { get; set; }
        public object HTTPTransferVerification { get; set; }
        public object FTPTransferVerification { get; set; }
        public object UDPTransferVerification { get; set; }
        public object LogThroughputFreq { get; set; }
        public object UEIPAddress { get; set; }
        public object UEIPAddressv6 { get; set; }
        public int IPAddressType { get; set; }
        public int InterfaceIdentificationMethod { get; set; }
        public string DialUpConnection { get; set; }
        public bool GetBiDirectionalTransferStatistics<T1, T2, T3, T4, T5, T6, T7, T8>(ref T1 a1, ref T2 a2, ref T3 a3, ref T4 a4, ref T5 a5, ref T6 a6, ref T7 a7, ref T8 a8)
        {
            a1 = Result<T1>("BytesSent"); a2 = Result<T2>("BytesReceived"); a3 = Result<T3>("DownloadBytesRemaining"); a4 = Result<T4>("UploadBytesRemaining");
            a5 = Result<T5>("DownloadSeconds"); a6 = Result<T6>("UploadSeconds"); a7 = Result<T7>("FwdThroughput"); a8 = Result<T8>("RevThroughput");
            return true;
        }
        public string UploadFilePathname { get; set; }

        public string GetDataClientVersionOnClient() { return Result<string>("VersionOnClient") ?? Version; }
        public string GetDataClientVersionOnController() { return Result<string>("VersionOnController") ?? Version; }
        public string GetDataClientVersionOnServer() { return Result<string>("VersionOnServer") ?? Version; }
        public void CheckMTUSizeOnServer() { Record("CheckMTUSizeOnServer"); }
        public void EnsureIdleState() { transferActive = false; Record("EnsureIdleState"); }
        public bool BeginDataCall<T>(ref T ipAddress) { callActive = true; ipAddress = Result<T>("UEIPAddress"); Record("BeginDataCall"); return true; }
        public void EndDataCall() { callActive = false; Record("EndDataCall"); }
        public bool IsConnectionActive() { return callActive; }
        public bool SinglePing<T1, T2, T3>(T1 delay, T2 dataLength, ref T3 rtt) { Record("SinglePing", delay, dataLength); rtt = Result<T3>("RTT"); return callActive; }
        public bool SinglePingEx<T1, T2, T3, T4>(T1 direction, T2 delay, T3 dataLength, ref T4 rtt) { Record("SinglePingEx", direction, delay, dataLength); rtt = Result<T4>("RTT"); return callActive; }
        public bool SinglePingEx<T1, T2, T3, T4>(T1 direction, T2 delay, T3 dataLength, ref T4 rtt, IMiroriaDataClient.IPAddressType type) { Record("SinglePingEx", direction, delay, dataLength, type); rtt = Result<T4>("RTT"); return callActive; }
        public bool SinglePingThreadSafe<T1, T2, T3, T4>(T1 direction, T2 delay, T3 dataLength, ref T4 rtt) { return SinglePingEx(direction, delay, dataLength, ref rtt); }

        void Transfer(string name, bool continuous) { Record(name); transferActive = continuous; }
        public void BeginContinuousBiDirectionalTransfer() { Transfer("BeginContinuousBiDirectionalTransfer", true); }
        public void BeginContinuousDownloadTransfer() { Transfer("BeginContinuousDownloadTransfer", true); }
        public void BeginContinuousUploadTransfer() { Transfer("BeginContinuousUploadTransfer", true); }
        public void BiDirectionalTransfer() { Transfer("BiDirectionalTransfer", false); }
        public void DownloadTransfer() { Transfer("DownloadTransfer", false); }
        public void UploadTransfer() { Transfer("UploadTransfer", false); }
        public void EndContinuousTransfer() { Transfer("EndContinuousTransfer", false); }
        public void EndTransfer() { Transfer("EndTransfer", false); }
        public bool IsTransferInProgress() { return transferActive; }
        public bool ValidateLastTransfer() { return Result<bool>("LastTransferValid"); }
        public bool GetFwdTransferInProgress() { return transferActive; }
        public bool GetRevTranferInProgress() { return transferActive; }
        public void EnableTransferLogging(string downloadLog, string uploadLog) { Record("EnableTransferLogging", downloadLog, uploadLog); }
        public void DisableTransferLogging() { Record("DisableTransferLogging"); }

        public void ExecuteShellCommandOnClient<T>(string command, T timeout) { Record("ExecuteShellCommandOnClient", command, timeout); }
        public void ExecuteShellCommandOnClient<T, R>(string command, T timeout, ref R response) { ExecuteShellCommandOnClient(command, timeout); response = Result<R>("ShellResponse"); }
        public void ExecuteShellCommandOnServer<T>(string command, T timeout) { Record("ExecuteShellCommandOnServer", command, timeout); }
        public void ExecuteShellCommandOnServer<T, R>(string command, T timeout, ref R response) { ExecuteShellCommandOnServer(command, timeout); response = Result<R>("ShellResponse"); }
        public void ExecuteShellCommand<T>(string command, T timeout) { Record("ExecuteShellCommand", command, timeout); }
        public void ExecuteShellCommand<T, R>(string command, T timeout, ref R response) { ExecuteShellCommand(command, timeout); response = Result<R>("ShellResponse"); }

        public long GetMTUSize() { return Result<long>("MTUSize"); }
        public double GetFwdInstThroughput() { return Result<double>("FwdThroughput"); }
        public double GetRevInstThroughput() { return Result<double>("RevThroughput"); }
        public bool GetFTPBiDirectionalTransferThroughput<T1, T2>(ref T1 download, ref T2 upload) { download = Result<T1>("FwdThroughput"); upload = Result<T2>("RevThroughput"); return true; }
        public bool GetDownloadTransferStatistics<T1, T2, T3, T4>(ref T1 bytesReceived, ref T2 bytesRemaining, ref T3 seconds, ref T4 throughput) { bytesReceived = Result<T1>("BytesReceived"); bytesRemaining = Result<T2>("BytesRemaining"); seconds = Result<T3>("Seconds"); throughput = Result<T4>("FwdThroughput"); return true; }
        public bool GetUploadTransferStatistics<T1, T2, T3, T4>(ref T1 bytesSent, ref T2 bytesRemaining, ref T3 seconds, ref T4 throughput) { bytesSent = Result<T1>("BytesSent"); bytesRemaining = Result<T2>("BytesRemaining"); seconds = Result<T3>("Seconds"); throughput = Result<T4>("RevThroughput"); return true; }
        public void GetLastFwdError<T1, T2>(ref T1 error, ref T2 hresult) { error = Result<T1>("FwdError"); hresult = Result<T2>("FwdHResult"); }
        public void GetLastRevError<T1, T2>(ref T1 error, ref T2 hresult) { error = Result<T1>("RevError"); hresult = Result<T2>("RevHResult"); }
        public void LoadConfigurationFile(string file) { Record("LoadConfigurationFile", file); }
        public void SaveRemoteLog(string file) { Record("SaveRemoteLog", file); }
        public bool AddStaticRouteForAppServer() { Record("AddStaticRouteForAppServer"); return true; }
        public bool DeleteStaticRouteForAppServer() { Record("DeleteStaticRouteForAppServer"); return true; }
        public void PrintRouteTable() { Record("PrintRouteTable"); }
        public bool IsRemotingActive() { return Initialized; }
    }
}
