/*
 * Reports whether one PDN on the network emulator's core network is connected. Query looks up the
 * emulator instrument on the selected platform, reads the connection flag of the PDN at
 * PDNRef.PDNIndex under the first gateway, and stores it; Error then returns the inverse of that
 * stored flag, so Query must run before Error means anything.
 */
using System;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    /// <summary>
    /// This API class provides status of connected PDN.
    /// </summary>
    [Serializable]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class PDNConnected : BaseQueryStep
    {
        /// <summary>
        /// Excluded from serialization, so a deserialized step holds no PDN until one is assigned;
        /// Query needs it for both the instrument lookup and the index.
        /// </summary>
        [NonSerialized]
        internal PDN PDNRef = null;

        private bool m_Result;

        /// <summary>
        /// True until a Query has read a connected state, so a freshly built step reports an error.
        /// </summary>
        public override Boolean Error
        {
            get
            {
                if (m_Result == true)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }
        public PDNConnected(PDN instance)
        {
            PDNRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_Result = false;
            m_SyncTimeOut = 0;
        }

        /// <summary>
        /// This method queries property value of PDNConnected only.
        /// </summary>
        /// <returns>
        /// Return an enumeration value indicating occurrence of either a failure or success. 
        /// </returns>
        public override DLSResultEnum Query()
        {
            DLSResultEnum DLSRet=DLSResultEnum.DLS_ERROR;
            try
            {
                eAirAccess.API.eAirAccessAPI eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)(PDNRef.CoreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR])).m_eAAObj;

                DLSMain.InstrumentAPITrace("Get::eAAObj.CoreNetwork.PGW[0].PDN[" + PDNRef.PDNIndex.ToString() + "].IsConnected");
                m_Result = eAAObj.CoreNetwork.PGW[0].PDN[PDNRef.PDNIndex].IsConnected;

                // A disconnected PDN is not an exception: Query returns DLS_ERROR and Error stays
                // true.
                if (m_Result)
                {
                    DLSRet = DLSResultEnum.DLS_SUCCESS;
                }
            }
            catch
            {
                // Any failure in the lookup or the read, including a null PDNRef, is rethrown with
                // this fixed message.
                throw new Exception("Error occurred during PDNConnected query");
            }
            return DLSRet;

        }
    }
}
