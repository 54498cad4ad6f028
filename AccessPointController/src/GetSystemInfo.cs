/*
 * Reads the controller's system information and exposes manufacturer, product name, firmware
 * version, internal and external temperature and fan status as display strings. Query handles only
 * the AIR_CAP3702E_A_K9 model; ProcessCisco3702e opens an APController with the stored user name,
 * password, IP and port, calls GetSysinfo and copies the six values unchanged. Any reply that is
 * read without an exception counts as a pass.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using DevelopmentLibraryServices;
using System.Drawing.Design;

namespace AccessPointController
{
	/// <summary>
	/// Summary description for GetSystemInfo.
	/// </summary>
	[Serializable]
	[Browsable( true )]
    [EditorBrowsable( EditorBrowsableState.Always )]
	[ClassInterface( ClassInterfaceType.AutoDual )]
	[ComVisible( true )]
	public class GetSystemInfo : BaseQueryStep
	{
		#region declarations

        /// <summary>
        /// All six values read NOT SET until a successful query copies the reply's strings, and a
        /// later failed query leaves the last copied values in place.
        /// </summary>
        private string _manufacturer = "NOT SET";
        private string _productName = "NOT SET";
        private string _version = "NOT SET";
        private string _tempInternal = "NOT SET";
        private string _tempExternal = "NOT SET";
        private string _fanStatus = "NOT SET";

        private string _errorDescription = "NO ERROR";
        private bool _error = false;

		#endregion

		#region constructors

		//---------------------------------------------------------------
		public GetSystemInfo( )
		{
			// No InitializeVars is declared in this class, so this call runs the one inherited
			// from BaseQueryStep.
			InitializeVars();
		}//Constructor

		//---------------------------------------------------------------
		#endregion

		#region properties

        [Category( "1. Properties" ),
		Description( "The manufacturer of the WLAN controller." ), PropertyOrder( 10 ),
		DisplayName( "Manufacturer" )]
		public string Manufacturer
		{
			get
			{
				return _manufacturer;
			}
		}//Manufacturer

		[Category( "1. Properties" ),
		Description( "The name of the WLAN controller." ), PropertyOrder( 20 ),
		DisplayName( "Product Name" )]
		public string ProductName
		{
			get
			{
				return _productName;
			}
		}//ProductName

        [Category( "1. Properties" ),
		Description( "The firmware version of the WLAN controller." ), PropertyOrder( 100 ),
		DisplayName( "WLAN Version" )]
		public string WLANVersion
		{
			get
			{
				return _version;
			}
		}//Version

        [Category( "1. Properties" ),
		Description( "The internal temperature of the WLAN controller." ), PropertyOrder( 200 ),
		DisplayName( "Internal Temperature" )]
		public string InternalTemp
		{
			get
			{
				return _tempInternal;
			}
		}//InternalTemp

        [Category( "1. Properties" ),
		Description( "The external temperature of the WLAN controller." ), PropertyOrder( 300 ),
		DisplayName( "External Temperature" )]
		public string ExternalTemp
		{
			get
			{
				return _tempExternal;
			}
		}//ExternalTemp

        [Category( "1. Properties" ),
		Description( "The fan speed of the WLAN controller." ), PropertyOrder( 400 ),
		DisplayName( "Fan Speed" )]
		public string FanSpeed
		{
			get
			{
				return _fanStatus;
			}
		}//FanSpeed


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

		public override DLSResultEnum Query() 
		{
			DLSResultEnum result = DLSResultEnum.Fail;

			// Other models fall through and return Fail with the stored values and error fields
			// unchanged.
			switch( AccessPointSettings.Model )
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

            Debug.WriteTrace("GetsystemInfo - ProcessCisco3702e()");

            try
			{
				// The controller is created inside the try, so a constructor failure is also
				// reported as an EXCEPTION description; unlike the other query steps it is not
				// given AccessPointSettings.Name.
				using ( APController wlanAPCont = new APController( AccessPointSettings.Username, AccessPointSettings.Password, AccessPointSettings.IP, AccessPointSettings.Port ) )
				{
					ResponseSysinfo rsp = wlanAPCont.GetSysinfo();
                
                    // Values are copied as text, temperatures and fan status included, so units
                    // and signs stay as the controller printed them.
                    _manufacturer = rsp.Manufacturer;
                    _productName = rsp.ProductName;
                    _fanStatus = rsp.FanStatus;
                    _tempExternal = rsp.TempExternal;
                    _tempInternal = rsp.TempInternal;
                    _version = rsp.Version;

					// Pass does not depend on the content: a label missing from the reply leaves
					// the value ResponseSysinfo already held, which may be NOT SET or text from an
					// earlier reply.
					Synced = true;
					_errorDescription = "NO ERROR";
					_error = false;
					result = DLSResultEnum.Pass;
				}
			}
			catch ( Exception ex )
			{
                // The exception is logged before the description is built from its message.
                Debug.WriteException(ex, "GetSystemInfo - ProcessCisco3702e()");

				_errorDescription = "EXCEPTION: " + ex.Message;
				_error = true;
				result = DLSResultEnum.Fail;
			}

			return result;
			
		}//ProcessCisco3702e

		#endregion
		
	} // GetSystemInfo
}
