using System;
using Miroria.Drivers.GPSSimulator;
using System.Windows.Forms;
using DevelopmentLibraryServices;

namespace DevelopmentLibraryServices.SS.Location.GNSS
{   
    /// <summary>
    /// Summary description for InitiateDisableGNSSFile.
    /// </summary>
    public class InitiateDisableGNSSFile:BaseActionStep
    {
        /************** API's HANDLE TO PLATFORM*************/
        [NonSerializedAttribute()]
        internal DLSMain DLSRef;
        /****************Configuration Variables*******************/
        private string m_GNSSFile;
        private short m_AidingIndex;

        #region "Parameters"

        public string GNSSFile
        {
            get { return m_GNSSFile; }
            set { m_GNSSFile = value; }
        }

        public short AidingIndex
        {
            get { return m_AidingIndex; }
            set { m_AidingIndex = value; }
        }

        #endregion

        #region "Constructor"

        public InitiateDisableGNSSFile(DLSMain instance)
        {
            DLSRef = instance;
            this.InitializeVars();
        }

        #endregion
        
        /// <summary>
        /// Initializes the variables to an initial value.
        /// </summary>
        protected override void InitializeVars()
        {
            m_GNSSFile = "";
            m_AidingIndex = 0;
        }

        /// <summary>
        /// This function has GNSS Interface's command: InitiateDisableGNSSFile
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;

            try
            {
                GPSSimulator GPSInstance = null;

                // A null or empty file name throws. The outer catch then rewraps it, so the
                // message reads "...Failed. Error: No file to disable".
                if (!string.IsNullOrEmpty(GNSSFile))
                {                    
                    // The trace is written before the instrument handle is fetched, so it appears
                    // even if fetching the handle fails.
                    DLSMain.InstrumentAPITrace("GNSS.EnableFile", SIMGENDRVLib.Option.Disable, GNSSFile, SIMGENDRVLib.ObjectType.Aiding, AidingIndex);
                    GPSInstance = (GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
                    // The aiding file is turned off by EnableFile with the Disable option, using
                    // AidingIndex as given (0 by default).
                    GPSInstance.EnableFile(SIMGENDRVLib.Option.Disable, GNSSFile, SIMGENDRVLib.ObjectType.Aiding, AidingIndex);                    
                }
                else
                {
                    throw new DLSException("No file to disable");
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                throw new DLSException("GNSS Engine InitiateDisableGNSSFile Failed. Error: " + e.Message, e);
            }
            return result;
        }

        /// <summary>
        /// A Parametrized version of Invoke and this stops the calling function from configuring them individually.
        /// All the member variables are set in one single call and the final Invoke is done at the final stage of this function.
        /// </summary>
        public DLSResultEnum Invoke(string GNSSFile, short AidingIndex)
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            this.GNSSFile = GNSSFile;
            this.AidingIndex = AidingIndex;

            result = this.Invoke();

            return result;
        }
    }
}
