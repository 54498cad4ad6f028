using System;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// The scheduler steps: they read the bandwidth step, which also drives the channel emulators.
    /// </summary>
    public partial class MAC
    {
        /// <summary>
        /// Each step is built on first read, bound to the owning eNodeB rather than to this MAC.
        /// Later reads return the same object, so values set on it stay pending until its Commit.
        /// </summary>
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

        private ConfigureStaticScheduler m_ConfigureStaticScheduler;
        public ConfigureStaticScheduler ConfigureStaticScheduler
        {
            get
            {
                if (m_ConfigureStaticScheduler == null)
                    m_ConfigureStaticScheduler = new ConfigureStaticScheduler(eNodeBRef);
                return m_ConfigureStaticScheduler;
            }
        }

        /// <summary>
        /// Older name. It returns the ConfigureStaticScheduler object typed as its base class, so
        /// both names share one pending state.
        /// </summary>
        public StaticScheduler StaticScheduler
        {
            get { return ConfigureStaticScheduler; }
        }

        private ConfigureDynamicScheduler m_ConfigureDynamicScheduler;
        public ConfigureDynamicScheduler ConfigureDynamicScheduler
        {
            get
            {
                if (m_ConfigureDynamicScheduler == null)
                    m_ConfigureDynamicScheduler = new ConfigureDynamicScheduler(eNodeBRef);
                return m_ConfigureDynamicScheduler;
            }
        }

        private ConfigureDLStaticCodeWords m_ConfigureDLStaticCodeWords;
        public ConfigureDLStaticCodeWords ConfigureDLStaticCodeWords
        {
            get
            {
                if (m_ConfigureDLStaticCodeWords == null)
                    m_ConfigureDLStaticCodeWords = new ConfigureDLStaticCodeWords(eNodeBRef);
                return m_ConfigureDLStaticCodeWords;
            }
        }

        private ConfigureSchedulerMode m_ConfigureSchedulerMode;
        public ConfigureSchedulerMode ConfigureSchedulerMode
        {
            get
            {
                if (m_ConfigureSchedulerMode == null)
                    m_ConfigureSchedulerMode = new ConfigureSchedulerMode(eNodeBRef);
                return m_ConfigureSchedulerMode;
            }
        }

        /// <summary>
        /// Same object as ConfigureSchedulerMode. A change set through one name is sent by a Commit
        /// through the other.
        /// </summary>
        public SchedulerMode SchedulerMode
        {
            get { return ConfigureSchedulerMode; }
        }

        private ConfigureAutonomousScheduler m_ConfigureAutonomousScheduler;
        public ConfigureAutonomousScheduler ConfigureAutonomousScheduler
        {
            get
            {
                if (m_ConfigureAutonomousScheduler == null)
                    m_ConfigureAutonomousScheduler = new ConfigureAutonomousScheduler(eNodeBRef);
                return m_ConfigureAutonomousScheduler;
            }
        }

        /// <summary>
        /// Same object as ConfigureAutonomousScheduler, seen through its base type.
        /// </summary>
        public AutonomousScheduler AutonomousScheduler
        {
            get { return ConfigureAutonomousScheduler; }
        }

        private ConfigureExplicitScheduler m_ConfigureExplicitScheduler;
        public ConfigureExplicitScheduler ConfigureExplicitScheduler
        {
            get
            {
                if (m_ConfigureExplicitScheduler == null)
                    m_ConfigureExplicitScheduler = new ConfigureExplicitScheduler(eNodeBRef);
                return m_ConfigureExplicitScheduler;
            }
        }

        /// <summary>
        /// This is a separate object from ConfigureExplicitScheduler; each keeps its own values.
        /// </summary>
        private ConfigureULExplicitScheduler m_ConfigureULExplicitScheduler;
        public ConfigureULExplicitScheduler ConfigureULExplicitScheduler
        {
            get
            {
                if (m_ConfigureULExplicitScheduler == null)
                    m_ConfigureULExplicitScheduler = new ConfigureULExplicitScheduler(eNodeBRef);
                return m_ConfigureULExplicitScheduler;
            }
        }
    }
}
