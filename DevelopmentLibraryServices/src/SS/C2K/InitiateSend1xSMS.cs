/*
 * Builds a CDMA SMS submit request from an originating address, a message text and a callback
 * number, and sends it through the network emulator's MSC SMS interface. Invoke creates the
 * message on the E2010 eAirAccess API on the 8100 B-series platform or on the SR3452 AirAccess API
 * otherwise. It stores the message in m_SMSMsg, has fillCDMAMessage populate that shared field,
 * then sends it with the AutoUserAck flag. Any failure is traced and rethrown as a DLSException.
 */
using System;
using Miroria.AirAccessLib30;

namespace DevelopmentLibraryServices.SS.C2K
{
    public class InitiateSend1xSMS : BaseActionStep
    {
        [NonSerialized]
        DLSMain DLSRef;
        /// <summary>
        /// Invoke sets this just before calling fillCDMAMessage, which writes into whatever message
        /// the field holds, so the message must be created first.
        /// </summary>
        CDMAMessage m_SMSMsg;
        /// <summary>
        /// Scratch fields that fillCDMAMessage reuses for each character; after a send they hold
        /// the last character of the callback number.
        /// </summary>
        char[] m_CharArray;

        string m_OrigAddr;
        string m_Message;
        string m_CallbackNumber;
        bool m_AutoUserAck;

        int m_Ascii;

        protected override void InitializeVars()
        {
            m_OrigAddr = "5550100100";
            m_Message = "This is a test message.";
            m_CallbackNumber = "555010010200";
            m_AutoUserAck = true;
            m_Ascii = 0;
        }


        public InitiateSend1xSMS(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }



        public bool AutoUserAck
        {
            get { return m_AutoUserAck; }
            set { m_AutoUserAck = value; }
        }

        public string OriginatingAddr
        {
            get { return m_OrigAddr; }
            set { m_OrigAddr = value; }
        }

        public string SMSMessage
        {
            get { return m_Message; }
            set { m_Message = value; }
        }

        public string CallbackNumber
        {
            get { return m_CallbackNumber; }
            set { m_CallbackNumber = value; }
        }

        public override DLSResultEnum Invoke()
        {
            // Never changed: the method either returns DLS_SUCCESS or throws.
            DLSResultEnum Result = DLSResultEnum.DLS_SUCCESS;

            try
            {
                // This trace runs inside the try, so a null CallbackNumber throws here and is
                // reported as a DLSException before any message is created.
                DLSLogging.Trace("[InitiateSend1xSMS] Invoke: OriginatingAddr= " + m_OrigAddr + ", SMSMessage= " + m_Message + ", CallbackNumber=" + m_CallbackNumber.ToString() + ", AutoUserAck=" + m_AutoUserAck.ToString());

                if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    Instruments.CeAirAccess NetworkEmulatorInstrument;

                    NetworkEmulatorInstrument = (Instruments.CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];

                    eAirAccess.API.eAirAccessAPI eAA = NetworkEmulatorInstrument.m_eAAObj;

                    // The message comes from the eAirAccess CDMA factory but is cast to the
                    // AirAccessLib30 CDMAMessage type, which is the type fillCDMAMessage works
                    // with.
                    m_SMSMsg = (Miroria.AirAccessLib30.CDMAMessage)eAA.CDMA.CreateCDMAMessage(AACDMAMessageEnum.AA_CDMA_MESSAGE_SMS_SUBMIT_REQUEST, AAProtocolEnum.AAProtocol_IS2000, AALogicalChannelEnum.AALogicalChannel_FORWARD_TRAFFIC);

                    fillCDMAMessage();

                    eAA.CDMA.MSC.SMS.SendMessage(m_AutoUserAck, m_SMSMsg);

                }
                else
                {


                    object Instrument = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);

                    m_SMSMsg = (Miroria.AirAccessLib30.CDMAMessage)((Miroria.AirAccessLib30.AirAccessAPI)Instrument).CreateCDMAMessage(Miroria.AirAccessLib30.AACDMAMessageEnum.AA_CDMA_MESSAGE_SMS_SUBMIT_REQUEST, Miroria.AirAccessLib30.AAProtocolEnum.AAProtocol_IS2000, Miroria.AirAccessLib30.AALogicalChannelEnum.AALogicalChannel_FORWARD_TRAFFIC);

                    fillCDMAMessage();

                    ((Miroria.AirAccessLib30.AirAccessAPI)Instrument).MSC.SMS.SendMessage(m_AutoUserAck, m_SMSMsg);
                }

            }
            catch (Exception Ex)
            {
                DLSLogging.Trace("[InitiateSend1xSMS] Exception :" + Ex.ToString());

                throw new DLSException(Ex);
            }


            return Result;
        }

        private void fillCDMAMessage()
        {
            int i;


            // PARAMETERS is given four occurrences; the first integer after the path in the calls
            // below picks the occurrence, here the second, which holds the originating address.
            m_SMSMsg.SetNumberOfOccurrences(4, "PARAMETERS", 1, 1, 1, 1);
            m_SMSMsg.SetField(2, "PARAMETER/PARAMETER_ID", 2, 1, 1, 1);
            m_SMSMsg.SetField(1, "PARAMETER/DIGIT_MODE", 2, 1, 1, 1);
            m_SMSMsg.SetField(0, "PARAMETER/NUMBER_MODE", 2, 1, 1, 1);
            m_SMSMsg.SetField(1, "PARAMETER/NUMBER_TYPE", 2, 1, 1, 1);
            m_SMSMsg.SetField(1, "PARAMETER/NUMBER_PLAN", 2, 1, 1, 1);

            DLSLogging.Trace("[InitiateSend1xSMS] m_OrigAddr.Length=" + m_OrigAddr.Length.ToString());

            // The digit count is the string length, and each character is then written as its
            // UTF-16 code. For "5550100100", NUM_FIELDS is 10 and the first CHARi is 53 for '5'.
            // An empty string writes 0 and no characters, and a null one throws and surfaces from
            // Invoke as a DLSException.
            m_SMSMsg.SetField(m_OrigAddr.Length, "PARAMETER/NUM_FIELDS", 2, 1, 1, 1);


            for (i = 0; i < m_OrigAddr.Length; i++)
            {
                m_CharArray = m_OrigAddr.Substring(i, 1).ToCharArray();
                m_Ascii = m_CharArray[0];
                // i + 1 makes character positions 1-based.
                m_SMSMsg.SetField(m_Ascii, "PARAMETER/CHARi", 2, i + 1, 1, 1);
            }

            m_SMSMsg.SetField(6, "PARAMETER/PARAMETER_ID", 3, 1, 1, 1);
            m_SMSMsg.SetField(8, "PARAMETER/PARAMETER_ID", 4, 1, 1, 1);

            // The fourth parameter gets four subparameters: the text goes in the second, a fixed
            // timestamp in the third and the callback number in the fourth.
            m_SMSMsg.SetNumberOfOccurrences(4, "PARAMETER/SUBPARAMETERS", 4, 1, 1, 1);
            m_SMSMsg.SetField(1, "PARAMETER/SUBPARAMETER/SUBPARAMETER_ID", 4, 2, 1, 1);

            DLSLogging.Trace("[InitiateSend1xSMS] m_Message.Length=" + m_Message.Length.ToString());

            // Same length-then-characters pattern, with the character position one slot further
            // along because the data sits one level deeper. "This is a test message." writes
            // NUM_FIELDS 23 and 23 CHARi fields.
            m_SMSMsg.SetField(m_Message.Length, "PARAMETER/SUBPARAMETER/NUM_FIELDS", 4, 2, 1, 1);

            for (i = 0; i < m_Message.Length; i++)
            {
                m_CharArray = m_Message.Substring(i, 1).ToCharArray();
                m_Ascii = m_CharArray[0];
                m_SMSMsg.SetField(m_Ascii, "PARAMETER/SUBPARAMETER/CHARi", 4, 2, i + 1, 1);
            }

            // The timestamp fields are fixed constants; they are not taken from the clock or from
            // any property.
            m_SMSMsg.SetField(3, "PARAMETER/SUBPARAMETER/SUBPARAMETER_ID", 4, 3, 1, 1);
            m_SMSMsg.SetField(3, "PARAMETER/SUBPARAMETER/YEAR", 4, 3, 1, 1);
            m_SMSMsg.SetField(2, "PARAMETER/SUBPARAMETER/MONTH", 4, 3, 1, 1);
            m_SMSMsg.SetField(33, "PARAMETER/SUBPARAMETER/DAY", 4, 3, 1, 1);
            m_SMSMsg.SetField(20, "PARAMETER/SUBPARAMETER/HOURS", 4, 3, 1, 1);
            m_SMSMsg.SetField(24, "PARAMETER/SUBPARAMETER/MINUTES", 4, 3, 1, 1);

            m_SMSMsg.SetField(14, "PARAMETER/SUBPARAMETER/SUBPARAMETER_ID", 4, 4, 1, 1);
            m_SMSMsg.SetField(1, "PARAMETER/SUBPARAMETER/DIGIT_MODE", 4, 4, 1, 1);
            m_SMSMsg.SetField(1, "PARAMETER/SUBPARAMETER/NUMBER_TYPE", 4, 4, 1, 1);
            m_SMSMsg.SetField(1, "PARAMETER/SUBPARAMETER/NUMBER_PLAN", 4, 4, 1, 1);

            DLSLogging.Trace("[InitiateSend1xSMS] m_CallbackNumber.Length=" + m_CallbackNumber.Length.ToString());

            // For the default "555010010200" this writes 12, followed by 12 characters.
            m_SMSMsg.SetField(m_CallbackNumber.Length, "PARAMETER/SUBPARAMETER/NUM_FIELDS", 4, 4, 1, 1);
            for (i = 0; i < m_CallbackNumber.Length; i++)
            {
                m_CharArray = m_CallbackNumber.Substring(i, 1).ToCharArray();
                m_Ascii = m_CharArray[0];
                m_SMSMsg.SetField(m_Ascii, "PARAMETER/SUBPARAMETER/CHARi", 4, 4, i + 1, 1);
            }

        }
    }
}
