/*
 * Holds one WCDMA cell's RF settings (channel slot, band, downlink UARFCN and the uplink UARFCN
 * derived from it) and pushes them to the test instruments. Setting the band, slot or downlink
 * UARFCN marks the object dirty. The downlink setter also recomputes the uplink number through the
 * nested band table, using whatever band is already stored, so the band has to be set first.
 * Commit does nothing while the flag is clear. Otherwise it clears the flag, resends the SR3420
 * DBB channel-to-cell map when that hardware is used, works out downlink path loss at the new
 * frequency, writes it to the cell's power settings and whichever SR5500, VR5, RNC or DBB route
 * applies, and retunes the SR5500 carriers when its fader 0 A1 entry is fed from SR3420 unit 1
 * RF1. In validation mode Commit skips the DBB map, the carrier retune and the final power call,
 * but the path loss work and its other instrument calls still run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using AirAccessHSLib;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;
using Channel = DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel;


namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
  #region enumerations

  /// <summary>
  /// The two attributes hide the class from property browsers and editor completion. Other code
  /// reaches an instance through a cell's PHY.RFChannel, as SetRFCellMapDBB does for cells 0 and 2.
  /// </summary>
  [Serializable, System.ComponentModel.Browsable(false),
  System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
  public class RFChannel: BaseConfigurationStep
  {
    #region enumerations

    /// <summary>
    /// Six slots are declared, but the RFChannelNumber setter stores only the first four, so slots
    /// 5 and 6 are refused outside validation mode.
    /// </summary>
    public enum UMTS_RF_CHANNEL_ENUM
    {
      AAHS_RF_CHANNEL_1 = 0,
      AAHS_RF_CHANNEL_2,
      AAHS_RF_CHANNEL_3,
      AAHS_RF_CHANNEL_4,
      AAHS_RF_CHANNEL_5,
      AAHS_RF_CHANNEL_6,      
    };

    /// <summary>
    /// Numbering starts at 1 so that (int)Region equals the band number that FrequencyInfo rows are
    /// keyed by; UMTS_REGION_3 becomes band 3. UMTS_REGION_10 has no row in either table, so any
    /// frequency or uplink lookup made with it throws.
    /// </summary>
    public enum UMTS_REGION_ENUM
    {
      UMTS_REGION_1 = 1,
      UMTS_REGION_2,
      UMTS_REGION_3,
      UMTS_REGION_4,
      UMTS_REGION_5,
      UMTS_REGION_6,
      UMTS_REGION_7,
      UMTS_REGION_8,
      UMTS_REGION_9,
      UMTS_REGION_10,
      UMTS_REGION_11
    };

    #endregion

    #region constants

    /// <summary>
    /// Passed as the receiver bandwidth for VR5 ports B5 to B8 in SetPathLossAttenuation.
    /// </summary>
    private const double WCDMA_RB_Width = 3.84;
    /// <summary>
    /// Only the three-argument Set5500CarrierFrequency sends this bandwidth to the SR5500; the
    /// two-channel overload leaves the bandwidth unchanged.
    /// </summary>
    private const double UMTS_RX_BANDWIDTH = 5.0;

    #endregion

    #region field members

    private UMTS_RF_CHANNEL_ENUM m_RFChannelNumber;
    private UMTS_REGION_ENUM m_Region;
    /// <summary>
    /// Stored as given. The setter derives m_ULUARFCN from this value and the region held at that
    /// moment.
    /// </summary>
    private Int32 m_DLUARFCN;
    /// <summary>
    /// Has no public setter. Only UpdateULUARFCN and Initializevars write it, so it matches the
    /// region that was stored when DLUARFCN was last set, or the defaults.
    /// </summary>
    private Int32 m_ULUARFCN;

    /// <summary>
    /// True when the values may differ from what Commit last sent. The three setters and
    /// Initializevars raise it (DLUARFCN only after its uplink update succeeds), Commit clears it
    /// before sending, and SetDirtyBits can force it either way.
    /// </summary>
    private bool m_RFChannelParams_IsDirty;

    #endregion

    #region Navigation member

    /// <summary>
    /// Marked NonSerialized, so a deserialized instance has a null CellRef. Commit, the instrument
    /// helpers and the slot setter's fallback branch all dereference it, so it must be assigned
    /// again before any of them runs.
    /// </summary>
    [System.NonSerialized]
    internal Cell CellRef = null;

    #endregion

    #region properties

    public UMTS_RF_CHANNEL_ENUM RFChannelNumber
    {
      get { return m_RFChannelNumber; }
      set
      {
        // The flag is raised before the value is checked, so even a refused or ignored slot makes
        // the next Commit resend everything.
        m_RFChannelParams_IsDirty = true;

        switch (value)
        {
          // Slots 1 to 4 are the only values written to the field.
          case UMTS_RF_CHANNEL_ENUM.AAHS_RF_CHANNEL_1:
          case UMTS_RF_CHANNEL_ENUM.AAHS_RF_CHANNEL_2:
          case UMTS_RF_CHANNEL_ENUM.AAHS_RF_CHANNEL_3:
          case UMTS_RF_CHANNEL_ENUM.AAHS_RF_CHANNEL_4:
            {
              this.m_RFChannelNumber = value;
              break;
            }
          // In validation mode, slots 5 and 6 are dropped without error and the previous slot is
          // kept. In any other mode the setter throws, leaving the old slot in place with the
          // dirty flag already set.
          default:
            {
              if (this.CellRef.WCDMARef.UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                break;
              else
                throw new Exception("UMTS WCDMA does not support currently RF Channel configurations other than 1 and 2");
            }
        }
      }
    }

    public UMTS_REGION_ENUM Region
    {
      get { return m_Region; }
      set
      {
        // Changing the region does not recompute m_ULUARFCN. Set DLUARFCN afterwards, as the
        // four-argument Commit does, or the uplink number stays tied to the old band.
        m_Region = value;
        m_RFChannelParams_IsDirty = true;
      }
    }

    public Int32 DLUARFCN
    {
      get { return m_DLUARFCN; }
      set
      {
        // The new value is stored before the uplink lookup. If the lookup throws (band not in the
        // table, or UARFCN outside the band's range), the new downlink value stays paired with the
        // previous uplink value and the dirty flag is not raised.
        m_DLUARFCN = value;

        this.UpdateULUARFCN();

        m_RFChannelParams_IsDirty = true;
      }
    }

    public int ULUARFCN
    {
      get { return m_ULUARFCN; }
    }

    /// <summary>
    /// Recomputed on every read from the current Region and DLUARFCN, in MHz as the table gives it.
    /// With the defaults, band 1 and UARFCN 10700, it is 10700 / 5 + 0 = 2140.
    /// </summary>
    internal double DLFrequency
    {
      get { return FrequencyInfo.CalculateDLFrequency((int)this.Region, this.DLUARFCN); }
    }

    #endregion

    #region methods

    #region private methods

    /// <summary>
    /// Updates the UL frequency
    /// </summary>
    private void UpdateULUARFCN()
    {
      // Update the UL Frequency to reflect the DL Frequency.
      if (m_DLUARFCN == 412 || m_DLUARFCN == 2087)
      {
        // UARFCNs 412 and 2087 come from the two-row additional table with no range check. Region
        // 2 with 412 gives 12 + (412 - 412) = 12, and region 4 with 2087 gives 1862. Any other
        // region throws in that lookup. All other values go through the main table, which throws
        // when the value lies outside the band's downlink range.
        this.m_ULUARFCN = FrequencyInfo.ToULARFCNADD((int)this.m_Region, this.m_DLUARFCN);
      }
      else
      {
        // Update the UL Frequency to reflect the DL Frequency.
        this.m_ULUARFCN = FrequencyInfo.ToULARFCN((int)this.m_Region, this.m_DLUARFCN);
      }
    }

    #endregion

    #region internal methods

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="instance"></param>
    public RFChannel(Cell instance)
    {
      // The cell is stored first so that later setters and Commit can reach the DLS through it.
      // Initializevars writes the fields directly and does not use it.
      this.CellRef = instance;
      Initializevars();
    }

    ///<summary>
    /// Sets the Dirty bits field
    ///<param name="DirtyBitState">Flag to set the dirty bit</param>
    internal void SetDirtyBits(bool DirtyBitState)
    {
      // Lets the owning code force a resend (true) or suppress one (false) without changing any
      // value.
      this.m_RFChannelParams_IsDirty = DirtyBitState;
    }

    /// <summary>
    /// Initializes the class variables
    /// </summary>
    private void Initializevars()
    {
      // Defaults are written straight to the fields, bypassing the setters: band 1, slot 1,
      // downlink 10700 and the matching uplink 9750. The band 1 row gives 9612 + (10700 - 10562) =
      // 9750.
      m_DLUARFCN = 10700; m_ULUARFCN = 9750; m_RFChannelNumber = UMTS_RF_CHANNEL_ENUM.AAHS_RF_CHANNEL_1; m_Region = UMTS_REGION_ENUM.UMTS_REGION_1;
      // Dirty from construction, so the first Commit pushes the defaults unless
      // SetDirtyBits(false) is called before it.
      SetDirtyBits(true);
    }

    /// <summary>
    /// Commit method overloaded with DLUARFCN parameters
    /// </summary>
    /// <param name="Region">UMTS Region</param>
    /// <param name="RFChannelNumber">RF Channel Number</param>
    /// <param name="TxUARFCN">DLUARFCN</param>
    /// <returns>DLSResultEnum</returns>
    public DLSResultEnum Commit(UMTS_REGION_ENUM Region, UMTS_RF_CHANNEL_ENUM RFChannelNumber, Int32 TxUARFCN)
    {
      // Region goes first and DLUARFCN last, because the downlink setter computes the uplink
      // number from the region already stored. If the slot or downlink setter throws, the earlier
      // assignments stay in place and Commit is not reached.
      this.Region = Region;
      this.RFChannelNumber = RFChannelNumber;
      this.DLUARFCN = TxUARFCN;
      // Reaching this call means the Region setter has already raised the flag, so the full send
      // always runs.
      return Commit();
    }

    /// <summary>
    /// Sends the RF channel only when it is dirty: the SR3420 DBB's RF channel to cell map (B series
    /// with the 3420 DBB), the cell's path loss at the new downlink frequency, then the SR5500
    /// carriers when its fader takes the SR3420's RF1.
    /// </summary>
    /// <returns>DLSResultEnum</returns>
    public override DLSResultEnum Commit()
    {
      // Callers never see this initial value. Every exception leaves through the catch as a
      // DLSException, and the normal path overwrites it with success.
      DLSResultEnum result = DLSResultEnum.DLS_ERROR;
      try
      {
        // A clean object returns success without touching any instrument.
        if (m_RFChannelParams_IsDirty)
        {
          // Cleared before the instrument calls, so a failed Commit is not retried unless a value
          // is set again.
          m_RFChannelParams_IsDirty = false;
          DLSMain dlsRef = CellRef.WCDMARef.UMTSRef.DLSRef;
          // Validation mode skips the DBB map and the SR5500 tuning here. SetPathLossAttenuation
          // still runs and checks the mode itself, only before its final power call.
          bool validation = dlsRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE;

          // One NodeB for each configured WCDMA cell, as SetCellPower counts them.
          if (!validation && dlsRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES && ((C8100_BSeries)dlsRef.SelectedPlaform).Is3420DBBPresent)
            SetRFCellMapDBB(((C8100_BSeries)dlsRef.SelectedPlaform).GetConfiguredWcdmaCellCount());

          // Runs on every dirty commit, after the map has been sent, and reads DLFrequency from
          // the region and UARFCN that are current now.
          SetPathLossAttenuation();

          // Both channels of SR5500 unit 0 follow a cell of the first NodeB; a cell of the other
          // NodeB takes channel 1 only, as TxRxPower splits the fader channels.
          if (!validation && dlsRef.SS.ChannelEmulator.Channel[(int)ChannelDownlink.ChannelMapEnum.Chan_SR5500_Fader0_RF_A1].InstrumentRFMapping == Channel.InstrumentRFEnum.SR3420_UNIT1_RF1)
          {
            // The single-channel overload also sets the receiver bandwidth to UMTS_RX_BANDWIDTH.
            // The two-channel overload sends the frequency only.
            if (CellRef.GetAANodeBIndex() == (int)C8100.AANodeBMappingEnum.NODEB_TYPE3)
              Set5500CarrierFrequency(0, TxRxPower.SR5500_CHANNEL_1, DLFrequency);
            else
              Set5500CarrierFrequency(DLFrequency);
          }
        }
        result = DLSResultEnum.DLS_SUCCESS;
      }
      catch (Exception ex)
      {
        // Every exception, including a DLSException already raised by a helper, is wrapped again
        // in a new DLSException.
        throw new DLSException(ex);
      }
      return result;
    }

    /// <summary>
    /// Sets the path loss attenuation
    /// </summary>
    internal void SetPathLossAttenuation()
    {
      // Path loss for this cell is handled in three stages. First, platform path losses are read
      // at the downlink frequency. Next, a routing-specific branch adds fader input losses and
      // writes the cell's DownlinkLoss and DownlinkDiversityLoss. Last, a power call goes to the
      // RNC or the DBB.
      AAHSWrapper lAAHSWrap = (AAHSWrapper)this.CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
      IAirAccessHSSR3420API lSR3420Obj = (AirAccessHSSR3420API)lAAHSWrap.SR3420;
      IAirAccessHSRNCAPI lAAHSRNCObj = (IAirAccessHSRNCAPI)lAAHSWrap.RNC;

      // Fetched up front. In this method it is used only to set cable loss in the 2eNB_2UTRAN
      // cases of the SR5500 branch.
      SR5500ChannelEmulator cSR5500ChannelEmulator = (SR5500ChannelEmulator)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
      DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum platformTechnologyMode = BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA;

      // The NodeB and cell indexes select the RNC's NodeB[] and Cell[] entry for the final call.
      // NodeB 1 versus 2 also decides which fader ports and path loss flags apply.
      int iNodeBIndex = this.CellRef.GetAANodeBIndex();
      int iCellIndex = this.CellRef.GetAACellIndex();

      IPlatform lPlatform;
      bool IsC8100_BSeries3420inst;


      // Any platform other than the B series is cast to C8100_QSeries, which throws
      // InvalidCastException if it is neither. The Q series is never treated as having the 3420
      // DBB.
      if(this.CellRef.WCDMARef.UMTSRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
      {
        lPlatform = (C8100_BSeries)this.CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform;
        IsC8100_BSeries3420inst = ((C8100_BSeries)this.CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).Is3420DBBPresent;
        
      }
      else
      {
        lPlatform = (C8100_QSeries)this.CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform;
        IsC8100_BSeries3420inst = false;
      }
      // Panel presence decides whether fader input losses on the SR5500 branch come from the
      // five-argument lookup at the rounded frequency, or from the four-argument B series lookup
      // at the exact frequency.
      bool ChannelEmPrsnt = lPlatform.IsInstrumentPresent[BasePlatform.AvailableInstrumentEnum.RF_Interconnect_Panel];

      double AntennaPathLossInputLeftPort = 0;
      double AntennaPathLossInputRightPort = 0;

      DLSMain.InstrumentAPITrace("Get Primary UMTS antenna path loss", iNodeBIndex, lPlatform.NetworkConfiguration, this.CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping, this.CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping);

      // Read once here, since DLFrequency recomputes on every access.
      double dDLFrequency = this.DLFrequency;
      // Both of these values are replaced below by lookups at the rounded frequency, so
      // dPathLoss_DBB is the only value from this group that reaches an instrument.
      double dPathLoss = lPlatform.GetPathLoss(BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA, dDLFrequency, false, true, true);
      double dPathLoss2 = lPlatform.GetPathLoss(BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA, dDLFrequency, true, true, true);
      double dPathLoss_DBB = lPlatform.GetPathLoss(BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA, dDLFrequency, false, true, false);
      DLSMain.InstrumentAPITrace("AAHS.RNC.SetUETxPowerParamsEx", -32, dPathLoss_DBB);
      // Called even in validation mode, because the mode is tested only at the end of the method.
      lAAHSRNCObj.SetUETxPowerParamsEx(-32, dPathLoss_DBB, dPathLoss_DBB);

      // Convert.ToInt32 rounds to the nearest integer, with ties going to even. So 2140.0 stays
      // 2140, but 1932.5 becomes 1932. Lookups that use lDLfreq see whole MHz, while the
      // four-argument and VR5 lookups use dDLFrequency unrounded.
      double lDLfreq = System.Convert.ToInt32(this.DLFrequency);
      // The second flag is true for NodeB 1 and false for any other index. The first and third
      // flags match the first lookup above, not the DBB one.
      if(iNodeBIndex == 1)
      {
        dPathLoss = this.CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform.GetPathLoss(platformTechnologyMode, lDLfreq, false,true, true);
        dPathLoss2 = this.CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform.GetPathLoss(platformTechnologyMode, lDLfreq,true, true, true);
      }
      else
      {
        dPathLoss = this.CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform.GetPathLoss(platformTechnologyMode, lDLfreq, false,false, true);
        dPathLoss2 = this.CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform.GetPathLoss(platformTechnologyMode, lDLfreq, true,false, true);

      }

      DLSMain.InstrumentAPITrace(String.Format("CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[2].MIMOConfiguration:" + CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[2].MIMOConfiguration.ToString()));
      DLSMain.InstrumentAPITrace(String.Format("CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[(int)ChannelEmulator.Channel.Channel.RFUnitChannelEnum.VR5_Unit_1_Fader_RF_A5].MIMOConfiguration:" + CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[(int)ChannelEmulator.Channel.Channel.RFUnitChannelEnum.VR5_Unit_1_Fader_RF_A5].MIMOConfiguration.ToString()));
      DLSMain.InstrumentAPITrace(String.Format("CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[(int)ChannelEmulator.Channel.Channel.RFUnitChannelEnum.VR5_Unit_1_Fader_RF_A7].MIMOConfiguration:" + CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[(int)ChannelEmulator.Channel.Channel.RFUnitChannelEnum.VR5_Unit_1_Fader_RF_A7].MIMOConfiguration.ToString()));
      DLSMain.InstrumentAPITrace(String.Format("CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[(int)ChannelEmulator.Channel.Channel.RFUnitChannelEnum.VR5_Unit_1_Fader_RF_A5].InstrumentRFMapping" + CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[(int)ChannelEmulator.Channel.Channel.RFUnitChannelEnum.VR5_Unit_1_Fader_RF_A5].InstrumentRFMapping.ToString()));
      DLSMain.InstrumentAPITrace(String.Format("CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[(int)ChannelEmulator.Channel.Channel.RFUnitChannelEnum.VR5_Unit_1_Fader_RF_A7].InstrumentRFMapping" + CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[(int)ChannelEmulator.Channel.Channel.RFUnitChannelEnum.VR5_Unit_1_Fader_RF_A7].InstrumentRFMapping.ToString()));

      // Every branch below assigns a value before the final SetPowerLevelParams reads it.
      double loadValue = 0.0;

      // This branch covers routes where no emulator entry uses SR3420 unit 1: channels 2, 3, 4 and
      // 12 are off RF1 and channel 14 is off RF2. The load is then cell power plus path loss, so
      // -60 and 5 give -55, and no fader loss is added.
      if ((CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping != Channel.InstrumentRFEnum.SR3420_UNIT1_RF1) &&
                   (CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping != Channel.InstrumentRFEnum.SR3420_UNIT1_RF1) &&
                   (CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping != Channel.InstrumentRFEnum.SR3420_UNIT1_RF1) &&
                   (CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[12].InstrumentRFMapping != Channel.InstrumentRFEnum.SR3420_UNIT1_RF1) &&
                   (CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[14].InstrumentRFMapping != Channel.InstrumentRFEnum.SR3420_UNIT1_RF2))
      {
        loadValue = CellRef.PHY.TxRxPower.PowerLevel + dPathLoss;
        CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss = dPathLoss;

        if (CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[14].InstrumentRFMapping == Channel.InstrumentRFEnum.SR3420_UNIT1_RF2)
        {
          CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkDiversityLoss = ((CellRef.WCDMARef.UMTSRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES) ? (((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).LookupUMTSRxDiversityLoss((int)iNodeBIndex, this.DLFrequency)) : 0.0);
        }

        DLSMain.InstrumentAPITrace("SetPathLossAttenuation:PathLoss:DownlinkDiversityLoss:", dPathLoss, CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkDiversityLoss);
      }
      else
      {
        //decision to use 5555 loss or 3420DBB
        if ((CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[12].InstrumentRFMapping != Channel.InstrumentRFEnum.SR3420_UNIT1_RF1) &&
                       (CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[14].InstrumentRFMapping != Channel.InstrumentRFEnum.SR3420_UNIT1_RF2))
        {
          // With a fader in the path, the RNC load is set to -30 rather than derived from cell
          // power; the VR5 branch does the same.
          loadValue = -30;

          // 1x2 MIMO on channel 2 first stores the B series Rx diversity loss for this NodeB and
          // frequency (0.0 on other platforms) as DownlinkDiversityLoss, provided the SR5500 entry
          // is not null.
          if (CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[2].MIMOConfiguration == Channel.MIMOConfigurationEnum.MIMO_1x2)
          {
            // 2x2 Case
            double lRxDiv = ((CellRef.WCDMARef.UMTSRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES) ? (((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).LookupUMTSRxDiversityLoss((int)iNodeBIndex, this.DLFrequency)) : 0.0);
            SetRxDiversityLoss(lRxDiv);

            // Only 1eNB_1UTRAN with channel 2 on RF1 sets DownlinkLoss inside this MIMO branch.
            // Other configurations may still get it from the two checks after the else-if chain.
            if ((lPlatform.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN) && (CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == Channel.InstrumentRFEnum.SR3420_UNIT1_RF1))
            {
              if ((ChannelEmPrsnt))
              {
                AntennaPathLossInputLeftPort = ((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(platformTechnologyMode, lDLfreq, false, true, true);
                AntennaPathLossInputRightPort = ((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(platformTechnologyMode, lDLfreq, true, true, true);
                // With the panel, both port losses are added, overwriting the diversity loss
                // stored just above. For example, path loss 5 with port losses 2 and 3 gives
                // DownlinkLoss 7 and DownlinkDiversityLoss 8, and dPathLoss becomes 7 for the
                // final power call.
                CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss = (dPathLoss + AntennaPathLossInputLeftPort);
                CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkDiversityLoss = (dPathLoss + AntennaPathLossInputRightPort);
                dPathLoss = dPathLoss + AntennaPathLossInputLeftPort;
              }
              else
              {
                CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss = dPathLoss;

              }
            }
          }
          else if ((iNodeBIndex == 1) && (lPlatform.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN || lPlatform.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN || lPlatform.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN || lPlatform.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN || lPlatform.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN || lPlatform.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN_1GERAN)
              && (CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == Channel.InstrumentRFEnum.SR3420_UNIT1_RF1))
          {
            // With the panel, the five-argument lookup runs at the rounded frequency. Without it,
            // a B series platform uses the four-argument lookup at the exact frequency, and any
            // other platform adds 0.
            if (ChannelEmPrsnt)AntennaPathLossInputLeftPort = ((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(platformTechnologyMode, lDLfreq, false, true, true);
            else AntennaPathLossInputLeftPort = ((CellRef.WCDMARef.UMTSRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES) ? (((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(platformTechnologyMode, dDLFrequency, false, true)) : 0.0);
            // dPathLoss carries the fader loss, so SetPowerLevelParams later receives the same
            // total as DownlinkLoss.
            dPathLoss = dPathLoss + AntennaPathLossInputLeftPort;
            CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss = dPathLoss;
            // Only 2eNB_2UTRAN also writes the total to the SR5500 as cable loss: unit 0 channel 0
            // for NodeB 1 here, and channel 1 for NodeB 2 below.
            if (lPlatform.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN)
              cSR5500ChannelEmulator.SetChannelCableLoss(0, 0, CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss);
          }
          else if ((iNodeBIndex == 2) && (lPlatform.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN || lPlatform.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN)
              && (CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == Channel.InstrumentRFEnum.SR3420_UNIT1_RF2))
          {

            // Same as the NodeB 1 branch, but with the second flag false and the route checked on
            // channel 3 to RF2.
            if (ChannelEmPrsnt)AntennaPathLossInputLeftPort = ((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(platformTechnologyMode, lDLfreq, false, false, true);
            else AntennaPathLossInputLeftPort = ((CellRef.WCDMARef.UMTSRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES) ? (((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(platformTechnologyMode, dDLFrequency, false, false)) : 0.0);
            dPathLoss = dPathLoss + AntennaPathLossInputLeftPort;
            CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss = dPathLoss;
            if (lPlatform.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN)
            cSR5500ChannelEmulator.SetChannelCableLoss(0, 1, CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss);
          }
          else if ((lPlatform.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN || lPlatform.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN)&& (CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == Channel.InstrumentRFEnum.SR3420_UNIT1_RF1))
          {
            //2x1 MIMO only to unit 1 amplifier combining to supl ports
                                         
            if (ChannelEmPrsnt)
            {
              // 1eNB_1UTRAN on NodeB 1 is taken by the earlier branch, so this one serves that
              // configuration for other NodeB indexes, plus 2eNB_1UTRAN. Without the panel, no
              // fader loss is added on this branch.
              AntennaPathLossInputLeftPort = ((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(platformTechnologyMode, lDLfreq, false, true, true);
              CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss = (dPathLoss + AntennaPathLossInputLeftPort);
              dPathLoss = dPathLoss + AntennaPathLossInputLeftPort;
            }
            else
            {
              CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss = dPathLoss;
            }
          }

          // These two checks sit outside the else-if chain, but they test 1UTRAN and 2UTRAN, which
          // no branch of the chain names. So the fader loss is added to dPathLoss at most once per
          // call.
          if ((lPlatform.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_1UTRAN && (CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == Channel.InstrumentRFEnum.SR3420_UNIT1_RF1)))
          {
            //3x1 MIMO only to unit 1 amplifier combining to supl port
            if (ChannelEmPrsnt)
            {
              AntennaPathLossInputLeftPort = ((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(platformTechnologyMode, lDLfreq, false, true, true);
              CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss = (dPathLoss + AntennaPathLossInputLeftPort);
              dPathLoss = dPathLoss + AntennaPathLossInputLeftPort;
            }
            else
            {
              CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss = dPathLoss;
            }
          }

          if ((lPlatform.NetworkConfiguration == BasePlatform.NetworkConfigurationEnum.NetworkConfig_2UTRAN) && (CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == Channel.InstrumentRFEnum.SR3420_UNIT1_RF2))
          {
            // A NodeB index other than 1 or 2 leaves the left-port loss at 0, so DownlinkLoss
            // becomes the plain path loss.
            if (iNodeBIndex == 1)
            {
              if (ChannelEmPrsnt) AntennaPathLossInputLeftPort = ((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(platformTechnologyMode, lDLfreq, false, true, true);
              else AntennaPathLossInputLeftPort = ((CellRef.WCDMARef.UMTSRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES) ? (((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(platformTechnologyMode, dDLFrequency, false, true)) : 0.0);
            }
            else if (iNodeBIndex == 2)
            {
              if (ChannelEmPrsnt) AntennaPathLossInputLeftPort = ((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(platformTechnologyMode, lDLfreq, false, false, true);
              else AntennaPathLossInputLeftPort = ((CellRef.WCDMARef.UMTSRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES) ? (((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(platformTechnologyMode, dDLFrequency, false, false)) : 0.0);
            }
            dPathLoss = dPathLoss + AntennaPathLossInputLeftPort;
            CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss = dPathLoss;
          }
        }
        else
        {
          //VR5 to call
          VR5ChannelEmulator lVR5 = (VR5ChannelEmulator)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR];

          // VR5 branch, taken when channel 12 is on unit 1 RF1 or channel 14 is on RF2.
          loadValue = -30;

          // The connection setup picks single output ports (OCTAL_SISO_UNI) or paired ones
          // (QUAD_2X2_UNI). Any other setup matches no case, so no loss is written and dPathLoss
          // is unchanged, but receiver bandwidths are still set.
          VR5ChannelEmulator.VR5ConnectionSetupEnum objVR5Connection = CellRef.WCDMARef.UMTSRef.DLSRef.SS.ChannelEmulator.VR5ConnectionSetup;

          // Ports B5 and B6 serve NodeB 1 in the four dual-network configurations listed, and any
          // NodeB in 1UTRAN or 6UTRAN_4GSM.
          if (((iNodeBIndex == 1) && ((BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN == lPlatform.NetworkConfiguration) || (BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN == lPlatform.NetworkConfiguration) || (BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN == lPlatform.NetworkConfiguration) || (BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN == lPlatform.NetworkConfiguration)))
              || (BasePlatform.NetworkConfigurationEnum.NetworkConfig_1UTRAN == lPlatform.NetworkConfiguration) || (BasePlatform.NetworkConfigurationEnum.NetworkConfig_6UTRAN_4GSM == lPlatform.NetworkConfiguration))
          {
            switch (objVR5Connection)
            {
              case VR5ChannelEmulator.VR5ConnectionSetupEnum.OCTAL_SISO_UNI:
                // Unlike the SR5500 branch, VR5 lookups ignore panel presence and always use the
                // unrounded frequency. Off the B series they give 0.0.
                AntennaPathLossInputLeftPort = ((CellRef.WCDMARef.UMTSRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES) ? ((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(platformTechnologyMode, dDLFrequency, false, true, true) : 0.0);
                CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss = dPathLoss + AntennaPathLossInputLeftPort;
                DLSMain.InstrumentAPITrace("Set VR5DLOutputCableLoss" +
                                          (CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss).ToString());
                lVR5.SetVR5DLOutputCableLoss(0, VR5ChannelEmulator.VR5PortEnum.PortB5,
                    CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss, true, false);
                break;

              case VR5ChannelEmulator.VR5ConnectionSetupEnum.QUAD_2X2_UNI:
                AntennaPathLossInputLeftPort = ((CellRef.WCDMARef.UMTSRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES) ? ((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(platformTechnologyMode, dDLFrequency, false, true, true) : 0.0);
                AntennaPathLossInputRightPort = ((CellRef.WCDMARef.UMTSRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES) ? ((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(platformTechnologyMode, dDLFrequency, true, true, true) : 0.0);
                CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss = dPathLoss + AntennaPathLossInputLeftPort;
                // The diversity port uses dPathLoss2, the path loss read with the first flag true,
                // plus the right-port loss.
                CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkDiversityLoss = dPathLoss2 + AntennaPathLossInputRightPort;
                lVR5.SetVR5DLOutputCableLoss(0, VR5ChannelEmulator.VR5PortEnum.PortB5, CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss, false, true);
                lVR5.SetVR5DLOutputCableLoss(0, VR5ChannelEmulator.VR5PortEnum.PortB6, CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkDiversityLoss, false, false);
                lVR5.SetVR5ReceiverBandwidth(0, VR5ChannelEmulator.VR5PortEnum.PortB6, WCDMA_RB_Width, false, false);
                break;
            };

            // The left fader loss enters dPathLoss once, after the if/else.

            lVR5.SetVR5ReceiverBandwidth(0, VR5ChannelEmulator.VR5PortEnum.PortB5, WCDMA_RB_Width, true, false);

          }
          else if (((iNodeBIndex == 2) && ((BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_2UTRAN == lPlatform.NetworkConfiguration) || (BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_2UTRAN == lPlatform.NetworkConfiguration)))
              || (BasePlatform.NetworkConfigurationEnum.NetworkConfig_2UTRAN == lPlatform.NetworkConfiguration))
          {
            // Ports B7 and B8 serve NodeB 2 in 2eNB_2UTRAN or 1eNB_2UTRAN, and any NodeB in
            // 2UTRAN, using the same per-case steps as B5 and B6.
            switch (objVR5Connection)
            {
              case VR5ChannelEmulator.VR5ConnectionSetupEnum.OCTAL_SISO_UNI:
                AntennaPathLossInputLeftPort = ((CellRef.WCDMARef.UMTSRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES) ? ((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(platformTechnologyMode, dDLFrequency, false, false, true) : 0.0);
                CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss = dPathLoss + AntennaPathLossInputLeftPort;
                lVR5.SetVR5DLOutputCableLoss(0, VR5ChannelEmulator.VR5PortEnum.PortB7,
                    CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss, true, false);
                break;


              case VR5ChannelEmulator.VR5ConnectionSetupEnum.QUAD_2X2_UNI:
                AntennaPathLossInputLeftPort = ((CellRef.WCDMARef.UMTSRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES) ? ((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(platformTechnologyMode, dDLFrequency, false, false, true) : 0.0);
                AntennaPathLossInputRightPort = ((CellRef.WCDMARef.UMTSRef.DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES) ? ((C8100_BSeries)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform).GetFaderInputPathLoss(platformTechnologyMode, dDLFrequency, true, false, true) : 0.0);
                CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss = dPathLoss + AntennaPathLossInputLeftPort;
                CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkDiversityLoss = dPathLoss2 + AntennaPathLossInputRightPort;
                lVR5.SetVR5DLOutputCableLoss(0, VR5ChannelEmulator.VR5PortEnum.PortB7, CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkLoss, false, true);
                lVR5.SetVR5DLOutputCableLoss(0, VR5ChannelEmulator.VR5PortEnum.PortB8, CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkDiversityLoss, false, false);
                lVR5.SetVR5ReceiverBandwidth(0, VR5ChannelEmulator.VR5PortEnum.PortB8, WCDMA_RB_Width, false, false);
                break;

             
            };
          }

          // When neither port group matched, the left loss is still 0 and dPathLoss is unchanged.
          dPathLoss = dPathLoss + AntennaPathLossInputLeftPort;
          // Port B7 bandwidth is set on every VR5 pass, whichever group matched. B5 is set only in
          // the first group.
          lVR5.SetVR5ReceiverBandwidth(0, VR5ChannelEmulator.VR5PortEnum.PortB7, WCDMA_RB_Width, true, false);
        }
      }

      // Only this final power step is skipped in validation mode. The loss fields and any DBB,
      // SR5500 and VR5 calls above have already run.
      if (CellRef.WCDMARef.UMTSRef.DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
      {
                DLSMain.InstrumentAPITrace("Hardware Present flag set to false, skipping SetPathLossAttenuation()");
      }
      else
      {
      // Without the 3420 DBB, the RNC entry for this NodeB and cell receives the load and the path
      // loss, including any fader loss added above.
      if (!IsC8100_BSeries3420inst)
      {
        DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].NodeB[" + iNodeBIndex.ToString() + "].Cell[" + iCellIndex.ToString() + "].SetPowerLevelParams",
          loadValue, dPathLoss);

        lAAHSRNCObj.NodeB[iNodeBIndex].Cell[iCellIndex].SetPowerLevelParams(loadValue, dPathLoss);
      }


      //C8100B, hardware is present to do the configuration

      if (IsC8100_BSeries3420inst)
      {
        // With the DBB, power is applied through cell 0's ConfigurePowerLevel, whichever cell is
        // being committed.
        CellRef.WCDMARef.Cell[0].PHY.ConfigurePowerLevel.SetCellPower();

      }
    }
    }

    /// <summary>
    /// Sets Rx diversity loss
    /// </summary>
    /// <param name="PathLoss"></param>
    internal void SetRxDiversityLoss(double PathLoss)
    {
      // Stores the loss only when the platform's SR5500 entry is not null. No SR5500 method is
      // called here; the value goes only into the cell's DownlinkDiversityLoss.
      SR5500ChannelEmulator lChEm = (SR5500ChannelEmulator)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];

      if (lChEm != null)
      {
        DLSLogging.Trace("Setting Rx Diversity Mode path loss for UMTS 5500 on Second channel only");
        CellRef.WCDMARef.Cell[CellRef.CellIndex].PHY.ConfigurePowerLevel.DownlinkDiversityLoss = PathLoss;
      }
    }

    /// <summary>
    /// Assigns WCDMA DBB Channel Mapping
    /// <param name="sr3420Obj">AAHS RNC AirAccessHSSR3420API API object</param>
    /// <param name="channelNum">Channel mapping number</param>
    /// <param name="region">UMTS region</param>
    /// <param name="txARFCN">DL UARFCN</param>
    /// <param name="rxARFCN">UL UARFCN</param>
    /// <param name="txCellMap">Transmit cell map</param>
    /// <param name="rxCellMap">Receive cell map</param>
    /// </summary>
    internal void AssignWCDMADBBChannelMapping(IAirAccessHSSR3420API sr3420Obj, uint[] channelNum,
      uint[] region, uint[] txARFCN, uint[] rxARFCN, uint[] txCellMap, uint[] rxCellMap)
    {
      // Builds one RF cell config per entry of channelNum, taking region, UARFCNs and maps from
      // the other arrays at the same position. Each of those arrays must be at least as long as
      // channelNum, or an IndexOutOfRangeException is thrown. Values are cast from uint to Int32
      // without checks.
      List<AAHS_STRUCT_RF_CELL_CONFIG> lDBBChannelConfigList = new List<AAHS_STRUCT_RF_CELL_CONFIG>();

      {
        int lIndex = 0;
        foreach (uint lChannelMapvalue in channelNum)
        {
          AAHS_STRUCT_RF_CELL_CONFIG lCellConfig = new AAHS_STRUCT_RF_CELL_CONFIG();
          lCellConfig.rfChannel = (AAHS_RF_CHANNEL_ENUM)(Int32)lChannelMapvalue;
          lCellConfig.Region = (AAHS_UMTS_REGION_ENUM)(Int32)region[lIndex];
          lCellConfig.TxUARFCN = (Int32)txARFCN[lIndex];
          lCellConfig.RxUARFCN = (Int32)rxARFCN[lIndex];
          lCellConfig.TxCellMap = (Int32)txCellMap[lIndex];
          lCellConfig.RxCellMap = (Int32)rxCellMap[lIndex];

          lDBBChannelConfigList.Add(lCellConfig);
          lIndex++;
        }
      }

      // NumCells is fixed at 1, while NumConfiguredCells counts the entries; the byte cast would
      // wrap above 255 entries.
      byte NumCells = 1;
      byte NumConfiguredCells = (byte)lDBBChannelConfigList.Count;

      object[] lArrCells = new object[lDBBChannelConfigList.Count];

      {
        int lIndex = 0;
        foreach (AAHS_STRUCT_RF_CELL_CONFIG item in lDBBChannelConfigList)
        {
          // Each struct is flattened to its unmanaged layout. It is written into a temporary
          // global buffer, copied out as bytes, and the buffer is freed, giving one byte array per
          // config.
          byte[] lArrByte = new byte[Marshal.SizeOf(item)];

          IntPtr ptr = Marshal.AllocHGlobal(Marshal.SizeOf(item));
          Marshal.StructureToPtr(item, ptr, false);
          Marshal.Copy(ptr, lArrByte, 0, Marshal.SizeOf(item));
          Marshal.FreeHGlobal(ptr);

          lArrCells[lIndex] = lArrByte;
          lIndex++; DLSLogging.Trace("DBB Logging Config Channel:" + item.ToString());
        }
      }

      // The command takes the two counts followed by the array of byte arrays, in that order.
      object[] lDBBCmdParams = new object[] { 
        NumCells, 
        NumConfiguredCells, 
        lArrCells
      };

      {
        DLSLogging.Trace("DBB Logging Calling SetRFChannelCellMap:");
        sr3420Obj.SetRFChannelCellMap(lDBBCmdParams);
      }
    }

    /// <summary>
    /// Sets RF Cell Map DBB
    /// <param name="iNodeBCount">NodeB Count</param>
    /// </summary>
    private void SetRFCellMapDBB(Int32 iNodeBCount)
    {
      try
      {
        AAHSWrapper lAAHSWrap = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
        IAirAccessHSSR3420API lSR3420Obj = (AirAccessHSSR3420API)lAAHSWrap.SR3420;

        // One NodeB maps channels 2 and 0, both to cell 0's band and UARFCNs, with the transmit
        // map on the first entry and the receive map on the second. Any other count, zero
        // included, takes the four-entry branch.
        if (iNodeBCount == 1)
        {
          uint[] channelNum = { 2, 0 };
          uint[] region = { (uint)CellRef.WCDMARef.Cell[0].PHY.RFChannel.Region, (uint)CellRef.WCDMARef.Cell[0].PHY.RFChannel.Region };
          uint[] txARFCN = { (uint)CellRef.WCDMARef.Cell[0].PHY.RFChannel.DLUARFCN, (uint)CellRef.WCDMARef.Cell[0].PHY.RFChannel.DLUARFCN };
          uint[] rxARFCN = { (uint)CellRef.WCDMARef.Cell[0].PHY.RFChannel.ULUARFCN, (uint)CellRef.WCDMARef.Cell[0].PHY.RFChannel.ULUARFCN };
          uint[] txCellMap = { 1, 0 };
          uint[] rxCellMap = { 0, 1 };
          AssignWCDMADBBChannelMapping(lSR3420Obj, channelNum, region, txARFCN, rxARFCN, txCellMap, rxCellMap);
        }
        else
        {
          // Four entries: cell 0 on channels 2 and 0, and cell 2 on channels 3 and 1, with
          // transmit and receive maps split the same way. The values come from WCDMARef.Cell[0]
          // and Cell[2] whichever cell started the commit, so Cell[2] must exist here.
          uint[] channelNum = { 2, 0, 3, 1 };
          uint[] region = { (uint)CellRef.WCDMARef.Cell[0].PHY.RFChannel.Region, (uint)CellRef.WCDMARef.Cell[0].PHY.RFChannel.Region, 
            (uint)CellRef.WCDMARef.Cell[2].PHY.RFChannel.Region, (uint)CellRef.WCDMARef.Cell[2].PHY.RFChannel.Region };
          uint[] txARFCN = { (uint)CellRef.WCDMARef.Cell[0].PHY.RFChannel.DLUARFCN, (uint)CellRef.WCDMARef.Cell[0].PHY.RFChannel.DLUARFCN,
                                            (uint)CellRef.WCDMARef.Cell[2].PHY.RFChannel.DLUARFCN, (uint)CellRef.WCDMARef.Cell[2].PHY.RFChannel.DLUARFCN };

          uint[] rxARFCN = { (uint)CellRef.WCDMARef.Cell[0].PHY.RFChannel.ULUARFCN, (uint)CellRef.WCDMARef.Cell[0].PHY.RFChannel.ULUARFCN,
                                            (uint)CellRef.WCDMARef.Cell[2].PHY.RFChannel.ULUARFCN,(uint)CellRef.WCDMARef.Cell[2].PHY.RFChannel.ULUARFCN };
          uint[] txCellMap = { 1, 0, 4, 0 };
          uint[] rxCellMap = { 0, 1, 0, 4 };
          AssignWCDMADBBChannelMapping(lSR3420Obj, channelNum, region, txARFCN, rxARFCN, txCellMap, rxCellMap);
        }
      }
      catch (Exception ex)
      {
        throw new DLSException(ex);
      }
    }

    /// <summary>
    /// Sets Carrier Frequency
    /// <param name="Frequency">RF Frequency</param>
    /// </summary>
    internal void Set5500CarrierFrequency(double Frequency)
    {
      try
      {
        SR5500ChannelEmulator lChEm = (SR5500ChannelEmulator)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
        // Both channels of unit 0 get the same frequency; the receiver bandwidth is not changed.
        lChEm.SetChannelCarrierFreq(0, 0, Frequency);
        lChEm.SetChannelCarrierFreq(0, 1, Frequency);
      }
      catch (Exception ex)
      {
        throw new DLSException(ex);
      }
    }

    /// <summary>
    /// Sets Carrier Frequency
    /// <param name="iUnitNo">IUnit Number</param>
    /// <param name="iChannel">IChannel No</param>
    /// <param name="Frequency">RF Frequency</param>
    /// </summary>
    internal void Set5500CarrierFrequency(Int32 iUnitNo, Int32 iChannel, double Frequency)
    {
      try
      {
        SR5500ChannelEmulator lChEm = (SR5500ChannelEmulator)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
        lChEm.SetChannelCarrierFreq(iUnitNo, iChannel, Frequency);
        // Frequency first, then bandwidth UMTS_RX_BANDWIDTH, on the same unit and channel.
        lChEm.SetReceiverBandwidth(iUnitNo, iChannel, UMTS_RX_BANDWIDTH);
      }
      catch (Exception ex)
      {
        throw new DLSException(ex);
      }
    }

    /// <summary>
    /// Sets the 5500 Input level
    /// <param name="iUnitNo">IUnit Number</param>
    /// <param name="iChannel">IChannel Number</param>
    /// <param name="dLevel">Level</param>
    /// </summary>
    internal void Set5500InputLevel(Int32 iUnitNo, Int32 iChannel, double dLevel)
    {
      try
      {
        SR5500ChannelEmulator lChEm = (SR5500ChannelEmulator)CellRef.WCDMARef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
        // Passes the level straight to the SR5500; failures are wrapped in DLSException, like the
        // other helpers.
        lChEm.SetChannelInputLevel(iUnitNo, iChannel, dLevel);
      }
      catch (Exception ex)
      {
        throw new DLSException(ex);
      }
    }

    #endregion
    #endregion

    #region Nested type: FrequencyInfo

    #region Nested type: FrequencyInfo

    /// <summary>
    /// One row per band: start frequencies, downlink UARFCN range, uplink base UARFCN, and the
    /// offsets that turn a UARFCN into a frequency. Lookups go by band number, and the first
    /// matching row wins.
    /// </summary>
    class FrequencyInfo
    {
      /// <summary>
      /// Main table, bands 1 to 9 and 11. A normal frequency is UARFCN / 5 plus the offset, so rows
      /// with offset 0 give UARFCN / 5 alone; band 2 downlink 9700 gives 1940.
      /// </summary>
      private static readonly FrequencyInfo[] UMTSFrequencyTable = 
      {
          new FrequencyInfo(1, 2112.4, 10562, 10838, 1922.4,    9612, 0, 0),
          new FrequencyInfo(2, 1932.4,  9662,  9938, 1852.4,    9262, 0, 0),
          new FrequencyInfo(3, 1807.4,  1162, 1513,  1712.4,     937, 1575, 1525),
          new FrequencyInfo(4, 2112.4,  1537, 1738,  1712.4,    1312, 1805, 1450),
          new FrequencyInfo(5,  871.4,  4357, 4458,   826.4,    4132, 0, 0),
          new FrequencyInfo(6,  877.4,  1037, 4413,   832.4,     812, 0, 0),
          new FrequencyInfo(7, 2622.4, 2237, 2563,  2502.4,    2012, 2175, 2100),
          new FrequencyInfo(8,  927.4, 2937, 3088,   882.4,    2712, 340, 340),
          new FrequencyInfo(9, 1847.4, 9237, 9387,  1752.3,    8762, 0, 0),
          new FrequencyInfo(11, 1478.4, 3712, 3787,  1730.3,    3487, 736, 733),
      };

      /// <summary>
      /// Used only for downlink 412 and 2087 and uplink 12 and 1862. Rows are keyed by band, so
      /// bands 2 and 4 are the only ones accepted with those values.
      /// </summary>
      private static readonly FrequencyInfo[] ADDUMTSFrequencyTable = 
      {
          new FrequencyInfo(2, 1932.5,  412,  412, 1852.5,    12, 0, 0),
          new FrequencyInfo(4, 2152.5,  2087,  2087,  1752.5,    1862, 0, 0),
      };

      //Additional bands accommodating 2087 and 412

      public int FrequencyBand;  //Band Number
      public double DLStartFrequency; //DL Start Frequency in Mhz
      public int DLARFCNlower;  //Min DL ARFCN
      public int DLARFCNupper;  //Max DL ARFCN
      public double ULStartFrequency; //UL Start Frequency in Mhz
      public int ULARFCNlower; //Min UL ARFCN
      public int ULARFCNupper; //Max UL ARFCN
      public int ULOffset; //UL Offset - 3gpp Frequency computation
      public int DLOffset; //DL Offset - 3gpp Frequency computation

      /// <summary>
      /// The argument order puts dlOffset before ulOffset, matching how the table rows list them.
      /// </summary>
      public FrequencyInfo(int band, double dlFreq, int dlARFCNlow, int dlARFCNhigh, double ulFreq, int ulARFCNlow, int dlOffset, int ulOffset)
      {
        FrequencyBand = band;
        DLStartFrequency = dlFreq;
        DLARFCNlower = dlARFCNlow;
        DLARFCNupper = dlARFCNhigh;
        ULStartFrequency = ulFreq;
        ULARFCNlower = ulARFCNlow;
        // The upper uplink bound is derived, not passed in: band 1 gives 9612 + (10838 - 10562) =
        // 9888.
        ULARFCNupper = ULARFCNlower + (DLARFCNupper - DLARFCNlower);
        DLOffset = dlOffset;
        ULOffset = ulOffset;
      }

      /// <summary>
      /// Frequency Info with frequency band number
      /// <param name="FrequencyBand">Frequency band</param>
      /// </summary>
      public static FrequencyInfo GetFrequencyInfo(int FrequencyBand)
      {
        // Linear search; a band missing from the table, such as 10, throws.
        int idx = -1;
        for (int i = 0; i < UMTSFrequencyTable.Length; i++)
        {
          if (UMTSFrequencyTable[i].FrequencyBand == FrequencyBand)
          {
            idx = i;
            break;
          }
        }

        if (idx < 0)
          throw new Exception("Invalid UMTS Frequency Band selected: " + FrequencyBand);

        return UMTSFrequencyTable[idx];
      }
      /// <summary>
      /// Frequency Info with frequency band number
      /// <param name="FrequencyBand">Frequency band</param>
      /// </summary>
      public static FrequencyInfo GetFrequencyInfoADD(int FrequencyBand)
      {
        // Same search over the two-row table, so only bands 2 and 4 succeed.
        int idx = -1;
        for (int i = 0; i < ADDUMTSFrequencyTable.Length; i++)
        {
          if (ADDUMTSFrequencyTable[i].FrequencyBand == FrequencyBand)
          {
            idx = i;
            break;
          }
        }

        if (idx < 0)
          throw new Exception("Invalid UMTS Frequency Band selected: " + FrequencyBand);

        return ADDUMTSFrequencyTable[idx];
      }

      /// <summary>
      /// Gets UL ARFCN
      /// <param name="FrequencyBand">Frequency band</param>
      /// <param name="DLARFCN">DL ARFCN</param>
      /// <returns>UL ARFCN</returns>
      /// </summary>
      public static int ToULARFCN(int FrequencyBand, int DLARFCN)
      {
        FrequencyInfo info = GetFrequencyInfo(FrequencyBand);

        // The range is inclusive: band 1 accepts 10562 through 10838, and 10560 throws.
        if (DLARFCN < info.DLARFCNlower || DLARFCN > info.DLARFCNupper)
          throw new Exception("Invalid DL ARFCN: " + DLARFCN);

        // Keeps the same distance from the lower bound: band 3 downlink 1200 maps to 937 + (1200 -
        // 1162) = 975.
        return (info.ULARFCNlower + (DLARFCN - info.DLARFCNlower));
      }
      
      public static int ToULARFCNADD(int FrequencyBand, int DLARFCN)
      {
        FrequencyInfo info = GetFrequencyInfoADD(FrequencyBand);
        
        // No range check. The offset is taken from the row's own lower bound, so 412 in band 2
        // gives 12 + 0 = 12.
        return (info.ULARFCNlower + (DLARFCN - info.DLARFCNlower));
      }

      /// <summary>
      /// Calculates DL Frequency with Band and ARFCN
      /// <param name="FrequencyBand">Frequency band</param>
      /// <param name="DLARFCN">DL ARFCN</param>
      /// <returns>Frequency in Mhz</returns>
      /// </summary>
      public static double CalculateDLFrequency(int FrequencyBand, int DLARFCN)
      {
        // The two special downlink UARFCNs return the row's DLStartFrequency as it is, with no
        // division; band 4 with 2087 gives 2152.5. The band must be 2 or 4, or the lookup throws.
        if (DLARFCN == 412 || DLARFCN == 2087)
        {
          DLSMain.InstrumentAPITrace("entering into add frequncy table changes ");
          FrequencyInfo info = GetFrequencyInfoADD(FrequencyBand);
          {
            double fDLFreq = info.DLStartFrequency;
            DLSMain.InstrumentAPITrace("(double)info.DLOffset" + (double)info.DLOffset);
            DLSMain.InstrumentAPITrace("DL Frequency computed to be " + fDLFreq + " from FreqBand = " + FrequencyBand + " and DLARFCN = " + DLARFCN);
            return fDLFreq;
          }
        }
        else
        {
          FrequencyInfo info = GetFrequencyInfo(FrequencyBand);
          {
            // Normal path: UARFCN / 5 plus the row's DLOffset, with no range check. Band 1 with
            // 10700 gives 2140; band 8 with 3000 gives 600 + 340 = 940.
            double fDLFreq = (double)DLARFCN;

            DLSMain.InstrumentAPITrace("the value of dDLARFCN" + fDLFreq);
            fDLFreq = fDLFreq / 5;
            DLSMain.InstrumentAPITrace("  value of dDLARFCN/5" + fDLFreq);

            fDLFreq = fDLFreq + info.DLOffset;
            DLSMain.InstrumentAPITrace("DL Frequency computed to be " + fDLFreq + " from FreqBand = " + FrequencyBand + " and DLARFCN = " + DLARFCN);
            return fDLFreq;
          }
        }
      }

      /// <summary>
      /// Calculates UL Frequency with Band and ARFCN
      /// <param name="FrequencyBand">Frequency Band</param>
      /// <param name="ULARFCN">UL ARFCN</param>
      /// <returns>Frequency in Mhz</returns>
      /// </summary>
      public static double CalculateULFrequency(int FrequencyBand, int ULARFCN)
      {
        // Uplink UARFCNs 12 and 1862 mirror the downlink case and return ULStartFrequency; band 2
        // with 12 gives 1852.5.
        if (ULARFCN == 12 || ULARFCN == 1862)
        {
          DLSMain.InstrumentAPITrace("entering into add frequncy table changes ");
          FrequencyInfo info = GetFrequencyInfoADD(FrequencyBand);
          double fULFreq = info.ULStartFrequency;
          DLSMain.InstrumentAPITrace("UL Frequency computed to be " + fULFreq + " from FreqBand = " + FrequencyBand + " and ULARFCN = " + ULARFCN);
          return fULFreq;
        }
        else
        {
          FrequencyInfo info = GetFrequencyInfo(FrequencyBand);
          // Same rule with ULOffset: band 1 with 9750 gives 1950; band 3 with 975 gives 195 + 1525
          // = 1720.
          double fULFreq = (double)ULARFCN;
          fULFreq = fULFreq / 5;
          fULFreq = fULFreq + info.ULOffset;
          DLSMain.InstrumentAPITrace("UL Frequency computed to be " + fULFreq + " from FreqBand = " + FrequencyBand + " and ULARFCN = " + ULARFCN);
          return fULFreq;
        }
      }
    }
    #endregion

    #endregion
  }

  #endregion
}
