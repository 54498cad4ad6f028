using System;
using System.Collections.Generic;

namespace AccessPointController
{
	/// <summary> Class for response to #show client summary command. </summary>
	public class ResponseClientSummary
	{
		/// <summary> Used to discover the listing of the number of clients. </summary>
		const string NUMBER_OF_CLIENTS = "Number of Clients";

		/// <summary> Used to set the bound of the search. </summary>
		const int TRIM_LENGTH = 50;

		/// <summary> Number of clients found in client summary listing. </summary>
		public static int _numClients = 0;

		/// <summary> List of client summary info structures. </summary>
		public static List<ClientSummaryInfo> _clientSummaryInfo = new List<ClientSummaryInfo>();

		/// <summary> Accessor for number of clients. </summary>
		public int NumberOfClients
		{
			get{ return _numClients;}
		}

		/// <summary> Accessor for list of client summary info structures. </summary>
		public List<ClientSummaryInfo> SummaryInfo
		{
			get{ return _clientSummaryInfo; }
		}

		/// <summary> Extracts client summary info from the result of #show client summary </summary>
		/// <param name="Data"> Data received from the client. </param>
		/// <returns> [ResponseClientSummary] </returns>
		public static ResponseClientSummary Extract(List<string> Data)
		{
			// State is static, so every instance's accessors show the latest Extract. An exception
			// part way through leaves the list partly filled.
			_numClients = 0;
			_clientSummaryInfo = new List<ClientSummaryInfo>();
            ResponseClientSummary result = new ResponseClientSummary();

			try
			{
				Debug.WriteTrace("ResponseClientSummary - Extract()");
				//  Check the number of clients
				int index = 0;
				int markerIndex = 0;

				foreach (string response in Data)
				{
					Debug.WriteDebug("ResponseString: " + response);
				}
				
				foreach (string response in Data)
				{
					if (response.Contains(NUMBER_OF_CLIENTS))
					{
						_numClients = Convert.ToInt32(ExtractParameter(response));
						Debug.WriteDebug("Number of Clients string: " + response);
						Debug.WriteDebug("Number of Clients: " + _numClients.ToString());
					}

					// When several dashed lines appear, the last one decides where the client rows
					// start.
					if (response.Contains("-----"))
					{			
						//  Client details begin 1 index after detected '-----' text
						markerIndex = index + 1;
					}

					index++;
				}

				//  If clients are associated, extract client details
				if (_numClients > 0)
				{
					for (int clientIndex = markerIndex; clientIndex < (markerIndex + _numClients); clientIndex++)
					{
						ClientSummaryInfo info = new ClientSummaryInfo();
						Debug.WriteDebug("Client Detail string: " + Data[clientIndex]);
						// Each row needs at least seven space-separated fields, and the fifth must
						// parse as an integer.
						string[] detailStrings = Data[clientIndex].Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);

						for (int k = 0; k < detailStrings.Length; k++)
						{
							Debug.WriteDebug("[" + k.ToString() + "] : " + detailStrings[k]);
						}
						info.MacAddr = detailStrings[0];
						info.ApName = detailStrings[1];
						info.Slot = detailStrings[2];
						info.Status = detailStrings[3];
						info.WLAN = Convert.ToInt32(detailStrings[4]);
						info.Auth = detailStrings[5];
						info.Protocol = detailStrings[6];
						_clientSummaryInfo.Add(info);
					}
				}
			}
			catch(Exception ex)
			{
				Debug.WriteException(ex, "ResponseClientSummary - Extract()");
				throw;
			}
			Debug.WriteTrace("ResponseClientSummary - ~Extract()");
			return result;
		}

		/// <summary>
		/// Method to extract the packet elements from a response line.
		/// </summary>
		/// <param name="TextStr"> String used to parse packet numbers. </param>
		/// <returns> The packet number of transmitted packets. </returns>
		private static string ExtractParameter(string TextStr)
		{
			// This drops the first TRIM_LENGTH characters, so the value must begin at column 50. A
			// shorter line throws ArgumentOutOfRangeException, which Extract logs and rethrows.
			return TextStr.Remove(0, TRIM_LENGTH).Trim(new char[]{'\r', '\n'});
		}
	}
}
