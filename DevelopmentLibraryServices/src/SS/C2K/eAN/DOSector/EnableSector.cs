using System;
using System.ComponentModel;
using Miroria.AirAccessLib30;
using eAirAccess.API;
using eAirAccessInterfaces;
using DevelopmentLibraryServices.SS.ChannelEmulator.Channel;

namespace DevelopmentLibraryServices.SS.C2K.eAN.DOSector
{
    /// <exclude/>
    [Serializable()]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class EnableSector : BaseConfigurationStep
    {
        /// <summary>
        /// Not serialized, so a deserialized step has no sector and must be rebuilt through the
        /// constructor before Commit.
        /// </summary>
        [field: NonSerialized]
		private DOSector DOSectorRef;

        /// <summary>
        /// Each value has a dirty flag; Commit only sends values whose flag is set and clears the
        /// flag before sending.
        /// </summary>
        private bool m_EnableRFReceiver;
        private bool m_EnableRFReceiver_IsDirty;
        private bool m_EnableRFTransmitter;
        private bool m_EnableRFTransmitter_IsDirty;
        
		/// <summary>
		/// Only the main body of the constructor.
		/// </summary>
		public EnableSector(DOSector instance)
		{
			DOSectorRef = instance;
			InitializeVars();
		}

		/// <summary>
		/// Set the default value for the perameters.
		/// </summary>
		protected override void InitializeVars()
		{
			// Default Values
			m_EnableRFReceiver = true;
			// All flags start set, so the first Commit always writes both transmitter and receiver
			// even if nothing was assigned.
			m_EnableRFReceiver_IsDirty = true;
			m_EnableRFTransmitter = true;
			m_EnableRFTransmitter_IsDirty = true;
		}
		
        /// <exclude/>
        [Browsable(false)]
        public bool EnableRF
        {
            // Reads true when either direction is on; setting it forces both directions to the
            // same value and marks both dirty.
            get { return ( m_EnableRFReceiver || m_EnableRFTransmitter ); }
            set { m_EnableRFReceiver = value;  m_EnableRFTransmitter = value; m_EnableRFReceiver_IsDirty = true; m_EnableRFTransmitter_IsDirty = true; }
        }
        
		public bool EnableRFTransmitter
        {
            get { return (m_EnableRFTransmitter); }
            set { m_EnableRFTransmitter = value; m_EnableRFTransmitter_IsDirty = true; }
        }
        
		public bool EnableRFReceiver
        {
            get { return (m_EnableRFReceiver); }
            set { m_EnableRFReceiver = value; m_EnableRFReceiver_IsDirty = true; }
        }
		/// <summary>
		/// Commit the parameters to the instrument
		/// </summary>
		/// <returns>
		/// <see cref="DevelopmentLibraryServices.DLSResultEnum">DevelopmentLibraryServices.DLSResults Structure</see>
		/// </returns>		
		public override DLSResultEnum Commit()
		{
			// Sector and eAN indices are zero-based here but the instrument collections are
			// one-based, hence the +1 on every path below.
			DLSMain DLSRef = DOSectorRef.eANRef.C2KRef.DLSRef;
            object AAHandle = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);

            DLSResultEnum returnVal = DLSResultEnum.DLS_ERROR;
			try
			{
				if (m_EnableRFTransmitter_IsDirty)
				{
					// The flag is cleared before the write, so if the instrument call throws, the
					// value is not resent on the next Commit unless it is assigned again.
					m_EnableRFTransmitter_IsDirty = false;
					DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + ((DOSectorRef.eANRef.eANIndex)+1) + "].DOSector[" + ((DOSectorRef.DOSectorIndex)+1) + "].RFTransmissionEnabled", new object[] { m_EnableRFTransmitter });
					// 8100 B-series platforms go through the eAirAccess object; any other platform
					// uses the SR3452 AirAccess handle.
					if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
					{
						EnableTransmitterViaEairAccessWrapper(DLSRef);
						// Only after enabling, never after disabling, is the power level
						// re-applied when channel emulator channel 2 is mapped to the SR3452 unit
						// 2 RF1 port.
						if (m_EnableRFTransmitter) ForceAutoSetIfPairedWithChannelEmulator(DLSRef);
					}
					else ((IAADOSector)((AirAccessAPI)AAHandle).AN[DOSectorRef.eANRef.eANIndex+1].DOSector[DOSectorRef.DOSectorIndex+1]).RFTransmissionEnabled = m_EnableRFTransmitter;
				}

				// Transmitter is written before receiver; the receiver write has no channel
				// emulator follow-up.
				if (m_EnableRFReceiver_IsDirty)
				{
					m_EnableRFReceiver_IsDirty = false;
					DLSMain.InstrumentAPITrace("Set::eAA.CDMA.eAN[" + ((DOSectorRef.eANRef.eANIndex)+1) + "].DOSector[" + ((DOSectorRef.DOSectorIndex)+1) + "].RFReceptionEnabled", new object[] { m_EnableRFReceiver });
					if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES) EnableReceiverViaEairAccessWrapper(DLSRef);
					else ((IAADOSector)((AirAccessAPI)AAHandle).AN[DOSectorRef.eANRef.eANIndex + 1].DOSector[DOSectorRef.DOSectorIndex+1]).RFReceptionEnabled = m_EnableRFReceiver;
				}
				returnVal = (DLSResultEnum.DLS_SUCCESS);	// success

			}
			catch (System.Exception e)
			{
				// Every failure, including a cast or index error, is rethrown as a DLSException
				// with the inner exception text appended, so DLS_ERROR is never returned.
				throw new DLSException("Exception while Configuring CDMA DOSector" + e);
			}
			return returnVal;
		}

		/// <summary>
		/// Executes EnableEAN SET command using eAirAccessAPI directly (this is unavoidable at present as Roundrobin 
		/// firmware throws exception when using miroriaAPI version for EAN enable via eCLAPI script executions).
		/// </summary>
		private void EnableReceiverViaEairAccessWrapper(DLSMain dlsRef)
		{
			eAirAccessAPI eAAObjr0 = ((eAirAccess.API.eAirAccessAPI)((Instruments.CeAirAccess)dlsRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj);
			eAAObjr0.CDMA.eAN[DOSectorRef.eANRef.eANIndex + 1].DOSector[DOSectorRef.DOSectorIndex + 1].RFReceptionEnabled = m_EnableRFReceiver;
		}

		// If we're coupled to a CE we need to execute an .Enable step before we disable
		// ce.Channel2 to ensure CE settings are set to current setting from WC74.The forced
		// setting is then overwritten when ce.Channel2 is disabled
		private void ForceAutoSetIfPairedWithChannelEmulator(DLSMain dlsRef)
		{	// The question is, does ce2 = true chanel2 exist and is it paired with OTA RF?
			// Always reads channel 2 of the emulator, whichever sector this step belongs to.
			if (( DOSectorRef.eANRef.C2KRef.DLSRef.SS.ChannelEmulator.Channel[2].InstrumentRFMapping == Channel.InstrumentRFEnum.SR3452_UNIT2_RF1 ))
			{	
				DLSLogging.Trace(new Object[] {"Re-applying pre-set power level to force auto-set in case it hasn't been done yet .. "});
				// When the CE is involved and it's @ the initial attach state we rely on the last reported power for TxAdj via auto-set,
				// but this value is ignored in favour of pilot ON OTA cmd response, so here we are forcing the setting again as default
				// behaviour without OTA
				DOSectorRef.eANRef.C2KRef.DLSRef.SS.C2K.eAN[0].DOSector[0].PHY.ConfigurePowerLevel.PowerLevel = dlsRef.SS.C2K.eAN[0].DOSector[0].PHY.ConfigurePowerLevel.PowerLevel;
				DOSectorRef.eANRef.C2KRef.DLSRef.SS.C2K.eAN[0].DOSector[0].PHY.ConfigurePowerLevel.Commit();
			}
		}

		/// <summary>
		/// Executes EnableEAN SET command using eAirAccessAPI directly (this is unavoidable at present as Roundrobin 
		/// firmware throws exception when using miroriaAPI version for EAN enable via eCLAPI script executions).
		/// </summary>
		private void EnableTransmitterViaEairAccessWrapper(DLSMain dlsRef)
		{	
			eAirAccessAPI eAAObjr0 = ((eAirAccess.API.eAirAccessAPI)((Instruments.CeAirAccess)dlsRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj);
			eAAObjr0.CDMA.eAN[DOSectorRef.eANRef.eANIndex + 1].DOSector[DOSectorRef.DOSectorIndex + 1].RFTransmissionEnabled = m_EnableRFTransmitter;
		}

		/// <summary>
		/// Sets RF transmission and receiver settings
		/// </summary>
		public DLSResultEnum SetTransimitterReceiver(bool EnableRFTransmission , bool EnableRFReception)
		{
			DLSResultEnum returnVal = DLSResultEnum.DLS_ERROR;
			try
			{
				DLSMain dlsRef = DOSectorRef.eANRef.C2KRef.DLSRef ;
				eAirAccessAPI eAAObjr0 = ((Instruments.CeAirAccess)dlsRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
				// A null handle is turned into an exception, which the catch below wraps again.
				if (eAAObjr0 != null)
				{
					DLSLogging.Trace( new Object[2] { "Set::eAA.CDMA.eAN[" + ((DOSectorRef.eANRef.eANIndex)+1) + "].DOSector[" + ((DOSectorRef.DOSectorIndex)+1) + "].RFTransmissionEnabled" , EnableRFTransmission});
					eAAObjr0.CDMA.eAN[DOSectorRef.eANRef.eANIndex+1].DOSector[DOSectorRef.DOSectorIndex+1].RFTransmissionEnabled = EnableRFTransmission;

					DLSLogging.Trace( new Object[2] { "Set::eAA.CDMA.eAN[" + ((DOSectorRef.eANRef.eANIndex)+1) + "].DOSector[" + ((DOSectorRef.DOSectorIndex)+1) + "].RFReceptionEnabled" , EnableRFReception});
					eAAObjr0.CDMA.eAN[DOSectorRef.eANRef.eANIndex+1].DOSector[DOSectorRef.DOSectorIndex+1].RFReceptionEnabled = EnableRFReception;
				}
				else
				{
					throw new DLSException("Could not get eAA object handle");
				}

				returnVal = (DLSResultEnum.DLS_SUCCESS);	// success
			}
			catch (System.Exception e)
			{
				throw new DLSException("Exception while Configuring CDMA DOSector" + e);
			}

			return returnVal;
 
		}

		/// <summary>
		/// Commit the parameters to the instrument
		/// </summary>
		/// <param name="EnableSectorRFTransmission">Enable/Disable the Sector RF Transmisson</param>
		/// <returns>
		/// <see cref="DevelopmentLibraryServices.DLSResultEnum">DevelopmentLibraryServices.DLSResults Structure</see>
		/// </returns>		
		public DLSResultEnum Commit(bool EnableSectorRFTransmission)
		{
			// Sets both directions to the same value, so both are marked dirty and both are
			// written.
			EnableRF = EnableSectorRFTransmission;
			return Commit();
		}
    }
}
