/*
 * Sets the emulator's output powers in one command, without ramping. OutputPowerUL goes to ports
 * A1 and A2 and OutputPowerDL to B1 and B2; both are written into the shared
 * VR5Settings.OutputPorts and sent together. The device error buffer then decides Pass or Fail and
 * fills ErrorDescription and Error. Exceptions are logged and rethrown.
 */
using System;
using AccessPointController;
using DevelopmentLibraryServices;
using System.ComponentModel;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace VR5Controller
{
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true), System.ComponentModel.TypeConverterAttribute(typeof(PropertySorter))]
    public class WiFiSetOutputPower : BaseActionStep
    {
        /// <summary>
        /// Both directions default to -55 dBm until a caller sets them.
        /// </summary>
        private double _outputPowerDL = -55;
        private double _outputPowerUL = -55;
        private bool _error = false;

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
        /// Perform the WiFiOutputPowerSetting - Main method call of the API step.
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum myResult = DLSResultEnum.Fail;

            try
            {
                Debug.WriteTrace("WiFiSetOutputPower - Invoke()");

                using (VR5Control vr5Ctrl = new VR5Control(VR5Settings.IP, VR5Settings.Port))
                {
                    // Writing these levels into VR5Settings also makes them the starting point
                    // that the ramp steps read on their next run.
                    VR5Settings.OutputPorts.A1.OutputPower = _outputPowerUL;
                    VR5Settings.OutputPorts.A2.OutputPower = _outputPowerUL;
                    VR5Settings.OutputPorts.B1.OutputPower = _outputPowerDL;
                    VR5Settings.OutputPorts.B2.OutputPower = _outputPowerDL;
                    // All four ports go out in this single command, however far they are from
                    // their previous levels.
                    vr5Ctrl.SetOutputPower(VR5Settings.OutputPorts);
                    
                    // The error buffer is read right after the single power command.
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
                // The exception is logged and rethrown, so the caller sees it instead of a Fail
                // result, and the error properties keep their previous values.
                Debug.WriteException(e, "WiFiSetOutputPower - Invoke()");
                throw;
            }

            return myResult;
        }
        #endregion
    }
}
