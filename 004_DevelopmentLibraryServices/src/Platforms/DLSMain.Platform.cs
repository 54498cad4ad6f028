using System;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices
{
    /// <summary>
    /// The members of DLSMain that build or hand out the platform objects, the peripherals and
    /// the LTE event result queue; they join the build with the platforms.
    /// </summary>
    public partial class DLSMain
    {
        private CPeripherals m_Peripherals = null;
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

        /// <summary>
        /// The peripherals (data client, AT, script and ADB interfaces), built on first use.
        /// </summary>
        public IInstrumentCollection GetInstrumentHandle
        {
            get
            {
                if (m_Peripherals == null)
                    m_Peripherals = new CPeripherals(this);
                return m_Peripherals;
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
