/*
 * Holds the LTE RF channel settings of one eNodeB (band, downlink eARFCN and uplink eARFCN) and
 * pushes them to the test equipment. A static band table turns a downlink eARFCN into its uplink
 * eARFCN, and turns both into carrier frequencies in MHz at 0.1 MHz per channel number. The
 * property setters store values and raise a dirty flag. Commit sends only while that flag is set:
 * first the channel numbers to the network emulator or protocol tester, then path-loss attenuation
 * from calibration tables, then carrier frequencies on SR5500 and VR5 channel emulators, picked by
 * the shared channel-emulator RF mappings. A failure inside Commit raises the flag again, so the
 * next Commit repeats the whole sequence.
 */
namespace DevelopmentLibraryServices.SS.LTE.eNodeB {
using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.IO.Ports;

using System.ComponentModel;
using System.Windows.Forms;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.Platforms;


  [Serializable,System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never),System.ComponentModel.Browsable(false)]
  public class RFChannel: BaseConfigurationStep {

    /// <summary>
    /// Default band. It must have a row in LTEFrequencyTable, or the constructor throws from
    /// UpdateULeARFCN.
    /// </summary>
    internal const int DEFAULT_FREQUENCY_BAND = 13;
    /// <summary>
    /// Default downlink eARFCN, inside band 13's range of 5180 to 5279. Traced: downlink is 746 +
    /// 0.1 × (5230 − 5180) = 751.0 MHz, uplink eARFCN is 23180 + 50 = 23230, and uplink is 777 +
    /// 0.1 × 50 = 782.0 MHz.
    /// </summary>
    internal const int DEFAULT_DL_EARFCN = 5230;
    /// <summary>
    /// One row per supported band, read as: band, downlink start in MHz, lowest and highest
    /// downlink eARFCN, uplink start in MHz, lowest uplink eARFCN. Band numbers have gaps, and any
    /// band without a row throws in every lookup. Rows are searched in order and the first match
    /// wins. In the last six rows the uplink start values equal the downlink ones, so there the
    /// uplink eARFCN equals the downlink eARFCN.
    /// </summary>
    private static readonly FrequencyInfo[] LTEFrequencyTable = new FrequencyInfo[] {
      new FrequencyInfo(1, 2110, 0, 599, 1920, 18000),
      new FrequencyInfo(2, 1930, 600, 1199, 1850, 18600),
      new FrequencyInfo(3, 1805, 1200, 1949, 1710, 19200),
      new FrequencyInfo(4, 2110, 1950, 2399, 1710, 19950),
      new FrequencyInfo(5, 869, 2400, 2649, 824, 20400),
      new FrequencyInfo(7, 2620, 2750, 3449, 2500, 20750),
      new FrequencyInfo(10,2110, 4150, 4749, 1710, 22150),
      new FrequencyInfo(11,1475, 4750, 4949, 1427, 22750),
      new FrequencyInfo(12, 729, 5010, 5179,  699, 23010),
      new FrequencyInfo(13, 746, 5180, 5279,  777, 23180),
      new FrequencyInfo(14, 758, 5280, 5379,  788, 23280),
      new FrequencyInfo(17, 734, 5730, 5849,  704, 23730),
      new FrequencyInfo(18, 860, 5850, 5999,  815, 23850),
      new FrequencyInfo(20, 791, 6150, 6449,  832, 24150),
      new FrequencyInfo(24,1525, 7700, 8039, 1626, 25700),
      new FrequencyInfo(25,1930, 8040, 8689, 1850, 26040),
      new FrequencyInfo(26, 859, 8690, 9039,  814, 26690),
      new FrequencyInfo(38,2570, 37750,38249,2570, 37750),
      new FrequencyInfo(39,1880, 38250,38649,1880, 38250),
      new FrequencyInfo(40,2300, 38650,39649,2300, 38650),
      new FrequencyInfo(41,2496, 39650,41589,2496, 39650),
      new FrequencyInfo(42,3400, 41590,43589,3400, 41590),
      new FrequencyInfo(43,3600, 43590,45589,3600, 43590),
    };

    /// <summary>
    /// One band row. Only the constructor writes these fields, even though they are public and not
    /// readonly.
    /// </summary>
    private class FrequencyInfo {
          public int FrequencyBand;
          public int DLStartFrequency;
          public int DLeARFCNlower;
          public int DLeARFCNupper;
          public int ULStartFrequency;
          public int ULeARFCNlower;
          /// <summary>
          /// Not passed in. It is derived so that the uplink range is exactly as wide as the
          /// downlink range.
          /// </summary>
          public int ULeARFCNupper;

          public FrequencyInfo(int band, int dlFreq, int dleARFCNlow, int dleARFCNhigh,
                                 int ulFreq, int uleARFCNlow) {
            FrequencyBand = band;
            DLStartFrequency = dlFreq;
            DLeARFCNlower = dleARFCNlow;
            DLeARFCNupper = dleARFCNhigh;
            ULStartFrequency = ulFreq;
            ULeARFCNlower = uleARFCNlow;
            // Band 1 traced: 18000 + (599 − 0) = 18599, so its uplink covers 18000 to 18599.
            ULeARFCNupper = ULeARFCNlower + (DLeARFCNupper-DLeARFCNlower);
          }

          /// <summary>
          /// Linear scan by band number; each band has one row, so the first match is the only one.
          /// A band with no row throws a plain Exception naming the band, and the property getters
          /// and Commit pass that on.
          /// </summary>
          public static FrequencyInfo GetFreqencyInfo(int FrequencyBand) {
            int Index = -1;
            for (int i = 0; i < LTEFrequencyTable.Length; i++) {
              if (LTEFrequencyTable[i].FrequencyBand == FrequencyBand) {
                Index = i;
                break;
              }
            }
            if (Index < 0) throw new Exception("Invalid LTE Frequency Band selected: " + FrequencyBand.ToString());
            return LTEFrequencyTable[Index];
          }

          public static int ToULeARFCN(int FrequencyBand, int DLeARFCN) {
            FrequencyInfo Info = GetFreqencyInfo(FrequencyBand);
            // Both bounds are inclusive, so 5180 and 5279 are valid for band 13. 5280 throws here
            // even though it is the first value of band 14.
            if ((DLeARFCN < Info.DLeARFCNlower) || (DLeARFCN > Info.DLeARFCNupper)) throw new Exception("Invalid DL eARFCN: "+DLeARFCN.ToString());
            // Keeps the offset from the band's lowest downlink eARFCN: band 13 with 5230 gives
            // 23180 + (5230 − 5180) = 23230.
            return Info.ULeARFCNlower + (DLeARFCN - Info.DLeARFCNlower);
          }

          /// <summary>
          /// There is no range check here, so an out-of-band eARFCN yields a frequency outside the
          /// band instead of throwing.
          /// </summary>
          public static double CalculateDLFrequency(int FrequencyBand, int DLeARFCN) {
            FrequencyInfo Info = GetFreqencyInfo(FrequencyBand);
            // Each eARFCN step is 0.1 MHz from the band's start: band 1 with eARFCN 300 gives 2110
            // + 0.1 × 300 = 2140.0 MHz.
            double freq = Info.DLStartFrequency + 0.1 * (DLeARFCN - Info.DLeARFCNlower);
            // Every call writes a trace line. That includes each read of DLFrequency and each
            // eARFCN.ToString that finds a downlink match.
            DLSMain.InstrumentAPITrace("DL Frequency computed to be " + freq.ToString() + " from FreqBand = " + FrequencyBand.ToString() + " and DLeARFCN = " + DLeARFCN.ToString());
            return freq;
          }
          
          public static double CalculateULFrequency(int FrequencyBand, int ULeARFCN) {
            FrequencyInfo Info = GetFreqencyInfo(FrequencyBand);
            // Same rule applied to the uplink range: band 13 with 23230 gives 777 + 0.1 × (23230 −
            // 23180) = 782.0 MHz.
            double freq = Info.ULStartFrequency + 0.1 * (ULeARFCN - Info.ULeARFCNlower);
            DLSMain.InstrumentAPITrace("UL Frequency computed to be " + freq.ToString() + " from FreqBand = " + FrequencyBand.ToString() + " and ULeARFCN = " + ULeARFCN.ToString());
            return freq;
          }
    }

    /// <summary>
    //
    // Wrapper for eARFCN value, for parameter display purposes only.
    //
    /// </summary>
    private class eARFCN {
        private int value;
        public eARFCN(int value) {
          this.value = value;
        }

        /// <summary>
        /// Finds the band from the value alone. It checks each row's downlink range before that
        /// row's uplink range and stops at the first hit, so a value held by any downlink range is
        /// always labelled with a downlink frequency. Example: 23230 misses every downlink range,
        /// falls into band 13's uplink range 23180 to 23279, and prints "23230 (782 MHz)". A value
        /// in no range, such as 2700, prints on its own.
        /// </summary>
        public override string ToString() {
          double Frequency = 0;
          foreach (FrequencyInfo Info in LTEFrequencyTable) {
            if ((value <= Info.DLeARFCNupper) && (value >= Info.DLeARFCNlower)) {
              Frequency = FrequencyInfo.CalculateDLFrequency(Info.FrequencyBand, value);
              break;
            } 
            else if ((value <= Info.ULeARFCNupper) && (value >= Info.ULeARFCNlower)) {
              Frequency = FrequencyInfo.CalculateULFrequency(Info.FrequencyBand, value);
              break;
            }
          }
          // Zero means no row matched. A match always gives a positive result, because every start
          // frequency is positive and the offset is never negative.
          if (Frequency > 0)
            return string.Format("{0} ({1} MHz)", value, Frequency);
          else
            return value.ToString();
        }
    }

    #region eNodeB RFChannel field/property definitions
    private short m_FrequencyBand;
    /// <summary>
    /// Changing the band does not recompute the uplink eARFCN; only setting DLeARFCN does. Set the
    /// band before the downlink value, as the Commit overloads do.
    /// </summary>
    [Element(1)]
    public short FrequencyBand {
      get {return m_FrequencyBand;}
      set {
        m_FrequencyBand = value;
        m_RFChannel_IsDirty = true;
      }
    }

    private int m_dlEARFCN;
    [Element(2),EditorBrowsable(EditorBrowsableState.Always),Browsable(true),System.Runtime.InteropServices.ComVisible(true)]
    public int DLeARFCN {
      get {return m_dlEARFCN;}
      set {
        m_dlEARFCN = value;
        // Recomputes the uplink value from the current band before marking the step dirty. If the
        // value lies outside the band, this throws after m_dlEARFCN has already been stored, and
        // the dirty flag stays as it was.
        UpdateULeARFCN();
        m_RFChannel_IsDirty = true;
      }
    }

    private int m_ulEARFCN;
    [Element(3),EditorBrowsable(EditorBrowsableState.Always),Browsable(true),System.Runtime.InteropServices.ComVisible(true)]
    public int ULeARFCN {
      get {return m_ulEARFCN;}
      // Overrides the derived uplink value with no range check. The next DLeARFCN set or
      // InitializeVars replaces it.
      set {
        m_ulEARFCN = value;
        m_RFChannel_IsDirty = true;
      }
    }

    [Element(4)]
    public double DLFrequency {
      // Computed on every read from the current band and eARFCN, never cached. It throws if the
      // band has no table row, and it writes a trace each time.
      get {return FrequencyInfo.CalculateDLFrequency(m_FrequencyBand, m_dlEARFCN);}
    }

    [Element(5)]
    public double ULFrequency {
      // Uses the stored uplink eARFCN. After a change to the band alone, it still reflects the
      // value derived under the earlier band.
      get { return FrequencyInfo.CalculateULFrequency(m_FrequencyBand, m_ulEARFCN); }
    }
    #endregion
    /// <summary>
    /// A reference to the owning PHY layer object.
    /// </summary>
    [NonSerialized]
    internal PHY PHYRef = null;

    /// <summary>
    /// Gates Commit. It is true after construction, after any property setter, after
    /// SetDirtyBits(true) and after a failed Commit. It is cleared as soon as Commit starts
    /// sending.
    /// </summary>
    private bool m_RFChannel_IsDirty = false;

   
    /// <summary>
    /// RFChannel parameters
    /// </summary>
    /// <param name="instance">Reference to PHY class that has RFChannel</param>
    public RFChannel (PHY instance){ 
      // Every commit and path-loss path reaches the equipment through this reference, so it must
      // not be null. Because it is NonSerialized, it is null again after deserialization and must
      // be reassigned before Commit.
      PHYRef = instance;
      
      InitializeVars();
    } // public RFChannel (PHY instance)
    
    protected override void InitializeVars(){
      // Writes the fields directly rather than through the setters. The uplink value is derived
      // only after both the band and the downlink value are in place.
      m_FrequencyBand = DEFAULT_FREQUENCY_BAND;
      m_dlEARFCN = DEFAULT_DL_EARFCN;
      UpdateULeARFCN();
      // Starts dirty, so the first Commit sends the defaults even if nothing has been changed.
      SetDirtyBits(true);
    } // protected override void InitializeVars()

    internal void SetDirtyBits(bool DirtyBitState){
      // Lets the owner force or suppress a resend without touching the values. Passing false makes
      // the next Commit send nothing and still return success.
      m_RFChannel_IsDirty = DirtyBitState;
    }
    /// <summary>
    /// Commit template function to datastore and equipment. 
    /// RFChannel parameters are only sent when they are dirty.
    /// </summary>
    /// <returns> Success or Error </returns>

    public override DLSResultEnum Commit() {
      DLSResultEnum result = DLSResultEnum.DLS_ERROR;
      bool bLTE_Mimo_mode = false;

      if (PHYRef.DownLinkTransmissionMode.DLTransmissionMode != DownLinkTransmissionMode.DownLinkTransmissionModeEnum.DownlinkTransmissionMode_SISO)
      {
          bLTE_Mimo_mode = true;
      }

      try {
        // Commit only if data is dirty
        if (m_RFChannel_IsDirty) {
          // Cleared before any instrument call. If a call below throws, the catch marks the step
          // dirty again, so the next Commit resends.
          m_RFChannel_IsDirty = false; 
          
          // Sends the band and both eARFCNs first, then the path-loss attenuation for this eNodeB,
          // then the SR5500 and VR5 carrier frequencies. If any step throws, the later ones are
          // skipped.
          SetRFChanneltoNE ();

          SetPathLossAttenuation(PHYRef.eNodeBRef.eNodeBIndex);
          
          // Cell 1  
          if ((PHYRef.eNodeBRef.eNodeBIndex == 0) && (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1))
          {
              // Runs only for eNodeB 0, and only when channel-emulator entry 2 is mapped to unit 1
              // cell 1 RF1. SR5500 unit 0 channels 0 and 1 both get this cell's downlink
              // frequency, 751.0 MHz with the defaults.
              DLSMain.InstrumentAPITrace("Commit:Set Set5500CarrierFrequency(0, 0," + DLFrequency.ToString(), new object[] { });
              Set5500CarrierFrequency(0, 0, DLFrequency);
              DLSMain.InstrumentAPITrace("Commit:Set Set5500CarrierFrequency(0, 1," + DLFrequency.ToString(), new object[] { });
              Set5500CarrierFrequency(0, 1, DLFrequency);
          }
          // Cell 2
          if ((PHYRef.eNodeBRef.eNodeBIndex == 1) && (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1))
          {
              // For eNodeB 1 with entry 4 on cell 2 RF1, unit 1 channels 0 and 1 take the downlink
              // frequency read from eNodeB 1's RF channel through the LTE object, not from this
              // instance's fields.
              DLSMain.InstrumentAPITrace("Commit:Set Set5500CarrierFrequency(1, 0," + DLFrequency.ToString(), new object[] { });
              Set5500CarrierFrequency(1, 0, PHYRef.eNodeBRef.LTERef.DLSRef.SS.LTE.m_eNodeB[1].PHY.RFChannel.DLFrequency);
              DLSMain.InstrumentAPITrace("Commit:Set Set5500CarrierFrequency(1, 1," + DLFrequency.ToString(), new object[] { });
              Set5500CarrierFrequency(1, 1, PHYRef.eNodeBRef.LTERef.DLSRef.SS.LTE.m_eNodeB[1].PHY.RFChannel.DLFrequency);
          }
          else if ((PHYRef.eNodeBRef.eNodeBIndex == 1) && (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[5].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1))
          {
                // For eNodeB 1 when entry 4 lacks that mapping but entry 5 has it, only unit 1
                // channel 1 is set.
                DLSMain.InstrumentAPITrace("Commit:Set Set5500CarrierFrequency(1, 1," + PHYRef.eNodeBRef.LTERef.DLSRef.SS.LTE.m_eNodeB[1].PHY.RFChannel.DLFrequency.ToString(), new object[] { });
                Set5500CarrierFrequency(1, 1, PHYRef.eNodeBRef.LTERef.DLSRef.SS.LTE.m_eNodeB[1].PHY.RFChannel.DLFrequency);
          }
          // In this scenario, cell1 and cell2 can't be worked at the same time
          else if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1)
          {
                    // This branch does not test the index. It runs for any eNodeB whose earlier
                    // Cell 2 tests failed, including eNodeB 0 right after the Cell 1 block,
                    // whenever entry 4 is mapped to cell 1 RF1. Both unit 1 channels then follow
                    // eNodeB 0's frequency.
                    DLSMain.InstrumentAPITrace("Commit:Set Set5500CarrierFrequency(1, 0," + PHYRef.eNodeBRef.LTERef.DLSRef.SS.LTE.m_eNodeB[0].PHY.RFChannel.DLFrequency.ToString(), new object[] { });
                    Set5500CarrierFrequency(1, 0, PHYRef.eNodeBRef.LTERef.DLSRef.SS.LTE.m_eNodeB[0].PHY.RFChannel.DLFrequency);
                    Set5500CarrierFrequency(1, 1, PHYRef.eNodeBRef.LTERef.DLSRef.SS.LTE.m_eNodeB[0].PHY.RFChannel.DLFrequency);
          }

          // Set VR5 CarrierFrequency
          if (((Platforms.C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).IsInstrumentPresent[Platforms.BasePlatform.AvailableInstrumentEnum.VR5_1])
          {
              // The platform cast above throws if the selected platform is not a C8100_BSeries,
              // and the catch below turns that into a DLSException. VR5 ports A1 and A2 serve
              // eNodeB 0 and ports A3 and A4 serve eNodeB 1. Each port is set only when
              // channel-emulator entries 8 to 11 carry the matching cell mapping.
              VR5ChannelEmulator TmpVR5 = (VR5ChannelEmulator)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_VR5_HD_SPATIAL_CHANNEL_EMULATOR];
              if (PHYRef.eNodeBRef.eNodeBIndex == 0)
              {
                  if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[8].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1)
                      TmpVR5.SetVR5DLCarrierFrequency(0, VR5ChannelEmulator.VR5PortEnum.PortA1, PHYRef.eNodeBRef.LTERef.DLSRef.SS.LTE.m_eNodeB[0].PHY.RFChannel.DLFrequency, false, true);
                  if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[9].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2)
                      TmpVR5.SetVR5DLCarrierFrequency(0, VR5ChannelEmulator.VR5PortEnum.PortA2, PHYRef.eNodeBRef.LTERef.DLSRef.SS.LTE.m_eNodeB[0].PHY.RFChannel.DLFrequency, false, false);
                  // The emulator is switched to PLAY even when neither port was set.
                  TmpVR5.SetVR5EmulatorState(0, VR5ChannelEmulator.EmulatorState.PLAY, true, false);
              }
              else if (PHYRef.eNodeBRef.eNodeBIndex == 1)
              {
                  if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[10].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)
                      TmpVR5.SetVR5DLCarrierFrequency(0, VR5ChannelEmulator.VR5PortEnum.PortA3, PHYRef.eNodeBRef.LTERef.DLSRef.SS.LTE.m_eNodeB[1].PHY.RFChannel.DLFrequency, false, true);
                  if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[11].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF2)
                      TmpVR5.SetVR5DLCarrierFrequency(0, VR5ChannelEmulator.VR5PortEnum.PortA4, PHYRef.eNodeBRef.LTERef.DLSRef.SS.LTE.m_eNodeB[1].PHY.RFChannel.DLFrequency, false, false);
                  TmpVR5.SetVR5EmulatorState(0, VR5ChannelEmulator.EmulatorState.PLAY, true, false);
              }
          }
          
          result = DLSResultEnum.DLS_SUCCESS;
        }
        // Reached on both paths, so a clean step with nothing to send also reports success.
        result = DLSResultEnum.DLS_SUCCESS;
        return result;
        
      } // try

      catch (Exception ex) {
        // Restores the flag so that a retry resends everything, including the steps that had
        // already succeeded.
        m_RFChannel_IsDirty = true;
        throw new DLSException(ex);
      } // catch
    } // public override DLSResultEnum Commit()

    /// <summary>
    /// The band is stored first so that the DLeARFCN setter derives the uplink value under the new
    /// band. Example: (13, 5230) sets the uplink eARFCN to 23230 and then commits. An out-of-band
    /// eARFCN throws from the setter before any equipment call.
    /// </summary>
    public DLSResultEnum Commit(Int16 FrequencyBand, Int16 dlEARFCN) {
       m_FrequencyBand = FrequencyBand;
       DLeARFCN = dlEARFCN;
       return Commit();
    }

    /// <summary>
    /// Behaves like the Int16 overload; this one is chosen when the eARFCN is passed as a 32-bit
    /// value.
    /// </summary>
    public DLSResultEnum Commit(Int16 FrequencyBand, Int32 dlEARFCN) {
        m_FrequencyBand = FrequencyBand;
        DLeARFCN = dlEARFCN;
        return Commit();
    }

    private void UpdateULeARFCN() {
      // Throws when the band has no row or the downlink eARFCN is outside the band, leaving
      // m_ulEARFCN unchanged.
      m_ulEARFCN = FrequencyInfo.ToULeARFCN(m_FrequencyBand, m_dlEARFCN);
    }
    /// <summary>
    /// Uses the eNodeB 0 loss lookups, while the channel-emulator entry is still chosen by this
    /// step's own eNodeB index.
    /// </summary>
    internal void SetPathLossAttenuation() {
        SetPathLossAttenuation(0);
    }
    /// <summary>
    /// Acts only when the selected channel is in calibration path-loss mode. The parameter drives
    /// the loss lookups, the frequency read and the committed index, while the channel entry comes
    /// from this step's own index. Commit passes its own index, so the two agree there.
    /// </summary>
    internal void SetPathLossAttenuation(int eNodeBIndex) {
        DLSMain.InstrumentAPITrace("SetPathLossAttenuation:"+eNodeBIndex.ToString());
        CE2010ChannelEmulator CEObject = (CE2010ChannelEmulator)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_CHANNEL_EMULATOR];
        // This cast, and the one for isC8100, sit outside the try, so a non-C8100 platform throws
        // an unwrapped cast exception here.
        C8100_BSeries C8100 = (C8100_BSeries)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform;
        global::DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel curChannel = null;
        // Maps the eNodeB index to a channel-emulator entry: 0 and 1 map to the entry with the
        // same number, 2 to entry 6, 3 to entry 7.
        if (PHYRef.eNodeBRef.eNodeBIndex == 0 || PHYRef.eNodeBRef.eNodeBIndex == 1) {
            curChannel = PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[PHYRef.eNodeBRef.eNodeBIndex];
        }
        else if (PHYRef.eNodeBRef.eNodeBIndex == 2) {
            curChannel = PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[6];
        }
        else if (PHYRef.eNodeBRef.eNodeBIndex == 3) {
            curChannel = PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[7];
        }
        
        C8100_BSeries.PlatformTechnologyModeEnum PathLossMode = C8100_BSeries.PlatformTechnologyModeEnum.TECHNOLOGY_LTE;

        // Whether the RF interconnect panel is present decides, throughout, between the
        // five-argument and four-argument fader-loss overloads.
        bool isC8100 = ((C8100_BSeries)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform).IsInstrumentPresent[Platforms.BasePlatform.AvailableInstrumentEnum.RF_Interconnect_Panel];  
        // This instance's downlink frequency, unrounded, drives every cable path-loss lookup.
        double LTEDlFreq = DLFrequency;
        double FaderLoss, DivFaderLoss;
        // The fader-loss lookups take an integer MHz value from eNodeB[eNodeBIndex]'s RF channel.
        // Convert.ToInt32 rounds half to even, so 751.0 stays 751 and 750.5 becomes 750.
        int carrierFrequency = Convert.ToInt32(PHYRef.eNodeBRef.LTERef.DLSRef.SS.LTE.eNodeB[eNodeBIndex].PHY.RFChannel.DLFrequency);
        double pathLoss = 0;
        double divPathLoss = 0;
        // Stored on the shared platform object before any lookup. It records LTE and the index
        // used for the losses.
        C8100.CellIndexforPathLoss = new C8100_BSeries.CellIdxforPathLoss(C8100_BSeries.PlatformTechnologyModeEnum.TECHNOLOGY_LTE, eNodeBIndex);         // for the PathLoss
        DLSMain.InstrumentAPITrace("Calling DLS Internal SetPathLossAttenuation Helper API:" + (curChannel.MIMOConfiguration).ToString()+":  eNodeBIndex:"+ PHYRef.eNodeBRef.eNodeBIndex.ToString()); 
        global::DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Attenuation.ConnectorEnum PC1Mapping;
        // check if calibration path loss mode is set for the attenuation
        if (curChannel.Attenuation.RFAttenuationMode == global::DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Attenuation.RFAttenuationModeEnum.CALIBRATION_PATHLOSS) {
            try {
                // A named platform configuration replaces this whole switch and returns.
                if (C8100.PlatformConfiguration != C8100_BSeries.PlatformConfigurationTypeEnum.NULL) {
                    // Use the work flow of the platform connection mode
                    SetPathLossByConnectionMode(eNodeBIndex);
                    return;
                }
                // DISABLED with SISO commits a single loss to the primary connector. DISABLED with
                // any other transmission mode, and every other MIMO setting, commit a primary loss
                // and a diversity loss.
                switch (curChannel.MIMOConfiguration) {
                    case global::DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.MIMOConfigurationEnum.DISABLED:
                        if (PHYRef.DownLinkTransmissionMode.DLTransmissionMode == DownLinkTransmissionMode.DownLinkTransmissionModeEnum.DownlinkTransmissionMode_SISO) {
                            DLSMain.InstrumentAPITrace("DL Transmission Mode set as SISO");
                            PC1Mapping = global::DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Attenuation.ConnectorEnum.PRIMARY;

                            carrierFrequency = Convert.ToInt32(PHYRef.eNodeBRef.LTERef.DLSRef.SS.LTE.eNodeB[eNodeBIndex].PHY.RFChannel.DLFrequency);
                            if (eNodeBIndex == 0) {
                                DLSMain.InstrumentAPITrace("Get Primary antenna path loss");
                                // In GetPathLoss the third flag is false for the primary antenna
                                // and true for diversity. The fourth flag is true only for eNodeB
                                // 0.
                                pathLoss = C8100.GetPathLoss(PathLossMode, LTEDlFreq, false, true);
                                DLSMain.InstrumentAPITrace("eNodeB 0 PathLoss:"+pathLoss.ToString());
                                // Fader loss is added only when one of these channel-emulator
                                // entries carries the listed mapping; otherwise the cable path
                                // loss alone is committed. Example: a path loss of 3.2 plus a
                                // fader loss of 1.1 commits 4.3.
                                if ((PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1) || (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1) || (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1) || (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[8].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1)) {
                                    if (isC8100)
                                        FaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, false, true, true); 
                                    else
                                        FaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, false, true);
                                    DLSMain.InstrumentAPITrace("eNodeB 0 Attenuation:FaderLoss:" + FaderLoss.ToString());
                                    pathLoss += FaderLoss;
                                }
                            }
                            else {
                                // Any index other than 0 uses the eNodeB 1 lookups and the eNodeB
                                // 1 mapping test.
                                pathLoss = C8100.GetPathLoss(PathLossMode, LTEDlFreq, false, false);
                                DLSMain.InstrumentAPITrace("eNodeB 1 PathLoss:" + pathLoss.ToString());
                                if ((PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2) || (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[5].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF2) || (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[5].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1) || (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[10].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)) {                                   
                                    if (isC8100)
                                        FaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, false, false, true);
                                    else
                                        FaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, false, false);
                                    DLSMain.InstrumentAPITrace("eNodeB 1 Attenuation:FaderLoss:" + FaderLoss.ToString());
                                    pathLoss += FaderLoss;
                                }
                            }
                            DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB["+PHYRef.eNodeBRef.eNodeBIndex.ToString()+"].SetPathLossAttenuation", PC1Mapping, pathLoss);

                            // In validation mode the losses are computed and traced, but nothing
                            // is sent to the attenuators.
                            if (PHYRef.eNodeBRef.LTERef.DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                            {
                                DLSMain.InstrumentAPITrace("Hardware Present flag set to false, skipping SetPathLossAttenuation()");
                                return;
                            }

                            // Single-loss commit on the primary connector.
                            curChannel.Attenuation.Commit(PC1Mapping, pathLoss, eNodeBIndex);
                            
                        } else {
                            DLSMain.InstrumentAPITrace("nonSISO SetPathLossAttenuation:"+ eNodeBIndex.ToString());
                            DLSMain.InstrumentAPITrace("DL Transmission Mode set to non-SISO");
                            DLSMain.InstrumentAPITrace("Get Primary antenna path loss");
                            // Each antenna is looked up separately, with the same split between
                            // eNodeB 0 and all other indices.
                            if (eNodeBIndex == 0)
                                pathLoss = C8100.GetPathLoss(PathLossMode, LTEDlFreq, false, true);
                            else
                                pathLoss = C8100.GetPathLoss(PathLossMode, LTEDlFreq, false, false);
                            DLSMain.InstrumentAPITrace("Get Diversity antenna path loss");
                            if (eNodeBIndex == 0)
                                divPathLoss = C8100.GetPathLoss(PathLossMode, LTEDlFreq, true, true);
                            else
                                divPathLoss = C8100.GetPathLoss(PathLossMode, LTEDlFreq, true, false);
                            if (eNodeBIndex == 0) {
                                // Same mapping test as the SISO branch, except that entry 9 on
                                // cell 1 RF2 replaces entry 8. When it matches, each antenna gets
                                // its own fader loss added.
                                if ((PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1) || (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1) || (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1)||(PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[9].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2)) {                                   
                                    if(isC8100)                              
                                        FaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, false, true, true);
                                    else
                                        FaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, false, true);
                                    
                                    if(isC8100)
                                        DivFaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, true, true, true);
                                    else
                                        DivFaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, true, true);
                                    DLSMain.InstrumentAPITrace("eNodeB 0 Attenuation:FaderLoss:0:" + FaderLoss.ToString());
                                    DLSMain.InstrumentAPITrace("eNodeB 0 Attenuation:FaderLoss:1:" + DivFaderLoss.ToString());
                                    pathLoss += FaderLoss;
                                    divPathLoss += DivFaderLoss;
                                }
                            } else {
                                // eNodeB 1 test. Entry 11 on cell 2 RF2 replaces entry 10 from the
                                // SISO branch.
                                if ((PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2) || (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[5].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF2) || (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[5].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1) || (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[11].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF2)) {
                                    if (isC8100)
                                        FaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, false, false, true);
                                    else
                                        FaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, false, false);

                                    if (isC8100)
                                        DivFaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, true, false, true);
                                    else
                                        DivFaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, true, false);
                                    DLSMain.InstrumentAPITrace("eNodeB 1 Attenuation:FaderLoss:0:" + FaderLoss.ToString());
                                    DLSMain.InstrumentAPITrace("eNodeB 1 Attenuation:FaderLoss:1:" + DivFaderLoss.ToString());
                                    pathLoss += FaderLoss;
                                    divPathLoss += DivFaderLoss;
                                }
                            }
                            DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB["+PHYRef.eNodeBRef.eNodeBIndex.ToString()+"].SetPathLossAttenuation", pathLoss, divPathLoss);

                            if (PHYRef.eNodeBRef.LTERef.DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                            {
                                DLSMain.InstrumentAPITrace("Hardware Present flag set to false, skipping SetPathLossAttenuation()");
                                return;
                            }

                            // The two losses are committed together, primary first, then
                            // diversity.
                            curChannel.Attenuation.Commit(pathLoss, divPathLoss, eNodeBIndex);
                        }


                        break;
                    // Every MIMO setting other than DISABLED takes this path. It computes the same
                    // sums as the non-SISO branch above.
                    default:
                        DLSMain.InstrumentAPITrace("Get Primary antenna path loss");
                        if (eNodeBIndex == 0)
                            pathLoss = C8100.GetPathLoss(PathLossMode, LTEDlFreq, false, true);
                        else
                            pathLoss = C8100.GetPathLoss(PathLossMode, LTEDlFreq, false, false);
                        DLSMain.InstrumentAPITrace("Get Diversity antenna path loss");
                        if (eNodeBIndex == 0)
                            divPathLoss = C8100.GetPathLoss(PathLossMode, LTEDlFreq, true, true);
                        else
                            divPathLoss = C8100.GetPathLoss(PathLossMode, LTEDlFreq, true, false);
                        if (eNodeBIndex == 0) {
                            if (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 || PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF1 || PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[4].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1 || PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[9].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2) {                                  
                                if (isC8100)                                      
                                    FaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, false, true, true); 
                                else
                                    FaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, false, true);

                                if (isC8100)
                                    DivFaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, true, true, true);
                                else
                                    DivFaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, true, true);
                                DLSMain.InstrumentAPITrace("eNodeB 0 Attenuation:FaderLoss:0:" + FaderLoss.ToString());
                                DLSMain.InstrumentAPITrace("eNodeB 0 Attenuation:FaderLoss:1:" + DivFaderLoss.ToString());
                                PC1Mapping = global::DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Attenuation.ConnectorEnum.PRIMARY;
                                pathLoss += FaderLoss;
                                divPathLoss += DivFaderLoss;
                            }
                        } else {
                            if ((PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[3].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL1_RF2) || (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[5].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF2) || (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[5].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF1) || (PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[11].InstrumentRFMapping == ChannelEmulator.Channel.Channel.InstrumentRFEnum.E2010_UNIT1_CELL2_RF2)) {
                                if (isC8100)
                                    FaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, false, false, true); 
                                else
                                    FaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, false, false);

                                if (isC8100)
                                    DivFaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, true, false, true);
                                else
                                    DivFaderLoss = C8100.GetFaderInputPathLoss(PathLossMode, carrierFrequency, true, false);
                                DLSMain.InstrumentAPITrace("eNodeB 1 Attenuation:FaderLoss:0:" + FaderLoss.ToString());
                                DLSMain.InstrumentAPITrace("eNodeB 1 Attenuation:FaderLoss:1:" + DivFaderLoss.ToString());
                                PC1Mapping = global::DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Attenuation.ConnectorEnum.DIVERSITY;
                                pathLoss += FaderLoss;
                                divPathLoss += DivFaderLoss;
                            }
                        }
                        DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB["+PHYRef.eNodeBRef.eNodeBIndex.ToString()+"].SetPathLossAttenuation", pathLoss, divPathLoss);

                        if (PHYRef.eNodeBRef.LTERef.DLSRef.ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                        {
                            DLSMain.InstrumentAPITrace("Hardware Present flag set to false, skipping SetPathLossAttenuation()");
                            return;
                        }

                        curChannel.Attenuation.Commit(pathLoss, divPathLoss, eNodeBIndex);                       
                        break;
                }
            }
            catch (Exception e) {
                // Any failure inside the calibration block, including one from the connection-mode
                // path, is rethrown with this message and the original exception as the inner one.
                throw new DLSException("Error updating E2010 Path losses!", e);
            }
        }
        
    }

    /// <summary>
    /// Path-loss setup for platforms with a named connection configuration. Only
    /// GartaTra_CA_DT_External_Internal_Setup is handled; any other configuration is just traced.
    /// </summary>
    internal void SetPathLossByConnectionMode(int eNodeBIndex)
    {
        C8100_BSeries C8100 = (C8100_BSeries)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform;
        // The entry is picked by this step's own index directly, so eNodeB 2 and 3 would use
        // entries 2 and 3 here. SetPathLossAttenuation maps them to entries 6 and 7 instead.
        global::DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel curChannel = PHYRef.eNodeBRef.LTERef.DLSRef.SS.ChannelEmulator.Channel[PHYRef.eNodeBRef.eNodeBIndex];
        try
        {
            DLSMain.InstrumentAPITrace("PlatformConfiguration=" + C8100.PlatformConfiguration.ToString());
            switch (C8100.PlatformConfiguration)
            {
                case C8100_BSeries.PlatformConfigurationTypeEnum.GartaTra_CA_DT_External_Internal_Setup:

                    int DLCarrierFrequency;
                    int ULCarrierFrequency;
                    //the freq is same in Channel Emulator and GenA...
                    DLCarrierFrequency = Convert.ToInt32(DLFrequency);
                    ULCarrierFrequency = Convert.ToInt32(ULFrequency);
                    if (eNodeBIndex == 0)
                    { //Cell1 is using the external fader
                        DLCarrierFrequency = Convert.ToInt32(DLFrequency);
                        // For eNodeB 0 the downlink losses go to SR5500 unit 0 channels 0 and 1.
                        // The E2010 then receives zero for both downlink losses and only the
                        // uplink value.
                        SR5500ChannelEmulator GartaTraSr5500 = (SR5500ChannelEmulator)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
                        
                        // Set DL Path Loss
                        double txLoss  = -C8100.GetLossFromTable(27, DLCarrierFrequency);
                        // Table values are negated and then the UE insertion losses are added.
                        // Example: a table value of 5.0 with a main insertion loss of 1.5 gives
                        // −5.0 + 1.5 = −3.5.
                        double tx2Loss = -C8100.GetLossFromTable(29, DLCarrierFrequency);
                        ULCarrierFrequency = Convert.ToInt32(ULFrequency);
                        // The uplink loss is looked up at the rounded uplink frequency, 782 with
                        // the defaults.
                        double ulLoss = -C8100.GetLossFromTable(6, ULCarrierFrequency);
                        // Now use the Main/Div Insertion Loss to adjust the tx2Loss
                        txLoss  += C8100.UEMainInsertionLoss;
                        tx2Loss = tx2Loss + C8100.UEDiversityInsertionLoss;
                        GartaTraSr5500.SetChannelCableLoss(0, 0, txLoss);
                        GartaTraSr5500.SetChannelCableLoss(0, 1, tx2Loss);
                        DLSMain.InstrumentAPITrace("Cell1 with SR5500 SetChannelCableLoss(), Tx1Pathloss=" + txLoss.ToString() + ", Tx2Pathloss=" + tx2Loss.ToString() + ", UEMainInsertionLoss="+ C8100.UEMainInsertionLoss.ToString()+", UEDiversityInsertionLoss="+ C8100.UEDiversityInsertionLoss.ToString());

                        // Set UL Path Loss
                        curChannel.Attenuation.SetRFInsertionLossByConnectionMode(eNodeBIndex + 1, 0, 0, ulLoss);               
                    }
                    else if (eNodeBIndex == 1)
                    {//Cell2 is using the internal calibration data without SR5500
                        DLCarrierFrequency = Convert.ToInt32(DLFrequency);
                        // eNodeB 1 has no SR5500 step. All three losses go to the E2010 for cell
                        // number eNodeBIndex + 1, and the uplink loss uses the same table as the
                        // main downlink loss.
                        double txLoss = -C8100.GetLossFromTable(8, DLCarrierFrequency);
                        double tx2Loss = -C8100.GetLossFromTable(25, DLCarrierFrequency);
                        ULCarrierFrequency = Convert.ToInt32(ULFrequency);
                        double ulLoss = -C8100.GetLossFromTable(8, ULCarrierFrequency);
                        // Now use the Main/Div Insertion Loss to adjust the tx2Loss
                        txLoss += C8100.UEMainInsertionLoss;
                        tx2Loss = tx2Loss + C8100.UEDiversityInsertionLoss;
                        
                        // Set the Insertion Loss from calibration file
                        // Set DL Path Loss & UL Path Loss
                        DLSMain.InstrumentAPITrace("Cell2 without SR5500, just set E2010 InsertionLoss, UEMainInsertionLoss=" + C8100.UEMainInsertionLoss.ToString() + ", UEDiversityInsertionLoss=" + C8100.UEDiversityInsertionLoss.ToString());
                        curChannel.Attenuation.SetRFInsertionLossByConnectionMode(eNodeBIndex + 1, txLoss, tx2Loss, ulLoss);

                    }
                    else
                    {
                        // Other indices are only traced; nothing is set and no exception is
                        // raised.
                        DLSMain.InstrumentAPITrace("error, GartaTra_CA_DT_External_Internal_Setup don't support the eNodeBIndex =" + eNodeBIndex.ToString());
                    }
                    
                    break;
                default:
                    // Unhandled configurations are traced without an error, so
                    // SetPathLossAttenuation returns with no losses set.
                    DLSMain.InstrumentAPITrace("[SetPathLossByConnectionMode] error, Don't support the SetupConnectionMode = " + C8100.PlatformConfiguration.ToString());
                    break;
            }

        }
        catch (Exception e)
        {
            throw new DLSException(e);
        }
    }

    /// <summary>
    /// Sends the band and both eARFCNs unchanged. The eARFCN wrappers are used only so the trace
    /// shows each value with its frequency.
    /// </summary>
    internal void SetRFChanneltoNE () {

        // With no protocol tester present, the E2010 network emulator's eAirAccess API is
        // addressed by the zero-based eNodeB index.
        if (!((C8100_BSeries)(PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform)).IsInstrumentPresent[Platforms.BasePlatform.AvailableInstrumentEnum.Protocol_Tester])
        {
            eAirAccess.API.eAirAccessAPI iAPI = ((CeAirAccess)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            DLSMain.InstrumentAPITrace("eAA.LTE.eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "].ConfigureRFChannel", m_FrequencyBand, new eARFCN(m_dlEARFCN), new eARFCN(m_ulEARFCN));
            iAPI.LTE.eNodeB[PHYRef.eNodeBRef.eNodeBIndex].ConfigureRFChannel(m_FrequencyBand, m_dlEARFCN, m_ulEARFCN);
        }
        else
        {
            DLSMain.InstrumentAPITrace("Sets eNodeB[" + PHYRef.eNodeBRef.eNodeBIndex.ToString() + "] RFChannel via E2010Driver ", m_FrequencyBand, new eARFCN(m_dlEARFCN), new eARFCN(m_ulEARFCN)); 
            CProtocolTester ptsDriver = (CProtocolTester)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_LTE_PROTOCOL_TESTER];
            // The protocol tester driver numbers cells from 1, so eNodeB 0 is cell 1.
            ptsDriver.ConfigureRFChannel(PHYRef.eNodeBRef.eNodeBIndex + 1, m_FrequencyBand, m_dlEARFCN, m_ulEARFCN);
        }
    }
    /// <summary>
    /// Shortcut that targets unit 0.
    /// </summary>
    internal void Set5500CarrierFrequency(double Frequency)
    {
        Set5500CarrierFrequency(0, Frequency);
    }
    /// <summary>
    /// Sets channels 0 and 1 of one SR5500 unit to the same frequency. If channel 0 succeeds and
    /// channel 1 fails, channel 0 keeps the new value, and the failure is wrapped in a
    /// DLSException.
    /// </summary>
    internal void Set5500CarrierFrequency(int UnitNo, double Frequency)
    {
        try
        {
            SR5500ChannelEmulator Vi = (SR5500ChannelEmulator)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
            Vi.SetChannelCarrierFreq(UnitNo, 0, Frequency);
            Vi.SetChannelCarrierFreq(UnitNo, 1, Frequency);
        }
        catch (Exception e)
        {
            throw new DLSException(e);
        }
    }
    // Set 5500 CarrierFrequency for a single channel of a unit
    internal void Set5500CarrierFrequency(int UnitNo, int iChan, double Frequency)
    {
        try
        {
            SR5500ChannelEmulator Vi = (SR5500ChannelEmulator)PHYRef.eNodeBRef.LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
            Vi.SetChannelCarrierFreq(UnitNo, iChan, Frequency);
        }
        catch (Exception e)
        {
            throw new DLSException(e);
        }
    }

    /// <summary>
    /// Tells callers whether the next Commit will send anything to the equipment.
    /// </summary>
    internal bool IsRFChannelParametersDirty() {
      return m_RFChannel_IsDirty;
    }
  }  
    
  
  
}
