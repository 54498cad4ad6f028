/*
 * Answers whether the emulator has reported an EPS extended service request, and keeps the
 * timestamp and description that came with the result. Query reads the result in one of two ways.
 * If the LTE common result queue is not started, it asks the network emulator instrument directly.
 * Otherwise it searches the event queue under the subscriber in ResQSubscriber. Error, TimeStamp,
 * TimeStampAsString and Description only reflect the fields that the last Query call filled in.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// LTE query whether an EPS extended service request was received
    /// </summary>
    [Serializable()]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class IsExtendedServiceRequestReceived : BaseQueryStep
    {
        /// <summary>
        /// Outcome of the last lookup. It is false after construction and after InitializeVars, so
        /// Error reports true until a Query finds the result.
        /// </summary>
        private bool Result;
        [NonSerialized()]
        internal LTE LTERef;
        private string m_TimeStamp;
        private string m_Description;
        private string m_ResQSubscriber;

        /// <summary>
        /// Constructor
        /// </summary>
        public IsExtendedServiceRequestReceived(LTE instance)
        {
            // The LTE instance is kept so that Query can reach the selected platform and its
            // instrument list through DLSRef.
            LTERef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            m_TimeStamp = null;
            m_Description = null;
            Result = false;
            // A timeout of 0 is what the direct GetResults path passes, unless a caller changes
            // m_SyncTimeOut.
            m_SyncTimeOut = 0;            
            // Defaults to the shared LTEDefinition subscriber; the ResQSubscriber setter can point
            // the queue search at another subscriber.
            m_ResQSubscriber = LTEDefinition.ResQSubscriber;
        }
        
        /// <summary>
        /// Error
        /// </summary>
        public override bool Error
        {
            get
            {
                // Error is simply the inverse of Result, so a failed lookup and a Query that never
                // ran look the same.
                if (Result == true)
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
        /// TimeStamp as Date Time
        /// </summary>
        public override DateTime TimeStamp
        {
            // m_TimeStamp is null until a Query fills it, and DateTime.Parse(null) throws
            // ArgumentNullException. Read this only after a lookup has succeeded.
            get { return DateTime.Parse(m_TimeStamp); }
        }
        
        /// <summary>
        /// TimeStamp represented as String
        /// </summary>
        public override string TimeStampAsString
        {
            get { return m_TimeStamp; }
        }

        /// <summary>
        /// description
        /// </summary>
        public string Description
        {
            get { return m_Description; }
        }

        /// <summary>
        /// the subscriber of LTE Result Queue defined in LTEResultQStartQueue 
        /// </summary>
        [Description("Get/set the subscriber of LTE DLS Result Queue")]
        [Category("Options")]
        public string ResQSubscriber
        {
            get { return m_ResQSubscriber; }
            set { m_ResQSubscriber = value; }
        }

        public override DLSResultEnum Query()
        {
            DLSResultEnum funcResult = DLSResultEnum.DLS_ERROR;
            DLSMain.InstrumentAPITrace("IsExtendedServiceRequestReceived.Query()");
            try
            {
                // The instrument entry is cast to CeAirAccess. Any other type raises
                // InvalidCastException, which the catch below rethrows.
                CeAirAccess eAAInstance = (CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                
                eAirAccess.API.eAirAccessAPI eAAObj = eAAInstance.m_eAAObj;
                // Direct path: the emulator returns the result in one call and fills the
                // timestamp, description and Result through ref parameters.
                if (!eAAInstance.IsLTECommonQueueStarted)
                {
                    eAAInstance.GetResults(eAirAccessInterfaces.eAAResultEnum.RCVD_EPS_EXTENDED_SERVICE_RESULT, m_SyncTimeOut, ref m_TimeStamp, ref m_Description, ref Result);
                    if (Result == true)
                    {
                        funcResult = DLSResultEnum.DLS_SUCCESS;
                    }
                }
                else
                {
                    DLSLogging.Trace("DLS Result Queue: GetResults", ResultEnum.Result_EPSExtendedServiceRequested.ToString());

                    CLTEEventResultQueue LTEEventQ = eAAInstance.LTEEventQueue;
                    // Queue path: if this result type was never configured for the subscriber, the
                    // query returns DLS_ERROR without searching.
                    if (!LTEEventQ.ResultTypeConfiged(m_ResQSubscriber, ResultEnum.Result_EPSExtendedServiceRequested))
                    {
                        DLSLogging.Trace("Warning:Not configure Result_EPSExtendedServiceRequested result type in the queue");
                        funcResult = DLSResultEnum.DLS_ERROR;
                        return funcResult;
                    }
                    
                    DLSLogging.Trace("Find ServiceRequest," + ResultEnum.Result_EPSExtendedServiceRequested);
                    Int32 GetCountFromQ = 0;
                    // The search takes the first matching entry, with 0 passed as the count
                    // argument, and overwrites the timestamp, description and Result.
                    bool bEqualExist = LTEEventQ.GetResultFromQ(m_ResQSubscriber, ResultEnum.Result_EPSExtendedServiceRequested,
                        GetCountFromQ, out m_TimeStamp, out m_Description, out Result, SearchOrderEnum.FIRST);
                    
                    // Success needs both a matching entry and a true Result; an entry that exists
                    // but carries false still gives DLS_ERROR.
                    if ((bEqualExist) && (Result == true))
                    {
                        funcResult = DLSResultEnum.DLS_SUCCESS;
                        DLSLogging.Trace("Get ExtendedServiceRequestResceived success");
                    }
                }
            }
            catch (Exception TraceException)
            {
                // Any failure is rethrown as a plain Exception whose message is the caught
                // exception's full ToString text, including its stack trace.
                throw new Exception(TraceException.ToString());
            }
            return funcResult;
        }
    }
}
