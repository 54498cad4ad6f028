using System;
using System.ComponentModel;
using Miroria.AirAccessLib30;
using eAirAccess.API;
using eAirAccessInterfaces;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.C2K
{
	/// <summary>
	/// This class queries the  state of the HRPD traffic state having following options
	/// 1. Active
	/// 2. Dormant
	/// </summary>
	[Serializable()]
	[Browsable(false)]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class HSGWState : BaseQueryStep
	{
		/// <summary>
		/// Reference to DLSMain
		/// </summary>
		[field :NonSerialized]
        private DLSMain DLSRef;

		/// <summary>
		/// Keeps its previous value when a query throws; check Error before reading State.
		/// </summary>
		private HSGWStateEnum m_State;

		public HSGWState(DLSMain instance)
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
			// Synced is the success flag read by Error; it starts false so Error is true until a query
			// succeeds.
			Synced = false;
			m_SyncTimeOut = 0;
		}

		/// <summary>
		/// IfError is true then the last call failed for some reason.
		/// </summary>
		public override bool Error
		{
			get
			{
				if(Synced == false)
				{
					return true;
				}
				return false;
			}
		}

		public HSGWStateEnum State
		{
			get
			{
				return m_State;
			}
		}

		/// <summary>
		/// Executes the query and stores the results internally.
		/// </summary>
		/// <returns>
		/// The status on the success.
		/// </returns>
		public override DLSResultEnum Query()
		{
			DLSResultEnum returnVal = DLSResultEnum.DLS_ERROR;
			try
			{
				DLSMain.InstrumentAPITrace("Get::eAA.CoreNetwork.HSGW.State");
                // 8100 B-series platforms read through the eAirAccess object; others through the
                // SR3452 AirAccess handle.
                if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    CeAirAccess Instrument = (CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    eAirAccessAPI eAAObjr0 = Instrument.m_eAAObj;
                    m_State = (HSGWStateEnum)eAAObjr0.CoreNetwork.HSGW.State; 
                }
                else
                {
                    object AAHandle = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                    m_State = (HSGWStateEnum)((IAAHSGW)((AirAccessAPI)AAHandle).HSGW).State;
                }
				// Only set after a successful read. It is not cleared at the start of Query, but a
				// failing query throws anyway.
				Synced = true;
				returnVal = DLSResultEnum.DLS_SUCCESS;
			}
			catch(Exception ex)
			{
				DLSMain.InstrumentAPITrace("Exception in HSGW State Query", new Object[]	{ex.Message});
				// Rethrown as a plain Exception carrying only the message text, not the inner
				// exception.
				throw(new Exception("Error occurred during HSGW State query"  + ex.Message));
			}
			return returnVal;
		}

		/// <summary>
		/// Enumerates the HRPD States
		/// </summary>
		public enum HSGWStateEnum
		{
			/// <summary>
			/// HSGWState_Null
			/// </summary>
			HSGWState_Null      = (0),
			
			/// <summary>
			/// HSGWState_Active
			/// </summary>
			HSGWState_Active    = (1),

			/// <summary>
			/// HSGWState_Dormant
			/// </summary>
			HSGWState_Dormant   = (2)

		} 
	}
}
