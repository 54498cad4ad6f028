/*
 * Appends one KPI result to an XML report kept in the test case's result folder. StartLogging
 * loads the saved list of report entries, or starts a list with one empty entry, and only ever
 * edits the last entry. In that entry it finds the iteration result whose number matches
 * IterationNumber, or creates one, and adds a record built from KPIName, KPIValue and IsPass. It
 * then writes the whole list back. Because of this, several runs with the same iteration number
 * add their KPI records under a single iteration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevelopmentLibraryServices;
using DLTestCase;
using System.ComponentModel;
using DLTestCaseSteps.DTO;
using System.IO;
using System.Xml.Serialization;
using DLTestCaseSteps.Util;

namespace DLTestCaseSteps.LoggingSteps
{
    [Serializable]
    public class LogAQIterationResult : BaseStepEx, ILoggingStep  
    {
        /// <summary>
        /// Iteration numbers start at 1 and are matched exactly against saved iterations, so two
        /// steps with the same number share one iteration record.
        /// </summary>
        private int iterationNumber = 1;
        /// <summary>
        /// "N/A" is what gets written to the report when no KPI name or value was set.
        /// </summary>
        private string kPIName = "N/A";
        private string kPIValue = "N/A";
        private bool isPass = true;
        private bool done = false;

        /// <summary>
        /// Logging Iteration Number
        /// </summary>
        [Category("Iteration Result"), Description("Iteration Number: 1,2,3......")]
        public int IterationNumber
        {
            get { return iterationNumber; }
            set { iterationNumber = value; }
        }

        /// <summary>
        /// KPI Name of the PASS/Fail
        /// </summary>
        [Category("KPI Result")]
        public string KPIName
        {
            get { return kPIName; }
            set { kPIName = value; }
        }

        /// <summary>
        /// The KPI Value
        /// </summary>
        [Category("KPI Result")]
        public string KPIValue
        {
            get { return kPIValue; }
            set { kPIValue = value; }
        }

        /// <summary>
        /// Iteration of the DUT is Pass or Fail
        /// </summary>
        [Category("KPI Result")]
        public bool IsPass
        {
            get { return isPass; }
            set { isPass = value; }
        }

        /// <summary>
        /// Indicate whether the logging step is done
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public override bool Done
        {
            // The getter always returns true, so the runner never sees this step as still busy,
            // whatever was last assigned.
            get { return true; }
            set 
            { 
                // The assigned value is kept in a field that nothing reads, and each assignment
                // also calls the termination hook.
                done= value;
                OnTestCaseTerminating();
            }
        }

        #region ILoggingStep Members

        /// <summary>
        /// Start logging the specified message
        /// </summary>
        /// <returns>the result of this actoin</returns>
        public DLSResultEnum StartLogging()
        {
            ((BaseTestCase)TCRef).PostMessage(BaseTestCase.eEvents.INFORMATION, "Saving AQ Iteration Result Info");
            // All steps in one test case share this single file, which makes the read, change and
            // write below a round trip of one shared list.
            String fileName = ((BaseTestCase)TCRef).ResultFolder + "\\AQReportData.xml";
            List<AQReportData> aqReportDatas = null;
            // When there is no file, or the file deserializes to null, the list below starts fresh
            // with one empty entry, so the last-entry lookup always has an element.
            if (File.Exists(fileName))
            {
                aqReportDatas = XmlSerializerService.Service.DeserializeFromFile<List<AQReportData>>(fileName);
            }
            if (aqReportDatas == null)
            {
                aqReportDatas = new List<AQReportData>();
                aqReportDatas.Add(new AQReportData());
            }

            AQIterationResult iterationResult = null;
            // Only the newest report entry is changed; earlier entries in the file are written
            // back untouched.
            AQReportData currentReportData = aqReportDatas[aqReportDatas.Count - 1];
            // The first iteration with a matching number wins. For example, with iterations 1 and
            // 2 saved and IterationNumber 2, the KPI record goes under iteration 2.
            foreach (AQIterationResult tempIterationResult in currentReportData.IterationResultList)
            {
                if (tempIterationResult.IterationNumber == this.IterationNumber)
                {
                    iterationResult = tempIterationResult;
                    break;
                }
            }
            KPIResultInfo kpiResultInfo = new KPIResultInfo();
            kpiResultInfo.IsPass = this.IsPass;
            kpiResultInfo.KPIName = this.KPIName;
            kpiResultInfo.KPIValue = this.KPIValue;

            // When there is no match, a new iteration is added at the end of the entry's list with
            // this one KPI record; otherwise the record is appended to the existing iteration.
            if (iterationResult == null)
            {
                iterationResult = new AQIterationResult();
                iterationResult.IterationNumber = IterationNumber;
                iterationResult.KPIResultInfoList.Add(kpiResultInfo);
                currentReportData.IterationResultList.Add(iterationResult);
            }
            else
            {
                iterationResult.KPIResultInfoList.Add(kpiResultInfo);
            }

            // The whole list is written back over the file, so the step reports Pass once the
            // write returns.
            XmlSerializerService.Service.SerializeToFile(aqReportDatas, fileName);
            return DLSResultEnum.Pass ;
        }

        public Hashtable Options
        {
            get { throw new NotImplementedException(); }
            set { throw new NotImplementedException(); }
        }

        public DLSResultEnum StopLogging()
        {
            throw new NotImplementedException();
        }
        #endregion
        /// <summary>
        /// Call when the test case is terminating
        /// </summary>
        private void OnTestCaseTerminating()
        {
        }
    }
}
