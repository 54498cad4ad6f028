/*
 * Finds a logged LTE RRC message in the RRC signalling queue and decodes one information element
 * from its bytes. The results are exposed as text (DecodedIE) and as an integer (DecodedIE_Value).
 * Callers set the search properties, then call Query. Query picks a start index from
 * SearchCriterion and waits up to TimeOut seconds through WaitMessage. It keeps the found message
 * and the index after it, then passes the message bytes to GetIEByPath using either a full path or
 * a field name and occurrence. Error reads the inverse of Synced, and repeated FindNext queries
 * move forward because the next start index is kept between calls.
 */
using DevelopmentLibraryServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections;

namespace DevelopmentLibraryServices.SS.LTE
{
    /// <summary>
    /// Query the decode details of a logged RRC message.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class GetRRCMessageDecodeDetails : BaseQueryStep
    {
        /// <summary>
        /// Owner whose LogRRCSignalingQueue Query searches and decodes; it is not stored when the
        /// step is serialized.
        /// </summary>
        [NonSerialized]
        internal LTE LTERef;

        private string m_DecodedIE = "";
        /// <summary>
        /// Integer form of the last decoded value; starts at -1 and changes only after a successful
        /// Convert.ToInt32 in Query.
        /// </summary>
        private int m_DecodedIEHEX = -1;
        private string m_ASN1SearchPath = "";
        private string m_GenericSearchField = "";
        private int m_GenericSearchOccurrence = 1;  // should be 1 - N-th occurrence, i.e. 1 is first occurrence (default), 2 is 2nd occurrence, ....
        /// <summary>
        /// Query sets it to the hit index plus one after each find, and to 0 for FindFirst and
        /// FindLast.
        /// </summary>
        private int m_SearchIndex = 0;  // search direction/flow - from which queue index should the search be started from, and in what direction?
        private int m_TimeOut = 0;

        /// <summary>
        /// Query casts this to the queue's own SearchCriterionEnum by numeric value, so FindFirst
        /// 0, FindLast 1 and FindNext 3 are what the queue receives; UseCurrent (2) is handled in
        /// Query and never passed on.
        /// </summary>
        public enum SearchCriterionEnum
        {
            FindFirst,
            FindLast,
            UseCurrent,
            FindNext
        };

        /// <summary>
        /// Absolute_Path decodes ASNSearchPath as a full path; Search_By_Field looks up SearchField
        /// and takes the Occurrence-th match.
        /// </summary>
        public enum SearchTypeEnum
        {
            Absolute_Path,
            Search_By_Field
        };

        private SearchTypeEnum m_SearchType = SearchTypeEnum.Absolute_Path;  // default


        /// <summary>
        /// Query passes the selected member's number to WaitMessage as the message-type filter.
        /// </summary>
        public enum MessageTypeEnum
        {
            MessageType_Any = -1,
            MessageType_LTERRC_CounterCheck = 1,
            MessageType_LTERRC_CounterCheckResponse = 2,
            MessageType_LTERRC_CSFBParametersRequestCDMA2000 = 3,
            MessageType_LTERRC_CSFBParametersResponseCDMA2000 = 4,
            MessageType_LTERRC_DLInformationTransfer = 5,
            MessageType_LTERRC_HandoverFromEUTRAPreparationRequest = 6,
            MessageType_LTERRC_MasterInformationBlock = 7,
            MessageType_LTERRC_MeasurementReport = 8,
            MessageType_LTERRC_MobilityFromEUTRACommand = 9,
            MessageType_LTERRC_Paging = 10,
            MessageType_LTERRC_RRCConnectionReconfiguration = 11,
            MessageType_LTERRC_RRCConnectionReconfigurationComplete = 12,
            MessageType_LTERRC_RRCConnectionReestablishment = 13,
            MessageType_LTERRC_RRCConnectionReestablishmentComplete = 14,
            MessageType_LTERRC_RRCConnectionReestablishmentReject = 15,
            MessageType_LTERRC_RRCConnectionReestablishmentRequest = 16,
            MessageType_LTERRC_RRCConnectionReject = 17,
            MessageType_LTERRC_RRCConnectionRelease = 18,
            MessageType_LTERRC_RRCConnectionRequest = 19,
            MessageType_LTERRC_RRCConnectionSetup = 20,
            MessageType_LTERRC_RRCConnectionSetupComplete = 21,
            MessageType_LTERRC_SecurityModeCommand = 22,
            MessageType_LTERRC_SecurityModeComplete = 23,
            MessageType_LTERRC_SecurityModeFailure = 24,
            MessageType_LTERRC_SystemInformation = 25,
            MessageType_LTERRC_SystemInformationBlockType1 = 26,
            MessageType_LTERRC_UECapabilityEnquiry = 27,
            MessageType_LTERRC_UECapabilityInformation = 28,
            MessageType_LTERRC_ULHandoverPreparationTransfer = 29,
            MessageType_LTERRC_ULInformationTransfer = 30
        };
        [Category("Search Parameters")]
        public MessageTypeEnum TargetMessageType
        {
            get { return m_MessageType; }
            set { m_MessageType = value; }
        }
        [Category("Search Parameters - Absolute Path")]
        public string ASNSearchPath
        {
            get { return m_ASN1SearchPath; }
            set { m_ASN1SearchPath = value; }
        }
        /// <summary>
        /// Dotted field name; Query turns each '.' into '/', so "a.b.c" is looked up as "a/b/c". An
        /// empty value makes Query throw in Search_By_Field mode.
        /// </summary>
        [Category("Search Parameters - Generic Search")]
        public string SearchField
        {
            get { return m_GenericSearchField; }
            set { m_GenericSearchField = value; }
        }
        [Category("Search Parameters - Generic Search")]
        public int Occurrence
        {
            get { return m_GenericSearchOccurrence; }
            set { m_GenericSearchOccurrence = value; }
        }

        [Category("Output Properties")]
        public string DecodedIE
        {
            get { return m_DecodedIE; }
        }
        [Category("Output Properties")]
        public int DecodedIE_Value
        {
            get { return m_DecodedIEHEX; }
        }
        [Category("Search Parameters")]
        public string SubscriberID
        {
            get { return m_SubscriberID; }
            set { m_SubscriberID = value; }
        }
        [Category("Search Parameters")]
        public SearchTypeEnum SearchType
        {
            get { return m_SearchType; }
            set { m_SearchType = value; }
        }
        [Category("Search Parameters")]
        public SearchCriterionEnum SearchCriterion
        {
            get { return m_Search; }
            set { m_Search = value; }
        }
        [Category("Search Parameters"), Description("Max time to wait for message (in secs). If the value is 0, just query queue, no wait, for message.")]
        public int TimeOut
        {
            get { return m_TimeOut; }
            set { m_TimeOut = value; }
        }
        /// <summary>
        /// True whenever Synced is false, which covers both "no message found" and the state before
        /// any Query.
        /// </summary>
        [Category("Output Properties")]
        public override bool Error
        {
            get
            {
                if (Synced)
                    return false;
                else
                    return true;
            }
        }
        /// <summary>
        /// Joins today's date with the hour, minute, second and millisecond stored in the last
        /// found message; the DateTime constructor throws if any stored field is out of range.
        /// </summary>
        [Category("Output Properties"), Browsable(true)]
        public override DateTime TimeStamp
        {
            get { return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day,
                m_LastFoundRRCMsg.messageTimeHour, m_LastFoundRRCMsg.messageTimeMinute, m_LastFoundRRCMsg.messageTimeSecond, m_LastFoundRRCMsg.messageTimeMillisecond); }
        }
        /// <summary>
        /// Query builds this as hour:minute:second.millisecond without zero padding, e.g. 9:5:3.42;
        /// before any search it holds the fixed initial text.
        /// </summary>
        [Category("Output Properties"), Browsable(true)]
        public override string TimeStampAsString
        {
            get { return m_TimeStamp; }
        }


        private SearchCriterionEnum m_Search = SearchCriterionEnum.FindFirst;
        private MessageTypeEnum m_MessageType;
        private string m_SubscriberID = "LTERRCSubscriber";
        /// <summary>
        /// Message chosen by the last search; UseCurrent decodes this one again instead of
        /// searching.
        /// </summary>
        private LogRRCSignalingQueue.RRCSignalingEvent m_LastFoundRRCMsg;

        private string m_TimeStamp = "01/01/1970 00:00:00";

        public GetRRCMessageDecodeDetails(LTE instance)
        {
            LTERef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Restores default search settings and an empty message; m_SearchIndex, m_DecodedIEHEX and
        /// m_MessageType keep their values.
        /// </summary>
        protected override void InitializeVars()
        {
            m_DecodedIE = "";
            m_ASN1SearchPath = "";
            m_Search = SearchCriterionEnum.FindFirst;
            m_SubscriberID = "LTERRCSubscriber";
            Synced = false;
            m_LastFoundRRCMsg = new LogRRCSignalingQueue.RRCSignalingEvent();
            m_GenericSearchField = "";
            m_GenericSearchOccurrence = 1;
            m_SearchType = SearchTypeEnum.Absolute_Path;  // default
            m_TimeStamp = "01/01/1970 00:00:00";
            m_TimeOut = 0;
        }

        /// <summary>
        /// Returns DLS_SUCCESS whenever no exception escapes, found or not, so callers read Error
        /// to learn whether a message was decoded. A DLSException is wrapped in a new DLSException;
        /// other exceptions, such as the one for an empty search field, pass through unchanged.
        /// </summary>
        public override DLSResultEnum Query()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            // Cleared first so that a search that finds nothing leaves Error true.
            Synced = false;
            try
            {
                bool foundIt = false;
                int foundQueueIndex = -1;
                String decodeResult = "";

                if (m_Search != SearchCriterionEnum.UseCurrent)
                {
                    // FindFirst and FindLast restart from index 0; only FindNext continues from
                    // the index after the previous hit.
                    if (m_Search != SearchCriterionEnum.FindNext)
                        m_SearchIndex = 0;

                    // Waits up to m_TimeOut seconds (0 just looks at the queue); foundQueueIndex
                    // comes back as -1 when no matching message exists.
                    m_LastFoundRRCMsg = LTERef.LogRRCSignalingQueue.WaitMessage(m_SubscriberID, (int)m_MessageType, LogRRCSignalingQueue.LogicalChannel.Log_CHAN_ANY, -1,
                          out foundQueueIndex, (LogRRCSignalingQueue.SearchCriterionEnum)m_Search, m_SearchIndex, m_TimeOut);

                    // Built from whatever WaitMessage returned, so it is refreshed even when
                    // nothing matched.
                    m_TimeStamp = m_LastFoundRRCMsg.messageTimeHour.ToString() + ":" + m_LastFoundRRCMsg.messageTimeMinute.ToString() + ":" + m_LastFoundRRCMsg.messageTimeSecond.ToString() +
                        "." + m_LastFoundRRCMsg.messageTimeMillisecond.ToString();

                    DLSLogging.Trace("Retrieved Queue Index was found to be " + foundQueueIndex.ToString());

                    if (foundQueueIndex != -1)
                    {
                        foundIt = true;
                        // Example: a hit at index 4 makes the next FindNext start at index 5, so
                        // the same message is not returned twice.
                        m_SearchIndex = foundQueueIndex + 1;
                        DLSLogging.Trace("Incrementing Search-from Index to " + m_SearchIndex.ToString());
                    }
                }

                if (m_SearchType == SearchTypeEnum.Absolute_Path)
                {
                    // UseCurrent decodes the message kept from an earlier Query, or the empty
                    // event set by InitializeVars if there was none.
                    if (foundIt || m_Search == SearchCriterionEnum.UseCurrent)
                    {
                        Synced = true;
                        DLSLogging.Trace("Message Found, now decoding .... ");

                        if (m_LastFoundRRCMsg.messageData.Length > 0)
                        {
                            // The flag true with occurrence 0 selects full-path decoding; the
                            // element text goes to m_DecodedIE and the value string to
                            // decodeResult.
                            LTERef.LogRRCSignalingQueue.GetIEByPath(ref m_DecodedIE, m_ASN1SearchPath, m_LastFoundRRCMsg.messageData, true, 0, ref decodeResult);
                            // Convert.ToInt32 parses decimal text; an empty or non-numeric result
                            // throws FormatException, which the catch below does not handle.
                            m_DecodedIEHEX = Convert.ToInt32(decodeResult);
                        }
                        else
                            throw new DLSException("Decode failed, message length is zero!");
                    }
                    else
                    {
                        // nothing was found
                        // Error-Flag will be Set to True
                        Synced = false;
                    }
                }
                else
                {
                    // Generic Searching Options...

                    if (foundIt || m_Search == SearchCriterionEnum.UseCurrent)
                    {
                        Synced = true;

                        // Plain Exception rather than DLSException, so it leaves Query without the
                        // extra wrapping.
                        if (m_GenericSearchField.Length <= 0)
                            throw new Exception("Generic Search field cannot be empty!");

                        DLSLogging.Trace("Message Found, now decoding .... ");


                        if (m_LastFoundRRCMsg.messageData.Length > 0)
                        {
                            // The flag false with m_GenericSearchOccurrence selects a field
                            // search; occurrence 2, for example, asks for the second match.
                            LTERef.LogRRCSignalingQueue.GetIEByPath(ref m_DecodedIE, m_GenericSearchField.Replace(".", "/"), m_LastFoundRRCMsg.messageData, false, m_GenericSearchOccurrence, ref decodeResult);

                            DLSLogging.Trace("Decoded value is" + decodeResult);
                            m_DecodedIEHEX = Convert.ToInt32(decodeResult);
                        }
                        else
                            throw new DLSException("Decode failed, message length is zero!");

                    }
                    else
                    {
                        // nothing was found
                        // Error-Flag will be Set to True
                        Synced = false;
                    }
                }

                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (DLSException e)
            {
                throw new DLSException(e);  // add another level of context to this exception
            }

            return retVal;
        }
    }
}
