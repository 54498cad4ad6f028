/*
 * Holds the instrument's response mode and reject cause for one cell's GMM security mode command
 * and pushes them to the network emulator. Setting either property marks the step dirty. Commit
 * then builds a five-byte parameter block, traces it and sends it to the cell found by its NodeB
 * and cell indices. A clean Commit sends nothing but still reports success, so values reach the
 * instrument only after a change followed by Commit.
 */
using System;
using System.ComponentModel;
using AirAccessHSLib;
using DevelopmentLibraryServices;

using intP_AirAccessHSNodeBAPI = AirAccessHSLib.IAirAccessHSNodeBCollection;
using intP_AirAccessHSCellAPI  = AirAccessHSLib.IAirAccessHSCellCollection;

using DevelopmentLibraryServices.SS.UMTS;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
	[Serializable]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class CustomizeAuthCipheringResponse : BaseConfigurationStep
	{
		private NAS.GMMCustomizeRequestResponseEnum m_Customization;
		private NAS.GMMCustomizeRejectCauseEnum m_RejectCause;
		/// <summary>
		/// True while Customization or Cause holds a value not yet sent; Commit clears it only
		/// after the instrument call returns.
		/// </summary>
		private bool m_AuthCipherResp_IsDirty;

		#region Public Properties

		public NAS.GMMCustomizeRequestResponseEnum Customization
		{
			// Any assignment sets the dirty flag, even one that repeats the current value, so the
			// next Commit resends.
			set
			{
				m_Customization = value;
				m_AuthCipherResp_IsDirty = true;
			}
			get
			{
				return m_Customization;
			}
		}

		public NAS.GMMCustomizeRejectCauseEnum Cause
		{
			set
			{
				m_RejectCause = value;
				m_AuthCipherResp_IsDirty = true;
			}
			get
			{
				return m_RejectCause;
			}
		}

		#endregion



		#region Protected Methods

		/// <summary>
		/// Starts dirty so the first Commit always pushes these defaults, even if no property was
		/// ever set.
		/// </summary>
		protected override void InitializeVars()
		{
			m_Customization = NAS.GMMCustomizeRequestResponseEnum.RSP_ACCEPT;
			m_RejectCause = NAS.GMMCustomizeRejectCauseEnum.CONGESTION;
			this.SetDirtyBits(true);
		}

		#endregion



		#region Internal Methods

		internal void SetDirtyBits(bool DirtyBitState)
		{
			m_AuthCipherResp_IsDirty = DirtyBitState;
		}

		#endregion



		#region Internal Data Members

		[NonSerialized]
		internal DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.Cell CellRef = null;

		#endregion



		#region Public Methods

		/// <summary>
		/// CellRef must be non-null before Commit, which reads the cell indices from it.
		/// </summary>
		public CustomizeAuthCipheringResponse(Cell instance)
		{
			CellRef = instance;
			InitializeVars();
		}

		/// <summary>
		/// Public method to push the custom tag into instrument.
		/// </summary>
		/// <returns>DLS_SUCCESS upon success execution, otherwise set an error code.</returns>
		public override DLSResultEnum Commit()
		{
			DLSResultEnum ret_code = DLSResultEnum.DLS_ERROR;

			// Both indices are read before the try, so a failure here reaches the caller as
			// thrown, without the wrapping message below.
			int index = CellRef.GetAACellIndex();
			int nodeB_index = CellRef.GetAANodeBIndex();
			try
			{
				AAHSWrapper AAHS = (AAHSWrapper)CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
				AirAccessHSLib.AirAccessHSRNCAPI RNC = (AirAccessHSLib.AirAccessHSRNCAPI) AAHS.RNC;
				var argGIs = new byte[5];
					argGIs[0] = 0x02;		// Service type (NAS.U.SPC).
					argGIs[1] = 0x03;		// Service Flag (GMM).
					argGIs[2] = 0x02;		// Service Request Mode, Gmm_Security_Mode_Command.
					argGIs[3] = (byte) m_Customization;		// AA_AdversarialModeVal: RSP_ACCEPT - 0, RSP_IGNORE - 1, RSP_REJECT - 2
				argGIs[4] = (byte) m_RejectCause;		// AA_NasGmmDlRejectCause
				// When nothing changed, the trace and instrument call are skipped and the method
				// still returns DLS_SUCCESS.
				if (m_AuthCipherResp_IsDirty)
				{
					const string methodName = @"AAHS.CN.RNC[1].NodeB[{0}].Cell[{1}].SetAdversarialModeParams";
					string methodNameFormattedString = string.Format(methodName, nodeB_index, index);
					DLSMain.InstrumentAPITrace(methodNameFormattedString, argGIs[0], argGIs[1], argGIs[2], argGIs[3], argGIs[4]);

					((AirAccessHSLib.IAirAccessHSCellAPI) ((AirAccessHSLib.IAirAccessHSCellCollection) ((AirAccessHSLib.IAirAccessHSNodeBAPI) ((AirAccessHSLib.IAirAccessHSNodeBCollection) ((AirAccessHSLib.IAirAccessHSRNCAPI) RNC).NodeB)[nodeB_index]).Cell)[index]).SetAdversarialModeParams(argGIs);
					// Cleared only after SetAdversarialModeParams returns; if that call throws,
					// the flag stays set and the next Commit sends again.
					m_AuthCipherResp_IsDirty = false;
				}
				ret_code = DLSResultEnum.DLS_SUCCESS;
			}
			catch
			{
				throw new System.Exception("Error occurred during UMTS.Cell.CustomizeAuthCipheringResponse");
			}
			return ret_code;
		}

		/// <summary>
		/// Public method to push the custom tag into instrument.
		/// </summary>
		/// <returns>DLS_SUCCESS upon success execution, otherwise set an error code.</returns>
		public DLSResultEnum Commit(NAS.GMMCustomizeRequestResponseEnum Customization, NAS.GMMCustomizeRejectCauseEnum Cause)
		{
			// Going through the property setters marks the step dirty, so this overload always
			// reaches the instrument.
			this.Customization = Customization;
			this.Cause = Cause;

			return this.Commit();
		}

		#endregion

	}
}
