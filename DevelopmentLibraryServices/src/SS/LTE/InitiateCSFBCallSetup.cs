using System;
using System.Runtime.InteropServices;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Defines the step: InitiateCSFBCallSetup
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class InitiateCSFBCallSetup : BaseActionStep
    {
        /// <summary>
        /// The creation of this variable is necessary as it represents
        /// the link to the parent class instance.  
        /// </summary>
        [NonSerialized]
        private LTE LTERef;

        /// <summary>
        /// Initiates the variables in this instance of the class on first run only,
        /// all other default settings are performed by the DLS.  This sub-routine
        /// is also called by the DLS when the ResetPlaform method is called
        /// </summary>
        protected override void InitializeVars()
        {

        }

        /// <summary>
        /// The constructor for the InitiateCSFBCallSetup control
        /// </summary>
        /// <param name="instance">The instance of the LTE class for the step</param>
        public InitiateCSFBCallSetup(LTE instance)
        {   //sets the LTERef (parent)
            LTERef = instance;
            //initializes default variables
            InitializeVars();
        }

        /// <summary>
        /// Initiates CSFB Call Setup
        /// </summary>
        /// <returns>Succeeded if Call Setup (Mobile Terminated UE) is successful, otherwise, failed</returns>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum dlsResult = DLSResultEnum.DLS_ERROR;
            try
            {

                // Grab and cast the E2010 object to the DLS standard
                CeAirAccess m_eAirAccess = (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI eAA = m_eAirAccess.m_eAAObj;

                // The trace text names a bInitPSHO argument, but the call below takes none.
                DLSMain.InstrumentAPITrace("eAA.InitMtCsfbCall(bInitPSHO)");
                // Starts a mobile-terminated CSFB call from the first MME only; success here means
                // only that the call did not throw, not that the device answered.
                eAA.CoreNetwork.MME[0].InitMtCsfbCall();

                dlsResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
               // Any failure, including a missing or wrongly typed emulator, becomes a general
               // Exception with only the message kept.
               throw new Exception("Error occurred during InitiateCSFBCallSetup : " + e.Message);
            }

            return dlsResult;
        }
    }//class InitiateCSFBCallSetup
}
