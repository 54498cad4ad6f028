/*
 * Asks the network emulator to make the UE register again. Invoke looks up the SR3420 wrapper and
 * uses its control application to choose a route: the E2010 instrument's eAirAccess UTRAN object,
 * or the wrapper's AAHS API.
 */
using System;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// Has the UTRAN ask the UE to register again (the base of InitiateForceRegistration), in the
    /// shape of the C2K ForceRegistration: the emulator the control application names is told to
    /// force the registration.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ForceRegistration : BaseActionStep
    {
        /// <summary>
        /// Not serialized, so a deserialized step has a null WCDMARef, and Invoke fails until it is
        /// reassigned.
        /// </summary>
        [NonSerialized]
        internal WCDMA WCDMARef;

        public ForceRegistration(WCDMA instance)
        {
            WCDMARef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
        }

        public override DLSResultEnum Invoke()
        {
            try
            {
                AAHSWrapper wrap = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                // Only the eAirAccess control application takes the E2010 route. Every other value
                // goes through AAHS.
                if (wrap.m_ControlApp == AAHSWrapper.AAHSControlApplicationEnum.EAIRACCESS)
                {
                    DLSMain.InstrumentAPITrace("eAA.UTRAN.ForceRegistration");
                    ((DevelopmentLibraryServices.Instruments.CeAirAccess)WCDMARef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj.UTRAN.ForceRegistration();
                }
                else
                {
                    DLSMain.InstrumentAPITrace("AAHS.ForceRegistration");
                    ((AirAccessHSLib.IAirAccessHSAPI)wrap.AAHS).ForceRegistration();
                }
            }
            catch (Exception ex)
            {
                // Every failure, including a failed cast, reaches the caller as a DLSError with
                // the original as its inner exception.
                throw new DLSError("Error occurred during WCDMA ForceRegistration Invoke", ex);
            }
            // Success is the only result returned. Failure is reported only by exception.
            return DLSResultEnum.DLS_SUCCESS;
        }
    }
}
