using System;

namespace DevelopmentLibraryServices.Instruments
{
    /// <summary>
    /// The SR8078 / SR8068 TCU (RF switching unit) of a platform: its address, the path
    /// configuration file it is set to, and its CDMA diversity and EVDO fader modes.
    /// </summary>
    [Serializable]
    public class C80x8TCU : BaseInstrument
    {
        [NonSerialized]
        DLSMain DLSRef;

        bool m_bConnected = false;
        bool m_CDMADiversityModeEnable = false;
        bool m_EVDOWithFaderMode = false;
        string m_TCUPathConfigurationFile = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="DLSRef">Reference to the current instance of DLS</param>
        public C80x8TCU(DLSMain DLSRef)
        {
            this.DLSRef = DLSRef;
        }

        public override object InstrumentInstance
        {
            get { return this; }
        }

        public bool CDMADiversityModeEnable
        {
            get { return m_CDMADiversityModeEnable; }
            set
            {
                DLSMain.InstrumentAPITrace(@"C80x8TCU.CDMADiversityModeEnable", value);
                m_CDMADiversityModeEnable = value;
            }
        }

        /// <summary>
        /// The path configuration file the TCU switches by.
        /// </summary>
        public string TCUPathConfigurationFile
        {
            get { return m_TCUPathConfigurationFile; }
            set
            {
                DLSMain.InstrumentAPITrace(@"C80x8TCU.TCUPathConfigurationFile", value);
                m_TCUPathConfigurationFile = value;
            }
        }

        public void ToggleEVDOWithFaderMode()
        {
            DLSMain.InstrumentAPITrace(@"C80x8TCU.ToggleEVDOWithFaderMode");
            m_EVDOWithFaderMode = !m_EVDOWithFaderMode;
        }

        public override void Connect()
        {
            DLSMain.InstrumentAPITrace(@"C80x8TCU.Connect", m_IPAddress);
            if (DLSRef != null && DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                return;
            m_bConnected = true;
        }

        public override void Disconnect()
        {
            DLSMain.InstrumentAPITrace(@"C80x8TCU.Disconnect");
            m_bConnected = false;
        }

        public override void EnsureIdle()
        {
            DLSMain.InstrumentAPITrace(@"C80x8TCU.EnsureIdle");
            if (!m_bConnected)
                Connect();
        }
    }
}
