/*
 * Searches the network emulator's result queue for a logged SIP message with a chosen method and
 * direction, and exposes the matching record's transport, MTU size, addresses, ports, timestamp
 * and instance details as read-only properties. A caller sets the search properties (method,
 * direction, search criterion and optionally a queue position) and calls Query. Query first moves
 * the queue pointer if the position was changed, then uses the criterion to find a starting SIP
 * result and steps forward through the queue until a record matches. The outcome is held in
 * Synced, which drives Error, and the queue position is written back so that repeated FindNext
 * queries continue past the last match.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Drawing;
using DevelopmentLibraryServices.Instruments;
using System.Xml.Serialization;
using SSS = DevelopmentLibraryServices.SS.Network;
using DevelopmentLibraryServices.SS.LTE;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.Network
{
    public class GetSIPMessageDetails : BaseGetSIPMessage
    {
        /// <summary>
        /// Chooses how Query picks its first candidate; whatever the choice, later candidates are
        /// reached by stepping forward with FindNext.
        /// </summary>
        public enum SearchCriterionEnum
        {
            FindFirst = 0,
            FindNext = 1,
            FindLast = 2,
        }

        /// <summary>
        /// This field is not serialized. Query reaches the emulator instrument through it, so it
        /// must point at a live instance.
        /// </summary>
        [NonSerialized]
        internal Network NetworkRef;       // Network Event Instance

        #region Private properties

        private string m_TimeStamp  = null;                 //TimeStamp
        private Boolean m_ResultPassed = false;             //ResultPassed
        private String m_TransportType = "";                //TransportType
        private Int32 m_MTUSize = 0;                        //MTUSize
        private Int32 m_timeOut = 0;                        //Timeout value
        private String m_InviteMessage = "";                //INVITE Message
        private String m_SIPContent = "";                   //SIP Message
        private String m_SIPServAddr = "";                  //SIP Server Address
        private String m_SIPClientAddr = "";                //SIP Client Address
        private Int32 m_SIPServPort = 0;                    //SIP Server Port
        private Int32 m_SIPClientPort = 0;                  //SIP Client Port
        /// <summary>
        /// Holds the queue index of the last examined or matched record. Query reads it for
        /// FindNext and overwrites it from the queue after a match.
        /// </summary>
        private uint m_ResultQPosition = 0;                 //Result Queue position
        /// <summary>
        /// Lets Query push a caller-set position to the queue once; Query clears it right after the
        /// push.
        /// </summary>
        private bool m_ResultQPosition_IsDirty = false;     //Set if the user changed the queue pointer
        private SIPMessageDefinition.MessageDirection m_direction = SIPMessageDefinition.MessageDirection.DownLink;
        private Int32 m_instanceId = 0;                     //GetSIPMessageDetails InstanceId
        private Int32 m_serverNum = 1;                      //GetSIPMessageDetails ServerNumber
        private SIPMessageDefinition.Method m_Method = SIPMessageDefinition.Method.REGISTER;
        private SearchCriterionEnum m_Search = SearchCriterionEnum.FindNext;
        private String m_ResQSubscriber = LTEDefinition.ResQSubscriber;

        #endregion

        #region Public properties

        /// <summary>
        /// Setting this, even to the current value, makes the next Query move the queue pointer
        /// before searching. A position of 0 makes Query start with FindFirst whatever
        /// SearchCriterion says.
        /// </summary>
        [Description("Get/set the query position of the result Queue")]
        [Category("Query Search Properties")]
        public uint QueryPosition
        {
            get { return m_ResultQPosition; }
            set
            {
                m_ResultQPosition = value;
                m_ResultQPosition_IsDirty = true;
            }
        }

        /*******************************
        * Server Address
        * Type: String
        * Get
        */
        [Category("Query Return (Read-only) Properties")]
        [Description("Server Address Get")]
        public String ServerAddress
        {
            get { return m_SIPServAddr; }
        }

        /*******************************
        * Client Address
        * Type: String
        * Get
        */
        [Description("Client Address Get")]
        [Category("Query Return (Read-only) Properties")]
        public String ClientAddress
        {
            get { return m_SIPClientAddr; }
        }

        /*******************************
        * Server Port
        * Type: Int32
        * Get
        */
        [Category("Query Return (Read-only) Properties")]
        [Description("Server port Get")]
        public Int32 ServerPort
        {
            get { return m_SIPServPort; }
        }

        /*******************************
        * Client Port
        * Type: Int32
        * Get
        */
        [Category("Query Return (Read-only) Properties")]
        [Description("Client port Get")]
        public Int32 ClientPort
        {
            get { return m_SIPClientPort; }
        }

        /*******************************
        * Read-only
        * Type: Boolean
        * Get
        */
        public override Boolean Error
        {
            // True whenever the last Query did not match, including before any Query has run and
            // after a Query that threw.
            get { return !this.Synced; }
        }

        /*******************************
        * Read-only
        * Type: Date & Time
        * Get TimeStamp property
        */
        [Category("Query Return (Read-only) Properties")]
        [Description("Result TimeStamp as DateTime")]
        public override DateTime TimeStamp
        {
            // Parses the stored string on every read. DateTime.Parse throws ArgumentNullException
            // while the stored value is still null, as it is after InitializeVars.
            get { return DateTime.Parse(m_TimeStamp); }
        }

        [Description("Result TimeStamp as String")]
        [Category("Query Return (Read-only) Properties")]
        public override string TimeStampAsString
        {
            get { return m_TimeStamp; }
        }

        /*******************************
        * Read-only
        * Type: Boolean
        * Get
        */
        [Category("Query Return (Read-only) Properties")]
        [Description("Returns True if the SIP transport and size checking passed, else returns False")]
        public Boolean ResultPassed
        {
            get { return m_ResultPassed; }
        }

        /*******************************
        * Read-only
        * Type: String
        * Get
        */
        [Category("Query Return (Read-only) Properties")]
        [Description("Returns Transport Type")]
        public String TransportType
        {
            get { return m_TransportType; }
        }

        /*******************************
        * Read-only
        * Type: Integer
        * Get
        */
        [Description("Returns MTU Size")]
        [Category("Query Return (Read-only) Properties")]
        public Int32 MTUSize
        {
            get { return m_MTUSize; }
        }

        /// <summary>
        /// A record matches only when the direction code the results queue returns for it equals
        /// this enum's integer value.
        /// </summary>
        public SIPMessageDefinition.MessageDirection Direction
        {
            get { return m_direction; }
            set
            {
                m_direction = value;
            }

        }

        public Int32 InstanceID
        {
            get { return m_instanceId; }
        }

        public Int32 ServerNum
        {
            get { return m_serverNum; }
            // The value is passed by reference to the results queue, so each examined record
            // overwrites what is set here.
            set
            {
                m_serverNum = value;
            }
        }

        [Description("Get/set the subsciber of LTE DLS Result Queue")]
        [Category("Query Search Properties")]
        public string ResQSubscriber
        {
            get { return m_ResQSubscriber; }
            set
            {
                m_ResQSubscriber = value;
            }
        }

        [Description("Determines search method (how to navigate through the queue)")]
        [Category("Query Search Properties")]
        public SearchCriterionEnum SearchCriterion
        {
            get { return m_Search; }
            set { m_Search = value; }
        }


        [Category("Conditions")]
        [Description("Method Type of SIP message")]
        public SIPMessageDefinition.Method Method
        {
            get { return m_Method; }
            set { m_Method = value; }
        }

        #endregion

        public GetSIPMessageDetails(Network instance)
            : base(instance)
        {
            NetworkRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Resets every search and result field. All read-only properties hold these defaults until
        /// a Query writes them, and LTEDefinition.ResQSubscriber supplies the default subscriber.
        /// </summary>
        protected override void InitializeVars()
        {
            Synced = false;                        //SIP Result
            m_TimeStamp = null;
            m_ResultPassed = false;
            m_TransportType = "";
            m_MTUSize = 0;
            m_SIPContent = "";
            m_ResultQPosition = 0;
            m_instanceId = 0;
            m_serverNum = 1;
            m_SIPServAddr = "";
            m_SIPClientAddr = "";
            m_SIPClientPort = 0;
            m_timeOut = 60;
            m_SIPServPort = 0;
            m_InviteMessage = "INVITE"; //define invite message
            m_direction = SIPMessageDefinition.MessageDirection.DownLink;
            m_Search = SearchCriterionEnum.FindNext;
            m_ResultQPosition_IsDirty = false;
            m_ResQSubscriber = LTEDefinition.ResQSubscriber;
            m_Method = SIPMessageDefinition.Method.REGISTER;
        }

        /*******************************
        * Public function 
        * Return:       DLSResultEnum
        */
        public override DLSResultEnum Query()
        {
            // Synced and m_ResultPassed are cleared before any instrument access, so a Query that
            // fails or throws reports Error.
            Boolean found = false;
            // The current ports go to the results queue as strings by reference and are parsed
            // back into the integer fields only after a match.
            string smSipServPort = m_SIPServPort.ToString();
            string smSipClientPort = m_SIPClientPort.ToString();
            CeAirAccess.eAAResultEnum eAAResultEnum_SIPMsg = CeAirAccess.eAAResultEnum.eAAResult_SIPMessageAvailable;
            this.Synced = false;
            m_ResultPassed = false;
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            String smMsgType = "";
            // Receives the raw SIP message text; only its first few characters, as many as the
            // method name has, are examined.
            char[] msgBuffer = new char[65536];
            DLSMain.InstrumentAPITrace("GetSIPMessageDetails.Query()", this.m_ResultQPosition_IsDirty);

            try
            {
                CeAirAccess eAADLSObject = (CeAirAccess)NetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI l_eAAObject = (eAirAccessAPI)eAADLSObject.m_eAAObj;
                // Applies a caller-set position before searching, so FindNext continues from that
                // index.
                if (m_ResultQPosition_IsDirty)
                {
                    DLSLogging.Trace("GetSIPMessageDetails API Query(), change sipQuery position to  :", m_ResultQPosition);
                    eAADLSObject.SetCurrentPositionInResultQ(this.m_ResultQPosition);
                    m_ResultQPosition_IsDirty = false;
                }

                // While the common LTE queue is running no search happens at all, so Query returns
                // DLS_ERROR with Synced false.
                if (!eAADLSObject.IsLTECommonQueueStarted)
                {
                    // A zero position means no earlier result is known, so the search starts again
                    // from the first SIP result even when FindNext or FindLast was requested.
                    if ((m_ResultQPosition == 0) || (this.m_Search == SearchCriterionEnum.FindFirst))
                    {
                        DLSLogging.Trace("eAADLSObject.FindFirstResultFromQ:", eAAResultEnum_SIPMsg);
                        found = eAADLSObject.FindFirstResultFromQ(eAAResultEnum_SIPMsg, out this.m_ResultQPosition);
                    }
                    else if (this.m_Search == SearchCriterionEnum.FindNext)
                    {
                        DLSLogging.Trace("eAADLSObject.FindNextResultFromQ:", eAAResultEnum_SIPMsg, m_ResultQPosition);
                        // FindNext advances from the stored position. After a previous match that
                        // position is the matched record, so repeating Query finds the following
                        // match.
                        found = eAADLSObject.FindNextResultFromQ(eAAResultEnum_SIPMsg, ref this.m_ResultQPosition);
                    }
                    else if (this.m_Search == SearchCriterionEnum.FindLast)
                    {
                        DLSLogging.Trace("eAADLSObject.FindLastResultFromQ:", eAAResultEnum_SIPMsg, m_ResultQPosition);
                        found = eAADLSObject.FindLastResultFromQ(eAAResultEnum_SIPMsg, out this.m_ResultQPosition);
                    }

                    if (found)
                    {
                        bool isTargtFound = false;
                        // Examines the record at the current queue position, then steps to the
                        // next SIP result until one matches or the queue runs out.
                        while (!isTargtFound)
                        {
                            // Receives the record's direction code. The other fields passed by
                            // reference are overwritten for every record examined, so after a
                            // failed search they may hold the last non-matching record's values.
                            int value = 0;
                            // get SIP Message details from results logger
                            l_eAAObject.ResultsQ.GetSIPMessageDetails(ref m_MTUSize, ref value, ref msgBuffer, ref m_TimeStamp, ref m_instanceId, ref m_serverNum, ref m_TransportType, ref m_SIPServAddr, ref m_SIPClientAddr, ref smSipServPort, ref smSipClientPort);

                            // Matching is a prefix test. With Method REGISTER, the first 8
                            // characters of the buffer must read exactly REGISTER, so a message
                            // starting "REGISTER sip:" matches and one starting "INVITE" does not.
                            // String.Compare here is case-sensitive.
                            string methodType = this.m_Method.ToString();
                            int size = methodType.Length;
                            string retMsgType = String.Empty;
                            int ver;
                            for (ver = 0; ver < size; ver++)
                            {
                                retMsgType += msgBuffer[ver];
                            }
                            if ((String.Compare(retMsgType, methodType) == 0) && ((int)this.m_direction == value))
                            {
                                // Found
                                isTargtFound = true;
                                m_SIPContent = smMsgType;
                            }
                            else
                            {
                                // Find the next result
                                if (!eAADLSObject.FindNextResultFromQ(eAAResultEnum_SIPMsg, ref this.m_ResultQPosition))
                                {
                                    // No further SIP result exists, so the loop ends with
                                    // isTargtFound false and Query returns DLS_ERROR.
                                    break;
                                }
                            }
                        }

                        if (isTargtFound)
                        {
                            // int.Parse throws on a non-numeric port string, and the catch below
                            // wraps that in DLSException.
                            m_SIPServPort = int.Parse(smSipServPort);
                            m_SIPClientPort = int.Parse(smSipClientPort);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetSIPMessageDetails.BufferSize: ", m_MTUSize);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetSIPMessageDetails.TransportType: ", m_TransportType);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetSIPMessageDetails.Direction: ", m_direction);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetSIPMessageDetails.InstanceId:", m_instanceId);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetSIPMessageDetails.ServerNumber:", m_serverNum);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetSIPMessageDetails.ServerAddress:", m_SIPServAddr);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetSIPMessageDetails.ClientAddress:", m_SIPClientAddr);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetSIPMessageDetails.Serverport:", m_SIPServPort);
                            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "GetSIPMessageDetails.ClientPort:", m_SIPClientPort);

                            this.Synced = true;
                            m_ResultPassed = true;
                            // Reads back the queue's position for the matched record, so the next
                            // FindNext Query resumes after it.
                            eAADLSObject.GetCurrentPositionInResultQ(out this.m_ResultQPosition);
                            DLSLogging.Trace("GetSIPMessageDetails API found and passed the target message, get result position is  :", this.m_ResultQPosition);
                            Result = DLSResultEnum.DLS_SUCCESS;
                        }
                    }
                }
                else
                {
                    // Only a trace is written on this branch; the result stays DLS_ERROR.
                    DLSLogging.Trace("GetSIPMessageDetails Code to be added for else of !eAADLSObject.IsLTECommonQueueStarted");
                }
            }
            catch (Exception e)
            {
                // Every failure, including queue and parsing errors, reaches the caller as a
                // DLSException wrapping the original exception, with Synced left false.
                throw new DLSException(e);
            }
            // The result is DLS_SUCCESS only when a record with the requested method and direction
            // was found.
            return Result;
        }
    }
}
