// Stand-in for the LTE over-the-air message decoder (Miroria.LTE.OTA.LTEMessages), the part the
// LTE RRC and NAS signalling queues use: the protocol events (raised only by a test's own call),
// and the decode calls, which answer from the information elements a test has given for a message.
using System;
using System.Collections.Generic;

namespace Miroria.LTE.OTA
{
    public partial class LTEMessages
    {
        public delegate void LTEMessageEventHandler(DateTime TimeStamp, object Data);

        public enum HostRRCMessageType { RRC_CONN_SETUP_COMPLETE, UL_INFO_TRANSFER, DL_INFO_TRANSFER }
        public enum OTA_EUTRA_BAND { EUTRA_BAND_1 = 1, EUTRA_BAND_2, EUTRA_BAND_3, EUTRA_BAND_4, EUTRA_BAND_5, EUTRA_BAND_13 = 13, EUTRA_BAND_17 = 17 }
            public class LogRRCSignalingEncoding { public enum RRCCodeID_e { RRC_CONN_SETUP_COMPLETE, RRC_UL_INFO_TRANSFER } }
        public enum OTA_CDMA_BAND { CDMA_BAND_0, CDMA_BAND_1, CDMA_BAND_10 = 10 }
        public enum PCO_ADDITIONAL_PARAMETERS_CONTAINER_ID { PCO_P_CSCF_IPV6_ADDRESS_REQUEST = 1, PCO_DNS_SERVER_IPV6_ADDRESS_REQUEST = 3, PCO_P_CSCF_IPV4_ADDRESS_REQUEST = 12, PCO_DNS_SERVER_IPV4_ADDRESS_REQUEST = 13 }

        public class PCO_AdditionalParametersContainer_ts
        {
            public int id;
            public int length;
            public char[] contents;
        }

        public class ueCapabilityInformation_ts
        {
            public byte supportedBands_count;
            public byte[] supportedBands_eutra, interFreqNeedForGaps_eutra, interRAT_NeedForGaps_eutra, featureGroupIndicators_eutra;
            public byte supportedBandListUTRA_FDDCount;
            public byte[] supportedBandUTRA_FDD, supportedBandUTRA_FDDExt;
            public byte supportedBandListHRPDCount, supportedBandList1XRTTCount;
            public byte[] supportedBandListHRPD_bandclassCDMA2000, supportedBandListHRPD_bandclassCDMA2000Ext;
            public byte[] supportedBandList1XRTT_bandclassCDMA2000, supportedBandList1XRTT_bandclassCDMA2000Ext;
        }

        public event LTEMessageEventHandler RRCProtocolEvent;
        public OTADecoder OTADecoder { get; } = new OTADecoder();
        public bool Listen { get; set; }
        public bool Initialized { get; private set; }

        /// <summary>What a test says a message (by its text) decodes to: information element path to value.</summary>
        public Dictionary<string, Dictionary<string, string>> InformationElements = new Dictionary<string, Dictionary<string, string>>();
        public Dictionary<string, ueCapabilityInformation_ts> UECapabilities = new Dictionary<string, ueCapabilityInformation_ts>();
        public Dictionary<string, PCO_AdditionalParametersContainer_ts> PCOContainers = new Dictionary<string, PCO_AdditionalParametersContainer_ts>();

        public bool OTAInit() { Initialized = true; return true; }
        public bool OTADestroy() { Initialized = false; return true; }

        /// <summary>Raised by a test: what the emulator would report for an RRC message.</summary>
        public void RaiseRRCProtocolEvent(DateTime timeStamp, object data) { if (Listen && RRCProtocolEvent != null) RRCProtocolEvent(timeStamp, data); }

        bool Lookup(string message, string path, out string value)
        {
            Dictionary<string, string> ies;
            value = null;
            return message != null && InformationElements.TryGetValue(message, out ies) && ies.TryGetValue(path, out value);
        }

        public bool GetOTAInformationElement(ref string value, string message, string path, bool useAbsolutePath, int occurrence, ref string valueHex)
        {
            string v;
            if (!Lookup(message, occurrence > 1 ? path + "[" + occurrence + "]" : path, out v)) return false;
            value = v;
            valueHex = BitConverter.ToString(System.Text.Encoding.ASCII.GetBytes(v)).Replace("-", "");
            return true;
        }
        public bool GetRRCConnectionRequest_EstablishmentCause(ref string cause, string message) { string v; if (!Lookup(message, "establishmentCause", out v)) return false; cause = v; return true; }
        public bool GetDedicatedEPSBearerContextRequest_bearerIdentity(ref string bearerIdentity, string message) { string v; if (!Lookup(message, "bearerIdentity", out v)) return false; bearerIdentity = v; return true; }
        public bool GetUECapabilityInformation(ref ueCapabilityInformation_ts info, string message) { ueCapabilityInformation_ts i; if (message == null || !UECapabilities.TryGetValue(message, out i)) return false; info = i; return true; }
        public bool GetUECapabilityInformation_InterRATNeedForGaps_CDMA(ref bool needForGaps, string message, OTA_EUTRA_BAND eutraBand, OTA_CDMA_BAND cdmaBand)
        {
            string v;
            if (!Lookup(message, "interRAT-NeedForGaps/" + eutraBand + "/" + cdmaBand, out v)) return false;
            needForGaps = bool.Parse(v);
            return true;
        }
        public bool GetPDNConnectivityRequest_PCO_AdditionalParameter(ref PCO_AdditionalParametersContainer_ts container, string message, PCO_ADDITIONAL_PARAMETERS_CONTAINER_ID id, HostRRCMessageType hostMessage)
        {
            PCO_AdditionalParametersContainer_ts c;
            if (message == null || !PCOContainers.TryGetValue(message + "/" + id, out c)) return false;
            container = c;
            return true;
        }
    }

    /// <summary>The decoder's NAS side and its message type names.</summary>
    public partial class OTADecoder
    {
        public enum eAAMessageTypeEnum { eAAMessageType_Any = 0, eAAMessageType_ALL_MESSAGE = 0 }

        public event LTEMessages.LTEMessageEventHandler NASProtocolEvent;

        /// <summary>Raised by a test: what the emulator would report for a NAS message.</summary>
        public void RaiseNASProtocolEvent(DateTime timeStamp, object data) { if (NASProtocolEvent != null) NASProtocolEvent(timeStamp, data); }
    }
}
