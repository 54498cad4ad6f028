using System;
using System.Collections.Generic;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.LTE;
using Miroria.AirAccessLib30;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    /// <summary>
    /// <para>
    /// Syntax: 
    /// 
    /// //The IMS Message query takes no input parameters and returns a 
    /// 
    /// //int value of the count of returned IMS based messages
    /// 
    /// (
    /// 
    /// ICoreNetwork->GetIMSMessages->
    /// 
    /// Query();
    /// 
    /// IMSMessageCount;//Number of messages.
    /// 
    /// 
    /// 
    /// //The following information is also available as DescriptionArray, 
    /// 
    /// //DescriptionArrayAsSingleString, TimeStampArray and 
    /// 
    /// //TimeStampArraySingleString.
    /// 
    /// 
    /// 
    /// //Use the following get-properties to retrieve this data as an array
    /// 
    /// IMSMessageArray;//A string array containing each IMS Message
    /// 
    /// //string.
    /// 
    /// )
    /// 
    /// 
    /// 
    /// 
    /// 
    /// //This command returns the IMS Message(s) from the last run test. 
    /// 
    /// //The returned value is an integer representing the number of 
    /// 
    /// //unique messages. All other returned data is as array. 
    /// 
    /// //This command will only discussed in TSS-System Simulator 
    /// 
    /// //test cases.
    /// </para>
    /// </summary>
    /// <example>
    /// 	<code>coreNetwork1.GetIMSMessages.Query();</code>
    /// </example>
    [Serializable]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class IMSMessages : BaseQueryStep
    {
        /// <summary>
        /// Set by the constructor and not serialized, so a deserialized instance has no emulator
        /// handle until the reference is assigned again.
        /// </summary>
        [NonSerialized]
        internal CoreNetwork coreNetworkRef;

        /// <summary>
        /// These three lists are filled in parallel by Query, so the same index in each refers to
        /// one merged message.
        /// </summary>
        private System.Collections.ArrayList m_TimeStampArray;
        private System.Collections.ArrayList m_DescriptionArray;
        private System.Collections.ArrayList m_IMSMessageArray;
        /// <summary>
        /// Always equal to the merged list length after a successful Query, and zero when nothing
        /// was collected.
        /// </summary>
        private int m_IMSMessageCount = 0;
        private bool mb_AbsoluteWinning = false;
        private string m_SIP200OK = "200 OK";
        private string m_SIP202Accepted = "202 Accepted";
        /// <summary>
        /// Holds the direction reported for the most recently read SIP message, so after Query it
        /// reflects the last item read rather than any one returned message.
        /// </summary>
        private int m_direction = 0;

        private string m_resQSubscriber = DevelopmentLibraryServices.SS.LTE.LTEDefinition.ResQSubscriber;
        public string ResQSubscriber
        {
            get { return m_resQSubscriber; }
            set { m_resQSubscriber = value; }
        }

        /// <summary>
        /// Determines if IMSMessages step finished without error.
        /// Returns true if there is no error.
        /// </summary>
        public override bool Error
        {
            get
            {
                // Error is the inverse of mb_AbsoluteWinning, which InitializeVars resets to
                // false, so a fresh step reports an error until something sets the flag.
                if (mb_AbsoluteWinning)
                    return false;
                else
                    return true;
            }
        }

        public IMSMessages(CoreNetwork instance)
        {
            coreNetworkRef = instance;
            InitializeVars();
        }

        public DateTime[] TimeStampArray
        {
            get
            {
                if (m_TimeStampArray != null)
                {
                    // Every stored time stamp is parsed again on each read; a time stamp that
                    // DateTime.Parse cannot read throws here.
                    DateTime[] timeStampArray = new DateTime[m_TimeStampArray.Count];

                    for (int i = 0; i < m_TimeStampArray.Count; i++)
                        timeStampArray[i] = DateTime.Parse(m_TimeStampArray[i].ToString());

                    return timeStampArray;
                }
                else
                    return null;
            }
        }

        public string[] TimeStampAsStringArray
        {
            get
            {
                if (m_TimeStampArray != null)
                    return (string[])m_TimeStampArray.ToArray(typeof(string));
                else
                    return null;
            }
        }

        public string[] DescriptionArray
        {
            get
            {
                if (m_DescriptionArray != null)
                    return (string[])m_DescriptionArray.ToArray(typeof(string));
                else
                    return null;
            }
        }

        public string[] IMSMessageArray
        {
            get
            {
                if (m_IMSMessageArray != null)
                    return (string[])m_IMSMessageArray.ToArray(typeof(string));
                else
                    return null;
            }
        }

        public int IMSMessageCount
        {
            get { return m_IMSMessageCount; }
        }

        /// <summary>
        /// Determines the tranmit direction of the retrievd SIP message
        /// </summary>
        public int Direction
        {
            get { return m_direction; }
        }

        protected override void InitializeVars()
        {
            m_TimeStampArray = new System.Collections.ArrayList();
            m_DescriptionArray = new System.Collections.ArrayList();
            m_IMSMessageArray = new System.Collections.ArrayList();
            m_IMSMessageCount = 0;
            m_SIP200OK = "200 OK";
            m_SIP202Accepted = "202 Accepted";
            mb_AbsoluteWinning = false;
            // A time-out of zero makes the result wait run without a limit until a result arrives.
            m_SyncTimeOut = 0; // Zero means timer will be made infinite or it will wait until result comes. We handled this condition in GetResults function of eAA_API.
            m_direction = 0;
            m_resQSubscriber = DevelopmentLibraryServices.SS.LTE.LTEDefinition.ResQSubscriber;
        }

        [Serializable]
        private struct IMSMessageInfo
        {
            public IMSMessageInfo(string timeStamp, string description, string message)
            {
                this.timeStamp = timeStamp;
                this.description = description;
                this.message = message;
            }
            public string timeStamp;
            public string description;
            public string message;
        }
        /// <summary>
        /// Collects received SIP messages (direction 0) and transmitted ones (direction not 0) in
        /// two passes, then merges them by time stamp into the three parallel lists. Returns
        /// DLS_SUCCESS only when at least one message was kept, and DLS_ERROR otherwise.
        /// </summary>
        public override DLSResultEnum Query()
        {
            DLSResultEnum mi_Result = DLSResultEnum.DLS_ERROR;

            string timeStamp = "";
            string sipTime = "";
            string description = "";
            string sipDesc = "";
            bool exists = false;
            bool sipExists = false;
            string sipMessage = "";
            string sipMessageTx = "";
            // Messages read from the instrument's own queue take only the first sipMessageSize
            // characters of this 65536-character buffer.
            char[] sipData = new char[65536];
            int sipMessageSize = 0; 

            //Create array for saved messages and then sort them when we are done
            System.Collections.ArrayList messages = new System.Collections.ArrayList();
            System.Collections.ArrayList messagesTx = new System.Collections.ArrayList();
            // Earlier results are cleared first, so a repeated Query never appends to the output
            // of the one before.
            m_TimeStampArray.Clear();
            m_DescriptionArray.Clear();
            m_IMSMessageArray.Clear();
            m_IMSMessageCount = 0;

            try 
            {
                CeAirAccess ceAirAccessInstrumentObject = (CeAirAccess)coreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI eAirAccessObj = ceAirAccessInstrumentObject.m_eAAObj;

                // When the shared LTE result queue is running, results are read through the
                // subscriber queue in the else branch instead of directly from the instrument.
                if (!ceAirAccessInstrumentObject.IsLTECommonQueueStarted)
                {
                    ceAirAccessInstrumentObject.GetResults(eAirAccessInterfaces.eAAResultEnum.eAAResult_SIPMessageAvailable, m_SyncTimeOut, ref timeStamp, ref description, ref exists);

                    while (exists == true)
                    {
                        // The details belong to the result that was last fetched, so this call
                        // must come before the next result is moved to.
                        ceAirAccessInstrumentObject.GetSIPMessageDetails(ref sipMessageSize, ref m_direction, ref sipData);

                        // Empty messages and transmitted messages are skipped in this pass;
                        // transmitted ones are picked up by the second pass.
                        if ((sipMessageSize > 0) && (m_direction == 0))
                        {
                            sipMessage = new String(sipData, 0, sipMessageSize);
                            messages.Add(new IMSMessageInfo(timeStamp, description, sipMessage));
                        }

                        // When no further result is found the loop ends; otherwise the fetched
                        // result drives the next pass of the loop.
                        if (ceAirAccessInstrumentObject.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable))
                            ceAirAccessInstrumentObject.GetTestResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable, out timeStamp, out description, out exists);
                        else
                            exists = false;
                    }

                    //Try and grab the MO messages as well
                    ceAirAccessInstrumentObject.GetResults(eAirAccessInterfaces.eAAResultEnum.eAAResult_SIPMessageAvailable, m_SyncTimeOut, ref sipTime, ref sipDesc, ref sipExists);

                    while (sipExists == true)
                    {
                        ceAirAccessInstrumentObject.GetSIPMessageDetails(ref sipMessageSize, ref m_direction, ref sipData);

                        if ((sipMessageSize > 0) && (m_direction != 0))
                        {
                            sipMessageTx = new String(sipData, 0, sipMessageSize);
                            messagesTx.Add(new IMSMessageInfo(sipTime, sipDesc, sipMessageTx));
                        }

                        if (ceAirAccessInstrumentObject.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable))
                            ceAirAccessInstrumentObject.GetTestResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable, out sipTime, out sipDesc, out sipExists);
                        else
                            sipExists = false;
                    }

                    int iRx = 0;
                    int iTx = 0;
                    // Two-way merge by parsed time stamp. It keeps time order only if each list is
                    // already in time order, as the queue reads them.
                    while (iRx < messages.Count && iTx < messagesTx.Count)
                    {
                        if (DateTime.Parse(((IMSMessageInfo)messages[iRx]).timeStamp) < DateTime.Parse(((IMSMessageInfo)messagesTx[iTx]).timeStamp))
                        {
                            m_TimeStampArray.Add(((IMSMessageInfo)messages[iRx]).timeStamp);
                            m_DescriptionArray.Add(((IMSMessageInfo)messages[iRx]).description);
                            m_IMSMessageArray.Add(((IMSMessageInfo)messages[iRx]).message);
                            iRx++;
                        }
                        else if (DateTime.Parse(((IMSMessageInfo)messages[iRx]).timeStamp) > DateTime.Parse(((IMSMessageInfo)messagesTx[iTx]).timeStamp))
                        {
                            m_TimeStampArray.Add(((IMSMessageInfo)messagesTx[iTx]).timeStamp);
                            m_DescriptionArray.Add(((IMSMessageInfo)messagesTx[iTx]).description);
                            m_IMSMessageArray.Add(((IMSMessageInfo)messagesTx[iTx]).message);
                            iTx++;
                        }
                        else
                        {
                            //Same message received and transmitted at the same time. Assume that something goofy is going on with the IMS and
                            //that the 200 OK needs to be displayed after the SIP received message. It may break other test cases from seeing it this way
                            //so use some logic here to make sure that the message received is a 200/202 from a 100/180 message before we display it after
                            if ((((IMSMessageInfo)messages[iRx]).message.Contains(m_SIP200OK) == true) || (((IMSMessageInfo)messages[iRx]).message.Contains(m_SIP202Accepted) == true))
                            {                                
                                m_TimeStampArray.Add(((IMSMessageInfo)messagesTx[iTx]).timeStamp);
                                m_DescriptionArray.Add(((IMSMessageInfo)messagesTx[iTx]).description);
                                m_IMSMessageArray.Add(((IMSMessageInfo)messagesTx[iTx]).message);
                                iTx++;
                            }                            
                            else
                            {                                
                                m_TimeStampArray.Add(((IMSMessageInfo)messages[iRx]).timeStamp);
                                m_DescriptionArray.Add(((IMSMessageInfo)messages[iRx]).description);
                                m_IMSMessageArray.Add(((IMSMessageInfo)messages[iRx]).message);
                                iRx++;
                            }
                        }

                    }

                    // Only one of these two tail loops can still have items, because the merge
                    // loop stops when either list runs out.
                    while (iRx < messages.Count)
                    {                        
                        m_TimeStampArray.Add(((IMSMessageInfo)messages[iRx]).timeStamp);
                        m_DescriptionArray.Add(((IMSMessageInfo)messages[iRx]).description);
                        m_IMSMessageArray.Add(((IMSMessageInfo)messages[iRx]).message);
                        iRx++;
                    }

                    while (iTx < messagesTx.Count)
                    {                        
                        m_TimeStampArray.Add(((IMSMessageInfo)messagesTx[iTx]).timeStamp);
                        m_DescriptionArray.Add(((IMSMessageInfo)messagesTx[iTx]).description);
                        m_IMSMessageArray.Add(((IMSMessageInfo)messagesTx[iTx]).message);
                        iTx++;
                    }

                    // A query that finds no messages keeps DLS_ERROR and a count of zero, but is
                    // not an exception.
                    if (m_TimeStampArray.Count != 0)
                    {
                        mi_Result = DLSResultEnum.DLS_SUCCESS;
                        m_IMSMessageCount = m_TimeStampArray.Count;
                    }

                }
                else
                {   //new design for LTE integration
                    DLSLogging.Trace("DLS Result Queue: GetResults", ResultEnum.Result_SIPMessageAvailable.ToString());
                    CLTEEventResultQueue LTECommonResultQueue = ceAirAccessInstrumentObject.LTEEventQueue;

                    // If the subscriber was not set up for SIP results the query fails at once
                    // without reading anything.
                    if (!LTECommonResultQueue.ResultTypeConfiged(m_resQSubscriber, ResultEnum.Result_SIPMessageAvailable))
                    {
                        DLSLogging.Trace("Warning:Not configure Result_SIPMessageAvailable result type in the queue");
                        mi_Result = DLSResultEnum.DLS_ERROR;
                        return mi_Result;
                    }

                    DLSLogging.Trace("ResultQ.GetResultFromQ, " + m_resQSubscriber);
                    LTECommonResultQueue.GetResults(m_resQSubscriber, ResultEnum.Result_SIPMessageAvailable, m_SyncTimeOut, ref timeStamp, ref description, ref exists);

                    while (exists == true)
                    {
                        // The argument order here differs from the direct instrument call:
                        // direction comes before size.
                        LTECommonResultQueue.GetSIPMessageDetailsFromQ(m_resQSubscriber, out m_direction, out sipMessageSize, out sipData);
                        if ((sipMessageSize > 0) && (m_direction == 0))
                        {
                            sipMessage = new String(sipData);
                            messages.Add(new IMSMessageInfo(timeStamp, description, sipMessage));
                        }

                        if (LTECommonResultQueue.FindNextResultFromQ(m_resQSubscriber, ResultEnum.Result_SIPMessageAvailable))
                            LTECommonResultQueue.GetTestResultFromQ(ResultEnum.Result_SIPMessageAvailable, out timeStamp, out description, out exists);
                        else
                            exists = false;
                    }

                    //Try and grab the MO messages as well
                    LTECommonResultQueue.GetResults(m_resQSubscriber, ResultEnum.Result_SIPMessageAvailable, m_SyncTimeOut, ref sipTime, ref sipDesc, ref sipExists);

                    // ItemNumber counts from zero, while line numbers count from one.
                    uint ItemNumber = 0; //ItemNumber starts from 0; line number starts from 1

                    while (sipExists == true)
                    {
                        LTECommonResultQueue.GetSIPMessageDetailsFromQ(m_resQSubscriber, out m_direction, out sipMessageSize, out sipData);

                        if ((sipMessageSize > 0) && (m_direction != 0))
                        {
                            sipMessageTx = new String(sipData);
                            messagesTx.Add(new IMSMessageInfo(sipTime, sipDesc, sipMessageTx));
                        }

                        if (LTECommonResultQueue.FindNextResultFromQ(m_resQSubscriber, ResultEnum.Result_SIPMessageAvailable))
                        {
                            // The current position is read so that the next transmitted result is
                            // fetched at that exact queue item.
                            LTECommonResultQueue.GetCurrentPositionInResultQ(m_resQSubscriber, out ItemNumber);
                            LTECommonResultQueue.GetTestResultFromQ(m_resQSubscriber, ResultEnum.Result_SIPMessageAvailable, ItemNumber, out sipTime, out sipDesc, out sipExists);
                        }
                        else
                            sipExists = false;
                    }

                    int iRx = 0;
                    int iTx = 0;
                    while (iRx < messages.Count && iTx < messagesTx.Count)
                    {
                        if (DateTime.Parse(((IMSMessageInfo)messages[iRx]).timeStamp) < DateTime.Parse(((IMSMessageInfo)messagesTx[iTx]).timeStamp))
                        {
                            m_TimeStampArray.Add(((IMSMessageInfo)messages[iRx]).timeStamp);
                            m_DescriptionArray.Add(((IMSMessageInfo)messages[iRx]).description);
                            m_IMSMessageArray.Add(((IMSMessageInfo)messages[iRx]).message);
                            iRx++;
                        }
                        else if (DateTime.Parse(((IMSMessageInfo)messages[iRx]).timeStamp) > DateTime.Parse(((IMSMessageInfo)messagesTx[iTx]).timeStamp))
                        {
                            m_TimeStampArray.Add(((IMSMessageInfo)messagesTx[iTx]).timeStamp);
                            m_DescriptionArray.Add(((IMSMessageInfo)messagesTx[iTx]).description);
                            m_IMSMessageArray.Add(((IMSMessageInfo)messagesTx[iTx]).message);
                            iTx++;
                        }
                        else
                        {
                            //Same message received and transmitted at the same time. Assume that something goofy is going on with the IMS and
                            //that the 200 OK needs to be displayed after the SIP received message. It may break other test cases from seeing it this way
                            //so use some logic here to make sure that the message received is a 200/202 from a 100/180 message before we display it after
                            if ((((IMSMessageInfo)messages[iRx]).message.Contains(m_SIP200OK) == true) || (((IMSMessageInfo)messages[iRx]).message.Contains(m_SIP202Accepted) == true))
                            {
                                m_TimeStampArray.Add(((IMSMessageInfo)messagesTx[iTx]).timeStamp);
                                m_DescriptionArray.Add(((IMSMessageInfo)messagesTx[iTx]).description);
                                m_IMSMessageArray.Add(((IMSMessageInfo)messagesTx[iTx]).message);
                                iTx++;
                            }
                            else
                            {
                                m_TimeStampArray.Add(((IMSMessageInfo)messages[iRx]).timeStamp);
                                m_DescriptionArray.Add(((IMSMessageInfo)messages[iRx]).description);
                                m_IMSMessageArray.Add(((IMSMessageInfo)messages[iRx]).message);
                                iRx++;
                            }
                        }

                    }

                    while (iRx < messages.Count)
                    {
                        m_TimeStampArray.Add(((IMSMessageInfo)messages[iRx]).timeStamp);
                        m_DescriptionArray.Add(((IMSMessageInfo)messages[iRx]).description);
                        m_IMSMessageArray.Add(((IMSMessageInfo)messages[iRx]).message);
                        iRx++;
                    }

                    while (iTx < messagesTx.Count)
                    {
                        m_TimeStampArray.Add(((IMSMessageInfo)messagesTx[iTx]).timeStamp);
                        m_DescriptionArray.Add(((IMSMessageInfo)messagesTx[iTx]).description);
                        m_IMSMessageArray.Add(((IMSMessageInfo)messagesTx[iTx]).message);
                        iTx++;
                    }

                    if (m_TimeStampArray.Count != 0)
                    {
                        mi_Result = DLSResultEnum.DLS_SUCCESS;
                        m_IMSMessageCount = m_TimeStampArray.Count;
                    }
                }

            }
            catch (Exception e)
            {
                string s = "Error occurred during IMSMessages query : " + e.Message.ToString();
                // Any failure is thrown again as a plain Exception that keeps only the message
                // text, so the original exception type and stack trace are lost.
                throw new Exception(s);
            }

            return mi_Result;

        }
    }

    /// <summary>
    /// MS Message(s) from the last run test. If there are no messages,
    /// the MessageExists value will be false.
    /// 
    /// Syntax: 
    /// 
    /// //The IMS Message query takes no input parameters and returns a 
    /// 
    /// //int value of the count of returned IMS based messages
    /// 
    /// (
    /// 
    /// ICoreNetwork->GetIMSMessages->
    /// 
    /// Query();
    /// 
    /// IMSMessageCount;//Number of messages.
    /// 
    /// 
    /// 
    /// //The following information is also available as DescriptionArray, 
    /// 
    /// //DescriptionArrayAsSingleString, TimeStampArray and 
    /// 
    /// //TimeStampArraySingleString.
    /// 
    /// 
    /// 
    /// //Use the following get-properties to retrieve this data as an array
    /// 
    /// IMSMessageArray;//A string array containing each IMS Message
    /// 
    /// //string.
    /// )
    /// 
    /// 
    /// 
    /// //This command returns the IMS Message(s) from the last run test. 
    /// 
    /// //The returned value is an integer representing the number of 
    /// 
    /// //unique messages. All other returned data is as array. 
    /// 
    /// //This command will only discussed in TSS-System Simulator 
    /// 
    /// //test cases.
    /// </summary>
    /// <example>
    /// 	<code>coreNetwork1.GetIMSMessages.Query();</code>
    /// </example>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class GetIMSMessages : IMSMessages
    {
        /// <summary>
        /// Public COM-visible form of IMSMessages, with identical behaviour.
        /// </summary>
        public GetIMSMessages(CoreNetwork instance)
            : base(instance)
        {
            this.coreNetworkRef = instance;
        }
    }
}
