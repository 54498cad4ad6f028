/*
 * Holds seven attributes of one captured packet (time stamp, non-silent flag, size, RTP payload
 * type, codec mode request, frame field and frame type) as plain get/set properties, with no
 * validation or logic linking them.
 */
using System;

namespace DLTestCaseSteps.DTO
{
    public class VoiceInfo
    {
        /// <summary>
        /// The time stamp starts at DateTime.MinValue and every other field starts at false or 0,
        /// so an unassigned value reads the same as a real 0 or false.
        /// </summary>
        private DateTime timeStamp = DateTime.MinValue;
        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }

        private bool isNonSilent = false;
        public bool IsNonSilent
        {
            get { return isNonSilent; }
            set { isNonSilent = value; }
        }

        private int packetSize = 0;
        public int PacketSize
        {
            get { return packetSize; }
            set { packetSize = value; }
        }

        private int rTPPayloadType = 0;
        public int RTPPayloadType
        {
            get { return rTPPayloadType; }
            set { rTPPayloadType = value; }
        }

        private int codecModeRequest = 0;
        public int CodecModeRequest
        {
            get { return codecModeRequest; }
            set { codecModeRequest = value; }
        }

        private int frameField = 0;
        public int FrameField
        {
            get { return frameField; }
            set { frameField = value; }
        }

        private int frameType = 0;
        public int FrameType
        {
            get { return frameType; }
            set { frameType = value; }
        }
    }
}
