/*
 * Guides an operator through a manual RTP QoS prioritization test in four modal dialogs and
 * captures the throughput figures they enter. Invoke runs a state machine from InitServer through
 * InitClient and TestStart to ResultEntry. Each step shows a top-most form and moves _stepState
 * forward on DialogResult.Yes or back one state on any other result; the first dialog ends the run
 * instead. PacketSize, PacketRate and StreamDirection are passed to the start-test form, and the
 * array returned by the result-entry form replaces _QOSResults, which the result properties read
 * by fixed index. Pass is returned whenever the loop finishes; exceptions set the error fields and
 * give Fail.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevelopmentLibraryServices;




namespace AccessPointController
{
    public class RTPPrioritizationTest : BaseActionStep
    {
        
        
        /// <summary>
        /// The states follow dialog order. Finished is set only by Yes on result entry or by a
        /// non-Yes answer on server initialization.
        /// </summary>
        private enum StepState { InitServer, InitClient, TestStart, ResultEntry, Finished }
        private StepState _stepState = StepState.InitServer;

        #region ##### PROPERTIES ######

        [Category("1. Test Parameters"), Description("Packet Rate.")]
        [DisplayName("Packet Rate")]
        [PropertyOrder(100)]
        public int PacketRate
        {
            get { return _testPktRate; }
            set { _testPktRate = value; }
        }

        [Category("1. Test Parameters"), Description("Packet Size.")]
        [DisplayName("Packet Size")]
        [PropertyOrder(200)]
        public int PacketSize
        {
            get { return _testPktSize; }
            set { _testPktSize = value; }
        }

        private RTPTestDirection _testDirection;
        [Category("1. Test Parameters"), Description("Test Stream Direction.")]
        [DisplayName("Stream Direction")]
        [PropertyOrder(300)]
        public RTPTestDirection StreamDirection
        {
            get { return _testDirection; }
            set { _testDirection = value; }
        }

        [Category("2. Result Info"), Description("Contains the % Change result for the priority traffic stream.")]
        [PropertyOrder(100)]
        [DisplayName("Percent Change")]
        public double PercentChange
        {
            // Every result getter reads a fixed position, so an array from the result form with
            // fewer than seven entries makes these getters throw IndexOutOfRangeException.
            get { return _QOSResults[5]; }
        }

        [Category("2. Result Info"), Description("Contains the result of the priority traffic stream for the initial time block.")]
        [PropertyOrder(200)]
        [DisplayName("VIMbpsInitial")]
        public double VIMbpsInitial
        {
            get { return _QOSResults[3]; }
        }

        [Category("2. Result Info"), Description("Contains the result of the priority traffic stream for the final time block.")]
        [PropertyOrder(300)]
        [DisplayName("VIMbpsFinal")]
        public double VIMbpsFinal
        {
            get { return _QOSResults[4]; }
        }

        [Category("2. Result Info"), Description("Contains the result of the first Best Effort traffic stream for the initial time block.")]
        [PropertyOrder(400)]
        [DisplayName("BE1MbpsInitial")]
        public double BE1MbpsInitial
        {
            get { return _QOSResults[0]; }
        }

        [Category("2. Result Info"), Description("Contains the result of the first Best Effort traffic stream for the final time block.")]
        [PropertyOrder(500)]
        [DisplayName("BE1MbpsFinal")]
        public double BE1MbpsFinal
        {
            get { return _QOSResults[1]; }
        }

        [Category("2. Result Info"), Description("Contains the % Change result of the first Best Effort traffic stream.")]
        [PropertyOrder(600)]
        [DisplayName("BE1PcntChange")]
        public double BE1PcntChange
        {
            get { return _QOSResults[2]; }
        }

        [Category("2. Result Info"), Description("Contains the result of the second Best Effort traffic stream for the final time block.")]
        [PropertyOrder(700)]
        [DisplayName("BE2MbpsFinal")]
        public double BE2MbpsFinal
        {
            get { return _QOSResults[6];}
        }

        [Category("2. Result Info"), Description("Contains all QoS results.")]
        [PropertyOrder(800)]
        [DisplayName("QoSResults")]
        public double[] QoSResults
        {
            // Returns the live array rather than a copy, so a caller that writes into it changes
            // what the other result properties report.
            get { return _QOSResults; }
        }


        #region ##### REPORTING ######

        [Category("3. Error Info"), Description("Indicates if an error has occured.")]
        [PropertyOrder(200)]
        [DisplayName("Error Status")]
        public bool Error
        {
            get
            {
                return _error;
            }
        }

        [Category("3. Error Info"), Description("Contains the error description.")]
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

        #endregion


        /// <summary>
        /// Defaults handed to frmRTPStartTest when PacketSize and PacketRate are not set.
        /// </summary>
        private int _testPktSize = 65000;
        private int _testPktRate = 30;
        private bool _error = false;
        /// <summary>
        /// Positions read by the properties: 0 BE1 initial, 1 BE1 final, 2 BE1 % change, 3 VI
        /// initial, 4 VI final, 5 VI % change, 6 BE2 final. Until a result entry is confirmed, the
        /// properties report these initial numbers 11 to 17.
        /// </summary>
        private double[] _QOSResults = {11, 12, 13, 14, 15, 16, 17};
        private string _errorDescription = "NO ERROR";


        //##################################################################################################################
        // 
        public RTPPrioritizationTest()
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


                // Every call restarts from server confirmation, whatever state the previous run
                // ended in.
                _stepState = StepState.InitServer;
                while (_stepState != StepState.Finished)
                {
                    switch (_stepState)
                    {
                        case StepState.InitServer:
                            InitializeServerStep(StepState.InitClient);
                            break;
                        case StepState.InitClient:
                            InitializeClientStep(StepState.InitServer, StepState.TestStart);
                            break;
                        case StepState.TestStart:
                            StartTestStep(StepState.InitClient, StepState.ResultEntry);
                            break;
                        case StepState.ResultEntry:
                            ResultEntryStep(StepState.TestStart, StepState.Finished, ref _QOSResults);
                            break;
                    }
                }
                // Also reached when the operator leaves the server dialog without Yes; the results
                // then keep whatever values they had before.
                retVal = DLSResultEnum.Pass;

            }
            catch (Exception e)
            {
                _errorDescription = "EXCEPTION: " + e.Message;
                _error = true;
                retVal = DLSResultEnum.Fail;
            }

            return retVal;
        }


        /// <summary>
        /// This is the only step that can leave the loop without results being entered, because any
        /// non-Yes answer here goes straight to Finished.
        /// </summary>
        private void InitializeServerStep(StepState NextStep)
        {
            var frmInit = new frmRTPInitialize();
            frmInit.TopMost = true;
            frmInit.ShowBackBtn = false;
            frmInit.Header = "Confirm the SERVER is running on the Linux laptop.";
            frmInit.Hint = "Type 'rtp_run_server' in the command window.";
            var retVal = frmInit.ShowDialog();

            if (retVal == DialogResult.Yes)
            {
                _stepState = NextStep;
            }
            else
            {
                _stepState = StepState.Finished;
            }
        }
        


        private void InitializeClientStep(StepState PreviousStep, StepState NextStep)
        {
            var frmInit = new frmRTPInitialize();
            frmInit.TopMost = true;
            frmInit.ShowBackBtn = true;
            frmInit.Header = "Confirm the CLIENT is running on the DUT.";
            // The address and port are fixed text in the hint, and nothing in this step checks
            // them against the server.
            frmInit.Hint = "Launch the RTP application." + Environment.NewLine + 
                "Configure for IP: 192.168.0.155 and Port: 10536.";
            var retVal = frmInit.ShowDialog();

            if (retVal == DialogResult.Yes)
            {
                _stepState = NextStep;
            }
            else
            {
                _stepState = PreviousStep;
            }
        }


        private void StartTestStep(StepState PreviousStep, StepState NextStep)
        {
            // Going back from this dialog returns to client confirmation, so the client dialog is
            // shown again before each retry of the test.
            var frmStartTest = new frmRTPStartTest(_testPktSize, _testPktRate, _testDirection, true);
            frmStartTest.TopMost = true;
            var retVal = frmStartTest.ShowDialog();

            if (retVal == DialogResult.Yes)
            {
                _stepState = NextStep;
            }
            else
            {
                _stepState = PreviousStep;
            }
        }


        /// <summary>
        /// Results are copied only on Yes; Back leaves _QOSResults unchanged and reopens the
        /// start-test dialog.
        /// </summary>
        private void ResultEntryStep(StepState PreviousStep, StepState NextStep, ref double[] QoSResults)
        {
            frmRTPResultEntry frmResult = new frmRTPResultEntry();
            frmResult.TopMost = true;
            var retVal = frmResult.ShowDialog();

            if (retVal == DialogResult.Yes)
            {
                _stepState = NextStep;
                // Takes the form's array reference as it is, without a length check, so the
                // fixed-index properties depend on the form supplying seven values.
                _QOSResults = frmResult.QoSResults;
            }
            else
            {
                _stepState = PreviousStep;
            }
        }
    }
}
