/*
 * Keeps a table of duplex clients for chart results, keyed by client name, in the shared
 * ChartService.Service.Callbacks dictionary. Register stores the caller's callback channel under
 * its name, and UnRegister removes that entry. Register must run inside a service operation,
 * because it reads the channel from OperationContext.Current. The service runs as a single
 * instance that handles one call at a time, yet both methods still lock the shared dictionary
 * around each read and write.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using DLTestCaseSteps.DTO;
using System.Windows.Forms;
using System.Timers;

namespace DLTestCaseSteps.ConfigurationSteps
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Single)]
    public class ChartResultService : IChartResult
    {
        #region IChartResult Members

        public bool Register(string clientName)
        {
            IChartResultCallbackContract callback = OperationContext.Current.GetCallbackChannel<IChartResultCallbackContract>();

            // Callbacks is locked as CallBackToClients locks it while it walks the table.
            lock (ChartService.Service.Callbacks)
            {
                if (!ChartService.Service.Callbacks.ContainsKey(clientName))
                {
                    ChartService.Service.Callbacks.Add(clientName, callback);
                    return true;
                }
                else
                {
                    // A repeated name replaces the stored channel with the new caller's channel
                    // and returns false, so true means the name was not registered before.
                    ChartService.Service.Callbacks[clientName] = callback;
                    return false;
                }
            }
        }

        public void UnRegister(string clientName)
        {
            IChartResultCallbackContract callback = OperationContext.Current.GetCallbackChannel<IChartResultCallbackContract>();
            lock (ChartService.Service.Callbacks)
            {
                // An unknown name is ignored, so unregistering twice does no harm.
                if (ChartService.Service.Callbacks.ContainsKey(clientName))
                {
                    ChartService.Service.Callbacks.Remove(clientName);
                }
            }
        }
        #endregion
    }
}
