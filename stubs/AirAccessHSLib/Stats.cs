// Stand-in for the SR3420 network emulator's COM API (AirAccessHSLib interop): the statistics
// object (MAC-hs statistics collection and its log file). The average data rate is what the
// device would measure while collecting; only a test sets it.
using System;

namespace AirAccessHSLib
{
    public partial class AirAccessStats
    {
        public AAHSCallLog Calls = new AAHSCallLog();
        public bool MAChsCollecting;
        public double MAChsAverageDataRate;
        public void SetMAChsStatistics(AAHS_STATS_OPERATION_ENUM operation, int value)
        {
            if (operation == AAHS_STATS_OPERATION_ENUM.AAHS_STATS_OPERATION_START) MAChsCollecting = true;
            if (operation == AAHS_STATS_OPERATION_ENUM.AAHS_STATS_OPERATION_STOP) MAChsCollecting = false;
            Calls.Record("SetMAChsStatistics", operation, value);
        }
        public void SetStatsLoggingFileName(AAHS_LOGGING_TYPE_ENUM type, string file) { Calls.Record("SetStatsLoggingFileName", type, file); }
        public void SetStatsLoggingState(AAHS_LOGGING_TYPE_ENUM type, AAHS_BOOL_ENABLED_DISABLED state) { Calls.Record("SetStatsLoggingState", type, (int)state); }
        public void GetMACHsAverageDataRate(ref double rate) { rate = MAChsAverageDataRate; }
    }

    public enum AAHS_STATS_OPERATION_ENUM { AAHS_STATS_OPERATION_START, AAHS_STATS_OPERATION_STOP, AAHS_STATS_OPERATION_CLEAR_DATA, AAHS_START_STATS_LOGGING, AAHS_STOP_STATS_LOGGING, AAHS_RESET_THEN_START_STATS_LOGGING }
    public enum AAHS_LOGGING_TYPE_ENUM { AAHS_LOGGING_TYPE_MACHS, AAHS_CELL_LOGGING_TYPE }
}
