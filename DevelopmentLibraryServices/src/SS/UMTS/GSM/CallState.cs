/*
 * Reads the current GSM call from the GERAN network emulator and reduces it to none, voice or
 * data. Query clears Synced, returns DLS_ERROR at once when a sync timeout is set, reports no call
 * in validation mode, and otherwise asks the emulator. The flag properties and Error then read the
 * stored result, so Error stays true until a Query succeeds.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.GSM
{
    /// <summary>
    /// DLS UMTS Query API for retrieving the state of the current GSM call from the GERAN NE.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Browsable(false)]
    public class CallState : BaseQueryStep
    {
        public enum GSM_CALL_STATE_ENUM
        {
            NO_ACTIVE_CALLS,
            VOICE_CALL_ACTIVE,
            DATA_CALL_ACTIVE,
        }

        [NonSerialized]
        internal GSM GSMRef;

        private GSM_CALL_STATE_ENUM m_GSMCallState;

        public CallState(GSM instance)
        {
            GSMRef = instance;
            InitializeVars();
        }

        protected override void InitializeVars()
        {
            Synced = false;
            m_SyncTimeOut = 0;
            // The state starts as no active calls, and the step stays unsynced until Query runs.
            m_GSMCallState = GSM_CALL_STATE_ENUM.NO_ACTIVE_CALLS;
        }

        public GSM_CALL_STATE_ENUM GSMCallState { get { return m_GSMCallState; } }

        public bool VoiceCallActive { get { return m_GSMCallState == GSM_CALL_STATE_ENUM.VOICE_CALL_ACTIVE; } }

        public bool DataCallActive { get { return m_GSMCallState == GSM_CALL_STATE_ENUM.DATA_CALL_ACTIVE; } }

        /// <summary>
        /// True both when there is no call and during a data call, so it is not the same as
        /// NO_ACTIVE_CALLS.
        /// </summary>
        public bool VoiceCallInactive { get { return !VoiceCallActive; } }

        public bool DataCallInactive { get { return !DataCallActive; } }

        public override bool Error { get { return !Synced; } }

        public override DLSResultEnum Query()
        {
            // Cleared first so that any early return or exception leaves Error true.
            Synced = false;
            if (m_SyncTimeOut != 0)
                return DLSResultEnum.DLS_ERROR;
            if (GSMRef.UMTSRef.DLSRef.m_ControlMode == DLSMain.DLSControlModeEnum.VALIDATION_MODE)
            {
                m_GSMCallState = GSM_CALL_STATE_ENUM.NO_ACTIVE_CALLS;
                Synced = true;
                return DLSResultEnum.DLS_SUCCESS;
            }
            try
            {
                // In WCDMA-only RAN state the query is refused, and the catch below wraps this
                // error like any other.
                if (GSMRef.UMTSRef.GetUMTSRANState() == UMTS.UMTS_RAN_STATE_ENUM.AAHS_WCDMA_ENABLED)
                    throw new DLSError("Unable to retrieve GSM call state when in WCDMA only mode!");
                AAHSWrapper aahsHnd = (AAHSWrapper)GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                GERANNEAPI GeranneAPIObj = (GERANNEAPI)aahsHnd.GERANNE;
                DLSLogging.Trace(DLSLogging.DLSFilter.DLS_FUNC, "AirAccessHSLib.GERANNEAPI.GetCallState");
                GERAN_CALL_STATE_ENUM l_CallState = GeranneAPIObj.GetCallState();
                // CS connected maps to a voice call, PS connected to a data call, and every other
                // GERAN state to no active calls.
                if (l_CallState == GERAN_CALL_STATE_ENUM.GERAN_CALL_STATE_CS_CONNECTED)
                    m_GSMCallState = GSM_CALL_STATE_ENUM.VOICE_CALL_ACTIVE;
                else if (l_CallState == GERAN_CALL_STATE_ENUM.GERAN_CALL_STATE_PS_CONNECTED)
                    m_GSMCallState = GSM_CALL_STATE_ENUM.DATA_CALL_ACTIVE;
                else
                    m_GSMCallState = GSM_CALL_STATE_ENUM.NO_ACTIVE_CALLS;
                Synced = true;
            }
            catch (Exception ex)
            {
                throw new DLSError("Error occurred during GSM CallState Query", ex);
            }
            return DLSResultEnum.DLS_SUCCESS;
        }
    }
}
