/*
 * Holds the conditions a SIP query step matches on (server number, direction, method, target type,
 * header, value) and, once a message has been found, applies the extra test chosen by the target
 * type through CheckSIPMessageHeader. Each check builds a fresh SIPQuery with GetSIPQuery, which
 * reads either the instrument's eAirAccess queue or the DLS LTE event result queue, depending on
 * IsEventResultQueueUsed. The query checks return their text, timestamp and instance id through
 * ref fields kept on this object. GetSIPMessageList calls CheckSIPMessageHeader right after
 * FindAnySIPMessageOfListInQueue succeeds and copies Header and Value when it returns DLS_SUCCESS.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.Network
{
    /// <summary>
    /// Defines a SIP Message
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    public class SIPMessage
    {
        /// <summary>
        /// Possible query target types
        /// </summary>
        public enum tagTargetType
        {
            /// <summary>
            /// SIP Method present
            /// </summary>
            METHOD_WITHIN_MSG,

            /// <summary>
            /// Like METHOD_WITHIN_MSG, CheckSIPMessageHeader makes no queue check for this type and
            /// passes outright.
            /// </summary>
            METHOD_WITHOUT_MSG,

            /// <summary>
            /// Passes when sipQuery.CheckSIPHeader finds Header; the header's text is then logged
            /// from the message buffer.
            /// </summary>
            HEADER_WITHIN_MSG,

            /// <summary>
            /// Passes when sipQuery.CheckNoSIPHeader reports Header absent; a failure logs the text
            /// that was found at warning level.
            /// </summary>
            NO_HEADER_WITHIN_MSG,

            /// <summary>
            /// Compares both Header and Value through CheckSIPMessageHeaderValue; this is the only
            /// case that logs the server number.
            /// </summary>
            HEADER_VALUE_WITHIN_MSG,

            /// <summary>
            /// Uses CheckNoSIPMessageHeaderValue with Header and Value.
            /// </summary>
            HEADER_NO_VALUE_WITHIN_MSG,

            /// <summary>
            /// Passes on sipQuery.CheckSDP().
            /// </summary>
            SDP_WITHIN_MSG,

            /// <summary>
            /// Only Value is used; it is compared against the message's first line, and Header is
            /// ignored.
            /// </summary>
            REQUEST_URI_WITHIN_MSG,

            /// <summary>
            /// Passes on sipQuery.CheckXML().
            /// </summary>
            XML_WITHIN_MSG,

            /// <summary>
            /// Passes when sipQuery.CheckBody() returns true.
            /// </summary>
            BODY_WITHIN_MSG,

            /// <summary>
            /// The inverse of BODY_WITHIN_MSG: passes when CheckBody() returns false.
            /// </summary>
            NO_BODY_WITHIN_MSG
        }

        #region Parameters
        /// <summary>
        /// Serialized with the message; data saved without this field comes back with TargetType at
        /// the enum's first member, METHOD_WITHIN_MSG.
        /// </summary>
        [OptionalField]
        private tagTargetType m_TargetType;

        private SIPMessageDefinition.Method m_Method;
        private SIPMessageDefinition.MessageDirection m_direction;
        private int m_serverNum;
        /// <summary>
        /// Outcome of the latest check; it is not cleared at the start of CheckSIPMessageHeader, so
        /// a target type that hits the default case keeps the previous result.
        /// </summary>
        private Boolean m_Passed;
        private String m_Header;
        private String m_Value;
        /// <summary>
        /// Filled by ref by the header and first-line checks; InitializeVars sets it to 0.
        /// </summary>
        private int m_instanceId;
        /// <summary>
        /// Replaced on every GetSIPQuery call, so it always refers to the queue chosen for the
        /// latest check.
        /// </summary>
        private ISIPMessageQueue m_msgQueue;
        /// <summary>
        /// Rebuilt at the start of each CheckSIPMessageHeader call and then used for the EndOfData
        /// test after the switch.
        /// </summary>
        private SIPQuery sipQuery;

        /// <summary>
        /// Get/set the server Number
        /// </summary>
        [Category("Conditions")]
        public int ServerNum
        {
            get { return m_serverNum; }
            // InitializeVars sets it to 1.
            set { m_serverNum = value; }
        }

        /// <summary>
        /// Get/set the direction for SIP message
        /// </summary>
        [Description("Direction for SIP message")]
        [Category("Conditions")]
        public SIPMessageDefinition.MessageDirection Direction
        {
            get { return m_direction; }
            set { m_direction = value; }
        }

        /// <summary>
        /// Get/set the Query Target type
        /// </summary>
        [Description("Query target type")]
        [Category("Conditions")]
        public tagTargetType TargetType
        {
            get { return m_TargetType; }
            set { m_TargetType = value; }
        }

        /// <summary>
        /// Get/set the method type of SIP message
        /// </summary>
        [Description("Method Type of SIP message")]
        [Category("Conditions")]
        public SIPMessageDefinition.Method Method
        {
            get { return m_Method; }
            set { m_Method = value; }
        }

        /// <summary>
        /// Get/set the Header of SIP message
        /// </summary>
        [Description("Header of SIP message")]
        [Category("Conditions - Criteria")]
        public String Header
        {
            get { return m_Header; }
            set { m_Header = value; }
        }

        /// <summary>
        /// Get/set the Value of SIP message
        /// </summary>
        [Description("Value of SIP message")]
        [Category("Conditions - Criteria")]
        public String Value
        {
            get { return m_Value; }
            set { m_Value = value; }
        }
        #endregion

        /// <summary>
        /// Chooses the message source for one check; the subscriber name is only applied on the
        /// result-queue path.
        /// </summary>
        private SIPQuery GetSIPQuery(Network m_Network, string ResQSubscriber)
        {
            // Without the DLS event result queue, messages are read directly from the E2010
            // instrument through its eAirAccess object.
            if (!m_Network.DLSRef.IsEventResultQueueUsed)
            {
                CeAirAccess m_eAirAccess = (CeAirAccess)m_Network.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                m_msgQueue = new eAASIPMessageQueue(m_eAirAccess);
            }
            else
            {
                DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, "Use DLS Result queue to get sip message");
                // The result-queue reader is given the caller's subscriber name as
                // CurrentSubscriber before the SIPQuery wraps it.
                m_msgQueue = new SIPQueryResult(m_Network.DLSRef.LTEEventResultQueue);
                ((SIPQueryResult)m_msgQueue).CurrentSubscriber = ResQSubscriber;
            }

            return new SIPQuery(m_msgQueue);
        }

        #region "Local Var"
        /// <summary>
        /// Receives the header or first-line text a check returns by ref; set to empty at the start
        /// of each check.
        /// </summary>
        private string m_MessageBuffer = null;
        /// <summary>
        /// Filled by ref by the checks and left untouched by InitializeVars.
        /// </summary>
        protected string m_TimeStamp = null;
        #endregion

        /// <summary>
        /// Constructor for class SIPMessage
        /// </summary>
        public SIPMessage()
        {
            // set default value
            InitializeVars();
        }

        // Initialize the variables for the SIPMessage control
        /// <summary>
        /// Initialization of the variables of SIPMessage instance
        /// </summary>
        protected void InitializeVars()
        {
            m_Passed = false;
            // With these defaults a new message means uplink REGISTER on server 1 with
            // METHOD_WITHIN_MSG, so CheckSIPMessageHeader passes it without any queue test.
            m_direction = SIPMessageDefinition.MessageDirection.UpLink;
            m_Method = SIPMessageDefinition.Method.REGISTER;
            m_TargetType = tagTargetType.METHOD_WITHIN_MSG;
            m_serverNum = 1;
            m_MessageBuffer = null;
            m_instanceId = 0;
            m_serverNum = 1;
            m_Header = "";
            m_Value = "";
        }

        /// <summary>
        /// Check whether the SIP message have the Head and Value
        /// </summary>
        /// <param name="m_Network">The network instance used to reach the message queue</param>
        /// <param name="ResQSubScriber">The subscriber name of the customized result queue</param>
        /// <returns>Indication of not find SIP message</returns>
        public DLSResultEnum CheckSIPMessageHeader(Network m_Network, string ResQSubScriber)
        {
            // Clearing the buffer first lets the HEADER_NO_VALUE_WITHIN_MSG case log only text
            // written during this call.
            m_MessageBuffer = "";
            // A new query per call picks up the network's current queue choice and the given
            // subscriber.
            sipQuery = GetSIPQuery(m_Network, ResQSubScriber);
            switch (m_TargetType)
            {
                case tagTargetType.HEADER_VALUE_WITHIN_MSG: // Find SIP header within the SIP message
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "HEADER_VALUE_WITHIN_MSG Query " + m_direction + " " + m_Method + " for server " + m_serverNum);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "CheckSIPMessageHeaderValue " + m_Header + ": " + m_Value);
                    // For Header "Expires" and Value "600" this passes only when the check reports
                    // that pair; the text actually found is logged next, at warning level if it
                    // failed.
                    m_Passed = sipQuery.CheckSIPMessageHeaderValue(m_Header, m_Value, ref m_MessageBuffer, ref m_TimeStamp, ref m_instanceId);
                    DLSLogging.Trace(m_Passed ? DLSLogging.DLSFilter.USR_DBG : DLSLogging.DLSFilter.USR_WARN, "Header(" + m_Header + ") Expected Value: " + m_Value + ", Actual Result Value: " + m_MessageBuffer);
                    break;
                case tagTargetType.HEADER_NO_VALUE_WITHIN_MSG: // Find SIP header within the SIP message
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "HEADER_NO_VALUE_WITHIN_MSG Query " + m_direction + " " + m_Method);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "CheckNoSIPMessageHeaderValue " + m_Header + " " + m_Value);
                    m_Passed = sipQuery.CheckNoSIPMessageHeaderValue(m_Header, m_Value, ref m_MessageBuffer, ref m_TimeStamp, ref m_instanceId);
                    // Logs only when the check wrote header text into the buffer.
                    if (!String.IsNullOrEmpty(m_MessageBuffer))
                        DLSLogging.Trace(m_Passed ? DLSLogging.DLSFilter.USR_DBG : DLSLogging.DLSFilter.USR_WARN, "Header(" + m_Header + ") Value: " + m_MessageBuffer);
                    break;
                case tagTargetType.HEADER_WITHIN_MSG: // Find SIP header within the SIP message
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "HEADER_WITHIN_MSG Query " + m_direction + " " + m_Method);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "CheckSIPHeader " + m_Header);
                    m_Passed = sipQuery.CheckSIPHeader(m_Header, ref m_MessageBuffer, ref m_TimeStamp, ref m_instanceId);
                    if (m_Passed) DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "Header(" + m_Header + ") Value: " + m_MessageBuffer);
                    break;
                case tagTargetType.NO_HEADER_WITHIN_MSG: // Find SIP header within the SIP message
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "NO_HEADER_WITHIN_MSG Query " + m_direction + " " + m_Method);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "CheckNoSIPHeader " + m_Header);
                    m_Passed = sipQuery.CheckNoSIPHeader(m_Header, ref m_MessageBuffer, ref m_TimeStamp, ref m_instanceId);
                    // Logging happens only on failure, i.e. when the header was present.
                    if (!m_Passed) DLSLogging.Trace(DLSLogging.DLSFilter.USR_WARN, "Header(" + m_Header + ") Value: " + m_MessageBuffer);
                    break;
                case tagTargetType.METHOD_WITHIN_MSG:
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "METHOD_WITHIN_MSG Query " + m_direction + " " + m_Method);
                    // No queue query is made for this target type.
                    m_Passed = true;
                    break;

                case tagTargetType.METHOD_WITHOUT_MSG:
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "METHOD_WITHOUT_MSG Query " + m_direction + " " + m_Method);
                    m_Passed = true;
                    break;

                case tagTargetType.SDP_WITHIN_MSG:
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "SDP_WITHIN_MSG Query " + m_direction + " " + m_Method);
                    m_Passed = sipQuery.CheckSDP();
                    break;
                case tagTargetType.XML_WITHIN_MSG:
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "XML_WITHIN_MSG Query " + m_direction + " " + m_Method);
                    m_Passed = sipQuery.CheckXML();
                    break;
                case tagTargetType.BODY_WITHIN_MSG:
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "BODY_WITHIN_MSG Query " + m_direction + " " + m_Method);
                    m_Passed = sipQuery.CheckBody();
                    break;
                case tagTargetType.NO_BODY_WITHIN_MSG:
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "NO_BODY_WITHIN_MSG Query " + m_direction + " " + m_Method);
                    // Negating CheckBody makes a message with no body pass.
                    m_Passed = ! sipQuery.CheckBody();
                    break;
                case tagTargetType.REQUEST_URI_WITHIN_MSG:
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "REQUEST_URI_WITHIN_MSG Query " + m_direction + " " + m_Method);
                    DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "CheckSIPMessageHeaderValue  " + m_Value);
                    // The expected Request-URI text comes from Value; the actual text, timestamp
                    // and instance id come back by ref.
                    m_Passed = sipQuery.CheckSIPMessageFirstLineValue(m_Value, ref m_MessageBuffer, ref m_TimeStamp, ref m_instanceId);
                    break;
                default:
                    break;
            }

            // Success needs only one of three conditions. Example: HEADER_WITHIN_MSG failing with
            // Method REGISTER and data remaining gives DLS_ERROR, while the same failure with
            // Method CURRENT, or with the query at EndOfData, gives DLS_SUCCESS.
            if (m_Passed || m_Method == SIPMessageDefinition.Method.CURRENT || sipQuery.EndOfData)
            {
                return DLSResultEnum.DLS_SUCCESS;
            }

            // Reached only when the check failed, the method is not CURRENT and data remains.
            return DLSResultEnum.DLS_ERROR;
        }
    }
}
