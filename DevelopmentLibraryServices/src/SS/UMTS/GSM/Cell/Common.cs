/*
 * Holds the RF settings of one GSM cell (band, RF channel and two carrier numbers) and pushes them
 * to the instruments on Commit. Every property setter marks the settings dirty, and Commit acts
 * only while they are dirty. Commit first sends downlink and uplink path loss, taken at the
 * computed downlink frequency, to the network emulator's BTS. Then, outside validation mode and
 * only when the fader is wired to the matching SR3420 port, it sets the SR5500 carrier frequency.
 * The downlink frequency comes from the nested FrequencyInfo table, keyed by band and BCH_ARFCN.
 * All instrument access goes through BTSRef, which the constructor stores.
 */
namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
	using System;
	using System.Xml;
	using System.Xml.Serialization;
	using System.Windows.Forms;
	using System.IO;
	using System.ComponentModel;
	using System.Linq;

	/// <summary>
	/// Common Configuration Parameters for GSM/EDGE/GPRS.
	/// </summary>
	[Serializable]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)] // Hide from intellisense; can be used, though not recommended as may be deprecated in the future.
	public partial class Common : BaseConfigurationStep
	{
		/// <summary>
		/// Writes the one flag that Commit checks: true makes the next Commit resend everything,
		/// and false makes Commit skip all instrument calls while still returning DLS_SUCCESS.
		/// </summary>
		internal void SetDirtyBits(bool DirtyBitState)
		{
			m_RFChannelParams_IsDirty = DirtyBitState;
		}

		// Cell BTS
		[NonSerialized]
		internal Cell BTSRef = null;

        internal EnableCell m_CellTrxEnable = null;

        //Constructor
        public Common(Cell instance)
        {
            BTSRef = instance;

            // Runs after BTSRef is stored and leaves the dirty flag set, so the first Commit on a
            // new instance always reaches the instruments.
            Initializevars();
        }

        private void Initializevars()
        {
            m_FrequencyBand = PHY.UMTS_GSM_FREQUENCY_BAND_ENUM.GERAN_FREQUENCY_BAND_900;
            m_RFChannelNumber = PHY.UMTS_GSM_RF_CHANNEL_ENUM.GERAN_RF_CHANNEL_1;
            m_BCH_ARFCN = 1;
            m_TCH_ARFCN = 1;
            SetDirtyBits(true);
        }


        #region Private Variables

        private PHY.UMTS_GSM_FREQUENCY_BAND_ENUM m_FrequencyBand;
        private PHY.UMTS_GSM_RF_CHANNEL_ENUM m_RFChannelNumber;
        private int m_BCH_ARFCN;
        private int m_TCH_ARFCN;
        /// <summary>
        /// Shared by all setters and Commit; Commit clears it before it touches any instrument.
        /// </summary>
        private Boolean m_RFChannelParams_IsDirty;
        #endregion

        #region Properties

        /// <summary>
        /// Besides the carrier number itself, this is the ARFCN that DLFrequency passes into the
        /// frequency table, so changing it moves both the path-loss lookup and the SR5500 carrier
        /// at the next Commit.
        /// </summary>
        public int BCH_ARFCN
        {
            get
            {
                return m_BCH_ARFCN;
            }
            set
            {
                m_BCH_ARFCN = value;
                m_RFChannelParams_IsDirty = true;
            }
        }

        /// <summary>
        /// Setting it marks the RF settings dirty, so a Commit after changing only this value still
        /// resends path loss and carrier.
        /// </summary>
        public int TCH_ARFCN
        {
            set
            {
                m_TCH_ARFCN = value;
                m_RFChannelParams_IsDirty = true;
            }

            get
            {
                return m_TCH_ARFCN;
            }
        }

        /// API: Experimental
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [System.Xml.Serialization.XmlIgnore]
        [System.Runtime.Serialization.IgnoreDataMember]
        public PHY.UMTS_GSM_RF_CHANNEL_ENUM RFChannelNumber
        {
            get
            {
                return m_RFChannelNumber;
            }
            set
            {
                m_RFChannelParams_IsDirty = true;
                m_RFChannelNumber = value;
            }
        }

        /// API: Experimental
        public PHY.UMTS_GSM_FREQUENCY_BAND_ENUM FrequencyBand
        {
            get
            {
                return m_FrequencyBand;
            }
            set
            {
                m_FrequencyBand = value;
                m_RFChannelParams_IsDirty = true;
            }
        }


        /// API: Experimental
        public double DLFrequency
        {
            get
            {
                // Derived on every read and never stored. For example, band 900 with BCH_ARFCN 1
                // gives 890 + 0.2 × (1 − 0) + 45 = 935.2. Band 1800 with ARFCN 512 gives 1710.2 +
                // 0 + 95 = 1805.2. A band missing from the table throws.
                return FrequencyInfo.CalculateDLFrequency((int)this.FrequencyBand, this.BCH_ARFCN);
            }
        }

        #endregion

        /// <summary>
        /// Looks the SR5500 up in the selected platform's instrument collection and casts it. Any
        /// failure in the lookup, the cast or the instrument call is rethrown wrapped in a
        /// DLSException.
        /// </summary>
        internal void Set5500CarrierFrequency(int iUnitNo, int iChannel, double Frequency)
        {
            try
            {
                //Get SR5500 Channel Emulator Handle
                DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator iSR5500 = (DevelopmentLibraryServices.Instruments.SR5500ChannelEmulator)BTSRef.GSMRef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_SR5500_CHANNEL_EMULATOR];
                    iSR5500.SetChannelCarrierFreq(iUnitNo, iChannel, Frequency);


            }
            catch (Exception e)
            {
                throw new DLSException(e);
            }
        }


       /// <summary>
       /// Commit the configuration setting to the emulators and the UE(if applicable).  This is the regular commit method that allows 
       /// users to set the carriers independently
       /// </summary>
       /// <param name="Band"></param>
       /// <param name="RFChannel"></param>
       /// <param name="BCH_ARFCN"></param>
       /// <param name="TCH_ARFCN"></param>
       /// <returns>DLS_SUCCESS</returns>
       /// <returns>DLS_ERROR</returns>
        public DLSResultEnum Commit(
            PHY.UMTS_GSM_FREQUENCY_BAND_ENUM Band,
            PHY.UMTS_GSM_RF_CHANNEL_ENUM RFChannel,
            int BCH_ARFCN,
            int TCH_ARFCN)
        {
            // Each assignment goes through a property setter, so the Commit below always runs the
            // instrument calls, even when every value equals what was already set.
            FrequencyBand = Band;
            RFChannelNumber = RFChannel;
            this.TCH_ARFCN  = TCH_ARFCN;
            this.BCH_ARFCN  = BCH_ARFCN;
            return Commit();
        }

        /// <summary>
        /// Sends the RF channel only when it is dirty: the path loss at the new downlink frequency
        /// to the cell's BTS, then the carrier of the SR5500 channel whose fader takes the GERAN RF
        /// output the platform maps this cell to (RF1 on fader channel 2, RF2 on channel 3, as
        /// TxRxPower pairs them).
        /// </summary>
        /// <returns>DLS_SUCCESS</returns>
        public override DLSResultEnum Commit()
        {
            // The initial DLS_ERROR is overwritten on both paths, so instrument failures reach the
            // caller only as exceptions and never as an error result.
            DLSResultEnum dlsReturn = DLSResultEnum.DLS_ERROR;
            if (m_RFChannelParams_IsDirty)
            {
                // Cleared before the instrument calls, so if one throws the next Commit does not
                // retry unless a property is set again.
                m_RFChannelParams_IsDirty = false;
                // Runs before the carrier step and reads DLFrequency itself, so band and BCH_ARFCN
                // must already hold the new values.
                SetPathLossAttenuation();

                PHY.UMTS_GSM_RF_CHANNEL_ENUM RFMapping = GetGSMRFMapping();
                DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel Fader = BTSRef.GSMRef.UMTSRef.DLSRef.SS.ChannelEmulator.Channel[2 + (int)RFMapping];
                // If the fader's RF mapping does not match the expected SR3420 port (RF1 for
                // channel 1, RF2 otherwise), the carrier step is skipped silently and Commit still
                // succeeds.
                if (BTSRef.GSMRef.UMTSRef.DLSRef.ControlMode != DLSMain.DLSControlModeEnum.VALIDATION_MODE &&
                    Fader.InstrumentRFMapping == (RFMapping == PHY.UMTS_GSM_RF_CHANNEL_ENUM.GERAN_RF_CHANNEL_1 ?
                        DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF1 :
                        DevelopmentLibraryServices.SS.ChannelEmulator.Channel.Channel.InstrumentRFEnum.SR3420_UNIT1_RF2))
                    Set5500CarrierFrequency(0, (int)RFMapping, DLFrequency);
            }
            dlsReturn = DLSResultEnum.DLS_SUCCESS;
            return dlsReturn;
        }


        #region GSM Link Budget Stuff

        /// <summary>
        /// Set the Path Loss Attenuation for a serving cell based on the Downlink Center Frequency.
        /// </summary>
        internal void SetPathLossAttenuation()
        {
            //get the network emulator from the platform configuration
            AAHSWrapper iAAHS = (AAHSWrapper)BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(
                DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
            AirAccessHSLib.GERANNEBSC NetworkEmulator = (AirAccessHSLib.GERANNEBSC)iAAHS.GERANNEBSC;

            // For example, a cell with BTSIndex 0 addresses NetworkEmulator.BTS[1].
            int BTSIndex = BTSRef.BTSIndex + 1; //Parsed from Serving cell index - first cell it's Index = 0, so +1

            //get the antenna port path loss from the platform configuration
            DevelopmentLibraryServices.Platforms.C8100_BSeries CPlatform = (DevelopmentLibraryServices.Platforms.C8100_BSeries)BTSRef.GSMRef.UMTSRef.DLSRef.SelectedPlaform;

            DLSMain.InstrumentAPITrace("Get Primary UMTS antenna path loss");
            // Read once and reused for both path-loss lookups; each read of DLFrequency also
            // writes a trace line.
            double DLfrequency = DLFrequency;
            // This call and the uplink one below differ only in the extra trailing false argument.
            // Both results are stored on the cell's ConfigurePowerLevel and also sent to the BTS.
            double DLPathLoss = CPlatform.GetPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA, DLfrequency, false, true);
            BTSRef.PHY.ConfigurePowerLevel.DownlinkLoss = DLPathLoss;

            double ULPathLoss = CPlatform.GetPathLoss(DevelopmentLibraryServices.Platforms.BasePlatform.PlatformTechnologyModeEnum.TECHNOLOGY_UMTS_WCDMA, DLfrequency, false, true, false);
            BTSRef.PHY.ConfigurePowerLevel.UplinkLoss = ULPathLoss;

            //Set System Parameters and Path Loss Offsets
            double PowerLevel = BTSRef.PHY.ConfigurePowerLevel.PowerLevel;
            DLSMain.InstrumentAPITrace("GSM.BSC.BTS[" + BTSIndex.ToString() + "].SetPowerLevelParams", PowerLevel, DLPathLoss, ULPathLoss);
            // Sends the cell's current PowerLevel unchanged, together with the two freshly
            // computed losses.
            NetworkEmulator.BTS[BTSIndex].SetPowerLevelParams(PowerLevel, DLPathLoss, ULPathLoss);
 
        }


        /// <summary>
        /// Determine the GSM Carrier for 2GHz platform
        /// Use this to determine whether to configure SS.GSM.Cell[0|1].ConfigureRFChannel
        ///                          or    SS.UMTS.WCDMA.UMTS.GSM.Cell[0|1].ConfigureRFChannel
        /// </summary>
        private PHY.UMTS_GSM_RF_CHANNEL_ENUM GetGSMRFMapping()
        {
            // Stays RF channel 1 for any cell count other than 1 or 2, unless the 6-UTRAN/4-GSM
            // override below applies.
            PHY.UMTS_GSM_RF_CHANNEL_ENUM iRetVal = PHY.UMTS_GSM_RF_CHANNEL_ENUM.GERAN_RF_CHANNEL_1;

            DevelopmentLibraryServices.Platforms.C8100_BSeries iPlatform = (DevelopmentLibraryServices.Platforms.C8100_BSeries)this.BTSRef.GSMRef.UMTSRef.DLSRef.SelectedPlaform;
            int technolgymode = this.BTSRef.GSMRef.UMTSRef.DLSRef.SelectedPlaform.TechnologyMode;

            // With two cells, the cell at BTSIndex 0 takes RF1 and any other index takes RF2.
            if (this.BTSRef.GSMRef.CellCount == 2)
            {
                if (this.BTSRef.BTSIndex == 0)
                    iRetVal = PHY.UMTS_GSM_RF_CHANNEL_ENUM.GERAN_RF_CHANNEL_1;
                else
                    iRetVal = PHY.UMTS_GSM_RF_CHANNEL_ENUM.GERAN_RF_CHANNEL_2;
            }
            // With one cell, the two network configurations that pair eNBs with one UTRAN and one
            // GERAN move that cell to RF2; every other configuration keeps RF1.
            if (this.BTSRef.GSMRef.CellCount == 1)
            {
                if (iPlatform.NetworkConfiguration == DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_1eNB_1UTRAN_1GERAN ||
                    iPlatform.NetworkConfiguration == DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_2eNB_1UTRAN_1GERAN)
                {
                    iRetVal = PHY.UMTS_GSM_RF_CHANNEL_ENUM.GERAN_RF_CHANNEL_2;
                }
                else
                {
                    iRetVal = PHY.UMTS_GSM_RF_CHANNEL_ENUM.GERAN_RF_CHANNEL_1;
                }
            }
            //Eventhough user is setting config to twogsmcells, the actual platform support is for GSM cell 2 only (5GC6G4GA)
            if (iPlatform.NetworkConfiguration == DevelopmentLibraryServices.Platforms.BasePlatform.NetworkConfigurationEnum.NetworkConfig_6UTRAN_4GSM)
            {
                iRetVal = PHY.UMTS_GSM_RF_CHANNEL_ENUM.GERAN_RF_CHANNEL_2;
            }
            return iRetVal;

        }
        #endregion

        /// <summary>
        /// One row per GERAN band. The uplink frequency is ULStartFrequency + 0.2 × (ARFCN −
        /// ULARFCNlower), and the downlink adds ULOffset.
        /// </summary>
        private class FrequencyInfo
        {
            public int FrequencyBand;
            public double ULStartFrequency;
            public int ULARFCNlower;
            public int ULARFCNupper;
            public int ULOffset;

            public FrequencyInfo(int band, double ulFreq, int ulARFCNlow, int ulOffset)
            {
                FrequencyBand = band;
                ULStartFrequency = ulFreq;
                ULARFCNlower = ulARFCNlow;
                ULOffset = ulOffset;
            }

            public static FrequencyInfo GetFrequencyInfo(int FrequencyBand)
            {
                int index = -1;
                // Linear search that stops at the first row whose band matches, so each band must
                // appear only once in the table.
                for (int i = 0; i < UMTSFrequencyTable.Length; i++)
                {
                    if (UMTSFrequencyTable[i].FrequencyBand == FrequencyBand)
                    {
                        index = i;
                        break;
                    }
                }
                // An unknown band throws a plain Exception, which reaches callers such as
                // DLFrequency and Commit unwrapped.
                if (index < 0)
                    throw new Exception("Invalid LTE Frequency Band selected: " + FrequencyBand.ToString());
                else
                    return UMTSFrequencyTable[index];
            }
            public static double CalculateDLFrequency(int FrequencyBand, int ULARFCN)
            {
                FrequencyInfo iFreqInfo = GetFrequencyInfo(FrequencyBand);
                double iRetVal = 0;
                
                iRetVal = CalculateULFrequency(FrequencyBand, ULARFCN) + iFreqInfo.ULOffset;
              
                return iRetVal;

            }
            public static double CalculateULFrequency(int FrequencyBand, int ULARFCN)
            {
                FrequencyInfo iFreqInfo = GetFrequencyInfo(FrequencyBand);
                // There is no range check. For E-GSM, ARFCN 1000 gives 876.2 + 0.2 × 45 = 885.2,
                // but ARFCN 1 gives 876.2 − 190.8 = 685.4.
                double iRetVal = iFreqInfo.ULStartFrequency + 0.2* (ULARFCN - iFreqInfo.ULARFCNlower);
                DLSMain.InstrumentAPITrace("UL Frequency computed to be " + iRetVal.ToString() + " from FreqBand = " + FrequencyBand.ToString() + " and ULARFCN = " + ULARFCN.ToString());
               return iRetVal;
                
            }
            
            static readonly FrequencyInfo[] UMTSFrequencyTable = {
                  new FrequencyInfo((int) PHY.UMTS_GSM_FREQUENCY_BAND_ENUM.GERAN_FREQUENCY_BAND_450,450.6, 259,10),
                  new FrequencyInfo((int) PHY.UMTS_GSM_FREQUENCY_BAND_ENUM.GERAN_FREQUENCY_BAND_480, 479.0, 306, 10),
                  new FrequencyInfo((int) PHY.UMTS_GSM_FREQUENCY_BAND_ENUM.GERAN_FREQUENCY_BAND_750,747.2,438,30),
                  new FrequencyInfo((int)PHY.UMTS_GSM_FREQUENCY_BAND_ENUM.GERAN_FREQUENCY_BAND_850,824.2,128,45),
                  new FrequencyInfo((int)PHY.UMTS_GSM_FREQUENCY_BAND_ENUM.GERAN_FREQUENCY_BAND_900,890,0,45),
                  new FrequencyInfo((int)PHY.UMTS_GSM_FREQUENCY_BAND_ENUM.GERAN_FREQUENCY_BAND_900_EXTENDED, 876.2, 955, 45),
                  new FrequencyInfo((int) PHY.UMTS_GSM_FREQUENCY_BAND_ENUM.GERAN_FREQUENCY_BAND_900_RAILWAYS,880.2,975,45),
                  new FrequencyInfo((int) PHY.UMTS_GSM_FREQUENCY_BAND_ENUM.GERAN_FREQUENCY_BAND_1800,1710.2,512,95),
                  new FrequencyInfo((int)PHY.UMTS_GSM_FREQUENCY_BAND_ENUM.GERAN_FREQUENCY_BAND_1900,1850.2,512,80),
              };

        }
    }

}
