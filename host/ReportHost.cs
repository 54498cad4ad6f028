using System;

namespace Host
{
    // --report <results folder>: the report module's part (issue 15 fills it).
    static class ReportHost
    {
        public static int Run(string[] args)
        {
            Console.WriteLine("report builders are not in the build yet");
            return 1;
        }
    }
}
