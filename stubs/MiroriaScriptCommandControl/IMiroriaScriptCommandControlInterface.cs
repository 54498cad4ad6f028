// Stand-in for the UE script command service interface (MiroriaScriptCommandControl), reached
// by .NET remoting over HTTP: scripts run on the UE PC, services start and stop there.
namespace MiroriaScriptCommandControl
{
    public interface IMiroriaScriptCommandControlInterface
    {
        void SendScriptCommand(string command, int timeoutSeconds);
        void AbortScriptCommand();
        void StartService(string serviceName);
        void StopService(string serviceName);
        long ClientTicksCmdReceived { get; }
        long ClientTicksCmdSentToUE { get; }
    }
}
