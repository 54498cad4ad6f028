using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// The WCDMA RRC measurement control (DLSMain.SS.UMTS.WCDMA.MeasurementControl): keeps the
    /// parameters of each reporting event as the test manager provides them (DLSUtilities
    /// ProvideMeasurementControl*Parameters), one struct per event.
    /// </summary>
    [Serializable]
    [EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
    public class MeasurementControl : MeasurementControlBase
    {
        /// <summary>
        /// triggeringConditions1 offers active and monitored cells. triggeringConditions2 adds
        /// detected cells and is used only by event 1a.
        /// </summary>
        public enum triggeringConditions1 { MEASCTRL_TC1_ACTIVE_ONLY, MEASCTRL_TC1_MONITORED_ONLY, MEASCTRL_TC1_ACTIVE_AND_MONITORED }

        public enum triggeringConditions2
        {
            MEASCTRL_TC2_ACTIVE_ONLY, MEASCTRL_TC2_MONITORED_ONLY, MEASCTRL_TC2_ACTIVE_AND_MONITORED,
            MEASCTRL_TC2_DETECTED_ONLY, MEASCTRL_TC2_DETECTED_AND_MONITORED
        }

        /// <summary>
        /// These are the only two measurement quantities offered for inter-frequency events.
        /// </summary>
        public enum measurementTypesInterFdd { MEASCTRL_MEASTYPE_INTER_CPICH_ECNO, MEASCTRL_MEASTYPE_INTER_CPICH_RSCP }

        /// <summary>
        /// The common intra-frequency parameters. They are sent for every intra-frequency start
        /// message, whichever events are selected.
        /// </summary>
        public struct event1X_type { public measurementTypesFdd meas_type; public int filterCoeff; }
        public struct event1a_type
        {
            public triggeringConditions2 tc2; public double reporting_range; public double w; public double hysteresis;
            public int reporting_deactivation_threshold; public timeToTrigger time_to_trigger;
            public reportingAmount reporting_amount; public reportingInterval reporting_interval;
        }
        /// <summary>
        /// The one-shot and periodic forms of event 1b are kept apart. Invoke picks one of them by
        /// PeriodicOrEventTriggered.
        /// </summary>
        public struct event1bOneShot_type
        {
            public triggeringConditions1 tc1; public double reporting_range; public double w; public double hysteresis;
            public timeToTrigger time_to_trigger;
        }
        public struct event1bPeriodic_type
        {
            public triggeringConditions1 tc1; public double reporting_range; public double w; public double hysteresis;
            public timeToTrigger time_to_trigger; public reportingAmount reporting_amount; public reportingInterval reporting_interval;
        }
        public struct event1c_type
        {
            public double hysteresis; public int replacement_activation_threshold; public timeToTrigger time_to_trigger;
            public reportingAmount reporting_amount; public reportingInterval reporting_interval;
        }
        public struct event1d_type { public double hysteresis; public timeToTrigger time_to_trigger; }
        public struct event1e_type { public triggeringConditions1 tc1; public int threshold3G; public double hysteresis; public timeToTrigger time_to_trigger; }
        public struct event1f_type { public triggeringConditions1 tc1; public int threshold3G; public double hysteresis; public timeToTrigger time_to_trigger; }
        public struct event2X_type { public measurementTypesInterFdd meas_type; public int filterCoeff; }
        public struct event2b_type
        {
            public int thresholdUsed; public double wUsed; public double hysteresis; public timeToTrigger time_to_trigger;
            public int thresholdNonUsed; public double wNonUsed;
        }
        public struct event2d_type { public int threshold3G; public double w; public double hysteresis; public timeToTrigger time_to_trigger; }
        public struct event2f_type { public int thresholdUsed; public double wUsed; public double hysteresis; public timeToTrigger time_to_trigger; }
        public struct event3XGSM_type
        {
            public measurementTypesFdd meas_type; public bsicVerificationRequired bsic_verify;
            public int UtranFilterCoeff; public int GeranFilterCoeff;
        }
        public struct event3XLTE_type
        {
            public measurementTypesFdd meas_type; public measurementQuantityEUTRA meas_quantity_eutra;
            public int UtranFilterCoeff; public int EutraFilterCoeff; public reportingQuantityEUTRA rep_quantity_eutra;
        }
        public struct event3a_type
        {
            public int threshold3G; public int thresholdOtherTechnology; public double w; public double hysteresis;
            public timeToTrigger time_to_trigger;
        }
        /// <summary>
        /// This Invoke does not hand 3X, 3a, 5X or 6X settings to the encoder itself.
        /// </summary>
        public struct event5X_type
        {
            public bool voiceTrChUsed; public int voiceTrCh1; public int voiceTrCh2; public int voiceTrCh3;
            public bool dataTrChUsed; public int dataTrCh1;
        }
        public struct event6X_type { public bool configure; }
        public struct periodicMeasurementInfo { public reportingAmount reporting_amount; public reportingIntervalLong reporting_interval; }

        public MeasurementControl(WCDMA instance)
            : base(instance)
        {
            InitializeVars();
        }

        /// <summary>
        /// These are struct-typed properties, so a getter returns a copy. Callers must assign a
        /// whole struct; writing one field through the property does not compile.
        /// </summary>
        public event1X_type Event1X { get; set; }
        public event1a_type Event1a { get; set; }
        public event1bOneShot_type Event1bOneShot { get; set; }
        public event1bPeriodic_type Event1bPeriodic { get; set; }
        public event1c_type Event1c { get; set; }
        public event1d_type Event1d { get; set; }
        public event1e_type Event1e { get; set; }
        public event1f_type Event1f { get; set; }
        public event2X_type Event2X { get; set; }
        public event2b_type Event2b { get; set; }
        public event2d_type Event2d { get; set; }
        public event2f_type Event2f { get; set; }
        public event3XGSM_type Event3XGSM { get; set; }
        public event3XLTE_type Event3XLTE { get; set; }
        public event3a_type Event3a { get; set; }
        public event5X_type Event5X { get; set; }
        public event6X_type Event6X { get; set; }
        public periodicMeasurementInfo PeriodicMeasurementInfo { get; set; }

        /// <summary>
        /// For a start message, hands the settings of the selected category to the encoder: the
        /// common 1X/2X parameters, then each event whose EventID bit is set (event 1b one-shot or
        /// periodic by the reporting mode; inter frequency in periodical mode the periodic
        /// measurement info instead of events), as the intra/inter-frequency steps commit theirs.
        /// Then sends the message.
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            DLSMain.InstrumentAPITrace("Enter");
            // The encoder is shared through the WCDMA node. Settings accumulate there before
            // base.Invoke sends the message.
            MessageCreator encoder = WCDMARef.RrcAsn1EncoderDecoder.RrcAsn1Encoder;
            // In the intra-frequency branch this flag only chooses the form of event 1b. In the
            // inter-frequency branch it replaces the events altogether.
            bool periodic = PeriodicOrEventTriggered == periodicOrEventTrigger.MEASCTRL_POET_PERIODICAL;
            // Only start messages configure the encoder here. Other message types go straight to
            // base.Invoke.
            if (MessageType == measurementControlMessageType.MEASCTRL_START && EventCategory == eventCategories.ENCDEC_INTRA_FREQ_1X)
            {
                encoder.ConfigureEvent1XParams(Event1X.meas_type, Event1X.filterCoeff);
                // EventID is a bit set with one event per bit. For example, A|C configures 1a and
                // 1c only, and events whose bit is clear are not handed to the encoder.
                if ((EventID & eventIDs.MEASCTRL_EVENTID_A) != 0)
                    encoder.ConfigureEvent1aParams(Event1a.tc2, Event1a.reporting_range, Event1a.w, Event1a.hysteresis, Event1a.reporting_deactivation_threshold, (int)Event1a.time_to_trigger, (int)Event1a.reporting_amount, (int)Event1a.reporting_interval);
                // Both 1b branches need bit B. Exactly one form is configured, and the periodic
                // form is used only in periodical mode.
                if ((EventID & eventIDs.MEASCTRL_EVENTID_B) != 0 && periodic)
                    encoder.ConfigureEvent1bParams(Event1bPeriodic.tc1, Event1bPeriodic.reporting_range, Event1bPeriodic.w, Event1bPeriodic.hysteresis, (int)Event1bPeriodic.time_to_trigger, (int)Event1bPeriodic.reporting_amount, (int)Event1bPeriodic.reporting_interval);
                else if ((EventID & eventIDs.MEASCTRL_EVENTID_B) != 0)
                    encoder.ConfigureEvent1bParams(Event1bOneShot.tc1, Event1bOneShot.reporting_range, Event1bOneShot.w, Event1bOneShot.hysteresis, (int)Event1bOneShot.time_to_trigger);
                if ((EventID & eventIDs.MEASCTRL_EVENTID_C) != 0)
                    encoder.ConfigureEvent1cParams(Event1c.hysteresis, Event1c.replacement_activation_threshold, (int)Event1c.time_to_trigger, (int)Event1c.reporting_amount, (int)Event1c.reporting_interval);
                if ((EventID & eventIDs.MEASCTRL_EVENTID_D) != 0)
                    encoder.ConfigureEvent1dParams(Event1d.hysteresis, (int)Event1d.time_to_trigger);
                if ((EventID & eventIDs.MEASCTRL_EVENTID_E) != 0)
                    encoder.ConfigureEvent1eParams(Event1e.tc1, Event1e.threshold3G, Event1e.hysteresis, (int)Event1e.time_to_trigger);
                if ((EventID & eventIDs.MEASCTRL_EVENTID_F) != 0)
                    encoder.ConfigureEvent1fParams(Event1f.tc1, Event1f.threshold3G, Event1f.hysteresis, (int)Event1f.time_to_trigger);
            }
            else if (MessageType == measurementControlMessageType.MEASCTRL_START)
            {
                // Every start message whose category is not intra-frequency 1X takes this branch,
                // and its common 2X parameters are always sent.
                encoder.ConfigureEvent2XParams(Event2X.meas_type, Event2X.filterCoeff);
                // In periodical mode only the periodic info is sent, and bits B, D and F are
                // ignored. When event-triggered, only B, D and F are configured, and other set
                // bits have no effect here.
                if (periodic)
                    encoder.ConfigurePeriodicMeasurements((int)PeriodicMeasurementInfo.reporting_amount, (int)PeriodicMeasurementInfo.reporting_interval);
                if (!periodic && (EventID & eventIDs.MEASCTRL_EVENTID_B) != 0)
                    encoder.ConfigureEvent2bParams(Event2b.thresholdUsed, Event2b.wUsed, Event2b.hysteresis, (int)Event2b.time_to_trigger, Event2b.thresholdNonUsed, Event2b.wNonUsed);
                if (!periodic && (EventID & eventIDs.MEASCTRL_EVENTID_D) != 0)
                    encoder.ConfigureEvent2dParams(Event2d.threshold3G, Event2d.w, Event2d.hysteresis, (int)Event2d.time_to_trigger);
                if (!periodic && (EventID & eventIDs.MEASCTRL_EVENTID_F) != 0)
                    encoder.ConfigureEvent2fParams(Event2f.thresholdUsed, Event2f.wUsed, Event2f.hysteresis, (int)Event2f.time_to_trigger);
            }
            // The base step sends the message, including non-start types that skipped the encoder
            // setup above.
            return base.Invoke();
        }
    }
}
