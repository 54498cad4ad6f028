/*
 * Records one KPI result for an iteration into an XML report file in the test case's result
 * folder, grouping results by iteration number and sub number. StartLogging loads the existing
 * report when there is one, finds or creates the matching iteration entry, appends a KPI entry
 * built from this step's properties, and writes the whole report back. Several of these steps can
 * share one file, because each call reads before writing.
 */
namespace DLTestCaseSteps.LoggingSteps
{
    using DevelopmentLibraryServices;
    using DLTestCase;
    using DLTestCaseSteps.DTO;
    using DLTestCaseSteps.Util;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.IO;
    using System.Windows.Forms;
    using System.Xml.Serialization;


    public class LogUEIterationResult : BaseStepEx, ILoggingStep
    {
        [Description("Iteration Number: 1,2,3......")]
        [Category("Iteration Result")]
        public  int IterationNumber
            {
           get
               {
               return iterationNumber;
               }
           set
               {
               iterationNumber = value;
               }
            }
        [Category("Iteration Result")]
        [Description("Iteration Type: User Defined Iteration Title, e.g. Max, Average etc.")]
        public  string IterationType
            {
                
           get
               {
               return iterationType;
               }
           set
               {
               iterationType = value;
               }
            }
        [Category("Iteration Result")]
        [Description("Iteration Sub Number: 1,2,3......")]
        public  int SubNumber
            {
           get
               {
               return subNumber;
               }
           set
               {
               subNumber = value;
               }
            }
        [Description("Pass or Fail or N/A")]
        [Category("Iteration Result")]
        public  string Result
            {
           get
               {
               return result;
               }
           set
               {
               result = value;
               }
            }
        [Category("KPI Result")]
        public  string KPIName
            {          
           get
               {
               return kPIName;
               }
           set
               {
               kPIName = value;
               }
            }
        [Category("KPI Result")]
        public  string KPIValue
            {
           get
               {
               return kPIValue;
               }
           set
               {
               kPIValue = value;
               }
            }
        [Category("KPI Result")]
        public bool IsPass
            {
           get
               {
               return isPass;
               }
           set
               {
               isPass = value;
               }
            }
        /// <summary>
        /// The getter always returns true, so the step reads as finished whatever was assigned; the
        /// setter stores the value and calls OnTestCaseTerminating.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public override bool Done
        {
            get { return true; }
            set
            {
                done = value;
                OnTestCaseTerminating();
            }
        }
        /// <summary>
        /// Reads always return null and writes are ignored, so this property carries no options.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public Hashtable Options
        {
            get { return null; }
            set { }
        }
        public DLSResultEnum StartLogging()
        {           
            
            TCRef.PostMessage(BaseTestCase.eEvents.DEBUG, "Saving UE Result Info");
            // The report path is the result folder plus a backslash and a fixed file name, so
            // every step in the same test case writes the same file.
            string file = TCRef.ResultFolder + "\\" + "UEReportData.xml";

            UEReportData UERepData = null;
            // If the file is missing, or deserializing it gives null, a new empty report is
            // started instead.
            if (File.Exists(file))
            {
                UERepData = XmlSerializerService.Service.DeserializeFromFile<UEReportData>(file);
            }
            if (UERepData == null)
            {
                UERepData = new UEReportData();
            }
            UEIterationResult UEIteraRes = null;
            // An entry matches only when both numbers agree, and the first match wins; with stored
            // entries (1,1) and (1,2), a step with IterationNumber 1 and SubNumber 2 selects the
            // second.
            foreach (UEIterationResult iteraRes in UERepData.IterationResultList)
            {
                if (iteraRes.IterationNumber == IterationNumber)
                {
                    if (iteraRes.SubNumber == SubNumber)
                    {
                        UEIteraRes = iteraRes;
                        break;
                    }
                }
            }
            // A KPI entry is appended on every call, even when an entry with the same KPIName
            // already exists.
            UEKPIResultInfo kpiResult = new UEKPIResultInfo();
            kpiResult.IsPass = IsPass;
            kpiResult.KPIName = KPIName;
            kpiResult.KPIValue = KPIValue;
            // IterationType and Result are taken from this step only when the entry is created; a
            // later step with the same numbers cannot change IterationType.
            if (UEIteraRes == null)
            {
                UEIteraRes = new UEIterationResult();
                UEIteraRes.IterationNumber = IterationNumber;
                UEIteraRes.IterationType = IterationType;
                UEIteraRes.SubNumber = SubNumber;
                UEIteraRes.Result = Result;
                UEIteraRes.KPIResultInfoList.Add(kpiResult);
                UERepData.IterationResultList.Add(UEIteraRes);
            }
            else
            {
                // The stored result can only move away from Pass: stored "Pass" with an incoming
                // "fail" becomes "Fail", but stored "Fail" with an incoming "Pass" stays "Fail".
                // The comparison ignores case because both sides are upper-cased.
                if (UEIteraRes.Result.ToUpper() == "PASS")
                {
                    if (Result.ToUpper() == "FAIL")
                    {
                        UEIteraRes.Result = "Fail";
                    }
                    else if (Result.ToUpper() == "N/A")
                    {
                        UEIteraRes.Result = "N/A";
                    }
                }
                UEIteraRes.KPIResultInfoList.Add(kpiResult);
            }
            // The whole report, including entries from earlier steps, is written back, overwriting
            // the file.
            XmlSerializerService.Service.SerializeToFile(UERepData, file);
            return DLSResultEnum.DLS_OK;
        }

        /// <summary>
        /// Calls the empty OnTestCaseTerminating and always reports success.
        /// </summary>
        public DLSResultEnum StopLogging()
        {
            OnTestCaseTerminating();
            return DLSResultEnum.DLS_OK;
            
        }

        private void OnTestCaseTerminating()
        {
        }


        /// <summary>
        /// These defaults apply when the matching properties are not set; for example, a new entry
        /// defaults to iteration 1, sub number 1, result "N/A".
        /// </summary>
        private  int iterationNumber = 1;
        private  string iterationType = "default";
        private  int subNumber = 1;
        private  string result = "N/A";
        private string kPIName = "N/A";
        private string kPIValue = "N/A";
        private bool isPass = true;
        private bool done = false;

    }
}
