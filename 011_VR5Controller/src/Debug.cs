using System;

namespace VR5Controller
{
    /// <summary>
    /// Trace output of the controller and its steps, written to the process trace listeners.
    /// </summary>
    internal class Debug
    {
        public static void Open()
        {
        }
        public static void Close()
        {
            System.Diagnostics.Trace.Flush();
        }
        public static void WriteException(Exception Ex, string Msg)
        {
            System.Diagnostics.Trace.WriteLine(Msg + " EXCEPTION: " + Ex.ToString());
        }
        public static void WriteDebug(string Msg)
        {
            System.Diagnostics.Trace.WriteLine("DEBUG-" + Msg);
        }
        public static void WriteInfo(string Msg)
        {
            System.Diagnostics.Trace.WriteLine("INFO-" + Msg);
        }
        public static void WriteTrace(string Msg)
        {
            System.Diagnostics.Trace.WriteLine("TRACE-" + Msg);
        }
    }
}
