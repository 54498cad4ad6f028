/*
 * Connects the singleton ProLab SIP queue to the DLS event result queue, so that SIP and XCAP
 * messages reported by the queue become LTE result events. LoggingState chooses what StartLogging
 * does. In the start state it fetches the queue instance, marks the event result queue as in use
 * and attaches the handler. In the stop state it detaches the handler and drops the reference.
 * m_ProLabQueue is the shared state: subscribing and unsubscribing do nothing while it is null.
 * The handler runs on whichever thread raises the queue event and takes the shared DLSMain lock
 * before inserting results.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Windows.Forms;
using Miroria.ProLabServices.Queues.Queues;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.Network
{
    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class LogProlabResults : BaseLoggingStep
    {
        [NonSerialized()]
        internal DLSMain DLSRef;

        /// <summary>
        /// Defaults to StartLogging, so a freshly built step starts logging unless the property is
        /// changed first.
        /// </summary>
        private loggingState m_loggingstate = loggingState.StartLogging;
        /// <summary>
        /// Null until StartLogging fetches the queue and null again after StopLogging, which is how
        /// StopLogging tells whether there is a handler to detach.
        /// </summary>
        private  Miroria.ProLabServices.Queues.Queues.ProLabSIPQueue m_ProLabQueue = null;
        public enum loggingState
        {
            StartLogging,
            StopLogging
        }

        /// <summary>
        /// Gets or sets the loggingstate.
        /// </summary>
        /// <value>The loggingstate.</value>
        [Browsable(true)]
        [DefaultValue(loggingState.StartLogging)]
        [Category("Logging Parameters")]
        public loggingState LoggingState
        {
            get { return m_loggingstate; }
            set { m_loggingstate = value;  }
        }

        /// <summary>
        /// internal constructor
        /// </summary>
        public LogProlabResults(Network instance)
        {
            DLSRef = instance.DLSRef;
                      
            m_loggingstate = loggingState.StartLogging;
        }

        public override DLSResultEnum StartLogging()
        {
            DLSResultEnum dlsResult = DLSResultEnum.DLS_SUCCESS;

            DLSLogging.Trace("Executing LogProlabResults.Startlogging() : Logging State = " + m_loggingstate.ToString());

            try
            {
                // Each start removes an earlier handler before adding one, so starting
                // twice without stopping delivers each event once.
                if (loggingState.StartLogging == m_loggingstate)
                {
                    // Runs before the field is reassigned, so it detaches from the queue held by
                    // an earlier start; on a first start the field is null and nothing happens.
                    UnsubscribeProLabResult();
                    //if user triggers startlogging directly without stoplogging
                    //initialise m_ProLabQueue
                    m_ProLabQueue = Miroria.ProLabServices.Queues.Queues.ProLabSIPQueue.Instance();

                    ////enable the instrument's event capturing
                    DLSRef.IsEventResultQueueUsed = true;

                    //register eventResultQ_Push to ProLabReult
                    //upon recieving events
                    DLSLogging.Trace("Enable Prolab Event Handler");
                    SubscribeProLabResult();
                }
                else
                {
                    // With LoggingState set to StopLogging, StartLogging acts as a stop and still
                    // returns DLS_SUCCESS.
                    StopLogging();
                }

                return dlsResult;
            }
            catch (Exception exp)
            {
                dlsResult = DLSResultEnum.DLS_ERROR;
                throw new DLSError("Error Occured during LogProlabResults.Startlogging() : ", exp);
            }
        }

        public override DLSResultEnum StopLogging()
        {
            DLSResultEnum dlsResult = DLSResultEnum.DLS_SUCCESS;

            DLSLogging.Trace("Executing LogProlabResults.Stoplogging()");
            try
            {
                //unsubscribe the ProLabResult
                if (m_ProLabQueue != null)
                {
                    UnsubscribeProLabResult();
                    // Clearing the field makes a second StopLogging do nothing.
                    m_ProLabQueue = null;
                    //usually garbage collection is not required but placed here to ensure the object
                    //is removed after the instance calling this function ends.
                    GC.Collect();
                    DLSLogging.Trace("Destroy ProLabSIPQueue");
                }               
            }
            catch (Exception exp)
            {
                dlsResult = DLSResultEnum.DLS_ERROR;
                throw new DLSError(exp);
            }

            return dlsResult;
        }

        /// <summary>
        /// Handler of DLSResultQ_Push delegate from ProLabSIPQueue class
        /// </summary>
        /// <param name="ResultType">        //e.g. Result_CallAttemptIWSCallHoldoffAck
        /// </param>
        /// <param name="sXmlString">XML String containing result contents</param>
        /// <returns>DLS_SUCCESS, DLS_ERROR</returns>
        void ProLabResultQHandler(string ResultType, string sXmlString)
        {
            // While the result queue has not been started, events are only traced and not stored.
            if (DLSRef.IsEventResultQStart)
            {
                lock (DLSMain.EventResultQ_Lock)
                {
                    // Only these two result types are stored; any other type string is dropped
                    // without a trace while the lock is held.
                    if (ResultType == "SIPMessageArrived")
                        DLSRef.LTEEventResultQueue.InsertLTEResultQEvent(Instruments.ResultEnum.Result_SIPMessageAvailable,
                            sXmlString);
                    else if (ResultType == "XCAPMessageArrived")
                        DLSRef.LTEEventResultQueue.InsertLTEResultQEvent(Instruments.ResultEnum.Result_XCAPMessageAvailable,
                            sXmlString);
                }
            }
            else
                DLSMain.InstrumentAPITrace("ProLab Event Occurs::ResultType:" + ResultType.ToString());

        }

        #region Internal Methods
        /// <summary>
        /// With a null queue this adds nothing, so it must run after m_ProLabQueue is assigned.
        /// </summary>
        internal void SubscribeProLabResult()
        {
            if (m_ProLabQueue != null)
                m_ProLabQueue.SIPResultArrived += new ProLabSIPQueue.SIPResultAvailable(ProLabResultQHandler);
        }

        internal void UnsubscribeProLabResult()
        {
            if (m_ProLabQueue != null)
            {
                // Removing a newly built delegate works because delegates compare equal when they
                // wrap the same method on the same object; removing one that was never added
                // leaves the event unchanged.
                m_ProLabQueue.SIPResultArrived -= new ProLabSIPQueue.SIPResultAvailable(ProLabResultQHandler);
            }
        }
        #endregion
    }
}
