/*
 * Holds connection settings for a data client as three strings in one nested section. The root
 * field creates that section eagerly, so a new instance already carries its defaults.
 */
using System;

namespace DLTestCase
{
	[Serializable]
	public class Platform_MiroriaDataClient
	{
		#region Default constructor

		#endregion Default constructor

		#region Root elements

		public MiroriaDataClientType Miroria_Data_Client = new MiroriaDataClientType();

		#endregion Root elements

		#region Miroria Data Client

		public class MiroriaDataClientType
		{
			#region Default constructor

			#endregion Default constructor

			#region Child elements

			public string Dialup_Connection = "TestDrive Data Connection";
			public string Client_IP_Address = "192.168.0.61";
			public string Server_IP_Address = "192.168.0.70";

			#endregion Child elements
		}

		#endregion Miroria Data Client
	}
}
