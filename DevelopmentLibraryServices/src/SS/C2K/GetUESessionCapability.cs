/*
 * Reads the UE's latest session negotiation result from the network emulator and reports success
 * when a non-empty string comes back. Query picks the instrument by platform: the 8100 B-series
 * goes through the E2010 eAirAccess wrapper, and any other platform goes through the SR3452
 * AirAccess handle. Synced carries the outcome and Error is simply its negation, so callers check
 * Error or the return value after Query.
 */
using System;
using System.ComponentModel;
using Miroria.AirAccessLib30;
using eAirAccess.API;
using eAirAccessInterfaces;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.C2K
{
	[Serializable()]
	[ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
	public class GetUESessionCapability : BaseQueryStep
	{
		/// <exclude/>
        [field: NonSerialized]
        private DLSMain DLSRef;

		private CeAirAccess.eAAResultEnum m_QueryResultType;
		private string m_NegotiationResult;

		/// <summary>
		/// Reset to an empty string only by InitializeVars; each instrument call that returns
		/// overwrites it.
		/// </summary>
		[Category("Query Result"), Description("Get the latest session negotiation result, the valid value range are \"HPPD\" and \"eHRPD\", the invalid value is \"\"")]
		public string NegotiationResult
		{
			get
			{
				return m_NegotiationResult;
			}
		}

		/// <summary>
		/// True whenever Synced is false, including before the first Query and after a Query that
		/// threw.
		/// </summary>
		[Category("Misc")]
		public override bool Error
		{
			get
			{
				if(Synced ==false)
				{
					return true;
				}
				return false;
			}
		}

        /// <summary>
		/// Only the main body of the constructor.
		/// </summary>
		/// <param name="instance">
		/// Reference to DLSMain Object
		/// </param>
		public GetUESessionCapability(DLSMain instance)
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
			m_QueryResultType = CeAirAccess.eAAResultEnum.eAAResult_SessionConfigured;
			m_NegotiationResult = "";
			Synced=false; 
		}

        /// <summary>
        /// Get Negotiation result
        /// </summary>
        /// <returns>
        /// DevelopmentLibraryServices.DLSResultEnum 
        /// </returns>		
        public override DLSResultEnum Query()
		{
			DLSResultEnum returnVal = DLSResultEnum.DLS_ERROR;
			// Cleared before the instrument call, so a failure or exception leaves Error true
			// rather than showing an earlier success.
			Synced=false; 
			try
			{
                // Only the 8100 B-series uses the E2010 wrapper; every other platform type falls
                // to the SR3452 branch.
                if (DLSRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                {
                    CeAirAccess Instrument = (CeAirAccess)DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
                    eAirAccessAPI eAAObjr0 = Instrument.m_eAAObj;
                    m_NegotiationResult =  eAAObjr0.CDMA.GetUESessionCapability();
                }
                else
                {
                    object AAHandle = DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                    // The handle comes back as object and is cast to AirAccessAPI; if the cast
                    // fails, the catch turns it into a generic Exception.
                    m_NegotiationResult = ((AirAccessAPI)AAHandle).GetUESessionCapability();
                }

				// Success means any non-empty string; the text is not checked against the expected
				// names.
				if (m_NegotiationResult != "")
				{
					DLSMain.InstrumentAPITrace("Has get the Latest session negotiation result, m_NegotiationResult = " + m_NegotiationResult.ToString());
					returnVal = DLSResultEnum.DLS_SUCCESS;
				}
				else
				{
					DLSMain.InstrumentAPITrace("Cann't get the latest session negotiation result from ResultQ");
				}

				// Synced mirrors the return value, so Error agrees with what Query returned.
				if(returnVal == DLSResultEnum.DLS_SUCCESS)
				{
					Synced=true; 
				}
				return returnVal;
			}
			catch (System.Exception ex)
			{
				DLSMain.InstrumentAPITrace("Exception = ",new Object[]	{ex.Message});
				// Rethrown as a plain Exception carrying only the message text; Synced stays false.
				throw(new Exception("Error occurred during GetUESessionCapability() query" + ex.Message));
			}
		}
	}
}
