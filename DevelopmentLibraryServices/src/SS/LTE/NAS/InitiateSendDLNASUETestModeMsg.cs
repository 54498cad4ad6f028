using System;
using System.Collections.Generic;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    /// <summary>
    /// <para>Setting of the content of TC_DLNASCMDMsg message sent from MME to UE  </para>
    /// <para></para>
    /// <hr/>
    /// <para>The following message fields are automatically configured:</para>
    /// <para></para>
    /// <list type="bullet">
    /// <item>Not message configurable</item>
    /// </list>
    /// <para></para>
    /// <example>
    /// <code lang="DSL">
    ///LteNas. InitiateSendDLNASUETestModeMsg SendDLNASUETestModeMsgObj;
    ///SendDLNASUETestModeMsgObj=new LteNas. InitiateSendDLNASUETestModeMsg(this);
    ///SendDLNASUETestModeMsgObj.UETestLoopModeType =InitiateSendDLNASUETestModeMsg.NASDLTCMsgTypeEnum.NASTCMsg_ActivateTestMode;  
    ///SendDLNASUETestModeMsgObj.Invoke();
    /// </code>
    /// </example>
    /// <list type="bullet">
    /// <item>Recovery: Re-send the invoke.</item>
    /// </list>
    /// <para></para>
    /// </summary>
    /// <remarks>Parameters:
    /// NASTCMsg_ActivateTestMode    = 0
    /// NASTCMsg_DeactivateTestMode  = 1
    /// NASTCMsg_CloseUETestLoop     = 2
    /// NASTCMsg_OpenUETestLoop      = 3
    /// 
    /// Testers::Access: Method exposed on Open ActionStep</remarks>
    /// 
    [System.Serializable]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    public class InitiateSendDLNASUETestModeMsg
        :BaseActionStep, IQueryStep
    {
        #region Constructor
        /// <summary>
        /// The class instance constructor
        /// </summary>
        /// <param name="instance">The NAS Instance</param>
        public InitiateSendDLNASUETestModeMsg(NAS instance)
        {
            // NASRef is only dereferenced in Invoke and Query, to reach the E2010 instrument.
            NASRef = instance;
            InitializeVars();
        }

        #endregion Constructor

        #region enumerates
        /// <summary>
        /// Type of the UE test mode message sent to the UE
        /// </summary>
        public enum NASDLTCMsgTypeEnum
        {
            /// <summary>
            /// Query maps each of these four values to its own test-mode result type in both result
            /// paths.
            /// </summary>
            NASTCMsg_ActivateTestMode = 0,
            NASTCMsg_DeactivateTestMode = 1,
            NASTCMsg_CloseUETestLoop = 2,
            NASTCMsg_OpenUETestLoop = 3
        };
        #endregion enumerates

        #region privates
        [NonSerialized]
        internal NAS NASRef = null;

        private NASDLTCMsgTypeEnum m_NASDLTCMsgType;
        private string m_MsgContainer;
        private bool m_NASDLTCMsg_IsDirty;
        private string m_ResQSubscriber;
        private LTEDefinition.SearchCriterionEnum m_SearchOrder;
        private int m_ResultQPosition = 0;
        private string m_TimeStamp = "";
        private string m_Description = "";
        private bool m_Passed = false;

        #endregion privates

        #region properties
        /// <summary>
        /// Type of the UE test mode message to send
        /// </summary>
        public InitiateSendDLNASUETestModeMsg.NASDLTCMsgTypeEnum UETestLoopModeType
        {
            get { return m_NASDLTCMsgType; }
            set
            {
                m_NASDLTCMsgType = value;
                // Either setter marks the message pending. Invoke sends only while it is pending.
                m_NASDLTCMsg_IsDirty = true;
            }
        }

        /// <summary>
        /// Message container sent with the UE test mode message
        /// </summary>
        public string MsgContainer
        {
            get { return m_MsgContainer; }
            set
            {
                m_MsgContainer = value;
                m_NASDLTCMsg_IsDirty = true;
            }
        }

        /// <summary>
        /// Get/set the subscriber of LTE DLS Result Queue
        /// </summary>
        [System.ComponentModel.Category("Options")]
        [System.ComponentModel.Description("Get/set the subscriber of LTE DLS Result Queue")]
        public string ResQSubscriber
        {
            set { m_ResQSubscriber = value; }
            get { return m_ResQSubscriber; }
        }
        /// <summary>
        /// Get/set the search order to Result Queue
        /// </summary>
        [System.ComponentModel.Description("Get/set the search order to Result Queue")]
        [System.ComponentModel.Category("Options")]
        public LTEDefinition.SearchCriterionEnum SearchCriterion
        {
            set { m_SearchOrder = value; }
            get { return m_SearchOrder; }
        }

        /// <summary>
        /// get the status of query
        /// </summary>
        public bool Error
        {
            // Error is true until a Query stores a passed result. Query paths that return early
            // keep the m_Passed value of the previous Query.
            get { return !m_Passed; }
        }

        /// <summary>
        /// get DateTime type of time stamp
        /// </summary>
        public DateTime TimeStamp
        {
            // The text is parsed with the current culture on every read. Reading this before a
            // Query has stored a time stamp throws.
            get { return DateTime.Parse(m_TimeStamp); }
        }
        /// <summary>
        /// get time stamp in string
        /// </summary>
        public string TimeStampAsString
        {
            get { return m_TimeStamp; }
        }

        #endregion properties

        #region methods

        protected override void InitializeVars()
        {
            m_NASDLTCMsgType = NASDLTCMsgTypeEnum.NASTCMsg_ActivateTestMode;
            m_MsgContainer = "";
            this.m_ResultQPosition = 0;
            // Starts clean, so a new step sends nothing on Invoke until UETestLoopModeType or
            // MsgContainer is assigned. The default ActivateTestMode is not sent by itself.
            SetDirtyBits(false);
            // Queue reads use this subscriber's view of the LTE result queue unless the caller
            // changes it.
            m_ResQSubscriber = LTEDefinition.ResQSubscriber;
            m_SearchOrder = LTEDefinition.SearchCriterionEnum.FindFirst;
        }

        /// <summary>
        /// Set the dirty bits so that next commit will apply updates.
        /// </summary>
        /// <param name="DirtyBitState">Boolean (true or false) depending if it is required to send updates to AH</param>
        internal void SetDirtyBits(System.Boolean DirtyBitState)
        {
            m_NASDLTCMsg_IsDirty = DirtyBitState;
        }
        #endregion methods

        #region CALLABLEMETHODS
        /// <summary>
        /// Setting of the content of TC_DLNASCMDMsg message sent from MME to UE
        /// e.g LteNas.InitiateSendDLNASUETestModeMsg()
        /// </summary>
        /// <returns></returns>
        /// <remarks>Parameters:
        /// NASTCMsg_ActivateTestMode    = 0
        /// NASTCMsg_DeactivateTestMode  = 1
        /// NASTCMsg_CloseUETestLoop     = 2
        /// NASTCMsg_OpenUETestLoop      = 3
        /// </remarks>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum _stat = DLSResultEnum.DLS_ERROR;
            try
            {
                eAirAccessAPI eAAObj = (((CeAirAccess)(NASRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR])).m_eAAObj);

                // The trace is written on every Invoke, including ones that send nothing.
                DLSMain.InstrumentAPITrace("eAA.LTE.NAS.InitiateSendDLNASUETestModeMsg", m_NASDLTCMsgType, m_MsgContainer);

                // With nothing pending, Invoke sends nothing and returns DLS_ERROR. Repeating a
                // message needs a property to be assigned again first.
                if (m_NASDLTCMsg_IsDirty == true)
                {
                    // The flag is cleared before the send. After a send that throws, a further
                    // Invoke sends nothing until a property is reassigned.
                    m_NASDLTCMsg_IsDirty = false;
                    // Only the first MME is addressed.
                    eAAObj.CoreNetwork.MME[0].SendDLNASUETestModeMsg(m_NASDLTCMsgType, m_MsgContainer);
                    _stat = DLSResultEnum.DLS_SUCCESS;
                }
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return _stat;
        }
        /// <summary>
        /// Query the result of send DL UE Test Mode Message Results
        /// </summary>
        /// <returns></returns>
        public DLSResultEnum Query()
        {
            DLSResultEnum _stat = DLSResultEnum.DLS_ERROR;
            try
            {
                CeAirAccess eAAInstObj = (CeAirAccess)NASRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI eAAObj = (eAAInstObj).m_eAAObj;
                CeAirAccess.eAAResultEnum eResultEnum;
                // There are two result sources. Without the LTE common queue, results come from
                // the instrument's own result store. With it, they come from the per-subscriber
                // LTE event queue.
                if (!eAAInstObj.IsLTECommonQueueStarted)
                {
                    // This default is overwritten by the switch for all four defined values. It
                    // only applies to a value cast in from outside the enum.
                    eResultEnum = CeAirAccess.eAAResultEnum.eAAResult_TC_ActivateTestMode;
                    switch (m_NASDLTCMsgType)
                    {
                        case NASDLTCMsgTypeEnum.NASTCMsg_ActivateTestMode:
                            eResultEnum = CeAirAccess.eAAResultEnum.eAAResult_TC_ActivateTestMode;
                            break;
                        case NASDLTCMsgTypeEnum.NASTCMsg_CloseUETestLoop:
                            eResultEnum = CeAirAccess.eAAResultEnum.eAAResult_TC_CloseUETestLoop;
                            break;
                        case NASDLTCMsgTypeEnum.NASTCMsg_DeactivateTestMode:
                            eResultEnum = CeAirAccess.eAAResultEnum.eAAResult_TC_DeactivateTestMode;
                            break;
                        case NASDLTCMsgTypeEnum.NASTCMsg_OpenUETestLoop:
                            eResultEnum = CeAirAccess.eAAResultEnum.eAAResult_TC_OpenUETestLoop;
                            break;
                    }
                    // The search is positioned at the first matching result before GetResults
                    // reads it, using m_SyncTimeOut as its timeout.
                    eAAInstObj.FindFirstResultFromQ(eResultEnum);
                    eAAInstObj.GetResults((eAirAccessInterfaces.eAAResultEnum)Enum.Parse(typeof(eAirAccessInterfaces.eAAResultEnum), eResultEnum.ToString()), m_SyncTimeOut, ref m_TimeStamp, ref m_Description, ref m_Passed);
                    // Only a passed result gives success. A failed one still updates TimeStamp and
                    // Description.
                    if(m_Passed == true)
                        _stat = DLSResultEnum.DLS_SUCCESS;
                    
                    return _stat;
                }
                else
                {
                    bool result = false;
                    DevelopmentLibraryServices.Instruments.ResultEnum eCommonResultEnum = DevelopmentLibraryServices.Instruments.ResultEnum.Result_TC_ActivateTestMode;
                    switch (m_NASDLTCMsgType)
                    {
                        case NASDLTCMsgTypeEnum.NASTCMsg_ActivateTestMode:
                            eCommonResultEnum = DevelopmentLibraryServices.Instruments.ResultEnum.Result_TC_ActivateTestMode;
                            break;
                        case NASDLTCMsgTypeEnum.NASTCMsg_CloseUETestLoop:
                            eCommonResultEnum = DevelopmentLibraryServices.Instruments.ResultEnum.Result_TC_CloseUETestLoop;
                            break;
                        case NASDLTCMsgTypeEnum.NASTCMsg_DeactivateTestMode:
                            eCommonResultEnum = DevelopmentLibraryServices.Instruments.ResultEnum.Result_TC_DeactivateTestMode;
                            break;
                        case NASDLTCMsgTypeEnum.NASTCMsg_OpenUETestLoop:
                            eCommonResultEnum = DevelopmentLibraryServices.Instruments.ResultEnum.Result_TC_OpenUETestLoop;
                            break;
                    }

                    DLSLogging.Trace("DLS Result Queue: InitiateSendDLNASUETestModeMsg, eResultEnum=", eCommonResultEnum);
                    CLTEEventResultQueue _LTEEventResultQueueObj = eAAInstObj.LTEEventQueue;

                    // If the result type is not configured for this subscriber, the queue is not
                    // read at all. DLS_ERROR comes back while m_Passed keeps its earlier value.
                    if (!_LTEEventResultQueueObj.ResultTypeConfiged(m_ResQSubscriber, eCommonResultEnum))
                    {
                        DLSLogging.Trace("Warning:Not configure InitiateSendDLNASUETestModeMsg result type in the queue");
                        _stat = DLSResultEnum.DLS_ERROR;
                        return _stat;
                    }

                    //If the search order is set, extract the result from the queue. With UseCurrent use GetTestResult
                    switch (this.m_SearchOrder)
                    {
                        case LTEDefinition.SearchCriterionEnum.FindFirst:
                        case LTEDefinition.SearchCriterionEnum.FindLast:
                        case LTEDefinition.SearchCriterionEnum.FindNext:
                        case LTEDefinition.SearchCriterionEnum.FindPrev:
                            // The position is always 0, so the search order alone selects the
                            // entry.
                            int pos = 0; //The query position parameter is required even if SearchOrder is FindFirst/FindLast...
                            DLSLogging.Trace("Get::ResultsQ::" + this.m_SearchOrder + "," + eCommonResultEnum);
                            // The numeric cast passes the search order value unchanged.
                            // SearchCriterionEnum and SearchOrderEnum must keep matching values
                            // for these four orders.
                            result = _LTEEventResultQueueObj.GetResultFromQ(m_ResQSubscriber, eCommonResultEnum, pos, out m_TimeStamp, out m_Description, out m_Passed, (DevelopmentLibraryServices.Instruments.SearchOrderEnum)this.m_SearchOrder);

                            break;
                        case LTEDefinition.SearchCriterionEnum.UseCurrent:
                            DLSLogging.Trace("Get::ResultsQ.UseCurrent:" + eCommonResultEnum);

                            // UseCurrent reads the current result without moving through the
                            // queue.
                            result = _LTEEventResultQueueObj.GetTestResult(m_ResQSubscriber, eCommonResultEnum, out m_TimeStamp, out m_Description, out m_Passed);
                            break;
                    }
                        // Both the queue read and the result must succeed. A search order outside
                        // the five handled cases leaves result false and yields DLS_ERROR.
                        if (m_Passed == true && result == true)
                        {
                            _stat = DLSResultEnum.DLS_SUCCESS;
                        }
                }
                return _stat;
            }
            catch (Exception ex)
            {
                // Instrument, cast and queue failures all leave as DLSException with the original
                // as cause.
                throw new DLSException(ex);
            }
        }
        #endregion CALLABLEMETHODS
    }

}
