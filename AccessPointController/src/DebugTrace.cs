using System;
using System.IO;

namespace AccessPointController
{
    /// <summary>
    /// The trace file behind Debug. Open appends to the given file, Log writes one timestamped line
    /// while a file is open (and nothing otherwise), Close releases the file.
    /// </summary>
    internal class DebugTrace
    {
        private static readonly object _lock = new object();
        private static StreamWriter _writer = null;

        public static void Open(string Filename)
        {
            lock (_lock)
            {
                if (_writer == null)
                {
                    _writer = new StreamWriter(Filename, true);
                    _writer.AutoFlush = true;
                }
            }
        }

        public static void Close()
        {
            lock (_lock)
            {
                if (_writer != null)
                {
                    _writer.Close();
                    _writer = null;
                }
            }
        }

        public static void Log(string Msg)
        {
            lock (_lock)
            {
                if (_writer != null)
                {
                    _writer.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + Msg);
                }
            }
        }
    }
}
