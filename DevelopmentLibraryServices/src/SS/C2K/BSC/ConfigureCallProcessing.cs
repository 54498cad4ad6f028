/*
 * Holds the call-processing settings for one BSC and sends them to a network-emulator instrument
 * when Commit runs. Property setters store each value and raise a dirty flag. Commit acts only
 * when the mode flag is raised. It then either tells the instrument's BSC to use default call
 * processing, or builds one CDMA message from the message, protocol and logical-channel choices,
 * fills it from the record-type, record and field arrays, and passes it with the chosen event and
 * response to CustomizeCallProcessing. One platform type takes the same steps through a separate
 * instrument object, and the Commit overloads with arguments assign the properties before running
 * the plain Commit.
 */
using System;

using DevelopmentLibraryServices;

namespace DevelopmentLibraryServices.SS.C2K.BSC
{
    [Serializable]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    [System.ComponentModel.Browsable(true)] //make it visible for Client App. 
    public class ConfigureCallProcessing:BaseConfigurationStep
    {
        #region Constructor

        /// <summary>
        /// The owning BSC is stored before InitializeVars runs. Commit reaches the instrument, the
        /// platform type and the BSC index through it, so a null instance makes Commit throw
        /// NullReferenceException.
        /// </summary>
        public ConfigureCallProcessing(BSC instance)
        {
            this.BSCRef = instance;
            InitializeVars();
        }
        /// <summary>
        /// Because this field is NonSerialized, a deserialized copy has it null until something
        /// assigns it again. Commit and SetCallProcessingAccessWrapper both dereference it.
        /// </summary>
        [NonSerialized]
        private BSC BSCRef = null;
        #endregion

        #region Enum
        /// <summary>
        /// Commit only compares against Default_Mode; any other value takes the customized path.
        /// </summary>
        public enum CallProcessing
        {
            Default_Mode = 0,
            Customized_Mode = 1
        }

        /// <summary>
        /// These members have no explicit values, so each one's value is its position, starting at
        /// 0. Commit casts them by value to AACallProcessingEventEnum, so inserting or reordering
        /// members changes which instrument event a cast selects. For example,
        /// CallProcessingEvent_On_dschHandshakeCompletion is 2, the default set in InitializeVars.
        /// </summary>
        public enum CallProcessingEventEnum
        {
            CallProcessingEvent_OnOrigination,
            CallProcessingEvent_OnPageResponse,
            CallProcessingEvent_On_dschHandshakeCompletion,
            CallProcessingEvent_OnEnteringServiceNegotiation,
            CallProcessingEvent_OnServiceRequest,
            CallProcessingEvent_OnCompletingServiceNegotiation,
            CallProcessingEvent_OnAlerting,
            CallProcessingEvent_OnEnteringConversation,
            CallProcessingEvent_OnSupplementalChannelRequest,
            CallProcessingEvent_OnInitialSupplementalChannelAllocation
        }


        /// <summary>
        /// Commit casts these to AACustomResponseEnum by position value. CustomResponse_None is 3,
        /// the default.
        /// </summary>
        public enum CustomResponseEnum
        {
            CustomResponse_CustomMessage,
            CustomResponse_Layer2AckOnly,
            CustomResponse_SkipNegotiationPhase,
            CustomResponse_None,
            CustomResponse_TrafficChannelAssignment,
            CustomResponse_ConnectionDenyInSessionOpen,
            CustomResponse_SendUHDM,
            CustomResponse_TakeNoAction,
            CustomResponse_AlwaysSendECAM,
            CustomResponse_RejectPriorSession,
            CustomResponse_SendSessionClose
        }

        /// <summary>
        /// Commit casts these by position value to AACDMAMessageEnum when it creates the message,
        /// so the member order decides which message type is built. CDMAMessage_Registration, the
        /// default, is 0.
        /// </summary>
        public enum CDMAMessageEnum
        {
            CDMAMessage_Registration,
            CDMAMessage_Order,
            CDMAMessage_DataBurst,
            CDMAMessage_Origination,
            CDMAMessage_PageResponse,
            CDMAMessage_AuthenticationChallengeResponse,
            CDMAMessage_StatusResponse,
            CDMAMessage_TMSIAssignmentCompletion,
            CDMAMessage_PACACancel,
            CDMAMessage_ExtStatusResponse,
            CDMAMessage_SyncChannel,
            CDMAMessage_SystemParameters,
            CDMAMessage_AccessParameters,
            CDMAMessage_CDMAChannelList,
            CDMAMessage_NeighborList,
            CDMAMessage_ChannelAssignment,
            CDMAMessage_AuthenticationChallenge,
            CDMAMessage_SSDUpdate,
            CDMAMessage_FeatureNotification,
            CDMAMessage_ExtSystemParameters,
            CDMAMessage_ExtNeighborList,
            CDMAMessage_StatusRequest,
            CDMAMessage_ServiceRedirection,
            CDMAMessage_GeneralPage,
            CDMAMessage_GlobalServiceRedirection,
            CDMAMessage_TMSIAssignment,
            CDMAMessage_PACA,
            CDMAMessage_ExtChannelAssignment,
            CDMAMessage_GenNeighborList,
            CDMAMessage_UserZoneID,
            CDMAMessage_PrivateNeighborList,
            CDMAMessage_ServiceRelease,
            CDMAMessage_ExtGlobalServiceRedirection,
            CDMAMessage_ExtCDMAChannelList,
            CDMAMessage_UserZoneReject,
            CDMAMessage_AlertWithInformation,
            CDMAMessage_InTrafficSystemParameters,
            CDMAMessage_NeighborListUpdate,
            CDMAMessage_SendBurstDTMF,
            CDMAMessage_PowerControlParameters,
            CDMAMessage_RetrieveParameters,
            CDMAMessage_SetParameters,
            CDMAMessage_FlashWithInformation,
            CDMAMessage_MobileStationRegistered,
            CDMAMessage_ExtHandoffDirection,
            CDMAMessage_ServiceRequest,
            CDMAMessage_ServiceResponse,
            CDMAMessage_ServiceConnect,
            CDMAMessage_SupplementalChannelAssignment,
            CDMAMessage_PowerControl,
            CDMAMessage_ExtNeighborListUpdate,
            CDMAMessage_CandidateFrequencySearchRequest,
            CDMAMessage_CandidateFrequencySearchControl,
            CDMAMessage_PowerUpFunction,
            CDMAMessage_PowerUpFunctionCompletion,
            CDMAMessage_GenHandoffDirection,
            CDMAMessage_ResourceAllocation,
            CDMAMessage_ExtRelease,
            CDMAMessage_UnivHandoffDirection,
            CDMAMessage_ExtSupplementalChannelAssignment,
            CDMAMessage_MobileAssistedBurstOperationParameters,
            CDMAMessage_UserZoneUpdate,
            CDMAMessage_PilotStrengthMeasurement,
            CDMAMessage_PowerMeasurementReport,
            CDMAMessage_Status,
            CDMAMessage_OriginationContinuation,
            CDMAMessage_HandoffCompletion,
            CDMAMessage_ParametersResponse,
            CDMAMessage_ServiceConnectCompletion,
            CDMAMessage_ServiceOptionControl,
            CDMAMessage_SupplementalChannelRequest,
            CDMAMessage_CandidateFrequencySearchResponse,
            CDMAMessage_CandidateFrequencySearchReport,
            CDMAMessage_PeriodicPilotStrengthMeasurement,
            CDMAMessage_OuterLoopReport,
            CDMAMessage_ResourceRequest,
            CDMAMessage_ExtReleaseResponse,
            CDMAMessage_ResourceReleaseRequest,
            CDMAMessage_UserZoneUpdateRequest,
            CDMAMessage_ConfigurationRequest,
            CDMAMessage_DownloadRequest,
            CDMAMessage_MSKeyRequest,
            CDMAMessage_KeyGenerationRequest,
            CDMAMessage_ReAuthenticateRequest,
            CDMAMessage_CommitRequest,
            CDMAMessage_ProtocolCapabilityRequest,
            CDMAMessage_SSPRConfigurationRequest,
            CDMAMessage_SSPRDownloadRequest,
            CDMAMessage_ValidationRequest,
            CDMAMessage_OTAPARequest,
            CDMAMessage_ConfigurationResponse,
            CDMAMessage_DownloadResponse,
            CDMAMessage_MSKeyResponse,
            CDMAMessage_KeyGenerationResponse,
            CDMAMessage_ReAuthenticateResponse,
            CDMAMessage_CommitResponse,
            CDMAMessage_ProtocolCapabilityResponse,
            CDMAMessage_SSPRConfigurationResponse,
            CDMAMessage_SSPRDownloadResponse,
            CDMAMessage_ValidationResponse,
            CDMAMessage_OTAPAResponse,
            CDMAMessage_SMSPointToPoint,
            CDMAMessage_SMSAcknowledgement,
            CDMAMessage_SMSBroadcast,
            CDMAMessage_AgentSolicitation,
            CDMAMessage_AgentAdvertisement,
            CDMAMessage_RegistrationRequest,
            CDMAMessage_RegistrationResponse,
            CDMAMessage_PositionDeterminationData,
            CDMAMessage_ConnectionDeny,
            CDMAMessage_MEIDUnivHandoffDirection,
            CDMAMessage_MEIDExtChannelAssignment,
            CDMAMessage_ExtProtocolCapabilityResponse,
            CDMAMessage_ACAck,
            CDMAMessage_ANKeyComplete,
            CDMAMessage_ApplicationData,
            CDMAMessage_ATKeyComplete,
            CDMAMessage_AttributeOverride,
            CDMAMessage_AttributeOverrideResponse,
            CDMAMessage_AttributeUpdateAccept,
            CDMAMessage_AttributeUpdateReject,
            CDMAMessage_AttributeUpdateRequest,
            CDMAMessage_BroadcastReverseRateLimit,
            CDMAMessage_ConfigurationComplete,
            CDMAMessage_ConfigurationStart,
            CDMAMessage_ConnectionClose,
            CDMAMessage_ConnectionFailureReport,
            CDMAMessage_ConnectionFailureReportAck,
            CDMAMessage_ConnectionRequest,
            CDMAMessage_DataOverSignaling,
            CDMAMessage_DataOverSignalingAck,
            CDMAMessage_DataReady,
            CDMAMessage_DataReadyAck,
            CDMAMessage_DeletePersonality,
            CDMAMessage_DeletePersonalityAck,
            CDMAMessage_FixedModeEnable,
            CDMAMessage_FixedModeXoff,
            CDMAMessage_FwdReservationAck,
            CDMAMessage_FwdReservationOff,
            CDMAMessage_FwdReservationOn,
            CDMAMessage_Grant,
            CDMAMessage_HardwareIDRequest,
            CDMAMessage_HardwareIDResponse,
            CDMAMessage_KeepAliveRequest,
            CDMAMessage_KeepAliveResponse,
            CDMAMessage_KeyRequest,
            CDMAMessage_KeyResponse,
            CDMAMessage_LocationAssignment,
            CDMAMessage_LocationComplete,
            CDMAMessage_LocationNotification,
            CDMAMessage_LocationRequest,
            CDMAMessage_LockConfiguration,
            CDMAMessage_LockConfigurationAck,
            CDMAMessage_Nak,
            CDMAMessage_Page,
            CDMAMessage_QuickConfig,
            CDMAMessage_Redirect,
            CDMAMessage_Request,
            CDMAMessage_Reset,
            CDMAMessage_ResetAck,
            CDMAMessage_ResetReport,
            CDMAMessage_ResetRxComplete,
            CDMAMessage_ResetRxIndication,
            CDMAMessage_ResetTxComplete,
            CDMAMessage_ResetTxIndication,
            CDMAMessage_ResetTxIndicationAck,
            CDMAMessage_ReservationAccept,
            CDMAMessage_ReservationOffRequest,
            CDMAMessage_ReservationOnRequest,
            CDMAMessage_ReservationReject,
            CDMAMessage_RevReservationOff,
            CDMAMessage_RevReservationOn,
            CDMAMessage_RouteUpdate,
            CDMAMessage_RouteUpdateRequest,
            CDMAMessage_RTCAck,
            CDMAMessage_SectorParameters,
            CDMAMessage_SessionClose,
            CDMAMessage_SoftConfigurationComplete,
            CDMAMessage_StorageBLOBAssignment,
            CDMAMessage_StorageBLOBComplete,
            CDMAMessage_StorageBLOBNotification,
            CDMAMessage_StorageBLOBRequest,
            CDMAMessage_Sync,
            CDMAMessage_TrafficChannelAssignment,
            CDMAMessage_TrafficChannelComplete,
            CDMAMessage_UATIAssignment,
            CDMAMessage_UATIComplete,
            CDMAMessage_UATIRequest,
            CDMAMessage_UnicastReverseRateLimit,
            CDMAMessage_UnLockConfiguration,
            CDMAMessage_UnLockConfigurationAck,
            CDMAMessage_XoffRequest,
            CDMAMessage_XoffResponse,
            CDMAMessage_XonRequest,
            CDMAMessage_XonResponse,
            CDMAMessage_FETAPParameterAssignment,
            CDMAMessage_FETAPStatsClearRequest,
            CDMAMessage_FETAPStatsGetRequest,
            CDMAMessage_FETAPParameterComplete,
            CDMAMessage_FETAPStatsClearResponse,
            CDMAMessage_FETAPStatsGetResponse,
            CDMAMessage_FTAPParameterAssignment,
            CDMAMessage_FTAPStatsClearRequest,
            CDMAMessage_FTAPStatsGetRequest,
            CDMAMessage_FTAPParameterComplete,
            CDMAMessage_FTAPStatsClearResponse,
            CDMAMessage_FTAPStatsGetResponse,
            CDMAMessage_RETAPParameterAssignment,
            CDMAMessage_RETAPStatsClearRequest,
            CDMAMessage_RETAPStatsGetRequest,
            CDMAMessage_RETAPParameterComplete,
            CDMAMessage_RETAPStatsClearResponse,
            CDMAMessage_RETAPStatsGetResponse,
            CDMAMessage_RTAPParameterAssignment,
            CDMAMessage_RTAPParameterComplete,
            CDMAMessage_RLPPacket,
            CDMAMessage_Flush,
            CDMAMessage_CarrierRequest,
            CDMAMessage_ReverseCDMAChannelDropped,
            CDMAMessage_ReverseCDMAChannelDroppedAck,
            CDMAMessage_MultiLinkNak,
            CDMAMessage_OtherRATNeighborList
        }

        /// <summary>
        /// Commit casts these by position value to _AALogicalChannelEnum. LogicalChannel_f_dsch,
        /// the default, is 1.
        /// </summary>
        public enum LogicalChannelEnum
        {
            LogicalChannel_f_csch,
            LogicalChannel_f_dsch,
            LogicalChannel_r_csch,
            LogicalChannel_r_dsch
        }

        /// <summary>
        /// Commit casts these by position value to _AAProtocolEnum. Protocol_IS_2000_Rev0, the
        /// default, is 0.
        /// </summary>
        public enum ProtocolEnum
        {
            Protocol_IS_2000_Rev0,
            Protocol_IS_95B,
            Protocol_TSB_74,
            Protocol_J_STD_008,
            Protocol_IS_683A,
            Protocol_IS_637A,
            Protocol_IS_801,
            Protocol_MobileIP,
            Protocol_IS_856

        }
        #endregion

        #region Private Members
        /// <summary>
        /// Commit sends anything only while this flag is true. Mode and the five enum setters raise
        /// it. The three array setters do not, so changing only an array leaves Commit with nothing
        /// to send.
        /// </summary>
        private bool m_Mode_IsDirty = false;

        private CallProcessing m_CP;
        private CallProcessingEventEnum m_DOCPEvent;
        private CustomResponseEnum m_CustomResponse;
        private CDMAMessageEnum m_CDMAMessageType;
        private ProtocolEnum m_ProtocolType;
        private LogicalChannelEnum m_LogicalChannelType;
        /// <summary>
        /// FieldSet entries that fill message fields, optionally at an index. Each entry is skipped
        /// at commit when its name is empty.
        /// </summary>
        private FieldSet[] m_FieldSets;
        private bool m_Fields_IsDirty;
        /// <summary>
        /// RecordSet entries that set how many times a named record occurs in the message.
        /// </summary>
        private RecordSet[] m_RecordSet;
        /// <summary>
        /// FieldSet entries applied before the records and fields. Only NumberOfField and
        /// NameOfField are read from them; IndexOfFeild is ignored.
        /// </summary>
        private FieldSet[] m_RecordTypeSets;
        private bool m_Records_IsDirty;
        private bool m_RecordTypes_IsDirty;       

        #endregion

        #region Public Properties
        /// <summary>
        /// The setter stores the caller's array reference itself, so later changes to its elements
        /// show up at the next customized commit. A null array makes the foreach in Commit throw
        /// NullReferenceException.
        /// </summary>
        public FieldSet[] FieldSets
        {
            get
            {
                return this.m_FieldSets;
            }
            set
            {
                this.m_FieldSets = value;   
                m_Fields_IsDirty = true;
            }
        }

        /// <summary>
        /// The setter stores the reference as given and raises only the record-type flag. Commit
        /// forces that flag true anyway when it builds a message.
        /// </summary>
        public FieldSet[] RecordTypeSets
        {
            get
            {
                return this.m_RecordTypeSets;
            }
            set
            {
                this.m_RecordTypeSets = value;
                m_RecordTypes_IsDirty = true;
            }
        }

        /// <summary>
        /// The setter stores the reference as given and raises only the records flag.
        /// </summary>
        public RecordSet[] RecordSets
        {
            get
            {
                return this.m_RecordSet;
            }
            set
            {
                this.m_RecordSet = value;
                m_Records_IsDirty = true;
            }
        }

        /// <summary>
        /// Unlike the enum setters below, this setter writes no trace line.
        /// </summary>
        public CallProcessing Mode
        {
            get
            {
                return this.m_CP;
            }
            set
            {
              this.m_CP = value;
              this.m_Mode_IsDirty = true;
            }
        }

        /// <summary>
        /// The setter raises the mode flag so the next Commit resends the configuration, and it
        /// writes the new value to the instrument trace.
        /// </summary>
        public CallProcessingEventEnum CallProcessingEvent
        {
            get
            {
                return this.m_DOCPEvent;
            }
            set
            {
                this.m_DOCPEvent = value;
                this.m_Mode_IsDirty = true;

                DLSMain.InstrumentAPITrace("ConfigureCallProcessing: Set CallProcessingEvent to " + this.m_DOCPEvent.ToString());
            }
        }

        public CustomResponseEnum CustomResponse
        {
            get
            {
                return this.m_CustomResponse;
            }
            set
            {
                this.m_CustomResponse = value;
                this.m_Mode_IsDirty = true;
                DLSMain.InstrumentAPITrace("ConfigureCallProcessing: Set CustomResponse to " + this.m_CustomResponse.ToString());
            }
        }

        public CDMAMessageEnum CDMAMessageType
        {
            get
            {
                return this.m_CDMAMessageType;
            }
            set
            {
                this.m_CDMAMessageType = value;
                this.m_Mode_IsDirty = true;
                DLSMain.InstrumentAPITrace("ConfigureCallProcessing: Set CDMAMessageType to " + this.m_CDMAMessageType.ToString());
            }
        }

        public LogicalChannelEnum LogicalChannelType
        {
            get
            {
                return this.m_LogicalChannelType;
            }
            set
            {
                this.m_LogicalChannelType = value;
                this.m_Mode_IsDirty = true;
                DLSMain.InstrumentAPITrace("ConfigureCallProcessing: Set LogicalChannelType to " + this.m_LogicalChannelType.ToString());
            }
        }

        public ProtocolEnum ProtocolType
        {
            get
            {
                return this.m_ProtocolType;
            }
            set
            {
                this.m_ProtocolType = value;
                this.m_Mode_IsDirty = true;
                DLSMain.InstrumentAPITrace("ConfigureCallProcessing: Set ProtocolType to " + this.m_ProtocolType.ToString());
            }
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Called from the constructor. It sets the defaults and gives each array one placeholder
        /// entry with an empty name. The arrays therefore start non-null, and the placeholders are
        /// skipped at commit, so nothing is written into the message until the caller supplies
        /// named entries.
        /// </summary>
        protected override void InitializeVars()
        {
            m_CP = CallProcessing.Default_Mode;
            m_DOCPEvent = CallProcessingEventEnum.CallProcessingEvent_On_dschHandshakeCompletion;
            m_CustomResponse = CustomResponseEnum.CustomResponse_None;
            m_CDMAMessageType = CDMAMessageEnum.CDMAMessage_Registration;
            m_ProtocolType = ProtocolEnum.Protocol_IS_2000_Rev0;
            m_LogicalChannelType = LogicalChannelEnum.LogicalChannel_f_dsch;

            m_FieldSets = new FieldSet[1];
            m_FieldSets[0] = new FieldSet(0, "", 0);

            m_RecordSet = new RecordSet[1];
            m_RecordSet[0] = new RecordSet(0, "");

            m_RecordTypeSets = new FieldSet[1];
            m_RecordTypeSets[0] = new FieldSet(0, "", 0);

            // Raising every flag makes the first Commit after construction send the configuration
            // even if no property was set.
            SetDirtyBits(true);
        }
        /// <summary>
        /// Sets all four dirty flags to the same state. Passing false makes Commit skip sending
        /// until a setter raises the mode flag again.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_Mode_IsDirty = DirtyBitState;
            m_Fields_IsDirty = DirtyBitState;
            m_Records_IsDirty = DirtyBitState;
            m_RecordTypes_IsDirty = DirtyBitState;
        }

        /// <summary>
        /// Returns DLS_SUCCESS whenever no exception escapes, including when nothing was sent
        /// because the mode flag was clear. Failures surface as exceptions rather than as
        /// DLS_ERROR.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            // DLS_ERROR is never returned: each path either reaches the success assignment or
            // leaves by an exception.
            DLSResultEnum res = DLSResultEnum.DLS_ERROR;
       
            // The chain BSC, C2K, DLS must be fully set, or this line throws before the try block
            // is entered.
            DLSMain dlsRef = this.BSCRef.C2KRef.DLSRef;
           
            try
            {                
                // The handle is fetched and checked for null on every commit, even when the mode
                // flag is clear. The plain Exception thrown for a null handle is not a
                // DLSException, so the catch below lets it pass unchanged to the caller.
                object inObj = dlsRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3452_NETWORK_EMULATOR);
                if (inObj == null)
                    throw new Exception("Could not get valid Instrument Handle ");

                // When the flag is false the method skips to the success result without contacting
                // the instrument.
                if (this.m_Mode_IsDirty)                
                {
                    // The flag is cleared before any instrument call. If a later call throws, the
                    // flag stays false, and a repeat Commit sends nothing until a setter raises it
                    // again.
                    this.m_Mode_IsDirty = false;
                    // For the PLATFORM_8100_BSERIES platform type, the same steps go through a
                    // separate instrument object. On that path the handle fetched above is used
                    // only for the null check.
                    if (dlsRef.m_PlatformType == DLSMain.SupportedPlatforms.PLATFORM_8100_BSERIES)
                        SetCallProcessingAccessWrapper();
                    else
                    {
                        Miroria.AirAccessLib30.AACallProcessingEventEnum[] AACPevent;
                        Miroria.AirAccessLib30.AACustomResponseEnum[] AACustomRspEvent;
                        Miroria.AirAccessLib30.CDMAMessage[] CdmaMsg;
                        int[] TempData;
                        Miroria.AirAccessLib30.AARepetitionEnum[] RepetitionEnum;

                        // Default mode sends only UseDefaultCallProcessing. The message, array and
                        // event settings are kept but not sent.
                        if (this.m_CP == CallProcessing.Default_Mode)
                        {
                            // The BSC is addressed one higher than BSCIndex in both the trace and
                            // the call; for example, BSCIndex 0 selects BSC[1].
                            DLSMain.InstrumentAPITrace("eAA.CDMA.BSC[" + ((BSCRef.BSCIndex) + 1).ToString() + "].UseDefaultCallProcessing");

                            ((Miroria.AirAccessLib30.AirAccessAPI)inObj).BSC[((BSCRef.BSCIndex) + 1)].UseDefaultCallProcessing();
                        }
                        else
                        {
                            DLSMain.InstrumentAPITrace("ConfigureCallProcessing: UseCostomizeCallProcessing");

                            // CustomizeCallProcessing takes parallel arrays passed by ref. Each is
                            // sized 1 here, so exactly one event, response, message, data value
                            // and repetition setting is sent per commit.
                            AACPevent = new Miroria.AirAccessLib30.AACallProcessingEventEnum[1];
                            AACustomRspEvent = new Miroria.AirAccessLib30.AACustomResponseEnum[1];
                            CdmaMsg = new Miroria.AirAccessLib30.CDMAMessage[1];
                            TempData = new int[1];
                            RepetitionEnum = new Miroria.AirAccessLib30.AARepetitionEnum[1];

                            DLSMain.InstrumentAPITrace("ConfigureCallProcessing: CreateCDMAMessage , AACDMAMessageEnum is " + this.m_CDMAMessageType.ToString() + " AAProtocolEnum is " + this.m_ProtocolType.ToString() + "AALogicalChannelEnum is " + this.m_LogicalChannelType.ToString());
                            // A new message is created on every customized commit from the three
                            // enum properties, each cast by its numeric value. Entries applied to
                            // an earlier commit's message are not carried over.
                            CdmaMsg[0] = ((Miroria.AirAccessLib30.AirAccessAPI)inObj).CreateCDMAMessage((Miroria.AirAccessLib30.AACDMAMessageEnum)this.m_CDMAMessageType,
                            (Miroria.AirAccessLib30._AAProtocolEnum)this.m_ProtocolType,
                            (Miroria.AirAccessLib30._AALogicalChannelEnum)this.m_LogicalChannelType);
                            // The message is new, so every array is applied to it.
                            this.m_RecordTypes_IsDirty = this.m_Records_IsDirty = this.m_Fields_IsDirty = true;

                            if (this.m_RecordTypes_IsDirty)
                            {
                                // Record-type entries are applied first, then record occurrence
                                // counts, then fields, all on the same message. Entries with an
                                // empty name are skipped.
                                foreach (FieldSet f in this.m_RecordTypeSets)
                                {
                                    if (f.NameOfField != "")
                                    {
                                        CdmaMsg[0].SetField(f.NumberOfField, f.NameOfField);
                                    }
                                }
                                this.m_RecordTypes_IsDirty = false;
                            }
                            // Each named record gets its occurrence count. For example,
                            // RecordSet(3, R) calls SetNumberOfOccurrences(3, R).
                            if (this.m_Records_IsDirty)
                            {
                                foreach (RecordSet r in this.m_RecordSet)
                                {
                                    if (r.NameOfRecord != "")
                                    {
                                        CdmaMsg[0].SetNumberOfOccurrences(r.NumberOfOccurrences, r.NameOfRecord);
                                    }
                                }
                                this.m_Records_IsDirty = false;
                            }
                            if (this.m_Fields_IsDirty)
                            {
                                // Field entries are written last, after the record counts above
                                // are set.
                                foreach (FieldSet f in this.m_FieldSets)
                                {
                                    if (f.NameOfField != "")
                                    {
                                        // An index of 0 selects the two-argument SetField. Any
                                        // other index uses the overload that takes it; for
                                        // example, FieldSet(5, F, 2) calls SetField(5, F, 2),
                                        // while FieldSet(5, F, 0) calls SetField(5, F).
                                        if (f.IndexOfFeild == 0)
                                        {
                                            CdmaMsg[0].SetField(f.NumberOfField, f.NameOfField);
                                        }
                                        else
                                        {
                                            CdmaMsg[0].SetField(f.NumberOfField, f.NameOfField, f.IndexOfFeild);
                                        }
                                    }
                                }
                                this.m_Fields_IsDirty = false;
                            }

                            // The event and response are cast by numeric value into the
                            // instrument's enums, so the order of the local enums must match the
                            // order of the library's enums.
                            AACPevent[0] = (Miroria.AirAccessLib30.AACallProcessingEventEnum)this.m_DOCPEvent;
                            AACustomRspEvent[0] = (Miroria.AirAccessLib30.AACustomResponseEnum)this.m_CustomResponse;
                            // The data slot is always sent as 0, and repetition is always
                            // AARepetitionEnum_Repetition; neither has a property.
                            TempData[0] = 0;
                            RepetitionEnum[0] = Miroria.AirAccessLib30.AARepetitionEnum.AARepetitionEnum_Repetition;

                            // This trace overload also receives the event and response values
                            // alongside the call text.
                            DLSMain.InstrumentAPITrace("eAA.CDMA.BSC[" + ((BSCRef.BSCIndex) + 1).ToString() + "].CustomizeCallProcessing",
                                this.m_DOCPEvent, this.m_CustomResponse);
                            ((Miroria.AirAccessLib30.AirAccessAPI)inObj).BSC[((BSCRef.BSCIndex) + 1)].CustomizeCallProcessing
                            (ref AACPevent, ref AACustomRspEvent, ref CdmaMsg, ref TempData, ref RepetitionEnum);
                        }
                    }
                }
                // Success is reached for both modes and also when nothing was sent.
                res = DLSResultEnum.DLS_SUCCESS;
            }
            catch (DLSException ex)
            {
                // Only ex.Message is passed to the new exception. Exceptions of any other type are
                // not caught here.
                throw new DLSException(ex.Message);
            }
            return res;
        }
        /// <summary>
        /// Repeats the send steps of Commit for the PLATFORM_8100_BSERIES platform type. The
        /// instrument object comes from the selected platform's instrument list instead of the
        /// handle Commit fetched. The mode flag is already cleared by the caller, so any exception
        /// here leaves it false.
        /// </summary>
        private void SetCallProcessingAccessWrapper()
        {
           
            // The instrument entry keyed by INSTRUMENT_E2010_NETWORK_EMULATOR is cast to
            // CeAirAccess. If the entry holds another type, the cast throws InvalidCastException,
            // which the DLSException catch in Commit does not handle.
            eAirAccess.API.eAirAccessAPI eAirAccessObj = 
              ((DevelopmentLibraryServices.Instruments.CeAirAccess)BSCRef.C2KRef.DLSRef.SelectedPlaform.Instruments
              [DLSMain.SupportedInstruments.INSTRUMENT_E2010_NETWORK_EMULATOR]).m_eAAObj;
                                 
            Miroria.AirAccessLib30.AACallProcessingEventEnum[] AACPevent;
            Miroria.AirAccessLib30.AACustomResponseEnum[] AACustomRspEvent;
            Miroria.AirAccessLib30.CDMAMessage[] CdmaMsg;
            int[] TempData;
            Miroria.AirAccessLib30.AARepetitionEnum[] RepetitionEnum;

            // As in Commit, default mode sends only UseDefaultCallProcessing on the BSC addressed
            // at BSCIndex + 1.
            if (this.m_CP == CallProcessing.Default_Mode)
            {
                DLSMain.InstrumentAPITrace("eAA.CDMA.BSC[" + ((BSCRef.BSCIndex) + 1).ToString() + "].UseDefaultCallProcessing");

                eAirAccessObj.CDMA.BSC[((BSCRef.BSCIndex) + 1)].UseDefaultCallProcessing();
            }
            else
            {
                DLSMain.InstrumentAPITrace("ConfigureCallProcessing: UseCostomizeCallProcessing");

                // The single-entry parallel arrays match the ref parameters
                // CustomizeCallProcessing takes.
                AACPevent = new Miroria.AirAccessLib30.AACallProcessingEventEnum[1];
                AACustomRspEvent = new Miroria.AirAccessLib30.AACustomResponseEnum[1];
                CdmaMsg = new Miroria.AirAccessLib30.CDMAMessage[1];
                TempData = new int[1];
                RepetitionEnum = new Miroria.AirAccessLib30.AARepetitionEnum[1];

                DLSMain.InstrumentAPITrace("ConfigureCallProcessing: CreateCDMAMessage , AACDMAMessageEnum is " + this.m_CDMAMessageType.ToString() + " AAProtocolEnum is " + this.m_ProtocolType.ToString() + "AALogicalChannelEnum is " + this.m_LogicalChannelType.ToString());
                // On this path the message is created through the CDMA member of the instrument
                // object, not directly on the API object. The same three enum casts by value
                // decide its type.
                CdmaMsg[0] = eAirAccessObj.CDMA.CreateCDMAMessage((Miroria.AirAccessLib30.AACDMAMessageEnum)this.m_CDMAMessageType,
                (Miroria.AirAccessLib30._AAProtocolEnum)this.m_ProtocolType,
                (Miroria.AirAccessLib30._AALogicalChannelEnum)this.m_LogicalChannelType);
                // Raising all three flags makes the three blocks below run on every customized
                // commit, whatever the setters recorded.
                this.m_RecordTypes_IsDirty = this.m_Records_IsDirty = this.m_Fields_IsDirty = true;

                // The record-type, record and field entries are applied in the same order and with
                // the same empty-name skip as in Commit.
                if (this.m_RecordTypes_IsDirty)
                {
                    foreach (FieldSet f in this.m_RecordTypeSets)
                    {
                        if (f.NameOfField != "")
                        {
                            CdmaMsg[0].SetField(f.NumberOfField, f.NameOfField);
                        }
                    }
                    this.m_RecordTypes_IsDirty = false;
                }
                if (this.m_Records_IsDirty)
                {
                    foreach (RecordSet r in this.m_RecordSet)
                    {
                        if (r.NameOfRecord != "")
                        {
                            CdmaMsg[0].SetNumberOfOccurrences(r.NumberOfOccurrences, r.NameOfRecord);
                        }
                    }
                    this.m_Records_IsDirty = false;
                }
                if (this.m_Fields_IsDirty)
                {
                    // As in Commit, IndexOfFeild 0 selects the two-argument SetField, and any
                    // other value passes the index as well.
                    foreach (FieldSet f in this.m_FieldSets)
                    {
                        if (f.NameOfField != "")
                        {
                            if (f.IndexOfFeild == 0)
                            {
                                CdmaMsg[0].SetField(f.NumberOfField, f.NameOfField);
                            }
                            else
                            {
                                CdmaMsg[0].SetField(f.NumberOfField, f.NameOfField, f.IndexOfFeild);
                            }
                        }
                    }
                    this.m_Fields_IsDirty = false;
                }

                // The same fixed values are used as in Commit: data 0 and
                // AARepetitionEnum_Repetition, with the event and response cast by numeric value.
                AACPevent[0] = (Miroria.AirAccessLib30.AACallProcessingEventEnum)this.m_DOCPEvent;
                AACustomRspEvent[0] = (Miroria.AirAccessLib30.AACustomResponseEnum)this.m_CustomResponse;
                TempData[0] = 0;
                RepetitionEnum[0] = Miroria.AirAccessLib30.AARepetitionEnum.AARepetitionEnum_Repetition;

                DLSMain.InstrumentAPITrace("eAA.CDMA.BSC[" + ((BSCRef.BSCIndex) + 1).ToString() + "].CustomizeCallProcessing",
                    this.m_DOCPEvent, this.m_CustomResponse);
                // The BSC is reached through the CDMA member and addressed at BSCIndex + 1, as in
                // the trace above.
                eAirAccessObj.CDMA.BSC[((BSCRef.BSCIndex) + 1)].CustomizeCallProcessing
                (ref AACPevent, ref AACustomRspEvent, ref CdmaMsg, ref TempData, ref RepetitionEnum);

            }   
        }

        /// <summary>
        /// Assigns the mode, response and event, then runs the plain Commit. The message type,
        /// protocol, channel and the three arrays keep their current values.
        /// </summary>
        public DLSResultEnum Commit(CallProcessing Mode, CallProcessingEventEnum CallProcessingEvent, CustomResponseEnum CustomResponse)
        {

            // m_CP is written directly, so it raises no flag by itself. The CustomResponse and
            // CallProcessingEvent setters that follow raise m_Mode_IsDirty, so Commit always
            // proceeds past its flag check.
            this.m_CP = Mode;
            this.CustomResponse = CustomResponse;
            this.CallProcessingEvent = CallProcessingEvent;
            return Commit();
        }

        #endregion


        #region HelperClasses

        /// <summary>
        /// Serves two roles: a message field entry in FieldSets, and a record-type entry in
        /// RecordTypeSets, where IndexOfFeild is not read. Commit skips an entry whose name equals
        /// the empty string.
        /// </summary>
        public class FieldSet
        {
            /// <summary>
            /// Zero selects the SetField form without an index; any other value is passed as the
            /// index.
            /// </summary>
            public uint IndexOfFeild
            {
                get
                {
                    return this.m_IndexOfFeild;
                }
                set
                {
                    this.m_IndexOfFeild = value;
                }
            }
            public int NumberOfField
            {
                get
                {
                    return this.m_NumberOfField;
                }
                set
                {
                    this.m_NumberOfField = value;
                }
            }

            public string NameOfField
            {
                get
                {
                    return this.m_NameOfField;
                }
                set
                {
                    this.m_NameOfField = value;
                }
            }

            /// <summary>
            /// This constructor leaves NameOfField null. A null name does not equal the empty
            /// string, so such an entry is not skipped at commit and reaches SetField with a null
            /// name.
            /// </summary>
            public FieldSet() { }
            public FieldSet(int NumberOfField, string NameOfField, uint IndexOfFeild)
            {
                this.NameOfField = NameOfField;
                this.NumberOfField = NumberOfField;
                this.IndexOfFeild = IndexOfFeild;
            }

            private int m_NumberOfField;
            private string m_NameOfField;
            private uint m_IndexOfFeild;

        }

        /// <summary>
        /// Gives a record name and how many times it occurs. Commit passes both to
        /// SetNumberOfOccurrences and skips entries whose name is empty.
        /// </summary>
        public class RecordSet
        {
            public int NumberOfOccurrences
            {
                get
                {
                    return this.m_NumberOfOccurrences;
                }
                set
                {
                    this.m_NumberOfOccurrences = value;
                }
            }

            public string NameOfRecord
            {
                get
                {
                    return this.m_NameOfRecord;
                }
                set
                {
                    this.m_NameOfRecord = value;
                }
            }

            /// <summary>
            /// This constructor leaves NameOfRecord null, which the empty-string check does not
            /// skip.
            /// </summary>
            public RecordSet() { }

            public RecordSet(int NumberOfOccurrences, string NameOfRecord)
            {
                this.NameOfRecord = NameOfRecord;
                this.NumberOfOccurrences = NumberOfOccurrences;
            }

            private int m_NumberOfOccurrences;
            private string m_NameOfRecord;

        }
        #endregion

        /// <summary>
        /// Sets every configurable property, then runs the plain Commit. Apart from the mode, all
        /// values go through their setters, so each raises its flag and the enum setters write
        /// trace lines. Null arrays are stored as given and make the customized path throw
        /// NullReferenceException.
        /// </summary>
        public DLSResultEnum Commit(CallProcessing Mode, CallProcessingEventEnum CallProcessingEvent, CustomResponseEnum CustomResponse,
                FieldSet[] FieldSets, FieldSet[] RecordTypeSets, RecordSet[] RecordSets, CDMAMessageEnum CDMAMessageType,
                LogicalChannelEnum LogicalChannelType, ProtocolEnum ProtocolType)
        {
            // Mode is written to the field without the setter; the CustomResponse setter on the
            // next line raises the mode flag.
            this.m_CP = Mode;
            this.CustomResponse = CustomResponse;
            this.CallProcessingEvent = CallProcessingEvent;
            this.FieldSets = FieldSets;
            this.RecordTypeSets = RecordTypeSets;
            this.RecordSets = RecordSets;
            this.CDMAMessageType = CDMAMessageType;
            this.LogicalChannelType = LogicalChannelType;
            this.ProtocolType = ProtocolType;
            return Commit();

        }
    }

   }
