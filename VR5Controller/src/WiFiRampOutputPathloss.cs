/*
 * Moves the emulator's four output ports to levels derived from a requested pathloss, ramping
 * gradually when the change is large. Invoke reads the current port powers from the shared
 * VR5Settings.OutputPorts. It chooses Band A or Band B calibration levels from the A1 input
 * frequency and turns the uplink and downlink pathloss into targets for ports A1/A2 and B1/B2. If
 * every port is within 3 of its target, all four are set in one command; otherwise they step there
 * in ten commands over about five seconds. The device error buffer then decides Pass or Fail and
 * fills ErrorDescription and Error.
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
    public class WiFiRampOutputPathloss : BaseActionStep
    {
        /// <summary>
        /// Invoke overwrites the 70 defaults of the current and target fields before it reads them,
        /// so those defaults never reach the device.
        /// </summary>
        private bool _error = false;
        /// <summary>
        /// Applies to uplink ports A1 and A2. In Band A, Invoke can overwrite this field, so the
        /// value read back through UplinkPathloss may differ from the value that was set.
        /// </summary>
        private double _uplinkPathloss = 70;
        private double _downlinkPathloss = 70;
        private double _currentOutputPowerA1 = 70;
        private double _currentOutputPowerA2 = 70;
        private double _currentOutputPowerB1 = 70;
        private double _currentOutputPowerB2 = 70;
        private double _targetOutputPowerA1 = 70;
        private double _targetOutputPowerA2 = 70;
        private double _targetOutputPowerB1 = 70;
        private double _targetOutputPowerB2 = 70;

        string _errorDescription = "NO ERROR";

        [System.ComponentModel.Category("1. Output Pathloss")]
        [System.ComponentModel.Description("Downlink pathloss - Ports (B1 and B2).")]
        [System.ComponentModel.DisplayName("Downlink Pathloss")]
        [PropertyOrder(100)]
        public Double DownlinkPathloss
        {
            get { return _downlinkPathloss; }
            set { _downlinkPathloss = value; }
        }

        [System.ComponentModel.Category("1. Output Pathloss")]
        [System.ComponentModel.Description("Uplink pathloss - Ports (A1 and A2).")]
        [System.ComponentModel.DisplayName("Uplink Pathloss")]
        [PropertyOrder(200)]
        public Double UplinkPathloss
        {
            get { return _uplinkPathloss; }
            set { _uplinkPathloss = value; }
        }

        [System.ComponentModel.Category("2. Error Info")]
        [System.ComponentModel.Description("Contains the error description.")]
        [PropertyOrder(300)]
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
        /// Perform the WiFiRampOutputPathloss - Main method call of the API step.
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
                    // These starting points are the values last written into VR5Settings, not
                    // values read back from the device. The ramp therefore starts from whatever
                    // the previous step stored there.
                    _currentOutputPowerB2 = VR5Settings.OutputPorts.B2.OutputPower;
                    _currentOutputPowerA1 = VR5Settings.OutputPorts.A1.OutputPower;
                    _currentOutputPowerA2 = VR5Settings.OutputPorts.A2.OutputPower;
                    

                    double correctionUE         = 0;
                    double correctionAP         = 0;
                    double outputPowerUE        = 0;
                    double outputPowerAP        = 0;

                    // Check if frequency is in Band A (RALMEDEX_0011698: Band Detection Using IP Port In LTE Steps)
                    if (VR5Settings.InputPorts.A1.Frequency > 5000)
                    {
                        // When the A1 input frequency is above 5000, an uplink pathloss at or
                        // below VR5Settings.MaxUplinkPathloss is replaced by that value and stored
                        // back into the field. Band B leaves the pathloss as given.
                        if (_uplinkPathloss <= VR5Settings.MaxUplinkPathloss)
                        {
                            _uplinkPathloss = VR5Settings.MaxUplinkPathloss;
                        }

                        // Cable loss to minimize - Calibration values: UE
                        correctionUE = Calibration.UE_Ref_Tx_Level_Band_A - Calibration.UE_Tx_Level_Band_A;
                        // The correction cancels the Tx level, so the target is simply the
                        // reference level minus the pathloss. With a UE reference of 23 and an
                        // uplink pathloss of 70, ports A1 and A2 get -47.
                        outputPowerUE = Calibration.UE_Tx_Level_Band_A - _uplinkPathloss + correctionUE;

                        // Cable loss to minimize - Calibration values: AP
                        correctionAP = Calibration.AP_Ref_Tx_Level_Band_A - Calibration.AP_Tx_Level_Band_A;
                        // Downlink uses the AP levels with the same formula. The downlink pathloss
                        // is used unchanged in both bands.
                        outputPowerAP = Calibration.AP_Tx_Level_Band_A - _downlinkPathloss + correctionAP;
                    }
                    else
                    {
                        // Cable loss to minimize - Calibration values: UE
                        correctionUE = Calibration.UE_Ref_Tx_Level_Band_B - Calibration.UE_Tx_Level_Band_B;
                        // Same formula with the Band B levels. This branch is taken for any A1
                        // frequency of 5000 or below.
                        outputPowerUE = Calibration.UE_Tx_Level_Band_B - _uplinkPathloss + correctionUE;

                        // Cable loss to minimize - Calibration values: AP
                        correctionAP = Calibration.AP_Ref_Tx_Level_Band_B - Calibration.AP_Tx_Level_Band_B;
                        outputPowerAP = Calibration.AP_Tx_Level_Band_B - _downlinkPathloss + correctionAP;
                    }

                    // Downlink ports B1 and B2 share the AP target, and uplink ports A1 and A2
                    // share the UE target.
                    _targetOutputPowerB1 = outputPowerAP;
                    _targetOutputPowerB2 = outputPowerAP;
                    _targetOutputPowerA1 = outputPowerUE;
                    _targetOutputPowerA2 = outputPowerUE;

                    int rampTime = 5000;
                    int steps = 10;                    
                    // Each diff is current minus target, so a positive diff means that port's
                    // power falls during the ramp.
                    double diff_B1 = _currentOutputPowerB1 - _targetOutputPowerB1;
                    double diff_B2 = _currentOutputPowerB2 - _targetOutputPowerB2;
                    double diff_A1 = _currentOutputPowerA1 - _targetOutputPowerA1;
                    double diff_A2 = _currentOutputPowerA2 - _targetOutputPowerA2;
                    double delta;
                    delta = 3;
                    // The comparison is strict. Only when every port is closer than 3 to its
                    // target is the jump made in one command; one port off by 3 or more makes all
                    // four ramp.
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
                            // Step i sets current minus (i+1)/10 of the diff, so the tenth step
                            // lands on the target. For example, going from -40 to -60 gives a diff
                            // of 20, and A1 goes -42, -44, ... -60.
                            VR5Settings.OutputPorts.A1.OutputPower = _currentOutputPowerA1 - diff_A1 / steps * (i+1);
                            VR5Settings.OutputPorts.A2.OutputPower = _currentOutputPowerA2 - diff_A2 / steps * (i+1);
                            VR5Settings.OutputPorts.B1.OutputPower = _currentOutputPowerB1 - diff_B1 / steps * (i+1);
                            VR5Settings.OutputPorts.B2.OutputPower = _currentOutputPowerB2 - diff_B2 / steps * (i+1);

                            vr5Ctrl.SetOutputPower(VR5Settings.OutputPorts);
                            // 5000 / 10 gives a 500 ms pause after each command, the last one
                            // included, so the ramp takes about five seconds. If an exception
                            // stops the ramp partway, VR5Settings keeps the last partial level.
                            Thread.Sleep(rampTime / steps);
                        }
                    }

                    // The buffer is read once, after the final command, not after each ramp step.
                    ResponseERRORinfo err = vr5Ctrl.GetERROR();

                    if (err.HasError == true)
                    {
                        _errorDescription = err.Message;
                        _error = true;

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
                // The exception is logged and rethrown, so ErrorDescription and Error keep their
                // previous values and no Fail result is returned.
                Debug.WriteException(e, "WiFiRampOutputPower - Invoke()");
                throw;
            }

            return myResult;
        }
        #endregion
    }
}
