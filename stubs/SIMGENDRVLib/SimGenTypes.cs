// Stand-in for the SimGEN simulator's COM driver library (SIMGENDRVLib interop): the connection
// and simulation states the GPS simulator driver reports. The callers name a running scenario
// SCEN_START, RUNNING and scenarioRunning: one state.
namespace SIMGENDRVLib
{
    public enum ConnectionStatus { NOT_CONNECTED, CONNECTED }
    public enum SimStatusType { INIT, CW, SCEN_START, RUNNING = SCEN_START, scenarioRunning = SCEN_START, scenarioFileNotLoaded, scenarioInMemory }
}
