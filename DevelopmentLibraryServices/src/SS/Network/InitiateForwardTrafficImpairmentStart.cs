using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.Network
{
    /// <summary>
    /// To initiate Forward Traffic with Impairment on a network emulator.
    /// </summary>
    [Browsable(true)]
    [Serializable()]
    [ComVisibleAttribute(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsableAttribute(EditorBrowsableState.Always)]
    public class InitiateForwardTrafficImpairmentStart : BaseActionStep
    {
        #region Private Variables Area...
        [NonSerialized]
        internal Network NetworkRef;

        /// <summary>
        ///To specify the IPAddress of MT traffic data to be forwarded by system simulator.
        /// </summary>
        private string m_TargetAddress;
        /// <summary>
        ///To specify the port number of MT traffic data to be forwarded by system simulator.
        /// </summary>
        private string m_TargetPort;        
        /// <summary>
        ///To specify the Protocol of MT traffic data to be forwarded by system simulator. e.g. UDP
        /// </summary>
        private string m_Protocol;
        /// <summary>
        ///To specify the IPAddress of the target which will receives the traffic data being forwarded.
        /// </summary>
        private string m_ForwardIPAddress;         
        /// <summary>
        ///To specify the port number of the target which will receives the traffic data being forwarded. 
        /// </summary>
        private string m_ForwardPort;
               

        /// <summary>
        /// Enable to configure packet Delay time.
        /// </summary>
        private bool m_DelayEnabled;       
        /// <summary>
        /// The rate of Packet Error to be added by system simulator. The Range is 0.0-1.
        /// </summary>
        private double m_FrameErrorRate;
        /// <summary>
        /// Enable to configure frame error rate.
        /// </summary>
        private bool m_FrameErrorRateEnabled;
        /// <summary>
        /// The rate of Packet Loss to be added by system simulator. The Range is 0.0-1.
        /// </summary>
        private double m_FrameLossRate;
        /// <summary>
        ///Enable to configure packet Loss rate.
        /// </summary>
        private bool m_FrameLossRateEnabled;
        /// <summary>
        ///Enable to configure packet jitter time.
        /// </summary>
        private bool m_JitterEnabled;
        /// <summary>
        ///The Maximum time to be added to a packet. The unit is millisecond(ms). 
        /// </summary>
        private short m_MaxDelay; 
        /// <summary>
        /// The Maximum time of packet jitter to be added by system simulator.The unit is millisecond(ms).
        /// </summary>
        private short m_MaxJitter;
        /// <summary>
        ///The Minimum time to be added to a packet. The unit is millisecond(ms).
        /// </summary>
        private short m_MinDelay; 
        /// <summary>
        ///The initial value of the pseudo-random number used for decision of Packet Loss.
        /// </summary>
        private ushort m_Seed;

        /// <summary>
        /// Dirty flags record whether any setting changed since the last successful send; Invoke
        /// only contacts the emulator when one of them is set.
        /// </summary>
        private bool m_ImpairConfig_IsDirty = false;
        private bool m_TrafficForwardCfg_IsDirty = false;
        #endregion

        #region Public Properties Area..
        /// <summary>
        ///To specify the Protocol of MT traffic data to be forwarded by system simulator. Valid value as UDP/TCP.
        /// </summary>
        [CategoryAttribute("General")]
        public string Protocol
        {
            get { return m_Protocol; }
            set
            {
                this.m_Protocol = value;
                this.m_TrafficForwardCfg_IsDirty = true;
            }
        }
        /// <summary>
        ///To specify the port number of MT traffic data to be forwarded by system simulator.
        /// </summary>
        [CategoryAttribute("General")]
        public string TargetPort
        {
            get { return m_TargetPort; }
            set
            {
                this.m_TargetPort = value;
                this.m_TrafficForwardCfg_IsDirty = true;
            }
        }
        /// <summary>
        ///To specify the IPAddress of MT traffic data to be forwarded by system simulator.
        /// </summary>
        [CategoryAttribute("General")]
        public string TargetAddress
        {
            get { return m_TargetAddress; }
            set
            {
                this.m_TargetAddress = value;
                this.m_TrafficForwardCfg_IsDirty = true;
            }
        }
        /// <summary>
        ///To specify the IPAddress of the target which will receives the traffic data being forwarded.
        /// </summary>
        [CategoryAttribute("General")]
        public string ForwardIPAddress
        {
            get { return m_ForwardIPAddress; }
            set
            {
                this.m_ForwardIPAddress = value;
                this.m_TrafficForwardCfg_IsDirty = true;
            }
        }
        /// <summary>
        ///To specify the port number of the target which will receives the traffic data being forwarded.
        /// </summary>
        [CategoryAttribute("General")]
        public string ForwardPort
        {
            get { return m_ForwardPort; }
            set
            {
                this.m_ForwardPort = value;
                this.m_TrafficForwardCfg_IsDirty = true;
            }
        }
        /// <summary>
        ///The initial value of the pseudo-random number used for decision of Packet Loss.The default value is 0.
        /// </summary>
        [CategoryAttribute("Impair")]
        [DescriptionAttribute("Configure seed to create the pseudo-random number")]
        public ushort Seed
        {
            get { return m_Seed; }
            set 
            {
                this.m_Seed = value; 
                this.m_ImpairConfig_IsDirty = true; 
            }
        }
        /// <summary>
        /// Enable/Disable the configuration of max packet jitter time range .
        /// </summary>
        [CategoryAttribute("Impair-Jitter")]
        [DescriptionAttribute("Enable/Disable the configuration of max packet jitter time range .")]
        public bool JitterCfgEnabled
        {
            get { return m_JitterEnabled; }
            set 
            {
                this.m_JitterEnabled = value; 
                this.m_ImpairConfig_IsDirty = true;
            }
        }
        /// <summary>
        ///The Maximum time of packet jitter to be added by system simulator.The unit is millisecond(ms).The default value is 0.
        /// </summary>
        [CategoryAttribute("Impair-Jitter")]
        [DescriptionAttribute("Configure packet max jitter time range.")]
        public short MaxPktJitterTime
        {
            get { return m_MaxJitter; }
            set 
            {
                this.m_MaxJitter = value; 
                this.m_ImpairConfig_IsDirty = true;
            }
        }
        /// <summary>
        /// Enable/Disable the configuration of max/min packet Delay time.
        /// </summary>
        [CategoryAttribute("Impair-Delay")]
        [DescriptionAttribute("Enable/Disable the configuration of max/min packet Delay time.")]
        public bool DelayCfgEnabled
        {
            get { return m_DelayEnabled; }
            set
            {
                this.m_DelayEnabled = value;
                this.m_ImpairConfig_IsDirty = true;
            }
        }
        /// <summary>
        ///The Maximum time to be added to a packet. The unit is millisecond(ms).The default value is 0.
        /// </summary>
        [CategoryAttribute("Impair-Delay")]
        [DescriptionAttribute("Configure max packet Delay time.")]
        public short MaxPktDelay
        {
            get { return m_MaxDelay; }
            set 
            {
                this.m_MaxDelay = value;
                this.m_ImpairConfig_IsDirty = true;
            }
        }
        /// <summary>
        ///The Minimum time to be added to a packet. The unit is millisecond(ms).The default value is 0.
        /// </summary>
        [CategoryAttribute("Impair-Delay")]
        [DescriptionAttribute("Configure min packet Delay time.")]
        public short MinPktDelay
        {
            get { return m_MinDelay; }
            set 
            {
                this.m_MinDelay = value;
                this.m_ImpairConfig_IsDirty = true;
            }
        }
        /// <summary>
        /// Enable/Disable the configuration of frame loss rate.
        /// </summary>
        [CategoryAttribute("Impair-FrameLossRate")]
        [DescriptionAttribute("Enable/Disable the configuration of frame loss rate.")]
        public bool FrameLossRateCfgEnabled
        {
            get { return m_FrameLossRateEnabled; }
            set
            {
                this.m_FrameLossRateEnabled = value;
                this.m_ImpairConfig_IsDirty = true;
            }
        }
        /// <summary>
        ///The rate of Packet Loss to be added by system simulator. The Range is 0.0-1.The default value is 0.
        /// </summary>
        [CategoryAttribute("Impair-FrameLossRate")]
        [DescriptionAttribute("Configure frame loss rate range.")]
        public double FrameLossRate
        {
            get { return m_FrameLossRate; }
            set 
            {
                this.m_FrameLossRate = value;                
                this.m_ImpairConfig_IsDirty = true;
            }
        }
        /// <summary>
        /// Enable/Disable the configuration of frame error rate.
        /// </summary>
        [CategoryAttribute("Impair-FrameError")]
        [DescriptionAttribute("Enable/Disable the configuration of frame loss rate.")]
        public bool FrameErrorRateCfgEnabled
        {
            get { return m_FrameErrorRateEnabled; }
            set
            {
                this.m_FrameErrorRateEnabled = value;
                this.m_ImpairConfig_IsDirty = true;
            }
        }
        /// <summary>
        ///The rate of Packet Error to be added by system simulator. The Range is 0.0-1.The default value is 0.
        /// </summary>
        [CategoryAttribute("Impair-FrameError")]
        [DescriptionAttribute("Configure frame error rate range.")]
        public double FrameErrorRate
        {
            get { return m_FrameErrorRate; }
            set
            {
                this.m_FrameErrorRate = value;
                this.m_ImpairConfig_IsDirty = true;
            }
        }
        #endregion

        #region Constructors Area...
        /// <summary>
        /// This function will initialize Default value to the Parameters.
        /// </summary>
        protected override void InitializeVars()
        {
            // Empty strings rather than null are the unset state for the addresses, ports and
            // protocol.
            this.m_TargetAddress = "";
            this.m_TargetPort = "";
            this.m_Protocol = "";
            this.m_ForwardIPAddress = "";
            // Goes through the property setter, which raises the forwarding dirty flag; the flags
            // are cleared again below, so the order of these lines matters.
            this.ForwardPort = "";
            this.m_JitterEnabled = false;
            this.m_DelayEnabled = false;
            this.m_FrameLossRateEnabled = false;
            this.m_FrameErrorRateEnabled = false;
            // Both flags end cleared, so a freshly built step sends nothing on Invoke until some
            // property is assigned.
            this.m_ImpairConfig_IsDirty = false;
            this.m_TrafficForwardCfg_IsDirty = false;
        }
        /// <summary>
        /// Initializes a new instance of InitiateForwardTrafficImpairmentStart class with parameters.
        /// </summary>
        /// <param name="instance">Sets the Network Emulator instance for this call.</param>
        public InitiateForwardTrafficImpairmentStart(Network instance)
        {
            this.NetworkRef = instance;
            InitializeVars();
        }
        #endregion

        #region Public Methods Area..
        /// <summary>
        /// To Start forwarding traffic with the configured impairment.
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            // Starts as error and becomes success only once the try block completes; every
            // exception is rethrown wrapped in DLSException, so the error value itself is never
            // returned.
            DLSResultEnum dlsResult = DLSResultEnum.DLS_ERROR;
            try
            {
                // Looks up the network emulator registered on the selected platform; the cast
                // fails if another instrument type sits under that key.
                CeAirAccess instance = (CeAirAccess)NetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccess.API.eAirAccessAPI eAA = instance.m_eAAObj;

                DLSMain.InstrumentAPITrace("eAA.Network.IMSService[0].InitiateForwardTrafficStart");

                // Skips the call when nothing changed, so invoking twice with the same settings
                // starts forwarding only once.
                if (this.m_ImpairConfig_IsDirty || this.m_TrafficForwardCfg_IsDirty)
                {
                    // The impairment is built in full every time, whichever group of settings
                    // changed; enable flags decide which values the emulator applies.
                    eAirAccessInterfaces.CImpairConfig impair = this.ImpariConfigConvertion(this);
                    // Target and forward ports go out as the raw strings set by the caller, with
                    // no parsing or range check here.
                    eAA.Network.IMSService[0].StartForwardTraffic(this.m_TargetAddress, this.m_TargetPort, this.m_Protocol, this.m_ForwardIPAddress, this.m_ForwardPort, impair);
                    // Flags are cleared only after the call, so if StartForwardTraffic throws, the
                    // next Invoke with unchanged settings retries it.
                    this.m_ImpairConfig_IsDirty = false;
                    this.m_TrafficForwardCfg_IsDirty = false;
                }

                dlsResult = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            { throw new DLSException(e); }

            return dlsResult;
        }
        #endregion Public Methods Area
        /// <summary>
        /// Copies the impairment properties of the given step, which need not be this one, into the
        /// emulator's configuration object one to one.
        /// </summary>
        internal eAirAccessInterfaces.CImpairConfig ImpariConfigConvertion(InitiateForwardTrafficImpairmentStart forwardTraffic) {
            eAirAccessInterfaces.CImpairConfig impair = new eAirAccessInterfaces.CImpairConfig()
            {
                DelayEnabled = forwardTraffic.DelayCfgEnabled,
                FrameErrorRate = forwardTraffic.FrameErrorRate,
                FrameErrorRateEnabled = forwardTraffic.FrameErrorRateCfgEnabled,
                FrameLossRate = forwardTraffic.FrameLossRate,
                FrameLossRateEnabled = forwardTraffic.FrameLossRateCfgEnabled,
                JitterEnabled = forwardTraffic.JitterCfgEnabled,
                MaxDelay = forwardTraffic.MaxPktDelay,
                MaxJitter = forwardTraffic.MaxPktJitterTime,
                MinDelay = forwardTraffic.MinPktDelay,
                Seed = forwardTraffic.Seed
            };
            return impair;
        }
    }
}
