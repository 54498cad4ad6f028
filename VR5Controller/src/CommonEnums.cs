namespace VR5Controller
{
    /// <summary>
    /// Enumeration containing possible wlan emulation play states
    /// </summary>
    public enum EmulPlayState { STOPPED = 0, PAUSED = 1, PLAYING = 2 };

    /// <summary>
    /// Enumeration containing possible input measurement trigger modes
    /// </summary>
    public enum InputMeasTrigMode { Absolute = 0, Relative =1};

    /// <summary>
    /// Enumeration containing possible input measurement methods
    /// </summary>
    public enum InputMeasType { Triggered = 0, Continuous = 1 };

    /// <summary>
    /// Tx/Rx mode that specify if and where the inteferer must be added
    /// </summary>
    public enum InterfererModes { None = 0, CtoN = 1 };

    /// <summary>
    /// GenericRx and GenericTx Port Types
    /// </summary>
    public enum Port { A1 = 0, A2 = 1, B1 = 2, B2 = 3 };

    /// <summary>
    /// VR5 propagation channel bypass mode
    /// </summary>
    public enum PropBypassMode { Fade_Both_Directions = 0, Bypass_AB_Direction = 1, Bypass_BA_Direction = 2, Bypass_Both_Directions= 3};

    /// <summary>
    /// VR5 propagation channel bypass type
    /// </summary>
    public enum PropBypassType { SISO = 0, BUTLER = 1 };

    /// <summary>
    /// Connection setup model
    /// </summary>
    public enum ConnectionSetupModel
    {
        /// <summary>
        /// Normal 2x2 1to1  connection  The opened mux ports are connected as follows: 
        /// A1 -> B1
        /// A2 -> B2  
        /// </summary>
        CS_2X2_BI_TDDe,
        /// <summary>
        /// Normal 2x1 1to1 connection  The opened mux ports are connected as follows: 
        /// A1 -> B1
        /// </summary>
        CS_2x1_BI_TDDe
    }

    /// <summary>
    /// Default source signal bandwidth
    /// </summary>
    public enum SourceSignalBW { _20MHz, _40MHz, _80MHz, _NONE }


}
