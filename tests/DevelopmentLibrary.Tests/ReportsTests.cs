/*
 * Tests the WiFi report sources and their ReportBase base against results written to a scratch
 * folder. The constructor makes a randomly named folder under the temp path and Dispose deletes it
 * with its contents; xUnit makes a new instance for every test, so each test starts with an empty
 * folder. WriteResults builds Results.mdb with SQLite from the Results.sql schema beside the test
 * assembly, TestCaseFolder makes a numbered test-case folder, and a report set up with SetupDLL is
 * read through GetRowDataWithFormating, which Rows calls until it gets an empty row. Values and
 * Format split each row into cell values and their format tables.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Miroria.Reports;
using Miroria.Reports.CustomerReportSourceData;
using Mono.Data.Sqlite;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    public partial class ReportsTests : IDisposable
    {
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

        public ReportsTests() { Directory.CreateDirectory(m_folder); }

        public void Dispose() { Directory.Delete(m_folder, true); }

        // Results.mdb as the test manager leaves it: the shipped schema (less any table named in
        // leaveOut), then the rows given as table, values...
        private void WriteResults(string[] leaveOut, params object[][] rows)
        {
            // Results.sql must sit beside the built test assembly, so it has to be copied to the
            // output folder.
            string schema = File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(ReportsTests).Assembly.Location), "Results.sql"));
            // SQLite creates the database file on open when it is missing, so the first call makes
            // a fresh Results.mdb.
            using (var db = new SqliteConnection("Data Source=" + Path.Combine(m_folder, "Results.mdb")))
            {
                db.Open();
                // Only pieces holding CREATE run, so the empty piece after the last semicolon is
                // skipped; the trailing space in "TABLE name " keeps leaving out Summary from also
                // matching SummaryResults.
                foreach (string statement in schema.Split(';'))
                    if (statement.Contains("CREATE") && !Array.Exists(leaveOut, t => statement.Contains("TABLE " + t + " ")))
                        new SqliteCommand(statement, db).ExecuteNonQuery();
                foreach (object[] row in rows)
                {
                    var insert = new SqliteCommand(db);
                    var names = new List<string>();
                    // row[0] is the table and the rest bind to @p1, @p2... in order, so a row must
                    // give every column in column order: R("Summary", 12, "Pass", "...") becomes
                    // INSERT INTO Summary VALUES (@p1,@p2,@p3).
                    for (int i = 1; i < row.Length; i++) { names.Add("@p" + i); insert.Parameters.AddWithValue("@p" + i, row[i]); }
                    insert.CommandText = "INSERT INTO " + row[0] + " VALUES (" + string.Join(",", names) + ")";
                    insert.ExecuteNonQuery();
                }
            }
        }

        private static object[] R(params object[] values) { return values; }

        /// <summary>
        /// ReportBase takes the test case number from the leading digits of this folder's name.
        /// </summary>
        private string TestCaseFolder(string name)
        {
            string path = Path.Combine(m_folder, name);
            Directory.CreateDirectory(path);
            return path;
        }

        // Rows as the report module takes them: until the first empty row.
        private static List<ArrayList> Rows(Func<Hashtable, ArrayList> getRow)
        {
            var rows = new List<ArrayList>();
            Hashtable baseFormat = new Hashtable();
            ArrayList row;
            while ((row = getRow(baseFormat)).Count > 0) rows.Add(row);
            return rows;
        }

        private static string[] Values(ArrayList row)
        {
            // A row alternates value and format, so cell i's value is at 2i and its format at
            // 2i+1; 6 entries hold 3 cells.
            var values = new string[row.Count / 2];
            for (int i = 0; i < values.Length; i++) values[i] = (string)row[2 * i];
            return values;
        }

        private static Hashtable Format(ArrayList row, int cell) { return (Hashtable)row[2 * cell + 1]; }

        [Fact]
        public void WiFiResults_ReportsOneTestCaseFromTheDatabaseAndItsMessageLines()
        {
            // The two MasterInformation rows bound the messages read, 1 to 3: message 1's STARTING
            // line gives band 5 and limit 20 to the lines after it, messages 2 and 3 become table
            // rows, and message 4 is left out.
            WriteResults(new string[0],
                R("Summary", 12, "Pass", "3.2.1 - GartaTra Thr-1 802.11a"),
                R("SummaryResults", 12, "Step Status", "Done"),
                R("SummaryResults", 12, "Avg Throughput", "25.5"),
                R("SummaryResults", 12, "Limit", "0.02"),
                R("MasterInformation", 12, "ResultMessage", 1),
                R("MasterInformation", 12, "ResultMessage", 3),
                R("ResultMessage", 1, "STARTING 5 GHz limit 20<Color>Green"),
                R("ResultMessage", 2, "Pathloss: 60 dB Result: 25.5 - Tx Rate Percentages - 54: 80.0, 48: 20.0, <Color>Green"),
                R("ResultMessage", 3, "Pathloss: 70 dB Result: 12.25 - Tx Rate Percentages - 24: 100.0, <Color>Red"),
                R("ResultMessage", 4, "Pathloss: 80 dB Result: 1.0 - Tx Rate Percentages - 1: 100.0, <Color>Red"));
            var report = new WiFiResults();
            report.SetupDLL(m_folder, TestCaseFolder("12 Max Throughput"), "Max Throughput", true);

            List<ArrayList> rows = Rows(report.GetRowDataWithFormating);

            // Of the 13 rows, row 3 is the title spanning 6 columns, row 5 holds status,
            // throughput and limit from SummaryResults, and row 9 opens the 10-column message
            // table whose lines are rows 11 and 12.
            Assert.Equal(13, rows.Count);
            Assert.Equal(new[] { "" }, Values(rows[0]));
            Assert.Equal(new[] { "Maximum Throughput Results" }, Values(rows[3]));
            Assert.Equal("6", Format(rows[3], 0)["column_count"]);
            Assert.Equal(new[] { "Pass", "25.5", "0.02" }, Values(rows[5]));
            Assert.Equal("Green", Format(rows[5], 0)["font_color"]);
            Assert.Equal("10", Format(rows[9], 0)["column_count"]);
            // A message row lists band, pathloss, SNR (n/a here), result, limit and status, then a
            // column for each rate and percentage, so one pair gives 8 values and two give 10.
            Assert.Equal(new[] { "5", "60", "n/a", "25.5", "20", "Pass", "54", "80.0", "48", "20.0" }, Values(rows[11]));
            // The result 12.25 is shown as 12.2, and the Red tag makes the line Fail and colours
            // its status cell.
            Assert.Equal(new[] { "5", "70", "n/a", "12.2", "20", "Fail", "24", "100.0" }, Values(rows[12]));
            Assert.Equal("Red", Format(rows[12], 5)["font_color"]);
            // The report ended by going back to row 0: the next call starts it again.
            Assert.Equal(new[] { "" }, Values(report.GetRowDataWithFormating(new Hashtable())));
        }

        [Fact]
        public void WiFiSuiteResults_GroupsTheSuiteByTestTypeUnderItsHeaders()
        {
            // Cases 1 and 3 have SummaryResults rows; case 2 has none and is shown as failed to
            // execute.
            WriteResults(new string[0],
                R("Summary", 1, "Pass", "3.2.1 - GartaTra Thr-1 802.11a"),
                R("Summary", 2, "Fail", "3.3.1 - GartaTra ThrSNR-1 802.11b"),
                R("Summary", 3, "Pass", "GartaTra Thr-2 802.11b"),
                R("SummaryResults", 1, "Avg Throughput", "25.5"),
                R("SummaryResults", 1, "Limit", "0.02"),
                R("SummaryResults", 3, "Avg Throughput", "30"),
                R("SummaryResults", 3, "Limit", "0.02"));
            var report = new WiFiSuiteResults();
            report.SetupDLL(m_folder, TestCaseFolder("1 Max Throughput"), "Max Throughput", true);

            List<ArrayList> rows = Rows(report.GetRowDataWithFormating);

            Assert.Equal(13, rows.Count);
            Assert.Equal(new[] { "Maximum Throughput Results" }, Values(rows[3]));
            // The description's leading number and its name go to separate columns, and 802.11a
            // gives band 5.
            Assert.Equal(new[] { "3.2.1", "GartaTra Thr-1 802.11a", "1", "5", "Pass", "25.5", "0.02" }, Values(rows[5]));
            // A description without a leading number gets n/a, and 802.11b gives band 2.4.
            Assert.Equal(new[] { "n/a", "GartaTra Thr-2 802.11b", "3", "2.4", "Pass", "30", "0.02" }, Values(rows[6]));
            Assert.Equal(new[] { "Throughput with varied SNR Results" }, Values(rows[9]));
            Assert.Equal("Test Case failed to execute successfully.", Values(rows[12])[4]);
            Assert.Equal("Red", Format(rows[12], 4)["font_color"]);

            // Only the first test case of the suite carries the summary.
            report.SetupDLL(m_folder, TestCaseFolder("2 SNR"), "SNR", false);
            Assert.Empty(report.GetRowDataWithFormating(new Hashtable()));

            // the next suite's first test case lays its own rows out
            File.Delete(Path.Combine(m_folder, "Results.mdb"));
            // WriteResults always runs the schema's CREATE statements, which is why the old file
            // was deleted first.
            WriteResults(new string[0], R("Summary", 1, "Fail", "3.3.1 - GartaTra ThrSNR-1 802.11b"));
            report.SetupDLL(m_folder, TestCaseFolder("1 SNR"), "SNR", true);
            Assert.Equal(new[] { "Throughput with varied SNR Results" }, Values(Rows(report.GetRowDataWithFormating)[3]));
        }

        [Fact]
        public void WiFiResults_ReadsSnrPathlossLinesAgainstTheSnrLimits()
        {
            // Each SNR has its own throughput and limit, and row 5 lists status, throughput and
            // limit for 10 dB, then for 20 dB, then an overall status.
            WriteResults(new string[0],
                R("Summary", 13, "Pass", "3.2.5 - GartaTra ThrSNR-1 802.11b"),
                R("SummaryResults", 13, "Thr 10dB", "15"),
                R("SummaryResults", 13, "Limit 10dB", "0.01"),
                R("SummaryResults", 13, "Thr 20dB", "28"),
                R("SummaryResults", 13, "Limit 20dB", "0.025"),
                R("MasterInformation", 13, "ResultMessage", 1),
                R("MasterInformation", 13, "ResultMessage", 3),
                R("ResultMessage", 1, "STARTING 2.4 GHz limit 99<Color>Green"),
                R("ResultMessage", 2, "Pathloss: 50 dB Result: 28.0 - Tx - SNR: 20dB - Percentages - 54: 100.0, <Color>Green"),
                R("ResultMessage", 3, "Pathloss: 55 dB Result: 9.5 - Tx - SNR: 10dB - Percentages - 11: 60.0, 5.5: 40.0, <Color>Red"));
            var report = new WiFiResults();
            report.SetupDLL(m_folder, TestCaseFolder("13 SNR"), "SNR", true);

            List<ArrayList> rows = Rows(report.GetRowDataWithFormating);

            Assert.Equal(new[] { "Pass", "15", "0.01", "Pass", "28", "0.025", "Pass" }, Values(rows[5]));
            // The line's SNR picks its limit: 20 dB takes Limit 20dB, 0.025 shown as 25, and 10 dB
            // takes 0.01 shown as 10; the STARTING line's 99 is not used.
            Assert.Equal(new[] { "2.4", "50", "20", "28.0", "25", "Pass", "54", "100.0" }, Values(rows[11]));
            Assert.Equal(new[] { "2.4", "55", "10", "9.5", "10", "Fail", "11", "60.0", "5.5", "40.0" }, Values(rows[12]));
            Assert.Equal(13, rows.Count);
        }

        [Fact]
        public void WiFiResults_ReadsStreamLinesIntoThePrioritizationTable()
        {
            // Stream lines give the stream name, two rates and a percentage or "none".
            WriteResults(new string[0],
                R("Summary", 14, "Fail", "3.4.1 - GartaTra IP-1 802.11a"),
                R("SummaryResults", 14, "Percent Change", "12.5"),
                R("SummaryResults", 14, "Limit", "10"),
                R("MasterInformation", 14, "ResultMessage", 5),
                R("MasterInformation", 14, "ResultMessage", 6),
                R("ResultMessage", 5, "Stream VO 10.5 11.0 4.8% <Color>Green"),
                R("ResultMessage", 6, "Stream BE 20.0 10.0 none"));
            var report = new WiFiResults();
            report.SetupDLL(m_folder, TestCaseFolder("14 Prioritization"), "Prioritization", true);

            List<ArrayList> rows = Rows(report.GetRowDataWithFormating);

            Assert.Equal(new[] { "Internal Prioritization Results" }, Values(rows[3]));
            Assert.Equal(new[] { "Fail", "12.5", "10" }, Values(rows[5]));
            Assert.Equal(new[] { "Internal Prioritization by stream" }, Values(rows[9]));
            // The % sign and the colour tag are stripped from the values.
            Assert.Equal(new[] { "VO", "10.5", "11.0", "4.8" }, Values(rows[11]));
            // A percentage of "none" is shown as n/a.
            Assert.Equal(new[] { "BE", "20.0", "10.0", "n/a" }, Values(rows[12]));
            Assert.Equal(13, rows.Count);
        }

        [Fact]
        public void WiFiResults_MissingTables()
        {
            // No SummaryResults: the test case shows as failed to execute.
            WriteResults(new[] { "SummaryResults" }, R("Summary", 12, "Fail", "3.2.1 - GartaTra Thr-1 802.11a"));
            var report = new WiFiResults();
            report.SetupDLL(m_folder, TestCaseFolder("12 Max Throughput"), "Max Throughput", true);
            List<ArrayList> rows = Rows(report.GetRowDataWithFormating);
            // Without SummaryResults the status row reads failed to execute and the report ends
            // after 9 rows, before the message table.
            Assert.Equal(new[] { "Test Case failed to execute successfully." }, Values(rows[5]));
            Assert.Equal(9, rows.Count);

            // No Summary: the setup fails.
            File.Delete(Path.Combine(m_folder, "Results.mdb"));
            WriteResults(new[] { "Summary" });
            Assert.ThrowsAny<Exception>(() => new WiFiResults().SetupDLL(m_folder, TestCaseFolder("12 Max Throughput"), "Max Throughput", true));
        }

        // A report built on ReportBase, as Miroria.Reports.CustomerReportSourceData's are; it shows what ReportBase keeps.
        private class Report : ReportBase
        {
            /// <summary>
            /// Each member passes a protected ReportBase member through, so the tests can read its
            /// state and call its row builders.
            /// </summary>
            public int Row { get { return RowIndex; } }
            public int Next() { return NextRow(); }
            public bool Last { get { return LastRow; } }
            public bool New { get { return NewTestCase; } }
            public int Number { get { return TestCaseNumber; } }
            public XmlFile ResultsFile { get { return Results; } }
            public XmlFile OptionsFile { get { return Options; } }
            public ParameterFile ParamsFile { get { return Params; } }
            public ArrayList Blank(Hashtable f) { var r = new ArrayList(); AddBlankLine(f, r); return r; }
            /// <summary>
            /// Picks the AddCell overload by the value's runtime type; anything other than double
            /// or float is cast to string.
            /// </summary>
            public ArrayList Cell(object v, int columns, Hashtable f)
            {
                var r = new ArrayList();
                if (v is double) AddCell((double)v, columns, f, r);
                else if (v is float) AddCell((float)v, columns, f, r);
                else AddCell((string)v, columns, f, r);
                return r;
            }
            public ArrayList Colored(string v, Hashtable f) { var r = new ArrayList(); AddCellColored(v, 2, "Red", f, r); return r; }
            public ArrayList Query(string sql) { return QueryDatabase(sql); }
            // EOF, a value, then for two MoveNext calls the result and a value.
            public object[] WalkRecords(string sql)
            {
                DatabaseRecord rec = QueryRecords(sql);
                // The array initializer runs left to right, so the values are read in the listed
                // order before Disconnect releases the records.
                var seen = new object[] { rec.EOF, rec.Value("ResultValue"), rec.MoveNext(), rec.Value("ResultName"), rec.MoveNext(), rec.Value("ResultName") };
                rec.Disconnect();
                return seen;
            }
        }

        [Fact]
        public void ReportBase_SetupCountsRowsPerTestCaseAndStopsWithoutParameters()
        {
            // "07 Login" gives test case number 7, and SetupDLL reads Login.par from that folder.
            string testCase = TestCaseFolder("07 Login");
            File.WriteAllText(Path.Combine(testCase, "Login.par"), "<Parameters/>");
            var report = new Report();

            report.SetupDLL(m_folder, testCase, "Login");
            // On the first setup of a test case New is true and the row is 0; Next moves it on and
            // returns 1.
            Assert.Equal(7, report.Number);
            Assert.True(report.New);
            Assert.Equal(0, report.Row);
            Assert.Equal(1, report.Next());
            // A second setup of the same test case starts again at row 0 but no longer counts as
            // new.
            report.SetupDLL(m_folder, testCase, "Login");
            Assert.False(report.New);
            Assert.Equal(0, report.Row);
            Assert.False(report.Last);

            // A name with no .par file in the folder, here Other, sets Last, which ends the
            // report.
            report.SetupDLL(m_folder, testCase, "Other");
            Assert.True(report.Last);
            // A folder name with no leading number sets Last too.
            report.SetupDLL(m_folder, TestCaseFolder("Login"), "Login");
            Assert.True(report.Last);
        }

        [Fact]
        public void ReportBase_CellFormats()
        {
            var report = new Report();
            var baseFormat = new Hashtable { { "font_size", "10" } };

            // A blank line is one empty cell spanning 10 columns.
            ArrayList blank = report.Blank(baseFormat);
            Assert.Equal("", blank[0]);
            Assert.Equal(10, Format(blank, 0)["column_count"]);
            // Doubles keep two decimals by cutting off, so 3.149 shows as 3.14; the format copies
            // font_size from baseFormat and adds the column count and the Wrap style.
            ArrayList cell = report.Cell(3.149, 2, baseFormat);
            Assert.Equal("3.14", cell[0]);
            Assert.Equal(2, Format(cell, 0)["column_count"]);
            Assert.Equal("Wrap", Format(cell, 0)["styleName"]);
            Assert.Equal("10", Format(cell, 0)["font_size"]);
            Assert.False(Format(cell, 0).ContainsKey("rowHeight"));
            // A value that shows as zero gets a leading apostrophe: 0.004 gives '0.00 and 0f gives
            // '0.0.
            Assert.Equal("'0.00", report.Cell(0.004, 1, baseFormat)[0]);
            // Floats keep one decimal and round, so 2.99f shows as 3.0.
            Assert.Equal("3.0", report.Cell(2.99f, 1, baseFormat)[0]);
            Assert.Equal("'0.0", report.Cell(0f, 1, baseFormat)[0]);
            // Long text or a line break sets rowHeight: 70 characters over 3 columns give 39,
            // "a\nb" in one column 27, and short text sets none.
            Assert.Equal(39, Format(report.Cell(new string('x', 70), 3, baseFormat), 0)["rowHeight"]);
            Assert.Equal(27, Format(report.Cell("a\nb", 1, baseFormat), 0)["rowHeight"]);
            ArrayList colored = report.Colored("Fail", baseFormat);
            Assert.Equal("Red", Format(colored, 0)["font_color"]);
            Assert.Equal(true, Format(colored, 0)["style_wraptext"]);
            // baseFormat still holds only font_size, so each cell's format is a table of its own.
            Assert.Single(baseFormat);
        }

        [Fact]
        public void ReportBase_QueriesTheResultsDatabase()
        {
            var report = new Report();
            report.SetupDLL(m_folder, TestCaseFolder("5 Case"), "Case");
            // Before any database exists, a query returns an empty list rather than throwing.
            Assert.Empty(report.Query("SELECT [ResultName] FROM SummaryResults;"));

            // The database is written after SetupDLL, and the queries below still see it.
            WriteResults(new[] { "ErrorMessage" },
                R("SummaryResults", 5, "Avg Throughput", "25.5"),
                R("SummaryResults", 5, "Limit", "0.02"));
            // Each row comes back as a Hashtable keyed by column name, in insert order.
            ArrayList rows = report.Query("SELECT [ResultName],[ResultValue] FROM SummaryResults WHERE [TestCaseID]=5;");
            Assert.Equal(2, rows.Count);
            Assert.Equal("Avg Throughput", ((Hashtable)rows[0])["ResultName"]);
            Assert.Equal("0.02", ((Hashtable)rows[1])["ResultValue"]);
            Assert.Empty(report.Query("SELECT [ResultName] FROM SummaryResults WHERE [TestCaseID]=6;"));
            // A query on a table the schema left out also returns an empty list.
            Assert.Empty(report.Query("SELECT [Message] FROM ErrorMessage;"));

            // MoveNext returns the EOF state it reaches: false after moving to the Limit row, true
            // after stepping past it, where Value gives null.
            Assert.Equal(new object[] { false, "25.5", false, "Limit", true, null },
                report.WalkRecords("SELECT [ResultName],[ResultValue] FROM SummaryResults;"));
        }

        [Fact]
        public void XmlFiles_ReadTheTestCaseResultsAndParameters()
        {
            string testCase = TestCaseFolder("3 Range");
            // Results come from the name's .xml; the options element under Report becomes the
            // Options file, and paths in it start from there.
            File.WriteAllText(Path.Combine(testCase, "Range.xml"),
                "<Results><Report><options><title>Range</title><rows>4</rows></options></Report><Other><title>x</title></Other></Results>");
            File.WriteAllText(Path.Combine(testCase, "Range.par"),
                "<Parameters xmlns:xsi='http://www.w3.org/2001/XMLSchema-instance'>" +
                "<Band xsi:type='p:BandType' xmlns:p='urn:test:types'>5</Band><Power>20</Power><Enabled>True</Enabled></Parameters>");
            var report = new Report();
            report.SetupDLL(m_folder, testCase, "Range");

            // A path without a leading slash is read from options, so title gives Range, not the x
            // under Other.
            Assert.Equal("Range", report.OptionsFile.GetValue("title"));
            Assert.Equal(4, report.OptionsFile.GetInt("rows"));
            Assert.Equal("x", report.ResultsFile.GetValue("/Results/Other/title"));
            Assert.True(report.ParamsFile.Select("Band"));
            Assert.Equal("5", report.ParamsFile.Value);
            // The prefix p is declared on Band, not on the root, and the parameter file's
            // namespace manager still resolves it.
            Assert.Equal("urn:test:types", report.ParamsFile.NamespaceManager.LookupNamespace("p"));
            Assert.Equal(20, report.ParamsFile.GetInt("/Parameters/Power"));
            Assert.True(report.ParamsFile.GetBool("/Parameters/Enabled"));

            // An empty file loads with an error and no root; elements added to it make the root.
            File.WriteAllText(Path.Combine(testCase, "Range.xml"), "");
            report.SetupDLL(m_folder, testCase, "Range");
            Assert.NotEmpty(report.ResultsFile.Errors);
            Assert.Null(report.ResultsFile.Root);
            var file = new XmlFile();
            // Add with one name makes the root; a path creates any missing elements on the way and
            // puts the value in as text.
            file.Add("Results");
            file.Add("Report/options", "x");
            Assert.Equal("<Results><Report><options>x</options></Report></Results>", file.Root.OuterXml);
            var high = new XmlFile();
            high.Add("High", "9");
            // A path and a node from another XmlFile place that node under the path.
            file.Add("Limits/High", high.Root);
            var low = new XmlFile();
            low.Add("Low", "1");
            // Add with only a node places it under the root and returns the added node.
            Assert.Equal("<Low>1</Low>", file.Add(low.Root).OuterXml);
            Assert.Equal("<Results><Report><options>x</options></Report><Limits><High>9</High></Limits><Low>1</Low></Results>", file.Root.OuterXml);
        }

        [Fact]
        public void XmlFile_SelectsByXPathInADocumentWithoutNamespace()
        {
            var file = new XmlFile();
            file.LoadXml("<Results><Report id='1'><title>a</title></Report><Report id='2'><title>b</title><Band-Edge.Low>5</Band-Edge.Low></Report></Results>");
            Assert.Equal("b", file.GetValue("/Results/Report[@id='2']/title"));
            Assert.Equal("2", file.GetValue("Report[title='b']/@id"));
            // Names with a hyphen and a dot, such as Band-Edge.Low, are valid element names and
            // are read as they stand.
            Assert.Equal("5", file.GetValue("/Results/Report/Band-Edge.Low"));
            Assert.Equal(2, file.SelectNodes("/Results/*").Count);
            Assert.Equal("b", file.GetValue("../Report[2]/title"));

            // a name that Add escapes is found by the name it was added with
            file.Add("Test Name", "x");
            file.Add("Band-Edge.High", "y");
            Assert.Equal("x", file.GetValue("/Results/Report[@id='1']/Test Name"));
            Assert.Equal("y", file.GetValue("./Band-Edge.High"));

            File.WriteAllText(Path.Combine(m_folder, "Range.par"), "<Parameters><Band unit='MHz'>5</Band></Parameters>");
            var parameters = new ParameterFile(Path.Combine(m_folder, "Range.par"));
            Assert.True(parameters.Select("Band/@unit"));
            Assert.Equal("MHz", parameters.Value);

            // Non-ASCII text loads and reads back unchanged.
            file.LoadXml("<Results><title>Größe µs</title></Results>", false);
            Assert.Equal("Größe µs", file.GetValue("title"));
            // Malformed XML leaves errors and no root rather than throwing.
            file.LoadXml("<Results>", false);
            Assert.NotEmpty(file.Errors);
            Assert.Null(file.Root);
            // Loading a plain document after a namespaced one reads unprefixed paths as before.
            file.LoadXml("<Results xmlns='urn:test:results'/>");
            file.LoadXml("<Results><title>c</title></Results>");
            Assert.Equal("c", file.GetValue("title"));
        }

        [Fact]
        public void XmlFile_SelectsAndAddsByXPathInADocumentWithNamespace()
        {
            File.WriteAllText(Path.Combine(m_folder, "Range.xml"),
                "<Results xmlns='urn:test:results'><Report id='1'><title>a</title></Report><Report id='2'><title>b</title></Report></Results>");
            // In XPath 1.0 an unprefixed name matches only elements in no namespace, yet these
            // paths find elements in the default namespace, with child predicates, position,
            // last() and attributes alike.
            var file = new XmlFile(Path.Combine(m_folder, "Range.xml"), "r");
            Assert.Equal("a", file.GetValue("/Results/Report[title='a']/title"));
            Assert.Equal("b", file.GetValue("/Results/Report[2]/title"));
            Assert.Equal("b", file.GetValue("/Results/Report[last()]/title"));
            Assert.Equal("a", file.GetValue("/Results/Report[@id='1']/title"));

            // a parent that exists is found by its name without prefix, and not added again
            file.Add("Summary/Status", "Pass");
            file.Add("Summary/Count", 2);
            // Clear on a path under the existing Summary, like the Adds before it, leaves a single
            // Summary element.
            file.Clear("Summary/Notes");
            Assert.Equal(1, file.SelectNodes("/Results/Summary").Count);
            Assert.Equal("Pass", file.GetValue("/Results/Summary/Status"));

            // nothing of the file loaded before is kept
            File.WriteAllText(Path.Combine(m_folder, "Other.xml"), "<Results><title>c</title></Results>");
            file.Load(Path.Combine(m_folder, "Other.xml"));
            Assert.Equal("c", file.GetValue("title"));
            // A missing file also sets errors and clears the root rather than throwing.
            file.Load(Path.Combine(m_folder, "Missing.xml"));
            Assert.NotEmpty(file.Errors);
            Assert.Null(file.Root);
        }
    }
}
