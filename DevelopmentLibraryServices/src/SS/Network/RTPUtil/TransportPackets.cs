using System;

namespace DevelopmentLibraryServices.SS.Network.RTPUtil
{
    /// <summary>
    /// The transport-layer packets the RTP queries read from a capture: GTPv1-U (3GPP TS 29.281)
    /// carrying the UE's IP packet, and RTP (RFC 3550) carrying the voice frames. Only what the
    /// queries read is decoded. (DLTestCaseSteps keeps its own TansportLayer copies; the layers
    /// cannot share them, DevelopmentLibraryServices being below DLTestCaseSteps.)
    /// </summary>
    internal class GTPPacket
    {
        private byte[] payload = new byte[0];

        internal byte[] Payload
        {
            get { return payload; }
        }

        /// <summary>
        /// Returns null when the bytes are not GTPv1 (version 1, protocol type GTP).
        /// </summary>
        internal static GTPPacket parse(byte[] rawData)
        {
            if (rawData == null || rawData.Length < 8 || (rawData[0] >> 5) != 1 || (rawData[0] & 0x10) == 0) return null;
            int end = Math.Min(rawData.Length, 8 + BigEndianBitsConverter.BigEndianBitsToUInt16(rawData, 2));
            int position = 8;
            // With any of the E, S or PN flags set, sequence number, N-PDU number and next
            // extension header type follow; each extension header gives its length in 4-byte units.
            if ((rawData[0] & 0x07) != 0)
            {
                position = 12;
                int nextExtension = end >= position ? rawData[11] : 0;
                while (nextExtension != 0 && position < end)
                {
                    int extensionLength = rawData[position] * 4;
                    if (extensionLength == 0 || position + extensionLength > end) return null;
                    nextExtension = rawData[position + extensionLength - 1];
                    position += extensionLength;
                }
            }
            if (position > end) return null;
            GTPPacket packet = new GTPPacket();
            packet.payload = new byte[end - position];
            Array.Copy(rawData, position, packet.payload, 0, packet.payload.Length);
            return packet;
        }
    }

    internal class RTPPacket
    {
        private byte[] payload = new byte[0];

        internal byte[] Payload
        {
            get { return payload; }
        }

        /// <summary>
        /// Returns null when the bytes are not an RTP version 2 packet; the payload follows the
        /// 12-byte header and its contributing sources.
        /// </summary>
        internal static RTPPacket parse(byte[] rawData)
        {
            if (rawData == null || rawData.Length < 12 || (rawData[0] >> 6) != 2) return null;
            int position = 12 + 4 * (rawData[0] & 0x0F);
            RTPPacket packet = new RTPPacket();
            if (rawData.Length > position)
            {
                packet.payload = new byte[rawData.Length - position];
                Array.Copy(rawData, position, packet.payload, 0, packet.payload.Length);
            }
            return packet;
        }
    }

    internal static class BigEndianBitsConverter
    {
        internal static ushort BigEndianBitsToUInt16(byte[] data, int offset)
        {
            return (ushort)((data[offset] << 8) | data[offset + 1]);
        }

        /// <summary>
        /// The high four bits of the byte at offset, e.g. the IP version of an IP header.
        /// </summary>
        internal static byte BigEndianBitsToUInt4(byte[] data, int offset)
        {
            return (byte)(data[offset] >> 4);
        }
    }
}
