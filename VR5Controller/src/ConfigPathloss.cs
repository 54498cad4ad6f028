/*
 * Holds pathloss test settings edited through a property grid and, on Commit, sends them to a VR5
 * over a new VR5Control connection. The UE antenna count picks the connection setup: the
 * constructor, the Antennas setter and Commit each call UpdateTopologyForAntennaCount, which
 * writes a static field shared by all instances and copies it into VR5Settings. Commit holds
 * command execution, resets the unit, then sends the connection setup, channel models, input ports
 * and output ports in that order, releases the hold and reads the unit's error buffer. Port levels
 * come from Calibration, picked by band from the frequency, and the outcome is reported through
 * Error and ErrorDescription as well as the return value.
 */
using System;
using AccessPointController;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace VR5Controller
{
    /// <summary>
    /// Configuration Step for the VR5
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Serializable]
    [TypeConverter(typeof(PropertySorter))]
    public class ConfigPathloss : DevelopmentLibraryServices.BaseConfigurationStep
    {
        #region ATTRIBUTES

        /// <summary>
        /// Static, so every ConfigPathloss instance shares one connection setup. Commit recomputes
        /// it from this instance's antenna count before sending it.
        /// </summary>
        private static ConnectionSetupModel _connSetup  = ConnectionSetupModel.CS_2X2_BI_TDDe;
        /// <summary>
        /// Static like _connSetup, so it is shared by all instances; it bounds the channel model
        /// loop in Commit and is passed to ConfigureChannelModel, so it must not exceed the length
        /// of _channelModels.
        /// </summary>
        private static int _numActiveChanModels = 1;

        /// <summary>
        /// Slots for the channel models built in Commit; each Commit replaces the entries with new
        /// ChannelModel objects, so the entries hold nothing between commits except the last sent
        /// models.
        /// </summary>
        private ChannelModel[] _channelModels = new ChannelModel[1];

        private double _crestFactor = 15;
        private double _recieverBW = 20;
        private double _noiseBW = 25;
        private SourceSignalBW _sourceSignalBW;
        private InterfererModes _interfererMode;
        /// <summary>
        /// Only the value 1 selects the 2x1 connection setup; any other value, including 0 or a
        /// negative number, selects 2x2 in UpdateTopologyForAntennaCount.
        /// </summary>
        private int _numberOfAntennas = 1;
        /// <summary>
        /// In MHz; Commit compares it with 5000.0 to choose band A or band B calibration levels,
        /// and it is also the lookup key for the calibration data points.
        /// </summary>
        private double _frequency = 2412;
        private double _downlinkPathloss = 10;
        private double _uplinkPathloss = 10;
        private double _ctonRatio = 25;
        private ChannelModel.FadingPropModel _propModel = ChannelModel.FadingPropModel.WLAN_TGn_B_NLOS;
        private ChannelModel.PropBypassMode _propBypassMode;
        private ChannelModel.PropBypassType _bypassType = ChannelModel.PropBypassType.BUTLER;

        /// <summary>
        /// Reset on every Commit that reaches the error query or throws; it stays false until the
        /// first Commit fails.
        /// </summary>
        private bool _error;
        private string _errorDescription = "NO ERROR";
        /// <summary>
        /// Applied to all four input ports together with the Relative trigger mode, so it is read
        /// as an offset rather than an absolute level.
        /// </summary>
        private const double TRIG_THRESHOLD = -20;
        #endregion

        #region PROPERTIES

        // 01 Connection Setup ==================================================================
        /// <summary>
        /// Selects the Connection Setup
        /// </summary>
        [Category("1. Connection Setup")]
        [DisplayName("Connection Setup")]
        [Description("Selects the Connection Setup.")]
        [PropertyOrder(100)]
        public ConnectionSetupModel ConnectionSetup
        { get { return _connSetup; } }

        // 02 RF  =========================================================================
        /// <summary>
        /// Selects the Channel Bandwidth of the source signal
        /// </summary>
        [Category("2. RF Settings")]
        [DisplayName("ChannelBandwidth")]
        [Description("Selects the Channel Bandwidth of the source signal in MHz.")]
        [PropertyOrder(50)]
        public SourceSignalBW ChannelBandwidth
        {
            get { return _sourceSignalBW; }
            set { _sourceSignalBW = value; }
        }

        /// <summary>
        /// Selects the Center Frequency
        /// </summary>
        [Category("2. RF Settings")]
        [DisplayName("Frequency")]
        [Description("Selects the Center Frequency in MHz.")]
        [PropertyOrder(100)]
        public double Frequency
        {
            get { return _frequency; }
            set { _frequency = value; }
        }

        /// <summary>
        /// Sets the channel Crest Factor
        /// </summary>
        [Category("2. RF Settings")]
        [DisplayName("CrestFactor")]
        [Description("Sets the channel Crest Factor.")]
        [PropertyOrder(110)]
        public double CrestFactor
        {
            get
            {
                return _crestFactor;
            }
            set
            {
                _crestFactor = value;
            }
        }

        /// <summary>
        /// Sets the reciever bandwidth
        /// </summary>
        [Category("2. RF Settings")]
        [DisplayName("Reciever Bandwidth")]
        [Description("Sets the reciever bandwidth.")]
        [PropertyOrder(120)]
        public double RecieverBandwidth
        {
            get
            {
                return _recieverBW;
            }
            set
            {
                _recieverBW = value;
            }
        }

        /// <summary>
        /// Sets the channel noise bandwidth
        /// </summary>
        [Category("2. RF Settings")]
        [DisplayName("Noise Bandwidth")]
        [Description("Sets the channel noise bandwidth.")]
        [PropertyOrder(130)]
        public double NoiseBandwidth
        {
            get
            {
                return _noiseBW;
            }
            set
            {
                _noiseBW = value;
            }
        }

        /// <summary>
        /// Sets the downlink pathloss (toward the UE)
        /// </summary>
        [Category("2. RF Settings")]
        [DisplayName("Downlink Pathloss")]
        [Description("Sets the downlink pathloss (toward the UE).")]
        [PropertyOrder(300)]
        public double DownlinkPathloss
        {
            get
            {
                return _downlinkPathloss;
            }
            set
            {
                _downlinkPathloss = value;
            }
        }

        /// <summary>
        /// Sets the uplink pathloss (from the UE)
        /// </summary>
        [Category("2. RF Settings")]
        [DisplayName("Uplink Pathloss")]
        [Description("Sets the uplink pathloss (from the UE).")]
        [PropertyOrder(400)]
        public double UplinkPathloss
        {
            get
            {
                return _uplinkPathloss;
            }
            set
            {
                _uplinkPathloss = value;
            }
        }

        // 03 Propagation =========================================================================
        /// <summary>
        /// Propagation type
        /// </summary>
        [Category("3. Propagation Settings")]
        [DisplayName("Propagation Conditions Model")]
        [Description("Channel model's Propagation Conditions selection.")]
        [PropertyOrder(3100)]
        public ChannelModel.FadingPropModel FadeModel
        {
            get { return _propModel; }
            set { _propModel = value; }
        }        

        /// <summary>
        /// Propagation type
        /// </summary>
        [Category("3. Propagation Settings")]
        [DisplayName("Propagation Bypass Mode")]
        [Description("Optional bypassing of propagation conditions, replacing with static path pass-through.")]
        [PropertyOrder(3200)]
        public ChannelModel.PropBypassMode BypassMode
        {
            get { return _propBypassMode; }
            set { _propBypassMode = value; }
        }            
        /// <summary>
        /// Type of bypass, using a specific static model of the small-scale fading behavior
        /// </summary>
        [Category("3. Propagation Settings")]
        [DisplayName("Propagation Bypass Type")]
        [Description("Specify model for static bypass condition.")]
        [PropertyOrder(3300)]
        public ChannelModel.PropBypassType BypassType
        {
            get { return _bypassType; }
            set { _bypassType = value; }
        }     

        // 04 Interferer Settings =========================================================================
        /// <summary>
        /// Interferer Mode
        /// </summary>
        [Category("4. Interferer Settings")]
        [DisplayName("Interferer Mode")]
        [Description("Selects the requested Interference Mode.")]
        [PropertyOrder(100)]
        public InterfererModes InterfererMode
        {
            get
            {
                return _interfererMode;
            }
            set
            {
                _interfererMode = value;
            }
        }

        /// <summary>
        /// C/N Ratio
        /// </summary>
        [Category("4. Interferer Settings")]
        [DisplayName("C/N Ratio")]
        [Description("Selects the requested C/N Ratio (dB).")]
        [PropertyOrder(200)]
        public double CtoNRatio
        {
            get
            {
                return _ctonRatio;
            }
            set
            {
                _ctonRatio = value;
            }
        }

        // 05 UE Settings =========================================================================
        /// <summary>
        /// Number of Antenna
        /// </summary>
        [Category("5. UE Settings")]
        [DisplayName("Antennas")]
        [Description("Sets the number of antennas on the UE.")]
        [PropertyOrder(200)]
        public int Antennas
        {
            get
            {
                return _numberOfAntennas;
            }
            set
            {
                _numberOfAntennas = value ;
                // Recomputes the connection setup at once so ConnectionSetup and VR5Settings
                // reflect the new count before any Commit; since _connSetup is static, this also
                // changes what every other instance reports.
                UpdateTopologyForAntennaCount();
            }
        }

        // 06 ERROR INFO ==========================================================================
        /// <summary>
        /// Error Description
        /// </summary>
        [Category("6. Error Info")]
        [DisplayName("Error Description")]
        [Description("Contains the error description.")]
        [PropertyOrder(100)]
        public string ErrorDescription
        {
            get { return _errorDescription; }
        }

        /// <summary>
        /// Error Status
        /// </summary>
        [Category("6. Error Info")]
        [DisplayName("Error Status")]
        [Description("Indicates if an error has occured.")]
        [PropertyOrder(200)]
        public bool Error
        {
            get { return _error; }
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Constructor
        /// </summary>
        public ConfigPathloss()
        {
            // Sets the shared connection setup from the default single antenna, so a newly built
            // instance makes the static value 2x1 even if another instance had set 2x2.
            UpdateTopologyForAntennaCount();
        }

        /// <summary>
        /// Commit configuration to hardware
        /// </summary>
        /// <returns>Result</returns>
        public override DevelopmentLibraryServices.DLSResultEnum Commit()
        {
            // Starts as Error so that only the no-error branch after the unit's error query can
            // turn the result into Complete.
            DevelopmentLibraryServices.DLSResultEnum res = DevelopmentLibraryServices.DLSResultEnum.Error;

            DateTime date = DateTime.Now;
            // Only the date part of the current time goes into the trace text.
            Debug.WriteTrace("ConfigurationPathloss - Commit() -- " + date.Date.ToShortDateString());           
            
            try{
                // The connection uses the shared VR5Settings address and is disposed at the end of
                // the block, including when a step throws.
                using (VR5Control apic = new VR5Control(VR5Settings.IP, VR5Settings.Port))
                {
                    // Copies this instance's antenna count into the shared settings before the
                    // topology is recomputed and sent.
                    VR5Settings.NumberOfAntennas = _numberOfAntennas;
                    // Recomputed here as well, because another instance may have changed the
                    // static _connSetup since this one last set Antennas.
                    UpdateTopologyForAntennaCount();
                    // Clears stale errors first so the GetERROR query at the end reports only
                    // errors raised by this commit.
                    apic.ClearErrorBuffer();
                    // Holds execution while the whole configuration is sent; the hold is released
                    // only after the output ports are configured, so the unit applies the settings
                    // as one set.
                    apic.CommandExecutionHold(true);
                    apic.ResetAndReady();                   
                    // Sent right after the reset and before channel models and ports, which are
                    // configured against this setup.
                    apic.SetConnectionSetup(_connSetup);
                    
                    // #####################################
                    //Configure Channel Models
                    for (int i = 0; i < _numActiveChanModels; i++)
                    {
                        // Each model is built new from its index and takes the shared frequency,
                        // fading model and bypass settings, so all active models are configured
                        // the same.
                        _channelModels[i] = new ChannelModel(i);
                        _channelModels[i].Frequency = _frequency;
                        _channelModels[i].FadeModel = _propModel;
                        _channelModels[i].BypassMode = _propBypassMode;
                        _channelModels[i].BypassType = _bypassType;

                        // Receives the total count of active models with each model, once per loop
                        // pass.
                        apic.ConfigureChannelModel(_channelModels[i], _numActiveChanModels);
                    }

                    // Update Port Level Info ===================
                    CalibrationDataPoint cdp = Calibration.GetDataPoint(_frequency);
                    // Both data points are looked up by the same frequency; the UE point adds
                    // extra cable loss on the UE side ports B1 and B2.
                    CalibrationDataPointUE cdpUE = Calibration.GetDataPointUE(_frequency);
                    
                    // Expected transmit levels for the input ports; chosen by band below.
                    var apLevel = 0.0;
                    var ueLevel = 0.0;

                    
                    // Strictly above 5000 MHz is band A; 5000 itself and the default 2412 use the
                    // band B levels.
                    if (_frequency > 5000.0){
                        apLevel = Calibration.AP_Tx_Level_Band_A;
                        ueLevel = Calibration.UE_Tx_Level_Band_A;
                        
                    }else{
                        apLevel = Calibration.AP_Tx_Level_Band_B;
                        ueLevel = Calibration.UE_Tx_Level_Band_B;
                    }
                    
                    // Input Port 1,1
                    VR5Settings.InputPorts.A1.CrestFactor = _crestFactor;
                    // The A ports take AP cable losses, so they face the AP side; A1 uses
                    // AP_Cable_A and A2 uses AP_Cable_B.
                    VR5Settings.InputPorts.A1.CableLoss = cdp.AP_Cable_A;
                    VR5Settings.InputPorts.A1.ExpectedPower = apLevel;
                    VR5Settings.InputPorts.A1.MeasType = InputMeasType.Triggered;
                    VR5Settings.InputPorts.A1.TrigMeasMode = InputMeasTrigMode.Relative;
                    VR5Settings.InputPorts.A1.TrigThreshold = TRIG_THRESHOLD;
                    VR5Settings.InputPorts.A1.Frequency = _frequency;
                    VR5Settings.InputPorts.A1.ChannelBandwidth = _sourceSignalBW;
                        // Input Port 1,2
                    VR5Settings.InputPorts.A2.CrestFactor = _crestFactor;
                    VR5Settings.InputPorts.A2.CableLoss = cdp.AP_Cable_B;
                    VR5Settings.InputPorts.A2.ExpectedPower = apLevel;
                    VR5Settings.InputPorts.A2.MeasType = InputMeasType.Triggered;
                    VR5Settings.InputPorts.A2.TrigMeasMode = InputMeasTrigMode.Relative;
                    VR5Settings.InputPorts.A2.TrigThreshold = TRIG_THRESHOLD;
                    VR5Settings.InputPorts.A2.Frequency = _frequency;
                    VR5Settings.InputPorts.A2.ChannelBandwidth = _sourceSignalBW;
                        // Input Port 2,1
                    VR5Settings.InputPorts.B1.CrestFactor = _crestFactor;
                    // UE side cable loss is the sum of both calibration sources, for example 1.5
                    // from cdp and 0.5 from cdpUE give 2.0 on B1.
                    VR5Settings.InputPorts.B1.CableLoss = cdp.UE_Cable_1 + cdpUE.UE_Cable_1;
                    VR5Settings.InputPorts.B1.ExpectedPower = ueLevel;
                    VR5Settings.InputPorts.B1.MeasType = InputMeasType.Triggered;
                    VR5Settings.InputPorts.B1.TrigMeasMode = InputMeasTrigMode.Relative;
                    VR5Settings.InputPorts.B1.TrigThreshold = TRIG_THRESHOLD;
                    VR5Settings.InputPorts.B1.Frequency = _frequency;
                    VR5Settings.InputPorts.B1.ChannelBandwidth = _sourceSignalBW;
                        // Input Port 2,2
                    VR5Settings.InputPorts.B2.CrestFactor = _crestFactor;
                    // Same sum as B1 but using the second UE cable values.
                    VR5Settings.InputPorts.B2.CableLoss = cdp.UE_Cable_2 + cdpUE.UE_Cable_2;
                    VR5Settings.InputPorts.B2.ExpectedPower = ueLevel;
                    VR5Settings.InputPorts.B2.MeasType = InputMeasType.Triggered;
                    VR5Settings.InputPorts.B2.TrigMeasMode = InputMeasTrigMode.Relative;
                    VR5Settings.InputPorts.B2.TrigThreshold = TRIG_THRESHOLD;
                    VR5Settings.InputPorts.B2.Frequency = _frequency;
                    VR5Settings.InputPorts.B2.ChannelBandwidth = _sourceSignalBW;
                    
                    // configure input ports
                    apic.ConfigureInputPort(VR5Settings.InputPorts);                    
                                       
                    // Output Port Settings
                    bool noiseEnable = false;
                    // Noise is enabled only in the CtoN interferer mode; the same flag is applied
                    // to all four output ports.
                    if (_interfererMode == InterfererModes.CtoN)
                    {
                        noiseEnable = true;
                    }
                    else
                    {
                        noiseEnable = false;
                    }

                    // Change in Specs (from actual to reference)
                    var ueLevelChange = 0.0;
                    // Each reference level works out to the reference transmit level minus the
                    // pathloss, since the actual level cancels: with UE_Ref 20 and uplink pathloss
                    // 10 the result is 20 - 10 = 10, whatever UE_Tx is.
                    var ueRefLevel = 0.0;
                    
                    var apLevelChange = 0.0;
                    var apRefLevel = 0.0;
                    // Uses the same 5000 MHz split as the input port levels so both sides use the
                    // same band's calibration.
                    if (_frequency > 5000.0)
                    {
                        // Ensure Uplink Pathloss is at least MAX UPLINK PATHLOSS
                        if(_uplinkPathloss <= VR5Settings.MaxUplinkPathloss)
                        {
                            // Overwrites the field, so after a band A commit UplinkPathloss
                            // reports the raised value and later commits keep it even if the
                            // frequency drops below 5000.
                            _uplinkPathloss = VR5Settings.MaxUplinkPathloss;
                        }
                        // Band A
                        ueLevelChange = Calibration.UE_Ref_Tx_Level_Band_A - Calibration.UE_Tx_Level_Band_A;
                        // Example: UE_Tx 15, UE_Ref 18 and uplink pathloss 30 give a change of 3
                        // and a level of 15 - 30 + 3 = -12.
                        ueRefLevel = Calibration.UE_Tx_Level_Band_A - _uplinkPathloss + ueLevelChange;

                        apLevelChange = Calibration.AP_Ref_Tx_Level_Band_A - Calibration.AP_Tx_Level_Band_A;
                        // Band A has no lower bound on downlink pathloss; it is used as set.
                        apRefLevel = Calibration.AP_Tx_Level_Band_A - _downlinkPathloss + apLevelChange;
                        

                    }
                    else
                    {
                        // Band B applies no lower bound to the uplink pathloss, unlike band A.
                        ueLevelChange = Calibration.UE_Ref_Tx_Level_Band_B - Calibration.UE_Tx_Level_Band_B;
                        ueRefLevel = Calibration.UE_Tx_Level_Band_B - _uplinkPathloss + ueLevelChange;

                        apLevelChange = Calibration.AP_Ref_Tx_Level_Band_B - Calibration.AP_Tx_Level_Band_B;
                        apRefLevel = Calibration.AP_Tx_Level_Band_B - _downlinkPathloss + apLevelChange;

                    }

                    // Output A ports reuse the AP cable losses already used for the matching input
                    // ports.
                    VR5Settings.OutputPorts.A1.CableLoss = cdp.AP_Cable_A;
                    // The A outputs carry the uplink derived level and the B outputs the downlink
                    // derived level, so each pathloss shapes the power on the opposite pair of
                    // ports.
                    VR5Settings.OutputPorts.A1.OutputPower = ueRefLevel;
                    VR5Settings.OutputPorts.A1.NoiseBandwidth = _noiseBW;
                    VR5Settings.OutputPorts.A1.ReceiverBandwidth = _recieverBW;
                    VR5Settings.OutputPorts.A1.CtoNRatio = _ctonRatio;
                    VR5Settings.OutputPorts.A1.NoiseEnabled = noiseEnable;

                    VR5Settings.OutputPorts.A2.CableLoss = cdp.AP_Cable_B;
                    VR5Settings.OutputPorts.A2.OutputPower = ueRefLevel;
                    VR5Settings.OutputPorts.A2.NoiseBandwidth = _noiseBW;
                    VR5Settings.OutputPorts.A2.ReceiverBandwidth = _recieverBW;
                    VR5Settings.OutputPorts.A2.CtoNRatio = _ctonRatio;
                    VR5Settings.OutputPorts.A2.NoiseEnabled = noiseEnable;

                    VR5Settings.OutputPorts.B1.CableLoss = cdp.UE_Cable_1 + cdpUE.UE_Cable_1;
                    // B outputs reuse the summed UE cable losses from the B inputs.
                    VR5Settings.OutputPorts.B1.OutputPower = apRefLevel;
                    VR5Settings.OutputPorts.B1.NoiseBandwidth = _noiseBW;
                    VR5Settings.OutputPorts.B1.ReceiverBandwidth = _recieverBW;
                    VR5Settings.OutputPorts.B1.CtoNRatio = _ctonRatio;
                    VR5Settings.OutputPorts.B1.NoiseEnabled = noiseEnable;

                    VR5Settings.OutputPorts.B2.CableLoss = cdp.UE_Cable_2 + cdpUE.UE_Cable_2;
                    VR5Settings.OutputPorts.B2.OutputPower = apRefLevel;
                    VR5Settings.OutputPorts.B2.NoiseBandwidth = _noiseBW;
                    VR5Settings.OutputPorts.B2.ReceiverBandwidth = _recieverBW;
                    VR5Settings.OutputPorts.B2.CtoNRatio = _ctonRatio;
                    VR5Settings.OutputPorts.B2.NoiseEnabled = noiseEnable;
                    
                                       
                    // configure output ports
                    apic.ConfigureOutputPort(VR5Settings.OutputPorts);
                    // Releases the hold set at the start so the queued configuration is carried
                    // out before the error query.
                    apic.CommandExecutionHold(false);
                    
                    // Check for errors
                    ResponseERRORinfo rb = apic.GetERROR();
                    // An error reported by the unit leaves res as Error, so Commit returns Error
                    // even though no exception was raised.
                    if (rb.HasError)
                    {
                        _errorDescription = rb.Message;
                        _error = true;
                        Debug.WriteDebug("VR5 ERR?: " + rb.Message);
                        // Clears the reported errors after logging them so the next commit's query
                        // starts empty.
                        apic.ClearErrorBuffer();
                    }
                    else
                    {
                        _errorDescription = "NO ERROR";
                        _error = false;
                        // The only path that yields Complete.
                        res = DevelopmentLibraryServices.DLSResultEnum.Complete;
                    }
                }
            }
                catch (Exception exc){
                    
                    // Any exception from connecting, configuring or calibration lookup lands here;
                    // the message is kept with an EXCEPTION prefix to tell it apart from errors
                    // the unit reports.
                    Debug.WriteException(exc, "ConfigurationPathloss - Commit()");
                    _errorDescription = "EXCEPTION: " + exc.Message;
                    _error = true;
                    res = DevelopmentLibraryServices.DLSResultEnum.Error;
                }

                // Returned after the connection is disposed.
                return res;
        }

        private void UpdateTopologyForAntennaCount(){
            // Maps the antenna count to a topology: 1 gives 2x1, any other count gives 2x2.
            if (_numberOfAntennas == 1)
            {
                _connSetup = ConnectionSetupModel.CS_2x1_BI_TDDe;
            }
            else
            {
                _connSetup = ConnectionSetupModel.CS_2X2_BI_TDDe;
            }
            // Keeps the shared VR5Settings in step with the static field so other code reading
            // VR5Settings sees the same setup.
            VR5Settings.ConnectionSetup = _connSetup;
        }
    
        #endregion
    }
}
