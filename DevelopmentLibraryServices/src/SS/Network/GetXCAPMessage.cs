using System;
using System.Windows.Forms;
using System.Threading;

namespace DevelopmentLibraryServices.SS.Network
{
    /// <summary>
    /// Query XCAP messages 
    /// </summary>
    [Serializable()]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    public class GetXCAPMessage : BaseQueryStep
    {
        /// <summary>
        /// Used only to obtain the XCAP query object for this network.
        /// </summary>
        internal Network NetworkRef;

        /// <summary>
        /// Search rule in XCAP CIRCULAR search engine
        /// </summary>
        public enum enumSearchRule
        {
            /// <summary>
            /// The numeric values are the search rule codes handed to the XCAP queue search.
            /// </summary>
            FindFirst = 0,
            FindLast = 1,
            FindNext = 2,
            FindPrev = 3,
            UseCurrent = 4
        }
        /// <summary>
        /// Type of XCAP query type
        /// </summary>
        public enum enumXCAPQueryType
        {
            /// <summary>
            /// Query specified HTT-Method within XCAP HTTP message
            /// </summary>
            HTTPMETHOD_WITHIN_MSG = 0,
            /// <summary>
            /// Query specified HTTP-header within XCAP HTTP message
            /// </summary>
            HTTPHEADER_WITHIN_MSG,
            /// <summary>
            /// Query specified HTTP-header value within XCAP HTTP message
            /// </summary>
            HTTPHEADER_VALUE_WITHIN_MSG,
            /// <summary>
            /// Query specified value within XCAP URI of HTTP message
            /// </summary>
            VALUE_WITHIN_REQUESTURI,
            /// <summary>
            /// Query node's value within XCAP xml content
            /// </summary>
            CONTENT_WITHIN_HTTPMSG
        }
        /// <summary>
        /// HTTP method of XCAP message
        /// </summary>
        public enum enumHTTPMethod
        {
            /// <summary>
            /// HTTP - GET
            /// </summary>
            GET = 0,
            /// <summary>
            /// HTTP - PUT
            /// </summary>
            PUT,
            /// <summary>
            /// HTTP - DELETE
            /// </summary>
            DELETE,
            /// <summary>
            /// HTTP - HEAD
            /// </summary>
            HEAD,
            /// <summary>
            /// HTTP - POST
            /// </summary>
            POST,
            /// <summary>
            /// HTTP - OPTIONS
            /// </summary>
            OPTIONS,
            /// <summary>
            /// HTTP - RESPONSE_200_OK
            /// </summary>
            RESPONSE_200_OK,
            /// <summary>
            /// HTTP - RESPONSE_201_OK
            /// </summary>
            RESPONSE_201_OK,
            /// <summary>
            /// HTTP - RESPONSE_401_UNAUTHORIZED
            /// </summary>
            RESPONSE_401_UNAUTHORIZED,
            /// <summary>
            /// HTTP - RESPONSE_404_NOTFOUND
            /// </summary>
            RESPONSE_404_NOTFOUND
        }

        /// <summary>
        /// Default subscriber is the queue's legacy subscriber; InitializeVars resets it to the
        /// same value.
        /// </summary>
        private string m_CurSubscriber = DevelopmentLibraryServices.Instruments.CLTEEventResultQueue.LegacySubscriber;
        /// <summary>
        /// Specify the subscriber name of the queue
        /// </summary>
        [System.ComponentModel.Category("Advanced")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Specify the subscriber name of the customized result queue.")]
        public string ResQSubscriber
        {
            get { return this.m_CurSubscriber; }
            set { this.m_CurSubscriber = value; }
        }

        #region QUERY_TYPE
        /// <summary>
        /// Get the verify result: true or false
        /// </summary>
        [System.ComponentModel.Category("Advanced")]
        [System.ComponentModel.Description("Get the verify result: true or false")]
        public override bool Error { get { return Synced == false; } }

        /// <summary>
        /// Gets XML message's timestamp as a formatted string.
        /// </summary>
        [System.ComponentModel.Category("Advanced")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Returns the message time as a formatted string.")]
        public override string TimeStampAsString
        {
            get { return m_TimeStamp; }
        }
        private enumXCAPQueryType m_QueryType;
        private enumHTTPMethod m_Method;
        private string m_Header;
        private string m_Value;
        /// <summary>
        /// Max time to wait for msg
        /// </summary>
        [System.ComponentModel.Description("Max time to wait for message (in secs)")]
        [System.ComponentModel.Category("Conditions")]
        public int TimeOut
        {
            get { return m_timeOut; }
            set { m_timeOut = value; }
        }
        private int m_timeOut;
        private enumSearchRule m_SearchRule = enumSearchRule.FindNext;
        /// <summary>
        /// Search Rules to search specified XCAP message
        /// </summary>
        [System.ComponentModel.Category("Conditions")]
        [System.ComponentModel.Description("Get/Set the search rule to find message")]
        public enumSearchRule SearchRule
        {
            get { return m_SearchRule; }
            set { m_SearchRule = value; }
        }
        /// <summary>
        /// Query specified HTTP-Method/http-header/http-header-value within XCAP HTTP message
        /// </summary>
        [System.ComponentModel.Category("Conditions")]
        [System.ComponentModel.Description("Query type")]
        public enumXCAPQueryType QueryType
        {
            get { return m_QueryType; }
            set { m_QueryType = value; }
        }
        /// <summary>
        /// HTTP method 
        /// </summary>
        [System.ComponentModel.Category("Conditions")]
        [System.ComponentModel.Description("Method Type of HTTP message")]
        public enumHTTPMethod HTTPMethod
        {
            get { return m_Method; }
            set { m_Method = value; }
        }
        /// <summary>
        /// Header Type
        /// </summary>
        [System.ComponentModel.Category("Conditions - Header")]
        [System.ComponentModel.Description("Header of HTTP message")]
        public string Header
        {
            get { return m_Header; }
            set { m_Header = value; }
        }
        /// <summary>
        /// Value that HTTP-Header should has
        /// </summary>
        [System.ComponentModel.Category("Conditions - Header")]
        [System.ComponentModel.Description("Value of HTTP header, using regular expression")]
        public string HeadValue
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
        private string m_RequestURIValue;
        /// <summary>
        /// Value that should exist in XCAP URI
        /// </summary>
        [System.ComponentModel.Category("Conditions - RequestURI")]
        [System.ComponentModel.Description("Value within RequestURI, using regular expression")]
        public string ValueOfRequestURI
        {
            get { return m_RequestURIValue; }
            set { m_RequestURIValue = value; }
        }

        private string m_XPath;
        /// <summary>
        /// XPath string to find node's content to verify 
        /// </summary>
        [System.ComponentModel.Category("Conditions - Content")]
        [System.ComponentModel.Description("XPath to find specific node")]
        public string XPath
        {
            get { return m_XPath; }
            set { m_XPath = value; }
        }
        private string m_XPathValue;
        /// <summary>
        /// Expected XPath value to be verified 
        /// </summary>
        [System.ComponentModel.Category("Conditions - Content")]
        [System.ComponentModel.Description("Expected XPath value to be verified")]
        public string XPathValue
        {
            get { return m_XPathValue; }
            set { m_XPathValue = value; }
        }
        #endregion
        public GetXCAPMessage(Network instance)
        {
            this.NetworkRef = instance;
            this.InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_CurSubscriber = DevelopmentLibraryServices.Instruments.CLTEEventResultQueue.LegacySubscriber;
            m_QueryType = enumXCAPQueryType.HTTPMETHOD_WITHIN_MSG;
            m_Method = enumHTTPMethod.GET;
            m_Header = "";
            m_Value = "";
            // Time out in seconds; Query keeps polling until this much wall-clock time has passed.
            m_timeOut = 60; //60 seconds
            // FindNext makes repeated steps consume successive messages instead of matching the
            // same one again.
            m_SearchRule = enumSearchRule.FindNext;
            m_RequestURIValue = "";
            m_XPath = "";
            m_XPathValue = "";
            m_TimeStamp = "";
        }

        private string m_TimeStamp;

        public override DLSResultEnum Query()
        {
            try
            {
                DateTime beginTime = DateTime.Now;
                int instanceId;
                int srvNum;
                string xcapMessage;
                uint curr_pos = 0;
                // Working copy of the rule, so the stored SearchRule stays unchanged across
                // queries.
                enumSearchRule findFlag = m_SearchRule;
                XCAPQuery xcapResultQ = XCAPQuery.GetXCAPQuery(NetworkRef.DLSRef);

                // Saved so a timed-out search can put the queue position back where it started.
                uint save_pos  = xcapResultQ.GetCurrentPosition(m_CurSubscriber);

                // Polls until a matching message is found or the time out expires; with a time out
                // of 0 or less the loop never runs and the query returns DLS_ERROR.
                while (DateTime.Now - beginTime < TimeSpan.FromSeconds(m_timeOut))
                {
                    // Cleared every round so a message that fails a check does not count as a
                    // pass.
                    this.Synced = false;

                    string[] parserdMessage;

                    if(xcapResultQ.FindMessage(m_CurSubscriber, findFlag))
                    {
                        DLSLogging.Trace("Found XCAP message");
                        // After the first hit, FindFirst becomes FindNext and FindLast becomes
                        // FindPrev, so later rounds walk on from the found message instead of
                        // finding it again.
                        if (findFlag == enumSearchRule.FindFirst)
                        {
                            findFlag = enumSearchRule.FindNext;
                        }
                        else if (findFlag == enumSearchRule.FindLast)
                        {
                            findFlag = enumSearchRule.FindPrev;
                        }

                        xcapResultQ.GetMessage(m_CurSubscriber, out m_TimeStamp, out instanceId, out srvNum, out xcapMessage);
                        parserdMessage = xcapResultQ.ParseXCAPMessage(xcapMessage);
                        if (parserdMessage == null)
                        {
                            DLSLogging.Trace("Parse XCAP message error");
                            // An unparsable message is skipped without the 100 ms sleep; the next
                            // round searches on from it.
                            continue;
                        }

                        // The HTTP method must match first for every query type; the header, URI
                        // and content checks are applied only to messages with that method.
                        if (xcapResultQ.CheckMethod(parserdMessage, this.m_Method))
                        {
                            // Position is taken after GetMessage so the trace names where the
                            // matching message was found.
                            curr_pos = xcapResultQ.GetCurrentPosition(m_CurSubscriber);
                            string trace = "Found " + m_Method + " with timestamp= " + m_TimeStamp + " at position " + curr_pos;
                            DLSLogging.Trace(trace);

                            switch (m_QueryType)
                            {
                                case enumXCAPQueryType.HTTPMETHOD_WITHIN_MSG:
                                    Synced = true;
                                    break;
                                case enumXCAPQueryType.HTTPHEADER_WITHIN_MSG:
                                    trace = "Check header " + m_Header + " within message";
                                    DLSLogging.Trace(trace);
                                    Synced = xcapResultQ.CheckHeader(parserdMessage, this.m_Header);
                                    break;
                                case enumXCAPQueryType.HTTPHEADER_VALUE_WITHIN_MSG:
                                    trace = "Check header " + m_Header + " with value " + m_Value + " within message";
                                    DLSLogging.Trace(trace);
                                    Synced = xcapResultQ.CheckHeaderValue(parserdMessage, this.m_Header, this.m_Value);
                                    break;
                                case enumXCAPQueryType.VALUE_WITHIN_REQUESTURI:
                                    trace = "Check specify value " + m_RequestURIValue + " within RequestURI";
                                    DLSLogging.Trace(trace);
                                    Synced = xcapResultQ.CheckRequestURI(parserdMessage, this.m_RequestURIValue);
                                    break;
                                case enumXCAPQueryType.CONTENT_WITHIN_HTTPMSG:
                                    trace = "Check xml element  " + m_XPath + " has value " + m_XPathValue + " within message content";
                                    DLSLogging.Trace(trace);
                                    Synced = xcapResultQ.CheckContent(parserdMessage,this.m_XPath, this.m_XPathValue);
                                    break;
                            }
                        }
                    }

                    // Reached also when no message was found; Synced is still false then, so the loop
                    // sleeps and retries.
                    if (Synced)
                    {
                        DLSLogging.Trace("Check XCAP message success");
                        return DLSResultEnum.DLS_SUCCESS;
                    }
                    else
                    {
                        // Short pause between rounds so new messages can arrive without a busy
                        // loop.
                        System.Threading.Thread.Sleep(100);
                    }
                }
                //reset current position
                xcapResultQ.SetCurrentPosition(m_CurSubscriber, save_pos);
            }
            catch (System.Exception err)
            {
                // Only the text of the inner exception is kept; its type and stack trace are not
                // passed on.
                throw new DLSException("Error occurred during GetXCAPMessage query:" + err.Message);
            }

            // A time out returns DLS_ERROR with Synced false, so Error also reports true.
            return DLSResultEnum.DLS_ERROR;
        }
    }
}
