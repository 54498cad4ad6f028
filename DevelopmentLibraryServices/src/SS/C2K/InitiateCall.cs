/*
 * Sends one "initiate call" command to the CDMA network emulator as an action step. Invoke writes
 * a trace, then picks the route by platform type: on 8100 B-series it uses the eAirAccess object
 * of the E2010 instrument entry, otherwise it asks DLSMain for the SR3452 handle and casts it to
 * the AirAccess API. Any failure is traced and rethrown.
 */
using System;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.C2K
{
    /// <summary>
    /// This class invokes InitiateCall() API during the MDN originating mobile call
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class InitiateCall : BaseActionStep
    {
        /// <summary>
        /// Reference to instance of DLSMain class.
        /// </summary>
        [NonSerialized]
        private DLSMain DLSRef;
        /// <summary>
        /// Constructor for InitiateCall
        /// </summary>
        /// <param name="instance">DLSMain</param>
        public InitiateCall(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }
        /// <summary>
        /// Nothing to set up, since the step holds no settings besides DLSRef.
        /// </summary>
        protected override void InitializeVars()
        {
        }
        /// <summary>
        /// This method Invokes InitiateCall API
        /// </summary>
        /// <returns>DLS_SUCCESS if Success</returns>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum retvalue = DLSResultEnum.DLS_ERROR;
            try
            {
                // The trace is written before the platform check, so it appears on both routes
                // even when the call then fails.
                DLSMain.InstrumentAPITrace("eAA.CDMA.InitiateCall", new object[] { });
                if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    CeAirAccess eAA = (CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    eAirAccess.API.eAirAccessAPI eAAObj = eAA.m_eAAObj;
                    eAAObj.CDMA.InitiateCall();
                }
                else
                {
                    Object CDMAObj;
                    CDMAObj = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                    ((Miroria.AirAccessLib30.IAirAccessAPI)CDMAObj).InitiateCall();
                }
                // Reached only if the call did not throw, so Invoke never returns DLS_ERROR;
                // failures arrive as exceptions.
                retvalue = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                DLSMain.InstrumentAPITrace("Exception in CDMA.InitiateCall", new object[] { ex.Message });
                // The new exception carries only the original message text, not the original
                // exception.
                throw new Exception("Exception " + ex.Message);
            }
            return retvalue;
        }

    }
}
