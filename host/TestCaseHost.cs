using System;

namespace Host
{
    // No argument: run a test case; --edit: the test-case editor (issue 10 fills it).
    static class TestCaseHost
    {
        public static int Run(string[] args)
        {
            Console.WriteLine("the test-case framework is not in the build yet");
            return 1;
        }
    }
}
