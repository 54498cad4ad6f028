/*
 * Groups data client settings into four sections: general, network interface card, connection
 * sharing and FTP options. Each root field creates its section, so a new instance is fully
 * populated with defaults. Every section is a flat set of public text, number or enum fields with
 * no behaviour.
 */
using System;

namespace DLTestCase
{
	[Serializable]
	public class UE_MiroriaDataClient
	{
		#region Default constructor

		#endregion Default constructor

		#region Root elements

		public GeneralType General = new GeneralType();
		public NetworkInterfaceCardType Network_Interface_Card = new NetworkInterfaceCardType();
		public InternetConnectionSharingType Internet_Connection_Sharing = new InternetConnectionSharingType();
		public FTPOptionsType FTP_Options = new FTPOptionsType();

		#endregion Root elements

		#region General

		public class GeneralType
		{
			#region Default constructor

			#endregion Default constructor

			#region Child elements

			public string Connection_Mode = "Dial-up Networking";
			public enum ConnectionVerificationTypeType
			{
				Ping,
				Delay
			}
			public ConnectionVerificationTypeType Connection_Verification_Type = ConnectionVerificationTypeType.Ping;
			/// <summary>
			/// This is a plain int, 5000 by default, and it keeps its value even when Ping is the
			/// chosen verification type.
			/// </summary>
			public int Connection_Verification_Delay = 5000;

			#endregion Child elements
		}
		public class NetworkInterfaceCardType
		{
			#region Default constructor

			#endregion Default constructor

			#region Child elements

			public string Interface_Identification_Method = "Network Assigned IP Address";
			/// <summary>
			/// This has the same default text as Internet_Connection_Sharing's
			/// Device_Interface_Name. The two are separate fields, so changing one leaves the other
			/// as it was.
			/// </summary>
			public string Device_Interface_Name = "Windows Mobile-based Internet Sharing Device";

			#endregion Child elements
		}
		public class InternetConnectionSharingType
		{
			#region Default constructor

			#endregion Default constructor

			#region Child elements

			public string Device_Interface_Name = "Windows Mobile-based Internet Sharing Device";

			#endregion Child elements
		}
		public class FTPOptionsType
		{
			#region Default constructor

			#endregion Default constructor

			#region Child elements

			public enum FTPModeType
			{
				Active,
				Passive
			}
			/// <summary>
			/// Active unless it is explicitly set to Passive.
			/// </summary>
			public FTPModeType FTP_Mode = FTPModeType.Active;

			#endregion Child elements
		}

		#endregion General
	}
}
