/*
 * Posts a configured pathloss and its limit as two summary-result lines for the test case, as a
 * logging step. Both values are plain integers set through the property grid. StartLogging writes
 * them when TCRef is set, while StopLogging and Commit only mark the step done. Every entry point
 * returns Pass, and the two values are never compared with each other here.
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
    public class LogConnectionPathlossTestResults : BaseStepEx, ILoggingStep
    {
        #region ATTRIBUTES

        /// <summary>
        /// Backs the Pathloss property and is posted as is under a dB label; 110 is what appears if
        /// no value is configured.
        /// </summary>
        private int _passloss = 110;
        /// <summary>
        /// Backs PathlossLimit, with a default of 90. It is only displayed alongside the pathloss.
        /// </summary>
        private int _passlossLimit = 90;

        private bool _error = false;
        private string _errorDescription = "NO ERROR";

        [Category("1. General Settings"),
        Description("The pathloss to be logged in the summary results."),
        PropertyOrder(100),
        DisplayName("Pathloss")]
        public int Pathloss
        {
            get { return _passloss; }
            set { _passloss = value; }
        }

        [Category("1. General Settings"),
        Description("The pathloss limit to be displayed in the summary results."),
        PropertyOrder(200),
        DisplayName("Pathloss Limit")]
        public int PathlossLimit
        {
            get { return _passlossLimit; }
            set { _passlossLimit = value; }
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
            // Reads true on every access; the setter still forwards its value to base.Done.
            get
            {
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
                // int.ToString gives the plain number, so the default 110 posts as "110" under
                // "Pathloss (dB)".
                TCRef.PostSummaryResultMessage("Pathloss (dB)", "", _passloss.ToString());
                TCRef.PostSummaryResultMessage("Pathloss Limit (dB)", "", _passlossLimit.ToString());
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
