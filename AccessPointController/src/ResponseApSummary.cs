/*
 * Parses the access point summary table into ApSummaryInfo rows. Extract reads the access point
 * count from the line containing Number of APs, finds the last dashed separator line, and splits
 * that many following lines into columns. Results live in static fields that the instance
 * properties read, so every ResponseApSummary instance reports what the most recent Extract
 * stored.
 */
using System.Linq;
using System.Collections.Generic;
using System;

/*
AP Name               Slot  AP Model                 Ethernet MAC        Location                 Country  IP Address        Clients
-------------------------------------------------------------------------------------------------------------------------------------
AIR-CAP3702E-LAB-WL   2     AIR-CAP3702E-A-K9        2c:97:11:92:e8:ec   default location         US       192.168.3.10      0
*/

namespace AccessPointController
{
    /// <summary>
    /// One parsed table row; Clients is the row's last column converted to int.
    /// </summary>
    public class ApSummaryInfo
    {
        private string _name = "";
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _slot = "";
        public string Slot
        {
            get { return _slot; }
            set { _slot = value; }
        }
        private string _model = "";
        public string Model
        {
            get { return _model; }
            set { _model = value; }
        }
        private string _mac = "";
        public string MAC
        {
            get { return _mac; }
            set { _mac = value; }
        }
        private string _location = "";
        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }
        private string _country = "";
        public string Country
        {
            get { return _country; }
            set { _country = value; }
        }
        private string _ip = "";
        public string IP
        {
            get { return _ip; }
            set { _ip = value; }
        }
        private int _clients = 0;
        public int Clients
        {
            get { return _clients; }
            set { _clients = value; }
        }
    }//ApSummaryInfo

    //--------
	public class ResponseApSummary
	{
		/// <summary>
		/// Characters skipped at the start of the Number of APs line before the rest is parsed as
		/// the count.
		/// </summary>
		private const int TRIM_LENGTH = 50;
		#region Definitions
		/// <summary>
		/// Written only when a Number of APs line is found; Extract assigns it nowhere else.
		/// </summary>
		public static int _numAPs = 0;
        /// <summary>
        /// This list is static; each Extract starts it afresh.
        /// </summary>
        public static List<ApSummaryInfo> _apSummaryInfo = new List<ApSummaryInfo>();
		#endregion

		#region Properties

		public int NumberOfAPs
		{
			get
			{
				return _numAPs;
			}
		}//numberOfAPs

		public List<ApSummaryInfo> SummaryInfo
		{
			get
			{
				return _apSummaryInfo;
			}
		}//SummaryInfo

		#endregion

		public static ResponseApSummary Extract( List<String> Data )
		{
			ResponseApSummary points = new ResponseApSummary();
			_apSummaryInfo = new List<ApSummaryInfo>();
			
			try
			{
                Debug.WriteTrace("ResponseApSummary - Extract()");
				int numberLines = 0;
				int startLine = 0;
				foreach ( string dataLine in Data )
				{
                    if (dataLine.Contains("Number of APs"))
                    {
                        // Convert.ToInt32 accepts the surrounding whitespace left after removing
                        // the first 50 characters; a line shorter than that throws, and the catch
                        // below logs and rethrows.
                        _numAPs = Convert.ToInt32(dataLine.Remove(0, TRIM_LENGTH));
                    }
					if ( dataLine.Contains( "-----" ) )
					{
						// Rows start on the line after the separator; with several separator
						// lines, the last one wins.
						startLine = numberLines + 1;					
					}
					numberLines++;
				}

                if (_numAPs > 0)
                {
                    // Reads exactly _numAPs lines after the separator; if the data ends sooner,
                    // indexing throws and Extract rethrows.
                    for (int index = startLine; index < startLine + _numAPs; index++)
                    {
                        ApSummaryInfo info = new ApSummaryInfo();
                        List<string> dataEntries = Data[index].Split(' ').ToList();

                        // Splitting on single spaces leaves empty entries between runs of spaces,
                        // and those are dropped here. A location with an inner space, such as
                        // "default location", spans several entries, so the last three columns
                        // are counted from the end.
                        dataEntries.RemoveAll(dataEntry => dataEntry.Trim() == "");
                        // With fewer than seven entries the range count last - 6 goes negative and
                        // GetRange throws.
                        int last = dataEntries.Count - 1;

                        info.Name = dataEntries[0];
                        info.Slot = dataEntries[1];
                        info.Model = dataEntries[2];
                        info.MAC = dataEntries[3];
                        info.Location = string.Join(" ", dataEntries.GetRange(4, last - 6));
                        info.Country = dataEntries[last - 2];
                        info.IP = dataEntries[last - 1];
                        info.Clients = Convert.ToInt32(dataEntries[last]);
                        _apSummaryInfo.Add(info);
                    }
                }
			}
			catch ( Exception ex )
			{
                Debug.WriteException(ex, "ResponseApSummary - Extract()");
				// Rethrows the original exception after logging, so callers such as the query
				// steps see the failure.
				throw;
			}

			return points;
		}//Extract

		
	}//ResponseApSummary
}
