// Stand-in for the SimGEN simulator's COM driver library (SIMGENDRVLib interop): the connection
// and simulation states the GPS simulator driver reports.
namespace SIMGENDRVLib
{
    public enum ConnectionStatus { NOT_CONNECTED, CONNECTED }
    public enum SimStatusType { INIT, CW, SCEN_START, RUNNING, scenarioFileNotLoaded, scenarioInMemory, scenarioRunning }
}
