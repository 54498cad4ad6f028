using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// DLS UMTS Action API: switches the compressed-mode gaps that EnableCompressedMode set up off
    /// again (TGPS state off on the RNC).
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class DisableCompressedMode : BaseActionStep
    {
        [NonSerialized]
        internal WCDMA WCDMARef;

        public DisableCompressedMode(WCDMA instance)
        {
            WCDMARef = instance;
            InitializeVars();
        }

        /// <summary>
        /// This step has no parameters, so there is nothing to reset.
        /// </summary>
        protected override void InitializeVars()
        {
        }

        public override DLSResultEnum Invoke()
        {
            // In validation mode the emulator is never touched and the step reports success.
            if (WCDMARef.UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                return DLSResultEnum.DLS_SUCCESS;
            try
            {
                AAHSWrapper aaHSWrapper = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSRNCAPI ah = (AirAccessHSRNCAPI)aaHSWrapper.RNC;
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AAHS: SetTGPSState", AAHS_BOOL_ON_OFF.AAHS_BOOL_ON_OFF_FALSE);
                // Only the TGPS state is changed here. No gap pattern parameters are sent.
                ah.SetTGPSState(AAHS_BOOL_ON_OFF.AAHS_BOOL_ON_OFF_FALSE);
            }
            catch (Exception e)
            {
                // The instrument's exception is kept as the inner exception.
                throw new DLSError("Error occurred while disabling compressed mode", e);
            }
            return DLSResultEnum.DLS_SUCCESS;
        }
    }
}
