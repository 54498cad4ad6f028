/*
 * Declares the option, status and result enumerations nested in CeAirAccess, plus two delegate
 * types for a SIP message callback and a test configuration loader. Most enums give every member
 * an explicit integer, so a member's number does not depend on its position in the list. Casting
 * an int that no member carries does not throw in C#; it yields an unnamed value. An unassigned
 * field of any of these types holds 0, whether or not 0 has a name. TechnologyModeEnum is the only
 * bit-flag type; the rest are single choices. eAAResultEnum mixes explicit anchors with implicit
 * counting.
 */
using System;
using System.Collections;

using System.Runtime.InteropServices;
using AirAccessHSLib;
using Miroria.AirAccessLib30;

namespace DevelopmentLibraryServices.Instruments
{
	public partial class CeAirAccess : BaseInstrument
	{

		#region Nested Types ------------------------------------------------------------
		/// <summary>
		/// CDMA protocol options.  
		/// </summary>
		public enum CDMAProtocolEnum	{
			/// <summary>
			/// Values run 0 through 8 with no gaps, so a raw int names a protocol only inside that
			/// range; casting 9 gives an unnamed value rather than an exception.
			/// </summary>
			AAProtocol_IS_2000_Rev0 =	0,
			AAProtocol_IS_95B =	1,
			AAProtocol_TSB_74 =	2,
			AAProtocol_J_STD_008 =	3,
			AAProtocol_IS_683A =	4,
			AAProtocol_IS_637A =	5,
			AAProtocol_IS_801 =	6,
			AAProtocol_MobileIP =	7,
			AAProtocol_IS_856 =	8
		};

		/// <summary>
		/// CDMA message options.  
		/// </summary>
		public enum CDMAMessageEnum
		{
			/// <summary>
			/// Message kinds numbered 0 to 221 with no gaps and one name per value; a new kind
			/// would take 222, and existing numbers have to stay put because the explicit value is
			/// what any stored or passed int refers to.
			/// </summary>
			CDMAMessage_Registration =	0,
			CDMAMessage_Order =	1,
			CDMAMessage_DataBurst =	2,
			CDMAMessage_Origination =	3,
			CDMAMessage_PageResponse =	4,
			CDMAMessage_AuthenticationChallengeResponse =	5,
			CDMAMessage_StatusResponse =	6,
			CDMAMessage_TMSIAssignmentCompletion =	7,
			CDMAMessage_PACACancel =	8,
			CDMAMessage_ExtStatusResponse =	9,
			CDMAMessage_SyncChannel =	10,
			CDMAMessage_SystemParameters =	11,
			CDMAMessage_AccessParameters =	12,
			CDMAMessage_CDMAChannelList =	13,
			CDMAMessage_NeighborList =	14,
			CDMAMessage_ChannelAssignment =	15,
			CDMAMessage_AuthenticationChallenge =	16,
			CDMAMessage_SSDUpdate =	17,
			CDMAMessage_FeatureNotification =	18,
			CDMAMessage_ExtSystemParameters =	19,
			CDMAMessage_ExtNeighborList =	20,
			CDMAMessage_StatusRequest =	21,
			CDMAMessage_ServiceRedirection =	22,
			CDMAMessage_GeneralPage =	23,
			CDMAMessage_GlobalServiceRedirection =	24,
			CDMAMessage_TMSIAssignment =	25,
			CDMAMessage_PACA =	26,
			CDMAMessage_ExtChannelAssignment =	27,
			CDMAMessage_GenNeighborList =	28,
			CDMAMessage_UserZoneID =	29,
			CDMAMessage_PrivateNeighborList =	30,
			CDMAMessage_ServiceRelease =	31,
			CDMAMessage_ExtGlobalServiceRedirection =	32,
			CDMAMessage_ExtCDMAChannelList =	33,
			CDMAMessage_UserZoneReject =	34,
			CDMAMessage_AlertWithInformation =	35,
			CDMAMessage_InTrafficSystemParameters =	36,
			CDMAMessage_NeighborListUpdate =	37,
			CDMAMessage_SendBurstDTMF =	38,
			CDMAMessage_PowerControlParameters =	39,
			CDMAMessage_RetrieveParameters =	40,
			CDMAMessage_SetParameters =	41,
			CDMAMessage_FlashWithInformation =	42,
			CDMAMessage_MobileStationRegistered =	43,
			CDMAMessage_ExtHandoffDirection =	44,
			CDMAMessage_ServiceRequest =	45,
			CDMAMessage_ServiceResponse =	46,
			CDMAMessage_ServiceConnect =	47,
			CDMAMessage_SupplementalChannelAssignment =	48,
			CDMAMessage_PowerControl =	49,
			CDMAMessage_ExtNeighborListUpdate =	50,
			CDMAMessage_CandidateFrequencySearchRequest =	51,
			CDMAMessage_CandidateFrequencySearchControl =	52,
			CDMAMessage_PowerUpFunction =	53,
			CDMAMessage_PowerUpFunctionCompletion =	54,
			CDMAMessage_GenHandoffDirection =	55,
			CDMAMessage_ResourceAllocation =	56,
			CDMAMessage_ExtRelease =	57,
			CDMAMessage_UnivHandoffDirection =	58,
			CDMAMessage_ExtSupplementalChannelAssignment =	59,
			CDMAMessage_MobileAssistedBurstOperationParameters =	60,
			CDMAMessage_UserZoneUpdate =	61,
			CDMAMessage_PilotStrengthMeasurement =	62,
			CDMAMessage_PowerMeasurementReport =	63,
			CDMAMessage_Status =	64,
			CDMAMessage_OriginationContinuation =	65,
			CDMAMessage_HandoffCompletion =	66,
			CDMAMessage_ParametersResponse =	67,
			CDMAMessage_ServiceConnectCompletion =	68,
			CDMAMessage_ServiceOptionControl =	69,
			CDMAMessage_SupplementalChannelRequest =	70,
			CDMAMessage_CandidateFrequencySearchResponse =	71,
			CDMAMessage_CandidateFrequencySearchReport =	72,
			CDMAMessage_PeriodicPilotStrengthMeasurement =	73,
			CDMAMessage_OuterLoopReport =	74,
			CDMAMessage_ResourceRequest =	75,
			CDMAMessage_ExtReleaseResponse =	76,
			CDMAMessage_ResourceReleaseRequest =	77,
			CDMAMessage_UserZoneUpdateRequest =	78,
			CDMAMessage_ConfigurationRequest =	79,
			CDMAMessage_DownloadRequest =	80,
			CDMAMessage_MSKeyRequest =	81,
			CDMAMessage_KeyGenerationRequest =	82,
			CDMAMessage_ReAuthenticateRequest =	83,
			CDMAMessage_CommitRequest =	84,
			CDMAMessage_ProtocolCapabilityRequest =	85,
			CDMAMessage_SSPRConfigurationRequest =	86,
			CDMAMessage_SSPRDownloadRequest =	87,
			CDMAMessage_ValidationRequest =	88,
			CDMAMessage_OTAPARequest =	89,
			CDMAMessage_ConfigurationResponse =	90,
			CDMAMessage_DownloadResponse =	91,
			CDMAMessage_MSKeyResponse =	92,
			CDMAMessage_KeyGenerationResponse =	93,
			CDMAMessage_ReAuthenticateResponse =	94,
			CDMAMessage_CommitResponse =	95,
			CDMAMessage_ProtocolCapabilityResponse =	96,
			CDMAMessage_SSPRConfigurationResponse =	97,
			CDMAMessage_SSPRDownloadResponse =	98,
			CDMAMessage_ValidationResponse =	99,
			CDMAMessage_OTAPAResponse =	100,
			CDMAMessage_SMSPointToPoint =	101,
			CDMAMessage_SMSAcknowledgement =	102,
			CDMAMessage_SMSBroadcast =	103,
			CDMAMessage_AgentSolicitation =	104,
			CDMAMessage_AgentAdvertisement =	105,
			CDMAMessage_RegistrationRequest =	106,
			CDMAMessage_RegistrationResponse =	107,
			CDMAMessage_PositionDeterminationData =	108,
			CDMAMessage_ConnectionDeny =	109,
			CDMAMessage_MEIDUnivHandoffDirection =	110,
			CDMAMessage_MEIDExtChannelAssignment =	111,
			CDMAMessage_ExtProtocolCapabilityResponse =	112,
			CDMAMessage_ACAck =	113,
			CDMAMessage_ANKeyComplete =	114,
			CDMAMessage_ApplicationData =	115,
			CDMAMessage_ATKeyComplete =	116,
			CDMAMessage_AttributeOverride =	117,
			CDMAMessage_AttributeOverrideResponse =	118,
			CDMAMessage_AttributeUpdateAccept =	119,
			CDMAMessage_AttributeUpdateReject =	120,
			CDMAMessage_AttributeUpdateRequest =	121,
			CDMAMessage_BroadcastReverseRateLimit =	122,
			CDMAMessage_ConfigurationComplete =	123,
			CDMAMessage_ConfigurationStart =	124,
			CDMAMessage_ConnectionClose =	125,
			CDMAMessage_ConnectionFailureReport =	126,
			CDMAMessage_ConnectionFailureReportAck =	127,
			CDMAMessage_ConnectionRequest =	128,
			CDMAMessage_DataOverSignaling =	129,
			CDMAMessage_DataOverSignalingAck =	130,
			CDMAMessage_DataReady =	131,
			CDMAMessage_DataReadyAck =	132,
			CDMAMessage_DeletePersonality =	133,
			CDMAMessage_DeletePersonalityAck =	134,
			CDMAMessage_FixedModeEnable =	135,
			CDMAMessage_FixedModeXoff =	136,
			CDMAMessage_FwdReservationAck =	137,
			CDMAMessage_FwdReservationOff =	138,
			CDMAMessage_FwdReservationOn =	139,
			CDMAMessage_Grant =	140,
			CDMAMessage_HardwareIDRequest =	141,
			CDMAMessage_HardwareIDResponse =	142,
			CDMAMessage_KeepAliveRequest =	143,
			CDMAMessage_KeepAliveResponse =	144,
			CDMAMessage_KeyRequest =	145,
			CDMAMessage_KeyResponse =	146,
			CDMAMessage_LocationAssignment =	147,
			CDMAMessage_LocationComplete =	148,
			CDMAMessage_LocationNotification =	149,
			CDMAMessage_LocationRequest =	150,
			CDMAMessage_LockConfiguration =	151,
			CDMAMessage_LockConfigurationAck =	152,
			CDMAMessage_Nak =	153,
			CDMAMessage_Page =	154,
			CDMAMessage_QuickConfig =	155,
			CDMAMessage_Redirect =	156,
			CDMAMessage_Request =	157,
			CDMAMessage_Reset =	158,
			CDMAMessage_ResetAck =	159,
			CDMAMessage_ResetReport =	160,
			CDMAMessage_ResetRxComplete =	161,
			CDMAMessage_ResetRxIndication =	162,
			CDMAMessage_ResetTxComplete =	163,
			CDMAMessage_ResetTxIndication =	164,
			CDMAMessage_ResetTxIndicationAck =	165,
			CDMAMessage_ReservationAccept =	166,
			CDMAMessage_ReservationOffRequest =	167,
			CDMAMessage_ReservationOnRequest =	168,
			CDMAMessage_ReservationReject =	169,
			CDMAMessage_RevReservationOff =	170,
			CDMAMessage_RevReservationOn =	171,
			CDMAMessage_RouteUpdate =	172,
			CDMAMessage_RouteUpdateRequest =	173,
			CDMAMessage_RTCAck =	174,
			CDMAMessage_SectorParameters =	175,
			CDMAMessage_SessionClose =	176,
			CDMAMessage_SoftConfigurationComplete =	177,
			CDMAMessage_StorageBLOBAssignment =	178,
			CDMAMessage_StorageBLOBComplete =	179,
			CDMAMessage_StorageBLOBNotification =	180,
			CDMAMessage_StorageBLOBRequest =	181,
			CDMAMessage_Sync =	182,
			CDMAMessage_TrafficChannelAssignment =	183,
			CDMAMessage_TrafficChannelComplete =	184,
			CDMAMessage_UATIAssignment =	185,
			CDMAMessage_UATIComplete =	186,
			CDMAMessage_UATIRequest =	187,
			CDMAMessage_UnicastReverseRateLimit =	188,
			CDMAMessage_UnLockConfiguration =	189,
			CDMAMessage_UnLockConfigurationAck=	190,
			CDMAMessage_XoffRequest =	191,
			CDMAMessage_XoffResponse =	192,
			CDMAMessage_XonRequest =	193,
			CDMAMessage_XonResponse =	194,
			/// <summary>
			/// Values 195 to 212 come in groups of six per prefix, always in the order
			/// ParameterAssignment, StatsClearRequest, StatsGetRequest, ParameterComplete,
			/// StatsClearResponse, StatsGetResponse, so a member is its group base plus its index:
			/// FTAPStatsGetResponse is 201 + 5 = 206. The RTAP group that follows has only
			/// ParameterAssignment and ParameterComplete, 213 and 214.
			/// </summary>
			CDMAMessage_FETAPParameterAssignment =	195,
			CDMAMessage_FETAPStatsClearRequest =	196,
			CDMAMessage_FETAPStatsGetRequest =	197,
			CDMAMessage_FETAPParameterComplete =	198,
			CDMAMessage_FETAPStatsClearResponse =	199,
			CDMAMessage_FETAPStatsGetResponse =	200,
			CDMAMessage_FTAPParameterAssignment =	201,
			CDMAMessage_FTAPStatsClearRequest =	202,
			CDMAMessage_FTAPStatsGetRequest =	203,
			CDMAMessage_FTAPParameterComplete =	204,
			CDMAMessage_FTAPStatsClearResponse =	205,
			CDMAMessage_FTAPStatsGetResponse =	206,
			CDMAMessage_RETAPParameterAssignment =	207,
			CDMAMessage_RETAPStatsClearRequest =	208,
			CDMAMessage_RETAPStatsGetRequest =	209,
			CDMAMessage_RETAPParameterComplete =	210,
			CDMAMessage_RETAPStatsClearResponse =	211,
			CDMAMessage_RETAPStatsGetResponse =	212,
			CDMAMessage_RTAPParameterAssignment =	213,
			CDMAMessage_RTAPParameterComplete =	214,
			/// <summary>
			/// The last seven kinds run 215 to 221; 221 is the highest value, so any int above it
			/// names no message.
			/// </summary>
			CDMAMessage_RLPPacket =	215,
			CDMAMessage_Flush =	216,
			CDMAMessage_CarrierRequest =	217,
			CDMAMessage_ReverseCDMAChannelDropped =	218,
			CDMAMessage_ReverseCDMAChannelDroppedAck =	219,
			CDMAMessage_MultiLinkNak =	220,
			CDMAMessage_OtherRATNeighborList =	221
		};

		/// <summary>
		/// Logical Channel options.  
		/// </summary>
		public enum eAALogicalChannelEnum
		{
			/// <summary>
			/// Starts at 1, so 0, the value an unassigned field of this type holds, names no
			/// channel.
			/// </summary>
			eAALogicalChannel_ULCCCH =	1,
			eAALogicalChannel_ULDCCH =	2,
			eAALogicalChannel_DLCCCH =	3,
			eAALogicalChannel_DLDCCH =	4,
			eAALogicalChannel_PCCH =	5,
			eAALogicalChannel_BCCH_DL_SCH =	6,
			eAALogicalChannel_BCCH_BCH =	7
		};

		/// <summary>
		/// Data Call options.  
		/// </summary>
		public enum DataCallTypeEnum	{
			/// <summary>
			/// Three call kinds, 0 to 2; Packet is 0 and so is what an unassigned field holds.
			/// </summary>
			DataCallType_Packet =	0,
			DataCallType_Async =	1,
			DataCallType_Qnc =	2
		};

		/// <summary>
		/// E2010 Status
		/// </summary>
		public enum E2010StatusEnum	{
			/// <summary>
			/// Status codes 0 to 7; Inactive is 0 and therefore also the value of a field that was
			/// never set.
			/// </summary>
			E2010StatusEnum_Inactive =	0,
			E2010StatusEnum_Booting =	1,
			E2010StatusEnum_Pending =	2,
			E2010StatusEnum_Busy =	3,
			E2010StatusEnum_Idle =	4,
			E2010StatusEnum_NoLicense =	5,
			E2010StatusEnum_Error =	6,
			E2010StatusEnum_Critical =	7
		};

		/// <summary>
		/// EPDG Attach type
		/// </summary>
		public enum EPDGAttachTypeEnum{
			/// <summary>
			/// -1 marks Undefined and no member has 0; an unassigned field holds 0, not Undefined,
			/// so comparing against Undefined alone does not catch a value that was never set.
			/// </summary>
			eAAEPDGAttachType_Undefined =	-1,
			eAAEPDGAttachType_HandoverToEPDG =	1,
			eAAEPDGAttachType_InitialConnect =	2
		};

		/// <summary>
		/// EVDO Session Transfer Result
		/// </summary>
		public enum EVDOSessionTransferResultEnum	{
			/// <summary>
			/// Only 0 and 1, so the value maps one-to-one onto a bool: TransferOccurred is 1.
			/// </summary>
			SessionTransferResult_TransferDidNotOccur =	0,
			SessionTransferResult_TransferOccurred =	1
		};

		/// <summary>
		/// EVDO Session Transfer Reason
		/// </summary>
		public enum EVDOSessionTransferReasonEnum{
			/// <summary>
			/// Reason codes 0 to 5 with 0 as the unknown-status case; because the numbers are
			/// fixed, a reason read as an int compares directly with these members.
			/// </summary>
			SessionTransferReason_UnknownStatus =	0,
			SessionTransferReason_PriorSessionReqFromMobileAcceptedByAN =	1,
			SessionTransferReason_PriorSessionReqFromMobileRejectByAN =	2,
			SessionTransferReason_SuccessfullyClosedSessionForUatiRequestWithOldUATI =	3,
			SessionTransferReason_PriorSessionNoLongerAvailable =	4,
			SessionTransferReason_PriorSessionCannotBeRetrievedUatiMismatch =	5
		};

		/// <summary>
		/// Handover target ID
		/// </summary>
		public enum HandoverTargetIdEnum	{
			/// <summary>
			/// Values are grouped with gaps: LTE cells 1-2, UTRAN 3-8, eHRPD 11-12, 1XRTT 13-14,
			/// GERAN 22-25, NotApplicable 99. In the UTRAN group each NodeB has two cells, so NodeB
			/// n cell c is 2n + c: NodeB2 Cell2 is 4 + 2 = 6. Ints 9, 10, 15-21 and 26-98 name no
			/// target.
			/// </summary>
			eAAHandoverTarget_LTE_cell1 =	1,
			eAAHandoverTarget_LTE_cell2 =	2,
			eAAHandoverTarget_UTRAN_NodeB1_Cell1 =	3,
			eAAHandoverTarget_UTRAN_NodeB1_Cell2 =	4,
			eAAHandoverTarget_UTRAN_NodeB2_Cell1 =	5,
			eAAHandoverTarget_UTRAN_NodeB2_Cell2 =	6,
			eAAHandoverTarget_UTRAN_NodeB3_Cell1 =	7,
			eAAHandoverTarget_UTRAN_NodeB3_Cell2 =	8,
			eAAHandoverTarget_eHRPD_sector1 =	11,
			eAAHandoverTarget_eHRPD_sector2 =	12,
			eAAHandoverTarget_1XRTT_bts1 =	13,
			eAAHandoverTarget_1XRTT_bts2 =	14,
			eAAHandoverTarget_GERAN_BSC1_Cell1 =	22,
			eAAHandoverTarget_GERAN_BSC1_Cell2 =	23,
			eAAHandoverTarget_GERAN_BSC1_Cell3 =	24,
			eAAHandoverTarget_GERAN_BSC1_Cell4 =	25,
			eAAHandoverTarget_NotApplicable =	99
		};

		/// <summary>
		/// Handover type
		/// </summary>
		public enum HandoverTypeEnum	{
			/// <summary>
			/// 4 is skipped, so LTEtoLTE is 5, and a cast of 4 gives an unnamed value; 0 is unnamed
			/// too.
			/// </summary>
			eAAHandoverType_LTEtoUTRAN =	1,
			eAAHandoverType_LTEtoGERAN =	2,
			eAAHandoverType_UTRANtoLTE =	3,
			eAAHandoverType_LTEtoLTE = 5
		};

		/// <summary>
		/// IP Address Assignment Type options.  
		/// </summary>
		public enum IPServiceTypeEnum	{
			/// <summary>
			/// Three choices 0 to 2; SimpleIPOnly is 0 and so is what an unassigned field holds.
			/// </summary>
			IPServiceType_SimpleIPOnly =	0,
			IPServiceType_MobileIPOnly =	1,
			IPServiceType_MobileIPPreferred =	2
		};
		
		/// <summary>
		/// LTE Duplex options.  
		/// </summary>
		public enum LTEDuplexOptionsEnum	{
            /// <summary>
            /// DUPLEX is 0 and thus the value of an unassigned field; NON_DUPLEX is 1.
            /// </summary>
            DUPLEX = 0,
            NON_DUPLEX = 1
		};
		
		/// <summary>
		/// Four test-control message kinds numbered 0 to 3 in the order activate, deactivate, close
		/// loop, open loop.
		/// </summary>
		public enum NASDLTCMsgTypeEnum{
			eAANASTCMsg_ActivateTestMode =	0,
			eAANASTCMsg_DeactivateTestMode =	1,
			eAANASTCMsg_CloseUETestLoop =	2,
			eAANASTCMsg_OpenUETestLoop =	3
		};

		/// <summary>
		/// P-CSCF Address options.  
		/// </summary>
		public enum PCSCFAddressTypeEnum	{
			/// <summary>
			/// Numbered 1 to 3, unlike PDNTypeEnum's 0 to 2 for the same three address families:
			/// IPv4 is 1 here but 0 there, so an integer cast between the two enums shifts the
			/// meaning by one, and converting has to go member to member.
			/// </summary>
			PCSCFAddressType_IPv4 =	1,
			PCSCFAddressType_IPv6 =	2,
			PCSCFAddressType_IPv4v6 =	3
		};
		
		/// <summary>
		/// PDN Connection Request options.  
		/// </summary>
		public enum PDNConnRequestTypeEnum	{
			/// <summary>
			/// -1 for Undefined, then 1 to 4; 0 has no name and is what a field of this type holds
			/// until assigned.
			/// </summary>
			eAAPDNConnectionRequestType_Undefined =	-1,
			eAAPDNConnectionRequestType_InitialRequest =	1,
			eAAPDNConnectionRequestType_Handover =	2,
			eAAPDNConnectionRequestType_Unused =	3,
			eAAPDNConnectionRequestType_Emergency =	4
		};
		
		/// <summary>
		/// PDN type options.  
		/// </summary>
		public enum PDNTypeEnum	{
			/// <summary>
			/// Zero-based, IPv4 is 0; PCSCFAddressTypeEnum uses the same three labels numbered from
			/// 1.
			/// </summary>
			IPv4 =	0,
			IPv6 =	1,
			IPv4v6 =	2
		};
		
		/// <summary>
		/// Queue Navigation options.  
		/// </summary>
		public enum QueueNavigationEnum	{
			/// <summary>
			/// FIND_LAST is 1 and FIND_NEXT is 2, the reverse of SearchOrderEnum, where NEXT is 1
			/// and LAST is 2; an integer cast between the two would turn a request for the next
			/// item into one for the last.
			/// </summary>
			FIND_FIRST =	0,
			FIND_LAST =	1,
			FIND_NEXT =	2,
			FIND_PREVIOUS =	3
		};

		/// <summary>
		/// Search order options.  
		/// </summary>
		internal enum SearchOrderEnum	{
			/// <summary>
			/// Internal, so only code in this assembly can name it, unlike the public enums around
			/// it.
			/// </summary>
			FIRST =	0,
			NEXT =	1,
			LAST =	2
		};

		/// <summary>
		/// RRC State options.  
		/// </summary>
		public enum RRCStateEnum	{
			/// <summary>
			/// 0 is idle and 1 connected; idle is also the value of an unassigned field.
			/// </summary>
			RRCState_Idle =	0,
			RRCState_Connected =	1
		};

		/// <summary>
		/// Technology Mode options.  
		/// </summary>
		[Flags()]
		public enum TechnologyModeEnum			
		{
			/// <summary>
			/// Flags enum: each technology is a distinct bit, so values combine with bitwise OR. For
			/// example, TECHNOLOGY_LTE | TECHNOLOGY_CDMA_EVDO = 0x1 | 0x4 = 0x5. Test for a mode
			/// with (value &amp; TECHNOLOGY_X) != 0. A new technology must take the next unused power
			/// of two (0x20, 0x40, ...) or it will overlap existing bits.
			/// </summary>
			TECHNOLOGY_LTE = 0x00000001,
			TECHNOLOGY_CDMA_1X = 0x00000002,
			TECHNOLOGY_CDMA_EVDO = 0x00000004,
			TECHNOLOGY_UMTS_WCDMA = 0x00000008,
			/// <summary>
			/// 0x10 is decimal 16, the fifth bit. A zero value means no technology
			/// (TECHNOLOGY_UNKNOWN).
			/// </summary>
			TECHNOLOGY_UMTS_GSM = 0x00000010,
			/// <summary>The E2010's technologies, all of the above: a test against it holds for any of them.</summary>
			TECHNOLOGY_E2010 = TECHNOLOGY_LTE | TECHNOLOGY_CDMA_1X | TECHNOLOGY_CDMA_EVDO | TECHNOLOGY_UMTS_WCDMA | TECHNOLOGY_UMTS_GSM,
			/// <summary>
			/// Zero sets no bit, so (value &amp; TECHNOLOGY_UNKNOWN) != 0 is false for every value;
			/// test for it with equality. With [Flags], ToString prints 0 as TECHNOLOGY_UNKNOWN,
			/// prints 0x1F (1 + 2 + 4 + 8 + 16 = 31) as TECHNOLOGY_E2010 because that exact value
			/// has a name, and prints 0x3 as "TECHNOLOGY_LTE, TECHNOLOGY_CDMA_1X".
			/// </summary>
			TECHNOLOGY_UNKNOWN = 0
		};

		/// <summary>
		/// Radio Technology options.  
		/// </summary>
		public enum RadioTechnologyEnum
		{
			/// <summary>
			/// Numbered 1 to 6; 0 has no name.
			/// </summary>
			eAARadioTechnology_eutra =	1,
			eAARadioTechnology_geran =	2,
			eAARadioTechnology_utra_FDD =	3,
			eAARadioTechnology_utra_TDD =	4,
			eAARadioTechnology_cdma2000_HRPD =	5,
			eAARadioTechnology_cdma2000_1xRTT =	6
		};

		/// <summary>
		/// Redirect Cause options.  
		/// </summary>
		public enum RedirectCauseEnum
		{
			/// <summary>
			/// Two causes, 0 and 1; other is 0 and so the default.
			/// </summary>
			eAARedirectCause_other =	0,
			eAARedirectCause_loadBalancingTAUrequired =	1
		};

		/// <summary>
		/// Configure Type options.  
		/// </summary>
		public enum ConfigureTypeEnum	{
			/// <summary>
			/// Each value 0 to 6 picks one kind of configuration item; these are exclusive choices,
			/// not flags, so OR-ing two of them gives a different member or an unnamed value, e.g.
			/// 1 | 2 = 3.
			/// </summary>
			eAAConfigureType_srsDedicated =	0,
			eAAConfigureType_srsCommon =	1,
			eAAConfigureType_sib2Barring =	2,
			eAAConfigureType_sib1Emergency =	3,
			eAAConfigureType_NotConfigureAfterCP =	4,
			eAAConfigureType_srsChoiceDependence =	5,
			eAAConfigureType_sib2ulBandwidth =	6
		};

		/// <summary>
		/// SRS-Common Configure Choice options.  
		/// </summary>
		public enum SRSCommonConfigureChoiceEnum{
			/// <summary>
			/// release is 0 and setup is 1, so an unassigned field means release.
			/// </summary>
			eAASRSCommonConfigureChoice_release =	0,
			eAASRSCommonConfigureChoice_setup =	1
		};

		/// <summary>
		/// SRS-Common Subframe options.  
		/// </summary>
		public enum SRSCommonSubframeEnum{
			/// <summary>
			/// The number after sc equals the value, sc0 = 0 through sc15 = 15, so an index 0 to 15
			/// casts straight to its member; 16 or more gives an unnamed value.
			/// </summary>
			eAASRSCommonSubframe_sc0 =	0,
			eAASRSCommonSubframe_sc1 =	1,
			eAASRSCommonSubframe_sc2 =	2,
			eAASRSCommonSubframe_sc3 =	3,
			eAASRSCommonSubframe_sc4 =	4,
			eAASRSCommonSubframe_sc5 =	5,
			eAASRSCommonSubframe_sc6 =	6,
			eAASRSCommonSubframe_sc7 =	7,
			eAASRSCommonSubframe_sc8 =	8,
			eAASRSCommonSubframe_sc9 =	9,
			eAASRSCommonSubframe_sc10 =	10,
			eAASRSCommonSubframe_sc11 =	11,
			eAASRSCommonSubframe_sc12 =	12,
			eAASRSCommonSubframe_sc13 =	13,
			eAASRSCommonSubframe_sc14 =	14,
			eAASRSCommonSubframe_sc15 =	15
		};

		/// <summary>
		/// SRS-Common BandWidth options.  
		/// </summary>
		public enum SRSCommonBandWidthEnum{
			/// <summary>
			/// bw0 to bw7 carry 0 to 7, matching the digit in the name.
			/// </summary>
			eAASRSCommonBandWidth_bw0 =	0,
			eAASRSCommonBandWidth_bw1 =	1,
			eAASRSCommonBandWidth_bw2 =	2,
			eAASRSCommonBandWidth_bw3 =	3,
			eAASRSCommonBandWidth_bw4 =	4,
			eAASRSCommonBandWidth_bw5 =	5,
			eAASRSCommonBandWidth_bw6 =	6,
			eAASRSCommonBandWidth_bw7 =	7
		};

		/// <summary>
		/// SRS-Dedicated Type Choice options.  
		/// </summary>
		public enum SRSDeciatedChoiceEnum{
			/// <summary>
			/// Same release 0, setup 1 numbering as SRSCommonConfigureChoiceEnum.
			/// </summary>
			eAASRSDeciatedChoice_release =	0,
			eAASRSDeciatedChoice_setup =	1
		};

		/// <summary>
		/// SRS-Dedicated BandWidth options.  
		/// </summary>
		public enum SRSDeciatedBandWidthEnum{
			/// <summary>
			/// Four values, 0 to 3, matching the digit in the name.
			/// </summary>
			eAASRSDeciatedBandWidth_bw0 =	0,
			eAASRSDeciatedBandWidth_bw1 =	1,
			eAASRSDeciatedBandWidth_bw2 =	2,
			eAASRSDeciatedBandWidth_bw3 =	3
		};

		/// <summary>
		/// SRS-Dedicated HoppingBandWidth options.  
		/// </summary>
		public enum SRSDeciatedHoppingBandWidthEnum{
			/// <summary>
			/// hbw0 to hbw3 carry 0 to 3, matching the digit in the name.
			/// </summary>
			eAASRSDeciatedHoppingBandWidth_hbw0 =	0,
			eAASRSDeciatedHoppingBandWidth_hbw1 =	1,
			eAASRSDeciatedHoppingBandWidth_hbw2 =	2,
			eAASRSDeciatedHoppingBandWidth_hbw3 =	3
		};

		/// <summary>
		/// SRS-Dedicated Field options.  
		/// </summary>
		public enum SRSDedicatedFieldEnum{
			/// <summary>
			/// Picks which single field of the dedicated configuration an operation refers to,
			/// numbered 0 to 8 in the listed order; enabled is 0 and so the default.
			/// </summary>
			eAASRSDedicatedField_enabled =	0,
			eAASRSDedicatedField_TypeChoice =	1,
			eAASRSDedicatedField_bandwith =	2,
			eAASRSDedicatedField_hoppingbandwith =	3,
			eAASRSDedicatedField_fredompos =	4,
			eAASRSDedicatedField_duration =	5,
			eAASRSDedicatedField_configindex =	6,
			eAASRSDedicatedField_transcomb =	7,
			eAASRSDedicatedField_cyclicshift =	8
		};

		/// <summary>
		/// SRS-Dedicated Cyclicshift options.  
		/// </summary>
		public enum SRSCyclicShiftEnum{
			/// <summary>
			/// cs0 to cs7 carry 0 to 7, matching the digit in the name.
			/// </summary>
			eAASRSCyclicShift_cs0 =	0,
			eAASRSCyclicShift_cs1 =	1,
			eAASRSCyclicShift_cs2 =	2,
			eAASRSCyclicShift_cs3 =	3,
			eAASRSCyclicShift_cs4 =	4,
			eAASRSCyclicShift_cs5 =	5,
			eAASRSCyclicShift_cs6 =	6,
			eAASRSCyclicShift_cs7 =	7
		};
		
		/// <summary>
		/// Statistics Logging Level options.  
		/// </summary>
		public enum StatsLoggingLevelEnum	{
			/// <summary>
			/// Levels 1 and 2; 0 has no name.
			/// </summary>
			eAALoggingLevel_PHYandMAC =	1,
			eAALoggingLevel_RLC =	2
		};
		
		/// <summary>
		/// Modulation options.  
		/// </summary>
		public enum ModulationEnum	{
			/// <summary>
			/// The value is a position in the list, not the number in the name: 16QAM is 1 and
			/// 64QAM is 2.
			/// </summary>
			eAAModulation_QPSK =	0,
			eAAModulation_16QAM =	1,
			eAAModulation_64QAM =	2
		};
		
		/// <summary>
		/// SIP Message Available callback.  
		/// </summary>
		public delegate void SIPMessageAvailableWrapperHandler(int ServerNum, int InstanceID);

		/// <summary>
		/// Test configuration file loader callback.  
		/// </summary>
		private delegate DLSResultEnum delLoadTestConfigurationFile(string TestConfigurationFile);
		
		/// <summary>
		/// SPS Configuration options.  
		/// </summary>
		public enum SPSConfigurationEnum	{
			/// <summary>
			/// UL_Only 0, DL_Only 1, DL_and_UL 2, None 3; None is last, so it is not the default,
			/// and an unassigned field holds UL_Only.
			/// </summary>
			eAASPSDirection_UL_Only =	0,
			eAASPSDirection_DL_Only =	1,
			eAASPSDirection_DL_and_UL =	2,
			eAASPSDirection_None =	3
		};

		/// <summary>
		/// SPS simpicit ReleaseAfter options.  
		/// </summary>
		public enum SPSimpicitReleaseAfterEnum	{
			/// <summary>
			/// The value is a position, not the number in the name: e2 is 0 and e8 is 3.
			/// </summary>
			eAASPSimpicitReleaseAfter_e2 =	0,
			eAASPSimpicitReleaseAfter_e3 =	1,
			eAASPSimpicitReleaseAfter_e4 =	2,
			eAASPSimpicitReleaseAfter_e8 =	3
		};

		/// <summary>
		/// SPS Interval options.  
		/// </summary>
		public enum SPSIntervalEnum		{
			/// <summary>
			/// Position index again: sf10 is 0 and sf640 is 9, so a subframe count cannot be cast
			/// straight in; casting 20 gives an unnamed value, while sf20 is 1.
			/// </summary>
			eAASPSInterval_sf10 =	0,
			eAASPSInterval_sf20 =	1,
			eAASPSInterval_sf32 =	2,
			eAASPSInterval_sf40 =	3,
			eAASPSInterval_sf64 =	4,
			eAASPSInterval_sf80 =	5,
			eAASPSInterval_sf128 =	6,
			eAASPSInterval_sf160 =	7,
			eAASPSInterval_sf320 =	8,
			eAASPSInterval_sf640 =	9
		};

		/// <summary>
		/// SRVCC type options.  
		/// </summary>
		public enum SRVCCTypeEnum{
			/// <summary>
			/// Three types 0 to 2; None is 0 and so the value of an unassigned field.
			/// </summary>
			eAASRVCCType_None =	0,
			eAASRVCCType_CS_Only =	1,
			eAASRVCCType_CSPS =	2
		};

		/// <summary>
		/// Max HARQ Transmission options.  
		/// </summary>
		public enum MaxHARQTxEnum			{
			/// <summary>
			/// Position index: n1 to n8 are 0 to 7, so value = n - 1 holds only up to n8; after
			/// that the step widens, n10 is 8 and n28 is 13.
			/// </summary>
			eAAMaxHARQTx_n1 =	0,
			eAAMaxHARQTx_n2 =	1,
			eAAMaxHARQTx_n3 =	2,
			eAAMaxHARQTx_n4 =	3,
			eAAMaxHARQTx_n5 =	4,
			eAAMaxHARQTx_n6 =	5,
			eAAMaxHARQTx_n7 =	6,
			eAAMaxHARQTx_n8 =	7,
			eAAMaxHARQTx_n10 =	8,
			eAAMaxHARQTx_n12 =	9,
			eAAMaxHARQTx_n16 =	10,
			eAAMaxHARQTx_n20 =	11,
			eAAMaxHARQTx_n24 =	12,
			eAAMaxHARQTx_n28 =	13
		};

		/// <summary>
		/// Trigger Type options.  
		/// </summary>
		public enum TriggerTypeEnum			{
			/// <summary>
			/// EUTRA events A1 to A5 take 0 to 4, IRAT events B1 and B2 take 5 and 6, the
			/// periodical variants 7 to 11, and NotSupported is 12, the highest value.
			/// </summary>
			eAATriggerTypeEUTRA_EventA1 =	0,
			eAATriggerTypeEUTRA_EventA2 =	1,
			eAATriggerTypeEUTRA_EventA3 =	2,
			eAATriggerTypeEUTRA_EventA4 =	3,
			eAATriggerTypeEUTRA_EventA5 =	4,
			eAATriggerTypeIRAT_EventB1 =	5,
			eAATriggerTypeIRAT_EventB2 =	6,
			eAATriggerTypeEUTRA_Periodical_reportStrongestCells =	7,
			eAATriggerTypeEUTRA_Periodical_reportCGI =	8,
			eAATriggerTypeIRAT_Periodical_reportStrongestCells =	9,
			eAATriggerTypeIRAT_Periodical_reportStrongestCellsForSON =	10,
			eAATriggerTypeIRAT_Periodical_reportCGI =	11,
			eAATriggerType_NotSupported =	12
		};

		/// <summary>
		/// Loop modes A, B and C are 0, 1 and 2; A is the default.
		/// </summary>
		public enum UETestLoopModeTypeEnum	{
			eAAUETestLoopMode_A =	0,
			eAAUETestLoopMode_B =	1,
			eAAUETestLoopMode_C =	2
		};

		/// <summary>
		/// Reset Options In EnsureIdle options.  
		/// </summary>
		public enum ResetOptionsInEnsureIdleEnum	{
			/// <summary>
			/// NO_RESET is 0, so an unassigned field means no reset; FAST_RESET is 1 and FULL_RESET
			/// 2.
			/// </summary>
			NO_RESET =	0,
			FAST_RESET =	1,
			FULL_RESET =	2
		};
		// The eAirAccess result and message types, reached through this class by the steps (same
		// names as eAirAccessInterfaces; the queue calls match them by name).
		public enum eAAResultEnum { eAAResult_Reserved, eAAResult_EPSAttachRequested, eAAResult_EPSAttach, eAAResult_EPSAuthentication, eAAResult_EMMStateUpdate, eAAResult_ECMStateUpdate, eAAResult_EPSServiceRequested, eAAResult_EPSDetach, eAAResult_S1UEContextEstablished, eAAResult_IPv6RouterSolicitation, eAAResult_IPv6RouterAdvertisement, eAAResult_UEAttachedToPDN, eAAResult_LTEASSecurity, eAAResult_LTERRCConnection, eAAResult_LTERRCConnectionReleased, eAAResult_LTEUnexpectedRRCError, eAAResult_LTEStatistics, eAAResult_RRCStateUpdate, eAAResult_LTENASSecurity, eAAResult_EPSAuthenticationResync, eAAResult_EPSPDNConnect, eAAResult_EPSPDNDisonnect, eAAResult_EPSConnectedPDNList, eAAResult_EPSDedicatedBearerActivate, eAAResult_EPSDedicatedBearerDeactivate, eAAResult_LTERRCConnectionReleaseWithRedirect, eAAResult_InstrumentConnectionLost, eAAResult_RadioLinkFailure, eAAResult_CellReselectionResult, eAAResult_HandoverCommandInitiated, eAAResult_HandoverResult, eAAResult_SIPMessageReceived, eAAResult_SIPMessageSent, eAAResult_CellRedirectionResult, eAAResult_LTERRCReestablishment, eAAResult_MeasurementReport, eAAResult_LTE_UECapablilityInformation, eAAResult_EPSExtendedServiceRequested, eAAResult_LTE_SFNReportInd, eAAResult_LTE_TimeSync, eAAResult_IMSMsgFlowUserEvent, eAAResult_EPSDefaultBearerActivate, eAAResult_IMSMsgFlowWaitEvent, eAAResult_SIPMessageAvailable, eAAResult_LoopbackTraffic, eAAResult_ForwardTraffic, eAAResult_EPSTrackingAreaUpdate, eAAResult_IMSAuthentication, eAAResult_IMSAKAKeyValues, eAAResult_IMSIPSecTunnelSetupStatus, eAAResult_LTEDlGenericNasTransportResult, eAAResult_UlNasGenericTransportMsg, eAAResult_MeasurementConfigFailCause, eAAResult_IMSAuthenticationResync, eAAResult_LTESmsOverSGResult, eAAResult_LTETAURequest, eAAResult_LTETAUAccept, eAAResult_EPSAttachAccept, eAAResult_EPSCsServiceNotification, eAAResult_Paging, eAAResult_UEContextModification, eAAResult_EPSDedicatedBearerModify, eAAResult_LTESendingMTSmsOverSGResult, eAAResult_LTECellRedirectionResult, eAAResult_CSFBResult, eAAResult_LTEMOSmsOverSGReceivedResult, eAAResult_SPSActivated, eAAResult_SPSReleased, eAAResult_SPSConfigFailCause, eAAResult_NHStatus, eAAResult_UE_SRVCCCapability, eAAResult_TC_ActivateTestMode, eAAResult_TC_ActivateTestModeComplete, eAAResult_TC_DeactivateTestMode, eAAResult_TC_DeactivateTestModeComplete, eAAResult_TC_CloseUETestLoop, eAAResult_TC_CloseUETestLoopComplete, eAAResult_TC_OpenUETestLoop, eAAResult_TC_OpenUETestLoopComplete, eAAResult_ePDGIKEv2DecodingKeysResult = 81, eAAResult_ePDGPDNConnect, eAAResult_ePDGPDNDisconnect, eAAResult_EPDGConnectedPDNList, eAAResult_IKEv2AuthenticationStatus, eAAResult_EPSServiceRejected, eAAResult_IPInactivityTimerExpired, eAAResult_ContentionResolutionFailure, eAAResult_ContentionResolutionTimeout, eAAResult_eMMRegisterFailed, eAAResult_MobilityFromEutranCommand, eAAResult_CustomizedSIPMessageAvailable, eAAResult_IPTransportSizeCheckingInit, eAAResult_IPTransportSizeCheckingResult, eAAResult_RachPreamble = 96, eAAResult_LTERRCConnectionReleaseWithIdleModeMobilityControlInfo, eAAResult_UE_1xRTTDualRxCapability, eAAResult_PHR, eAAResult_CDMAGeneralCDMAPage, eAAResult_CDMAPageResponse, eAAResult_CDMARegistration = 1000, eAAResult_CallEstablished, eAAResult_CallTerminated, eAAResult_MSOrigination, eAAResult_StdAuthentication, eAAResult_SMSMsgReceived = 1009, eAAResult_DataLinkEstablished = 1013, eAAResult_DataLinkTerminated, eAAResult_DataLinkReEstablished, eAAResult_DataLinkDormant, eAAResult_PPPInactivityTimerExpired, eAAResult_PPPTerminationInitiated, eAAResult_MOIPRegistration = 1022, eAAResult_UATIAssigned = 1031, eAAResult_UmPPPAuthentication = 1036, eAAResult_ANSessionClosed = 1040, eAAResult_ANConnectionOpened = 1051, eAAResult_SessionConfigured = 1052, eAAResult_PPPResyncDetected = 1053, eAAResult_VSNCPNegotiation = 1054, eAAResult_VSNCPTermination = 1055, eAAResult_CDMAUEAttachedToPDN = 1056, eAAResult_UEDetachedFromPDN = 1057, eAAResult_EAPAKAPrimeResync = 1058, eAAResult_EHRPDNegotiated   = 1060, eAAResult_A13SimStatus = 1061, eAAResult_RSMsgReceived = 1062, eAAResult_FCHFrameStatistics = 1064, eAAResult_SMSMsgSent = 1065, eAAResult_MTCallInitiated = 1066, eAAResult_SMSDANResult = 1067, eAAResult_L3LogParameters = 1068, eAAResult_ForwardTrafficInitiated = 1069, eAAResult_AAHSTestEvent = 2000, eAAResult_PSCallEstablished, eAAResult_CSCallEstablished, eAAResult_UTRANCallReleased, eAAResult_AAHSHardHandoverResult, eAAResult_AAHSCallDrop, eAAResult_AAHSSoftHandoverStart, eAAResult_AAHSSoftHandoverResult, eAAResult_AAHSRRCRecoveryResult, eAAResult_AAHSReselection, eAAResult_AAHSRRCState, eAAResult_AAHSHardHandoverStart, eAAResult_CASCellAdd = 3000, eAAResult_CASCellRelease, eAAResult_CASCellActivate, eAAResult_CASCellDeactivate, eAAResult_CAEnableMacSchedule, eAAResult_CADisableMacSchedule, eAAResult_CAEnableCQIReport, eAAResult_GPRSSuspensionRequest = 2016, eAAResult_GSMCallReleased =2017, eAAResult_GSMChannelRelease, eAAResult_GSMFastReturnComplete, eAAResult_XCAPMessageAvailable = 5000, AAResult_Origination, CreateBearerReqResult, CreateBearerRspSentResult, PDNConnectRspResult, RCVD_EPS_EXTENDED_SERVICE_RESULT, Shh2, SignalingInformation_CellReselectionDetails, eAAResultEPSAuthentication, eAAResultEnum_EPSAttach, eAAResultUEContextModificationWithCSFBEnded, eAAResult_CallSetupCompleted, eAAResult_EPSPDNDisConnect, eAAResult_LTEReleaseUEContextCompleted, eAAResult_LTE_SolicitedUEContextEstablishedDetails, eAAResult_TrackingAreaUpdateResult, eAAResult_ePDGApnRequest, eAA_LTE_EPDGPDNConnectionResultDetails, eAA_LTE_EPSPDNConnectionResultDetails, eAA_LTE_LTERedirectionResultDetails, eAA_LTE_UEAttachedToPDNDetails, eAA_ReleaseUEContext, eAA_WiMAX_ServiceRequestDetails }
		/// <summary>
		/// The result enum above counts on from each explicit anchor: its first run ends at
		/// TC_OpenUETestLoopComplete = 78, so 79, 80 and 95 are unnamed; CDMARegistration = 1000
		/// makes CallEstablished 1001; the AAHS run from 2000 ends at 2011 and the CAS run from
		/// 3000 ends at 3006, so GPRSSuspensionRequest = 2016 collides with neither. Adding a
		/// member inside a run moves every later member of that run up by one. The message-type
		/// enum here has no explicit values: ALL_MESSAGE 0, Any 1, LTERRC_MeasurementReport 2.
		/// </summary>
		public enum eAAMessageTypeEnum { eAAMessageType_ALL_MESSAGE, eAAMessageType_Any, eAAMessageType_LTERRC_MeasurementReport }
		/// <summary>
		/// Has no members, so its only values are the default 0 or an int cast in; Enum.GetValues
		/// returns an empty array for it.
		/// </summary>
		public enum eAAConstStringEnum { }
		#endregion Nested Types ---------------------------------------------------------
	}
}
