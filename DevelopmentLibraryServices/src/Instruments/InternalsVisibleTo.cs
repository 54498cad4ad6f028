using System.Runtime.CompilerServices;

// The tests reach the result queues and instrument wrappers through their internal members.
[assembly: InternalsVisibleTo("DevelopmentLibrary.Tests")]

// The test case (DLTestCase) reaches the framework's internal members (DLSLogging's trace messages, the step internals) as one assembly did.
[assembly: InternalsVisibleTo("DLTestCase")]

// The test-case steps (DLTestCaseSteps) read and write their captures through the one ported PcapService and VoLTEUtility.
[assembly: InternalsVisibleTo("DLTestCaseSteps")]
