using System;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// The RF channel, bandwidth and power level steps, which also drive the channel emulators.
    /// </summary>
    public partial class PHY
    {
        /// <summary>
        /// Built with this PHY on first read. Later reads return the same object.
        /// </summary>
        private ConfigureRFChannel m_ConfigureRFChannel;
        public ConfigureRFChannel ConfigureRFChannel
        {
            get
            {
                if (m_ConfigureRFChannel == null)
                    m_ConfigureRFChannel = new ConfigureRFChannel(this);
                return m_ConfigureRFChannel;
            }
        }

        /// <summary>
        /// Older name. It returns the same object as ConfigureRFChannel, not a copy.
        /// </summary>
        public RFChannel RFChannel
        {
            get { return ConfigureRFChannel; }
        }

        private ConfigureBandwidth m_ConfigureBandwidth;
        public ConfigureBandwidth ConfigureBandwidth
        {
            get
            {
                if (m_ConfigureBandwidth == null)
                    m_ConfigureBandwidth = new ConfigureBandwidth(this);
                return m_ConfigureBandwidth;
            }
        }

        public Bandwidth Bandwidth
        {
            get { return ConfigureBandwidth; }
        }

        /// <summary>
        /// Here the plain name owns the object and ConfigurePowerLevel is the alias, the reverse of
        /// the other steps.
        /// </summary>
        private PowerLevel m_PowerLevel;
        public PowerLevel PowerLevel
        {
            get
            {
                if (m_PowerLevel == null)
                    m_PowerLevel = new PowerLevel(this);
                return m_PowerLevel;
            }
        }

        public PowerLevel ConfigurePowerLevel
        {
            get { return PowerLevel; }
        }

        private GetPathLoss m_GetPathLoss;
        public GetPathLoss GetPathLoss
        {
            get
            {
                if (m_GetPathLoss == null)
                    m_GetPathLoss = new GetPathLoss(this);
                return m_GetPathLoss;
            }
        }

        /// <summary>
        /// Same object as GetPathLoss.
        /// </summary>
        public PathLoss PathLoss
        {
            get { return GetPathLoss; }
        }
    }

    /// <summary>
    /// The RLC/MAC statistics log, which reads the power level.
    /// </summary>
    public partial class eNodeB
    {
        /// <summary>
        /// Built with this eNodeB itself, not with one of its layers.
        /// </summary>
        private LogRLCMACStatistics m_LogRLCMACStatistics;
        public LogRLCMACStatistics LogRLCMACStatistics
        {
            get
            {
                if (m_LogRLCMACStatistics == null)
                    m_LogRLCMACStatistics = new LogRLCMACStatistics(this);
                return m_LogRLCMACStatistics;
            }
        }
    }
}
