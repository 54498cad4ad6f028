/*
 * Reports whether a tracking area update result is available and passed on the network emulator.
 * Query clears m_bResult and then takes one of two paths. When the common LTE queue is not
 * started, it asks the instrument directly through GetResults; otherwise it reads the shared LTE
 * event queue for ResQSubscriber, using SearchCriterion. It returns DLS_SUCCESS only when a result
 * comes back with a true result flag. Error is the negation of that flag, and TimeStamp and
 * Description hold the record's text.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;


namespace DevelopmentLibraryServices.SS.LTE

{
    /// <summary>
    /// 
    /// Indicate whether TAU for LTE-Attach is completed or not.
    /// 
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Browsable(true)]
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class IsTrackingAreaUpdateCompleted : BaseQueryStep
    {
        /// <summary>
        /// Set by the instrument calls in Query as the result flag; Error is its negation.
        /// </summary>
        private bool m_bResult;
        /// <summary>
        /// The Tracking Area Update class constructor.
        /// </summary>
        #region Constructors
        [NonSerialized]
        internal LTE LTERef;
        public IsTrackingAreaUpdateCompleted(LTE instance)
        {
            this.LTERef = instance;
            this.InitializeVars();
        }
        #endregion Constructors


        /// <summary>
        /// Resets any data members in this class instance that may have been initialized with bogus values.
        /// </summary>
        #region Private Data Mmebers

        protected override void InitializeVars()
        {
            // TimeStamp parses this string, so reading TimeStamp before a Query has filled it
            // makes DateTime.Parse throw ArgumentNullException.
            m_TimeStamp = null ;
            m_Description = null ;
            m_bResult = false;
            // Passed as the wait time to the direct GetResults call in Query.
            m_SyncTimeOut = 0;
            m_SearchOrder = LTEDefinition.SearchCriterionEnum.FindFirst;
            m_ResQSubscriber = LTEDefinition.ResQSubscriber;
        }

        #endregion Private Data Mmebers
        private string m_TimeStamp;
        private string m_Description ;

        private string m_ResQSubscriber;
        private LTEDefinition.SearchCriterionEnum m_SearchOrder;


        /// <summary>
        /// Read-only properties returning the pass/fail status of the query.
        /// </summary>
        #region Properties

        public override bool Error
        {
            get
            {
                if (this.m_bResult)
                {                    
                    return false;
                }
                else
                {                    
                    return true;
                }
            }
        }


        public override DateTime TimeStamp
        {
            get
            {
                return DateTime.Parse(m_TimeStamp);
            }
        }

        public override string TimeStampAsString
        {
            get
            {
                return m_TimeStamp;
            }
        }

        public string Description
        {
            get
            {
                return m_Description;
            }
        }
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

        [Category("Options")]
        [Description("Get/set the search order to Result Queue")]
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
        #endregion Properties

        /// <summary>
        /// Query for Tracking Area Update Completed .
        /// 	
        /// </summary>
        public override DLSResultEnum Query()
        {
            DLSResultEnum result = new DLSResultEnum();
            result = DLSResultEnum.DLS_ERROR;
            DLSMain.InstrumentAPITrace("IsTrackingAreaUpdateCompleted.Query()");
            // Cleared first so that a flag left true by an earlier query cannot make this one look
            // successful.
            m_bResult = false;

            try
            {

                CeAirAccess Instrument = (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI eAAObj = Instrument.m_eAAObj;

                if (Instrument.IsLTECommonQueueStarted == false)
                {
                    // The timestamp, description and result flag come back by ref into the fields
                    // behind the properties.
                    Instrument.GetResults((eAirAccessInterfaces.eAAResultEnum.eAAResult_TrackingAreaUpdateResult), m_SyncTimeOut, ref m_TimeStamp, ref m_Description, ref m_bResult);

                    if (m_bResult)
                    {
                        result = DLSResultEnum.DLS_SUCCESS;
                    }
                }
                else
                {

                    // The queue calls below use out parameters, so any earlier timestamp and
                    // description are replaced when they run.
                    CLTEEventResultQueue resq = Instrument.LTEEventQueue;
                    bool found = false;
                    int position;
                       
                    if (resq.ResultTypeConfiged(this.m_ResQSubscriber, ResultEnum.Result_EPSTrackingAreaUpdate) == false)
                    {
                        DLSLogging.Trace("Warning:Not configure Result_EPSTrackingAreaUpdate result type in the queue");
                        // Returns DLS_ERROR without touching the earlier timestamp and
                        // description, because the subscriber has no tracking area update result
                        // type configured.
                        return result;
                    }

                    switch( this.m_SearchOrder )
                    {

                        case LTEDefinition.SearchCriterionEnum.FindFirst: 
                        case LTEDefinition.SearchCriterionEnum.FindLast:
                        case LTEDefinition.SearchCriterionEnum.FindNext:
                        case LTEDefinition.SearchCriterionEnum.FindPrev:
                        {

                            // All four ordered searches pass position 0 and hand the criterion to
                            // the queue by a numeric cast to SearchOrderEnum, so the queue sees
                            // the criterion's numeric value.
                            position = 0;
                            DLSLogging.Trace("Get::ResultQ::"+this.m_SearchOrder+","+ResultEnum.Result_EPSTrackingAreaUpdate);
                            found= resq.GetResultFromQ(this.m_ResQSubscriber,
                                ResultEnum.Result_EPSTrackingAreaUpdate,
                                position, out m_TimeStamp, out m_Description, out m_bResult,(SearchOrderEnum)m_SearchOrder );
                            break;
                         
                        }
                        case LTEDefinition.SearchCriterionEnum.UseCurrent:
                        {

                            DLSLogging.Trace("Get::ResultsQ.UseCurrent:" + ResultEnum.Result_EPSTrackingAreaUpdate);
                            // UseCurrent reads the current result without a position or search
                            // order.
                            found = resq.GetTestResult(this.m_ResQSubscriber,
                                ResultEnum.Result_EPSTrackingAreaUpdate,
                                out m_TimeStamp, out m_Description, out m_bResult);
                            break;
                        }
                    }

                    // Both checks are needed: a search that finds nothing leaves found false, and
                    // a found record whose flag is false counts as not completed. A criterion
                    // value outside the switch also leaves found false.
                    if (found && m_bResult)
                    {
                        DLSLogging.Trace("TAU completed");
                        result = DLSResultEnum.DLS_SUCCESS;
                    }
                    else
                    {
                        DLSLogging.Trace("TAU is not completed");
                    }

                }


            }
            catch (System.Exception e)
            {
                // Any exception, including one from the instrument lookup, is rethrown as a plain
                // System.Exception whose message is the original's full ToString text, so the
                // original type is not kept.
                throw new System.Exception(e.ToString());
            }

            return result;

        }



    }
}
