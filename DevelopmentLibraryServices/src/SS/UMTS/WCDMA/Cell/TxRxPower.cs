/*
 * Applies a WCDMA cell's downlink power setting to the test hardware: the SR3420 network emulator
 * and, when a fader sits in the downlink path, an SR5500 or VR5 channel emulator. Callers set
 * PowerLevel and the internal loss values, then call Commit, which acts only while the power level
 * is dirty. Commit reads a path loss from the platform and inspects the channel emulator's RF
 * mapping. It then routes to SetCEBoundPower for a faded path, to the RNC cell API for a plain
 * path, or to SetCellPower when the B-series platform reports a DBB. SetCellPower rescales every
 * configured cell's stored level so their combined power equals -20, and sends the results through
 * the SR3420 multicell call. Every instrument is reached through the owning Cell reference, so the
 * instance needs a valid Cell for its whole life.
 */
using System;
using System.Reflection;
using DevelopmentLibraryServices.Platforms;
using AirAccessHSLib;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
    /// <summary>
    /// Serializable, but CellRef is NonSerialized, so a deserialized instance holds a null cell
    /// reference while every commit path dereferences it; CellRef has to be assigned again before
    /// use.
    /// </summary>
    [Serializable]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[System.ComponentModel.Browsable(false)]
    public class TxRxPower : BaseConfigurationStep
    {
		/// <summary>
		/// Base ceiling, in the units of PowerLevel, for channel-emulator outputs. SetCEBoundPower
		/// caps SR5500 levels at this value plus the crest-factor headroom, programs the SR3420
		/// cell at this value when a fader is in the path, and uses it as the floor for a shifted
		/// C/N ratio.
		/// </summary>
		public const double UMTS_MAX_POWER_LEVEL	= -30.0;
		/// <summary>
		/// SR5500 channel numbers within a unit; channel 1 also carries the diversity output in
		/// MIMO 1x2 setups.
		/// </summary>
		public const int SR5500_CHANNEL_0           = 0;
	    public const int SR5500_CHANNEL_1           = 1;
        /// <summary>
        /// Ceiling for a Fixed_Noise C/N ratio on the SR5500 path; the VR5 path uses
        /// MAX_VR5_CNRATIO (32) instead.
        /// </summary>
        public const int MAX_SR5500_CNRATIO = 30;
        public const int MIN_SR5500_CNRATIO = -30;
		public const int MIN_VR5_CNRATIO = -30;
		public const int MAX_VR5_CNRATIO = 32;

        #region Vars
		/// <summary>
		/// Requested downlink power, -60 after construction. On the SR5500 and plain RNC paths the
		/// level sent to hardware is this plus m_DownlinkLoss; the VR5 path uses it without the
		/// loss.
		/// </summary>
		double                  m_CellPowerLevel;
        double                  m_DownlinkLoss;
        double                  m_DownlinkDiversityLoss;
        /// <summary>
        /// Filled by Commit from the platform's path loss and passed as the second argument of the
        /// RNC SetPowerLevelParams call on the unfaded path.
        /// </summary>
        double                  m_UplinkLoss;
		/// <summary>
		/// Gate for Commit: while false, Commit only returns success. It is raised by the
		/// PowerLevel setter, by construction and by SetDirtyBits(true). It is cleared only after
		/// the hardware calls return, so a commit that throws leaves it raised and the next Commit
		/// retries.
		/// </summary>
		bool				    m_CellPowerLevel_IsDirty;

        /// <summary>
        /// Selects how SetCEBoundPower treats the noise source. Only Fixed_Noise changes its
        /// behaviour: the emulator's current C/N ratio is shifted by PowerRampStepDelta and
        /// clamped.
        /// </summary>
        public enum AWGNHandlingEnum : int
        {
            Default = 0,
            Fixed_Noise,
            Fixed_SNR
        }

        AWGNHandlingEnum        m_AWGNHandlingOptions;
        double                  m_PowerRampStepDelta;

        /// <summary>
        /// Owning cell; every commit walks through it to the platform, the instruments and the
        /// channel-emulator model.
        /// </summary>
        [NonSerialized]
        internal Cell		    CellRef = null;

        /// <summary>
        /// Allows a single SR5500 input-level write of -10 in SetCEBoundPower; that write clears
        /// it, and only SetDirtyBits(true) raises it again.
        /// </summary>
        bool                    m_bIsDBBInput_IsDirty = true;
        bool                    m_AWGNHandling_IsDirty = true;
        #endregion

        #region Publics

        /// <summary>
        /// Setting marks the power dirty even when the value is unchanged, so the next Commit
        /// always applies it again. Changing the losses or the AWGN option does not, so those
        /// changes take effect only with a later dirty commit.
        /// </summary>
        public double PowerLevel 
		{
			get
			{
				return m_CellPowerLevel;
			}
			set
			{
				m_CellPowerLevel         = value;
                m_CellPowerLevel_IsDirty = true;
			}
		}
        /// <summary>
        /// Passed by Commit into SetCEBoundPower. The setter raises m_AWGNHandling_IsDirty but not
        /// the power flag, so a new option is applied only by the next Commit whose power level is
        /// dirty.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public AWGNHandlingEnum AWGNHandlingOptions
        {
            get
            {
                return m_AWGNHandlingOptions;
            }
            set
            {
                m_AWGNHandlingOptions = value;
                m_AWGNHandling_IsDirty = true;
            }
        }
        /// <summary>
        /// Step in dB added to the emulator's current C/N ratio on each Fixed_Noise commit. Because
        /// it is added to the instrument's present value, repeated commits accumulate: a ratio of
        /// 10 with a step of 2 becomes 12, then 14. The setter marks nothing dirty.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public double PowerRampStepDelta
        {
            get
            {
                return m_PowerRampStepDelta;
            }
            set
            {
                m_PowerRampStepDelta = value;
            }
        }


        #endregion


        #region InternalMethods
        /// <summary>
        /// Added to m_CellPowerLevel to give the level sent to the RNC cell or to the SR5500 main
        /// output; assigning it does not mark the power dirty.
        /// </summary>
        internal double DownlinkLoss
		{
			get
			{
                return m_DownlinkLoss;
			}
			set 
			{
                m_DownlinkLoss = value;
			}
		}

        /// <summary>
        /// Takes the place of DownlinkLoss for the SR5500 diversity output in MIMO 1x2 setups; like
        /// DownlinkLoss, assigning it does not mark the power dirty.
        /// </summary>
        internal double DownlinkDiversityLoss
        {
            get
            {
                return m_DownlinkDiversityLoss;
            }
            set
            {
                m_DownlinkDiversityLoss = value;
            }
        }


        #endregion
        #region IBaseConfigurationStep
        /// <summary>
        /// Binds the step to its owning cell, then loads defaults with the commit flags raised.
        /// </summary>
        public TxRxPower(Cell instance)
		{
			CellRef = instance;
			Initializevars();
		}
		/// <summary>
		/// Defaults are -60 power, zero losses and no ramp step. SetDirtyBits(true) at the end
		/// raises both the power flag and the DBB-input flag. As a result the first Commit programs
		/// the hardware, and the first active SR5500 commit with a DBB present also sets the input
		/// level.
		/// </summary>
		private void Initializevars()
		{
            m_CellPowerLevel         = -60.0;
            m_CellPowerLevel_IsDirty = true;
            m_AWGNHandling_IsDirty = false;
            m_DownlinkLoss           = 0.0;
            m_DownlinkDiversityLoss  = 0.0;
            m_UplinkLoss             = 0.0;
            m_PowerRampStepDelta = 0.0;
            SetDirtyBits(true);
		}
		/// <summary>
		/// Raises or clears the power flag and the DBB-input flag together; passing false makes
		/// Commit a no-op until PowerLevel is set again.
		/// </summary>
		internal void SetDirtyBits(bool DirtyBitState)
		{
			m_CellPowerLevel_IsDirty	= DirtyBitState;
            m_bIsDBBInput_IsDirty       = DirtyBitState;
		}
        /// <summary>
        /// The emulator handle, the RNC API and the NodeB and cell indices are fetched before the
        /// dirty check, so those lookups run on every call, even when there is nothing to apply.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            // Overwritten before the only return, so DLS_ERROR is never returned; failures surface
            // only as exceptions.
            DLSResultEnum           DlsResult               = DLSResultEnum.DLS_ERROR;
            AAHSWrapper             AAEmulator              = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
           
            AirAccessHSRNCAPI       RncAPI                  = (AirAccessHSRNCAPI)       AAEmulator.RNC;

            // Position of this cell in the RNC NodeB and cell tree; the NodeB index also picks the
            // fader channel below.
            int                     AANodeBNdx              = CellRef.GetAANodeBIndex();
            int                     AACellNdx               = CellRef.GetAACellIndex();
            DLSLogging.Trace("WCDMA TXRX Power Commit()");

            if (m_CellPowerLevel_IsDirty)
            {
                // Determine Uplink Pathloss
                IPlatform   APlatform = null;
                Boolean AWGNPresenceStatus = false;
                // Only the B series can report a DBB. Any other platform type is cast to the Q
                // series and treated as having none, and that cast throws for a platform that is
                // neither.
                if (CellRef.WCDMARef.UMTSRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {

                    APlatform = (C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform;
                    AWGNPresenceStatus = ((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).Is3420DBBPresent;
                }
                else
                {
                    APlatform = (C8100_QSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform;
                    AWGNPresenceStatus = false;
                }

                // The frequency given to the path-loss query is read from the RF channel's
                // DLFrequency, and the result is kept in m_UplinkLoss.
                double UplinkFrequency = CellRef.PHY.RFChannel.DLFrequency;

                m_UplinkLoss = APlatform.GetPathLoss(BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA, UplinkFrequency, false, true, false);
                DLSLogging.Trace("WCDMA TXRX Power Commit() Uplink loss = " + m_UplinkLoss);

                // See if SR5500 Fader Module present
                if (CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[(int)ChannelDownlink.ChannelMapEnum.Chan_SR5500_Fader0_RF_A1].InstrumentRFMapping ==
                    DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF1)
                {
                    // SR5500 fader 0 port A1 is fed from SR3420 RF1, so the downlink runs through
                    // the SR5500. NODEB_TYPE3 cells use unit 0 channel 1 and every other NodeB
                    // uses channel 0. In VALIDATION_MODE the emulator is not touched, but the
                    // dirty flag is still cleared below.
                    DLSLogging.Trace("WCDMA TXRX Power Commit() RF mapping: InstrumentRFMapping ==  SR3420_UNIT1_RF1" + "AANodeBNdx = " + AANodeBNdx);

                    // Then fader is switched in, select the right channel
                    if (AANodeBNdx == (int)C8100.AANodeBMappingEnum.NODEB_TYPE3)
                    {
                        // Channel 2 Connecter A2
                        if (CellRef.WCDMARef.UMTSRef.DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                            SetCEBoundPower(SR5500_CHANNEL_0, SR5500_CHANNEL_1, AWGNHandlingOptions);

                    }
                    else
                    {
                        // Channel 1 Connecter A1
                        if (CellRef.WCDMARef.UMTSRef.DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                            SetCEBoundPower(SR5500_CHANNEL_0, SR5500_CHANNEL_0, AWGNHandlingOptions);

                    }
                }
                // Check if 8960 fading is installed
                else if ((CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[(int)ChannelDownlink.ChannelMapEnum.VR5_Unit_1_Fader_RF_A5].InstrumentRFMapping ==
                          DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF1)
                            ||
                          (CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[(int)ChannelDownlink.ChannelMapEnum.VR5_Unit_1_Fader_RF_A7].InstrumentRFMapping ==
                            DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF2))
                {
                    // Reached when the SR5500 is not in the path but a VR5 fader port is, either
                    // A5 fed from RF1 or A7 from RF2. Passing false sends SetCEBoundPower into its
                    // VR5 branch, with the mapped VR5 channel enum value as the channel: A7 for
                    // NODEB_TYPE3, A5 otherwise. Unlike the SR5500 case, this also runs in
                    // VALIDATION_MODE.
                    DLSLogging.Trace("WCDMA TXRX Power Commit() RF mapping: (VR5_Unit_1_Fader_RF_A5 ==  SR3420_UNIT1_RF1) (VR5_Unit_1_Fader_RF_A7 ==  SR3420_UNIT1_RF2)" + "AANodeBNdx = " + AANodeBNdx);

                    DLSMain.InstrumentAPITrace("8960 Fading Dbg: Power: ", m_CellPowerLevel, m_DownlinkLoss);

                    if (AANodeBNdx == (int)C8100.AANodeBMappingEnum.NODEB_TYPE3)
                    {
                        SetCEBoundPower(SR5500_CHANNEL_0, (int)ChannelDownlink.ChannelMapEnum.Chan_VR5_Unit_1_Fader_A7, AWGNHandlingOptions, false);

                    }
                    else
                    {
                        SetCEBoundPower(SR5500_CHANNEL_0, (int)ChannelDownlink.ChannelMapEnum.Chan_VR5_Unit_1_Fader_A5, AWGNHandlingOptions, false);
                    }

                }
                else
                {
                    // No fader in the path, so the level goes straight to the SR3420: per cell
                    // through the RNC API, or through the multicell call when a DBB is present.
                    DLSLogging.Trace("WCDMA TXRX Power Commit() RF mapping: No Fadding");

                    if (!AWGNPresenceStatus)
                    {
                        DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].NodeB[" + AANodeBNdx + "].Cell[" + AACellNdx + "].SetPowerLevelParams", m_CellPowerLevel, m_DownlinkLoss);
                        // Sends the requested power plus the downlink loss (-60 with a loss of 5
                        // gives -55), together with the path loss found above.
                        RncAPI.NodeB[AANodeBNdx].Cell[AACellNdx].SetPowerLevelParams(m_CellPowerLevel + m_DownlinkLoss, m_UplinkLoss);
                    }
                    // SetCellPower() uses a zero loss and recomputes the levels of all configured
                    // cells from their stored power settings, not only this cell's.
                    if (AWGNPresenceStatus)
                    {
                        // Set SR5500 CE/Whitenoise Boxes using 3420 as reference level
                        SetCellPower();

                    }
                }
                // Reached only after the chosen branch returns. An exception from any hardware
                // call skips it, so the same power is applied again on the next Commit.
                m_CellPowerLevel_IsDirty = false;
            }

            DlsResult = DLSResultEnum.DLS_SUCCESS;
            return DlsResult;
        }
        /// <summary>
        /// Stores the level through the PowerLevel setter, which marks it dirty, so the hardware is
        /// reprogrammed even if the value is unchanged.
        /// </summary>
        public DLSResultEnum Commit(double PowerLevel)
        {
            this.PowerLevel = PowerLevel;
            return Commit();
        }
        #endregion


        #region Cell configuration

        /// <summary>
        /// Multicell SR3420 update with zero downlink loss, used by Commit's unfaded DBB path.
        /// </summary>
        internal void SetCellPower()
        {
            SetCellPower(0);
        }
        /// <summary>
        /// Rebuilds the SR3420 levels for every configured WCDMA cell from each cell's own stored
        /// power. One cell reads cell 0 and sends cell ID 1. Two cells read cells 0 and 2 and send
        /// IDs 1 and 3. Any other count sends nothing. DLLoss goes into slot 2, and also slot 3 for
        /// two cells, of a six-entry loss array; the other slots stay zero.
        /// </summary>
        internal void SetCellPower(double DLLoss)
        {

            // Any platform but the B series casts SelectedPlaform to Q-series, and that cast throws
            // if the platform is neither.
            int ConfiguredCellCount = CellRef.WCDMARef.UMTSRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES ? ((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetConfiguredWcdmaCellCount() : ((C8100_QSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetConfiguredWcdmaCellCount();

            if (ConfiguredCellCount == 1)
            {
                // ConfigurePowerLevel is a TxRxPower, which is why its private field is readable
                // here; its stored value is used whether or not that cell has committed it.
                double Power0 = CellRef.WCDMARef.Cell[0].PHY.ConfigurePowerLevel.m_CellPowerLevel;

                double[] Powers = { Power0 };
                double[] NewPowers = new double[1];
                double[] losses = new double[6];

                // Calculate new cell powers
                uint[] cellIDs = { 1 };
                losses[2] = DLLoss;

                // Rescales to a combined total of -20, so a single cell always gets -20 whatever
                // its power: -60 gives -20 + (-60) - (-60).
                double MaximumPower = CalculateCellPowerLevels(-20.0, Powers, NewPowers);


                DLSLogging.Trace("CellPowers:", Powers[0]);
                DLSLogging.Trace("CalulatedCellPowers:", NewPowers[0]);
                DLSLogging.Trace("Losses:", losses[0], losses[1], losses[2], losses[3], losses[4], losses[5]);
                DLSLogging.Trace("cellIDs:", cellIDs[0]);

                // A transmitSFN of -1 is passed unchanged to the SR3420 call.
                SetWCDMAMultiCellPowerLevels(cellIDs, NewPowers, losses, -1);
            }

            if (ConfiguredCellCount == 2)
            {
                double Power0 = CellRef.WCDMARef.Cell[0].PHY.ConfigurePowerLevel.m_CellPowerLevel;
                double Power2 = CellRef.WCDMARef.Cell[2].PHY.ConfigurePowerLevel.m_CellPowerLevel;

                double[] Powers = { Power0, Power2 };
                double[] NewPowers = new double[2];
                double[] losses = new double[6];

                // Calculate new cell powers
                uint[] cellIDs = { 1, 3 };
                losses[2] = DLLoss;
                losses[3] = DLLoss;

                // Two cells at -60 and -70 sum to about -59.59, giving about -20.41 and -30.41,
                // which again add up to -20 in linear terms.
                double MaximumPower = CalculateCellPowerLevels(-20.0, Powers, NewPowers);
               
                // Only the first cell's values and loss slot 2 are traced here.
                DLSLogging.Trace("CellPowers:" + Powers[0].ToString());
                DLSLogging.Trace("CalulatedCellPowers:" + NewPowers[0].ToString());
                DLSLogging.Trace("Losses:" + losses[2].ToString());
                DLSLogging.Trace("cellIDs:" + cellIDs[0].ToString());

                SetWCDMAMultiCellPowerLevels(cellIDs, NewPowers, losses, -1);
            }

        }
        // This is the more general implementation of WCDMA NEM multicell configuration
        private void SetWCDMAMultiCellPowerLevels(uint[] cellIDs, double[] powerLevels, double[] loss, int transmitSFN)
        {
            // The cell count comes from the length of cellIDs; all arrays and transmitSFN go to
            // the SR3420 API unchanged.
            int NumConfiguredCells = cellIDs.GetLength(0);
            AAHSWrapper AAEmulator = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
            AirAccessHSSR3420API AAAPI = (AirAccessHSSR3420API)AAEmulator.SR3420;

            try
            {
                AAAPI.SetPowerLevelParams(NumConfiguredCells, cellIDs, powerLevels, loss, transmitSFN);

            }
            catch (Exception ex)
            {
                // Rethrown as a DLSException built from the message text only, so the original
                // exception type and stack trace are not carried along.
                throw new DLSException(ex.Message);

            }
        }


        /// <summary>
        /// Offsets each nonzero level so the linear sum of the results equals SR3420Power while the
        /// dB gaps between cells are kept. A level of exactly 0.0 counts as no cell: it is left out
        /// of the sum and its output slot is not written. Returns the combined input power in dB,
        /// and throws when no level is nonzero.
        /// </summary>
        private double CalculateCellPowerLevels(double SR3420Power, double[] cellPowers, double[] newCellPowers)
        {
            double powerSum = 0.0;
            for (int i = 0; i < cellPowers.GetLength(0); i++)
            {
                if (cellPowers[i] != 0.0)
                {
                    powerSum += ConvertFromdBtoLin(cellPowers[i]);
                }
            }
            // With every level at 0.0 there is nothing to scale, and the dB value of a zero sum
            // would be negative infinity.
            if (powerSum == 0.0)
            {
                throw new Exception("No valid cell powers found");
            }
            powerSum = ConvertFromLintodB(powerSum);

            // AirAccess currently only supports given cell power level and assumes that power
            // imbalance between cells if such exists is compensated on the SR3420 level.

            for (int i = 0; i < cellPowers.GetLength(0); i++)
            {
                if (cellPowers[i] != 0.0)
                {
                    // With a reference of -20 and two cells at -60 (combined -56.99), each result
                    // is about -23.01.
                    newCellPowers[i] = SR3420Power + cellPowers[i] - powerSum;
                }
            }

            return powerSum;
        }

        /// <summary>
        /// dB to a linear ratio, e.g. -30 gives 0.001.
        /// </summary>
        private double ConvertFromdBtoLin(double x)
        {
            return Math.Pow(10.0, x / 10.0);
        }

        /// <summary>
        /// Linear ratio to dB; the empty-sum check in the caller keeps zero from reaching here.
        /// </summary>
        private double ConvertFromLintodB(double x)
        {
            return 10.0 * Math.Log10(x);

        }
        #endregion

        #region SR5500
        //Up To 2 channels
        private double GetCrestFactorAdjustment(int MappedChanNdx, bool IsSR5500Instrument = true)
        {
            if (IsSR5500Instrument)
                return 15.0 - CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[MappedChanNdx].CrestFactor; //SR5500 CF is a static 15 dB Parameter
            else
            {
                return 15.0 - CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[MappedChanNdx].CrestFactor;
            }
        }

        //Up To 2 Channels
        internal void SetCEBoundPower(int UnitNo, int Channel, AWGNHandlingEnum AWGNHandlingOptions = AWGNHandlingEnum.Default, bool IsSR5500Coupled = true)
        {
            AAHSWrapper AAEmulator = null;
            AirAccessHSRNCAPI RncAPI = null;
			SR5500ChannelEmulator	SR5500CE    = null;
			VR5ChannelEmulator		VR5CE = null;
            int AANodeBNdx = 0;
            int AACellNdx = 0;


            try
            {
                AAEmulator = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                RncAPI = (AirAccessHSRNCAPI)AAEmulator.RNC;
                // Both emulators are looked up, whichever branch then runs.
                SR5500CE = (SR5500ChannelEmulator)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
                VR5CE = (VR5ChannelEmulator)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR];

                // Determine Uplink Pathloss
                IPlatform APlatform = null;
                Boolean AWGNPresenceStatus = false;
                bool MIMO960Present = false;
                // On the B series both the DBB flag and the presence of an Agilent 8960 are read;
                // other platforms report neither.
                if (CellRef.WCDMARef.UMTSRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    APlatform = (C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform;
                    AWGNPresenceStatus = ((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).Is3420DBBPresent;
                    MIMO960Present = ((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.Agilent8960];
                }
                else
                {
                    APlatform = (C8100_QSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform;
                    AWGNPresenceStatus = false;
                    MIMO960Present = false;
                }
                
                AANodeBNdx = CellRef.GetAANodeBIndex();
                AACellNdx = CellRef.GetAACellIndex();
                // Read once up front; both auto-set steps below depend on it.
                bool IsTransmissionActive = APlatform.IsTransmissionActive;

                DLSLogging.Trace("-------------------------------------------------------------------------------");
                DLSLogging.Trace("-------------------------------------------------------------------------------");
                DLSLogging.Trace("------------CE-bound Power Level Adjustments ----------------------------------");
                DLSLogging.Trace("-------------------------------------------------------------------------------");
                DLSLogging.Trace("-------------------------------------------------------------------------------");


                double UMTSMaxPowerLevel = UMTS_MAX_POWER_LEVEL;
                DLSLogging.Trace("UMTS NE UMTSMaxBoundPowerLevel ", UMTSMaxPowerLevel);


                double SR5500PowerForBaseCase;
                if (IsSR5500Coupled)
                {
                    // Set Cell Powerlevel on / Loss off  : set 3420 operating power to level where fader/SR5500 is effectively disabled
                    SR5500PowerForBaseCase = 0.0;
                   
                    if (!AWGNPresenceStatus)
                    {
                        // The SR3420 cell is set to a fixed -30 with a second parameter of 30,
                        // whatever power was requested; the requested level comes from the SR5500
                        // output instead. This is skipped when a DBB is present, because
                        // SetCellPower programs the SR3420 below.
                        double Power = UMTSMaxPowerLevel + 60.0;
                        DLSLogging.Trace("AAHS.CN.RNC[1].NodeB[" + AANodeBNdx + "].Cell[" + AACellNdx + "].SetPowerLevelParams", UMTSMaxPowerLevel, Power);

                        RncAPI.NodeB[AANodeBNdx].Cell[AACellNdx].SetPowerLevelParams(UMTSMaxPowerLevel, Power);

                    }

                    // SR5500 targets: the requested power plus the main or the diversity downlink
                    // loss.
                    var ThPowerLevel = this.m_CellPowerLevel + m_DownlinkLoss;
                    var ThDiversityPowerLevel = this.m_CellPowerLevel + m_DownlinkDiversityLoss;

                    if (AWGNPresenceStatus)
                    {
                        DLSLogging.Trace("DLLoss for 3420 = 3420 Set Power (DBB) - ( 5500 O/P Set Power  -  (negative loss) TCU Path Loss) ");
                        DLSLogging.Trace("DLLLoss = (-20) - ( " + ThPowerLevel + " - " + m_DownlinkLoss + ")");

                        // Works out to -20 minus the requested power. For -60 with a loss of 5,
                        // the target is -55 and DLLoss is -20 - (-55 - 5) = 40, which SetCellPower
                        // uses as the multicell loss.
                        double DLLoss = -20.0 - (ThPowerLevel - m_DownlinkLoss);
                        SetCellPower(DLLoss);
                    }

                    //SR5500 Set Power Level (Up to 2 Channels)

                    DLSLogging.Trace("Post-Registration 5500 Channel Output calculated as (Theoretical Power, Cell Power, DL Loss) = ", ThPowerLevel, this.m_CellPowerLevel, this.m_DownlinkLoss);
                    DLSLogging.Trace("Post-Registration 5500 Channel Output calculated as (TheoreticalDIVERSITY Power, Cell Power, DL Loss) = ", ThDiversityPowerLevel, this.m_CellPowerLevel, this.m_DownlinkDiversityLoss);

                    //Get The Maped Cahanel number to set boundaries. 0 and 1 are for fader up to 2 ports

                    int IndMappedChannel = (int)ChannelDownlink.ChannelMapEnum.Chan_SR5500_Fader0_RF_A1 + (UnitNo * 2) + Channel;

                    // The mapped index is the fader 0 A1 entry, plus two per unit, plus the
                    // channel, so unit 0 channel 1 lands one past A1. An index outside the four
                    // entries from fader 0 A1 to fader 1 A2 throws, and the catch below wraps it
                    // again.
                    if (IndMappedChannel < (int)ChannelDownlink.ChannelMapEnum.Chan_SR5500_Fader0_RF_A1 || IndMappedChannel > (int)ChannelDownlink.ChannelMapEnum.Chan_SR5500_Fader1_RF_A2)
                        throw new DLSException("Invalid Mapped Channel (must be 2 - 5)");


                    // Caps the target at -30 plus the crest-factor headroom. With a crest factor
                    // of 10 the cap is -25, so a target of -20 is lowered to -25 and a warning is
                    // traced.
                    if (ThPowerLevel > UMTSMaxPowerLevel + GetCrestFactorAdjustment(IndMappedChannel))
                    {
                        ThPowerLevel = UMTSMaxPowerLevel + GetCrestFactorAdjustment(IndMappedChannel); // SR5500 CF is a static 15 dB Parameter

                        DLSLogging.Trace("*************************************WARNING ****************************************************");
                        DLSLogging.Trace("Cell Power was too high for this configuration so it was coerced to max value (max 5500 Output = -30 + CrestFactor Delta : Cell Power, DL Loss, CFDelta", m_CellPowerLevel, m_DownlinkLoss, GetCrestFactorAdjustment(IndMappedChannel));
                        DLSLogging.Trace("************************************************************************************************");
                    }
                    DLSLogging.Trace("Post-Registration 5500 Channel Output calculated as = ", ThPowerLevel);
                    // In the 2eNB_2UTRAN network configuration, the channel's cable loss reported
                    // by the SR5500 is subtracted from the output level.
                    SR5500PowerForBaseCase = ThPowerLevel;
                    //Up to 2 Channels
                    if (APlatform.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN)
                        SR5500PowerForBaseCase = ThPowerLevel - SR5500CE.GetChannelCableLoss(UnitNo, Channel);

                    System.Threading.Thread.Sleep(5);

                    //Up to 2 Channels
                    SR5500CE.SetChannelOutputLevel(UnitNo, Channel, SR5500PowerForBaseCase);

                    //Set Channel 1 power Level
                    if ((CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[(int)ChannelDownlink.ChannelMapEnum.Chan_SR5500_Fader0_RF_A1].MIMOConfiguration ==
                          DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_1x2) ||
                          (CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[(int)ChannelDownlink.ChannelMapEnum.Chan_SR5500_Fader0_RF_A2].MIMOConfiguration ==
                          DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_1x2) ||
                        (CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[(int)ChannelDownlink.ChannelMapEnum.Chan_SR5500_Fader1_RF_A1].MIMOConfiguration ==
                          DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_1x2) ||
                          (CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[(int)ChannelDownlink.ChannelMapEnum.Chan_SR5500_Fader1_RF_A2].MIMOConfiguration ==
                          DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_1x2))
                    {
                        // Entered when any of the four SR5500 fader entries is MIMO 1x2, not only
                        // the one being set. The diversity target gets the same crest-factor cap,
                        // computed from the main channel's mapped index.
                        if (ThDiversityPowerLevel > UMTSMaxPowerLevel + GetCrestFactorAdjustment(IndMappedChannel))
                        {
                            ThDiversityPowerLevel = UMTSMaxPowerLevel + GetCrestFactorAdjustment(IndMappedChannel); // SR5500 CF is a static 15 dB Parameter

                            DLSLogging.Trace("*************************************WARNING ****************************************************");
                            DLSLogging.Trace("Diversity Cell Power was too high for this configuration so it was coerced to max value (max 5500 Output = -30 + CrestFactor Delta : Cell Power, DL Loss, CFDelta", m_CellPowerLevel, m_DownlinkDiversityLoss, GetCrestFactorAdjustment(IndMappedChannel));
                            DLSLogging.Trace("************************************************************************************************");
                        }

                        // The diversity output always goes to channel 1 of the unit, whatever
                        // Channel was passed, and no cable loss is subtracted from it.
                        SR5500PowerForBaseCase = ThDiversityPowerLevel;
                        DLSLogging.Trace("MIMOConfiguration = Chan_OutPower " , SR5500PowerForBaseCase);
                        //Up to 2 Channels
                        SR5500CE.SetChannelOutputLevel(UnitNo, SR5500_CHANNEL_1, SR5500PowerForBaseCase);
                    }

                    System.Threading.Thread.Sleep(200);

                    // The current C/N ratio plus PowerRampStepDelta is clamped to the range -30 to
                    // 30, written to the instrument and copied into the mapped channel's
                    // Interferer model. For example, 28 plus 5 gives 33, which is lowered to 30,
                    // and -28 plus -4 gives -32, which is raised to -30.
                    if (AWGNHandlingOptions == AWGNHandlingEnum.Fixed_Noise)
                    {
                        //MIMO need set for each channel Up to 2 Channels
                        double CurrentCNRatio = SR5500CE.GetCNRatio(UnitNo, Channel);
                        DLSLogging.Trace("Current CN Ratio", CurrentCNRatio);
                        double shiftedCNRatio = CurrentCNRatio + this.PowerRampStepDelta;
                        DLSLogging.Trace("Shifted CN Ratio", shiftedCNRatio);
                        // The floor is UMTSMaxPowerLevel, -30, the same value as
                        // MIN_SR5500_CNRATIO.
                        if (shiftedCNRatio < UMTSMaxPowerLevel)
                        {
                            DLSLogging.Trace("Coercing/flooring set CNRatio to MIN_SR5500_CNRATIO");
                            shiftedCNRatio = UMTSMaxPowerLevel;
                        }
                        if (shiftedCNRatio > MAX_SR5500_CNRATIO)
                        {
                            DLSLogging.Trace("Coercing/ceiling set CNRatio to MAX_SR5500_CNRATIO");
                            shiftedCNRatio = MAX_SR5500_CNRATIO;
                        }
                        SR5500CE.SetCNRatio(UnitNo, Channel, shiftedCNRatio);
                        this.CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[IndMappedChannel].Interferer.CNRatio = shiftedCNRatio;
                    }

                    //Up to 2 Channels
                    if (IsTransmissionActive == true)
                    {
                        // Auto-set runs only with active transmission. With a DBB present, the
                        // input level is then set to -10 once, until SetDirtyBits(true) allows it
                        // again.
                        SR5500CE.AutoSetLevel(UnitNo, Channel);
                        if (AWGNPresenceStatus)
                        {
                            if (m_bIsDBBInput_IsDirty)
                            {
                                Set5500InputLevel(UnitNo, Channel, -10);
                                m_bIsDBBInput_IsDirty = false;
                            }
                        }
                    }
                    else
                        DLSLogging.Trace("Call Processing inactive, cannot perform Autoset");
                }
                else
                {
                    // Set Cell Powerlevel on
                    double VRThPowerLevelPortA = m_CellPowerLevel;
                    // VR5 targets start from the requested power alone: neither DownlinkLoss nor
                    // DownlinkDiversityLoss is added on this path, and the output levels add cable
                    // loss instead.
                    double VRThPowerLevelPortB = m_CellPowerLevel;
                    double VRCalPowerLevelPortA = m_CellPowerLevel;
                    double VRCalPowerLevelPortB = m_CellPowerLevel;

                    // Set Cell Powerlevel on / Loss off  : set 3420 operating power to level where fader/SR5500 is effectively disabled
                    double Power = UMTSMaxPowerLevel + 60.0;
                    DLSLogging.Trace("AAHS.CN.RNC[1].NodeB[" + AANodeBNdx + "].Cell[" + AACellNdx + "].SetPowerLevelParams", UMTSMaxPowerLevel, Power);
                    // The SR3420 cell is always set to -30 and 30 on this path, with or without a
                    // DBB. After that, the VR5 input port named by Channel is driven at -30 less
                    // DLCableLoss[Channel - 1], so Channel must be at least 1.
                    RncAPI.NodeB[AANodeBNdx].Cell[AACellNdx].SetPowerLevelParams(UMTSMaxPowerLevel, Power);

                    // Note that if 8960 installed then 8960 settings used...so VR5 not affected

                    //Up to 2 Channels
                    VR5CE.SetVR5DLChannelPower(DevelopmentLibraryServices.Instruments.VR5ChannelEmulator.VR5_CHANNEL_0, (VR5ChannelEmulator.VR5PortEnum)Channel, UMTSMaxPowerLevel - VR5CE.DLCableLoss[Channel - 1], true, false);


                    // The port A target is capped at -20 plus the crest-factor headroom; the test
                    // and the assignment pass different instrument flags, but both give the same
                    // value. With a crest factor of 15 the cap is -20, so a request of -10 becomes
                    // -20.
                    int IndMappedChannel = VR5CE.GetVR5MappedChannelIndex((VR5ChannelEmulator.VR5PortEnum)Channel);
                    if (VRThPowerLevelPortA > 
                        -20.0 + GetCrestFactorAdjustment(IndMappedChannel, false) )
                    {
                        VRThPowerLevelPortA = -20.0 + GetCrestFactorAdjustment(IndMappedChannel, true);  // VR5 CF is a static 15 dB Parameter

                        DLSLogging.Trace("*************************************WARNING ****************************************************");
                        DLSLogging.Trace("Cell Power was too high for this configuration so it was coerced to max value (max VR5 Output = -20 + CrestFactor Delta : Cell Power, DL Loss, CFDelta", m_CellPowerLevel, m_DownlinkLoss, GetCrestFactorAdjustment(IndMappedChannel, false));
                        DLSLogging.Trace("************************************************************************************************");
                    }
                    // Instrument B Channel 2//Up to 2 Channels
                    int Chan_b = VR5CE.GetVR5MappedOutputPort((VR5ChannelEmulator.VR5PortEnum)Channel);
                    // Chan_b is the output port mapped from the input port. Its level adds that
                    // port's cable loss at index Chan_b - 1, so -25 with 2 dB of loss gives -23,
                    // sent on unit UnitNo.
                    VRCalPowerLevelPortA = VRThPowerLevelPortA + VR5CE.DLCableLoss[Chan_b - 1];

                    DLSLogging.Trace("Post-Registration VR5 Channel Output calculated as = ", VRCalPowerLevelPortA, (VR5ChannelEmulator.VR5PortEnum)Chan_b);
                    //Up to 2 Channels
                    VR5CE.SetVR5DLChannelPower(UnitNo, (VR5ChannelEmulator.VR5PortEnum)Chan_b, VRCalPowerLevelPortA, true, false);

                    // For a MIMO 1x2 mapped channel, the diversity port is Chan_b + 1, and its
                    // level uses DLCableLoss[Chan_b], the entry after port A's.
                    if (DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_1x2 ==
                         CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[IndMappedChannel].MIMOConfiguration)
                    {
                        if (VRThPowerLevelPortB >
                             -20.0 + GetCrestFactorAdjustment(IndMappedChannel,false))
                        {
                            VRThPowerLevelPortB = -20.0 + GetCrestFactorAdjustment(IndMappedChannel, false); // VR5 CF is a static 15 dB Parameter

                            DLSLogging.Trace("*************************************WARNING ****************************************************");
                            DLSLogging.Trace("Diversity Cell Power was too high for this configuration so it was coerced to max value  (max VR5 Output = -20 + CrestFactor Delta : Cell Power, DL diversity Loss, CFDelta", m_CellPowerLevel, m_DownlinkDiversityLoss, GetCrestFactorAdjustment(IndMappedChannel, false));
                            DLSLogging.Trace("************************************************************************************************");
                        }

                        VRCalPowerLevelPortB = VRThPowerLevelPortB + VR5CE.DLCableLoss[Chan_b];

                        DLSLogging.Trace("Post-Registration VR5 Channel Output calculated as = ", VRCalPowerLevelPortB, (VR5ChannelEmulator.VR5PortEnum)(Chan_b + 1));

                        //Up to 2 Channels
                        VR5CE.SetVR5DLChannelPower(UnitNo, (VR5ChannelEmulator.VR5PortEnum)(Chan_b + 1), VRCalPowerLevelPortB, true, false);

                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("A8960 exist Performing VR5 downlink frequency for 1 NodeB A8960Enable: " + MIMO960Present + "NetworkConfig: " + APlatform.NetworkConfiguration);

                        // Without MIMO 1x2, only the 6UTRAN_4GSM configuration with an 8960
                        // present adds VR5 settings: PortA5 at -30, PortB5 at the requested power,
                        // the emulator in PLAY and AutoSet on.
                        if (APlatform.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_6UTRAN_4GSM && MIMO960Present)
                        {
                            DLSLogging.Trace("A8960 exist, Performing VR5 downlink frequency adjustments for UMTS NE");
                            VR5CE = (VR5ChannelEmulator)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR];
                            VR5CE.SetVR5DLChannelPower(VR5ChannelEmulator.VR5_CHANNEL_0, VR5ChannelEmulator.VR5PortEnum.PortA5, UMTS_MAX_POWER_LEVEL, true, false);
                            VR5CE.SetVR5DLChannelPower(VR5ChannelEmulator.VR5_CHANNEL_0, VR5ChannelEmulator.VR5PortEnum.PortB5, m_CellPowerLevel, true, false);
                            VR5CE.SetVR5EmulatorState(VR5ChannelEmulator.VR5_CHANNEL_0, VR5ChannelEmulator.EmulatorState.PLAY, true, false);
                            VR5CE.AutoSet = true;

                        }
                    }
                    // Same shift as the SR5500 branch, but read and written on output port Chan_b,
                    // clamped to -30 through 32, and also copied into the next channel entry for
                    // MIMO 1x2.
                    if (AWGNHandlingOptions == AWGNHandlingEnum.Fixed_Noise)
                    {
                        double CurrentCNRatio = VR5CE.GetVR5CNRatio(VR5ChannelEmulator.VR5_CHANNEL_0, (VR5ChannelEmulator.VR5PortEnum)Chan_b);
                        DLSLogging.Trace("Current CN Ratio", CurrentCNRatio);
                        double shiftedCNRatio = CurrentCNRatio + this.PowerRampStepDelta;
                        DLSLogging.Trace("Shifted CN Ratio", shiftedCNRatio);
                        if (shiftedCNRatio < UMTSMaxPowerLevel)
                        {
                            DLSLogging.Trace("Coercing/flooring set CNRatio to MIN_VR5_CNRATIO");
                            shiftedCNRatio = UMTSMaxPowerLevel;
                        }
                        if (shiftedCNRatio > MAX_VR5_CNRATIO)
                        {
                            DLSLogging.Trace("Coercing/ceiling set CNRatio to MAX_VR5_CNRATIO");
                            shiftedCNRatio = MAX_VR5_CNRATIO;
                        }
                        VR5CE.SetVR5CNRatio(VR5ChannelEmulator.VR5_CHANNEL_0, (VR5ChannelEmulator.VR5PortEnum)Chan_b, shiftedCNRatio, true, false);
                        this.CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[IndMappedChannel].Interferer.CNRatio = shiftedCNRatio;
                        if (DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.MIMO_1x2 == this.CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[IndMappedChannel].MIMOConfiguration)
                        {
                            this.CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[IndMappedChannel + 1].Interferer.CNRatio = shiftedCNRatio;
                        }
                    }
                    // UMTSMaxPowerLevel is passed by reference to the auto-set call, which may
                    // overwrite it; it is not read afterwards.
                    if (IsTransmissionActive == true)
                    {
                        double PreviousPowerLevel = UMTSMaxPowerLevel;
                        VR5CE.AutoSetVR5InputPort(UnitNo, (VR5ChannelEmulator.VR5PortEnum)Channel, ref UMTSMaxPowerLevel, true, false);
                    }
                    else
                        DLSLogging.Trace("Call Processing inactive, cannot perform Autoset");
                }
               
            }
            catch (Exception e)
            {
                // Wraps every failure, including the mapped-channel range check above, in a new
                // DLSException.
                throw new DLSException(e);
            }
        }

        /// <summary>
        /// Sets the SR5500 input level for one unit and channel. SetCEBoundPower calls it with -10
        /// after auto-set when a DBB is present, and any failure is wrapped in a DLSException.
        /// </summary>
        internal void Set5500InputLevel(int iUnitNo, int iChannel, double dLevel)
        {
            try
            {
                SR5500ChannelEmulator sr5 = (SR5500ChannelEmulator)this.CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
                sr5.SetChannelInputLevel(iUnitNo, iChannel, dLevel);
            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }

        #endregion
    }
}
