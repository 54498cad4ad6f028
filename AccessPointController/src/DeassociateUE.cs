/*
 * Removes the configured client from the access point. Invoke opens an APController with the
 * credentials and address held in AccessPointSettings, reads the client summary, and sends a
 * deassociate command for each entry whose MAC equals AccessPointSettings.ClientMAC. If no entry
 * matches, the error fields are set but the step still returns Pass. Exceptions are recorded,
 * logged and rethrown, so callers such as ConnectionSwitchOnTest receive them.
 */
using System;
using System.ComponentModel;
using DevelopmentLibraryServices;



namespace AccessPointController
{
    class DeassociateUE : BaseActionStep
    {

        //##################################################################################################################
        //###   PROPERTIES
        //##################################################################################################################

        private bool _error = false;
        [Category("1. Error Info"), Description("Indicates if an error has occured.")]
        [PropertyOrder(200)]
        [DisplayName("Error Status")]
        public bool Error
        {
            get
            {
                return _error;
            }
        }

        [Category("1. Error Info"), Description("Contains the error description.")]
        [PropertyOrder(100)]
        [DisplayName("Error Description")]
        public string ErrorDescription
        {
            get
            {
                return _errorDescription;
            }
        }

        private string _errorDescription = "NO ERROR";



        //#############################################################################################################
        //###
        //#############################################################################################################
        public DeassociateUE()
        {
        }



        //#############################################################################################################
        //###
        //#############################################################################################################
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum retVal = DLSResultEnum.Fail;
            DateTime curTime = DateTime.Now;
            bool bFoundClient = false;

            // Cleared up front so a flag from a previous run does not linger; _errorDescription is
            // only rewritten on the paths below.
            _error = false;

            try
            {
                Debug.WriteTrace("DeassociateUE - Invoke()");

                // The using block disposes the controller when the block is left, including when
                // an exception is thrown inside it.
                using (var smbController = new APController(AccessPointSettings.Username, AccessPointSettings.Password, AccessPointSettings.IP, AccessPointSettings.Port, AccessPointSettings.Name))
                {
                    var strCleintMAC = AccessPointSettings.ClientMAC;
                    var respYo = smbController.GetClientSummary();
                    var iTotalClients = respYo.NumberOfClients;

                    //###   LETS FIND THIS UE
                    foreach (var clientInfo in respYo.SummaryInfo)
                    {
                        // The loop does not stop at a match, so if the same MAC appears in several
                        // entries, DeassociateUE is called once for each.
                        if (clientInfo.MacAddr == strCleintMAC)
                        {
                            bFoundClient = true;

                            smbController.DeassociateUE(strCleintMAC);

                            _errorDescription = "NO ERROR";
                            _error = false;
                            retVal = DLSResultEnum.Pass;
                        }
                    }

                    // The error flag and a message naming the MAC are set, but the result stays
                    // Pass, so a caller that checks only the return value treats an absent client
                    // as success.
                    if (bFoundClient == false)
                    {
                        _errorDescription = "CLIENT NOT ASSOCIATED WITH AP : " + strCleintMAC;
                        _error = true;
                        retVal = DLSResultEnum.Pass;
                    }
                }
            }
            catch (Exception e)
            {
                _errorDescription = "EXCEPTION: " + e.Message;
                _error = true;
                retVal = DLSResultEnum.Fail;

                Debug.WriteException(e, "DeassociateUE - Invoke()");
                // Rethrown after recording, so the Fail set above never reaches a caller as a
                // return value; the caller gets the exception instead.
                throw;
            }

            return retVal;
        }
    }
}
