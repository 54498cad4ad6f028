/*
 * Checks the ADB path of DLSMain.UEUtils end to end: each test commits the phone PC's address and
 * credentials through CustomizeADBInterface, sets ADBCommand, then calls Invoke. The first test
 * reads adb's answer from ResponseMessage, and the second captures Trace output to check that the
 * password is masked. Both tests put the test output directory at the front of PATH and restore it
 * afterwards.
 */
using System;
using System.IO;
using DevelopmentLibraryServices;
using Xunit;

namespace DevelopmentLibrary.Tests
{
    /// <summary>
    /// The UE utilities' ADB route as the test manager reaches it through DLSMain.UEUtils:
    /// CADBInterface types into the shell stand-in (stubs/cmd, found on the PATH), which opens the
    /// winrs session to the phone PC and runs adb there.
    /// </summary>
    public class UEUtilsTestsAdb
    {
        [Fact]
        public void ExecuteADBCommand_TheCallReachesAdbOnThePhonePCAndAdbsAnswerIsTheResponse()
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            // Putting the output directory first makes the PATH search find the stub there before
            // any other executable of that name, and the saved value is restored in finally.
            Environment.SetEnvironmentVariable("PATH", AppDomain.CurrentDomain.BaseDirectory + Path.PathSeparator + path);
            try
            {
                var utils = new DLSMain().UEUtils;
                // Commit comes before Invoke because it supplies the host, user and password that
                // the command is run with.
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, utils.CustomizeADBInterface.Commit("127.0.0.1", "labuser", "secret"));
                utils.ExecuteADBCommand.ADBCommand = "audiocall 5551234";

                Assert.Equal(DLSResultEnum.DLS_SUCCESS, utils.ExecuteADBCommand.Invoke());

                Assert.Contains("Starting: Intent { act=android.intent.action.CALL dat=tel:5551234 }", utils.ExecuteADBCommand.ResponseMessage);
            }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
        }

        [Fact]
        public void ExecuteADBCommand_TheTraceShowsTheShellsLinesWithoutThePassword()
        {
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", AppDomain.CurrentDomain.BaseDirectory + Path.PathSeparator + path);
            var trace = new StringWriter();
            var listener = new System.Diagnostics.TextWriterTraceListener(trace);
            // Trace.Listeners is process-wide, so the listener is removed in finally to stop it
            // collecting output from other tests.
            System.Diagnostics.Trace.Listeners.Add(listener);
            try
            {
                var utils = new DLSMain().UEUtils;
                utils.CustomizeADBInterface.Commit("127.0.0.1", "labuser", "secret");
                utils.ExecuteADBCommand.ADBCommand = "reboot";
                Assert.Equal(DLSResultEnum.DLS_SUCCESS, utils.ExecuteADBCommand.Invoke());
            }
            finally
            {
                System.Diagnostics.Trace.Listeners.Remove(listener);
                Environment.SetEnvironmentVariable("PATH", path);
            }
            // These asserts run after the listener is removed: the user name appears in the trace,
            // but the password appears only as four asterisks.
            Assert.Contains("-u:labuser -p:****", trace.ToString());
            Assert.DoesNotContain("secret", trace.ToString());
        }
    }
}
