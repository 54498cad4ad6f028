/*
 * Builds a WiFi test-suite summary table for a report, one row per call, from the Summary and
 * SummaryResults tables of a Results.mdb database. SetupDLL reads the test cases, classifies each
 * by tags in its description, groups them by type and turns the groups into display profiles, each
 * holding the last row number of a blank, header or data section. GetRowDataWithFormating uses
 * RowIndex to find the current section and calls one Add method, which writes a single row,
 * advances it through NextRow and, for data rows, moves _testSummaryIndex to the next test. Header
 * methods walk their lines with _displayHeaderIndex, so RowIndex, _testSummaryIndex and
 * _displayHeaderIndex must stay in step with the ranges CalcDisplayProfile builds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Miroria.Reports.CustomerReportSourceData;

namespace Miroria.Reports.CustomerReportSourceData
{
    /// <summary>
    /// Loads and emits rows only when the case number parsed from the folder name is 1 or less;
    /// later cases get no rows, so the suite summary is written once per results database.
    /// </summary>
    public class WiFiSuiteResults : ReportBase
    {
        //To preserve the order at which Summary Results appear in the report
        private List<WiFiUtils.TestSummary> _testSummaryList;
        /// <summary>
        /// Scratch reference used only inside the SetupDLL read loop; each database row gets a new
        /// instance, so list entries never share an object.
        /// </summary>
        private WiFiUtils.TestSummary _testSummary;
        /// <summary>
        /// Helper that runs the database queries and appends formatted cells to the row list passed
        /// to it.
        /// </summary>
        private WiFiUtils _utils = new WiFiUtils();
        /// <summary>
        /// Number taken from the leading token of the test case folder name; any value above 1
        /// skips both loading in SetupDLL and row output in GetRowDataWithFormating.
        /// </summary>
        int _testID;
        /// <summary>
        /// Text form of _testID, used in the setup log message.
        /// </summary>
        private string _testIDstr = "";
        private bool _HaveMadeFirstPass;
        /// <summary>
        /// Folder path given to the most recent SetupDLL call.
        /// </summary>
        private string _lastPath = "";
        /// <summary>
        /// Position in _testSummaryList of the test the next data row will show. Data methods
        /// advance it by one per row and header methods only read it, so a header always describes
        /// the first test of the group that follows it.
        /// </summary>
        private int _testSummaryIndex;
        /// <summary>
        /// 1-based line within the current header block. Each header method writes the line chosen
        /// here, then increments it or sets it back to 1 after its last line, so a header of
        /// HeaderRowCount lines leaves the counter at 1 for the next group.
        /// </summary>
        private int _displayHeaderIndex = 1;
        /// <summary>
        /// Row ranges in ascending order, built by CalcDisplayProfile; each entry holds a display
        /// kind, the last RowIndex it covers and, for header and data entries, the test type of its
        /// group.
        /// </summary>
        private List<WiFiUtils.DisplayProfile> _displayProfiles = new List<WiFiUtils.DisplayProfile>();
        //##############################   Header and Data Model   ##############################
        public WiFiSuiteResults()
        {
        }
        /// <summary>
        /// Prepares the row state for one test case folder: resets RowIndex, parses the case number
        /// and, only when Results.mdb exists and the number is 1 or less, loads all summaries,
        /// sorts them and builds the display profiles. Any exception, including a folder name
        /// without a leading integer, is logged and rethrown to the caller.
        /// </summary>
        public override void SetupDLL(string resultsFolderPath, string testCaseFolderPath, string testCaseName, bool first)
        {
            try
            {
                Debug.WriteInfo(" ------------------------------------------- ");
                Debug.WriteTrace("WiFiSuiteResults - SetupDLL()");

                Debug.WriteInfo("SetupDLL: Results folder = " + resultsFolderPath);

                // Row numbering restarts at 0 on each call, which is where the first blank profile
                // begins.
                RowIndex = 0;
                _lastPath = testCaseFolderPath;
                // The database is looked for directly inside the results folder; when the file is
                // missing nothing below runs and the summary list stays empty.
                string databasePath = resultsFolderPath + "\\Results.mdb";
                // The text before the first space of the folder name is the case number: a folder
                // named "1 Summary" gives split[0] = "1" and _testID = 1, while a name with no
                // space is parsed whole. A non-numeric token makes Convert.ToInt32 throw into the
                // catch below.
                string[] split = Path.GetFileName(testCaseFolderPath).Split(' ');
                _testID = Convert.ToInt32(split[0]);
                _testIDstr = _testID.ToString();

                Debug.WriteInfo("SetupDLL: Test case name and number = " + testCaseName + " - " + _testIDstr);

                // A fresh list is created on every call, including the calls that return early
                // below, so summaries are never carried over from one folder to the next.
                _testSummaryList = new List<WiFiUtils.TestSummary>();

                // Loading happens only when the file exists; inside, a case number above 1 returns
                // at once, matching GetRowDataWithFormating, which also returns no rows for those
                // cases.
                if (File.Exists(databasePath))
                {
                    //Only do this the first time for each database file.
                    if (_testID > 1) return;

                    // Reused for the Summary query and then for each per-test SummaryResults
                    // query; the catch further down empties whatever list it currently holds.
                    ArrayList results;

                    //----------------------------------------------------------------------
                    //List all cases with pass/fail results. Do this only once.
                    //----------------------------------------------------------------------

                    results = _utils.QueryDatabase("SELECT [TestCaseID],[Status],[Description] FROM Summary;", databasePath);
                    // An empty Summary table skips the loop and leaves the list empty, which later
                    // yields no display profiles and an empty table.
                    if (results.Count > 0)
                    {
                        for (int i = 0; i < results.Count; i++)
                        {
                            // Each returned row is one string with its columns joined by commas.
                            // Because the split is on every comma, a description that itself
                            // contains a comma keeps only the text before that comma as
                            // Description.
                            String[] splitData = ((string)results[i]).Split(',');
                            // A new summary object per row, so each test has its own Summary list
                            // and fields.
                            _testSummary = new WiFiUtils.TestSummary();
                            _testSummary.TestCaseID = splitData[0];
                            _testSummary.Status = splitData[1];
                            _testSummary.Description = splitData[2];
                            // Tests are appended in query order; SortListByTestType later keeps
                            // this order within each type.
                            _testSummaryList.Add(_testSummary);
                        }
                    }

                    // For each test: split off the leading ID, set the default layout, pick the
                    // type and band from description tags, then load the test's result values.
                    foreach (WiFiUtils.TestSummary ts in _testSummaryList)
                    {
                        Debug.WriteInfo("Test: " + ts.Description + ";  Status == " + ts.Status);

                        // Descriptions that start with '3' carry an ID before a " - " separator.
                        // For "3.2.1 - GartaTra Thr-1", VzWID becomes "3.2.1" (text up to one
                        // character before the '-') and Description becomes "GartaTra Thr-1" (the
                        // '-' and the following space are removed). An empty Description throws
                        // here.
                        if (ts.Description[0] == '3')
                        {
                            ts.VzWID = ts.Description.Substring(0, ts.Description.IndexOf('-') - 1);
                            ts.Description = ts.Description.Remove(0, ts.Description.IndexOf('-') + 2);
                        }

                        // Default layout for every test, with or without an ID: a two-line header
                        // and one row per test. Some branches below raise HeaderRowCount for test
                        // types whose header has more lines.
                        ts.HeaderRowCount = 2;
                        // CalcDisplayProfile advances its test counter by this value, so it must
                        // stay at least 1 for that loop to move forward; with 1, each test takes
                        // exactly one data row.
                        ts.DataRowCount = 1;

                        // The first matching tag wins, so the order of these checks matters.
                        // "Thr_BiD" is checked before "GartaTra Thr-" so that a bidirectional test
                        // is never classed as plain maximum throughput. A description matching no
                        // tag keeps its default WhichTest.
                        if (ts.Description.Contains("GartaTra TvR-"))
                        {
                            ts.WhichTest = WiFiUtils.TestType.ThroughputVsRange;
                        }
                        else if (ts.Description.Contains("Thr_BiD"))
                        {
                            ts.WhichTest = WiFiUtils.TestType.ThroughputMaxBi;
                        }
                        else if (ts.Description.Contains("GartaTra Thr-"))
                        {
                            ts.WhichTest = WiFiUtils.TestType.ThroughputMax;
                        }
                        else if (ts.Description.Contains("GartaTra ThrSNR-"))
                        {
                            ts.WhichTest = WiFiUtils.TestType.ThroughputSNR;
                            // Three header lines, matching the three cases of AddSNRSummaryHeader.
                            // HeaderRowCount must equal the number of lines the header method
                            // writes, or the header counter and the row ranges fall out of step.
                            ts.HeaderRowCount = 3;
                        }
                        else if (ts.Description.Contains("GartaTra ThrFr-"))
                        {
                            ts.WhichTest = WiFiUtils.TestType.ThroughputFragmentation;
                        }
                        else if (ts.Description.Contains("GartaTra ThrPkt-"))
                        {
                            ts.WhichTest = WiFiUtils.TestType.ThroughputPacketSize;
                        }
                        else if (ts.Description.Contains("GartaTra AMPDU"))
                        {
                            ts.WhichTest = WiFiUtils.TestType.ThroughputAMPDU;
                        }
                        else if (ts.Description.Contains("GartaTra DRS-"))
                        {
                            ts.WhichTest = WiFiUtils.TestType.DataRateSensitivity;
                        }
                        else if (ts.Description.Contains("GartaTra CON-1"))
                        {
                            ts.WhichTest = WiFiUtils.TestType.ConnectivityReAssoc;
                            // Four header lines, matching cases 1 to 4 of
                            // AddConnectivitySummaryHeader for the re-association type.
                            ts.HeaderRowCount = 4;
                        }
                        else if (ts.Description.Contains("GartaTra CON-2"))
                        {
                            ts.WhichTest = WiFiUtils.TestType.ConnectivityPathloss;
                        }
                        else if (ts.Description.Contains("GartaTra CON-3"))
                        {
                            ts.WhichTest = WiFiUtils.TestType.ConnectivitySwitchOn;
                            ts.HeaderRowCount = 3;
                        }
                        else if (ts.Description.Contains("GartaTra IP-1"))
                        {
                            ts.WhichTest = WiFiUtils.TestType.RTPPrioritization;
                        }

                        // The band is taken from the standard named in the description: "802.11b"
                        // gives "2.4" and "802.11a" gives "5". The b check comes first, and
                        // "802.11ac" also contains "802.11a" and so gets "5"; a description with
                        // neither keeps the default FreqBand.
                        if (ts.Description.Contains("802.11b"))
                        {
                            ts.FreqBand = "2.4";
                        }
                        else if (ts.Description.Contains("802.11a"))
                        {
                            ts.FreqBand = "5";
                        }

                        // Emptied before loading so the list holds only this test's values.
                        ts.Summary.Clear();

                        try
                        {
                            // Loads this test's result values without the 'Step Status' and
                            // 'Current Step' rows. TestCaseID goes through Convert.ToInt32 before
                            // it is placed in the SQL text, so a non-numeric ID throws here rather
                            // than reaching the query.
                            results = _utils.QueryDatabase("SELECT [ResultName],[ResultValue] FROM SummaryResults WHERE [ResultName]<>'Step Status' and [ResultName]<>'Current Step' and [TestCaseID]=" + Convert.ToInt32(ts.TestCaseID) + ";", databasePath);
                        }
                        catch
                        {
                            // On any failure the list left from the previous query is emptied, so
                            // this test gets no values and its data row later shows the red
                            // failure message in place of results.
                            results.Clear();
                        }
                        if (results.Count > 0)
                        {
                            for (int j = 0; j < results.Count; j++)
                            {
                                // Only the value after the first comma is kept and the result name
                                // is dropped. The data methods read these values by position, so
                                // the order the query returns them in decides which cell shows
                                // which value.
                                String[] splitData2 = ((string)results[j]).Split(',');
                                ts.Summary.Add(splitData2[1]);
                            }
                        }
                    }

                    // Must run before CalcDisplayProfile, which treats each run of equal WhichTest
                    // values as one section; without grouping, one type could be split into
                    // several sections with repeated headers.
                    SortListByTestType();

                    // Rebuilt after every load so the row ranges match the sorted list exactly.
                    CalcDisplayProfile();
                    _displayHeaderIndex = 1;
                    _testSummaryIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // Logged here, then rethrown so the caller still sees the failure.
                Debug.WriteException(ex, "WiFiSuiteResults - SetupDLL()");
                throw;
            }
        }
        /// <summary>
        /// Returns no header rows; every header line of this table is produced as an ordinary row
        /// by GetRowDataWithFormating.
        /// </summary>
        public ArrayList GetRowHeadersWithFormating(Hashtable htBaseFormat)
        {
            Debug.WriteTrace("WiFiSuiteResults - GetRowHeadersWithFormating()");
            return new ArrayList();
        }
        /// <summary>
        /// Produces one row per call for the current RowIndex and returns its cells. It finds the
        /// first profile whose EndRowNum is not below RowIndex and dispatches by display kind and
        /// test type. Once RowIndex passes the last profile it returns an empty list and sets
        /// RowIndex to 0, which marks the end of the table.
        /// </summary>
        public ArrayList GetRowDataWithFormating(Hashtable htBaseFormat)
        {
            Debug.WriteTrace("WiFiSuiteResults - GetRowDataWithFormating(); RowIndex = " + RowIndex + "; TestID = " + _testID);
            ArrayList data = new ArrayList();

            try
            {
                // Cases numbered above 1 produce no rows; RowIndex is set to 0 so a caller looping
                // until it returns to 0 stops after one call.
                if (_testID > 1)
                {
                    RowIndex = 0;
                    return data;
                }

                // Set when a profile matches; it ends both loops, so at most one Add method runs
                // per call.
                bool found = false;

                // Profiles are in ascending EndRowNum order, so the first one with RowIndex ≤
                // EndRowNum is the section holding the row. With ranges ending at 2, 4 and 6,
                // RowIndex 3 passes the blank range and lands in the header range.
                for (int i = 0; i < _displayProfiles.Count; i++)
                {
                    // Works as a single-pass test: found is set as soon as the body is entered, so
                    // the body runs once at most.
                    while ((RowIndex <= _displayProfiles[i].EndRowNum) && !found)
                    {
                        found = true;

                        // The header and data switches pick methods by type in the same way, so
                        // each section's rows line up with its header's columns.
                        switch (_displayProfiles[i].Display)
                        {
                            case WiFiUtils.DisplayTypes.Header:
                                // Range and sensitivity tests use the plain two-line throughput
                                // header here.
                                if (_displayProfiles[i].Test == WiFiUtils.TestType.ThroughputVsRange
                                    || _displayProfiles[i].Test == WiFiUtils.TestType.DataRateSensitivity)
                                {
                                    AddThroughputSummaryHeader(htBaseFormat, data);
                                }
                                else if (_displayProfiles[i].Test == WiFiUtils.TestType.ThroughputSNR)
                                {
                                    AddSNRSummaryHeader(htBaseFormat, data);
                                }
                                else if (_displayProfiles[i].Test == WiFiUtils.TestType.RTPPrioritization)
                                {
                                    AddPrioritizationSummaryHeader(htBaseFormat, data);
                                }
                                else if (_displayProfiles[i].Test == WiFiUtils.TestType.ConnectivityPathloss
                                    || _displayProfiles[i].Test == WiFiUtils.TestType.ConnectivityReAssoc
                                    || _displayProfiles[i].Test == WiFiUtils.TestType.ConnectivitySwitchOn)
                                {
                                    AddConnectivitySummaryHeader(htBaseFormat, data);
                                }
                                else
                                {
                                    // Maximum, bidirectional, fragmentation, packet size and AMPDU
                                    // throughput types land here.
                                    AddThroughputSummaryHeader(htBaseFormat, data);
                                }
                                break;

                            case WiFiUtils.DisplayTypes.Data:
                                // Each data method writes the current test's row and advances
                                // _testSummaryIndex, so data rows must be requested in the sorted
                                // list order.
                                if (_displayProfiles[i].Test == WiFiUtils.TestType.ThroughputVsRange
                                    || _displayProfiles[i].Test == WiFiUtils.TestType.DataRateSensitivity)
                                {
                                    AddThroughputSummaryData(htBaseFormat, data);
                                }
                                else if (_displayProfiles[i].Test == WiFiUtils.TestType.ThroughputSNR)
                                {
                                    AddSNRSummaryData(htBaseFormat, data);
                                }
                                else if (_displayProfiles[i].Test == WiFiUtils.TestType.RTPPrioritization)
                                {
                                    AddPrioritizationSummaryData(htBaseFormat, data);
                                }
                                else if (_displayProfiles[i].Test == WiFiUtils.TestType.ConnectivityPathloss
                                    || _displayProfiles[i].Test == WiFiUtils.TestType.ConnectivityReAssoc
                                    || _displayProfiles[i].Test == WiFiUtils.TestType.ConnectivitySwitchOn)
                                {
                                    AddConnectivitySummaryData(htBaseFormat, data);
                                }
                                else
                                {
                                    AddThroughputSummaryData(htBaseFormat, data);
                                }
                                break;

                            // Blank ranges write one blank line per call; NextRow is called here
                            // because AddBlankLine is not one of this class's Add methods, which
                            // advance the row themselves.
                            case WiFiUtils.DisplayTypes.Blank:
                            default:
                                AddBlankLine(htBaseFormat, data);
                                NextRow();
                                break;
                        }

                    }
                    // Stops scanning once a row has been written, so later profiles are not
                    // reached in this call.
                    if(found) break;
                }

                // No profile covers RowIndex, either because the profiles are empty or because the
                // last row has been passed; resetting to 0 ends the table and allows it to be
                // rendered again.
                if(!found) RowIndex = 0;

            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiSuiteResults - GetRowDataWithFormating()");
                throw;
            }
            // Holds the cells of the single row written in this call, or nothing at the end of the
            // table.
            return data;
        }
        /// <summary>
        /// Unformatted header rows are not produced; an empty list is returned.
        /// </summary>
        public ArrayList GetRowHeaders()
        {
            Debug.WriteTrace("WiFiSuiteResults - GetRowHeaders()");
            return new ArrayList();
        }
        /// <summary>
        /// Unformatted data rows are not produced; an empty list is returned.
        /// </summary>
        public ArrayList GetRowData()
        {
            Debug.WriteTrace("WiFiSuiteResults - GetRowData()");
            return new ArrayList();
        }
        //==============================   Helper Methods   ==============================
        public void DebugSweepRows()
        {
            // Renders every row once with a throwaway format table, starting at row 0 and stopping
            // when RowIndex is back at 0 after the last profile. With no profiles, or a case
            // number above 1, the first call resets RowIndex and the loop ends after one pass.
            RowIndex = 0;
            Hashtable htFormat = new Hashtable();
            do
            {
                GetRowDataWithFormating(htFormat);
            } while (RowIndex != 0);
            htFormat = null;
        }
        /// <summary>
        /// Turns the grouped test list into cumulative row ranges: for each run of tests of one
        /// type, a blank range, a header range of the first test's HeaderRowCount rows and one data
        /// row per test. Tests TvR, TvR, SNR give blank to 2, header to 4, data to 6, then blank to
        /// 8, header to 11 and data to 12, so the table covers rows 0 to 12.
        /// </summary>
        private void CalcDisplayProfile()
        {
            try
            {
                // Cleared so a second setup replaces the ranges instead of appending to them.
                _displayProfiles.Clear();
                int oldIndex = 0;
                int index = 0;
                // i advances only in the inner loop, so each outer pass consumes one whole group
                // of the same type.
                for (int i = 0; i < _testSummaryList.Count; )
                {
                    // Two blank rows between groups; the first range also includes row 0, so three
                    // blank rows come before the first group.
                    index += 2;
                    _displayProfiles.Add(new WiFiUtils.DisplayProfile(WiFiUtils.DisplayTypes.Blank, index));

                    WiFiUtils.TestType tt = _testSummaryList[i].WhichTest;
                    // The header height comes from the group's first test only; tests of one type
                    // share the same HeaderRowCount because SetupDLL sets it by type.
                    index += _testSummaryList[i].HeaderRowCount;
                    _displayProfiles.Add(new WiFiUtils.DisplayProfile(WiFiUtils.DisplayTypes.Header, index, tt));

                    // Collects the run of consecutive tests of type tt; this covers the whole type
                    // only because SortListByTestType put equal types together.
                    while (i < _testSummaryList.Count && _testSummaryList[i].WhichTest == tt)
                    {
                        i += _testSummaryList[i].DataRowCount;
                    }
                    // i - oldIndex is the number of tests in this group, one data row each; for
                    // two TvR tests after a header ending at 4, the data range ends at 6.
                    index += i - oldIndex;
                    _displayProfiles.Add(new WiFiUtils.DisplayProfile(WiFiUtils.DisplayTypes.Data, index, tt));
                    // Start of the next group, used for the next row count.
                    oldIndex = i;
                }
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiSuiteResults - CalcDisplayProfile()");
                throw;
            }
        }
        /// <summary>
        /// Reorders the tests into twelve type groups in a fixed order: range, sensitivity,
        /// bidirectional and plain maximum throughput, SNR, fragmentation, packet size, AMPDU, then
        /// re-association, path loss, switch-on and prioritization. Each pass copies matches in
        /// their current order, so tests keep their database order within a type. A test whose
        /// WhichTest is none of these twelve is not copied back and drops out of the report.
        /// </summary>
        private void SortListByTestType()
        {
            // The sorted order is gathered here and then copied back into _testSummaryList.
            List<WiFiUtils.TestSummary> oldList = new List<WiFiUtils.TestSummary>();
            foreach(WiFiUtils.TestSummary tss in _testSummaryList)
            {
                if(tss.WhichTest == WiFiUtils.TestType.ThroughputVsRange)
                {
                    oldList.Add(tss);
                }
            }

            foreach(WiFiUtils.TestSummary tss in _testSummaryList)
            {
                if(tss.WhichTest == WiFiUtils.TestType.DataRateSensitivity)
                {
                    oldList.Add(tss);
                }
            }

            foreach (WiFiUtils.TestSummary tss in _testSummaryList)
            {
                if (tss.WhichTest == WiFiUtils.TestType.ThroughputMaxBi)
                {
                    oldList.Add(tss);
                }
            }
            foreach (WiFiUtils.TestSummary tss in _testSummaryList)
             {
                if(tss.WhichTest == WiFiUtils.TestType.ThroughputMax)
                {
                    oldList.Add(tss);
                }
            }
            foreach(WiFiUtils.TestSummary tss in _testSummaryList)
            {
                if(tss.WhichTest == WiFiUtils.TestType.ThroughputSNR)
                {
                    oldList.Add(tss);
                }
            }
            foreach(WiFiUtils.TestSummary tss in _testSummaryList)
            {
                if(tss.WhichTest == WiFiUtils.TestType.ThroughputFragmentation)
                {
                    oldList.Add(tss);
                }
            }
            foreach(WiFiUtils.TestSummary tss in _testSummaryList)
            {
                if (tss.WhichTest == WiFiUtils.TestType.ThroughputPacketSize)
                {
                    oldList.Add(tss);
                }
            }
            foreach(WiFiUtils.TestSummary tss in _testSummaryList)
            {
                if (tss.WhichTest == WiFiUtils.TestType.ThroughputAMPDU)
                {
                    oldList.Add(tss);
                }
            }
            foreach(WiFiUtils.TestSummary tss in _testSummaryList)
            {
                if(tss.WhichTest == WiFiUtils.TestType.ConnectivityReAssoc)
                {
                    oldList.Add(tss);
                }
            }
            foreach(WiFiUtils.TestSummary tss in _testSummaryList)
            {
                if (tss.WhichTest == WiFiUtils.TestType.ConnectivityPathloss)
                {
                    oldList.Add(tss);
                }
            }
            foreach(WiFiUtils.TestSummary tss in _testSummaryList)
            {
                if (tss.WhichTest == WiFiUtils.TestType.ConnectivitySwitchOn)
                {
                    oldList.Add(tss);
                }
            }
            foreach(WiFiUtils.TestSummary tss in _testSummaryList)
            {
                if (tss.WhichTest == WiFiUtils.TestType.RTPPrioritization)
                {
                    oldList.Add(tss);
                }
            }

            // The existing list instance is emptied and refilled in the sorted order.
            _testSummaryList.Clear();
            foreach(WiFiUtils.TestSummary tss in oldList)
            {
                _testSummaryList.Add(tss);
            }
        }
        /// <summary>
        /// Writes the five leading columns shared by data rows: ID (1 column), description (2), run
        /// ID (1) and band (1). It then adds the red failure message across 10 columns when the
        /// test has no result values, or the database status in one column. It advances neither the
        /// row nor the test index.
        /// </summary>
        private void AddCommonDataColumns(Hashtable htBaseFormat, ArrayList data)
        {
            try
            {
                _utils.AddCellDataLeftAligned(_testSummaryList[_testSummaryIndex].VzWID, 1, htBaseFormat, data);
                _utils.AddCellDataLeftAligned(_testSummaryList[_testSummaryIndex].Description, 2, htBaseFormat, data);
                _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].TestCaseID, 1, htBaseFormat, data);
                _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].FreqBand, 1, htBaseFormat, data);
                if (_testSummaryList[_testSummaryIndex].Summary.Count == 0)
                {
                    _utils.AddCellLargeBoldColor("Test Case failed to execute successfully.", 10, "Red", htBaseFormat, data);
                }
                else
                {
                    _utils.AddCellDataPassFail(_testSummaryList[_testSummaryIndex].Status, 1, htBaseFormat, data);
                }
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiSuiteResults - AddCommonDataColumns()");
                throw;
            }
        }
        private void AddBandedThroughputSummaryHeader(Hashtable htBaseFormat, ArrayList data)
        {
            Debug.WriteTrace("WiFiSuiteResults - AddBandedThroughputSummaryHeader()");
            try
            {
                switch (_displayHeaderIndex)
                {
                    case 1:
                        // Only the range and sensitivity types get a title; any other type leaves
                        // this line without cells.
                        if (_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ThroughputVsRange)
                        {
                            _utils.AddCellWithBorders("Throughput Vs Range Results - Summary", 15, htBaseFormat, data);
                        }
                        else if (_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.DataRateSensitivity)
                        {
                            _utils.AddCellWithBorders("Data Rate Sensitivity Results", 15, htBaseFormat, data);
                        }
                        _displayHeaderIndex++;
                        break;
                    case 2:
                        _utils.AddCellWithBorders("Dalradex", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Test", 2, htBaseFormat, data);
                        _utils.AddCellWithBorders("Run", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Band", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Pass/Fail", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("High Band", 3, htBaseFormat, data);
                        _utils.AddCellWithBorders("Medium Band", 3, htBaseFormat, data);
                        _utils.AddCellWithBorders("Low Band", 3, htBaseFormat, data);
                        _displayHeaderIndex++;
                        break;
                    case 3:
                        _utils.AddCellWithBorders("ID", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Description", 2, htBaseFormat, data);
                        _utils.AddCellWithBorders("ID", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("GHz", 1, htBaseFormat, data);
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
                        // Last header line, so the counter wraps to 1 for the next group.
                        _displayHeaderIndex = 1;
                        break;
                }
                NextRow();
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiSuiteResults - AddBandedThroughputSummaryHeader()");
                throw;
            }
        }
        /// <summary>
        /// Writes one 15-column data row for the current test and moves to the next test. Result
        /// values are read in pairs (0,1), (2,3) and (4,5), one pair per band, so a test that has
        /// results needs at least six values or an index error is logged and rethrown.
        /// </summary>
        private void AddBandedThroughputSummaryData(Hashtable htBaseFormat, ArrayList data)
        {
            Debug.WriteTrace("WiFiSuiteResults - AddBandedThroughputSummaryData()");
            try
            {
                _utils.AddCellDataLeftAligned(_testSummaryList[_testSummaryIndex].VzWID, 1, htBaseFormat, data);
                _utils.AddCellDataLeftAligned(_testSummaryList[_testSummaryIndex].Description, 2, htBaseFormat, data);
                _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].TestCaseID, 1, htBaseFormat, data);
                _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].FreqBand, 1, htBaseFormat, data);
                if (_testSummaryList[_testSummaryIndex].Summary.Count == 0)
                {
                    _utils.AddCellLargeBoldColor("Test Case failed to execute successfully.", 10, "Red", htBaseFormat, data);
                }
                else
                {
                    string status = "Fail";
                    // The overall status comes from the Summary table; the per-band statuses below
                    // are computed from the values.
                    _utils.AddCellDataPassFail(_testSummaryList[_testSummaryIndex].Status, 1, htBaseFormat, data);
                    int j = 0;
                    _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 1, htBaseFormat, data);
                    status = "Fail";
                    if (Convert.ToDouble(_testSummaryList[_testSummaryIndex].Summary[0]) >
                            Convert.ToDouble(_testSummaryList[_testSummaryIndex].Summary[1]))
                    {
                        status = "Pass";
                    }
                    _utils.AddCellDataPassFail(status, 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 1, htBaseFormat, data);
                    status = "Fail";
                    if (Convert.ToDouble(_testSummaryList[_testSummaryIndex].Summary[2]) >
                            Convert.ToDouble(_testSummaryList[_testSummaryIndex].Summary[3]))
                    {
                        status = "Pass";
                    }
                    _utils.AddCellDataPassFail(status, 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 1, htBaseFormat, data);
                    status = "Fail";
                    if (Convert.ToDouble(_testSummaryList[_testSummaryIndex].Summary[4]) >
                            Convert.ToDouble(_testSummaryList[_testSummaryIndex].Summary[5]))
                    {
                        status = "Pass";
                    }
                    _utils.AddCellDataPassFail(status, 1, htBaseFormat, data);
                }
                NextRow();
                // Moving to the next test after the row keeps the following data row, or the next
                // group's header, pointed at the right entry.
                _testSummaryIndex++;
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiSuiteResults - AddBandedThroughputSummaryData()");
                throw;
            }
        }
        private void AddThroughputSummaryHeader(Hashtable htBaseFormat, ArrayList data)
        {
            Debug.WriteTrace("WiFiSuiteResults - AddThroughputSummaryHeader()   dIndex: " + _displayHeaderIndex + " tIndex: " + _testSummaryIndex);
            try
            {
                switch (_displayHeaderIndex)
                {
                    case 1:
                        if(_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ThroughputMaxBi)
                        {
                            _utils.AddCellWithBorders("Maximum Throughput Results - Bidirectional", 15, htBaseFormat, data);
                        }
                        else if (_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ThroughputMax)
                        {
                            _utils.AddCellWithBorders("Maximum Throughput Results", 11, htBaseFormat, data);
                        }
                        else if (_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ThroughputFragmentation)
                        {
                            _utils.AddCellWithBorders("Throughput with Fragmentation Results", 11, htBaseFormat, data);
                        }
                        else if (_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ThroughputPacketSize)
                        {
                            _utils.AddCellWithBorders("Throughput with Packet Size Results", 11, htBaseFormat, data);
                        }
                        else if (_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ThroughputAMPDU)
                        {
                            _utils.AddCellWithBorders("Throughput AMPDU Results", 11, htBaseFormat, data);
                        }
                        else if (_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ThroughputVsRange)
                        {
                            _utils.AddCellWithBorders("Throughput Vs Range Results - Summary", 11, htBaseFormat, data);
                        }
                        else if (_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.DataRateSensitivity)
                        {
                            _utils.AddCellWithBorders("Data Rate Sensitivity Results", 11, htBaseFormat, data);
                        }
                        _displayHeaderIndex++;
                        break;
                    case 2:
                        _utils.AddCellWithBorders("GartaTra ID", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Description", 2, htBaseFormat, data);
                        _utils.AddCellWithBorders("Run ID", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Band GHz", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Pass/Fail Status", 2, htBaseFormat, data);
                        // Bidirectional tests show download and upload throughput with their
                        // limits, matching the four values their data rows print.
                        if(_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ThroughputMaxBi)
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
                        // Two lines written, so the counter wraps for the next header.
                        _displayHeaderIndex = 1;
                        break;
                }
                NextRow();        
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiSuiteResults - AddThroughputSummaryHeader()");
                throw;
            }
        }
        /// <summary>
        /// Writes one data row for the current test and then moves _testSummaryIndex on. With
        /// results, the database status spans 2 columns and values 0 and 1 follow, each 2 wide,
        /// giving 5+2+2+2 = 11 columns. Without results, a red message 6 columns wide follows the
        /// five leading columns.
        /// </summary>
        private void AddThroughputSummaryData(Hashtable htBaseFormat, ArrayList data)
        {
            Debug.WriteTrace("WiFiSuiteResults - AddThroughputSummaryData()");
            try
            {
                _utils.AddCellDataLeftAligned(_testSummaryList[_testSummaryIndex].VzWID, 1, htBaseFormat, data);
                _utils.AddCellDataLeftAligned(_testSummaryList[_testSummaryIndex].Description, 2, htBaseFormat, data);
                _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].TestCaseID, 1, htBaseFormat, data);
                _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].FreqBand, 1, htBaseFormat, data);
                if (_testSummaryList[_testSummaryIndex].Summary.Count == 0)
                {
                    _utils.AddCellLargeBoldColor("Test Case failed to execute successfully.", 6, "Red", htBaseFormat, data);
                }
                else
                {
                    // Pass/fail here is the stored status from the Summary table; no comparison of
                    // values is made for these types.
                    _utils.AddCellDataPassFail(_testSummaryList[_testSummaryIndex].Status, 2, htBaseFormat, data);
                    _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[0], 2, htBaseFormat, data);
                    _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[1], 2, htBaseFormat, data);
                    // Bidirectional tests also show values 2 and 3, so they need four result
                    // values, for 15 columns in all.
                    if (_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ThroughputMaxBi)
                    {
                        _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[2], 2, htBaseFormat, data);
                        _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[3], 2, htBaseFormat, data);
                    }
                }
                NextRow();
                _testSummaryIndex++;
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiSuiteResultsTester - AddThroughputSummaryData()");
                throw;
            }
        }
        /// <summary>
        /// Three-line, 12-column header: a title, two SNR groups of three columns (1+2+1+1+1+3+3 =
        /// 12), then the column names under them. It matches HeaderRowCount 3, which SetupDLL gives
        /// SNR tests.
        /// </summary>
        private void AddSNRSummaryHeader(Hashtable htBaseFormat, ArrayList data)
        {
            Debug.WriteTrace("WiFiSuiteResults - AddSNRSummaryHeader()");
            try
            {
                switch (_displayHeaderIndex)
                {
                    case 1:
                        _utils.AddCellWithBorders("Throughput with varied SNR Results", 12, htBaseFormat, data);
                        _displayHeaderIndex++;
                        break;
                    case 2:
                        _utils.AddCellWithBorders("Dalradex", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Test", 2, htBaseFormat, data);
                        _utils.AddCellWithBorders("Run", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Band", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Pass/Fail", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("10db SNR", 3, htBaseFormat, data);
                        _utils.AddCellWithBorders("20dB SNR", 3, htBaseFormat, data);
                        _displayHeaderIndex++;
                        break;
                    case 3:
                        _utils.AddCellWithBorders("ID", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Description", 2, htBaseFormat, data);
                        _utils.AddCellWithBorders("ID", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("GHz", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Status", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Thruput", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Limit", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Pass/Fail", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Thruput", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Limit", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Pass/Fail", 1, htBaseFormat, data);
                        // Third line written, so the counter wraps to 1.
                        _displayHeaderIndex = 1;
                        break;
                }
                NextRow();
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiSuiteResults - AddSNRSummaryHeader()");
                throw;
            }
        }
        /// <summary>
        /// Writes one 12-column row: the five leading columns, the database status, then for each
        /// SNR level its throughput, limit and a computed pass/fail. Values 0 and 1 belong to the
        /// first level and 2 and 3 to the second, so four values are needed once any exist.
        /// </summary>
        private void AddSNRSummaryData(Hashtable htBaseFormat, ArrayList data)
        {
            Debug.WriteTrace("WiFiSuiteResults - AddSNRSummaryData()");
            try
            {
                _utils.AddCellDataLeftAligned(_testSummaryList[_testSummaryIndex].VzWID, 1, htBaseFormat, data);
                _utils.AddCellDataLeftAligned(_testSummaryList[_testSummaryIndex].Description, 2, htBaseFormat, data);
                _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].TestCaseID, 1, htBaseFormat, data);
                _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].FreqBand, 1, htBaseFormat, data);
                if (_testSummaryList[_testSummaryIndex].Summary.Count == 0)
                {
                    _utils.AddCellLargeBoldColor("Test Case failed to execute successfully.", 6, "Red", htBaseFormat, data);
                }
                else
                {
                    string status = "Fail";
                    _utils.AddCellDataPassFail(_testSummaryList[_testSummaryIndex].Status, 1, htBaseFormat, data);
                    int j = 0;
                    _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 1, htBaseFormat, data);
                    status = "Fail";
                    // Pass needs throughput strictly greater than the limit: "30" against "25"
                    // passes, "25" against "25" fails.
                    if (Convert.ToDouble(_testSummaryList[_testSummaryIndex].Summary[0]) >
                            Convert.ToDouble(_testSummaryList[_testSummaryIndex].Summary[1]))
                    {
                        status = "Pass";
                    }
                    _utils.AddCellDataPassFail(status, 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 1, htBaseFormat, data);
                    _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 1, htBaseFormat, data);
                    status = "Fail";
                    if (Convert.ToDouble(_testSummaryList[_testSummaryIndex].Summary[2]) >
                            Convert.ToDouble(_testSummaryList[_testSummaryIndex].Summary[3]))
                    {
                        status = "Pass";
                    }
                    _utils.AddCellDataPassFail(status, 1, htBaseFormat, data);
                }
                NextRow();
                // Advanced after the row so the next call shows the following test.
                _testSummaryIndex++;
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiSuiteResults - AddSNRSummaryData()");
                throw;
            }
        }
        /// <summary>
        /// Two-line, 10-column header (1+2+1+1+1+2+2 = 10) for prioritization tests, leaving the
        /// counter back at 1.
        /// </summary>
        private void AddPrioritizationSummaryHeader(Hashtable htBaseFormat, ArrayList data)
        {
            Debug.WriteTrace("WiFiSuiteResults - AddPrioritizationSummaryHeader()");
            try
            {
                switch (_displayHeaderIndex)
                {
                    case 1:
                        _utils.AddCellWithBorders("Internal Prioritization Results", 10, htBaseFormat, data);
                        _displayHeaderIndex++;
                        break;
                    case 2:
                        _utils.AddCellWithBorders("Dalradex", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Test", 2, htBaseFormat, data);
                        _utils.AddCellWithBorders("Run", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Band", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Pass/Fail", 1, htBaseFormat, data);
                        _utils.AddCellWithBorders("Percent Change", 2, htBaseFormat, data);
                        _utils.AddCellWithBorders("Pass/Fail Limit", 2, htBaseFormat, data);
                        _displayHeaderIndex = 1;
                        break;
                }
                NextRow();
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiSuiteResults - AddPrioritizationSummaryHeader()");
                throw;
            }
        }
        /// <summary>
        /// Writes the database status and the first two result values, each value 2 columns wide,
        /// so the row is 5+1+2+2 = 10 columns like its header. A test that has values needs at
        /// least two.
        /// </summary>
        private void AddPrioritizationSummaryData(Hashtable htBaseFormat, ArrayList data)
        {
            Debug.WriteTrace("WiFiSuiteResults - AddPrioritizationSummaryData()");
            try
            {
                _utils.AddCellDataLeftAligned(_testSummaryList[_testSummaryIndex].VzWID, 1, htBaseFormat, data);
                _utils.AddCellDataLeftAligned(_testSummaryList[_testSummaryIndex].Description, 2, htBaseFormat, data);
                _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].TestCaseID, 1, htBaseFormat, data);
                _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].FreqBand, 1, htBaseFormat, data);
                if (_testSummaryList[_testSummaryIndex].Summary.Count == 0)
                {
                    _utils.AddCellLargeBoldColor("Test Case failed to execute successfully.", 6, "Red", htBaseFormat, data);
                }
                else
                {
                    _utils.AddCellDataPassFail(_testSummaryList[_testSummaryIndex].Status, 1, htBaseFormat, data);
                    int j = 0;
                    _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 2, htBaseFormat, data);
                    _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 2, htBaseFormat, data);
                }
                NextRow();
                _testSummaryIndex++;
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiSuiteResults - AddPrioritizationSummaryData()");
                throw;
            }
        }
        /// <summary>
        /// Writes one header line per call for the three connectivity types, which differ in line
        /// count: four for re-association, two for path loss and three for switch-on, matching the
        /// HeaderRowCount set in SetupDLL. Each branch increments _displayHeaderIndex or, on its
        /// type's last line, sets it back to 1, so later cases run only for types that reach them.
        /// </summary>
        private void AddConnectivitySummaryHeader(Hashtable htBaseFormat, ArrayList data)
        {
            Debug.WriteTrace("WiFiSuiteResults - AddConnectivitySummaryHeader()");
            try
            {
                switch (_displayHeaderIndex)
                {
                    case 1:
                        // The title width is 13 for re-association, whose table has 13 columns,
                        // and 11 for the other two types.
                        if(_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ConnectivityReAssoc)
                        {
                            _utils.AddCellWithBorders("Connectivity-1 Re-Association Results", 13, htBaseFormat, data);
                        }
                        else if(_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ConnectivityPathloss)
                        {
                            _utils.AddCellWithBorders("Connectivity Association Range Results", 11, htBaseFormat, data);
                        }
                        else
                        {
                            _utils.AddCellWithBorders("Connectivity WiFi Switched On Results", 11, htBaseFormat, data);
                        }
                        _displayHeaderIndex++;
                        break;
                    case 2:
                        if (_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ConnectivityReAssoc)
                        {
                            // An empty 5-column cell sits above the five leading columns; this
                            // line spans 5+1+3+4 = 13 columns.
                            _utils.AddCellWithBorders("", 5, htBaseFormat, data);
                            _utils.AddCellWithBorders("Overall", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Avg. Association Time method", 3, htBaseFormat, data);
                            _utils.AddCellWithBorders("Association % Within Time method", 4, htBaseFormat, data);
                            _displayHeaderIndex++;
                        }
                        else if (_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ConnectivityPathloss)
                        {
                            // The path loss header ends on this line: 1+2+1+1+2+2+2 = 11 columns.
                            _utils.AddCellWithBorders("GartaTra ID", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Description", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Run ID", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Band GHz", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Pass/Fail Status", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Avg. Pathloss (dB)", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Pathloss Limit (dB)", 2, htBaseFormat, data);
                            _displayHeaderIndex = 1;
                        }
                        else
                        {
                            // Switch-on group line: 5+2+2+2 = 11 columns, with a third line to
                            // follow.
                            _utils.AddCellWithBorders("", 5, htBaseFormat, data);
                            _utils.AddCellWithBorders("Pass/Fail", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Association", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Assoc. Attempts", 2, htBaseFormat, data);
                            _displayHeaderIndex++;
                        }
                        break;
                    case 3:
                        // Re-association sub-headers: 5+1+1+2+1+1+2 = 13 columns, with a fourth
                        // line to follow.
                        if (_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ConnectivityReAssoc)
                        {
                            _utils.AddCellWithBorders("", 5, htBaseFormat, data);
                            _utils.AddCellWithBorders("Pass/Fail", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Avg", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Pass/Fail", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Time", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("% within", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Pass/Fail", 2, htBaseFormat, data);
                            _displayHeaderIndex++;
                        }
                        else
                        {
                            _utils.AddCellWithBorders("GartaTra ID", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Description", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Run ID", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Band GHz", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Status", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Time (S)", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Limit (S)", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Failed", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Limit ", 1, htBaseFormat, data);
                            _displayHeaderIndex = 1;
                        }
                        break;
                    case 4:
                        // Only re-association has a fourth line; its 12 cells span 13 columns
                        // because the description is 2 wide.
                        if (_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ConnectivityReAssoc)
                        {
                            _utils.AddCellWithBorders("GartaTra ID", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Description", 2, htBaseFormat, data);
                            _utils.AddCellWithBorders("Run ID", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Band GHz", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Status", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Time (S)", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Limit (S)", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Status", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Limit (S)", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Limit", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Limit (%)", 1, htBaseFormat, data);
                            _utils.AddCellWithBorders("Status", 1, htBaseFormat, data);
                            _displayHeaderIndex = 1;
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
        /// Writes one connectivity data row and advances to the next test. The failure message is 8
        /// columns wide for re-association, whose table is 13 columns, and 6 wide for the other two
        /// types, whose tables are 11.
        /// </summary>
        private void AddConnectivitySummaryData(Hashtable htBaseFormat, ArrayList data)
        {
            Debug.WriteTrace("WiFiResults - AddConnectivitySummaryData()");
            try
            {
                _utils.AddCellDataLeftAligned(_testSummaryList[_testSummaryIndex].VzWID, 1, htBaseFormat, data);
                _utils.AddCellDataLeftAligned(_testSummaryList[_testSummaryIndex].Description, 2, htBaseFormat, data);
                _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].TestCaseID, 1, htBaseFormat, data);
                _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].FreqBand, 1, htBaseFormat, data);
                if (_testSummaryList[_testSummaryIndex].Summary.Count == 0)
                {
                    if(_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ConnectivityReAssoc)
                    {
                        _utils.AddCellLargeBoldColor("Test Case failed to execute successfully.", 8, "Red", htBaseFormat, data);
                    }
                    else
                    {
                        _utils.AddCellLargeBoldColor("Test Case failed to execute successfully.", 6, "Red", htBaseFormat, data);
                    }
                }
                else
                {
                    string status = "Fail";
                    int j = 0;
                    // Re-association layout: status, values 0 and 1 with a computed pass/fail,
                    // then values 3, 2 and 4 with a second computed pass/fail; five values are
                    // needed.
                    if (_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ConnectivityReAssoc)
                    {
                        _utils.AddCellDataPassFail(_testSummaryList[_testSummaryIndex].Status, 1, htBaseFormat, data);
                        j = 0;
                        _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 1, htBaseFormat, data);
                        _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 1, htBaseFormat, data);
                        status = "Fail";
                        // The first check passes when value 0 is at or below value 1: "2.5"
                        // against "3" passes, "3.5" against "3" fails.
                        if (Convert.ToDouble(_testSummaryList[_testSummaryIndex].Summary[0]) <=
                                Convert.ToDouble(_testSummaryList[_testSummaryIndex].Summary[1]))
                        {
                            status = "Pass";
                        }
                        _utils.AddCellDataPassFail(status, 1, htBaseFormat, data);
                        j += 3;
                        // The next three cells use fixed positions rather than j and appear in the
                        // order 3, 2, 4.
                        _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[3], 1, htBaseFormat, data);
                        _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[2], 1, htBaseFormat, data);
                        _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[4], 1, htBaseFormat, data);
                        status = "Fail";
                        // The second check passes when value 2 is at least value 4; equal values
                        // pass, so "95" against "95" gives Pass.
                        if (Convert.ToDouble(_testSummaryList[_testSummaryIndex].Summary[2]) >=
                                Convert.ToDouble(_testSummaryList[_testSummaryIndex].Summary[4]))
                        {
                            status = "Pass";
                        }
                        _utils.AddCellDataPassFail(status, 1, htBaseFormat, data);
                    }
                    else if (_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ConnectivityPathloss)
                    {
                        // Path loss layout: status 2 columns, then two values 2 columns each, for
                        // 5+2+2+2 = 11 columns.
                        _utils.AddCellDataPassFail(_testSummaryList[_testSummaryIndex].Status, 2, htBaseFormat, data);
                        j = 0;
                        _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 2, htBaseFormat, data);
                        _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 2, htBaseFormat, data);
                    }
                    else if (_testSummaryList[_testSummaryIndex].WhichTest == WiFiUtils.TestType.ConnectivitySwitchOn)
                    {
                        // Switch-on layout: status 2 columns, then four single-column values, for
                        // 5+2+4 = 11 columns; four values are needed.
                        _utils.AddCellDataPassFail(_testSummaryList[_testSummaryIndex].Status, 2, htBaseFormat, data);
                        j = 0;
                        _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 1, htBaseFormat, data);
                        _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 1, htBaseFormat, data);
                        _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 1, htBaseFormat, data);
                        _utils.AddCellDataCentered(_testSummaryList[_testSummaryIndex].Summary[j++], 1, htBaseFormat, data);
                    }
                }
                NextRow();
                // Advanced after each row so the next data row, or the next group's header, reads
                // the following test.
                _testSummaryIndex++;
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "WiFiResults - AddConnectivitySummaryData()");
                throw;
            }
        }
    }
}
