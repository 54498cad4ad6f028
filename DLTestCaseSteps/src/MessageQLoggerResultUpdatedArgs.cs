/*
 * Event payload from the message logger. ConfigureLayer3MessageTimelineChart.OnMessage
 * deserializes SerializedMessageList as an XML List<InternalMessage>, which is the logger's full
 * message list at that moment.
 */
namespace DLTestCaseSteps
{
    using SharpPcap.LibPcap;
    using System;
    using System.Runtime.CompilerServices;

    public class MessageQLoggerResultUpdatedArgs : EventArgs
    {
        private string m_resultPath;
        private string m_serializedMessageList;

        public string ResultPath
        {
            get { return m_resultPath; }
            set { m_resultPath = value; }
        }

        public string SerializedMessageList
        {
            get { return m_serializedMessageList; }
            set { m_serializedMessageList = value; }
        }

        public MessageQLoggerResultUpdatedArgs(string resultPath, string serializedMessageList)
        {
            m_resultPath = resultPath;
            m_serializedMessageList = serializedMessageList;
        }
    }
}
