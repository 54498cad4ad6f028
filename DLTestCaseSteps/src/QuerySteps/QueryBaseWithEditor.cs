/*
 * Query test step that checks logged messages against counters and message patterns described in
 * XML step content. QueryStepWithEditorBase holds the raw XML, trimmed to its outer angle
 * brackets, and offers a grid-editor entry. QueryLayer3MessageLogging.Query resets its state, then
 * deserializes the content and loads the message log from the test case result folder. It runs the
 * shared static QueryAlgorithm, appends the result to an XML history file, and finally reports
 * pass or fail. Error, Done and LastTimeStamp expose the outcome of the last Query call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using DLTestCaseSteps.Util;
using DLTestCaseSteps.Interfaces;
using DLTestCase;

namespace DLTestCaseSteps.QuerySteps
{
    public abstract class QueryStepWithEditorBase : CQuery, IEditableStep
    {
        private string queryEditor = "Edit Query Step...";
        private string content = "";

        protected QueryStepWithEditorBase()
        {

        }

        /// <summary>
        /// Shown in the property grid only as a launcher for StepTypeEditor. The setter discards
        /// any value, so the label always reads the fixed text.
        /// </summary>
        [Category("Editor"), Description("Query Editor"),
        Editor(typeof(StepTypeEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [XmlIgnore]
        public string QueryEditor
        {
            get
            {
                return queryEditor;
            }

            set
            {
                
            }
        }

        [Browsable(false)]
        public string StepContent
        {
            get { return content; }
            // Cuts the text to the span from the first '<' to the last '>', so "junk<a>x</a>tail"
            // is stored as "<a>x</a>". Text lacking either bracket is kept whole, and null is
            // stored as null.
            set 
            { 
                if (value != null)
                {
                    int start = value.IndexOf('<');
                    int end = value.LastIndexOf('>');
                    if (start != -1 && end != -1)
                        value = value.Substring(start, end - start + 1);
                }
                content = value; 
            }
        }

        [Browsable(false)]
        public virtual IEditorForm CreateEditorForm()
        {
            return null;
        }

    }

    public class QueryLayer3MessageLogging : QueryStepWithEditorBase
    {
        private QueryAlgorithm.QueryCriterion m_QueryCriterion;
        private string m_QueryResults;
        /// <summary>
        /// Leading backslash because it is appended directly to TCRef.ResultFolder.
        /// </summary>
        private string savedFile = @"\QueryResultList.xml";

        

        private DTO.QueryConfiguration queryConfiguration = new DTO.QueryConfiguration();
        private List<DTO.CounterRow> counterList = null;
        private List<DTO.MessagePatternRow> messagePatternRowList = null;
        private List<DTO.InternalMessage> loggingMessageList = null;

        private bool error = false;
        /// <summary>
        /// MinValue until DoQuery writes it through the ref argument in Query.
        /// </summary>
        private DateTime lastTimeStamp = DateTime.MinValue;
        private bool done = false;

        public QueryLayer3MessageLogging()
        {
            m_QueryCriterion = QueryAlgorithm.QueryCriterion.FindAllResultsInOrder;
            m_QueryResults = "Query results will show here...";
        }

        #region "properties"

        [Browsable(false)]
        [XmlIgnore]
        public DTO.QueryConfiguration QueryConfiguration
        {
            get { return queryConfiguration; }
            set { queryConfiguration = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public List<DTO.CounterRow> CounterList
        {
            get { return counterList; }
            set { counterList = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public List<DTO.MessagePatternRow> MessagePatternRowList
        {
            get { return messagePatternRowList; }
            set { messagePatternRowList = value; }
        }

        [XmlIgnore]
        [Browsable(false)]
        public List<DTO.InternalMessage> LoggingMessageList
        {
            get { return loggingMessageList; }
            set { loggingMessageList = value; }
        }

        [Description("Set/Get Query results in order or not")]
        [Category("Rules and results")]
        [Browsable(true)]
        public QueryAlgorithm.QueryCriterion Query_Criterion
        {
            get { return m_QueryCriterion; }
            set { m_QueryCriterion = value; }
        }

        [Category("Rules and results")]
        [Description("Output Query results as string")]
        [Browsable(true)]
        public string QueryResults { get { return m_QueryResults; } }

        /// <summary>
        /// Each call builds a new form instance.
        /// </summary>
        public override IEditorForm CreateEditorForm()
        {
            IEditorForm editor = new QueryEditorForm();
            return editor;
        }
        #endregion

        /// <summary>
        /// Matches the Comparison&lt;InternalMessage&gt; shape for List.Sort. Null items sort first
        /// and two nulls are equal. Unlike InternalMessage's own comparison, an unparsable
        /// timestamp throws FormatException here instead of being ordered.
        /// </summary>
        public int CompareByTimeStamp(DTO.InternalMessage x, DTO.InternalMessage y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }
                else
                {
                    return -1;
                }
            }
            else
            {
                if (y == null)
                {
                    return 1;
                }
                else
                {
                    return DateTime.Parse(x.Timestamp).CompareTo(DateTime.Parse(y.Timestamp));
                }
            }
        }

        #region Private Methods

        private void OnTestCaseTerminating()
        {
        }

        /// <summary>
        /// Keeps a growing history. The existing list is read, the new result is appended, and the
        /// whole list is rewritten. If the file is unreadable or not a valid list, the history
        /// restarts with just this result and overwrites the file. Write failures are swallowed, so
        /// Query never fails because of this file.
        /// </summary>
        private void SaveToResultFile(DTO.QueryResultList resultList)
        {
            List<DTO.QueryResultList> savedList = null;
            List<DTO.QueryResultList> newList = null;

            string filepath = TCRef.ResultFolder + savedFile;
            if (System.IO.File.Exists(filepath))
            {
                try
                {
                    savedList = XmlSerializerService.Service.DeserializeFromFile<List<DTO.QueryResultList>>(filepath);
                }
                catch
                { 
                }
            }

            if (savedList == null)
            {
                newList = new List<DTO.QueryResultList>();
                newList.Add(resultList);
            }
            else
            {
                savedList.Add(resultList);
                newList = new List<DTO.QueryResultList>(savedList);
            }

            if(newList!=null)
            {
                try
                {
                    XmlSerializerService.Service.SerializeToFile(newList, TCRef.ResultFolder + savedFile);
                }
                catch
                { 
                }
            }
        }

        /// <summary>
        /// Clears everything from a previous run, including the static result text shared through
        /// QueryAlgorithm, so stale lists never leak into this query.
        /// </summary>
        private void InitializeData()
        {
            QueryConfiguration = null;
            CounterList = null;
            MessagePatternRowList = null;
            LoggingMessageList = null;            
            QueryAlgorithm.mQueryResults = "";
        }

        #endregion

        #region IQuery Members
        /// <summary>
        /// True after a failed verification or a missing log. It is set again on every Query path.
        /// </summary>
        [XmlIgnore]
        [ReadOnly(true)]
        public override bool Error
        {
            get { return error; }
        }

        [Category("Misc")]
        [Browsable(true)]
        public DateTime LastTimeStamp
        {
            get { return lastTimeStamp; }
        }

        [Category("Misc")]
        [Browsable(true)]
        public string LastTimeStampAsString
        {
            get { return lastTimeStamp.ToLocalTime().ToString(); }
        }

        [XmlIgnore]
        [Browsable(false)]
        override public bool Done
        {
            get { return done; }
            // Assigning through the property also runs the terminating hook, and Query sets the
            // field directly to skip it.
            set
            {
                done = value;
                OnTestCaseTerminating();
            }
        }
       

        /// <summary>
        /// Returns DLS_OK without querying when there is no content, or when content gives neither
        /// counters nor patterns. It returns DLS_ERROR when no log file exists, or when patterns
        /// are requested against an empty log. Counters alone still run against an empty log.
        /// </summary>
        public override DevelopmentLibraryServices.DLSResultEnum Query()
        {
            InitializeData();

            if (!StepContent.Equals(""))
            {
                // The configuration's two lists are copied, so later changes to CounterList or
                // MessagePatternRowList do not touch QueryConfiguration.
                QueryConfiguration = XmlSerializerService.Service.Deserialize<DTO.QueryConfiguration>(StepContent);
                CounterList = new List<DTO.CounterRow>(QueryConfiguration.CounterList);
                MessagePatternRowList = new List<DTO.MessagePatternRow>(QueryConfiguration.MessagePatternRowList);                                
            }

            if ((CounterList == null) && (MessagePatternRowList == null))
            {
                error = false;
                done = true;
                return DevelopmentLibraryServices.DLSResultEnum.DLS_OK;
            }

            if (System.IO.File.Exists(TCRef.ResultFolder + "\\MessageQLoggerResult.xml"))
            {
                LoggingMessageList = XmlSerializerService.Service.DeserializeFromFile<List<DTO.InternalMessage>>(TCRef.ResultFolder + "\\MessageQLoggerResult.xml");
            }

            if (LoggingMessageList == null || (MessagePatternRowList != null && LoggingMessageList.Count == 0))
            {
                error = true;
                done = true;
                TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, "No Logged Messages Found, Query Failed");
                return DevelopmentLibraryServices.DLSResultEnum.DLS_ERROR;
            }
            else
            {
                DateTime currentTimeStamp = DateTime.MinValue;
                if(MessagePatternRowList != null)
                {
                    // Pattern searches start from the first logged message's time, and
                    // counter-only queries start at MinValue. A bad timestamp here throws
                    // FormatException out of Query.
                    currentTimeStamp = DateTime.Parse(LoggingMessageList[0].Timestamp);
                }
                // QueryAlgorithm is shared static state, so step name, test case and criterion
                // must be set before DoQuery on every call.
                QueryAlgorithm.Service.StepName = this.Description;
                QueryAlgorithm.Service.TCRef = TCRef;
                QueryAlgorithm.mQueryCriterion = Query_Criterion;
                DTO.QueryResultList queryResult = QueryAlgorithm.Service.DoQuery(currentTimeStamp, CounterList, MessagePatternRowList, LoggingMessageList, ref lastTimeStamp);
                // Saved before verification, so the history file records the result whether or not
                // it passes.
                SaveToResultFile(queryResult);
                bool resultVerifiedPassed = QueryAlgorithm.Service.VerifyResults(queryResult);                
                // Read after DoQuery and VerifyResults so the grid shows whatever text they left
                // in the shared field.
                m_QueryResults = QueryAlgorithm.mQueryResults;

                done = true;
                base.Done = true;
                if (resultVerifiedPassed)
                {
                    TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.RESULT, "Query Pattern Verification Passed");
                    error = false;
                    return DevelopmentLibraryServices.DLSResultEnum.DLS_OK;
                }
                else
                {
                    error = true;
                    return DevelopmentLibraryServices.DLSResultEnum.DLS_ERROR;
                }
            }
        }

        #endregion
    }
}
