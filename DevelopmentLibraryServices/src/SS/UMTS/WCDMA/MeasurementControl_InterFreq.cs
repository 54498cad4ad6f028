/*
 * Holds the settings for an inter-frequency (2x) measurement control and passes them to the RRC
 * ASN.1 encoder. The settings are the measurement type, the filter coefficient, and the threshold,
 * weight, hysteresis and time-to-trigger of events 2b, 2d and 2f. Each property setter stores its
 * value and sets one shared dirty flag. The enable setters also set or clear an event bit in the
 * base EventID. When dirty, Commit sends the 2x parameters, then either the periodic reporting
 * setup or each enabled event, and clears the flag. Invoke commits only for a START message before
 * calling the base Invoke.
 */
namespace DevelopmentLibraryServices.SS.UMTS.WCDMA
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using AirAccessHSLib;

    [Serializable, Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
    public class MeasurementControl_InterFreq : MeasurementControlBase, ICommitStep, IStep, IElement
    {
        /// <summary>
        /// One flag covers every setting in this class, so a change to any one property makes
        /// Commit send the whole set again.
        /// </summary>
        private bool m_Event2X_IsDirty;
        private measurementTypesInterFdd m_meas_type;
        private bool m_e2b_enabled;
        /// <summary>
        /// These fields are public, so writing them directly skips SetDirtyBits. Commit sends such
        /// a change only if some property setter has also marked the object dirty.
        /// </summary>
        public int m_e2b_thresholdUsed;
        public double m_e2b_wUsed;
        public double m_e2b_hysteresis;
        public timeToTrigger m_e2b_time_to_trigger;
        public int m_e2b_thresholdNonUsed;
        public double m_e2b_wNonUsed;
        private bool m_e2d_enabled;
        public int m_e2d_thresholdUsed;
        public double m_e2d_wUsed;
        public double m_e2d_hysteresis;
        public timeToTrigger m_e2d_time_to_trigger;
        private bool m_e2f_enabled;
        public int m_e2f_thresholdUsed;
        public double m_e2f_wUsed;
        public double m_e2f_hysteresis;
        public timeToTrigger m_e2f_time_to_trigger;

        /// <summary>
        /// Sets the defaults for all events and then clears the dirty flag, so the defaults are not
        /// sent until a property is changed. The base variables are initialised last.
        /// </summary>
        protected override void InitializeVars()
        {
            this.InitializeVarsEvent2X();
            this.InitializeVarsEvent2b();
            this.InitializeVarsEvent2d();
            this.InitializeVarsEvent2f();
            this.SetDirtyBits(false);
            base.InitializeVars();
        }

        internal void SetDirtyBits(bool DirtyBitState)
        {
            this.m_Event2X_IsDirty = DirtyBitState;
        }

        private void InitializeVarsEvent2X()
        {
            this.m_meas_type = measurementTypesInterFdd.MEASCTRL_MEASTYPE_INTER_CPICH_ECNO;
            // Filter coefficient default of 3, held in a field the base class declares. It is sent
            // together with the measurement type.
            this.m_UtranFilterCoeff = 3;
        }

        /// <summary>
        /// Event 2b starts disabled, with a used threshold of -10, a non-used threshold of -13,
        /// hysteresis 1.0, a time-to-trigger of 100 ms and both weights at 0.
        /// </summary>
        private void InitializeVarsEvent2b()
        {
            this.m_e2b_enabled = false;
            this.m_e2b_thresholdUsed = -10;
            this.m_e2b_wUsed = 0.0;
            this.m_e2b_hysteresis = 1.0;
            this.m_e2b_time_to_trigger = timeToTrigger.MEASCTRL_TTT_100_MS;
            this.m_e2b_thresholdNonUsed = -13;
            this.m_e2b_wNonUsed = 0.0;
        }

        /// <summary>
        /// Event 2d starts disabled, with threshold -12, hysteresis 2.0, a time-to-trigger of 640
        /// ms and weight 0.
        /// </summary>
        private void InitializeVarsEvent2d()
        {
            this.m_e2d_enabled = false;
            this.m_e2d_thresholdUsed = -12;
            this.m_e2d_wUsed = 0.0;
            this.m_e2d_hysteresis = 2.0;
            this.m_e2d_time_to_trigger = timeToTrigger.MEASCTRL_TTT_640_MS;
        }

        /// <summary>
        /// Event 2f starts disabled and matches 2d except for a time-to-trigger of 5000 ms.
        /// </summary>
        private void InitializeVarsEvent2f()
        {
            this.m_e2f_enabled = false;
            this.m_e2f_thresholdUsed = -12;
            this.m_e2f_wUsed = 0.0;
            this.m_e2f_hysteresis = 2.0;
            this.m_e2f_time_to_trigger = timeToTrigger.MEASCTRL_TTT_5000_MS;
        }

        /// <summary>
        /// Registers the INTER_FREQ_2X event category with the base class. It then applies the
        /// defaults, leaving the object not dirty.
        /// </summary>
        public MeasurementControl_InterFreq(WCDMA instance) : base(instance, MeasurementControlBase.eventCategories.ENCDEC_INTER_FREQ_2X)
        {
            this.WCDMARef = instance;
            this.InitializeVars();
        }

        /// <summary>
        /// Virtual, so a subclass can replace the send sequence. Invoke reaches it through this
        /// virtual call.
        /// </summary>
        public virtual DLSResultEnum Commit()
        {
            DLSMain.InstrumentAPITrace("Enter");
            MessageCreator rrcAsn1Encoder = this.WCDMARef.RrcAsn1EncoderDecoder.RrcAsn1Encoder;
            if (this.m_Event2X_IsDirty)
            {
                DLSMain.InstrumentAPITrace("Call to ConfigureEvent2XParams");
                DLSMain.InstrumentAPITrace("m_meas_type = " + this.m_meas_type);
                DLSMain.InstrumentAPITrace("UtranFilterCoeff = " + this.UtranFilterCoeff);
                // While dirty, the measurement type and filter coefficient are always sent first,
                // whatever the reporting mode.
                rrcAsn1Encoder.ConfigureEvent2XParams(this.m_meas_type, this.m_UtranFilterCoeff);
                // These are two separate tests. If the mode is neither periodical nor
                // event-triggered, only the 2x parameters are sent.
                if (this.PeriodicOrEventTriggered == MeasurementControlBase.periodicOrEventTrigger.MEASCTRL_POET_PERIODICAL)
                {
                    // The reporting amount and interval enums are passed as their underlying
                    // integers.
                    rrcAsn1Encoder.ConfigurePeriodicMeasurements((int) this.m_reporting_amount, (int) this.m_reporting_interval);
                }
                if (this.PeriodicOrEventTriggered == MeasurementControlBase.periodicOrEventTrigger.MEASCTRL_POET_EVENT_TRIGGER)
                {
                    // A disabled event is only traced and nothing is sent for it. Its EventID bit
                    // was already cleared by the enable setter.
                    if (this.E2B_Enabled)
                    {
                        DLSMain.InstrumentAPITrace("Call to ConfigureEvent2bParams");
                        DLSMain.InstrumentAPITrace("m_e2b_thresholdUsed = " + this.m_e2b_thresholdUsed);
                        DLSMain.InstrumentAPITrace("m_e2b_wUsed = " + this.m_e2b_wUsed);
                        DLSMain.InstrumentAPITrace("m_e2b_hysteresis = " + this.m_e2b_hysteresis);
                        DLSMain.InstrumentAPITrace("m_e2b_time_to_trigger = " + this.m_e2b_time_to_trigger);
                        DLSMain.InstrumentAPITrace("m_e2b_thresholdNonUsed = " + this.m_e2b_thresholdNonUsed);
                        DLSMain.InstrumentAPITrace("m_e2b_wNonUsed = " + this.m_e2b_wNonUsed);
                        // The time-to-trigger enum is passed as its integer value, as it is for 2d
                        // and 2f.
                        rrcAsn1Encoder.ConfigureEvent2bParams(this.m_e2b_thresholdUsed, this.m_e2b_wUsed, this.m_e2b_hysteresis, (int) this.m_e2b_time_to_trigger, this.m_e2b_thresholdNonUsed, this.m_e2b_wNonUsed);
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("E2B_Enabled == false");
                    }
                    if (this.E2D_Enabled)
                    {
                        DLSMain.InstrumentAPITrace("Call to ConfigureEvent2dParams");
                        DLSMain.InstrumentAPITrace("m_e2d_thresholdUsed = " + this.m_e2d_thresholdUsed);
                        DLSMain.InstrumentAPITrace("m_e2d_wUsed = " + this.m_e2d_wUsed);
                        DLSMain.InstrumentAPITrace("m_e2d_hysteresis = " + this.m_e2d_hysteresis);
                        DLSMain.InstrumentAPITrace("m_e2d_time_to_trigger = " + this.m_e2d_time_to_trigger);
                        rrcAsn1Encoder.ConfigureEvent2dParams(this.m_e2d_thresholdUsed, this.m_e2d_wUsed, this.m_e2d_hysteresis, (int) this.m_e2d_time_to_trigger);
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("E2D_Enabled == false");
                    }
                    if (this.E2F_Enabled)
                    {
                        DLSMain.InstrumentAPITrace("Call to ConfigureEvent2fParams");
                        DLSMain.InstrumentAPITrace("m_e2f_thresholdUsed = " + this.m_e2f_thresholdUsed);
                        DLSMain.InstrumentAPITrace("m_e2f_wUsed = " + this.m_e2f_wUsed);
                        DLSMain.InstrumentAPITrace("m_e2f_hysteresis = " + this.m_e2f_hysteresis);
                        DLSMain.InstrumentAPITrace("m_e2f_time_to_trigger = " + this.m_e2f_time_to_trigger);
                        rrcAsn1Encoder.ConfigureEvent2fParams(this.m_e2f_thresholdUsed, this.m_e2f_wUsed, this.m_e2f_hysteresis, (int) this.m_e2f_time_to_trigger);
                    }
                    else
                    {
                        DLSMain.InstrumentAPITrace("E2F_Enabled == false");
                    }
                }
                // The flag is cleared only after every call has returned. If an encoder call
                // throws, the flag stays set, so the next Commit sends everything again.
                this.m_Event2X_IsDirty = false;
            }
            // Always reports success; errors arrive only as exceptions.
            return DLSResultEnum.DLS_SUCCESS;
        }

        /// <summary>
        /// Adds the neighbour cell to the encoder at once. It bypasses the dirty flag and Commit,
        /// and always returns success.
        /// </summary>
        public DLSResultEnum AddInterFrequencyNeighborCell(uint dlChannelNumber, uint primaryScramblingCode)
        {
            MessageCreator rrcAsn1Encoder = this.WCDMARef.RrcAsn1EncoderDecoder.RrcAsn1Encoder;
            rrcAsn1Encoder.AddNewInterFreqCell(dlChannelNumber, primaryScramblingCode);
            return DLSResultEnum.DLS_SUCCESS;
        }

        /// <summary>
        /// Other message types go to the base Invoke with no Commit. The results of Commit and of
        /// the base Invoke are both ignored.
        /// </summary>
        public override DLSResultEnum Invoke()
        {
            DLSMain.InstrumentAPITrace("Enter");
            // A START message commits any pending settings first, so the encoder holds them before
            // the base class acts.
            if (base.MessageType == MeasurementControlBase.measurementControlMessageType.MEASCTRL_START)
            {
                this.Commit();
            }
            base.Invoke();
            return DLSResultEnum.DLS_SUCCESS;
        }

        [Category("1 - Type Common"), Browsable(true), ComVisible(true), Description("FDD Measurement Type")]
        public measurementTypesInterFdd UTRANMeasurementType_FDD
        {
            get
            {
                return this.m_meas_type;
            }
            // Changing the measurement type marks every setting for resending.
            set
            {
                this.m_meas_type = value;
                this.SetDirtyBits(true);
            }
        }

        [ComVisible(true), Category("3 - Event 2b"), Description("Select to enable event 2b"), Browsable(true)]
        public bool E2B_Enabled
        {
            get
            {
                return this.m_e2b_enabled;
            }
            // Keeps the B bit in EventID in step with this flag. Enabling ORs the bit in and
            // disabling masks it out, leaving the D and F bits unchanged.
            set
            {
                this.m_e2b_enabled = value;
                if (this.m_e2b_enabled)
                {
                    base.EventID |= MeasurementControlBase.eventIDs.MEASCTRL_EVENTID_B;
                }
                else
                {
                    base.EventID &= ~MeasurementControlBase.eventIDs.MEASCTRL_EVENTID_B;
                }
                this.SetDirtyBits(true);
            }
        }

        /// <summary>
        /// There is no range check; any int goes to the encoder as it is.
        /// </summary>
        [ComVisible(true), Category("3 - Event 2b"), Browsable(true), Description("Threshold Used")]
        public int E2B_ThresholdUsed
        {
            get
            {
                return this.m_e2b_thresholdUsed;
            }
            set
            {
                this.m_e2b_thresholdUsed = value;
                this.SetDirtyBits(true);
            }
        }

        /// <summary>
        /// The weight is stored as a double and passed without checking.
        /// </summary>
        [Browsable(true), Category("3 - Event 2b"), Description("W Used"), ComVisible(true)]
        public double E2B_WUsed
        {
            get
            {
                return this.m_e2b_wUsed;
            }
            set
            {
                this.m_e2b_wUsed = value;
                this.SetDirtyBits(true);
            }
        }

        [Browsable(true), Description("Hysteresis"), ComVisible(true), Category("3 - Event 2b")]
        public double E2B_Hysteresis
        {
            get
            {
                return this.m_e2b_hysteresis;
            }
            set
            {
                this.m_e2b_hysteresis = value;
                this.SetDirtyBits(true);
            }
        }

        [ComVisible(true), Category("3 - Event 2b"), Browsable(true), Description("Time To Trigger")]
        public timeToTrigger E2B_Time_to_trigger
        {
            get
            {
                return this.m_e2b_time_to_trigger;
            }
            set
            {
                this.m_e2b_time_to_trigger = value;
                this.SetDirtyBits(true);
            }
        }

        [Description("Threshold Non Used"), ComVisible(true), Browsable(true), Category("3 - Event 2b")]
        public int E2B_ThresholdNonUsed
        {
            get
            {
                return this.m_e2b_thresholdNonUsed;
            }
            set
            {
                this.m_e2b_thresholdNonUsed = value;
                this.SetDirtyBits(true);
            }
        }

        /// <summary>
        /// The non-used weight is sent only in the 2b call, next to the non-used threshold.
        /// </summary>
        [Description("W Non Used"), ComVisible(true), Browsable(true), Category("3 - Event 2b")]
        public double E2B_WNonUsed
        {
            get
            {
                return this.m_e2b_wNonUsed;
            }
            set
            {
                this.m_e2b_wNonUsed = value;
                this.SetDirtyBits(true);
            }
        }

        /// <summary>
        /// The numeric prefix of the category names sets the order in a property grid that sorts by
        /// category, so event 2d is listed before 2b.
        /// </summary>
        [Browsable(true), ComVisible(true), Category("2 - Event 2d"), Description("Select to enable event 2d")]
        public bool E2D_Enabled
        {
            get
            {
                return this.m_e2d_enabled;
            }
            // Controls the D bit in EventID in the same way that E2B_Enabled controls the B bit.
            set
            {
                this.m_e2d_enabled = value;
                if (this.m_e2d_enabled)
                {
                    base.EventID |= MeasurementControlBase.eventIDs.MEASCTRL_EVENTID_D;
                }
                else
                {
                    base.EventID &= ~MeasurementControlBase.eventIDs.MEASCTRL_EVENTID_D;
                }
                this.SetDirtyBits(true);
            }
        }

        [Browsable(true), Category("2 - Event 2d"), Description("Threshold Used"), ComVisible(true)]
        public int E2D_ThresholdUsed
        {
            get
            {
                return this.m_e2d_thresholdUsed;
            }
            set
            {
                this.m_e2d_thresholdUsed = value;
                this.SetDirtyBits(true);
            }
        }

        [Category("2 - Event 2d"), Description("W Used"), ComVisible(true), Browsable(true)]
        public double E2D_WUsed
        {
            get
            {
                return this.m_e2d_wUsed;
            }
            set
            {
                this.m_e2d_wUsed = value;
                this.SetDirtyBits(true);
            }
        }

        [ComVisible(true), Description("Hysteresis"), Category("2 - Event 2d"), Browsable(true)]
        public double E2D_Hysteresis
        {
            get
            {
                return this.m_e2d_hysteresis;
            }
            set
            {
                this.m_e2d_hysteresis = value;
                this.SetDirtyBits(true);
            }
        }

        [Browsable(true), Description("Time To Trigger"), ComVisible(true), Category("2 - Event 2d")]
        public timeToTrigger E2D_Time_to_trigger
        {
            get
            {
                return this.m_e2d_time_to_trigger;
            }
            set
            {
                this.m_e2d_time_to_trigger = value;
                this.SetDirtyBits(true);
            }
        }

        [Description("Select to enable event 2f"), ComVisible(true), Category("4 - Event 2f"), Browsable(true)]
        public bool E2F_Enabled
        {
            get
            {
                return this.m_e2f_enabled;
            }
            // Controls the F bit in EventID in the same way that E2B_Enabled controls the B bit.
            set
            {
                this.m_e2f_enabled = value;
                if (this.m_e2f_enabled)
                {
                    base.EventID |= MeasurementControlBase.eventIDs.MEASCTRL_EVENTID_F;
                }
                else
                {
                    base.EventID &= ~MeasurementControlBase.eventIDs.MEASCTRL_EVENTID_F;
                }
                this.SetDirtyBits(true);
            }
        }

        [Browsable(true), ComVisible(true), Category("4 - Event 2f"), Description("Threshold Used")]
        public int E2F_ThresholdUsed
        {
            get
            {
                return this.m_e2f_thresholdUsed;
            }
            set
            {
                this.m_e2f_thresholdUsed = value;
                this.SetDirtyBits(true);
            }
        }

        [Browsable(true), Category("4 - Event 2f"), ComVisible(true), Description("W Used")]
        public double E2F_WUsed
        {
            get
            {
                return this.m_e2f_wUsed;
            }
            set
            {
                this.m_e2f_wUsed = value;
                this.SetDirtyBits(true);
            }
        }

        [ComVisible(true), Category("4 - Event 2f"), Browsable(true), Description("Hysteresis")]
        public double E2F_Hysteresis
        {
            get
            {
                return this.m_e2f_hysteresis;
            }
            set
            {
                this.m_e2f_hysteresis = value;
                this.SetDirtyBits(true);
            }
        }

        /// <summary>
        /// Stored as an enum and converted to an integer only when Commit calls the encoder.
        /// </summary>
        [Browsable(true), Description("Time To Trigger"), Category("4 - Event 2f"), ComVisible(true)]
        public timeToTrigger E2F_Time_to_trigger
        {
            get
            {
                return this.m_e2f_time_to_trigger;
            }
            set
            {
                this.m_e2f_time_to_trigger = value;
                this.SetDirtyBits(true);
            }
        }

        /// <summary>
        /// The first member is the default, chosen in InitializeVarsEvent2X. The value is passed to
        /// ConfigureEvent2XParams unchanged.
        /// </summary>
        public enum measurementTypesInterFdd
        {
            MEASCTRL_MEASTYPE_INTER_CPICH_ECNO,
            MEASCTRL_MEASTYPE_INTER_CPICH_RSCP
        }
    }
}
