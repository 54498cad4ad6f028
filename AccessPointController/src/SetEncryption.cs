/*
 * Selects the WLAN on the access point that matches a requested encryption type, choosing a
 * handler by the configured model. Only the AIR_CAP3702E_A_K9 model has a handler; for any other
 * model Mode does nothing. The handler opens an APController from the stored username, password,
 * IP and port, selects a WLAN and disposes the controller. Exceptions are not caught here and
 * reach the caller.
 */
using System;

namespace AccessPointController
{
    public class SetEncryption
    {
        #region Methods

        public static void Mode(EncryptionType Type)
        {
            switch (AccessPointSettings.Model)
            {
                case AccessPointType.AIR_CAP3702E_A_K9:
                    ProcessCisco3702e(Type);
                    break;
            }
        }

        private static void ProcessCisco3702e(EncryptionType Type)
        {
            Debug.WriteTrace("EncryptionType - ProcessCisco3702e()");
            using (APController ApCtrl = new APController(AccessPointSettings.Username,
                                                          AccessPointSettings.Password,
                                                          AccessPointSettings.IP,
                                                          AccessPointSettings.Port))
            {
                // WPA2 selects WLAN 1, WEP selects 2 and None selects 3, each with WMM allowed.
                // Any other value makes no SelectWLAN call, although the controller is still
                // created and disposed.
                switch (Type)
                {
                    case EncryptionType.WPA2:
                        ApCtrl.SelectWLAN(1, WmmType.Allowed);
                        break;
                    case EncryptionType.WEP:
                        ApCtrl.SelectWLAN(2, WmmType.Allowed);
                        break;
                    case EncryptionType.None:
                        ApCtrl.SelectWLAN(3, WmmType.Allowed);
                        break;
                    default:
                        break;
                }
            }
        }
        #endregion
    }
}
