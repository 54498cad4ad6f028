/*
 * Ends an active WCDMA test-mode call on the network emulator. Invoke queries the call state and
 * proceeds only when the radio bearer is in a test mode and the call is connected; otherwise it
 * traces the reason and returns DLS_ERROR. For FRC it releases the call directly. For RMC it first
 * stops the RMC statistics and then releases. After either release it waits ten seconds.
 */
using System;
using System.Runtime.InteropServices;
using AirAccessHSLib;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    [Serializable]
    [ComVisible(false)]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ReleaseTestModeCall : BaseActionStep
    {
        [NonSerialized]
        internal WCDMA WCDMARef;

        public ReleaseTestModeCall(WCDMA instance)
        {
            WCDMARef = instance;
        }

        public override DLSResultEnum Invoke()
        {
            try
            {
                AAHSWrapper AAHSWrapperRef = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AirAccessHSLib.AirAccessHSAPIClass AAHSRef = (AirAccessHSLib.AirAccessHSAPIClass)AAHSWrapperRef.AAHS;
                AirAccessHSLib.AirAccessStats StatsRef = (AirAccessHSLib.AirAccessStats)AAHSWrapperRef.Stats;

                WCDMARef.CallState.Query();
                if (( WCDMARef.RadioBearerTestMode.RBMode != RadioBearerTestMode.RBModeEnum.NORMAL_MODE ) && 
                WCDMARef.CallState.WCDMACallState == CallState.WCDMA_CALL_STATE_ENUM.CONNECTED )
                {
                    // A test mode other than FRC or RMC passes the outer check, releases nothing,
                    // and still returns DLS_SUCCESS.
                    if (WCDMARef.RadioBearerTestMode.RBMode == RadioBearerTestMode.RBModeEnum.TEST_MODE_FRC)
                    {
                        try
                        {
                            AAHSRef.ReleaseCall(AAHS_CALL_TYPE_ENUM.AAHS_CALL_TYPE_FRC);
                            // This blocks the calling thread for ten seconds, so a successful
                            // Invoke takes at least that long.
                            System.Threading.Thread.Sleep(10 * 1000);
                        }
                        catch (Exception ex)
                        {
                            throw new DLSException("Failed to release test mode call" + ex.Message);
                        }
                    }
                    else if (WCDMARef.RadioBearerTestMode.RBMode == RadioBearerTestMode.RBModeEnum.TEST_MODE_RMC)
                    {
                        // The statistics are stopped before the release. Because this call is
                        // outside the inner try, its failure reaches the outer catch directly
                        // rather than being turned into a DLSException.
                        StatsRef.SetRMCStatistics(AAHS_STATS_OPERATION_ENUM.AAHS_STATS_OPERATION_STOP, 0);
                        try
                        {
                            AAHSRef.ReleaseCall(AAHS_CALL_TYPE_ENUM.AAHS_CALL_TYPE_RMC);
                            System.Threading.Thread.Sleep(10 * 1000);
                        }

                        catch (Exception ex)
                        {
                            throw new DLSException("Failed to release test mode call" + ex.Message);
                        }

                    }

                    return DLSResultEnum.DLS_SUCCESS;

                }

                else
                {
                    DLSMain.InstrumentAPITrace("Action Step - Release Test Mode Call:Test mode call is not active");
                    DLSMain.InstrumentAPITrace("Action Step - Release Test Mode Call:Failed to release test mode call");
                    return DLSResultEnum.DLS_ERROR;
                }

            }
            catch (Exception ex)
            {
                // This catch also receives the DLSException thrown by the inner catches. Callers
                // therefore see a DLSError whose message joins both texts, with no inner exception
                // attached.
                throw new DLSError("Error occurred during ReleaseTestModeCall Invoke" + ex.Message, new object[0]);
            }
        }
    }
}
