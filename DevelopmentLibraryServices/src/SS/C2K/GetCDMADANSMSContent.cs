/*
 * Fetches the fields of a CDMA DAN SMS result from the network emulator and exposes them as
 * read-only properties. Query picks one of two sources. While the eAirAccess wrapper's LTE common
 * queue is not started, it searches the instrument's own ResultsQ and reads the content there.
 * Otherwise it checks that the SMS DAN result type is configured for ResQSubscriber and searches
 * the wrapper's LTE event queue. QueryType chooses the search direction; Synced records success,
 * and Error reports its inverse.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using AirAccessLib30 = Miroria.AirAccessLib30;
using LTEDefinition = DevelopmentLibraryServices.SS.LTE.LTEDefinition;

namespace DevelopmentLibraryServices.SS.C2K
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class GetCDMADANSMSContent : BaseQueryStep
    {
        /// <summary>
        /// Initialize member vars..
        /// </summary>
        [NonSerialized]
        private DLSMain DLSRef;
        /// <summary>
        /// Filled by Query through ref or out parameters; only InitializeVars resets them to null.
        /// </summary>
        private string m_sTeleserviceID;
        private string m_sDomainStatus;
        private string m_sDstAddress;
        private string m_sUserData;
        /// <summary>
        /// Using new on an enum yields its zero value, so QueryType starts at whichever
        /// QueryTypeEnum member equals 0 until it is set.
        /// </summary>
        private LTEDefinition.QueryTypeEnum m_ResultType = new LTEDefinition.QueryTypeEnum();//Test Stand variable, to get the variable with type of QueryTypeEnum
        /// <summary>
        /// Identifies this client in the LTE event queue; every LTE-path lookup passes it, so it
        /// must name a subscriber whose result types were configured.
        /// </summary>
        private string m_ResQSubscriber; // Subscriber name of LTE DLS Result Queue

        /// <summary>
        /// Default constructor
        /// </summary>
        public GetCDMADANSMSContent(DLSMain instance)
        {
            DLSRef = instance;
            // Clears Synced and the result fields and takes the default subscriber name from
            // LTEDefinition.
            InitializeVars();
        }

        /// <summary>
        /// TeleserviceID
        /// </summary>
        [Description("Get Teleservice ID")]
        public string TeleserviceID
        {
            get
            {
                return m_sTeleserviceID;
            }
        }

        /// <summary>
        /// DomainStatus
        /// </summary>
        [Description("Get Domain Status")]
        public string DomainStatus
        {
            get
            {
                return m_sDomainStatus;
            }
        }

        /// <summary>
        /// DstAddress
        /// </summary>
        [Description("Get Dst Address")]
        public string DstAddress
        {
            get
            {
                return m_sDstAddress;
            }
        }
        /// <summary>
        /// UserData
        /// </summary>
        [Description("Get User Data")]
        public string UserData
        {
            get
            {
                return m_sUserData;
            }
        }

        /// <summary>
        /// This property gets and sets type of result to be reported by SR3452 instrument on the various LTE specific events.
        /// This variable type is LTEDefinition.QueryTypeEnum
        /// <U>Note:</U> Only availale for SR3452 LTE CCP System
        /// </summary>
        [Description("Get/set the query type of the result Queue")]
        [Category("Options")]
        public LTEDefinition.QueryTypeEnum QueryType
        {
            get { return m_ResultType; }
            set { m_ResultType = value; }
        }

        /// <summary>
        /// Overrideded virtual function of BaseQueryStep class
        /// </summary>
        /// <returns>
        /// true: eAAResult_QuerySucceeded
        /// </returns>
        /// <returns>
        /// false: eAAResult_QueryFailed
        /// </returns>
        public override bool Error
        {
            // Error is true whenever Synced is false, including before any Query and after any
            // failed one.
            get
            {
                // Error is the inverse of Synced, which both the eAirAccess path and the LTE queue
                // path update.
                if (Synced)
                    return false;
                else
                    return true;
            }
        }

        /// <summary>
        /// This property gets and sets for Subscriber of LTE DLS Result Queue
        /// The client needs to assign the Subscriber of LTE Result queue instance before the event start.
        /// </summary>
        [Description("Get/set the subsciber of LTE DLS Result Queue")]
        [Category("Options")]
        public string ResQSubscriber
        {
            // Setting this replaces the default taken from LTEDefinition.ResQSubscriber; the value
            // only matters on the LTE event queue path of Query.
            get { return m_ResQSubscriber; }
            set { m_ResQSubscriber = value; }
        }

        /// <summary>
        /// Overrided function of BaseQueryStep
        /// </summary>
        protected override void InitializeVars()
        {
            // Starting unsynced makes Error report true until a Query succeeds.
            Synced = false;
            m_sTeleserviceID = null;
            m_sDomainStatus = null;
            m_sDstAddress = null;
            m_sUserData = null;
            // LTE DLS result queue
            m_ResQSubscriber = LTEDefinition.ResQSubscriber;
        }

        /// <summary>
        /// Overrided function of BaseQueryStep
        /// </summary>
        /// <returns>ReturnVal</returns>
        public override DLSResultEnum Query()
        {
            //Initialize the return value..
            DLSResultEnum ReturnVal = DLSResultEnum.DLS_ERROR;

            try
            {
                // Query depends on the platform holding an E2010 network emulator, because the
                // wrapper is dereferenced right after this lookup.
                CeAirAccess eAAWrapper = null;
                if (DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR] != null)
                {
                    eAAWrapper = (CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                }
                eAirAccess.API.eAirAccessAPI eAAObj = eAAWrapper.m_eAAObj;

                // Stays false if no search runs, so only a successful directional search can lead
                // to Synced being true.
                bool blResult = false;

                // Chooses the result source: the instrument's own ResultsQ while the wrapper's LTE
                // common queue is not started, the wrapper's LTEEventQueue otherwise.
                if (!eAAWrapper.IsLTECommonQueueStarted)
                {
                    DLSMain.InstrumentAPITrace("Get::eAA.ResultsQ.GetCDMADANSMSContent.");
                    // Each case searches ResultsQ for SMS DAN results only, in the direction named
                    // by QueryType, and returns whether one was found; any unlisted QueryType
                    // value throws.
                    switch (m_ResultType)
                    {
                        case LTEDefinition.QueryTypeEnum.FindFirstResult:
                            DLSLogging.Trace("eAADLSObject.FindFirst:", eAirAccessInterfaces.eAAResultEnum.eAAResult_SMSDANResult);
                            blResult = eAAObj.ResultsQ.FindFirst(eAirAccessInterfaces.eAAResultEnum.eAAResult_SMSDANResult);
                            break;
                        case LTEDefinition.QueryTypeEnum.FindNextResult:
                            DLSLogging.Trace("eAADLSObject.FindNext:", eAirAccessInterfaces.eAAResultEnum.eAAResult_SMSDANResult);
                            blResult = eAAObj.ResultsQ.FindNext(eAirAccessInterfaces.eAAResultEnum.eAAResult_SMSDANResult);
                            break;
                        case LTEDefinition.QueryTypeEnum.FindPreviousResult:
                            DLSLogging.Trace("eAADLSObject.FindPrevious:", eAirAccessInterfaces.eAAResultEnum.eAAResult_SMSDANResult);
                            blResult = eAAObj.ResultsQ.FindPrevious(eAirAccessInterfaces.eAAResultEnum.eAAResult_SMSDANResult);
                            break;
                        case LTEDefinition.QueryTypeEnum.FindLastResult:
                            DLSLogging.Trace("eAADLSObject.FindLast:", eAirAccessInterfaces.eAAResultEnum.eAAResult_SMSDANResult);
                            blResult = eAAObj.ResultsQ.FindLast(eAirAccessInterfaces.eAAResultEnum.eAAResult_SMSDANResult);
                            break;
                        default:
                            throw new DLSException("Error Query Type in GetCellHandoverDetails API.");
                    }

                    //determine whether get the result successfully
                    if (blResult)
                    {
                        DLSMain.InstrumentAPITrace("Find out message eAAResult_SMSDANResult.");
                        // Reads the content of the result just found. The ref fields are
                        // overwritten only on this path, so a failed search leaves the previous
                        // values in place.
                        eAAObj.ResultsQ.GetCDMADANSMSContent(ref m_sTeleserviceID, ref m_sDomainStatus, ref m_sDstAddress, ref m_sUserData);

                        DLSMain.InstrumentAPITrace("Get detail from DAN SMS content: sTeleserviceID is " + m_sTeleserviceID);
                        DLSMain.InstrumentAPITrace("Get detail from DAN SMS content: sDomainStatus is " + m_sDomainStatus);
                        DLSMain.InstrumentAPITrace("Get detail from DAN SMS content: sDstAddress is " + m_sDstAddress);
                        DLSMain.InstrumentAPITrace("Get detail from DAN SMS content: sUserData is " + m_sUserData);
                        // Setting Synced turns Error off and lets the check below return
                        // DLS_SUCCESS.
                        Synced = true;
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("Cann't find out message eAAResult_SMSDANResult.");
                        // Synced false keeps ReturnVal at DLS_ERROR and makes Error true.
                        Synced = false;
                    }

                    //If successful, return SUCCESS
                    if (Synced)
                    {
                        ReturnVal = DLSResultEnum.DLS_SUCCESS;
                    }
                }
                else
                {
                    DLSLogging.Trace("DLS Result Queue: GetResults", Instruments.ResultEnum.Result_SMSDANResult.ToString());
                    // The queue belongs to the wrapper, so result types registered for a
                    // subscriber elsewhere are visible here.
                    CLTEEventResultQueue oLTEResultQ = eAAWrapper.LTEEventQueue;
                    // Reset before any check, so an early return or a failed lookup leaves Error
                    // true.
                    Synced = false;
                    //Warning when the result type has not been configured
                    if (!oLTEResultQ.ResultTypeConfiged(m_ResQSubscriber, ResultEnum.Result_SMSDANResult))
                    {
                        // Returns DLS_ERROR without searching when the subscriber has not
                        // registered the SMS DAN result type, leaving the result fields unchanged.
                        DLSLogging.Trace("Warning:Not configure CDMADANSMSContent result type in the queue");
                        ReturnVal = DLSResultEnum.DLS_ERROR;
                        return ReturnVal;
                    }

                    // Same four directions as the ResultsQ branch, but each search is scoped to
                    // m_ResQSubscriber in the LTE event queue.
                    switch (m_ResultType)
                    {
                        case LTEDefinition.QueryTypeEnum.FindFirstResult:
                            blResult = oLTEResultQ.FindFirstResultFromQ(m_ResQSubscriber, ResultEnum.Result_SMSDANResult);
                            break;
                        case LTEDefinition.QueryTypeEnum.FindNextResult:
                            blResult = oLTEResultQ.FindNextResultFromQ(m_ResQSubscriber, ResultEnum.Result_SMSDANResult);
                            break;
                        case LTEDefinition.QueryTypeEnum.FindPreviousResult:
                            blResult = oLTEResultQ.FindPreviousResultFromQ(m_ResQSubscriber, ResultEnum.Result_SMSDANResult);
                            break;
                        case LTEDefinition.QueryTypeEnum.FindLastResult:
                            blResult = oLTEResultQ.FindLastResultFromQ(m_ResQSubscriber, ResultEnum.Result_SMSDANResult);
                            break;
                        default:
                            throw new DLSException("Error Query Type in GetCDMADANSMSContent API.");
                    }

                    //deside whether get the result successfully
                    if (blResult)
                    {
                        //get the content
                        string sResultSubscriber;
                        // Because these are out parameters, the call overwrites all four fields
                        // whether or not bResult is true.
                        bool bResult = oLTEResultQ.GetCDMADANSMSDetailsFromQ(m_ResQSubscriber,out m_sTeleserviceID,out m_sDomainStatus,out m_sDstAddress,out m_sUserData, out sResultSubscriber);

                        if (bResult)
                        {
                            DLSLogging.Trace("Get detail from DAN SMS content: sTeleserviceID is " + m_sTeleserviceID);
                            DLSLogging.Trace("Get detail from DAN SMS content: sDomainStatus is " + m_sDomainStatus);
                            DLSLogging.Trace("Get detail from DAN SMS content: sDstAddress is " + m_sDstAddress);
                            DLSLogging.Trace("Get detail from DAN SMS content: sUserData is " + m_sUserData);
                            Synced = true;

                            // Success is reported only when both the search and the detail read
                            // succeed.
                            ReturnVal = DLSResultEnum.DLS_SUCCESS;
                        }
                        else
                        {
                            // Synced remains false from the reset above, so Query returns
                            // DLS_ERROR.
                            DLSLogging.Trace("Get detail of DAN SMS fail.");
                        }

                    }
                    else
                    {
                        DLSLogging.Trace("Cann't find out message eAAResult_SMSDANResult.");
                    }
                }

            }
            catch (DLSException DLSException)
            {
                // Only DLSException is caught. It is rethrown as a new DLSException carrying only
                // the message, without the original as inner exception; other exception types
                // propagate unchanged.
                throw new DLSException(DLSException.Message);
            }

            // DLS_SUCCESS only when this call set Synced to true; otherwise DLS_ERROR.
            return (ReturnVal);
        }
    }
}
