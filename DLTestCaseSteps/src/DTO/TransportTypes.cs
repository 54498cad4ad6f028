using PacketDotNet;
using SharpPcap;

namespace DLTestCaseSteps.DTO
{
    /// <summary>
    /// TCPP Packet Info
    /// </summary>
    public class TCPPacketInfo : EthernetInfo
    {

    }

    /// <summary>
    /// UDPP Packet Info
    /// </summary>
    public class UDPPacketInfo : EthernetInfo
    {

    }
}
