/*
 * Contains two pieces: a small topmost WinForms dialog that shows a list of radio-button choices
 * with an optional label and can close itself on a timer, and a query engine that checks a list of
 * logged messages against configured patterns. QueryAlgorithm.DoQuery walks the pattern rows in
 * order and builds a QueryResultList. Untimed message rows are matched against the log, relative
 * timing rows set an expected interval that is checked at the next match, and windowed rows are
 * counted and may run a nested sub-query. VerifyResults then judges that result against the chosen
 * criterion and the instance ranges, posting each failure through TCRef and collecting text in the
 * static mQueryResults. Call DoQuery before VerifyResults, and set TCRef before either, because
 * both post errors through it.
 */
using DLTestCase;
using DLTestCaseSteps.DTO;
using DLTestCaseSteps.QuerySteps;
using DLTestCaseSteps.Util;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace DLTestCaseSteps.QuerySteps
{
    /// <summary>
    /// Fixed-size, topmost dialog that its single button or its optional timer ends with a
    /// DialogResult; radio-button choices come from Items and Label, and the choice is read back
    /// through SelectedItem.
    /// </summary>
    class QueryMessageBoxDialog : Form
    {
        /// <summary>
        /// timer is in seconds; zero or a negative value, including the default -1, leaves the
        /// timer off. Only the OK layout is handled here, and m_bOkLayout makes both the button and
        /// the timer report OK instead of Yes.
        /// </summary>
        public QueryMessageBoxDialog(string header, MessageBoxButtons buttons, int timer = -1 /*seconds*/)
        {
            // Must run first because the lines below change button1, which it creates.
            InitializeComponent(timer);

            if (buttons == MessageBoxButtons.OK)
            {
                this.button1.Text = "OK";
                // 37 is about half the 75-pixel button width, so the button's midpoint sits at the
                // form's horizontal centre.
                this.button1.Location = new Point(this.Width / 2 - 37, this.button1.Location.Y);
                this.DialogResult = DialogResult.Cancel;
                m_bOkLayout = true;
            }

            // Replaces the default caption set in InitializeComponent.
            this.Text = header;
        }
        #region Windows Form Code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The timer is created inside components, so disposing the container also disposes the
            // timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// Belongs to the components container; its Tick ends a modal dialog after the requested
        /// number of seconds.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        


        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent(int timer)
        {
            this.components = new System.ComponentModel.Container();
            this.button1 = new System.Windows.Forms.Button();
            this.timer1 = new Timer(components);
            this.SuspendLayout();

            this.button1.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.button1.Location = new System.Drawing.Point(242, 49);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(75, 23);
            this.button1.TabIndex = 2;
            this.button1.Text = "OK";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);

            if (timer > 0)
            {
                this.timer1.Interval = timer * 1000;
                this.timer1.Tick += new EventHandler(this.timer1_Tick);
                this.timer1.Enabled = true;
            }
            else
            {
                this.timer1.Enabled = false;
            }

            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(573, 84);
            this.Controls.Add(this.button1);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "QueryMessageBoxDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "Fabrikam Interactive Editor";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// Set only by the constructor's OK branch; decides whether button1 and the timer report OK
        /// or Yes.
        /// </summary>
        bool m_bOkLayout = false;
        /// <summary>
        /// One radio button per entry of m_strItems, rebuilt from scratch each time Items or Label
        /// changes.
        /// </summary>
        RadioButton[] m_rdoButton = null;
        Label m_lbl = null;
        string m_strLabel = "";
        /// <summary>
        /// While null, Label and SelectedItem only store their values and no controls are built.
        /// </summary>
        string[] m_strItems = null;
        /// <summary>
        /// Stays 0 until a radio button is clicked or SelectedItem is set, even though no button
        /// starts checked.
        /// </summary>
        int m_iSelectedItem = 0;

        public string Label
        {
            get
            {
                return m_strLabel;
            }
            // Setting Label before Items only stores the text; the label control appears once
            // Items is set.
            set
            {
                m_strLabel = value;

                if (m_strItems != null)
                {
                    ConfigureRDOLabel(m_strItems, m_strLabel);
                }
            }
        }
        public string[] Items
        {
            get
            {
                return m_strItems;
            }
            // Assigning null keeps the old controls on the form; only a non-null array triggers a
            // rebuild.
            set
            {
                m_strItems = value;
                if (m_strItems != null)
                {
                    ConfigureRDOLabel(m_strItems, m_strLabel);
                }
            }
        }

        /// <summary>
        /// This rebuilds the radio buttons and the label from m_strItems and m_strLabel, and
        /// ignores its own parameters. Buttons and the label from an earlier call are removed first;
        /// the checked item stays checked.
        /// </summary>
        private void ConfigureRDOLabel(string[] sa, string strLabel)
        {
            // Records the position of the checked button before the rebuild, so the same position
            // is checked again even if the texts changed. The value is -1 when nothing was
            // checked.
            int iChecked = -1;
            if (m_rdoButton != null)
            {
                foreach (RadioButton rdo in m_rdoButton)
                {
                    if (rdo.Checked) iChecked = Array.IndexOf(m_rdoButton, rdo);
                    this.Controls.Remove(rdo);
                    rdo.Dispose();
                }
            }
            if (m_lbl != null)
            {
                this.Controls.Remove(m_lbl);
                m_lbl.Dispose();
                m_lbl = null;
            }
            m_rdoButton = null;
            // One slot per item; an empty array gives no buttons and puts the label at the top.
            m_rdoButton = new RadioButton[m_strItems.GetLength(0)];

            int i = 0;
            foreach (string s in m_strItems)
            {
                m_rdoButton[i] = new RadioButton();
                m_rdoButton[i].Text = m_strItems[i];
                // Clicks are routed to QueryMessageBoxDialog_Click, which is how m_iSelectedItem
                // follows the user's choice.
                m_rdoButton[i].Click += new System.EventHandler(this.QueryMessageBoxDialog_Click);
                m_rdoButton[i].AutoSize = true;
                // Buttons are stacked 23 pixels apart from y = 12, so items 0, 1 and 2 sit at 12,
                // 35 and 58.
                m_rdoButton[i].Location = new System.Drawing.Point(12, i * 23 + 12);
                m_rdoButton[i].UseVisualStyleBackColor = true;
                m_rdoButton[i].Checked = (i == iChecked);
                this.Controls.Add(m_rdoButton[i]);
                ++i;
            }

            // Label
            int iHeight = 0;
            // A label is added only for non-empty text, placed just under the last button at y = n
            // * 23 + 12.
            if (m_strLabel != "")
            {
                m_lbl = new Label();
                m_lbl.AutoSize = true;
                string s = "";
                s = m_strLabel;
                // Turns the two-character sequences backslash-n and backslash-t in the stored text
                // into a real line break and five spaces, so callers can write them literally.
                s = s.Replace("\\n", "\r\n");
                s = s.Replace("\\t", "     ");
                m_lbl.Text = s;
                m_lbl.Location = new System.Drawing.Point(12, i * 23 + 12);
                this.Controls.Add(m_lbl);
                // PreferredHeight grows with the number of text lines, so a multi-line label
                // enlarges the form.
                iHeight = m_lbl.PreferredHeight;
            }

            // Height grows 25 pixels per button plus the label height: three items and no label
            // give 79 + 75 = 154.
            this.Size = new System.Drawing.Size(579, 79 + 25 * i + iHeight);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void QueryMessageBoxDialog_Click(object sender, System.EventArgs e)
        {
            // The index is found by comparing texts, not references, so with duplicate texts the
            // last matching position wins. For items A, B, A, a click on either A gives 2.
            RadioButton rdo = (RadioButton)sender;
            for (int i = 0; i < m_rdoButton.GetLength(0); ++i)
            {
                if (rdo.Text == m_rdoButton[i].Text)
                {
                    m_iSelectedItem = i;
                }
            }
        }

        public int SelectedItem
        {
            get
            {
                return m_iSelectedItem;
            }
            // The value is stored even when no button exists for it; a button is checked only when
            // the index is below the button count.
            set
            {
                m_iSelectedItem = value;

                if (m_strItems != null)
                {
                    if (m_rdoButton.GetLength(0) > m_iSelectedItem)
                    {
                        m_rdoButton[m_iSelectedItem].Checked = true;
                        m_rdoButton[m_iSelectedItem].PerformClick();
                    }
                }
            }
        }

        #region Event Handling
        private void button1_Click(object sender, System.EventArgs e)
        {
            // The OK layout gives OK. Any other layout gives Yes.
            DialogResult = m_bOkLayout ? DialogResult.OK : DialogResult.Yes;
            // For a modal dialog, this hands the result set above back to the ShowDialog caller.
            Close();
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Fires once per interval. Assigning DialogResult closes a modal dialog, and disabling the
        /// timer stops any further ticks.
        /// </summary>
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            DialogResult = m_bOkLayout ? DialogResult.OK : DialogResult.Yes;
            timer1.Enabled = false;
        }
        #endregion
    }
}

namespace DLTestCaseSteps.QuerySteps
{
    /// <summary>
    /// Matches configured message, timing and counter patterns against logged messages in DoQuery,
    /// then judges the collected result in VerifyResults, reporting failures through TCRef.
    /// </summary>
    public class QueryAlgorithm
    {
        /// <summary>
        /// Chooses how DoQuery locates untimed message rows and how VerifyResults judges their
        /// matches.
        /// </summary>
        public enum QueryCriterion
        {
            /// <summary>
            /// Each row must match the next filtered message directly after the previous match.
            /// </summary>
            FindAllResultsInOrder,
            /// <summary>
            /// Each row takes the first matching message anywhere in the list, and every row must
            /// match.
            /// </summary>
            FindAllResultsWithoutOrder,
            /// <summary>
            /// Uses the same search as without-order, but one match in total is enough.
            /// </summary>
            FindPartiallyResults
        }
        /// <summary>
        /// Static, so every DoQuery call replaces it, including the nested calls for sub-queries.
        /// Only IsExpected and IsNotExpected read it.
        /// </summary>
        static List<MessagePatternRow> currentMessagePatternRowList = null;
        /// <summary>
        /// Holds the row being processed; IsMatched reads it because a FindIndex predicate receives
        /// only the message.
        /// </summary>
        MessagePatternRow currentRow = null;
        /// <summary>
        /// Static and shared by all callers; the constructor resets it to FindAllResultsInOrder.
        /// </summary>
        public static QueryCriterion mQueryCriterion;
        /// <summary>
        /// Built by VerifyResults as one message type per line for accepted matches, or Error after
        /// a failure. Only the constructor clears it, so it keeps growing across calls.
        /// </summary>
        public static string mQueryResults;

        private string stepName = "NoName";
        public string StepName
        {
            set { stepName = value; }
            get { return stepName; }
        }
        private BaseDLTestCase tCRef = null;
        public BaseDLTestCase TCRef
        {
            set { tCRef = value; }
            get { return tCRef; }
        }

        /// <summary>
        /// Private, so instances come only through Service.
        /// </summary>
        private QueryAlgorithm()
        {
            mQueryCriterion = QueryCriterion.FindAllResultsInOrder;
            mQueryResults = "";
        }

        public static QueryAlgorithm Service
        {
            get
            {
                return SingletonProvider<QueryAlgorithm>.Instance;
            }
        }
        /// <summary>
        /// Filter applied before the main loop. It keeps a message if any untimed row names the
        /// same message type and technology, comparing TechType through its ToString form.
        /// </summary>
        private bool IsExpected(InternalMessage message)
        {
            foreach (MessagePatternRow row in currentMessagePatternRowList)
            {
                if (message.MessageType == row.Message && message.Technology == row.TechType.ToString() && !row.TimingEnabled)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Inverse test that ignores TimingEnabled: true only when no row at all names this message
        /// type and technology.
        /// </summary>
        private bool IsNotExpected(InternalMessage message)
        {
            foreach (MessagePatternRow row in currentMessagePatternRowList)
            {
                if (message.MessageType == row.Message && message.Technology == row.TechType.ToString())
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Predicate for FindIndex; it compares against currentRow, so currentRow must be set
        /// before each search.
        /// </summary>
        private bool IsMatched(InternalMessage message)
        {
            if (message.MessageType == currentRow.Message && message.Technology == currentRow.TechType.ToString())
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Selects untimed message rows, the only rows that can add an entry to MatchListMap;
        /// VerifyResults compares their count with the number of matches.
        /// </summary>
        private bool IsMessageType(MessagePatternRow message)
        {
            if (message.Type == MessagePatternRowType.Message && !message.TimingEnabled)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Caculate the counter map list according to the counter config rows and the logging messages
        /// </summary>
        /// <param name="CounterList">Counter Row List Configured in the interactive editor</param>
        /// <param name="LoggingMessageList">Transformed Logging Message List</param>
        /// <param name="CounterMapList">Outputted list which shows the details of matching situation</param>
        private static void CalculateCountForCounterPattern(List<CounterRow> CounterList, List<InternalMessage> LoggingMessageList, List<CounterMap> CounterMapList)
        {
            // Counters ignore time windows and order: every message of the same type and
            // technology anywhere in the list is counted. A null or empty counter list produces no
            // maps.
            if (CounterList != null && CounterList.Count > 0)
            {
                foreach (CounterRow c in CounterList)
                {
                    CounterMap map = new CounterMap();
                    map.PatternRow = c;
                    foreach (InternalMessage m in LoggingMessageList)
                    {
                        if (c.Message.Equals(m.MessageType) && c.TechType.ToString() == m.Technology)
                        {
                            map.RealRowList.Add(m);
                        }
                    }
                    CounterMapList.Add(map);
                }
            }
        }

        /// <summary>
        /// Walks the pattern rows once, in order, filling a QueryResultList, and refPointTime
        /// anchors the absolute windows. lastTimeStamp receives the time of the last matched
        /// message whose timestamp parsed, including matches inside sub-queries. If anything
        /// throws, it posts an error and returns null.
        /// </summary>
        public QueryResultList DoQuery(DateTime refPointTime, List<CounterRow> counterList, List<MessagePatternRow> messagePatternRowList, List<InternalMessage> loggingMessageList, ref DateTime lastTimeStamp)
        {
            try
            {
                QueryResultList queryResultList = new QueryResultList();
                List<CounterMap> _CounterMapList = new List<CounterMap>();

                //we will detect all matching in this list
                List<PatternRealMap> _MatchListMap = new List<PatternRealMap>();

                //caculate the counter list
                CalculateCountForCounterPattern(counterList, loggingMessageList, _CounterMapList);
                List<InternalMessage> loggingMessageListFiltered = new List<InternalMessage>();

                // Must be set before the FindAll below, because IsExpected reads this field.
                // Nested sub-query calls overwrite it later, after this filtering is done.
                currentMessagePatternRowList = messagePatternRowList; // this is static variable

                // With no pattern rows or no log, only the counters and the echoed inputs are
                // returned.
                if (messagePatternRowList != null && messagePatternRowList.Count > 0 && loggingMessageList != null)
                {
                    // loggingMessageListFiltered constain expected messages
                    loggingMessageListFiltered = loggingMessageList.FindAll(IsExpected);

                    // preIndex is the position in the filtered list of the last accepted match, or
                    // -1 for none. expectedTime and the tolerances come from relative timing rows
                    // and apply to the next untimed match, and preTime is the point that interval
                    // is measured from.
                    int preIndex = -1;
                    int expectedTime = 0;
                    int toleranceDown = 0;
                    int toleranceUp = 0;
                    DateTime preTime = DateTime.MinValue;
                    // Start of the next relative window; it moves to each match time and to each
                    // window's end.
                    DateTime refPoint = refPointTime;
                    // Counts every row, skipped ones included, so sub-query results can be tied
                    // back to the row's position in messagePatternRowList.
                    int externalMessageIndex = -1;
                    foreach (MessagePatternRow row in messagePatternRowList)
                    {
                        ++externalMessageIndex;
                        // IsMatched reads currentRow, so it must be set before any FindIndex
                        // below.
                        currentRow = row;

                        //query message
                        if (row.Type.Equals(MessagePatternRowType.Message))
                        {
                            if (!row.TimingEnabled)
                            {
                                int index = -1;

                                if (mQueryCriterion == QueryCriterion.FindAllResultsInOrder)
                                {
                                    // Searches only after the last match, which is what enforces
                                    // order.
                                    index = loggingMessageListFiltered.FindIndex(preIndex + 1, IsMatched);
                                    // A match that is not directly after the previous one is
                                    // rejected. With preIndex 2, a match at 4 means another
                                    // expected message sits at 3, so the row is skipped and
                                    // preIndex and the pending expectedTime stay unchanged. The
                                    // first match, with preIndex -1, may be anywhere.
                                    if (preIndex != -1 && index - preIndex > 1)
                                    {
                                        //not match, find next
                                        continue;
                                    }
                                }
                                else if(mQueryCriterion == QueryCriterion.FindAllResultsWithoutOrder)
                                {
                                    // Because the search starts from 0 each time, rows naming the
                                    // same message type and technology all map to the same first
                                    // logged message.
                                    index = loggingMessageListFiltered.FindIndex(0, IsMatched); //find all instead of calculate order
                                    if (index == -1)
                                    {
                                        continue;
                                    }
                                }
                                else
                                {
                                    // Uses the same search as without-order; the two criteria
                                    // differ only in VerifyResults.
                                    index = loggingMessageListFiltered.FindIndex(0, IsMatched); //find all instead of calculate order
                                    if (index == -1)
                                    {
                                        continue;
                                    }
                                }
            
                                if (index != -1)
                                {
                                    DateTime tempTime = DateTime.MinValue;
                                    // TryParse leaves tempTime at MinValue when the text does not
                                    // parse; that case falls through to the unchecked record
                                    // below.
                                    if (DateTime.TryParse(loggingMessageListFiltered[index].Timestamp, out tempTime))
                                    {
                                        // used by subquery
                                        refPoint = tempTime;

                                        // Passed by reference, so the caller and any outer query
                                        // see the time of this match.
                                        lastTimeStamp = tempTime;
                                        // An interval is checked only when a relative timing row
                                        // set expectedTime and an earlier time is known.
                                        if (expectedTime != 0 && preTime != DateTime.MinValue)
                                        {

                                            TimeSpan span = (tempTime) - preTime;

                                            // The range is inclusive: with expectedTime 10,
                                            // toleranceDown 2 and toleranceUp 3, spans from 8 to
                                            // 13 seconds pass, so 12.5 passes and 7 fails.
                                            if (span.TotalSeconds >= (expectedTime - toleranceDown) && span.TotalSeconds <= (expectedTime + toleranceUp))
                                            {

                                                _MatchListMap.Add(new PatternRealMap
                                                {
                                                    PatternRow = row,
                                                    RealRow = loggingMessageListFiltered[index],
                                                    TimerVerified = true,
                                                    RealTimeInterval = span.TotalSeconds,
                                                    ExpectedTimeInterval = expectedTime
                                                });
                                            }
                                            else
                                            {
                                                _MatchListMap.Add(new PatternRealMap
                                                {
                                                    PatternRow = row,
                                                    RealRow = loggingMessageListFiltered[index],
                                                    TimerVerified = false,
                                                    RealTimeInterval = span.TotalSeconds,
                                                    ExpectedTimeInterval = expectedTime
                                                });
                                            }

                                            // This match uses up the expectation, so the next
                                            // interval needs new timing rows.
                                            expectedTime = 0;
                                            preTime = tempTime;

                                            preIndex = index;
                                            continue;
                                        }
                                    }
                                    // Recorded without a timing check; RealTimeInterval 0 tells
                                    // VerifyResults not to report an interval error.
                                    _MatchListMap.Add(new PatternRealMap { PatternRow = row, RealRow = loggingMessageListFiltered[index], TimerVerified = false, RealTimeInterval = 0, ExpectedTimeInterval = 0 });
                                    expectedTime = 0;
                                    // This is MinValue if the timestamp failed to parse, which
                                    // blocks the next interval check.
                                    preTime = tempTime;

                                    preIndex = index;
                                }
                                else
                                {                                
                                    // Reached in order mode when nothing matches after preIndex.
                                    // The pending expectation and start time are dropped, while
                                    // preIndex stays.
                                    expectedTime = 0;
                                    preTime = DateTime.MinValue;
                                }
                            }
                            else
                            {
                                
                                DateTime startTime = DateTime.MinValue;
                                DateTime endTime = DateTime.MinValue;
                                // Relative windows start at refPoint, the last match or the
                                // previous window's end; absolute windows are offsets from
                                // refPointTime. For example, refPointTime 10:00:00, StartTime 5
                                // and Duration 10 give 10:00:05 to 10:00:15.
                                if (row.IsRelative)
                                {
                                    // now, startTime is the last object real log time.
                                    startTime = refPoint;
                                    endTime = refPoint.AddSeconds(row.Duration);
                                }
                                else
                                {
                                    // now, startTime is the OPERATOR log time.
                                    startTime = refPointTime.AddSeconds(row.StartTime);
                                    endTime = refPointTime.AddSeconds(row.StartTime).AddSeconds(row.Duration);
                                }

                                // Counts this row's messages inside the window for the instance
                                // check in VerifyResults, then runs its sub-query, if any, over
                                // the same window.
                                CaculateMessageCount(loggingMessageList, queryResultList, row, startTime, endTime);
                                VerifySubQuery(loggingMessageList, queryResultList, externalMessageIndex, row, startTime, endTime, ref lastTimeStamp);
                                // now, endTime is new refPoint.
                                refPoint = endTime;

                                // An interval checked at the next untimed match starts from this
                                // window's end.
                                preTime = endTime;
                            }
                        }
                        //query timing
                        else
                        {
                            DateTime startTime = DateTime.MinValue;
                            DateTime endTime = DateTime.MinValue;

                            // Absolute timing rows set no expectation; they only define a window
                            // for their sub-query.
                            if (row.IsRelative)
                            {
                                // Consecutive relative timing rows add up, so durations 5 and 3
                                // give an expected 8 seconds before the next untimed match. Only
                                // the last row's tolerances are kept.
                                expectedTime += row.Duration;
                                toleranceDown = row.ToleranceDown;
                                toleranceUp = row.ToleranceUp;

                                // now, startTime is the last object real log time.
                                startTime = refPoint;
                                endTime = refPoint.AddSeconds(row.Duration);
                            }
                            else
                            {
                                // now, startTime is the OPERATOR log time.
                                startTime = refPointTime.AddSeconds(row.StartTime);
                                endTime = refPointTime.AddSeconds(row.StartTime).AddSeconds(row.Duration);
                            }
                            // A timing row contributes only through its sub-query and adds no
                            // match or count entry.
                            VerifySubQuery(loggingMessageList, queryResultList, externalMessageIndex, row, startTime, endTime, ref lastTimeStamp);
                            // now, endTime is new refPoint.
                            refPoint = endTime;
                        }
                    }//end of main query
                }

                // Inputs are echoed into the result so VerifyResults can read the pattern rows
                // alongside the matches.
                queryResultList.StepName = stepName;
                queryResultList.MessagePatternRowList = messagePatternRowList;
                queryResultList.LoggingMessageList = loggingMessageList;
                queryResultList.MatchListMap = _MatchListMap;
                queryResultList.CounterMapList = _CounterMapList;

                return queryResultList;
            }
            catch (Exception e)
            {
                // Requires TCRef to be set; otherwise the handler itself throws.
                TCRef.PostMessage(BaseDLTestCase.eEvents.ERROR, "Test Case System Error: " + e.Message + " StackTrace: " + e.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Bounds are exclusive, so a message exactly at startTime or endTime is not counted.
        /// DateTime.Parse throws on a bad timestamp of a matching message, and DoQuery's handler
        /// catches it.
        /// </summary>
        private static void CaculateMessageCount(List<InternalMessage> loggingMessageList, QueryResultList queryResultList,  MessagePatternRow row, DateTime startTime, DateTime endTime)
        {
            MessageCountMap map = new MessageCountMap { MessagePatternRow = row };
            foreach (InternalMessage im in loggingMessageList)
            {
                            
                if (im.MessageType.Equals(row.Message) && im.Technology.Equals(row.TechType.ToString()))
                {
                    DateTime matchingTime = DateTime.Parse(im.Timestamp);
                    if (matchingTime > startTime && matchingTime < endTime)
                    {
                        map.MessageList.Add(im);
                    }
                }
            }
            // Adds one entry per timed message row, even when nothing falls in the window.
            queryResultList.MessageCountMapList.Add(map);
        }

        /// <summary>
        /// Runs only for rows with a SubQueryConfig; index is the row's position in the outer
        /// pattern list.
        /// </summary>
        private void VerifySubQuery(List<InternalMessage> loggingMessageList, QueryResultList queryResultList, int index, MessagePatternRow row, DateTime startTime, DateTime endTime, ref DateTime lastTimeStamp)
        {
            if (row.SubQueryConfig != null)
            {
                List<InternalMessage> subLoggingMessageList = new List<InternalMessage>();
                foreach (InternalMessage im in loggingMessageList)
                {

                    // Every message's timestamp is parsed here, not just the matching ones, so one
                    // unparsable timestamp makes the enclosing DoQuery return null.
                    DateTime matchingTime = DateTime.Parse(im.Timestamp);
                    // Exclusive bounds; the sub-query receives messages of every type inside the
                    // window.
                    if (matchingTime > startTime && matchingTime < endTime)
                    {
                        subLoggingMessageList.Add(im);
                    }
                }

                // Recursion: the window's start becomes the sub-query's refPointTime, and the
                // configured lists are passed as new lists. A sub-query that throws comes back as
                // null from its own handler.
                QueryResultList subQueryResultList = DoQuery(startTime, new List<CounterRow>(row.SubQueryConfig.CounterList), new List<MessagePatternRow>(row.SubQueryConfig.MessagePatternRowList), subLoggingMessageList, ref lastTimeStamp);
                // Stored under the outer row's index so the result can be tied back to that row.
                queryResultList.SubQueryResultListMap.Add(new TimerIndexSubQueryResultListMap { Index = index, SubQueryResultList = subQueryResultList });
            }
        }

        /// <summary>
        /// Because this is a recursive function, we have to return the value as sign to exit the top loop.
        /// </summary>
        public bool VerifyResults(QueryResultList resultList)
        {
            // Every check runs even after a failure, so all problems are posted; result only
            // records that one happened.
            bool result = true;
            foreach (CounterMap pair in resultList.CounterMapList)
            {
                // The range is inclusive: with InstancesMin 1 and InstancesMax 3, counts from 1 to
                // 3 pass, while 0 or 4 fail.
                if (!(pair.PatternRow.InstancesMin <= pair.RealRowList.Count && pair.PatternRow.InstancesMax >= pair.RealRowList.Count))
                {
                    TCRef.PostMessage(BaseDLTestCase.eEvents.ERROR, "Counter Pattern Verification Failed: The Number of the Message (" + pair.PatternRow.Message + ") is not between " + pair.PatternRow.InstancesMin.ToString() + " and " + pair.PatternRow.InstancesMax.ToString());
                    result = false;
                    // Replaces any text collected so far.
                    mQueryResults = "Error";
                }
            }

            List<MessagePatternRow> filteredMessagePatternRowList = new List<MessagePatternRow>();
            // Only untimed message rows can produce a match, and each adds at most one, so equal
            // counts mean every such row was matched.
            filteredMessagePatternRowList = resultList.MessagePatternRowList.FindAll(IsMessageType);
            if (mQueryCriterion == QueryCriterion.FindAllResultsInOrder)
            {
                if (filteredMessagePatternRowList.Count == resultList.MatchListMap.Count)
                {
                    foreach (PatternRealMap pair in resultList.MatchListMap)
                    {
                        // RealTimeInterval 0 marks a match made without a timing check, so only a
                        // measured interval outside its tolerance fails.
                        if (!pair.TimerVerified && pair.RealTimeInterval != 0)
                        {
                            TCRef.PostMessage(BaseDLTestCase.eEvents.ERROR, "QueryCriterion.FindAllResultsInOrder: Message Pattern Verification Failed, Time Interval is not Correct: " + pair.ExpectedTimeInterval.ToString() + " Seconds is Expected, but Got " + pair.RealTimeInterval.ToString() + " Seconds");
                            result = false;
                            mQueryResults = "Error";
                        }
                        else
                        {
                            // For an accepted match, its message type is appended as one line.
                            mQueryResults += pair.RealRow.MessageType + "\n";
                        }


                    }
                }
                else
                {
                    TCRef.PostMessage(BaseDLTestCase.eEvents.ERROR, "QueryCriterion.FindAllResultsInOrder: Message Pattern Verification Failed");
                    result = false;
                    mQueryResults = "Error";
                }
            }
            else if (mQueryCriterion == QueryCriterion.FindAllResultsWithoutOrder)
            {
                if (filteredMessagePatternRowList.Count == resultList.MatchListMap.Count)
                {
                    foreach (PatternRealMap pair in resultList.MatchListMap)
                    {
                        if (!pair.TimerVerified && pair.RealTimeInterval != 0)
                        {
                            TCRef.PostMessage(BaseDLTestCase.eEvents.ERROR, "QueryCriterion.FindAllResultsWithoutOrder: Message Pattern Verification Failed, Time Interval is not Correct: " + pair.ExpectedTimeInterval.ToString() + " Seconds is Expected, but Got " + pair.RealTimeInterval.ToString() + " Seconds");
                            result = false;
                            mQueryResults = "Error";
                        }
                        else
                        {
                            mQueryResults += pair.RealRow.MessageType + "\n";
                        }
                    }
                }
                else
                {
                    TCRef.PostMessage(BaseDLTestCase.eEvents.ERROR, "QueryCriterion.FindAllResultsWithoutOrder: Message Pattern Verification Failed");
                    result = false;
                    mQueryResults = "Error";
                }
            }
            else
            {
                // Partial mode needs just one match, and timing results are not checked here.
                if (resultList.MatchListMap.Count <= 0)
                {
                    TCRef.PostMessage(BaseDLTestCase.eEvents.ERROR, "QueryCriterion.FindPartiallyResults: No results have been founded!");
                    result = false;
                    mQueryResults = "Error";
                }
                else
                {
                    foreach (PatternRealMap pair in resultList.MatchListMap)
                    {
                        mQueryResults += pair.RealRow.MessageType
                                        + "\n";
                    }
                }
            }

            // Counts from timed message rows, judged against each row's inclusive instance range.
            foreach (MessageCountMap pair in resultList.MessageCountMapList)
            {
                if (!(pair.MessagePatternRow.InstancesMin <= pair.MessageList.Count && pair.MessagePatternRow.InstancesMax >= pair.MessageList.Count))
                {
                    TCRef.PostMessage(BaseDLTestCase.eEvents.ERROR, "Message Pattern Verification Failed: The Number of the Message (" + pair.MessagePatternRow.Message + ") is not between " + pair.MessagePatternRow.InstancesMin.ToString() + " and " + pair.MessagePatternRow.InstancesMax.ToString());
                    result = false;
                    mQueryResults = "Error";
                }
            }

            // Recurses into each sub-query result. Any failure there fails this level too, and its
            // text goes into the same mQueryResults.
            if (resultList.SubQueryResultListMap.Count > 0)
            {
                bool subResult;
                foreach (TimerIndexSubQueryResultListMap pair in resultList.SubQueryResultListMap)
                {
                    subResult = VerifyResults(pair.SubQueryResultList);
                    if (!subResult)
                    {
                        result = false;
                        mQueryResults = "Error";
                    }
                }
            }

            return result;
        }
    }
}
