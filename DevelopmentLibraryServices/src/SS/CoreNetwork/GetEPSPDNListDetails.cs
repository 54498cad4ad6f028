/*
 * Reads the EPS connected PDN list result from the network emulator and exposes it as up to six
 * EPSPDNInfo entries, plus a pass state and a timestamp. Query first checks whether the LTE common
 * queue has been started. If it has not, Query takes a result from the instrument queue, splits
 * its text description on dashed separator lines and decodes each block line by line. If it has,
 * Query fetches the result for ResQSubscriber from LTEEventQueue and maps the XML PDNList elements
 * onto the entries. QueryType picks the first or next result, and every Query clears the previous
 * entries first.
 */
#region General references
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Miroria.AirAccessLib30;
using System.ComponentModel;
using System.Xml.Serialization;
#endregion
using DevelopmentLibraryServices.Instruments;
using System.Collections;
namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    /// <summary>
    /// EPS PDN list information after ue attaching the UTRAN/LTE_FDD network.
    /// </summary>
    [Serializable]
    public class GetEPSPDNListDetails : BaseQueryStep
    {
        #region References for code sharing
        /// <summary>
        /// Reference for code sharing
        /// </summary>
        [NonSerialized]
        internal CoreNetwork CNRef = null;
        #endregion

        /// <summary>
        /// Max ded bearers
        /// </summary>
        public const int MAX_DEDICATED_EPS_BEARER_COUNT = 2;
        /// <summary>
        /// Max pdn bearers
        /// </summary>
        public const int MAX_PDN_COUNT = 6; //Some codes depend on this value =>if change, take care

        /// <summary>
        /// Holds MAX_PDN_COUNT slots. After a text-queue read, unused slots stay null; the XML path
        /// replaces the array with six entries whose missing fields read "None".
        /// </summary>
        private EPSPDNInfo[] m_PDNInfo;
        /// <summary>
        /// Error returns its inverse. Query sets it from the instrument's pass flag or from whether
        /// a result was found.
        /// </summary>
        private bool m_Passed;
        /// <summary>
        /// Subscriber name passed to every LTEEventQueue lookup and fetch. It is used only while
        /// the common queue is running.
        /// </summary>
        private string m_ResQSubscriber;
        /// <summary>
        /// Store the test status of the latest query
        /// </summary>
        [Category("Query Result")]
        public override bool Error
        {
            get
            {
                // True when the latest Query found no result, or when the text-queue result
                // carried a failed pass flag.
                if(m_Passed==true)
                    return false;
                else
                    return true;

            }
        }

        /// <summary>
        /// Set only by the text-queue path through GetTestResultFromQ. The XML path leaves the
        /// previous value in place.
        /// </summary>
        private string m_TimeStemp;
        /// <summary>
        /// Query result timestamp
        /// </summary>
        [Category("Query Read-Only Properties")]
        public string TimeStamp
        {
            get { return m_TimeStemp; }
        }

        /// <summary>
        /// Raw text of the last text-queue result, which SplitIntoSubStrOfPDNInfo splits into PDN
        /// blocks.
        /// </summary>
        private string m_Description;
        /// <summary>
        /// Test descriptional result
        /// </summary>
        [Category("Query Read-Only Properties")]
        public EPSPDNInfo[] PDNInfomation
        {
            // Returns the live array. On the XML path the array itself is replaced, so a reference
            // taken earlier keeps the old entries.
            get { return m_PDNInfo; }
        }

        /// <summary>
        /// Subscriber name for querying Results from Queue.
        /// </summary>
        [Category("Options")]
        public string ResQSubscriber
        {
            get 
            {
                return m_ResQSubscriber;
            }
            set 
            {
                m_ResQSubscriber = value;
            }
        }
        /// <summary>
        /// Query type
        /// </summary>
        public QueryTypeEnum QueryType
        {
            get
            {
                return m_QueryType;
            }
            set
            {
                m_QueryType = value;
            }
        }

        /// <summary>
        /// Constructor. Creates and initializes internal variables.
        /// </summary>
        public GetEPSPDNListDetails(CoreNetwork instance)
        {
            // Marked [NonSerialized]. Query and the XML decoder reach the selected platform's
            // E2010 instrument through it.
            CNRef = instance;
            //First execution
            InitializeVars();
        }

        /// <summary>
        /// Initiatializes all the calls belonging to this class
        /// </summary>
        protected override void InitializeVars()
        {
            m_Passed = false;
            // m_SyncTimeOut comes from the base step and is reset to zero here.
            m_SyncTimeOut = 0;
            m_TimeStemp = null;
            m_Description = null;
            // By default Query looks up the first matching result; FindNextResult moves on to
            // later ones.
            m_QueryType = QueryTypeEnum.FindFirstResult;           
            // Six slots, all null until Query fills them.
            m_PDNInfo = new EPSPDNInfo[MAX_PDN_COUNT];
            // Default subscriber name for the common queue.
            m_ResQSubscriber = "Legacy";
        }
        /// <summary>
        /// Set through QueryType and reset to FindFirstResult by InitializeVars.
        /// </summary>
        private QueryTypeEnum m_QueryType;
        /// <summary>
        /// Query type
        /// </summary>
        public enum QueryTypeEnum
        {
            /// <summary>
            /// Find first result
            /// </summary>
            FindFirstResult,
            /// <summary>
            /// Find next result
            /// </summary>
            FindNextResult
        };
        /// <summary>
        /// Stores the current status and corresponding console messages if any in the private member variables.
        /// </summary>
        /// <remarks>Return values include DLS_SUCCESS or DLS_ERROR. You may not want to call this function directly. Call the SelectedPlatform.Query() or set UseForQuery=true for a specific platform and call DLS.QueryPlatforms().</remarks>
        public override DLSResultEnum Query()
        {
            // Stays DLS_ERROR on the common-queue path when no result is found. The text-queue
            // path returns DLS_SUCCESS either way and reports a miss through Error.
            DLSResultEnum objResult = DLSResultEnum.DLS_ERROR;

            bool _isresultcollected=false;

            #region Initialize the public members here
            // Clears the old entries, so a miss on the text-queue path leaves every slot null.
            for (int i = 0; i < MAX_PDN_COUNT; i++)
                m_PDNInfo[i] = null;
            #endregion
            
            try
            {
                eAirAccess.API.eAirAccessAPI objeAA = ((CeAirAccess)CNRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                CeAirAccess objEA = ((CeAirAccess)CNRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
                // The instrument's own queue is used only while the LTE common queue has not been
                // started; otherwise results come through LTEEventQueue.
                bool IsActualQueue = !objEA.IsLTECommonQueueStarted;

                if (IsActualQueue)
                {
                    // QueryType decides whether the first or the next EPSConnectedPDNList result
                    // is looked up.
                    switch (m_QueryType)
                    {
                        case QueryTypeEnum.FindFirstResult:
                            DLSLogging.Trace("eAA.ResultsQ.FindFirst(eAAResultEnum.eAAResult_EPSConnectedPDNList)");
                            _isresultcollected = objEA.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_EPSConnectedPDNList);
                            break;
                        case QueryTypeEnum.FindNextResult:
                            DLSLogging.Trace("eAA.ResultsQ.FindNext(eAAResultEnum.eAAResult_EPSConnectedPDNList)");
                            _isresultcollected = objEA.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_EPSConnectedPDNList);
                             break;
                    }
                    // A miss skips all parsing, leaving the slots cleared above as null.
                    if (_isresultcollected == true)
                    {
                        DLSLogging.Trace("Found eAAResult_EPSConnectedPDNList Result");

                        #region Read description field of PDNinfo from ActualQueue

                        // Provisional: GetTestResultFromQ overwrites it with the instrument's pass
                        // flag, along with the timestamp and the description.
                        m_Passed = true;
                        DLSLogging.Trace("eAA.ResultsQ.GetTestResult(eAAResultEnum.eAAResult_EPSConnectedPDNList)");
                        objEA.GetTestResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_EPSConnectedPDNList, out m_TimeStemp, out m_Description, out m_Passed);
                        string[] objSubStr = new string[MAX_PDN_COUNT];
                        DLSLogging.Trace("m_Description:" + m_Description);

                        #region Divide PDNinfo into SubString
                        // Yields at most six blocks, one per PDN, in the order they appear in the
                        // description.
                        SplitIntoSubStrOfPDNInfo(m_Description, out objSubStr);
                        int i = 0;
                        // Blocks are filled from the front, so the first null ends the list, and i
                        // is the slot being written.
                        foreach (string temp in objSubStr)
                        {
                            if (temp != null)
                            {
                                // The array element goes by ref through the property, so the new
                                // EPSPDNInfo created in DecodePDNInfo lands directly in
                                // m_PDNInfo[i].
                                DecodePDNInfo(objSubStr[i], ref PDNInfomation[i]);
                                i++;
                            }
                            else
                            {
                                break;
                            }
                        }
                        #endregion

                        #endregion
                    }
                    else
                    {
                        DLSLogging.Trace("Didn't find eAAResult_EPSConnectedPDNList Result");
                        // Marks a miss so Error returns true. objResult still becomes DLS_SUCCESS
                        // below.
                        m_Passed = false;
                    }
                    objResult = DLSResultEnum.DLS_SUCCESS;
                }
                else
                {
                    switch (m_QueryType)
                    {
                        case QueryTypeEnum.FindFirstResult:
                            DLSLogging.Trace("DLS.LTEEventQueue.FindFirstResultFromQ(eAAResultEnum.eAAResult_EPSConnectedPDNList)");
                            _isresultcollected = objEA.LTEEventQueue.FindFirstResultFromQ(m_ResQSubscriber, ResultEnum.Result_EPSConnectedPDNList);
                            break;

                        case QueryTypeEnum.FindNextResult:
                            DLSLogging.Trace("DLS.LTEEventQueue.FindNextResultFromQ(eAAResultEnum.eAAResult_EPSConnectedPDNList)");
                            _isresultcollected = objEA.LTEEventQueue.FindNextResultFromQ(m_ResQSubscriber, ResultEnum.Result_EPSConnectedPDNList);
                            break;
                    }
                    if (_isresultcollected == true)
                    {
                        DLSLogging.Trace("Found eAAResult_EPSConnectedPDNList Result");

                        #region Read description field of PDNinfo from CommonQueue

                        // Stays true for the rest of this path, because no pass flag is read back
                        // from the common queue.
                        m_Passed = true;
                        DLSLogging.Trace("DLS.LTEEventQueue.GetTestResultFromQ(eAAResultEnum.eAAResult_EPSConnectedPDNList)");

                        CommonResultQueue.ResultQueueData _resultdata = new CommonResultQueue.ResultQueueData();
                        // Fills _resultdata from the result just found. Its sXmlstring is then
                        // decoded into a fresh m_PDNInfo array.
                        objEA.LTEEventQueue.GetTestResult(m_ResQSubscriber, ResultEnum.Result_EPSConnectedPDNList, out _resultdata);
                        // Decode the EPSPDNListDetails info into class/structure here from result xml string 
                        GetEPSPDNListDetailFromQueue(_resultdata.sXmlstring, ref m_PDNInfo);

                        #endregion 
                    
                        // DLS_SUCCESS is set on this path only when a result was found.
                        objResult = DLSResultEnum.DLS_SUCCESS;
                    }
                    else
                    {
                        DLSLogging.Trace("Didn't find eAAResult_EPSConnectedPDNList Result");
                        // Error becomes true, and objResult stays DLS_ERROR.
                        m_Passed = false;
                    }
                    
                }
            }
            #region Exception Handling
            catch (Exception ex)            
            {
                #region Forward DLS exception to the caller
                // Any exception, including DLSException from the parsing helpers, reaches the
                // caller wrapped in a new DLSException.
                throw new DLSException(ex);
                #endregion            
            }
            #endregion

            return objResult;
        }

        /// <summary>
        /// SplitIntoSubStrOfPDNInfo function to divdie PDNinfo detail into sub string
        /// </summary>
        /// <param name="decription">Detailed the PDNinfo description</param>
        /// <param name="subStrofPDNInfo">Divided PDNinfo description into sub string</param>
        /// <returns></returns>
        internal void SplitIntoSubStrOfPDNInfo(string decription, out string[] subStrofPDNInfo)
        {
            // Six slots. Blocks beyond the number found stay null, which ends the decode loop in
            // Query.
            subStrofPDNInfo = new string[MAX_PDN_COUNT];
            try
            {
                string[] _strtemp = new string[] { "--------------------------\r\n" };
                // Empty pieces are kept, so the piece count is always separators + 1, and piece 0
                // (any text before the first separator) is dropped. A null description throws
                // NullReferenceException here, which the DLSException handler below does not
                // catch.
                string[] _strtempSpace = decription.Split(_strtemp, StringSplitOptions.None);
                // i is the number of separators, which equals the number of PDN blocks. Example:
                // "head", separator, "A", separator, "B" splits into three pieces, so i = 2 and
                // the blocks are "A" and "B". More than six separators throws "PDNNumber Error".
                int i = _strtempSpace.Length - 1;

                // min = 0, max = 6
                if (i <= MAX_PDN_COUNT)
                {
                    for (int _count = 0; _count < i; _count++)
                    {
                        // Shifted by one to skip the leading piece.
                        subStrofPDNInfo[_count] = _strtempSpace[_count + 1];
                    }
                }
                else
                {
                    //this should not happen
                    throw new DLSException("PDNNumber Error");
                }
            }
            catch (DLSException ex)
            {
                // Logs the message and rethrows with a prefix. Exceptions of other types pass this
                // handler untouched.
                DLSLogging.Trace("Exception = ", ex.Message);
                throw new DLSException("Exception during call SplitIntoSubStrOfPDNInfo()" + ex.Message);
            }
        }
        /// <summary>
        /// DecodePDNInfo 
        /// </summary>
        /// <param name="subStr">Sub string</param>
        /// <param name="PDNInfomation">EPSPDNInfo structure</param>
        /// <returns></returns>
        internal void DecodePDNInfo(string subStr, ref EPSPDNInfo PDNInfomation)
        {
            try
            {
                // Always replaces the caller's entry, so each block starts from the "None"
                // defaults, and fields missing from the block stay "None".
                PDNInfomation = new EPSPDNInfo();
                // False until the first dedicated bearer line has been stored.
                bool BearerOrder = false;

                string[] _strtemp = new string[] { "\r\n" };
                // Blank lines are dropped, so each remaining line is one label:value pair.
                string[] _strtempSpace = subStr.Split(_strtemp, StringSplitOptions.RemoveEmptyEntries);

                foreach (string temp in _strtempSpace)
                {
                    // Labels are tested in this order and the first match wins. The dedicated
                    // label spells "EPSBearer" without a space, so it does not match this plain
                    // bearer test. Replace removes only the label, so any space after the colon
                    // stays in the value.
                    if (temp.Contains("EPS Bearer ID:"))
                        PDNInfomation.EPSBearerID = temp.Replace("EPS Bearer ID:", "");
                    else if (temp.Contains("APN Network Identifier:"))
                        PDNInfomation.APNetworkIdentifier = temp.Replace("APN Network Identifier:", "");
                    else if (temp.Contains("Dedicated EPSBearer ID:"))
                        if (!BearerOrder)
                        {
                            // The first dedicated bearer line goes to slot 0.
                            PDNInfomation.DedicatedEPSBearerID[0] = temp.Replace("Dedicated EPSBearer ID:", "");
                            BearerOrder = true;
                        }
                        else
                        {
                            // Every later dedicated bearer line goes to slot 1, so with three such
                            // lines the third overwrites the second.
                            PDNInfomation.DedicatedEPSBearerID[1] = temp.Replace("Dedicated EPSBearer ID:", "");
                        }
                    else if (temp.Contains("PDN Type Assigned:"))
                        PDNInfomation.PDNTypeAssigned = temp.Replace("PDN Type Assigned:", "");
                    else if (temp.Contains("IPV4 Address of Mobile"))
                        PDNInfomation.IPV4AddrofMobile = temp.Replace("IPV4 Address of Mobile:", "");
                    else if (temp.Contains("IPV6 Address of Mobile"))
                        PDNInfomation.IPV6AddrofMobile = temp.Replace("IPV6 Address of Mobile:", "");
                    else
                        DLSLogging.Trace("Error string");
                }
            }
            catch (DLSException ex)
            {
                // Same wrapping as in SplitIntoSubStrOfPDNInfo; only DLSException is caught here.
                DLSLogging.Trace("Exception = ", ex.Message);
                throw new DLSException("Exception during call DecodePDNInfo()" + ex.Message);
            }
        }
        // Private function to handle the GetEPSPDNListDetailFromQueue() funciton from CommonQueue
        internal bool GetEPSPDNListDetailFromQueue(string ResQDataAsXML, ref EPSPDNInfo[] PDNInfomation)
        {
            // Always replaces the caller's array with six fresh entries. On this path every slot
            // is non-null, and unused slots read "None".
            PDNInfomation = new EPSPDNInfo[MAX_PDN_COUNT];
            // The literal indices match MAX_PDN_COUNT (6), so changing the constant means changing
            // this list too.
            int[] Indexlist = { 0, 1, 2, 3, 4, 5 };
            foreach (int _Idx in Indexlist)
            {
                PDNInfomation[_Idx] = new EPSPDNInfo();
            }

            // Every field lookup below uses element index 0, the first occurrence inside each
            // PDNList node.
            int _XMLNodeIdx = 0;
            bool _PDNQueryStatus = false;
            string _XMLSubNode = null;
            string _XMLElementValue = null;
            // Same E2010 instrument that Query uses; its LTEEventQueue does the XML parsing.
            CeAirAccess objEA = ((CeAirAccess)CNRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);

            int _PDNListCount = 0;

            // A count of zero leaves all six default entries untouched.
            objEA.LTEEventQueue.CountXMLElement(ResQDataAsXML, "PDNList", out _PDNListCount);

            // Check for valid EPS PDN info list
            if (_PDNListCount != 0)
            {
                // Sized to the count so GetSubXMLElementList can supply one XML fragment per
                // PDNList node. The count must not exceed MAX_PDN_COUNT, because the loop below
                // writes PDNInfomation[_listIdx].
                string[] _PDNList = new string[_PDNListCount];

                // Get xml sub node from PDN Info Node
                objEA.LTEEventQueue.GetSubXMLElementList(ResQDataAsXML, "PDNList", ref _PDNList);

                for (int _listIdx = 0; _listIdx < _PDNListCount; _listIdx++)
                {
                    // Each PDNList fragment maps to the entry with the same index.
                    _XMLSubNode = _PDNList[_listIdx];

                    #region Convert the PDNlist result to Structure
                    // Get xml value from elements
                    objEA.LTEEventQueue.GetXMLElementValue(_XMLSubNode, "APNNI", _XMLNodeIdx, out _XMLElementValue);
                    // Each lookup reuses _XMLElementValue, and each field takes whatever the
                    // helper returns for its element name, replacing the "None" default.
                    PDNInfomation[_listIdx].APNetworkIdentifier = _XMLElementValue;

                    objEA.LTEEventQueue.GetXMLElementValue(_XMLSubNode, "PDNType", _XMLNodeIdx, out _XMLElementValue);
                    PDNInfomation[_listIdx].PDNTypeAssigned = _XMLElementValue;

                    objEA.LTEEventQueue.GetXMLElementValue(_XMLSubNode, "EPSBearerId", _XMLNodeIdx, out _XMLElementValue);
                    PDNInfomation[_listIdx].EPSBearerID = _XMLElementValue;

                    objEA.LTEEventQueue.GetXMLElementValue(_XMLSubNode, "IPv4Addr", _XMLNodeIdx, out _XMLElementValue);
                    PDNInfomation[_listIdx].IPV4AddrofMobile = _XMLElementValue;

                    objEA.LTEEventQueue.GetXMLElementValue(_XMLSubNode, "IPv6InfID", _XMLNodeIdx, out _XMLElementValue);
                    PDNInfomation[_listIdx].IPV6AddrofMobile = _XMLElementValue;

                    objEA.LTEEventQueue.GetXMLElementValue(_XMLSubNode, "DedicatedBearerId1", _XMLNodeIdx, out _XMLElementValue);
                    // The two dedicated bearer elements fill the two slots allocated by the
                    // EPSPDNInfo constructor.
                    PDNInfomation[_listIdx].DedicatedEPSBearerID[0] = _XMLElementValue;

                    objEA.LTEEventQueue.GetXMLElementValue(_XMLSubNode, "DedicatedBearerId2", _XMLNodeIdx, out _XMLElementValue);
                    PDNInfomation[_listIdx].DedicatedEPSBearerID[1] = _XMLElementValue;
                    #endregion
                }
            }
            return _PDNQueryStatus;
        }
        #region class EPSPDNInfo
        /// <summary>
        /// EPSPDNInfo
        /// </summary>
        [Serializable]
        [Browsable(true)]
        [EditorBrowsable(EditorBrowsableState.Always)]
        public class EPSPDNInfo
        {
            private string m_EPSBearerID;
            /// <summary>
            /// EPSBearerID
            /// </summary>
            public string EPSBearerID
            {
                get
                {
                    return m_EPSBearerID;
                }
                set
                {
                    m_EPSBearerID = value;
                }
            }

            private string m_APNetworkIdentifier;
            /// <summary>
            /// APNetworkIdentifier
            /// </summary>
            public string APNetworkIdentifier
            {
                get
                {
                    return m_APNetworkIdentifier;
                }
                set
                {
                    m_APNetworkIdentifier = value;
                }
            }

            /// <summary>
            /// Both decoders write indexes 0 and 1 directly. The setter can replace this array with
            /// one of any length.
            /// </summary>
            private string[] m_DedicatedEPSBearerID;
            /// <summary>
            /// DedicatedEPSBearerID
            /// </summary>
            public string[] DedicatedEPSBearerID
            {
                get
                {
                    return m_DedicatedEPSBearerID;
                }
                set
                {
                    m_DedicatedEPSBearerID = value;
                }
            }

            private string m_PDNTypeAssigned;
            /// <summary>
            /// PDNTypeAssigned
            /// </summary>
            public string PDNTypeAssigned
            {
                get
                {
                    return m_PDNTypeAssigned;
                }
                set
                {
                    m_PDNTypeAssigned = value;
                }
            }

            private string m_IPV4AddrofMobile;
            /// <summary>
            /// IPV4AddrofMobile
            /// </summary>
            public string IPV4AddrofMobile
            {
                get
                {
                    return m_IPV4AddrofMobile;
                }
                set
                {
                    m_IPV4AddrofMobile = value;
                }
            }

            private string m_IPV6AddrofMobile;
            /// <summary>
            /// IPV6AddrofMobile
            /// </summary>
            public string IPV6AddrofMobile
            {
                get
                {
                    return m_IPV6AddrofMobile;
                }
                set
                {
                    m_IPV6AddrofMobile = value;
                }
            }
            /// <summary>
            /// Constructor method
            /// </summary>
            public EPSPDNInfo()
            {
                // Every field starts as "None", so a field absent from a result reads "None"
                // rather than null.
                m_EPSBearerID = "None";
                m_APNetworkIdentifier = "None";
                m_APNetworkIdentifier = "None";
                // Sized by MAX_DEDICATED_EPS_BEARER_COUNT, but the next two lines fill indexes 0
                // and 1 by hand, so the constant cannot go below 2.
                m_DedicatedEPSBearerID=new string[MAX_DEDICATED_EPS_BEARER_COUNT];
                m_DedicatedEPSBearerID[0] = "None";
                m_DedicatedEPSBearerID[1] = "None";
                m_PDNTypeAssigned = "None";
                m_IPV4AddrofMobile = "None";
                m_IPV6AddrofMobile = "None";
            }
        }
        #endregion
    }
}
