/*
 * Plain data classes that are serialized as IterationReportData.xml in a test's result folder. Two
 * logging steps share the file. LogIterationReportStaticInfo fills the scalar fields and
 * KPIInfoList, while LogIterationResult finds or adds an IterationResult by its number pair and
 * appends a KPIResultInfo to it. Each step reads the whole file, changes its own part and writes
 * the whole report back, so every type keeps public get and set properties for the serializer.
 * Every field starts with a non-null default, so a freshly built report serializes as empty
 * strings and empty lists.
 */
using System;
using System.Collections.Generic;
using DLTestCaseSteps.Util;
using Microsoft.Win32;
using System.Xml.Serialization;

namespace DLTestCaseSteps.DTO
{
    /// <summary>
    /// Static KPI description line for the iteration report.
    /// </summary>
    public class KPIInfo
    {
        public string KPIDesc
        {
            get { return kPIDesc; }
            set { kPIDesc = value; }
        }
        private string kPIDesc = "";

        public string KPIContent
        {
            get { return kPIContent; }
            set { kPIContent = value; }
        }
        private string kPIContent = "";
    }

    /// <summary>
    /// One KPI outcome. Defaults of "N/A" and pass make an unset KPI read as passing.
    /// </summary>
    public class KPIResultInfo
    {
        public string KPIName
        {
            get { return kPIName; }
            set { kPIName = value; }
        }
        private string kPIName = "N/A";

        public string KPIValue
        {
            get { return kPIValue; }
            set { kPIValue = value; }
        }
        private string kPIValue = "N/A";

        public bool IsPass
        {
            get { return isPass; }
            set { isPass = value; }
        }
        private bool isPass = true;

    }

    /// <summary>
    /// One iteration entry. IterationNumber together with SubNumber is its key in the report.
    /// </summary>
    public class IterationResult
    {
        //Iteration Number
        public int IterationNumber
        {
            get { return iterationNumber; }
            set { iterationNumber = value; }
        }
        /// <summary>
        /// Starts at 1, like the IterationNumber property of LogIterationResult, so an entry made
        /// without explicit numbers is keyed as iteration 1, sub number 1.
        /// </summary>
        private int iterationNumber = 1;

        //Iteration Type
        public string IterationType
        {
            get { return iterationType; }
            set { iterationType = value; }
        }
        /// <summary>
        /// LogIterationResult never assigns this, so the entries it creates keep "default".
        /// </summary>
        private string iterationType = "default";

        //Iteration Sub Number
        public int SubNumber
        {
            get { return subNumber; }
            set { subNumber = value; }
        }
        private int subNumber = 1;

        //Iteration Result
        public string Result
        {
            get { return result; }
            set { result = value; }
        }
        /// <summary>
        /// Empty until LogIterationResult copies its own Result into a new entry; after that the
        /// text only moves from Pass to Fail or N/A.
        /// </summary>
        private string result = "";

        //KPI Config
        public string KPIConfig
        {
            get { return kPIConfig; }
            set { kPIConfig = value; }
        }
        /// <summary>
        /// LogIterationResult leaves this at its empty default.
        /// </summary>
        private string kPIConfig = "";
        
        //Iteration Kpi Info
        public List<KPIResultInfo> KPIResultInfoList
        {
            get { return kPIResultInfoList; }
            set { kPIResultInfoList = value; }
        }
        /// <summary>
        /// Gains one entry for each LogIterationResult call that carries this entry's number pair.
        /// </summary>
        private List<KPIResultInfo> kPIResultInfoList = new List<KPIResultInfo>();
    }
    /// <summary>
    /// Root of IterationReportData.xml. LogIterationReportStaticInfo writes the scalar fields and
    /// KPIInfoList; LogIterationResult writes IterationResultList.
    /// </summary>
    public class IterationReportData
    {
        public string LteCell1InsertionLoss
        {
            get { return lteCell1InsertionLoss; }
            set { lteCell1InsertionLoss = value; }
        }
        /// <summary>
        /// Kept as text exactly as the step property supplied it; no unit or number format is
        /// enforced here.
        /// </summary>
        private string lteCell1InsertionLoss = "";

        public string LteCell2InsertionLoss
        {
            get { return lteCell2InsertionLoss; }
            set { lteCell2InsertionLoss = value; }
        }
        private string lteCell2InsertionLoss = "";

        public string IterationFailureRateCriteria
        {
            get { return iterationFailureRateCriteria; }
            set { iterationFailureRateCriteria = value; }
        }
        /// <summary>
        /// Kept as free text, like the failure rate below, with no parsing or range check.
        /// </summary>
        private string iterationFailureRateCriteria = "";

        public string IterationFailureRate
        {
            get { return iterationFailureRate; }
            set { iterationFailureRate = value; }
        }
        private string iterationFailureRate = "";

        public string FailureCause
        {
            get { return failureCause; }
            set { failureCause = value; }
        }
        private string failureCause = "";

        public List<KPIInfo> KPIInfoList
        {
            get { return kPIInfoList; }
            set { kPIInfoList = value; }
        }
        /// <summary>
        /// LogIterationReportStaticInfo replaces this whole list on each run, so KPI descriptions
        /// from an earlier run are not merged with new ones.
        /// </summary>
        private List<KPIInfo> kPIInfoList = new List<KPIInfo>();

        public List<IterationResult> IterationResultList
        {
            get { return iterationResultList; }
            set { iterationResultList = value; }
        }
        /// <summary>
        /// LogIterationReportStaticInfo passes this list through as it was read, so static info can
        /// be saved before or after iteration results.
        /// </summary>
        private List<IterationResult> iterationResultList = 
            new List<IterationResult>();
    }
}
