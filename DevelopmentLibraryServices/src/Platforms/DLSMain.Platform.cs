using System;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices
{
    /// <summary>
    /// The members of DLSMain that build or hand out the platform objects and the LTE event
    /// result queue (the peripherals are in
    /// UEUtils/DLSMain.UEUtils.cs).
    /// </summary>
    public partial class DLSMain
    {
        private CLTEEventResultQueue m_LTEEventResultQueue = null;

        /// <summary>
        /// Chooses the platform: builds its platform object, which becomes the selected and the
        /// initial platform. A platform DLS has no class for is refused.
        /// </summary>
        public SupportedPlatforms Platform
        {
            set
            {
                BasePlatform platform;
                switch (value)
                {
                    case SupportedPlatforms.PLATFORM_8100_BSERIES:
                        platform = new C8100_BSeries(this);
                        break;
                    case SupportedPlatforms.PLATFORM_8100_QSERIES:
                        platform = new C8100_QSeries(this);
                        break;
                    case SupportedPlatforms.PLATFORM_8100_COMBINED:
                        platform = new C8100_BAndQSeries(this);
                        break;
                    default:
                        throw new DLSException("Platform not supported: " + value);
                }
                m_PlatformType = m_InitialPlatformType = value;
                m_SelectedPlatform = m_InitialSelectedPlatform = platform;
            }
        }

        public CLTEEventResultQueue LTEEventResultQueue
        {
            get
            {
                if (m_LTEEventResultQueue == null)
                    m_LTEEventResultQueue = new CLTEEventResultQueue(this);
                return m_LTEEventResultQueue;
            }
        }
    }
}
