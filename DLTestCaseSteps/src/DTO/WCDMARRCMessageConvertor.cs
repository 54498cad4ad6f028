/*
 * Packs a WCDMA RRC message identity into one int: the logical channel band times 10000 plus the
 * message number on that channel, so UL_DCCH_MeasurementReport is 2 * 10000 + 8 = 20008. The two
 * static methods split such a value into a LogicalChannel and a number, and rebuild it from that
 * pair. The rebuild falls back to UNKNOWN_WCDMA_RRC_MESSAGE for pairs that match no member. The
 * scheme is the same as in GSMOTAMessageConvertor, but band numbers mean different things: band 1
 * here holds DL_DCCH members, while in the GSM enum it holds CHAN_EST ones. So a value must be
 * decoded with the enum it came from.
 */
using System;

using static DevelopmentLibraryServices.SS.UMTS.WCDMA.RRCSignalingQueue;

namespace DLTestCaseSteps.DTO
{
    /// <summary>
    /// Holds no instance state; everything is reached through the nested enum and the static
    /// methods.
    /// </summary>
    public class WCDMARRCMessageConvertor
    {
        #region Types and Constants
        /// <summary>
        /// Band width. All message numbers here stay below 160, far under it, so division and
        /// remainder separate band and message.
        /// </summary>
        const int CONVERSION_FACTOR = 10000;

        /// <summary>
        /// By member prefix, the bands in use are 1 (DL_DCCH), 2 (UL_DCCH), 3 (DL_CCCH), 4
        /// (UL_CCCH), 5 (DL_PCCH) and 9 (BCH). No member falls in bands 0, 6, 7 or 8, so rebuilding
        /// with those channels and a number from 0 to 9999 yields UNKNOWN.
        /// </summary>
        public enum WCDMARRCMessageType
        {
            /// <summary>
            /// Only the rebuild method returns this. Splitting it gives channel 0 and number -1,
            /// since -1 / 10000 truncates to 0.
            /// </summary>
            UNKNOWN_WCDMA_RRC_MESSAGE = -1,

            /// <summary>
            /// The BCH band has members numbered 0 to 10 and 128 to 158, both runs without gaps.
            /// Numbers 11 to 127 are undefined in this band.
            /// </summary>
            BCH_MasterInformationBlock = (9 * CONVERSION_FACTOR + 128),
            BCH_SIB_CompleteAndFirst = (9 * CONVERSION_FACTOR + 8),
            BCH_SIB_CompleteSIB = (9 * CONVERSION_FACTOR + 9),
            BCH_SIB_CompletSIBList = (9 * CONVERSION_FACTOR + 7),
            BCH_SIB_FirstSegment = (9 * CONVERSION_FACTOR + 1),
            BCH_SIB_LastAndComplete = (9 * CONVERSION_FACTOR + 5),
            BCH_SIB_LastAndCompleteAndFirst = (9 * CONVERSION_FACTOR + 6),
            BCH_SIB_LastAndFirst = (9 * CONVERSION_FACTOR + 4),
            BCH_SIB_LastSegment = (9 * CONVERSION_FACTOR + 10),
            BCH_SIB_LastSegmentShort = (9 * CONVERSION_FACTOR + 3),
            /// <summary>
            /// Number 0 in band 9, so the value is exactly 90000, the band start.
            /// </summary>
            BCH_SIB_NoSegment = (9 * CONVERSION_FACTOR + 0),
            BCH_SIB_SchedulingBlock1 = (9 * CONVERSION_FACTOR + 155),
            BCH_SIB_SchedulingBlock2 = (9 * CONVERSION_FACTOR + 156),
            BCH_SIB_SubsequentSegment = (9 * CONVERSION_FACTOR + 2),
            BCH_SIB_SystemInfoType1 = (9 * CONVERSION_FACTOR + 129),
            BCH_SIB_SystemInfoType10 = (9 * CONVERSION_FACTOR + 138),
            BCH_SIB_SystemInfoType11 = (9 * CONVERSION_FACTOR + 139),
            BCH_SIB_SystemInfoType12 = (9 * CONVERSION_FACTOR + 140),
            BCH_SIB_SystemInfoType13 = (9 * CONVERSION_FACTOR + 141),
            BCH_SIB_SystemInfoType13_1 = (9 * CONVERSION_FACTOR + 142),
            BCH_SIB_SystemInfoType13_2 = (9 * CONVERSION_FACTOR + 143),
            BCH_SIB_SystemInfoType13_3 = (9 * CONVERSION_FACTOR + 144),
            BCH_SIB_SystemInfoType13_4 = (9 * CONVERSION_FACTOR + 145),
            BCH_SIB_SystemInfoType14 = (9 * CONVERSION_FACTOR + 146),
            BCH_SIB_SystemInfoType15 = (9 * CONVERSION_FACTOR + 147),
            BCH_SIB_SystemInfoType15_1 = (9 * CONVERSION_FACTOR + 148),
            BCH_SIB_SystemInfoType15_2 = (9 * CONVERSION_FACTOR + 149),
            BCH_SIB_SystemInfoType15_3 = (9 * CONVERSION_FACTOR + 150),
            BCH_SIB_SystemInfoType15_4 = (9 * CONVERSION_FACTOR + 153),
            BCH_SIB_SystemInfoType15_5 = (9 * CONVERSION_FACTOR + 157),
            BCH_SIB_SystemInfoType16 = (9 * CONVERSION_FACTOR + 151),
            BCH_SIB_SystemInfoType17 = (9 * CONVERSION_FACTOR + 152),
            BCH_SIB_SystemInfoType18 = (9 * CONVERSION_FACTOR + 154),
            BCH_SIB_SystemInfoType2 = (9 * CONVERSION_FACTOR + 130),
            BCH_SIB_SystemInfoType3 = (9 * CONVERSION_FACTOR + 131),
            BCH_SIB_SystemInfoType4 = (9 * CONVERSION_FACTOR + 132),
            BCH_SIB_SystemInfoType5 = (9 * CONVERSION_FACTOR + 133),
            BCH_SIB_SystemInfoType5_bis = (9 * CONVERSION_FACTOR + 158),
            BCH_SIB_SystemInfoType6 = (9 * CONVERSION_FACTOR + 134),
            BCH_SIB_SystemInfoType7 = (9 * CONVERSION_FACTOR + 135),
            BCH_SIB_SystemInfoType8 = (9 * CONVERSION_FACTOR + 136),
            BCH_SIB_SystemInfoType9 = (9 * CONVERSION_FACTOR + 137),

            /// <summary>
            /// Like every band in this enum, band 3 numbers its members from 0. The same number
            /// therefore recurs across bands and only the band tells them apart: number 0 is also
            /// DL_DCCH_ActiveSetUpdate at 10000 and UL_CCCH_CellUpdate at 40000.
            /// </summary>
            DL_CCCH_CellUpdateConfirm_CCCH = (3 * CONVERSION_FACTOR + 0),
            DL_CCCH_RRCConnectionReject = (3 * CONVERSION_FACTOR + 1),
            DL_CCCH_RRCConnectionRelease_CCCH = (3 * CONVERSION_FACTOR + 2),
            DL_CCCH_RRCConnectionSetup = (3 * CONVERSION_FACTOR + 3),
            DL_CCCH_URAUpdateConfirm_CCCH = (3 * CONVERSION_FACTOR + 4),

            /// <summary>
            /// Band 1 runs from 0 to 24 without gaps and band 2 from 0 to 29, so any number in
            /// those ranges resolves to a member on those channels.
            /// </summary>
            DL_DCCH_ActiveSetUpdate = (1 * CONVERSION_FACTOR + 0),
            DL_DCCH_AssistanceDataDelivery = (1 * CONVERSION_FACTOR + 1),
            DL_DCCH_CellChangeOrderFromUTRAN = (1 * CONVERSION_FACTOR + 2),
            DL_DCCH_CellUpdateConfirm = (1 * CONVERSION_FACTOR + 3),
            DL_DCCH_CounterCheck = (1 * CONVERSION_FACTOR + 4),
            DL_DCCH_DownlinkDirectTransfer = (1 * CONVERSION_FACTOR + 5),

            DL_DCCH_HandoverFromUTRANCommand_GSM = (1 * CONVERSION_FACTOR + 6),
            DL_DCCH_HandoverFromUTRANCommand_CDMA2000 = (1 * CONVERSION_FACTOR + 7),
            DL_DCCH_MeasurementControl = (1 * CONVERSION_FACTOR + 8),
            DL_DCCH_PagingType2 = (1 * CONVERSION_FACTOR + 9),
            DL_DCCH_PhysicalChannelReconfiguration = (1 * CONVERSION_FACTOR + 10),
            DL_DCCH_PhysicalSharedChannelAllocation_DCCH = (1 * CONVERSION_FACTOR + 11),
            DL_DCCH_RadioBearerReconfiguration = (1 * CONVERSION_FACTOR + 12),
            DL_DCCH_RadioBearerRelease = (1 * CONVERSION_FACTOR + 13),
            DL_DCCH_RadioBearerSetup = (1 * CONVERSION_FACTOR + 14),
            DL_DCCH_RRCConnectionRelease = (1 * CONVERSION_FACTOR + 15),
            DL_DCCH_SecurityModeCommand = (1 * CONVERSION_FACTOR + 16),
            DL_DCCH_SignallingConnectionRelease = (1 * CONVERSION_FACTOR + 17),
            DL_DCCH_TransportChannelReconfiguration = (1 * CONVERSION_FACTOR + 18),
            DL_DCCH_TransportFormatCombinationControl = (1 * CONVERSION_FACTOR + 19),
            DL_DCCH_UECapabilityEnquiry = (1 * CONVERSION_FACTOR + 20),
            DL_DCCH_UECapabilityInformationConfirm = (1 * CONVERSION_FACTOR + 21),
            DL_DCCH_UplinkPhysicalChannelControl = (1 * CONVERSION_FACTOR + 22),
            DL_DCCH_URAUpdateConfirm = (1 * CONVERSION_FACTOR + 23),
            DL_DCCH_UTRANMobilityInformation = (1 * CONVERSION_FACTOR + 24),
            /// <summary>
            /// The only member of band 5, at number 0.
            /// </summary>
            DL_PCCH_PagingType1 = (5 * CONVERSION_FACTOR + 0),

            UL_CCCH_CellUpdate = (4 * CONVERSION_FACTOR + 0),
            UL_CCCH_RRCConnectionRequest = (4 * CONVERSION_FACTOR + 1),
            UL_CCCH_URAUpdate = (4 * CONVERSION_FACTOR + 2),

            UL_DCCH_ActiveSetUpdateComplete = (2 * CONVERSION_FACTOR + 0),
            UL_DCCH_ActiveSetUpdateFailure = (2 * CONVERSION_FACTOR + 1),
            UL_DCCH_CellChangeOrderFromUTRANFailure = (2 * CONVERSION_FACTOR + 2),
            UL_DCCH_CounterCheckResponse = (2 * CONVERSION_FACTOR + 3),
			UL_DCCH_HandoverToUTRANComplete = (2 * CONVERSION_FACTOR + 4),
            UL_DCCH_InitialDirectTransfer = (2 * CONVERSION_FACTOR + 5),
			UL_DCCH_HandoverFromUTRANFailure = (2 * CONVERSION_FACTOR + 6),
            UL_DCCH_MeasurementControlFailure = (2 * CONVERSION_FACTOR + 7),
            UL_DCCH_MeasurementReport = (2 * CONVERSION_FACTOR + 8),
            UL_DCCH_PhysicalChannelReconfigurationComplete = (2 * CONVERSION_FACTOR + 9),
            UL_DCCH_PhysicalChannelReconfigurationFailure = (2 * CONVERSION_FACTOR + 10),
            UL_DCCH_RadioBearerReconfigurationComplete = (2 * CONVERSION_FACTOR + 11),
            UL_DCCH_RadioBearerReconfigurationFailure = (2 * CONVERSION_FACTOR + 12),
            UL_DCCH_RadioBearerReleaseComplete = (2 * CONVERSION_FACTOR + 13),
            UL_DCCH_RadioBearerReleaseFailure = (2 * CONVERSION_FACTOR + 14),
            UL_DCCH_RadioBearerSetupComplete = (2 * CONVERSION_FACTOR + 15),
            UL_DCCH_RadioBearerSetupFailure = (2 * CONVERSION_FACTOR + 16),
            UL_DCCH_RRCConnectionReleaseComplete = (2 * CONVERSION_FACTOR + 17),
            UL_DCCH_RRCConnectionSetupComplete = (2 * CONVERSION_FACTOR + 18),
            UL_DCCH_RRCStatus = (2 * CONVERSION_FACTOR + 19),
            UL_DCCH_SecurityModeComplete = (2 * CONVERSION_FACTOR + 20),
            UL_DCCH_SecurityModeFailure = (2 * CONVERSION_FACTOR + 21),
            UL_DCCH_SignallingConnectionReleaseRequest = (2 * CONVERSION_FACTOR + 22),
            UL_DCCH_TransportChannelReconfigurationComplete = (2 * CONVERSION_FACTOR + 23),
            UL_DCCH_TransportChannelReconfigurationFailure = (2 * CONVERSION_FACTOR + 24),
            UL_DCCH_TransportFormatCombinationControlFailure = (2 * CONVERSION_FACTOR + 25),
            UL_DCCH_UECapabilityInformation = (2 * CONVERSION_FACTOR + 26),
            UL_DCCH_UplinkDirectTransfer = (2 * CONVERSION_FACTOR + 27),
            UL_DCCH_UTRANMobilityInformationConfirm = (2 * CONVERSION_FACTOR + 28),
            UL_DCCH_UTRANMobilityInformationFailure = (2 * CONVERSION_FACTOR + 29)
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Splits a value with no validation: 20008 / 10000 gives band 2, and 20008 - 20000 gives
        /// 8. The quotient is cast to LogicalChannel as it stands.
        /// </summary>
        public static void RRCMsgType2LogicChAndMsgTypeNum(WCDMARRCMessageConvertor.WCDMARRCMessageType type,
                                                           out LogicalChannel logicCh, out int msgTypeNum)
        {
            // Integer division drops the message number; for BCH_MasterInformationBlock, 90128 /
            // 10000 = 9.
            logicCh = (LogicalChannel)((int)type / CONVERSION_FACTOR);
            // Remainder by subtraction: 90128 - 9 * 10000 = 128.
            msgTypeNum = (int)type - (int)logicCh * CONVERSION_FACTOR;
        }

        /// <summary>
        /// Rebuilds a member from a channel and a number. The number must be 0 to 9999 for the sum
        /// to stay in the channel's band; for example, channel 1 with 10008 gives 20008,
        /// UL_DCCH_MeasurementReport.
        /// </summary>
        public static WCDMARRCMessageType LogicChAndMsgTypeNum2RRCMsgType(LogicalChannel logicCh,
                                                                          int msgTypeNum)
        {
            // Same band arithmetic as the split, run backwards: channel 1 and number 16 give
            // 10016, DL_DCCH_SecurityModeCommand.
            int msgTypeID = (int)logicCh * CONVERSION_FACTOR + msgTypeNum;
            // Enum.IsDefined stops undefined sums such as 10025 (channel 1, number 25) from
            // becoming unnamed enum values; they come back as UNKNOWN_WCDMA_RRC_MESSAGE.
            if (Enum.IsDefined(typeof(WCDMARRCMessageConvertor.WCDMARRCMessageType), msgTypeID))
                return (WCDMARRCMessageConvertor.WCDMARRCMessageType)msgTypeID;
            else
                return WCDMARRCMessageType.UNKNOWN_WCDMA_RRC_MESSAGE;
        }

        #endregion
    }
}
