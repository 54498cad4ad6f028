/*
 * Asks the network emulator to start a mobile-terminated call. TimeInterval and RepeatTimes
 * default to 3 and 0 in InitializeVars and can be set before Invoke. Invoke picks the instrument
 * by platform type: the E2010 eAirAccess object on the 8100 B-series, otherwise the SR3452 handle.
 * Both values go to that instrument unchanged.
 */
using eAirAccess.API;
using System;

namespace DevelopmentLibraryServices.SS.C2K
{
    public class InitiateMTCall : BaseActionStep
    {
        // reference to the DLS
        [NonSerializedAttribute()]
        private DLSMain DLSRef = null;

        //Members
        private Int32 m_TimeInterval;
        private Int32 m_RepeatTimes;

        /// <summary>
        /// Initialize class member variables.
        /// </summary>
        protected override void InitializeVars()
        {
            // These defaults apply when the caller sets neither property. The constructor calls
            // InitializeVars, so every new step starts from TimeInterval 3 and RepeatTimes 0.
            m_TimeInterval = 3;
            m_RepeatTimes = 0;
        }

        public InitiateMTCall(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        public Int32 TimeInterval
        {
            get { return m_TimeInterval; }
            set { m_TimeInterval = value; }
        }

        public Int32 RepeatTimes
        {
            get { return m_RepeatTimes; }
            set { m_RepeatTimes = value; }
        }

        /// <summary>
        /// Method to Invoke InitiateMTCall
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum result = DLSResultEnum.DLS_SUCCESS;

            try
            {
                //Tracing the input parameters
                DLSLogging.Trace("InitiateMTCall Invoke :  TimeInterval = " + m_TimeInterval + " RepeatTimes = " + m_RepeatTimes);

                //Invoking eAirAccess API for evdo and routing api for c2k
                if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    // The instrument entry is cast to CeAirAccess and its m_eAAObj is used. If the
                    // E2010 entry is absent or of another type, the error is caught below and
                    // rethrown as a DLSException.
                    Instruments.CeAirAccess EVDO = (Instruments.CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    eAirAccessAPI eAirAccess_EVDO = EVDO.m_eAAObj;
                    eAirAccess_EVDO.CDMA.InitiateMTCall(m_TimeInterval, m_RepeatTimes);
                }
                else
                {
                    // On every platform other than the 8100 B-series, the handle is cast to
                    // IAirAccessAPI and gets the same two arguments.
                    Object C2K = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                    ((Miroria.AirAccessLib30.IAirAccessAPI)C2K).InitiateMTCall(m_TimeInterval, m_RepeatTimes);
                }

                //Success
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // The full exception text is traced before being wrapped, so it survives even when
                // a caller only reports the DLSException message.
                DLSLogging.Trace("InitiateMTCall Exception :" + e.ToString());
                throw new DLSException(e);
            }

            return result;
        }        
    }
}
