/*
 * Posts averages and limits for high, medium and low power bands as six summary lines, each
 * divided by 1000 and shown with one decimal. The values are doubles set through the property
 * grid. StartLogging pairs each band with its limit when TCRef is set, while StopLogging and
 * Commit only mark the step done. Nothing is compared against the limits here, and every entry
 * point returns Pass.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using DevelopmentLibraryServices;
using DLTestCase;
using AccessPointController;

namespace AccessPointController
{
    [Browsable(true), EditorBrowsable(EditorBrowsableState.Always), TypeConverter(typeof(PropertySorter))]
    public class LogThroughputVsRangeTestResults : BaseStepEx, ILoggingStep
    {
        #region ATTRIBUTES

        /// <summary>
        /// All band values and limits default to 0, which posts as "0.0" if left unset.
        /// </summary>
        private double _highBand = 0;
        /// <summary>
        /// Backs the MediumBand property and its "Avg. Medium Pwr" summary line.
        /// </summary>
        private double _middleBand = 0;
        private double _lowBand = 0;

        /// <summary>
        /// Limits are scaled by the same 1000 divisor as the results, so both must be entered in
        /// the same unit.
        /// </summary>
        private double _highBandLimit = 0;
        private double _middleBandLimit = 0;
        private double _lowBandLimit = 0;

        private bool _error = false;
        private string _errorDescription = "NO ERROR";

        [Category("1. General Settings"),
        Description("The result fo the high power band tests"),
        PropertyOrder(100),
        DisplayName("High Band")]
        public double HighBand
        {
            get { return _highBand; }
            set { _highBand = value; }
        }

        [Category("1. General Settings"),
        Description("The high power band test limit"),
        PropertyOrder(150),
        DisplayName("High Band Limit")]
        public double HighBandLimit
        {
            get { return _highBandLimit; }
            set { _highBandLimit = value; }
        }

        [Category("1. General Settings"),
        Description("The result of the medium power band tests"),
        PropertyOrder(200),
        DisplayName("Medium Band")]
        public double MediumBand
        {
            get { return _middleBand; }
            set { _middleBand = value; }
        }

        [Category("1. General Settings"),
        Description("The medium power band test limit"),
        PropertyOrder(250),
        DisplayName("Medium Band Limit")]
        public double MediumBandLimit
        {
            get { return _middleBandLimit; }
            set { _middleBandLimit = value; }
        }

        [Category("1. General Settings"),
        Description("The result of the low power band tests"),
        PropertyOrder(300),
        DisplayName("Low Band")]
        public double LowBand
        {
            get { return _lowBand; }
            set { _lowBand = value; }
        }

        [Category("1. General Settings"),
        Description("The low power band test limit"),
        PropertyOrder(350),
        DisplayName("Low Band Limit")]
        public double LowBandLimit
        {
            get { return _lowBandLimit; }
            set { _lowBandLimit = value; }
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
                // For example, a high-band value of 23456 posts as "23.5", because 23.456 is
                // rounded to one decimal, while 49.99 becomes 0.04999 and posts as "0.0". The
                // decimal separator follows the current culture.
                TCRef.PostSummaryResultMessage("Avg. High Pwr", "", (_highBand / 1000).ToString("0.0"));
                TCRef.PostSummaryResultMessage("High Limit", "", (_highBandLimit / 1000).ToString("0.0"));
                TCRef.PostSummaryResultMessage("Avg. Medium Pwr", "", (_middleBand / 1000).ToString("0.0"));
                TCRef.PostSummaryResultMessage("Medium Limit", "", (_middleBandLimit / 1000).ToString("0.0"));
                // Each band is followed by its limit, from high to low, which matches the grid's
                // PropertyOrder sequence from 100 to 350.
                TCRef.PostSummaryResultMessage("Avg. Low Pwr", "", (_lowBand / 1000).ToString("0.0"));
                TCRef.PostSummaryResultMessage("Low Limit", "", (_lowBandLimit / 1000).ToString("0.0"));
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

    }
}
