/*
 * Bundles four chart result lists as one serializable data contract: retry counts, annotations,
 * messages and registration messages, each paired with its own dirty flag. Every list starts empty
 * and every flag starts false.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DLTestCaseSteps.DTO
{
    [Serializable]
    [DataContract]
    public class ChartResult
    {
        private List<RetryCount> retryCountList = new List<RetryCount>();
        /// <summary>
        /// Each dirty flag is an independent field. Adding to a list or replacing it never sets the
        /// matching flag, so whoever fills a list must raise that flag itself.
        /// </summary>
        private bool isRetryCountListDirty = false;
        private List<Annotation> annotationList = new List<Annotation>();
        private bool isAnnotationListDirty = false;
        private List<Message> messageList = new List<Message>();
        private bool isMessageListDirty = false;
        private List<RegistrationMessage> registrationMessageList = new List<RegistrationMessage>();
        private bool isRegistrationMessageDirty = false;

        [DataMember]
        public List<RetryCount> RetryCountList { get { return retryCountList; } set { retryCountList = value; } }
        [DataMember]
        public bool IsRetryCountListDirty { get { return isRetryCountListDirty; } set { isRetryCountListDirty = value; } }
        [DataMember]
        public List<Annotation> AnnotationList { get { return annotationList; } set { annotationList = value; } }
        [DataMember]
        public bool IsAnnotationListDirty { get { return isAnnotationListDirty; } set { isAnnotationListDirty = value; } }
        [DataMember]
        public List<Message> MessageList { get { return messageList; } set { messageList = value; } }
        [DataMember]
        public bool IsMessageListDirty { get { return isMessageListDirty; } set { isMessageListDirty = value; } }
        [DataMember]
        public List<RegistrationMessage> RegistrationMessageList { get { return registrationMessageList; } set { registrationMessageList = value; } }
        [DataMember]
        public bool IsRegistrationMessageDirty { get { return isRegistrationMessageDirty; } set { isRegistrationMessageDirty = value; } }
    }
}
