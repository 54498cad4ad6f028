using System;
using System.IO;

namespace DevelopmentLibraryServices.SS.Location.WiFi
{
    /// <summary>
    /// <para>Loads a file from VTS into DLS</para>
    /// </summary>
    /// <example>
    /// Example of retrieving an instance of this object:
    /// <code language="python">
    /// # retrieve CPE DUT 1 object
    /// cpe1 = LTE.DUT_CPE[1]
    /// # load a file for a CPE after configuring modules
    /// cpe1.WiFi.WEPEncryption.LoadWifiReplayFile (r"C:\Files\StaticPosition_WiFi.txt")  #Replace by actual filename.</code>
    /// </example>
    public class ConfigureLoadWifiReplayFile : BaseConfigurationStep
    {
        // Parent Reference:
        [NonSerialized()]
        internal DLSMain DLSRef;

        /// <summary>
        /// Path/Filename to recording file in DLS.
        /// </summary>
        public string FileName
        {
            get
            {
                return m_FileName;
            }
            set
            {
                m_FileName_IsDirty = true;
                m_FileName = value;
            }
        }
        private string m_FileName;
        private bool m_FileName_IsDirty = true;
        private WiFiSimulatorLib.WiFiSimAPI WifiSimObj = null;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="instance">DLSMain reference for initializing members</param>
        public ConfigureLoadWifiReplayFile(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
            SetDirtyBits(false);
        }
        /// <summary>
        /// Initialize Vars
        /// </summary>
        protected override void InitializeVars()
        {
            m_FileName = "";
        }

        /// <summary>
        /// Set dirty bits
        /// </summary>
        /// <param name="DirtyBitState"></param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_FileName_IsDirty = DirtyBitState;
        }

    
        /// <summary>
        /// Control DLS configuration to support eAP.
        /// </summary>
        /// <returns>S/F indicating the status of the operation</returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum eRes = DLSResultEnum.DLS_ERROR;
            try
            {
                if (m_FileName_IsDirty)
                {
                    m_FileName_IsDirty = false;

                    WifiSimObj = (WiFiSimulatorLib.WiFiSimAPI)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR);
                    DLSMain.InstrumentAPITrace("WIFI.SetWiFiMode", WiFiSimulatorLib.WIFIOperModeTypeEnum.WIFI_Replay);
                    WifiSimObj.SetWiFiMode(WiFiSimulatorLib.WIFIOperModeTypeEnum.WIFI_Replay);
                    DLSMain.InstrumentAPITrace("WIFI.TransferReplayFile", m_FileName);
                    WifiSimObj.TransferReplayFile(this.m_FileName);
                    DLSMain.InstrumentAPITrace("WIFI.LoadReplayFile", m_FileName);
                    WifiSimObj.LoadReplayFile(this.m_FileName);
                }
                eRes = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                string sErrorMessage = "Error occurred during loading File in Replay Mode: " + e.Message.ToString ();
                throw new DLSException (sErrorMessage);
            }
            return eRes;
        }

        /// <summary>
        /// Control DLS configuration to support eAP.
        /// </summary>
        /// <param name="WifiFile">Path/Filename to WiFi Signal File in DLS.</param>
        /// <returns>S/F indicating the status of the operation</returns>
        public DLSResultEnum Commit(string WifiFile)
        {
            this.FileName = WifiFile;
            return Commit();
        }

        
    }
}
