using System;

namespace DevelopmentLibraryServices
{
    public partial class DLSMain
    {
        [NonSerialized]
        private UEUtils.UEUtils m_UEUtils = null;
        private Instruments.CPeripherals m_Peripherals = null;

        /// <summary>
        /// The UE utilities (data client, AT, ADB and shell steps), built on first use.
        /// </summary>
        public UEUtils.UEUtils UEUtils
        {
            get
            {
                if (m_UEUtils == null)
                    m_UEUtils = new UEUtils.UEUtils(this);
                return m_UEUtils;
            }
        }

        /// <summary>
        /// The peripherals (data client, AT, script and ADB interfaces), built on first use. The
        /// UE utilities read them as GetInstrumentHandle.Instruments[...], the others index it.
        /// </summary>
        public Instruments.CPeripherals GetInstrumentHandle
        {
            get
            {
                if (m_Peripherals == null)
                    m_Peripherals = new Instruments.CPeripherals(this);
                return m_Peripherals;
            }
        }
    }
}
