/*
 * Holds GTP packet records, each a timestamp and a TEID, grouped by GTPLog into separate uplink
 * and downlink lists.
 */
using System;
using System.Collections.Generic;
using DLTestCaseSteps.Util;
using Microsoft.Win32;
using System.Xml.Serialization;

namespace DLTestCaseSteps.DTO
{
    public class GTPInfo
    {
        public DateTime TimeStamp
        {
            get { return timeStamp; }
            set { timeStamp = value; }
        }
        /// <summary>
        /// DateTime.MinValue marks a record whose time was never set.
        /// </summary>
        private DateTime timeStamp = DateTime.MinValue;

        public uint TEID
        {
            get { return tEID; }
            set { tEID = value; }
        }
        private uint tEID = 0;
    }

    public class GTPLog
    {
        public List<GTPInfo> UplinkPacketList
        {
            get { return uplinkPacketList; }
            set { uplinkPacketList = value; }
        }
        /// <summary>
        /// Both lists start empty rather than null, so callers can add without creating them.
        /// </summary>
        private List<GTPInfo> uplinkPacketList = new List<GTPInfo>();

        public List<GTPInfo> DownlinkPacketList
        {
            get { return downlinkPacketList; }
            set { downlinkPacketList = value; }
        }
        private List<GTPInfo> downlinkPacketList = new List<GTPInfo>();

    }
}
