using System;

namespace Host
{
    // Stands in for TestCaseHost.cs (no argument: run a test case; --edit: the test-case editor)
    // until DLTestCase is in the build; then this file and the Compile Remove in Host.csproj go.
    static class TestCaseHost
    {
        public static int Run(string[] args)
        {
            Console.WriteLine("the test-case framework is not in the build yet");
            return 1;
        }
    }
}
