/*
 * Reads how many clients the access point controller reports and exposes that count and the error
 * state as read-only properties. Query switches on AccessPointSettings.Model, and only the
 * AIR_CAP3702E_A_K9 case reaches ProcessCisco3702e. That method opens an APController from the
 * settings, fetches the client summary and copies its count, then sets Synced and clears the error
 * fields. Any exception becomes an "EXCEPTION: " description with Error true and a Fail result.
 * Fields persist between calls, since InitializeVars does nothing.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using DevelopmentLibraryServices;

namespace AccessPointController
{
	/// <summary>
	/// Summary description for GetClientSummary.
	/// </summary>
	[Serializable]
	[Browsable( true )]
    [EditorBrowsable( EditorBrowsableState.Always )]
	[ClassInterface( ClassInterfaceType.AutoDual )]
	[ComVisible( true )]
	public class GetClientSummary : BaseQueryStep
	{
		#region declarations

        /// <summary>
        /// This is assigned only after GetClientSummary returns, so a run that throws leaves the
        /// count from the previous run.
        /// </summary>
        private int _numberOfClients = 0;

        private string _errorDescription = "NO ERROR";
        private bool _error = false;

		#endregion

		#region constructors

		//---------------------------------------------------------------
		public GetClientSummary( )
		{
			InitializeVars();
		}//Constructor

		//---------------------------------------------------------------
		#endregion

		#region properties

        [Category("1. Properties"),
        Description("The number of clients currently connected with the access point."), PropertyOrder(100),
        DisplayName("Number Of Clients")]
        public int NumberOfClients
        {
            get
            {
                return _numberOfClients;
            }
        }// NumberOfClients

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
            // Fail is the default, so a model with no case returns Fail and leaves Error and
            // ErrorDescription as they were.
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

        /// <summary>
        /// This step passes whenever the summary is read, including when there are zero clients.
        /// The count is only reported, never checked.
        /// </summary>
        private DLSResultEnum ProcessCisco3702e()
        {
            DLSResultEnum result = DLSResultEnum.Fail;

			Debug.WriteTrace("GetClientSummary - ProcessCisco3702e()");

			try
			{
				// The constructor call sits inside the try, so a failed connection is reported
				// through the error fields instead of propagating.
				using ( APController wlanAPCont = new APController( AccessPointSettings.Username, AccessPointSettings.Password, AccessPointSettings.IP, AccessPointSettings.Port ) )
				{
					ResponseClientSummary rsp = wlanAPCont.GetClientSummary();
					_numberOfClients = rsp.NumberOfClients;
				}

				// The pass flags are set after the using block, so they are only reached once the
				// connection has been disposed without an exception.
				Synced = true;
				_errorDescription = "NO ERROR";
				_error = false;
				result = DLSResultEnum.Pass;
			}
			catch ( Exception ex )
			{
                Debug.WriteException(ex, "GetClientSummary - ProcessCisco3702e()");

				_errorDescription = "EXCEPTION: " + ex.Message;
				_error = true;
				result = DLSResultEnum.Fail;
			}

			return result;
		}//ProcessCisco3702e

		/// <summary>
		/// Nothing is reset here, so a reused step shows its last values until the next Query
		/// overwrites them.
		/// </summary>
		protected override void InitializeVars()
		{

		}//InitializeVars
		#endregion
		
	}//GetClientSummary
}
