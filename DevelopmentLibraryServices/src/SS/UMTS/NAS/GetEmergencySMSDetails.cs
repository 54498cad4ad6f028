/*
 * Reads one SMS from the network emulator's AAHS interface and exposes its address, its text and
 * the lengths the instrument reports for them as read-only properties. The constructor stores the
 * NAS reference and resets every field through InitializeVars. Query then gets the instrument
 * handle through NASRef.UMTSRef.DLSRef and asks for a message. It fills the fields only when the
 * instrument reports that one was received, and returns DLS_SUCCESS only in that case, which is
 * also the only case where Error reads false. Any exception from the instrument is traced and
 * rethrown wrapped in DLSException.
 */
using System;
using System.Text;
using DevelopmentLibraryServices;

namespace DevelopmentLibraryServices.SS.UMTS.NAS
{
    [Serializable]
    public class GetEmergencySMSDetails : BaseQueryStep
    {
        #region Private Data Members
        [NonSerialized]
        internal NAS NASRef;
        /// <summary>
        /// Filled by Query from the decoded address bytes and empty until an SMS arrives. A later
        /// Query that receives nothing leaves the previous address and text in place, so check
        /// IsSMSReceived before reading them.
        /// </summary>
        private string m_SourceAddress;
        /// <summary>
        /// Copied from nAddrLen as the instrument reports it, not measured from the decoded string;
        /// the same holds for m_ContentLength and nTxtLen.
        /// </summary>
        private int m_AddressLength;
        private string m_MsgContent;
        private int m_ContentLength;
        private bool m_Abort;
        private bool m_IsSMSReceived;
        #endregion
        #region Public Configurable Parameters
        /// <summary>
        /// Abort flag (true|false)
        /// </summary> 
        [System.ComponentModel.Description("Indicates if the query returns error after it is over.")]
        public override bool Error
        {
            // Returns the inverse of m_Abort. Query sets m_Abort to true only when an SMS is
            // received, so after a failed Query this reports true.
            get
            {
                if (m_Abort == true)
                    return false;
                else
                    return true;
            }
        }
        public String SourceAddress { get { return this.m_SourceAddress; } }
        public int AddressLength { get { return this.m_AddressLength; } }
        public String MsgContent { get { return this.m_MsgContent; } }
        public int ContentLength { get { return this.m_ContentLength; } }
        public bool IsSMSReceived { get { return this.m_IsSMSReceived; } }
        #endregion
        #region Constructor
        public GetEmergencySMSDetails(NAS instance)
        {
            //<DLSCRIPT_STREAMING_CONSTRUCTOR_HEADER ID="RFLibrary_9_WCDMA_GetEmergencySMSDetails_1">
            //</DLSCRIPT_STREAMING_CONSTRUCTOR_HEADER>
            this.NASRef = instance;
            this.InitializeVars();

            //<DLSCRIPT_STREAMING_CONSTRUCTOR_FOOTER>
            //</DLSCRIPT_STREAMING_CONSTRUCTOR_FOOTER>
        }
        #endregion
        #region Base Implimentation
        /// <summary>
        /// Initializes the variables declared in this class
        /// </summary>
        protected override void InitializeVars()
        {
            m_Abort = false;
            m_SourceAddress = "";
            m_AddressLength = 0;
            m_MsgContent = "";
            m_ContentLength = 0;
            m_IsSMSReceived = false;
        }
        /// <summary>
        /// To get the Emergency SMS received by aawireless 
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Query()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            // Both locals are passed by ref so that GetSMSMsg can fill in the message struct and
            // the received flag.
            AirAccessHSLib.AAHS_STRUCT_SMS_MSG SMSMsg = new AirAccessHSLib.AAHS_STRUCT_SMS_MSG();
            AirAccessHSLib.AAHS_BOOL SMSReceived = AirAccessHSLib.AAHS_BOOL.AAHS_FALSE;

            // Cleared before the try block, so Error reads true when no SMS is received or the
            // instrument call throws.
            m_Abort = false;

            try
            {
                DLSLogging.Trace("Begin GetEmergencySMSDetails");
                AAHSWrapper WrapperObj = (AAHSWrapper)NASRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                m_IsSMSReceived = false;
                AirAccessHSLib.AirAccessHSAPI AAHSAPI = (AirAccessHSLib.AirAccessHSAPI)WrapperObj.AAHS;
                AAHSAPI.GetSMSMsg(ref SMSMsg, ref SMSReceived);
                if (SMSReceived == AirAccessHSLib.AAHS_BOOL.AAHS_TRUE)
                {
                    DLSLogging.Trace("GetEmergencySMSDetails: received a SMS");
                    // GetString decodes each byte array in full. The reported lengths are stored
                    // on their own and are not used to trim the strings.
                    System.Text.UTF8Encoding Encoder = new System.Text.UTF8Encoding();
                    m_IsSMSReceived = true;
                    m_SourceAddress = Encoder.GetString(SMSMsg.byAddr);
                    m_AddressLength = SMSMsg.nAddrLen;
                    m_MsgContent = Encoder.GetString(SMSMsg.byTxt);
                    m_ContentLength = SMSMsg.nTxtLen;
                    result = DLSResultEnum.DLS_SUCCESS;
                    m_Abort = true;
                }
                else
                {
                    DLSLogging.Trace("GetEmergencySMSDetails: Failed to receive a SMS");
                    m_IsSMSReceived = false;
                }
            }
            catch (Exception ex)
            {
                DLSLogging.Trace("GetEmergencySMSDetails Exception :" + ex.ToString());
                // Callers get a DLSException built from the instrument's exception, after the full
                // exception text has been traced.
                throw new DLSException(ex);
            }
            // DLS_ERROR unless an SMS was received. Getting no SMS is a normal DLS_ERROR return,
            // not an exception.
            return result;
        }
        #endregion
    }
}
