using System;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.C2K.BSC
{
    public partial class BaseStationParameters
    {
        /// <summary>
        /// Sends band class, CDMA channel and maximum RF power to the BSC of the E2010 (B series).
        /// </summary>
        private void eAA_ConfigRFPower()
        {
            eAirAccess.API.eAirAccessAPI eAAObj = ((CeAirAccess)BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            DLSMain.InstrumentAPITrace("eAA.CDMA.BSC[" + (BSCRef.BSCIndex + 1) + "].ConfigureRF", m_BandClass, m_CDMAChannel, m_MaxRFPower);
            ((Miroria.AirAccessLib30.IAABSC)eAAObj.CDMA.BSC[BSCRef.BSCIndex + 1]).ConfigureRF((Miroria.AirAccessLib30.AABandClassEnum)m_BandClass, m_CDMAChannel, m_MaxRFPower);
        }

        /// <summary>
        /// Sends band class, CDMA channel and maximum RF power to the BSC of the SR3452.
        /// </summary>
        private void AA_ConfigRFPower()
        {
            Miroria.AirAccessLib30.IAirAccessAPI AAObj = (Miroria.AirAccessLib30.IAirAccessAPI)BSCRef.C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
            DLSMain.InstrumentAPITrace("AAC2K.BSC[" + (BSCRef.BSCIndex + 1) + "].ConfigureRF", m_BandClass, m_CDMAChannel, m_MaxRFPower);
            AAObj.BSC[BSCRef.BSCIndex + 1].ConfigureRF((Miroria.AirAccessLib30.AABandClassEnum)m_BandClass, m_CDMAChannel, m_MaxRFPower);
        }
    }
}
