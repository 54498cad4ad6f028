using System;
using System.ComponentModel;
using DevelopmentLibraryServices;
using System.Net.NetworkInformation;

namespace AccessPointController
{
    public class PingDevice : BaseActionStep 
    {
        //##################################################################################################################
        //###   PROPERTIES
        //##################################################################################################################
        private float _timeout = 10;
        /// <summary>
        /// Keeps 999 until Invoke reaches the end of its ping loop; afterwards it holds the seconds
        /// spent in that loop.
        /// </summary>
        private float _responseRecieved = 999;
        private string _ipAddress = "127.0.0.1";
        /// <summary>
        /// The address actually pinged in the current run, chosen at the start of Invoke.
        /// </summary>
        private string _ipAddressTarget = "";
        private bool _status = false;
        private string _errorDescription = "NO ERROR";
        private bool _error = false;

        #region ##### PARAMETER ######

        [Category("1. General Settings"), Description("The IP address to attempt to ping. If left at default, the Client IP address will automatically be used")]
        [PropertyOrder(100)]
        [DisplayName("IP")]
        public string IP
        {
            get
            {
                return _ipAddress;
            }
            set
            {
                _ipAddress = value;
            }
        }

        [Category("1. General Settings"), Description("The time to keep attempting to ping before aborting.")]
        [PropertyOrder(110)]
        [DisplayName("Timeout")]
        public float Timeout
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

        [Category("1. General Settings"), Description("The time when the first response was recieved.")]
        [PropertyOrder(110)]
        [DisplayName("Response")]
        public float Response
        {
            get
            {
                return _responseRecieved;
            }
            set
            {
                _responseRecieved = value;
            }
        }

        [Category("1. General Settings"), Description("Returns true if ping response recieved.")]
        [PropertyOrder(200)]
        [DisplayName("Status")]
        public bool Status
        {
            get
            {
                return _status;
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
        public PingDevice()
        {
        }



        //#############################################################################################################
        //###
        //#############################################################################################################
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum retVal = DLSResultEnum.Fail;
            try
            {
                Debug.WriteTrace("PingDevice - Invoke()");
                Debug.WriteInfo("IP Address: " + _ipAddress);
                Debug.WriteInfo("IP Address(client): " + AccessPointSettings.ClientIP);
                Debug.WriteInfo("PING Timeout: " + _timeout.ToString());


                // Reset so a success from an earlier run cannot skip the ping loop.
                _status = false;

                //###   DETERMINE IP ADDRESS TO PING
                if (_ipAddress == "127.0.0.1")
                {
                    _ipAddressTarget = AccessPointSettings.ClientIP;
                }
                else
                {
                    _ipAddressTarget = _ipAddress;
                }

                //###   WE STILL DONT KNOW?
                if (_ipAddressTarget.Contains("Unknown"))
                {
                    // "Unknown" in the address means the client IP was never resolved, so the step
                    // fails before any ping. A null ClientIP would instead throw in Contains and
                    // end up in the catch.
                    _status = false;
                    _errorDescription = "COULD NOT DETERMIN IP ADDRESS OF CLIENT";
                    _error = true;
                    return DLSResultEnum.Fail;
                }


                Ping pingSender = new Ping();
                DateTime curTime = DateTime.Now;
                // Starts at roughly zero, so the loop runs at least once when Timeout is positive.
                // A Timeout of zero or less skips pinging entirely, leaving Status false with a
                // Pass result.
                TimeSpan tsSeconds = DateTime.Now - curTime;

                // Elapsed time is checked only between pings, and each unanswered Send can block
                // for the Ping class's own default wait, so a run can overrun Timeout by up to one
                // such wait.
                while (_status == false && tsSeconds.TotalSeconds < _timeout)
                {
                    Debug.WriteInfo("PING: " + _ipAddressTarget);
                    var reply = pingSender.Send(_ipAddressTarget);

                    Debug.WriteInfo("PING RESULT: " + reply.Status.ToString());
                    if (reply.Status == IPStatus.Success)
                    {
                        _status = true;
                    }
                    else
                    {
                        _status = false;
                    }
                    tsSeconds = DateTime.Now - curTime;
                }



                // Converts milliseconds to seconds, for example 2350 ms becomes 2.35. After a
                // timeout this is the total time spent pinging, not a response time.
                _responseRecieved = (float)(tsSeconds.TotalMilliseconds / 1000.0);

                Debug.WriteInfo("Response Time: " + _responseRecieved.ToString());
                Debug.WriteInfo("Status: " + _status.ToString());
                _errorDescription = "NO ERROR";
                _error = false;

                // Pass does not depend on Status, so callers must read Status to know whether the
                // target answered.
                retVal = DLSResultEnum.Pass;

            }
            catch (Exception e)
            {
                // Exceptions are recorded and turned into Fail; unlike the other steps, this one
                // does not log them.
                _errorDescription = "EXCEPTION: " + e.Message;
                _error = true;
            }

            return retVal;
        }
    }
}
