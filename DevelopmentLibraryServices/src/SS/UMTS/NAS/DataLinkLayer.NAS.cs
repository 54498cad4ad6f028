using System;
using System.Text;
using AirAccessHSLib;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices.SS.UMTS
{
    public static partial class DataLinkLayer
    {
        /// <summary>
        /// INSERT_SMS_TEXT_MESSAGE, arguments { domain (1 CS, 2 PS), text, originating number }: the
        /// network sends the UE an SMS, as the SMS the UE sends is read (address and text bytes);
        /// on the E2010 through its UTRAN NAS, on the SR3420 through its root API.
        /// </summary>
        public static object ExecuteMethod(this IInstrumentCollection instruments, DataLinkLayerStatus message, Instruments.NAS_InsertDownlinkSMS method,
                                           object[] args, string description)
        {
            DLSLogging.Trace(description);
            int domain = Convert.ToInt32(args[0]);
            AAHS_STRUCT_SMS_MSG sms = new AAHS_STRUCT_SMS_MSG();
            sms.byAddr = Encoding.ASCII.GetBytes((string)args[2]);
            sms.nAddrLen = sms.byAddr.Length;
            sms.byTxt = Encoding.ASCII.GetBytes((string)args[1]);
            sms.nTxtLen = sms.byTxt.Length;
            Instruments.IInstrument e2010 = instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
            if (e2010 != null)
            {
                DLSMain.InstrumentAPITrace("eAA.UTRAN.NAS.InsertSMSMsg", domain, args[2], args[1]);
                ((eAirAccess.API.eAirAccessAPI)e2010.InstrumentInstance).UTRAN.NAS.InsertSMSMsg(domain, sms);
            }
            else
            {
                DLSMain.InstrumentAPITrace("AAHS.InsertSMSMsg", domain, args[2], args[1]);
                ((AirAccessHSAPI)instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR].InstrumentInstance).InsertSMSMsg(domain, sms);
            }
            return null;
        }
    }
}

namespace DevelopmentLibraryServices.Instruments
{
    /// <summary>
    /// The downlink SMS functions of the UMTS network emulator a step invokes through
    /// IInstrumentCollection.ExecuteMethod (SS.UMTS.DataLinkLayer).
    /// </summary>
    public enum NAS_InsertDownlinkSMS
    {
        INSERT_SMS_TEXT_MESSAGE,
    }
}
