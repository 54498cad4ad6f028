/*
 * Reads one cell redirection result record from the network emulator instrument and exposes its
 * details as read-only properties for a query step. Callers set HandoverType, QueryType,
 * QueryPosition and ResQSubscriber, then call Query, which clears the previous outputs under a
 * lock shared by all instances. Query picks one of two sources: the instrument's own result queue,
 * or the DLS result queue keyed by subscriber when the LTE common queue is started. In each source
 * it finds a record by position, then reads either numeric LTE-to-LTE fields or a text line that
 * is parsed for the source and destination cell types. The stored position is written back after
 * every lookup, so repeated FindNext or FindPrevious calls walk the queue.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml.Schema;
using System.ComponentModel;
using System.Drawing.Design;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Class contains method to be used with API GetCellRedirectionDetails.\n
    /// <b>Details:</b>\n
    /// Test plan reference    :  LTE_L3_Measurements_Master_Plan_V1.17.doc.\n
    /// Class                  :  GetCellRedirectionDetails.\n
    /// Parameters were added  :  QueryPosition, QueryType, HandoverType, ResQSubscriber and SourceCellType, DestCellType, IsPassed, SourcePhyCellID, TargetPhyCellID, TargetChannel.\n
    /// Variables              :
    ///     <b>m_SourceCellType</b>    - The source cell type of the redirection details.\n
    ///     <b>m_DestCellType</b>      - The destination cell type of the redirection details.\n
    ///     <b>m_SourcePhyCellID</b>   - The source physical cell ID.\n
    ///     <b>m_TargetPhyCellID</b>   - The target physical cell ID.\n
    ///     <b>m_TargetChannel</b>     - The target channel number.\n
    ///     <b>m_IsPassed</b>          - Indicates the Redirection result(pass or fail) if the query does NOT return error.\n
    ///     <b>m_Result</b>            - Holds the result of the API call after the query is over.
    ///                                        Values can be Pass, Fail or No Result
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class GetCellRedirectionDetails : BaseQueryStep 
    {
        /// <summary>
        /// Set to true only by the Pass branches of Query and cleared by ResetVars. Error is
        /// derived from it alone, so a query that found a Fail record, or found nothing, reports
        /// Error as true.
        /// </summary>
        private bool m_CompletedWithResult;        
        /// <summary>
        /// Chooses both the result type searched for in the queue and which detail call Query
        /// makes. LTE-to-LTE reads physical cell IDs and a channel; IRAT parses cell types out of a
        /// text result.
        /// </summary>
        public enum HandoverTypeEnum
        {
            HandoverType_LTEtoLTE = 1,
            HandoverType_IRAT = 2
        }

        /// <summary>
        /// Binary serialization skips this field, so an instance that has been deserialized holds
        /// null here until it is assigned again. Query reaches the instrument through it and needs
        /// it set.
        /// </summary>
        [NonSerialized]
        internal LTE LTERef;

        #region API Parameters
        /// <summary>
        /// HandoverType is used to specify the handover type.
        /// The default value is IRAT.
        /// </summary>
        [Category("Options")]
        [Description("Get/set the handover type of the query")]
        public HandoverTypeEnum HandoverType
        {
            get { return m_HandoverTyp; }
            set { m_HandoverTyp = value; }
        }

        /// <summary>
        /// QueryPosition is used to specify the position in the result queue.
        /// The default value is 0. 
        /// </summary>
        [Category("Options")]
        [Description("Get/set the query position of the result Queue")]
        public uint QueryPosition
        {
            get { return m_ResultQPosition; }
            set { m_ResultQPosition = value; }
        }

        /// <summary>
        /// The default value is FindFirstResult. The user may ask for the next result or the previous result.
        /// </summary>
        [Category("Options")]
        [Description("Get/set the query type of the result Queue")]
        public LTEDefinition.QueryTypeEnum QueryType
        {
            get { return m_ResultType; }
            set { m_ResultType = value; }            
        }

        [Description("Get the source cell type of the redirection details.")]
        [Category("Common Details")]
        public string SourceCellType
        {
            get { return m_SourceCellType; }            
        }

        [Category("Common Details")]
        [Description("Get the destination cell type of the redirection details.")]
        public string DestCellType
        {
            get { return m_DestCellType; }
        }

        [Category("LTE-LTE Details")]
        [Description("Gets the source physical cell ID of LTE-LTE redirection details.")]
        public int SourcePhyCellID
        {
            get {return m_SourcePhyCellID;}
        }

        [Category("LTE-LTE Details")]
        [Description("Gets the target physical cell ID of LTE-LTE redirection details.")]
        public int TargetPhyCellID
        {
            get { return m_TargetPhyCellID; }
        }

        [Category("LTE-LTE Details")]
        [Description("Gets the target channel of LTE-LTE redirection details.")]
        public int TargetChannel
        {
            get { return m_TargetChannel; }
        }

        /// <summary>
        /// Hidden from the property grid; Result carries the same outcome as Pass, Fail or
        /// No_Result.
        /// </summary>
        [Browsable(false)]
        [Description("Indicates the Redirection result(pass or fail) if the query does NOT return error.")]
        public bool IsPassed
        {
            get { return m_IsPassed; }
        }       
       
       /// <summary>
        /// Provides the result of the API call after the query is over. To return these value, \n
        /// the user has to set QueryType as FindFirstResult or FindNextResult or FindPreviousResult or FindLastResult method
        /// </summary>
        [Description("Indicates the Redirection result after the query is over")]
        public LTEDefinition.Result Result
        {
            // Stays No_Result after a query unless the record found is classified as Pass or Fail.
            get { return m_Result; }
        }

        /// <summary>
        /// Returns true if query completed with error or false if completed successfully
        /// </summary>
        [Description("Indicates if the query returns error after it is over.")]
        public override bool Error
        {
            // Computed on every read from m_CompletedWithResult rather than from the DLSResultEnum
            // that Query returns. A query can therefore return DLS_SUCCESS while Error is true,
            // for example when the record found is a Fail.
            get
            {
                if (m_CompletedWithResult)
                {
                    return false;
                }
                return true;
            }
        }

        #endregion

        #region private members

        private string m_SourceCellType;

        private string m_DestCellType;

        private int m_SourcePhyCellID;

        private int m_TargetPhyCellID;

        private int m_TargetChannel;

        private bool m_IsPassed;

        private LTEDefinition.Result m_Result;
        private uint m_ResultQPosition;
        private LTEDefinition.QueryTypeEnum m_ResultType;

        private HandoverTypeEnum m_HandoverTyp;
        /// <summary>
        /// Static, so Query calls on every instance of this class run one at a time, even when they
        /// use different LTE references.
        /// </summary>
        [NonSerialized]
        protected static object m_GetCellRedirectionDetails_Lock = new object();

        [Description("Get/set the subsciber of LTE DLS Result Queue")]
        [Category("Options")]
        public string ResQSubscriber
        {
            get { return m_ResQSubscriber; }
            set { m_ResQSubscriber = value; }
        }
        private string m_ResQSubscriber;

        #endregion
      
        #region Constructors

        /// <summary>
        /// Stores the LTE reference and then sets the defaults, so a new step queries the first
        /// IRAT result at position 0 for the default subscriber.
        /// </summary>
        public GetCellRedirectionDetails(LTE instance)            
        {
            LTERef = instance;
            InitializeVars();
        }       
        #endregion

        #region Protected Methods

        /// <summary>
        /// Initializes the variables
        /// </summary>
        protected override void InitializeVars()
        {
            // A value of -1 in the three integer outputs means no LTE-to-LTE record has been read
            // yet. Empty strings mean the same for the cell types.
            m_SourceCellType = "";
            m_DestCellType = "";
            m_SourcePhyCellID = -1;
            m_TargetPhyCellID = -1;
            m_TargetChannel = -1;

            m_IsPassed = false;
            m_Result = LTEDefinition.Result.No_Result;

            // These four inputs are set only here. ResetVars leaves them alone, so they persist
            // between queries.
            m_ResultType = LTEDefinition.QueryTypeEnum.FindFirstResult;
            m_ResultQPosition = 0;


            m_HandoverTyp = HandoverTypeEnum.HandoverType_IRAT;
            m_ResQSubscriber = LTEDefinition.ResQSubscriber;            

        }
        /// <summary>
        /// Reset all the variables
        /// </summary>
        protected void ResetVars()
        {
            // Clears only the output values before each query, so outputs from an earlier call
            // never show through. Query type, position, handover type and subscriber stay as the
            // caller left them, which lets a later FindNext continue from the stored position.
            m_SourceCellType = "";
            m_DestCellType = "";
            m_SourcePhyCellID = -1;
            m_TargetPhyCellID = -1;
            m_TargetChannel = -1;

            m_IsPassed = false;
            m_Result = LTEDefinition.Result.No_Result;

            m_CompletedWithResult = false;

        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Atomic function to query Redirection Results during LTE cell redirection. \n
        /// The Query method was overridden to query Redirection Results and update all the required parameters.\n
        /// <b>Return whether the result is configured as error (false) or success (true) </b>
        /// </summary>
        public override DLSResultEnum Query()
        {
            // The whole query, including the early return in queue mode, runs inside the static
            // lock, and the lock is released on any exit, including exceptions.
            lock (m_GetCellRedirectionDetails_Lock)
            {
                // Becomes DLS_SUCCESS only when a queue lookup finds a record. A failed lookup
                // returns DLS_ERROR with the outputs still in their reset state.
                DLSResultEnum res = DLSResultEnum.DLS_ERROR;

                ResetVars();
                bool bSuccess = false;

                try
                {                    
                    // Every lookup goes through the instrument registered under the network
                    // emulator key of the selected platform.
                    CeAirAccess eAADLSObject = (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    
                    // IRAT is the default result type, and only the LTE-to-LTE handover type
                    // switches it. The same choice is made again in queue mode with the queue's
                    // own enum.
                    CeAirAccess.eAAResultEnum testType = CeAirAccess.eAAResultEnum.eAAResult_CellRedirectionResult;

                    if (HandoverTypeEnum.HandoverType_LTEtoLTE == m_HandoverTyp)
                    {
                        testType = CeAirAccess.eAAResultEnum.eAAResult_LTECellRedirectionResult;
                    }
                    DLSLogging.Trace("IsLTECommonQueueStarted is :"+eAADLSObject.IsLTECommonQueueStarted);
                    // When the common queue is not started, results are read straight from the
                    // instrument. Otherwise the else branch reads them from the DLS result queue
                    // for the subscriber.
                    if (!eAADLSObject.IsLTECommonQueueStarted)
                    {
                        // First and Last overwrite QPosition through out. Next and Previous take
                        // the stored position as their starting point and move it.
                        uint QPosition = m_ResultQPosition;
                        switch (m_ResultType)
                        {
                            case LTEDefinition.QueryTypeEnum.FindFirstResult:
                                DLSLogging.Trace("eAADLSObject.FindFirstResultFromQ:", testType);
                                bSuccess = eAADLSObject.FindFirstResultFromQ(testType, out QPosition);
                                break;

                            case LTEDefinition.QueryTypeEnum.FindNextResult:
                                DLSLogging.Trace("eAADLSObject.FindNextResultFromQ:", testType, m_ResultQPosition);
                                bSuccess = eAADLSObject.FindNextResultFromQ(testType, ref QPosition);
                                break;

                            case LTEDefinition.QueryTypeEnum.FindPreviousResult:
                                DLSLogging.Trace("eAADLSObject.FindPreviousResultFromQ:", testType, m_ResultQPosition);
                                bSuccess = eAADLSObject.FindPreviousResultFromQ(testType, ref QPosition);
                                break;

                            case LTEDefinition.QueryTypeEnum.FindLastResult:
                                DLSLogging.Trace("eAADLSObject.FindLastResultFromQ:", testType);
                                bSuccess = eAADLSObject.FindLastResultFromQ(testType, out QPosition);
                                break;

                            // An undefined query type throws here, and the catch block below wraps
                            // the message again before rethrowing.
                            default:
                                throw new DLSException("Error Query Type in GetCellRedirectionDetails API.");
                        }

                        // Written back whether or not the lookup succeeded, so the next Next or
                        // Previous call starts from whatever position the instrument returned.
                        m_ResultQPosition = QPosition;

                        if (bSuccess)
                        {
                            if (HandoverTypeEnum.HandoverType_LTEtoLTE == m_HandoverTyp)
                            {
                                DLSLogging.Trace("eAADLSObject.GetLTELTERedirectionResultDetails");

                                // The out arguments write straight into the fields behind
                                // SourcePhyCellID, TargetPhyCellID, IsPassed and TargetChannel, so
                                // no copying step follows.
                                eAADLSObject.
                                              GetLTELTERedirectionResultDetails
                                              (m_ResultQPosition, out m_SourcePhyCellID,
                                                                  out m_TargetPhyCellID, out m_IsPassed, out m_TargetChannel);

                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG,
                                   "GetLTELTERedirectionResultDetails.SourcePhyCellID:", m_SourcePhyCellID.ToString());
                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG,
                                    "GetLTELTERedirectionResultDetails.m_TargetPhyCellID:", m_TargetPhyCellID.ToString());
                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG,
                                    "GetLTELTERedirectionResultDetails.bSuccess:", m_IsPassed.ToString());
                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG,
                                    "GetLTELTERedirectionResultDetails.m_TargetChannel:", m_TargetChannel.ToString());
                                //The destination and source cell type is LTE by default
                                m_SourceCellType = "LTE";
                                m_DestCellType = "LTE";
                               // Only a passed record sets the completion flag. A failed one sets
                               // Result to Fail but leaves Error reading true.
                               if (m_IsPassed)
                                {
                                    m_IsPassed = true;
                                    m_Result = LTEDefinition.Result.Pass;
                                    m_CompletedWithResult = true;
                                }
                                else
                                {
                                    m_IsPassed = false;
                                    m_Result = LTEDefinition.Result.Fail;
                                }
                                
                            }
                            else
                            {
                                // The detail call passes the IRAT result constant directly. In
                                // this branch that equals testType, because the LTE-to-LTE case
                                // took the other branch.
                                DLSLogging.Trace("eAADLSObject.GetTestResultFromQ:", CeAirAccess.eAAResultEnum.eAAResult_CellRedirectionResult);
                                string SourceCell, TargetCell;
                                bool PassORFail;
                                eAADLSObject.GetTestResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_CellRedirectionResult,
                                                                m_ResultQPosition,
                                                                out SourceCell,
                                                                out TargetCell,
                                                                out PassORFail);

                                string[] words ;
                                int srcCellPos,dstCellPos;
                                // The cell types are read from the word after "from" and the word
                                // after "to". For "Redirection from LTE to WCDMA SUCCESS" the
                                // words are Redirection, from, LTE, to, WCDMA, SUCCESS, so "from"
                                // is at 1 and "to" at 3, giving source LTE and destination WCDMA.
                                // If a keyword is missing, IndexOf returns -1 and the first word
                                // is taken.
                                words = TargetCell.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                srcCellPos = Array.IndexOf(words, "from");
                                dstCellPos = Array.IndexOf(words, "to");
                                m_SourceCellType = words[srcCellPos + 1];
                                m_DestCellType = words[dstCellPos + 1];
                               // The text is upper-cased, so the match ignores case, and SUCCESS
                               // is tested before FAIL. A line containing neither leaves Result as
                               // No_Result and Error as true, while Query still returns
                               // DLS_SUCCESS.
                               if (TargetCell.ToUpper().Contains("SUCCESS"))
                                {
                                    m_IsPassed = true;
                                    m_Result = LTEDefinition.Result.Pass;
                                    m_CompletedWithResult = true;
                                }
                                else if (TargetCell.ToUpper().Contains("FAIL"))
                                {
                                    m_IsPassed = false;
                                    m_Result = LTEDefinition.Result.Fail;
                                }
                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG,
                                   "GetCellRedirectionDetails(HandoverType_IRAT).srcCellPos:" + srcCellPos.ToString());
                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG,
                                   "GetCellRedirectionDetails(HandoverType_IRAT).dstCellPos:" + dstCellPos.ToString());
                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG,
                                   "GetCellRedirectionDetails(HandoverType_IRAT).SourceCellType:" + m_SourceCellType);
                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG,
                                   "GetCellRedirectionDetails(HandoverType_IRAT).DestCellType:" + m_DestCellType);
                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG,
                                   "GetMeasurementReportDetails(HandoverType_IRAT).Passed:" + m_CompletedWithResult.ToString());
                            }
                            // Success here means a record was found and read. The redirection
                            // outcome itself is reported through Result and IsPassed.
                            res = DLSResultEnum.DLS_SUCCESS;
                        }
                    }
                    else//DLS Result Queue mode
                    { 
                        // In queue mode, each lookup and read is scoped to m_ResQSubscriber, so
                        // separate subscribers can track their own positions in the shared LTE
                        // event queue.
                        DevelopmentLibraryServices.Instruments.CLTEEventResultQueue resultQueue = eAADLSObject.LTEEventQueue;                       

                        // This mirrors the instrument-mode choice of result type, but uses the DLS
                        // queue's enum values.
                        DevelopmentLibraryServices.Instruments.ResultEnum testType1 = DevelopmentLibraryServices.Instruments.ResultEnum.Result_CellRedirectionResult;
                        if (HandoverTypeEnum.HandoverType_LTEtoLTE == m_HandoverTyp)
                        {
                            testType1 = DevelopmentLibraryServices.Instruments.ResultEnum.Result_LTECellRedirectionResult;
                        }
                        // If required result is not configured in result queue, will return error
                        if (!(resultQueue.ResultTypeConfiged(m_ResQSubscriber, testType1)))
                        {
                            DLSLogging.Trace("Warning:Not configure CellRedirectionResult type in the queue");
                            res = DLSResultEnum.DLS_ERROR;
                            // Returning here skips the lookup entirely, so the outputs remain as
                            // ResetVars left them and Error reads true.
                            return res;
                        }

                        DLSLogging.Trace("GetCellRedirectionDetails, m_ResQSubscriber = " + m_ResQSubscriber +
                            "m_HandoverType = " + m_HandoverTyp);

                        // The C# compiler requires a ref argument to be definitely assigned, so it
                        // is seeded from the stored position before the Next and Previous lookups.
                        uint QPosition = m_ResultQPosition; //Must be initialized

                        switch (m_ResultType)
                        {
                            case LTEDefinition.QueryTypeEnum.FindFirstResult:
                                bSuccess = resultQueue.FindFirstResultFromQ(m_ResQSubscriber, testType1, out QPosition);
                                break;

                            case LTEDefinition.QueryTypeEnum.FindNextResult:
                                bSuccess = resultQueue.FindNextResultFromQ(m_ResQSubscriber, testType1, ref QPosition);
                                break;

                            case LTEDefinition.QueryTypeEnum.FindPreviousResult:
                                bSuccess = resultQueue.FindPreviousResultFromQ(m_ResQSubscriber, testType1, ref QPosition);
                                break;

                            case LTEDefinition.QueryTypeEnum.FindLastResult:
                                bSuccess = resultQueue.FindLastResultFromQ(m_ResQSubscriber, testType1, out QPosition);
                                break;

                            default:
                                throw new DLSException("DLS reslut Queue: Error Query Type in GetCellRedirectionDetails API.");
                        }

                        // As in instrument mode, the position is stored even when the lookup
                        // fails.
                        m_ResultQPosition = QPosition;

                        if(bSuccess)
                        {
                            // Already false after ResetVars; both branches below assign it again
                            // from the record.
                            m_IsPassed = false;
                            
                            if (HandoverTypeEnum.HandoverType_LTEtoLTE == m_HandoverTyp)
                            {
                                DLSLogging.Trace("ResultQ.GetCellRedirectionDetailsFromQ, intraLTE handover");
                                //targetChannelNumber,srcphyCellID,targetphyCellID,bIsSuccess
                                string targetChannel, srcphyCellID, targetphyCellID, Success;
                                // In queue mode the LTE-to-LTE details come back as strings, in
                                // the order channel, source ID, target ID, success flag, and are
                                // converted below.
                                resultQueue.GetCellRedirectionDetailsFromQ(m_ResQSubscriber,
                                    out targetChannel, out srcphyCellID, 
                                    out targetphyCellID, out Success); 
                            
                                // Convert.ToInt32 turns a null string into 0 and throws
                                // FormatException for text that is not a number. Convert.ToBoolean
                                // accepts "True" or "False" in any case and treats null as false.
                                m_TargetChannel = Convert.ToInt32(targetChannel);
                                m_SourcePhyCellID = Convert.ToInt32(srcphyCellID);
                                m_TargetPhyCellID = Convert.ToInt32(targetphyCellID);
                                m_IsPassed = Convert.ToBoolean(Success);
                            
                                //The destination and source cell type is LTE by default
                                m_SourceCellType = "LTE";
                                m_DestCellType = "LTE";

                                // Same rule as instrument mode: only Pass sets the completion flag
                                // that Error depends on.
                                if (m_IsPassed)
                                {
                                    m_IsPassed = true;
                                    m_Result = LTEDefinition.Result.Pass;
                                    m_CompletedWithResult = true;
                                }
                                else
                                {
                                    m_IsPassed = false;
                                    m_Result = LTEDefinition.Result.Fail;
                                }
                            
                            }
                            else
                            {
                                DLSLogging.Trace("ResultQ.GetTestResultFromQ:", DevelopmentLibraryServices.Instruments.ResultEnum.Result_CellRedirectionResult);
                                string SourceCell, TargetCell;
                                bool PassORFail;
                                // The IRAT text result is read at the stored position for this
                                // subscriber, in the same way as GetTestResultFromQ in instrument
                                // mode.
                                resultQueue.GetTestResultFromQ(m_ResQSubscriber, 
                                   DevelopmentLibraryServices.Instruments.ResultEnum.Result_CellRedirectionResult,
                                   m_ResultQPosition,
                                   out SourceCell,
                                   out TargetCell,
                                   out PassORFail);

                                // Parse the select cell string
                                string[] words;
                                int srcCellPos, dstCellPos;
                                // The same word-after-keyword parsing as in instrument mode,
                                // applied to the queue's text line.
                                words = TargetCell.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                                srcCellPos = Array.IndexOf(words, "from");
                                dstCellPos = Array.IndexOf(words, "to");
                                m_SourceCellType = words[srcCellPos + 1];
                                m_DestCellType = words[dstCellPos + 1];                                
                                // SUCCESS takes precedence over FAIL, and neither word leaves
                                // Result as No_Result.
                                if (TargetCell.ToUpper().Contains("SUCCESS"))
                                {
                                    m_IsPassed = true;
                                    m_Result = LTEDefinition.Result.Pass;
                                    m_CompletedWithResult = true;

                                    DLSLogging.Trace("interLTE handover success.SourceCellType", m_SourceCellType);
                                    DLSLogging.Trace("interLTE handover success.DestCellType", m_DestCellType);
                                }
                                else if (TargetCell.ToUpper().Contains("FAIL"))
                                {
                                    m_IsPassed = false;
                                    m_Result = LTEDefinition.Result.Fail;

                                    DLSLogging.Trace("interLTE handover fail");
                                }
                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG,
                                   "GetCellRedirectionDetails.SrcCellPos:" + srcCellPos.ToString());
                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG,
                                   "GetCellRedirectionDetails.DstCellPos:" + dstCellPos.ToString());
                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG,
                                   "GetCellRedirectionDetails.SourceCellType:" + m_SourceCellType.ToString());
                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG,
                                   "GetCellRedirectionDetails.DestCellType:" + m_DestCellType.ToString());
                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG,
                                  "GetMeasurementReportDetails.Passed:" + m_CompletedWithResult.ToString());
                            }
                            res = DLSResultEnum.DLS_SUCCESS;
                        }
                        
                    }

                }
                catch (DLSException e)
                {
                    // Only DLSException is handled. The new exception's message is the prefix
                    // followed directly by the original message, so other exception types, such as
                    // a failed conversion, pass up unchanged.
                    DLSLogging.Trace("Exception = ", e.Message);
                    throw new DLSException("Exception during GetCellRedirectionDetails query" + e.Message);
                }

                // Reached after any path that did not throw or return early. The value reports
                // whether a record was found, not whether the redirection passed.
                return res;
            }
        }

        #endregion
    }
    
}
