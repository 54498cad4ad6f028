/*
 * Posts association-time results as five summary lines for the test case. The values are floats
 * set through the property grid. StartLogging writes them in a fixed order when TCRef is set,
 * while StopLogging and Commit only mark the step done. Nothing is computed or compared here, and
 * every entry point returns Pass.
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
    public class LogConnectionTestResults : BaseStepEx, ILoggingStep
    {
        #region ATTRIBUTES

        /// <summary>
        /// The default 999 is what gets posted when no average has been assigned.
        /// </summary>
        private float _avgAssociationTime = 999;
        /// <summary>
        /// Backs PassFailLimit and is posted as "Pass/Fail Limit"; defaults to 12.
        /// </summary>
        private float _passFailTimelimit = 12;
        /// <summary>
        /// Backs PassFailPercentageTimelimit and is posted under "Pass/Fail Limit (%)"; defaults to
        /// 15.
        /// </summary>
        private float _percentageTimelimit = 15;
        /// <summary>
        /// Backs PassFailPercentage and is posted as "Pass/Fail (%)"; defaults to 90.
        /// </summary>
        private float _passFailPercentage = 90;
        /// <summary>
        /// Backs PercentageAssociated and is posted under "Successful (%)". It starts at 0, and
        /// nothing in this class derives it, so it shows 0 unless set.
        /// </summary>
        private float _percentageWithinLimit = 0;
        
        private bool _error = false;
        private string _errorDescription = "NO ERROR";

        [Category("1. General Settings"),
        Description("The average association time to be logged in the summary results."),
        PropertyOrder(100),
        DisplayName("Avg Association Time")]
        public float AvgAssociationTime
        {
            get { return _avgAssociationTime; }
            set { _avgAssociationTime = value; }
        }

        [Category("1. General Settings"),
        Description("The pass/fail limit to display in the summary results."),
        PropertyOrder(200),
        DisplayName("Pass / Fail Limit")]
        public float PassFailLimit
        {
            get { return _passFailTimelimit; }
            set { _passFailTimelimit = value; }
        }

        [Category("1. General Settings"),
        Description("The percentage of associations within 15s to be displayed in the summary results"),
        PropertyOrder(300),
        DisplayName("PercentageAssociated")]
        public float PercentageAssociated
        {
            get { return _percentageWithinLimit; }
            set { _percentageWithinLimit = value; }
        }

        [Category("1. General Settings"),
        Description("The timelimit for the pass/fail percentage calculation to display in the summary results."),
        PropertyOrder(350),
        DisplayName("Pass / Fail Percentage Timelimit")]
        public float PassFailPercentageTimelimit
        {
            get { return _percentageTimelimit; }
            set { _percentageTimelimit = value; }
        }

        [Category("1. General Settings"),
        Description("The pass/fail percentage to display in the summary results."),
        PropertyOrder(400),
        DisplayName("Pass / Fail Percentage")]
        public float PassFailPercentage
        {
            get { return _passFailPercentage; }
            set { _passFailPercentage = value; }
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
                // float.ToString uses the current culture and no fixed format, so 12.5 appears as
                // "12.5", or as "12,5" under a comma-decimal culture.
                TCRef.PostSummaryResultMessage("Avg Association Time", "", _avgAssociationTime.ToString());
                TCRef.PostSummaryResultMessage("Pass/Fail Limit", "", _passFailTimelimit.ToString());
                // The posting order differs from the grid's PropertyOrder: the percentage within
                // the limit comes before its time limit and before the pass/fail percentage.
                TCRef.PostSummaryResultMessage("Successful (%)", "", _percentageWithinLimit.ToString());
                TCRef.PostSummaryResultMessage("Pass/Fail Limit (%)", "", _percentageTimelimit.ToString());
                TCRef.PostSummaryResultMessage("Pass/Fail (%)", "", _passFailPercentage.ToString());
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
