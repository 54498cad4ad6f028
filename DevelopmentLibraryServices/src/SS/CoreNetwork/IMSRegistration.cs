/*
 * Finds a SIP REGISTER and its matching 200 OK among the SIP message results captured by the E2010
 * network emulator, and exposes both texts, their direction and the REGISTER time stamp. Query
 * reads results either directly from the instrument or, once the instrument's LTE common queue is
 * started, from that shared queue under a subscriber name. In both cases it first scans forward
 * for a REGISTER, then restarts at the first entry and scans for a 200 OK that is not older than
 * the REGISTER. A second class toggles one boolean on the emulator API, writing it only when it
 * changed since the last Commit.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS.LTE;



namespace DevelopmentLibraryServices.SS.CoreNetwork
{
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class IMSRegistration : BaseQueryStep
    {

        /// <summary>
        /// Query dereferences this on every call; being NonSerialized it comes back null after
        /// deserialization, so a deserialized step must have it reassigned before Query runs.
        /// </summary>
        [NonSerialized]
        internal CoreNetwork coreNetworkRef = null;

        /// <summary>
        /// Raw time stamp text from the last result read; after a REGISTER is found it holds that
        /// REGISTER's stamp, which the 200 OK scan compares against.
        /// </summary>
        private string m_TimeStamp;
        private string m_Description;

        /// <summary>
        /// Match strings set by InitializeVars: the REGISTER text is compared with a message's
        /// first eight characters, and the 200 OK text is searched anywhere in the message.
        /// </summary>
        private string m_SIPRegister;
        private string m_SIP200OK;

        /// <summary>
        /// Captured message texts start empty and are not cleared by Query, so after a failed call
        /// they keep any earlier match, and the REGISTER text can be set even when no 200 OK was
        /// found.
        /// </summary>
        private string m_RegisterMessage;
        private string m_200OKMessage;

        /// <summary>
        /// Overwritten by every SIP detail read, including during the 200 OK scan, so after Query
        /// it holds the direction of the last message examined, not of the REGISTER.
        /// </summary>
        private int m_direction;

        /// <summary>
        /// Only the shared-queue path uses this subscriber name; it defaults to
        /// LTEDefinition.ResQSubscriber.
        /// </summary>
        private string m_resQSubscriber;

        [Description("Get/set the subscriber of Result Queue")]
        [Category("Options")]
        public string ResQSubscriber
        {
            get { return m_resQSubscriber; }
            set { m_resQSubscriber = value; }
        }

        public string Description
        {
            get
            {
                return m_Description;
            }
        }


        /// <summary>
        /// Error simply mirrors the sync flag filled in by the last result read.
        /// </summary>
        public override bool Error
        {
            get
            {
                return !Synced;
            }
        }

        public IMSRegistration(CoreNetwork instance)
        {
            coreNetworkRef = instance;
            //retrieve configured data members from the reference object.
            InitializeVars();

        }

        public override DateTime TimeStamp
        {
            get
            {
                // DateTime.Parse throws on the null stamp left by InitializeVars, so this is only
                // usable after Query has read at least one result.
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


        public string RegistrationMessage
        {
            get
            {
                return m_RegisterMessage;
            }
            set
            {
                m_RegisterMessage = value;
            }
        }

        public string Registration200OKMessage
        {
            get
            {
                return m_200OKMessage;
            }
            set
            {
                m_200OKMessage = value;
            }
        }


        public int Direction
        {
            get
            {
                return m_direction;
            }
            set
            {
                m_direction = value;
            }
        }

        /// <summary>
        /// Called once from the constructor; a sync time-out of 0 is what Query later passes to
        /// GetResults.
        /// </summary>
        protected override void InitializeVars()
        {
            m_TimeStamp = null;
            m_Description = null;
            Synced = false;
            m_SyncTimeOut = 0;
            m_SIPRegister = "REGISTER";
            m_SIP200OK = "200 OK";
            m_RegisterMessage = "";
            m_200OKMessage = "";
            m_direction = 0;
            m_resQSubscriber = LTEDefinition.ResQSubscriber;
            
        }


        public override DLSResultEnum Query()
        {
            string info = "";
            DLSResultEnum querResult = DLSResultEnum.DLS_ERROR;
            // In the shared-queue path the buffer is converted whole with new string(...), so the
            // resulting text keeps its full length, including any characters past msgLength.
            char[] msgContent = new char[65536];
            int msgLength = 0;
          
            try
            {
                // The emulator instrument is looked up on the selected platform and cast; both
                // query paths work through this object.
                CeAirAccess e2010Sim = (CeAirAccess)coreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI eAA = e2010Sim.m_eAAObj;


                // Reads straight from the instrument when the LTE common queue is not running;
                // otherwise the else branch reads the shared queue.
                if (e2010Sim.IsLTECommonQueueStarted == false)
                {
                    e2010Sim.GetResults(eAirAccessInterfaces.eAAResultEnum.eAAResult_SIPMessageAvailable,
                                        m_SyncTimeOut,
                                        ref m_TimeStamp,
                                        ref m_Description,
                                        ref Synced);
                    // The scan runs only when GetResults reported a synced SIP result; otherwise
                    // the result stays DLS_ERROR.
                    if (Synced)
                    {
                        bool findRegisterMsg = false;
                        // Each pass reads the details of the current SIP result; the loop ends on
                        // a REGISTER with direction 0 or when FindNextResultFromQ finds no further
                        // entry.
                        while (!findRegisterMsg)
                        {
                            e2010Sim.GetSIPMessageDetails(ref msgLength, ref m_direction, ref msgContent);
                            info = new string(msgContent, 0, msgLength);
                            
                            // Eight characters is exactly the length of "REGISTER", so this is a
                            // prefix test against the start line.
                            string tmpContent = info.Substring(0, 8);
                            if (string.Compare(tmpContent, m_SIPRegister) == 0 && m_direction == 0)
                            {
                                findRegisterMsg = true;
                                m_RegisterMessage = info;                             
                            }
                            else
                            {
                                if (!e2010Sim.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable))
                                {
                                    break;
                                }
                                else
                                {
                                    // Reloading the stamp here means m_TimeStamp ends up as the
                                    // stamp of the entry where the REGISTER is found.
                                    e2010Sim.GetTestResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable,
                                                                out m_TimeStamp,
                                                                out m_Description,
                                                                out Synced);
                                }

                            }
                        }

                        if (findRegisterMsg)
                        {
                            bool queryResult = false;
                            string tmpStamp = "";
                            string tmpDesc = "";
                            // The same flag is reused to mean that the 200 OK was found.
                            findRegisterMsg = false;

                            // Fetching again into temporaries restarts from a fresh result while
                            // keeping m_TimeStamp as the REGISTER's stamp for the comparison
                            // below.
                            e2010Sim.GetResults(eAirAccessInterfaces.eAAResultEnum.eAAResult_SIPMessageAvailable,
                                                m_SyncTimeOut,
                                                ref tmpStamp,
                                                ref tmpDesc,
                                                ref queryResult);
                            if (queryResult)
                            {
                                //Get matched 200 OK Message for REGISTER message
                                while (!findRegisterMsg)
                                {
                                    // Entries older than the REGISTER are skipped without reading
                                    // their details; for example, an entry stamped one second
                                    // before the REGISTER just advances the queue.
                                    if (DateTime.Parse(tmpStamp) >= DateTime.Parse(m_TimeStamp))
                                    {
                                        e2010Sim.GetSIPMessageDetails(ref msgLength, ref m_direction, ref msgContent);
                                        info = new string(msgContent, 0, msgLength);

                                        // A reply matches when its text contains "200 OK", its
                                        // CSeq line names REGISTER, and its direction is non-zero,
                                        // the opposite of the REGISTER's direction 0.
                                        if ((info.Contains(m_SIP200OK)) &&
                                            VerifySipCSeqMethod(info, m_SIPRegister) &&
                                            (m_direction != 0))
                                        {
                                            findRegisterMsg = true;
                                            m_200OKMessage = info;
                                        }
                                    }

                                    if (findRegisterMsg == false)
                                    {
                                        if (!e2010Sim.FindNextResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable))
                                        {
                                            break;
                                        }

                                        e2010Sim.GetTestResultFromQ(CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable,
                                                                    out tmpStamp,
                                                                    out tmpDesc,
                                                                    out queryResult);
                                    }
                                }
                            }

                            // Success needs both messages; a REGISTER without a matching 200 OK
                            // still returns DLS_ERROR.
                            if (findRegisterMsg)
                                querResult = DLSResultEnum.DLS_SUCCESS;

                        }

                    }
                }
                else
                {
                    bool resultFound = false;
                    DLSLogging.Trace("DLS Result Queue: GetResults","Result_SIPMessageAvailable");

                    CLTEEventResultQueue m_LTEEventsQueue = e2010Sim.LTEEventQueue;
                    // If the subscriber has not configured SIP results in the queue, Query returns
                    // DLS_ERROR without reading anything.
                    if (m_LTEEventsQueue.ResultTypeConfiged(m_resQSubscriber,
                                                            ResultEnum.Result_SIPMessageAvailable) == false)
                    {
                        DLSLogging.Trace("Warning:Not configure Result_SIPMessageAvailable result type in the queue");
                        querResult = DLSResultEnum.DLS_ERROR;
                        return querResult;
                    }

                    int resultIndex = 0;

                    DLSLogging.Trace("ResultQ.GetResultFromQ, " + m_resQSubscriber + "," + m_resQSubscriber);
                    // Index 0 with SearchOrderEnum.FIRST starts the REGISTER scan at the first SIP
                    // result held for this subscriber.
                    resultFound = m_LTEEventsQueue.GetResultFromQ(
                                                          m_resQSubscriber,
                                                          ResultEnum.Result_SIPMessageAvailable,
                                                          resultIndex,
                                                          out m_TimeStamp,
                                                          out m_Description,
                                                          out Synced,
                                                          SearchOrderEnum.FIRST
                                                         );
                   

                    // Unlike the direct path, this scan needs both a found entry and a synced
                    // result.
                    if (Synced && resultFound)
                    {
                        bool findRegisterMsg = false;
                        while (!findRegisterMsg)
                        {
                            m_LTEEventsQueue.GetSIPMessageDetailsFromQ(m_resQSubscriber,
                                                             out m_direction,
                                                             out msgLength,
                                                             out msgContent);
                            info = new string(msgContent);

                            DLSLogging.Trace(m_direction.ToString());
                            DLSLogging.Trace(msgLength.ToString());
                            DLSLogging.Trace(msgContent.ToString());
                            DLSLogging.Trace("m_direction" + m_direction);

                            // Same eight-character REGISTER test as the direct path, applied to
                            // the full-buffer text.
                            string tmpInfo = info.Substring(0, 8);
                            DLSLogging.Trace("msgContent.Substring(0, 8)" + tmpInfo);

                            if (string.Compare(tmpInfo, m_SIPRegister) == 0 && m_direction == 0)
                            {
                                DLSLogging.Trace("Find REGISTER");
                                findRegisterMsg = true;
                                m_RegisterMessage = info;
                            }
                            else
                            {

                                if (!m_LTEEventsQueue.FindNextResultFromQ(m_resQSubscriber, ResultEnum.Result_SIPMessageAvailable))
                                {
                                    break;
                                }

                                // As in the direct path, this refreshes m_TimeStamp so it ends on
                                // the REGISTER's entry.
                                m_LTEEventsQueue.GetTestResult(m_resQSubscriber,                                                              
                                                             ResultEnum.Result_SIPMessageAvailable,
                                                             out m_TimeStamp,
                                                             out m_Description,
                                                             out Synced);
                            }
                        }

                        if (findRegisterMsg)
                        {
                            // Starting to parse 200 Oks.

                            bool queryResult = false;
                            string tmpStamp = "";
                            string tmpDesc = "";
                            // The 200 OK scan restarts at the first queue entry, reading stamps
                            // into temporaries so the REGISTER stamp is kept.
                            findRegisterMsg = false;

                            int resIndex = 0;

                            DLSLogging.Trace("ResultQ.GetResultFromQ, " + m_resQSubscriber + "," + m_resQSubscriber);
                            resultFound = m_LTEEventsQueue.GetResultFromQ(
                                                                  m_resQSubscriber,
                                                                  ResultEnum.Result_SIPMessageAvailable,
                                                                  resIndex,
                                                                  out tmpStamp,
                                                                  out tmpDesc,
                                                                  out queryResult,
                                                                  SearchOrderEnum.FIRST
                                                                );

                            if (queryResult && resultFound)
                            {
                                //Get matched 200 OK Message for REGISTER message
                                while (!findRegisterMsg)
                                {
                                    // Skips queue entries stamped earlier than the REGISTER,
                                    // exactly as the direct path does.
                                    if (DateTime.Parse(tmpStamp) >= DateTime.Parse(m_TimeStamp))
                                    {
                                        m_LTEEventsQueue.GetSIPMessageDetailsFromQ(m_resQSubscriber, out m_direction, out msgLength, out msgContent);
                                        info = new string(msgContent);
                                      
                                        DLSLogging.Trace("xrm m_SIP200OK=", m_SIP200OK);
                                        DLSLogging.Trace("xrm msgContent=", info);
                                        DLSLogging.Trace("xrm m_direction=", m_direction);
                                        DLSLogging.Trace("xrm msgContent.Contains(m_SIP200OK) ", info.Contains(m_SIP200OK));
                                        DLSLogging.Trace("xrm VerifySipCSeqMethod(msgContent, m_SIPRegister", VerifySipCSeqMethod(info, m_SIPRegister));

                                        // Same three conditions as the direct path: contains "200
                                        // OK", CSeq names REGISTER, non-zero direction.
                                        if ((info.Contains(m_SIP200OK))
                                            && (VerifySipCSeqMethod(info, m_SIPRegister))
                                            && (m_direction != 0))
                                        {
                                            DLSLogging.Trace("find 200OK");
                                            findRegisterMsg = true;
                                            m_200OKMessage = info;
                                        }

                                    }

                                    if (findRegisterMsg == false)
                                    {
                                        // Running out of entries leaves the flag false, so the
                                        // call returns DLS_ERROR even though m_RegisterMessage was
                                        // already set.
                                        if (!m_LTEEventsQueue.FindNextResultFromQ(m_resQSubscriber, ResultEnum.Result_SIPMessageAvailable))
                                        {
                                            break;
                                        }
                                        
                                        m_LTEEventsQueue.GetTestResult(m_resQSubscriber, ResultEnum.Result_SIPMessageAvailable, out tmpStamp, out tmpDesc, out queryResult);
                                    }
                                }

                            }
                            if (findRegisterMsg)
                            {
                                DLSLogging.Trace("find REGISTER and 200OK");
                               
                                querResult = DLSResultEnum.DLS_SUCCESS;
                            }

                        }
                    }
                }

            }
            catch (Exception e)
            {
                // Any failure, including a parse of a bad stamp or a message shorter than eight
                // characters, is rethrown as a plain Exception carrying only the original message
                // text.
                string s = "Error occurred during IMSRegistration query : " + e.Message.ToString();
                throw new Exception(s);
            }

            return querResult;
        }


        /// <summary>
        /// Returns true when the line starting at the first "CSeq:" contains the method name; for
        /// "...\r\nCSeq: 1 REGISTER\r\nTo: ..." the first piece after splitting is "CSeq: 1
        /// REGISTER", which contains "REGISTER".
        /// </summary>
        private bool VerifySipCSeqMethod(string msg, string method)
        {
            bool bRet = false;
            // Splitting on carriage return and line feed with empty entries removed leaves the
            // CSeq header line itself as the first piece.
            char[] start = new char[2] { (char)0x0d,(char)0x0a};
            int idx = msg.IndexOf("CSeq:");
            if (idx >= 0)
            {
                
                string sValue = msg.Substring(idx);
                string[] result = sValue.Split(start,StringSplitOptions.RemoveEmptyEntries);

                // The test is a case-sensitive substring match, so any CSeq number is accepted; a
                // message without "CSeq:" returns false.
                if (result.Length > 0 && result[0].Contains(method))
                    bRet = true;
            }
            return bRet;
        }

    }

    // A wrapper class to setup a public clas interface to the IMSRegistration class
    [Serializable]
    // Summary: Make it visible for COM and Automation
    [System.Runtime.InteropServices.ComVisible(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class GetIMSRegistrationMessage : IMSRegistration
    {
        /// <summary>
        /// The base constructor already stores the reference and runs InitializeVars; this
        /// assignment sets the same value again.
        /// </summary>
        public GetIMSRegistrationMessage(CoreNetwork instance)
            : base(instance)
        {
            // Needed for the serialization procedure
            coreNetworkRef = instance;
        }
    }



    /// <summary>
    /// Holds one boolean for the emulator and pushes it in Commit only when it was set since the
    /// last push.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [Browsable(false)]
    public class Configure6thPDNFlagForE911 : BaseConfigurationStep
    {

        [NonSerialized]
        internal CoreNetwork CNRef = null;

        private bool m_E911PDNFlag;
        /// <summary>
        /// Set by the property setter and by the constructor, cleared by Commit once the value is
        /// written.
        /// </summary>
        private bool m_E911PDNFalg_IsDirty;

        [System.ComponentModel.Description("Set/Get the 6th E911 PDN Enable flag")]
        [System.ComponentModel.Category("Misc")]
        public bool E911PDNflag
        {
            get
            {
                return m_E911PDNFlag;
            }
            set
            {
                m_E911PDNFlag = value;
                m_E911PDNFalg_IsDirty = true;
            }
        }


        /// <summary>
        /// Starting dirty means the first Commit always writes the flag, false unless the property
        /// was set.
        /// </summary>
        public Configure6thPDNFlagForE911(CoreNetwork instance)
        {
            // Needed for the serialization procedure
            CNRef = instance;
            m_E911PDNFlag = false;
            m_E911PDNFalg_IsDirty = true;

        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum commitresult = DLSResultEnum.DLS_ERROR;
            try
            {
                CeAirAccess e2010Sim = (CeAirAccess)CNRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI eAA = e2010Sim.m_eAAObj;
                // When nothing changed since the last Commit the instrument is not touched, yet
                // the result is still DLS_SUCCESS.
                if (m_E911PDNFalg_IsDirty)
                {
                    DLSMain.InstrumentAPITrace("eAAObj.E911_6PDNflag =" + m_E911PDNFlag.ToString());
                    m_E911PDNFalg_IsDirty = false;
                    eAA.E911_6PDNflag = m_E911PDNFlag;

                }
                commitresult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                DLSLogging.Trace("Configure6thPDNFlagForE911's exception:" + e.ToString());
                // The exception is traced in full and then rethrown wrapped in a DLSException.
                throw new DLSException(e);
            }
            return commitresult;
        }
    }

}
