/*
 * Describes a packet record by its name, log file extension, timestamp and uplink flag.
 */
using System;

namespace DLTestCaseSteps.DTO
{
    public interface IPacketInfo
    {
        string PacketInfoName { get; }
        string PacketLogFileExt{get;}
        DateTime TimeStamp { get; set; }
        bool IsUplink{get;set;}
    }
}
