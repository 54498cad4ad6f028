using System;
using DLTestCaseSteps.Util;

namespace DLTestCaseSteps.TansportLayer
{
    /// <summary>
    /// Title: GTPPacket
    /// Description: A GTPv1-U packet (3GPP TS 29.281) as carried in UDP; for a G-PDU (message
    /// type 255) the payload is the tunnelled IP packet.
    /// </summary>
    public class GTPPacket
    {
        private byte messageType = 0;
        private uint tunnelEndpointId = 0;
        private byte[] payload = new byte[0];

        public byte MessageType
        {
            get { return messageType; }
        }

        public uint TunnelEndpointId
        {
            get { return tunnelEndpointId; }
        }

        public byte[] Payload
        {
            get { return payload; }
        }

        /// <summary>
        /// Returns null when the bytes are not GTPv1 (version 1, protocol type GTP).
        /// </summary>
        public static GTPPacket parse(byte[] rawData)
        {
            if (rawData == null || rawData.Length < 8 || (rawData[0] >> 5) != 1 || (rawData[0] & 0x10) == 0) return null;
            GTPPacket packet = new GTPPacket();
            packet.messageType = rawData[1];
            int end = Math.Min(rawData.Length, 8 + BigEndianBitsConverter.BigEndianBitsToUInt16(rawData, 2));
            packet.tunnelEndpointId = BigEndianBitsConverter.BigEndianBitsToUInt32(rawData, 4);
            int position = 8;
            // With any of the E, S or PN flags set, sequence number, N-PDU number and next
            // extension header type follow; each extension header gives its length in 4-byte
            // units and ends with the next type.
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
            packet.payload = new byte[end - position];
            Array.Copy(rawData, position, packet.payload, 0, packet.payload.Length);
            return packet;
        }
    }
}
