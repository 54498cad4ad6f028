/*
 * Checks whether the emulator reported a completed UE context release, and reads the current ECM
 * state of the first MME. Query uses the instrument's GetResults while the LTE common queue is not
 * started. Otherwise it searches the LTE event queue for an ECM state update for the configured
 * subscriber, with the chosen search order. Either way m_Passed is set, and that decides both the
 * returned status and Error.
 */
using System;

using System.Collections;
using System.Runtime.InteropServices;

using eAirAccess;
using eAirAccess.API;
using eAirAccessInterfaces;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable()]
    public class IsUEContextReleaseCompleted : BaseStep, IQueryStep
    {
        [NonSerialized]
        internal LTE LTERef = null;

        string m_TimeStamp = null;
        string m_Description = null;
		string m_ResQSubscriber = null;
        /// <summary>
        /// Not set by a field initializer; InitializeVars sets it to FindFirst when the constructor
        /// runs.
        /// </summary>
        LTEDefinition.SearchCriterionEnum m_SearchOrder;

        protected bool m_Passed = false;


        [System.ComponentModel.Category("Options")]
        [System.ComponentModel.Description("Get/set the subscriber of LTE DLS Result Queue")]     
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

        /// <summary>
        /// Routine to return the error status associated with this step's execution.
        /// </summary>
        /// <returns>true if there was an error, false if there wasn't an error</returns>
        /// 

        public bool Error
        {
            get
            {
                if (m_Passed == true)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// Gets the timestamp of when the UE context release is completed.
        /// </summary>
        public virtual DateTime TimeStamp
        {
            get
            {
                // A step that has not found a result returns DateTime.MinValue instead of parsing
                // null.
                if (m_TimeStamp == null)
                    return DateTime.MinValue;
                else
                    return DateTime.Parse(m_TimeStamp);
            }
        }

        public virtual string TimeStampAsString
        {
            get
            {
                return m_TimeStamp;
            }
        }

        //ECMState
        public enum ECMStateEnum
        {
            eAAECMState_Idle,
            eAAECMState_Connect
        }


        /// <summary>
        /// Get the ECM State.
        /// </summary>
        public ECMStateEnum ECMState
        {
            // Read live from the instrument on every access, not from the last Query. With no API
            // object it reports Idle.
            get
            {
                // 1st index on the MME = 0, set to 0.
                int index = 0;

                CeAirAccess eAAObj = (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI api = eAAObj.m_eAAObj;
                if (api == null)
                    return ECMStateEnum.eAAECMState_Idle;

                DLSMain.InstrumentAPITrace("Get::eAA.CoreNetwork.MME[" + index + "].ECMState");
                // Cast by underlying number, so the API value 0 maps to Idle and 1 maps to
                // Connect.
                return (ECMStateEnum)api.CoreNetwork.MME[index].ECMState;
            }
        }

        protected string m_ErrMsg = "";

        public IsUEContextReleaseCompleted(LTE instance)
        {

            LTERef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_TimeStamp = null;
            m_Description = null;
            m_SyncTimeOut = 0;
            m_Passed = false;
            m_SearchOrder = LTEDefinition.SearchCriterionEnum.FindFirst;
			m_ResQSubscriber = LTEDefinition.ResQSubscriber;
        }

        /// <summary>
        /// Routine to query the return values from the last ReleaseUEContext
        /// </summary>
        /// <returns>DLS_SUCCESS if the UE context was released, DLS_ERROR otherwise</returns>
        /// 

        public virtual DLSResultEnum Query()
        {
            // Starts as DLS_ERROR and becomes success only when a result passed.
            DLSResultEnum _DLSStatus = DLSResultEnum.DLS_ERROR;
            try
            {
                CeAirAccess eAAObj = (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                //----------------------------For eAirAccess normal queue -----------------------
                if (!eAAObj.IsLTECommonQueueStarted)
                {
                    // m_SyncTimeOut is passed through, and the timestamp, description and pass
                    // flag are filled by ref.
                    eAAObj.GetResults(
                                    eAAResultEnum.eAAResult_LTEReleaseUEContextCompleted
                                    , m_SyncTimeOut
                                    , ref m_TimeStamp
                                    , ref m_Description
                                    , ref m_Passed
                                    );
                    if (m_Passed)
                    {
                        _DLSStatus = DLSResultEnum.DLS_SUCCESS;
                    }
                }
                //----------------------------For LTEEventResultQueue-----------------------
                else
                {
                    bool bResult = false;
                    CLTEEventResultQueue queue = eAAObj.LTEEventQueue;

                    // Note that the configuration check and the search use Result_ECMStateUpdate,
                    // not a dedicated release result.
                    if (!queue.ResultTypeConfiged(m_ResQSubscriber, ResultEnum.Result_ECMStateUpdate))
                    {
                        DLSLogging.Trace("Warning:Not configure ReleaseUEContext result type in the queue");
                        return _DLSStatus;
                    }

                    // The four ordered searches share GetResultFromQ; the cast to SearchOrderEnum
                    // is by underlying number. UseCurrent reads the current result instead. Any
                    // other value leaves bResult false, so Query reports not released.
                    switch (m_SearchOrder)
                    {
                        case LTEDefinition.SearchCriterionEnum.FindFirst:
                        case LTEDefinition.SearchCriterionEnum.FindLast:
                        case LTEDefinition.SearchCriterionEnum.FindNext:
                        case LTEDefinition.SearchCriterionEnum.FindPrev:
						{
                            int SubIndex = 0;
                            DLSLogging.Trace("Get::ResultQ::" + m_SearchOrder + "," + ResultEnum.Result_ECMStateUpdate);
                            bResult = queue.GetResultFromQ(m_ResQSubscriber, ResultEnum.Result_ECMStateUpdate, SubIndex, out m_TimeStamp, out m_Description, out m_Passed, (SearchOrderEnum)m_SearchOrder);
                          
                            break;
						}

                        case LTEDefinition.SearchCriterionEnum.UseCurrent:
                        {
                            DLSLogging.Trace("Get::ResultsQ.UseCurrent:" + ResultEnum.Result_ECMStateUpdate);
                            bResult = queue.GetTestResult(m_ResQSubscriber, ResultEnum.Result_ECMStateUpdate, out m_TimeStamp, out m_Description, out m_Passed);
                            break;
                        }
                    }
                   
                    // Both the find and the pass flag must be true. A found result whose m_Passed
                    // is false still counts as not released.
                    if (bResult && m_Passed)
                    {
                        DLSLogging.Trace(DLSLogging.DLSFilter.USR_EVENT, "S1 UE Context released");
                        _DLSStatus = DLSResultEnum.DLS_SUCCESS;
                    }
                    else
                    {
                        DLSLogging.Trace(DLSLogging.DLSFilter.USR_EVENT, "S1 UE Context not released");
                    }
                }
            }
            catch
            {
                // Any exception is replaced by one with a fixed message; the original exception is
                // not attached.
                throw new Exception("Error occurred during ReleaseUEContext query");
            }

            return _DLSStatus;

        }
    }

    //end class IsUEContextReleaseCompleted

}//end namespace LTE
