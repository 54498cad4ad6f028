/*
 * Holds a response choice (accept, ignore or reject) and a reject cause for a GSM cell, and sends
 * both to the BTS in the network emulator through SetAdversarialModeParams. Each property setter
 * marks its value dirty. Commit gets the instrument handle through the Cell, GSM, UMTS and DLS
 * references, then sends a five-byte array only when something is dirty, and clears both flags
 * afterwards. The overloaded Commit assigns both values first, so it always sends.
 * ConfigureLAURequest is the COM-visible subclass with the same behaviour.
 */
using System;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.GSM.Cell
{
    [Serializable()] 
    [System.ComponentModel.Browsable(false)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class CustomizeLAURequest : BaseConfigurationStep
    {
        /// <summary>
        /// Each value is cast to a byte and sent as the fourth byte of the parameter array.
        /// </summary>
        public enum MMCustomizeRequestEnum : int
        {
            ADV_MSG_RSP_ACCEPT = 0,
            ADV_MSG_RSP_IGNORE = 1,
            ADV_MSG_RSP_REJECT = 2
        }

        /// <summary>
        /// The cause is sent as the fifth byte even when the response is ACCEPT or IGNORE, because
        /// Commit always packs both values together.
        /// </summary>
        public enum MMRejectCauseEnum : int
        {
            MM_MSG_ADV_CAUSE_IMSI_UNKNOWN_IN_HLR = (0x02),
            MM_MSG_ADV_CAUSE_ILLEGAL_MS = (0x03),
            MM_MSG_ADV_CAUSE_IMSI_UNKNOWN_IN_VLR = (0x04),
            MM_MSG_ADV_CAUSE_IMEI_NOT_ACCEPTED = (0x05),
            MM_MSG_ADV_CAUSE_ILLEGAL_ME = (0x06),

            MM_MSG_ADV_CAUSE_PLMN_NOT_ALLOWED = 0xB,
            MM_MSG_ADV_CAUSE_LOCATION_AREA_NOT_ALLOWED = 0xC,
            MM_MSG_ADV_CAUSE_ROAMING_AREA_NOT_ALLOWED = 0xD,
            MM_MSG_ADV_CAUSE_NO_SUITABLE_CELLS_IN_LOC_AREA = 0xF,

            MM_MSG_ADV_CAUSE_NETWORK_FAILURE = 0x11,

            MM_MSG_ADV_CAUSE_MAC_FAILURE = 0x14,
            MM_MSG_ADV_CAUSE_SYNC_FAILURE = 0x15,
            MM_MSG_ADV_CAUSE_CONGESTION = 0x16,
            MM_MSG_ADV_CAUSE_GSM_AUTHENTICATION_UNACCEPTABLE = 0x17,

            MM_MSG_ADV_CAUSE_SERV_OPTION_NOT_SUPPORTED = 0x20,
            MM_MSG_ADV_CAUSE_REQ_SERV_OPTION_NOT_SUBSCRIBED = 0x21,
            MM_MSG_ADV_CAUSE_SERVICE_OPT_TEMP_OUT_OF_ORDER = 0x22,

            MM_MSG_ADV_CAUSE_CALL_CANNOT_BE_IDENTIFIED = 0x26,

            MM_MSG_ADV_CAUSE_SEMANTICALLY_INCORRECT_MSG = (0x5f),
            MM_MSG_ADV_CAUSE_INVALID_MM_MAND_INFO = (0x60),
            MM_MSG_ADV_CAUSE_MSGTYPE_NOT_IMPLEMENTED = (0x61),
            MM_MSG_ADV_CAUSE_MSGTYPE_NOT_COMPAT_WITH_PROT_STATE = (0x62),
            MM_MSG_ADV_CAUSE_IE_NOT_IMPLEMENTED = (0x63),
            MM_MSG_ADV_CAUSE_CONDITIONAL_MM_IE_ERROR = (0x64),
            MM_MSG_ADV_CAUSE_MSG_NOT_COMPAT_WITH_PROTO_STATE = (0x65),
            MM_MSG_ADV_CAUSE_PROTO_ERROR_UNSPECIFIED = (0x6F)
        }

        private MMCustomizeRequestEnum m_Customization;
        private MMRejectCauseEnum m_RejectCause;
        /// <summary>
        /// Each flag is set by its property setter and cleared only after the instrument call
        /// returns.
        /// </summary>
        private bool m_Customization_IsDirty;
        private bool m_RejectCause_IsDirty;

        public MMCustomizeRequestEnum Customization
        {
            get
            {
                return m_Customization;
            }
            set
            {
                // Assigning the value it already holds still marks it dirty, so the next Commit
                // sends again.
                m_Customization = value;
                m_Customization_IsDirty = true;
            }
        }
        public MMRejectCauseEnum Cause
        {
            get
            {
                return m_RejectCause;
            }
            set
            {
                m_RejectCause = value;
                m_RejectCause_IsDirty = true;
            }
        }

        protected override void InitializeVars()
        {
            m_Customization = MMCustomizeRequestEnum.ADV_MSG_RSP_ACCEPT;
            m_RejectCause = MMRejectCauseEnum.MM_MSG_ADV_CAUSE_IMSI_UNKNOWN_IN_HLR;
            // Both flags start dirty, so the first Commit sends the default response, which is to
            // accept.
            SetDirtyBits(true);
        }

        /// <summary>
        /// Passing false stops the next Commit from sending until a property is assigned again.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_Customization_IsDirty = DirtyBitState;
            m_RejectCause_IsDirty = DirtyBitState;
        }

        [NonSerialized()]
        internal Cell BTSRef = null;

        /// <summary>
        /// BTSRef has to be non-null by the time Commit runs, since Commit reaches the instrument
        /// through it.
        /// </summary>
        public CustomizeLAURequest(Cell instance)
        {
            BTSRef = instance;
            InitializeVars();
        }

        /// <summary>
        /// Returns DLS_SUCCESS both after a send and when nothing is dirty. Any failure, including
        /// a null reference in the lookup chain, is thrown instead of returned.
        /// </summary>
        public override DLSResultEnum Commit()
        {
            DLSResultEnum retVal = DLSResultEnum.DLS_ERROR;
            try
            {
                object instrumenthandle = BTSRef.GSMRef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform( DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                AAHSWrapper aahsObj = (AAHSWrapper)instrumenthandle;
                AirAccessHSLib.GERANNEBSC m_BSCObj = (AirAccessHSLib.GERANNEBSC) aahsObj.GERANNEBSC;
                // The first three bytes are fixed and go out unchanged on every call. The last two
                // are the enum values truncated to bytes; every listed value is 0x6F or lower, so
                // none of them is cut. For example, REJECT with NETWORK_FAILURE gives {0x02, 0x03,
                // 0x00, 0x02, 0x11}.
                byte[] numbers = new byte[] { 0x02, 0x03, 0x00, (byte)m_Customization, (byte)m_RejectCause };
                // Either flag resends the whole array, because the instrument takes both settings
                // in a single call.
                if (m_Customization_IsDirty || m_RejectCause_IsDirty)
                {
                    // The collection index is BTSIndex + 1, so the instrument counts BTSs from
                    // one.
                    DLSMain.InstrumentAPITrace(
                        "AAHS.GERANNE.BSC.BTS[CellRef.BTSIndex[" + (BTSRef.BTSIndex + 1).ToString() + "].SetAdversarialModeParams",
                        numbers[0], numbers[1], numbers[2], numbers[3], numbers[4]);
                    ((AirAccessHSLib.IGERANNEBTS)((AirAccessHSLib.IGERANNEBTSCollection)((AirAccessHSLib.IGERANNEBSC)m_BSCObj).BTS)[(object)(BTSRef.BTSIndex + 1)]).SetAdversarialModeParams((object)numbers);
                    // If the instrument call throws, these lines are skipped and the flags stay
                    // set, so the next Commit sends the same bytes again.
                    m_Customization_IsDirty = false;
                    m_RejectCause_IsDirty = false;
                }

                retVal = DLSResultEnum.DLS_SUCCESS;
            }
            catch (Exception e)
            {
                // The inner message is appended straight after the class name with no separator,
                // and only the message is kept.
                throw new Exception("Error occurred during UMTS.Cell.CustomizeLAURequest" + e.Message);
            }

            return retVal;
        }

        /// <summary>
        /// Both setters run, so both flags are dirty and this overload always sends, even with
        /// unchanged values.
        /// </summary>
        public DLSResultEnum Commit(MMCustomizeRequestEnum Customization, MMRejectCauseEnum RejectCause)
        {
            this.Customization = Customization;
            this.Cause = RejectCause;
            return Commit();
        }
    }

    [Serializable()]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [System.ComponentModel.Browsable(true)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Always)]
    public class ConfigureLAURequest : CustomizeLAURequest
    {
        /// <summary>
        /// The base constructor already stores the cell and runs InitializeVars.
        /// </summary>
        public ConfigureLAURequest(Cell instance)
            : base(instance)
        {
            this.BTSRef = instance;
        }
    }
}
