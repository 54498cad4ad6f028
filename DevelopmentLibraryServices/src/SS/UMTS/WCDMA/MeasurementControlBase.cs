using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AirAccessHSLib;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// Base of the WCDMA RRC measurement control steps (intra-frequency 1x, inter-frequency 2x):
    /// the settings common to every event category and the enums the RRC encoder takes. Enum
    /// values reach the encoder as their integers, in the order of the 3GPP TS 25.331 ASN.1.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class MeasurementControlBase : BaseActionStep
    {
        public enum eventCategories { ENCDEC_INTRA_FREQ_1X, ENCDEC_INTER_FREQ_2X }

        [Flags]
        public enum eventIDs
        {
            MEASCTRL_EVENTID_A = 0x01,
            MEASCTRL_EVENTID_B = 0x02,
            MEASCTRL_EVENTID_C = 0x04,
            MEASCTRL_EVENTID_D = 0x08,
            MEASCTRL_EVENTID_E = 0x10,
            MEASCTRL_EVENTID_F = 0x20
        }

        public enum measurementControlMessageType { MEASCTRL_START }

        public enum periodicOrEventTrigger { MEASCTRL_POET_EVENT_TRIGGER, MEASCTRL_POET_PERIODICAL }

        public enum measurementTypesFdd { MEASCTRL_MEASTYPE_CPICH_ECNO, MEASCTRL_MEASTYPE_CPICH_RSCP, MEASCTRL_MEASTYPE_PATHLOSS }

        public enum timeToTrigger
        {
            MEASCTRL_TTT_0_MS, MEASCTRL_TTT_10_MS, MEASCTRL_TTT_20_MS, MEASCTRL_TTT_40_MS, MEASCTRL_TTT_60_MS,
            MEASCTRL_TTT_80_MS, MEASCTRL_TTT_100_MS, MEASCTRL_TTT_120_MS, MEASCTRL_TTT_160_MS, MEASCTRL_TTT_200_MS,
            MEASCTRL_TTT_240_MS, MEASCTRL_TTT_320_MS, MEASCTRL_TTT_640_MS, MEASCTRL_TTT_1280_MS, MEASCTRL_TTT_2560_MS,
            MEASCTRL_TTT_5000_MS
        }

        public enum reportingAmount
        {
            MEASCTRL_RA_1, MEASCTRL_RA_2, MEASCTRL_RA_4, MEASCTRL_RA_8, MEASCTRL_RA_16, MEASCTRL_RA_32, MEASCTRL_RA_64,
            MEASCTRL_RA_INFINITY
        }

        public enum reportingInterval
        {
            MEASCTRL_RI_NO_PERIODIC_REPORTING, MEASCTRL_RI_250_MS, MEASCTRL_RI_500_MS, MEASCTRL_RI_1000_MS,
            MEASCTRL_RI_2000_MS, MEASCTRL_RI_4000_MS, MEASCTRL_RI_8000_MS, MEASCTRL_RI_16000_MS
        }

        public enum reportingIntervalLong
        {
            MEASCTRL_RIL_0_MS, MEASCTRL_RIL_250_MS, MEASCTRL_RIL_500_MS, MEASCTRL_RIL_1000_MS, MEASCTRL_RIL_2000_MS,
            MEASCTRL_RIL_3000_MS, MEASCTRL_RIL_4000_MS, MEASCTRL_RIL_6000_MS, MEASCTRL_RIL_8000_MS, MEASCTRL_RIL_12000_MS,
            MEASCTRL_RIL_16000_MS, MEASCTRL_RIL_20000_MS, MEASCTRL_RIL_24000_MS, MEASCTRL_RIL_28000_MS,
            MEASCTRL_RIL_32000_MS, MEASCTRL_RIL_64000_MS
        }

        public enum bsicVerificationRequired { MEASCTRL_BSIC_REQUIRED, MEASCTRL_BSIC_NOT_REQUIRED }

        public enum measurementQuantityEUTRA { MEASCTRL_MQ_EUTRA_RSRP, MEASCTRL_MQ_EUTRA_RSRQ }

        public enum reportingQuantityEUTRA { MEASCTRL_RQ_EUTRA_MEASUREMENT_QUANTITY, MEASCTRL_RQ_EUTRA_BOTH }

        [NonSerialized]
        internal WCDMA WCDMARef;

        private eventCategories m_EventCategory;
        internal int m_UtranFilterCoeff;
        internal reportingAmount m_reporting_amount;
        internal reportingInterval m_reporting_interval;

        public MeasurementControlBase(WCDMA instance)
        {
            WCDMARef = instance;
        }

        public MeasurementControlBase(WCDMA instance, eventCategories eventCategory)
            : this(instance)
        {
            m_EventCategory = eventCategory;
        }

        /// <summary>The event category (1x intra-frequency, 2x inter-frequency) this step configures.</summary>
        public eventCategories EventCategory
        {
            get { return m_EventCategory; }
            set { m_EventCategory = value; }
        }

        /// <summary>The events the enabled flags have added (on MeasurementControl, the ones the test manager sets).</summary>
        public eventIDs EventID { get; set; }

        public measurementControlMessageType MessageType { get; set; }

        [ComVisible(true), Category("1 - Type Common"), Description("Periodic or Event Triggered"), Browsable(true)]
        public periodicOrEventTrigger PeriodicOrEventTriggered { get; set; }

        [ComVisible(true), Category("1 - Type Common"), Description("UTRAN Filter Coefficient"), Browsable(true)]
        public int UtranFilterCoeff
        {
            get { return m_UtranFilterCoeff; }
            set { m_UtranFilterCoeff = value; }
        }

        /// <summary>
        /// Has the encoder build the MEASUREMENT CONTROL message of MessageType for the event
        /// category and events from what it has been configured with, and sends it to the UE on the
        /// DL-DCCH through the emulator's RNC (the E2010's UTRAN on the B series, the SR3420 otherwise).
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            try
            {
                byte[] message = WCDMARef.RrcAsn1EncoderDecoder.RrcAsn1Encoder.CreateMeasurementControlMessage(MessageType, EventCategory, EventID);
                AAHSWrapper wrap = (AAHSWrapper)WCDMARef.UMTSRef.DLSRef.GetInstrumentHandleFromPlatform(DLSMain.SupportedInstruments.INSTRUMENT_SR3420_NETWORK_EMULATOR);
                DLSMain.InstrumentAPITrace("AAHS.CN.RNC[1].SendPeerMessage", RRCSignalingQueue.LogicalChannel.LOG_CHAN_DL_DCCH, BitConverter.ToString(message));
                ((AirAccessHSRNCAPI)wrap.RNC).SendPeerMessage((int)RRCSignalingQueue.LogicalChannel.LOG_CHAN_DL_DCCH, message);
            }
            catch (Exception ex)
            {
                throw new DLSError("Error occurred during " + DLSNames.GetFullPathOfType("UMTS.WCDMA.MeasurementControl") + ex.Message);
            }
            return DLSResultEnum.DLS_SUCCESS;
        }
    }
}
