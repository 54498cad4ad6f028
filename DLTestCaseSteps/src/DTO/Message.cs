/*
 * Records one observed message as a serializable data contract: its name and its timestamp, both
 * starting as empty strings rather than null.
 */
using System;
using System.Runtime.Serialization;

namespace DLTestCaseSteps.DTO
{
    [Serializable]
    [DataContract]
    public class Message
    {
        private string timeStamp = "";
        private string messageName = "";

        [DataMember]
        public string TimeStamp { get { return timeStamp; } set { timeStamp = value; } }
        [DataMember]
        public string MessageName { get { return messageName; } set { messageName = value; } }
    }
}
