/*
 * Holds the intra-frequency measurement settings for one WCDMA instance and turns them into
 * encoder calls. Each property setter stores its value and raises a single shared dirty flag; the
 * event-enable setters also OR an event bit into EventID. Commit checks the flag, sends the common
 * parameters and then each enabled event in the order 1a to 1f to the RRC ASN.1 message creator,
 * and clears the flag. Invoke runs Commit before the base Invoke. The subclass at the end exposes
 * the same behaviour to COM.
 */
using System.Xml.Serialization;
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevelopmentLibraryServices.SS.Common;
using System.Runtime.InteropServices;

namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    /// <summary>
    /// Settings object for the intra-frequency measurement category; it is hidden from editors and
    /// property grids, and the COM-visible subclass below is the browsable entry point.
    /// </summary>
    [Serializable]
	[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
	public class MeasurementControl_IntraFreq : MeasurementControlBase, ICommitStep
	{
        /// <summary>
        /// Three-value triggering condition used by events 1b, 1e and 1f; Commit hands it to the
        /// encoder as an enum.
        /// </summary>
        public enum triggeringConditions1
        {
            MEASCTRL_TC1_ACTIVE_ONLY = 0,
            MEASCTRL_TC1_MONITORED_ONLY = 1,
            MEASCTRL_TC1_ACTIVE_AND_MONITORED = 2
        }
        /// <summary>
        /// Five-value triggering condition used only by event 1a, the one event whose choices
        /// include the two detected-set values.
        /// </summary>
        public enum triggeringConditions2
        {
            MEASCTRL_TC2_ACTIVE_ONLY = 0,
            MEASCTRL_TC2_MONITORED_ONLY = 1,
            MEASCTRL_TC2_ACTIVE_AND_MONITORED = 2,
            MEASCTRL_TC2_DETECTED_ONLY = 3,
            MEASCTRL_TC2_DETECTED_AND_MONITORED = 4
        }

        /// <summary>
        /// One flag covers every event, so any property write makes the next Commit resend the
        /// common parameters and every enabled event, not only the changed one.
        /// </summary>
        private bool m_Event1X_IsDirty = false;
        /// <summary>
        /// Common measurement type sent first in every dirty Commit; InitializeVarsEvent1X sets it
        /// to CPICH Ec/No.
        /// </summary>
        private measurementTypesFdd m_meas_type;
        private bool m_e1a_enabled;
        /// <summary>
        /// The per-event fields are public, but only the property setters raise the dirty flag. A
        /// direct field write is sent only if some setter also ran before the next Commit.
        /// </summary>
        public triggeringConditions2 m_e1a_tc2;
        public double m_e1a_reporting_range;
        public double m_e1a_w;
        public double m_e1a_hysteresis;
        public int m_e1a_reporting_deactivation_threshold;
        public timeToTrigger m_e1a_time_to_trigger;
        private bool m_e1b_enabled;
        public triggeringConditions1 m_e1b_tc1;
        public double m_e1b_reporting_range;
        public double m_e1b_w;
        public double m_e1b_hysteresis;
        public timeToTrigger m_e1b_time_to_trigger;
        private bool m_e1c_enabled;
        public double m_e1c_hysteresis;
        public int m_e1c_replacement_activation_threshold;
        public timeToTrigger m_e1c_time_to_trigger;
        private bool m_e1d_enabled;
        public double m_e1d_hysteresis;
        public timeToTrigger m_e1d_time_to_trigger;
        private bool m_e1e_enabled;
        public triggeringConditions1 m_e1e_tc1;
        public int m_e1e_threshold3G;
        public double m_e1e_hysteresis;
        public timeToTrigger m_e1e_time_to_trigger;
        private bool m_e1f_enabled;
        public triggeringConditions1 m_e1f_tc1;
        public int m_e1f_threshold3G;
        public double m_e1f_hysteresis;
        public timeToTrigger m_e1f_time_to_trigger;

        /// <summary>
        /// Changing the measurement type marks the whole object dirty, so every enabled event is
        /// resent along with it.
        /// </summary>
        [ComVisible(true), Category("1 - Type Common"), Description("FDD Measurement Type"), Browsable(true)]
        public measurementTypesFdd UTRANMeasurementType_FDD
        {
            get { return m_meas_type; }
            set { m_meas_type = value; SetDirtyBits(true); }
        }

        [ComVisible(true), Category("2 - Event 1a"), Description("Select to enable event 1a"), Browsable(true)]
        public bool E1A_Enabled
        {
            get { return m_e1a_enabled; }
            // Any assignment, true or false, ORs the event-1a bit into EventID and marks the
            // object dirty. Commit itself checks only the boolean to decide whether to send 1a.
            set { m_e1a_enabled = value; EventID = EventID | eventIDs.MEASCTRL_EVENTID_A; SetDirtyBits(true); }
        }
        /// <summary>
        /// The setter accepts any triggeringConditions2 value; the value is traced and passed
        /// through unchanged in Commit.
        /// </summary>
        [ComVisible(true), Category("2 - Event 1a"), Description("Triggering Condition"), Browsable(true)]
        public triggeringConditions2 E1A_TriggeringCondition
        {
            get { return m_e1a_tc2; }
            set { m_e1a_tc2 = value; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("2 - Event 1a"), Description("Reporting Range"), Browsable(true)]
        public double E1A_ReportingRange
        {
            get { return m_e1a_reporting_range; }
            set { m_e1a_reporting_range = value; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("2 - Event 1a"), Description("W"), Browsable(true)]
        public double E1A_W
        {
            get { return m_e1a_w; }
            set { m_e1a_w = value; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("2 - Event 1a"), Description("Hysteresis"), Browsable(true)]
        public double E1A_Hysteresis
        {
            get { return m_e1a_hysteresis; }
            set { m_e1a_hysteresis = value; SetDirtyBits(true); }
        }
        /// <summary>
        /// An integer with no range check here, passed straight to ConfigureEvent1aParams; its
        /// default is 2.
        /// </summary>
        [ComVisible(true), Category("2 - Event 1a"), Description("Reporting Deactivation Threshold"), Browsable(true)]
        public int E1A_ReportingDeactivationThreshold
        {
            get { return m_e1a_reporting_deactivation_threshold; }
            set { m_e1a_reporting_deactivation_threshold = value; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("2 - Event 1a"), Description("Time to Trigger"), Browsable(true)]
        public timeToTrigger E1A_TimeToTrigger
        {
            get { return m_e1a_time_to_trigger; }
            set { m_e1a_time_to_trigger = value; SetDirtyBits(true); }
        }

        /// <summary>
        /// Same pattern as E1A_Enabled, using the event-1b bit.
        /// </summary>
        [ComVisible(true), Category("3 - Event 1b"), Description("Select to enable event 1b"), Browsable(true)]
        public bool E1B_Enabled
        {
            get { return m_e1b_enabled; }
            set { m_e1b_enabled = value; EventID = EventID | eventIDs.MEASCTRL_EVENTID_B; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("3 - Event 1b"), Description("Triggering Condition"), Browsable(true)]
        public triggeringConditions1 E1B_TriggeringCondition
        {
            get { return m_e1b_tc1; }
            set { m_e1b_tc1 = value; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("3 - Event 1b"), Description("Reporting Range"), Browsable(true)]
        public double E1B_ReportingRange
        {
            get { return m_e1b_reporting_range; }
            set { m_e1b_reporting_range = value; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("3 - Event 1b"), Description("W"), Browsable(true)]
        public double E1B_W
        {
            get { return m_e1b_w; }
            set { m_e1b_w = value; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("3 - Event 1b"), Description("Hysteresis"), Browsable(true)]
        public double E1B_Hysteresis
        {
            get { return m_e1b_hysteresis; }
            set { m_e1b_hysteresis = value; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("3 - Event 1b"), Description("Time to Trigger"), Browsable(true)]
        public timeToTrigger E1B_TimeToTrigger
        {
            get { return m_e1b_time_to_trigger; }
            set { m_e1b_time_to_trigger = value; SetDirtyBits(true); }
        }

        /// <summary>
        /// Same pattern as E1A_Enabled, using the event-1c bit.
        /// </summary>
        [ComVisible(true), Category("4 - Event 1c"), Description("Select to enable event 1c"), Browsable(true)]
        public bool E1C_Enabled
        {
            get { return m_e1c_enabled; }
            set { m_e1c_enabled = value; EventID = EventID | eventIDs.MEASCTRL_EVENTID_C; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("4 - Event 1c"), Description("Hysteresis"), Browsable(true)]
        public double E1C_Hysteresis
        {
            get { return m_e1c_hysteresis; }
            set { m_e1c_hysteresis = value; SetDirtyBits(true); }
        }
        /// <summary>
        /// Defaults to 2; it is sent together with the 1c hysteresis and the field
        /// m_e1c_time_to_trigger, which is set only by InitializeVarsEvent1c.
        /// </summary>
        [ComVisible(true), Category("4 - Event 1c"), Description("Replacement Activation Threshold"), Browsable(true)]
        public int E1C_ReplacementActivationThreshold
        {
            get { return m_e1c_replacement_activation_threshold; }
            set { m_e1c_replacement_activation_threshold = value; SetDirtyBits(true); }
        }

        /// <summary>
        /// Same pattern as E1A_Enabled, using the event-1d bit.
        /// </summary>
        [ComVisible(true), Category("5 - Event 1d"), Description("Select to enable event 1d"), Browsable(true)]
        public bool E1D_Enabled
        {
            get { return m_e1d_enabled; }
            set { m_e1d_enabled = value; EventID = EventID | eventIDs.MEASCTRL_EVENTID_D; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("5 - Event 1d"), Description("Hysteresis"), Browsable(true)]
        public double E1D_Hysteresis
        {
            get { return m_e1d_hysteresis; }
            set { m_e1d_hysteresis = value; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("5 - Event 1d"), Description("Time to Trigger"), Browsable(true)]
        public timeToTrigger E1D_TimeToTrigger
        {
            get { return m_e1d_time_to_trigger; }
            set { m_e1d_time_to_trigger = value; SetDirtyBits(true); }
        }

        /// <summary>
        /// Same pattern as E1A_Enabled, using the event-1e bit.
        /// </summary>
        [ComVisible(true), Category("6 - Event 1e"), Description("Select to enable event 1e"), Browsable(true)]
        public bool E1E_Enabled
        {
            get { return m_e1e_enabled; }
            set { m_e1e_enabled = value; EventID = EventID | eventIDs.MEASCTRL_EVENTID_E; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("6 - Event 1e"), Description("Triggering Condition"), Browsable(true)]
        public triggeringConditions1 E1E_TriggeringCondition
        {
            get { return m_e1e_tc1; }
            set { m_e1e_tc1 = value; SetDirtyBits(true); }
        }
        /// <summary>
        /// Signed integer threshold, -12 by default, passed to ConfigureEvent1eParams as is.
        /// </summary>
        [ComVisible(true), Category("6 - Event 1e"), Description("Threshold 3G"), Browsable(true)]
        public int E1E_Threshold3G
        {
            get { return m_e1e_threshold3G; }
            set { m_e1e_threshold3G = value; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("6 - Event 1e"), Description("Hysteresis"), Browsable(true)]
        public double E1E_Hysteresis
        {
            get { return m_e1e_hysteresis; }
            set { m_e1e_hysteresis = value; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("6 - Event 1e"), Description("Time to Trigger"), Browsable(true)]
        public timeToTrigger E1E_TimeToTrigger
        {
            get { return m_e1e_time_to_trigger; }
            set { m_e1e_time_to_trigger = value; SetDirtyBits(true); }
        }

        /// <summary>
        /// Same pattern as E1A_Enabled, using the event-1f bit.
        /// </summary>
        [ComVisible(true), Category("7 - Event 1f"), Description("Select to enable event 1f"), Browsable(true)]
        public bool E1F_Enabled
        {
            get { return m_e1f_enabled; }
            set { m_e1f_enabled = value; EventID = EventID | eventIDs.MEASCTRL_EVENTID_F; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("7 - Event 1f"), Description("Triggering Condition"), Browsable(true)]
        public triggeringConditions1 E1F_TriggeringCondition
        {
            get { return m_e1f_tc1; }
            set { m_e1f_tc1 = value; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("7 - Event 1f"), Description("Threshold 3G"), Browsable(true)]
        public int E1F_Threshold3G
        {
            get { return m_e1f_threshold3G; }
            set { m_e1f_threshold3G = value; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("7 - Event 1f"), Description("Hysteresis"), Browsable(true)]
        public double E1F_Hysteresis
        {
            get { return m_e1f_hysteresis; }
            set { m_e1f_hysteresis = value; SetDirtyBits(true); }
        }
        [ComVisible(true), Category("7 - Event 1f"), Description("Time to Trigger"), Browsable(true)]
        public timeToTrigger E1F_TimeToTrigger
        {
            get { return m_e1f_time_to_trigger; }
            set { m_e1f_time_to_trigger = value; SetDirtyBits(true); }
        }

        /// <summary>
        /// Initializes the local variables of this class.
        /// </summary>
        protected override void InitializeVars()
        {
            // The reset order matters because the 1a, 1b and 1c initializers all write the shared
            // reporting amount and interval, so the last one to run decides those values.
            InitializeVarsEvent1X();
            InitializeVarsEvent1a();
            InitializeVarsEvent1b();
            InitializeVarsEvent1c();
            InitializeVarsEvent1d();
            InitializeVarsEvent1e();
            InitializeVarsEvent1f();
            // A freshly initialized object is clean, so a Commit right after construction sends
            // nothing until some property setter has run.
            SetDirtyBits(false);
            // The base reset runs after the flag is cleared and can set its own fields.
            base.InitializeVars();
        }

        /// <summary>
        /// Only writes the flag and sends nothing; Commit reads it, and the setters raise it.
        /// </summary>
        internal void SetDirtyBits(bool DirtyBitState)
        {
            m_Event1X_IsDirty = DirtyBitState;
        }
        /// <summary>
        /// Sets the common defaults: the CPICH Ec/No measurement type and a filter coefficient of 3
        /// in the inherited field that Commit reads through UtranFilterCoeff.
        /// </summary>
        private void InitializeVarsEvent1X()
        {
            this.m_meas_type = measurementTypesFdd.MEASCTRL_MEASTYPE_CPICH_ECNO;
            this.m_UtranFilterCoeff = 3;
        }
        /// <summary>
        /// Event 1a defaults: monitored set only, reporting range 3, W 0, hysteresis 0,
        /// deactivation threshold 2, and a 320 ms time to trigger.
        /// </summary>
        private void InitializeVarsEvent1a()
        {
            this.m_e1a_tc2 = triggeringConditions2.MEASCTRL_TC2_MONITORED_ONLY;
            this.m_e1a_reporting_range = 3;
            this.m_e1a_w = 0;
            this.m_e1a_hysteresis = 0;
            this.m_e1a_reporting_deactivation_threshold = 2;
            this.m_e1a_time_to_trigger = timeToTrigger.MEASCTRL_TTT_320_MS;
            // These two inherited fields are shared by events 1a, 1b and 1c. Each of the three
            // initializers writes the same values, infinite amount and 1000 ms interval, so
            // editing just one of them has no effect once a later initializer overwrites it.
            this.m_reporting_amount = reportingAmount.MEASCTRL_RA_INFINITY;
            this.m_reporting_interval = reportingInterval.MEASCTRL_RI_1000_MS;
        }
        /// <summary>
        /// Event 1b defaults: active set only, reporting range 5, W 0, hysteresis 0, and a 1280 ms
        /// time to trigger.
        /// </summary>
        private void InitializeVarsEvent1b()
        {
            this.m_e1b_tc1 = triggeringConditions1.MEASCTRL_TC1_ACTIVE_ONLY;
            this.m_e1b_reporting_range = 5;
            this.m_e1b_w = 0;
            this.m_e1b_hysteresis = 0;
            this.m_e1b_time_to_trigger = timeToTrigger.MEASCTRL_TTT_1280_MS;
            this.m_reporting_amount = reportingAmount.MEASCTRL_RA_INFINITY;
            this.m_reporting_interval = reportingInterval.MEASCTRL_RI_1000_MS;
        }
        /// <summary>
        /// Event 1c defaults: hysteresis 0, replacement activation threshold 2, and a 640 ms time
        /// to trigger.
        /// </summary>
        private void InitializeVarsEvent1c()
        {
            this.m_e1c_hysteresis = 0;
            this.m_e1c_replacement_activation_threshold = 2;
            this.m_e1c_time_to_trigger = timeToTrigger.MEASCTRL_TTT_640_MS;
            this.m_reporting_amount = reportingAmount.MEASCTRL_RA_INFINITY;
            this.m_reporting_interval = reportingInterval.MEASCTRL_RI_1000_MS;
        }
        /// <summary>
        /// Event 1d defaults: hysteresis 2 and a 0 ms time to trigger. It does not touch the shared
        /// reporting fields.
        /// </summary>
        private void InitializeVarsEvent1d()
        {
            this.m_e1d_hysteresis = 2;
            this.m_e1d_time_to_trigger = timeToTrigger.MEASCTRL_TTT_0_MS;
        }
        /// <summary>
        /// Event 1e and 1f defaults are identical: active set only, threshold -12, hysteresis 0,
        /// and a 5000 ms time to trigger.
        /// </summary>
        private void InitializeVarsEvent1e()
        {
            this.m_e1e_tc1 = triggeringConditions1.MEASCTRL_TC1_ACTIVE_ONLY;
            this.m_e1e_threshold3G = -12;
            this.m_e1e_hysteresis = 0;
            this.m_e1e_time_to_trigger = timeToTrigger.MEASCTRL_TTT_5000_MS;
        }
        private void InitializeVarsEvent1f()
        {
            this.m_e1f_tc1 = triggeringConditions1.MEASCTRL_TC1_ACTIVE_ONLY;
            this.m_e1f_threshold3G = -12;
            this.m_e1f_hysteresis = 0;
            this.m_e1f_time_to_trigger = timeToTrigger.MEASCTRL_TTT_5000_MS;
        }

		/// <summary>
		/// The base constructor receives the instance and the intra-frequency event category; this
		/// constructor then stores the instance and resets every setting.
		/// </summary>
		public MeasurementControl_IntraFreq(WCDMA instance)
            : base(instance, eventCategories.ENCDEC_INTRA_FREQ_1X)
		{
			WCDMARef = instance;
            // Must follow the WCDMARef assignment. It leaves the dirty flag false, so nothing is
            // pending after construction.
            InitializeVars();
		}

        /// <summary>
        /// Sends the pending settings to the encoder and always returns DLS_SUCCESS. For example,
        /// after E1D_Enabled = true, the first Commit sends the CPICH Ec/No type with coefficient
        /// 3, then event 1d with hysteresis 2 and the integer value of TTT_0_MS. It traces the
        /// other events as disabled and clears the flag, so a second Commit sends nothing.
        /// </summary>
        public virtual DLSResultEnum Commit()
        {
            // The encoder is looked up through WCDMARef on each call, so WCDMARef and its
            // encoder/decoder must be set before Commit runs.
            MessageCreator messageCreator = WCDMARef.RrcAsn1EncoderDecoder.RrcAsn1Encoder;
            DLSMain.InstrumentAPITrace("Enter");
            // common parameters
            if (m_Event1X_IsDirty == true)
            {
                DLSMain.InstrumentAPITrace("Call to ConfigureEvent1XParams");
                DLSMain.InstrumentAPITrace("m_meas_type = " + m_meas_type);
                DLSMain.InstrumentAPITrace("UtranFilterCoeff = " + UtranFilterCoeff);
                // The common parameters go first in every dirty commit, ahead of any per-event
                // call.
                messageCreator.ConfigureEvent1XParams(m_meas_type, UtranFilterCoeff);
                // event1a
                if (E1A_Enabled)
                {
                    DLSMain.InstrumentAPITrace("Call to ConfigureEvent1aParams");
                    DLSMain.InstrumentAPITrace("m_e1a_tc2 = " + m_e1a_tc2);
                    DLSMain.InstrumentAPITrace("m_e1a_reporting_range = " + m_e1a_reporting_range);
                    DLSMain.InstrumentAPITrace("m_e1a_w = " + m_e1a_w);
                    DLSMain.InstrumentAPITrace("m_e1a_hysteresis = " + m_e1a_hysteresis);
                    DLSMain.InstrumentAPITrace("m_e1a_reporting_deactivation_threshold = " + m_e1a_reporting_deactivation_threshold);
                    DLSMain.InstrumentAPITrace("m_e1a_time_to_trigger = " + m_e1a_time_to_trigger);
                    DLSMain.InstrumentAPITrace("m_reporting_amount = " + m_reporting_amount);
                    DLSMain.InstrumentAPITrace("m_reporting_interval = " + m_reporting_interval);
                    // Time to trigger, reporting amount and reporting interval are passed as the
                    // integer values of their enums, not as enum types.
                    messageCreator.ConfigureEvent1aParams(m_e1a_tc2, m_e1a_reporting_range, m_e1a_w, m_e1a_hysteresis, m_e1a_reporting_deactivation_threshold, (int)m_e1a_time_to_trigger, (int)m_reporting_amount, (int)m_reporting_interval);
                }
                else
                {
                    DLSMain.InstrumentAPITrace("E1A_Enabled == false");
                }
                if (E1B_Enabled)
                {
                    // Only in periodical mode are the shared reporting amount and interval passed
                    // with event 1b; otherwise the shorter overload is called without them.
                    if (this.PeriodicOrEventTriggered == periodicOrEventTrigger.MEASCTRL_POET_PERIODICAL)
                    {
                        DLSMain.InstrumentAPITrace("Call to ConfigureEvent1bParams");
                        DLSMain.InstrumentAPITrace("m_e1b_tc1 = " + m_e1b_tc1);
                        DLSMain.InstrumentAPITrace("m_e1b_reporting_range = " + m_e1b_reporting_range);
                        DLSMain.InstrumentAPITrace("m_e1b_w = " + m_e1b_w);
                        DLSMain.InstrumentAPITrace("m_e1b_hysteresis = " + m_e1b_hysteresis);
                        DLSMain.InstrumentAPITrace("m_e1b_time_to_trigger = " + m_e1b_time_to_trigger);
                        DLSMain.InstrumentAPITrace("m_reporting_amount = " + m_reporting_amount);
                        DLSMain.InstrumentAPITrace("m_reporting_interval = " + m_reporting_interval);
                        messageCreator.ConfigureEvent1bParams(m_e1b_tc1, m_e1b_reporting_range, m_e1b_w, m_e1b_hysteresis, (int)m_e1b_time_to_trigger, (int)m_reporting_amount, (int)m_reporting_interval);
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("Call to ConfigureEvent1bParams");
                        DLSMain.InstrumentAPITrace("m_e1b_tc1 = " + m_e1b_tc1);
                        DLSMain.InstrumentAPITrace("m_e1b_reporting_range = " + m_e1b_reporting_range);
                        DLSMain.InstrumentAPITrace("m_e1b_w = " + m_e1b_w);
                        DLSMain.InstrumentAPITrace("m_e1b_hysteresis = " + m_e1b_hysteresis);
                        DLSMain.InstrumentAPITrace("m_e1b_time_to_trigger = " + m_e1b_time_to_trigger);
                        // This overload gets no reporting amount or interval, so those shared
                        // fields do not reach the 1b configuration in this mode.
                        messageCreator.ConfigureEvent1bParams(m_e1b_tc1, m_e1b_reporting_range, m_e1b_w, m_e1b_hysteresis, (int)m_e1b_time_to_trigger);
                    }
                }
                else
                {
                    DLSMain.InstrumentAPITrace("E1B_Enabled == false");
                }
                if (E1C_Enabled)
                {
                    DLSMain.InstrumentAPITrace("Call to ConfigureEvent1cParams");
                    DLSMain.InstrumentAPITrace("m_e1b_hysteresis = " + m_e1b_hysteresis);
                    DLSMain.InstrumentAPITrace("m_e1c_replacement_activation_threshold = " + m_e1c_replacement_activation_threshold);
                    DLSMain.InstrumentAPITrace("m_e1c_time_to_trigger = " + m_e1c_time_to_trigger);
                    DLSMain.InstrumentAPITrace("m_reporting_amount = " + m_reporting_amount);
                    DLSMain.InstrumentAPITrace("m_reporting_interval = " + m_reporting_interval);
                    // Event 1c always sends the shared reporting amount and interval, whatever the
                    // periodic/event mode.
                    messageCreator.ConfigureEvent1cParams(m_e1c_hysteresis, m_e1c_replacement_activation_threshold, (int)m_e1c_time_to_trigger, (int)m_reporting_amount, (int)m_reporting_interval);
                }
                else
                {
                    DLSMain.InstrumentAPITrace("E1C_Enabled == false");
                }
                if (E1D_Enabled)
                {
                    DLSMain.InstrumentAPITrace("Call to ConfigureEvent1dParams");
                    DLSMain.InstrumentAPITrace("m_e1d_hysteresis = " + m_e1d_hysteresis);
                    DLSMain.InstrumentAPITrace("m_e1d_time_to_trigger = " + m_e1d_time_to_trigger);
                    // Event 1d sends only the hysteresis and the time to trigger.
                    messageCreator.ConfigureEvent1dParams(m_e1d_hysteresis, (int)m_e1d_time_to_trigger);
                }
                else
                {
                    DLSMain.InstrumentAPITrace("E1D_Enabled == false");
                }
                if (E1E_Enabled)
                {
                    DLSMain.InstrumentAPITrace("Call to ConfigureEvent1eParams");
                    DLSMain.InstrumentAPITrace("m_e1e_tc1 = " + m_e1e_tc1);
                    DLSMain.InstrumentAPITrace("m_e1e_threshold3G = " + m_e1e_threshold3G);
                    DLSMain.InstrumentAPITrace("m_e1e_hysteresis = " + m_e1e_hysteresis);
                    DLSMain.InstrumentAPITrace("m_e1e_time_to_trigger = " + m_e1e_time_to_trigger);
                    // Sends the 1e triggering condition enum, the integer threshold, the
                    // hysteresis and the time to trigger as an int.
                    messageCreator.ConfigureEvent1eParams(m_e1e_tc1, m_e1e_threshold3G, m_e1e_hysteresis, (int)m_e1e_time_to_trigger);
                }
                else
                {
                    DLSMain.InstrumentAPITrace("E1E_Enabled == false");
                }
                if (E1F_Enabled)
                {
                    DLSMain.InstrumentAPITrace("Call to ConfigureEvent1fParams");
                    DLSMain.InstrumentAPITrace("m_e1f_tc1 = " + m_e1f_tc1);
                    DLSMain.InstrumentAPITrace("m_e1f_threshold3G = " + m_e1f_threshold3G);
                    DLSMain.InstrumentAPITrace("m_e1f_hysteresis = " + m_e1f_hysteresis);
                    DLSMain.InstrumentAPITrace("m_e1f_time_to_trigger = " + m_e1f_time_to_trigger);
                    // Event 1f uses the same argument shape as 1e, with its own fields.
                    messageCreator.ConfigureEvent1fParams(m_e1f_tc1, m_e1f_threshold3G, m_e1f_hysteresis, (int)m_e1f_time_to_trigger);
                }
                else
                {
                    DLSMain.InstrumentAPITrace("E1F_Enabled == false");
                }
                // Cleared only after every enabled event has been sent. An exception from an
                // encoder call would leave the object dirty, so the next Commit resends
                // everything.
                SetDirtyBits(false);
            }
            // Returns success both when nothing was dirty and when everything was sent.
            return DLSResultEnum.DLS_SUCCESS;
        }

        /// <summary>
        /// Adds a neighbour cell by primary scrambling code directly on the encoder, without the
        /// dirty flag or Commit. It returns DLS_SUCCESS once the call returns.
        /// </summary>
        public DLSResultEnum AddIntraFrequencyNeighborCell(UInt32 primaryScramblingCode)
        {
            DLSResultEnum ret = DLSResultEnum.DLS_ERROR;
            MessageCreator messageCreator = WCDMARef.RrcAsn1EncoderDecoder.RrcAsn1Encoder;
            messageCreator.AddNewIntraFreqCell(primaryScramblingCode);
            ret = DLSResultEnum.DLS_SUCCESS;
            return ret;
        }

		/// <summary>
		/// Pushes the pending settings with Commit, then runs the base Invoke. The results of both
		/// calls are ignored, and it returns DLS_SUCCESS.
		/// </summary>
		public override DLSResultEnum Invoke()
		{
			DLSResultEnum ret = DLSResultEnum.DLS_ERROR;
            DLSMain.InstrumentAPITrace("Enter");
            // Commit must come before base.Invoke so that the encoder already holds the current
            // event parameters when the base step runs.
            Commit();
            base.Invoke();
            ret = DLSResultEnum.DLS_SUCCESS;
            return ret;
        }
	}

    /// <summary>
    /// COM-exposed, browsable form of the settings class, with an AutoDual class interface. It adds
    /// no members, so all behaviour comes from MeasurementControl_IntraFreq.
    /// </summary>
    [Serializable]
	[ComVisible(true)]
	[EditorBrowsable(EditorBrowsableState.Always), Browsable(true)]
	[ClassInterface(ClassInterfaceType.AutoDual)]
	public class ConfigureMeasurementControl_IntraFreq : MeasurementControl_IntraFreq
	{
		public ConfigureMeasurementControl_IntraFreq(WCDMA instance)
            : base(instance)
		{
			// Assigns the same instance that the base constructor already stored, before
			// InitializeVars ran there.
			WCDMARef = instance;            
		}
	}

}
