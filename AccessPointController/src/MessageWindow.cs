/*
 * Shows a modal message box with the configurable Title and Message and a single OK button, then
 * reports Pass. Invoke blocks until the user closes the box. On success the error fields are
 * reset; on an exception they are filled from the exception message, the exception is logged, and
 * Fail is returned without rethrowing.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevelopmentLibraryServices;



namespace AccessPointController
{
    class MessageWindow : BaseActionStep 
    {
        //##################################################################################################################
        //###   PROPERTIES
        //##################################################################################################################

        private bool _error = false;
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

        /// <summary>
        /// Defaults used when the properties are never set: message "Waiting" and title
        /// "Information".
        /// </summary>
        private string _message = "Waiting";
        private string _title = "Information";
        private string _errorDescription = "NO ERROR";



        //#############################################################################################################
        //###
        //#############################################################################################################
        public MessageWindow()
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
                // The trace and exception labels read "Wait - Invoke()", so entries from this step
                // look the same in the log as entries from the Wait step.
                Debug.WriteTrace("Wait - Invoke()");

                // Blocks until the box is closed; with only an OK button the returned DialogResult
                // carries nothing, so it is not read.
                MessageBox.Show(_message, _title, MessageBoxButtons.OK);
                // Reset before returning Pass so an error from an earlier run is not reported
                // again.
                _errorDescription = "NO ERROR";
                _error = false;

                retVal = DLSResultEnum.Pass;
            }
            catch (Exception e)
            {
                _errorDescription = "EXCEPTION: " + e.Message;
                _error = true;
                Debug.WriteException(e, "Wait - Invoke()");
            }

            return retVal;
        }


    }
}
