/*
 * Charts step values and annotations while a test runs. StartLogging first requires every value
 * series to resolve to a non-null property value. It then binds each annotation either to a
 * containing object that raises PropertyChanged or to a polled baseline value. It finishes by
 * starting one shared sampling thread and subscribing to trace messages. The thread posts each
 * value series every sampling period, plus annotation values that have changed, until Tag becomes
 * "Abort". StopLogging sets that tag and removes the handlers, and setting Done calls it, so a
 * step that ends always stops sampling. Annotations come from three sources: property-change
 * events, DEBUG trace messages containing a series name, and polled changes.
 */
using System;
using System.Collections;
using System.Reflection;
using DevelopmentLibraryServices;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.Drawing;

namespace DLTestCase
{
    /// <summary>
    /// Charting of step property values (numeric) and step annotations (strings).
    /// </summary>
    [Serializable]
    [Description("Charting of step property values (numeric) and step annotations (strings).")]
	public class LoggingQuery : BaseStepEx, ILoggingStep
	{
        /// <summary>
        /// Static, so at most one sampling thread exists across all instances. Null means none is
        /// running, and the thread resets it to null when it exits.
        /// </summary>
        internal static BaseDLTestCase.CustomThread m_LoggingThread = null;

        /// <summary>
        /// Passed as the first argument to CustomSleep between sampling passes.
        /// </summary>
        private int m_SamplingPeriod = 1;
        /// <summary>
        /// Sent with every data point the sampling thread posts.
        /// </summary>
        private int m_Iteration = 0;
        private DataSeries[] m_PropDesc = new DataSeries[0];
        private DataSeries[] m_PropDesc2 = new DataSeries[0];

        /// <summary>
        /// One chart series or annotation entry. For value charting, Name is a property path. For
        /// annotations it is a path or a message substring, and sender or propVal record how
        /// StartLogging bound it.
        /// </summary>
        public class DataSeries
        {
            [DefaultValue(""), Description("Step property name or message substring.")]
            public string Name
            {
                get { return m_Name; }
                set { m_Name = value; }
            }

            [DefaultValue(""), Description("Name to appear on the legend.")]
            public string Label
            {
                get { return m_Label; }
                set { m_Label = value; }
            }

            [DefaultValue(typeof(System.Drawing.Color), "Black")]
            public Color Color
            {
                get { return m_Color; }
                set { m_Color = value; }
            }

            [DefaultValue("Middle")]
            public Position Position
            {
                get { return m_Position; }
                set { m_Position = value; }
            }

            private string m_Name = "";
            private string m_Label = "";
            private Color m_Color = Color.Black;
            private Position m_Position = Position.Middle;
            [NonSerialized]
            internal DateTime TimeStamp = DateTime.MinValue;
            /// <summary>
            /// The object whose PropertyChanged event feeds this annotation, or null when none was
            /// found on the path.
            /// </summary>
            internal object sender = null;
            /// <summary>
            /// Baseline for polled annotations, and a point is posted only when a new reading
            /// differs from it.
            /// </summary>
            internal object propVal = null;
        }

        public enum Position { Top, Middle, Bottom }

        protected LoggingQuery()
        {
            m_IsSingleton = true;
        }

        public LoggingQuery(object parent)
            : base(parent)
        {
            m_IsSingleton = true;
        }

        public virtual Hashtable Options
        {
            // Always returns null, and the setter discards its value.
            get { return null; }
            set { }
        }

        public int SamplingPeriod
        {
            get { return m_SamplingPeriod; }
            set { m_SamplingPeriod = value; }
        }

        public int Iteration
        {
            get { return m_Iteration; }
            set { m_Iteration = value; }
        }

        [Description("Enter the step and property name in order to display values on the chart.\nExample: DLS.SS.LTE.eNodeB[0].PHY.PowerLevel.RSTP\nExample: DLS.SS.UMTS.WCDMA.Cell[0].PHY.TxRxPower.PowerLevel")]
        public virtual DataSeries[] StepPropertyNames
        {
            get { return m_PropDesc; }
            set { m_PropDesc = value; }
        }

        [Description("Enter unique substring of the step message in order to display annotations on the chart.\nExample: PowerLevel.RSTP\nExample: TxRxPower.PowerLevel")]
        public virtual DataSeries[] MessageAnnotations
        {
            get { return m_PropDesc2; }
            set { m_PropDesc2 = value; }
        }

        public virtual DLSResultEnum StartLogging()
        {
            // Clearing Tag matters, because a leftover "Abort" from an earlier stop would end the
            // new sampling thread after its first pass.
            m_IsDone = false;
            Tag = null;
            try
            {
                // Value Charting.
                foreach (DataSeries s in StepPropertyNames)
                {
                    // A single unresolved series fails the whole start before any handler is
                    // attached or any thread is started.
                    if (GetPublicPropertyValue(s.Name) == null)
                    {
                        return DLSResultEnum.dlsFAILED;
                    }
                }

                // Annotation Charting.
                foreach (DataSeries s in MessageAnnotations)
                {
                    string path = s.Name;
                    // The walk tries the full path and then drops one trailing segment at a time
                    // while a dot remains. For "A.B.C" it tries "A.B.C" and then "A.B", but never
                    // "A", and a name without a dot is not tried at all.
                    int dotIdx = path.LastIndexOf(".");
                    // Support Containment.
                    while (dotIdx >= 0)
                    {
                        object o = GetPublicProperty(path);
                        if (o != null && o is INotifyPropertyChanged)
                        {
                            s.sender = o;
                            ((INotifyPropertyChanged)o).PropertyChanged += new PropertyChangedEventHandler(sender_PropertyChanged);
                            // break leaves the containment search only; later annotation entries
                            // are still processed.
                            break;
                        }
                        path = path.Substring(0, dotIdx);
                        dotIdx = path.LastIndexOf(".");
                    }
                    // Falls back to polling only when no event source was found. If the value is
                    // also null, the entry can only be matched through trace messages.
                    if (s.sender == null)
                    {
                        object o = GetPublicPropertyValue(s.Name);
                        if (o != null)
                        {
                            s.propVal = o;
                        }
                    }
                }

                // If a thread is already running, a new one is not started, but the start still
                // reports success.
                StartLoggingThread(this);

                DLSLogging.OnTraceMessage += new DLSLogging.TraceMessageHandler(DLSLogging_OnTraceMessage);
                return DLSResultEnum.dlsSUCCESS;
            }
            catch (Exception ex)
            {
                TCRef.PostMessage(BaseTestCase.eEvents.WARNING, ex.ToString());
                return DLSResultEnum.dlsFAILED;
            }
        }

        private void sender_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Ignores events with an empty property name.
            if (sender == null || e.PropertyName == "")
            {
                return;
            }

            string x = e.PropertyName;
            PropertyInfo pinfo = sender.GetType().GetProperty(e.PropertyName);
            if (pinfo != null)
            {
                // When the sender has a property with that name, the annotation text is its
                // current value; otherwise, or when the value is null, it is the property name.
                object v = pinfo.GetValue(sender, null);
                if (v != null) x = v.ToString();
            }

            // Only the first annotation bound to this sender gets the note, even if several share
            // it.
            foreach (DataSeries s in MessageAnnotations)
            {
                if (s.sender == sender)
                {
                    TCRef.AddXAxisAnnotation(x, "enumLabelPosition_" + s.Position, "enumColor_" + s.Color.Name, s.Label, null); // NOTE: Use current DateTime.Now
                    break;
                }
            }
        }

        public virtual DLSResultEnum StopLogging()
        {
            // Removing a new delegate instance works because delegates compare equal by target and
            // method.
            DLSLogging.OnTraceMessage -= new DLSLogging.TraceMessageHandler(DLSLogging_OnTraceMessage);
            // Ends the sampling thread after its current period, so a later run starts its own.
            Tag = "Abort";

            foreach (DataSeries s in MessageAnnotations)
            {
                // Only entries bound to an event source were subscribed, so only those are
                // detached.
                if (s.sender != null)
                {
                    ((INotifyPropertyChanged)s.sender).PropertyChanged -= new PropertyChangedEventHandler(sender_PropertyChanged);
                }
            }

            return DLSResultEnum.dlsSUCCESS;
        }

        public void DLSLogging_OnTraceMessage(DLSLogging.DLSFilter msgtype, string message)
        {
            // Only DEBUG messages are matched. The first annotation whose Name occurs in the
            // message wins, and an empty Name matches every message.
            if (msgtype == DLSLogging.DLSFilter.DEBUG)
            {
                foreach (DataSeries s in MessageAnnotations)
                {
                    if (message.Contains(s.Name))
                    {
                        TCRef.AddXAxisAnnotation(message, "enumLabelPosition_" + s.Position, "enumColor_" + s.Color.Name, s.Label, null); // NOTE: Don't allow user to specify date.
                        break;
                    }
                }
            }
        }

        [Browsable(true)]
        public override bool Done
        {
            get
            {
                return base.Done;
            }
            set
            {
                base.Done = value;
                // Setting Done to either value also detaches all handlers and stops the sampling
                // thread.
                StopLogging();
            }
        }

        [Browsable(true)]
        public override bool Blocking
        {
            // This step never blocks, and the setter is ignored.
            get { return false; }
            set { }
        }

        internal void StartLoggingThread(Object o)
        {
            if (m_LoggingThread == null)
            {
                m_LoggingThread = new BaseDLTestCase.CustomThread(LoggingThread, "Start Logging Query", o);
                m_LoggingThread.Start();
            }
            else
            {
                Trace.WriteLine("Cannot start Logging thread because already in progress.");
            }
        }

        internal void LoggingThread(Object o)
        {
            LoggingQuery lq = (LoggingQuery)o;
            // Runs until Tag is "Abort", because the int.MaxValue bound is not reached in
            // practice.
            for (int i = 0; i < int.MaxValue; i++)
            {
                if (lq != null)
                {
                    foreach (DataSeries serie in lq.StepPropertyNames)
                    {
                        // Each series has its own try block, so a failing property read skips only
                        // that series for this pass.
                        try
                        {
                            object val = lq.GetPublicPropertyValue(serie.Name);
                            if (val != null)
                            {
                                // NOTE: Supply current timestamp.
                                TCRef.AddDataSeriesData("", 0, 0, serie.Label, 0, DateTime.Now, val, "", true, "enumColor_" + serie.Color.Name, "enumLineStyle_Solid", m_Iteration);
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }

                    foreach (DataSeries serie in lq.MessageAnnotations)
                    {
                        try
                        {
                            // Example: with a baseline of 5, a reading of 5 posts nothing, while a
                            // reading of 7 posts 7 and makes 7 the new baseline.
                            if (serie.propVal != null)
                            {
                                object val = lq.GetPublicPropertyValue(serie.Name);
                                if (val != null && !val.Equals(serie.propVal))
                                {
                                    serie.propVal = val;
                                    // NOTE: Supply current timestamp.
                                    TCRef.AddDataSeriesData("", 0, 0, serie.Label, 0, DateTime.Now, val, "", true, "enumColor_" + serie.Color.Name, "enumLineStyle_Solid", m_Iteration);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                        }
                    }
                }

                // The sleep comes before the abort check, so a stop takes effect only after the
                // current period has elapsed.
                BaseTestCase.CustomSleep(lq.SamplingPeriod, 50);

                if (lq.Tag != null && (string)lq.Tag == "Abort")
                {
                    break;
                }
            }

            // Clearing the static reference lets the next StartLogging start a fresh thread.
            m_IsDone = true;
            m_LoggingThread = null;
        }
	}
}
