/*
 * Starts the loaded GNSS simulator scenario. First it pushes any pending per-channel settings from
 * the shared Channel.GNSSChannelData table, then applies a non-zero insertion loss as an offset,
 * and finally runs the simulator. The run mode depends on whether PosAPP sync with the RPS
 * emulator is enabled. Channel entries are consumed by clearing their flag once sent. When no
 * scenario file is loaded it fails, and any other simulator status falls through as success
 * without running.
 */
namespace DevelopmentLibraryServices.SS.Location.GNSS
{
	using System;
	using System.IO;
	using System.Windows.Forms;
	using DevelopmentLibraryServices;
	using DevelopmentLibraryServices.Instruments;
	using SIMGENDRVLib;
	using Miroria.Drivers.GPSSimulator;
	using Channel;

	/// <summary>
	/// DevLib Step for Starting Scenario 
	/// </summary>

	public class InitiateStartScenario : BaseActionStep
	{
		

		[NonSerialized]
		internal DLSMain DLSRef;
		public InitiateStartScenario(DLSMain instance)
		{

			this.DLSRef = instance;
			this.InitializeVars();
		}

		/// <summary>
		/// Initialize the InitiateScenario
		/// </summary>
		protected override void InitializeVars()
		{
		}

		/// <summary>
		/// Starts the Scenario. This method is required by DLS framework.
		/// </summary>
		public override DLSResultEnum Invoke()
		{
			DLSResultEnum ReturnValue = DLSResultEnum.DLS_ERROR;
			try
			{
				Miroria.Drivers.GPSSimulator.GPSSimulator SimGenClassObj=null;
				// This initial value stands if GetStatus leaves the variable unchanged, which
				// leads to the "not loaded" error below.
				SimStatusType   StatusReturn = SimStatusType.scenarioFileNotLoaded;
				SimGenClassObj = (Miroria.Drivers.GPSSimulator.GPSSimulator)this.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_GNSS6700_SIMGEN);
				SimGenClassObj.GetStatus(ref StatusReturn);
				if(StatusReturn == SimStatusType.scenarioInMemory)
				{
					short SatelliteNdx;
					float RFGPSPowerLevel;
					short MultiPathIndex;
					DevelopmentLibraryServices.SS.Location.GNSS.Channel.SatelliteStatusEnum SatelliteStatus;
					SatSystemType SatType;
					VehicleType VID;
			
					// Walks the whole shared channel table; only entries whose Flag is set hold
					// changes not yet sent.
					for(SatelliteNdx = 0; SatelliteNdx < (DevelopmentLibraryServices.SS.Location.GNSS.Channel.Channel.MAX_GNSS_CHANNEL); SatelliteNdx++)
					{
						if(DevelopmentLibraryServices.SS.Location.GNSS.Channel.Channel.GNSSChannelData[SatelliteNdx].Flag == true)
						{
							RFGPSPowerLevel = DevelopmentLibraryServices.SS.Location.GNSS.Channel.Channel.GNSSChannelData[SatelliteNdx].PowerLevel;				
							MultiPathIndex = DevelopmentLibraryServices.SS.Location.GNSS.Channel.Channel.GNSSChannelData[SatelliteNdx].MultiPathIndex;																		
							SatelliteStatus = DevelopmentLibraryServices.SS.Location.GNSS.Channel.Channel.GNSSChannelData[SatelliteNdx].SatelliteStatus;				
							SatType = (SatSystemType)DevelopmentLibraryServices.SS.Location.GNSS.Channel.Channel.GNSSChannelData[SatelliteNdx].SatType;				
							VID = (VehicleType)DevelopmentLibraryServices.SS.Location.GNSS.Channel.Channel.GNSSChannelData[SatelliteNdx].VehicleId;
							// An OFF channel gets only a status call, and its power is not sent.
							// Any other status gets only a power call.
							if(SatelliteStatus == DevelopmentLibraryServices.SS.Location.GNSS.Channel.SatelliteStatusEnum.OFF)
							{
								DLSMain.InstrumentAPITrace("InitiateStartScenario.SetSatelliteStatusByChannelEx",new object[]{VID,SatelliteNdx,SatelliteStatus,MultiPathIndex,SatType});			
								// Channel numbers passed to the simulator are 1-based while the
								// table is 0-based: table entry 0 goes to channel 1. The trace
								// above logs the 0-based index.
								SimGenClassObj.SetSatelliteStatusByChannelEx(VID,(short)(SatelliteNdx + 1),(short)SatelliteStatus,MultiPathIndex,SatType);		
							}
							else
							{
								DLSMain.InstrumentAPITrace("InitiateStartScenario.SetPowerLevelByChannelEx",new object[]{VID,SatelliteNdx,RFGPSPowerLevel,SatType});
								SimGenClassObj.SetPowerLevelByChannelEx(VID,(short)(SatelliteNdx + 1),(float)RFGPSPowerLevel,SatType);		
							}
							// Clearing the flag prevents this entry from being sent again on the
							// next start, unless it is changed and flagged once more.
							DevelopmentLibraryServices.SS.Location.GNSS.Channel.Channel.GNSSChannelData[SatelliteNdx].Flag = false;							
						}
					}
					float offsetdB = this.DLSRef.SS.Location.ConfigureHLTSParameters.GNSSInsertionLoss;
					// A loss within float.Epsilon of zero counts as zero and is skipped. Any other
					// value, such as 2.5, is committed as an offset across all satellites.
					if((offsetdB < 0.0 - float.Epsilon) || (offsetdB > 0.0 + float.Epsilon))
					{
						this.DLSRef.SS.Location.GNSS.ConfigureSetAllSatellitePowerLevelOffset.Commit((double)this.DLSRef.SS.Location.ConfigureHLTSParameters.GNSSInsertionLoss);
					}
				
					DLSMain.InstrumentAPITrace("GNSS.Run", new object[] {} );
					if( this.DLSRef.SS.Location.ConfigureHLTSParameters.SyncPosAPPWithRPSEmulator )
					{
						float RFOffset=0.0f;
						SimGenClassObj.GetRFOffset(out RFOffset);

						// An RF offset whose absolute value is below 1e-6 is treated as missing
						// hardware, and the start aborts before Trigger and Run are called.
						if ( Math.Abs(RFOffset) < 0.000001 )
							throw new DLSException("GNSS Simulator Hardware must be connected to sync PosAPP with RPS emulator");
				
						SimGenClassObj.Trigger(1);
					
						SimGenClassObj.Run(SimStatusType.scenarioRunning,false);
					}
					else
					{
						SimGenClassObj.Trigger(0);
						SimGenClassObj.Run();
					}
				 }
				else if(StatusReturn == SimStatusType.scenarioFileNotLoaded)
				{
						// The plain Exception is caught just below and rethrown as a DLSException
						// with this message inside it.
						throw new Exception("Scenario File not loaded.");
				}
				ReturnValue = DLSResultEnum.DLS_SUCCESS;
			}
			catch(Exception e)
			{
				throw new DLSException("GNSS Engine StartScenario Failed. Error: " + e.Message, e);
			}

			return ReturnValue;
		}

	}
}
