/*
 * Collects lists of message types to watch, grouped by radio technology and protocol layer (LTE,
 * UMTS, GSM and CDMA), each starting as an empty list. It is marked Serializable only and carries
 * no DataContract or DataMember attributes, unlike the other result types here.
 */
using System;
using System.Collections.Generic;
using static DevelopmentLibraryServices.SS.UMTS.WCDMA.RRCSignalingQueue;
using DevelopmentLibraryServices.SS.UMTS.WCDMA;
using static DevelopmentLibraryServices.SS.UMTS.NAS.NASQueue;
using static DevelopmentLibraryServices.Instruments.CeAirAccess;

namespace DLTestCaseSteps.DTO
{
    [Serializable]
    public class MonitoredMessages
    {
        private List<eAAMessageTypeEnum> lTEMessages = new List<eAAMessageTypeEnum>();
        /// <summary>
        /// UMTS NAS and GSM NAS both use NASGMMMessages, so the same enum value may appear in
        /// either list; only the list it sits in tells the technology apart.
        /// </summary>
        private List<NASGMMMessages> uMTSNASMessage = new List<NASGMMMessages>();
        /// <summary>
        /// The RRC and OTA lists hold the banded enum values of the two convertor classes, which
        /// can be split into a LogicalChannel and a message number when needed.
        /// </summary>
        private List<WCDMARRCMessageConvertor.WCDMARRCMessageType> uMTSRRCMessage = new List<WCDMARRCMessageConvertor.WCDMARRCMessageType>();
        private List<NASGMMMessages> gSMNASMessage = new List<NASGMMMessages>();
        private List<GSMOTAMessageConvertor.GSMOTAMessageType> gSMOTAMessage = new List<GSMOTAMessageConvertor.GSMOTAMessageType>();
        private List<CDMAMessageEnum> cDMAMessage = new List<CDMAMessageEnum>();

        /// <summary>
        /// Further UMTS NAS lists, one for each of NASGPRSSMMessages, NASMMMessages and
        /// NASCCMessages. Every property here replaces its list wholesale and accepts null.
        /// </summary>
        private List<NASGPRSSMMessages> uMTSNASGPRSMessage = new List<NASGPRSSMMessages>();
        private List<NASMMMessages> uMTSNASMMMessage = new List<NASMMMessages>();
        private List<NASCCMessages> uMTSNASCCMessage = new List<NASCCMessages>();

        public List<eAAMessageTypeEnum> LTEMessages  { get { return lTEMessages; } set { lTEMessages = value; } }
        public List<NASGMMMessages> UMTSNASMessage  { get { return uMTSNASMessage; } set { uMTSNASMessage = value; } }
        public List<WCDMARRCMessageConvertor.WCDMARRCMessageType> UMTSRRCMessage  { get { return uMTSRRCMessage; } set { uMTSRRCMessage = value; } }
        public List<NASGMMMessages> GSMNASMessage  { get { return gSMNASMessage; } set { gSMNASMessage = value; } }
        public List<GSMOTAMessageConvertor.GSMOTAMessageType> GSMOTAMessage  { get { return gSMOTAMessage; } set { gSMOTAMessage = value; } }
        public List<CDMAMessageEnum> CDMAMessage  { get { return cDMAMessage; } set { cDMAMessage = value; } }

        public List<NASGPRSSMMessages> UMTSNASGPRSMessage { get { return uMTSNASGPRSMessage; } set { uMTSNASGPRSMessage = value; } }
        public List<NASMMMessages> UMTSNASMMMessage { get { return uMTSNASMMMessage; } set { uMTSNASMMMessage = value; } }
        public List<NASCCMessages> UMTSNASCCMessage { get { return uMTSNASCCMessage; } set { uMTSNASCCMessage = value; } }
    }

    
}
