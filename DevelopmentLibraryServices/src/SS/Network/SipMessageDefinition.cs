/*
 * Enumerations that name SIP requests and responses, SDP description lines, RTP payload kinds and
 * message direction. They are shared across the network test code so SIP traffic can be described
 * by symbol instead of raw text. The type holds no data or behaviour of its own.
 */
using System;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.Network
{
    public class SIPMessageDefinition
    {
        #region Nested Type

        /// <summary>
        /// Only REGISTER is given a value, and each later member counts up from it. So an enum
        /// value is its position in this list, not a SIP status code: RESPONSE_100_TRYING is 14 and
        /// RESPONSE_200_OK is 19. Inserting or reordering members shifts every value after that
        /// point.
        /// </summary>
        public enum Method
        {
            REGISTER = 0,
            INVITE,
            ACK,
            BYE,
            CANCEL,
            OPTIONS,
            SUBSCRIBE,
            PRACK,
            UPDATE,
            NOTIFY,
            PUBLISH,
            MESSAGE,
            REFER,
            CURRENT,
            RESPONSE_100_TRYING,
            RESPONSE_180_RINGING,
            RESPONSE_181_CALL_IS_BEBING_FORWARD,
            RESPONSE_182_QUEUED,
            RESPONSE_183_SESSION_PROGRESS,
            RESPONSE_200_OK,
            RESPONSE_202_ACCEPTED,
            RESPONSE_300_MULTIPLE_CHOICES,
            RESPONSE_301_MOVED_PERMANENTLY,
            RESPONSE_302_MOVED_TEMPORARILY,
            RESPONSE_305_USE_PROXY,
            RESPONSE_380_ALTERNATIVE_SERVICE,
            RESPONSE_400_BAD_REQUEST,
            RESPONSE_401_UNAUTHORIZED,
            RESPONSE_402_PAYMENT_REQUIRED,
            RESPONSE_403_FORBIDDEN,
            RESPONSE_404_NOT_FOUND,
            RESPONSE_405_METHOND_NOT_ALLOWED,
            RESPONSE_406_NOT_ACCEPTABLE,
            RESPONSE_407_PROXY_AUTHENTICATION_REQUIRED,
            RESPONSE_408_REQUEST_TIMEOUT,
            RESPONSE_410_GONE,
            RESPONSE_412_CONDITIONAL_REQUEST_FAILED,
            RESPONSE_413_REQUEST_ENTITY_TOO_LARGE,
            RESPONSE_414_REQUEST_URL_TOO_LONG,
            RESPONSE_415_UNSUPPORTED_MEDIA_TYPE,
            RESPONSE_416_REQUEST_TIMEOUT,
            RESPONSE_420_BAD_EXTENSION,
            RESPONSE_421_EXTENSION_REQUIRED,
            RESPONSE_423_INTERVAL_TOO_BRIEF,
            RESPONSE_480_TEMPORARILY_UNAVAILABLE,
            RESPONSE_481_CALL_TRANSACTION_DOES_NOT_EXIST,
            RESPONSE_482_LOOP_DETECTED,
            RESPONSE_483_TOO_MANY_HOPS,
            RESPONSE_484_ADDRESS_INCOMPLETE,
            RESPONSE_485_AMBIGUOUS,
            RESPONSE_486_BUSY,
            RESPONSE_487_REQUEST_TERMINATED,
            RESPONSE_488_NOT_ACCEPTABLE_HERE,
            RESPONSE_489_BAD_EVENT,
            RESPONSE_491_REQUEST_PENDING,
            RESPONSE_493_UNDECIPHERABLE,
            RESPONSE_500_SERVER_INTERNAL_ERROR,
            RESPONSE_501_NOT_IMPLEMENTED,
            RESPONSE_502_BAD_GATEWAY,
            RESPONSE_503_SERVICE_UNAVAILABLE,
            RESPONSE_504_SERVER_TIMEOUT,
            RESPONSE_505_VERSION_NOT_SUPPORTED,
            RESPONSE_513_MESSAGE_TOO_LARGE,
            RESPONSE_580_Precondition_Failure,
            RESPONSE_600_BUSY_EVERYWHERE,
            RESPONSE_603_DECLINE,
            RESPONSE_604_DOES_NOT_EXIST_ANYWHERE,
            RESPONSE_606_NOT_ACCEPTABLE
        }

        /// <summary>
        /// Members count up from zero in the order listed, so v is 0 and m is 14. NULL comes last
        /// at 15 and names no SDP line type. Its place lets it act as a marker for no field.
        /// </summary>
        public enum SDPField
        {
            v,   // Protocol Version
	        o,   // Origin and session Ident
	        s,   // Session name
	        i,   // Session information
	        u,	 // URL of description
	        e,   // Email address
	        p,   // Phone Contact
	        c,	 // Connection Information
	        b,	 // Bandwidth
	        z,	 // Time Zone
	        k,	 // Encryption key
	        a,   // Attribute lines
	        t,	 // Time the session is active
	        r,	 // Repeat Times
	        m,   // Media and transport address
            NULL
        }

        /// <summary>
        /// Values count up from zero: AMR_WB is 0, AMR is 1 and DTMF is 2.
        /// </summary>
        public enum PayloadType
        {
            AMR_WB,
            AMR,
            DTMF
        }

        /// <summary>
        /// UpLink is 0 and DownLink is 1, the default numbering by declaration order.
        /// </summary>
        public enum MessageDirection
        {
            UpLink,
            DownLink
        }
        #endregion
    }
}
