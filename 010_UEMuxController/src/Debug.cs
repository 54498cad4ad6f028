using System;

namespace UEMuxController
{
    /// <summary>
    /// Trace output of the controller, written to the process trace listeners.
    /// </summary>
    internal class Debug
    {
        public static void WriteException(Exception Ex, string Msg)
        {
            System.Diagnostics.Trace.WriteLine(Msg + " EXCEPTION: " + Ex.ToString());
        }
        public static void WriteTrace(string Msg)
        {
            System.Diagnostics.Trace.WriteLine("TRACE-" + Msg);
        }
    }
}
