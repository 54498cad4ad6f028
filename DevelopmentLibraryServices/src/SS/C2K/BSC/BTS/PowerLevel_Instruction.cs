/*
 * Sets a CDMA BTS downlink power level on the test platform. TxPowerLevel marks the value dirty,
 * and Commit sends it to the network emulator only while it is dirty. If channel emulator channel
 * 3 is mapped to the first unit's RF1, Commit hands the work to SetCEBoundPower. That method runs
 * the network emulator just under its maximum and sets the real cell level on the channel emulator
 * output, with a pre-registration level while transmission is off and TxPowerLevel plus path loss
 * once it is on. Otherwise Commit adds platform path loss on the B-series platform, checks the
 * result against MaxCDMAPower and writes it straight to the BTS. The BTS reference supplies the
 * platform, the instruments and the BSC/BTS indices for every step.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Serialization.Formatters;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.Platforms;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.C2K.BSC.BTS
{
    /// <summary>
    /// Scripting-facing form of PowerLevel that adds nothing but a constructor.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]//dont change to false, IronPython Test crashes
    public class ConfigurePowerLevel : PowerLevel
    {
        /// <summary>
        /// Passes the owning BTS to PowerLevel, which stores it and resets every value to its
        /// default.
        /// </summary>
        public ConfigurePowerLevel(BTS instance) : base(instance)
        { }
    }

    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class PowerLevel : BaseConfigurationStep
    {
        public const double SR5500_RX_BANDWIDTH_FOR_CDMA = 1.4;            //in MHz, SR5500 Rx signal bandwidth for CDMA
        /// <summary>
        /// Fixed levels equal to the two values MaxCDMAPower returns, -35 for duplex and -20 for
        /// non-duplex.
        /// </summary>
        public const int MAX_CDMA_POWER_LEVEL_DUPLEX = -35;
        public const int MAX_CDMA_POWER_LEVEL_NONDUPLEX = -20;
        public const int MAX_CDMA_POWER_LEVEL = -35;           
        
        #region CORE PARAMETERS
        //parameters kept in the instruction sent by the user.
        private double m_TxPowerLevel;
        /// <summary>
        /// Set by the TxPowerLevel setter and by InitializeVars, and cleared by Commit before it
        /// sends. Because InitializeVars sets it, the first Commit always sends.
        /// </summary>
        private bool   m_TxPowerLevel_IsDirty;
        public double TxPowerLevel
        {
            get { return m_TxPowerLevel; }
            // Marks the value dirty even when it is unchanged, so assigning the same level again
            // makes the next Commit resend it.
            set { m_TxPowerLevel = value;
                  m_TxPowerLevel_IsDirty = true;
            }
        }
        #endregion CORE PARAMETERS
       
        #region MEMBER VARIABLES

        /// <summary>
        /// Kept out of serialization. Every instrument, platform and index lookup in this class
        /// goes through this reference.
        /// </summary>
        [NonSerialized()]
        private BTS        BTSRef = null;

        /// <summary>
        /// Becomes true once SetMeasurementModeTriggerLevel switches the channel emulator to
        /// triggered measurement. While it is true, the post-registration path skips reading the
        /// measured input levels. Only InitializeVars clears it.
        /// </summary>
        private bool       m_bTriggeredMode       = false;
        /// <summary>
        /// Timeout passed to DoWaitForBeginAutoSetComplete in the pre-registration path.
        /// </summary>
        private int        m_iDoWaitForAutoSetCompleteTimeOut = 60;
        /// <summary>
        /// Latch that lets the channel emulator autoset run at most once. Both CE-bound paths set
        /// it, and only InitializeVars resets it.
        /// </summary>
        private bool       m_bDoAutoSet = false;

        #endregion MEMBER VARIABLES
        #region CONSTRUCTOR

        /// <summary>
        /// Stores the BTS before InitializeVars runs, because later steps reach every instrument
        /// through it.
        /// </summary>
        public PowerLevel(BTS instance) 
        {
            this.BTSRef = instance;
            this.InitializeVars();
        }
        protected override void InitializeVars()
        {
            // Default level is -55. Together with the dirty flag set on the next line, a Commit
            // with no prior set sends -55.
            m_TxPowerLevel = -55.0;
            m_TxPowerLevel_IsDirty = true;
            m_bTriggeredMode = false;
            m_bDoAutoSet = false;
        }

        #endregion CONSTRUCTOR
        /// <summary>
        /// Upper limit on the level sent to the instrument. It is -35 on the B-series platform in
        /// CDMA duplex mode and -20 in every other case, including non-B-series platforms.
        /// </summary>
        internal double MaxCDMAPower
        {
            get
            {
                // Handle 8100 B-Series Max Powers properly
                if ( this.BTSRef.BSCRef.C2KRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES )
                {
                    // The cast to the B-series platform only happens after the platform type check
                    // above, so other platforms never reach it.
                    if (((DevelopmentLibraryServices.Platforms.C8100_BSeries)this.BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlatform).CDMADuplexMode == DevelopmentLibraryServices.Instruments.CeAirAccess.CDMADuplexOptionsEnum.DUPLEX)
                        return -35.0;
                    else
                        return -20.0;
                }
                else
                    return -20.0;
            }
        }
        /// <summary>
        /// Returns DLS_SUCCESS or throws. A missing network emulator handle and any instrument
        /// failure both end in the catch, which rethrows with the original exception text appended.
        /// When the level is not dirty, nothing is sent and the method still succeeds.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum bRes = DLSResultEnum.DLS_ERROR;
            try
            {
                DLSMain dlsRef = this.BTSRef.BSCRef.C2KRef.DLSRef;
                //Get the instrument handle for CDMA BTS
                object handle = dlsRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                // A null handle throws here, and the catch below wraps that exception again.
                if(handle != null)
                {
                    if (m_TxPowerLevel_IsDirty)
                        {
                            // The flag is cleared before any instrument call, so a Commit that
                            // fails part way is not retried unless TxPowerLevel is set again.
                            m_TxPowerLevel_IsDirty = false;
                            // This mapping decides between the CE-bound path and the direct path.
                            // SetCEBoundPower checks the same mapping again before it tunes the
                            // channel emulator.
                            if (dlsRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3452_UNIT1_RF1)
                            {
                                // Inactive transmission selects the pre-registration level and
                                // active transmission selects the post-registration level. This
                                // field is read by casting to the B-series platform.
                                bool bTransmissionActive = ((C8100_BSeries)dlsRef.SelectedPlaform).m_TransmissionActive;
                                SetCEBoundPower(!bTransmissionActive);
                            }
                            else
                            {
                            // decide the BandClass and CDMA Channel here.
                            C2K.CDMABandClassEnum BandClass    = this.BTSRef.BSCRef.PHY.BaseStationParameters.BandClass;
                            Int32    CDMAChannel  = this.BTSRef.BSCRef.PHY.BaseStationParameters.CDMAChannel;
                            // The downlink frequency comes from the BSC's band class and CDMA
                            // channel. It is used for the path-loss lookups and for the uplink
                            // loss in the wrapper path.
                            Double   DLFrequency  = C2K.CalculateDLFrequencyFromCDMAChannel(BandClass, CDMAChannel);
                            // On platforms other than B-series the requested level is sent
                            // unchanged.
                            Double   ActualPower  = this.m_TxPowerLevel;
                            // Modified based on if its 81100/8202 or old trans models. 
                            if (dlsRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                                ActualPower = GetActualPowerFromPathLoss(dlsRef, DLFrequency, BandClass);
                            // The limit is checked after path loss is added. For example, -55 plus
                            // 30 dB of loss gives -25: that throws when the limit is -35 (duplex)
                            // and passes when it is -20.
                            if (ActualPower > this.MaxCDMAPower)
                                throw new System.Exception("Calculated Power exceeds CDMA Max Power level (-35).");

                            // The trace uses one-based BSC and BTS indices, the same as the
                            // instrument indexers below.
                            DLSMain.InstrumentAPITrace("Set::CDMA.BSC["+(this.BTSRef.BSCRef.BSCIndex+1)+"].BTS["+(this.BTSRef.BTSIndex+1)+"].Level",ActualPower);

                            //Retrieve and Update Instrument object, using eAA, or the Drivers
                            if (handle is eAirAccessInterfaces.ICDMA)
                            {
                                // An ICDMA handle gets the level and an uplink insertion loss. The
                                // other API in the else branch gets only the level.
                                this.SetPowerLevelWitheAirAccessWrapperAdjustingForPathLosses(dlsRef, handle, ActualPower, DLFrequency);
                            }
                            else
                            {
                                ((Miroria.AirAccessLib30.IAirAccessAPI)(handle as Miroria.AirAccessLib30.AirAccessAPI)).BSC[(this.BTSRef.BSCRef.BSCIndex + 1)].BTS[(this.BTSRef.BTSIndex + 1)].Level = ActualPower;
                            }
                        }
                    }
                    bRes = DLSResultEnum.DLS_SUCCESS;
                }
                else { throw new Exception("Configure BTS failed. Object not created"); }
            }
            catch (Exception ex) { throw new Exception("Exception while Configuring CDMA BTS" + ex); }
            return bRes;
        }
        //Changes to incorporate 8100/8200 Path Loss.
        private double GetActualPowerFromPathLoss(DLSMain dlsRef, double DLFrequency, C2K.CDMABandClassEnum FreqBand)
        {
            // Adds the platform's 1x CDMA downlink path loss at the given frequency, using the
            // current diversity setting, to TxPowerLevel. For example, -55 plus 12.5 gives -42.5.
            // Unlike the CE-bound path, this loss is not rounded.
            double _ActualPower = 0;
            bool DiversityMode = ((C8100_BSeries)dlsRef.SelectedPlaform).CDMADiversityEnabled;
            Double _PathLossVal = 0;
            DLSMain.InstrumentAPITrace("DL Frequency computed to be " + DLFrequency + " from FreqBand = " + FreqBand);
            _PathLossVal = ((C8100_BSeries)dlsRef.SelectedPlaform).GetPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X, DLFrequency, DiversityMode,true);
            _ActualPower = this.m_TxPowerLevel + _PathLossVal;
            DLSMain.InstrumentAPITrace("Actual Power Level being set = " + _ActualPower);
            return _ActualPower;
        }

        // Sets the BTS level through the eAirAccess wrapper and applies the uplink insertion loss
        private void SetPowerLevelWitheAirAccessWrapperAdjustingForPathLosses(DLSMain dlsRef, object handle, double ActualPower, double DLFrequency)
        {
            // The caller has already checked that the handle implements ICDMA.
            eAirAccessInterfaces.ICDMA cdma = (eAirAccessInterfaces.ICDMA)handle;
            // The level is written first, and the uplink insertion loss is applied after it.
            cdma.BSC[this.BTSRef.BSCRef.BSCIndex + 1].BTS[this.BTSRef.BTSIndex + 1].Level = ActualPower;
            C8100_BSeries plat = (C8100_BSeries)dlsRef.SelectedPlaform;
            double _ULPathLoss = 0.0;
            // The uplink loss depends on both the CDMA and the LTE duplex modes. It is rounded to
            // two decimals, so 3.456 becomes 3.46.
            _ULPathLoss = plat.LookupCDMAUplinkLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X, DLFrequency, plat.CDMADuplexMode, plat.LTEDuplexMode, false);
            _ULPathLoss = Math.Round(_ULPathLoss, 2);
            bool DiversityMode = plat.CDMADiversityEnabled;
            // The downlink loss is recomputed here only for the trace line below.
            double _PathLossVal = plat.GetPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X, DLFrequency, DiversityMode, true);
            DLSMain.InstrumentAPITrace("DL Rounded Path Loss:" + _PathLossVal);
            DLSMain.InstrumentAPITrace("UL Rounded Path Loss:" + _ULPathLoss);
            // Only the channel 1 insertion loss is set in this path, while SetCEBoundPower sets
            // channels 1 and 3.
            cdma.Channel1RxInsertionLoss = _ULPathLoss;
        }

        // Sets power based on Ce-bound logic -  Depends on Pre- or Post-Registration
        private void SetCEBoundPower(bool PreRegistration)
        {            
            // dRxPowerChan3 holds the level written to channel emulator output 1. dRxPowerChan1
            // receives the measured input level of channel 1.
            double dRxPowerChan3=0.0,dRxPowerChan1=0.0;
                try
                {
                    //CE-bound logic
                    DLSLogging.Trace("-------------------------------------------------------------------------------");
                    DLSLogging.Trace("-------------------------------------------------------------------------------");
                    DLSLogging.Trace("------------ CDMA CE-bound Power Level Adjustments ----------------------------------");
                    DLSLogging.Trace("-------------------------------------------------------------------------------");
                    DLSLogging.Trace("-------------------------------------------------------------------------------");
                    
                    // Both instruments are fetched from the selected platform's instrument table,
                    // with no null check before they are used.
                    eAirAccess.API.eAirAccessAPI eAAObj = ((Instruments.CeAirAccess)BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                    Instruments.SR5500ChannelEmulator ce = (Instruments.SR5500ChannelEmulator)BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
                    bool bTransmissionActive = ((C8100_BSeries)BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlaform).m_TransmissionActive;
                    C8100_BSeries plat = (C8100_BSeries)BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlaform;
                    C2K.CDMABandClassEnum BandClass = BTSRef.BSCRef.PHY.BaseStationParameters.BandClass;
                    int CDMAChannel = BTSRef.BSCRef.PHY.BaseStationParameters.CDMAChannel;
                    double DLFrequency = C2K.CalculateDLFrequencyFromCDMAChannel(BandClass, CDMAChannel);

                    // This is the same mapping Commit tested before calling here, so on that path
                    // the carrier frequency and the 1.4 MHz bandwidth are always set.
                    if (this.BTSRef.BSCRef.C2KRef.DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3452_UNIT1_RF1)
                    {
                        DLSLogging.Trace("Setting Carrier Frequencies for 5500");
                        this.Set5500CarrierFrequency(DLFrequency);
                        this.Set5500ReceiverBandwidth(SR5500_RX_BANDWIDTH_FOR_CDMA);
                    }

                    bool DiversityMode = ((C8100_BSeries)BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlaform).CDMADiversityEnabled;

                    double _PathLossVal = 0.0;
                    DLSMain.InstrumentAPITrace("DL Frequency computed to be " + DLFrequency + " from FreqBand = " + BandClass);
                    // The downlink loss here is the fader input path loss, not the GetPathLoss
                    // value that Commit's direct path uses. It is rounded to two decimals.
                    _PathLossVal = ((C8100_BSeries)BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X, DLFrequency, DiversityMode, true);
                    _PathLossVal = Math.Round(_PathLossVal, 2);
                    double _ULPathLoss = 0.0;
                    // The uplink loss is rounded and applied to the network emulator's channel 1
                    // and channel 3 receive insertion losses alike.
                    _ULPathLoss = ((C8100_BSeries)BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlaform).GetPathLoss(
                        DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X,DLFrequency, DiversityMode, true,false);
                    _ULPathLoss = Math.Round(_ULPathLoss, 2);
                    DLSMain.InstrumentAPITrace("DL Rounded Path Loss:" + _PathLossVal);
                    DLSMain.InstrumentAPITrace("UL Rounded Path Loss:" + _ULPathLoss);
                    eAAObj.CDMA.Channel1RxInsertionLoss = _ULPathLoss;
                    eAAObj.CDMA.Channel3RxInsertionLoss = _ULPathLoss;

                    // The BSC maximum is set to MaxCDMAPower, and the BTS level to 0.1 below it,
                    // for example -35.1 in duplex. The level that carries TxPowerLevel is the
                    // channel emulator output set further down.
                    double _MaxCdmaPower = this.MaxCDMAPower;

                    DLSLogging.Trace("C2K MaxBoundPowerLevel ", this.MaxCDMAPower);
                    DLSLogging.Trace("C2K Setting BSC.MaxRFPower to ", _MaxCdmaPower);
                    ((Miroria.AirAccessLib30.IAABSC)eAAObj.CDMA.BSC[this.BTSRef.BSCRef.BSCIndex + 1]).MaxRFPower = _MaxCdmaPower;// 60dB dynamic Range

                    DLSMain.InstrumentAPITrace("Set::eAA.CDMA.BSC[" +(this.BTSRef.BSCRef.BSCIndex+1)+"].BTS["+(this.BTSRef.BTSIndex+1)+"].Level",_MaxCdmaPower);

                    eAAObj.CDMA.BSC[this.BTSRef.BSCRef.BSCIndex + 1].BTS[this.BTSRef.BTSIndex + 1].Level = _MaxCdmaPower-.1;

                    if (PreRegistration)
                    {
                        // Before registration the target is a fixed -60 plus the downlink loss.
                        // With 20 dB of loss that gives -40, which passes. With 30 dB it gives
                        // -30, which throws under the duplex limit of -35 but passes under -20.
                        double _Level = -60.0 + _PathLossVal;
                        if(_Level>this.MaxCDMAPower)
                            throw new DLSException("Cell Power too high for this configuration (max 5500 Output = : Cell Power, DL Loss: MAXCDMAPower:", -60.0, _PathLossVal, this.MaxCDMAPower);
                        dRxPowerChan3 = _Level;
                        DLSLogging.Trace("Pre-Registration 5500 Channel Output calculated as = ", _Level);
                        // One-second pauses separate the instrument steps throughout this method.
                        System.Threading.Thread.Sleep(1000);
                        ce.SetChannelOutputLevel(1, dRxPowerChan3);
                        // Triggered measurement at a -30 threshold on unit 0 is selected only when
                        // CDMA is non-duplex and LTE is duplex.
                        if (plat.CDMADuplexMode == CeAirAccess.CDMADuplexOptionsEnum.NON_DUPLEX && plat.LTEDuplexMode == CeAirAccess.LTEDuplexOptionsEnum.DUPLEX)
                        {
                            SetMeasurementModeTriggerLevel(0, Instruments.SR5500ChannelEmulator.MeasurementModeType.Triggered, -30.0);
                        }
                        System.Threading.Thread.Sleep(1000);
                        // The autoset wait runs once per latch. The else trace runs both when
                        // transmission is inactive and when autoset has already happened.
                        if (bTransmissionActive && !m_bDoAutoSet)
                        {
                            ce.DoWaitForBeginAutoSetComplete(0, 1, m_iDoWaitForAutoSetCompleteTimeOut);
                            m_bDoAutoSet = true;
                        }
                        else
                            DLSLogging.Trace("Call Processing inactive, cannot perform Autoset");
                        System.Threading.Thread.Sleep(1000);
                    }
                    else
                    {
                        // After registration the target is TxPowerLevel plus the downlink loss.
                        // For example, -55 plus 20 gives -35, which passes because the check is
                        // strictly greater than.
                        double _Level = (double)(this.TxPowerLevel) + _PathLossVal;
                        if (_Level > this.MaxCDMAPower)
                            throw new DLSException("Cell Power too high for this configuration (max 5500 Output =  : Cell Power, DL Loss:MaxCDMAPower:", this.TxPowerLevel, _PathLossVal, this.MaxCDMAPower);
                        dRxPowerChan3 = _Level;
                        DLSLogging.Trace("Post-Registration 5500 Channel Output calculated as = ", _Level);
                        if (plat.CDMADuplexMode == CeAirAccess.CDMADuplexOptionsEnum.NON_DUPLEX && plat.LTEDuplexMode == CeAirAccess.LTEDuplexOptionsEnum.DUPLEX)
                        {
                            SetMeasurementModeTriggerLevel(0, Instruments.SR5500ChannelEmulator.MeasurementModeType.Triggered, -30.0);
                        }
                        System.Threading.Thread.Sleep(1000);
                       ce.SetChannelOutputLevel(1, dRxPowerChan3);
                        System.Threading.Thread.Sleep(1000);
                        // The latch is set even when RF transmission is disabled and AutoSetLevel
                        // is skipped. A later commit will then not autoset.
                        if (bTransmissionActive && !m_bDoAutoSet)
                        {                            
                            if (this.BTSRef.BSCRef.PHY.ConfigureTransmitterReceiver.EnableRFTransmission == false)
                            {
                                DLSLogging.Trace("Delay autoset since C2K 1x RFTransmission is not enabled. ");
                            }
                            else
                            {
                                DLSLogging.Trace("Delay autoset since C2K 1x RFTransmission is enabled. ");
                                ce.AutoSetLevel(1);
                            }



                            m_bDoAutoSet = true;
                        }
                        else
                            DLSLogging.Trace("Call Processing inactive, cannot perform Autoset");
                        System.Threading.Thread.Sleep(1000);
                        // Input levels are read and traced only when triggered measurement has
                        // never been selected.
                        if (!m_bTriggeredMode)
                        {
                            double InputSignalDL = ce.GetMeasChannelInputLevel(0);
                            dRxPowerChan1 = ce.GetMeasChannelInputLevel(1);
                            System.Threading.Thread.Sleep(1000);
                            DLSLogging.Trace("measured input powers for chan1, chan2 : ", InputSignalDL, dRxPowerChan1);
                        }
                        System.Threading.Thread.Sleep(1000);
                    }
                
            }
                catch (System.Exception ex)
                {
                    // Logs the full exception and rethrows it as a DLSException. When called from
                    // Commit, it is wrapped once more.
                    DLSLogging.Trace("SetCEBoundPower : " + ex.ToString());
                    throw new DLSException(ex);
                }
        }
        private void Set5500ReceiverBandwidth(double BandwidthMHz)
        {
            // Always targets unit 0. The overload below passes channel argument 1.
            this.Set5500ReceiverBandwidth(0, BandwidthMHz); // hardcoded to only 1 SR5500 and Unit1 (always index 0 when in "Discrete" mode
        }
        private void Set5500ReceiverBandwidth(int UnitNo, double BandwidthMHz)
        {
            Instruments.SR5500ChannelEmulator ce = (Instruments.SR5500ChannelEmulator)BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
            ce.SetReceiverBandwidth(UnitNo, 1, BandwidthMHz);
        }

        internal void Set5500CarrierFrequency(double Frequency)
        {
            try
            {
                Instruments.SR5500ChannelEmulator ce = (Instruments.SR5500ChannelEmulator)BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
                if (ce != null)
                {
                    // Tunes unit 0, channel argument 1. When no channel emulator is present,
                    // nothing is done.
                    ce.SetChannelCarrierFreq(0, 1, Frequency);
                }
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        #region Setters and Getters
        /// <summary>
        /// Use this overloaded member to quickly set the CDMA Channel SynCh parameters in 1 iteration
        /// No need to set every variable everytime when it needs to be set.
        /// Used by ScenarioManager to resend the same configurations every new call.
        /// </summary>
        public DLSResultEnum Commit(double TxPowerLevel)
        {
            // Goes through the setter, so the value is marked dirty and this call always sends.
            this.TxPowerLevel = TxPowerLevel;
            return Commit();
        }

        #endregion

        /// <summary>
        /// sets Eb/Nt level setting for Measurement Modes
        /// </summary>
        /// <param name="iUnit"></param>
        /// <param name="_ModeType"></param>
        /// <param name="dLevel"></param>
        private void SetMeasurementModeTriggerLevel(int iUnit, Instruments.SR5500ChannelEmulator.MeasurementModeType _ModeType, double dLevel)
        {
            Instruments.SR5500ChannelEmulator ce = (Instruments.SR5500ChannelEmulator)BTSRef.BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
            // When no channel emulator is present, neither the mode nor the latch changes.
            if (ce != null)
            {
                // Selects triggered measurement and the threshold on the given unit, then latches
                // m_bTriggeredMode.
                ce.SetMeasurementType(iUnit, Instruments.SR5500ChannelEmulator.MeasurementModeType.Triggered);
                ce.SetTriggerThreshold(iUnit, dLevel);
                m_bTriggeredMode = true;
            }
        }
    }
}
