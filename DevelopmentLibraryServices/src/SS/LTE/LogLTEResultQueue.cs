/*
 * Keeps a per-subscriber LTE event result queue and lets a sequence start, stop, clear, read and
 * search it. Every queue operation first checks the platform's IsProtocolTesterAvailable flag.
 * When it is false, the operation uses the network emulator instrument's LTEEventQueue. When it is
 * true, it uses the protocol tester object's LTEResultQ, and both backends are handled through the
 * CLTEEventResultQueue type. The parameterless StartLogging override reads LoggingState and
 * starts, stops or clears the queue named by LogSubscriber. Query looks for one FindingResultType
 * entry using FindingResultMethod and fills the read-only Error, Description and TimeStamp
 * outputs. Query can only succeed after StartLogging has run with a non-empty TrackingResults
 * list, because a result type that was not configured for the subscriber makes Query return
 * DLS_ERROR.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using NationalInstruments.TestStand.Interop.API;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace DevelopmentLibraryServices.SS.LTE
{
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    /// <summary>
    /// Log LTE Result Queue instance
    /// </summary>
    public class LogLTEResultQueue : BaseLoggingStep, IQueryStep
    {
        /// <summary>
        /// Not serialized. Every queue method reaches the selected platform and its instruments
        /// through this reference.
        /// </summary>
        [NonSerialized]
        internal DLSMain DLSRef;

        /// <summary>
        /// In Query, the first four values are cast straight to SearchOrderEnum, so their numeric
        /// order (0 to 3) must match that enum. For example, FindLast is 1 and becomes
        /// SearchOrderEnum value 1. UseCurrent is never cast; it is routed to GetTestResult
        /// instead.
        /// </summary>
        public enum SearchCriterionEnum
        {
            FindFirst = 0,
            FindLast,
            FindNext,
            FindPrev,
            UseCurrent
        }

        /// <summary>
        /// Picks which queue operation the parameterless StartLogging override runs:
        /// StartLogging(string), StopLogging(string) or Clear(string).
        /// </summary>
        public enum loggingState
        {
            /// <summary>
            /// Log messages to the ResultQueue
            /// </summary>
            StartLogging = 0,
            /// <summary>
            /// Stop Logging 
            /// </summary>
            StopLogging,
            /// <summary>
            /// Clear existing entries in the ResultQueue
            /// </summary>
            ClearLogging
        }

        #region private variables
        /// <summary>
        /// Raw timestamp string written by Query through an out parameter. TimeStamp parses it on
        /// each read.
        /// </summary>
        private string m_TimeStamp;
        /// <summary>
        /// Stored subscriber name. The protocol tester branches, the StopLogging subscription check
        /// and every Query lookup use this field rather than a method argument.
        /// </summary>
        private string m_Subscriber = "Default";
        /// <summary>
        /// Reset to false at the start of Query and set true only when a lookup succeeds. Error
        /// reports its negation.
        /// </summary>
        private bool m_Passed;
        /// <summary>
        /// The same list object that TrackingResults returns. StartLogging hands it, or a copy of
        /// it, to the queue as the set of result types to log.
        /// </summary>
        public List<ResultEnum> m_lMessageType;
        /// <summary>
        /// Wait time passed to GetResultFromQ on the emulator path only. The protocol tester path
        /// passes 0 instead.
        /// </summary>
        private int m_TimeOut = 0;
        private loggingState m_loggingstate;
        private ResultEnum m_findingMessageType;
        private SearchCriterionEnum m_findMessageMethod;
        private string m_Description;
        #endregion private variables

        #region public read/write parameters
        /// <summary>
        /// Subscriber name used by the parameterless StartLogging and StopLogging overrides and,
        /// through m_Subscriber, by Query.
        /// </summary>
        [Category("Common Parameters"), DefaultValue("Default"), Browsable(true)]
        public string LogSubscriber
        {
            get
            {
                return m_Subscriber;
            }
            set
            {
                // The reserved queue name is rejected with an exception before assignment, so the
                // previous name stays in place.
                if (value == LTEDefinition.ResQSubscriber)
                    throw new DLSException("This subscriber is reserved, please change another one");

                m_Subscriber = value;
                return;
            }
        }

        /// <summary>
        /// Read only when the parameterless StartLogging override runs; setting it has no effect on
        /// its own.
        /// </summary>
        [Category("Logging Parameters")]
        [Browsable(true)]
        [DefaultValue(loggingState.StartLogging)]
        public loggingState LoggingState
        {
            get
            {
                return m_loggingstate;
            }
            set
            {
                m_loggingstate = value;
                return;
            }
        }

        /// <summary>
        /// The getter returns the live list, so edits made through the editor change m_lMessageType
        /// directly. Assigning null makes the next StartLogging fail on Count, and that failure
        /// surfaces as a DLSException.
        /// </summary>
        [Category("Logging Parameters")]
        [Editor(typeof(EventsTypeEditor), typeof(UITypeEditor)), Browsable(true)]
        public List<ResultEnum> TrackingResults
        {
            get { return m_lMessageType; }
            set { m_lMessageType = value; }
        }

        /// <summary>
        /// Used only by Query on the emulator path, where it is passed as the wait time.
        /// </summary>
        [Category("Query Parameters"), Browsable(true)]
        [Description("Max time to wait for message (in secs). If the value is 0, just query queue, no wait, for message.")]
        public int TimeOut
        {
            get
            {
                return m_TimeOut;
            }
            set
            {
                m_TimeOut = value;
                return;
            }
        }

        /// <summary>
        /// The result type Query searches for. It must be one of the types in TrackingResults when
        /// logging started, or Query returns DLS_ERROR.
        /// </summary>
        [Category("Query Parameters"), Browsable(true)]
        [DefaultValue(ResultEnum.Result_EPSAttach),]
        public ResultEnum FindingResultType
        {
            get
            {
                return m_findingMessageType;
            }
            set
            {
                m_findingMessageType = value;
                return;
            }
        }

        /// <summary>
        /// Choose UseCurrent to read the current test result through GetTestResult; the other
        /// values search the queue.
        /// </summary>
        [Category("Query Parameters"), Browsable(true)]
        [DefaultValue(SearchCriterionEnum.FindFirst)]
        public SearchCriterionEnum FindingResultMethod
        {
            get
            {
                return m_findMessageMethod;
            }
            set
            {
                m_findMessageMethod = value;
                return;
            }
        }
        #endregion public read/write parameters

        #region Read Only Properties

        /// <summary>
        /// True until a Query call succeeds, including before any Query has run.
        /// </summary>
        [Category("Query Read Only Parameters"), Browsable(true)]
        public bool Error
        {
            get
            {
                return !m_Passed;
            }
        }

        [Category("Query Read Only Parameters")]
        public
            string Description
        {
            get { return m_Description; }
        }

        /// <summary>
        /// Parses the stored string with DateTime.Parse on every read, so an unparseable string
        /// throws FormatException. The initial "00:00:00.000" has only a time part, so it parses as
        /// that time on the current date.
        /// </summary>
        [Category("Query Read Only Parameters"), Browsable(true)]
        public
            DateTime TimeStamp
        {
            get
            {
                return DateTime.Parse(m_TimeStamp);
            }
        }

        /// <summary>
        /// The unparsed string, useful when the queue's format does not suit DateTime.Parse.
        /// </summary>
        [Category("Query Read Only Parameters"), Browsable(true), ReadOnly(true)]
        public
            string TimeStampAsString
        {
            get
            {
                return m_TimeStamp;
            }
        }
        #endregion Read Only Properties

        #region public methods
        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="instance">reference to DLS instance</param>
        public
                LogLTEResultQueue(DLSMain instance)
        {
            // Store the instance before InitializeVars runs, because the queue methods depend on
            // it.
            DLSRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Initialize variables
        /// </summary>
        protected
            override void InitializeVars()
        {
            m_lMessageType = new List<ResultEnum>();

            m_lMessageType.Clear();
            // These defaults match the DefaultValue attributes on LoggingState, FindingResultType
            // and FindingResultMethod.
            m_loggingstate = loggingState.StartLogging;
            m_findingMessageType = ResultEnum.Result_EPSAttach;
            m_findMessageMethod = SearchCriterionEnum.FindFirst;
            // A parseable placeholder, so TimeStamp can be read before any Query without throwing.
            m_TimeStamp = "00:00:00.000";
            m_Passed = false;
            m_Description = "";
        }

        /// <summary>
        /// Clears the subscriber's queue on whichever backend is active. The reserved-name check
        /// returns DLS_ERROR without throwing. Any other failure is wrapped in a DLSException.
        /// </summary>
        public DLSResultEnum Clear(string Subscriber)
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            // This cast sits outside the try block, so a platform that is not C8100_BSeries throws
            // InvalidCastException without wrapping. The other queue methods cast the same way.
            C8100_BSeries objPlatform = (C8100_BSeries)DLSRef.SelectedPlaform;
            try
            {
                // This check tests the stored m_Subscriber, not the Subscriber argument.
                if (LTEDefinition.ResQSubscriber == m_Subscriber)
                {
                    DLSLogging.Trace("Error: Can't access to the legacy queue");
                    return result;
                }

                // Emulator path: the queue is cleared for the Subscriber argument.
                if (!objPlatform.IsProtocolTesterAvailable)
                {
                    CeAirAccess m_eAAInstr = ((CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
                    DLSLogging.Trace("Clearing Result Queue for " + Subscriber);

                    if (LTEDefinition.ResQSubscriber == m_Subscriber)
                    {
                        DLSLogging.Trace("Error: Can't access to the legacy queue");
                        return result;
                    }

                    //reference to the object containing the result info
                    DLSLogging.Trace("Clearing Queue for " + Subscriber);
                    m_eAAInstr.LTEEventQueue.Clear(Subscriber);
                }
                else
                {
                    // Protocol tester path: the argument is only traced, and the queue cleared is
                    // the one for the stored m_Subscriber.
                    if (null == objPlatform.PTObject)
                        throw new Exception("PT object is null.");

                    CLTEEventResultQueue evtResultQ = objPlatform.PTObject.LTEResultQ;

                    DLSLogging.Trace("Clearing Result Queue for " + Subscriber);
                    evtResultQ.Clear(m_Subscriber);
                }
                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                throw new DLSException("Error clearing LTE Result Queue for " + Subscriber, ex);
            }
            return result;
        }

        /// <summary>
        /// Returns the number of entries the active backend reports for the subscriber.
        /// </summary>
        public int Count(string Subscriber)
        {
            // Each branch either assigns the backend's length or throws. So -1 only reaches the
            // caller if a backend returns it.
            int count = -1;
            C8100_BSeries objPlatform = (C8100_BSeries)DLSRef.SelectedPlaform;
            try 
            {
                if (!objPlatform.IsProtocolTesterAvailable)
                {
                    CeAirAccess m_eAAInstr = ((CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);

                    DLSLogging.Trace("Getting Queue count for " + Subscriber);

                    count = m_eAAInstr.LTEEventQueue.GetResultQLength(Subscriber);
                }
                else
                {
                    if (null == objPlatform.PTObject)
                        throw new Exception("PT object is null.");

                    CLTEEventResultQueue evtResultQ = objPlatform.PTObject.LTEResultQ;

                    DLSLogging.Trace("Getting LTE Result Queue Count for " + Subscriber);
                    // The protocol tester path counts the stored m_Subscriber queue, not the
                    // argument's.
                    count = evtResultQ.GetResultQLength(m_Subscriber);
                }
            }
            catch(Exception ex)
            {
                throw new DLSException("Error retrieving ResultQ Count for " + Subscriber, ex);
            }
            return count;
        }

        /// <summary>
        /// Returns the backend's Dequeue result for the subscriber. A reserved Subscriber argument
        /// throws a DLSException inside the try, and the catch wraps it in a second DLSException.
        /// </summary>
        public CommonResultQueue.ResultQueueData Dequeue(string Subscriber)
        {
            C8100_BSeries objPlatform = (C8100_BSeries)DLSRef.SelectedPlaform;

            DLSLogging.Trace("Dequeue Result Data for " + Subscriber);

            // This default instance is replaced on both paths, or the method throws before
            // returning.
            CommonResultQueue.ResultQueueData actQ = new CommonResultQueue.ResultQueueData();
            try
            {
                if (Subscriber == LTEDefinition.ResQSubscriber)
                    throw new DLSException("This name is reserved, please change it to anyone except " + Subscriber);

                if (!objPlatform.IsProtocolTesterAvailable)
                {
                    CeAirAccess m_eAAInstr = ((CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);

                    //reference to the object containing the result info
                    actQ = m_eAAInstr.LTEEventQueue.Dequeue(Subscriber);
                }
                else
                {
                    if (null == objPlatform.PTObject)
                        throw new Exception("PT object is null.");

                    CLTEEventResultQueue evtResultQ = objPlatform.PTObject.LTEResultQ;

                    // On the protocol tester path the stored m_Subscriber selects the queue.
                    actQ = evtResultQ.Dequeue(m_Subscriber);
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return actQ;
        }

        /// <summary>
        /// Built the same way as Dequeue but calls the backend's Peek. Every exception, including
        /// the reserved-name one, leaves wrapped in a DLSException.
        /// </summary>
        public CommonResultQueue.ResultQueueData Peek(string Subscriber)
        {
            C8100_BSeries objPlatform = (C8100_BSeries)DLSRef.SelectedPlaform;
            CommonResultQueue.ResultQueueData actQ = new CommonResultQueue.ResultQueueData();

            DLSLogging.Trace("Peek Result Data for " + Subscriber);
            try
            {
                if (Subscriber == LTEDefinition.ResQSubscriber)
                    throw new DLSException("This name is reserved, please change it to anyone except " + Subscriber);

                if (!objPlatform.IsProtocolTesterAvailable)
                {
                    CeAirAccess m_eAAInstr = ((CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);

                    //reference to the object containing the result info
                    actQ = m_eAAInstr.LTEEventQueue.Peek(Subscriber);
                }
                else
                {
                    if (null == objPlatform.PTObject)
                        throw new DLSException("PT object is null.");

                    CLTEEventResultQueue evtResultQ = objPlatform.PTObject.LTEResultQ;
                    // On the protocol tester path the stored m_Subscriber selects the queue.
                    actQ = evtResultQ.Peek(m_Subscriber);
                }

                return actQ;
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// Fills dataArray through the backend's CopyToArray. With no try block, backend exceptions
        /// reach the caller unwrapped, unlike the other queue methods.
        /// </summary>
        public void CopyToArray(string subscriber, out object [] dataArray)
        {
            C8100_BSeries objPlatform = (C8100_BSeries)DLSRef.SelectedPlaform;
            if (subscriber == LTEDefinition.ResQSubscriber)
                throw new DLSException("This name is reserved, please change it to anyone except " + subscriber);

            if (!objPlatform.IsProtocolTesterAvailable)
            {
                CeAirAccess m_eAAInstr = ((CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);

                //reference to the object containing the result info
                m_eAAInstr.LTEEventQueue.CopyToArray(subscriber, out dataArray);
            }
            else
            {
                if (null == objPlatform.PTObject)
                    throw new DLSException("PT object is null.");

                CLTEEventResultQueue evtResultQ = objPlatform.PTObject.LTEResultQ;
                // On the protocol tester path the stored m_Subscriber selects the queue.
                evtResultQ.CopyToArray(m_Subscriber, out dataArray);
            }
        }

        /// <summary>
        /// Resets or registers the subscriber's queue and starts logging the TrackingResults types.
        /// The two backends treat an empty list differently. The emulator path touches nothing and
        /// still returns DLS_SUCCESS. The protocol tester path still clears or enables the queue
        /// and then returns DLS_ERROR.
        /// </summary>
        public DLSResultEnum StartLogging(string Subscriber)
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            C8100_BSeries objPlatform = (C8100_BSeries)DLSRef.SelectedPlatform;
            try 
            {
                if (Subscriber == LTEDefinition.ResQSubscriber)
                    throw new DLSException("This name is reserved, please change it to anyone except " + Subscriber);

                if (!objPlatform.IsProtocolTesterAvailable)
                {
                    CeAirAccess m_eAAInstr = ((CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);

                    // The flag is raised on the DLS instance before the list is checked, so it
                    // becomes true even when nothing ends up being logged.
                    if (!DLSRef.IsEventResultQueueUsed)
                        DLSRef.IsEventResultQueueUsed = true;

                    //reference to the object containing the result info
                    CLTEEventResultQueue newResultQ = m_eAAInstr.LTEEventQueue;

                    if (m_lMessageType.Count != 0)
                    {
                        // An existing subscriber is cleared so logging restarts from an empty
                        // queue. A new subscriber is registered with Enable before StartLogging is
                        // called.
                        if (newResultQ.SubscriberExists(Subscriber) == true)
                        {
                            DLSLogging.Trace("LogLTEResultQ: The subscribed queue has already existed, previous queue would be cleared.");
                            newResultQ.Clear(Subscriber);
                        }
                        else
                            newResultQ.Enable(Subscriber);

                        // The live m_lMessageType list is passed here; the protocol tester path
                        // passes a copy instead.
                        newResultQ.StartLogging(Subscriber, m_lMessageType);
                    }
                    else
                        DLSLogging.Trace("LogLTEResultQ: User didn't config tracking message types.");

                    result = DLSResultEnum.DLS_SUCCESS;
                }
                else
                {
                    CLTEEventResultQueue newResultQ = objPlatform.PTObject.LTEResultQ;

                    if (Subscriber == LTEDefinition.ResQSubscriber)
                        throw new DLSException("This name is reserved, please change it to anyone except " + Subscriber);

                    // Here clear-or-enable runs before the list is checked, so an existing queue
                    // is emptied even when the call later returns DLS_ERROR.
                    if (newResultQ.SubscriberExists(Subscriber) == true)
                        newResultQ.Clear(Subscriber);
                    else
                        newResultQ.Enable(Subscriber);

                    if (m_lMessageType.Count != 0)
                    {
                        // A separate list is handed to the protocol tester queue, so later edits
                        // through TrackingResults do not change the list it was given.
                        List<ResultEnum> ListOfResultEnum = new List<ResultEnum>();
                        foreach (ResultEnum re in m_lMessageType)
                            ListOfResultEnum.Add(re);

                        newResultQ.StartLogging(Subscriber, ListOfResultEnum);
                        result = DLSResultEnum.DLS_SUCCESS;
                    }
                    else
                    {
                        DLSLogging.Trace("LogLTEResultQ: User didn't config tracking message types.");
                        result = DLSResultEnum.DLS_ERROR;
                    }
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return result;
        }

        /// <summary>
        /// Stops logging for the Subscriber argument. If the stored LogSubscriber is not both
        /// present and enabled, it returns DLS_ERROR without throwing. Other failures are wrapped
        /// in a DLSException.
        /// </summary>
        public DLSResultEnum StopLogging(string Subscriber)
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            C8100_BSeries objPlatform = (C8100_BSeries)DLSRef.SelectedPlaform;
            try 
            {
                if (Subscriber == LTEDefinition.ResQSubscriber)
                    throw new DLSException("This name is reserved, please change it to anyone except " + Subscriber);

                if (!objPlatform.IsProtocolTesterAvailable)
                {
                    CeAirAccess m_eAAInstr = ((CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
                    //reference to the object containing the result info
                    CLTEEventResultQueue newResultQ = m_eAAInstr.LTEEventQueue;
                    // Subscription is checked for LogSubscriber, while StopLogging below acts on
                    // the Subscriber argument.
                    if (newResultQ.SubscriberExistAndEnable(LogSubscriber) == false)
                    {
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Error: The subscriber name is not subscribed...");
                        result = DLSResultEnum.DLS_ERROR;
                        return result;
                    }
                    m_eAAInstr.LTEEventQueue.StopLogging(Subscriber);

                    result = DLSResultEnum.DLS_SUCCESS;
                }
                else
                {
                    if (null == objPlatform.PTObject)
                        throw new DLSException("PT object is null.");

                    CLTEEventResultQueue newResultQ = objPlatform.PTObject.LTEResultQ;

                    if (Subscriber == LTEDefinition.ResQSubscriber)
                        throw new DLSException("This name is reserved, please change it to anyone except " + Subscriber);

                    // Same check as the emulator path: the stored LogSubscriber must exist and be
                    // enabled before the argument's queue is stopped.
                    if (newResultQ.SubscriberExistAndEnable(LogSubscriber) == false)
                    {
                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "Error: The subscriber name is not subscribed...");
                        result = DLSResultEnum.DLS_ERROR;
                        return result;
                    }
                    newResultQ.StopLogging(Subscriber);

                    result = DLSResultEnum.DLS_SUCCESS;
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
            return result;
        }
        #endregion public methods


        /// <summary>
        /// Step entry point that dispatches on m_loggingstate to StartLogging, StopLogging or Clear
        /// for LogSubscriber. retVal ends as the return value of whichever of those calls runs. If
        /// m_loggingstate matches none of the branches, the result stays DLS_SUCCESS.
        /// </summary>
        public override DLSResultEnum StartLogging()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_SUCCESS;

            DLSLogging.Trace("Executing LogLTEResultQ.Startlogging() : Logging State = " + m_loggingstate.ToString());
            try
            {
                if (loggingState.StartLogging == m_loggingstate)
                {
                    DLSLogging.Trace("LogLTEResultQ.StartLogging(Subscriber) : Subscriber = " + LogSubscriber);
                    // The "Legacy" name is written to the trace as an error; the queue call below
                    // still runs.
                    if (LogSubscriber == "Legacy")
                    {
                        DLSLogging.Trace("ERROR: LogLTEResultQ.StartLogging(Subscriber) : Subscriber = " + LogSubscriber);
                        retVal = DLSResultEnum.DLS_ERROR;
                    }

                    //logging queue with the configured subscriber name.
                    retVal = StartLogging(LogSubscriber);
                }
                else if (loggingState.StopLogging == m_loggingstate)
                {
                    DLSLogging.Trace("LogLTEResultQ.StopLogging(Subscriber) : Subscriber = " + LogSubscriber);
                    if (LogSubscriber == "Legacy")
                    {
                        DLSLogging.Trace("ERROR: LogLTEResultQ.StopLogging(Subscriber) : Subscriber = " + LogSubscriber);
                        retVal = DLSResultEnum.DLS_ERROR;
                    }
                    retVal = StopLogging(LogSubscriber);
                }
                else if (loggingState.ClearLogging == m_loggingstate)
                {
                    DLSLogging.Trace("LogLTEResultQ.ClearLogging(Subscriber) : Subscriber = " + LogSubscriber);
                    if (LogSubscriber == "Legacy")
                    {
                        DLSLogging.Trace("ERROR: LogLTEResultQ.ClearLogging(Subscriber) : Subscriber = " + LogSubscriber);
                        retVal = DLSResultEnum.DLS_ERROR;
                    }
                    retVal = Clear(LogSubscriber);
                }
            }
            catch (Exception e)
            {
                // Every exception leaves as a DLSError, so this assignment is never returned.
                retVal = DLSResultEnum.DLS_ERROR;
                throw new DLSError(e);
            }
            return retVal;
        }

        /// <summary>
        /// Ignores LoggingState and always stops the LogSubscriber queue. Exceptions are rethrown
        /// as DLSError.
        /// </summary>
        public override DLSResultEnum StopLogging()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_SUCCESS;

            DLSLogging.Trace("Executing LogLTEResultQ.Stoplogging() : Subscriber = " + LogSubscriber);
            try
            {
                if (LogSubscriber == "Legacy")
                {
                    DLSLogging.Trace("ERROR:LogLTEResultQ.StopLogging(Subscriber) : Subscriber = " + LogSubscriber);
                    retVal = DLSResultEnum.DLS_ERROR;
                }
                // The value returned by StopLogging(string) becomes the step result.
                retVal = StopLogging(LogSubscriber);
            }
            catch (Exception e)
            {
                retVal = DLSResultEnum.DLS_ERROR;
                throw new DLSError(e);
            }
            return retVal;
        }

        /// <summary>
        /// wrapper to query for notification
        /// </summary>
        /// <returns></returns>
        public DLSResultEnum Query()
        {
            // Stays DLS_ERROR unless a lookup reports success.
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            bool resultStatus = false;
            C8100_BSeries objPlatform = (C8100_BSeries)DLSRef.SelectedPlaform;
            // Null on the protocol tester path. It is only dereferenced when
            // IsProtocolTesterAvailable is false.
            CeAirAccess m_eAAInstr = objPlatform.IsProtocolTesterAvailable ? null : ((CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]);
            // Reset first so that an early DLS_ERROR return or a failed lookup leaves Error true
            // and does not show the last query's pass.
            m_Passed = false;
            CLTEEventResultQueue evtResultQ;
            int repeatCount;
            DLSLogging.Trace("Inside LogLTEResultQ.Query():" + LogSubscriber);
            try
            {
                if (objPlatform.IsProtocolTesterAvailable && null == objPlatform.PTObject)
                    throw new Exception("PT object is null.");

                // Picks the same backend the logging methods used, so Query reads the queue that
                // StartLogging filled.
                evtResultQ = objPlatform.IsProtocolTesterAvailable ? objPlatform.PTObject.LTEResultQ : m_eAAInstr.LTEEventQueue;

                // check if the result type was configed.
                if (evtResultQ.ResultTypeConfiged(m_Subscriber, m_findingMessageType) == false)
                {
                    // The result type was not among those logged for m_Subscriber. The step
                    // returns DLS_ERROR with Error true and the previous timestamp and description
                    // untouched.
                    DLSLogging.Trace("Warning: Not configure the result type in the queue:",
                        m_findingMessageType);
                    result = DLSResultEnum.DLS_ERROR;
                    return result;
                }

                #region Not C8Series_B
                if (!objPlatform.IsProtocolTesterAvailable)
                {
                    #region FindFirst, FindLast, FindNext, FindPrev
                    // FindingResultMethod returns m_findMessageMethod, so both switches test the
                    // same value.
                    switch (FindingResultMethod)
                    {
                        case SearchCriterionEnum.FindFirst:
                        case SearchCriterionEnum.FindLast:
                        case SearchCriterionEnum.FindNext:
                        case SearchCriterionEnum.FindPrev:
                            DLSLogging.Trace("Get::ResultsQ::" + m_findMessageMethod + "," + m_findingMessageType);
                            // The search order comes from casting the enum value. m_TimeOut is
                            // passed as the wait time, and the timestamp, description and pass
                            // flag are written straight into the output fields.
                            resultStatus = evtResultQ.GetResultFromQ(m_Subscriber, m_findingMessageType,
                            m_TimeOut, out m_TimeStamp, out m_Description, out m_Passed, (SearchOrderEnum)m_findMessageMethod);
                            break;
                        case SearchCriterionEnum.UseCurrent:
                            DLSLogging.Trace("Get::ResultsQ.UseCurrent:" + m_findingMessageType);
                            resultStatus = evtResultQ.GetTestResult(m_Subscriber, m_findingMessageType,
                            out m_TimeStamp, out m_Description, out m_Passed);
                            break;
                        default:
                            // A value outside the enum is only possible through a cast. It throws
                            // here, and the catch wraps it.
                            throw new DLSException("Error for Finding method!");
                    }
                    #endregion FindFirst, FindLast, FindNext, FindPrev

                    // A true return from the lookup forces m_Passed to true, whatever pass flag
                    // the backend wrote.
                    if (resultStatus)
                    {
                        DLSLogging.Trace("LogLTEResultQ finds specific message!");
                        m_Passed = true;
                        result = DLSResultEnum.DLS_SUCCESS;
                    }
                }
                #endregion Not C8Series_B
                #region C8Series_B
                else
                {
                    if (null == objPlatform.PTObject)
                        throw new Exception("PT object is null.");

                    // Unlike the emulator switch, this one has no default case. An unknown value
                    // leaves resultStatus false, and Query returns DLS_ERROR without throwing.
                    switch (m_findMessageMethod)
                    {
                        case SearchCriterionEnum.FindFirst:
                        case SearchCriterionEnum.FindLast:
                        case SearchCriterionEnum.FindNext:
                        case SearchCriterionEnum.FindPrev:
                            // TimeOut is not used on this path. The wait parameter gets 0, so the
                            // queue is searched only as it stands now.
                            repeatCount = 0;
                            DLSLogging.Trace("Get::ResultsQ::" + m_findMessageMethod + "," + m_findingMessageType);
                            resultStatus = evtResultQ.GetResultFromQ(m_Subscriber, m_findingMessageType,
                                repeatCount, out m_TimeStamp, out m_Description, out m_Passed, (SearchOrderEnum)m_findMessageMethod);
                            break;
                        case SearchCriterionEnum.UseCurrent:
                            DLSLogging.Trace("Get::ResultsQ.UseCurrent:" + m_findingMessageType);
                            resultStatus = evtResultQ.GetTestResult(m_Subscriber, m_findingMessageType,
                            out m_TimeStamp, out m_Description, out m_Passed);
                            break;
                    }

                    if (resultStatus)
                    {
                        DLSLogging.Trace("LogLTEResultQ finds specific message!");
                        m_Passed = true;
                        result = DLSResultEnum.DLS_SUCCESS;
                    }
                }
                #endregion C8Series_B
            }
            catch(Exception ex)
            {
                // Every failure, including the missing-PT exception, leaves Query as a
                // DLSException.
                throw new DLSException(ex);
            }
            return result;
        }
    }
}
