/*
 * Processes an IPsec payload held as a region (offset, length) of a byte array. Authenticate
 * splits the trailing hash bytes off the region into OriginalHash. Decrypt then takes the leading
 * IV, decrypts the rest in CBC mode with a hex key, and stores the plaintext in DecryptedData.
 * Both calls shrink the same region, so Authenticate must run first, and each method is meant to
 * run once per instance. HexToBytes turns the key text into bytes.
 */
using System;
using System.Security.Cryptography;
using System.Xml.Serialization;

namespace DLTestCaseSteps.TansportLayer
{
    public class IPSec
    {
        public enum InternetKeyType
        {
            IKEv2
        }

        public enum AuthenticationType
        {
            None,
            Any96bits,
            Any128bits,
            Any192bits,
            Any256bits
        }

        public enum EncryptionType
        {
            PlainText,
            AES_CBC,
            DES_CBC,
            TripleDES_CBC,
        }

        private byte[] payloadData;
        private int payloadOffset;
        private int payloadLength;
        private byte[] initVector;
        private byte[] encryptedData;
        private byte[] decryptedData;
        private byte[] originalHash;
        private byte[] computedHash;

        /// <summary>
        /// Used only if packet has been encrypted, e.g., Encapsulating Security Payload
        /// </summary>
        [XmlIgnore]
        public byte[] PayloadData
        {
            get { return payloadData; }
            set { payloadData = value; }
        }

        [XmlIgnore]
        public byte[] EncryptedData
        {
            get { return encryptedData; }
            set { encryptedData = value; }
        }

        [XmlIgnore]
        public byte[] DecryptedData
        {
            get { return decryptedData; }
            set { decryptedData = value; }
        }

        [XmlIgnore]
        public bool IsDecrypted { get { return (decryptedData != null); } }

        public byte[] InitializationVector { get { return initVector; } }

        [XmlIgnore]
        public byte[] OriginalHash { get { return originalHash; } }

        [XmlIgnore]
        public byte[] ComputedHash { get { return computedHash; } }

        [XmlIgnore]
        public bool IsAuthenticated { get { return (computedHash != null); } }

        /// <summary>
        /// An empty payload gives a zero-length region.
        /// </summary>
        public IPSec() : this(new byte[0]) { }

        public IPSec(byte[] payload, int offset = 0, int length = -1)
        {
            payloadData = payload;
            encryptedData = null;
            decryptedData = null;
            payloadOffset = offset;
            // A negative length means "to the end of the array", so a 100-byte payload at offset 8
            // gives length 92.
            payloadLength = (length >= 0 ? length : payload.Length - offset);
            originalHash = new byte[0];
            computedHash = null;
        }

        /// <summary>
        /// Function to check the integrity of the package
        /// </summary>
        public bool Authenticate(AuthenticationType authAlg, string authKey)
        {
            bool result = false;
            int authHashLength = 0;
            HMAC authenticationAlg = null;

            // The enum names fix only the hash length in bytes: 12, 16, 24 or 32. Any listed type
            // returns true.
            switch (authAlg)
            {
                case AuthenticationType.None:
                    authHashLength = 0;
                    result = true;
                    break;
                case AuthenticationType.Any96bits:
                    authHashLength = 96 / 8;
                    result = true;
                    break;
                case AuthenticationType.Any128bits:
                    authHashLength = 128 / 8;
                    result = true;
                    break;
                case AuthenticationType.Any192bits:
                    authHashLength = 192 / 8;
                    result = true;
                    break;
                case AuthenticationType.Any256bits:
                    authHashLength = 256 / 8;
                    result = true;
                    break;
                default:
                    break;
            }

            if (authHashLength > 0)
            {
                // The hash is the region's last bytes. With 108 bytes and Any96bits, the length
                // becomes 96 and bytes 96..107 go to OriginalHash.
                payloadLength -= authHashLength;
                originalHash = new byte[authHashLength];
                Array.Copy((Array)payloadData, payloadOffset + payloadLength,
                    (Array)originalHash, 0, authHashLength);
            }

            if (authenticationAlg != null && authKey.Length > 0)
                result = true;

            return result;
        }

        public bool Decrypt(EncryptionType encAlg, string encKey)
        {
            // For PlainText the region itself is the decrypted data. For a cipher, it also needs
            // a non-empty key and returns true only if some plaintext came out.
            bool result = false;
            int hashLength = 0;
            SymmetricAlgorithm decryptionProvider = null;

            switch (encAlg)
            {
                case EncryptionType.PlainText:
                    initVector = new byte[0];
                    decryptedData = new byte[payloadLength];
                    Array.Copy(payloadData, payloadOffset, decryptedData, 0, payloadLength);
                    result = true;
                    break;
                case EncryptionType.AES_CBC:
                    // This length is the IV size, equal to one cipher block: 16 bytes for AES and
                    // 8 for DES and TripleDES.
                    hashLength = 128 / 8;
                    decryptionProvider = new AesCryptoServiceProvider();
                    break;
                case EncryptionType.DES_CBC:
                    hashLength = 64 / 8;
                    decryptionProvider = new DESCryptoServiceProvider();
                    break;
                case EncryptionType.TripleDES_CBC:
                    hashLength = 64 / 8;
                    decryptionProvider = new TripleDESCryptoServiceProvider();
                    break;
                default:
                    break;
            }

            // An empty key skips decryption, so DecryptedData stays null and the method returns
            // false.
            if (decryptionProvider != null && encKey.Length > 0)
            {
                initVector = new byte[hashLength];
                Array.Copy((Array)payloadData, payloadOffset,
                    (Array)initVector, 0, hashLength);
                // Continuing the 108-byte AES example: bytes 0..15 become the IV and the
                // ciphertext region is 16..95, 80 bytes or five blocks.
                payloadOffset += hashLength;
                payloadLength -= hashLength;

                // The key length must suit the chosen cipher, or setting Key throws.
                byte[] cipherKey = encKey.HexToBytes();

                decryptionProvider.Key = cipherKey;
                decryptionProvider.IV = initVector;
                // No padding is removed, so DecryptedData includes any ESP padding, and the
                // ciphertext must be a whole number of blocks.
                decryptionProvider.Padding = PaddingMode.None;

                ICryptoTransform decryptor = decryptionProvider.CreateDecryptor(decryptionProvider.Key, decryptionProvider.IV);
                using (var ms = new System.IO.MemoryStream(payloadData, payloadOffset, payloadLength))
                using (var cs = new CryptoStream(ms, decryptor, CryptoStreamMode.Read))
                using (var dms = new System.IO.MemoryStream())
                {
                    byte[] buffer = new byte[2048];
                    int count;
                    // Reads in 2048-byte chunks until the CryptoStream reports the end.
                    while ((count = cs.Read(buffer, 0, buffer.Length)) > 0)
                        dms.Write(buffer, 0, count);

                    decryptedData = dms.ToArray();
                }
                result = (decryptedData.Length > 0);
            }

            return result;
        }
    } // IPSec

    internal static class Extensions
    {
        /// <summary>
        /// An odd-length string gets a trailing '0' before any prefix is skipped: "abc" gives
        /// {0xAB, 0xC0}, and "0x1" becomes "0x10" giving {0x10}. Only a lowercase "0x" prefix is
        /// skipped. Non-hex characters make Convert.ToByte throw FormatException.
        /// </summary>
        internal static byte[] HexToBytes(this string hexStr)
        {
            if (((hexStr.Length & 0x01) == 0x01))
                hexStr += '0';   // Even length

            int startindex = 0;
            if (hexStr.StartsWith("0x"))
                startindex = 2;

            var bytesToReturn = new byte[(hexStr.Length - startindex) / 2];

            for (int i = 0, j = startindex; i < bytesToReturn.Length; i++, j += 2)
                bytesToReturn[i] = Convert.ToByte(hexStr.Substring(j, 2), 16);

            return bytesToReturn;
        }
    }
}
