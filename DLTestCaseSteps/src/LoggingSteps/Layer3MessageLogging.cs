/*
 * A logging step that starts or stops the shared MessageQLogger for layer 3 messages. When
 * LoggingEnabled is set and the logger is stopped, StartLogging deletes the old result file and
 * reads the monitored-message lists from StepContent. It appends those lists to MMList.xml, copies
 * each technology's list into the logger, starts it, and makes this step the logger's
 * LoggingQuery. When LoggingEnabled is cleared, a running logger is stopped after a pause. Setting
 * Done through this class stops a running logger and then always cleans it up.
 */
using System;
using System.Collections.Generic;
using DLTestCaseSteps.DTO;
using DevelopmentLibraryServices;
using System.ComponentModel;
using System.IO;
using DLTestCaseSteps.Util;
using DLTestCaseSteps.QuerySteps;
using static DLTestCase.LoggingQuery;
using DLTestCaseSteps.Interfaces;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Drawing.Design;

namespace DLTestCaseSteps.LoggingSteps
{
    public class Layer3MessageLogging : LoggingStepWithEditorBase
    {
        /// <summary>
        /// Holds the monitored-message lists for this run; StartLogging fills it from StepContent
        /// and then reads it to configure the logger.
        /// </summary>
        private MonitoredMessages mm = null;
        private bool done = false;
        private bool loggingEnabled;

        [XmlIgnore]
        [Browsable(false)]
        public MonitoredMessages MM
        {
            get { return mm; }
            set { mm = value; }
        }

        [Category("Options")]
        public bool LoggingEnabled
        {
            get { return loggingEnabled; }
            set { loggingEnabled = value; }
        }

        /// <summary>
        /// Shown so that it can be set: stopping waits 5 s, and the engine ends a step at
        /// SyncTimeOut + 2 s.
        /// </summary>
        [Browsable(true)]
        public override int SyncTimeOut
        {
            get { return base.SyncTimeOut; }
            set { base.SyncTimeOut = value; }
        }

        public override DLTestCaseSteps.Interfaces.IEditorForm CreateEditorForm()
        {
            IEditorForm editorForm = new LoggingEditorForm();
            return editorForm;
        }

        /// <summary>
        /// Builds four chart series, one per technology, each with a color, label and vertical
        /// position. GSM and CDMA both get red and the top position. It then sets SamplingPeriod to
        /// 100 and publishes the series as StepPropertyNames.
        /// </summary>
        private void InitializeDataSeries()
        {
            DataSeries	LTEMessages=new DataSeries();
            LTEMessages.Color=System.Drawing.Color.Green;
            LTEMessages.Label ="LTE";
            LTEMessages.Name="LTE";
            LTEMessages.Position=DLTestCase.LoggingQuery.Position.Bottom;

            DataSeries UMTSMessages = new DataSeries();
            UMTSMessages.Color=System.Drawing.Color.Blue;
            UMTSMessages.Label ="UMTS";
            UMTSMessages.Name="UMTS";
            UMTSMessages.Position=DLTestCase.LoggingQuery.Position.Middle;

            DataSeries GSMMessages = new DataSeries();
            GSMMessages.Color = System.Drawing.Color.Red;
            GSMMessages.Label = "GSM";
            GSMMessages.Name = "GSM";
            GSMMessages.Position = DLTestCase.LoggingQuery.Position.Top;

            DataSeries CDMAMessages = new DataSeries();
            CDMAMessages.Color = System.Drawing.Color.Red;
            CDMAMessages.Label = "CDMA";
            CDMAMessages.Name = "CDMA";
            CDMAMessages.Position = DLTestCase.LoggingQuery.Position.Top;

            SamplingPeriod = 100;
            this.StepPropertyNames = new DataSeries[]{LTEMessages,UMTSMessages,GSMMessages,CDMAMessages};
        }

        
        /// <summary>
        /// Stops the shared logger only if it is still running, and sets the base Done flag before
        /// the stop. The finally block makes CleanUp run when logging was already stopped, and also
        /// when the check, the message or the stop throws.
        /// </summary>
        private void OnTestCaseTerminating()
        {
            try
            {
                if (!MessageQLogger.Service.IsLoggingStopped)
                {
                    TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, "Stopping Layer 3 Message Logging...");
                    // The call goes to base.Done directly rather than through the virtual
                    // property, so it does not re-enter this class's Done setter and recurse.
                    base.Done = true;
                    MessageQLogger.Service.StopLogging();
                }
            }
            finally
            {
                MessageQLogger.Service.CleanUp();
            }
        }

        /// <summary>
        /// The getter ignores the stored value and always returns true. Setting any value, true or
        /// false, runs OnTestCaseTerminating.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public override bool Done
        {
            get
            {
                return true;
            }
            set
            {
                done = value;
                OnTestCaseTerminating();
            }
        }

        public override DLSResultEnum  StartLogging()
        {
            try
            {
                string resultFileName;
                List<MonitoredMessages> resultList;
                MessageQLogger mQL;

                if (loggingEnabled)
                {
                    // With logging enabled and the shared logger already running, the step does
                    // nothing and continues.
                    if (!MessageQLogger.Service.IsLoggingStopped)
                    {
                        return DLSResultEnum.Continue;
                    }

                    // Removes any earlier MessageQLoggerResult.xml before the logger is
                    // initialized below with the same file name.
                    resultFileName = TCRef.ResultFolder + "\\MessageQLoggerResult.xml";
                    if (File.Exists(resultFileName))
                    {
                        File.Delete(resultFileName);
                    }

                    TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, "Starting Layer3 Message Logging...");
                    base.StartLogging();
                    InitializeDataSeries();

                    // An empty StepContent skips deserializing and leaves MM as it was, so a step
                    // with no content and no MM set earlier ends with an error. A null StepContent
                    // throws here and is caught below.
                    if (!StepContent.Equals(""))
                    {
                        Trace.WriteLine("Content: " + StepContent);
                        MM = XmlSerializerService.Service.Deserialize<MonitoredMessages>(StepContent);
                    }
                    if (mm == null)
                    {
                        TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, "MonitoredMessages Object is NULL");
                        base.Done = true;
                        return DLSResultEnum.Error;
                    }

                    // MMList.xml gains one MonitoredMessages entry for each started run. An
                    // existing list gets MM appended, while a missing file, or one that
                    // deserializes to null, starts a new one-item list. For example, a file that
                    // holds two entries is rewritten with three.
                    resultFileName = TCRef.ResultFolder + "\\MMList.xml";
                    resultList = null;
                    if (File.Exists(resultFileName))
                    {
                        resultList = XmlSerializerService.Service.DeserializeFromFile<List<MonitoredMessages>>(resultFileName);
                        if (resultList != null)
                        {
                            resultList.Add(MM);
                        }
                        else
                        {
                            resultList = new List<MonitoredMessages>();
                            resultList.Add(MM);
                        }
                    }
                    else
                    {
                        resultList = new List<MonitoredMessages>();
                        resultList.Add(MM);
                    }

                    XmlSerializerService.Service.SerializeToFile(resultList, resultFileName);

                    // The logger is one shared service, so the required-message lists assigned
                    // here overwrite those set by any earlier step.
                    mQL = MessageQLogger.Service;
                    mQL.Init(this.TCRef, TCRef.ResultFolder, "MessageQLoggerResult.xml");
           
                    mQL.RequiredGSMNASMessages = MM.GSMNASMessage;
                    mQL.RequiredGSMOTAMessages = MM.GSMOTAMessage;
                    mQL.RequiredLTEMessages = MM.LTEMessages;
                    mQL.RequiredWCDMANASMessages = MM.UMTSNASMessage;
                    mQL.RequiredWCDMANASMMMessages = MM.UMTSNASMMMessage;
                    mQL.RequiredWCDMANASGPRSMessages = MM.UMTSNASGPRSMessage;
                    mQL.RequiredWCDMANASCCMessages = MM.UMTSNASCCMessage;
                    mQL.RequiredWCDMARRCMessages = MM.UMTSRRCMessage;
                    mQL.RequiredCMDAMessages = mm.CDMAMessage;
                    mQL.StartLogging(); 

                    mQL.LoggingQuery = this;
                }
                else
                {
                    // With logging disabled, a running logger is paused with CustomSleep, stopped,
                    // and only then is the base Done flag set. A logger that is already stopped is
                    // left alone, and the step continues.
                    if (!MessageQLogger.Service.IsLoggingStopped)
                    {
                        TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, "Stopping Layer 3 Message Logging...");
                        DLTestCase.BaseTestCase.CustomSleep(5, 50);
                        MessageQLogger.Service.StopLogging();
                        base.Done = true;
                    }
                }
                return DLSResultEnum.Continue;
            }
            catch (Exception ex)
            {
                TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.ERROR, ex.ToString());
                base.Done = true;
                return DLSResultEnum.Error;
            }
        }
     
    }
}
