/*
 * Closes the sessions on one of two access networks of the network emulator, addressed by ANIndex.
 * Invoke checks the index first. On the 8100 B-series platform it goes through the E2010 wrapper's
 * eAN collection, and on any other platform through the SR3452 handle's AN collection; both calls
 * use the same 1-based index.
 */
using System;
using Miroria.AirAccessLib30;
using DevelopmentLibraryServices.Instruments;
using Miroria.Drivers;

namespace DevelopmentLibraryServices.SS.C2K
{
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never), System.ComponentModel.Browsable(false), System.SerializableAttribute]
    public class CloseSession : BaseStep, IActionStep
    {
        [NonSerialized]
        DLSMain DLSRef;

        private int m_eANIndex;
        public CloseSession(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Default index 1; the setter accepts any value, and only Invoke rejects values
            // outside 1 to 2.
            m_eANIndex = 1;
        }
        #region Paramers
        public int ANIndex        //get/set property
        {
            get { return m_eANIndex; }
            set { m_eANIndex = value; }
        }
        #endregion

        /// <summary>
        /// Returns DLS_SUCCESS or throws; there is no catch, so driver errors reach the caller as
        /// thrown, and a bad index raises a plain System.Exception.
        /// </summary>
        public virtual DLSResultEnum Invoke()
        {
            DLSResultEnum returnFlag = DLSResultEnum.DLS_ERROR;
            if ((m_eANIndex < 1) || (m_eANIndex > 2))
                throw new System.Exception("Illegal AN Index");

            DLSMain.InstrumentAPITrace("eAA.CDMA.eAN[" + m_eANIndex.ToString() + "].CloseSession");
            if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
            {
                CeAirAccess eA = (CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI eAA = eA.m_eAAObj;
                ((IAN)eAA.CDMA.eAN[m_eANIndex]).CloseSession();
            }
            else
            {
                object hAirAccess = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                ((IAN)((IANCollection)((IAirAccessAPI)hAirAccess).AN)[m_eANIndex]).CloseSession();
            }
            returnFlag = DLSResultEnum.DLS_SUCCESS;
            return returnFlag;
        }
    }
}
