/*
 * Plain containers that carry a test case's report. AQReportData holds the case number,
 * description, status and failure cause, its input parameters as KeyValueData pairs, overall KPI
 * info, and one AQIterationResult per iteration. Each AQIterationResult holds that iteration's
 * number, result text and KPI results. Every field starts initialized, strings as empty and lists
 * as new empty lists, so a fresh object reads without nulls until a setter stores null. The list
 * setters store the caller's list reference itself, so later changes through either reference show
 * up in both.
 */
using System.Collections.Generic;


namespace DLTestCaseSteps.DTO
{
    /// <summary>
    /// Key-value structure to save any test case description
    /// Used for saving AQ default and input Parameters 
    /// </summary>
    public class KeyValueData
    {
        /// <summary>
        /// All three strings start empty, so an unset pair reads as "" rather than null.
        /// </summary>
        private string key = "";
        private string value = "";
        private string title = "";

        public string Key
        {
            get
            {
                return key;
            }
            set
            {
                key = value;
            }
        }

        public string Value
        {
            get
            {
                return this.value;
            }
            set
            {
                // The qualifier is needed here: inside the setter, value is the incoming argument
                // and would hide the field.
                this.value = value;
            }
        }

        public string Title
        {
            get
            {
                return title;
            }
            set
            {
                title = value;
            }
        }

    }


    /// <summary>
    /// Data Structure required for Report Generation
    /// </summary>
    public class AQIterationResult
    {
        /// <summary>
        /// A fresh result reads as iteration 1 with result "Pass" until the caller overwrites them,
        /// so an iteration that is never marked failed still reports Pass.
        /// </summary>
        private int iterationNumber = 1;
        private string result = "Pass";
        private List<KPIResultInfo> kPIResultInfoList = new List<KPIResultInfo>();

        public int IterationNumber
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

        public string Result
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

        /// <summary>
        /// Holds individual KPI Info like ExpectedResults, UCs, DLTests, AQRawResults 
        /// </summary>
        public List<KPIResultInfo> KPIResultInfoList
        {
            get
            {
                return kPIResultInfoList;
            }
            set
            {
                // Replaces the whole list reference; anything holding the previous list keeps the
                // old one.
                kPIResultInfoList = value;
            }
        }

    }


    /// <summary>
    /// Data Structure required for Report Generation
    /// </summary>
    public class AQReportData
    {
        /// <summary>
        /// Status and failure cause start empty rather than null, so report code can concatenate
        /// them without a null check.
        /// </summary>
        private string testCaseNum = "";
        private string testCaseDescription = "";
        private string testCaseStatus = "";
        private string failureCause = "";
        private List<KeyValueData> keyValueList = new List<KeyValueData>();
        private List<KPIInfo> kPIInfoList = new List<KPIInfo>();
        /// <summary>
        /// Iterations stay in insertion order; nothing here sorts them by IterationNumber or checks
        /// for duplicate numbers.
        /// </summary>
        private List<AQIterationResult> iterationResultList = new List<AQIterationResult>();

        public string TestCaseNum
        {
            get
            {
                return testCaseNum;
            }
            set
            {
                testCaseNum = value;
            }
        }

        public string TestCaseDescription
        {
            get
            {
                return testCaseDescription;
            }
            set
            {
                testCaseDescription = value;
            }
        }

        public string TestCaseStatus
        {
            get
            {
                return testCaseStatus;
            }
            set
            {
                testCaseStatus = value;
            }
        }

        public string FailureCause
        {
            get
            {
                return failureCause;
            }
            set
            {
                failureCause = value;
            }
        }

        /// <summary>
        /// Holds the Test Input Params for report Generation
        /// </summary>
        public List<KeyValueData> KeyValueList
        {
            get
            {
                return keyValueList;
            }
            set
            {
                keyValueList = value;
            }
        }


        /// <summary>
        /// Holds Overall KPI Info like ExpectedResults, UCs, DLTests, AQRawResults 
        /// </summary>
        public List<KPIInfo> KPIInfoList
        {
            get
            {
                return kPIInfoList;
            }
            set
            {
                kPIInfoList = value;
            }
        }


        /// <summary>
        /// Holds KPI Result details for each iteration
        /// </summary>
        public List<AQIterationResult> IterationResultList
        {
            get
            {
                return iterationResultList;
            }
            set
            {
                iterationResultList = value;
            }
        }
    }
}
