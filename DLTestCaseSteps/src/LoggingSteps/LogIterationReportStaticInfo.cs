/*
 * Saves report-wide values into the shared IterationReportData.xml when the logging step starts.
 * StartLogging reads the existing report if the file exists. It falls back to a new report when
 * the file is absent or deserializes to null. It then overwrites five scalar fields and the KPI
 * description list from this step's properties and serializes the whole report back. StopLogging
 * and the terminate hook do nothing, so all the work happens in that one call.
 */
namespace DLTestCaseSteps.LoggingSteps
{
    using DLTestCase;
    using DevelopmentLibraryServices;
    using System.ComponentModel;
    using System.Xml.Serialization;
    using DLTestCaseSteps.DTO;
    using System.IO;
    using DLTestCaseSteps.Util;
    using System.Collections.Generic;

    /// <summary>
    /// Writes static report fields into IterationReportData.xml while leaving the iteration results
    /// already there untouched.
    /// </summary>
    public class LogIterationReportStaticInfo : BaseStepEx, ILoggingStep
    {
        private string lteCell1InsertionLoss = "";
        private string lteCell2InsertionLoss = "";
        private string iterationFailureRateCriteria = "";
        private string iterationFailureRate = "";
        private string failureCause = "";
        private List<KPIInfo> kPIInfoList = new List<KPIInfo>();
        private bool done = false;

        [Category("Report Data Source")]
        public string LteCell1InsertionLoss
        {
            get { return lteCell1InsertionLoss; }
            set { lteCell1InsertionLoss = value; }
        }

        [Category("Report Data Source")]
        public string LteCell2InsertionLoss
        {
            get { return lteCell2InsertionLoss; }
            set { lteCell2InsertionLoss = value; }
        }

        [Category("Report Data Source")]
        public string IterationFailureRateCriteria
        {
            get { return iterationFailureRateCriteria; }
            set { iterationFailureRateCriteria = value; }
        }

        [Category("Report Data Source")]
        public string IterationFailureRate
        {
            get { return iterationFailureRate; }
            set { iterationFailureRate = value; }
        }

        [Category("Report Data Source")]
        public string FailureCause
        {
            get { return failureCause; }
            set { failureCause = value; }
        }

        /// <summary>
        /// Edited alongside the scalar fields; its entries become the report's KPI descriptions
        /// exactly as given.
        /// </summary>
        [Category("Report Data Source")]
        public List<KPIInfo> KPIInfoList
        {
            get { return kPIInfoList; }
            set { kPIInfoList = value; }
        }

        /// <summary>
        /// The getter reports true whatever was set, so the step counts as finished at once; the
        /// setter stores the value and runs the empty terminate hook.
        /// </summary>
        [XmlIgnore, Browsable(false)]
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
        /// The getter always returns null and the setter discards the value.
        /// </summary>
        [XmlIgnore, Browsable(false)]
        public System.Collections.Hashtable Options
        {
            get { return null; }
            set { }
        }

        public DLSResultEnum StartLogging()
        {
            TCRef.PostMessage(BaseTestCase.eEvents.INFORMATION, "Saving Iteration Report Static Info");
            // Same file name and folder that LogIterationResult uses, which is how both steps
            // write into one report.
            string path = TCRef.ResultFolder + "\\IterationReportData.xml";
            IterationReportData ir = null;
            if (File.Exists(path))
            {
                // The whole report is read so that its iteration results can be written back
                // unchanged.
                ir = XmlSerializerService.Service.DeserializeFromFile<IterationReportData>(path);
            }
            if (ir == null)
            {
                // With no usable file, the step starts from an empty report, so whichever step
                // runs first creates the file.
                ir = new IterationReportData();
            }
            // Each field is overwritten unconditionally, so an empty property here clears any
            // value an earlier run stored.
            ir.FailureCause = FailureCause;
            ir.IterationFailureRate = IterationFailureRate;
            ir.IterationFailureRateCriteria = IterationFailureRateCriteria;
            ir.LteCell1InsertionLoss = LteCell1InsertionLoss;
            ir.LteCell2InsertionLoss = LteCell2InsertionLoss;
            // The step's own list instance is assigned to the report, not a copy.
            ir.KPIInfoList = kPIInfoList;

            // Overwrites the file with the merged report; IterationResultList is written exactly
            // as it was read.
            XmlSerializerService.Service.SerializeToFile(ir, path);

            return DLSResultEnum.DLSPass;
        }

        public DLSResultEnum StopLogging()
        {
            // Nothing needs stopping, because StartLogging already wrote the complete report.
            return DLSResultEnum.DLSPass;
        }

        private void OnTestCaseTerminating()
        {

        }
    }
}
