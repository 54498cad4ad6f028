using System;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// The semi-persistent scheduler step, which reads the bandwidth step.
    /// </summary>
    public partial class MAC
    {
        private ConfigureSemipersistentScheduler m_ConfigureSemipersistentScheduler;
        public ConfigureSemipersistentScheduler ConfigureSemipersistentScheduler
        {
            get
            {
                if (m_ConfigureSemipersistentScheduler == null)
                    m_ConfigureSemipersistentScheduler = new ConfigureSemipersistentScheduler(eNodeBRef);
                return m_ConfigureSemipersistentScheduler;
            }
        }
    }
}
