// Stand-in for Miroria.TestManager, the test manager's plug-in interfaces: a test case
// (ITestCase) gets its context (ITestCaseContext) with the instruments (IInstrument) the
// test manager created and configured, and posts its messages and results through it.
using System.IO;

namespace Miroria.TestManager
{
    /// <summary>
    /// The kinds of message posted to the test manager; the test cases and DLSUtilities spell
    /// them differently.
    /// </summary>
    public enum TestManagerEventType
    {
        DEBUG,
        INFORMATION,
        WARNING,
        ERROR,
        RESULT,
        Debug = DEBUG,
        Status = INFORMATION,
        Warning = WARNING,
        Result = RESULT,
    }

    /// <summary>
    /// What the test manager gives an instrument.
    /// </summary>
    public interface IInstrumentContext
    {
        void PostMessage(TestManagerEventType type, string message);
    }

    /// <summary>
    /// An instrument plug-in: configured by named attributes, then connected.
    /// </summary>
    public interface IInstrument
    {
        object this[string AttributeName] { get; set; }
        IInstrumentContext Context { set; }
        object InstrumentInstance { get; }
        void Connect();
        void Disconnect();
        void EnsureIdle();
        void Reset();
    }

    /// <summary>
    /// What the test manager gives a test case: its instruments and its parameter file, and
    /// where its messages, results and final status go.
    /// </summary>
    public interface ITestCaseContext
    {
        IInstrument[] Instruments { get; }
        FileInfo ParameterFile { get; }
        void PostMessage(TestManagerEventType type, string message);
        void PostSummaryResultMessage(string ResultName, string ResultDescription, string ResultValue);
        void PostFinalStatus(int status);
    }

    /// <summary>
    /// A test case plug-in.
    /// </summary>
    public interface ITestCase
    {
        ITestCaseContext Context { set; }
        bool Validate();
        void Main();
    }
}
