/*
 * Holds the header fields of an RTP/RTCP packet and parses raw RTCP bytes into one. parse fills
 * only Version, PayloadType, Timestamp and Payload, and the other fields keep their defaults.
 * Every property except PayloadType and Timestamp is marked XmlIgnore, so XML serialization writes
 * only those two.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Collections.Specialized;
using DLTestCaseSteps.Util;

namespace DLTestCaseSteps.TansportLayer
{
    public class RTCPPacket
    {
        //versionPaddingExtensionCSRCcount
        private ushort version = 2;
        private Boolean padding = false;
        private Boolean extension = false;
        private int contributingSourceCount = 0;

        //markerPayloadType
        private Boolean marker = false;
        private int payloadType = 8;
        private ushort sequenceNumber = 0;
        private int timestamp = 0;//time represented in UTC milliseconds
        private int synchronizationSource = 0;
        private List<int> contributingSourcelist = new List<int>();
        /// <summary>
        /// Starts empty rather than null, so Length can be read before parse or a setter assigns
        /// it.
        /// </summary>
        byte[] payload = new byte[0];
        public RTCPPacket()
        {

        }
        [XmlIgnoreAttribute]
        public ushort Version
        {
            get { return version; }
            set { version = value; }
        }
        [XmlIgnoreAttribute]
        public Boolean Padding
        {
            get { return padding; }
            set { padding = value; }
        }
        [XmlIgnoreAttribute]
        public Boolean Extension
        {
            get { return extension; }
            set { extension = value; }
        }
        [XmlIgnoreAttribute]
        public int ContributingSourceCount
        {
            get { return contributingSourceCount; }
            set { contributingSourceCount = value; }
        }
        [XmlIgnoreAttribute]
        public bool Marker
        {
            get { return marker; }
            set { marker = value; }
        }
        /// <returns>inside method we return int value. We use Int instead of ushort because next function will have problems because of casting byte into int</returns>
        public int PayloadType
        {
            get { return payloadType; }
            set { payloadType = value; }
        }
        [XmlIgnoreAttribute]
        public ushort SequenceNumber
        {
            get { return sequenceNumber; }
            set { sequenceNumber = value; }
        }
        public int Timestamp
        {
            get { return timestamp; }
            set { timestamp = value; }
        }
        [XmlIgnoreAttribute]
        public int SynchronizationSource
        {
            get { return synchronizationSource; }
            set { synchronizationSource = value; }
        }
        [XmlIgnoreAttribute]
        public List<int> ContributingSourcelist
        {
            get { return contributingSourcelist; }
            set { contributingSourcelist = value; }
        }
        [XmlIgnoreAttribute]
        public byte[] Payload
        {
            get { return payload; }
            set { payload = value; }
        }
        //super parse method....call only with valid RTP packet data
        public static RTCPPacket parse(Byte[] rawData)
        {
            RTCPPacket packet = new RTCPPacket();
            int currentPosition = 0;
            // The first byte is split into a 5-bit count in bits 0–4, one bit at bit 5, and a
            // 2-bit version in bits 6–7. For 0x81, the version section reads 2 and the count reads
            // 1.
            BitVector32 versionPaddingExtensionCSRccountSection = new BitVector32(rawData[currentPosition]);
            BitVector32.Section contributingSourceCountSection = BitVector32.CreateSection(31);
            BitVector32.Section paddingSection = BitVector32.CreateSection(1, contributingSourceCountSection);
            BitVector32.Section VersionSection = BitVector32.CreateSection(3, paddingSection);
            packet.version = (UInt16)versionPaddingExtensionCSRccountSection[VersionSection];
            // Any other version returns null, so callers must check the result.
            if (packet.Version != 2)
                return null;
            currentPosition += 1;
            // Read the packet type byte into PayloadType.
            int payloadType = Convert.ToInt32(rawData[currentPosition]);
            packet.payloadType = payloadType;
            // Moves from offset 1 to offset 4, past the type byte and the two length bytes.
            currentPosition += 3; //skip the payload type and length bytes
            // The 32-bit word at offset 4 is read big-endian into Timestamp.
            packet.timestamp = BigEndianBitsConverter.BigEndianBitsToInt32(rawData, currentPosition);
            // The payload also starts at offset 4, so it repeats those four bytes; a 28-byte
            // packet gives a 24-byte payload. The indexing above needs at least two bytes, and the
            // array size here is negative for input shorter than four.
            packet.payload = new byte[rawData.Length - currentPosition];
            Array.Copy(rawData, currentPosition, packet.payload, 0, rawData.Length - currentPosition);
            return packet;

        }
    }
}
