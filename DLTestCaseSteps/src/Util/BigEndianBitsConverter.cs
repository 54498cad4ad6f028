using System;

namespace DLTestCaseSteps.Util
{
    /// <summary>
    /// Reads and writes network-order (big-endian) values in byte arrays, as the packet parsers
    /// of the transport layer need them.
    /// </summary>
    public static class BigEndianBitsConverter
    {
        public static int BigEndianBitsToInt32(byte[] data, int offset)
        {
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }

        public static uint BigEndianBitsToUInt32(byte[] data, int offset)
        {
            return (uint)BigEndianBitsToInt32(data, offset);
        }

        public static ushort BigEndianBitsToUInt16(byte[] data, int offset)
        {
            return (ushort)((data[offset] << 8) | data[offset + 1]);
        }

        public static byte BigEndianBitsToUInt8(byte[] data, int offset)
        {
            return data[offset];
        }

        /// <summary>
        /// The high four bits of the byte at offset, e.g. the IP version of an IP header.
        /// </summary>
        public static byte BigEndianBitsToUInt4(byte[] data, int offset)
        {
            return (byte)(data[offset] >> 4);
        }

        public static void BigEndianCopyUInt16(byte[] data, int offset, ushort value)
        {
            data[offset] = (byte)(value >> 8);
            data[offset + 1] = (byte)value;
        }
    }
}
