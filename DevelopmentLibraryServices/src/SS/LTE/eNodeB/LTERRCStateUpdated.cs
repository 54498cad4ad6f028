/*
 * Reads the latest RRC state reported for one eNodeB as a query step, and exposes it along with a
 * pass flag, description and timestamp. Query picks its source. When the platform has no protocol
 * tester it uses the network emulator: in validation mode it builds the result itself, when the
 * emulator's LTE common queue is not started it reads a single result directly, and otherwise it
 * searches that queue. When a protocol tester is present it searches the tester's result queue
 * instead. A queue result is accepted only when it belongs to this eNodeB's physical cell.
 * IsRRCStateUpdateCompleted is a subclass with the same behaviour but different visibility
 * attributes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;
using eAirAccess.API;


namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class RRCStateUpdated : BaseQueryStep
    {
        /// <summary>
        /// m_Passed drives Error and decides whether a found result updates m_RRCState. Query
        /// clears it first, so a pass from an earlier call never carries over.
        /// </summary>
        private bool m_Passed;
        public enum RRCStateEnum
        {
            RRCState_Idle = 0,
            RRCState_Connected = 1,
        }

        /// <summary>
        /// Within this class only InitializeVars and Query write it. It starts as RRCState_Idle and
        /// keeps its last value when a query fails.
        /// </summary>
        internal RRCStateEnum m_RRCState;
        private string m_TimeStamp;
        private string m_Description;
        private string m_ResQSubscriber;
        /// <summary>
        /// Selects which queue lookup Query makes. FindFirst, FindLast, FindNext and FindPrev use
        /// GetResultFromQ, and UseCurrent uses GetTestResult. Any other value finds nothing, so
        /// Query returns DLS_ERROR.
        /// </summary>
        LTEDefinition.SearchCriterionEnum m_SearchOrder;

        [NonSerialized]
        internal eNodeB eNodeBRef = null;

        public RRCStateUpdated(eNodeB instance)
        {
            eNodeBRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// This subscriber name is passed to every queue call in Query, including the check that
        /// the RRC state result type is configured for it.
        /// </summary>
        [Category("Options")]
        [Description("Get/set the subscriber of LTE DLS Result Queue")]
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

        [Description("Get/set the search order to Result Queue")]
        [Category("Options")]
        public LTEDefinition.SearchCriterionEnum SearchCriterion
        {
            get
            {
                return m_SearchOrder;
            }

            set
            {
                m_SearchOrder = value;
            }
        }

        [CategoryAttribute("Success Details")]
        public RRCStateEnum RRCState
        {
            get
            {
                return m_RRCState;
            }
        }

        /// <summary>
        /// Null before any query, and empty after a result for another cell is discarded.
        /// </summary>
        [CategoryAttribute("Common")]
        public String Description
        {
            get
            {
                return m_Description;
            }
        }

        /// <summary>
        /// The inverse of m_Passed, so it is true before any query and after any failed one. In
        /// validation mode Query returns DLS_SUCCESS even when it leaves m_Passed false, and Error
        /// is then true.
        /// </summary>
        [CategoryAttribute("Common")]
        public override bool Error
        {
            get
            {
                if (m_Passed == true)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        /// <summary>
        /// Returns DateTime.MinValue when m_TimeStamp is null, which it is before any successful
        /// query, and also when it is empty, which it is after a result for another cell is discarded.
        /// </summary>
        public override DateTime TimeStamp
        {
            get { return string.IsNullOrEmpty(m_TimeStamp) ? DateTime.MinValue : DateTime.Parse(m_TimeStamp); }
        }
    
        /// <summary>
        /// Returns the raw string as received: null before any query and empty after a discarded
        /// result. TimeStamp parses this same field.
        /// </summary>
        public override string TimeStampAsString
        {
            get { return m_TimeStamp; }
        }

        /// <summary>
        /// Resets the outputs and takes the subscriber default from LTEDefinition, so a fresh step
        /// searches with FindFirst.
        /// </summary>
        protected override void InitializeVars()
        {
            m_Passed = false;
            m_TimeStamp = null;
            m_Description = null;
            m_RRCState = RRCStateEnum.RRCState_Idle;
            m_ResQSubscriber = LTEDefinition.ResQSubscriber;
            m_SearchOrder = LTEDefinition.SearchCriterionEnum.FindFirst;
        }

        /// <summary>
        /// Returns DLS_SUCCESS only when a result passes, except in validation mode, which always
        /// returns it. Lookups that find nothing or fail return DLS_ERROR without throwing.
        /// Exceptions inside the try are rethrown as DLSException carrying only the original
        /// message.
        /// </summary>
        public override DLSResultEnum Query()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            m_Passed = false;
            DevelopmentLibraryServices.Platforms.C8100_BSeries pPlatform;
            // This cast sits outside the try, so a platform of another type throws
            // InvalidCastException directly instead of a DLSException.
            pPlatform = (DevelopmentLibraryServices.Platforms.C8100_BSeries)eNodeBRef.LTERef.DLSRef.SelectedPlaform;
            try
            {
                if (pPlatform.IsProtocolTesterAvailable == false)
                {
                    DevelopmentLibraryServices.Instruments.CeAirAccess pInstrument = (DevelopmentLibraryServices.Instruments.CeAirAccess)eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    eAirAccessAPI pAPI = pInstrument.m_eAAObj;
                    // Validation mode uses no result from the emulator. The state becomes
                    // Connected and the pass flag is set only when four tests hold: the WCDMA cell
                    // 0 level is below this eNodeB's RSTP, a data client handle exists, that
                    // client reports a data call, and the release step either has dirty redirect
                    // parameters or targets LTE cell1. For example, a WCDMA level of -90 against
                    // an RSTP of -80 passes the first test, while -70 would leave the state Idle.
                    if (eNodeBRef.LTERef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    {
                        m_RRCState = RRCStateUpdated.RRCStateEnum.RRCState_Idle;
                        m_Passed = false;
                        if (eNodeBRef.LTERef.DLSRef.SS.UMTS.WCDMA.Cell[0].PHY.TxRxPower.PowerLevel <
                            eNodeBRef.LTERef.eNodeB[eNodeBRef.eNodeBIndex].PHY.PowerLevel.RSTP)
                        {
                            if (eNodeBRef.LTERef.DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT] != null)
                                if (((DevelopmentLibraryServices.Instruments.CDataClient)eNodeBRef.LTERef.DLSRef.GetInstrumentHandle[DLSMain.SupportedInstruments.INSTRUMENT_DATA_CLIENT]).bDataCall)
                                    if (eNodeBRef.RRC.ReleaseRRCConnection.m_RedirectParameters_IsDirty || eNodeBRef.RRC.ReleaseRRCConnection.TargetId == DevelopmentLibraryServices.SS.LTE.eNodeB.ReleaseRRCConnection.HandoverTargetIdEnum.HandoverTarget_LTE_cell1)
                                    {
                                        m_RRCState = RRCStateUpdated.RRCStateEnum.RRCState_Connected;
                                        m_Passed = true;
                                    }
                        }
                        return DLSResultEnum.DLS_SUCCESS;
                    }
                    DLSLogging.Trace("IsLTECommonQueueStarted is :" + pInstrument.IsLTECommonQueueStarted);
                    // Without the common queue, result index 0 is read straight from the
                    // instrument. On a pass the state comes from the emulator's eNodeB RRCState
                    // property and is cast to RRCStateEnum by value.
                    if (pInstrument.IsLTECommonQueueStarted == false)
                    {
                        pInstrument.GetResults(eAirAccessInterfaces.eAAResultEnum.eAAResult_RRCStateUpdate, 0, ref m_TimeStamp, ref m_Description, ref m_Passed);
                        if (m_Passed == true)
                        {
                            DLSMain.InstrumentAPITrace("Get::eAA.LTE.eNodeB[" + eNodeBRef.eNodeBIndex + "].RRCState");
                            m_RRCState = (RRCStateEnum)pAPI.LTE.eNodeB[eNodeBRef.eNodeBIndex].RRCState;
                            DLSLogging.Trace("RRC State reported back to be ", m_RRCState);
                            result = DLSResultEnum.DLS_SUCCESS;
                        }
                    }
                    else
                    {
                        DLSLogging.Trace("DLS Result Queue: GetResults", DevelopmentLibraryServices.Instruments.ResultEnum.Result_RRCStateUpdate.ToString());
                        CLTEEventResultQueue pResultQ = pInstrument.LTEEventQueue;
                        CLTEEventResultQueue.RRCStateEnum RRCState = CLTEEventResultQueue.RRCStateEnum.RRCState_Idle;
                        bool Found = false;
                        // This check runs before any search, so an unconfigured result type
                        // returns DLS_ERROR at once. The timestamp and description then keep their
                        // values from the previous query.
                        if (pResultQ.ResultTypeConfiged(m_ResQSubscriber, Instruments.ResultEnum.Result_RRCStateUpdate) == false)
                        {
                            DLSLogging.Trace("Warning:Not configure RRCState result type in the queue");
                            result = DLSResultEnum.DLS_ERROR;
                            return result;
                        }

                        switch (m_SearchOrder)
                        {
                            case LTEDefinition.SearchCriterionEnum.FindFirst:
                            case LTEDefinition.SearchCriterionEnum.FindLast:
                            case LTEDefinition.SearchCriterionEnum.FindNext:
                            case LTEDefinition.SearchCriterionEnum.FindPrev:
                                {
                                    int LastIndex = 0;
                                    DLSLogging.Trace("Get::ResultsQ::" + m_SearchOrder + "," + DevelopmentLibraryServices.Instruments.ResultEnum.Result_RRCStateUpdate);
                                    // The index argument is always 0 here. The search order is
                                    // converted by its underlying value, so
                                    // LTEDefinition.SearchCriterionEnum and SearchOrderEnum must
                                    // number these four members alike.
                                    Found = pResultQ.GetResultFromQ(m_ResQSubscriber, DevelopmentLibraryServices.Instruments.ResultEnum.Result_RRCStateUpdate, LastIndex, out m_TimeStamp, out m_Description, out m_Passed, (DevelopmentLibraryServices.Instruments.SearchOrderEnum)m_SearchOrder);
                                }
                                break;

                            case LTEDefinition.SearchCriterionEnum.UseCurrent:
                                DLSLogging.Trace("Get::ResultsQ.UseCurrent:" + DevelopmentLibraryServices.Instruments.ResultEnum.Result_RRCStateUpdate);
                                Found = pResultQ.GetTestResult(m_ResQSubscriber, DevelopmentLibraryServices.Instruments.ResultEnum.Result_RRCStateUpdate, out m_TimeStamp, out m_Description, out m_Passed);
                                break;
                        }

                        if (Found == true)
                        {
                            int CellIndex = 0;
                            bool GetRet = false;
                            // The state and cell index come from a second call on the same
                            // subscriber, separate from the lookup that filled the pass flag,
                            // timestamp and description.
                            GetRet = pResultQ.GetRRCStateUpdateDetailsFromQ(m_ResQSubscriber, out RRCState, out CellIndex);
                            if (GetRet == false)
                            {
                                DLSLogging.Trace("Get details decode fail");
                                return result;
                            }
                            // A result for another physical cell is discarded: the pass flag,
                            // description and timestamp are cleared and the result is an error,
                            // with the state left unchanged.
                            if (CellIndex != eNodeBRef.PHY.CellIdentity.PhyCellId)
                            {
                                DLSLogging.Trace("Error, the result not belongs the eNodeB:" + eNodeBRef.eNodeBIndex);
                                m_Passed = false;
                                m_Description = "";
                                m_TimeStamp = "";
                                result = DLSResultEnum.DLS_ERROR;
                            }

                            // On a pass, the queue's state enum is cast to RRCStateEnum by value,
                            // so both enums must keep the same numbering for Idle and Connected.
                            if (m_Passed == true)
                            {
                                DLSLogging.Trace("Cell:" + CellIndex + "::Have found the result:Pass");

                                DLSLogging.Trace("RRC State reported back to be ", RRCState);
                                m_RRCState = (RRCStateEnum)RRCState;
                                result = DLSResultEnum.DLS_SUCCESS;
                            }
                            else
                            {
                                DLSLogging.Trace("Get failure details(m_Passed false)");
                            }
                        }
                    }
                }
                else // PT Available 
                {
                    // This exception is caught below and rethrown as a new DLSException with the
                    // same message.
                    if (null == pPlatform.PTObject)
                    {
                        throw new DLSException("PT object is null.");
                    }
                    CLTEEventResultQueue pResultQ = pPlatform.PTObject.LTEResultQ;

                    bool Found = false;
                    CLTEEventResultQueue.RRCStateEnum RRCState = CLTEEventResultQueue.RRCStateEnum.RRCState_Idle;

                    if (pResultQ.ResultTypeConfiged(m_ResQSubscriber, Instruments.ResultEnum.Result_RRCStateUpdate) == false)
                    {
                        DLSLogging.Trace( "Warning: Not configure RRCStateUpdate result type in the queue");
                        result = DLSResultEnum.DLS_ERROR;
                        return result;
                    }
                    
                    // Runs the same search as the emulator queue path, but on the protocol
                    // tester's queue.
                    switch (m_SearchOrder)
                    {
                        case LTEDefinition.SearchCriterionEnum.FindFirst:
                        case LTEDefinition.SearchCriterionEnum.FindLast:
                        case LTEDefinition.SearchCriterionEnum.FindNext:
                        case LTEDefinition.SearchCriterionEnum.FindPrev:
                            {
                                int LastIndex = 0;
                                DLSLogging.Trace( "Get::ResultsQ::" + m_SearchOrder + "," + DevelopmentLibraryServices.Instruments.ResultEnum.Result_RRCStateUpdate);
                                Found = pResultQ.GetResultFromQ(m_ResQSubscriber, DevelopmentLibraryServices.Instruments.ResultEnum.Result_RRCStateUpdate, LastIndex, out m_TimeStamp, out m_Description, out m_Passed, (DevelopmentLibraryServices.Instruments.SearchOrderEnum)m_SearchOrder);
                            }
                            break;

                        case LTEDefinition.SearchCriterionEnum.UseCurrent:
                            DLSLogging.Trace( "Get::ResultsQ.UseCurrent:" + DevelopmentLibraryServices.Instruments.ResultEnum.Result_RRCStateUpdate);
                            Found = pResultQ.GetTestResult(m_ResQSubscriber, DevelopmentLibraryServices.Instruments.ResultEnum.Result_RRCStateUpdate, out m_TimeStamp, out m_Description, out m_Passed);
                            break;
                    }
                    if (Found == true)
                    {
                        int CellIndex = 0;
                        bool GetRet = false;
                        GetRet = pResultQ.GetRRCStateUpdateDetailsFromQ(m_ResQSubscriber, out RRCState, out CellIndex);
                        // Unlike the emulator path, a failed details decode returns here without
                        // writing a trace line.
                        if (GetRet == false)
                        {
                            return result;
                        }
                        // As in the emulator queue path, a result for another cell leaves the
                        // result as an error.
                        if (CellIndex != eNodeBRef.PHY.CellIdentity.PhyCellId)
                        {
                            DLSLogging.Trace("Error, the result not belongs the eNodeB:" + eNodeBRef.eNodeBIndex);
                            m_Passed = false;
                            m_Description = "";
                            m_TimeStamp = "";
                        }

                        if (m_Passed == true)
                        {
                            DLSLogging.Trace("Cell:" + CellIndex + "::Have found the result:Pass");
                            
                            m_RRCState = (RRCStateEnum)RRCState;
                            DLSLogging.Trace("RRC State reported back to be ", m_RRCState);
                            result = DLSResultEnum.DLS_SUCCESS;
                        }

                    }
                }
            }
            catch (Exception e)
            {
                // Every failure inside the try, including a DLSException, is traced and replaced
                // by a new DLSException that carries only the message, so the original exception
                // type and stack trace are lost.
                DLSMain.InstrumentAPITrace("Exception :" + e.Message);
                throw new DLSException(e.Message);
            }
            return result;
        }
    }

    /// <summary>
    /// Differs from the base only in its attributes. The base is hidden from property browsers and
    /// editors, while this class is COM-visible with a dual class interface and is shown.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ComVisible(true)]
    [Browsable(true)]
    public class IsRRCStateUpdateCompleted : RRCStateUpdated
    {
        public IsRRCStateUpdateCompleted(eNodeB instance) : base(instance)
        {
            // The base constructor has already set eNodeBRef and run InitializeVars, so this line
            // repeats the same assignment.
            eNodeBRef = instance;
        }
    }
}
