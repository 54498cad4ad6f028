/*
 * Holds one boolean for the core network's first PGW and writes it to the E2010 emulator through
 * eAirAccess on Commit. A dirty bit records whether the value still has to be sent: the property
 * setter, the Commit(bool) overload and SetDirtyBits(true) set it, and Commit clears it only after
 * the instrument write returns.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using eAirAccess.API;
using DevelopmentLibraryServices.Instruments;

namespace DevelopmentLibraryServices.SS.CoreNetwork
{
	/// <summary>
	/// Configures whether the PGW accepts an initial request for an already registered PDN.
	/// </summary>
	[Serializable()]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ConfigureInitReqForRegisteredPDN : BaseConfigurationStep
	{
		[field: NonSerialized]
		internal CoreNetwork coreNetworkRef;

		private bool m_InitReqForRegisteredPDN;
		/// <summary>
		/// Cleared only after the write succeeds, so a failed write is tried again on the next
		/// Commit.
		/// </summary>
		private bool m_InitReqForRegisteredPDN_IsDirty;

		[Description("Sets the InitReqForRegisteredPDN: True[Initial Attach] or false.")]
		[Category("Configuration InitReqForRegisteredPDN ")]
		public bool InitReqForRegisteredPDN
		{
			get
			{
				return m_InitReqForRegisteredPDN;
			}
			set
			{
				m_InitReqForRegisteredPDN = value;
				m_InitReqForRegisteredPDN_IsDirty = true;
			}
		}

		public ConfigureInitReqForRegisteredPDN(CoreNetwork instance)
		{
			coreNetworkRef = instance;
			InitializeVars();
		}

		/// <summary>
		/// Set the default value for the parameters.
		/// </summary>
		protected override void InitializeVars()
		{
			m_InitReqForRegisteredPDN = false;
			// Starting dirty makes the first Commit send false even if the property was never set.
			SetDirtyBits(true);
		}

		/// <summary>
		/// Internal, so code in the same assembly can force a resend (true) or skip one (false)
		/// without changing the value.
		/// </summary>
		internal void SetDirtyBits(bool DirtyBitState)
		{
			m_InitReqForRegisteredPDN_IsDirty = DirtyBitState;
		}

		/// <summary>
		/// Commit the parameters to the instrument
		/// </summary>
		/// <returns>
		/// <see cref="DevelopmentLibraryServices.DLSResultEnum">DevelopmentLibraryServices.DLSResults Structure</see>
		/// </returns>
		public override DLSResultEnum Commit()
		{
			DLSMain.InstrumentAPITrace("Entering ConfigureInitReqForRegisteredPDN");
			// Fetched before the try block, so a failed lookup or cast escapes as its original
			// exception rather than as DLSException.
			eAirAccessAPI eAAObjr0 = ((CeAirAccess)coreNetworkRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

			DLSResultEnum returnVal = DLSResultEnum.DLS_ERROR;
			try
			{
				if (m_InitReqForRegisteredPDN_IsDirty)
				{
					DLSMain.InstrumentAPITrace("Entering InitReqForRegisteredPDN_IsDirty dirty bit is set");
					DLSLogging.Trace(new Object[] { "eAA.CoreNetwork.ConfigureInitReqForRegisteredPDN", m_InitReqForRegisteredPDN });
					DLSMain.InstrumentAPITrace("Value set from testmanager is " + m_InitReqForRegisteredPDN);
					// Index 0 targets the first PGW only.
					eAAObjr0.CoreNetwork.PGW[0].PgwAcceptInitReqForRegisteredPDN = m_InitReqForRegisteredPDN;
					m_InitReqForRegisteredPDN_IsDirty = false;
				}
				// A clean object still returns success without contacting the instrument.
				returnVal = DLSResultEnum.DLS_SUCCESS;	// success
			}
			catch (System.Exception e)
			{
				throw new DLSException(e);
			}
			return returnVal;
		}

		/// <summary>
		/// Commit the parameters to the instrument
		/// </summary>
		/// <param name="InitReqForRegisteredPDN">Accept the initial request for a registered PDN</param>
		public DLSResultEnum Commit(bool InitReqForRegisteredPDN)
		{
			DLSMain.InstrumentAPITrace("Entering Commit");
			// Marked dirty even when the value is unchanged, so this overload forces a write.
			m_InitReqForRegisteredPDN = InitReqForRegisteredPDN;
			m_InitReqForRegisteredPDN_IsDirty = true;
			return Commit();
		}
	}
}
