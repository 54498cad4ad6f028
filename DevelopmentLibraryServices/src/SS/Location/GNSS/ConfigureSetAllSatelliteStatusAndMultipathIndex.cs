namespace DevelopmentLibraryServices.SS.Location.GNSS
{
	using System;
	using DevelopmentLibraryServices;
	using DevelopmentLibraryServices.SS.Location.GNSS.Channel;

	/// <summary>
	/// Sets one satellite status and multipath index on every GNSS channel: the channel records
	/// take them and the simulator gets them channel by channel.
	/// </summary>
	public class ConfigureSetAllSatelliteStatusAndMultipathIndex : BaseConfigurationStep
	{
		/// <summary>
		/// Set by both property setters, even when the value is unchanged. While it is false,
		/// Commit sends nothing to the simulator.
		/// </summary>
		private bool m_Status_IsDirty;
		private SatelliteStatusEnum m_SatelliteStatus;
		private short m_MultiPathIndex;

		public SatelliteStatusEnum SatelliteStatus
		{
			get { return this.m_SatelliteStatus; }
			set
			{
				this.m_Status_IsDirty = true;
				this.m_SatelliteStatus = value;
			}
		}

		public short MultiPathIndex
		{
			get { return this.m_MultiPathIndex; }
			set
			{
				this.m_Status_IsDirty = true;
				this.m_MultiPathIndex = value;
			}
		}

		[NonSerialized]
		internal DLSMain DLSRef;

		public ConfigureSetAllSatelliteStatusAndMultipathIndex(DLSMain instance)
		{
			this.DLSRef = instance;
			this.InitializeVars();
			// InitializeVars writes the fields directly. The defaults alone therefore never reach
			// the simulator: a setter or the Commit overload must run first.
			this.m_Status_IsDirty = false;
		}

		protected override void InitializeVars()
		{
			this.m_SatelliteStatus = SatelliteStatusEnum.ON;
			this.m_MultiPathIndex = 0;
		}

		public override DLSResultEnum Commit()
		{
			try
			{
				if (this.m_Status_IsDirty)
				{
					Miroria.Drivers.GPSSimulator.GPSSimulator SimGenClassObj = (Miroria.Drivers.GPSSimulator.GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
					// GNSSChannelData is indexed from zero, but the simulator numbers channels
					// from one. Index 0 is sent as channel 1.
					for (short i = 0; i < Channel.Channel.MAX_GNSS_CHANNEL; i++)
					{
						Channel.Channel._GNSSChannelData data = Channel.Channel.GNSSChannelData[i];
						data.SatelliteStatus = this.m_SatelliteStatus;
						data.MultiPathIndex = this.m_MultiPathIndex;
						DLSMain.InstrumentAPITrace("GNSS.SetSatelliteStatusByChannelEx", new object[] { data.VehicleId, (short)(i + 1), this.m_SatelliteStatus, this.m_MultiPathIndex, data.SatType });
						SimGenClassObj.SetSatelliteStatusByChannelEx((SIMGENDRVLib.VehicleType)data.VehicleId, (short)(i + 1), (short)this.m_SatelliteStatus, this.m_MultiPathIndex, (SIMGENDRVLib.SatSystemType)data.SatType);
					}
					// Cleared only after every channel was sent. If any call throws, the flag
					// stays set and the next Commit resends every channel.
					this.m_Status_IsDirty = false;
				}
			}
			catch (Exception e)
			{
				throw new DLSException("Error occurred during ConfigureSetAllSatelliteStatusAndMultipathIndex commit", e);
			}
			return DLSResultEnum.DLS_SUCCESS;
		}

		public DLSResultEnum Commit(SatelliteStatusEnum SatelliteStatus, short MultiPathIndex)
		{
			// Goes through the properties so the values are always sent, even if they equal the
			// current ones.
			this.SatelliteStatus = SatelliteStatus;
			this.MultiPathIndex = MultiPathIndex;
			return this.Commit();
		}
	}
}
