using System;
using System.ComponentModel;
using Miroria.AirAccessLib30;
using eAirAccess.API;
using eAirAccessInterfaces;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.C2K
{
	/// <exclude/>	
	[Serializable()]
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class CallSetupCompleted : BaseQueryStep
	{
		/// <summary>
		/// Reference to DLSMain
		/// </summary>
		[field :NonSerialized]		
		private DLSMain DLSRef;

		private String m_TimeStamp;
		private String m_Description;

		public CallSetupCompleted(DLSMain instance)
		{
			DLSRef = instance;
			InitializeVars();
		}

		/// <summary>
		/// Initializes the Internal variables to default values.		
		/// </summary>
		/// <returns>
		/// void
		/// </returns>
		protected override void InitializeVars()
		{
			Synced = false;
			m_TimeStamp = null;
			m_Description = null;
			// With zero, Query skips the blocking wait and only checks the results queue.
			m_SyncTimeOut = 0;
		}


		/// <summary>
		/// IfError is true then no call setup completion was reported.
		/// </summary>
		public override bool Error
		{
			get
			{
				if(Synced==true)
				{
					return false;
				}
				return true;
			}
		}
        
		/// <summary>
		/// Result description string.
		/// </summary>
		public String Description 
		{
			get
			{
				return(m_Description);
			}
		}

		/// <summary>
		/// Result timestamp.
		/// </summary>
		public override DateTime TimeStamp
		{
			get
			{
				return (DateTime.Parse(m_TimeStamp));
			}
		}

		/// <summary>
		/// Returns the time the event happened in hours, minutes & seconds:   HH:MM:SS.mmm
		/// </summary>	
		public override string TimeStampAsString
		{
			get
			{
				return (m_TimeStamp);
			}
		}		

		/// <summary>
		/// Executes the query and stores the results internally.
		/// </summary>
		/// <returns>
		/// <see cref="DevelopmentLibraryServices.DLSResultEnum">DevelopmentLibraryServices.DLSResults Structure</see>
		/// </returns>
		public override DLSResultEnum Query()
		{
			DLSResultEnum returnVal = DLSResultEnum.DLS_ERROR;
			try
			{
                CeAirAccess Instrument = (CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                eAirAccessAPI eAAObjr0 = Instrument.m_eAAObj;
				
				// In case to reset WaitUntilCallSetupDone sync time out,different timeout check state is considered
				if(m_SyncTimeOut > 0)
				{
                    DLSMain.InstrumentAPITrace("eAAInstrumentObject.CDMA.WaitUntilCallSetupDone" , new Object[]{m_SyncTimeOut});
					// Blocks for up to m_SyncTimeOut on the instrument, which receives the value
					// cast to int.
					Synced = eAAObjr0.CDMA.WaitUntilCallSetupDone((int)m_SyncTimeOut);
					if(Synced == true)
					{	
						DLSMain.InstrumentAPITrace("Call Setup Completed");
						returnVal = DLSResultEnum.DLS_SUCCESS;
					}
				}
				//Check the result Q to get the call setup completed result
				Instrument.GetResults((eAAResultEnum)eAAResultEnum.eAAResult_CallSetupCompleted, m_SyncTimeOut, ref m_TimeStamp, ref m_Description, ref Synced);
				if(Synced == true)
				{	
					DLSMain.InstrumentAPITrace("Call Setup Completed");
					returnVal = DLSResultEnum.DLS_SUCCESS;
				}
			}
			catch
			{
				// Every failure becomes one generic exception without the inner details.
				throw(new Exception("Error occurred during CallSetupCompleted query"));
			}
			return returnVal;
		}
	}
}
