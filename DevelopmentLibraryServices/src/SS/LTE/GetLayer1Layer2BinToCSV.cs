using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.SS;
using DevelopmentLibraryServices.Platforms;
using System.ComponentModel.Design;
using System.Windows;

namespace DevelopmentLibraryServices.SS.LTE
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    /// <summary>
    /// Convert Layer 1 and Layer 2 binary data collected into .csv formatted ﬁles containing all available messages or statistics supported by the CAT System. CSV fileds will be writen to the specified directory
    [Serializable]
    public  class GetLayer1Layer2BinToCSV : BaseQueryStep
    {
        /// <summary>
        /// Logging levels used with the conversion
        /// </summary>
        public enum eAALoggingLevelEnum
        {
            /// <summary>
            /// LOGGING_LEVEL_PHYandMAC : L1, PHY and MAC layers, including RSRP calcs, RLC throughput, HARQ stats
            /// </summary>
            eAALoggingLevel_PHYandMAC = 1, //LOGGING_LEVEL_PHYandMAC
            /// <summary>
            /// LOGGING_LEVEL_RLC : RLC, PDCP, IP, RRC, NAS layers and achieved data rates
            /// </summary>
            eAALoggingLevel_RLC = 2, //LOGGING_LEVEL_RLC
        }

        #region References
        /// <summary>
        /// LTE object
        /// </summary>
        [NonSerialized]
        internal LTE LTERef;
        #endregion

        #region Attributes
        private String m_LogFilePath;
        private String m_OutputFilePath;
        private eAALoggingLevelEnum m_LogLevel;
        #endregion

        #region Properties
        [Category("Logging Parameters")]
        public string LogFilePath { get { return m_LogFilePath; } set { m_LogFilePath = value; } }
        [Category("Logging Parameters")]
        public string OutputFilePath { get { return m_OutputFilePath; } set { m_OutputFilePath = value; } }
        [Category("Logging Parameters")]
        public eAALoggingLevelEnum LogLevel { get { return m_LogLevel; } }
        [Category("Common")]
        public override bool Error { get { return !Synced; } } //false if Query was executed without errors
        #endregion

        #region Constructor
        /// <summary>
        /// Keeps the LTE owner, which Query uses to reach the platform instruments, then resets
        /// every parameter to its default.
        /// </summary>
        public GetLayer1Layer2BinToCSV(LTE instance)
        {
            LTERef = instance;
            InitVars();
        }
        #endregion

        #region Initialize
        protected void InitVars()
        {
            m_LogFilePath = null;
            m_OutputFilePath = null;
            // PHY and MAC is the level passed to the conversion unless the field is changed
            // elsewhere.
            m_LogLevel = eAALoggingLevelEnum.eAALoggingLevel_PHYandMAC;
            Synced = false;
        }
        #endregion

        #region Query
        public override DLSResultEnum Query()
        {
            // Starts as DLS_ERROR so a path that never reaches the conversion is not reported as
            // success.
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            try
            {
                // Cleared before the call so Error reads true if this conversion fails or throws,
                // not the result of an earlier run.
                Synced = false;
                // Looks up the emulator from the selected platform; the cast throws unless that
                // entry is a CeAirAccess.
                CeAirAccess obj = (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                DLSLogging.Trace("eAADLSObject.ConvertLoggingFiles", "LogLevel:" + m_LogLevel.ToString() , "LogFilePath:" + m_LogFilePath , "OutputFilePath:" + m_OutputFilePath); //make logging Action Step

                // The cast keeps the numeric value, so eAALoggingLevelEnum members must keep the
                // same numbers as CeAirAccess.StatsLoggingLevelEnum, here 1 and 2.
                retVal = obj.ConvertLoggingFiles(((CeAirAccess.StatsLoggingLevelEnum)m_LogLevel), m_LogFilePath,m_OutputFilePath);
                if (retVal == DLSResultEnum.DLS_SUCCESS)
                {
                    DLSLogging.Trace("eAADLSObject.ConvertLoggingFiles, convert success"); //make logging Action Step

                    // Only a DLS_SUCCESS result marks the step as error-free; any other result
                    // leaves Error true.
                    Synced = true;
                }
            }
            catch (DLSException ex)
            {
                throw new DLSException(ex);
            }

            return retVal;
        }


    }



    #endregion
}
