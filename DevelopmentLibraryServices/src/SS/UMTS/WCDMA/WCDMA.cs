using System;
using System.ComponentModel;
using System.Linq;
using DevelopmentLibraryServices;
using DevelopmentLibraryServices.Instruments;
using DevelopmentLibraryServices.SS;
using System.Xml.Schema;
using System.Runtime.InteropServices;
using DevelopmentLibraryServices.SS.Common;
using eAirAccess.API;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// DLS UMTS Action API
    /// </summary>
    [Serializable]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    public class InitiateAddCellToHandover : AddCelltoSoftHandover
    {
        /// <summary>
        /// The base constructor receives the same instance before WCDMARef is assigned here.
        /// </summary>
        public InitiateAddCellToHandover(WCDMA instance)
            : base(instance)
        {
            this.WCDMARef = instance;
        }
    }

    /// <summary>
    /// DLS UMTS Query API for retrieving the state of the current WCDMA call.
    /// 
    /// <para>
    /// Note: This is a black box API (i.e. information such as the WCDMA state of the DUT is interpreted not directly from the DUT but rather indirectly through the use of the Qualcomm Test Application AIT).  Therefore, it <b>should NOT be used as an Entry Criteria or Handler API in a PRL</b>.  It should be used as a DLS method to find out the state of the WCDMA call.  This API is used internally within several DLS Action and Query APIs.
    /// </para>
    /// </summary>
    /// <example>
    /// The below example code illustrates how this API is used:
    /// <code>
    ///  UMTS umts;
    ///  CallState result;
    ///  umts = DLSPlatform.UMTS;
    ///  result = umts.WCDMA.CallState;
    /// </code>
    /// </example>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class CallState : BaseQueryStep
    {
        [NonSerialized]
        internal WCDMA WCDMARef;

        /// <summary>
        /// Status of whether there is a voice call active.
        /// <para>
        /// Value = TRUE, if there is a voice call active.<br/>
        /// Value = FALSE, if there is not a voice call active.
        /// </para>
        /// </summary>
        public bool VoiceCallActive
        {
            // The validation-mode check sits in the getter, not in Query, so the stored fields are
            // ignored even after a real query in that mode.
            get
            {
                // In validation mode, don't perform any real instrument queries; return the fctn default retval instead
                if (WCDMARef.UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return false;

                return m_VoiceCallActive;
            }
        }

        /// <summary>
        /// Status of whether there is a data call active.
        /// <para>
        /// Value = TRUE, if there is a data call active.<br/>
        /// Value = FALSE, if there is not a data call active.
        /// </para>
        /// </summary>
        public bool DataCallActive
        {
            get
            {
                // In validation mode, don't perform any real instrument queries; return the fctn default retval instead
                if (WCDMARef.UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return false;

                return m_DataCallActive;
            }
        }

        /// <summary>
        /// Status of whether there is a voice call inactive.
        /// <para>
        /// Value = TRUE, if there is a voice call inactive.<br/>
        /// Value = FALSE, if there is not a voice call inactive.
        /// </para>
        /// </summary>
        public bool VoiceCallInactive
        {
            get
            {
                // In validation mode, don't perform any real instrument queries; return the fctn default retval instead
                if (WCDMARef.UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return false;

                return m_VoiceCallInactive;
            }
        }

        /// <summary>
        /// Status of whether there is a data call inactive.
        /// <para>
        /// Value = TRUE, if there is a data call inactive.<br/>
        /// Value = FALSE, if there is not a data call inactive.
        /// </para>
        /// </summary>
        public bool DataCallInactive
        {
            get
            {
                // In validation mode, don't perform any real instrument queries; return the fctn default retval instead
                if (WCDMARef.UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return false;

                return m_DataCallInactive;
            }
        }

        /// <summary>
        /// Status of whether there is a data call idle.
        /// <para>
        /// Value = TRUE, if there is a data call idle.<br/>
        /// Value = FALSE, if there is not a data call idle.
        /// </para>
        /// </summary>
        public bool DataCallIdle
        {
            get
            {
                // In validation mode, don't perform any real instrument queries; return the fctn default retval instead
                if (WCDMARef.UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return false;

                return m_DataCallIdle;
            }
        }

        /// <summary>
        /// WCDMA call state.
        /// <para>
        /// Value = CONNECTED, for a connected call.<br/>
        /// Value = DISCONNECTED, for a disconnected call.<br/>
        /// Value = CONNECTING, for a call attempting to connect.<br/>
        /// Value = DISCONNECTING, for a call attempting to disconnect.<br/>
        /// Value = ALERTING, for a call attempting to alert.<br/>
        /// Value = HOLD, for a call that is on hold.<br/>
        /// </para>
        /// </summary>
        public WCDMA_CALL_STATE_ENUM WCDMACallState
        {
            // DISCONNECTED is the validation-mode value, which is also the initial value of
            // m_CallState.
            get
            {
                // In validation mode, don't perform any real instrument queries; return the fctn default retval instead
                if (WCDMARef.UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return WCDMA_CALL_STATE_ENUM.DISCONNECTED;

                return m_CallState;
            }
        }

        /// <summary>
        /// WCDMA call type.
        /// <para>
        /// ENUM type   NAME<br/>
        /// ----------------------------------------------------<br/>
        /// 0	        NO_ACTIVE_OR_IDLE_CALLS<br/>
        /// 1	        VOICE_CALL_ACTIVE<br/>
        /// 2	        DATA_CALL_ACTIVE<br/>
        /// 3	        DATA_CALL_IDLE<br/>
        /// 4	        RMC_CS_CALL_ACTIVE<br/>
        /// 5	        RMC_PS_CALL_ACTIVE<br/>
        /// 6	        EMERGENCY_CALL_ACTIVE<br/>
        /// 7	        CS_SUPPLEMENTARY_CALL_ACTIVE<br/>
        /// 8	        PS_SUPPLEMENTARY_CALL_ACTIVE<br/>
        /// 9	        VOICE_CALL_PLUS_CS_SUPPLEMENTARY_CALL_ACTIVE<br/>
        /// 10	        DATA_CALL_PLUS_PS_SUPPLEMENTARY_CALL_ACTIVE<br/>
        /// 11	        DATA_CALL_PLUS_CS_SUPPLEMENTARY_CALL_ACTIVE<br/>
        /// 12	        VOICE_CALL_PLUS_PS_SUPPLEMENTARY_CALL_ACTIVE<br/>
        /// 13	        DATA_CALL_WITH_RRC_ACTIVE_AND_SM_INACTIVE<br/>
        /// 14	        VOICE_AND_DATA_CALLS_ACTIVE<br/>
        /// 15	        VOICE_AND_DATA_CALLS_PLUS_CS_SUPPLEMENTARY_CALL_ACTIVE<br/> 
        /// 16	        VOICE_AND_DATA_CALLS_PLUS_PS_SUPPLEMENTARY_CALL_ACTIVE<br/> 
        /// 17	        VOICE_CALL_ACTIVE_PLUS_DATA_CALL_IDLE<br/> 
        /// 18	        EMERGENCY_PS_DATA_CALL<br/> 
        /// 19	        UNKNOWN_CALL
        /// </para>
        /// </summary>
        public WCDMA_CALL_TYPE_ENUM WCDMACallType
        {
            // NO_ACTIVE_OR_IDLE_CALLS is the validation-mode value, which is also the initial
            // value of m_CallType.
            get
            {
                // In validation mode, don't perform any real instrument queries; return the fctn default retval instead
                if (WCDMARef.UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
                    return WCDMA_CALL_TYPE_ENUM.NO_ACTIVE_OR_IDLE_CALLS;

                return m_CallType;
            }
        }

        /// <summary>
        /// Status of whether the API encountered an error — i.e. did not complete successfully — in executing your command.
        /// <para>
        /// Value = TRUE, if the API did not complete successfully.<br/>
        /// Value = FALSE, if the API completed successfully.
        /// </para>
        /// </summary>
        /// <value><see cref="Boolean"/> indicating whether an error occurred.</value>
        public override bool Error { get { return Synced ? false : true; } }

        // Externally accessible state
        internal bool m_VoiceCallActive = false;
        internal bool m_DataCallActive = false;
        internal bool m_VoiceCallInactive = false;
        internal bool m_DataCallInactive = false;
        internal bool m_DataCallIdle = false;
        internal WCDMA_CALL_STATE_ENUM m_CallState = WCDMA_CALL_STATE_ENUM.DISCONNECTED;
        internal WCDMA_CALL_TYPE_ENUM m_CallType = WCDMA_CALL_TYPE_ENUM.NO_ACTIVE_OR_IDLE_CALLS;

        /// <summary>
        /// InitializeVars runs here so the getters return the disconnected, no-call defaults before
        /// the first Query.
        /// </summary>
        public CallState(WCDMA instance)
        {
            this.WCDMARef = instance;

            InitializeVars();
        }

        protected override void InitializeVars()
        {
            // Synced false means Error reports true until a Query completes successfully.
            this.Synced = false;
            this.m_SyncTimeOut = 0;

            this.m_VoiceCallActive = false;
            this.m_DataCallActive = false;
            this.m_VoiceCallInactive = false;
            this.m_DataCallInactive = false;
            this.m_DataCallIdle = false;

            // DISCONNECTED and NO_ACTIVE_OR_IDLE_CALLS match the values the getters return in
            // validation mode.
            this.m_CallState = WCDMA_CALL_STATE_ENUM.DISCONNECTED;
            this.m_CallType = WCDMA_CALL_TYPE_ENUM.NO_ACTIVE_OR_IDLE_CALLS;
        }

        /// <summary>
        /// 0xF4 AIT Query state for WRRC call status out of standby.
        /// <para>
        /// The response data from the AIT defines the state of the WCDMA call.  Refer to the 0xF4 AIT API for more details on response values.
        /// </para>
        /// </summary>
        /// <returns></returns>
        public override DLSResultEnum Query()
        {
            //Local vars
            DLSResultEnum l_RetVal = DLSResultEnum.DLS_ERROR;

            //Local vars
            bool VoiceCallActive = false;
            bool DataCallActive = false;
            bool VoiceCallInactive = false;
            bool DataCallInactive = false;
            bool DataCallIdle = false;
            CallState.WCDMA_CALL_STATE_ENUM l_CallState = WCDMA_CALL_STATE_ENUM.DISCONNECTED;
            CallState.WCDMA_CALL_TYPE_ENUM l_CallType = WCDMA_CALL_TYPE_ENUM.NO_ACTIVE_OR_IDLE_CALLS;

            // Clear if a retry
            this.Synced = false;

            // q: Sync criteria not met?
            if (m_SyncTimeOut == 0)
            {
                try
                {
                    // The RAN state is read first so that a GERAN-only setup fails with a clear
                    // message before any emulator handle is fetched or cast.
                    UMTS.UMTS_RAN_STATE_ENUM l_UMTSRANState = WCDMARef.UMTSRef.GetUMTSRANState();
                    if (l_UMTSRANState == UMTS.UMTS_RAN_STATE_ENUM.AAHS_GERAN_ENABLED)   // only allowed to call AAHS API in GSM only mode!
                    {
                        throw new Exception("Unable to retrieve WCDMA call state when in GSM only mode!");
                    }

                    // The cast assumes the platform returns an AAHSWrapper for this instrument;
                    // any other type raises an InvalidCastException, which the catch below wraps
                    // in a DLSError.
                    AAHSWrapper l_AAHSWrapper = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);

                    if (l_AAHSWrapper.m_ControlApp == AAHSWrapper.AAHSControlApplicationEnum.EAIRACCESS)
                    {
                        // The eAirAccess object is looked up under a different instrument key than
                        // the wrapper above, so both entries must be registered on the platform
                        // for this branch to work.
                        eAirAccessAPI l_eAirAccessAPI = ((DevelopmentLibraryServices.Instruments.CeAirAccess)WCDMARef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;

                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "eAirAccessAPI.UTRAN.GetCallState");
                        l_CallState = (WCDMA_CALL_STATE_ENUM)l_eAirAccessAPI.UTRAN.GetCallState();
                        DLSLogging.Trace("CallState = " + l_CallState.ToString());

                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "eAirAccessAPI.UTRAN.GetCallType");
                        l_CallType = (WCDMA_CALL_TYPE_ENUM)l_eAirAccessAPI.UTRAN.GetCallType();
                        DLSLogging.Trace("CallType = " + l_CallType.ToString());
                    }

                    // Not a concurrent if..else... as looking to see if either of the two control applications exists, not an either/or as should be with the above control app checks...
                    if (l_AAHSWrapper.m_ControlApp == AAHSWrapper.AAHSControlApplicationEnum.AAHS)
                    {
                        AirAccessHSLib.AirAccessHSAPIClass l_AAHS = (AirAccessHSLib.AirAccessHSAPIClass)l_AAHSWrapper.AAHS;

                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AirAccessHSLib.AirAccessHSAPIClass.GetCallState");
                        l_CallState = (WCDMA_CALL_STATE_ENUM)l_AAHS.GetCallState();

                        DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AirAccessHSLib.AirAccessHSAPIClass.GetCallType");
                        l_CallType = (WCDMA_CALL_TYPE_ENUM)l_AAHS.GetCallType();
                    }

                    // Only CONNECTED and DISCONNECTED set any flags. CONNECTING, DISCONNECTING,
                    // ALERTING and HOLD leave all five flags false, so callers see neither active
                    // nor inactive for those states.
                    if (l_CallState == WCDMA_CALL_STATE_ENUM.CONNECTED)
                    {
                        switch (l_CallType)
                        {
                            // Voice and Data Routines
                            case WCDMA_CALL_TYPE_ENUM.VOICE_AND_DATA_CALLS_ACTIVE:
                            case WCDMA_CALL_TYPE_ENUM.VOICE_AND_DATA_CALLS_PLUS_CS_SUPPLEMENTARY_CALL_ACTIVE:
                            case WCDMA_CALL_TYPE_ENUM.VOICE_AND_DATA_CALLS_PLUS_PS_SUPPLEMENTARY_CALL_ACTIVE:
                            // EMERGENCY_PS_DATA_CALL (18) is grouped with the voice-and-data
                            // types, so it reports voice and data both active.
                            case WCDMA_CALL_TYPE_ENUM.EMERGENCY_PS_DATA_CALL:
                                VoiceCallActive = true;
                                DataCallActive = true;
                                break;
                            // DataCallIdle is set together with DataCallActive, so an idle data
                            // call still counts as active; callers that need to tell them apart
                            // must check DataCallIdle.
                            case WCDMA_CALL_TYPE_ENUM.VOICE_CALL_ACTIVE_PLUS_DATA_CALL_IDLE:
                                VoiceCallActive = true;
                                DataCallActive = true;
                                DataCallIdle = true;
                                break;

                            // Voice Routines
                            //
                            // IP Issue: The mock up models voice only calls with supplemeantry services
                            case WCDMA_CALL_TYPE_ENUM.VOICE_CALL_ACTIVE:
                            case WCDMA_CALL_TYPE_ENUM.EMERGENCY_CALL_ACTIVE:
                            case WCDMA_CALL_TYPE_ENUM.VOICE_CALL_PLUS_CS_SUPPLEMENTARY_CALL_ACTIVE:
                            case WCDMA_CALL_TYPE_ENUM.VOICE_CALL_PLUS_PS_SUPPLEMENTARY_CALL_ACTIVE:
                                VoiceCallActive = true;
                                DataCallInactive = true;
                                break;
                            // RMC and supplementary-only call types count as no voice and no data
                            // call, the same as NO_ACTIVE_OR_IDLE_CALLS.
                            case CallState.WCDMA_CALL_TYPE_ENUM.NO_ACTIVE_OR_IDLE_CALLS:
                            case CallState.WCDMA_CALL_TYPE_ENUM.RMC_CS_CALL_ACTIVE:
                            case CallState.WCDMA_CALL_TYPE_ENUM.RMC_PS_CALL_ACTIVE:
                            case CallState.WCDMA_CALL_TYPE_ENUM.CS_SUPPLEMENTARY_CALL_ACTIVE:
                            case CallState.WCDMA_CALL_TYPE_ENUM.PS_SUPPLEMENTARY_CALL_ACTIVE:
                                VoiceCallInactive = true;
                                DataCallInactive = true;
                                break;

                            // Data call routines
                            case WCDMA_CALL_TYPE_ENUM.DATA_CALL_ACTIVE:
                            case WCDMA_CALL_TYPE_ENUM.DATA_CALL_PLUS_PS_SUPPLEMENTARY_CALL_ACTIVE:
                            case WCDMA_CALL_TYPE_ENUM.DATA_CALL_PLUS_CS_SUPPLEMENTARY_CALL_ACTIVE:
                            case WCDMA_CALL_TYPE_ENUM.DATA_CALL_WITH_RRC_ACTIVE_AND_SM_INACTIVE:
                                DataCallActive = true;
                                VoiceCallInactive = true;
                                break;
                            case WCDMA_CALL_TYPE_ENUM.DATA_CALL_IDLE:
                                DataCallActive = true;
                                VoiceCallInactive = true;
                                DataCallIdle = true;
                                break;

                            // QMSL API Reference Guide, Rev B
                            // When QMSL_CDMA_WCDMA_Get_Call_State (FFRF value 405) is used to retrieve the current call state, the return value PSCallState can have a value of
                            // 19 (UNKNOWN_CALL_TYPE), which indicates the call state unknown, also the return value of CSCallState is uninitialized.
                            // If the call state is unknown, you cannot rely on the return value of PSCallState because no call has been established.
                            // On the other hand, if PSCallState returns an actual packet call state when CSCallState is uninitialized, a circuit-switched call state may exist,
                            // which is sporadically and intermittently in time. The call state PSCallState is valid only when CSCallState returns a known call state.
                            case WCDMA_CALL_TYPE_ENUM.UNKNOWN_CALL:
                                // An unknown call type is reported as both inactive rather than as
                                // an error, so a query can succeed while the real call state is
                                // unclear.
                                VoiceCallInactive = true;
                                DataCallInactive = true;
                                DLSLogging.Trace("Receive AAHS known call state, in this state, PSCallState, CSCallState are all unclear, just set to inactive, need to further check...");
                                break;
                            default:
                                // Any value outside the enum ends up here. The DLSError thrown by
                                // the catch means Synced stays false and the stored state from the
                                // last successful query is kept.
                                throw new Exception("Invalid WCDMA call type detected: " + l_CallType.ToString());
                        }
                    }
                    else if (l_CallState == WCDMA_CALL_STATE_ENUM.DISCONNECTED)
                    {
                        DataCallInactive = true;
                        VoiceCallInactive = true;
                    }

                    // Synced is set only after the whole mapping finishes without throwing, so a
                    // partial result is never copied into the stored fields.
                    this.Synced = true;
                }
                catch (Exception ex)
                {
                    // Every failure above, including the GERAN-only guard and an unmapped call
                    // type, reaches the caller as a DLSError with the original exception inside.
                    throw new DLSError("Error occurred during WCDMA CallState Query", ex);
                }
            }

            // The stored fields change only on success. If m_SyncTimeOut is nonzero, the block
            // above is skipped, Synced stays false, the stored values remain, and DLS_ERROR is
            // returned.
            if (Synced)
            {
                // The public getters return these fields, so a getter reflects the most recent
                // successful Query (or the defaults from InitializeVars) and never queries the
                // instrument itself.
                l_RetVal = DLSResultEnum.DLS_SUCCESS;

                m_VoiceCallActive = VoiceCallActive;
                m_DataCallActive = DataCallActive;
                m_VoiceCallInactive = VoiceCallInactive;
                m_DataCallInactive = DataCallInactive;
                m_DataCallIdle = DataCallIdle;

                m_CallState = l_CallState;
                m_CallType = l_CallType;

                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_DBG, "Updating WCDMA State Variables",
                                    m_VoiceCallActive,
                                    m_DataCallActive,
                                    m_VoiceCallInactive,
                                    m_DataCallInactive,
                                    m_DataCallIdle,
                                    m_CallState,
                                    m_CallType);
            }
            return (l_RetVal);
        }

        // AIT API defines (DMSS\inc\WCDMA.h)
        /// <summary>
        /// WCDMA call state type
        /// </summary>
        public enum WCDMA_CALL_STATE_ENUM
        {
            /// <summary>
            /// The numbering starts at 0 and every later member is implicit, so inserting or
            /// reordering members shifts the values read back from the emulator API.
            /// </summary>
            CONNECTED = 0x0,
            DISCONNECTED,
            CONNECTING,
            DISCONNECTING,
            ALERTING,
            HOLD,
        };

        /// <summary>
        /// WCDMA call type
        /// </summary>
        public enum WCDMA_CALL_TYPE_ENUM
        {
            /// <summary>
            /// The numbers in the trailing comments are the implicit enum values. Members must stay
            /// in this order, since inserting one renumbers every member after it.
            /// </summary>
            NO_ACTIVE_OR_IDLE_CALLS,				   // 0
            VOICE_CALL_ACTIVE,						   // 1
            DATA_CALL_ACTIVE,						   // 2
            DATA_CALL_IDLE,						       // 3
            RMC_CS_CALL_ACTIVE,					       // 4
            RMC_PS_CALL_ACTIVE,                           // 5
            EMERGENCY_CALL_ACTIVE,					   // 6
            CS_SUPPLEMENTARY_CALL_ACTIVE,		 	   // 7
            PS_SUPPLEMENTARY_CALL_ACTIVE,			   // 8
            VOICE_CALL_PLUS_CS_SUPPLEMENTARY_CALL_ACTIVE,	// 9
            DATA_CALL_PLUS_PS_SUPPLEMENTARY_CALL_ACTIVE,	// 10
            DATA_CALL_PLUS_CS_SUPPLEMENTARY_CALL_ACTIVE,	// 11
            VOICE_CALL_PLUS_PS_SUPPLEMENTARY_CALL_ACTIVE,  // 12
            DATA_CALL_WITH_RRC_ACTIVE_AND_SM_INACTIVE,	   // 13
            VOICE_AND_DATA_CALLS_ACTIVE,				   // 14
            VOICE_AND_DATA_CALLS_PLUS_CS_SUPPLEMENTARY_CALL_ACTIVE,    // 15
            VOICE_AND_DATA_CALLS_PLUS_PS_SUPPLEMENTARY_CALL_ACTIVE,    // 16
            VOICE_CALL_ACTIVE_PLUS_DATA_CALL_IDLE,	                   // 17
            /// <summary>
            /// Both 18 and 19 are handled in Query: 18 as voice and data active, 19 as both
            /// inactive.
            /// </summary>
            EMERGENCY_PS_DATA_CALL,					   // 18 (maps to AIT definition of UNKNOWN_CALL_TYPE)
            UNKNOWN_CALL,							   // 19
        };
    }

    /// <summary>
    /// DLS UMTS Query API for retrieving the state of the WCDMA call.
    /// 
    /// <para>
    /// Note: This is a black box API (i.e. information such as the WCDMA state of the DUT is interpreted not directly from the DUT but rather indirectly through the use of the Qualcomm Test Application AIT).  Therefore, it <b>should NOT be used as an Entry Criteria or Handler API in a PRL</b>.  It should be used as a DLS method to find out the state of the WCDMA RRC call.  This API is used internally within several DLS Action and Query APIs.
    /// </para>
    /// </summary>
    /// <example>
    /// The below example code illustrates how this API is used:
    /// <code>
    ///  UMTS umts;
    ///  GetCallState result;
    ///  umts = DLSPlatform.UMTS;
    ///  result = umts.WCDMA.GetCallState;
    /// </code>
    /// </example>
    [Serializable]
    [ComVisible(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class GetCallState : CallState
    {
        /// <summary>
        /// GetCallState adds no behaviour; it re-exposes CallState as a browsable, COM-visible
        /// class.
        /// </summary>
        public GetCallState(WCDMA instance)
            : base(instance)
        {
            // The base constructor has already set WCDMARef, so this assignment only repeats it.
            this.WCDMARef = instance;
        }
    }
}
