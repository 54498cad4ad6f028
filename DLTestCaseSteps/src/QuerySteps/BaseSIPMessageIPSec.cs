/*
 * Turns captured packets into SIP request or response details and then hands the resulting log to
 * a SIP message query. Query builds a SIPLog for the result folder and direction and runs the base
 * packet query over it. Only when that query passes does it delegate to sipMessage and copy its
 * Error flag. AnalyzePacket keeps UDP or TCP payloads sent to ports 5060 through 5063 as SIP text,
 * unwraps GTP traffic on port 2152 and analyzes the rebuilt packet again, and drops all other
 * packets by returning null. A derived class must set sipMessage before Query, since it is
 * dereferenced on a Pass.
 */
using System;
using System.Text;
using System.ComponentModel;
using System.Text.RegularExpressions;
using DevelopmentLibraryServices;
using DLTestCase;
using DLTestCaseSteps.DTO;
using DLTestCaseSteps.TansportLayer;
using PacketDotNet;
using SharpPcap;
using DevelopmentLibraryServices.SS.Network;

namespace DLTestCaseSteps.QuerySteps
{
    public abstract class BaseSIPMessageIPSec : QueryPacketLogIPSec<SIPInfo>
    {
        protected BaseGetSIPMessage sipMessage;

        [Category("Misc")]
        [Description("Get the verify result: true or false")]
        public override bool Error
        {
            get { return error; }
        }

        [Browsable(true)]
        [Category("Misc")]
        public override DateTime TimeStamp
        {
            get 
            {
                return (sipMessage != null) ? sipMessage.TimeStamp : default(DateTime);
            }
        }

        [Category("Misc")]
        [Browsable(true)]
        public override string TimeStampAsString
        {
            get 
            { 
                return (sipMessage != null) ? sipMessage.TimeStampAsString : String.Empty;
            }
        }

        public override DLSResultEnum Query()
        {
            packetLog = new SIPLog(TCRef.ResultFolder, (PacketLog<SIPInfo>.Direction)Direction);
            DLSResultEnum result = base.Query(packetLog);

            if (result == DLSResultEnum.Pass)
            {
                result = sipMessage.Query(packetLog as ISIPMessageQueue);
                error = sipMessage.Error;
            }

            return result;
        }

        protected override SIPInfo AnalyzePacket(RawCapture rawPacket, SIPInfo parent = null)
        {
            SIPInfo sipInfo = base.AnalyzePacket(rawPacket, parent);

            if (sipInfo != null)
            {
                // When the base analysis attached an ESP packet, that capture is parsed in place
                // of the outer one.
                if (sipInfo.espPacket != null)
                    rawPacket = sipInfo.espPacket;

                Packet packet = Packet.ParsePacket(rawPacket.LinkLayerType, rawPacket.Data);
                // UDP is tried first, and TCP only when the packet has no UDP layer.
                PacketDotNet.TransportPacket transportPacket = packet.Extract<PacketDotNet.UdpPacket>();

                if (transportPacket == null)
                    transportPacket = packet.Extract<PacketDotNet.TcpPacket>();

                if (transportPacket != null && transportPacket.PayloadData != null && transportPacket.PayloadData.Length > 0)
                {
                    // The range is inclusive, so 5061 is read as SIP, while 5064 falls through to
                    // the GTP check or is dropped.
                    if (sipInfo.DestinationPort >= 5060 && sipInfo.DestinationPort <= 5063)
                    {
                        sipInfo.Message = transportPacket.PayloadData.GetString();

                        if (sipInfo.Message.StartsWith("SIP"))
                        {
                            sipInfo.MessageType = SIPInfo.SIPMessageType.Response;
                            // For "SIP/2.0 200 OK\r", Status becomes "200 OK". Multiline lets $
                            // match at a line end, and the optional \r keeps the carriage return
                            // out of the capture.
                            Match matchObj = Regex.Match(sipInfo.Message, @"^SIP/[\d\.]+\s+(.*?)\r?$", RegexOptions.Multiline);

                            if (matchObj.Success)
                            {
                                sipInfo.Status = matchObj.Groups[1].Value;
                            }
                        }
                        else
                        {
                            sipInfo.MessageType = SIPInfo.SIPMessageType.Request;
                            // For "INVITE sip:a@b SIP/2.0", Method is "INVITE" and URI is
                            // "sip:a@b".
                            Match matchObj = Regex.Match(sipInfo.Message, @"^(\S+)\s+(\S+)");

                            if (matchObj.Success)
                            {
                                sipInfo.Method = matchObj.Groups[1].Value;
                                sipInfo.URI = matchObj.Groups[2].Value;
                            }
                        }
                    }
                    else if (sipInfo.DestinationPort == 2152)
                    {
                        try
                        {
                            GTPPacket gtp = GTPPacket.parse(transportPacket.PayloadData);

                            if (gtp != null)
                            {
                                // The GTP payload is put back into a packet, which is analyzed
                                // recursively with the current result as parent, and the nested
                                // result replaces sipInfo.
                                rawPacket = ModifyPayload(rawPacket, gtp.MessageType, gtp.Payload);
                                sipInfo = AnalyzePacket(rawPacket, sipInfo);
                            }
                            else
                            {
                                sipInfo = null;
                            }
                        }
                        catch (IndexOutOfRangeException)
                        {
                            sipInfo = null;
                        }
                    }
                    else
                    {
                        sipInfo = null;
                    }
                }
                else
                {
                    sipInfo = null;
                }
            }

            return sipInfo;
        }

        /// <summary>
        /// No extra packet check is made here, so verification always succeeds.
        /// </summary>
        protected override bool VerifyPackets()
        {
            return true;
        }
    }
}
