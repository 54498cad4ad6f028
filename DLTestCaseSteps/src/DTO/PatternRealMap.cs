using System;
using System.Runtime.Serialization;

namespace DLTestCaseSteps.DTO
{
    /// <summary>
    /// Pairs one message pattern row with the message matched for it, and the timing check made
    /// between it and the match before.
    /// </summary>
    [Serializable]
    [DataContract]
    public class PatternRealMap
    {
        [DataMember]
        public MessagePatternRow PatternRow { get; set; }
        [DataMember]
        public InternalMessage RealRow { get; set; }
        [DataMember]
        public bool TimerVerified { get; set; }
        [DataMember]
        public double RealTimeInterval { get; set; }
        [DataMember]
        public double ExpectedTimeInterval { get; set; }
    }
}
