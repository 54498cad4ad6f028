namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
	using System;
	using System.ComponentModel;

	/// <summary>
	/// Action Procedure to Release 3G Voice Call on CS Domain: the counterpart of EstablishCSCall,
	/// it releases the MT call through the emulator the control application names.
	/// </summary>
	[Serializable]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class Release3GVoiceCall : BaseActionStep
	{
		[NonSerialized]
		internal DevelopmentLibraryServices.DLSMain DLSRef;

		public Release3GVoiceCall(DevelopmentLibraryServices.DLSMain instance)
		{
			DLSRef = instance;
			InitializeVars();
		}

		protected override void InitializeVars()
		{
		}

		/// <summary>
		/// Invoke Method to Release 3G Voice Call on CS Domain
		/// </summary>
		public override DLSResultEnum Invoke()
		{
			try
			{
				if (DLSRef.ControlMode == DevelopmentLibraryServices.DLSMain.DLSControlModeEnum.VALIDATION_MODE)
					return (DLSResultEnum.DLS_SUCCESS);

				AAHSWrapper iAAHS = (AAHSWrapper)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
				if (iAAHS.m_ControlApp == AAHSWrapper.AAHSControlApplicationEnum.AAHS)
				{
					DLSLogging.Trace("AAHS.ReleaseCall", AirAccessHSLib.AAHS_CALL_TYPE_ENUM.AAHS_CALL_TYPE_MT);
					((AirAccessHSLib.IAirAccessHSAPI)iAAHS.AAHS).ReleaseCall(AirAccessHSLib.AAHS_CALL_TYPE_ENUM.AAHS_CALL_TYPE_MT);
				}
				else if (iAAHS.m_ControlApp == AAHSWrapper.AAHSControlApplicationEnum.EAIRACCESS)
				{
					eAirAccess.API.eAirAccessAPI iAAHSObj =
						((DevelopmentLibraryServices.Instruments.CeAirAccess)DLSRef.SelectedPlaform.Instruments[DevelopmentLibraryServices.DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
					DLSLogging.Trace("eAA.UTRAN.ReleaseCall", AirAccessHSLib.AAHS_CALL_TYPE_ENUM.AAHS_CALL_TYPE_MT);
					iAAHSObj.UTRAN.ReleaseCall(AirAccessHSLib.AAHS_CALL_TYPE_ENUM.AAHS_CALL_TYPE_MT);
				}
			}
			catch (Exception ex)
			{
				throw new DevelopmentLibraryServices.DLSException(ex);
			}
			return DLSResultEnum.DLS_SUCCESS;
		}
	}
}
