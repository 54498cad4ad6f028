/*
 * Adds source and destination IP addresses and ports to the base packet record, which the ESP and
 * SIP records build on.
 */
using System;

namespace DLTestCaseSteps.DTO
{
    public class EthernetInfo : PacketInfo
    {
        /// <summary>
        /// Addresses start as empty strings and ports as 0, so unset endpoints read as those
        /// values, not null.
        /// </summary>
        private string srcIPAddress = String.Empty;
        private int srcPort = 0;
        private string destIPAddress = String.Empty;
        private int destPort = 0;

        public string SourceIPAddress
        {
            get { return srcIPAddress; }
            set { srcIPAddress = value; }
        }

        public int SourcePort
        {
            get { return srcPort; }
            set { srcPort = value; }
        }

        public string DestinationIPAddress
        {
            get { return destIPAddress; }
            set { destIPAddress = value; }
        }

        public int DestinationPort
        {
            get { return destPort; }
            set { destPort = value; }
        }
    }
}
