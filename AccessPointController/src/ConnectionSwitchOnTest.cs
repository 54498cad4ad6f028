/*
 * Guides an operator through switching WiFi off and back on the device under test, using modal
 * dialogs driven by a small state machine. Invoke starts in TurnOff and loops until Finished. Each
 * step method shows a top-most frmConnectionSwitchOn dialog and writes the next state into
 * _stepState, which the loop then reads. TurnOnStep runs a DeassociateUE step before asking the
 * operator to re-enable WiFi; a non-Yes answer there returns to TurnOff, while a non-Yes answer to
 * the first dialog ends the run. Exceptions are logged, stored in Error and ErrorDescription, and
 * turned into Fail.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevelopmentLibraryServices;


namespace AccessPointController
{
    public class ConnectionSwitchOnTest : BaseActionStep
    {

        //##################################################################################################################
        //###   PROPERTIES
        //##################################################################################################################

        private bool _error = false;
        [Category("1. Error Info"), Description("Indicates if an error has occured.")]
        [PropertyOrder(200)]
        [DisplayName("Error Status")]
        public bool Error
        {
            get
            {
                return _error;
            }
        }

        [Category("1. Error Info"), Description("Contains the error description.")]
        [PropertyOrder(100)]
        [DisplayName("Error Description")]
        public string ErrorDescription
        {
            get
            {
                return _errorDescription;
            }
        }

        /// <summary>
        /// TurnOff and TurnOn match the two dialogs and Finished ends the Invoke loop; the TurnOn
        /// initializer is overwritten as soon as Invoke starts.
        /// </summary>
        private enum StepState { TurnOff, TurnOn, Finished }
        private StepState _stepState = StepState.TurnOn;
        private string _errorDescription = "NO ERROR";



        //#############################################################################################################
        //###
        //#############################################################################################################
        public ConnectionSwitchOnTest()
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
                // Every run starts from the switch-off prompt, whatever state a previous run
                // stopped in.
                _stepState = StepState.TurnOff;
                // The only exit is Finished, so each step method must set _stepState on every
                // path, or the same dialog would be shown again.
                while (_stepState != StepState.Finished)
                {
                    switch (_stepState)
                    {
                        case StepState.TurnOff:
                            TurnOffStep(StepState.TurnOn);
                            break;
                        case StepState.TurnOn:
                            TurnOnStep(StepState.TurnOff, StepState.Finished);
                            break;
                    }
                }
                // Reached whenever the loop ends, so dismissing the first dialog without Yes also
                // returns Pass.
                retVal = DLSResultEnum.Pass;
            }
            catch (Exception ex)
            {
                Debug.WriteException(ex, "ConnectionSwitchOnTest - Invoke()");
                _errorDescription = "EXCEPTION: " + ex.Message;
                _error = true;
                retVal = DLSResultEnum.Fail;
            }

            return retVal;
        }


        /// <summary>
        /// Shown without a Back button; only DialogResult.Yes moves on to NextStep, and any other
        /// result, such as closing the form, ends the run.
        /// </summary>
        private void TurnOffStep(StepState NextStep)
        {
            var frmConnectSwitch = new frmConnectionSwitchOn();
            frmConnectSwitch.TopMost = true;
            frmConnectSwitch.ShowBackBtn = false;
            frmConnectSwitch.Header = "Disable WiFI.";
            frmConnectSwitch.OnOffText = "Now turn off WiFi on the DUT." + Environment.NewLine + Environment.NewLine + "Press Next after WiFi disconnection is confirmed.";

            var retVal = frmConnectSwitch.ShowDialog();
            if (retVal == DialogResult.Yes)
            {
                _stepState = NextStep;
            }
            else
            {
                _stepState = StepState.Finished;
            }
        }


        private void TurnOnStep(StepState PreviousStep, StepState NextStep)
        {
            // Runs every time this step is entered, including after going back to TurnOff and
            // forward again. Its return value is ignored, and an exception it rethrows lands in
            // Invoke's catch.
            new DeassociateUE().Invoke();

            var frmConnectSwitch = new frmConnectionSwitchOn();
            frmConnectSwitch.TopMost = true;
            frmConnectSwitch.ShowBackBtn = true;
            frmConnectSwitch.Header = "Enable WiFI.";
            frmConnectSwitch.OnOffText = "Press Next as soon as possible after re-enabling WiFi.";
            var retVal = frmConnectSwitch.ShowDialog();

            // Yes advances to NextStep (Finished); any other result, such as Back, returns to
            // PreviousStep so the switch-off prompt is shown again.
            if (retVal == DialogResult.Yes)
            {
                _stepState = NextStep;
            }
            else
            {
                _stepState = PreviousStep;
            }
        }

    }
}
