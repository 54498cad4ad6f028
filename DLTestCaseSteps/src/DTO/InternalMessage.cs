/*
 * A logged message record with five free-text fields, marked for both [Serializable] and
 * DataContract serialization. Timestamps stay strings and are parsed only when two messages are
 * compared. This lets a List<InternalMessage> be sorted by time through the default comparer
 * without any converted copy.
 */
using System;
using System.Runtime.Serialization;



namespace DLTestCaseSteps.DTO
{
    [Serializable]
    [DataContract]
    public class InternalMessage: IComparable<InternalMessage>
    {
        private string m_Timestamp;
        private string m_MsgType;
        private string m_Technology;
        private string m_Direction;
        private string m_Detail;

        /// <summary>
        /// Needed by serializers that build the object empty and then set each DataMember property.
        /// </summary>
        public InternalMessage()
        {

        }

        public InternalMessage(string timestamp, string msgType, string technology, string direction, string detail) 
        {
            m_Timestamp = timestamp;
            m_MsgType = msgType;
            m_Technology = technology;
            m_Direction = direction;
            m_Detail = detail;
        }

        [DataMember]
        public string Timestamp
        {
            get { return m_Timestamp; }
            set { m_Timestamp = value; }
        }

        [DataMember]
        public string MessageType
        {
            get { return m_MsgType;}
            set { m_MsgType = value;}
        }

        [DataMember]
        public string Direction
        {
            get { return m_Direction; }
            set { m_Direction = value; }
        }

        [DataMember]
        public string Technology
        {
            get { return m_Technology; }
            set { m_Technology = value; }
        }

        [DataMember]
        public string Detail
        {
            get { return m_Detail; }
            set { m_Detail = value; }
        }

        #region IComparable<InternalMessage> Members

        /// <summary>
        /// Orders by parsed timestamp. If this message's timestamp cannot be parsed it sorts first
        /// (-1), unless the other message's cannot be parsed either, in which case they are equal (0).
        /// Otherwise an unparsable other sorts first (1).
        /// </summary>
        int IComparable<InternalMessage>.CompareTo(InternalMessage other)
        {
            // y is only assigned on paths that reach the final compare or inside TryParse, so a
            // plain declaration is enough.
            DateTime x;
            DateTime y;
            
            try
            {
                // Parse throws on null or badly formed text, and both cases land in the catch.
                x = DateTime.Parse(this.Timestamp);
            }
            catch (Exception)
            {
                // TryParse avoids a second exception here. For example, "n/a" compared against a
                // parsable timestamp gives -1, so it sorts before it.
                return DateTime.TryParse(other.Timestamp, out y) ? -1 : 0;
            }

            try
            {
                y = DateTime.Parse(other.Timestamp);
            }
            catch (Exception)
            {
                return 1;
            }

            // Both parsed: ordinary chronological order, earlier first.
            return x.CompareTo(y);
        }

        #endregion
    }
}
