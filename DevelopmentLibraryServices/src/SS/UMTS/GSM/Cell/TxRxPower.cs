/*
 * Sets a GSM cell's downlink power on a test platform, either directly on the GERAN network
 * emulator's BTS or through a channel emulator that sits after it. Setting PowerLevel,
 * DownlinkLoss or UplinkLoss marks the step dirty, and Commit only drives instruments while that
 * flag is set, clearing it first. In the 6-UTRAN/4-GSM setup with an 8960 present, Commit drives a
 * VR5 emulator through SetCEBoundPowerFor8960. Otherwise it reloads the platform path losses and
 * either programs the BTS directly or, for certain SR5500 channel mappings, holds the BTS at
 * MaxGSMPowerlever and makes up the requested level on the SR5500 output. Both dirty paths read
 * the cell's downlink frequency, so the RF channel must be configured before committing.
 */
using System;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    /// <summary>
    /// Hidden from designers and editors; ConfigurePowerLevel below is the visible, COM-exposed
    /// subclass with the same behaviour.
    /// </summary>
    [Serializable()]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class TxRxPower : BaseConfigurationStep
    {
        // Parameters for Configure Methods
        public const int SR5500_CHANNEL_0 = 0;
        public const int SR5500_CHANNEL_1 = 1;
        /// <summary>
        /// Set by every property setter and by Initializevars, then tested and cleared by Commit;
        /// while it is false, Commit does no instrument work and still returns success.
        /// </summary>
        bool m_PowerLevelParams_IsDirty;
        /// <summary>
        /// Ceiling in dBm for the BTS power in SetCEBoundPower, and the base of the VR5 cap in
        /// SetCEBoundPowerFor8960, where it is raised by 15 minus the channel's crest factor.
        /// </summary>
        public const double MaxGSMPowerlever = -20;

        /// <summary>
        /// Owning cell, through which the whole chain GSMRef.UMTSRef.DLSRef to platform and
        /// instruments is reached, so it must be set before Commit; it is not serialized, so a
        /// deserialized step has it null until it is reassigned.
        /// </summary>
        [NonSerialized]
        internal Cell BTSRef = null;
        internal EnableCell m_CellTrxEnable = null;

        double m_PowerLevel;
        /// <summary>
        /// On every dirty Commit both losses are overwritten with the platform's path loss, and
        /// SetCEBoundPower then adds the fader input loss to the downlink loss, so a value written
        /// through the properties only marks the step dirty and is never what gets programmed.
        /// </summary>
        double m_DownlinkLoss;
        double m_UplinkLoss;

        #region parameter properties

        /// <summary>
        /// Requested cell power; Commit(double) sets it and commits in one call.
        /// </summary>
        public double PowerLevel
        {
            get { return m_PowerLevel; }
            set { m_PowerLevel = value; m_PowerLevelParams_IsDirty = true; }
        }

        public double DownlinkLoss
        {
            get { return m_DownlinkLoss; }
            set { m_DownlinkLoss = value; m_PowerLevelParams_IsDirty = true; }
        }

        public double UplinkLoss
        {
            get { return m_UplinkLoss; }
            set { m_UplinkLoss = value; m_PowerLevelParams_IsDirty = true; }
        }
        #endregion

        public TxRxPower(Cell instance)
        {
            BTSRef = instance;
            Initializevars();
        }
        /// <summary>
        /// Lets other classes force or suppress reprogramming on the next Commit without changing
        /// any value.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_PowerLevelParams_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// Defaults are power -50 and both losses 0, and the step is marked dirty, so the first
        /// Commit always programs hardware.
        /// </summary>
        private void Initializevars()
        {
            m_DownlinkLoss = 0;
            m_UplinkLoss = 0;
            m_PowerLevel = -50;
            SetDirtyBits(true);
        }

        public override DLSResultEnum Commit()
        {
            DLSResultEnum dlsReturn = DLSResultEnum.DLS_ERROR;

            // Handles are looked up on every commit; the casts throw InvalidCastException if the
            // selected platform is not a C8100_BSeries or the emulator handle is not an
            // AAHSWrapper.
            AAHSWrapper GeranNetworkEmulator = (AAHSWrapper)BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
            AirAccessHSLib.GERANNEBSC GeranNEBSC = (AirAccessHSLib.GERANNEBSC)GeranNetworkEmulator.GERANNEBSC;
            C8100_BSeries platform = (C8100_BSeries)BTSRef.GSMRef.UMTSRef.DLSRef.SelectedPlaform;

            double Frequency = 0;

            // 8960 path: the losses are refreshed but SetCEBoundPowerFor8960 does not read them;
            // the level is set on VR5 unit 0, port 7, and the GERAN BTS is not programmed here.
            if (platform.NetworkConfiguration == C8100_BSeries.NetworkConfigurationEnum.NetworkConfig_6UTRAN_4GSM &&
                platform.IsInstrumentPresent[C8100_BSeries.AvailableInstrumentEnum.Agilent8960])
            {
                if (m_PowerLevelParams_IsDirty)
                {
                    // Cleared before the instrument calls, so if one of them throws, the next
                    // Commit does nothing unless a property is set again or SetDirtyBits(true) is
                    // called.
                    m_PowerLevelParams_IsDirty = false;

                    Frequency = BTSRef.PHY.ConfigureRFChannel.DLFrequency;

                    m_DownlinkLoss = platform.GetPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA, Frequency, false, true);
                    m_UplinkLoss = platform.GetPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA, Frequency, false, true, false);

                    SetCEBoundPowerFor8960(0, 7);
                }
            }

            else if (m_PowerLevelParams_IsDirty)
            {
                m_PowerLevelParams_IsDirty = false;

                Frequency = BTSRef.PHY.ConfigureRFChannel.DLFrequency;

                Frequency = BTSRef.PHY.ConfigureRFChannel.DLFrequency;
                m_DownlinkLoss = platform.GetPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA, Frequency, false, true);
                m_UplinkLoss = platform.GetPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA, Frequency, false, true, false);



                // The loss read with the fourth argument false replaces the values from the
                // previous two reads, and it is both stored here and pushed to the cell's PHY
                // ConfigurePowerLevel step.
                double InternalPathLoss = platform.GetPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA, Frequency, false, false);
                BTSRef.PHY.ConfigurePowerLevel.DownlinkLoss = InternalPathLoss; m_DownlinkLoss = InternalPathLoss;

                InternalPathLoss = platform.GetPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA, Frequency, false, false, false);
                BTSRef.PHY.ConfigurePowerLevel.UplinkLoss = InternalPathLoss; m_UplinkLoss = InternalPathLoss;
                bool ceBoundPowerSet = false;
               
                // SR5500 path for a BTS wired through channel-emulator channel 2 (RF1) in the
                // 1eNB+1GERAN setup, where SetCEBoundPower(0, 0) maps to that same index 2;
                // validation mode skips it, so the BTS is programmed directly instead.
                if (BTSRef.GSMRef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF1)
                {
                    if (platform.NetworkConfiguration == C8100_BSeries.NetworkConfigurationEnum.NetworkConfig_1eNB_1GERAN)
                    {
                        if (BTSRef.GSMRef.UMTSRef.DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)    //affects some tests
                        {
                            SetCEBoundPower(0, 0);
                            ceBoundPowerSet = true;
                        }
                    }
                }

                // Same for channel 3 (RF2) in the setups with a UTRAN cell, where (0, 1) maps to
                // index 3; the two configuration tests compare against different values, so at
                // most one SetCEBoundPower call happens per commit.
                if (BTSRef.GSMRef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF2)
                {
                    if (platform.NetworkConfiguration == C8100_BSeries.NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN ||
                        platform.NetworkConfiguration == C8100_BSeries.NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN_1GERAN)
                    {
                        if (BTSRef.GSMRef.UMTSRef.DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)//affects some tests
                        {
                            SetCEBoundPower(0, 1);
                            ceBoundPowerSet = true;
                        }
                    }
                }

                // Only runs when SetCEBoundPower did not, since that already sets the BTS to the
                // ceiling and produces the cell level on the SR5500.
                if (!ceBoundPowerSet)
                    GeranNEBSC.BTS[BTSRef.BTSIndex + 1].SetPowerLevelParams(m_PowerLevel, m_DownlinkLoss, m_UplinkLoss);
            }

            // Success is returned whenever no exception escapes, even when nothing was dirty;
            // failures reach the caller only as exceptions.
            dlsReturn = DLSResultEnum.DLS_SUCCESS;
            return dlsReturn;
        }

        /// <summary>
        /// Headroom above the base limit, equal to 15 minus the crest factor of the mapped channel:
        /// crest factor 10 gives 5, and crest factor 18 gives -3.
        /// </summary>
        private double GetCrestFactorAdjustment(int MappedChanNdx)
        {
            return 15 - BTSRef.GSMRef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[MappedChanNdx].CrestFactor;
        }

        /// <summary>
        /// Holds the BTS at MaxGSMPowerlever and produces the requested cell power on SR5500 output
        /// (UnitNo, Channel), computed as PowerLevel plus the downlink loss and capped at -30 plus
        /// the crest-factor headroom. Because it adds the fader input loss to m_DownlinkLoss,
        /// Commit must reload that field right before each call.
        /// </summary>
        internal void SetCEBoundPower(int UnitNo, int Channel)
        {
            try
            {
                C8100_BSeries platform = (C8100_BSeries)BTSRef.GSMRef.UMTSRef.DLSRef.SelectedPlaform;
                AAHSWrapper GeranNetworkEmulator = (AAHSWrapper)BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                SR5500ChannelEmulator SR5500 = (SR5500ChannelEmulator)BTSRef.GSMRef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
                AirAccessHSLib.GERANNEBSC GeranNEBSC = (AirAccessHSLib.GERANNEBSC)GeranNetworkEmulator.GERANNEBSC;
                double InputPower1;
                double InputPower2;
                double NewOutput;
                double MaxBoundPowerlever;
                int MappedChan;

                DLSLogging.Trace(new object[] { "-------------------------------------------------------------------------------" });
                DLSLogging.Trace(new object[] { "-------------------------------------------------------------------------------" });
                DLSLogging.Trace(new object[] { "------------GSM CE-bound Power Level Adjustments -------------------------------" });
                DLSLogging.Trace(new object[] { "-------------------------------------------------------------------------------" });
                DLSLogging.Trace(new object[] { "-------------------------------------------------------------------------------" });

                InputPower1 = 0;
                InputPower2 = 0;
                NewOutput = 0;
                MaxBoundPowerlever = MaxGSMPowerlever;                 //sr5500 has a max of 0 but GERAN NB says -22 so reduce further to max +3dBm on CE side (1dBm pad AAM-560/AAF on combiner)

                /*
                 * GERAN CE-Bound Power levels are {-24 .... 0} dBm 
                 * Network Emulators Cell strength levels {-30 .. -10} dBm??	;for AAHS NB_PowerLevelDlMax : -13  //to avoid -3 max. CE input power at 0.5 dB step
                 * 
                 * From GERAN Network Emulator Cell power is specified as : 
                 * "Power Level Control. This parameter defines the signal source power level (the level at the outputs of the attached BTSs) 
                 *  the indication should be between {-30 .. +10} dBm."
                 */
                DLSLogging.Trace(new object[] { "GERAN NE GSMMaxBoundPowerLevel ", MaxBoundPowerlever });
                //*********ensure that the cell power is limited to +3 dBm maximum, which MAX AWGN level, it is also max dynamic range for CE****
                //add in downlink cable and freq loss internal to platform to get loss from each CEIn port of the combiner
                m_DownlinkLoss += ((C8100_BSeries)BTSRef.GSMRef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_GSM,
                    BTSRef.PHY.ConfigureRFChannel.DLFrequency, false, false, true);

                double InputLevel_GSM = MaxBoundPowerlever + 60;

                string strFormula = "AAHS.GERANNE.BSC.BTS[" + (BTSRef.BTSIndex + 1).ToString() + "].SetPowerLevelParams";
                // The BTS gets the ceiling power with zero downlink loss and the current uplink
                // loss; the SR5500 output then carries the difference down to the requested level.
                DLSMain.InstrumentAPITrace(strFormula, new object[] { MaxBoundPowerlever, 0, UplinkLoss });
                GeranNEBSC.BTS[BTSRef.BTSIndex + 1].SetPowerLevelParams(MaxBoundPowerlever, 0, UplinkLoss);// Emulator limit our cell power to -20 dBm, so we'll amend the desired power to the valid level

                // Example: PowerLevel -50 with DownlinkLoss 12 gives -38; with crest factor 10 the
                // cap is -30 + 5 = -25, so -38 passes unchanged, while PowerLevel -10 gives 2 and
                // is cut to -25.
                double TheoreticalNewOutput = m_PowerLevel + DownlinkLoss; //DownlinkLoss already inverted
                DLSLogging.Trace(new object[] { "Post-Registration 5500 Channel Output calculated as (Theoretical Power, Cell Power, DL Loss) = ", TheoreticalNewOutput, m_PowerLevel, DownlinkLoss });

                // Unit and channel become an emulator channel index: (0,0) gives 2, (0,1) gives 3,
                // (1,0) gives 4 and (1,1) gives 5; a result outside 2 to 5 throws.
                MappedChan = 2 + UnitNo * 2 + Channel;
                if (MappedChan < 2 || MappedChan > 5)
                    throw new DLSException("Invalid Mapped Channel (must be 2 - 5)");

                if (TheoreticalNewOutput > -30 + GetCrestFactorAdjustment(MappedChan))
                {
                    TheoreticalNewOutput = -30 + GetCrestFactorAdjustment(MappedChan);
                    DLSLogging.Trace(new object[] { "*************************************WARNING ****************************************************" });
                    DLSLogging.Trace(new object[] { "Cell Power was too high for this configuration so it was coerced to max value (max 5500 Output = -30 + CrestFactor Delta : Cell Power, DL Loss, CFDelta", m_PowerLevel, DownlinkLoss, GetCrestFactorAdjustment(MappedChan) });
                    DLSLogging.Trace(new object[] { "************************************************************************************************" });
                }

                DLSLogging.Trace(new object[] { "Post-Registration 5500 Channel Output calculated as = ", TheoreticalNewOutput });
                NewOutput = TheoreticalNewOutput;

                // The fixed one-second sleeps around setting the level, the autoset and the
                // measurements add up to about five seconds per call.
                System.Threading.Thread.Sleep(1000);
                SR5500.SetChannelOutputLevel(UnitNo, Channel, NewOutput);
                System.Threading.Thread.Sleep(1000);   //may be needed to let higher power stabilise before pad is autoset
                // AutoSetLevel only runs while the platform's m_TransmissionActive is true;
                // otherwise only a trace is written.
                bool mTransmissionActive = ((C8100_BSeries)BTSRef.GSMRef.UMTSRef.DLSRef.SelectedPlaform).m_TransmissionActive;
                if (mTransmissionActive == true)
                    SR5500.AutoSetLevel(UnitNo, Channel);
                else
                {
                    DLSLogging.Trace(new object[] { "Call Processing inactive, cannot perform Autoset" });
                }
                System.Threading.Thread.Sleep(1000);   //may be needed to let higher power stabilise before pad is autoset

                // Both input levels of the unit are read for the trace only; nothing is returned
                // or checked.
                InputPower1 = SR5500.GetMeasChannelInputLevel(UnitNo, 0);
                InputPower2 = SR5500.GetMeasChannelInputLevel(UnitNo, 1);
                System.Threading.Thread.Sleep(1000);
                DLSLogging.Trace(new object[] { "measured input powers for chan1, chan2 : ", InputPower1, InputPower2 });

                System.Threading.Thread.Sleep(1000);
            }
            catch (Exception e)
            {
                // Every exception, including the DLSException for a bad channel, is wrapped in a
                // new DLSException.
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// Setting PowerLevel marks the step dirty, so this overload always reprograms.
        /// </summary>
        public DLSResultEnum Commit(double Power)
        {
            PowerLevel = Power;
            return Commit();
        }

        /// <summary>
        /// VR5 counterpart used with the 8960. It parks the input port at MaxGSMPowerlever, then
        /// programs the mapped output port, and the next port for MIMO 1x2, with PowerLevel capped
        /// at -20 plus the crest-factor headroom and raised by that port's downlink cable loss.
        /// Last, it autosets the input when transmission is active. Port numbers are 1-based, since
        /// DLCableLoss is indexed with the port number minus one.
        /// </summary>
        internal void SetCEBoundPowerFor8960(int UnitNo, int Channel)
        {
            try
            {
                VR5ChannelEmulator VR5 = (VR5ChannelEmulator)BTSRef.GSMRef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR];
                C8100_BSeries platform = (C8100_BSeries)BTSRef.GSMRef.UMTSRef.DLSRef.SelectedPlaform;

                DLSLogging.Trace(new object[] { "-------------------------------------------------------------------------------" });
                DLSLogging.Trace(new object[] { "-------------------------------------------------------------------------------" });
                DLSLogging.Trace(new object[] { "------------CE-bound Power Level Adjustments ----------------------------------" });
                DLSLogging.Trace(new object[] { "-------------------------------------------------------------------------------" });
                DLSLogging.Trace(new object[] { "-------------------------------------------------------------------------------" });

                DLSLogging.Trace(new object[] { "8960 MaxBoundPowerLevel ", MaxGSMPowerlever });
                // All four start at the requested power; only MappedPower and DiversityPower are
                // capped before use.
                double MappedPower = m_PowerLevel;
                double CarrierPower = m_PowerLevel;
                double DiversityPower = m_PowerLevel;
                double NewOutput = m_PowerLevel;

                // set high so AutoSet doesn't move to a different IP based in InputPower measured.
                VR5.SetVR5DLChannelPower(0, (VR5ChannelEmulator.VR5PortEnum)Channel, (MaxGSMPowerlever - VR5.DLCableLoss[Channel - 1]), true, false);

                //adjust for non-CE specific levels like antenna patterns that weaken the gain effect on CE
                int CFChannel = VR5.GetVR5MappedChannelIndex((VR5ChannelEmulator.VR5PortEnum)Channel);
                // Same formula as GetCrestFactorAdjustment but on the VR5-mapped channel: crest
                // factor 12 gives 3, capping power at -17, so a request of -10 becomes -17 while
                // -40 passes.
                double CFDelta = 15 - BTSRef.GSMRef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[CFChannel].CrestFactor;
                double CFMax = 15 - BTSRef.GSMRef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[CFChannel].CrestFactor;
                if (MappedPower > MaxGSMPowerlever + CFDelta)
                {
                    MappedPower = MaxGSMPowerlever + CFMax;//in case the cell gain is too coarse, we cap our power at MAX

                    DLSLogging.Trace(new object[] { "*************************************WARNING ****************************************************" });
                    DLSLogging.Trace(new object[] { "Cell Power was too high for this configuration so it was coerced to max value (max VR5 Output = -20 + CrestFactor Delta : Cell Power, DL Loss, CFDelta", m_PowerLevel, CFMax });
                    DLSLogging.Trace(new object[] { "************************************************************************************************" });
                }

                int MappedVR5InPort = VR5.GetVR5MappedOutputPort((VR5ChannelEmulator.VR5PortEnum)Channel);
                // Example: a capped power of -17 with 4 dB cable loss on that port gives -13 at
                // the VR5 output.
                NewOutput = MappedPower + VR5.DLCableLoss[MappedVR5InPort - 1];  //Compensate for downlink cable loss

                DLSLogging.Trace(new object[] { "Post-Registration VR5 Channel Output calculated as = ", NewOutput, (VR5ChannelEmulator.VR5PortEnum)(MappedVR5InPort) });
                VR5.SetVR5DLChannelPower(UnitNo, (VR5ChannelEmulator.VR5PortEnum)(MappedVR5InPort), NewOutput, true, false);

                int MappedChannel = VR5.GetVR5MappedChannelIndex((VR5ChannelEmulator.VR5PortEnum)Channel);
                // For MIMO 1x2 the diversity signal goes to the next port, MappedVR5InPort + 1,
                // and DLCableLoss[MappedVR5InPort] is that port's 1-based number minus one.
                if ((DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_1x2 == BTSRef.GSMRef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[MappedChannel].MIMOConfiguration))
                {

                    if (DiversityPower > MaxGSMPowerlever + CFMax)
                    {
                        DiversityPower = MaxGSMPowerlever + CFMax;//in case the cell gain is too coarse, we cap our power at MAX

                        DLSLogging.Trace(new object[] { "*************************************WARNING ****************************************************" });
                        DLSLogging.Trace(new object[] { "Diversity Cell Power was too high for this configuration so it was coerced to max value  (max VR5 Output = -20 + CrestFactor Delta : Cell Power, DL diversity Loss, CFDelta", m_PowerLevel, CFMax });
                        DLSLogging.Trace(new object[] { "************************************************************************************************" });
                    }

                    NewOutput = DiversityPower + VR5.DLCableLoss[MappedVR5InPort];  //Compensate for downlink cable loss
                    DLSLogging.Trace(new object[] { "Post-Registration VR5 Channel Output calculated as = ", NewOutput, (VR5ChannelEmulator.VR5PortEnum)(MappedVR5InPort + 1) });
                    VR5.SetVR5DLChannelPower(UnitNo, (VR5ChannelEmulator.VR5PortEnum)(MappedVR5InPort + 1), NewOutput, true, false);
                }

                // AutoSet is switched on even when the input autoset below is skipped.
                VR5.AutoSet = true;

                if ((true == platform.m_TransmissionActive) && (platform.IsInstrumentPresent[C8100_BSeries.AvailableInstrumentEnum.Agilent8960]))
                {
                    // Passed by ref to the autoset call and not read afterward.
                    double InputLevel_GSM = MaxGSMPowerlever;
                    DLSLogging.Trace(new object[] { "A8960 Enable, GSM set AutoSet Mode MeasPower: " + InputLevel_GSM });
                    
                    VR5.AutoSetVR5InputPort(UnitNo, (VR5ChannelEmulator.VR5PortEnum)Channel, ref InputLevel_GSM, true, false);
                }
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }
    }

    /// <summary>
    /// Public, COM-visible (AutoDual) form of TxRxPower with no behaviour of its own; its
    /// constructor sets BTSRef to the same cell the base constructor already stored.
    /// </summary>
    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisibleAttribute(true)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    public class ConfigurePowerLevel : TxRxPower
    {
        public ConfigurePowerLevel(Cell instance)
            : base(instance)
        {
            BTSRef = instance;
        }
    }
}
