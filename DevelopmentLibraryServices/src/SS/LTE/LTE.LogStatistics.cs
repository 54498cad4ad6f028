using System;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// The layer 1/2 statistics logging step, which the E2010 wrapper (CeAirAccess) also reads
    /// and sets when it connects.
    /// </summary>
    public partial class LTE
    {
        private LogLayer1Layer2 m_LogLayer1Layer2;
        public LogLayer1Layer2 LogLayer1Layer2
        {
            get
            {
                if (m_LogLayer1Layer2 == null)
                    m_LogLayer1Layer2 = new LogLayer1Layer2(this);
                return m_LogLayer1Layer2;
            }
        }

        public LogStatistics LogStatistics
        {
            get { return LogLayer1Layer2; }
        }
    }
}
