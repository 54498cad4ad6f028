/*
 * Decodes RTCP feedback packets in search of a temporary maximum media bit rate request (TMMBR) or
 * notification (TMMBN). RTCPFBPacket.parse walks a compound packet header by header, skipping each
 * sub-packet that is not transport-layer feedback with format 3 or 4, and hands the matching one
 * to TempMaxMediaBitRate.parse. That method reads one 8-byte bit-rate entry and moves the caller's
 * byte index forward through its ref parameter. Every public property is marked XmlIgnore, so XML
 * serialization skips them.
 */
using System.Xml.Serialization;
using System.Collections.Specialized;
using DLTestCaseSteps.Util;


namespace DLTestCaseSteps.TansportLayer
{
    //RFC 5104
    //TBMR = sender to rreceiver
    public class TempMaxMediaBitRate
    {
        int ssrc = 0;
        //Max Bit Rate Exponent ( BR<<EXP )
        ushort maxTBRExp = 0;
        //Max Bit Rate Mantissa
        int maxTBRMantissa = 0;
        //This value is set by the sender of TMMBR and MUST be ignored by the receiver. MeasuredOverhead is not used for calculating the bandwidth used by the user data
        int measuredOverHead = 0;
        [XmlIgnore]
        public int SSRC { get => ssrc; set => ssrc = value; }
        [XmlIgnore]
        public ushort MaxTBRExp { get => maxTBRExp; set => maxTBRExp = value; }
        [XmlIgnore]
        public int MaxTBRMantissa { get => maxTBRMantissa; set => maxTBRMantissa = value; }
        [XmlIgnore]
        public int MeasuredOverhead { get => measuredOverHead; set => measuredOverHead = 0; }


        //Parse / reads the TMMBR or TMMBN object from the raw data starting from current byteIndex
        public static TempMaxMediaBitRate parse(byte[] rawData, ref int currentByteIndex)
        {
            // Reads exactly 8 bytes from currentByteIndex: a 4-byte SSRC, then a 32-bit word split
            // into a 6-bit exponent, a 17-bit mantissa and a 9-bit measured overhead; rawData must
            // hold all of them, since indexing past its end throws.
            TempMaxMediaBitRate tmmr = new TempMaxMediaBitRate();

            //parse SSRC
            tmmr.ssrc = BigEndianBitsConverter.BigEndianBitsToInt32(rawData, currentByteIndex);
            currentByteIndex += 4;


            //byte 1
            //MaxTBRExp & MaxTBRMantissa MSBs
            BitVector32 b32 = new BitVector32((int)rawData[currentByteIndex]);
            // Applied to one byte, the first section holds bits 0-1, the mantissa's two top bits,
            // and the section placed after it reads the remaining top six bits, byte >> 2, as the
            // exponent.
            BitVector32.Section maxTBRMantissaMSBSection = BitVector32.CreateSection(0x03);
            BitVector32.Section maxTBRExpSection = BitVector32.CreateSection(0xf3, maxTBRMantissaMSBSection);
            tmmr.maxTBRExp = (ushort)b32[maxTBRExpSection];
            tmmr.maxTBRMantissa = b32[maxTBRMantissaMSBSection];
            // The mantissa is assembled as 2 + 8 + 7 bits: shifting by 8 here makes room for the
            // next whole byte, and the later shift by 7 makes room for the last seven bits.
            tmmr.maxTBRMantissa <<= 8;
            currentByteIndex += 1;
            //byte 2
            //MaxTBRMantissa middle bits
            tmmr.maxTBRMantissa |= BigEndianBitsConverter.BigEndianBitsToUInt8(rawData, currentByteIndex);
            tmmr.maxTBRMantissa <<= 7;
            currentByteIndex += 1;
            //byte 3
            //MaxTBRMantissa LSBs & Measured Overhead MSB
            b32 = new BitVector32((int)rawData[currentByteIndex]);
            BitVector32.Section measuredOverHeadMSBSection = BitVector32.CreateSection(0x01);
            // Bit 0 of this byte is the overhead's top bit, and bits 1-7, byte >> 1, are the
            // mantissa's last seven bits.
            BitVector32.Section maxTBRMantissaLSBSection = BitVector32.CreateSection(0xfe, measuredOverHeadMSBSection);
            // Example: entry bytes 0x04 0x00 0x02 0x00 after the SSRC give exponent 1, mantissa 1
            // and measured overhead 0.
            tmmr.maxTBRMantissa |= b32[maxTBRMantissaLSBSection];
            tmmr.measuredOverHead = b32[measuredOverHeadMSBSection];
            tmmr.measuredOverHead <<= 8;
            currentByteIndex += 1;
            //byte 4
            //Measured Overhead LSBs
            tmmr.measuredOverHead |= BigEndianBitsConverter.BigEndianBitsToUInt8(rawData, currentByteIndex);
            currentByteIndex += 1;
            

            return tmmr;
        }

    }
    /// <summary>
    /// Holds the header fields of the sub-packet that matched plus whichever of TMMBR or TMMBN was
    /// found; the other one stays null.
    /// </summary>
    public class RTCPFBPacket
    {
	    TempMaxMediaBitRate tmmbr;
	    TempMaxMediaBitRate tmmbn;
	    ushort version = 2;
	    bool padding= false;
        ushort fmt = 0;
        ushort packetType = 0;
        int length = 0;
        int senderSSRC = 0;
        int mediaSrcSSRC = 0;
        [XmlIgnore]
        public ushort Version { get => version; set => version = value; }
        [XmlIgnore]
        public bool Padding { get => padding; set => padding = value; }
        [XmlIgnore]
        public ushort FMT { get => fmt; set => fmt = value; }
        [XmlIgnore]
        public ushort PacketType { get => packetType; set => packetType = value; }
        [XmlIgnore]
        public int Length { get => length; set => length = value; }
        [XmlIgnore]
        public int SenderSSRC { get => senderSSRC; set => senderSSRC = value; }
        [XmlIgnore]
        public int MediaSrcSSRC { get => mediaSrcSSRC; set => mediaSrcSSRC = value; }
        [XmlIgnore]
        public TempMaxMediaBitRate TMMBR { get => tmmbr; set => tmmbr = value; }
        [XmlIgnore]
        public TempMaxMediaBitRate TMMBN { get => tmmbn; set => tmmbn = value; }

        /// <summary>
        /// Parse the Raw data and returns the RTCP-FB Packet Object
        /// </summary>
        /// <param name="rawData">Raw data to parse</param>
        public static RTCPFBPacket parse(byte[] rawData)
        {
            RTCPFBPacket fb = new RTCPFBPacket();

            int currentByteIndex = 0;
            int tmmPacketLen;

            // Each pass reads one sub-packet, and its header values overwrite those on fb, so the
            // returned object carries the values of the matching packet.
            while (currentByteIndex < rawData.Length)
            {
                
                // version,padding & FMT
                BitVector32 b32 = new BitVector32((int)rawData[currentByteIndex]);
                BitVector32.Section fmtSection = BitVector32.CreateSection(0x1f);
                BitVector32.Section paddingSection = BitVector32.CreateSection(0x01, fmtSection);
                // The first byte splits into FMT in the low 5 bits, one padding bit above it and
                // the 2 version bits at the top; the padding bit is never stored on fb.
                BitVector32.Section versionSection = BitVector32.CreateSection(0x0003, paddingSection);
                fb.version = (ushort)b32[versionSection];


                // A version other than 2 in any sub-packet ends parsing with null, even after
                // valid ones before it.
                if (fb.version != 2)
                    return null;

                fb.fmt = (ushort)b32[fmtSection];

                currentByteIndex++;
                //PT Packet Type
                fb.packetType = BigEndianBitsConverter.BigEndianBitsToUInt8(rawData, currentByteIndex);
                currentByteIndex++;
                //Length
                fb.length = BigEndianBitsConverter.BigEndianBitsToUInt16(rawData, currentByteIndex);
                // Packet type 205 is transport-layer feedback; its two SSRCs are read before FMT
                // decides whether an entry follows.
                currentByteIndex += 2;

                //Handle TMMBR Packets - PT=205:Rtp Protocol# 205 & RTPFB Payload type =3
                if (fb.packetType == 205)
                {
                    //SSRC of Packet Sender 
                    fb.senderSSRC = BigEndianBitsConverter.BigEndianBitsToInt32(rawData, currentByteIndex);

                    currentByteIndex += 4;

                    //SSRC of Media Soure
                    fb.mediaSrcSSRC = BigEndianBitsConverter.BigEndianBitsToInt32(rawData, currentByteIndex);

                    currentByteIndex += 4;

                    //parse TMMBR
                    if (fb.fmt == 3)
                    {
                        // Parsing stops at the first TMMBR or TMMBN found; any later sub-packets
                        // are not read.
                        fb.tmmbr = TempMaxMediaBitRate.parse(rawData, ref currentByteIndex);
                        return fb;
                    }
                    //TMMBN
                    else if (fb.fmt == 4)
                    {
                        fb.tmmbn = TempMaxMediaBitRate.parse(rawData, ref currentByteIndex);
                        return fb;
                    }
                    else
                    {
                        // The length field counts 32-bit words minus one, so the sub-packet spans
                        // (length + 1) * 4 bytes, of which 12 (header and two SSRCs) are already
                        // consumed; for length 4 that is 20 bytes, so 8 more are skipped.
                        tmmPacketLen = (fb.length + 1) * 4;
                        //skip unknown packet
                        currentByteIndex += (tmmPacketLen - 12);
                    }
                }
                else
                {
                    // Only the 4-byte header has been read here; for length 6 the sub-packet is 28
                    // bytes, so 24 more are skipped to reach the next header.
                    tmmPacketLen = (fb.length + 1) * 4;
                    //skip unknown packet
                    currentByteIndex += (tmmPacketLen - 4);
                }
            }

            // Reached when the whole buffer has been walked without finding a TMMBR or TMMBN.
            return null;

        }
    }
}
