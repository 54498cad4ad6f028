/*
 * Reads the outcome of an EPS authentication from the network emulator and reports it as pass or
 * fail. It also reports a failure type and reason when the authentication failed. When no protocol
 * tester is available, Query takes one of two paths. If the instrument's common LTE queue is not
 * started, it asks the instrument directly and, on failure, reads details from the eAA results
 * queue. Otherwise it reads the DLS event queue for the configured subscriber, using the chosen
 * search criterion. Every path writes the shared Synced flag that Error reports.
 */
using System;
using System.Collections.Generic;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Query step for the EPS authentication result. It is hidden from editors and property
    /// browsers, while the subclass below is marked browsable and COM-visible.
    /// </summary>
    [Serializable]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.ComponentModel.Browsable(false)]   
    public class AuthenticationCompleted : BaseQueryStep
    {
        /// <summary>
        /// Query reaches DLSRef and the selected platform through this reference. Because the field
        /// is NonSerialized, a deserialized step holds null here until it is set again.
        /// </summary>
        [NonSerialized]
        internal LTE LTERef = null;

        /// <summary>
        /// Query fills this enum by numeric casts from the eAA failure enum and the event-queue
        /// failure enum. A value therefore keeps its meaning only while the member order matches
        /// those enums one for one.
        /// </summary>
        [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
        public enum AuthenticationFailureEnum
        {
            eAAEPSAuthenticationFailure_None,
            eAAEPSAuthenticationFailure_LowerLayerFailure,
            eAAEPSAuthenticationFailure_Timeout,
            eAAEPSAuthenticationFailure_NetworkCheckFail,
            eAAEPSAuthenticationFailure_MACFailure,
            eAAEPSAuthenticationFailure_NonEPSAuthentication,
            eAAEPSAuthenticationFailure_SynchFailure,
            eAAEPSAuthenticationFailure_Other
        };

        #region variables
        /// <summary>
        /// Raw timestamp text, filled by Query through ref/out arguments. TimeStamp parses it again
        /// on every read.
        /// </summary>
        private String m_TimeStamp;
        private String m_Description;
        private String m_resQSubscriber = LTEDefinition.ResQSubscriber;
        private LTEDefinition.SearchCriterionEnum m_SearchOrder;
        /// <summary>
        /// These failure fields change only when failure details are actually read. Query does not
        /// reset them, so a passing Query leaves values from an earlier failure in place until
        /// InitializeVars runs.
        /// </summary>
        private String m_FailureType = null;
        private AuthenticationFailureEnum m_FailureReason = AuthenticationFailureEnum.eAAEPSAuthenticationFailure_None;
        #endregion

        #region Params
        /// <summary>
        /// Get Authentication Failure Type if if fails
        /// </summary>
        [System.ComponentModel.Description("Get Authentication Failure Type if if fails")]
        [System.ComponentModel.Category("Failure Details")]
        public String FailureType
        {
            get { return m_FailureType; }
        }
        /// <summary>
        /// Get Authentication Reason if it fails
        /// </summary>
        [System.ComponentModel.Description("Get Authentication Reason if it fails")]
        [System.ComponentModel.Category("Failure Details")]
        public AuthenticationFailureEnum FailureReason
        {
            get { return m_FailureReason; }
        }
        [System.ComponentModel.Category("Common")]
        public override bool Error
        {
            get
            {
                // Error is the inverse of Synced. It is true before any Query and after every
                // query that did not find a passing result.
                return !Synced;
            }
        }
        [System.ComponentModel.Category("Common")]
        public String Description
        {
            get { return m_Description; }
        }

        /// <summary>
        ///ResultQ subscriber including the information of who enabled this test 
        ///or other information used to find out the result from ResultQ 
        /// </summary>
        [System.ComponentModel.Description("Get/set the subscriber of Result Queue")]
        [System.ComponentModel.Category("Options")]
        public String ResQSubscriber
        {
            get { return m_resQSubscriber; }
            set { m_resQSubscriber = value; }
        }

        [System.ComponentModel.Category("Options")]
        [System.ComponentModel.Description("Get/set the search order to Result Queue")]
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

        public override DateTime TimeStamp
        {
            get
            {
                // DateTime.Parse throws on null, so read this only after a Query has filled the
                // timestamp. TimeStampAsString returns the raw text, which may be null.
                return DateTime.Parse(m_TimeStamp);
            }
        }

        public override string TimeStampAsString
        {
            get { return m_TimeStamp; }
        }

        #endregion

        public AuthenticationCompleted(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Restores the defaults: search order FindFirst, subscriber LTEDefinition.ResQSubscriber,
        /// and no failure details. This lets a reused step start from a known state.
        /// </summary>
        protected override void InitializeVars()
        {
            m_TimeStamp = null;
            m_Description = null;
            Synced = false;
            m_FailureType = null;
            m_FailureReason = AuthenticationFailureEnum.eAAEPSAuthenticationFailure_None;
            m_resQSubscriber = LTEDefinition.ResQSubscriber;
            m_SearchOrder = LTEDefinition.SearchCriterionEnum.FindFirst;
        }
        /// <summary>
        /// Returns DLS_SUCCESS only when a passing authentication result is found. A failed,
        /// missing or unconfigured result returns DLS_ERROR, and any exception raised inside the
        /// try comes back as a DLSException.
        /// </summary>
        public override DLSResultEnum Query()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            String failureType = null;
            // This cast sits before the try. If the selected platform is not a C8100_BSeries, the
            // caller gets an InvalidCastException, not a DLSException.
            C8100_BSeries platform = (C8100_BSeries)LTERef.DLSRef.SelectedPlaform;

            // Cleared first, so if a lookup finds nothing or throws before setting Synced, Error
            // reads true.
            Synced = false;

            try
            {
                if (!platform.IsProtocolTesterAvailable)
                {
                    eAirAccessInterfaces.eAAEPSAuthenticationFailureEnum FailureEnum =
                            eAirAccessInterfaces.eAAEPSAuthenticationFailureEnum.eAAEPSAuthenticationFailure_None;


                    CeAirAccess eAAInstrument =
                        (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[
                        DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];

                    eAirAccess.API.eAirAccessAPI ResultEaaObj = eAAInstrument.m_eAAObj;

                    // Instrument path: when the common LTE queue is not running, the result is
                    // read straight from the instrument object with a timeout argument of 0.
                    if (!eAAInstrument.IsLTECommonQueueStarted)
                    {
                        eAAInstrument.GetResults(eAirAccessInterfaces.eAAResultEnum.eAAResultEPSAuthentication, 0, ref m_TimeStamp, ref m_Description, ref Synced);

                        if (Synced) retVal = DLSResultEnum.DLS_SUCCESS;
                        else
                        {
                            DLSLogging.Trace("get::eAA.ResultsQ.NumEntries");
                            // On a failed result, the failure details come from the first EPS
                            // authentication entry in the eAA results queue. If the queue is empty
                            // or holds no such entry, FailureType and FailureReason keep their
                            // previous values. In every case retVal stays DLS_ERROR.
                            if (ResultEaaObj.ResultsQ.NumEntries > 0)
                            {
                                DLSLogging.Trace("get::eAA.ResultsQ.FindFirst", eAirAccessInterfaces.eAAResultEnum.eAAResultEPSAuthentication);
                                if (ResultEaaObj.ResultsQ.FindFirst(eAirAccessInterfaces.eAAResultEnum.eAAResultEPSAuthentication))
                                {
                                    DLSLogging.Trace("Get::eAA.ResultsQ.GetEPSAuthenticationDetails");
                                    ResultEaaObj.ResultsQ.GetEPSAuthenticationDetails(ref failureType, ref FailureEnum);
                                    this.m_FailureType = failureType;
                                    // The cast goes by underlying number, not by name. For
                                    // example, an eAA value whose underlying number is 4 becomes
                                    // eAAEPSAuthenticationFailure_MACFailure here.
                                    this.m_FailureReason = (AuthenticationCompleted.AuthenticationFailureEnum)FailureEnum;
                                    DLSLogging.Trace("Temporary Trace: Failure Type received = ", failureType);
                                    DLSLogging.Trace("Temporary Trace : Failure Reason code = ", FailureEnum);
                                }
                            }
                        }
                    }
                    else
                    {
                        #region New Code
                        CLTEEventResultQueue Queue = eAAInstrument.LTEEventQueue;
                        Boolean bHaveFoundResult = false;

                        CLTEEventResultQueue.AuthenticationFailureEnum failureReason =
                            CLTEEventResultQueue.AuthenticationFailureEnum.EPSAuthenticationFailure_None;

                        // Queue path: the subscriber must have the EPS authentication result type
                        // configured. Otherwise the method returns DLS_ERROR at once, and the
                        // timestamp, description and Synced keep whatever they held before.
                        if (!Queue.ResultTypeConfiged(m_resQSubscriber, ResultEnum.Result_EPSAuthentication))
                        {
                            DLSLogging.Trace("Warning:Not configure EPSAuthentication result type in the queue");
                            retVal = DLSResultEnum.DLS_ERROR;
                            return retVal;
                        }
                        // The four Find criteria share one call with index 0, and the criterion is
                        // cast by number to SearchOrderEnum. UseCurrent reads the subscriber's
                        // current result instead. A value matching no case leaves bHaveFoundResult
                        // false, which yields DLS_ERROR.
                        switch (m_SearchOrder)
                        {
                            case LTEDefinition.SearchCriterionEnum.FindFirst:
                            case LTEDefinition.SearchCriterionEnum.FindLast:
                            case LTEDefinition.SearchCriterionEnum.FindNext:
                            case LTEDefinition.SearchCriterionEnum.FindPrev:
                                int nWhichOne = 0;
                                DLSLogging.Trace("Get::ResultQ::" + m_SearchOrder + "," + ResultEnum.Result_EPSAuthentication);
                                bHaveFoundResult = Queue.GetResultFromQ(m_resQSubscriber, ResultEnum.Result_EPSAuthentication, nWhichOne,
                                    out m_TimeStamp, out m_Description, out Synced, (SearchOrderEnum)m_SearchOrder);
                                break;

                            case LTEDefinition.SearchCriterionEnum.UseCurrent:

                                DLSLogging.Trace("Get::ResultsQ.UseCurrent:" + ResultEnum.Result_EPSAuthentication);
                                bHaveFoundResult = Queue.GetTestResult(m_resQSubscriber, ResultEnum.Result_EPSAuthentication,
                                    out m_TimeStamp, out m_Description, out Synced);
                                break;
                        }
                        // A result that was found but did not pass loads its failure details for
                        // this subscriber, and retVal stays DLS_ERROR. When no result was found,
                        // nothing is read.
                        if (bHaveFoundResult)
                        {
                            if (Synced)
                            {
                                DLSLogging.Trace("Have found the result:Pass");
                                retVal = DLSResultEnum.DLS_SUCCESS;
                            }
                            else
                            {
                                DLSLogging.Trace("Have found the result:Fail");
                                DLSLogging.Trace("Get failure details");
                                Queue.GetAuthResultDetailsFromQ(m_resQSubscriber, out m_FailureType, out failureReason);
                                this.m_FailureReason = (AuthenticationCompleted.AuthenticationFailureEnum)failureReason;
                            }
                        }

                        #endregion
                    }
                }
                else
                {
                    // With a protocol tester available, no result is read at all. The method
                    // returns DLS_ERROR, or throws, which becomes a DLSException below, when
                    // PTObject is null.
                    if (null == platform.PTObject)
                    {
                        throw new Exception("PT object is null.");
                    }
                }
            }
            catch (Exception e)
            {


                // Every exception raised in the try, including the null PT object one, is rethrown
                // as a DLSException. Its message is this prefix plus the original message, and the
                // original exception is not attached.
                String strException = "Error occurred during AuthenticationCompleted query : " + e.Message.ToString();
                throw new DLSException(strException);
            }
            return retVal;
        }
    }

    /// <summary>
    /// COM-visible, browsable form of the step. It adds a failure enum with the same member order
    /// but different names; this nested enum hides the base enum's name inside the class, while
    /// FailureReason still returns the base type.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [ComVisible(true)]
    public class IsAuthenticationCompleted : AuthenticationCompleted
    {
        public enum AuthenticationFailureEnum
        {
            EPSAuthenticationFailure_None,
            EPSAuthenticationFailure_LowerLayerFailure,
            EPSAuthenticationFailure_Timeout,
            EPSAuthenticationFailure_NetworkCheckFail,
            EPSAuthenticationFailure_MACFailure,
            EPSAuthenticationFailure_NonEPSAuthentication,
            EPSAuthenticationFailure_SynchFailure,
            EPSAuthenticationFailure_Other
        };

        public IsAuthenticationCompleted(LTE instance) :
            base(instance)
        {
            LTERef = instance;
        }

    }
}
