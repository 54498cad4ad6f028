/*
 * Holds the fields of one RTCP extended-report packet and fills them from a raw buffer. parse
 * walks an RTCP compound packet, skipping packets until it meets packet type 207, then steps
 * through that packet's report blocks. A type-6 block has its flags and its loss, duplicate,
 * jitter and TTL/HL statistics read. A type-7 block sets Voipmetricblock, and it, like every other
 * non-summary block, is skipped by its length field. Values are read big-endian through
 * BigEndianBitsConverter, and parse returns null when the version is not 2 or a length check
 * fails. BlockType and BlockLength end up holding the values of the last block read.
 */
using System;
using System.Collections.Specialized;

using DLTestCaseSteps.Util;

namespace DLTestCaseSteps.TansportLayer
{
	public class RTCPXRPacket
	{
		public RTCPXRPacket()
		{
		}

        /// <summary>
        /// Defaults to 2, the only version parse accepts. Version, Padding, Reserved, Length and
        /// SynchronizationSource are backed by private fields and marked XmlIgnore, so
        /// XmlSerializer writes none of them.
        /// </summary>
        private ushort  version = 2;
        [System.Xml.Serialization.XmlIgnore]
        public ushort Version
        {
            get { return version; }
            set { version = value; }
        }
        private bool    padding = false;
        [System.Xml.Serialization.XmlIgnore]
        public bool Padding
        {
            get { return padding; }
            set { padding = value; }
        }

        private ushort  rsvd= 0;
        [System.Xml.Serialization.XmlIgnore]
        public ushort Reserved
        {
            get { return rsvd; }
            set { rsvd = value; }
        }

        public int  payloadType= 0;	

        public int PayloadType
        {
            get { return payloadType; }
            set { payloadType = value; }
        }
	
        private ushort          length= 0;
        [System.Xml.Serialization.XmlIgnore]
        public ushort Length
        {
            get { return length; }
            set { length = value; }
        }
        private int          synchronizationSource= 0;
        [System.Xml.Serialization.XmlIgnore]
        public int SynchronizationSource
        {
            get { return synchronizationSource; }
            set { synchronizationSource = value; }
        }

        public bool summarrystatblock = false;
        public bool SummarryStatBlock
        {
            get { return summarrystatblock; }
            set { summarrystatblock = value; }
        }

        public int blocktype = 0;
        public int BlockType
        {
            get { return blocktype; }
            set { blocktype = value; }
        }

        /// <summary>
        /// XmlSerializer still writes the public flag and statistic fields below as fields, even
        /// though their properties carry XmlIgnore.
        /// </summary>
        public bool    lflag= false;
        [System.Xml.Serialization.XmlIgnore]
        public bool Lflag
        {
            get { return lflag; }
            set { lflag = value; }
        }
        public bool    dflag= false;
        [System.Xml.Serialization.XmlIgnore]
        public bool Dflag
        {
            get { return dflag; }
            set { dflag = value; }
        }

        public bool    jflag= false;
        [System.Xml.Serialization.XmlIgnore]
        public bool Jflag
        {
            get { return jflag; }
            set { jflag = value; }
        }
        public ushort  thflag= 0;
        [System.Xml.Serialization.XmlIgnore]
        public ushort THflag
        {
            get { return thflag; }
            set { thflag = value; }
        }

        public ulong   lostpkts= 0;
        [System.Xml.Serialization.XmlIgnore]
        public ulong LostPackets
        {
            get { return lostpkts; }
            set { lostpkts = value; }
        }

        public ulong   duppkts= 0;
        [System.Xml.Serialization.XmlIgnore]
        public ulong DupPackets
        {
            get { return duppkts; }
            set { duppkts = value; }
        }
        public ulong   minjitter= 0;
        [System.Xml.Serialization.XmlIgnore]
        public ulong MinJitter
        {
            get { return minjitter; }
            set { minjitter = value; }
        }
        public ulong   maxjitter= 0;
        [System.Xml.Serialization.XmlIgnore]
        public ulong MaxJitter
        {
            get { return maxjitter; }
            set { maxjitter = value; }
        }
        public ulong   meanjitter= 0;
        [System.Xml.Serialization.XmlIgnore]
        public ulong MeanJitter
        {
            get { return meanjitter; }
            set { meanjitter = value; }
        }
        public ulong   devjitter= 0;		
        [System.Xml.Serialization.XmlIgnore]
        public ulong DevJitter
        {
            get { return devjitter; }
            set { devjitter = value; }
        }

        public int minttlorhl= 0;
        public int MinTTLorHL
        {
            get { return minttlorhl; }
            set { minttlorhl = value; }
        }

        public int maxttlorhl= 0;
        public int MaxTTLorHL
        {
            get { return maxttlorhl; }
            set { maxttlorhl = value; }
        }
        public int meanttlorhl= 0;		
        public int MeanTTLorHL
        {
            get { return meanttlorhl; }
            set { meanttlorhl = value; }
        }

        public int devttlorhl= 0;
        public int DevTTLorHL
        {
            get { return devttlorhl; }
            set { devttlorhl = value; }
        }

        public bool  voipmetricblock= false;
        [System.Xml.Serialization.XmlIgnore]
        public bool Voipmetricblock
        {
            get { return voipmetricblock; }
            set { voipmetricblock = value; }
        }
        public ushort          blength= 0;
        [System.Xml.Serialization.XmlIgnore]
        public ushort BlockLength
        {
            get { return blength; }
            set { blength = value; }
        }

        /// <summary>
        /// Starts as an empty array, not null.
        /// </summary>
        public byte    [] payload = new byte[]{};	
        [System.Xml.Serialization.XmlIgnore]
        public byte [] Payload
        {
            get{ return payload; }
            set{ payload = value; }
        }	

        /// <summary>
        /// A null buffer throws on its Length. An empty one returns null at the first length check.
        /// </summary>
        public static RTCPXRPacket parse(byte [] rawData)
        {
            RTCPXRPacket rtcpxr = new RTCPXRPacket();
            int index=0;
            bool videortcpfound= false;
            int pt=0;
            int rawdatalength = 0;
            rawdatalength = rawData.Length;
            while(videortcpfound!=true)
            {
                if(!HasBytes(rawData, index, 1)) return null;
                // The three sections cover 5 bits, 1 bit, then 2 bits from the low end, so sect3
                // is bits 6 and 7, the version. Example: a first byte of 0x80 gives version 2, and
                // 0x40 gives 1, which is rejected.
                BitVector32 temp = new BitVector32((int)rawData[index]);
                BitVector32.Section sect1 = BitVector32.CreateSection(0x001f); 
                BitVector32.Section sect2 = BitVector32.CreateSection(0x0001, sect1);
                BitVector32.Section sect3 = BitVector32.CreateSection(0x0003, sect2);
                rtcpxr.version = (ushort)(temp[sect3]);
                if(rtcpxr.version != 2) return null;
                index++;
                if(!HasBytes(rawData, index, 1)) return null;
                // Stops on the packet-type byte of the first 207 packet. index is left on that
                // byte, and the code after the loop relies on this.
                pt= Convert.ToInt32(rawData[index]);
                if(pt==207) {
                    videortcpfound = true; 
                    break;
                }
                index++;
                // Any other packet is skipped using its 16-bit length in 32-bit words, so the next
                // packet begins at start + 4 + 4 × length. Example: a packet at 0 with length 6
                // moves index to 28. Running off the end without meeting a 207 packet returns null
                // at a check above.
                if(!HasBytes(rawData, index, 2)) return null;
                rtcpxr.blength = BigEndianBitsConverter.BigEndianBitsToUInt16(rawData,index);
                index = index + 2 + ((rtcpxr.blength) * 4);
            }
            rtcpxr.payloadType = pt;
            if(pt!=207) return null;
                // Moves from the packet-type byte to the XR length. The +6 then skips those two
                // length bytes and the four-byte sender SSRC, landing on the first report block.
                // The block loop then runs to the end of the whole buffer.
                index++;
                if(!HasBytes(rawData, index, 2)) return null;
                rtcpxr.blength = BigEndianBitsConverter.BigEndianBitsToUInt16(rawData,index);
                index = index + 6;
                bool donotreadnext= false;
                while(index < rawdatalength)
                {
                    donotreadnext = false;
                    // Each pass starts on a block-type byte and moves index past the block found
                    // there. BlockType is overwritten on every pass.
                    rtcpxr.blocktype = BigEndianBitsConverter.BigEndianBitsToUInt8(rawData,index);
                    index++;
                    if(rtcpxr.blocktype ==7) rtcpxr.voipmetricblock = true; // BT=7 VoIP metric block specific to VSLI.
                    if(rtcpxr.blocktype ==6) 
                    {
                        // A summary block needs 35 bytes after its type byte. The TTL/HL tail is
                        // checked separately.
                        if(!HasBytes(rawData, index, 35)) return null;
                        rtcpxr.summarrystatblock = true;
                        donotreadnext = true;
                        BitVector32 temp = new BitVector32((int)rawData[index]);
                        // Layout of the type-specific byte: 3 low bits reserved, then the 2-bit
                        // TTL/HL selector, then J, D, and L going toward the high bit.
                        BitVector32.Section sect1 = BitVector32.CreateSection(0x0007); 
                        BitVector32.Section sect2 = BitVector32.CreateSection(0x0003, sect1);
                        BitVector32.Section sect3 = BitVector32.CreateSection(0x0001, sect2);
                        BitVector32.Section sect4 = BitVector32.CreateSection(0x0001, sect3);
                        BitVector32.Section sect5 = BitVector32.CreateSection(0x0001, sect4);
                        rtcpxr.lflag = (temp[sect5]==0?false:true);
                        rtcpxr.dflag = (temp[sect4]==0?false:true);
                        rtcpxr.jflag = (temp[sect3]==0?false:true);
                        rtcpxr.thflag = (ushort)temp[sect2];
                        index++;
                        // After the type-specific byte come the 2-byte length and then 8 bytes of
                        // SSRC and begin/end sequence numbers, which are skipped. index advances
                        // by fixed offsets rather than by the length just read, so a summary block
                        // is always consumed as 40 bytes, type byte included.
                        rtcpxr.blength = BigEndianBitsConverter.BigEndianBitsToUInt16(rawData,index);
                        index = index +2;
                        index = index + 8;
                        // Each statistic's four bytes are skipped whether or not its flag is set,
                        // so later offsets never shift. A cleared flag leaves the field at its
                        // prior value, which is 0 on a fresh packet. The J flag governs all four
                        // jitter fields.
                        if(rtcpxr.lflag==true)
                        {
                            rtcpxr.lostpkts = BigEndianBitsConverter.BigEndianBitsToUInt32(rawData,index);
                        }
                        index = index +4;
                        if(rtcpxr.dflag==true)
                        {
                            rtcpxr.duppkts = BigEndianBitsConverter.BigEndianBitsToUInt32(rawData,index);
                        }
                        index = index+4;
                        if(rtcpxr.jflag==true)
                        {
                            rtcpxr.minjitter = BigEndianBitsConverter.BigEndianBitsToUInt32(rawData,index);					
                        }
                        index = index+4;
                        if(rtcpxr.jflag==true)
                        {
                            rtcpxr.maxjitter = BigEndianBitsConverter.BigEndianBitsToUInt32(rawData,index); 
                        }
                        index = index+4;
                        if(rtcpxr.jflag==true)
                        {
                            rtcpxr.meanjitter = BigEndianBitsConverter.BigEndianBitsToUInt32(rawData,index); 
                        }
                        index = index+4;
                        if(rtcpxr.jflag==true)
                        {
                            rtcpxr.devjitter = BigEndianBitsConverter.BigEndianBitsToUInt32(rawData,index); 
                        }
                        index = index+4;

                        // The four TTL/HL bytes are always in the block; a selector of 0 means
                        // they are skipped, not read.
                        if(0 != rtcpxr.thflag)
                        {
                            if(!HasBytes(rawData, index, 4)) return null;
                            // Each TTL/HL statistic is a single byte, unlike the four-byte fields
                            // above.
                            rtcpxr.minttlorhl = BigEndianBitsConverter.BigEndianBitsToUInt8(rawData,index);
                            index++;
                            rtcpxr.maxttlorhl = BigEndianBitsConverter.BigEndianBitsToUInt8(rawData,index);
                            index++;
                            rtcpxr.meanttlorhl = BigEndianBitsConverter.BigEndianBitsToUInt8(rawData,index);
                            index++;
                            rtcpxr.devttlorhl = BigEndianBitsConverter.BigEndianBitsToUInt8(rawData,index);
                            index++;
                        }
                        else
                        {
                            index = index + 4;
                        }
                    }
                    // Every block other than a summary block is skipped here. From the
                    // type-specific byte, index steps onto the length, past it, and past length ×
                    // 4 body bytes. Example: a block of length 8 occupies 4 + 32 = 36 bytes, so
                    // the next block starts 36 bytes after this block's type byte.
                    if(donotreadnext != true)
                    {
                        index++;
                        if(!HasBytes(rawData, index, 2)) return null;
                        rtcpxr.blength = BigEndianBitsConverter.BigEndianBitsToUInt16(rawData,index);
                        index = index +2;
                        index = index + (((rtcpxr.blength) * 4));
                    }
                }

                // The loop ends only once index reaches or passes the end. This check rejects a
                // last block whose declared length ran beyond the buffer.
                if(index > rawdatalength) return null;
                rtcpxr.payload = new byte[rawData.Length-index];
                Array.Copy(rawData, index ,rtcpxr.payload,0,(rawData.Length-index));
                return  rtcpxr;
        }

        /// <summary>
        /// True when count bytes starting at offset lie inside data. Subtracting count from Length,
        /// rather than adding it to offset, cannot overflow int. Example: with Length 10, offset 8
        /// and count 2 passes, while count 3 fails.
        /// </summary>
        private static bool HasBytes(byte [] data, int offset, int count)
        {
            return offset >= 0 && count >= 0 && offset <= data.Length - count;
        }
    }
}
