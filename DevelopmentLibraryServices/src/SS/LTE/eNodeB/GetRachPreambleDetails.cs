/*
 * Reads one RACH preamble record from the network emulator: the preamble index, system frame
 * number, subframe number and timestamp. Query takes one of two paths, chosen by whether the
 * instrument's LTE common queue has been started. Without the common queue, it searches the
 * instrument's results queue by QueryType and keeps the hit position in QueryPosition so
 * FindNextResult continues from it; it refuses to search while the eNodeB's RACH response setting
 * is enabled. With the common queue, it reads through the named subscriber using SearchCriterion.
 * The outcome is read back through Synced, Error and the read-only properties.
 */
using System;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [Serializable()]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class GetRachPreambleDetails : BaseQueryStep
    {
        #region private variables
        private string m_RachPreambleIndex;            // Rach Preamble Index
        private string m_systemFrameNo;              // system FrameNo
        private string m_subFrameNo;                 // subFrameNo
        private SearchCriterionEnum m_Search;        // Criteria used for searching the result(0 - Find First, 1 - Find Next, 2 - Find Last).
        private string m_TimeStamp;                  // Time stamp of the result.
        private string m_Description;                // Not for external use
        private string m_ResQSubscriber;             // LTE DLS Result Queue Subscriber Name
        private QueryTypeEnum m_QueryType;           // Query Type parameter
        /// <summary>
        /// Zero means no position is stored yet; Query then asks the queue for its current position
        /// before searching.
        /// </summary>
        private uint m_ResultQPosition;              // Result Queue Query current position
        /// <summary>
        /// Filled by reference from the instrument; its ToString form becomes m_TimeStamp.
        /// </summary>
        private DateTime m_DateTime;
        #endregion
        #region public properties
        [Description("Returns the current Rach Preamble Index upon executing the Query")]
        public string RachPreambleIndex { get { return m_RachPreambleIndex; } }

        [Description("Returns the current system FrameNo upon executing the Query")]
        public string systemFrameNo { get { return m_systemFrameNo; } }

        [Description("Returns the current RRC State upon executing the Query")]
        public string subFrameNo { get { return m_subFrameNo; } }

        /// <summary>
        /// Used only on the common-queue path; the other path is driven by QueryType.
        /// </summary>
        [Category("Options")]
        public SearchCriterionEnum SearchCriterion
        {
            get { return m_Search; }
            set { m_Search = value; }
        }

        [Description("Get/set the subsciber of LTE DLS Result Queue")]
        [Category("Options")]
        public string ResQSubscriber
        {
            get { return m_ResQSubscriber; }
            set { m_ResQSubscriber = value; }
        }

        /// <summary>
        /// Synced is set by Query; in the common-queue branch, GetResultFromQ writes to it.
        /// </summary>
        [Description("Returns false if Query returned successfully")]
        public override bool Error { get { return !Synced; } }

        [Description("Result TimeStamp as DateTime")]
        [Category("Query Return (Read-only) Properties")]
        public override DateTime TimeStamp { get { return string.IsNullOrEmpty(m_TimeStamp) ? DateTime.MinValue : DateTime.Parse(m_TimeStamp); } }

        [Description("Result TimeStamp as String")]
        [Category("Query Return (Read-only) Properties")]
        public override string TimeStampAsString { get { return m_TimeStamp; } }

        /// <summary>
        /// Used only when the common queue has not been started.
        /// </summary>
        [Category("Query Input Parameters")]
        public QueryTypeEnum QueryType
        {
            get { return m_QueryType; }
            set { m_QueryType = value; }
        }

        /// <summary>
        /// Setting this back to 0 makes the next Query start from the queue's current position.
        /// </summary>
        [Description("Get/set the query position of the result Queue")]
        [Category("Options")]
        public uint QueryPosition
        {
            get { return m_ResultQPosition; }
            set { m_ResultQPosition = value; }
        }
        #endregion
        #region protected and internal parameters 
        [NonSerialized]
        internal eNodeB eNodeBRef = null;
        #endregion
        #region constructor
        public GetRachPreambleDetails(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }//end of GetRachPreambleDetails
        #endregion
        #region Protected methods

        protected override void InitializeVars()
        {
            m_RachPreambleIndex = null;
            m_systemFrameNo = null;
            m_subFrameNo = null;
            m_Search = SearchCriterionEnum.FindFirst;
            m_ResQSubscriber = LTEDefinition.ResQSubscriber;
            m_ResultQPosition = 0;
            m_QueryType = QueryTypeEnum.FindFirstResult;
            // A starting value only; a successful read on the non-queue path overwrites it through
            // the ref argument.
            m_DateTime = DateTime.Now;
        }//end of InitializeVars
        #endregion
        #region public methods for API

        public override DLSResultEnum Query()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            bool bFind = false;
            // Reset first, so a query that finds nothing or throws reports Error as true.
            Synced = false;
            try
            {
                DevelopmentLibraryServices.Instruments.CeAirAccess instObj =
                    (DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI m_eAAObj = instObj.m_eAAObj;

                uint iResultPosition;
                bool bret;
                DevelopmentLibraryServices.Instruments.CLTEEventResultQueue eaaResultQ;
                int iIndex;
                bool bResult;

                DLSLogging.Trace("Enter Query API GetRachPreambleDetails");
                DLSLogging.Trace("eNodeBRef.RRC.ConfigureRachRspEnabled.RachRspEnabled is " + eNodeBRef.RRC.ConfigureRACHRspEnabled.RACHRspEnabled);

                if (!instObj.IsLTECommonQueueStarted)
                { 
                    // If QueryType matches none of the cases below, bFind keeps this call's
                    // result, so the read can still go ahead at the current position.
                    if (0 == this.m_ResultQPosition)
                    {
                        bFind = m_eAAObj.ResultsQ.GetCurrentPosition(ref m_ResultQPosition);
                    }

                    iResultPosition = m_ResultQPosition;
                    // While RACH response is enabled, no search runs and the method returns
                    // DLS_ERROR with Synced false.
                    if (eNodeBRef.RRC.ConfigureRACHRspEnabled.RACHRspEnabled == false)
                    {
                        DLSLogging.Trace("Search direction is " + m_QueryType);

                        switch (m_QueryType)
                        {
                            case QueryTypeEnum.FindFirstResult:
                                DLSLogging.Trace("eAA.ResultsQ.FindFirst(eAAResultEnum.eAAResult_RachPreamble)");
                                bFind = instObj.FindFirstResultFromQ(DevelopmentLibraryServices.Instruments.CeAirAccess.eAAResultEnum.eAAResult_RachPreamble, out iResultPosition);
                                break;
                            case QueryTypeEnum.FindNextResult:
                                DLSLogging.Trace("eAA.ResultsQ.FindNext(eAAResultEnum.eAAResult_RachPreamble)");
                                // FindNext starts from the stored position and moves it by ref,
                                // while FindFirst and FindLast ignore it and return a new position
                                // through out.
                                bFind = instObj.FindNextResultFromQ(DevelopmentLibraryServices.Instruments.CeAirAccess.eAAResultEnum.eAAResult_RachPreamble, ref iResultPosition);                  
                                break;
                            case QueryTypeEnum.FindLastResult:
                                DLSLogging.Trace("eAA.ResultsQ.FindLast(eAAResultEnum.eAAResult_RachPreamble)");
                                bFind = instObj.FindLastResultFromQ(DevelopmentLibraryServices.Instruments.CeAirAccess.eAAResultEnum.eAAResult_RachPreamble, out iResultPosition);
                                break;
                            default:
                                break;
                        }
                        // Stored so that a later FindNextResult continues after this hit.
                        m_ResultQPosition = iResultPosition;
                        DLSLogging.Trace("bFind is " + bFind);

                        if (bFind == true)
                        {
                            DLSLogging.Trace("get::eAA.ResultsQ.GetRachPreambleDetails,Search the message with the criterion: " + m_QueryType.ToString());
                            bret = true;
                            // The record is read only if the queue accepts the position. Synced
                            // and DLS_SUCCESS are still set once a hit is found, and then the
                            // output fields keep their earlier values.
                            bret = m_eAAObj.ResultsQ.SetCurrentPosition(m_ResultQPosition);
                            if (bret == true)
                            {
                                m_eAAObj.ResultsQ.GetRachPreambleDetails(ref m_RachPreambleIndex, ref m_systemFrameNo, ref m_subFrameNo, ref this.m_DateTime);
                                m_TimeStamp = m_DateTime.ToString();

                                DLSLogging.Trace("eAA.LTE.GetRachPreambleDetails Query information", m_RachPreambleIndex, m_systemFrameNo, m_subFrameNo, m_TimeStamp);
                            }

                            Synced = true;
                            result = DLSResultEnum.DLS_SUCCESS;
                        }
                    }
                    else
                    {
                        DLSLogging.Trace("eNodeBRef.RRC.ConfigureRachRspEnabled.RachRspEnabled has been setting to true, can not query GetRachPreambleDetails in this condition.");
                        Synced = false;
                        result = DLSResultEnum.DLS_ERROR;
                    }
                }
                else
                {
                    DLSLogging.Trace("DLS Result Queue: GetResults", DevelopmentLibraryServices.Instruments.ResultEnum.Result_RachPreamble.ToString());
                    eaaResultQ = instObj.LTEEventQueue;
                    // The subscriber must have the RACH preamble result type configured; otherwise
                    // DLS_ERROR is returned and Synced stays false.
                    if (!eaaResultQ.ResultTypeConfiged(m_ResQSubscriber, DevelopmentLibraryServices.Instruments.ResultEnum.Result_RachPreamble))
                    {
                        DLSLogging.Trace("Warning:Not configure RachPreamble result type in the queue");
                        result = DLSResultEnum.DLS_ERROR;
                        return result;
                    }

                    switch (m_Search)
                    {
                        case SearchCriterionEnum.FindFirst:
                        case SearchCriterionEnum.FindNext:
                        case SearchCriterionEnum.FindLast:
                            iIndex = 0;
                            DLSLogging.Trace("Get::ResultsQ::" + m_Search + "," + DevelopmentLibraryServices.Instruments.ResultEnum.Result_RachPreamble);
                            // The cast carries the numeric value 0, 1 or 2 over unchanged, and
                            // Synced is written by this call rather than by the success checks
                            // below.
                            bFind = eaaResultQ.GetResultFromQ(m_ResQSubscriber, DevelopmentLibraryServices.Instruments.ResultEnum.Result_RachPreamble, iIndex, out   m_TimeStamp, out m_Description, out Synced, (DevelopmentLibraryServices.Instruments.SearchOrderEnum) m_Search);
                            break;
                        default:
                            break;
                    }

                    // When nothing is found, result stays DLS_ERROR.
                    if (bFind)
                    {
                        bResult = true;
                        bResult = eaaResultQ.GetRachPreambleDetailsFromQ(m_ResQSubscriber, out m_RachPreambleIndex,out m_systemFrameNo, out m_subFrameNo);
                        if (!bResult)
                        {
                            DLSLogging.Trace("GetRachPreambleDetailsFromQ fail");
                            // Returns DLS_ERROR without clearing the Synced value that
                            // GetResultFromQ set.
                            return result;
                        }
                        else
                        {
                            DLSLogging.Trace("GetRachPreambleDetailsFromQ success");
                            result = DLSResultEnum.DLS_SUCCESS;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Every failure, including a missing instrument or eNodeB reference, comes out as
                // a DLSException with the inner message appended.
                throw new DLSException("Exception during GetRRCState query" + e.Message);
            }
            return result;
        }//end of Query

        /// <summary>
        /// The numbers 0, 1 and 2 match SearchCriterionEnum value for value, but each enum drives a
        /// different path.
        /// </summary>
        public enum QueryTypeEnum
        {
            FindFirstResult = 0,
            FindNextResult = 1,
            FindLastResult = 2,
        };

        public enum SearchCriterionEnum
        {
            FindFirst = 0,
            FindNext = 1,
            FindLast = 2,
        };
    }//end of GetRachPreambleDetails
    #endregion
}//end of namespace eNodeB
