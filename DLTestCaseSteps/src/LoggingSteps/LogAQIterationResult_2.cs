/*
 * A logging step that records KPI results for one test iteration in AQReportData.xml in the result
 * folder. StartLogging loads the report list, or starts a new list holding one empty report. In
 * the last report it finds the iteration whose number equals IterationNumber, creating that
 * iteration if it is absent. It then appends the first Count entries of KPIName, KPIValue and
 * IsPass as KPIResultInfo items and writes the whole list back. Done always reads true, and its
 * setter only stores the value.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DevelopmentLibraryServices;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using DLTestCaseSteps.DTO;
using DLTestCaseSteps.Util;

namespace DLTestCaseSteps.LoggingSteps
{
    public class LogAQIterationResult_2 : DLTestCase.BaseStepEx, ILoggingStep
    {
        private int iterationNumber = 1;
        private int count = 1;
        /// <summary>
        /// Sets the default length of the three KPI arrays; Count must not exceed the length of any
        /// of them, or StartLogging throws while indexing.
        /// </summary>
        public const int MAX_COLUMNS_IN_REPORT = 5;
        private string[] kPIName=new string[MAX_COLUMNS_IN_REPORT];
        private string[] kPIValue = new string[MAX_COLUMNS_IN_REPORT];
        private bool[] isPass = new bool[MAX_COLUMNS_IN_REPORT];
        private bool done = false;

        [Description("Iteration Number: 1,2,3......")]
        [Category("Iteration Result")]
        public int IterationNumber
        {
            get { return iterationNumber; }
            set { iterationNumber = value; }
        }

        [Description("Count : 1,2,3..., should be the same in successive calls in a test case")]
        [Category("Number of KPI Entries")]
        public int Count
        {
            get { return count; }
            set { count = value; }
        }

        [Category("KPI Result")]
        public string[] KPIName
        {
            get { return kPIName; }
            set { kPIName = value; }
        }

        [Category("KPI Result")]
        public string[] KPIValue
        {
            get { return kPIValue; }
            set { kPIValue = value; }
        }

        [Category("KPI Result")]
        public bool[] IsPass
        {
            get { return isPass; }
            set { isPass = value; }
        }

        /// <summary>
        /// Reads true whatever value is stored. The setter stores the value and calls
        /// OnTestCaseTerminating, which is empty.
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

        #region Unimplemented
        [XmlIgnore]
        [Browsable(false)]
        public Hashtable Options
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }
        #endregion Unimplemented
        #region ILoggingStep
        public DLSResultEnum StartLogging()
        {
            TCRef.PostMessage(DLTestCase.BaseTestCase.eEvents.INFORMATION, "Saving AQ Iteration Result Info");
            string aqFile = TCRef.ResultFolder + "\\AQReportData.xml";
            List<AQReportData> aqReportDataList = null;
            AQIterationResult aQIterationResult = null;
            AQReportData aqReportData=null;
            KPIResultInfo []kPIResultInfoArray;
            int i;
            AQIterationResult newAQIterationResult;

            // A missing file, or one that deserializes to null, yields a new list holding a single
            // empty AQReportData, so the lookup below has a report to use.
            if (File.Exists(aqFile))
            {
                aqReportDataList = XmlSerializerService.Service.DeserializeFromFile<List<AQReportData>>(aqFile);
            }

            if (aqReportDataList == null)
            {
                aqReportDataList = new List<AQReportData>();
                aqReportDataList.Add(new AQReportData());
            }

            aQIterationResult = null;
            // Only the last report is searched, and the first iteration with a matching number
            // wins.
            aqReportData = aqReportDataList[aqReportDataList.Count - 1];
            foreach(AQIterationResult r in aqReportData.IterationResultList)
            {
                if(r.IterationNumber==IterationNumber)
                {
                    aQIterationResult = r;
                    break;
                }
            }
            // Entries 0 to Count-1 are copied from the three arrays by index. For example, Count 2
            // takes KPIName[0] and KPIName[1] with their values and pass flags. An exception here
            // leaves the file unchanged, because nothing is written until the end.
            kPIResultInfoArray = new KPIResultInfo[count];
            for (i = 0; i < count; i++)
            {
                kPIResultInfoArray[i] = new KPIResultInfo();
                kPIResultInfoArray[i].IsPass = isPass[i];
                kPIResultInfoArray[i].KPIName = kPIName[i];
                kPIResultInfoArray[i].KPIValue = kPIValue[i];
            }

            // A new iteration is appended to the last report. An existing iteration keeps its
            // earlier KPIs and gets these entries appended after them, so each run of the step for
            // the same iteration adds the entries again.
            if (aQIterationResult == null)
            {
                newAQIterationResult = new AQIterationResult();
                newAQIterationResult.IterationNumber = IterationNumber;
                aQIterationResult = newAQIterationResult;

                for (i = 0; i < count; i++)
                {
                    aQIterationResult.KPIResultInfoList.Add(kPIResultInfoArray[i]);
                }
                aqReportData.IterationResultList.Add(aQIterationResult);
            }
            else
            {
                for (i = 0; i < count; i++)
                {
                    aQIterationResult.KPIResultInfoList.Add(kPIResultInfoArray[i]);
                }
            }
            // Rewrites the full list to the same file, earlier reports included.
            XmlSerializerService.Service.SerializeToFile(aqReportDataList, aqFile);
            return DLSResultEnum.Continue;
        }

        public DLSResultEnum StopLogging()
        {
            throw new NotImplementedException();
        }

        private void OnTestCaseTerminating()
        {
        }

  
        #endregion ILoggingStep
    }
}
