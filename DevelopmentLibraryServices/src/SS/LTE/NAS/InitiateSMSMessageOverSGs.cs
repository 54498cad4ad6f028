/*
 * Queues an SMS for paging delivery over SGs through the emulator's LTE InsertSMSMessage call. The
 * payload is either hex-encoded text or ASCII. Each of the three property setters stores its value
 * and sets one shared dirty flag. Invoke recomputes the length from the payload, checks it against
 * the range for the chosen type, and inserts the message only while the flag is set. When nothing
 * is dirty, Invoke sends nothing and returns DLS_ERROR. The Invoke overloads assign properties and
 * then call Invoke, so they always mark the step dirty. Every failure surfaces as a DLSException.
 */
namespace DevelopmentLibraryServices.SS.LTE.NAS
{
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using eAirAccess;
    using eAirAccess.API;
    using Instruments;
    using System.Runtime.InteropServices;

    /// <summary>
    /// InitiateSMSMessageOverSGs
    /// </summary>
    [
    ComVisible(true),
    ClassInterface(ClassInterfaceType.AutoDual),
    EditorBrowsable(EditorBrowsableState.Always),
    Browsable(true),
    Serializable()
    ]
    public class InitiateSMSMessageOverSGs : BaseActionStep
    {
        /// <summary>
        /// Values for SMSMessageType.
        /// </summary>
        public enum SMSMessageType
        {
            /// <summary>
            /// Message type encoded HEX.
            /// </summary>
            MessageType_Encoded_HEX,
            /// <summary>
            /// Message type ASCII.
            /// </summary>
            MessageType_ASCII
        };

        [NonSerialized]
        internal NAS NASRef;

        /// <summary>
        /// Any value assigned through MessageLength is replaced by GetLength inside Invoke, so the
        /// length sent always comes from the payload.
        /// </summary>
        private int m_MessageLength;
        private string m_SMSPayload;
        private SMSMessageType m_SMSMessageType;

        /// <summary>
        /// Shared by the payload, length and type setters; Invoke clears it.
        /// </summary>
        private bool m_SMSPayload_IsDirty;

        /// <summary>
        /// Initializes the InitiateSMSMessageOverSGs variables.
        /// </summary>
        protected override void InitializeVars()
        {
            m_MessageLength = 0;
            m_SMSPayload = "";
            m_SMSMessageType = SMSMessageType.MessageType_Encoded_HEX;
            // Starting clean means an Invoke before any property is set sends nothing and returns
            // DLS_ERROR.
            SetDirtyBits(false);
        }

        /// <summary>
        /// Sets the dirty bits.
        /// </summary>
        /// <param name="DirtyBitState">Dirty bit state.</param>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_SMSPayload_IsDirty = DirtyBitState;
        }
        
        public InitiateSMSMessageOverSGs(NAS instance)
        {
            NASRef = instance;
            InitializeVars();
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the SMS Payload.
        /// </summary>
        public System.String SMSPayload
        {
            get
            {
                return this.m_SMSPayload;
            }
            set
            {
                // A null payload is stored as given; Invoke then fails in GetLength and reports it
                // as a DLSException.
                m_SMSPayload = value;
                m_SMSPayload_IsDirty = true;
            }
        }

        /// <summary>
        /// Gets or sets the MessageLength.
        /// </summary>
        [Browsable(false)]
        public int MessageLength
        {
            get
            {
                return this.m_MessageLength;
            }
            set
            {
                m_MessageLength = value;
                // Only marks the step dirty; the stored length is recomputed in Invoke.
                m_SMSPayload_IsDirty = true;
            }
        }

        /// <summary>
        /// Gets or sets the SMSMessageType to be sent.
        /// </summary>
        public SMSMessageType MessageType
        {
            get
            {
                return m_SMSMessageType;
            }
            set
            {
                m_SMSMessageType = value;
                m_SMSPayload_IsDirty = true;
            }
        }

        #endregion Public Properties

        #region BaseActionStep Members

        /// <summary>
        /// Inserts the SMS message to be sent over SGs using eAA API.
        /// </summary>
        /// <returns>DLSResultEnum</returns>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                // The emulator entry in the selected platform's instrument table must be a
                // CeAirAccess, or the cast throws and is wrapped below.
                CeAirAccess eAirObject = (CeAirAccess)NASRef.LTERef.DLSRef.SelectedPlaform.
                    Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI eAA = eAirObject.m_eAAObj;
                DLSMain.InstrumentAPITrace("eAA.LTE.NAS.InitiateSMSMessageOverSGs", m_SMSPayload, m_SMSMessageType);
                // For hex, "0A1B2C" gives 6 / 2 = 3 bytes; for ASCII, the length is the character
                // count.
                m_MessageLength = GetLength();
                DLSMain.InstrumentAPITrace("eAA.LTE.NAS.InitiateSMSMessageOverSGs", m_MessageLength);

                if (m_SMSPayload_IsDirty)
                {
                    // Cleared before the length checks, so a rejected message still uses up the
                    // dirty state. Invoking again without changing a property returns DLS_ERROR.
                    m_SMSPayload_IsDirty = false;
                    // Hex needs 3 to 252 bytes, so "0A0B" (2 bytes) throws. The upper bound of 252
                    // here applies to both types, and ASCII lengths from 161 to 252 are caught by
                    // the next check.
                    if (((SMSMessageType.MessageType_Encoded_HEX == m_SMSMessageType) && m_MessageLength < 3) || m_MessageLength > 252)
                    {
                        throw new DLSException("SMS message length out of range(3 - 252), the current value is: ",
                            m_MessageLength);
                    }

                    // ASCII allows up to 160 characters, and an empty ASCII payload (length 0)
                    // passes both checks.
                    if ((SMSMessageType.MessageType_ASCII == m_SMSMessageType) && m_MessageLength > 160)
                    {
                        throw new DLSException("SMS message length out of range(0 - 160), the current value is: ",
                            m_MessageLength);
                    }

                    DLSMain.InstrumentAPITrace("Inserting SMS Message...");

                    // Hex uses the two-argument call, and ASCII uses the overload with an extra
                    // argument of 1.
                    if (SMSMessageType.MessageType_Encoded_HEX == m_SMSMessageType)
                    {                        
                        //Inserts a message for paging to be sent over SGs
                        eAA.LTE.InsertSMSMessage(m_MessageLength, m_SMSPayload);
                    }
                    else if (SMSMessageType.MessageType_ASCII == m_SMSMessageType)
                    {
                        //Inserts a message for paging to be sent over SGs
                        eAA.LTE.InsertSMSMessage(m_MessageLength, m_SMSPayload, 1);
                    }
                    result = DLSResultEnum.DLS_SUCCESS;
                }
            }
            catch (Exception ex)
            {
                // This wraps everything, including the DLSExceptions thrown by the range checks
                // above.
                throw new DLSException(ex);
            }

            return result;
        }
        #endregion

        /// <summary>
        /// For hex, the length is half the character count using integer division, so 7 characters
        /// give 3 and the odd last digit is not counted.
        /// </summary>
        internal int GetLength()
        {
            int length = 0;
            if (SMSMessageType.MessageType_Encoded_HEX == m_SMSMessageType)
            {
                length = (m_SMSPayload.Length) / 2;
            }
            else
            {
                length = (m_SMSPayload.Length);
            }
            return length;
        }

        /// <summary>
        /// Invoke.
        /// </summary>
        /// <param name="SMSPayload">Payload Message.</param>
        /// <param name="MessageLength">Length of message.</param>
        /// <returns>DLSResultEnum</returns>
        public DLSResultEnum Invoke(string SMSPayload, int MessageLength)
        {
            this.SMSPayload = SMSPayload;
            this.MessageLength= MessageLength;
            // Forces the hex type, so the payload is read as hex digits.
            MessageType = SMSMessageType.MessageType_Encoded_HEX;
            return Invoke();
        }

        /// <summary>
        /// Invoke.
        /// </summary>
        /// <param name="SMSPayload">Payload Message.</param>
        public DLSResultEnum Invoke(string SMSPayload)
        {
            // This is a character count, but Invoke recomputes it as characters / 2 for hex, so
            // "0A0B0C" is sent with length 3.
            int length = SMSPayload.Length;
            this.SMSPayload = SMSPayload;
            MessageLength = length;
            MessageType = SMSMessageType.MessageType_Encoded_HEX;
            return Invoke();
        }

        /// <summary>
        /// Invoke.
        /// </summary>
        /// <param name="SMSPayload">Payload Message.</param>
        /// <param name="MessageLength">Length of message.</param>
        /// <param name="MessageType">Message Type.</param>
        public DLSResultEnum Invoke(string SMSPayload, int MessageLength, SMSMessageType MessageType)
        {
            this.SMSPayload = SMSPayload;
            this.MessageLength = MessageLength;
            // Unlike the other overloads, this one lets the caller choose ASCII.
            this.MessageType = MessageType;
            return Invoke();
        }


        
    }
}
