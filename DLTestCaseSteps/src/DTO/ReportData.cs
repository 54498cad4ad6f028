/*
 * Plain data-transfer types that hold a query step's results, with QueryResultList as the root
 * that owns lists of the other three types. Every type carries both Serializable and DataContract,
 * and every property is marked DataMember. DataContractSerializer therefore writes the properties,
 * while formatters that honor Serializable write the backing fields. Setters store values and list
 * references exactly as given, with no validation or copying. QueryResultList can nest inside
 * itself through TimerIndexSubQueryResultListMap, so a result tree of any depth can be stored.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DLTestCaseSteps.DTO;
using System.Runtime.Serialization;

namespace DLTestCaseSteps.DTO
{ 
    /// <summary>
    /// Pairs one CounterRow with the InternalMessage entries gathered for it.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CounterMap
    {
        private CounterRow patternRow = null;
        /// <summary>
        /// Field initializers run only for objects built with new. DataContractSerializer does not
        /// call constructors or initializers, so a member missing from the serialized data comes
        /// back null rather than as an empty list.
        /// </summary>
        private List<InternalMessage> realRowList = new List<InternalMessage>();

        [DataMember]
        public CounterRow PatternRow
        {
            get { return patternRow; }
            set { patternRow = value; }
        }
        [DataMember]
        public List<InternalMessage> RealRowList
        {
            get { return realRowList; }
            set { realRowList = value; }
        }
    }

    /// <summary>
    /// Same shape as CounterMap, but keyed by a MessagePatternRow instead of a CounterRow.
    /// </summary>
    [Serializable]
    [DataContract]
    public class MessageCountMap
    {
        private MessagePatternRow messagePatternRow = null;


        private List<InternalMessage> messageList = new List<InternalMessage>();

        [DataMember]
        public MessagePatternRow MessagePatternRow
        {
            get { return messagePatternRow; }
            set { messagePatternRow = value; }
        }

        [DataMember]
        public List<InternalMessage> MessageList
        {
            get { return messageList; }
            set { messageList = value; }
        }

    }

    /// <summary>
    /// Links an integer Index to a nested QueryResultList, which is how one result list holds
    /// sub-results. Index starts at 0 and SubQueryResultList starts at null.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TimerIndexSubQueryResultListMap
    {
        private int index = 0;
        private QueryResultList subQueryResultList = null;

        [DataMember]
        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        [DataMember]
        public QueryResultList SubQueryResultList
        {
            get { return subQueryResultList; }
            set { subQueryResultList = value; }
        }
    }

    /// <summary>
    /// Serializable class that saves the query result info.
    /// </summary>
    [Serializable]
    [DataContract]
    public class QueryResultList
    {
        /// <summary>
        /// Reads as "NoName" until set. A null passed to the setter is stored as is.
        /// </summary>
        private string stepName="NoName";
        private QueryConfiguration queryConfiguration = new QueryConfiguration();
        /// <summary>
        /// MessagePatternRowList and LoggingMessageList start null while the other lists start
        /// empty, so readers must null-check these two before iterating.
        /// </summary>
        private List<MessagePatternRow> messagePatternRow = null;
        private List<InternalMessage> loggingMessageList = null;
        private List<PatternRealMap> matchListMap = new List<PatternRealMap>();
        private List<CounterMap> counterMapList = new List<CounterMap>();
        private List<MessageCountMap> messageCountMapList = new List<MessageCountMap>();
        private List<TimerIndexSubQueryResultListMap> subQueryResultListMap = new List<TimerIndexSubQueryResultListMap>();

        [DataMember]
        public string StepName
        {
            get 
            { 
                return stepName; 
            }
            set 
            { 
                stepName = value;
            }
        }

        [DataMember]
        public QueryConfiguration QueryConfiguration
        {
            get { return queryConfiguration; }
            set { queryConfiguration = value; }
        }
        [DataMember]
        public List<MessagePatternRow> MessagePatternRowList
        {
            get { return messagePatternRow; }
            set { messagePatternRow = value; }
        }
        [DataMember]
        public List<InternalMessage> LoggingMessageList
        {
            get { return loggingMessageList; }
            set { loggingMessageList = value; }
        }
        [DataMember]
        public List<PatternRealMap> MatchListMap
        {
            get { return matchListMap; }
            set { matchListMap = value; }
        }
        [DataMember]
        public List<CounterMap> CounterMapList
        {
            get { return counterMapList; }
            set { counterMapList = value; }
        }
        [DataMember]
        public List<MessageCountMap> MessageCountMapList
        {
            get { return messageCountMapList; }
            set { messageCountMapList = value; }
        }

        [DataMember]
        public List<TimerIndexSubQueryResultListMap> SubQueryResultListMap
        {
            get { return subQueryResultListMap; }
            set { subQueryResultListMap = value; }
        }
    }


}
