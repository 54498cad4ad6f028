using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Platforms;
using DLTestCase;
using Miroria.TestManager;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    // AccessPointController's logging steps (BaseStepEx) as a test case runs them: a .par holding the steps, loaded
    // through the test manager's context and run by the engine behind the licence check.
    public class AccessPointLoggingTests : IDisposable
    {
        /// <summary>
        /// Every step's content element carries z:Type and z:Assembly, and the z prefix must be
        /// declared there or the XML does not parse.
        /// </summary>
        const string Z = "xmlns:z=\"http://schemas.microsoft.com/2003/10/Serialization/\"";

        /// <summary>
        /// A random folder for each test instance, so tests never share the files they write;
        /// Dispose removes it.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), "DL2 ap " + Path.GetRandomFileName());
        readonly TestCaseTests.Context ctx = new TestCaseTests.Context();

        public void Dispose()
        {
            // A test that wrote nothing leaves no folder; DirectoryNotFoundException is an
            // IOException, so that case is ignored as well.
            try { Directory.Delete(folder, true); } catch (IOException) { }
        }

        // A logging step of AccessPointController, its properties as XML elements, its In/Out
        // variables as Params.
        static string Step(string cls, string properties, string prms = "")
        {
            // ErrorHandling Fail with no retries and no delay, so a step that goes wrong fails the
            // run at once.
            return "<Step><Description>" + cls + "</Description><Type>Logging</Type><Subtype>" + cls + "</Subtype><RunMode>Normal</RunMode>" +
                "<ErrorHandling>Fail</ErrorHandling><NumberOfRetries>0</NumberOfRetries><Delay>0</Delay><ErrorDescription />" +
                "<Params>" + prms + "</Params><Content><" + cls + " z:Type=\"AccessPointController." + cls + "\" z:Assembly=\"AccessPointController\" " + Z + ">" +
                properties + "</" + cls + "></Content></Step>";
        }

        static string Param(string name, string value, string type)
        {
            return "<Param><Name>" + name + "</Name><Value>" + value + "</Value><Type>" + type + "</Type></Param>";
        }

        // Runs the steps as a test case's test conditions.
        DLSResultEnum Run(string steps, string generalParams = "")
        {
            return ctx.Load(folder, TestCaseTests.Par(steps, "", generalParams)).Engine.Execute();
        }

        [Fact]
        public void LogTestResults_PostsTheMeasurementsToTheTestSummary()
        {
            Assert.Equal(DLSResultEnum.dlsSUCCESS, Run(Step("LogSNRTestResults",
                "<Throughput10dBSNR>12345</Throughput10dBSNR><Throughput10dBSNRLimit>10000</Throughput10dBSNRLimit>" +
                "<Throughput20dBSNR>45678</Throughput20dBSNR><Throughput20dBSNRLimit>40000</Throughput20dBSNRLimit>")));
            // Each measurement is divided by 1000 and shown to one decimal: 12345 gives 12.3,
            // 45678 gives 45.7, 10000 gives 10.0.
            Assert.Equal(new[] { "10dB SNR Throughput||12.3", "10dB SNR Limit||10.0", "20dB SNR Throughput||45.7", "20dB SNR Limit||40.0" },
                ctx.Summaries.Where(s => s.Contains(" SNR ")).ToArray());
        }

        [Fact]
        public void WriteToFile_AppendsLines_AndDeleteFileRemovesTheFile()
        {
            string dir = Path.Combine(folder, "logs");
            string file = "<Filename>WifiLogging.txt</Filename><Directory>" + dir + "</Directory>";
            Assert.Equal(DLSResultEnum.dlsSUCCESS, Run(Step("WriteToFile", file + "<TextStr>first</TextStr>") + Step("WriteToFile", file + "<TextStr>second</TextStr>")));
            Assert.Equal(new[] { "first", "second" }, File.ReadAllLines(Path.Combine(dir, "WifiLogging.txt")));

            Assert.Equal(DLSResultEnum.dlsSUCCESS, Run(Step("DeleteFile", file)));
            Assert.False(File.Exists(Path.Combine(dir, "WifiLogging.txt")));
        }

        [Fact]
        public void LogTxState_TalliesTheRatesAndAppendsEachSample()
        {
            string dir = Path.Combine(folder, "tx");
            // TxStateResult goes out into R, so the general params must declare R (as "" below)
            // for the run to load.
            Func<string, string> sample = rate => Step("LogTxState", "",
                Param("DirectoryName", "@\"" + dir + "\"", "In") + Param("Filename", "\"ClientDetails.txt\"", "In") +
                Param("TxState", "\"" + rate + "\"", "In") + Param("RSSI", "-65.5f", "In") + Param("TxStateResult", "R", "Out"));
            // Four samples give these tallies: the two "m7" are MCS 7 (50.0), "54.0" is Rate 54
            // (25.0), and "M7.0" falls to Unknown (25.0).
            Assert.Equal(DLSResultEnum.dlsSUCCESS, Run(sample("m7") + sample("m7") + sample("54.0") + sample("M7.0") +
                "<Step><Description>TRACE</Description><Type>FlowControl</Type><Subtype>TRACE</Subtype><RunMode>Normal</RunMode><ErrorHandling>Fail</ErrorHandling>" +
                "<NumberOfRetries>0</NumberOfRetries><Delay>0</Delay><ErrorDescription /><Params>" + Param("MessageText", "R", "In") + "</Params>" +
                "<Content><TRACE z:Type=\"DLTestCase.TRACE\" z:Assembly=\"DLTestCase\" " + Z + "><MessageText /></TRACE></Content></Step>",
                "<Param><Name>R</Name><Value>\"\"</Value></Param>"));
            // Each sample appends "rate, RSSI, 00.0" as its own line, in the order the steps ran.
            Assert.Equal(new[] { "m7, -65.5, 00.0", "m7, -65.5, 00.0", "54.0, -65.5, 00.0", "M7.0, -65.5, 00.0" }, File.ReadAllLines(Path.Combine(dir, "ClientDetails.txt")));
            Assert.Contains("INFORMATION: Tx Rate Percentages - Rate 54 : 25.0, MCS 7 : 50.0, Unknown : 25.0", ctx.Messages);
        }
    }
}
