/*
 * Puts layer 3 signalling messages from logger update events onto a timeline chart. Commit loads
 * the monitored message selection from the step's XML content into MM, rebuilds the per-technology
 * color, label-position and y-value tables, resets chart data and subscribes OnMessage to
 * MessageQLoggerResultUpdatedArgs events. Each event carries the logger's full message list, and
 * OnMessage passes only the newly appended part to SendMessageToChart. SendMessageToChart filters
 * that part through IsMonitored and posts each remaining message to ChartService and to the test
 * case's data series and x-axis annotations. Setting Done removes the EventService handlers, which
 * ends the feed.
 */
namespace DLTestCaseSteps.ConfigurationSteps
{
    using static DevelopmentLibraryServices.Instruments.CeAirAccess;
    using static DevelopmentLibraryServices.SS.UMTS.NAS.NASQueue;
    using DLTestCase;
    using DLTestCaseSteps.DTO;
    using DLTestCaseSteps.Interfaces;
    using DLTestCaseSteps.LoggingSteps;
    using DLTestCaseSteps.Util;
    using DevelopmentLibraryServices;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;

    public class ConfigureLayer3MessageTimelineChart : ConfigurationStepWithEditorBase
    {
        /// <summary>
        /// Previous snapshot seen by OnMessage. Its count and first timestamp decide which part of
        /// the next list is new.
        /// </summary>
        private List<InternalMessage> lastMessageList = null;
        /// <summary>
        /// Technologies that already have a transmission on the chart. A technology's first
        /// monitored message adds one, and later messages only add session messages.
        /// </summary>
        private List<string> techList = new List<string>();
        /// <summary>
        /// These maps are keyed case-insensitively, so "lte" still finds the LTE entries.
        /// </summary>
        private Dictionary<string, string> techColorMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, string> techPositionMap = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, double> techValueMap = new Dictionary<string, double>(StringComparer.OrdinalIgnoreCase);

        public ConfigureLayer3MessageTimelineChart()
        {

        }

        /// <summary>
        /// Excluded from XML serialization and the property grid; Commit fills it from StepContent.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public MonitoredMessages MM
        {
            get { return mm; }
            set { mm = value; }
        }
        private List<InternalMessage> currentMessageList = null;
        private MonitoredMessages mm = new MonitoredMessages();
        private bool done = false;

        public override IEditorForm CreateEditorForm()
        {
            IEditorForm editorForm = new LoggingEditorForm()
            {
                Text = "Configuration Editor"
            };
            return editorForm;
        }

        [XmlIgnore, Browsable(false)]
        public override bool Done
        {
            get { return done; }
            // Any assignment, true or false, runs OnTestCaseTerminating, so setting Done removes
            // the EventService handlers and OnMessage stops receiving updates.
            set
            {
                done = value;
                OnTestCaseTerminating();
            }
        }

        public override DLSResultEnum Commit()
        {
            base.Commit();
            TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION,
                    "Configuring Layer 3 Timeline Chart...");

            // Empty content keeps the current MM. Content that deserializes to null is replaced by
            // a new MonitoredMessages, so IsMonitored never reads a null MM.
            if (!StepContent.Equals(""))
            {
                Trace.WriteLine("Content: " + StepContent);
                MM = XmlSerializerService.Service.Deserialize<MonitoredMessages>(StepContent);
                if (MM == null)
                {
                    MM = new MonitoredMessages();
                }

            }

            // InitializeData clears the maps before Dictionary.Add, so a second Commit on the same
            // instance rebuilds them.
            InitializeData();

            // Removing this event type's handlers first keeps a repeated Commit from subscribing
            // OnMessage twice, which would chart each message twice.
            EventService.Service.RemoveHandlerByType(
                typeof(MessageQLoggerResultUpdatedArgs));
            EventService.Service.AddHandler(typeof(MessageQLoggerResultUpdatedArgs),
                new EventHandler<MessageQLoggerResultUpdatedArgs>(
                    OnMessage)
                );

            ChartService.Service.ResultFolder = TCRef.ResultFolder;
            ChartService.Service.ClearData();

            // Sets the field directly because the Done property would call OnTestCaseTerminating
            // and remove the handler just added.
            done = true;

            TCRef.PostMessage(BaseTestCase.eEvents.DEBUG,
                    "Layer 3 Timeline Chart Configured Successfully");
            return DLSResultEnum.DLSPass;
        }

        private void OnTestCaseTerminating()
        {
            EventService.Service.RemoveAllHandler();
        }

        /// <summary>
        /// LTE is plotted at y 0 with middle labels, and UMTS at 4 with top labels. GSM and CDMA
        /// share y -4, bottom labels and red, so they occupy one band.
        /// </summary>
        private void InitializeData()
        {
            techColorMap.Clear();
            techPositionMap.Clear();
            techValueMap.Clear();
            techColorMap.Add("LTE", "enumColor_Green");
            techColorMap.Add("UMTS", "enumColor_Blue");
            techColorMap.Add("GSM", "enumColor_Red");
            techColorMap.Add("CDMA", "enumColor_Red");

            techPositionMap.Add("LTE", "enumLabelPosition_Middle");
            techPositionMap.Add("UMTS", "enumLabelPosition_Top");
            techPositionMap.Add("GSM", "enumLabelPosition_Bottom");
            techPositionMap.Add("CDMA", "enumLabelPosition_Bottom");

            techValueMap.Add("LTE", 0);
            techValueMap.Add("UMTS", 4);
            techValueMap.Add("GSM", -4);
            techValueMap.Add("CDMA", -4);
        }

        private int CalculateCount(List<InternalMessage> messageList,
            string messageName, string TechType)
        {
            int count = 0;
            foreach (InternalMessage m in messageList)
            {
                if (m.MessageType.Contains(messageName)
                    && m.Technology == TechType)
                {
                    count++;
                }
            }

            return count;
        }

        /// <summary>
        /// The technology is uppercased for the switch, but messageName must equal an enum member's
        /// name exactly, case included. Any technology other than LTE, UMTS, CDMA or GSM returns
        /// false.
        /// </summary>
        private bool IsMonitored(string messageName, string TechType)
        {
            string Tech = TechType.ToUpper();
            switch (Tech)
            {
                case "LTE":
                    {
                        foreach (eAAMessageTypeEnum type in MM.LTEMessages)
                        {
                            if (type.ToString() == messageName)
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                case "UMTS":
                    {
                        // UMTS checks its five selections in MM in turn and returns on the first
                        // match.
                        foreach (NASGMMMessages type in MM.UMTSNASMessage)
                        {
                            if (type.ToString() == messageName)
                            {
                                return true;
                            }
                        }
                        foreach (NASCCMessages type in MM.UMTSNASCCMessage)
                        {
                            if (type.ToString() == messageName)
                            {
                                return true;
                            }
                        }
                        foreach (NASGPRSSMMessages type in MM.UMTSNASGPRSMessage)
                        {
                            if (type.ToString() == messageName)
                            {
                                return true;
                            }
                        }
                        foreach (NASMMMessages type in MM.UMTSNASMMMessage)
                        {
                            if (type.ToString() == messageName)
                            {
                                return true;
                            }
                        }
                        foreach (WCDMARRCMessageConvertor.WCDMARRCMessageType type in MM.UMTSRRCMessage)
                        {
                            if (type.ToString() == messageName)
                            {
                                return true;
                            }
                        }
                        return false;

                    }
                case "CDMA":
                    {
                        foreach (CDMAMessageEnum type in MM.CDMAMessage)
                        {
                            if (type.ToString() == messageName)
                            {
                                return true;
                            }
                        }
                        return false;
                    }
                case "GSM":
                    {
                        // GSM checks both the GSM NAS and the GSM OTA selections.
                        foreach (NASGMMMessages type in MM.GSMNASMessage)
                        {
                            if (type.ToString() == messageName)
                            {
                                return true;
                            }
                        }
                        foreach (GSMOTAMessageConvertor.GSMOTAMessageType type in MM.GSMOTAMessage)
                        {
                            if (type.ToString() == messageName)
                            {
                                return true;
                            }
                        }
                        return false;
                    }
            }
            return false;
        }

        private void SendMessageToChart(List<InternalMessage> messageList)
        {
            foreach (InternalMessage m in messageList)
            {
                // IsMonitored admits only the four mapped technologies, so the map lookups below
                // always find a key.
                if (IsMonitored(m.MessageType, m.Technology) == false)
                {
                    continue;
                }

                string messageContent = "";
                // Technologies other than exactly "LTE" and "CDMA" are prefixed, so UMTS with type
                // T gives "UMTS_T". LTE and CDMA strip "eAAMessageType_" instead.
                if (m.Technology != "LTE"
                    && m.Technology != "CDMA")
                {
                    messageContent = m.Technology + "_" + m.MessageType;
                }
                else
                {
                    messageContent = m.MessageType.Replace("eAAMessageType_", "");
                }

                if (techList.Contains(m.Technology))
                {
                    ChartService.Service.AddSessionMessageWithTimeStamp(m.Timestamp,
                        m.Technology, messageContent);
                }
                else
                {
                    // A technology's first monitored message opens its transmission one second
                    // earlier: a message at 12:00:05.2500 opens it at 12:00:04.2500. Timestamp
                    // must be parseable by DateTime.Parse.
                    ChartService.Service.AddTransmissionWithTimeStamp(m.Technology,
                        DateTime.Parse(m.Timestamp).AddMilliseconds(-1000).ToString(
                        "yyyy-MM-dd HH:mm:ss.ffff"));

                    ChartService.Service.AddSessionMessageWithTimeStamp(m.Timestamp,
                        m.Technology, messageContent);
                    techList.Add(m.Technology);
                }

                // Adds a point to the series named after the technology, at its band height and in
                // its color.
                TCRef.AddDataSeriesData("", 0, 0, m.Technology, 0,
                    DateTime.Parse(m.Timestamp), techValueMap[m.Technology], m.Technology,
                    true, techColorMap[m.Technology], "enumLineStyle_Solid", 0);

                TCRef.AddXAxisAnnotation(messageContent, techPositionMap[m.Technology],
                    techColorMap[m.Technology], m.Technology, DateTime.Parse(m.Timestamp));

                // Adds one to the count kept under this label text.
                ChartService.Service.UpdateCount(messageContent, 1);
            }
        }


        private void OnMessage(object sender, MessageQLoggerResultUpdatedArgs e)
        {
            // Serializes concurrent events, so each diff against lastMessageList sees a complete
            // previous update.
            lock (this)
            {
                Trace.WriteLine("OnChartMessage: " + e.SerializedMessageList);
                currentMessageList =
                    XmlSerializerService.Service.Deserialize<List<InternalMessage>>(
                        e.SerializedMessageList);

                // A list that fails to deserialize is ignored without touching lastMessageList, so
                // the next update is diffed against the older snapshot.
                if (currentMessageList == null)
                {
                    return;
                }

                if (lastMessageList != null && lastMessageList.Count > 0)
                {
                    if (currentMessageList == lastMessageList)
                    {
                        return;
                    }

                    // A matching first timestamp means the same log has grown. With 5 messages
                    // seen before and 8 now, GetRange(5, 3) sends only the last three. A list that
                    // is not longer sends nothing.
                    if (currentMessageList[0].Timestamp ==
                        lastMessageList[0].Timestamp)
                    {
                        if (currentMessageList.Count > lastMessageList.Count)
                        {
                            List<InternalMessage> diffMessageList =
                                currentMessageList.GetRange(lastMessageList.Count,
                                currentMessageList.Count - lastMessageList.Count);

                            SendMessageToChart(diffMessageList);
                        }
                    }
                    else
                    {
                        // A different first timestamp is treated as a new log and is charted in
                        // full.
                        SendMessageToChart(currentMessageList);
                    }
                }
                else
                {
                    SendMessageToChart(currentMessageList);
                }

                // Stored even when nothing was sent, so the next diff starts from this list.
                lastMessageList = currentMessageList;
            }
        }
    }
}
