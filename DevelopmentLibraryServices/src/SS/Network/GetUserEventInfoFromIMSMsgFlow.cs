/*
 * Searches an instrument result queue for an IMS message-flow user event and exposes what it finds
 * as read-only results: the event index, paired name and value lists, instance id, server number
 * and timestamp. Query reads from one of three queues. With no protocol tester it uses the network
 * emulator's own queue, or that emulator's LTE event queue once its common queue has started. With
 * a protocol tester it uses the tester's LTE result queue. The queue position is kept in
 * m_ResultQPosition between calls, so repeated FindNext queries walk forward through successive
 * events. Error reports whether the last Query set Synced.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices.SS.Network
{
    /// <summary>
    /// Get information on the user event received from IMS
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    public class GetUserEventInfoFromIMSMsgFlow : BaseQueryStep
    {
        /// <summary>
        /// Both lists hold 14 slots, filled with empty strings by InitializeVars before any event
        /// details are copied in.
        /// </summary>
        private const int MAX_NAME_LIST_LENGTH = 14;
        private const int MAX_VALUE_LIST_LENGTH = 14;

        /// <summary>
        /// Not serialized, so a deserialized step has a null network reference until one is
        /// assigned, and Query would fail on it.
        /// </summary>
        [NonSerialized]
        internal Network NetworkRef;
        #region PRIVATE_VAR
        //-------Result Values-----------------------
        private string m_TimeStamp = null;
        /// <summary>
        /// Query never clears these result fields; on the non-tester paths, a search that finds
        /// nothing leaves the values from the last event found.
        /// </summary>
        private int m_EventIndex;
        private int m_NumName;
        private string[] m_NameList;
        private string[] m_ValueList;
        private int m_InstanceID;
        private int m_ServerNum;
        //-------Paramaeters-----------------------
        private uint m_ResultQPosition;
        /// <summary>
        /// When true, the next non-tester Query first moves the emulator queue to m_ResultQPosition
        /// and then clears this flag, so the move happens once.
        /// </summary>
        private bool m_ResultQPosition_IsDirty;
        /// <summary>
        /// Read only on the two non-tester paths; the protocol tester path uses m_SearchOrder
        /// instead.
        /// </summary>
        private SearchCriterionEnum m_Search;
        //Advance
        private string m_Description;
        /// <summary>
        /// This initializer is replaced at once by InitializeVars, which sets the subscriber from
        /// LTEDefinition.ResQSubscriber.
        /// </summary>
        private string m_resQSubscriber = "Default";
        /// <summary>
        /// Read only on the protocol tester path, where it is cast to Instruments.SearchOrderEnum.
        /// </summary>
        private DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum m_SearchOrder;

        #endregion
        #region PARAMETERS
        /// <summary>
        /// Get/set the query position of the result Queue
        /// </summary>
        [System.ComponentModel.Category("Options")]
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Description("Get/set the query position of the result Queue")]
        public uint QueryPosition
        {
            // Returns the position Query last stored, which is the queue's current position after
            // the last successful search on the non-tester paths.
            get { return this.m_ResultQPosition; }
            set
            {
            }
        }
        /// <summary>
        /// Get/set the subscriber of Result Queue
        /// </summary>
        [System.ComponentModel.Category("Options")]
        [System.ComponentModel.Description("Get/set the subscriber of Result Queue")]
        public string ResQSubscriber
        {
            // The subscriber name selects which consumer's view of the LTE queue is searched; it
            // is not used on the emulator's own queue path.
            get { return this.m_resQSubscriber; }
            set { this.m_resQSubscriber = value; }
        }
        // <summary>
        // Get/set the search criterion to Result Queue
        // </summary>
        [System.ComponentModel.Category("Common")]
        [System.ComponentModel.Description("Get/set the search order to Result Queue")]
        public new LTE.LTEDefinition.SearchCriterionEnum LTESearchCriterion
        {
            // Its numeric value is cast straight to Instruments.SearchOrderEnum in Query, so the
            // two enums' members must keep the same underlying values.
            get { return this.m_SearchOrder; }
            set { this.m_SearchOrder = value; }
        }
        #endregion
        #region RESULT
        /// <summary>
        /// Get the verify result: pass or fail
        /// </summary>
        [System.ComponentModel.Category("Common")]
        public override bool Error { get { return Synced == false; } }
		[System.ComponentModel.Category("Common")]
        [System.ComponentModel.Browsable(true)]
		public override DateTime TimeStamp
		{
			// DateTime.MinValue while no timestamp has been read, as m_TimeStamp starts as null
			// until a query finds a user event.
			get	{ return string.IsNullOrEmpty(m_TimeStamp) ? DateTime.MinValue : DateTime.Parse(m_TimeStamp); }
		}
		/// <summary>
		/// Hands back the unparsed timestamp string, so the value can still be read even if
		/// TimeStamp's DateTime.Parse would reject it.
		/// </summary>
		[System.ComponentModel.Category("Common")]
        [System.ComponentModel.Browsable(true)]
		public override string TimeStampAsString
		{
			get	{ return m_TimeStamp; }
		}
        /// <summary>
        /// Category: Event Index
        /// </summary>
        [System.ComponentModel.Category("Result Details")]
        public int EventIndex
        {
            get { return m_EventIndex; }
        }
        /// <summary>
        /// Category: Number of Name
        /// </summary>
        [System.ComponentModel.Category("Result Details")]
        public int NumName
        {
            // Count of leading entries in NameList and ValueList that hold the event's data;
            // Query's trace loops read indices 0 through NumName-1.
            get { return m_NumName; }
        }
        /// <summary>
        /// Name List of ( to, from, Call-ID...)
        /// </summary>
        [System.ComponentModel.Category("Result Details")]
        public string[] NameList
        {
            // Paired by index with ValueList: ValueList[i] is the value for the name in
            // NameList[i], as the trace loops in Query show.
            get { return m_NameList; }
        }
        /// <summary>
        /// Value List Of ( to header value, from header value, callid header value...)
        /// </summary>
        [System.ComponentModel.Category("Result Details")]
        public string[] ValueList
        {
            get { return m_ValueList; }
        }
        /// <summary>
        /// Instance id of the message 
        /// </summary>
        [System.ComponentModel.Category("Common")]
        public int InstanceID
        {
            get { return m_InstanceID; }
        }
        /// <summary>
        /// 0 represents Client; 1 represents Server
        /// </summary>
        [System.ComponentModel.Category("Common")]
        public int ServerNum
        {
            get { return m_ServerNum; }
        }
        /// <summary>
        /// Search Criterion
        /// </summary>
        public enum SearchCriterionEnum
        {
            /// <summary>
            /// Find First
            /// </summary>
            FindFirst = 0,
            /// <summary>
            /// Find Next
            /// </summary>
            FindNext,
            /// <summary>
            /// Find last
            /// </summary>
            FindLast,
        }
        /// <summary>
        /// Search Criterion
        /// </summary>
        [System.ComponentModel.Category("Options")]
        public SearchCriterionEnum SearchCriterion
        {
            // The default set by InitializeVars is FindNext. On the non-tester paths, a first
            // query at position 0 still acts as FindFirst.
            get { return this.m_Search; }
            set { this.m_Search = value; }
        }
        #endregion
        /// <summary>
        /// Runs InitializeVars, so Synced starts false and Error reports true until a Query
        /// succeeds.
        /// </summary>
        public GetUserEventInfoFromIMSMsgFlow(Network instance)
        {
            this.NetworkRef = instance;
            this.InitializeVars();
        }
        protected override void InitializeVars()
        {
            // Resets results, position and search options together; the lists are replaced with
            // new arrays of empty strings.
            Synced = false;
            m_TimeStamp = null;
            m_EventIndex = 0;
            m_NumName = 0;
            // The lists are fresh 14-element arrays and are passed by ref to the detail readers,
            // which may fill them in place or replace them.
            m_NameList = new string[MAX_NAME_LIST_LENGTH] {"","","","","","","","","","","","","","" };
            m_ValueList = new string[MAX_VALUE_LIST_LENGTH] {"","","","","","","","","","","","","","" };
            m_InstanceID = 0;
            m_ServerNum = 0;
            m_ResultQPosition = 0;
            m_ResultQPosition_IsDirty = false;
            this.m_Search = SearchCriterionEnum.FindNext;
            this.m_resQSubscriber = DevelopmentLibraryServices.SS.LTE.LTEDefinition.ResQSubscriber;
            this.m_SearchOrder = DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.FindFirst;
        }
        /// <summary>
        /// executes the actual query.
        /// </summary> 
        public override DLSResultEnum Query()
        {
            // SearchResult records whether the chosen Find call located an event; event details
            // are only read when it is true.
            bool SearchResult = false;
            CeAirAccess.eAAResultEnum eAAResultQueryObject = CeAirAccess.eAAResultEnum.eAAResult_IMSMsgFlowUserEvent;
            Synced = false;
            // Stays DLS_ERROR only for the early return on an unconfigured LTE queue subscriber;
            // every other normal exit ends at the final DLS_SUCCESS.
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            DLSMain.InstrumentAPITrace("GetUserEventInfoFromIMSMsgFlow.Query()");
            try
            {
                // An explicit cast, so a selected platform of another type throws
                // InvalidCastException before the null check; the catch below wraps that into a
                // DLSException.
                C8100_BSeries c8100Platform = (C8100_BSeries)(NetworkRef.DLSRef.SelectedPlaform);
                if (null == c8100Platform)
                    throw new Exception("platform null ");

                // Splits on the platform: without a protocol tester the network emulator
                // instrument is used, otherwise the tester's result queue.
                if (c8100Platform.IsProtocolTesterAvailable == false)
                {
                    CeAirAccess eAADLSObject = (CeAirAccess)NetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    eAirAccess.API.eAirAccessAPI eAAObj = eAADLSObject.m_eAAObj;

                    // Pushing the stored position into the emulator before the length check lets
                    // that check and the searches below start from it.
                    if (this.m_ResultQPosition_IsDirty == true)
                    {
                        //force set position of the Queue for this instance
                        DLSLogging.Trace("GetUserEventInfoFromIMSMsgFlow API Query(), change sipQuery position to  :", m_ResultQPosition);
                        eAADLSObject.SetCurrentPositionInResultQ(this.m_ResultQPosition);
                        m_ResultQPosition_IsDirty = false;
                    }
                    // Guards a stale position. For example, a stored position 7 against a queue of
                    // length 5 drops to 0, and the next condition then treats FindNext as
                    // FindFirst.
                    if (m_ResultQPosition > eAADLSObject.GetResultQLength())
                    {
                        m_ResultQPosition = 0;
                    }
                    // The emulator's own result queue is used until its LTE common queue is
                    // started; after that, searches go through its LTE event queue by subscriber.
                    if (!eAADLSObject.IsLTECommonQueueStarted)
                    {
                        // Position 0 means nothing has been found yet, so FindNext falls back to
                        // FindFirst here.
                        if ((this.m_ResultQPosition == 0 && this.m_Search != SearchCriterionEnum.FindLast) || this.m_Search == SearchCriterionEnum.FindFirst)
                        {
                            DLSLogging.Trace("eAADLSObject.FindFirstResultFromQ:", eAAResultQueryObject);
                            // The out argument overwrites the stored position with wherever the
                            // first match was found.
                            SearchResult = eAADLSObject.FindFirstResultFromQ(eAAResultQueryObject, out m_ResultQPosition);
                        }
                        else if (this.m_Search == SearchCriterionEnum.FindNext)
                        {
                            DLSLogging.Trace("eAADLSObject.FindNextResultFromQ:", eAAResultQueryObject, m_ResultQPosition);
                            // The stored position is passed in by ref, so the search continues
                            // after the event found last time and the new position is written
                            // back.
                            SearchResult = eAADLSObject.FindNextResultFromQ(eAAResultQueryObject, ref m_ResultQPosition);
                        }
                        else if (this.m_Search == SearchCriterionEnum.FindLast)
                        {
                            DLSLogging.Trace("eAADLSObject.FindLastResultFromQ:", eAAResultQueryObject, m_ResultQPosition);
                            // FindLast is also taken at position 0, because the FindFirst fallback
                            // condition excludes it.
                            SearchResult = eAADLSObject.FindLastResultFromQ(eAAResultQueryObject, out m_ResultQPosition);
                        }
                        if (SearchResult == true)
                        {
                            int i;
                            DLSMain.InstrumentAPITrace("get::eAA.ResultsQ.GetUserEventInfoFromIMSMsgFlow");
                            // Details are read before GetTestResult, and the lists are handed over
                            // by ref so the emulator can fill the 14-slot arrays.
                            eAAObj.ResultsQ.GetIMSMsgFlowUserEventDetails(ref m_EventIndex, ref m_NumName, ref m_NameList, ref m_ValueList, ref m_InstanceID, ref m_ServerNum);
                            // The found event's time and description, read at the position the search left.
                            eAADLSObject.GetTestResultFromQ(eAAResultQueryObject, out m_TimeStamp, out m_Description, out Synced);
                            DLSMain.InstrumentAPITrace("GetUserEventInfoFromIMSMsgFlow->EventIndex :", m_EventIndex);
                            DLSMain.InstrumentAPITrace("GetUserEventInfoFromIMSMsgFlow->NumName    :", m_NumName);
                            for (i = 0; i < m_NumName; i++)
                            {
                                DLSMain.InstrumentAPITrace("GetUserEventInfoFromIMSMsgFlow->NameList[", i, "] : ", m_NameList[i]);
                                DLSMain.InstrumentAPITrace("GetUserEventInfoFromIMSMsgFlow->ValueList[", i, "]: ", m_ValueList[i]);
                            }
                            DLSMain.InstrumentAPITrace("GetUserEventInfoFromIMSMsgFlow->InstanceID :", m_InstanceID);
                            DLSMain.InstrumentAPITrace("GetUserEventInfoFromIMSMsgFlow->ServerNum  :", m_ServerNum);
                            //------- Action was OK-----------
                            Synced = true;
                            // Synced is forced true on the line above, whatever flag GetTestResult
                            // gave. The current position is then copied back so the next FindNext
                            // resumes after this event.
                            eAADLSObject.GetCurrentPositionInResultQ(out m_ResultQPosition);

                            DLSLogging.Trace("GetUserEventInfoFromIMSMsgFlow API found and passed the target message, get result position is  :", m_ResultQPosition);
                        }
                    }
                    else
                    {

                        DLSLogging.Trace("DLS Result Queue: GetResults", Instruments.ResultEnum.Result_IMSMsgFlowUserEvent.ToString());
                        Instruments.CLTEEventResultQueue queueResult = eAADLSObject.LTEEventQueue;

                        // An unconfigured result type for this subscriber returns DLS_ERROR at
                        // once and leaves Synced false.
                        if (!queueResult.ResultTypeConfiged(this.m_resQSubscriber, Instruments.ResultEnum.Result_IMSMsgFlowUserEvent))
                        {
                            DLSLogging.Trace("Warning:Not configure GetUserEventInfoFromIMSMsgFlow result type in the queue");
                            return result;
                        }
                        // Same stale-position guard as on the emulator queue path, but measured
                        // against this subscriber's view of the LTE queue.
                        if (m_ResultQPosition > queueResult.GetResultQLength(this.m_resQSubscriber))
                        {
                            m_ResultQPosition = 0;
                        }
                        // Same selection as the emulator path. For example, position 0 with
                        // FindNext calls FindFirst, and position 3 with FindFirst still calls
                        // FindFirst.
                        if ((this.m_ResultQPosition == 0 && this.m_Search != SearchCriterionEnum.FindLast) || this.m_Search == SearchCriterionEnum.FindFirst)
                        {
                            SearchResult = queueResult.FindFirstResultFromQ(this.m_resQSubscriber, Instruments.ResultEnum.Result_IMSMsgFlowUserEvent, out m_ResultQPosition);
                        }
                        else if (this.m_Search == SearchCriterionEnum.FindNext)
                        {
                            SearchResult = queueResult.FindNextResultFromQ(this.m_resQSubscriber, Instruments.ResultEnum.Result_IMSMsgFlowUserEvent, ref m_ResultQPosition);
                        }
                        else if (this.m_Search == SearchCriterionEnum.FindLast)
                        {
                            SearchResult = queueResult.FindLastResultFromQ(this.m_resQSubscriber, Instruments.ResultEnum.Result_IMSMsgFlowUserEvent, out m_ResultQPosition);
                        }
                        if (SearchResult == true)
                        {
                            DLSLogging.Trace("GetUserEventInfoFromIMSMsgFlow existed");
                            // Unlike the emulator path, the scalar results come back as out
                            // values, so they are always overwritten here; only the lists are
                            // passed by ref.
                            queueResult.GetIMSMsgFlowUserEventDetailsFromQ(this.m_resQSubscriber, out m_EventIndex, out m_NumName, ref m_NameList, ref m_ValueList, out m_InstanceID, out m_ServerNum);
                            queueResult.GetTestResult(this.m_resQSubscriber, Instruments.ResultEnum.Result_IMSMsgFlowUserEvent, out m_TimeStamp, out m_Description, out Synced);
                            int i;
                            DLSMain.InstrumentAPITrace("GetUserEventInfoFromIMSMsgFlow->EventIndex :", m_EventIndex);
                            DLSMain.InstrumentAPITrace("GetUserEventInfoFromIMSMsgFlow->NumName    :", m_NumName);
                            for (i = 0; i < m_NumName; i++)
                            {
                                DLSMain.InstrumentAPITrace("GetUserEventInfoFromIMSMsgFlow->NameList[" + i + "] : ", m_NameList[i]);
                                DLSMain.InstrumentAPITrace("GetUserEventInfoFromIMSMsgFlow->ValueList[" + i + "]: ", m_ValueList[i]);
                            }
                            DLSMain.InstrumentAPITrace("GetUserEventInfoFromIMSMsgFlow->InstanceID :", m_InstanceID);
                            DLSMain.InstrumentAPITrace("GetUserEventInfoFromIMSMsgFlow->ServerNum  :", m_ServerNum);
                            //------- Action was OK-----------
                            Synced = true;
                            // The position is read from the LTE event queue that was searched, so a
                            // following FindNext starts after this event.
                            queueResult.GetCurrentPositionInResultQ(this.m_resQSubscriber, out m_ResultQPosition);

                            DLSLogging.Trace("GetUserEventInfoFromIMSMsgFlow API found and passed the target message, get result position is  :", m_ResultQPosition);

                        }
                    }
                }
                else
                { 
                    //protocol tester
                    if (null == c8100Platform.PTObject)
                        throw new Exception("PT object is null.");

                    // On the protocol tester path the position field is neither read nor updated;
                    // the queue's own search order alone decides which event is used.
                    Instruments.CLTEEventResultQueue queueResult = c8100Platform.PTObject.LTEResultQ;

                    SearchResult = false;
                    // Here an unconfigured result type throws, where the LTE path above returns
                    // DLS_ERROR. The catch turns this into a wrapped DLSException.
                    if (!queueResult.ResultTypeConfiged(this.m_resQSubscriber, Instruments.ResultEnum.Result_IMSMsgFlowUserEvent))
                    {
                        DLSLogging.Trace("Warning:Not  eAAResult_IMSMsgFlowUserEvent result type in the queue");
                        result = DLSResultEnum.DLS_ERROR;
                        throw new DLSException("resQSubscriber no match.");
                    }

                    // Switches on LTESearchCriterion, not SearchCriterion. The four search orders
                    // share one call, and UseCurrent reads without a search.
                    switch (this.m_SearchOrder)
                    {
                        case DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.FindFirst:
                        case DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.FindLast:
                        case DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.FindNext:
                        case DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.FindPrev:
                            DLSLogging.Trace("Get::ResultQ::" + this.m_SearchOrder + "," + Instruments.ResultEnum.Result_IMSMsgFlowUserEvent);

                            // A fixed position of 0 is passed; which event is returned depends on
                            // the search order cast below.
                            int iposition = 0;
                            // Sets Synced from the stored result's pass or fail flag, along with its
                            // timestamp and description.
                            SearchResult = queueResult.GetResultFromQ(this.m_resQSubscriber,
                                Instruments.ResultEnum.Result_IMSMsgFlowUserEvent, iposition,
                                out this.m_TimeStamp, out this.m_Description, out this.Synced,
                                (Instruments.SearchOrderEnum)this.m_SearchOrder);

                            break;

                        // UseCurrent makes no Find call and reads the result through GetTestResult
                        // for this subscriber instead.
                        case DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.UseCurrent:
                            DLSLogging.Trace("Get::ResultsQ.UseCurrent:" + Instruments.ResultEnum.Result_IMSMsgFlowUserEvent);

                            SearchResult = queueResult.GetTestResult(this.m_resQSubscriber, Instruments.ResultEnum.Result_IMSMsgFlowUserEvent,
                                out this.m_TimeStamp, out this.m_Description, out this.Synced);

                            break;
                        // Any other value leaves SearchResult false, so no details are read and
                        // Synced keeps its false value from the start of Query.
                        default:
                            break;
                    }
                    // Event details are read only when a result was found and its stored flag
                    // marked it as passed.
                    if (SearchResult)
                    {
                        if (Synced)
                        {
                            m_NameList.Initialize();
                            m_ValueList.Initialize();
                            
                            DLSLogging.Trace("Have found the result:Pass");
                            // Scalars come back as out values and the lists by ref, all for the
                            // same subscriber the search used.
                            queueResult.GetIMSMsgFlowUserEventDetails(this.m_resQSubscriber, out m_EventIndex, out m_NumName, ref m_NameList, ref m_ValueList, out m_InstanceID, out m_ServerNum);
                            int i;
                            DLSMain.InstrumentAPITrace("get::eAA.ResultsQ.GetUserEventInfoFromIMSMsgFlow");
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "GetUserEventInfoFromIMSMsgFlow->EventIndex :", m_EventIndex);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "GetUserEventInfoFromIMSMsgFlow->NumName    :", m_NumName);
                            for (i = 0; i < m_NumName; i++)
                            {
                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "GetUserEventInfoFromIMSMsgFlow->NameList[", i, "] : ", m_NameList[i]);
                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "GetUserEventInfoFromIMSMsgFlow->ValueList[", i, "]: ", m_ValueList[i]);
                            }
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "GetUserEventInfoFromIMSMsgFlow->InstanceID :", m_InstanceID);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "GetUserEventInfoFromIMSMsgFlow->ServerNum  :", m_ServerNum);
                            //------- Action was OK-----------
                            Synced = true;
                            result = DLSResultEnum.DLS_SUCCESS;
                        }
                        else
                        {
                            // A found but failed result only traces; Synced stays false, so Error
                            // reports true and the earlier event's details are left as they were.
                            DLSLogging.Trace("Have found the result:Fail");
                            DLSLogging.Trace("Get failure details");
                        }
                    }

                }
            }
            catch (System.Exception e)
            {
                // Every exception is wrapped, including the DLSException thrown for an
                // unconfigured subscriber, so callers always see a DLSException from Query.
                throw new DLSException(e);
            }
            // Every path that reaches here returns DLS_SUCCESS, including a failed search; pass or
            // fail is reported through Error, which reads Synced.
            result = DLSResultEnum.DLS_SUCCESS;
            return result;
        }
    }
}
