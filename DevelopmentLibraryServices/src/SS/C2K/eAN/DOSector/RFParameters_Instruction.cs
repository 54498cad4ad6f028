/*
 * Holds an EV-DO sector's band class, CDMA channel and power, and marks them dirty whenever any of
 * them is set. Commit pushes them to the network emulator once per change. DLFrequency is derived
 * from band class and channel on every read. The private helpers are used only on the B-series
 * platform: they add platform path loss to the power, write the uplink loss as input attenuation
 * and tune the channel emulator. The three-argument Commit sets all values and then commits.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters;
using Miroria.AirAccessLib30;
using DevelopmentLibraryServices.Platforms;



namespace DevelopmentLibraryServices.SS.C2K.eAN.DOSector
{
    /// <summary>
    /// Scripting-facing form of RFParameters that adds nothing but a constructor.
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    public class ConfigureRFParameters : RFParameters
    {
        public ConfigureRFParameters(DOSector instance) : base(instance)
        { }
    }

    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public partial class RFParameters : BaseConfigurationStep
    {
        public const Int32 MAX_CDMA_POWER_LEVEL = -35;  // 60dB dynamic range for SW Version older than 246

        public const double SR5500_RX_BANDWIDTH_FOR_CDMA = 1.4;            //in MHz, SR5500 Rx signal bandwidth for CDMA
        /// <summary>
        /// String originally from previous version of MasterScript - d:\devlib\Global\CDMA_RFControl.py -
        /// Dict{2067:281, 536:283, 283:283, 358:308, 758:758, 201:201, 476:203, 225:283, 68:308, 159:283, 550:758, 775:758}
        /// </summary>
        public static readonly Int32[] CDMA_CHANNEL_DEFAULTS = new Int32[]{758,283};
        
        /// <summary>
        /// Kept out of serialization. It supplies the sector and eAN indices and the path to the
        /// platform and its instruments.
        /// </summary>
        [NonSerialized()]
        private DOSector DOSectorRef;

        private C2K.CDMABandClassEnum m_BandClass;
        private int m_CDMAChannel;
        private double m_Power;

        /// <summary>
        /// A single flag covers band class, channel and power, so changing any one of them resends
        /// all three.
        /// </summary>
        private bool m_Power_IsDirty;

        /// <summary>
        /// Fixed at 108 by InitializeVars and exposed read-only. Commit does not send it.
        /// </summary>
        private int m_PNOffset;

        /// <summary>
        /// PileUp for SP3452 needs explicit setting.
        /// </summary>
        public int PNOffset
        {
            get { return m_PNOffset; }
        }

        public C2K.CDMABandClassEnum BandClass
        {
            get { return this.m_BandClass; }
            set { this.m_BandClass = value;
                  this.m_Power_IsDirty = true;
                }
        }
        public double DLFrequency
        {
            // Recomputed on each read, so it always follows the current band class and channel.
            get { return C2K.CalculateDLFrequencyFromCDMAChannel(this.BandClass, this.CDMAChannel); }
        }
        public int CDMAChannel
        {
            get { return this.m_CDMAChannel; }
            set { this.m_CDMAChannel = value;
                  this.m_Power_IsDirty = true;
                }
        }
        public double Power
        {
            get { return this.m_Power; }
            set { this.m_Power = value;
                  this.m_Power_IsDirty = true;
                }
        }

        public RFParameters(DOSector instance)
        {
            // The sector must be stored first, because InitializeVars reads its DOSectorIndex.
            this.DOSectorRef = instance;
            this.InitializeVars();
        }
        protected override void InitializeVars()
        {
            this.m_BandClass = C2K.CDMABandClassEnum.AABandClass0_USCellular;
            // Sector index 0 gets channel 758, index 1 gets 283, and any higher index falls back
            // to 0.
            if (this.DOSectorRef.DOSectorIndex < RFParameters.CDMA_CHANNEL_DEFAULTS.Length)
                this.m_CDMAChannel = RFParameters.CDMA_CHANNEL_DEFAULTS[this.DOSectorRef.DOSectorIndex];
            else
                this.m_CDMAChannel = 0;
            this.m_Power = -55.0;

            this.m_PNOffset = 108;
            this.m_Power_IsDirty = true;
        }

        private void SetRFParamsViaEairAccessWrapper(double ActualPower)
        {
            // Band class, channel and level are sent in one ConfigureRF call, with one-based eAN
            // and sector indices.
            eAirAccess.API.eAirAccessAPI eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)this.DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlatform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            ((Miroria.AirAccessLib30.IAADOSector)eAAObj.CDMA.eAN[this.DOSectorRef.eANRef.eANIndex + 1].DOSector[this.DOSectorRef.DOSectorIndex + 1]).ConfigureRF(this.m_BandClass, this.m_CDMAChannel, ActualPower);

        }
        /// <summary>
        /// Commit calls this only when channel emulator channel 2 is mapped to the second unit's
        /// RF1.
        /// </summary>
        private void SetCEFrequencyParametersIfPaired()
        {
            DLSLogging.Trace("Setting Carrier Frequencies for 5500");
            this.Set5500CarrierFrequency(this.DLFrequency);
            this.Set5500ReceiverBandwidth(SR5500_RX_BANDWIDTH_FOR_CDMA);
        }
        private void SetUplinkLossBasedOnPlatform()
        {
            eAirAccess.API.eAirAccessAPI eAAObj = ((DevelopmentLibraryServices.Instruments.CeAirAccess)this.DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            // The uplink loss is looked up for EV-DO with the frequency truncated to an integer.
            Double _ULPathLossVal = ((C8100_BSeries)this.DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlaform).LookupCDMAUplinkLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_EVDO,(int)this.DLFrequency,false,false);
            DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (this.DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" + (this.DOSectorRef.DOSectorIndex + 1).ToString() + "].RFInputAttenuation", _ULPathLossVal);
            // The attenuation is truncated to an integer, so a loss of 3.9 becomes 3.
            eAAObj.CDMA.eAN[this.DOSectorRef.eANRef.eANIndex + 1].DOSector[this.DOSectorRef.DOSectorIndex + 1].RFInputAttenuation = (int)_ULPathLossVal;
        }
        private double GetPathLossFromPlatform()
        {
            bool DiversityMode = ((C8100_BSeries)this.DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlaform).CDMADiversityEnabled;
            // Looks up the 1x CDMA downlink path loss at the sector frequency with the current
            // diversity setting. Commit adds it to Power.
            Double _PathLossVal = ((C8100_BSeries)this.DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlaform).GetPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_CDMA_1X, (double)this.DLFrequency, DiversityMode, false);
            DLSMain.InstrumentAPITrace("DL Frequency computed to be " + this.DLFrequency + " from FreqBand = " + this.m_BandClass + "Path Loss = " + _PathLossVal);
            return _PathLossVal;
        }

        private void Set5500ReceiverBandwidth(double BandwidthMHz)
        {
            // Always targets unit 0.
            this.Set5500ReceiverBandwidth(0, BandwidthMHz); // hardcoded to only 1 SR5500 and Unit1 (always index 0 when in "Discrete" mode
        }
        private void Set5500ReceiverBandwidth(int UnitNo, double BandwidthMHz)
        {
            DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator ce = (DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator)this.DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
            // Unit 0 with channel argument 0. The BTS power level code passes 1 here.
            ce.SetReceiverBandwidth(UnitNo, 0, BandwidthMHz);// hardcoded to only 1 SR5500 and Unit1 (always index 0 when in "Discrete" mode
        }
        internal void Set5500CarrierFrequency(double Frequency)
        {
            try
            {
                DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator ce = (DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator)this.DOSectorRef.eANRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
                // When no channel emulator is present, the carrier is left as it is.
                if (ce != null)
                {
                    ce.SetChannelCarrierFreq(0,0,Frequency);
                }
            }
            catch (Exception ex)
            {
                throw new DLSException(ex);
            }
        }

        /// <summary>
        /// Sends band class, channel and power only when they are dirty: on the 8100 B series to
        /// the E2010's sector with the platform's path loss added, its uplink loss as the sector's
        /// input attenuation, and the SR5500's carrier when its fader takes the SR3452's unit 2 RF1
        /// (as the platform pairs them); on other platforms to the SR3452's sector as set.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSMain DLSRef = this.DOSectorRef.eANRef.C2KRef.DLSRef;
            object AAHandle = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);

            DLSResultEnum returnVal = DLSResultEnum.DLS_ERROR;
            try
            {
                if (this.m_Power_IsDirty)
                {
                    // Cleared before the instrument calls, so a failed Commit is not retried
                    // unless a value is set again.
                    this.m_Power_IsDirty = false;
                    DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + (this.DOSectorRef.eANRef.eANIndex + 1) + "].DOSector[" + (this.DOSectorRef.DOSectorIndex + 1) + "].ConfigureRF", this.m_BandClass, this.m_CDMAChannel, this.m_Power);
                    if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                    {
                        // For example, a Power of -55 with 15 dB of path loss sends -40. The
                        // uplink attenuation is written right after.
                        this.SetRFParamsViaEairAccessWrapper(this.m_Power + this.GetPathLossFromPlatform());
                        this.SetUplinkLossBasedOnPlatform();
                        if (DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3452_UNIT2_RF1)
                            this.SetCEFrequencyParametersIfPaired();
                    }
                    else ((IAADOSector)((AirAccessAPI)AAHandle).AN[this.DOSectorRef.eANRef.eANIndex + 1].DOSector[this.DOSectorRef.DOSectorIndex + 1]).ConfigureRF((AABandClassEnum)this.m_BandClass, this.m_CDMAChannel, this.m_Power);
                }
                // Also reached when nothing was dirty, so an unchanged sector still succeeds.
                returnVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (System.Exception e)
            {
                // Any failure is rethrown with the original exception text appended.
                throw new DLSException("Exception while Configuring CDMA DOSector" + e);
            }
            return returnVal;
        }

        #region Setters and Getters
        /// <summary>
        /// Use this overloaded member to quickly set the CDMA Channel SynCh parameters in 1 iteration.
        /// No need to set every variable everytime when it needs to be set.
        /// Used by ScenarioManager to resend the same configurations every new call.
        /// </summary>
        public DLSResultEnum Commit(C2K.CDMABandClassEnum BandClass, Int32 CDMAChannel, double SectorPower)
        {
            // Each setter marks the values dirty, so this overload always sends all three values.
            this.BandClass = BandClass;
            this.CDMAChannel = CDMAChannel;
            this.Power = SectorPower;
            return this.Commit();
        }

        #endregion
    }
}
