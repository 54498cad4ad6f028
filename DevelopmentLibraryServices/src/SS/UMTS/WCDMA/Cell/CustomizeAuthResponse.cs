/*
 * Holds the instrument's response mode and reject cause for one cell's MM authentication response
 * and pushes them to the network emulator. The two nested enums define the values allowed, and
 * both are cast to single bytes of the parameter block. Setting either property marks the step
 * dirty, and Commit sends the block to the cell's SetAdversarialModeParams only while it is dirty.
 * The Commit overload taking arguments sets both properties first, so it always sends.
 */
using System;
using System.ComponentModel;
using AirAccessHSLib;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.SS.UMTS;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell
{
	[Serializable]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class CustomizeAuthResponse : BaseConfigurationStep
	{
		/// <summary>
		/// Numeric values are written unchanged into byte 3 of the block Commit sends.
		/// </summary>
		public enum MMCustomizeRequestEnum
		{
			RSP_ACCEPT	= 0,
			RSP_IGNORE	= 1,
			RSP_REJECT	= 2,
		}

		/// <summary>
		/// Every value here is below 256, so the byte cast in Commit keeps it intact.
		/// </summary>
		public enum MMRejectCauseEnum
		{
			MM_MSG_ADV_CAUSE_IMSI_UNKNOWN_IN_HLR					= 2,
			MM_MSG_ADV_CAUSE_ILLEGAL_MS								= 3,
			MM_MSG_ADV_CAUSE_IMSI_UNKNOWN_IN_VLR					= 4,
			MM_MSG_ADV_CAUSE_IMEI_NOT_ACCEPTED						= 5,
			MM_MSG_ADV_CAUSE_ILLEGAL_ME								= 6,
			MM_MSG_ADV_CAUSE_PLMN_NOT_ALLOWED						= 11,
			MM_MSG_ADV_CAUSE_LOCATION_AREA_NOT_ALLOWED				= 12,
			MM_MSG_ADV_CAUSE_ROAMING_AREA_NOT_ALLOWED				= 13,
			MM_MSG_ADV_CAUSE_NO_SUITABLE_CELLS_IN_LOC_AREA			= 15,
			MM_MSG_ADV_CAUSE_NETWORK_FAILURE						= 17,
			MM_MSG_ADV_CAUSE_MAC_FAILURE							= 20,
			MM_MSG_ADV_CAUSE_SYNC_FAILURE							= 21,
			MM_MSG_ADV_CAUSE_CONGESTION								= 22,
			MM_MSG_ADV_CAUSE_GSM_AUTHENTICATION_UNACCEPTABLE		= 23,
			MM_MSG_ADV_CAUSE_SERV_OPTION_NOT_SUPPORTED				= 32,
			MM_MSG_ADV_CAUSE_REQ_SERV_OPTION_NOT_SUBSCRIBED			= 33,
			MM_MSG_ADV_CAUSE_SERVICE_OPT_TEMP_OUT_OF_ORDER			= 34,
			MM_MSG_ADV_CAUSE_CALL_CANNOT_BE_IDENTIFIED				= 38,
			MM_MSG_ADV_CAUSE_SEMANTICALLY_INCORRECT_MSG				= 95,
			MM_MSG_ADV_CAUSE_INVALID_MM_MAND_INFO					= 96,
			MM_MSG_ADV_CAUSE_MSGTYPE_NOT_IMPLEMENTED				= 97,
			MM_MSG_ADV_CAUSE_MSGTYPE_NOT_COMPAT_WITH_PROT_STATE		= 98,
			MM_MSG_ADV_CAUSE_IE_NOT_IMPLEMENTED						= 99,
			MM_MSG_ADV_CAUSE_CONDITIONAL_MM_IE_ERROR				= 100,
			MM_MSG_ADV_CAUSE_MSG_NOT_COMPAT_WITH_PROTO_STATE		= 101,
			MM_MSG_ADV_CAUSE_PROTO_ERROR_UNSPECIFIED				= 111,
		}

		private MMCustomizeRequestEnum m_Customization;
		private MMRejectCauseEnum m_RejectCause;
		/// <summary>
		/// True while Customization or Cause holds a value not yet sent; Commit clears it only
		/// after the instrument call returns.
		/// </summary>
		private bool m_AuthResp_IsDirty;

		#region Public Properties

		public MMCustomizeRequestEnum Customization
		{
			// Any assignment sets the dirty flag, even one that repeats the current value.
			set
			{
				m_Customization = value;
				m_AuthResp_IsDirty = true;
			}
			get
			{
				return m_Customization;
			}
		}

		public MMRejectCauseEnum Cause
		{
			set
			{
				m_RejectCause = value;
				m_AuthResp_IsDirty = true;
			}
			get
			{
				return m_RejectCause;
			}
		}

		#endregion



		#region Protected Methods

		/// <summary>
		/// Starts dirty so the first Commit pushes RSP_ACCEPT with cause 2 even if no property was
		/// set.
		/// </summary>
		protected override void InitializeVars()
		{
			m_Customization = MMCustomizeRequestEnum.RSP_ACCEPT;
			m_RejectCause = MMRejectCauseEnum.MM_MSG_ADV_CAUSE_IMSI_UNKNOWN_IN_HLR;
			this.SetDirtyBits(true);
		}

		#endregion



		#region Internal Methods

		internal void SetDirtyBits(bool DirtyBitState)
		{
			m_AuthResp_IsDirty = DirtyBitState;
		}

		#endregion



		#region Internal Data Members

		[NonSerialized]
		internal DevelopmentLibraryServices.SS.UMTS.WCDMA.Cell.Cell CellRef = null;

		#endregion



		#region Public Methods

		/// <summary>
		/// CellRef must be non-null before Commit, which reads both indices from it.
		/// </summary>
		public CustomizeAuthResponse(Cell instance)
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
			DLSResultEnum returnValue = DLSResultEnum.DLS_ERROR;

			// Read before the try, so exceptions from these lookups are not wrapped by the catch
			// below.
			int index = CellRef.GetAACellIndex();
			int nodeB_index = CellRef.GetAANodeBIndex();
			try
			{
				AAHSWrapper AAHS = (AAHSWrapper) CellRef.WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
				AirAccessHSLib.AirAccessHSRNCAPI RNC = (AirAccessHSLib.AirAccessHSRNCAPI) AAHS.RNC;
				// Example: Commit(RSP_REJECT, MM_MSG_ADV_CAUSE_CONGESTION) produces the bytes {2,
				// 2, 1, 2, 22}.
				var argGIs = new byte[5];
				argGIs[0] = 0x02;								// Service type (NAS.U.SPC).
				argGIs[1] = 0x02;								// Service Flag (MM).
				argGIs[2] = 0x01;								// Service Request Mode, Authentication Response.
				argGIs[3] = (byte)m_Customization;				// AA_AdversarialModeVal: RSP_ACCEPT - 0, RSP_IGNORE - 1, RSP_REJECT - 2
				argGIs[4] = (byte)m_RejectCause;				// AA_NasGmmDlRejectCause
				// A clean step skips the trace and instrument call yet still returns DLS_SUCCESS.
				if (m_AuthResp_IsDirty)
				{
					const string methodName = @"AAHS.CN.RNC[1].NodeB[{0}].Cell[{1}].SetAdversarialModeParams";
					string methodNameFormattedString = string.Format(methodName, nodeB_index, index);
					DLSMain.InstrumentAPITrace(methodNameFormattedString, argGIs[0], argGIs[1], argGIs[2], argGIs[3], argGIs[4]);

					((IAirAccessHSCellAPI) ((IAirAccessHSCellCollection) ((IAirAccessHSNodeBAPI) ((IAirAccessHSNodeBCollection) ((IAirAccessHSRNCAPI) RNC).NodeB)[nodeB_index]).Cell)[index]).SetAdversarialModeParams(argGIs);
					// Stays set if the instrument call throws, so a later Commit retries the same
					// values.
					m_AuthResp_IsDirty = false;
				}
				returnValue = DLSResultEnum.DLS_SUCCESS;
			}
			catch(Exception e)
			{
                // The original message is appended directly after the fixed text, with no
                // separator, and the original exception is not kept as inner exception.
                throw new System.Exception("Error occurred during UMTS.Cell.CustomizeAuthResponse" + e.Message);
			}
			return returnValue;
		}

		/// <summary>
		/// Public method to push the custom tag into instrument.
		/// </summary>
		/// <returns>DLS_SUCCESS upon success execution, otherwise set an error code.</returns>
		public DLSResultEnum Commit(MMCustomizeRequestEnum Customization, MMRejectCauseEnum RejectCause)
		{
			// Setting through the properties marks the step dirty, so Commit always sends these
			// values.
			this.Customization = Customization;
			this.Cause = RejectCause;
			return Commit();
		}

		#endregion
	}
}
