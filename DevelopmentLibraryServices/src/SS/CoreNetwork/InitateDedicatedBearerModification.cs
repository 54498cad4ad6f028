/*
 * Asks the network emulator to modify one dedicated bearer, found by the owning PDN's index on the
 * first packet gateway and then by the bearer's own index.
 */
namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    using System;
    using System.Runtime.InteropServices;
    [Serializable, ClassInterface(ClassInterfaceType.AutoDual)]
    public class InitateDedicatedBearerModification : BaseActionStep
    {
        /// <summary>
        /// DedicatedBearer Constructor
        /// </summary>
        /// <param name="instance">DedBearerRef Reference</param>
        public InitateDedicatedBearerModification(DedicatedBearer instance)
        {
            DedBearerRef = instance;
            InitializeVars();
        }


        /// <summary>
        /// Not serialized; a deserialized step has a null reference, and Invoke then throws.
        /// </summary>
        [NonSerialized]
        internal DedicatedBearer DedBearerRef;

        protected override void InitializeVars()
        {
        }

        #region "Generic Functions"
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum l_result = DLSResultEnum.DLS_ERROR;

            try
            {
                eAirAccess.API.eAirAccessAPI sClient = ((Instruments.CeAirAccess)DedBearerRef.PDNRef.CoreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                // Both indices come from the DedicatedBearer and its PDNRef, and the emulator's
                // collections are indexed directly with them.
                sClient.CoreNetwork.PGW[0].PDN[DedBearerRef.PDNRef.PDNIndex].DedicatedBearer[DedBearerRef.DedicatedBearerIndex].Modify();

                l_result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // Failures are rethrown as DLSError wrapping the original exception, not as the
                // DLSException used by the disconnect step.
                throw new DLSError(e);
            }

            return l_result;
        }


        #endregion
    }
}
