/*
 * Reports whether the network emulator saw a UE context modification with CSFB complete. Query
 * reads the result in one of two ways. If the instrument's common LTE queue is not started, it
 * uses the instrument's GetResults with the CSFB-ended result type and the step's sync timeout.
 * Otherwise it reads the DLS event queue for the configured subscriber, using the UE context
 * modification result type and the chosen search criterion. Both ways write Synced, which Error
 * inverts, and fill the timestamp and description.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using DevelopmentLibraryServices.Instruments;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.LTE
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ComVisible(true)]
    public class IsUEContextModificationWithCSFBCompleted : BaseQueryStep
    {

        
        /// <summary>
        /// Query reaches the selected platform's instruments through this reference. Because the
        /// field is NonSerialized, it is null after deserialization until set again.
        /// </summary>
        [NonSerialized]
        internal LTE LTERef = null;

        #region variables

        private String m_TimeStamp;
        private String m_Description;
        private String m_ResQSubscriber;
        /// <summary>
        /// InitializeVars does not set this, so it holds the enum's zero value until
        /// SearchCriterion is assigned.
        /// </summary>
        private LTEDefinition.SearchCriterionEnum m_SearchOrder;
        #endregion

        /// <summary>
        /// 
        /// </summary>
        /// <param name="instance"></param> 
        public IsUEContextModificationWithCSFBCompleted(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }

        #region Exposed Properties


        protected override void InitializeVars()
        {
            m_TimeStamp = null;
            m_Description = null;
            Synced = false;
            // The inherited sync timeout is reset to 0. The instrument path passes it to
            // GetResults.
            m_SyncTimeOut = 0;
            m_ResQSubscriber = LTEDefinition.ResQSubscriber;
            
        }


        /// <summary>
        ///ResultQ subscriber including the information of who enabled this test 
        ///or other information used to find out the result from ResultQ 
        /// </summary>
        [System.ComponentModel.Description("Get/set the subsciber of LTE DLS Result Queue")]
        [System.ComponentModel.Category("Options")]
        public String ResQSubscriber
        {
            get { return m_ResQSubscriber; }
            set { m_ResQSubscriber = value; }
        }


        [System.ComponentModel.Description("Get/set the search order to Result Queue")]
        [System.ComponentModel.Category("Options")]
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
        public override Boolean Error
        {
            get
            {
                // Error is true whenever Synced is false, including before the first Query.
                if (Synced)
                    return false;

                else
                    return true;
            }
        }

        public override DateTime TimeStamp
        {
            get 
            {
                // A null timestamp, for example before any successful read, yields
                // DateTime.MinValue instead of a parse exception.
                if (m_TimeStamp == null)
                    return DateTime.MinValue;
                else
                    return DateTime.Parse(m_TimeStamp);
            }
        }

        public override string TimeStampAsString
        {
            get { return m_TimeStamp; }
        }


        public String Description
        {
            get { return m_Description; }
        }


        #endregion

        /// <summary>
        /// Returns DLS_SUCCESS only for a found, passing result; every other outcome returns
        /// DLS_ERROR. Unlike the authentication step, Synced is not cleared on entry. It changes
        /// only when a lookup writes it.
        /// </summary>
        public override DLSResultEnum Query()
        {
            DLSResultEnum qResult = DLSResultEnum.DLS_ERROR;
            DLSMain.InstrumentAPITrace("IsUEContextModificationWithCSFBCompleted.Query()");
            try
            {

                    DevelopmentLibraryServices.Instruments.CeAirAccess eAAInstrument =
                        (Instruments.CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];

                    eAirAccess.API.eAirAccessAPI ResultEaaObj = eAAInstrument.m_eAAObj;
                    
                    // Instrument path: success depends only on Synced after GetResults.
                    if (!eAAInstrument.IsLTECommonQueueStarted)
                    {
                        DLSMain.InstrumentAPITrace("Get result from eAA object queue.");
                        eAAInstrument.GetResults(eAirAccessInterfaces.eAAResultEnum.eAAResultUEContextModificationWithCSFBEnded,
                                                                   m_SyncTimeOut, ref m_TimeStamp, ref m_Description, ref Synced);
                        DLSMain.InstrumentAPITrace("m_Passed is " + Synced);
                        if (Synced)
                            qResult = DLSResultEnum.DLS_SUCCESS;
                    }
                    else
                    {
                        #region New Code
                    DLSLogging.Trace("DLS Result Queue: GetResults", ((ResultEnum)ResultEnum.Result_UEContextModification).ToString());
                    CLTEEventResultQueue Queue = eAAInstrument.LTEEventQueue;
                    Boolean bRetVal = false;

                    // Queue path: the subscriber must have Result_UEContextModification
                    // configured. On this early return the timestamp, description and Synced keep
                    // their values from the previous query.
                    if (!Queue.ResultTypeConfiged(m_ResQSubscriber, ResultEnum.Result_UEContextModification))
                    {
                        DLSLogging.Trace("Warning:Not configure UEContextModificationWithCSFBCompleted result type in the queue");
                        qResult = DLSResultEnum.DLS_ERROR;
                        return qResult;
                    }
                    // The four Find criteria share one call with index 0, with the criterion cast
                    // by number to SearchOrderEnum. UseCurrent reads the current result. A value
                    // outside these cases leaves bRetVal false.
                    switch (m_SearchOrder)
                    {
                        case LTEDefinition.SearchCriterionEnum.FindFirst:
                        case LTEDefinition.SearchCriterionEnum.FindLast:
                        case LTEDefinition.SearchCriterionEnum.FindNext:
                        case LTEDefinition.SearchCriterionEnum.FindPrev:
                            int nWhichOne = 0;
                            DLSLogging.Trace("Get::ResultsQ::" + m_SearchOrder + "," + ResultEnum.Result_UEContextModification);
                            bRetVal = Queue.GetResultFromQ(m_ResQSubscriber, ResultEnum.Result_UEContextModification, nWhichOne,
                                out m_TimeStamp, out m_Description, out Synced, (SearchOrderEnum)m_SearchOrder);
                            break;

                        case LTEDefinition.SearchCriterionEnum.UseCurrent:

                            DLSLogging.Trace("Get::ResultsQ.UseCurrent:" + ResultEnum.Result_UEContextModification);
                            bRetVal = Queue.GetTestResult(m_ResQSubscriber, ResultEnum.Result_UEContextModification,
                                out m_TimeStamp, out m_Description, out Synced);
                            break;
                    }
                    // Both conditions are required. A missing result and a found but failed result
                    // both leave DLS_ERROR.
                    if (bRetVal && Synced)
                    {
                        DLSLogging.Trace("Query UEContextModificationWithCSFBCompleted success.");
                        qResult = DLSResultEnum.DLS_SUCCESS;
                    }
                    else
                    {
                        DLSLogging.Trace("Query UEContextModificationWithCSFBCompleted fail.");
                    }

                    #endregion
                }
            }
            catch (Exception e)
            {
                // The rethrown exception is a plain Exception whose message is the full
                // e.ToString() text, including type and stack trace. The original exception is not
                // attached as an inner exception.
                throw new Exception(e.ToString());
            }

            return qResult;
        }

        
    }
}
