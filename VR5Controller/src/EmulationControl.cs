/*
 * Sets the emulator's play state as one test step. Invoke opens a VR5Control connection to the
 * address and port held in the shared VR5Settings, sends the configured PlayState, and then reads
 * the device error buffer. If the device reports an error, its message goes into ErrorDescription,
 * Error is set, the buffer is cleared and the step returns Fail. Otherwise the error info is reset
 * and the step returns Pass.
 */
using System;
using AccessPointController;
using DevelopmentLibraryServices;
using System.Windows.Forms;

namespace VR5Controller
{
    public class EmulationControl : BaseActionStep
    {
        private EmulPlayState _playState;

        private bool _error = false;

        string _errorDescription = "NO ERROR";

        [System.ComponentModel.Category("1. Emulation Control")]
        [System.ComponentModel.Description("Emulation Play State control.")]
        [System.ComponentModel.DisplayName("Play State Control")]
        [PropertyOrder(100)]
        public EmulPlayState PlayState
        {
            get { return _playState; }
            set { _playState = value; }
        }

        [System.ComponentModel.Category("2. Error Info")]
        [System.ComponentModel.Description("Contains the error description.")]
        [PropertyOrder(100)]
        [System.ComponentModel.DisplayName("Error Description")]
        public string ErrorDescription
        {
            get { return _errorDescription; }
        }

        [System.ComponentModel.Category("2. Error Info")]
        [System.ComponentModel.Description("Indicates if an error has occured.")]
        [PropertyOrder(200)]
        [System.ComponentModel.DisplayName("Error Status")]
        public bool Error
        {
            get { return _error; }
        }

        #region Methods
        /// <summary>
        /// Perform the EmulationControl - Main method call of the API step.
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            // Starts as Fail, so only the no-error branch turns the result into Pass.
            DLSResultEnum myResult = DLSResultEnum.Fail;

            try
            {
                // The using block disposes the connection on every exit, including when an
                // exception is rethrown.
                using (VR5Control vr5Ctrl = new VR5Control(VR5Settings.IP, VR5Settings.Port))
                {
                    vr5Ctrl.SetPlayState(_playState);

                    ResponseERRORinfo err = vr5Ctrl.GetERROR();

                    if (err.HasError == true)
                    {
                        _errorDescription = err.Message;
                        _error = true;

                        // The buffer is cleared only after its message has been copied into
                        // ErrorDescription.
                        vr5Ctrl.ClearErrorBuffer();
                    }
                    else
                    {
                        _errorDescription = "NO ERROR";
                        _error = false;

                        myResult = DLSResultEnum.Pass;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.WriteException(e, "TelnetClient - Disconnect()");
                // Because the exception is rethrown, ErrorDescription and Error keep the values
                // left by the previous call, and the caller sees the exception instead of a Fail
                // result.
                throw;
            }

            return myResult;
        }
        #endregion
    }
}
