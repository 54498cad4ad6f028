namespace AccessPointController
{
    /// <summary> Common User Interface strings used among modules.  Some of the strings may be unique to this
    /// module, but they are all centralized here for ease of maintenance and minimization of spelling errors.
    /// </summary>
    public class UIString
	{
		/// <summary> File for saving AP settings. </summary>
		public const string APSettingsFilename = "APSettings.xml";
		
		/// <summary> constant for Not Set value </summary>
		public const string NOT_SET = "NOT SET";

		/// <summary> constant for No error detected value </summary>
		public const string NO_ERROR = "NO ERROR";

		/// <summary> constant for Expected keyword </summary>
		public const string EXPECTED = "EXPECTED: ";

		/// <summary> constant for Detected keyword </summary>
		public const string DETECTED = "DETECTED: ";

		/// <summary> constant for Exception keyword </summary>
		public const string EXCEPTION = "EXCEPTION: ";

		/// <summary> constant for MAC Address keyword </summary>
		public const string MAC_ADDRESS = "MAC ADDRESS";

		/// <summary> constant for Could not determine IP address of client </summary>
		public const string COULD_NOT_DETERMIN_IP_OF_CLIENT = "COULD NOT DETERMIN IP ADDRESS OF CLIENT";

		/// <summary> constant for timeout waiting for client association </summary>
		public const string TIMEDOUT_WAITING_FOR_UE_TO_ASSOCIATE_WITH_ACCESS_POINT = "TIMED OUT WAITING FOR UE TO ASSOCIATE WITH ACCESS POINT";

		/// <summary> No client is associatd with the Access Point. </summary>
		public const string NO_UE_ASSOCIATED_WITH_ACCESSPOINT = "NO UE ASSOCIATED WITH ACCESSPOINT";

		/// <summary> The device under test is not associated with the Access Point. </summary>
		public const string DUT_NOT_ASSOCIATED_WITH_ACCESSPOINT = "COULD NOT DETECTED DEVICE UNDER TEST ON ACCESS POINT";

		/// <summary> Log error states wait for UE failed </summary>
		public const string USER_CANCELED_STEP = "USER CANCELED STEP - ASSOCIATE WITH NETWORK";

		/// <summary> Log error states multiple UEs are associated with the Access Point </summary>
		public const string MULTIPLE_UES_ASSOCIATED = "MULTIPLE UEs WERE ASSOCIATED";

		/// <summary> Log error states multiple infrastructure access points are detected </summary>
		public const string MULTIPLE_APS_WERE_DETECTED = "MULTIPLE ACCESS POINTS WERE DETECTED";

		/// <summary> Log error states the Access Point model does not match pulished list </summary>
		public const string ACCESSPOINT_MODEL_DOES_NOT_MATCH = "ACCESS POINT MODEL DOES NOT MATCH";

		/// <summary> Log error states the client is not associated with the Access Point </summary>
		public const string CLIENT_NOT_ASSOCIATED = "CLIENT NOT ASSOCIATED WITH AP";

		/// <summary> Application data Folder Path for Storing Settings Files </summary>
		public static string ApplicationFolder = 
			System.Environment.GetFolderPath( System.Environment.SpecialFolder.CommonApplicationData ) +
			@"\Miroria Communications\Test Manager\Modules\WiFi Performance Module\";
	}
}
