using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.C2K
{
    /// <summary>
    /// This class allows to invoke ForceRegistration() API during the MDN originating mobile call
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ForceRegistration : BaseActionStep
    {
        /// <summary>
        /// Reference to instance of DLSMain class.
        /// </summary>
        [NonSerialized]
        private DLSMain DLSRef;
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="instance">DLSMain</param>
        public ForceRegistration(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }
        /// <summary>
        /// Initialize
        /// </summary>
        protected override void InitializeVars()
        {            
        }
        /// <summary>
        /// This method invokes ForceRegistration Method
        /// </summary>
        /// <returns>DLS_SUCCESS if Success</returns>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum retvalue = DLSResultEnum.DLS_ERROR;
            try
            {
                // The trace is written before the platform check, so it appears even when the call
                // then fails.
                DLSMain.InstrumentAPITrace("eAA.CDMA.ForceRegistration", new object[] { });
                // B-series platforms use the E2010 emulator through the eAirAccess wrapper; every
                // other platform uses the SR3452 handle through the AirAccess COM interface.
                if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    CeAirAccess eAA = (CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    eAirAccess.API.eAirAccessAPI eAAObj = eAA.m_eAAObj;
                    eAAObj.CDMA.ForceRegistration();
                }
                else
                {
                    Object CDMAObj;
                    // The returned handle is cast without a null check; a missing handle ends up
                    // in the catch below.
                    CDMAObj = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                    ((Miroria.AirAccessLib30.IAirAccessAPI)CDMAObj).ForceRegistration();
                }
                retvalue = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                DLSMain.InstrumentAPITrace("Exception in CDMA.ForceRegistration.Invoke()" + ex.Message, new object[] { });
                // The message is rethrown as a plain Exception without the inner exception, so the
                // original stack trace is lost.
                throw new Exception("Exception in CDMA.ForceRegistration.Invoke()" + ex.Message);
            }
            return retvalue;
        }

    }//End of class ForceRegistration
     /// <summary>
     /// This class allows to invoke ForceRegistration() API during the MDN originating mobile call
    /// </summary>
    [Serializable]
    [Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class InitiateForceRegistration : ForceRegistration
    {
        public InitiateForceRegistration(DLSMain instance)
            :
            base(instance)
        {
        }
    }
}
