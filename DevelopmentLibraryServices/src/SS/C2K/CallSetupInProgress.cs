/*
 * Asks the network emulator whether a CDMA call setup is in progress. On the 8100 B-series
 * platform it uses the E2010 eAirAccess API, and on other platforms the SR3452 handle. The answer
 * is kept in one flag that drives both Query's result and Error, so Error only reflects the
 * instrument after Query has run.
 */
using System;
using eAirAccess.API;
using Miroria.AirAccessLib30;

namespace DevelopmentLibraryServices.SS.C2K
{
    /// <summary>
    /// This get-parameter returns True if a call setup is currently in progress.
    ///
    /// 
    /// Syntax: 
    /// 
    /// //True if a call setup is currently in progress.
    /// bool value =
    ///     c2k1.CallSetupInProgress.Query();
    /// 
    /// </summary>
    [Serializable]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class CallSetupInProgress : BaseQueryStep
    {
        /// <summary>
        /// Not serialized; only the constructor assigns it.
        /// </summary>
        [NonSerialized]
        private DevelopmentLibraryServices.DLSMain DLSRef;
        /// <summary>
        /// Holds the instrument's last answer. It stays false until a query returns true.
        /// </summary>
        private bool mb_AbsoluteWinning;

        /// <summary>
        /// Determines if Report step finished without error.
        /// Returns true if there is no error.
        /// </summary>

        public override bool Error
        {
            get
            {
                // Error is true whenever no call setup was reported, including before any Query
                // and when the query ran but answered false.
                if (mb_AbsoluteWinning)
                    return false;
                else
                    return true;
            }
        }

        public CallSetupInProgress(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            mb_AbsoluteWinning = false;
        }

        public override DLSResultEnum Query()
        {
            DLSResultEnum Result_Enum = DLSResultEnum.DLS_ERROR;

            try
            {
                DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("eAAInstrumentObject.CDMA.IsCallSetupInProgress");

                // The 8100 B-series platform asks the E2010 instrument's eAirAccess object; every
                // other platform asks the SR3452 handle.
                if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    DevelopmentLibraryServices.Instruments.CeAirAccess ceAirAccessInstrumentObject = ((Instruments.CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
                    eAirAccessAPI eAirAccessObj = ceAirAccessInstrumentObject.m_eAAObj;
                    //Call The API Directly                 
                    mb_AbsoluteWinning = eAirAccessObj.CDMA.IsCallSetupInProgress();                   
                }
                else
                {
                    object Instrument = (DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR));
                    mb_AbsoluteWinning = ((AirAccessAPI)Instrument).IsCallSetupInProgress();
                }
                //Check if the step succeeded  
                if (mb_AbsoluteWinning)
                {
                    DevelopmentLibraryServices.DLSMain.InstrumentAPITrace("Call Setup In Progress");
                    // DLS_SUCCESS means a setup is in progress. A false answer leaves DLS_ERROR
                    // even though the instrument call worked.
                    Result_Enum = DLSResultEnum.DLS_SUCCESS;
                }        
            }
            catch
            {
                // Any exception is replaced by a generic one that carries neither the original
                // message nor an inner exception.
                throw new System.Exception("Error occurred during CallSetupInProgress query");
            }

            return Result_Enum;
        }
    }
}
