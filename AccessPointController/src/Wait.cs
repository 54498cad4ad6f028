/*
 * Pauses a test sequence by showing a modal frmWaitWindow built from DelayPeriod (seconds),
 * Message and Title, and returns Pass once the window closes. The delay itself is handled inside
 * the form; Invoke only blocks on ShowDialog. Exceptions set the error fields and are logged, and
 * the step returns Fail without rethrowing.
 */
using System;
using System.ComponentModel;
using DevelopmentLibraryServices;



namespace AccessPointController
{
    class Wait : BaseActionStep
    {
        //##################################################################################################################
        //###   PROPERTIES
        //##################################################################################################################
        private int _waitPeriod = 1;
        /// <summary>
        /// Defaults shown when the properties are never set: message "Waiting" and title
        /// "Information".
        /// </summary>
        private string _message = "Waiting";
        private string _title = "Information";
        private string _errorDescription = "NO ERROR";
        private bool _error = false;

        #region ##### PARAMETER ######

        [Category("1. General Settings"), Description("The title to display in the window.")]
        [PropertyOrder(100)]
        [DisplayName("Title")]
        public string Title
        {
            get
            {
                return _title;
            }
            set
            {
                _title = value;
            }
        }



        [Category("1. General Settings"), Description("The message to be displayed to the user.")]
        [PropertyOrder(200)]
        [DisplayName("Message")]
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
            }
        }



        /// <summary>
        /// Defaults to 1 second. No range check is made here, so zero or negative values reach the
        /// form unchanged.
        /// </summary>
        [Category("1. General Settings"), Description("The delay in seconds to be used.")]
        [PropertyOrder(300)]
        [DisplayName("Delay Period")]
        public int DelayPeriod
        {
            get
            {
                return _waitPeriod;
            }
            set
            {
                _waitPeriod = value;
            }
        }
        #endregion

        #region ##### REPORTING ######

        [Category("2. Error Info"), Description("Indicates if an error has occured.")]
        [PropertyOrder(200)]
        [DisplayName("Error Status")]
        public bool Error
        {
            get
            {
                return _error;
            }
        }

        [Category("2. Error Info"), Description("Contains the error description.")]
        [PropertyOrder(100)]
        [DisplayName("Error Description")]
        public string ErrorDescription
        {
            get
            {
                return _errorDescription;
            }
        }
        #endregion


        //#############################################################################################################
        //###
        //#############################################################################################################
        public Wait()
        {
        }



        //#############################################################################################################
        //###
        //#############################################################################################################
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum retVal = DLSResultEnum.Fail;
            try
            {
                Debug.WriteTrace("Wait - Invoke()");

                // The form receives the period, message and title once, at construction.
                var frmWait = new frmWaitWindow(_waitPeriod, _message, _title);
                // The DialogResult is ignored, so the step passes however the window is closed.
                frmWait.ShowDialog();
                
                // Reset so an exception from an earlier run is not reported after a successful
                // wait.
                _errorDescription = "NO ERROR";
                _error = false;
                retVal = DLSResultEnum.Pass;
            }
            catch (Exception e)
            {
                // Fail comes from the initial retVal, because the assignment to Pass above is
                // skipped when ShowDialog or the form constructor throws.
                _errorDescription = "EXCEPTION: " + e.Message;
                _error = true;
                Debug.WriteException(e, "Wait - Invoke()");
            }

            return retVal;
        }

    }
}
