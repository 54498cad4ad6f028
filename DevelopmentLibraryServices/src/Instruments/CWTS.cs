/*
 * Adapts a DLS instrument to a WTS test system: it turns a small set of control calls into XML
 * commands and filters WTS result events into the shared LTE result queue. Connect opens the
 * connector bridge, sends the Connect command, marks the platform connected on the shared DLSMain
 * object, subscribes the event handler and starts the LTE OTA utilities; Disconnect undoes these
 * steps in roughly reverse order. Every command goes through ConvertToWTS, which builds a DLAPI
 * element and checks the response. Incoming events are matched against the platform IMSI, rebuilt
 * as TestResult XML with a timestamp, and queued; capture events are forwarded as NAS frames over
 * a loopback UDP socket.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using WTSAdaptor;
using System.Diagnostics;
using LoggingFactory;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Net.Sockets;
using LoggingFactory.Definitions;
using DevelopmentLibraryServices.Platforms;
using Miroria.LTE.OTA;

namespace DevelopmentLibraryServices.Instruments
{
    /// <summary>
    /// WTS instrument that reads and writes connection state on the DLSMain instance passed to its
    /// constructor, so several calls depend on the flags kept there rather than on fields of this
    /// object.
    /// </summary>
    [Serializable()]
    public class CWTS : BaseInstrument
    {
        /// <summary>
        /// Shared by all instances; in this class it is written to only when HandlingSpecialAPI
        /// catches an exception.
        /// </summary>
        private static LoggingFactory.Logging WTSAdaptionLog = LoggingFactory.Logging.GetLogger("WTSAdaption");

        /// <summary>
        /// The enum member name is sent as the APIname attribute through ToString in ConvertToWTS,
        /// so renaming a member changes the command text sent to WTS.
        /// </summary>
        public enum InstrumentAPIEnum
        {
            StartCallProcessing = 0,
            StopCallProcessing,
            Connect,
            Disconnect
        }

        /// <summary>
        /// Excluded from serialization, so a deserialized instance has a null connector until the
        /// constructor logic runs again.
        /// </summary>
        [NonSerialized]
        private Connector m_Connector = null;
        /// <summary>
        /// Holds the shared control mode, the platform-connected flag, the selected platform and
        /// the LTE result queue that the handler fills.
        /// </summary>
        DLSMain DLSRef = null;
        /// <summary>
        /// Connected once to a fixed loopback endpoint, so SendtoOTAProcess can call Send without
        /// giving an address.
        /// </summary>
        private UdpClient m_OTAClient = null;
        private bool m_ResetSet = false;
        /// <summary>
        /// Created lazily in Connect and shut down and cleared in Disconnect, so a later Connect
        /// creates it again.
        /// </summary>
        internal LTEOTAUtilities m_LTEOTAUtilities = null;
        internal CWTS m_wtsObj = null;

        public CWTS(DLSMain DLSRef)
        {
            DLSMain.InstrumentAPITrace("Instantiating WTS AA");
            this.DLSRef = DLSRef;
            // The connector is obtained here but only given a host and port in Connect, just
            // before CreateBridge.
            m_Connector = Connector.GetConnectorInstance();

            m_ResetSet = false;
            m_OTAClient = new UdpClient();
            // UdpClient.Connect only sets the default remote endpoint for a datagram socket; no
            // packet is sent and no listener has to exist yet.
            m_OTAClient.Connect("127.0.0.1", 50500);
        }

        /// <summary>
        /// Handle some specail api which need more message to substitute
        /// </summary>
        private void HandlingSpecialAPI(string APIName, ref XElement PropArray)
        {
            try
            {
                // Only "Connect" has extra properties; any other API name leaves PropArray
                // unchanged, so its PropList is sent empty.
                switch (APIName)
                {
                    case "Connect":
                        // The value is passed through verbatim as the networkservices property;
                        // its layout is whatever the WTS side parses, and nothing in this class
                        // reads it back.
                        string sPropValue = "lte,epc;:lte:Capabilities WTS_LTE_FDD,WTS_CONNECTED_DEVICES 2,WTS_ADV_LTE_CONFIG:;" +
                                            "epc: Capabilities WTS_AUTO_BEARER_ACTIVATION,WTS_LTE_WIFI_OFFLOADING";
                        XElement Property = new XElement("Property", new XAttribute("pname", "networkservices"),
                                                                new XAttribute("value", sPropValue),
                                                                new XAttribute("algorithm", ""));
                        PropArray.Add(Property);
                        DLSMain.InstrumentAPITrace("Added Connect command to Proposal list");
                        break;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so the command is still sent without the
                // extra property if building it fails.
                WTSAdaptionLog.LogTrace(LogLevel.Exception, "Handling Special API exception," + ex.Message);
                DLSMain.InstrumentAPITrace("Handling Special API exception," + ex.Message);
            }
        }

        public virtual void ConvertToWTS(InstrumentAPIEnum inputAPI)
        {

            // For an enum value ToString gives the bare member name, for example "Connect", which
            // contains no dot, so idot is -1 and curAPIName stays equal to curMethodName.
            string curMethodName = inputAPI.ToString();
            // CellID and UEID are always sent as empty attributes, and APIType is always "Simple"
            // for these calls.
            string CellID = "";
            string UEID = "";
            string APISourceName = "Simple";

            int idot = curMethodName.LastIndexOf(".");

            string curAPIName = curMethodName;
            if (idot > 0)
            {
                curAPIName = curMethodName.Substring(idot + 1);
            }

            string sRetBuffer = "";

            try
            {
                // Check if API on the list of filtered API
                bool bAPIFound = BaseStep.IsAPIInFilterList(curAPIName);
                // An API found in the filter list is skipped silently: nothing is sent and no
                // exception is raised, so callers cannot tell a filtered call from a successful
                // one.
                if (bAPIFound == false)
                {
                    // For Connect the built command looks like <DLAPI APIname="Connect" CellID=""
                    // UEID="" APIType="Simple"><PropList><Property pname="networkservices"
                    // .../></PropList></DLAPI>.
                    XElement RootElement = new XElement("DLAPI",
                                                        new XAttribute("APIname", curAPIName),
                                                        new XAttribute("CellID", CellID),
                                                        new XAttribute("UEID", UEID),
                                                        new XAttribute("APIType", APISourceName));
                    XElement PropArray = new XElement("PropList");
                    HandlingSpecialAPI(curAPIName, ref PropArray);
                    RootElement.Add(PropArray);
                    DLSLogging.InstrumentTrace("Sending WTS Command to Elevate " + curAPIName);
                    // A nonzero return from SendWTSCommand is treated as a failure whatever the
                    // response buffer holds; a zero return hands the buffer to
                    // CommonHandlingWTSResponse for a second check.
                    if (BaseStep.convert.SendWTSCommand(RootElement.ToString(), ref sRetBuffer) != 0)
                    {
                        throw new DLSException("Errors during " + curAPIName + " cannot get correct response from WTS");
                    }
                    else
                    {
                        DLSLogging.InstrumentTrace("WTS Command Response got from Elevate " + curAPIName + " Response" + sRetBuffer);
                        try
                        {
                            String _Results;
                            DLSResultEnum result = BaseStep.CommonHandlingWTSResponse(curAPIName, sRetBuffer, out _Results);
                            if (DLSResultEnum.DLS_ERROR == result)
                            {
                                throw new DLSException("Errors during " + curAPIName + ":" + _Results);
                            }
                            else
                            {
                                DLSLogging.InstrumentTrace(curAPIName + "Response Status : " + _Results);
                            }
                        }
                        catch (Exception eex)
                        {
                            // This wraps the DLSException thrown for DLS_ERROR as well, and the
                            // outer catch wraps it again, so callers see the original text nested
                            // inside two prefixes.
                            throw new DLSException("DLS Exception during CommonHandlingWTSResponse:", eex.Message);
                        }
                    }
                }

            }
            catch (Exception e)
            {
                throw new DLSException("DLS Exception during ConvertToWTS:", e.Message);
            }
        }

        public override void Connect()
        {
            DLSMain.InstrumentAPITrace("WTS Connect started ....! - Platform Status:" + DLSRef.m_WTSPlatformConnectedFlag + "  Control Mode:" + DLSRef.ControlMode);
            try
            {
                // In validation mode no bridge, command, flag change or event subscription
                // happens.
                if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    DLSMain.InstrumentAPITrace("Validation mode, just return.");
                    return;
                }
                else
                {
                    // When the shared flag is already true the whole setup is skipped, so a second
                    // Connect adds no second event subscription.
                    if (DLSRef.m_WTSPlatformConnectedFlag == false)
                    {

                        // The cast throws when the selected platform is not a C8100_QSeries; the
                        // catch below turns that into a "WTS Connect Error".
                        DevelopmentLibraryServices.Platforms.C8100_QSeries Platform = (DevelopmentLibraryServices.Platforms.C8100_QSeries)DLSRef.SelectedPlaform;
                        m_Connector.Host = Platform.WTSIPAddress;
                        m_Connector.Port = 33600;
                        DLSLogging.Trace("[Connect] Instrument IPAddr= " + m_Connector.Host + ", iPort= " + m_Connector.Port);
                        // The bridge is created before the Connect command is sent; if
                        // ConvertToWTS throws, the connected flag stays false and the handler is
                        // never subscribed.
                        m_Connector.CreateBridge();

                        DLSLogging.Trace("[Connect] Instrument IPAddr= " + m_Connector.Host + ", iPort= " + m_Connector.Port);
                        ConvertToWTS(InstrumentAPIEnum.Connect);
                        DLSRef.m_WTSPlatformConnectedFlag = true;

                        // The handler is attached only after the Connect command succeeds, so
                        // events raised before this line are not delivered to this object.
                        m_Connector.TestResultEvent += new WTSAdaptor.Connector.TestResultHandler(WTSResultQHandler);

                        if (m_LTEOTAUtilities == null)
                        {
                            DLSMain.InstrumentAPITrace("WTS Connect Init OTA Utilities instance");
                            m_LTEOTAUtilities = LTEOTAUtilities.Instance();
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("WTS Connect OTA Utilities instance exists");
                        }
                        // ConnectToLTE runs on every successful platform connect, including when
                        // an existing utilities instance is reused.
                        m_LTEOTAUtilities.ConnectToLTE();
                    }
                }
            }
            catch (Exception e)
            {
                throw new DLSException("WTS Connect Error: " + e.Message, e);
            }
        }

        public override void Disconnect()
        {
            DLSMain.InstrumentAPITrace("WTS Disconnect started ....! - Platform State:" + DLSRef.m_WTSPlatformConnectedFlag);
            try
            {
                if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    DLSMain.InstrumentAPITrace("Validation mode, just return. API is:");
                    return;
                }
                else
                {
                    // Check platform is connected
                    if (DLSRef.m_WTSPlatformConnectedFlag == false)
                    {
                        DLSMain.InstrumentAPITrace("Platform is not connected to disconnect");
                        return;
                    }

                    ConvertToWTS(InstrumentAPIEnum.Disconnect);
                    m_Connector.DestroyBridge();
                    // Removing with a new delegate instance works because delegates compare equal
                    // when they wrap the same method on the same target object.
                    m_Connector.TestResultEvent -= new WTSAdaptor.Connector.TestResultHandler(WTSResultQHandler);
                    DLSRef.m_WTSPlatformConnectedFlag = false;
                    DLSMain.InstrumentAPITrace("WTS Disconnected successfully!");
                    // The OTA utilities are disconnected, shut down and released, so the next
                    // Connect calls Instance() again.
                    if (m_LTEOTAUtilities != null)
                    {
                        DLSMain.InstrumentAPITrace("WTS Disconnect OTAUtilities is destroyed");
                        m_LTEOTAUtilities.DisconnectFromLTE();
                        m_LTEOTAUtilities.Shutdown();
                        m_LTEOTAUtilities = null;
                    }
                }


            }
            catch (Exception e)
            {
                throw new DLSException("WTS Disconnect Error: " + e.Message, e);
            }

        }

        public override void StartCallProcessing()
        {
            try
            {
                DLSMain.InstrumentAPITrace("WTS StartCallprocessing triggered!");
                // Unlike Connect and Disconnect, the connected flag is checked before the
                // validation-mode test, so in validation mode an unconnected platform still raises
                // an exception.
                if (DLSRef.m_WTSPlatformConnectedFlag == true)
                {
                    if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    {
                        DLSMain.InstrumentAPITrace("Validation mode, just return. API is:");
                        return;
                    }
                    else
                    {
                        // Result logging is started with the current platform IMSI only after the
                        // StartCallProcessing command succeeds.
                        ConvertToWTS(InstrumentAPIEnum.StartCallProcessing);
                        m_Connector.StartResultLogging(BasePlatform.UEIMSI);
                        DLSMain.InstrumentAPITrace("WTS StartCallprocessing successfully finished");
                    }
                }
                else
                {
                    // The outer catch wraps this too, giving "WTS StartCallProcessing Error: WTS
                    // StartCallProcessing Failed - ...".
                    throw new DLSException("WTS StartCallProcessing Failed - WTS connected flag is not set");
                }

            }
            catch (Exception e)
            {
                throw new DLSException("WTS StartCallProcessing Error: " + e.Message, e);
            }

        }

        public override void StopCallProcessing()
        {

            try
            {
                DLSMain.InstrumentAPITrace("WTS StopCallprocessing triggered!");
                if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    DLSMain.InstrumentAPITrace("Validation mode, just return. API is:");
                    return;
                }
                else
                {
                    // Logging stops before the StopCallProcessing command is sent, and there is no
                    // connected-flag check here, so this runs even after Disconnect.
                    m_Connector.StopResultLogging();
                    ConvertToWTS(InstrumentAPIEnum.StopCallProcessing);
                    DLSMain.InstrumentAPITrace("WTS StopCallprocessing successfully finished");
                }
            }
            catch (Exception e)
            {
                throw new DLSException("WTS StopCallProcessing Error: " + e.Message, e); ;
            }

        }

        /// <summary>
        /// enables object to do a reset in next EnsureIdle call
        /// error handling can trigger a reset that is processed asynchronous... needs to wait for idle mode
        /// </summary>
        public override void Reset()
        {
            // Only sets the flag; nothing else happens until another call reads it.
            m_ResetSet = true;
        }

        public override void EnsureIdle()
        {
            try
            {
            }
            catch (Exception e)
            {
                throw new DLSException("WTS EnsureIdle Error: " + e.Message, e);
            }



        }

        /// <summary>
        /// ClientDLS has WTS adpted events classification methods 
        /// </summary>
        private void WTSResultQHandler(Connector.EventType eventtype, string sXmlString, string timestamp)
        {
            // Checked once outside the lock to skip locking while the queue is not running, then
            // again inside it so an event that arrives while the queue is being stopped is dropped
            // instead of inserted.
            if (DLSRef.IsEventResultQStart)
            {
                lock (DLSMain.EventResultQ_Lock)
                {
                    if (DLSRef.IsEventResultQStart)
                    {
                        switch (eventtype)
                        {
                            case Connector.EventType.ET_ONTESTRESULT:
                                {
                                    ResultEnum iResultType = new ResultEnum();
                                    // A test result is queued when either the IMSI or the IMEI
                                    // element equals BasePlatform.UEIMSI; IsIMSIMatch is evaluated
                                    // first and IsIMEIMatch only when it returns false.
                                    if (IsIMSIMatch(sXmlString) || IsIMEIMatch(sXmlString))
                                    {
                                        // sXmlString is replaced by the version with a Timestamp
                                        // element appended, and the parsed ResultType decides the
                                        // queue slot.
                                        if (GetResultTypeAndAddTimestamp(ref sXmlString, timestamp, out iResultType))
                                        {
                                            DLSRef.LTEEventResultQueue.InsertLTEResultQEvent(iResultType, sXmlString);
                                        }
                                        else
                                            DLSMain.InstrumentAPITrace("Cannot get resulttype from xml result, result is:" + sXmlString);
                                    }
                                    break;
                                }
                            case Connector.EventType.ET_UPDATESIPMESSAGE:
                                {
                                    string from_imsi = String.Empty, to_imsi = String.Empty;
                                    string SipMessage = ConstructSIPResult(sXmlString, timestamp, out from_imsi, out to_imsi);
                                    if (SipMessage == null)
                                    {
                                        DLSMain.InstrumentAPITrace("Can not get SIP result from WTS message: " + sXmlString);
                                    }
                                    else
                                    {
                                        Trace.WriteLine("DLS Trace API: BasePlatform.UEIMSI: " + BasePlatform.UEIMSI);
                                        Console.WriteLine("BasePlatform.UEIMSI" + BasePlatform.UEIMSI);
                                        // The SIP message is queued when either extracted IMSI
                                        // equals the platform IMSI, when either side is
                                        // "anonymous", or when the platform IMSI is the fixed
                                        // string of fifteen zeros.
                                        if (from_imsi.Equals(BasePlatform.UEIMSI) || to_imsi.Equals(BasePlatform.UEIMSI) ||
                                            BasePlatform.UEIMSI == "000000000000000" || from_imsi.Equals("anonymous") || to_imsi.Equals("anonymous"))
                                        {
                                            DLSRef.LTEEventResultQueue.InsertLTEResultQEvent(ResultEnum.Result_SIPMessageAvailable, SipMessage);
                                            Trace.WriteLine("------------------ SIP Message ------------------");
                                            Trace.WriteLine(SipMessage);
                                        }
                                    }
                                    break;
                                }
                            case Connector.EventType.ET_SENDEVENT:
                                {
                                    string from_imsi = String.Empty, to_imsi = String.Empty;
                                    string SipEvent = ConstructUserEvent_SIPEvent(sXmlString, timestamp, out from_imsi, out to_imsi);
                                    if (SipEvent == null)
                                    {
                                        DLSMain.InstrumentAPITrace("Can not get SIP event from WTS message: " + sXmlString);
                                    }
                                    else
                                    {
                                        Trace.WriteLine("DLS Trace API: BasePlatform.UEIMSI: " + BasePlatform.UEIMSI);
                                        Console.WriteLine("BasePlatform.UEIMSI" + BasePlatform.UEIMSI);
                                        // Uses the same acceptance test as SIP messages, but
                                        // queues the text under Result_IMSMsgFlowUserEvent.
                                        if (from_imsi.Equals(BasePlatform.UEIMSI) || to_imsi.Equals(BasePlatform.UEIMSI) || 
                                            BasePlatform.UEIMSI == "000000000000000" || from_imsi.Equals("anonymous") || to_imsi.Equals("anonymous"))
                                        {
                                            DLSRef.LTEEventResultQueue.InsertLTEResultQEvent(ResultEnum.Result_IMSMsgFlowUserEvent, SipEvent);
                                            Trace.WriteLine("------------------ User Event ------------------");
                                            Trace.WriteLine(SipEvent);
                                        }
                                    }
                                    break;
                                }
                            case Connector.EventType.ET_UPDATECAPTURE:
                                // Capture events are forwarded only when the ResultDetails/IMSI
                                // element matches; there is no IMEI check here.
                                if (IsIMSIMatch(sXmlString))
                                {
                                    SendtoOTAProcess(sXmlString, timestamp);
                                }

                                break;
                        }
                    }
                    else
                        DLSMain.InstrumentAPITrace("Event Occurs when ResultQ not start,event is:" + sXmlString);
                }
            }
            else
                DLSMain.InstrumentAPITrace("Event Occurs when ResultQ not start,event is:" + sXmlString);
        }

        private void SendtoOTAProcess(string sXmlString, string timestamp)
        {
            try
            {
                XElement testResult = XElement.Parse(sXmlString);
                // Both the Description and the NASMessageData element must be present, or the
                // event is only logged and nothing is sent.
                XElement xety = testResult.XPathSelectElement("./Description");
                XElement xetd = testResult.XPathSelectElement("./ResultDetails/NASMessageData");
                if (xety != null && xetd != null)
                {
                    string description = xety.Value;
                    string DIR = "";
                    // An exact match on "Logging Received NAS Msg" gives direction "02"; any other
                    // description, including sent messages and unknown text, gives "04".
                    if (description == "Logging Received NAS Msg")
                        DIR = "02";
                    else
                        DIR = "04";

                    // DateTime.Parse throws on an unparsable timestamp; the catch below logs it
                    // and the frame is not sent.
                    DateTime timeobject = DateTime.Parse(timestamp);
                    // The header is "C30", the ticks as uppercase hex padded to at least 15
                    // digits, "0000", "000001" and the direction, so it is 30 characters while the
                    // ticks fit in 15 hex digits. For example a received message gives "C30" + 15
                    // tick digits + "0000" + "000001" + "02".
                    string NASSOCKETHEADER = "C30" + string.Format("{0:X15}", timeobject.Ticks) + string.Format("{0:X4}", 0) + "000001" + DIR;
                    string NASMessage = NASSOCKETHEADER + xetd.Value;
                    // The NAS data text is appended unchanged, and the whole string, header
                    // included, is sent as ASCII characters in a single datagram.
                    byte[] NASMessageMessage = Encoding.ASCII.GetBytes(NASMessage);
                    DLSMain.InstrumentAPITrace("NAS message with IDM format is: " + NASMessage);
                    this.m_OTAClient.Send(NASMessageMessage, NASMessageMessage.Length);
                    
                }
                else
                    DLSMain.InstrumentAPITrace("could not find NASdata and direction in result:" + sXmlString);
            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("Exception Occurs in SendtoOTAProcess,exception is:" + e.ToString());
            }
        }

        private bool GetResultTypeAndAddTimestamp(ref string sXmlString, string timestamp, out ResultEnum iResultType)
        {
            iResultType = new ResultEnum();
            // Result_Reserved is the value callers get back whenever this method returns false.
            iResultType = ResultEnum.Result_Reserved;
            try
            {
                XElement testResult = XElement.Parse(sXmlString);
                XElement xetImsi = testResult.XPathSelectElement("./ResultType");

                if (xetImsi == null)
                    return false;
                string strResultType = xetImsi.Value;
                // The WTS result type name is prefixed to form the enum name, so "Foo" must exist
                // as ResultEnum.Result_Foo; otherwise Enum.Parse throws and the method returns
                // false.
                strResultType = "Result_" + strResultType;
                iResultType = (ResultEnum)Enum.Parse(typeof(ResultEnum), strResultType);

                XElement xeTimestamp = new XElement("Timestamp", timestamp);
                // The timestamp is added as the last child of the root element, and the caller's
                // string is replaced with the reserialized XML.
                testResult.Add(xeTimestamp);
                sXmlString = testResult.ToString();
                return true;
            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("Exception Occurs when get resulttype,exception is:" + e.ToString());
                return false;
            }
        }

        private bool IsIMSIMatch(string sXmlString)
        {
            // XElement.Parse throws on malformed XML, and this method does not catch it.
            XElement testResult = XElement.Parse(sXmlString);
            XElement xety = testResult.XPathSelectElement("./ResultDetails/IMSI");
            if (xety != null)
            {
                if (xety.Value == BasePlatform.UEIMSI)
                    return true;
                else
                    return false;
            }
            else
            {
                DLSMain.InstrumentAPITrace("No IMSI in result,Result is:" + sXmlString);
                return false;
            }
        }

        private bool IsIMEIMatch(string sXmlString)
        {
            XElement testResult = XElement.Parse(sXmlString);
            XElement xety = testResult.XPathSelectElement("./ResultDetails/IMEI");
            if (xety != null)
            {
                // The IMEI text is compared with BasePlatform.UEIMSI, the same value IsIMSIMatch
                // uses, with an exact, case-sensitive string comparison.
                if (xety.Value == BasePlatform.UEIMSI)
                    return true;
                else
                    return false;
            }
            else
            {
                DLSMain.InstrumentAPITrace("No IMEI in result,Result is:" + sXmlString);
                return false;
            }
        }

        private string ConstructUserEvent_SIPEvent(string sipEvent,string timestamp,out string from_imsi, out string to_imsi)
        {
            from_imsi = string.Empty;
            to_imsi = string.Empty;
            try
            {
                // MsgContent carries the hex form of the whole incoming XML string, not only the
                // Message element; Length below is the length of that hex text, two characters per
                // ASCII character.
                string testResult = ConvertToASCII(sipEvent);
                XmlDocument xDoc = new XmlDocument();
                xDoc.LoadXml(sipEvent);
                // Only the first Message element is used, and its first child names the event, for
                // example <Message><INVITE><x>from</x><x>to</x></INVITE></Message> gives events
                // "INVITE".
                XmlNodeList xNodeList = xDoc.GetElementsByTagName("Message");
                if (xNodeList.Count == 0)
                {
                    DLSMain.InstrumentAPITrace("Exception occur when decode sip event");
                    return null;
                }
                XmlNode xNode = xNodeList[0].FirstChild;
                string events = xNode.Name;
                // The first two children of the event node are read by position as From and To;
                // fewer than two children makes an exception that returns null.
                string from = xNode.ChildNodes[0].InnerText;
                string to = xNode.ChildNodes[1].InnerText;
                XElement result = new XElement("TestResult",
                                                new XElement("ResultType", "WTS_IMSMsgFlowUserEvent"));

                result.Add(new XElement("Description", string.Format("WTS SIP Event: {0}", events)));
                result.Add(new XElement("Passed", true));
                result.Add(new XElement("Status", "ResultStatus_Pass"));

                // A "sos" anywhere in the To text gives ServerNum 2; any other To gives 1.
                int ServerNum = to.Contains("sos") ? 2: 1;
                
                Regex regular = new Regex("sip:.*@");
                Match match = regular.Match(from);
                if (match.Success)
                {
                    // The greedy regex runs from "sip:" to the last "@" on the line; dropping the
                    // four characters of "sip:" and trimming "@" turns "sip:12345@host" into
                    // "12345".
                    string imsi = match.Value.Remove(0, 4);
                    from_imsi = imsi.Trim(new char[] { '@' });
                }
                regular = new Regex("sip:.*@");
                match = regular.Match(to);
                if (match.Success)
                {
                    string imsi = match.Value.Remove(0, 4);
                    to_imsi = imsi.Trim(new char[] { '@' });
                }
                XElement details = new XElement("ResultDetails",
                                                new XElement("From", from),
                                                new XElement("To", to),
                                                new XElement("ServerNum", ServerNum),
                                                new XElement("EventIndex", 5),
                                                new XElement("InstanceID", 0),
                                                new XElement("Length", testResult.Length),
                                                new XElement("MsgContent", testResult)
                                               );
                // NameNum matches the two Name and two Value entries added below, which repeat the
                // same name and value.
                int NameNum = 2;
                details.Add(new XElement("NameNum", NameNum));
                string temp_event = events;
                // Only CALL_ESTABLISHMENT_COMPLETE and CALL_TERMINATION change the value, to
                // "CALL_ESTABLISHMENT_COMPLETE,ACK" and "CALL_TERMINATION,BYE"; every other event
                // is sent unchanged.
                switch (events)
                {
                    case "REGISTER":
                        break;
                    case "REGISTRATION_COMPLETE":
                        break;
                    case "INVITE":
                        break;
                    case "CALL_ESTABLISHMENT_COMPLETE":
                        temp_event += ",ACK";
                        break;
                    case "CALL_TERMINATION":
                        temp_event += ",BYE";
                        break;
                    default:
                        break;
                }
                
                XElement xNames = new XElement("Names", new XElement("Name", "DMF_Send_Event_WTS"), new XElement("Name", "DMF_Send_Event_WTS"));
                XElement xValue = new XElement("Values", new XElement("Value", temp_event), new XElement("Value", temp_event));

                details.Add(xNames);
                details.Add(xValue);
                result.Add(details);
                result.Add(new XElement("Timestamp", timestamp));

                return result.ToString();
            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("Exception occur when decode sip event" + e.Message);
                return null;
            }
        }

        private string ConstructSIPResult(string sipMessage, string timestamp, out string from_imsi, out string to_imsi)
        {
            from_imsi = string.Empty;
            to_imsi = string.Empty;
            try
            {
                // The SIP text is cut out by raw string positions rather than parsed as XML; 9 is
                // the length of "<Message>", so the substring starts just after the opening tag
                // and stops before the closing one.
                int begin_pos = sipMessage.IndexOf("<Message>");
                int end_pos = sipMessage.IndexOf("</Message>");
                if (begin_pos == 0 || end_pos == 0) return null;
                string _sipMessage_ = sipMessage.Substring(begin_pos + 9, end_pos - begin_pos - 9);
                string tmp_sipMessage = ConvertToASCII(_sipMessage_);
                // Removing the 11 characters of "From: <sip:" and trimming "@" turns "From:
                // <sip:12345@host>" into "12345"; the compact "f:" form below, when present,
                // overrides this value.
                Regex regular = new Regex("From: <sip:.*@");
                Match match = regular.Match(_sipMessage_);
                if (match.Success)
                {
                    string imsi = match.Value.Remove(0, 11);
                    from_imsi = imsi.Trim(new char[] { '@' });
                }
                regular = new Regex("f: <sip:.*@");
                match = regular.Match(_sipMessage_);
                if (match.Success)
                {
                    string imsi = match.Value.Remove(0, 8);
                    from_imsi = imsi.Trim(new char[] { '@' });
                }
                // An anonymous From header, in long or compact form, overrides any IMSI taken
                // above.
                if (_sipMessage_.Contains("f: \"Anonymous\"") || _sipMessage_.Contains("From: \"Anonymous\""))
                {
                    from_imsi = "anonymous";
                }
                regular = new Regex("To: <sip:.*@");
                match = regular.Match(_sipMessage_);
                if (match.Success)
                {
                    string imsi = match.Value.Remove(0, 9);
                    to_imsi = imsi.Trim(new char[] { '@' });
                }
                // Anchored with Multiline so that "t: <sip:" matches only at the start of a line
                // and not inside a header that ends in those characters, such as "Contact: <sip:".
                regular = new Regex("^t: <sip:.*@", RegexOptions.Multiline);
                match = regular.Match(_sipMessage_);
                if (match.Success)
                {
                    string imsi = match.Value.Remove(0, 8);
                    to_imsi = imsi.Trim(new char[] { '@' });
                }
                if (Regex.IsMatch(_sipMessage_, "^t: \"Anonymous\"", RegexOptions.Multiline) || _sipMessage_.Contains("To: \"Anonymous\""))
                {
                    to_imsi = "anonymous";
                }

                begin_pos = sipMessage.IndexOf("<Direction>");
                end_pos = sipMessage.IndexOf("</Direction>");
                if (begin_pos == 0 || end_pos == 0) return null;
                // 11 is the length of "<Direction>"; exactly "Incoming" gives Direction 0 and "SIP
                // Message Received", and any other text gives 1 and "SIP Message Sent".
                string Dic = sipMessage.Substring(begin_pos + 11, end_pos - begin_pos - 11);
                XElement result = null;
                result = new XElement("TestResult",
                                        new XElement("ResultType", "WTS_SIPMessageAvailable"));
                string desc = Dic == "Incoming" ? "SIP Message Received" : "SIP Message Sent";
                result.Add(new XElement("Description", desc));
                result.Add(new XElement("Passed", true));
                result.Add(new XElement("Status", "ResultStatus_Pass"));
                XElement details = new XElement("ResultDetails",
                                                new XElement("Direction", Dic == "Incoming" ? 0 : 1),
                                                new XElement("InstanceID", 0),
                                                new XElement("ServerNum", 1),
                                                new XElement("Length", tmp_sipMessage.Length),
                                                new XElement("MsgContent", tmp_sipMessage)
                                               );
                result.Add(details);
                result.Add(new XElement("Timestamp", timestamp));
                return result.ToString();
            }
            catch (Exception e)
            {
                DLSMain.InstrumentAPITrace("Exception occur when decode sip event" + e.Message);
                return null;
            }

        }

        /// <summary>
        /// Produces lowercase hex with no separators: each character code is written in base 16 and
        /// padded with a leading zero only when it has one digit. For example "A\n" gives "410a",
        /// and a character above 0xFF gives three or four digits.
        /// </summary>
        private string ConvertToASCII(string sipmessage)
        {
            string newMsg = "";
            for (int index = 0; index < sipmessage.Length; index++)
            {
                int intAsc = sipmessage[index];

                string hex = Convert.ToString(intAsc, 16);
                if (hex.Length == 1)
                    hex = "0" + hex;
                // Repeated string concatenation copies the whole result on every character, so the
                // time grows with the square of the message length.
                newMsg += hex;

            }
            return newMsg;

        }
    }
}
