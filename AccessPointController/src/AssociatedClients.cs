/*
 * Returns the summary of clients associated with the configured access point, or null. Get
 * dispatches on AccessPointSettings.Model, and only the AIR_CAP3702E_A_K9 model has a handler.
 * That handler builds an APController from the stored settings, asks it for the client summary and
 * disposes the controller when the using block ends. Any other model yields null, so callers must
 * check the result.
 */
using System;

namespace AccessPointController
{
    public class AssociatedClients
    {
        #region Methods
        public static ResponseClientSummary Get()
        {
            ResponseClientSummary client = null;
            switch (AccessPointSettings.Model)
            {
                case AccessPointType.AIR_CAP3702E_A_K9:
                    client = ProcessCisco3702e();
                    break;
            }
            return client;
        }

        private static ResponseClientSummary ProcessCisco3702e()
        {
            Debug.WriteTrace("GetAssoicatedClients - ProcessCisco3702e()");
            ResponseClientSummary client = null;
            using (APController ApCtrl = new APController(AccessPointSettings.Username,
                                                          AccessPointSettings.Password,
                                                          AccessPointSettings.IP,
                                                          AccessPointSettings.Port,
                                                          AccessPointSettings.Name))
            {
                // Only GetClientSummary is guarded: its exceptions are logged and leave the result
                // null. An exception thrown by the APController constructor reaches the caller
                // instead.
                try
                {
                    client = ApCtrl.GetClientSummary();
                }
                catch (Exception ex)
                {
                    Debug.WriteException(ex, "GetAssoicatedClients - ProcessCisco3702e()");
                }
            }
            return client;
        }
        #endregion
    }
}
