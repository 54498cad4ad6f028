using System;
using System.ComponentModel;

namespace DevelopmentLibraryServices.SS.LTE
{
	/// <summary>
	/// ReleaseUEContext[BO] - 用来查询结果并检查等待一个事件的核心网络状态
	/// ReleaseUEContext[CT],1.2.2
	/// This step can be used to query the result of and check the state of the Core Network while waiting for an event
	/// is completed.
	/// </summary>
	[Serializable()]
	[EditorBrowsable(EditorBrowsableState.Never)]
	[Browsable(false)]
	public class ReleaseUEContext : BaseStep, IActionStep, IQueryStep
	{
		[NonSerialized()]
		internal LTE LTERef;

		/// <summary>
		/// ECMStateEnum[ML],1.2.2 - 定义可能的ECM状态
		/// This enumeration defines possible ECM states.
		/// </summary>
		public enum ECMStateEnum
		{
			/// <summary>
			/// eAAECMState_Idle
			/// </summary>
            eAAECMState_Idle = 0,

			/// <summary>
			/// eAAECMState_Connect
			/// </summary>
            eAAECMState_Connect = 1,
		};

		private string m_TimeStamp       = null;
		private string m_Description     = null;
		protected bool m_Passed          = false;
		protected string m_ErrMsg        = "";

		/// <summary>
		/// ReleaseUEContext[CT],1.2.2
		/// </summary> 
		public ReleaseUEContext(LTE instance)
			: base()
		{
			LTERef = instance;
			InitializeVars();
			return;
		}

		/// <summary>
		/// InitializeVars[CT],1.2.2
		/// </summary>
		protected override void InitializeVars()
		{
			m_TimeStamp = null;
			m_Description = null;
			m_SyncTimeOut = 0;
			m_Passed = false;
		}

		/// <summary>
		/// Error[PR][RO],1.2.2
		/// </summary>
		public bool Error
		{
			get
			{
				if (m_Passed)
					return false;
				else
					return true;
			}
		}

		/// <summary>
		/// TimeStamp[PR][RO],1.2.2
		/// </summary>
		public virtual DateTime TimeStamp
		{
			// This throws if Query has not yet filled m_TimeStamp, because it is reset to null on
			// construction.
			get
			{
				return DateTime.Parse(m_TimeStamp);
			}
		}

		/// <summary>
		/// TimeStampAsString[PR][RO],1.2.2
		/// </summary>
		public virtual string TimeStampAsString
		{
			get
			{
				return m_TimeStamp;
			}
		}

		/// <summary>
		/// ECMState[PR][RO],1.2.2
		/// </summary>
		public ReleaseUEContext.ECMStateEnum ECMState
		{
			get
			{

				// Only the MME at index 0 is queried.
				int targetMME = 0;
		
				// This assumes the selected platform has the network emulator instrument
				// registered and that it is a CeAirAccess; otherwise the cast or lookup throws.
				eAirAccess.API.eAirAccessAPI  eAAAPI = ((DevelopmentLibraryServices.Instruments.CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
				DLSMain.InstrumentAPITrace("Get::eAA.CoreNetwork.MME[" + targetMME.ToString() + "].ECMState");
				return (ReleaseUEContext.ECMStateEnum)eAAAPI.CoreNetwork.MME[targetMME].ECMState;
			}
		}

		/// <summary>
		/// Invoke[MF],1.2.2
		/// </summary>
		public virtual DLSResultEnum Invoke()
		{
			DLSResultEnum returnValue = DLSResultEnum.DLS_ERROR;	//return value

			int targetMME = 0;

			// Invoke always reports success once the release call returns. The actual outcome must
			// be read through Query.
			eAirAccess.API.eAirAccessAPI eAAAPI = ((DevelopmentLibraryServices.Instruments.CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
			DLSMain.InstrumentAPITrace("eAA.CoreNetwork.MME[" + targetMME.ToString() + "].InitiateUEContextRelease");
			eAAAPI.CoreNetwork.MME[targetMME].InitiateUEContextRelease();

			returnValue = DLSResultEnum.DLS_SUCCESS;
			return returnValue;
		}

		/// <summary>
		/// Query[MF],1.2.1
		/// </summary>
		public virtual DLSResultEnum Query()
		{
			DLSResultEnum returnValue = DLSResultEnum.DLS_ERROR;//return value

			try
			{
				DevelopmentLibraryServices.Instruments.CeAirAccess eAAInstrument = (DevelopmentLibraryServices.Instruments.CeAirAccess)LTERef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR];
				// GetResults waits up to m_SyncTimeOut, which InitializeVars sets to 0, and fills
				// in the timestamp, description and pass flag by reference.
				eAAInstrument.GetResults(eAirAccessInterfaces.eAAResultEnum.eAA_ReleaseUEContext, m_SyncTimeOut, ref m_TimeStamp, ref m_Description, ref m_Passed);
				if (m_Passed == true)
					returnValue = DLSResultEnum.DLS_SUCCESS;
				else
					returnValue = DLSResultEnum.DLS_ERROR;
			}
			catch
			{
				throw new Exception("Error occurred during ReleaseUEContext query");
			}

			return returnValue;
		}
	}
}
