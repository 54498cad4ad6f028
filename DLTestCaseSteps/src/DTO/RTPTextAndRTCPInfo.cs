using System;
using System.Collections.Generic;
using DLTestCaseSteps.TansportLayer;

namespace DLTestCaseSteps.DTO
{
    /// <summary>
    /// RTP Packet Information class.
    /// </summary>
    public class RTPTextInfo
    {
        /// <summary>
        /// Stays DateTime.MinValue until the capture tool assigns a receive time, so MinValue marks
        /// a packet never stamped.
        /// </summary>
        private DateTime timeStamp = DateTime.MinValue;
        /// <summary>
        /// Time Stamp of the packet,This will get assigned whenever packet is Received by capturing Tool.
        /// </summary>
        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }

        /// <summary>
        /// Empty string rather than null by default, so string comparisons on an unfilled packet do
        /// not throw.
        /// </summary>
        private string srcIPAddress = string.Empty;
        /// <summary>
        /// Source IP Address of Packet.
        /// </summary>
        internal string SourceIPAddress
        {
            get { return srcIPAddress; }
            set { srcIPAddress = value; }
        }

        /// <summary>
        /// Zero is the default until set; the int type does not limit the value to the 0 to 65535
        /// port range.
        /// </summary>
        private int srcPort = 0;
        /// <summary>
        /// Source Port of Packet
        /// </summary>
        internal int SourcePort
        {
            get { return srcPort; }
            set { srcPort = value; }
        }

        private string destIPAddress = string.Empty;
        /// <summary>
        /// Destination IP Address for Packet
        /// </summary>
        internal string DestinationIPAddress
        {
            get { return destIPAddress; }
            set { destIPAddress = value; }
        }

        private int destPort = 0;
        /// <summary>
        /// Destination Port for Packet
        /// </summary>
        internal int DestinationPort
        {
            get { return destPort; }
            set { destPort = value; }
        }


        /// <summary>
        /// Held as int, so a sequence counter that wraps from its highest value back to zero shows
        /// up as a drop, not an overflow.
        /// </summary>
        private int sequenceNo = 0;
        /// <summary>
        /// Sequence No. Received in Packet.
        /// </summary>
        internal int SequenceNo
        {
            get { return sequenceNo; }
            set { sequenceNo = value; }
        }

        /// <summary>
        /// Stored as bool, so the 0 or 1 bit from the packet maps to false or true.
        /// </summary>
        private bool markerBit = false;
        /// <summary>
        /// Marker Bit received in Packet, This can be 0 or 1.
        /// </summary>
        internal bool MarkerBit
        {
            get { return markerBit; }
            set { markerBit = value; }
        }

        private int payloadType = 0;
        /// <summary>
        /// payloadType of RTP Packet.
        /// </summary>
        internal int PayloadType
        {
            get { return payloadType; }
            set { payloadType = value; }
        }

        /// <summary>
        /// Unlike the other fields this list has no initializer and stays null until a caller
        /// assigns it, so readers must check for null.
        /// </summary>
        private List<RTPBlockHdrWithPayload> lstRTP;
        /// <summary>
        /// Primary and Redundat Block of RTP Packet
        /// </summary>
        internal List<RTPBlockHdrWithPayload> RtpBlockHdrInfoList
        {
            get { return lstRTP; }
            set { lstRTP = value; }
        }
    }

    /// <summary>
    /// This class holds RTP Based packet Information in List.
    /// </summary>
    public class RTPTextLog
    {
        /// <summary>
        /// Created empty, so a log with no captured packets gives an empty list, not null.
        /// </summary>
        private List<RTPTextInfo> uplinkPacketList = new List<RTPTextInfo>();
        /// <summary>
        /// Containing List of UplinkPacket Information.
        /// </summary>
        public List<RTPTextInfo> UplinkPacketList
        {
            get { return uplinkPacketList; }
            // The setter replaces the whole list, and a null assigned here is kept as is.
            set { uplinkPacketList = value; }
        }

        private List<RTPTextInfo> downlinkPacketList = new List<RTPTextInfo>();
        /// <summary>
        /// Containing List of DownlinkPacket Information.
        /// </summary>
        public List<RTPTextInfo> DownlinkPacketList
        {
            get { return downlinkPacketList; }
            set { downlinkPacketList = value; }
        }
    }

    //RTCP Data 

    /// <summary>
    /// RTCP Packet Information class.
    /// </summary>
    public class RTCPInfo
    {
        /// <summary>
        /// Same stamping rule as RTPTextInfo: MinValue means no receive time was assigned.
        /// </summary>
        private DateTime timeStamp = DateTime.MinValue;
        /// <summary>
        /// Time Stamp of the packet,This will get assigned whenever packet is Received by capturing Tool.
        /// </summary>
        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }

        /// <summary>
        /// RTCP entries keep only addressing and time; no sequence, marker or payload data is
        /// stored for them.
        /// </summary>
        private string srcIPAddress = string.Empty;
        /// <summary>
        /// Source IP Address of Packet.
        /// </summary>
        internal string SourceIPAddress
        {
            get { return srcIPAddress; }
            set { srcIPAddress = value; }
        }

        private int srcPort = 0;
        /// <summary>
        /// Source Port of Packet
        /// </summary>
        internal int SourcePort
        {
            get { return srcPort; }
            set { srcPort = value; }
        }

        private string destIPAddress = string.Empty;
        /// <summary>
        /// Destination IP Address for Packet
        /// </summary>
        internal string DestinationIPAddress
        {
            get { return destIPAddress; }
            set { destIPAddress = value; }
        }

        private int destPort = 0;
        /// <summary>
        /// Destination Port for Packet
        /// </summary>
        internal int DestinationPort
        {
            get { return destPort; }
            set { destPort = value; }
        }
    }

    /// <summary>
    /// This class holds RTCP Based packet Information in List.
    /// </summary>
    public class RTCPLog
    {
        /// <summary>
        /// Uplink and downlink start as separate empty lists, so adding to one never changes the
        /// other.
        /// </summary>
        private List<RTCPInfo> uplinkPacketList = new List<RTCPInfo>();
        /// <summary>
        /// Containing List of UplinkPacket Information.
        /// </summary>
        public List<RTCPInfo> UplinkPacketList
        {
            get { return uplinkPacketList; }
            set { uplinkPacketList = value; }
        }

        private List<RTCPInfo> downlinkPacketList = new List<RTCPInfo>();
        /// <summary>
        /// Containing List of DownlinkPacket Information.
        /// </summary>
        public List<RTCPInfo> DownlinkPacketList
        {
            get { return downlinkPacketList; }
            set { downlinkPacketList = value; }
        }
    }
}
