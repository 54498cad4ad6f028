/*
 * Fetches one cell reselection record from the network emulator and exposes its source and
 * destination cell types and IDs, its timestamp and its outcome through read-only properties.
 * Query first clears the outputs with ResetVars. When the common LTE queue is not started, it
 * walks the instrument's own result queue; otherwise it reads the shared LTE event queue under the
 * ResQSubscriber name. QueryType picks the first, last, next or previous record relative to
 * QueryPosition, and the position found is written back, so repeated FindNextResult queries step
 * through the queue. Error stays true until a query finds a record.
 */
using System;
using System.Collections.Generic;
using DevelopmentLibraryServices.Instruments;
using eAirAccess;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Query for cell reselection details activity
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class GetCellReselectionDetails : BaseQueryStep
    {
        /// <summary>
        /// Set only when Query finds a record; Error returns its negation, while IsPassed and
        /// Result carry the reselection outcome itself.
        /// </summary>
        private bool m_bResult;
        #region Constructors
        [NonSerialized] 
        private LTE LTERef;
        public GetCellReselectionDetails(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }
        #endregion Constructors

        /// <summary>
        /// Resets any data members in this class instance that may have been initialized with bogus values.
        /// </summary>

        #region Private Data Members
        protected override void InitializeVars()
        {
            // Called once from the constructor; unlike ResetVars it also sets the query options:
            // FindFirstResult, position 0 and the default subscriber from LTEDefinition.
            m_SourceCellID = "";
            m_DestCellID = "";
            m_SourceCellType = "";
            m_DestCellType = "";
            m_IsPassed = false;
            m_Result = LTEDefinition.Result.No_Result;
            m_ResultType = LTEDefinition.QueryTypeEnum.FindFirstResult;
            m_ResultQPosition = 0;
            m_ResQSubscriber = LTEDefinition.ResQSubscriber;
            m_TimeStamp = "01/01/1970 00:00:00";
            m_Description = null;
        }

        /// <summary>
        /// Runs at the start of every Query, so a query that finds nothing leaves empty outputs and
        /// Error true. QueryType, QueryPosition and ResQSubscriber are left alone, so they carry
        /// over between queries.
        /// </summary>
        protected void ResetVars()
        {
            m_SourceCellID = "";
            m_DestCellID = "";
            m_SourceCellType = "";
            m_DestCellType = "";
            m_IsPassed = false;
            m_Result = LTEDefinition.Result.No_Result;
            m_bResult = false;
            m_TimeStamp = "01/01/1970 00:00:00";
        }
        #endregion Private Data Members
        string m_SourceCellID;
        string m_SourceCellType;
        string m_DestCellID;
        string m_DestCellType;
        private bool m_IsPassed;
        private LTEDefinition.Result m_Result;
        private uint m_ResultQPosition;
        private LTEDefinition.QueryTypeEnum m_ResultType;
        private string m_ResQSubscriber;
        string m_TimeStamp;
        string m_Description;


        /// <summary>
        /// Read-only properties returning the pass/fail status of the query.
        /// </summary>
        #region Inspectors

        // Source Cell ID of cell reselection details
        [Category("Details")]
        [Description("Get the source cell ID of the reselection details.")]
        public string SourceCellID
        {
            get
            {
                return m_SourceCellID;
            }
        }
        // Destination Cell ID of cell reselection details
        [Category("Details")]
        [Description("Get the destination cell ID of the reselection details.Caution: Only LTE-LTE reseletion can get the value.")]
        public string DestCellID
        {
            get
            {
                return m_DestCellID;
            }
        }
        // Source Cell Type of cell reselection details
        [Category("Details")]
        [Description("Get the source cell type of the reselection details.Caution: Only LTE-LTE reseletion can get the value")]
        public string SourceCellType
        {
            get
            {
                return m_SourceCellType;
            }
        }
        // Destination Cell Type of cell reselection details
        [Category("Details")]
        [Description("Get the destination cell type of the reselection details.")]
        public string DestCellType
        {
            get
            {
                return m_DestCellType;
            }
        }
        // Cell reselection result(pass or fail)
        [Browsable(false)]
        [Description("Indicates the reselection result(pass or fail) if the query does NOT return error.")]
        public bool IsPassed
        {
            get
            {
                return m_IsPassed;
            }
        }
        // Cell reselection result(pass or fail)
        [Description("Indicates the reselection result after the query is over")]
        public LTEDefinition.Result Result
        {
            get
            {
                return m_Result;
            }
        }

        /// <summary>
        /// This is the input start point for FindNextResult and FindPreviousResult, and also an
        /// output of every Query, which overwrites it with the position the search ended on.
        /// </summary>
        [Category("Options")]
        [Description("Get/set the query position of the result Queue")]
        public uint QueryPosition
        {
            get
            {
                return m_ResultQPosition;
            }
            set
            {
                m_ResultQPosition = value;
            }
        }

        [Category("Options")]
        [Description("Get/set the query type of the result Queue")]
        public LTEDefinition.QueryTypeEnum QueryType
        {
            get
            {
                return m_ResultType;
            }
            set
            {
                m_ResultType = value;
            }
        }

        [Category("Options")]
        [Description("Get/set the subsciber of LTE DLS Result Queue")]
        public string ResQSubscriber
        {
            get
            {
                return m_ResQSubscriber;
            }
            set
            {
                m_ResQSubscriber =value;
            }
        }
        [Description("Indicates if the query returns error after it is over.")]
        public override bool Error
        {
            get
            {
                // Mirrors the Query return: both change only when a record is found.
                if (this.m_bResult)
                {
                    return false; 
                }
                else
                {
                    return true; 
                }
            }
        }

        [Browsable(true)]
        public override DateTime TimeStamp
        {
            // Parsed with DateTime.Parse on every read, so a timestamp string from the instrument
            // that does not parse raises FormatException here. The queue path of Query does not
            // set the timestamp, so it keeps the placeholder from ResetVars.
            get { return DateTime.Parse(m_TimeStamp); }

        }
        [Browsable(true)]
        public override string TimeStampAsString
        {
            get { return m_TimeStamp; }

        }
        #endregion Inspectors

        /// <summary>
        /// Query for Cell reselction details  result from eAADLSObject.
        /// 	
        /// eAADLSObject.FindFirstResultFromQ( eAA_CellReselectionResult, out index );
        /// eAADLSObject.GetTestResultFromQ ( eAA_CellReselectionResult, index, out TimeStamp, out Description , out Result);
        /// </summary>
        public override DLSResultEnum Query()
        {
            DLSResultEnum result = new DLSResultEnum();
            result = DLSResultEnum.DLS_ERROR;
            ResetVars();
            bool value = false;

            try
            {
                // The emulator is looked up from the selected platform on every Query, through the
                // LTE reference given to the constructor.
                CeAirAccess Instrument = (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];

                // When the common LTE queue is not running, results are read straight from the
                // instrument's per-type result queue; otherwise they come from the shared event
                // queue in the else branch.
                if (Instrument.IsLTECommonQueueStarted == false)
                {

                    // FindNextResult and FindPreviousResult start from this stored position
                    // through ref; FindFirstResult and FindLastResult ignore it and replace it
                    // through out.
                    uint index = m_ResultQPosition;

                    switch (m_ResultType)
                    {
                        case LTEDefinition.QueryTypeEnum.FindFirstResult:

                            DLSLogging.Trace("eAADLSObject.FindFirstResultFromQ:", CeAirAccess.eAAResultEnum.eAAResult_CellReselectionResult);

                            value = Instrument.FindFirstResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_CellReselectionResult, out index);
                            break;

                        case LTEDefinition.QueryTypeEnum.FindNextResult:
                            DLSLogging.Trace("eAADLSObject.FindNextResultFromQ:", CeAirAccess.eAAResultEnum.eAAResult_CellReselectionResult, m_ResultQPosition);
                            value = Instrument.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_CellReselectionResult, ref index);
                            break;

                        case LTEDefinition.QueryTypeEnum.FindPreviousResult:
                            DLSLogging.Trace("eAADLSObject.FindPreviousResultFromQ:", CeAirAccess.eAAResultEnum.eAAResult_CellReselectionResult, m_ResultQPosition);
                            value = Instrument.FindPreviousResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_CellReselectionResult, ref index);
                            break;

                        case LTEDefinition.QueryTypeEnum.FindLastResult:
                            DLSLogging.Trace("eAADLSObject.FindLastResultFromQ:", CeAirAccess.eAAResultEnum.eAAResult_CellReselectionResult);
                            value = Instrument.FindLastResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_CellReselectionResult, out index);
                            break;

                        default:
                            // This DLSException is caught below and rethrown with the query prefix
                            // added to its message.
                            throw new DLSException("Error Query Type in GetCellReSelectionDetails API.");
                    }

                    // Stored whatever the search returned, found or not, so the next relative
                    // query starts from there.
                    m_ResultQPosition = index;

                    // When nothing is found, the outputs stay as ResetVars left them and DLS_ERROR
                    // is returned.
                    if (value)
                    {
                        string description;
                        bool testResult;
                        DLSLogging.Trace("eAADLSObject.GetTestResultFromQ:", CeAirAccess.eAAResultEnum.eAAResult_CellReselectionResult);
                        // The record is read at the position just found; the timestamp goes
                        // straight into m_TimeStamp and the description is parsed below.
                        Instrument.GetTestResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_CellReselectionResult, m_ResultQPosition,
                                                          out m_TimeStamp, out description, out testResult);
                        DLSLogging.Trace("Results got from eAADLSObject.GetTestResultFromQ:",
                            m_TimeStamp, description, testResult);
                        
                        // The description is split on spaces; the token after the first "from" is
                        // the source cell type and the token after the first "to" is the
                        // destination type. For example, "Reselection from LTE cell 1 to LTE cell
                        // 2" puts "from" at 1 and "to" at 5, so both types are "LTE", and the IDs,
                        // read three tokens further on at 4 and 8, are "1" and "2".
                        string[] Temp = description.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

                        int index1;
                        int index2;

                        index1 = Array.IndexOf(Temp, "from");
                        index2 = Array.IndexOf(Temp, "to");  

                        m_SourceCellType = Temp[index1 + 1];
                        m_DestCellType = Temp[index2 + 1];
                        // Cell IDs are parsed only when both ends are LTE; for any other pair the
                        // IDs stay empty strings.
                        if (m_DestCellType == "LTE" && m_SourceCellType == "LTE")
                        {
                            m_SourceCellID = Temp[index1 + 3];
                             m_DestCellID = Temp[index2 + 3];
                        }
                        if (testResult == true)
                        {
                            m_IsPassed = true;
                            m_Result = LTEDefinition.Result.Pass;
                            this.m_bResult = true;
                        }
                        else
                        {
                            m_IsPassed = false;
                            // A failed reselection still returns DLS_SUCCESS and Error stays false,
                            // because the query itself worked.
                            m_Result = LTEDefinition.Result.Fail;
                            this.m_bResult = true;
                        }
                        result = DLSResultEnum.DLS_SUCCESS;
                    }
                }

                else   // Queue based operation
                {
                    DLSLogging.Trace("DLS Result Queue: GetResults", ResultEnum.Result_CellReselectionResult.ToString());
                    CLTEEventResultQueue resq = Instrument.LTEEventQueue;

                    // The subscriber must have the cell reselection result type configured in the
                    // event queue. Otherwise Query returns DLS_ERROR at once, with the outputs
                    // cleared and the position unchanged.
                    if (resq.ResultTypeConfiged(this.m_ResQSubscriber, ResultEnum.Result_CellReselectionResult) == false)
                    {
                        DLSLogging.Trace("Warning:Not configure RRCState result type in the queue");
                        result = DLSResultEnum.DLS_ERROR;
                        return result;
                    }

                    // The stored m_ResultQPosition is used as the starting point for FindNext and
                    // FindPrevious, as in the direct-instrument path.
                    uint position = m_ResultQPosition;

                    // Unlike the direct path, this switch has no default case: an unlisted
                    // QueryType leaves value false, so the stored position is kept and DLS_ERROR
                    // is returned.
                    switch (m_ResultType)
                    {
                        case LTEDefinition.QueryTypeEnum.FindFirstResult:
                            DLSLogging.Trace("ResultQ.FindFirstResultFromQ:", 
                                ResultEnum.Result_CellReselectionResult);

                            value = resq.FindFirstResultFromQ(this.m_ResQSubscriber, 
                                ResultEnum.Result_CellReselectionResult,out position);
                            break;

                        case LTEDefinition.QueryTypeEnum.FindNextResult:
                            DLSLogging.Trace("ResultQ.FindNextResultFromQ:", 
                                ResultEnum.Result_CellReselectionResult);
                            value = resq.FindNextResultFromQ(this.m_ResQSubscriber, 
                                ResultEnum.Result_CellReselectionResult, ref position);
                            break;

                        case LTEDefinition.QueryTypeEnum.FindLastResult:
                            DLSLogging.Trace("ResultQ.FindLastResultFromQ:", 
                                ResultEnum.Result_CellReselectionResult);
                            value = resq.FindLastResultFromQ(this.m_ResQSubscriber, 
                                ResultEnum.Result_CellReselectionResult, out position);
                            break;
                        case LTEDefinition.QueryTypeEnum.FindPreviousResult:
                            DLSLogging.Trace("ResultQ.FindPreviousResultFromQ:", 
                                ResultEnum.Result_CellReselectionResult);
                            value = resq.FindPreviousResultFromQ(this.m_ResQSubscriber, 
                                ResultEnum.Result_CellReselectionResult, ref position);
                            break;

                    }
                    // Written back whether or not a record was found, as in the direct path.
                    m_ResultQPosition = position;

                    if (value)
                    {
                        // Here the queue record supplies types and IDs directly, for any cell
                        // types. It carries no pass flag, so a found record is always reported as
                        // Pass.
                        resq.GetCellReselectionDetailsFromQ(this.m_ResQSubscriber, m_ResultQPosition,
                            out m_SourceCellType, out m_SourceCellID,
                            out m_DestCellType, out m_DestCellID);

                        m_IsPassed = true;
                        m_Result = LTEDefinition.Result.Pass;
                        this.m_bResult = true;
                        result = DLSResultEnum.DLS_SUCCESS;
                    }
                }
            }
            catch (DLSException e)
            {
                DLSLogging.Trace("Exception = ",e.Message);
                throw new DLSException("Exception during GetCellReselectionDetails query" + e.Message);
            }

            return result;
        
        }
    }
}
