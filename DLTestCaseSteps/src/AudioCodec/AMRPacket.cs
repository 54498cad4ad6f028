using System.IO;
using System;
using DLTestCaseSteps.Util;
using System.Collections.Specialized;

namespace DLTestCaseSteps.AudioCodec
{
    //AMR File Format
    //AMR Packet Structure
    //   0 1 2 3 4 5 6 7 8 9 0 1 2 3 4 5 6 7 8 9 0 1 2 3 4 5 6 7 8 9 0 1
    //  +-+-+-+-+-+-+-+-+
    //  |P|   TT    |Q|F|
    //  +-+-+-+-+-+-+-+-+
    //  |     Payload Frame   ....
    //  +-+-+-+-+-+-+-+-+

    /*
    RTP payload for Narrowband AMR or AMR-WB shall use the general
      payload format described in Section 4.1. Figure 3.3 shows the format of
      the octet-aligned mode payload structure for a single channel. As a
      special case, a comfort noise (CN) frame may be included following
      the speech frames, which is described in Section 4.5.

      The payload contains a 4-bit Codec Mode Request (CMR) field, one or
      more payload data frames with each frame including a 4-bit frame
      type index and one or more coded speech blocks, and optional padding
      bits to reach byte-alignment.

       0 1 2 3 4 5 6 7
      +-+-+-+-+-+-+-+-+
      | CMR |R|R|R|  Ft |
      +-+-+-+-+-+-+-+-+
      |   Speech data   ....
      +-+-+-+-+-+-+-+-+
      :... ... ... ... :
      +-+-+-+-+-+-+-+-+
      |   Speech data   ....
      +-+-+-+-+-+-+-+-+
      : Padding         :
      +-+-+-+-+-+-+-+-+

                       Figure 3.3: Octet-aligned mode payload structure

       CMR
      : 4 bits.  Codec Mode Request.  It requests a codec mode to the
        sender and indicates the desired mode for audio encoding.  If it
         contains a non-valid value or a value that is not in use, the
         receiver can override it and request a mode for redundancy.  The
         sender MUST ignore this field.

       R
        Reserved.  These bits SHOULD be set to zero by the sender and
        SHOULD be ignored by the receiver.

       F bit (one bit)
         F indicates whether another speech frame block follows in this
         packet or not.  If another frame-block follows, F is set to 1;
         otherwise it is set to zero, indicating that this frame block is
         the last in the packet.

       FT (four bits)
         Frame Type index indicates the compact frame type of the
         subsequent speech block.

       Q bit (one bit)
         Q indicates the quality of the frame.
         0: poor frame indicates that the frame contains severe bit
         errors.
         1: good frame indicates that there are no errors in the frame

    Refer RFC4867
     */

    public class AMRPacket
    {
        /*FOR OCTET ALIGNED*/
        private ushort codecModeRequest = 0;
        private ushort reserved = 0;
        private ushort fbit = 0;

        /*FOR BANDWIDTH EFFICENT*/
        private ushort frameType = 15;  //FT[0-7]	=15 NoData
        /// <summary>
        /// Until parsed, a packet reads as frame type 15 with quality bit 1.
        /// </summary>
        private ushort qualityBit = 1;	//Q=0 Frame type quality indicator is bad=Transmission error

        /// <summary>
        /// Stays empty, never null, when an octet-aligned packet carries only its two header bytes.
        /// </summary>
        private byte[] payloadData = new byte[0];

        /// <summary>
        /// The payload contains a 4-bit Codec Mode Request (CMR) field, one or more payload data frames with each frame consisting of a 4-bit frame type field and one or more encoded speech blocks.  
        /// </summary>
        public ushort CodecModeRequest
        {
            set
            {
                codecModeRequest = value;
            }
            get
            {
                return codecModeRequest;
            }
        }
        /// <summary>
        /// Reserved bits are inserted between the CMR field and the frame data. These bits should be set to zero by the sender and ignored by the receiver. 
        /// If frame data follows immediately, the F bit must be set to 0. If another frame block follows, the R bits are inserted, and followed by a one bit F indicating that another speech frame block follows. 
        /// When all the speech frame blocks are transferred, one more R bit is transferred and this bit may be followed by padding bits to reach octet alignment. Appendix A.3.3 gives an example payload structure.
        /// </summary>
        public ushort Reserved
        {
            set
            {
                reserved = value;
            }
            get
            {
                return reserved;
            }
        }
        /// <summary>
        /// Indicates whether the speech block is error free or contains severe bit errors.
        /// </summary>
        public ushort Fbit
        {
            set
            {
                fbit = value;
            }
            get
            {
                return fbit;
            }
        }
        /// <summary>
        /// The frame type index field indicates the compact frame type of the subsequent speech blocks.  When operating in octet-aligned mode, the codec mode for speech and SID parameters are signaled in identical manner.
        /// </summary>
        public ushort FrameType
        {
            set
            {
                frameType = value;
            }
            get
            {
                return frameType;
            }
        }
        /// <summary>
        /// The frame type index field indicates the compact frame type of the subsequent speech blocks. When operating in octet-aligned mode, the codec mode for speech and SID parameters are signaled in identical manner.
        /// Each frame may receive a quality indicator classification shown in Table 2.1. These bits are intended to provide some information about the quality of the speech frame. If any such information is available in the decoder, it my use it in the decoding process.
        /// </summary>
        public ushort QualityBit
        {
            set
            {
                qualityBit = value;
            }
            get
            {
                return qualityBit;
            }
        }
        /// <summary>
        /// The speech data consists of one or more speech blocks, each usually including one speech frame providing information about the corresponding 20 ms segment of speech.  There may be aggregate payloads consisting of more than one speech block. The length of each speech block can be determined from the FT field.
        /// </summary>
        public byte[] PayloadData
        {
            set
            {
                payloadData = value;
            }
            get
            {
                return payloadData;
            }
        }

        /// <summary>
        /// Parses AMR Packet and returns an AMRPacket Object
        /// </summary>
        /// <param name="rawData">The Raw data to parse</param>
        /// <param name="isBandwidthEfficientMode">Set It to true If the packet is using BandwidthEfficient Payload Format</param>
        public static AMRPacket parse(byte[] rawData, bool isBandwidthEfficientMode)
        {
            // Shorter input returns null. A null array throws here, outside the try.
            if (rawData.Length < 2)
            {
                return null;
            }
            AMRPacket amrPacket = new AMRPacket();
            // Counts header bytes consumed in octet-aligned mode; it ends at 2, where the payload
            // starts.
            int i = 0;
            try
            {

                BitVector32 b32;
                BitVector32.Section reservedSection;
                BitVector32.Section codecModeRequestSection;

                BitVector32.Section payloadHeadSection;
                BitVector32.Section qualityBitSection;
                BitVector32.Section frameTypeSection;
                BitVector32.Section fBitSection;

                b32 = new BitVector32(rawData[i]);
                // BitVector32 sections start at the least significant bit, so this section is the
                // low nibble of byte 0 and CMR is the high nibble. In bandwidth-efficient mode
                // this low nibble holds F and the top three FT bits.
                reservedSection = BitVector32.CreateSection(0x0f);
                codecModeRequestSection = BitVector32.CreateSection(0x0f, reservedSection);
                amrPacket.Reserved = (ushort)b32[reservedSection];
                amrPacket.CodecModeRequest = (ushort)b32[codecModeRequestSection];

                if (isBandwidthEfficientMode)
                {
                    // The first 16 bits are read as one big-endian value, laid out from the top as
                    // CMR(4), F(1), FT(4), Q(1) and 6 speech bits. Example: bytes 0xF3 0xC5 give
                    // CMR 15, F 0, FT 7, Q 1 and speech bits of value 5.
                    b32 = new BitVector32((rawData[0] << 8) | rawData[1]);
                    payloadHeadSection = BitVector32.CreateSection(0x3f);
                    qualityBitSection = BitVector32.CreateSection(0x01, payloadHeadSection);
                    frameTypeSection = BitVector32.CreateSection(0x0f, qualityBitSection);
                    fBitSection = BitVector32.CreateSection(0x01, frameTypeSection);
                    amrPacket.QualityBit = (ushort)b32[qualityBitSection];
                    amrPacket.FrameType = (ushort)b32[frameTypeSection];
                    amrPacket.Fbit = (ushort)b32[fBitSection];
                    //get the first payload
                    amrPacket.PayloadData = new byte[rawData.Length - 1];
                    Array.Copy(rawData, 1, amrPacket.PayloadData, 0, rawData.Length - 1);
                    // The first payload byte is replaced by the 6 speech bits from byte 1,
                    // right-aligned. The bytes after it are copied from index 2 without shifting.
                    amrPacket.PayloadData[0] = (byte)b32[payloadHeadSection];
                }
                else
                {
                    i++;
                    // Byte 1 is the table-of-contents entry, read from the low end as two padding
                    // bits, then Q, then FT, then F. Example: 0x3C gives F 0, FT 7, Q 1.
                    b32 = new BitVector32(rawData[1]);
                    reservedSection = BitVector32.CreateSection(0x03);
                    qualityBitSection = BitVector32.CreateSection(0x01, reservedSection);
                    frameTypeSection = BitVector32.CreateSection(0x0f, qualityBitSection);
                    fBitSection = BitVector32.CreateSection(0x01, frameTypeSection);
                    amrPacket.QualityBit = (ushort)b32[qualityBitSection];
                    amrPacket.FrameType = (ushort)b32[frameTypeSection];
                    amrPacket.Fbit = (ushort)b32[fBitSection];
                    i++;
                    //now copy the payload
                    if(rawData.Length > i) 
                    { 
                        // Only the first entry is decoded. When Fbit is 1, later entries remain at
                        // the start of PayloadData.
                        amrPacket.PayloadData = new byte[rawData.Length - i];
                        Array.Copy(rawData, i, amrPacket.PayloadData, 0, rawData.Length - i);
                    }

                }

                
                return amrPacket;
            }
            catch
            {
                // Any exception during parsing yields null, the same as short input.
                return null;
            }
        }
       
    }
}
