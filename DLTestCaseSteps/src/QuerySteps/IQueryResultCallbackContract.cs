/*
 * A one-way callback through which a client receives a list of QueryResultList objects from the
 * service.
 */
using System.Collections.Generic;
using DLTestCaseSteps.DTO;
using System.ServiceModel;

namespace DLTestCaseSteps.QuerySteps
{
    public interface IQueryResultCallbackContract
    {
        [OperationContract(IsOneWay = true)]
        void QueryResultCallback(List<QueryResultList> result);
    }
}
