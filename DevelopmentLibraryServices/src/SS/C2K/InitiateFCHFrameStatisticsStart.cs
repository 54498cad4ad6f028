using eAirAccess.API;
using System;
using System.Runtime.InteropServices; 

namespace DevelopmentLibraryServices.SS.C2K
{
    /// <summary>
    /// This class performs the function of starting the Frame error.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)] 
    public class InitiateFCHFrameStatisticsStart : BaseActionStep
    {
      
        // reference to the DLS
        [NonSerializedAttribute()]
        private DLSMain DLSRef = null;


        //BSCID
        private int m_BSCID;

        /// <summary>
        /// Property to get set BSCID.
        /// </summary>
        public int BSCID
        {
            get { return m_BSCID; }
            set { m_BSCID = value; }
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="instance"></param>
        public InitiateFCHFrameStatisticsStart(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Method to Set all the variables to default values if they are not assinged by the user
        /// </summary>
        protected override void InitializeVars()
        {
            // BSCID defaults to 0 and is passed to the instrument as it is.
            m_BSCID = 0;
           
        }

        /// <summary>
        /// Method to invoke starting of FCH Frame error
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Invoke()
        {

            //Variables used
            DLSResultEnum retDLSResultEnum = DLSResultEnum.DLS_ERROR;

            // Only DLSException is caught and rewrapped with the inner message text. Other
            // exception types propagate unchanged.
            try
            {
                //Tracing the API call
                DLSMain.InstrumentAPITrace("eAA.CDMA.StartFCHFrameStatistics");

                //Invoking eAirAccess API for evdo and routing api for c2k
                if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {

                    Instruments.CeAirAccess EVDO = (Instruments.CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    eAirAccessAPI eAirAccess_EVDO = EVDO.m_eAAObj;


                    // Only the B-series branch calls StartFCHFrameStatistics.
                    eAirAccess_EVDO.CDMA.StartFCHFrameStatistics(m_BSCID);
                
                    retDLSResultEnum = DLSResultEnum.DLS_SUCCESS;
                
                }
                else
                {
                    Object C2K = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);

                    // On platforms other than B-series, no instrument call is made and DLS_ERROR
                    // is returned.
                    retDLSResultEnum = DLSResultEnum.DLS_ERROR;

                }
            }
            catch (DLSException e)
            {
                //throw DLSException.
                throw new DLSException("Exception in CDMA.StartFCHFrameStatistics.Invoke()" + e.Message);
            }
            return retDLSResultEnum; 
        }
    }
}
