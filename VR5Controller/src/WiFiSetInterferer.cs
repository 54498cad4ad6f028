/*
 * Configures the emulator's noise interferer on all four output ports. Invoke writes CtoNRatio
 * into every port of the shared VR5Settings.OutputPorts and sends it. It then enables noise on all
 * ports when InterfererMode is CtoN, disables it for any other mode, and sends that state as well.
 * The device error buffer, read once after both commands and logged, then decides Pass or Fail and
 * fills ErrorDescription and Error.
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
    public class WiFiSetInterferer : BaseActionStep
    {
        /// <summary>
        /// The 25 dB default ratio is sent to every port, even when the chosen mode turns the noise
        /// off.
        /// </summary>
        private double _ctonRatio = 25;
        private InterfererModes _interfererMode;
        private bool _error = false;

        string _errorDescription = "NO ERROR";

        [System.ComponentModel.Category("1. Interferer Settings")]
        [System.ComponentModel.Description("Selects the requested Interference Mode.")]
        [PropertyOrder(100)]
        [System.ComponentModel.DisplayName("Interferer Mode")]
        public InterfererModes InterfererMode
        {
            get { return _interfererMode; }
            set { _interfererMode = value; }
        }

        [System.ComponentModel.Category("1. Interferer Settings")]
        [System.ComponentModel.Description("Set C/N Ratio (dB).")]
        [PropertyOrder(200)]
        [System.ComponentModel.DisplayName("C/N Ratio")]
        public Double CtoNRatio
        {
            get { return _ctonRatio; }
            set { _ctonRatio = value; }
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
        /// Perform the WiFiSetCtoN Ratio - Main method call of the API step.
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum myResult = DLSResultEnum.Fail;

            try
            {
                Debug.WriteTrace("WiFiSetCtoNRatio - Invoke()");

                using (VR5Control vr5Ctrl = new VR5Control(VR5Settings.IP, VR5Settings.Port))
                {
                    VR5Settings.OutputPorts.A1.CtoNRatio = _ctonRatio;
                    VR5Settings.OutputPorts.A2.CtoNRatio = _ctonRatio;
                    VR5Settings.OutputPorts.B1.CtoNRatio = _ctonRatio;
                    VR5Settings.OutputPorts.B2.CtoNRatio = _ctonRatio;
                    // The ratio is sent before the noise state, so the new ratio is already
                    // applied when noise is switched on.
                    vr5Ctrl.SetCtoNRatio(VR5Settings.OutputPorts);

                    // Interferer On/Off State
                    bool i_state = false;
                    // Only the CtoN mode turns noise on. Every other mode value switches it off on
                    // all four ports.
                    if (_interfererMode == InterfererModes.CtoN)
                    {
                        i_state = true;
                    }
                    else
                    {
                        i_state = false;
                    }
                    VR5Settings.OutputPorts.A1.NoiseEnabled = i_state;
                    VR5Settings.OutputPorts.A2.NoiseEnabled = i_state;
                    VR5Settings.OutputPorts.B1.NoiseEnabled = i_state;
                    VR5Settings.OutputPorts.B2.NoiseEnabled = i_state;
                    vr5Ctrl.SetNoiseState(VR5Settings.OutputPorts);
                    
                    // One read covers both the ratio command and the noise-state command.
                    ResponseERRORinfo err = vr5Ctrl.GetERROR();

                    // The error code, flag and message are logged on every call, not only when an
                    // error is present.
                    Debug.WriteInfo("Error Code: " + err.ErrorCode.ToString());
                    Debug.WriteInfo("HasError: " + err.HasError.ToString());
                    Debug.WriteInfo("Error Message: " + err.Message);

                    if (err.HasError == true)
                    {
                        _errorDescription = err.Message;
                        _error = true;

                        // The buffer is cleared only after its message is kept in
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
                // The exception is logged and rethrown, so ErrorDescription and Error keep their
                // previous values.
                Debug.WriteException(e, "WiFiSetCtoNRatio - Invoke()");
                throw;
            }

            return myResult;
        }
        #endregion
    }
}
