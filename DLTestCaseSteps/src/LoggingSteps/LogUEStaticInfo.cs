/*
 * A logging step that writes three report values, the DL throughput text, the failure cause and
 * the KPI list, into UEReportData.xml in the test case's result folder. It merges them into any
 * report already saved there. StartLogging does all the work, while StopLogging and the Done
 * setter both call OnTestCaseTerminating. Done always reads true, whatever was last assigned.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DLTestCaseSteps.DTO;
using DLTestCaseSteps.Util;
using DLTestCase;

namespace DLTestCaseSteps.LoggingSteps
{
    public class LogUEStaticInfo : BaseStepEx, ILoggingStep
    {
        private string dLTput = "";
        private string failureCause = "";
        private List<UEKPIInfo> kPIInfoList = new List<UEKPIInfo>();
        private bool done = false;

        [System.ComponentModel.Category("Report Data Source")]
        public string DLTput { get => dLTput; set => dLTput = value; }

        [System.ComponentModel.Category("Report Data Source")]
        public string FailureCause { get => failureCause; set => failureCause = value; }

        [System.ComponentModel.Category("Report Data Source")]
        public List<UEKPIInfo> KPIInfoList { get => kPIInfoList; set => kPIInfoList = value; }

        [System.ComponentModel.Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public override bool Done
        {
            get
            {
                return true;
            }
            set
            {
                done = value;
                this.OnTestCaseTerminating();
            }
        }


        [System.ComponentModel.Browsable(false)]
        [System.Xml.Serialization.XmlIgnore]
        public Hashtable Options
        {
            get
            {
                // Options cannot be used at all: reading or writing it throws
                // NotSupportedException.
                throw new NotSupportedException();
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        public DLSResultEnum StartLogging()
        {
            this.TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Saving UE Report Static Info");
            string path = this.TCRef.ResultFolder + "\\" + "UEReportData.xml";
            UEReportData initialReportData = null;
            // Loading the existing file first keeps whatever other fields an earlier step saved,
            // and only the three properties below are overwritten. A missing file, or a
            // deserialization that yields null, starts from a fresh UEReportData.
            if (File.Exists(path))
            {
                initialReportData = XmlSerializerService.Service.DeserializeFromFile<UEReportData>(path);
            }
            if (initialReportData == null)
            {
                initialReportData = new UEReportData();
            }
            initialReportData.FailureCause = FailureCause;
            initialReportData.DLTput = DLTput;
            initialReportData.KPIInfoList = kPIInfoList;
            // Writes back over the same path it read from, so running the step again replaces the
            // three values rather than adding to them.
            XmlSerializerService.Service.SerializeToFile(initialReportData, path);
            return DLSResultEnum.Done;
        }

        public DLSResultEnum StopLogging()
        {
            this.OnTestCaseTerminating();
            return DLSResultEnum.Done;
        }  

        private void OnTestCaseTerminating()
        {
        }
    }
}
