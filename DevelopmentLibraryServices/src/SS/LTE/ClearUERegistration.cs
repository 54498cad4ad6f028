using System;
using System.ComponentModel;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Action Step that clears the result queue of the network emulator
    /// </summary>
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serializable]
    public class ClearUERegistration
        : BaseActionStep
    {
        /// <summary>
        /// Reference to LTE object
        /// </summary>
        [NonSerialized]
        internal LTE LTERef = null;

        /// <summary>  
        /// Constructor.
        /// </summary>
        public ClearUERegistration(LTE instance)
        {
            LTERef = instance; InitializeVars();
        }

        /// <summary>
        /// Initialize the class property variables to default State.
        /// </summary>
        protected override void InitializeVars()
        {
        }
        /// <summary>
        /// set DirtyBits 
        /// </summary>
        /// <param name="DirtyBitState"></param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
        }
        /// <summary>
        /// Clears the result queue.
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum dlsResult = DLSResultEnum.DLS_ERROR;
            try
            {
                // The instrument is looked up by key on the selected platform, and the cast throws
                // if it is not a CeAirAccess.
                CeAirAccess eAAObj = (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];

                /*Clear result queue
                */
                eAAObj.ClearResultsQ();

                dlsResult = DLSResultEnum.DLS_SUCCESS;
                return dlsResult;
            }
            catch (Exception exception)
            {
                // Only the message is kept, so the original exception type and stack trace are
                // lost to callers.
                throw new Exception(exception.Message);
            }
        }
    }
}
