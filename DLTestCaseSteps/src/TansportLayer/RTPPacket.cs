/*
 * Decodes a raw RTP packet byte array into an RTPPacket whose fields mirror the fixed RTP header,
 * the contributing source list and the remaining payload bytes. The static parse method reads the
 * bit fields from the first two bytes through BitVector32 sections. It then reads the multi-byte
 * fields big-endian through BigEndianBitsConverter, advancing a single position offset. The
 * properties only expose those fields, and most carry XmlIgnore, so XML serialization includes
 * only PayloadType and Timestamp.
 */
using System;
using System.Collections.Generic;
using DLTestCaseSteps.Util;
using System.Collections.Specialized;
using System.Xml.Serialization;

namespace DLTestCaseSteps.TansportLayer
{
    /// <summary>
    /// Title: RTPPacket
    /// Description: This class is used represent a RTP packet.
    /// </summary>
    public class RTPPacket
    {
        /// <summary>
        /// These defaults describe an empty version 2 header with payload type 8; parse overwrites
        /// them from the raw bytes it reads.
        /// </summary>
        private ushort version = 0x2;
        private bool padding = false;
        private bool extension = false;
        private int contributingSourceCount = 0;
        private bool marker = false;
        private int payloadType = 8;
        private ushort sequenceNumber = 0;
        private int timestamp = 0;
        private int synchronizationSource = 0;
        private List<int> contributingSourcelist = new List<int>();
        /// <summary>
        /// Starts as an empty array, so a packet with no bytes after the header keeps a zero-length
        /// payload rather than null.
        /// </summary>
        private byte[] payload = new byte[0];

        /// <summary>
        /// Constructor
        /// </summary>
        public RTPPacket()
        {
            
        }
       
        [XmlIgnore()]
        public ushort Version
        {
            get { return version; }
            set { version = value; }
        }
 
        [XmlIgnore()]
        public bool Padding
        {
            get { return padding; }
            set { padding = value; }
        }

        
        [XmlIgnore()]
        public bool Extension
        {
            get { return extension; }
            set { extension = value; }
        }

      
        [XmlIgnore()]
        public int ContributingSourceCount
        {
            get { return contributingSourceCount; }
            set { contributingSourceCount = value; }
        }

        
        [XmlIgnore()]
        public bool Marker
        {
            get { return marker; }
            set { marker = value; }
        }

       
        public int PayloadType
        {
            get { return payloadType; }
            set { payloadType = value; }
        }

      
        [XmlIgnore()]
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

        
        [XmlIgnore()]
        public int SynchronizationSource
        {
            get { return synchronizationSource; }
            set { synchronizationSource = value; }
        }

        
        [XmlIgnore()]
        public List<int> ContributingSourcelist
        {
            get { return contributingSourcelist; }
            set { contributingSourcelist = value; }
        }

        
        [XmlIgnore()]
        public byte[] Payload
        {
            get { return payload; }
            set { payload = value; }
        }

        /// <summary>
        /// Parse the bytes array to RTP Packet.
        /// </summary>
        public static RTPPacket parse(byte[] rawData)
        {
            RTPPacket packet = new RTPPacket();
            int position = 0;
            // Byte 0 holds, from low bit to high, the 4-bit CSRC count, the extension bit, the
            // padding bit and the 2-bit version; each section is chained after the previous one to
            // reach those bit positions. Example: 0x80 gives version 2 with padding, extension and
            // count all zero.
            BitVector32 bitData = new BitVector32((int)rawData[0]);
            BitVector32.Section s1 = BitVector32.CreateSection(15);
            BitVector32.Section s2 = BitVector32.CreateSection(1, s1);
            BitVector32.Section s3 = BitVector32.CreateSection(1, s2);
            BitVector32.Section s4 = BitVector32.CreateSection(3, s3);
            packet.version = (ushort)(bitData[s4]);
            // Any version other than 2 yields null instead of an exception, so callers must check
            // the result before using it.
            if(packet.version != 2) return null;
            packet.padding = bitData[s3] == 0 ? false : true;
            packet.extension = bitData[s2] == 0 ? false : true;
            packet.contributingSourceCount = bitData[s1];
            position++;
            bitData = new BitVector32((int)rawData[1]);
            // Byte 1 splits into a 7-bit payload type in the low bits and the marker in the top
            // bit; for example 0x88 gives marker true and payload type 8.
            s1 = BitVector32.CreateSection(127);
            s2 = BitVector32.CreateSection(1, s1);
            packet.marker = bitData[s2] == 0 ? false : true;
            packet.payloadType = bitData[s1];
            position++;
            // Offsets are fixed: the sequence number is at 2, the timestamp at 4 and the SSRC at
            // 8, so the first CSRC entry starts at 12.
            packet.sequenceNumber = BigEndianBitsConverter.BigEndianBitsToUInt16(rawData, position);
            position += 2;
            packet.timestamp = BigEndianBitsConverter.BigEndianBitsToInt32(rawData, position);
            position += 4;
            packet.synchronizationSource = BigEndianBitsConverter.BigEndianBitsToInt32(rawData, position);
            position += 4;
            // The 4-bit count can never exceed 15, so the second bound only restates that range;
            // each CSRC entry consumes 4 bytes.
            for (int i = 0; i < packet.contributingSourceCount && i < 15; i++)
            {
                packet.contributingSourcelist.Add(BigEndianBitsConverter.BigEndianBitsToInt32(rawData, position));
                position += 4;
            }
            // Everything after the CSRC list becomes the payload, including any extension header
            // or padding bytes, since parse does not strip them. With a count of 2, a 40-byte
            // packet yields a 20-byte payload starting at offset 20.
            if (rawData.Length > position)
            {
                packet.payload = new byte[rawData.Length - position];
                System.Array.Copy(rawData, position, packet.payload, 0, rawData.Length - position);
            }
            return packet;
        }
    }
}
