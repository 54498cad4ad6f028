/*
 * Holds one timestamped note as a data contract; TimeStamp starts as an empty string, while
 * Description stays null until it is assigned.
 */
using System;
using System.Runtime.Serialization;

namespace DLTestCaseSteps.DTO
{
    [Serializable]
    [DataContract]
    public class Annotation
    {
        private string timeStamp = "";
        private string description;

        [DataMember]
        public string TimeStamp { get { return timeStamp; } set { timeStamp = value; } }
        [DataMember]
        public string Description { get { return description; } set { description = value; } }
    }
}
