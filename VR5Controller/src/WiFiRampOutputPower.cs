/*
 * Ramps the emulator's output ports to power levels given directly. OutputPowerDL goes to ports B1
 * and B2 and OutputPowerUL to A1 and A2. Invoke reads the starting levels from the shared
 * VR5Settings.OutputPorts. It sets all four at once when each is within 3 of its target; otherwise
 * it moves in ten equal increments 500 ms apart. The device error buffer then decides Pass or Fail
 * and fills ErrorDescription and Error; exceptions are logged and rethrown.
 */
using System;
using AccessPointController;
using DevelopmentLibraryServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.Threading;

namespace VR5Controller
{
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true), System.ComponentModel.TypeConverterAttribute(typeof(PropertySorter))]
    public class WiFiRampOutputPower : BaseActionStep
    {
        private bool _error = false;
        /// <summary>
        /// Invoke replaces these 70 defaults before using them. Only _outputPowerDL and
        /// _outputPowerUL carry values in from the caller.
        /// </summary>
        private double _currentOutputPowerA1 = 70;
        private double _currentOutputPowerA2 = 70;
        private double _currentOutputPowerB1 = 70;
        private double _currentOutputPowerB2 = 70;
        private double _targetOutputPowerA1 = 70;
        private double _targetOutputPowerA2 = 70;
        private double _targetOutputPowerB1 = 70;
        private double _targetOutputPowerB2 = 70;
        private double _outputPowerDL = 70;
        private double _outputPowerUL = 70;

        string _errorDescription = "NO ERROR";

        [System.ComponentModel.Category("1. Output Powers")]
        [System.ComponentModel.Description("Output power (dBm) on the Downlink Ports (B1 and B2).")]
        [System.ComponentModel.DisplayName("Output Power DL")]
        [PropertyOrder(100)]
        public Double OutputPowerDL
        {
            get { return _outputPowerDL; }
            set { _outputPowerDL = value; }
        }

        [System.ComponentModel.Category("1. Output Powers")]
        [System.ComponentModel.Description("Output power (dBm) on the Uplink Ports (A1 and A2).")]
        [System.ComponentModel.DisplayName("Output Power UL")]
        [PropertyOrder(200)]
        public Double OutputPowerUL
        {
            get { return _outputPowerUL; }
            set { _outputPowerUL = value; }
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
        /// Perform the WiFiRampOutputPower - Main method call of the API step.
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum myResult = DLSResultEnum.Fail;

            try
            {
                Debug.WriteTrace("WiFiRampOutputPathloss - Invoke()");

                using (VR5Control vr5Ctrl = new VR5Control(VR5Settings.IP, VR5Settings.Port))
                {   
                    // Read current output power settings
                    _currentOutputPowerB1 = VR5Settings.OutputPorts.B1.OutputPower;
                    // The starting levels come from VR5Settings, which holds what the last step
                    // wrote, so no device query is made here.
                    _currentOutputPowerB2 = VR5Settings.OutputPorts.B2.OutputPower;
                    _currentOutputPowerA1 = VR5Settings.OutputPorts.A1.OutputPower;
                    _currentOutputPowerA2 = VR5Settings.OutputPorts.A2.OutputPower;

                    // Set new output power
                    _targetOutputPowerB1 = _outputPowerDL;
                    _targetOutputPowerB2 = _outputPowerDL;
                    _targetOutputPowerA1 = _outputPowerUL;
                    _targetOutputPowerA2 = _outputPowerUL;


                    int rampTime = 5000;
                    int steps = 10;                    
                    // A positive diff means the port is above its target and will be lowered.
                    double diff_B1 = _currentOutputPowerB1 - _targetOutputPowerB1;
                    double diff_B2 = _currentOutputPowerB2 - _targetOutputPowerB2;
                    double diff_A1 = _currentOutputPowerA1 - _targetOutputPowerA1;
                    double diff_A2 = _currentOutputPowerA2 - _targetOutputPowerA2;
                    double delta;
                    delta = 3;
                    // For example, moving every port from -50 to -52 (a diff of 2) is sent as one
                    // command. A diff of 3 or more on any single port ramps all four.
                    if ((Math.Abs(diff_B1) < delta) && (Math.Abs(diff_B2) < delta) && (Math.Abs(diff_A1) < delta) && (Math.Abs(diff_A2) < delta))
                    {
                        VR5Settings.OutputPorts.A1.OutputPower = _targetOutputPowerA1;
                        VR5Settings.OutputPorts.A2.OutputPower = _targetOutputPowerA2;
                        VR5Settings.OutputPorts.B1.OutputPower = _targetOutputPowerB1;
                        VR5Settings.OutputPorts.B2.OutputPower = _targetOutputPowerB2;
                        vr5Ctrl.SetOutputPower(VR5Settings.OutputPorts);
                    }
                    else
                    {
                        for (int i = 0; i < steps; i++)
                        {
                            // Each step moves one tenth of the diff further. From -30 to -60 the
                            // diff is 30, so A1 goes -33, -36, ... and reaches -60 on the tenth
                            // step.
                            VR5Settings.OutputPorts.A1.OutputPower = _currentOutputPowerA1 - diff_A1 / steps * (i + 1);
                            VR5Settings.OutputPorts.A2.OutputPower = _currentOutputPowerA2 - diff_A2 / steps * (i + 1);
                            VR5Settings.OutputPorts.B1.OutputPower = _currentOutputPowerB1 - diff_B1 / steps * (i + 1);
                            VR5Settings.OutputPorts.B2.OutputPower = _currentOutputPowerB2 - diff_B2 / steps * (i + 1);

                            vr5Ctrl.SetOutputPower(VR5Settings.OutputPorts);
                            // The pause follows every command, the last one included, so a ramp
                            // takes about five seconds in total.
                            Thread.Sleep(rampTime / steps);
                        }
                    }

                    // The error buffer is read once, after the final command.
                    ResponseERRORinfo err = vr5Ctrl.GetERROR();

                    if (err.HasError == true)
                    {
                        _errorDescription = err.Message;
                        _error = true;

                        // The buffer is cleared only after its message is copied into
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
                // The exception is logged and rethrown, so the error properties keep their values
                // from the previous call.
                Debug.WriteException(e, "WiFiRampOutputPower - Invoke()");
                throw;
            }

            return myResult;
        }
        #endregion
    }
}
