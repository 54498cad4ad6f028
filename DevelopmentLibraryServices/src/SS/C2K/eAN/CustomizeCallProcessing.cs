/*
 * Holds the call-processing settings for one eAN and sends them to the network emulator on Commit.
 * The three public properties share one dirty flag. InitializeVars sets that flag, so a Commit
 * after construction reaches the instrument unless the flag is cleared first. Commit clears the
 * flag and then branches on the mode: in Default_Mode it asks the emulator to use built-in
 * processing; otherwise it sends the chosen event and response. Both branches pick the instrument
 * object by platform type and address the eAN as eANIndex + 1. The three-argument Commit assigns
 * all properties and then runs the same Commit.
 */
#region General references
using System;
using System.Windows.Forms;
using Miroria.AirAccessLib30;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
#endregion
#region Internal references
using DevelopmentLibraryServices.Instruments;
#endregion

namespace DevelopmentLibraryServices.SS.C2K.eAN
{
#pragma warning disable 1591 // Warning for missing XML comments

    /// <summary>
    /// CustomizeCallProcessing
    /// </summary>
    [Serializable]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class CustomizeCallProcessing : BaseConfigurationStep
    {
        /// <summary>
        /// CallProcessingModeEnum
        /// </summary>
        public enum CallProcessingModeEnum
        {
            /// <summary>
            /// Default_Mode
            /// </summary>
            Default_Mode = 0,
            /// <summary>
            /// Customized_Mode
            /// </summary>
            Customized_Mode = 1
        }
        /// <summary>
        /// DOCallProcessingEventEnum
        /// </summary>
        public enum DOCallProcessingEventEnum
        {
            /// <summary>
            /// DOCallProcessingEvent_OnConnectionRequest
            /// </summary>
            DOCallProcessingEvent_OnConnectionRequest,
            /// <summary>
            /// DOCallProcessingEvent_OnATAcquired
            /// </summary>
            DOCallProcessingEvent_OnATAcquired,
            /// <summary>
            /// DOCallProcessingEvent_OnActiveSetUpdated
            /// </summary>
            DOCallProcessingEvent_OnActiveSetUpdated,
            /// <summary>
            /// DOCallProcessingEvent_OnReservationOnRequest
            /// </summary>
            DOCallProcessingEvent_OnReservationOnRequest,
            /// <summary>
            /// DOCallProcessingEvent_OnTrafficChannelComplete
            /// </summary>
            DOCallProcessingEvent_OnTrafficChannelComplete,
            /// <summary>
            /// DOCallProcessingEvent_OnUatiRequestWithOldUati
            /// </summary>
            DOCallProcessingEvent_OnUatiRequestWithOldUati,
            /// <summary>
            /// DOCallProcessingEvent_OnPriorSessionRequest
            /// </summary>
            DOCallProcessingEvent_OnPriorSessionRequest
        }
        /// <summary>
        /// CustomResponseEnum
        /// </summary>
        public enum CustomResponseEnum
        {
            /// <summary>
            /// CustomResponse_CustomMessage
            /// </summary>
            CustomResponse_CustomMessage = 0,
            /// <summary>
            /// CustomResponse_Layer2AckOnly
            /// </summary>
            CustomResponse_Layer2AckOnly = 1,
            /// <summary>
            /// CustomResponse_SkipNegotiationPhase
            /// </summary>
            CustomResponse_SkipNegotiationPhase = 2,
            /// <summary>
            /// CustomResponse_None
            /// </summary>
            CustomResponse_None = 3,
            /// <summary>
            /// CustomResponse_TrafficChannelAssignment
            /// </summary>
            CustomResponse_TrafficChannelAssignment = 4,
            /// <summary>
            /// CustomResponse_ConnectionDenyInSessionOpen
            /// </summary>
            CustomResponse_ConnectionDenyInSessionOpen = 5,
            /// <summary>
            /// CustomResponse_SendUHDM
            /// </summary>
            CustomResponse_SendUHDM = 6,
            /// <summary>
            /// CustomResponse_TakeNoAction
            /// </summary>
            CustomResponse_TakeNoAction = 7,
            /// <summary>
            /// CustomResponse_AlwaysSendECAM
            /// </summary>
            CustomResponse_AlwaysSendECAM = 8,
            /// <summary>
            /// CustomResponse_RejectPriorSession
            /// </summary>
            CustomResponse_RejectPriorSession = 9,
            /// <summary>
            /// CustomResponse_SendSessionClose
            /// </summary>
            CustomResponse_SendSessionClose = 10,
        }
        /// <summary>
        /// In Default_Mode, Commit ignores the stored event and response and only restores built-in
        /// processing.
        /// </summary>
        private CallProcessingModeEnum m_Mode;
        /// <summary>
        /// One flag covers all three settings. Setting Mode, CallProcessingEvent or CustomResponse
        /// marks it, even to the current value, and Commit sends nothing while it is false.
        /// </summary>
        private bool m_Mode_IsDirty;
        /// <summary>
        /// Event sent in Customized_Mode. It is cast by number, so its member order (0 to 6) must
        /// line up with AADOCallProcessingEventEnum.
        /// </summary>
        private DOCallProcessingEventEnum m_DOCPEvent;
        /// <summary>
        /// Response paired with the event. It is cast by its explicit number into
        /// AACustomResponseEnum; for example, CustomResponse_None goes across as 3.
        /// </summary>
        private CustomResponseEnum m_CustomResponse;
        /// <summary>
        /// Mode
        /// </summary>
        public CallProcessingModeEnum Mode
        {
            get
            {
                return m_Mode;
            }
            set
            {
                m_Mode = value;
                // Marks the shared flag, so the next Commit resends the whole configuration, not
                // only the mode.
                m_Mode_IsDirty = true;
            }
        }
        /// <summary>
        /// CallProcessingEvent
        /// </summary>
        public DOCallProcessingEventEnum CallProcessingEvent
        {
            get
            {
                return m_DOCPEvent;
            }
            set
            {
                m_DOCPEvent = value;
                // Shares the mode flag, so changing only the event still causes a full send on
                // Commit.
                m_Mode_IsDirty = true;
            }
        }
        /// <summary>
        /// CustomResponse
        /// </summary>
        public CustomResponseEnum CustomResponse
        {
            get
            {
                return m_CustomResponse;
            }
            set
            {
                m_CustomResponse = value;
                // Same shared flag as Mode and CallProcessingEvent.
                m_Mode_IsDirty = true;
            }
        }

    #region References for code sharing

        /// <summary>
        /// Reference for code sharing
        /// </summary>
        [NonSerialized]
        private eAN eANRef = null;

    #endregion
    /// <summary>
    /// Initiatializes all the calls belonging to this class
    /// </summary>
        protected override void InitializeVars()
        {
            // Defaults are built-in processing, event OnActiveSetUpdated (value 2) and response
            // None (value 3).
            m_Mode = CallProcessingModeEnum.Default_Mode;
            m_DOCPEvent = DOCallProcessingEventEnum.DOCallProcessingEvent_OnActiveSetUpdated;
            m_CustomResponse = CustomResponseEnum.CustomResponse_None;
            // Marks everything dirty so the next Commit sends these defaults.
            SetDirtyBits(true);
        }
        /// <summary>
        /// Lets code in the same assembly mark or clear pending changes. Passing false makes the
        /// next Commit skip the instrument and still return DLS_SUCCESS.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_Mode_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// Instantiate
        /// </summary>
        /// <param name="instance">eAN</param>
        public CustomizeCallProcessing(eAN instance)
        {
            // Marked [NonSerialized], so it is null after deserialization. Commit reads the eAN
            // index and the platform through it.
            eANRef = instance;
            // Starts from the defaults with the dirty flag set.
            InitializeVars();
        }
        /// <summary>
        /// Commits current operations.
        /// </summary>
        /// <remarks>Return values include DLS_SUCCESS or DLS_ERROR. If DLS.SyncMode=SyncCommit then this function will block until a SYNC_RESULTS_READY event is received, otherwise it will return without any blocking</remarks>
        public override DLSResultEnum Commit()
        {
            #region Initialize the return type for this function
            // Never actually returned, because the catch rethrows. Commit therefore returns
            // DLS_SUCCESS or throws.
            DLSResultEnum returnResult = DLSResultEnum.DLS_ERROR;
            #endregion

            #region Invoke Try-Catch block here
            try
            {
                #region check for dirty bits for updating the instrument
                // When nothing has changed since the last Commit, no instrument call is made and
                // DLS_SUCCESS is returned.
                if (m_Mode_IsDirty)
                {
                    #region Reset the status flags
                    // Cleared before the instrument call. If that call throws, a later Commit
                    // sends nothing until a property is set again.
                    m_Mode_IsDirty = false;
                    #endregion

                    // In Default_Mode the stored event and response are kept but not sent;
                    // switching back to Customized_Mode sends them again.
                    if (m_Mode == DevelopmentLibraryServices.SS.C2K.eAN.CustomizeCallProcessing.CallProcessingModeEnum.Default_Mode)
                    {   
                        #region Revert back to Default mode 
                        // The instrument's eAN collection is addressed with eANIndex + 1, so
                        // eANIndex 0 targets eAN[1]. The trace shows the same number.
                        DLSMain.InstrumentAPITrace("eAA.eAN[" + (eANRef.eANIndex + 1).ToString() + "].UseDefaultCallProcessing");
                        // Handle Q-Series platform
                        if (DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES == eANRef.C2KRef.DLSRef.m_PlatformType)
                        {
                            // On Q-Series, the SR3452 handle is cast to IAirAccessAPI and its AN
                            // collection is indexed. Other platforms take m_eAAObj from the E2010
                            // instrument entry and go through CDMA.eAN.
                            Object _QSeriesInstrumentRef = eANRef.C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                            ((IAN)((IANCollection)((IAirAccessAPI)_QSeriesInstrumentRef).AN)[eANRef.eANIndex + 1]).UseDefaultCallProcessing();
                        }
                        else
                        {
                            //v5.0.0 +- Access the AirAccessAPI object directly
                            eAirAccess.API.eAirAccessAPI objeAA = ((CeAirAccess)eANRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                             ((IAN)objeAA.CDMA.eAN[eANRef.eANIndex + 1]).UseDefaultCallProcessing();
                        }
                        
                        #endregion
                    }
                    else 
                    {
                        
                        #region Add validation bits here for final sanity - checking
                        // The instrument method takes each argument as a one-element array by ref,
                        // so one event with one response is configured per Commit.
                        AADOCallProcessingEventEnum[] objDOCPEvent = new AADOCallProcessingEventEnum[1];
                        AACustomResponseEnum[] objCustomResponse = new AACustomResponseEnum[1];
                        CDMAMessage[] objDOCPMsg = new CDMAMessage[1];
                        int[] newDelayTime = new int[1];
                        AARepetitionEnum[] objRepetition = new AARepetitionEnum[1];

                        // Numeric cast: OnActiveSetUpdated (2) becomes the AA event whose value is
                        // 2.
                        objDOCPEvent[0] = (AADOCallProcessingEventEnum)m_DOCPEvent;

                        objCustomResponse[0] = (AACustomResponseEnum)m_CustomResponse;

                        // Zero delay before the response.
                        newDelayTime[0] = 0;

                        // Repetition is fixed at cyclic; no property exposes it.
                        objRepetition[0] = AARepetitionEnum.aaRepetition_Cyclic;

                        // The message slot is passed as null, so no message goes with the
                        // response.
                        objDOCPMsg[0] = null;
                        #endregion
                        
                        #region Customize Call Processing
                        // The trace records the event and response values about to be sent.
                        DLSMain.InstrumentAPITrace("eAA.CDMA.eAN[" + (eANRef.eANIndex + 1).ToString() + "].CustomizeCallProcessing", new object[] { m_DOCPEvent, m_CustomResponse });

                        // Handle Q-Series platform
                        if (DLSMain.SupportedPlatforms.PLATFORM_8100_QSERIES == eANRef.C2KRef.DLSRef.m_PlatformType)
                        {
                            // Same platform split as the default branch. The arrays go by ref, but
                            // their contents are not read after the call.
                            Object _QSeriesInstrumentRef = eANRef.C2KRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                            ((IAN)((IANCollection)((IAirAccessAPI)_QSeriesInstrumentRef).AN)[eANRef.eANIndex + 1]).CustomizeCallProcessing(ref objDOCPEvent, ref objCustomResponse, ref objDOCPMsg, ref newDelayTime, ref objRepetition);
                        }
                        else
                        {
                            //v5.0.0 +- Access the AirAccessAPI object directly
                            eAirAccess.API.eAirAccessAPI objeAA = ((CeAirAccess)eANRef.C2KRef.DLSRef.SelectedPlaform.Instruments[DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                            ((IAN)objeAA.CDMA.eAN[eANRef.eANIndex + 1]).CustomizeCallProcessing(ref objDOCPEvent, ref objCustomResponse, ref objDOCPMsg, ref newDelayTime, ref objRepetition);
                        }
                        #endregion
                    }
                }
                #endregion
                // Reached both after a send and when nothing was dirty.
                returnResult = DLSResultEnum.DLS_SUCCESS;
            }
            #region Exception Handling
            catch (Exception _objException)
            {
                // Any failure reaches the caller as a plain Exception holding only the original
                // message text.
                throw new Exception(_objException.Message);  //Forward DLS exception to caller
            }
            #endregion
            #endregion
            return returnResult;
        }
        /// <summary>
        /// Customizes the Call Processing sequence (Buils-in and/or Custom) that will be used by the emulator to handle incoming call requests. 
        /// </summary>
        /// <param name="Mode">Whether this call will use a default (built-in) Call Processing Script, or a custom one (customized or completely user-defined) (Range: Default_Mode/Customized_Mode) (Default: Default_Mode)</param>
        /// <param name="CallProcessingEvent">Specifies the DO Call Processing event (Range: DOCallProcessingEventEnum values) (Default: DOCallProcessingEvent_OnActiveSetUpdated)</param>
        /// <param name="CustomResponse">Specifies the custom behavior (Range: CustomResponseEnum values) (Default: CustomResponse_None)</param>
        public DLSResultEnum Commit(CallProcessingModeEnum Mode, CustomizeCallProcessing.DOCallProcessingEventEnum CallProcessingEvent, CustomResponseEnum CustomResponse)
        {
            // Each setter marks the dirty flag, so this overload always makes the instrument call.
            // The order of the three assignments does not matter.
            this.Mode = Mode;
            this.CustomResponse = CustomResponse;
            this.CallProcessingEvent = CallProcessingEvent;
            return Commit();
        }
    }
    #region ConfigureCallProcessing
    /// <summary>
    /// ConfigureCallProcessing
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    [Browsable(true)]
    [EditorBrowsable(EditorBrowsableState.Always)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class ConfigureCallProcessing : CustomizeCallProcessing
    {
        /// <summary>
        /// Instantiate
        /// </summary>
        /// <param name="instance">eAN</param>
        public ConfigureCallProcessing(eAN instance) : base(instance)
        {
        }
    }
    #endregion
#pragma warning restore 1591 // Restore warning for missing XML comments
}
