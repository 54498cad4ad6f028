/*
 * Turns the stored results of one WiFi test case into report rows, one row per call. SetupDLL must
 * run first. It takes the test case number from the folder name and reads from Results.mdb the
 * Summary status and description, the SummaryResults values and the ResultMessage texts. It then
 * picks a test type from the description and parses the messages into path loss iterations and QoS
 * streams. GetRowDataWithFormating is then called again and again, and RowIndex picks the single
 * row it emits: blank opening rows, a summary block whose layout depends on the test type, a path
 * loss or stream table, and optionally every raw message. RowIndex going back to 0 marks the end,
 * which DebugSweepRows relies on, and the Add formatters share _resultIndex as a cursor into the
 * lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Data.OleDb;
using System.Diagnostics;

using System.Windows.Forms;

using ADODB;



namespace Miroria.Reports.CustomerReportSourceData
{
	/// <summary>
	/// All parsed data lives in instance fields that SetupDLL replaces, so the row methods always
	/// describe the test case from the most recent SetupDLL call.
	/// </summary>
	public class WiFiResults : ReportBase
	{
        /// <summary>
        /// When false, GetRowDataWithFormating ends the report right after the path loss or stream
        /// table by setting RowIndex back to 0. When true, it adds a titled section that lists
        /// every entry of _resultsMessageList, one per row.
        /// </summary>
        private bool INCLUDE_UNFILTERED_IN_REPORT = false;

		/// <summary>
		/// Helper used for every database query and for writing every bordered, centered or
		/// pass/fail cell.
		/// </summary>
		private WiFiUtils _utils = new WiFiUtils();

		/// <summary>
		/// Chosen in SetupDLL from the Summary description text. It decides which messages are
		/// parsed and which summary layout the row methods emit. It stays Unknown when no
		/// description matches, and then falls through to the throughput summary layout without a
		/// title cell.
		/// </summary>
		private WiFiUtils.TestType _testType = WiFiUtils.TestType.Unknown;
        /// <summary>
        /// Parsed from the first word of the test case folder name. _testIDstr is its text form,
        /// spliced into the TestCaseID filter of every query.
        /// </summary>
        private int _testID = 0;
        private string _testIDstr = "";
        /// <summary>
        /// Shared cursor into whichever list the current formatter walks: path loss iterations, QoS
        /// streams or messages. The second header row of each table resets it to 0 so the data rows
        /// start at the first item. The summary formatters also step it and set it back to 0 when
        /// done.
        /// </summary>
        private int _resultIndex = 0;
        /// <summary>
        /// Status from the Summary row, shown as the overall pass/fail cell at the start of every
        /// summary data row.
        /// </summary>
        private string _testStatus = "N/A";
        private string _testDescription = "N/A";
        /// <summary>
        /// _summaryResult is a scratch object reused while filling _summaryResultList. The list
        /// keeps the SummaryResults rows in query order, and the formatters read values by position
        /// (index 0, 1, 2 ...).
        /// </summary>
        private SummaryResultInfo _summaryResult = null;
        private List<SummaryResultInfo> _summaryResultList = null;
        /// <summary>
        /// Holds the test case folder passed to the most recent SetupDLL call.
        /// </summary>
        private string _lastPath = "";
        /// <summary>
        /// _resultsMessage is a scratch object for filling _resultsMessageList. The list holds the
        /// ResultMessage rows and, when there are no summary results, ErrorMessage rows appended
        /// after them.
        /// </summary>
        private ResultsMessageInfo _resultsMessage = null;
        private List<ResultsMessageInfo> _resultsMessageList = null;
        /// <summary>
        /// One entry per accepted Pathloss message, in message order. A non-empty list selects the
        /// path loss table in the report.
        /// </summary>
        private List<PathLossIteration> _pathLossIterationList = null;
        /// <summary>
        /// One entry per Stream message. The stream table is shown only when there are no path loss
        /// iterations.
        /// </summary>
        private List<QoSStream> _qosStreamList = null;

        /// <summary>
        /// Name/value pair from one SummaryResults row; both default to "N/A" until set.
        /// </summary>
        private class SummaryResultInfo
		{
            private string _resultName = "N/A";
			public string ResultName
			{
				get { return _resultName; }
                set { _resultName = value; }
			}

            private string _resultValue = "N/A";
			public string ResultValue
			{
				get { return _resultValue; }
                set { _resultValue = value; }
			}
		}

        /// <summary>
        /// ID and text of one ResultMessage or ErrorMessage row.
        /// </summary>
        private class ResultsMessageInfo
		{
            private int _msgID = 0;
			public int MsgID
			{
				get { return _msgID; }
                set { _msgID = value; }
			}

            private string _message;
			public string Message
			{
				get { return _message; }
                set { _message = value; }
			}
		}

        /// <summary>
        /// One Tx rate label and the percentage of time reported for it, parsed from the
        /// Percentages part of a Pathloss message.
        /// </summary>
        private class TxRatePair
        {
            public string Rate;
            public double Percent;
        }

        /// <summary>
        /// One Pathloss message turned into a report row. Band and limit come from the preceding
        /// STARTING message or from the summary values, the rest from the message itself, and
        /// PassFail is derived from Thruput and Limit.
        /// </summary>
        private class PathLossIteration
        {
            public int PathLoss;
            public string Band = "n/a";
            public string SNR = "n/a";
            public double Thruput;
            public double Limit;
            public string PassFail = "n/a";

            /// <summary>
            /// Created empty in the constructor so the parser can add pairs without a null check.
            /// Its length may differ from one iteration to the next.
            /// </summary>
            public List<TxRatePair> RatePercentages;
            public PathLossIteration()
            {
                RatePercentages = new List<TxRatePair>();
            }
        }

        /// <summary>
        /// Columns of one Stream message, kept as the raw text tokens.
        /// </summary>
        private class QoSStream
        {
            public string QoS = "n/a";
            public string Block1 = "n/a";
            public string Block2 = "n/a";
            public string PcntChange = "n/a";
            public string PassFail = "n/a";
        }

        /// <summary>
        /// Largest RatePercentages count over all iterations. It sets how many Tx Rate / % of time
        /// column pairs the path loss header has, and so its title width of 6 + 2 × this value (3
        /// pairs give 12).
        /// </summary>
        private int _maxTxRatePairs = 0;

        public WiFiResults()
			: base()
		{
		}

		/// <param name="resultsFolderPath">
		/// full pathname of the folder that holds the results database
		/// </param>
		/// <param name="testCaseFolderPath">
		/// full pathname of the current test case folder; its name starts with the test case number
		/// </param>
		/// <param name="testCaseName">
		/// name of the current test case
		/// </param>
        public override void SetupDLL(string resultsFolderPath, string testCaseFolderPath, string testCaseName, bool first)
		{
            // Everything below must run before any row method, because the lists it creates start
            // out null. Any exception is logged and rethrown, so a bad folder name or an
            // unreadable database aborts setup for the caller.
            try
            {
                Debug.WriteInfo(" ------------------------------------------- ");
                Debug.WriteTrace("WiFiResults - SetupDLL()");
                Debug.WriteInfo("SetupDLL: Results folder = " + resultsFolderPath);
                // Rewinds the report to its first row for the new test case.
                RowIndex = 0;

                _lastPath = testCaseFolderPath;

                // Reset per test case so the column count and type from the previous case do not
                // carry over. _testStatus and _testDescription are not reset here, so they keep
                // earlier values when no Summary row is found.
                _maxTxRatePairs = 0;
                _resultIndex = 0;
                _testType = WiFiUtils.TestType.Unknown;

                // The database is always Results.mdb directly inside the results folder, joined to
                // the folder path with a backslash.
                string dataSource = resultsFolderPath + @"\Results.mdb";

                // The test case number is the first space-separated word of the folder name. For
                // example, a folder named "12 Max Throughput" gives _testID 12 and _testIDstr
                // "12". A non-numeric first word makes Convert.ToInt32 throw.
                string[] fileParts = Path.GetFileName(testCaseFolderPath).Split(new char[] { ' ' });
                _testID = Convert.ToInt32(fileParts[0]);
                _testIDstr = _testID.ToString();
                Debug.WriteInfo("SetupDLL: Test case name and number = " + testCaseName + " - " + _testIDstr);

                // Fresh lists on every call. If Results.mdb is missing they stay empty, and the
                // summary data row then prints the red failure line.
                _summaryResultList = new List<SummaryResultInfo>();
                _resultsMessageList = new List<ResultsMessageInfo>();
                _pathLossIterationList = new List<PathLossIteration>();
                _qosStreamList = new List<QoSStream>();

                if (File.Exists(dataSource))
                {
                    // base information
                    ArrayList dataCollected = _utils.QueryDatabase("SELECT [Status],[Description] FROM Summary WHERE [TestCaseID]=" + _testIDstr + ";", dataSource);
                    // Each returned row is one string that is split on commas: the first field is
                    // Status, the second is Description. Only the first row is used.
                    if (dataCollected.Count > 0)
                    {
                        // Description is only the second comma field, so a description that itself
                        // contains a comma is cut there before the type tests below.
                        string[] results = ((string)dataCollected[0]).Split(new char[] { ',' });

                        _testStatus = results[0];
                        _testDescription = results[1];
                        Debug.WriteInfo("Test: " + _testDescription + ";  Status == " + _testStatus);

                        // The first match wins, so the order matters. "Thr_BiD" is tested before
                        // "GartaTra Thr-" so that a description containing both is read as
                        // bidirectional. If nothing matches, _testType stays Unknown.
                        if (_testDescription.Contains("GartaTra TvR-"))
                            _testType = WiFiUtils.TestType.ThroughputVsRange;
                        else if (_testDescription.Contains("Thr_BiD"))
                            _testType = WiFiUtils.TestType.ThroughputMaxBi;
                        else if (_testDescription.Contains("GartaTra Thr-"))
                            _testType = WiFiUtils.TestType.ThroughputMax;
                        else if (_testDescription.Contains("GartaTra ThrFr-"))
                            _testType = WiFiUtils.TestType.ThroughputFragmentation;
                        else if (_testDescription.Contains("GartaTra ThrPkt-"))
                            _testType = WiFiUtils.TestType.ThroughputPacketSize;
                        else if (_testDescription.Contains("GartaTra ThrSNR-"))
                            _testType = WiFiUtils.TestType.ThroughputSNR;
                        else if (_testDescription.Contains("GartaTra AMPDU"))
                            _testType = WiFiUtils.TestType.ThroughputAMPDU;
                        else if (_testDescription.Contains("GartaTra DRS-"))
                            _testType = WiFiUtils.TestType.DataRateSensitivity;
                        else if (_testDescription.Contains("GartaTra CON-1"))
                            _testType = WiFiUtils.TestType.ConnectivityReAssoc;
                        else if (_testDescription.Contains("GartaTra CON-2"))
                            _testType = WiFiUtils.TestType.ConnectivityPathloss;
                        else if (_testDescription.Contains("GartaTra CON-3"))
                            _testType = WiFiUtils.TestType.ConnectivitySwitchOn;
                        else if (_testDescription.Contains("GartaTra IP-1"))
                            _testType = WiFiUtils.TestType.RTPPrioritization;
                    }
                    else
                        Debug.WriteInfo("Database does not contain Summary record for test count: " + _testIDstr);

                    // get the summary results
                    _summaryResultList.Clear();
                    // If this query throws, the previous result (the Summary row) is cleared
                    // instead, so the summary list stays empty and the report treats the test as
                    // failed. The two excluded ResultName values never reach the list, so the
                    // positional indexes in the formatters count only the remaining rows.
                    try { dataCollected = _utils.QueryDatabase("SELECT [ResultName],[ResultValue] FROM SummaryResults WHERE [ResultName]<>'Step Status' and [ResultName]<>'Current Step' and [TestCaseID]=" + _testIDstr + ";", dataSource); }
                    catch { dataCollected.Clear(); }
                    if (dataCollected.Count > 0)
                    {
                        for (int i = 0; i < dataCollected.Count; i++)
                        {
                            // Only the first two comma fields are kept. The value is the text
                            // after the first comma up to the next comma.
                            string[] results = ((string)dataCollected[i]).Split(new char[] { ',' });
                            _summaryResult = new SummaryResultInfo();
                            _summaryResult.ResultName = results[0];
                            _summaryResult.ResultValue = results[1];
                            _summaryResultList.Add(_summaryResult);

                            Trace.WriteLine("TraceLog = " + _summaryResult.ResultName + "TraceResult = " + _summaryResult.ResultValue);
                        }
                    }

                    // get the list of results messages
                    dataCollected = _utils.QueryDatabase("SELECT [RowIndex] FROM MasterInformation WHERE [TableName]='ResultMessage' AND [TestCaseID]=" + _testIDstr + ";", dataSource);
                    // The first and last RowIndex values returned bound this test case's
                    // ResultMessage IDs, taken in the order the rows come back. For example, rows
                    // 120, 121 and 125 give the range 120..125. With no rows both stay 0, and the
                    // next query asks for ID 0 only.
                    int firstMessageRecord = 0;
                    int lastMessageRecord = 0;
                    if (dataCollected.Count > 0)
                    {
                        firstMessageRecord = Convert.ToInt32((string)dataCollected[0]);
                        lastMessageRecord = Convert.ToInt32((string)dataCollected[(dataCollected.Count - 1)]);

                        Trace.WriteLine("records for test " + _testIDstr + " in ResultMessage from rows " + firstMessageRecord.ToString() + " to " + lastMessageRecord.ToString());
                    }

                    _resultsMessageList.Clear();
                    // Pulls every message whose ID lies in that range, both ends included as with
                    // SQL BETWEEN.
                    dataCollected = _utils.QueryDatabase("SELECT [ID],[Message] FROM ResultMessage WHERE [ID] BETWEEN " + firstMessageRecord.ToString() + " and " + lastMessageRecord.ToString() + ";", dataSource);
                    if (dataCollected.Count > 0)
                    {
                        Trace.WriteLine("record count = " + dataCollected.Count);

                        for (int i = 0; i < dataCollected.Count; i++)
                        {
                            string tempStr = (string)dataCollected[i];
                            string[] results = tempStr.Split(new char[] { ',' });
                            _resultsMessage = new ResultsMessageInfo();
                            _resultsMessage.MsgID = Convert.ToInt32(results[0]);
                            // The message is everything after the first comma, so commas inside
                            // the message text are kept. Taking results[1] would cut it at its
                            // first comma.
                            _resultsMessage.Message = tempStr.Substring(tempStr.IndexOf(',') + 1);
                            _resultsMessageList.Add(_resultsMessage);
                        }
                    }

                    // Band starts as n/a, so Pathloss lines that come before any STARTING line
                    // show n/a as their band.
                    _pathLossIterationList.Clear();
                    string currentBand = "n/a";
                    double currentLimit = 0;
                    // For these throughput types, every iteration's limit defaults to the second
                    // summary value × 1000; "12.5" gives 12500. A later STARTING message overrides
                    // it. Other types start at 0, which shows iterations as n/a unless a STARTING
                    // line or an SNR value sets a limit.
                    if (_testType == WiFiUtils.TestType.ThroughputMax ||
                        _testType == WiFiUtils.TestType.ThroughputFragmentation ||
                        _testType == WiFiUtils.TestType.ThroughputAMPDU ||
                        _testType == WiFiUtils.TestType.ThroughputPacketSize)
                    {
                        // The guard needs at least two summary rows. With fewer, these types keep
                        // a limit of 0 until a STARTING line sets one.
                        if (_summaryResultList.Count > 1)
                            currentLimit = Convert.ToDouble(_summaryResultList[1].ResultValue) * 1000.0;
                    }
                    // Walks the messages in order. A STARTING line sets the band and limit used by
                    // the Pathloss lines after it, so message order matters.
                    for (int i = 0; i < _resultsMessageList.Count; i++)
                    {
                        string tempStr = _resultsMessageList[i].Message;
                        if (tempStr.StartsWith("STARTING "))
                        {
                            char[] splitCharArr = { ' ' };
                            // Splitting on spaces with empty entries removed makes the second word
                            // the band. The limit is the text before "<Color>" in the first word
                            // that contains it; "40.5<Color>" gives 40.5. If no word contains it,
                            // index equals results.Length and the indexing throws. If the text
                            // does not parse, TryParse sets currentLimit to 0.
                            string[] results = tempStr.Split(splitCharArr, StringSplitOptions.RemoveEmptyEntries);
                            currentBand = results[1];
                            int index = 0;
                            for (; index < results.Length; index++)
                                if (results[index].Contains("<Color>"))
                                    break;

                            int resultPos = results[index].IndexOf("<Color>");
                            results[index] = results[index].Remove(resultPos);

                            double.TryParse(results[index], out currentLimit);
                        }
                        else if (tempStr.StartsWith("Pathloss") && !tempStr.Contains("Retrying Step"))
                        {
                            // For ThroughputMaxBi, or for an SNR test reaching a Pathloss line
                            // without an SNR part, this break leaves the whole message loop. No
                            // later message, including STARTING or Stream lines, is then parsed.
                            if (_testType == WiFiUtils.TestType.ThroughputMaxBi ||
                                (_testType == WiFiUtils.TestType.ThroughputSNR && !tempStr.Contains(" - SNR: ")))
                                break;

                            PathLossIteration pli = new PathLossIteration();
                            pli.Band = currentBand;
                            pli.Limit = currentLimit;
                            // Reads the two characters at offset 10 as the path loss, so the value
                            // must be two digits at that position. Non-numeric text or a shorter
                            // line throws.
                            pli.PathLoss = Convert.ToInt32(tempStr.Substring(10, 2));
                            // Throughput is the text from 8 characters past "Result:" (the label
                            // plus one space) up to the next " - Tx". For example, "Result: 45.27
                            // - Tx" yields 45.27.
                            int resultPos = tempStr.IndexOf("Result:");
                            int resultEnd = tempStr.IndexOf(" - Tx", resultPos);
                            resultPos = resultPos + 8;
                            pli.Thruput = Convert.ToDouble(tempStr.Substring(resultPos, (resultEnd - resultPos)));

                            if (_testType == WiFiUtils.TestType.ThroughputSNR)
                            {
                                // SNR is the text from 8 characters past " - SNR:" (the label plus
                                // one space) up to the next "dB"; " - SNR: 20dB" gives "20". With
                                // at least four summary values, SNR "20" takes the fourth value ×
                                // 1000 as the limit and "10" the second value, matching the 10dB
                                // and 20dB pairs in the SNR summary row. Any other SNR keeps the
                                // current limit.
                                resultPos = tempStr.IndexOf(" - SNR:");
                                resultEnd = tempStr.IndexOf("dB", resultPos);
                                resultPos = resultPos + 8;
                                pli.SNR = tempStr.Substring(resultPos, (resultEnd - resultPos));

                                if (_summaryResultList.Count >= 4)
                                {
                                    if (pli.SNR == "20")
                                        pli.Limit = Convert.ToDouble(_summaryResultList[3].ResultValue) * 1000.0;
                                    else if (pli.SNR == "10")
                                        pli.Limit = Convert.ToDouble(_summaryResultList[1].ResultValue) * 1000.0;
                                }
                            }

                            // A limit of 0 means no limit was found, and the row shows n/a.
                            // Otherwise throughput must be strictly above the limit: 45.27 against
                            // 40 passes, but 40 against 40 fails.
                            if (pli.Limit == 0)
                                pli.PassFail = "n/a";
                            else if (pli.Thruput > pli.Limit)
                                // we passed
                                pli.PassFail = "Pass";
                            else
                                // we failed
                                pli.PassFail = "Fail";

                            // Skips "Percentages" (11 characters) and three more, then splits the
                            // rest on ':' and ','. The trimmed tokens alternate rate and percent.
                            resultPos = tempStr.IndexOf("Percentages");

                            tempStr = tempStr.Substring(resultPos + 14);

                            char[] tempDelim = { ':', ',' };
                            string[] results = tempStr.Split(tempDelim, StringSplitOptions.RemoveEmptyEntries);
                            for (int j = 0; j < results.Length; j++)
                                results[j] = results[j].Trim();

                            // Tokens are read in pairs, with j++ inside the body consuming the
                            // percent. The loop stops at a rate-position token containing
                            // "<Color>", so "54: 70.0, 48: 30.0, <Color>..." gives (54, 70.0) and
                            // (48, 30.0). A percent token that is not a number throws.
                            for (int j = 0; j < results.Length; j++)
                            {
                                if (results[j].Contains("<Color>"))
                                    break;

                                TxRatePair trp = new TxRatePair();
                                trp.Rate = results[j++];
                                trp.Percent = Convert.ToDouble(results[j]);
                                pli.RatePercentages.Add(trp);
                            }

                            // Tracks the widest iteration so the header has a column pair for
                            // every rate in every row.
                            if (pli.RatePercentages.Count > _maxTxRatePairs)
                                _maxTxRatePairs = pli.RatePercentages.Count;

                            _pathLossIterationList.Add(pli);
                        }
                        else if (tempStr.StartsWith("Stream"))
                        {
                            char[] splitCharArr = { ' ' };
                            // Tokens 1 to 3 of the space-split line fill QoS, Block1 and Block2.
                            // The fifth token is cut at its '%', so "Stream A 10.2 9.8 -3.9%"
                            // gives PcntChange "-3.9", and a token without '%' gives "n/a". A line
                            // with fewer than five tokens throws.
                            string[] results = tempStr.Split(splitCharArr, StringSplitOptions.RemoveEmptyEntries);
                            QoSStream qosStream = new QoSStream();
                            qosStream.QoS = results[1];
                            qosStream.Block1 = results[2];
                            qosStream.Block2 = results[3];
                            int resultPos = results[4].IndexOf("%");
                            if (resultPos < 0)
                                qosStream.PcntChange = "n/a";
                            else
                                qosStream.PcntChange = results[4].Substring(0, resultPos);
                            _qosStreamList.Add(qosStream);
                        }
                    }

                    // if there is nothing in the Summary Results, then the test failed and it should
                    // have an Error Message record. In order to get ahold of that error message,
                    // we have to get the MasterInformation rows first so that we look in the correct table
                    if (_summaryResultList.Count == 0)
                    {
                        // The IDs are copied out first because dataCollected is reused by the
                        // per-ID queries inside the loop.
                        dataCollected = _utils.QueryDatabase("SELECT [RowIndex] FROM MasterInformation WHERE [TestCaseID]=" + _testIDstr + " and [TableName]='ErrorMessage';", dataSource);
                        List<string> idList = new List<string>();
                        for (int i = 0; i < dataCollected.Count; i++)
                            idList.Add((string)dataCollected[i]);

                        foreach (string entry in idList)
                        {
                            // Only the first row per ID is kept. These messages follow any
                            // ResultMessage rows and appear only in the unfiltered section.
                            dataCollected = _utils.QueryDatabase("SELECT [Message] FROM ErrorMessage WHERE [ID]=" + entry + ";", dataSource);
                            if (dataCollected.Count > 0)
                            {
                                _resultsMessage = new ResultsMessageInfo();
                                _resultsMessage.MsgID = Convert.ToInt32(entry);
                                _resultsMessage.Message = (string)dataCollected[0];
                                _resultsMessageList.Add(_resultsMessage);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Logged and rethrown so the caller still sees the failure.
                Debug.WriteException(ex, "WiFiResults - SetupDLL()");
                throw;
            }
        }	//	end of SetupDLL()

		// GetRowHeadersWithFormating is used by the Template module to get ALL row headers
		public ArrayList GetRowHeadersWithFormating(Hashtable htBaseFormat)
        {
            Debug.WriteTrace("WiFiResults - GetRowHeadersWithFormating()");

			// Always an empty list. Every row of this report, headers included, comes from
			// GetRowDataWithFormating.
			return new ArrayList();
		}

		/// <summary>
		/// Returns the cells of the single row named by RowIndex and moves RowIndex on, so the
		/// caller keeps calling until RowIndex is back at 0. Rows 0–1 are blank, rows 2–6 hold the
		/// summary block, rows 7–8 are blank, and the table starts at row 9.
		/// </summary>
		public ArrayList GetRowDataWithFormating(Hashtable htBaseFormat)
		{
			Debug.WriteTrace("WiFiResults - GetRowDataWithFormating(); RowIndex = " + RowIndex.ToString());

			ArrayList dataForReport = new ArrayList();

            // Two blank rows open every report, so the summary block starts at row 2.
            int titleRows = 2;
            // unfilteredBegining is 2 + 4 + 3 = 9, the first row of the path loss or stream table.
            // With 5 iterations, unfilteredStarting is 9 + 5 + 2 + 3 = 19: rows 9–10 are headers,
            // 11–15 data, 16–18 blank, and 19 the unfiltered title.
            int unfilteredBegining = titleRows + 4 + 3;       // summary results start at titleRows+4; then 2 blank lines
            int unfilteredStarting = unfilteredBegining; 
            bool displayStreams = false;
            bool displaySNRs = false;
            // Path loss iterations take priority: streams are shown only when there are no
            // iterations. With neither, the unfiltered section starts right at row 9.
            if (_pathLossIterationList.Count > 0)
            {
                displaySNRs = true;
                unfilteredStarting = unfilteredBegining + _pathLossIterationList.Count + 2 + 3;
            }
            else if (_qosStreamList.Count > 0)
            {
                displayStreams = true;
                unfilteredStarting = unfilteredBegining + _qosStreamList.Count + 2 + 3;
            }
            else
                unfilteredStarting = titleRows + 4 + 3;


            try
            {
                // Write out the report title, base on the RowIndex
                if (RowIndex < titleRows)
                {
                    AddBlankLine(htBaseFormat, dataForReport);
                    NextRow();
                }
                else if (RowIndex == titleRows)
                {
                    // Row 2 is the first title row only for the SNR and connectivity types. The
                    // other layouts start one row later and put a blank row here.
                    if (_testType == WiFiUtils.TestType.ThroughputSNR)
                        AddSNRSummaryHeader(htBaseFormat, 1, dataForReport);
                    else if (_testType == WiFiUtils.TestType.ConnectivityReAssoc || _testType == WiFiUtils.TestType.ConnectivityPathloss || _testType == WiFiUtils.TestType.ConnectivitySwitchOn)
                        AddConnectivitySummaryHeader(htBaseFormat, 1, dataForReport);
                    else
                    {
                        AddBlankLine(htBaseFormat, dataForReport);
                        NextRow();
                    }
                }
                else if (RowIndex == titleRows + 1)
                {
                    // Row 3 is the second header row for SNR and connectivity, or the title row
                    // for RTPPrioritization and the throughput layouts.
                    if (_testType == WiFiUtils.TestType.ThroughputSNR)
                        AddSNRSummaryHeader(htBaseFormat, 2, dataForReport);
                    else if (_testType == WiFiUtils.TestType.ConnectivityReAssoc || _testType == WiFiUtils.TestType.ConnectivityPathloss || _testType == WiFiUtils.TestType.ConnectivitySwitchOn)
                        AddConnectivitySummaryHeader(htBaseFormat, 2, dataForReport);
                    else if (_testType == WiFiUtils.TestType.RTPPrioritization)
                        AddPrioritizationSummaryHeader(htBaseFormat, 1, dataForReport);
                    else
                        AddThroughputSummaryHeader(htBaseFormat, 1, dataForReport);
                }
                else if (RowIndex == titleRows + 2)
                {
                    // ConnectivityPathloss has only two header rows, so its data goes on row 4 and
                    // row 5 is left blank.
                    if (_testType == WiFiUtils.TestType.ThroughputSNR)
                        AddSNRSummaryHeader(htBaseFormat, 3, dataForReport);
                    else if (_testType == WiFiUtils.TestType.ConnectivityReAssoc || _testType == WiFiUtils.TestType.ConnectivitySwitchOn )
                        AddConnectivitySummaryHeader(htBaseFormat, 3, dataForReport);
                    else if (_testType == WiFiUtils.TestType.ConnectivityPathloss)
                        AddConnectivitySummaryData(htBaseFormat, dataForReport);
                    else if (_testType == WiFiUtils.TestType.RTPPrioritization)
                        AddPrioritizationSummaryHeader(htBaseFormat, 2, dataForReport);
                    else
                        AddThroughputSummaryHeader(htBaseFormat, 2, dataForReport);
                }
                else if (RowIndex == (titleRows + 3))
                {
                    // Row 5 holds the summary data for most types. ConnectivityReAssoc, which has
                    // four header rows, puts its fourth header here and its data on row 6.
                    if (_testType == WiFiUtils.TestType.ThroughputSNR)
                        AddSNRSummaryData(htBaseFormat, dataForReport);
                    else if (_testType == WiFiUtils.TestType.ConnectivityReAssoc)
                        AddConnectivitySummaryHeader(htBaseFormat, 4, dataForReport);
                    else if (_testType == WiFiUtils.TestType.ConnectivityPathloss)
                    {
                        // empty data row
                        AddBlankLine(htBaseFormat, dataForReport);
                        NextRow();
                    }
                    else if (_testType == WiFiUtils.TestType.ConnectivitySwitchOn)
                        AddConnectivitySummaryData(htBaseFormat, dataForReport);
                    else if (_testType == WiFiUtils.TestType.RTPPrioritization)
                        AddPrioritizationSummaryData(htBaseFormat, dataForReport);
                    else
                        AddThroughputSummaryData(htBaseFormat, dataForReport);
                }
                else if (RowIndex == (titleRows + 4))
                {
                    // Row 6 is data only for ConnectivityReAssoc. Every other type already wrote
                    // its data and gets a blank row.
                    if (_testType == WiFiUtils.TestType.ConnectivityReAssoc)
                        AddConnectivitySummaryData(htBaseFormat, dataForReport);
                    else
                    {
                        // empty data row
                        AddBlankLine(htBaseFormat, dataForReport);
                        NextRow();
                    }
                }
                else if (RowIndex < unfilteredBegining)
                {
                    // Rows 7 and 8 separate the summary block from the table.
                    AddBlankLine(htBaseFormat, dataForReport);
                    NextRow();
                }
                else if (displaySNRs && RowIndex < unfilteredBegining + _pathLossIterationList.Count + 2)
                {
                    // Row 9 is the table title and row 10 the column headers. Resetting
                    // _resultIndex at row 10 makes the data rows start at the first iteration.
                    if (RowIndex == unfilteredBegining)
                        AddPathLossIterationHeader(htBaseFormat, 1, dataForReport);
                    else if (RowIndex == (unfilteredBegining + 1))
                    {
                        AddPathLossIterationHeader(htBaseFormat, 2, dataForReport);
                        _resultIndex = 0;
                    }
                    else if (RowIndex < unfilteredBegining + _pathLossIterationList.Count + 2)
                    {
                        // Each data row emits the next iteration. With 5 iterations, rows 11–15
                        // emit indexes 0–4.
                        AddPathLossIterationData(htBaseFormat, dataForReport);
                    }
                }
                else if (displayStreams && RowIndex < unfilteredBegining + _qosStreamList.Count + 2)
                {
                    // The same two header rows and cursor reset as the path loss table, applied to
                    // the stream list.
                    if (RowIndex == unfilteredBegining)
                        AddQOSStreamHeader(htBaseFormat, 1, dataForReport);
                    else if (RowIndex == (unfilteredBegining + 1))
                    {
                        AddQOSStreamHeader(htBaseFormat, 2, dataForReport);
                        _resultIndex = 0;
                    }
                    else if (RowIndex < unfilteredBegining + _qosStreamList.Count + 2)
                        AddQOSStreamData(htBaseFormat, dataForReport);
                }
                else if (INCLUDE_UNFILTERED_IN_REPORT)
                {
                    // Rows between the end of the table and unfilteredStarting are blank, followed
                    // by one title row and then one message per row. When this section is off and
                    // the tables are done, the closing else sets RowIndex to 0, which ends the
                    // report.
                    if (RowIndex < unfilteredStarting)
                    {
                        AddBlankLine(htBaseFormat, dataForReport);
                        NextRow();
                    }
                    else if (RowIndex == unfilteredStarting)
                    {
                        // The title spans 10 columns. Resetting _resultIndex here makes the
                        // message rows start at the first message.
                        _utils.AddCellWithBorders("Report Messages for the test - Unfiltered", 10, htBaseFormat, dataForReport);
                        NextRow();
                        _resultIndex = 0;
                    }
                    else if (RowIndex < (unfilteredStarting + _resultsMessageList.Count + 1))
                        AddReportMessagesUnfiltered(htBaseFormat, dataForReport);
                }
                else
                    RowIndex = 0;
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiResults - GetRowDataWithFormating()");
                throw;
            }

			// A row whose branch adds no cells returns an empty list.
			return dataForReport;
		}	//	end of GetRowDataWithFormating()

        // GetRowHeaders is used by the Template module to get ALL row headers
		public ArrayList GetRowHeaders()
		{
            Debug.WriteTrace("WiFiResults - GetRowHeaders()");

			// Empty list; rows come only from GetRowDataWithFormating.
			return new ArrayList();
		}

		public ArrayList GetRowData()
		{
			Debug.WriteTrace("WiFiResults - GetRowData()");
			
			// Empty list as well; the unformatted row path produces no data.
			return new ArrayList();
		}

        /// <summary>
        /// Runs the whole report from row 0 and throws the rows away, stopping when RowIndex is
        /// back at 0. SetupDLL must have run first, because the lists read here start null.
        /// </summary>
        public void DebugSweepRows()
        {
            RowIndex = 0;
            Hashtable htBaseFormat = new Hashtable();

            do
            {
                // Each call has to move RowIndex on or reset it, otherwise this loop does not end.
                GetRowDataWithFormating(htBaseFormat);
            }
            while (RowIndex != 0);

            htBaseFormat = null;
        }

        #region Formaters

        /// <summary>
        /// Ten-column summary header: one status column plus High, Medium and Low band groups of
        /// three. Row 1 writes a title only for ThroughputVsRange and DataRateSensitivity, but
        /// NextRow runs for every row index.
        /// </summary>
        private void AddBandedThroughputSummaryHeader(Hashtable htBaseFormat, int HeaderRowIndex, ArrayList data)
        {
            Debug.WriteTrace("WiFiResults - AddBandedThroughputSummaryHeader()");

            try
            {
                switch (HeaderRowIndex)
                {
                    case 1:
                        if (_testType == WiFiUtils.TestType.ThroughputVsRange)
                            _utils.AddCellWithBorders("Throughput Vs Range Results - Summary", 10, htBaseFormat, data);
                        else if (_testType == WiFiUtils.TestType.DataRateSensitivity)
                            _utils.AddCellWithBorders("Data Rate Sensitivity Results", 10, htBaseFormat, data);
                        break;
                    case 2:
                        _utils.AddCellWithBorders("Pass/Fail", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("High Band", 3, htBaseFormat, data);
                        _utils.AddCellWithBorders("Medium Band", 3, htBaseFormat, data);
                        _utils.AddCellWithBorders("Low Band", 3, htBaseFormat, data);
                        break;
                    case 3:
                        _utils.AddCellWithBorders("Status", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Avg TPUT", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Limit", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Pass/Fail", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Avg TPUT", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Limit", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Pass/Fail", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Avg TPUT", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Limit", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Pass/Fail", 1, htBaseFormat, data);
                        break;
                }

                NextRow();
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiResults - AddBandedThroughputSummaryHeader()");
                throw;
            }
        }

        /// <summary>
        /// Needs at least six summary values, read as three value/limit pairs under the High,
        /// Medium and Low band columns. Each pair passes when the value is strictly above its
        /// limit; "52.1" against "40" gives Pass. Fewer values make the indexing throw, which is
        /// logged and rethrown.
        /// </summary>
        private void AddBandedThroughputSummaryData(Hashtable htBaseFormat, ArrayList data)
        {
            Debug.WriteTrace("WiFiResults - AddBandedThroughputSummaryData()");

            try
            {
                if (_summaryResultList.Count == 0)
                {
                    // the test failed - give the reason
                    _utils.AddCellLargeBoldColor("Test Case failed to execute successfully.", 10, "Red", htBaseFormat, data);
                }
                else
                {
                    // the test succeeded - display the Summary results
                    string testResultStatus = "Fail";
                    _utils.AddCellDataPassFail(_testStatus, 1, htBaseFormat, data);
                    _resultIndex = 0;
                    _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 1, htBaseFormat, data);
                    testResultStatus = "Fail";
                    if (Convert.ToDouble(_summaryResultList[0].ResultValue) > Convert.ToDouble(_summaryResultList[1].ResultValue))
                        testResultStatus = "Pass";
                    _utils.AddCellDataPassFail(testResultStatus, 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 1, htBaseFormat, data);
                    testResultStatus = "Fail";
                    if (Convert.ToDouble(_summaryResultList[2].ResultValue) > Convert.ToDouble(_summaryResultList[3].ResultValue))
                        testResultStatus = "Pass";
                    _utils.AddCellDataPassFail(testResultStatus, 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 1, htBaseFormat, data);
                    testResultStatus = "Fail";
                    if (Convert.ToDouble(_summaryResultList[4].ResultValue) > Convert.ToDouble(_summaryResultList[5].ResultValue))
                        testResultStatus = "Pass";
                    _utils.AddCellDataPassFail(testResultStatus, 1, htBaseFormat, data);
                    _resultIndex = 0;
                }

                NextRow();
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiResults - AddBandedThroughputSummaryData()");
                throw;
            }
        }

        /// <summary>
        /// Header rows 1 and 2 of the throughput layout. The title spans 10 cells for the
        /// bidirectional test (status plus four 2-wide columns) and 6 for the rest (status plus two
        /// 2-wide columns). Types with no title branch, such as Unknown, get no cell but still
        /// advance the row.
        /// </summary>
        private void AddThroughputSummaryHeader(Hashtable htBaseFormat, int HeaderRowIndex, ArrayList data)
        {
            Debug.WriteTrace("WiFiResults - AddThroughputSummaryHeader()");

            try
            {
                switch (HeaderRowIndex)
                {
                    case 1:
                        if (_testType == WiFiUtils.TestType.ThroughputMaxBi)
                            _utils.AddCellWithBorders("Maximum Throughput Results - BiDirectional", 10, htBaseFormat, data);
                        else if (_testType == WiFiUtils.TestType.ThroughputMax)
                            _utils.AddCellWithBorders("Maximum Throughput Results", 6, htBaseFormat, data);
                        else if (_testType == WiFiUtils.TestType.ThroughputFragmentation)
                            _utils.AddCellWithBorders("Throughput with Fragmentation Results", 6, htBaseFormat, data);
                        else if (_testType == WiFiUtils.TestType.ThroughputAMPDU)
                            _utils.AddCellWithBorders("Throughput A-MPDU & Block ACK Results", 6, htBaseFormat, data);
                        else if (_testType == WiFiUtils.TestType.ThroughputPacketSize)
                            _utils.AddCellWithBorders("Throughput with Packet Size Results", 6, htBaseFormat, data);
                        else if (_testType == WiFiUtils.TestType.ThroughputVsRange)
                            _utils.AddCellWithBorders("Throughput Vs Range Results - Summary", 6, htBaseFormat, data);
                        else if (_testType == WiFiUtils.TestType.DataRateSensitivity)
                            _utils.AddCellWithBorders("Data Rate Sensitivity Results", 6, htBaseFormat, data);
                        break;
                    case 2:
                        _utils.AddCellWithBorders("Pass/Fail Status", 2, htBaseFormat, data);

                        if (_testType == WiFiUtils.TestType.ThroughputMaxBi)
                        {
                            _utils.AddCellWithBorders("Download Throughput", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Download Limit", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Upload Throughput", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Upload Limit", 2, htBaseFormat, data);
                        }
                        else
                        {
                            _utils.AddCellWithBorders("Avg. Throughput", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Pass/Fail Limit", 2, htBaseFormat, data);
                        }
                        break;
                }

                NextRow();
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiResults - AddThroughputSummaryHeader()");
                throw;
            }
        }

        /// <summary>
        /// Writes the overall status, then the first two summary values, which sit under the
        /// throughput and limit headers. The bidirectional test adds the third and fourth values
        /// under the upload columns. An empty summary list gives one red 6-cell failure line
        /// instead.
        /// </summary>
        private void AddThroughputSummaryData(Hashtable htBaseFormat, ArrayList data)
        {
            Debug.WriteTrace("WiFiResultsTester - AddThroughputSummaryData()");

            try
            {
                if (_summaryResultList.Count == 0)
                {
                    // the test failed - give the reason
                    _utils.AddCellLargeBoldColor("Test Case failed to execute successfully.", 6, "Red", htBaseFormat, data);
                }
                else
                {
                    // the test succeeded - display the Summary results
                    // the format of the info depends on the test case type
                    _utils.AddCellDataPassFail(_testStatus, 2, htBaseFormat, data);
                    _utils.AddCellDataCentered(_summaryResultList[0].ResultValue, 2, htBaseFormat, data);
                    _utils.AddCellDataCentered(_summaryResultList[1].ResultValue, 2, htBaseFormat, data);
                    if (_testType == WiFiUtils.TestType.ThroughputMaxBi)
                    {
                        _utils.AddCellDataCentered(_summaryResultList[2].ResultValue, 2, htBaseFormat, data);
                        _utils.AddCellDataCentered(_summaryResultList[3].ResultValue, 2, htBaseFormat, data);
                    }
                }

                NextRow();
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiResultsTester - AddThroughputSummaryData()");
                throw;
            }
        }

        /// <summary>
        /// Three header rows for the SNR layout: a 7-cell title, then status plus two 3-cell groups
        /// for 10dB and 20dB SNR, then the Thruput, Limit and Pass/Fail columns of each group.
        /// </summary>
        private void AddSNRSummaryHeader(Hashtable htBaseFormat, int HeaderRowIndex, ArrayList data)
        {
            Debug.WriteTrace("WiFiResults - AddSNRSummaryHeader()");

            try
            {
                switch (HeaderRowIndex)
                {
                    case 1:
                        _utils.AddCellWithBorders("Throughput with varied SNR Results", 7, htBaseFormat, data);
                        break;
                    case 2:
                        _utils.AddCellWithBorders("Pass/Fail", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("10db SNR", 3, htBaseFormat, data);
                        _utils.AddCellWithBorders("20dB SNR", 3, htBaseFormat, data);
                        break;
                    case 3:
                        _utils.AddCellWithBorders("Status", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Thruput", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Limit", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Pass/Fail", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Thruput", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Limit", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Pass/Fail", 1, htBaseFormat, data);
                        break;
                }

                NextRow();
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiResults - AddSNRSummaryHeader()");
                throw;
            }
        }

        /// <summary>
        /// Reads summary values 0/1 as the 10dB throughput and limit and values 2/3 as the 20dB
        /// pair, matching the limits SetupDLL applies per SNR. Each pair passes only when
        /// throughput is strictly above the limit; "30" against "25" passes.
        /// </summary>
        private void AddSNRSummaryData(Hashtable htBaseFormat, ArrayList data)
        {
            Debug.WriteTrace("WiFiResults - AddSNRSummaryData()");

            try
            {
                if (_summaryResultList.Count == 0)
                {
                    // the test failed - give the reason
                    _utils.AddCellLargeBoldColor("Test Case failed to execute successfully.", 7, "Red", htBaseFormat, data);
                }
                else
                {
                    // the test succeeded - display the Summary results
                    string testResultStatus = "Fail";
                    _utils.AddCellDataPassFail(_testStatus, 1, htBaseFormat, data);
                    _resultIndex = 0;
                    _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 1, htBaseFormat, data);
                    testResultStatus = "Fail";
                    if (Convert.ToDouble(_summaryResultList[0].ResultValue) > Convert.ToDouble(_summaryResultList[1].ResultValue))
                        testResultStatus = "Pass";
                    _utils.AddCellDataPassFail(testResultStatus, 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 1, htBaseFormat, data);
                    testResultStatus = "Fail";
                    if (Convert.ToDouble(_summaryResultList[2].ResultValue) > Convert.ToDouble(_summaryResultList[3].ResultValue))
                        testResultStatus = "Pass";
                    _utils.AddCellDataPassFail(testResultStatus, 1, htBaseFormat, data);
                    _resultIndex = 0;
                }

                NextRow();
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiResults - AddSNRSummaryData()");
                throw;
            }
        }

        /// <summary>
        /// Up to four header rows. ConnectivityReAssoc uses all four on 8 columns,
        /// ConnectivitySwitchOn uses rows 1–3 on 6 columns, and ConnectivityPathloss rows 1–2. Row
        /// 4 adds nothing for the non-ReAssoc types but still advances the row.
        /// </summary>
        private void AddConnectivitySummaryHeader(Hashtable htBaseFormat, int HeaderRowIndex, ArrayList data)
        {
            Debug.WriteTrace("WiFiResults - AddConnectivitySummaryHeader()");

            try
            {
                switch (HeaderRowIndex)
                {
                    case 1:
                        if (_testType == WiFiUtils.TestType.ConnectivityReAssoc)
                            _utils.AddCellWithBorders("Connectivity-1 Re-Association Results", 8, htBaseFormat, data);
                        else if (_testType == WiFiUtils.TestType.ConnectivityPathloss)
                            _utils.AddCellWithBorders("Connectivity Association Range Results", 6, htBaseFormat, data);
                        else
                            _utils.AddCellWithBorders("Connectivity WiFi Switched On Results", 6, htBaseFormat, data);
                        break;
                    case 2:
                        if (_testType == WiFiUtils.TestType.ConnectivityReAssoc)
                        {
                            _utils.AddCellWithBorders("Overall", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Avg. Association Time method", 3, htBaseFormat, data);
                            _utils.AddCellWithBorders("Association % Within Time method", 4, htBaseFormat, data);
                        }
                        else if (_testType == WiFiUtils.TestType.ConnectivityPathloss)
                        {
                            _utils.AddCellWithBorders("Pass/Fail Status", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Avg. Pathloss (dB)", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Pathloss Limit (dB)", 2, htBaseFormat, data);
                        }
                        else
                        {
                            _utils.AddCellWithBorders("Pass/Fail", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Association", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Assoc. Attempts", 2, htBaseFormat, data);
                        }
                        break;
                    case 3:
                        if (_testType == WiFiUtils.TestType.ConnectivityReAssoc)
                        {
                            _utils.AddCellWithBorders("Pass/Fail", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Avg", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Pass/Fail", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Time", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("% within", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Pass/Fail", 2, htBaseFormat, data);
                        }
                        else
                        {
                            _utils.AddCellWithBorders("Status", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Time (S)", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Limit (S)", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Failed", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Limit ", 1, htBaseFormat, data);
                        }
                        break;
                    case 4:
                        // the fourth row of headers is only for the ReAssociation test case
                        if (_testType == WiFiUtils.TestType.ConnectivityReAssoc)
                        {
                            _utils.AddCellWithBorders("Status", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Time (S)", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Limit (S)", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Status", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Limit (S)", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Limit", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Limit (%)", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Status", 1, htBaseFormat, data);
                        }
                        break;
                }

                NextRow();
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiResults - AddConnectivitySummaryHeader()");
                throw;
            }
        }

        /// <summary>
        /// Writes the single summary data row for the three connectivity types. Any other type gets
        /// only the NextRow.
        /// </summary>
        private void AddConnectivitySummaryData(Hashtable htBaseFormat, ArrayList data)
        {
            Debug.WriteTrace("WiFiResults - AddConnectivitySummaryData()");

            try
            {
                if (_summaryResultList.Count == 0)
                {
                    // the test failed - give the reason
                    if (_testType == WiFiUtils.TestType.ConnectivityReAssoc)
                        _utils.AddCellLargeBoldColor("Test Case failed to execute successfully.", 8, "Red", htBaseFormat, data);
                    else
                        _utils.AddCellLargeBoldColor("Test Case failed to execute successfully.", 6, "Red", htBaseFormat, data);
                }
                else
                {
                    // the test succeeded - display the Summary results
                    // the format of the info depends on the test case type
                    string testResultStatus = "Fail";
                    if (_testType == WiFiUtils.TestType.ConnectivityReAssoc)
                    {
                        _utils.AddCellDataPassFail(_testStatus, 1, htBaseFormat, data);
                        _resultIndex = 0;
                        _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 1, htBaseFormat, data);
                        _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 1, htBaseFormat, data);
                        testResultStatus = "Fail";
                        // For ConnectivityReAssoc the first check passes when value 0 is at or
                        // below value 1; 1.2 against 2.0 passes. The second passes when value 2 is
                        // at or above value 4; 95 against 90 passes. The cells after the first
                        // check show values 3, 2 and 4 in that order, not in list order.
                        if (Convert.ToDouble(_summaryResultList[0].ResultValue) <= Convert.ToDouble(_summaryResultList[1].ResultValue))
                            testResultStatus = "Pass";
                        _utils.AddCellDataPassFail(testResultStatus, 1, htBaseFormat, data);
                        // The next three cells use fixed indexes, and _resultIndex is reset to 0
                        // after the branch in every case.
                        _resultIndex += 3;
                        _utils.AddCellDataCentered(_summaryResultList[3].ResultValue, 1, htBaseFormat, data);
                        _utils.AddCellDataCentered(_summaryResultList[2].ResultValue, 1, htBaseFormat, data);
                        _utils.AddCellDataCentered(_summaryResultList[4].ResultValue, 1, htBaseFormat, data);
                        testResultStatus = "Fail";
                        if (Convert.ToDouble(_summaryResultList[2].ResultValue) >= Convert.ToDouble(_summaryResultList[4].ResultValue))
                            testResultStatus = "Pass";
                        _utils.AddCellDataPassFail(testResultStatus, 1, htBaseFormat, data);
                    }
                    else if (_testType == WiFiUtils.TestType.ConnectivityPathloss)
                    {
                        // ConnectivityPathloss shows the status and the first two values in 2-wide
                        // cells, 6 columns in all.
                        _utils.AddCellDataPassFail(_testStatus, 2, htBaseFormat, data);
                        _resultIndex = 0;
                        _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 2, htBaseFormat, data);
                        _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 2, htBaseFormat, data);
                    }
                    else if (_testType == WiFiUtils.TestType.ConnectivitySwitchOn)
                    {
                        // ConnectivitySwitchOn shows the status over 2 cells and four 1-wide
                        // values, also 6 columns, and needs at least four summary values.
                        _utils.AddCellDataPassFail(_testStatus, 2, htBaseFormat, data);
                        _resultIndex = 0;
                        _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 1, htBaseFormat, data);
                        _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 1, htBaseFormat, data);
                        _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 1, htBaseFormat, data);
                        _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 1, htBaseFormat, data);
                    }
                    _resultIndex = 0;
                }
                
                NextRow();
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiResults - AddConnectivitySummaryData()");
                throw;
            }
        }
        
        /// <summary>
        /// Two header rows of the RTPPrioritization layout, each spanning 6 columns.
        /// </summary>
        private void AddPrioritizationSummaryHeader(Hashtable htBaseFormat, int HeaderRowIndex, ArrayList data)
        {
            Debug.WriteTrace("WiFiResults - AddPrioritizationSummaryHeader()");

            try
            {
                switch (HeaderRowIndex)
                {
                    case 1:
                        _utils.AddCellWithBorders("Internal Prioritization Results", 6, htBaseFormat, data);
                        break;
                    case 2:
                        _utils.AddCellWithBorders("Pass/Fail Status", 2, htBaseFormat, data);
                        _utils.AddCellWithBorders("Percent Change", 2, htBaseFormat, data);
                        _utils.AddCellWithBorders("Pass/Fail Limit", 2, htBaseFormat, data);
                        break;
                }

                NextRow();
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiResults - AddPrioritizationSummaryHeader()");
                throw;
            }
        }

        /// <summary>
        /// Writes the status, then summary values 0 and 1 under the Percent Change and Pass/Fail
        /// Limit headers, each 2 cells wide. An empty summary gives the red failure line instead.
        /// </summary>
        private void AddPrioritizationSummaryData(Hashtable htBaseFormat, ArrayList data)
        {
            Debug.WriteTrace("WiFiResults - AddPrioritizationSummaryData()");

            try
            {
                if (_summaryResultList.Count == 0)
                {
                    // the test failed - give the reason
                    _utils.AddCellLargeBoldColor("Test Case failed to execute successfully.", 6, "Red", htBaseFormat, data);
                }
                else
                {
                    // the test succeeded - display the Summary results
                    _utils.AddCellDataPassFail(_testStatus, 2, htBaseFormat, data);
                    _resultIndex = 0;
                    _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 2, htBaseFormat, data);
                    _utils.AddCellDataCentered(_summaryResultList[_resultIndex++].ResultValue, 2, htBaseFormat, data);
                    _resultIndex = 0;
                }

                NextRow();
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiResults - AddPrioritizationSummaryData()");
                throw;
            }
        }

        /// <summary>
        /// Title and column header rows of the stream table, 4 columns wide to match
        /// AddQOSStreamData.
        /// </summary>
        private void AddQOSStreamHeader(Hashtable htBaseFormat, int HeaderRowIndex, ArrayList data)
        {
            Debug.WriteTrace("WiFiResults - AddQOSStreamHeader()");

            try
            {
                switch (HeaderRowIndex)
                {
                    case 1:
                        _utils.AddCellWithBorders("Internal Prioritization by stream", 4, htBaseFormat, data);
                        break;
                    case 2:
                        _utils.AddCellWithBorders("QoS", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("0-10s", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("10-20s", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("& Change", 1, htBaseFormat, data);
                        break;
                }

                NextRow();
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiResults - AddQOSStreamHeader()");
                throw;
            }
        }

        /// <summary>
        /// Writes the stream at _resultIndex, then moves both the row and the cursor on. Once the
        /// cursor is past the end, it only resets to 0, writing no cells and calling no NextRow.
        /// </summary>
        private void AddQOSStreamData(Hashtable htBaseFormat, ArrayList data)
        {
            Debug.WriteTrace("WiFiResults - AddQOSStreamData()");

            try
            {
                if (_resultIndex < _qosStreamList.Count)
                {
                    _utils.AddCellDataCentered(_qosStreamList[_resultIndex].QoS, 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_qosStreamList[_resultIndex].Block1, 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_qosStreamList[_resultIndex].Block2, 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_qosStreamList[_resultIndex].PcntChange, 1, htBaseFormat, data);

                    NextRow();
                    _resultIndex++;
                }
                else
                    _resultIndex = 0;
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiResults - AddQOSStreamData()");
                throw;
            }
        }

        /// <summary>
        /// Six fixed columns, then one Tx Rate / % of time pair for each of _maxTxRatePairs. For
        /// example, 3 pairs give 12 columns under a 12-wide title.
        /// </summary>
        private void AddPathLossIterationHeader(Hashtable htBaseFormat, int HeaderRowIndex, ArrayList data)
        {
            Debug.WriteTrace("WiFiResults - AddPathLossIterationHeader()");
            
            try
            {
                switch (HeaderRowIndex)
                {
                    case 1:
                        _utils.AddCellWithBorders("Results breakdown by Pathloss", 6 + (_maxTxRatePairs * 2), htBaseFormat, data);
                        break;
                    case 2:
                        _utils.AddCellWithBorders("Band", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Pathloss", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("SNR (dB)", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Thruput", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Limit", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Pass/Fail", 1, htBaseFormat, data);
                        for (int i = 0; i < _maxTxRatePairs; i++)
                        {
                            _utils.AddCellWithBorders("Tx Rate", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("% of time", 1, htBaseFormat, data);
                        }
                        break;
                }

                NextRow();
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiResults - AddPathLossIterationHeader()");
                throw;
            }
        }

        /// <summary>
        /// Writes one iteration row. Rows with fewer rate pairs than _maxTxRatePairs simply end
        /// with fewer cells.
        /// </summary>
        private void AddPathLossIterationData(Hashtable htBaseFormat, ArrayList data)
        {
            Debug.WriteTrace("WiFiResults - AddPathLossIterationData()");

            try
            {
                if (_resultIndex < _pathLossIterationList.Count)
                {
                    _utils.AddCellDataCentered(_pathLossIterationList[_resultIndex].Band, 1, htBaseFormat, data);
                    _utils.AddCellDataCentered((_pathLossIterationList[_resultIndex].PathLoss).ToString(), 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_pathLossIterationList[_resultIndex].SNR, 1, htBaseFormat, data);
                    // Throughput and each percent are rounded to one decimal and always shown with
                    // one decimal: 45.27 gives "45.3" and 70 gives "70.0". The limit uses default
                    // formatting, for example 12500.
                    _utils.AddCellDataCentered((System.Math.Round(_pathLossIterationList[_resultIndex].Thruput, 1)).ToString("0.0"), 1, htBaseFormat, data);
                    _utils.AddCellDataCentered((_pathLossIterationList[_resultIndex].Limit).ToString(), 1, htBaseFormat, data);
                    _utils.AddCellDataPassFail(_pathLossIterationList[_resultIndex].PassFail, 1, htBaseFormat, data);
                    for (int i = 0; i < _pathLossIterationList[_resultIndex].RatePercentages.Count; i++)
                    {
                        _utils.AddCellDataCentered(_pathLossIterationList[_resultIndex].RatePercentages[i].Rate, 1, htBaseFormat, data);
                        _utils.AddCellDataCentered((System.Math.Round(_pathLossIterationList[_resultIndex].RatePercentages[i].Percent, 1)).ToString("0.0"), 1, htBaseFormat, data);
                    }

                    NextRow();
                    _resultIndex++;
                }
                else
                    _resultIndex = 0;
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiResults - AddPathLossIterationData()");
                throw;
            }
        }

        #endregion

        #region Unfiltered Code


        /// <summary>
        /// Writes one message per row across 10 columns, in list order.
        /// </summary>
        private void AddReportMessagesUnfiltered(Hashtable htBaseFormat, ArrayList data)
        {
            Debug.WriteTrace("WiFiResults - AddReportMessagesUnfiltered()");

            try
            {
                if (_resultIndex < _resultsMessageList.Count)
                {
                    AddCell(_resultsMessageList[_resultIndex].Message, 10, htBaseFormat, data);

                    NextRow();
                    _resultIndex++;
                }
                else
                {
                    // Past the last message, both cursors go back to 0, and RowIndex 0 tells the
                    // caller the report is finished.
                    _resultIndex = 0;
                    RowIndex = 0;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiResults - AddReportMessagesUnfiltered()");
                throw;
            }
        }

        #endregion
	}
}
