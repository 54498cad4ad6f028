using System;
using System.Collections.Generic;
using DLTestCaseSteps.Util;

namespace DLTestCaseSteps.TansportLayer
{
    /// <summary>
    /// One block of an RTP text payload (RFC 4103): a redundant block (Follow set, RFC 2198
    /// header) or the primary block.
    /// </summary>
    public class RTPBlockHdrWithPayload
    {
        public bool Follow = false;
        public int BlockPayloadType = 0;
        public int TimestampOffset = 0;
        public int BlockLength = 0;
        public byte[] Payload = new byte[0];
    }

    /// <summary>
    /// Title: RTPTextPacket
    /// Description: An RTP packet carrying real-time text. Payload type 112 is the redundancy
    /// format (RFC 2198) whose blocks are listed in RTPBlockHeader; any other type is one block.
    /// </summary>
    public class RTPTextPacket
    {
        private const int RedundancyPayloadType = 112;
        private RTPPacket rtpPacket = null;
        private List<RTPBlockHdrWithPayload> rtpBlockHeader = new List<RTPBlockHdrWithPayload>();

        public int PayloadType
        {
            get { return rtpPacket.PayloadType; }
        }

        public ushort SequenceNumber
        {
            get { return rtpPacket.SequenceNumber; }
        }

        public bool Marker
        {
            get { return rtpPacket.Marker; }
        }

        public List<RTPBlockHdrWithPayload> RTPBlockHeader
        {
            get { return rtpBlockHeader; }
        }

        /// <summary>
        /// Returns null when the bytes are not an RTP packet or the block headers overrun it.
        /// </summary>
        public static RTPTextPacket parse(byte[] rawData)
        {
            RTPPacket rtp = RTPPacket.parse(rawData);
            if (rtp == null) return null;
            RTPTextPacket packet = new RTPTextPacket();
            packet.rtpPacket = rtp;
            byte[] data = rtp.Payload;
            if (rtp.PayloadType != RedundancyPayloadType)
            {
                packet.rtpBlockHeader.Add(new RTPBlockHdrWithPayload { BlockPayloadType = rtp.PayloadType, BlockLength = data.Length, Payload = data });
                return packet;
            }
            // Headers first: 4 bytes each while F is set (F, PT, timestamp offset 14 bits, block
            // length 10 bits), then 1 byte (F clear, PT) for the primary block; then the data.
            int position = 0;
            while (position < data.Length && (data[position] & 0x80) != 0)
            {
                if (position + 4 > data.Length) return null;
                int bits = BigEndianBitsConverter.BigEndianBitsToInt32(data, position);
                packet.rtpBlockHeader.Add(new RTPBlockHdrWithPayload { Follow = true, BlockPayloadType = (bits >> 24) & 0x7F, TimestampOffset = (bits >> 10) & 0x3FFF, BlockLength = bits & 0x3FF });
                position += 4;
            }
            if (position >= data.Length) return null;
            RTPBlockHdrWithPayload primary = new RTPBlockHdrWithPayload { BlockPayloadType = data[position] & 0x7F };
            packet.rtpBlockHeader.Add(primary);
            position++;
            foreach (RTPBlockHdrWithPayload block in packet.rtpBlockHeader)
            {
                if (block == primary) block.BlockLength = data.Length - position;
                if (block.BlockLength < 0 || position + block.BlockLength > data.Length) return null;
                block.Payload = new byte[block.BlockLength];
                Array.Copy(data, position, block.Payload, 0, block.BlockLength);
                position += block.BlockLength;
            }
            return packet;
        }
    }
}
