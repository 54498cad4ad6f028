/*
 * Action step that asks the selected platform's network emulator to start a UE context release on
 * the core network's MME at index 0, tracing the API call before making it. The constructor stores
 * the owning LTE object, and Invoke uses it to find the instrument.
 */
using System;
using System.Runtime.InteropServices;


namespace DevelopmentLibraryServices.SS.LTE
{
	/// <summary>
	/// InitiateUEContextRelease[CT].
	/// </summary> 
	[Serializable()]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class InitiateUEContextRelease : BaseStep, IActionStep
	{
		[NonSerialized()]
		internal LTE LTERef;

		/// <summary>
		/// ECMStateEnum[CT].
		/// </summary>
		public enum ECMStateEnum
		{
			/// <summary>
			/// eAAECMState_Idle
			/// </summary>
			eAAECMState_Idle			= 0,

			/// <summary>
			/// eAAECMState_Connect
			/// </summary>
			eAAECMState_Connect			= 1,
		};

		/// <summary>
		/// InitiateUEContextRelease[CT].
		/// </summary>
		public InitiateUEContextRelease(LTE instance)
			: base()
		{
			LTERef = instance;
			InitializeVars();
			return;
		}

		/// <summary>
		/// InitializeVars[CT].
		/// </summary>
		protected override void InitializeVars()
		{
		}

		/// <summary>
		/// Invoke[MF].1.2.2
		/// </summary>
		public virtual DLSResultEnum Invoke()
		{
			DLSResultEnum returnValue = DLSResultEnum.DLS_ERROR;

			int targetMME = 0;

			// The instrument entry is cast to CeAirAccess, so an instrument of another type makes
			// the cast throw before anything is sent.
			eAirAccess.API.eAirAccessAPI  eAAAPI = ((DevelopmentLibraryServices.Instruments.CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
			DLSMain.InstrumentAPITrace("eAA.CoreNetwork.MME[" + targetMME.ToString() + "].InitiateUEContextRelease");
			eAAAPI.CoreNetwork.MME[targetMME].InitiateUEContextRelease();

			// No path returns the initial DLS_ERROR: Invoke either reaches this success value or
			// lets an exception propagate.
			returnValue = DLSResultEnum.DLS_SUCCESS;
			return returnValue;
		}

	}
}
