using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Verifies that the message was sent.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Serializable]
    public class IsSMSSent
        : BaseQueryStep
    {
        #region class attributes

        /// <summary>
        /// Reference to LTE object
        /// </summary>
        [NonSerialized]
        internal LTE LTERef;

        /// <summary>
        /// Timestamp of this test event
        /// </summary>
        private string m_TimeStamp;

        /// <summary>
        /// Description of this test event
        /// </summary>
        private string m_Description;

        /// <summary>
        /// Result from the Queue subscriber
        /// </summary>
        private string m_ResQSubscriber;

        /// <summary>
        /// Search criterion of an item in ResultQ
        /// </summary>
        private LTEDefinition.SearchCriterionEnum m_SearchOrder;

        #endregion

        /// <summary>  
        /// Constructor.
        /// </summary>
        /// 
        public IsSMSSent(LTE instance)
        {
            // Defaults are set on construction, so SearchCriterion and ResQSubscriber have values
            // before any property is set.
            LTERef = instance; InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_TimeStamp = null;
            m_Description = null;
            /*! Initialize the propert value of class 
             * BaseQueryStep to default state.
             */
            Synced = false;
            /* Set the SyncTimeOut to disable if m_SyncTimeOut > 0  */
            m_SyncTimeOut = 0;
            // Default subscriber name; ResultTypeConfiged must report Result_AAHSTestEvent as
            // configured for this name, or Query returns DLS_ERROR.
            m_ResQSubscriber = LTEDefinition.ResQSubscriber;
            // FindFirst reads from the start of the queue unless a caller picks another criterion.
            m_SearchOrder = LTEDefinition.SearchCriterionEnum.FindFirst;
        }

        [Category("Options")]
        [Description("Get/set the search order to Result Queue")]
        public LTEDefinition.SearchCriterionEnum SearchCriterion
        {
            get { return m_SearchOrder; }
            set { m_SearchOrder = value; }
        }
        [Category("Options")]
        [Description("Get/set the subsciber of LTE DLS Result Queue")]
        public string ResQSubscriber
        {
            get { return m_ResQSubscriber; }
            set { m_ResQSubscriber = value; }
        }

        /// <summary>
        /// If true, instructs the test set to generate an error if the query fails.
        /// </summary>
        [Category("Common")]
        public override bool Error
        {
            // Error is the inverse of Synced, so a query answered "no" (Synced false) is reported as an
            // error.
            get { if (Synced == true) return false; else return true; }
        }

        /// <summary>
        /// On success, the timestamp indicates when the response occured. 
        /// On failure, the timestamp indicates when the failure occured.
        /// </summary>
        [Category("Options")]
        public override DateTime TimeStamp
        {
            // DateTime.Parse throws if m_TimeStamp is still null (no query yet) or is not in a
            // parseable format.
            get { return DateTime.Parse(m_TimeStamp); }
        }
        /// <summary>
        /// The timestamp as a string (as returned by the 'query response') in roughly RFC822 format. 
        /// </summary>
        [Category("Options")]
        public override string TimeStampAsString
        {
            get { return m_TimeStamp; }
        }

        /// <summary>
        /// On success, specifies a yes/no response as returned by the query.
        /// On failure, specifies the reason for the failure.
        /// </summary>
        [Category("Common")]
        public string Description
        {
            get { return m_Description; }
        }

        /// <summary>
        /// Issues the query command to a test set.If successful, stores the result of the query in the 
        /// TestSet and returns DLSResultEnum.DLS_SUCCESS Otherwise, DLSResultEnum.DLS_ERROR.
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Query()
        {
            DLSResultEnum dlsResult = DLSResultEnum.DLS_ERROR;
            CeAirAccess.eAAResultEnum testEvent = CeAirAccess.eAAResultEnum.eAAResult_AAHSTestEvent;

            DLSMain.InstrumentAPITrace("IsSMSSent.Query()");
            /* Indicate NEXT result if TRUE
             */
            bool bFlagForNextFinding = false;
            // Any exception inside is rethrown as a DLSException carrying the full exception text,
            // including the stack trace.
            try
            {
                uint m_ResultQPosition = 0;
                bool bFind = false;
                int index = 0;
                /*
                 * Added for UE emulator platform type check
                 */
                Platforms.C8100_BSeries seriesObj = ((Platforms.C8100_BSeries)LTERef.DLSRef.SelectedPlaform);
                if (null == seriesObj) throw new Exception("platform null ");

                // Without a protocol tester, results come from the network emulator instrument.
                // With one, they come from the tester's own LTE result queue.
                if (false == seriesObj.IsProtocolTesterAvailable)
                {
                    //Network Emulator
                    /* Get E2010_NETWORK_EMULATOR instrument profile
                     * Platform acts as a network emulator if there is no PT
                     */
                    CeAirAccess instrument = (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    eAirAccessAPI m_objeAirAccessAPI = instrument.m_eAAObj;

                    // The common LTE event queue, when started, takes precedence over the
                    // instrument's own result queue.
                    if (instrument.IsLTECommonQueueStarted)
                    {
                        CLTEEventResultQueue myResultQ = instrument.LTEEventQueue;
                        bFind = true;
                        /*
                         * Return if there is not configured for R_eAAHSTestEvent 
                         * result type.
                         */
                        if (false == myResultQ.ResultTypeConfiged(m_ResQSubscriber, ResultEnum.Result_AAHSTestEvent))
                        {
                            DLSLogging.Trace("Warning:Not configure IsSMSSent result type in the queue");
                            dlsResult = DLSResultEnum.DLS_ERROR;
                            return dlsResult;
                        }
                        // The first pass reads with FIRST and every later pass with NEXT.
                        // m_ResultQPosition stays 0 in this loop, so bFlagForNextFinding alone
                        // drives the switch.
                        while (bFind)
                        {
                            index = 0;
                            if ((m_ResultQPosition == 0) && (bFlagForNextFinding == false))
                            {
                                DLSLogging.Trace("eAADLSObject.FindFirstResultFromQ:", testEvent);
                                bFind = myResultQ.GetResultFromQ(m_ResQSubscriber, ResultEnum.Result_AAHSTestEvent,
                                                                    index, out m_TimeStamp, out m_Description,
                                                                    out Synced,
                                                                    Instruments.SearchOrderEnum.FIRST);
                            }
                            else
                            {
                                DLSLogging.Trace("eAADLSObject.FindNextResultFromQ:", testEvent, m_ResultQPosition);
                                bFind = myResultQ.GetResultFromQ(m_ResQSubscriber, ResultEnum.Result_AAHSTestEvent,
                                                                  index, out m_TimeStamp, out m_Description,
                                                                   out Synced,
                                                                   Instruments.SearchOrderEnum.NEXT);
                            }
                            // A found event that is not an SMS success sets the flag and scans on.
                            // The loop ends only on a match (success) or when no further event is
                            // returned.
                            if (bFind == true)
                            {
                                // The text match is ordinal and case-sensitive. Either the
                                // mobile-originated or the mobile-terminated success text counts.
                                if ((m_Description.Contains("Send MO SMS successful")) || (m_Description.Contains("Send MT SMS successful")))
                                {
                                    dlsResult = DLSResultEnum.DLS_SUCCESS;
                                    return dlsResult;
                                }
                                else
                                {
                                    DLSLogging.Trace("m_ResultQPosition is :" + (m_ResultQPosition));
                                    DLSLogging.Trace("bFlagForNextFinding is :" + (bFlagForNextFinding));
                                    bFlagForNextFinding = true;
                                }
                            }
                        }//end of while if Common queue is preset
                    }
                    else
                    {
                        bFind = true;
                        while (bFind)
                        {
                            // Position 0 means nothing has been found yet. FindFirstResultFromQ
                            // sets the position and FindNextResultFromQ advances it by ref from
                            // there.
                            if (0 == m_ResultQPosition)
                            {
                                DLSLogging.Trace("eAADLSObject.FindFirstResultFromQ:", testEvent);
                                bFind = instrument.FindFirstResultFromQ(testEvent, out m_ResultQPosition);
                            }
                            else
                            {
                                DLSLogging.Trace("eAADLSObject.FindNextResultFromQ:", testEvent, m_ResultQPosition);
                                bFind = instrument.FindNextResultFromQ(testEvent, ref m_ResultQPosition);
                            }//end of if - first time verification
                            if (bFind == true)
                            {
                                // The instrument fills the timestamp, description and Synced for the
                                // current result.
                                instrument.GetTestResultFromQ(testEvent, out m_TimeStamp, out m_Description, out Synced);
                                DLSLogging.Trace("Description is :" + m_Description);
                                if ((m_Description.Contains("Send MO SMS successful")) || (m_Description.Contains("Send MT SMS successful")))
                                {
                                    dlsResult = DLSResultEnum.DLS_SUCCESS;
                                    return dlsResult;
                                }
                            }//end of if - find 
                        } //end of while (bFind)
                        Synced = false;
                    }//end of finding the result from result Q
                }
                else
                {
                    // Platform with PT acts like network emulator
                    CLTEEventResultQueue myResultQ = seriesObj.PTObject.LTEResultQ;
                    bFind = false;
                    /*
                     * Return if there is not configured for Result_AAHSTestEvent 
                     * result type.
                     */
                    if (false == myResultQ.ResultTypeConfiged(m_ResQSubscriber, ResultEnum.Result_AAHSTestEvent))
                    {
                        DLSLogging.Trace("Warning:Not configure EPSAuthentication result type in the queue");
                        dlsResult = DLSResultEnum.DLS_ERROR;
                        return dlsResult;
                    }
                    // The four Find* values are passed on by casting to SearchOrderEnum, which
                    // relies on the two enums sharing numeric values. A value outside the cases
                    // leaves bFind false.
                    switch (m_SearchOrder)
                    {
                        case LTEDefinition.SearchCriterionEnum.FindFirst:
                        case LTEDefinition.SearchCriterionEnum.FindLast:
                        case LTEDefinition.SearchCriterionEnum.FindNext:
                        case LTEDefinition.SearchCriterionEnum.FindPrev:
                            index = 0;
                            DLSLogging.Trace("Get::ResultQ::" + m_SearchOrder + "," + ResultEnum.Result_AAHSTestEvent);
                            bFind = myResultQ.GetResultFromQ(m_ResQSubscriber,
                                                                ResultEnum.Result_AAHSTestEvent,
                                                                index,
                                                                out m_TimeStamp,
                                                                out m_Description,
                                                                out Synced,
                                                                (SearchOrderEnum)m_SearchOrder);
                            break;
                        case LTEDefinition.SearchCriterionEnum.UseCurrent:
                            // Get the latest event form the result Queue
                            DLSLogging.Trace("Get::ResultsQ.UseCurrent:" + ResultEnum.Result_AAHSTestEvent);
                            // UseCurrent takes the most recent event instead of searching by
                            // order.
                            bFind = myResultQ.GetTestResult(m_ResQSubscriber,
                                                                ResultEnum.Result_AAHSTestEvent,
                                                                out m_TimeStamp,
                                                                out m_Description,
                                                                out Synced);
                            break;
                    }
                    // In this branch the answer is carried only in Synced (read through Error), and
                    // the method still returns DLS_SUCCESS. When no event is found, Synced keeps
                    // whatever the queue call set.
                    if (bFind)
                    {
                        if ((m_Description.Contains("Send MO SMS successful")) ||
                            (m_Description.Contains("Send MT SMS successful")))
                            Synced = true;
                        else
                        {
                            Synced = false;
                            DLSLogging.Trace("Get::ResultsQ.m_Description:" + m_Description);
                        }
                    }
                }
            }//end of try
            catch (Exception exception)
            {
                throw new DLSException(exception.ToString());
            }
            // Reaching here means no exception was thrown. The yes/no result is reported through
            // Synced, not through the return value.
            dlsResult = DLSResultEnum.DLS_SUCCESS;
            return dlsResult;
        }  //end of query()
    } //end of class
}
