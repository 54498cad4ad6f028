/*
 * Declares the enumerations nested in the partial DLSUtilities class, each a plain list of named
 * selectors grouped by name prefix; nothing here reads or converts them. Apart from one explicit
 * value, members are numbered from zero in declaration order, so inserting or reordering members
 * changes the integer behind every later name. Members that share a name across enums belong to
 * separate types and can have different numbers.
 */
namespace DevelopmentLibraryServices
{
    public partial class DLSUtilities : Miroria.TestManager.IInstrument
    {
        /// <summary>
        /// With a single member, DEDICATED_RB is 0, the same as default(LTEeNODEBRLCAPIObjectEnum).
        /// </summary>
        public enum LTEeNODEBRLCAPIObjectEnum
        {
            DEDICATED_RB
        }
        /// <summary>
        /// Members are not in SIB order: CONFIGURE_SIB8 is 7 and CONFIGURE_SIB2 is 9, so a SIB
        /// number can't be worked out from these values.
        /// </summary>
        public enum LTEeNODEBRRCAPIObjectEnum
        {
            CUSTOMIZE_RRC_CONNECTION_REQUEST,
            CONFIGURE_SIB1,
            IDENTIFIERS,
            RRC_STATE_UPDATED,
            AS_SECURITY,
            CONFIGURE_SIB3,
            CONFIGURE_SIB6,
            CONFIGURE_SIB8,
            RELEASE_RRC_CONNECTION,
            CONFIGURE_SIB2,
            CONFIGURE_SI_SCHEDULER_INFO
        }
        public enum LogicalChannel
        {
            LOG_CHAN_NA_LCH,
            LOG_CHAN_DL_DCCH,
            LOG_CHAN_UL_DCCH,
            LOG_CHAN_DL_CCCH,
            LOG_CHAN_UL_CCCH,
            LOG_CHAN_DL_PCCH,
            LOG_CHAN_DL_SHCCH,
            LOG_CHAN_UL_SHCCH,
            LOG_CHAN_BCCH_FACH,
            LOG_CHAN_BCCH_BCH,
            LOG_CHAN_GSM_RR_DCCH,
            LOG_CHAN_GSM_RR_CCCH,
            LOG_CHAN_GSM_RR_FACCH,
            LOG_CHAN_GSM_RR_SACCH,
            LOG_CHAN_GSM_RR_BCCH,
            LOG_CHAN_GSM_RR_RACH,
            LOG_CHAN_DL_DTCH,
            LOG_CHAN_UL_DTCH,
            /// <summary>
            /// Gets the value 18, equal to the number of members declared before it, so it can
            /// bound a loop or size an array over the real channels only while new channels go
            /// above it.
            /// </summary>
            LOG_CHAN_MAX_LOGICAL_CH
        }
        public enum MessageDirection
        {
            /// <summary>
            /// DIRECTION_UPLINK is 0, so an unset MessageDirection reads as uplink.
            /// </summary>
            DIRECTION_UPLINK,
            DIRECTION_DOWNLINK,
        }
        public enum NASAPIObjectEnum
        {
            NASQueue,
            INSERT_NAS_MESSAGE,
            INSERT_SMS_MESSAGE
        }
        public enum PDNAPIObjectEnum
        {
            DISCONNECT,
            IS_CONNECTED
        }
        public enum QueueType
        {
            RRCSignallingQueue,
        }
        /// <summary>
        /// CALL_STATE is 4 and ACTIVESET is 5 here, while the same names in WCDMAAPIObjectEnum are
        /// 0 and 6, so converting between the two through an integer does not keep the name.
        /// </summary>
        public enum UMTSAPIObjectEnum
        {
            CLEAR_UE_INFORMATION,
            REGISTRATION,
            START_TRANSMISSION,
            STOP_TRANSMISSION,
            CALL_STATE,
            ACTIVESET
        }
        /// <summary>
        /// MOBILITY_MGMT and CUST_ATTACH_REQ match UMTSWCDMACELLNASAPIObjectEnum by value, but
        /// CUST_LAU_REQ is 2 here and 4 there, and CUST_PDP_CONTEXT_ACT_REQ is 3 here and 6 there.
        /// </summary>
        public enum UMTSGSMCELLNASAPIObjectEnum
        {
            MOBILITY_MGMT,
            CUST_ATTACH_REQ,
            CUST_LAU_REQ,
            CUST_PDP_CONTEXT_ACT_REQ
        }
        public enum UMTSGSMCELLPHYAPIObjectEnum
        {
            COMMON,
            ENABLE_CELL,
            TX_RX_POWER
        }
        /// <summary>
        /// Because BARRED_STATE takes 0, each CONFIGURE_SI_n has the value n.
        /// </summary>
        public enum UMTSGSMCELLRRAPIObjectEnum
        {
            BARRED_STATE,
            CONFIGURE_SI_1,
            CONFIGURE_SI_2,
            CONFIGURE_SI_3,
            CONFIGURE_SI_4,
        }
        public enum UMTSNASAPIObjectEnum
        {
            CUSTOMIZE_UE_ATTACH,
        }
        public enum UMTSWCDMAAPIObjectEnum
        {
            RADIO_BEARER_TEST_MODE,
            ESTABLISH_CS_CALL
        }
        public enum UMTSWCDMACELLMACAPIObjectEnum
        {
            MAC_ENTITY,
            MAC_TRANSPORT_BLKSIZE_SELECTION,
            MAC_CQITOTFRC_MAPPING,
            MAC_SCHEDULER,
            MAC_HARQ_MEMORY,
            MAC_HARQ_RETRANSMISSION,
            MAC_REPETITION_FACTORS,
            MACe_SCHEDULER,
            MAC_AGCH_CUSTOMPATTERN,
            MAC_RGCH_CUSTOMPATTERN,
            MAC_HICH_CUSTOMPATTERN,
            MAC_ETFCI_PO_MAP
        }
        public enum UMTSWCDMACELLNASAPIObjectEnum
        {
            MOBILITY_MGMT,
            CUST_ATTACH_REQ,
            CUST_AUTH_CIPHERING_RSP,
            CUST_AUTH_RSP,
            CUST_LAU_REQ,
            CUST_RAU_REQ,
            CUST_PDP_CONTEXT_ACT_REQ,
            NETWORK_OPERATION_MODE,
            SESSION_MANAGEMENT,
            DOMAIN,
            DL_AUDIO_MODE
        }
        public enum UMTSWCDMACELLPHYAPIObjectEnum
        {
            COMMON,
            DUMMY_HSPDSCH_USERS,
            ENABLE_CELLS,
            FDPCH_CHAN_CODES,
            FDPCH_GAINS,
            RF_CHANNEL,
            TX_RX_POWER,
            OCNS_CONFIGURATION,
            DPCH_CHANNEL_GAINS,
            COMMON_PHYSICAL_CHANNEL_GAINS,
            HSPA_CHAN_CODES,
            POWER_CONTROL_PARAMS,
            DTX_DRX_PARAMETERS
        }
        public enum UMTSWCDMACELLRLCAPIObjectEnum
        {
            AM_PARAMETERS,
            CIPHER_PARAMETERS,
        }
        public enum UMTSWCDMACELLRRCAPIObjectEnum
        {
            CUST_RRC_CONN_REQ,
            CONFIGURE_SIB_19,
            /// <summary>
            /// The explicit 3 leaves 2 without a name: CUST_RRC_CONN_REQ is 0, CONFIGURE_SIB_19 is
            /// 1, and counting resumes from 3, so PS_RAB_PARAMS is 4 and CONFIGURE_RRC_TIMER is 19.
            /// Casting 2 to this type still compiles but gives a value Enum.IsDefined rejects.
            /// </summary>
            NUM_PAGES = 3,
            PS_RAB_PARAMS,
            TEST_MODE_FRC_CONFIG,
            TEST_MODE_RMC_CONFIG,
            SRB_PARAMS,
            RESELECTION_PARAMS,
            CONFIGURE_SIB_1,
            CONFIGURE_SIB_3,
            CONFIGURE_SIB_4,
            PAGING_DRX_CYCLE,
            BARRED_STATE,
            RECONFIGURE_DATA_RATE,
            CS_RAB_PARAMS,
            SEND_PEER_MESSAGE,
            CONFIGURE_SIB_CONTENTS,
            CONFIGURE_AICH_TEST_MODE_PARAMS,
            CONFIGURE_RRC_TIMER 
        }
        public enum WCDMAAPIObjectEnum
        {
            CALL_STATE,
            ENABLE_COMPRESSED_MODE,
            DISABLE_COMPRESSED_MODE,
            MACESTATISTICS,
            MACHSSTATISTICS,
            INITIATE3GHARDHANDOVER,
            ACTIVESET,
            RRCSIGNALLINGQUEUE,
            MEASUREMENT_CONTROL,
            HSPA_ACTIVE_CELL,
            HSPA_CATEGORY,
            INITIATE3GTO2GINTERRATHANDOVER,
            REMOVE_CELL_FROM_SOFT_HANDOVER,
            INITIATE_3G_HS_SERVING_CELL_CHANGE,
            ADD_CELL_TO_SOFT_HANDOVER,
            SETUP_DTX_DRX,
            CONFIGURE_SCRI_TRANSITION_PARAMETERS,
            CONFIGURE_CN_DRX_CYCLE_LENGTH,
            CONFIGURE_UTRAN_DRX_CYCLE_LENGTH 
        }
        /// <summary>
        /// Cell1 is 0, so each member's value is one less than the number in its name; Cell6 is 5.
        /// </summary>
        public enum WCDMACell
        {
            Cell1,
            Cell2,
            Cell3,
            Cell4,
            Cell5,
            Cell6
        }
    }
}
