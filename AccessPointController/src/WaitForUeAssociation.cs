/*
 * Waits for the configured client to associate with the access point, then learns its IP address
 * for later steps. Invoke polls the AP's client summary until AccessPointSettings.ClientMAC
 * appears or Timeout seconds pass, and records the elapsed time as AssociationTime. It then polls
 * the client detail up to 40 times at 100 ms intervals until the IP is neither "" nor "Unknown".
 * That IP is written to AccessPointSettings.ClientIP, which PingDevice uses when its IP is left at
 * the default, and the step sleeps 13 seconds before passing. Timeouts fail with an error
 * description; exceptions are recorded, logged and rethrown.
 */
using System;
using System.ComponentModel;
using DevelopmentLibraryServices;
using System.Threading;


namespace AccessPointController
{
    class WaitForUeAssociation : BaseActionStep
    {
        //##################################################################################################################
        //###   PROPERTIES
        //##################################################################################################################
        private int _timeout = 60;
        /// <summary>
        /// Set only when association is detected, so a failed run leaves 999 or the value from an
        /// earlier run.
        /// </summary>
        private double _timeToAssociation = 999;
        private string _errorDescription = "NO ERROR";
        private bool _error = false;

        #region ##### RESULTS ######

        [Category("1. General Settings"), Description("The timeout period for the UE association process (seconds).")]
        [PropertyOrder(100)]
        [DisplayName("Timeout")]
        public int Timeout
        {
            get
            {
                return _timeout;
            }
            set
            {
                _timeout = value;
            }
        }

        [Category("1. General Settings"), Description("The time taken for the UE to associate with the access point (seconds).")]
        [PropertyOrder(200)]
        [DisplayName("AssociationTime")]
        public double AssociationTime
        {
            get
            {
                return _timeToAssociation;
            }
        }

        #endregion

        #region ##### REPORTING ######

        [Category("2. Error Info"), Description("Indicates if an error has occured.")]
        [PropertyOrder(200)]
        [DisplayName("Error Status")]
        public bool Error
        {
            get
            {
                return _error;
            }
        }

        [Category("2. Error Info"), Description("Contains the error description.")]
        [PropertyOrder(100)]
        [DisplayName("Error Description")]
        public string ErrorDescription
        {
            get
            {
                return _errorDescription;
            }
        }
        #endregion

        //#############################################################################################################
        //###
        //#############################################################################################################
        public WaitForUeAssociation()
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
            // Starts at 0, so the summary is polled at least once when Timeout is positive.
            var curSeconds = 0.0;
            _error = false;


            try
            {
                Debug.WriteTrace("WaitForUeAssociation - Invoke()");


                using (var smbController = new APController(AccessPointSettings.Username, AccessPointSettings.Password, AccessPointSettings.IP, AccessPointSettings.Port, AccessPointSettings.Name))
                {
                    // This first summary is discarded, and curTime is taken again after it, so the
                    // time of this call is not counted in AssociationTime.
                    smbController.GetClientSummary();
                    curTime = DateTime.Now;
                    var strCleintMAC = AccessPointSettings.ClientMAC;


                    //###   LOOP 
                    while ((curSeconds < _timeout) && (bFoundClient == false))
                    {
                        // Polls back to back with no sleep, so the AP is queried again as soon as
                        // each call returns.
                        var respSummary = smbController.GetClientSummary();
                        var iTotalClients = respSummary.NumberOfClients;

                        Debug.WriteInfo("Current Seconds: " + curSeconds.ToString() + ", Number Of Clients: " + iTotalClients.ToString());


                        //###   CHECK ALL ENTRIES FOR A SPECIFIC UE
                        foreach (var clientInfo in respSummary.SummaryInfo)
                        {
                            if (clientInfo.MacAddr == strCleintMAC)
                            {
                                Debug.WriteDebug("WaitForUeAssociation - Invoke() - Looking for : " + strCleintMAC + ", Found : " + clientInfo.MacAddr);

                                // Only sets the flag; the scan finishes and the while condition
                                // ends the loop after curSeconds is updated.
                                bFoundClient = true;
                            }
                        }


                        // Measured after each scan, so curSeconds is the time from the reset of
                        // curTime to the end of the latest poll.
                        curSeconds = DateTime.Now.Subtract(curTime).TotalSeconds;
                    }

                    if (curSeconds >= _timeout)
                    {
                        Debug.WriteInfo("WaitForUeAssociation - Invoke() - TIMED OUT WAITING FOR UE TO ASSOCIATE WITH ACCESS POINT(MAC ADDRESS - " + strCleintMAC + ")");
                        _errorDescription = "TIMED OUT WAITING FOR UE TO ASSOCIATE WITH ACCESS POINT(MAC ADDRESS - " + strCleintMAC + ")";
                        _error = true;
                        // The early return leaves the using block, so the controller is still
                        // disposed.
                        return DLSResultEnum.Fail;
                    }

                    // For example, a client found on a poll that ends 4.2 s after curTime was
                    // reset gives an AssociationTime of 4.2.
                    _timeToAssociation = curSeconds;



                    ResponseClientDetail respDetail = null;

                    int errorCounter = 0;
                    bool detailRecieved = false;


                    // At most 40 tries with a 100 ms sleep before each call, about 4 s plus call
                    // time; because the sleep comes first, even the first query waits 100 ms.
                    while (!detailRecieved && errorCounter < 40)
                    {
                        Thread.Sleep(100);
                        respDetail = smbController.GetClientDetail(strCleintMAC);

                        // Both "" and "Unknown" count as not yet assigned; PingDevice likewise
                        // refuses an address containing "Unknown".
                        if (respDetail.IP != "" && respDetail.IP != "Unknown")
                        {
                            detailRecieved = true;
                        }
                        errorCounter++;
                    }
                       

                    if (detailRecieved == false)
                    {
                        _errorDescription = "COULD NOT DETERMIN IP ADDRESS OF CLIENT";
                        _error = true;
                        return DLSResultEnum.Fail;
                    }

                    AccessPointSettings.ClientIP = respDetail.IP;
                }

                // A fixed 13-second pause after the controller is disposed and before Pass, added
                // to every successful run.
                Thread.Sleep(13 * 1000);

                _errorDescription = "NO ERROR";
                _error = false;
                retVal = DLSResultEnum.Pass;
            }
            catch (Exception e)
            {
                _errorDescription = "EXCEPTION: " + e.Message;
                _error = true;
                retVal = DLSResultEnum.Fail;
                Debug.WriteException(e, "WaitForUeAssociation - Invoke()");
                // Rethrown after the error fields are set, so callers get the exception instead of
                // a Fail result.
                throw;
            }


            return retVal;
        }
    }
}
