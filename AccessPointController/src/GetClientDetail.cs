/*
 * Looks up one client, identified by AccessPointSettings.ClientMAC, on the controller and reports
 * its link details. Query handles only the AIR_CAP3702E_A_K9 model; ProcessCisco3702e reads the
 * client summary, finds the row whose MacAddr equals the configured MAC, then asks the same
 * controller connection for that client's detail reply. Protocol, status and WLAN come from the
 * summary row, while RSSI, SNR, WMM, current rate and IP come from the detail reply. Pass, and
 * Synced set to true, happen only when the client is found and no exception occurs.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using DevelopmentLibraryServices;

namespace AccessPointController
{
	/// <summary>
	/// Summary description for GetClientDetail.
	/// </summary>
	[Serializable]
	[Browsable( true )]
    [EditorBrowsable( EditorBrowsableState.Always )]
	[ClassInterface( ClassInterfaceType.AutoDual )]
	[ComVisible( true )]
	public class GetClientDetail : BaseQueryStep
	{
		#region declarations

        /// <summary>
        /// These start as 0 or NOT SET and are written only on a match, so after a failed query
        /// they still hold the previous successful query's values.
        /// </summary>
        private double _rssi = 0.0;
        private double _snr = 0.0;
        private string _macAddress = "NOT SET";
        private string _protocol = "NOT SET";
        private string _status = "NOT SET";
        private int _wlan = 0;
        private string _wmm = "NOT SET";
        private string _currentRate = "NOT SET";
        private string _ipAddressClient = "NOT SET";

        /// <summary>
        /// Error state is reset to NO ERROR on a match and overwritten by each failure path.
        /// </summary>
        private string _errorDescription = "NO ERROR";
        private bool _error = false;

		#endregion

		#region constructors

		//---------------------------------------------------------------
		public GetClientDetail( )
		{
			InitializeVars();
		}//Constructor

		//---------------------------------------------------------------
		#endregion

		#region properties

        [Category("1. Properties"),
        Description("The recieved signal strength of the client."), PropertyOrder(100),
        DisplayName("RSSI")]
        public double RSSI
        {
            get
            {
                return _rssi;
            }
        }// RSSI

        [Category("1. Properties"),
         Description("The recieved signal to noise ratio of the client."), PropertyOrder(200),
         DisplayName("SNR")]
        public double SNR
        {
            get
            {
                return _snr;
            }
        }// SNR

        [Category("1. Properties"),
        Description("The MAC address of the attached client."), PropertyOrder(300),
        DisplayName("MAC")]
        public string MAC
        {
            get
            {
                return _macAddress;
            }
        }// MAC

        [Category("1. Properties"),
        Description("The IP address of the attached client."), PropertyOrder(301),
        DisplayName("IP")]
        public string IP
        {
            get
            {
                return _ipAddressClient;
            }
        }// IP

        [Category("1. Properties"),
        Description("The protocol used by the attached client."), PropertyOrder(400),
        DisplayName("Protocol")]
        public string Protocol
        {
            get
            {
                return _protocol;
            }
        }// Protocol

        [Category("1. Properties"),
        Description("The status of the attached client."), PropertyOrder(500),
        DisplayName("Status")]
        public string Status
        {
            get
            {
                return _status;
            }
        }// Status

        [Category("1. Properties"),
        Description("The WLAN used by the attached client."), PropertyOrder(600),
        DisplayName("WLAN")]
        public int WLAN
        {
            get
            {
                return _wlan;
            }
        }// WLAN

        [Category("1. Properties"),
        Description("WMM used by the attached client."), PropertyOrder(700),
        DisplayName("WMM")]
        public string WMM
        {
            get
            {
                return _wmm;
            }
        }// WMM

        [Category("1. Properties"),
        Description("Current data rate used by the client."), PropertyOrder(800),
        DisplayName("Current Rate")]
        public string CurrentRate
        {
            get
            {
                return _currentRate;
            }
        }// CurrentRate

        [Category("2. Error Info"),
        Description("Contains the error description."), PropertyOrder(100),
        DisplayName("Error Description")]
        public string ErrorDescription
        {
            get
            {
                return _errorDescription;
            }
        } // ErrorDescription

        [Category("2. Error Info"),
        Description("Indicates if an error has occured."), PropertyOrder(200),
        DisplayName("Error Status")]
        public override bool Error
        {
            get
            {
                return _error;
            }
        } // Error

		#endregion

		#region methods

        /// <summary>
        /// Any other model skips the switch and returns Fail without changing the stored values or
        /// error fields.
        /// </summary>
        public override DLSResultEnum Query()
        {
            DLSResultEnum result = DLSResultEnum.Fail;

            switch (AccessPointSettings.Model)
            {
                case AccessPointType.AIR_CAP3702E_A_K9:
                {
                    result = ProcessCisco3702e();

                    break;
                } //case AccessPointType.AIR_CAP3702E_A_K9
            } // switch( AccessPointSettings.Model )

            return result;
        } // Query

        private DLSResultEnum ProcessCisco3702e()
        {
            DLSResultEnum result = DLSResultEnum.Fail;

			Debug.WriteTrace("GetClientDetail - ProcessCisco3702e()");

			// The controller is built outside the try, so an exception from its constructor is not
			// caught here and reaches Query's caller; the using block disposes it after the try
			// and catch finish.
			using ( APController wlanAPCont = new APController( AccessPointSettings.Username, AccessPointSettings.Password, AccessPointSettings.IP, AccessPointSettings.Port, AccessPointSettings.Name ) )
			{
				try
				{
                    // The whole client summary is fetched first; the detail request below is made
                    // only for a row that matches.
                    ResponseClientSummary rsp = wlanAPCont.GetClientSummary();

                    // The MAC comparison below is exact string equality, so the configured MAC
                    // must match the summary's text, including letter case and separators.
                    string clientMAC = AccessPointSettings.ClientMAC;
                    if (rsp.NumberOfClients == 0)
                    {
                        Debug.WriteDebug("GetClientDetail - ProcessCisco3702e() - No client detected: " + rsp.NumberOfClients.ToString());
                        _errorDescription = "NO UE ASSOCIATED WITH ACCESSPOINT";
                        _error = true;
                        result = DLSResultEnum.Fail;
                    }

                    bool clientFound = false;
                    // The loop does not stop at a match: if the MAC appears in two rows, detail is
                    // fetched for each and the last row's values are kept.
                    foreach (ClientSummaryInfo clientInfo in rsp.SummaryInfo)
                    {
                        if (clientInfo.MacAddr == clientMAC)
                        {
                            clientFound = true;
                            // The detail values are this reply's own. A field missing from the
                            // output keeps its default.
                            ResponseClientDetail rd = wlanAPCont.GetClientDetail(clientMAC);
                            // Summary fields come from clientInfo and signal fields from rd; both
                            // describe the same MAC.
                            _macAddress = clientInfo.MacAddr;
                            _protocol = clientInfo.Protocol;
                            _status = clientInfo.Status;
                            _wlan = clientInfo.WLAN;
                            // RSSI and SNR arrive as float and widen to double here without loss.
                            _rssi = rd.RSSI;
                            _snr = rd.SNR;
                            _wmm = rd.WMM;
                            _currentRate = rd.CurrentRate;
                            _ipAddressClient = rd.IP;

                            Debug.WriteDebug("MAC Address : " + _macAddress);
                            Debug.WriteDebug("Protocol : " + _protocol);
                            Debug.WriteDebug("Status : " + _status);
                            Debug.WriteDebug("WLAN : " + _wlan.ToString());
                            // The 00.0 format pads to two integer digits and one decimal, so 5
                            // logs as 05.0 and -44 as -44.0.
                            Debug.WriteDebug("RSSI : " + _rssi.ToString("00.0"));
                            Debug.WriteDebug("SNR : " + _snr.ToString("00.0"));
                            Debug.WriteDebug("WMM : " + _wmm);
                            Debug.WriteDebug("Current Rate : " + _currentRate);
                            Debug.WriteDebug("IP Address Client : " + _ipAddressClient);

                            Synced = true;
                            _error = false;
                            _errorDescription = "NO ERROR";
                            result = DLSResultEnum.Pass;
                        }
                    } // foreach
                    // Runs when no row's MAC matched; none of the client fields are changed in
                    // that case.
                    if (clientFound == false)
                    {
                        Debug.WriteDebug("GetClientDetail - ProcessCisco3702e() - COULD NOT DETECTED DEVICE UNDER TEST ON ACCESS POINT : EXPECTED:  - " + clientMAC);
                        _errorDescription = "COULD NOT DETECTED DEVICE UNDER TEST ON ACCESS POINT : EXPECTED:  - " + clientMAC;
                        _error = true;
                        result = DLSResultEnum.Fail;
                    }
				}
				catch ( Exception ex )
				{
                    // Failures from the summary, the detail request or the parsing land here;
                    // fields copied before the exception keep their new values.
                    Debug.WriteException(ex, "GetClientDetail - ProcessCisco3702e()");
                    
                    _errorDescription = "EXCEPTION: " + ex.Message;
					_error = true;
					result = DLSResultEnum.Fail;
				}
			}

            return result;

        }//ProcessCisco3702e

		/// <summary>
		/// Empty override, so construction relies only on the field initializers.
		/// </summary>
		protected override void InitializeVars()
		{                     

		}//InitializeVars

		#endregion
		
	}//GetClientDetail
}
