/*
 * Holds the fields of one IPSec ESP packet and builds them from raw bytes with parse. Parsing
 * reads the SPI and the low sequence word, then hands the bytes and offset 8 to IPSec for
 * authentication and the hash. It trims that hash, and an optional extended-sequence word, off the
 * end and decrypts the remainder with IPSec. It then strips the trailer (next header, padding
 * length and padding) from the plaintext. Failures inside parsing are caught and stored in
 * LastError rather than thrown, so callers inspect Success, Authenticated, Decrypted and LastError
 * on the returned object.
 */
using System;
using System.Xml.Serialization;
using DLTestCaseSteps.Util;
using System.Security.Cryptography;

namespace DLTestCaseSteps.TansportLayer
{
    /// <summary>
    /// Encapsulating Security Payload is IP4 protocol 50
    /// </summary>
    public class ESPPacket 
    {
        int spi = 0;
        UInt32 seqnumLow = 0;
        byte[] initVector = new byte[0];
        int payloadType = 8; // Standard IPSec payload type

        byte[] payloadEncrypted = new byte[0];
        byte[] payloadDecrypted = new byte[0];

        byte[] tfcPadding = new byte[0];
        int paddingLength = 0;
        int nextHeader = 0;

        UInt32 seqnumHOB = 0;
        byte[] icvPadding = new byte[0];
        byte[] integrityCheckValue = new byte[0];

        bool authenticated = false;
        string lastError = string.Empty;

        /// <summary>
        /// SPI and SecurityParametersIndex are two names for one field; IV and ICV below likewise
        /// alias InitializationVector and IntegrityCheckValue.
        /// </summary>
        [XmlIgnore] public int SPI { get { return spi; } set { spi = value; } }
        [XmlIgnore] public int SecurityParametersIndex { get { return spi; } set { spi = value; } }

        [XmlIgnore] public UInt32 SequenceNumberLOB { get { return seqnumLow; } set { seqnumLow = value; } }
        [XmlIgnore] public byte[] InitializationVector { get { return initVector; } set { initVector = value; } }
        [XmlIgnore] public byte[] IV { get { return initVector; } set { initVector = value; } }

        [XmlIgnore] 
        public int PayloadType { get { return payloadType; } set { payloadType = value; } } // Standard IPSec Payload Type 8

        /// <summary>
        /// Encrypted form of the IPSec payload
        /// </summary>
        [XmlIgnore] 
        public byte[] EncryptedPayload { get { return payloadEncrypted; } set { payloadEncrypted = value ?? new byte[0]; } }

        /// <summary>
        /// Decrypted form of the IPSec payload
        /// </summary>
        [XmlIgnore] 
        public byte[] DecryptedPayload { get { return payloadDecrypted; } set { payloadDecrypted = value ?? new byte[0]; } }

        /// <summary>
        /// True only for a non-empty decrypted payload; parse leaves that payload empty when
        /// decryption fails or an error is caught.
        /// </summary>
        [XmlIgnore]
        public bool Decrypted { get { return payloadDecrypted == null || payloadDecrypted.Length <= 0 ? false : true; } }

        [XmlIgnore] public byte[] TFCPadding { get { return tfcPadding; } set { tfcPadding = value; } }
        [XmlIgnore] public int PaddingLength { get { return paddingLength; } set { paddingLength = value; } }
        [XmlIgnore] public int NextHeader { get { return nextHeader; } set { nextHeader = value; } }

        [XmlIgnore] public uint SequenceNumberHOB { get { return seqnumHOB; } set { seqnumHOB = value; } }
        /// <summary>
        /// Places the high word above the low word, e.g. HOB 1 and LOB 5 give 4294967301; without
        /// ESN the HOB stays 0 and this equals the low word.
        /// </summary>
        [XmlIgnore] public UInt64 SequenceNumber { get { return ((UInt64)seqnumHOB << 32) | seqnumLow; } }

        [XmlIgnore] public byte[] ICVPadding { get { return icvPadding; } set { icvPadding = value; } }
        [XmlIgnore] public byte[] IntegrityCheckValue { get { return integrityCheckValue; } set { integrityCheckValue = value; } }
        [XmlIgnore] public byte[] ICV { get { return integrityCheckValue; } set { integrityCheckValue = value; } }
        /// <summary>
        /// Set only inside parse from IPSec.Authenticate, so it is false on any object not produced
        /// by parse.
        /// </summary>
        [XmlIgnore] public bool Authenticated { get { return authenticated; } }
        [XmlIgnore] public string LastError { get { return lastError; } set { lastError = value; } }

        /// <summary>
        /// All three must hold, so a parse that authenticated but did not decrypt, or that recorded
        /// any error, is not a success.
        /// </summary>
        [XmlIgnore] public bool Success { get { return this.Authenticated && this.Decrypted && string.IsNullOrEmpty(lastError); } }

        /// <summary>
        /// Reads the first four bytes, the same field parse stores in SPI, without looking at the
        /// rest of the packet.
        /// </summary>
        public static int GetSPI(byte[] rawData)
        {
            return BigEndianBitsConverter.BigEndianBitsToInt32(rawData, 0);
        }

        /// <summary>
        /// Defaults to no extended sequence numbers, since the high-order sequence half is not
        /// sent on the wire.
        /// </summary>
        public static ESPPacket parse(byte[] rawData, IPSec.EncryptionType encAlg, string encKey, IPSec.AuthenticationType authAlg, string authKey)
        {
            bool esn = false;

            return parse(rawData, esn, encAlg, encKey, authAlg, authKey);
        }

        public static ESPPacket parse(byte[] rawData, bool esn, IPSec.EncryptionType encAlg, string encKey, IPSec.AuthenticationType authAlg, string authKey)
        {
            ESPPacket espBean = new ESPPacket();
            int offset = 0;

            // authLen starts at the full length and shrinks from the end as trailing fields are
            // removed; it is later reused as an index into the decrypted payload.
            int authLen = rawData.Length;
            try
            {
                espBean.spi = BigEndianBitsConverter.BigEndianBitsToInt32(rawData, offset);
                offset += 4;

                espBean.seqnumLow = BigEndianBitsConverter.BigEndianBitsToUInt32(rawData, offset);
                offset += 4;

                // Check authentication whole bytes
                IPSec authBean1 = new IPSec(rawData, offset, -1);
                espBean.authenticated = authBean1.Authenticate(authAlg, authKey);
                espBean.integrityCheckValue = authBean1.OriginalHash;

                // The hash length is cut from the end, e.g. a 100-byte packet with a 12-byte hash
                // leaves authLen 88 and an 80-byte encrypted payload starting at offset 8.
                authLen -= espBean.integrityCheckValue.Length;

                if(esn)
                {
                    // With ESN, the four bytes before the hash are read as the high sequence word
                    // and kept out of the payload; in the 100-byte example authLen drops to 84 and
                    // the payload to 76 bytes.
                    authLen -= 4;
                    espBean.seqnumHOB = BigEndianBitsConverter.BigEndianBitsToUInt32(rawData, authLen);
                }

                espBean.payloadEncrypted = new byte[authLen - offset];
                Array.Copy(rawData, offset, espBean.payloadEncrypted, 0, espBean.payloadEncrypted.Length);

                IPSec decryptedBean = new IPSec(espBean.payloadEncrypted, 0, -1);
                // When Decrypt returns false nothing more is filled in and no error is recorded,
                // so only Decrypted and Success show the failure.
                if (decryptedBean.Decrypt(encAlg, encKey))
                {
                    espBean.initVector = decryptedBean.InitializationVector;

                    byte[] rawPayload = decryptedBean.DecryptedData;

                    authLen = rawPayload.Length;
                    // The last plaintext byte is the next-header value and the one before it is
                    // the padding length, e.g. 40 bytes with padding length 2 give authLen 38,
                    // then 36, and a 36-byte payload.
                    authLen--;
                    espBean.nextHeader = BigEndianBitsConverter.BigEndianBitsToUInt8(rawPayload, authLen);

                    authLen--;
                    espBean.paddingLength = BigEndianBitsConverter.BigEndianBitsToUInt8(rawPayload, authLen);

                    // The padding must leave at least one byte before the trailer; an equal or
                    // larger value is thrown and then recorded in lastError like any other
                    // failure.
                    if (espBean.paddingLength < authLen)
                        authLen -= espBean.paddingLength;
                    else
                        throw new Exception("ESP padding length greater than message length");

                    // Set decrypted payload
                    espBean.payloadDecrypted = new byte[authLen];
                    Array.Copy(rawPayload, espBean.payloadDecrypted, authLen);
                }
            }
            catch (Exception x)
            {
                string message = x.Message;

                // For a CryptographicException whose message mentions an incomplete block, a hint
                // about the chosen algorithms is appended, plus a note when authentication is
                // None.
                if(x is CryptographicException)
                {
                    if (message.Contains("not a complete block"))
                    {
                        message += " Incorrect auth/enc algorithm?";
                        if (authAlg == IPSec.AuthenticationType.None) message += " Authentication is None.";
                    }
                }
                // Fields filled before the failure keep their values, so the returned object may
                // be only partly populated.
                espBean.lastError = message;
            }

            return espBean;
        }
    }
}
