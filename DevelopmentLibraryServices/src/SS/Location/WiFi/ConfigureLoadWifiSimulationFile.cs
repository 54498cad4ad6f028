using System;

namespace DevelopmentLibraryServices.SS.Location.WiFi
{
    /// <summary>
    /// Loads WiFi simulation file; once the simulation file is loaded the IL will broadcast it out to all UeHosts.
    /// </summary>
    public class ConfigureLoadWifiSimulationFile : BaseConfigurationStep
    {
        [NonSerialized]
        internal DLSMain DLSRef;
        WiFiSimulatorLib.WiFiSimAPI WifiSimObj = null;
        #region Private Variables
        /// <summary>
        /// Simulation File Name
        /// </summary>
        private string m_SimuationFileName = "";
        private bool m_SimuationFileName_IsDirty;

        #endregion

        #region Public Properties

        /// <summary>
        /// Specify Simulation File; This must have been transfered to the server to the LTE folder (ie. C:\AirAccessII\LTE)
        /// </summary>
        public string FileName
        {
            get { return m_SimuationFileName; }
            set
            {
                // Assigning the same file name again still marks it dirty, so the next Commit
                // transfers and loads the file again.
                m_SimuationFileName_IsDirty = true;
                m_SimuationFileName = value;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Constuctor
        /// <param name="instance">Take DLS Instance</param>
        /// </summary>
        public ConfigureLoadWifiSimulationFile(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
            // InitializeVars leaves the dirty flag untouched, so it is cleared here explicitly. A
            // new step therefore does nothing on Commit until FileName is set.
            SetDirtyBits(false);
        }
        #endregion

        #region Internal Methods

        /// <summary>
        /// Initializes Load Simulation File Properties.
        /// </summary>
        protected override void InitializeVars()
        {
            m_SimuationFileName = "";
        
        }
        /// <summary>
        /// Resets Dirty Bits.
        /// </summary>
        /// <param name="DirtyBitState"></param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_SimuationFileName_IsDirty = DirtyBitState;

        }
        /// <summary>
        /// Configures Load Simulation File Step.
        /// </summary>
        /// <returns>Returns DLSResultEnum. </returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum DLSResult = DLSResultEnum.DLS_ERROR;
            string msg;
            try
            {
                if (m_SimuationFileName_IsDirty)
                {
                    // The flag is cleared before any instrument call. If the transfer or load
                    // fails, the next Commit skips the file unless FileName is assigned again.
                    m_SimuationFileName_IsDirty = false;

                    // Select the Simulation Mode                    
                    WifiSimObj = (WiFiSimulatorLib.WiFiSimAPI)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_WIFI_SIMULATOR);

                    DLSMain.InstrumentAPITrace("WIFI.SetWiFiMode", new object[]{WiFiSimulatorLib.WIFIOperModeTypeEnum.WIFIOperModeType_Simulation});
                    WifiSimObj.SetWiFiMode(WiFiSimulatorLib.WIFIOperModeTypeEnum.WIFIOperModeType_Simulation);
                    
                    DLSMain.InstrumentAPITrace("WIFI.TransferSimulationFile", new object[]{m_SimuationFileName});
                    WifiSimObj.TransferSimulationFile(m_SimuationFileName);

                    DLSMain.InstrumentAPITrace("WIFI.LoadSimulationFile", new object[]{m_SimuationFileName});
                    WifiSimObj.LoadSimulationFile(m_SimuationFileName);
                }
                DLSResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception exp)
            {
                msg = "Error occurred during loading File in Simulation Mode: " + exp.Message.ToString();
                // Only the message text is kept in the new DLSException; the original exception is
                // not passed along.
                throw new DLSException(msg);
            }

            return DLSResult;
        }
        /// <summary>
        /// Overloaded Commit Method to take parameter from Seuqencer / TCL Interface.
        /// <param name="WifiFile"> Takes the Wifi File</param>
        /// <p> DLSParameter Type : eString</p>
        /// </summary>
        /// <returns></returns>
        public DLSResultEnum Commit(string WifiFile)
        {
            // Setting through the property marks the file dirty, so this overload always transfers
            // and loads the file.
            FileName = WifiFile;
            return Commit();
        }

        #endregion
    }
}
