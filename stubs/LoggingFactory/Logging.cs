// Stand-in for the logging factory library (LoggingFactory): named loggers that trace through
// System.Diagnostics.Trace.
using System.Collections.Generic;
using System.Diagnostics;

namespace LoggingFactory
{
    public partial class Logging
    {
        static readonly Dictionary<string, Logging> loggers = new Dictionary<string, Logging>();
        public string Name { get; private set; }
        public static Logging GetLogger(string name)
        {
            lock (loggers)
            {
                Logging l;
                if (!loggers.TryGetValue(name, out l)) loggers[name] = l = new Logging { Name = name };
                return l;
            }
        }
        public void LogTrace(Definitions.LogLevel level, string message) { Trace.WriteLine(Name + " [" + level + "] " + message); }
    }
}
namespace LoggingFactory.Definitions
{
    public enum LogLevel { Debug, Info, Warning, Exception }
}
