/*
 * Reads one GSM channel release result from the network emulator's LTE event result queue and
 * exposes the target LTE cell details it carries. The constructor stores the LTE reference and
 * resets every field through InitializeVars. Query then picks a result by QueryType for the
 * ResQSubscriber name and, when one is found, copies its four detail strings into fields that the
 * getters return. m_Passed and m_Result record the outcome, and Error is derived from m_Passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel; 
using eAirAccess;
using eAirAccessInterfaces;
using DevelopmentLibraryServices.Instruments;
using Miroria.LTE.OTA;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

#region QueryAPI
namespace DevelopmentLibraryServices.SS.LTE
{
    #region GetGSM2LTEFastReturnDetails
    /// <summary>
    /// A query step whose outcome is read back through properties after Query returns.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class GetGSM2LTEFastReturnDetails : BaseQueryStep
    {
        /// <summary>
        /// Not serialized with the step's state. Query reaches the emulator instrument only through
        /// this reference.
        /// </summary>
        [NonSerialized]
        internal LTE LTERef = null;

        public GetGSM2LTEFastReturnDetails(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Indicates if the query returns error after it is over.
        /// </summary>
        [Category("Misc"), Description("Indicates if the query returns error after it is over.")]
        public override bool Error
        {
            get
            {
                // Error is the negation of m_Passed. It is true before any Query runs and after
                // any query that finds no result.
                if (m_Passed)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        string m_CellIndex;

        string m_BandWidth;

        string m_Earfcn;

        string m_TriggerTimeStamp;

        string m_ResQSubscriber;

        bool m_Passed;

        LTEDefinition.Result m_Result;

        LTEDefinition.QueryTypeEnum m_ResultType;

        /// <summary>
        /// Get/set the query type of the result Queue
        /// </summary>
        [Category("Options"), Description("Get/set the query type of the result Queue")]
        public LTEDefinition.QueryTypeEnum QueryType
        {
            get { return m_ResultType; }
            set { m_ResultType = value; }
        }

        /// <summary>
        /// the subsciber of LTE DLS Result Queue
        /// </summary>
        [Category("Options"), Description("Get/set the subsciber of LTE DLS Result Queue")]
        public string ResQSubscriber
        {
            get { return m_ResQSubscriber; }
            set { m_ResQSubscriber = value; }
        }

        /// <summary>
        /// Indicates GSM ca result after the query is over
        /// </summary>
        [Category("Misc"), Description("Indicates GSM ca result after the query is over")]
        public LTEDefinition.Result Result
        {
            get { return m_Result; }
        }

        /// <summary>
        /// Indicates Target LTE PHY Cell Index
        /// </summary>
        [Category("Details"), Description("Indicates Target LTE PHY Cell Index")]
        public string CellIndex
        {
            get { return m_CellIndex; }
        }

        /// <summary>
        /// Indicates Target LTE BandWidth
        /// </summary>
        [Category("Details"), Description("Indicates Target LTE BandWidth")]
        public string BandWidth
        {
            get { return m_BandWidth; }
        }

        /// <summary>
        /// Indicates Target LTE Channel Earfcn
        /// </summary>
        [Category("Details"), Description("Indicates Target LTE Channel Earfcn")]
        public string Earfcn
        {
            get { return m_Earfcn; }
        }

        /// <summary>
        /// Indicates released GSM Channel Trigger Time Stamp
        /// </summary>
        [Category("Details"), Description("Indicates released GSM Channel Trigger Time Stamp")]
        public string TriggerTimeStampAsString
        {
            get { return m_TriggerTimeStamp; }
        }

        /// <summary>
        /// Indicates released GSM Channel Trigger Time Stamp
        /// </summary>
        [Category("Details"), Description("Indicates released GSM Channel Trigger Time Stamp"), Browsable(true)]
        public DateTime TriggerTimeStamp
        {
            // The stored string is parsed on every read, so a string DateTime.Parse cannot handle
            // throws here rather than in Query. The default from InitializeVars has day 1 and
            // month 1, so it parses the same in day-first and month-first cultures.
            get { return DateTime.Parse(m_TriggerTimeStamp); }
        }

        protected override void InitializeVars()
        {
            m_Passed = false;
            // This subscriber name is passed to every queue call, so results are looked up under
            // "Legacy" unless the caller sets another name.
            m_ResQSubscriber = "Legacy";
            m_Result = LTEDefinition.Result.Fail;
            // With the default FindFirstResult, a fresh step reads the first matching result in
            // the queue.
            m_ResultType = LTEDefinition.QueryTypeEnum.FindFirstResult;
            m_CellIndex = "";
            m_BandWidth = "";
            m_Earfcn = "";
            // Until a successful Query, TriggerTimeStamp returns this value rather than a blank
            // string that DateTime.Parse would reject.
            m_TriggerTimeStamp = "01/01/1970 00:00:00";
        }

        public override DLSResultEnum Query()
        {

            DLSResultEnum retResult = DLSResultEnum.DLS_ERROR;
            bool retVal = false;
            CeAirAccess PTLEmulator;
            CLTEEventResultQueue LTEResQueue;
            uint findResultTimeout;
            try
            {
                // A failed cast here throws an exception that is not a DLSException, so the catch
                // below does not wrap it.
                PTLEmulator = (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];

                DLSLogging.Trace("IsLTECommonQueueStarted is :" + PTLEmulator.IsLTECommonQueueStarted);

                if (PTLEmulator.IsLTECommonQueueStarted == true)
                {
                    LTEResQueue = PTLEmulator.LTEEventQueue;

                    // This early return leaves m_Passed, m_Result and the detail fields as the
                    // previous query left them.
                    if (LTEResQueue.ResultTypeConfiged(m_ResQSubscriber, ResultEnum.Result_GSMChannelRelease) == false)
                    {
                        DLSLogging.Trace("Warning:Not configure Result_GSMChannelRelease type in the queue");
                        retResult = DLSResultEnum.DLS_ERROR;
                        return retResult;
                    }
                    // Must be assigned before the FindNext and FindPrevious calls, which take it
                    // by ref. After the switch its value is not read.
                    findResultTimeout = (uint)0;

                    switch (m_ResultType)
                    {
                        case LTEDefinition.QueryTypeEnum.FindFirstResult:
                            retVal = LTEResQueue.FindFirstResultFromQ(m_ResQSubscriber, ResultEnum.Result_GSMChannelRelease, out findResultTimeout);
                            break;

                        case LTEDefinition.QueryTypeEnum.FindNextResult:
                            retVal = LTEResQueue.FindNextResultFromQ(m_ResQSubscriber, ResultEnum.Result_GSMChannelRelease, ref findResultTimeout);
                            break;

                        case LTEDefinition.QueryTypeEnum.FindPreviousResult:
                            retVal = LTEResQueue.FindPreviousResultFromQ(m_ResQSubscriber, ResultEnum.Result_GSMChannelRelease, ref findResultTimeout);
                            break;

                        case LTEDefinition.QueryTypeEnum.FindLastResult:
                            retVal = LTEResQueue.FindLastResultFromQ(m_ResQSubscriber, ResultEnum.Result_GSMChannelRelease, out findResultTimeout);
                            break;

                        default:
                            // This DLSException is caught below and rethrown with the query-name
                            // prefix.
                            throw new DLSException("Error Query Type in GetGSM2LTEFastReturnDetails API.");
                    }

                    if (retVal == true)
                    {
                        DLSLogging.Trace("GetGSM2LTEFastReturnDetailsFromQ");

                        string strCellIndex;
                        string strBandWidth;
                        string strEarfcn;
                        string strTriggerTimeStamp;

                        // Called only after a successful Find call on the same subscriber. The
                        // four strings are copied into fields only after this call returns.
                        LTEResQueue.GetResultGSM2LTEChannelReleaseDetailsFromQ(m_ResQSubscriber, out strCellIndex, out strBandWidth, out strEarfcn, out strTriggerTimeStamp);

                        m_CellIndex = strCellIndex;
                        m_BandWidth = strBandWidth;
                        m_Earfcn = strEarfcn;
                        m_TriggerTimeStamp = strTriggerTimeStamp;

                        m_Passed = true;
                        m_Result = LTEDefinition.Result.Pass;
                        retResult = DLSResultEnum.DLS_SUCCESS;
                    }
                    else
                    {
                        // A failed find clears the pass state but keeps the detail strings from
                        // the last successful query.
                        m_Passed = false;
                        m_Result = LTEDefinition.Result.Fail;
                        retResult = DLSResultEnum.DLS_ERROR;
                    }
                }
                else
                {
                    DLSLogging.Trace("Only DLS Result Queue is supported...");
                    // Query cannot read results unless the emulator's common LTE queue is already
                    // running.
                    throw new DLSException("Only DLS Result Queue is supported, Please start LogLTEResultQueue first...");
                }

            }
            catch (DLSException dlsex)
            {
                DLSLogging.Trace("Exception = ", dlsex.Message);
                // Every DLSException raised in the try block is replaced by a new one, with the
                // original message appended after the query-name prefix.
                throw new DLSException("Exception during GetGSM2LTEFastReturnDetails query:" + dlsex.Message);
            }

            return retResult;
        }
    }
    #endregion GetGSM2LTEFastReturnDetails
}
#endregion QueryAPI
