/*
 * Test step that posts upload and download throughput values and their limits as summary result
 * messages on the owning test case. The four values are strings set through the property grid.
 * StartLogging passes each through TrimMeasurements, which rescales and reformats it, and posts
 * them only when TCRef is set. StopLogging and Commit only mark the step done, and all three
 * logging methods return Pass whatever the values are.
 */
using System;
using DevelopmentLibraryServices;
using System.ComponentModel;
using DLTestCase;

namespace AccessPointController
{
    /// <summary>
    /// Summary: Limits not being used at this time.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [TypeConverter(typeof(PropertySorter))]
    public class LogBiDirectionalTestResults : BaseStepEx, ILoggingStep
    {
        #region Members
        /// <summary>
        /// Throughput values and limits are kept as raw text and are parsed only when StartLogging
        /// runs. With the empty default, parsing fails and an empty string is posted.
        /// </summary>
        private string _throughputUploadLimit = "";
        private string _throughputUpload = "";

        private string _throughputDownloadLimit = "";
        private string _throughputDownload = "";

        /// <summary>
        /// The error fields have no setters and nothing in this class assigns them, so
        /// ErrorDescription reads "NO ERROR" and Error reads false.
        /// </summary>
        private string _errorDescription = "NO ERROR";
        private bool _error = false;
        #endregion

        #region Properties
        [Category("1. General Settings")]
        [Description("The download throughput")]
        [PropertyOrder(100)]
        [DisplayName("Throughput Download")]
        public string ThroughputDownload
        {
            get 
            {
                return _throughputDownload; 
            }
            set 
            {
                _throughputDownload = value; 
            }
        }

        [Category("1. General Settings")]
        [Description("The download throughput limit")]
        [PropertyOrder(200)]
        [DisplayName("Throughput Download Limit")]
        public string ThroughputDownloadLimit
        {
            get 
            { 
                return _throughputDownloadLimit; 
            }
            set 
            {
                _throughputDownloadLimit = value; 
            }
        }

        [Category("1. General Settings")]
        [Description("The upload throughput")]
        [PropertyOrder(300)]
        [DisplayName("Throughput Upload ")]
        public string ThroughputUpload
        {
            get 
            {
                return _throughputUpload; 
            }
            set 
            {
                _throughputUpload = value; 
            }
        }

        [Category("1. General Settings")]
        [Description("The upload throughput limit")]
        [PropertyOrder(400)]
        [DisplayName("Throughput Upload Limit")]
        public string ThroughputUploadLimit
        {
            get 
            {
                return _throughputUploadLimit; 
            }
            set 
            {
                _throughputUploadLimit = value; 
            }
        }
        #endregion

        #region Error Info Properties
        [Category("2. Error Info")]
        [Description("Contains the error description.")]
        [PropertyOrder(200)]
        [DisplayName("Error Description")]
        public string ErrorDescription
        {
            get
            {
                return _errorDescription;
            }
        }

        [Category("2. Error Info")]
        [Description("Indicates if an error has occured.")]
        [PropertyOrder(300)]
        [DisplayName("Error Status")]
        public bool Error
        {
            get
            {
                return _error;
            }
        }
        #endregion

        #region IStep

        [Browsable(false)]
        public override bool Done
        {
            // Reads true whatever the setter stores in the base class, so the step counts as done
            // even before any logging method has run.
            get { return true; }
            set { base.Done = value; }
        }

        [Browsable(false)]
        public System.Collections.Hashtable Options
        {
            // Any access to Options, get or set, throws. Browsable(false) keeps it out of the
            // property grid listing.
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        #endregion

        #region Executable Methods

        public virtual DLSResultEnum StartLogging()
        {
            DLSResultEnum rslt = DLSResultEnum.Pass;
            // Without a test case reference nothing is posted, but the step is still marked done
            // and returns Pass.
            if (TCRef != null)
            {
                // Posts in a fixed order: download value, download limit, upload value, upload
                // limit, each with an empty second argument.
                TCRef.PostSummaryResultMessage("Download Throughput", "", TrimMeasurements(_throughputDownload));
                TCRef.PostSummaryResultMessage("Download Limit", "", TrimMeasurements(_throughputDownloadLimit));

                TCRef.PostSummaryResultMessage("Upload Throughput", "", TrimMeasurements(_throughputUpload));
                TCRef.PostSummaryResultMessage("Upload Limit", "", TrimMeasurements(_throughputUploadLimit));
            }
            base.Done = true;
            return rslt;
        }

        public virtual DLSResultEnum StopLogging()
        {
            DLSResultEnum rslt = DLSResultEnum.Pass;
            base.Done = true;
            return rslt;
        }

        public virtual DLSResultEnum Commit()
        {
            DLSResultEnum rslt = DLSResultEnum.Pass;
            base.Done = true;
            return rslt;
        }
        #endregion

        #region Methods
        private string TrimMeasurements(string Measurement)
        {
            Debug.WriteTrace("LogThroughputVsRangeTest - TrimMeasurements()");
            String rslt = "";
            try
            {
                Double Result = Convert.ToDouble(Measurement);
                Result = Result / 1000.0D;
                rslt = Result.ToString("0.0");
            }
            catch(Exception ex)
            {
                Debug.WriteException(ex, "LogThroughputVsRangeTest - TrimMeasurements()");
            }
            return rslt;
        }
        #endregion
    }
}
