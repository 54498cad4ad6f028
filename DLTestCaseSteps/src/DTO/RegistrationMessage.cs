/*
 * Records one registration message as a serializable data contract. Timestamp, name and
 * description start as empty strings, and SessionInit reads true until something sets it false.
 */
using System;
using System.Runtime.Serialization;

namespace DLTestCaseSteps.DTO
{
    [Serializable]
    [DataContract]
    public class RegistrationMessage
    {
        private string timeStamp = "";
        private string messageName = "";
        private bool sessionInit = true;
        private string description = "";

        [DataMember]
        public string TimeStamp { get { return timeStamp; } set { timeStamp = value; } }
        [DataMember]
        public string MessageName { get { return messageName; } set { messageName = value; } }
        [DataMember]
        public bool SessionInit { get { return sessionInit; } set { sessionInit = value; } }
        [DataMember]
        public string Description { get { return description; } set { description = value; } }
    }
}
