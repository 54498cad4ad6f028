using System.Collections.Generic;

namespace DLTestCaseSteps.DTO
{
    /// <summary>
    /// This class holds VoiceLog(VQI) Packet Information in List.
    /// </summary>
    public class VoiceLog
    {
        
        /// <summary>
        /// Created empty, so a call with no captured voice packets gives an empty list, not null.
        /// </summary>
        private List<VoiceInfo> uplinkPacketList = new List<VoiceInfo>();
        /// <summary>
        /// Containing List of UplinkPacket Information.
        /// </summary>
        public List<VoiceInfo> UplinkPacketList
        {
            get { return uplinkPacketList; }
            // Assigning replaces the list itself, and a null assigned here is kept as is.
            set { uplinkPacketList = value; }
        }

        private List<VoiceInfo> downlinkPacketList = new List<VoiceInfo>();
        /// <summary>
        /// Containing List of DownlinkPacket Information.
        /// </summary>
        public List<VoiceInfo> DownlinkPacketList
        {
            get { return downlinkPacketList; }
            set { downlinkPacketList = value; }
        }

    }
}
