/*
 * Three data holders for RTP packet details. RTPInfo records one packet's capture time, source and
 * destination endpoints, SSRC and sequence number. RTPESPInfo is an ESPInfo that reports "RTP" as
 * its packet info name and exposes its SSRC both as an int and as a hex string. RTPLog keeps
 * RTPInfo packets in separate uplink and downlink lists.
 */
using System;

namespace DLTestCaseSteps.DTO
{
    public class RTPInfo
    {
        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }
        internal string SourceIPAddress
        {
            get { return srcIPAddress; }
            set { srcIPAddress = value; }
        }
        internal int SourcePort
        {
            get { return srcPort; }
            set { srcPort = value; }
        }
        internal string DestinationIPAddress
        {
            get { return destIPAddress; }
            set { destIPAddress = value; }
        }
        internal int DestinationPort
        {
            get { return destPort; }
            set { destPort = value; }
        }
        internal int SSRC
        {
            get { return syncSrc; }
            set { syncSrc = value; }
        }
        internal int SequenceNumber
        {
            get { return seqNum; }
            set { seqNum = value; }
        }

        /// <summary>
        /// Defaults for a packet with no values set: DateTime.MinValue for the time, empty strings
        /// for addresses and zero for ports and RTP fields.
        /// </summary>
        private DateTime timeStamp = DateTime.MinValue;
        private string srcIPAddress = string.Empty;
        private int srcPort = 0;
        private string destIPAddress = string.Empty;
        private int destPort = 0;

        private int syncSrc = 0;
        private int seqNum = 0;

        public RTPInfo() 
        {       
        }
    }

    public class RTPESPInfo : ESPInfo
    {
        public override string PacketInfoName
        {
            get
            {
                return "RTP";
            }
        }

        internal int SSRC
        {
            get { return rtpSyncSrc; }
            set { rtpSyncSrc = value; }
        }

        /// <summary>
        /// A zero SSRC reads back as an empty string, and an empty or null string sets zero, so
        /// these two forms map to each other.
        /// </summary>
        public string SyncSource
        {
            get
            {
                // Formats as eight lowercase hex digits with a "0x" prefix, e.g. 255 gives
                // "0x000000ff". A negative value gives its two's-complement digits, so -1 gives
                // "0xffffffff".
                return rtpSyncSrc != 0 ? "0x"+rtpSyncSrc.ToString("x8") : "";
            }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    rtpSyncSrc = 0;
                    return;
                }
                // Every "0x" is removed before parsing, e.g. "0x000000ff" becomes "000000ff",
                // which parses to 255. An uppercase "0X" prefix or a non-hex character throws
                // FormatException. More than eight significant digits throws OverflowException.
                rtpSyncSrc = Int32.Parse(value.Replace("0x",""),System.Globalization.NumberStyles.HexNumber);
            }
        }

        public int RTPSequenceNumber
        {
            get
            {
                return rtpSeqNum;
            }
            set
            {
                rtpSeqNum = value;
            }
        }

        private int rtpSyncSrc = 0;
        private int rtpSeqNum = 0;

        public RTPESPInfo() : base()
        {
        }
    }

    public class RTPLog
    {
        public System.Collections.Generic.List<RTPInfo> UplinkPacketList
        {
            get { return uplinkPacketList; }
            set { uplinkPacketList = value; }
        }
        public System.Collections.Generic.List<RTPInfo> DownlinkPacketList
        {
            get { return downlinkPacketList; }
            set { downlinkPacketList = value; }
        }
        /// <summary>
        /// Both lists start empty so packets can be added at once. The setters can replace them,
        /// including with null.
        /// </summary>
        private System.Collections.Generic.List<RTPInfo> uplinkPacketList = new System.Collections.Generic.List<RTPInfo>();
        private System.Collections.Generic.List<RTPInfo> downlinkPacketList = new System.Collections.Generic.List<RTPInfo>();

        public RTPLog()
        { 
        }
    }
}
