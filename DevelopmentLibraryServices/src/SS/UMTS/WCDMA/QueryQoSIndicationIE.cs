/*
 * Searches the instrument's test-event results for an event whose description contains the IMS APN
 * signal indication text, and exposes the outcome through Error, Description and the timestamp
 * properties. Query picks a source from the platform. Without a protocol tester, it scans the
 * network emulator's LTE common event queue when that queue is running, and otherwise the
 * emulator's own result queue, stopping at the first matching event. With a protocol tester, it
 * reads a single event from the protocol tester's LTE result queue in the order set by
 * SearchCriterion. The result fields hold whatever the last queue read wrote, matching or not.
 */
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    [System.Serializable]
    [System.Runtime.InteropServices.ComVisible(true), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always), System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual), System.ComponentModel.Browsable(true)]
    public class QueryQoSIndicationIE : BaseQueryStep
    {
        [System.NonSerialized]
        internal WCDMA WCDMARef;
        /// <summary>
        /// Filled by the queue reads through out arguments. m_TimeStamp is kept as text and parsed
        /// only when TimeStamp is read.
        /// </summary>
        private string m_TimeStamp, m_Description, m_ResQSubscriber;
        private bool m_Passed;
        /// <summary>
        /// Used only on the protocol-tester path, where it is cast by number to
        /// Instruments.SearchOrderEnum. The emulator paths start from the first event regardless of
        /// this setting.
        /// </summary>
        private DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum m_SearchOrder;
        public QueryQoSIndicationIE(WCDMA instance)
        {
            WCDMARef = instance;
            InitializeVars();
        }
        /// <summary>
        /// m_Passed starts false, so Error reads true until a Query finds the indication.
        /// </summary>
        protected override void InitializeVars()
        {
            m_TimeStamp = null;
            m_Description = null;
            m_Passed = false;
            m_SyncTimeOut = 0;
            m_ResQSubscriber = DevelopmentLibraryServices.SS.LTE.LTEDefinition.ResQSubscriber;
            m_SearchOrder = DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.FindFirst;
        }
        #region API property
        [System.ComponentModel.Category("Options")]
        [System.ComponentModel.Description("Get/set the search order to Result Queue")]
        public DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum SearchCriterion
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
        /// <summary>
        /// Names the subscriber whose queue both LTE-queue paths check for the test-event type and
        /// then read.
        /// </summary>
        [System.ComponentModel.Description("Get/set the subsciber of LTE DLS Result Queue"), System.ComponentModel.Category("Options")]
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
        [System.ComponentModel.Category("Common")]
        public override bool Error
        {
            get
            {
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
        /// <summary>
        /// Parses the stored text on each read. Before any event has been read the string is null,
        /// and DateTime.Parse throws ArgumentNullException.
        /// </summary>
        [System.ComponentModel.Category("Options")]
        public override System.DateTime TimeStamp
        {
            get
            {
                return System.DateTime.Parse(m_TimeStamp);
            }
        }
        [System.ComponentModel.Category("Options")]
        public override string TimeStampAsString
        {
            get
            {
                return m_TimeStamp;
            }

        }
        [System.ComponentModel.Category("Common")]
        public string Description
        {
            get
            {
                return m_Description;
            }
        }
        #endregion
        #region DLS API Definition
        /// <summary>
        /// Returns DLS_SUCCESS or throws DLSException. On the loop paths a match returns at once;
        /// on every path a queue without the IE is reported only through Error.
        /// </summary>
        public override DLSResultEnum Query()
        {
            // Stays DLS_ERROR only for the early returns taken when the test-event result type is
            // not configured for the subscriber.
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            // Only the emulator's own queue uses this type for lookups; elsewhere it appears only
            // in trace text.
            DevelopmentLibraryServices.Instruments.CeAirAccess.eAAResultEnum eResultType = DevelopmentLibraryServices.Instruments.CeAirAccess.eAAResultEnum.eAAResult_AAHSTestEvent;
            DLSMain.InstrumentAPITrace("IsQoSIndicationIE.Query()");
            // Switches the common-queue loop from a FIRST read to NEXT reads after the first
            // successful read. A failed FIRST read ends the loop with nothing found.
            bool bFlagForNextFinding = false;
            try
            {
                // Position in the emulator's own queue: 0 selects FindFirstResultFromQ, which sets
                // it, and FindNextResultFromQ then advances it. The common-queue loop never
                // changes it, so there only the flag decides between FIRST and NEXT.
                uint uResultQPosition = 0;
                bool bresult = false;
                // A platform of another type makes the cast throw. Both that exception and the one
                // from the null check are rethrown as DLSException by the outer catch.
                Platforms.C8100_BSeries platform = (Platforms.C8100_BSeries)WCDMARef.UMTSRef.DLSRef.SelectedPlaform;
                if (null == platform)
                {
                    throw new System.Exception("platform null ");
                }
                #region SR_INSTRUMETN
                if (!platform.IsProtocolTesterAvailable)
                {
                    Instruments.CeAirAccess eAADLSObject = (Instruments.CeAirAccess)WCDMARef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    eAirAccess.API.eAirAccessAPI eSRAPIInstance = eAADLSObject.m_eAAObj;
                    if (eAADLSObject.IsLTECommonQueueStarted)
                    {
                        Instruments.CLTEEventResultQueue resultQueue = eAADLSObject.LTEEventQueue;
                        bresult = true;
                        // An unconfigured result type returns DLS_ERROR without throwing and
                        // without touching the result fields, so Error and Description still show
                        // the previous Query's values.
                        if (!resultQueue.ResultTypeConfiged(m_ResQSubscriber, Instruments.ResultEnum.Result_AAHSTestEvent))
                        {
                            DLSLogging.Trace("Warning:Not configure QoSIndicationIE result type in the queue");
                            result = DLSResultEnum.DLS_ERROR;
                            return result;
                        }

                        // Reads FIRST once and then NEXT until the queue returns false, so if
                        // nothing matches, every event is scanned and the miss is reported below.
                        while (bresult)
                        {
                            // Index 0 is passed on every read in this loop.
                            int m_bIndex = 0;
                            if (false == bFlagForNextFinding && 0 == uResultQPosition)
                            {
                                DLSLogging.Trace("eAADLSObject.FindFirstResultFromQ:", eResultType);
                                bresult = resultQueue.GetResultFromQ(m_ResQSubscriber, Instruments.ResultEnum.Result_AAHSTestEvent
                                                                      , m_bIndex, out m_TimeStamp, out m_Description, out m_Passed, Instruments.SearchOrderEnum.FIRST);
                            }
                            else
                            {
                                DLSLogging.Trace("eAADLSObject.FindNextResultFromQ:", eResultType, uResultQPosition);
                                bresult = resultQueue.GetResultFromQ(m_ResQSubscriber, Instruments.ResultEnum.Result_AAHSTestEvent
                                                                     , m_bIndex, out m_TimeStamp, out m_Description, out m_Passed, Instruments.SearchOrderEnum.NEXT);
                            }

                            if (bresult)
                            {

                                System.Diagnostics.Trace.WriteLine("#### Description is : " + m_Description);

                                // The match is a case-sensitive substring test on the description.
                                // If it fails, the loop reads the next event.
                                if (m_Description.Contains("IMS APN (Signal Indication = 1)"))
                                {
                                    m_Passed = true;
                                    result = DLSResultEnum.DLS_SUCCESS;
                                    return result;
                                }
                                DLSLogging.Trace("m_ResultQPosition is :" + uResultQPosition);
                                DLSLogging.Trace("bFlagForNextFinding is :" + bFlagForNextFinding);
                                bFlagForNextFinding = true;
                            }

                            else
                            {
                                // A false read ends the loop, so running out of events is the
                                // normal exit apart from a match.
                                DLSLogging.Trace("Unable to find the " + eResultType + " enum");
                            }



                        }
                    }
                    else //use the queue in the AASAPI
                    {
                        bresult = true;
                        while (bresult)
                        {
                            // Position 0 means no event has been found yet in this call.
                            if (0 == uResultQPosition)
                            {
                                DLSLogging.Trace("#### Result Q position is 0 ");
                                DLSLogging.Trace("eAADLSObject.FindFirstResultFromQ:", eResultType);
                                bresult = eAADLSObject.FindFirstResultFromQ(eResultType, out uResultQPosition);
                            }
                            else
                            {
                                DLSLogging.Trace("#### Result Q position is " + uResultQPosition);
                                DLSLogging.Trace("eAADLSObject.FindNextResultFromQ:", eResultType, uResultQPosition);
                                bresult = eAADLSObject.FindNextResultFromQ(eResultType, ref uResultQPosition);
                            }

                            if (bresult)
                            {

                                // Reads the event at the current position. A match sets m_Passed,
                                // whatever the queue's own pass flag says.
                                eAADLSObject.GetTestResultFromQ(eResultType, out m_TimeStamp, out m_Description, out m_Passed);

                                DLSLogging.Trace("#### Description is :" + m_Description);

                                // Same substring test as on the common-queue path.
                                if (m_Description.Contains("IMS APN (Signal Indication = 1)"))
                                {
                                    m_Passed = true;
                                    result = DLSResultEnum.DLS_SUCCESS;
                                    return result;
                                }

                            }

                            else
                            {
                                // FindNextResultFromQ returning false ends the scan.
                                DLSLogging.Trace("Unable to find the " + eResultType + " enum");
                            }


                        }
                    }
                    // No event carried the IE (a match returned above).
                    m_Passed = false;
                }
                else
                {
                    // Use the LTE DLS Result Queue

                    Instruments.CLTEEventResultQueue resultQueue = platform.PTObject.LTEResultQ;


                    bresult = false;
                    // Same configuration check as on the common-queue path, made against the
                    // protocol tester's queue. A failure returns DLS_ERROR with the result fields
                    // unchanged.
                    if (!resultQueue.ResultTypeConfiged(m_ResQSubscriber, Instruments.ResultEnum.Result_AAHSTestEvent))
                    {
                        DLSLogging.Trace("Warning:Not configure EPSAuthentication result type in the queue");
                        result = DLSResultEnum.DLS_ERROR;
                        return result;
                    }


                    // Exactly one event is read on this path. A SearchCriterion value outside the
                    // listed cases leaves bresult false, so nothing is read and the earlier result
                    // fields remain.
                    switch (m_SearchOrder)
                    {
                        case DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.FindFirst:
                        case DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.FindLast:
                        case DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.FindNext:
                        case DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.FindPrev:
                            {
                                int m_bIndex = 0;

                                DLSLogging.Trace("Get::ResultQ::" + m_SearchOrder + "," + Instruments.ResultEnum.Result_AAHSTestEvent);

                                // The LTEDefinition order is cast by number, so the values of the
                                // two enums have to line up for the intended order to reach the
                                // queue.
                                bresult = resultQueue.GetResultFromQ(m_ResQSubscriber, Instruments.ResultEnum.Result_AAHSTestEvent
                                                                      , m_bIndex, out m_TimeStamp, out m_Description, out m_Passed, (Instruments.SearchOrderEnum)m_SearchOrder);


                                break;
                            }
                        case DevelopmentLibraryServices.SS.LTE.LTEDefinition.SearchCriterionEnum.UseCurrent:
                            {
                                DLSLogging.Trace("Get::ResultsQ.UseCurrent:", Instruments.ResultEnum.Result_AAHSTestEvent);

                                // Reads the subscriber's current test result instead of searching
                                // the queue.
                                bresult = resultQueue.GetTestResult(m_ResQSubscriber, Instruments.ResultEnum.Result_AAHSTestEvent
                                , out m_TimeStamp, out m_Description, out m_Passed);

                                break;
                            }
                    }


                    // When the read fails, m_Passed and the other fields hold whatever the queue
                    // call wrote to its out arguments.
                    if (bresult)
                    {
                        if (m_Description.Contains("IMS APN (Signal Indication = 1)"))
                        {
                            m_Passed = true;
                        }

                        else
                        {
                            // A read event without the indication is reported as failed, even if
                            // the queue marked it as passed.
                            m_Passed = false;
                            DLSLogging.Trace("Get::ResultsQ.m_Description:" + m_Description);
                        }

                    }

                }
                #endregion
            }
            catch (System.Exception e)
            {
                // Every exception, including the platform check, becomes a DLSException carrying
                // the full ToString text, so the original type and stack trace survive only as
                // text.
                throw new DLSException(e.ToString());
            }

          // Reached after a scan runs out of events, or after the single protocol-tester read,
          // whether it matched or not.
          result = DLSResultEnum.DLS_SUCCESS;
          return result;
        }
        #endregion
    }
}
