using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Collections.Specialized;
using System.IO.Compression;

namespace DevelopmentLibraryServices.SS.Network.RTPUtil
{
    /// <summary>
    /// One logged voice packet: when it was seen, whether it carried speech, and its size.
    /// </summary>
    class VoiceInfo
    {
        private DateTime timeStamp = DateTime.MinValue;
        
        internal DateTime TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }

        private bool isNonSilent = false;

        internal bool IsNonSilent
        {
            get { return isNonSilent; }
            set { isNonSilent = value; }
        }

        private int packetSize = 0;

        internal int PacketSize
        {
            get { return packetSize; }
            set { packetSize = value; }
        }

    }

    /// <summary>
    /// Holds the voice packets for each direction in separate lists.
    /// </summary>
    class VoiceLog
    {
        private List<VoiceInfo> uplinkPacketList = new List<VoiceInfo>();

        internal List<VoiceInfo> UplinkPacketList
        {
            get { return uplinkPacketList; }
            set { uplinkPacketList = value; }
        }


        private List<VoiceInfo> downlinkPacketList = new List<VoiceInfo>();

        internal List<VoiceInfo> DownlinkPacketList
        {
            get { return downlinkPacketList; }
            set { downlinkPacketList = value; }
        }
    }

    /// <summary>
    /// Two-byte header followed by payload; fields keep the layout's defaults until parse fills
    /// them.
    /// </summary>
    class AMRPacket
    {
        //header - 1 byte
        private ushort codecModeRequest = 0;    //4 bits
        private ushort reserved = 0;            //4 bits

        // 2nd byte
        private ushort fbit = 0;                //1 bit
        private ushort frameType = 0xf;         //4 bits
        private ushort qualityBit = 1;          //1 bit
        //2 bits reserved at the end of the byte
        //end of header

        //followed by payload data
        private byte[] payloadData = new byte[0];

        #region "Properties"
        internal AMRPacket()
        {
        }

        internal ushort CodecModeRequest
        {
            get { return codecModeRequest; }
            set { codecModeRequest = value; }
        }

        internal ushort Reserved
        {
            get { return reserved; }
            set { reserved = value; }
        }

        internal ushort Fbit
        {
            get { return fbit; }
            set { fbit = value; }
        }

        internal ushort FrameType
        {
            get { return frameType; }
            set { frameType = value; }
        }

        internal ushort QualityBit
        {
            get { return qualityBit; }
            set { qualityBit = value; }
        }

        internal byte[] PayloadData
        {
            get { return payloadData; }
            set { payloadData = value; }
        }

        #endregion

        /// <summary>
        /// Returns null for input under two bytes or when the low four bits of the first byte are
        /// nonzero.
        /// </summary>
        internal static AMRPacket parse(byte[] rawData)
        {
            if (rawData.Length < 2)
            {
                return null;
            }

            AMRPacket packet = new AMRPacket();

            // Running offset into rawData; it is two when payload copying begins.
            int ret = 0;

            //header first byte
            BitVector32 buf = new BitVector32((int)rawData[0]);

            //seciton for the Reserved portion
            BitVector32.Section mSec = BitVector32.CreateSection(0xf);

            //Create the section for the Codec Mode Request
            BitVector32.Section codecModeRequestSec = BitVector32.CreateSection(0xf, mSec);

            //Process Header first byte
            packet.Reserved = (ushort)buf[mSec];
            // BitVector32 sections start at the least significant bit: low nibble is Reserved,
            // high nibble is the mode request. Example 0x70 gives Reserved 0 and CodecModeRequest
            // 7.
            packet.CodecModeRequest = (ushort)buf[codecModeRequestSec];

            //move to the next byte
            ret++;

            //check for invalid packets
            if (packet.Reserved != 0)
            {
                return null;
            }

            //header 2nd byte
            buf = new BitVector32((int)rawData[1]);

            //section for frames which are 2 bits and reserved
            mSec = BitVector32.CreateSection(0x3);

            //section for the quality bit which is 1 bit
            BitVector32.Section qualitySec = BitVector32.CreateSection(0x1, mSec);

            //section for the frame type
            BitVector32.Section frameTypeSec = BitVector32.CreateSection(0xf, qualitySec);

            //section for the fbit which is 1 bit
            BitVector32.Section fbitSec = BitVector32.CreateSection(0x1, frameTypeSec);

            //Process Header 2nd byte
            packet.QualityBit = (ushort)buf[qualitySec];
            // Second byte from low bit up: 2 ignored bits, quality bit, 4-bit frame type, then F
            // bit. Example 0x3C gives quality 1, frame type 7, F bit 0.
            packet.FrameType = (ushort)buf[frameTypeSec];
            packet.Fbit = (ushort)buf[fbitSec];

            //move to the payload data
            ret++;

            //Get Payload data
            if (rawData.Length > ret)
            {
                // Exactly two bytes yields the empty default payload, not null.
                packet.PayloadData = new byte[rawData.Length - ret];
                Array.Copy(rawData, ret, packet.PayloadData, 0, rawData.Length - ret);
            }

            return packet;
        }
    }  
}
