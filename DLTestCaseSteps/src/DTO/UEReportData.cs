/*
 * Plain data objects for a UE report. UEReportData holds downlink throughput, a failure cause,
 * free-form KPI description and content pairs, and per-iteration results. Each UEIterationResult
 * is identified by iteration number, sub number and type, and carries an overall result string and
 * its list of named KPI values with pass flags. Every class has public read/write properties and a
 * public parameterless constructor, which is what XmlSerializer needs to round-trip them.
 */
using System;
using System.Collections.Generic;
using DLTestCaseSteps.Util;
using Microsoft.Win32;
using System.Xml.Serialization;

namespace DLTestCaseSteps.DTO
{
    public class UEKPIInfo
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

    public class UEKPIResultInfo
    {
        public string KPIName
        {
            get { return kPIName; }
            set { kPIName = value; }
        }
        /// <summary>
        /// Name and value read "N/A" until assigned.
        /// </summary>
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
        /// <summary>
        /// A KPI result counts as passing unless IsPass is set false.
        /// </summary>
        private bool isPass = true;

    }

    public class UEIterationResult
    {
        //Iteration Number
        public int IterationNumber
        {
            get { return iterationNumber; }
            set { iterationNumber = value; }
        }
        /// <summary>
        /// Iteration and sub numbers start at 1, not 0.
        /// </summary>
        private int iterationNumber = 1;

        //Iteration Type
        public string IterationType
        {
            get { return iterationType; }
            set { iterationType = value; }
        }
        /// <summary>
        /// "default" is the type used when none is given.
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
        private string result = "";

        //Iteration Kpi Info
        public List<UEKPIResultInfo> KPIResultInfoList
        {
            get { return kPIResultInfoList; }
            set { kPIResultInfoList = value; }
        }
        /// <summary>
        /// Every list property starts empty rather than null, so items can be added straight after
        /// construction.
        /// </summary>
        private List<UEKPIResultInfo> kPIResultInfoList = new List<UEKPIResultInfo>();
    }
    public class UEReportData
    {
        public string DLTput
        {
            get { return dLTput; }
            set { dLTput = value; }
        }
        private string dLTput = "";

        public string FailureCause
        {
            get { return failureCause; }
            set { failureCause = value; }
        }
        private string failureCause = "";

        public List<UEKPIInfo> KPIInfoList
        {
            get { return kPIInfoList; }
            set { kPIInfoList = value; }
        }
        private List<UEKPIInfo> kPIInfoList = new List<UEKPIInfo>();

        public List<UEIterationResult> IterationResultList
        {
            get { return iterationResultList; }
            set { iterationResultList = value; }
        }
        private List<UEIterationResult> iterationResultList =
            new List<UEIterationResult>();
    }
}
