using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    /// <summary>
    /// The physical layer of one GSM cell (DLSMain.SS.UMTS.GSM.Cell[i].PHY): its band, RF channel
    /// and ARFCNs, and its Tx/Rx power. Each step has one object, reached under its step name and
    /// its Configure name.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PHY : BaseConfigurationStep
    {
        /// <summary>The GSM bands; FrequencyInfo keys its channel table on these values.</summary>
        public enum UMTS_GSM_FREQUENCY_BAND_ENUM
        {
            GERAN_FREQUENCY_BAND_450 = 0,
            GERAN_FREQUENCY_BAND_480,
            GERAN_FREQUENCY_BAND_750,
            GERAN_FREQUENCY_BAND_850,
            GERAN_FREQUENCY_BAND_900,
            GERAN_FREQUENCY_BAND_900_EXTENDED,
            GERAN_FREQUENCY_BAND_900_RAILWAYS,
            GERAN_FREQUENCY_BAND_1800,
            GERAN_FREQUENCY_BAND_1900,
        }

        /// <summary>The GERAN NE's two RF outputs.</summary>
        public enum UMTS_GSM_RF_CHANNEL_ENUM
        {
            GERAN_RF_CHANNEL_1 = 0,
            GERAN_RF_CHANNEL_2,
        }

        [NonSerialized]
        internal Cell BTSRef;

        private ConfigureRFChannel m_ConfigureRFChannel;
        private ConfigurePowerLevel m_ConfigurePowerLevel;

        public PHY(Cell instance)
        {
            BTSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_ConfigureRFChannel = new ConfigureRFChannel(BTSRef);
            m_ConfigurePowerLevel = new ConfigurePowerLevel(BTSRef);
        }

        [Element(1)]
        public ConfigureRFChannel ConfigureRFChannel { get { return m_ConfigureRFChannel; } }
        public Common Common { get { return m_ConfigureRFChannel; } }

        [Element(2)]
        public ConfigurePowerLevel ConfigurePowerLevel { get { return m_ConfigurePowerLevel; } }
        public TxRxPower TxRxPower { get { return m_ConfigurePowerLevel; } }

        public EnableCell EnableCell { get { return BTSRef.EnableCell; } }
    }
}
