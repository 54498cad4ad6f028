/*
 * A WCF duplex contract for chart-result clients: Register waits for a boolean reply, UnRegister
 * is one-way, and results arrive through IChartResultCallbackContract.
 */
using System.ServiceModel;
using DLTestCaseSteps.DTO;

namespace DLTestCaseSteps.ConfigurationSteps
{
    [ServiceContract(CallbackContract = typeof(IChartResultCallbackContract))]
    public interface IChartResult
    {
        [OperationContract(IsOneWay = false)]
        bool Register(string clientName);

        [OperationContract(IsOneWay = true)]
        void UnRegister(string clientName);
    }
}
