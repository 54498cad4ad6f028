/*
 * Decides whether an LTE attach succeeded and, on failure, records the reason. Query picks one
 * source: a power-level comparison in validation mode; the emulator's own results when its LTE
 * common queue is stopped; the emulator's LTE event queue when that queue is running; or the
 * protocol tester's queue when a tester is present. Each path writes the shared fields: timestamp,
 * description, the inherited Synced flag and the failure reason. Error, TimeStamp and
 * FailureReason read those fields back after Query returns. IsAttachCompleted is a COM-visible
 * subclass that keeps the same behaviour.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using SS = DevelopmentLibraryServices.SS.LTE;
using DevelopmentLibraryServices.Instruments;
using System.Runtime.InteropServices;
using eAirAccess.API;
using System.Collections.Generic;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Query step that reports whether the device attached to LTE and, when it did not, why.
    /// Results come from the emulator, from the LTE common queue, or from the protocol tester.
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class Registration : BaseQueryStep
    {
        #region Definitions

        /// <summary>
        /// Values mirror the instrument's attach-failure enum, so casting a returned failure code
        /// onto this enum keeps its meaning.
        /// </summary>
        public enum AttachFailureEnum
        {
            /// <summary>
            /// Each member takes its numeric value from the referenced instrument constant, so
            /// reordering members here changes nothing, but removing one breaks the casts in Query.
            /// </summary>
            eAAEPSAttachFailure_None = eAirAccessInterfaces.eAAEPSAttachFailureEnum.eAAEPSAttachFailure_None,
            eAAEPSAttachFailure_Unknown = eAirAccessInterfaces.eAAEPSAttachFailureEnum.eAAEPSAttachFailure_Unknown,
            eAAEPSAttachFailure_Timeout = eAirAccessInterfaces.eAAEPSAttachFailureEnum.eAAEPSAttachFailure_Timeout,
            eAAEPSAttachFailure_AttachTimeoutError = eAirAccessInterfaces.eAAEPSAttachFailureEnum.eAAEPSAttachFailure_AttachTimeoutError,
            eAAEPSAttachFailure_AuthenticationTimeoutError = eAirAccessInterfaces.eAAEPSAttachFailureEnum.eAAEPSAttachFailure_AuthenticationTimeoutError,
            eAAEPSAttachFailure_SecurityTimeoutError = eAirAccessInterfaces.eAAEPSAttachFailureEnum.eAAEPSAttachFailure_SecurityTimeoutError,
            eAAEPSAttachFailure_IdentityTimeoutError = eAirAccessInterfaces.eAAEPSAttachFailureEnum.eAAEPSAttachFailure_IdentityTimeoutError,
            eAAEPSAttachFailure_AuthenticationFailure = eAirAccessInterfaces.eAAEPSAttachFailureEnum.eAAEPSAttachFailure_AuthenticationFailure,
            eAAEPSAttachFailure_SecurityModeReject = eAirAccessInterfaces.eAAEPSAttachFailureEnum.eAAEPSAttachFailure_SecurityModeReject,
            eAAEPSAttachFailure_AttachReject = eAirAccessInterfaces.eAAEPSAttachFailureEnum.eAAEPSAttachFailure_AttachReject
        }


       #endregion

        #region Variables

        /// <summary>
        /// Because the field is skipped when serialized, it is null after deserialization until it
        /// is assigned again, and Query dereferences it first.
        /// </summary>
        [NonSerializedAttribute]
        internal LTE LTERef;               // LTE Object

        /// <summary>
        /// Written through ref or out parameters by the instrument and queue reads; it is null
        /// until one of them stores a value.
        /// </summary>
        private String m_TimeStamp;
        private String m_Description;
        
        /// <summary>
        /// Query never clears this at its start, so a passing query can leave an older failure
        /// reason in place.
        /// </summary>
        private AttachFailureEnum m_FailureReason;
        private String m_ResQSubscriber = LTEDefinition.ResQSubscriber;
        /// <summary>
        /// Used only on the two queue paths, where it chooses between a search read and a
        /// current-result read; the emulator's GetResults path ignores it.
        /// </summary>
        private LTEDefinition.SearchCriterionEnum m_SearchOrder = LTEDefinition.SearchCriterionEnum.FindFirst;

        #endregion

        #region Properties
        #region Public
        /// <summary>
        /// This name is checked against the queue's configuration before any read; a subscriber
        /// without EPS attach results makes Query return DLS_ERROR.
        /// </summary>
        [Description("Get/set the subscriber of LTE DLS Result Queue")]
        [Category("Options")]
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

        /// <summary>
        /// Hidden from property grids but still settable from code, and InitializeVars resets it to
        /// FindFirst.
        /// </summary>
        [Category("Options")]
        [Description("Get/set the search order to Result Queue")]
        [Browsable(false)]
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

        [Description("Get description")]
        [Category("Misc")]
        public String Description
        {
            get { return m_Description; }
        }

        [Category("Misc")]
        [Description("Get Attach Result")]
        public override Boolean Error
        {
            // True before any query runs, and also after a failed validation-mode check even
            // though Query returned DLS_SUCCESS.
            get { return !this.Synced; }
        }

        [Category("Failure Details")]
        [Description("Get Attach Reason if it fails") ]
        public AttachFailureEnum FailureReason
        {
            get { return this.m_FailureReason; }
        }

        public override DateTime TimeStamp
        {
            // Throws until a query has stored a timestamp.
            get { return DateTime.Parse(this.m_TimeStamp); }
        }

        /// <summary>
        /// Unlike TimeStamp, this returns the raw string and gives null instead of throwing before
        /// a query.
        /// </summary>
        public override string TimeStampAsString
        {
            get { return this.m_TimeStamp; }
        }

        #endregion
        #endregion

        public Registration(LTE instance)
        {
            LTERef = instance;
            // Runs after LTERef is set, so every result and option field starts from its default,
            // whatever the field initializers say.
            InitializeVars();
        }

        /// <summary>
        /// Resets results and options together, so it also discards any subscriber or search order
        /// set earlier.
        /// </summary>
        protected override void InitializeVars()
        {
            m_TimeStamp = null;
            m_Description = null;
            m_FailureReason = AttachFailureEnum.eAAEPSAttachFailure_None;
            this.Synced = false;
            // A sync timeout of 0 is passed straight to GetResults.
            m_SyncTimeOut = 0;
            m_ResQSubscriber = LTEDefinition.ResQSubscriber;
            m_SearchOrder = LTEDefinition.SearchCriterionEnum.FindFirst;
        }

        public override DLSResultEnum Query()
        {
            DLSResultEnum retValue = DLSResultEnum.DLS_ERROR;
            // Cleared first so that a read which fails or throws cannot leave an earlier pass in
            // place.
            this.Synced = false;    //AT result
            
            // This cast sits outside the try, so a platform of another type raises
            // InvalidCastException unwrapped rather than a DLSException.
            Platforms.C8100_BSeries p = (Platforms.C8100_BSeries)LTERef.DLSRef.SelectedPlaform;            

            try
            {               
                // The protocol tester takes precedence; its queue is read instead of the emulator.
                if (!p.IsProtocolTesterAvailable)
                {
                    //default
                    eAirAccessInterfaces.eAAEPSAttachFailureEnum l_EPSAttachFailure = eAirAccessInterfaces.eAAEPSAttachFailureEnum.eAAEPSAttachFailure_None;
                    // Validation mode never touches the instrument. It compares the LTE power
                    // level with WCDMA cell 0's level and always returns success, with the outcome
                    // only in Error.
                    if (LTERef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    {
                        // The comparison is strict, so equal levels, for example 10 and 10, count
                        // as a failure with reason Unknown.
                        if (LTERef.eNodeB[0].PHY.PowerLevel.RSTP > this.LTERef.DLSRef.SS.UMTS.WCDMA.Cell[0].PHY.TxRxPower.PowerLevel)
                        {
                            this.Synced = true;
                        }
                        else
                        {
                            // Result query fails
                            m_FailureReason = AttachFailureEnum.eAAEPSAttachFailure_Unknown;
                            this.Synced = false;
                        }
                        return DLSResultEnum.DLS_SUCCESS;
                    }

                    CeAirAccess eAADLSObject = (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    // The underlying API object is needed only for its results queue, which
                    // supplies the failure details on this path.
                    eAirAccessAPI l_eAAObject = (eAirAccessAPI)eAADLSObject.m_eAAObj;
                    DLSLogging.Trace("IsLTECommonQueueStarted is :" + eAADLSObject.IsLTECommonQueueStarted);
                    if (!eAADLSObject.IsLTECommonQueueStarted)
                    {
                        // Uses the sync timeout, 0 after InitializeVars, and fills timestamp,
                        // description and Synced by reference.
                        eAADLSObject.GetResults(eAirAccessInterfaces.eAAResultEnum.eAAResultEnum_EPSAttach, m_SyncTimeOut, ref this.m_TimeStamp, ref this.m_Description, ref this.Synced);
                        if (this.Synced)
                        {
                            retValue = DLSResultEnum.DLS_SUCCESS;
                        }
                        else
                        {
                            // FailureReason is changed only if the queue has entries and an attach
                            // entry is found. Otherwise the value from an earlier query stays.
                            if (l_eAAObject.ResultsQ.NumEntries > 0)
                            {
                                // The search here is always FindFirst for an attach entry,
                                // regardless of the configured search order.
                                if (l_eAAObject.ResultsQ.FindFirst(eAirAccessInterfaces.eAAResultEnum.eAAResultEnum_EPSAttach))
                                {
                                    l_eAAObject.ResultsQ.GetEPSAttachDetails(ref l_EPSAttachFailure);
                                    m_FailureReason = (AttachFailureEnum)l_EPSAttachFailure;
                                }
                            }
                            else
                            {
                                // An empty queue after a failed attach gives Error true with
                                // FailureReason None.
                                m_FailureReason = AttachFailureEnum.eAAEPSAttachFailure_None;
                            }

                        }
                    }
                    else
                    {
                        DLSLogging.Trace("DLS Result Queue: GetResults", ResultEnum.Result_EPSAttach.ToString());

                        // While the common queue runs, attach results come from this event queue
                        // rather than from GetResults.
                        CLTEEventResultQueue pLTEResultQ = eAADLSObject.LTEEventQueue;
                        bool isOk = false;
                        CLTEEventResultQueue.AttachFailureEnum l_AttachFailure = CLTEEventResultQueue.AttachFailureEnum.EPSAttachFailure_None;
                        // The subscriber must have EPS attach results configured in the queue; if
                        // not, this returns an error and leaves the previous results untouched.
                        if (!pLTEResultQ.ResultTypeConfiged(m_ResQSubscriber, ResultEnum.Result_EPSAttach))
                        {
                            DLSLogging.Trace("Warning:Not configure EPSAttach result type in the queue");
                            retValue = DLSResultEnum.DLS_ERROR;
                            return retValue;
                        }
                        // Get the attach result from the Q
                        switch (m_SearchOrder)
                        {
                            // The four search orders share one call, and the order value itself
                            // tells the queue which way to search.
                            case LTEDefinition.SearchCriterionEnum.FindFirst:
                            case LTEDefinition.SearchCriterionEnum.FindLast:
                            case LTEDefinition.SearchCriterionEnum.FindNext:
                            case LTEDefinition.SearchCriterionEnum.FindPrev:
                                {
                                    // Position 0 is passed in every case, and the search order
                                    // alone picks the entry. The cast assumes the two enums share
                                    // values.
                                    int qPos = 0;
                                    DLSLogging.Trace("Get::ResultsQ::"+m_SearchOrder+","+ResultEnum.Result_EPSAttach);
                                    isOk = pLTEResultQ.GetResultFromQ(m_ResQSubscriber, ResultEnum.Result_EPSAttach, qPos, out m_TimeStamp, out m_Description, out this.Synced, (SearchOrderEnum)m_SearchOrder);
                                    break;
                                }

                            // Reads the queue's current result without moving through the queue.
                            case LTEDefinition.SearchCriterionEnum.UseCurrent:
                                {
                                    DLSLogging.Trace("Get::ResultsQ.UseCurrent:" + ResultEnum.Result_EPSAttach);
                                    isOk = pLTEResultQ.GetTestResult(m_ResQSubscriber,ResultEnum.Result_EPSAttach, out m_TimeStamp, out m_Description, out this.Synced);
                                    break;
                                }
                        }
                        // When nothing was read, retValue stays DLS_ERROR and FailureReason keeps
                        // its earlier value.
                        if (isOk)
                        {
                            if (this.Synced)
                            {
                                DLSLogging.Trace("Have found the result:Pass");
                                retValue = DLSResultEnum.DLS_SUCCESS;
                            }
                            else
                            {
                                DLSLogging.Trace("Have found the result:Fail");
                                DLSLogging.Trace("Get failure details");
                                // Failure details are read only for a found failing entry; a pass
                                // leaves FailureReason as it was before.
                                pLTEResultQ.GetAttachResultDetailsFromQ(m_ResQSubscriber, out l_AttachFailure);
                                // Casting from the queue's enum to this one assumes both use the
                                // same numbering.
                                m_FailureReason = (AttachFailureEnum)l_AttachFailure;
                            }
                        }
                    }
                }
                else
                {
                    // Fail early with a clear message instead of a null dereference; the catch
                    // wraps it in DLSException.
                    if (null == p.PTObject)
                    {
                        throw new Exception("PT object is null.");
                    }
                    // Same sequence as the common-queue branch above, reading the protocol
                    // tester's queue instead: subscriber check, read by search order, then failure
                    // details when a found entry failed.
                    CLTEEventResultQueue pLTEResultQ = p.PTObject.LTEResultQ;
                    bool isOk = false;
                    CLTEEventResultQueue.AttachFailureEnum l_AttachFailure = CLTEEventResultQueue.AttachFailureEnum.EPSAttachFailure_None;
                    if (!pLTEResultQ.ResultTypeConfiged(m_ResQSubscriber, ResultEnum.Result_EPSAttach))
                    {
                        DLSLogging.Trace("Warning:Not configure EPSAttach result type in the queue");
                        retValue = DLSResultEnum.DLS_ERROR;
                        return retValue;
                    }
                    // Get the attach result from the Q
                    switch (m_SearchOrder)
                    {
                        case LTEDefinition.SearchCriterionEnum.FindFirst:
                        case LTEDefinition.SearchCriterionEnum.FindLast:
                        case LTEDefinition.SearchCriterionEnum.FindNext:
                        case LTEDefinition.SearchCriterionEnum.FindPrev:
                            {
                                int qPos = 0;
                                DLSLogging.Trace("Get::ResultsQ::" + m_SearchOrder + "," + ResultEnum.Result_EPSAttach);
                                // Again position 0 is passed, and the search order picks the
                                // entry.
                                isOk = pLTEResultQ.GetResultFromQ(m_ResQSubscriber, ResultEnum.Result_EPSAttach, qPos, out m_TimeStamp, out m_Description, out this.Synced, (SearchOrderEnum)m_SearchOrder);
                                break;
                            }

                        case LTEDefinition.SearchCriterionEnum.UseCurrent:
                            {
                                DLSLogging.Trace("Get::ResultsQ.UseCurrent:" + ResultEnum.Result_EPSAttach);
                                isOk = pLTEResultQ.GetTestResult(m_ResQSubscriber, ResultEnum.Result_EPSAttach, out m_TimeStamp, out m_Description, out this.Synced);
                                break;
                            }
                    }
                    if (isOk)
                    {
                        if (this.Synced)
                        {
                            DLSLogging.Trace("Have found the result:Pass");
                            retValue = DLSResultEnum.DLS_SUCCESS;
                        }
                        else
                        {
                            DLSLogging.Trace("Have found the result:Fail");
                            DLSLogging.Trace("Get failure details");
                            // Only a found, failing entry reaches this call; a pass or a missing
                            // result leaves FailureReason unchanged.
                            pLTEResultQ.GetAttachResultDetailsFromQ(m_ResQSubscriber, out l_AttachFailure);
                            m_FailureReason = (AttachFailureEnum)l_AttachFailure;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Only the message survives; the inner exception's type and stack are dropped, so
                // the null-PT case reads "Error occurred during Registration query : PT object is
                // null.".
                string executionMessage = "Error occurred during Registration query : " + e.Message.ToString();
                throw new DLSException(executionMessage);
            }

            // Returns DLS_ERROR both for a failed attach and for a missing result, so check Error
            // and FailureReason to tell them apart.
            return retValue;
        }
    }


    /// <summary>
    /// Browsable, COM-visible wrapper whose dual class interface gives automation clients the
    /// inherited Query and result properties.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class IsAttachCompleted : Registration
    {
        public IsAttachCompleted(LTE instance)
            : base(instance)
        {
            // The base constructor has already set LTERef and run InitializeVars; this repeats the
            // assignment.
            LTERef = instance;
        }

        /// <summary>
        /// Hides the base enum by name only. FailureReason still returns the base enum type, with
        /// the same numbering assumed.
        /// </summary>
        public new enum AttachFailureEnum
        {
            /// <summary>
            /// These values are plain numbers, not taken from the instrument enum, so they stay
            /// correct only while that enum is numbered 0 to 9 in this order.
            /// </summary>
            EPSAttachFailure_None = 0,
            EPSAttachFailure_Unknown = 1,
            EPSAttachFailure_Timeout = 2,
            EPSAttachFailure_AttachTimeoutError = 3,
            EPSAttachFailure_AuthenticationTimeoutError = 4,
            EPSAttachFailure_SecurityTimeoutError = 5,
            EPSAttachFailure_IdentityTimeoutError = 6,
            EPSAttachFailure_AuthenticationFailure = 7,
            EPSAttachFailure_SecurityModeReject = 8,
            EPSAttachFailure_AttachReject = 9,
        }
    }
}
