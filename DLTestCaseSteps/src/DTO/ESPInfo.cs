/*
 * Extends the Ethernet address and port record with ESP tunnel details: the security parameter
 * index, sequence number and outer source and destination addresses.
 */
using System;
using SharpPcap;

namespace DLTestCaseSteps.DTO
{
    public class ESPInfo : EthernetInfo
    {
        private int spi = 0;
        private ulong espSeqNum = 0;
        private string outerSourceIPAddress = String.Empty;
        private string outerDestIPAddress = String.Empty;
        internal RawCapture espPacket;
        internal ESPInfo parent;

        public override string PacketInfoName
        {
            get { return "ESP"; }
        }

        internal int SPI
        {
            get { return spi; }
            set { spi = value; }
        }

        public string SecurityParameterIndex
        {
            // Zero means unset and yields an empty string; otherwise the result is eight lowercase
            // hex digits, e.g. 255 gives "0x000000ff".
            get { return spi != 0 ? "0x" + spi.ToString("x8") : ""; }
            // Empty input stores 0; otherwise every "0x" is removed and the rest is parsed as hex,
            // so "0x000000ff" and "ff" both store 255.
            set { spi = value.Length == 0 ? 0 : int.Parse(value.Replace("0x", ""), System.Globalization.NumberStyles.HexNumber); }
        }

        public ulong ESPSequenceNumber
        {
            get { return espSeqNum; }
            set { espSeqNum = value; }
        }

        public string OuterSourceIPAddress
        {
            get { return outerSourceIPAddress; }
            set { outerSourceIPAddress = value; }
        }

        public string OuterDestinationIPAddress
        {
            get { return outerDestIPAddress; }
            set { outerDestIPAddress = value; }
        }
    }
}
