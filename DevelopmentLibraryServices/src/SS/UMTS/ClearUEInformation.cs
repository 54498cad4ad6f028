using System;
using DevelopmentLibraryServices;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AirAccessHSLib;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace DevelopmentLibraryServices.SS.UMTS
{
    /// <summary>
    /// <p>Calling UE in RRC Idle state clears UE (UMTS)specific information. On calling this action step, the UE information/context is 
    /// removed from the network emulator. This is undone upon detach or de-registering the UE from the emulator.
    /// </p></summary>
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
    [Serializable()]
    public class ClearUEInformation : BaseActionStep
    {
        /// <summary>
        /// reference to the parent DLS class. Instance of the root DLS class.
        /// </summary>		
        [NonSerialized()]
        internal DLSMain DLSRef;

        /// <summary>
        /// Constructor. Initializes a new instance of the ClearUEInformation class.
        /// </summary>
		/// <param name="instance"></param>
        public ClearUEInformation(DLSMain instance)
        {
            DLSRef = instance;
            InitializeVars();
        }

		/// <summary>
        /// Initializes the derived class (ClearUEInformation) variables.
        /// </summary>
        protected override void InitializeVars()
        {
        }

        /// <summary>
        /// Action performed when this step is invoked. Calling this function will clear UMTS UE specific parameter.
        /// </summary>
		/// <returns>
		/// <b>DLS_SUCCESS :</b> Function completed successfully <br />
		///	<b>DLS_ERROR :</b> There was an Error<br />
		///	</returns>
        public override DLSResultEnum Invoke()
        {
            DLSResultEnum RetVal = DLSResultEnum.DLS_ERROR;
            try
            {
                AAHSWrapper AAInstrument = (AAHSWrapper)DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);

                AirAccessHSLib.AirAccessHSUEAPI UERef = (AirAccessHSLib.AirAccessHSUEAPI)AAInstrument.UE;

                DLSMain.InstrumentAPITrace("AAHS.UE.ClearUEInformation");
                UERef.ClearUEInformation();
                RetVal = DLSResultEnum.DLS_SUCCESS;
                return RetVal;

            }
            catch
            {
                // A bare catch also catches non-CLS exceptions from the COM layer and replaces
                // them with this message.
                throw new System.Exception("Error occurred during ClearUEInformation Invoke");
            }

        }


    }// End of ClearUEInformation

    /// <summary>
    /// <p>Calling UE in RRC Idle state clears UE (UMTS)specific information. On calling this action step, the UE information/context is 
	/// removed from the network emulator. This is undone upon detach or de-registering the UE from the emulator. 
    /// </p></summary>
	/// 
	[System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Serializable()]
    public class InitiateClearUERegistration : ClearUEInformation
    {
        public InitiateClearUERegistration(DLSMain instance)
            : base(instance)
        {
            // The base constructor has already stored instance, so this assignment repeats it with
            // the same value.
            DLSRef = instance;
        }

    }// End of InitiateClearUERegistration

	/// <summary>
	/// Queries the instrument for call state information
	/// </summary>
	[System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	[Serializable()]
    public class CallState : BaseQueryStep
	{
        /// <summary>
		/// Enumerates the possible states of system call state variables.
		/// </summary>
		public enum UMTS_CALL_STATES_ENUM
		{
			/// <summary>
			/// ACTIVE is 0 and INACTIVE is 1, the reverse of a true/false reading, so compare
			/// against the names and not the numbers.
			/// </summary>
			UMTS_CALL_STATE_ACTIVE = 0x0,
			UMTS_CALL_STATE_INACTIVE = 0x1
		}

		/// <summary>
		/// Enumerates the possible UMTS call types.
		/// </summary>
		public enum UMTS_CALL_TYPES_ENUM
		{
			UMTS_CALL_TYPE_BOTH = 0x0,
			UMTS_CALL_TYPE_VOICE = 0x1,
			UMTS_CALL_TYPE_DATA = 0x2,
			UMTS_CALL_TYPE_EITHER = 0x3,
			UMTS_CALL_TYPE_NEITHER = 0x4
		}

        [NonSerialized()]
        internal UMTS UMTSRef;

		private bool m_VoiceCallActive = false;
		private bool m_DataCallActive = false;
		private bool m_VoiceCallInactive = false;
		private bool m_DataCallInactive = false;
		private bool m_DataCallIdle = false;
		private UMTS.UMTS_TECHNOLOGIES_ENUM m_Technology = UMTS.UMTS_TECHNOLOGIES_ENUM.UMTS_TECHNOLOGY_NONE;

		/// <summary>
		/// Status of the Voice call.  True if active, false if inactive.
		/// </summary>
		public bool VoiceCallActive
		{
			// In validation mode every status property reads false, and Technology reads NONE,
			// whatever the last query stored.
			get
			{
				if (UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
					return false;
				else
					return m_VoiceCallActive;
			}
		}

		/// <summary>
		/// Status of the Data call.  True if active, false if inactive.
		/// </summary>
		public bool DataCallActive
		{
			get
			{
				if (UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
					return false;
				else
					return m_DataCallActive;
			}
		}

		/// <summary>
		/// Status of the Voice call.  True if inactive, false if active.
		/// </summary>
		public bool VoiceCallInactive
		{
			get
			{
				if (UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
					return false;
				else
					return m_VoiceCallInactive;
			}
		}

		/// <summary>
		/// Status of the Data call.  True if inactive, false if active.
		/// </summary>
		public bool DataCallInactive
		{
			get
			{
				if (UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
					return false;
				else
					return m_DataCallInactive;
			}
		}

		/// <summary>
		/// Status of the WCDMA data call.  True if idle.
		/// </summary>
		public bool DataCallIdle
		{
			get
			{
				if (UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
					return false;
				else
					return m_DataCallIdle;
			}
		}

		/// <summary>
		/// Umts technology.  Can be GSM if active in GSM, UMTS if active in WCDMA, or NONE if inactive.
		/// </summary>
		public UMTS.UMTS_TECHNOLOGIES_ENUM Technology
		{
			get
			{
				if (UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
					return UMTS.UMTS_TECHNOLOGIES_ENUM.UMTS_TECHNOLOGY_NONE;
				else
					return m_Technology;
			}
		}

		/// <summary>
		/// Status of the last call.  True if an error was encountered.
		/// </summary>
        public override bool Error
		{
            get
			{
				if (Synced)
					return false;
				else
					return true;
			}
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="instance"></param>
		public CallState(UMTS instance)
		{
			UMTSRef = instance;
			InitializeVars();
		}

		/// <summary>
		/// Initializes the derived class variables.
		/// </summary>
		protected override void InitializeVars()
		{
            Synced = false;
			m_SyncTimeOut = 0;
			m_VoiceCallActive = false;
			m_DataCallActive = false;
			m_VoiceCallInactive = false;
			m_DataCallInactive = false;
			m_DataCallIdle = false;
			m_Technology = UMTS.UMTS_TECHNOLOGIES_ENUM.UMTS_TECHNOLOGY_NONE;
		}

		/// <summary>
		/// Perform the query to the instrument.  On success, the UMTS call state variables are updated.
		/// </summary>
		/// <returns>
		/// <b>DLS_SUCCESS :</b> Function completed successfully <br />
		///	<b>DLS_ERROR :</b> There was an Error<br />
		///	</returns>
		public override DLSResultEnum Query()
		{
			DLSResultEnum RetVal = DLSResultEnum.DLS_ERROR;
			bool bVoiceCallActive = false;				//	TRUE if a voice call is currently in progress
			bool bDataCallActive = false;				//	TRUE if a data call is currently in progress
			bool bVoiceCallInactive = false;			//	TRUE if no voice call is in progress
			bool bDataCallInactive = false;				//	TRUE if no data call is in progress
			bool bDataCallIdle = false;					//	TRUE if no wcdma data call is in progress
			UMTS.UMTS_TECHNOLOGIES_ENUM Technology = UMTS.UMTS_TECHNOLOGIES_ENUM.UMTS_TECHNOLOGY_NONE;

			Synced = false;

			if (m_SyncTimeOut == 0)
			{
				try
				{
					//GSM Call State Check
					UMTS.UMTS_RAN_STATE_ENUM RANState = UMTSRef.GetUMTSRANState();
					if (RANState == UMTS.UMTS_RAN_STATE_ENUM.AAHS_GERAN_ENABLED || RANState == UMTS.UMTS_RAN_STATE_ENUM.AAHS_UTRAN_GERAN_ENABLED)
					{
						UMTSRef.GSM.CallState.Query();
						bVoiceCallActive = UMTSRef.GSM.CallState.VoiceCallActive;
						bDataCallActive = UMTSRef.GSM.CallState.DataCallActive;
						bVoiceCallInactive = UMTSRef.GSM.CallState.VoiceCallInactive;
						bDataCallInactive = UMTSRef.GSM.CallState.DataCallInactive;
						// Only an active voice or data call marks GSM. The inactive flags are
						// still copied, and a later WCDMA query overwrites them all.
						if (bVoiceCallActive || bDataCallActive)
						{
							Technology = UMTS.UMTS_TECHNOLOGIES_ENUM.UMTS_TECHNOLOGY_GSM;
						}
					}

					//WCDMA Call State Check
					if (Technology == UMTS.UMTS_TECHNOLOGIES_ENUM.UMTS_TECHNOLOGY_NONE)
					{
						if ((RANState == UMTS.UMTS_RAN_STATE_ENUM.AAHS_WCDMA_ENABLED) || (RANState == UMTS.UMTS_RAN_STATE_ENUM.AAHS_UTRAN_GERAN_ENABLED))
						{
							UMTSRef.WCDMA.CallState.Query();
							bVoiceCallActive = UMTSRef.WCDMA.CallState.VoiceCallActive;
							bDataCallActive = UMTSRef.WCDMA.CallState.DataCallActive;
							bVoiceCallInactive = UMTSRef.WCDMA.CallState.VoiceCallInactive;
							bDataCallInactive = UMTSRef.WCDMA.CallState.DataCallInactive;
							bDataCallIdle = UMTSRef.WCDMA.CallState.DataCallIdle;
							// For WCDMA, an idle data call also counts as WCDMA technology, unlike
							// the GSM branch.
							if (bVoiceCallActive || bDataCallActive || bDataCallIdle)
							{
								Technology = UMTS.UMTS_TECHNOLOGIES_ENUM.UMTS_TECHNOLOGY_WCDMA;
							}
						}
					}
					Synced = true;
				}
				catch (Exception e)
				{
					throw new DLSError("Error occurred during UMTS CallState Query", e);
				}
			}
			// The stored state changes only after a complete query, so a thrown query leaves the
			// previous values visible.
			if (Synced)
			{
				RetVal = DLSResultEnum.DLS_SUCCESS;
				m_Technology = Technology;
				m_VoiceCallActive = bVoiceCallActive;
				m_DataCallActive = bDataCallActive;
				m_VoiceCallInactive = bVoiceCallInactive;
				m_DataCallInactive = bDataCallInactive;
				m_DataCallIdle = bDataCallIdle;
				DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "Updating UMTS State Variables: ",m_Technology,m_VoiceCallActive,m_DataCallActive,m_VoiceCallInactive,m_DataCallInactive,m_DataCallIdle);
			}
			return RetVal;
		}

	} // CallState class Ends Here

	/// <summary>
	/// Queries the instrument for call state information
	/// </summary>
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(EditorBrowsableState.Always)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Serializable()]
    public class GetCallState : CallState
	{
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="instance"></param>
		public GetCallState(UMTS instance) : base(instance)
		{
			UMTSRef = instance;
		}

	}
}
