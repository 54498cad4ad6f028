/*
 * Queries a wireless controller for its access point summary and checks that exactly one access
 * point is present and that its model string matches the expected one. Query picks a handler from
 * AccessPointSettings.Model; only AIR_CAP3702E_A_K9 is handled, and that handler opens an
 * APController with the stored credentials, reads the summary reply, and stores the count and the
 * single row. The read-only properties then expose that stored row and the error state, so they
 * carry query results only after Query runs. Pass sets Synced to true; a model mismatch sets it
 * false, and other failures leave it unchanged.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;

using DevelopmentLibraryServices;

namespace AccessPointController
{
	/// <summary>
	/// Summary description for GetAPSummary.
	/// </summary>
	[Serializable]
	[Browsable( true )]
    [EditorBrowsable( EditorBrowsableState.Always )]
	[ClassInterface( ClassInterfaceType.AutoDual )]
	[ComVisible( true )]
	public class GetAPSummary : BaseQueryStep
	{
		#region declarations

        /// <summary>
        /// Holds the count reported by the last reply; it stays 0 until a query stores one and is
        /// updated even when the query fails.
        /// </summary>
        private int _numberOfAPs = 0;
        /// <summary>
        /// Starts as an empty row, so the access point properties read empty strings until a one-AP
        /// reply replaces it.
        /// </summary>
        private ApSummaryInfo _apSummaryInfo = new ApSummaryInfo();

        /// <summary>
        /// Only the pass path and the failure paths write these two fields; a Query on an unhandled
        /// model leaves them as they were.
        /// </summary>
        private string _errorDescription = "NO ERROR";
        private bool _error = false;

		#endregion

		#region constructors

		//---------------------------------------------------------------
		public GetAPSummary( )
		{
			InitializeVars();
		}//Constructor

		//---------------------------------------------------------------
		#endregion

		#region properties

        [Category("1. Properties"),
        Description("The number of access points."), PropertyOrder(100),
        DisplayName("Number Of APs")]
        public int NumberOfAPs
        {
            get
            {
                return _numberOfAPs;
            }
        }//NumberOfAPs

        [Category("2. Access Point"),
        Description("The name of the access point."), PropertyOrder(100),
        DisplayName("Name")]
        public string Name
        {
            get
            {
                return _apSummaryInfo.Name;
            }
        } // Name

        [Category("2. Access Point"),
        Description("The model name of the access point."), PropertyOrder(200),
        DisplayName("Model")]
        public string Model
        {
            get
            {
                return _apSummaryInfo.Model;
            }
        } // Model

        [Category("2. Access Point"),
        Description("The MAC of the access point."), PropertyOrder(300),
        DisplayName("MAC Address")]
        public string MAC
        {
            get
            {
                return _apSummaryInfo.MAC;
            }
        } // MAC

        [Category("2. Access Point"),
        Description("The slot of the access point."), PropertyOrder(400),
        DisplayName("Slot Number")]
        public string Slot
        {
            get
            {
                return _apSummaryInfo.Slot;
            }
        } // Slot

        [Category("2. Access Point"),
        Description("The location setting of the access point."), PropertyOrder(500),
        DisplayName("Location")]
        public string Locaton
        {
            get
            {
                return _apSummaryInfo.Location;
            }
        } // Location

        [Category("2. Access Point"),
        Description("The country setting of the access point."), PropertyOrder(600),
        DisplayName("Country")]
        public string Country
        {
            get
            {
                return _apSummaryInfo.Country;
            }
        } // Country

        [Category("2. Access Point"),
        Description("The IP address of the access point."), PropertyOrder(700),
        DisplayName("IP Address")]
        public string Address
        {
            get
            {
                return _apSummaryInfo.IP;
            }
        } // IP

        [Category("3. Error Info"),
        Description("Contains the error description."), PropertyOrder(200),
        DisplayName("Error Description")]
        public string ErrorDescription
        {
            get
            {
                return _errorDescription;
            }
        } // ErrorDescription

        [Category("3. Error Info"),
        Description("Indicates if an error has occured."), PropertyOrder(300),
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
		/// Any model other than AIR_CAP3702E_A_K9 falls through the switch and returns Fail without
		/// touching the count, the row or the error fields.
		/// </summary>
		public override DLSResultEnum Query() 
		{
			DLSResultEnum result = DLSResultEnum.Fail;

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

            try
            {
                // The using block disposes the controller once the reply has been read, and also
                // when GetApSummary throws, before the catch below runs.
                using (APController wlanAPCont = new APController(AccessPointSettings.Username, AccessPointSettings.Password, AccessPointSettings.IP, AccessPointSettings.Port, AccessPointSettings.Name))
				{
					ResponseApSummary rsp = wlanAPCont.GetApSummary();
					// The count is stored before the one-AP check, so NumberOfAPs reports the
					// reply's count even when the query fails.
					_numberOfAPs = rsp.NumberOfAPs;

					if ( rsp.NumberOfAPs == 1 )
					{
                        List<ApSummaryInfo> apInfo = rsp.SummaryInfo;
                        // The summary list holds this call's rows only, so index 0 is this AP.
                        _apSummaryInfo = apInfo[0];

						// A case-sensitive exact match; the row is kept in _apSummaryInfo either
						// way, so Model still reports what was detected on a mismatch.
						if ( _apSummaryInfo.Model == "AIR-CAP3702E-A-K9" )
						{
							Synced = true;
							_errorDescription = "NO ERROR";
							_error = false;
							result = DLSResultEnum.Pass;
						}
						else
						{
							Synced = false;
							_errorDescription = "ACCESS POINT MODEL DOES NOT MATCH - EXPECTED: AIR-CAP3702E-A-K9, DETECTED: " + _apSummaryInfo.Model;
							_error = true;
							result = DLSResultEnum.Fail;
						}
					}
                    else
                    {
                        // This branch also runs when zero access points are reported, and it
                        // leaves Synced, the query-passed flag, unchanged.
                        _errorDescription = "MULTIPLE ACCESS POINTS WERE DETECTED : " + _numberOfAPs;
                        _error = true;
                        result = DLSResultEnum.Fail;
                    }
				}
			}
			catch ( Exception ex )
			{
				// Values stored before the exception, such as the count or an earlier row, are
				// kept; only the error fields and the result change.
				_errorDescription = "EXCEPTION: " + ex.Message;
				_error = true;
				result = DLSResultEnum.Fail;
			}

			return result;
		}//ProcessCisco3702e

		/// <summary>
		/// Empty, so the constructor's call to it leaves the field initializers above as the only
		/// setup.
		/// </summary>
		protected override void InitializeVars()
		{ 

		}//InitializeVars

		#endregion
		
	}//GetAPSummary
}
