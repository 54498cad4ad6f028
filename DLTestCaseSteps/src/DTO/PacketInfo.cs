/*
 * Base packet record holding a timestamp and a direction flag. Subclasses override the two virtual
 * names, which PacketLog reads from a new instance to name its log folder, file and extension.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace DLTestCaseSteps.DTO
{
    public class PacketInfo : IPacketInfo
    {
        /// <summary>
        /// DateTime.MinValue marks a packet whose time was never set.
        /// </summary>
        private DateTime packetTimeStamp = DateTime.MinValue;
        private bool isUplink = false;

        public virtual string PacketInfoName
        {
            get { return "Packet"; }
        }

        public virtual string PacketLogFileExt
        {
            get { return ".log"; }
        }

        public DateTime TimeStamp
        {
            get { return packetTimeStamp; }
            set { packetTimeStamp = value; }
        }

        /// <summary>
        /// Direction flag, excluded from serialization
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        public bool IsUplink
        {
            get { return isUplink; }
            set { isUplink = value; }
        }
    }
}
