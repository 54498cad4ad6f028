/*
 * Test step that posts a percent change and its fail limit as two summary result messages on the
 * owning test case, and only when TCRef is set. Both values are doubles set through the property
 * grid. They are posted without any comparison, and every logging method marks the step done and
 * returns Pass.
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
    public class LogPrioritizationTestResults : BaseStepEx, ILoggingStep
    {
        #region Members
        /// <summary>
        /// Both default to zero, so an unset step posts "0" for the change and for the limit.
        /// </summary>
        private double _percentChange = 0;
        private double _percentChangeLimit = 0;

        private string _errorDescription = "NO ERROR";
        private bool _error = false;
        #endregion

        #region Properties
        [Category("1. General Settings")]
        [Description("The percent change in rate between initial and final periods.")]
        [PropertyOrder(100)]
        [DisplayName("Percent Change")]
        public double PercentChange
        {
            get { return _percentChange; }
            set { _percentChange = value; }
        }

        [Category("1. General Settings")]
        [Description("The pass/fail limit to percentage rate change.")]
        [PropertyOrder(200)]
        [DisplayName("Fail Limit")]
        public double FailLimit
        {
            get { return _percentChangeLimit; }
            set { _percentChangeLimit = value; }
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
            // before any logging method runs.
            get { return true; }
            set { base.Done = value; }
        }

        [Browsable(false)]
        public System.Collections.Hashtable Options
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

        #endregion

        #region Executable Methods

        public virtual DLSResultEnum StartLogging()
        {
            DLSResultEnum rslt = DLSResultEnum.Pass;
            if (TCRef != null)
            {
                // Doubles are formatted with ToString under the current culture, so 12.345 is
                // posted as "12.345" and 5.0 as "5". The limit is only displayed, never applied.
                TCRef.PostSummaryResultMessage("Percent Change", "", _percentChange.ToString());
                TCRef.PostSummaryResultMessage("Fail Limit", "", _percentChangeLimit.ToString());
            }
            base.Done = true;
            return rslt;
        }

        /// <summary>
        /// StopLogging and Commit only set the base Done flag and return Pass; they post nothing.
        /// </summary>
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
    }
}
