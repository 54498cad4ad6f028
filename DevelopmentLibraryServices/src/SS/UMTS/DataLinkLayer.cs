using System;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices.SS.UMTS
{
    /// <summary>
    /// The message link from a UMTS step to the platform's instruments: a step hands the
    /// platform's instrument collection an INSTRUMENT_MSG_INVOKE_API message naming the
    /// instrument function (an enum of DevelopmentLibraryServices.Instruments) with its
    /// arguments, and ExecuteMethod runs that function on the UMTS network emulator. Each
    /// function has its own ExecuteMethod overload.
    /// </summary>
    public static partial class DataLinkLayer
    {
        public enum DataLinkLayerStatus
        {
            INSTRUMENT_MSG_INVOKE_API,
        }

        /// <summary>
        /// CONFIGURE_MAC_EHS, arguments { cell, MAC entity }: the MAC entity the NodeB of the
        /// cell employs for the UE transport channels having a MAC-ehs header.
        /// </summary>
        public static object ExecuteMethod(this IInstrumentCollection instruments, DataLinkLayerStatus message, Instruments.MACehs_Configuration method,
                                           object[] args, string description)
        {
            WCDMA.Cell.Cell cell = (WCDMA.Cell.Cell)args[0];
            int NodeBIndex = cell.GetAANodeBIndex();
            DLSLogging.Trace(description);
            AAHSWrapper AAHS = (AAHSWrapper)cell.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
            DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].NodeB[" + NodeBIndex + "].SetMACehsConfiguration", args[1]);
            ((AirAccessHSLib.IAirAccessHSRNCAPI)AAHS.RNC).NodeB[NodeBIndex].SetMACehsConfiguration(Convert.ToInt32(args[1]));
            return null;
        }
    }
}
