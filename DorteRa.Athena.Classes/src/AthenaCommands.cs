/*
 * Defines the enums shared by the message classes: command codes, burst timing, traffic direction,
 * protocol, status results, traffic modes and traffic-to-pause ratios.
 */
namespace DorteRa.Athena.Classes {
    public enum AthenaCommands {
        ThroughputTestV1 = 10000,
        PlaceCallV1 = 20000,
        SendSMSV1 = 20001,
    }

    /// <summary>
    /// Each timed member's value equals the number in its name; NotSet is 0, so an unassigned field
    /// of this type reads NotSet.
    /// </summary>
    public enum BurstEnum {
        NotSet = 0,
        _1000ms = 1000,
        _500ms = 500,
        _200ms = 200,
        _100ms = 100,
    }

    public enum DirectionEnum {
        Uplink,
        Downlink,
        BiDirectional
    }

    public enum ProtocolEnum {
        UDP,
        TCP
    }

    /// <summary>
    /// Named failure codes are all negative and progress states positive; Unknown is 0, which is
    /// what an unassigned Status field holds.
    /// </summary>
    public enum StatusEnum {
        UnknownCommand = -1000,
        DeviceNotAttached = -999,
        IdNotSet = -998,
        DeviceBusy = -997,
        NotImplemented = -996,
        Error = -1,
        Unknown = 0,
        InProgress = 1,
        Running = 2,
        Complete = 3,
        Aborted = 4,
        AbortPending = 5,
        Pending = 6,
    }

    public enum TrafficEnum {
        Fixed,
        Maximum,
        IPERF,
        Burst,
    }

    /// <summary>
    /// Values double from 1 to 8, matching the second figure in each name; NotSet is 0.
    /// </summary>
    public enum TrafficRationEnum {
        NotSet = 0,
        OneToOne = 1,
        OneToTwo = 2,
        OneToFour = 4,
        OneToEight = 8,
    }
}
