/*
 * Assigns each result or event an instrument can report a numeric code. The codes fall into
 * separate ranges: 0 to 101 for the first block, CDMA 1x from 1000, CDMA evolution from 1013, UMTS
 * from 2000, GSM from 2016, CA from 3000 and XCAP at 5000. Most members have no initializer and
 * take the previous value plus one, so a member's place inside its run decides its code. The
 * trailing number comments only restate these values and do not set them.
 */
namespace DevelopmentLibraryServices.Instruments
{
    /// <summary>
    /// Members are plain int codes with no Flags attribute, so each value is one code, not a bit
    /// mask. Casting an int that is not listed here still gives a value of this type, so a switch
    /// over it needs a default case.
    /// </summary>
    public enum ResultEnum
    {
        /// <summary>
        /// Starts the first implicit run at 0, and every member down to
        /// Result_TC_OpenUETestLoopComplete (78) counts up by one from here. Inserting or removing
        /// a line in that run renumbers every later member. For example,
        /// Result_InstrumentConnectionLost is 26 only because exactly 26 members come before it.
        /// </summary>
        Result_Reserved,
        Result_EPSAttachRequested,
        Result_EPSAttach,
        Result_EPSAuthentication,
        Result_EMMStateUpdate,
        Result_ECMStateUpdate,
        Result_EPSServiceRequested,
        Result_EPSDetach,
        Result_S1UEContextEstablished,
        Result_IPv6RouterSolicitation,
        Result_IPv6RouterAdvertisement,
        Result_UEAttachedToPDN,
        Result_LTEASSecurity,
        Result_LTERRCConnection,
        Result_LTERRCConnectionReleased,
        Result_LTEUnexpectedRRCError,
        Result_LTEStatistics,
        Result_RRCStateUpdate,
        Result_LTENASSecurity,
        Result_EPSAuthenticationResync,
        Result_EPSPDNConnect,
        Result_EPSPDNDisonnect,
        Result_EPSConnectedPDNList,
        Result_EPSDedicatedBearerActivate,
        Result_EPSDedicatedBearerDeactivate,
        Result_LTERRCConnectionReleaseWithRedirect,
        Result_InstrumentConnectionLost,    //26
        Result_RadioLinkFailure,//27
        Result_CellReselectionResult,//28
        Result_HandoverCommandInitiated,//29
        Result_HandoverResult,//30
        Result_SIPMessageReceived,//31
        Result_SIPMessageSent,//32
        Result_CellRedirectionResult,    //33
        Result_LTERRCReestablishment, //34
        Result_MeasurementReport, //35
        Result_LTE_UECapablilityInformation, //36
        Result_EPSExtendedServiceRequested, //37
        Result_LTE_SFNReportInd,    //38
        Result_LTE_TimeSync,    //39
        Result_IMSMsgFlowUserEvent,    //40
        Result_EPSDefaultBearerActivate,    //41
        Result_IMSMsgFlowWaitEvent,    //42
        Result_SIPMessageAvailable, //43
        Result_LoopbackTraffic,     //44
        Result_ForwardTraffic,      //45
        Result_EPSTrackingAreaUpdate, //46
        Result_IMSAuthentication,   //47
        Result_IMSAKAKeyValues,     //48
        Result_IMSIPSecTunnelSetupStatus, //49
        Result_LTEDlGenericNasTransportResult, //50
        Result_UlNasGenericTransportMsg,    //51
        Result_MeasurementConfigFailCause,  //52
        Result_IMSAuthenticationResync,  //53
        Result_LTESmsOverSGResult, //54
        Result_LTETAURequest, //55
        Result_LTETAUAccept, //56
        Result_EPSAttachAccept,  //57
        Result_EPSCsServiceNotification, //58
        Result_Paging, //59
        Result_UEContextModification, //60
        Result_EPSDedicatedBearerModify, //61
        Result_LTESendingMTSmsOverSGResult, //62
        Result_LTECellRedirectionResult,    //63
        Result_CSFBResult, //64
        Result_LTEMOSmsOverSGReceivedResult, //65
        Result_SPSActivated,    //66
        Result_SPSReleased,     //67
        Result_SPSConfigFailCause,    //68
        Result_NHStatus,        //69
        Result_UE_SRVCCCapability, //70
        Result_TC_ActivateTestMode,    //71
        Result_TC_ActivateTestModeComplete,    //72
        Result_TC_DeactivateTestMode,    //73
        Result_TC_DeactivateTestModeComplete,    //74
        Result_TC_CloseUETestLoop,    //75
        Result_TC_CloseUETestLoopComplete,    //76
        Result_TC_OpenUETestLoop,    //77
        Result_TC_OpenUETestLoopComplete,    //78
        /// <summary>
        /// The explicit 81 leaves 79 and 80 unassigned and restarts the count.
        /// Result_ePDGPDNConnect becomes 82, and the run goes on to
        /// Result_IPTransportSizeCheckingResult at 94.
        /// </summary>
        Result_ePDGIKEv2DecodingKeysResult = 81,    //81
        Result_ePDGPDNConnect,    //82
        Result_ePDGPDNDisconnect,    //83
        Result_EPDGConnectedPDNList,    //84
        Result_IKEv2AuthenticationStatus,    //85
        Result_EPSServiceRejected, //86
        Result_IPInactivityTimerExpired, //87
        Result_ContentionResolutionFailure, //88
        Result_ContentionResolutionTimeout, //89
        Result_eMMRegisterFailed, //90
        Result_MobilityFromEutranCommand,    //91
        Result_CustomizedSIPMessageAvailable,   //92
        Result_IPTransportSizeCheckingInit,   //93
        Result_IPTransportSizeCheckingResult, //94
        /// <summary>
        /// The explicit 96 leaves 95 unassigned, and the next four members count on from here to
        /// Result_CDMAPageResponse at 101.
        /// </summary>
        Result_RachPreamble = 96,//96
        Result_LTERRCConnectionReleaseWithIdleModeMobilityControlInfo,//97
        Result_UE_1xRTTDualRxCapability,//98
        Result_PHR, //99
        Result_CDMAGeneralCDMAPage,//100
        Result_CDMAPageResponse, //101        

        // CDMA 1x result code
        Result_CDMARegistration = 1000,
        /// <summary>
        /// The "= 1001" notes on this line and the next three are comments, not initializers. These
        /// values come from counting up from Result_CDMARegistration's 1000, so a member inserted
        /// above them would shift them.
        /// </summary>
        Result_CallEstablished, // = 1001,
        Result_CallTerminated,  // = 1002,
        Result_MSOrigination,   // = 1003,
        Result_StdAuthentication,// = 1004,
        /// <summary>
        /// The explicit 1009 leaves 1005 to 1008 unassigned.
        /// </summary>
        Result_SMSMsgReceived = 1009,

        //CDMA Evolution result code
        Result_DataLinkEstablished = 1013,
        /// <summary>
        /// Counts up from Result_DataLinkEstablished's 1013, so this run ends at 1018 with
        /// Result_PPPTerminationInitiated. From Result_MOIPRegistration on, every member of this
        /// block has its own explicit value.
        /// </summary>
        Result_DataLinkTerminated,      // = 1014,
        Result_DataLinkReEstablished,   // = 1015,
        Result_DataLinkDormant,         // = 1016,
        Result_PPPInactivityTimerExpired, // = 1017,
        Result_PPPTerminationInitiated, // = 1018,
        Result_MOIPRegistration = 1022,
        Result_UATIAssigned = 1031,
        Result_UmPPPAuthentication = 1036,
        Result_ANSessionClosed = 1040,
        Result_ANConnectionOpened = 1051,
        Result_SessionConfigured = 1052,
        Result_PPPResyncDetected = 1053,
        Result_VSNCPNegotiation = 1054,
        Result_VSNCPTermination = 1055,
        Result_CDMAUEAttachedToPDN = 1056,
        Result_UEDetachedFromPDN = 1057,
        Result_EAPAKAPrimeResync = 1058,
        Result_EHRPDNegotiated   = 1060,
        Result_A13SimStatus = 1061,
        Result_RSMsgReceived = 1062,
        Result_FCHFrameStatistics = 1064,
        Result_SMSMsgSent = 1065,
        Result_MTCallInitiated = 1066,
        Result_SMSDANResult = 1067,
        Result_L3LogParameters = 1068,
        Result_ForwardTrafficInitiated = 1069,        

        //UMTS Result Code
        Result_AAHSTestEvent = 2000,
        /// <summary>
        /// Counts up from Result_AAHSTestEvent's 2000, so this block covers 2000 to 2011
        /// (Result_AAHSHardHandoverStart). It stays below the GSM codes that start at 2016.
        /// </summary>
        Result_PSCallEstablished,
        Result_CSCallEstablished,
        Result_UTRANCallReleased,
        Result_AAHSHardHandoverResult,
        Result_AAHSCallDrop,
        Result_AAHSSoftHandoverStart,
        Result_AAHSSoftHandoverResult,
        Result_AAHSRRCRecoveryResult,
        Result_AAHSReselection,
        Result_AAHSRRCState,
        Result_AAHSHardHandoverStart,
        
        //2010 product CA result events
        Result_CASCellAdd = 3000,
        /// <summary>
        /// Counts up from Result_CASCellAdd's 3000 and ends at 3006 with Result_CAEnableCQIReport.
        /// </summary>
        Result_CASCellRelease,
        Result_CASCellActivate,
        Result_CASCellDeactivate,
        Result_CAEnableMacSchedule,
        Result_CADisableMacSchedule,
        Result_CAEnableCQIReport,

        //GSM Result Code
        Result_GPRSSuspensionRequest = 2016,
        /// <summary>
        /// Though declared after the 3000 block, the GSM codes sit at 2016 to 2019, because values
        /// come from the initializers and not from declaration order. The explicit 2017 is what
        /// implicit counting would give anyway, and the last two members follow at 2018 and 2019.
        /// </summary>
        Result_GSMCallReleased =2017,
        Result_GSMChannelRelease,
        Result_GSMFastReturnComplete,

        //XCAP Result Code
        Result_XCAPMessageAvailable = 5000,
    }
}
