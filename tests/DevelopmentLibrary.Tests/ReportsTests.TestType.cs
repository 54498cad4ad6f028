using System.Collections;
using System.Collections.Generic;
using Miroria.Reports.CustomerReportSourceData;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    public partial class ReportsTests
    {
        // The report module sets the one report up for each test case folder in
        // turn (start.sh --report); a folder with no record is not reported under the type of the
        // test case before it.
        [Fact]
        public void WiFiResults_ATestCaseWithNoRecordIsNotReportedUnderThePreviousType()
        {
            WriteResults(new string[0],
                R("Summary", 3, "Pass", "3.5.3 - GartaTra CON-3 802.11a"),
                R("SummaryResults", 3, "Attempts", "5"),
                R("SummaryResults", 3, "Passed", "5"),
                R("SummaryResults", 3, "Time", "4.5"),
                R("SummaryResults", 3, "Limit", "10"));
            var report = new WiFiResults();
            report.SetupDLL(m_folder, TestCaseFolder("3 Switched On"), "Switched On", true);
            Assert.Contains(Rows(report.GetRowDataWithFormating), row => Values(row)[0] == "Connectivity WiFi Switched On Results");

            report.SetupDLL(m_folder, TestCaseFolder("4 Not Run"), "Not Run", false);
            List<ArrayList> rows = Rows(report.GetRowDataWithFormating);

            Assert.DoesNotContain(rows, row => Values(row)[0] == "Connectivity WiFi Switched On Results");
        }
    }
}
