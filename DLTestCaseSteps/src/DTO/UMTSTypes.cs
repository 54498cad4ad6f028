/*
 * Plain data holders for UMTS signalling and RTCP feedback results, with no logic of their own.
 * UMTSRRCMsgTypePair ties a logical channel to a numeric message type. RTCPFBInfo describes one
 * feedback packet: its endpoints, packet type, FMT value and a TMMBR or TMMBN payload. RTCPFBLog
 * groups such records into four lists, split by uplink or downlink and by TMMBR or TMMBN.
 */
using System;
using System.Collections.Generic;
using System.Net.NetworkInformation;
using DevelopmentLibraryServices.SS.UMTS.WCDMA;
using RRCSignalingQueue = DevelopmentLibraryServices.SS.UMTS.WCDMA.RRCSignalingQueue;
using LogicalChannel = DevelopmentLibraryServices.SS.UMTS.WCDMA.RRCSignalingQueue.LogicalChannel;
using DLTestCaseSteps.TansportLayer;

namespace DLTestCaseSteps.DTO
{
    /// <summary>
    /// UMTS RRC Message Type Pair
    /// </summary>
    internal class UMTSRRCMsgTypePair
    {
        #region properties
        /// <summary>
        /// The logical channel type comes from the WCDMA signalling queue; the pair only stores it
        /// next to the message type.
        /// </summary>
        private LogicalChannel logicalChannel;
        public LogicalChannel LogicalChannel
        {
            get { return logicalChannel; }
            set { logicalChannel = value; }
        }

        private int messageType;
        public int MessageType
        {
            get { return messageType; }
            set { messageType = value; }
        }
        #endregion

    }

    /// <summary>
    /// RTCPFB Info
    /// </summary>
    public class RTCPFBInfo
    {
        #region Properties
        /// <summary>
        /// Address fields start as empty strings and ports as zero, so a record that was never
        /// filled in can be told apart by these values.
        /// </summary>
        string srcIPAddress = String.Empty;
        internal string SourceIPAddress
        {
            get { return srcIPAddress; }
            set { srcIPAddress = value; }
        }
        int srcPort = 0;
        internal int SourcePort
        {
            get { return srcPort; }
            set { srcPort = value; }
        }
        string destIPAddress = String.Empty;
        internal string DestinationIPAddress
        {
            get { return destIPAddress; }
            set { destIPAddress = value; }
        }
        int destPort = 0;
        internal int DestinationPort
        {
            get { return destPort; }
            set { destPort = value; }
        }
        /// <summary>
        /// PacketType and FMT are kept as ushort, wide enough for the RTCP header's packet type
        /// byte and the FMT field that picks the feedback kind.
        /// </summary>
        ushort packetType = 0;
        internal ushort PacketType
        {
            get { return packetType; }
            set { packetType = value; }
        }
        ushort fmt = 0;
        internal ushort FMT
        {
            get { return fmt; }
            set { fmt = value; }
        }
        /// <summary>
        /// TMMBR and TMMBN reuse the same payload type; the log lists, not this class, record which
        /// kind a record is.
        /// </summary>
        TempMaxMediaBitRate tmmbr;
        internal TempMaxMediaBitRate TMMBR
        {
            get { return tmmbr; }
            set { tmmbr = value; }
        }
        TempMaxMediaBitRate tmmbn;
        internal TempMaxMediaBitRate TMMBN
        {
            get { return tmmbn; }
            set { tmmbn = value; }
        }
        #endregion
    }

    /// <summary>
    /// RTCPFB log
    /// </summary>
    public class RTCPFBLog
    {
        #region Properties
        /// <summary>
        /// All four lists start empty, so callers can add to them at once, but the setters replace
        /// the whole list.
        /// </summary>
        List<RTCPFBInfo> uplinkTMMBRList = new List<RTCPFBInfo>();
        public List<RTCPFBInfo> UplinkTMMBRList
        {
            get { return uplinkTMMBRList; }
            set { uplinkTMMBRList = value; }
        }
        List<RTCPFBInfo> uplinkTMMBNList = new List<RTCPFBInfo>();
        public List<RTCPFBInfo> UplinkTMMBNList
        {
            get { return uplinkTMMBNList; }
            set { uplinkTMMBNList = value; }
        }
        List<RTCPFBInfo> downlinkTMMBRList = new List<RTCPFBInfo>();
        public List<RTCPFBInfo> DownlinkTMMBRList
        {
            get { return downlinkTMMBRList; }
            set { downlinkTMMBRList = value; }
        }
        List<RTCPFBInfo> downlinkTMMBNList = new List<RTCPFBInfo>();
        public List<RTCPFBInfo> DownlinkTMMBNList
        {
            get { return downlinkTMMBNList; }
            set { downlinkTMMBNList = value; }
        }
        #endregion
    }
}
