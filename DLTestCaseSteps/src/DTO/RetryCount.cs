/*
 * Pairs a message name with a count as a serializable data contract; the name starts empty and the
 * count starts at zero.
 */
using System;
using System.Runtime.Serialization;

namespace DLTestCaseSteps.DTO
{
    [Serializable]
    [DataContract]
    public class RetryCount
    {
        private string messageName = "";
        private int count = 0;

        [DataMember]
        public string MessageName { get { return messageName; } set { messageName = value; } }
        [DataMember]
        public int Count { get { return count; } set { count = value; } }
    }
}
