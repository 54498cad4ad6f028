using System;
using System.Windows.Forms;
using DevelopmentLibraryServices.Instruments;
using System.Diagnostics;

namespace DevelopmentLibraryServices.SS.UMTS.NAS
{
    /// <summary>
    /// This is the Development Library Services API for use in SPIL and Automation tool
    /// </summary>
    [Serializable()]
    public class InitiateInsertSMSTextMessage : BaseActionStep
    {
        [NonSerialized]
        internal NAS NASRef;

        /// <summary>
        /// CS and PS are 1 and 2, as the Domain comment states. The enum value is passed to the
        /// instrument unchanged.
        /// </summary>
        public enum AAHS_DOMAIN_ENUM
        {
            CS = 1,
            PS = 2,
        }

        AAHS_DOMAIN_ENUM m_Domain = AAHS_DOMAIN_ENUM.CS;
        /// <summary>
        /// The domain or type of the SMS message.
        /// <para>Use 1 for a circuit switched (Circuit-Services) message.</para>
        /// <para>use 2 for packet switched (Packet-Services) message.</para>
        /// <para>This is an integer (int32).</para>
        /// </summary>
        [System.ComponentModel.Category("1 - General")]
        [System.ComponentModel.Description("Domain in which the SMS message will be sent")]
        public AAHS_DOMAIN_ENUM Domain
        {
            get
            {
                return m_Domain;
            }
            set
            {
                m_Domain = value;
            }
        }

        string m_Message = "";
        /// <summary>
        /// The SMS message to be sent on the text string.
        /// <para>This is a string.</para>
        /// </summary>
        [System.ComponentModel.Category("1 - General")]
        [System.ComponentModel.Description("The SMS message to be sent on the text string.")]
        public string Message
        {
            get
            {
                return m_Message;
            }
            set
            {
                m_Message = value;
            }
        }

        string m_OriginatedNumber = "";
        /// <summary>
        /// Where does the SMS message type come from, such as comes from 911 call center
        /// <para>This number is similar to 2222, but it can be set to anything, such as 9119876543210.</para>
        /// <para>This is a string.</para>
        /// </summary>
        [System.ComponentModel.Category("1 - General")]
        [System.ComponentModel.Description("Where does the SMS message type come from, such as comes from 911 call center")]
        public string OriginatedNumber
        {
            get
            {
                return m_OriginatedNumber;
            }
            set
            {
                m_OriginatedNumber = value;
            }
        }

        public InitiateInsertSMSTextMessage(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }

        #region Data_Members
        /// <summary>
        /// The defaults are CS, an empty message and originating number "911". The constructor sets
        /// them after the field initializers run.
        /// </summary>
        protected override void InitializeVars()
        {
            Domain = AAHS_DOMAIN_ENUM.CS;
            Message = "";
            OriginatedNumber = "911";
        }

        /// <summary>
        /// This has no body. The step keeps no dirty state, so every Invoke sends all three values.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {

        }
        #endregion Data_Members

        /// <summary>
        /// This provides a mechanism to generate an Insert SMS Message from Network Element for text string.
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum status = DLSResultEnum.DLS_ERROR;

            try
            {
                // The full message text is written to the trace log before sending.
                DLSLogging.Trace("Sending SMS Text Message : " + this.Message);

                NASRef.UMTSRef.DLSRef.SelectedPlaform.Instruments.ExecuteMethod(DataLinkLayer.DataLinkLayerStatus.INSTRUMENT_MSG_INVOKE_API,
                                    DevelopmentLibraryServices.Instruments.NAS_InsertDownlinkSMS.INSERT_SMS_TEXT_MESSAGE,
                                    new object[] { this.Domain, this.Message, this.OriginatedNumber }, "InsertingSMSTextMessage");

                status = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                // The complete exception, with its stack trace, is logged before being wrapped.
                DLSLogging.Trace("InitiateInsertSMSTextMessage Exception :" + ex.ToString());
                throw new DLSException(ex);
            }
            return status;
        }

        /// <summary>
        /// The arguments overwrite the stored fields. They stay on the object and are reused by
        /// later parameterless Invoke calls.
        /// </summary>
        public DLSResultEnum Invoke(AAHS_DOMAIN_ENUM Domain, string Message, string OriginatedNumber)
        {
            m_Domain = Domain;
            m_Message = Message;
            m_OriginatedNumber = OriginatedNumber;
            return Invoke();
        }

    }
}
