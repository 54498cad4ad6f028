/*
 * Loads a configuration file into the GSSRPS instrument. The file name is staged through
 * ConfigureFileName or Commit(string). Commit sends it with LOAD mode and the current GSSRPS
 * engine type, but only when the name has been set since the last successful send.
 */
namespace DevelopmentLibraryServices.SS.Location.GSSRPS
{
    using System;

    /// <summary>
    /// ConfigureSetConfig
    /// </summary>
    public class ConfigureSetConfig : BaseConfigurationStep
    {
        #region "Fields"
        [NonSerialized]
        internal DLSMain DLSRef;
        #endregion

        #region Constructor
        public ConfigureSetConfig(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
            // Overrides the field initializer's true, so a new step does not send the empty
            // default name.
            SetDirtyBits(false);
        }

        protected override void InitializeVars()
        {
            m_ConfigureFileName      = "";
        }


        #endregion
            
        #region Properties
        private string m_ConfigureFileName;
        public string ConfigureFileName
        {
            get
            {
                return m_ConfigureFileName;
            }
            set
            {
                m_ConfigureFileName = value;
                m_ConfigureFileName_IsDirty = true;
            }
        }
        private bool m_ConfigureFileName_IsDirty = true;
        #endregion

        #region "Generic Functions"
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_ConfigureFileName_IsDirty = DirtyBitState;
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum l_result = DLSResultEnum.DLS_ERROR;

            try
            {
                if (m_ConfigureFileName_IsDirty)
                {
                    GSSRPSDriver.GSSRPSDriverAPI GSSRPSAPIRef;
                    GSSRPSAPIRef = (GSSRPSDriver.GSSRPSDriverAPI)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GSSRPS);
                    DLSMain.InstrumentAPITrace("GSSRPS.SetConfig", new object[] { RPSConfigModeEnum.LOAD, this.m_ConfigureFileName });
                    // The local LOAD value is cast to the driver's enum by number, so its value 0
                    // must match the driver's load mode. The engine type is passed as its enum
                    // name string.
                    GSSRPSAPIRef.SetConfig((GSSRPSDriver.RPSConfigModeEnum)RPSConfigModeEnum.LOAD, this.m_ConfigureFileName,DLSRef.SS.Location.GSSRPSEngine.GSSRPSType.ToString());
                    // Cleared only after SetConfig returns, so a failure leaves it set for the
                    // next Commit.
                    this.m_ConfigureFileName_IsDirty = false;
                }

                l_result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSException("Error occurred during Location.GSSRPS.ConfigureSetConfig commit" + e.Message);
            }

            return l_result;
        }

        public DLSResultEnum Commit(string ConfigureFileName)
        {
            // The setter always marks the step dirty, so this overload resends even an unchanged
            // name.
            this.ConfigureFileName = ConfigureFileName;
            return Commit();
        }


        /// <summary>
        /// These values are cast by number to GSSRPSDriver.RPSConfigModeEnum in Commit.
        /// </summary>
        public enum RPSConfigModeEnum
        {
            LOAD = 0,
            SAVE = 1,
        }

        #endregion
    }
}
