using System;

namespace Host
{
    // Does the test manager's part: runs a test case (no argument), shows the test-case editor
    // (--edit) or builds a report (--report <results folder>).
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            string mode = args.Length > 0 ? args[0] : "";
            if (mode == "--report")
                return ReportHost.Run(args);
            return TestCaseHost.Run(args);
        }
    }
}
