using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.Location.WiFi
{
    /// <summary>
    /// The WiFi simulator node (DLSMain.SS.Location.WiFi): its access points and the load, start
    /// and stop steps, all sharing the same DLSMain reference.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class WiFi : BaseConfigurationStep
    {
        /// <summary>
        /// As many access points as AccessPoint accepts (its MAX_AP_SUPPORTED).
        /// </summary>
        public const int MAX_AP_SUPPORTED = 24;

        /// <summary>
        /// Not serialized, so a deserialized node has no DLSMain reference.
        /// </summary>
        [NonSerialized]
        internal DLSMain DLSRef;

        private AccessPoint.AccessPoint[] m_AccessPoint;
        private ConfigureLoadWifiReplayFile m_ConfigureLoadWifiReplayFile;
        private ConfigureLoadWifiSimulationFile m_ConfigureLoadWifiSimulationFile;
        private InitiateStartWifi m_InitiateStartWifi;
        private InitiateStopWifi m_InitiateStopWifi;

        [FixedSize(MAX_AP_SUPPORTED)]
        [Element(1)]
        public AccessPoint.AccessPoint[] AccessPoint
        {
            get { return m_AccessPoint; }
        }

        public ConfigureLoadWifiReplayFile ConfigureLoadWifiReplayFile
        {
            get { return m_ConfigureLoadWifiReplayFile; }
        }

        public ConfigureLoadWifiSimulationFile ConfigureLoadWifiSimulationFile
        {
            get { return m_ConfigureLoadWifiSimulationFile; }
        }

        public InitiateStartWifi InitiateStartWifi
        {
            get { return m_InitiateStartWifi; }
        }

        public InitiateStopWifi InitiateStopWifi
        {
            get { return m_InitiateStopWifi; }
        }

        public WiFi(DLSMain instance)
        {
            DLSRef = instance;
            // The length equals MAX_AP_SUPPORTED, as the FixedSize attribute states. Every slot is
            // filled below, so no element is null.
            m_AccessPoint = new AccessPoint.AccessPoint[MAX_AP_SUPPORTED];
            for (uint index = 0; index < MAX_AP_SUPPORTED; ++index)
                m_AccessPoint[index] = new AccessPoint.AccessPoint(this, index);
            // The steps take DLSRef, so it must be assigned before they are built.
            m_ConfigureLoadWifiReplayFile = new ConfigureLoadWifiReplayFile(DLSRef);
            m_ConfigureLoadWifiSimulationFile = new ConfigureLoadWifiSimulationFile(DLSRef);
            m_InitiateStartWifi = new InitiateStartWifi(DLSRef);
            m_InitiateStopWifi = new InitiateStopWifi(DLSRef);
            // Does nothing here, so neither the access points nor the steps are reset.
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }
    }
}
