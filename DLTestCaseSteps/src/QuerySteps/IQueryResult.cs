/*
 * A WCF duplex contract for query-result clients: Register waits for a boolean reply, UnRegister
 * is one-way, and results return through IQueryResultCallbackContract.
 */
using System.ServiceModel;
using DLTestCaseSteps.DTO;

namespace DLTestCaseSteps.QuerySteps
{
    [ServiceContract(CallbackContract = typeof(IQueryResultCallbackContract))]
    public interface IQueryResult
    {
        [OperationContract(IsOneWay = false)]
        bool Register(string clientName);

        [OperationContract(IsOneWay = true)]
        void UnRegister(string clientName);
    }
}
