using System;
using DevelopmentLibraryServices.SS;

namespace DevelopmentLibraryServices.SS.LTE.eNodeB
{
    /// <summary>
    /// Provides Configuration for the UL power control
    /// </summary>
    [Serializable]
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class ULPowerControl : BaseConfigurationStep
    {

        /// <summary>
        /// UL Power Control Mode
        /// </summary>
        public enum ULPowerControlModeEnum
        {
            ULPowerControlMode_None = 0,
            ULPowerControlMode_Auto
        }

        /// <summary>
        /// UL Power Control Channel Type
        /// </summary>
        public enum ULPowerControlChannelTypeEnum
        {
            ULPowerControlChannel_pUSCH = 0,
            ULPowerControlChannel_pUCCH
        }

        ///<summary>
        ///<exclude/>
        ///</summary>
        [NonSerialized]
        internal PHY PHYRef = null;
        private ULPowerControl.ULPowerControlModeEnum m_PowerControlmode;
        private bool m_PowerControlMode_IsDirty;
        private ULPowerControl.ULPowerControlChannelTypeEnum m_ChannelType;
        private double m_ULPower;
        private bool m_AutoPowerControl_IsDirty;
        private bool m_AGCEnabled;
        private bool m_AGCEnabled_IsDirty;

        #region Properties
        /// <summary>
        /// UL Power Channel Type: PUSCH or PUCCH
        /// </summary>
        public ULPowerControl.ULPowerControlChannelTypeEnum ChannelType
        {
            get { return this.m_ChannelType; }
            set { this.m_ChannelType = value; this.m_AutoPowerControl_IsDirty = true; }
        }

        /// <summary>
        /// UL Target Power
        /// </summary>
        public double ULTargetPower
        {
            get { return this.m_ULPower; }
            set { this.m_ULPower = value; this.m_AutoPowerControl_IsDirty = true; }
        }

        /// <summary>
        /// UL Power Mode to be set in the eNodeB
        /// </summary>
        public ULPowerControl.ULPowerControlModeEnum PowerControlMode
        {
            get{return this.m_PowerControlmode;}
            set{this.m_PowerControlmode = value;this.m_PowerControlMode_IsDirty = true;}
        }

        /// <summary>
        /// Flag to enable or disable external AGC
        /// </summary>
        public bool AGCEnabled
        {
            get { return m_AGCEnabled; }
            set { m_AGCEnabled = value; m_AGCEnabled_IsDirty = true; }
        }
        #endregion

        /// <summary>
        /// Constructor accepting PHY as instance
        /// </summary>
        /// <param name="instance"></param>
        public ULPowerControl(PHY instance)
        {
            PHYRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Initial the members of the ULPowerControl Object
        /// </summary>
        protected override void InitializeVars()
        {
            m_ULPower = 10;
            m_PowerControlmode = ULPowerControlModeEnum.ULPowerControlMode_Auto;
            m_ChannelType = ULPowerControlChannelTypeEnum.ULPowerControlChannel_pUSCH;
            m_AGCEnabled = true;
            // Every flag starts dirty, so the first Commit pushes all defaults to the instrument
            // even if no property was set.
            SetDirtyBits(true);
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_PowerControlMode_IsDirty = DirtyBitState;  
            m_AutoPowerControl_IsDirty = DirtyBitState;
            m_AGCEnabled_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// Will Invoke sending parameter down to device.
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum lResult = DLSResultEnum.DLS_ERROR;
            eAirAccess.API.eAirAccessAPI m_eAirAccessAPI = ((Instruments.CeAirAccess)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

            // The order is AGC, then mode, then the automatic control settings; mode and AGC are
            // applied before the target power.
            if (m_AGCEnabled_IsDirty)
            {
                // The flag is cleared before the call, so a failed write is not retried.
                m_AGCEnabled_IsDirty = false;
                DLSMain.InstrumentAPITrace("Set::eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].AGCEnabled" , this.m_AGCEnabled);
                m_eAirAccessAPI.LTE.eNodeB[this.PHYRef.eNodeBRef.eNodeBIndex].AGCEnabled = m_AGCEnabled; 
            }

            if (this.m_PowerControlMode_IsDirty)
            {
                this.m_PowerControlMode_IsDirty = false;
                DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].ConfigureULPowerControlMode", this.m_PowerControlmode);
                m_eAirAccessAPI.LTE.eNodeB[this.PHYRef.eNodeBRef.eNodeBIndex].ConfigureULPowerControlMode(this.m_PowerControlmode);
            }               

            if (this.m_AutoPowerControl_IsDirty)
            {
                this.m_AutoPowerControl_IsDirty = false;
                DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].ConfigureAutomaticULPowerControl", this.m_ChannelType, this.m_ULPower);
                // ChannelType and ULTargetPower share one dirty flag because the instrument takes
                // both in a single call, so changing either one resends both.
                m_eAirAccessAPI.LTE.eNodeB[this.PHYRef.eNodeBRef.eNodeBIndex].ConfigureAutomaticULPowerControl(this.m_ChannelType, this.m_ULPower); ;
            }

            // There is no try/catch here, so instrument exceptions reach the caller unwrapped and
            // DLS_ERROR is never returned.
            lResult = DLSResultEnum.DLS_SUCCESS;

            return lResult;
        }

        /// <summary>
        /// Configures eNodeB automatic UL power control
        /// </summary>
        /// <param name="PowerControlMode">The automatic UL power control Mode</param>
        /// <param name="ChannelType">Channel type either PUCCH or PUSCh</param>
        /// <param name="ULTargetPower">UL target power. Range is [-120:23]. No-Default</param>
        public DLSResultEnum Commit(ULPowerControlModeEnum PowerControlMode, ULPowerControlChannelTypeEnum ChannelType, double ULTargetPower)
        {            
            // Mode is set before channel and power, but all values are only stored here, and
            // Commit fixes the order in which they are sent.
            this.PowerControlMode = PowerControlMode;
            this.ChannelType = ChannelType;
            this.ULTargetPower = ULTargetPower;
            return Commit();
        }

        /// <summary>
        /// Configures eNodeB UL power control
        /// </summary>
        /// <param name="AGCEnabled">Flag to enable or disable external AGC</param>
        /// <param name="PowerControlMode">The automatic UL power control Mode</param>
        /// <param name="ChannelType">Channel type either PUCCH or PUSCh</param>
        /// <param name="ULTargetPower">UL target power. Range is [-120:23]. No-Default</param>
        public DLSResultEnum Commit(bool AGCEnabled, ULPowerControlModeEnum PowerControlMode, ULPowerControlChannelTypeEnum ChannelType, double ULTargetPower)
        {          
            // AGC is marked dirty here, so this overload also resends the AGC state.
            this.AGCEnabled = AGCEnabled;
            this.PowerControlMode = PowerControlMode;
            this.ChannelType = ChannelType;
            this.ULTargetPower = ULTargetPower;
            return Commit();
        }

        /// <summary>
        /// Set eNodeB UL power control
        /// </summary>
        /// <param name="AGCEnabled">Flag to enable or disable external AGC</param>
        public DLSResultEnum Commit(bool AGCEnabled)
        {
            // Only AGC is marked dirty, unless earlier changes are still pending, in which case
            // those are sent too.
            this.AGCEnabled = AGCEnabled;
            return Commit();
        }
    }

    /// <summary>
    /// Provides public Configuration for the UL power control
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.ComponentModel.Browsable(true)]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class ConfigureULPowerControl : ULPowerControl
    {
        /// <summary>
        /// Constructor for ConfigureULPowerControl class.
        /// </summary>
        public ConfigureULPowerControl(PHY instance)
            : base(instance)
        {
            PHYRef = instance;
        }
    }
}
