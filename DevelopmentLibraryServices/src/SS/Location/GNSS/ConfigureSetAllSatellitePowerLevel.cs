/*
 * Sets one power level on GNSS simulator channels 1 to 24 in a single commit. The PowerLevel
 * setter marks the value dirty. Commit range-checks it, then sends it channel by channel and
 * clears the flag. If the value has not been changed since construction or since the last
 * successful commit, Commit makes no instrument call and still reports success.
 */
namespace DevelopmentLibraryServices.SS.Location.GNSS
{
	using System;
	using DevelopmentLibraryServices;
	using DevelopmentLibraryServices.Instruments;
	using System.Windows.Forms;

    /// <summary>
    /// DLS Step for setting all the GNSS Constellation's Power Level
    /// </summary>
	public class ConfigureSetAllSatellitePowerLevel : BaseConfigurationStep
	{
        /// <summary>
        /// The loop below starts at 1 and stops before this value, so it addresses channels 1 to
        /// 24.
        /// </summary>
        public const int NUM_CHANNELS = 25; // GNSS start at 1 
        private bool m_PowerLevel_IsDirty;

        private double m_PowerLevel;
		public double PowerLevel
		{
			get
			{
				return this.m_PowerLevel;
			}
			set
			{
				this.m_PowerLevel_IsDirty = true;
				this.m_PowerLevel = value;
			}
		}


		[NonSerialized]
		internal DLSMain DLSRef;

        public ConfigureSetAllSatellitePowerLevel(DLSMain instance)
		{
			this.DLSRef = instance;
			this.InitializeVars();
            // The constructor clears the dirty flag. The default of -130 is therefore not sent
            // unless PowerLevel is assigned.
            this.SetDirtyBits(false);
		}

		protected override void InitializeVars()
		{

			this.m_PowerLevel = -130.0;

		}
		internal void SetDirtyBits(bool DirtyBitState)
		{
			this.m_PowerLevel_IsDirty = DirtyBitState;
		}
		public override DLSResultEnum Commit()
		{
			Miroria.Drivers.GPSSimulator.GPSSimulator SimGenClassObj=null;
			DLSResultEnum ReturnValue = DLSResultEnum.DLS_ERROR;
			try
			{
				if(this.m_PowerLevel_IsDirty)
				{
					// Bounds are inclusive: -175 and -75 both pass, while -175.1 and -74.9 fail.
					if(this.RangeCheckPowerLevel(m_PowerLevel))
					{
						SimGenClassObj = (Miroria.Drivers.GPSSimulator.GPSSimulator)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
		
						for(short i =  1; i < NUM_CHANNELS; i++)
						{
							DLSMain.InstrumentAPITrace("GNSS.SetPowerLevelByChannel", new object[] {(SIMGENDRVLib.VehicleType)1,(short) i, this.m_PowerLevel} );
							SimGenClassObj.SetPowerLevelByChannel((SIMGENDRVLib.VehicleType)1,(short) i, (float)this.m_PowerLevel);
						}
					}
					else
					{
						throw new DLSException("Power should be between -175 and -75");
					}
					// The flag is cleared only after every channel call succeeds. If any call
					// throws, the value stays dirty and the next Commit sends it again.
					m_PowerLevel_IsDirty = false;
				}
				ReturnValue = DLSResultEnum.DLS_SUCCESS;
			}
			catch(Exception e)
			{
				// The out-of-range DLSException from above is also caught here and wrapped, so
				// callers see it nested inside this message.
				throw new DLSException("GNSS Engine Setting All Satellites Power Level Error Failed: " + e.Message, e);
			}
			return ReturnValue;
		}

		public DLSResultEnum Commit(double PowerLevel)
		{
			this.PowerLevel = PowerLevel;
			return this.Commit();
		}
		internal bool RangeCheckPowerLevel(double PowerLevel)
		{
			if(PowerLevel < -175 ||PowerLevel >  -75)
				return false;
			return true;
		}
	}
}
