/*
 * Declares the calls through which transmissions, session messages, annotations and per-message
 * counts are fed to a chart.
 */
namespace DLTestCaseSteps.ConfigurationSteps
{
    public interface IChartAction
    {
        void AddTransmission(string messageName);
        void AddSessionMessageWithTimeStamp(string timeStamp, string messageName, string description);
        void AddSessionMessage(string messageName, string description);
        void AddSessionFirstMessage(string messageName);
        void AddAnnotation(string description);
        void UpdateCount(string messageName, int count);
    }
}
