/*
 * Collects selected signalling messages from five instrument sources into one in-memory list and
 * rewrites that list as XML to a result file. The five sources are LTE and CDMA through the
 * CeAirAccess instrument, plus the UMTS NAS, WCDMA RRC and GSM OTA queues reached through DLSMain.
 * Init wires the sources and the result path. Each Required* setter stores a filter list and turns
 * on that source's bit in msgQUsingState, and StartLogging then resets the list, subscribes to the
 * sources and starts a worker thread. In each pass the worker drains every enabled source and
 * keeps the wanted message types; if anything was added, it sorts the list, overwrites the file
 * and fires a result-updated event, then sleeps five seconds. StopLogging raises the stop flag,
 * unsubscribes and joins the worker, and the collectors and the writer share messageQ and
 * isMessageQUpdated under syncRoot.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.UMTS.NAS;
using DevelopmentLibraryServices.SS.UMTS.WCDMA;
using DevelopmentLibraryServices.SS.UMTS.GSM;
using DLTestCase;
using DLTestCaseSteps.DTO;
using DLTestCaseSteps.Util;
using DevelopmentLibraryServices.SS;

namespace DLTestCaseSteps.QuerySteps
{
    /// <summary>
    /// Holds one logging session at a time. The filter lists, the enabled-source bits, the
    /// accumulated messageQ and the single worker thread are all instance fields, so each
    /// StartLogging replaces the previous session's list in place rather than starting a separate
    /// one.
    /// </summary>
    public class MessageQLogger
    {
        /// <summary>
        /// Constructor
        /// </summary>        
        private MessageQLogger()
        {
        }

        /// <summary>
        /// Public access method to the singleton instance of MessageQLogger
        /// </summary>
        public static MessageQLogger Service
        {
            get
            {
                // The constructor is private, so callers cannot use new; they reach the logger
                // through this property, whose instance SingletonProvider supplies.
                return SingletonProvider<MessageQLogger>.Instance;
            }
        }

        #region PublicProperties

        public DevelopmentLibraryServices.DLSMain DLSMainObj
        {
            get
            {
                return DLSObj;
            }
            set
            {
                // Assigning null stores null but leaves the three queue fields pointing at
                // whatever an earlier object supplied; only a non-null object replaces them. This
                // setter does not recompute msgQUsingState, so filter lists set before it do not
                // enable the new queues until some Required* setter runs again.
                DLSObj = value;
                if (DLSObj != null)
                {
                    // The queues are looked up in order; if one lookup throws, the queues before
                    // it are already assigned and the rest keep their old values, and the
                    // exception is only traced.
                    try
                    {
                        UMTSNASMsgQ = DLSObj.SS.UMTS.NAS.NASQueue;
                        WCDMARRCMsgQ = DLSObj.SS.UMTS.WCDMA.RRCSignalingQueue;
                        GSMOTAMsgQ = DLSObj.SS.UMTS.GSM.GeranRRQueue;
                    }
                    catch (Exception ex)
                    {
                        Trace.WriteLine(ex.ToString());
                    }
                }
            }
        }

        public string ResultPath
        {
            get
            {
                return resultFolderPath;
            }
            set
            {
                resultFolderPath = value;

                // A null value throws NullReferenceException here. The backslash is added only
                // when missing, so Results and Results\ both end up as Results\, and joining the
                // file name later needs no separator of its own.
                if (!resultFolderPath.EndsWith("\\"))
                {
                    resultFolderPath += "\\";
                }
                // Rebuilds fullResultPath from the current folder and file name; while the file
                // name is still null, the concatenation yields just the folder.
                UpdateResultPathName();
            }
        }

        public string ResultFileName
        {
            get
            {
                return reslutFileName;
            }
            set
            {
                reslutFileName = value;
                // Unlike ResultPath, no separator handling is done, so the name is appended to the
                // folder exactly as given.
                UpdateResultPathName();
            }
        }

        public bool IsLoggingStopped
        {
            get
            {
                return isLoggingStopped;
            }
            set
            {
                // Setting true from outside makes the worker leave its loop after the current pass
                // without unsubscribing from any queue. Setting false while no worker runs makes
                // the next StartLogging skip creating one.
                isLoggingStopped = value;
            }
        }

        public LoggingQuery LoggingQuery
        {
            // StopLogging marks the object held here by setting its Tag to "Abort"; nothing else
            // in this class reads it.
            get { return loggingQuery; }
            set { loggingQuery = value; }
        }

        public List<CeAirAccess.eAAMessageTypeEnum> RequiredLTEMessages
        {
            set
            {
                // Stores the caller's list reference, not a copy, so later edits to that list
                // change what IsLTEMessageRequired accepts. The LTE bit is set only if
                // eAAMsgQOperator is already assigned, which is why Init has to run before this
                // setter. Including eAAMessageType_ALL_MESSAGE makes every embedded type match.
                m_RequiredLTERRCMessages = value;
                UpdateMsgQUsingState();
            }
        }

        public List<NASQueue.NASGMMMessages> RequiredGSMNASMessages
        {
            set
            {
                // GMM filter used only for NAS events whose rncId is 3; see
                // IsUMTSNASMessageRequired.
                requiredGSMNASMessages = value;
                UpdateMsgQUsingState();
            }
        }

        public List<NASQueue.NASGMMMessages> RequiredWCDMANASMessages
        {
            set
            {
                // GMM filter used for NAS events whose rncId is anything other than 3.
                requiredWCDMANASMessages = value;
                UpdateMsgQUsingState();
            }
        }

        public List<NASQueue.NASCCMessages> RequiredWCDMANASCCMessages
        {
            set
            {
                // CC filter; it is consulted only for events whose rncId is not 3, so CC events
                // with rncId 3 are never logged.
                requiredWCDMANASCCMessages = value;
                UpdateMsgQUsingState();
            }
        }

        public List<NASQueue.NASGPRSSMMessages> RequiredWCDMANASGPRSMessages
        {
            set
            {
                // SM filter, checked against NASGPRSSMMessages values for events whose rncId is
                // not 3.
                requiredWCDMANASGPRSMessages = value;
                UpdateMsgQUsingState();
            }
        }

        public List<NASQueue.NASMMMessages> RequiredWCDMANASMMMessages
        {
            set
            {
                // MM filter, checked only for events whose rncId is not 3.
                requiredWCDMANASMMMessages = value;
                UpdateMsgQUsingState();
            }
        }

        public List<GSMOTAMessageConvertor.GSMOTAMessageType> RequiredGSMOTAMessages
        {
            set
            {
                // Filter for the GSM OTA queue; the GSM bit is set only if GSMOTAMsgQ was already
                // wired through DLSMainObj.
                requiredGSMOTAMessages = value;
                UpdateMsgQUsingState();
            }
        }

        public List<WCDMARRCMessageConvertor.WCDMARRCMessageType> RequiredWCDMARRCMessages
        {
            set
            {
                // Filter for the WCDMA RRC queue, compared against the type produced from each
                // event's logical channel and message number.
                requiredWCDMARRCMessages = value;
                UpdateMsgQUsingState();
            }
        }

        public List<CeAirAccess.CDMAMessageEnum> RequiredCMDAMessages
        {
            set 
            { 
                // Matched by name against each popped CDMAMessageEnum in IsCDMAMessageRequired;
                // like LTE, the CDMA bit also requires eAAMsgQOperator to be assigned first.
                requiredCDMAMessages = value;
                UpdateMsgQUsingState();
            }
        }
        #endregion PublicProperties

        #region PublicMethods

        /// <summary>
        /// Public method to start the logging of the message queues
        /// </summary>
        public void StartLogging()
        {
            Trace.WriteLine("DLTestCaseSteps.LoggingSteps.MessageQLogger.StartLogging{");
            /*
                1. Initialize INTERNAL_MESSAGE_Q                
                2. Insert Reference Point as the first message
                3. Locate Message Pointer
                4. Start Logging UMTS NAS & WCDMA RRC signaling
             *  5. Start Main Process Thread
                6. Store the INTERNAL_MESSAGE_Q to a result file
             */
            messageQ.Clear();
            // The list is emptied and seeded with one reference entry carrying the local start
            // time, so the result file always holds at least this entry.
            messageQ.Add(new InternalMessage(DateTime.Now.ToString(TIMESTAMP_FORMAT_STR),"START_LOGGING_REFERENCE_PONIT","","","" ));
            // Writes the seeded list to fullResultPath at once, so ResultPath and ResultFileName
            // must be set before this call.
            XmlSerializerService.Service.SerializeToFile(messageQ, fullResultPath );

            if ((msgQUsingState & MessageQType.LTE_RRC_MSG_Q)!=0)
            {
                Trace.WriteLine("\tLocated to the latest message in eAA MessageQ");
                // Positions the eAA reader at the latest existing message before the worker starts
                // stepping with FindNextMessageFromQ.
                this.eAAMsgQOperator.FindLastMessageFromQ(CeAirAccess.eAAMessageTypeEnum.eAAMessageType_ALL_MESSAGE);
            }

            if ((msgQUsingState & MessageQType.CDMA_OTA_MSG_Q) != 0)
            {
                Trace.WriteLine("\tLocated to the latest message in CDMA MessageQ");
                // Clear old message queue.
                CeAirAccess.CDMAMessageEnum cdmaMsgType = default(CeAirAccess.CDMAMessageEnum);
                CeAirAccess.CDMAProtocolEnum cdmaMsgProtType = default(CeAirAccess.CDMAProtocolEnum);
                string timestamp = "";
                int LTEnum = 0;
                int SIDnum = 0;
                CeAirAccess.CDMACodeChannelEnum CCtype = default(CeAirAccess.CDMACodeChannelEnum);
                string msgContent = "";
                bool found = false;

                // Pops and discards every CDMA message already waiting until PopC2KMessage returns
                // false, so messages that were queued before the start never reach CollectCDMAMsg.
                do
                {
                    found = this.eAAMsgQOperator.PopC2KMessage(ref cdmaMsgType,
                                                   ref cdmaMsgProtType,
                                                   ref timestamp,
                                                   ref LTEnum,
                                                   ref SIDnum,
                                                   ref CCtype,
                                                   ref msgContent);
                }
                while (found);
            }

            if ((msgQUsingState & MessageQType.UMTS_NAS_MSG_Q) != 0)
            {
                Trace.WriteLine("\tUMTS NAS MessageQ Strat Logging");
                // Each queue is subscribed under UTS_SUBSCRIBER_NAME, the same name the collectors
                // use for Count and Dequeue and StopLogging uses to unsubscribe.
                UMTSNASMsgQ.StartLogging(UTS_SUBSCRIBER_NAME);
            }

            if ((msgQUsingState & MessageQType.WCDMA_RRC_MSG_Q) != 0)
            {
                Trace.WriteLine("\tWCDMA RRC MessageQ Start Logging");
                WCDMARRCMsgQ.StartLogging(UTS_SUBSCRIBER_NAME);
            }

            if ((msgQUsingState & MessageQType.GSM_OTA_MSG_Q) != 0)
            {
                Trace.WriteLine("\tGSM OTA MessageQ Start Logging");
                GSMOTAMsgQ.StartLogging(UTS_SUBSCRIBER_NAME);
            }                        

            Trace.WriteLine("\tMainProcessThread Start");
            // A worker is created only while none is marked running. Calling StartLogging twice
            // without StopLogging clears the list and subscribes again, but it keeps the existing
            // worker.
            if (isLoggingStopped)
            {
                // The flag is cleared before Start so that the new thread's loop condition lets it
                // run its first pass.
                isLoggingStopped = false;
                mainProcessThread = new Thread(ProcessLoggingTask);
                mainProcessThread.Start();
            }
            Trace.WriteLine("}:DLTestCaseSteps.LoggingSteps.MessageQLogger.StartLogging");
        }
        /// <summary>
        /// Public method to stop the logging of the message queues
        /// </summary>
        public void StopLogging()
        {
            Trace.WriteLine("DLTestCaseSteps.LoggingSteps.MessageQLogger.StopLogging{");
            // A second call, or a call before any StartLogging, returns here because the flag
            // starts true.
            if (isLoggingStopped)
            {
                return;
            }
            else
            {
                // The worker checks this flag only at the top of its loop, so it may still finish
                // the current collect-and-store pass and its sleep before exiting.
                isLoggingStopped = true;
                
                if (LoggingQuery != null)
                    LoggingQuery.Tag = "Abort";

                // Unsubscribe failures are swallowed so that one failing queue does not prevent
                // the other queues from being released or the join below.
                if ((msgQUsingState & MessageQType.UMTS_NAS_MSG_Q) != 0)
                {
                    Trace.WriteLine("\tUMTS NAS MessageQ Stop Logging");
                    try
                    {
                        UMTSNASMsgQ.StopLogging(UTS_SUBSCRIBER_NAME);
                    }
                    catch { }
                }

                if ((msgQUsingState & MessageQType.WCDMA_RRC_MSG_Q) != 0)
                {
                    Trace.WriteLine("\tWCDMA RRC MessageQ Stop Logging");
                    try
                    {
                        WCDMARRCMsgQ.StopLogging(UTS_SUBSCRIBER_NAME);
                    }
                    catch { }
                }

                if ((msgQUsingState & MessageQType.GSM_OTA_MSG_Q) != 0)
                {
                    Trace.WriteLine("\tGSM OTA MessageQ Stop Logging");
                    try
                    {
                        GSMOTAMsgQ.StopLogging(UTS_SUBSCRIBER_NAME);
                    }
                    catch { }
                }

                // Joins only a thread that has started and not yet finished. Because the worker
                // sleeps processInterval between passes, this can block for about 5000 ms plus the
                // time of one pass.
                if ((mainProcessThread.ThreadState & (System.Threading.ThreadState.Unstarted|System.Threading.ThreadState.Stopped))==0)
                {
                    try
                    {
                        Trace.WriteLine("Joining ProcessLoggingTask to wait for termination");
                        mainProcessThread.Join();
                    }
                    catch(Exception ex)
                    {
                        Trace.WriteLine(ex.Message);
                    }
                }
                Trace.WriteLine("}:DLTestCaseSteps.LoggingSteps.MessageQLogger.StopLogging");
            }
        }

        /// <summary>
        /// Public method to clean up all resources
        /// </summary>
        public void CleanUp()
        {
            // Only drops references; it neither stops the worker nor unsubscribes, so StopLogging
            // comes first when logging is running. msgQUsingState, requiredCDMAMessages,
            // loggingQuery and the result paths are left as they are.
            this.WCDMARRCMsgQ = null;
            this.UMTSNASMsgQ = null;
            this.GSMOTAMsgQ = null;
            this.m_RequiredLTERRCMessages = null;
            this.requiredWCDMANASMessages = null;
            this.requiredGSMNASMessages = null;
            this.requiredWCDMARRCMessages = null;
            this.requiredGSMOTAMessages = null;
            this.requiredWCDMANASMMMessages = null;
            this.requiredWCDMANASCCMessages = null;
            this.requiredWCDMANASGPRSMessages = null;
            // Goes through the property setter, which, given null, assigns only DLSObj.
            this.DLSMainObj = null;
            this.eAAMsgQOperator = null;
            this.mainProcessThread = null;
        }

        /// <summary>
        /// Public method to Initialize MessageQLogger
        /// </summary>
        public void Init(BaseDLTestCase TCRef, string resultPath, string resultFileName)
        {
            Trace.WriteLine("DLTestCaseSteps.LoggingSteps.MessageQLogger.Init{");

            // TCRef itself must not be null. When DLSRef is null, no queues or instrument are
            // wired, and only the result path is set.
            if (TCRef.DLSRef != null)
            {
                DLSMainObj = TCRef.DLSRef;
                // The instrument is fetched by the cseiCeAirAccess key and cast; an instrument of
                // a different type makes the cast throw InvalidCastException.
                this.eAAMsgQOperator = (CeAirAccess)TCRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.cseiCeAirAccess];
            }
            // The path is set before the file name. Each setter rebuilds fullResultPath, and after
            // both lines the value is the folder plus the file name.
            ResultPath = resultPath;
            ResultFileName = resultFileName;

            Trace.WriteLine("}:DLTestCaseSteps.LoggingSteps.MessageQLogger.Init");
        }

        #endregion PublicMethods

        #region PrivateMethods

        /// <summary>
        /// Private method to calculate the used message queues
        /// </summary>
        private void UpdateMsgQUsingState()
        {
            // Bits are only ever ORed in and nothing in this class clears them, so a source stays
            // enabled for the life of the instance even if its list is later emptied or replaced
            // with null.
            Trace.WriteLine("DLTestCaseSteps.LoggingSteps.MessageQLogger.UdateMsgQUsingState{");
            // A source is enabled only when its source object exists and at least one of its
            // filter lists has entries; an empty list counts the same as null.
            if ((this.eAAMsgQOperator != null) && (m_RequiredLTERRCMessages != null)  && (m_RequiredLTERRCMessages.Count > 0))
            {
                msgQUsingState |= MessageQType.LTE_RRC_MSG_Q;
            }

            // All five NAS lists share the one NAS queue, so any single non-empty list enables it.
            if ((this.UMTSNASMsgQ != null) &&
                ((requiredWCDMANASMessages != null && requiredWCDMANASMessages.Count > 0) ||
                (requiredGSMNASMessages != null && requiredGSMNASMessages.Count > 0) ||
                (requiredWCDMANASMMMessages != null && requiredWCDMANASMMMessages.Count > 0)||
                (requiredWCDMANASCCMessages != null && requiredWCDMANASCCMessages.Count > 0) ||
                (requiredWCDMANASGPRSMessages != null && requiredWCDMANASGPRSMessages.Count > 0)))
            {
                msgQUsingState |= MessageQType.UMTS_NAS_MSG_Q;
            }

            if ((this.WCDMARRCMsgQ != null) && (requiredWCDMARRCMessages != null) && (requiredWCDMARRCMessages.Count > 0))
            {
                msgQUsingState |= MessageQType.WCDMA_RRC_MSG_Q;
            }

            if ((this.GSMOTAMsgQ != null) && (requiredGSMOTAMessages != null) && (requiredGSMOTAMessages.Count > 0))
            {
                msgQUsingState |= MessageQType.GSM_OTA_MSG_Q;
            }

            if ((this.eAAMsgQOperator != null) && (requiredCDMAMessages != null) && (requiredCDMAMessages.Count > 0))
            {
                msgQUsingState |= MessageQType.CDMA_OTA_MSG_Q;
            }
            // The enum has no Flags attribute, so a combined value prints as a number: LTE plus
            // CDMA is 0x0001 | 0x0010, which logs as 17.
            Trace.WriteLine("\tMessage Queue Using State Updated: " + msgQUsingState.ToString());
            Trace.WriteLine("}DLTestCaseSteps.LoggingSteps.MessageQLogger.UdateMsgQUsingState");
        }

        /// <summary>
        /// Private method to Update the result path (fullResultPath) contents
        /// </summary>
        private void UpdateResultPathName()
        {
            Trace.WriteLine("DLTestCaseSteps.LoggingSteps.MessageQLogger.UpdateResultPathName{");
            // Plain concatenation; the ResultPath setter makes sure the folder ends with a
            // backslash, and a null part adds nothing.
            fullResultPath = resultFolderPath + reslutFileName;
            Trace.WriteLine("DLTestCaseSteps.LoggingSteps.UpdateResultPathName():" + fullResultPath);
            Trace.WriteLine("}:DLTestCaseSteps.LoggingSteps.MessageQLogger.UpdateResultPathName");
        }

        /// <summary>
        /// Private method - Main Process method to execute the logging task
        /// </summary>
        private void ProcessLoggingTask()
        {   
            // Runs on mainProcessThread. Each pass drains the enabled sources in a fixed order
            // (LTE, NAS, WCDMA RRC, CDMA, GSM) and then writes once; the order of entries in the
            // file comes from the sort in StoreMsgQ2File, not from this drain order.
            while (!isLoggingStopped)
            {
                if ((msgQUsingState & MessageQType.LTE_RRC_MSG_Q)!=0)
                {
                    CollectLTEMsg();
                }

                if ((msgQUsingState & MessageQType.UMTS_NAS_MSG_Q)!=0)
                {
                    CollectUMTSNASMsg();
                }

                if ((msgQUsingState & MessageQType.WCDMA_RRC_MSG_Q)!=0)
                {
                    CollectWCDMARRCMsg();
                }


                if ((msgQUsingState & MessageQType.CDMA_OTA_MSG_Q) != 0)
                {
                    CollectCDMAMsg();
                }

                if ((msgQUsingState & MessageQType.GSM_OTA_MSG_Q) != 0)
                {
                    CollectGSMOTAMsg();
                }

                // Writes at most once per pass, and only if some collector set isMessageQUpdated.
                StoreMsgQ2File();               
                                
                // 5000 ms between passes; this also bounds how long StopLogging's Join waits after
                // the flag is set.
                Thread.Sleep(processInterval);
            }
            Trace.WriteLine("ProcessLoggingTask exiting");
        }

        /// <summary>
        /// Private method to collect GSM OTA messages
        /// </summary>
        private void CollectGSMOTAMsg()
        {
            Trace.WriteLine("DLTestCaseSteps.LoggingSteps.MessageQLogger.CollectGSMOTAMsg{");
            // syncRoot serializes access to messageQ and isMessageQUpdated among the collectors
            // and StoreMsgQ2File.
            lock (syncRoot)
            {
                try
                {
                    // The bit is checked again inside the lock, so a call made while the GSM bit
                    // is unset does nothing.
                    if ((msgQUsingState & MessageQType.GSM_OTA_MSG_Q)!=0)
                    {
                        GSMOTAMessageConvertor.GSMOTAMessageType messageType = GSMOTAMessageConvertor.GSMOTAMessageType.UNKNOWN_GSM_OTA_MESSAGE;
                        Trace.WriteLine("\tGSM_OTA_MSG_Q.Count = " + GSMOTAMsgQ.Count(UTS_SUBSCRIBER_NAME).ToString());
                        // Count is queried on every iteration, so messages that arrive during the
                        // drain are taken in the same pass.
                        while (GSMOTAMsgQ.Count(UTS_SUBSCRIBER_NAME) > 0)
                        {                            
                            GeranRRQueue.GERANRRSignalingEvent msg = GSMOTAMsgQ.Dequeue(UTS_SUBSCRIBER_NAME);
                            int messageTypeNum = msg.messageType;
                            // The raw number is cast straight to GSMOTAMessageType; a number with
                            // no enum member still goes through and prints as its digits.
                            messageType = (GSMOTAMessageConvertor.GSMOTAMessageType)messageTypeNum;
                            Trace.WriteLine("GSM OTA Message found:"+messageType.ToString());
                            // Add the msg into message queue
                            if (IsGSMOTAMessageRequired(messageType))
                            {
                                // GSM entries are stamped with the local time at collection, not
                                // with a time carried in the event.
                                string timestamp = DateTime.Now.ToString(TIMESTAMP_FORMAT_STR);
                                string msgDirection = msg.messageDirection.ToString();
                                // The direction field holds the enum name of messageDirection, and
                                // the last field is empty for GSM.
                                messageQ.Add(new InternalMessage(timestamp, messageType.ToString(), "GSM", msgDirection, ""));
                                Trace.WriteLine("GSM OTA Message Added into Queue: Timestamp = " + timestamp + "; Type = " + messageType.ToString());
                                isMessageQUpdated = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception ends this drain. The event being handled has already been
                    // dequeued and is not retried, while the remaining events stay queued for the
                    // next pass.
                    Trace.WriteLine(ex.ToString());
                }
                finally
                {
                    Trace.WriteLine("}:DLTestCaseSteps.LoggingSteps.MessageQLogger.CollectWCDMARRCMsg");
                }
            }
        }

        /// <summary>
        /// Private method to collect the UMTS WCDMA RRC messages
        /// </summary>
        private void CollectWCDMARRCMsg()
        {
            Trace.WriteLine("DLTestCaseSteps.LoggingSteps.MessageQLogger.CollectWCDMARRCMsg{");
            lock (syncRoot)
            {
                try
                {
                    if ((msgQUsingState & MessageQType.WCDMA_RRC_MSG_Q)!=0)
                    {
                        WCDMARRCMessageConvertor.WCDMARRCMessageType messageType = WCDMARRCMessageConvertor.WCDMARRCMessageType.UNKNOWN_WCDMA_RRC_MESSAGE;
                        Trace.WriteLine("\tWCDMA_RRC_MSG_Q.Count = " + WCDMARRCMsgQ.Count(UTS_SUBSCRIBER_NAME).ToString());
                        while (WCDMARRCMsgQ.Count(UTS_SUBSCRIBER_NAME) > 0)
                        {                            
                            RRCSignalingQueue.RRCSignalingEvent msg = WCDMARRCMsgQ.Dequeue(UTS_SUBSCRIBER_NAME);
                            RRCSignalingQueue.LogicalChannel logicalChannel = msg.logicalChannel;
                            int messageTypeNum = msg.messageType;
                            // The RRC type depends on both the logical channel and the number,
                            // because the converter maps the pair rather than the number alone.
                            messageType = WCDMARRCMessageConvertor.LogicChAndMsgTypeNum2RRCMsgType(logicalChannel, messageTypeNum);
                            Trace.WriteLine("WCDMA RRC Message found:"+messageType.ToString());
                            // Add the msg into message queue
                            if (IsWCDMARRCMessageRequired(messageType))
                            {
                                DateTime newDate = DateTime.Today;
                                // Builds the timestamp from today's local date and the event's
                                // hour, minute, second and millisecond. For example, 13:05:07 with
                                // 250 ms gives today's date followed by 13:05:07.250. Out-of-range
                                // parts make the constructor throw ArgumentOutOfRangeException,
                                // which ends this drain in the catch below.
                                DateTime dtWithMS = new DateTime(newDate.Year, newDate.Month, newDate.Day, msg.messageTimeHour, msg.messageTimeMinute, msg.messageTimeSecond, msg.messageTimeMillisecond);

                                string timestamp = dtWithMS.ToString(TIMESTAMP_FORMAT_STR);
                                string msgDirection = msg.messageDirection.ToString();
                                // The network field is fixed to UMTS for this queue, and the last
                                // field is left empty.
                                messageQ.Add(new InternalMessage(timestamp, messageType.ToString(), "UMTS", msgDirection, ""));
                                Trace.WriteLine("WCDMA RRC Message Added into Queue: Timestamp = " + timestamp + "; Type = " + messageType.ToString());
                                isMessageQUpdated = true;
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
                finally
                {
                    Trace.WriteLine("}:DLTestCaseSteps.LoggingSteps.MessageQLogger.CollectWCDMARRCMsg");
                }
            }
        }

        private bool IsWCDMARRCMessageRequired(WCDMARRCMessageConvertor.WCDMARRCMessageType msgType)
        {
            // There is no null check here; the method runs only under the WCDMA bit, which was set
            // while this list had entries. A null list throws, and CollectWCDMARRCMsg's handler
            // catches it.
            return requiredWCDMARRCMessages.Contains(msgType);
        }

        /// <summary>
        /// Drains the shared NAS queue and sends each event to one of four filters (GMM, CC, MM,
        /// SM) according to its protocolDiscriminator. Events with any other discriminator are
        /// dequeued and dropped. rncId 3 labels an entry GSM and any other value labels it UMTS,
        /// and only GMM has a filter list for rncId 3.
        /// </summary>
        private void CollectUMTSNASMsg()
        {
            Trace.WriteLine("DLTestCaseSteps.LoggingSteps.MessageQLogger.CollectUMTSNASMsg{");
            lock (syncRoot)
            {
                try
                {                    
                    if ((msgQUsingState & MessageQType.UMTS_NAS_MSG_Q)!=0)
                    {
                        Trace.WriteLine("\tUMTS_NAS_MSG_Q.Count = " + UMTSNASMsgQ.Count(UTS_SUBSCRIBER_NAME).ToString());
                        while (UMTSNASMsgQ.Count(UTS_SUBSCRIBER_NAME) > 0)
                        {                            
                            NASQueue.NASSignalingEvent msg = UMTSNASMsgQ.Dequeue(UTS_SUBSCRIBER_NAME);
                            
                            // GMM Message
                            if (msg.protocolDiscriminator == NASQueue.ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_GMM)
                            {
                                // The meaning of the messageType number depends on the
                                // discriminator, so it is cast to this protocol's enum only inside
                                // the matching branch.
                                NASQueue.NASGMMMessages messageType = (NASQueue.NASGMMMessages)msg.messageType;
                                Trace.WriteLine("UMTS NAS GMM Message found:" + messageType);

                                // Add the msg into message queue                            
                                if (IsUMTSNASMessageRequired(messageType, msg.rncId))
                                {
                                    DateTime newDate = DateTime.Today;
                                    // Same timestamp construction as in CollectWCDMARRCMsg:
                                    // today's date combined with the event's clock fields.
                                    DateTime dtWithMS = new DateTime(newDate.Year, newDate.Month, newDate.Day, msg.messageTimeHour, msg.messageTimeMinute, msg.messageTimeSecond, msg.messageTimeMillisecond);

                                    string timestamp = dtWithMS.ToString(TIMESTAMP_FORMAT_STR);
                                    string msgDirection = msg.messageDirection.ToString();
                                    // rncId 3 is the only value labelled GSM; the same value
                                    // selects requiredGSMNASMessages in IsUMTSNASMessageRequired.
                                    string networkMode = msg.rncId == 3 ? "GSM" : "UMTS";
                                    messageQ.Add(new InternalMessage(timestamp, messageType.ToString(), networkMode, msgDirection, ""));
                                    Trace.WriteLine("UMTS NAS GMM Message Added into Queue: Timestamp = " + timestamp + "; Type = " + messageType);
                                    isMessageQUpdated = true;
                                }
                            }
                            
                            // CC Message
                            if (msg.protocolDiscriminator == NASQueue.ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_CC)
                            {
                                // CC, MM and SM events with rncId 3 never pass their filters, so
                                // only this GMM branch above can add GSM-labelled NAS entries.
                                NASQueue.NASCCMessages messageType = (NASQueue.NASCCMessages)msg.messageType;
                                Trace.WriteLine("UMTS NAS CC Message found:" + messageType);

                                // Add the msg into message queue                            
                                if (IsUMTSNASCCMessageRequired(messageType, msg.rncId))
                                {
                                    DateTime newDate = DateTime.Today;
                                    DateTime dtWithMS = new DateTime(newDate.Year, newDate.Month, newDate.Day, msg.messageTimeHour, msg.messageTimeMinute, msg.messageTimeSecond, msg.messageTimeMillisecond);

                                    string timestamp = dtWithMS.ToString(TIMESTAMP_FORMAT_STR);
                                    string msgDirection = msg.messageDirection.ToString();
                                    string networkMode = msg.rncId == 3 ? "GSM" : "UMTS";
                                    messageQ.Add(new InternalMessage(timestamp, messageType.ToString(), networkMode, msgDirection, ""));
                                    Trace.WriteLine("UMTS NAS CC Message Added into Queue: Timestamp = " + timestamp + "; Type = " + messageType);
                                    isMessageQUpdated = true;
                                }
                            }

                            // MM Message
                            if (msg.protocolDiscriminator == NASQueue.ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_MM)
                            {
                                NASQueue.NASMMMessages messageType = (NASQueue.NASMMMessages)msg.messageType;
                                Trace.WriteLine("UMTS NAS MM Message found:" + messageType);

                                // Add the msg into message queue                            
                                if (IsUMTSNASMMMessageRequired(messageType, msg.rncId))
                                {
                                    DateTime newDate = DateTime.Today;
                                    DateTime dtWithMS = new DateTime(newDate.Year, newDate.Month, newDate.Day, msg.messageTimeHour, msg.messageTimeMinute, msg.messageTimeSecond, msg.messageTimeMillisecond);

                                    string timestamp = dtWithMS.ToString(TIMESTAMP_FORMAT_STR);
                                    string msgDirection = msg.messageDirection.ToString();
                                    string networkMode = msg.rncId == 3 ? "GSM" : "UMTS";
                                    messageQ.Add(new InternalMessage(timestamp, messageType.ToString(), networkMode, msgDirection, ""));
                                    Trace.WriteLine("UMTS NAS MM Message Added into Queue: Timestamp = " + timestamp + "; Type = " + messageType);
                                    isMessageQUpdated = true;
                                }
                            }

                            // SM message
                            if (msg.protocolDiscriminator == NASQueue.ProtocolDiscriminator.PROTOCOL_DISCRIMINATOR_SM)
                            {
                                // SM events are matched against the NASGPRSSMMessages enum and the
                                // requiredWCDMANASGPRSMessages list.
                                NASQueue.NASGPRSSMMessages messageType = (NASQueue.NASGPRSSMMessages)msg.messageType;
                                Trace.WriteLine("UMTS NAS SM Message found:" + messageType);

                                // Add the msg into message queue                            
                                if (IsUMTSNASGPRSMessageRequired(messageType, msg.rncId))
                                {
                                    DateTime newDate = DateTime.Today;
                                    DateTime dtWithMS = new DateTime(newDate.Year, newDate.Month, newDate.Day, msg.messageTimeHour, msg.messageTimeMinute, msg.messageTimeSecond, msg.messageTimeMillisecond);

                                    string timestamp = dtWithMS.ToString(TIMESTAMP_FORMAT_STR);
                                    string msgDirection = msg.messageDirection.ToString();
                                    string networkMode = msg.rncId == 3 ? "GSM" : "UMTS";
                                    messageQ.Add(new InternalMessage(timestamp, messageType.ToString(), networkMode, msgDirection, ""));
                                    Trace.WriteLine("UMTS NAS SM Message Added into Queue: Timestamp = " + timestamp + "; Type = " + messageType);
                                    isMessageQUpdated = true;
                                }
                            }

                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
                finally
                {
                    Trace.WriteLine("}:DLTestCaseSteps.LoggingSteps.MessageQLogger.CollectUMTSNASMsg");
                }
            }
        }

        /// <summary>
        /// Private method to collect the LTE RRC Messages
        /// </summary>
        private void CollectLTEMsg()
        {
            // The out targets are declared outside the lock and reused for every message read in
            // this pass.
            CeAirAccess.eAAMessageTypeEnum aMessageTypeEnum = default(CeAirAccess.eAAMessageTypeEnum);
            string aSFN_SubFN = null;
            string aMessageType = null;
            string aRefID = null;
            CeAirAccess.eAALogicalChannelEnum aLogicalChannel = default(CeAirAccess.eAALogicalChannelEnum);
            Trace.WriteLine("DLTestCaseSteps.LoggingSteps.MessageQLogger.CollectLTEMsg{");
            lock(syncRoot)
            {
                try
                {
                    if ((msgQUsingState & MessageQType.LTE_RRC_MSG_Q)!=0)
                    {
                        // eofFlag stays true while FindNextMessageFromQ reports another message,
                        // and the loop stops at the first false.
                        bool eofFlag = true;

                        // One list is reused for each message; GetLTEEmbeddedMsgTypes clears it
                        // before refilling.
                        List<string> empTypeList = new List<string>();
                        while (eofFlag)
                        {                            
                            eofFlag = eAAMsgQOperator.FindNextMessageFromQ(CeAirAccess.eAAMessageTypeEnum.eAAMessageType_ALL_MESSAGE);
                            if (eofFlag)
                            {                                
                                // Reads the message that the preceding Find call stepped to.
                                eAAMsgQOperator.GetMessageFromQ(out aMessageTypeEnum, out aSFN_SubFN, out aMessageType, out aLogicalChannel, out aRefID);
                                Trace.WriteLine("LTE Message Found: Type = " + aMessageType);
                                // aMessageType may name several types separated by '|'. Each name
                                // becomes one candidate, and every candidate that passes the
                                // filter adds its own entry, so one instrument message can yield
                                // several entries.
                                GetLTEEmbeddedMsgTypes(aMessageType, ref empTypeList);
                                foreach (string embeddedType in empTypeList)
                                {
                                    string fullMsgTypeName = "";
                                    Trace.WriteLine("[CollectLTEMsg] embeddedType=" + embeddedType);
                                    if (IsLTEMessageRequired(embeddedType, ref fullMsgTypeName))
                                    {
                                        // aSFN_SubFN is parsed with DateTime.Parse and
                                        // reformatted; text it cannot parse throws
                                        // FormatException, which ends this pass. The logical
                                        // channel goes in the direction field and the whole raw
                                        // type string in the last field.
                                        messageQ.Add(new InternalMessage(DateTime.Parse(aSFN_SubFN).ToString(TIMESTAMP_FORMAT_STR), fullMsgTypeName,
                                            "LTE", aLogicalChannel.ToString(), aMessageType));
                                        isMessageQUpdated = true;
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
                finally
                {
                    Trace.WriteLine("}:DLTestCaseSteps.LoggingSteps.MessageQLogger.CollectLTEMsg");
                }
            }
        }

        private void CollectCDMAMsg()
        {
            Trace.WriteLine("DLTestCaseSteps.LoggingSteps.MessageQLogger.CollectCDMAMsg{");
            lock (syncRoot)
            {
                try
                {
                    if ((msgQUsingState & MessageQType.CDMA_OTA_MSG_Q) != 0)
                    {
                        bool eofFlag = true;
                        CeAirAccess.CDMAMessageEnum cdmaMsgType = default(CeAirAccess.CDMAMessageEnum);
                        CeAirAccess.CDMAProtocolEnum cdmaMsgProtType = default(CeAirAccess.CDMAProtocolEnum);
                        string timestamp = "";
                        int LTEnum = 0;
                        int SIDnum = 0;
                        CeAirAccess.CDMACodeChannelEnum CCtype = default(CeAirAccess.CDMACodeChannelEnum);
                        string msgContent = "";

                        List<string> empTypeList = new List<string>();
                        while (eofFlag)
                        {
                            // PopC2KMessage fills the ref variables and returns false when nothing
                            // is left; after a false return the variables still hold the previous
                            // values, but they are not used.
                            eofFlag = this.eAAMsgQOperator.PopC2KMessage(ref cdmaMsgType,
                                                   ref cdmaMsgProtType,
                                                   ref timestamp,
                                                   ref LTEnum,
                                                   ref SIDnum,
                                                   ref CCtype,
                                                   ref msgContent);
                            if (eofFlag)
                            {
                                Trace.WriteLine("CDMA Message Found: Type = " + msgContent);
                                string fullMsgTypeName = "";
                                // Filtering is by the enum name of the popped type, not by
                                // msgContent.
                                if (IsCDMAMessageRequired(cdmaMsgType.ToString(), ref fullMsgTypeName))
                                {
                                    // The instrument's timestamp is parsed, marked as UTC and
                                    // converted to local time. For example, 12:00:00.000 read in a
                                    // UTC+2 zone is stored as 14:00:00.000.
                                    DateTime dt1 = DateTime.SpecifyKind(DateTime.Parse(timestamp), DateTimeKind.Utc);
                                    // CDMA entries put SIDnum in the direction field and the
                                    // message text in the last field.
                                    messageQ.Add(
                                        new InternalMessage(dt1.ToLocalTime().ToString(TIMESTAMP_FORMAT_STR), fullMsgTypeName,
                                             "CDMA", SIDnum.ToString(), msgContent));
                                    isMessageQUpdated = true;
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
                finally
                {
                    Trace.WriteLine("}:DLTestCaseSteps.LoggingSteps.MessageQLogger.CollectCDMAMsg");
                }
            }
        }

        /// <summary>
        /// Private method to extract the embedded nas messages info from the parent nas message description
        /// </summary>
        /// <param name="msgDesc">NAS Message Description to be parsed</param>
        /// <param name="embeddedMsgTypes">Embedded NAS message type list</param>
        private void GetLTEEmbeddedMsgTypes(string msgDesc, ref List<string> embeddedMsgTypes)
        {
            // For example, "X | Y | Z" becomes X, eAAMessageType_LTENAS_Y and
            // eAAMessageType_LTENAS_Z, while a string with no '|' yields only itself, trimmed.
            embeddedMsgTypes.Clear();
            embeddedMsgTypes.AddRange(msgDesc.Split('|'));
            for (int i = 0; i < embeddedMsgTypes.Count; ++i)
            {
                embeddedMsgTypes[i] = embeddedMsgTypes[i].Trim();
                if (i > 0) // The first one is usually has eAAMessageType_LTENAS_EmmServiceRequest
                {
                    // The prefix makes the later names read like eAAMessageType enum names, which
                    // IsLTEMessageRequired compares by substring.
                    embeddedMsgTypes[i] = embeddedMsgTypes[i].Insert(0, "eAAMessageType_LTENAS_");
                    Trace.WriteLine("[GetLTEEmbeddedMsgTypes] Insert embeddedMsgTypes[i]= " + embeddedMsgTypes[i].ToString() + ", i=" + i.ToString());
                }
            }
        }

        /// <summary>
        /// GMM filter: rncId 3 checks requiredGSMNASMessages and any other value checks
        /// requiredWCDMANASMessages. A null list on the chosen side gives false rather than falling
        /// through to the other list.
        /// </summary>
        private bool IsUMTSNASMessageRequired(NASQueue.NASGMMMessages msgType, int rncID)
        {
            try
            {
                Trace.WriteLine("DLTestCaseSteps.LoggingSteps.MessageQLogger.IsUMTSNASMessageRequired{");
                if (rncID != 3 && requiredWCDMANASMessages != null)
                {
                    return requiredWCDMANASMessages.Contains(msgType);
                }
                if (rncID == 3 && requiredGSMNASMessages != null)
                {
                    return requiredGSMNASMessages.Contains(msgType);
                }
                return false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return false;
            }
            finally
            {
                Trace.WriteLine("}:DLTestCaseSteps.LoggingSteps.MessageQLogger.IsUMTSNASMessageRequired");
            }
        }

        private bool IsUMTSNASMMMessageRequired(NASQueue.NASMMMessages msgType, int rncID)
        {
            try
            {
                Trace.WriteLine("DLTestCaseSteps.LoggingSteps.MessageQLogger.IsUMTSNASMMMessageRequired{");
                // Equivalent to "rncId is not 3 and the list is not null"; rncId 3 therefore
                // always gives false.
                if ((rncID == 3 || requiredWCDMANASMMMessages == null) == false)
                {
                    return requiredWCDMANASMMMessages.Contains(msgType);
                }
                
                return false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return false;
            }
            finally
            {
                Trace.WriteLine("}:DLTestCaseSteps.LoggingSteps.MessageQLogger.IsUMTSNASMessageRequired");
            }
        }

        private bool IsUMTSNASCCMessageRequired(NASQueue.NASCCMessages msgType, int rncID)
        {
            try
            {
                Trace.WriteLine("DLTestCaseSteps.LoggingSteps.MessageQLogger.IsUMTSNASCCMessageRequired{");
                // Same shape as the MM check: true only for rncId other than 3 with a non-null CC
                // list that contains the type.
                if ((rncID == 3 || requiredWCDMANASCCMessages == null) == false)
                {
                    return requiredWCDMANASCCMessages.Contains(msgType);
                }
                return false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return false;
            }
            finally
            {
                Trace.WriteLine("}:DLTestCaseSteps.LoggingSteps.MessageQLogger.IsUMTSNASMessageRequired");
            }
        }

        private bool IsUMTSNASGPRSMessageRequired(NASQueue.NASGPRSSMMessages msgType, int rncID)
        {
            try
            {
                Trace.WriteLine("DLTestCaseSteps.LoggingSteps.MessageQLogger.IsUMTSNASGPRSMessageRequired{");
                // Same shape again, applied to the SM list.
                if ((rncID == 3 || requiredWCDMANASGPRSMessages == null) == false)
                {
                    return requiredWCDMANASGPRSMessages.Contains(msgType);
                }
                return false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return false;
            }
            finally
            {
                Trace.WriteLine("}:DLTestCaseSteps.LoggingSteps.MessageQLogger.IsUMTSNASMessageRequired");
            }
        }

        /// <summary>
        /// Private method to check if a LTE message is in logging scope or not
        /// </summary>
        /// <param name="msgType">LTE Message Type to be checked</param>
        /// <returns>Flag shows if LTE message is required for logging or not</returns>
        private bool IsLTEMessageRequired(string msgType, ref string fullTypeName)
        {
            try
            {
                Trace.WriteLine("DLTestCaseSteps.LoggingSteps.MessageQLogger.IsLTEMessageRequired{");
                // Walks the list in order and returns on the first entry whose name contains
                // msgType, ignoring case, or that is eAAMessageType_ALL_MESSAGE; fullTypeName
                // receives that entry's name. With ALL_MESSAGE listed first, every message is
                // reported under that name. An empty candidate matches the first entry, because
                // every string contains the empty string.
                if (m_RequiredLTERRCMessages != null)
                {
                    foreach (CeAirAccess.eAAMessageTypeEnum lteRRCMessageType in m_RequiredLTERRCMessages)
                    {
                        if ((lteRRCMessageType.ToString().ToLower().Contains(msgType.ToLower())) || 
                            (lteRRCMessageType == CeAirAccess.eAAMessageTypeEnum.eAAMessageType_ALL_MESSAGE))
                        {
                            fullTypeName = lteRRCMessageType.ToString();
                            Trace.WriteLine("[IsLTEMessageRequired] fullTypeName=" + fullTypeName.ToString());
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return false;
            }
            finally
            {
                Trace.WriteLine("}:DLTestCaseSteps.LoggingSteps.MessageQLogger.IsLTEMessageRequired");
            }
        }


        /// <summary>
        /// Private method to check if a CDMA message is in logging scope or not
        /// </summary>
        /// <param name="msgType">CDMA Message Type to be checked</param>
        /// <returns>Flag shows if CDMA message is required for logging or not</returns>
        private bool IsCDMAMessageRequired(string msgType, ref string fullTypeName)
        {
            try
            {
                Trace.WriteLine("DLTestCaseSteps.LoggingSteps.MessageQLogger.IsCDMAMessageRequired{");

                // msgType is the enum name of the popped message, so a listed entry matches when
                // its name equals or contains it, ignoring case. The first such entry in list
                // order supplies the logged name.
                if (requiredCDMAMessages != null)
                {
                    foreach (CeAirAccess.CDMAMessageEnum cdmaMessageType in requiredCDMAMessages)
                    {
                        if (cdmaMessageType.ToString().ToLower().Contains(msgType.ToLower()))
                        {
                            fullTypeName = cdmaMessageType.ToString();
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                Trace.WriteLine(ex.ToString());
                return false;
            }
            finally
            {
                Trace.WriteLine("}:DLTestCaseSteps.LoggingSteps.MessageQLogger.IsLTEMessageRequired");
            }
        }

        private bool IsGSMOTAMessageRequired(GSMOTAMessageConvertor.GSMOTAMessageType msgType)
        {
            // As with WCDMA, there is no null check; the method runs only under the GSM bit, which
            // was set while this list had entries.
            return requiredGSMOTAMessages.Contains(msgType);
        }
        /// <summary>
        /// Private method to store the message queue into a result file
        /// </summary>
        private void StoreMsgQ2File()
        {
            lock (syncRoot)
            {
                try
                {
                    Trace.WriteLine("DLTestCaseSteps.LoggingSteps.MessageQLogger.StoreMsgQ2File{");
                    Trace.WriteLine("\tMessageQ Updated Flag: " + isMessageQUpdated.ToString());
                    // Skips writing on passes that added nothing, so the file and the event change
                    // only when new entries arrived.
                    if (isMessageQUpdated)
                    {
                        // Sorts the whole list in place, using InternalMessage's comparison, each
                        // time the list is written.
                        SortingService.Service.BubbleSort<InternalMessage>(messageQ);
                        var serializedXml = XmlSerializerService.Service.Serialize(messageQ);

                        // Replaces the file's entire contents with the full list, not just the new
                        // entries. If serialization or writing throws, isMessageQUpdated stays
                        // true, so the next pass tries again with the larger list.
                        File.WriteAllText(fullResultPath, serializedXml);
                        isMessageQUpdated = false;

                        // Subscribers receive the path and the same XML text that was just
                        // written.
                        EventService.Service.FireEvent<MessageQLoggerResultUpdatedArgs>(this,
                            new MessageQLoggerResultUpdatedArgs(fullResultPath, serializedXml));
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine(ex.ToString());
                }
                finally
                {
                    Trace.WriteLine("}:DLTestCaseSteps.LoggingSteps.MessageQLogger.StoreMsgQ2File");
                }
            }
        }
        #endregion PrivateMethods

        #region PrivateProperties
        /// <summary>
        /// Bit values for msgQUsingState. Each source has its own bit so that several can be
        /// combined; for example, WCDMA RRC plus UMTS NAS is 0x0006.
        /// </summary>
        private enum MessageQType
        {
            LTE_RRC_MSG_Q =     0x0001,         // Flag to log LTE RRC message
            WCDMA_RRC_MSG_Q =   0x0002,         // Flag to log UMTS/WCDMA RRC message
            UMTS_NAS_MSG_Q =    0x0004,         // Flag to log UMTS NAS message
            GSM_OTA_MSG_Q =     0x0008,          // Flag to log GSM OTA message
            CDMA_OTA_MSG_Q =    0x0010          // Flag to log CDMA OTA message
        };

        /// <summary>
        /// Reset by StartLogging, then filled by the collectors and written in full by
        /// StoreMsgQ2File on the worker thread; it holds every entry of the current session.
        /// </summary>
        private List<InternalMessage> messageQ = new List<InternalMessage>();

        /// <summary>
        /// Lock object guarding messageQ and isMessageQUpdated.
        /// </summary>
        private object syncRoot = new object();
        /// <summary>
        /// Set by any collector that adds an entry, and cleared only after a successful write.
        /// </summary>
        private bool isMessageQUpdated = false;
        /// <summary>
        /// Subscriber name passed to every StartLogging, StopLogging, Count and Dequeue call on the
        /// three DLSMain queues.
        /// </summary>
        private string UTS_SUBSCRIBER_NAME = "DAM_MESSAGE_Q_LOGGER";
        /// <summary>
        /// Milliseconds the worker sleeps between passes.
        /// </summary>
        private int processInterval = 5000;
        /// <summary>
        /// 24-hour clock with millisecond precision, used for every timestamp placed in messageQ.
        /// </summary>
        private string TIMESTAMP_FORMAT_STR = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// Starts true, so the first StartLogging creates the worker and a StopLogging before any
        /// start returns at once.
        /// </summary>
        private bool isLoggingStopped = true;

        private LoggingQuery loggingQuery = null;
        // Interface to Message Q Operators
        private DevelopmentLibraryServices.SS.UMTS.WCDMA.RRCSignalingQueue WCDMARRCMsgQ;
        private DevelopmentLibraryServices.SS.UMTS.NAS.NASQueue UMTSNASMsgQ;
        private DevelopmentLibraryServices.SS.UMTS.GSM.GeranRRQueue GSMOTAMsgQ;
        /// <summary>
        /// The CeAirAccess instrument set by Init; it is the source of both LTE and CDMA messages,
        /// so both bits depend on it.
        /// </summary>
        private CeAirAccess eAAMsgQOperator;
        //Required Message Types
        private List<CeAirAccess.eAAMessageTypeEnum> m_RequiredLTERRCMessages;
        private List<NASQueue.NASGMMMessages> requiredWCDMANASMessages;
        private List<NASQueue.NASGMMMessages> requiredGSMNASMessages;
        private List<NASQueue.NASGPRSSMMessages> requiredWCDMANASGPRSMessages;
        private List<NASQueue.NASCCMessages> requiredWCDMANASCCMessages;
        private List<NASQueue.NASMMMessages> requiredWCDMANASMMMessages;
        private List<WCDMARRCMessageConvertor.WCDMARRCMessageType> requiredWCDMARRCMessages;
        private List<GSMOTAMessageConvertor.GSMOTAMessageType> requiredGSMOTAMessages;
        private List<CeAirAccess.CDMAMessageEnum> requiredCDMAMessages;

        string resultFolderPath;
        string reslutFileName;
        DevelopmentLibraryServices.DLSMain DLSObj;
        string fullResultPath;
        /// <summary>
        /// A combination of MessageQType bits. Zero means the worker polls no source, and the
        /// result file holds only the reference entry written by StartLogging.
        /// </summary>
        MessageQType msgQUsingState = 0;

        /// <summary>
        /// Created by StartLogging and joined by StopLogging.
        /// </summary>
        Thread mainProcessThread;


        #endregion PrivateProperties
    }
}
