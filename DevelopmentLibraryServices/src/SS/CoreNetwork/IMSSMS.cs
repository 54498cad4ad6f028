//DevStudio - DLS Naming Rule Begin
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Data;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.LTE;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    /// <summary>
    /// <para>
    /// This class provides methods to retrieve the IMS SMS from test result queue  of 
    /// E2010.
    /// <example>
    /// DevelopmentLibraryServices.SS.CoreNetwork.GetIMSSMSMessages GetMOIMSSMS = 
    /// new DevelopmentLibraryServices.SS.CoreNetwork.GetIMSSMSMessages(cn); 
    /// </example>
    /// </para>
    /// </summary>
    /// <seealso cref="DevelopmentLibraryServices.SS.CoreNetwork.GetIMSSMSMessages"/>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class IMSSMS : BaseQueryStep
    {
        /// <summary>
        /// This is an CoreNetwork Class type property.
        /// </summary>
        [NonSerialized]
        internal CoreNetwork coreNetworkRef;

        /// <summary>
        /// Property corresponding to timestamp.
        /// </summary>
        private string m_TimeStamp;

        /// <summary>
        /// Property corresponding to m_Description.
        /// </summary>
        private string m_Description;

        /// <summary>
        /// IMS SMS type to query.
        /// </summary>
        private IMSSMSTypeEnum m_IMSSMSType;

        /// <summary>
        /// SIP method used for SMS.
        /// </summary>
        private string m_SIPSMS;

        /// <summary>
        /// SIP 200 OK response text.
        /// </summary>
        private string m_SIP200OK;

        /// <summary>
        /// SIP 202 Accepted response text.
        /// </summary>
        private string m_SIP202Accepted;

        /// <summary>
        /// The found SMS message.
        /// </summary>
        private string m_SMSMessage;

        /// <summary>
        /// The found 200 OK message.
        /// </summary>
        private string m_200OKMessage;

        /// <summary>
        /// Message direction.
        /// </summary>
        private int m_direction;

        /// <summary>
        /// The subscriber of Result Queue.
        /// </summary>
        private string m_resQSubscriber;

        /// <summary>
        /// The search order to Result Queue.
        /// </summary>
        private LTEDefinition.SearchCriterionEnum m_SearchOrder;

        /// <summary>
        /// The description of test result.
        /// </summary>
        [Category("Common")]
        public string Description
        {
            // Returns null until a query has written a description from the result queue, and
            // whatever the last query wrote after that.
            get { return m_Description; }
        }

        /// <summary>
        /// Property corresponding to error.
        /// </summary>
        [Category("Common")]
        public override bool Error
        {
            // Error is the inverse of Synced, so it reads true until a query sets Synced to true;
            // InitializeVars resets Synced to false.
            get { return Synced == true ? false : true; }
        }


        /// <summary>
        /// The subscriber of Result Queue.
        /// </summary>
        [Category("Options")]
        [Description("Get/set the subscriber of Result Queue")]
        public string ResQSubscriber
        {
            get { return m_resQSubscriber; }
            set { m_resQSubscriber = value; }
        }

        /// <summary>
        /// The search order to Result Queue.
        /// </summary>
        [Category("Options")]
        [Description("Get/set the search order to Result Queue")]
        public LTEDefinition.SearchCriterionEnum SearchCriterion
        {
            get { return m_SearchOrder; }
            set { m_SearchOrder = value; }
        }

        /// <summary>
        /// This is an IMSSMS constructor function.
        /// </summary>
        /// <param name="instance">
        /// The ProtocolTester variable
        /// </param>
        public IMSSMS(CoreNetwork instance)
        {
            // The reference is stored before InitializeVars runs, but Query reads it only later,
            // when it reaches the selected platform.
            coreNetworkRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// The timeStamp attribute
        /// </summary>
        [Category("Common")]
        public override DateTime TimeStamp
        {
            // Throws if no query has set the timestamp yet, because InitializeVars leaves it null;
            // use TimeStampAsString to read it without parsing.
            get { return DateTime.Parse(m_TimeStamp); }
        }

        /// <summary>
        /// The timeStamp attribute as string 

        /// </summary>
        [Category("Common")]
        public override string TimeStampAsString
        {
            get { return m_TimeStamp; }
        }

        /// <summary>
        /// Gets IMSSMS Type to query (Mobile Originated=0 or Mobile Terminated =1).
        /// </summary>
        [Category("Common")]
        public IMSSMSTypeEnum IMSSMSType
        {
            get { return m_IMSSMSType; }
            set
            {
                m_IMSSMSType = value;
            }
        }

        /// <summary>
        /// Contains headers and actual caller ID of the IMS SMS sender. If IMS SMS is not present, 
        /// value has to be set to NULL.
        /// </summary>
        [Category("Result Details")]
        public string SMSMessage
        {
            get
            {
                return m_SMSMessage;
            }
        }

        /// <summary>
        /// This specifies the 200 OK response for SMS. Application has to make sure that if 200 OK is 
        /// sent in response to a SIP MESSAGE, SIP MESSAGE is received from E2010. 
        ///
        /// The IP address that E2010 has to use in VIA header SIP200OK class has to be set to 
        /// E2010 when UE is the sender, and the IP address of the Non-Miroria proxy when UE is the 
        /// sender.
        /// </summary>
        [Category("Result Details")]
        public string SMS200OKMessage
        {
            get
            {
                return m_200OKMessage;
            }
        }

        /// <summary>
        /// Gets message direction.
        /// </summary>
        [Category("Common")]
        public int Direction
        {
            get
            {
                return m_direction;
            }
        }

        /// <summary>
        /// IMSSMS class local variables are initialized
        /// </summary>
        protected override void InitializeVars()
        {
            m_TimeStamp = null;
            m_Description = null;
            Synced = false;
            // Default query type is mobile originated, which matches a SIP MESSAGE with direction
            // 0 and a reply with a nonzero direction.
            m_IMSSMSType = IMSSMSTypeEnum.eMobileOriginated;
            // "MESSAGE" is seven characters, which is why Query compares it against Substring(0,
            // 7) of each message text.
            m_SIPSMS = "MESSAGE";
            m_SIP200OK = "200 OK";
            m_SIP202Accepted = "202 Accepted";

            m_SMSMessage = "";
            m_200OKMessage = "";

            m_direction = 0;

            // Subscriber and search order fall back to the shared LTE defaults, so a caller only
            // needs to set them when another queue subscriber or order is wanted.
            m_resQSubscriber = LTEDefinition.ResQSubscriber;
            m_SearchOrder = LTEDefinition.SearchCriterionEnum.FindFirst; 
        }

        /// <summary>
        /// This function does the query operation for IMSSMS test result.
        /// </summary>
        /// <returns>
        /// The execution status (Success or Failure) of the DLS function is returned.
        /// </returns>
        public override DLSResultEnum Query()
        {
            // The parameterless query uses the IMSSMSType property, so set that property before
            // calling Query() to match mobile-terminated messages.
            return Query(m_IMSSMSType);

        }
        /// <summary>
        /// This function does the query operation for IMSSMS test result.
        /// </summary>
        /// <param name="eIMSSMSType">
        /// IMSSMS is originated from UE(0) or IMS Client(1).
        /// </param>
        /// <returns>
        /// The execution status (Success or Failure) of the DLS function is returned.
        /// </returns>
        public DLSResultEnum Query(IMSSMSTypeEnum eIMSSMSType)
        {
            //DevStudio - DLS Coding Rule Begin
            DLSResultEnum ReturnCode = DLSResultEnum.DLS_ERROR;
            // Every message is read into this 65536-char buffer. The AirAccess path takes only
            // bufferSize chars, while new string(buffer) elsewhere takes the whole array.
            char[] buffer = new char[65536];
            int bufferSize = 0;
            bool bMobileTerminated = false;

            // Only eMobileTerminated changes the matching. Any other value, including an undefined
            // enum value, is treated as mobile originated.
            if (eIMSSMSType == IMSSMSTypeEnum.eMobileTerminated)
                bMobileTerminated = true;

            //Check if Ims is supported by the E2010 loaded on the current platform
            try
            {
                // The cast throws InvalidCastException if the selected platform is not a
                // C8100_BSeries, and the outer catch rethrows it as a generic Exception.
                DevelopmentLibraryServices.Platforms.C8100_BSeries objPlatFormE2010LTE
                    = (DevelopmentLibraryServices.Platforms.C8100_BSeries)coreNetworkRef.DLSRef.SelectedPlaform;
                if (null == objPlatFormE2010LTE) throw new DLSException("platform null ");

                // CeAirAccess momready  Platfromtype is LTE ,PTType is 8100B ,
                if (!objPlatFormE2010LTE.IsProtocolTesterAvailable)
                {
                    #region pt not support SIP
                    // With no protocol tester, messages are read through the E2010 AirAccess
                    // instrument. Which path runs next depends on whether its common LTE queue has
                    // been started.
                    CeAirAccess TheAirAccess =
                        (CeAirAccess)coreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    eAirAccess.API.eAirAccessAPI eaaObj = TheAirAccess.m_eAAObj;
                    // reset the existing results
                    if (TheAirAccess.IsLTECommonQueueStarted == false)
                    {
                        // Blocks for up to m_SyncTimeOut waiting for a SIP message result, and
                        // sets Synced and the MESSAGE timestamp that the reply search compares against
                        // later.
                        TheAirAccess.GetResults(eAirAccessInterfaces.eAAResultEnum.eAAResult_SIPMessageAvailable, m_SyncTimeOut,
                            ref m_TimeStamp, ref m_Description, ref this.Synced);
                        //First, Find the SIP MESSAGE                   

                        if (this.Synced == true)
                        {
                            //Get Mobile Orginated/Terminated message by m_direction field									
                            bool bResult = false;
                            // Walks forward through queued SIP results until a MESSAGE in the
                            // requested direction is found, and exits without a match when the
                            // queue runs out.
                            while (!bResult)
                            {
                                TheAirAccess.GetSIPMessageDetails(ref bufferSize, ref this.m_direction, ref buffer);

                                string msgContent = new string(buffer, 0, bufferSize);
                                // Matching is on the request line alone. The text must start with
                                // exactly "MESSAGE", and direction 0 means mobile originated.
                                if ((String.Compare(msgContent.Substring(0, 7), this.m_SIPSMS) == 0)
                                    && ((m_direction == 0 && !bMobileTerminated) || (m_direction != 0 && bMobileTerminated)))
                                {
                                    bResult = true;
                                    this.m_SMSMessage = msgContent;
                                    break;
                                }
                                else
                                {
                                    if (!TheAirAccess.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable))
                                    {
                                        break;
                                    }
                                    // Moving to the next queued result also moves m_TimeStamp
                                    // forward, so the reply search below compares against the
                                    // matched MESSAGE's time.
                                    TheAirAccess.GetTestResultFromQ(CeAirAccess.eAAResultEnum
                                        .eAAResult_SIPMessageAvailable,
                                        out m_TimeStamp, out m_Description, out this.Synced);
                                }
                            }

                            // Find SIP 200 in respond to MESSAGE
                            if (bResult)
                            {
                                // Separate locals are used so the reply search does not overwrite
                                // the timestamp and description of the matched MESSAGE.
                                bool eunResultCode = false;
                                string timestamp = "";
                                string description_temp = "";

                                //First, find the 200 OK and 202 Accepted
                                bResult = false;									
									
								// A fresh result read starts the reply search. If none arrives
								// within the timeout, the query ends with DLS_ERROR even though
								// m_SMSMessage is already set.
								TheAirAccess.GetResults(eAirAccessInterfaces.eAAResultEnum.eAAResult_SIPMessageAvailable, m_SyncTimeOut,
									ref timestamp, ref description_temp, ref eunResultCode);

								if(eunResultCode == true)
								{									
									// A reply is accepted only when it has a 200 OK or 202
									// Accepted status, its CSeq names MESSAGE, and its direction
									// is opposite to the request's, e.g. a nonzero direction for a
									// mobile-originated MESSAGE.
									while (!bResult)
									{
										// Firstly, the timestamp of 200 OK should be later that SIP MESSAGE's
										if (DateTime.Parse(timestamp) >= DateTime.Parse(m_TimeStamp))
										{
											// Find 200 OK in respond to MESSAGE
											TheAirAccess.GetSIPMessageDetails(ref bufferSize, ref this.m_direction, ref buffer);
											string msgContent = new string(buffer, 0, bufferSize);
											// In case E2010 reply 202 Accepted to MESSAGE

											if ((msgContent.Contains(m_SIP200OK) || msgContent.Contains(m_SIP202Accepted))
                                                && VerifySipCSeqMethod(msgContent, m_SIPSMS))
											{												
												// The direction test is the inverse of the MESSAGE
												// test, because the reply travels the other way.
												if ((m_direction != 0 && !bMobileTerminated) || (m_direction == 0 && bMobileTerminated))
												{
													bResult = true;
													this.m_200OKMessage = msgContent;
												}
											}
										}

                                        // Results stamped earlier than the MESSAGE are skipped
                                        // without reading their details.
                                        if (!bResult)
                                        {
                                            if (!TheAirAccess.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable))
                                            {
                                                break;
                                            }
                                            TheAirAccess.GetTestResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable,
                                            out timestamp, out description_temp, out eunResultCode);
                                        }
									}
								}

                                // DLS_SUCCESS needs both the request and its reply. A request
                                // found with no reply still returns DLS_ERROR.
                                if (bResult)
                                    ReturnCode = DLSResultEnum.DLS_SUCCESS;
                            }
                        }
                    }
                    else
                    {
                        // Common-queue path. It reads through the shared DLSResultQueue using this
                        // step's subscriber, so other subscribers keep their own queue positions.
                        bool bResultAvailable = false;
                        DLSLogging.Trace("DLS Result Queue: GetResults", ResultEnum.Result_SIPMessageAvailable.ToString());
                        CLTEEventResultQueue resultQ = TheAirAccess.LTEEventQueue;
                        // check the resultQ configed
                            if (!(resultQ.ResultTypeConfiged(this.m_resQSubscriber,
                                ResultEnum.Result_SIPMessageAvailable)))
                            {
                                DLSLogging.Trace(
                                   "Warning:Not configure Result_SIPMessageAvailable result type in the queue");
                                // Returns early without throwing when the subscriber has not
                                // configured SIP message results.
                                ReturnCode = DLSResultEnum.DLS_ERROR;
                                return ReturnCode;
                            }
                        // Any SearchCriterion value not listed here leaves bResultAvailable false,
                        // so the query returns DLS_ERROR.
                        switch (this.m_SearchOrder)
                        {
                            case LTEDefinition.SearchCriterionEnum.FindFirst:
                            case LTEDefinition.SearchCriterionEnum.FindLast:
                            case LTEDefinition.SearchCriterionEnum.FindNext:
                            case LTEDefinition.SearchCriterionEnum.FindPrev:
                                DLSLogging.Trace("Get::ResultsQ::" + m_SearchOrder + "," + ResultEnum.Result_SIPMessageAvailable);
                                // The four Find orders are passed through by a numeric cast to
                                // SearchOrderEnum, so the two enums must keep matching values.
                                bResultAvailable = resultQ.GetResultFromQ(this.m_resQSubscriber,
                                    ResultEnum.Result_SIPMessageAvailable, 1, out m_TimeStamp,
                                    out m_Description, out this.Synced, (Instruments.SearchOrderEnum)this.m_SearchOrder);

                                break;
                            case LTEDefinition.SearchCriterionEnum.UseCurrent:
                                DLSLogging.Trace("Get::ResultsQ.UseCurrent:" + ResultEnum.Result_SIPMessageAvailable);
                                // UseCurrent reads the subscriber's current result without moving
                                // through the queue.
                                bResultAvailable = resultQ.GetTestResult(this.m_resQSubscriber,
                                    ResultEnum.Result_SIPMessageAvailable, out m_TimeStamp, out m_Description, out this.Synced);
                                break;
                        }

                        if (this.Synced == true && bResultAvailable)
                        {
                            ReturnCode = FindSMSAndReplyFromQ(resultQ, bMobileTerminated);
                        }
                    }
                    #endregion
                }

                else
                {
                    #region PT Support SIP
                    // Protocol-tester path. It reads the SIP results through this step's subscriber
                    // on the tester's queue and matches the MESSAGE and its reply as the common
                    // queue does.
                    CLTEEventResultQueue resultQ = objPlatFormE2010LTE.PTObject.LTEResultQ;
                    //Get test Result
                    CProtocolTester PTObject = objPlatFormE2010LTE.PTObject;
                    bool bResultAvailable = false;
                    // check the resultQ configed
                        if (!(resultQ.ResultTypeConfiged(this.m_resQSubscriber,
                        ResultEnum.Result_SIPMessageAvailable)))
                    {
                  
                            DLSLogging.Trace(
                            "Warning:Not configure SIPMessageAvailable result type in the queue");
                        ReturnCode = DLSResultEnum.DLS_ERROR;
                        return ReturnCode;
                    }
                    switch (this.m_SearchOrder)
                    {
                        case LTEDefinition.SearchCriterionEnum.FindFirst:
                        case LTEDefinition.SearchCriterionEnum.FindLast:
                        case LTEDefinition.SearchCriterionEnum.FindNext:
                        case LTEDefinition.SearchCriterionEnum.FindPrev:
                            int iSearchType = 0;
                            DLSLogging.Trace("Get::ResultQ::" + m_SearchOrder + "," + ResultEnum.Result_SIPMessageAvailable);
                            bResultAvailable = resultQ.GetResultFromQ(this.m_resQSubscriber,
                                ResultEnum.Result_SIPMessageAvailable, iSearchType, out this.m_TimeStamp, out this.m_Description, out this.Synced,
                                (SearchOrderEnum)this.m_SearchOrder);
                            break;
                        case LTEDefinition.SearchCriterionEnum.UseCurrent:
                            DLSLogging.Trace("Get::ResultsQ.UseCurrent:" + ResultEnum.Result_SIPMessageAvailable);
                            bResultAvailable = resultQ.GetTestResult(this.m_resQSubscriber,
                                ResultEnum.Result_SIPMessageAvailable, out m_TimeStamp, out m_Description, out this.Synced);
                            break;
                    }

                    if (bResultAvailable)
                    {
                        DLSLogging.Trace("Found eAAResult_SIPMessageAvailable Result");
                        // Synced is forced true here whatever the queue call returned, because Error
                        // is derived from Synced.
                        this.Synced = true;
						
						//Get Mobile Orginated/Terminated and m_SignalMessage by search of SIP at begin of m_SignalMessage
						resultQ.GetSIPMessageDetailsFromQ(this.m_resQSubscriber, out this.m_direction, out bufferSize, out buffer);
                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, " Enter eAAResult_SIPMessageAvailable, bufferSize=" + bufferSize);
                                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, " Enter eAAResult_SIPMessageAvailable, m_direction=" + m_direction);
                                // Each character is traced twice at the DLS_ALL filter level.
                                for (int i = 0; i < bufferSize; i++)
                                {
                                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "SIPMessageDetails->buffer[" + i + "] : " + buffer[i]);
                                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_ALL, "SIPMessageDetails->buffer[" + i + "]: " + buffer[i]);
                                }						

                        // As on the common queue: walk on from the result found to a MESSAGE in the
                        // requested direction, then find its 200 OK or 202 Accepted.
                        ReturnCode = FindSMSAndReplyFromQ(resultQ, bMobileTerminated);
                    }
                    else
                    {
                        this.Synced = false;
                    }
                    #endregion
                }
            }
            catch (Exception e)
            {
                string msg = "Error occurred during IMSSMS query : " + e.Message.ToString();
                // The original exception type and stack trace are lost; only the message text is
                // kept.
                throw new Exception(msg);
            }
            // DLS_SUCCESS only when both the MESSAGE and its reply were found.
            return ReturnCode;
            // DevStudio - DLS Coding Rule End
        }

        /// <summary>
        /// Walks on from the current SIP result of this step's subscriber on the queue to a MESSAGE in
        /// the requested direction, then finds its 200 OK or 202 Accepted. Used by the common-queue
        /// and the protocol-tester paths of Query.
        /// </summary>
        /// <returns>DLS_SUCCESS only when both the MESSAGE and its reply were found.</returns>
        private DLSResultEnum FindSMSAndReplyFromQ(CLTEEventResultQueue resultQ, bool bMobileTerminated)
        {
            DLSResultEnum ReturnCode = DLSResultEnum.DLS_ERROR;
            char[] buffer;
            int bufferSize;
            bool bResultAvailable;
            //Get Mobile Orginated/Terminated message by m_direction field
            bool bResult = false;
            while (!bResult)
            {
                resultQ.GetSIPMessageDetailsFromQ(this.m_resQSubscriber, out this.m_direction,out bufferSize, out buffer);

                string msgContent = new string(buffer);
                DLSLogging.Trace("dbg m_SIPSMS = " + m_SIPSMS);
                DLSLogging.Trace("dbg msgContent = " + msgContent);
                // This trace throws if msgContent is shorter than 7 chars.
                DLSLogging.Trace("dbg msgContent.Substring(0, 7) = " + msgContent.Substring(0, 7));
                DLSLogging.Trace("dbg m_direction = " + m_direction);
                DLSLogging.Trace("dbg bMobileTerminated = " + bMobileTerminated);

                if ((String.Compare(msgContent.Substring(0, 7), this.m_SIPSMS) == 0)
                    && ((m_direction == 0 && !bMobileTerminated) || (m_direction != 0 && bMobileTerminated)))
                {
                    DLSLogging.Trace("Find SMS");
                    bResult = true;
                    this.m_SMSMessage = msgContent;
                    break;
                }
                else
                {
                    if (!resultQ.FindNextResultFromQ(this.m_resQSubscriber,
                        ResultEnum.Result_SIPMessageAvailable))
                    {
                        break;
                    }
                    resultQ.GetTestResult(this.m_resQSubscriber, ResultEnum.Result_SIPMessageAvailable,
                        out m_TimeStamp, out m_Description, out this.Synced);
                }
            }

            // Find SIP 200 in respond to MESSAGE
            if (bResult)
            {
                bool eunResultCode = false;
                string timestamp = "";
                string description_temp = "";
            //First, find the 200 OK and 202 Accepted
            bResult = false;
                // The reply search reuses the same search order as the MESSAGE
                // search; FindNext, for example, moves forward from the matched
                // MESSAGE.
                int iSearchType = 0;
                bResultAvailable = resultQ.GetResultFromQ(this.m_resQSubscriber,
                    ResultEnum.Result_SIPMessageAvailable, iSearchType, out timestamp, out description_temp, out eunResultCode,
                    (Instruments.SearchOrderEnum)this.m_SearchOrder);

                // Needs both a reported result and a true result code before
                // replies are examined.
                if (eunResultCode == true && bResultAvailable)
                {
                while (!bResult)
                {
                        // Firstly, the timestamp of 200 OK should be later that SIP MESSAGE'
                    if (DateTime.Parse(timestamp) >= DateTime.Parse(m_TimeStamp))
                        {
                        // Find 200 OK in respond to MESSAGE
                            resultQ.GetSIPMessageDetailsFromQ(this.m_resQSubscriber, out this.m_direction, out bufferSize, out buffer);
                            string msgContent = new string(buffer);
                        // In case E2010 reply 202 Accepted to MESSAGE
                             if ((msgContent.Contains(m_SIP200OK) || msgContent.Contains(m_SIP202Accepted))
                                 && VerifySipCSeqMethod(msgContent, m_SIPSMS))
                        {
                                if((m_direction != 0 && !bMobileTerminated) || (m_direction == 0 && bMobileTerminated))
                            {
                                DLSLogging.Trace("Find SIP200OK");
                                    bResult = true;
                                this.m_200OKMessage = msgContent;
                            }
                        }
                }

                        if (!bResult)
                        {
                            if (!resultQ.FindNextResultFromQ(this.m_resQSubscriber,
                                ResultEnum.Result_SIPMessageAvailable))
            {
                            break;
            }
                            resultQ.GetTestResult(this.m_resQSubscriber, ResultEnum.Result_SIPMessageAvailable,
                out timestamp, out description_temp, out eunResultCode);
                        }
                    }
                }

                if (bResult)
                {
                    ReturnCode = DLSResultEnum.DLS_SUCCESS;
                }
            }
            return ReturnCode;
        }

        /// <summary>
        /// Returns true when the first line that starts at the first "CSeq:" contains the method
        /// name. Returns false when there is no CSeq header.
        /// </summary>
        private bool VerifySipCSeqMethod(string msg, string method)
        {
            bool bRet = false;
            char[] charSeparators = new char[] { '\r', '\n' };
            // The search is case-sensitive and takes the first occurrence, so a lowercase "cseq:"
            // header is not found.
            int idx = msg.IndexOf("CSeq:");
            if (idx >= 0)
            {
                string subCSeqMsg = msg.Substring(idx);
                // Cutting at CR or LF with empty entries removed keeps just the rest of the CSeq
                // line as element 0, e.g. "CSeq: 2 MESSAGE".
                string[] subMsgArray = subCSeqMsg.Split(charSeparators, StringSplitOptions.RemoveEmptyEntries);
                // Contains, not equality, is used, so any CSeq line that includes the method text
                // anywhere matches.
                if ((subMsgArray.Length > 0) && subMsgArray[0].Contains(method))
                    bRet = true;
            }
            return bRet;
        }

        /// <summary>
        /// IMS SMS type (Mobile Originated or Mobile Terminated).
        /// </summary>
        public enum IMSSMSTypeEnum : int
        {
            /// <summary>
            /// Mobile Originated.
            /// </summary>
            eMobileOriginated = 0,

            /// <summary>
            /// Mobile Terminated.
            /// </summary>
            eMobileTerminated = 1,
        }
    }

    /// <summary>
    /// <para>
    /// This classextends the IMSSMS class.
    /// <example>
    /// To use this class one needs to create instances of <b>GetIMSSMSMessages</b>.
    /// DevelopmentLibraryServices.SS.CoreNetwork.GetIMSSMSMessages GetMOIMSSMS = 
    ///                                               new DevelopmentLibraryServices.SS.CoreNetwork.GetIMSSMSMessages(cn); 
    /// and call<b>GetIMSSMSMessages.Query()</b>
    /// </example>
    /// </para>
    /// </summary>
    /// <seealso cref="DevelopmentLibraryServices.SS.CoreNetwork.IMSSMS"/>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    public class GetIMSSMSMessages : IMSSMS
    {
        /// <summary>
        /// This function is constructor of the GetIMSSMSMessages.
        /// </summary>
        /// <param name="instance">
        /// The ProtocolTester variable
        /// </param>
        public GetIMSSMSMessages(CoreNetwork instance)
            : base(instance)
        {
            // Repeats the assignment the base constructor already made.
            coreNetworkRef = instance;
        }

        // Just placed blank for documentation.
    }//End Of Class : GetIMSSMSMessages
}
