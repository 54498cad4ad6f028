/*
 * Packs a GSM radio-resource message identity into one int: the category number times 10000 plus
 * the message number within that category, so CIPH_CIPHERING_MODE_COMMAND is 3 * 10000 + 53 =
 * 30053. The two static methods split such a value into a LogicalChannel and a message number, and
 * build one back from that pair. The rebuild checks its result against the defined members. The
 * class is abstract with a protected constructor and holds no state, so all use goes through the
 * nested enums and the static methods.
 */
using System;

using static DevelopmentLibraryServices.SS.UMTS.WCDMA.RRCSignalingQueue;

namespace DLTestCaseSteps.DTO
{
    public abstract class GSMOTAMessageConvertor
    {
        #region Types and Constants
        /// <summary>
        /// Width of each category band. Every message number in the enum stays below it, so the
        /// quotient by this value gives the category and the remainder gives the message.
        /// </summary>
        const int CONVERSION_FACTOR = 10000;

        public enum GSMOTAMessageType
        {
            /// <summary>
            /// Returned when a rebuilt value matches no member. Split by the first method, it gives
            /// channel 0 and message number -1, because integer division truncates toward zero.
            /// </summary>
            UNKNOWN_GSM_OTA_MESSAGE = -1,

	        /// <summary>
	        /// Category 0 has no band offset, so its value is just its message number.
	        /// </summary>
	        APPL_APPLICATION_INFORMATION = 56,

            CHAN_EST_ADDITIONAL_ASSIGNMENT = (CONVERSION_FACTOR + 59),
	        CHAN_EST_DTM_ASSIGNMENT_FAILURE = (CONVERSION_FACTOR + 72),
            CHAN_EST_DTM_REJECT = (CONVERSION_FACTOR + 73),
            CHAN_EST_DTM_REQUEST = (CONVERSION_FACTOR + 74),
            CHAN_EST_IMMEDIATE_aSSIGNMENT = (CONVERSION_FACTOR + 63),
	        CHAN_EST_IMMEDIATE_ASSIGNMENT_EXTENDED = (CONVERSION_FACTOR + 57),
            CHAN_EST_IMMEDIATE_ASSIGNMENT_REJECT = (CONVERSION_FACTOR + 58),
            CHAN_EST_PACKET_ASSIGNMENT = (CONVERSION_FACTOR + 75),
	        CHAN_EST_RR_INITIALISATION_REQUEST = (CONVERSION_FACTOR + 60),
            CHAN_REL_CHANNEL_RELEASE = (2 * CONVERSION_FACTOR + 13),
            CHAN_REL_PARTIAL_RELEASE = (2 * CONVERSION_FACTOR + 10),
            CHAN_REL_PARTIAL_RELEASE_COMPLETE = (2 * CONVERSION_FACTOR + 15),
            CIPH_CIPHERING_MODE_COMMAND = (3 * CONVERSION_FACTOR + 53),
            CIPH_CIPHERING_MODE_COMPLETE = (3 * CONVERSION_FACTOR + 50),

	        CONF_CHANGE_CONFIGURATION_CHANGE_ACK = (4 * CONVERSION_FACTOR + 49),
	        CONF_CHANGE_CONFIGURATION_CHANGE_COMMAND = (4 * CONVERSION_FACTOR + 48),
	        CONF_CHANGE_CONFIGURATION_CHANGE_REJECT = (4 * CONVERSION_FACTOR + 51),
 

	        HANDOVER_ASSIGNMENT_COMMAND = (5 * CONVERSION_FACTOR + 46),
            HANDOVER_ASSIGNMENT_COMPLETE = (5 * CONVERSION_FACTOR + 41),
            HANDOVER_ASSIGNMENT_FAILURE = (5 * CONVERSION_FACTOR + 47),
            HANDOVER_DTM_ASSIGNMENT_COMMAND = (5 * CONVERSION_FACTOR + 76),
            HANDOVER_HANDOVER_COMMAND = (5 * CONVERSION_FACTOR + 43),
            HANDOVER_HANDOVER_COMPLETE = (5 * CONVERSION_FACTOR + 44),
            HANDOVER_HANDOVER_FAILURE = (5 * CONVERSION_FACTOR + 40),
            HANDOVER_PDCH_ASSIGNMENT_COMMAND = (5 * CONVERSION_FACTOR + 35),
            HANDOVER_PHYSICAL_INFORMATION = (5 * CONVERSION_FACTOR + 45),
            HANDOVER_RR_CELL_CHANGE_ORDER = (5 * CONVERSION_FACTOR + 8),

            MISC_CHANNEL_MODE_MODIFY = ( 6 * CONVERSION_FACTOR + 16),
            MISC_CHANNEL_MODE_MODIFY_ASKNOWLEDGE = ( 6 * CONVERSION_FACTOR + 23),
            MISC_CLASSMARK_CHANGE = (6 * CONVERSION_FACTOR + 22),
            MISC_CLASSMARK_ENQUIRY = (6*CONVERSION_FACTOR + 19),
            MISC_DTM_INFORMATION = ( 6 * CONVERSION_FACTOR + 77),
            MISC_EXTENDED_MEASUREMENT_ORDER = ( 6 * CONVERSION_FACTOR + 55),
            MISC_EXTENDED_MEASUREMENT_REPORT = ( 6 * CONVERSION_FACTOR + 54),
            MISC_FREQUENCY_REDEFINITION = ( 6 * CONVERSION_FACTOR + 20),
            MISC_GPRS_SUSPENSION_REQUEST = ( 6 * CONVERSION_FACTOR + 52),
            MISC_MEASUREMENT_REPORT = ( 6 * CONVERSION_FACTOR + 21),
	        MISC_RR_STATUS = (6 * CONVERSION_FACTOR + 18),

            PAG_NOTIF_CDMA2000_CLASSMARK_CHANGE = (7 * CONVERSION_FACTOR + 98),
	        PAG_NOTIF_INTER_SYSTEM_TO_CDMA2000_HANDOVER_COMMAND = (7 * CONVERSION_FACTOR + 100),
	        PAG_NOTIF_INTER_SYSTEM_TO_UTRAN_HANDOVER_COMMAND = (7 * CONVERSION_FACTOR + 99),
            PAG_NOTIF_NOTIFICATION_NCH = (7 * CONVERSION_FACTOR + 32),
            PAG_NOTIF_NOTIFICATION_RESPONSE = (7 * CONVERSION_FACTOR + 38),
            PAG_NOTIF_PACKET_NOTIFICATION = (7 * CONVERSION_FACTOR + 78),
            PAG_NOTIF_PAGING_REQUEST_1 = (7 * CONVERSION_FACTOR + 33),
	        PAG_NOTIF_PAGING_REQUEST_2 = (7 * CONVERSION_FACTOR + 34),
	        PAG_NOTIF_PAGING_REQUEST_3 = (7 * CONVERSION_FACTOR + 36),
            PAG_NOTIF_PAGING_RESPONSE = (7 * CONVERSION_FACTOR + 39),
            PAG_NOTIF_UTRAN_CLASSMARK_CHANGE = (7 * CONVERSION_FACTOR + 96),
            SYSINFO_SYSTEM_INFORMATION_TYPE_1 = (8 * CONVERSION_FACTOR + 25),
            /// <summary>
            /// Message number 0 in band 8, so the value equals the band start, 80000.
            /// </summary>
            SYSINFO_SYSTEM_INFORMATION_TYPE_13 = ( 8 * CONVERSION_FACTOR),
            SYSINFO_SYSTEM_INFORMATION_TYPE_16 = ( 8 * CONVERSION_FACTOR + 61),
            SYSINFO_SYSTEM_INFORMATION_TYPE_17 = ( 8 * CONVERSION_FACTOR + 62),
            SYSINFO_SYSTEM_INFORMATION_TYPE_18 = (8 * CONVERSION_FACTOR + 64),
            SYSINFO_SYSTEM_INFORMATION_TYPE_19 = (8 * CONVERSION_FACTOR + 65),
            SYSINFO_SYSTEM_INFORMATION_TYPE_2 = (8 * CONVERSION_FACTOR + 26),
            SYSINFO_SYSTEM_INFORMATION_TYPE_20 = (8*CONVERSION_FACTOR + 66),
            SYSINFO_SYSTEM_INFORMATION_TYPE_2BIS = (8 * CONVERSION_FACTOR + 2),
            SYSINFO_SYSTEM_INFORMATION_TYPE_2QUATER = (8 * CONVERSION_FACTOR + 7),
            SYSINFO_SYSTEM_INFORMATION_TYPE_2TER = (8 * CONVERSION_FACTOR + 3),
            SYSINFO_SYSTEM_INFORMATION_TYPE_3 = (8 * CONVERSION_FACTOR + 27),
            SYSINFO_SYSTEM_INFORMATION_TYPE_4 = (8 * CONVERSION_FACTOR + 28),
            SYSINFO_SYSTEM_INFORMATION_TYPE_5 = (8 * CONVERSION_FACTOR + 29),
            SYSINFO_SYSTEM_INFORMATION_TYPE_5BIS = (8 * CONVERSION_FACTOR + 5),
            SYSINFO_SYSTEM_INFORMATION_TYPE_5TER = (8 * CONVERSION_FACTOR + 6),
            SYSINFO_SYSTEM_INFORMATION_TYPE_6 = (8 * CONVERSION_FACTOR + 30),
            SYSINFO_SYSTEM_INFORMATION_TYPE_7 = (8 * CONVERSION_FACTOR + 31),
            SYSINFO_SYSTEM_INFORMATION_TYPE_8 = (8 * CONVERSION_FACTOR + 24),
            SYSINFO_SYSTEM_INFORMATION_TYPE_9 = (8 * CONVERSION_FACTOR + 4),

            VGCS_UPL_CTRL_TALKER_INDICATION = (9 * CONVERSION_FACTOR + 17),
            VGCS_UPL_CTRL_UPLINK_BUSY = (9 * CONVERSION_FACTOR + 42),
            VGCS_UPL_CTRL_UPLINK_RELEASE = (9 * CONVERSION_FACTOR + 14),
            VGCS_UPL_CTRL_VGCS_UPLINK_GRANT = (9 * CONVERSION_FACTOR + 9)
        }

        /// <summary>
        /// Ordinals 0 to 9 follow the same order as the multipliers in GSMOTAMessageType, so a
        /// value's quotient by CONVERSION_FACTOR is the ordinal of its category here. The static
        /// methods do not use this enum themselves.
        /// </summary>
        public enum GeranRRProtocolMessageCategory
        {
            ApplicationMessageMessage = 0,
            ChannelEstablishmentMessage ,
            ChannelReleaseMessage ,
            CipheringMessage ,
            ConfigurationChangeMessage ,
            HandoverMessage ,
            MiscellaneousMessage ,
            PagingAndNotificationMessage ,
            SystemInformationMessage ,
            VgcsUplinkControlMessage 
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Splits an encoded message type back into its band and offset. No validation is done, so
        /// any input, defined or not, yields an answer.
        /// </summary>
        public static void RRCMsgType2LogicChAndMsgTypeNum(GSMOTAMessageConvertor.GSMOTAMessageType type,
                                                           out LogicalChannel logicCh, out int msgTypeNum)
        {
            // Integer division drops the message number: 50043 (HANDOVER_HANDOVER_COMMAND) / 10000
            // gives 5, which is cast to LogicalChannel as it stands.
            logicCh = (LogicalChannel)((int)type / CONVERSION_FACTOR);
            // Subtracting the band start leaves the offset: 50043 - 5 * 10000 = 43.
            msgTypeNum = (int)type - (int)logicCh * CONVERSION_FACTOR;
        }

        /// <summary>
        /// Reverses the split. msgTypeNum must lie from 0 to 9999 to stay inside the band of
        /// logicCh; otherwise the sum lands in a neighbouring band, as channel 1 with 10013 gives
        /// 20013, CHAN_REL_CHANNEL_RELEASE.
        /// </summary>
        public static GSMOTAMessageType LogicChAndMsgTypeNum2OTAMsgType(LogicalChannel logicCh,
                                                                        int msgTypeNum)
        {
            int msgTypeID = (int)logicCh * CONVERSION_FACTOR + msgTypeNum;
            // Enum.IsDefined guards the cast, so a pair with no member, such as channel 3 with
            // number 99 (30099), returns UNKNOWN_GSM_OTA_MESSAGE rather than an unnamed enum
            // value.
            if (Enum.IsDefined(typeof(GSMOTAMessageConvertor.GSMOTAMessageType), msgTypeID))
                return (GSMOTAMessageConvertor.GSMOTAMessageType)msgTypeID;
            else
                return GSMOTAMessageType.UNKNOWN_GSM_OTA_MESSAGE;
        }

        /// <summary>
        /// Protected and empty. Because the class is abstract, nothing outside a subclass can
        /// create an instance, and the static members need none.
        /// </summary>
        protected GSMOTAMessageConvertor()
        {
        }
        #endregion
    }
}
