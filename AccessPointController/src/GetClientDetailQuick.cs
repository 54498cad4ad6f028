/*
 * Fetches radio details for one client from an access point and exposes them as read-only
 * properties. Query chooses a handler from AccessPointSettings.Model. The one handled model opens
 * an APController with the configured credentials and address, asks for the client named by
 * AccessPointSettings.ClientMAC, and copies RSSI, SNR, current rate and client IP from the
 * response into fields. On success it sets Synced, clears the error fields and returns Pass. On an
 * exception it reports through Debug.WriteException, stores the message in ErrorDescription, sets
 * Error and returns Fail.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices;
using AccessPointController;

namespace AccessPointController
{
    //********************
    //MAIN SETUP VARS
    //********************
    [Serializable]
    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    public class GetClientDetailQuick : BaseQueryStep
    {
        #region CONSTRUCTORS
        /// <summary>
        /// Text fields start as "NOT SET" so the property grid shows that no successful query has
        /// run yet; RSSI and SNR start at 0.
        /// </summary>
        public GetClientDetailQuick()
            : base()
        {
            _macAddress = "NOT SET";
            _currentRate = "NOT SET";
            _ipAddressClient = "NOT SET";            
            _errorDescription = "NO ERROR";
            // Runs last, after the defaults above, so anything it assigned would replace them.
            this.InitializeVars();
        }
        #endregion

        #region ATTRIBUTES
        //------------------------
        //LOCAL ATTRIBUTES
        //------------------------
        private string _macAddress;
        /// <summary>
        /// Filled only by a successful ProcessCisco3702e from the response's RSSI; the SNR, rate
        /// and IP fields below are filled the same way.
        /// </summary>
        private double _rssi;
        private double _snr;
        private string _currentRate;
        private string _ipAddressClient;
        private string _errorDescription;
        private bool _error = false;
        #endregion

        #region PROPERTIES
        //========
        //GENERAL
        //========
        [Category("1. Properties"),
        Description("The recieved signal strength of the client."),
        PropertyOrder(100), DisplayName("RSSI")]
        public double RSSI
        {
            get { return _rssi; }
        }

        [Category("1. Properties"),
        Description("The recieved signal to noise ratio of the client."),
        PropertyOrder(200), DisplayName("SNR")]
        public double SNR
        {
            get { return _snr; }
        }

        [Category("1. Properties"),
        Description("The MAC address of the attached client."),
        PropertyOrder(300), DisplayName("MAC")]
        public string MAC
        {
            get { return _macAddress; }
        }

        [Category("1. Properties"),
        Description("The IP address of the attached client."),
        PropertyOrder(301), DisplayName("IP")]
        public string IP
        {
            get { return _ipAddressClient; }
        }

        [Category("1. Properties"),
        Description("Current data rate used by the client."),
        PropertyOrder(800), DisplayName("Current Rate")]
        public string CurrentRate
        {
            get { return _currentRate; }
        }

        [Category("2. Error Info"),
        Description("Contains the error description."),
        PropertyOrder(100), DisplayName("Error Description")]
        public string ErrorDescription
        {
            get { return _errorDescription; }
        }

        [Category("2. Error Info"),
        Description("Indicates if an error has occured."),
        PropertyOrder(200), DisplayName("Error Status")]
        public override bool Error
        {
            get { return _error; }
        }

        #endregion

        public override DLSResultEnum Query()
        {
            // Starts as Fail, so a model without a case returns Fail without contacting any device
            // and without changing the error fields.
            DLSResultEnum result = DLSResultEnum.Fail;

            //CHECK WHICH MODEL
            //IF CISCO LWAPP
            switch (AccessPointSettings.Model)
            {
                case AccessPointType.AIR_CAP3702E_A_K9:
                    result = ProcessCisco3702e();
                    break;
            }      
            
            //RETURN RESULTS
            return result;
        }

        private DLSResultEnum ProcessCisco3702e()
        {
            DLSResultEnum result = DLSResultEnum.Fail;
            Debug.WriteTrace("GetClientDetail - ProcessCisco3702e()");

            //USE AP CONTROLLER
            using (APController ap = new APController(   AccessPointSettings.Username,
                                                         AccessPointSettings.Password,
                                                         AccessPointSettings.IP,
                                                         AccessPointSettings.Port,
                                                         AccessPointSettings.Name  ))
            {

                try
                {
                    // The client to look up is read from AccessPointSettings on every call, so
                    // changing that setting between queries targets a different client.
                    string MAC = AccessPointSettings.ClientMAC;

                    ResponseClientDetail responseMessage = ap.GetClientDetail(MAC);

                    // If GetClientDetail throws, none of these assignments run, and the properties
                    // keep the values from the last successful query.
                    _rssi = responseMessage.RSSI;
                    _snr = responseMessage.SNR;
                    _currentRate = responseMessage.CurrentRate;
                    _ipAddressClient = responseMessage.IP;

                    // The "00.0" format pads to two integer digits and one decimal. For example,
                    // 7.5 logs as "07.5" and -62.4 as "-62.4".
                    Debug.WriteDebug("RSSI : " + _rssi.ToString("00.0"));
                    Debug.WriteDebug("SNR : " + _snr.ToString("00.0"));
                    Debug.WriteDebug("Current Rate : " + _currentRate);
                    Debug.WriteDebug("IP Address Client : " + _ipAddressClient);

                    // Synced marks that the query passed, and within this class it is set only on
                    // this success path.
                    this.Synced = true;
                    _error = false;
                    _errorDescription = "NO ERROR";
                    result = DLSResultEnum.Pass;
                }
                catch (Exception e)
                {
                    // Synced (the query-passed flag) is not reset on failure and keeps its earlier value.
                    Debug.WriteException(e, "GetClientDetail - ProcessCisco3702e()");
                    _errorDescription = "EXCEPTION: " + e.Message;
                    _error = true;
                    result = DLSResultEnum.Fail;
                }
            }
            
            return result;
        }
        
        /// <summary>
        ///     This is the default Initialize function. It is advised that this function not be
        ///     modified.
        /// </summary>
        protected override void InitializeVars()
        {
            // Default Initialization. Only modify this code if you know what you are doing.
        }
    }
}
