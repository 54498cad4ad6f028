/*
 * SIP message record built on the ESP record: message type, method, URI, status and raw message
 * text, plus an instance id and a server number kept out of serialization.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace DLTestCaseSteps.DTO
{
    public class SIPInfo : ESPInfo
    {
        public enum SIPMessageType { Request, Response };

        /// <summary>
        /// Request or Response
        /// </summary>
        private SIPMessageType messageType = SIPMessageType.Request;
        private string sipMethod = String.Empty;
        private string sipURI = String.Empty;
        private string sipStatus = String.Empty;
        /// <summary>
        /// InstanceID starts at 0 and ServerNum at 1; both are excluded from serialization, so
        /// deserialized entries return to these defaults.
        /// </summary>
        private int instanceId = 0;
        private int serverNum = 1;
        /// <summary>
        /// Unlike the other strings, this one has no initializer, so Message reads null until set.
        /// </summary>
        private string message;
        private System.Collections.ArrayList segments;

        /// <summary>
        /// This name drives the PacketLog defaults: folder "SIPLog" and file "SIP".
        /// </summary>
        public override string PacketInfoName
        {
            get { return "SIP"; }
        }

        public SIPMessageType MessageType
        {
            get { return messageType; }
            set { messageType = value; }
        }

        /// <summary>
        /// INVITE, BYE, ACK, etc. for request, null for response
        /// </summary>
        public string Method
        {
            get { return sipMethod; }
            set { sipMethod = value; }
        }

        public string URI
        {
            get { return sipURI; }
            set { sipURI = value; }
        }

        public string Status
        {
            get { return sipStatus; }
            set { sipStatus = value; }
        }

        /// <summary>
        /// Instance ID for Miroria SIP Server
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        internal int InstanceID
        {
            get { return instanceId; }
            set { instanceId = value; }
        }

        /// <summary>
        /// SIP Server number for Miroria SIP Server
        /// </summary>
        [XmlIgnore]
        [IgnoreDataMember]
        internal int ServerNum
        {
            get { return serverNum; }
            set { serverNum = value; }
        }

        public string Message
        {
            get { return message; }
            set { message = value; }
        }
    }
}
