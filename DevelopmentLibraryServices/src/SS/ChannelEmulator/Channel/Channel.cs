/*
 * Represents one channel of a channel emulator and pushes its fading, correlation, MIMO, power and
 * crest-factor settings to whichever instrument the channel is bound to. Property setters only
 * store a value and raise a matching dirty flag. Commit then checks platform limits, calls a
 * private Set* method for each dirty group in a fixed order, and clears each flag once its group
 * is handled. Each Set* method switches on m_InstrumentType and either drives the
 * E2010_CHANNEL_EMULATOR driver, calls an SR5500-specific wrapper, or throws for combinations it
 * does not handle. Query works the other way, reading the fade model, correlation mode and
 * connection scenario back from the E2010 driver on B-series platforms and clearing those flags.
 * The instrument type, unit index and instrument channel index are assigned by other code through
 * the internal setter properties, and every instrument call depends on them.
 */
using System;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.Platforms;

using E2010DriverV2Lib;

using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;

namespace DevelopmentLibraryServices.SS.ChannelEmulator.Channel
{
    /// <summary>
    /// Marked serializable and exposed to COM with an AutoDual class interface, so its public
    /// members are callable from COM clients. DLSRef is excluded from serialization, so a
    /// deserialized channel has to have DLSRef assigned again before Commit, Query or any live
    /// property can reach an instrument.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class Channel: BaseConfigurationStep, IQueryStep
    {
         /// <summary>
         /// Stores the owning DLSMain first, because every Commit, Query and wrapper reaches the
         /// instruments through DLSRef. The attenuation and DEE helpers receive the DLSMain and the
         /// channel index, while the interferer receives this channel itself. InitializeVars runs
         /// last, after the helpers exist, and leaves every dirty flag cleared, so a new channel
         /// has nothing pending.
         /// </summary>
         public Channel(DLSMain instance, int ChannelNdx)
        {
            DLSRef = instance;
            m_ChannelIndex = ChannelNdx;
            m_Attenuation = new Attenuation(instance,m_ChannelIndex );
            m_Interferer = new Interferer(this, m_ChannelIndex);
            m_CfgDEE = new ConfigureDEESettings(instance,m_ChannelIndex);
            InitializeVars();
        }
        
        /// <summary>
        /// Writes the defaults straight into the fields rather than through the properties, so no
        /// dirty flag is raised, and SetDirtyBits(false) at the end clears any flag still set. As a
        /// result, the first Commit sends nothing until a property is set. m_ChannelPowerOffset is
        /// not written here and keeps its current value, which is 0 on a new object.
        /// </summary>
        protected override void InitializeVars()
        {
            m_MIMOConfiguration = MIMOConfigurationEnum.DISABLED;
            m_LTECorrMode = LTEMIMOCorrelationEnum.LOW;
            m_FadingProfile = FadingProfileEnum.DISABLED;
            // An empty array rather than null, so the CUSTOM branch of Set5500FadingProile can
            // read Length even when no paths were supplied; in that case it passes zero-length
            // arrays.
            m_FadingPaths = new FadingPath[0];
            m_Passed = false;
            m_MIMOChannelPowerRatio = 0;  

            // With NONE, every Set* method throws "No Channel Emulation Instrument assigned", so
            // Commit fails until other code assigns a real type through SetInstrumentType.
            m_InstrumentType = CEInstrumentType.NONE;
            // -1 marks the instrument channel and the unit as not yet assigned. Both values go to
            // the driver calls unchanged, so SetInstrumentChannelIndex and SetUnitIndex have to
            // run before any instrument call.
            m_InstrumentChannelIndex = -1;
            // Default configuration-file location. It is only acted on after
            // ChannelSettingsFilePath is assigned through its property, because only that setter
            // raises the flag Commit checks.
            m_ChannelSettingsFilePath = "C:\\Program Files\\Miroria Communications\\SR5500 TestKit";
            m_UnitIndex = -1;
            m_RFSourceMapping = InstrumentRFEnum.NONE;

            // Zero for both matches the pair SetCorrMode writes for LOW, the default correlation
            // mode set above, so the defaults agree with each other.
            m_Alpha = 0;
            m_Beta = 0;
            //Fading Doppeler shift value init
            m_dFadingDoppVelocity = 0;
            //Crest factor default init value
			//Note: This is to make all platforms default to 15
            m_dCrestFactor = DEFAULT_SR5500_CREST_FACTOR;

            SetDirtyBits(false);
        }

        //Category and Browsable attributes used to display the API nicley in the properties grid
        [System.ComponentModel.Category("Common")]
        public int InstrumentChannelIndex
        {
            // The index on the instrument that every driver call receives; it is separate from
            // m_ChannelIndex, which Commit and Query use for the VR5 check.
            get { return m_InstrumentChannelIndex; }
        }

        /// <summary>
        /// Write-only internal property that binds the channel to an instrument channel. Unlike the
        /// API setters, it raises no dirty flag, so changing the binding alone does not make the
        /// next Commit resend anything.
        /// </summary>
        internal int SetInstrumentChannelIndex
        {
            set { m_InstrumentChannelIndex = value; }
        }

        [System.ComponentModel.Category("Common")]
        public int UnitIndex
        {
            get { return m_UnitIndex; }
        }

        /// <summary>
        /// Like SetInstrumentChannelIndex, this raises no flag. The unit is passed to the E2010
        /// calls and to several SR5500 channel lookups.
        /// </summary>
        internal int SetUnitIndex
        {
            set { m_UnitIndex = value; }
        }

        [System.ComponentModel.Category("Common")]
        public CEInstrumentType InstrumentType
        {
            get { return m_InstrumentType; }
        }
        /// <summary>
        /// Decides which branch every Set* method, Query helper and live property takes. Changing
        /// it raises no flag, so to re-send settings to a newly bound instrument the caller sets
        /// them again or calls SetDirtyBits(true).
        /// </summary>
        internal CEInstrumentType SetInstrumentType
        {
            set { m_InstrumentType = value; }
        }

        /// <summary>
        /// Internal only; the attenuation helper is built in the constructor with the same DLSMain
        /// and channel index and is never replaced.
        /// </summary>
        internal Attenuation Attenuation
        {
            get { return m_Attenuation; }            
        }

        [System.ComponentModel.Category("Common")]
        public Interferer Interferer
        {
            get { return m_Interferer; }
        }

        [System.ComponentModel.Category("SR5500 Only")]
        public ConfigureDEESettings ConfigureDEESettings
        {
            get { return m_CfgDEE; }
        }

        
        /// <summary>
        /// Setting this only raises the flag. Commit sends it through SetCorrMode, which for E2010
        /// also overwrites Alpha and Beta when the mode is LOW, MEDIUM or HIGH.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        public LTEMIMOCorrelationEnum LTEMIMOCorrelation
        {
            get { return m_LTECorrMode; }
            set { m_LTECorrMode = value; 
                m_LTECorrMode_IsDirty = true; }
        }

       
        /// <summary>
        /// A profile change alone makes Commit call SetFadingProfiles. On the SR5500 path, CUSTOM
        /// also sends FadingPaths and FadingDoppVelocity in the same call.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        public FadingProfileEnum FadingProfile
        {
            get { return m_FadingProfile; }
            set
            {
                m_FadingProfile = value;
                m_FadingProfile_IsDirty = true;
            }
        }

        /// <summary>
        /// Only the SR5500 calls use this value. The E2010 branch of SetFadingProfiles ignores it,
        /// but its flag still makes Commit run that branch.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        public double FadingDoppVelocity
        {
            get { return m_dFadingDoppVelocity; }
            set
            {
                m_dFadingDoppVelocity = value;
                m_FadingDoppVelocity_IsDirty = true;
            }
        }


        /// <summary>
        /// Hidden from the property grid. The setter keeps the array reference it is given, so
        /// editing elements of that array later raises no flag; assign the array again to have
        /// Commit send it.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public FadingPath[] FadingPaths
        {
            get { return m_FadingPaths; }
            set {
                m_FadingPaths = value;
                m_FadingPaths_IsDirty = true;
            }
        }
                
               
        /// <summary>
        /// On E2010 the value is mapped through MapDLSChannelScenarioToE2010; on SR5500, only
        /// DISABLED, MIMO_1x2 and MIMO_2x2 have any effect. It also decides whether
        /// SR5500_SetMIMOPowerRatio_Wrapper enables MIMO h.
        /// </summary>
        [System.ComponentModel.Category("Common")]
        public MIMOConfigurationEnum MIMOConfiguration
        {
            get { return m_MIMOConfiguration; }
            set
            {
                m_MIMOConfiguration = value;
                m_MIMOConfiguration_IsDirty = true;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public bool Error
        {
            // True whenever the last Query did not succeed, and also before any Query has run,
            // because m_Passed starts false. Commit never changes m_Passed, so this says nothing
            // about Commit results.
            get { if (m_Passed==false)
                    return true;
                    else
                    return false;
            }
        }      

        [System.ComponentModel.Browsable(false)]
        public DateTime TimeStamp
        {
            // Every read throws, and TimeStampAsString below does the same, so generic code that
            // walks these properties has to catch the exception.
            get { throw new Exception("Timestamp not supported in this Query"); }
        }

        [System.ComponentModel.Browsable(false)]
        public String TimeStampAsString
        {
            get { throw new Exception("Timestamp not supported in this Query"); }
        }

        [System.ComponentModel.Category("5500 Only")]
        public string ChannelSettingsFilePath
        {
            // The setter does not check the path; Commit checks that the file exists when it
            // processes the flag.
            get { return m_ChannelSettingsFilePath; }
            set { m_ChannelSettingsFilePath = value;
                m_ChannelSettingsFilePath_IsDirty = true; }
        }

        [System.ComponentModel.Category("SR5500 Only")]
        public double MIMOChannelPowerRatio
        {
            // A dB value, as the Commit overload's parameter name says.
            // SR5500_SetMIMOPowerRatio_Wrapper splits it around its midpoint across the two MIMO h
            // values, and SR5500_LoadConfigurationFile_Wrapper writes it on channels 2 and 3 after
            // a file load.
            get { return m_MIMOChannelPowerRatio; }
            set { m_MIMOChannelPowerRatio = value;
                m_MIMOChannelPowerRatio_IsDirty = true; }
        }

        [System.ComponentModel.Category("SR5500 Only")]
        public double ChannelPowerOffset
        {
            // Sent only through SR5500_SetChannelPowerOffset_Wrapper; with an E2010 channel and
            // this flag raised, Commit throws.
            get { return m_ChannelPowerOffset; }
            set { m_ChannelPowerOffset = value;
                m_ChannelPowerOffset_IsDirty = true; }
        }

        [System.ComponentModel.Category("Common")]
        public double ChannelOutputPower
        {
            // Read live from the instrument on every access rather than from a stored field; 0 is
            // returned in validation mode and for instrument types other than SR5500.
            get { return GetChanOutputPower();}
        }

        [System.ComponentModel.Category("Common")]
        public double ChannelOutputPowerAsRSTP
        {
            // Returns the same value as ChannelOutputPower, because GetChanOutputPowerAsRSTP
            // applies no conversion of its own.
            get { return GetChanOutputPowerAsRSTP(); }
        }

        [System.ComponentModel.Category("Common")]
        public InstrumentRFEnum InstrumentRFMapping        
        {
            // Assigned only through SetInstrumentRFMapping; nothing else in this class reads it.
            get { return m_RFSourceMapping; }
        }

        [System.ComponentModel.Category("Common")]
        public double ChannelInputPower
        {
            get {
                // -1 is returned for every instrument type other than SR5500_CHANNEL_EMULATOR, so
                // callers can tell an unavailable reading from a real one only by this value
                // together with InstrumentType.
                if (InstrumentType == CEInstrumentType.SR5500_CHANNEL_EMULATOR)
                {
                    SR5500ChannelEmulator ce5500 = DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR] as SR5500ChannelEmulator;
                    return ce5500.GetMeasChannelInputLevel(m_InstrumentChannelIndex );
                }
                else
                    return -1;
            }
        }
		//Note: This is to make all platforms default to 15
        double m_dCrestFactor = DEFAULT_SR5500_CREST_FACTOR;
        /// <summary>
        /// The crest factor starts at DEFAULT_SR5500_CREST_FACTOR from this initializer and is set
        /// to it again in InitializeVars. Its flag starts clear, so the default is only sent once
        /// CrestFactor is assigned.
        /// </summary>
        bool m_bCrestFactor_IsDirty = false;

        [System.ComponentModel.Category("SR5500 Only")]
        public double CrestFactor
        {
            // Only the SR5500 path sends this value; with an E2010 channel and this flag raised,
            // SetCrestFactor throws and Commit fails.
            get { return m_dCrestFactor; }
            set
            {
                m_dCrestFactor = value;
                m_bCrestFactor_IsDirty = true;
            }
        }
        
        internal InstrumentRFEnum SetInstrumentRFMapping
        {
            set { m_RFSourceMapping = value; }
        }

        /// <summary>
        /// Alpha and Beta share one flag, so setting either one resends both through
        /// SetCorrMatrixParameters. Commit accepts them only when LTEMIMOCorrelation is CUSTOM.
        /// SetCorrMode runs first in Commit, so a switch to CUSTOM can be committed together with
        /// new Alpha and Beta values.
        /// </summary>
        public double Alpha
        {
            get { return m_Alpha; }
            set { m_Alpha = value;
                    m_CorrelationMatrixParameters_isDirty=true; }
        }

        public double Beta
        {
            get { return m_Beta; }
            set { m_Beta = value;
                    m_CorrelationMatrixParameters_isDirty=true; }
        }

        /// <summary>
        /// Sets or clears every dirty flag at once. Passing true makes the next Commit resend every
        /// group, including a load of the file at ChannelSettingsFilePath and a crest-factor write.
        /// Passing false drops pending changes without sending them. InitializeVars calls it, and
        /// so does SR5500_LoadConfigurationFile_Wrapper for channels 2 and 3.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_ChannelSettingsFilePath_IsDirty = DirtyBitState;
            m_LTECorrMode_IsDirty = DirtyBitState;
            m_FadingProfile_IsDirty = DirtyBitState;
            m_FadingDoppVelocity_IsDirty = DirtyBitState;
            m_FadingPaths_IsDirty = DirtyBitState;
            m_MIMOConfiguration_IsDirty = DirtyBitState;
            m_MIMOChannelPowerRatio_IsDirty = DirtyBitState;
            m_ChannelPowerOffset_IsDirty = DirtyBitState;
            m_CorrelationMatrixParameters_isDirty = DirtyBitState;
            m_bCrestFactor_IsDirty = DirtyBitState;

}
        //Internal vars
        [NonSerialized()]
        internal DLSMain DLSRef=null;
        /// <summary>
        /// m_ChannelIndex is the index given to the constructor. Besides being passed to the helper
        /// objects, it is read only by the VR5 checks, which compare it with 7.
        /// m_InstrumentChannelIndex is the channel number on the instrument.
        /// </summary>
        int m_ChannelIndex, m_InstrumentChannelIndex;

        CEInstrumentType m_InstrumentType;
        Attenuation m_Attenuation;
        Interferer m_Interferer;
        ConfigureDEESettings m_CfgDEE;

        MIMOConfigurationEnum m_MIMOConfiguration;
        bool m_MIMOConfiguration_IsDirty = false;

        LTEMIMOCorrelationEnum m_LTECorrMode;
        bool m_LTECorrMode_IsDirty;
        
        FadingProfileEnum m_FadingProfile;
        bool m_FadingProfile_IsDirty=false;

        double m_dFadingDoppVelocity;
        bool m_FadingDoppVelocity_IsDirty = false;

       
        /// <summary>
        /// Written only by the Query methods and read only by Error.
        /// </summary>
        bool m_Passed;

        FadingPath[] m_FadingPaths;
        bool m_FadingPaths_IsDirty = false;
        string m_ChannelSettingsFilePath;
        bool m_ChannelSettingsFilePath_IsDirty=false;

        double m_MIMOChannelPowerRatio;
        bool m_MIMOChannelPowerRatio_IsDirty=false;

        double m_ChannelPowerOffset;
        bool m_ChannelPowerOffset_IsDirty=false;


        int m_UnitIndex;
        InstrumentRFEnum m_RFSourceMapping;

        double m_Alpha;
        double m_Beta;
        bool m_CorrelationMatrixParameters_isDirty=false;

        #region API

        
        /// <summary>
        /// Sends every pending setting group to the instrument. In validation mode it returns
        /// success at once and leaves all flags raised, so the same changes are still pending
        /// afterwards. The VR5 checks run outside the try block and throw a plain Exception; every
        /// failure inside the try reaches the caller wrapped in a DLSException. Most flags are
        /// cleared only after their call succeeds, so after a throw, groups already sent stay clean
        /// and the failing group and those after it stay dirty.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                return DLSResultEnum.DLS_SUCCESS;
            }

            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;

            // When m_ChannelIndex is above 7 and VR5_1 is present, the listed settings are refused
            // unless the network configuration is 2UTRAN or 1UTRAN. FadingDoppVelocity and
            // FadingPaths changes are not in the list, so they pass this check.
            if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES)
            {
                C8100_QSeries c8100 = (C8100_QSeries)DLSRef.SelectedPlaform;

                if ((m_ChannelIndex > 7) && c8100.IsInstrumentPresent[C8100_BSeries.AvailableInstrumentEnum.VR5_1])
                {
                    if ((m_ChannelSettingsFilePath_IsDirty || m_FadingProfile_IsDirty || m_LTECorrMode_IsDirty || m_MIMOConfiguration_IsDirty || m_MIMOChannelPowerRatio_IsDirty || m_ChannelPowerOffset_IsDirty || m_CorrelationMatrixParameters_isDirty || m_bCrestFactor_IsDirty) &&
                    (c8100.NetworkConfiguration != C8100_BSeries.NetworkConfigurationEnum.NetworkConfig_2UTRAN &&
                        c8100.NetworkConfiguration != C8100_BSeries.NetworkConfigurationEnum.NetworkConfig_1UTRAN))
                    {
                        throw new Exception("Not supported for VR5 Instrument");
                    }
                }
            }
            else
            {

                // Every platform other than Q-series goes through this branch and is cast to
                // C8100_BSeries. Here four network configurations let a channel above index 7
                // accept the listed settings.
                C8100_BSeries c8100 = (C8100_BSeries)DLSRef.SelectedPlaform;

                if ((m_ChannelIndex > 7) && c8100.IsInstrumentPresent[C8100_BSeries.AvailableInstrumentEnum.VR5_1])
                {
                    if ((m_ChannelSettingsFilePath_IsDirty || m_FadingProfile_IsDirty || m_LTECorrMode_IsDirty || m_MIMOConfiguration_IsDirty || m_MIMOChannelPowerRatio_IsDirty || m_ChannelPowerOffset_IsDirty || m_CorrelationMatrixParameters_isDirty || m_bCrestFactor_IsDirty) &&
                    (((C8100_BSeries)DLSRef.SelectedPlatform).NetworkConfiguration != C8100_BSeries.NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN &&
                        ((C8100_BSeries)DLSRef.SelectedPlatform).NetworkConfiguration != C8100_BSeries.NetworkConfigurationEnum.NetworkConfig_2eNB &&
                        ((C8100_BSeries)DLSRef.SelectedPlatform).NetworkConfiguration != C8100_BSeries.NetworkConfigurationEnum.NetworkConfig_2UTRAN &&
                        ((C8100_BSeries)DLSRef.SelectedPlatform).NetworkConfiguration != C8100_BSeries.NetworkConfigurationEnum.NetworkConfig_1UTRAN))
                    {
                        throw new Exception("Not supported for VR5 Instrument");
                    }
                }
            }

            try
            {
                // The file load runs first, so any other group raised in the same Commit is
                // written after it and on top of what the file set.
                if (m_ChannelSettingsFilePath_IsDirty)
                {
                    // The flag is cleared before the existence check, so a missing file throws
                    // once and the next Commit does not retry it unless the path is assigned
                    // again.
                    m_ChannelSettingsFilePath_IsDirty=false;
                    if (System.IO.File.Exists(m_ChannelSettingsFilePath))
                    {
                        LoadConfigurationFile();
                    }
                    else
                        throw new Exception(".wce File "+m_ChannelSettingsFilePath +" not found");
                }
                // Any of the three fading flags triggers a single SetFadingProfiles call, and all
                // three are cleared afterwards. This holds even where the instrument branch did
                // not use a value, for example FadingPaths on E2010 or with a non-CUSTOM SR5500
                // profile.
                if (m_FadingProfile_IsDirty || m_FadingDoppVelocity_IsDirty || m_FadingPaths_IsDirty)
                {
                    SetFadingProfiles();
                    m_FadingDoppVelocity_IsDirty = m_FadingPaths_IsDirty = m_FadingProfile_IsDirty = false;
                }
                // Runs before the Alpha/Beta step below. A mode change to LOW, MEDIUM or HIGH
                // therefore overwrites Alpha and Beta first, and the CUSTOM check then rejects any
                // pending matrix values.
                if (m_LTECorrMode_IsDirty)
                {
                    SetCorrMode();
                    m_LTECorrMode_IsDirty = false;
                }
                // The MIMO configuration is written to the instrument before the power ratio and
                // offset, so those two are applied under the new channel configuration.
                if (m_MIMOConfiguration_IsDirty)
                {
                    SetMIMOConfig();
                    m_MIMOConfiguration_IsDirty = false;
                }
                if (m_MIMOChannelPowerRatio_IsDirty)
                {
                    SetMIMOPowerRatio();
                    m_MIMOChannelPowerRatio_IsDirty = false;
                }
                if (m_ChannelPowerOffset_IsDirty)
                {
                    SetChannelPowerOffset();
                    m_ChannelPowerOffset_IsDirty = false;
                }

                // Alpha and Beta are only accepted in CUSTOM mode. The flag is cleared before the
                // throw, so one rejected attempt does not block later Commits, but the crest
                // factor after it is not sent this time and stays dirty.
                if (m_CorrelationMatrixParameters_isDirty)
                {
                    if (m_LTECorrMode != LTEMIMOCorrelationEnum.CUSTOM)
                    {
                        m_CorrelationMatrixParameters_isDirty = false;
                        throw new Exception("Must set LTE MIMO Corr. To custom before setting Alpha + Beta .");
                    }
                    SetCorrMatrixParameters();
                    m_CorrelationMatrixParameters_isDirty = false;
                }

                if (m_bCrestFactor_IsDirty)
                {
                    SetCrestFactor();
                    m_bCrestFactor_IsDirty = false;
                }

                rc = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
            return rc;

        }

        /// <summary>
        /// Commit for 8135
        /// </summary>
        /// <param name="MIMOConfiguration"></param>
        /// <param name="FadingProfile"></param>
        /// <param name="CorrMode"></param>
        /// <returns></returns>
        public DLSResultEnum Commit(MIMOConfigurationEnum MIMOConfiguration, FadingProfileEnum FadingProfile, LTEMIMOCorrelationEnum CorrMode)
        {
            // Only for channels bound to E2010_CHANNEL_EMULATOR. The three values go through the
            // public setters, so all three flags are raised even when a value is unchanged, and
            // the plain Commit sends them along with any other groups already pending.
            if (m_InstrumentType != CEInstrumentType.E2010_CHANNEL_EMULATOR)
                throw new Exception("Commit() API only supported for E2010 Channel");

            this.MIMOConfiguration = MIMOConfiguration;
            this.FadingProfile = FadingProfile;
            this.LTEMIMOCorrelation = CorrMode;

            return Commit();
        }

        /// <summary>
        ///  This commit loads an external configuration file to the SR5500
        /// </summary>
        /// <param name="ChannelSettingsFilePath"></param>
        public DLSResultEnum Commit(string ChannelSettingsFilePath)
        {
            // Only for SR5500 channels. This raises just the file-path flag; the plain Commit
            // loads the file first and then sends any other group already pending.
            if (m_InstrumentType != CEInstrumentType.SR5500_CHANNEL_EMULATOR)
                throw new Exception("API only supported for SR5500 Channel");

            this.ChannelSettingsFilePath = ChannelSettingsFilePath;

            return Commit();
        }

        /// <summary>
        /// This APi for 5500
        /// </summary>
        /// <param name="ConnectionScenario"></param>
        public DLSResultEnum Commit(MIMOConfigurationEnum ConnectionScenario)
        {

            // There is no instrument-type check here. With NONE, the plain Commit fails inside
            // SetMIMOConfig and the caller gets a DLSException.
            MIMOConfiguration = ConnectionScenario;
            return Commit();
        }


        /// <summary>
        /// This API for 5500
        /// </summary>
        /// <param name="MIMOChannelPowerRatioIndB"></param>
        public DLSResultEnum Commit(double MIMOChannelPowerRatioIndB, double ChannelPowerOffset)
        {
            // Both values go through their setters, so both flags are raised. Commit then writes
            // the power ratio before the power offset.
            if (m_InstrumentType != CEInstrumentType.SR5500_CHANNEL_EMULATOR)
                throw new Exception("API only supported for SR5500 Channel");

            MIMOChannelPowerRatio = MIMOChannelPowerRatioIndB;
            this.ChannelPowerOffset = ChannelPowerOffset;

            return Commit();
        }

        public DLSResultEnum Commit(FadingProfileEnum FadingProfile, int FadingDoppVelocity)
        {
            // Allowed only on the A-series platform, whatever the instrument type. The int Doppler
            // value becomes a double through the property.
            if (DLSRef.m_PlatformType != DLSMain.SupportedPlatforms.PLATFORM_8100_ASERIES)
                throw new Exception("Unsupported platform.");


            this.FadingProfile = FadingProfile;
            this.FadingDoppVelocity = FadingDoppVelocity;

            return Commit();
        }

        public DLSResultEnum Commit(FadingProfileEnum FadingProfile, int FadingDoppVelocity, FadingPath[] FadingPaths)
        {
            if (DLSRef.m_PlatformType != DLSMain.SupportedPlatforms.PLATFORM_8100_ASERIES)
                throw new Exception("Unsupported platform.");

            // Only CUSTOM requires paths. For other profiles a null array is accepted and stored,
            // and the non-CUSTOM SR5500 branch never reads it.
            if (FadingProfile == FadingProfileEnum.CUSTOM && FadingPaths == null )
                throw new Exception("Custom fading profile requires additional parameter to be passed in.");


            this.FadingProfile = FadingProfile;
            this.FadingDoppVelocity = FadingDoppVelocity;
            this.FadingPaths = FadingPaths;

            return Commit();
        }


        /// <summary>
        /// Reads the fade model, correlation mode and connection scenario back from the E2010
        /// driver into the fields and clears their flags, overwriting any uncommitted change to
        /// those three. Only the B-series platform is read. A-series throws, and any other platform
        /// falls through and returns DLS_ERROR with Error left true. The platform is cast to
        /// C8100_BSeries before the switch for the VR5 check.
        /// </summary>
        public DLSResultEnum Query()
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;
            CE2010ChannelEmulator ce8100 = DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR] as CE2010ChannelEmulator;
            m_Passed = false;

            C8100_BSeries c8100 = (C8100_BSeries)DLSRef.SelectedPlaform;

            // Stricter than Commit: when VR5_1 is present, a channel above index 7 can only be
            // queried under the 2eNB_2UTRAN network configuration.
            if ((m_ChannelIndex > 7) && c8100.IsInstrumentPresent[C8100_BSeries.AvailableInstrumentEnum.VR5_1])
            {
                if (((C8100_BSeries)DLSRef.SelectedPlatform).NetworkConfiguration != C8100_BSeries.NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN)
                {
                    throw new Exception("Not supported for VR5 Instrument");
                }
            }

            switch (DLSRef.m_PlatformType)
            {
                case DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES:
                    try
                    {
                        AT4wireless.E2010Driver.StandardFadingProfile eStdFP;
                        
                        ce8100.GetStandardFadeModel((AT4wireless.E2010Driver.HWSet)m_InstrumentChannelIndex,out eStdFP,m_UnitIndex);
                        // The reverse of the offset in SetFadingProfiles: the driver value plus 50
                        // gives the FadingProfileEnum value, so driver value 1 becomes 51, which
                        // is EPA5. EVA200 is written through its own driver constant, so how it
                        // reads back depends on that constant's value.
                        m_FadingProfile = (FadingProfileEnum)(eStdFP + 50);
                        m_FadingProfile_IsDirty = false;

                        // Get LTE Corr Mode
                        AT4wireless.E2010Driver.CorrelationMode corrMode;
                        ce8100.GetCorrelationMode((AT4wireless.E2010Driver.HWSet)m_InstrumentChannelIndex,out  corrMode, m_UnitIndex);
                        // Cast directly, so this relies on the driver's correlation modes sharing
                        // the LOW 0 to CUSTOM 3 numbering.
                        m_LTECorrMode = (LTEMIMOCorrelationEnum)corrMode;
                        m_LTECorrMode_IsDirty = false;

                        // Get MIMO Configuration Scenario
                        AT4wireless.E2010Driver.ConnectionScenario ScenarioEnum;
                        ce8100.GetConnectionState((AT4wireless.E2010Driver.HWSet)m_InstrumentChannelIndex, out ScenarioEnum, m_UnitIndex);
                        // Cast directly, whereas SetMIMOConfig maps through
                        // MapDLSChannelScenarioToE2010. A value written there reads back as the
                        // same MIMOConfigurationEnum only where the two numberings coincide.
                        m_MIMOConfiguration = (MIMOConfigurationEnum)ScenarioEnum;
                        m_MIMOConfiguration_IsDirty = false;

                        rc = DLSResultEnum.DLS_SUCCESS;

                        m_Passed = true;
                    }
                    catch (Exception)
                    {
                        // The driver exception is replaced by a fixed message and only that
                        // message is traced, so the driver's own error text does not reach the
                        // caller.
                        m_Passed = false;
                        DLSMain.InstrumentAPITrace("Error in DLS.SS.CE.Channel.Query");
                        throw new Exception("Error in DLS.SS.CE.Channel.Query");
                    }
                    break;

                // SCR 4.8
                case DLSMain.SupportedPlatforms.PLATFORM_8100_ASERIES:
                    m_Passed = false;
                    DLSMain.InstrumentAPITrace("Query not supported for A-Series platform");
                    throw new Exception("Query not supported for A-Series platform");
            }
            return rc;

        }

        /// <summary>
        /// Picks which one of the three values Query(ChannelPropertyEnum) reads back.
        /// </summary>
        public enum ChannelPropertyEnum { PROP_FADE_PROFILE, PROP_LTE_CORR_MODE, PROP_MIMO_CONFIGURATION };

        /// <summary>
        /// Uses the same VR5 check and platform handling as Query(), but reads and clears only the
        /// chosen property; the other two fields and flags are left as they are.
        /// </summary>
        public DLSResultEnum Query(ChannelPropertyEnum PropertyToQuery)
        {
            DLSResultEnum rc = DLSResultEnum.DLS_ERROR;
            CE2010ChannelEmulator ce8100 = DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR] as CE2010ChannelEmulator;

            m_Passed = false;

            C8100_BSeries c8100 = (C8100_BSeries)DLSRef.SelectedPlaform;
            if ((m_ChannelIndex > 7) && c8100.IsInstrumentPresent[C8100_BSeries.AvailableInstrumentEnum.VR5_1])
            {
                if (((C8100_BSeries)DLSRef.SelectedPlatform).NetworkConfiguration != C8100_BSeries.NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN)
                {
                    throw new System.Exception("Not supported for VR5 Instrument");
                }
            }
            switch (DLSRef.m_PlatformType)
            {
                case DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES:
                    try
                    {
                        AT4wireless.E2010Driver.StandardFadingProfile eStdFP;
                        
                        switch (PropertyToQuery)
                        {
                            case ChannelPropertyEnum.PROP_FADE_PROFILE:
                                ce8100.GetStandardFadeModel((AT4wireless.E2010Driver.HWSet)m_InstrumentChannelIndex, out eStdFP, m_UnitIndex);
                                m_FadingProfile = (FadingProfileEnum)(eStdFP + 50);                                
                                m_FadingProfile_IsDirty = false;
                                break;

                            case ChannelPropertyEnum.PROP_LTE_CORR_MODE:
                                // Get LTE Corr Mode
                                AT4wireless.E2010Driver.CorrelationMode corrMode;
                                ce8100.GetCorrelationMode((AT4wireless.E2010Driver.HWSet)m_InstrumentChannelIndex, out  corrMode, m_UnitIndex);
                                m_LTECorrMode = (LTEMIMOCorrelationEnum)corrMode;
                                m_LTECorrMode_IsDirty = false;
                                break;

                            case ChannelPropertyEnum.PROP_MIMO_CONFIGURATION:
                                // Get MIMO Configuration Scenario
                                AT4wireless.E2010Driver.ConnectionScenario ScenarioEnum;
                                ce8100.GetConnectionState((AT4wireless.E2010Driver.HWSet)m_InstrumentChannelIndex, out ScenarioEnum, m_UnitIndex);
                                m_MIMOConfiguration = (MIMOConfigurationEnum)ScenarioEnum;
                                m_MIMOConfiguration_IsDirty = false;
                                break;

                            // This throw is inside the try, so an unknown property reaches the
                            // caller as the generic query error rather than with this message.
                            default:
                                throw new Exception("Invalid Query Property");
                        }
                        rc = DLSResultEnum.DLS_SUCCESS;
                        m_Passed = true;
                    }
                    catch (Exception)
                    {
                        m_Passed = false;
                        DLSMain.InstrumentAPITrace("Error in DLS.SS.CE.Channel.Query");
                        throw new Exception("Error in DLS.SS.CE.Channel.Query");
                    }
                    break;

                // SCR 4.8
                case DLSMain.SupportedPlatforms.PLATFORM_8100_ASERIES:
                    m_Passed = false;
                    DLSMain.InstrumentAPITrace("Query not supported for A-Series platform");
                    throw new Exception("Query not supported for A-Series platform");
            }
            return rc;

        }

        #endregion

        #region Supporting functions

        /// <summary>
        /// Chooses the path by the bound instrument. The E2010 branch sends a standard profile
        /// only, without Doppler velocity or paths. VR5_HD_SPATIAL_CHANNEL_EMULATOR has no case and
        /// returns without sending anything. Every failure, including NONE, is rethrown as a
        /// DLSException with this method's message.
        /// </summary>
        private void SetFadingProfiles()
        {
            try
            {
                switch (m_InstrumentType)
                {
                    case CEInstrumentType.NONE:
                        throw new Exception("No Channel Emulation Instrument assigned to this channel");

                    case CEInstrumentType.E2010_CHANNEL_EMULATOR:
                        CE2010ChannelEmulator ce8100 = DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR] as CE2010ChannelEmulator;
                        // PROF_OFF is kept for DISABLED (50), the only profile value below EPA5.
                        E2010DriverV2Lib.e_standardFadingProfiles StdFadingProfile = E2010DriverV2Lib.e_standardFadingProfiles.PROF_OFF;

                        // EVA200 is 119, outside the run that starts at 50, so it gets its own
                        // driver constant. Every other value at or above EPA5 is shifted down by
                        // 50; for example, ETU70 (54) becomes 4.
                        if (m_FadingProfile >= FadingProfileEnum.EPA5)  //Set to new profiles and not use the old ones.
                        {
                            if (m_FadingProfile == FadingProfileEnum.EVA200)
                            {
                                StdFadingProfile = E2010DriverV2Lib.e_standardFadingProfiles.PROF_EVA200;
                            }
                            else
                            {
                                StdFadingProfile = (E2010DriverV2Lib.e_standardFadingProfiles)(m_FadingProfile - 50);
                            }
                        }
                        DLSMain.InstrumentAPITrace("CE.SetStandardFadeModel", m_InstrumentChannelIndex, StdFadingProfile);

                        ce8100.SetStandardFadeModel((AT4wireless.E2010Driver.HWSet)m_InstrumentChannelIndex, (AT4wireless.E2010Driver.StandardFadingProfile)StdFadingProfile, m_UnitIndex);
                        break;

                    
                    case CEInstrumentType.SR5500_CHANNEL_EMULATOR:
                        Set5500FadingProile();
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new DLSException("Error in SetFadingProfiles", ex);
            }
        }

        #region SR5500 fadingprofile and wrappers

        /// <summary>
        /// Writes the fade settings to the SR5500 channel object for m_InstrumentChannelIndex.
        /// Non-CUSTOM profiles go through ConfigureFadingModel with one model and the Doppler
        /// velocity; CUSTOM unpacks FadingPaths into parallel arrays for
        /// ConfigureFadingModelCustom. Each branch checks and clears its own flags, so with a
        /// non-CUSTOM profile and only FadingPaths dirty, nothing is sent.
        /// </summary>
        void Set5500FadingProile()
        {
            SR5500ChannelEmulator ce = DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR] as SR5500ChannelEmulator;
            Miroria.WirelessChEmulator.ChannelObj fader = ce.GetChannel(m_InstrumentChannelIndex) as Miroria.WirelessChEmulator.ChannelObj;
            SR5500ChannelEmulator.FadingModels FadingModel = SR5500ChannelEmulator.FadingModels.NONE;
            SR5500ChannelEmulator.FadingModels StdFadingProfile = SR5500ChannelEmulator.FadingModels.NONE;

            if (m_FadingProfile != FadingProfileEnum.CUSTOM)
            {
                // Set only if dirty
                if (m_FadingProfile_IsDirty || m_FadingDoppVelocity_IsDirty)
                {
                    // Both flags are cleared here, which means a Doppler-only change is also
                    // applied through this call. In Commit, this method runs when any of the
                    // fading flags is set.
                    m_FadingDoppVelocity_IsDirty = m_FadingProfile_IsDirty = false;

                    FadingModel = SR5500ChannelEmulator.FadingModels.NONE;

                    // STATIC selects no fading model, the same as the NONE the variable already
                    // holds.
                    if (m_FadingProfile == FadingProfileEnum.STATIC)
                    {                        
                        FadingModel = SR5500ChannelEmulator.FadingModels.NONE;
                    }
                    else
                    {
                        // Profiles from CASE1 upward are shifted down by 100; for example, CASE1
                        // (100) becomes 0 and TU50 (111) becomes 11. Values below CASE1, such as
                        // DISABLED or EPA5, leave the model at NONE.
                        if (m_FadingProfile >= FadingProfileEnum.CASE1)     // Set to new profiles and not use the old ones.
                        {
                            StdFadingProfile = (SR5500ChannelEmulator.FadingModels)(m_FadingProfile - 100);
                        }
                        FadingModel = StdFadingProfile;
                    }
                    ce.ConfigureFadingModel(ref fader, FadingModel, m_dFadingDoppVelocity);
                }
            }
            else
            {
                // Set only if dirty
                if (m_FadingProfile_IsDirty || m_FadingDoppVelocity_IsDirty || m_FadingPaths_IsDirty)
                {
                    m_FadingPaths_IsDirty = m_FadingDoppVelocity_IsDirty = m_FadingProfile_IsDirty = false;

                    // The arrays are sized from FadingPaths, so an empty array sends zero paths. A
                    // null FadingPaths throws here, and SetFadingProfiles rethrows that as a
                    // DLSException.
                    int PathSetSize = m_FadingPaths.Length;
                    bool[] enabled = new bool[PathSetSize];
                    int[] type = new int[PathSetSize];
                    double[] kfac = new double[PathSetSize];
                    double[] delay = new double[PathSetSize];
                    double[] loss = new double[PathSetSize];

                    // Index i in every array describes the same path. ModulationType is passed as
                    // its integer value: STATIC 0, RAYLEIGH 1, RICIAN 2.
                    for (int i = 0; i < PathSetSize; i++)
                    {
                        enabled[i] = m_FadingPaths[i].Enabled;
                        type[i] = (int)m_FadingPaths[i].ModulationType;
                        kfac[i] = m_FadingPaths[i].RicianK;
                        delay[i] = m_FadingPaths[i].Delay;
                        loss[i] = m_FadingPaths[i].Loss;
                    }

                    ce.ConfigureFadingModelCustom(ref fader,
                                                 m_dFadingDoppVelocity,
                                                 enabled,
                                                 type,
                                                 kfac,
                                                 delay,
                                                 loss);

                    
                }
            }
        }

        

        #endregion

        /// <summary>
        /// Only the E2010 branch sends anything; SR5500 throws and VR5_HD does nothing. After the
        /// driver call, Alpha and Beta are rewritten to fixed pairs for LOW, MEDIUM and HIGH, while
        /// CUSTOM keeps the values the user set.
        /// </summary>
        private void SetCorrMode()
        {
            try
            {
                switch (m_InstrumentType)
                {
                    case CEInstrumentType.NONE:
                        throw new Exception("No Channel Emulation Instrument assigned to this channel");

                    case CEInstrumentType.E2010_CHANNEL_EMULATOR:
                        CE2010ChannelEmulator ce8100 = DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR] as CE2010ChannelEmulator;
                        DLSMain.InstrumentAPITrace("CE.SetCorrelationMode",m_InstrumentChannelIndex,m_LTECorrMode, m_UnitIndex);
                        ce8100.SetCorrelationMode((AT4wireless.E2010Driver.HWSet)m_InstrumentChannelIndex, (AT4wireless.E2010Driver.CorrelationMode)m_LTECorrMode, m_UnitIndex);

                        // Set the Alpha + Beta internal DLS vars
                        if (m_LTECorrMode == LTEMIMOCorrelationEnum.LOW)
                        {
                            m_Alpha = 0.0;
                            m_Beta = 0.0;
                        }
                        else if (m_LTECorrMode == LTEMIMOCorrelationEnum.MEDIUM)
                        {
                            m_Alpha = 0.3;
                            m_Beta = 0.9;
                        }
                        else if (m_LTECorrMode == LTEMIMOCorrelationEnum.HIGH)
                        {
                            m_Alpha = 0.9;
                            m_Beta = 0.9;
                        }

                        break;

                    case CEInstrumentType.SR5500_CHANNEL_EMULATOR:
                        throw new Exception("Not supported for 5500 Channel Emulator in DLS");

                }
            }
            catch (Exception ex)
            {
                throw new DLSException("Error in Set Corr. Mode", ex);
            }
        }

        /// <summary>
        /// Maps MIMOConfiguration onto the SR5500 channel configuration. DISABLED selects Dual
        /// without passing a unit index. MIMO_1x2 and MIMO_2x2 select RxDiversity or MIMO_2X2 on
        /// UnitIndex, but only from instrument channel 0; on other channels they are only traced.
        /// MIMO_4x2 and MIMO_4x4 have no case and change nothing.
        /// </summary>
        void SR5500MIMOConfigWrapper()
        {
            SR5500ChannelEmulator ce5500 = DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR] as SR5500ChannelEmulator;
            C8100_BSeries c8100=(C8100_BSeries)DLSRef.SelectedPlatform ; 
            Miroria.WirelessChEmulator.ChannelObj channel = ce5500.GetChannel(m_InstrumentChannelIndex) as Miroria.WirelessChEmulator.ChannelObj;
            DLSLogging.Trace("SR5500MIMOConfigWrapper:" + m_MIMOConfiguration.ToString());
            //Display warning for adders of code
            if (c8100.m_TransmissionActive)
            {
                DLSLogging.InstrumentTrace("SR5500MIMOConfigWrapper::RESETTING PARAMETERS TO DEFAULT DUE TO MIMO CFG CHANGE:", m_MIMOConfiguration.ToString());
            }
            switch (m_MIMOConfiguration)
            {
                case MIMOConfigurationEnum.DISABLED:
                    ce5500.SetChannelConfiguration(SR5500ChannelEmulator.ChannelConfigurationType.Dual);

                    break;

                // Only supported on Channel 0
                case MIMOConfigurationEnum.MIMO_1x2:
                    if (InstrumentChannelIndex == 0)
                    {
                        DLSLogging.Trace("SR5500MIMOConfigWrapper:" + SR5500ChannelEmulator.ChannelConfigurationType.RxDiversity.ToString());
                        ce5500.SetChannelConfiguration(UnitIndex, SR5500ChannelEmulator.ChannelConfigurationType.RxDiversity);
                    }
                    else
                    {
                        DLSLogging.Trace("Warning: Ignoring API, MIMO Configuration always set on the primary channel of the CE");
                    }
                    break;

                // Only supported on Channel 0
                case MIMOConfigurationEnum.MIMO_2x2:
                    if (InstrumentChannelIndex == 0)
                    {
                        DLSLogging.Trace("SR5500MIMOConfigWrapper:" + SR5500ChannelEmulator.ChannelConfigurationType.MIMO_2X2.ToString());
                        ce5500.SetChannelConfiguration(UnitIndex, SR5500ChannelEmulator.ChannelConfigurationType.MIMO_2X2);
                    }
                    else
                    {
                        DLSLogging.Trace("Warning: Ignoring API, MIMO Configuration always set on the primary channel of the CE");
                    }
                    break;
 
            }
        }

        /// <summary>
        /// Fixed mapping to the E2010 connection scenarios. Any value outside the five cases falls
        /// back to the single-channel scenario that DISABLED uses.
        /// </summary>
        AT4wireless.E2010Driver.ConnectionScenario MapDLSChannelScenarioToE2010(MIMOConfigurationEnum dlsMIMO)
        {
            System.Diagnostics.Trace.WriteLine("#### Channel Scenario" + dlsMIMO);

            switch (dlsMIMO)
            {
                case MIMOConfigurationEnum.DISABLED:
                    return AT4wireless.E2010Driver.ConnectionScenario.CH_1OUT_1CH;

                case MIMOConfigurationEnum.MIMO_1x2:
                    return AT4wireless.E2010Driver.ConnectionScenario.CH_1OUT_2CH;

                case MIMOConfigurationEnum.MIMO_2x2:
                    return AT4wireless.E2010Driver.ConnectionScenario.CH_1OUT_4CH;

                case MIMOConfigurationEnum.MIMO_4x2:
                    return AT4wireless.E2010Driver.ConnectionScenario.CH_2OUT_4CH;

                case MIMOConfigurationEnum.MIMO_4x4:
                    return AT4wireless.E2010Driver.ConnectionScenario.CH_3OUT_4C;

                default:
                    return AT4wireless.E2010Driver.ConnectionScenario.CH_1OUT_1CH;

            }
        }

        /// <summary>
        /// E2010 sends the mapped scenario for this instrument channel and unit, and SR5500 goes
        /// through SR5500MIMOConfigWrapper. Any failure comes back as a DLSException.
        /// </summary>
        private void SetMIMOConfig()
        {
            try
            {
                switch (m_InstrumentType)
                {
                    case CEInstrumentType.NONE:
                        throw new Exception("No Channel Emulation Instrument assigned to this channel");

                    case CEInstrumentType.E2010_CHANNEL_EMULATOR:
                        CE2010ChannelEmulator ce8100 = DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR] as CE2010ChannelEmulator;

                        DLSMain.InstrumentAPITrace("CE.SetConnectionScenario", m_InstrumentChannelIndex, m_MIMOConfiguration,m_UnitIndex);

                        AT4wireless.E2010Driver.ConnectionScenario mimo = MapDLSChannelScenarioToE2010(m_MIMOConfiguration);

                        DLSMain.InstrumentAPITrace("CE.SetConnectionScenario MAPPED TO E2010 CE", m_InstrumentChannelIndex, mimo, m_UnitIndex);

                        ce8100.SetConnectionScenario((AT4wireless.E2010Driver.HWSet)m_InstrumentChannelIndex, mimo, m_UnitIndex);

                        DLSLogging.Trace("E2010 #1 Connection Scenario", m_MIMOConfiguration);

                        break;

                    case CEInstrumentType.SR5500_CHANNEL_EMULATOR:
                        SR5500MIMOConfigWrapper();
                        
                        break;

                }
            }
            catch (Exception ex)
            {
                throw new DLSException("Error in Set MIMO configuration", ex);
            }
        }

        /// <summary>
        /// Loads the configuration file into the SR5500 suite. Then, when no LTE transmission is
        /// running, it reads MIMO state back into channels 2 and 3 and re-sends the eNodeB
        /// bandwidth and RF channel. Suite emulation is stopped and unit 0's DEE is disabled before
        /// the load; neither is restarted or re-enabled here.
        /// </summary>
        private void SR5500_LoadConfigurationFile_Wrapper()
        {
            SR5500ChannelEmulator ce5500 = DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR] as SR5500ChannelEmulator;
            // The network emulator is used here only for its TransmissionState after the load.
            CeAirAccess e2010 = DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR] as CeAirAccess;
            Miroria.WirelessChEmulator.Suite SR5500Suite = ce5500.GetSuiteObject() as Miroria.WirelessChEmulator.Suite;
			// The channel emulation has to be stopped before a new config file is loaded
			DLSLogging.Trace("get::SR5500Suite.SuiteEmulation.SuiteEmulationState");
			if (SR5500Suite.SuiteEmulation.SuiteEmulationState != Miroria.WirelessChEmulator.SuiteEmulationStateType.SuiteEmulationStateIdle)
			{
				DLSLogging.Trace("SR5500Suite.SuiteEmulation.SuiteStop");
				SR5500Suite.SuiteEmulation.SuiteStop();
			}

			// DEE must be disabled before loading the config file 
            DLSLogging.Trace("get::SR5500Suite.get_Unit(0).DEE.IsEnabled");
            // Only unit 0's DEE is checked and disabled, whichever unit this channel is on.
            if (SR5500Suite.get_Unit(0).DEE.IsEnabled==true)
            {
                DLSLogging.Trace("set::SR5500Suite.get_Unit(0).DEE.IsEnabled",false);
                SR5500Suite.get_Unit(0).DEE.IsEnabled=false;
            }
			// End of explicit DEE disable block

            DLSMain.InstrumentAPITrace("SR5500Suite.SuiteFile.LoadConfigFile", m_ChannelSettingsFilePath,@"myFader");
            SR5500Suite.SuiteFile.LoadConfigFile(m_ChannelSettingsFilePath, @"myFader");			

            // While transmission is on, nothing is read back, so channels 2 and 3 keep their
            // previous MIMO fields even if the loaded file changed them.
            if (e2010.TransmissionState == true)
            {
                // In a Screening session, so not relevent for data sync

                DLSLogging.Trace("LTE Call Processing on, cannot re-sync parameters");

            }
            else
            {
                    // Adjust and sync MIMO here
                SR5500ChannelEmulator.ChannelConfigurationType ceType = ce5500.GetChannelConfiguration();                    

                    // Channel 2's MIMO configuration is written to the field directly, so no flag
                    // is raised. The two power ratios go through the property and do raise flags
                    // on channels 2 and 3; the SetDirtyBits calls below clear them so Commit does
                    // not send back what was just read. Ratio index 0 goes to channel 2 and index
                    // 1 to channel 3.
                    if (ceType == SR5500ChannelEmulator.ChannelConfigurationType.MIMO_2X2)
                    {
                        DLSRef.SS.ChannelEmulator.Channel[2].m_MIMOConfiguration = MIMOConfigurationEnum.MIMO_2x2;
                        //get MIMO Power ratio
                        DLSRef.SS.ChannelEmulator.Channel[2].MIMOChannelPowerRatio = ce5500.GetMIMOPowerRatio(0);
                        DLSRef.SS.ChannelEmulator.Channel[3].MIMOChannelPowerRatio = ce5500.GetMIMOPowerRatio(1);

                    }
                    // Dual maps back to DISABLED; any other configuration leaves channel 2's MIMO
                    // field unchanged.
                    if (ceType == SR5500ChannelEmulator.ChannelConfigurationType.Dual)
                    {
                        DLSRef.SS.ChannelEmulator.Channel[2].m_MIMOConfiguration = MIMOConfigurationEnum.DISABLED;
                    }

                // When the channel being committed is channel 2 or 3, only its power-ratio flag is
                // cleared. Calling SetDirtyBits(false) on this object would also drop the groups
                // Commit still has to process after the file load.
                if (DLSRef.SS.ChannelEmulator.Channel[2] != this) DLSRef.SS.ChannelEmulator.Channel[2].SetDirtyBits(false);
                else m_MIMOChannelPowerRatio_IsDirty = false;
                if (DLSRef.SS.ChannelEmulator.Channel[3] != this) DLSRef.SS.ChannelEmulator.Channel[3].SetDirtyBits(false);
                else m_MIMOChannelPowerRatio_IsDirty = false;


                // eNodeB 0's bandwidth and RF channel are committed again with their current
                // values, but only when neither has a pending change of its own; pending changes
                // are left for their own Commit.
                if (!DLSRef.SS.LTE.eNodeB[0].PHY.Bandwidth.IsDownLinkBandwidthDirty())
                {
                    global::DevelopmentLibraryServices.SS.LTE.eNodeB.Bandwidth.BandwidthEnum BW=DLSRef.SS.LTE.eNodeB[0].PHY.Bandwidth.DownlinkBandWidth;
                    DLSRef.SS.LTE.eNodeB[0].PHY.Bandwidth.Commit(BW);
                }

                if (!DLSRef.SS.LTE.eNodeB[0].PHY.RFChannel.IsRFChannelParametersDirty())
                {
                    Int16 EARFCN = DLSRef.SS.LTE.eNodeB[0].PHY.RFChannel.FrequencyBand;
                    Int32 DLEARFCN = DLSRef.SS.LTE.eNodeB[0].PHY.RFChannel.DLeARFCN;
                    DLSRef.SS.LTE.eNodeB[0].PHY.RFChannel.Commit(EARFCN, DLEARFCN);
                }

            }
        }

        /// <summary>
        /// Only SR5500 can load a configuration file; NONE and E2010 throw, and every failure is
        /// wrapped in a DLSException.
        /// </summary>
        private void LoadConfigurationFile()
        {

            try
            {
                switch (m_InstrumentType)
                {
                    case CEInstrumentType.NONE:
                        throw new Exception("No Channel Emulation Instrument assigned to this channel");

                    case CEInstrumentType.E2010_CHANNEL_EMULATOR:
                        throw new Exception("Not supported for E2010 Channel Emulator in DLS");

                    case CEInstrumentType.SR5500_CHANNEL_EMULATOR:
                        SR5500_LoadConfigurationFile_Wrapper();
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new DLSException("Error in LoadConfigurationFile", ex);
            }
        }

        /// <summary>
        /// Enables or disables MIMO h according to MIMOConfiguration, then writes two h values
        /// derived from MIMOChannelPowerRatio to the channel looked up by instrument channel alone.
        /// </summary>
        private void SR5500_SetMIMOPowerRatio_Wrapper()
        {
            SR5500ChannelEmulator ce5500 = DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR] as SR5500ChannelEmulator;
            Miroria.WirelessChEmulator.ChannelObj channel= ce5500.GetChannel(m_InstrumentChannelIndex) as Miroria.WirelessChEmulator.ChannelObj;

            if (m_MIMOConfiguration == MIMOConfigurationEnum.DISABLED)
            {
                DLSMain.InstrumentAPITrace("SR5500Suite.get_Unit(0).Channel.set_MIMO_hEnabled", false);
                channel.set_MIMO_hEnabled(m_InstrumentChannelIndex, false);
            }
            else
            {
                DLSMain.InstrumentAPITrace("SR5500Suite.get_Unit(0).Channel.set_MIMO_hEnabled", true);
                channel.set_MIMO_hEnabled(m_InstrumentChannelIndex, true);
            }

            // The two values sit half the ratio on either side of the ratio. With a ratio of 6,
            // the offset is 3, giving 3 and 9, which differ by 6.
            double MIMOChannelPowerRatio_h_offset = m_MIMOChannelPowerRatio / 2;

            // Instrument channel 0 gets the lower value on h index 0 and the higher on index 1;
            // every other channel gets the same two values with the indexes swapped.
            if (m_InstrumentChannelIndex == 0)
            {
                DLSMain.InstrumentAPITrace("SR5500Suite.get_Unit(0).Channel.set_MIMO_h", 0, m_MIMOChannelPowerRatio - MIMOChannelPowerRatio_h_offset);
                channel.set_MIMO_h(0,(m_MIMOChannelPowerRatio - MIMOChannelPowerRatio_h_offset));
                DLSMain.InstrumentAPITrace("SR5500Suite.get_Unit(0).Channel.set_MIMO_h", 1, m_MIMOChannelPowerRatio + MIMOChannelPowerRatio_h_offset);
                channel.set_MIMO_h(1,(m_MIMOChannelPowerRatio + MIMOChannelPowerRatio_h_offset));
            }
            else
            {
                // Other way around
                DLSMain.InstrumentAPITrace("SR5500Suite.get_Unit(0).Channel.set_MIMO_h", 1, m_MIMOChannelPowerRatio - MIMOChannelPowerRatio_h_offset);
                channel.set_MIMO_h(1, (m_MIMOChannelPowerRatio - MIMOChannelPowerRatio_h_offset));
                DLSMain.InstrumentAPITrace("SR5500Suite.get_Unit(0).Channel.set_MIMO_h", 0, m_MIMOChannelPowerRatio + MIMOChannelPowerRatio_h_offset);
                channel.set_MIMO_h(0, (m_MIMOChannelPowerRatio + MIMOChannelPowerRatio_h_offset));
            }
        }
        /// <summary>
        /// Sets the MIMO ratio. set_MIMO_hEnabled(hset, bool bEnabled) sets the MIMO modulation enable/disable state. 
        /// set_MIMO_h(hset, dValue) is used to get and set the MIMO modulation ratio.
        /// </summary>
        private void SetMIMOPowerRatio()
        {
            try
            {
                // Only SR5500 is handled. NONE and E2010 throw, and every failure is rewrapped as
                // a DLSException.
                switch (m_InstrumentType)
                {
                    case CEInstrumentType.NONE:
                        throw new Exception("No Channel Emulation Instrument assigned to this channel");

                    case CEInstrumentType.E2010_CHANNEL_EMULATOR:
                        throw new Exception("Channel Power Ratio not supported for the E2010 Channel Emulator");

                    case CEInstrumentType.SR5500_CHANNEL_EMULATOR:
                        SR5500_SetMIMOPowerRatio_Wrapper();
                        break;

                }
            }
            catch (Exception ex)
            {
                throw new DLSException("Error in Set MIMO configuration", ex);
            }
        }

        private void SR5500_SetChannelPowerOffset_Wrapper()
        {
            SR5500ChannelEmulator ce5500 = DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR] as SR5500ChannelEmulator;
            Miroria.WirelessChEmulator.ChannelObj channel= ce5500.GetChannel(m_InstrumentChannelIndex) as Miroria.WirelessChEmulator.ChannelObj;
            int UnitIndex=0; //Unit Index is always 0 for B and D series products.
            // With any unit count other than 2, this channel's own UnitIndex is not used at all.
            if (ce5500.NumberOfUnits == 2)  UnitIndex = this.UnitIndex; //Support for QSeries products
            ce5500.SetChannelPowerOffset(UnitIndex,m_InstrumentChannelIndex, m_ChannelPowerOffset);
        }

        private void SetChannelPowerOffset()
        {
            try
            {
                // Only SR5500 is handled; NONE and E2010 throw, VR5_HD does nothing, and failures
                // come back as a DLSException.
                switch (m_InstrumentType)
                {
                    case CEInstrumentType.NONE:
                        throw new Exception("No Channel Emulation Instrument assigned to this channel");
                    case CEInstrumentType.E2010_CHANNEL_EMULATOR:
                        throw new Exception("Channel Power Offsets not supported for the E2010 Channel Emulator");
                    case CEInstrumentType.SR5500_CHANNEL_EMULATOR:
                        SR5500_SetChannelPowerOffset_Wrapper();
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new DLSException("Error in Set MIMO configuration", ex);
            }
        }

        /// <summary>
        /// Only SR5500 is handled: the stored crest factor is written to the channel object. NONE
        /// and E2010 throw and are rewrapped as a DLSException.
        /// </summary>
        private void SetCrestFactor()
        {
            try
            {
                switch (m_InstrumentType)
                {
                    case CEInstrumentType.NONE:
                        throw new Exception("No Channel Emulation Instrument assigned to this channel");
                    case CEInstrumentType.E2010_CHANNEL_EMULATOR:
                        throw new Exception("Crest Factor is not supported for LTE CE2010");
                    case CEInstrumentType.SR5500_CHANNEL_EMULATOR:
                        SR5500_SetCrestFactor_Wrapper();
                        break;
                }
            }
            catch (Exception ex)
            {
                throw new DLSException("Error in Set Crest Factor configuration", ex);
            }
        }

        /// <summary>
        /// Reads ChanOutputLevel from the channel addressed by both unit and instrument channel,
        /// unlike the MIMO and fading wrappers, which look the channel up by instrument channel
        /// alone.
        /// </summary>
        private double SR5500_GetChanOutputPower_Wrapper()
        {
            double iop = 0.0;
            SR5500ChannelEmulator ce5500 = DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR] as SR5500ChannelEmulator;
            Miroria.WirelessChEmulator.ChannelObj channel = ce5500.GetChannel(m_UnitIndex, m_InstrumentChannelIndex) as Miroria.WirelessChEmulator.ChannelObj;
            iop = channel.ChanOutputLevel;
            return iop;
        }

        /// <summary>
        /// This wrapper intentionally created to be used internally only for SR5500
        /// </summary>
        /// <returns></returns>
        private double SR5500_GetCrestFactor_Wrapper()
        {
            SR5500ChannelEmulator ce5500 = DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR] as SR5500ChannelEmulator;
            Miroria.WirelessChEmulator.ChannelObj channel = ce5500.GetChannel(m_UnitIndex, m_InstrumentChannelIndex) as Miroria.WirelessChEmulator.ChannelObj;            
            return channel.ChanCrestFactor;
        }

        private void SR5500_SetCrestFactor_Wrapper()
        {
            SR5500ChannelEmulator ce5500 = DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR] as SR5500ChannelEmulator;
            Miroria.WirelessChEmulator.ChannelObj channel = ce5500.GetChannel(m_UnitIndex, m_InstrumentChannelIndex) as Miroria.WirelessChEmulator.ChannelObj;            
            DLSMain.InstrumentAPITrace("SR5500_SetCrestFactor_Wrapper:To:" + m_dCrestFactor.ToString());
            // Sends the field value as it stands; no range check is made here.
            channel.ChanCrestFactor = m_dCrestFactor;
        }

        /// <summary>
        /// Returns 0 in validation mode and for NONE, E2010 and VR5_HD. NONE and E2010 are traced
        /// rather than thrown, so reading the property never fails for them. Only the SR5500 read
        /// can fail, and that is rethrown as a DLSException.
        /// </summary>
        private double GetChanOutputPower()
        {
            double rc = 0;
            try
            {
                if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    return rc;
                }
                switch (m_InstrumentType)
                {
                    case CEInstrumentType.NONE:
                        DLSLogging.Trace("No Channel Emulation Instrument assigned to this channel");
                        break;
                    case CEInstrumentType.E2010_CHANNEL_EMULATOR:
                        DLSLogging.Trace("Channel Output Power not supported for the E2010 Channel Emulator");
                        break;
                    case CEInstrumentType.SR5500_CHANNEL_EMULATOR:
                        rc = SR5500_GetChanOutputPower_Wrapper();
                        break;
                }
                return rc;
            }
            catch (Exception ex)
            {
                throw new DLSException("Error in GetChanOutputPower()", ex);
            }
        }

        /// <summary>
        /// The validation-mode check repeats the one inside GetChanOutputPower, so both properties
        /// return 0 in that mode. The value comes back unchanged.
        /// </summary>
        private double GetChanOutputPowerAsRSTP()
        {
            double rc = 0;
            try
            {
                if (DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                {
                    return rc;
                }
                rc = GetChanOutputPower();
                return rc;
            }
            catch (Exception ex)
            {
                throw new DLSException("Error in GetChanOutputPower()", ex);
            }
        }

        /// <summary>
        /// Sends Alpha and Beta for this instrument channel and unit to the E2010. Commit reaches
        /// it only after the CUSTOM check; SR5500 throws, and VR5_HD does nothing.
        /// </summary>
        private void SetCorrMatrixParameters()
        {
            try
            {
                switch (m_InstrumentType)
                {
                    case CEInstrumentType.NONE:
                        throw new Exception("No Channel Emulation Instrument assigned to this channel");

                    case CEInstrumentType.E2010_CHANNEL_EMULATOR:
                        CE2010ChannelEmulator ce8100 = DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR] as CE2010ChannelEmulator;
                        DLSMain.InstrumentAPITrace("CE.SetCorrelationMode", m_InstrumentChannelIndex, m_LTECorrMode, m_UnitIndex);
                        ce8100.SetCorrelationMatrixParameters((AT4wireless.E2010Driver.HWSet)m_InstrumentChannelIndex, m_Alpha, m_Beta, m_UnitIndex);
                        break;

                    case CEInstrumentType.SR5500_CHANNEL_EMULATOR:
                        throw new Exception("Not supported for 5500 Channel Emulator in DLS");

                }
            }
            catch (Exception ex)
            {
                throw new DLSException("Error in Set Corr. Matrix Parameters", ex);
            }
        }
		#endregion Supporting functions

		#region type Definitions

		/// <summary>
		/// One path of a custom fading profile. Set5500FadingProile copies each field into parallel
		/// arrays, so a path's position in FadingPaths is its position in every array passed on.
		/// </summary>
		[Serializable()]
        public class FadingPath
        {
            public bool Enabled;
            public FadingModulationEnum ModulationType;
            public double RicianK;
            public double Delay;
            public double Loss;
        }

        /// <summary>
        /// Passed to the SR5500 as its integer value by Set5500FadingProile.
        /// </summary>
        public enum FadingModulationEnum
        {
            STATIC = 0,
            RAYLEIGH = 1,
            RICIAN = 2
        };

        /// <summary>
        /// Cast directly to and from the E2010 correlation mode, so these numbers are relied on to
        /// match it. Only CUSTOM allows Alpha and Beta to be committed.
        /// </summary>
        public enum LTEMIMOCorrelationEnum
        {
            LOW = 0,
            MEDIUM = 1,
            HIGH = 2,
            CUSTOM = 3,
        };

        /// <summary>
        /// Two numeric bands are used. Values from 50 become E2010 profiles by subtracting 50 and
        /// are read back by adding 50; values from CASE1 (100) become SR5500 models by subtracting
        /// 100. EVA200 (119) gets explicit handling in the E2010 branch, and CUSTOM (117) and
        /// STATIC (118) in the SR5500 branch.
        /// </summary>
        public enum FadingProfileEnum
        {
            DISABLED = 50, // Standard 3GPP LTE Profiles below, match e2010 enums
            EPA5 = 51,
            EVA5 = 52,
            EVA70 = 53,
            EVA200 = 119,
            ETU70 = 54,
            ETU300 = 55,
            CQI = 56,
            HST = 57,
            ETU30 = 66,
            CASE1 = 100,
            CASE2 = 101,
            CASE3 = 102,
            CASE6 = 103,
            PA3 = 104,
            PB3 = 105,
            VA30 = 106,
            VA120 = 107,
            HT100 = 108,
            RA250 = 109,
            TU3 = 110,
            TU50 = 111,
            HIGH_SPEED_TRAIN = 112,
            MOVING_PROPAGATION = 113,
            BIRTH_DEATH_PROPAGATION = 114,
            TU1_5 = 115,
            RA130 = 116,
            CUSTOM = 117,
            STATIC = 118
        };



        /// <summary>
        /// MIMO_4x2 and MIMO_4x4 are mapped only for E2010; SR5500MIMOConfigWrapper has no case for
        /// them.
        /// </summary>
        public enum MIMOConfigurationEnum
        {
            DISABLED = 0,
            MIMO_1x2 = 1,
            MIMO_2x2 = 2,
            MIMO_4x2 = 3,
            MIMO_4x4 = 4,
        };

        /// <summary>
        /// Every Set* switch handles only the first three values. For a channel bound to
        /// VR5_HD_SPATIAL_CHANNEL_EMULATOR, those methods make no instrument call and raise no
        /// error, and Commit still clears the flags.
        /// </summary>
        public enum CEInstrumentType
        {
            NONE,
            E2010_CHANNEL_EMULATOR,
            SR5500_CHANNEL_EMULATOR,
            VR5_HD_SPATIAL_CHANNEL_EMULATOR
        }
        /// <summary>
        /// Identifies the respective E2010, SR5500, Multiviewer unit remote fader input connector.  
        /// </summary>
        public enum InstrumentRFEnum
        {
            /// <summary>
            /// Stored through SetInstrumentRFMapping and returned by InstrumentRFMapping; no method
            /// in this class reads it otherwise.
            /// </summary>
            NONE = 0,
            E2010_UNIT1_CELL1_RF1 = 1,
            E2010_UNIT1_CELL1_RF2 = 2,
            E2010_UNIT1_CELL2_RF1 = 3,
            E2010_UNIT1_CELL2_RF2 = 4,
            E2010_UNIT2_CELL1_RF1 = 5,
            E2010_UNIT2_CELL1_RF2 = 6,
            E2010_UNIT2_CELL2_RF1 = 7,
            E2010_UNIT2_CELL2_RF2 = 8,
            SR3420_UNIT1_RF1 = 10,
            SR3420_UNIT1_RF2 = 11,
            SR3420_UNIT2_RF1 = 12,
            SR3420_UNIT2_RF2 = 13,
            SR3452_UNIT1_RF1 = 20,
            SR3452_UNIT2_RF1 = 21
        }
        /// <summary>
        /// Identifies the respective E2010, SR5500, Multiviewer unit remote fader input connector.  
        /// </summary>
        public enum RFUnitChannelEnum
        {
            E2010_Unit_1_Fader_RF_A,
            E2010_Unit_1_Fader_RF_B,
            SR5500_Unit_1_Fader_RF_A,
            SR5500_Unit_1_Fader_RF_B,
            SR5500_Unit_2_Fader_RF_A,
            SR5500_Unit_2_Fader_RF_B,
            E2010_Unit_2_Fader_RF_A,
            E2010_Unit_2_Fader_RF_B,
            VR5_Unit_1_Fader_RF_A1,
            VR5_Unit_1_Fader_RF_A2,
            VR5_Unit_1_Fader_RF_A3,
            VR5_Unit_1_Fader_RF_A4,
            VR5_Unit_1_Fader_RF_A5,
            VR5_Unit_1_Fader_RF_A6,
            VR5_Unit_1_Fader_RF_A7,
            VR5_Unit_1_Fader_RF_A8
        }
        #endregion
		/// <summary>
		/// SR5500 and VR5 have 15 dB as the default crest factor for the fader(s)
		/// </summary>
		public const double DEFAULT_SR5500_CREST_FACTOR = 15;
		/// <summary>
		/// VR5 default crest factor, same as the SR5500
		/// </summary>
		public const double DEFAULT_VR5_CREST_FACTOR = 15;
	}
}
