using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using eAirAccessInterfaces;
using eAirAccess;
using eAirAccess.API;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.Network
{
    /// <summary>
    /// The action step is a more flexible way of calling on CeAirAccessInstrument.InitiateForwardTrafficStart
    /// function. The user can configurae a server's forwarding information with the action step
    /// rather than through configuring the SIP message flow file.
    /// E.g. 1:  if the application under test HTTP library doesn't support proxy, then you can use this
    /// action step to do SIP message flow file traffic forwarding
    /// E.g. 2: this action step can be used together/independently with InitiateForwardTrafficStart with
    /// "impair" parameter. the user can use this action step to add a new set of server forwarding info during test run-time.
    /// Action step InitiateForwardTrafficAppending can be called after StartForwardTraffic or StartForwardTraffic+impair has been called.
    /// If no forwarding has been started, InitiateForwardTrafficAppending will not work.
    /// 
    /// Please note that this action step should only be used for the CoreConcert v2.3,  E2010L V5.3
    /// 
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true), Browsable(true), EditorBrowsable(EditorBrowsableState.Always), Serializable]
    public class InitiateForwardTrafficAppending : BaseActionStep
    {
        #region private variables
        /// <summary>
        /// Excluded from serialization, as in the other steps.
        /// </summary>
        [NonSerialized]
        internal Network NetworkRef;
        private string m_TargetAddress;
        private string m_TargetPort;
        private string m_Protocol;
        private string m_ForwardIPAddress;
        private string m_ForwardPort;
        /// <summary>
        /// Seed, the delays, the jitter and the rates are left out of InitializeVars and start at
        /// the type default of zero.
        /// </summary>
        private bool m_DelayEnabled;
        private double m_FrameErrorRate;
        private bool m_FrameErrorRateEnabled;
        private double m_FrameLossRate;
        private bool m_FrameLossRateEnabled;
        private bool m_JitterEnabled;
        private short m_MaxDelay;
        private short m_MaxJitter;
        private short m_MinDelay;
        private UInt16 m_Seed;
        /// <summary>
        /// These two flags decide whether Invoke sends anything at all; any property setter raises
        /// one of them.
        /// </summary>
        private bool m_ImpairConfig_IsDirty = false;
        private bool m_TrafficForwardCfg_IsDirty = false;
        #endregion private variables

        #region public properties

        /// <summary>
        /// For E2010L V5.3 and later.
        /// specify the protocol for forwarding traffic, currently can only be "UDP"
        /// don't need call commit().
        /// </summary>
        [CategoryAttribute("General")]
        public string Protocol
        {
            get { return m_Protocol; }
            // Every setter marks its group dirty even when the new value equals the old one.
            set { m_Protocol = value; m_TrafficForwardCfg_IsDirty = true; }
        }

        /// <summary>
        /// Specify the port number on the CoreConcert, to which the SIP message is sent.
        /// 2008.07.11 add
        /// </summary>
        [CategoryAttribute("General")]
        public string TargetPort
        {
            get { return m_TargetPort; }
            set { m_TargetPort = value; m_TrafficForwardCfg_IsDirty = true; }
        }

        /// <summary>
        /// Specify the IP address of the CoreConcert, to which the SIP message is sent.
        /// 2008.07.11 add
        /// </summary>
        [CategoryAttribute("General")]
        public string TargetAddress
        {
            get { return m_TargetAddress; }
            set { m_TargetAddress= value; m_TrafficForwardCfg_IsDirty = true; }
        }

        /// <summary>
        /// For E2010L V5.3 and later.
        /// specified the IP address where the traffic is to be forwarded
        /// </summary>
        [CategoryAttribute("General")]
        public string ForwardIPAddress
        {
            get { return m_ForwardIPAddress; }
            set { m_ForwardIPAddress = value; m_TrafficForwardCfg_IsDirty = true; }
        }

        /// <summary>
        /// For E2010L V5.3 and later.
        /// specify port number where the traffic is to be forwarded
        /// </summary>
        [CategoryAttribute("General")]
        public string ForwardPort
        {
            get { return m_ForwardPort; }
            set { m_ForwardPort = value; m_TrafficForwardCfg_IsDirty = true; }
        }

        /// <summary>
        /// For E2010L V5.3 and later.
        /// Configure seed to create the pseudo-random number.
        /// </summary>
        [CategoryAttribute("Impair")]
        [Description ("Configure seed to create the pseudo-random number")]
        public UInt16 Seed
        {
	        get { return m_Seed; } 
	        set { m_Seed = value; m_ImpairConfig_IsDirty = true; }
        }

        /// <summary>
        /// For E2010L V5.3 and later.
        /// Enable/Disable the configuration of max packet jitter time range.
        /// </summary>
        [CategoryAttribute("Impair-Jitter")]
        [Description ("Enable/Disable the configuration of max packet jitter time range .")]
        public bool JitterCfgEnabled
        {
            get { return m_JitterEnabled; }
            set { m_JitterEnabled = value; m_ImpairConfig_IsDirty = true; }
        }

        /// <summary>
        /// For E2010L V5.3 and later.
        /// Configure packet max jitter time range.
        /// </summary>
        [Description ("Configure packet max jitter time range.")]
        [CategoryAttribute("Impair-Jitter")]
        public short MaxPktJitterTime
        {
            get { return m_MaxJitter; }
            set { m_MaxJitter = value; m_ImpairConfig_IsDirty = true; }
        }

        /// <summary>
        /// For E2010L V5.3 and later.
        /// Enable/Disable the configuration of max/min packet Delay time.
        /// </summary>
        [CategoryAttribute("Impair-Delay")]
        [Description ("Enable/Disable the configuration of max/min packet Delay time.")]
        public bool DelayCfgEnabled
        {
            get { return m_DelayEnabled;; }
            set { m_DelayEnabled = value; m_ImpairConfig_IsDirty = true; }
        }

        /// <summary>
        /// For E2010L V5.3 and later.
        /// Configure max packet Delay time.
        /// </summary>
        [CategoryAttribute("Impair-Delay")]
        [Description ("Configure max packet Delay time.")]
        public short MaxPktDelay
        {
            get { return m_MaxDelay;; }
            set { m_MaxDelay = value; m_ImpairConfig_IsDirty = true; }
        }

        /// <summary>
        /// For E2010L V5.3 and later.
        /// Configure min packet Delay time.
        /// </summary>
        [Description ("Configure min packet Delay time.")]
        [CategoryAttribute("Impair-Delay")]
        public short MinPktDelay
        {
            get { return m_MinDelay;; }
            set { m_MinDelay = value; m_ImpairConfig_IsDirty = true; }
        }

        /// <summary>
        /// For E2010L V5.3 and later.
        /// Enable/Disable the configuration of frame loss rate.
        /// </summary>
        [Description ("Enable/Disable the configuration of frame loss rate.")]
        [CategoryAttribute("Impair-FrameLossRate")]
        public bool FrameLossRateCfgEnabled
        {
            get { return m_FrameLossRateEnabled; }
            set { m_FrameLossRateEnabled = value; m_ImpairConfig_IsDirty = true; }
        }
        
        /// <summary>
        /// For E2010L V5.3 and later.
        /// Configure frame loss rate range.
        /// </summary>
        [CategoryAttribute("Impair-FrameLossRate")]
        [Description ("Configure frame loss rate range.")]
        public double FrameLossRate
        {
            get { return m_FrameLossRate; }
            set { m_FrameLossRate = value; m_ImpairConfig_IsDirty = true; }
        }

        /// <summary>
        /// For E2010L V5.3 and later.
        /// Enable/Disable the configuration of frame error rate.
        /// </summary>
        [CategoryAttribute("Impair-FrameError")]
        [Description ("Enable/Disable the configuration of frame loss rate.")]
        public bool FrameErrorRateCfgEnabled
        {
            get { return m_FrameErrorRateEnabled; }
            set { m_FrameErrorRateEnabled = value; m_ImpairConfig_IsDirty = true; }
        }

        /// <summary>
        /// For E2010L V5.3 and later.
        /// Configure frame error rate range.
        /// </summary>
        [CategoryAttribute("Impair-FrameError")]
        [Description ("Configure frame error rate range.")]
        public double FrameErrorRate
        {
            get { return m_FrameErrorRate; }
            set { m_FrameErrorRate = value; m_ImpairConfig_IsDirty = true; }
        }
        #endregion public properties
        #region underscore protected functions
        /// <summary>
        /// Initialize the class memeber with default values
        /// </summary>
        protected override void InitializeVars()
        {
            m_TargetAddress = "";
            m_TargetPort ="";
            m_Protocol = "";
            m_ForwardIPAddress = "";
            // The property is used here instead of the field, which raises the forward flag; the
            // reset just below clears it again.
            ForwardPort = "";
            m_JitterEnabled = false;
            m_DelayEnabled = false;
            m_FrameLossRateEnabled = false;
            m_FrameErrorRateEnabled = false;

            // Cleared last so the defaults set above do not count as user changes.
            m_ImpairConfig_IsDirty = false;
            m_TrafficForwardCfg_IsDirty = false;
        }
        #endregion undersoce protected functions

        #region public functions
        /// <summary>
        /// InitiateForwardTrafficAppending action step class constructor
        /// using the default value unless user modify the value
        /// </summary>
        public InitiateForwardTrafficAppending(Network instance) 
        {
            NetworkRef = instance;
      
            InitializeVars();
        }

        /// <summary>
        /// 2008.07.11 add, used to invoke the corresponding API to finish the action.
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum result = DLSResultEnum.DLS_ERROR;
            try
            {
                eAirAccessAPI eAA = ((DevelopmentLibraryServices.Instruments.CeAirAccess)NetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                // The trace is written even when nothing is sent because no property changed.
                DLSMain.InstrumentAPITrace("eAA.Network.IMSService[0].AddForwardServer");

                // Either group being dirty resends the full server and impairment set; if nothing
                // changed since the last call, Invoke only returns success.
                if ((m_TrafficForwardCfg_IsDirty == true) || (m_ImpairConfig_IsDirty == true))
                {
                    // The impairment object is always built and sent, even when every impairment
                    // is disabled.
                    CImpairConfig imp = this.ImpariConfigConvertion(this);
                    // Always the first IMS service, whatever IMS object owns this step.
                    eAA.Network.IMSService[0].AddForwardServer(m_TargetAddress, m_TargetPort, 
                        m_Protocol, m_ForwardIPAddress, m_ForwardPort, imp);
                    // The flags are cleared only after the call, so if AddForwardServer throws, a
                    // retry without changing a property sends the server again.
                    m_TrafficForwardCfg_IsDirty = false;
	                m_ImpairConfig_IsDirty = false;
                }

                result = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception theEx)
            {
                throw new DLSException(theEx);
            }
            return result;
        }
        #endregion public functions
    
        #region internal functions
        /// <summary>
        /// Reads through the public properties of the given instance rather than this instance's
        /// fields, copying each value one for one.
        /// </summary>
        internal CImpairConfig ImpariConfigConvertion(InitiateForwardTrafficAppending forwardTraffic)
        {
            CImpairConfig impairConfig = new CImpairConfig()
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
            return impairConfig;
        }
        #endregion internal functions
    }
}
