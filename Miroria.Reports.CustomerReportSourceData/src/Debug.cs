/*
 * Appends timestamped, level-tagged lines to a fixed text file. The four public Write methods add
 * a level marker and pass the text to WriteLine, which opens one shared append-mode writer on
 * first use and flushes after each line. ClearLog deletes the file, and errors from deleting or
 * writing are swallowed.
 */
using System;
using System.IO;

namespace Miroria.Reports.CustomerReportSourceData
{
    class Debug
    {
        private static string _filename = @"c:\\temp\debugWiFiResults.txt";
        /// <summary>
        /// Created lazily by WriteLine and never closed, so every later write reuses it.
        /// </summary>
        private static StreamWriter _sw = null;

        public static void ClearLog()
        {
            try
            {
                if (File.Exists(_filename))
                {
                    File.Delete(_filename);
                }
            }
            catch { }
        }

        public static void WriteException(Exception Ex, string Msg)
        {
            WriteLine(" - EXCEPTION - " + Msg + ": " + Ex.ToString());
        }

        public static void WriteDebug(string Msg)
        {
            WriteLine(" - DEBUG - " + Msg);
        }

        public static void WriteInfo(string Msg)
        {
            WriteLine(" - INFO - " + Msg);
        }

        public static void WriteTrace(string Msg)
        {
            WriteLine(" - TRACE - " + Msg);
        }

        private static void WriteLine(string Msg)
        {
            try
            {
                if (_sw == null)
                {
                    _sw = new StreamWriter(_filename, true);
                }
                _sw.WriteLine(GetTimeStamp() + Msg);
                // Flushing each line puts it in the file at once instead of leaving it buffered.
                _sw.Flush();
            }
            catch { }
        }

        private static string GetTimeStamp()
        {
            DateTime d = DateTime.Now;
            // Time of day only, zero-padded: 9:05:03 and 7 ms gives "09:05:03.007".
            return d.Hour.ToString("00") + ":" + d.Minute.ToString("00") + ":" + d.Second.ToString("00") + "." + d.Millisecond.ToString("000");
        }
    }
}
