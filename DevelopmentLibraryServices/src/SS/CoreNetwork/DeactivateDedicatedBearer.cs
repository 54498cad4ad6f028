/*
 * Deactivates one dedicated bearer on the network emulator. Invoke follows the bearer's owning PDN
 * up to the core network and the selected platform to reach the emulator API. It then addresses
 * PGW[0].PDN[PDN index].DedicatedBearer[bearer index] and calls Deactivate.
 * InitiateDedicatedBearerDeactivation inherits this behaviour unchanged and differs only in being
 * shown to COM clients and editors, while the base class is hidden from them.
 */
using System;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    [
    System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
    Serializable,
    System.ComponentModel.Browsable(false),
    System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)
    ]
    public class DeactivateDedicatedBearer : BaseActionStep
    {
        [NonSerialized]
        internal DedicatedBearer DedBearerRef;

        protected override void InitializeVars()
        {
        }

        #region Constructor
        public DeactivateDedicatedBearer(DedicatedBearer instance)
        {
            DedBearerRef = instance;
            InitializeVars();
        }
        #endregion

        #region Invoke
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;

            try
            {
                // Both indices are read from the bearer and its PDN at call time, so they must be
                // set before Invoke runs.
                eAirAccessAPI oAirAccessAPI = ((DevelopmentLibraryServices.Instruments.CeAirAccess)DedBearerRef.PDNRef.CoreNetworkRef.DLSRef.SelectedPlaform.Instruments[DevelopmentLibraryServices.DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                //Sending the Trace Message
                DLSMain.InstrumentAPITrace("eAAObj.CoreNetwork.PGW[0]." +
                                          "PDN[" + DedBearerRef.PDNRef.PDNIndex.ToString() + "].DedicatedBearer[" + DedBearerRef.DedicatedBearerIndex.ToString() + "].Deactivate");
                oAirAccessAPI.CoreNetwork.PGW[0].
                    PDN[DedBearerRef.PDNRef.PDNIndex].DedicatedBearer[DedBearerRef.DedicatedBearerIndex].Deactivate();

                // Success is reported only when Deactivate returns without throwing.
                Result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // Only the original exception's message text is carried into the DLSException.
                throw new DLSException("Error occurred during ActivateDedicatedBearer.Invoke() " + ex.Message);
            }
            return (Result);
        }//Ends Invoke
        #endregion
    }//Ends DeactivateDedicatedBearer


    [
   System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual),
   System.Runtime.InteropServices.ComVisible(true),
   Serializable,
   System.ComponentModel.Browsable(true),
   System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)
   ]
    public class InitiateDedicatedBearerDeactivation : DeactivateDedicatedBearer
    {
        public InitiateDedicatedBearerDeactivation(DedicatedBearer instance)
            : base(instance)
        {
            // The base constructor has already stored this reference from the same argument.
            DedBearerRef = instance;
        }
    }
}// Ends DevelopmentLibraryServices.SS.CoreNetwork
