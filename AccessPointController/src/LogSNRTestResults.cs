/*
 * Collects four SNR throughput figures as text, a result and a limit for each of the 10dB and 20dB
 * cases, and posts them as summary result messages to the attached test case when StartLogging
 * runs. Each figure passes through TrimMeasurements first, which parses it, divides it by 1000 and
 * formats it to one decimal place, or yields an empty string if parsing fails. StopLogging and
 * Commit only mark the step done, and the Done getter returns true in every case.
 */
using System;
using System.Collections;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms.Design;

using DevelopmentLibraryServices;
using DLTestCase;

namespace AccessPointController
{
    /// <summary>
    /// Represents the SNR test results logging step 
    /// </summary>
    [
    EditorBrowsable(EditorBrowsableState.Always),
    Browsable(true),
    TypeConverter(typeof(PropertySorter))
    ]
    public class LogSNRTestResults : BaseStepEx, ILoggingStep
    {
        
        #region Member Fields
        /// <summary>
        /// The four figures are held as raw text and only parsed when posted, so any string can be
        /// assigned here. A value that will not parse shows up later as an empty summary value
        /// rather than failing at assignment.
        /// </summary>
        private string _throughput10dBSNRLimit = "";
        private string _throughput10dBSNR = "";
        private string _throughput20dBSNR = "";
        private string _throughput20dBSNRLimit = "";
        private string _errorDescription = "NO ERROR";
        private Boolean _error = false;
        #endregion

        #region Properties

        //
        // General Settings 
        //
        [Category("1. General Settings"),
        Description("The result for the 10dB SNR throughput test"),
        DisplayName("Throughput (10dB SNR)"),
        PropertyOrder(100)
        ]
        public string Throughput10dBSNR
        {
            get { return _throughput10dBSNR; }
            set { _throughput10dBSNR = value; }
        }

        [Category("1. General Settings"),
        Description("The limit for the 10dB SNR throughput test"),
        DisplayName("Throughput Limit (10dB SNR) "),
        PropertyOrder(200)
        ]
        public string Throughput10dBSNRLimit
        {
            get { return _throughput10dBSNRLimit; }
            set { _throughput10dBSNRLimit = value; }
        }

        [Category("1. General Settings"),
        Description("The result for the 20dB SNR throughput test"),
        DisplayName("Throughput (20dB SNR) "),
        PropertyOrder(300)
        ]
        public string Throughput20dBSNR
        {
            get { return _throughput20dBSNR; }
            set { _throughput20dBSNR = value; }
        }

        [Category("1. General Settings"),
        Description("The limit for the 20dB SNR throughput test"),
        DisplayName("Throughput Limit (20dB SNR)"),
        PropertyOrder(400)
        ]
        public string Throughput20dBSNRLimit
        {
            get { return _throughput20dBSNRLimit; }
            set { _throughput20dBSNRLimit = value; }
        }


        // 
        // Error Info
        //
        [Category("2. Error Info"),
        Description("Contains the error description."),
        DisplayName("Error Description"),
        PropertyOrder(200)
        ]
        public string ErrorDescription
        {
            get { return _errorDescription; }
        }

        [Category("2. Error Info"),
        Description("Indicates if an error has occured."),
        DisplayName("Error Status"),
        PropertyOrder(300)
        ]
        public Boolean Error
        {
            get { return _error; }
        }

        #endregion

        public LogSNRTestResults()
        {
        }

        /// <summary>
        /// ILoggingStep's options, unused by this step as by its sibling Log steps.
        /// </summary>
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

        #region BaseStep Member Overrides

        [Browsable(false)]
        public override bool Done
        {
            get
            {
                // Always reports finished. The setter still passes the value on to the base step.
                return true;
            }
            set
            {
                base.Done = value;
            }
        }
        #endregion

        #region ILoggingStep Members

        public virtual DLSResultEnum StartLogging()
        {

            // Nothing below assigns result, so the call returns 0 whether or not any messages were
            // posted.
            DLSResultEnum result = 0;

            // With no test case attached, nothing is posted, but the step still completes with the
            // same result.
            if (TCRef != null)
            {
                // Posted in a fixed order, each result before its limit, with an empty second
                // argument. Each figure is trimmed on its own, so one unparsable value blanks only
                // its own message and the other three are still posted.
                TCRef.PostSummaryResultMessage("10dB SNR Throughput", "", TrimMeasurements(_throughput10dBSNR));
                TCRef.PostSummaryResultMessage("10dB SNR Limit", "", TrimMeasurements(_throughput10dBSNRLimit));
                TCRef.PostSummaryResultMessage("20dB SNR Throughput", "", TrimMeasurements(_throughput20dBSNR));
                TCRef.PostSummaryResultMessage("20dB SNR Limit", "", TrimMeasurements(_throughput20dBSNRLimit));
            }

            // The value goes to the base step through the override's setter. Reads of Done on this
            // step return true either way.
            Done = true;
            return result;
        }

        public virtual DLSResultEnum StopLogging()
        {
            // Stopping posts nothing and leaves the figures in their fields, so a later
            // StartLogging posts the same values again.
            DLSResultEnum result = 0;

            Done = true;
            return result;
        }

        public virtual DLSResultEnum Commit()
        {
            // Commit adds nothing to what StartLogging already posted.
            DLSResultEnum result = 0;

            Done = true;
            return result;
        }

        /// <summary>
        /// Returns the figure in thousands as text. Parse failures are caught here and become an
        /// empty string, so the caller still posts a message for that name.
        /// </summary>
        private string TrimMeasurements (string Measurement)
        {
            Debug.WriteTrace("LogThroughputVsRangeTest - TrimMeasurements()");

            string Result = "";

            try
            {
                double resultInteger;
                // Parsed with the current culture. Text that is empty or not a number throws, is
                // logged, and leaves the result empty.
                resultInteger = Convert.ToDouble(Measurement);
                // The value is divided by 1000 and shown with one decimal place, so "12345" is
                // posted as "12.3".
                resultInteger = resultInteger / 1000;
                Result = resultInteger.ToString("0.0");
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "LogThroughputVsRangeTest - TrimMeasurements()");
            }
            return Result;

        }
        
        #endregion
    }
}
