/*
 * Posts an average throughput and its limit as summary lines. Each value is converted from a
 * numeric string by dividing by 1000 and keeping one decimal. Both inputs are strings set through
 * the property grid. StartLogging formats them through TrimMeasurements when TCRef is set, while
 * StopLogging and Commit only mark the step done. A value that cannot be parsed is posted as an
 * empty string, and every entry point still returns Pass.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Diagnostics;
using DevelopmentLibraryServices;
using DLTestCase;
using AccessPointController;

namespace AccessPointController
{
    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), TypeConverter(typeof(PropertySorter))]
    public class LogThroughputTestResults : BaseStepEx, ILoggingStep
    {
        #region ATTRIBUTES

        /// <summary>
        /// Stored as text and must parse as a number in the current culture for TrimMeasurements to
        /// produce a value; the empty default posts as an empty string.
        /// </summary>
        private string _throughput = "";
        private string _throughputLimit = "";
        private bool _error = false;
        private string _errorDescription = "NO ERROR";

        [Category("1. General Settings"),
        Description("The result for the throughput tests"),
        PropertyOrder(100),
        DisplayName("Throughput ")]
        public string Throughput
        {
            get { return _throughput; }
            set { _throughput = value; }
        }

        [Category("1. General Settings"),
        Description("The throughput limit for the tests"),
        PropertyOrder(300),
        DisplayName("Throughput Limit")]
        public string ThroughputLimit
        {
            get { return _throughputLimit; }
            set { _throughputLimit = value; }
        }

        [Category("2. Error Info"),
        Description("Contains the error description."),
        PropertyOrder(200), DisplayName("Error Description")]
        public string ErrorDescription
        {
            get { return _errorDescription; }
        }

        [Category("2. Error Info"),
        Description("Indicates if an error has occured."),
        PropertyOrder(300), DisplayName("Error Status")]
        public bool Error
        {
            get { return _error; }
        }

        #endregion

        [Browsable(false)]
        public override bool Done
        {
            get
            {
                // Reads true on every access, whatever the setter forwarded to base.Done.
                return true;
            }
            set
            {
                base.Done = value;
            }
        }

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

        public virtual DLSResultEnum StartLogging()
        {
            DLSResultEnum result = DLSResultEnum.Pass;

            //--------------------
            //POST SUMMARY RESULTS
            //--------------------
            if (TCRef != null)
            {
                TCRef.PostSummaryResultMessage("Avg Throughput", "", TrimMeasurements(_throughput));
                TCRef.PostSummaryResultMessage("Pass/Fail Limit", "", TrimMeasurements(_throughputLimit));
            }

            Done = true;
            return result;
        }


        public virtual DLSResultEnum StopLogging()
        {
            DLSResultEnum result = DLSResultEnum.Pass;
            Done = true;
            return result;
        }

        public virtual DLSResultEnum Commit()
        {
            DLSResultEnum result = DLSResultEnum.Pass;
            Done = true;
            return result;
        }

        /// <summary>
        /// Trims the Measurements from kbps to mbps
        /// </summary>
        /// <param name="Measurement"></param>
        /// <returns></returns>
        private string TrimMeasurements(string Measurement)
        {
            Debug.WriteTrace("LogThroughputVsRangeTest - TrimMeasurements()");
            string trimmedmeasurement = "";

            try
            {
                trimmedmeasurement = ((Convert.ToDouble(Measurement))/1000).ToString("0.0");
            }
            catch (Exception e)
            {
                // The failure is only written to the debug log; _error and _errorDescription are
                // left unchanged.
                Debug.WriteException(e, "LogThroughputVsRangeTest - TrimMeasurements()");
            }

            return trimmedmeasurement;
        }

    }
}
