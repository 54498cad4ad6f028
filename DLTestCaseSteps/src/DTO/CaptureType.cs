/*
 * Enumerates two capture kinds, Local and Remote.
 */
using PacketDotNet;
using PacketDotNet.Utils;
using SharpPcap;
using System.Net.Sockets;
using System.Xml.Serialization;

namespace DLTestCaseSteps.DTO
{
    public enum CaptureType { Local, Remote }
}
