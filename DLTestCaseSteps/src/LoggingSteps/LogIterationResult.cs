/*
 * Merges one KPI result per call into IterationReportData.xml in the test case's result folder.
 * StartLogging reads the file, finds the entry with the same iteration and sub number or creates
 * one, and appends the KPI. When appending to an existing entry, it may downgrade that entry's
 * overall result, and then it writes the whole file back. Repeated steps with the same numbers
 * therefore accumulate KPIs under one entry. StopLogging does no work.
 */
namespace DLTestCaseSteps.LoggingSteps
{
    using DLTestCase;
    using DevelopmentLibraryServices;
    using System;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using DLTestCaseSteps.DTO;
    using System.IO;
    using DLTestCaseSteps.Util;

    public class LogIterationResult : BaseStepEx, ILoggingStep
    {
        [Description("Iteration Number: 1,2,3......")]
        [Category("Iteration Result")]
        public int IterationNumber
        {
            get { return iterationNumber; }
            set { iterationNumber = value; }
        }
        private int iterationNumber = 1;

        [Description("Iteration Sub Number: 1,2,3......")]
        [Category("Iteration Result")]
        public int SubNumber
        {
            get { return subNumber; }
            set { subNumber = value; }
        }
        private int subNumber = 1;

        [Description("Pass or Fail or N/A")]
        [Category("Iteration Result")]
        public string Result
        {
            get { return result; }
            set { result = value; }
        }
        /// <summary>
        /// Compared case-insensitively against "PASS", "FAIL" and "N/A" in StartLogging.
        /// </summary>
        private string result = "N/A";

        [Category("KPI Result")]
        public string KPIName
        {
            get { return kPIName; }
            set { kPIName = value; }
        }
        private string kPIName = "N/A";

        [Category("KPI Result")]
        public string KPIValue
        {
            get { return kPIValue; }
            set { kPIValue = value; }
        }
        private string kPIValue = "N/A";

        [Category("KPI Result")]
        public bool IsPass
        {
            get { return isPass; }
            set { isPass = value; }
        }
        private bool isPass = true;

        [XmlIgnore, Browsable(false)]
        public override bool Done
        {
            // The getter reports true whatever value was last assigned.
            get { return true; }
            set
            {
                done = value;
                OnTestCaseTerminating();
            }
        }
        private bool done = false;

        [XmlIgnore, Browsable(false)]
        public System.Collections.Hashtable Options
        {
            // The step takes no options: reads give null and writes are discarded.
            get { return null; }
            set { }
        }

        public DLSResultEnum StartLogging()
        {
            TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Saving Iteration Result Info");
            string path = TCRef.ResultFolder + "\\IterationReportData.xml";
            IterationReportData ir = null;
            // A missing file, or one that deserializes to null, starts a fresh report.
            if (File.Exists(path))
            {
                ir = XmlSerializerService.Service.DeserializeFromFile<IterationReportData>(path);
            }
            if (ir == null)
            {
                ir = new IterationReportData();
            }
            IterationResult it = null;
            // Only the first entry matching both iteration and sub number is used.
            foreach (IterationResult it1 in ir.IterationResultList)
            {
                if (it1.IterationNumber == IterationNumber
                    && it1.SubNumber == SubNumber)
                {
                    it = it1;
                    break;
                }
            }
            KPIResultInfo kRInfo = new KPIResultInfo();
            kRInfo.IsPass = IsPass;
            kRInfo.KPIName = KPIName;
            kRInfo.KPIValue = KPIValue;
            // A new entry takes Result as given, in any spelling.
            if (it == null)
            {
                it = new IterationResult();
                it.IterationNumber = IterationNumber;
                it.SubNumber = SubNumber;
                it.Result = Result;
                it.KPIResultInfoList.Add(kRInfo);
                ir.IterationResultList.Add(it);
            }
            else
            {
                // Only a stored Pass can change: an incoming Fail makes it "Fail" and an incoming
                // N/A makes it "N/A". A stored Fail or N/A is kept whatever arrives. For example,
                // stored "Pass" plus incoming "fail" gives "Fail".
                if (it.Result.ToUpper() == "PASS")
                {
                    if (Result.ToUpper() == "FAIL")
                    {
                        it.Result = "Fail";
                    }
                    else if (Result.ToUpper() == "N/A")
                    {
                        it.Result = "N/A";
                    }
                }
                it.KPIResultInfoList.Add(kRInfo);
            }
            // Rewrites the entire file, including entries from earlier calls.
            XmlSerializerService.Service.SerializeToFile(ir, path);
            return DLSResultEnum.DLSPass;
        }

        public DLSResultEnum StopLogging()
        {
            return DLSResultEnum.DLSPass;
        }

        private void OnTestCaseTerminating()
        {

        }
    }
}
