/*
 * Holds the channel-emulator configuration step: sixteen Channel objects, SR5500-only measurement
 * settings and VR5-only connection settings. SR5500 trigger level and measurement mode are cached
 * by their setters with dirty flags and reach the hardware only in Commit, which sends them to the
 * unit of each SR5500 channel and then commits every channel in turn. VR5 settings take effect at
 * once: assigning VR5ConnectionSetup pushes the setup to the platform's VR5 instrument when its
 * connection is open, then rewrites RF mapping and MIMO configuration on channels 8 to 15.
 * VR5Autoset is not cached and is read from and written to the instrument directly. Every
 * instrument lookup goes through DLSRef's selected platform, so DLSRef has to be set before any of
 * these paths run.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Xml.Serialization;

using DevelopmentLibraryServices.SS.ChannelEmulator.Channel;

namespace DevelopmentLibraryServices.SS.ChannelEmulator
{ 
    /// <summary>
    /// AutoDual exposes the class and its public members to COM clients through a dual interface;
    /// Serializable lets the whole step, including the channel array, be serialized with it.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [Serializable]
    public class ChannelEmulator : BaseConfigurationStep
    {
        /// <summary>
        /// Default SR5500 trigger level; InitializeVars writes the same value again, so the two
        /// places have to agree.
        /// </summary>
        private double m_dTriggerLevel = -30.0;
        /// <summary>
        /// Raised only by the TriggerLevel setter and lowered by Commit or SetDirtyBits; while it
        /// is false, Commit sends no trigger level.
        /// </summary>
        private bool m_bTriggerLevel_IsDirty = false;
        
        /// <summary>
        /// Converted by integer value into SR5500ChannelEmulator.MeasurementModeType in
        /// SR5500_SetMeasurementMode_Wrapper, so Continuous (0) and Triggered (1) must keep the
        /// same order as that enum.
        /// </summary>
        public enum MeasModeEnum
        {
		    Continuous,
		    Triggered
	    }
 
        private MeasModeEnum m_eMeasMode = MeasModeEnum.Continuous;
        /// <summary>
        /// Same role as the trigger-level flag, but for the measurement mode.
        /// </summary>
        private bool m_bMeasMode_IsDirty = false;
         
        /// <summary>
        /// Not serialized, so a deserialized instance has a null DLSRef until it is set again; the
        /// VR5 properties and the SR5500 wrappers all dereference it.
        /// </summary>
        [NonSerialized]
        internal DLSMain DLSRef;
         
        /// <summary>
        /// Fixes the size of the channel array; the VR5 methods below address indexes 8 to 15,
        /// which only exist because this is 16.
        /// </summary>
        public const int MAX_CHANNELS_SUPPORTED = 16;
        /// <summary>
        /// Filled once in the constructor and never replaced; the Channel property returns this
        /// same array, so callers change channels in place.
        /// </summary>
        private Channel.Channel[] m_Channel;

        /* Instrument Type */
        private Channel.Channel.CEInstrumentType m_InstrumentType = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.CEInstrumentType.SR5500_CHANNEL_EMULATOR;
        /// <summary>
        /// Upper bound of the Commit loop; InitializeVars sets it to MAX_CHANNELS_SUPPORTED, so
        /// every channel is committed.
        /// </summary>
        private int m_ChannelCount;

        /* VR5 Connection Setup */
        internal DevelopmentLibraryServices.Instruments.VR5ChannelEmulator.VR5ConnectionSetupEnum m_VR5ConnectionSetup;
        /// <summary>
        /// Passed to SetVR5ConnectionSetup as the delay argument; it is read only when
        /// VR5ConnectionSetup is assigned, so it must be set before that.
        /// </summary>
        private int m_DelayByConnSetup = 0;
        /// <summary>
        /// Passed as the maximum-delay argument of SetVR5ConnectionSetup, under the same ordering
        /// rule as the field above.
        /// </summary>
        private int m_DelayForConnSetup = 60;

        /// <summary>
        /// Points to the same object as m_InitEnablePlayState after construction, seen through its
        /// EnablePlayState type.
        /// </summary>
        internal EnablePlayState m_EnablePlayState;

        /// <summary>
        /// Created in the constructor with DLSRef and exposed read-only through
        /// InitiateEnablePlayState.
        /// </summary>
        internal InitiateEnablePlayState m_InitEnablePlayState;

        /// <summary>
        /// Browsable(false) hides the array from property grids; there is no setter, so the caller
        /// cannot swap the array but can change each element.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [FixedSize(MAX_CHANNELS_SUPPORTED)]
        [Element(1)]
        public Channel.Channel[] Channel
        {
            // Returns the live array, not a copy.
            get { return m_Channel; }
        }
        
        /// <summary>
        /// Kept out of COM, XML serialization, IntelliSense and data-contract serialization; the
        /// same object stays reachable through InitiateEnablePlayState.
        /// </summary>
        [ComVisibleAttribute(false),XmlIgnore,EditorBrowsable(EditorBrowsableState.Never),System.Runtime.Serialization.IgnoreDataMember]
        public EnablePlayState EnablePlayState
        {
            get { return m_EnablePlayState; }
        }
        
        public InitiateEnablePlayState InitiateEnablePlayState
        {
            get { return m_InitEnablePlayState; }    
        }

        /// <summary>
        /// Read-only; it can be changed only through InitializeVars.
        /// </summary>
        public int ChannelCount
        {
            get { return m_ChannelCount; }
        }

        /* SR5500 parameters */
        #region SR5500_ONLY_PARMS
        [Category("SR5500 Only")]
        public double TriggerLevel
        {
            get { return m_dTriggerLevel; }
            // Only caches the value and marks it dirty; nothing reaches the instrument until
            // Commit.
            set 
            {
                m_dTriggerLevel = value;
                m_bTriggerLevel_IsDirty = true;
            }
        }
        [Category("SR5500 Only")]
        public MeasModeEnum MeasMode
        {
            get { return m_eMeasMode; }
            // Same deferred pattern as TriggerLevel: Commit sends the mode to each SR5500 unit.
            set 
            {
                m_eMeasMode = value;
                m_bMeasMode_IsDirty = true;
            }
        }
        #endregion

        /* VR5  connection setup */
        #region VR5_ONLY_PARMS
        [Category("VR5 Only")]
        [Description("Sets/Gets the delay before connection setup configuration of VR5")]
        public int Delay_by_ConnSetup
        {
            get { return m_DelayByConnSetup; }
            // No range check is made; the value goes straight to the instrument call in the
            // VR5ConnectionSetup setter.
            set { m_DelayByConnSetup = value; }
        }
        [Category("VR5 Only")]
        [Description("Sets/Gets the maximum delay for connection setup configuration of VR5")]
        public int Timeout_for_ConnSetup
        {
            get { return m_DelayForConnSetup; }
            set { m_DelayForConnSetup = value; }
        }
        [Category("VR5 Only")]
        [Description("Set/get VR5  MIMO and SISO configurations")]
        public DevelopmentLibraryServices.Instruments.VR5ChannelEmulator.VR5ConnectionSetupEnum VR5ConnectionSetup
        {
            get { return m_VR5ConnectionSetup; }
            // The value is stored first because UpdateVR5RFMapping and
            // SetVR5ChannelMIMOConfigurations read it back through the getter. If the VR5
            // instrument is missing or its connection is closed, the value stays cached, a trace
            // is logged and nothing is sent, with no exception.
            set
            {
                m_VR5ConnectionSetup = value;
                // The instrument is looked up on every assignment rather than cached, so it
                // follows the currently selected platform.
                DevelopmentLibraryServices.Instruments.VR5ChannelEmulator VR5CEInstr = (DevelopmentLibraryServices.Instruments.VR5ChannelEmulator)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR];

                if (VR5CEInstr != null && VR5CEInstr.IsTelConnOpen)
                {
                    // Requires the selected platform to be a C8100_BSeries; for any other platform
                    // this cast throws InvalidCastException.
                    DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum NetworkConfig = ((DevelopmentLibraryServices.Platforms.C8100_BSeries)DLSRef.SelectedPlaform).NetworkConfiguration;
                    // Unit 0 is always targeted; the two delays are the values cached at this
                    // moment, not the ones set later.
                    VR5CEInstr.SetVR5ConnectionSetup(0, m_VR5ConnectionSetup, m_DelayByConnSetup, m_DelayForConnSetup, NetworkConfig);
                    // RF mapping is updated before MIMO configuration; both only act on specific
                    // network-configuration and setup pairs.
                    UpdateVR5RFMapping();
                    SetVR5ChannelMIMOConfigurations();
                }
                else
                    DLSLogging.InstrumentTrace("Failed to get the VR5 instrument object or VR5 telconnection is NOT open!CE:{0},CE.IsTelConnOpen:{1}", VR5CEInstr, VR5CEInstr != null && VR5CEInstr.IsTelConnOpen);
            }
        }
        [Category("VR5 Only")]
        [Description("Set/get whether VR5 input ports will autoset the input power level.Only Got valid after call processing.")]
        public bool VR5Autoset
        {
            // Reads the flag from the instrument on each call; when the lookup yields null it
            // reports false instead of throwing.
            get
            {
                DevelopmentLibraryServices.Instruments.VR5ChannelEmulator VR5CEInstr = (DevelopmentLibraryServices.Instruments.VR5ChannelEmulator)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR];
                if (VR5CEInstr != null)
                   return VR5CEInstr.AutoSet;
                else
                    return false;
            }
            // A missing instrument is only logged, so the assigned value is lost without error.
            set
            {
                DevelopmentLibraryServices.Instruments.VR5ChannelEmulator VR5CEInstr = (DevelopmentLibraryServices.Instruments.VR5ChannelEmulator)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR];
                if (VR5CEInstr != null)
                    VR5CEInstr.AutoSet = value;
                else
                    DLSLogging.InstrumentTrace("Failed to get the VR5 instrument object!CE:{0}", VR5CEInstr);
            }
        }

        #endregion

        /// <summary>
        /// Channels are created with their own array index (0 to 15) before InitializeVars runs,
        /// and the enable-play state is built once and shared by both state fields.
        /// </summary>
        public ChannelEmulator(DLSMain instance)
		{
            DLSRef = instance;

            m_Channel = new Channel.Channel[MAX_CHANNELS_SUPPORTED];

            for (int index = 0; index < MAX_CHANNELS_SUPPORTED; ++index)
            {
                m_Channel[index] = new Channel.Channel(DLSRef, index);
            }

            m_InitEnablePlayState = new InitiateEnablePlayState(DLSRef);
            m_EnablePlayState = m_InitEnablePlayState;

            InitializeVars();
        }

        /// <summary>
        /// For each channel below ChannelCount, SR5500 channels first get the pending mode and
        /// trigger level on their UnitIndex, then the channel is committed, whatever its type. If
        /// several channels share a unit, that unit receives the same setting once per channel. An
        /// exception from a setting call leaves later channels uncommitted.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum status = DLSResultEnum.DLS_SUCCESS;

            // SR5500 mode and trigger level are sent to the unit of every SR5500 channel; each
            // dirty flag is cleared once the setting has been sent.
            bool bSendMeasMode = m_bMeasMode_IsDirty;
            bool bSendTriggerLevel = m_bTriggerLevel_IsDirty;
            // The flags were copied into locals beforehand because the members are cleared inside
            // the loop; testing the members directly would send each setting to the first SR5500
            // channel only.
            for (int count=0; count < ChannelCount; count++)
            {
                if (this.Channel[count].InstrumentType == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.CEInstrumentType.SR5500_CHANNEL_EMULATOR)
                {
                    // set SR5500 Measurement mode
                    if (bSendMeasMode)
                    {
                        SetMeasurementMode(this.Channel[count].UnitIndex, this.Channel[count].InstrumentType);
                        m_bMeasMode_IsDirty = false;
                    }
                    // set SR5500 Trigger Level
                    if (bSendTriggerLevel)
                    {
                        SetTriggerLevel(this.Channel[count].UnitIndex, this.Channel[count].InstrumentType);
                        m_bTriggerLevel_IsDirty = false;
                    }
                }
                this.Channel[count].Commit();
            }
 
            return status;
        }

        /// <summary>
        /// Assigns the VR5 setup field directly rather than through its setter, so resetting sends
        /// nothing to the VR5 instrument; the two delays are not reset. Dirty flags end up false,
        /// so the defaults are not sent by Commit until a setter is called.
        /// </summary>
        protected override void InitializeVars()
        {
            m_ChannelCount = MAX_CHANNELS_SUPPORTED;

            m_dTriggerLevel     =  -30.0;
            m_eMeasMode         =  MeasModeEnum.Continuous;
            m_VR5ConnectionSetup=  DevelopmentLibraryServices.Instruments.VR5ChannelEmulator.VR5ConnectionSetupEnum.QUAD_2X2_UNI;

            SetDirtyBits(false);
        }

        /// <summary>
        /// Covers only the two SR5500 flags; the VR5 settings have no dirty tracking.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_bMeasMode_IsDirty = DirtyBitState;
            m_bTriggerLevel_IsDirty = DirtyBitState;
        }

        /****************************************************************************/
        /*                    Private API's for SR5500 parameters                   */
        /****************************************************************************/
        private void SetMeasurementMode(int iUnit, Channel.Channel.CEInstrumentType _InstrumentType)
        {
            // Dispatches on the channel's instrument type: NONE and E2010 throw, SR5500 calls the
            // wrapper, and any other type does nothing. Every exception, including the ones thrown
            // here, is rethrown as a DLSException with the original as the inner exception. Commit
            // only calls this for SR5500 channels.
            try
            {
                switch (_InstrumentType)
                {
                    case DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.CEInstrumentType.NONE:
                        throw new Exception("No Channel Emulation Instrument assigned to this channel");                      
                    case DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.CEInstrumentType.E2010_CHANNEL_EMULATOR:
                        throw new Exception("Measurement Mode is not supported for LTE CE2010");
                    case DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.CEInstrumentType.SR5500_CHANNEL_EMULATOR:
                        SR5500_SetMeasurementMode_Wrapper(iUnit);
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new DLSException("Error in Set Measurement Mode configuration", ex);
            }
        }

        private void SetTriggerLevel(int iUnit, Channel.Channel.CEInstrumentType _InstrumentType)
        {
            // Mirrors SetMeasurementMode, with the same type dispatch and the same wrapping into
            // DLSException.
            try
            {
                switch (_InstrumentType)
                {
                    case DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.CEInstrumentType.NONE:
                        throw new Exception("No Channel Emulation Instrument assigned to this channel");
                    case DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.CEInstrumentType.E2010_CHANNEL_EMULATOR:
                        throw new Exception("Trigger Level is not supported for LTE CE2010");
                    case DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.CEInstrumentType.SR5500_CHANNEL_EMULATOR:
                        SR5500_SetTriggerLevel_Wrapper(iUnit);
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new DLSException("Error in Set Trigger Level configuration", ex);
            }
        }

        /// <summary>
        /// The platform holds a single SR5500 instrument object; iUnit chooses which unit of it is
        /// configured.
        /// </summary>
        private void SR5500_SetMeasurementMode_Wrapper(int iUnit)
	    {
            // The lookup is cast without a null check, so a platform without an SR5500 entry
            // throws here, and SetMeasurementMode wraps that exception.
            DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator SR5500 = (DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator)
                DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
            SR5500.SetMeasurementType(iUnit,
			    (DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator.MeasurementModeType)m_eMeasMode);
            DLSMain.InstrumentAPITrace("SR5500_SetMeasurementMode_Wrapper:To:" + ((DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator.MeasurementModeType)m_eMeasMode).ToString());
	    }

        /// <summary>
        /// Same lookup and cast as the measurement-mode wrapper; the cached level is sent unchanged
        /// as the trigger threshold.
        /// </summary>
        private void SR5500_SetTriggerLevel_Wrapper(int iUnit)
        {
            DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator SR5500 = (DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator)
                DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
            SR5500.SetTriggerThreshold(iUnit, m_dTriggerLevel);
            DLSMain.InstrumentAPITrace("SR5500_SetTriggerLevel_Wrapper:To:" + m_dTriggerLevel.ToString());
        }

        /// <summary>
        /// Configure MIMO/SISO using the VR5 telnet commands
        /// </summary>
        internal void SetVR5ChannelMIMOConfigurations()
        {
            // Chooses MIMO modes from the network configuration and the cached VR5 setup. For
            // example, 2eNB_2UTRAN with QUAD_2X2_UNI gives channels 8 to 11 MIMO_2x2 and channels
            // 12 and 14 MIMO_1x2, leaving 13 and 15 as they were. Any other pair changes no
            // channel.
            try
            {
                DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum NetworkConfig = ((DevelopmentLibraryServices.Platforms.C8100_BSeries)DLSRef.SelectedPlaform).NetworkConfiguration;
                DLSLogging.Trace("Set VR5 Channel MIMO Configurations as per the NetworkConfiguration and VR5 connection setup", NetworkConfig);

                switch (NetworkConfig)
                {
                    case DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB:
                        if (DevelopmentLibraryServices.Instruments.VR5ChannelEmulator.VR5ConnectionSetupEnum.DUAL_2X2_UNI == VR5ConnectionSetup)
                        {
                            Channel[8].MIMOConfiguration = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_2x2;
                            Channel[9].MIMOConfiguration = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_2x2;
                            Channel[10].MIMOConfiguration = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_2x2;
                            Channel[11].MIMOConfiguration = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_2x2;
                        }
                        break;
                    case DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN:
                        if (DevelopmentLibraryServices.Instruments.VR5ChannelEmulator.VR5ConnectionSetupEnum.QUAD_2X2_UNI == VR5ConnectionSetup)
                        {
                            Channel[8].MIMOConfiguration = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_2x2;
                            Channel[9].MIMOConfiguration = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_2x2;
                            Channel[10].MIMOConfiguration = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_2x2;
                            Channel[11].MIMOConfiguration = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_2x2;
                            Channel[12].MIMOConfiguration = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_1x2;
                            Channel[14].MIMOConfiguration = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_1x2;
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Update RF Cable Mapping of the unterminated  VR5 ports using VR5 telnet commands
        /// </summary>
        internal void UpdateVR5RFMapping()
        {
            // Only ever sets mappings to NONE. With 2eNB and QUAD_SISO_UNI that clears channels 9
            // and 11; with 2eNB_2UTRAN and OCTAL_SISO_UNI it clears the odd channels 9 to 15.
            // Other pairs leave every mapping unchanged, and no branch restores a mapping.
            try
            {
                DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum NetworkConfig = ((DevelopmentLibraryServices.Platforms.C8100_BSeries)DLSRef.SelectedPlaform).NetworkConfiguration;
                DLSLogging.Trace("Set VR5 Channel MIMO Configurations as per the NetworkConfiguration and VR5 connection setup", NetworkConfig, m_VR5ConnectionSetup);

                switch (NetworkConfig)
                {
                    case DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB:
                        #region 2eNB
                        if (DevelopmentLibraryServices.Instruments.VR5ChannelEmulator.VR5ConnectionSetupEnum.QUAD_SISO_UNI == VR5ConnectionSetup)
                        {
                            Channel[9].SetInstrumentRFMapping = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.NONE;
                            Channel[11].SetInstrumentRFMapping = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.NONE;
                        }
                        #endregion
                        break;
                    case DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN:
                        #region 2eNB+2Utran
                        if (DevelopmentLibraryServices.Instruments.VR5ChannelEmulator.VR5ConnectionSetupEnum.OCTAL_SISO_UNI == VR5ConnectionSetup)
                        {
                            Channel[9].SetInstrumentRFMapping = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.NONE;
                            Channel[11].SetInstrumentRFMapping = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.NONE;
                            Channel[13].SetInstrumentRFMapping = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.NONE;
                            Channel[15].SetInstrumentRFMapping = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.NONE;
                        }
                        #endregion
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                // The platform cast or any channel setter failing surfaces as a DLSException
                // wrapping the original error.
                throw new DLSException(ex);
            }
        }
    }
}
