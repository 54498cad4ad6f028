/*
 * Holds per-packet RTP timing records, each carrying one timestamp. It also keeps a log that
 * separates these records into an uplink list and a downlink list.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

namespace DevelopmentLibraryServices.SS.Network.RTPUtil
{
    internal class RTPInfo
    {
        //Indicates the system time at which packet was transmitted or received
        internal DateTime TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }
        /// <summary>
        /// Stays DateTime.MinValue until the TimeStamp setter is called.
        /// </summary>
        private DateTime timeStamp = DateTime.MinValue;

        public RTPInfo()
        {
            // EMPTY
        }
    }

    internal class RTPLog
    {
        internal List<RTPInfo> UplinkPacketList
        {
            get { return uplinkPacketList; }
            set { uplinkPacketList = value; }
        }
        /// <summary>
        /// Both lists start empty, and their setters replace the whole list rather than adding to
        /// it.
        /// </summary>
        private List<RTPInfo> uplinkPacketList = new List<RTPInfo>();

        internal List<RTPInfo> DownlinkPacketList
        {
            get { return downlinkPacketList; }
            set { downlinkPacketList = value; }
        }
        private List<RTPInfo> downlinkPacketList = new List<RTPInfo>();

        public RTPLog()
        {
            // EMPTY
        }
    }
}
