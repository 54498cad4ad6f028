/*
 * Test step that posts the association time, its limit, the failed association count and the
 * allowed fail count as summary result messages on the owning test case. The four values are set
 * through the property grid and are posted unchanged as text by StartLogging, and only when TCRef
 * is set. No pass or fail decision is made here: StartLogging, StopLogging and Commit each mark
 * the step done and return Pass.
 */
using System;
using DevelopmentLibraryServices;
using System.ComponentModel;
using DLTestCase;

namespace AccessPointController
{
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [TypeConverter(typeof(PropertySorter))]
    public class LogConnectionSwitchOnTestResults : BaseStepEx, ILoggingStep
    {
        #region Members
        /// <summary>
        /// If these are never set, StartLogging posts 999 as the association time, 12 as its limit
        /// and 0 for both counts.
        /// </summary>
        private float _associationTimeLimit = 12.0F;
        private float _associationTime = 999.0F;
        private int _associationFailLimit = 0;
        private int _associationFail = 0;
        private string _errorDescription = "NO ERROR";
        private bool _error = false;
        #endregion

        #region Properties
        [Category("1. General Settings")]
        [Description("The average association time to be logged in the summary results.")]
        [PropertyOrder(100)]
        [DisplayName("Avg Association Time")]
        public float AvgAssociationTime
        {
            get { return _associationTime; }
            set { _associationTime =  value; }
        }

        [Category("1. General Settings")]
        [Description("The pass/fail limit to display in the summary results for association time.")]
        [PropertyOrder(200)]
        [DisplayName("Pass / Fail Limit")]
        public float PassFailLimit
        {
            get { return _associationTimeLimit; }
            set { _associationTimeLimit = value; }
        }


        [Category("1. General Settings")]
        [Description("The number of assocations which failed to occur in the required time period.")]
        [PropertyOrder(300)]
        [DisplayName("Association Failed Count")]
        public int AssociationFailedCount
        {
            get { return _associationFail; }
            set { _associationFail = value; }
        }

        [Category("1. General Settings")]
        [Description("The number of failed assocations to allow before declaring the test failed.")]
        [PropertyOrder(350)]
        [DisplayName("Association Fail Limit")]
        public int AssociationFailLimit
        {
            get { return _associationFailLimit; }
            set { _associationFailLimit = value; }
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
            // Options throws on get and on set, and Browsable(false) keeps it out of the property
            // grid.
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
            // With no test case reference nothing is posted, yet the step is still marked done and
            // returns Pass.
            if (TCRef != null)
            {
                // Values are formatted with ToString under the current culture, so 12.0F appears
                // as "12" and 12.5F as "12.5". The time posted after its limit is not compared
                // with it here.
                TCRef.PostSummaryResultMessage("Association Time", "", _associationTime.ToString());
                TCRef.PostSummaryResultMessage("Limit", "", _associationTimeLimit.ToString());
                TCRef.PostSummaryResultMessage("Failed", "", _associationFail.ToString());
                TCRef.PostSummaryResultMessage("Fail Limit", "", _associationFailLimit.ToString());
            }
            base.Done = true;
            return rslt;
        }

        /// <summary>
        /// StopLogging and Commit do no logging of their own; they only set the base Done flag and
        /// return Pass.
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
