namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
	using System;
	using System.ComponentModel;

	/// <summary>
	/// Action Procedure to Release 3G Data Call on PS Domain
	/// </summary>
	/// API: Experimental
	[Serializable]
	// Hide from intellisense; can be used, though not recommended as may be deprecated in the future.
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class Release3GDataCall : BaseActionStep
	{
		[NonSerialized]
		internal DevelopmentLibraryServices.DLSMain DLSRef;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="DLSMain">class object</param>
        public Release3GDataCall(DevelopmentLibraryServices.DLSMain instance)
		{
			DLSRef = instance;
			InitializeVars();
		}

        protected override void InitializeVars()
		{
		}

        internal void SetDirtyBits(bool DirtyBitState)
		{
        }

		/// <summary>
        /// Invoke Method to Release 3G Data Call on PS Domain
		/// </summary>
		/// <returns>DLSResultEnum:</returns>
		/// DLSResultEnum.DLS_ERROR:
		/// DLSResultEnum.DLS_SUCCESS:
		public override DLSResultEnum Invoke()
		{
            DLSResultEnum iRetVal = DLSResultEnum.DLS_SUCCESS;
            
            
            try
			{
                // In validation mode the call returns success without touching any instrument.
                if (DLSRef.ControlMode == DevelopmentLibraryServices.DLSMain.DLSControlModeEnum.VALIDATION_MODE) // Dummy action
                    return (DLSResultEnum.DLS_SUCCESS);

                // These platforms are rejected with an exception, which is then wrapped in a
                // DLSException below.
                if (DLSRef.m_PlatformType == DevelopmentLibraryServices.DLSMain.SupportedPlatforms.PLATFORM_8100_ASERIES ||
                    DLSRef.m_PlatformType == DevelopmentLibraryServices.DLSMain.SupportedPlatforms.PLATFORM_C2K_Only)
                    throw new Exception("Release3GDataCall.Invoke not supported for Selected Platform");
                // On any other platform nothing is released, yet success is still returned.
                if (DLSRef.m_PlatformType == DevelopmentLibraryServices.DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
				{
                    ReleaseDataCallviaeAA();
                }

			}
			catch (Exception ex)
			{
                throw new DevelopmentLibraryServices.DLSException(ex);
            }

			return iRetVal;
		}

        private void ReleaseDataCallviaeAA()
        {
            eAirAccess.API.eAirAccessAPI iAAHSObj = 
                ((DevelopmentLibraryServices.Instruments.CeAirAccess)DLSRef.SelectedPlaform.Instruments[DevelopmentLibraryServices.DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
            DLSLogging.Trace("eAA.UTRAN.ReleaseCall", AirAccessHSLib.AAHS_CALL_TYPE_ENUM.AAHS_CALL_TYPE_NONE);
            // The release call is sent with the NONE call type.
            iAAHSObj.UTRAN.ReleaseCall(AirAccessHSLib.AAHS_CALL_TYPE_ENUM.AAHS_CALL_TYPE_NONE);
 
        }
    }

}
