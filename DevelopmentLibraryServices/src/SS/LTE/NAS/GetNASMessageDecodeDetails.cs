/*
 * Searches the NAS signalling queue for a logged message of the chosen type and decodes one
 * information element from its bytes into DecodedIE and DecodedIE_Value. Query chooses the start
 * index from SearchCriterion and calls FindMessage once, without waiting. It keeps the found
 * message and the index after it, then decodes by full path or by field name and occurrence. An
 * empty decode result counts as not found and clears both outputs. Repeated FindNext queries move
 * forward because the next start index is kept between calls.
 */
using DevelopmentLibraryServices;
using System;
using System.Text;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    /// <summary>
    /// Query the decode details of a logged NAS message.
    /// </summary>
    [Serializable]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class GetNASMessageDecodeDetails : BaseQueryStep
    {
        /// <summary>
        /// Not stored when the step is serialized; Query searches and decodes through its
        /// LogNASSignalingQueue.
        /// </summary>
        [NonSerialized]
        internal NAS NASRef;

        private string m_DecodedIE = "";
        /// <summary>
        /// -1 until a value decodes; InitializeVars and a failed decode set it back to -1.
        /// </summary>
        private int m_DecodedIEHEX = -1;
        private  string m_ASN1SearchPath = "";
        private string m_GenericSearchField = "";
        private int m_GenericSearchOccurrence = 1;  // should be 1 - N-th occurrence, i.e. 1 is first occurrence (default), 2 is 2nd occurrence, ....
        /// <summary>
        /// Query sets it to the hit index plus one after each find and to 0 for FindFirst and
        /// FindLast; InitializeVars leaves it alone.
        /// </summary>
        private int m_SearchIndex = 0;  // search direction/flow - from which queue index should the search be started from, and in what direction?

        /// <summary>
        /// Cast to the queue's SearchCriterionEnum by numeric value: FindFirst 0, FindLast 1,
        /// FindNext 3. UseCurrent (2) is handled here and never passed on.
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
        /// Query passes the member's number to FindMessage as the type filter; apart from -1, the
        /// members fall into two numeric blocks, 100–131 and 200–222.
        /// </summary>
        public enum MessageTypeEnum
        {
            
            MessageType_Any = -1,
            MessageType_LTENAS_AttachAccept = 100,
            MessageType_LTENAS_AttachComplete = 101,
            MessageType_LTENAS_AttachReject = 102,
            MessageType_LTENAS_AttachRequest = 103,
            MessageType_LTENAS_AuthenticationFailure = 104,
            MessageType_LTENAS_AuthenticationReject = 105,
            MessageType_LTENAS_AuthenticationRequest = 106,
            MessageType_LTENAS_AuthenticationResponse = 107,
            MessageType_LTENAS_CSServiceNotification = 108,
            MessageType_LTENAS_DetachAccept = 109,
            MessageType_LTENAS_DetachRequest = 110,
            MessageType_LTENAS_DownlinkNASTransport = 111,
            MessageType_LTENAS_EMMInformation = 112,
            MessageType_LTENAS_EMMStatus = 113,
            MessageType_LTENAS_ExtendedServiceRequest = 114,
            MessageType_LTENAS_GUTIReallocationCommand = 115,
            MessageType_LTENAS_GUTIReallocationComplete = 116,
            MessageType_LTENAS_IdentityRequest = 117,
            MessageType_LTENAS_IdentityResponse = 118,
            MessageType_LTENAS_SecurityModeCommand = 119,
            MessageType_LTENAS_SecurityModeComplete = 120,
            MessageType_LTENAS_SecurityModeReject = 121,
            MessageType_LTENAS_SecurityProtectedNASMessage = 122,
            MessageType_LTENAS_ServiceReject = 123,
            MessageType_LTENAS_ServiceRequest = 124,
            MessageType_LTENAS_TrackingAreaUpdateAccept = 125,
            MessageType_LTENAS_TrackingAreaUpdateComplete = 126,
            MessageType_LTENAS_TrackingAreaUpdateReject = 127,
            MessageType_LTENAS_TrackingAreaUpdateRequest = 128,
            MessageType_LTENAS_UplinkNASTransport = 129,
            MessageType_LTENAS_DownlinkGenericNASTransport = 130,
            MessageType_LTENAS_UplinkGenericNASTransport = 131,

            MessageType_LTENAS_ActivateDedicatedEPSBearerContextAccept = 200,
            MessageType_LTENAS_ActivateDedicatedEPSBearerContextReject = 201,
            MessageType_LTENAS_ActivateDedicatedEPSBearerContextRequest = 202,
            MessageType_LTENAS_ActivateDefaultEPSBearerContextAccept = 203,
            MessageType_LTENAS_ActivateDefaultEPSBearerContextReject = 204,
            MessageType_LTENAS_ActivateDefaultEPSBearerContextRequest = 205,
            MessageType_LTENAS_BearerResourceAllocationReject = 206,
            MessageType_LTENAS_BearerResourceAllocationRequest = 207,
            MessageType_LTENAS_BearerResourceModificationReject = 208,
            MessageType_LTENAS_BearerResourceModificationRequest = 209,
            MessageType_LTENAS_DeactivateEPSBearerContextAccept = 210,
            MessageType_LTENAS_DeactivateEPSBearerContextRequest = 211,
            MessageType_LTENAS_ESMInformationRequest = 212,
            MessageType_LTENAS_ESMInformationResponse = 213,
            MessageType_LTENAS_ESMStatus = 214,
            MessageType_LTENAS_ModifyEPSBearerContextAccept = 215,
            MessageType_LTENAS_ModifyEPSBearerContextReject = 216,
            MessageType_LTENAS_ModifyEPSBearerContextRequest = 217,
            MessageType_LTENAS_Notification = 218,
            MessageType_LTENAS_PDNConnectivityReject = 219,
            MessageType_LTENAS_PDNConnectivityRequest = 220,
            MessageType_LTENAS_PDNDisconnectReject = 221,
            MessageType_LTENAS_PDNDisconnectRequest = 222


	        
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
        /// In Search_By_Field mode each '.' becomes '/', e.g. "x.y.z" is looked up as "x/y/z"; an
        /// empty value makes Query throw.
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
        /// <summary>
        /// -1 when no value has decoded.
        /// </summary>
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
        /// <summary>
        /// True until a Query finds and decodes a message, and again after any Query that does not.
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
        /// Combines today's date with the time fields of the last found message; the DateTime
        /// constructor throws if a field is out of range.
        /// </summary>
        [Category("Output Properties"), Browsable(true)]
        public override DateTime TimeStamp
        {
            get 
            { 
                return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 
                    m_LastFoundNASMsg.messageTimeHour, m_LastFoundNASMsg.messageTimeMinute, m_LastFoundNASMsg.messageTimeSecond, m_LastFoundNASMsg.messageTimeMillisecond); 
            }
        }
        /// <summary>
        /// hour:minute:second.millisecond text from the last search without zero padding, e.g.
        /// 14:3:7.5; holds the fixed initial text until a search runs.
        /// </summary>
        [Category("Output Properties"), Browsable(true)]
        public override string TimeStampAsString
        {
            get { return m_TimeStamp; }
        }


        private SearchCriterionEnum m_Search = SearchCriterionEnum.FindFirst;
        private MessageTypeEnum m_MessageType;
        private string m_SubscriberID = "LTENASSubscriber";
        /// <summary>
        /// Kept between calls so UseCurrent can decode the same message again, for example with
        /// another path.
        /// </summary>
        private LogNASSignalingQueue.NASSignalingEvent m_LastFoundNASMsg;

        private string m_TimeStamp = "01/01/1970 00:00:00";

        public GetNASMessageDecodeDetails(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// m_SearchIndex and m_MessageType keep their values here.
        /// </summary>
        protected override void InitializeVars()
        {
            m_DecodedIE = "";
            m_ASN1SearchPath = "";
            m_Search = SearchCriterionEnum.FindFirst;
            m_SubscriberID = "LTENASSubscriber";
            Synced = false;
            m_LastFoundNASMsg = new LogNASSignalingQueue.NASSignalingEvent();
            m_GenericSearchField = "";
            m_GenericSearchOccurrence = 1;
            m_SearchType = SearchTypeEnum.Absolute_Path;  // default
            m_DecodedIEHEX = -1;
            m_TimeStamp = "01/01/1970 00:00:00";
        }

        /// <summary>
        /// Looks up the target message in the NAS signalling queue and decodes one field from it, as
        /// GetRRCMessageDecodeDetails does for RRC. Whether a message was found is told by Error.
        /// </summary>
        public override DLSResultEnum Query()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            // Cleared first so that any path that does not decode leaves Error true.
            Synced = false;
            try
            {
                bool foundIt = false;
                int foundQueueIndex = -1;
                string decodeResult = "";

                if (m_Search != SearchCriterionEnum.UseCurrent)
                {
                    // Only FindNext continues from the kept index; FindFirst and FindLast start at
                    // 0.
                    if (m_Search != SearchCriterionEnum.FindNext)
                        m_SearchIndex = 0;

                    // No timeout: the queue is checked once, and foundQueueIndex is -1 when no
                    // message matches.
                    m_LastFoundNASMsg = NASRef.LogNASSignalingQueue.FindMessage(m_SubscriberID, (int)m_MessageType, LogNASSignalingQueue.LogicalChannel.LOG_CHAN_ANY, -1,
                          out foundQueueIndex, (LogNASSignalingQueue.SearchCriterionEnum)m_Search, m_SearchIndex);

                    // Refreshed from the returned event even when nothing matched.
                    m_TimeStamp = m_LastFoundNASMsg.messageTimeHour.ToString() + ":" + m_LastFoundNASMsg.messageTimeMinute.ToString() + ":" + m_LastFoundNASMsg.messageTimeSecond.ToString() +
                        "." + m_LastFoundNASMsg.messageTimeMillisecond.ToString();

                    DLSLogging.Trace("Retrieved Queue Index was found to be " + foundQueueIndex.ToString());

                    if (foundQueueIndex != -1)
                    {
                        foundIt = true;
                        // A hit at index 7 makes the next FindNext start at index 8.
                        m_SearchIndex = foundQueueIndex + 1;
                    }
                }

                // UseCurrent skips the search and decodes the message kept from the last Query, or
                // the empty event from InitializeVars.
                if (foundIt || m_Search == SearchCriterionEnum.UseCurrent)
                {
                    Synced = true;
                    // Plain Exception, so it passes the DLSException catch unchanged.
                    if (m_SearchType == SearchTypeEnum.Search_By_Field && m_GenericSearchField.Length <= 0)
                        throw new Exception("Generic Search field cannot be empty!");

                    // Covers both a missing byte array and an empty one.
                    if (m_LastFoundNASMsg.messageData == null || m_LastFoundNASMsg.messageData.Length <= 0)
                        throw new DLSException("Decode failed, message length is zero!");

                    // The flag true with occurrence 0 selects full-path lookup; false with
                    // m_GenericSearchOccurrence selects the field search.
                    if (m_SearchType == SearchTypeEnum.Absolute_Path)
                        NASRef.LogNASSignalingQueue.GetIEByPath(ref m_DecodedIE, m_ASN1SearchPath, m_LastFoundNASMsg.messageData, true, 0, ref decodeResult);
                    else
                        NASRef.LogNASSignalingQueue.GetIEByPath(ref m_DecodedIE, m_GenericSearchField.Replace(".", "/"), m_LastFoundNASMsg.messageData, false, m_GenericSearchOccurrence, ref decodeResult);

                    // as the UMTS NAS query: a field that does not decode clears the outputs and sets Error
                    if (!string.IsNullOrEmpty(decodeResult))
                    {
                        DLSLogging.Trace("Decoded value is" + decodeResult);
                        // Convert.ToInt32 expects decimal digits; a non-empty, non-numeric result
                        // throws FormatException, which is not caught here.
                        m_DecodedIEHEX = Convert.ToInt32(decodeResult);
                    }
                    else
                    {
                        DLSLogging.Trace("Could not decode IE inside target message!");
                        m_DecodedIEHEX = -1;
                        m_DecodedIE = "";
                        Synced = false;
                    }
                }

                // Returned whenever no exception escapes, found or not; callers check Error.
                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (DLSException e)
            {
                throw new DLSException(e);
            }

            return retVal;
        }

        /// <summary>
        /// ASCII encoding gives one byte per character and turns each character outside ASCII into
        /// '?'.
        /// </summary>
        private byte[] GetBytes(string str)
        {
            byte[] bytes = System.Text.Encoding.ASCII.GetBytes(str);
            return bytes;
        }
    }
}
