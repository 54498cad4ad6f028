/*
 * A one-way callback through which the service pushes a ChartResult to a client without waiting
 * for a reply.
 */
using DLTestCaseSteps.DTO;
using System.ServiceModel;

namespace DLTestCaseSteps.ConfigurationSteps
{
    public interface IChartResultCallbackContract
    {
        [OperationContract(IsOneWay = true)]
        void ChartResultCallback(ChartResult result);
    }
}
