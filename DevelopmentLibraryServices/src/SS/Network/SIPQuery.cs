/*
 * Waits for SIP messages in a message queue and inspects them. A message is found by method or
 * response code, direction and server number. Its first line, headers (full or compact names), SDP
 * session, time and media sections, body parts and XML content can then be checked. Searches move
 * the queue's shared current position by passing this object, with its inherited SearchMethod, to
 * messageQueue.FindSIPMessage. Every check re-reads the message at that position through
 * get_sip_message, which also refreshes the TimeStamp, InstanceId and ServerNum values that
 * callers receive through ref parameters, so a check reports on whatever message the last
 * successful wait, find or QueryPosition assignment left current. Gzip-encoded bodies are inflated
 * while the raw text is split into lines.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Xml;

using System.Linq;
using System.Collections;

namespace DevelopmentLibraryServices.SS.Network
{

    /// <summary>
    /// The object is handed to messageQueue.FindSIPMessage as its search rules, so the inherited
    /// SearchMethod decides which way each search step moves. FindSIPMessage below changes it for
    /// the length of a search and puts it back.
    /// </summary>
    internal class SIPQuery : DevelopmentLibraryServices.SS.Network.QueueSearchRules
    /*-------------------------------------------------------------------------------------------
	  Class for SipQuery data for ouuter net. Build into SipQueue class
	  
	-------------------------------------------------------------------------------------------*/
    {
        /// <summary>
        /// Every position change and every message read goes through this reference. The
        /// constructor stores it without a null check, so a null queue fails at the first property
        /// or query call.
        /// </summary>
        private ISIPMessageQueue messageQueue = null;                    //Local reference for Queue
        /// <summary>
        /// InstanceId, ServerNum and TimeStamp are overwritten on every get_sip_message call, so
        /// they describe the last message read. After a failed search they hold the last message
        /// examined, even though the queue position has been restored.
        /// </summary>
        private int InstanceId = 0;
        /// <summary>
        /// get_sip_servernumber reads the current message before returning this field, so the
        /// starting value of 1 is replaced before any comparison uses it.
        /// </summary>
        private int ServerNum = 1;
        private string TimeStamp = "";
        /// <summary>
        /// Holds the text that check_method uses as a case-insensitive regex against a message's
        /// first line. Request entries are method names; response entries are bare status codes
        /// that check_method anchors behind the SIP version.
        /// </summary>
        private static Dictionary<SIPMessageDefinition.Method, string> methodDict = new Dictionary<SIPMessageDefinition.Method, string>();
        /// <summary>
        /// Maps an upper-cased full header name to its one-letter compact form. Keys are
        /// upper-cased because get_sip_header and CheckSIPMessageHeaderValue upper-case the
        /// requested name before the lookup.
        /// </summary>
        private static Dictionary<string, string> headerDict = new Dictionary<string, string>();
        /// <summary>
        /// Reverse table from compact letter to full header name, so a lookup by letter also finds
        /// the long form. Requested names are upper-cased first, so "f" reaches key "F" and gives
        /// "From".
        /// </summary>
        private static Dictionary<string, string> lheaderDict = new Dictionary<string, string>();
        private static Dictionary<SIPMessageDefinition.PayloadType, string> payloadDict = new Dictionary<SIPMessageDefinition.PayloadType, string>();

        /// <summary>
        /// Passes the queue's own end-of-data flag through; nothing in this class changes it.
        /// </summary>
        internal bool EndOfData
        {
            get { return messageQueue.EndOfData; }
        }


        [Category("Options")]
        [Description("Get/set the query position of the result Queue")]
        public uint QueryPosition
        {
            get { return (UInt32)messageQueue.CurrentPosition; }
            set { messageQueue.CurrentPosition = (UInt32)value; }

        }


        /// <summary>
        /// Starts the inherited rules with FindNext, so a search steps forward from the current
        /// position unless SearchMethod is changed.
        /// </summary>
        internal SIPQuery(ISIPMessageQueue queue)
            : base(QueueNavigationMethod.FindNext, false)
        {
            messageQueue = queue;
        }


        /// <summary>
        /// Runs once, before first use of the class, and fills all four shared tables.
        /// Dictionary.Add throws on a repeated key, so each key can appear only once in these
        /// lists.
        /// </summary>
        static SIPQuery()
        {
            methodDict.Add(SIPMessageDefinition.Method.REGISTER, "REGISTER");
            methodDict.Add(SIPMessageDefinition.Method.INVITE, "INVITE");
            methodDict.Add(SIPMessageDefinition.Method.ACK, "ACK");
            methodDict.Add(SIPMessageDefinition.Method.BYE, "BYE");
            methodDict.Add(SIPMessageDefinition.Method.CANCEL, "CANCEL");
            methodDict.Add(SIPMessageDefinition.Method.OPTIONS, "OPTIONS");
            methodDict.Add(SIPMessageDefinition.Method.SUBSCRIBE, "SUBSCRIBE");
            methodDict.Add(SIPMessageDefinition.Method.PRACK, "PRACK");
            methodDict.Add(SIPMessageDefinition.Method.UPDATE, "UPDATE");
            methodDict.Add(SIPMessageDefinition.Method.NOTIFY, "NOTIFY");
            methodDict.Add(SIPMessageDefinition.Method.PUBLISH, "PUBLISH");
            methodDict.Add(SIPMessageDefinition.Method.MESSAGE, "MESSAGE");
            methodDict.Add(SIPMessageDefinition.Method.REFER, "REFER");
            // FindSIPMessage returns true for CURRENT before it reads this table, so the waiting
            // queries never use this text as a pattern.
            methodDict.Add(SIPMessageDefinition.Method.CURRENT, "The Current Message Will Just Return True");
            // Response codes are stored bare. check_method turns "180" into
            // "^SIP/\d+\.\d+\s+180\b", so "SIP/2.0 180 Ringing" matches, while "INVITE
            // sip:180@host SIP/2.0" and "SIP/2.0 1800" do not.
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_100_TRYING, "100");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_180_RINGING, "180");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_181_CALL_IS_BEBING_FORWARD, "181");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_182_QUEUED, "182");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_183_SESSION_PROGRESS, "183");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_200_OK, "200");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_202_ACCEPTED, "202");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_300_MULTIPLE_CHOICES, "300");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_301_MOVED_PERMANENTLY, "301");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_302_MOVED_TEMPORARILY, "302");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_305_USE_PROXY, "305");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_380_ALTERNATIVE_SERVICE, "380");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_400_BAD_REQUEST, "400");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_401_UNAUTHORIZED, "401");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_402_PAYMENT_REQUIRED, "402");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_403_FORBIDDEN, "403");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_404_NOT_FOUND, "404");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_405_METHOND_NOT_ALLOWED, "405");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_406_NOT_ACCEPTABLE, "406");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_407_PROXY_AUTHENTICATION_REQUIRED, "407");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_408_REQUEST_TIMEOUT, "408");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_410_GONE, "410");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_412_CONDITIONAL_REQUEST_FAILED, "412");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_413_REQUEST_ENTITY_TOO_LARGE, "413");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_414_REQUEST_URL_TOO_LONG, "414");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_415_UNSUPPORTED_MEDIA_TYPE, "415");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_416_REQUEST_TIMEOUT, "416");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_420_BAD_EXTENSION, "420");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_421_EXTENSION_REQUIRED, "421");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_423_INTERVAL_TOO_BRIEF, "423");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_480_TEMPORARILY_UNAVAILABLE, "480");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_481_CALL_TRANSACTION_DOES_NOT_EXIST, "481");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_482_LOOP_DETECTED, "482");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_483_TOO_MANY_HOPS, "483");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_484_ADDRESS_INCOMPLETE, "484");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_485_AMBIGUOUS, "485");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_486_BUSY, "486");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_487_REQUEST_TERMINATED, "487");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_488_NOT_ACCEPTABLE_HERE, "488");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_489_BAD_EVENT, "489");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_491_REQUEST_PENDING, "491");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_493_UNDECIPHERABLE, "493");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_500_SERVER_INTERNAL_ERROR, "500");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_501_NOT_IMPLEMENTED, "501");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_502_BAD_GATEWAY, "502");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_503_SERVICE_UNAVAILABLE, "503");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_504_SERVER_TIMEOUT, "504");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_505_VERSION_NOT_SUPPORTED, "505");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_513_MESSAGE_TOO_LARGE, "513");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_580_Precondition_Failure, "580");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_600_BUSY_EVERYWHERE, "600");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_603_DECLINE, "603");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_604_DOES_NOT_EXIST_ANYWHERE, "604");
            methodDict.Add(SIPMessageDefinition.Method.RESPONSE_606_NOT_ACCEPTABLE, "606");


            // Each name is upper-cased here to match the upper-cased lookup keys built from
            // callers' names.
            headerDict.Add("Accept-Contact".ToUpper(), "A");
            headerDict.Add("Allow-Events".ToUpper(), "U");
            headerDict.Add("Call-ID".ToUpper(), "I");
            headerDict.Add("Contact".ToUpper(), "M");
            headerDict.Add("Content-Encoding".ToUpper(), "E");
            headerDict.Add("Content-Length".ToUpper(), "L");
            headerDict.Add("Content-Type".ToUpper(), "C");
            headerDict.Add("Event".ToUpper(), "O");
            headerDict.Add("From".ToUpper(), "F");
            headerDict.Add("Referred-By".ToUpper(), "B");
            headerDict.Add("Refer-To".ToUpper(), "R");
            headerDict.Add("Subject".ToUpper(), "S");
            headerDict.Add("Supported".ToUpper(), "K");
            headerDict.Add("To".ToUpper(), "T");
            headerDict.Add("Via".ToUpper(), "V");
            headerDict.Add("Identity".ToUpper(), "Y");
            headerDict.Add("Identity-Info".ToUpper(), "N");
            headerDict.Add("Reject-Contact".ToUpper(), "J");
            headerDict.Add("Request-Disposition".ToUpper(), "D");
            headerDict.Add("Session-Expires".ToUpper(), "X");

            // Letters are stored upper-case. Because lookups upper-case the requested name, a
            // lower-case compact name such as "v" also finds "Via".
            lheaderDict.Add("A", "Accept-Contact");
            lheaderDict.Add("U", "Allow-Events");
            lheaderDict.Add("I", "Call-ID");
            lheaderDict.Add("M", "Contact");
            lheaderDict.Add("E", "Content-Encoding");
            lheaderDict.Add("L", "Content-Length");
            lheaderDict.Add("C", "Content-Type");
            lheaderDict.Add("O", "Event");
            lheaderDict.Add("F", "From");
            lheaderDict.Add("B", "Referred-By");
            lheaderDict.Add("R", "Refer-To");
            lheaderDict.Add("S", "Subject");
            lheaderDict.Add("K", "Supported");
            lheaderDict.Add("T", "To");
            lheaderDict.Add("V", "Via");
            lheaderDict.Add("Y", "Identity");
            lheaderDict.Add("N", "Identity-Info");
            lheaderDict.Add("J", "Reject-Contact");
            lheaderDict.Add("D", "Request-Disposition");
            lheaderDict.Add("X", "Session-Expires");

            payloadDict.Add(SIPMessageDefinition.PayloadType.AMR_WB, "107");
            payloadDict.Add(SIPMessageDefinition.PayloadType.AMR, "97");
            payloadDict.Add(SIPMessageDefinition.PayloadType.DTMF, "110");
        }


        /// <summary>
        /// Polls the queue for up to timeOut seconds through WaitSIPMessage. On success the queue
        /// is left on the matching message, which later checks then read.
        /// </summary>
        internal bool QuerySIPMessage(SIPMessageDefinition.Method method, SIPMessageDefinition.MessageDirection direction, int servnum, int timeOut)
        {
            string logStr = "Finding " + direction + " " + method + " within " + timeOut + " Seconds from Server Number " + servnum;
            DLSLogging.Trace(logStr);
            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, logStr);

            bool result = WaitSIPMessage(method, direction, servnum, timeOut);

            return result;
        }

        /// <summary>
        /// Runs the same wait, then copies TimeStamp and InstanceId out whether or not a match was
        /// found. On failure they describe the last message examined, or keep earlier values if no
        /// message was read.
        /// </summary>
        internal bool QuerySIPMessage(SIPMessageDefinition.Method method, SIPMessageDefinition.MessageDirection direction, int servnum, int timeOut, ref string timestamp, ref int instid)
        {
            string logStr = "Finding " + direction + " " + method + " within " + timeOut + " Seconds";
            DLSLogging.Trace(logStr);
            DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, logStr);

            bool result = WaitSIPMessage(method, direction, servnum, timeOut);

            timestamp = TimeStamp;
            instid = InstanceId;
            return result;
        }

        /// <summary>
        /// Finds messageOne, then messageTwo, both within one overall timeOut. It compares the gap
        /// between their queue time stamps, not the wall-clock time of finding them, against an
        /// inclusive range. Example: with delayMin 1 and delayMax 3, stamps 2.5 seconds apart give
        /// true and stamps 3.2 seconds apart give false.
        /// </summary>
        internal bool QuerySIPMessages(
            SIPMessageDefinition.Method messageOne, SIPMessageDefinition.MessageDirection directionOne,
            SIPMessageDefinition.Method messageTwo, SIPMessageDefinition.MessageDirection directionTwo,
            int servnum,
            int delayMin, int delayMax,
            int timeOut)
        {
            string str = string.Empty;
            // Wall-clock start, used only to shrink the time left for the second search.
            DateTime start = DateTime.Now;

            // Find first SIP message
            if (!WaitSIPMessage(messageOne, directionOne, servnum, timeOut))
            {
                str = "Fail to Find Message One.";
                DLSLogging.Trace(str);
                DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, str);
                return false;
            }

            // Find when the first SIP message arrives
            DateTime time1st = GetMessageTime();

            // Find second SIP message
            int remainder = timeOut - (int)(DateTime.Now - start).TotalSeconds;
            // Elapsed seconds are truncated before subtracting: with timeOut 10 and 9.8 seconds
            // spent on the first search, remainder is 10 - 9 = 1. At zero or below there is no
            // time left to search, so the method stops here.
            if (remainder <= 0)
            {
                str = "Error, Left Time Less Than Zero.";
                DLSLogging.Trace(str);
                DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, str);
                return false;
            }
            // The second search starts from the position where the first match left the queue,
            // because FindSIPMessage stays on a match.
            if (!WaitSIPMessage(messageTwo, directionTwo, servnum, remainder))
            {
                str = "Fail to Find Message Two Within " + remainder + " Seconds";
                DLSLogging.Trace(str);
                DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, str);
                return false;
            }

            // Find when the second SIP message arrives
            DateTime time2nd = GetMessageTime();

            // Calculate the delay between messages
            double delay = (time2nd - time1st).TotalSeconds;
            // A second message stamped earlier than the first gives a negative delay, which fails
            // any range whose delayMin is zero or more.
            str = "Second Message Came " + delay + " Seconds Later";
            DLSLogging.Trace(str);
            DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, str);

            // Check if within the limit
            return delay >= delayMin && delay <= delayMax;
        }

        /// <summary>
        /// Runs the same sequence as the overload above. timestamp and instid are written only
        /// after both messages are found, so on any earlier failure the caller's values are left
        /// untouched.
        /// </summary>
        internal bool QuerySIPMessages(
            SIPMessageDefinition.Method messageOne, SIPMessageDefinition.MessageDirection directionOne,
            SIPMessageDefinition.Method messageTwo, SIPMessageDefinition.MessageDirection directionTwo,
            int servnum,
            int delayMin, int delayMax,
            int timeOut, ref string timestamp, ref int instid)
        {
            string str = string.Empty;
            DateTime start = DateTime.Now;

            // Find first SIP message
            if (!WaitSIPMessage(messageOne, directionOne, servnum, timeOut))
            {
                str = "Fail to Find Message One.";
                DLSLogging.Trace(str);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, str);
                return false;
            }

            // Find when the first SIP message arrives
            DateTime time1st = GetMessageTime();

            // Find second SIP message
            int remainder = timeOut - (int)(DateTime.Now - start).TotalSeconds;
            if (remainder <= 0)
            {
                str = "Error, Left Time Less Than Zero.";
                DLSLogging.Trace(str);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, str);
                return false;
            }
            if (!WaitSIPMessage(messageTwo, directionTwo, servnum, remainder))
            {
                str = "Fail to Find Message Two Within " + remainder + " Seconds";
                DLSLogging.Trace(str);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, str);
                return false;
            }

            // Find when the second SIP message arrives
            DateTime time2nd = GetMessageTime();

            // Calculate the delay between messages
            double delay = (time2nd - time1st).TotalSeconds;
            str = "Second Message Came " + delay + " Seconds Later";
            DLSLogging.Trace(str);
            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, str);

            // GetMessageTime uses a different GetMessage overload that does not touch these
            // fields. They therefore still describe the second matched message, which was read
            // while matching it.
            instid = InstanceId;
            timestamp = TimeStamp;
            // Check if within the limit
            return delay >= delayMin && delay <= delayMax;
        }

        /// <summary>
        /// Checks that the message arrives inside a window. It must not be found during the first
        /// delayMin seconds and must then be found within the next delayMax - delayMin seconds.
        /// Example: with delayMin 2 and delayMax 5, a match within 2 seconds fails; otherwise the
        /// method waits up to 3 more seconds. An empty or inverted window returns false without
        /// searching.
        /// </summary>
        internal bool QuerySIPMessage(SIPMessageDefinition.Method method, SIPMessageDefinition.MessageDirection direction, int servnum, int delayMin, int delayMax)
        {
            string str = "To Check SIP Message Comes Between " + delayMin + " and " + delayMax;
            DLSLogging.Trace(str);
            DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, str);

            if (delayMin >= delayMax)
            {
                return false;
            }

            // With delayMin 0, WaitSIPMessage returns false at once without searching, so this
            // early phase is skipped and the whole window is searched below.
            if (WaitSIPMessage(method, direction, servnum, delayMin))
            {
                str = "Message Comes Too Soon (Less Than " + delayMin + " Seconds";
                DLSLogging.Trace(str);
                DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, str);
                return false;
            }
            str = "No Message Found within " + delayMin + " Seconds";
            DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, str);

            // The second wait continues from the position that the first, failed wait restored.
            if (WaitSIPMessage(method, direction, servnum, (delayMax - delayMin)))
            {
                str = "Found SIP Message in Another " + (delayMax - delayMin) + " Seconds";
                DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, str);
                return true;
            }
            else
            {
                str = "Fail to Find SIP Message in Another " + (delayMax - delayMin) + " Seconds";
                DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, str);
                return false;
            }
        }

        /// <summary>
        /// Runs the same window check as the overload above and also reports which message was
        /// seen.
        /// </summary>
        internal bool QuerySIPMessage(SIPMessageDefinition.Method method, SIPMessageDefinition.MessageDirection direction, int servnum, int delayMin, int delayMax, ref string timestamp, ref int instid)
        {
            string str = "To Check SIP Message Comes Between " + delayMin + " and " + delayMax;
            DLSLogging.Trace(str);
            DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, str);

            // Cleared first, so the early return for an empty or inverted window hands back 0 and
            // an empty stamp rather than the caller's old values.
            instid = 0;
            timestamp = "";

            if (delayMin >= delayMax)
            {
                return false;
            }

            if (WaitSIPMessage(method, direction, servnum, delayMin))
            {
                // A match in the early phase counts as a failure, but the matched message is still
                // reported so the caller can see what arrived too soon.
                timestamp = TimeStamp;
                instid = InstanceId;
                str = "Message Comes Too Soon (Less Than " + delayMin + " Seconds";
                DLSLogging.Trace(str);
                DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, str);
                return false;
            }
            str = "No Message Found within " + delayMin + " Seconds";
            DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, str);

            if (WaitSIPMessage(method, direction, servnum, (delayMax - delayMin)))
            {
                timestamp = TimeStamp;
                instid = InstanceId;
                str = "Found SIP Message in Another " + (delayMax - delayMin) + " Seconds";
                DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, str);
                return true;
            }
            else
            {
                // On failure these describe the last message examined during the search, or an
                // earlier one if nothing was read.
                timestamp = TimeStamp;
                instid = InstanceId;
                str = "Fail to Find SIP Message in Another " + (delayMax - delayMin) + " Seconds";
                DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, str);
                return false;
            }
        }

        /// <summary>
        /// Convenience overload that discards the time stamp and instance id.
        /// </summary>
        internal bool CheckSIPHeader(string headerName, ref string messagebuffer)
        {
            string timestamp = string.Empty;
            int instid = 0;
            return CheckSIPHeader(headerName, ref messagebuffer, ref timestamp, ref instid);

        }
        /// <summary>
        /// Looks for the header in the message at the current queue position, first by the given
        /// name and then by its alternate full or compact form. messagebuffer receives the whole
        /// unfolded header line, or an empty string when no line starts with the name.
        /// </summary>
        internal bool CheckSIPHeader(string headerName, ref string messagebuffer, ref string timestamp, ref int instid)
        {
            string str = "Check SIP Header " + headerName;
            DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, str);

            messagebuffer = get_sip_header(headerName);
            timestamp = TimeStamp;
            instid = InstanceId;
            // get_sip_header signals "not found" with an empty string, so an empty result is the
            // only false case.
            if (messagebuffer.Length == 0)
            {
                return false; //SIP Header Name Not Found
            }
            else
            {
                return true; //SIP Header Found
            }
        }

        /// <summary>
        /// Inverse of CheckSIPHeader. messagebuffer is still filled, with the header line when one
        /// exists.
        /// </summary>
        internal bool CheckNoSIPHeader(string headerName, ref string messagebuffer)
        {
            return !(CheckSIPHeader(headerName, ref messagebuffer));
        }

        internal bool CheckNoSIPHeader(string headerName, ref string messagebuffer, ref string timestamp, ref int instid)
        {
            return !(CheckSIPHeader(headerName, ref messagebuffer, ref timestamp, ref instid));
        }

        internal bool CheckSIPMessageHeaderValue(string headerName, string value, ref string messagebuffer)
        {
            string timestamp = string.Empty;
            int instid = 0;
            return CheckSIPMessageHeaderValue(headerName, value, ref messagebuffer, ref timestamp, ref instid);
        }
        /// <summary>
        /// Finds header lines that start with the name, first in the given form and then in its
        /// compact or full alternate. Each line is tested against value as a case-insensitive
        /// regex, and the method returns on the first match. messagebuffer, timestamp and instid
        /// are set for every line whose name matches, so on false they show the last candidate
        /// line; with no candidate they stay as the caller passed them.
        /// </summary>
        internal bool CheckSIPMessageHeaderValue(string headerName, string value, ref string messagebuffer, ref string timestamp, ref int instid)
        {
            // Accepts the name with or without its colon and then appends exactly one, so "To"
            // matches "To: ..." but not a header such as "Topic: ...".
            headerName = headerName.TrimEnd(':');
            string match = headerName + ":";
            string str = "Check SIP Header " + headerName + " with value " + value;
            DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, str);

            string line;
            // Headers are read once and reused for both passes.
            ArrayList headers = get_sip_headers();

            foreach (string header in headers)
            {
                line = header;
                if (is_value_begin_line(match, line))
                {
                    messagebuffer = line;
                    timestamp = TimeStamp;
                    instid = InstanceId;
                    if (is_value_in_line(value, line))
                        return true;
                }
            }

            // The second pass uses the alternate form: "From" becomes "F" through headerDict, and
            // "f" becomes "From" through lheaderDict. Names found in neither table skip this pass.
            headerName = headerName.ToUpper();
            if (headerDict.ContainsKey(headerName))
            {
                match = headerDict[headerName];
            }
            else if (lheaderDict.ContainsKey(headerName))
            {
                match = lheaderDict[headerName];
            }
            else
            {
                match = string.Empty;
            }
            if (match.Length > 0)
            {
                match += ":";
                foreach (string header in headers)
                {
                    line = header;
                    if (is_value_begin_line(match, line))
                    {
                        messagebuffer = line;
                        timestamp = TimeStamp;
                        instid = InstanceId;
                        if (is_value_in_line(value, line))
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Inverse of the value check; it is also true when the header is absent.
        /// </summary>
        internal bool CheckNoSIPMessageHeaderValue(string headerName, string value, ref string messagebuffer)
        {
            return !(CheckSIPMessageHeaderValue(headerName, value, ref messagebuffer));
        }

        internal bool CheckNoSIPMessageHeaderValue(string headerName, string value, ref string messagebuffer, ref string timestamp, ref int instid)
        {
            return !(CheckSIPMessageHeaderValue(headerName, value, ref messagebuffer, ref timestamp, ref instid));
        }

        internal bool CheckSIPMessageFirstLineValue(string value, ref string messagebuffer)
        {
            string timestamp = string.Empty;
            int instid = 0;
            return CheckSIPMessageFirstLineValue(value, ref messagebuffer, ref timestamp, ref instid);
        }
        /// <summary>
        /// Unlike the header checks, the first line is tested with a plain, case-sensitive
        /// substring search, so value is not treated as a pattern here.
        /// </summary>
        internal bool CheckSIPMessageFirstLineValue(string value, ref string messagebuffer, ref string timestamp, ref int instid)
        {
            string str = "Check First Line  with value " + value;

            string line = get_sip_method();
            messagebuffer = line;
            timestamp = TimeStamp;
            instid = InstanceId;
            DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, str);
            return (line.Contains(value));
        }

        /// <summary>
        /// Walks the queue with messageQueue.FindSIPMessage, using this object's search rules,
        /// until a message matches server number, direction and method. On a match the queue stays
        /// on that message; when the queue runs out, the start position is restored. SearchMethod
        /// is returned to its entry value on both paths. CURRENT matches the current message
        /// without any search.
        /// </summary>
        private bool FindSIPMessage(SIPMessageDefinition.Method method, SIPMessageDefinition.MessageDirection direction, int servernumber)
        {
            if (method == SIPMessageDefinition.Method.CURRENT)
                return true;

            object origPosition;
            QueueNavigationMethod origMethod;
            bool origMethodChanged = false;
            string msgLine;

            // Without a starting position there is nothing to restore on failure, so the search is
            // refused.
            origPosition = messageQueue.CurrentPosition;
            if (origPosition == null)
            {
                DLSLogging.Trace("Find SIP Message failed, could not get current position in the SIP queue");
                return false;
            }

            origMethod = SearchMethod;

            while (messageQueue.FindSIPMessage(this))
            {
                // After the first step, FindFirst or FindLast is changed to FindNext or
                // FindPrevious. Later steps then move on from the message just checked instead of
                // asking for the first or last one again.
                if (SearchMethod == QueueNavigationMethod.FindFirst) //If first reset method to next
                {
                    origMethodChanged = true;
                    SearchMethod = QueueNavigationMethod.FindNext;
                }
                else //If last reset method to previous
                    if (SearchMethod == QueueNavigationMethod.FindLast)
                    {
                        origMethodChanged = true;
                        SearchMethod = QueueNavigationMethod.FindPrevious;
                    }

                DLSLogging.Trace("find sip message at position ", messageQueue.CurrentPosition);
                // Each get_sip_* call re-reads and re-parses the current message from the queue.
                // The server number test comes first.
                if (servernumber != get_sip_servernumber())
                {
                    DLSLogging.Trace("SIP server number mis-match, continue");
                    DLSLogging.Trace("get_sip_servernumber is", get_sip_servernumber());
                    continue;
                }

                // get_sip_direction maps a raw direction of 0 to UpLink and any other value to
                // DownLink.
                if (direction != get_sip_direction())
                {
                    DLSLogging.Trace("SIP direction mis-match, continue");
                    continue;
                }

                msgLine = get_sip_method();
                DLSLogging.Trace("find sip message ", msgLine);
                if (check_method(method, msgLine))
                {
                    DLSLogging.Trace("SIP method match, return");

                    // Reset method to what it was
                    if (origMethodChanged)
                        SearchMethod = origMethod;

                    return true;
                }
            }

            // Restoring the position means a failed search leaves a later check reading the
            // message that was current before the search. The TimeStamp, InstanceId and ServerNum
            // fields are not restored.
            messageQueue.CurrentPosition = origPosition;

            // Reset method to what it was
            if (origMethodChanged)
                SearchMethod = origMethod;

            return false;
        }

        /// <summary>
        /// Makes a single pass over the queue from the current position. At each message the list
        /// is tried in order, and the first entry with the same server number, direction and method
        /// is copied to m_SIPMessage while the queue stays on that message. If nothing matches, the
        /// position is restored, m_SIPMessage is untouched and DLS_ERROR is returned; an empty list
        /// always ends that way after scanning.
        /// </summary>
        internal DLSResultEnum FindAnySIPMessageOfListInQueue(SIPMessage[] SIPMessageList, ref SIPMessage m_SIPMessage)
        {
            object origPosition;
            SIPMessageDefinition.MessageDirection newdir;
            int newservnum;
            string msgLine;

            origPosition = messageQueue.CurrentPosition;

            if (origPosition == null)
            {
                DLSLogging.Trace("FindAnySIPMessageOfListInQueue() Find SIP Message failed, could not get current position in the SIP queue");
                return DLSResultEnum.DLS_ERROR;
            }

            while (messageQueue.FindSIPMessage(this))
            {
                // The three values are read once per message, so every list entry is compared
                // against the same parse.
                newservnum = get_sip_servernumber();
                newdir = get_sip_direction();
                msgLine = get_sip_method();

                foreach (SIPMessage s in SIPMessageList)
                    if ((newservnum == s.ServerNum) && (newdir == s.Direction) && (check_method(s.Method, msgLine)))
                    {
                        m_SIPMessage = s;
                        return DLSResultEnum.DLS_SUCCESS;
                    }
            }

            messageQueue.CurrentPosition = origPosition;
            return DLSResultEnum.DLS_ERROR;
        }

        /// <summary>
        /// Repeats a full search until one succeeds or timeOut seconds of wall-clock time pass,
        /// pausing half a second after each failed search. A timeOut of zero or less returns false
        /// without searching. Time spent inside each search also counts, so a 3-second timeout
        /// allows about six attempts or fewer.
        /// </summary>
        private bool WaitSIPMessage(SIPMessageDefinition.Method method, SIPMessageDefinition.MessageDirection direction, int servnum, int timeOut)
        {

            DateTime startTime = DateTime.Now;

            while ((DateTime.Now - startTime) < TimeSpan.FromSeconds(timeOut))
            {
                if (FindSIPMessage(method, direction, servnum))
                {
                    return true;
                }
                else
                {
                    // Without this pause the loop would re-search the queue continuously for the
                    // whole timeout.
                    System.Threading.Thread.Sleep(500);
                }

            }

            return false;
        }

        /// <summary>
        /// Reads the time stamp of the current message through the GetMessage overload that also
        /// returns data and an end flag. The stamp is parsed with DateTime.Parse under the current
        /// culture, and text it cannot parse throws FormatException to the caller.
        /// </summary>
        private DateTime GetMessageTime()
        {
            string time = "";
            string data = "";
            bool finished = false;

            messageQueue.GetMessage(out time, out data, out finished);

            return DateTime.Parse(time);
        }

        /// <summary>
        /// The mapped text is used as a case-insensitive regex that can match anywhere in the first
        /// line; a response code must follow the SIP version at the start of the line. "ACK" also
        /// matches inside "PRACK", so that case is ruled out below. An unmapped
        /// method logs and throws KeyNotFoundException.
        /// </summary>
        internal bool check_method(SIPMessageDefinition.Method method, string methodLine)
        {
            bool result;
            try
            {
                result = false;
                string pattern = methodDict[method];
                // The enum member's name, not the table text, decides whether anchoring applies.
                // Only members whose names begin with RESPONSE_ are anchored, so request method
                // names may match anywhere in the line.
                if (method.ToString().StartsWith("RESPONSE_"))
                    pattern = @"^SIP/\d+\.\d+\s+" + pattern + @"\b";
                result = is_value_in_line(pattern, methodLine);
                if (method == SIPMessageDefinition.Method.ACK && methodLine.ToLower().Contains("prack"))
                {
                    DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, "Return false when looking for ACK in PRACK");
                    result = false;
                }
                return result;
            }
            catch (KeyNotFoundException e)
            {
                DLSLogging.Trace("Error method not defined " + e.ToString());
                throw e;
            }
        }

        /// <summary>
        /// value is a regex, not literal text: "a.b" also matches "axb". Characters such as '+',
        /// '(' or '?' in a caller's value change its meaning, and an invalid pattern throws
        /// ArgumentException.
        /// </summary>
        private bool is_value_in_line(string value, string line)
        {
            return Regex.IsMatch(line, value, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Returns true when any pattern matches the line; an empty array gives false.
        /// </summary>
        private bool is_value_in_line(string[] values, string line)
        {
            foreach (string value in values)
            {
                if (Regex.IsMatch(line, value, RegexOptions.IgnoreCase))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Literal, case-insensitive prefix test; no regex meaning applies here.
        /// </summary>
        private bool is_value_begin_line(string value, string line)
        {
            return line.StartsWith(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Index 0 of the parsed lines is the request or status line. Reading it also refreshes the
        /// shared message fields.
        /// </summary>
        private string get_sip_method()
        {
            return get_sip_message()[0];
        }

        /// <summary>
        /// Returns the first header line whose name matches, using the same two passes as
        /// CheckSIPMessageHeaderValue, or string.Empty when neither form is present.
        /// </summary>
        private string get_sip_header(string headerName)
        {
            headerName = headerName.TrimEnd(':');
            string match = headerName + ":";
            ArrayList headers = get_sip_headers();

            foreach (string header in headers)
            {
                if (is_value_begin_line(match, header))
                {
                    return header;
                }
            }

            headerName = headerName.ToUpper();
            if (headerDict.ContainsKey(headerName))
            {
                match = headerDict[headerName];
            }
            else if (lheaderDict.ContainsKey(headerName))
            {
                match = lheaderDict[headerName];
            }
            else
            {
                match = string.Empty;
            }
            if (match.Length > 0)
            {
                match += ":";
                foreach (string header in headers)
                {
                    if (is_value_begin_line(match, header))
                    {
                        return header;
                    }
                }
            }

            return string.Empty;
        }

        /// <summary>
        /// Returns header lines from the line after the first line up to the first empty line. A
        /// line that starts with whitespace is folded into the previous header; each piece is
        /// trimmed and the pieces are joined without a space, so "Via: a," followed by "  b"
        /// becomes "Via: a,b".
        /// </summary>
        private ArrayList get_sip_headers()
        {
            ArrayList headers = new ArrayList();
            string[] lines = get_sip_message();
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Length != 0)
                {
                    string headers_temp = lines[i].Trim();
                    while (i + 1 < lines.Length && lines[i + 1].Length > 0 && char.IsWhiteSpace(lines[i + 1][0]))
                    {
                        headers_temp += lines[++i].Trim();
                    }
                    headers.Add(headers_temp);
                }
                else
                {
                    break;
                }
            }
            return headers;
        }

        /// <summary>
        /// Returns the lines of the selected body entity that come before its first empty line; if
        /// the entity has no empty line, the result is empty.
        /// </summary>
        private string[] get_sip_headers(string contentType)
        {
            string[] lines = get_sip_body(contentType);
            int headersLen = 0;

            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Length == 0)
                {
                    headersLen = i;
                    break;
                }
            }

            return lines.Take(headersLen).ToArray();
        }

        /// <summary>
        /// get_sip_message fills the raw direction through its ref parameter. A value of 0 means
        /// UpLink; every other value, including the -1 start value, means DownLink.
        /// </summary>
        private SIPMessageDefinition.MessageDirection get_sip_direction()
        {
            int direction = -1;
            get_sip_message(ref direction);

            if (direction == 0)
            {
                return SIPMessageDefinition.MessageDirection.UpLink;
            }

            return SIPMessageDefinition.MessageDirection.DownLink;

        }

        /// <summary>
        /// The call is made only for its side effect of refreshing ServerNum from the current
        /// message.
        /// </summary>
        private int get_sip_servernumber()
        {
            get_sip_message();
            return ServerNum;
        }

        /// <summary>
        /// Returns true when the first body entity of the current message has at least one line
        /// before its first blank or boundary line.
        /// </summary>
        internal bool CheckBody()
        {
            return get_sip_body().Length > 0;
        }

        /// <summary>
        /// Runs the same test for a chosen content type and entity index; get_sip_body counts the
        /// index.
        /// </summary>
        internal bool CheckBody(string contentType, int entityIndex)
        {
            return get_sip_body(contentType, entityIndex).Length > 0;
        }

        /// <summary>
        /// Collects SDP lines from the current message. Starting at the first line that contains
        /// "v=" anywhere, not only at its start, every later non-empty line is added, whichever
        /// body part it belongs to. A message with no such line gives an empty list.
        /// </summary>
        private ArrayList get_sdp_body()
        {
            ArrayList SDP = new ArrayList();
            string[] lines = get_sip_message();

            bool parse_body = false;

            for (int i = 0; i < lines.Length; i++)
            {
                if (lines[i].Contains(SIPMessageDefinition.SDPField.v + "="))
                {
                    parse_body = true;
                    SDP.Add(lines[i]);
                }
                else if (parse_body)
                {
                    if (lines[i].Length != 0)
                    {
                        SDP.Add(lines[i]);
                    }
                }
            }
            return SDP;
        }


        // use to get xml string without knowing anything about structure
        private string get_xml_body()
        {
            // An empty content type matches any part, and an index of -1 is raised to 0 inside
            // get_sip_body.
            return get_xml_body(string.Empty, -1);
        }

        private string get_xml_body(string contentType)
        {
            return get_xml_body(contentType, -1);
        }

        /// <summary>
        /// Joins the selected entity's lines with "\n", without the part's own headers.
        /// </summary>
        private string get_xml_body(string contentType, int entityIndex)
        {
            string[] lines = get_sip_body(contentType, entityIndex);

            return string.Join("\n", lines);
        }

        private string[] get_sip_message()
        {
            int direction = -1;

            return get_sip_message(ref direction);
        }

        /// <summary>
        /// Reads the current queue message with its direction, time stamp, instance id and server
        /// number, stores the last three in the shared fields, and returns the text split into
        /// lines. Any failure, including a bad Content-Length during parsing, is rethrown as a
        /// plain Exception that carries only the original message text.
        /// </summary>
        private string[] get_sip_message(ref int direction)
        {
            string data;

            int tempInstance = 0;
            int tempServerNum = 0;
            string tempStamp = "";

            try
            {

                messageQueue.GetMessage(out data, out direction, out tempStamp, out tempInstance, out tempServerNum);
                // new version incorporates timestamp and server number 
                TimeStamp = tempStamp;
                InstanceId = tempInstance;
                ServerNum = tempServerNum;

                return ParseSIPMessage(data);
            }
            catch (Exception e)
            {
                throw new Exception("Error occurred getting SIP Message details: " + e.Message.ToString());
            }
        }

        /// <summary>
        /// Splits raw message text into lines while tracking header and body state.
        /// Content-Encoding and Content-Length, in full or compact form, are noted from header
        /// lines. When a body line arrives under gzip encoding, the compressed span is cut from the
        /// raw text, inflated and parsed recursively, and its lines replace the raw line in place.
        /// </summary>
        private string[] ParseSIPMessage(string data)
        {

            ArrayList messageList = new ArrayList();

            string contentEncoding = string.Empty;
            int contentLength = 0;
            bool lineBegin = true;
            int lineStart = 0;

            // Both CRLF and bare LF end a line. The loop runs once more than the break count to
            // keep the text after the last break, so "a\r\nb" gives "a" and "b", and a trailing
            // break gives a final empty line.
            MatchCollection crlf = Regex.Matches(data, @"\r?\n");
            for (int i = 0; i <= crlf.Count; i++)
            {
                Match match;
                int lineLength;

                if (i < crlf.Count)
                {
                    match = crlf[i];
                    lineLength = (match.Index - lineStart);
                }
                else
                {
                    match = null;
                    lineLength = (data.Length - lineStart);
                }

                string tempLine = data.Substring(lineStart, lineLength);
                messageList.Add(tempLine);

                if (lineLength == 0)
                {
                    // The assignment flips lineBegin on every empty line. The first blank after
                    // headers enters body mode; the next blank flips back to header mode, where
                    // encoding and length are cleared so one section's values do not apply to the
                    // next.
                    if (lineBegin = !lineBegin)
                    {
                        contentEncoding = string.Empty; // headers ended, reset encoding
                        contentLength = 0; // headers ended, reset length
                    }
                }
                else
                {
                    if (lineBegin)
                    {
                        int index = tempLine.IndexOf(':');
                        if (index > 0)
                        {
                            string key = tempLine.Substring(0, index).Trim();
                            string val = tempLine.Substring(index + 1).Trim();

                            switch (key.ToUpper())
                            {
                                case "E": // Content-Encoding
                                case "CONTENT-ENCODING":
                                    contentEncoding = val;
                                    break;
                                case "L": // Content-Length
                                case "CONTENT-LENGTH":
                                    // Non-numeric text throws FormatException here, which
                                    // get_sip_message catches and rewraps.
                                    contentLength = Convert.ToInt32(val);
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    else
                    {
                        switch (contentEncoding)
                        {
                            case "gzip":
                                // The raw compressed text is dropped from the output and replaced
                                // by its inflated lines below.
                                messageList.RemoveAt(messageList.Count - 1);
                                // Compressed bytes can themselves contain line-break characters,
                                // so the span is widened over further breaks until it is at least
                                // Content-Length characters long or the text ends. Example: with
                                // Content-Length 120 and a first piece of 40 characters, the loop
                                // extends the span to the next break, and so on.
                                while (lineLength < contentLength && match != null)
                                {
                                    if (++i < crlf.Count)
                                    {
                                        match = crlf[i];
                                        lineLength = match.Index - lineStart;
                                    }
                                    else
                                    {
                                        match = null;
                                        lineLength = data.Length - lineStart;
                                    }
                                }
                                tempLine = data.Substring(lineStart, lineLength);
                                tempLine = GZipDecompress(tempLine);
                                messageList.AddRange(ParseSIPMessage(tempLine));
                                break;
                            default:
                                break;
                        }
                    }
                }

                // Moves past the line and its terminator of one or two characters. After a gzip
                // span, i has already been advanced to the last break consumed.
                lineStart += lineLength;
                if (match != null)
                    lineStart += match.Length;
            }

            return (messageList.ToArray(typeof(string)) as string[]);
        }

        /// <summary>
        /// Default body: any content type, entity index 1, without the part headers.
        /// </summary>
        private string[] get_sip_body()
        {
            return get_sip_body(string.Empty, 1, false);
        }

        private string[] get_sip_body(string contentType)
        {
            return get_sip_body(contentType, 1, false);
        }

        private string[] get_sip_body(string contentType, int entityIndex)
        {
            return get_sip_body(contentType, entityIndex, false);
        }

        private string[] get_sip_body(string contentType, bool includeHeader)
        {
            return get_sip_body(contentType, 1, includeHeader);
        }

        private string[] get_sip_body(string contentType, int entityIndex, bool includeHeader)
        {
            int direction = -1;

            return get_sip_body(ref direction, contentType, entityIndex, includeHeader);
        }

        private string[] get_sip_body(ref int direction, string contentType)
        {
            return get_sip_body(ref direction, contentType, 1, false);
        }

        private string[] get_sip_body(ref int direction, string contentType, int entityIndex)
        {
            return get_sip_body(ref direction, contentType, entityIndex, false);
        }

        private string[] get_sip_body(ref int direction, string contentType, bool includeHeader)
        {
            return get_sip_body(ref direction, contentType, 1, includeHeader);
        }

        /// <summary>
        /// Finds the entityIndex-th matching entity and returns its lines. Counting starts at -1:
        /// each Content-Type line that matches (any line when contentType is empty) adds one, and
        /// without a multipart boundary the blank line that ends the headers also adds one. For a
        /// single-part message with contentType empty, the Content-Type header makes found 0 and
        /// the blank line makes it 1, so index 0 and index 1 both pick the body.
        /// </summary>
        private string[] get_sip_body(ref int direction, string contentType, int entityIndex, bool includeHeader)
        {
            string[] result;

            string[] lines = get_sip_message(ref direction);
            // Group 1 is the media type up to a space or semicolon, and group 2 is the optional
            // boundary parameter without quotes. For example, "Content-Type:
            // multipart/mixed;boundary=\"xyz\"" gives "multipart/mixed" and "xyz".
            Regex contentRegexp = new Regex(@"^Content-Type:\s*([^\s;]+)(?:.*\bboundary\s*=\s*""?([^"";]*)""?)?", RegexOptions.IgnoreCase);
            string boundary = string.Empty;
            int pos = 1;
            int len = 0;

            int found = -1;
            // A negative index, such as the -1 passed by get_xml_body, is treated as 0.
            if (entityIndex < 0) entityIndex = 0;

            for (int i = pos; i < lines.Length && found != entityIndex; i++)
            {
                string line = lines[i];
                // Folding here joins only lines that begin with a space, without trimming, unlike
                // get_sip_headers, which folds on any whitespace.
                while ((i + 1) < lines.Length && lines[i + 1].Length > 0 && lines[i + 1][0] == ' ')
                {
                    line += lines[++i];
                }

                Match m = contentRegexp.Match(line);
                if (m.Success)
                {
                    if (is_value_in_line("multipart", m.Groups[1].Value))
                    {
                        // Delimiter lines in the body are the boundary value preceded by "--".
                        boundary = "--" + m.Groups[2].Value;
                    }

                    // A multipart header also counts when contentType is empty. So with
                    // contentType empty, index 1 selects the first part of a multipart body: the
                    // top header makes found 0, and the first part's Content-Type makes it 1.
                    if (m.Groups[1].Value.Equals(contentType, StringComparison.OrdinalIgnoreCase) || contentType.Length == 0)
                    {
                        found++;
                        continue;
                    }
                    else
                    {
                        // A non-matching entity is skipped by scanning to the next boundary line.
                        // With no boundary known, the scan runs to the end and ends the search.
                        while (++i < lines.Length)
                        {
                            if (boundary.Length > 0 && lines[i].StartsWith(boundary))
                            {
                                pos = i + 1;
                                break;
                            }
                        }
                    }
                }
                else if (line.Length == 0)
                {
                    // In a multipart body a blank line ends a part's headers, so the part is
                    // skipped to the next boundary. In a single-part message the blank line marks
                    // the start of the body and counts as an entity.
                    if (boundary.Length != 0)
                    {
                        while (++i < lines.Length)
                        {
                            if (lines[i].StartsWith(boundary))
                            {
                                pos = i + 1;
                                break;
                            }
                        }
                    }
                    else
                    {
                        found++;
                        continue;
                    }
                }

            }

            if (found == entityIndex)
            {
                // Without the part headers, pos moves past the first blank line. With
                // includeHeader the result starts at the part's headers and, because it stops at
                // the first blank line, holds only those headers.
                if (!includeHeader)
                {
                    while (pos < lines.Length && lines[pos].Length != 0) pos++;
                    pos++;
                }

                // The entity ends at its first blank line or at the next boundary line, whichever
                // comes first.
                int i = pos;
                for (; i < lines.Length; i++)
                {
                    if (lines[i].Length == 0)
                    {
                        break;
                    }
                    if (boundary.Length > 0 && lines[i].StartsWith(boundary))
                    {
                        break;
                    }
                }

                len = i - pos;
            }

            // When the entity was not found, len stays 0 and nothing is returned.
            result = lines.Skip(pos).Take(len).ToArray();

            return result;

        }

        /// <summary>
        /// Returns true when get_sdp_body finds any line containing "v=".
        /// </summary>
        internal bool CheckSDP()
        {
            return get_sdp_body().Count != 0;
        }

        /// <summary>
        /// Scans SDP lines from the first "t=" line on. With Field NULL, that first "t=" line is
        /// returned. Otherwise the first line from there that matches Field, FieldTag and
        /// FieldValue is returned, and reaching a non-matching "v=" or "m=" line ends the search
        /// with false.
        /// </summary>
        internal bool CheckTimeDesc(SIPMessageDefinition.SDPField Field, string FieldTag, string FieldValue, ref string MessageBuffer)
        {


            string S;
            bool sdpSessionTimeDescFound;

            S = "Check Time Description " + Field + " With Tag " + FieldTag + " with value " + FieldValue;
            DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, S);


            // This only logs: with Field NULL, the tag and value are ignored and the search still
            // runs. The warning appears only when both are non-empty.
            if ((Field == SIPMessageDefinition.SDPField.NULL) && (FieldTag != "" && FieldValue != ""))
            {
                S = "Warning: Field Tag or Value will not accept when Field is NULL";
                DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, S);
            }

            sdpSessionTimeDescFound = false;

            ArrayList sdp = get_sdp_body();

            foreach (string item in sdp)
            {
                string line = item;
                if (is_value_begin_line(SIPMessageDefinition.SDPField.t + "=", line))
                {
                    sdpSessionTimeDescFound = true;
                }


                // Once set, the flag stays set, so any later "t=" lines are scanned as part of the
                // same section.
                if (sdpSessionTimeDescFound)
                {
                    if (Field == SIPMessageDefinition.SDPField.NULL)
                    {
                        MessageBuffer = line;
                        return sdpSessionTimeDescFound;
                    }
                    else
                    {
                        if (is_field_in_line(Field, FieldTag, FieldValue, line))
                        {
                            MessageBuffer = line;
                            return true;
                        }
                        else if (is_value_begin_line(SIPMessageDefinition.SDPField.v + "=", line)
                            || is_value_begin_line(SIPMessageDefinition.SDPField.m + "=", line))
                        {
                            return false;
                        }
                    }

                }
            }

            return false;
        }

        /// <summary>
        /// Walks the "m=" lines, optionally only those matching MediaAnouncements as a regex. Field
        /// NULL returns the first such "m=" line, and Field m tests the "m=" line itself. Any other
        /// field is searched in the lines under that media line, up to the next "m=" line; on a
        /// match MessageBuffer gets the line and MediaPayloadType is set from it.
        /// </summary>
        internal bool CheckMediaDesc(string MediaAnouncements, SIPMessageDefinition.SDPField Field, string FieldTag, string FieldValue, ref string MessageBuffer, ref int MediaPayloadType)
        {
            string S;
            ArrayList sdp;

            S = "Check Media Description:  MediaAnouncements, " + Field + " With Tag " + FieldTag + " with value " + FieldValue;
            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, S);


            if ((Field == SIPMessageDefinition.SDPField.NULL) && (FieldTag != "" && FieldValue != ""))
            {
                S = "Warning: Field Tag or Value will not accept when Field is NULL";
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, S);
            }

            sdp = get_sdp_body();
            for (int i = 0; i < sdp.Count; i++)
            {
                string line = (string)sdp[i];
                if (is_value_begin_line(SIPMessageDefinition.SDPField.m + "=", line))
                {
                    // An empty MediaAnouncements accepts every media line.
                    if (MediaAnouncements != "")
                    {
                        if (!is_value_in_line(MediaAnouncements, line))
                        {
                            continue;
                        }
                    }

                    switch (Field)
                    {
                        case SIPMessageDefinition.SDPField.NULL:
                            MessageBuffer = line;
                            return true;
                        case SIPMessageDefinition.SDPField.m:
                            if (is_field_in_line(Field, FieldTag, FieldValue, line))
                            {
                                MessageBuffer = line;
                                return true;
                            }
                            continue;
                        default:
                            // Moves to the first attribute line of this media section before
                            // scanning it.
                            i++;
                            while (i < sdp.Count)
                            {
                                line = (string)sdp[i];
                                if (is_value_begin_line(SIPMessageDefinition.SDPField.m + "=", line))
                                {
                                    break;
                                }
                                DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, "FTVL", Field, FieldTag, FieldValue, line);


                                if (is_field_in_line(Field, FieldTag, FieldValue, line))
                                {
                                    string SS = "0";
                                    MessageBuffer = line;
                                    if (MessageBuffer.Contains("rtpmap"))
                                    {
                                        // "a=rtpmap:" is 9 characters long, so the three
                                        // characters after it start the payload number:
                                        // "a=rtpmap:97 AMR/8000" gives "97 ", then "97" after
                                        // trimming and splitting. "a=fmtp:" is likewise 7
                                        // characters. A matched line with neither keyword keeps
                                        // "0", so MediaPayloadType becomes 0.
                                        SS = MessageBuffer.Substring(9, 3);
                                    }
                                    else
                                    {
                                        if (MessageBuffer.Contains("fmtp"))
                                        {
                                            SS = MessageBuffer.Substring(7, 3);
                                        }
                                    }

                                    SS = SS.Trim().Split(' ')[0];
                                    // A line too short for the slice throws
                                    // ArgumentOutOfRangeException, and non-numeric text makes
                                    // Convert.ToInt32 throw FormatException; neither is caught in
                                    // this method.
                                    MediaPayloadType = Convert.ToInt32(SS);

                                    return true;
                                }
                                i++;
                            }
                            // The inner scan stopped on the next "m=" line or at the end. Stepping
                            // back one lets the loop's own increment land on that "m=" line, so it
                            // is handled as a new media section.
                            i--;
                            continue;
                    }
                }


            }

            return false;

        }

        /// <summary>
        /// The line must start with the field letter and "=", ignoring case. FieldTag and
        /// FieldValue are then each searched as regexes anywhere in the line, and an empty one is
        /// not tested. Example: Field a with tag "rtpmap" and value "AMR" matches "a=rtpmap:97
        /// AMR/8000".
        /// </summary>
        private bool is_field_in_line(SIPMessageDefinition.SDPField Field, string FieldTag, string FieldValue, string line)
        {
            bool ret = is_value_begin_line(Field + "=", line);
            if (ret && FieldTag != "")
            {
                ret = ret && is_value_in_line(FieldTag, line);
            }
            if (ret && FieldValue != "")
            {
                ret = ret && is_value_in_line(FieldValue, line);
            }

            return ret;
        }


        /// <summary>
        /// Searches the session part of the SDP, from the first "v=" line up to its first "t=" or
        /// "m=" line. Field NULL returns the "v=" line; otherwise the first line matching Field,
        /// FieldTag and FieldValue is returned. A "t=" or "m=" line is itself tested before the
        /// search ends, and a second "v=" line also ends the search with false.
        /// </summary>
        internal bool CheckSessionDesc(SIPMessageDefinition.SDPField Field, string FieldTag, string FieldValue, ref string MessageBuffer)
        {
            string S;
            bool sdpSessionDescFound;

            S = "Check Session Description " + Field + " With Tag " + FieldTag + " with value " + FieldValue;
            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, S);


            if ((Field == SIPMessageDefinition.SDPField.NULL) && (FieldTag != "" && FieldValue != ""))
            {
                S = "Warning: Field Tag or Value will not accept when Field is NULL";
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, S);
            }

            sdpSessionDescFound = false;

            ArrayList sdp = get_sdp_body();

            foreach (string item in sdp)
            {
                string line = item;
                if (is_value_begin_line(SIPMessageDefinition.SDPField.v + "=", line))
                {
                    if (sdpSessionDescFound)
                    {
                        return false;
                    }
                    sdpSessionDescFound = true;
                }


                if (sdpSessionDescFound)
                {
                    if (Field == SIPMessageDefinition.SDPField.NULL)
                    {
                        MessageBuffer = line;
                        return sdpSessionDescFound;
                    }
                    else
                    {
                        if (is_field_in_line(Field, FieldTag, FieldValue, line))
                        {
                            MessageBuffer = line;
                            return true;
                        }
                        else if (is_value_begin_line(SIPMessageDefinition.SDPField.t + "=", line)
                             || is_value_begin_line(SIPMessageDefinition.SDPField.m + "=", line))
                        {
                            return false;
                        }
                    }

                }
            }

            return false;
        }

        /// <summary>
        /// Checks that the body, any content type at entity index 0, starts with an XML
        /// declaration.
        /// </summary>
        internal bool CheckXML()
        {
            return CheckXML("", -1);
        }

        /// <summary>
        /// The test is a case-insensitive prefix check for "&lt;?xml", so an XML body without a
        /// declaration, or with leading whitespace, gives false.
        /// </summary>
        internal bool CheckXML(string contentType, int entityIndex)
        {
            string body = get_xml_body(contentType, entityIndex);
            return is_value_begin_line(@"<?xml", body);
        }

        /// <summary>
        /// Loads the selected body as XML, turns the path into XPath with TranslateXPath, binds
        /// namespaces from the root element and selects nodes. With numNodes -1 any node count is
        /// accepted; a positive numNodes must equal the count. A non-empty values array must also
        /// match the node count, and each node's inner text must match at least one of the values
        /// as a regex. nodes receives the selection, or null when the check stops earlier.
        /// </summary>
        internal bool CheckXmlValues(string contentType, int entityIndex, string xpath, string attribute, int index, string[] values, int numNodes, out XmlNodeList nodes)
        {
            xpath = TranslateXPath(xpath, attribute, index);
            nodes = null;

            string msg = "Check XML " + contentType + (entityIndex > 0 ? "[" + entityIndex + "]" : "") + " with xpath \"" + xpath + "\" for value" + (values.Length > 1 ? "s: " : ": ") + string.Join("; ", values);
            DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, msg);

            if (xpath.Length == 0)
            {
                msg = "Error: Empty XML path";
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, msg);
                return false;
            }

            // A mismatch only logs a warning; the later count checks decide the result.
            if (numNodes != values.Length && numNodes != -1)
            {
                msg = string.Format("Warning: Number of XML path values ({0}) does not match number of expected elements ({1})", values.Length, numNodes);
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, msg);
            }

            string content = get_xml_body(contentType, entityIndex);
            if (content.Length == 0)
            {
                msg = "Warning: SIP Content-Type " + contentType + " not found";
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, msg);
                return false;
            }

            XmlDocument doc = new XmlDocument();
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);

            try
            {
                // Malformed content throws XmlException here and is reported as false below.
                doc.LoadXml(content);

                // XPath 1.0 matches unprefixed names only against elements with no namespace. So
                // with a default namespace, the root's URI is bound to "ns" and unprefixed steps
                // get that prefix.
                if (!string.IsNullOrEmpty(doc.DocumentElement.NamespaceURI))
                {
                    ns.AddNamespace("ns", doc.DocumentElement.NamespaceURI);
                    xpath = UpdateNamespaces(xpath, "ns");
                }

                // Each xmlns attribute on the root is registered under its declared prefix, which
                // is empty for the default namespace. It is registered again under the last word
                // of its URI when that prefix is still free, so "urn:example:params:dialog-info"
                // is also bound to "dialog-info".
                foreach (XmlAttribute attr in doc.DocumentElement.Attributes)
                {
                    char[] delims = new char[] { ':' };
                    Regex uriPattern = new Regex(@"([\w\-\.]+)$");
                    if (attr.Name.StartsWith("xmlns"))
                    {
                        string prefix = "";
                        string[] names = attr.Name.Split(delims, 2);
                        if (names.Length > 1) prefix = names[1];
                        ns.AddNamespace(prefix, attr.Value);
                        Match m = uriPattern.Match(attr.Value);
                        prefix = m.Groups[1].Value;
                        if (!ns.HasNamespace(prefix))
                            ns.AddNamespace(prefix, attr.Value);
                    }
                }
            }
            catch (Exception e)
            {
                msg = "Error: Exception parsing XML content: " + e.Message;
                DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, msg);
                return false;
            }

            try
            {
                // An invalid expression or an unbound prefix throws here and is reported as false.
                nodes = doc.SelectNodes(xpath, ns);
            }
            catch (Exception e)
            {
                msg = "Error: Exception searching XML content: " + e.Message;
                DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, msg);
                return false;
            }

            // Zero selected nodes counts as success only when neither nodes nor values were
            // expected.
            if (nodes == null || nodes.Count == 0)
            {
                msg = "Warning: SIP XML path \"" + xpath + "\" not found";
                DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, msg);
                if (numNodes == 0 && values.Length == 0) return true;
                else return false;
            }
            else if (nodes.Count != numNodes && numNodes > 0)
            {
                msg = string.Format("Warning: Incorrect number of XML elements found ({0}), {1} expected", nodes.Count, numNodes);
                DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, msg);
                return false;
            }
            else if (nodes.Count != values.Length && values.Length > 0)
            {
                msg = string.Format("Warning: Incorrect number of XML elements found ({0}), {1} value{2} expected", nodes.Count, values.Length, values.Length == 1 ? "" : "s");
                DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, msg);
                return false;
            }

            bool result = true;

            if (values.Length > 0)
            {
                for (int i = 0; i < nodes.Count; i++)
                {
                    // Each node is tested against all the values, so the values act as a set of
                    // accepted patterns rather than a per-position list.
                    if (!is_value_in_line(values, nodes[i].InnerText))
                    {
                        msg = string.Format("Warning: SIP XML value[{0}] did not match: expected \"{1}\", found \"{2}\"", i, values[i], nodes[i].InnerText);
                        DLSLogging.Trace(DLSLogging.DLSFilter.USR_DBG, msg);
                        result = false;
                    }
                }
            }

            return result;
        }

        private string TranslateXPath(string xpath, string attribute, int index)
        {
            if (xpath.Length > 0 && !(xpath.Contains('/')))
            {
                xpath = xpath.Replace('.', '/');
                Match m = Regex.Match(xpath, @"^\w+\((.+)\)$");

                if (m.Success)
                {
                    if (m.Groups[1].Value[0] != '/')
                    {
                        int index2 = m.Groups[1].Index;
                        xpath = xpath.Insert(index2, "/");
                    }
                }
                else if (xpath[0] != '/')
                {
                    xpath = '/' + xpath;
                }
            }

            // An index of -1 means no index predicate.
            if (index != -1) xpath += "[" + index.ToString() + "]";

            if (attribute.Length > 0)
            {
                xpath += "/@" + attribute;
            }

            return xpath;
        }

        private string UpdateNamespaces(string path, string ns)
        {
            if (ns != null)
            {
                Regex pattern = new Regex(@"^(?:\w+\()?(?:\w+::)?(\w+:)?(\w[\w\.\-\ ]*)(?:\))?(?:\[\s*(?:[a-zA-Z]\w*\(.+?\)|@\w[\w\.\-\ :]*|(\w+:)?([a-zA-Z][\w\.\-\ ]*)).*?\])?");
                string[] steps = path.Split('/');
                for (int i = 0; i < steps.Length; i++)
                {
                    string step = steps[i];
                    Match m = pattern.Match(step);
                    if (m.Success)
                    {
                        GroupCollection groups = m.Groups;
                        // The predicate name is prefixed first because it lies after the element
                        // name, so inserting there leaves the element name's index valid for the
                        // second insert.
                        if (groups[4].Success && !groups[3].Success)
                        {
                            step = step.Insert(groups[4].Index, ns + ':');
                        }
                        if (!groups[1].Success)
                        {
                            step = step.Insert(groups[2].Index, ns + ':');
                        }
                        steps[i] = step;
                    }
                }
                path = string.Join("/", steps);
            }
            return path;
        }

        /// <summary>
        /// Converts the text to bytes with a fixed code-page encoding, inflates them as a gzip
        /// stream 4096 bytes at a time, and converts the result back with the same encoding,
        /// matching GZipCompress. Text that is not a valid gzip stream makes the read throw
        /// InvalidDataException, which get_sip_message rewraps when it happens during parsing.
        /// </summary>
        internal static string GZipDecompress(string data)
        {
            Encoding e = Encoding.GetEncoding(28591);
            byte[] dataBytes = e.GetBytes(data);
            StringBuilder dataStr = new StringBuilder();

            using (Stream s1 = new MemoryStream(dataBytes))
            using (Stream s2 = new GZipStream(s1, CompressionMode.Decompress))
            {
                byte[] buf = new byte[4096];
                int len;
                while ((len = s2.Read(buf, 0, buf.Length)) > 0)
                {
                    dataStr.Append(e.GetString(buf, 0, len));
                }
            }

            return dataStr.ToString();
        }

        /// <summary>
        /// The gzip stream is created with leaveOpen true, so closing it, which writes the
        /// remaining compressed data and the trailer, leaves the MemoryStream usable. The buffer is
        /// then rewound and read back into text with the same encoding that GZipDecompress uses.
        /// </summary>
        internal static string GZipCompress(string data)
        {
            Encoding e = Encoding.GetEncoding(28591);
            byte[] dataBytes = e.GetBytes(data);
            StringBuilder dataStr = new StringBuilder();

            using (Stream s1 = new MemoryStream())
            using (Stream s2 = new GZipStream(s1, CompressionMode.Compress, true))
            {
                s2.Write(dataBytes, 0, dataBytes.Length);
                s2.Close();

                byte[] buf = new byte[4096];
                int len;
                s1.Position = 0;
                while ((len = s1.Read(buf, 0, buf.Length)) > 0)
                {
                    dataStr.Append(e.GetString(buf, 0, len));
                }
            }

            return dataStr.ToString();
        }
    }
}
