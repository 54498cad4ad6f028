/*
 * Reads the state and type of WCDMA calls from the network emulator for one NAS domain and call
 * mark, and turns that pair into the voice/data active, inactive and idle flags held by the
 * CallState base. The caller sets NasDomain and CallMark before calling Query; they default to the
 * CS domain and the default mark. Query picks the instrument interface by the platform's control
 * application, maps the returned call type through a switch, and only after a complete read copies
 * the flags, raw state and type into the base fields. Failures inside the read surface as a
 * DLSError that wraps the cause.
 */
#region NameSpaces
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

using System.ComponentModel;

using System.Windows.Forms;

#endregion

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// The WCDMA GetMultiCallState query status class.  This Class will be used for retrieving 
    /// the state of any calls on the UMTS network emulator
    /// This class inherits from the CallState Class.
    /// </summary>
    #region Class Attributes
    /// <summary>
    /// This class is a serializable class
    /// </summary>
    [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [Browsable(true)]
    #endregion
    public class GetMultiCallState : CallState
    {
        /// <summary>
        /// Passed, cast, as the call-mark argument of GetCallStateSpecified on either interface, so
        /// it must be set before Query to take effect.
        /// </summary>
        private UMTS.UMTS_CALL_MARK_ENUM m_eCallMark = UMTS.UMTS_CALL_MARK_ENUM.AAHS_CALL_DEFAULT;
        public UMTS.UMTS_CALL_MARK_ENUM CallMark
        {
            get { return m_eCallMark; }
            set { m_eCallMark = value; }
        }

        /// <summary>
        /// Passed as the NAS-domain argument of GetCallStateSpecified; unchanged, the query asks
        /// about the CS domain.
        /// </summary>
        private UMTS.UMTS_NAS_DOMAIN_ENUM m_eNasDomain = UMTS.UMTS_NAS_DOMAIN_ENUM.AAHS_NAS_DOMAIN_CS;
        public UMTS.UMTS_NAS_DOMAIN_ENUM NasDomain
        {
            get { return m_eNasDomain; }
            set { m_eNasDomain = value; }
        }

        /// <summary>
        /// Hands the instance to CallState and also keeps it in WCDMARef, which Query uses to reach
        /// UMTSRef and from there the platform's instrument handles.
        /// </summary>
        public GetMultiCallState(WCDMA instance) : base(instance)
        {
            WCDMARef = instance;
        }

        /// <summary>
        /// Derived class Query, This Method will be used by the UMTS GetMultiCallState Query class
        /// in order to retrieve the Call state of any current calls on the UMTS network emulator
        /// </summary>
        /// <returns>DLS_SUCCESS if query completed successfully and DLS_ERROR if query failed</returns>
        public override DLSResultEnum Query()
        {
            // Result stays DLS_ERROR unless Synced is set, which only happens inside the synchronous
            // branch; with a non-zero m_SyncTimeOut the method returns DLS_ERROR and leaves the
            // stored state untouched.
            DLSResultEnum Result = DLSResultEnum.DLS_ERROR;
            Synced = false; // default is false

            // Flags are built in locals so the stored state changes only at the end; an exception
            // partway through leaves the previous values in the base fields.
            bool VoiceCallActive = false;
            bool DataCallActive = false;
            bool VoiceCallInactive = false;
            bool DataCallInactive = false;
            bool DataCallIdle = false;


            // These starting values matter when neither control-application branch runs: the state
            // stays DISCONNECTED, so both voice and data are marked inactive and the query still
            // counts as synced.
            CallState.WCDMA_CALL_STATE_ENUM pCallState = CallState.WCDMA_CALL_STATE_ENUM.DISCONNECTED;
            CallState.WCDMA_CALL_TYPE_ENUM pCallType = CallState.WCDMA_CALL_TYPE_ENUM.NO_ACTIVE_OR_IDLE_CALLS;

            // Only synchronous mode reads from the instrument; no asynchronous path is present
            // here.
            if (m_SyncTimeOut == 0)// Are we syncronous
            {

                try
                {
                    UMTS.UMTS_RAN_STATE_ENUM eUMTSRanState;
                    AAHSWrapper pWCDMAcall;

                    // The RAN state is checked before any instrument call; with only GERAN enabled
                    // the exception raised here is rewrapped as a DLSError by the catch below.
                    eUMTSRanState = WCDMARef.UMTSRef.GetUMTSRANState();
                    if (eUMTSRanState == UMTS.UMTS_RAN_STATE_ENUM.AAHS_GERAN_ENABLED)
                    {
                        throw new System.Exception("Unable to retrieve WCDMA call state when in GSM only mode!");
                    }
                        

                    // The control application on this wrapper chooses the API, but the eAirAccess
                    // branch takes its API object from the platform's E2010 instrument entry
                    // rather than from this wrapper.
                    pWCDMAcall = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR); //This returns a AAHSWrapper object from the AAHS project
                    if (((AAHSWrapper)pWCDMAcall).m_ControlApp == AAHSWrapper.AAHSControlApplicationEnum.EAIRACCESS) //If the instrument is in eAirAccess mode 
                    {
                        // This is the current AAHS UMTS Calls Interface
                        eAirAccess.API.eAirAccessAPI pAA = ((DevelopmentLibraryServices.Instruments.CeAirAccess)WCDMARef.UMTSRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                        DLSLogging.Trace(new object[] { DLSLogging.DLSFilter.DLS_FUNC, "eAirAccessAPI.UTRAN.GetCallStateSpecified" });
                        // The instrument's return values are cast straight to the CallState enums,
                        // so the two enum layouts must stay aligned for the switch below to see
                        // the right cases.
                        pCallState = (CallState.WCDMA_CALL_STATE_ENUM)pAA.UTRAN.GetCallStateSpecified((UMTS.UMTS_NAS_DOMAIN_ENUM)NasDomain,
                                                                       (UMTS.UMTS_CALL_MARK_ENUM)CallMark);
                        DLSLogging.Trace(new object[] { "CallState = " + pCallState.ToString() });
                        DLSLogging.Trace(new object[] { DLSLogging.DLSFilter.DLS_FUNC, "eAirAccessAPI.UTRAN.GetCallType" });
                        pCallType = (CallState.WCDMA_CALL_TYPE_ENUM)pAA.UTRAN.GetCallType();
                        DLSLogging.Trace(new object[] { "CallType = " + pCallType.ToString() });
                    }

                    // A separate if rather than else if; since the control application is a single
                    // value, at most one branch runs per query.
                    if (((AAHSWrapper)pWCDMAcall).m_ControlApp == AAHSWrapper.AAHSControlApplicationEnum.AAHS) //If the instrument is in DevAAHS mode
                    {
                        //This is the old WCDMA Calls Interface
                        AirAccessHSLib.AirAccessHSAPIClass pAAHS = (AirAccessHSLib.AirAccessHSAPIClass)((AAHSWrapper)pWCDMAcall).AAHS;
                        DLSLogging.Trace(new object[] { DLSLogging.DLSFilter.DLS_FUNC, "AirAccessHSLib.AirAccessHSAPIClass.GetCallStateSpecified" });
                        pCallState = (CallState.WCDMA_CALL_STATE_ENUM)pAAHS.GetCallStateSpecified((UMTS.UMTS_NAS_DOMAIN_ENUM)NasDomain,
                                                                    (UMTS.UMTS_CALL_MARK_ENUM)CallMark);
                        DLSLogging.Trace(new object[] { DLSLogging.DLSFilter.DLS_FUNC, "AirAccessHSLib.AirAccessHSAPIClass.GetCallType" });
                        pCallType = (CallState.WCDMA_CALL_TYPE_ENUM)pAAHS.GetCallType();
                    }

                    // Only CONNECTED goes through the type mapping; DISCONNECTED marks both
                    // inactive, and any other state leaves all five flags false while still being
                    // reported as synced.
                    if (pCallState == CallState.WCDMA_CALL_STATE_ENUM.CONNECTED)
                    {
                        switch (pCallType)
                        {
                            case CallState.WCDMA_CALL_TYPE_ENUM.VOICE_AND_DATA_CALLS_ACTIVE:
                            case CallState.WCDMA_CALL_TYPE_ENUM.VOICE_AND_DATA_CALLS_PLUS_CS_SUPPLEMENTARY_CALL_ACTIVE:
                            case CallState.WCDMA_CALL_TYPE_ENUM.VOICE_AND_DATA_CALLS_PLUS_PS_SUPPLEMENTARY_CALL_ACTIVE:
                                
                                VoiceCallActive = true;
                                DataCallActive = true;
                                break;
                            // Voice active with data idle also sets DataCallActive, so callers
                            // must read DataCallIdle to tell an idle data call from a live one.
                            case CallState.WCDMA_CALL_TYPE_ENUM.VOICE_CALL_ACTIVE_PLUS_DATA_CALL_IDLE:
                                VoiceCallActive = true;
                                DataCallActive = true;
                                DataCallIdle = true;
                                break;
                            case CallState.WCDMA_CALL_TYPE_ENUM.VOICE_CALL_ACTIVE:
                            case CallState.WCDMA_CALL_TYPE_ENUM.EMERGENCY_CALL_ACTIVE:
                            case CallState.WCDMA_CALL_TYPE_ENUM.VOICE_CALL_PLUS_CS_SUPPLEMENTARY_CALL_ACTIVE:
                            case CallState.WCDMA_CALL_TYPE_ENUM.VOICE_CALL_PLUS_PS_SUPPLEMENTARY_CALL_ACTIVE:
                                VoiceCallActive = true;
                                DataCallInactive = true;
                                break;
                            // RMC and supplementary-only call types are reported as neither a
                            // voice nor a data call, the same as having no calls at all.
                            case CallState.WCDMA_CALL_TYPE_ENUM.NO_ACTIVE_OR_IDLE_CALLS:
                            case CallState.WCDMA_CALL_TYPE_ENUM.RMC_CS_CALL_ACTIVE:
                            case CallState.WCDMA_CALL_TYPE_ENUM.RMC_PS_CALL_ACTIVE:
                            case CallState.WCDMA_CALL_TYPE_ENUM.CS_SUPPLEMENTARY_CALL_ACTIVE:
                            case CallState.WCDMA_CALL_TYPE_ENUM.PS_SUPPLEMENTARY_CALL_ACTIVE:
                                VoiceCallInactive = true;
                                DataCallInactive = true;
                                break;
                            // Data-only types set DataCallActive with VoiceCallInactive; for
                            // example DATA_CALL_ACTIVE yields active data, inactive voice, no idle
                            // flag.
                            case CallState.WCDMA_CALL_TYPE_ENUM.DATA_CALL_ACTIVE:
                            case CallState.WCDMA_CALL_TYPE_ENUM.DATA_CALL_PLUS_PS_SUPPLEMENTARY_CALL_ACTIVE:
                            case CallState.WCDMA_CALL_TYPE_ENUM.DATA_CALL_PLUS_CS_SUPPLEMENTARY_CALL_ACTIVE:
                            case CallState.WCDMA_CALL_TYPE_ENUM.DATA_CALL_WITH_RRC_ACTIVE_AND_SM_INACTIVE:
                                DataCallActive = true;
                                VoiceCallInactive = true;
                                break;
                            // Same as the data-only case plus DataCallIdle, so both DataCallActive
                            // and DataCallIdle read true for an idle data call.
                            case CallState.WCDMA_CALL_TYPE_ENUM.DATA_CALL_IDLE:
                                DataCallActive = true;
                                VoiceCallInactive = true;
                                DataCallIdle = true;
                                break;
                            
                            // An unrecognised call type aborts the query before Synced is set, so
                            // none of the stored flags change.
                            default:
                                throw new System.Exception(string.Format("Invalid WCDMA call type detected: {0}", pCallType.ToString()));
                        }
                    }
                    else if (pCallState == CallState.WCDMA_CALL_STATE_ENUM.DISCONNECTED)
                    {
                        VoiceCallInactive = true;
                        DataCallInactive = true;
                    }
                    // Set last inside the try, so Synced is true only when every instrument call
                    // and the mapping completed.
                    Synced = true;
                    
                
                }
                catch (System.Exception e)
                {
                    // Every exception raised in the read, including the GSM-only and unknown-type
                    // ones, leaves Query as a DLSError carrying the original as its inner
                    // exception; Query does not return DLS_ERROR in those cases.
                    throw new DLSError("Error occurred during WCDMA CallState Query", e);
                }
            }

            // Commits the locals together so the stored flags, state and type always come from the
            // same read; the trace records the new values.
            if (Synced)
            {
                Result = DLSResultEnum.DLS_SUCCESS;

                m_VoiceCallActive = VoiceCallActive;
                m_DataCallActive = DataCallActive;
                m_VoiceCallInactive = VoiceCallInactive;
                m_DataCallInactive = DataCallInactive;
                m_DataCallIdle = DataCallIdle;
                m_CallState = pCallState;
                m_CallType = pCallType;
                //Print to the log     
                DLSLogging.Trace(new object[] { DLSLogging.DLSFilter.DLS_DBG, "Updating WCDMA State Variables" ,
                                                                                      m_VoiceCallActive,
                                                                                      m_DataCallActive,
                                                                                      m_VoiceCallInactive,
                                                                                      m_DataCallInactive,
                                                                                      m_DataCallIdle,
                                                                                      m_CallState,
                                                                                      m_CallType});

            }
            


            return Result;
        }

    }


}
