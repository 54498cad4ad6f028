/*
 * Reads XCAP messages that sit in the per-subscriber LTE event result queue and checks their raw
 * HTTP text. The usual flow is FindMessage to move the queue position, GetMessage to read the
 * current entry, ParseXCAPMessage to split it into lines, and then the Check methods, which read
 * the first line, the header block and the last element as the body. All matching is
 * case-insensitive, and the expected values are used as regular expressions. One instance is
 * created lazily by GetXCAPQuery; it fills the static method table and keeps the first DLSMain it
 * was given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Xml;
using System.Text.RegularExpressions;

namespace DevelopmentLibraryServices.SS.Network
{
    /// <summary>
    /// Single shared helper that reaches the result queue through the DLSMain held by the one
    /// instance.
    /// </summary>
    class XCAPQuery
    {
        /// <summary>
        /// Maps each method or response enum to the token that CheckMethod looks for on the first
        /// line; it is filled once by the private constructor.
        /// </summary>
        static Dictionary<GetXCAPMessage.enumHTTPMethod, string> methodDict = new Dictionary<GetXCAPMessage.enumHTTPMethod, string>();
        static XCAPQuery instance = null;
        DLSMain m_DLSRef;

        private XCAPQuery(DLSMain DLSRef)
        {
            m_DLSRef = DLSRef;
            methodDict.Add(GetXCAPMessage.enumHTTPMethod.GET, "GET");
            methodDict.Add(GetXCAPMessage.enumHTTPMethod.DELETE, "DELETE");
            methodDict.Add(GetXCAPMessage.enumHTTPMethod.HEAD, "HEAD");
            methodDict.Add(GetXCAPMessage.enumHTTPMethod.OPTIONS, "OPTIONS");
            methodDict.Add(GetXCAPMessage.enumHTTPMethod.POST, "POST");
            methodDict.Add(GetXCAPMessage.enumHTTPMethod.PUT, "PUT");
            methodDict.Add(GetXCAPMessage.enumHTTPMethod.RESPONSE_200_OK, "200");
            methodDict.Add(GetXCAPMessage.enumHTTPMethod.RESPONSE_201_OK, "201");
            methodDict.Add(GetXCAPMessage.enumHTTPMethod.RESPONSE_401_UNAUTHORIZED, "401");
            methodDict.Add(GetXCAPMessage.enumHTTPMethod.RESPONSE_404_NOTFOUND, "404");
        }

        /// <summary>
        /// The argument is used only on the first call; later calls return the existing instance
        /// whatever DLSMain they pass.
        /// </summary>
        internal static XCAPQuery GetXCAPQuery(DLSMain DLSRef)
        {
            if (instance == null)
                instance = new XCAPQuery(DLSRef);
            return instance;
        }

        /// <summary>
        /// Together with SetCurrentPosition, this lets a caller save and restore the queue position
        /// around a search.
        /// </summary>
        internal uint GetCurrentPosition(string subscriber)
        {
            uint index;
            m_DLSRef.LTEEventResultQueue.GetCurrentPositionInResultQ(subscriber, out index);
            return index;
        }

        internal void SetCurrentPosition(string subscriber, uint position)
        {
            m_DLSRef.LTEEventResultQueue.SetCurrentPositionInResultQ(subscriber, position);
        }

        internal bool FindMessage(string Subscriber, GetXCAPMessage.enumSearchRule SearchRule)
        {
            // UseCurrent searches nothing, so the current queue position stays as it is.
            if (SearchRule == GetXCAPMessage.enumSearchRule.UseCurrent)
                return true;
            switch (SearchRule)
            {
                case GetXCAPMessage.enumSearchRule.FindFirst:
                    return m_DLSRef.LTEEventResultQueue.FindFirstResultFromQ(Subscriber, Instruments.ResultEnum.Result_XCAPMessageAvailable);
                case GetXCAPMessage.enumSearchRule.FindNext:
                    return m_DLSRef.LTEEventResultQueue.FindNextResultFromQ(Subscriber, Instruments.ResultEnum.Result_XCAPMessageAvailable);
                case GetXCAPMessage.enumSearchRule.FindPrev:
                    return m_DLSRef.LTEEventResultQueue.FindPreviousResultFromQ(Subscriber, Instruments.ResultEnum.Result_XCAPMessageAvailable);
                case GetXCAPMessage.enumSearchRule.FindLast:
                    return m_DLSRef.LTEEventResultQueue.FindLastResultFromQ(Subscriber, Instruments.ResultEnum.Result_XCAPMessageAvailable);
            }
            // A rule that matches no case reports that nothing was found.
            return false;
        }

        internal void GetMessage(string Subscriber, out string timeStamp, out int direction, out int length, out string message)
        {
            try
            {
                m_DLSRef.LTEEventResultQueue.GetXCAPMessageDetailsFromQ(Subscriber, out timeStamp, out direction, out length, out message);
            }
            catch (Exception ex)
            {
                // Only the message text of the caught exception is kept in the DLSException.
                throw new DLSException("Error occurred during GetXCAPMessageDetailsFromQ:" + ex.Message);
            }
        }

        /// <summary>
        /// Splits at each LF or CRLF. Each line before the first blank line becomes an element,
        /// then the blank line, then the whole rest of the text as a single body element. For
        /// example, "GET /x HTTP/1.1\r\nHost: a\r\n\r\n&lt;?xml ...&gt;" gives ["GET /x HTTP/1.1",
        /// "Host: a", "", "&lt;?xml ...&gt;"]. Without a blank line, text after the last newline is
        /// dropped, and text with no newline at all gives an empty array.
        /// </summary>
        internal string[] ParseXCAPMessage(string XCAPMessage)
        {
            if (XCAPMessage == null)
                return null;
            ArrayList list = new ArrayList();
            int StartIdx = 0;
            bool foundBlankLine = false;
            MatchCollection matches = Regex.Matches(XCAPMessage, @"\r?\n");
            for (int i = 0; i < matches.Count; i++)
            {
                Match match = matches[i];
                int length = match.Index - StartIdx;
                string lineTxt = XCAPMessage.Substring(StartIdx, length);
                list.Add(lineTxt);
                // A zero-length line is the header/body separator. The separator is added, and the
                // body is added after it, including any newlines it contains.
                if (length == 0)
                {
                    StartIdx += match.Length;
                    length = XCAPMessage.Length - StartIdx;
                    lineTxt = XCAPMessage.Substring(StartIdx, length);
                    list.Add(lineTxt);
                    foundBlankLine = true;
                    break;
                }
                StartIdx += length;
                // Moves past both the line text and its one- or two-character line ending.
                StartIdx += match.Length;
            }
            if (!foundBlankLine)
            {
                DLSLogging.Trace("xcap message no blank line");
            }
            return list.ToArray(typeof(string)) as string[];
        }

        /// <summary>
        /// Compares the start of the line without regard to case; value is taken literally.
        /// </summary>
        private bool is_value_begin_line(string value, string line)
        {
            return line.StartsWith(value, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Value is a regular expression matched anywhere in the line, so "." matches any
        /// character.
        /// </summary>
        private bool is_value_in_line(string value, string line)
        {
            return Regex.IsMatch(line, value, RegexOptions.IgnoreCase);
        }

        /// <summary>
        /// Matches the method or status code followed by whitespace on the first line; a status
        /// code must follow the HTTP version at the start of the line.
        /// </summary>
        internal bool CheckMethod(string[] lines, GetXCAPMessage.enumHTTPMethod method)
        {
            string httpResLine = lines[0];
            string fromat = methodDict[method]+@"\s";
            // Response entries are found by the RESPONSE_ prefix of the enum name. RESPONSE_200_OK
            // becomes "^HTTP/\d+\.\d+\s+200\s", while POST stays "POST\s" and may match anywhere
            // on the line.
            if (method.ToString().StartsWith("RESPONSE_"))
                fromat = @"^HTTP/\d+\.\d+\s+" + fromat;
            return is_value_in_line(fromat, httpResLine);
        }

        /// <summary>
        /// Collects header lines from index 1 up to the first empty line. A line that starts with
        /// whitespace is trimmed and joined to the previous header with no separator, so "X-A: 1"
        /// followed by "  2" becomes "X-A: 12".
        /// </summary>
        ArrayList get_http_headers(string[] lines)
        {
            ArrayList list = new ArrayList();
            for (int i = 1; i < lines.Length; i++)
            {
                string line = string.Empty;
                if (lines[i].Length != 0)
                {
                    line = lines[i].Trim();
                    while (i + 1 < lines.Length && lines[i+1].Length > 0 && Char.IsWhiteSpace(lines[i+1][0]))
                    {
                        string appendLine = lines[++i].Trim();
                        line += appendLine;
                    }
                    list.Add(line);
                }
                else
                {
                    break;
                }
            }
            return list;
        }

        string get_http_headerLine(string[] lines, string headerName)
        {
            // Accepts "Host" or "Host:". The first header that starts with the name and colon
            // wins, and later duplicates are ignored.
            headerName = headerName.TrimEnd(':');
            string fromat = headerName + ':';
            ArrayList list = get_http_headers(lines);
            foreach (string eachHeader in list)
            {
                if (is_value_begin_line(fromat, eachHeader))
                {
                    return eachHeader;
                }
            }
            return string.Empty;
        }

        internal bool CheckHeader(string[] lines, string header)
        {
            string foundline = get_http_headerLine(lines, header);
            if (string.IsNullOrEmpty(foundline))
                return false;
            return true;
        }

        internal bool CheckHeaderValue(string[] lines, string header, string headervalue)
        {
            string foundline = get_http_headerLine(lines, header);
            if (string.IsNullOrEmpty(foundline))
                return false;
            DLSLogging.Trace("Expected header line is " + foundline);
            // The value pattern runs against the whole header line, name included.
            return is_value_in_line(headervalue, foundline);
        }

        internal bool CheckRequestURI(string[] lines, string requestURIvalue)
        {
            string httpResLine = lines[0];
            // The pattern may match anywhere on the first line, not only in the URI field.
            return is_value_in_line(requestURIvalue, httpResLine);
        }

        string UpdateNamespaces(string path, string ns)
        {
            if (ns != null)
            {
                Regex xpe = new Regex("^(?:\\w+\\()?(?:\\w+::)?(\\w+:)?(\\w[\\w\\.\\-\\ ]*)(?:\\))?(?:\\[\\s*(?:[a-zA-Z]\\w*\\(.+?\\)|@\\w[\\w\\.\\-\\ :]*|(\\w+:)?([a-zA-Z][\\w\\.\\-\\ ]*)).*?\\])?");
                string[] nodes = path.Split('/');
                for (int i = 0; i < nodes.Length; i++)
                {
                    string node = nodes[i];
                    Match m = xpe.Match(node);
                    if (m.Success)
                    {
                        GroupCollection groups = m.Groups;
                        if (groups[4].Success && !groups[3].Success)
                        {
                            // The predicate name lies after the step name, so it is prefixed first
                            // and the step name's index is still valid for the next insert.
                            node = node.Insert(groups[4].Index, ns + ":");
                        }
                        if (!groups[1].Success)
                        {
                            node = node.Insert(groups[2].Index, ns + ":");
                        }
                        nodes[i] = node;
                    }
                }
                path = String.Join("/", nodes);
            }
            return path;
        }

        XmlNode GetXMLNode(string xmlbody, string xpath)
        {
            XmlDocument doc = new XmlDocument();
            // No resolver, so external DTDs or entities are not fetched while loading.
            doc.XmlResolver = null;
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);

            try
            {
                doc.LoadXml(xmlbody);

                if (!string.IsNullOrEmpty(doc.DocumentElement.NamespaceURI))
                {
                    // XPath 1.0 has no default namespace, so the root's default namespace is bound
                    // to "ns" and unprefixed steps are rewritten to use it. Otherwise they would
                    // match only nodes with no namespace.
                    ns.AddNamespace("ns", doc.DocumentElement.NamespaceURI);
                    xpath = UpdateNamespaces(xpath, "ns");
                }
                foreach (XmlAttribute attribute in doc.DocumentElement.Attributes)
                {
                    char[] splitter = { ':' };

                    // Registers each namespace declared on the root element. A plain xmlns gives
                    // the empty prefix, and xmlns:cp gives "cp". Declarations on deeper elements
                    // are not registered.
                    if (attribute.Name.StartsWith("xmlns"))
                    {
                        // get the prefix
                        string prefix = "";
                        String[] split = attribute.Name.Split(splitter, 2);
                        if (split.Length > 1) prefix = split[1];
                        // adding namespace using namespace manager
                        ns.AddNamespace(prefix, attribute.Value);
                    }
                }

                return doc.SelectSingleNode(xpath, ns);
            }
            catch (Exception ex)
            {
                // Parse errors, XPath errors and namespace errors all surface here as one
                // DLSException.
                throw new DLSException("Get XML node error" + ex.Message);
            }
        }

        /// <summary>
        /// The body is the last array element. With both xpath and value empty, any non-empty body
        /// passes. With only value, the pattern is matched against the raw body. With only xpath,
        /// the node must exist. With both, a leaf node's text must match the pattern.
        /// </summary>
        internal bool CheckContent(string[] lines, string xpath, string value)
        {
            string messagecontent = lines[lines.Length - 1];
            DLSLogging.Trace("Message content is "+ messagecontent);
            if (string.IsNullOrEmpty(messagecontent))
                return false;
            if (string.IsNullOrEmpty(xpath) && string.IsNullOrEmpty(value))
            {
                return true;
            } 
            if (string.IsNullOrEmpty(xpath))
            {
                return is_value_in_line(value, messagecontent);
            }
            if (string.IsNullOrEmpty(value))
            {
                // XPath is tried only on a body that starts with "<?xml" (case-insensitive); any
                // other body returns false without being parsed.
                if (!is_value_begin_line(@"<?xml", messagecontent))
                    return false;
                XmlNode ret = GetXMLNode(messagecontent, xpath);
                if (ret == null)
                {
                    DLSLogging.Trace("cannot get specify XMLNode");
                    return false;
                }
                return true;
            }

            if (!is_value_begin_line(@"<?xml", messagecontent))
                return false;
            XmlNode node = GetXMLNode(messagecontent, xpath);
            // Only attributes, or elements whose first child is text, are compared; so "<a>5</a>"
            // is checked but "<a><b/></a>" returns false. InnerText joins all descendant text, not
            // only the first child.
            if (node != null 
                && (
                   node.NodeType == XmlNodeType.Attribute
                 || (node.NodeType == XmlNodeType.Element && node.FirstChild != null && node.FirstChild.NodeType == XmlNodeType.Text)
                )
            )
            {
                DLSLogging.Trace("Specify xmlnode value is " + node.InnerText);
                return is_value_in_line(value, node.InnerText);
            }
            else
            {
                DLSLogging.Trace("cannot get specify xmlnode or xmlnode is not leaf node");
                return false;
            }
        }
    }
}
