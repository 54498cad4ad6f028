/*
 * Asks the network emulator on the selected platform to start an implicit detach on its first MME,
 * and reports success once that call returns. The constructor stores the owning LTE object, and
 * Invoke reaches the instrument through it. Any failure is rethrown as a plain Exception that
 * carries only the inner message text.
 */
namespace DevelopmentLibraryServices.SS.LTE
{
    using DevelopmentLibraryServices;
    using DevelopmentLibraryServices.Instruments;
    using DevelopmentLibraryServices.Platforms;
    using eAirAccess;
    using eAirAccess.API;
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.Remoting;

    [Serializable, ClassInterface(ClassInterfaceType.AutoDual)]
    public class InitiateImplicitDetach : BaseActionStep
    {
        [NonSerialized]
        private LTE LTERef;

        protected override void InitializeVars()
        {
        }

        public InitiateImplicitDetach(LTE instance)
        {
            this.LTERef = instance;
            this.InitializeVars();
        }

        public override DLSResultEnum Invoke()
        {
            // The result changes only on success; failures throw rather than return DLS_ERROR.
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                // The cast assumes the emulator slot holds a CeAirAccess; anything else raises
                // InvalidCastException, which the catch below rethrows.
                CeAirAccess ceAirAccess = (CeAirAccess)this.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI m_eAAObj = ceAirAccess.m_eAAObj;
                DLSMain.InstrumentAPITrace("eAA.CoreNetwork.MME[0].InitiateImplicitDetach");
                m_eAAObj.CoreNetwork.MME[0].InitiateImplicitDetach();
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception exception)
            {
                // Only the message text survives here; the inner exception's type and stack trace
                // are dropped.
                throw new Exception("Error occurred during InitiateDetach : " + exception.Message);
            }
            return result;
        }
    }
}
